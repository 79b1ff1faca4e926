/*
 * An empty component: Update and Main have no body.
 */
using UnityEngine;

[System.Serializable]
public class QuitToMenu : MonoBehaviour
{
	public virtual void  Update ()
	{
	}

	public virtual void  Main ()
	{
	}
}
