/*
 * Builds the two-player level menu: four fixed levels, a difficulty toggle and a back button on a
 * single page. Start wires one click action per button and reads three difficulty rows of scores
 * and completion flags from PlayerPrefs. OnGUI draws a row per level through addLevel, then the
 * difficulty and back buttons. Their arrangement depends on GUI_Service.isLandscape.
 */
using UnityEngine;

public class GUI_MenuPlay2Player : GUI_MenuBase {
	
	/// <summary>
	/// Indices also index buttonRect, buttonLabels, clickAction and the score/complete columns (0–3
	/// only for the last two).
	/// </summary>
	private const int BTN_2PLAYER_1=0;
	private const int BTN_2PLAYER_2=1;
	private const int BTN_2PLAYER_3=2;
	private const int BTN_2PLAYER_4=3;
	
	private const int BTN_BACK=4;
	private const int BTN_DIFFICULTY=5;
	
	private const int BTN_NUM=6;
	
	public GUISkin guiSkin;
	
	public Texture voidTexture;
	public Texture completeTexture;
	public Texture bestTexture;
	public Texture mouseOverTexture;
	
	private static string[] difficultyNames;
	
	/// <summary>
	/// Start resets this to 1 every time, so a choice made on an earlier visit is not carried over.
	/// </summary>
	private static int currentDifficulty=0;
	
	private int[][] scoreMatrix;
	private int[][] completeMatrix;
	

	private string[] buttonLabels;
	
	private string difficultyLabel;
	
	void Start()
	{
		currentPage=0;
		PAGE_NUM=1;
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction=new System.Action[BTN_NUM];
		currentDifficulty=1;

		// Each level handler stops the music, stores that level's name under CurrentLevel and
		// loads the LOADING scene; no unlock check applies here.
		clickAction[BTN_2PLAYER_1]=()=> {
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","2PLAYER");
       	        Application.LoadLevel("LOADING");  
	    };
	    
	    clickAction[BTN_2PLAYER_2]=()=> {
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","2PLAYER2");
       	        Application.LoadLevel("LOADING");  
	    };
	    
	    clickAction[BTN_2PLAYER_3]=()=> {
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","2PLAYER3");
       	        Application.LoadLevel("LOADING");  
	    };
	    
	    clickAction[BTN_2PLAYER_4]=()=> {
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","2PLAYER4");
       	        Application.LoadLevel("LOADING");  
	    };
	    
	    // Cycles 0→1→2→0, matching the three rows of scoreMatrix. The fourth entry of
	    // difficultyNames is never reached, and the value is kept only in memory, not in
	    // PlayerPrefs.
	    clickAction[BTN_DIFFICULTY]=()=> {
		    currentDifficulty++;
		    
		    if (currentDifficulty>2 )
		    {
		    	currentDifficulty=0;
		    }
	    };
	    
	    clickAction[BTN_BACK]=()=> {
				Application.LoadLevel("MAIN_MENU");  
	    };
	    
	    difficultyLabel=GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY);
	    
	    // Order must match the button constants; the difficulty entry is difficultyLabel itself,
	    // so FocusControl finds the control named with it.
	    buttonLabels = new string[]
	    {GUI_Service.getString(GUI_Service.StringEnum.TWO_PLAYER1), GUI_Service.getString(GUI_Service.StringEnum.TWO_PLAYER2),
	     GUI_Service.getString(GUI_Service.StringEnum.TWO_PLAYER3),  GUI_Service.getString(GUI_Service.StringEnum.TWO_PLAYER4),
	   GUI_Service.getString(GUI_Service.StringEnum.BACK), difficultyLabel};

