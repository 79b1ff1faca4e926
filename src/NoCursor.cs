/*
 * Hides the system mouse cursor once, when this object starts.
 */
using UnityEngine;

[System.Serializable]
public class NoCursor : MonoBehaviour {

	public NoCursor (){}

	public virtual void  Start (){
		Screen.showCursor=false;
	}

	public virtual void  Main (){}
}
