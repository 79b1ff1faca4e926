/*
 * Works out which of ten trophies the player has earned from values saved in PlayerPrefs, and
 * draws them on two pages in a grid two columns wide. Start runs once and turns each saved stat or
 * score into an earned flag. It then fixes one texture per trophy in currAchTextures: the trophy's
 * own image if earned, otherwise the shared empty image. OnGUI only reads that array and
 * currentPage. So a trophy earned while this component is alive shows up only after Start runs
 * again. The page arrows change currentPage through the delegates set in Start.
 */
using UnityEngine;

public class GUI_Achievements : GUI_MenuBase
{
	private const int BTN_NUM = 0;

	private const int ACH_UNSPOKEN_RUNNER = 0;

	private const int ACH_GOLDEN_GUN = 1;

	private const int ACH_LIGHTSPEED = 2;

	private const int ACH_KILLER_RUN = 3;

	private const int ACH_LAST_STATION = 4;

	private const int ACH_SILENT_SAGE = 5;

	private const int ACH_GOLDEN_SAGE = 6;

	private const int ACH_THE_FARMER = 7;

	private const int ACH_RANDOM_MIND = 8;

	private const int ACH_LOVEPILLS = 9;

	private const int ACH_NUM = 10;

	public GUISkin guiSkin;

	public Texture mouseOverTexture;

	public Texture hintTexture;

	public Texture2D achievEmpty;

	/// <summary>
	/// Indexed by the ACH_ constants, so it needs at least ACH_NUM entries or Start throws while
	/// filling currAchTextures.
	/// </summary>
	public Texture2D[] achTextures;

	/// <summary>
	/// Built once in Start, one entry per trophy, and read on every OnGUI pass.
	/// </summary>
	public Texture2D[] currAchTextures;

	private void Start()
	{
		// PlayerPrefs returns 0 for a key that was never saved, so a missing stat or score never
		// earns a trophy.
		bool[] achieved = new bool[ACH_NUM];
		if (PlayerPrefs.GetInt("stat_totalDistance") >= 1000000)
		{
			achieved[ACH_UNSPOKEN_RUNNER] = true;
		}
		if (PlayerPrefs.GetInt("stat_bestGold") >= 3000)
		{
			achieved[ACH_GOLDEN_GUN] = true;
		}
		if (PlayerPrefs.GetFloat("stat_topSpeed") >= 100f)
		{
			achieved[ACH_LIGHTSPEED] = true;
		}
		// Any one of the four score*-2 keys at 10000 or more is enough; the silent sage trophy
		// needs all four.
		if (PlayerPrefs.GetInt("scoreCosenz-2") >= 10000 || PlayerPrefs.GetInt("scoreCavour-2") >= 10000 || PlayerPrefs.GetInt("scoreCairoli-2") >= 10000 || PlayerPrefs.GetInt("scoreCadorna-2") >= 10000)
		{
			achieved[ACH_KILLER_RUN] = true;
		}
		// Twelve flags must all equal 1: the four names, each at levels 1, 2 and 3.
		if (PlayerPrefs.GetInt("completeCosenz-1") == 1 && PlayerPrefs.GetInt("completeCavour-1") == 1 && PlayerPrefs.GetInt("completeCairoli-1") == 1 && PlayerPrefs.GetInt("completeCadorna-1") == 1 && PlayerPrefs.GetInt("completeCosenz-2") == 1 && PlayerPrefs.GetInt("completeCavour-2") == 1 && PlayerPrefs.GetInt("completeCairoli-2") == 1 && PlayerPrefs.GetInt("completeCadorna-2") == 1 && PlayerPrefs.GetInt("completeCosenz-3") == 1 && PlayerPrefs.GetInt("completeCavour-3") == 1 && PlayerPrefs.GetInt("completeCairoli-3") == 1 && PlayerPrefs.GetInt("completeCadorna-3") == 1)
		{
			achieved[ACH_LAST_STATION] = true;
		}
		if (PlayerPrefs.GetInt("scoreCosenz-2") >= 10000 && PlayerPrefs.GetInt("scoreCavour-2") >= 10000 && PlayerPrefs.GetInt("scoreCairoli-2") >= 10000 && PlayerPrefs.GetInt("scoreCadorna-2") >= 10000)
		{
			achieved[ACH_SILENT_SAGE] = true;
		}
		if (PlayerPrefs.GetInt("scoreCosenz-3") >= 10000 && PlayerPrefs.GetInt("scoreCavour-3") >= 10000 && PlayerPrefs.GetInt("scoreCairoli-3") >= 10000 && PlayerPrefs.GetInt("scoreCadorna-3") >= 10000)
		{
			achieved[ACH_GOLDEN_SAGE] = true;
		}
		// The flag must be exactly 1; any other saved value leaves the farmer trophy unearned.
		if (PlayerPrefs.GetInt("nature") == 1)
		{
			achieved[ACH_THE_FARMER] = true;
		}
		// Unlike the sage trophies, one endless score of 25000 or more at any of the three levels
		// is enough.
		if (PlayerPrefs.GetInt("scoreEndless1-1") >= 25000 || PlayerPrefs.GetInt("scoreEndless1-2") >= 25000 || PlayerPrefs.GetInt("scoreEndless1-3") >= 25000)
		{
			achieved[ACH_RANDOM_MIND] = true;
		}
		// Strictly greater than 999, so 1000 collected dots is the first count that earns it.
		if (PlayerPrefs.GetInt("stat_totalDots") > 999)
		{
			achieved[ACH_LOVEPILLS] = true;
		}
		// Leaving this screen returns to the records menu.
		backAction = delegate
		{
			MenuManager.SetMenu(MenuManager.Menu.RECORDS);
		};
		currentPage = 0;
		// Six trophies fit on page 0 and four on page 1, so two pages hold all ten.
		PAGE_NUM = 2;
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new System.Action[BTN_NUM];
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		for (int i = 0; i < BTN_NUM; i++)
		{
			selectTextureWidht[i] = 0f;
		}
		currAchTextures = new Texture2D[ACH_NUM];
		// The choice is made once here, so OnGUI draws currAchTextures without testing the earned
		// flags again.
		for (int j = 0; j < ACH_NUM; j++)
		{
			if (achieved[j])
			{
				currAchTextures[j] = achTextures[j];
			}
			else
			{
				currAchTextures[j] = achievEmpty;
			}
		}
		// Steps back only from page 1 and plays the menu sound through Music_Script before the
		// page changes.
		prevPageAction = delegate
		{
			if (currentPage > 0)
			{
				Music_Script.Play(audio);
				currentPage--;
				if (currentPage < 0)
				{
					currentPage = PAGE_NUM - 1;
				}
			}
		};
		// Steps forward only from page 0, so with PAGE_NUM at 2 the pager never goes past page 1.
		nextPageAction = delegate
		{
			if (currentPage < 1)
			{
				Music_Script.Play(audio);
				currentPage++;
				if (currentPage == PAGE_NUM)
				{
					currentPage = 0;
				}
			}
		};
	}

