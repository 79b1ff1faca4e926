/*
 * Picks a random audio source from the male or female jump or falling set for the requested sound
 * and hands it to Music_Script.Play.
 */
using System;
using UnityEngine;

public class SFXManager : MonoBehaviour {
 
    public AudioSource[] jumpAudioM;

    public AudioSource[] jumpAudioF;

    public AudioSource[] fallingM;

    public AudioSource[] fallingF;

    public void PlaySound(SFX sfx) {
        
        // Integer Random.Range excludes its upper bound, so any element can be picked; the
        // requested array must not be empty.
        var clip = SFX.JumpFemale == sfx ? jumpAudioF[UnityEngine.Random.Range(0, jumpAudioF.Length)] :
            (SFX.JumpMale == sfx ? jumpAudioM[UnityEngine.Random.Range(0, jumpAudioM.Length)] :
             (SFX.FallingFemale == sfx ? fallingF[UnityEngine.Random.Range(0, fallingF.Length)] :
              (SFX.FallingMale == sfx ? fallingM[UnityEngine.Random.Range(0, fallingM.Length)] : null)));

        Music_Script.Play(clip);
    }
}
