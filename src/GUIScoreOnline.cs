using UnityEngine;
using System.Collections;

/// <summary>
/// The online rankings: fetches a page of ten entries for a level, difficulty and time frame from
/// the game's web server and keeps them as the text columns the rankings menu draws.
/// </summary>
public class GUIScoreOnline : MonoBehaviour
{
	/// <summary>The rankings menu's levels, in its order, then the other levels the mobile rankings list.</summary>
	public static readonly string[] LEVELS = { "COSENZ", "CAVOUR", "CAIROLI", "CADORNA", "ENDLESS1", "ENDLESS2", "ENDLESS3", "BONUS", "CARDUCCI", "BANDENERE", "MOSCOVA" };
	/// <summary>The rankings menu's time frames, in its order, then the mobile rankings' other types.</summary>
	public static readonly string[] RANK_TYPES = { "all", "month", "week", "today", "overall", "friends" };
	public const int PAGE_SIZE = 10;

	private static GUIScoreOnline instance;
	public static GUIScoreOnline Instance { get { return instance; } }

	public int page = 0;
	public string error = string.Empty;
	public int leaderboardEntryCount = 0;
	public string results = string.Empty;
	public string results_pos = string.Empty;
	public string results_name = string.Empty;
	public string results_score = string.Empty;

	private string leaderboardUrl = "leaderboard.php?";
	private int level;
	private int difficulty;
	private int rankType;

	void Awake()
	{
		instance = this;
	}

	public void SetLevel(int index) { level = index; page = 0; }
	public void SetDifficulty(int index) { difficulty = index; page = 0; }
	public void SetRankType(int index) { rankType = index; page = 0; }

	/// <summary>True when there was a page before this one.</summary>
	public bool PrevPage()
	{
		if (page == 0) return false;
		page--;
		GetLeaderboard();
		return true;
	}

	/// <summary>True when there is a page after this one.</summary>
	public bool NextPage()
	{
		if ((page + 1) * PAGE_SIZE >= leaderboardEntryCount) return false;
		page++;
		GetLeaderboard();
		return true;
	}

	public void GetLeaderboard()
	{
		StartCoroutine(fetch());
	}

	IEnumerator fetch()
	{
		string my_url = PlayerPrefs.GetString("GlobalUrl") + leaderboardUrl + "level=" + LEVELS[level] +
			"&difficulty=" + difficulty + "&type=" + RANK_TYPES[rankType] + "&page=" + page;
		WWW hs_get = new WWW(my_url);
		yield return hs_get;
		results_pos = results_name = results_score = string.Empty;
		if (hs_get.error != null)
		{
			error = hs_get.error;
			results = GUI_Service.getString(GUI_Service.StringEnum.UNABLE_TO_CONNECT);
			yield break;
		}
		error = string.Empty;
		string[] lines = hs_get.text.Split('\n');
		leaderboardEntryCount = int.Parse(lines[0]);
		for (int i = 1; i < lines.Length; i++)
		{
			string[] entry = lines[i].Split('\t');
			results_pos += entry[0] + "\n";
			results_name += entry[1] + "\n";
			results_score += entry[2] + "\n";
		}
		results = leaderboardEntryCount == 0 ? GUI_Service.getString(GUI_Service.StringEnum.NO_RANK) : string.Empty;
	}
}
