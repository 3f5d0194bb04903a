/*
 * Shows a scrolling list of pending guild join applications from GuildManager.GuildApplys. The
 * user picks one to agree to, refuse or view, or can ignore them all. Init builds guiRes, guiData
 * and the Slide, and must run before SetGUIResourceList, Open, Action, Draw or SetFoucs, which all
 * read those fields. Open asks GuildManager for the list and shows the window. WindowFunc re-reads
 * the list on every draw, so the rows always match what GuildManager holds at that moment. Action
 * scrolls the list and closes the window on a click outside it, and Close clears the applications
 * tip flag and refreshes the red dot.
 */
using System;
using UnityEngine;

// 会长管理员,同意申请GUI
public class GuildApplysGUI : IGUI
{
    GuiData guiData;
    GUIResource guiRes;
    Slide slide;

    /// <summary>
    /// Application chosen by the row toggles. The agree, refuse and view buttons act on its id and
    /// stay grayed while it is null. Close and Open do not clear it, so it survives reopening the
    /// window.
    /// </summary>
    GuildMember selected_apply;

    public GuildApplysGUI()
    {

    }

    /// <summary>
    /// Registers guiRes with the GUI manager. guiRes is only created in Init, so this must come
    /// after Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect is untouched. E.g. (10,20) shifted
    /// by (5,-3) gives (15,17).
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public void Init()
    {
        guiRes = new GUIResource("GuildApplysGUI", true, -1, -1);
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_GuildApplysGUI;
        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        // The Slide gets rects[10] moved by the window origin, so its area is in the same screen
        // coordinates as the window rect tested in Action. WindowFunc draws rects[10]
        // window-relative inside the group instead.
        slide = new Slide(OffsetRect(guiRes.rects[10], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000f);
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_chuangkou2");

        // Requests the applications before showing. Rows appear once GuildManager.GuildApplys
        // holds them, because WindowFunc reads that list on every draw.
        GuildManager.GetGuildApplys(true);
        guiData.isShow = true;
    }

    public void Close()
    {
        // isShow is cleared before guiRes is freed, so Draw stops calling WindowFunc, which reads
        // guiRes rects and images.
        guiData.isShow = false;
        guiRes.Free();

        // The flag is cleared before the red dot refresh runs, so the refresh sees the new value.
        GuildManager.isApplysNeedTips = false;
        GuildManager.RefreshRedDotOnFightGUI();
    }

    public void Action()
    {
        // Input is handled only while the window is shown and focused. The slide updates before
        // the outside-click test, so it still scrolls on the frame the window closes.
        if (guiData.isShow && guiData.isFocus)
        {
            slide.Update();

            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // A left click outside the window bounds closes it. isTouchGUIButton is set first,
                // and the return ends Action for this frame.
                if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    SceneManager.isTouchGUIButton = true;
                    Control.guiManager.CloseGUI(this);
                    return;
                }
            }
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // The group puts the origin at the window corner, so every guiRes rect used in
            // WindowFunc is window-relative.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    void WindowFunc(int id)
    {
        // 底板
        GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);
        GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);

        // 申请列表
        MyGUI.Label(guiRes.rects[103], S._("申请列表"), CommonText.str30middleStyles[0]);

        // 玩家名字
        GUI.Label(guiRes.rects[19], S._("申请人"), CommonText.str22middleStyles[0]);

        // 等级
        GUI.Label(guiRes.rects[20], S._("等级"), CommonText.str22middleStyles[0]);

        // 战力
        GUI.Label(guiRes.rects[21], S._("战力"), CommonText.str22middleStyles[0]);

        // 阵营排名
        GUI.Label(guiRes.rects[14], S._("阵营排名"), CommonText.str22middleStyles[0]);

        // 时间
        GUI.Label(guiRes.rects[23], S._("申请时间"), CommonText.str22middleStyles[0]);

