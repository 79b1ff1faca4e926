/*
 * An empty component: Update and Main do nothing when called.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour {
	
	public Menu (){}
	
	public virtual void  Update (){}

	public virtual void  Main (){}
}
