/*
 * Holds shared GUI state for a Unity game in static fields: the translated strings keyed by
 * StringEnum, the button sizes, margins and fonts written into a GUISkin, and the level-unlock and
 * random-level rules stored in PlayerPrefs. Awake reads the screen orientation, loads the fonts
 * and picks a language from the saved "Language" pref or from the Steam interface, and
 * changeLanguage restyles the skin. Start then parses the translations table over several frames
 * into a static dictionary, and getString returns bare enum names until rows arrive. Update
 * restyles again whenever the orientation flips. The layout getters read buttonHeight and margin,
 * so their results match the last updateGUIStyle run.
 */
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System;
using UnityEngine;

public class GUI_Service : MonoBehaviour
{
	public const float BTN_CLICK_ANIM_LENGTH = 0.4f;
	
	public const float BTN_ANIM_SPEED = 5f;
	
	/// <summary>
	/// Skin whose styles updateGUIStyle edits in place. Every name passed to GetStyle there refers
	/// to a style in this skin.
	/// </summary>
	public GUISkin guiSkin;

	/// <summary>
	/// Tab-separated table read by parseTranslation. The first row is a header, column 2 holds a
	/// StringEnum member name, and columns 3 to 12 hold the texts in changeLanguage's translation
	/// order, so English is column 3 and Portuguese column 12.
	/// </summary>
	public TextAsset translations;

	public static string debugText = "DEBUG";

	public static bool largeTexture = true;
	
	public static bool replayEnabled = true;

	/// <summary>
	/// Scales the menu font sizes; the options' display toggle sets it.
	/// </summary>
	public static float menuFontMult = 1.0f;

	/// <summary>
	/// The platform's vibration, set by the options when vibration is toggled.
	/// </summary>
	public static System.Action GUIVibrateAction;

	//Landscape by default, for computers
	private static bool landscape = true;

	/// <summary>
	/// Small spacing in pixels, computed by updateGUIStyle from the screen size. It is 0 until that
	/// method first runs.
	/// </summary>
	public static int margin;

	/// <summary>
	/// Equals margin on the desktop branch of updateGUIStyle. The mobile branch derives it from the
	/// screen width instead.
	/// </summary>
	public static int marginLarge;
	public static bool halfTexture;

	/// <summary>
	/// Hover text colour given to guiSkin.button on the desktop branch. The mobile branch uses
	/// white instead.
	/// </summary>
	private Color pink = new Color(1f, 0.2f, 0.6f, 1f);
	
	/// <summary>
	/// Starts at 17 and is replaced on every updateGUIStyle run. getMenuButtonHeight,
	/// getMenuButtonLargeHeight, getButtonSelectorWidth and getMenuRect all derive their sizes from
	/// it.
	/// </summary>
	private static int buttonHeight = 17;

	/// <summary>
	/// Font picked per language in updateGUIStyle and then copied to every style that takes a font.
	/// </summary>
	private Font fontDyn;

	/// <summary>
	/// Static, so Awake loads it from Resources once and later instances reuse it.
	/// </summary>
	private static Font fontLatin;

	/// <summary>
	/// Built-in Arial, used by updateGUIStyle for Korean, Chinese, Russian and Japanese.
	/// </summary>
	public static Font fontArial;
	
