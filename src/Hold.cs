/*
 * Implements a hold-to-advance control for menu 1. Holding Action eases this object toward
 * position2 and latches held once it drops below position3. After release, an unlatched object
 * eases toward position4, while a latched one eases toward position1 and starts nextmenu. On any
 * other menu the object eases toward position1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hold : MonoBehaviour {
	public float position1 = 10F;
	public float position2 = 10F;
	public float position3 = 10F;
	public float position4 = 10F;
	public float velocita = 0.1F;
	public bool held = false;
	
	public Hold (){}
	
	public virtual void  FixedUpdate (){
		if (CurrentMenu.fh==1){
		if(Input.GetButton("Action")){
			float nuova=Mathf.Lerp(transform.position.y, position2, velocita);
			Vector3 position = transform.position;
			position.y = nuova;
			transform.position= position;
			if(transform.position.y < position3) held = true;
			}
		if(!Input.GetButton("Action")){
			if (held == false){
				float nuova=Mathf.Lerp(transform.position.y, position4, velocita);
				Vector3 position = transform.position;
				position.y = nuova;
				transform.position= position;  }
			if(held){
				float nuova=Mathf.Lerp(transform.position.y, position1, velocita);
				Vector3 position = transform.position;
				position.y = nuova;
				transform.position= position;  

				// This runs on every fixed step while the object is latched and released, so
				// several nextmenu coroutines can be pending. Each one only sets fh to 2 after one
				// second.
				StartCoroutine ( nextmenu ());}
			}
		}
		else{
			float nuova=Mathf.Lerp(transform.position.y, position1, velocita);
			Vector3 position = transform.position;
			position.y = nuova;
			transform.position= position;  
		}
	}
	
	public virtual IEnumerator  nextmenu (){
	yield return new WaitForSeconds(1);
	CurrentMenu.fh=2;
	
	}
	public virtual void  Main (){}
}