        // With no applications, the list area shows a message instead of rows and no slide bar is
        // drawn.
        if (GuildManager.GuildApplys.Count > 0)
        {
            // 申请列表
            GUI.BeginGroup(guiRes.rects[10]);

            // Inside the rects[10] group, coordinates start at the list area's corner. Subtracting
            // its position maps window-relative row rects into the group, and CurrSlidePos shifts
            // them for scrolling. E.g. rects[10].y 100, a row rect at y 110 and CurrSlidePos 0
            // draw that row 10 units below the group top.
            float temp_x = -guiRes.rects[10].x;
            float temp_y = slide.CurrSlidePos - guiRes.rects[10].y;

            for (int i = 0; i < GuildManager.GuildApplys.Count; i++)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], temp_x, temp_y), guiRes.images[8]);

                GUI.DrawTexture(OffsetRect(guiRes.rects[17], temp_x, temp_y), guiRes.images[17]);
                // The profession value is used directly as the ProfessorIcon index.
                GUI.DrawTexture(OffsetRect(guiRes.rects[29], temp_x, temp_y), CommonIcon.ProfessorIcon[(int)GuildManager.GuildApplys[i].profession]);

                // Style 9 is for offline applicants and switches to 10 below when is_online is
                // true. All five text cells of the row use it.
                int text_style_index = 9;
                // The VIP badge is drawn only for vip_lv above 0, with vip_lv used as the icon
                // index.
                if (GuildManager.GuildApplys[i].vip_lv > 0)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[2], temp_x, temp_y), CommonTexture2.VipIcon[GuildManager.GuildApplys[i].vip_lv]);
                }

                if (GuildManager.GuildApplys[i].is_online)
                {
                    text_style_index = 10;
                }

                // 角色名
                GUI.Label(OffsetRect(guiRes.rects[3], temp_x, temp_y), GuildManager.GuildApplys[i].name, CommonText.str20middleStyles[text_style_index]);

                // 等级
                GUI.Label(OffsetRect(guiRes.rects[4], temp_x, temp_y), GuildManager.GuildApplys[i].level.ToString(), CommonText.str20middleStyles[text_style_index]);

                // 战力
                GUI.Label(OffsetRect(guiRes.rects[5], temp_x, temp_y), GuildManager.GuildApplys[i].force_value.ToString(), CommonText.str20middleStyles[text_style_index]);

                // 阵营排名
                GUI.Label(OffsetRect(guiRes.rects[15], temp_x, temp_y), GuildManager.GuildApplys[i].rank > 0 ? GuildManager.GuildApplys[i].rank.ToString() : S._("未上榜"), CommonText.str20middleStyles[text_style_index]);

                // 申请时间
                GUI.Label(OffsetRect(guiRes.rects[18], temp_x, temp_y), GuildManager.GuildApplys[i].apply_time, CommonText.str20middleStyles[text_style_index]);

                // GUI.Toggle returns true while the row is the selected one or when it is clicked,
                // so clicking a row selects it. Clicking the selected row again returns false and
                // leaves the selection as it is, so a row cannot be deselected.
                if (GUI.Toggle(OffsetRect(guiRes.rects[9], temp_x, temp_y), selected_apply == GuildManager.GuildApplys[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    selected_apply = GuildManager.GuildApplys[i];
                }

                // Each row advances by rects[9].height, the same step used for MaxLength.
                temp_y += guiRes.rects[9].height;
            }

            // Scrollable length is rows times row height. E.g. 6 applications with height 50 give
            // 300.
            slide.MaxLength = guiRes.rects[9].height * GuildManager.GuildApplys.Count;
            slide.DrawSlideBar(guiRes.rects[10], 10f, null);
            GUI.EndGroup();

            Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[13], 10);
        }
        else
        {
            GUI.Label(guiRes.rects[10], S._("当前没有玩家申请加入!"), CommonText.str24middleStyles[10]);
        }

        // 忽略所有
        if (MyGUI.Button(guiRes.rects[22], S._("忽略所有"), CommonStyle.buttonStyle21))
        {
            // Ignoring all needs no selection, so -1 is passed in place of an applicant id.
            GuildManager.ManageGuild(true, GuildManageType.IgnoreApplys, string.Empty, -1, null);
        }

        // The action buttons are active only with a selection. Otherwise each is drawn as a gray
        // texture with a label, which takes no clicks.
        if (selected_apply != null)
        {
            // 同意
            if (MyGUI.Button(guiRes.rects[25], S._("同意"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GuildManager.ManageGuild(true, GuildManageType.AgreeApply, string.Empty, selected_apply.id, null);
            }

            // 拒绝
            if (MyGUI.Button(guiRes.rects[26], S._("拒绝"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GuildManager.ManageGuild(true, GuildManageType.RefuseApply, string.Empty, selected_apply.id, null);
            }

            // 查看
            if (MyGUI.Button(guiRes.rects[27], S._("查看"), CommonStyle.buttonStyle))
            {
                // Requests the selected applicant's player data by the same id used for agree and
                // refuse.
                Control.playerManager.RequestOtherPlayerData(true, selected_apply.id);
            }
        }
        else
        {
            // 同意
            Graphics.DrawGrayTexture(guiRes.rects[25], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[25], S._("同意"), CommonText.str24middleStyles[10]);

            // 拒绝
            Graphics.DrawGrayTexture(guiRes.rects[26], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[26], S._("拒绝"), CommonText.str24middleStyles[10]);

            // 查看
            Graphics.DrawGrayTexture(guiRes.rects[27], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[27], S._("查看"), CommonText.str24middleStyles[10]);
        }
    }



    #region 不需要实现接口

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    #endregion
    #region 没用的方法
    public GuiData GetGUIData()
    {
        return guiData;
    }
    #endregion

    public void GUIEvent(int eventType)
    {
    }

    public void SetFoucs(bool ok)
    {
        // Focus and slide scrolling are switched together, so the list scrolls only while the
        // window has focus.
        slide.Enable = guiData.isFocus = ok;
    }
}
