/*
 * The settings screen's toggle rows. StartToggles fills the clickAction slots for sound, stealth,
 * hint and vibration from four static delegates, and gives the retina-display slot its own inline
 * delegate. OnEnableToggles loads the strings and fills any of those statics that are still null;
 * the slots get whatever the statics hold when StartToggles runs, so they stay null unless
 * OnEnableToggles ran first. OnGUIToggles draws each setting as a label and a button whose caption
 * comes from the stored int, and sends each click through onClick.
 */
using UnityEngine;

/// <summary>
/// Settings screen, the toggles part: each toggle flips a stored int between 0 and 1; they are
/// rows of the scroll view that GUI_MenuOptions.cs draws, before its back button.
/// </summary>
public partial class GUI_MenuOptions : GUI_MenuBase
{
	//BUTTONS	
	
	private const int BTN_SOUND = 9;
	/// <summary>
	/// These indices continue the button numbering used by the arrays sized BTN_NUM, so BTN_NUM
	/// must be above 13 or the stores below go out of range.
	/// </summary>
	private const int BTN_STEALTH = 10;
	private const int BTN_HINT = 11;
	private const int BTN_VIBRATION = 12;
	
	private const int	BTN_RETINA_DISPLAY = 13;
	//END BUTTONS
	
	//SETTINGS
	
	private const int SETTINGS_NUM = 4;
	//END SETTING
	
	//TOGGLES
	private const int TOGGLE_DISABLED = 0;
	private const int TOGGLE_ENBLED = 1;
	//END TOGGLES
	
	private string[] GUI_label = new string[BTN_NUM];
	/// <summary>
	/// Four captions: 0 and 1 for the on/off rows, 2 and 3 for the pixel row, which indexes them by
	/// retina_display plus 2.
	/// </summary>
	private string[] GUI_toggle = new string[BTN_NUM];
	/// <summary>
	/// Titles in this order: 0 audio, 1 controls, 2 vibration, 3 graphics; the draw code reaches 2
	/// and 3 as SETTINGS_NUM-2 and SETTINGS_NUM-1.
	/// </summary>
	private string[] GUI_title = new string[SETTINGS_NUM];
	
	/// <summary>
	/// Static, so they outlive this component; OnEnableToggles assigns each one only while it is
	/// null.
	/// </summary>
	private static System.Action onSound;
	private static System.Action onStealth;
	private static System.Action onHint;
	private static System.Action onVib;
	
	/// <summary>
	/// Called from Start once the button arrays are made.
	/// </summary>
	private void StartToggles()
	{
		// getLocalizedStringToggles checks pageTitle for null because it can run before this array
		// exists.
		pageTitle = new string[PAGE_NUM];
				
		InputManager.updateControllerList = true;
		
		clickAction[BTN_SOUND] = onSound;
		clickAction[BTN_STEALTH] = onStealth;
		clickAction[BTN_HINT] = onHint;
		clickAction[BTN_VIBRATION] = onVib;
		
		// Flips retina_display: stored 0 sets the font multiplier to 1 and stores 1; stored 1 sets
		// it to 2 and stores 0. Any other value skips the switch, but ReloadGUISetting still runs.
		clickAction[BTN_RETINA_DISPLAY] = delegate() {
		  switch(PlayerPrefs.GetInt("retina_display")){
		    case 0:
		      GUI_Service.menuFontMult = 1.0f;
		      PlayerPrefs.SetInt("retina_display",1);
		      break;
		    case 1:
		      GUI_Service.menuFontMult = 2.0f;
		      PlayerPrefs.SetInt("retina_display",0);
		      break;
		  }
		  
		  MenuManager.ReloadGUISetting();
		  
		};
	}
	
	void onSoundTest()
	{
		// A missing key reads as 1, so the first click stores 0. A stored value other than 0 or 1
		// matches no case and stays as it is.
		switch (PlayerPrefs.GetInt("sound", 1))
		{
			case TOGGLE_DISABLED:
				PlayerPrefs.SetInt("sound", TOGGLE_ENBLED);
				break;
			case TOGGLE_ENBLED:
				PlayerPrefs.SetInt("sound", TOGGLE_DISABLED);
				break;
		}
	}
	
	void onStealthTest()
	{
		switch (PlayerPrefs.GetInt("stealth", 1))
		{
			case TOGGLE_DISABLED:
				PlayerPrefs.SetInt("stealth", TOGGLE_ENBLED);
				break;
			case TOGGLE_ENBLED:
				PlayerPrefs.SetInt("stealth", TOGGLE_DISABLED);
				break;
		}
	}
	
	void onHintTest()
	{
		switch (PlayerPrefs.GetInt("hint", 1))
		{
			case TOGGLE_DISABLED:
				PlayerPrefs.SetInt("hint", TOGGLE_ENBLED);
				break;
			case TOGGLE_ENBLED:
				PlayerPrefs.SetInt("hint", TOGGLE_DISABLED);
				break;
		}
	}
	
