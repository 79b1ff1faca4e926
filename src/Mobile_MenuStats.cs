/*
 * Shows lifetime player statistics read from PlayerPrefs as one text block, with a back button
 * that returns to the records menu. The text is rebuilt from the stored values on every OnGUI
 * pass, so it always reflects the last saved numbers. Labels are localized in both Start and
 * OnEnable; Unity runs OnEnable first, so they are ready before the first OnGUI.
 */
using UnityEngine;
using System;

public class Mobile_MenuStats : GUI_MenuBase
{
	
	public GUISkin guiSkin;
	public Texture aTexture;
	
	enum Button
	{
		BACK,
		NUM
	}
	string[] buttonLabels;

	
	// Use this for initialization
	void Start ()
	{
		backAction = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.RECORDS);
		});
		
		buttonRect = new Rect[(int)Button.NUM];
		selectTextureWidht = new float[(int)Button.NUM];
		clickAction = new Action[(int)Button.NUM];
		clickAction[(int)Button.BACK] = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.RECORDS);
		});

		getLocalizedString();
	}

    void OnEnable()
    {
        // Clearing entered makes the next OnGUI run MenuEnter once for this opening.
        entered = false;
		getLocalizedString();
    }
	
	void getLocalizedString() {
		title=GUI_Service.getString(GUI_Service.StringEnum.STATISTICS);
		// One label per Button value; NUM is 1, so only BACK exists.
		buttonLabels = new string[(int)Button.NUM] {GUI_Service.getString(GUI_Service.StringEnum.BACK)};
	}
	
	void OnGUI ()
	{
		GUI.skin = guiSkin;
		if(!entered)
		{
			MenuEnter();
			entered = true;
		}
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int menuWidth= GUI_Service.getMenuWidth(); 
		menuRect = GUI_Service.getMenuRect();
		
		GUILayout.BeginArea(menuRect);
		
		GUILayout.Label(title, "standaloneTitle");
		
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		
		// Each stat is localized name, value and unit, separated by blank lines. Missing keys read
		// as 0. The numeric formats zero-pad, so 1234 metres shows as "0001234" and a top speed of
		// 12.34 shows as "012.3".
		string stats = 	GUI_Service.getString(GUI_Service.StringEnum.TOTAL_DISTANCE) + 
				" " + 
				PlayerPrefs.GetInt("stat_totalDistance").ToString("0000000")+ 
				" " + GUI_Service.getString(GUI_Service.StringEnum.METERS) + "\n\n" + 
						GUI_Service.getString(GUI_Service.StringEnum.MAX_SPEED) + 
				" " + 
				PlayerPrefs.GetFloat("stat_topSpeed").ToString("000.0")+ 
				" " + GUI_Service.getString(GUI_Service.StringEnum.METERS_PER_SECOND) + "\n\n" + 
						GUI_Service.getString(GUI_Service.StringEnum.FALLEN) + 
				" " + 
				PlayerPrefs.GetInt("stat_fallen").ToString("0")+
				" " + GUI_Service.getString(GUI_Service.StringEnum.TIMES) + "\n\n" +	
						GUI_Service.getString(GUI_Service.StringEnum.TOTAL_DOTS) + 
				" " + 
				PlayerPrefs.GetInt("stat_totalDots").ToString("0000")+ 
				" " + GUI_Service.getString(GUI_Service.StringEnum.DOTS) + "\n\n" +	
						GUI_Service.getString(GUI_Service.StringEnum.MAX_GOLD) + 
				" " + 
				PlayerPrefs.GetInt("stat_bestGold").ToString("0000") + " " + GUI_Service.getString(GUI_Service.StringEnum.GOLD) + "\n\n" +	
						GUI_Service.getString(GUI_Service.StringEnum.TOTAL_GOLD) + 
				" " + 
				PlayerPrefs.GetInt("stat_totalGold").ToString("0000")+ 
				" " + GUI_Service.getString(GUI_Service.StringEnum.GOLD);
		
		// The label height is five button heights plus three margins. For example, 60 and 20 give
		// 360.
		float stringPixHeight=GUI_Service.getMenuButtonHeight()*5+GUI_Service.getMargin()*3;
		GUILayout.Label(stats, "statistics", GUILayout.MaxWidth(menuWidth), GUILayout.Height(stringPixHeight));

		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button(buttonLabels[(int)Button.BACK], "bottom_right"))
			onClick((int)Button.BACK);
			// Despite the indent, this runs on every pass; the if governs only onClick.
			getButtonPos((int)Button.BACK);
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space(GUI_Service.getMargin());
				
		buttonAnimationUpdate(aTexture, (int) Button.NUM);
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// GUILayoutUtility.GetLastRect gives the real button rectangle only during Repaint, so other
	/// event passes leave buttonRect untouched.
	/// </summary>
	void getButtonPos(int btn)
	{
		if(Event.current.type == EventType.Repaint)
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
	}
}
