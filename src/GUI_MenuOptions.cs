/*
 * Each setting is held as an index into a localized label array and, for volume and camera
 * distance, into a parallel value array. Start reads PlayerPrefs and maps the stored values back
 * to indices, then installs click actions that advance each index and wrap it. OnGUI draws a
 * scroll view of rows whose toolbars and buttons change those indices, and at the end of every
 * call writes all of them back to PlayerPrefs. The language action switches GUI_Service's language
 * and rebuilds every label table, so the next frame is drawn in the new language.
 */
using UnityEngine;

/// <summary>
/// Settings screen: the settings gameplay reads, then the toggles of GUI_MenuOptions.Toggles.cs;
/// leaving through either back path saves PlayerPrefs.
/// </summary>
public partial class GUI_MenuOptions : GUI_MenuBase {
	const int BTN_DIFF		= 0;
	const int BTN_MUSIC		= 1;
	const int BTN_SFX		= 2;
	const int BTN_LANGUAGE 	= 3;
	const int BTN_QUALITY	= 4;
	const int BTN_SKIN		= 5;
	const int BTN_CONTROL	= 6;
	const int BTN_HANDS		= 7;
	const int BTN_CAMERA_DIST = 8;
	/// <summary>
	/// Indices 9 to 13 belong to the toggle rows, whose labels come from GUI_label; back is last so
	/// the two animation ranges in OnGUI can split at it.
	/// </summary>
	const int BTN_BACK		= 14;
	
	const int BTN_NUM		= 15;
	
	public GUISkin guiSkin;
	public GUISkin guiSkinStandalone;
	
	public Texture mouseOverTexture;
	
	string[] buttonLabels;
	public GUI_Service guiService;
	
	/// <summary>
	/// Parallel to volumeFloatValues: the label at index i describes the stored float at the same
	/// index, for example "75" for 0.75.
	/// </summary>
	string[] volumeValues 		= {"0", "25", "50", "75", "100"};
	float[] volumeFloatValues 	= {0.0f, 0.25f, 0.5f, 0.75f, 1.0f};
	
	/// <summary>
	/// Parallel to cameraDistIntValues: label "20" stores 0, "0" stores 40 and "-20" stores 80.
	/// </summary>
	string[] cameraDistValues = {"20", "10", "0", "-10", "-20"};
	int[] cameraDistIntValues = {   0,   20,  40,   60,   80};
	
	/// <summary>
	/// Last hovered button for each of the two buttonAnimationUpdate calls in OnGUI, kept separate
	/// so the scrolled rows and the back button do not share one value.
	/// </summary>
	int lastBtn1 = -1;
	int lastBtn2 = -1;
	
	int currDifficulty;
	int currControl;
	int currMusic;
	int currSfx;
	int currQuality;
	int currHands;
	int currSkin;
	int currCameraDist;
	int currLanguage;
	
	static string[] difficultyNames;
	static string[] controlNames;
	static string[] onOff;	
	static string[] qualityNames;
	static string[] skinNames;
	static string[] languageNames;
	SystemLanguage[] menuLanguage;
	
