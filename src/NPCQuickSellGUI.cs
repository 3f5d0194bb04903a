/*
 * Shows a horizontally scrolling strip of props sold by an NPC, each with a quality background,
 * icon, count, price and buy button. The constructor takes the candidate list. Init keeps only
 * props priced either in money or in tickets, never both or neither, loads their icons and sizes
 * the scroll width from how many were kept. Action closes the window on a click outside it and
 * reads the horizontal slider offset, which MainWindow applies when drawing. Clicking an icon asks
 * the package manager to show that prop, and clicking buy calls the business manager, both through
 * GUIEvent. Close frees the layout resource, the slider and the icons loaded in Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCQuickSellGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private Rect rectCloseWindow;
    /// <summary>
    /// Candidate props from the constructor; InitIcon clears this same list object, which is the
    /// caller's list, and then drops the reference.
    /// </summary>
    private List<Props> sellList;
    /// <summary>
    /// Props that passed the filter. Each has texPicture loaded, and ticket-priced ones also have
    /// texTicketIcon; FreeIcon releases them by the same rules.
    /// </summary>
    private List<Props> realSellList;
    private Props curSelectProp;
    private SliderControl sliderControl;
    /// <summary>
    /// Horizontal offset from the slider, applied as the x of the inner draw group.
    /// </summary>
    private float fSlideX;
    /// <summary>
    /// Total content width: one rects[10]-wide column per kept prop.
    /// </summary>
    private float fSlideTotalWidth;

    public NPCQuickSellGUI(List<Props> list)
    {
        sellList = list;
        realSellList = new List<Props>();
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_NPCQuickSellGUI;
        guiRes = new GUIResource("NPCQuickSellGUI", true, -1, -1);

        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        sliderControl = new SliderControl(new Rect(gdata.x + guiRes.rects[8].x, gdata.y + guiRes.rects[8].y, guiRes.rects[8].width, guiRes.rects[8].height), Control.inputManager, gdata);

        InitIcon();
        // Computed after InitIcon so that only kept props count, e.g. 4 props with 120-wide
        // columns give 480.
        fSlideTotalWidth = realSellList.Count * guiRes.rects[10].width;
    }

    void InitIcon()
    {
        // On null or empty input nothing is loaded, realSellList stays empty and the window draws
        // no items.
        if (sellList == null || sellList.Count <= 0) return;
        for (int i = 0; i < sellList.Count; i++)
        {
            if (sellList[i] == null || sellList[i].businessAttr == null) continue;
            // Money-priced: a buy price and no ticket. A prop with both, or with neither, is
            // dropped.
            if (sellList[i].businessAttr.iBuyPrice > 0 && sellList[i].businessAttr.iTicketID <= 0)
            {
                sellList[i].texPicture = Resource.GetIcon(sellList[i].strPictureName, 1, 1, false);
                realSellList.Add(sellList[i]);
            }
            else if (sellList[i].businessAttr.iTicketID > 0 && sellList[i].businessAttr.iBuyPrice <= 0)
            {
                sellList[i].texPicture = Resource.GetIcon(sellList[i].strPictureName, 1, 1, false);
                sellList[i].businessAttr.texTicketIcon = Resource.GetIcon(sellList[i].businessAttr.strTicketIcon, 1, 1, false);
                realSellList.Add(sellList[i]);
            }
        }

        sellList.Clear();
        sellList = null;
    }

    void FreeIcon()
    {
        if (realSellList == null || realSellList.Count <= 0) return;
        for (int i = 0; i < realSellList.Count; i++)
        {
            // Uses the same test as InitIcon, so each name freed matches an earlier GetIcon;
            // businessAttr is not null here because InitIcon skipped such props.
            if (realSellList[i].businessAttr.iBuyPrice > 0 && realSellList[i].businessAttr.iTicketID <= 0)
            {
                Resource.FreeIcon(realSellList[i].strPictureName);
            }
            else if (realSellList[i].businessAttr.iTicketID > 0 && realSellList[i].businessAttr.iBuyPrice <= 0)
            {
                Resource.FreeIcon(realSellList[i].strPictureName);
                Resource.FreeIcon(realSellList[i].businessAttr.strTicketIcon);
            }
        }
        realSellList.Clear();
        realSellList = null;
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl.Free();
        sliderControl = null;

        // Icons are freed last. realSellList becomes null, which MainWindow's guard checks.
        FreeIcon();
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
                Vector2 cMousePosition = Control.inputManager.ScaledScreenMousePosition;
                if (!rectCloseWindow.Contains(cMousePosition))
                {
                    GUIEvent(0);
                    return;
                }
            }
            if (sliderControl != null)
            {
                // The scroll step is one column width; the offset is kept for MainWindow.
                fSlideX = sliderControl.SliderLeftRight(fSlideTotalWidth, guiRes.rects[10].width, true);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // The group starts at the window origin, so the rects used in MainWindow are
            // window-relative.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    private void MainWindow(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 30);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
        MyGUI.Label(guiRes.rects[4], S._("快捷购买"), CommonText.str24middleStyles[0]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[7], guiRes.images[7], 30);

        // The frame and title are drawn even when there is nothing to sell.
        if (realSellList == null || realSellList.Count <= 0) return;
        GUI.BeginGroup(guiRes.rects[8]);
        GUI.BeginGroup(new Rect(fSlideX, 0, fSlideTotalWidth, guiRes.rects[8].height));
        for (int i = 0; i < realSellList.Count; i++)
        {
            if (realSellList[i] == null) continue;
            // Positions in rects are window-relative but the groups start at rects[8], so its
            // origin is subtracted and column i moves right by i widths. E.g. with rects[8].x = 40
            // and width 120, item 2 gets moveX = -40 + 240 = 200.
            float moveX = -guiRes.rects[8].x + i * guiRes.rects[10].width;
            float moveY = -guiRes.rects[8].y;
            Rect iconRect = new Rect(guiRes.rects[6].x + moveX, guiRes.rects[6].y + moveY, guiRes.rects[6].width, guiRes.rects[6].height);
            Rect numRec = new Rect(guiRes.rects[11].x + moveX, guiRes.rects[11].y + moveY, guiRes.rects[11].width, guiRes.rects[11].height);
            // iQuality indexes PropsColorBGSquare, so it must lie within that array.
            GUI.DrawTexture(iconRect, CommonTexture2.PropsColorBGSquare[realSellList[i].iQuality]);
            if (realSellList[i].texPicture != null)
            {
                GUI.DrawTexture(iconRect, realSellList[i].texPicture);
            }
            GUI.DrawTexture(iconRect, CommonTexture2.NumBG);
            GUI.Label(numRec, realSellList[i].businessAttr.iPerNum.ToString(), CommonText.str18middleStyles[0]);
            // Icon presses (event 1) and buy presses (event 2) only count while
            // sliderControl.IsClick is true.
            if (GUI.Button(iconRect, string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                if (sliderControl.IsClick)
                {
                    curSelectProp = realSellList[i];
                    GUIEvent(1);
                }

            }

            Rect buyRect = new Rect(guiRes.rects[1].x + moveX, guiRes.rects[1].y + moveY, guiRes.rects[1].width, guiRes.rects[1].height);
            if (GUI.Button(buyRect, string.Empty, CommonStyle.buttonStyle))
            {
                if (sliderControl.IsClick)
                {
                    curSelectProp = realSellList[i];
                    GUIEvent(2);
                }

            }

            Rect monRect = new Rect(guiRes.rects[5].x + moveX, guiRes.rects[5].y + moveY, guiRes.rects[5].width, guiRes.rects[5].height);
            Rect numRect = new Rect(guiRes.rects[2].x + moveX, guiRes.rects[2].y + moveY, guiRes.rects[2].width, guiRes.rects[2].height);
            // Money price: the currency icon is drawn only for a type from 1 to
            // EconomicIcon.Length - 1, so type 0 or a larger value shows the number alone.
            if (realSellList[i].businessAttr.iBuyPrice > 0)
            {
                if (realSellList[i].businessAttr.iMoneyType > 0 && realSellList[i].businessAttr.iMoneyType < CommonTexture2.EconomicIcon.Length)
                {
                    GUI.DrawTexture(monRect, CommonTexture2.EconomicIcon[realSellList[i].businessAttr.iMoneyType]);
                }

                MyGUI.Label(numRect, realSellList[i].businessAttr.iBuyPrice.ToString(), CommonText.str24middleStyles[0]);
            }
            else if (realSellList[i].businessAttr.iTicketID > 0)
            {
                if (realSellList[i].businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(monRect, realSellList[i].businessAttr.texTicketIcon);
                }

                MyGUI.Label(numRect, realSellList[i].businessAttr.iTicketPrice.ToString(), CommonText.str24middleStyles[0]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // Drawn after both scroll groups close, so it is not shifted by fSlideX.
        if (sliderControl != null)
        {
            sliderControl.DrawFlashingArrow();
        }
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        // Order: the event filter, then the type is recorded, then the guide manager and focus
        // must both allow it before the click sound plays.
        if (gdata.filterEvent != -1 && gdata.filterEvent != eventType) return;
        Control.guiManager.currentGUIEventType = eventType;
        if (!Control.myGuideManager.CanTriggerUiEvent()) return;
        if (!gdata.isFocus) return;

        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);

        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI(GUIDef.GUI_NPCQuickSellGUI);
                break;
            case 1:
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,
                                                             true,
                                                             -1,
                                                             curSelectProp.iPropsId, -1,
                                                              null
                    );
                break;
            case 2:
                // Buy sends the prop's iBianHao to the business manager's BuyFromNPC.
                Control.businessManager.BuyFromNPC(true, curSelectProp.businessAttr.iBianHao, 1, -1, null);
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
}
