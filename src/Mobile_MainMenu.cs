/*
 * Draws the mobile main menu with Unity's immediate-mode GUILayout and sends each of its six
 * buttons to a handler held by the base class. Start builds the clickAction table in the order of
 * the BTN_ constants, and OnGUI calls onClick with those same indices, so the table order and the
 * constants must stay in step. Each OnGUI pass lays out a title, then three large buttons, then a
 * bottom row of options, help and records. In landscape the large buttons sit beside an
 * instructions box; in portrait flexible space centres them. After a button is drawn, getButtonPos
 * records where it landed so buttonAnimationUpdate can draw the selection texture over it, and
 * OnEnable resets entered so MenuEnter runs again on the next GUI pass.
 */
using System;
using UnityEngine;

public class Mobile_MainMenu : GUI_MenuBase
{
	private const int BTN_PLAY = 0;
	private const int BTN_ENDLESS = 1;
	private const int BTN_2PLAYER = 2;
	private const int BTN_OPTIONS = 3;
	private const int BTN_HELP = 4;
	private const int BTN_RECORDS = 5;
	private const int MENU_MAIN_BTN_NUM = 6;

	public GUISkin guiSkin;
	public Texture aTexture;
	private string[] buttonLabels;
	
	/// <summary>
	/// Each preference is written back with its own current value, so only keys that were never
	/// stored get the listed default and existing choices are kept. NativeResWidth and
	/// NativeResHeight treat 0 as unset and capture the current screen size the first time.
	/// </summary>
	private void SetDefaultOptions() {
		PlayerPrefs.SetInt("SingleDifficulty",PlayerPrefs.GetInt("SingleDifficulty",1));
		PlayerPrefs.SetInt("MultiDifficulty",PlayerPrefs.GetInt("MultiDifficulty",1));
		PlayerPrefs.SetInt("Difficulty",PlayerPrefs.GetInt("Difficulty",1));
		PlayerPrefs.SetInt("Controls",PlayerPrefs.GetInt("Controls",0));
		PlayerPrefs.SetInt("Quality",PlayerPrefs.GetInt("Quality",0));
		PlayerPrefs.SetInt("Hands",PlayerPrefs.GetInt("Hands",0));
		PlayerPrefs.SetInt("Skin",PlayerPrefs.GetInt("Skin",0));
		PlayerPrefs.SetInt("CameraDist",PlayerPrefs.GetInt("CameraDist",40));
		PlayerPrefs.SetInt("Language",PlayerPrefs.GetInt("Language",10));
		PlayerPrefs.SetFloat("MusicVolume",PlayerPrefs.GetFloat("MusicVolume",1));
		PlayerPrefs.SetFloat("SfxVolume",PlayerPrefs.GetFloat("SfxVolume",1));
		PlayerPrefs.SetInt("Resolution",PlayerPrefs.GetInt("Resolution",0));
		if(PlayerPrefs.GetInt("NativeResWidth",0) == 0){
			PlayerPrefs.SetInt("NativeResWidth",Screen.width);
		}
		if(PlayerPrefs.GetInt("NativeResHeight",0) == 0){
			PlayerPrefs.SetInt("NativeResHeight",Screen.height);
		}
		PlayerPrefs.SetInt("Replay", PlayerPrefs.GetInt("Replay", 1));
		
	}

	void Awake(){
		// The component starts disabled, so Start and OnGUI run only once something outside
		// enables it.
		enabled = false;
	}
	
	void Start () {
		// Both arrays are indexed by the BTN_ constants and must hold MENU_MAIN_BTN_NUM entries to
		// match the count passed to buttonAnimationUpdate.
		selectTextureWidht = new float[MENU_MAIN_BTN_NUM];
		buttonRect = new Rect[MENU_MAIN_BTN_NUM];
		canMenuBack = false;

		for (int i = 0; i < MENU_MAIN_BTN_NUM; i++) {
			selectTextureWidht[i] = 0; 
		}

		if(!Music_Script.Instance.audio.isPlaying){
			Music_Script.Instance.audio.Play();
		}

		Screen.orientation = ScreenOrientation.AutoRotation;

		// Entries follow the BTN_ constants, from index 0 for play to index 5 for records; the
		// help entry is at index 4.
		clickAction = new Action[]{
			delegate{ 
				// GetInt returns 0 for a key that was never stored, so the first press of play
				// marks the tutorial as seen, stops the music and fades out with TUTORIAL as the
				// current level. Every later press opens the PLAY menu.
				if(PlayerPrefs.GetInt("Tutorial") == 0){
					PlayerPrefs.SetInt("Tutorial",1);
					Music_Script.Instance.audio.Stop();
					PlayerPrefs.SetString ("CurrentLevel", "TUTORIAL");
					Fade.FadeOut("LOADING");
				}else{
					ChangeMenu(MenuManager.Menu.PLAY);
				}
			},
			delegate{ 
				ChangeMenu(MenuManager.Menu.ENDLESS);
			},
			delegate{ 
				ChangeMenu(MenuManager.Menu.MULTI);
			},
			delegate{
				ChangeMenu(MenuManager.Menu.OPTIONS);
			},
			delegate{ 
				ChangeMenu(MenuManager.Menu.HELP);
			},
			delegate{
				ChangeMenu(MenuManager.Menu.RECORDS);
			}};

		getLocalizedString ();
	}

