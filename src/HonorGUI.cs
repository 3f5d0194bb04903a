/*
 * Shows the honor window. A tab row holds "all honors" plus one tab per HonorManager group, above
 * a scrolling list of that tab's honors and a scrolling detail pane. The detail pane shows the
 * selected honor's attributes, effects, adron text, source, remaining time and an activate or
 * remove button. Open calls HonorManager.Init, and Draw reads HonorManager's lists and activated
 * honor every frame. The two Slide controls have hit areas in screen coordinates; Action updates
 * them and closes the window on a click outside it. SetSelect lets other code pick an honor and
 * scroll the list to it.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections.Generic;
using System;



public class HonorGUI : IGUI
{
    private GuiData guiData;
    private GUIResource guiRes;
    /// <summary>
    /// Holds a reference to HonorManager.honors or one of its group_honors lists, not a copy, so
    /// tab highlighting compares references and sorting reorders the shared list.
    /// </summary>
    private List<Honor> selected_list;
    /// <summary>
    /// Honor shown in the detail pane; when null, WindwoFunc picks a default at the end of the
    /// frame.
    /// </summary>
    private Honor selected_honor;

    private Slide honors_slide;           // 称号
    private Slide selected_attris_slide;


    public static List<HonorSlot> honor_slots = new List<HonorSlot>();

    #region 初始化
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        guiRes = new GUIResource("HonorGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_HonorGUI;
        //初始化floatr对象
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = (int)guiRes.width;
        guiData.height = (int)guiRes.height;
        // Slide hit areas are offset by the window position because drawing happens inside the
        // window group while input is in screen space; MaxLength is set later, during drawing.
        honors_slide = new Slide(OffsetRect(guiRes.rects[23], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);
        selected_attris_slide = new Slide(OffsetRect(guiRes.rects[34], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);
    }
    #endregion

    #region 辅助方法

    // 按钮事件
    public void GUIEvent(int eventType)
    {

        // The event type is recorded before the focus and input check, so it is set even for
        // ignored clicks.
        Control.guiManager.currentGUIEventType = eventType;
        if (!guiData.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        switch (eventType)
        {
            case 0: //关闭
                Control.guiManager.CloseGUI(this);
                break;
            case 1: //称号显示
                // Swaps this window for the honor display window.
                Control.guiManager.CloseGUI(this);
                Control.guiManager.OpenGUI(new HonorShowGUI());
                break;
            default:
                break;

        }
    }

    // 判断是否显示本窗口
    public void Open()
    {
        guiData.isShow = true;
        HonorManager.Init(true, null);
    }

    public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
        // Close frees the window resource and then calls Free on every honor in
        // HonorManager.honors.
        for (int i = 0; i < HonorManager.honors.Count; i++)
        {
            HonorManager.honors[i].Free();
        }
    }

    #endregion

    #region 主程序
    public void Action()
    {
        if (guiData != null && guiData.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Vector2 mousePosition = Control.inputManager.ScaledScreenMousePosition;
                // A click outside the window rect closes it and skips the slide updates for that
                // frame.
                if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(mousePosition))
                {
                    GUIEvent(0);
                    return;
                }
            }
            honors_slide.Update();
            selected_attris_slide.Update();
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // Inside this group every guiRes rect is relative to the window.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindwoFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    private void WindwoFunc(int id)
    {
        GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
        MyGUI.Label(guiRes.rects[13], S._("称号激活"), CommonText.str22middleStyles[19]);
        if (GUI.Button(guiRes.rects[40], S._("称号显示"), CommonStyle.buttonStyle3))
        {
            this.GUIEvent(1);
        }
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);

        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
        MyGUI.Label(guiRes.rects[65], S._("称号激活"), CommonText.str30middleStyles[0]);


        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 20);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[12], guiRes.images[15], 20);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[28], guiRes.images[15], 20);

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[11], guiRes.images[15], 15);
        if (HonorManager.activated_honor != null)
        {
            if (HonorManager.activated_honor.icon != null)
                Graphics.DrawHighLightTexture(guiRes.rects[14], HonorManager.activated_honor.icon);
            else
                MyGUI.Label(guiRes.rects[14], HonorManager.activated_honor.name, CommonText.str22middleStyles[0]);

            // Clicking the activated honor's slot selects it for the detail pane.
            if (GUI.Button(guiRes.rects[14], string.Empty, GUIStyle.none))
            {
                // 选中的事激活的称号
                selected_honor = HonorManager.activated_honor;
            }
        }
        else
        {
            MyGUI.Label(guiRes.rects[14], S._("未激活"), CommonText.str24middleStyles[9]);
        }

        // 称号筛选
        float x = 0;
        float y = 0;

        // Reference comparison decides which tab is highlighted and has no button.
        if (selected_list == HonorManager.honors)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[2], x, y), guiRes.images[2]);
            MyGUI.Label(OffsetRect(guiRes.rects[16], x, y), S._("全部称号"), CommonText.str22middleStyles[0], 1.0f, CommonText.outLineColors[1]);
        }
        else
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[16], x, y), guiRes.images[16]);
            if (GUI.Button(OffsetRect(guiRes.rects[2], x, y), string.Empty, GUIStyle.none))
            {
                selected_list = HonorManager.honors;
                // Sorting puts unlocked honors first (false before true), then orders by id.
                selected_list.Sort(SortTestObj2Compare);
            }
            MyGUI.Label(OffsetRect(guiRes.rects[16], x, y), S._("全部称号"), CommonText.str22middleStyles[18], 1.0f, CommonText.outLineColors[1]);
        }

        x += guiRes.rects[33].width;
        for (int i = 0; i < HonorManager.groups.Count; i++)
        {
            if (selected_list == HonorManager.group_honors[HonorManager.groups[i].id])
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[2], x, y), guiRes.images[2]);
                MyGUI.Label(OffsetRect(guiRes.rects[16], x, y), HonorManager.groups[i].name, CommonText.str22middleStyles[0], 1.0f, CommonText.outLineColors[1]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[16], x, y), guiRes.images[16]);
                if (GUI.Button(OffsetRect(guiRes.rects[2], x, y), string.Empty, GUIStyle.none))
                {
                    selected_list = HonorManager.group_honors[HonorManager.groups[i].id];
                    selected_list.Sort(SortTestObj2Compare);
                }
                MyGUI.Label(OffsetRect(guiRes.rects[16], x, y), HonorManager.groups[i].name, CommonText.str22middleStyles[18], 1.0f, CommonText.outLineColors[1]);
            }

            x += guiRes.rects[33].width;
        }

        // On the first draw no list is chosen yet, so the list body appears from the next frame.
        if (selected_list == null)
        {
            selected_list = HonorManager.honors;
            selected_list.Sort(SortTestObj2Compare);
        }
        else
        {
            // Row rects are in window coordinates; subtracting the rects[23] origin makes them
            // group-local, and the slide's position shifts them vertically.
            x = -guiRes.rects[23].x;
            y = honors_slide.CurrSlidePos - guiRes.rects[23].y;
            GUI.BeginGroup(guiRes.rects[23]);
            for (int i = 0; i < selected_list.Count; i++)
            {
                if (GUI.Button(OffsetRect(guiRes.rects[17], x, y), string.Empty, GUIStyle.none))
                {
                    // The selection only changes when honors_slide reports IsClick, so a button
                    // press alone is not enough.
                    if (honors_slide.IsClick)
                    {
                        selected_honor = selected_list[i];
                    }
                }
                GUI.DrawTexture(OffsetRect(guiRes.rects[17], x, y), guiRes.images[17]);


                // An honor is greyed when locked, or when it is timed (left_time not -1) and
                // ValidTime is negative.
                if (selected_list[i].locked || selected_list[i].left_time != -1 && selected_list[i].ValidTime < 0)
                {
                    if (selected_list[i].icon)
                        Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[9], x, y), selected_list[i].icon);
                    else
                    {
                        // Strips rich-text tags so the grey text colour applies, e.g.
                        // "<color=red>X</color>" becomes "X".
                        string tempStr = Regex.Replace(selected_list[i].name, "<[^>]+>", string.Empty);
                        MyGUI.Label(OffsetRect(guiRes.rects[68], x, y), tempStr, CommonText.str18middleStyles[9], 1.0f, CommonText.textColors[10]);
                    }
                }
                else
                {
                    if (selected_list[i].icon)
                        GUI.DrawTexture(OffsetRect(guiRes.rects[9], x, y), selected_list[i].icon);
                    else
                        MyGUI.Label(OffsetRect(guiRes.rects[68], x, y), selected_list[i].name, CommonText.str18middleStyles[0]);
                }

                if (selected_honor != null && selected_honor.id == selected_list[i].id)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[29], x, y), guiRes.images[29]);
                }

                // Rows step by rects[35].height, and the same height sets the scroll length, e.g.
                // 12 rows of 40 px give MaxLength 480.
                y += guiRes.rects[35].height;
            }
            honors_slide.MaxLength = guiRes.rects[35].height * selected_list.Count;
            GUI.EndGroup();
        }

        if (selected_honor != null)
        {
            x = 0;
            y = 0;
            MyGUI.Label(OffsetRect(guiRes.rects[42], x, y), selected_honor.name, CommonText.str26middleStyles[0]);
            x = -guiRes.rects[34].x;
            // The detail pane uses the same conversion to local coordinates, shifted by its own
            // slide.
            y += selected_attris_slide.CurrSlidePos - guiRes.rects[34].y;
            GUI.BeginGroup(guiRes.rects[34]);
            // Sums attribute rows, a 20 px gap, effect heights measured at the width of rects[41],
            // another 20 px gap and the adron height; the total becomes the pane's scroll length.
            float total_height = 0;
            for (int i = 0; i < selected_honor.attris.Count; i++)
            {
                string label = EnumManager.GetAttrString((EnumManager.EnumAttrType)selected_honor.attris[i].type, selected_honor.attris[i].value, true);
                GUI.Label(OffsetRect(guiRes.rects[21], x, y), label, CommonText.str20leftStyles[4]);
                total_height += guiRes.rects[21].height;
                y += guiRes.rects[21].height;
            }
            total_height += 20;
            y += 20;

            for (int i = 0; i < selected_honor.effects.Count; i++)
            {
                float height_effect = CommonText.str22upperleftStyles[10].CalcHeight(new GUIContent(selected_honor.effects[i]), guiRes.rects[41].width);
                GUI.Label(new Rect(guiRes.rects[41].x + x, guiRes.rects[41].y + y, guiRes.rects[41].width, height_effect), selected_honor.effects[i], CommonText.str22upperleftStyles[10]);
                total_height += height_effect;
                y += height_effect;
            }
            total_height += 20;
            y += 20;

            float height = CommonText.str22upperleftStyles[9].CalcHeight(new GUIContent(selected_honor.adron), guiRes.rects[30].width);
            total_height += height;
            GUI.Label(OffsetRect(guiRes.rects[30], x, y), selected_honor.adron, CommonText.str22upperleftStyles[9]);
            // 更新滑动条坐标
            selected_attris_slide.MaxLength = total_height;
            GUI.EndGroup();

            GUI.Label(guiRes.rects[77], S._("获得途径:"), CommonText.str22leftStyles[10]);
            GUI.Label(guiRes.rects[4], selected_honor.desc, CommonText.str20upperleftStyles[9]);
            GUI.Label(guiRes.rects[25], S._("时  效:"), CommonText.str22leftStyles[10]);
            // left_time -1 means permanent; otherwise a positive ValidTime is shown formatted, and
            // zero or below shows as expired.
            if (selected_honor.left_time == -1)
            {
                GUI.Label(guiRes.rects[27], S._("永久"), CommonText.str20leftStyles[2]);
            }
            else if (selected_honor.ValidTime > 0)
            {
                GUI.Label(guiRes.rects[27], Utils.TimeFormateToSMHDSimple((int)(selected_honor.ValidTime)), CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[27], S._("已过期"), CommonText.str20leftStyles[7]);
            }
            if (selected_honor.locked)
            {
                GUI.Label(guiRes.rects[7], S._("尚未获取"), CommonText.str20leftStyles[7]);
            }

            // Shows remove when the selection is the active honor (ActiveHonor with 0), a greyed
            // activate when it is locked, and otherwise activate (ActiveHonor with 1).
            if (HonorManager.activated_honor != null && selected_honor.id == HonorManager.activated_honor.id)
            {
                if (MyGUI.Button(guiRes.rects[8], S._("卸下"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    // 卸下激活的称号
                    HonorManager.ActiveHonor(true, selected_honor.id, 0, null);
                }
            }
            else if (selected_honor.locked)
            {
                Graphics.DrawGrayTexture(guiRes.rects[8], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[8], S._("激活"), CommonText.str24middleStyles[10]);
            }
            else
            {
                if (MyGUI.Button(guiRes.rects[8], S._("激活"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    // 激活该称号
                    HonorManager.ActiveHonor(true, selected_honor.id, 1, null);
                }
            }

        }
        else if (HonorManager.activated_honor != null)
        {
            // With nothing selected, the pane defaults to the activated honor, else to the first
            // honor in the list.
            selected_honor = HonorManager.activated_honor;
        }
        else if (selected_list.Count > 0)
        {
            selected_honor = selected_list[0];
        }
    }

    /// <summary>
    /// Orders unlocked before locked, then by ascending id.
    /// </summary>
    private static int SortTestObj2Compare(Honor m1, Honor m2)
    {
        int result = m1.locked.CompareTo(m2.locked);
        if (result == 0)
        {
            return m1.id.CompareTo(m2.id);
        }
        else
        {
            return result;
        }
    }
    /// <summary>
    /// Rect is a struct passed by value, so changing src leaves the caller's rect untouched.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public int CurrentClickButton()
    {
        return -1;

    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    /**
	 * 处理窗口状态
	 */
    public GuiData GetGUIData()
    {
        return guiData;
    }

    /**
	 * 设置窗口焦点
	 */
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        // The slides only scroll while the window has focus.
        honors_slide.Enable = ok;
        selected_attris_slide.Enable = ok;
    }

    #endregion

    public void SetSelect(Honor honor)
    {
        selected_honor = honor;

        // Looks the honor up by reference in the full list; if it is not found, only the selection
        // changes.
        int targetIndex = HonorManager.honors.FindIndex(item => { return item == honor; });

        if (targetIndex != -1)
        {
            // Scrolls by index times the height of rects[9], e.g. index 3 with height 60 slides to
            // -180.
            honors_slide.SlideTo(-targetIndex * guiRes.rects[9].height);
        }
    }
}
