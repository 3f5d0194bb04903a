/*
 * Runs a Unity IMGUI window that sets up the one-key extract or sell batch. The player picks which
 * professions to include (own, other or both) and a maximum quality. SetOnKeyConfig saves that
 * choice to Config, has the package manager rebuild PackageManager.listExtOrSellProps, and
 * recomputes the coin totals. The list is drawn as a two-column scrolling grid in which each item
 * can be unticked. Action and Draw turn clicks into GUIEvent calls, which keep listRemove and the
 * running totals in step; on confirm, listRemove goes to a confirmation dialog (extract) or
 * straight to the sell call (sell). Init must run before Open, since it creates gdata and guiRes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备提炼|装备出售设置
/// </summary>
public class EquipExtractConfigGUI : IGUI
{
    #region 变量
    /// <summary>
    /// Layout rects and images looked up by index throughout; created in Init, added to the manager
    /// by SetGUIResourceList, released and nulled in Free.
    /// </summary>
    private GUIResource guiRes;
    /// <summary>
    /// Position, size, show and focus state of the window; Free sets it to null, which makes Action
    /// and Draw return early.
    /// </summary>
    private GuiData gdata;

    /// <summary>
    /// In screen coordinates; in Action a left click outside this rect closes the window.
    /// </summary>
    private Rect rectCloseWindow;			//自身范围

    /// <summary>
    /// Fixed by the constructor; picks gold and the confirmation dialog for extract, silver and the
    /// direct sale for sell.
    /// </summary>
    private bool isExtractWindow;			//是否是提炼界面
    private Texture2D texSelect, texUnselect;//选中|未选框体

    /// <summary>
    /// While true the quality dropdown is drawn and the two profession buttons are disabled; set by
    /// OpenQualityWindow and cleared by a quality pick or by a click outside rectQualityWindow.
    /// </summary>
    private bool isOpenQualityWindow;		//是否开启选择面板

    /// <summary>
    /// Kept in step with iSelectProfessor; the toggles in GUIEvent never leave both false, because
    /// unticking the only ticked box ticks the other.
    /// </summary>
    private bool isSelectSelf, isSelectOther;//本职业|其他职业
    /// <summary>
    /// Saved to and read back from Config; a stored value outside 0–2 leaves both flags unchanged
    /// in GetOnKeyConfig.
    /// </summary>
    private int iSelectProfessor;		//0全部职业 1其他职业 2本职业

    /// <summary>
    /// Index 0 is white up to 4 orange; indexed by iSelectMaxQuality in MainWindow, so that value
    /// must stay within 0–4.
    /// </summary>
    private string[] strQualityNames;		//品质名称
    private Rect rectQualityWindow;			//选择品质范围
    /// <summary>
    /// Also indexes str16middleStyles; set from EnumManager.iEnumQuality or from the saved config.
    /// </summary>
    private int iSelectMaxQuality;		//选中最大品质

    /// <summary>
    /// Sum over listed items of iJinBi times iCurStack, less the items in listRemove; shown only in
    /// extract mode.
    /// </summary>
    private int iTotalJinBi;				//金币总量
    /// <summary>
    /// Same sum using iYinBi; shown only in sell mode.
    /// </summary>
    private int iTotalYinBi;				//银币总量

    /// <summary>
    /// Set by an item button just before GUIEvent CheckEquip or UnCheckEquip, which read its id,
    /// prices and stack.
    /// </summary>
    private Props curSelectProps;			//当前选中物品

    /// <summary>
    /// Ids left out of the batch; handed to the extract dialog or the sell call, and replaced by an
    /// empty list on every filter change so all items start included.
    /// </summary>
    private List<long> listRemove = new List<long>();//取消的物品

    #region 滚动条相关
    /// <summary>
    /// Scrolls the item area at rects[28]; Free sets it to null, and Action checks for that.
    /// </summary>
    private SliderControl sliderControl;	//滚动条控制器
    /// <summary>
    /// Vertical offset of the inner item group, refreshed each Action from the slider.
    /// </summary>
    private float fSliderY = 0;				//滚动条上下滑动

    /// <summary>
    /// Content height, rows times rects[56].height; set only when the list is non-empty, so it
    /// keeps its old value otherwise.
    /// </summary>
    private float fTotalHeight = 0;			//滚动条高度
    #endregion 滚动条相关
    #endregion 变量

    #region 函数
    #region 构造函数
    /// <summary>
    /// Only records the mode; layout, config and list are set up later in Init.
    /// </summary>
    public EquipExtractConfigGUI(bool isExtract)
    {
        this.isExtractWindow = isExtract;
    }
    #endregion 构造函数

    /// <summary>
    /// 加载内存资源
    /// </summary>
    public void SetGUIResourceList()
    {
        // Adds the resource created in Init; before Init this adds null.
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void Open()
    {
        // Needs gdata from Init; without it this throws.
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou2");
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        // After this gdata is null, so Action and Draw do nothing until Init runs again.
        Free();
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void Init()
    {
        // The window starts hidden; Open shows it.
        gdata = new GuiData();
        gdata.isShow = false;

        //界面ID
        gdata.id = GUIDef.GUI_EquipExtractConfigGUI;

        //窗口UI
        guiRes = new GUIResource("EquipExtractConfigGUI", true, -1, -1);

        //窗口长、宽、坐标
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centres the window, e.g. a 1280-wide screen and an 800-wide window give x = 240.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        // guiRes rects are relative to the window, so they are shifted by gdata.x and gdata.y to
        // give screen rects for the hit tests in Action.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        rectQualityWindow = new Rect(gdata.x + guiRes.rects[24].x, gdata.y + guiRes.rects[24].y, guiRes.rects[24].width, guiRes.rects[24].height);

        // The tick mark used for included items and for ticked profession boxes.
        texSelect = guiRes.images[43];
        texUnselect = guiRes.images[12];

        // Entries are run through S._ for localisation; their order must match the quality index
        // used for styles.
        strQualityNames = new string[] { S._("白色装备"), S._("绿色及以下装备"), S._("蓝色及以下装备"), S._("紫色及以下装备"), S._("橙色及以下装备") };

        // Screen-space rect for the slider, built the same way as rectQualityWindow.
        Rect rSlider = new Rect(gdata.x + guiRes.rects[28].x, gdata.y + guiRes.rects[28].y, guiRes.rects[28].width, guiRes.rects[28].height);
        sliderControl = new SliderControl(rSlider, Control.inputManager, gdata, guiRes.rects[14].width, 0);

        // Loads the saved filter first; SetOnKeyConfig then writes it back and builds the list,
        // totals, listRemove and fTotalHeight from it.
        GetOnKeyConfig();
        SetOnKeyConfig();
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            // Frees the textures and data held by the resource before the reference is dropped.
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;
        sliderControl = null;
    }

    /// <summary>
    /// GUI动作|响应事件
    /// </summary>
    public void Action()
    {
        // Input is handled only while the window is shown and focused.
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
            return;

        // A click outside the window closes it and skips the rest of the frame's input.
        if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            GUIEvent((int)EquipExtractCommand.CloseWindow);
            return;
        }

        // Any click outside the dropdown area closes the dropdown.
        if (Control.inputManager.GetMouseButtonDown(0) && !rectQualityWindow.Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            isOpenQualityWindow = false;
        }
        
        if (sliderControl == null)
            return;
        // Passes the content height so the slider can bound the scroll offset it returns.
        fSliderY = sliderControl.SliderUpDown(fTotalHeight);
    }

    /// <summary>
    /// 开始绘制UI
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // The group makes guiRes rects window-relative while drawing.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// 设置UI界面
    /// </summary>
    /// <param name="windowID">界面ID</param>
    void MainWindow(int windowID)
    {
        // Each branch below that fires a list-changing event returns at once, so the rest of the
        // frame is not drawn from state that has just changed.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[31], guiRes.images[31], 80);//顶部背景
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);  //功能顶部背景

        if (isExtractWindow)
            MyGUI.Label(guiRes.rects[30], S._("装备|宠物蛋提炼"), CommonText.str26middleStyles[0]);//标题
        else
            MyGUI.Label(guiRes.rects[30], S._("装备出售"), CommonText.str26middleStyles[0]);//标题

        Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 50); //左侧背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[39], guiRes.images[39], 20); //汇总背景

        if (isExtractWindow)
            GUI.Label(guiRes.rects[33], S._("本次提炼将获得："), CommonText.str20rightStyles[0]);	//提示
        else
            GUI.Label(guiRes.rects[33], S._("本次出售将获得："), CommonText.str20rightStyles[0]);	//提示

        // Extract shows the gold total; sell shows the silver total.
        if (isExtractWindow)
        {//总的金币银币
            GUI.DrawTexture(guiRes.rects[17], guiRes.images[18]);
            GUI.Label(guiRes.rects[36], "" + iTotalJinBi, CommonText.str20leftStyles[4]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[35], guiRes.images[7]);
            GUI.Label(guiRes.rects[36], "" + iTotalYinBi, CommonText.str20leftStyles[4]);
        }

        if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > 0)
        {//开启装备窗体
            GUI.BeginGroup(guiRes.rects[28]);
            // Inner group offset by fSliderY and as tall as fTotalHeight; the outer group at
            // rects[28] clips it, which gives the scrolling.
            GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[28].width, fTotalHeight));

            for (int i = 0; i < PackageManager.listExtOrSellProps.Count; i++)
            {
                // Skipped entries keep their index, so their grid cell stays empty.
                if (PackageManager.listExtOrSellProps[i] == null || PackageManager.listExtOrSellProps[i].id <= 0)
                    continue;

                // Two columns: even i goes left and odd i goes right, row i/2. The rects[28]
                // origin is subtracted because item rects are window-relative while drawing inside
                // that group. E.g. i = 5 gives column 1, row 2.
                float fx = (i % 2) * guiRes.rects[56].width - guiRes.rects[28].x;
                float fy = ((i - i % 2) / 2) * guiRes.rects[56].height - guiRes.rects[28].y;

                Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[11].x + fx, guiRes.rects[11].y + fy, guiRes.rects[11].width, guiRes.rects[11].height), guiRes.images[39], 30);
                GUI.DrawTexture(new Rect(guiRes.rects[6].x + fx, guiRes.rects[6].y + fy, guiRes.rects[6].width, guiRes.rects[6].height), guiRes.images[6]);

                // The icon is loaded lazily; on the frame it loads nothing is drawn, and it
                // appears on the next frame.
                if (PackageManager.listExtOrSellProps[i].texPicture == null)
                    PackageManager.listExtOrSellProps[i].texPicture = Resource.GetIcon(PackageManager.listExtOrSellProps[i].strPictureName, 1, 1);
                else
                    GUI.DrawTexture(new Rect(guiRes.rects[6].x + fx, guiRes.rects[6].y + fy, guiRes.rects[6].width, guiRes.rects[6].height), PackageManager.listExtOrSellProps[i].texPicture);

                MyGUI.Label(new Rect(guiRes.rects[20].x + fx, guiRes.rects[20].y + fy, guiRes.rects[20].width, guiRes.rects[20].height), "Lv" + PackageManager.listExtOrSellProps[i].iPropsLevel, CommonText.str20leftStyles[0]);//等级
                // Items in listRemove show the empty box; clicking one sends UnCheckEquip, which
                // puts it back in the batch.
                if (listRemove.Contains(PackageManager.listExtOrSellProps[i].id))
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[25].x + fx, guiRes.rects[25].y + fy, guiRes.rects[25].width, guiRes.rects[25].height), texUnselect);
                    if (GUI.Button(new Rect(guiRes.rects[6].x + fx, guiRes.rects[6].y + fy, guiRes.rects[6].width, guiRes.rects[6].height), "", CommonStyle.rectEmptyButtonStyle))
                    {
                        // The click only counts while sliderControl.IsClick is true; the return
                        // stops drawing once the totals have changed.
                        if (sliderControl.IsClick)
                        {
                            curSelectProps = PackageManager.listExtOrSellProps[i];
                            GUIEvent((int)EquipExtractCommand.UnCheckEquip);
                            return;
                        }
                    }
                }
                else
                {
                    // Included items show the tick; clicking sends CheckEquip, which leaves the
                    // item out.
                    GUI.DrawTexture(new Rect(guiRes.rects[25].x + fx, guiRes.rects[25].y + fy, guiRes.rects[25].width, guiRes.rects[25].height), texSelect);
                    if (GUI.Button(new Rect(guiRes.rects[6].x + fx, guiRes.rects[6].y + fy, guiRes.rects[6].width, guiRes.rects[6].height), "", CommonStyle.rectEmptyButtonStyle))
                    {
                        if (sliderControl.IsClick)
                        {
                            curSelectProps = PackageManager.listExtOrSellProps[i];
                            GUIEvent((int)EquipExtractCommand.CheckEquip);
                            return;
                        }
                    }
                }

                string strName = PackageManager.listExtOrSellProps[i].strName;
                // Stacks show a count suffix, e.g. a stack of 3 appends "x3".
                if (PackageManager.listExtOrSellProps[i].iCurStack > 1)
                    strName += "x" + PackageManager.listExtOrSellProps[i].iCurStack;
                // iQuality indexes the style array, so it must be within str16leftStyles.
                MyGUI.Label(new Rect(guiRes.rects[8].x + fx, guiRes.rects[8].y + fy, guiRes.rects[8].width, guiRes.rects[8].height), strName, CommonText.str16leftStyles[PackageManager.listExtOrSellProps[i].iQuality]); //名称

                // Per-item price in the mode's currency: iJinBi for extract, iYinBi for sell.
                if (isExtractWindow)
                {//每件金币银币
                    GUI.DrawTexture(new Rect(guiRes.rects[18].x + fx, guiRes.rects[18].y + fy, guiRes.rects[18].width, guiRes.rects[18].height), guiRes.images[18]);
                    GUI.Label(new Rect(guiRes.rects[9].x + fx, guiRes.rects[9].y + fy, guiRes.rects[9].width, guiRes.rects[9].height), "" + PackageManager.listExtOrSellProps[i].iJinBi, CommonText.str20leftStyles[0]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[7].x + fx, guiRes.rects[7].y + fy, guiRes.rects[7].width, guiRes.rects[7].height), guiRes.images[7]);
                    GUI.Label(new Rect(guiRes.rects[9].x + fx, guiRes.rects[9].y + fy, guiRes.rects[9].width, guiRes.rects[9].height), "" + PackageManager.listExtOrSellProps[i].iYinBi, CommonText.str20leftStyles[0]);
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();
            // Drawn after both groups close, so it lies over the clipped list and is not scrolled.
            GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
            //绘制滚动条
            if (sliderControl.IsNeedDrawBar)
                GUI.Label(sliderControl.SliderBarRect(), "", CommonStyle.sliderBarStyle);
        }
        else
        {
            if (isExtractWindow)
                GUI.Label(guiRes.rects[28], S._("当前配置下\n\n没有可提炼的装备和宠物蛋！"), CommonText.str26middleStyles[9]);
            else
                GUI.Label(guiRes.rects[28], S._("当前配置下\n\n没有可出售的装备！"), CommonText.str26middleStyles[9]);
        }

        GUI.Label(guiRes.rects[40], S._("选择职业"), CommonText.str20middleStyles[0]);//标题
        GUI.DrawTexture(guiRes.rects[41], guiRes.images[41]);
        if (isSelectSelf)
            GUI.DrawTexture(guiRes.rects[41], texSelect);
        else
            GUI.DrawTexture(guiRes.rects[41], texUnselect);//本职业

        // The previous GUI.enabled is saved and restored, so the dropdown lock affects only this
        // button.
        bool isEnable = GUI.enabled;
        GUI.enabled = (isEnable && !isOpenQualityWindow);
        {
            GUI.Label(guiRes.rects[42], S._("本职业"), CommonText.str20leftStyles[0]);//本职业
            // The hit area spans both the box and its label.
            if (GUI.Button(new Rect(guiRes.rects[41].x, guiRes.rects[41].y, guiRes.rects[41].width + guiRes.rects[42].width, guiRes.rects[41].height), "", CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent((int)EquipExtractCommand.SelectSelfProfessor);
            }
        }
        GUI.enabled = isEnable;

        GUI.DrawTexture(guiRes.rects[13], guiRes.images[41]);
        if (isSelectOther)
            GUI.DrawTexture(guiRes.rects[13], texSelect);
        else
            GUI.DrawTexture(guiRes.rects[13], texUnselect);

        isEnable = GUI.enabled;
        GUI.enabled = (isEnable && !isOpenQualityWindow);
        {
            GUI.Label(guiRes.rects[44], S._("其他职业"), CommonText.str20leftStyles[0]);
            // Same layout as the own-profession button: box width plus label width.
            if (GUI.Button(new Rect(guiRes.rects[13].x, guiRes.rects[13].y, guiRes.rects[13].width + guiRes.rects[44].width, guiRes.rects[13].height), "", CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent((int)EquipExtractCommand.SelectOtherProfessor);
            }
        }
        GUI.enabled = isEnable;

        Graphics.DrawTextureWithPixBorder(guiRes.rects[45], guiRes.images[39], 10);
        GUI.Label(guiRes.rects[46], S._("选择品质"), CommonText.str20middleStyles[0]);//标题

        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
        GUI.Label(guiRes.rects[15], strQualityNames[iSelectMaxQuality], CommonText.str16middleStyles[iSelectMaxQuality]);
        // The current quality button stays enabled while the dropdown is open.
        if (GUI.Button(guiRes.rects[15], "", CommonStyle.rectEmptyButtonStyle))
        {//选择品质
            GUIEvent((int)EquipExtractCommand.OpenQualityWindow);
        }

        if (isExtractWindow)
        {
            GUI.Label(guiRes.rects[49], string.Format(S._("说明：<color={0}>提炼后装备|宠物蛋将永久消失，无法找回。</color>"), CommonText.strTextColors[7]), CommonText.str20leftStyles[16]);
            //提炼按钮
            if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > listRemove.Count)
            {
                if (MyGUI.Button(guiRes.rects[2], S._("提炼"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)EquipExtractCommand.Extract);
                    return;
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[2], CommonStyle.buttonStyle.normal.background);//提炼按钮(灰)
                MyGUI.Label(guiRes.rects[2], S._("提炼"), CommonText.str24middleStyles[10]);
            }
        }
        else
        {
            GUI.Label(guiRes.rects[49], string.Format(S._("说明：<color={0}>最近出售的50件装备可以从NPC商人处回购。</color>"), CommonText.strTextColors[7]), CommonText.str20leftStyles[16]);
            //出售按钮
            if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > listRemove.Count)
            {
                if (MyGUI.Button(guiRes.rects[2], S._("出售"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GUIEvent((int)EquipExtractCommand.Sell);
                    return;
                }
            }
            else
            {
                // In sell mode the gray button still sends Sell through an invisible button drawn
                // over it.
                Graphics.DrawGrayTexture(guiRes.rects[2], CommonStyle.buttonStyle.normal.background);//出售按钮(灰)
                MyGUI.Label(guiRes.rects[2], S._("出售"), CommonText.str24middleStyles[10]);
                if (MyGUI.Button(guiRes.rects[2], "", GUIStyle.none))
                {
                    GUIEvent((int)EquipExtractCommand.Sell);
                    return;
                }
            }
        }

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);//选择品质框

        // The dropdown offers orange down to green; white can only come from the saved config.
        if (isOpenQualityWindow)
        {//选择质量
            GUI.DrawTexture(guiRes.rects[19], guiRes.images[15]); //橙色
            GUI.Label(guiRes.rects[19], strQualityNames[(int)EnumQuality.Orange], CommonText.str16middleStyles[(int)EnumQuality.Orange]);
            if (GUI.Button(guiRes.rects[19], "", CommonStyle.rectEmptyButtonStyle))
                GUIEvent((int)EquipExtractCommand.SelectOrange);

            GUI.DrawTexture(guiRes.rects[23], guiRes.images[15]); //紫色
            GUI.Label(guiRes.rects[23], strQualityNames[(int)EnumQuality.Purple], CommonText.str16middleStyles[(int)EnumQuality.Purple]);
            if (GUI.Button(guiRes.rects[23], "", CommonStyle.rectEmptyButtonStyle))
                GUIEvent((int)EquipExtractCommand.SelectPurple);

            GUI.DrawTexture(guiRes.rects[22], guiRes.images[15]); //蓝色
            GUI.Label(guiRes.rects[22], strQualityNames[(int)EnumQuality.Blue], CommonText.str16middleStyles[(int)EnumQuality.Blue]);
            if (GUI.Button(guiRes.rects[22], "", CommonStyle.rectEmptyButtonStyle))
                GUIEvent((int)EquipExtractCommand.SelectBlue);

            GUI.DrawTexture(guiRes.rects[21], guiRes.images[15]); //绿色
            GUI.Label(guiRes.rects[21], strQualityNames[(int)EnumQuality.Green], CommonText.str16middleStyles[(int)EnumQuality.Green]);
            if (GUI.Button(guiRes.rects[21], "", CommonStyle.rectEmptyButtonStyle))
                GUIEvent((int)EquipExtractCommand.SelectGreen);
        }
    }

    /// <summary>
    /// 当前点击过的按钮
    /// </summary>
    public int CurrentClickButton()
    {
        // Always returns 0.
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// 获取界面数据
    /// </summary>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// 界面事件
    /// </summary>
    /// <param name="eventType">事件类型</param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the checks below, so it is set even when the event is
        // then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        // Events are dropped when the window lacks focus, the input manager's state is false, or
        // the guide manager blocks UI events.
        if (!gdata.isFocus || !Control.inputManager.GetState()) 
            return;

        if(!Control.myGuideManager.CanTriggerUiEvent())
            return;

        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == (int)EquipExtractCommand.CloseWindow) //关闭界面
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_EquipExtractConfigGUI);
        }
        else if (eventType == (int)EquipExtractCommand.Extract) //提炼
        {
            // The window closes first; the question dialog gets operation type 1 and the current
            // listRemove.
            Control.guiManager.CloseGUI(GUIDef.GUI_EquipExtractConfigGUI);
            SellBuyOneKeyQuestion sbokq = new SellBuyOneKeyQuestion();
            sbokq.SetOperateType(1, listRemove);

            QuestionGUI q = new QuestionGUI(
                S._("是否按配置提炼背包中的物品？\n<color=red>提炼后物品将永久消失</color>"), sbokq,
                S._("提炼"), S._("重新配置"), false);
            Control.guiManager.OpenGUI(q);
        }
        else if (eventType == (int)EquipExtractCommand.Sell) //出售
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_EquipExtractConfigGUI);
            // Sells right away, excluding the ids in listRemove.
            Control.businessManager.SoldToNPC(true, -1, listRemove);
        }
        else if (eventType == (int)EquipExtractCommand.SelectSelfProfessor) //选择本职业
        {
            // Toggle examples: from both (0), clicking own gives other only (1); from own only
            // (2), clicking own also gives 1, so the selection moves rather than emptying.
            if (isSelectSelf)
            {
                isSelectSelf = false;
                isSelectOther = true;
                iSelectProfessor = 1;
            }
            else
            {
                isSelectSelf = true;
                if (isSelectOther)
                    iSelectProfessor = 0;
                else
                    iSelectProfessor = 2;
            }
            // Every filter change saves and rebuilds the list, which discards earlier unticks.
            SetOnKeyConfig();
        }
        else if (eventType == (int)EquipExtractCommand.SelectOtherProfessor) //选择其他职业
        {
            // Mirror of the own-profession toggle: from both, clicking other gives own only (2).
            if (isSelectOther)
            {
                isSelectOther = false;
                isSelectSelf = true;
                iSelectProfessor = 2;
            }
            else
            {
                isSelectOther = true;
                if (isSelectSelf)
                    iSelectProfessor = 0;
                else
                    iSelectProfessor = 1;
            }
            SetOnKeyConfig();
        }
        else if (eventType == (int)EquipExtractCommand.OpenQualityWindow) //开启品质备选框
        {
            isOpenQualityWindow = true;
        }
        else if (eventType == (int)EquipExtractCommand.SelectGreen) //绿色及以下
        {
            // Maps the enum position to the stored quality value through EnumManager.iEnumQuality.
            iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQuality.Green];
            SetOnKeyConfig();
            isOpenQualityWindow = false;
        }
        else if (eventType == (int)EquipExtractCommand.SelectBlue) //蓝色及以下
        {
            iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQuality.Blue];
            SetOnKeyConfig();
            isOpenQualityWindow = false;
        }
        else if (eventType == (int)EquipExtractCommand.SelectPurple) //紫色及以下
        {
            iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQuality.Purple];
            SetOnKeyConfig();
            isOpenQualityWindow = false;
        }
        else if (eventType == (int)EquipExtractCommand.SelectOrange) //橙色及以下
        {
            iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQuality.Orange];
            SetOnKeyConfig();
            isOpenQualityWindow = false;
        }
        else if (eventType == (int)EquipExtractCommand.CheckEquip) //选中物品
        {
            // Leaving an item out subtracts its whole stack, e.g. iJinBi 20 with a stack of 3
            // lowers the gold total by 60.
            listRemove.Add(curSelectProps.id);

            iTotalJinBi -= (curSelectProps.iJinBi * curSelectProps.iCurStack);
            iTotalYinBi -= (curSelectProps.iYinBi * curSelectProps.iCurStack);
        }
        else if (eventType == (int)EquipExtractCommand.UnCheckEquip) //取消
        {
            // Removes one occurrence of the id and adds the stack's value back.
            listRemove.Remove(curSelectProps.id);

            iTotalJinBi += (curSelectProps.iJinBi * curSelectProps.iCurStack);
            iTotalYinBi += (curSelectProps.iYinBi * curSelectProps.iCurStack);
        }
    }

    /// <summary>
    /// 设置界面焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok)
    {
        // Focus is passed on to the slider as well, when there is one.
        gdata.isFocus = ok;
        if (sliderControl != null)
            sliderControl.SetFoucs(ok);
    }

    /// <summary>
    /// 保存一键配置并刷新物品列表
    /// </summary>
    void SetOnKeyConfig()
    {
        // Saves the filter for the current mode and has the package manager rebuild the list for
        // that mode; the totals are then recomputed from the new list.
        if (isExtractWindow)
        {
            Config.SetExtractConfig(iSelectProfessor, iSelectMaxQuality);
            Control.packageManager.InitExtOrSellData(true);
        }
        else
        {
            Config.SetSellConfig(iSelectProfessor, iSelectMaxQuality);
            Control.packageManager.InitExtOrSellData(false);
        }

        // Totals start at zero and listRemove starts empty, so every listed item begins included.
        iTotalJinBi = 0;
        iTotalYinBi = 0;
        listRemove = new List<long>();

        if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > 0)
        {
            foreach (Props props in PackageManager.listExtOrSellProps)
            {
                // Entries with a non-positive id add nothing, matching the entries skipped in
                // MainWindow.
                if (props.id <= 0)
                    continue;

                iTotalJinBi += (props.iJinBi * props.iCurStack);
                iTotalYinBi += (props.iYinBi * props.iCurStack);
            }
            // Rows are ceil(count / 2), e.g. 5 entries give 3 rows times the cell height; skipped
            // entries still count.
            fTotalHeight = Mathf.Ceil(PackageManager.listExtOrSellProps.Count / 2f) * guiRes.rects[56].height;
        }
    }

    /// <summary>
    /// 读取一键配置
    /// </summary>
    void GetOnKeyConfig()
    {
        // The array must hold at least two values: [0] the profession choice and [1] the maximum
        // quality.
        int[] iarray;
        if (isExtractWindow)
            iarray = Config.GetExtractConfig();
        else
            iarray = Config.GetSellConfig();

        iSelectProfessor = iarray[0];
        iSelectMaxQuality = iarray[1];

        // Rebuilds the two checkbox flags from the stored profession choice.
        if (iSelectProfessor == 0)
        {
            isSelectSelf = true;
            isSelectOther = true;
        }
        else if (iSelectProfessor == 1)
        {
            isSelectSelf = false;
            isSelectOther = true;
        }
        else if (iSelectProfessor == 2)
        {
            isSelectSelf = true;
            isSelectOther = false;
        }
    }

    #endregion 函数
}
