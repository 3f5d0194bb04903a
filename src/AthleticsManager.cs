/*
 * Holds the data shapes for the arena feature (team record, reward entry, rank tier and arena
 * settings) and two dialog handlers. Each handler forwards the player's answer to
 * Control.athleticsTeamManager and closes the dialog. The invite handler keeps the team and
 * inviter ids from its constructor, so either button replies about the same invitation.
 */
using System.Collections.Generic;
using UnityEngine;

public class AthleticsTeam
{
    public long teamID = 0;
    public string teamName;
    public int teamExp = 0;
    public int team_winCount = 0;
    public int team_loseCount = 0;
    public int create_roleID = 0;
    public int leader_id = 0;
    public int team_currentWinCount = 0;
    public int team_currentTotalCount = 0;
    public byte matchFlag = 0;
    public int week_jifen = 0;

    public Member[] teamMembers = null;
}

//结算后奖励
public class AthleticsAwards
{
    public byte type;
    public int count;
}

//段位定义
public class DuanWei
{
    public byte duanwei_dengJi;
    public string duanwei_name;
    public string duanwei_icon;
    public Texture2D duanwei_texture;
    public short level;
    public int jingyan;
    public int max_jifen;
}

//竞技场配置
public class Info
{
    public int xuQiuDengJi;
    public int xuQiuVType;
    public int xuQiuVCount;
    public int maxMembersNum;
    public string openWeek;
    public string openTime;
    public Dictionary<int, DuanWei> duanweiInfos;
}

public class AthleticsInvitationQuestion : IGUIEvent
{
    int leaderID;
    long teamID;

    /// <summary>
    /// Stores the ids from the invitation so ProcessOK and ProcessCancel can echo them back in the
    /// reply; roleID is kept as the leader id.
    /// </summary>
    public AthleticsInvitationQuestion(long teamID , int roleID)
    {
        this.teamID = teamID;
        this.leaderID = roleID;
    }
    
    public void ProcessOK()
    {
        Control.athleticsTeamManager.HandleReplyInviteArena(true, 0, teamID,leaderID ,null);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        // Sends the same reply as accepting, except the code argument is 1 here, against 0 in
        // ProcessOK.
        Control.athleticsTeamManager.HandleReplyInviteArena(true, 1, teamID, leaderID, null);
        Control.guiManager.CloseGUI();
    }
}

public class JoinAthleticsQuestion : IGUIEvent
{
    public void ProcessOK()
    {
        Control.athleticsTeamManager.HandleJoinArenaFight(true, null);
        Control.guiManager.CloseGUI();
    }

    /// <summary>
    /// Declining closes the dialog and shows a two-second refusal tip. HandleMatchArena is also
    /// called with code 1, but only when the local player leads the team.
    /// </summary>
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("你已拒绝本次竞技战斗！"), false));
        if (Control.athleticsTeamManager.IsLocalPlayerLeader())
        {
            Control.athleticsTeamManager.HandleMatchArena(true, 1, null);
        }
    }
}
