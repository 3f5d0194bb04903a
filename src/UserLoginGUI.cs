/*
 * Draws a centered login panel with account and password fields, a remember-password toggle,
 * register, login, quick-entry and settings buttons, and a drop-down of saved accounts. The saved
 * accounts live in the shared PlayerManager.userNameAndPwdList, which Init merges with entries
 * read from PlayerPrefs. Init must run first, because it creates gdata and guiRes, which every
 * other method reads. Draw calls ShowMainWindow on each GUI pass. Button clicks, and clicks
 * outside the open list caught by Action, all go through GUIEvent, which drops any event while the
 * panel is unfocused or the input manager's state is off.
 */
using UnityEngine;

public class UserLoginGUI : IGUI
{
	
	#region define values

	private GUIResource guiRes;
	private GuiData gdata;
	// login UI name--password
	string username = string.Empty;
	string password = string.Empty;
	bool isRememberPWD = false;

	GUIStyle listBtnStyle;
	bool isShowList = false;
	
	string oldName = string.Empty;
	string currentName = string.Empty;
	
	public static bool isModifySuccess = false;
	/// <summary>
	/// Number of saved-account rows the drop-down shows, kept between 0 and 5 by SetShowListLength.
	/// </summary>
	int showListLength = 5;
	/// <summary>
	/// Screen-space area covering the visible account rows; Action closes the list when a click
	/// lands outside it.
	/// </summary>
	Rect clickRectInList;
	
	/// <summary>
	/// The parameterless constructor sets this to true, so Init fills the fields from Config.
	/// Passing false leaves them empty for SetUserName and SetPassWord to fill.
	/// </summary>
	bool isReadConfig;
	public UserLoginGUI()
	{
		isReadConfig = true;
	}

	public UserLoginGUI(bool isReadConfig)
	{
		this.isReadConfig = isReadConfig;
	}

	public static string modifyUserName = string.Empty;
	#endregion
	
