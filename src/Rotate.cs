/*
 * Spins the object about direction1, scaled by frame time. With the default up vector this is 10
 * degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour {
	public Vector3 direction1 = Vector3.up;
	
	public Rotate (){}
	
	public virtual void  Update (){
	  transform.Rotate(direction1 * Time.deltaTime*10);
	}
	
	public virtual void  Main (){}
}
