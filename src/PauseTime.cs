/*
 * Owns the global paused flag and the game's time scale. Start maps the stored Difficulty of 0 to
 * 3 onto scales of 0.8, 1, 1.2 and 1.4; any other value keeps 1. Each Update collects a pause
 * request from the pause input (only when canPause is true) or from TogglePause. A request then
 * either pauses the game, setting the time scale to 0, showing the menu and fading volume toward
 * 0.1, or unpauses it and fades the volume back to 1.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseTime : MonoBehaviour
{
	[System.NonSerialized]
	public static bool paused;
	private float diffTime=1f;
	public ShowPauseMenu menuScript;
	
	[System.NonSerialized]
	public static bool canPause=true;
	
	[System.NonSerialized]
	private static bool pausePressed;
	
	public AudioSource pauseSound;
	public AudioSource resumeSound;
	
	public virtual void  Start ()
	{
		paused=false;

		int diff = PlayerPrefs.GetInt("Difficulty");
		if (diff == 0) diffTime = .8f;
		else if (diff == 1) diffTime = 1;
		else if (diff == 2) diffTime = 1.2f;
		else if (diff == 3) diffTime = 1.4f;

		Time.timeScale = diffTime;
	}
	
	public virtual void  Update ()
	{
		UpdatePause();
	}
	
	public static void  TogglePause ()
	{
		pausePressed = true;
	}
	
	public virtual void  UpdatePause ()
	{
		if (canPause)
		{
			if (InputManager.IsPauseDown())
				pausePressed = true;
		}
		
		if (pausePressed&& ! paused)
		{
			pausePressed = false;
			paused = true;
			StartCoroutine(PauseSound());
			Time.timeScale = 0;
			if (menuScript.enabled == false)
			{
				menuScript.enabled = true;
			}
			Everyplay.PauseRecording();
		}
		
		// pausePressed is cleared above when pausing, so the same request cannot also unpause in
		// that frame.
		if (pausePressed && paused)
			Unpause();
		// While running, this re-applies the difficulty scale every frame.
		if (!pausePressed && !paused)
			Time.timeScale = diffTime;
		pausePressed = false;
	}
	
	public virtual IEnumerator  PauseSound ()
	{
		// Each frame closes 10% of the gap, for example 1, then 0.91, then 0.829. The fade stops
		// near the target, when paused flips, or when audio is muted.
		while (AudioListener.volume > 0.11f && paused)
		{
			if (Music_Script.IsMute()) yield break;
			AudioListener.volume = Mathf.Lerp(AudioListener.volume, 0.1f, 0.1f);
			yield return null;
		}
	}
	
	public virtual IEnumerator  UnpauseSound ()
	{
		while (AudioListener.volume < 0.99f && !paused)
		{
			if (Music_Script.IsMute()) yield break;
			AudioListener.volume = Mathf.Lerp(AudioListener.volume, 1.0f, 0.1f);
			yield return null;
		}
	}
	
	public virtual void  Unpause ()
	{
		paused = false;
		Time.timeScale = diffTime;
		StartCoroutine(UnpauseSound());
		menuScript.enabled = false;
		Everyplay.ResumeRecording();
	}
	
	public virtual void  Main ()
	{
	}
}
