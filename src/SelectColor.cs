/*
 * While Action is held, tints this material selected when thisSelection equals
 * PlayMenu.CurrentSelection and unselected otherwise. With Action released, the last colour stays.
 */
using UnityEngine;

[System.Serializable]
public class SelectColor : MonoBehaviour {
	public Color selected;
	public Color unselected;
	public bool select = false;
	public int thisSelection = 1;
	
	public SelectColor (){}
	
	public virtual void  Update (){
		if(Input.GetButton ("Action")){
			
		if(thisSelection == PlayMenu.CurrentSelection){select = true;}
		if(thisSelection != PlayMenu.CurrentSelection){select = false;}
		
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
