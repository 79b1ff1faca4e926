/*
 * Drives per-player speed effects from each active player's forward velocity. Start works out the
 * player count, allocates the per-player arrays, and caches the effect components on each active
 * player. Quality 2 selects the mobile path (FotonicaEffect and FastBloom); other values select
 * the standalone path (Fisheye and GlowEffect). FixedUpdate plays the impact sound on a sudden
 * slowdown, and above boomSpeed outside a cannon it plays the boom, starts the gold coroutine and
 * counts gold. Start resets the static gold, goldTimes, isSomeoneGold, highSpeed and lastSpeed
 * values that other classes read.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SonicBoom : MonoBehaviour {

	[System.NonSerialized]
	public const int boomSpeed = 600; //threshold for "gold" velocity
	
	/// <summary>
	/// Indexed by player; true means that player's glow tint is not currently gold.
	/// </summary>
	public bool[] noGlow = new bool[4] {true, true, true, true};

	public CharacterController player1;
	public CharacterController[] players;
	
	public float blur = 0.12f;
	public float soglia = 0.1f;
	private bool[] boomPlayed;
	
	[System.NonSerialized]
	public static int gold = 0;

	[System.NonSerialized]
	public static bool endgame = false;
	
	public AudioSource boomSound;
	public AudioSource vento;
	public AudioSource impact;

	public AnimationClip impactAnimation;

	public float mobileBloomIntensity = 1f;

	private int playerNum = 1;
	private bool[] isGold;
	[System.NonSerialized]
	public static bool isSomeoneGold = false;

	[System.NonSerialized]
	public static int goldTimes = 0;


	private bool singleplayer = true;
	
	private GlowEffect[] glow;    //classic glow effect
	private Fisheye[] fisheye;	//classic warp effect
	
	private FotonicaEffect[] effects;	//mobile warp effect
	private FastBloom[] fastBloomEffect; //mobile bloom effect

	private int[] doWarp;
	
	private Animation[] capriolaAnimation;
	
	private bool[] activePlayers;

	[System.NonSerialized]
	public static bool[] highSpeed;

	[System.NonSerialized]
	public static float[] lastSpeed;

	private int highSpeedThreshold = 200; //threshold for high speed
	private int lowSpeedThreshold = 20;



	bool oldShader = false;
	private float waitForGoldTime = 0.5f;

	public AnimationCurve warpAnimation;
	
public void Start () {

		gold = 0;
		// A multiplayer session with MultiPlayerNum 1 also runs as singleplayer.
		singleplayer = PlayerPrefs.GetInt("Multiplayer", 0) == 0 || PlayerPrefs.GetInt("MultiPlayerNum") == 1;
		int quality = PlayerPrefs.GetInt("Quality");
		// Quality 1 uses the old shader path but, unlike quality 0, leaves fisheye and glow
		// components as they are.
		oldShader = quality != 2;

		bool singleShader = quality == 1;

		if (singleplayer || players == null || players.Length==0){ //for compability with older pockets

			players = new CharacterController[1]; //if there is only one player, then initialize the array to one element
			players[0] = player1; //and save in it the player1
			playerNum = 1;

			activePlayers = new bool[4] {true, false, false, false};

			}else{
		
				playerNum = players.Length;
				
				// Must hold at least playerNum entries, because every per-player loop indexes it.
				activePlayers = PlayerPrefsX.GetBoolArray("ActivePlayers");
			}

		doWarp = new int[playerNum];

		effects = new FotonicaEffect[playerNum]; //allocation for the effects of the several players playing
		fastBloomEffect = new FastBloom[playerNum];
		
		capriolaAnimation = new Animation[playerNum];
		
		boomPlayed = new bool[playerNum];
		highSpeed = new bool[playerNum];
		lastSpeed = new float[playerNum];

		glow = new GlowEffect[playerNum]; //allocation for old glow effects
		fisheye = new Fisheye[playerNum]; //allocation for old warp effects
		
	// Components are looked up only for active players, so entries for inactive players stay null.
	for (int i = 0; i < playerNum; i++)
		if (activePlayers[i]){

			boomPlayed[i] = false;
			effects[i] = players[i].gameObject.GetComponentInChildren(typeof(FotonicaEffect)) as FotonicaEffect; //getting FOTONICA effects
			
			glow[i] = players[i].gameObject.GetComponentInChildren(typeof(GlowEffect)) as GlowEffect;
			fisheye[i] = players[i].gameObject.GetComponentInChildren(typeof(Fisheye)) as Fisheye;
			
			if (oldShader && !singleShader) {
				fisheye[i].enabled = true;
				glow[i].enabled = true;
			}

			
			fastBloomEffect[i] = players[i].gameObject.GetComponentInChildren(typeof(FastBloom)) as FastBloom;
		
			Capriola capriola = players[i].gameObject.GetComponentInChildren(typeof(Capriola)) as Capriola;
			if (capriola)
				capriolaAnimation[i] = capriola.gameObject.GetComponent(typeof(Animation)) as Animation;
		
			

		}

	isGold = new bool[playerNum];
	isSomeoneGold = false;
	endgame = false;
	goldTimes = 0;
}

public void FixedUpdate ()
{

	for (int i = 0; i < playerNum; i++)
	if (activePlayers[i]){
		
		if (players[i].velocity.z > highSpeedThreshold)
			highSpeed[i] = true;
		else highSpeed[i] = false;

		// An impact needs a speed drop of more than 100 since the previous step while not above
		// 200, with the player past z = 20. For example, 180 falling to 60 is a drop of 120, so it
		// counts.
		if (highSpeed[i]==false && lastSpeed[i] - players[i].velocity.z > 100 && players[i].transform.position.z > 20)
		{

			highSpeed[i] = false; //to avoid multiple impact sound
			Music_Script.Play(impact);
			PlayerPrefs.SetInt("facciata", PlayerPrefs.GetInt("facciata")+1);
			FotonicaSteamStats.AddFacciate(1);
			if (capriolaAnimation[i]){
					capriolaAnimation[i].Play(impactAnimation.name);
			}
		}
		// Saved for the next step's drop comparison.
		lastSpeed[i] = players[i].velocity.z;

		if (!Cannon.inacannon[i])
			if (players[i].velocity.z > boomSpeed){

			// The boom fires once per crossing above 600; boomPlayed clears only once speed falls
			// below 580.
			if (!boomPlayed[i]){

					Music_Script.Play(boomSound);
					boomPlayed[i] = true;
					goldTimes +=1;

					if (oldShader)
						StartCoroutine(GoGoldStandalone(i));
					else StartCoroutine(GoGoldMobile(i));

					
				}

				// gold counts fixed steps spent above boomSpeed for every gold player, so two gold
				// players add 2 per step. Counting stops while paused or after endgame.
				if (!PauseTime.paused && !endgame)
					gold += 1;
				isSomeoneGold = true;

				isGold[i] = true;		//one of the player is gold
			
			}else if (players[i].velocity.z < (boomSpeed-20)){
				
			// Gold visuals are undone only below 580. Speeds between 580 and 600 change nothing,
			// so small swings around 600 don't retrigger the boom.
			if (oldShader){
				if (!noGlow[i]){
						noGlow[i] = true;
						glow[i].glowTint = Color.black;
					}
					fisheye[i].intensity = 0;
				}

			if (boomPlayed[i]){
					Music_Script.Stop(boomSound);
					boomPlayed[i] = false;
				}
				
				
				isGold[i] = false;
				
				fastBloomEffect[i].intensity = mobileBloomIntensity;
				
			}
	}
	
//check if somwone is still gold
int isPlayerGold = 0;
// isSomeoneGold is cleared only after no active player is gold.
for (int i = 0; i < playerNum; i++)
	if (activePlayers[i] && isGold[i]) isPlayerGold++;
		
	if (isSomeoneGold && isPlayerGold == 0)
		isSomeoneGold = false;

				


}

/// <summary>
/// Each frame eases bloom toward twice the base intensity with a growing fraction t/duration, then
/// sets it exactly at the end.
/// </summary>
public IEnumerator IncreaseBloom(int i, float duration)
	{
		float t = 0;
		
		while (t < duration) {

			t += Time.deltaTime;

			fastBloomEffect[i].intensity = Mathf.Lerp(fastBloomEffect[i].intensity, mobileBloomIntensity*2, t/duration);
			yield return null; 
	}
	t = 0;
	fastBloomEffect[i].intensity = mobileBloomIntensity*2;
}

/// <summary>
/// Samples the curve at the elapsed time until t reaches warpCurve.length, then clears the warp.
/// Players without a FotonicaEffect are skipped.
/// </summary>
public IEnumerator StartWarp(int i, AnimationCurve warpCurve)
	{

		float t = 0;

		if (effects[i] != null) {

			while (t < warpCurve.length) {
				
				t+=Time.deltaTime;
		
				effects[i].warpIntensity = warpCurve.Evaluate(t);
				yield return null;
				
				}
		
				effects[i].warpIntensity = 0;
				t=0;

		}

	}

/// <summary>
/// Warp and bloom run in parallel, and FotonicaEffect switches to GoldMode after waitForGoldTime
/// (0.5 s).
/// </summary>
public IEnumerator GoGoldMobile(int i){
			StartCoroutine(StartWarp(i, warpAnimation));
			StartCoroutine(IncreaseBloom(i, warpAnimation.length));
			
			yield return new WaitForSeconds(waitForGoldTime);
			
			effects[i].mode = FotonicaEffect.enMode.GoldMode;
	
	}


/// <summary>
/// After the fisheye warp has run for 0.5 s, the glow tint becomes (1, 0.7, 0), unless that player
/// already glows.
/// </summary>
public IEnumerator GoGoldStandalone(int i){

StartCoroutine(StartFisheyeWarp(i,  warpAnimation));


yield return new WaitForSeconds(waitForGoldTime);

if (noGlow[i]){
	glow[i].glowTint.r = 1;
	glow[i].glowTint.g = 0.7f;
	glow[i].glowTint.b = 0;
	noGlow[i]=false;
		}
}

	public IEnumerator StartFisheyeWarp(int i, AnimationCurve warpCurve)
	{
  
			float t = 0;

			if (fisheye[i]!=null) {

				while (t < warpCurve.length) {
			
					t+=Time.deltaTime;
		
					// The standalone warp is scaled to 30% of the curve value.
					fisheye[i].intensity = warpCurve.Evaluate(t)*0.3f;
		
					yield return null;
				}
		
				fisheye[i].intensity = 0;
				t = 0;
			}
}



/// <summary>
/// Zeroes the warp on whichever effect path is active, for every active player.
/// </summary>
public void Reset(){
	for (int i = 0; i < playerNum; i++)
		if (activePlayers[i]){
			if (oldShader)
				fisheye[i].intensity = 0;
			else
				effects[i].warpIntensity = 0;
		}
}
	
}
