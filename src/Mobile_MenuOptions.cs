/*
 * Shows an options menu with rows for music volume, effects volume, language, replays and
 * resolution, plus a back button, and stores the chosen values in PlayerPrefs. Start reads the
 * stored settings into the index fields (currMusic, currSfx and the rest) and registers one click
 * action per button index; each action advances its index and wraps to zero. OnGUI lays out the
 * rows on every GUI event, lets toolbars or buttons change those indices, and then writes all of
 * them back to PlayerPrefs. The localized label arrays are rebuilt on enable and after each
 * language change, so the text follows the selected language.
 */
using UnityEngine;

public class Mobile_MenuOptions : GUI_MenuBase {
	/// <summary>
	/// Button indices shared by buttonRect, selectTextureWidht, clickAction and buttonLabels, so
	/// BTN_NUM must match the number of entries and each label must sit at its constant's position.
	/// </summary>
	private const int BTN_MUSIC = 0;
	private const int BTN_SFX = 1;
	private const int BTN_LANGUAGE = 2;
	private const int BTN_REPLAY = 3;
	private const int BTN_RESOLUTION = 4;
	private const int BTN_BACK = 5;
	private const int BTN_NUM = 6;

	public GUISkin guiSkin;
	public Texture mouseOverTexture;
	public Texture[] cirleTextures;
	public GUI_Service guiService;

	private string[] buttonLabels;
	
	private int currMusic;
	private int currSfx;
	private int currQuality;
	private int currLanguage;
	private int currResolution;
	private int currReplay;

	private static string[] languageNames;
	private static string[] resolutionNames;
	private static string[] onOff;

	/// <summary>
	/// Parallel arrays with shared indices: currMusic 2 displays "50" and stores 0.5.
	/// </summary>
	private string[] volumeValues = { "0", "25", "50", "75", "100" } ;
	private float[] volumeFloatValues = { 0, 0.25f, 0.5f, 0.75f, 1.0f };

	/// <summary>
	/// Same order as languageNames; index i of one names the language at index i of the other.
	/// </summary>
	private SystemLanguage[] menuLanguage;

