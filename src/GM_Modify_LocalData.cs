/*
 * Builds a debug panel that shows seventeen rows of player values and lets the user overwrite the
 * local copies by typing a number and pressing that row's button. Init must run before Open, Draw
 * or Action, because it creates the GuiData every other method reads and lays out one Rect per row
 * and column. Each frame, Draw opens a Unity IMGUI window whose callback ShowMainWindow draws the
 * rows and applies any button press at once. Action closes the panel through GUIEvent when a
 * focused mouse click lands outside the window area. Close calls Free, which drops the GuiData, so
 * the panel does nothing until Init runs again.
 */
using System;
using UnityEngine;

/// <summary>
/// State lives in gdata plus the per-row arrays. None of it exists until Init runs, and Free clears
/// gdata again.
/// </summary>
public class GM_Modify_LocalData : IGUI
{
    /// <summary>
    /// Resource handle that SetGUIResourceList adds to the manager's list and that Free releases
    /// and then clears.
    /// </summary>
    private GUIResource guiRes;
    /// <summary>
    /// Window state holding visibility, focus, id, size and position. It is null before Init and
    /// after Free, which is why Action and Draw test it before use.
    /// </summary>
    private GuiData gdata;
 
    /// <summary>
    /// Row height and column width in screen units, computed from the scale factors once, when the
    /// object is constructed; at scale 1 they are 30 and 150. Later changes to Utils.scaleX or
    /// Utils.scaleY do not reach them.
    /// </summary>
    private float fUnitHeight = 30f * Utils.scaleY;
    private float fUnitWidth = 150f * Utils.scaleX;

    /// <summary>
    /// Window area in screen coordinates, fixed at Init; Action treats a click outside it as a
    /// request to close.
    /// </summary>
    private Rect rectClose;

    /// <summary>
    /// Per-row cells, all indexed the same way: name label, current value, input box and button.
    /// Init sizes them to 30 entries, while ShowMainWindow draws rows 0 to 16.
    /// </summary>
    private Rect[] rectNames;
    private Rect[] rectCur;
    private Rect[] rectModify;
    private Rect[] rectBtn;

    /// <summary>
    /// Text typed into each row's input box. It is kept across frames because an IMGUI text area
    /// returns the edited string on each call, and the caller must store it for the next frame.
    /// </summary>
    private string[] strModify;
 

    /// <summary>
    /// Does nothing beyond the field initialisers. Layout and GuiData come from Init, so a freshly
    /// constructed panel has a null gdata until then.
    /// </summary>
    public GM_Modify_LocalData()
    {

    }

    /// <summary>
    /// Adds whatever reference guiRes holds at the moment of the call to the manager's resource
    /// list.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Makes the panel visible. Throws NullReferenceException if Init has not run, or if Close has
    /// since cleared gdata.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Closing tears the panel down rather than hiding it. After Free, Draw and Action skip it, and
    /// it needs Init again before Open.
    /// </summary>
    public void Close()
    {
        Free();
    }

    public void Init()
    {
        // Id -100 is the IMGUI window id passed to GUI.Window and GUI.BringWindowToFront. It lies
        // below every id in GUIDef, since all of those are zero or more.
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = -100;
        // An 800 by 600 window at scale 1, centred on the screen. On a 1920 by 1080 screen, x =
        // (1920 - 800) / 2 = 560 and y = (1080 - 600) / 2 = 240.
        gdata.width = 800 * Utils.scaleX;
        gdata.height = 600 * Utils.scaleY;
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;
        // Screen-space copy of the window area, taken from the Screen size at this moment. Draw
        // recentres the window every frame, but this Rect keeps the Init-time position.
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);


        // Room for 30 rows, of which only indices 0 to 16 are drawn.
        int max = 30;

        rectNames = new Rect[max]; 
        rectCur = new Rect[max];
        rectModify = new Rect[max];
        rectBtn = new Rect[max];

        strModify = new string[max];

