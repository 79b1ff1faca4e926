/*
 * Ten seconds after Start, the coroutine calls endLevel on the LS reference set on this component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialPush : MonoBehaviour {
	
    	
    public  LoadAndScore_mysql LS;
   	
   	
   	public virtual void Start ()
        	{ 
		StartCoroutine(go()); 
		}
 
    
    public virtual IEnumerator go() {
       // Start returns at once, and only this coroutine waits.
       yield return new WaitForSeconds(10);
     	LS.endLevel();


    }
   
   
   

    
   	public virtual void Main () {}
}
