/*
 * Base behaviour for the immediate-mode menus. Each frame, Update reads InputManager for back, for
 * directional moves on a repeat timer and for the action button. On two-page menus with hasSwipe
 * set, it also turns horizontal touch drags into a scrollPosition.x that eases toward one of two
 * page stops. onClick only starts a click: subclasses call buttonAnimationUpdate from OnGUI, which
 * draws the selector texture over buttonRect entries, plays the sweep from updateClickAnimation
 * and then runs the matching clickAction. ChangeMenu and MenuEnter run coroutines that slide the
 * title style's bottom margin and trim the title out or back in, while buttonRect,
 * selectTextureWidht and clickAction are parallel arrays indexed by button.
 */
using UnityEngine;
using System.Collections;

public class GUI_MenuBase : MonoBehaviour
{
    /// <summary>
    /// Line count that subclasses pass to GUI_Service.getMenuRect when sizing their standalone menu
    /// area.
    /// </summary>
    protected const int	LINES_STANDALONE = 7;
    /// <summary>
    /// Horizontal pixels a touch must travel from where it began before dragging moves the pages;
    /// smaller jitters leave scrollPosition alone.
    /// </summary>
    protected const float scrollThreshold = 20f;
    /// <summary>
    /// Minimum last-frame horizontal touch delta, in pixels, for a release to count as a flick that
    /// snaps to a page.
    /// </summary>
    protected const float flickThreshold = 5f;

    /// <summary>
    /// Index into buttonRect of the highlighted button; -1 means none, and the action button is
    /// ignored while it is -1.
    /// </summary>
    protected int  	selectedButtonInt = 0;
    /// <summary>
    /// True from onClick until the click animation finishes; while set, navigation, further clicks
    /// and hover selection are held off.
    /// </summary>
    protected bool 	buttonClick = false;
    protected Rect 	menuRect;
    /// <summary>
    /// Last button found under the mouse, passed as the default customLastBtn to
    /// GUI_Service.getButtonTouched.
    /// </summary>
    protected int	lastBtn = 0;
    /// <summary>
    /// Seconds since the last click; onClick zeroes it and updateClickAnimation reads it to time
    /// the sweep.
    /// </summary>
    protected float	animationTime;
    protected Rect[] buttonRect;
    /// <summary>
    /// Current selector width per button; it grows toward GUI_Service.getButtonSelectorWidth on the
    /// selected button and decays on the others.
    /// </summary>
    protected float[] selectTextureWidht;
    protected System.Action[] clickAction;
    protected System.Action prevPageAction;
    protected System.Action nextPageAction;
    /// <summary>
    /// Optional hook told which directions were held on each repeat step, for menus whose layout is
    /// not one vertical list.
    /// </summary>
    protected MoveSelectionDelegate customSelection;
    protected int menuButtonWidth;
    protected System.Action backAction;
    protected bool canMenuBack = true;
    protected bool entered = false; // is the page entered?
    /// <summary>
    /// Page shown by the two-page swipe, 0 or 1; it decides which stop scrollGoal returns to after
    /// an orientation change.
    /// </summary>
    protected int currentPage = 0;
    protected int PAGE_NUM;

    protected string title;
    protected string[] pageTitle;
    /// <summary>
    /// Countdown for directional auto-repeat while a direction is held.
    /// </summary>
    private float t;

    public delegate void MoveSelectionDelegate(bool up, bool down, bool left, bool right);
    protected bool defaultSelected = true;

    protected Vector2 scrollPosition = Vector2.zero;
    protected float scrollPositionOld;
    protected float scrollPositionDelta;
    protected Vector2 scrollViewVector = Vector2.zero;
    protected Vector2 oldViewVector = Vector2.zero;
    private bool canScroll = true;
    protected float scrollMargin = 100f;
    /// <summary>
    /// Page stop that scrollPosition.x eases toward; it is either the low or the high limit
    /// computed in Update.
    /// </summary>
    protected float scrollGoal = 0f;
    /// <summary>
    /// Touches lying farther from the screen top than this plus menuRect.yMin do not drag the
    /// pages.
    /// </summary>
    protected float verticalTouchLimit;
    protected Vector3 lastPosition = Vector3.zero;
    protected Vector2 firstTouch = Vector2.zero;
    protected Vector2 touchDelta = Vector2.zero;
    protected Vector3 firstPosition = Vector3.zero;
    protected bool unlocked = true;
    protected bool canMove = false;
    protected bool hasSwipe = false;
    protected bool landscape;
    protected bool unlockGUI = false;

