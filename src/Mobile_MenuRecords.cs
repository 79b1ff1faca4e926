/*
 * A records hub that opens the rankings or statistics menus, opens Steam's achievements overlay,
 * or returns to the main menu. Start builds the click actions and reads once from Steam stats
 * which achievements the current user holds. OnEnable refreshes the localized labels and clears
 * entered, so the next OnGUI calls MenuEnter. Only ONLINE, ACHIEVEMENTS, STATS and BACK are drawn;
 * LEVEL and DIFFICULTY keep labels and click actions but get no button.
 */
using UnityEngine;
using System;



public class Mobile_MenuRecords : GUI_MenuBase
{
	
	public GUISkin guiSkin;
	public Texture aTexture;
	
	enum Button
	{
		LEVEL,
		DIFFICULTY,
		ONLINE,
		ACHIEVEMENTS,
		STATS,
		BACK,
		NUM
	}
	
	string[] buttonLabels;
	
	/// <summary>
	/// These indices are static and outlive the menu, but Start resets currentDifficulty to 1.
	/// </summary>
	static int currentLevel = 0;
	static int currentDifficulty = 0;
	static string[] levelNames;
	static string[] difficultyNames;
	static string[] levelCode;
	static string[] difficultyCode;
	
	/// <summary>
	/// Indexed by CheckAchievements.ID and filled once in Start; it is read only by the debug
	/// listing in OnGUI.
	/// </summary>
	bool[] achievList;
	
	/// <summary>
	/// When true, OnGUI lists the names of the held achievements before the menu area.
	/// </summary>
	bool debugShowAchievement = false;
	
