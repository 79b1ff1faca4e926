/*
 * Keeps this object across scene loads and forces fullscreen every frame. It cancels any quit
 * request made while the loaded scene index is not 0.
 */
using UnityEngine;
 
 [System.Serializable]
 public class AVOIDQUIT : MonoBehaviour {

	public AVOIDQUIT (){}

	public virtual void  Awake (){
		DontDestroyOnLoad (this);
		Screen.fullScreen=true;
	}
	
	public virtual void  OnApplicationQuit (){
		if(Application.loadedLevel != 0){Application.CancelQuit ();}
	}
	
	public virtual void  Update (){
		if(!Screen.fullScreen){Screen.fullScreen=true;}
	}
	public virtual void  Main (){}
}