	void onVibTest()
	{
		switch (PlayerPrefs.GetInt("vibration", 1))
		{
			case TOGGLE_DISABLED:
				PlayerPrefs.SetInt("vibration", TOGGLE_ENBLED);
				break;
			case TOGGLE_ENBLED:
				PlayerPrefs.SetInt("vibration", TOGGLE_DISABLED);
				break;
		}
	}

	/// <summary>
	/// Refills every label, caption and title from GUI_Service.getString each time it is called.
	/// </summary>
	void getLocalizedStringToggles()
	{		
		GUI_label[BTN_BACK] = GUI_Service.getString(GUI_Service.StringEnum.BACK);
		
		GUI_label[BTN_SOUND] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_SOUND);
		GUI_toggle[0] = GUI_Service.getString(GUI_Service.StringEnum.ON);
		GUI_toggle[1] = GUI_Service.getString(GUI_Service.StringEnum.OFF);
		
		GUI_label[BTN_STEALTH] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_STEALTH);
		GUI_label[BTN_HINT] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_HINT);
		
		GUI_label[BTN_VIBRATION] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_VIBRATION);
		
		GUI_label[BTN_RETINA_DISPLAY] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_PIXEL);
		GUI_toggle[2] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_BLUR);
		GUI_toggle[3] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_NEAREST);
		
		GUI_title[0] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_AUDIO);
		GUI_title[1] = GUI_Service.getString(GUI_Service.StringEnum.CONTROLS);
		GUI_title[2] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_VIBRATION);
		GUI_title[3] = GUI_Service.getString(GUI_Service.StringEnum.OPTIONAL_GRAPHIC);
		
		// Page 0 takes the audio title.
		if (pageTitle != null) pageTitle[0] = GUI_title[0];
	}
	
	void OnEnableToggles()
	{
		getLocalizedStringToggles();
		
		// onSoundTest and the others are instance methods, so the delegates stay bound to the
		// instance that set them first. The methods only read and write PlayerPrefs, so the
		// instance makes no difference to what they do.
		if (onSound == null) onSound = onSoundTest;
		if (onStealth == null) onStealth = onStealthTest;
		if (onHint == null) onHint = onHintTest;
		if (onVib == null) onVib = onVibTest;
	}
	
	/// <summary>
	/// The toggle rows, drawn inside the settings scroll view.
	/// </summary>
	void OnGUIToggles () {
		
		//Audio
		GUILayout.Label (GUI_label[BTN_SOUND], "label");
	  // The caption is GUI_toggle at the stored value: 0 shows the ON string, 1 the OFF string. A
	  // missing key counts as 1. A stored value outside 0 to 3 would index past the array.
	  if (GUILayout.Button (GUI_toggle[PlayerPrefs.GetInt("sound", 1)]))
	  {
	  	 onClick(BTN_SOUND, false);
	  }
	  getButtonPos(BTN_SOUND);
	  
	  //Controls
  	GUILayout.Label (GUI_title[1],"heading");
  	
  	GUILayout.Label (GUI_label[BTN_STEALTH], "label");
	  
	  if (GUILayout.Button (GUI_toggle[PlayerPrefs.GetInt("stealth", 1)]))
	  {
	  	onClick(BTN_STEALTH, false);
	  }
	  	getButtonPos(BTN_STEALTH);
	  
	  GUILayout.Label (GUI_label[BTN_HINT], "label");
	  
	  if (GUILayout.Button (GUI_toggle[PlayerPrefs.GetInt("hint", 1)]))
	  {
	  	onClick(BTN_HINT, false);
	  }
	  getButtonPos(BTN_HINT);

	  //Vibration
	  if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
	  {
	  	
	  	GUILayout.Label (GUI_title[SETTINGS_NUM-2],"heading");
	  	
	  	GUILayout.Label (GUI_label[BTN_VIBRATION], "label");
		  
		  if (GUILayout.Button (GUI_toggle[PlayerPrefs.GetInt("vibration", 1)]))
		  {
		  	// The iOS vibrate is set first, and Android then replaces it. Both assignments happen
		  	// before onClick runs.
		  	GUI_Service.GUIVibrateAction = InputManager_IOS.Vibrate;
		  	
		  	if (Application.platform == RuntimePlatform.Android)
		  	{
		  		GUI_Service.GUIVibrateAction = InputManager_Android.Vibrate;
		  	}
		  	
		    onClick(BTN_VIBRATION, false);
		  }
		  getButtonPos(BTN_VIBRATION);
	  }
	  
	  //Rendering
	  
	  GUILayout.Label (GUI_title[SETTINGS_NUM-1],"heading");
	  
	  GUILayout.Label (GUI_label[BTN_RETINA_DISPLAY], "label");
	  
	  // Unlike the other rows, retina_display defaults to 0 here. Adding 2 picks the blur caption
	  // for 0 and the nearest caption for 1.
	  if (GUILayout.Button (GUI_toggle[PlayerPrefs.GetInt("retina_display")+2]))
	  {
	  	 onClick(BTN_RETINA_DISPLAY, false);
	  }
	  getButtonPos(BTN_RETINA_DISPLAY);
	  
}
}