    /// <summary>
    /// Title slide speed, in screen heights per second.
    /// </summary>
    private float menuSpeed = 3f;
    /// <summary>
    /// Set when the menu starts sliding out and cleared when MoveMenuIn ends, so mouse hover cannot
    /// change the selection mid-slide.
    /// </summary>
    private bool menuMoving = false;

    public void Update()
    {
        // Back runs the menu's backAction; a menu without one routes it through onClick on the
        // last button, so the last entry in buttonRect is treated as the back button.
        if (canMenuBack && InputManager.IsMenuBack())
        {
            if (backAction != null)
            {
                backAction();
                // The menu it opens this frame must not take the same press as its own back.
                InputManager.ResetInput();
            }
            else onClick(buttonRect.Length - 1, false);
        }
        // This advances every frame, so after a click it counts the seconds used by
        // updateClickAnimation.
        animationTime += Time.deltaTime;
		bool up = InputManager.IsUp(0);
		bool down = InputManager.IsDown(0);
		bool right = InputManager.IsRight(0);
		bool left = InputManager.IsLeft(0);
        bool move = false;

		// On the first held frame t is 0, so it drops below zero and the move happens at once,
		// then t rearms to 0.35 s. Holding repeats every 0.35 s, and releasing zeroes t so the
		// next press acts immediately.
		if(InputManager.IsMovingDirection())
        {
            t -= Time.deltaTime;
            if(t < 0f)
            {
                move = true;
                t = 0.35f;
            }
        }
        else
        {
            t = 0f;
        }
        
		//the gui movement is locked while unlockGUI is set
		if(!unlockGUI)
		{
			if(move && !buttonClick)
			{
				// Up and down clamp to 0 and buttonRect.Length - 1 rather than wrapping.
				if(up && selectedButtonInt > 0)
				{
					selectedButtonInt--;
				}
				else if(down && selectedButtonInt < buttonRect.Length - 1)
				{
					selectedButtonInt++;
				}
				
				if(customSelection != null)
				{
					customSelection(up, down, left, right);
				}
				
				// Left and right page through prevPageAction or nextPageAction, when set, on the
				// same repeat timing.
				if(left && prevPageAction != null)
				{
					prevPageAction();
				}
				else if(right && nextPageAction != null)
				{
					nextPageAction();
				}
			}

			// The action button is polled every frame, independent of the repeat timer.
			if (!buttonClick && InputManager.IsMenuAction() && selectedButtonInt != -1)
			{
				onClick(selectedButtonInt);
			}
		}

        // Page 0 rests at lowLimit, a third of the screen width, and page 1 rests at lowLimit plus
        // the menu width. For example, a 900 px screen and a 600 px menu give stops at 300 and
        // 900.
        if(hasSwipe && canScroll)
        {
            scrollMargin = Screen.width/3f;
            float lowLimit = scrollMargin;
            float hightLimit = scrollMargin + GUI_Service.getMenuRect().width;

            #region menu_scroll_touchscreen
            // Touch y counts from the bottom, so Screen.height - y is the distance from the top. A
            // touch below the limit does not drag; the page keeps easing and touchDelta is cleared
            // so its release cannot flick.
            if (Input.touchCount > 0 && Screen.height - Input.GetTouch(0).position.y > verticalTouchLimit + menuRect.yMin )
            {
                scrollPosition.x = Mathf.Lerp(scrollPosition.x, scrollGoal, 10 * Time.deltaTime);
                touchDelta = Vector2.zero;
            }
            else if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // The start point is recorded, and dragging stays off until the finger crosses
                    // scrollThreshold horizontally.
                    firstTouch = Input.GetTouch(0).position;
                    canMove = false;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    touchDelta = Input.GetTouch(0).deltaPosition;

                    if (Mathf.Abs(Input.GetTouch(0).position.x - firstTouch.x) > scrollThreshold)
                    {
                        canMove = true;
                    }

                    if (canMove)
                    {
                        // Drag gain is 2 between the stops and drops past them as resistance. With
                        // a 300 px margin, x = 150 below lowLimit gives 150/300 = 0.5, and 150 px
                        // beyond the high stop gives (300 - 150)/300 = 0.5.
                        float resistanceVelocity = 2f;
                        if (scrollPosition.x < lowLimit)
                        {
                            resistanceVelocity = 1f * scrollPosition.x / scrollMargin;
                        }
                        else if (scrollPosition.x > hightLimit)
                        {
                            resistanceVelocity = 1f * (scrollMargin - (scrollPosition.x - hightLimit)) / scrollMargin;
                        }
                        // The page moves opposite to the finger, so a leftward swipe (negative
                        // delta) raises x toward page 1.
                        scrollPosition.x -= touchDelta.x * resistanceVelocity;
                    }

                    // While dragging, the target follows which half x lies in. With a 600 px
                    // menuRect and a 300 px margin, x below 600 aims at page 0.
                    if (scrollPosition.x < menuRect.width / 2 + scrollMargin)
                    {
                        scrollGoal = lowLimit;
                        currentPage = 0;
                    }
                    else
                    {
                        scrollGoal = hightLimit;
                        currentPage = 1;
                    }
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    // On release a flick overrides the half-based choice: a rightward last delta
                    // goes to page 0 and a leftward one to page 1. Otherwise the goal set while
                    // moving stands.
                    if (touchDelta.x > flickThreshold)
                    {
                        scrollGoal = lowLimit;
                        currentPage = 0;
                    }
                    else if (touchDelta.x < -flickThreshold)
                    {
                        scrollGoal = hightLimit;
                        currentPage = 1;
                    }
                }
                else
                {
                    // Stationary or cancelled touches reset the drag state.
                    touchDelta = Vector2.zero;
                    canMove = false;
                }
            }               

