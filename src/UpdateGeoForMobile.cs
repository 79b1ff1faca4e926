/*
 * At start, this gives every mesh on layer 24 one shared copy of the edge material. Each of those
 * meshes is also rebuilt so that every triangle has its own three vertices with fixed corner UVs.
 * The copy sits in a static field that MobileWireframe reads. Update can log a smoothed frame
 * rate.
 */
using UnityEngine;

public class UpdateGeoForMobile : MonoBehaviour {

	public static Material wireframeMaterial;

	//FPS
	private int framecount = 0;	
	private float avg_fps;
	public bool bShowFPS = true;
	
	// Use this for initialization
	void Start () {
		UpdateAllGeo();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (bShowFPS)
		{
			//take framerate
			framecount++;
			// Each frame moves the average 30% toward that frame's rate; for example, an average
			// of 50 and an instant rate of 60 gives 53.
			avg_fps = Mathf.Lerp(avg_fps, 1f/Time.deltaTime, 0.3f);
			
			// The log is written on every sixteenth frame.
			if (framecount > 15) {		
				Debug.Log("FPS: " + avg_fps);
				framecount = 0;		
			}
				
		}
	
	}
	
	public static void UpdateAllGeo()
	{
		wireframeMaterial = (Material)Instantiate(Resources.Load("RenderTextureEdges", typeof(Material)));
		
		//go through all geometry in scene
		MeshFilter[] allMeshes = FindObjectsOfType(typeof(MeshFilter)) as MeshFilter[];
		foreach ( MeshFilter meshfilter in allMeshes )
		{
			Renderer renderer = meshfilter.GetComponent<Renderer>();
			// Only renderers on layer 24 are converted.
			if(renderer != null && renderer.gameObject.layer==24)
			{
				UnitizeMesh(meshfilter);
				renderer.sharedMaterial = wireframeMaterial;
			}
		}
	}
	//duplicates verts so every triangle has own set of three vertices (unitized), allowing proper wireframes
	private static void UnitizeMesh(MeshFilter meshfilter)
	{
		
		Debug.Log(meshfilter.mesh);
		Mesh mesh = meshfilter.mesh;
		// The index count is three per triangle, so 12 triangles become 36 vertices.
		int verts_Length = mesh.triangles.Length;
		
		Vector3[] new_vertices	 	= new Vector3[verts_Length];
		int[] new_triangles 	 	= new int[verts_Length];
		Vector2[] new_uv			= new Vector2[verts_Length];
		
		Vector3[] vertices 			= mesh.vertices;
		int[] triangles	 			= mesh.triangles;
		for (int i = 0; i < triangles.Length; i=i+3)
		{
		    int index1 = triangles[i]; 
		    int index2 = triangles[i+1]; 
		    int index3 = triangles[i+2]; 
		   
		    // Source UVs are discarded; every triangle gets the same three corner UVs.
		    new_uv[i] = new Vector2(0.0f, 0.0f);			    
		    new_uv[i+1] = new Vector2(1.0f, 0.0f);
		    new_uv[i+2] = new Vector2(0.0f, 1.0f);
		    
		    new_vertices[i] = vertices[index1];
		    new_vertices[i+1] = vertices[index2];
		    new_vertices[i+2] = vertices[index3];
		    new_triangles[i] = i;
		    new_triangles[i+1] = i+1;
		    new_triangles[i+2] = i+2;
		}
		
		
		// Vertices and UVs are set before triangles, so the new indices are within range when
		// assigned.
		mesh.vertices = new_vertices;
		mesh.uv = new_uv;
		mesh.triangles = new_triangles;		
		mesh.Optimize();
	}
}
