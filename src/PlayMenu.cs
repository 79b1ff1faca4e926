/*
 * Runs the main menu while CurrentMenu.fh equals thismenu. A coroutine chain steps the shared
 * static CurrentSelection through 1 to 3, one second each, and holding Action eases nero toward
 * that entry's position. SelectColor tints the entries from the same value. Releasing Action on
 * entry 1 switches fh to 4, the level menu; entry 2 switches to 3, the credits; entry 3 quits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayMenu : MonoBehaviour {
	public Transform nero;
	public float position1 = 10F;
	public float position2 = -10F;
	public float position3 = -10F;
	public int durata = 1;
	private float newposition = 10;
	public int thismenu = 2;
	[System.NonSerialized]	public static	int CurrentSelection;
	public bool switchingnow = false;
	
	public PlayMenu (){}
	
	static PlayMenu (){
	}
	
	public virtual void  Start (){
		CurrentSelection = 0;
	}
	
	public virtual void  FixedUpdate (){
		if(thismenu==CurrentMenu.fh){
			if(Input.GetButton("Action")){
				// Moves only while Action is held, closing a tenth of the gap to newposition on
				// each fixed step.
				float nuova=Mathf.Lerp(nero.position.y, newposition, 0.1f);
				Vector3 position = nero.position;
				position.y = nuova;
				nero.position= position;
			}
		}
	}

	public virtual void  Update (){
		if (thismenu==CurrentMenu.fh){
			// Starting switching every frame runs its release checks every frame. Only one
			// coroutine steps the selection, because switchingnow is set before the first yield.
			StartCoroutine ( switching ());
			if (PlayMenu.CurrentSelection ==1){
				newposition = position1;
			}
			if (PlayMenu.CurrentSelection ==2){
				newposition = position2;
			}
			if (PlayMenu.CurrentSelection ==3){
				newposition = position3;
		}
		  }
	}

	public virtual IEnumerator  switching (){
	if (Input.GetButtonUp("Action")&& PlayMenu.CurrentSelection==1){
			CurrentMenu.fh=4;
			// Resetting to 0 stops an entry test from matching until the running cycle sets its
			// next number.
			PlayMenu.CurrentSelection = 0;
			}
			if (Input.GetButtonUp("Action")&& PlayMenu.CurrentSelection==2){
			CurrentMenu.fh=3;
			PlayMenu.CurrentSelection = 0;
			}
			if (Input.GetButtonUp("Action")&& PlayMenu.CurrentSelection==3){
			// If AVOIDQUIT is present, its OnApplicationQuit cancels this quit whenever the loaded
			// scene index is not 0.
			Application.Quit();
			}

				if (switchingnow==false){
					switchingnow = true;
					yield return StartCoroutine ("button1");
					yield return StartCoroutine ("button2");
					yield return StartCoroutine ("button3");
					switchingnow = false;
				}
	}

	public virtual IEnumerator  button1 (){
	CurrentSelection = 1;
	yield return new WaitForSeconds(1);

	}
	public virtual IEnumerator  button2 (){
	CurrentSelection = 2;
	yield return new WaitForSeconds(1);
	}
	public virtual IEnumerator  button3 (){
	CurrentSelection = 3;
	yield return new WaitForSeconds(1);
	}

	public virtual void  Main (){}
}
