/*
 * Shows a scrollable history of lucky-store results built from
 * BusinessManager.luckyStoreBaseData.listLogs. Init requests the logs, and CalculateSliderHeight,
 * called separately, sizes the content and creates the slider. Until that call there is no slider,
 * so the list neither scrolls nor shows a bar. Action closes the window on any click outside it
 * and updates the scroll offset, which ShowWindow uses to draw each log as a time line and a
 * result line.
 */
using System;
using UnityEngine;

public class LuckyLogGUI : IGUI
{
    private GUIResource guiRes = null;
    private GuiData gdata;
    private Rect rectCloseWindow;
    private SliderControl sliderControl = null;
    private Rect rectSlider;
    //滚动条位置
    private float fSliderY = 0;
    //界面总高度
    private float fTotalHeight = 0;

    public LuckyLogGUI()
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
        gdata.id = UIID.LuckyLogGUI;
        guiRes = new GUIResource("LuckyLogGUI", true, -1 , -1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Requests the log data here, while the slider is only built in CalculateSliderHeight once
        // the log count is known.
        Control.businessManager.GetLuckyLogs(true);
        // Window bounds in screen space, used by Action to decide whether a click fell outside the
        // window.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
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
        if (gdata != null && gdata.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Vector2 p = Control.inputManager.ScaledScreenMousePosition;
                // A mouse press anywhere outside the window closes it.
                if (!rectCloseWindow.Contains(p))
                {
                    GUIEvent((int)GUIEventType.GUIEventClose);
                }
            }
            if (sliderControl != null)
            {
                //滚动条控制
                fSliderY = sliderControl.SliderUpDown(fTotalHeight);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow();
            GUI.EndGroup();
        }
    }


