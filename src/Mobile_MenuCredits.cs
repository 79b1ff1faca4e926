/*
 * Scrolls a fixed block of credits text by itself, and returns to the main menu from a back button
 * or Escape. Update moves a single scalar, position, and copies it into scrollViewVector; OnGUI
 * then passes scrollViewVector to GUILayout.BeginScrollView and stores what it returns. On mobile,
 * Update adds touch dragging with momentum and elastic bounds that let the text go past either end
 * and then pull it back. Padding above and below the text gives those overscroll zones room inside
 * the scroll view. On other platforms the text drifts at a steady speed unless the left mouse
 * button is held.
 */
using System;
using UnityEngine;

public class Mobile_MenuCredits : GUI_MenuBase {
	private const int BTN_BACK = 0;
	private const int BTN_NUM = 1;
	
	private const string creditsText="A GAME BY BRIGHTFERN GAMES\n\nTOMAS VELLANDER \nORESTE MALVERNI\n\n-ADDITIONAL PROGRAMMING-\nIVAR LOSKEN\nTHE LANTERNIST\nBERNARD OKAFELT\n\n-FOTONICA MOBILE SHADER-\nHOLLIS PRENDERBY\nprenderbystudio.example\n\n-SOUNDTRACK-\n\nCORWIN DELAPORTE\nAurelia - \"Fotonica Theme\"\nEmilia - \"Endless \"\nSalaria - \"Distort\"\n\nKAZEMURA / RYOTA SHINAGAWA\nMissori - \"Tangible\"\nBande Nere - \"Intangible\"\n\nEMIDIO TRAVANTI\nBrenta - \"Cosenz\"\nSamples from Thicket:Classic\napps.samplestudio.example/thicketclassic\nAffori - \"Cavour\"\nInganni - \"Cairoli\"\nCadorna - \"Cadorna\"\nPalestro - \"Isola\"\nRomolo - \"Memorie\"\n\n-ADDITIONAL ART-\nSILVANO PERTUCCI\nRENZO QUARELLO\n\n-PORTS TO DEVICES-\nIVAR LOSKEN\n\n-JAPANESE LOCALIZATION-\nMAYA TORVELD & OWEN TORVELD\n\n-SPANISH LOCALIZATION-\nLUPE ARAMBIDE\n\n-FRENCH LOCALIZATION-\nGASTON BRIVELLE\n\n-GERMAN LOCALIZATION-\nHILDE WANKMAYR\n\n-CHINESE LOCALIZATION-\nJADE HARBOR STUDIO\nwww.jadeharborstudio.example\n\n-RUSSIAN LOCALIZATION-\nVERA SOKOLINA\n\n-KOREAN LOCALIZATION-\nJIHOON PARAK\n\n-PORTUGUESE LOCALIZATION-\nRUI TEOFILO BARRETO\n\n-SPECIAL THANKS-\nBRENNAN COLDWELL\nELIOT MARSHBANK\nPIETER VAN ROSSLE\nDARIUS OKONKWE\nARMANDO VELTRICI\nARMANDO SCALVINI\nTOBIAS RENNICK\nTOBIAS GARRITY\nMERRICK\nCLARA BENVENUTI\nVERA SOKOLINA\nETTORE PALUMBI\nSELENE WARBECK\nGORDON HALSTEAD\nMAGNUS ÖSTERLING\nTULLIO MARINETTO\nFENWICK ARDEN\nCRANIO CREATIONS\nSAMSON TREVELYAN\nCORDELL\nLEWIS PANTANGELO\nRUPERT ASHCOMBE\nORAZIO BELLINZONA\nORAZIO MONTICELLI\nBRUNO CASTELVERDE\nE-LUDO\nOTTAVIA SPINARDI\nDARIO VENTURELLI\nELIO GRANZOTTO\nCESARE UGO MARCHETTI \nCESARE FONTANELLA\nRAFFAELE BERTOLINI\nSANDRO PELLIZZARI\nWADE HOLLOWAY\nMIRANDA OAKSHOTT\nCONRAD BELLWETHER\nTRENT MALLORY\nHUGO LAMBRIDGE\nFRIEDRICH ALTENSTEIG\nSTIG BJÖRKVALL\nNATHAN PRESCOTT\nROSALIND VARGA\nAMEDEO CORSINI\nGINEVRA\nTESSA WINTERBOURNE\nMARCO ZANOLLI\nMARCO TEODORO SALVI\nROSANNA E VITTORIO\nENZO CARRADINI\nERWIN TAUBLINGER\nREX FAIRWEATHER\nLORIS GHIRARDELLI\nNEVIO TRAMONTIN\nBAUDOUIN VERHAEGE\nNEOLUDICA STAFF\nLIAM D'ALESSIO\nALVISE FERRANTINI\nELIJAH MONTROSE\nGIACOMO BERTELLI\nGERARD MOULINIER\nCASEY BRAMWORTH\nVINCENT HARGROVE\nPLAYISM\nDOUGLAS O'FLAHERTY\nOWAIN PRYCE\nGARRETT LYLE HOLBROOK\nANSELMO\nBRUMALIA\nHIROKI TANABASHI\nWESTBROOKE\nIMOGEN CRASKE\nQUILLMARE\nLEON FAIRCHILD\nKONRAD HEILMANN\nARTURO VENTIMIGLIA\nSETH ORMEROD\nJUDD KINSELLA\nINDIEVAULT COMMUNITY\nTIGSOURCE COMMUNITY\nOUYA Inc.\n\nPLAY ICON BY QUENTIN HALVORSEN\n\nTITILLIUM FONT\nBy Accademia di Belle Arti di Urbino\n\nSUPERPOINT BY LORENZ OBERHAMMER\n\nFOR MORE INFO VISIT WWW.BRIGHTFERN.EXAMPLE\n\nTHANK YOU FOR PLAYING!\n\n©2010-2014 BRIGHTFERN GAMES S.R.L. \nALL RIGHTS RESERVED";

