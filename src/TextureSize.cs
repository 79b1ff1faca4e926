using System;
using UnityEngine;

[Serializable]
public class TextureSize : MonoBehaviour
{
	/// <summary>
	/// Runs on every GUI event. Height also uses Screen.width, so the texture stays square at a
	/// quarter of the screen width.
	/// </summary>
	public virtual void OnGUI()
	{
		float pos = 0.25f;
		Vector3 position = transform.position;
		position.x = pos;
		transform.position = position;
		int width = Screen.width / 4;
		Rect inset = guiTexture.pixelInset;
		inset.width = width;
		guiTexture.pixelInset = inset;
		int heigh = Screen.width / 4;
		inset = guiTexture.pixelInset;
		inset.height = heigh;
		guiTexture.pixelInset = inset;
	}
}
