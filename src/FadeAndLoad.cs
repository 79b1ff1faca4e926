/*
 * Drives the colour of the pianofade material and, when something enters this trigger, records
 * level completion. In single player the trigger writes a completion flag for the current level
 * and difficulty to PlayerPrefs and sets impatto to 1. In multiplayer it hands the entering
 * transform to the multiplayer manager instead. Update reads impatto each frame to pick a fade
 * branch, sharing the three working colours with Start and OnTriggerEnter, which both reload them
 * from the inspector colours.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeAndLoad : MonoBehaviour
{
	public Renderer pianofade;
	public Color colore;
	public Color colore2;
	public Color colore3;

	public GameObject fondopunti;

	/// <summary>
	/// Per-frame Lerp fraction for the completion fade, so its speed depends on frame rate: at 0.1
	/// each frame closes a tenth of the remaining gap, about 65% after 10 frames.
	/// </summary>
	public float fade = .1f;

	/// <summary>
	/// Selects the Update branch: 0 (the default) blends toward colore, 1 moves to colore3, and 3
	/// fades to black; other values change nothing.
	/// </summary>
	public int impatto;
	public MultiplayerManager multiManager;

	private Color tempColor1;
	private Color tempColor2;
	private Color tempColor3;

	/// <summary>The working colours start from the inspector colours, so the first fade blends colore2 toward colore.</summary>
	public virtual void Start()
	{
		tempColor1 = colore;
		tempColor2 = colore2;
		tempColor3 = colore3;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Reloading here restarts the colour blend from colore rather than from wherever the
		// previous fade stopped.
		tempColor1 = colore;
		tempColor2 = colore2;
		tempColor3 = colore3;
		// A missing Multiplayer key reads as 0 and is treated as single player.
		if (PlayerPrefs.GetInt("Multiplayer", 0) == 0)
		{
			impatto = 1;
			int tempdif = PlayerPrefs.GetInt("Difficulty");
			string tempname = PlayerPrefs.GetString("CurrentLevel");
			string[] nomilivellitemp;
			//SINGLE PLAYER
			nomilivellitemp = new string[] { "COSENZ", "CAVOUR", "MOSCOVA", "CAIROLI", "BANDENERE", "CADORNA", "BONUS", "CARDUCCI" };
			if (tempdif == 0)
			{
				if (tempname == nomilivellitemp[0])
					PlayerPrefs.SetInt("completeCosenz-1", 1);
				if (tempname == nomilivellitemp[1])
					PlayerPrefs.SetInt("completeCavour-1", 1);
				if (tempname == nomilivellitemp[2])
					PlayerPrefs.SetInt("completeMoscova-1", 1);
				if (tempname == nomilivellitemp[3])
					PlayerPrefs.SetInt("completeCairoli-1", 1);
				if (tempname == nomilivellitemp[4])
					PlayerPrefs.SetInt("completeBandeNere-1", 1);
				if (tempname == nomilivellitemp[5])
					PlayerPrefs.SetInt("completeCadorna-1", 1);
				// The BONUS entry stores its flag under a Memorie key.
				if (tempname == nomilivellitemp[6])
					PlayerPrefs.SetInt("completeMemorie-1", 1);
				if (tempname == nomilivellitemp[7])
					PlayerPrefs.SetInt("completeCarducci-1", 1);
			}
			if (tempdif == 1)
			{
				if (tempname == nomilivellitemp[0])
					PlayerPrefs.SetInt("completeCosenz-2", 1);
				if (tempname == nomilivellitemp[1])
					PlayerPrefs.SetInt("completeCavour-2", 1);
				if (tempname == nomilivellitemp[2])
					PlayerPrefs.SetInt("completeMoscova-2", 1);
				if (tempname == nomilivellitemp[3])
					PlayerPrefs.SetInt("completeCairoli-2", 1);
				if (tempname == nomilivellitemp[4])
					PlayerPrefs.SetInt("completeBandeNere-2", 1);
				if (tempname == nomilivellitemp[5])
					PlayerPrefs.SetInt("completeCadorna-2", 1);
				if (tempname == nomilivellitemp[6])
					PlayerPrefs.SetInt("completeMemorie-2", 1);
				if (tempname == nomilivellitemp[7])
					PlayerPrefs.SetInt("completeCarducci-2", 1);
			}
			if (tempdif == 2)
			{
				if (tempname == nomilivellitemp[0])
					PlayerPrefs.SetInt("completeCosenz-3", 1);
				if (tempname == nomilivellitemp[1])
					PlayerPrefs.SetInt("completeCavour-3", 1);
				if (tempname == nomilivellitemp[2])
					PlayerPrefs.SetInt("completeMoscova-3", 1);
				if (tempname == nomilivellitemp[3])
					PlayerPrefs.SetInt("completeCairoli-3", 1);
				if (tempname == nomilivellitemp[4])
					PlayerPrefs.SetInt("completeBandeNere-3", 1);
				if (tempname == nomilivellitemp[5])
					PlayerPrefs.SetInt("completeCadorna-3", 1);
				if (tempname == nomilivellitemp[6])
					PlayerPrefs.SetInt("completeMemorie-3", 1);
				if (tempname == nomilivellitemp[7])
					PlayerPrefs.SetInt("completeCarducci-3", 1);
			}
			if (tempdif == 3)
			{
				if (tempname == nomilivellitemp[0])
					PlayerPrefs.SetInt("completeCosenz-4", 1);
				if (tempname == nomilivellitemp[1])
					PlayerPrefs.SetInt("completeCavour-4", 1);
				if (tempname == nomilivellitemp[2])
					PlayerPrefs.SetInt("completeMoscova-4", 1);
				if (tempname == nomilivellitemp[3])
					PlayerPrefs.SetInt("completeCairoli-4", 1);
				if (tempname == nomilivellitemp[4])
					PlayerPrefs.SetInt("completeBandeNere-4", 1);
				if (tempname == nomilivellitemp[5])
					PlayerPrefs.SetInt("completeCadorna-4", 1);
				if (tempname == nomilivellitemp[6])
					PlayerPrefs.SetInt("completeMemorie-4", 1);
				if (tempname == nomilivellitemp[7])
					PlayerPrefs.SetInt("completeCarducci-4", 1);
			}
		}
		else
		{
			//MULTI PLAYER
			StartCoroutine(multiManager.PlayerReachedTarget(other.transform));
		}
	}

	public virtual void Update()
	{
		if (impatto == 0)
		{
			fondopunti.renderer.enabled = false;
			tempColor2 = Color.Lerp(tempColor2, tempColor1, .03f);
			pianofade.material.SetColor("_Color", tempColor2);
		}
		if (impatto == 1)
		{
			fondopunti.renderer.enabled = true;
			// Keeping tempColor2 at colore3 means a later switch to state 3 would fade to black
			// starting from colore3.
			tempColor2 = tempColor3;
			tempColor1 = Color.Lerp(tempColor1, tempColor3, fade);
			pianofade.material.SetColor("_Emission", tempColor1);
			pianofade.material.SetColor("_Color", tempColor1);
		}
		if (impatto == 3)
		{
			tempColor2 = Color.Lerp(tempColor2, Color.black, .03f);
			pianofade.material.SetColor("_Emission", tempColor2);
			pianofade.material.SetColor("_Color", tempColor2);
		}
	}
}
