/*
 * Swaps the AudioSource clip to goldClip while SonicBoom.isSomeoneGold is set and restores the
 * clip captured in Awake once it clears. inGoldSound makes each swap happen only once per change.
 */
using System;
using UnityEngine;

[Serializable]
public class GoldClip : MonoBehaviour
{
	public AudioClip goldClip;
	private AudioClip normalClip;
	private float currentTime;
	private bool inGoldSound;

	public virtual void Awake()
	{
		normalClip = audio.clip;
	}

	public virtual void LateUpdate()
	{
		if (SonicBoom.isSomeoneGold && !inGoldSound)
		{
			inGoldSound = true;
			audio.clip = goldClip;
		}
		if ((SonicBoom.isSomeoneGold == false) && inGoldSound)
		{
			inGoldSound = false;
			audio.clip = normalClip;
		}
	}
}
