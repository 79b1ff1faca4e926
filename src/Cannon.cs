/*
 * Launches up to four players: a BoxCollider entering the trigger registers its
 * CharacterController under its NewCon player number, and each physics step pushes it along the
 * cannon's rotation for lunghezza seconds. That player's static inacannon flag stays set one
 * second longer, and a warp effect on the HUD starts alongside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Cannon : MonoBehaviour {
	const int PLAYER_NUM = 4;
	CharacterController controller;
	public float lunghezza = 0.5f;
	public float potenza = 50;
	public float angle;
	public Vector3 axis = Vector3.zero;
	public float blur = 0.05f;
	[System.NonSerialized]
	public static bool[] inacannon = new bool[PLAYER_NUM]; 
	CharacterController[] players;
	SonicBoom warpScript;

	public AnimationCurve warpAnimation;

	public void Start(){	
		players = new CharacterController[PLAYER_NUM];
		warpScript = GameObject.Find ("HUD").GetComponent ("SonicBoom") as SonicBoom;
	}
	
	public void OnTriggerEnter(Collider other){
		
		if(other.GetType () == typeof (BoxCollider))
		{
			
			int index = (other.gameObject.GetComponentInChildren (typeof(NewCon)) as NewCon).playerNum;
			
			players[index] = other.gameObject.GetComponent (typeof(CharacterController)) as CharacterController;
			
			
			StartCoroutine(scatto (index));
			StartCoroutine(warpScript.StartWarp(index, warpAnimation));

			
			
		}
	}
	
	public IEnumerator scatto(int index){
		
		
		inacannon[index] = true;

		Music_Script.Play(audio);

		yield return new WaitForSeconds (lunghezza);
		
		players[index] = null;
		

		
		yield return new WaitForSeconds (1);
		
		inacannon [index] = false;
	}
	
	
	public void FixedUpdate(){
		transform.rotation.ToAngleAxis (out angle, out axis);

		for (int i = 0; i < PLAYER_NUM; i++) {
			// ToAngleAxis gives degrees; with potenza 50 and an angle of 30 the move is (0, 25,
			// about 43.3) per step.
			if (players [i] != null)
				players [i].Move (new Vector3 (0, potenza * Mathf.Sin (Mathf.PI * angle / 180), potenza * Mathf.Cos (Mathf.PI * angle / 180)));
		}
	}
}
