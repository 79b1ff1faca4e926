/*
 * Sets this camera's culling mask from the "Skin" preference. Skin 1 hides layer 24 and shows
 * layer 18, and any other value does the reverse. Layer 0 is always shown, and endless or tutorial
 * levels switch layer 18 back on.
 */
using UnityEngine;

[System.Serializable]
public class Skin : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		if(PlayerPrefs.GetInt("Skin")==1){
			camera.cullingMask = camera.cullingMask & ~(1 << 24);
			camera.cullingMask = camera.cullingMask | (1 << 0);
			camera.cullingMask = camera.cullingMask | (1 << 18);
		}else{
			camera.cullingMask = camera.cullingMask | (1 << 24);
			camera.cullingMask = camera.cullingMask | (1 << 0);
			camera.cullingMask = camera.cullingMask & ~(1 << 18);

		}

		string currentLevel = PlayerPrefs.GetString("CurrentLevel");
		if (currentLevel.Contains("ENDLESS") || currentLevel == "TUTORIAL")
			camera.cullingMask = camera.cullingMask | (1 << 18);

	}
		
}
