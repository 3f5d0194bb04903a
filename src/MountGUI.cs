/*
 * Draws and drives the mount window: a sliding row of all the player's mounts and, for the
 * selected mount, a sliding strip of its visual forms, each with a rendered model, stats and the
 * action that fits its ownership state. Init must run before Draw, Action or GUIEvent, because it
 * builds the resource, both Slide controls and, when mount data is ready, the selection. Draw and
 * Action run every frame. Clicks store a target index in a field and go through GUIEvent, which
 * changes the selection or asks PlayerManager.mountManager to summon, evolve or open other
 * windows. Close frees everything and drops the singleton, so the next Instance call builds a
 * fresh window.
 */
using UnityEngine;
using System.Collections.Generic;

public class MountGUI : IGUI
{
    /// <summary>
    /// Event codes passed to GUIEvent and stored as the gui manager's current event type; each must
    /// stay distinct, since duplicate case labels in GUIEvent's switch will not compile.
    /// </summary>
    private const int MountReturn = 0;
    private const int OnClickVisualize = 1;
    private const int MountListClick = 2;
    private const int OnClickRest = 3;
    private const int OnClickRide = 4;
    private const int OnShiftDrop = 5;
    private const int OnClickProp = 6;
    private const int OnExplainEvent = 8;
    private const int GoToShopEvent = 9;
    private const int MountLeftButton = 12;
    private const int MountRightButton = 13;

    private GuiData mGuiData;
    /// <summary>
    /// One render-to-texture model view per visual form, indexed like the selected mount's
    /// visualize array; SetSelectMount only ever appends, so the list is reused across mounts.
    /// </summary>
    private List<ModelView> modelViewList = new List<ModelView>();


    private GUIResource guiRes;
    private Slide mountSlide;
    private Slide visualizeSlide;
    private bool showVisualizeLeftRightButton;
    
    /// <summary>
    /// The click fields hold the target of the event being raised, the selected fields hold the
    /// current state; GUIEvent copies one into the other.
    /// </summary>
    private Mount selectMount;
    private int iClickMountIndex;
    private int iSelectedMountIndex;
    private int iSelectedVisualizeIndex;
    private int iClickVisualizeIndex;

    private MountVisualize currVisualize;
    /// <summary>
    /// Static so Instance can set it before Init runs; it is the real id of the mount to preselect,
    /// Instance overwrites it on every call (default 0), and SetSelectMount replaces it with the
    /// chosen mount's id.
    /// </summary>
    private static int iSelectedGuid;
    /// <summary>
    /// Scratch rect for the mount cell being drawn, reused for the frame, the selection overlay,
    /// the greyed icon and the hit button.
    /// </summary>
    private Rect rc = new Rect();

    #region 提示信息UI 强化，锻造等
    private string strStrenTips;
    #endregion

    private int iSelectedPropId;
    /// <summary>
    /// Captured when an evolution material is clicked, so GoToShopEvent decides between evolving
    /// and showing drop sources from the counts at click time.
    /// </summary>
    private bool isHadEnoughProps;