	#region base function
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Open()
	{
		gdata.isShow = true;
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Init()
	{
		// the sort must be so.start.
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = (int)GuiLabelTextDefine.UserLoginGUI;
		
		// The layout's own origin is copied first; the two lines after this block replace it with
		// a centered position, e.g. screen width 1280 and panel width 800 give x = 240.
		guiRes = new GUIResource("UserLoginGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		gdata.ForceShowScene = true;
		// the sort must be so.end.
		gdata.x = (Screen.width - gdata.width) / 2f;
		gdata.y = (Screen.height - gdata.height) / 2f;
		// InitUserAndPwdList must run before SetShowListLength so the row count includes the
		// merged PlayerPrefs entries. SetShowListLength must run after gdata is centered, because
		// it builds clickRectInList from gdata.x and gdata.y.
		InitUserAndPwdList();
		SetShowListLength();
		if(isReadConfig)
		{
			username = Config.GetUsernameString();
			password = Config.GetPasswordString();	
			isRememberPWD = Config.GetRememberPwdFlag();
		}
		oldName = username;
		listBtnStyle = new GUIStyle();
		// The same texture is used for normal and pressed, so the drop-down button does not change
		// look when clicked.
		listBtnStyle.normal.background = Resource.LoadUI("ui_dikuang12", typeof(Texture2D)) as Texture2D;
		listBtnStyle.active.background = Resource.LoadUI("ui_dikuang12", typeof(Texture2D)) as Texture2D;
	}
	
	/// <summary>
	/// After this, gdata is null, so Draw and Action skip all work. The two list-button textures
	/// are unloaded here because Init loaded them.
	/// </summary>
	private void Free()
	{
		username = null;
		password = null;
		
		gdata = null;
		if(guiRes!=null)
		{
			guiRes.Free2();
			guiRes = null;
		}
		if(listBtnStyle != null)
		{
			Resources.UnloadAsset(listBtnStyle.normal.background);
			Resources.UnloadAsset(listBtnStyle.active.background);
			listBtnStyle = null;
		}
	}
	
	public void Action()
	{
		if(gdata != null && gdata.isFocus)
		{
			// Both flags are cleared before the login is sent, so a successful quick registration
			// triggers exactly one automatic login with the account stored in PlayerManager.
			if(MessageEvents.isQuickRegister &&
				MessageEvents.isRegisterSuccess)
			{
				MessageEvents.isQuickRegister  = false;
				MessageEvents.isRegisterSuccess  = false;
				Control.messageHandler.Login(PlayerManager.strLoginAccount,Utils.SimpleEncrypt(PlayerManager.strLoginPwd));
			}			
		}
		if(gdata != null && gdata.isShow && gdata.isFocus)
		{
			Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
			if(Control.inputManager.GetMouseButtonDown(0))
			{
				// A click outside the rows while the list is open sends the show-list event, which
				// toggles the list and so closes it.
				if(isShowList && !clickRectInList.Contains(mousePos))
				{
					GUIEvent((int)UserLoginGUIDefine.Btn_SHOWLIST);	
				}
			}
		}
		
	}
	
	public void Draw()
	{
		// The list is forced closed whenever another GUI is current, so it does not stay open
		// beneath a popup.
		isShowList = (Control.guiManager.GetCurrentGUI() == this) && isShowList;	

		if (gdata != null && gdata.isShow && guiRes!=null)
		{	
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			ShowMainWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	
	void ShowMainWindow(int windowID)
	{
	    // While the list is open, every control drawn before the list is disabled, so clicks reach
	    // only the account rows.
	    GUI.enabled = ((!isShowList) && GUI.enabled);
		GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.lbl_USERNAME],guiRes.images[(int)UserLoginGUIDefine.lbl_USERNAME]);
		GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.lbl_PASSWORD],guiRes.images[(int)UserLoginGUIDefine.lbl_PASSWORD]);
		GUI.Label(guiRes.rects[(int)UserLoginGUIDefine.lbl_USERTTITLE],S._("账号:"),CommonText.str24leftStyles[(int)CommonText.StrColors.WHITE]);
	
		if(gdata ==null)
			return;
		
		if(gdata.isFocus)
		{
			// The text area limits input to 12 characters; the same cap applies to the password
			// field below.
			username = GUI.TextArea(guiRes.rects[(int)UserLoginGUIDefine.tf_USERNAME],username, 12, CommonText.str26leftStyles[(int)CommonText.StrColors.WHITE]);
			currentName = username;
		}
        // The placeholder is drawn over the empty field rather than inserted into it, so username
        // stays empty.
        if (username.Length == 0)
        {
            GUI.Label(guiRes.rects[(int)UserLoginGUIDefine.tf_USERNAME], S._("点击输入账号."), CommonText.str24leftStyles[(int)CommonText.StrColors.GRAY]);
        }
		
		GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.lbl_PASSWORDBG],guiRes.images[(int)UserLoginGUIDefine.lbl_PASSWORD]);
		GUI.Label(guiRes.rects[(int)UserLoginGUIDefine.lbl_PASSWORDTITLE],S._("密码:"),CommonText.str24leftStyles[(int)CommonText.StrColors.WHITE]);
		
		if(gdata ==null)
			return;
		
		if(gdata.isFocus)
		{
			password = Utils.GUIPasswordField(guiRes.rects[(int)UserLoginGUIDefine.tf_PASSWORD],password, System.Convert.ToChar("*"), 12, CommonText.str24leftStyles[(int)CommonText.StrColors.GRAY]);
		}
		if(password.Length == 0)
		{
			GUI.Label(guiRes.rects[(int)UserLoginGUIDefine.tf_PASSWORD],S._("点击输入密码."),CommonText.str26leftStyles[(int)CommonText.StrColors.GRAY]);
		}
		
		// The drop-down button appears only when at least one saved account exists.
		if(showListLength >= 1)
		{
			if(GUI.Button(guiRes.rects[(int)UserLoginGUIDefine.btn_SHOWLIST], "", listBtnStyle))
			{
				GUIEvent((int)UserLoginGUIDefine.Btn_SHOWLIST);	
			}
		}
		
		GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.CHOSE_BOX],guiRes.images[(int)UserLoginGUIDefine.CHOSE_BOX]);
		GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.CHOSE_CIRCLE],guiRes.images[(int)UserLoginGUIDefine.CHOSE_CIRCLE]);
		
		if(isRememberPWD)
		{
			GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.CHOSE_CIRCLE_SELECT],guiRes.images[(int)UserLoginGUIDefine.CHOSE_CIRCLE_SELECT]);
		}
		GUI.Label(guiRes.rects[(int)UserLoginGUIDefine.lbl_CHOSE_TITLE],S._("记住密码"),CommonText.str20leftStyles[(int)CommonText.StrColors.BROWN]);
		
		// An unstyled, invisible button covering the remember-password area makes the whole area
		// toggle the flag.
		if(GUI.Button(guiRes.rects[(int)UserLoginGUIDefine.btn_CHOSE_EVENT],"",""))
		{
			GUIEvent((int)UserLoginGUIDefine.Btn_CHOSE_EVENT);
		}
		
		// Each action button returns right away, so nothing after it is drawn or handled on the
		// pass where it was clicked.
		if(MyGUI.Button(guiRes.rects[(int)UserLoginGUIDefine.btn_REGISTER],S._("注册"),CommonStyle.buttonStyle35,CommonText.outLineColors[(int)CommonText.OutLinerColors.YELLOW]))
		{
			GUIEvent((int)UserLoginGUIDefine.Btn_REGISTER);
			return;
		}
		if(MyGUI.Button(guiRes.rects[(int)UserLoginGUIDefine.btn_LOGIN],S._("登录"),CommonStyle.buttonStyle70,CommonText.outLineColors[(int)CommonText.OutLinerColors.RED]))
		{
			GUIEvent((int)UserLoginGUIDefine.Btn_LOGIN);
			return;

		}
		if(MyGUI.Button(guiRes.rects[(int)UserLoginGUIDefine.btn_QUICK],S._("快速进入"),CommonStyle.buttonStyle35,CommonText.outLineColors[(int)CommonText.OutLinerColors.YELLOW]))
		{
			GUIEvent((int)UserLoginGUIDefine.Btn_QUICK);
			return;
		}
		if(MyGUI.Button(guiRes.rects[(int)UserLoginGUIDefine.btn_SETTING],S._("设置"),CommonStyle.buttonStyle21,CommonText.outLineColors[(int)CommonText.OutLinerColors.YELLOW]))
		{
			GUIEvent((int)UserLoginGUIDefine.Btn_SETTING);
			return;
		}
		
		bool enables = GUI.enabled;
		// Controls are re-enabled for the list rows only; the earlier state is put back at the
		// end.
		GUI.enabled = true;
		if(isShowList)
		{
			GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.MOVE_BAR_POS],guiRes.images[(int)UserLoginGUIDefine.MOVE_BAR_POS]);
			
			for(int i = 0; i < showListLength; i++)
			{
				// Rows stack downward by the height of one row, e.g. with a 40-pixel row the third
				// row (i = 2) sits 80 pixels below the first.
				float ioffsetY = guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].height * i;
				string name = string.Empty;
				string pwd = string.Empty;
				
				// A null or empty entry draws nothing but still uses its slot, so later rows keep
				// their offsets.
				if((PlayerManager.userNameAndPwdList[i] != null) && (PlayerManager.userNameAndPwdList[i].Length > 0))
				{
					// Each entry has the form name, then Utils.specialCHar1, then password.
					// Without that separator the whole entry becomes the name and the password
					// stays empty.
					string [] splitList = PlayerManager.userNameAndPwdList[i].Split(System.Convert.ToChar(Utils.specialCHar1));
					if(splitList.Length > 1)
					{
						name = splitList[0];
						pwd = splitList[1];
					}
					else if(splitList.Length == 1)
					{
						name = splitList[0];
						pwd = string.Empty;						
					}
					else
					{
					   	name = string.Empty;
						pwd = string.Empty;	
					}
					
					GUI.DrawTexture(new Rect(guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].x,guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].y + ioffsetY, guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].width, guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].height),guiRes.images[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI]);
					GUI.Label(new Rect(guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].x,guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].y + ioffsetY, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].width, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].height),name,CommonText.str22leftStyles[(int)CommonText.StrColors.WHITE]);
					if(GUI.Button(new Rect(guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].x,guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].y + ioffsetY, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].width, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_LABEL].height),"",GUIStyle.none))
					{
						Debuger.Log(string.Format("点击的第{0}个账号",i));
						username = name;
						password = pwd;
						// InitUserAndPwdList appends Utils.specialCHar2 as a marker to each entry
						// it adds, so every occurrence is removed before the password fills the
						// field.
						if(password.Contains(Utils.specialCHar2.ToString()))
						{
							Debuger.Log("--->password: " + new string('*', password.Length));
							password = password.Replace(Utils.specialCHar2.ToString(), "");
							Debuger.Log("--->password: " + new string('*', password.Length));
						}
						Debuger.Log("--->password: " + new string('*', password.Length));
						isShowList = false;
					}
					
					GUI.DrawTexture(new Rect(guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].x,guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].y + ioffsetY, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].width, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].height),guiRes.images[(int)UserLoginGUIDefine.ACCOUNT_DELETE]);
					if(GUI.Button(new Rect(guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].x,guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].y + ioffsetY, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].width, guiRes.rects[(int)UserLoginGUIDefine.ACCOUNT_DELETE].height),"",GUIStyle.none))
					{
						Debuger.Log(string.Format("删除第{0}个账号",i));
						// Removing entry i shifts later entries up by one. SetShowListLength then
						// recomputes the row count and the click area.
						PlayerManager.userNameAndPwdList.RemoveAt(i);
						SetShowListLength();
						// If the deleted account was the one in the fields, the fields switch to
						// the first remaining entry, with its marker stripped, or are cleared when
						// none is left.
						if(username == name)
						{
							if(PlayerManager.userNameAndPwdList.Count > 0)
							{
								username = PlayerManager.userNameAndPwdList[0].Split(Utils.specialCHar1)[0];
								password = PlayerManager.userNameAndPwdList[0].Split(Utils.specialCHar1)[1];
								if(password.Contains(Utils.specialCHar2.ToString()))
								{
									Debuger.Log("--->password: " + new string('*', password.Length));
									password = password.Replace(Utils.specialCHar2.ToString(), "");
									Debuger.Log("--->password: " + new string('*', password.Length));
								}
							}
							else
							{
								username = string.Empty;
								password = string.Empty;
							}
						}
						
						if(PlayerManager.userNameAndPwdList.Count < 1)
						{
							isShowList = false;
						}
						// The edited list is written back so the deletion survives a restart.
						Config.SaveListToPlayerPrefs();
					}
				}
			}
		}
		else
		{
			// With the list closed, the collapsed bar is drawn only if there are accounts to open.
			if(showListLength >= 1)
			  GUI.DrawTexture(guiRes.rects[(int)UserLoginGUIDefine.MOVE_BAR_UNPOS],guiRes.images[(int)UserLoginGUIDefine.MOVE_BAR_UNPOS]);
		}
		
		GUI.enabled = enables;
	}
	
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return gdata;
	}
	
	public int CurrentClickButton()
	{
		return 0;
	}
	
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the GUI manager before the focus check, so it is recorded
        // even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
	
		if(!gdata.isFocus || !Control.inputManager.GetState())
		{
		    return;
		}
		
	
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
		Camera camera = Control.sceneManager.GetCamera();
       if(eventType == (int)UserLoginGUIDefine.Btn_CHOSE_EVENT)
		{
			if(isRememberPWD)
			{
				isRememberPWD = false;
				
			}
			else
			{
				isRememberPWD = true;	
			}
			Debuger.Log("isRememberPWD: " + isRememberPWD);
		}
		else if(eventType == (int)UserLoginGUIDefine.Btn_REGISTER)
		{
            // The login panel is hidden but not freed, so it keeps its state while the register
            // panel is open.
            gdata.isShow = false;
			Control.guiManager.OpenGUI(new UserRegisterGUI());
		}
		else if(eventType == (int)UserLoginGUIDefine.Btn_LOGIN)
		{
			// An empty account or password shows a 2-second red tip and sends nothing.
			if(username == string.Empty)
			{
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("请输入您的账号！"), CommonText.textColors[(int)CommonText.StrColors.RED],false));
	           	return;
			}
			if(password == string.Empty)
			{
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("请输入您的密码！"), CommonText.textColors[(int)CommonText.StrColors.RED],false));
            	return;
			}
			// The server gets the password after Utils.SimpleEncrypt, while PlayerManager keeps
			// the plain account and password, which Action reads for its automatic login.
			Control.messageHandler.Login(username,Utils.SimpleEncrypt(password));
			PlayerManager.strLoginAccount = username;
			PlayerManager.strLoginPwd = password;
			Config.SetRememberPwdFlag(isRememberPWD);
		}
		else if(eventType == (int)UserLoginGUIDefine.Btn_QUICK)
		{
			Control.guiManager.OpenGUI(new QuickRegisterGUI());
			return;
		}
		else if(eventType == (int)UserLoginGUIDefine.Btn_SETTING)
		{
			Control.guiManager.OpenGUI(new SettingGUI(1));
			return;
		}
		else if(eventType == (int)UserLoginGUIDefine.Btn_SHOWLIST)
		{
			// This toggle is reached both from the drop-down button and from Action's
			// outside-click check.
			isShowList = !isShowList;
			return;
		}
    }
	
	public void SetFoucs(bool ok)
	{
	    gdata.isFocus = ok;
	}
	
	public void SetPassWord(string pwd)
	{
		password = pwd;
	}
	
	public void SetUserName(string user)
	{
		username = user;
	}
	
	public void InitUserAndPwdList()
	{
		// The PlayerPrefs string holds entries separated by Utils.specialCHar2. Each entry is a
		// name and password joined by Utils.specialCHar1.
		string nameAndPwds = PlayerPrefs.GetString("username");
		string[] nameList = nameAndPwds.Split(System.Convert.ToChar(Utils.specialCHar2));
		bool isSameName = false;
		
		for(int i = 0; i < nameList.Length; i++)
		{
			if((nameList[i] != null) && (nameList[i].Length > 0))
			{
				isSameName = false;
				// Entries are compared by the name part only. If the list already holds "a" with
				// any password, a stored entry for "a" is skipped, while one for "b" is added.
				for(int j = 0; j < PlayerManager.userNameAndPwdList.Count; j++)
				{
					if((PlayerManager.userNameAndPwdList[j] != null) && (PlayerManager.userNameAndPwdList[j].Length > 0))
					{
						string [] listName = PlayerManager.userNameAndPwdList[j].Split(System.Convert.ToChar(Utils.specialCHar1));
						if(listName[0] == nameList[i].Split(System.Convert.ToChar(Utils.specialCHar1))[0])
						{
							isSameName = true;
							Debuger.Log("列表中第" + j + "个与nameAndPwds[i]相等");
							break;
						}
					}
				}
				if(!isSameName)
				{
					// The added entry carries a trailing Utils.specialCHar2 marker, which is
					// stripped whenever an entry is picked into the fields.
					PlayerManager.userNameAndPwdList.Add(nameList[i] + Utils.specialCHar2);
				}
			}
		}
	}
	
	public void SetShowListLength()
	{
		// The count is clamped to at most 5, e.g. 7 saved accounts give 5 rows, 3 give 3 and 0
		// give 0.
		if(PlayerManager.userNameAndPwdList.Count > 0)
		{
			if(PlayerManager.userNameAndPwdList.Count >= 5)
			{
				showListLength = 5;
			}
			else
			{
				showListLength = PlayerManager.userNameAndPwdList.Count;	
			}
		}
		else
		{
			showListLength = 0;
		}
		// The area starts at the panel origin plus the first row's offset and is one row tall per
		// shown row. It therefore needs gdata and guiRes set.
		clickRectInList = new Rect(gdata.x + guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].x,
									gdata.y + guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].y,
									guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].width,
									guiRes.rects[(int)UserLoginGUIDefine.BTN_LOGINACCOUNT_DI].height * showListLength);
	}
	#endregion
}
