/*
 * Single-player cannon: the CharacterController of whatever enters the trigger is moved along the
 * cannon's rotation for lunghezza seconds, while the static effect value eases toward blur and,
 * once the shared inacannon flag clears, back to zero.
 */
using UnityEngine;
using System.Collections;

public class at : MonoBehaviour {
	CharacterController player1;
	CharacterController player2;
	public float lunghezza = 0.5f;
	public float potenza = 50;
	public float angle;
	public Vector3 axis = Vector3.zero;
	[System.NonSerialized] public static float effect;
	[System.NonSerialized] public static bool inacannon;
	bool cannon;
	public float blur = 0.05f;
	public float timeEffect = 0.1f;
	
	public void Start(){	
	}
	
	public void OnTriggerEnter(Collider other){
		player1 = other.gameObject.GetComponent (typeof(CharacterController)) as CharacterController;
		
		StartCoroutine("scatto");
	}
	
	public IEnumerator scatto(){
		cannon = true;
		inacannon = true;
		
		Music_Script.Play(audio);

		yield return new WaitForSeconds (lunghezza);
		
		cannon = false;
		inacannon = false;

		
	}
	
	public void FixedUpdate(){
		transform.rotation.ToAngleAxis (out angle, out axis);

		if (cannon == true) {
			player1.Move(new Vector3(0,potenza*Mathf.Sin(Mathf.PI*angle/180), potenza*Mathf.Cos(Mathf.PI*angle/180)));						
			// With timeEffect 0.1 and blur 0.05, effect goes from 0 to 0.005 in the first step.
			effect = Mathf.Lerp (effect, blur, timeEffect);
		}else if (!inacannon)
			effect = Mathf.Lerp (effect, 0, timeEffect);
		
	}
}
