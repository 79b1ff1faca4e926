using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen out through FadeIn, then loads the scene.
/// </summary>
public class Fade : MonoBehaviour
{
	/// <summary>
	/// As long as SplashLoad gives FadeIn.FadeOut before it goes on.
	/// </summary>
	public const float FADE_SECONDS = 0.5f;

	private string scene;

	public static void FadeOut(string scene)
	{
		FadeIn.FadeOut();
		new GameObject("Fade").AddComponent<Fade>().scene = scene;
	}

	IEnumerator Start()
	{
		yield return new WaitForSeconds(FADE_SECONDS);
		Application.LoadLevel(scene);
	}
}
