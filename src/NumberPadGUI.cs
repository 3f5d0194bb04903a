/*
 * A centred numeric keypad that builds an integer from digit presses and passes it to an
 * INumPadEvent callback on confirm. Init asks the callback for the allowed maximum and minimum.
 * ShowWindow draws the digit, backspace, Max, Min and confirm buttons and sends each to GUIEvent
 * as a code: 0–9 for digits, 11 backspace, 12 max, 13 min, 14 confirm and -1 close. Calculate
 * appends a digit and clamps the value to the maximum, briefly replacing the display with a limit
 * warning that Action times out. A click outside the pad closes it without calling the callback.
 */
using UnityEngine;
using System;

public class NumberPadGUI : IGUI
{
    /// <summary>
    /// Not changed anywhere in this class, so CurrentClickButton returns -1.
    /// </summary>
    private int currentclientbtnIndex = -1;
    private GUIResource guiRes;
    private GuiData gdata;
    private string strTitle;
    /// <summary>
    /// Value being entered. strInput is its display form, and "0" stands for zero so that the next
    /// digit replaces it.
    /// </summary>
    private int iInput;
    private int iMaxInput;
    private int iMinInput;
    private string strInput = "0";
    private bool isShowFixTips;
    /// <summary>
    /// Seconds that the limit warning replaces the value after a clamp.
    /// </summary>
    private float fTipsTime = 0.5f;
    private float fStartTime;
    private string strFixTips = S._("输入超出限制！");
    private Rect rectCloseWindow;
    INumPadEvent numPadEvent;

    public NumberPadGUI(INumPadEvent numEvent, string title)
    {
        numPadEvent = numEvent;
        strTitle = title;
    }
    /// <summary>
    /// 再自己创建的有资源需要释放的GUI里面先将要释放的资源加入 GUIResource数组
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_NumberPadGUI;

