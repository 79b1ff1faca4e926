using UnityEngine;
using System.Collections;

public class BaseMenu : MonoBehaviour{
	
	protected string[] buttonLabels;
	protected int selectedButtonInt;
	protected float t;
	
	protected float animationTime;
	
	protected Rect[] buttonRect;
	protected float[] selectTextureWidht;
	
	protected bool buttonClick = false;
	protected System.Action[] clickAction;
	
	protected Rect menuRect;
	protected int lastBtn = 0;
	protected bool unlocked = true;
	protected bool requestPurchase;
	
	private float deltaTime;

	// The messages and steps the menus built on this one override.
	public virtual void Awake () {}
	public virtual void Start () {}
	public virtual void OnEnable () {}
	public virtual void OnGUI () {}
	public virtual void LateUpdate () {}
	public virtual void Show () {}
	public virtual void UpdateRank () {}
	public virtual IEnumerator CaptureScreenshot () { yield break; }
	public virtual IEnumerator StopRecording () { yield break; }
	public virtual IEnumerator ReturnToMenuTimeout () { yield break; }
	public virtual IEnumerator ResetLevelTimeout () { yield break; }
	public virtual IEnumerator ReturnToCabinetMenu () { yield break; }
	public virtual IEnumerator ReturnToMenu () { yield break; }
	public virtual IEnumerator ResetLevel () { yield break; }
	public virtual IEnumerator PlayerReachedTarget (Transform player) { yield break; }
	public virtual IEnumerator ResetPlayerPosition (int index) { yield break; }

	public virtual void Update ()
	{
		// Unscaled time keeps menu navigation and animations running when Time.timeScale is 0.
		deltaTime = Time.unscaledDeltaTime;

		animationTime+=deltaTime;
		
		//controlla lo scorrerimento del menu col teclato ( per PC )
		bool joyAlzato = Input.GetAxisRaw("MovementY")>0;
		bool joyAbbassato = Input.GetAxisRaw("MovementY")<0;
		
		bool canMove=false;
		
		//Se uno dei due è alzato o abbassato
		if(joyAlzato || joyAbbassato)
		{
			//delay between movement
			t-=deltaTime;
			// The first press moves at once because t is 0; holding the input repeats every 0.3 s.
			if(t<0)
			{
				canMove=true;
				t=0.3f;
			}
		}
		else
		{
			//setta il tempo a 0, cosi del che l'input sarà ritardato
			//solo in presenza di un movimento
			t=0;
		}
		
		if(canMove&&!buttonClick)
		{
			//controlla che la selezione del menù non superi i limiti
			if(joyAlzato&&selectedButtonInt>0)
			{
				selectedButtonInt--;
			}
			else if(joyAbbassato&&selectedButtonInt<buttonLabels.Length-1)
			{
				selectedButtonInt++;
			}
		}
		
		//controlla l'azione Submit ( space key )
		if(((!buttonClick)
			&&InputManager.IsMenuAction())
			&&selectedButtonInt!=-1)
			onClick(selectedButtonInt);
	}
	
	//invocata quando si preme il pulsante (o touch)
	public virtual void onClick(int btn)
	{
		// A second click during the animation is ignored until the action has run.
		if(!buttonClick)
		{
			buttonClick = true;
			selectedButtonInt = btn;
			//setta il tempo d'animazione a 0
			animationTime = 0;
		}
	}
	
	/// <summary>
	/// Eases out from 0 toward 1: it is 0.5 at t = lenght/10 and about 0.999 at t = lenght.
	/// </summary>
	public virtual float animFunction(float t, float lenght)
	{
		return -Mathf.Pow(2, -10 * t / lenght) + 1;
	}
	
