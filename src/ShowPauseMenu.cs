/*
 * Pause menu drawn with Unity's immediate-mode GUI on top of the shared BaseMenu button machinery.
 * Awake reads the multiplayer flag and current level from PlayerPrefs, sets up the pause textures,
 * and fills the buttonLabels, buttonRect, selectTextureWidht and clickAction arrays, all indexed
 * by the BTN_ constants. OnGUI then redraws a title and the buttons every frame, saving each
 * button's rectangle for buttonAnimationUpdate. A button press runs the matching clickAction
 * entry.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShowPauseMenu : BaseMenu {

		public GUISkin mySkin; // The Skin of the menu
	
		public PauseTime pauseScript; // Reference to the PauseTime script which handles pauseing
		public LoadAndScore_mysql gameManager; // Reference to the RestartLevel script which restarts the level
		public GUITexture pauseGuiTexture;
		public GUITexture versusPauseGuiTexture;
		public Texture aTexture;
		
		/// <summary>
		/// Index of each button in the per-button arrays; BTN_NUM is their shared length.
		/// </summary>
		private int BTN_RETURN 		= 0;
		private const int BTN_MENU 	= 1;
		private const int BTN_RESTART = 2;
		private const int BTN_NUM  = 3;

		private bool singleplayer;
		private string currentLevel;
		
		
		
		public override void Awake () {
			// A missing "Multiplayer" key defaults to 0, which counts as singleplayer.
			singleplayer = PlayerPrefs.GetInt("Multiplayer", 0) == 0;
			currentLevel = PlayerPrefs.GetString("CurrentLevel");
			
			if (pauseGuiTexture)
			{
				// The on-screen pause texture stays enabled only on mobile platforms other than
				// Ouya.
				if (!GUI_Service.isMobilePlatform() || GUI_Service.isOuya())
					pauseGuiTexture.enabled = false;
			}
				
			// In versus play the versus texture replaces the normal one.
			if (versusPauseGuiTexture && !singleplayer){
				pauseGuiTexture.gameObject.SetActive(false);
				versusPauseGuiTexture.gameObject.SetActive(true);
			}
			
			// The normal pause texture is dimmed to 25% opacity.
			float alpha = 0.25f;
			Color alphacolor = pauseGuiTexture.color;
			alphacolor.a = alpha;
			pauseGuiTexture.color = alphacolor;
		
			buttonLabels = new string[BTN_NUM] { GUI_Service.getString(GUI_Service.StringEnum.RETURN_TO_GAME),
				GUI_Service.getString(GUI_Service.StringEnum.MENU), GUI_Service.getString(GUI_Service.StringEnum.RESTART)};
			
			buttonRect = new Rect[BTN_NUM];
			
			selectTextureWidht = new float[BTN_NUM];
		
			//Here we define the action that will be triggered on the appropriate button.
			clickAction = new Action[BTN_NUM];
			// Return goes through the static PauseTime.TogglePause, not through pauseScript.
			clickAction[BTN_RETURN] = () => { PauseTime.TogglePause(); };
			clickAction[BTN_MENU] = () => {
				pauseScript.Unpause();
				// Picks the menu MenuManager opens after the fade to MENU_MOBILE. Any level whose
				// name contains "ENDLESS" is tested first and gets ENDLESS, "TUTORIAL" gets MAIN,
				// and any other level gets PLAY or MULTI by mode.
				if (currentLevel.Contains("ENDLESS"))
					MenuManager.firstMenu = MenuManager.Menu.ENDLESS;
				else if (currentLevel == "TUTORIAL")
					MenuManager.firstMenu = MenuManager.Menu.MAIN;
				else if (singleplayer)
					MenuManager.firstMenu = MenuManager.Menu.PLAY;
				else MenuManager.firstMenu = MenuManager.Menu.MULTI;
				Fade.FadeOut("MENU_MOBILE");
			};
			clickAction[BTN_RESTART] = () => {
				pauseScript.Unpause();
				gameManager.resetLevel();
			};
			
			// Both textures end up disabled whatever the platform check above decided.
			pauseGuiTexture.enabled = false;
			if (versusPauseGuiTexture) versusPauseGuiTexture.enabled = false;
		}

		public override void OnEnable () {
			cleanButtonRect(BTN_NUM);
		}

		public override void OnGUI ()
		{
			GUI.skin = mySkin;
			
			// The buttons are 1.5 times the standard menu width and centred horizontally.
			float width = GUI_Service.getMenuButtonWidth() * 1.5f;
			float height = GUI.skin.button.fixedHeight;
			
			float X = Screen.width/2 - width/2;
			
			float Yoriginal;
		
			// The vertical anchor is menu row 3 in singleplayer and row 2 otherwise.
			if (singleplayer)
				Yoriginal = GUI_Service.getMenuRect(3).y;
			else
				Yoriginal = GUI_Service.getMenuRect(2).y;
			
			float X_right = Screen.width - X - width;
			float deltaX = X - X_right - GUI.skin.button.margin.top;
	
			// The title sits one button height above the first button.
			GUI.Label(new Rect(X, Yoriginal-height, width, height), GUI_Service.getString(GUI_Service.StringEnum.PAUSE_SCREEN), "button_overlay");
			
			
			GUI.SetNextControlName(buttonLabels[BTN_RETURN]);
			buttonRect[BTN_RETURN] = new Rect(X, Yoriginal, width, height);		
			if (GUI.Button(buttonRect[BTN_RETURN], buttonLabels[BTN_RETURN], "button_white"))
				onClick(BTN_RETURN);
			
			GUI.SetNextControlName(buttonLabels[BTN_MENU]);
			// Rows step down by the button height plus the top margin. With height 50 and margin
			// 10 they land at Y, Y+60 and Y+120.
			buttonRect[BTN_MENU] = new Rect(X, Yoriginal+height+GUI.skin.button.margin.top, width, height);
			if (GUI.Button(buttonRect[BTN_MENU], buttonLabels[BTN_MENU], "button_white"))
				onClick(BTN_MENU);
			
			// Restart appears only in singleplayer, and only while player 0's Cannon.inacannon
			// flag is false.
			if (singleplayer && !Cannon.inacannon[0])
			{
				GUI.SetNextControlName(buttonLabels[BTN_RESTART]);
				buttonRect[BTN_RESTART] = new Rect(X, Yoriginal+2*height+2*GUI.skin.button.margin.top, width, height);
				if (GUI.Button(buttonRect[BTN_RESTART], buttonLabels[BTN_RESTART], "button_white"))
					onClick(BTN_RESTART);
			}
			
			// Without a restart button in multiplayer, the restart selection would point at nothing,
			// so it is pulled back to the menu button.
			if(!singleplayer && selectedButtonInt==BTN_RESTART) selectedButtonInt=BTN_MENU;

			buttonAnimationUpdate(aTexture, BTN_NUM);		
		}
}
