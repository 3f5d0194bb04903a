/*
 * Draws the warehouse as a vertically scrolling grid inside the full-screen parent window. Owned
 * slots show their items, extra slots up to the capacity limit show as locked, and an arrange
 * button has a cooldown. Init lays out the window from the "WareHouseGUI" resource, then either
 * asks the package manager to load warehouse data or, when PackageManager.WarehouseProps is cached
 * and not flagged for update, calls InitToShow to size the grid. Open builds the SliderControl
 * from the parent's position; Action reads the scroll offset from it each frame and Draw shifts
 * the grid by that offset. Close releases the resource and every loaded item icon.
 */
using UnityEngine;

public class WareHouseGUI : IGUI
{
    GuiData gdata;
    GUIResource guiRes;  // GUIResource类

    int startpositionX; //!< 初始显示位置,x坐标
    int startpositionY; //!< 初始显示位置,y坐标

    /// <summary>
    /// Cells per row; cell i goes in column i % iPerRow and row i / iPerRow.
    /// </summary>
    int iPerRow = 4; //!< 每行帧数
    /// <summary>
    /// Number of cells drawn, set only by InitToShow; while it is 0 the grid loop draws nothing.
    /// </summary>
    int iTotalFrameCount; //!< 背包帧数
    /// <summary>
    /// -1 means no selection; any index from 0 up gets the selection frame.
    /// </summary>
    int iSelectIndex = -1; //!< 选中的格子索引，默认初始化时不存在

    // 2010.11.18.下面这三个判断帧位置大小的Rect每帧都要构造，每个循环里面构造三次，会增加GC，所以提升到最高层
    Rect rectFirstFrame;
    Rect rectFrameSpace;
    Rect rectFirstNum;

    /// <summary>
    /// While true the arrange button cannot trigger and shows the remaining time instead; this
    /// class sets it to true only, from GUIEvent.
    /// </summary>
    private bool isInLimitTime = false;  // 是否处于限制阶段(整理背包后的n秒内)
    ArrangePackageTimeEvent arrangeWareHouseTimeEvent = null; // 整理背包时间事件

    SliderControl sliderControl; // 滚动条控制
    /// <summary>
    /// Vertical offset of the grid, as returned by SliderUpDown in Action.
    /// </summary>
    float fSliderY = 0;  // 滚动条数值
    /// <summary>
    /// Content height handed to the slider, computed in InitToShow.
    /// </summary>
    float fTotalHeight; // 装备背包总高度

    /// <summary>
    /// Parent window; Open uses its position to place the slider in screen coordinates.
    /// </summary>
    FullScreenGUI fullGUI; // 父层级UI

