/*
 * Draws the account registration panel with a username field, a password field and a confirmation
 * field, plus a terms link and a confirm button. While the panel is shown and focused, Action
 * re-runs the Utils checks on the three fields each frame and stores the results in three flags.
 * ShowMainWindow draws a tick or cross from those flags, and GUIEvent sends Register only when all
 * three hold. A click outside the panel closes all GUIs and opens a fresh UserLoginGUI. Init must
 * run before Open or Draw, since it creates gdata and guiRes.
 */
using UnityEngine;

public class UserRegisterGUI :  IGUI
{
    #region define values

	private GUIResource guiRes;
	private GuiData gdata;
	
	//user register UI user--password--password
	string username = string.Empty;
	string firstpassword = string.Empty;
	string secondpassword = string.Empty;
    string usernameTips = S._("账号只允许6-12位英文和数字.不区分大小写.");
	string firstPWDTips = S._("密码只允许6-12位英文和数字.不区分大小写.");
	string secondPWDTips = S._("再次输入密码要和密码一致.");
	
	/// <summary>
	/// Validation results refresh only while the panel is shown and focused. Both ShowMainWindow
	/// and GUIEvent read these flags rather than checking the fields again.
	/// </summary>
	bool isUsernameTrue;
	bool isFirstPWDTrue;
	bool isSecondPWDTrue;
	#endregion
	#region base function
    public UserRegisterGUI()
    {
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	#region IGUI 成员

	public void Open()
	{
		gdata.isShow = true;
		Control.audioManager.PlaySound("yx_ui_chuangkou2", 0f, 0f);		
	}
	
	public void Close()
	{
		Free();
	}
	
	/// <summary>
	/// Unlike the login panel, this panel keeps the position given by its layout resource instead
	/// of centering itself.
	/// </summary>
	public void Init()
	{
		// the sort must be so.start.
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = (int)GuiLabelTextDefine.UserRegisterGUI;
		
		guiRes = new GUIResource("UserRegisterGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// the sort must be so.end.		
	}
	
	/// <summary>
	/// Setting gdata to null makes Draw and Action skip all work afterward.
	/// </summary>
	private void Free()
	{
		gdata = null; 
		if(guiRes!=null)
		{
			guiRes.Free();
			guiRes = null;
		}
		
		username = null;
		firstpassword = null;
		secondpassword = null;
		usernameTips = null;
		firstPWDTips = null;
		secondPWDTips = null;
	}
	
	public void Action()
	{
		if(gdata != null && 
		  gdata.isShow && 
		    gdata.isFocus)
		{
			isUsernameTrue = Utils.CheckUserName(username);
			isFirstPWDTrue = Utils.CheckPassword(firstpassword);
			// The confirmation check takes both passwords, so editing the first password can
			// change its result too.
			isSecondPWDTrue =Utils.CheckSecondPassword(firstpassword,secondpassword);
			Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
			
			if(Control.inputManager.GetMouseButtonDown(0))
			{
				// The panel rectangle uses the same scaled screen coordinates as the mouse
				// position, so any click outside it counts as a close request.
				Rect bgRect = new Rect(gdata.x, gdata.y,gdata.width,gdata.height);

				if(!bgRect.Contains(mousePos))
				{
					GUIEvent((int)UserRegisterGUIDefine.addCloseGUIBtn);	
				}
			}
		}
	}
	
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{	
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			ShowMainWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	
	void ShowMainWindow(int windowID)
	{	
		//background
		Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)UserRegisterGUIDefine.secondBG],guiRes.images[(int)UserRegisterGUIDefine.secondBG],10);
		GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.titleImg],guiRes.images[(int)UserRegisterGUIDefine.titleImg]);
		//title
		MyGUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.lbl_TITLE],S._("账号注册"),CommonText.str30middleStyles[(int)CommonText.StrColors.WHITE],1,default(Color));

		GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.lbl_USERNAMETITLE],S._("账号"),CommonText.str20rightStyles[(int)CommonText.StrColors.GRAY]);
		GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.lbl_USER],guiRes.images[(int)UserRegisterGUIDefine.lbl_USERNAME]);
		
		if(gdata != null && gdata.isFocus)
		{
            username = GUI.TextArea(guiRes.rects[(int)UserRegisterGUIDefine.tf_USERNAME], username, 12, CommonText.str18leftStyles[(int)CommonText.StrColors.GRAY]);
		}
		
		// An empty field shows a placeholder. Otherwise a tick or cross is drawn from the flag
		// that Action computed.
		if(username.Length == 0)
		{
            GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.tf_USERNAME], S._("6-12位英文或数字"), CommonText.str18leftStyles[(int)CommonText.StrColors.BROWN]);
		}
		else
		{
			if(isUsernameTrue)
			{
				GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.usernameFile],guiRes.images[(int)UserRegisterGUIDefine.chooseImgTrue]);
			}
		    else
		    {
				GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.usernameFile],guiRes.images[(int)UserRegisterGUIDefine.wrongPWDImg]);
		    }
		}
		//firstpassword
		GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.lbl_PASSWORD],S._("密码"),CommonText.str20rightStyles[(int)CommonText.StrColors.GRAY]);
		GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.lbl_PASSWORD1],guiRes.images[(int)UserRegisterGUIDefine.lbl_USERNAME]);
		if(gdata != null && gdata.isFocus)
		{
            // Input is masked with '*' and capped at 12 characters, the same cap as the username
            // field.
            firstpassword = Utils.GUIPasswordField(guiRes.rects[(int)UserRegisterGUIDefine.tf_PASSWORD1], firstpassword, System.Convert.ToChar("*"), 12, CommonText.str18leftStyles[(int)CommonText.StrColors.GRAY]);
		}
		
		if(firstpassword.Length == 0)
		{
			GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.tf_PASSWORD1],S._("6-12位英文或数字"),CommonText.str18leftStyles[(int)CommonText.StrColors.BROWN]);
		}
		else
		{
			if(isFirstPWDTrue)
			{
				GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.password1File],guiRes.images[(int)UserRegisterGUIDefine.chooseImgTrue]);
			}
		    else
		    {
			    GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.password1File],guiRes.images[(int)UserRegisterGUIDefine.wrongPWDImg]);
		    }
		}
		//second password
		GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.lbl_PASSWORD2TITLE],S._("确认密码"),CommonText.str20rightStyles[(int)CommonText.StrColors.GRAY]);	
		GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.lbl_PASSWORD2],guiRes.images[(int)UserRegisterGUIDefine.lbl_USERNAME]);
		if(gdata != null && gdata.isFocus)
		{
            secondpassword = Utils.GUIPasswordField(guiRes.rects[(int)UserRegisterGUIDefine.tf_PASSWORD2], secondpassword, System.Convert.ToChar("*"), 12, CommonText.str18leftStyles[(int)CommonText.StrColors.GRAY]);
		}
		
		if(secondpassword.Length == 0)
		{
            GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.tf_PASSWORD2], S._("请再次输入密码."), CommonText.str18leftStyles[(int)CommonText.StrColors.BROWN]);
		}
		else
		{
			if(isSecondPWDTrue)
			{
				GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.password2File],guiRes.images[(int)UserRegisterGUIDefine.chooseImgTrue]);
			}
			else
            {	
	            GUI.DrawTexture(guiRes.rects[(int)UserRegisterGUIDefine.password2File],guiRes.images[(int)UserRegisterGUIDefine.wrongPWDImg]);
            }
		}
        GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.registLabel], S._("注册即同意"), CommonText.str20middleStyles[(int)CommonText.StrColors.BROWN]);
        GUI.Label(guiRes.rects[(int)UserRegisterGUIDefine.protocalLabel], S._("《游戏服务条款》"), CommonText.str20middleStyles[(int)CommonText.StrColors.BLUE]);
		// An invisible button over the terms label makes the label itself clickable.
		if(GUI.Button(guiRes.rects[(int)UserRegisterGUIDefine.protocalLabel],"", GUIStyle.none))
		{
			GUIEvent((int)UserRegisterGUIDefine.btn_PROTOCAL);
		}	
		//register button
		if(MyGUI.Button(guiRes.rects[(int)UserRegisterGUIDefine.btn_ok],S._("确定注册"),CommonStyle.buttonStyle,CommonText.outLineColors[(int)CommonText.OutLinerColors.RED]))
		{
			GUIEvent((int)UserRegisterGUIDefine.Btn_OK);
		}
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
    #endregion

    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus check, so ignored events are still recorded.
        Control.guiManager.currentGUIEventType = eventType;
	
	    if(!gdata.isFocus || !Control.inputManager.GetState())
			return;
		Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
	
        if (eventType == (int)UserRegisterGUIDefine.addCloseGUIBtn)
        {
			// Closing every GUI and then opening a new UserLoginGUI with the parameterless
			// constructor makes the login panel reload its fields from Config.
			Control.guiManager.CloseAllGUI();
			Control.guiManager.OpenGUI(new UserLoginGUI());
			return;
        }
		else if(eventType == (int)UserRegisterGUIDefine.Btn_OK)
		{
			if(isUsernameTrue && isFirstPWDTrue && isSecondPWDTrue)
			{
				// The plain account and password go into the same PlayerManager fields that the
				// login panel reads for its automatic login. Register itself receives the password
				// after Utils.SimpleEncrypt.
				PlayerManager.strLoginAccount = username;
				PlayerManager.strLoginPwd = firstpassword;
				Control.messageHandler.Register(username,Utils.SimpleEncrypt(firstpassword));

				
			}
			else
			{
		        // If any field failed its check, a 2-second red tip is shown and nothing is sent.
		        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("信息填写不正确！"), CommonText.textColors[(int)CommonText.StrColors.RED],false));
		        return;
			}
			return;
		}
		else if(eventType == (int)UserRegisterGUIDefine.btn_PROTOCAL)
		{
			Control.guiManager.OpenGUI(new QuabeVelServiceGUI());
			return;
		}
    }
	
	public void SetFoucs(bool ok)
	{
	    gdata.isFocus = ok;
	}
	
	public string GetUsername()
	{
		return username;
	}
	
	/// <summary>
	/// The fields are reset to empty strings, not null, because ShowMainWindow reads their Length
	/// on every pass.
	/// </summary>
	public void ClearEditContent()
	{
		username = string.Empty;
		firstpassword = string.Empty;
		secondpassword = string.Empty;
	}
	#endregion
}
