/*
 * Runs the menu scene's title screen and switches between the menu GameObjects in menuList. On the
 * start screen a face picture, a logo and a title are drawn at the top. The first menu action
 * starts an eased upward slide of that block in Update, which shows the first menu partway
 * through; changeTitle then swaps the title text letter by letter. OnGUI stores where the title
 * label lands in titlePos, and Update reads it back to compute the slide's end point.
 */
using UnityEngine;
using System;
using System.Collections;

public class MenuManager : MonoBehaviour {

	/// <summary>
	/// The values double as indices into menuList, so the array must be in the same order; NONE
	/// matches no index.
	/// </summary>
	public enum Menu {NONE = -1, MAIN = 0, PLAY = 1, ACHIEVEMENTS = 2, CREDITS = 3, MULTI = 4, OPTIONS = 5, STATS = 6, RECORDS = 7, VERSUS = 8, ENDLESS = 9, HELP = 10, RANKINGS = 11, LOGIN = 12 }

	public GameObject[] menuList;

	public GUISkin guiSkin;

	public Texture whiteImage;
	public Texture blackImage;

	public Texture2D[] faceImage;
	public Texture2D[] faceImageLarge;
	public Texture2D[] faceStandalone;

	public Texture2D handleImage;

	public Texture2D fotonicaImage;
	public Texture2D fotonicaImageLarge;
	
	public Texture2D fotonicaImageStandalone;

	public static Menu firstMenu = Menu.NONE;
	private static MenuManager _instance;

	/// <summary>
	/// Static, so it outlives this instance: once cleared, a reloaded menu scene skips the start
	/// screen and opens firstMenu straight away.
	/// </summary>
	public static bool startScreen = true;

	bool largeTexture=false;


	string originalTitle;
	string title;

	int faceIndex;

	bool move = false;
	int menuPos = -100;

	static bool showTitle = true;

	int GUIdepth=0;

	float animTime;

	public AudioSource buttonDown;
	public AudioSource buttonRelease;
	public AudioSource buttonLevel;

	static int titlePos = 100;
	int targetPos;

	void Awake() {
		_instance = this;

		foreach(GameObject go in menuList) {
			go.SetActive(false);
		}

		if(firstMenu == Menu.NONE)
			firstMenu = Menu.MAIN;

		if(startScreen) {
			menuPos = 0;
		} else {
			Show(menuList[(int)firstMenu]);
			GUIdepth=10;
		}
	
		float dist = PlayerPrefs.GetInt("stat_totalDistance");
		// Picks one of ten face pictures by total distance: 120000 gives 2, and anything from
		// 450000 up gives 9.
		faceIndex = (int)(dist/50000.0f);
		if(faceIndex>9)
			faceIndex=9;
		Debug.Log("totalDistance: "+dist+" faceIndex: "+faceIndex);
		
		
		if(Math.Min(Screen.height,Screen.width)>1024)
			largeTexture=true;
		
		title = GUI_Service.getString(GUI_Service.StringEnum.PLAY);
		originalTitle = title;
		

	}

	/// <summary>
	/// Activates a menu, enabling the menu scripts that start disabled (the mobile ones).
	/// </summary>
	static void Show(GameObject menu) {
		menu.SetActive(true);
		foreach (GUI_MenuBase script in menu.GetComponents(typeof(GUI_MenuBase)))
			script.enabled = true;
	}