    public WareHouseGUI(int x, int y)
    {
        startpositionX = x;
        startpositionY = y;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Open()
    {
        // Requires Init to have run, since gdata and guiRes are created there.
        gdata.isShow = true;

        // 获取父层级UI
        fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)GUIData.cFULLSCREEN_GUI_ID);
        // If the parent or its data is missing, a fresh GuiData is used as the origin instead of
        // the parent's.
        GuiData mygdata = new GuiData();
        if (fullGUI != null && fullGUI.GetGUIData() != null)
        {
            mygdata = fullGUI.GetGUIData();
        }
        // Converts the slider rect from window-relative to screen coordinates, e.g. parent at
        // (100, 50) and slider at (20, 80) give (120, 130).
        Rect tempRt = new Rect(mygdata.x + guiRes.rects[(int)EnumWareHouseGUI.Slider].x, mygdata.y + guiRes.rects[(int)EnumWareHouseGUI.Slider].y, guiRes.rects[(int)EnumWareHouseGUI.Slider].width, guiRes.rects[(int)EnumWareHouseGUI.Slider].height);
        sliderControl = new SliderControl(tempRt, Control.inputManager, mygdata, guiRes.rects[(int)EnumWareHouseGUI.FrameHighlight].width);
    }

    public void Close()
    {
        Free();
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = (int)GUIData.cWAREHOUSE_GUI_ID;

        // 初始化 GUIResource
        guiRes = new GUIResource("WareHouseGUI", true, startpositionX, startpositionY);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        rectFirstFrame = guiRes.rects[(int)EnumWareHouseGUI.FirstFrame];
        rectFirstNum = guiRes.rects[(int)EnumWareHouseGUI.FirstNum];
        rectFrameSpace = guiRes.rects[(int)EnumWareHouseGUI.ScrollViewSlider];

        isInLimitTime = false;
        // Requests warehouse data when none is cached or an update is flagged; otherwise sizes the
        // grid immediately from the cached array.
        if (PackageManager.WarehouseProps == null || PackageManager.isNeedUpdateWareHouse)
        {
            Control.packageManager.InitPackageData(true, PackageManager.C_WARE_HOUSE);
        }
        else
        {
            InitToShow();
        }
    }

    /// <summary>
    /// Besides guiRes, frees each loaded item icon by name and clears its texture reference, so
    /// icons must be loaded again if the warehouse is reopened.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;

        sliderControl = null;

        // 主动释放图标内存
        if (PackageManager.WarehouseProps != null)
        {
            for (int i = 0; i < PackageManager.WarehouseProps.Length; i++)
            {
                if (PackageManager.WarehouseProps[i] != null && PackageManager.WarehouseProps[i].texPicture != null)
                {
                    Resource.FreeIcon(PackageManager.WarehouseProps[i].strPictureName);
                    PackageManager.WarehouseProps[i].texPicture = null;
                }
            }
        }
    }

    public void Action()
    {
        // sliderControl exists only after Open, so scrolling starts only once the window has been
        // opened and focused.
        if (gdata == null || gdata.isFocus == false || sliderControl == null)
            return;

        // 滚动条设置
        fSliderY = sliderControl.SliderUpDown(fTotalHeight);
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            ShowWindow(gdata.id);
        }
    }
    private void ShowWindow(int WindowID)
    {
        // 背包主背景区域背景
        GUI.DrawTexture(guiRes.rects[(int)EnumWareHouseGUI.SmallTitle], guiRes.images[(int)EnumWareHouseGUI.SmallTitle]);

        if (PackageManager.WarehouseProps == null)
        {
            // The background is still drawn without data; only the grid and controls are skipped.
            return;
        }

        // 画帧和帧中的道具
        GUI.BeginGroup(guiRes.rects[(int)EnumWareHouseGUI.Slider]);
        // The outer group clips to the slider viewport; the inner group is moved by fSliderY and
        // is fTotalHeight tall, so its contents scroll inside the viewport.
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[(int)EnumWareHouseGUI.Slider].width, fTotalHeight));

        for (int i = 0; i < iTotalFrameCount; i++)
        {
            // Example with 4 per row: cell 9 is column 1, row (9 - 1) / 4 = 2, so it is offset by
            // one cell width and two cell heights.
            float fPosSpaceX = (i % iPerRow) * rectFrameSpace.width;
            float fPosSpaceY = ((i - i % iPerRow) / iPerRow) * rectFrameSpace.height;

            // Subtracting the slider rect's origin turns the window-relative first-frame position
            // into viewport-local coordinates.
            Rect rectFrame = new Rect(
                rectFirstFrame.x - guiRes.rects[(int)EnumWareHouseGUI.Slider].x + fPosSpaceX,
                rectFirstFrame.y - guiRes.rects[(int)EnumWareHouseGUI.Slider].y + fPosSpaceY,
                rectFirstFrame.width,
                rectFirstFrame.height);

            Rect rectFrameNum = new Rect(
                rectFirstNum.x - guiRes.rects[(int)EnumWareHouseGUI.Slider].x + fPosSpaceX,
                rectFirstNum.y - guiRes.rects[(int)EnumWareHouseGUI.Slider].y + fPosSpaceY,
                rectFirstNum.width,
                rectFirstNum.height);


            GUI.DrawTexture(rectFrame, CommonTexture2.PropsBGSquare);

            // Indices below the array length are owned slots; the rest, up to iTotalFrameCount,
            // are drawn locked.
            if (i < PackageManager.WarehouseProps.Length)
            {
                // An empty slot skips the item, button and highlight, leaving only the background
                // frame.
                if (PackageManager.WarehouseProps[i].id <= 0) //id为负，格子上没有道具，不显示
                    continue;

                //  画道具

                Graphics.DrawPropsInfo(rectFrame, PackageManager.WarehouseProps[i], false);

                // A click counts only when the slider also reports IsClick and the window is
                // focused.
                if (GUI.Button(rectFrame, string.Empty, CommonStyle.rectEmptyButtonStyle)&&sliderControl.IsClick && gdata.isFocus)
                {
                    iSelectIndex = i;
                    GUIEvent((int)EnumGUIEventType.EVENT_2_GUI_EVENT);
                }

                // 被选择特效
                if (i == iSelectIndex)
                {
                    GUI.DrawTexture(rectFrame, CommonTexture2.SelectFrameSquare);
                }
            }
            else
            {
                GUI.DrawTexture(rectFrame, CommonTexture2.PropsBGLockSquare);

                // Clicking a locked cell always moves the selection, but asks to expand only when
                // the slider reports IsClick.
                if (GUI.Button(rectFrame, string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectIndex = i;
                    if(sliderControl.IsClick)
                    {
                        GUIEvent((int)EnumGUIEventType.GET_MORE);
                    }
                }

                // 被选择特效
                if (i <= iSelectIndex)
                {
                    GUI.DrawTexture(rectFrame, CommonTexture2.SelectFrameSquare);
                }
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();
        
        // 滚动条
        GUI.DrawTexture(guiRes.rects[(int)EnumWareHouseGUI.Decoration], guiRes.images[(int)EnumWareHouseGUI.Decoration]);

        if (sliderControl.IsNeedDrawBar)
        {
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }

        if (sliderControl.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes.rects[(int)EnumWareHouseGUI.TopShadow], guiRes.images[(int)EnumWareHouseGUI.TopShadow]);
        }

        if (sliderControl.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes.rects[(int)EnumWareHouseGUI.EndShadow], guiRes.images[(int)EnumWareHouseGUI.EndShadow]);
        }

        // 整理背包按钮
        if (isInLimitTime)
        {
            // During the cooldown the button is drawn but its click result is ignored; the
            // countdown label appears only while time remains.
            GUI.Button(guiRes.rects[(int)EnumWareHouseGUI.Arrange], string.Empty, CommonStyle.buttonStyle);

            if (arrangeWareHouseTimeEvent != null && arrangeWareHouseTimeEvent.GetSurplusTime() > 0)
                MyGUI.Label(guiRes.rects[(int)EnumWareHouseGUI.Arrange], string.Format(S._("整理({0})"), arrangeWareHouseTimeEvent.GetSurplusTime()), CommonText.str24middleStyles[(int)EnumColor.Orange], 1, CommonText.outLineColors[1]);
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[(int)EnumWareHouseGUI.Arrange], S._("整理"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GUIEvent((int)EnumGUIEventType.EVENT_1_GUI_EVENT);
            }
        }        
    }

    public int CurrentClickButton()
    {
        return 0;
    }
    public void DrawHintBox(Rect targetposition, bool showme ,HintType type)
    { 
    
    }
    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        // 窗口处理是否有焦点
        if (gdata.isFocus == false || !Control.inputManager.GetState())
        {
            return;
        }

        // Plays only after the focus and input checks pass.
        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == (int)EnumGUIEventType.EVENT_1_GUI_EVENT)   // 整理背包
        {
            // 2012.9.19 对仓库整理的新的协议
            Control.packageManager.ArrangePackage(true, PackageManager.C_WARE_HOUSE);

            // Sends the arrange request, then starts a cooldown timer built with 10 and flagged
            // for the warehouse, and locks the button.
            arrangeWareHouseTimeEvent = new ArrangePackageTimeEvent(10, true);
            arrangeWareHouseTimeEvent.SetPackageType(PackageManager.C_WARE_HOUSE);

            Control.eventTimerManager.Add(arrangeWareHouseTimeEvent);
            SetIsInLimitTime(true);
        }
        else if (eventType == (int)EnumGUIEventType.EVENT_2_GUI_EVENT)  // 查看玩家道具信息
        {
            // iSelectIndex was set by the cell button just before this event was raised.
            Control.guiManager.OpenGUI(new PropsInfoGUI(PackageManager.WarehouseProps[iSelectIndex]));
        }
        else if (eventType == (int)EnumGUIEventType.GET_MORE)   // 购买更多背包格子
        {
            // Indices are zero-based, so clicking locked cell 23 requests 24.
            int iNum = iSelectIndex + 1;
            Control.packageManager.HandleExpandPackage(EnumManager.iEnumPackage[(int)EnumPackage.WareHouse], iNum);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;

        // The slider exists only after Open, so focus is forwarded only once it does.
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
    public void SetIsInLimitTime(bool isIn)
    {
         isInLimitTime = isIn;
    }

    /// <summary>
    /// Rounds the slot count up past the next row boundary, then caps it at WarehouseMaxSize.
    /// Example: 10 slots gives 10 % 4 = 2, adds 2, giving 12; 12 slots adds 4, giving 16.
    /// </summary>
    public void InitToShow()
    {
        int iCellCount = PackageManager.WarehouseProps.Length; // 可供查看的格子数目，以最大值为依据
        int iIncreaseNum = iPerRow - (iCellCount % iPerRow); // 一行需要除去的，补满一行后的长度
        iCellCount += iIncreaseNum;

        iTotalFrameCount = iCellCount < PackageManager.WarehouseMaxSize ? iCellCount : PackageManager.WarehouseMaxSize; // 做一个最大值限定

        int iGvF = 0;
        // 计算存在于页面上的行数
        if (iTotalFrameCount < 12) // 道具不超过12个时
        {
           // Row count is found by integer division, e.g. 16 cells gives 4 rows.
           iGvF =iTotalFrameCount / iPerRow;
        }
        else
        {
            iGvF = Mathf.CeilToInt(iTotalFrameCount / iPerRow);
        }

        // Rows times the row step, plus the first frame's offset inside the viewport, e.g. 4 rows
        // of 100 with a 10 offset gives 410.
        fTotalHeight = rectFrameSpace.height * iGvF + rectFirstFrame.y - guiRes.rects[(int)EnumWareHouseGUI.Slider].y;
    }
}
