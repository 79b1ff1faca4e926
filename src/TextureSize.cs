/*
 * On each GUI pass, pins the GUITexture at x 0.25 and sizes it square to a quarter of the screen
 * width.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureSize : MonoBehaviour
{
	public virtual void OnGUI()
	{
		Vector3 position = transform.position;
		position.x = 0.25f;
		transform.position = position;
		Rect inset = guiTexture.pixelInset;
		// Integer division truncates, so a width of 1366 gives 341.
		inset.width = Screen.width / 4;
		inset.height = Screen.width / 4;
		guiTexture.pixelInset = inset;
	}
}