	public static void SetMenu(string menuName) {
		foreach (GameObject go in _instance.menuList) {
			if(go.name==menuName)
				Show(go);
			else
				go.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the menu at the enum's index and hides the rest, so Menu.NONE hides them all.
	/// </summary>
	public static void SetMenu(Menu menu) {
	
		for(int i=0; i<_instance.menuList.Length; i++) {
			if(i==(int)menu)
				Show(_instance.menuList[i]);
			else
				_instance.menuList[i].SetActive(false);
		}
	}

	/// <summary>
	/// Lays the menus out again, e.g. after the font size changed.
	/// </summary>
	public static void ReloadGUISetting() {
		GUI_Service service = (GUI_Service)FindObjectOfType(typeof(GUI_Service));
		service.changeLanguage(GUI_Service.getCurrentLanguage());
	}

	public static void PlayButtonDown() {
		Music_Script.PlayOneShot(_instance.buttonDown);
	}
	public static void PlayButtonUp() {
		Music_Script.Play(_instance.buttonRelease);
	}

	public static void PlayLevelSelect() {
		Music_Script.Play(_instance.buttonLevel);


	}


	public void Update () {
		if(Input.GetButtonUp("Quit")) Application.Quit();

		// The slide's end point is the title's last laid-out y, taken upward, minus 18% of the
		// menu height, plus the menu's y. With titlePos 100 and a 500-pixel-high menu rect at y 0,
		// it comes to -100 - 90 + 0 = -190.
		targetPos = -titlePos -  (int)( GUI_Service.getMenuRect().height*.18f)+ (int)GUI_Service.getMenuRect().y;
		
		if(!startScreen) {
			if(move) {
				if(animTime<1) {
					animTime+=Time.deltaTime;
					// Eases from 0 to targetPos over one second: at animTime 0.5 the curve gives
					// 0.875, so with a target of -190 menuPos is -166.
					menuPos=(int)(-animFunction(animTime,1)*(-targetPos));
				}
				else {
					StartCoroutine(changeTitle());
					move=false;
				}	
				
				// Show runs on every frame that the block spends between -50 and -200.
				if(menuPos<-50 && menuPos>-200)
					Show(menuList[(int)firstMenu]);
			}
			else 
				menuPos=targetPos;
		}

		// startScreen is cleared after the block above has run, so the slide begins on the next
		// frame with animTime still 0.
		if(InputManager.IsMenuAction() && startScreen) {
			PlayButtonDown();
			startScreen=false;
			move=true;
		}

	}	

	/// <summary>
	/// Cuts the old title down over 0.2 s, then types in the main-menu title over another 0.2 s,
	/// reusing animTime. For a 10-letter title at 0.1 s, the first phase keeps 5 - 1 = 4 letters
	/// and the second shows 5. showTitle is static, so clearing it hides the title on later loads
	/// of this scene too.
	/// </summary>
	IEnumerator changeTitle() {
		animTime=0;
		while(animTime<0.2f)  {
			int newLenght = Mathf.Clamp((int)(originalTitle.Length*((0.2f-animTime)/0.2f)),1,originalTitle.Length);
			title = originalTitle.Substring(0,newLenght-1);
			animTime+=Time.deltaTime;
			yield return null;
		} 
		
		animTime=0;
		originalTitle = GUI_Service.getString(GUI_Service.StringEnum.MAIN_MENU);
		while(animTime<0.2f)  {
			int newLenght = Mathf.Clamp((int)(originalTitle.Length*(animTime/0.2f)),1,originalTitle.Length);
			title = originalTitle.Substring(0,newLenght);
			animTime+=Time.deltaTime;
			yield return null;
		}
		title = originalTitle;

		showTitle = false;

		GUIdepth=10;
	}

	/// <summary>
	/// Cubic ease-out, (t - 1)^3 + 1: 0 at t = 0, 1 at t = 1, rising fastest at the start.
	/// </summary>
	float  animFunction( float t, float lenght){
		t--;
		return  t*t*t + 1; 
	}


	void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.depth=GUIdepth;

		Rect menu_rect = GUI_Service.getMenuRect();

		float yOff = menu_rect.height*.18f;

		Rect bg_rect = new Rect(menu_rect.x,menuPos+yOff,menu_rect.width,Screen.height-yOff*2.2f);

	

		if(!startScreen && showTitle) {
			GUI.DrawTexture(bg_rect,blackImage);
		}

		GUILayout.BeginArea (bg_rect); //IMGUI Coordinates
		         //Begin the group

		
		GUILayout.BeginVertical();

		

		//Face image
		float faceSize = Screen.height*.55f;
	
		// These lines change the skin's shared styles in place each frame. The face is a square
		// 55% of the screen height; the logo is 80% of the menu width and an eighth of that high.
		GUIStyle face = GUI.skin.GetStyle("titleImageStandalone");
		face.fixedWidth = faceSize;
		face.fixedHeight = faceSize;

		float logoWidth = menu_rect.width*.8f;

		GUIStyle fotonica = GUI.skin.GetStyle("fotonicaImageStandalone");
		fotonica.fixedWidth = logoWidth;
		
		float logoHeight = logoWidth*.125f;

		fotonica.fixedHeight = logoHeight;

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(faceStandalone[faceIndex], "titleImageStandalone");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.Space(yOff/3);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(fotonicaImageStandalone, "fotonicaImageStandalone");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	

		if(showTitle) {
		
			GUILayout.Space(yOff/2);
			GUIStyle titleStyle = GUI.skin.GetStyle("standaloneTitle");


			GUILayout.Label(title,"standaloneTitle");
			// Feeds the title's y back to Update's targetPos, and only after the start screen is
			// gone.
			if(!startScreen) titlePos=(int)GUILayoutUtility.GetLastRect().y;

	

		}
		

		GUILayout.EndVertical();
		
			
		GUILayout.EndArea(); //End the group
			

		// A black bar over the top 16% of the menu area, drawn after the block so that it covers
		// the block as it slides up.
		if(!startScreen) {
			bg_rect = new Rect(menu_rect.x,0,menu_rect.width,menu_rect.height*.16f);

			GUI.DrawTexture(bg_rect,blackImage);
		}


	}




		

}
