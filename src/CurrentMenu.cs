/*
 * Holds the static menu index fh, which the menu scripts read and switch. Start seeds it from the
 * inspector value SelectCurrent.
 */
using UnityEngine;

[System.Serializable]
public class CurrentMenu : MonoBehaviour {
	public int SelectCurrent = 1;
	[System.NonSerialized]	public static	int fh = 1;
	
	public CurrentMenu (){}
	
	public virtual void  Start (){
		fh= SelectCurrent;
	}

	public virtual void  Main (){}
}
