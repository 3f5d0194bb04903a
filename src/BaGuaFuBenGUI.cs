/*
 * Runs a spinning-wheel reward panel that draws up to eight reward slots from MagicWeaponManager's
 * shared lists. It offers a refresh row per reward colour, plus sweep and challenge buttons. A
 * refresh click goes through Question: with no rewards yet, it starts the spin via StartPlaying
 * and calls InitFuBenReward; otherwise it opens a confirmation dialog. Action advances the spin
 * each frame, accelerating and then slowing over fPlayUETime seconds. After AlreadyGetResult and
 * the static isWaitToScale flag, Action plays a short grow-and-settle pop on the reward icons.
 * While the spin plays, rewards are hidden and slot names glow, and every click except close only
 * shows a wait tip.
 */
using UnityEngine;
using System;
using System.Linq;

/************************************************************************************/
/************************************************************************************/
/************************************************************************************/
public class BaGuaFuBenGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private Rect rectCloseWindow;
    /// <summary>
    /// Eight slot rectangles in wheel order: entry i of listFuBenRewards is drawn in rectProps[i],
    /// and entries past index 7 are skipped.
    /// </summary>
    private Rect[] rectProps;
    private int iSelectPropsID;
    /// <summary>
    /// Set while drawing the AllRandom cost entry and read by the White entry. It keeps its value
    /// across entries and frames, so the White row is hidden whenever the last AllRandom entry seen
    /// still had free refreshes.
    /// </summary>
    private bool isDrawFreeBtn;
    /// <summary>
    /// Time.time when the spin started; the spin ends once fPlayUETime seconds have passed since
    /// then.
    /// </summary>
    private float fStarPlayUETime;
    private bool isPlayingUE;
    /// <summary>
    /// Flips once fCurSpeed reaches fMaxSpeed, switching the spin from speeding up to slowing down
    /// for the rest of that spin.
    /// </summary>
    private bool isReachTheMaxSpeed;
    /// <summary>
    /// Accumulated rotation passed to DrawRotateTexture; it grows by fCurSpeed on every Action
    /// call, so its pace follows the frame rate.
    /// </summary>
    private float ra1;
    /// <summary>
    /// Slot name images, paired by index with texNames and drawn highlighted while there are no
    /// rewards or the spin plays.
    /// </summary>
    private Rect[] rectNames;
    private Texture2D[] texNames;
    private bool isScalingProps;
    private bool isScaleToBigest;
    /// <summary>
    /// Scale applied to reward icons, driven by the pop in Action, which always leaves it at
    /// exactly 1.
    /// </summary>
    private float fCurPropsScale;
    private float fPlayUETime = 4f;
    /// <summary>
    /// True when no reward result is pending: StartPlaying clears it and AlreadyGetResult sets it.
    /// Rewards and the pop both wait for it.
    /// </summary>
    private bool isGetResult = true;
    private float fMinSpeed = 2f;
    private float fMaxSpeed = 25f;
    private float fCurSpeed = 2f;
    private float fCurScale = 1f;
    private float fMaxScale = 1.3f;
    private float fMinPropsScale = 0.5f;
    private float fMaxPropsScale = 1.3f;

    /// <summary>
    /// Static, so code outside this window can request the icon pop; Action clears it as soon as it
    /// turns it into a running pop.
    /// </summary>
    public static bool isWaitToScale = false;

    //产生 使用资源
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// Slot i of rectProps, rectNames and texNames is picked from fixed indices in the resource
    /// layout. Init ends by calling InitFuBenReward with type 0, the same call Question makes with
    /// a chosen type.
    /// </summary>
    public void Init()
    {
        //初始化数据
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GuiId.BaGuaFuBenGUI;
        guiRes = new GUIResource("BaGuaFuBenGUI");
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Hit area for Action's outside-click test; it is fixed at Init and covers the same
        // rectangle as the group that Draw opens.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        rectProps = new Rect[8];
        rectProps[0] = guiRes.rects[9];
        rectProps[1] = guiRes.rects[27];
        rectProps[2] = guiRes.rects[25];
        rectProps[3] = guiRes.rects[24];
        rectProps[4] = guiRes.rects[23];
        rectProps[5] = guiRes.rects[22];
        rectProps[6] = guiRes.rects[21];
        rectProps[7] = guiRes.rects[20];

        rectNames = new Rect[8];
        rectNames[0] = this.guiRes.rects[5];
        rectNames[1] = this.guiRes.rects[7];
        rectNames[2] = this.guiRes.rects[28];
        rectNames[3] = this.guiRes.rects[29];
        rectNames[4] = this.guiRes.rects[30];
        rectNames[5] = this.guiRes.rects[31];
        rectNames[6] = this.guiRes.rects[32];
        rectNames[7] = this.guiRes.rects[33];

        texNames = new Texture2D[8];
        texNames[0] = this.guiRes.images[5];
        texNames[1] = this.guiRes.images[7];
        texNames[2] = this.guiRes.images[28];
        texNames[3] = this.guiRes.images[29];
        texNames[4] = this.guiRes.images[30];
        texNames[5] = this.guiRes.images[31];
        texNames[6] = this.guiRes.images[32];
        texNames[7] = this.guiRes.images[33];


        MagicWeaponManager.InitFuBenReward(true,0,null);
    }
    /// <summary>
    /// Called by Close; afterwards gdata is null, so Init must run again before Open.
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
    }
    public void Close()
    {
        Free();
    }
    public void Action()
    {
        // A closed or unfocused window neither handles clicks nor advances its animations.
        if (gdata == null || (!gdata.isFocus))
        {
            return;
        }

        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            // A click outside the window closes it and also skips this frame's animation update
            // because of the return.
            if (!rectCloseWindow.Contains(mousePos))
            {
                GUIEvent((int)BaGuaFuBenGUIEventType.ClickCloseBTN);
                return;
            }
        }

        if (isPlayingUE)
        {
            // With the defaults 2, 25 and 4, the rate is (25-2)*2/4 = 11.5 per second, so speed
            // climbs from 2 to 25 in about 2 s and falls back to 2 in the remaining 2 s.
            if (Time.time - fStarPlayUETime >= fPlayUETime)
            {
                isPlayingUE = false;
            }
            else
            {
                // Once set, the flag stays set for this spin, so after the peak the speed only
                // decreases and is clamped at fMinSpeed.
                if (!isReachTheMaxSpeed && fCurSpeed >= fMaxSpeed)
                {
                    isReachTheMaxSpeed = true;
                }
                if (!isReachTheMaxSpeed)
                {
                    fCurSpeed += Time.deltaTime * ((fMaxSpeed - fMinSpeed) * 2 / fPlayUETime);
                }
                else if(fCurSpeed>fMinSpeed)
                {
                    fCurSpeed -= Time.deltaTime * ((fMaxSpeed - fMinSpeed) * 2 / fPlayUETime);
                }
                else{
                    fCurSpeed = fMinSpeed;
                }
            }
        }
        
        // The wheel keeps turning after the spin ends, at whatever speed is left, which starts out
        // as fMinSpeed.
        ra1 += fCurSpeed ;

        fCurScale = 1f + Mathf.Sin(Time.time * 6) * (fMaxScale - 1f);

        // The pop starts only when it was requested, the result is in and the spin has ended,
        // whichever of these happens last.
        if (isWaitToScale && isGetResult && !isPlayingUE)
        {
            isWaitToScale = false;
            isScalingProps = true;
        }
        if (isScalingProps)
        {
            // The scale grows at 2 per second until it reaches fMaxPropsScale, then shrinks at 1
            // per second back to exactly 1. From 1, that is about 0.15 s up and 0.3 s down.
            if (!isScaleToBigest)
            {
                if (fCurPropsScale < fMaxPropsScale)
                {
                    fCurPropsScale += Time.deltaTime * 2;
                }
                else
                {
                    isScaleToBigest = true;
                }
            }else{
                if (fCurPropsScale > 1f)
                {
                    fCurPropsScale -= Time.deltaTime;
                }
                else
                {
                    fCurPropsScale = 1f;
                    isScalingProps = false;
                    isScaleToBigest = false;
                }
            }
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            //绘制窗体
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }
    /// <summary>
    /// Runs inside the group opened by Draw, so every rect here is relative to the window's
    /// top-left corner.
    /// </summary>
    private void ShowWindow(int iWindowID)
    {
        MyGUI.Label(guiRes.rects[52], S._("八卦阵法"), CommonText.str28leftStyles[4], 1, default(Color));

        // The return button closes the window through the same event as a click outside it.
        if (MyGUI.Button(guiRes.rects[55], "", CommonStyle.returnButtonStyle, default(Color)))
        {
            GUIEvent((int)BaGuaFuBenGUIEventType.ClickCloseBTN);
        }

        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);

        GUI.DrawTexture(guiRes.rects[26], guiRes.images[26]);
        // The wheel texture is drawn rotated by ra1, which Action advances every frame.
        Graphics.DrawRotateTexture(guiRes.rects[1], ra1, guiRes.images[1]);

        // Empty slot backgrounds are drawn for all eight positions, and reward content is layered
        // on top of them below.
        for (int i = 0; i < rectProps.Length; i++)
        {
            GUI.DrawTexture(rectProps[i], guiRes.images[9]);
        }
        // Rewards appear only once the result is in and the spin is over, so a refresh does not
        // show the new list before the animation ends.
        if (isGetResult && !isPlayingUE)
        {
            if (MagicWeaponManager.listFuBenRewards != null && MagicWeaponManager.listFuBenRewards.Count > 0)
            {
                for (int i = 0; i < MagicWeaponManager.listFuBenRewards.Count; i++)
                {
                    // Skips null entries, entries whose iPropsId is 0 or less, and any index
                    // beyond the eight slots.
                    if (i >= rectProps.Length || MagicWeaponManager.listFuBenRewards[i]==null || MagicWeaponManager.listFuBenRewards[i].iPropsId <= 0)
                    {
                        continue;
                    }
                    if (MagicWeaponManager.listFuBenRewards[i].texIcon != null)
                    {
                        // The quality colour ring is drawn first, and then the icon is drawn at
                        // the current pop scale.
                        GUI.DrawTexture(rectProps[i], CommonTexture2.PropsColorBGCircle[MagicWeaponManager.listFuBenRewards[i].iQuality]);
                        Graphics.DrawScaleTexture(rectProps[i], new Vector2(fCurPropsScale, fCurPropsScale), MagicWeaponManager.listFuBenRewards[i].texIcon );
                    }
                    MyGUI.Label(rectProps[i], "x" + MagicWeaponManager.listFuBenRewards[i].iNum, CommonText.str20middleStyles[0], 1, default(Color));
                    // A transparent button covers the slot; a click remembers the item id so
                    // GUIEvent can open its view.
                    if (GUI.Button(rectProps[i], "", CommonStyle.circleEmptyButtonStyle))
                    {
                        iSelectPropsID = MagicWeaponManager.listFuBenRewards[i].iPropsId;
                        GUIEvent((int)BaGuaFuBenGUIEventType.ClickProps);
                    }
                }
            }
        }
        // Names glow while there is nothing to show or the spin plays. If a result is still
        // pending after the spin ends and the list is not empty, neither rewards nor names are
        // drawn.
        if (MagicWeaponManager.listFuBenRewards == null || MagicWeaponManager.listFuBenRewards.Count <= 0 ||isPlayingUE)
        {
            for (int i = 0; i < this.rectNames.Length; i++)
            {
                Graphics.DrawHighLightTexture(rectNames[i],texNames[i]);
            }
        }
        // Each cost entry fills the row for its iType, so colours missing from the list have no
        // row. A row is greyed with its unlock level while the player is below iNeedPlayerLevel;
        // otherwise it shows a cost button whose event depends on whether iLeftTime is 0.
        if (MagicWeaponManager.listRefreshCost != null)
        {
            for (int i = 0; i < MagicWeaponManager.listRefreshCost.Count; i++)
            {
                if (MagicWeaponManager.listRefreshCost[i].iType == (int)EnumBaGuaRewardColorType.Pink)
                {
                    GUI.Label(guiRes.rects[45], string.Format(S._("必出<color={0}>粉色</color>奖励，剩余刷新<color={1}>{2}</color>次"), CommonText.strTextColors[(int)EnumTextColor.Pink], CommonText.strTextColors[(int)EnumTextColor.Green], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        Graphics.DrawGrayTexture(guiRes.rects[10], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(guiRes.rects[10], string.Format(S._("{0}级开放"), MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonText.str24middleStyles[10], 1, default(Color));
                    }
                    else
                    {
                        // A button with no refreshes left still reacts, but it raises the no-time
                        // event, so GUIEvent only shows a tip.
                        if (MyGUI.Button(guiRes.rects[10], " " + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle32, default(Color)))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshPinkBTN);
                            }
                            else
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickRefreshPinkBTN);
                            }
                        }
                        // iCostMoneyType picks the currency icon drawn next to the cost.
                        GUI.DrawTexture(guiRes.rects[67], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
                }
                if (MagicWeaponManager.listRefreshCost[i].iType == (int)EnumBaGuaRewardColorType.Gold)
                {
                    GUI.Label(guiRes.rects[46], string.Format(S._("必出<color={0}>金色</color>奖励，剩余刷新<color={1}>{2}</color>次"), CommonText.strTextColors[(int)EnumTextColor.Gold], CommonText.strTextColors[(int)EnumTextColor.Green], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        Graphics.DrawGrayTexture(guiRes.rects[11], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(guiRes.rects[11], string.Format(S._("{0}级开放"), MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonText.str24middleStyles[10], 1, default(Color));
                    }
                    else
                    {
                        if (MyGUI.Button(guiRes.rects[11], " " + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle32, default(Color)))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshGoldBTN);
                            }
                            else
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickRefreshGoldBTN);
                            }
                        }
                        GUI.DrawTexture(guiRes.rects[66], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    GUI.DrawTexture(guiRes.rects[16], guiRes.images[15]);
                }

                if (MagicWeaponManager.listRefreshCost[i].iType == (int)EnumBaGuaRewardColorType.Orange)
                {
                    GUI.Label(guiRes.rects[47], string.Format(S._("必出<color={0}>橙色</color>奖励，剩余刷新<color={1}>{2}</color>次"), CommonText.strTextColors[(int)EnumTextColor.Orange], CommonText.strTextColors[(int)EnumTextColor.Green], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        Graphics.DrawGrayTexture(guiRes.rects[12], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(guiRes.rects[12], string.Format(S._("{0}级开放"), MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonText.str24middleStyles[10], 1, default(Color));
                    }
                    else
                    {
                        if (MyGUI.Button(guiRes.rects[12], " " + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle32, default(Color)))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshOrangeBTN);
                            }
                            else
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickRefreshOrangeBTN);
                            }
                        }
                        GUI.DrawTexture(guiRes.rects[65], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    GUI.DrawTexture(guiRes.rects[17], guiRes.images[15]);
                }

                if (MagicWeaponManager.listRefreshCost[i].iType == (int)EnumBaGuaRewardColorType.Purple)
                {
                    GUI.Label(guiRes.rects[48], string.Format(S._("必出<color={0}>紫色</color>奖励，剩余刷新<color={1}>{2}</color>次"), CommonText.strTextColors[(int)EnumTextColor.Purple], CommonText.strTextColors[(int)EnumTextColor.Green], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        Graphics.DrawGrayTexture(guiRes.rects[3], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(guiRes.rects[3], string.Format(S._("{0}级开放"), MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonText.str24middleStyles[10], 1, default(Color));
                    }
                    else
                    {
                        if (MyGUI.Button(guiRes.rects[3], " " + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle32, default(Color)))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshPurpleBTN);
                            }
                            else
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickRefreshPurpleBTN);
                            }
                        }
                        GUI.DrawTexture(guiRes.rects[64], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    GUI.DrawTexture(guiRes.rects[18], guiRes.images[15]);
                }
                // The free refresh row and button appear only while iLeftTime is above 0. Its
                // result, stored in isDrawFreeBtn, decides whether the paid White row is drawn in
                // the same label and button rects.
                if (MagicWeaponManager.listRefreshCost[i].iType == (int)EnumBaGuaRewardColorType.AllRandom)
                {
                    if (MagicWeaponManager.listRefreshCost[i].iLeftTime > 0)
                    {
                        isDrawFreeBtn = true;
                        GUI.Label(guiRes.rects[49], string.Format(S._("所有部位品质随机刷新\n剩余免费<color={0}>{1}</color>次"), CommonText.strTextColors[(int)EnumTextColor.Green], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                        if (MyGUI.Button(guiRes.rects[13], S._("免费刷新"), CommonStyle.buttonStyle36, default(Color)))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickNoTimeFreeRefreshBTN);
                            }
                            else
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickFreeRefreshBTN);
                            }
                        }
                    }else{
                        isDrawFreeBtn = false;
                    }
                }
                // The paid random refresh shares rects 49 and 13 with the free one and is drawn
                // only when the free one is not.
                if (!isDrawFreeBtn && MagicWeaponManager.listRefreshCost[i].iType == (int)EnumBaGuaRewardColorType.White)
                {
                    GUI.Label(guiRes.rects[49], S._("所有部位品质随机刷新"), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        Graphics.DrawGrayTexture(guiRes.rects[13], CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(guiRes.rects[13], string.Format(S._("{0}级开放"), MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonText.str24middleStyles[10], 1, default(Color));
                    }
                    else
                    {
                        if (MyGUI.Button(guiRes.rects[13], " " + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle32, default(Color)))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshWhiteBTN);
                            }
                            else
                            {
                                GUIEvent((int)BaGuaFuBenGUIEventType.ClickRefreshWhiteBTN);
                            }
                        }
                        GUI.DrawTexture(guiRes.rects[61], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                }
            }
        }
        GUI.Label(guiRes.rects[8], S._("说明：奖励品质越高，表示可获得的碎片数量越多；一旦闯阵成功，即可获得八卦星盘上的所有奖励！"), CommonText.str18leftStyles[10]);

        // The sweep section appears only when a sweep cost type is set; the cost text switches
        // style when the player holds less of that currency than the cost.
        if (MagicWeaponManager.iSweepFuBenCostType > 0)
        {
            GUI.DrawTexture(guiRes.rects[36], guiRes.images[36]);
            if (MagicWeaponManager.iSweepFuBenCostValue <= PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)MagicWeaponManager.iSweepFuBenCostType))
            {
                GUI.Label(guiRes.rects[37], MagicWeaponManager.iSweepFuBenCostValue.ToString(), CommonText.str20middleStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[37], MagicWeaponManager.iSweepFuBenCostValue.ToString(), CommonText.str20middleStyles[7]);
            }
            GUI.DrawTexture(guiRes.rects[38], CommonTexture2.EconomicIcon[MagicWeaponManager.iSweepFuBenCostType]);

            // Sweep and challenge are enabled only after the spin, with a non-empty reward list
            // and a positive iBaGuaFuBenID; otherwise a grey button with the same label is drawn.
            if (!isPlayingUE && MagicWeaponManager.listFuBenRewards != null && MagicWeaponManager.listFuBenRewards.Count > 0 && MagicWeaponManager.iBaGuaFuBenID > 0)
            {
                if (MyGUI.Button(guiRes.rects[34],S._("扫荡"), CommonStyle.buttonStyle21, CommonText.outLineColors[2]))
                {
                    GUIEvent((int)BaGuaFuBenGUIEventType.ClickSweepFuBen);
                }
            }else{
                Graphics.DrawGrayTexture(guiRes.rects[34], CommonStyle.buttonStyle21.normal.background);
                MyGUI.Label(guiRes.rects[34], S._("扫荡"), CommonText.str24middleStyles[10], 1, default(Color));
            }
        }

        GUI.DrawTexture(guiRes.rects[19], guiRes.images[15]);
        GUI.Label(guiRes.rects[51], string.Format(S._("剩余闯阵次数：<color={0}>{1}</color>次"), CommonText.strTextColors[(int)EnumTextColor.Green], MagicWeaponManager.iEnterFuBenTime), CommonText.str20leftStyles[10]);
        if (!isPlayingUE && MagicWeaponManager.listFuBenRewards != null && MagicWeaponManager.listFuBenRewards.Count > 0 && MagicWeaponManager.iBaGuaFuBenID > 0)
        {
            if (MyGUI.Button(guiRes.rects[4],S._("闯阵"), CommonStyle.buttonStyle32, default(Color)))
            {
                GUIEvent((int)BaGuaFuBenGUIEventType.ClickChuanzhenBTN);
            }
        }else{
            Graphics.DrawGrayTexture(guiRes.rects[4],CommonStyle.buttonStyle32.normal.background);
            MyGUI.Label(guiRes.rects[4], S._("闯阵"), CommonText.str24middleStyles[10], 1, default(Color));
        }
    }
    //记录当前按钮
    public int CurrentClickButton()
    {
        return 0;
    }
    //显示tips
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    //获取界面数据
    public GuiData GetGUIData()
    {
        return this.gdata;
    }
    //界面事件处理
    public void GUIEvent(int eventType)
    {
        //设置当前被点击的类型
        Control.guiManager.currentGUIEventType = eventType;
        // The type is recorded before the focus and input check, so ignored clicks still update
        // currentGUIEventType.
        if (!gdata.isFocus || (!Control.inputManager.GetState()))
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");

        // During the spin, only close is processed; every other event shows a 2-second wait tip
        // and does nothing else.
        if (isPlayingUE && eventType != (int)BaGuaFuBenGUIEventType.ClickCloseBTN)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("正在布阵，请稍安勿躁！"), false));
            return;
        }
        if (eventType == (int)BaGuaFuBenGUIEventType.ClickCloseBTN)
        {
            Control.guiManager.CloseGUI((int)GuiId.BaGuaFuBenGUI);
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickRefreshWhiteBTN)
        {
            Question((byte)EnumBaGuaRewardColorType.White);
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickRefreshPurpleBTN)
        {
            Question((byte)EnumBaGuaRewardColorType.Purple);
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickRefreshOrangeBTN)
        {
            Question((byte)EnumBaGuaRewardColorType.Orange);
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickRefreshGoldBTN)
        {
            Question((byte)EnumBaGuaRewardColorType.Gold);
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickRefreshPinkBTN)
        {
            Question((byte)EnumBaGuaRewardColorType.Pink);
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickFreeRefreshBTN)
        {
            Question((byte)EnumBaGuaRewardColorType.AllRandom);
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickNoTimeFreeRefreshBTN
            || eventType == (int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshWhiteBTN
            || eventType == (int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshPurpleBTN
            || eventType == (int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshOrangeBTN
            || eventType == (int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshGoldBTN
            || eventType == (int)BaGuaFuBenGUIEventType.ClickNoTimeRefreshPinkBTN)
        {
            // All six no-time events share this one tip and send no request.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("剩余刷新次数不足！"), CommonText.textColors[7]));
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickChuanzhenBTN)
        {
            // Entering is allowed only while MagicWeaponManager.iEnterFuBenTime, the count shown
            // in the label above, is above 0.
            if (MagicWeaponManager.iEnterFuBenTime > 0)
            {
                FubenManager.HandleLoginCheckpoint(true,MagicWeaponManager.iBaGuaFuBenID,null);
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("闯阵次数已用完！"), CommonText.textColors[7]));
            }
        }
        else if (eventType == (int)BaGuaFuBenGUIEventType.ClickProps)
        {
            // Opens a view of the item last clicked in ShowWindow, using the id kept in
            // iSelectPropsID.
            Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,
                true, -1L, iSelectPropsID, -1);
        }else if (eventType == (int)BaGuaFuBenGUIEventType.ClickSweepFuBen)
        {
            MagicWeaponManager.SweepBaGuaFuBen(true, null);
        }
    }
    //设置焦点
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    /// <summary>
    /// Resets the spin to its slow start and marks the result as pending. AlreadyGetResult must be
    /// called afterwards, or rewards stay hidden and the pop never starts.
    /// </summary>
    public void StartPlaying()
    {
        isPlayingUE = true;
        isGetResult = false;
        fStarPlayUETime = Time.time;

        fCurSpeed = fMinSpeed;
        isReachTheMaxSpeed = false;
    }
    public void AlreadyGetResult()
    {
        isGetResult = true;
    }
    /// <summary>
    /// With no rewards yet, this refreshes at once and starts the spin. With rewards already on the
    /// wheel, it opens a confirmation dialog carrying the type in a RefreshBaGuaQuestion and does
    /// not start the spin itself.
    /// </summary>
    private void Question(byte Type)
    {
        if (MagicWeaponManager.listFuBenRewards == null || MagicWeaponManager.listFuBenRewards.Count <= 0)
        {
            StartPlaying();
            MagicWeaponManager.InitFuBenReward(true, Type,null);
        }
        else
        {
            RefreshBaGuaQuestion question = new RefreshBaGuaQuestion();
            question.SetData(Type);
            QuestionGUI question1 = new QuestionGUI(S._("是否重新进行布阵？\n（奖励将重新刷新）"), question, true);
            Control.guiManager.OpenGUI(question1);
        }
    }
}
