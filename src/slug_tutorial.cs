/*
 * Runs a step-by-step tutorial on a small pool of platforms that are recycled ahead of the player.
 * Each frame, Update first moves every platform the player has passed to one platform length
 * beyond the current front one, at a height built from levelHeight and holeHeight, and each move
 * advances timeStep. It then runs tutorialProgram, a stage machine that measures progress as
 * slugSpent, the platforms passed since slugTotal was last marked. The stage machine sets the
 * prompt text from the held input and ground contact, and writes holeHeight or levelHeight back so
 * that later recycles reshape the track. Stage 999 calls tutorialEnd, which records completion and
 * fades to the menu.
 */
using UnityEngine;

[System.Serializable]
public class slug_tutorial : MonoBehaviour
{
	public LoadAndScore_mysql LS;

	/// <summary>
	/// Set by tutorialEnd; stage 999 runs every frame and checks this flag so tutorialEnd is called
	/// only once.
	/// </summary>
	public bool tutorialendbool;
	
	// STATIC variables
	public int nSlug = 3; // Number of Slugs/Platforms to instantiate
	
	// Text information
	public Transform player1;
	public GameObject text1; // Text object
	/// <summary>
	/// Fetched from text1 in Awake; every stage writes its prompt here.
	/// </summary>
	GUIText textMesh1; // Text Mesh Component
	public float textPositionZ_P = 120.0f;
	/// <summary>
	/// Copied from textPositionZ_P in Awake. Stage 0 lowers it while progress is counted for
	/// non-zero control types and resets it to 120 when the input breaks; stage 999 eases it toward
	/// 0.
	/// </summary>
	float textPositionZ = 120.0f;
	public float textPositionY_P = 20.0f;
	float textPositionY = 20.0f;
	
	// PlayerController info
	public CharacterController player1Controller;
	
	// INSTANTIATED variables
	public int slugSize = 40;
	public GameObject slugModel;
	
	// LABELLED variables
	public NewCon newcon;
	/// <summary>
	/// Supplies the per-step platform height and landing flag that updateSlugCurve reads during
	/// stage 9.
	/// </summary>
	public level_segment segments;
	
	/// <summary>
	/// Counts platforms recycled since Awake and serves as the tutorial's clock, so every stage
	/// duration is measured in platforms passed rather than seconds.
	/// </summary>
	float timeStep = 0;
	/// <summary>
	/// Index of the platform furthest ahead; the next recycled platform is placed slugSize beyond
	/// it.
	/// </summary>
	int lastSlug;
	/// <summary>
	/// Pool of nSlug platform GameObjects, read through getSlugObject.
	/// </summary>
	UnityScript.Lang.Array slugArray = new UnityScript.Lang.Array();
	
	/// <summary>
	/// holeHeight and levelHeight are in platform units and are multiplied by slugSize; e.g.
	/// levelHeight -10 and holeHeight 2 give y = -8 * 40 = -320.
	/// </summary>
	int holeHeight = 0;
	int levelHeight = 0;
	/// <summary>
	/// Added to every platform that updateSlug moves; the fall handling in stages 9, 11 and 13
	/// zeroes it.
	/// </summary>
	Vector3 slugAllocation;
	
	/// <summary>
	/// Shared loop index reused by Awake and several stages.
	/// </summary>
	int i = 0;
	
	/// <summary>
	/// Stages test newcon.action == true when this is 0 and newcon.action == false otherwise, so
	/// the expected input state is inverted between the two schemes.
	/// </summary>
	int controlType;
	