	private void OnGUI()
	{
		GUI.skin = guiSkin;
		menuRect = GUI_Service.getMenuRect(7);
		GUILayout.BeginArea(menuRect);
		GUILayout.BeginHorizontal();
		// Shows the page as one-based, so page 0 reads as 1/2.
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.PAGE) + " " + (currentPage + 1) + "/" + PAGE_NUM, "newscore");
		Rect lastRect = GUILayoutUtility.GetLastRect();
		// The arrow buttons are laid over the page label rather than placed in the layout. For a
		// label 600 wide, each arrow is 600/2 - 70 = 230 wide. The left one starts at the label's
		// x, and the right one starts 230 + 140 = 370 further on, so it ends at the label's right
		// edge.
		lastRect.width = lastRect.width / 2f - 70f;
		// The && skips GUI.Button on the first page, so the "<" arrow is neither drawn nor
		// clickable there.
		if (currentPage > 0 && GUI.Button(lastRect, "<", "button_overlay"))
		{
			prevPageAction();
		}
		lastRect.x += lastRect.width + 140f;
		if (currentPage < PAGE_NUM - 1 && GUI.Button(lastRect, ">", "button_overlay"))
		{
			nextPageAction();
		}
		GUILayout.EndHorizontal();
		if (currentPage == 0)
		{
			GUILayout.BeginHorizontal();
			// Each cell is capped at half the menu width, which keeps two trophies per row.
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_UNSPOKENRUNNER), currAchTextures[ACH_UNSPOKEN_RUNNER]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_GOLDENGUN), currAchTextures[ACH_GOLDEN_GUN]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_LIGHTSPEED), currAchTextures[ACH_LIGHTSPEED]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_KILLERRUN), currAchTextures[ACH_KILLER_RUN]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_LASTSTATION), currAchTextures[ACH_LAST_STATION]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_SILENTSAGE), currAchTextures[ACH_SILENT_SAGE]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.EndHorizontal();
		}
		else
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_GOLDENSAGE), currAchTextures[ACH_GOLDEN_SAGE]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_THEFARMER), currAchTextures[ACH_THE_FARMER]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_RANDOMMIND), currAchTextures[ACH_RANDOM_MIND]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_LOVEPILLS), currAchTextures[ACH_LOVEPILLS]), "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			// Page 1 has only four trophies, so two empty cells fill a third row and keep the page
			// as tall as page 0.
			GUILayout.Label(string.Empty, "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.Label(string.Empty, "trophynames", GUILayout.MaxWidth(menuRect.width / 2f));
			GUILayout.EndHorizontal();
		}
		GUILayout.Space(GUI.skin.button.fixedHeight + GUI.skin.button.margin.top);
		addHint(false, true);
		GUILayout.Space(GUI.skin.button.fixedHeight);
		GUILayout.EndArea();
	}
}
