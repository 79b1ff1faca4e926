/*
 * Shows TotalScore.score as a whole number every frame. Four seconds after Start it begins
 * blending the pianofade _TintColor from colore2 toward colore by fade each frame, and three
 * seconds later it loads scene 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FinalScoreText : MonoBehaviour
{
	public TextMesh finalscore;
	public GameObject pianofade;
	public Color colore = Color.white;
	public Color colore2 = Color.white;
	public float fade = .1f;
	private int dofade;

	public virtual void Start()
	{
		StartCoroutine(reload());
	}

	public virtual void Update()
	{
		finalscore.text = TotalScore.score.ToString("0");
		if (dofade == 1)
		{
			colore2 = Color.Lerp(colore2, colore, fade);
			pianofade.renderer.material.SetColor("_TintColor", colore2);
		}
	}

	public virtual IEnumerator reload()
	{
		yield return new WaitForSeconds(4);
		dofade = 1;
		yield return new WaitForSeconds(3);
		Application.LoadLevel(0);
	}
}
