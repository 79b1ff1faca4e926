using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level manager: keeps the run's distance, speed and score, ends the run when the player
/// falls (or when told to), writes the scores and statistics, and restarts the level or moves to
/// the next one.
/// </summary>
public class LoadAndScore_mysql : MonoBehaviour
{
	/// <summary>Campaign order, then endless order: the level after each one.</summary>
	static readonly string[] LEVEL_ORDER = { "COSENZ", "CAVOUR", "CAIROLI", "CADORNA", "CARDUCCI", "BANDENERE", "MOSCOVA", "BONUS" };
	static readonly string[] ENDLESS_ORDER = { "ENDLESS1", "ENDLESS2", "ENDLESS3" };

	/// <summary>An endless level is complete at this score, as its end screen shows ("/20k").</summary>
	public const int ENDLESS_TARGET = 20000;

	public CharacterController player;
	public ShowEndGameHUD endGameHUD;
	public slug track;
	/// <summary>The finish line of a campaign level; none in endless levels.</summary>
	public FadeAndLoad finish;
	/// <summary>How far below the lowest platform ahead the player counts as fallen.</summary>
	public float fallDepth = 100f;
	/// <summary>f.cs restarts the level below y -600; a fall ends the run (end screen, scores) 20 above that.</summary>
	const float RESTART_HEIGHT = -600f;

	/// <summary>False when the scene ends the level itself (the tutorial): endLevel then does nothing.</summary>
	public bool endLevelManaged = true;
	/// <summary>1 once the level is complete.</summary>
	public int isLevelComplete = 0;

	public static int punteggio
	{
		get { return Valori.punteggio; }
		set { Valori.punteggio = value; }
	}

	public static int bonus
	{
		get { return Valori.bonusPoints; }
	}

	private string level;
	private int difficulty;
	private float startZ;
	private System.DateTime runStart;
	private bool ended;
	private List<string> unlockedBefore;

	void Awake()
	{
		Valori.bonusPoints = 0;
		Valori.distanza = 0;
		Valori.maxSpeed = 0;
		punteggio = 0;
		level = Application.loadedLevelName;
		difficulty = PlayerPrefs.GetInt("Difficulty");
		unlockedBefore = GUI_Service.getUnlockedLevels(difficulty);
		if (endGameHUD) endGameHUD.enabled = false;
	}

	void Start()
	{
		startZ = player.transform.position.z;
		runStart = System.DateTime.Now;
	}

	void Update()
	{
		if (ended) return;
		Valori.distanza = (int)((player.transform.position.z + slug.lostDistance - startZ) / Valori.misura);
		Valori.maxSpeed = Mathf.Max(Valori.maxSpeed, player.velocity.z);
		punteggio = Valori.distanza + (int)(10 * bonus * bonus) + SonicBoom.gold;
		if (finish && finish.impatto == 1) isLevelComplete = 1;
		if (level.Contains("ENDLESS") && punteggio >= ENDLESS_TARGET) isLevelComplete = 1;
		if (track && (track.DistanceToLowestPlatform(player.transform.position) < -fallDepth || player.transform.position.y < RESTART_HEIGHT + 20))
			endLevel();
	}

	/// <summary>
	/// The key name of a level in the saved scores: COSENZ is "Cosenz", BONUS is "Memorie".
	/// </summary>
	public static string KeyName(string level)
	{
		switch (level)
		{
			case "BANDENERE": return "BandeNere";
			case "BONUS": return "Memorie";
			case "2PLAYER": return "-2player1";
			case "2PLAYER2": case "2PLAYER3": case "2PLAYER4": return "-2player" + level.Substring(7);
			default: return level.Substring(0, 1) + level.Substring(1).ToLower();
		}
	}

