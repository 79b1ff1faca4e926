/*
 * Starts the wallAnimated clip at a random time within its length with ping-pong wrapping, so
 * copies move out of step.
 */
using UnityEngine;

[System.Serializable]
public class wallanimated_random : MonoBehaviour {
	
	public wallanimated_random (){}
	
	public virtual void  Start (){
		animation["wallAnimated"].time = Random.Range(0, animation["wallAnimated"].length);
		animation.wrapMode= WrapMode.PingPong;
	}
	
	public virtual void  Update (){}

	public virtual void  Main (){}
}
