/*
 * Switches this object's renderer on when it starts, whatever its saved state.
 */
using UnityEngine;

[System.Serializable]
public class RenderOn : MonoBehaviour {

	public RenderOn (){}

	public virtual void  Start (){
	  transform.renderer.enabled = true;
	}
	public virtual void  Main (){}
}