	/// <summary>
	/// Table rows are matched to members by name through Enum.Parse, not by numeric value.
	/// Reordering members keeps lookups working, but renaming one orphans its row, and getString
	/// then returns the new name.
	/// </summary>
	public enum StringEnum{
		PLAY,
		ARCADE,
		LEVELS,
		TUTORIAL,
		RECORDS,
		MENU,
		OPTIONS,
		CREDITS,
		BUYNOW,
		QUIT,
		BACK,
		MAIN_MENU,
		MULTIPLAYER,
		RANKINGS,
		MODE,
		LEVEL,
		VICTORIES,
		START,
		MODE_RACE,
		MODE_BONUS,
		ALL,
		RANDOM,
		ONE,
		TWO,
		THREE,
		FOUR,
		FIVE,
		SIX,
		SEVEN,
		EIGHT,
		INSTRUCTIONS,
		INSTRUCIONS_EXTRA,
		INSTRUCTIONS_MOBILE,
		INSTRUCTIONS_OUYA,
		DIFFICULTY,
		CONTROLS,
		MUSIC,
		SFX,
		QUALITY,
		HANDS,
		SKIN,
		DIFF_AGILE,
		DIFF_ENERGICO,
		DIFF_FURIOSO,
		DIFF_IMPETUOSO,
		CONTROL_NORMAL,
		CONTROL_ATOMIC,
		ON,
		OFF,
		GRAPHIC_VECTOR,
		GRAPHIC_FLAT,
		SKIN_COMPLEX,
		SKIN_PURE,
		INPUT_DELAY,
		LANGUAGE,
		LANG_ENGLISH,
		LANG_ITALIAN,
		LANG_JAPANESE,
		LANG_GERMAN,
		LANG_FRENCH,
		LANG_SPANISH,
		LANG_RUSSIAN,
		LANG_KOREAN,
		LANG_CHINESE,
		LANG_ARABIC,
		LANG_PORTUGUESE,
		LANG_INDIAN,
		LANG_DUMMY,
		TODAY,
		WEEK,
		MONTH,
		ALL_TIME,
		DIFFICULTY_COLON,
		UNLOCK,
		CADORNA,
		COSENZ,
		CAVOUR,
		CAIROLI,
		CARDUCCI,
		MOSCOVA,
		BANDENERE,
		ENDLESS,
		ENDLESS1,
		ENDLESS2,
		ENDLESS3,
		ENDLESS4,
		TWO_PLAYER1,
		TWO_PLAYER2,
		TWO_PLAYER3,
		TWO_PLAYER4,
		BONUS,
		QUESTION_MARKS,
		TWO_PLAYER,
		STATISTICS,
		TOTAL_DISTANCE,
		MAX_SPEED,
		METERS,
		METERS_PER_SECOND,
		CHECK_ACHIEVEMENTS,
		VERSUS,
		CHECK_RANKINGS,
		FALLEN,
		TIMES,
		TOTAL_DOTS,
		COLLECTED,
		MAX_GOLD,
		TOTAL_GOLD,
		FOILS,
		RESTART,
		BACK_TO_MENU,
		RETURN_TO_GAME,
		METERS_PER_SECOND_ABBR,
		METERS_ABBR,
		SECONDS_ABBR,
		POINTS_ABBR,
		DOTS,
		GOLD,
		TAP_ANYWHERE_TO_RETRY,
		PRESS_O_TO_RETRY,
		PRESS_R_TO_RETRY,
		R_TO_RESTART,
		ACH_UNSPOKENRUNNER,
		ACH_GOLDENGUN,
		ACH_LIGHTSPEED,
		ACH_KILLERRUN,
		ACH_LASTSTATION,
		ACH_SILENTSAGE,
		ACH_GOLDENSAGE,
		ACH_THEFARMER,
		ACH_RANDOMMIND,
		ACH_LOVEPILLS,
		ACH_AGON,
		ACH_TERMINAL,
		ACH_ETERNALMIND,
		ACH_IRONFACE,
		ACH_PINKDAISY,
		ACH_WELLDONE,
		ACH_CONTROL,
		ACH_APPRENTICE,
		ACH_MINIMALIST,
		ACH_PERVERSE,
		P1,
		P2,
		P3,
		P4,
		PRESS_O,
		HOLD_O,
		READY,
		WINNER,
		YOU_WIN,
		YOU_LOSE,
		_1ST,
		_2ND,
		_3RD,
		_4TH,
		PLACE,
		REMATCH,
		LOADING,
		PLEASE_WAIT,
		CONTENT_AVAILABLE,
		CONTINUE,
		FEATURES,
		TO_CONFIRM,
		TO_GO_BACK,
		TO_RESTART_ANY_MOMENT,
		QUICKRUN,
		TUT_HOLD_ANY_BUTTON_TO_RUN,
		TUT_HOLD_SCREEN_TO_RUN,
		TUT_RUNNING_IS_AUTO,
		TUT_RELEASE_TO_JUMP,
		TUT_HOLD_ANY_BUTTON_TO_JUMP,
		TUT_KEEP_HOLDING_TO_RUN,
		TUT_RELEASE_TO_RUN,
		TUT_LANDING_IS_IMPORTANT,
		TUT_JUMP,
		TUT_HOLD_TO_LAND,
		TUT_RELEASE_TO_LAND,
		TUT_LAND_ON_THE_NEXT_PLATFORM,
		TUT_LAND_AND_JUMP,
		TUT_LAND_ON_EACH_PLATFORM,
		TUT_WELL_DONE,
		QUALITY_FAST,
		QUALITY_BEAUTIFUL,
		STYLE,
		NEXT_LEVEL,
		PAUSE_SCREEN,
		DIFF_NORMAL,
		DIFF_HARD,
		INFO,
		RATE,
		MUSIC_TRACK_BY,		
		REPLAYS,
		FRIENDS,
		OVERALL,
		MY_SCORE,
		NO_RANK,
		OFFLINE,
		INSTRUCTIONS_ATOMIC,
		HOLD_P1,
		HOLD_P2,
		HOLD_P3,
		HOLD_P4,
		PAGE,
		NEXT_PAGE,
		PREV_PAGE,
		PRESS_P_TO_EXIT_PAUSE,
		LOGIN,
		LOGOFF,
		LOADING_SCORES,
		ONLINE,
		UNABLE_TO_CONNECT,
		CONNECTING,
		USERNAME,
		PASSWORD,
		EMAIL,
		FIRST_TIME,
		CONNECT,
		FORGOT_PASSWORD,
		TERMS,
		INPUT_USER_PASS,
		USER_TAKEN_WRONG_PASS,
		LOGIN_BTN,		
		WELCOME,
		QUALITY_MEDIUM,
		CAMERA_DISTANCE,
		OPTIONAL_SOUND,
		OPTIONAL_STEALTH,
		OPTIONAL_HINT,
		OPTIONAL_VIBRATION,
		OPTIONAL_PIXEL,
		OPTIONAL_BLUR,
		OPTIONAL_NEAREST,
		OPTIONAL_AUDIO,
		OPTIONAL_GRAPHIC,
		RESOLUTION,
		HIGH_RESOLUTION,
		LOW_RESOLUTION
		}

