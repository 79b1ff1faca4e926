/*
 * Eases the menu camera's height toward the height assigned to the menu named by CurrentMenu.fh: 1
 * start, 2 main, 3 credits, 4 level, 5 difficulty. Any other value leaves the camera still.
 */
using UnityEngine;

[System.Serializable]
public class CameraMenu : MonoBehaviour {
	public float velocita = 0.1F;
	public float startmenu = 1.0F;
	public float mainmenu = -45F;
	public float levelmenu = 1.0F;
	public float controlsmenu = -45F;
	public float difficultymenu = 1.0F;
	public float credits = -45F;
	
	public CameraMenu (){}
	
	public virtual void  FixedUpdate (){
		if (CurrentMenu.fh==1){
			// Each fixed step closes the fraction velocita of the remaining gap. At 0.1, moving
			// from 1 to -45 covers 4.6 units on the first step and less on each step after, so the
			// camera settles gradually rather than stopping at a fixed time.
			float nuova=Mathf.Lerp(transform.position.y, startmenu, velocita);
			Vector3 position = transform.position;
			position.y = nuova;
			transform.position= position;
		}
	
		if (CurrentMenu.fh==2){
			float nuova=Mathf.Lerp(transform.position.y, mainmenu, velocita);
			Vector3 position = transform.position;
			position.y = nuova;
			transform.position= position;
		}

		if (CurrentMenu.fh==3){
			float nuova=Mathf.Lerp(transform.position.y, credits, velocita);
			Vector3 position = transform.position;
			position.y = nuova;
			transform.position= position;
		}

		if (CurrentMenu.fh==4){
			float nuova=Mathf.Lerp(transform.position.y, levelmenu, velocita);
			Vector3 position = transform.position;
			position.y = nuova;
			transform.position= position;
		}
		if (CurrentMenu.fh==5){
			float nuova=Mathf.Lerp(transform.position.y, difficultymenu, velocita);
			Vector3 position = transform.position;
			position.y = nuova;
			transform.position= position;
		}
	}

	public virtual void  Main (){}
}
