/*
 * Draws a scrollable menu in which one first-level button at a time can be clicked open to show
 * its second-level buttons directly beneath it. The selected button of either level is redrawn
 * with its pressed background. Init builds default styles where none were given, creates a slider
 * in screen coordinates and starts with everything collapsed. Each frame, Action reads the scroll
 * offset from that slider and Draw lays the rows out with it. Clicks go through GUIEvent, which
 * updates the selection, reports it to the ITwoLevelBtnEvent callback and has CalculateHeight
 * recompute the scrollable height.
 */
using UnityEngine;
using System.Collections.Generic;

//双层级的按钮列表
public class DrawTwoLevelBtnList
{
#region 所需的配置数据
    private GuiData gdata;
    private IGUI mainGUI;
    /// <summary>
    /// Position relative to the parent GUI's origin; Init adds the parent's x and y to it to get
    /// the slider's screen rectangle.
    /// </summary>
    private Rect rectWindow;                             //展示区域
    /// <summary>
    /// Its x and y use the same coordinates as rectWindow, which is why MainWindow subtracts
    /// rectWindow's position; its height is also the height of every row at both levels.
    /// </summary>
    private Rect rectBtn;                              //单一按钮区域大小
    private ITwoLevelBtnEvent btnListEvent;                     //用来触发按钮点击后的回调接口
    /// <summary>
    /// Each entry's dicSecondLevelBtn may be null or empty, which means that button has no
    /// second-level rows.
    /// </summary>
    private List<TwoLevelBtn> listBtn;                                //按钮数据（一级按钮信息列表）
    private GUIStyle firstBtnStyle;                             //一级按钮GUIStyle
    private GUIStyle firstNameStyle;
    /// <summary>
    /// Set only when Init built the default style, so Free unloads only backgrounds loaded here and
    /// never those of a caller-supplied style.
    /// </summary>
    private bool isNeedFreeFirstBtn;                            //是否释放GUIStyle
    private GUIStyle secondBtnStyle;                            //二级按钮GUIStyle
    private GUIStyle secondNameStyle;
    private bool isNeedFreeSecondBtn;                           //是否释放GUIStyle
    private Texture2D texOpen;                              //打开图
    private Texture2D texClose;                             //关闭图
    private SliderControl sliderControl;
    /// <summary>
    /// When false, opening a first-level button reports ClickFirstLevelBtn instead of selecting and
    /// reporting its first child.
    /// </summary>
    private bool isAutoRunSonBtnEvent = true;               //是否在一级菜单点击后自动选择第一个二级菜单并运行二级菜单事件（默认为ture）              
#endregion

#region 生成的数据
    /// <summary>
    /// -1 means no first-level button is expanded.
    /// </summary>
    private int iCurSelectFirstBtnID = -1;                      //当前选择的一级按钮
    /// <summary>
    /// Written as soon as a button is pressed, before GUIEvent checks focus and input state, so it
    /// can hold an id that was never applied.
    /// </summary>
    private int iWantoSelectFirstBtnID = -1;                    //即将要选择的一级按钮
    private int iCurSelectSecondBtnID = -1;                     //当前选择的二级按钮
    private int iWantoSelectSecondBtnID = -1;                   //即将选择的二级按钮
    /// <summary>
    /// First key met while enumerating the clicked button's dictionary, or -1 when it has none; it
    /// becomes the selected child on expansion.
    /// </summary>
    private int iSecondBtnFirstID = -1;               //第一个子按钮的id
    /// <summary>
    /// Added to the y of the inner group in MainWindow, so the rows move as the list scrolls.
    /// </summary>
    private float fSliderY;                                     //当前滚动条的y值
    /// <summary>
    /// One row per first-level button plus one per child of the expanded button; also the slider's
    /// scroll range.
    /// </summary>
    private float fTotalHeight;                                 //总体高度
#endregion

    //构造函数
    public DrawTwoLevelBtnList(IGUI mainGUI, Rect rectWindow, Rect rectBtn, ITwoLevelBtnEvent btnListEvent, List<TwoLevelBtn> listBtn, GUIStyle firstBtnStyle=null, GUIStyle secondBtnStyle=null,bool isAutoRunSonBtnEvent=true)
    {
        this.mainGUI = mainGUI;
        this.rectWindow = rectWindow;
        this.rectBtn = rectBtn;
        this.btnListEvent = btnListEvent;
        this.listBtn = listBtn;
        this.isAutoRunSonBtnEvent = isAutoRunSonBtnEvent;
        // Styles are stored before Init runs so that Init only builds defaults for the ones still
        // null.
        if (firstBtnStyle!=null) this.firstBtnStyle = firstBtnStyle;
        if (secondBtnStyle!=null) this.secondBtnStyle = secondBtnStyle;
        Init();
    }

