/*
 * Renders a modal feedback form: its layout comes from a named GUIResource, four toggle buttons
 * pick a category kept in feedbackType, and a text area collects up to 200 characters. Draw
 * renders through Window. Window's buttons and Action's outside-click check both route through
 * GUIEvent, which applies the event filter and focus check before changing the category, sending
 * through MailManager or closing. Init must run before the other methods, and Close drops the
 * window data and frees the resource.
 */
using System;
using UnityEngine;

public class FeedbackGUI : IGUI
{
    /// <summary>
    /// Event codes passed to GUIEvent; the four category buttons set feedbackType to 1, 3, 2 and 4
    /// in that order, not to their own enum values.
    /// </summary>
    private enum ButtonOnGUI
    {
        Close = 1,
        BugStrName = 2,
        SuggestStrName = 3,
        BugStr2Name = 4,
        SuggestStr1Name = 5,
        SendStrName = 6,
        CancelStrName = 7,
    }

    /// <summary>
    /// Indices into guiRes.rects and guiRes.images for fixed layout pieces; Window also uses other
    /// indices as plain numbers.
    /// </summary>
    private enum JumpData
    {
        bg = 3,
        tips = 4,
        winBg = 5,
        typeImg = 6,
        btnBg = 10,
        hook = 14,
        titleStr = 103,
    }

    GuiData gdata;
    GUIResource guiRes;
    private GUIStyle textAreaStyle;
    private string tempStr = string.Empty;
    /// <summary>
    /// Category sent with the feedback; it starts at 1, the first toggle, so a category is selected
    /// before any click.
    /// </summary>
    private short feedbackType = 1;
    private string content;
    /// <summary>
    /// Bounds of the whole window; a click outside them closes the form.
    /// </summary>
    Rect rectClose;

	public FeedbackGUI()
	{

	}

    public void SetGUIResourceList()
    {
        // Adds the resource created in Init, so Init must run first.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
	{
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_FeedbackGUI;
        guiRes = new GUIResource("FeedbackGUI", true, -1, -1);
        // The window's position and size come from the resource's origin and dimensions.
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.isShowBlack = true;
        textAreaStyle = new GUIStyle();
        textAreaStyle.font = CommonFont.commonFont;
        textAreaStyle.fontSize = CommonFont.Size22;
        textAreaStyle.normal.textColor = Color.white;
        textAreaStyle.wordWrap = true;
        // Content starts empty, which shows the placeholder label and makes Send show a tip
        // instead of sending.
        content = tempStr;
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

	public void Open()
	{
        Control.audioManager.PlaySound("yx_ui_chuangkou2", 0f, 0f);
        gdata.isShow = true;
	}

	public void Close()
	{
        // With gdata null, Action and Draw do nothing; clearing guiRes keeps Free from running
        // twice.
        gdata = null;
        textAreaStyle = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
	}

	public void Action()
	{
        // Input is ignored while hidden, unfocused or after Close.
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }
        Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
        // A left-button press outside the window acts as the Close event; presses inside are left
        // to the buttons drawn in Window.
        if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(pos))
        {
            GUIEvent((int)ButtonOnGUI.Close);
            return;
        }
    }

	public void Draw()
	{
        if (gdata != null && gdata.isShow)
        {
            // The group makes Window's rects relative to the window origin.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
	}

    private void Window(int windowID)
    {
        GUI.DrawTexture(guiRes.rects[(int)JumpData.bg],guiRes.images[(int)JumpData.bg]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)JumpData.winBg],guiRes.images[(int)JumpData.winBg],50);
        GUI.DrawTexture(guiRes.rects[(int)JumpData.tips],guiRes.images[(int)JumpData.tips]);
        MyGUI.Label(guiRes.rects[(int)JumpData.titleStr],S._("联系客服"),CommonText.str28middleStyles[0]);

        GUI.DrawTexture(guiRes.rects[(int)JumpData.typeImg],guiRes.images[(int)JumpData.typeImg]);
        MyGUI.Label(guiRes.rects[9],S._("类型"),CommonText.str26middleStyles[10]);

        // Each toggle draws its background, then the hook image only when its value matches
        // feedbackType, then an invisible button over the same rect.
        GUI.DrawTexture(guiRes.rects[10],guiRes.images[(int)JumpData.btnBg]);
        if (feedbackType == 1)
        {
            GUI.DrawTexture(guiRes.rects[10],guiRes.images[(int)JumpData.hook]);
        }
        if (GUI.Button(guiRes.rects[10], string.Empty, GUIStyle.none))
        {
            GUIEvent((int)ButtonOnGUI.BugStrName);
        }
        MyGUI.Label(guiRes.rects[15], S._("提交BUG"), CommonText.str24middleStyles[4]);

