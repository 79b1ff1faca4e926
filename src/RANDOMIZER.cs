/*
 * Keeps this spawner distance1 units ahead of player1 on z and recycles a pool of cubeNum copies
 * of cubeWithShader built at Start. While the player moves forward, it places up to three of them
 * around itself in batches, at creationRate batches per second. Each placed object takes the
 * current stage's mesh, plus position, scale and rotation as the flags allow, and returns to the
 * pool two seconds later. Update recomputes the stage once a second from Valori.punteggio.
 * Spawning starts only when the Skin preference is 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RANDOMIZER : MonoBehaviour
{
	public CharacterController player1;
	public int distance1;
	public float size1;
	public float starttime;
	public int changeMeshEvery;
	public float creationRate;
	public int cubeNum;
	public GameObject cubeWithShader;
	public Mesh[] meshSelection;
	private System.Collections.Generic.Stack<GameObject> cubeAvailable;
	private int currentCubeIndex;
	public bool unload;
	public bool randomScale;
	public bool randomPosition;
	public bool randomRotation;
	private int spawnStage;
	private float timeToCheck;
	public bool grow;
	public bool slowRate;
	public bool changeMesh;
	
	public RANDOMIZER ()
	{
		distance1 = 900;
		size1 = 500;
		changeMeshEvery = 10000;
		creationRate = 20;
		cubeNum = 77;
		randomScale = true;
		randomPosition = true;
		randomRotation = true;
		changeMesh = true;
	}
	
	public virtual void  Start ()
	{
		starttime = Time.realtimeSinceStartup;
		cubeAvailable = new System.Collections.Generic.Stack<GameObject>(cubeNum);
		Shader diffuseShader = Shader.Find("Diffuse");

		// Quality Levels: 0 LOW - 1 MED - 2 HIGH
		int qualityLevel = PlayerPrefs.GetInt("Quality");
		// Any quality other than 2 switches each pooled object to the Diffuse shader with no
		// texture.
		bool inLowerQuality = qualityLevel != 2;

		for (int i = 0; i < cubeNum; i++) 
		{
			GameObject currentCube = (GameObject)Instantiate(cubeWithShader, new Vector3(0, 0, -100), Quaternion.identity);
			// Objects are parented to this object's parent rather than to it, so they stay in
			// place as the spawner moves.
			currentCube.transform.parent = transform.parent;

			if (inLowerQuality)
			{
				Renderer rend = currentCube.renderer;

				rend.material.shader = diffuseShader;
				rend.material.mainTexture = null;
			}

			cubeAvailable.Push(currentCube);
		}
		if (PlayerPrefs.GetInt("Skin") == 0)
		{
			StartCoroutine(CubeLoop());
			if(unload) StartCoroutine(UnloadLoop());
		}
	}
	
	public virtual void  Update ()
	{
		float zPos = player1.transform.position.z + distance1;
		Vector3 newPosition = transform.position;
		newPosition.z = zPos;
		transform.position = newPosition;

		timeToCheck += Time.deltaTime;		
		if (timeToCheck > 1)
		{
			// The stage is floor(score / changeMeshEvery), capped at the last mesh index. For
			// example, a score of 25000 with a step of 10000 and three meshes gives min(2, 2) = 2.
			spawnStage = (int)Mathf.Min(Mathf.Floor(Valori.punteggio/changeMeshEvery), meshSelection.Length - 1);
			timeToCheck = 0;
		}
		
		// For example, a z speed of 400 gives 5 batches per second, a wait of 0.2 s; a speed of 0
		// gives 1.
		if (slowRate) creationRate = 1+(player1.velocity.z/100);
	}
	
	public virtual IEnumerator  CubeLoop ()
	{
		while (true)
		{
			if (player1.velocity.z > 0)
			{
				// Random.value*3 is redrawn on every loop check, so a batch holds 0 to 3 objects.
				// An iteration is skipped while the pool is empty.
				for (int i = 0; i < Random.value*3; i++) 
				{
					if (cubeAvailable.Count == 0) 
					{
						continue;
					}
					
					StartCoroutine(MoveCube());
				}
			}
			yield return new WaitForSeconds(1/creationRate);
		}
	}
	
	public virtual IEnumerator  MoveCube ()
	{
		// The pop runs inside the StartCoroutine call, before its first yield, so CubeLoop's next
		// count check already sees the smaller pool.
		GameObject cube = cubeAvailable.Pop() as GameObject;

		if (changeMesh)
		{
			MeshFilter cubeMeshFilter = cube.GetComponent(typeof(MeshFilter)) as MeshFilter;
			// Check if it is already the mesh we want
			if (cubeMeshFilter.mesh != meshSelection[spawnStage]) cubeMeshFilter.mesh = meshSelection[spawnStage];
		}
		
		
		// Subtracting two random vectors gives offsets within plus or minus 100 on x, 500 on y and
		// 5000 on z around the spawner.
		if (randomPosition) 
			cube.transform.position = transform.position + 
										new Vector3(Random.value*100, Random.value*500, Random.value*5000)-
										new Vector3(Random.value*100, Random.value*500, Random.value*5000);
		else
			cube.transform.position = transform.position + new Vector3(0, player1.transform.position.y, 600+player1.velocity.z);
		
		// The same subtraction makes each scale axis fall within plus or minus size1, so negative
		// scales can occur.
		if (randomScale) cube.transform.localScale = new Vector3(Random.value*size1, Random.value*size1, Random.value*size1)-
														new Vector3(Random.value*size1, Random.value*size1, Random.value*size1);
		else
		{
			if (grow) StartCoroutine(Grow(cube));
			else cube.transform.localScale = new Vector3(50f, 50f, 50f);
		}

		if (randomRotation) cube.transform.rotation = Random.rotation;

		// The object is left where it was placed and only moves again when it is popped later. The
		// pool is a stack, so the most recently returned object is reused first.
		yield return new WaitForSeconds(2);
		cubeAvailable.Push(cube);
	}
	
	public virtual IEnumerator  Grow (GameObject obj)
	{
		float t=0;
		float growDuration=0.5f;
		int growScale = 0;
		
		while (t<growDuration)
		{
			t+=Time.deltaTime;
			// Lerps from 40 toward player y/10 over 0.5 s, truncating to int; any value between
			// -40 and 40 becomes 40. For example, a player y of 1000 ends at 100.
			growScale = (int)Mathf.Lerp(40,player1.transform.position.y/10,t/growDuration);
			if (growScale<40 && growScale>-40) growScale = 40;
			
			obj.transform.localScale = new Vector3(growScale, growScale, 50);
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Spins obj about its local z axis at 10 degrees per second until obj is destroyed.
	/// </summary>
	public virtual IEnumerator  Rotate (GameObject obj)
	{
		while (obj)
		{
			obj.transform.Rotate(Vector3.forward * 10 *Time.deltaTime);
			yield return null;
		}
	}

	/// <summary>
	/// Waits for each unload to finish, then 5 more seconds, before unloading unused assets again.
	/// </summary>
	public virtual IEnumerator  UnloadLoop ()
	{
		AsyncOperation t = null;
		while(true)
		{
			t = Resources.UnloadUnusedAssets();
			yield return t;
			yield return new WaitForSeconds(5);
		}
	}
	public virtual void  Main ()
	{
	}
}
