/*
 * Runs the main menu. Awake fills in any missing saved option with its default. Start builds one
 * click action per button, and OnEnable refreshes the labels, control mode and achievements each
 * time the menu appears. Every OnGUI pass draws an instruction box next to a column of large
 * buttons, then rows of smaller buttons and the login button. getButtonPos saves each button's
 * screen rectangle in buttonRect, and buttonAnimationUpdate uses these rects for the hover
 * animation. The BTN_ constants index buttonLabels, clickAction and buttonRect together, so the
 * three arrays must stay in the same order.
 */
using MMSteamworks;
using System;
using UnityEngine;

public class GUI_MainMenu : GUI_MenuBase
{
	private const int BTN_PLAY = 0;

	private const int BTN_ENDLESS = 1;

	private const int BTN_RECORDS = 2;

	private const int BTN_CREDITS = 3;

	private const int BTN_2PLAYER = 4;

	private const int BTN_OPTIONS = 5;

	private const int BTN_TUTORIAL = 6;

	private const int BTN_LOGIN = 7;

	private const int MENU_MAIN_BTN_NUM = 8;

	public GUISkin guiSkin;

	public Texture aTexture;

	private string[] buttonLabels;

	/// <summary>
	/// Starts true, so if the Steam query in Start throws, the offline notice stays hidden.
	/// </summary>
	private bool loggedIn = true;

	private bool isAtomic;

	/// <summary>
	/// Each key is written back with its saved value, or with the default when it is missing.
	/// Existing choices are kept, and a first run saves every default.
	/// </summary>
	private void SetDefaultOptions()
	{
		PlayerPrefs.SetInt("SingleDifficulty", PlayerPrefs.GetInt("SingleDifficulty", 1));
		PlayerPrefs.SetInt("MultiDifficulty", PlayerPrefs.GetInt("MultiDifficulty", 1));
		PlayerPrefs.SetInt("Difficulty", PlayerPrefs.GetInt("Difficulty", 1));
		PlayerPrefs.SetInt("Controls", PlayerPrefs.GetInt("Controls", 0));
		PlayerPrefs.SetInt("Quality", PlayerPrefs.GetInt("Quality", 0));
		PlayerPrefs.SetInt("Hands", PlayerPrefs.GetInt("Hands", 0));
		PlayerPrefs.SetInt("Skin", PlayerPrefs.GetInt("Skin", 0));
		PlayerPrefs.SetInt("CameraDist", PlayerPrefs.GetInt("CameraDist", 40));
		PlayerPrefs.SetInt("Language", PlayerPrefs.GetInt("Language", 10));
		PlayerPrefs.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume", 1f));
		PlayerPrefs.SetFloat("SfxVolume", PlayerPrefs.GetFloat("SfxVolume", 1f));
		PlayerPrefs.SetInt("Resolution", PlayerPrefs.GetInt("Resolution", 0));
		// A saved 0 counts as unset, so the screen size is stored only at first launch and stays
		// fixed afterwards.
		if (PlayerPrefs.GetInt("NativeResWidth", 0) == 0)
		{
			PlayerPrefs.SetInt("NativeResWidth", Screen.width);
		}
		if (PlayerPrefs.GetInt("NativeResHeight", 0) == 0)
		{
			PlayerPrefs.SetInt("NativeResHeight", Screen.height);
		}
		// Unlike the keys above, Replay is reset to 0 on every Awake.
		PlayerPrefs.SetInt("Replay", 0);
	}

	private void Awake()
	{
		// UpdateSavedData runs first, so SetDefaultOptions fills in defaults after it and
		// overwrites nothing it saved.
		UpdateSavedData();
		SetDefaultOptions();
	}

	private void Start()
	{
		selectTextureWidht = new float[MENU_MAIN_BTN_NUM];
		buttonRect = new Rect[MENU_MAIN_BTN_NUM];
		// This is the root menu, so the back input quits the application (see OnGUI) instead of
		// going back.
		canMenuBack = false;
		for (int i = 0; i < MENU_MAIN_BTN_NUM; i++)
		{
			selectTextureWidht[i] = 0f;
		}
		if (!Music_Script.Instance.audio.isPlaying)
		{
			Music_Script.Instance.audio.Play();
		}
		try
		{
			loggedIn = SteamInterface.User.IsLoggedOn();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
		clickAction = new System.Action[MENU_MAIN_BTN_NUM]
		{
			delegate
			{
				// An unset Tutorial key reads as 0, so the first Play runs the tutorial. The
				// tutorial action sets the key to 1, and later presses open the play menu.
				if (PlayerPrefs.GetInt("Tutorial") == 0)
				{
					clickAction[BTN_TUTORIAL]();
				}
				else
				{
					ChangeMenu(MenuManager.Menu.PLAY);
				}
			},
			delegate
			{
				ChangeMenu(MenuManager.Menu.ENDLESS);
			},
			delegate
			{
				ChangeMenu(MenuManager.Menu.RECORDS);
			},
			delegate
			{
				ChangeMenu(MenuManager.Menu.CREDITS);
			},
			delegate
			{
				ChangeMenu(MenuManager.Menu.MULTI);
			},
			delegate
			{
				ChangeMenu(MenuManager.Menu.OPTIONS);
			},
			delegate
			{
				// Saves the settings the loading scene needs, then fades out to it.
				PlayerPrefs.SetInt("Multiplayer", 0);
				PlayerPrefs.SetInt("Tutorial", 1);
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "TUTORIAL");
				Fade.FadeOut("LOADING");
			},
			delegate
			{
				ChangeMenu(MenuManager.Menu.LOGIN);
			}
		};
		getLocalizedString();
	}

