/*
 * Keeps this object across scenes and applies mySkin to GUI drawing. On Awake it asks the hosting
 * page's kongregateUnitySupport object, if defined, to initialise. That object reports back by
 * calling OnKongregateAPILoaded on the object named KongregateAPI.
 */
using UnityEngine;

[System.Serializable]
public class KongregateAPI : MonoBehaviour {
	
	public		GUISkin mySkin;
	
	public		bool	isKongregate;
	public		int		userId;
	public		string	gameAuthToken;
	
	public		KongregateAPI()	{
		
		gameAuthToken = string.Empty;
	}
	
	/// <summary>
	/// Static, so other scripts can read it. It stays Guest until the callback sets it.
	/// </summary>
	[System.NonSerialized]	public static	string	username = "Guest";
	
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
	}
	
	//Called from JS code!
	public virtual void  OnKongregateAPILoaded ( string userInfoString  ){
		isKongregate = true;
		
		Debug.Log ("ON KONG");
		
		// The string is split into id, name and token at the '|' signs. Fewer than three parts, or
		// a non-numeric first part, throws before every field is set.
		string[] userInfo = userInfoString.Split ('|');
		
		userId = int.Parse(userInfo[0]);
		username = userInfo[1];
		gameAuthToken = userInfo[2];
	}
	
	public virtual void  Awake (){
		DontDestroyOnLoad (this);
		Application.ExternalEval (
										"if(typeof(kongregateUnitySupport) != 'undefined')" +
										"{" +
												" kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" +
										"}"
									);
	}
	public virtual void  Main (){}
}
