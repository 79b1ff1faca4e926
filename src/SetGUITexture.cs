/*
 * Holds per-device textures and a vertical-centering flag for a required GUITexture.
 */
using UnityEngine;
 
//http://wiki.unity3d.com/index.php/Set_GUITexture_For_Hi_Res_Devices

[RequireComponent (typeof (GUITexture))]
public class SetGUITexture :MonoBehaviour
{
	public Texture iphoneTexture;
	public Texture ipadRetinaTexture;
 
	public bool verticalCenter;
}
