/*
 * Sets Time.timeScale back to 1, normal speed, when this object starts.
 */
using UnityEngine;

[System.Serializable]
public class ResetTime : MonoBehaviour {

	public ResetTime (){}

	public virtual void  Start (){
		Time.timeScale=1f;
	}
	public virtual void  Main (){}
}