    #region//初始化和释放
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = true;
        if (firstBtnStyle==null)
        {
            isNeedFreeFirstBtn = true;
            firstBtnStyle = new GUIStyle();
            firstBtnStyle.normal.textColor = CommonText.textColors[0];
            firstBtnStyle.normal.background = Resource.LoadUI("ui_anniu62_up", typeof(Texture2D)) as Texture2D;
            firstBtnStyle.active.textColor = CommonText.textColors[12];
            firstBtnStyle.active.background = Resource.LoadUI("ui_anniu62_down", typeof(Texture2D)) as Texture2D;
            firstBtnStyle.alignment = TextAnchor.MiddleCenter;
            firstBtnStyle.font = CommonFont.commonFont;
            firstBtnStyle.fontSize = CommonFont.Size22;
        }
        // Copies the button's font settings but uses its pressed text colour, so the name drawn
        // over a selected button matches the pressed look.
        firstNameStyle = new GUIStyle();
        firstNameStyle.font = firstBtnStyle.font;
        firstNameStyle.fontSize = firstBtnStyle.fontSize;
        firstNameStyle.alignment = firstBtnStyle.alignment;
        firstNameStyle.wordWrap = firstBtnStyle.wordWrap;
        firstNameStyle.normal.textColor = firstBtnStyle.active.textColor;
        
        if (secondBtnStyle==null)
        {
            isNeedFreeSecondBtn = true;
            secondBtnStyle = new GUIStyle();
            secondBtnStyle.normal.textColor = CommonText.textColors[0];
            secondBtnStyle.normal.background = Resource.LoadUI("ui_anniu63_up", typeof(Texture2D)) as Texture2D;
            secondBtnStyle.active.textColor = CommonText.textColors[12];
            secondBtnStyle.active.background = Resource.LoadUI("ui_anniu63_down", typeof(Texture2D)) as Texture2D;
            secondBtnStyle.alignment = TextAnchor.MiddleCenter;
            secondBtnStyle.font = CommonFont.commonFont;
            secondBtnStyle.fontSize = CommonFont.Size18;
        }
        secondNameStyle = new GUIStyle();
        secondNameStyle.font = secondBtnStyle.font;
        secondNameStyle.fontSize = secondBtnStyle.fontSize;
        secondNameStyle.alignment = secondBtnStyle.alignment;
        secondNameStyle.wordWrap = secondBtnStyle.wordWrap;
        secondNameStyle.normal.textColor = secondBtnStyle.active.textColor;
        
        texOpen = Resource.LoadUI("ui_zhankai2", typeof(Texture2D)) as Texture2D;
        texClose = Resource.LoadUI("ui_zhankai2_sho", typeof(Texture2D)) as Texture2D;
        // The slider is only created if the parent GUI and its data exist at this point; without
        // it the offset stays at zero and every button press counts as a click.
        if (mainGUI != null && mainGUI.GetGUIData() != null)
        {
            // Example: parent at (100, 50) and rectWindow at (20, 30, 300, 400) give a slider area
            // of (120, 80, 300, 400) on screen.
            Rect rectReal = new Rect(mainGUI.GetGUIData().x + rectWindow.x, mainGUI.GetGUIData().y + rectWindow.y, rectWindow.width, rectWindow.height);
            sliderControl = new SliderControl(rectReal, Control.inputManager, mainGUI.GetGUIData());
        }
        // Starts collapsed: height is one row per first-level button and both selections are reset
        // to -1.
        CalculateHeight(-1);
    }

    public void Free()
    {
        gdata = null;
        if (isNeedFreeFirstBtn && firstBtnStyle!=null)
        {
            Resources.UnloadAsset(firstBtnStyle.normal.background);
            Resources.UnloadAsset(firstBtnStyle.active.background);
            firstBtnStyle = null;
        }
        if (isNeedFreeSecondBtn && secondBtnStyle != null)
        {
            Resources.UnloadAsset(secondBtnStyle.normal.background);
            Resources.UnloadAsset(secondBtnStyle.active.background);
            secondBtnStyle = null;
        }
        // The arrow textures are loaded whatever styles were passed in, so they are unloaded here
        // in every case.
        Resources.UnloadAsset(texOpen);
        Resources.UnloadAsset(texClose);
        sliderControl = null;
    }
