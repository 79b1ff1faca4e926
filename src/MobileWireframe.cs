/*
 * Swaps the main texture of the wireframe material shared through UpdateGeoForMobile among three
 * textures. Start reads that static material, so it must already be set. With cycling on, Update
 * picks a texture from the time in a repeating 40-second loop.
 */
using UnityEngine;

public class MobileWireframe : MonoBehaviour {

	public bool cycleWireframeModes;
	public Texture cleanTexture;
	public Texture blurredTexture;
	public Texture aberrationTexture;
	public Material wireframeMaterial;


	// Use this for initialization
	void Start () {
		wireframeMaterial=UpdateGeoForMobile.wireframeMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		if(cycleWireframeModes){
			// For example, at 25 or 65 seconds the aberration texture is shown, at 15 the blurred
			// one, and at 5 the clean one.
			if(Time.time % 40 > 20)
			{
				SetAberrationWireframe();
			}
			else if(Time.time % 40 > 10)
			{
				SetOrangeWireframe();
			}
			else
			{
				SetSimpleWireframe();
			}
		}
	
	}

	public void SetSimpleWireframe()
	{
		wireframeMaterial.mainTexture = cleanTexture;
	}

	public void SetOrangeWireframe()
	{
		wireframeMaterial.mainTexture = blurredTexture;
	}

	public void SetAberrationWireframe()
	{
		wireframeMaterial.mainTexture = aberrationTexture;
	}
}