	/// <summary>
	/// Rebuilds every localized array from GUI_Service.getString, so it must run again after the
	/// language changes for the labels to switch; languageNames order must match menuLanguage in
	/// Start.
	/// </summary>
	private void getLocalizedString ()
	{
		languageNames = new string[] {
						GUI_Service.getString (GUI_Service.StringEnum.LANG_ENGLISH), 
						GUI_Service.getString (GUI_Service.StringEnum.LANG_ITALIAN),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_SPANISH),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_FRENCH),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_GERMAN),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_KOREAN),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_CHINESE),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_RUSSIAN),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_JAPANESE),
						GUI_Service.getString (GUI_Service.StringEnum.LANG_PORTUGUESE)};
		resolutionNames = new string[] 
						{
						GUI_Service.getString (GUI_Service.StringEnum.HIGH_RESOLUTION),
						GUI_Service.getString (GUI_Service.StringEnum.LOW_RESOLUTION) };
		onOff = new string[] 
						{
						GUI_Service.getString (GUI_Service.StringEnum.ON),
						GUI_Service.getString (GUI_Service.StringEnum.OFF) };
		buttonLabels = new string[] {
        		GUI_Service.getString (GUI_Service.StringEnum.MUSIC),
        		GUI_Service.getString (GUI_Service.StringEnum.SFX),
        		GUI_Service.getString (GUI_Service.StringEnum.LANGUAGE),
				GUI_Service.getString (GUI_Service.StringEnum.REPLAYS),
        		GUI_Service.getString (GUI_Service.StringEnum.RESOLUTION),
				GUI_Service.getString (GUI_Service.StringEnum.BACK),
	    };
		base.title = GUI_Service.getString (GUI_Service.StringEnum.OPTIONS);
	}
	private void Awake ()
	{
		// Starts disabled, so Unity calls neither OnGUI nor OnEnable until something enables the
		// component.
		this.enabled = false;
	}
	
	private void Start ()
	{
		backAction = delegate() {
			this.ChangeMenu(MenuManager.Menu.MAIN);
		};
		getLocalizedString ();
		int i;
		this.currentPage = 0;
		PAGE_NUM = 1;
		
		// Sized from languageNames, so getLocalizedString must run first; its ten entries fill
		// indices 0 to 9 below.
		menuLanguage = new SystemLanguage[languageNames.Length];
		menuLanguage [0] = SystemLanguage.English;
		menuLanguage [1] = SystemLanguage.Italian;
		menuLanguage [2] = SystemLanguage.Spanish;
		menuLanguage [3] = SystemLanguage.French;
		menuLanguage [4] = SystemLanguage.German;
		menuLanguage [5] = SystemLanguage.Korean;
		menuLanguage [6] = SystemLanguage.Chinese;
		menuLanguage [7] = SystemLanguage.Russian;
		menuLanguage [8] = SystemLanguage.Japanese;
		menuLanguage [9] = SystemLanguage.Portuguese;
		
		this.buttonRect = new Rect[BTN_NUM];
		this.selectTextureWidht = new float[BTN_NUM];
		clickAction = new System.Action[BTN_NUM];
		
		
		// Exact float comparison works because saved volumes always come from volumeFloatValues;
		// an unmatched stored value such as 0.3 leaves currMusic at its default 0, shown as "0".
		float musicVolume = PlayerPrefs.GetFloat ("MusicVolume", 1);
		for (i = 0; i < volumeValues.Length; ++i) {
			if(volumeFloatValues[i] == musicVolume)
			{
				this.currMusic = i;
				break;
			}
		}
		float sfxVolume = PlayerPrefs.GetFloat ("SfxVolume", 1);
		for (i = 0; i < volumeValues.Length; ++i) {
			if(volumeFloatValues[i] == sfxVolume)
			{
				this.currSfx = i;
				break;
			}
		}
	
		this.currQuality = PlayerPrefs.GetInt ("Quality");
		SystemLanguage language = (SystemLanguage)PlayerPrefs.GetInt ("Language", (int)SystemLanguage.English);
		// A stored language missing from menuLanguage gives IndexOf -1, which falls back to index
		// 0, English.
		this.currLanguage = System.Array.IndexOf(menuLanguage, language);
		if(this.currLanguage < 0)
		{
			this.currLanguage = 0;
		}
		this.currResolution = PlayerPrefs.GetInt ("Resolution");
		// The stored value is inverted: index 0 of onOff is ON, so a stored Replay of 0 (also the
		// default when unset) shows ON and a stored 1 shows OFF. OnGUI writes it back with the
		// same inversion.
		this.currReplay = 1 - PlayerPrefs.GetInt ("Replay");
		
		for (i = 0; i < BTN_NUM; ++i) {
			this.selectTextureWidht [i] = 0;
		}
		// Each cycling action wraps at its array length: currMusic 4 becomes 5, exceeds 4 and
		// resets to 0.
		this.clickAction[BTN_MUSIC] = delegate() {
			this.currMusic ++;
			if(currMusic > volumeValues.Length - 1)
			{
				currMusic = 0;
			}
		};
		this.clickAction[BTN_SFX] = delegate() {
			this.currSfx ++;
			if(currSfx > volumeValues.Length - 1)
			{
				currSfx = 0;
			}
		};
		this.clickAction[BTN_LANGUAGE] = delegate() {
			this.currLanguage ++;
			if(currLanguage > languageNames.Length - 1)
			{
				currLanguage = 0;
			}
			// Applies the language through guiService before rebuilding the labels, so the next
			// GUI pass draws the new strings.
			guiService.changeLanguage(menuLanguage[currLanguage]);
			this.getLocalizedString();
		};
		this.clickAction [BTN_REPLAY] = delegate() {
			this.currReplay++;
			if(currReplay > onOff.Length - 1)
			{
				currReplay = 0;
			}
		};
		this.clickAction[BTN_RESOLUTION] = delegate() {
			this.currResolution ++;
			if(currResolution > resolutionNames.Length - 1)
			{
				currResolution = 0;
			}
		};
		this.clickAction[BTN_BACK] = delegate() {
			this.ChangeMenu(MenuManager.Menu.MAIN);
		};
	}

	private void OnEnable ()
	{
		this.getLocalizedString ();
		// Cleared so the first OnGUI after each enable runs MenuEnter once.
		entered = false;
	}

	/// <summary>
	/// Writes both volumes and calls Music_Script.UpdateVolumes; OnGUI calls it on every pass,
	/// after both volume rows.
	/// </summary>
	private void updateAudio ()
	{
		PlayerPrefs.SetFloat ("MusicVolume", volumeFloatValues [currMusic]);
		PlayerPrefs.SetFloat ("SfxVolume", volumeFloatValues [currSfx]);
		Music_Script.UpdateVolumes ();

	}

	private void OnGUI()
	{
		GUI.skin = guiSkin;
		if(!entered) 
		{
			this.MenuEnter();
			entered = true;
		}
		this.menuButtonWidth = GUI_Service.getMenuButtonWidth ();
		bool isLandscape = GUI_Service.isLandscape ();
		// Wide screens get a toolbar showing every value at once; otherwise a single button shows
		// the current value and cycles it through clickAction.
		bool isLandscapeAndNotSmall = isLandscape && !GUI_Service.isSmallScreen ();
		menuRect = GUI_Service.getMenuRect ();
		GUILayout.BeginArea(menuRect);
		//title
		GUILayout.Label(title, "standaloneTitle");
		GUILayout.BeginHorizontal ();
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		if(isLandscapeAndNotSmall)
		{
			// Toolbar returns the selected index, so a tap sets currMusic directly rather than
			// stepping it.
			this.currMusic = GUILayout.Toolbar(this.currMusic, volumeValues, "optionsToggle");
		}
		else
		{
			//toggle music
			if(GUILayout.Button(volumeValues[this.currMusic], "optionsToggleLarge"))
			{
				onClick(BTN_MUSIC, false);
			}
		}
		if (GUILayout.Button (buttonLabels[BTN_MUSIC], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_MUSIC, false);
		}
		getButtonPos(BTN_MUSIC);
		GUILayout.EndHorizontal ();
		//toggle sfx
		GUILayout.BeginHorizontal();
		if(isLandscapeAndNotSmall)
		{
			this.currSfx = GUILayout.Toolbar(this.currSfx, volumeValues, "optionsToggle");
		}
		else
		{
			if(GUILayout.Button(volumeValues[this.currSfx], "optionsToggleLarge"))
			{
				onClick(BTN_SFX, false);
			}
		}
		if (GUILayout.Button (buttonLabels[BTN_SFX], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_SFX, false);
		}
		getButtonPos(BTN_SFX);
		
		GUILayout.EndHorizontal ();

		// Placed after both volume rows so a change made in this pass is applied in the same pass.
		this.updateAudio ();
		//language
		GUILayout.BeginHorizontal();
		if(isLandscapeAndNotSmall)
		{
			if (GUILayout.Button (languageNames[currLanguage], "optionsToggle")) {
				onClick(BTN_LANGUAGE, false);
			}
		}
		else
		{
			if (GUILayout.Button(languageNames[currLanguage], "optionsToggleLarge"))
			{
				onClick(BTN_LANGUAGE, false);
			}
		}
		if (GUILayout.Button (buttonLabels[BTN_LANGUAGE], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_LANGUAGE, false);
		}
		getButtonPos(BTN_LANGUAGE);
		
		GUILayout.EndHorizontal ();
		
		// The replay row is drawn only when replayEnabled, though its click action is registered
		// regardless.
		if(GUI_Service.replayEnabled)
		{
			GUILayout.BeginHorizontal();
			if(isLandscapeAndNotSmall)
			{
				this.currReplay = GUILayout.Toolbar(this.currReplay, onOff, "optionsToggle");
			}
			else
			{
				//toggle replay
				if(GUILayout.Button(onOff[this.currReplay], "optionsToggleLarge"))
				{
					onClick(BTN_REPLAY, false);
				}
			}
			if (GUILayout.Button (buttonLabels[BTN_REPLAY], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_REPLAY, false);
			}
			getButtonPos(BTN_REPLAY);
			GUILayout.EndHorizontal ();
		}
		
		// The resolution row appears only on Android or in debug builds; currResolution is still
		// saved otherwise.
		if(Application.platform == RuntimePlatform.Android ||
		   Debug.isDebugBuild)
		{
			//resolution
			GUILayout.BeginHorizontal();
			if(isLandscapeAndNotSmall)
			{
				if (GUILayout.Button (resolutionNames[currResolution], "optionsToggle")) {
					onClick(BTN_RESOLUTION, false);
				}
			}
			else
			{
				if (GUILayout.Button(resolutionNames[currResolution], "optionsToggleLarge"))
				{
					onClick(BTN_RESOLUTION, false);
				}
			}
			if (GUILayout.Button (buttonLabels[BTN_RESOLUTION], GUILayout.MaxWidth(menuButtonWidth))) {
				onClick(BTN_RESOLUTION, false);
			}
			getButtonPos(BTN_RESOLUTION);
			
			GUILayout.EndHorizontal ();
		}
		GUILayout.FlexibleSpace ();
		GUILayout.EndVertical ();
		GUILayout.EndHorizontal ();
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		//back button

		if( GUILayout.Button( new GUIContent( buttonLabels[BTN_BACK] ), "bottom_right"))
		{
			onClick (BTN_BACK, false);
		}
		getButtonPos(BTN_BACK);
		
		GUILayout.EndHorizontal ();
		GUILayout.Space (GUI_Service.getMargin ());
		buttonAnimationUpdate (mouseOverTexture, BTN_NUM);
		// Every setting is saved on each OnGUI call, changed or not; Language is stored as the
		// SystemLanguage value, which Start maps back to an index with IndexOf.
		PlayerPrefs.SetFloat ("MusicVolume", volumeFloatValues [currMusic]);
		PlayerPrefs.SetFloat ("SfxVolume", volumeFloatValues [currSfx]);
		PlayerPrefs.SetInt ("Quality", this.currQuality);
		PlayerPrefs.SetInt ("Language", (int)menuLanguage[currLanguage]);
		PlayerPrefs.SetInt ("Resolution", this.currResolution);
		// Saved with the same inversion Start reads, so ON (index 0) stores 1 and OFF stores 0.
		PlayerPrefs.SetInt ("Replay", 1 - this.currReplay);
		
		GUILayout.EndArea ();
	}


	 /// <summary>
	 /// Stores the rect of the control just drawn for button index btn, only during Repaint because
	 /// GetLastRect has no real layout during the Layout event; rows that are not drawn keep their
	 /// earlier rect.
	 /// </summary>
	 private void getButtonPos(int btn) {
		
		if (Event.current.type == EventType.Repaint){
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}	
    }
	
}
