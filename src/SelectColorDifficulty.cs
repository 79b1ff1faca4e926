/*
 * While Action is held, tints this material selected when thisSelection equals
 * DifficultyMenu.CurrentSelection, which runs 1 to 4, and unselected otherwise. With Action
 * released, the last colour stays.
 */
using UnityEngine;

[System.Serializable]
public class SelectColorDifficulty : MonoBehaviour {
	public Color selected;
	public Color unselected;
	public bool select = false;
	public int thisSelection = 1;
	
	public SelectColorDifficulty (){}
	
	public virtual void  Update (){
		if(Input.GetButton ("Action")){
			
		if(thisSelection == DifficultyMenu.CurrentSelection){select = true;}
		if(thisSelection != DifficultyMenu.CurrentSelection){select = false;}
		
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
