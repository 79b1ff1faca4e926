/*
 * Login screen drawn with immediate-mode GUI. Start wires the click actions, and OnEnable prefills
 * the fields from the current session. Each OnGUI call reads LoginManager.status to pick the
 * title, the message and the connect/logoff label, then lays out the username, password and email
 * fields. The single action button calls Login with the three typed strings, or Logoff, depending
 * on whether the status is STATUS_LOGGED at click time.
 */
using UnityEngine;

public class GUI_MenuLogin : GUI_MenuBase
{
	//BUTTONS
	private const int BTN_CONNECT = 0;
	private const int BTN_BACK = 1;
	private const int BTN_FORGOT = 2;
	
	private const int	BTN_NUM = 3;
	//END BUTTONS
	
	public GUISkin guiSkin;
	public Texture mouseOverTexture;
	public LoginManager loginManager;
	
	private string username = string.Empty;
	private string password = string.Empty;
	private string email = string.Empty;
	
	private string[] buttonLabels;

	void getLocalizedString()
	{
		
		// Only the back label is localized here; the connect button's label is chosen on every
		// frame from the login status in OnGUI.
		buttonLabels = new string[]{
						string.Empty,
						GUI_Service.getString(GUI_Service.StringEnum.BACK),
						string.Empty
		};
		
		title = GUI_Service.getString(GUI_Service.StringEnum.LOGIN);
	}
	
	void Start()
	{
		backAction = delegate() {
			MenuManager.SetMenu(MenuManager.Menu.MAIN);
		};
				
		currentPage = 0;
		PAGE_NUM = 1;
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new System.Action[BTN_NUM];
		
		// The status is read at click time, so the same button logs off when STATUS_LOGGED and
		// otherwise submits whatever the three fields hold at that moment.
		clickAction[BTN_CONNECT] = delegate() {
			if (LoginManager.status == LoginManager.LoginStatus.STATUS_LOGGED)
				loginManager.Logoff();
			else
				loginManager.Login(username, password, email);
		};
		
		clickAction[BTN_FORGOT] = delegate() {
			Application.OpenURL("mailto:info@studio.example?subject=Forgot password&body=username:");
		};
		
		clickAction[BTN_BACK] = delegate() {
			ChangeMenu(MenuManager.Menu.MAIN);
		};
		
		canMenuBack = false;
	}
	
	void OnEnable()
	{
		getLocalizedString();
		
		entered = false;
		
		// When already logged in, the fields are refilled from the login name and from the
		// password and email kept in PlayerPrefs, so returning to this screen shows the active
		// account.
		if (LoginManager.IsLoggedIn())
		{
			username = LoginManager.loginName;
			password = PlayerPrefs.GetString("password");
			email = PlayerPrefs.GetString("email");
		}
		else
		{
			// Relies on the enum order: any status declared after STATUS_LOGGED triggers Logoff
			// when the screen opens while not logged in.
			if (LoginManager.status > LoginManager.LoginStatus.STATUS_LOGGED)
				loginManager.Logoff();
		}
	}

	void OnGUI () {
	
		GUI.skin = guiSkin;
		
		// MenuEnter runs once per enable, because OnEnable clears entered.
		if (!entered)
		{
			MenuEnter();
			entered = true;
		}
		
		if (InputManager.IsMenuBack())
		{
			onClick(BTN_BACK, false);
		}
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth ();
		menuRect = GUI_Service.getMenuRect ();
	
		GUILayout.BeginArea (menuRect);
		
		string buttonLabel = string.Empty;
		string message = string.Empty;
		
		// Only the listed statuses set a message; any other status leaves it empty. STATUS_LOGGED
		// also replaces the title with the user name followed by the online text.
		switch (LoginManager.status)
		{
			case LoginManager.LoginStatus.STATUS_LOGGED:
				title = LoginManager.loginName + " " + GUI_Service.getString(GUI_Service.StringEnum.ONLINE);
				buttonLabel = GUI_Service.getString(GUI_Service.StringEnum.LOGOFF);
				break;
			case LoginManager.LoginStatus.STATUS_ERROR:
				message = GUI_Service.getString(GUI_Service.StringEnum.USER_TAKEN_WRONG_PASS);
				break;
			case LoginManager.LoginStatus.STATUS_TIMEOUT:
				message = GUI_Service.getString(GUI_Service.StringEnum.UNABLE_TO_CONNECT);
				break;
			case LoginManager.LoginStatus.STATUS_NONE:
				message = GUI_Service.getString(GUI_Service.StringEnum.FIRST_TIME);
				break;
		}
		
		// For every status except STATUS_LOGGED, this overrides the title set in OnEnable and
		// turns the action button into connect.
		if (LoginManager.status != LoginManager.LoginStatus.STATUS_LOGGED)
		{
			title = GUI_Service.getString(GUI_Service.StringEnum.INPUT_USER_PASS);
			buttonLabel = GUI_Service.getString(GUI_Service.StringEnum.CONNECT);
		}
		
		GUILayout.Label (title, "standaloneTitle");
		float labelMaxWidth = menuRect.width / 2.0f;
		GUILayout.BeginHorizontal();
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.USERNAME),"label_login",GUILayout.MaxWidth(labelMaxWidth));
		username = GUILayout.TextField(username);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.PASSWORD),"label_login",GUILayout.MaxWidth(labelMaxWidth));
		password = GUILayout.PasswordField(password, '*');
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.EMAIL),"label_login",GUILayout.MaxWidth(labelMaxWidth));
		email = GUILayout.TextField(email);
		GUILayout.EndHorizontal();
		
		if (GUILayout.Button(buttonLabel))
		{
			onClick(BTN_CONNECT, false);
		}
		
		getButtonPos(BTN_CONNECT);
		GUILayout.Label (message,"label_login");
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
	  if (GUILayout.Button(new GUIContent(buttonLabels[BTN_BACK]),"bottom_right")) {
	  	onClick(BTN_BACK, false);
	  }
	  getButtonPos(BTN_BACK);
	
		GUILayout.EndHorizontal();
		
		buttonAnimationUpdate(mouseOverTexture, BTN_NUM);
			
		GUILayout.EndArea ();
	}
	
	void getButtonPos(int btn)
	{
		// GUILayoutUtility.GetLastRect returns the real layout rect only during Repaint, so on
		// other events buttonRect keeps the rect from the last repaint.
		if (Event.current.type == EventType.Repaint)
		{
      buttonRect [btn] = GUILayoutUtility.GetLastRect ();
		}
	}
	
}