	public void Awake()
	{
		controlType = PlayerPrefs.GetInt ("Controls");
		
		// Set Text
		textMesh1 = (GUIText)text1.GetComponent(typeof(GUIText));
		
		// Scales the text with the screen, e.g. 720 px gives 21, while 240 px gives 7, which is
		// raised to the floor of 9.
		textMesh1.fontSize = Mathf.Max(Screen.height / 34, 9);

		// For these languages the text switches to GUI_Service.fontArial.
		if (GUI_Service.getCurrentLanguage() == SystemLanguage.Korean ||
			GUI_Service.getCurrentLanguage() == SystemLanguage.Chinese ||
			GUI_Service.getCurrentLanguage() == SystemLanguage.Russian ||
  			GUI_Service.getCurrentLanguage() == SystemLanguage.Japanese)
			textMesh1.font = GUI_Service.fontArial;


		// Instantiate level platforms
		for ( i = 0 ; i < nSlug ; i++ )
			slugArray.Push(Instantiate(slugModel, new Vector3(0, 0, i * 40), Quaternion.identity) as GameObject);
		
		// For any Quality setting other than 2, each platform's first child gets the Diffuse
		// shader and no texture.
		if (PlayerPrefs.GetInt ("Quality") != 2) 
		{
			var diffuse = Shader.Find("Diffuse");
			for ( i = 0 ; i < nSlug ; i++ )
			{
				// Expects every platform instance to have a child at index 0 that carries the
				// renderer.
				var platformRenderer = (slugArray[i] as GameObject).transform.GetChild(0).renderer;
				platformRenderer.material.shader = diffuse;
				platformRenderer.material.mainTexture = null;
			}
				
		}
		
		// ensure that slug gets setup first
		lastSlug = nSlug - 1;
		
		// Resetting Values
		timeStep = 0;
		// Resets the shared state so a reloaded scene starts again from stage 0.
		levelHeight = 0;
		holeHeight = 0;
		slugEdge = 0;
		consecutiveLandings = 0;
		
		
		textPositionY = textPositionY_P;
		textPositionZ = textPositionZ_P;
		
		tutorialStage = 0;
	}

	/// <summary>
	/// Casts the stored element back to GameObject; an index outside 0..nSlug-1 is not checked
	/// here.
	/// </summary>
	public GameObject getSlugObject(int index) { return slugArray[index] as GameObject; }
	
	/// <summary>
	/// Holds the current case label of tutorialProgram; values with no matching case only log an
	/// error.
	/// </summary>
	public int tutorialStage = 0;
	/// <summary>
	/// slugSpent is the number of platforms passed since slugTotal, the timeStep value marked at a
	/// stage start or reset.
	/// </summary>
	private float slugSpent = 0;
	private int slugTotal = 0;
	
	public float TextIncrease_Ratio_c0_RUN = 0.05f;
	
	/// <summary>
	/// Stage durations counted in platforms passed.
	/// </summary>
	public int sg_c0_Run_Len = 50;
	public int sg_c1_Run_Pause = 10;
	int slugGoal_Sprint3 = 40;
	public int sg_c5_LandingIsImportant = 30;
	int slugGoal_Sprint8 = 40;
		
	int jump_y = 0;
	int slugSpentHoleBegin = 30;
	/// <summary>
	/// On a fall, levelHeight drops by this many platform units, i.e. 10 * 40 = 400 world units, so
	/// new platforms appear below the falling player.
	/// </summary>
	int HoleDeep = 10;
	int slugEdge = 0;
	public AnimationCurve height_jump_curve;
	public AnimationCurve height_landing_curve;
	
	int consecutiveJumpsToWin = 1;
	int consecutiveJumps = 0;
	int slugSpentInAir = 0;
	/// <summary>
	/// Set in stages 7 and 13 when the input is in the expected state and cleared on actionup;
	/// stage 7 uses it to decide between stages 12 and 61.
	/// </summary>
	bool isHolding = false;
	
	int slugSpentLandBegin = 100;
	int HoleLandDeep = 10;
	  