	public GUISkin guiSkin;
	public GUISkin guiSkinStandalone;
	public Texture aTexture;

	private bool isTouching;
	// scroll Alpha
	protected float position;
	/// <summary>
	/// Sets the size of the overscroll zone at each end. The top bound is SCROLL_RANGE itself, and
	/// drag resistance grows with distance past a bound: 100 beyond it, a drag moves at 1 - 100/200
	/// = half speed.
	/// </summary>
	protected float SCROLL_RANGE = 200f;
	// scroll kinetics
	protected float velocity;
	protected float oldvelocity;
	protected float currentmousepoint;
	protected float translatedmousedownpoint;
	
	protected float contentHeight;			
	protected float bottomSpace;
	
	void Start () {
		backAction = delegate{ChangeMenu(MenuManager.Menu.MAIN);};
		selectTextureWidht = new float[BTN_NUM];
		buttonRect = new Rect[BTN_NUM];
		
		for(int i = 0; i < BTN_NUM; i++){
			selectTextureWidht[i] = 0; 
		}
		
		clickAction = new Action[]{
			delegate{	
				ChangeMenu(MenuManager.Menu.MAIN);
			}};
		
		// Scrolling starts at the top bound, not at zero.
		scrollViewVector = new Vector2(0f, SCROLL_RANGE);
		oldViewVector = new Vector2(0f, SCROLL_RANGE);
		position = SCROLL_RANGE;
		// The content height is an estimate, not a measurement: seven times the longer screen
		// side, so 1920x1080 gives 13440. It is used only for the lower scroll bound.
		contentHeight = Math.Max(Screen.height, Screen.width) * 7.0f;
	}

	void OnEnable(){
		position = SCROLL_RANGE;
		entered = false;
		title = GUI_Service.getString (GUI_Service.StringEnum.CREDITS);
	}

