/*
 * Multiplayer setup screen where the player cycles through level, difficulty and number of
 * victories, then confirms to write the choices to PlayerPrefs and open the versus menu. The
 * selected indices and the label/value tables are static, so choices persist across instances and
 * re-enables of the menu, while getLocalizedString rebuilds the tables on Start and on every
 * OnEnable. OnGUI shows each current choice next to its button. The click actions set in Start
 * advance the indices and wrap them at the table length, and while locked they restrict which
 * values can be reached and raise unlockGUI instead.
 */
using UnityEngine;

public class GUI_MenuMulti : GUI_MenuBase
{
	//BUTTONS
	private const int BTN_MODE = 0;
	private const int BTN_LEVEL = 1;
	private const int BTN_DIFFICULTY = 2;
	private const int BTN_VICTORIES = 3;
	private const int BTN_CONFIRM = 4;
	
	private const int	BTN_NUM = 5;
	//END BUTTONS
	
	public GUISkin guiSkin;
	
	public Texture voidTexture;
	public Texture completeTexture;
	public Texture bestTexture;
	public Texture mouseOverTexture;
	public Texture hintTexture;
	
	private static int currentLevel = 0;
	private static int currentDifficulty = 0;
	/// <summary>
	/// Index into victoryPrefs; the default 2 means 3 victories.
	/// </summary>
	private static int currentVictories = 2;
	
	private static string[] levelNames;
	private static string[] difficultyNames;
	private static string[] victoryNames;
	private static string[] levelPrefs;
	private static int[] victoryPrefs;
	
	private string[] buttonLabels;
	
	void Start()
	{
		currentPage = 0;
		
		PAGE_NUM = 1;
		
		backAction = delegate() {
			MenuManager.SetMenu(MenuManager.Menu.MAIN);
		};
				
		InputManager.updateControllerList = true;
			
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new System.Action[BTN_NUM];
		
		// Difficulty is restored from the last confirmed multiplayer choice; GetInt returns 0 when
		// the key was never saved.
		currentDifficulty = PlayerPrefs.GetInt("MultiDifficulty");
		
		getLocalizedString();
		
		clickAction[BTN_MODE] = delegate() {
		  
		};
		
		clickAction[BTN_LEVEL] = delegate() {
		  
		  // While locked, the level does not advance at all; the click only raises unlockGUI.
		  if (!unlocked){
		  	unlockGUI = true;
		  	
		  	return;
		  }
		  
			currentLevel ++;
			
			if (currentLevel == levelNames.Length)
				currentLevel = 0;
		};
		
		clickAction[BTN_DIFFICULTY] = delegate() {
		 
		 // The increment happens before the lock check, so a locked player goes 0 to 1, then 2 is
		 // rejected back to 0, never reaching index 2 or 3; the rejected step also raises
		 // unlockGUI.
		 currentDifficulty ++;
		 
		  if (!unlocked)
		  {
		  	if (currentDifficulty == 2 || currentDifficulty == 3)
		  	{
		  		unlockGUI = true;
		  		currentDifficulty = 0;
		  	}
		  }
		 
		  if (currentDifficulty == difficultyNames.Length)
				currentDifficulty = 0;
		};
		
		clickAction[BTN_VICTORIES] = delegate() {
		  
		  currentVictories ++;
		  
		  // While locked, index 4 (five victories) wraps to 0, so only 1 to 4 victories are
		  // reachable: 3 becomes 4, then 0. Unlocked, the wrap happens at victoryNames.Length,
		  // index 8.
		  if (!unlocked && currentVictories == 4)
		  {
		  	currentVictories = 0;
		  }
		  
		  if (currentVictories == victoryNames.Length)
		  	currentVictories = 0;
		};
		
		clickAction[BTN_CONFIRM] = delegate() {
		  
		  // The level is stored by its key string from levelPrefs and the victories by the count
		  // from victoryPrefs, not by index; the shared "Difficulty" key is written alongside
		  // "MultiDifficulty".
		  PlayerPrefs.SetString("MultiLevel", levelPrefs[currentLevel]);
		  PlayerPrefs.SetInt("MultiDifficulty", currentDifficulty);
		  PlayerPrefs.SetInt("Difficulty", currentDifficulty);
		  PlayerPrefs.SetInt("MultiVictories", victoryPrefs[currentVictories]);
		  
		  MenuManager.SetMenu(MenuManager.Menu.VERSUS);
		};
	}
	
