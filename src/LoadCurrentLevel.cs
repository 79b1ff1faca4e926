using UnityEngine;

/// <summary>
/// The LOADING scene: opens the level scene named by PlayerPrefs CurrentLevel.
/// </summary>
public class LoadCurrentLevel : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevelAsync(PlayerPrefs.GetString("CurrentLevel"));
	}
}
