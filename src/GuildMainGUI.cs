/*
 * Drives a tabbed guild window in Unity's immediate-mode GUI with five pages (overview, members,
 * benefits, activities, facilities) that share one frame. The current tag decides which page's
 * data request, scroll slide and drawing run. Open asks GuildManager for guild info and for the
 * current tag's data. Each frame Draw calls WindowFunc, which draws the shared header, then the
 * selected page, then the tag column with its red-dot markers. Pages read GuildManager's static
 * lists on every frame, so they show whatever data has arrived, and costly or destructive actions
 * go through QuestionGUI with one of the nested IGUIEvent classes. Init creates the resources,
 * guiData and slides that every other member uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Window object handed to Control.guiManager. It keeps the selected tag, the tag-lock flag, one
/// layout resource per page and one vertical scroll slide per list page.
/// </summary>
public class GuildMainGUI : IGUI
{
    /// <summary>
    /// Confirm dialog handlers. Each one sends its request on OK and closes the dialog on either
    /// choice. CloseGUI(GUIDef.GUI_QuestionGUI) is called in every handler.
    /// </summary>
    private class ChangeCampEvent : IGUIEvent
    {
        public ChangeCampEvent()
        {
        }

        public void ProcessOK()
        {
            // Passes no text and -1 for the id slot, as the other id-less ManageGuild calls in
            // this class do (ChangeNotice, ResponseChangeCamp). The vote that follows is shown and
            // answered in DrawInfo's camp section.
            GuildManager.ManageGuild(true, GuildManageType.ChangeCamp, string.Empty, -1, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// Created only by OnManagerMember's changeChairman branch, and only after it has checked that
    /// the target's duty_type is FuHuiZhang.
    /// </summary>
    private class DemiseEvent : IGUIEvent
    {
        private int member_id = -1;

        public DemiseEvent(int member_id)
        {
            this.member_id = member_id;
        }

        public void ProcessOK()
        {
            // Uses the same LicenceChange request as OnAdjustDuty. There the text slot carries a
            // duty type number; here it is the fixed value 1, sent for the chosen member id.
            GuildManager.ManageGuild(true, GuildManageType.LicenceChange, 1.ToString(), member_id, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// Holds the id of the member picked from the row menu. OnManagerMember builds it only when the
    /// player has a higher duty level and the FireMember authority, because DrawMember adds that
    /// menu item only then.
    /// </summary>
    private class FireMemberEvent : IGUIEvent
    {
        private int player_id = -1;

        public FireMemberEvent(int player_id)
        {
            this.player_id = player_id;
        }

        public void ProcessOK()
        {
            GuildManager.ManageGuild(true, GuildManageType.FireMember, string.Empty, player_id, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }
    /// <summary>
    /// The name it carries has already passed OnChangeName's empty check. OK goes through
    /// Control.playerManager rather than GuildManager.
    /// </summary>
    private class ChangeNameEvent : IGUIEvent
    {
        private string name = string.Empty;

        public ChangeNameEvent(string name)
        {
            this.name = name;
        }

        public void ProcessOK()
        {
            // The cost shown in the dialog comes from PlayerManager.modifyGuildNameCost. No other
            // check is made here before the request is sent.
            Control.playerManager.ModifyGuildName(true, name, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// DrawMember uses this one event for both of its buttons, the leader's and everyone else's.
    /// Only the confirm text differs, and OK sends QuitGuild in both cases.
    /// </summary>
    private class QuitGuildEvent : IGUIEvent
    {
        public QuitGuildEvent()
        {
        }

        public void ProcessOK()
        {
            GuildManager.QuitGuild(true, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// Opened from DrawMember only after its impeach checks pass. These need either an inactive
    /// leader and vice leader, or an inactive leader with the player holding the FuHuiZhang duty.
    /// </summary>
    private class ImpeachLeaderEvent : IGUIEvent
    {
        public ImpeachLeaderEvent()
        {
        }

        public void ProcessOK()
        {
            GuildManager.ImpeachGuildLeader(true, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// Stores the facility type captured when the upgrade button was pressed. This lets OK act on
    /// the correct row even after the list scrolls or refreshes.
    /// </summary>
    private class UpgradeFacility : IGUIEvent
    {
        private GuildFacilityType type;

        public UpgradeFacility(GuildFacilityType type)
        {
            this.type = type;
        }

        public void ProcessOK()
        {
            GuildManager.UpgradeGuildFacility(true, type, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// guild_id is the target chosen in the GuildRankGUI that DrawActivities opens for HomeLoot.
    /// OnSelectRobTarget wraps it in this confirm before OpenGuildHomeLoot is sent.
    /// </summary>
    private class RobOtherAsk : IGUIEvent
    {
        private long guild_id = -1L;

        public RobOtherAsk(long guild_id)
        {
            this.guild_id = guild_id;
        }

        public void ProcessOK()
        {
            GuildManager.OpenGuildHomeLoot(true, guild_id, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    /// <summary>
    /// The numeric values 0 to 4 double as indexes into tag_names and as the SelectionGrid index
    /// that DrawEnd casts back. Reordering these members would pair tags with the wrong captions.
    /// </summary>
    public enum GuildGUITag
    {
        Facility,
        Benefit,
        Activity,
        Member,
        MainInfo
    }

    /// <summary>
    /// When true, DrawEnd draws neither the tag grid nor its red dots. The window then stays on
    /// whatever tag it was opened or set to.
    /// </summary>
    private bool lock_tags;
    /// <summary>
    /// Built in Init as one tab cell stretched to hold all five tags in a single column.
    /// </summary>
    private Rect tagRect;
    /// <summary>
    /// Indexes the switch statements in Action, WindowFunc and RefreshData, so it decides which
    /// page is updated, requested and drawn.
    /// </summary>
    private GuildMainGUI.GuildGUITag gui_tag = GuildMainGUI.GuildGUITag.MainInfo;
    private readonly string[] tag_names;
    private GuiData guiData;
    private GUIResource guildMainGUI;
    private GUIResource guildMemberGUI;
    private GUIResource guildBenefitsGUI;
    private GUIResource guildActivityGUI;
    private GUIResource guildFacilityGUI;
    /// <summary>
    /// Each list page has its own slide, so switching tags keeps each page's scroll position. Only
    /// the current tag's slide receives Update in Action.
    /// </summary>
    private Slide member_slide;
    private Slide benefit_slide;
    private Slide activity_slide;
    private Slide facilities_slide;

    /// <summary>
    /// Builds only the captions. Layout resources and slides are created later in Init.
    /// </summary>
    public GuildMainGUI(GuildMainGUI.GuildGUITag gui_tag = GuildMainGUI.GuildGUITag.MainInfo, bool lock_tags = false)
    {
        // Caption order must follow GuildGUITag's values, Facility first and MainInfo last,
        // because the grid index is cast straight to the enum.
        this.tag_names = new string[]
        {
            S._("建设"),
            S._("福利"),
            S._("活动"),
            S._("成员"),
            S._("总览")
        };

        this.gui_tag = gui_tag;
        this.lock_tags = lock_tags;
    }

    /// <summary>
    /// Registers the five resources that Init created. If it runs before Init, the fields are still
    /// unassigned.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guildMainGUI);
        Control.guiManager.guiResources.Add(this.guildMemberGUI);
        Control.guiManager.guiResources.Add(this.guildBenefitsGUI);
        Control.guiManager.guiResources.Add(this.guildActivityGUI);
        Control.guiManager.guiResources.Add(this.guildFacilityGUI);
    }

    /// <summary>
    /// Loads the five layouts. The window's position and size come from the main layout only, and
    /// every list page places its scroll viewport at rects[47] of its own layout.
    /// </summary>
    public void Init()
    {
        this.guildMainGUI = new GUIResource("GuildMainGUI", true, -1, -1);
        this.guildMemberGUI = new GUIResource("GuildMemberGUI", true, -1, -1);
        this.guildBenefitsGUI = new GUIResource("GuildBenefitsGUI", true, -1, -1);
        this.guildActivityGUI = new GUIResource("GuildActivityGUI", true, -1, -1);
        this.guildFacilityGUI = new GUIResource("GuildFacilityGUI", true, -1, -1);
        this.guiData = new GuiData();
        // The window stays hidden until Open sets isShow to true.
        this.guiData.isShow = false;
        this.guiData.id = GUIDef.GUI_GuildMainGUI;
        this.guiData.x = this.guildMainGUI.ox;
        this.guiData.y = this.guildMainGUI.oy;
        this.guiData.width = this.guildMainGUI.width;
        this.guiData.height = this.guildMainGUI.height;
        // The viewport rect is relative to the window, so guiData.x/y are added to place it in the
        // same space as the window itself. Drawing, by contrast, happens inside the group that
        // Draw opens at that origin.
        this.member_slide = new Slide(this.OffsetRect(this.guildMemberGUI.rects[47], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        this.benefit_slide = new Slide(this.OffsetRect(this.guildBenefitsGUI.rects[47], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        this.activity_slide = new Slide(this.OffsetRect(this.guildActivityGUI.rects[47], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        this.facilities_slide = new Slide(this.OffsetRect(this.guildFacilityGUI.rects[47], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        // Rect is a struct, so changing tagRect's height leaves the layout's rects[16] unchanged.
        this.tagRect = this.guildMainGUI.rects[16];
        // Example: with a tab cell 60 high and five captions, tagRect becomes 300 high. The
        // one-column grid then gives each tag a 60-high row, the same step DrawEnd uses to place
        // its red dots.
        this.tagRect.height = this.guildMainGUI.rects[16].height * this.tag_names.Length;
    }

    /// <summary>
    /// src is a copy of the struct, so the layout rect passed in is never moved. Every list row
    /// relies on this to reuse row-0 rects with its own offsets.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    /// <summary>
    /// Asks for general guild info and then for the data of the tag the window was built with. It
    /// also calls CheckModifyNameCost, whose values DrawInfo's rename dialog shows, before the
    /// window is marked visible.
    /// </summary>
    public void Open()
    {
        GuildManager.InitGuildInfo(true, null);
        this.RefreshData(this.gui_tag);
        Control.playerManager.CheckModifyNameCost();
        this.guiData.isShow = true;
    }

    /// <summary>
    /// When tag is already current, nothing changes, lock_tags included. Otherwise the new tag's
    /// data is requested before gui_tag switches, the same order DrawEnd uses.
    /// </summary>
    public void SelectTag(GuildMainGUI.GuildGUITag tag, bool lock_tags = false)
    {
        if (this.gui_tag == tag)
        {
            return;
        }
        this.RefreshData(tag);
        this.gui_tag = tag;
        this.lock_tags = lock_tags;
    }

    public GuildMainGUI.GuildGUITag CurrentTag
    {
        get
        {
            return this.gui_tag;
        }
    }

    /// <summary>
    /// Hides the window and frees all five layouts. It then frees the icons held by the player's
    /// guild and by every benefit, activity and facility in GuildManager's lists. The loops index
    /// those lists directly, so the lists are expected to exist even when empty.
    /// </summary>
    public void Close()
    {
        this.guiData.isShow = false;
        this.guildBenefitsGUI.Free();
        this.guildActivityGUI.Free();
        this.guildFacilityGUI.Free();
        this.guildMemberGUI.Free();
        this.guildMainGUI.Free();
        if (GuildManager.PlayerGuild != null)
        {
            GuildManager.PlayerGuild.FreeIcon();
        }
        for (int i = 0; i < GuildManager.GuildBenefits.Count; i++)
        {
            GuildManager.GuildBenefits[i].FreeIcon();
        }
        for (int i = 0; i < GuildManager.GuildActivities.Count; i++)
        {
            GuildManager.GuildActivities[i].FreeIcon();
        }
        for (int i = 0; i < GuildManager.GuildFacilities.Count; i++)
        {
            GuildManager.GuildFacilities[i].FreeIcon();
        }
        // Updates the red dot shown elsewhere on the fight GUI once the window closes.
        GuildManager.RefreshRedDotOnFightGUI();
    }

    public void Action()
    {
        // Asks the manager to close the window as soon as the player has no guild.
        if (GuildManager.PlayerGuild == null)
        {
            Control.guiManager.CloseGUI(this);
        }
        // Scrolling is processed only while the window is both focused and shown; SetFoucs
        // controls the focus flag.
        if (!this.guiData.isFocus || !this.guiData.isShow)
        {
            return;
        }
        // Only the visible page's slide gets Update. The overview page has no slide, so nothing
        // happens for MainInfo.
        switch (this.gui_tag)
        {
            case GuildMainGUI.GuildGUITag.Facility:
                this.facilities_slide.Update();
                break;
            case GuildMainGUI.GuildGUITag.Benefit:
                this.benefit_slide.Update();
                break;
            case GuildMainGUI.GuildGUITag.Activity:
                this.activity_slide.Update();
                break;
            case GuildMainGUI.GuildGUITag.Member:
                this.member_slide.Update();
                break;
            case GuildMainGUI.GuildGUITag.MainInfo:
                break;
            default:
                break;
        }
    }

    public void Draw()
    {
        if (this.guiData != null && this.guiData.isShow)
        {
            // Opens a group at the window origin. Every layout rect used below is therefore
            // relative to the window's top-left corner.
            GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
            this.WindowFunc(this.guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// The header is drawn first and the tag column last, so the tags draw over the page. When a
    /// page returns early (DrawInfo after a home login, for example), only that page stops; DrawEnd
    /// still runs.
    /// </summary>
    private void WindowFunc(int id)
    {
        this.DrawCommon();
        switch (this.gui_tag)
        {
            case GuildMainGUI.GuildGUITag.Facility:
                this.DrawFacilities();
                break;
            case GuildMainGUI.GuildGUITag.Benefit:
                this.DrawBenefits();
                break;
            case GuildMainGUI.GuildGUITag.Activity:
                this.DrawActivities();
                break;
            case GuildMainGUI.GuildGUITag.Member:
                this.DrawMember();
                break;
            case GuildMainGUI.GuildGUITag.MainInfo:
                this.DrawInfo();
                break;
            default:
                break;
        }
        this.DrawEnd();
    }

    /// <summary>
    /// Sends the request that fills the GuildManager list a page reads. MainInfo needs no request
    /// here because Open's InitGuildInfo covers it. Members are keyed by guild id, so that request
    /// is skipped when the player has no guild.
    /// </summary>
    private void RefreshData(GuildMainGUI.GuildGUITag tag_temp)
    {
        switch (tag_temp)
        {
            case GuildMainGUI.GuildGUITag.Facility:
                GuildManager.GetGuildFacilityData(true, null);
                break;
            case GuildMainGUI.GuildGUITag.Benefit:
                GuildManager.GetGuildBenefitData(true, null);
                break;
            case GuildMainGUI.GuildGUITag.Activity:
                GuildManager.GetGuildActivitiesData(true, null);
                break;
            case GuildMainGUI.GuildGUITag.Member:
                if (GuildManager.PlayerGuild != null)
                {
                    GuildManager.GetGuildMembers(true, GuildManager.PlayerGuild.id, null);
                }
                break;
            case GuildMainGUI.GuildGUITag.MainInfo:
                break;
            default:
                break;
        }
    }

    private void DrawCommon()
    {
        GUIResource gUIResource = this.guildMainGUI;
        // An empty-caption button drawn with the return style. It closes this window through the
        // manager.
        if (GUI.Button(gUIResource.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            Control.guiManager.CloseGUI(this);
        }
        MyGUI.Label(gUIResource.rects[30], S._("公会"), CommonText.str30leftStyles[0]);
    }

    /// <summary>
    /// Draws the tag column and the red dots beside it, and does neither while lock_tags is set.
    /// </summary>
    private void DrawEnd()
    {
        GUIResource gUIResource = this.guildMainGUI;
        if (!this.lock_tags)
        {
            // SelectionGrid returns the index of the selected cell, which is cast back to the
            // enum. On a frame with no click it returns the current tag, so nothing changes.
            GuildMainGUI.GuildGUITag gUILabelTag = (GuildMainGUI.GuildGUITag)MyGUI.SelectionGrid(this.tagRect, (int)this.gui_tag, this.tag_names, 1, CommonStyle.buttonStyle3, default(Color));
            if (gUILabelTag != this.gui_tag)
            {
                // Requests the new page's data before switching, so the page's list starts
                // updating as soon as it is shown.
                this.RefreshData(gUILabelTag);
                this.gui_tag = gUILabelTag;
                Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
            }
            // rects[9] is the dot position for the first tag row, Facility. Each later row adds
            // one tab-cell height. Example: y 100 and cell 60 puts the Benefit dot at 160, the
            // Activity dot at 220 and the Member dot at 280.
            Rect tempRect = gUIResource.rects[9];
            // Shows a dot when at least one benefit has can_get set. The same flag draws the
            // per-row marker in DrawBenefits.
            if (GuildManager.GuildBenefits.Find((GuildBenefit item) => item.can_get == true))
            {
                tempRect.y = gUIResource.rects[9].y + gUIResource.rects[16].height;
                GUI.DrawTexture(tempRect, gUIResource.images[9]);
            }
            if (GuildManager.GuildActivities.Find((GuildActivity item) => item.need_tip == true))
            {
                tempRect.y = gUIResource.rects[9].y + gUIResource.rects[16].height * 2f;
                GUI.DrawTexture(tempRect, gUIResource.images[9]);
            }
            // Uses the same flag that draws the dot next to the applications button in DrawMember.
            if (GuildManager.isApplysNeedTips)
            {
                tempRect.y = gUIResource.rects[9].y + gUIResource.rects[16].height * 3f;
                GUI.DrawTexture(tempRect, gUIResource.images[9]);
            }
        }
    }

    private void DrawInfo()
    {
        GUIResource gUIResource = this.guildMainGUI;
        GUI.DrawTexture(gUIResource.rects[5], gUIResource.images[5]);
        Graphics.DrawTextureWithPixBorder(gUIResource.rects[3], gUIResource.images[3], 10);
        Graphics.DrawTextureWithPixBorder(gUIResource.rects[28], gUIResource.images[3], 10);
        GUI.DrawTexture(gUIResource.rects[34], gUIResource.images[34]);
        GUI.DrawTexture(gUIResource.rects[35], gUIResource.images[35]);
        GUI.DrawTexture(gUIResource.rects[24], gUIResource.images[24]);
        GUI.DrawTexture(gUIResource.rects[29], gUIResource.images[24]);
        GUI.DrawTexture(gUIResource.rects[26], gUIResource.images[24]);
        GUI.DrawTexture(gUIResource.rects[42], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[43], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[53], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[54], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[55], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[56], gUIResource.images[56]);
        GUI.DrawTexture(gUIResource.rects[57], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[58], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[61], gUIResource.images[42]);
        GUI.DrawTexture(gUIResource.rects[59], gUIResource.images[42]);
        // buttonStyle21 is shared, so its font size is saved, changed for this one button, and
        // restored straight after. Other users of the style keep their size.
        int fontSize = CommonStyle.buttonStyle21.fontSize;
        CommonStyle.buttonStyle21.fontSize = CommonFont.Size18;
        if (MyGUI.Button(gUIResource.rects[73], S._("查看"), CommonStyle.buttonStyle21, default(Color)))
        {
            Control.guiManager.OpenGUI(new GuildRankGUI(null, null, true, null));
        }
        CommonStyle.buttonStyle21.fontSize = fontSize;
        GUI.DrawTexture(gUIResource.rects[63], gUIResource.images[42]);
        // The action button at rects[13] shows one of four choices, in priority order. HomeLoot in
        // state 2 or 3 gives home code 1. Otherwise HomeBoss in state 1 gives code 3. Otherwise
        // HomeRobber in state 1 gives code 4. Otherwise a plain entry gives code 0. DrawActivities
        // uses the same codes for the same activities.
        GuildActivity guildActivity = GuildManager.GuildActivities.Find((GuildActivity item) => item.type == GuildActivityType.HomeLoot);
        if (guildActivity && (guildActivity.state == 2 || guildActivity.state == 3))
        {
            if (MyGUI.Button(gUIResource.rects[13], S._("抵御掠夺"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GuildManager.LoginGuildHome(true, 1, null);
                // Returning after the login request skips the rest of the overview for this frame.
                // DrawEnd still runs from WindowFunc.
                return;
            }
        }
        else
        {
            guildActivity = GuildManager.GuildActivities.Find((GuildActivity item) => item.type == GuildActivityType.HomeBoss);
            if (guildActivity && guildActivity.state == 1)
            {
                if (MyGUI.Button(gUIResource.rects[13], S._("讨伐BOSS"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    GuildManager.LoginGuildHome(true, 3, null);
                    return;
                }
            }
            else
            {
                guildActivity = GuildManager.GuildActivities.Find((GuildActivity item) => item.type == GuildActivityType.HomeRobber);
                if (guildActivity && guildActivity.state == 1)
                {
                    if (MyGUI.Button(gUIResource.rects[13], S._("抵御强盗"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GuildManager.LoginGuildHome(true, 4, null);
                        return;
                    }
                }
                else
                {
                    // The plain entry button is not drawn while the current scene is already the
                    // guild home.
                    if (SceneManager.sceneCore.eSceneType != ComponentEngine.ESceneType.EGuildHome && MyGUI.Button(gUIResource.rects[13], S._("进入家园"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                    {
                        GuildManager.LoginGuildHome(true, 0, null);
                        return;
                    }
                }
            }
        }
        // An invisible button sits under the edit icon drawn on the next line. It opens an input
        // box given the current notice text, and the submitted text goes to OnChangeNotice.
        if (GUI.Button(gUIResource.rects[17], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(new InputBoxGUI(new InputBoxGUI.InputGUICallBack(this.OnChangeNotice), 150, GuildManager.PlayerGuild.notice, ViewBlock.ColorText(S._("请输入公会公告"), CommonText.textColors[2]), true));
        }
        GUI.DrawTexture(gUIResource.rects[17], gUIResource.images[17]);
        if (MyGUI.Button(gUIResource.rects[18], S._("公会宝库"), CommonStyle.buttonStyle21, default(Color)))
        {
            GuildManager.OpenGuildTreasuryGUI();
        }
        if (GUI.Button(gUIResource.rects[19], string.Empty, CommonStyle.buttonStyle61))
        {
            // Shows the description from GuildBaseData in an explanation window.
            Control.guiManager.OpenGUI(new ExplainGUI(GuildManager.GuildBaseData.desc, S._("公会说明"), 1f));
        }
        if (MyGUI.Button(gUIResource.rects[38], S._("夺旗"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            Control.guiManager.OpenGUI(new GuildFlagsGUI());
        }
        // A camp value of 1 selects one pair of camp textures. Any other value selects the other
        // pair.
        if (GuildManager.PlayerGuild.camp == 1)
        {
            GUI.DrawTexture(gUIResource.rects[80], gUIResource.images[80]);
            GUI.DrawTexture(gUIResource.rects[10], gUIResource.images[10]);
        }
        else
        {
            GUI.DrawTexture(gUIResource.rects[75], gUIResource.images[75]);
            GUI.DrawTexture(gUIResource.rects[1], gUIResource.images[1]);
        }
        // A positive change_camp_deadline means a camp-change vote is running. Every member then
        // sees the vote panel, whatever their authority.
        if (GuildManager.PlayerGuild.change_camp_deadline > 0)
        {
            GUI.DrawTexture(gUIResource.rects[8], gUIResource.images[3]);
            // Remaining time is the server deadline minus the seconds of Time.time that have
            // passed since get_data_time. Example: deadline 3600, data received at 100 and now 400
            // gives 3600 - 300 = 3300.
            int campDeadlineLeft = GuildManager.PlayerGuild.change_camp_deadline - ((int)Time.time - GuildManager.PlayerGuild.get_data_time);
            // Members who already agreed see a greyed label. Everyone else gets a button that
            // sends ResponseChangeCamp directly, with no confirm dialog.
            if (GuildManager.PlayerGuild.is_agree_change_camp)
            {
                Graphics.DrawGrayTexture(gUIResource.rects[39], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(gUIResource.rects[39], S._("已同意"), CommonText.str24middleStyles[10]);
            }
            else if (MyGUI.Button(gUIResource.rects[39], S._("同意"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                GuildManager.ManageGuild(true, GuildManageType.ResponseChangeCamp, string.Empty, -1, null);
            }
            // The cast makes the division floating point. Example: 3 agreed out of 20 members
            // gives 0.15, shown as "15.0%". With 0 members the result is NaN or infinity rather
            // than an exception.
            float agreeRatio = (float)GuildManager.PlayerGuild.change_camp_agree_num / GuildManager.PlayerGuild.current_members_num;
            string text = (agreeRatio * 100f).ToString("F1") + "%";
            // Placeholder {0} is the remaining time, while {1}, {2} and {3} are the agreed count,
            // member count and percentage.
            GUI.Label(gUIResource.rects[74], string.Format(S._("投票人数：<color=red>{1}/{2}({3})</color>\n剩余时间：<color=red>{0}</color>"), new object[]
            {
                Utils.TimeFormateToSMHDSimple(campDeadlineLeft),
                GuildManager.PlayerGuild.change_camp_agree_num,
                GuildManager.PlayerGuild.current_members_num,
                text
            }), CommonText.str16upperleftStyles[0]);
        }
        else if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.ChangeCamp))
        {
            GUI.DrawTexture(gUIResource.rects[8], gUIResource.images[3]);
            int campCooldownLeft = GuildManager.PlayerGuild.change_camp_cd - ((int)Time.time - GuildManager.PlayerGuild.get_data_time);
            // Once the cooldown reaches zero or below, the button opens a confirm built on
            // ChangeCampEvent. Until then the remaining cooldown is shown and the button is
            // greyed.
            if (campCooldownLeft <= 0)
            {
                if (MyGUI.Button(gUIResource.rects[39], S._("转移"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    Control.guiManager.OpenGUI(new QuestionGUI(S._("您确定转移公会阵营?"), new GuildMainGUI.ChangeCampEvent(), false, -1f, true));
                }
            }
            else
            {
                MyGUI.Label(gUIResource.rects[74], string.Format(S._("冷却时间：<color=red>{0}</color>"), Utils.TimeFormateToSMHDSimple(campCooldownLeft)), CommonText.str16upperleftStyles[0]);
                Graphics.DrawGrayTexture(gUIResource.rects[39], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(gUIResource.rects[39], S._("转移"), CommonText.str24middleStyles[10]);
            }
        }
        else
        {
            GUI.DrawTexture(gUIResource.rects[8], gUIResource.images[3]);
            MyGUI.Label(gUIResource.rects[8], S._("会长可发起阵营转移"), CommonText.str18middleStyles[10]);
        }
        GUI.Label(gUIResource.rects[46], S._("公会名称："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[47], S._("荣誉会长："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[48], S._("公会等级："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[49], S._("公会经验："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[50], S._("公会战力："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[51], S._("阵营排名："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[52], S._("今日活跃："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[60], S._("公会人数："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[62], S._("萧 条 日："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[36], S._("领地数量："), CommonText.str20leftStyles[4]);
        GUI.Label(gUIResource.rects[37], S._("掠夺次数："), CommonText.str20leftStyles[4]);
        MyGUI.Label(gUIResource.rects[25], S._("公告"), CommonText.str22middleStyles[0]);
        GUI.DrawTexture(gUIResource.rects[4], gUIResource.images[4]);
        GUI.DrawTexture(gUIResource.rects[6], gUIResource.images[6]);
        // The static captions above are drawn even with no guild. Every value below needs
        // PlayerGuild, so drawing stops here when it is null.
        if (GuildManager.PlayerGuild == null)
        {
            return;
        }
        GUI.Label(gUIResource.rects[64], GuildManager.PlayerGuild.name, CommonText.str22middleStyles[12]);
        GUI.Label(gUIResource.rects[65], GuildManager.PlayerGuild.leader_name, CommonText.str22middleStyles[12]);
        GUI.Label(gUIResource.rects[66], GuildManager.PlayerGuild.level.ToString(), CommonText.str22middleStyles[12]);
        GUI.Label(gUIResource.rects[67], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_members_num, GuildManager.PlayerGuild.totle_members_num), CommonText.str22middleStyles[12]);
        // The bar starts from the full track rect and only its width is scaled to the experience
        // ratio.
        Rect tempRect = new Rect(gUIResource.rects[78]);
        if (GuildManager.PlayerGuild.upgrade_need_exp > 0)
        {
            // Example: 250 of 1000 experience on a 200-wide track draws a 50-wide bar. An
            // upgrade_need_exp of 0 or below counts as max level and takes the else branch, which
            // also avoids dividing by zero.
            tempRect.width = (float)GuildManager.PlayerGuild.current_exp / GuildManager.PlayerGuild.upgrade_need_exp * gUIResource.rects[78].width;
            GUI.DrawTexture(tempRect, gUIResource.images[78]);
            MyGUI.Label(gUIResource.rects[68], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_exp, GuildManager.PlayerGuild.upgrade_need_exp), CommonText.str14middleStyles[0]);
        }
        else
        {
            GUI.DrawTexture(gUIResource.rects[78], gUIResource.images[78]);
            MyGUI.Label(gUIResource.rects[68], S._("已达满级"), CommonText.str14middleStyles[7]);
        }
        GUI.Label(gUIResource.rects[69], GuildManager.PlayerGuild.force_value.ToString(), CommonText.str20middleStyles[12]);
        GUI.Label(gUIResource.rects[70], GuildManager.PlayerGuild.rank.ToString(), CommonText.str20middleStyles[12]);
        // Style 7 marks daily activity that is still under the requirement, and style 12 marks it
        // as met.
        if (GuildManager.PlayerGuild.current_active_value < GuildManager.PlayerGuild.need_active_value)
        {
            GUI.Label(gUIResource.rects[71], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_active_value, GuildManager.PlayerGuild.need_active_value), CommonText.str20middleStyles[7]);
        }
        else
        {
            GUI.Label(gUIResource.rects[71], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_active_value, GuildManager.PlayerGuild.need_active_value), CommonText.str20middleStyles[12]);
        }
        // Highlights depression days once they pass half the limit, using integer division.
        // Example: a limit of 7 halves to 3, so values from 4 upward use style 7.
        if (GuildManager.PlayerGuild.current_depression_days > GuildManager.PlayerGuild.need_depression_days / 2)
        {
            GUI.Label(gUIResource.rects[72], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_depression_days, GuildManager.PlayerGuild.need_depression_days), CommonText.str20middleStyles[7]);
        }
        else
        {
            GUI.Label(gUIResource.rects[72], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_depression_days, GuildManager.PlayerGuild.need_depression_days), CommonText.str20middleStyles[12]);
        }
        GUI.Label(gUIResource.rects[44], string.Format("{0}/{1}", GuildManager.PlayerGuild.current_land_num, GuildManager.PlayerGuild.total_land_num), CommonText.str20middleStyles[12]);
        GUI.Label(gUIResource.rects[45], GuildManager.PlayerGuild.plunder_num.ToString(), CommonText.str20middleStyles[12]);
        // A null or empty notice shows placeholder text instead.
        if (GuildManager.PlayerGuild.notice == null || GuildManager.PlayerGuild.notice.Length <= 0)
        {
            GUI.Label(gUIResource.rects[27], S._("会长太懒，还未发布任何公告"), CommonText.str20upperleftStyles[11]);
        }
        else
        {
            GUI.Label(gUIResource.rects[27], GuildManager.PlayerGuild.notice, CommonText.str20upperleftStyles[11]);
        }
        // Invisible rename button under the icon drawn next. The input box's text states the item
        // and count from modifyGuildNameCost, and the result goes to OnChangeName.
        if (GUI.Button(gUIResource.rects[77], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(new InputBoxGUI(new InputBoxGUI.InputGUICallBack(this.OnChangeName), 12, S._("请输入公会名称"), string.Format(S._("公会改名需要消耗[{0}]x{1}"), PlayerManager.modifyGuildNameCost.strName, PlayerManager.modifyGuildNameCost.iCurStack), false));
        }
        GUI.DrawTexture(gUIResource.rects[77], gUIResource.images[17]);
        // A flag_id of -1 shows the no-flag label. Any other id draws the flag icon only once it
        // has loaded, so until then that spot stays empty.
        if (GuildManager.PlayerGuild.flag_id != -1)
        {
            if (GuildManager.PlayerGuild.FlagIcon)
            {
                GUI.DrawTexture(gUIResource.rects[79], GuildManager.PlayerGuild.FlagIcon);
                return;
            }
        }
        else
        {
            GUI.Label(gUIResource.rects[81], S._("无战旗"), CommonText.str22middleStyles[9]);
        }
    }

    /// <summary>
    /// Draws the member table, the player's contribution, the quit or dissolve button and the
    /// impeach button. It also works out who may impeach while the rows are drawn.
    /// </summary>
    private void DrawMember()
    {
        GUIResource gUIResource = this.guildMemberGUI;
        GUI.DrawTexture(gUIResource.rects[5], gUIResource.images[5]);
        GUI.DrawTexture(gUIResource.rects[29], gUIResource.images[29]);
        GUI.Label(gUIResource.rects[32], S._("成员列表"), CommonText.str22middleStyles[0]);
        GUI.Label(gUIResource.rects[33], S._("等级"), CommonText.str22middleStyles[0]);
        GUI.Label(gUIResource.rects[24], S._("职务"), CommonText.str22middleStyles[0]);
        GUI.Label(gUIResource.rects[25], S._("战力"), CommonText.str22middleStyles[0]);
        GUI.Label(gUIResource.rects[26], S._("阵营排名"), CommonText.str22middleStyles[0]);
        GUI.Label(gUIResource.rects[27], S._("公会总贡献"), CommonText.str22middleStyles[0]);
        GUI.Label(gUIResource.rects[28], S._("入会时长"), CommonText.str22middleStyles[0]);
        GUI.Label(gUIResource.rects[34], S._("最后登录"), CommonText.str22middleStyles[0]);
        // Members come from GuildsMemberCache under the player's guild id, which RefreshData's
        // GetGuildMembers request fills. Until that entry exists, list stays null and no rows or
        // online count are drawn.
        int onlineCount = 0;
        List<GuildMember> list = null;
        if (GuildManager.PlayerGuild != null && GuildManager.GuildsMemberCache.ContainsKey(GuildManager.PlayerGuild.id))
        {
            list = GuildManager.GuildsMemberCache[GuildManager.PlayerGuild.id];
        }
        // Both flags stay false when there is no list, so the impeach button then shows only the
        // rules. With a list they start true and are cleared by active leaders in the loop.
        bool anyoneCanImpeach = false;
        bool viceCanImpeach = false;
        if (list != null)
        {
            anyoneCanImpeach = true;
            viceCanImpeach = true;
            int styleIndex = 9;
            GUI.BeginGroup(gUIResource.rects[47]);
            // Rows are drawn inside a group at rects[47]. Subtracting the group's origin turns the
            // row-0 rects into group-relative positions, and the slide's current position shifts
            // them vertically.
            float offsetX = -gUIResource.rects[47].x;
            float offsetY = this.member_slide.CurrSlidePos - gUIResource.rects[47].y;
            for (int i = 0; i < list.Count; i++)
            {
                // Styles are applied in order, so later rules override earlier ones. Online
                // members get 0 and offline members 9, the player's own row gets 11, and the
                // leader's row gets 5 over everything else.
                if (list[i].is_online)
                {
                    styleIndex = 0;
                    onlineCount++;
                }
                else
                {
                    styleIndex = 9;
                }
                if (list[i].id == PlayerManager.player.id)
                {
                    styleIndex = 11;
                }
                if (list[i].id == GuildManager.PlayerGuild.leader_id)
                {
                    styleIndex = 5;
                }
                Graphics.DrawTextureWithPixBorder(this.OffsetRect(gUIResource.rects[35], offsetX, offsetY), gUIResource.images[35], 10);
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[36], offsetX, offsetY), gUIResource.images[36]);
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[37], offsetX, offsetY), CommonIcon.ProfessorIcon[list[i].profession]);
                // A VIP icon is drawn only for levels above 0, picked by indexing the icon table
                // with the level.
                if(list[i].vip_lv > 0)
                {
                    GUI.DrawTexture(this.OffsetRect(gUIResource.rects[52], offsetX, offsetY), CommonTexture2.VipIcon[list[i].vip_lv]);
                }
                GUI.Label(this.OffsetRect(gUIResource.rects[39], offsetX, offsetY), list[i].name, CommonText.str20middleStyles[styleIndex]);
                GUI.Label(this.OffsetRect(gUIResource.rects[40], offsetX, offsetY), list[i].level.ToString(), CommonText.str20middleStyles[styleIndex]);
                // The duty caption is looked up in GuildBaseData.duty_infos by the member's
                // duty_type.
                GUI.Label(this.OffsetRect(gUIResource.rects[41], offsetX, offsetY), GuildManager.GuildBaseData.duty_infos[list[i].duty_type].name, CommonText.str20middleStyles[styleIndex]);
                GUI.Label(this.OffsetRect(gUIResource.rects[42], offsetX, offsetY), list[i].force_value.ToString(), CommonText.str20middleStyles[styleIndex]);
                // A rank of 0 or below shows the unranked text instead of a number.
                GUI.Label(this.OffsetRect(gUIResource.rects[43], offsetX, offsetY), (list[i].rank > 0) ? list[i].rank.ToString() : S._("未上榜"), CommonText.str20middleStyles[styleIndex]);
                GUI.Label(this.OffsetRect(gUIResource.rects[44], offsetX, offsetY), list[i].contribution_value.ToString(), CommonText.str20middleStyles[styleIndex]);
                GUI.Label(this.OffsetRect(gUIResource.rects[45], offsetX, offsetY), string.Format(S._("{0}天"), list[i].join_days), CommonText.str20middleStyles[styleIndex]);
                // A last login of 0 days shows a today label, more than 7 days shows a capped
                // label, and 1 to 7 days shows the number of days.
                if (list[i].last_login_days == 0)
                {
                    GUI.Label(this.OffsetRect(gUIResource.rects[46], offsetX, offsetY), S._("今天"), CommonText.str20middleStyles[styleIndex]);
                }
                else
                {
                    if (list[i].last_login_days > 7)
                    {
                        GUI.Label(this.OffsetRect(gUIResource.rects[46], offsetX, offsetY), S._("超过7天"), CommonText.str20middleStyles[styleIndex]);
                    }
                    else
                    {
                        GUI.Label(this.OffsetRect(gUIResource.rects[46], offsetX, offsetY), string.Format(S._("{0}天前"), list[i].last_login_days), CommonText.str20middleStyles[styleIndex]);
                    }
                }
                // The row button reacts only for other members, and only when the slide reports a
                // click. The slide is what tells a tap apart from a scroll drag.
                if (GUI.Button(this.OffsetRect(gUIResource.rects[48], offsetX, offsetY), string.Empty, CommonStyle.rectEmptyButtonStyle) && list[i].id != PlayerManager.player.id && this.member_slide.IsClick)
                {
                    // Starts from a copy of a shared base menu list, so adding items never changes
                    // that list. Chat or mail is then added depending on whether the member is
                    // online.
                    List<SocialMenuItem> menuItems = new List<SocialMenuItem>(SocialStaticInfo.AllSocialMenuItemLists[5]);
                    if (list[i].is_online)
                    {
                        menuItems.Add(SocialMenuItem.chat);
                    }
                    else
                    {
                        menuItems.Add(SocialMenuItem.mail);
                    }
                    // Find runs immediately, so the captured loop variable i still points at this
                    // row. The add-friend item appears only when the member is not already a
                    // friend.
                    if (SocialManager.Friends.Find((SocialBody item) => item.id == list[i].id) == null)
                    {
                        menuItems.Add(SocialMenuItem.addFriend);
                    }
                    // Management items need a strictly higher duty level than the member's. Among
                    // them, firing also needs the FireMember authority and the chairman transfer
                    // needs the player to be HuiZhang.
                    if (GuildManager.PlayerDuty.level > list[i].duty.level)
                    {
                        menuItems.Add(SocialMenuItem.changeJob);
                        if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.FireMember))
                        {
                            menuItems.Add(SocialMenuItem.fireMember);
                        }
                        if (GuildManager.PlayerDuty.type == GuildDutyType.HuiZhang)
                        {
                            menuItems.Add(SocialMenuItem.changeChairman);
                        }
                    }
                    // The member object is passed through the menu and cast back to GuildMember in
                    // OnManagerMember.
                    Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, list[i], new GameMenuGUI.OnCallBack(this.OnManagerMember), menuItems.ToArray(), string.Format("LV{0} {1}", list[i].level, list[i].name)));
                }
                // A member whose last login is within impeach_days_req counts as active. An active
                // HuiZhang blocks every impeachment, while an active FuHuiZhang blocks only the
                // anyone rule. Example: limit 7, leader away 10 days, vice away 3 days leaves only
                // a FuHuiZhang player able to impeach.
                if (list[i].last_login_days <= GuildManager.GuildBaseData.impeach_days_req)
                {
                    if (list[i].duty_type == GuildDutyType.HuiZhang)
                    {
                        anyoneCanImpeach = false;
                        viceCanImpeach = false;
                    }
                    if (list[i].duty_type == GuildDutyType.FuHuiZhang)
                    {
                        anyoneCanImpeach = false;
                    }
                }
                // Each row is one rects[48] height below the previous one.
                offsetY += gUIResource.rects[48].height;
            }
            
            // The scroll length is row height times row count. Example: 80 times 12 members gives
            // 960.
            this.member_slide.MaxLength = gUIResource.rects[48].height * list.Count;
            this.member_slide.DrawSlideBar(gUIResource.rects[47], 10f, null);
            GUI.EndGroup();
        }
        Graphics.DrawTextureWithPixBorder(gUIResource.rects[3], gUIResource.images[38], 10);
        if (list != null)
        {
            GUI.Label(gUIResource.rects[7], string.Format(S._("在线成员：{0}/{1}"), onlineCount, list.Count), CommonText.str20leftStyles[0]);
        }
        GUI.DrawTexture(gUIResource.rects[49], gUIResource.images[49]);
        // The player's contribution value is wrapped in a rich-text color tag before it is drawn.
        string text = string.Format("<color={0}>{1}</color>", CommonText.strTextColors[4], PlayerManager.player.iGongHuiGX.ToString());
        GUI.Label(gUIResource.rects[50], S._("我的可用贡献：") + text, CommonText.str20leftStyles[0]);
        // The leader sees a different button caption and confirm text from other members. Both
        // open QuitGuildEvent.
        if (GuildManager.PlayerGuild.leader_id == PlayerManager.player.id)
        {
            if (MyGUI.Button(gUIResource.rects[13], S._("解散公会"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                Control.guiManager.OpenGUI(new QuestionGUI(S._("您确定要解散当前公会?"), new GuildMainGUI.QuitGuildEvent(), false, -1f, true));
            }
        }
        else
        {
            if (MyGUI.Button(gUIResource.rects[13], S._("退出公会"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
            {
                Control.guiManager.OpenGUI(new QuestionGUI(S._("您确定要退出当前公会?\n<color=#ff0000ff>退出公会后贡献值将清零</color>"), new GuildMainGUI.QuitGuildEvent(), false, -1f, true));
            }
        }
        // This button only shows a timed tip and sends no request.
        if (MyGUI.Button(gUIResource.rects[11], S._("全服招募"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("系统暂未开放，敬请期待！"), false));
        }
        if (MyGUI.Button(gUIResource.rects[17], S._("查看申请"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
        {
            Control.guiManager.OpenGUI(new GuildApplysGUI());
        }
        if (GuildManager.isApplysNeedTips)
        {
            GUI.DrawTexture(gUIResource.rects[9], gUIResource.images[9]);
        }
        // Confirms impeachment when the anyone rule holds, or when the vice rule holds and the
        // player is FuHuiZhang. In every other case it explains the rules with impeach_days_req.
        // The cost line shows impeach_value_count_req and the economic value's name, looked up by
        // impeach_value_type_req.
        if (MyGUI.Button(gUIResource.rects[18], S._("弹劾"), CommonStyle.buttonStyle21, default(Color)))
        {
            if (!anyoneCanImpeach)
            {
                if (viceCanImpeach && GuildManager.PlayerDuty.type == GuildDutyType.FuHuiZhang)
                {
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("您确定要弹劾当前会长?\n<color=#ffff00ff>弹劾需要消耗{0}{1}</color>"), GuildManager.GuildBaseData.impeach_value_count_req, EnumManager.strEnumEconomicValue[(int)GuildManager.GuildBaseData.impeach_value_type_req]), new GuildMainGUI.ImpeachLeaderEvent(), false, -1f, true));
                    return;
                }
                Control.guiManager.OpenGUI(new ExplainGUI(string.Format(S._("1.当会长超过{0}天未登陆游戏时，副会长可以进行弹劾操作。\n2.当会长和副会长均超过{0}天未登陆游戏时，所有成员可以进行弹劾操作。\n3.弹劾成功后，原会长将降为成员，发起弹劾者成为会长。"), GuildManager.GuildBaseData.impeach_days_req), S._("弹劾说明"), 1f));
                return;
            }
            else
            {
                Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("您确定要弹劾当前会长?\n<color=#ffff00ff>弹劾需要消耗{0}{1}</color>"), GuildManager.GuildBaseData.impeach_value_count_req, EnumManager.strEnumEconomicValue[(int)GuildManager.GuildBaseData.impeach_value_type_req]), new GuildMainGUI.ImpeachLeaderEvent(), false, -1f, true));
            }
        }
    }

    /// <summary>
    /// Draws one scrolling row per benefit in GuildManager.GuildBenefits. The benefit type picks
    /// the row's button, and a row whose type has no case here shows only its name and description.
    /// </summary>
    private void DrawBenefits()
    {
        GUIResource gUIResource = this.guildBenefitsGUI;
        GUI.DrawTexture(gUIResource.rects[5], gUIResource.images[5]);
        GUI.BeginGroup(gUIResource.rects[47]);
        float offsetX = -gUIResource.rects[47].x;
        float offsetY = this.benefit_slide.CurrSlidePos - gUIResource.rects[47].y;
        for (int i = 0; i < GuildManager.GuildBenefits.Count; i++)
        {
            Graphics.DrawTextureWithPixBorder(this.OffsetRect(gUIResource.rects[35], offsetX, offsetY), gUIResource.images[35], 10);
            // The icon is drawn only once it has loaded, and Close frees it.
            if (GuildManager.GuildBenefits[i].Icon)
            {
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[20], offsetX, offsetY), GuildManager.GuildBenefits[i].Icon);
            }
            Graphics.DrawShockTexture(this.OffsetRect(gUIResource.rects[23], offsetX, offsetY), gUIResource.images[23], 1.5f, 10f);
            GUI.Label(this.OffsetRect(gUIResource.rects[46], offsetX, offsetY), GuildManager.GuildBenefits[i].name, CommonText.str22middleStyles[17]);
            GUI.Label(this.OffsetRect(gUIResource.rects[13], offsetX, offsetY), GuildManager.GuildBenefits[i].desc, CommonText.str20leftStyles[0]);
            switch (GuildManager.GuildBenefits[i].type)
            {
                // Treasury and Store open their windows. The store uses the guild's store_npc_id.
                case GuildBenefitType.Treasury:
                    if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("打开"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.benefit_slide.IsClick)
                    {
                        Control.guiManager.OpenGUI(new GuildTreasuryGUI());
                    }
                    break;
                case GuildBenefitType.Store:
                    if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("打开"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.benefit_slide.IsClick)
                    {
                        int store_npc_id = GuildManager.PlayerGuild.store_npc_id;
                        Control.guiManager.OpenGUI(new NPCBusinessGUI(store_npc_id, S._("公会商店")));
                    }
                    break;
                // Closes every open window, tracks the guild's spa NPC and, when the player is not
                // already in the guild home scene, logs into it with code 0.
                case GuildBenefitType.SPA:
                    if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("前往"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.benefit_slide.IsClick)
                    {
                        Control.guiManager.CloseAllGUI();
                        Control.npcManager.TrackNPC(GuildManager.PlayerGuild.spa_npc_id, false);
                        if (SceneManager.sceneCore.eSceneType != ComponentEngine.ESceneType.EGuildHome)
                        {
                            GuildManager.LoginGuildHome(true, 0, null);
                        }
                    }
                    break;
                // Shows gold and silver amounts. Claiming is enabled only when get_flag is 1 and
                // at least one amount is positive. A get_flag of 2 shows the claimed label, and
                // any other state shows a greyed claim button.
                case GuildBenefitType.Dividends:
                    GUI.DrawTexture(this.OffsetRect(gUIResource.rects[31], offsetX, offsetY), gUIResource.images[31]);
                    GUI.DrawTexture(this.OffsetRect(gUIResource.rects[27], offsetX, offsetY), gUIResource.images[27]);
                    GUI.Label(this.OffsetRect(gUIResource.rects[26], offsetX, offsetY), GuildManager.GuildBenefits[i].gold_coin_num.ToString(), CommonText.str20middleStyles[0]);
                    GUI.DrawTexture(this.OffsetRect(gUIResource.rects[1], offsetX, offsetY), gUIResource.images[31]);
                    GUI.DrawTexture(this.OffsetRect(gUIResource.rects[2], offsetX, offsetY), gUIResource.images[2]);
                    GUI.Label(this.OffsetRect(gUIResource.rects[6], offsetX, offsetY), GuildManager.GuildBenefits[i].silver_coin_num.ToString(), CommonText.str20middleStyles[0]);
                    if (GuildManager.GuildBenefits[i].get_flag == 1 && (GuildManager.GuildBenefits[i].silver_coin_num > 0 || GuildManager.GuildBenefits[i].gold_coin_num > 0))
                    {
                        if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.benefit_slide.IsClick)
                        {
                            // Benefit id 1 is sent for Dividends and id 2 for LandYields. These
                            // are fixed numbers chosen here, not read from the benefit.
                            GuildManager.PickGuildBenefit(true, 1, null);
                        }
                    }
                    else
                    {
                        if (GuildManager.GuildBenefits[i].get_flag == 2)
                        {
                            Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("已领取"), CommonText.str24middleStyles[10]);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("领取"), CommonText.str24middleStyles[10]);
                        }
                    }
                    break;
                // Same claim rule as Dividends, but without the coin amounts drawn in the row.
                case GuildBenefitType.LandYields:
                    if (GuildManager.GuildBenefits[i].get_flag == 1 && (GuildManager.GuildBenefits[i].silver_coin_num > 0 || GuildManager.GuildBenefits[i].gold_coin_num > 0))
                    {
                        if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("领取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.benefit_slide.IsClick)
                        {
                            GuildManager.PickGuildBenefit(true, 2, null);
                        }
                    }
                    else
                    {
                        if (GuildManager.GuildBenefits[i].get_flag == 2)
                        {
                            Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("已领取"), CommonText.str24middleStyles[10]);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("领取"), CommonText.str24middleStyles[10]);
                        }
                    }
                    break;
            }
            // The same can_get flag drives the red dot on the Benefit tag in DrawEnd.
            if (GuildManager.GuildBenefits[i].can_get)
            {
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[8], offsetX, offsetY), gUIResource.images[8]);
            }
            // Clicking the row's info area opens the benefit's context text under its name.
            if (GUI.Button(this.OffsetRect(gUIResource.rects[32], offsetX, offsetY), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.benefit_slide.IsClick)
            {
                Control.guiManager.OpenGUI(new ExplainGUI(GuildManager.GuildBenefits[i].context, GuildManager.GuildBenefits[i].name, 1f));
            }
            offsetY += gUIResource.rects[48].height;
        }
        // Scroll length is benefit count times row height, even when the list is empty.
        this.benefit_slide.MaxLength = GuildManager.GuildBenefits.Count * gUIResource.rects[48].height;
        this.benefit_slide.DrawSlideBar(gUIResource.rects[47], 10f, null);
        GUI.EndGroup();
        Graphics.DrawTextureWithPixBorder(gUIResource.rects[3], gUIResource.images[3], 10);
    }

    /// <summary>
    /// Draws one scrolling row per activity, with its time text, description and buttons, followed
    /// by a horizontal strip of reward icons.
    /// </summary>
    private void DrawActivities()
    {
        GUIResource gUIResource = this.guildActivityGUI;
        GUI.DrawTexture(gUIResource.rects[5], gUIResource.images[5]);
        GUI.BeginGroup(gUIResource.rects[47]);
        float offsetY = this.activity_slide.CurrSlidePos - gUIResource.rects[47].y;
        for (int i = 0; i < GuildManager.GuildActivities.Count; i++)
        {
            float offsetX = -gUIResource.rects[47].x;
            Graphics.DrawTextureWithPixBorder(this.OffsetRect(gUIResource.rects[35], offsetX, offsetY), gUIResource.images[35], 10);
            if (GuildManager.GuildActivities[i].Icon)
            {
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[20], offsetX, offsetY), GuildManager.GuildActivities[i].Icon);
            }
            // A transparent button on the icon area opens the activity's content text.
            if (MyGUI.Button(this.OffsetRect(gUIResource.rects[20], offsetX, offsetY), string.Empty, CommonStyle.rectEmptyButtonStyle, default(Color)) && this.activity_slide.IsClick)
            {
                Control.guiManager.OpenGUI(new ExplainGUI(GuildManager.GuildActivities[i].content, GuildManager.GuildActivities[i].name, 1f));
            }
            Graphics.DrawShockTexture(this.OffsetRect(gUIResource.rects[27], offsetX, offsetY), gUIResource.images[27], 1.5f, 10f);
            GUI.Label(this.OffsetRect(gUIResource.rects[17], offsetX, offsetY), GuildManager.GuildActivities[i].open_time_desc, CommonText.str20middleStyles[4]);
            GUI.Label(this.OffsetRect(gUIResource.rects[13], offsetX, offsetY), GuildManager.GuildActivities[i].desc, CommonText.str20upperleftStyles[0]);
            switch (GuildManager.GuildActivities[i].type)
            {
                // Mission opens TaskGUI with the fixed argument 1.
                case GuildActivityType.Mission:
                    if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("参与"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                    {
                         Control.guiManager.OpenGUI(new TaskGUI(1));                     
                    }
                    break;
                // HomeLoot has two buttons. The left one is for attacking: in states other than 1
                // and 3 it becomes a start button for holders of the StartPlunder authority and is
                // greyed for everyone else. The right one, for defending, is enabled in states 2
                // and 3. State 3 enables both, with codes 2 and 1.
                case GuildActivityType.HomeLoot:
                {
                        if (GuildManager.GuildActivities[i].state != 1 && GuildManager.GuildActivities[i].state != 3)
                        {
                            if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.StartPlunder))
                            {
                                if (MyGUI.Button(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), S._("发起"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                                {
                                    // The guild picked in the rank window comes back through
                                    // OnSelectRobTarget, which asks for confirmation before any
                                    // request is sent.
                                    Control.guiManager.OpenGUI(new GuildRankGUI(S._("选择掠夺公会"), S._("掠夺"), false, new GuildRankGUI.OnSelectGuild(this.OnSelectRobTarget)));
                                }
                            }
                            else
                            {
                                Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                                MyGUI.Label(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), S._("参战"), CommonText.str24middleStyles[10]);
                            }
                        }
                        else
                        {
                            if (MyGUI.Button(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), S._("参战"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                            {
                                GuildManager.LoginGuildHome(true, 2, null);
                            }
                            GUI.DrawTexture(this.OffsetRect(gUIResource.rects[11], offsetX, offsetY), gUIResource.images[8]);
                        }
                        if (GuildManager.GuildActivities[i].state == 2 || GuildManager.GuildActivities[i].state == 3)
                        {
                            if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("防守"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                            {
                                GuildManager.LoginGuildHome(true, 1, null);
                            }
                            GUI.DrawTexture(this.OffsetRect(gUIResource.rects[8], offsetX, offsetY), gUIResource.images[8]);
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                            MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("防守"), CommonText.str24middleStyles[10]);
                        }
                        break;
                    }
                // HomeBoss and HomeRobber always offer a view window. Joining is enabled only in
                // state 1, with home codes 3 and 4.
                case GuildActivityType.HomeBoss:
                    if (MyGUI.Button(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), S._("查看"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                    {
                        Control.guiManager.OpenGUI(new GuildHomeBossGUI());
                    }
                    if (GuildManager.GuildActivities[i].state == 1)
                    {
                        if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("参战"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                        {
                            GuildManager.LoginGuildHome(true, 3, null);
                        }
                        GUI.DrawTexture(this.OffsetRect(gUIResource.rects[8], offsetX, offsetY), gUIResource.images[8]);
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("参战"), CommonText.str24middleStyles[10]);
                    }
                    break;
                case GuildActivityType.HomeRobber:
                    if (MyGUI.Button(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), S._("查看"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                    {
                        Control.guiManager.OpenGUI(new GuildHomeRoberGUI());
                    }
                    if (GuildManager.GuildActivities[i].state == 1)
                    {
                        if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("参战"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                        {
                            GuildManager.LoginGuildHome(true, 4, null);
                        }
                        GUI.DrawTexture(this.OffsetRect(gUIResource.rects[8], offsetX, offsetY), gUIResource.images[8]);
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("参战"), CommonText.str24middleStyles[10]);
                    }
                    break;
                // LandWar, Arena and ArenaCS share one rule. Viewing is enabled for any state
                // above 0 and always opens the same DragonTigerMatch tree. Joining is enabled only
                // in state 1 and opens a battle config for this activity.
                case GuildActivityType.LandWar:
                case GuildActivityType.Arena:
                case GuildActivityType.ArenaCS:
                    if (GuildManager.GuildActivities[i].state > 0)
                    {
                        if (MyGUI.Button(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), S._("查看"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                        {
                            Control.guiManager.OpenGUI(new MatchTreeGUI(GuildManager.DragonTigerMatch));
                        }
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(this.OffsetRect(gUIResource.rects[21], offsetX, offsetY), S._("查看"), CommonText.str24middleStyles[10]);
                    }
                    if (GuildManager.GuildActivities[i].state == 1)
                    {
                        if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("参战"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.activity_slide.IsClick)
                        {
                            Control.guiManager.OpenGUI(new BattleConfigGUI(new GuildBattleConfigEvent(GuildManager.GuildActivities[i])));
                        }
                        GUI.DrawTexture(this.OffsetRect(gUIResource.rects[8], offsetX, offsetY), gUIResource.images[8]);
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                        MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("参战"), CommonText.str24middleStyles[10]);
                    }
                    break;
            }
            GUI.Label(this.OffsetRect(gUIResource.rects[46], offsetX, offsetY), S._("可获得奖励:"), CommonText.str24leftStyles[4]);
            // Every reward is drawn at rects[9] and moved right by one rects[7] width per icon,
            // through offsetX.
            for (int j = 0; j < GuildManager.GuildActivities[i].rewards.Count; j++)
            {
                Graphics.DrawRewardInfo(this.OffsetRect(gUIResource.rects[9], offsetX, offsetY), GuildManager.GuildActivities[i].rewards[j], false);
                // Clicks count only when the slide reports a click. They play a sound and open the
                // reward's detail view.
                if (GUI.Button(this.OffsetRect(gUIResource.rects[9], offsetX, offsetY), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.activity_slide.IsClick)
                {
                    Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
                    Control.packageManager.ViewReward(GuildManager.GuildActivities[i].rewards[j]);
                }
                // Reward icons advance horizontally by offsetX. offsetX is reset at the start of each
                // row, so this does not leak into the next row.
                offsetX += gUIResource.rects[7].width;
            }
            offsetY += gUIResource.rects[48].height;
        }
        this.activity_slide.MaxLength = GuildManager.GuildActivities.Count * gUIResource.rects[48].height;
        this.activity_slide.DrawSlideBar(gUIResource.rects[47], 10f, null);
        GUI.EndGroup();
        Graphics.DrawTextureWithPixBorder(gUIResource.rects[3], gUIResource.images[3], 10);
    }

    /// <summary>
    /// Draws one scrolling row per facility with its level, upgrade requirement, cost and stats. A
    /// footer shows the guild's remaining silver and gold.
    /// </summary>
    private void DrawFacilities()
    {
        GUIResource gUIResource = this.guildFacilityGUI;
        GUI.DrawTexture(gUIResource.rects[5], gUIResource.images[5]);
        GUI.BeginGroup(gUIResource.rects[47]);
        float offsetX = -gUIResource.rects[47].x;
        float offsetY = this.facilities_slide.CurrSlidePos - gUIResource.rects[47].y;
        for (int i = 0; i < GuildManager.GuildFacilities.Count; i++)
        {
            GuildFacility guildFacility = GuildManager.GuildFacilities[i];
            // canUpgrade starts true and is cleared in three cases: the facility is at max level
            // (requirement 0 or below), the guild level is below the requirement, or the guild
            // cannot pay the cost. Example: requirement 5 with a level 4 guild disables the
            // button.
            bool canUpgrade = true;
            GUI.DrawTexture(this.OffsetRect(gUIResource.rects[35], offsetX, offsetY), gUIResource.images[35]);
            if (guildFacility.Icon)
            {
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[20], offsetX, offsetY), guildFacility.Icon);
            }
            Graphics.DrawShockTexture(this.OffsetRect(gUIResource.rects[34], offsetX, offsetY), gUIResource.images[34], 1.5f, 10f);
            if (GUI.Button(this.OffsetRect(gUIResource.rects[32], offsetX, offsetY), string.Empty, CommonStyle.rectEmptyButtonStyle) && this.facilities_slide.IsClick)
            {
                Control.guiManager.OpenGUI(new ExplainGUI(guildFacility.desc, guildFacility.name, 1f));
            }
            GUI.Label(this.OffsetRect(gUIResource.rects[13], offsetX, offsetY), string.Format("{0}[Lv.{1}]", guildFacility.name, guildFacility.level), CommonText.str20leftStyles[17]);
            if (guildFacility.upgrade_guild_lv_req > 0)
            {
                string text = string.Format(S._("公会达到{0}级"), guildFacility.upgrade_guild_lv_req);
                GUI.Label(this.OffsetRect(gUIResource.rects[24], offsetX, offsetY), S._("升级需求：") + text, CommonText.str18leftStyles[10]);
                if (guildFacility.upgrade_guild_lv_req > GuildManager.PlayerGuild.level)
                {
                    canUpgrade = false;
                }
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[31], offsetX, offsetY), gUIResource.images[31]);
                // A cost type of 1 is paid in gold and any other value in silver. An unaffordable
                // cost is drawn in style 7 and also disables the upgrade.
                if (guildFacility.upgrade_cost_type == 1)
                {
                    GUI.DrawTexture(this.OffsetRect(gUIResource.rects[27], offsetX, offsetY), gUIResource.images[27]);
                    if (guildFacility.upgrade_cost_count > GuildManager.PlayerGuild.gold_coin_num)
                    {
                        GUI.Label(this.OffsetRect(gUIResource.rects[26], offsetX, offsetY), guildFacility.upgrade_cost_count.ToString(), CommonText.str18middleStyles[7]);
                        canUpgrade = false;
                    }
                    else
                    {
                        GUI.Label(this.OffsetRect(gUIResource.rects[26], offsetX, offsetY), guildFacility.upgrade_cost_count.ToString(), CommonText.str18middleStyles[0]);
                    }
                }
                else
                {
                    GUI.DrawTexture(this.OffsetRect(gUIResource.rects[27], offsetX, offsetY), gUIResource.images[29]);
                    if (guildFacility.upgrade_cost_count > GuildManager.PlayerGuild.silver_coin_num)
                    {
                        GUI.Label(this.OffsetRect(gUIResource.rects[26], offsetX, offsetY), guildFacility.upgrade_cost_count.ToString(), CommonText.str18middleStyles[7]);
                        canUpgrade = false;
                    }
                    else
                    {
                        GUI.Label(this.OffsetRect(gUIResource.rects[26], offsetX, offsetY), guildFacility.upgrade_cost_count.ToString(), CommonText.str18middleStyles[0]);
                    }
                }
            }
            else
            {
                canUpgrade = false;
                // An upgrade_guild_lv_req of 0 or below is treated as max level.
                GUI.Label(this.OffsetRect(gUIResource.rects[24], offsetX, offsetY), string.Format(S._("已满级"), guildFacility.upgrade_guild_lv_req), CommonText.str20leftStyles[1]);
            }
            // A stat is drawn only when its value is 0 or above. A next value above 0 shows
            // current and next; otherwise the current value is shown with a full marker.
            if (guildFacility.max_hp >= 0)
            {
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[36], offsetX, offsetY), gUIResource.images[36]);
                if (guildFacility.next_max_hp > 0)
                {
                    GUI.Label(this.OffsetRect(gUIResource.rects[17], offsetX, offsetY), string.Format("{0}—>{1}", guildFacility.max_hp, guildFacility.next_max_hp), CommonText.str18leftStyles[17]);
                }
                else
                {
                    GUI.Label(this.OffsetRect(gUIResource.rects[17], offsetX, offsetY), string.Format(S._("{0}(满)"), guildFacility.max_hp), CommonText.str18leftStyles[17]);
                }
            }
            if (guildFacility.attack_value >= 0)
            {
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[37], offsetX, offsetY), gUIResource.images[37]);
                if (guildFacility.next_attack_value > 0)
                {
                    GUI.Label(this.OffsetRect(gUIResource.rects[40], offsetX, offsetY), string.Format("{0}—>{1}", guildFacility.attack_value, guildFacility.next_attack_value), CommonText.str18leftStyles[17]);
                }
                else
                {
                    GUI.Label(this.OffsetRect(gUIResource.rects[40], offsetX, offsetY), string.Format(S._("{0}(满)"), guildFacility.attack_value), CommonText.str18leftStyles[17]);
                }
            }
            if (guildFacility.defend_value >= 0)
            {
                GUI.DrawTexture(this.OffsetRect(gUIResource.rects[39], offsetX, offsetY), gUIResource.images[39]);
                if (guildFacility.next_defend_value > 0)
                {
                    GUI.Label(this.OffsetRect(gUIResource.rects[41], offsetX, offsetY), string.Format("{0}—>{1}", guildFacility.defend_value, guildFacility.next_defend_value), CommonText.str18leftStyles[17]);
                }
                else
                {
                    GUI.Label(this.OffsetRect(gUIResource.rects[41], offsetX, offsetY), string.Format(S._("{0}(满)"), guildFacility.defend_value), CommonText.str18leftStyles[17]);
                }
            }
            if (canUpgrade)
            {
                if (MyGUI.Button(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("升级"), CommonStyle.buttonStyle, CommonText.outLineColors[1]) && this.facilities_slide.IsClick)
                {
                    // The confirm names the cost in the matching currency and the facility.
                    // UpgradeFacility receives the type captured here.
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("您确定花费<color=yellow>{0}{1}</color>的公会资金用于升级\n<color=green>[{2}]</color>?"), guildFacility.upgrade_cost_count, (guildFacility.upgrade_cost_type == 1) ? S._("金币") : S._("银币"), guildFacility.name), new GuildMainGUI.UpgradeFacility(guildFacility.type), false, -1f, true));
                }
            }
            else
            {
                Graphics.DrawGrayTexture(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(this.OffsetRect(gUIResource.rects[18], offsetX, offsetY), S._("升级"), CommonText.str24middleStyles[10]);
            }
            offsetY += gUIResource.rects[48].height;
        }
        this.facilities_slide.MaxLength = GuildManager.GuildFacilities.Count * gUIResource.rects[48].height;
        this.facilities_slide.DrawSlideBar(gUIResource.rects[47], 10f, null);
        GUI.EndGroup();
        Graphics.DrawTextureWithPixBorder(gUIResource.rects[3], gUIResource.images[3], 10);
        GUI.Label(gUIResource.rects[25], S._("公会剩余资金："), CommonText.str22leftStyles[0]);
        GUI.DrawTexture(gUIResource.rects[10], gUIResource.images[31]);
        GUI.DrawTexture(gUIResource.rects[29], gUIResource.images[29]);
        // The footer shows the same guild funds that the cost checks above compared against.
        GUI.Label(gUIResource.rects[28], GuildManager.PlayerGuild.silver_coin_num.ToString(), CommonText.str20middleStyles[0]);
        GUI.DrawTexture(gUIResource.rects[38], gUIResource.images[31]);
        GUI.DrawTexture(gUIResource.rects[22], gUIResource.images[27]);
        GUI.Label(gUIResource.rects[21], GuildManager.PlayerGuild.gold_coin_num.ToString(), CommonText.str20middleStyles[0]);
    }

    /// <summary>
    /// Callback for the member row menu. obj is the GuildMember that DrawMember passed in. Menu
    /// items with no case here do nothing.
    /// </summary>
    private void OnManagerMember(SocialMenuItem menu_item, int item_index, object obj)
    {
        GuildMember guildMember = (GuildMember)obj;
        switch (menu_item)
        {
            case SocialMenuItem.checkMember:
            {
                Control.playerManager.RequestOtherPlayerData(true, guildMember.id, null);
                break;
            }
            case SocialMenuItem.chat:
            {
                ChatSystemGUI.SetToPrivateChat(guildMember.id, guildMember.name, guildMember.profession);
                break;
            }
            case SocialMenuItem.mail:
            {
                SocialGUI.WriteMailToPlayer(guildMember.id, guildMember.name, null);
                break;
            }
            case SocialMenuItem.addFriend:
            {
                SocialManager.Add(true, guildMember.name, guildMember.id, 1, null);
                break;
            }
            // Builds a submenu of duties sorted by type. It keeps only duties below the player's
            // own level, and leaves out XinChengYuan, ChengYuan and the member's current duty.
            // Each kept duty is mapped to its menu item through GuildDutyTypeToSocialMenuItem.
            case SocialMenuItem.changeJob:
            {
                List<SocialMenuItem> menuItems = new List<SocialMenuItem>();
                List<GuildDuty> duties = new List<GuildDuty>(GuildManager.GuildBaseData.duty_infos.Values);
                duties.Sort((GuildDuty d1, GuildDuty d2) => d1.type.CompareTo(d2.type));
                for (int i = 0; i < duties.Count; i++)
                {
                    if (duties[i].level < GuildManager.PlayerDuty.level && duties[i].type != GuildDutyType.XinChengYuan && duties[i].type != GuildDutyType.ChengYuan && duties[i].type != guildMember.duty_type)
                    {
                        menuItems.Add(GuildManager.GuildDutyTypeToSocialMenuItem[duties[i].type]);
                    }
                }
                // The cancel item is offered only when the member holds a duty other than
                // XinChengYuan or ChengYuan. Choosing it reaches OnAdjustDuty like any other item.
                if (guildMember.duty_type != GuildDutyType.XinChengYuan && guildMember.duty_type != GuildDutyType.ChengYuan)
                {
                    menuItems.Add(SocialMenuItem.cancel);
                }
                Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, guildMember, new GameMenuGUI.OnCallBack(this.OnAdjustDuty), menuItems.ToArray(), string.Format("LV{0} {1}", guildMember.level, guildMember.name)));
                break;
            }
            case SocialMenuItem.fireMember:
            {
                Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("您确定要开除[{0}]?"), guildMember.name), new GuildMainGUI.FireMemberEvent(guildMember.id), false, -1f, true));
                break;
            }
            case SocialMenuItem.changeChairman:
            {
                // Only a FuHuiZhang can receive the leader role. Any other target gets a red tip,
                // and no request is sent.
                if (guildMember.duty_type != GuildDutyType.FuHuiZhang)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("无法将会长职位转换给非副会长成员"), Color.red, false));
                }
                else
                {
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("您确定要将会长职位转让给[{0}]?\n(转移后您将成为副会长)"), guildMember.name), new GuildMainGUI.DemiseEvent(guildMember.id), false, -1f, true));
                }
                break;
            }
            // Appends the name to whatever is already in the chat input, then opens the chat
            // window.
            case SocialMenuItem.copyName:
            {
                ChatMainGUI.Instance.InputContent += guildMember.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
            }
        }
    }

    /// <summary>
    /// Maps the picked menu item back to a duty type and looks for a duty with that type. A match
    /// sends LicenceChange with the type's byte value as text. When no duty matches, the text "-1"
    /// is sent for the member.
    /// </summary>
    private void OnAdjustDuty(SocialMenuItem menu_item, int item_index, object obj)
    {
        GuildMember guildMember = (GuildMember)obj;
        List<GuildDuty> duties = new List<GuildDuty>(GuildManager.GuildBaseData.duty_infos.Values);
        GuildDuty guildDuty = duties.Find((GuildDuty item) => item.type == GuildManager.SocialMenuItemToGuildDutyType[menu_item]);
        if (guildDuty != null)
        {
            GuildManager.ManageGuild(true, GuildManageType.LicenceChange, ((byte)guildDuty.type).ToString(), guildMember.id, null);
            return;
        }
        GuildManager.ManageGuild(true, GuildManageType.LicenceChange, (-1).ToString(), guildMember.id, null);
    }

    /// <summary>
    /// The entered text is sent unchanged as the new notice, with -1 in the id slot.
    /// </summary>
    private void OnChangeNotice(string content)
    {
        GuildManager.ManageGuild(true, GuildManageType.ChangeNotice, content, -1, null);
    }

    /// <summary>
    /// An empty name shows a red tip and sends nothing. Any other name opens a confirm that shows
    /// the rename cost and carries the name in ChangeNameEvent.
    /// </summary>
    private void OnChangeName(string name)
    {
        if (name.Length == 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("公会名称不能为空"), Color.red, false));
            return;
        }
        Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("确定将公会名改为[{0}]?\n\n消耗[{1}]x{2}"), name, PlayerManager.modifyGuildNameCost.strName, PlayerManager.modifyGuildNameCost.iCurStack), new GuildMainGUI.ChangeNameEvent(name), false, -1f, true));
    }

    /// <summary>
    /// Called by the rank window opened from the HomeLoot row. The chosen guild name is shown in
    /// the confirm, and its id is stored in RobOtherAsk.
    /// </summary>
    private void OnSelectRobTarget(long guild_id, string guild_name)
    {
        Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("是否对<color=green>[{0}]</color>公会发起掠夺？"), guild_name), new GuildMainGUI.RobOtherAsk(guild_id), false, -1f, true));
    }

    public int CurrentClickButton()
    {
        // Always returns -1.
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        // Returns the same GuiData instance the window uses, so changes the caller makes to it
        // affect this window.
        return this.guiData;
    }

    public void GUIEvent(int eventType)
    {
    }

    /// <summary>
    /// The chained assignment gives all four slides' Enable and guiData.isFocus the same value. An
    /// unfocused window therefore neither scrolls nor passes Action's focus check.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        Slide memberSlide = this.member_slide;
        this.guiData.isFocus = (this.benefit_slide.Enable = (this.activity_slide.Enable = (this.facilities_slide.Enable = (memberSlide.Enable = ok))));
    }
}
