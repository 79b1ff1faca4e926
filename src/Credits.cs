/*
 * Loads the MAIN_MENU scene when Action is released while fh is 3, the credits menu.
 */
using UnityEngine;

[System.Serializable]
public class Credits : MonoBehaviour {

	public Credits (){}

	public virtual void  Update (){
		if (CurrentMenu.fh==3 && Input.GetButtonUp("Action"))
		Application.LoadLevel("MAIN_MENU");
	}

	public virtual void  Main (){}
}