#endregion

#region//action和draw
    public void Action()
    {
        // Scrolling only follows input while the parent window has focus.
        if (mainGUI == null || mainGUI.GetGUIData() == null) return;
        if (!mainGUI.GetGUIData().isFocus) return;

        if (sliderControl != null) fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
    }

    public void Draw()
    {
        if (mainGUI != null && mainGUI.GetGUIData() != null)
        {
            GUI.BeginGroup(rectWindow);
            MainWindow();
            GUI.EndGroup();
        }
    }

    private void MainWindow()
    {
        // A null or empty list draws nothing, not even the groups.
        if (listBtn == null || listBtn.Count<=0) return;
        GUI.BeginGroup(new Rect(0, 0, rectWindow.width, rectWindow.height));
        GUI.BeginGroup(new Rect(0, fSliderY, rectWindow.width, fTotalHeight));
        // Row coordinates start at minus the window's position, which turns rectBtn's
        // parent-relative x and y into positions inside the group.
        float sliderX = -rectWindow.x, sliderY = -rectWindow.y;

        for (int i = 0; i < listBtn.Count; i++)
        {
            // Each first-level row after the first moves down one button height, and an expanded
            // button's children add their rows before the next one. Example: height 50, three
            // buttons, the second expanded with two children gives rows at 0, 50, 100, 150 and 200
            // below the start.
            if (i != 0) sliderY += rectBtn.height;
            Rect firstBtnRect = new Rect(rectBtn.x + sliderX, rectBtn.y + sliderY, rectBtn.width, rectBtn.height);
            // When a slider exists, a click counts only when it reports IsClick, so a drag used for
            // scrolling does not trigger a button.
            if(MyGUI.Button(firstBtnRect, listBtn[i].strFirstLevelName, firstBtnStyle, new Color()) && (sliderControl == null || sliderControl.IsClick))
            {
                iWantoSelectFirstBtnID = listBtn[i].iFirstLevelID;
                // Reset before the scan because the scan keeps only the first key it finds.
                iSecondBtnFirstID = -1;
                if (listBtn[i].dicSecondLevelBtn != null)
                    foreach (KeyValuePair<int, string> sondata in listBtn[i].dicSecondLevelBtn)
                    {
                        // Later keys leave the value unchanged, so the first key the enumeration
                        // yields wins.
                        if (iSecondBtnFirstID == -1) iSecondBtnFirstID = sondata.Key;
                    }
                    
                GUIEvent(1);
            }
            // The selected first-level button gets its pressed background drawn over it, with its
            // name in firstNameStyle.
            if (iCurSelectFirstBtnID == listBtn[i].iFirstLevelID)
            {
                GUI.DrawTexture(firstBtnRect, firstBtnStyle.active.background);
                MyGUI.Label(firstBtnRect, listBtn[i].strFirstLevelName, firstNameStyle, 1.0f);
            }
            // Square arrow half the button height, centred vertically and 5 scaled units from the
            // right edge; with height 40 it is 20 by 20, placed 10 below the button's top.
            Rect sideRect = new Rect(rectBtn.x + sliderX + rectBtn.width - rectBtn.height / 2 - 5 * Utils.scaleX, rectBtn.y + sliderY + rectBtn.height/4, rectBtn.height/2, rectBtn.height/2);
            if (iCurSelectFirstBtnID == listBtn[i].iFirstLevelID)
            {
                GUI.DrawTexture(sideRect, texOpen);
            }
            else
            {
                GUI.DrawTexture(sideRect, texClose);
            }
            // Only the expanded button's children are drawn, which keeps the layout in step with
            // the height from CalculateHeight.
            if (iCurSelectFirstBtnID == listBtn[i].iFirstLevelID && listBtn[i].dicSecondLevelBtn!=null)
            {
                foreach (KeyValuePair<int, string> sondata in listBtn[i].dicSecondLevelBtn)
                {
                    sliderY += rectBtn.height;
                    Rect secondBtnRect = new Rect(rectBtn.x + sliderX, rectBtn.y + sliderY, rectBtn.width, rectBtn.height);
                    if(MyGUI.Button(secondBtnRect, sondata.Value, secondBtnStyle, new Color())&&(sliderControl == null || sliderControl.IsClick))
                    {
                        iWantoSelectSecondBtnID = sondata.Key;
                        GUIEvent(2);
                    }
                    if (iCurSelectSecondBtnID == sondata.Key)
                    {
                        GUI.DrawTexture(secondBtnRect, secondBtnStyle.active.background);
                        MyGUI.Label(secondBtnRect, sondata.Value, secondNameStyle, 1.0f);
                    }
                }
            }
        }


        GUI.EndGroup();
        GUI.EndGroup();
    }
