/*
 * Draws and runs a two-tab window: a social tab that lists friends, nearby players, recent
 * contacts, friend applications, enemies and the blacklist, and a mail tab with new and old mail
 * lists, a mail reader and a mail composer. Draw calls WindowFunc each frame, which keeps the tab
 * bar and hands off to DrawSocial or DrawMail. Row buttons store the clicked SocialBody in
 * select_social_body and then raise an event code through GUIEvent, which turns it into
 * SocialManager, MailManager or chat calls. Action passes input to the Slide of the visible tab,
 * and DrawSocialList asks for more pages of six bodies when the view scrolls past what has been
 * requested, tracked per list in already_load_counts and list_page_index. Init must run before
 * Draw, Action or SetFoucs, since it builds the resources and both slides, and the static
 * mail_to_send draft is shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// Implements IGUI; the public members are the entry points used from outside, and GUIEvent also
/// accepts the event codes defined below.
/// </summary>
public class SocialGUI: IGUI {
    /// <summary>
    /// Event codes handled by GUIEvent. Several of these constants are also used in this class as
    /// plain indices into resource rects, images and style arrays, so changing a value also moves
    /// what is drawn.
    /// </summary>
    public const int EVENT_CLOSE = 0;						//关闭社交界面
    public const int EVENT_BLESS = 2;						//祝福
    public const int EVENT_CHAT = 3;						//聊天
    public const int EVENT_ADD_FRD = 4;						//加好友
    public const int EVENT_REFUSE = 5;						//拒绝申请
    public const int EVENT_ACCEPT = 6;						//同意申请
    public const int EVENT_RM_BLACK = 7;					//移除黑名单
    public const int EVENT_ADD_FRD_BY_NAME = 8;				//按名字添加好友
    public const int EVENT_ONEKEY_BLESS = 9;				//一键祝福
    public const int EVENT_CLEAR_APPLIES = 10;				//清空好友申请列表
    public const int EVENT_ACCEPT_APPLIES = 11;
    public const int EVENT_ADD_BLC_BY_NAME = 12;			//按名字添加黑名单
    public const int EVENT_COLLECT_PRECIOUS = 13;			//获取宝藏
    public const int EVENT_COLLECT_ATTACHMENTS = 14;		//收取附件
    public const int EVENT_WRITER_FRIEND = 15;				//写邮件界面选择好友

    /// <summary>
    /// Local snapshot of nearby players, filled by SocialManager.CollectNears only when the Nearby
    /// tab is clicked. It is not one of the SocialManager lists, so it has no entry in the paging
    /// maps below.
    /// </summary>
    List<SocialBody> nears = new List<SocialBody>();		//附近的人
    /// <summary>
    /// 0 shows the social tab and 1 the mail tab; it indexes tag_names and is clamped to that range
    /// in the constructor.
    /// </summary>
    int gui_tag = 0;
    readonly string[] tag_names = new string[] {
        S._("好友"),
        S._("邮件") 
    };
    /// <summary>
    /// Index into both social_names and social_tag_map, so those two arrays must keep the same
    /// length and order.
    /// </summary>
    int select_social_tag_index = 0;
    readonly string[] social_names = new string[]{
        S._("好友"), 
        S._("附近的人"), 
        S._("最近联系"), 
        S._("好友申请"), 
        S._("仇人"), 
        S._("黑名单")
    };
	/// <summary>
	/// Maps each social tab position to the SocialType that DrawSocial and DrawSocialList switch
	/// on.
	/// </summary>
	readonly SocialType[] social_tag_map = new SocialType[] {
        SocialType.Friend, 
        SocialType.Nearby,
        SocialType.Contact,
        SocialType.Apply,
        SocialType.Enemy,
        SocialType.Black
    };

    GuiData guiData;
    GUIResource guiRes;
	Slide slide;
	/// <summary>
	/// Set by a row button just before it raises an event; the per-body cases in GUIEvent read it,
	/// so it must be assigned before those events fire.
	/// </summary>
	SocialBody select_social_body;
	/// <summary>
	/// Created for each instance when it is constructed and destroyed in Close; neither Init nor
	/// Open recreates it.
	/// </summary>
	Material add_material = new Material(Shader.Find("TalraLia/UI Effect/Alpha Blended"));
    /// <summary>
    /// Number of rows already requested for each SocialManager list, keyed by the list object
    /// itself. DrawSocialList adds 6 per page request, and a list that is not a key (such as nears)
    /// falls back to its own Count.
    /// </summary>
    Dictionary<List<SocialBody>, int> already_load_counts = new Dictionary<List<SocialBody>, int> {
            {SocialManager.Friends, 0},
            {SocialManager.Blacks, 0},
            {SocialManager.Enemies, 0},
            {SocialManager.Contacts, 0},
            {SocialManager.Teammates, 0},
            {SocialManager.Applies, 0},
    };
	/// <summary>
	/// Total count for the current social tab, copied from SocialManager.CurrentSocialBodyCount in
	/// DrawSocial each frame before DrawSocialList compares against it.
	/// </summary>
	int need_load_count;
    /// <summary>
    /// Next page number to request for each list, post-incremented on each request;
    /// OnAddFriendByOther resets the Applies entry to 0.
    /// </summary>
    Dictionary<List<SocialBody>, byte> list_page_index = new Dictionary<List<SocialBody>, byte> {
            {SocialManager.Friends, 0},
            {SocialManager.Blacks, 0},
            {SocialManager.Enemies, 0},
            {SocialManager.Contacts, 0},
            {SocialManager.Teammates, 0},
            {SocialManager.Applies, 0},
    };
	
	
    GUIResource mailRes;
    GUIResource mailContentRes;
    GUIResource mailWriteRes;
    readonly string[] mail_tags = new string[] {
        S._("新邮件"), 
        S._("历史邮件"), 
        S._("写邮件") 
    };
    /// <summary>
    /// 0 is new mail, 1 is history and 2 is the composer; it is cast to byte when passed to
    /// MailManager.GetMailList.
    /// </summary>
    int selected_mail_tag =0;
	/// <summary>
	/// When non-null, DrawMail shows this mail in the reader instead of a list, and no mail tab is
	/// drawn as selected.
	/// </summary>
	Mail selected_mail;
	Slide mail_slide;
	/// <summary>
	/// Built once on the first DrawMail call from a copy of a shared style, with clipping turned on
	/// so long text is cut at its rect; DrawMailContent and DrawWriteMail run only after that.
	/// </summary>
	GUIStyle mail_content_style;
	
	/// <summary>
	/// Static draft, so it outlives Close and is shared by every SocialGUI; WriteMailToPlayer,
	/// SetMailReceiver and the composer all edit this one Mail.
	/// </summary>
	public static Mail mail_to_send = new Mail();
	
    /// <summary>
    /// Clamps the starting tab to 0..1, so for example 5 becomes 1 and -3 becomes 0.
    /// </summary>
    public SocialGUI(int init_tag=0) {
        gui_tag = Mathf.Clamp(init_tag, 0, tag_names.Length-1);
    }
	
    /// <summary>
    /// Registers only guiRes with the gui manager's resource list.
    /// </summary>
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Builds the four resources and sizes the window from guiRes. Both slides receive their list
    /// rects shifted by the window origin (guiData.x, guiData.y), while the drawing code uses the
    /// same rects unshifted inside the group that Draw opens at that origin. mail_slide also uses
    /// the origin from guiRes, not from mailRes.
    /// </summary>
    public void Init() {
        guiRes = new GUIResource("SocialGUI");
        mailRes = new GUIResource("MailBoxGUI");
        mailContentRes = new GUIResource("MailContentGUI");
        mailWriteRes = new GUIResource("MailWriteGUI");
        guiData = new GuiData();
        guiData.isShow = false;
		guiData.id = GUIDef.GUI_SocialGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;
		slide = new Slide(OffsetRect(guiRes.rects[57], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown);
		mail_slide = new Slide(OffsetRect(mailRes.rects[16], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown);
        SocialManager.InitPrecious();
    }

	/// <summary>
	/// Reuses the open SocialGUI if the manager finds one, otherwise opens a new one starting on
	/// the mail tab. It then switches to the composer with the given receiver. A non-null subject
	/// replaces the draft subject and empties the content; a null subject leaves the draft as it
	/// is.
	/// </summary>
	public static void WriteMailToPlayer(int player_id, string player_name, string subject=null)
	{
        SocialGUI sg = (SocialGUI)Control.guiManager.FindGUI(GUIDef.GUI_SocialGUI);
        if (null == sg)
        {
            sg = new SocialGUI(1);
            Control.guiManager.OpenGUI(sg);
        }
        // SetMailReceiver forces gui_tag 1 and the composer tab, so the composer shows even when
        // the window was already open on the social tab.
        sg.SetMailReceiver(new SocialBody {id=player_id, name=player_name}, SocialType.UnKnow);
        if (subject != null)
        {
            mail_to_send.subject = subject;
            mail_to_send.content = string.Empty;
        }
	}
	
    /// <summary>
    /// Only requests counts and shows the window; it does not call Init.
    /// </summary>
    public void Open() {
        SocialManager.GetCount();
        guiData.isShow = true;
    }

    /// <summary>
    /// Hides the window, frees the four resources and releases the attachment icons that
    /// DrawMailContent loaded. It then sets the notification badge and destroys the material.
    /// </summary>
    public void Close() {
        guiData.isShow = false;
        guiRes.Free();
		mailRes.Free();
		mailContentRes.Free();
		mailWriteRes.Free();
        // Icons are loaded only for attachments of fully loaded mails shown in the reader, so only
        // mails marked full_loaded with a non-null attachments list are walked, in both the new
        // and the old list.
        for(int j=0;j<MailManager.NewMailList.Count;j++)
        {
            if(MailManager.NewMailList[j].full_loaded && MailManager.NewMailList[j].attachments != null)
            {
               for(int i=0;i<MailManager.NewMailList[j].attachments.Count;i++)
               {
                  if(MailManager.NewMailList[j].attachments[i].texIcon)
                     Resource.FreeIcon(MailManager.NewMailList[j].attachments[i].strIcon);
               }
            }
        }
        for(int j=0;j<MailManager.OldMailList.Count;j++)
        {
            if(MailManager.OldMailList[j].full_loaded && MailManager.OldMailList[j].attachments != null)
            {
               for(int i=0;i<MailManager.OldMailList[j].attachments.Count;i++)
               {
                  if(MailManager.OldMailList[j].attachments[i].texIcon)
                     Resource.FreeIcon(MailManager.OldMailList[j].attachments[i].strIcon);
               }
            }
        }

        // Badge number = pending applications + 1 if the treasure can be picked + new mail count;
        // for example 2 applies, a ready treasure and 3 new mails give 6.
        Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, SocialManager.CurrentSocialBodyCount[SocialType.Apply]+( SocialManager.PreciousCanPick?1:0) + MailManager.NewMailCount);
        Object.DestroyImmediate(add_material);
    }

    /// <summary>
    /// Feeds input only to the slide of the visible tab, and only while the window is both focused
    /// and shown.
    /// </summary>
    public void Action() {
        if (guiData.isFocus && guiData.isShow) {
			switch(gui_tag)
			{
			case 0: //社交
				slide.Update();
				break;
			case 1: //邮件
				mail_slide.Update();
				break;
			}
        }
    }

    /// <summary>
    /// The group places all rects used by WindowFunc relative to the window origin.
    /// </summary>
    public void Draw() {
        if (guiData != null && guiData.isShow) {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the close button, title, frames and tab bar, shows red dots, and on a tab change plays
    /// a sound and refreshes mail. It then draws the chosen tab's content.
    /// </summary>
    void WindowFunc(int id) {
        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle)) {	//close button
			GUIEvent(EVENT_CLOSE);
		}
        MyGUI.Label(guiRes.rects[65], S._("社交"), CommonText.str30leftStyles[0]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[54], guiRes.images[54], 30);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 30);
        // Here EVENT_WRITER_FRIEND and EVENT_ACCEPT_APPLIES serve only as rect indices 15 and 11,
        // drawn with the same bordered image as rect 4.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[EVENT_WRITER_FRIEND], guiRes.images[4], 30);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[EVENT_ACCEPT_APPLIES], guiRes.images[4], 30);

        // Keeps the tab from before the grid so that a change made this frame can be detected
        // below.
        int index = gui_tag;
        // One column of cells, each the size of rects[39], stacked vertically: with two tags the
        // grid is twice that rect's height.
        Rect rext = new Rect(guiRes.rects[39].x, guiRes.rects[39].y, guiRes.rects[39].width, guiRes.rects[39].height * tag_names.Length);
        gui_tag = MyGUI.SelectionGrid(rext, gui_tag, tag_names, 1, CommonStyle.buttonStyle3);
		
		// Red dot on the social tab: applications plus 1 for a ready treasure. With 0 applications
		// and a ready treasure the count is 1, so the dot is drawn.
		int count = SocialManager.CurrentSocialBodyCount[SocialType.Apply] + (SocialManager.PreciousCanPick ? 1 : 0);
		if(count > 0)
		{
			GUI.DrawTexture(guiRes.rects[68], guiRes.images[68]);
		}
		if(MailManager.NewMailCount > 0)
		{
			GUI.DrawTexture(guiRes.rects[70], guiRes.images[68]);
		}
		
		// Switching to the mail tab asks the server again for the list of the current mail tab;
		// switching back to social requests nothing.
		if(index != gui_tag)
		{
            Control.audioManager.PlaySound("yx_ui_tabqiehuan");
            switch (gui_tag)
            {
                case 0:
                    break;
                case 1:
                    MailManager.GetMailList(true, (byte)selected_mail_tag);
                    break;
            }
		}
		
        switch (gui_tag) {
			case 0://社交
				DrawSocial();
				break;
			case 1://邮件
				DrawMail();
				break;
        }
    }
	
	/// <summary>
	/// Draws the six tab buttons inside the group at rects[6], with offx and offy turning the
	/// window-relative rects[2] and rects[3] into group-relative ones and moving one rects[5].width
	/// to the right per tab, so tab i sits at rects[2].x + i * rects[5].width. After that it sets
	/// need_load_count and draws the list and bottom controls of the selected tab.
	/// </summary>
	void DrawSocial()
	{
        // 社交tag
        GUI.BeginGroup(guiRes.rects[6]);
        float offx = -guiRes.rects[6].x;
        float offy = -guiRes.rects[6].y;
		for(int i=0; i < social_names.Length; ++ i)
		{
			// The hit area is always rects[2], even for the selected tab, which is drawn with
			// rects[3]; clicks count only while the window has focus.
			if (GUI.Button(OffsetRect(guiRes.rects[2], offx, offy), string.Empty, GUIStyle.none) && guiData.isFocus)
			{
                Control.audioManager.PlaySound("yx_ui_dianji");
				select_social_tag_index = i;
				// The nearby snapshot is taken only on this click, and entering the enemy tab
				// clears the enemy red dot. The slide then returns to the top on every tab click,
				// including a click on the tab already selected.
				if(social_tag_map[select_social_tag_index] == SocialType.Nearby)
				{
					SocialManager.CollectNears(ref nears);
				}
				if(social_tag_map[select_social_tag_index] == SocialType.Enemy)	//进入仇人界面，取消红点
				{
					SocialManager.NewEnemyCount = 0;
				}
                slide.MoveToTop();
			}
			
            if (select_social_tag_index == i)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[3], offx, offy), guiRes.images[3]);
                MyGUI.Label(OffsetRect(guiRes.rects[3], offx, offy), social_names[i], CommonText.str22middleStyles[0], 1, CommonText.outLineColors[1]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[2], offx, offy), guiRes.images[2]);
                MyGUI.Label(OffsetRect(guiRes.rects[2], offx, offy), social_names[i], CommonText.str22middleStyles[18], 1, CommonText.outLineColors[1]);
            }
			// Badges share rects[61] and rects[74]. Applications show their count, the tab whose
			// SocialType is the enum's zero value shows "1" while the treasure can be picked, and
			// enemies show NewEnemyCount.
			if(social_tag_map[i] == SocialType.Apply && SocialManager.CurrentSocialBodyCount[SocialType.Apply] > 0)	//红点
			{
				GUI.DrawTexture(OffsetRect(guiRes.rects[61], offx, offy), guiRes.images[61]);
                GUI.Label(OffsetRect(guiRes.rects[74], offx, offy), SocialManager.CurrentSocialBodyCount[SocialType.Apply].ToString(), CommonText.str16middleStyles[EVENT_ADD_BLC_BY_NAME]);
			}
			if(social_tag_map[i] == 0 && SocialManager.PreciousCanPick)
			{
				GUI.DrawTexture(OffsetRect(guiRes.rects[61], offx, offy), guiRes.images[61]);
                GUI.Label(OffsetRect(guiRes.rects[74], offx, offy), "1", CommonText.str16middleStyles[EVENT_ADD_BLC_BY_NAME]);
			}
			if(social_tag_map[i] == SocialType.Enemy && SocialManager.NewEnemyCount > 0) 	//红点
			{
				GUI.DrawTexture(OffsetRect(guiRes.rects[61], offx, offy), guiRes.images[61]);
                GUI.Label(OffsetRect(guiRes.rects[74], offx, offy), SocialManager.NewEnemyCount.ToString(), CommonText.str16middleStyles[EVENT_ADD_BLC_BY_NAME]);
			}
            offx += guiRes.rects[5].width;
        }
        GUI.EndGroup();
		// Must be set before DrawSocialList, which compares the rows it has requested against this
		// total.
		need_load_count = SocialManager.CurrentSocialBodyCount[social_tag_map[select_social_tag_index]];
		switch (social_tag_map[select_social_tag_index])
		{
		case SocialType.Friend:
            DrawSocialList(SocialManager.Friends, guiRes.rects[57]);
            // Bless-all is active only if some friend has not been blessed and has friendliness
            // above 0, the same rule that enables a row's bless button; otherwise a gray image and
            // label are drawn that do not react to clicks.
            if(SocialManager.Friends.Exists((item)=>{return item.already_bless == false && item.friendliness>0;}))
            {
                if (MyGUI.Button(guiRes.rects[17], S._("一键祝福"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    GUIEvent(EVENT_ONEKEY_BLESS);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[17], CommonStyle.buttonStyle25.normal.background);
                MyGUI.Label(guiRes.rects[17], S._("一键祝福"), CommonText.str24middleStyles[EVENT_CLEAR_APPLIES]);
            }
			if (MyGUI.Button(guiRes.rects[18], S._("添加好友"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
			{
                Control.audioManager.PlaySound("yx_ui_dianji");
				GUIEvent(EVENT_ADD_FRD_BY_NAME);
			}
            GUI.Label(guiRes.rects[24], S._("好友数:"), CommonText.str24rightStyles[16]);
            // Shows online/total, for example "3/20" for 3 online friends out of 20.
            GUI.Label(guiRes.rects[25], string.Format("{0}/{1}", SocialManager.OnlineSocialBodyCount[SocialType.Friend], SocialManager.CurrentSocialBodyCount[SocialType.Friend]), CommonText.str24leftStyles[16]);
            // The treasure panel belongs to the friend tab only.
            DrawPrecious();
			break;
		// Uses the local nears snapshot and its Count instead of a server total.
		case SocialType.Nearby:	//附近的人比较特殊
            DrawSocialList(nears, guiRes.rects[57]);
            if (MyGUI.Button(guiRes.rects[18], S._("添加好友"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
			{
                Control.audioManager.PlaySound("yx_ui_dianji");
				GUIEvent(EVENT_ADD_FRD_BY_NAME);
			}
            GUI.Label(guiRes.rects[24], S._("附近人数:"), CommonText.str24rightStyles[16]);
			GUI.Label(guiRes.rects[25], string.Format("{0}",nears.Count), CommonText.str24leftStyles[16]);
			break;
		case SocialType.Contact:
            DrawSocialList(SocialManager.Contacts, guiRes.rects[57]);
            if (MyGUI.Button(guiRes.rects[18], S._("添加好友"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
			{
                Control.audioManager.PlaySound("yx_ui_dianji");
				GUIEvent(EVENT_ADD_FRD_BY_NAME);
			}
            GUI.Label(guiRes.rects[24], S._("最近联系数量:"), CommonText.str24rightStyles[16]);
            GUI.Label(guiRes.rects[25], string.Format("{0}/{1}", SocialManager.OnlineSocialBodyCount[SocialType.Contact], SocialManager.CurrentSocialBodyCount[SocialType.Contact]), CommonText.str24leftStyles[16]);
			break;
		case SocialType.Apply:
            DrawSocialList(SocialManager.Applies, guiRes.rects[57]);
            // Reject-all works only when there are applications; it goes through GUIEvent, which
            // asks for confirmation first.
            if (SocialManager.Applies.Count > 0)
            {
                if (MyGUI.Button(guiRes.rects[18], S._("全部拒绝"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    GUIEvent(EVENT_CLEAR_APPLIES);
                }
            }
            else
            {
                Graphics.DrawGrayTexture(guiRes.rects[18], CommonStyle.buttonStyle25.normal.background);
                MyGUI.Label(guiRes.rects[18], S._("全部拒绝"), CommonText.str24middleStyles[EVENT_CLEAR_APPLIES]);
            }
            GUI.Label(guiRes.rects[24], S._("好友申请数:"), CommonText.str24rightStyles[16]);
            GUI.Label(guiRes.rects[25], string.Format("{0}/{1}", SocialManager.OnlineSocialBodyCount[SocialType.Apply], SocialManager.CurrentSocialBodyCount[SocialType.Apply]), CommonText.str24leftStyles[16]);
			break;
		case SocialType.Enemy:
            DrawSocialList(SocialManager.Enemies, guiRes.rects[57]);
            GUI.Label(guiRes.rects[24], S._("仇人数量:"), CommonText.str24rightStyles[16]);
			GUI.Label(guiRes.rects[25], string.Format("{0}", SocialManager.CurrentSocialBodyCount[SocialType.Enemy]), CommonText.str24leftStyles[16]);
			break;
		case SocialType.Black:
            DrawSocialList(SocialManager.Blacks, guiRes.rects[57]);
            if (MyGUI.Button(guiRes.rects[18], S._("加黑名单"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
			{
                Control.audioManager.PlaySound("yx_ui_dianji");
				GUIEvent(EVENT_ADD_BLC_BY_NAME);
			}
            GUI.Label(guiRes.rects[24], S._("黑名单数量:"), CommonText.str24rightStyles[16]);
            GUI.Label(guiRes.rects[25], string.Format("{0}", SocialManager.CurrentSocialBodyCount[SocialType.Black]), CommonText.str24leftStyles[16]);
			break;
		}
	}
	
	/// <summary>
	/// Draws one row per body, each rects[14].height tall, with offy starting at the slide position
	/// so the rows scroll. After the loop it sets the scroll length, requests the next page if the
	/// visible area reaches past the rows already requested, and draws the scroll bar. Row buttons
	/// also require slide.IsClick, so a press that is part of a drag does not fire them.
	/// </summary>
	void DrawSocialList(List<SocialBody> list, Rect rect)
	{
        int size = list.Count;
        GUI.BeginGroup(rect);
        float offx = -rect.x;
        float offy = -rect.y + slide.CurrSlidePos;
        for (int i = 0; i < list.Count; ++i)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[7], offx, offy), guiRes.images[7]);
            // Online rows use normal textures and style 0; offline rows are drawn gray with style
            // 9.
            if (list[i].online)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], offx, offy), guiRes.images[8]);
                // Icons are drawn only when 0 < value < icon array length, so 0 or an out-of-range
                // value draws no icon.
                if(list[i].profession > 0 && list[i].profession < CommonIcon.ProfessorIcon.Length)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[9], offx, offy), CommonIcon.ProfessorIcon[list[i].profession]);
                }
                if(list[i].vip_level > 0 && list[i].vip_level < CommonTexture2.VipIcon.Length)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[EVENT_CLEAR_APPLIES], offx, offy), CommonTexture2.VipIcon[list[i].vip_level]);
                }
                MyGUI.Label(OffsetRect(guiRes.rects[20], offx, offy), list[i].name, CommonText.str22leftStyles[0]);
				GUI.DrawTexture(OffsetRect(guiRes.rects[EVENT_ADD_BLC_BY_NAME], offx, offy), guiRes.images[EVENT_ADD_BLC_BY_NAME]);
				GUI.Label(OffsetRect(guiRes.rects[75], offx, offy), string.Format("{0}", list[i].force), CommonText.str22leftStyles[0]);
				GUI.Label(OffsetRect(guiRes.rects[66], offx, offy), string.Format("Lv.{0}", list[i].level), CommonText.str22leftStyles[0]);
            }
            else
            {
				Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[8], offx, offy), guiRes.images[8]);
                if(list[i].profession > 0 && list[i].profession < CommonIcon.ProfessorIcon.Length)
                {
                    Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[9], offx, offy), CommonIcon.ProfessorIcon[list[i].profession]);
                }
                if(list[i].vip_level > 0 && list[i].vip_level < CommonTexture2.VipIcon.Length)
                {
                    Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[EVENT_CLEAR_APPLIES], offx, offy), CommonTexture2.VipIcon[list[i].vip_level]);
                }
                MyGUI.Label(OffsetRect(guiRes.rects[20], offx, offy), list[i].name, CommonText.str22leftStyles[9]);
				Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[EVENT_ADD_BLC_BY_NAME], offx, offy), guiRes.images[EVENT_ADD_BLC_BY_NAME]);
				GUI.Label(OffsetRect(guiRes.rects[75], offx, offy), string.Format("{0}", list[i].force), CommonText.str22leftStyles[9]);
				GUI.Label(OffsetRect(guiRes.rects[66], offx, offy), string.Format("Lv.{0}", list[i].level), CommonText.str22leftStyles[9]);
            }
            // The controls of a row depend on the selected tab's type, not on the body's own
            // social_type.
            switch (social_tag_map[select_social_tag_index])
            {
                case SocialType.Friend:
                    if (list[i].online)
                    {
						GUI.DrawTexture(OffsetRect(guiRes.rects[EVENT_COLLECT_PRECIOUS], offx, offy), guiRes.images[EVENT_COLLECT_PRECIOUS]);
                        GUI.Label(OffsetRect(guiRes.rects[64], offx, offy), list[i].friendliness.ToString(), CommonText.str22leftStyles[0]);
                        GUI.Label(OffsetRect(guiRes.rects[21], offx, offy), list[i].scene_name, CommonText.str22leftStyles[0]);
                        if (MyGUI.Button(OffsetRect(guiRes.rects[43], offx, offy), S._("聊天"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                        {
                            Control.audioManager.PlaySound("yx_ui_dianji");
                            select_social_body = list[i];
                            GUIEvent(EVENT_CHAT);
                        }
                    }
                    else
                    {
						Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[EVENT_COLLECT_PRECIOUS], offx, offy), guiRes.images[EVENT_COLLECT_PRECIOUS]);
                        GUI.Label(OffsetRect(guiRes.rects[64], offx, offy), list[i].friendliness.ToString(), CommonText.str22leftStyles[9]);
                        GUI.Label(OffsetRect(guiRes.rects[21], offx, offy), S._("角色不在线"), CommonText.str22leftStyles[9]);
                        Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[43], offx, offy), CommonStyle.buttonStyle25.normal.background);
                        MyGUI.Label(OffsetRect(guiRes.rects[43], offx, offy), S._("聊天"), CommonText.str24middleStyles[EVENT_CLEAR_APPLIES]);
                    }
                    // Three states: not blessed with friendliness above 0 gives an active bless
                    // button; not blessed with friendliness 0 or below gives a gray bless label;
                    // already blessed gives a gray "blessed" label.
                    if (list[i].already_bless == false)
                    {
                        if (list[i].friendliness > 0)
                        {
                            if (MyGUI.Button(OffsetRect(guiRes.rects[45], offx, offy), S._("祝福"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                            {
                                Control.audioManager.PlaySound("yx_ui_dianji");
                                select_social_body = list[i];
                                GUIEvent(EVENT_BLESS);
                            }
                        }
                        else
                        {
                            Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[45], offx, offy), CommonStyle.buttonStyle25.normal.background);
                            MyGUI.Label(OffsetRect(guiRes.rects[45], offx, offy), S._("祝福"), CommonText.str24middleStyles[EVENT_CLEAR_APPLIES]);
                        }
                    }
                    else
                    {
                        Graphics.DrawGrayTexture(OffsetRect(guiRes.rects[45], offx, offy), CommonStyle.buttonStyle25.normal.background);
                        MyGUI.Label(OffsetRect(guiRes.rects[45], offx, offy), S._("已祝福"), CommonText.str20middleStyles[EVENT_CLEAR_APPLIES]);
                    }
                    break;
				case SocialType.UnKnow:
                    break;
				case SocialType.Nearby:
                    // The body's own social_type indexes SocialStaticInfo.SocialTypeNames here.
                    GUI.Label(OffsetRect(guiRes.rects[21], offx, offy), SocialStaticInfo.SocialTypeNames[list[i].social_type], CommonText.str22leftStyles[0]);
                    // The add-friend button appears only when no friend has the same id; Exists
                    // runs the lambda at once, so it sees the current i.
                    if (SocialManager.Friends.Exists((item) => { return item.id == list[i].id; }) == false)
                    {
                        if (MyGUI.Button(OffsetRect(guiRes.rects[45], offx, offy), S._("加好友"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                        {
                            select_social_body = list[i];
                            GUIEvent(EVENT_ADD_FRD);
                        }
                    }
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offx, offy), S._("聊天"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_CHAT);
                    }
					break;
				case SocialType.Contact:
                    if (list[i].online)
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[21], offx, offy), list[i].scene_name, CommonText.str22leftStyles[0]);
                    }
                    else
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[21], offx, offy), S._("角色不在线"), CommonText.str22leftStyles[9]);
                    }
                    if (SocialManager.Friends.Exists((item) => { return item.id == list[i].id; }) == false)
                    {
                        if (MyGUI.Button(OffsetRect(guiRes.rects[45], offx, offy), S._("加好友"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                        {
                            Control.audioManager.PlaySound("yx_ui_dianji");
                            select_social_body = list[i];
                            GUIEvent(EVENT_ADD_FRD);
                        }
                    }
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offx, offy), S._("聊天"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_CHAT);
                    }
					break;
                case SocialType.Apply:
                    if (MyGUI.Button(OffsetRect(guiRes.rects[45], offx, offy), S._("接受"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_ACCEPT);
                    }
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offx, offy), S._("拒绝"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_REFUSE);
                    }
                    break;
                case SocialType.Enemy:
                    if (list[i].online)
                    {
                        GUI.Label(OffsetRect(guiRes.rects[21], offx, offy), list[i].scene_name, CommonText.str22leftStyles[0]);
                    }
                    else
                    {
                        GUI.Label(OffsetRect(guiRes.rects[21], offx, offy), S._("角色不在线"), CommonText.str22leftStyles[9]);
                    }
					MyGUI.Label(OffsetRect(guiRes.rects[36], offx, offy), string.Format(S._("击杀：{0}"),list[i].kill_count), CommonText.str22leftStyles[5]);
					MyGUI.Label(OffsetRect(guiRes.rects[42], offx, offy), string.Format(S._("被杀：{0}"), list[i].be_kill_count), CommonText.str22leftStyles[7]);
                    break;
                case SocialType.Black:
                    if (MyGUI.Button(OffsetRect(guiRes.rects[43], offx, offy), S._("移出"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]) && slide.IsClick)
                    {
                        Control.audioManager.PlaySound("yx_ui_dianji");
                        select_social_body = list[i];
                        GUIEvent(EVENT_RM_BLACK);
                    }
                    break;
            }
            // A transparent button over the whole row opens the context menu. Input.mousePosition
            // counts y from the bottom while GUI counts from the top, so y is flipped: with a
            // screen height of 720 and a mouse y of 100 the menu opens at y 620.
            if (GUI.Button(OffsetRect(guiRes.rects[EVENT_COLLECT_ATTACHMENTS], offx, offy), string.Empty, CommonStyle.rectEmptyButtonStyle) && slide.IsClick)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                Vector3 screen_position = Input.mousePosition;
                screen_position.y = Screen.height - screen_position.y;
				// Menu items come from SocialManager.GenMenuItem for this body, the title reads
				// "LV<level> <name>", and the body is handed back as obj to OnMenuCallBack.
				Control.guiManager.OpenGUI(new GameMenuGUI(screen_position, list[i], OnMenuCallBack, SocialManager.GenMenuItem(list[i].id), string.Format("LV{0} {1}", list[i].level, list[i].name)));
            }
            offy += guiRes.rects[EVENT_COLLECT_ATTACHMENTS].height;
        }
		// Scroll length = rows × row height, for example 12 rows × 80 = 960.
		slide.MaxLength = list.Count * guiRes.rects[EVENT_COLLECT_ATTACHMENTS].height;
		// Lists in the map use the number of rows already requested instead of the number
		// received, so a page that is still on its way is not requested twice.
		if(already_load_counts.ContainsKey(list))
			size = already_load_counts[list];
		// Requests when the bottom of the view (-CurrSlidePos + rect.height) passes the requested
		// rows, more rows exist, and CurrentGettingType is 0. With nothing requested yet, size is
		// 0, so the first frame requests page 0; with a 400-high view, 80-high rows and 6
		// requested (480), the next request waits until the view is scrolled more than 80.
		if(-slide.CurrSlidePos+rect.height > size * guiRes.rects[EVENT_COLLECT_ATTACHMENTS].height && size < need_load_count && SocialManager.CurrentGettingType == 0)
		{
			// Each request asks for 6 rows of the tab's type and adds 6 to the requested count,
			// whatever number the server returns.
			SocialManager.GetList(true, list_page_index[list]++, 6, (byte)social_tag_map[select_social_tag_index]);
			already_load_counts[list]+=6;
		}
		slide.DrawSlideBar(rect, 10);
        GUI.EndGroup();
        // Drawn after the group ends, so this overlay sits on top of the list in window
        // coordinates.
        GUI.DrawTexture(guiRes.rects[82], guiRes.images[82]);
	}
	
    /// <summary>
    /// Handles a choice from the row context menu; obj is the SocialBody that DrawSocialList passed
    /// to GameMenuGUI.
    /// </summary>
    void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
    {
        SocialBody select_pai = (SocialBody)obj;
        switch (item)
        {
            case SocialMenuItem.checkPlayer: 
                Control.playerManager.RequestOtherPlayerData(true, select_pai.id);
                break;
            case SocialMenuItem.chat:
                ChatSystemGUI.SetToPrivateChat(select_pai.id, select_pai.name, select_pai.profession);
                break;
            case SocialMenuItem.sendFlower:
                // With at least one flower a number pad opens whose maximum is the current flower
                // count; with none, a question offers to jump to the prop store for that item.
                int count = Control.packageManager.GetPropsMoneyCountByID(SocialManager.FlowerPropID, 1);
                if (count > 0)
                {
                    Props p = Control.packageManager.GetPropsByID(SocialManager.FlowerPropID);
                    Control.guiManager.OpenGUI(new NumberPadGUI(new FlowerNumPadEvent(select_pai), string.Format(S._("拥有{0}数量:{1}"), p.strName, count)));
                }
                else
                {
                    JumpToStoreQuestion storeEvent = new JumpToStoreQuestion();
                    storeEvent.SetJumpType(BusinessManager.EnumStoreType.DaoJu, SocialManager.FlowerPropID);
                    Control.guiManager.OpenGUI(new QuestionGUI(S._("您当前没有玫瑰花,是否前往购买?"), storeEvent));
                }
                break;
            case SocialMenuItem.mail:
                // Switches the window to the composer with this body as receiver.
                SetMailReceiver(select_pai, SocialType.UnKnow);
                break;
            case SocialMenuItem.blackList:
                SocialManager.Add(true, select_pai.name, select_pai.id, (int)SocialType.Black);
                break;
            case SocialMenuItem.moveEnemy:
                SocialManager.Del(true, select_pai.id, (int)SocialType.Enemy);
                break;
            case SocialMenuItem.addFriend:
                SocialManager.Add(true, select_pai.name, select_pai.id, (int)SocialType.Friend);
                break;
            case SocialMenuItem.delFriend:
                SocialManager.Del(true, select_pai.id, (int)SocialType.Friend);
                break;
            case SocialMenuItem.inviteJoin:
                GuildManager.InvitePlayerJoinGuild(true, select_pai.id);
                break;
            case SocialMenuItem.copyName:
                // Appends the name to any text already in the chat input, then opens the chat
                // window.
                ChatMainGUI.Instance.InputContent += select_pai.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }

	/// <summary>
	/// Draws the treasure panel under the friend list. The progress bar is rects[50] with its width
	/// scaled by CurrentBlessPoint / PreciousBlessPoint, capped at 1: 30 of 50 gives 0.6 of the
	/// width, and 70 of 50 gives the full width.
	/// </summary>
	void DrawPrecious()
	{
		GUI.DrawTexture(guiRes.rects[48], guiRes.images[48]);
		Rect progress = new Rect(guiRes.rects[50]);
		// Float division, so with PreciousBlessPoint 0 and a positive point count the quotient is
		// infinity and Mathf.Min returns 1.
		float percent = Mathf.Min((float)SocialManager.CurrentBlessPoint / (float)SocialManager.PreciousBlessPoint, 1);
		progress.width = progress.width * percent;
		GUI.DrawTexture(progress, guiRes.images[50]);
		string extra_note = string.Empty;
		// Not collected with enough points shows a shaking icon and the open button; not collected
		// without enough points shows a still icon; already collected shows a gray image and adds
		// the "opened" note to the hint.
		if(SocialManager.AlreadyCollectedPrecious == false)
		{
			if (SocialManager.CurrentBlessPoint >= SocialManager.PreciousBlessPoint)
			{
				Graphics.DrawShockTexture(guiRes.rects[47], guiRes.images[47], 1.5f, 5);
				if(MyGUI.Button(guiRes.rects[51], S._("开启宝藏"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
				{
                    Control.audioManager.PlaySound("yx_ui_dianji");
					GUIEvent(EVENT_COLLECT_PRECIOUS);
				}
			}
			else
			{
				GUI.DrawTexture(guiRes.rects[47], guiRes.images[47]);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(guiRes.rects[58], guiRes.images[58]);
			extra_note = string.Format(S._("<color={0}>(已开启)</color>") , CommonText.strTextColors[11]);
		}
		GUI.DrawTexture(guiRes.rects[37], guiRes.images[37]);
		MyGUI.Label(guiRes.rects[67], string.Format("{0}/{1}", SocialManager.CurrentBlessPoint, SocialManager.PreciousBlessPoint), CommonText.str22middleStyles[5]);
		MyGUI.Label(guiRes.rects[53], string.Format(S._("集齐{0}个祝福可以开启宝藏{1}"), SocialManager.PreciousBlessPoint, extra_note), CommonText.str18middleStyles[0]);
	}
/////////////////////////////////mail///////////////////////////////
	void DrawMail()
	{
		// Lays out the mail tab bar the same way as DrawSocial, then shows the reader when a mail
		// is selected, otherwise the list or the composer for the selected mail tab. The content
		// style is created here first because DrawMailContent and DrawWriteMail read it.
		if(mail_content_style == null)
		{
			mail_content_style = new GUIStyle(CommonText.str22upperleftStyles[0]);
			mail_content_style.clipping = TextClipping.Clip;
		}
		GUIResource res = mailRes;
        GUI.BeginGroup(res.rects[6]);
        float offx = -res.rects[6].x;
        float offy = -res.rects[6].y;
		for(int i=0; i < mail_tags.Length; ++ i)
		{
			// Unlike the social tabs, these tab buttons do not check focus. A click closes any
			// open mail, scrolls only on the two list tabs, and asks for that tab's list, the
			// composer tab included.
			if (GUI.Button(OffsetRect(res.rects[2], offx, offy), string.Empty, GUIStyle.none))
			{
				Control.audioManager.PlaySound("yx_ui_dianji");
				selected_mail = null;
				selected_mail_tag = i;
				mail_slide.Enable = selected_mail_tag==0||selected_mail_tag==1;
				MailManager.GetMailList(true, (byte)selected_mail_tag);
			}
			
            // While a mail is open no tab is drawn as selected.
            if (selected_mail==null && selected_mail_tag == i)
            {
                GUI.DrawTexture(OffsetRect(res.rects[3], offx, offy), res.images[3]);
                MyGUI.Label(OffsetRect(res.rects[3], offx, offy), mail_tags[i], CommonText.str22middleStyles[0], 1, CommonText.outLineColors[1]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(res.rects[2], offx, offy), res.images[2]);
                MyGUI.Label(OffsetRect(res.rects[2], offx, offy), mail_tags[i], CommonText.str22middleStyles[18], 1, CommonText.outLineColors[1]);
            }
			// Only the new-mail tab gets a red dot, showing the length of NewMailList.
			if(i == 0 && MailManager.NewMailList.Count > 0)	//红点
			{
				GUI.DrawTexture(OffsetRect(res.rects[61], offx, offy), res.images[61]);
                GUI.Label(OffsetRect(res.rects[74], offx, offy), MailManager.NewMailList.Count.ToString(), CommonText.str16middleStyles[EVENT_ADD_BLC_BY_NAME]);
			}
            offx += res.rects[5].width;
        }
        GUI.EndGroup();
		if(selected_mail == null)
		{
			switch(selected_mail_tag)	// 0 newmail, 1 oldmail, 2 writemail
			{
			case 0:
				DrawMailList(MailManager.NewMailList);
				break;
			case 1:
				DrawMailList(MailManager.OldMailList);
				break;
			case 2:
				DrawWriteMail();
				break;
			}
		}
		else
		{
			DrawMailContent(selected_mail);
		}
	}
	
	/// <summary>
	/// Draws one row per mail, rects[14].height tall, offset by the mail slide position. Read mails
	/// are drawn gray. An empty subject is replaced by "&lt;sender&gt;'s mail", marked as system
	/// mail when mail_type is 1. New mails show remaining time and old mails show the send date.
	/// Clicking a row opens the reader.
	/// </summary>
	void DrawMailList(List<Mail> list)
	{
		GUIResource res = mailRes;
		bool have_attachments_mail = false;
        GUI.BeginGroup(res.rects[16]);
        float offx = -res.rects[16].x;
        float offy = mail_slide.CurrSlidePos-res.rects[16].y;
        for (int i = 0; i < list.Count; ++i)
        {
            GUI.DrawTexture(OffsetRect(res.rects[7], offx, offy), res.images[7]);
			GUI.DrawTexture(OffsetRect(res.rects[9], offx, offy), res.images[9]);
			if(list[i].readed)
			{
				Graphics.DrawGrayTexture(OffsetRect(res.rects[EVENT_ADD_BLC_BY_NAME],offx, offy), res.images[EVENT_ADD_BLC_BY_NAME]);
				if(list[i].has_attachment)
				{
					Graphics.DrawGrayTexture(OffsetRect(res.rects[1],offx, offy), res.images[1]);
                    // have_attachments_mail is set only outside OldMailList, so the collect-all
                    // button appears only on the new-mail list.
                    if (list != MailManager.OldMailList)
                        have_attachments_mail = true;
				}
			}
			else
			{
				GUI.DrawTexture(OffsetRect(res.rects[EVENT_ADD_BLC_BY_NAME], offx, offy), res.images[EVENT_ADD_BLC_BY_NAME]);
				if (list[i].has_attachment)
				{
					GUI.DrawTexture(OffsetRect(res.rects[1],offx, offy), res.images[1]);
                    if(list !=MailManager.OldMailList)
                        have_attachments_mail = true;
				}
			}
            if (list[i].subject.Length <= 0)
            {
                GUI.Label(OffsetRect(res.rects[20], offx, offy), string.Format(S._("主题:{0}的邮件"), list[i].mail_type == 1 ? ViewBlock.ColorText(S._("[系统]"), CommonText.textColors[5]) : "[" + list[i].sender_name +"]"),
                    CommonText.str22upperleftStyles[EVENT_ADD_BLC_BY_NAME]);
            }
            else
            {
				GUI.Label(OffsetRect(res.rects[20], offx, offy), string.Format(S._("主题:{0}"),list[i].subject),
                    CommonText.str22upperleftStyles[EVENT_ADD_BLC_BY_NAME]);
            }
			if(MailManager.NewMailList == list)
			{
				// Remaining seconds = valid_time − (Time.time − get_time), floored at 0; for
				// example valid_time 3600, get_time 100 and Time.time 1000 give 2700, and 0 shows
				// the expired label.
				int left_time = Mathf.Max(list[i].valid_time-((int)Time.time-list[i].get_time), 0);
	            GUI.Label(OffsetRect(res.rects[21], offx, offy), string.Format("{0}", left_time>0?Utils.TimeFormateToSMHDSimple(left_time):S._("<color=red>已过期</color>")), CommonText.str22middleStyles[0]);
			}
			else
			{
	            GUI.Label(OffsetRect(res.rects[21], offx, offy), string.Format("{0}", Utils.TimeFormatToDate(list[i].send_data, "yyyy-MM-dd")), CommonText.str22middleStyles[EVENT_CLEAR_APPLIES]);
			}
            if (list[i].mail_type == 1)
            {
                GUI.Label(OffsetRect(res.rects[EVENT_CLEAR_APPLIES], offx, offy), string.Format(S._("来自:{0}"), S._("系统邮件")),
                    CommonText.str22leftStyles[EVENT_ADD_BLC_BY_NAME]);
            }
            else
            {
				GUI.Label(OffsetRect(res.rects[EVENT_CLEAR_APPLIES], offx, offy), string.Format(S._("来自:{0}"), list[i].sender_name),
                    CommonText.str22leftStyles[EVENT_CLEAR_APPLIES]);
            }
			// Opening a mail requests its full content and turns the list slide off until a tab is
			// clicked.
			if (GUI.Button(OffsetRect(res.rects[EVENT_COLLECT_ATTACHMENTS], offx, offy), string.Empty, CommonStyle.rectEmptyButtonStyle) && mail_slide.IsClick)
			{
				Control.audioManager.PlaySound("yx_ui_dianji");
                selected_mail = list[i];
				MailManager.GetMailContent(true, selected_mail.id);
				mail_slide.Enable = false;
			}
            offy += res.rects[EVENT_COLLECT_ATTACHMENTS].height;
        }
		mail_slide.MaxLength = list.Count * res.rects[EVENT_COLLECT_ATTACHMENTS].height;
		mail_slide.DrawSlideBar(res.rects[16], 10);
		
        GUI.EndGroup();
		
        GUI.Label(res.rects[24], S._("邮件数:"), CommonText.str22rightStyles[16]);
		GUI.Label(res.rects[25], list.Count.ToString(), CommonText.str22leftStyles[16]);
		if(have_attachments_mail)
		{
			if (MyGUI.Button(res.rects[18], S._("一键收取"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
			{
				Control.audioManager.PlaySound("yx_ui_dianji");
				// Sends one PickAttachment request for each mail in this list that has an
				// attachment, read or not.
				List<Mail> mails = list.FindAll((item)=>{ return item.has_attachment == true;});
				for(int i=0;i<mails.Count;++i)
				{
					MailManager.PickAttachment(true, mails[i].id);
				}
			}
		}
	}
	
	/// <summary>
	/// Shows sender, subject and content of one mail. A negative sender_id shows the system-mail
	/// label. Attachments are laid out left to right with their icons loaded on first display,
	/// followed by a collect button, or a reply button for mails without attachments whose
	/// mail_type is 0.
	/// </summary>
	void DrawMailContent(Mail mail)
	{
		GUIResource res = mailContentRes;
		GUI.Label(res.rects[17], S._("发件人："), CommonText.str22leftStyles[0]);
		GUI.DrawTexture(res.rects[EVENT_ACCEPT_APPLIES], res.images[EVENT_ACCEPT_APPLIES]);
		if(mail.sender_id < 0)
		{
			GUI.Label(res.rects[2], S._("系统邮件"), CommonText.str22leftStyles[5]);
		}
		else
		{
			GUI.Label(res.rects[2], mail.sender_name, CommonText.str22leftStyles[EVENT_ADD_BLC_BY_NAME]);
		}
		GUI.Label(res.rects[20], S._("主　题："), CommonText.str22leftStyles[0]);
		GUI.DrawTexture(res.rects[EVENT_ADD_BLC_BY_NAME], res.images[EVENT_ACCEPT_APPLIES]);
		if(mail.subject.Length <= 0)
		{
            GUI.Label(res.rects[3], string.Format(S._("{0}的邮件"), mail.mail_type == 1 ? ViewBlock.ColorText(S._("[系统]"), CommonText.textColors[5]) : "[" + mail.sender_name + "]"),
                CommonText.str22leftStyles[EVENT_ADD_BLC_BY_NAME]);
		}
		else
		{
			GUI.Label(res.rects[3], mail.subject, CommonText.str22leftStyles[EVENT_ADD_BLC_BY_NAME]);
		}
		Graphics.DrawTextureWithPixBorder(res.rects[8], res.images[8], 20);
		GUI.Label(res.rects[EVENT_COLLECT_PRECIOUS], mail.content, mail_content_style);
		if(mail.attachments != null && mail.attachments.Count > 0)
		{
			int picked_count = 0;
			float offx = 0;
			for(int i=0; i < mail.attachments.Count; ++ i)
			{
				if(mail.attachments[i].texIcon==null)
				{
					// Loaded once and kept on the attachment; Close frees these icons by strIcon.
					mail.attachments[i].texIcon = Resource.GetIcon(mail.attachments[i].strIcon, 2,2,false,false);
				}
				Graphics.DrawRewardInfo(OffsetRect(res.rects[9], offx, 0), mail.attachments[i]);
				if(mail.attachments[i].IsPicked)
				{
					GUI.DrawTexture(OffsetRect(res.rects[EVENT_CLEAR_APPLIES], offx, 0), res.images[EVENT_CLEAR_APPLIES]);
				}
				else
				{
					// picked_count therefore ends as the number of attachments not yet picked: 0
					// means all were collected.
					picked_count += 1;
				}
				if (GUI.Button(OffsetRect(res.rects[9], offx, 0), string.Empty, CommonStyle.rectEmptyButtonStyle))
				{
					Control.audioManager.PlaySound("yx_ui_dianji");
					Control.packageManager.ViewReward(mail.attachments[i]);
				}
				// Each attachment moves right by rects[1].width while being drawn at rects[9].
				offx += res.rects[1].width;
			}
			// Same remaining-time rule as the list. The collected state takes priority over the
			// expired state, and the collect button sends one request for the whole mail.
			int left_time = Mathf.Max(mail.valid_time-((int)Time.time-mail.get_time), 0);
			if(picked_count < 1)
			{
				Graphics.DrawGrayTexture(res.rects[EVENT_COLLECT_ATTACHMENTS], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(res.rects[EVENT_COLLECT_ATTACHMENTS], S._("已收取"), CommonText.str24middleStyles[EVENT_CLEAR_APPLIES]);
			}
			else if(left_time <= 0)
			{
				Graphics.DrawGrayTexture(res.rects[EVENT_COLLECT_ATTACHMENTS], CommonStyle.buttonStyle.normal.background);
				MyGUI.Label(res.rects[EVENT_COLLECT_ATTACHMENTS], S._("已过期"), CommonText.str24middleStyles[EVENT_CLEAR_APPLIES]);
            }
            else
            {
                if (MyGUI.Button(res.rects[EVENT_COLLECT_ATTACHMENTS], S._("收取"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    MailManager.PickAttachment(true, mail.id);
                }
            }
		}
		else if(mail.mail_type == 0)
		{
            if (MyGUI.Button(res.rects[EVENT_COLLECT_ATTACHMENTS], S._("回复"), CommonStyle.buttonStyle, CommonText.outLineColors[1]))
			{
				Control.audioManager.PlaySound("yx_ui_dianji");
               // Replying fills the shared draft's receiver and switches to the composer; subject
               // and content are kept.
               SetMailReceiver(new SocialBody {id=mail.sender_id, name=mail.sender_name}, SocialType.UnKnow, string.Empty);
			}
		}
	}
	
	/// <summary>
	/// Draws the composer for the static mail_to_send draft. The receiver box and the friends
	/// button both open the social picker through EVENT_WRITER_FRIEND. The subject is limited to 25
	/// characters and the content to 300 by the TextArea limits. Send is active only when both
	/// content and receiver name are non-empty, so an empty subject is allowed.
	/// </summary>
	void DrawWriteMail()
	{
		GUIResource res = mailWriteRes;
		Graphics.DrawTextureWithPixBorder(res.rects[8], res.images[8], 20);
		
        // A receiver_id other than -1 draws images[10] in that box, and -1 draws images[23].
        if (mail_to_send.receiver_id != -1)
        {
            GUI.DrawTexture(res.rects[EVENT_CLEAR_APPLIES], res.images[EVENT_CLEAR_APPLIES]);
        }
        else
        {
            GUI.DrawTexture(res.rects[EVENT_CLEAR_APPLIES], res.images[23]);
        }
		GUI.DrawTexture(res.rects[EVENT_ACCEPT_APPLIES], res.images[EVENT_ACCEPT_APPLIES]);
		GUI.Label(res.rects[2], mail_to_send.receiver_name,  CommonText.str22leftStyles[EVENT_ADD_BLC_BY_NAME]);
		if(GUI.Button(res.rects[EVENT_ACCEPT_APPLIES], string.Empty, GUIStyle.none))
		{
			GUIEvent(EVENT_WRITER_FRIEND);
		}
        if (MyGUI.Button(res.rects[EVENT_COLLECT_PRECIOUS], S._("好友"), CommonStyle.buttonStyle26, CommonText.outLineColors[2]))
        {
            GUIEvent(EVENT_WRITER_FRIEND);
        }
		
		Graphics.DrawTextureWithPixBorder(res.rects[EVENT_ADD_BLC_BY_NAME], res.images[EVENT_ACCEPT_APPLIES], 50);
		mail_to_send.subject = GUI.TextArea(res.rects[3], mail_to_send.subject, 25, CommonText.str22leftStyles[EVENT_ADD_BLC_BY_NAME]);

		mail_to_send.content= GUI.TextArea(res.rects[1], mail_to_send.content, 300, mail_content_style);
		if(mail_to_send.content.Length < 1 || mail_to_send.receiver_name.Length < 1)
		{
			Graphics.DrawGrayTexture(res.rects[EVENT_COLLECT_ATTACHMENTS], CommonStyle.buttonStyle.normal.background);
			MyGUI.Label(res.rects[EVENT_COLLECT_ATTACHMENTS], S._("确定"), CommonText.str24middleStyles[EVENT_CLEAR_APPLIES]);
		}
		else
		{
			if(MyGUI.Button(res.rects[EVENT_COLLECT_ATTACHMENTS], S._("确定"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
			{
				Control.audioManager.PlaySound("yx_ui_dianji");
				// The draft is not cleared here after sending.
				MailManager.SendMail(true, mail_to_send);
			}
		}
		// Clears only the content; subject and receiver stay.
		if(MyGUI.Button(res.rects[16], S._("清空"), CommonStyle.buttonStyle25, CommonText.outLineColors[3]))
		{
			Control.audioManager.PlaySound("yx_ui_dianji");
			mail_to_send.content = string.Empty;
		}
		
		GUI.Label(res.rects[17], S._("收件人："), CommonText.str22leftStyles[0]);
		GUI.Label(res.rects[20], S._("主　题："), CommonText.str22leftStyles[0]);
		GUI.Label(res.rects[24], S._("发送邮件需消耗：2000银币"), CommonText.str22leftStyles[16]);
	}
	
	/// <summary>
	/// Points the shared draft at the given body and shows the composer on the mail tab, closing
	/// any open mail. Its signature also serves as the callback that SocialMiniGUI receives from
	/// GUIEvent.
	/// </summary>
	void SetMailReceiver(SocialBody role, SocialType type, string social_tag_name=null)
	{
		gui_tag = 1;
		mail_to_send.receiver_id = role.id;
		mail_to_send.receiver_name = role.name;
		selected_mail = null;
		selected_mail_tag = 2;
	}

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect is left as it is; (10,20) offset by
    /// (5,−3) returns a rect at (15,17).
    /// </summary>
    Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }


    /// <summary>
    /// Always reports -1.
    /// </summary>
    public int CurrentClickButton() {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {

    }

    public GuiData GetGUIData() {
        return guiData;
    }
	
    /// <summary>
    /// Stores the event code on the gui manager before checking focus, then ignores the event while
    /// unfocused. Body-specific cases read select_social_body, which the row buttons set first.
    /// </summary>
    public void GUIEvent(int eventType) {
		Control.guiManager.currentGUIEventType = eventType;
		if(guiData.isFocus == false) return;	
		switch (eventType) {
		case EVENT_CLOSE:
			Control.guiManager.CloseGUI(this);
			break;
		case EVENT_BLESS:
			SocialManager.SendBless(true, select_social_body.id);
			break;
		case EVENT_CHAT:
			ChatSystemGUI.SetToPrivateChat(select_social_body.id, select_social_body.name, select_social_body.profession);
			break;
		case EVENT_ADD_FRD:
			SocialManager.Add(true, select_social_body.name, select_social_body.id, 1);
			break;
		case EVENT_REFUSE:
			SocialManager.Del(true, select_social_body.id, 6);
			break;
		case EVENT_ACCEPT:
			SocialManager.Add(true, select_social_body.name, select_social_body.id, 1);
			break;
		case EVENT_RM_BLACK:
			SocialManager.Del(true, select_social_body.id, 2);
			break;
		case EVENT_ADD_FRD_BY_NAME:
            // Both by-name events open an input box with the value of EVENT_ADD_BLC_BY_NAME as its
            // second argument; only the callback differs.
            Control.guiManager.OpenGUI(new InputBoxGUI(OnAddFriendByName, EVENT_ADD_BLC_BY_NAME, string.Empty, S._("请输入玩家名字")));
			break;
		case EVENT_ONEKEY_BLESS:
			// Passes -1 instead of a body id.
			SocialManager.SendBless(true, -1);
			break;
		case EVENT_CLEAR_APPLIES:
			//清空好友申请列表
            Control.guiManager.OpenGUI(new QuestionGUI(S._("确定清空好友申请列表?"), new ClearAppliesEvent()));
			break;
		case EVENT_ADD_BLC_BY_NAME:
            Control.guiManager.OpenGUI(new InputBoxGUI(OnAddBlackByName, EVENT_ADD_BLC_BY_NAME, string.Empty, S._("请输入玩家名字")));
			break;
		case EVENT_COLLECT_PRECIOUS:
			SocialManager.CollectPrecious(true);
			break;
		case EVENT_COLLECT_ATTACHMENTS:
			break;
		case EVENT_WRITER_FRIEND:
            // Opens the picker at the scaled mouse position with the four listed types; a pick
            // comes back through SetMailReceiver.
            Control.guiManager.OpenGUI(new SocialMiniGUI(Control.inputManager.ScaledScreenMousePosition, SetMailReceiver, new SocialType[]{ SocialType.Friend, SocialType.Contact, SocialType.Nearby, SocialType.Teammate}));
			break;
		}
    }
	/// <summary>
	/// An empty name shows a red tip and sends nothing; otherwise it calls Add with -1 in place of
	/// an id, so only the typed name identifies the player.
	/// </summary>
	void OnAddFriendByName(string name)
	{
		if(name.Length < 1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("名称不能为空"), Color.red));
			return;
		}
		SocialManager.Add(true, name, -1, 1);
	}
	/// <summary>
	/// Same empty-name check as OnAddFriendByName, with a different type argument passed to Add.
	/// </summary>
	void OnAddBlackByName(string name)
	{
		if(name.Length < 1)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, S._("名称不能为空"), Color.red));
			return;
		}
		SocialManager.Add(true, name, -1, 2);
	}

    /// <summary>
    /// Setting focus enables or disables both slides together, whichever tab or mail view is
    /// showing.
    /// </summary>
    public void SetFoucs(bool ok) {
        guiData.isFocus = ok;
        slide.Enable = ok;
		mail_slide.Enable = ok;
    }
	
	/// <summary>
	/// Resets paging for the application list, so the next DrawSocialList pass on that tab finds 0
	/// requested rows and asks for page 0 again if the total is above 0.
	/// </summary>
	public void OnAddFriendByOther()
	{
        already_load_counts[SocialManager.Applies] = 0;
        list_page_index[SocialManager.Applies] = 0;
	}
    /// <summary>
    /// Number pad handler for sending flowers to one body; its maximum is re-read from the package
    /// each time, and the minimum is 0.
    /// </summary>
    private class FlowerNumPadEvent : INumPadEvent
    {
        SocialBody social_body;

        public FlowerNumPadEvent(SocialBody social_body)
        {
            this.social_body = social_body;
        }
        public int CalculationMax()
        {
            return Control.packageManager.GetPropsMoneyCountByID(SocialManager.FlowerPropID, 1);
        }

        public int CalculationMin()
        {
            return 0;
        }

        /// <summary>
        /// Sends only counts above 0, cast to short; both OK and cancel close the gui under the
        /// value of EVENT_ADD_BLC_BY_NAME.
        /// </summary>
        public void ProcessOK(int inputNum)
        {
            if (inputNum > 0)
            {
                SocialManager.SendFlower(true, social_body.id, (short)inputNum);
            }
            Control.guiManager.CloseGUI(EVENT_ADD_BLC_BY_NAME);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(EVENT_ADD_BLC_BY_NAME);
        }
    }

	/// <summary>
	/// Confirmation handler for reject-all: OK sends Del with id -1 and the same type argument that
	/// EVENT_REFUSE uses for a single application, and both OK and cancel close the question
	/// window.
	/// </summary>
	public class ClearAppliesEvent : IGUIEvent
	{
		public ClearAppliesEvent()
		{
		}
		
		public void ProcessOK()
		{
			SocialManager.Del(true, -1, 6);
			Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
		}
		
		public void ProcessCancel()
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
		}
	}
}
