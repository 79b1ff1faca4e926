/*
 * Awake sets the camera's field of view. Start runs LoadLevel, which fades out after 4 s, then 0.5
 * s later resets input, raises showFace and enables the music. Update then starts the async load
 * of MENU_MOBILE once, telling MenuManager to show the start screen and open MAIN.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashLoad : MonoBehaviour {

	public FadeIn fade;
	public Transform music;
	
	public int fovPC = 70;
	
	public void Awake()
	{
		camera.fieldOfView = fovPC;
	}
	
	public IEnumerator LowRes()
	{
		yield return new WaitForSeconds(2f);
		Screen.SetResolution(Screen.currentResolution.width/2, Screen.currentResolution.height/2, true);
	}

	private bool showFace = false;
	
	public void Start () {
		StartCoroutine (LoadLevel());
	
	}
	
	public IEnumerator LoadLevel(){
		
		yield return new WaitForSeconds(4f);
		FadeIn.FadeOut();
		
		yield return new WaitForSeconds(0.5f);
		
		InputManager.ResetInput();
		
		showFace = true;
		
		music.gameObject.SetActive(true);
		
	}
	
	private bool nextLevel = false;
	public void Update(){
			// nextLevel ensures the load is started a single time.
			if (showFace && !nextLevel){
				nextLevel = true;
				MenuManager.startScreen = true;
				MenuManager.firstMenu = MenuManager.Menu.MAIN;
				Application.LoadLevelAsync("MENU_MOBILE");
		}
	}
}