    //单例
    private static MountGUI mountGUI = null;
    private MountGUI() { }
    /// <summary>
    /// guiRes is only assigned in Init, so this must be called after Init to register a real
    /// resource.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// Returns the single window, creating it if Free has cleared it, and always records select as
    /// the mount id to preselect on the next InitMountInfo.
    /// </summary>
    public static MountGUI Instance(int select = 0)
    {
        if (null == mountGUI)
        {
            mountGUI = new MountGUI();
        }
        iSelectedGuid = select;
        return mountGUI;
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the resource's template rect stays unchanged; only
    /// the returned copy is moved.
    /// </summary>
    private Rect OffsetRect(Rect src, Vector2 offset)
    {
        src.x += offset.x;
        src.y += offset.y;
        return src;
    }
    public void Init()
    {
        this.guiRes = new GUIResource("MountMainGUI");
        this.mGuiData = new GuiData();
        this.mGuiData.isShow = false;
        this.mGuiData.id = GUIDef.GUI_MountGUI;
        this.mGuiData.x = (int)this.guiRes.ox;
        this.mGuiData.y = (int)this.guiRes.oy;
        this.mGuiData.width = this.guiRes.width;
        this.mGuiData.height = this.guiRes.height;
        this.mGuiData.isSingleUI = true;
        // The slide controls take their areas in screen space, so the group rects are shifted by
        // the window origin here, while drawing uses them unshifted inside the window group.
        Rect member49 = guiRes.rects[49];
        member49.x += this.mGuiData.x;
        member49.y += this.mGuiData.y;
        mountSlide = new Slide(member49, Control.inputManager, -1, SlideType.LeftRight, 1000);
        Rect member51 = guiRes.rects[51];
        member51.x += this.mGuiData.x;
        member51.y += this.mGuiData.y;
        visualizeSlide = new Slide(member51, Control.inputManager, -1, SlideType.LeftRight, 1000);
        visualizeSlide.BelongEdge = false;

        // 强化与说明
        strStrenTips = S._("1)坐骑为角色提供了酷炫的外形与更快的移动速度；\n") + S._("2)坐骑分为限时坐骑与永久坐骑两种，限时坐骑过期后无法使用；\n")
            + S._("3)永久坐骑具有进化功能，进化可以获得更酷炫的外观；\n") + S._("4)你可以通过收集材料进行进化也可以直接消耗钻石进化。\n");
        // With mount data already loaded, icons, models and prop counts are prepared and the
        // selection is built now; otherwise only the manager's info request is made and
        // InitMountInfo is not run here.
        if (MountManager.hadGetInfo)
        {
            PlayerManager.mountManager.LoadIcons();
            PlayerManager.mountManager.LoadModels();
            PlayerManager.mountManager.ModifyAllPropCount();
            InitMountInfo();
        }
        else
        {
            PlayerManager.mountManager.HandleInitMountInfo(true);
        }
    }
    /// <summary>
    /// Releases textures, models and views and nulls the singleton, so this instance must not be
    /// used afterwards; mount remaining times are recorded last.
    /// </summary>
    public void Free()
    {
        this.guiRes.Free();
        mountSlide = null;
        visualizeSlide = null;
        PlayerManager.mountManager.FreeIcons();
        PlayerManager.mountManager.FreeModels();
        mountGUI = null;
       
        for(int i = 0; i < modelViewList.Count; i++)
        {
            modelViewList[i].Free();
        }

        PlayerManager.mountManager.RecordMountSurTime();
    }
    public void Open()
    {
        mGuiData.isShow = true;
    }
    public void Close()
    {
        // Prop counts are refreshed before the window is freed, since Free discards the instance.
        PlayerManager.mountManager.ModifyAllPropCount();
        mGuiData.isShow = false;
        Free();
    }
    public void Draw()
    {
        if (mGuiData != null && mGuiData.isShow)
        {
            GUI.BeginGroup(new Rect(mGuiData.x, mGuiData.y, mGuiData.width, mGuiData.height));
            ShowMainWindow();
            GUI.EndGroup();
        }
    }

    private void ShowMainWindow()
    {
        //标题
        GUI.Label(guiRes.rects[42], S._("坐骑"), CommonText.str30leftStyles[0]);
        //背景
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[28]);
        //关闭
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(MountReturn);
        }

        // The operation area below depends on selectMount, which stays null until InitMountInfo
        // finds a mount.
        DrawAllMounts(PlayerManager.mountManager.allMount);
        //操作台区域
        if (selectMount != null)
        {
            DrawVisualizeList(selectMount.visualize, selectMount);
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);

