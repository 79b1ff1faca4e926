/*
 * Runs the level menu while CurrentMenu.fh equals thismenu. A coroutine chain steps the shared
 * static CurrentSelection through 1 to 3, one second each, and holding Action eases nero toward
 * that entry's position. Releasing Action on entry 1 or 2 stores the level in SelectedLevel.Level
 * and switches fh to 5, the difficulty menu. Entry 3 loads scene 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelMenu : MonoBehaviour {
	public Transform nero;
	public float position1 = 10F;
	public float position2 = -10F;
	public float position3 = -10F;
	public int durata = 1;
	private float newposition = 10;
	public int thismenu = 4;
	[System.NonSerialized]	public static	int CurrentSelection;
	public bool switchingnow = false;
	
	public LevelMenu (){}
	
	static LevelMenu (){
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
			// A switching coroutine starts every frame so that its release checks run each frame.
			// Because switchingnow is set before the first yield, only one coroutine steps the
			// selection.
			StartCoroutine ( switching ());
			if (LevelMenu.CurrentSelection ==1){
				newposition = position1;
			}
			if (LevelMenu.CurrentSelection ==2){
				newposition = position2;
			}
			if (LevelMenu.CurrentSelection ==3){
				newposition = position3;
		}
		  }
	}

	public virtual IEnumerator  switching (){
	if (Input.GetButtonUp("Action")&& LevelMenu.CurrentSelection==1){
			SelectedLevel.Level = 1;
			CurrentMenu.fh=5;
			// The selection is reset to 0 on leaving. The cycle already running keeps going and
			// sets the next number when its current one-second wait ends.
			LevelMenu.CurrentSelection = 0;
			}
			if (Input.GetButtonUp("Action")&& LevelMenu.CurrentSelection==2){
			SelectedLevel.Level = 2;
			CurrentMenu.fh=5;
			LevelMenu.CurrentSelection = 0;
			}
			if (Input.GetButtonUp("Action")&& LevelMenu.CurrentSelection==3){
			Application.LoadLevel(0);
			}

				if (switchingnow==false){
					switchingnow = true;
					yield return StartCoroutine ("button1");
					yield return StartCoroutine ("button2");
					yield return StartCoroutine ("button3");
					// Clearing the flag after button3 lets the next frame start a fresh cycle at
					// 1, so one pass lasts about three seconds.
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
