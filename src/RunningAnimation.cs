/*
 * Drives a legacy Animation component's run and idle clips from a CharacterController's forward
 * velocity. Run playback speed is velocity.z divided by 240, so 120 units per second plays it at
 * half speed. The lookingAround flag links Update to the two coroutines: idlePlay sets it to 1
 * and, if it is still 1 after five seconds, cross-fades to idle; running cross-fades back to run
 * and clears the flag after 0.5 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random=UnityEngine.Random;

public class RunningAnimation : MonoBehaviour 
{
	public CharacterController player;
	public AnimationClip runAnim;
	public AnimationClip idleAnim;
	private float animSpeed = 1.0f;
	private string animationName = "string";
	private int lookingAround = 0;
	
	void Start()
	{
		animationName = runAnim.name;
		GetComponent<Animation>()[runAnim.name].blendMode = AnimationBlendMode.Blend;
		GetComponent<Animation>()[idleAnim.name].blendMode = AnimationBlendMode.Blend;
		
		Quaternion rotation = transform.rotation;
		rotation.y=0;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.z=0;
		transform.rotation = rotation;
	}
	
	void Update() 
	{
		animSpeed=0+player.velocity.z/240;
		
		if (player.isGrounded)
		{
			GetComponent<Animation>()[runAnim.name].speed=animSpeed;
			
			// Checking lookingAround keeps a standing player from starting a new idle wait on
			// every frame.
			if (player.velocity.z==0 && lookingAround==0)
				StartCoroutine(idlePlay());
		}
		
		if (!player.isGrounded)
			GetComponent<Animation>().Stop(runAnim.name);
		
		if (player.velocity.z>0)
		{
			if (lookingAround==1)
				StartCoroutine(running());
			else if (!GetComponent<Animation>().IsPlaying(runAnim.name))
				GetComponent<Animation>().Play(runAnim.name);
		}
	}
	
	void Reset()
	{
		// Rewind, Play, Sample and then Stop pose the model on the idle clip's first frame without
		// leaving the clip playing.
		GetComponent<Animation>().Rewind(idleAnim.name);
		GetComponent<Animation>().Play(idleAnim.name);
		GetComponent<Animation>().Sample();
		GetComponent<Animation>().Stop(idleAnim.name);
	}
	
	public IEnumerator idlePlay()
	{
		lookingAround=1;
		
		yield return new WaitForSeconds(5);
		
		if (lookingAround==1)
		{
			float crossDuration = 0.5f;
			GetComponent<Animation>().CrossFade(idleAnim.name, crossDuration);
		}
	}
	
	public IEnumerator running()
	{
		float crossDuration = 0.5f;
		GetComponent<Animation>().CrossFade(runAnim.name, crossDuration);
		
		yield return new WaitForSeconds(crossDuration);
		lookingAround=0;
	}
}