	void Update()
	{
		// isTouching is true while any touch exists, or on the frame the left mouse button goes
		// down.
		if (Input.touchCount > 0 || Input.GetMouseButtonDown (0)) {
			isTouching = true;
		} else {
			isTouching = false;
		}
		if(GUI_Service.isMobilePlatform()){
			// On the frame a touch begins, both anchors are set to its y, so the first drag delta
			// is zero and the list does not jump.
			if (Input.GetMouseButtonDown (0) && Input.touchCount > 0) {
				Touch touch = Input.touches[0];
				translatedmousedownpoint = touch.position.y;
				currentmousepoint = touch.position.y;
			}
			
			float boxheight = GUI_Service.getMenuRect().height;
			float scrollabove = SCROLL_RANGE;
			// This is the farthest position that still shows the last screenful: contentHeight
			// 13440 and box height 900 give 200 + 13440 - 900 = 12740.
			float scrollbelow = SCROLL_RANGE + contentHeight - boxheight;
			
			// With nothing touching and no backward motion, auto-scroll resumes at 50 units per
			// second until it comes within 20 of the lower bound.
			if(!isTouching && velocity >= 0f && position < scrollbelow - 20f){
				velocity = 50.0f;
			}
			if(Input.touchCount > 0){
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Moved) {
					currentmousepoint = touch.position.y;
				}
				float mousedelta = currentmousepoint - translatedmousedownpoint;
				// Velocity is the finger's movement this frame divided by the frame time, and the
				// anchor then moves forward so the next frame measures only new movement.
				velocity = mousedelta / Time.deltaTime;
				translatedmousedownpoint = currentmousepoint;
				
				//add resistance when you have scrolled out of bounds
				if (position < scrollabove && velocity < 0 || position > scrollbelow && velocity > 0) {
					float dist = position < scrollabove ? scrollabove - position : position - scrollbelow;
					velocity *= 1 - (Math.Abs(dist) / SCROLL_RANGE);
				}
			}else{
				// Released above the top: a velocity already heading back in is replaced by 1.5
				// times the overshoot, so 40 above the bound returns at 60 per second and slows as
				// it closes in. A velocity still heading out is pushed back at 1500 units per
				// second squared until it reverses.
				if(position < scrollabove){				//bounce back in
					if(velocity > 0){
						velocity = 1.5f * Math.Abs(scrollabove - position);
					}else{
						float acceleration = 1500f * Time.deltaTime;
						velocity += acceleration;
					}
				}else if(position > scrollbelow){
					if(velocity < 0){
						velocity = -1.5f * Math.Abs(position - scrollbelow);
					}else{
						float acceleration = 1500f * Time.deltaTime;
						velocity -= acceleration;
					}
				}else{									//start inertia
					// Inside the bounds, friction of 100 units per second squared brings velocity
					// toward zero and snaps it to 0 instead of letting it change sign.
					float acceleration = 100f * Time.deltaTime;
					if(acceleration > Math.Abs(velocity)){
						velocity = 0;
					}else{
						velocity -= ((velocity > 0)?1:-1) * acceleration;
					}
				}
				oldViewVector = scrollViewVector;
			}
			position += velocity * Time.deltaTime;
			scrollViewVector.y = position;
		}else{
			// Holding the left mouse button pauses the drift; otherwise position advances 50 units
			// per second from wherever the scroll view last left scrollViewVector.
			if(!Input.GetMouseButton(0)){
				position = scrollViewVector.y + 50.0f * Time.deltaTime;
				scrollViewVector.y = position;
			}
		}
		
		base.Update();
	}
	
	void OnGUI()
	{
		GUI.skin = guiSkin;
		
		if(!entered){
			MenuEnter();
			entered = true;
		}
		
		menuRect = GUI_Service.getMenuRect();
		
		// Nine button slots less one margin; the value is used only in portrait, to measure the
		// empty screen below the menu.
		int wholeHeight = (int)(GUI.skin.button.fixedHeight + GUI.skin.button.margin.top) * 9 - GUI.skin.button.margin.top;
		if (!GUI_Service.isLandscape ()) {
			bottomSpace = Screen.height - (menuRect.y + wholeHeight);
		}
		
		GUILayout.BeginArea (menuRect);
		GUILayout.Label(title, "standaloneTitle");
		GUILayout.Space (GUI_Service.getMargin ());

		GUI.skin = guiSkinStandalone;
		
		scrollViewVector = GUILayout.BeginScrollView(scrollViewVector);

		GUI.skin = guiSkin;

		GUILayout.BeginVertical ();
		// The leading padding is 2 × SCROLL_RANGE = 400, reduced in portrait by bottomSpace. The
		// trailing space of one menu height lets the last lines scroll up past the top.
		float topSpace = SCROLL_RANGE * 2;
		if( !GUI_Service.isLandscape ()) {
			topSpace -= bottomSpace;
		}
		GUILayout.Space (topSpace);
		
		GUILayout.Box(creditsText, "credits");

		GUILayout.Space(menuRect.height);
		GUILayout.EndVertical ();

		GUILayout.EndScrollView();
		
		GUILayout.FlexibleSpace ();
		
		GUILayout.BeginHorizontal();

		GUILayout.FlexibleSpace();
		if (GUILayout.Button(GUI_Service.getString(GUI_Service.StringEnum.BACK), "bottom_right"))
		{
			onClick(BTN_BACK);
		}
		getButtonPos(BTN_BACK);
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space (GUI_Service.getMargin ());
		
		buttonAnimationUpdate (aTexture, BTN_NUM); 
		
		GUILayout.EndArea ();

		// Escape triggers the same action as the back button.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			onClick(BTN_BACK);
		}
	}
	
	private void getButtonPos (int btn) {
		if(Event.current.type == EventType.Repaint){
			buttonRect [btn] = GUILayoutUtility.GetLastRect ();
		}
	}
}