	/// <summary>
	/// Built by parseTranslation. Each list holds one text per column in Start's languageIndexes,
	/// indexed by currentTranslation. It is created empty before rows are added across frames, so
	/// lookups during parsing may find only some keys.
	/// </summary>
	private static Dictionary<StringEnum, List<string>> dictionary = null;
	private static SystemLanguage currentLanguage=SystemLanguage.English;
	/// <summary>
	/// Position in each dictionary list for the active language, 0 to 9 as set by changeLanguage.
	/// </summary>
	private static int currentTranslation=0;
	
	public static SystemLanguage getCurrentLanguage()
	{
		return currentLanguage;
	}	
	
	public static bool ShareReplay(){
		return false;
	}

	/// <summary>
	/// Any failure falls through to the catch and returns the enum name: a null dictionary before
	/// parsing, a key with no row, or a list shorter than currentTranslation. For example,
	/// getString(StringEnum.PLAY) before Start's parse has added that row returns "PLAY".
	/// </summary>
	public static string getString(StringEnum id)
	{
		try{
			List<string> value=dictionary[id];
			
			if(value==null)	return id.ToString();
			
			return value[currentTranslation];
		}
		catch(Exception)
		{
		}
		return id.ToString();
	}
	
	/// <summary>
	/// Maps the language to its column offset, applies it and restyles, because the font depends on
	/// the language. Unlisted languages become English, and the returned value is the language
	/// actually applied, which Awake saves. For example, German gives 4, which is table column 7.
	/// ChineseSimplified reads the English texts but keeps its own currentLanguage, so
	/// updateGUIStyle gives it fontLatin.
	/// </summary>
	public SystemLanguage changeLanguage(SystemLanguage newLanguage)
	{
		int translation=0;
		
		switch(newLanguage)
		{
			case SystemLanguage.English:  
				translation=0;
			break;
			case SystemLanguage.Italian:  
				translation=1;
			break;
			case SystemLanguage.Spanish:  
				translation=2;
			break;
			
			case SystemLanguage.French:  
				translation=3;
			break;
			
			case SystemLanguage.German:  
				translation=4;
			break;
			
			case SystemLanguage.Korean:  
				translation=5;
			break;
			
			case SystemLanguage.Chinese:  
				translation=6;
			break;

			case SystemLanguage.Russian:
				translation=7;
			break;
			
			case SystemLanguage.Japanese:
				translation=8;
			break;
			
			case SystemLanguage.Portuguese:  
				translation=9;
			break;
			
			case SystemLanguage.ChineseSimplified:  
				translation=0;
			break;
			
		default:  
				translation=0;
				newLanguage=SystemLanguage.English;
			break;
		}
		
		currentLanguage=newLanguage;
		currentTranslation=translation;
		
		updateGUIStyle();
		
		return newLanguage;
	}

	/// <summary>
	/// Restores the width and height stored in PlayerPrefs as fullscreen (GetInt yields 0 for a
	/// missing key). The one-frame yield lets Screen report the new size before updateGUIStyle
	/// reads it.
	/// </summary>
	IEnumerator ResetResolution()
	{
		Screen.SetResolution(PlayerPrefs.GetInt("NativeResWidth"), PlayerPrefs.GetInt("NativeResHeight"), true);
		
		yield return null;
		
		Screen.orientation=ScreenOrientation.AutoRotation;
		
		updateGUIStyle();
	}
	
	/// <summary>
	/// Orientation is set first because changeLanguage calls updateGUIStyle, which sizes the styles
	/// from landscape.
	/// </summary>
	void Awake()
	{
		if(Screen.width > Screen.height)
			landscape = true;
		else
			landscape = false;
		
		if(fontLatin == null)
		{
			fontLatin = Resources.Load("FOTONICAfont") as Font;
		}
		
		if(fontArial==null)
		{
			fontArial=Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
		}
		
		// -1 means no language has been saved yet. The first run stores what changeLanguage
		// returns, so an unsupported system language is saved as English and later runs skip the
		// Steam query.
		int forceLanguage=PlayerPrefs.GetInt("Language", -1);
		
		if(forceLanguage==-1)
		{
			SystemLanguage language=MMSteamworks.SteamInterface.getCurrentLanguage();
			
			PlayerPrefs.SetInt("Language", (int)changeLanguage(language));
		} 
		else 
		{
			changeLanguage((SystemLanguage)forceLanguage);
		}
	}
	