#endregion

#region//点击事件
    private void GUIEvent(int eventType)
    {
        if (mainGUI == null || mainGUI.GetGUIData() == null) return;
        // A rejected click changes no selection or height and fires no callback.
        if (!mainGUI.GetGUIData().isFocus || !Control.inputManager.GetState()) return;
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        if (eventType == 1)     //点击的一级按钮
        {
            // Clicking the open button again collapses it and clears the second-level selection;
            // CalculateHeight(-1) below then shrinks the height back.
            if (iCurSelectFirstBtnID == iWantoSelectFirstBtnID)         //如果点击的一级按钮已经展开了
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                iCurSelectFirstBtnID = -1;
                iCurSelectSecondBtnID = -1;
            }
            else{
                Control.audioManager.PlaySound("yx_ui_xlckzhankai");
                // With auto-run, the first child is selected and reported; a button with no
                // children is reported as a first-level click instead.
                if (isAutoRunSonBtnEvent)
                {
                    iCurSelectFirstBtnID = iWantoSelectFirstBtnID;
                    iCurSelectSecondBtnID = iSecondBtnFirstID;
                    iWantoSelectSecondBtnID = iSecondBtnFirstID;
                    if(iCurSelectSecondBtnID != -1)
                    {
                        btnListEvent.ClickSecondLevelBtn(iCurSelectFirstBtnID, iCurSelectSecondBtnID);
                    }
                    else
                    {
                        btnListEvent.ClickFirstLevelBtn(iCurSelectFirstBtnID);
                    }
                }
                else
                {
                    iCurSelectFirstBtnID = iWantoSelectFirstBtnID;
                    iCurSelectSecondBtnID = -1;
                    iWantoSelectSecondBtnID = -1;
                    btnListEvent.ClickFirstLevelBtn(iCurSelectFirstBtnID);
                }
            }
            // After a collapse, -1 resets the height to one row per button. Otherwise
            // CalculateHeight adds the new button's child rows and sets the second-level selection
            // to iSecondBtnFirstID.
            CalculateHeight(iCurSelectFirstBtnID);
        }
        else if (eventType == 2)        //点击的二级按钮
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            // The report pairs the current first-level id with the clicked child's key.
            iCurSelectSecondBtnID = iWantoSelectSecondBtnID;
            btnListEvent.ClickSecondLevelBtn(iCurSelectFirstBtnID, iCurSelectSecondBtnID);
        }
    }
#endregion

    //计算展示区域的总长度
    private void CalculateHeight(int iExpandId)
    {
        // A null or empty list leaves the height and both selections untouched.
        if (listBtn == null || listBtn.Count<=0) return;
        if (iExpandId == -1)
        {
            fTotalHeight = listBtn.Count * rectBtn.height;
            iCurSelectFirstBtnID = -1;
            iCurSelectSecondBtnID = -1;
        }
        else
        {
            iCurSelectFirstBtnID = iExpandId;
            iCurSelectSecondBtnID = iSecondBtnFirstID;
            // If no entry has this id, the height stays at one row per first-level button.
            fTotalHeight = listBtn.Count *rectBtn.height;
            for (int i = 0; i < listBtn.Count; i++)
            {
                if (listBtn[i].iFirstLevelID == iExpandId)
                {
                    if (listBtn[i].dicSecondLevelBtn == null || listBtn[i].dicSecondLevelBtn.Count <= 0)
                        break;
                    fTotalHeight += listBtn[i].dicSecondLevelBtn.Count * rectBtn.height;
                    break;
                }
            }


        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus is only forwarded to the slider; without one this does nothing.
        if (sliderControl != null) sliderControl.SetFoucs(ok);
    }
}
