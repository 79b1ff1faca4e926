/*
 * Raises the player's acceleration to boost while the boost input is held, the player is grounded
 * and forward speed is under lento, and drives the FotonicaEffect and Vignetting post effects to
 * match. Start reads saved preferences, remembers the effect's original aberration colours and
 * warps, then zeroes them so Update can ease them back in. FixedUpdate changes only physics
 * acceleration and Update only visuals, both using the same speed, ground and input test.
 */
using UnityEngine;

[System.Serializable]
public class Boost : MonoBehaviour {
	public CharacterController player1;
	/// <summary>
	/// Speed cap below which boosting is allowed; in multiplayer FixedUpdate overwrites it each
	/// step from MultiplayerManager, capped at 550.
	/// </summary>
	public float lento = 10;

	public float blur = 10;
	public float colour = 10;
	public float dark = 10;

	public float boost = 100;
	public float normalAcceleration = 10;

	/// <summary>
	/// Lerp factor for fading effects out: each frame keeps 99% of the remaining value, so a
	/// vignette intensity of 0.375 drops to about 0.371 after one frame.
	/// </summary>
	float normalize = 0.01f;



	/// <summary>
	/// Lerp factor for easing effects in during a boost; a warp going from 0 toward an original of
	/// 2 reaches 0.02 after the first frame.
	/// </summary>
	public float timeEffect = 0.01f;

	public NewCon NewCon;
	public FotonicaEffect effect;
	Vignetting vignetting;
	CharacterMotor characterMotor;
	
	Color aberrationColorOriginal1;
	Color aberrationColorOriginal2;
	Color borderColorOriginal;
	float aberrationWarpOriginal1;
	float aberrationWarpOriginal2;
	bool flatMode;

	int controlType;
	bool singleplayer;

	public void Start(){

		// Single player when the Multiplayer preference is 0 or only one multiplayer player is
		// set.
		singleplayer = PlayerPrefs.GetInt ("Multiplayer", 0) == 0 || PlayerPrefs.GetInt ("MultiPlayerNum") == 1;

		GameObject perno = GameObject.Find ("perno");
		if (perno != null) {
			int distance = PlayerPrefs.GetInt ("CameraDist", 40);
			perno.transform.localPosition = new Vector3 (perno.transform.localPosition.x, perno.transform.localPosition.y, distance);
		}
				
		controlType = PlayerPrefs.GetInt ("Controls");		

		characterMotor = (CharacterMotor) GetComponent(typeof(CharacterMotor));
		
		// Differenza colore tra fotonica effect livello 100 e livello 0
		aberrationColorOriginal1 = effect.aberrationColor1;  
		aberrationColorOriginal2 = effect.aberrationColor2;
		borderColorOriginal = effect.outerLineColor;
		// Differenza movimento colori tra fotonica effect livello 100 e livello 0
		aberrationWarpOriginal1 = effect.aberrationWarp1;  
		aberrationWarpOriginal2 = effect.aberrationWarp2;
		
		// IN PRATICA DICO CHE I COLORI SONO BIANCHI E ZERO MOVIMENTO COSì LI POSSO MODIFICARE
		effect.aberrationColor1 = Color.white;//I PRIMI 3 COLORI
		effect.aberrationColor2 = Color.white;//I SECONDI 3 COLORI
		effect.aberrationWarp1 = 0;
		effect.aberrationWarp2 = 0;


		// Quality 1 selects flat mode, in which Update skips the aberration and vignette easing.
		flatMode = PlayerPrefs.GetInt ("Quality") == 1;

		vignetting = effect.gameObject.GetComponent (typeof(Vignetting)) as Vignetting;

		
	}