        GUI.DrawTexture(guiRes.rects[11],guiRes.images[(int)JumpData.btnBg]);
        if (feedbackType == 3)
        {
            GUI.DrawTexture(guiRes.rects[11],guiRes.images[(int)JumpData.hook]);
        }
        if (GUI.Button(guiRes.rects[11], string.Empty, GUIStyle.none))
        {
            GUIEvent((int)ButtonOnGUI.SuggestStrName);
        }
        MyGUI.Label(guiRes.rects[16], S._("游戏建议"), CommonText.str24middleStyles[4]);

        GUI.DrawTexture(guiRes.rects[12],guiRes.images[(int)JumpData.btnBg]);
        if (feedbackType == 2)
        {
            GUI.DrawTexture(guiRes.rects[12],guiRes.images[(int)JumpData.hook]);
        }
        if (GUI.Button(guiRes.rects[12], string.Empty, GUIStyle.none))
        {
            GUIEvent((int)ButtonOnGUI.BugStr2Name);
        }
        MyGUI.Label(guiRes.rects[17], S._("投诉"), CommonText.str24middleStyles[4]);

        GUI.DrawTexture(guiRes.rects[13],guiRes.images[(int)JumpData.btnBg]);
        if (feedbackType == 4)
        {
            GUI.DrawTexture(guiRes.rects[13],guiRes.images[(int)JumpData.hook]);
        }
        if (GUI.Button(guiRes.rects[13], string.Empty, GUIStyle.none))
        {
            GUIEvent((int)ButtonOnGUI.SuggestStr1Name);
        }
        MyGUI.Label(guiRes.rects[18], S._("其他"), CommonText.str24middleStyles[4]);


        // The placeholder shows only while the text is empty, so it disappears once typing starts.
        if (content.Equals(string.Empty))
        {
            GUI.Label(guiRes.rects[19], S._("内容"), CommonText.str26middleStyles[10]);
        }
        // TextArea returns the edited text each pass; 200 caps its length.
        content = GUI.TextArea(guiRes.rects[20], content, 200, textAreaStyle);

        if(MyGUI.Button(guiRes.rects[7],S._("发送"),CommonStyle.buttonStyle,CommonText.outLineColors[1]))
        {
            GUIEvent((int)ButtonOnGUI.SendStrName);
            return;
        }
        if(MyGUI.Button(guiRes.rects[1],S._("取消"),CommonStyle.buttonStyle,CommonText.outLineColors[1]))
        {
            GUIEvent((int)ButtonOnGUI.CancelStrName);
            return;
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
        return gdata;
    }

	/// <summary>
	/// Needs gdata to be set, i.e. called between Init and Close.
	/// </summary>
	public void GUIEvent(int eventType)
	{
        // A filterEvent of -1 lets every event through; any other value lets only that event pass,
        // e.g. a filter of 6 drops a category click (2) before anything is recorded.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
        {
            return;
        }
        // Recorded before the focus check, so the manager sees the event even when the form is
        // unfocused and nothing else happens.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
        {
            return;
        }
        switch (eventType)
        {
            case (int)ButtonOnGUI.Close:
                Control.guiManager.CloseGUI();
                break;
            case (int)ButtonOnGUI.BugStrName:
                feedbackType = 1;
                break;
            case (int)ButtonOnGUI.SuggestStrName:
                feedbackType = 3;
                break;
            case (int)ButtonOnGUI.BugStr2Name:
                feedbackType = 2;
                break;
            case (int)ButtonOnGUI.SuggestStr1Name:
                feedbackType = 4;
                break;
            case (int)ButtonOnGUI.SendStrName:
                // Empty text shows a red tip and keeps the form open; text made only of spaces is
                // not empty and is sent.
                if (content.Equals(string.Empty))
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1f,S._("请输入内容！"),Color.red,false));
                    return;
                }
                MailManager.SendFeedback(true, feedbackType, content, null, true);
                Control.guiManager.CloseGUI();
                break;
            case (int)ButtonOnGUI.CancelStrName:
                Control.guiManager.CloseGUI();
                break;
            default:
                break;
        }
	}

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

}
