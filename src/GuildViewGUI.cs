/*
 * Shows the member list of one guild, chosen by id, with each member's level, duty and rank, plus
 * a menu of social actions per member. Init builds the window data and a Slide over rects[10],
 * shifted by the window origin. Open requests that guild's members from GuildManager and shows the
 * window. Draw lists members only once GuildsMemberCache has an entry for guild_id, so only the
 * headers appear before that. Clicking another player's row opens a GameMenuGUI, and the chosen
 * item comes back to OnMenuCallBack together with that member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildViewGUI : IGUI 
{
    #region field
    /// <summary>
    /// Set once in the constructor; used both for the member request and as the key into
    /// GuildsMemberCache.
    /// </summary>
    long guild_id;

    private GuiData guiData;
    private GUIResource guiRes = null;

    private Slide slide;
    #endregion    
    
    #region constructor
    public GuildViewGUI(long guild_id) {
        this.guild_id = guild_id;
    }  

    public void SetGUIResourceList() {       
        Control.guiManager.guiResources.Add(guiRes);
    }
    #endregion

    #region method
    public void Init() {   
        {
            guiRes = new GUIResource("GuildViewGUI", true, -1, -1);

            guiData = new GuiData();
            guiData.isShow = false;
            guiData.id = (int)EnumGuiId.GuildViewGUI;
            guiData.x = guiRes.ox;
            guiData.y = guiRes.oy;
            guiData.width = guiRes.width;
            guiData.height = guiRes.height;            

            // As with the treasury window, the slide gets screen coordinates, while rows are drawn
            // relative to the window.
            slide = new Slide(OffsetRect(guiRes.rects[10], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        }
    }

    public void Open() {     
        { 
            GuildManager.GetGuildMembers(true, guild_id, null);
                     
            guiData.isShow = true;
        }
    }

    public void Close() {
        guiData.isShow = false;

        guiRes.Free();
    }
    
    public void Action() {
        if (!guiData.isShow || !guiData.isFocus)
            return;

        slide.Update();

        if (Control.inputManager.GetMouseButtonDown(0)) {
            Rect rFullScreen = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
            // An outside click sets SceneManager.isTouchGUIButton before closing, and the return
            // ends Action once the window has closed.
            if (!rFullScreen.Contains(Control.inputManager.ScaledScreenMousePosition))
            { 
                SceneManager.isTouchGUIButton = true;
                Control.guiManager.CloseGUI(this); 
                return;
            }
        }
        
    }
    
    public void Draw() {        

        if (guiData != null && guiData.isShow) {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));

            WindowFunc(guiData.id);

            GUI.EndGroup();
        }
    }

    private void WindowFunc(int id) {

        GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);

        GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);

        MyGUI.Label(guiRes.rects[103], S._("公会信息"), CommonText.str30middleStyles[0]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[46], guiRes.images[46], 30);

        GUI.Label(guiRes.rects[19], S._("成员列表"), CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[20], S._("等级"), CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[21], S._("职务"), CommonText.str22middleStyles[9]);
        GUI.Label(guiRes.rects[23], S._("阵营战力排名"), CommonText.str22middleStyles[9]);

        //绘制列表
        if (GuildManager.GuildsMemberCache.ContainsKey(guild_id)) {

            GUI.BeginGroup(guiRes.rects[10]);

            // The offset removes the list area's position from the row rects and adds the scroll
            // position, so rows are laid out relative to the group.
            float beginX = -guiRes.rects[10].x;
            float beginY = slide.CurrSlidePos - guiRes.rects[10].y;


            List<GuildMember> members = GuildManager.GuildsMemberCache[guild_id];

            for (int i = 0; i < members.Count; i++) {
          
                GUI.DrawTexture(OffsetRect(guiRes.rects[8], beginX, beginY), guiRes.images[8]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[17], beginX, beginY), guiRes.images[17]);
                // profession indexes ProfessorIcon; vip_lv indexes VipIcon, but only when it is
                // above 0.
                GUI.DrawTexture(OffsetRect(guiRes.rects[29], beginX, beginY), CommonIcon.ProfessorIcon[(int)members[i].profession]);

                if (members[i].vip_lv > 0)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[2], beginX, beginY), CommonTexture2.VipIcon[members[i].vip_lv]);
                }


                // Rows for duty HuiZhang use style 5 for all four labels; every other duty uses
                // style 0.
                int style = 0;
                if (members[i].duty_type == GuildDutyType.HuiZhang)
                {
                    style = 5;
                }

                GUI.Label(OffsetRect(guiRes.rects[3], beginX, beginY),members[i].name, CommonText.str20middleStyles[style]);
                GUI.Label(OffsetRect(guiRes.rects[4], beginX, beginY), members[i].level.ToString(), CommonText.str20middleStyles[style]);
                // The duty name is looked up in GuildBaseData.duty_infos by duty_type.
                GUI.Label(OffsetRect(guiRes.rects[5], beginX, beginY), GuildManager.GuildBaseData.duty_infos[members[i].duty_type].name, CommonText.str20middleStyles[style]);
                // A rank of -1 shows the not-ranked text instead of a number.
                GUI.Label(OffsetRect(guiRes.rects[6], beginX, beginY), members[i].rank == -1 ? S._("未上榜") : members[i].rank.ToString(), CommonText.str20middleStyles[style]);

                // GUI.Button is evaluated first, then the own-id and IsClick checks; the player's
                // own row never opens the menu.
                if (GUI.Button(OffsetRect(guiRes.rects[9], beginX, beginY), string.Empty, CommonStyle.rectEmptyButtonStyle) &&
                   members[i].id != PlayerManager.player.id && slide.IsClick)
                {
                    // The member is passed as the menu's object, and the title reads "LV" followed
                    // by the level, a space and the name, such as LV35 and then the name.
                    Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, members[i], OnMenuCallBack, SocialStaticInfo.AllSocialMenuItemLists[6].ToArray(), string.Format("LV{0} {1}",members[i].level,members[i].name)));
                }
                beginY += guiRes.rects[9].height;    
             
            }

            // Rows are spaced by rects[9].height, so 12 members with 50-pixel rows give a
            // MaxLength of 600.
            slide.MaxLength = members.Count * guiRes.rects[9].height;
            slide.DrawSlideBar(guiRes.rects[10], 10);
            GUI.EndGroup();
        }
    }

    private void OnMenuCallBack(SocialMenuItem item, int item_index, object obj)
    {
        // The object given to GameMenuGUI comes back here, so it is cast back to GuildMember.
        GuildMember member = (GuildMember)obj;

        switch (item)
        {
            //查看角色
            case SocialMenuItem.checkPlayer:
                //请求玩家数据
                Control.playerManager.RequestOtherPlayerData(true, member.id, null);
                break;
            //发送邮件
            case SocialMenuItem.mail:
                SocialGUI.WriteMailToPlayer(member.id, member.name);
                break;
            //添加好友
            case SocialMenuItem.addFriend:
                SocialManager.Add(true, member.name, member.id, 1, null);
                break;
            //查看宠物
            case SocialMenuItem.checkPet:
                // checkPet has no action here.
                break;
            //复制角色名
            case SocialMenuItem.copyName:
                //将名称复制到输入框里
                ChatMainGUI.Instance.InputContent += member.name;
                //打开聊天窗口
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
            default:
                break;
        }
    }


    private Rect OffsetRect(Rect src, float x, float y) {
        src.x += x;
        src.y += y;
        return src;
    }

    public int CurrentClickButton() {
       return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {
       
    }

    public GuiData GetGUIData() {
        return guiData;
    }

    public void GUIEvent(int eventType) {

    }

    public void SetFoucs(bool ok) {
        // Passes focus on to the slide as well, so both change together.
        slide.Enable = guiData.isFocus = ok;
    }
    #endregion
}