		difficultyNames=new string[]{GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE), GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO ),
		    GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO),  
		   };
		// Rows are difficulties 0–2, read from keys ending -1 to -3; columns are the four
		// two-player levels.
		scoreMatrix = new int[][]
		{
			  new int[]
			  {
			PlayerPrefs.GetInt("score-2player1-1"), PlayerPrefs.GetInt("score-2player2-1"),PlayerPrefs.GetInt("score-2player3-1"),PlayerPrefs.GetInt("score-2player4-1")
			},
			new int[]
			  {
			PlayerPrefs.GetInt("score-2player1-2"), PlayerPrefs.GetInt("score-2player2-2"),PlayerPrefs.GetInt("score-2player3-2"),PlayerPrefs.GetInt("score-2player4-2")
			},
				new int[]
			  {
			    PlayerPrefs.GetInt("score-2player1-3"), PlayerPrefs.GetInt("score-2player2-3"),PlayerPrefs.GetInt("score-2player3-3"),PlayerPrefs.GetInt("score-2player4-3")
				
			}
		};
		
		completeMatrix = new int[][]
		{
			  new int[]
			  {
			    PlayerPrefs.GetInt("complete-2player1-1"), PlayerPrefs.GetInt("complete-2player2-1"),PlayerPrefs.GetInt("complete-2player3-1"),PlayerPrefs.GetInt("complete-2player4-1")
				
			},
				new int[]
			  {
			    PlayerPrefs.GetInt("complete-2player1-2"), PlayerPrefs.GetInt("complete-2player2-2"),PlayerPrefs.GetInt("complete-2player3-2"),PlayerPrefs.GetInt("complete-2player4-2")
				
			},	 
			new int[]
			  {
			    PlayerPrefs.GetInt("complete-2player1-3"), PlayerPrefs.GetInt("complete-2player2-3"),PlayerPrefs.GetInt("complete-2player3-3"),PlayerPrefs.GetInt("complete-2player4-3")
				
			}
		};		    
	    
	    customSelection=CustomMoveSelection;
	}
	
	/// <summary>
	/// Left on back moves the selection to the difficulty button (index 5), and right on difficulty
	/// moves it back (index 4).
	/// </summary>
	public void CustomMoveSelection(bool up,bool down, bool left, bool right)
	{
	   if (left && selectedButtonInt==BTN_BACK) 
		    selectedButtonInt++;   
		else if (right && selectedButtonInt==BTN_DIFFICULTY) 
		    selectedButtonInt--;   
	}
	
	
	void OnGUI () {
		GUI.skin = guiSkin;
		
		menuButtonWidth=GUI_Service.getMenuButtonWidth();
		
        GUILayout.BeginArea (GUI_Service.getMenuRect());
        
        GUILayout.BeginHorizontal ();
        
        GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.TWO_PLAYER),"newscore");
        
        GUILayout.EndHorizontal ();
        
        if (currentPage==0)
        {
		addLevel(BTN_2PLAYER_1,buttonLabels[BTN_2PLAYER_1]);
        addLevel(BTN_2PLAYER_2,buttonLabels[BTN_2PLAYER_2]);
		addLevel(BTN_2PLAYER_3,buttonLabels[BTN_2PLAYER_3]);
		addLevel(BTN_2PLAYER_4,buttonLabels[BTN_2PLAYER_4]);
		}

        
		// In landscape, a flexible space pushes the difficulty and back buttons to the bottom, and
		// they share one horizontal row.
		if (GUI_Service.isLandscape())
		{
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal ();
		}
		
        
        string difficultyLevelString=difficultyLabel+" "+difficultyNames[ currentDifficulty];
        GUI.SetNextControlName(difficultyLabel);
        if (GUILayout.Button(difficultyLevelString,"button_transp"))
		{
			onClick(BTN_DIFFICULTY,false);
		}
		getButtonPos(BTN_DIFFICULTY);
        
        GUI_Service.debugText=""+currentDifficulty;
        GUILayoutOption buttonWidth=GUILayout.ExpandWidth(true);
        
        // Landscape adds a margin and caps the back button's width; portrait opens a row holding
        // only a full-width back button. Either branch leaves exactly one horizontal group open
        // for EndHorizontal below.
        if (GUI_Service.isLandscape())
		{
			GUILayout.Space(GUI_Service.margin);
			
			buttonWidth=GUILayout.MaxWidth(menuButtonWidth);
		}
		else
		{
          	GUILayout.BeginHorizontal ();
		}
		
        GUI.SetNextControlName(buttonLabels[BTN_BACK]);
		if (GUILayout.Button(new GUIContent (GUI_Service.getString(GUI_Service.StringEnum.BACK)),"button_back", buttonWidth))
		{
			onClick(BTN_BACK,false);
		}
		getButtonPos(BTN_BACK);
		
		GUILayout.EndHorizontal ();
		
		buttonAnimationUpdate(mouseOverTexture,BTN_NUM);
        GUILayout.EndArea ();
		if (selectedButtonInt!=-1)
		    GUI.FocusControl(buttonLabels[selectedButtonInt]);
	}
	
	/// <summary>
	/// Same row layout as the single-player menu, without the lock icon: score, completion badge
	/// inset by 8 on each side, then the named level button.
	/// </summary>
	void addLevel(int lvlNum, string levelName)
    {
		GUILayout.BeginHorizontal ();
		
		int score = scoreMatrix [currentDifficulty][lvlNum];
		int complete = completeMatrix [currentDifficulty][lvlNum];

        GUILayout.Label (score.ToString ("00000"));
           
           Rect lastRect=GUILayoutUtility.GetLastRect();
           
           Texture levelComplete=voidTexture;
           // Completed levels scoring under 10000 get completeTexture, higher scores get
           // bestTexture, and incomplete ones get voidTexture.
           if ( complete==1)
           {
           if (score<10000)
           {
           levelComplete  =completeTexture;
           } else {
               levelComplete=bestTexture;
           }
           }
           
           lastRect.x=lastRect.xMax-lastRect.height;
           lastRect.width=lastRect.height;

           int padding=8;
           
           lastRect.x+=padding;
           lastRect.width-=padding*2;
           lastRect.y+=padding;
           lastRect.height-=padding*2;
           GUI.DrawTexture(lastRect, levelComplete);
        
		GUI.SetNextControlName(levelName);
		if (GUILayout.Button(levelName, GUILayout.MaxWidth(menuButtonWidth)))
		{
			onClick(lvlNum,false);
		}
		getButtonPos(lvlNum);
		GUILayout.EndHorizontal ();
    }
    
    /// <summary>
    /// Keeps only the Repaint-pass rect, since layout-pass rects are not final;
    /// buttonAnimationUpdate and selection use the stored positions.
    /// </summary>
    void getButtonPos(int btn)
    {
        if (Event.current.type == EventType.Repaint)
              buttonRect[btn]=GUILayoutUtility.GetLastRect();
    }
}