	/// <summary>
	/// Ends the run: stores the scores and statistics and shows the end-of-run screen.
	/// </summary>
	public void endLevel()
	{
		if (ended || !endLevelManaged) return;
		ended = true;
		SonicBoom.endgame = true;
		// The player stops where the run ended.
		((CharacterMotor)player.GetComponent(typeof(CharacterMotor))).enabled = false;
		string suffix = KeyName(level) + "-" + (difficulty + 1);
		if (PlayerPrefs.GetInt("score" + suffix) < punteggio) PlayerPrefs.SetInt("score" + suffix, punteggio);
		if (isLevelComplete == 1) PlayerPrefs.SetInt("complete" + suffix, 1);
		PlayerPrefs.SetInt("stat_totalDistance", PlayerPrefs.GetInt("stat_totalDistance") + Valori.distanza);
		PlayerPrefs.SetFloat("stat_topSpeed", Mathf.Max(PlayerPrefs.GetFloat("stat_topSpeed"), Valori.maxSpeed));
		PlayerPrefs.SetInt("stat_totalDots", PlayerPrefs.GetInt("stat_totalDots") + bonus);
		PlayerPrefs.SetInt("stat_bestGold", Mathf.Max(PlayerPrefs.GetInt("stat_bestGold"), SonicBoom.gold));
		PlayerPrefs.SetInt("stat_totalGold", PlayerPrefs.GetInt("stat_totalGold") + SonicBoom.gold);
		PlayerPrefs.Save();
		if (login_script.user_id_volatile > 0)
		{
			push_session pusher = (push_session)FindObjectOfType(typeof(push_session));
			StartCoroutine(postScore(login_script.user_id_volatile, punteggio, difficulty, level));
			// The run as a play session: quality 2 is the high one, skin 1 the pure one, hands 0 shown.
			if (pusher) StartCoroutine(pusher.PushSession(runStart, SystemInfo.graphicsDeviceName, SystemInfo.graphicsShaderLevel,
				PlayerPrefs.GetInt("Quality") == 2 ? 1 : 0, PlayerPrefs.GetInt("Skin") == 1 ? 1 : 0, login_script.user_id_volatile,
				PlayerPrefs.GetInt("Controls"), level, difficulty, PlayerPrefs.GetInt("Hands") == 0 ? 1 : 0, isLevelComplete,
				punteggio, Valori.maxSpeed, Valori.distanza, SonicBoom.gold, bonus, System.DateTime.Now));
		}
		if (!endGameHUD) return;
		endGameHUD.endLevel = isLevelComplete == 1;
		endGameHUD.enabled = true;
		endGameHUD.Show();
		// On the arcade cabinet the end screen takes the initials and returns by itself.
		if (FindObjectOfType(typeof(ReturnToMenu)) != null) return;
		if (endGameHUD.endLevel)
			endGameHUD.StartCoroutine(endGameHUD.ReturnToMenuTimeout());
		else
			endGameHUD.StartCoroutine(endGameHUD.ResetLevelTimeout());
	}

	/// <summary>
	/// Sends the run's score to the game's web server, signed as HSController signs it, for the
	/// rankings.
	/// </summary>
	IEnumerator postScore(int user_id, int score, int difficulty_id, string level_id)
	{
		string hash = Md5.Md5Sum(user_id + "" + score + difficulty_id + "YOUR_SECRET_KEY");
		WWW hs_post = new WWW(PlayerPrefs.GetString("GlobalUrl") + "addscore.php?user_id=" + user_id + "&score=" + score +
			"&difficulty_id=" + difficulty_id + "&level_id=" + level_id + "&hash=" + hash);
		yield return hs_post;
		if (hs_post.error != null) Debug.Log("There was an error posting the score: " + hs_post.error);
	}

	/// <summary>
	/// True when this run unlocked the level that follows this one.
	/// </summary>
	public bool IsLevelToUnlock()
	{
		string next = Next();
		return next != null && !unlockedBefore.Contains(next) && GUI_Service.getUnlockedLevels(difficulty).Contains(next);
	}

	string Next()
	{
		string[] order = level.Contains("ENDLESS") ? ENDLESS_ORDER : LEVEL_ORDER;
		int i = System.Array.IndexOf(order, level);
		return i >= 0 && i + 1 < order.Length ? order[i + 1] : null;
	}

	/// <summary>
	/// Plays the next level if it is unlocked, else this one again.
	/// </summary>
	public void NextLevel()
	{
		string next = Next();
		if (next != null && GUI_Service.getUnlockedLevels(difficulty).Contains(next))
			PlayerPrefs.SetString("CurrentLevel", next);
		resetLevel();
	}

	/// <summary>
	/// Plays CurrentLevel from its start, through LOADING.
	/// </summary>
	public void resetLevel()
	{
		Time.timeScale = 1;
		Application.LoadLevel("LOADING");
	}
}