	private void OnEnable()
	{
		getLocalizedString();
		// Clearing entered makes the next OnGUI call MenuEnter once again each time the menu is
		// shown.
		entered = false;
		CheckAchievements.Check();
		// Control mode 1 switches the instruction text to the atomic version.
		isAtomic = (PlayerPrefs.GetInt("Controls") == 1);
	}

	private void getLocalizedString()
	{
		title = GUI_Service.getString(GUI_Service.StringEnum.MAIN_MENU);
		// The labels come in the same order as the clickAction slots; the last entry is empty
		// because the login button shows the login state instead.
		buttonLabels = new string[MENU_MAIN_BTN_NUM]
		{
			GUI_Service.getString(GUI_Service.StringEnum.PLAY),
			GUI_Service.getString(GUI_Service.StringEnum.ENDLESS),
			GUI_Service.getString(GUI_Service.StringEnum.RECORDS),
			GUI_Service.getString(GUI_Service.StringEnum.CREDITS),
			GUI_Service.getString(GUI_Service.StringEnum.MULTIPLAYER),
			GUI_Service.getString(GUI_Service.StringEnum.OPTIONS),
			GUI_Service.getString(GUI_Service.StringEnum.TUTORIAL),
			string.Empty
		};
	}

	private void OnGUI()
	{
		int menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int menuButtonLargeWidth = GUI_Service.getMenuButtonLargeWidth();
		int menuWidth = GUI_Service.getMenuWidth();
		int menuButtonHeight = GUI_Service.getMenuButtonHeight();
		int margin = GUI_Service.getMargin();
		GUI.skin = guiSkin;
		if (!entered)
		{
			MenuEnter();
			entered = true;
		}
		// The instruction box may be as wide as the menu minus one button column and a margin.
		int left = menuWidth - menuButtonWidth - margin;
		// Six button heights with five margins between them. For example, height 50 and margin 10
		// give 6 × 60 − 10 = 350.
		int top = (menuButtonHeight + margin) * 6 - margin;
		menuRect = GUI_Service.getMenuRect();
		GUILayout.BeginArea(menuRect);
		GUILayout.Label(title, "standaloneTitle");
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		string text = string.Empty;
		if (isAtomic)
		{
			text += GUI_Service.getString(GUI_Service.StringEnum.INSTRUCTIONS_ATOMIC);
		}
		else
		{
			text += GUI_Service.getString(GUI_Service.StringEnum.INSTRUCTIONS);
		}
		if (!loggedIn)
		{
			text = text + "\n\n[" + GUI_Service.getString(GUI_Service.StringEnum.OFFLINE) + "]";
		}
		GUILayout.Box(text, "box4", GUILayout.MaxWidth(left), GUILayout.MaxHeight(top));
		GUILayoutOption buttonWidthOption = GUILayout.MaxWidth(menuButtonWidth);
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(buttonLabels[BTN_PLAY], "button_large", buttonWidthOption))
		{
			onClick(BTN_PLAY, false);
		}
		// Must come right after its button, because it reads GUILayoutUtility.GetLastRect.
		getButtonPos(BTN_PLAY);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(buttonLabels[BTN_ENDLESS], "button_large", buttonWidthOption))
		{
			onClick(BTN_ENDLESS, false);
		}
		getButtonPos(BTN_ENDLESS);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(buttonLabels[BTN_RECORDS], "button_large", buttonWidthOption))
		{
			onClick(BTN_RECORDS, false);
		}
		getButtonPos(BTN_RECORDS);
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(buttonLabels[BTN_CREDITS], "bottom_left"))
		{
			onClick(BTN_CREDITS, false);
		}
		getButtonPos(BTN_CREDITS);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(buttonLabels[BTN_2PLAYER], "bottom_right"))
		{
			onClick(BTN_2PLAYER, false);
		}
		getButtonPos(BTN_2PLAYER);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(buttonLabels[BTN_OPTIONS], "bottom_left"))
		{
			onClick(BTN_OPTIONS, false);
		}
		getButtonPos(BTN_OPTIONS);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(buttonLabels[BTN_TUTORIAL], "bottom_right"))
		{
			onClick(BTN_TUTORIAL, false);
		}
		getButtonPos(BTN_TUTORIAL);
		GUILayout.EndHorizontal();
		// The login button is given an empty label from buttonLabels.
		AddLoginButton(BTN_LOGIN, buttonLabels[BTN_LOGIN]);
		getButtonPos(BTN_LOGIN);
		GUILayout.EndVertical();
		GUILayout.EndArea();
		if (InputManager.IsMenuBack())
		{
			Application.Quit();
		}
		buttonAnimationUpdate(aTexture, MENU_MAIN_BTN_NUM);
	}

	private void getButtonPos(int btn)
	{
		// Rects are stored only during Repaint. GetLastRect returns the rectangle of the last
		// control laid out, which is given relative to the BeginArea group. Adding menuRect's
		// corner turns it into screen coordinates for buttonAnimationUpdate.
		if (Event.current.type == EventType.Repaint)
		{
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
			buttonRect[btn].x += menuRect.xMin;
			buttonRect[btn].y += menuRect.yMin;
		}
	}
}
