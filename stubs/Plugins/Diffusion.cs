// Stand-in for the iOS share plugin Diffusion: a share is printed, nothing is posted.
using UnityEngine;

public class Diffusion : MonoBehaviour
{
    public void Share(string text, string imagePath) => Debug.Log("[share] " + text + " " + imagePath);
}
