using UnityEngine;

/// <summary>
/// The difficulty the one-button menu picks, 1 to 3; it is the saved Difficulty (0 to 3) that the
/// level reads, plus one.
/// </summary>
public static class Difficulty
{
	public static int difficulty
	{
		get { return PlayerPrefs.GetInt("Difficulty") + 1; }
		set { PlayerPrefs.SetInt("Difficulty", value - 1); }
	}
}
