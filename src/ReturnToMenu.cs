/*
 * Keeps one persistent component that sends the game back to the menu scene after a spell with no
 * key or button input, and that replays a high-score table inside the menu. Awake keeps only the
 * first instance alive across scenes, then loads or seeds the rankings and calls Return. Each
 * Update compares real time against lastInput to show a countdown and to trigger Fade.FadeOut. In
 * the menu, the timer t starts the ShowRankings coroutine, which types the table in line by line
 * and then erases it character by character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random=UnityEngine.Random;

using UnityEngine.UI;

public class ReturnToMenu : MonoBehaviour
{
	[HideInInspector]
	public static string staticMenuName = "";

	public string menuSceneName="FANTASTIC_ATTRACT";
	
	public float timeToWait = 20.0f;
	public float countdownTime = 5.0f;
	
	public string returnMessage = "RETURNING TO MENU IN";
	public Text returnText;
	
	public Text initialsText;
	public Text scoresText;
	public Text rankInitText;
	public GameObject logo;
	public GameObject copy;
	
	private float lastInput;
	
	public string[] FANamesListArray;
	public int[] FAScoresListArray;
	
	
	/// <summary>
	/// Seconds since the ranking table last started. Starting at 25 means the first menu frame that
	/// adds any time pushes it past the threshold, so the table shows at once.
	/// </summary>
	public float t=25.0f;
	
	//Awake function from Unity's MonoBehavior
	void Awake ()
	{
		// Counts every loaded instance of this component; a second copy destroys its own object,
		// so only the first keeps timing across scenes.
		if (FindObjectsOfType (GetType ()).Length>1) 
		{
			Destroy (gameObject);
		} 
		else
		{
			//makes sure this object persists over all levels, so the inactivty timer functions from any scene
			DontDestroyOnLoad (this);
			lastInput = Time.realtimeSinceStartup;
			
			// Copied to a static so Return can use the name from any instance.
			staticMenuName = menuSceneName;
		}
		
		UpdateRankings();
		// On startup outside the menu scene, this fades to the menu right away.
		Return();
	}
	
	public void UpdateRankings()
	{
		// Names and scores are stored as two parallel PlayerPrefsX arrays under the keys FANames
		// and FAScores.
		FANamesListArray = PlayerPrefsX.GetStringArray("FANames");
		FAScoresListArray = PlayerPrefsX.GetIntArray("FAScores");
		
        //set the default rankings (most of the time this is the only time you'll need to do this)
        if (FANamesListArray.Length==0)
        {
            ArrayList defaultNames = new ArrayList();
            ArrayList defaultScores = new ArrayList();
            defaultNames.Add("A A A"); defaultScores.Add(10000);
            defaultNames.Add("B B B"); defaultScores.Add(9000);
            defaultNames.Add("C C C"); defaultScores.Add(8000);
            defaultNames.Add("D D D"); defaultScores.Add(7000);
            defaultNames.Add("E E E"); defaultScores.Add(6000);
            defaultNames.Add("F F F"); defaultScores.Add(5000);
            defaultNames.Add("G G G"); defaultScores.Add(4000);
            defaultNames.Add("H H H"); defaultScores.Add(3000);
            defaultNames.Add("I I I"); defaultScores.Add(2000);
            defaultNames.Add("J J J"); defaultScores.Add(1000);
            
            //save array to PlayerPrefs using PlayerPrefsX
            FANamesListArray = defaultNames.ToArray(typeof(string)) as string[];
            FAScoresListArray = defaultScores.ToArray(typeof(int)) as int[];
            PlayerPrefsX.SetStringArray ("FANames", FANamesListArray);
            PlayerPrefsX.SetIntArray("FAScores", FAScoresListArray);
        }
	}
	
	public IEnumerator ShowRankings()
	{
		//show UI
		scoresText.gameObject.SetActive(true);
		scoresText.text="";
		
		rankInitText.gameObject.SetActive(true);
		rankInitText.text="";
		
		//get rankings
		for (int i = 0; i < FANamesListArray.Length; i += 1)
		{
			// Names go to scoresText and scores go to rankInitText, one line every 0.3 seconds,
			// both read fresh from PlayerPrefsX at index i.
			scoresText.text+="\n"+PlayerPrefsX.GetStringArray("FANames")[i];
			rankInitText.text+="\n"+PlayerPrefsX.GetIntArray("FAScores")[i];
			
			yield return new WaitForSeconds(0.3f);
		}
		
		yield return new WaitForSeconds(8);
		
		//CLEAR OUT TEXT
		while(scoresText.text.Length>0 && rankInitText.text.Length>0)
		{
			scoresText.text=scoresText.text.Substring(0, scoresText.text.Length-1);
			rankInitText.text=rankInitText.text.Substring(0, rankInitText.text.Length-1);
			yield return new WaitForSeconds(0.01f);
		}
		
		while(scoresText.text.Length>0)
		{
			scoresText.text=scoresText.text.Substring(0, scoresText.text.Length-1);
			yield return new WaitForSeconds(0.01f);
		}
		
		while(rankInitText.text.Length>0)
		{
			rankInitText.text=rankInitText.text.Substring(0, rankInitText.text.Length-1);
			yield return new WaitForSeconds(0.01f);
		}
		
		scoresText.gameObject.SetActive(false);
		rankInitText.gameObject.SetActive(false);
	}
	
	
	//Update function from Unity's MonoBehavior
	void Update ()
	{
		string level = Application.loadedLevelName;
		
		if ((level != menuSceneName)&&(level!="LOADING"))
		{
			// Measured in real time, so Time.timeScale does not affect it; it is taken before a
			// key press resets lastInput in this frame.
			float timeElapsed = Time.realtimeSinceStartup - lastInput;
			//if there is any key or button pressed, reset lastInput
			if (Input.anyKey)
			{
				lastInput = Time.realtimeSinceStartup;
			}
			//if there is no keys pressed until timeToWait from lastInput
			else if (timeElapsed > timeToWait)
			{
				Fade.FadeOut(menuSceneName);
				// Resetting lastInput once the fade starts keeps the timeout from firing again on
				// the next frames.
				lastInput = Time.realtimeSinceStartup;
			}
			
			//count down timer to show text
			if (timeElapsed>timeToWait-countdownTime)
			{
				returnText.gameObject.SetActive(true);
				returnText.text = returnMessage+" "+Mathf.CeilToInt(timeToWait - timeElapsed);
			}
			else
			{
				returnText.gameObject.SetActive(false);
			}
		}
		else
		{
			// In the menu or LOADING scene the idle clock is held at now, so it starts fresh when
			// the player leaves them.
			lastInput = Time.realtimeSinceStartup;
			returnText.gameObject.SetActive(false);
		}
		
		if(level==menuSceneName)
		{
			t+=Time.deltaTime;
			// Refreshes and replays the ranking table about every 25 seconds of scene time.
			if(t>25)
			{
				UpdateRankings();
				StartCoroutine(ShowRankings());
				t=0;
			}
			
			// A missing FAMenuShow key reads as 0, which hides the logo, copy and ranking texts
			// every frame, even while ShowRankings is still running.
			if(PlayerPrefs.GetInt("FAMenuShow", 0)<1)
			{
				logo.SetActive(false);
				copy.SetActive(false);
				
				rankInitText.gameObject.SetActive(false);
				scoresText.gameObject.SetActive(false);
			}
			else
			{
				logo.SetActive(true);
				copy.SetActive(true);
			}
			
			initialsText.gameObject.SetActive(false);
			returnText.gameObject.SetActive(false);
		}
		else
		{
			logo.SetActive(false);
			copy.SetActive(false);
			
			rankInitText.gameObject.SetActive(false);
			scoresText.gameObject.SetActive(false);
		}
	}
	
	//Return from whichever level to the menu scene
	public void Return ()
	{
		if (Application.loadedLevelName != staticMenuName)
		{
			Fade.FadeOut(staticMenuName);
			// Primes the ranking timer so the table shows as soon as the menu scene runs Update.
			t=25;
		}
	}
}