            if(Input.touchCount == 0)
            {
                // With no touch the page eases toward scrollGoal; the factor is capped at 0.16, so
                // each step covers at most 16 percent of the remaining distance, even on long
                // frames.
                float delta = Mathf.Min(10f * Time.deltaTime, 0.16f);
                scrollPosition.x = Mathf.Lerp(scrollPosition.x, scrollGoal, delta);
            }
            #endregion menu_scroll_touchscreen

            bool lastOr = landscape;

            if (Screen.width > Screen.height)
            {
                landscape = true;
            }
            else
            {
                landscape = false;
            }

            // The stops depend on Screen.width, so after a rotation the goal is recomputed for the
            // current page.
            if (lastOr != landscape)
            {
                if (currentPage == 0)
                {
                    scrollGoal = lowLimit;
                }
                else
                {
                    scrollGoal = hightLimit;
                }
            }

            // This is the per-frame scroll motion; onClick ignores clicks while it is a pixel or
            // more, so a swipe does not press buttons.
            scrollPositionDelta = scrollPosition.x - scrollPositionOld;
            scrollPositionOld = scrollPosition.x;
        }
    }

    /// <summary>
    /// A click on btn starts only when the swipe is settled and no click is running. Its action
    /// runs later from buttonAnimationUpdate, once the sweep finishes.
    /// </summary>
    protected void onClick(int btn, bool isLevel = false)
    {
        if (Mathf.Abs(scrollPositionDelta) < 1f && !buttonClick)
        {
            buttonClick = true;
            selectedButtonInt = btn;
            animationTime = 0;

            MenuManager.PlayButtonDown();
        }
    }

    /// <summary>
    /// The switch to menu happens only at the end of MoveMenuOut, after the slide.
    /// </summary>
    protected void ChangeMenu(MenuManager.Menu menu)
    {
        StartCoroutine(MoveMenuOut(menu));
    }

    protected void MenuEnter()
    {
        StartCoroutine(MoveMenuIn());
    }

    /// <summary>
    /// The title is pushed down by growing the standaloneTitle bottom margin from 1 to
    /// Screen.height. Each frame's step is capped at 0.016 s, so the slide takes about 21 frames or
    /// more, even when frames are slow.
    /// </summary>
    IEnumerator MoveMenuOut(MenuManager.Menu menu)
    {
        // Deselecting stops both the action button and the hover highlight during the slide.
        selectedButtonInt = -1;
        menuMoving = true;
        GUIStyle thisStyle = GUI.skin.GetStyle("standaloneTitle");
        float speed = Screen.height * menuSpeed;
        int limit = Screen.height;
        float margin = 1f;
        string originalTitle = title;
        int originalLength = title.Length;
        int newLenght = originalLength;

        while (margin < limit)
        {
            margin += speed * Mathf.Min(Time.deltaTime, 0.016f);
            thisStyle.margin.bottom = (int)margin;

            if (title.Length > 0)
            {
                // The title shortens with the distance left. A 10-character title at half height
                // gives newLenght 5 and Substring(0, 4), padded back to 10 so its width stays
                // steady; near the end, the clamp to 1 yields an empty string.
                newLenght = Mathf.Clamp((int)(originalLength * (limit - margin) / limit), 1, originalLength);
                title = originalTitle.Substring(0, newLenght - 1);
                title = title.PadRight(originalLength);
            }
            yield return null;
        }
        title = string.Empty;

        MenuManager.SetMenu(menu);
    }

    /// <summary>
    /// This reverses MoveMenuOut: the bottom margin shrinks from its current value to 0 and the
    /// title grows back, with swipe handling off until the slide ends.
    /// </summary>
    IEnumerator MoveMenuIn()
    {
        canScroll = false;
        GUIStyle thisStyle = GUI.skin.GetStyle("standaloneTitle");
        int limit = 0;

        float speed = Screen.height * menuSpeed;
        float margin = thisStyle.margin.bottom;
        string originalTitle = title;
        int originalLength = title.Length;
        int newLenght = originalLength;

        while (margin > limit)
        {
            margin -= speed * Mathf.Min(Time.deltaTime, 0.016f);
            thisStyle.margin.bottom = (int)margin;

            if (title.Length > 0)
            {
                newLenght = Mathf.Clamp((int)(originalLength * (Screen.height - margin) / Screen.height), 1, originalLength);
                title = originalTitle.Substring(0, newLenght - 1);
                title = title.PadRight(originalLength);
            }
            yield return null;
        }
        thisStyle.margin.bottom = limit;
        // The full original title is restored, since the loop's last frame can leave it truncated.
        title = originalTitle;
        canScroll = true;
        menuMoving = false;

        // Keyboard or controller users get the first button selected; with the mouse active, the
        // hover test picks instead.
        if(defaultSelected && !InputManager.IsMouseActive())
        {
            selectedButtonInt = 0;
        }
    }

    /// <summary>
    /// The button is laid out after a double margin. A null or empty label becomes the login name
    /// plus the online string when logged in, or the login string for any other status.
    /// </summary>
    protected void AddLoginButton(int btnNum, string label = "")
    {
        GUILayout.Space(GUI_Service.getMargin() * 2);
        string btnText = label;
        if (label == null || label == string.Empty)
        {
            switch (LoginManager.status)
            {
                case LoginManager.LoginStatus.STATUS_LOGGED:
                    btnText = LoginManager.loginName + " " + GUI_Service.getString(GUI_Service.StringEnum.ONLINE);
                    break;
                case LoginManager.LoginStatus.STATUS_NONE:
                default:
                    btnText = GUI_Service.getString(GUI_Service.StringEnum.LOGIN);
                    break;
            }
        }
        if (GUILayout.Button(btnText))
        {
            onClick(btnNum); 
        }
    }

    /* ANIMATIONS */

    protected void buttonAnimationUpdate(Texture aTexture, int btnNum)
    {
        // Covers buttons 0 to btnNum - 1, with lastBtn as the hover fallback.
        buttonAnimationUpdate(aTexture, 0, btnNum, lastBtn);
    }

    protected void buttonAnimationUpdate(Texture aTexture, int btnStart, int btnNum)
    {
        buttonAnimationUpdate(aTexture, btnStart, btnNum, lastBtn);
    }

    protected void buttonAnimationUpdate(Texture aTexture, int btnStart, int btnNum, int customLastBtn)
    {
        // Drawing happens only in the repaint event, so selector widths advance once per drawn
        // frame, and only buttons btnStart to btnNum - 1 are handled.
        if (Event.current.type == EventType.repaint)
        {
            if (buttonClick)
            {
                // The clicked button animates only if it lies in this call's range, so separate
                // calls can draw separate button groups.
                if(selectedButtonInt >= btnStart && selectedButtonInt < btnNum)
                {
                    Rect curRect = new Rect(buttonRect[selectedButtonInt]);
                    Rect highlight = new Rect(curRect);

                    // The moving highlight is drawn each repaint until the animation reports it
                    // has finished.
                    bool hasFinished = updateClickAnimation(ref highlight, curRect);

                    if (hasFinished)
                    {
                        // Only when clickAction is assigned does finishing clear buttonClick,
                        // reset that button's selector and run its action.
                        if (clickAction != null)
                        {
                            highlight.width = 0;
                            buttonClick = false;
                            selectTextureWidht[selectedButtonInt] = 0;
                            clickAction[selectedButtonInt]();
                        }
                    }
                    GUI.DrawTexture(highlight, aTexture);
                }
            }
            else
            {
				if(InputManager.IsMouseActive() && !menuMoving)
				{
                	// With the mouse active, the hovered button becomes the selection, or -1 when
                	// there is none.
                	selectedButtonInt = GUI_Service.getButtonTouched(buttonRect, btnStart, btnNum, customLastBtn);
                	lastBtn = selectedButtonInt;	
				}
				
                if (selectedButtonInt != -1 && selectedButtonInt >= btnStart && selectedButtonInt < btnNum)
                {
                    Rect curRect = new Rect(buttonRect[selectedButtonInt]);

                    if (selectTextureWidht[selectedButtonInt] < GUI_Service.getButtonSelectorWidth())
                    {
                        // The selector eases out by 5·dt of the remaining width each frame; with a
                        // 200 px target at dt 0.016, a width of 0 gains 16 px.
                        selectTextureWidht[selectedButtonInt] += Time.deltaTime * (GUI_Service.getButtonSelectorWidth() - selectTextureWidht[selectedButtonInt]) * 5f;
                    }
                    curRect.width = selectTextureWidht[selectedButtonInt];

                    GUI.DrawTexture(curRect, aTexture);
                }
            }

            // Unselected buttons keep drawing their fading selector, which shrinks by 5·dt of its
            // width per frame until it is 1 px or less and is zeroed.
            for(int i = btnStart; i < btnNum; i++)
            {
                if (i != selectedButtonInt && selectTextureWidht[i] > 0)
                {
                    Rect curRect = new Rect(buttonRect[i]);
                    curRect.width = selectTextureWidht[i];

                    GUI.DrawTexture(curRect, aTexture);
                    if (selectTextureWidht[i] > 1f)
                    { 
                        selectTextureWidht[i] -= Time.deltaTime * selectTextureWidht[i] * 5f;
                    }
                    else
                    {
                        selectTextureWidht[i] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The sweep lasts 0.4 s: the right edge eases out first and the left edge follows 0.133 s
    /// later. At t = 0.133 the right edge sits at 1 - 2^-5, about 97% of the width (never less than
    /// the selector width), while the left is at 0. Returns true once animationTime passes 0.4.
    /// </summary>
    public virtual bool updateClickAnimation(ref Rect animRect, Rect actualRect)
    {
        float clickAnimTime = 0.4f / 3f;
        float exit = 0.4f;
        float t = animationTime;

        if (t > exit)
            return true;

        float startingPoint = actualRect.x;
        animRect.xMin = startingPoint + System.Math.Max(0f, actualRect.width * animFunction(t - clickAnimTime, exit - clickAnimTime));
        animRect.xMax = startingPoint + System.Math.Max(selectTextureWidht[selectedButtonInt], actualRect.width * animFunction(t, exit - clickAnimTime));

        return false;
    }

    /// <summary>
    /// This is an exponential ease-out, 1 - 2^(-10t/lenght): 0 at t = 0 and about 0.999 at t =
    /// lenght. It is negative for negative t, which the caller clamps to 0.
    /// </summary>
    private float animFunction(float t, float lenght)
    {
        return (float)(-System.Math.Pow(2, -10 * t / lenght)) + 1;
    }

    /// <summary>
    /// Zeroes the first btn_num rects and selector widths; btn_num must not exceed either array's
    /// length.
    /// </summary>
    protected void cleanButtonRect(int btn_num)
    {
        Rect voidRect = new Rect(0, 0, 0, 0);

        for (int i = 0; i < btn_num; i++)
        {
            buttonRect[i] = voidRect;
            selectTextureWidht[i] = 0f;
        }
    }

    #region CONTROLLER

    protected void addHint(bool canConfirm, bool canGoBack = true)
    {
    }


    #endregion CONTROLLER

    /// <summary>
    /// This one-time migration copies each old score and completion key to its new name for the
    /// suffixes -1, -2 and -3. Missing old keys copy as 0 and old keys are kept; scoreUpdated is
    /// set last so the copy does not repeat.
    /// </summary>
    protected void UpdateSavedData()
    {
        //update score table to new save data
        if(PlayerPrefs.GetInt("scoreUpdated", 0) == 0)
        {
            PlayerPrefs.SetInt("scoreCosenz-1", PlayerPrefs.GetInt("score1-1"));
            PlayerPrefs.SetInt("scoreCavour-1", PlayerPrefs.GetInt("score2-1"));
            PlayerPrefs.SetInt("scoreCairoli-1", PlayerPrefs.GetInt("score3-1"));
            PlayerPrefs.SetInt("scoreCadorna-1", PlayerPrefs.GetInt("score4-1"));
            PlayerPrefs.SetInt("scoreEndless1-1", PlayerPrefs.GetInt("random-1"));
            PlayerPrefs.SetInt("scoreMemorie-1", PlayerPrefs.GetInt("bonus-1"));
            PlayerPrefs.SetInt("scoreCosenz-2", PlayerPrefs.GetInt("score1-2"));
            PlayerPrefs.SetInt("scoreCavour-2", PlayerPrefs.GetInt("score2-2"));
            PlayerPrefs.SetInt("scoreCairoli-2", PlayerPrefs.GetInt("score3-2"));
            PlayerPrefs.SetInt("scoreCadorna-2", PlayerPrefs.GetInt("score4-2"));
            PlayerPrefs.SetInt("scoreEndless1-2", PlayerPrefs.GetInt("random-2"));
            PlayerPrefs.SetInt("scoreMemorie-2", PlayerPrefs.GetInt("bonus-2"));
            PlayerPrefs.SetInt("scoreCosenz-3", PlayerPrefs.GetInt("score1-3"));
            PlayerPrefs.SetInt("scoreCavour-3", PlayerPrefs.GetInt("score2-3"));
            PlayerPrefs.SetInt("scoreCairoli-3", PlayerPrefs.GetInt("score3-3"));
            PlayerPrefs.SetInt("scoreCadorna-3", PlayerPrefs.GetInt("score4-3"));
            PlayerPrefs.SetInt("scoreEndless1-3", PlayerPrefs.GetInt("random-3"));
            PlayerPrefs.SetInt("scoreMemorie-3", PlayerPrefs.GetInt("bonus-3"));


            PlayerPrefs.SetInt("completeCosenz-1", PlayerPrefs.GetInt("complete1-1"));
            PlayerPrefs.SetInt("completeCavour-1", PlayerPrefs.GetInt("complete2-1"));
            PlayerPrefs.SetInt("completeCairoli-1", PlayerPrefs.GetInt("complete3-1"));
            PlayerPrefs.SetInt("completeCadorna-1", PlayerPrefs.GetInt("complete4-1"));
            PlayerPrefs.SetInt("completeEndless1-1", PlayerPrefs.GetInt("completeRandom-1"));
            PlayerPrefs.SetInt("completeMemorie-1", PlayerPrefs.GetInt("completeBonus-1"));
            PlayerPrefs.SetInt("completeCosenz-2", PlayerPrefs.GetInt("complete1-2"));
            PlayerPrefs.SetInt("completeCavour-2", PlayerPrefs.GetInt("complete2-2"));
            PlayerPrefs.SetInt("completeCairoli-2", PlayerPrefs.GetInt("complete3-2"));
            PlayerPrefs.SetInt("completeCadorna-2", PlayerPrefs.GetInt("complete4-2"));
            PlayerPrefs.SetInt("completeEndless1-2", PlayerPrefs.GetInt("completeRandom-2"));
            PlayerPrefs.SetInt("completeMemorie-2", PlayerPrefs.GetInt("completeBonus-2"));
            PlayerPrefs.SetInt("completeCosenz-3", PlayerPrefs.GetInt("complete1-3"));
            PlayerPrefs.SetInt("completeCavour-3", PlayerPrefs.GetInt("complete2-3"));
            PlayerPrefs.SetInt("completeCairoli-3", PlayerPrefs.GetInt("complete3-3"));
            PlayerPrefs.SetInt("completeCadorna-3", PlayerPrefs.GetInt("complete4-3"));
            PlayerPrefs.SetInt("completeEndless1-3", PlayerPrefs.GetInt("completeRandom-3"));
            PlayerPrefs.SetInt("completeMemorie-3", PlayerPrefs.GetInt("completeBonus-3"));

            PlayerPrefs.SetInt("scoreUpdated", 1);
        }
    }



}