	int consecutiveLandingsToWin = 1;
	int consecutiveLandings = 0;
	/// <summary>
	/// hasLanded latches a ground contact so each touchdown adds only one to consecutiveLandings
	/// until the player is airborne again.
	/// </summary>
	bool hasLanded = false;
	bool startLanding = false;
	/// <summary>
	/// Stage 9 and 11 limits in platforms: a round lasts 40, landing counting starts after 24, and
	/// the result is checked after 18 in stage 11.
	/// </summary>
	int CumulativeHolesLenght = 40;
	int LandTestLimitBegin = 24;
	int LandTestLimitEnd = 18;
	
	
	/// <summary>
	/// Advances at most one stage per call. Nearly every transition sets slugSpent to 0 and
	/// slugTotal to the current timeStep, so the next stage counts from zero.
	/// </summary>
	private void tutorialProgram()
	{
		switch (tutorialStage)
		{
			// Progress counts only while the input stays in the expected state; any break sets
			// slugTotal back to now and restarts the count.
			case 0:			// baby steps - introduce running
				if (controlType == 0)
				{
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_HOLD_ANY_BUTTON_TO_RUN);
					
					if (newcon.action == true)
					{
						slugSpent = timeStep - slugTotal;
						// E.g. 25 platforms into a 50-platform goal shows "50 %".
						textMesh1.text = (slugSpent / sg_c0_Run_Len * 100).ToString("0") + " %";
					}
					else
					{
						slugSpent=0;
						// The cast drops nothing, because timeStep only ever grows in steps of 1.
						slugTotal = (int)timeStep;
					}
				}
				else
				{
					if (newcon.action == true)
					{
						slugSpent=0;
						slugTotal = (int)timeStep;
						textPositionZ = 120;
					}
					else
					{
						slugSpent = timeStep - slugTotal;
						textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_KEEP_HOLDING_TO_RUN) + (slugSpent / sg_c0_Run_Len * 100).ToString("0") + " %";
						// The drop per frame grows with progress, e.g. at 25 of 50 platforms
						// textPositionZ falls by 0.5 * 0.05 = 0.025 each frame.
						textPositionZ += (-1) * (slugSpent / sg_c0_Run_Len) * TextIncrease_Ratio_c0_RUN;
					}
				}
				
				if (slugSpent >= sg_c0_Run_Len)
				{
					tutorialStage = 1;
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
			
			// Holds "100 %" for sg_c1_Run_Pause platforms before jumping is introduced.
			case 1:
				textMesh1.text = "100 %";
				slugSpent = timeStep - slugTotal;					
				
				if (slugSpent >= sg_c1_Run_Pause)
				{
					tutorialStage = 2;
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
			
			case 2:		// baby steps - introduce jumping
				// slugSpent is still last frame's value here, so the prompt shows while it is
				// between 31 and 52.
				if (slugSpent > slugSpentHoleBegin && slugSpent < (slugSpentHoleBegin + 3 + 20))
				{
					if (controlType == 0)
						textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_RELEASE_TO_JUMP);
					else
						textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_HOLD_ANY_BUTTON_TO_JUMP);
				}
				else
				{
					if (consecutiveJumps > 0)
						textMesh1.text = consecutiveJumps+" / "+consecutiveJumpsToWin;
					else
						textMesh1.text = "";
				}
				
				slugSpent = timeStep - slugTotal;
				// Takes effect on the platforms recycled on later frames, because updateSlug reads
				// holeHeight before this method runs.
				holeHeight = (int)height_jump_curve.Evaluate(slugSpent);
				
				// Detects a fall of more than one platform below the level base, e.g. with
				// levelHeight 0 this fires once the player's y drops below -40.
				if (player1.position.y + slugSize < levelHeight * slugSize)
				{
					tutorialStage = 21;
					  
					slugSpent = 0;
					slugTotal = (int)timeStep;

					// Finds the rearmost platform so that the rebuilt track continues from behind
					// the player.
					for ( i = 0 ; i < nSlug ; i++ )
						if (getSlugObject(i).transform.position.z < getSlugObject(lastSlug).transform.position.z)
							lastSlug = i;

					levelHeight -= HoleDeep;
					
					consecutiveJumps = 0;
				}
				
