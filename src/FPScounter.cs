using UnityEngine;

[System.Serializable]
public class FPScounter : MonoBehaviour {
	/// How often, in seconds, the FPS count should be updated.
	public float updateInterval = 0.5f;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	public virtual void  Start (){
		// If no GUIText set, disable script and log warning.
		if (!GetComponent<GUIText>()) {
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
		// Outside debug builds the whole object is switched off.
		if (!UnityEngine.Debug.isDebugBuild)
			gameObject.SetActive(false);
	}

	public virtual void  Update (){
		timeleft -= Time.deltaTime;

		// This averages per-frame rates, not frames over time. For example, deltas of 0.02 s and
		// 0.04 s give (50 + 25) / 2 = 37.5.
		accum += Time.timeScale / Time.deltaTime;

		frames++;
		// Interval passed?
		if (timeleft <= 0) {
			// Show FPS
			GetComponent<GUIText>().text = "" + (accum / frames).ToString("f2");
			// and reset.
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
