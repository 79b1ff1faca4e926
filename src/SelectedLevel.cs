/*
 * Holds the scene index that LevelMenu stores and DifficultyMenu loads. It is 0 until a level is
 * picked.
 */
using UnityEngine;

[System.Serializable]
public class SelectedLevel : MonoBehaviour {
	[System.NonSerialized]	public static	int Level;
	
	public SelectedLevel (){}
	
	static SelectedLevel (){
	   Level =0;
	}

	public virtual void  Main (){}
}