	private void getLocalizedString()
	{
		// Runs before buttonLabels is built, which reads the GUI_label entries for the toggle
		// rows.
		getLocalizedStringToggles();
		difficultyNames = new string[] { 
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE), 
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO), 
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), 
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO) 
		};
		controlNames = new string[] { 
			GUI_Service.getString(GUI_Service.StringEnum.CONTROL_NORMAL), 
			GUI_Service.getString(GUI_Service.StringEnum.CONTROL_ATOMIC)
		};
		onOff = new string[] { 
			GUI_Service.getString(GUI_Service.StringEnum.ON), 
			GUI_Service.getString(GUI_Service.StringEnum.OFF)
		};	
		qualityNames = new string[] { 
			GUI_Service.getString(GUI_Service.StringEnum.QUALITY_FAST), 
			GUI_Service.getString(GUI_Service.StringEnum.QUALITY_MEDIUM), 
			GUI_Service.getString(GUI_Service.StringEnum.QUALITY_BEAUTIFUL)
		};
		skinNames = new string[] { 
			GUI_Service.getString(GUI_Service.StringEnum.SKIN_COMPLEX),
			GUI_Service.getString(GUI_Service.StringEnum.SKIN_PURE)
		};
		// The order must match menuLanguage in Start, because currLanguage indexes both arrays.
		languageNames = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.LANG_ENGLISH),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_ITALIAN),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_SPANISH),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_FRENCH),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_GERMAN),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_KOREAN),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_CHINESE),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_RUSSIAN),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_JAPANESE),
			GUI_Service.getString(GUI_Service.StringEnum.LANG_PORTUGUESE),
		};	
		// The order follows the BTN_ constants, indices 0 to 14.
		buttonLabels = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY),
			GUI_Service.getString(GUI_Service.StringEnum.MUSIC),
			GUI_Service.getString(GUI_Service.StringEnum.SFX),
			GUI_Service.getString(GUI_Service.StringEnum.LANGUAGE),
			GUI_Service.getString(GUI_Service.StringEnum.QUALITY),
			GUI_Service.getString(GUI_Service.StringEnum.SKIN),
			GUI_Service.getString(GUI_Service.StringEnum.CONTROLS),
			GUI_Service.getString(GUI_Service.StringEnum.HANDS),
			GUI_Service.getString(GUI_Service.StringEnum.CAMERA_DISTANCE),
			GUI_label[BTN_SOUND],
			GUI_label[BTN_STEALTH],
			GUI_label[BTN_HINT],
			GUI_label[BTN_VIBRATION],
			GUI_label[BTN_RETINA_DISPLAY],
			GUI_Service.getString(GUI_Service.StringEnum.BACK),
		};
		
		title = GUI_Service.getString(GUI_Service.StringEnum.OPTIONS);
	}
	
	
	void Awake () {
		
	}
	
	
	// Use this for initialization
	void Start () {
		// The system back path saves PlayerPrefs just as the on-screen back button does.
		backAction = new System.Action(
	        () => {
				PlayerPrefs.Save();
				MenuManager.SetMenu (MenuManager.Menu.MAIN);
	        }
		);
		
		currentPage = 0;
		PAGE_NUM = 1;
		getLocalizedString();
		
		// Sized from languageNames, so getLocalizedString must run first; the ten entries below
		// pair with the ten names.
		menuLanguage = new SystemLanguage[languageNames.Length];

		menuLanguage[0] = SystemLanguage.English;
		menuLanguage[1] = SystemLanguage.Italian;
		menuLanguage[2] = SystemLanguage.Spanish;
		menuLanguage[3] = SystemLanguage.French;
		menuLanguage[4] = SystemLanguage.German;
		menuLanguage[5] = SystemLanguage.Korean;
		menuLanguage[6] = SystemLanguage.Chinese;
		menuLanguage[7] = SystemLanguage.Russian;
		menuLanguage[8] = SystemLanguage.Japanese;
		menuLanguage[9] = SystemLanguage.Portuguese;
				
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];	
		clickAction = new System.Action[BTN_NUM];
		StartToggles();
		
		currDifficulty 	= PlayerPrefs.GetInt("Difficulty");
		currControl 	= PlayerPrefs.GetInt("Controls");
		
		// The stored volume is matched exactly against the table; a value not in it leaves
		// currMusic at its default 0, shown as "0". With no key saved, the default 1 selects
		// "100".
		float musicFloat = PlayerPrefs.GetFloat("MusicVolume", 1);
		for(int i = 0; i < volumeValues.Length; i++)
		{
			if(volumeFloatValues[i] == musicFloat)
			{
				currMusic = i;
				break;
			}
		}
		
		float SfxFloat = PlayerPrefs.GetFloat("SfxVolume", 1);
		for(int i = 0; i < volumeValues.Length; i++)
		{
			if(volumeFloatValues[i] == SfxFloat)
			{
				currSfx = i;
				break;
			}
		}
		
		currQuality 	= PlayerPrefs.GetInt("Quality");
		currHands    = PlayerPrefs.GetInt ("Hands");
		currSkin		= PlayerPrefs.GetInt("Skin");
		
		
		
		// This fallback is used only when the stored value is not in the table; with no key saved,
		// GetInt returns 0, which matches index 0, labeled "20".
		currCameraDist = 2;
		int camDist = PlayerPrefs.GetInt("CameraDist");
		for(int i = 0; i < cameraDistIntValues.Length; i++)
		{
			if(cameraDistIntValues[i] == camDist)
			{
				currCameraDist = i;
				break;
			}
		}
		
		// Language is stored as the SystemLanguage enum value; a value not in menuLanguage makes
		// IndexOf return -1, which falls back to English at index 0.
		SystemLanguage lang = (SystemLanguage) PlayerPrefs.GetInt("Language", (int) SystemLanguage.English);
		currLanguage 	= System.Array.IndexOf(menuLanguage, lang);
		
		if(currLanguage < 0)
			currLanguage = 0;
		
		//prevent random animations
		for (int i = 0; i < BTN_NUM; i++) {
			selectTextureWidht [i] = 0.0f; 
		}
	
		clickAction[BTN_DIFF] = new System.Action(
	        () => {
				// Same locked rule as the multiplayer screen: increment first, and if a locked
				// player reaches index 2 or 3, reset to 0 and raise unlockGUI.
				currDifficulty++;
			
				if(unlocked == false)
				{
					if(currDifficulty == 2 || currDifficulty == 3)
					{
						unlockGUI = true;
						currDifficulty = 0;
					}
				}
			
				if(currDifficulty == difficultyNames.Length)
					currDifficulty = 0;
	        }
		);	
		
		clickAction[BTN_CONTROL] = new System.Action(
	        () => {
				currControl++;
				if(currControl > 1)
					currControl = 0;
	        }
		);
		
		clickAction[BTN_MUSIC] = new System.Action(
	        () => { 
				currMusic++;
				if(currMusic > volumeValues.Length -1)
					currMusic = 0;
	        }
		);
		clickAction[BTN_SFX] = new System.Action(
	        () => { 
				currSfx++;
				if(currSfx > volumeValues.Length -1)
					currSfx = 0;
	        }
		);
		
		clickAction[BTN_QUALITY] = new System.Action(
	        () => { 
				currQuality++;
				if(currQuality > qualityNames.Length-1)
					currQuality = 0;
	        }
		);
		clickAction[BTN_SKIN] = new System.Action(
	        () => { 
				currSkin++;
				if(currSkin > 1)
					currSkin = 0;
	        }
		);
		clickAction[BTN_HANDS] = new System.Action(
	        () => { 
				currHands ++;
				if(currHands > 1)
					currHands = 0;
	        }
		);
		clickAction[BTN_CAMERA_DIST] = new System.Action(
	        () => { 
				currCameraDist++;
				if(currCameraDist > cameraDistValues.Length-1)
					currCameraDist = 0;
	        }
		);
		
		clickAction[BTN_LANGUAGE] = new System.Action(
	        () => { 
				currLanguage++;
				if(currLanguage > languageNames.Length-1)
					currLanguage = 0;
				// Switches the language and then rebuilds every localized table, so labels read in
				// the next OnGUI are in the new language; the new index is written to PlayerPrefs
				// by OnGUI.
				guiService.changeLanguage(menuLanguage[currLanguage]);
				getLocalizedString();
	        }
		);
		
		clickAction[BTN_BACK] = new System.Action(
	        () => { 
				PlayerPrefs.Save();
				ChangeMenu (MenuManager.Menu.MAIN);
	        }
		);
		
		customSelection = new MoveSelectionDelegate(CustomMoveSelection);
	}
	
	void OnEnable()
	{
		// Labels are rebuilt on each enable, and entered is cleared so OnGUI runs MenuEnter once
		// again.
		getLocalizedString();
		entered = false;
		OnEnableToggles();
	}
	
	static System.Action at;
	
	public void CustomMoveSelection(bool up, bool down, bool left, bool right)
	{
	}
	
	
	
	private void updateAudio()
	{
		// Writes the volumes before Music_Script.UpdateVolumes so that call applies the current
		// choice; OnGUI calls this every frame, so toolbar changes are heard at once.
		PlayerPrefs.SetFloat("MusicVolume", volumeFloatValues[currMusic]);
		PlayerPrefs.SetFloat("SfxVolume", volumeFloatValues[currSfx]);
		Music_Script.UpdateVolumes();
	}
	
	void OnGUI () {
		GUI.skin = guiSkin;
		
		if(!entered)
		{
			MenuEnter();
			entered = true;
		}
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		
		bool useToggles = true;
		
		menuRect = GUI_Service.getMenuRect();
		GUILayout.BeginArea(menuRect);
			GUILayout.Label(title, "standaloneTitle");
			// Visible scroll height is five rows of buttons plus six large margins.
			int height = GUI_Service.getMenuButtonHeight() * 5 + GUI_Service.getMarginLarge() * 6;
			
			if(!InputManager.IsMouseActive())
			{
				// Without the mouse, the scroll follows the selection: the target y is
				// rowHeight*(selected+2) - height, clamped at 0, and the scroll moves 10% of the
				// way there per OnGUI call. With button height 50 and margin 10, height is 310 and
				// rowHeight is 60; selecting index 6 targets 480 - 310 = 170, while index 2
				// targets 0.
				int rowHeight = GUI_Service.getMenuButtonHeight() + GUI_Service.getMarginLarge();
				scrollPosition.y = Mathf.Lerp(scrollPosition.y, Mathf.Max(0, rowHeight * (selectedButtonInt+2) - (height)), 0.1f);
			}
			
			// The standalone skin styles only the scroll view itself; the main skin is restored
			// for its contents.
			GUI.skin = guiSkinStandalone;
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false, GUILayout.Height(height));
				GUI.skin = guiSkin;
			
				GUILayout.BeginHorizontal();
					if(GUILayout.Button(difficultyNames[currDifficulty], "optionsToggle")) { onClick(BTN_DIFF); }
					if(GUILayout.Button(buttonLabels[BTN_DIFF], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_DIFF); }
						getButtonPos(BTN_DIFF);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					if(useToggles)
					{
						// useToggles is always true here, so the toolbar sets currMusic directly,
						// while the button on the right cycles it through clickAction.
						currMusic = GUILayout.Toolbar(currMusic, volumeValues, "optionsToggle");
					}
					else
					{
						if(GUILayout.Button(volumeValues[currMusic], "optionsToggle")) { onClick(BTN_MUSIC); }
					}
					if(GUILayout.Button(buttonLabels[BTN_MUSIC], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_MUSIC); }
						getButtonPos(BTN_MUSIC);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					if(useToggles)
					{
						currSfx = GUILayout.Toolbar(currSfx, volumeValues, "optionsToggle");
					}
					else
					{
						if(GUILayout.Button(volumeValues[currSfx], "optionsToggle")) { onClick(BTN_SFX); }
					}
					if(GUILayout.Button(buttonLabels[BTN_SFX], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_SFX); }
						getButtonPos(BTN_SFX);
				GUILayout.EndHorizontal();
				
				// Runs after both volume rows, so the values chosen this frame are applied.
				updateAudio();
				
				GUILayout.BeginHorizontal();
					if(GUILayout.Button(languageNames[currLanguage], "optionsToggle")) { onClick(BTN_LANGUAGE); }
					if(GUILayout.Button(buttonLabels[BTN_LANGUAGE], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_LANGUAGE); }
						getButtonPos(BTN_LANGUAGE);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					if(useToggles)
					{
						currQuality = GUILayout.Toolbar(currQuality, qualityNames, "optionsToggle");
					}
					else
					{
						if(GUILayout.Button(qualityNames[currQuality], "optionsToggle")) { onClick(BTN_QUALITY); }
					}
					if(GUILayout.Button(buttonLabels[BTN_QUALITY], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_QUALITY); }
						getButtonPos(BTN_QUALITY);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					if(useToggles)
					{
						currSkin = GUILayout.Toolbar(currSkin, skinNames, "optionsToggle");
					}
					else
					{
						if(GUILayout.Button(skinNames[currSkin], "optionsToggle")) { onClick(BTN_SKIN); }
					}
					if(GUILayout.Button(buttonLabels[BTN_SKIN], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_SKIN); }
						getButtonPos(BTN_SKIN);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					if(useToggles)
					{
						currControl = GUILayout.Toolbar(currControl, controlNames, "optionsToggle");
					}
					else
					{
						if(GUILayout.Button(controlNames[currControl], "optionsToggle")) { onClick(BTN_CONTROL); }
					}
					if(GUILayout.Button(buttonLabels[BTN_CONTROL], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_CONTROL); }
						getButtonPos(BTN_CONTROL);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					if(useToggles)
					{
						currHands = GUILayout.Toolbar(currHands, onOff, "optionsToggle");
					}
					else
					{
						if(GUILayout.Button(onOff[currHands], "optionsToggle")) { onClick(BTN_HANDS); }
					}
					if(GUILayout.Button(buttonLabels[BTN_HANDS], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_HANDS); }
						getButtonPos(BTN_HANDS);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					if(useToggles)
					{
						currCameraDist = GUILayout.Toolbar(currCameraDist, cameraDistValues, "optionsToggle");
					}
					else
					{
						if(GUILayout.Button(cameraDistValues[currCameraDist], "optionsToggle")) { onClick(BTN_CAMERA_DIST); }
					}
					if(GUILayout.Button(buttonLabels[BTN_CAMERA_DIST], GUILayout.MaxWidth(menuButtonWidth))) { onClick(BTN_CAMERA_DIST); }
						getButtonPos(BTN_CAMERA_DIST);
				GUILayout.EndHorizontal();
				
				OnGUIToggles();
				
				// Hover animation for the buttons before back runs only on Repaint, when buttonRect holds
				// the layout rects from this pass. The back button is animated outside the scroll
				// view.
				if(Event.current.type == EventType.Repaint) { buttonAnimationUpdate(mouseOverTexture, 0, BTN_BACK, lastBtn1);  lastBtn1 = lastBtn; }
				
			GUILayout.EndScrollView();
	
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				if(GUILayout.Button(new GUIContent(buttonLabels[BTN_BACK]), "bottom_right")) { onClick(BTN_BACK); }
					getButtonPos(BTN_BACK);
			GUILayout.EndHorizontal();
		
			addHint(true, true);	
			
			// Covers indices from BTN_BACK up to BTN_NUM, which is only the back button, and runs
			// on every event, unlike the Repaint-only call inside the scroll view.
			buttonAnimationUpdate(mouseOverTexture, BTN_BACK, BTN_NUM, lastBtn2);  lastBtn2 = lastBtn;
			
			// Every setting is written on each OnGUI call, but only the back actions call
			// PlayerPrefs.Save. Difficulty goes to both the single-player key and the shared key.
			PlayerPrefs.SetInt("SingleDifficulty", currDifficulty);

			PlayerPrefs.SetInt("Difficulty", currDifficulty);
			PlayerPrefs.SetInt("Controls", currControl);
			PlayerPrefs.SetFloat("MusicVolume", volumeFloatValues[currMusic]);
			PlayerPrefs.SetFloat("SfxVolume", volumeFloatValues[currSfx]);
			PlayerPrefs.SetInt("Quality", currQuality);
			PlayerPrefs.SetInt("Hands", currHands); 
			PlayerPrefs.SetInt("Skin", currSkin); 
			PlayerPrefs.SetInt("CameraDist", cameraDistIntValues[currCameraDist]);
			PlayerPrefs.SetInt("Language", (int) menuLanguage[currLanguage]);
			
		GUILayout.EndArea();
		
		if(selectedButtonInt != -1)
		{
			GUI.FocusControl (buttonLabels[selectedButtonInt]);
		}
	}
	
	void getButtonPos(int btn)
	{
		if(Event.current.type == EventType.Repaint)
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
	}
}
