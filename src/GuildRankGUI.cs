/*
 * Shows a guild ranking window with two ranked lists side by side, read from
 * GuildManager.GuildsRanks under keys 1 and 2, each in its own vertically scrolling region. Init
 * must run before Open, Draw, Action or SetFoucs, because it builds the GUIResource, the GuiData
 * window rectangle and both Slide objects. Open requests rank data and shows the window; Close
 * hides it and frees the resource. Draw re-reads shared GuildManager and player state every frame,
 * so buttons enable or grey out as that state changes. The constructor picks the row action: no
 * op_btn means apply-to-join, otherwise a caller-labelled button reports its pick through
 * onSelect.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GuildRankGUI : IGUI
{
    /// <summary>
    /// Receives the id and name of the row whose custom operation button was clicked; it is only
    /// called when op_btn is non-null.
    /// </summary>
    public delegate void OnSelectGuild(long guild_id, string guild_name);

    /// <summary>
    /// Indexes into guiRes.rects and guiRes.images. Some names share a value (ListTitle and
    /// ListTitle1 are both 10, ListBackTop and ListBackTop1 are both 11), so they address the same
    /// slot.
    /// </summary>
    enum GR
    {
        ListBack1 = 1,
        BackBtn = 2,
        CreateGuildInfoBack = 3,
        InfoStr = 4,
        Title = 5,
        CreateGuildBtn = 6,
        ListBack2 = 9,
        ListTitle = 10,
        ListTitle1 = 10,
        ListBackTop = 11,
        ListBackTop1 = 11,
        ListBackTop2 = 12,
        ListSplit = 14,
        ListTitle2 = 15,
        ListTitleStr1 = 19,
        ListTitleStr2 = 20,
        ListTitleStr3 = 21,
        ListTitleStr4 = 22,
        ListTitleStr5 = 23,
        ListCol1Str = 24,
        ResponseBtn = 25,
        SearchScrollRectBack2 = 26,
        ListCol2Str = 29,
        TitleLabel = 30,
        ListCol3Str = 31,
        ListCol4Str = 32,
        ListCol5Btn = 33,
        ListCol6Btn = 34,
        SearchScrollRect2 = 36,
        ListTitleStr6 = 37,
        ListTitleStr7 = 38,
        ListTitleStr8 = 39,
        ListTitleStr9 = 40,
        ListTitleStr10 = 41,
        /// <summary>
        /// The rect of ListEntrys gives the origin that row-relative rects are measured from and
        /// the height of one row in both lists.
        /// </summary>
        ListEntrys = 100,
        SearchScrollRect = 101,
    }

    private GuiData guiData;
    private GUIResource guiRes;

    /// <summary>
    /// slide1 scrolls the key-1 list inside SearchScrollRect; slide2 scrolls the key-2 list inside
    /// SearchScrollRect2.
    /// </summary>
    private Slide slide1 = null;
    private Slide slide2 = null;

    /// <summary>
    /// When null, WindowFunc draws the default ranking title instead.
    /// </summary>
    string title;
    /// <summary>
    /// Null selects the apply-to-join row button; any other value becomes the label of the per-row
    /// selection button.
    /// </summary>
    string op_btn;
    OnSelectGuild onSelect;

    bool can_response = true;//响应按钮是否可用

    /// <summary>
    /// Only stores the options; textures, window geometry and slides are not created until Init.
    /// </summary>
    public GuildRankGUI(string title = null, string op_btn = null, bool can_response = true, OnSelectGuild onSelect = null)
    {
        this.title = title;
        this.op_btn = op_btn;
        this.can_response = can_response;
        this.onSelect = onSelect;
    }

    public void SetGUIResourceList()
    {
        // guiRes is only assigned in Init, so this needs Init to have run first.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        // The window position and size come from the resource's ox, oy, width and height.
        guiRes = new GUIResource("GuildRankGUI", true, -1, -1);

        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = (int)WindowID.WindowID_GuildRank;
        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The scroll rects are relative to the window, so they are shifted by the window origin
        // before being given to each Slide along with the input manager.
        slide1 = new Slide(OffsetRect(guiRes.rects[(int)GR.SearchScrollRect], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        slide2 = new Slide(OffsetRect(guiRes.rects[(int)GR.SearchScrollRect2], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
    }

    public void Open()
    {
        // The rank request is issued before showing. Until GuildsRanks holds key 1 or 2, that
        // list's area draws no rows and no empty-list message.
        GuildManager.GetGuildsRanks(true, null);
        guiData.isShow = true;
    }

    public void Close()
    {
        guiData.isShow = false;
        // Draw checks isShow first, so hiding before freeing keeps later frames from drawing with
        // the freed resource.
        guiRes.Free();
    }

    public void Action()
    {
        // Scrolling advances only while the window is both shown and focused; focus is set through
        // SetFoucs.
        if (guiData.isShow && guiData.isFocus)
        {
            slide1.Update();
            slide2.Update();
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            // Every rect used in WindowFunc is relative to this group's origin, the window's
            // top-left corner.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Called by the InputBoxGUI opened from the create button. An empty name shows a red
    /// two-second tip and sends no create request.
    /// </summary>
    void OnInputNameCallBack(string str)
    {
        if (str.Length == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("公会名称不能为空"), Color.red, false));
            return;
        }

        GuildManager.CreateGuild(true, str, null);
    }

    void WindowFunc(int id)
    {
        // The back button closes this window through the GUI manager.
        if (GUI.Button(guiRes.rects[(int)GR.BackBtn], string.Empty, CommonStyle.returnButtonStyle))
        {
            Control.guiManager.CloseGUI(this);
        }

        GUI.DrawTexture(guiRes.rects[(int)GR.Title], guiRes.images[(int)GR.Title]);
        if (title == null)
        {
            MyGUI.Label(guiRes.rects[(int)GR.TitleLabel], S._("公会排行榜"), CommonText.str30leftStyles[0]);
        }
        else
        {
            MyGUI.Label(guiRes.rects[(int)GR.TitleLabel], title, CommonText.str30leftStyles[0]);
        }

        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GR.CreateGuildInfoBack], guiRes.images[(int)GR.CreateGuildInfoBack], 20);
        // The second background reuses the CreateGuildInfoBack image, drawn with a 20-pixel border
        // like the first.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GR.SearchScrollRectBack2], guiRes.images[(int)GR.CreateGuildInfoBack], 20);

        // Creating is only possible when the player has no guild and has not responded to a
        // pending guild creation. Otherwise a grey, non-clickable label is drawn in the button's
        // place.
        if (GuildManager.PlayerGuild == null && GuildManager.ResponsedGuild == null)
        {
            if (MyGUI.Button(guiRes.rects[(int)GR.CreateGuildBtn], S._("创建公会"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                // The required currency name is looked up by the required value type, and the
                // amount is formatted by ValueFormatToMillion.
                string econ = EnumManager.strEnumEconomicValue[(int)GuildManager.GuildBaseData.create_guild_value_type_req];
                string count = Utils.ValueFormatToMillion(GuildManager.GuildBaseData.create_guild_value_count_req);
                // Placeholders: {0} and {4} are colour codes, {1} the level requirement, {2} the
                // amount, {3} the currency name, {5} the number of responders needed.
                string tips = string.Format(S._("<color={0}>需求:角色等级达到{1}级,消耗{2}{3}.\n</color><color={4}>须知:申请创建2小时内,须有{5}个玩家响应才能创建成功,否则创建失败,资金将不予退还!</color>"),
                    ViewBlock.ColorCode(CommonText.textColors[2]), GuildManager.GuildBaseData.create_guild_lv_req, count, econ,
                    ViewBlock.ColorCode(CommonText.textColors[7]), GuildManager.GuildBaseData.create_need_responders_num);

                // The entered name goes to OnInputNameCallBack, which does the empty check and
                // sends the create request.
                Control.guiManager.OpenGUI(new InputBoxGUI(OnInputNameCallBack, 12, S._("输入公会名称"), tips, false));
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[(int)GR.CreateGuildBtn], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)GR.CreateGuildBtn], S._("创建公会"), CommonText.str24middleStyles[10]);
        }

        // can_response comes from the constructor; when false, the response button is drawn grey
        // and opens nothing.
        if (can_response)
        {
            if (MyGUI.Button(guiRes.rects[(int)GR.ResponseBtn], S._("响应公会"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                Control.guiManager.OpenGUI(new GuildResponseGUI());
            }
        }
        else
        {
            Graphics.DrawGrayTexture(guiRes.rects[(int)GR.ResponseBtn], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[(int)GR.ResponseBtn], S._("响应公会"), CommonText.str24middleStyles[10]);
        }

        GUI.Label(guiRes.rects[(int)GR.InfoStr], S._("说明：必须加入阵营才可以创建公会，创建公会归属创建者所属的阵营"), CommonText.str18leftStyles[10]);

        // Both top backgrounds draw the same ListBackTop image in different rects.
        GUI.DrawTexture(guiRes.rects[(int)GR.ListBackTop1], guiRes.images[(int)GR.ListBackTop]);
        GUI.DrawTexture(guiRes.rects[(int)GR.ListBackTop2], guiRes.images[(int)GR.ListBackTop]);

        GUI.DrawTexture(guiRes.rects[(int)GR.ListTitle1], guiRes.images[(int)GR.ListTitle]);
        GUI.DrawTexture(guiRes.rects[(int)GR.ListTitle2], guiRes.images[(int)GR.ListTitle2]);
        GUI.DrawTexture(guiRes.rects[(int)GR.ListBack1], guiRes.images[(int)GR.ListBack1]);
        GUI.DrawTexture(guiRes.rects[(int)GR.ListBack2], guiRes.images[(int)GR.ListBack2]);

        GUI.Label(guiRes.rects[(int)GR.ListTitleStr1], S._("排名"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr2], S._("公会名称"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr3], S._("人数"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr4], S._("战力"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr5], S._("操作"), CommonText.str22middleStyles[10]);

        GUI.Label(guiRes.rects[(int)GR.ListTitleStr6], S._("排名"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr7], S._("公会名称"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr8], S._("人数"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr9], S._("战力"), CommonText.str22middleStyles[10]);
        GUI.Label(guiRes.rects[(int)GR.ListTitleStr10], S._("操作"), CommonText.str22middleStyles[10]);

        // Key 1 fills the left list. A missing key draws nothing there, while a present but empty
        // list shows the no-guilds message.
        if (GuildManager.GuildsRanks.ContainsKey(1))
        {
            List<GuildInfo> rank1 = GuildManager.GuildsRanks[1];
            if (rank1.Count > 0)
            {
                // Row rects are stored relative to ListEntrys, so subtracting its position puts
                // them in the scroll group's space, and CurrSlidePos moves every row. Example:
                // ListEntrys.y 100, height 80, CurrSlidePos 0 gives row 0 an offset of -100 and
                // row 2 an offset of 60.
                float x = -guiRes.rects[(int)GR.ListEntrys].x;
                float y = slide1.CurrSlidePos - guiRes.rects[(int)GR.ListEntrys].y;

                GUI.BeginGroup(guiRes.rects[(int)GR.SearchScrollRect]);
                for (int i = 0; i < rank1.Count; ++i)
                {
                    // Each row draws its separator first, so the row's texts and buttons sit on
                    // top of it.
                    GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GR.ListSplit], x, y), guiRes.images[(int)GR.ListSplit]);

                    // Rows 0, 1 and 2 use text styles 5, 4 and 3, so the top three ranks stand
                    // out; every later row uses style 9.
                    int index = 9;
                    switch (i)
                    {
                        case 0:
                            index = 5;
                            break;
                        case 1:
                            index = 4;
                            break;
                        case 2:
                            index = 3;
                            break;
                    }

                    // The shown rank is the list position plus one, so the list's order is the
                    // ranking.
                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol1Str], x, y), (i + 1).ToString(), CommonText.str20middleStyles[index]);
                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol2Str], x, y), rank1[i].name, CommonText.str20middleStyles[index]);
                    // Shows the level on the first line and current/total members on the second.
                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol3Str], x, y), string.Format(S._("{0}级\n{1}/{2}"), rank1[i].level, rank1[i].current_members_num, rank1[i].totle_members_num), CommonText.str16middleStyles[index]);
                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol4Str], x, y), rank1[i].force_value.ToString(), CommonText.str20middleStyles[index]);
                    // The search-styled button opens a GuildViewGUI for that row's guild id.
                    if (GUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol5Btn], x, y), string.Empty, CommonStyle.searchButtonStyle))
                    {
                        Control.guiManager.OpenGUI(new GuildViewGUI(rank1[i].id));
                    }

                    if (op_btn == null)
                    {
                        // Applying is enabled only for a player with no guild, no pending response
                        // and bCamp equal to 1, this list's key. Players of camp 2 see only grey
                        // buttons here.
                        if (GuildManager.PlayerGuild == null && GuildManager.ResponsedGuild == null && PlayerManager.player.bCamp == 1)
                        {
                            // A guild already marked is_appled shows a grey label instead of a
                            // clickable button.
                            if (rank1[i].is_appled)
                            {
                                Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), CommonStyle.buttonStyle.normal.background);
                                MyGUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), S._("已申请"), CommonText.str16middleStyles[10]);
                            }
                            else
                            {
                                // buttonStyle is shared with other buttons, so its font size is
                                // set to Size16 only for this button and restored right after.
                                // Without the restore, later buttons would draw small text.
                                int sz = CommonStyle.buttonStyle.fontSize;
                                CommonStyle.buttonStyle.fontSize = CommonFont.Size16;
                                if (MyGUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), S._("申请"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                                {
                                    // Sends the join application for this row's guild.
                                    GuildManager.ApplyJoinGuild(true, rank1[i].id, null);
                                }
                                CommonStyle.buttonStyle.fontSize = sz;
                            }
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), S._("申请"), CommonText.str16middleStyles[10]);
                        }
                    }
                    else
                    {
                        // In custom-operation mode, every row is selectable except the player's
                        // own guild, which is drawn grey.
                        if (GuildManager.PlayerGuild == null || GuildManager.PlayerGuild.id != rank1[i].id)
                        {
                            if (MyGUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), op_btn, CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                            {
                                // With no onSelect callback, the click has no effect.
                                if (onSelect != null)
                                    onSelect(rank1[i].id, rank1[i].name);
                            }
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), op_btn, CommonText.str24middleStyles[10]);
                        }
                    }

                    // Each row is one ListEntrys height below the previous one.
                    y += guiRes.rects[(int)GR.ListEntrys].height;
                }
                // The scroll extent is the total row height, e.g. 12 rows of height 80 give 960.
                slide1.MaxLength = guiRes.rects[(int)GR.ListEntrys].height * rank1.Count;
                GUI.EndGroup();
            }
            else
            {
                GUI.Label(guiRes.rects[(int)GR.SearchScrollRect], S._("该阵营没有公会上榜!"), CommonText.str20middleStyles[9]);
            }

        }
        // Key 2 fills the right list. It mirrors the key-1 block but uses slide2,
        // SearchScrollRect2, and a bCamp check of 2.
        if (GuildManager.GuildsRanks.ContainsKey(2))
        {
            List<GuildInfo> rank = GuildManager.GuildsRanks[2];
            if (rank.Count > 0)
            {
                float x = -guiRes.rects[(int)GR.ListEntrys].x;
                // Same row positioning as the left list, but driven by slide2's position.
                float y = slide2.CurrSlidePos - guiRes.rects[(int)GR.ListEntrys].y;

                GUI.BeginGroup(guiRes.rects[(int)GR.SearchScrollRect2]);
                for (int i = 0; i < rank.Count; ++i)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[(int)GR.ListSplit], x, y), guiRes.images[(int)GR.ListSplit]);

                    int index = 9;
                    switch (i)
                    {
                        case 0:
                            index = 5;
                            break;
                        case 1:
                            index = 4;
                            break;
                        case 2:
                            index = 3;
                            break;
                    }

                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol1Str], x, y), (i + 1).ToString(), CommonText.str20middleStyles[index]);
                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol2Str], x, y), rank[i].name, CommonText.str20middleStyles[index]);
                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol3Str], x, y), string.Format(S._("{0}级\n{1}/{2}"), rank[i].level, rank[i].current_members_num, rank[i].totle_members_num), CommonText.str16middleStyles[index]);
                    MyGUI.LabelShadow(OffsetRect(guiRes.rects[(int)GR.ListCol4Str], x, y), rank[i].force_value.ToString(), CommonText.str20middleStyles[index]);
                    if (GUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol5Btn], x, y), string.Empty, CommonStyle.searchButtonStyle))
                    {
                        Control.guiManager.OpenGUI(new GuildViewGUI(rank[i].id));
                    }

                    if (op_btn == null)
                    {
                        // Applying on this list needs bCamp equal to 2, matching the key.
                        if (GuildManager.PlayerGuild == null && GuildManager.ResponsedGuild == null && PlayerManager.player.bCamp == 2)
                        {
                            if (rank[i].is_appled)
                            {
                                Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), CommonStyle.buttonStyle.normal.background);
                                MyGUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), S._("已申请"), CommonText.str16middleStyles[10]);
                            }
                            else
                            {
                                // Same temporary font-size change on the shared button style as in
                                // the left list, restored after the button.
                                int sz = CommonStyle.buttonStyle.fontSize;
                                CommonStyle.buttonStyle.fontSize = CommonFont.Size16;
                                if (MyGUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), S._("申请"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                                {
                                    GuildManager.ApplyJoinGuild(true, rank[i].id, null);
                                }
                                CommonStyle.buttonStyle.fontSize = sz;
                            }
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), S._("申请"), CommonText.str16middleStyles[10]);
                        }
                    }
                    else
                    {
                        // Custom-operation mode again greys out only the player's own guild.
                        if (GuildManager.PlayerGuild == null || GuildManager.PlayerGuild.id != rank[i].id)
                        {
                            if (MyGUI.Button(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), op_btn, CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                            {
                                if (onSelect != null)
                                    onSelect(rank[i].id, rank[i].name);
                            }
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(OffsetRect(guiRes.rects[(int)GR.ListCol6Btn], x, y), op_btn, CommonText.str24middleStyles[10]);
                        }
                    }

                    y += guiRes.rects[(int)GR.ListEntrys].height;
                }
                // The right list's scroll extent is its row count times the row height.
                slide2.MaxLength = guiRes.rects[(int)GR.ListEntrys].height * rank.Count;
                GUI.EndGroup();
            }
            else
            {
                GUI.Label(guiRes.rects[(int)GR.SearchScrollRect2], S._("该阵营没有公会上榜!"), CommonText.str20middleStyles[9]);
            }
        }
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect in guiRes.rects is left unchanged.
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;

        return src;
    }

    /// <summary>
    /// Always returns -1.
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        ;
    }

    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        ;
    }

    /// <summary>
    /// One chained assignment sets focus and enables or disables both slides, so neither list
    /// scrolls while the window is unfocused.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        slide2.Enable = slide1.Enable = guiData.isFocus = ok;
    }
}
