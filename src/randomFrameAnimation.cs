/*
 * Starts the animationFile clip at a random time within its length and sets looping, so copies of
 * one object play out of step.
 */
using UnityEngine;

[System.Serializable]
public class randomFrameAnimation : MonoBehaviour {
    public AnimationClip animationFile;
    private string animationName;
    
    public randomFrameAnimation (){}
    
    public virtual void  Start (){
        animationName = animationFile.name;    
        animation[animationName].time = Random.Range(0, animation[animationName].length);
        animation.wrapMode = WrapMode.Loop;
    }
    
    public virtual void  Update (){}

    public virtual void  Main (){}
}