				// With nSlug 3 this is 51 platforms: surviving a whole hole cycle without falling
				// counts as one jump.
				if (slugSpent > (slugSpentHoleBegin + nSlug + 18))
				{
					slugTotal = (int)timeStep;
					consecutiveJumps++;
					slugSpent = 0;
				}
				
				
				if (consecutiveJumps >= consecutiveJumpsToWin)
				{
					tutorialStage = 3;
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				
				
				break;


			// Waits for the fallen player to touch the lowered platforms, then restarts stage 2.
			case 21:
				slugSpent = timeStep - slugTotal;					
				if(player1Controller.isGrounded)
				{
					tutorialStage = 2;
					  
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;


			// Routes to stage 5 when the input is already in the landing state and to stage 4 when
			// it is not.
			case 3:
				
				if (controlType == 0)
				{
					if (newcon.action == true)
						tutorialStage = 5;
					else
						tutorialStage = 4;
				}
				else 
				{
					if (newcon.action == false)
						tutorialStage = 5;
					else
						tutorialStage = 4;
				}
				break;
			
			// The landing input must be held while grounded for 10 uninterrupted platforms;
			// leaving the ground or changing the input restarts the count.
			case 4:
			
				if (controlType == 0)
				{
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_HOLD_TO_LAND);

					if (newcon.action == true && player1Controller.isGrounded == true)
					{
						slugSpent = timeStep - slugTotal;
					}
					else
					{
						slugSpent = 0;
						slugTotal = (int)timeStep;
					}
				}
				else
				{
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_RELEASE_TO_LAND);

					if (newcon.action == false && player1Controller.isGrounded == true)
					{
						slugSpent = timeStep - slugTotal;
					}
					else
					{
						slugSpent = 0;
						slugTotal = (int)timeStep;
					}
				}
				if (slugSpent >= 10)
				{
					tutorialStage = 5;
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
			
			
			// Shows the message for sg_c5_LandingIsImportant platforms, then goes to 6 or 61 by
			// the current input state.
			case 5:		// baby steps - introduce landing
			
				if (controlType == 0)
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_LANDING_IS_IMPORTANT);	// Landing is usually not aided
				else
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_LANDING_IS_IMPORTANT);	// Landing is usually not aided
				
				
				slugSpent = timeStep - slugTotal;
				if (slugSpent >= sg_c5_LandingIsImportant)
				{
					
					if (controlType == 0)
					{
						if (newcon.action == true)
							tutorialStage = 6;
						else
							tutorialStage = 61;
					}
					else
					{
						if (newcon.action == false)
							tutorialStage = 6;
						else
							tutorialStage = 61;
					}
					  
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
			

			// On the ground the counter is held at 0, so only unbroken airtime reaches 6 platforms
			// and leads to stage 7. Airborne frames clear the text, so a touchdown in the wrong
			// input state leaves it empty and sends the player to stage 61.
			case 6:
				if (player1Controller.isGrounded == true)
				{
					if (controlType == 0)
					{						  
						if (newcon.action == true)
							textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_LAND_AND_JUMP);
					}
					else
					{
						if (newcon.action == false)
							textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_LAND_AND_JUMP);
					}
					
					if (textMesh1.text == "")
					{
						tutorialStage = 61;
						  
						slugSpent = 0;
						slugTotal = (int)timeStep;
					}
					  
					  
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				else
				{
					textMesh1.text = "";
					slugSpent = timeStep - slugTotal;
				}
				
				if (slugSpent > 6)
				{
					tutorialStage = 7;
					  
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;

			// Same drill as stage 4, but it returns to stage 6.
			case 61:
				if (controlType == 0)
				{
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_HOLD_TO_LAND);


					if (newcon.action == true && player1Controller.isGrounded == true)
					{
						slugSpent = timeStep - slugTotal;
					}
					else
					{
						slugSpent = 0;
						slugTotal = (int)timeStep;
					}
				}
				else
				{
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_RELEASE_TO_LAND);

					if (newcon.action == false && player1Controller.isGrounded == true)
					{
						slugSpent = timeStep - slugTotal;
					}
					else
					{
						slugSpent = 0;
						slugTotal = (int)timeStep;
					}
				}
				if (slugSpent >= 10)
				{
					tutorialStage = 6;
					  
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
			
			
			// Passes to stage 12 if the player touches the next platform after the expected input
			// was seen, otherwise to stage 61 for more practice.
			case 7:		// baby steps - introduce Hovering
				slugSpent = timeStep - slugTotal;					
				startLanding = true;
				  
				if (controlType == 0)
				{
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_LAND_ON_THE_NEXT_PLATFORM);

					if (newcon.action == true)
						isHolding = true;
				}
				else
				{
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_LAND_ON_THE_NEXT_PLATFORM);

					if (newcon.action == false)
						isHolding = true;
				}
				  
				if (newcon.actionup == true)
					isHolding = false;
				
				if (player1Controller.isGrounded == true)
				{
					if (isHolding == true)
					{
						tutorialStage = 12;
						  
						slugSpent = 0;
						slugTotal = (int)timeStep;
					}
					else
					{
						tutorialStage = 61;
						  
						slugSpent = 0;
						slugTotal = (int)timeStep;
						  
						startLanding = false;
						isHolding = false;
					}
				}
				break;
			
				
			  
			// Shows the jump prompt for slugGoal_Sprint8 platforms, then goes to stage 9.
			case 8:		// baby steps - Realize what sprint jumping is
				slugSpent = timeStep - slugTotal;					
				textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_JUMP);

				slugSpent = timeStep - slugTotal;					
				  
				if (slugSpent >= slugGoal_Sprint8)
				{
					tutorialStage = 9;
					startLanding = false;
					
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
			
			// Only this stage uses updateSlugCurve, so platform heights and gaps come from
			// segments indexed by slugSpent.
			case 9:
				textMesh1.text = consecutiveLandings+" / "+consecutiveJumpsToWin;
				
				// A fall rebuilds the track lower from the rearmost platform, reactivates every
				// platform and restarts the count via stage 10.
				if (player1.position.y + slugSize < levelHeight * slugSize)
				{
					slugTotal = (int)timeStep;
					slugSpent = 0;
					  
					levelHeight -= HoleDeep;
					holeHeight = 0;
					  
					lastSlug = 0;
					for ( i = 0 ; i < nSlug ; i++ )
						if (getSlugObject(i).transform.position.z < getSlugObject(lastSlug).transform.position.z)
							lastSlug = i;
					  
					slugAllocation.x = 0;
					slugAllocation.y = 0;
					slugAllocation.z = 0;
					
					  
					hasLanded = false;
					startLanding = false;
					
					for ( i = 0 ; i < nSlug ; i++ )
						getSlugObject(i).SetActive(true);
					  
					consecutiveLandings = 0;
					  
					  
					tutorialStage = 10;
				}
				
				  
				// Counts each new touchdown once, using the hasLanded latch.
				if (startLanding == true)
				{
					if (player1Controller.isGrounded == true && hasLanded == false)
					{
						consecutiveLandings++;
						hasLanded = true;
					}
					
					if (player1Controller.isGrounded == false) {
						hasLanded = false;
					}
				}
				
				if (slugSpent > LandTestLimitBegin) {
					startLanding = true;
				}
				
				// After a 40-platform round without a fall, stage 11 judges the landings.
				if (slugSpent > CumulativeHolesLenght)
				{
					tutorialStage = 11;
					  
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				
				slugSpent = timeStep - slugTotal;					
				
				break;
			  
			// Blank pause of CumulativeHolesLenght platforms before the stage 9 course starts
			// again.
			case 10:
				textMesh1.text = "";
				
				slugSpent = timeStep - slugTotal;
				if (slugSpent >= CumulativeHolesLenght)
				{
					slugSpent = 0;
					slugTotal = (int)timeStep;
					  
					tutorialStage = 9;
				}
				
				slugSpent = timeStep - slugTotal;					
				break;
			  
			// Shares the fall reset of stage 9. After 18 platforms, at least
			// consecutiveLandingsToWin landings finish the tutorial; otherwise the message shows
			// until platform 40, when stage 9 restarts with the count cleared.
			case 11:
				textMesh1.text = "";
				
				slugSpent = timeStep - slugTotal;
				if (player1.position.y + slugSize < levelHeight * slugSize)
				{
					slugTotal = (int)timeStep;
					slugSpent = 0;
					  
					levelHeight -= HoleDeep;
					holeHeight = 0;
					  
					lastSlug = 0;
					for ( i = 0 ; i < nSlug ; i++ )
						if (getSlugObject(i).transform.position.z < getSlugObject(lastSlug).transform.position.z)
							lastSlug = i;
					  
					slugAllocation.x = 0;
					slugAllocation.y = 0;
					slugAllocation.z = 0;
					
					  
					hasLanded = false;
					startLanding = false;
					
					for ( i = 0 ; i < nSlug ; i++ )
						getSlugObject(i).SetActive(true);
					  
					consecutiveLandings = 0;
					
					slugSpent = 0;
					slugTotal = (int)timeStep;
					  
					tutorialStage = 10;
				}
				
				  
				if (slugSpent > LandTestLimitEnd)
				{
					if (consecutiveLandings >= consecutiveLandingsToWin)
					{
						slugSpent = 0;
						slugTotal = (int)timeStep;
						tutorialStage = 999;
					}
					else
					{
						textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_LAND_ON_EACH_PLATFORM);

						if (slugSpent >= CumulativeHolesLenght)
						{
							slugSpent = 0;
							  
							consecutiveLandings = 0;
							  
							slugTotal = (int)timeStep;
							startLanding = false;
							tutorialStage = 9;
						}
					}
				}
				else
				{
					textMesh1.text = consecutiveLandings+" / "+consecutiveJumpsToWin;
					  
					if (startLanding == true)
					{
						if (player1Controller.isGrounded == true && hasLanded == false)
						{
							consecutiveLandings++;
							hasLanded = true;
						}
						
						if (player1Controller.isGrounded == false) {
							hasLanded = false;
						}
					}
				}
				break;
			
			// Blank pause of 10 platforms that clears the landing state before stage 13.
			case 12:
				textMesh1.text = "";
				
				slugSpent = timeStep - slugTotal;
				  
				if (slugSpent >= 10)
				{
					tutorialStage = 13;
					slugSpent = 0;
					slugTotal = (int)timeStep;
					
					startLanding = false;
					hasLanded = false;
					consecutiveLandings = 0;
				}
				break;
				
				
			// Shows the raw slugSpent and levelHeight values and lowers the level by HoleDeep
			// every 40 platforms.
			case 121:
				textMesh1.text = "SS["+slugSpent+"]_LH["+levelHeight+"]";
				slugSpent = timeStep - slugTotal;
				
				if (slugSpent >= 40)
				{
					levelHeight -= HoleDeep;
					
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
				
			// Prompts are timed by last frame's slugSpent: jump text from 6 to 34 platforms, then
			// the release prompt from 37 to 49.
			case 13:
				
				if ((slugSpent > 5) && (slugSpent < 35))
					textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_JUMP);
				else
					textMesh1.text = "";
				  
				if ((slugSpent >= 37) && (slugSpent < 50))
				{
					if (controlType == 0)
					{
						textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_RELEASE_TO_JUMP);
						
						if (newcon.action == true)
							isHolding = true;
					}
					else
					{
						textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_RELEASE_TO_JUMP);
						
						if (newcon.action == false)
							isHolding = true;
					}
				}
				  
				
				slugSpent = timeStep - slugTotal;
				
				// Shapes the upcoming platforms from height_landing_curve at the current step.
				holeHeight = (int)height_landing_curve.Evaluate(slugSpent);
				
				if (player1.position.y + slugSize < levelHeight * slugSize)
				{
					slugTotal = (int)timeStep;
					slugSpent = 0;
					  
					levelHeight -= HoleDeep;
					holeHeight = 0;
					  
					lastSlug = 0;
					for ( i = 0 ; i < nSlug ; i++ )
						if (getSlugObject(i).transform.position.z < getSlugObject(lastSlug).transform.position.z)
							lastSlug = i;
					
					  
					slugAllocation.x = 0;
					slugAllocation.y = 0;
					slugAllocation.z = 0;
					
					
					
					for ( i = 0 ; i < nSlug ; i++ )
						getSlugObject(i).SetActive(true);
					  
					consecutiveLandings = 0;
					
					slugSpent = 0;
					slugTotal = (int)timeStep;
					  
					tutorialStage = 131;
				}
				
				
				// Touchdowns count only after platform 35; past platform 65, at least
				// consecutiveLandingsToWin of them end the tutorial.
				if (slugSpent > 35)
					startLanding = true;
				
				  
				if (startLanding == true)
				{
					if (player1Controller.isGrounded == true && hasLanded == false)
					{
						consecutiveLandings++;
						hasLanded = true;
					}
					
					if (player1Controller.isGrounded == false) {
						hasLanded = false;
					}
				}
				
				if (slugSpent > 65)
				{
					if (consecutiveLandings >= consecutiveLandingsToWin)
					{
						slugSpent = 0;
						slugTotal = (int)timeStep;
						
						tutorialStage = 999;
					}
				}
				break;
			  
			  
			// Holds the landing state cleared while the fallen player is airborne, then returns to
			// stage 12 on touchdown.
			case 131:
				textMesh1.text = "";
				
				slugSpent = timeStep - slugTotal;
				startLanding = false;
				hasLanded = false;
				consecutiveLandings = 0;
				
				if (player1Controller.isGrounded == true)
				{
					tutorialStage = 12;
					slugSpent = 0;
					slugTotal = (int)timeStep;
				}
				break;
				
				
			// The prompt stays up for 30 platforms before the exit begins.
			case 999:
				textMesh1.text = GUI_Service.getString(GUI_Service.StringEnum.TUT_WELL_DONE);
				
				slugSpent = timeStep - slugTotal;
				if (slugSpent >= 30)
				{
					// Moves 2% of the remaining distance each frame, so the approach to 0 slows as
					// it nears.
					textPositionZ = Mathf.Lerp(textPositionZ, 0, 0.02f);
					if (!tutorialendbool) tutorialEnd();
				}
				break;
			
			default:
				Debug.Log ("[ERROR] Tutorial Stage not recognized");
				break;
		}
	}
	
	
	
	
	/// <summary>
	/// Recycles each platform whose midpoint the player has passed, e.g. a platform at z 80 with
	/// slugSize 40 moves once the player is past z 100.
	/// </summary>
	private void updateSlug()
	{
		for ( int s = 0 ; s < nSlug ; s++ )
		{
			GameObject pltf = getSlugObject(s);
			// Fetched inside the loop, so a platform moved earlier in the same pass becomes the
			// anchor for the next one.
			GameObject lastPlatform = getSlugObject(lastSlug);
			
			if ((pltf.transform.position.z + slugSize / 2 ) < player1.position.z)
			{
				// E.g. levelHeight -10 with holeHeight 0 gives y = -400.
				int levelhp = (levelHeight + holeHeight) * slugSize;
				Vector3 posY = pltf.transform.position;
				posY.y = levelhp;
				pltf.transform.position = posY;
				
				if (holeHeight < levelHeight)
					slugEdge = s;
					
				float ltz = lastPlatform.transform.position.z + slugSize;
				Vector3 posZ = pltf.transform.position;
				posZ.z = ltz;
				pltf.transform.position = posZ;
				
				pltf.transform.position += slugAllocation;
				
				pltf.SetActive(true);
				// Each recycled platform advances the clock that tutorialProgram reads.
				timeStep++;
				lastSlug = s;
			}
		}
	}
	
	/// <summary>
	/// Stage 9 variant of updateSlug: height and presence come from segments at the current
	/// slugSpent, and slugAllocation is not added.
	/// </summary>
	private void updateSlugCurve()
	{
		for ( int s = 0 ; s < nSlug ; s++ )
		{
			if ((getSlugObject(s).transform.position.z + slugSize / 2 ) < player1.position.z)
			{
				// Also overwrites the shared holeHeight that the other stages use.
				holeHeight = (int)segments.platform_height("tutorial", slugSpent);
				int levelhp = (levelHeight + holeHeight) * slugSize;
				Vector3 posY = getSlugObject(s).transform.position;
				posY.y = levelhp;
				getSlugObject(s).transform.position = posY;
				
				float ltz = getSlugObject(lastSlug).transform.position.z + slugSize;
				Vector3 posZ = getSlugObject(s).transform.position;
				posZ.z = ltz;
				getSlugObject(s).transform.position = posZ;
				
				// A zero landing flag deactivates the platform, which leaves a gap in the track.
				if (segments.platform_land("tutorial", slugSpent) != 0)
					getSlugObject(s).SetActive(true);
				else
					getSlugObject(s).SetActive(false);
					
				timeStep++;
				lastSlug = s;
			}
		}
	}

	/// <summary>
	/// Marks this object's position in the editor with a red sphere of radius 1.
	/// </summary>
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 1);
	}

	/// <summary>
	/// Platforms move before the stage logic, so a stage sees the timeStep that already includes
	/// this frame's recycles.
	/// </summary>
	public void Update()
	{
		// First, Update the Transform Positions
		
		if (tutorialStage == 9)
			updateSlugCurve();
		else
			updateSlug();
		
		// Then, Control the Tutorial Stages
		tutorialProgram();
	}
	
	/// <summary>
	/// Stores welldone = 1 in PlayerPrefs, marks the level complete on LS, selects the PLAY menu
	/// and fades out to "MENU_MOBILE".
	/// </summary>
	public void tutorialEnd()
	{
        PlayerPrefs.SetInt("welldone",1);
        tutorialendbool = true;
        LS.endLevelManaged = false;
        LS.isLevelComplete = 1;
        MenuManager.firstMenu = MenuManager.Menu.PLAY;
        Fade.FadeOut("MENU_MOBILE");
	}
    
}
