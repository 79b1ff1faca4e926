/*
 * Quits the application on any frame while Escape is held.
 */
using UnityEngine;

[System.Serializable]
public class Quit : MonoBehaviour
{
	public virtual void  Update ()
	{
		if (Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}

	public virtual void  Main ()
	{
	}
}
