/*
 * Shows a panel comparing a target player with the local player: levels and names, three scores
 * for each side, a marker wherever the two scores differ, and a scrollable list of attribute rows.
 * Init builds the GuiData and layout and sizes the scroll content from the target's attribute
 * count. Open then builds the SliderControl, so Init must run first. Each Action call reads the
 * slider into fSliderY, which Draw uses to shift the rows. Close frees the resource, the data and
 * the slider, so Init is needed again before the next Open.
 */
using UnityEngine;

public class OtherPlayerAttributeGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// Origin handed to GUIResource in Init; the constructor sets it from the isRight flag.
    /// </summary>
    private int startpositionX;
    private int startpositionY;

    private FullScreenGUI fullGUI;
    private GuiData fullGuiData;
    //最底层框架
    private SliderControl sliderControl;
    /// <summary>
    /// Vertical offset of the inner group that holds the rows; Action rewrites it each frame from
    /// the slider, and Draw reads it.
    /// </summary>
    private float fSliderY = 0;
    /// <summary>
    /// Height of all attribute rows together, worked out only in Init; it stays 0 when the target
    /// data or its list is null.
    /// </summary>
    private float fSliderTotalHeight = 0f;

    //这个slider控件
    private Rect sliderRect;

    /// <summary>
    /// isRight only chooses the x origin, 660 or 0; y is 0 either way.
    /// </summary>
    public OtherPlayerAttributeGUI(bool isRight)
    {
        if (isRight)
        {
            startpositionX = 660;
            startpositionY = 0;
        }
        else
        {
            startpositionX = 0;
            startpositionY = 0;
        }
    }

    // gui.rect--------------------------
    //guiRes._guiRes.rects[0]:已废弃
    // rects[1]，玩家等级及名字
    //guiRes.rects[2],掠夺背景框
    //guiRes.rects[3],掠夺底纹
    //guiRes.rects[4],阴影
    //guiRes.rects[5],掠夺数据底纹
    //guiRes.rects[6],自身等级及名字
    //guiRes.rects[7],战斗力描述区域
    
    //guiRes.rects[19] 差异化结果坐标
    //guiRes.rects[20] 差异化属性列表区
    //guiRes.rects[21] 阴影
    //guiRes.rects[22] 差异化属性名称
    //guiRes.rects[23] 时装战力差异化结果坐标
    //guiRes.rects[24] 属性高度
    //guiRes.rects[30] 差异化自身属性值
    //guiRes.rects[39] 时装战力
    //guiRes.rects[40] 自身时装战力
    //guiRes.rects[41] 装备战斗力差异结果坐标
    //guiRes.rects[42] 总战斗力差异结果坐标

    //gui.images--------------------------
    //guiRes.images[0]:已废弃
    // images[1]，描述区域
    //images[2]，掠夺区域背景框
    //images[3],掠夺区域底纹
    //images[4],阴影
    //images[5],掠夺数据底纹
    public void SetGUIResourceList()
    {
        // guiRes exists only after Init, so this call must come after Init.
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// 激活GUI之前需要进行的操作
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;

        fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        // Example: full-screen window at (100,50) and rects[20] at (20,80) gives a slider rect at
        // (120,130); without that window the local rect is kept.
        sliderRect = guiRes.rects[20];
        if (fullGUI != null)
        {
            if (fullGUI.GetGUIData() != null)
            {
                fullGuiData = fullGUI.GetGUIData();
                if (fullGuiData != null)
                {
                    sliderRect = new Rect(fullGuiData.x + guiRes.rects[20].x,
                                          fullGuiData.y + guiRes.rects[20].y,
                                          guiRes.rects[20].width,
                                          guiRes.rects[20].height);
                }
            }
        }
        // A new slider is built on each Open; fullGuiData can still be null here if the
        // full-screen window was not found.
        sliderControl = new SliderControl(sliderRect, Control.inputManager, fullGuiData,guiRes.rects[7].width,0);
    }

    public void Close()
    {
        // Free nulls gdata, so Draw and Action do nothing until Init runs again.
        Free();

    }
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_OtherPlayerAttrGUI;
        guiRes = new GUIResource("OtherPlayerAttributeGUI",true, startpositionX, startpositionY);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        if (PlayerManager.targetPlayerData != null && PlayerManager.targetPlayerData.listTagetAttr != null)
        {
            // Row count times row height, e.g. 10 attributes at 30 px give 300. Attributes added
            // after Init do not change it.
            fSliderTotalHeight = (PlayerManager.targetPlayerData.listTagetAttr.Count)*guiRes.rects[24].height;
        }
        // Fashion data is loaded only when it is still missing.
        if (null == FashionManager.fashionIdentifData)
        {
            Control.fashionManager.InitIdentifData(true, null);
        }
    }
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        if (sliderControl != null)
        {
            sliderControl.Free();
            sliderControl = null;
        }
    }
    public void Action()
    {
        // Scrolling responds only while the panel is shown and focused.
        if (gdata == null || gdata.isShow == false || gdata.isFocus == false)
            return;

        if (sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fSliderTotalHeight, 0, false);
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
            showWindow(gdata.id);
    }

    
    private void showWindow(int windowID)
    {
        // Background layers go first so the labels drawn after them stay on top.
        UnityEngine.GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 20);
        UnityEngine.GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        if (PlayerManager.targetPlayerData != null)
        {
            UnityEngine.GUI.Label(this.guiRes.rects[1], "Lv" + PlayerManager.targetPlayerData.iPlayerLevel + " " + PlayerManager.targetPlayerData.strName, CommonText.str22middleStyles[0]);
            // The local player's line uses PlayerManager.player but is still guarded by the
            // target-data check above.
            UnityEngine.GUI.Label(this.guiRes.rects[6], "Lv" + PlayerManager.player.iLevel + " " + PlayerManager.player.strName, CommonText.str22middleStyles[0]);
            

            MyGUI.Label(this.guiRes.rects[11], string.Format(S._("总战斗力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.targetPlayerData.iPlayerTotalZhanLi), CommonText.str20leftStyles[0], 1);
            MyGUI.Label(this.guiRes.rects[8], string.Format(S._("装备战力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.targetPlayerData.iEuqipScore), CommonText.str20leftStyles[0], 1);
            MyGUI.Label(this.guiRes.rects[39], string.Format(S._("时装战力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.targetPlayerData.iFashionDressScore), CommonText.str20leftStyles[0], 1);
            MyGUI.Label(this.guiRes.rects[12], string.Format(S._("总战斗力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.player.iPlayerTotalZhanLi), CommonText.str20leftStyles[0], 1);
            // A marker appears only when the totals differ: images[19] when the target is higher,
            // images[18] when lower, and nothing when equal. The two score blocks below follow the
            // same rule.
            if (PlayerManager.targetPlayerData.iPlayerTotalZhanLi > PlayerManager.player.iPlayerTotalZhanLi)
            {
                UnityEngine.GUI.DrawTexture(guiRes.rects[42], guiRes.images[19]);
            }
            else if (PlayerManager.targetPlayerData.iPlayerTotalZhanLi < PlayerManager.player.iPlayerTotalZhanLi)
            {
                UnityEngine.GUI.DrawTexture(guiRes.rects[42], guiRes.images[18]);
            }

            MyGUI.Label(this.guiRes.rects[9], string.Format(S._("装备战力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.player.iEuqipScore), CommonText.str20leftStyles[0], 1);
            if (PlayerManager.targetPlayerData.iEuqipScore > PlayerManager.player.iEuqipScore)
            {
                UnityEngine.GUI.DrawTexture(guiRes.rects[41], guiRes.images[19]);
            }
            else if (PlayerManager.targetPlayerData.iEuqipScore < PlayerManager.player.iEuqipScore)
            {
                UnityEngine.GUI.DrawTexture(guiRes.rects[41], guiRes.images[18]);
            }

            MyGUI.Label(this.guiRes.rects[40], string.Format(S._("时装战力：<color={0}>{1}</color>"), CommonText.strTextColors[5], PlayerManager.player.iFashionDressScore), CommonText.str20leftStyles[0], 1);
            if (PlayerManager.targetPlayerData.iFashionDressScore > PlayerManager.player.iFashionDressScore)
            {
                UnityEngine.GUI.DrawTexture(guiRes.rects[23], guiRes.images[19]);
            }
            else if (PlayerManager.targetPlayerData.iFashionDressScore < PlayerManager.player.iFashionDressScore)
            {
                UnityEngine.GUI.DrawTexture(guiRes.rects[23], guiRes.images[18]);
            }



            // The outer group clips drawing to rects[20]; the inner group is moved by fSliderY to
            // scroll. Inside groups, positions are relative, so each row subtracts rects[20].x/y
            // from the layout rect. Example: rects[20].y=100, rects[22].y=110 and row height 30
            // put row 2 at 110-100+60=70.
            GUI.BeginGroup(guiRes.rects[20]);
            GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[20].width, fSliderTotalHeight));
            if (PlayerManager.targetPlayerData.listTagetAttr != null)
            {
                // Names are drawn for every target attribute, whether or not the value lists below
                // match in length.
                for (int i = 0; i < PlayerManager.targetPlayerData.listTagetAttr.Count; i++)
                {
                    float fOffestX = -guiRes.rects[20].x;
                    float fOffestY = (-guiRes.rects[20].y + i*guiRes.rects[24].height);

                    Rect guiAttrIDRect = new Rect(guiRes.rects[22].x + fOffestX, guiRes.rects[22].y + fOffestY, guiRes.rects[22].width, guiRes.rects[22].height);
                    GUI.Label(guiAttrIDRect, PlayerManager.targetPlayerData.listTagetAttr[i], CommonText.str20leftStyles[0]);
                }
            }
            if (PlayerManager.targetPlayerData.listSelfAttr != null && PlayerManager.targetPlayerData.listCompareResult != null)
            {
                // Values and markers are drawn only when both lists have the same length, so index
                // i matches in each list. A result of -1 draws images[19], 1 draws images[18], and
                // any other value draws nothing.
                if(PlayerManager.targetPlayerData.listSelfAttr.Count == PlayerManager.targetPlayerData.listCompareResult.Count)
                {
                    for (int i = 0; i < PlayerManager.targetPlayerData.listSelfAttr.Count; i++)
                    {
                        float fOffestX = -guiRes.rects[20].x;
                        float fOffestY = (-guiRes.rects[20].y + i*guiRes.rects[24].height);

                        Rect guiAttrValueRect = new Rect(guiRes.rects[30].x + fOffestX, guiRes.rects[30].y + fOffestY, guiRes.rects[30].width, guiRes.rects[30].height);

                        Rect guiAttrCompareRect = new Rect(guiRes.rects[19].x + fOffestX, guiRes.rects[19].y + fOffestY, guiRes.rects[19].width, guiRes.rects[19].height);

                        GUI.Label(guiAttrValueRect, PlayerManager.targetPlayerData.listSelfAttr[i], CommonText.str20leftStyles[0]);

                        if (PlayerManager.targetPlayerData.listCompareResult[i] == -1)
                        {
                            GUI.DrawTexture(guiAttrCompareRect, guiRes.images[19]);
                        }
                        else if (PlayerManager.targetPlayerData.listCompareResult[i] == 1)
                        {
                            GUI.DrawTexture(guiAttrCompareRect, guiRes.images[18]);
                        }
                    }
                }
            }
           

            // One EndGroup for each of the two BeginGroup calls above.
            UnityEngine.GUI.EndGroup();
            UnityEngine.GUI.EndGroup();

            // This shadow is drawn after the groups close, so it lies over the list.
            UnityEngine.GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
            if (sliderControl.IsNeedDrawBar)
            {
                // The bar rect comes from the slider, and the bar is drawn only when the slider
                // reports that it is needed.
                UnityEngine.GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
            }
            //绘制阴影
            if (sliderControl.isNeedDrawEndShade)
            {
                GUI.DrawTexture(this.guiRes.rects[21], this.guiRes.images[21]);
            }
        }
    }

    public int CurrentClickButton()
    {
        // Always 0; this panel has no buttons to report.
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
        // The event type is recorded before the focus and input checks.
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus == false || Control.inputManager.GetState() == false)
            return;
    }
    public void SetFoucs(bool ok)
    {
        // Focus is passed on to the slider, so it scrolls only while this panel has focus.
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
}
