/*
 * Shows a centred window with a scrollable block of text loaded from a text asset, plus an OK
 * button. Init creates hidden window data, centres the window on screen, loads and measures the
 * text and builds the slider; Open only makes the window visible. While the window is focused,
 * Action moves the text by the slider offset; Draw renders it. Pressing OK asks the GUI manager to
 * close the EZPLAYSERVICE GUI, and Close frees the resources and nulls the window data.
 */
using System;
using UnityEngine;

public class QuabeVelServiceGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;

    private string strQuabeVelService;
    private SliderControl sliderControl;
    private Rect rectSlider;
    private float fSliderY;                  //拉伸的Y值
    private float fTotalHeight;             //拉伸总高度

    public QuabeVelServiceGUI()
    {
    }

    /// <summary>
    /// guiRes only exists after Init, so Init has to run before this.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_QuabeVelServiceGUI;
        guiRes = new GUIResource("QuabeVelServiceGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Example: an 800 by 600 window on a 1280 by 720 screen gets x 240 and y 60.
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;
        SetEZPlayerServive();
    }

    private void Free()
    {
        if(guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        // Draw and Action check gdata for null, so after Close both do nothing.
        gdata = null;
        strQuabeVelService = null;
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
        if (gdata != null && gdata.isShow && gdata.isFocus && sliderControl!=null) fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            QuestionWindow(gdata.id);    //在区域内画窗口
            GUI.EndGroup();
        }
    }

    private void QuestionWindow(int windowId)
    {
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);            //底
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);            //界面装饰
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);            //界面装饰
        MyGUI.Label(guiRes.rects[103], S._("游戏服务条款"), CommonText.str30middleStyles[0]);

        GUI.BeginGroup(guiRes.rects[7]);
        // The label sits inside the rects[7] group, shifted to rects[9]'s x and moved by fSliderY.
        // It is as tall as the whole measured text, so the group clips whatever does not fit.
        GUI.Label(new Rect(guiRes.rects[9].x - guiRes.rects[7].x, fSliderY, guiRes.rects[9].width, fTotalHeight), strQuabeVelService, CommonText.str20upperleftStyles[10]);
        GUI.EndGroup();

        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);          //分隔线
        // The scrollbar is drawn only when the slider says the text overflows.
        if (sliderControl.IsNeedDrawBar) MyGUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        //确定按钮
        if (MyGUI.Button(guiRes.rects[8], S._("确定"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            GUIEvent((int)QuabeVelServiceGUIEvent.OK);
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

    public void GUIEvent(int eventType)
    {
        // The event type is recorded for the GUI manager even when the focus or input check below
        // rejects the click.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState()) return;
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (eventType == (int)QuabeVelServiceGUIEvent.OK)
        {
            Control.guiManager.CloseGUI((int)GUIType.EZPLAYSERVICE);
            return;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null) sliderControl.SetFoucs(ok);
    }

    private void SetEZPlayerServive()
    {
        strQuabeVelService = string.Empty;
        TextAsset txt = Resources.Load("QuabeVelService", typeof(TextAsset)) as TextAsset;
        strQuabeVelService = txt.text;
        Resources.UnloadAsset(txt);
        txt = null;
        // The text is measured with the same style and width used to draw it, and that height
        // becomes the slider's scroll range.
        fTotalHeight = CommonText.str20upperleftStyles[10].CalcHeight(new GUIContent(strQuabeVelService), guiRes.rects[9].width);
        // The slider area is rects[7] moved into screen coordinates by the window's position, so
        // this relies on gdata.x and gdata.y already being set in Init.
        rectSlider = new Rect(gdata.x + guiRes.rects[7].x, gdata.y + guiRes.rects[7].y, guiRes.rects[7].width, guiRes.rects[7].height);
        sliderControl = new SliderControl(rectSlider, Control.inputManager, this.gdata, guiRes.rects[6].width,0);
    }
}
