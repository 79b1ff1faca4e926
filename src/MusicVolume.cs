/*
 * Scales the AudioSource volume by the saved MusicVolume (default 1) and plays only if the result
 * is audible.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicVolume : MonoBehaviour
{
	public virtual void Awake()
	{
		audio.volume = audio.volume * PlayerPrefs.GetFloat("MusicVolume", 1);
		if (audio.volume > 0)
			audio.Play();
	}
}
