/*
 * Loads scene index 1 after LoadInSeconds (3 by default). The two coroutines start together, and
 * play only waits wait seconds, so it does not delay the load.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayLogoAndLoad : MonoBehaviour
{
	public float wait;
	public float LoadInSeconds;
	
	public PlayLogoAndLoad ()
	{
		wait = 1;
		LoadInSeconds = 3;
	}

	public virtual void  Start ()
	{
		StartCoroutine(play());
		StartCoroutine(load());
	}
	
	public virtual IEnumerator  play ()
	{
		yield return new WaitForSeconds(wait);
	}
	
	public virtual IEnumerator  load ()
	{
		yield return new WaitForSeconds(LoadInSeconds);
		Application.LoadLevel(1);
	}
	public virtual void  Main ()
	{
	}
}
