/*
 * Runs the difficulty menu while CurrentMenu.fh equals thismenu. A coroutine chain steps the
 * shared static CurrentSelection through 1 to 4, one second each, and holding Action eases the
 * nero marker toward that entry's position. Releasing Action picks the shown entry. Entries 1 to 3
 * store Difficulty.difficulty and load the scene SelectedLevel.Level, and entry 4 loads scene 0.
 * SelectColorDifficulty reads the same selection to tint the entries.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DifficultyMenu : MonoBehaviour {
	public Transform nero;
	public float position1 = 10F;
	public float position2 = -10F;
	public float position3 = -10F;
	public float position4 = -10F;
	public int durata = 1;
	private float newposition = 10;
	public int thismenu = 5;
	[System.NonSerialized]	public static	int CurrentSelection;
	public bool switchingnow = false;
	
	public DifficultyMenu (){}
	
	static DifficultyMenu (){
	}
	
	public virtual void  Start (){
		CurrentSelection = 0;
	}
	
	public virtual void  FixedUpdate (){
		if(thismenu==CurrentMenu.fh){
			if(Input.GetButton("Action")){
				// The marker moves only while Action is held. Each fixed step closes a tenth of
				// the gap to newposition.
				float nuova=Mathf.Lerp(nero.position.y, newposition, 0.1f);
				Vector3 position = nero.position;
				position.y = nuova;
				nero.position= position;
			}
		}
	}

	public virtual void  Update (){
		if (thismenu==CurrentMenu.fh){
			// A new switching coroutine starts every frame. Its release checks run at once, before
			// its first yield, so every frame tests the button. Only one coroutine drives the
			// cycle, because switchingnow is set before the first yield; the others end right
			// after their checks.
			StartCoroutine ( switching ());
			if (DifficultyMenu.CurrentSelection ==1){
				newposition = position1;
			}
			if (DifficultyMenu.CurrentSelection ==2){
				newposition = position2;
			}
			if (DifficultyMenu.CurrentSelection ==3){
				newposition = position3;
		}
		if (DifficultyMenu.CurrentSelection ==4){
				newposition = position4;
		}
		  }
	}

	public virtual IEnumerator  switching (){
	if (Input.GetButtonUp("Action")&& DifficultyMenu.CurrentSelection==1){
			Difficulty.difficulty=1;
			Application.LoadLevel(SelectedLevel.Level);
			}
			if (Input.GetButtonUp("Action")&& DifficultyMenu.CurrentSelection==2){
			Difficulty.difficulty=2;
			Application.LoadLevel(SelectedLevel.Level);
			}
			if (Input.GetButtonUp("Action")&& DifficultyMenu.CurrentSelection==3){
			Difficulty.difficulty=3;
			Application.LoadLevel(SelectedLevel.Level);
			}
			if (Input.GetButtonUp("Action")&& DifficultyMenu.CurrentSelection==4){
			Application.LoadLevel(0);
			}

				// A full cycle takes about four seconds. When button4's wait ends, switchingnow
				// clears, and the next frame's coroutine restarts at 1.
				if (switchingnow==false){
					switchingnow = true;
					yield return StartCoroutine ("button1");
					yield return StartCoroutine ("button2");
					yield return StartCoroutine ("button3");
					yield return StartCoroutine ("button4");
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
	public virtual IEnumerator  button4 (){
	CurrentSelection = 4;
	yield return new WaitForSeconds(1);
	}

	public virtual void  Main (){}
}