	void OnEnable(){
		getLocalizedString ();
		entered = false;
		CheckAchievements.Check();
	}

	private void getLocalizedString(){
		title = GUI_Service.getString (GUI_Service.StringEnum.MAIN_MENU);
		// The help label is a fixed "?" rather than a localized string, so the help button reads the
		// same in every language.
		buttonLabels = new string[MENU_MAIN_BTN_NUM]{GUI_Service.getString(GUI_Service.StringEnum.PLAY),
			GUI_Service.getString(GUI_Service.StringEnum.ENDLESS),
			GUI_Service.getString(GUI_Service.StringEnum.TWO_PLAYER),
			GUI_Service.getString(GUI_Service.StringEnum.OPTIONS),
			"?",
			GUI_Service.getString(GUI_Service.StringEnum.RECORDS)};
	}
	
	void OnGUI () 
	{
		int buttonWidth = GUI_Service.getMenuButtonWidth ();
		int buttonLargeWidth = GUI_Service.getMenuButtonLargeWidth();
		int menuWidth = GUI_Service.getMenuWidth ();
		int buttonHeight = GUI_Service.getMenuButtonHeight ();
		int margin = GUI_Service.getMargin ();
		bool isLandscape = GUI_Service.isLandscape ();

		GUI.skin = guiSkin;
		if(!entered){
			MenuEnter();
			entered = true;
		}

		// Width left for the landscape box beside the button column; heightCeil is six button
		// heights with five margins between them.
		int boxWidth = menuWidth - buttonWidth - margin;
		int heightCeil = (buttonHeight + margin) * 6 - margin;

		menuRect = GUI_Service.getMenuRect();
		Rect wideRect = menuRect;
		// The area spans the full screen width so the title can centre across the screen, and the
		// Space(menuRect.x) that follows puts the menu's left offset back for the button row.
		wideRect.x = 0;
		wideRect.width = Screen.width;

		GUILayout.BeginArea(wideRect);
		GUILayout.Label(title, "newscore");
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.Space(menuRect.x);

		GUILayoutOption width;
		// Buttons are capped at the normal width when they share the row with the instructions
		// box, and at the large width when they stand alone in portrait.
		if (isLandscape) {
			GUILayout.Box (GUI_Service.getString(GUI_Service.StringEnum.INSTRUCTIONS_MOBILE), "box4", GUILayout.MaxWidth(boxWidth),  GUILayout.MaxHeight(heightCeil));
			width = GUILayout.MaxWidth (buttonWidth);
		} else {
			width = GUILayout.MaxWidth (buttonLargeWidth);
			GUILayout.FlexibleSpace();
		}

		GUILayout.BeginVertical ();
		GUILayout.FlexibleSpace ();
		if (GUILayout.Button(buttonLabels[BTN_PLAY], "button_large", width)) {
			onClick(BTN_PLAY);
		}
		getButtonPos(BTN_PLAY);
		GUILayout.FlexibleSpace ();
		if (GUILayout.Button(buttonLabels[BTN_ENDLESS], "button_large", width)) {
			onClick(BTN_ENDLESS);
		}
		getButtonPos(BTN_ENDLESS);
		GUILayout.FlexibleSpace ();
		if (GUILayout.Button(buttonLabels[BTN_2PLAYER], "button_large", width)) {
			onClick(BTN_2PLAYER);
		}
		getButtonPos(BTN_2PLAYER);
		GUILayout.FlexibleSpace ();
		GUILayout.EndVertical ();

		if (!isLandscape) {
			GUILayout.FlexibleSpace ();
		}

		GUILayout.EndHorizontal();

		
		if(!isLandscape) {
			GUILayout.FlexibleSpace ();
		}
		GUILayout.BeginHorizontal ();
			
		if (GUILayout.Button(buttonLabels[BTN_OPTIONS], "bottom_left")) {
			onClick(BTN_OPTIONS);
		}
		getButtonPos(BTN_OPTIONS);
		GUILayout.FlexibleSpace();
		// Help skips onClick and switches menus directly, so getButtonPos is never called for it and
		// its buttonRect stays empty.
		if (GUILayout.Button(buttonLabels[BTN_HELP], "help")) {
			MenuManager.PlayButtonDown();
			ChangeMenu(MenuManager.Menu.HELP);
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(buttonLabels[BTN_RECORDS], "bottom_right")) {
			onClick(BTN_RECORDS);
		}
		getButtonPos(BTN_RECORDS);

		GUILayout.EndHorizontal ();

		GUILayout.Space (margin);
		GUILayout.EndVertical ();
		GUILayout.EndArea ();

		// Back input on this menu quits the application instead of switching to another menu.
		if (InputManager.IsMenuBack ()) {
			Application.Quit();
		}
		
		buttonAnimationUpdate (aTexture, MENU_MAIN_BTN_NUM);
	}

	private void getButtonPos (int btn) {
		// GetLastRect gives the real rectangle only during Repaint, so it is stored only then. The
		// area began at menuRect's top with x = 0, so only yMin is added to turn the area-local
		// rectangle into screen coordinates.
		if(Event.current.type == EventType.Repaint){
			buttonRect [btn] = GUILayoutUtility.GetLastRect ();
			buttonRect [btn].y += menuRect.yMin;
		}
	}
}