	public void FixedUpdate(){
		if(!singleplayer) {
			lento = MultiplayerManager.currentMaxSpeed;

			if(lento > 550) lento = 550; // c'è un'alta probabilità che io stia truccando i dati, perchè tutto questo vantaggio??
		}

		// CONTROLLI BOOST TASTIERA
		if (controlType == 0) { //da tastiera
			if (player1.velocity.z < lento && player1.isGrounded && NewCon.action == true)
					characterMotor.acceleration1 = boost;
			else
					characterMotor.acceleration1 = normalAcceleration;
		
		} else {// pedali e il tasto a sinistra
			// The pedal scheme reverses the input sense: boost applies while action is false.
			if (player1.velocity.z < lento && player1.isGrounded && NewCon.action == false)
					characterMotor.acceleration1 = boost;
				else
					characterMotor.acceleration1 = normalAcceleration;
		}
	}
	public void Update(){
		// action is true exactly when the boost input for this control scheme is active,
		// matching the test in FixedUpdate.
		//verifica controlli boost
		bool action = controlType == 0 && this.NewCon.action || controlType == 1 && !this.NewCon.action;

		




		// At a standstill the effect returns to its base mode and the vignette to fixed resting
		// values, whatever the quality setting.
		if (player1.velocity.z == 0) {
						if (flatMode) {
								effect.mode = FotonicaEffect.enMode.FlatMode;
								effect.flatModeSceneColor = Color.white;
						} else
								effect.mode = FotonicaEffect.enMode.EdgeOnly;
						//case di velocità 0 comune a tutti
						vignetting.chromaticAberrationIntensity = 0;
						vignetting.blurVignette = 0;
						vignetting.vignetteIntensity = 0.375f;
		} else if (!flatMode) {
			// While boosting, colours and warps ease from the white, zero-warp state set in Start
			// toward the remembered originals, and the vignette toward colour, blur and dark.
			if (player1.velocity.z < lento && player1.isGrounded && action) {
					effect.mode = FotonicaEffect.enMode.AberrationMode;
					effect.aberrationColor1 = Color.Lerp (effect.aberrationColor1, aberrationColorOriginal1, timeEffect);  
					effect.aberrationColor2 = Color.Lerp (effect.aberrationColor2, aberrationColorOriginal2, timeEffect); 
					effect.aberrationWarp1 = Mathf.Lerp (effect.aberrationWarp1, aberrationWarpOriginal1, timeEffect);  
					effect.aberrationWarp2 = Mathf.Lerp (effect.aberrationWarp2, aberrationWarpOriginal2, timeEffect);  
					
					vignetting.chromaticAberrationIntensity = Mathf.Lerp (vignetting.chromaticAberrationIntensity, colour, timeEffect);
					vignetting.blurVignette = Mathf.Lerp (vignetting.blurVignette, blur, timeEffect);
					vignetting.vignetteIntensity = Mathf.Lerp (vignetting.vignetteIntensity, dark, timeEffect);
			} else if (player1.velocity.z < 580) {
					//siccome era andato al 100 di velocità gli imposto 0 l'intensità degli shader					
					if (effect.aberrationWarp1 < 0.01f) {
							// Once the first warp has faded under 0.01 the fade counts as
							// finished, so the mode switches to EdgeOnly and both warps snap to 0.
							effect.mode = FotonicaEffect.enMode.EdgeOnly;
							effect.aberrationWarp1 = 0;
							effect.aberrationWarp2 = 0;
					} else {
							// Otherwise colours drift toward the outline colour and warps toward
							// zero by normalize each frame.
							effect.aberrationColor1 = Color.Lerp (effect.aberrationColor1, borderColorOriginal, normalize);
							effect.aberrationColor2 = Color.Lerp (effect.aberrationColor2, borderColorOriginal, normalize);
							effect.aberrationWarp1 = Mathf.Lerp (effect.aberrationWarp1, 0, normalize);
							effect.aberrationWarp2 = Mathf.Lerp (effect.aberrationWarp2, 0, normalize);
					}
					
					vignetting.chromaticAberrationIntensity = Mathf.Lerp (vignetting.chromaticAberrationIntensity, 0, normalize);
					vignetting.blurVignette = Mathf.Lerp (vignetting.blurVignette, 0, normalize);
					vignetting.vignetteIntensity = Mathf.Lerp (vignetting.vignetteIntensity, 0, normalize);

			} else {
				// At 580 or faster only the vignette fades; the aberration values are left as they
				// are.
				vignetting.chromaticAberrationIntensity = Mathf.Lerp (vignetting.chromaticAberrationIntensity, 0, normalize);
				vignetting.blurVignette = Mathf.Lerp (vignetting.blurVignette, 0, normalize);
				vignetting.vignetteIntensity = Mathf.Lerp (vignetting.vignetteIntensity, 0, normalize);
			}
		} else if (player1.velocity.z < lento && player1.isGrounded && action) {
			// In flat mode a boost only keeps the flat white scene, with no eased values.
			effect.mode = FotonicaEffect.enMode.FlatMode;
			effect.flatModeSceneColor = Color.white;
		}else if (flatMode) {
			if (player1.velocity.z < 580) {
				effect.mode = FotonicaEffect.enMode.FlatMode;
				effect.flatModeSceneColor = Color.white;
			}
		}
	}
}