	void Start()
	{
		if(translations != null)
		{
			// Entry j is the table column for translation j, so the order must match the numbering
			// in changeLanguage.
			int[] languageIndexes={3, 4, 5, 6, 7, 8, 9, 10, 11, 12};
			
			StartCoroutine(parseTranslation(languageIndexes));
		}
	}
	
	/// <summary>
	/// Works in two phases: first it reads all lines, then it turns each row into a dictionary
	/// entry. It yields every 30 lines in each phase to spread the work over frames. The null check
	/// lets the static dictionary be built once per run, whatever the number of instances.
	/// </summary>
	private IEnumerator parseTranslation(int[] languageIndexes)
	{
		if(dictionary==null)
		{
			List<string> lines=new List<string>(250);
			
			string line;
			int count=0;
			
			StringReader sr = new StringReader(translations.text);
			line = sr.ReadLine();
			
			while (line != null)
			{	
				lines.Add(line);
				line = sr.ReadLine();
				
				count++;
				
				if(count % 30 == 0)	yield return null;
			}
			sr.Close();
						
			yield return null;
			
			dictionary=new Dictionary<StringEnum, List<string>>();
			
			// Starts at 1 to skip the header row.
			for(int i=1;i<lines.Count;i++)
			{
				string[] values=lines[i].Split('\t');

				try
				{
					// Enum.Parse throws ArgumentException for a name not in StringEnum, and Add
					// throws it for a repeated key; a row with too few columns throws
					// IndexOutOfRangeException. Each way the row is skipped, so the first
					// row for a key wins.
					StringEnum key=(StringEnum)Enum.Parse( typeof( StringEnum ), values[2] );
					
					List<string> value=new List<string>();
					
					for(int j=0;j<languageIndexes.Length;j++)
					{
						// Turns the literal two-character sequence backslash-n in the table into a
						// real line break.
						string content=values[languageIndexes[j]].Replace("\\n", System.Environment.NewLine);
						
						value.Add(content);
					}
					
					dictionary.Add(key, value);
				}
				catch(System.ArgumentException){
				} 
				catch(System.IndexOutOfRangeException){
				} 

				if(i % 30 == 0)	yield return null;
			}
		}
	}
	
	/// <summary>
	/// Tests the longer side, so 480x320 counts as small and 800x480 does not.
	/// </summary>
	public static bool isSmallScreen()
	{
		int screen=System.Math.Max(Screen.width, Screen.height);
		
		if(screen<=480) return true;
		
		return false;
	}
	
	/// <summary>
	/// Returns false here, so updateGUIStyle always takes its desktop branch.
	/// </summary>
	public static bool isMobilePlatform()
	{
				return false;
	}
	
	public static bool isOuya()
	{
				return false;
	}
	
