/*
 * Shows a centered settings window for automatic fighting: the HP percentage below which potions
 * are used, the number of automatic revives, and a start button. Tapping a value box opens a
 * NumberPadGUI with an InputHPPercent or InputReliveTimes handler, and the start button closes the
 * window and calls StarAiControl. Every action goes through GUIEvent, which records the event type
 * on the GUI manager and then acts only while the window is focused and the input manager's
 * GetState is true. Close calls Free, which nulls gdata and guiRes, so Init must run again before
 * the next Open.
 */
using System;
using UnityEngine;

public class HangUpGUI : IGUI
{
    #region GUI和基础
    GUIResource guiRes = null;
    GuiData gdata = null;
    Rect rectCloseWindow;//指定一个关闭本界面的区域
    #endregion

    #region 数据
    /// <summary>
    /// Shown in the revive box.
    /// </summary>
    public int iAutoReliveTime = 0;//剩余多少次自动复活次数
    public int iAlreadyReliveTime = 0;//已经复活多少次了
    /// <summary>
    /// Shown in the HP box; starts at 30.
    /// </summary>
    public int iAutoUseHPPercent = 30;//当血量低于这个百分比时自动用HP药水
    #endregion


    public HangUpGUI()
    {

    }

    #region method
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)EnumGuiId.HangUpGUI;

        guiRes = new GUIResource("HangUpGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centered on the screen: a 400-wide window on a 1280-wide screen gets x = 440.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        // The close area is the window rectangle at the position computed here in Init.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        // Reset on each Init; no other code in this class changes it.
        iAlreadyReliveTime = 0;
    }

    /// <summary>
    /// Nulling gdata makes Action and Draw return without doing anything until Init runs again.
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // Action checks focus only, not isShow.
        if (gdata == null || !gdata.isFocus)
            return;
        
        if( Control.inputManager.GetMouseButtonDown( 0)) {
            Vector2 positionMouse = Control.inputManager.ScaledScreenMousePosition;
            if (!rectCloseWindow.Contains( positionMouse))
            {
                // An outside click is routed through GUIEvent, so its focus and input-state checks
                // apply to closing as well.
                GUIEvent((int)GUIEventType.CloseButtonMouseDown);
            }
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

    private void ShowWindow(int iWindowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);

        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);

        MyGUI.Label(guiRes.rects[4], S._("挂机设置"), CommonText.str24middleStyles[0]);

        GUI.Label(guiRes.rects[1], S._("生命值低于："), CommonText.str20leftStyles[(int)NGUILabel.PerfixAndContentColor.White]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 10);
        // The HP box shows the current value and is also an invisible button that opens the number
        // pad.
        GUI.Label(guiRes.rects[2], iAutoUseHPPercent.ToString(), CommonText.str20middleStyles[1]);
        GUI.Label(guiRes.rects[5], S._("%，自动使用生命药水。"), CommonText.str20leftStyles[(int)NGUILabel.PerfixAndContentColor.White]);
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)GUIEventType.HangUpGUISetLifeLowerPercent);
        }

 
        GUI.Label(guiRes.rects[8], S._("自动复活："), CommonText.str20leftStyles[(int)NGUILabel.PerfixAndContentColor.White]);
        GUI.DrawTexture(guiRes.rects[9], guiRes.images[2]);
        GUI.Label(guiRes.rects[9], iAutoReliveTime.ToString(), CommonText.str20middleStyles[1]);
        if (GUI.Button(guiRes.rects[9], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)GUIEventType.HangUpGUISetReliveTimes);
        }
        GUI.Label(guiRes.rects[10], S._("次"), CommonText.str20leftStyles[(int)NGUILabel.PerfixAndContentColor.White]);

        if (MyGUI.Button(guiRes.rects[12], S._("开始挂机"), CommonStyle.buttonStyle24, CommonText.outLineColors[1]))
        {
            GUIEvent((int)GUIEventType.StartAutoFighting);
        }
    }

    public int CurrentClickButton()
    {
        // Always reports the close button.
        return (int)GUICloseType.CloseButton;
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
        // The event type is stored before the guards, so it is recorded even when the event is
        // then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState()) return;
        if (eventType == (int)GUIEventType.CloseButtonMouseDown)
        {
            Control.guiManager.CloseGUI((int)EnumGuiId.HangUpGUI);
        }
        else if (eventType == (int)GUIEventType.StartAutoFighting)
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            // This window closes before AI control starts, and then a local chat message describes
            // the mode.
            Control.guiManager.CloseGUI((int)EnumGuiId.HangUpGUI);
            Control.playerManager.StarAiControl(20f, null);

            string str = S._("已开启挂机模式，您可以在系统设置中修改挂机参数。组队挂机将与队友共享任务进度，并获得额外奖励。");
            ChatSystemManager.HandleLoaclMessage(str, ChatMessageChannel.Guid, false);
        }
        else if (eventType == (int)GUIEventType.HangUpGUISetLifeLowerPercent)
        {
            // The entered value goes to the handler object passed to the pad; nothing in this
            // class reads the pad's result.
            InputHPPercent inputHPPercent = new InputHPPercent();
            NumberPadGUI numberPad = new NumberPadGUI(inputHPPercent, S._("请输入百分比"));
            Control.guiManager.OpenGUI(numberPad);//打开数字键盘界面
        }
        else if (eventType == (int)GUIEventType.HangUpGUISetReliveTimes)
        {
            // Same pattern as the HP box, with InputReliveTimes as the handler.
            InputReliveTimes inputReliveTimes = new InputReliveTimes();
            NumberPadGUI numberPad = new NumberPadGUI(inputReliveTimes, S._("请输入自动复活次数"));
            Control.guiManager.OpenGUI(numberPad);//打开数字键盘界面
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    #endregion
}