    private void ShowWindow()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[RectID.rectBg], guiRes.images[ImageID.imageBg], CommonConst.WindowBgPix);
        GUI.DrawTexture(guiRes.rects[RectID.rectTitleBg], guiRes.images[ImageID.imageTitleBg]);
        MyGUI.Label(guiRes.rects[RectID.rectTitleText], S._("幸运轨迹"), CommonText.str24middleStyles[(int)CsColor.WhiteWhite]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[RectID.rectAllAttrBg], guiRes.images[ImageID.imageAllAttrBg],CommonConst.InfoBgPix);
        if (BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.listLogs != null)
        {
            GUI.BeginGroup(guiRes.rects[RectID.rectList]);
            // Rects are relative to the window, so the inner group is offset by fSliderY to scroll
            // the rows inside the clipped list area.
            GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[RectID.rectList].width, fTotalHeight));
            for (int i = 0; i < BusinessManager.luckyStoreBaseData.listLogs.Count; ++i)
            {
                if (BusinessManager.luckyStoreBaseData.listLogs[i] == null)
                    continue;
                float fx = -guiRes.rects[RectID.rectList].x;
                // Each log takes one row of height rectOneItemBg, converted into list coordinates
                // by subtracting the list origin. Log 2 with a 40-pixel row starts at 80 − list y.
                float fy = i * guiRes.rects[RectID.rectOneItemBg].height - guiRes.rects[RectID.rectList].y;
                string sTime = string.Empty;
                int iGetQuality = BusinessManager.luckyStoreBaseData.listLogs[i].iGetQuality;
                string sName = BusinessManager.luckyStoreBaseData.listLogs[i].strGetName;
                int iNum = BusinessManager.luckyStoreBaseData.listLogs[i].iGetNum;
                // Item name is colored by its quality index into strTextColors and followed by the
                // count, as in [name]x3.
                string strType = string.Format("<color={0}>[{1}]</color>x{2}", CommonText.strTextColors[iGetQuality], sName,iNum);
                // Type 1 logs show the cost next to the time, in diamonds when iCostDiamod is
                // above zero and otherwise as the prop name and count. All other types show only
                // the time.
                if (BusinessManager.luckyStoreBaseData.listLogs[i].iLogType == 1 )
                {
                    if (BusinessManager.luckyStoreBaseData.listLogs[i].iCostDiamod > 0)
                    {
                        sTime = string.Format(S._("{0}　　消耗[<color={1}>钻石</color>]x{2}"),
                            BusinessManager.luckyStoreBaseData.listLogs[i].strTime, CommonText.strTextColors[5],
                            BusinessManager.luckyStoreBaseData.listLogs[i].iCostDiamod);   
                    }
                    else
                    {
                        sTime = string.Format(S._("{0}　　消耗[<color={1}>{2}</color>]x{3}"),
                            BusinessManager.luckyStoreBaseData.listLogs[i].strTime, CommonText.strTextColors[3],
                            BusinessManager.luckyStoreBaseData.listLogs[i].strCostPropsName,
                            BusinessManager.luckyStoreBaseData.listLogs[i].iCostPropsNum);
                    }
                    MyGUI.Label(new Rect(guiRes.rects[RectID.rectTime].x + fx, guiRes.rects[RectID.rectTime].y + fy,
                            guiRes.rects[RectID.rectTime].width, guiRes.rects[RectID.rectTime].height), sTime, CommonText.str16leftStyles[(int)CsColor.White]);
                    MyGUI.Label(new Rect(guiRes.rects[RectID.rectInfo].x + fx, guiRes.rects[RectID.rectInfo].y + fy,
                            guiRes.rects[RectID.rectInfo].width, guiRes.rects[RectID.rectInfo].height), 
                            string.Format(S._("恭喜你！圣兽为你夺得了：{0}"),strType), CommonText.str18leftStyles[(int)CsColor.BlackYellow]);
                }
                else //打开宝箱获得
                {
                    sTime = BusinessManager.luckyStoreBaseData.listLogs[i].strTime;
                    MyGUI.Label(new Rect(guiRes.rects[RectID.rectTime].x + fx, guiRes.rects[RectID.rectTime].y + fy,
                            guiRes.rects[RectID.rectTime].width, guiRes.rects[RectID.rectTime].height), sTime, CommonText.str16leftStyles[(int)CsColor.White]);
                    MyGUI.Label(new Rect(guiRes.rects[RectID.rectInfo].x + fx, guiRes.rects[RectID.rectInfo].y + fy,
                            guiRes.rects[RectID.rectInfo].width, guiRes.rects[RectID.rectInfo].height),
                            string.Format(S._("你激动的打开了幸运宝箱，获得：{0}"), strType), CommonText.str18leftStyles[(int)CsColor.BlackYellow]);
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
            GUI.DrawTexture(guiRes.rects[RectID.rectFrame], guiRes.images[ImageID.imageFrame]);
            //滚动条
            if (sliderControl != null && sliderControl.IsNeedDrawBar)
            {
                MyGUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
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
            Control.guiManager.currentGUIEventType = eventType;
            // Events are ignored while the window lacks focus or the input manager reports a false
            // state, though the event type is still recorded above.
            if (!gdata.isFocus || !Control.inputManager.GetState())
            {
                return;
            }

            switch (eventType)
            {
                case (int)GUIEventType.GUIEventClose:
                    Control.guiManager.CloseGUI(UIID.LuckyLogGUI);
                    break;
                default:
                    break;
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

    /// <summary>
    /// Total height is log count × row height, e.g. 12 logs with a 40-pixel row give 480. Calling
    /// it again replaces the slider with a new one built from the current count.
    /// </summary>
    public void CalculateSliderHeight()
    {
        if (BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.listLogs != null)
        {
            fTotalHeight = BusinessManager.luckyStoreBaseData.listLogs.Count * guiRes.rects[RectID.rectOneItemBg].height;
            rectSlider = new Rect(gdata.x + guiRes.rects[RectID.rectList].x, gdata.y + guiRes.rects[RectID.rectList].y
                     , guiRes.rects[RectID.rectList].width, guiRes.rects[RectID.rectList].height);
            // The slider area is in screen space, so the window origin is added to the list rect.
            sliderControl = new SliderControl(rectSlider, Control.inputManager, gdata, guiRes.rects[10].width, 0);
        }
    }
}