	void OnEnable()
	{
		getLocalizedString();
	}
	
	void getLocalizedString()
	{
		bool bonusLevelUnlocked = GUI_Service.isBonusLevelUnlocked();
				
		// levelPrefs must stay parallel to levelNames, because confirm stores the levelPrefs entry
		// at the index whose levelNames entry is shown; the unlocked bonus level adds a tenth
		// entry to both.
		if (bonusLevelUnlocked)
		{
			levelNames = new string[]{
		GUI_Service.getString(GUI_Service.StringEnum.ALL),
		GUI_Service.getString(GUI_Service.StringEnum.RANDOM),
		GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
		GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
		GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
		GUI_Service.getString(GUI_Service.StringEnum.CADORNA),
		GUI_Service.getString(GUI_Service.StringEnum.CARDUCCI),
		GUI_Service.getString(GUI_Service.StringEnum.BANDENERE),
		GUI_Service.getString(GUI_Service.StringEnum.MOSCOVA),
		GUI_Service.getString(GUI_Service.StringEnum.BONUS)
		};
		
			levelPrefs = new string[]{
		"ALL",
		"RANDOM",
		"COSENZ",
		
		"CAVOUR",
		"CAIROLI",
		"CADORNA",
		
		"CARDUCCI",
		"BANDENERE",
		"MOSCOVA",
		
		"BONUS"
		};
		}
		else
		{
			levelNames = new string[]{
		GUI_Service.getString(GUI_Service.StringEnum.ALL),
		GUI_Service.getString(GUI_Service.StringEnum.RANDOM),
		GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
		GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
		GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
		GUI_Service.getString(GUI_Service.StringEnum.CADORNA),
		GUI_Service.getString(GUI_Service.StringEnum.CARDUCCI),
		GUI_Service.getString(GUI_Service.StringEnum.BANDENERE),
		GUI_Service.getString(GUI_Service.StringEnum.MOSCOVA)
		};
		
			levelPrefs = new string[]{
		"ALL",
		"RANDOM",
		"COSENZ",
		
		"CAVOUR",
		"CAIROLI",
		"CADORNA",
		
		"CARDUCCI",
		"BANDENERE",
		"MOSCOVA"
		};
		}
		
		difficultyNames = new string[]{
	GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE),
	GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),
	GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO),
	GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO),
	};
	
		victoryNames = new string[]{
	GUI_Service.getString(GUI_Service.StringEnum.ONE),
	GUI_Service.getString(GUI_Service.StringEnum.TWO),
	GUI_Service.getString(GUI_Service.StringEnum.THREE),
	GUI_Service.getString(GUI_Service.StringEnum.FOUR),
	GUI_Service.getString(GUI_Service.StringEnum.FIVE),
	GUI_Service.getString(GUI_Service.StringEnum.SIX),
	GUI_Service.getString(GUI_Service.StringEnum.SEVEN),
	GUI_Service.getString(GUI_Service.StringEnum.EIGHT),
	};
	
		// Maps a victory index to the stored count, index i giving i + 1.
		victoryPrefs = new int[]{
			1,2,3,4,5,6,7,8
		};
		
		// The order matches the BTN_ constants, because the labels are indexed by them and are
		// also used as control names for focus.
		buttonLabels = new string[]{
						GUI_Service.getString(GUI_Service.StringEnum.MODE),
						GUI_Service.getString(GUI_Service.StringEnum.LEVEL),
						GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY),
						GUI_Service.getString(GUI_Service.StringEnum.VICTORIES),   
						GUI_Service.getString(GUI_Service.StringEnum.START),   
		};
	}
	
	void OnGUI () {
	
		GUI.skin = guiSkin;
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth ();
		menuRect = GUI_Service.getMenuRect (7);
	
		GUILayout.BeginArea (menuRect);
		
		GUILayout.BeginHorizontal();
	GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.MULTIPLAYER),"newscore");
	GUILayout.EndHorizontal();
	
	// The mode button is not drawn, so selection starts at the level button.
	if (selectedButtonInt == BTN_MODE) selectedButtonInt = BTN_LEVEL;
	
	GUILayout.BeginHorizontal();
	GUILayout.Label(levelNames[currentLevel],"optionsToggle");
    // The control is named after its label, so GUI.FocusControl at the end of OnGUI can focus the
    // selected button by the same string.
    GUI.SetNextControlName(buttonLabels[BTN_LEVEL]);
	if (GUILayout.Button(buttonLabels[BTN_LEVEL], GUILayout.MaxWidth(menuButtonWidth)))
	{
		onClick(BTN_LEVEL, false);
	}
	getButtonPos(BTN_LEVEL);
	
	GUILayout.EndHorizontal();
	
	GUILayout.BeginHorizontal();
	GUILayout.Label(difficultyNames[currentDifficulty],"optionsToggle");
	GUI.SetNextControlName(buttonLabels[BTN_DIFFICULTY]);
	if (GUILayout.Button(buttonLabels[BTN_DIFFICULTY], GUILayout.MaxWidth(menuButtonWidth)))
	{
		onClick(BTN_DIFFICULTY, false);
	}
	getButtonPos(BTN_DIFFICULTY);
	
	GUILayout.EndHorizontal();
	
	GUILayout.BeginHorizontal();
    GUILayout.Label(victoryNames[currentVictories],"optionsToggle");
    GUI.SetNextControlName(buttonLabels[BTN_VICTORIES]);
	if (GUILayout.Button(buttonLabels[BTN_VICTORIES], GUILayout.MaxWidth (menuButtonWidth)))
	{
		onClick(BTN_VICTORIES, false);
	}
	
	getButtonPos(BTN_VICTORIES);
	
	GUILayout.EndHorizontal();
	
	// Alignment is switched to centered only for the confirm button and set back to right
	// afterwards, because GUI.skin.button is shared by every button drawn with this skin.
	GUI.skin.button.alignment = TextAnchor.MiddleCenter;
	GUI.SetNextControlName(buttonLabels[BTN_CONFIRM]);
	if (GUILayout.Button(buttonLabels[BTN_CONFIRM], GUILayout.MaxWidth (menuRect.width)))
	{
		onClick(BTN_CONFIRM, false);
	}
	getButtonPos(BTN_CONFIRM);
	GUI.skin.button.alignment = TextAnchor.MiddleRight;
	
	if (GUI_Service.isLandscape())
		GUILayout.FlexibleSpace();
	
	addHint(true,true);
	
	buttonAnimationUpdate(mouseOverTexture, BTN_NUM);
	
	GUILayout.EndArea ();
	
	// A value of -1 means nothing is selected; otherwise focus follows selectedButtonInt through
	// the control names set above.
	if (selectedButtonInt != -1)
		GUI.FocusControl(buttonLabels[selectedButtonInt]);
	}
	
	void getButtonPos(int btn)
	{
		if (Event.current.type == EventType.Repaint)
		{
      buttonRect [btn] = GUILayoutUtility.GetLastRect ();
		}
	}
	
	public override bool updateClickAnimation(ref Rect animRect, Rect actualRect)
	{
	  // The base click animation runs only when the mouse is active or the confirm button is
	  // selected; otherwise this returns true without running it.
	  if (InputManager.IsMouseActive() || selectedButtonInt == BTN_CONFIRM)
		return base.updateClickAnimation(ref animRect, actualRect);
		
		return true;
	}
}
