/*
 * A centred dialog where the player types an activation code and submits it. A mouse press outside
 * the window raises event 0, which closes it. The activate button raises event 1, which validates
 * the code with Utils.CheckActiveKey and either shows an error tip or passes the code to
 * messageHandler.LoginActive. After Close nulls gdata, Draw and Action do nothing.
 */
using System;
using UnityEngine;

public class ActivateAccountGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	private Rect rectCloseWindow;
	private string strCDKey = string.Empty;

	public ActivateAccountGUI()
	{
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_ActivateAccountGUI;
		this.guiRes = new GUIResource("ActivateAccountGUI", true, 0, 0);
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;
		this.gdata.x = (Screen.width - this.gdata.width) / 2f;
		this.gdata.y = (Screen.height - this.gdata.height) / 2f;
		// The outside-click rect is captured once in screen coordinates at Init, matching the
		// group position used in Draw.
		this.rectCloseWindow = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
	}

	public void Open()
	{
		this.gdata.isShow = true;
	}

	public void Close()
	{
		if (this.guiRes != null)
		{
			this.guiRes.Free2();
			this.guiRes = null;
		}
		this.gdata = null;
	}

	public void Action()
	{
		if (this.gdata == null || !this.gdata.isShow || !this.gdata.isFocus)
		{
			return;
		}
		Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
		// The scaled mouse position is compared with the window rect, so any press outside the
		// dialog dismisses it.
		if (Control.inputManager.GetMouseButtonDown(0) && !this.rectCloseWindow.Contains(scaledScreenMousePosition))
		{
			this.GUIEvent(0);
			return;
		}
	}

	public void Draw()
	{
		if (this.gdata != null && this.gdata.isShow)
		{
			GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
			this.Window(this.gdata.id);
			GUI.EndGroup();
		}
	}

	private void Window(int windowID)
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 80);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[4], this.guiRes.images[4], 10);
		if (this.gdata.isFocus)
		{
			// Input is accepted only while focused and is capped at 12 characters. Unfocused, the
			// typed key is kept but not drawn.
			this.strCDKey = GUI.TextArea(this.guiRes.rects[4], this.strCDKey, 12, CommonText.str24middleStyles[0]);
		}
		// The placeholder hint appears only while the field is empty.
		if (this.strCDKey == string.Empty)
		{
			GUI.Label(this.guiRes.rects[5], S._("请输入激活码激活账号"), CommonText.str24middleStyles[9]);
		}
		GUI.Label(this.guiRes.rects[6], S._("温馨提示：本次测试为限号精英测试，请留意论坛或QQ群的发码活动哦！O(∩_∩)O"), CommonText.str16upperleftStyles[16]);
		if (MyGUI.Button(this.guiRes.rects[8], S._("激活"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(1);
		}
	}

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// Events are ignored unless the dialog has focus and the input manager's state allows it.
		if (!this.gdata.isFocus || !Control.inputManager.GetState())
		{
			return;
		}
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_ActivateAccountGUI);
			return;
		}
		if (eventType != 1)
		{
			return;
		}
		// An invalid code shows a two-second tip and keeps the dialog open for correction.
		if (!Utils.CheckActiveKey(this.strCDKey))
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("请输入正确的激活码"), CommonText.textColors[7], false));
			return;
		}
		Control.messageHandler.LoginActive(this.strCDKey);
	}

	public void SetFoucs(bool ok)
	{
		this.gdata.isFocus = ok;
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
}