        guiRes = new GUIResource("NumberPadGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Centred on the screen instead of placed at the layout's stored offset.
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;
        // Both bounds are fetched once here; clamping and the Max and Min buttons use these
        // values.
        iMaxInput = numPadEvent.CalculationMax();
        iMinInput = numPadEvent.CalculationMin();
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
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
        // The warning timer is checked before the visibility and focus tests, so it runs out even
        // while the pad is unfocused.
        if (isShowFixTips && Time.time - fStartTime >= fTipsTime)
        {
            isShowFixTips = false;
        }
        if (gdata == null || !gdata.isShow || !gdata.isFocus) return;
        Vector2 cMousePosition = Control.inputManager.ScaledScreenMousePosition;
        if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(cMousePosition))
        {
            // An outside click closes through -1 without calling ProcessOK.
            GUIEvent(-1);
            return;
        }
    }

    /// <summary>
    /// 画GUI
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 画win1的部件
    /// </summary>
    /// <param name="windowID"></param>
    private void ShowWindow(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[30], guiRes.images[30], 80);
        GUI.Label(guiRes.rects[116], strTitle, CommonText.str20leftStyles[16]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[21], guiRes.images[21], 10);

        // While the warning is up it replaces the display; the value itself is already clamped.
        if (isShowFixTips)
        {
            GUI.Label(guiRes.rects[12], strFixTips, CommonText.str18middleStyles[6]);
        }
        else
        {
            MyGUI.Label(guiRes.rects[12], strInput, CommonText.str22middleStyles[0]);
        }

        if (MyGUI.Button(guiRes.rects[1], S._("退格"), CommonStyle.buttonStyle31))
        {
            GUIEvent(11);
        }

        GUI.DrawTexture(guiRes.rects[35], guiRes.images[35]);//line

        Graphics.DrawTextureWithPixBorder(guiRes.rects[19], guiRes.images[19], 50);

        if (GUI.Button(guiRes.rects[53], "1", CommonStyle.buttonStyle13))
        {
            GUIEvent(1);
        }
        if (GUI.Button(guiRes.rects[3], "2", CommonStyle.buttonStyle13))
        {
            GUIEvent(2);
        }
        if (GUI.Button(guiRes.rects[4], "3", CommonStyle.buttonStyle13))
        {
            GUIEvent(3);
        }

        if (GUI.Button(guiRes.rects[5], "4", CommonStyle.buttonStyle13))
        {
            GUIEvent(4);
        }
        if (GUI.Button(guiRes.rects[6], "5", CommonStyle.buttonStyle13))
        {
            GUIEvent(5);
        }
        if (GUI.Button(guiRes.rects[7], "6", CommonStyle.buttonStyle13))
        {
            GUIEvent(6);
        }

        if (GUI.Button(guiRes.rects[8], "7", CommonStyle.buttonStyle13))
        {
            GUIEvent(7);
        }
        if (GUI.Button(guiRes.rects[9], "8", CommonStyle.buttonStyle13))
        {
            GUIEvent(8);
        }
        if (GUI.Button(guiRes.rects[10], "9", CommonStyle.buttonStyle13))
        {
            GUIEvent(9);
        }

        if (GUI.Button(guiRes.rects[11], "0", CommonStyle.buttonStyle13))
        {
            GUIEvent(0);
        }

        if (GUI.Button(guiRes.rects[16], "Max", CommonStyle.buttonStyle13))
        {
            GUIEvent(12);
        }

        if (GUI.Button(guiRes.rects[14], "Min", CommonStyle.buttonStyle13))
        {
            GUIEvent(13);
        }

        // Confirm is greyed out and sends no event while the input is 0 and iMinInput is above 0.
        if (iInput == 0 && iMinInput > 0)
        {
            Graphics.DrawGrayTexture(guiRes.rects[61], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[61], S._("确定"), CommonText.str24middleStyles[10]);
        }
        else if (MyGUI.Button(guiRes.rects[61], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent(14);
        }
    }

    public int CurrentClickButton()
    {
        return currentclientbtnIndex;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
    /// <summary>
    /// 所有用到的事件都在这里写
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // The event type is recorded first; focus and the input manager's state must both allow it
        // before anything else runs.
        if (!gdata.isFocus || !Control.inputManager.GetState()) return;

        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);

        if (eventType == -1)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }
        else if (eventType == 0)//0
        {
            Calculate(0);
        }
        else if (eventType == 1)//1
        {
            Calculate(1);
        }
        else if (eventType == 2)//2
        {
            Calculate(2);
        }
        else if (eventType == 3)//3
        {
            Calculate(3);
        }
        else if (eventType == 4)//4
        {
            Calculate(4);
        }
        else if (eventType == 5)//5
        {
            Calculate(5);
        }
        else if (eventType == 6)
        {
            Calculate(6);
        }
        else if (eventType == 7)
        {
            Calculate(7);
        }
        else if (eventType == 8)
        {
            Calculate(8);
        }
        else if (eventType == 9)
        {
            Calculate(9);
        }
        else if (eventType == 10)
        {
            // Resets to zero; ShowWindow has no button that sends 10.
            strInput = "0";
            iInput = 0;
        }
        else if (eventType == 11)
        {
            if (iInput > 0)
            {
                // Backspace drops the last digit by integer division, e.g. 345 becomes 34, and 7
                // becomes 0, which shows as "0".
                iInput = iInput / 10;
                if (iInput == 0)
                {
                    strInput = "0";
                }
                else
                {
                    strInput = iInput.ToString();
                }
            }
        }
        else if (eventType == 12)
        {
            // Max and Min set the value directly and do not start the warning.
            iInput = iMaxInput;
            strInput = iInput + "";
        }
        else if (eventType == 13)
        {
            iInput = iMinInput;
            strInput = iInput + "";
        }
        else if (eventType == 14)
        {
            // The callback receives the value before the pad closes itself.
            numPadEvent.ProcessOK(iInput);
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }
    }

    private void Calculate(int number)
    {
        // Digits are added only while fewer than 9 are shown, which keeps int.Parse under
        // int.MaxValue (at most 999,999,999). A shown "0" is cleared first, so 0 then 5 gives 5,
        // not 05.
        if (strInput.Length < 9)
        {
            if (iInput == 0)
            {
                strInput = string.Empty;
            }
            strInput += number;
            iInput = int.Parse(strInput);
        }
        // Runs even when no digit was added. E.g. with max 500, 45 then 7 gives 457, and a further
        // 8 gives 4578, which clamps to 500 and starts the warning.
        if (iInput > iMaxInput)
        {
            iInput = iMaxInput;
            strInput = iInput.ToString();
            fStartTime = Time.time;
            isShowFixTips = true;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
