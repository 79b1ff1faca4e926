/*
 * Once every entry in bonuses reports collected, stores pinkdaisy as 1 and disables itself. It
 * stays disabled from Start once that flag is set.
 */
using UnityEngine;

[System.Serializable]
public class PinkDaisy : MonoBehaviour
{
	public BonusScript[] bonuses;

	public virtual void  Start ()
	{
		if (PlayerPrefs.GetInt("pinkdaisy") == 1) enabled = false;
	}
	
	public virtual void  Update ()
	{
		int collected = 0;
		for (int i = 0; i < bonuses.Length; i++) 
		{
			if (bonuses[i].IsCollected()) collected++;
		}
		
		// An empty bonuses array matches on the first frame, since 0 equals 0.
		if (collected == bonuses.Length)
		{
			PlayerPrefs.SetInt("pinkdaisy",1);
			enabled = false;
		}
	}

	public virtual void  Main ()
	{
	}
}
