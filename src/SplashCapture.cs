/*
 * In the editor only, hides the listed objects and renders the main camera at each size in
 * resolutions. Each capture is written as a PNG into Assets/SplashImages, named from the names
 * entry at the same index. The loop runs over names.Length, so resolutions needs at least that
 * many entries.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class SplashCapture : MonoBehaviour {

	private string[] names = new  string[] {
		"Default",
		"Default@2x",
		"Default-568h@2x",
		"Default-Landscape",
		"Default-Landscape@2x",
		"Default-Portrait",
		"Default-Portrait@2x"
	};
	
	private Vector2[] resolutions = new Vector2[] {
		new Vector2(320,480),
		new Vector2(640,960),
		new Vector2(640,1136),
		new Vector2(1024,768),
		new Vector2(2048,1536),
		new Vector2(768,1024),
		new Vector2(1536,2048),
	};
	
	public GameObject[] hide;
	public Camera mainCamera;
	
	private RenderTexture rTexture = null;
	
	public void Start(){
		if (Application.isEditor){
			
			for(int i = 0, len = hide.Length; i < len; i++)				
				hide[i].SetActive(false);
			
			StartCoroutine(CreateSplash());
			
		}
		
	}
	
	public IEnumerator CreateSplash(){
		float originalTimeScale = Time.timeScale;
		// Stopping time freezes the scene for every capture; the original scale is restored after
		// the loop.
		Time.timeScale = 0;
		
		string path = Directory.GetCurrentDirectory() + "/Assets/SplashImages";
		Directory.CreateDirectory(path);
		
		yield return null;
		
		for(int i = 0, len = names.Length; i < len; i++)
		{
			rTexture = new RenderTexture((int)resolutions[i].x, (int)resolutions[i].y, 24);
			mainCamera.targetTexture = rTexture;
			mainCamera.aspect = resolutions[i].x/resolutions[i].y;
			
			// Waiting a frame lets the camera render into the new target before its pixels are
			// read.
			yield return null;
			
			// ReadPixels copies from the active render texture into tex.
			RenderTexture.active = rTexture;
			Texture2D tex = new Texture2D((int)resolutions[i].x, (int)resolutions[i].y);
			tex.ReadPixels(new Rect(0, 0, rTexture.width, rTexture.height), 0, 0);
			tex.Apply();
			
			byte[] bytes = tex.EncodeToPNG();
			string fullpath = string.Format("{0}/" + names[i] + ".png", path);
			File.WriteAllBytes(fullpath, bytes);
			RenderTexture.active = null;
			mainCamera.targetTexture = null;
			Destroy(rTexture);
			Destroy(tex);
			
			yield return null;
			
		}
		
		Time.timeScale = originalTimeScale;
		
		mainCamera.ResetAspect();
		mainCamera.targetTexture = null;
		
	}
	

}
