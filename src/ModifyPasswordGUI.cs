/*
 * A form for changing an account password. Init builds the layout from the "ModifyPasswordGUI"
 * resource. While the window is shown and focused, Action re-validates the four text fields every
 * frame, and Draw renders each field with a placeholder, a valid icon or an invalid icon based on
 * those cached results. GUIEvent acts on two events: 1 is raised by a left click outside the
 * window and replaces every open GUI with a new UserLoginGUI; 2 is raised by the confirm button
 * and sends the change request only when all checks pass. GetUserAndPwd hands back the username
 * and new password and blanks the fields.
 */
using System;
using UnityEngine;

public class ModifyPasswordGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// The four validation flags are written only by Action and read by ShowWindow and GUIEvent, so
	/// icons and the submit check reflect the input as of the last Action call.
	/// </summary>
	private bool isUsernameTrue;

	private bool isOldPWDTrue;

	private bool isFirstPWDTrue;

	private bool isSecondPWDTrue;

	private string username = string.Empty;

	private string oldpassword = string.Empty;

	private string firstpassword = string.Empty;

	private string secondpassword = string.Empty;

	private string usernameTips = S._("账号只允许6-12位英文和数字.");

	private string oldPWDTips = S._("密码只允许6-12位英文和数字.");

	private string firstPWDTips = S._("密码只允许6-12位英文和数字.");

	private string secondPWDTips = S._("再次输入密码要和密码一致.");

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	/// <summary>
	/// Must run before Open, Action, Draw or SetFoucs, because gdata and guiRes are created only
	/// here and GetGUIData returns null until then.
	/// </summary>
	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_ModifyPasswordGUI;
		this.guiRes = new GUIResource("ModifyPasswordGUI", true, -1, -1);
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
	}

	/// <summary>
	/// Clearing gdata turns Action and Draw into no-ops afterwards, since both test gdata for null
	/// first.
	/// </summary>
	private void Free()
	{
		this.gdata = null;
		if (this.guiRes != null)
		{
			this.guiRes.Free();
			this.guiRes = null;
		}
		this.usernameTips = null;
		this.oldPWDTips = null;
		this.firstPWDTips = null;
		this.secondPWDTips = null;
	}

	public void Action()
	{
		if (this.gdata != null && this.gdata.isShow && this.gdata.isFocus)
		{
			this.isUsernameTrue = Utils.CheckUserName(this.username);
			this.isOldPWDTrue = Utils.CheckPassword(this.oldpassword);
			this.isFirstPWDTrue = Utils.CheckPassword(this.firstpassword);
			this.isSecondPWDTrue = Utils.CheckSecondPassword(this.firstpassword, this.secondpassword);
			// The window rect is built from gdata in the same coordinates as the scaled mouse
			// position, so any left click landing outside the form dismisses it through event 1.
			if (Control.inputManager.GetMouseButtonDown(0) && !new Rect((float)this.gdata.x, (float)this.gdata.y, (float)this.gdata.width, (float)this.gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition))
			{
				this.GUIEvent(1);
			}
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			// The group makes every guiRes rect relative to the window origin at gdata.x and
			// gdata.y.
			GUI.BeginGroup(new Rect((float)this.gdata.x, (float)this.gdata.y, (float)this.gdata.width, (float)this.gdata.height));
			this.ShowWindow(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void ShowWindow(int windowID)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 10);
		GUI.DrawTexture(this.guiRes.rects[4], this.guiRes.images[4]);
		MyGUI.Label(this.guiRes.rects[103], S._("更改密码"), CommonText.str26middleStyles[0], 1f, default(Color));
		GUI.Label(this.guiRes.rects[9], S._("账号："), CommonText.str24rightStyles[10]);
		GUI.DrawTexture(this.guiRes.rects[5], this.guiRes.images[5]);
		// Fields are editable only while focused; the stored text still drives the placeholder and
		// icons below when unfocused. Input is capped at 12 characters.
		if (this.gdata.isFocus)
		{
			this.username = GUI.TextArea(this.guiRes.rects[18], this.username, 12, CommonText.str22leftStyles[10]);
		}
		// An empty field shows a placeholder over its input rect; otherwise images[13] marks a
		// valid entry and images[14] an invalid one.
		if (this.username.Length == 0)
		{
			GUI.Label(this.guiRes.rects[18], S._("请输入账号."), CommonText.str18leftStyles[10]);
		}
		else if (this.isUsernameTrue)
		{
			GUI.DrawTexture(this.guiRes.rects[13], this.guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(this.guiRes.rects[13], this.guiRes.images[14]);
		}
		GUI.Label(this.guiRes.rects[12], S._("原密码："), CommonText.str24rightStyles[10]);
		GUI.DrawTexture(this.guiRes.rects[6], this.guiRes.images[5]);
		if (this.gdata.isFocus)
		{
			// The password is masked with '*' and capped at 12 characters, the upper end of the
			// 6-12 rule the hint text states.
			this.oldpassword = Utils.GUIPasswordField(this.guiRes.rects[10], this.oldpassword, '*', 12, CommonText.str22leftStyles[10]);
		}
		if (this.oldpassword.Length == 0)
		{
			GUI.Label(this.guiRes.rects[10], S._("请输入原密码."), CommonText.str18leftStyles[10]);
		}
		else if (this.isOldPWDTrue)
		{
			GUI.DrawTexture(this.guiRes.rects[1], this.guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(this.guiRes.rects[21], this.guiRes.images[14]);
		}
		GUI.Label(this.guiRes.rects[15], S._("新密码："), CommonText.str24rightStyles[10]);
		GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[5]);
		if (this.gdata.isFocus)
		{
			this.firstpassword = Utils.GUIPasswordField(this.guiRes.rects[19], this.firstpassword, '*', 12, CommonText.str22leftStyles[10]);
		}
		if (this.firstpassword.Length == 0)
		{
			GUI.Label(this.guiRes.rects[19], S._("请输入6-12位英文和数字."), CommonText.str18leftStyles[10]);
		}
		else if (this.isFirstPWDTrue)
		{
			GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(this.guiRes.rects[14], this.guiRes.images[14]);
		}
		GUI.Label(this.guiRes.rects[17], S._("再次输入："), CommonText.str24rightStyles[10]);
		GUI.DrawTexture(this.guiRes.rects[11], this.guiRes.images[5]);
		if (this.gdata.isFocus)
		{
			this.secondpassword = Utils.GUIPasswordField(this.guiRes.rects[20], this.secondpassword, '*', 12, CommonText.str22leftStyles[10]);
		}
		if (this.secondpassword.Length == 0)
		{
			GUI.Label(this.guiRes.rects[20], S._("请再次输入新密码."), CommonText.str18leftStyles[10]);
		}
		else if (this.isSecondPWDTrue)
		{
			GUI.DrawTexture(this.guiRes.rects[23], this.guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(this.guiRes.rects[22], this.guiRes.images[14]);
		}
		// The button only raises event 2; validation and sending happen in GUIEvent.
		if (MyGUI.Button(this.guiRes.rects[8], S._("确定更改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(2);
		}
	}

	public int CurrentClickButton()
	{
		return 0;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return this.gdata;
	}

	/// <summary>
	/// The event type is recorded on the GUI manager on every call, even when the window lacks
	/// focus or the input state check fails, in which case nothing else happens.
	/// </summary>
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (this.gdata.isFocus && Control.inputManager.GetState())
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
			if (eventType == 1)
			{
				Control.guiManager.CloseAllGUI();
				UserLoginGUI gui = new UserLoginGUI();
				Control.guiManager.OpenGUI(gui);
			}
			else if (eventType == 2)
			{
				// Uses the flags from the last Action call rather than validating again here.
				if (this.isUsernameTrue && this.isOldPWDTrue && this.isFirstPWDTrue && this.isSecondPWDTrue)
				{
					// Example: an old and new password both "abc123" pass all four checks but stop
					// here with a tip, so no request is sent.
					if (this.oldpassword == this.firstpassword)
					{
						Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("新密码和原密码相同，请重新设定！"), false));
					}
					else
					{
						// The username is stored on UserLoginGUI before the request, and both
						// passwords go through Utils.SimpleEncrypt before being passed to
						// ModifyPassword.
						UserLoginGUI.modifyUserName = this.username;
						Control.messageHandler.ModifyPassword(this.username, Utils.SimpleEncrypt(this.oldpassword), Utils.SimpleEncrypt(this.firstpassword));
					}
				}
				else
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("信息填写不正确！"), false));
				}
			}
		}
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
	}

	/// <summary>
	/// Returns {username, new password} and then clears all four fields, so a second call returns
	/// two empty strings; the validation flags keep their values until the next Action.
	/// </summary>
	public string[] GetUserAndPwd()
	{
		string userName = this.username;
		string newPassword = this.firstpassword;
		string[] array = new string[]
		{
			userName,
			newPassword
		};
		this.username = string.Empty;
		this.oldpassword = string.Empty;
		this.firstpassword = string.Empty;
		this.secondpassword = string.Empty;
		return array;
	}
}
