/*
 * Holds two small windows. ServerSelectPostGUI shows the server announcement in a scrolling frame.
 * Its Init splits the text on '|' into lines, measures it, and records where each line starting
 * with "http" ends, so ShowWindow can draw a button there that opens the link. SetLanguageGUI lets
 * the player pick one of three language options. Clicks change lang through GUIEvent, and the
 * confirm button stays disabled until lang differs from the language the window opened with.
 * Confirming hands the choice to a QuestionGUI. Both follow the same Init, Open, Action, Draw
 * cycle, and Close releases the resource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerSelectPostGUI : IGUI
{
    /// <summary>
    /// CONTROLER_EVENT_CLOSE is an event id for GUIEvent; the LABEL_* values index guiRes.rects and
    /// guiRes.images.
    /// </summary>
    private enum CONTROLER_INDEX
    {
        CONTROLER_EVENT_CLOSE = 0,

        LABEL_Frame_bg = 3,
        LABEL_FRAME4 = 4,
        LABEL_BG10 = 5,
        LABEL_BTN0 = 7,
        LABEL_FRAME10 = 9,
        LABEL_FONT0 = 103,
    }

    private GUIResource guiRes;
    private GuiData gdata;
    private string strContent = string.Empty;
    private List<string> listPostContents;
    /// <summary>
    /// Maps each link button's anchor to its address. The anchor x is the link text width and the
    /// anchor y is the height of the text before the link.
    /// </summary>
    private Dictionary<Vector2, string> dicUrl = new Dictionary<Vector2, string>();

    private SliderControl sliderControl;
    private float fSliderY;
    private float fTotalHeight;

    /// <summary>
    /// Link button size, scaled by the screen scale factors when the instance is created.
    /// </summary>
    private float fUrlBtnWidth = 60 * Utils.scaleX;
    private float fUrlBtnHeight = 36 * Utils.scaleY;

    public ServerSelectPostGUI()
	{

	}

	public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }


    public void Init()
	{
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GUIEventType.EVENT_SELECT_POST;

        guiRes = new GUIResource("ServerSelectPostGUI", true, -1, -1);

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;
		// The window is centred on the screen rather than placed at the resource origin.
		gdata.x = (Screen.width - gdata.width) / 2f;
		gdata.y = (Screen.height - gdata.height) / 2f;

		Debuger.Log("MessageHandler.serverList.ServerAnnouncement.Length： " + MessageHandler.serverList.ServerAnnouncement.Length);
        dicUrl = new Dictionary<Vector2, string>();
        if (MessageHandler.serverList.ServerAnnouncement.Length > 0)
        {
            listPostContents = new List<string>();
			// Each '|'-separated piece becomes one line of strContent, followed by a newline.
			string[] strSplit = MessageHandler.serverList.ServerAnnouncement.Split('|');
			if (strSplit.Length > 0)
			{
				strContent = string.Empty;
				for (int i = 0; i < strSplit.Length; i++)
				{
					// Only pieces longer than four characters whose first four characters are
					// "http" get a link button.
					if (strSplit[i] != null && strSplit[i].Length > 4 && strSplit[i].Substring(0,4) == "http")
                    {
                        // x is the unwrapped width of the link text. y is the wrapped height of
                        // the text gathered so far, measured before this piece is appended, so it
                        // marks where the link's line begins.
                        float width = CommonText.str24upperleftStyles[0].CalcSize(new GUIContent(strSplit[i])).x;
                        float height = CommonText.str24upperleftStyles[0].CalcHeight(new GUIContent(strContent), guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width);
                        Vector2 vec = new Vector2(width, height);
                        // The key is the anchor itself, so a later link with the same width and
                        // height is dropped and only the first gets a button.
                        if (!dicUrl.ContainsKey(vec))
                        {
                            dicUrl.Add(vec, strSplit[i]);
                        }

                        Debuger.Log("坐标：" + vec + ",URL：" + strSplit[i]);
                    }

					strContent += strSplit[i] + "\n";
				}
			}

			Debuger.Log("strSplit.Length： " + strSplit.Length);
		}

        // The slider hit area is the frame in screen coordinates. The scroll range is the wrapped
        // height of the whole text at frame width, which is also the label height used in
        // ShowWindow.
        Rect rect = new Rect(gdata.x + guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].x, gdata.y + guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].y, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].height);
        sliderControl = new SliderControl(rect, Control.inputManager, gdata, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width, 0);
        fTotalHeight = CommonText.str24upperleftStyles[0].CalcHeight(new GUIContent(strContent), guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width);

        Debuger.Log("fTotalHeight： " + fTotalHeight);
    }

	private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}

        gdata = null;
        sliderControl = null;
	}


	public void Open()
	{
		gdata.isShow = true;
	}


	public void Close()
	{
        Free();
	}


	public void Action()
	{
        // The scroll offset is updated only while focused, and feeds the inner group in
        // ShowWindow.
        if (gdata == null || !gdata.isFocus)
            return;

        if (sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
        }
    }


	public void Draw()
	{
		if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            ShowWindow(gdata.id);

            GUI.EndGroup();
        }
    }

    void ShowWindow(int id)
    {
        GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_Frame_bg], guiRes.images[(int)CONTROLER_INDEX.LABEL_Frame_bg]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)CONTROLER_INDEX.LABEL_BG10], guiRes.images[(int)CONTROLER_INDEX.LABEL_BG10], 30);
        GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME4], guiRes.images[(int)CONTROLER_INDEX.LABEL_FRAME4]);
        MyGUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FONT0], S._("公告"), CommonText.str30middleStyles[(int)CommonText.str30middle.WHITE]);

        GUI.BeginGroup(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10]);
        // The inner group moves the text and its link buttons together by fSliderY, so the buttons
        // stay beside their lines while scrolling.
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width, fTotalHeight));
        GUI.Label(new Rect(0, 0, guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width, fTotalHeight), strContent, CommonText.str24upperleftStyles[(int)CommonText.str24upperleft.WHITE]);

        if (dicUrl != null && dicUrl.Count > 0)
        {
            foreach (KeyValuePair<Vector2, string> keyValue in dicUrl)
            {
                float x = keyValue.Key.x;
                // The button goes at the end of the link text but is kept inside the frame. With
                // frame width 500 and button width 60, a link 480 wide puts the button at x 440.
                if (x > guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width - fUrlBtnWidth)
                {
                    x = guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME10].width - fUrlBtnWidth;
                }
                // The button's bottom edge sits at the anchor height, which is the top of the
                // link's line.
                if (MyGUI.Button(new Rect(x, keyValue.Key.y - fUrlBtnHeight, fUrlBtnWidth, fUrlBtnHeight), S._("访问"), CommonStyle.buttonStyle1))
                {
                    Application.OpenURL(keyValue.Value);
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        if (MyGUI.Button(guiRes.rects[(int)CONTROLER_INDEX.LABEL_BTN0], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[(int)COMMON_BUTTON_OUTLINE.OUTLINE_YELLOW]))
        {
            GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_CLOSE);
            return;
        }
    }
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // As in the other windows, the event id is recorded before the focus and input checks.
        if (!gdata.isFocus || !Control.inputManager.GetState()) return;
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

        if (eventType == (int)CONTROLER_INDEX.CONTROLER_EVENT_CLOSE)
        {
            // Closes this dialog through the manager by its GUI id.
            Control.guiManager.CloseGUI((int)GUIEventType.EVENT_SELECT_POST);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }


    public int CurrentClickButton()
    {
        // Always reports the close event id.
        return (int)CONTROLER_INDEX.CONTROLER_EVENT_CLOSE;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
}

//修改游戏语音语言
public class SetLanguageGUI : IGUI
{
    private enum CONTROLER_INDEX
    {
        CONTROLER_EVENT_CLOSE = 1,
        CONTROLER_EVENT_SET_CONFIRM = 2,
        CONTROLER_EVENT_SET = 3,

        LABEL_LANGUAGE_BG = 1,
        LABEL_BG10 = 3,
        LABEL_FRAME4 = 4,
        LABEL_BTN0 = 7,
        LABEL_TIPS = 10,
        LABEL_LANGUAGE_BG_Y1 = 11,
        LABEL_LANGUAGE_BG_Y2 = 12,
        LABEL_LANGUAGE_SELECT = 14,
        LABEL_LANGUAGE_BG_X1 = 15,
        LABEL_LANGUAGE_BG_X2 = 16,
        LABEL_LANGUAGE_BG_X3 = 17,
        LABEL_FRAME4_FONT = 103,
    }

    private GuiData gdata;
    private GUIResource guiRes;
    /// <summary>
    /// lang is the option currently marked in the list; firstLang keeps the value the window opened
    /// with and decides whether confirming is allowed.
    /// </summary>
    private string lang;

    //用于修改语言
    private string tempLang;  //临时的语言 
    private string firstLang;//最开始的语言 
    /// <summary>
    /// The window rectangle in screen terms; a mouse press outside it closes the window.
    /// </summary>
    private Rect rectClose;

    private string[] langBtnStrs;

    public SetLanguageGUI(string lang)
    {
        this.lang = lang;
        firstLang = lang;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();

        gdata.id = (int)GUIEventType.EVENT_SET_LANGUAGE;

        guiRes = new GUIResource("SetLanguageGUI", true, -1, -1);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.isShowBlack = true;

        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        // The option captions come from the Config entry for the current language, split on '|';
        // Window reads parts 0 to 2, so at least three parts are needed.
        langBtnStrs = ((string)Config.dict[lang]).Split('|');
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_chuangkou2", 0, 0);
        gdata.isShow = true;
    }

    public void Close()
    {
        gdata = null;

        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
            // A press anywhere outside rectClose closes the window, the same as the close event.
            if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(pos))
            {
                GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_CLOSE);
                return;
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            Window(gdata.id);

            GUI.EndGroup();
        }
    }

    void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)CONTROLER_INDEX.LABEL_BG10], guiRes.images[(int)CONTROLER_INDEX.LABEL_BG10], 60);
        GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME4], guiRes.images[(int)CONTROLER_INDEX.LABEL_FRAME4]);
        MyGUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_FRAME4_FONT], S._("设置语言"), CommonText.str30middleStyles[(int)CommonText.str30middle.WHITE]);

        GUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_TIPS], S._("温馨提示：设置语言，需要重启游戏"), CommonText.str22middleStyles[(int)CommonText.strsub22middle.YELLOW]);

        //中文
        GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG], guiRes.images[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG]);
        // Each option draws its background, adds the selected overlay when it matches lang, then
        // places an invisible button over the same rect.
        if (lang.Equals(Config.LANGUAGES[0]))
        {
            GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG], guiRes.images[(int)CONTROLER_INDEX.LABEL_LANGUAGE_SELECT]);
        }
        if (GUI.Button(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG], string.Empty, GUIStyle.none))
        {
            tempLang = Config.LANGUAGES[0];
            GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_SET);
        }

        //English
        GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_Y1], guiRes.images[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG]);
        if (lang.Equals(Config.LANGUAGES[1]))
        {
            GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_Y1], guiRes.images[(int)CONTROLER_INDEX.LABEL_LANGUAGE_SELECT]);
        }
        if (GUI.Button(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_Y1], string.Empty, GUIStyle.none))
        {
            tempLang = Config.LANGUAGES[1];
            GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_SET);
        }
        //繁体中文
        GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_Y2], guiRes.images[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG]);
        if (lang.Equals(Config.LANGUAGES[2]))
        {
            GUI.DrawTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_Y2], guiRes.images[(int)CONTROLER_INDEX.LABEL_LANGUAGE_SELECT]);
        }
        if (GUI.Button(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_Y2], string.Empty, GUIStyle.none))
        {
            tempLang = Config.LANGUAGES[2];
            GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_SET);
        }

        GUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_X1], langBtnStrs[0], CommonText.str24middleStyles[(int)CommonText.str24middle.YELLOW]);
        GUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_X2], langBtnStrs[1], CommonText.str24middleStyles[(int)CommonText.str24middle.YELLOW]);
        GUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_LANGUAGE_BG_X3], langBtnStrs[2], CommonText.str24middleStyles[(int)CommonText.str24middle.YELLOW]);

        // Until a different language is picked, the confirm button is drawn greyed as a plain
        // label, so it cannot be clicked.
        if (firstLang.Equals(lang))
        {
            Graphics.DrawGrayTexture(guiRes.rects[(int)CONTROLER_INDEX.LABEL_BTN0], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)CONTROLER_INDEX.LABEL_BTN0], S._("确定"), CommonText.str24middleStyles[(int)CommonText.str24middle.BTN_DISABLE]);
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[(int)CONTROLER_INDEX.LABEL_BTN0], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[(int)COMMON_BUTTON_OUTLINE.OUTLINE_YELLOW]))
            {
                GUIEvent((int)CONTROLER_INDEX.CONTROLER_EVENT_SET_CONFIRM);
				return;
            }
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
    public void GUIEvent(int eventType)
    {
        // When filterEvent is not -1, only that one event gets through.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
            return;

        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus) return;
        switch (eventType)
        {
            case (int)CONTROLER_INDEX.CONTROLER_EVENT_CLOSE:
                Control.guiManager.CloseGUI();
                break;

            // Confirming closes this window and asks whether to restart, passing lang to
            // SetLanguageQuestion.
            case (int)CONTROLER_INDEX.CONTROLER_EVENT_SET_CONFIRM:
                Control.guiManager.CloseGUI();
		        Control.guiManager.OpenGUI(new QuestionGUI(S._("重启游戏设置语言？"), new SetLanguageQuestion(lang), false));                
                break;

            // Only lang changes here. If the event is filtered out or the window lacks focus,
            // tempLang has changed but lang and the highlight stay as they were.
            case (int)CONTROLER_INDEX.CONTROLER_EVENT_SET:
                lang = tempLang;
                break;
        }
    }

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
}