	/// <summary>
	/// Polls the orientation every frame and restyles only when it changes. A square screen counts
	/// as portrait.
	/// </summary>
	void Update()
	{
		bool lastOrientation = landscape;
		if(Screen.width > Screen.height)
			landscape = true;
		else
			landscape = false;
		
		if(lastOrientation != landscape)
		{
			updateGUIStyle();
		}
	}

	
	/// <summary>
	/// Derives the font sizes, button heights and margins from the screen size and language, then
	/// writes them into each named style of guiSkin. Desktop example at 1080 pixels high with
	/// menuFontMult 1: font 1080/34=31, help font 28, buttonHeight 60, fallenButtonHeight 72,
	/// margin 15.
	/// </summary>
	private void updateGUIStyle()
	{
		int fontSize, fontSizeFullScreenHelp;
		int fallenButtonHeight = 0;
		Font fontPixel=null;
		Font fontVector=null;

		// These four languages switch to Arial. Every other language, including ChineseSimplified,
		// uses the Latin font.
		if(currentLanguage==SystemLanguage.Korean ||
			currentLanguage==SystemLanguage.Chinese ||
			currentLanguage==SystemLanguage.Russian ||
			currentLanguage==SystemLanguage.Japanese)
		{
			fontDyn = fontArial;
		}
		else
		{
			fontDyn = fontLatin;
		}

		if(isMobilePlatform())
		{
			if(landscape)
			{
				// For a 1280x720 landscape screen this gives buttonHeight 80, margin 11 and
				// marginLarge 26. The Max calls keep small screens at 32 and 7 pixels.
				buttonHeight = System.Math.Max(Screen.height / 9, 32);
				margin = System.Math.Max(Screen.height / 64, 7);
				marginLarge = System.Math.Max(Screen.width/48, 7);
				fallenButtonHeight = buttonHeight;
			}
			else
			{
				buttonHeight = System.Math.Max(Screen.width / 8, 32);
				fallenButtonHeight = buttonHeight;
				marginLarge = System.Math.Max(Screen.width / 24, 7);
				margin = System.Math.Max(Screen.width / 45, 7);
			}
			
			fontPixel=fontDyn;
			fontVector=fontDyn;

			// Based on the shorter side, so the text size stays the same when the device rotates.
			fontSize = System.Math.Max((System.Math.Min(Screen.height, Screen.width) / 19), 9);
			fontSizeFullScreenHelp = System.Math.Max((System.Math.Min(Screen.height, Screen.width) / 24), 7);

			guiSkin.button.hover.textColor=Color.white;
			guiSkin.GetStyle("optionsToggle").active.background=null;
			
		}
		else
		{
			// The division is done in integers before scaling, so a height of 1080 with
			// menuFontMult 1.2 gives 31*1.2, which truncates to 37.
			fontSize = System.Math.Max((int)(Screen.height / 34 * menuFontMult), 9);
			fontSizeFullScreenHelp = System.Math.Max((Screen.height / 38), 7);

			buttonHeight = System.Math.Max(Screen.height / 18, 15);
			fallenButtonHeight = System.Math.Max(Screen.height / 15, 15);
			margin = System.Math.Max(Screen.height / 70, 5);
			marginLarge = margin;

			fontPixel=fontDyn;
			fontVector=fontDyn;
			
				guiSkin.button.hover.textColor=pink;
		}
		
		// Computed here so that bottom_left and bottom_right get the orientation-dependent button
		// width.
		int menuBottomWidth=getMenuBottomWidth();
		GUIStyle style;
			
		style=guiSkin.button;
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=marginLarge;
		style.padding.right=margin*2;
		style.padding.left=margin*2;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;

		style=guiSkin.GetStyle("button_large");
		if(fontSize > 0)	style.fontSize=fontSize;
		// Must come after buttonHeight is assigned above, since the large height is 1.5 times it.
		style.fixedHeight=getMenuButtonLargeHeight();
		style.margin.top=margin;
		style.padding.right=margin*2;
		style.padding.left=margin*2;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
		
		style=guiSkin.textField;
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=marginLarge;
		style.padding.right=margin*2;
		style.padding.left=margin*2;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
			
		style=guiSkin.scrollView;
		style.margin.top=marginLarge;
		
		style=guiSkin.GetStyle("back_label");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		if(fontPixel!=null)
			style.font=fontPixel;

		style=guiSkin.GetStyle("button_transp");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.padding.right=margin*2;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
			
		style=guiSkin.GetStyle("label_score");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=marginLarge;
		style.margin.right=margin;
		style.padding.left=margin*2;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
					
		style=guiSkin.GetStyle("button_highlight");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
			
		style=guiSkin.GetStyle("button_highlight_on_black");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;

		style=guiSkin.GetStyle("button_white");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		if(fontPixel!=null)
			style.font=fontPixel;

		style=guiSkin.GetStyle("button_back");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;

		style=guiSkin.GetStyle("button_back_right");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.padding.right=margin*2;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;

		style=guiSkin.GetStyle("bottom_left");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.margin.right=margin;
		style.padding.right=margin*2;
		style.padding.bottom=0;
		style.fixedWidth=menuBottomWidth;
		if(fontPixel!=null)
			style.font=fontPixel;
			
		style=guiSkin.GetStyle("bottom_right");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.margin.left=margin;
		style.padding.left=margin*2;
		style.padding.bottom=0;
		style.fixedWidth=menuBottomWidth;
		if(fontPixel!=null)
			style.font=fontPixel;

		// Overlay buttons use fallenButtonHeight, which on desktop is taller than buttonHeight
		// (height/15 against height/18).
		style=guiSkin.GetStyle("button_overlay");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=fallenButtonHeight;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
		style.margin.top=margin;
		
		style=guiSkin.GetStyle("menutitle");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.margin.top=margin;
		if(fontPixel!=null)
			style.font=fontPixel;
		style.fixedHeight=buttonHeight;
			
		style=guiSkin.label;
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.margin.right=margin;
		if(fontPixel!=null)
			style.font=fontPixel;

		// The statistics and rankings styles take the smaller help-size font.
		style=guiSkin.GetStyle("statistics");
		if(fontSize > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.margin.top=marginLarge;
		style.margin.right=margin;
		if(fontVector!=null)
			style.font=fontVector;

		style=guiSkin.GetStyle("rankings");
		if(fontSize > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.padding.left=0;
		if(fontVector!=null)
			style.font=fontVector;

		style=guiSkin.GetStyle("newscore");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=fallenButtonHeight;
		style.padding.bottom=0;
		style.margin.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
			
		style=guiSkin.GetStyle("standaloneTitle");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=fallenButtonHeight;
		style.padding.bottom=0;
		style.margin.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;

		style=guiSkin.GetStyle("endstats");
		if(fontSize > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=margin;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
	
		
		style=guiSkin.GetStyle("buyNow");
		if(fontSize > 0)	style.fontSize=fontSize;
		if(fontPixel!=null)
			style.font=fontPixel;
			
		style=guiSkin.GetStyle("optionsToggle");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.fixedHeight=buttonHeight;
		style.margin.top=marginLarge;
		style.margin.right=margin;
		style.padding.bottom=0;
		if(fontVector!=null)
			style.font=fontVector;
			
		style=guiSkin.GetStyle("optionsToggleLarge");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSize;
		style.fixedHeight=buttonHeight;
		style.margin.top=marginLarge;
		style.margin.right=margin;
		style.padding.bottom=0;
		if(fontPixel!=null)
			style.font=fontPixel;
			
			
		style=guiSkin.GetStyle("box4");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.margin.top=margin;
		style.margin.right=margin;
		if(fontVector!=null)
			style.font=fontVector;
			
		style=guiSkin.GetStyle("credits");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		if(fontVector!=null)
			style.font=fontVector;

		style=guiSkin.GetStyle("label_white");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.margin.top=margin;
		style.margin.right=margin;
		if(fontVector!=null)
			style.font=fontVector;

		style=guiSkin.GetStyle("label_black");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.margin.top=margin;
		style.margin.right=margin;
		if(fontVector!=null)
			style.font=fontVector;
			
		style=guiSkin.GetStyle("trophynames");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		// Two button rows plus the gap between them, for example 60*2+15=135.
		style.fixedHeight=buttonHeight*2 + margin;
		style.margin.top=margin;
		style.margin.right=margin;
		if(fontVector!=null)
			style.font=fontVector;
			
		style=guiSkin.GetStyle("versus");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		if(fontVector!=null)
			style.font=fontVector;
			
		style=guiSkin.GetStyle("button3");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.fixedHeight=buttonHeight;
		if(fontVector!=null)
			style.font=fontVector;

		style=guiSkin.GetStyle("page_circles");
		style.margin.bottom=margin*3;
		
		// A square half a button high, for example 30x30 when buttonHeight is 60. Its top margin
		// is 15*2.5=37.5, which truncates to 37.
		style=guiSkin.GetStyle("help");
		if(fontSizeFullScreenHelp > 0)	style.fontSize=fontSizeFullScreenHelp;
		style.fixedHeight=buttonHeight * 0.5f;
		style.fixedWidth=buttonHeight * 0.5f;
		style.margin.top=(int)(margin * 2.5f);
		style.padding.bottom=0;
		if(fontVector!=null)
			style.font=fontVector; 
	}
	
	/// <summary>
	/// Refreshed by Awake and Update. True only when the width strictly exceeds the height.
	/// </summary>
	public static bool isLandscape()
	{
		return landscape;
	}
	
	/// <summary>
	/// 60% of the screen width, capped at 1000: a width of 1280 gives 768, and 1920 gives 1000.
	/// </summary>
	public static int getMenuWidth()
	{
		return System.Math.Min((int)(Screen.width*0.6f), 1000);
	}
	
	public static int getMenuButtonHeight()
	{
		return buttonHeight;
	}
	
	/// <summary>
	/// For example, a buttonHeight of 60 gives 90.
	/// </summary>
	public static int getMenuButtonLargeHeight()
	{
		return (int)(buttonHeight*1.5f);
	}
	
	public static int getMargin()
	{
		return margin;
	}
	
	public static int getMarginLarge()
	{
		return marginLarge;
	}
	
	public static int getMenuBottomWidth()
	{
		return getMenuButtonWidth();
	}
	
	/// <summary>
	/// A third of the menu width in landscape and half in portrait. A 1920-wide landscape screen
	/// gives 1000*0.33=330.
	/// </summary>
	public static int getMenuButtonWidth()
	{
		if(isLandscape())
		{
			return (int)(getMenuWidth()*0.33f);
		}
		else
		{	
			return (int)(getMenuWidth()*0.5f);  
		}
	}
	
	/// <summary>
	/// 85% of the shorter screen side, so the width is the same in both orientations.
	/// </summary>
	public static int getMenuButtonLargeWidth()
	{	
		return (int)(System.Math.Min(Screen.height, Screen.width)*0.85f);
	}
	
	public static int getButtonSelectorWidth()
	{
		return (int) (buttonHeight * 0.5f); 
	}
	
	public static int PrevNextButtonWidth(){
		return (int)(System.Math.Min(Screen.height, Screen.width)*0.2f);
	}
	
	public static Rect getMenuRect()
	{
		return getMenuRect(8);
	}
	
	/// <summary>
	/// Height is rows buttons plus rows-1 gaps, centred on screen. With 8 rows, buttonHeight 60 and
	/// margin 15 that is 585 pixels. On a 1920x1080 screen it sits at top 247 and x 460.
	/// </summary>
	public static Rect getMenuRect(int rows)
	{
		int heightPx=buttonHeight * rows + margin*(rows-1);

		int topHeight=(Screen.height-heightPx)/2;
		
		int x=Screen.width/2 - getMenuWidth()/2;
		
		return new Rect(x, topHeight, getMenuWidth(), heightPx);
	}
	
	/// <summary>
	/// Only Repaint events recompute the result: the first rect in [btnStart, btnNum) under the
	/// mouse, or -1 if none. Other event types return lastBtn unchanged, so a selection survives
	/// the Layout and input passes. btnNum must not exceed the array length.
	/// </summary>
	public static int getButtonTouched(Rect[] menuBtnRect, int btnStart, int btnNum, int lastBtn)
	{
		if(Event.current.type == EventType.Repaint)
		{
			for(int i=btnStart; i<btnNum; ++i)
			{
				if(menuBtnRect[i].Contains(Event.current.mousePosition))
				{
					return i;
				}
				
			}
			lastBtn = -1;
		}
		
		return lastBtn;
		
	}
	
	public static Rect getPauseButtonRect()
	{
		return new Rect(0, 0, 0, 0);
	}

	/// <summary>
	/// Three levels are always open. Each further level opens when total distance passes 50000
	/// times its step or when any difficulty of the level before it has been completed. Every test
	/// is independent: with 120000 metres, CAIROLI and CADORNA open, and CARDUCCI needs a Cadorna
	/// completion.
	/// </summary>
	public static List<string> getUnlockedLevels(int difficulty)
	{
		List<string> levels=new List<string>(8);

		int totalDistance=PlayerPrefs.GetInt("stat_totalDistance");
		int distanceStep=50000;
		int step=1;

		levels.Add("ENDLESS1");
		levels.Add("COSENZ");
		levels.Add("CAVOUR");
		
		if(totalDistance > distanceStep*step
			 || PlayerPrefs.GetInt("completeCavour-1")==1
			 || PlayerPrefs.GetInt("completeCavour-2")==1
			 || PlayerPrefs.GetInt("completeCavour-3")==1
			 || PlayerPrefs.GetInt("completeCavour-4")==1){
			levels.Add("CAIROLI");
		}
		step++;
		
		if(totalDistance > distanceStep*step
			 || PlayerPrefs.GetInt("completeCairoli-1")==1
			 || PlayerPrefs.GetInt("completeCairoli-2")==1
			 || PlayerPrefs.GetInt("completeCairoli-3")==1
			 || PlayerPrefs.GetInt("completeCairoli-4")==1){
			levels.Add("CADORNA");
		}
		step++;

		if(totalDistance > distanceStep*step
			 || PlayerPrefs.GetInt("completeCadorna-1")==1
			 || PlayerPrefs.GetInt("completeCadorna-2")==1
			 || PlayerPrefs.GetInt("completeCadorna-3")==1
			 || PlayerPrefs.GetInt("completeCadorna-4")==1){
			levels.Add("CARDUCCI");
		}
		step++;
		
		if(totalDistance > distanceStep*step
			 || PlayerPrefs.GetInt("completeCarducci-1")==1
			 || PlayerPrefs.GetInt("completeCarducci-2")==1
			 || PlayerPrefs.GetInt("completeCarducci-3")==1
			 || PlayerPrefs.GetInt("completeCarducci-4")==1){
			levels.Add("BANDENERE");
		}
		step++;
		
		if(totalDistance > distanceStep*step
			 || PlayerPrefs.GetInt("completeBandeNere-1")==1
			 || PlayerPrefs.GetInt("completeBandeNere-2")==1
			 || PlayerPrefs.GetInt("completeBandeNere-3")==1
			 || PlayerPrefs.GetInt("completeBandeNere-4")==1){
			levels.Add("MOSCOVA");
		}
		
		// The difficulty is 0-based while the complete keys use suffixes 1 to 4, so difficulty 0
		// needs bonus tier 1 or higher.
		if(bonusLevelUnlockedDifficulty() >= (difficulty + 1)){
			levels.Add("BONUS");
		}
		
		if(PlayerPrefs.GetInt("completeEndless1-1")==1
			 || PlayerPrefs.GetInt("completeEndless1-2")==1
			 || PlayerPrefs.GetInt("completeEndless1-3")==1
			 || PlayerPrefs.GetInt("completeEndless1-4")==1){
			levels.Add("ENDLESS2");
		}

		if(PlayerPrefs.GetInt("completeEndless2-1")==1
			   || PlayerPrefs.GetInt("completeEndless2-2")==1
			   || PlayerPrefs.GetInt("completeEndless2-3")==1
			   || PlayerPrefs.GetInt("completeEndless2-4")==1){
			levels.Add("ENDLESS3");
		}

		
		// In debug builds these levels are appended whatever the player's progress.
		if(Debug.isDebugBuild){
			levels.Add("CAIROLI");
			levels.Add("CARDUCCI");
			levels.Add("CADORNA");
			levels.Add("MOSCOVA");
			levels.Add("BANDENERE");
			levels.Add("BONUS");
			levels.Add("ENDLESS2");
			levels.Add("ENDLESS3");
		}
		
		return levels;
	}
	
	public static bool isBonusLevelUnlocked(){
		return bonusLevelUnlockedDifficulty()>0;
	}
	
	/// <summary>
	/// Returns the highest n from 4 down to 1 for which all seven levels have completeX-n set to 1,
	/// or 0 if none. Tiers are tested separately, so finishing all seven at difficulty 4 gives 4
	/// even if a lower tier is incomplete.
	/// </summary>
	public static int bonusLevelUnlockedDifficulty(){
		int unlockedDifficulty=0;
		if(PlayerPrefs.GetInt("completeCosenz-4") == 1
			&& PlayerPrefs.GetInt("completeCavour-4") == 1
			&& PlayerPrefs.GetInt("completeMoscova-4") == 1
			&& PlayerPrefs.GetInt("completeCairoli-4") == 1
			&& PlayerPrefs.GetInt("completeCarducci-4") == 1
			&& PlayerPrefs.GetInt("completeBandeNere-4") == 1
			&& PlayerPrefs.GetInt("completeCadorna-4") == 1){
					unlockedDifficulty=4;
		}
		else if(PlayerPrefs.GetInt("completeCosenz-3") == 1
			&& PlayerPrefs.GetInt("completeCavour-3") == 1
			&& PlayerPrefs.GetInt("completeMoscova-3") == 1
			&& PlayerPrefs.GetInt("completeCairoli-3") == 1
			&& PlayerPrefs.GetInt("completeCarducci-3") == 1
			&& PlayerPrefs.GetInt("completeBandeNere-3") == 1
			&& PlayerPrefs.GetInt("completeCadorna-3") == 1){
					unlockedDifficulty=3;
		}
		else if(PlayerPrefs.GetInt("completeCosenz-2") == 1
			&& PlayerPrefs.GetInt("completeCavour-2") == 1
			&& PlayerPrefs.GetInt("completeMoscova-2") == 1
			&& PlayerPrefs.GetInt("completeCairoli-2") == 1
			&& PlayerPrefs.GetInt("completeCarducci-2") == 1
			&& PlayerPrefs.GetInt("completeBandeNere-2") == 1
			&& PlayerPrefs.GetInt("completeCadorna-2") == 1){
					unlockedDifficulty=2;
		}
		else if(PlayerPrefs.GetInt("completeCosenz-1") == 1
			&& PlayerPrefs.GetInt("completeCavour-1") == 1
			&& PlayerPrefs.GetInt("completeMoscova-1") == 1
			&& PlayerPrefs.GetInt("completeCairoli-1") == 1
			&& PlayerPrefs.GetInt("completeCarducci-1") == 1
			&& PlayerPrefs.GetInt("completeBandeNere-1") == 1
			&& PlayerPrefs.GetInt("completeCadorna-1") == 1){
				unlockedDifficulty=1;
		}
		return unlockedDifficulty;
	}
	
	/// <summary>
	/// A shuffle bag saved under "randomLevels" in PlayerPrefs. When the bag is empty it is
	/// refilled with every level except last; one is drawn, and then last is added back to what
	/// remains. With seven levels and last CAVOUR, six are candidates, one is drawn, and five plus
	/// CAVOUR are saved. Later calls draw from the saved bag and ignore last until the bag runs
	/// out.
	/// </summary>
	public static string getRandomLevel(string last)
	{
		bool canPlayBonusLevel=GUI_Service.isBonusLevelUnlocked();
		
		ArrayList bag=new ArrayList();
			
		string[] raffled=PlayerPrefsX.GetStringArray("randomLevels");
		
		if(raffled.Length==0)
		{
			bag.Add("COSENZ");
			bag.Add("CAIROLI");
			bag.Add("CADORNA");
			bag.Add("CAVOUR");
			bag.Add("CARDUCCI");
			bag.Add("BANDENERE");
			bag.Add("MOSCOVA");
			if(canPlayBonusLevel){
				bag.Add("BONUS");
			}
			bag.Remove(last);
		}
		else
		{		
			for(int i=0;i<raffled.Length;i++)
			{
				bag.Add(raffled[i]);
			}
		}
		
		int index=UnityEngine.Random.Range(0, bag.Count);		
		
		string result=bag[index] as string;
		
		bag.Remove(result);		
		
		// Only on a refill is last put back, so the level just played cannot come up first but is
		// still drawn before the next refill.
		if(raffled.Length==0)
		{
			bag.Add(last);
		}
		
		raffled=(bag.ToArray(typeof(string)) as string[]);
			
		// Deleting the key makes raffled empty on the next call, which triggers a refill.
		if(bag.Count==0){
			PlayerPrefs.DeleteKey("randomLevels");
		}
		else
		{
			PlayerPrefsX.SetStringArray("randomLevels", raffled);
		}
		
		return result;
	}
}
