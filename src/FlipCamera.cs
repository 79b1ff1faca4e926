/*
 * Mirrors the camera's image vertically by negating Y in its projection, and reverses backface
 * culling while it renders because the flip inverts triangle winding.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Camera))]
public class FlipCamera : MonoBehaviour
{
	public FlipCamera()
	{
	}

	public virtual void OnPreCull()
	{
		// Resetting first keeps the flip from stacking on the previous frame's flipped matrix.
		camera.ResetWorldToCameraMatrix();
		camera.ResetProjectionMatrix();
		camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(new Vector3(1, -1, 1));
	}

	public virtual void OnPreRender()
	{
	    GL.SetRevertBackfacing(true);
	}

	public virtual void OnPostRender()
	{
	    GL.SetRevertBackfacing(false);
	}
}
