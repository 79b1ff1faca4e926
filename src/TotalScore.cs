/*
 * Holds static score counters; Awake keeps this object alive across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class TotalScore : MonoBehaviour {

	[System.NonSerialized]
	public static int score;
	[System.NonSerialized]
	public static int partitone = 0;
	
	
public void Awake () {
		DontDestroyOnLoad(this.transform.gameObject);
	}

	
}
