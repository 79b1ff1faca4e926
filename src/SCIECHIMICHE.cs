/*
 * Keeps up to maxTrails decorative trail objects moving around the player at once. Update starts
 * one Trail coroutine per frame while trailsNo is below the limit. Each coroutine decrements
 * trailsNo when it destroys its object, so a finished trail is replaced on a later frame. A trail
 * spawns at a random offset ahead of the player, grows and then shrinks over its lifetime, drifts
 * on an accumulating random velocity and is carried forward at the player's z speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random=UnityEngine.Random;

public class SCIECHIMICHE : MonoBehaviour 
{
	public CharacterController player1;
	public GameObject trail;
	
	public int maxTrails=16;
	private int trailsNo = 0;
	
	void Update()
	{
		if(trailsNo<maxTrails)
		{
			StartCoroutine(Trail());
			trailsNo++;
		}
	}
	
	public IEnumerator Trail ()
	{
		Vector3 randomPos = player1.transform.position + new Vector3(Random.Range(50, 100), Random.Range(-50, 50),  Random.Range(100, 400));
		float follower = Random.Range(-1.0f, 0.5f);
		
		// Half the time the whole world x is negated, which mirrors the spawn point across x = 0
		// rather than mirroring only the offset.
		if(Random.value > 0.5f)
			randomPos.x=-(randomPos.x);
		
		GameObject currentTrail = (GameObject)Instantiate(trail, randomPos, transform.rotation);
		TrailRenderer trailComponent = currentTrail.GetComponent<TrailRenderer>();
		Transform trailTransform = currentTrail.transform;
		trailTransform.localScale=new Vector3(0,0,0);
		
		float t = 0.0f;
		Vector3 vel = default(Vector3);
		
		float trailDuration = Random.Range(1.0f, 10.0f);
		float avoidVel = 10.0f;
		
		while(t<trailDuration)
		{
			t+=Time.deltaTime;
			
			// Uses half a sine period, so width and scale are 0 at the start and end and peak at
			// 10 and 1 halfway through.
			float scaleDeform = Mathf.Sin(t/trailDuration*Mathf.PI);
			trailComponent.startWidth = scaleDeform*10;
			trailTransform.localScale=new Vector3(scaleDeform, scaleDeform, scaleDeform);
			
			vel+=new Vector3(0, Random.Range(-avoidVel, avoidVel), Random.Range(-avoidVel, avoidVel));
			// Within 40 units on either side of x = 0, the x push only points away from zero;
			// elsewhere it goes either way.
			if((trailTransform.position.x>0)&&(trailTransform.position.x<40))
				vel+=new Vector3(Random.Range(0, avoidVel), 0, 0);
			else if((trailTransform.position.x<0)&&(trailTransform.position.x>-40))
				vel+=new Vector3(Random.Range(-avoidVel, 0), 0, 0);
			else
				vel+=new Vector3(Random.Range(-avoidVel, avoidVel), 0, 0);
			
			// follower is drawn from -1 to 0.5, so about one trail in three eases its height
			// toward the player's.
			if(follower>0)
			{
				Vector3 trailPosition = trailTransform.position;
				trailPosition.y = Mathf.Lerp(trailTransform.position.y, player1.transform.position.y, 5 * Time.deltaTime);
				trailTransform.position = trailPosition;
				trailTransform.Translate((new Vector3(0, 0, player1.velocity.z)+vel)*Time.deltaTime);
			}
			else
				trailTransform.Translate((new Vector3(0, player1.velocity.y*0.5f, player1.velocity.z)+vel)*Time.deltaTime);
			
			yield return null;
		}
		
		Destroy(currentTrail);
		trailsNo--;
	}
}
