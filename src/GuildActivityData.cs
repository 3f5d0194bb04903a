/*
 * Client-side data and UI glue for guild activities: treasury items and log entries, facility and
 * home-monster records, an adapter that presents a GuildActivity as a BattleConfigEvent, and a
 * match event. GuildTreasuryLog builds its display text once from flag, income type and item list,
 * then caches a rendered MessageView for the last line width asked for. GuildBattleConfigEvent
 * reads every property live from the wrapped activity and forwards clicks to GuildManager requests
 * keyed by the activity's type. GuildMatchEvent does the same for the match screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

public class GuildTreasuryItem : IconObject
{
    public int id; // 物品ID(<128,则是资产, 其引用经济表ID; >=128 则是道具, 其引用TablePropModel.CfgProp.ID)
    public string name;
    public byte quality;
    public int num;
    public byte rare_flag;
}

// 公会宝库日志
public class GuildTreasuryLog
{
    public GuildTreasuryLogFlag flag;
    public GuildTreasuryIncomeType income_type;
    /// <summary>
    /// Items are appended to the log text in list order; an empty list leaves only the header
    /// sentence.
    /// </summary>
    public List<GuildTreasuryItem> treasury_items = new List<GuildTreasuryItem>();

    //收益时显示的类型时
    public long obj_id; // 玩家ID或者公会ID
    public string obj_name; // 玩家名称或者公会名称

    /// <summary>
    /// content caches Content, and content_view plus line_width cache View. Once content is set it
    /// is not rebuilt, even if flag, obj_name or the items change later.
    /// </summary>
    string content;
    MessageView content_view;
    /// <summary>
    /// Starting at -1 means the first call to View with a positive width always builds a view.
    /// </summary>
    float line_width = -1; // 消息内容宽度

    public string Content
    {
        get
        {
            // Built lazily on the first read. An unmatched flag or income type leaves content null
            // before the loop; the += concatenations then treat null as empty. With no items as
            // well, null is returned and the next read tries again.
            if (content == null)
            {
                switch (flag)
                {
                    case GuildTreasuryLogFlag.Income:
                        switch (income_type)
                        {
                            case GuildTreasuryIncomeType.HomeRob:
                                content = string.Format(S._("系统:成功掠夺{0}公会家园,宝库新增"), ChatMessage.GuildString(obj_id, obj_name));
                                break;
                            case GuildTreasuryIncomeType.HomeBoss:
                                content = string.Format(S._("系统:成功击杀家园BOSS,宝库新增"));
                                break;
                            case GuildTreasuryIncomeType.ResitRobber:
                                content = string.Format(S._("系统:成功击退家园强盗,宝库新增"));
                                break;
                            case GuildTreasuryIncomeType.Land:
                                content = string.Format(S._("系统:领地今日发现"));
                                break;
                            case GuildTreasuryIncomeType.Arena:
                                content = string.Format(S._("系统:赢得一场龙争虎斗胜利,宝库新增"));
                                break;
                            case GuildTreasuryIncomeType.ArenaCS:
                                content = string.Format(S._("系统:赢得一场群龙盛宴胜利,宝库新增"));
                                break;
                            case GuildTreasuryIncomeType.Mine:
                                content = string.Format(S._("系统:家园矿洞产出"));
                                break;
                        }
                        break;
                    case GuildTreasuryLogFlag.DrawLottery:
                        content = string.Format(S._("系统:{0}幸运地抽走了"), ChatMessage.PlayerString(obj_id, obj_name));
                        break;
                    case GuildTreasuryLogFlag.RobByGuild:
                        content = string.Format(S._("系统:公会宝库被{0}公会洗劫,损失:"), ChatMessage.GuildString(obj_id, obj_name));
                        break;
                    case GuildTreasuryLogFlag.RobByMonster:
                        content = string.Format(S._("系统:公会宝库被强盗洗劫,损失:"));
                        break;
                }
                for (int i = 0; i < treasury_items.Count; ++i)
                {
                    // Ids below 128 are shown as count followed by
                    // EnumManager.strEnumEconomicValue[id], coloured by quality. Other ids go
                    // through PropString with "x" and the count. quality indexes
                    // CommonText.textColors directly, so it must be inside that array.
                    if (treasury_items[i].id < 128)
                    {
                        content += ChatMessage.ColorString(CommonText.textColors[treasury_items[i].quality], string.Format("{0}{1}", treasury_items[i].num, EnumManager.strEnumEconomicValue[treasury_items[i].id]));
                    }
                    else
                    {
                        content += ChatMessage.PropString(-1, treasury_items[i].name, treasury_items[i].id, treasury_items[i].quality) + "x" + treasury_items[i].num;
                    }
                    // Puts a comma between items but not after the last; two items give "A,B".
                    if (i != treasury_items.Count - 1)
                    {
                        content += ",";
                    }
                }
            }
            return content;
        }
    }

    public MessageView View(float line_width)
    {
        // A non-positive width returns null and leaves the cached view untouched.
        if (line_width <= 0)
        {
            return null;
        }
        // Rebuilds only when there is no view yet or the width changed; repeated calls with the
        // same width return the same instance.
        if (content_view == null || this.line_width != line_width)
        {
            ChatMessage message = new ChatMessage();
            message.channel = ChatMessageChannel.EMSGTYPE_SYSTEM;
            message.messageText = this.Content;
            message.senderID = -1;
            // The layout width is reduced by the font size of CommonText.str18leftStyles[0], the
            // same style the view is rendered with.
            content_view = ChatSystemGUI.GenerateMessageView(message, line_width - CommonText.str18leftStyles[0].fontSize, false, false, false, null, CommonText.str18leftStyles[0]);
            this.line_width = line_width;
        }
        return content_view;
    }
}

// 公会设施
public class GuildFacility : IconObject
{
    public GuildFacilityType type;
    public string name;
    public short level;
    public string desc;
    public int upgrade_cost_count;

    public int max_hp = -1;
    public int attack_value = -1;
    public int defend_value = -1;
    public short upgrade_guild_lv_req = -1;
    public byte upgrade_cost_type = 1; // 货币类型, 0 为铜币, 1 为元宝, 2 为赞, 3 为绑定元宝, 4 为铜钱
    public int next_max_hp = -1;
    public int next_attack_value = -1;
    public int next_defend_value = -1;
}

public class GuildHomeMonster : IconObject
{
    public string name;
    public short level;
    public EMonsterType type;
    public short spa_count_req;
}

public class GuildBattleConfigEvent : BattleConfigEvent
{
    /// <summary>
    /// Every property below reads through this reference on each access, so values follow the
    /// current activity state rather than a snapshot.
    /// </summary>
    GuildActivity guild_activity;

    public GuildBattleConfigEvent(GuildActivity guild_activity)
    {
        this.guild_activity = guild_activity;
    }

    public string gui_title
    {
        get { return guild_activity.name; }
    }

    public string rule_desc
    {
        get { return guild_activity.content; }
    }

    public BattleState state
    {
        get { return guild_activity.battle_state; }
    }

    public int team_max_player
    {
        get { return guild_activity.team_max_player; }
    }

    public string self_title
    {
        // Unlike the other properties, this reads from GuildManager.PlayerGuild and not from the
        // wrapped activity.
        get { return GuildManager.PlayerGuild.name; }
    }

    public List<BattlePlayer> self_team
    {
        get { return guild_activity.self_teams; }
    }

    public bool is_self_joined
    {
        get { return guild_activity.is_self_joined; }
    }

    public string enemy_title
    {
        get { return guild_activity.enemy_guild_name; }
    }

    public List<BattlePlayer> enemy_team
    {
        get { return guild_activity.enemy_teams; }
    }

    public float left_start_time
    {
        get { return guild_activity.BattleStartLeftTime; }
    }

    public float fight_tick_count
    {
        get { return guild_activity.BattleFightTickCount; }
    }

    public void OnClickJoinBattle()
    {
        GuildManager.JoinGuildTeam(true, guild_activity.type);
    }

    public void OnClickLeaveBattle()
    {
        GuildManager.LeaveGuildTeam(true, guild_activity.type);
    }

    public void OnOpenGUI()
    {
        // Opening requests team info, and closing stops it only while the battle is upcoming; in
        // any other state closing sends no request.
        GuildManager.GetGuildTeamInfo(true, guild_activity.type);
    }

    public void OnCloseGUI()
    {
        if (guild_activity.battle_state == BattleState.upcoming)
        {
            GuildManager.StopGuildTeamInfo(true, guild_activity.type);
        }
    }

    public void OnClickChat()
    {
        ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_GUILD);
        Control.guiManager.OpenGUI(ChatMainGUI.Instance);
    }

    public void OnClickPlayer(BattlePlayer player, bool is_enemy)
    {
        // The menu opens only for teammates other than the local player; clicks on oneself or on
        // enemies do nothing.
        if (player.id != PlayerManager.player.id && !is_enemy)
        {
            // The list constructor copies entry 2 of the shared static lists, so adding kickout
            // does not change that shared list. kickout is offered only when the player's duty
            // grants KickMember.
            List<SocialMenuItem> menu_items = new List<SocialMenuItem>(SocialStaticInfo.AllSocialMenuItemLists[2]);
            if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.KickMember))
            {
                menu_items.Add(SocialMenuItem.kickout);
            }
            // The clicked player is passed as the menu context and comes back as obj in
            // OnMenuCallBack.
            Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, player, OnMenuCallBack, menu_items.ToArray(),
                string.Format("LV{0} {1}", player.level, player.name)));
        }
    }

    public void OnMenuCallBack(SocialMenuItem menu_item, int item_index, object obj)
    {
        // The cast relies on obj being the BattlePlayer handed to GameMenuGUI; any other type
        // throws InvalidCastException.
        BattlePlayer player = (BattlePlayer)obj;

        switch (menu_item)
        {
            case SocialMenuItem.checkPlayer:
                Control.playerManager.RequestOtherPlayerData(true, player.id);
                break;
            case SocialMenuItem.chat:
                ChatSystemGUI.SetToPrivateChat(player.id, player.name, player.profession);
                break;
            case SocialMenuItem.kickout:
                GuildManager.KickGuildTeam(true, guild_activity.type, player.id);
                break;
            case SocialMenuItem.copyName:
                // Appends the name to whatever is already typed in the chat input, then opens the
                // chat window.
                ChatMainGUI.Instance.InputContent += player.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }
}

public class GuildMatchObject : MatchObjectBase
{
    public int force; // 积分
    public int leader_id; // 队长ID
    public string leader_name; // 队长名称
    public byte leader_profession; // 队长职业
    public int server_id; // 服务器ID
    public string server_name; // 服务器名称
}

public class GuildMatchEvent : MatchEvent
{
    public override void OnOpenGUI()
    {
        // Clears DragonTigerMatch before the info request is sent.
        GuildManager.DragonTigerMatch.Reset();
        GuildManager.GetGuildMatchInfo(true);
    }

    public override void OnCloseGUI()
    {
    }

    public override void OnClickBetButton()
    {
        Control.guiManager.OpenGUI(new GuildBetGUI(this));
    }

    public override void OnPickBetReward()
    {
        GuildManager.PickBetReward(true);
    }
}
