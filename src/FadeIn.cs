/*
 * Draws fadeTexture over the whole screen with an alpha held in static fields, so every instance
 * shares one fade. StartFadeIn and FadeOut reset the alpha and direction, Update steps the alpha
 * and OnGUI draws it.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeIn : MonoBehaviour
{
	public Texture2D fadeTexture;
	public float fadeSpeed = 0.3f;
	public bool fadeIn = true;
	private int drawDepth = -1000;

	[NonSerialized]
	private static float alpha = 1;
	[NonSerialized]
	private static int fadeDir = -1; // Only Fab At start to no get some black frame

	public virtual void Awake()
	{
		if (fadeIn)
		{
			StartFadeIn();
		}
		else
		{
			alpha = 0;
			fadeDir = -1;
		}
	}

	public virtual void Update()
	{
		// fade in 
		alpha += fadeDir * fadeSpeed * Mathf.Min(Time.deltaTime, 0.016f);
		alpha = Mathf.Clamp01(alpha);
	}

	public virtual void OnGUI()
	{
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}

	public static void StartFadeIn()
	{
		alpha = 1;
		fadeDir = -1;
	}

	public static void FadeOut()
	{
		alpha = 0;
		fadeDir = 1;
	}
}