            GUI.Label(guiRes.rects[34], string.Format(S._("<color={0}>骑乘速度 = 坐骑移动速度（<color=red>所有坐骑中的最大值</color>）+角色移动速度； 当前值为：+<color={1}>{2}</color></color>"),
                 CommonText.strTextColors[4], CommonText.strTextColors[11], PlayerManager.mountManager.strSpeed), CommonText.str20middleStyles[0]);
        }
    }


    /// <summary>
    /// Draws one card per visual form side by side in the group at rects[51], scrolled by
    /// visualizeSlide; every card shows the selected mount's speed, name and time limit and differs
    /// only by model and form name. The selected card carries the action button; the others act as
    /// click targets.
    /// </summary>
    private void DrawVisualizeList(MountVisualize[] visualizes, Mount select)
    {
        if (visualizes == null)
            return;
        // Subtracting rects[52]'s origin turns the card template rects into positions relative to
        // the group, and the slide position scrolls them; each card then steps right by
        // rects[52].width.
        Vector2 offset = new Vector2(visualizeSlide.CurrSlidePos - guiRes.rects[52].x, -guiRes.rects[52].y);

        // Reset every frame with room for one card more than the form count, overriding the length
        // set in SetSelectMount.
        visualizeSlide.MaxLength = guiRes.rects[52].width * (visualizes.Length + 1);
        GUI.BeginGroup(guiRes.rects[51]);
        for (int i = 0; i < visualizes.Length; i++)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[21], offset), guiRes.images[21]);
            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[26], offset), guiRes.images[26], 10);
            GUI.DrawTexture(OffsetRect(guiRes.rects[54], offset), guiRes.images[54]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[46], offset), guiRes.images[46]);
            // Guards against drawing a form whose view has not been created.
            if (modelViewList.Count > i)
                GUI.DrawTexture(OffsetRect(guiRes.rects[7], offset), modelViewList[i].RenderTarget);
            
            GUI.Label(OffsetRect(guiRes.rects[57], offset), string.Format("+{0}", select.strSpeed), CommonText.str24leftStyles[11]);
            GUI.Label(OffsetRect(guiRes.rects[58], offset), S._("移动速度："), CommonText.str20leftStyles[11]);
            GUI.Label(OffsetRect(guiRes.rects[29], offset), select.strName, CommonText.str20leftStyles[11]);
            GUI.Label(OffsetRect(guiRes.rects[30], offset), S._("坐骑种类："), CommonText.str20leftStyles[11]);
            GUI.Label(OffsetRect(guiRes.rects[56], offset), S._("使用时限："), CommonText.str20leftStyles[11]);
            GUI.Label(OffsetRect(guiRes.rects[41], offset), select.strExistTime, CommonText.str20leftStyles[11]);
            GUI.Label(OffsetRect(guiRes.rects[47], offset), visualizes[i].strName,CommonText.str30middleStyles[5]);
            // Unselected cards get an invisible button over the card frame that selects that form.
            if (i != iSelectedVisualizeIndex)
            {
                if (GUI.Button(OffsetRect(guiRes.rects[21], offset), string.Empty, GUIStyle.none))
                {
                    iClickVisualizeIndex = i;
                    GUIEvent(OnClickVisualize);
                }
                offset.x += guiRes.rects[52].width;
            }
            else
            {
                // Owned mount and owned form: Rest when the mount is out and this form's level is
                // the current one, Ride otherwise. Not owned: level 1 offers Get, which opens drop
                // sources for the mount; higher levels show their evolution materials.
                if (select.isHad && visualizes[i].isHad)
                {
                    if (select.isBattle && visualizes[i].iLevel == select.iCurrVisualizeLevel)
                    {
                        if (MyGUI.Button(OffsetRect(guiRes.rects[3], offset), S._("休息"), CommonStyle.buttonStyle, CommonText.outLineColors[3]))
                        {
                            GUIEvent(OnClickRest);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(OffsetRect(guiRes.rects[3], offset), S._("骑乘"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]))
                        {
                            GUIEvent(OnClickRide);
                        }
                    }
                }
                else
                {
                    if (visualizes[i].iLevel == 1)
                    {
                        if (MyGUI.Button(OffsetRect(guiRes.rects[3], offset), S._("获取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                        {
                            GUIEvent(OnShiftDrop);
                        }
                    }
                    else if (visualizes[i].evolutionNeed != null)
                    {
                        DrawVisualizeNeed(OffsetRect(guiRes.rects[15], offset), visualizes[i].evolutionNeed);
                    }
                }
                // The explain button is drawn only on the selected card.
                if (GUI.Button(OffsetRect(guiRes.rects[13], offset), string.Empty, CommonStyle.buttonStyle61))
                {
                    GUIEvent(OnExplainEvent);
                }
                offset.x += guiRes.rects[52].width;
            }
        }
        GUI.EndGroup();

        Graphics.DrawTextureWithPixBorder(guiRes.rects[27], guiRes.images[27], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[24], guiRes.images[24], 10);
        // The page arrows are hidden while the strip is still moving, as set each frame in Action.
        if (!showVisualizeLeftRightButton)
        {
            return;
        }
        if (iSelectedVisualizeIndex > 0)
        {
            if (GUI.Button(guiRes.rects[37], string.Empty, CommonStyle.leftPageButtonStyle))
            {
                iClickVisualizeIndex = iSelectedVisualizeIndex - 1;
                GUIEvent(OnClickVisualize);
            }
        }
        // The arrows only step within the array, so index 0 has no left arrow and the last form
        // has no right one.
        if (iSelectedVisualizeIndex < visualizes.Length - 1)
        {
            if (GUI.Button(guiRes.rects[25], string.Empty, CommonStyle.rightPageButtonStyle))
            {
                iClickVisualizeIndex = iSelectedVisualizeIndex + 1;
                GUIEvent(OnClickVisualize);
            }
        }
    }

    /// <summary>
    /// Draws a row of material buttons inside rect; subtracting rects[23]'s origin makes the
    /// material template rects relative to that group, and each material steps right by
    /// rects[23].width.
    /// </summary>
    private void DrawVisualizeNeed(Rect rect, MountProp[] props)
    {
        Vector2 offset = new Vector2(-guiRes.rects[23].x, -guiRes.rects[23].y);

        GUI.BeginGroup(rect);
        for (int i = 0; i < props.Length; i++)
        {
            if (GUI.Button(OffsetRect(guiRes.rects[16], offset), string.Empty, CommonStyle.buttonStyle))
            {
                iSelectedPropId = props[i].iProp;
                // Enough when the held count is at least the needed count, e.g. 3 held of 3 needed
                // evolves, 2 of 3 opens drop sources.
                isHadEnoughProps = props[i].HadCount >= props[i].iNeedCount;
                GUIEvent(GoToShopEvent);
                
            }
            MyGUI.Label(OffsetRect(guiRes.rects[18], offset), string.Format(S._("{0}"), props[i].iNeedCount), 
                CommonText.str24middleStyles[props[i].iCountColor], 1f, CommonText.outLineColors[1]);

            GUI.DrawTexture(OffsetRect(guiRes.rects[17], offset), props[i].icon);

            offset.x += guiRes.rects[23].width;
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Draws every mount as a cell in the group at rects[49], scrolled by mountSlide, with the
    /// selected one overlaid, unowned ones greyed and timed ones showing their remaining time.
    /// </summary>
    private void DrawAllMounts(List<Mount> allMounts)
    {
        bool oldStatus = GUI.enabled;
        // With no mount list the page arrows are drawn disabled and nothing else, and the previous
        // GUI.enabled state is restored.
        if(allMounts == null)
        {
            GUI.enabled = false;
            GUI.Button(guiRes.rects[6], string.Empty, CommonStyle.leftPageButtonStyle);
            GUI.Button(guiRes.rects[19], string.Empty, CommonStyle.rightPageButtonStyle);
            GUI.enabled = oldStatus;
            return;
        }
        // Same origin trick as the form strip: rects[50] is the cell frame, so template rects
        // become group-relative and each cell steps right by rects[50].width.
        Vector2 offset = new Vector2(mountSlide.CurrSlidePos - guiRes.rects[50].x, -guiRes.rects[50].y);
        GUI.BeginGroup(guiRes.rects[49]);
        for (int i = 0; i < allMounts.Count; i++)
        {
            rc = OffsetRect(guiRes.rects[9], offset);
            GUI.DrawTexture(rc, guiRes.images[9]);
            if (i == iSelectedMountIndex)
            {
                GUI.DrawTexture(rc, guiRes.images[10]);
            }
            else
            {
                // A click only counts when the slide reports a click rather than a drag, so
                // swiping the list does not change the selection.
                if (GUI.Button(rc, string.Empty, GUIStyle.none) && mountSlide.IsClick)
                {
                    iClickMountIndex = i;
                    GUIEvent(MountListClick);
                }
            }
            if (!allMounts[i].isHad)
            {
                Graphics.DrawGrayTexture(rc, allMounts[i].tex);
                GUI.DrawTexture(rc, guiRes.images[22]);
            }
            else
            {                
                // A remaining time of -1 draws the plain icon; any other value draws the timer
                // badge with the formatted time.
                if (allMounts[i].fSurTime != -1)
                {
                    GUI.DrawTexture(rc, allMounts[i].tex);
                    GUI.DrawTexture(OffsetRect(guiRes.rects[31], offset), guiRes.images[31]);
                    GUI.Label(OffsetRect(guiRes.rects[32], offset), Utils.GetTimeFormat(allMounts[i].fSurTime, 6), CommonText.str16middleStyles[0]);
                }
                else
                {
                    GUI.DrawTexture(rc, allMounts[i].tex);
                }
            }

            offset.x += guiRes.rects[50].width;
        }
        GUI.EndGroup();

        // Left is enabled only after the list has scrolled away from its start.
        GUI.enabled = mountSlide.CurrSlidePos < 0;
        if (GUI.Button(guiRes.rects[6], string.Empty, CommonStyle.leftPageButtonStyle))
        {
            GUIEvent(MountLeftButton);
        }
        // Right stays enabled while the list's right end reaches the visible width; e.g. 10 cells
        // of 100 in a 700 wide area: position -300 gives 700 ≥ 700 (enabled), -400 gives 600
        // (disabled).
        GUI.enabled = mountSlide.CurrSlidePos + guiRes.rects[50].width * allMounts.Count >= guiRes.rects[49].width;
        if (GUI.Button(guiRes.rects[19], string.Empty, CommonStyle.rightPageButtonStyle))
        {
            GUIEvent(MountRightButton);
        }
        GUI.enabled = oldStatus;
    }

    /// <summary>
    /// Reloads the form models, but only when index is the currently selected mount.
    /// </summary>
    public void SetModel(int index, Mount mount)
    {
        if (index == iSelectedMountIndex && mount.visualize != null && mount.visualize.Length > 0)
        {
            for (int i = 0; i < mount.visualize.Length; i++)
            {
                if (selectMount.visualize[i] == null)
                    continue;
                modelViewList[i].SetModel(selectMount.visualize[i].modelShow, selectMount.fPosZ, selectMount.fPosY, selectMount.fRotY);
            }
        }
    }

    public void UpdateModelView()
    {
        for (int i = 0; i < modelViewList.Count; i++)
        {
            modelViewList[i].UpdateToView();
        }
    }

    /// <summary>
    /// 初始化示范模型等信息,,配置icon结果
    /// </summary>
    public void InitMountInfo()
    {
        // Maps the stored mount id to an index in the manager's list, then builds the selection
        // and sizes the mount strip to one cell per mount.
        iSelectedMountIndex = PlayerManager.mountManager.GetCurrSelectedIndex(iSelectedGuid);
        SetSelectMount(PlayerManager.mountManager.GetMount(iSelectedMountIndex));
        mountSlide.MaxLength = PlayerManager.mountManager.allMount.Count * guiRes.rects[50].width;
        PlayerManager.mountManager.ComputeMountSurTime();
    }
    /// <summary>
    /// Makes mount the selection, grows the view list to its form count, loads each form's model
    /// and selects the form at the mount's current level, else form 0.
    /// </summary>
    private void SetSelectMount( Mount mount)
    {
        selectMount = mount;
        if (selectMount != null)
        {
            iSelectedGuid = selectMount.iRealId;
            if (selectMount.visualize != null && selectMount.visualize.Length > 0)
            {
                visualizeSlide.MaxLength = guiRes.rects[52].width * selectMount.visualize.Length;
                if (modelViewList.Count < selectMount.visualize.Length)
                {
                    int n = selectMount.visualize.Length - modelViewList.Count;
                    for (int i = 0; i < n; i++)
                    {
                        modelViewList.Add(new ModelView(guiRes.rects[23], null, selectMount.fPosZ, ViewMode.RenderBufferMode, selectMount.fPosY, 512, 512, selectMount.fRotY));
                    }
                }

                iSelectedVisualizeIndex = 0;
                currVisualize = selectMount.visualize[iSelectedVisualizeIndex];

                for (int i = 0; i < selectMount.visualize.Length; i++)
                {
                    if (selectMount.visualize[i] == null)
                        continue;

                    modelViewList[i].SetModel(selectMount.visualize[i].modelShow, selectMount.fPosZ, selectMount.fPosY, selectMount.fRotY);
                    // When several owned forms match the current level the last one wins.
                    if (selectMount.visualize[i].isHad && selectMount.visualize[i].iLevel == selectMount.iCurrVisualizeLevel)
                    {
                        iSelectedVisualizeIndex = i;
                        currVisualize = selectMount.visualize[iSelectedVisualizeIndex];
                    }
                }
                // Places the selected card one card width right of the strip's origin; e.g. width
                // 300 and index 2 gives -300, index 0 gives +300.
                visualizeSlide.CurrSlidePos = -guiRes.rects[52].width * (iSelectedVisualizeIndex - 1);
                // The touch area for rotating the model is shifted by one card width to match the
                // card placement above.
                Rect rectTouch = guiRes.rects[7];
                rectTouch.x += guiRes.rects[52].width;
                modelViewList[iSelectedVisualizeIndex].ResizeTouchRect(rectTouch);
            }
        }
    }

    /// <summary>
    /// Moves the selection to iClickVisualizeIndex, sliding the strip one card width per step in
    /// the opposite direction; e.g. from form 0 to 2 with width 300 slides by -600.
    /// </summary>
    private void SetSelectedVisualizeIndex(int clickIndex)
    {
        if (iSelectedVisualizeIndex == iClickVisualizeIndex)
            return;

        visualizeSlide.SlideTo(visualizeSlide.CurrSlidePos + (iClickVisualizeIndex > iSelectedVisualizeIndex ? -guiRes.rects[52].width : guiRes.rects[52].width) * Mathf.Abs(iSelectedVisualizeIndex - iClickVisualizeIndex));
        iSelectedVisualizeIndex = iClickVisualizeIndex;
        currVisualize = selectMount.visualize[iSelectedVisualizeIndex];
        Rect rectTouch = guiRes.rects[7];
        rectTouch.x += guiRes.rects[52].width;
        modelViewList[iSelectedVisualizeIndex].ResizeTouchRect(rectTouch);
    }
    public GuiData GetGUIData()
    {
        return mGuiData;
    }
    public void GUIEvent(int eventType)
    {
        // The event type is recorded for the gui manager before the focus, input and guide checks,
        // so it is set even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (mGuiData.isFocus && Control.inputManager.GetState())
        {

            if (Control.myGuideManager.CanTriggerUiEvent() == false)
            {
                return;
            }
            switch (eventType)
            {
                case MountReturn:
                    Control.guiManager.CloseGUI();
                    break;
                case OnClickVisualize:
                    SetSelectedVisualizeIndex(iClickMountIndex);
                    break;
                case MountListClick:
                    // Clicking the already selected mount does nothing, which keeps its models and
                    // form choice intact.
                    if (iClickMountIndex != iSelectedMountIndex)
                    {
                        iSelectedMountIndex = iClickMountIndex;
                        SetSelectMount(PlayerManager.mountManager.allMount[iClickMountIndex]);
                    }
                    break;
                case OnClickRest:
                    if(selectMount != null && currVisualize != null)
                    {
                        // The last argument distinguishes rest (0) from ride (1); both send the
                        // mount's real id and the shown form's level.
                        PlayerManager.mountManager.HandleSummon(true,selectMount.iRealId,currVisualize.iLevel, 0);
                    }
                    break;
                case OnClickRide:
                    if (selectMount != null && currVisualize != null)
                    {
                        PlayerManager.mountManager.HandleSummon(true, selectMount.iRealId, currVisualize.iLevel, 1);
                    }
                    break;
                case OnShiftDrop:
                    if (selectMount != null)
                    {
                        Control.guiManager.OpenGUI(new PropsDropInfoGUI(selectMount.iOrigionId));
                    }
                        break;
                case OnClickProp:
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iSelectedPropId, -1, null, new EnumMenu[] { EnumMenu.PropsDrop });
                    break;
                case OnExplainEvent:
                    Control.guiManager.OpenGUI(new ExplainGUI(strStrenTips, S._("说明")));
                    break;
                case GoToShopEvent:
                    if (currVisualize != null)
                    {
                        // Without the base mount, evolution is refused with a tip and the strip
                        // jumps back to form 0.
                        if (!selectMount.isHad)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("必须具备基本形态才可以进行进化!"), false));
                            iClickVisualizeIndex = 0;
                            SetSelectedVisualizeIndex(iClickVisualizeIndex);
                        }
                        else
                        {
                            if (isHadEnoughProps)
                            {
                                PlayerManager.mountManager.HandleEvolution(true,iSelectedPropId,selectMount.iRealId, currVisualize.iLevel);
                            }
                            else
                            {
                                Control.guiManager.OpenGUI(new PropsDropInfoGUI(iSelectedPropId));
                            }
                        }

                    }
                    break;
                case MountLeftButton:
                    // The left arrow slides the mount row right by one cell, the right arrow left
                    // by one.
                    mountSlide.SlideTo(mountSlide.CurrSlidePos + guiRes.rects[50].width);
                    break;
                case MountRightButton:
                    mountSlide.SlideTo(mountSlide.CurrSlidePos - guiRes.rects[50].width);
                    break;
            }
        }
    }
    public void SetFoucs(bool ok)
    {
        mGuiData.isFocus = ok;
        // Focus also gates Action and GUIEvent, so an unfocused window stops updating and ignores
        // clicks.
        mountSlide.Enable = ok;
        visualizeSlide.Enable = false;
    }
    public void Action()
    {
        if (mGuiData == null || !mGuiData.isFocus)
        {
            return;
        }

        // Remaining times tick every frame while the window has focus.
        PlayerManager.mountManager.UpdateMountSurTime();

        // The mount row only reacts to dragging with at least 8 mounts; the arrows can still move
        // it through SlideTo.
        if (PlayerManager.mountManager.allMount.Count >= 8)
        {
            mountSlide.Update();
        }
        visualizeSlide.Update();
        showVisualizeLeftRightButton = !visualizeSlide.IsMoving;
        // Each model view updates every frame, including views left over from a previously
        // selected mount.
        for (int i = 0; i < modelViewList.Count; i++)
        {
            modelViewList[i].Update();
        }
    }
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
}
