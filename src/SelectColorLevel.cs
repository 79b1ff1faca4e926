/*
 * While Action is held, each frame recolors this object's material, using selected only when
 * thisSelection equals the option LevelMenu is cycling through, so the highlight moves once a
 * second.
 */
using UnityEngine;

/// <summary>
/// Same coloring as SelectColor, but it follows the LevelMenu selection.
/// </summary>
[System.Serializable]
public class SelectColorLevel : MonoBehaviour {
	public Color selected;
	public Color unselected;
	public bool select = false;
	public int thisSelection = 1;
	
	public SelectColorLevel (){}
	
	public virtual void  Update (){
		if(Input.GetButton ("Action")){
			
		// A selection of 0, set after a confirm, matches no option, so every option shows
		// unselected.
		if(thisSelection == LevelMenu.CurrentSelection){select = true;}
		if(thisSelection != LevelMenu.CurrentSelection){select = false;}
		
		if(select == false){
			renderer.material.color= unselected;
		}
		if(select){
			renderer.material.color= selected;
		} 
		}
	}

	public virtual void  Main (){}
}
