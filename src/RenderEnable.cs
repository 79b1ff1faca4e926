/*
 * Switches this object's renderer on once, at Start.
 */
using UnityEngine;

[System.Serializable]
public class RenderEnable : MonoBehaviour
{
	public virtual void  Start ()
	{
		renderer.enabled = true;
	}

	public virtual void  Main ()
	{
	}
}