        for (int i = 0; i < max; i++)
        {
            // Every row uses the same left margin, and the columns below reuse it as the spacing
            // between cells.
            float x = 50*Utils.scaleX;
            // Row i sits one unit lower than its index, so row 0 starts under the title strip,
            // which occupies y 0 to fUnitHeight. At scale 1, row 0 is at y 30 and row 16 at y 510,
            // ending at 540 inside the 600-high window. Row 18 is the last one that fits, ending
            // at exactly 600.
            float y = fUnitHeight * i + fUnitHeight; 

            rectNames[i] = new Rect(x, y, fUnitWidth, fUnitHeight);
            // Columns are separated by the margin x. At scale 1 the current-value cell starts at
            // 100 + 150 = 250, the input box at 150 + 300 = 450 and the button at 200 + 450 = 650,
            // so the 100-wide button ends at 750, inside the 800-wide window.
            rectCur[i] = new Rect(x * 2 + fUnitWidth, y, fUnitWidth, fUnitHeight);
            rectModify[i] = new Rect(x * 3 + fUnitWidth * 2, y, fUnitWidth, fUnitHeight);
            rectBtn[i] = new Rect(x * 4 + fUnitWidth * 3, y, 100*Utils.scaleX, fUnitHeight); 

            // Input boxes start empty, so pressing a button before typing anything writes 0
            // through the failed TryParse in ShowMainWindow.
            strModify[i] = string.Empty;
        }

    }

    private void Free()
    {
        // Dropping gdata is what hides the panel: Action and Draw test it for null. GUIEvent,
        // SetFoucs and Open dereference it and would throw until Init runs again.
        gdata = null;

        // Free runs on every Close, so guiRes is checked and then cleared, which keeps a second
        // Free from releasing it twice.
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    public void Action()
    {
        // Input is handled only while the panel exists, is shown and holds focus.
        if (gdata != null && gdata.isShow)
        {
            if (gdata.isFocus)
            {
                Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
                // A press of mouse button 0 outside the Init-time window area closes the panel
                // through GUIEvent. A click inside the area is left to the IMGUI window.
                if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(pos))
                {
                    GUIEvent(1);
                }
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // The rectangle is recomputed from the current Screen size each frame, so the window
            // stays centred after a resolution change. ShowMainWindow is the IMGUI callback and
            // receives gdata.id as windowID.
            GUI.Window(gdata.id, new Rect((Screen.width - gdata.width) / 2, (Screen.height - gdata.height) / 2, gdata.width, gdata.height), ShowMainWindow, string.Empty);
            // Called every frame so this window stays above other IMGUI windows while it is shown.
            GUI.BringWindowToFront(gdata.id);
        }
    }

    private void ShowMainWindow(int windowID)
    {
        // Coordinates inside the window callback are relative to the window. The title fills the
        // top strip of height fUnitHeight, which is why the rows start at y = fUnitHeight.
        GUI.Label(new Rect(0, 0, gdata.width, fUnitHeight), S._("模拟外挂修改本地数据"), CommonText.str24middleStyles[6]); 
         
        // Each block below follows one pattern for its row index: a name box, the current value, a
        // text area limited to 12 characters, and a button that parses the text and assigns it.
        // The braces only scope temp.
        int index = 0;

        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("角色等级："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            // Concatenating with string.Empty turns the int into text. The value is read fresh
            // each frame, so the display updates on the frame after a change.
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iLevel, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]); 
             
            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                // TryParse leaves temp at 0 when the text is empty, not a number, or outside int
                // range. For example, "-5" sets -5, but "abc" or "99999999999" sets 0, and the
                // notice below opens either way.
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iLevel = temp;

                // Opens a separate notice through the GUI manager with the value 2.0f and a
                // message. It opens after the assignment, whatever was parsed.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        // Rows 1 to 12 repeat row 0's steps, each showing and writing its own field on
        // PlayerManager.player.
        index = 1;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("角色声望："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iShengWang, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iShengWang = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 2;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("竞技积分："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iJingJiJF, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iJingJiJF = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 3;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("周积分："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iJingJiJF_Week, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iJingJiJF_Week = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 4;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("周积分上限："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iMaxJingJiJF_Week, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iMaxJingJiJF_Week = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 5;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("公会贡献："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iGongHuiGX, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iGongHuiGX = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 6;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("荣誉值："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iRongYu, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iRongYu = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 7;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("灵气值："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iLingQi, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iLingQi = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 8;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("竞技段位："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iJingJiDuanWei, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iJingJiDuanWei = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 9;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("体力值："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iTiLi, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iTiLi = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 10;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("钻石："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iDiamond, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iDiamond = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 11;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("金币："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iJinBi, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iJinBi = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 12;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("银币："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty + PlayerManager.player.iYinBi, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                PlayerManager.player.iYinBi = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 13;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("VIP等级："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            // Row 13 reads and writes VIPManager.iPlayerVIPLevel rather than a field on
            // PlayerManager.player.
            GUI.Label(rectCur[index], string.Empty + VIPManager.iPlayerVIPLevel, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                int temp = 0;
                int.TryParse(strModify[index], out temp);

                VIPManager.iPlayerVIPLevel = temp;

                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("修改成功"), false));
            }
        }

        index = 14;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("待定~~："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {

            }
        }

        index = 15;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("待定~~："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {

            }
        }

        index = 16;
        {
            GUI.Box(rectNames[index], string.Empty);
            GUI.Label(rectNames[index], S._("待定~~："), CommonText.str20leftStyles[0]);

            GUI.Box(rectCur[index], string.Empty);
            GUI.Label(rectCur[index], string.Empty, CommonText.str20leftStyles[0]);

            GUI.Box(rectModify[index], string.Empty);
            strModify[index] = GUI.TextArea(rectModify[index], strModify[index], 12, CommonText.str20leftStyles[0]);

            if (MyGUI.Button(rectBtn[index], S._("修改"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {

            }
        }

    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// Returns the live GuiData, which is null before Init and after Close.
    /// </summary>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the manager before the focus check, so it is set even when
        // an unfocused panel then ignores the event.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus) return;

        // Type 1, which Action sends for a click outside the window, closes the panel through the
        // manager. Type 2 and every other value do nothing here.
        if (eventType == 1)
        {
            Control.guiManager.CloseGUI(this);
        }
        else if (eventType == 2)
        {

        }
    }

    /// <summary>
    /// Sets the focus flag that Action and GUIEvent require before they react. Throws if gdata is
    /// null.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

}
