using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class slug : MonoBehaviour
{
	public int nSlug = 3;					// Numero dei segmenti
	public Transform player1;				// Player da monitorare
	public CharacterController player1Controller;	// Player Controller
	public int slugSize = 40;				// Grandezza del segmento singolo
	public GameObject slugModel;			// Prefab con il modello del segmento

	// Generatore di buchi
	public AnimationCurve hole_size;
	public AnimationCurve hole_chance;
	// Generatore piattaforme
	public AnimationCurve height_trend;
	public AnimationCurve hole_max;
	public AnimationCurve hole_min;
	public AnimationCurve platform_min;
	public float timeStep;
	private int lastSlug;					// L'ultimo segmento generato
	private UnityScript.Lang.Array slugArray = new UnityScript.Lang.Array();  // Lista dei segmenti che compongono il tracciato
	private Vector3 slugAllocation;			// Punto dove allocare un nuovo segmento
	private int platform_size;
	[NonSerialized]
	public static int lostDistance;

	// SAFER WORLD TRANSLATION
	// We traslate the world perdiocally (or when necessary) because we could get away from the origin.
	// An high z value means more rounding along the axis, we round our cut off the axis to reduce this.
	// Our pivot, player 1 , will translate back accordingly to its distance home as other components
	// are processed in relative POS
	private int limit = 100000;				// Maximum allowed distance

	public virtual void Awake()
	{
		// Segments are spaced by a literal 40, not slugSize, so a different slugSize leaves gaps
		// or overlaps until they are recycled.
		for (int i = 0; i < nSlug; i++)
		{			// Genera il numero necessario di Slug
			slugArray.Push((GameObject)Instantiate(slugModel, new Vector3(0, 0, i * 40), Quaternion.identity));
		}

		// Every quality setting except 2 switches the first child to untextured Diffuse.
		if (PlayerPrefs.GetInt("Quality") != 2)
		{
			Shader diffuse = Shader.Find("Diffuse");
			for (int j = 0; j < nSlug; j++)
			{
				Renderer platformRenderer = (slugArray[j] as GameObject).transform.GetChild(0).renderer;
				platformRenderer.material.shader = diffuse;
				platformRenderer.material.mainTexture = null;
			}
		}

		// lastSlug is the segment furthest ahead. New placements chain from it.
		lastSlug = nSlug - 1;

		lostDistance = 0;
	}

	public virtual IEnumerator reset()
	{
		yield return null;
		for (int i = 0; i < nSlug; i++)
		{
			(slugArray[i] as GameObject).transform.position = new Vector3(0, 0, (i * 40));
		}
		lastSlug = nSlug - 1;
		slugAllocation = Vector3.zero; // Punto dove allocare un nuovo segmento
		platform_size = 0;
		timeStep = 0;
		lostDistance = 0;
	}

	/// <summary>
	/// Only segments ahead of the player count. With none ahead the result is negative infinity.
	/// </summary>
	public virtual float DistanceToLowestPlatform(Vector3 playerPos)
	{
		float currentY = Mathf.Infinity;
		for (int i = 0; i < nSlug; i++)
		{
			Vector3 loc = (slugArray[i] as GameObject).transform.position;
			if (loc.z > playerPos.z)
			{
				if (loc.y < currentY)
					currentY = loc.y;
			}
		}
		return playerPos.y - currentY;
	}

	private void updateSlug()
	{
		float chance = 0;
		float new_size = 0;
		float new_val = 0;
		float max_allowed_plat = 0;
		float min_allowed_plat = 0;
		for (int i = 0; i < nSlug; i++)
		{
			// Once the player passes a segment's z plus half of slugSize (20 for 40), that segment
			// is moved to just after lastSlug.
			if ((slugArray[i] as GameObject).transform.position.z + slugSize / 2 < player1.position.z)
			{
				slugAllocation.y = (slugArray[lastSlug] as GameObject).transform.position.y;
				slugAllocation.z = (slugArray[lastSlug] as GameObject).transform.position.z + slugSize;
				// Random.value is between 0 and 1, so a curve value of 0.3 gives about a 30%
				// chance of a height or hole change.
				chance = UnityEngine.Random.value + hole_chance.Evaluate(timeStep);
				if (chance >= 1)
				{
					// Rise is in whole segments, capped at 2, which is 80 units up with slugSize
					// 40.
					new_val = Mathf.Ceil(height_trend.Evaluate(timeStep));
					//safeguard against too high components
					if (new_val > 2) new_val = 2;
					new_size = Mathf.Ceil(hole_size.Evaluate(timeStep));
					// The hole limits and platform_min are read against the player's forward
					// speed, not timeStep.
					max_allowed_plat = Mathf.Ceil(hole_max.Evaluate(player1Controller.velocity.z));
					// Height changes only after more than platform_min plain platforms in a row.
					// Each unit of rise shrinks the hole cap by 4, so a rise of 2 takes 8 off.
					if (platform_size > Mathf.Ceil(platform_min.Evaluate(player1Controller.velocity.z)))
					{
						slugAllocation.y = slugAllocation.y + new_val * slugSize;
						max_allowed_plat -= 4 * new_val;
					}
					if (new_size > max_allowed_plat) new_size = max_allowed_plat; // Maschera per maxhole
					if (new_size == 0) platform_size++; // don't create holes if platform is too small
					else if (platform_size > Mathf.Ceil(platform_min.Evaluate(player1Controller.velocity.z)))
					{
						min_allowed_plat = Mathf.Ceil(hole_min.Evaluate(player1Controller.velocity.z));
						if (new_size < min_allowed_plat) new_size = min_allowed_plat; // Maschera per minhole
						// A hole pushes the segment forward by whole segments, so size 3 leaves a
						// 120-unit gap.
						slugAllocation.z = slugAllocation.z + new_size * slugSize;
						platform_size = 0;
					}
					else
					{
						platform_size++;
					}
					if (slugAllocation.y < -560) slugAllocation.y = -560;
				}
				(slugArray[i] as GameObject).transform.position = slugAllocation;	// Allocate
				// timeStep counts recycled segments, so curves indexed by it advance per segment,
				// not per second.
				timeStep++;
				// Updated inside the loop so a second segment recycled in the same frame chains
				// after this one.
				lastSlug = i;
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 1);
	}

	public virtual void Update()
	{
		updateSlug();
		if (SonicBoom.goldTimes > 1)
		{
			PlayerPrefs.SetInt("control", 1);
		}

		// translating world too far
		if (player1.position.z > limit)
		{
			StartCoroutine(TranslateWorld());
		}
	}

	// move the whole z axis
	public virtual IEnumerator TranslateWorld()
	{
		Vector3 playerPos = player1.position;
		playerPos.z -= limit;
		player1.position = playerPos;
		// Segments shift by the same amount as the player, so the track keeps its spacing relative
		// to the player.
		for (int i = 0; i < nSlug; i++)
		{
			Vector3 slugPos = (slugArray[i] as GameObject).transform.position;
			slugPos.z -= limit;
			(slugArray[i] as GameObject).transform.position = slugPos;
		}
		// The true distance travelled is position.z plus lostDistance. Both Awake and reset clear
		// it.
		lostDistance += limit;
		// Player 
		CharacterMotor controller;
		controller = player1.gameObject.GetComponent<CharacterMotor>();
		// CharacterMotor stays disabled for two frames after the shift, then is re-enabled.
		controller.enabled = false;
		yield return null;
		yield return null;
		controller.enabled = true;
	}
}