	// Use this for initialization
	void Start ()
	{
		backAction = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.MAIN);
		});
		
		buttonRect = new Rect[(int)Button.NUM];
		selectTextureWidht = new float[(int)Button.NUM];
		clickAction = new Action[(int)Button.NUM];
		currentDifficulty = 1;
		clickAction[(int)Button.LEVEL] = new Action(delegate()
		{
			currentLevel ++;
			if(currentLevel == levelNames.Length)
				currentLevel = 0;
		});
		
		clickAction[(int)Button.DIFFICULTY] = new Action(delegate()
		{
			// From 1 the index goes to 2; from 2 it goes to 3, which resets it to 1.
			currentDifficulty ++;
			if(currentDifficulty == 3)
				currentDifficulty = 1;
		});
		
		clickAction[(int)Button.ONLINE] = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.RANKINGS);
		});
		
		clickAction[(int)Button.ACHIEVEMENTS] = new Action(delegate()
		{
			MMSteamworks.SteamInterface.Friends.ActivateGameOverlay(ManagedSteam.OverlayDialog.Achievements);
		});
		
		clickAction[(int)Button.STATS] = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.STATS);
		});
		
		clickAction[(int)Button.BACK] = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.MAIN);
		});
		
		achievList = new bool[(int)CheckAchievements.ID.ACH_COUNT];
		
		// Get if current user have the achievement
		ManagedSteam.IStats iStats = MMSteamworks.SteamInterface.Stats;
		// Relies on CheckAchievements.ID having values from 0 whose names are the platform
		// achievement API names, since the enum name is passed as the ID.
		for(int achID = 0; achID < (int)CheckAchievements.ID.ACH_COUNT; achID++)
		{
			bool isAch = false;
			iStats.GetAchievement(((CheckAchievements.ID)achID).ToString(), out isAch);
			achievList[achID] = isAch;
		}
	}
	
	void OnEnable() {
		getLocalizedString();
		entered = false;
	}
	
	void getLocalizedString() {
		title=GUI_Service.getString(GUI_Service.StringEnum.RECORDS);
		// The entries must follow the Button enum order; sizing the array with NUM makes the
		// compiler require exactly six.
		buttonLabels =new string[(int)Button.NUM]{GUI_Service.getString(GUI_Service.StringEnum.LEVEL), GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY), GUI_Service.getString(GUI_Service.StringEnum.RANKINGS), GUI_Service.getString(GUI_Service.StringEnum.CHECK_ACHIEVEMENTS), GUI_Service.getString(GUI_Service.StringEnum.STATISTICS), GUI_Service.getString(GUI_Service.StringEnum.BACK)};
		levelNames = new string[] { GUI_Service.getString(GUI_Service.StringEnum.ENDLESS1), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS2), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS3), GUI_Service.getString(GUI_Service.StringEnum.COSENZ), GUI_Service.getString(GUI_Service.StringEnum.CAVOUR), GUI_Service.getString(GUI_Service.StringEnum.CADORNA), GUI_Service.getString(GUI_Service.StringEnum.CAIROLI) };
		difficultyNames = new string[4]{GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE), GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO)};
		levelCode = new string[] { "Cosenz", "Cavour", "Cairoli", "Cadorna", "Carducci", "BandeNere", "Moscova" };
		difficultyCode = new string[4] {"1","2","3","4"};
				
	}
	
	void OnGUI ()
	{
		
		if(debugShowAchievement)
		{
			for(int achID = 0; achID < (int)CheckAchievements.ID.ACH_COUNT; achID++)
				if(achievList[achID])
				{
					GUILayout.Label(((CheckAchievements.ID)achID).ToString());
				}
		}
		
		GUI.skin = guiSkin;
		if(!entered)
		{
			MenuEnter();
			entered = true;
		}
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		menuRect = GUI_Service.getMenuRect();
		
		GUILayout.BeginArea(menuRect);
		
		GUILayout.Label(title, "standaloneTitle");
		
		GUILayout.BeginHorizontal();
		
		GUILayout.BeginVertical();

		// LEVEL and DIFFICULTY have no drawn button, so a selection landing on either is moved to
		// ONLINE.
		if(selectedButtonInt==(int)Button.LEVEL || selectedButtonInt==(int)Button.DIFFICULTY)
					selectedButtonInt=(int)Button.ONLINE;
		
		// The buttons stretch to the column width instead of using menuButtonWidth.
		GUILayoutOption expand=GUILayout.ExpandWidth(true);
		
		GUI.SetNextControlName(buttonLabels[(int)Button.ONLINE]);
		
		if(GUILayout.Button(buttonLabels[(int)Button.ONLINE], expand))
			onClick((int)Button.ONLINE);
		getButtonPos((int)Button.ONLINE);
		
		// Portrait layouts add a gap of a third of the skin's button height after ONLINE. For
		// example, a fixedHeight of 90 gives 30.
		if(!GUI_Service.isLandscape())
			{GUILayout.Space(GUI.skin.button.fixedHeight/3);}
		
		GUI.SetNextControlName(buttonLabels[(int)Button.ACHIEVEMENTS]);
		
		if(GUILayout.Button(buttonLabels[(int)Button.ACHIEVEMENTS], expand))
			onClick((int)Button.ACHIEVEMENTS);
		getButtonPos((int)Button.ACHIEVEMENTS);	
		
		GUI.SetNextControlName(buttonLabels[(int)Button.STATS]);
		
		if(GUILayout.Button(buttonLabels[(int)Button.STATS], expand))
			onClick((int)Button.STATS);
		getButtonPos((int)Button.STATS);	
		
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button(new GUIContent(buttonLabels[(int)Button.BACK]), "bottom_right"))
			onClick((int)Button.BACK);
			// Despite the indent, this runs on every pass; the if governs only onClick.
			getButtonPos((int)Button.BACK);
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space(GUI_Service.getMargin());
		
		buttonAnimationUpdate(aTexture, (int)Button.NUM);
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// GUILayoutUtility.GetLastRect is only meaningful during Repaint, so the rectangle is stored
	/// only then.
	/// </summary>
	void getButtonPos(int btn)
	{
		if(Event.current.type == EventType.Repaint)
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
	}
}
