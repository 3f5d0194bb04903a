/*
 * Defines how each kind of tagged chat link behaves. That covers its opening and closing tag
 * strings, whether it works across servers, the text color it is drawn with, and what a click on
 * it does. Subclasses cover player, item and pet links, and their tags match the ones written by
 * PlayerString, PropString and PetString in ChatMessage. Each handler reads its values from the
 * ChatHyperlink passed in. The base class supplies empty OnClick and OnSetData, so a subclass
 * overrides only what it needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using flatmsg;

public abstract class ChatHyperlinkEvent
{
    /// <summary>
    /// Tag strings that wrap a link; they must match the tags written by the ChatMessage builders.
    /// </summary>
    public abstract string TAG_HEAD { get;}
    public abstract string TAG_END { get;}
    public abstract bool CAN_CROSS_SERVER { get; }
    /// <summary>
    /// Returns the color code string the link text is drawn with.
    /// </summary>
    public abstract string TextColor(ChatHyperlink hyperlink_data);

    protected ChatHyperlinkEvent()
    {
    }

    public virtual void OnClick(ChatHyperlink hyperlink_data)
    {
    }

    public virtual void OnSetData(ChatHyperlink hyperlink_data)
    {
    }
}

public class PlayerHyperlinkEvent : ChatHyperlinkEvent
{
    public PlayerHyperlinkEvent()
      : base() { 

    }
    public override string TAG_HEAD
    {
        get { return "<wanj>"; }
    }

    public override string TAG_END
    {
        get { return "</wanj>"; }
    }

    public override bool CAN_CROSS_SERVER
    {
        get { return false; }

    }

    public override void OnClick(ChatHyperlink hyperlink_data)
    {
        // Does nothing if the social window is already open, the link names the local player, the
        // id is negative, or iFourth names a server other than the last one in the server list; an
        // iFourth of -1 skips the server check.
        if (Control.guiManager.FindGUI(GUIIndex.Social) != null)
            return;
        if (hyperlink_data.lFirst == PlayerManager.player.id)
            return;
        if (hyperlink_data.lFirst < 0)
            return;
        if ((hyperlink_data.iFourth != -1) && (hyperlink_data.iFourth != MessageHandler.serverList.LastServerID()))
            return;

        // Input.mousePosition counts y from the bottom of the screen while GUI counts from the
        // top, so y is flipped for the menu position.
        Vector3 screen_position = UnityEngine.Input.mousePosition;
        screen_position.y = Screen.height - screen_position.y;

        // The shared menu list is copied so that adding the invite entry does not change it for
        // later menus.
        List<SocialMenuItem> menu_items = new List<SocialMenuItem>(SocialStaticInfo.AllSocialMenuItemLists[(int)SocialMenuItem.nameMenu]);
        if (GuildManager.PlayerDuty != null && GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.InvitePlayer))
        {
            menu_items.Add(SocialMenuItem.inviteJoin);
        }

        // The SocialBody given here comes back as obj in OnMenuCallBack; the id is cast from long
        // to int.
        Control.guiManager.OpenGUI(new GameMenuGUI(screen_position, new SocialBody()
        {
            id = (int)hyperlink_data.lFirst,
            name = hyperlink_data.sSecond,
            profession = (byte)hyperlink_data.iThird,
        }
            , OnMenuCallBack, menu_items.ToArray(), hyperlink_data.sSecond));
    }

    /// <summary>
    /// Menu entries not handled by the switch do nothing.
    /// </summary>
    private void OnMenuCallBack(SocialMenuItem menu_item, int item_index, System.Object obj)
    {
        SocialBody body = (SocialBody)obj;
        switch (menu_item)
        {
            case SocialMenuItem.checkPlayer:
                Control.playerManager.RequestOtherPlayerData(true, body.id);
                break;
            case SocialMenuItem.chat:
                ChatSystemGUI.SetToPrivateChat(body.id, body.name, body.profession);
                break;
            case SocialMenuItem.addFriend:
                SocialManager.Add(true, body.name, body.id, (byte)SocialType.Friend);
                break;
            case SocialMenuItem.blackList:
                SocialManager.Add(true, body.name, body.id, (byte)SocialType.BlackList);
                break;
            case SocialMenuItem.mail:
                SocialGUI.WriteMailToPlayer(body.id, body.name, string.Empty);
                break;
            case SocialMenuItem.inviteJoin:
                GuildManager.InvitePlayerJoinGuild(true, body.id);
                break;
            case SocialMenuItem.copyName:
                // Appends the name to whatever is already being typed, then opens the chat window.
                ChatMainGUI.Instance.InputContent += body.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }

    public override string TextColor(ChatHyperlink hyperlink_data)
    {
        if (hyperlink_data.lFirst == PlayerManager.player.id)
        {
            return ChatSystemGUI.SelfNameColorCode;
        }
        return ChatSystemGUI.PlayerNameColorCode;
    }
}

public class PropHyperlinkEvent : ChatHyperlinkEvent
{
    public PropHyperlinkEvent()
        : base()
    {

    }
    public override string TAG_HEAD
    {
        get { return "<dju>"; }
    }

    public override string TAG_END
    {
        get { return "</dju>"; }
    }
    public override bool CAN_CROSS_SERVER
    {
        get { return false; }

    }

    public override void OnClick(ChatHyperlink hyperlink_data)
    {
        // Does nothing if an item info window is already open.
        if (Control.guiManager.FindGUI(GUIIndex.ItemInfo) != null)
            return;
        Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, hyperlink_data.lFirst, hyperlink_data.iThird, hyperlink_data.iFive);

    }

    public override string TextColor(ChatHyperlink hyperlink_data)
    {
        // iFourth indexes CommonText.textColors directly, so it must be a valid index or this
        // throws.
        return ViewBlock.ColorCode(CommonText.textColors[hyperlink_data.iFourth]);
    }
}

public class PetHyperlinkEvent : ChatHyperlinkEvent
{
    public PetHyperlinkEvent()
        : base()
    {

    }
    public override string TAG_HEAD
    {
        get { return "<chw>"; }
    }

    public override string TAG_END
    {
        get { return "</chw>"; }
    }

    public override bool CAN_CROSS_SERVER
    {
        get { return false; }

    }

    public override void OnClick(ChatHyperlink hyperlink_data)
    {
        // Argument order differs from the field order: iThird comes first, then lFirst cast to
        // int.
        PlayerManager.petManager.HandleCheckPet(true, hyperlink_data.iThird, (int)hyperlink_data.lFirst);
    }

    public override string TextColor(ChatHyperlink hyperlink_data)
    {
        return ViewBlock.ColorCode(CommonText.textColors[hyperlink_data.iFourth]);
    }
}