	//metodo che aggioranaggiorna l'animazione del bottone
	public virtual void buttonAnimationUpdate(Texture aTexture, int btnNum)
	{
		// Only Repaint events draw and change widths, so layout and input events leave them
		// untouched.
		if(Event.current.type == EventType.Repaint)
		{
			if(buttonClick)
			{
				Rect pos = new Rect(buttonRect[selectedButtonInt]);
				Rect out1 = new Rect(pos);
				
				bool end = false;
				
				// The click lasts 0.4 s; xMin trails xMax by 0.4/3 s, so the bar sweeps right and
				// ends near zero width.
				if(animationTime > 0.4f)
				{
					end = true;
				}
				else
				{
					//aggiorna la grandezza della texture
					out1.xMin = pos.x + Mathf.Max(0, pos.width * animFunction(animationTime - 0.4f/3, 0.4f - 0.4f/3));
					//aggiorna la xMax
					out1.xMax = pos.x + Mathf.Max(selectTextureWidht[selectedButtonInt], pos.width * animFunction(animationTime, 0.4f - 0.4f/3));
				}
				
				//se l'animazione ha raggiunto il suo scopo
				if(end && !(clickAction == null))
				{
					//resetta larghezza
					out1.width = 0;
					//disabilita l'animazione su questo bottone
					buttonClick = false;
					//resetta larghezza
					selectTextureWidht[selectedButtonInt] = 0;
					//invoca l'evento Click()
					clickAction[selectedButtonInt]();
				}
				
				//disegna la texture
				GUI.DrawTexture(out1, aTexture);
			}
			else
			{
				if(InputManager.IsMouseActive())
				{
					//trova il bottone selezionato da un touch
					selectedButtonInt = GUI_Service.getButtonTouched(buttonRect, 0, btnNum, lastBtn);
					lastBtn = selectedButtonInt;
				}
				
				//se viene premuto un bottone tra quelli da 0 a btnNum
				if(selectedButtonInt != -1)
				{
					Rect out1 = new Rect(buttonRect[selectedButtonInt]);
					
					if(selectTextureWidht[selectedButtonInt] < GUI_Service.getButtonSelectorWidth())
					{
						// Grows by 5 times the remaining gap per second: with 100 remaining and
						// 0.02 s elapsed, it gains 10.
						selectTextureWidht[selectedButtonInt] = 
							selectTextureWidht[selectedButtonInt] + 
							(deltaTime)*
								((GUI_Service.getButtonSelectorWidth()-
									selectTextureWidht[selectedButtonInt])*5);
					}
					
					selectTextureWidht[selectedButtonInt] = Mathf.Clamp(selectTextureWidht[selectedButtonInt], 0, GUI_Service.getButtonSelectorWidth());
						
					//aggiorna la grandezza della texture
					out1.width = selectTextureWidht[selectedButtonInt];
					
					//disegna la texture alla sua grandezza
					GUI.DrawTexture(out1, aTexture);
				}
			}
			
			//spegnimento texture 
			for(int i=0; i<btnNum; i++)
			{
				//check su ultimo bottone premuto e che la texture sia apparsa
				if(i != selectedButtonInt && selectTextureWidht[i]>0)
				{
					Rect out1 = new Rect(buttonRect[i]);
					
					//aggiorna la grandezza della texture
					out1.width = selectTextureWidht[i];
					
					//disegna la textura alla sua dimensione
					GUI.DrawTexture(out1, aTexture);
					
					//controlla se le texture sono totalmente spente
					if(selectTextureWidht[i] > 1)
						selectTextureWidht[i] = selectTextureWidht[i] - 
						(deltaTime)*
										(selectTextureWidht[i]*5);
					else
						selectTextureWidht[i] = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// btn_num must not exceed the lengths of buttonRect and selectTextureWidht.
	/// </summary>
	public virtual void cleanButtonRect(int btn_num)
	{
		Rect zeroRect = new Rect(0, 0, 0, 0);
		
		for(int i=0; i<btn_num; i++)
		{
			buttonRect[i] = zeroRect;
			selectTextureWidht[i] = 0;
		}
	}
}
