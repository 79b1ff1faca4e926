/*
 * Builds the single-player level-select menu: eight level buttons split over two pages, plus a
 * difficulty button drawn on both pages. Start reads the saved difficulty and the per-difficulty
 * scores and completion flags from PlayerPrefs, then builds one click-action array per page. OnGUI
 * points the base class's clickAction at the array for the visible page and draws each level row
 * through addLevel. getLocalizedString rebuilds the labels and the unlocked-level list whenever
 * the difficulty changes, and the click lambdas read that shared list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_MenuPlay : GUI_MenuBase {
	/// <summary>
	/// Button indices also index buttonRect, buttonLabels, the click-action arrays and the
	/// score/complete columns: 0–3 are drawn on page 0, 4–7 on page 1, and 8 on both.
	/// </summary>
	private const int BTN_COSENZ=0;
	private const int BTN_CAVOUR=1;
	private const int BTN_MOSCOVA=2;
	private const int BTN_CAIROLI=3;
	private const int LEVEL_PER_PAGE=4;
	
	private const int BTN_CARDUCCI=4;
	private const int BTN_BANDENERE=5;
	private const int BTN_CADORNA=6;
	private const int BTN_BONUS=7;
	
	
	private const int BTN_DIFFICULTY=8;
	
	/// <summary>
	/// Sizes every per-button array, so it must stay one past the highest button index.
	/// </summary>
	private const int BTN_NUM=9;
	
	public GUISkin guiSkin;
	
	public Texture voidTexture;
	public Texture completeTexture;
	public Texture bestTexture;
	public Texture lockTexture;
	
	public Texture2D lockedBackground;
	public Color lockedText;
	
	public Texture mouseOverTexture;
	public Texture hintTexture;
	

	/// <summary>
	/// Filled by getLocalizedString with four names; its length bounds the difficulty cycle, and
	/// OnGUI indexes it with currentDifficulty.
	/// </summary>
	private static string[] difficultyNames;
		

	private string[] buttonLabels;
	
	private bool bonusLevelUnlocked;
	
	/// <summary>
	/// Static, so the value is shared across instances; Start and OnEnable reload it from
	/// SingleDifficulty, and it selects the row used in scoreMatrix and completeMatrix.
	/// </summary>
	private static int currentDifficulty;

	/// <summary>
	/// Rows are difficulties 0–3, read from keys ending -1 to -4; columns follow the level button
	/// indices, with column 7 (BTN_BONUS) read from the Memorie keys.
	/// </summary>
	private int[][] scoreMatrix;
	/// <summary>
	/// Same layout as scoreMatrix; a cell equal to 1 marks the level as completed, which decides
	/// the badge addLevel draws.
	/// </summary>
	private int[][] completeMatrix;
	
	/// <summary>
	/// Level names unlocked at the current difficulty, replaced by getLocalizedString; each level
	/// handler checks membership before loading.
	/// </summary>
	private List<string> unlockedLevels;

	/// <summary>
	/// Per-page handlers indexed by button constant: page 0 fills clickAction1 and page 1 fills
	/// clickAction2, leaving the other slots null.
	/// </summary>
	protected System.Action[] clickAction1;
	protected System.Action[] clickAction2;
	
	void Start()
	{
		currentPage=0;
		PAGE_NUM=2;
		
		backAction=()=>{MenuManager.SetMenu(MenuManager.Menu.MAIN);};
		// The menu's choice lives under SingleDifficulty and is mirrored into Difficulty, so both
		// keys agree before any level is launched.
		currentDifficulty=PlayerPrefs.GetInt("SingleDifficulty");
		
		PlayerPrefs.SetInt("Difficulty",currentDifficulty);
		
        // Starts the shared music only when it exists and is silent, so coming back to this menu
        // does not restart a track that is already playing.
        if (Music_Script.Instance)
 	    {
 		   if (!Music_Script.Instance.audio.isPlaying)
 		   {
     	      Music_Script.Instance.audio.Play();
      	    }
	    }

		InputManager.updateControllerList=true;

		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		
		
		clickAction1 = new System.Action[BTN_NUM];
		clickAction2 = new System.Action[BTN_NUM];
		
		
		unlockedLevels = GUI_Service.getUnlockedLevels(currentDifficulty);
		bonusLevelUnlocked =GUI_Service.isBonusLevelUnlocked();
		
		
		// Each level handler does nothing while the level is locked; otherwise it stops the music,
		// stores the level name under CurrentLevel and loads the LOADING scene.
		clickAction1[BTN_COSENZ] = () => {
			if (unlockedLevels.Contains("COSENZ"))
			{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","COSENZ");
		       Application.LoadLevel("LOADING");
		    }
			};
			
		clickAction1[BTN_CAVOUR] = () => {
			if (unlockedLevels.Contains("CAVOUR"))
			{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","CAVOUR");
		       Application.LoadLevel("LOADING");
		       }
			};
			
		clickAction1[BTN_MOSCOVA] = () => {if (unlockedLevels.Contains("MOSCOVA"))
		{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","MOSCOVA");
		       Application.LoadLevel("LOADING");
		       }
			
			};
		clickAction1[BTN_CAIROLI] = () => {if (unlockedLevels.Contains("CAIROLI"))
		{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","CAIROLI");
		       Application.LoadLevel("LOADING");
		       }
			
			};	
			
		clickAction2[BTN_CARDUCCI] = () => {if (unlockedLevels.Contains("CARDUCCI"))
		{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","CARDUCCI");
		       Application.LoadLevel("LOADING");
		       }
			
			};		
			
		// Cycles through the difficulties using difficultyNames.Length (4): at 3 the increment
		// gives 4, which wraps to 0. It then rebuilds the labels and the unlocked list for the new
		// difficulty and saves the value under both keys.
		clickAction1[BTN_DIFFICULTY]=()=> {
		    currentDifficulty++;
		    
		    if (currentDifficulty==difficultyNames.Length  )
		    {
		    	currentDifficulty=0;
		    }
		
		    getLocalizedString();
		    
			PlayerPrefs.SetInt("SingleDifficulty",currentDifficulty);
			PlayerPrefs.SetInt("Difficulty",currentDifficulty);
	    };
	    
	    // The same handler serves both pages because the difficulty button is drawn on each.
	    clickAction2[BTN_DIFFICULTY]=clickAction1[BTN_DIFFICULTY];
		
		clickAction2[BTN_BANDENERE] = () => {if (unlockedLevels.Contains("BANDENERE"))
		{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","BANDENERE");
		       Application.LoadLevel("LOADING");
		       }
			
			};
			
		clickAction2[BTN_CADORNA] = () => {if (unlockedLevels.Contains("CADORNA"))
		{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","CADORNA");
		       Application.LoadLevel("LOADING");
		       }
			
			};	
			
		clickAction2[BTN_BONUS] = () => {if (unlockedLevels.Contains("BONUS"))
		{
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel","BONUS");
		       Application.LoadLevel("LOADING");
		       }
			
			};						
		// Scores and completion flags are read only here, so a value saved while this component is
		// alive shows up only after Start runs again.
		scoreMatrix = new int[][]
		{
			  new int[]
			  {
			    PlayerPrefs.GetInt("scoreCosenz-1"), PlayerPrefs.GetInt("scoreCavour-1"),PlayerPrefs.GetInt("scoreMoscova-1"),PlayerPrefs.GetInt("scoreCairoli-1"),PlayerPrefs.GetInt("scoreCarducci-1"),PlayerPrefs.GetInt("scoreBandeNere-1"),PlayerPrefs.GetInt("scoreCadorna-1"),PlayerPrefs.GetInt("scoreMemorie-1")
				
			},
			new int[]
			  {
			    PlayerPrefs.GetInt("scoreCosenz-2"), PlayerPrefs.GetInt("scoreCavour-2"),PlayerPrefs.GetInt("scoreMoscova-2"),PlayerPrefs.GetInt("scoreCairoli-2"),
			        PlayerPrefs.GetInt("scoreCarducci-2"),PlayerPrefs.GetInt("scoreBandeNere-2"),PlayerPrefs.GetInt("scoreCadorna-2"),PlayerPrefs.GetInt("scoreMemorie-2")
				
			},
				new int[]
			  {
			    PlayerPrefs.GetInt("scoreCosenz-3"), PlayerPrefs.GetInt("scoreCavour-3"),PlayerPrefs.GetInt("scoreMoscova-3"),PlayerPrefs.GetInt("scoreCairoli-3"),
			         PlayerPrefs.GetInt("scoreCarducci-3"),PlayerPrefs.GetInt("scoreBandeNere-3"),PlayerPrefs.GetInt("scoreCadorna-3"),PlayerPrefs.GetInt("scoreMemorie-3")
				
			},	
			 new int[]
			  {
			    PlayerPrefs.GetInt("scoreCosenz-4"), PlayerPrefs.GetInt("scoreCavour-4"),PlayerPrefs.GetInt("scoreMoscova-4"),PlayerPrefs.GetInt("scoreCairoli-4"),
			        PlayerPrefs.GetInt("scoreCarducci-4"),PlayerPrefs.GetInt("scoreBandeNere-4"),PlayerPrefs.GetInt("scoreCadorna-4"),PlayerPrefs.GetInt("scoreMemorie-4")
				
			}
		};
		
		completeMatrix = new int[][]
		{
			  new int[]
			  {
			    PlayerPrefs.GetInt("completeCosenz-1"), PlayerPrefs.GetInt("completeCavour-1"),PlayerPrefs.GetInt("completeMoscova-1"),PlayerPrefs.GetInt("completeCairoli-1"),
			         PlayerPrefs.GetInt("completeCarducci-1"),PlayerPrefs.GetInt("completeBandeNere-1"),PlayerPrefs.GetInt("completeCadorna-1"),PlayerPrefs.GetInt("completeMemorie-1")
				
			},
			new int[]
			  {
			    PlayerPrefs.GetInt("completeCosenz-2"), PlayerPrefs.GetInt("completeCavour-2"),PlayerPrefs.GetInt("completeMoscova-2"),PlayerPrefs.GetInt("completeCairoli-2"),
			        PlayerPrefs.GetInt("completeCarducci-2"),PlayerPrefs.GetInt("completeBandeNere-2"),PlayerPrefs.GetInt("completeCadorna-2"),PlayerPrefs.GetInt("completeMemorie-2")
				
			},
				new int[]
			  {
			    PlayerPrefs.GetInt("completeCosenz-3"), PlayerPrefs.GetInt("completeCavour-3"),PlayerPrefs.GetInt("completeMoscova-3"),PlayerPrefs.GetInt("completeCairoli-3"),
			        PlayerPrefs.GetInt("completeCarducci-3"),PlayerPrefs.GetInt("completeBandeNere-3"),PlayerPrefs.GetInt("completeCadorna-3"),PlayerPrefs.GetInt("completeMemorie-3")
				
			},	
			 new int[]
			  {
			    PlayerPrefs.GetInt("completeCosenz-4"), PlayerPrefs.GetInt("completeCavour-4"),PlayerPrefs.GetInt("completeMoscova-4"),PlayerPrefs.GetInt("completeCairoli-4"),
			            PlayerPrefs.GetInt("completeCarducci-4"),PlayerPrefs.GetInt("completeBandeNere-4"),PlayerPrefs.GetInt("completeCadorna-4"),PlayerPrefs.GetInt("completeMemorie-4")
				
			}
		};
		
		// Moves back only from page 1; cleanButtonRect from the base class runs after each page
		// change, since the stored buttonRect entries describe the page drawn before.
		prevPageAction=()=>{
			
			if (currentPage>0)
			{
		    Music_Script.Play(audio);
		    currentPage--;
		    if (currentPage<0) currentPage=PAGE_NUM-1;
		    cleanButtonRect(BTN_NUM);
		    }
		    
		    
		    
		};
		
		// Advances only from page 0, so the wrap to 0 never triggers with two pages.
		nextPageAction=()=>{
			if (currentPage<1)
			{
		    Music_Script.Play(audio);
		    currentPage++;
		    if (currentPage==PAGE_NUM)
		        currentPage=0;
		        
		        cleanButtonRect(BTN_NUM);
		     }
		    
		};
		
		
		
		// OnGUI indexes buttonLabels and difficultyNames, so they must exist before it runs;
		// SelectPage then opens the page holding the last played level.
		getLocalizedString();
		SelectPage();
		// Clears the Multiplayer flag, since this menu launches single-player levels.
		PlayerPrefs.SetInt("Multiplayer",0);
		customSelection=CustomMoveSelection;
	}
	
	/// <summary>
	/// Redirects selections onto buttons drawn on the current page. Up on BTN_BONUS while on page 0
	/// goes to BTN_CAIROLI, and up on BTN_CAIROLI while on page 1 goes to BTN_CARDUCCI. Down on
	/// BTN_CARDUCCI goes to the difficulty button on either page.
	/// </summary>
	public void CustomMoveSelection(bool up,bool down, bool left, bool right)
	{
	   if (down && selectedButtonInt==BTN_CARDUCCI) 
		    selectedButtonInt=BTN_DIFFICULTY;   
		else if (up && selectedButtonInt==BTN_BONUS   && currentPage==0) 
		    selectedButtonInt=BTN_CAIROLI;
		else if (up && selectedButtonInt==BTN_CAIROLI   && currentPage==1) 
		    selectedButtonInt=BTN_CARDUCCI;
	}

    /// <summary>
    /// Maps a level name to its page: the four page-1 names give 1, and anything else, including an
    /// empty or unset value, gives 0.
    /// </summary>
    private int getPage(string level)
    {
	    if (level=="CARDUCCI" || level=="BANDENERE" || level=="CADORNA" || level=="BONUS")
		    return 1;
	    else
		    return 0;
    }
	void SelectPage () {
		string lastLevel=PlayerPrefs.GetString("CurrentLevel");
		
	    currentPage=getPage(lastLevel);
	}
	
	
	
	/// <summary>
	/// Unity calls OnEnable before the first Start and again on every re-enable, so each time the
	/// difficulty, labels, unlocked list and page are refreshed from the stored preferences.
	/// </summary>
	void OnEnable()
	{
		currentDifficulty=PlayerPrefs.GetInt("SingleDifficulty");

		getLocalizedString();
		
		SelectPage();
	}
	
	private void getLocalizedString()
	{
		
		// The question-mark string stands in for the name of every locked level.
		title=GUI_Service.getString(GUI_Service.StringEnum.PLAY);
		string lockedString = GUI_Service.getString(GUI_Service.StringEnum.QUESTION_MARKS);
		
		unlockedLevels = GUI_Service.getUnlockedLevels(currentDifficulty);
		
		// Order must match the button constants, because OnGUI and addLevel look labels up by
		// index; the last entry is the difficulty caption.
		buttonLabels = new string[]{
		unlockedLevels.Contains("COSENZ")?GUI_Service.getString(GUI_Service.StringEnum.COSENZ):lockedString,
		unlockedLevels.Contains("CAVOUR")?GUI_Service.getString(GUI_Service.StringEnum.CAVOUR):lockedString,
		unlockedLevels.Contains("MOSCOVA")?GUI_Service.getString(GUI_Service.StringEnum.MOSCOVA):lockedString,
		unlockedLevels.Contains("CAIROLI")?GUI_Service.getString(GUI_Service.StringEnum.CAIROLI):lockedString,
		
		unlockedLevels.Contains("CARDUCCI")?GUI_Service.getString(GUI_Service.StringEnum.CARDUCCI):lockedString,
		unlockedLevels.Contains("BANDENERE")?GUI_Service.getString(GUI_Service.StringEnum.BANDENERE):lockedString,
		unlockedLevels.Contains("CADORNA")?GUI_Service.getString(GUI_Service.StringEnum.CADORNA):lockedString,
		unlockedLevels.Contains("BONUS")?GUI_Service.getString(GUI_Service.StringEnum.BONUS):lockedString,

		GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY)
		};
		
		
		difficultyNames=new string[]{GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE),GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO ),
		    GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO),  
		   };
	}
	
	void OnGUI () {
		GUI.skin = guiSkin;
		
		menuButtonWidth=GUI_Service.getMenuButtonWidth();
		
        GUILayout.BeginArea (GUI_Service.getMenuRect(7));
        
        GUILayout.BeginHorizontal ();
        
        
        // Shows the title with the page counter, e.g. "1/2" on the first page; its rect then
        // anchors both page arrows.
        GUILayout.Label(title+" "+(currentPage+1)+"/"+PAGE_NUM, "newscore");
        
        
        Rect arrowRect=GUILayoutUtility.GetLastRect();
        
        string prevLabel="<";
        
        // Each arrow takes half the label width minus 70, and the right one is shifted by that
        // width plus 140. For a 600-wide label, the arrows are 230 wide at x and x+370, so the
        // right arrow ends flush with the label.
        arrowRect.width=arrowRect.width/2 - 70;
        
        
        if (currentPage >0)
        {
            if (GUI.Button (arrowRect,prevLabel,"button_overlay"))
                prevPageAction();
        }
        
        string nextLabel=">";
        arrowRect.x+=arrowRect.width+140;
        if (currentPage <PAGE_NUM-1) {
            if (GUI.Button(arrowRect,nextLabel,"button_overlay"))
                nextPageAction();
        }
        
        GUILayout.EndHorizontal ();
		// Page 0 shows the first four levels and routes clicks through clickAction1.
		if (currentPage==0)
		{
		clickAction=clickAction1;
		
		// COSENZ is added before the locked style is applied, so it is the one row drawn without
		// the lock overlay or the locked look.
		addLevel(BTN_COSENZ);
		
			GUIStyle buttonStyle=GUI.skin.button;
			
			// GUI.skin.button is the skin's own style object, so any change persists into later
			// frames unless restored from these backups.
			Texture2D  bgBackup=buttonStyle.normal.background;
			Color textColorBackup=buttonStyle.normal.textColor;
			
		if (!unlocked)
		{
		    buttonStyle.normal.background = lockedBackground;
		    buttonStyle.normal.textColor=lockedText;
		}
        addLevel(BTN_CAVOUR,!unlocked);
        addLevel(BTN_MOSCOVA,!unlocked);
		addLevel(BTN_CAIROLI,!unlocked);	
		
		// Restores the style whenever it may have been changed, so the next frame's first button
		// starts with the normal look.
		if (!unlocked || !bonusLevelUnlocked)
		{
		    buttonStyle.normal.background = bgBackup;
		    buttonStyle.normal.textColor=textColorBackup;
		}
		
		}
		else if (currentPage==1)
		{
		clickAction=clickAction2;
		GUIStyle buttonStyle=GUI.skin.button;
			
			Texture2D  bgBackup=buttonStyle.normal.background;
			Color textColorBackup=buttonStyle.normal.textColor;
			
		if (!unlocked)
		{
		    buttonStyle.normal.background = lockedBackground;
		    buttonStyle.normal.textColor=lockedText;
		}
		
        addLevel(BTN_CARDUCCI,!unlocked);
		addLevel(BTN_BANDENERE,!unlocked);
		addLevel(BTN_CADORNA,!unlocked);
		// The bonus row is also styled as locked when the bonus level itself is not unlocked, even
		// if the other levels are.
		if (!bonusLevelUnlocked)
		{
		    buttonStyle.normal.background = lockedBackground;
		    buttonStyle.normal.textColor=lockedText;
		}
		addLevel(BTN_BONUS,!unlocked || !bonusLevelUnlocked);	
		
		if (!unlocked || !bonusLevelUnlocked)
		{
		    buttonStyle.normal.background = bgBackup;
		    buttonStyle.normal.textColor=textColorBackup;
		}	
		}
		
		
		
        GUILayout.FlexibleSpace();
        
        string arrowCharLeft="";
        string arrowCharRight="";
        // Control names are the labels, so GUI.FocusControl can later find this button by
        // buttonLabels[BTN_DIFFICULTY].
        GUI.SetNextControlName(buttonLabels[BTN_DIFFICULTY]);
        if (GUILayout.Button(buttonLabels[BTN_DIFFICULTY]+" "+arrowCharLeft+difficultyNames[ currentDifficulty]+arrowCharRight,"button_transp"))
		{
			onClick(BTN_DIFFICULTY,false);
		}
        getButtonPos(BTN_DIFFICULTY);
        
        GUI_Service.debugText=""+currentDifficulty;
		addHint(true,true);
		
		buttonAnimationUpdate(mouseOverTexture,BTN_NUM);
        GUILayout.EndArea ();
		// A selectedButtonInt of -1 means no keyboard or controller selection, so no control is
		// focused.
		if (selectedButtonInt!=-1)
		    GUI.FocusControl(buttonLabels[selectedButtonInt]);
	}
	
	/// <summary>
	/// Draws one row: a five-digit score, a completion badge in the right end of the score label,
	/// the level button, and a lock icon when locked is true.
	/// </summary>
	void addLevel(int lvlNum, bool locked=false)
    {
        GUILayout.BeginHorizontal ();

		// Row is the current difficulty and column is the button index, so lvlNum must be 0–7.
		int score = scoreMatrix [currentDifficulty] [lvlNum];
		int complete = completeMatrix [currentDifficulty] [lvlNum];

        // Pads to five digits, e.g. 420 becomes "00420".
        GUILayout.Label (score.ToString ("00000"));
           
           Rect lastRect=GUILayoutUtility.GetLastRect();
           
           Texture levelComplete=voidTexture;
           // No badge unless complete is 1; a completed level scoring under 10000 gets
           // completeTexture, and 10000 or more gets bestTexture (e.g. 12000).
           if ( complete==1)
           {
		   if (score<10000)
		   {
           levelComplete  =completeTexture;
           } else {
                 levelComplete=bestTexture;
           }
           }
           
           // Makes a square as tall as the label at its right end, then insets it by 4 on each
           // side: a label at x 0, width 120, height 40 gives a 32×32 badge at x 84.
           lastRect.x=lastRect.xMax-lastRect.height;
           lastRect.width=lastRect.height;

           int padding=4;
           
           lastRect.x+=padding;
           lastRect.width-=padding*2;
           lastRect.y+=padding;
           lastRect.height-=padding*2;
           GUI.DrawTexture(lastRect, levelComplete);
        
        
		GUI.SetNextControlName(buttonLabels[lvlNum]);
		if (GUILayout.Button(buttonLabels[lvlNum], GUILayout.MaxWidth(menuButtonWidth)))
		{
			onClick(lvlNum,false);
		}
		getButtonPos(lvlNum);
        
        // buttonRect is stored only on Repaint, so during other events the lock is placed at the
        // button's position from the previous repaint.
        if (locked)
        {
            Rect lockRect=new Rect(buttonRect[lvlNum].x,buttonRect[lvlNum].y,32,32);
            
            GUI.DrawTexture(lockRect ,lockTexture);
        }
		GUILayout.EndHorizontal ();
    }
    
    /// <summary>
    /// Layout-pass rects from GUILayoutUtility.GetLastRect are not final, so only the Repaint rect
    /// is kept for hover animation and lock placement.
    /// </summary>
    void getButtonPos(int btn)
    {
        if (Event.current.type == EventType.Repaint)
              buttonRect[btn]=GUILayoutUtility.GetLastRect();
    }
}
