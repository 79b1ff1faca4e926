/*
 * Plays animationFile once when the player comes within triggerDistance along z. The played flag
 * stops it from firing again.
 */
using UnityEngine;

[System.Serializable]
public class visibilityAnimationTrigger : MonoBehaviour {
    public AnimationClip animationFile;
    private string animationName;
    
    public Transform player;
    public int triggerDistance;
    
    private bool played; 
    
    public visibilityAnimationTrigger (){}
    
    public virtual void  Start (){
        animationName = animationFile.name;    
    }
    
    public virtual void  Update (){
        // The distance is signed. Once the player passes the object it turns negative and still
        // counts as in range; for example, an object at z 100 and a player at 120 give -20.
        float distance = transform.position.z - player.position.z;
        
        if(distance < triggerDistance && !played){
            animation[animationName].wrapMode = WrapMode.Once;
            animation.Play(animationName);
            played = true;
        }
    }

    public virtual void  Main (){}
}
