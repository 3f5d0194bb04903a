/*
 * Shows a small text prompt and returns the typed string through either a delegate or an
 * IGUIInputEvent, whichever the constructor was given. Init picks a single-line or multi-line
 * layout, and Draw sends the matching method a text area limited to the maximum length. The
 * confirm button raises event 2, which passes the text on and closes the window. A mouse press
 * outside the window closes it with no result.
 */
using System;
using UnityEngine;

public class InputBoxGUI : IGUI
{
	public delegate void InputGUICallBack(string str);

	private InputBoxGUI.InputGUICallBack m_InuptCallBackFuc;

	private GuiData guiData;

	private GUIResource guiRes;

	private IGUIInputEvent m_InputEvent;

	private string m_strTip = string.Empty;

	private string m_strInput = string.Empty;

	private string m_strInputDefault = string.Empty;

	/// <summary>
	/// Both constructors overwrite this default with their maxLength argument.
	/// </summary>
	private int m_nMaxLength = 10;

	private bool m_bMultiline;

	private GUIStyle multi_text_style;

	public InputBoxGUI(InputBoxGUI.InputGUICallBack inuptCallBackFuc, int maxLength, string content = "", string tip = "", bool multiline = false)
	{
		this.m_InuptCallBackFuc = inuptCallBackFuc;
		this.m_nMaxLength = maxLength;
		this.m_strTip = tip;
		this.m_strInputDefault = content;
		this.m_bMultiline = multiline;
	}

	public InputBoxGUI(IGUIInputEvent inputEvent, int maxLength, string content = "", string tip = "", bool multiline = false)
	{
		this.m_InputEvent = inputEvent;
		this.m_nMaxLength = maxLength;
		this.m_strTip = tip;
		this.m_strInputDefault = content;
		this.m_bMultiline = multiline;
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);
	}

	public void Init()
	{
		if (this.m_bMultiline)
		{
			// The style is copied before its clipping is changed, so the shared CommonText style
			// is left unchanged.
			this.multi_text_style = new GUIStyle(CommonText.str24upperleftStyles[0]);
			this.multi_text_style.clipping = TextClipping.Clip;
			// Only the multi-line layout starts with the default text in the box; the single-line
			// layout shows it as a placeholder instead.
			this.m_strInput = this.m_strInputDefault;
			this.guiRes = new GUIResource("InputBoxMultlineGUI", true, -1, -1);
		}
		else
		{
			this.guiRes = new GUIResource("InputBoxGUI", true, -1, -1);
		}
		this.guiData = new GuiData();
		this.guiData.isShow = false;
		this.guiData.id = GUIDef.GUI_InputBoxGUI;
		this.guiData.x = this.guiRes.ox;
		this.guiData.y = this.guiRes.oy;
		this.guiData.width = this.guiRes.width;
		this.guiData.height = this.guiRes.height;
	}

	public void Open()
	{
		this.guiData.isShow = true;
	}

	public void Close()
	{
		// The GuiData is kept and only hidden, unlike the other windows here that drop all their
		// state.
		this.guiRes.Free();
		this.guiData.isShow = false;
	}

	public void Action()
	{
		if (Control.inputManager.GetMouseButton(0) && this.guiData.isFocus)
		{
			Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
			Rect rect = new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height);
			if (!rect.Contains(scaledScreenMousePosition))
			{
				// Closes without calling either callback, so anything typed is discarded.
				Control.guiManager.CloseGUI(this);
			}
		}
	}

	public void Draw()
	{
		if (this.guiData != null && this.guiData.isShow)
		{
			GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
			this.ShowWindow(this.guiData.id);
			GUI.EndGroup();
		}
	}

	private void ShowWindow(int id)
	{
		if (this.m_bMultiline)
		{
			this.DrawMultLine();
		}
		else
		{
			this.DrawSingleLine();
		}
	}

	private void DrawSingleLine()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 80);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[4], this.guiRes.images[4], 30);
		if (MyGUI.Button(this.guiRes.rects[8], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(2);
		}
		// The placeholder label is drawn first, on the same rect as the text area, so it shows
		// through only while the input is empty.
		if (this.m_strInput == null || this.m_strInput.Length <= 0)
		{
			GUI.Label(this.guiRes.rects[5], this.m_strInputDefault, CommonText.str22middleStyles[9]);
		}
		// GUI.TextArea stops input at m_nMaxLength characters.
		this.m_strInput = GUI.TextArea(this.guiRes.rects[5], this.m_strInput, this.m_nMaxLength, CommonText.str22middleStyles[0]);
		if (this.m_strTip != null && this.m_strTip.Length > 0)
		{
			MyGUI.LabelShadow(this.guiRes.rects[6], this.m_strTip, CommonText.str18middleStyles[0]);
		}
	}

	private void DrawMultLine()
	{
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 80);
		GUI.DrawTexture(this.guiRes.rects[156], this.guiRes.images[156]);
		MyGUI.LabelShadow(this.guiRes.rects[20], this.m_strTip, CommonText.str18middleStyles[0]);
		Graphics.DrawTextureWithPixBorder(this.guiRes.rects[56], this.guiRes.images[56], 30);
		this.m_strInput = GUI.TextArea(this.guiRes.rects[4], this.m_strInput, this.m_nMaxLength, this.multi_text_style);
		if (MyGUI.Button(this.guiRes.rects[1], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
		{
			this.GUIEvent(2);
		}
	}

	public int CurrentClickButton()
	{
		return -1;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{
		return this.guiData;
	}

	public void GUIEvent(int eventType)
	{
		if (this.guiData == null || !this.guiData.isFocus)
		{
			return;
		}
		switch (eventType)
		{
		case 1:
			// Event 1 closes without passing the text on.
			Control.guiManager.CloseGUI(this.guiData.id);
			break;
		case 2:
			// Each constructor sets only one of the two targets, so one of these normally runs;
			// the window closes after either.
			if (this.m_InuptCallBackFuc != null)
			{
				this.m_InuptCallBackFuc(this.m_strInput);
			}
			if (this.m_InputEvent != null)
			{
				this.m_InputEvent.ProcessInput(this.m_strInput);
			}
			Control.guiManager.CloseGUI(this.guiData.id);
			break;
		}
	}

	public void SetFoucs(bool ok)
	{
		this.guiData.isFocus = ok;
	}
}
