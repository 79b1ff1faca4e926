/*
 * Builds the help menu with tutorial, rating, credits and back buttons. Start wires each button
 * index to a click action, getLocalizedString fills the title and labels, and OnGUI draws the
 * buttons and records each button's rect so buttonAnimationUpdate can draw the hover highlight.
 * OnEnable refreshes the labels and clears entered, so MenuEnter runs again on the next OnGUI.
 */
using UnityEngine;
using System;

/// <summary>
/// Help screen: tutorial, rating, credits and back.
/// </summary>
public class Mobile_MenuHelp : GUI_MenuBase {
	public GUISkin guiSkin;
	public Texture aTexture;
	
	private string[] buttonLabels;

	private const int BTN_TUTORIAL = 0;
	private const int BTN_RATE = 1;
	private const int BTN_CREDITS = 2;
	private const int BTN_BACK = 3;
	/// <summary>
	/// BTN_NUM sizes buttonRect, selectTextureWidht and clickAction, and indices 0..3 must match
	/// the label order built in getLocalizedString.
	/// </summary>
	private const int BTN_NUM = 4;


	void Start() {
		
		backAction = delegate() {
			ChangeMenu(MenuManager.Menu.MAIN);
		};
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		
		clickAction = new Action[BTN_NUM];

		clickAction[BTN_TUTORIAL] = delegate() {
			// The tutorial always runs as single player, whatever the last match set.
			PlayerPrefs.SetInt("Multiplayer", 0);
			Music_Script.Instance.audio.Stop();
			PlayerPrefs.SetString("CurrentLevel", "TUTORIAL");
			Fade.FadeOut("LOADING");
		};

		clickAction[BTN_RATE] = delegate() {
		};
		clickAction[BTN_CREDITS] = delegate() {
			ChangeMenu(MenuManager.Menu.CREDITS);
		};
		clickAction[BTN_BACK] = delegate() {
			ChangeMenu(MenuManager.Menu.MAIN);
		};
		
		getLocalizedString ();
	}
	
	void OnEnable() {
		entered = false;
		getLocalizedString ();
	}

	private void getLocalizedString () {
		title = GUI_Service.getString(GUI_Service.StringEnum.INFO);

		buttonLabels = new string[]{GUI_Service.getString (GUI_Service.StringEnum.CONTROLS),
			GUI_Service.getString (GUI_Service.StringEnum.RATE),
			GUI_Service.getString (GUI_Service.StringEnum.CREDITS),
			GUI_Service.getString (GUI_Service.StringEnum.BACK) };
	}
	
	void OnGUI() {
		GUI.skin= guiSkin;
		
		if(!entered) {
			MenuEnter ();
			entered = true;
		}
		menuRect = GUI_Service.getMenuRect();
		Rect wideRect = menuRect;
		// The area spans the whole screen width and menuRect.x is added as space on both sides, so
		// the bottom buttons can reach the screen edges.
		wideRect.x = 0;
		wideRect.width = Screen.width;
		GUILayout.BeginArea(wideRect);
		// This local width is menuRect.width and caps the statistics box at the width of the menu
		// column.
		int menuButtonWidth = (int)menuRect.width;
		GUILayout.Label(title, "newscore");
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(menuRect.x);
		GUILayout.BeginVertical();

		GUILayout.Box(GUI_Service.getString(GUI_Service.StringEnum.STATISTICS), "statistics", GUILayout.MaxWidth(menuButtonWidth));

		if(GUILayout.Button(buttonLabels[BTN_TUTORIAL])) {
			onClick(BTN_TUTORIAL);
		}
		getButtonPos(BTN_TUTORIAL);
		
		if(GUILayout.Button (buttonLabels[BTN_RATE])) {
			onClick(BTN_RATE);
		}
		getButtonPos(BTN_RATE);
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		// Repeats the left offset so the column keeps the same margin on both sides of the
		// full-width area.
		GUILayout.Space(menuRect.x);

		GUILayout.EndHorizontal();

		// This row is outside the padded column, so the credits and back buttons are pushed apart
		// by the FlexibleSpace toward the two screen edges.
		GUILayout.BeginHorizontal();

		if(GUILayout.Button (buttonLabels[BTN_CREDITS], "bottom_left")) {
			onClick(BTN_CREDITS);
		}
		getButtonPos(BTN_CREDITS);

		GUILayout.FlexibleSpace();

		if(GUILayout.Button (buttonLabels[BTN_BACK], "bottom_right")) {
			onClick(BTN_BACK);
		}
		getButtonPos(BTN_BACK);
		GUILayout.EndHorizontal();
		
		GUILayout.Space(GUI_Service.getMargin());
		// Every button index up to BTN_NUM needs a rect from getButtonPos before this call can
		// place its highlight.
		buttonAnimationUpdate(aTexture, BTN_NUM);
		
		GUILayout.EndArea();
	}

	void getButtonPos(int btn){
		if(Event.current.type == EventType.repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
}
