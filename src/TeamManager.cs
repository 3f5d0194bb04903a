/*
 * Keeps the client's copy of two team rosters, FubenTeam and FieldTeam, and turns server team
 * messages into roster changes, tips, chat notices and invitation windows. Most Handle methods
 * have two paths: with isReq set they build and send a request Message, otherwise they read the
 * reply from reMsg in wire order and show a tip for known non-zero result codes.
 * HandleInitTeamData hands the rest of its message to InitGroup, which replaces a whole roster.
 * HandleSyncTeam sends single-member events to JoinGroup, ExitGroup, ShiftLeader and the flag
 * setters, each of which picks FubenTeam when the team id matches it and FieldTeam otherwise. AI
 * invitation costs are cached by HandleGetAiTeamInfo and read back through GetInviteNeed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ComponentEngine;
using UnityEngine;

/// <summary>
/// Roster of one team. JoinGroup and ExitGroup treat the first iMemberCount slots of members as
/// occupied and packed from index 0, and InitGroup and ShiftLeader keep the leader in slot 0.
/// </summary>
public class Team
{
    public int iTeamId;      //队伍ID                 
    public int iSceneId;     //关卡ID
    /// <summary>
    /// Only FIELD_TEAM is tested; any other byte is sized and stored as a FUBEN_TEAM roster.
    /// </summary>
    public byte bTeamType;   //队伍类型 FUBEN_TEAM  FIELD_TEAM
    public int iLeader;      //队长ID
    public string strLeader;   //队长名字
    public int iMemberCount; //成员数
    /// <summary>
    /// Answers IsInTeam for the local player instead of a search of members.
    /// </summary>
    public bool isInATeam;      //玩家是否已在队伍中
    public MemberData[] members;  //小队成员信息
    /// <summary>
    /// Starts empty with -1 ids. A FIELD_TEAM (1) team gets 4 slots and every other type gets 3.
    /// </summary>
    public Team(byte teamType)
    {
        iTeamId = -1;
        bTeamType = teamType;
        iLeader = -1;
        iSceneId = -1;        
        strLeader = string.Empty;
        iMemberCount = 0;
        isInATeam = false;
        if (bTeamType == TeamManager.FIELD_TEAM)
        {
            members = new MemberData[TeamManager.FIELD_TEAM_SIZE];
        }
        else
        {
            members = new MemberData[TeamManager.FUBEN_TEAM_SIZE];
        }
    }
    /// <summary>
    /// Returns to the constructor state but keeps bTeamType. It swaps in a fresh array of null
    /// slots rather than clearing the old one.
    /// </summary>
    public void DissolveGroup()
    {
        iTeamId = -1;
        iMemberCount = 0;
        iSceneId = -1;
        iLeader = -1;
        isInATeam = false;
        if (bTeamType == TeamManager.FIELD_TEAM)
        {
            members = new MemberData[TeamManager.FIELD_TEAM_SIZE];
        }
        else
        {
            members = new MemberData[TeamManager.FUBEN_TEAM_SIZE];
        }
        strLeader = string.Empty;
    }
    public bool IsLeader(int role)
    {
        return role == iLeader;
    }
    public bool IsLeader(string name)
    {
        return name == strLeader;
    }
    //本地玩家是否队长
    public bool IsLocalPlayerLeader()
    {
        return IsLeader((int)PlayerManager.player.id);
    }
    /// <summary>
    /// Capacity comes from the array length, so a field team is full at 4 and any other team at 3.
    /// </summary>
    public bool IsTeamFull()
    {
        return iMemberCount >= members.Length;
    }
    /// <summary>
    /// The local player is answered from isInATeam alone, so they count as a member even when no
    /// slot holds their id. For other roles the search skips null slots.
    /// </summary>
    public bool IsInTeam(int role)
    {
        if (role == PlayerManager.player.id)
            return isInATeam;

        if (members == null)
            return false;

        for (int i = 0; i < members.Length; i++)
        {
            if (members[i] == null)
                continue;

            if (members[i].lRoleId == role)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Same lookup by name. The local player's name also short-circuits to isInATeam.
    /// </summary>
    private bool IsInTeam(string name)
    {
        if (name == PlayerManager.player.strName)
            return isInATeam;

        if (members == null)
            return false;

        for (int i = 0; i < members.Length; i++)
        {
            if (members[i] == null)
                continue;

            if (members[i].strName == name)
                return true;
        }
        return false;

    }
}

public class TeamManager
{
    /// <summary>
    /// These sizes set the length of Team.members and therefore the most members IsTeamFull and
    /// JoinGroup allow.
    /// </summary>
    public const int FUBEN_TEAM_SIZE = 3;
    public const int FIELD_TEAM_SIZE = 4;
    /// <summary>
    /// Type bytes read from the wire in InitGroup. They decide which static roster is replaced and
    /// which array size is used.
    /// </summary>
    public const byte FUBEN_TEAM = 0;
    public const byte FIELD_TEAM = 1;
    /// <summary>
    /// Values stored through MemberData.Flag. The Flag setter also maps 1 to an "AI" label.
    /// </summary>
    public const byte MEMBER_OUTLINE = 2;
    public const byte MEMBER_LEAVE = 3;

    public const byte MEMBER_ONLINE = 0;

    /// <summary>
    /// InitGroup replaces these with new Team objects rather than updating them in place, so a Team
    /// reference kept from before a re-init no longer reflects the live roster.
    /// </summary>
    public static Team FieldTeam;
    public static Team FubenTeam;
    /// <summary>
    /// Invitation windows opened by HandleInvite, which may fold a new invite into one of them.
    /// RemoveInviteGUI drops entries.
    /// </summary>
    public static List<InvitationGUI> invitation = new List<InvitationGUI>();    
    /// <summary>
    /// Creates both rosters up front, because JoinGroup and the other roster methods read
    /// FubenTeam.iTeamId without a null check.
    /// </summary>
    static TeamManager()
    {
        FieldTeam = new Team(FIELD_TEAM);
        FubenTeam = new Team(FUBEN_TEAM);
    }

    /// <summary>
    /// Byte read from the AI team info reply. It shifts the per-role cost calculation in
    /// HandleGetAiTeamInfo and gates the fallback in GetInviteNeed.
    /// </summary>
    static int iFreeInviteTime;
    /// <summary>
    /// Per-role cost computed in HandleGetAiTeamInfo. It is cleared and rebuilt on every successful
    /// reply.
    /// </summary>
    static Dictionary<int, AiInviteNeed> hadInviteFriendTime = new Dictionary<int, AiInviteNeed>();
    /// <summary>
    /// Cost tiers from the AI team info reply, each with its iTime, iType and iNeed.
    /// </summary>
    static AiInviteNeed[] inviteNeed;
    /// <summary>
    /// HandleGetAiTeamInfo sets this false after a successful reply. While it is false, that method
    /// sends no further requests.
    /// </summary>
    public static bool needToGetInviteData = true;
    /// <summary>
    /// 获取对应邀请的需求
    /// </summary>
    /// <param name="actor"></param>
    /// <returns></returns>
    public static AiInviteNeed GetInviteNeed(int actor)
    {        
        if (hadInviteFriendTime.ContainsKey(actor))
            return hadInviteFriendTime[actor];
        
        if(iFreeInviteTime == 0 && inviteNeed != null)
        {
            for (int i = 0; i < inviteNeed.Length; i++)
            {
                if (inviteNeed[i].iTime == iFreeInviteTime + 1)
                    return inviteNeed[i];
            }
        }

        return null;
    }


    /// <summary>
    /// Reads, in order, team id, type byte, leader id and a short member count. Then, per member:
    /// role, name, level byte, profession, fighting, max hp, max energy, flag byte and line short.
    /// It must be called with msg positioned right after the fields HandleInitTeamData has already
    /// consumed. The new Team replaces the static roster of the same type, and the type is returned
    /// so the caller can pick the UI.
    /// </summary>
    public static byte InitGroup(Message msg, int scene)
    {
        int teamId = msg.GetInt();
        byte teamType = msg.GetByte();

        Team myTeam = new Team(teamType);
        myTeam.iSceneId = scene;
        myTeam.iTeamId = teamId;
		myTeam.iLeader = msg.GetInt();
		myTeam.isInATeam = true;                

        int size = msg.GetShort();
        // Slot 0 is reserved for the leader before any entry is read, so the leader lands at index
        // 0 whatever position it has in the message. If no entry matches the leader, that slot
        // keeps only the role id.
        myTeam.members[0]= new MemberData(myTeam.iLeader);
        int index = 1;  
        for (int i = 0; i < size; i++)
        {
            int memberRole = msg.GetInt();
            string memberName = msg.GetString();
            int memberLevel = msg.GetByte();
            int memberPro = msg.GetInt();
            // Out-of-range professions are pulled to the nearest valid icon index. For example, -3
            // becomes 0.
            memberPro = Mathf.Clamp(memberPro, 0, CommonIcon.ProfessorIcon.Length-1);
            int memberFighting = msg.GetInt();
            int maxHp = msg.GetInt();
            int maxEnergy = msg.GetInt();
            byte flag = msg.GetByte();
            int line = msg.GetShort();
            // Counts every entry including the leader, so iMemberCount equals the message's member
            // count.
            myTeam.iMemberCount++;

            if (memberRole == myTeam.iLeader)
            {
                myTeam.members[0].strName = memberName;
                // Level and fighting are stored as ready-made display strings as well as numbers.
                // Current hp and energy start at the maxima because the message carries only
                // maxima.
                myTeam.members[0].strLevel = string.Format(S._("等级: {0}"), memberLevel);
                myTeam.members[0].iLevel = memberLevel;
                myTeam.members[0].Flag = flag;
                myTeam.strLeader = memberName;
                myTeam.members[0].iProfession = memberPro;
                myTeam.members[0].strFighting = string.Format(S._("战力: {0}"), memberFighting);
                // Links the member to its scene unit if the scene can supply one now.
                // SetMemberDomeUnitCore can attach it later for field team members.
                myTeam.members[0].duc = SceneManager.sceneCore.GetUnitByKeyid(memberRole);
                myTeam.members[0].iMaxHp = maxHp;
                myTeam.members[0].iCurrHp = maxHp;
                myTeam.members[0].iMaxEnergy = maxEnergy;
                myTeam.members[0].iCurrEnergy = maxEnergy;
                myTeam.members[0].iLine = line;
            }
            else
            {
                myTeam.members[index] = new MemberData(memberRole);
                myTeam.members[index].strName = memberName;
                myTeam.members[index].strLevel = string.Format(S._("等级: {0}"), memberLevel);
                myTeam.members[index].iLevel = memberLevel;
                myTeam.members[index].Flag = flag;                
                myTeam.members[index].iProfession = memberPro;
                myTeam.members[index].strFighting = string.Format(S._("战力: {0}"), memberFighting);
                myTeam.members[index].duc = SceneManager.sceneCore.GetUnitByKeyid(memberRole);
                myTeam.members[index].iMaxHp = maxHp; 
                myTeam.members[index].iCurrHp = maxHp;
                myTeam.members[index].iMaxEnergy = maxEnergy;
                myTeam.members[index].iCurrEnergy = maxEnergy;
                myTeam.members[index].iLine = line;
                
                index++;
            }
        }

        // Any type other than FUBEN_TEAM replaces FieldTeam, matching how the Team constructor
        // sizes the array.
        if( myTeam.bTeamType == FUBEN_TEAM)
        {
            FubenTeam = myTeam;
        }
        else
            FieldTeam = myTeam;
        return myTeam.bTeamType;
    }

    /// <summary>
    /// Attaches a scene unit to the FieldTeam member whose lRoleId equals duc.iBaseId, stopping at
    /// the first match. EVirtualPlayer units and FubenTeam are never touched.
    /// </summary>
    public static void SetMemberDomeUnitCore(DomeUnitCore duc)
    {
        if (FieldTeam != null && FieldTeam.members != null && duc != null && duc.uType != EUnitType.EVirtualPlayer)
        {
            for (int i = 0; i < FieldTeam.members.Length; i++)
            {
                if (FieldTeam.members[i] != null && FieldTeam.members[i].lRoleId == duc.iBaseId)
                {
                    FieldTeam.members[i].duc = duc;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 when the role is already a member or the team is full. Otherwise it appends at
    /// slot iMemberCount and returns the new count. For example, a count of 2 writes slot 2 and
    /// returns 3. A team id matching neither roster still goes to FieldTeam.
    /// </summary>
    public static int JoinGroup(int teamId, int role, string name, int level, int pro, int fighting, int max_hp,int max_energy, int line, byte flag = 0)
    {
        Team tTeam = FubenTeam;
        if (FubenTeam.iTeamId != teamId)
            tTeam = FieldTeam;

        // For the local player this tests isInATeam, so the local player is refused whenever that
        // flag is set.
        if (tTeam.IsInTeam(role))
        {
            Debuger.Log("已经存在队伍中");
            return -1;
        }
        if (tTeam.iMemberCount >= tTeam.members.Length)
        {
            Debuger.Log("队伍人数已满");
            return -1;
        }

		pro = Mathf.Clamp(pro, 0, CommonIcon.ProfessorIcon.Length - 1);
        // Appending at iMemberCount relies on the used slots being packed from 0, which ExitGroup
        // keeps by shifting.
        tTeam.members[tTeam.iMemberCount] = new MemberData(role);
        tTeam.members[tTeam.iMemberCount].strName = name;
        tTeam.members[tTeam.iMemberCount].strLevel = string.Format(S._("等级: {0}"), level);
        tTeam.members[tTeam.iMemberCount].Flag = flag;
        tTeam.members[tTeam.iMemberCount].iProfession = pro;
        tTeam.members[tTeam.iMemberCount].iLevel = level;
        tTeam.members[tTeam.iMemberCount].strFighting = string.Format(S._("战力: {0}"), fighting);
        tTeam.members[tTeam.iMemberCount].iMaxHp = max_hp;
        tTeam.members[tTeam.iMemberCount].iCurrHp = max_hp;
        tTeam.members[tTeam.iMemberCount].iCurrEnergy = max_energy;
        tTeam.members[tTeam.iMemberCount].iMaxEnergy = max_energy;
        tTeam.members[tTeam.iMemberCount].iLine = line;
        tTeam.iMemberCount++;
        return tTeam.iMemberCount;
    }

    /// <summary>
    /// Returns the removed member's name. It returns string.Empty when the role is not found, and
    /// also when the role is the local player, because the whole roster is dissolved in that case.
    /// </summary>
    public static string ExitGroup(int teamId, int role)
    {
        Team tTeam = FubenTeam;
        if (FubenTeam.iTeamId != teamId)
            tTeam = FieldTeam;

        string strMemberName = string.Empty;
        if (!tTeam.IsInTeam(role))
        {
            Debuger.Log("玩家不存在队伍中");            
            return strMemberName;
        }
        // The local player leaving clears the entire team rather than a single slot.
        if (role == PlayerManager.player.id)
        {
            tTeam.DissolveGroup();
        }
        else
        {
            for (int i = 0; i < tTeam.members.Length; i++)
            {
                if (tTeam.members[i] != null && tTeam.members[i].lRoleId == role)
                {
                    strMemberName = tTeam.members[i].strName;

                    // The last used slot is simply cleared. Any earlier slot is closed up by
                    // shifting the later members down one place.
                    if (i == tTeam.iMemberCount - 1)
                    {
                        tTeam.members[i] = null;
                    }
                    else
                    {
                        for (int j = i; j < tTeam.iMemberCount - 1; j++)
                        {
                            tTeam.members[j] = tTeam.members[j + 1];
                            // Clears the old last slot after the final move so it does not hold a
                            // second reference. For example, with a count of 4 and slot 1 removed,
                            // slots 2 and 3 move to 1 and 2, slot 3 becomes null and the count
                            // drops to 3.
                            if (j + 1 == tTeam.iMemberCount - 1)
                            {
                                tTeam.members[j + 1] = null;
                            }
                        }
                    }
                    tTeam.iMemberCount--;
                    break;
                }
            }
        }
        return strMemberName;
    }

    /// <summary>
    /// Swaps the new leader's slot with slot 0, so the leader stays at index 0 and the former
    /// leader takes the vacated slot. If no slot holds the role (possible for the local player,
    /// whose membership comes from isInATeam), no swap happens, but iLeader and strLeader are still
    /// set.
    /// </summary>
    public static void ShiftLeader(int teamId, int role, string name)
    {
        Team tTeam = FubenTeam;
        if (FubenTeam.iTeamId != teamId)
            tTeam = FieldTeam;

        if (!tTeam.IsInTeam(role))
        {
            Debuger.Log("玩家不存在队伍中");
            return;
        }

        for (int i = 0; i < tTeam.members.Length; i++)
        {
            if (tTeam.members[i] != null && tTeam.members[i].lRoleId == role)
            {
                MemberData member0 = tTeam.members[0];
                tTeam.members[0] = tTeam.members[i];
                tTeam.members[i] = member0;
                break;
            }
        }
        tTeam.iLeader = role;
        tTeam.strLeader = name;
    }

    /// <summary>
    /// Marks the member offline through the Flag setter, which also updates strFlag. The member's
    /// line is left unchanged.
    /// </summary>
    public static void MemberOutLine(int teamId, int role)
    {
        Team tTeam = FubenTeam;
        if (FubenTeam.iTeamId != teamId)
            tTeam = FieldTeam;

        if (!tTeam.IsInTeam(role))
        {
            Debuger.Log("玩家不存在队伍中");
            return;
        }

        for (int i = 0; i < tTeam.members.Length; i++)
        {
            if (tTeam.members[i] != null && tTeam.members[i].lRoleId == role)
            {
                tTeam.members[i].Flag = MEMBER_OUTLINE;
                break;
            }
        }
    }

    /// <summary>
    /// Marks the member as temporarily away and records the line it reported.
    /// </summary>
    public static void MemberLeave(int teamId, int role, int line)
    {
        Team tTeam = FubenTeam;
        if (FubenTeam.iTeamId != teamId)
            tTeam = FieldTeam;

        if (!tTeam.IsInTeam(role))
        {
            Debuger.Log("玩家不存在队伍中");
            return;
        }

        for (int i = 0; i < tTeam.members.Length; i++)
        {
            if (tTeam.members[i] != null && tTeam.members[i].lRoleId == role)
            {
                tTeam.members[i].Flag = MEMBER_LEAVE;
                tTeam.members[i].iLine = line;
                break;
            }
        }
    }

    /// <summary>
    /// Restores MEMBER_ONLINE and records the member's current line.
    /// </summary>
    public static void MemberBack(int teamId, int role, int line)
    {
        Team tTeam = FubenTeam;
        if (FubenTeam.iTeamId != teamId)
            tTeam = FieldTeam;

        if (!tTeam.IsInTeam(role))
        {
            Debuger.Log("玩家不存在队伍中");
            return;
        }

        for (int i = 0; i < tTeam.members.Length; i++)
        {
            if (tTeam.members[i] != null && tTeam.members[i].lRoleId == role)
            {
                tTeam.members[i].Flag = MEMBER_ONLINE;
                tTeam.members[i].iLine = line;
                break;
            }
        }
    }

    /// <summary>
    /// Empties both rosters in place, keeping their types.
    /// </summary>
    public static void FreeData()
    {
        FubenTeam.DissolveGroup();
        FieldTeam.DissolveGroup();
    }

    /// <summary>
    /// 处理创建队伍
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="sceneId"></param>
    /// <param name="reMsg"></param>
    public static void HandleCreateTeam(bool isReq, int sceneId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2021);
            msg.PutInt(sceneId);
            msg.Send();
            msg = null;
            Debuger.Log("发送创建队伍请求,关卡ID" + sceneId);
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到创建队伍,result = " + result);
            if (result != 0)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("创建队伍失败!")));

            Control.fightGUI.UpdateTaskBlockHeight();
        }
    }
    /// <summary>
    /// 处理向其它玩家发送/接受组队邀请
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="joinId">被邀请的对象的roleId</param>
    /// <param name="sceneId">要加入的关卡的id</param>
    /// <param name="reMsg"></param>
    public static void HandleTeamInvite(bool isReq, int joinId, int sceneId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2023);
            msg.PutInt(joinId);
            msg.PutInt(sceneId);
            msg.Send();
            msg = null;
            Debuger.Log("向玩家" + joinId + "发送组队邀请");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到其它玩家的组队邀请result=" + result);

            string tips = null;
            switch (result)
            {
                case 0:
                    int role = reMsg.GetInt();
                    string roleName = reMsg.GetString();
                    sceneId = reMsg.GetInt();
                    string target = reMsg.GetString();
                    // With teaming disabled, the invitation is answered at once through
                    // HandleReplyTeamInvite with reply byte 1, and no window opens.
                    if (!Config.IsEnableTeam)
                    {
                        HandleReplyTeamInvite(true, 1, role, sceneId, null);
                        return;
                    }
                    HandleInvite(role, roleName, target, sceneId, EInvitationType.Team);
                    break;
                case -1:
                    tips = S._("邀请失败");
                    break;
                case -5:
                    tips = S._("队伍已满,无法邀请!");
                    break;
                case -3:
                    tips = S._("邀请的玩家已加入其它队伍");
                    break;
                case -4:
                    tips = S._("邀请的玩家已在副本中");
                    break;
                case -2:
                    tips = S._("邀请的玩家不在线");
                    break;
                case -6:
                    tips = S._("邀请的玩家等级不够");
                    break;
                case -7:
                    tips = S._("邀请的玩家该关卡未开启");
                    break;
                case -8:
                    tips = S._("邀请的玩家进入次数不足");
                    break;
                case -9:
                    tips = S._("被邀请玩家阵营不同");
                    break;
                // Codes not listed here show no tip.
                default:
                    break;
            }

            if (tips != null)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips));
        }
    }

    /// <summary>
    /// 移除对应的界面
    /// </summary>
    /// <param name="role">可能是邀请者也可能是被邀请者</param>
    /// <param name="type"></param>
    public static void RemoveInviteGUI(int role,EInvitationType type)
    {
        List<InvitationGUI> overTime = new List<InvitationGUI>();
        foreach(InvitationGUI invite in invitation)
        {
            if(invite ==null)
            {
                overTime.Add(invite);
                continue;
            }
            if(invite.Remove(role,type))
            {
                invitation.Remove(invite);
                break;
            }
        }
        if(overTime.Count>0)
        {
            foreach(InvitationGUI gui in overTime)
            {
                invitation.Remove(gui);
            }
        }
        overTime.Clear();
        overTime = null;
    }

    /// <summary>
    /// 发送AI邀请
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="sceneId"></param>
    /// <param name="type"></param>
    /// <param name="reMsg"></param>
    public static void HandleTeamAIInvite(bool isReq, int joinId, int sceneId, byte type, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2028);
            msg.PutInt(joinId);
            msg.PutInt(sceneId);
            msg.PutByte(type);
            msg.Send();
            msg = null;
        }
        else
        {
            int result = reMsg.GetShort();
            string tips = null;
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    tips = S._("邀请失败");
                    break;
                case -3:
                    tips = S._("需求条件不满足");
                    break;
                case -4:
                    tips = S._("此关卡不支持邀请AI");
                    break;
                case -5:
                    tips = S._("角色已存在队伍中");
                    break;
                case -2:
                    tips = S._("服务器错误");
                    break;
                case -6:
                    tips = S._("队伍已满");
                    break;
                case -7:
                    tips = S._("邀请的对象等级不足");
                    break;
                case -8:
                    tips = S._("邀请的对象关卡未开启");
                    break;                    
                default:
                    break;
            }

            if (tips != null)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips));
        }
    }

    /// <summary>
    /// Offers the invitation to each existing window through Modify. The first window that accepts
    /// it absorbs it and no new window opens. Otherwise a new InvitationGUI is opened and tracked
    /// in invitation.
    /// </summary>
    public static void HandleInvite(int role, string roleName, string target, int sceneID, EInvitationType type,string profession="",int level =0)
    {
        foreach (InvitationGUI invite in invitation)
        {
            if (invite != null && invite.Modify(role, target, sceneID, type, profession, level))
                return;
        }
        InvitationGUI gui = new InvitationGUI(role, roleName, target, sceneID, type,profession,level);
        Control.guiManager.OpenGUI(gui);
        invitation.Add(gui);
    }
    /// <summary>
    /// 处理组队应答邀请
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reply"></param>
    /// <param name="invitationId">邀请人的roleId</param>
    /// <param name="sceneId"></param>
    /// <param name="reMsg"></param>
    public static void HandleReplyTeamInvite(bool isReq, byte reply, int invitationId, int sceneId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2024);
            msg.PutByte(reply);
            msg.PutInt(invitationId);
            msg.PutInt(sceneId);
            msg.Send();
            msg = null;
            Debuger.Log("回复玩家" + invitationId + "的组队邀请,结果为" + reply);
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到组队邀请的回复result=" + result);

            string tips = null;
            switch (result)
            {
                case 0:                    
                    // The reply body for result 0 must be read field by field to keep the reader
                    // aligned, even for fields this method does not use. A final byte of 1 shows
                    // that roleName refused the invitation.
                    reMsg.GetInt();
                    string roleName = reMsg.GetString();
                    reMsg.GetByte();
                    reMsg.GetByte();
                    int denny = reMsg.GetByte();
                    if (denny == 1)
                        tips = string.Format(S._("{0}拒绝了你的邀请!"), roleName);
                    break;
                case -1:
                    tips = S._("加入失败!");
                    break;
                case -2:
                    tips = S._("你要加入的队伍已解散!");
                    break;
                case -3:
                    tips = S._("你要加入的队伍已经进入副本!");
                    break;
                case -4:
                    tips = S._("你要加入的队伍没有发起邀请!");
                    break;
                case -5:
                    tips = S._("你已经在队伍中!");
                    break;
                case -6:
                    tips = S._("你要加入的队伍已满!");
                    break;
                case -7:
                    tips = S._("等级不足!");
                    break;                    
                case -8:
                    tips = S._("关卡未开启!");
                    break;
                case -9:
                    // Besides the tip, this code also triggers the player manager's HandleAddTiLi
                    // flow. HandleJoinTeam and HandleQucikJoinTeam do the same for -9.
                    tips = S._("体力不足，无法加入！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>");
                    Control.playerManager.HandleAddTiLi();                    
                    break;
                default:
                    break;
            }

            if (tips != null)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips));
        }
    }

    /// <summary>
    /// 发送申请加入队伍
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="teamId"></param>
    /// <param name="reMsg"></param>
    public static void HandleJoinTeam(bool isReq, int sceneId, int teamId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2025);
            msg.PutInt(sceneId);
            msg.PutInt(teamId);
            msg.Send();
            msg = null;
            Debuger.Log("向队伍" + sceneId + "--" + teamId + "发送申请入队请求");
        }
        else
        {
            Debuger.Log("收到申请入队的回复");
            int result = reMsg.GetShort();
            reMsg.GetInt();
            if (result != 0)
            {
                string s = null;
                switch (result)
                {
                    case -1:
                        s = S._("加入失败");
                        break;
                    case -2:
                        s = S._("你要加入的队伍已满");
                        break;
                    case -3:
                        s = S._("你要加入的队伍已经不存在");
                        break;
                    case -4:
                        s = S._("你已经在队伍中");
                        break;
                    case -5:
                        s = S._("你已经在副本中了");
                        break;
                    case -6:
                        s = S._("你要加入的队伍已经在副本中");
                        break;
                    case -7:
                        s = S._("等级不足");
                        break;
                    case -8:
                        s = S._("关卡未开启");
                        break;
                    case -9:
                        s = S._("体力不足，无法加入！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>");
                        Control.playerManager.HandleAddTiLi();
                        break;
                    case -10:
                        s = S._("进入次数不足");
                        break;
                    default:
                        break;
                }

                if (s != null)
                {
                    TipsInfoGUI gui = new TipsInfoGUI(2.0f, s, Color.red);
                    Control.guiManager.OpenGUI(gui);
                }
            }
        }
    }

    /// <summary>
    /// Request opcode 2027 carries the scene. The reply uses string.Empty rather than null to mean
    /// no tip, so unlisted codes stay silent.
    /// </summary>
    public static void HandleQucikJoinTeam(bool isReq, int sceneId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2027);
            msg.PutInt(sceneId);
            msg.Send();
            msg = null;
            Debuger.Log("场景" + sceneId + "发送快速加入队伍请求");
        }
        else
        {
            Debuger.Log("收到快速加入队伍请求回复");
            int result = reMsg.GetShort();
            if (result != 0)
            {
                string s = string.Empty;
                switch (result)
                {
                    case -1:
                        s = S._("快速加入失败");
                        break;
                    case -2:
                        s = S._("没有满足条件的队伍");
                        break;
                    case -7:
                        s = S._("等级不足");
                        break;
                    case -8:
                        s = S._("关卡未开启");
                        break;
                    case -9:
                        s = S._("体力不足，无法加入！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>");
                        Control.playerManager.HandleAddTiLi();
                        break;
                    default:
                        break;
                }
                if (s != string.Empty)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, s));
            }
        }
    }

    /// <summary>
    /// Request opcode 2022 carries the team id. Only -3 and -2 produce tips, and other failures are
    /// silent. This method does not modify the roster.
    /// </summary>
    public static void HandleExitTeam(bool isReq, int teamId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2022);
            msg.PutInt(teamId);
            msg.Send();
            msg = null;
            Debuger.Log("离队");
        }
        else
        {
            int result = reMsg.GetShort();
            if (result != 0)
            {
                if (result == -3)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("队伍已登录副本不能退出")));
                else if (result == -2)
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("角色不在队伍中")));
            }
        }
    }

    /// <summary>
    /// Request opcode 2026 puts the role id before the team id, the reverse of opcode 2030 in
    /// HandleShiftLeader.
    /// </summary>
    public static void HandleEnforceExitTeam(bool isReq, int roleId,int teamid, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2026);
            msg.PutInt(roleId);
            msg.PutInt(teamid);
            msg.Send();
            msg = null;
            Debuger.Log("强制玩家" + roleId + "离队");
        }
        else
        {
            int result = reMsg.GetShort();
            if (result != 0)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("强制玩家离队失败!!")));
        }
    }

    /// <summary>
    /// Request opcode 2030 carries the team id, then the role. Any non-zero result shows a single
    /// generic failure tip.
    /// </summary>
    public static void HandleShiftLeader(bool isReq,int teamid, int roleId, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2030);
            msg.PutInt(teamid);
            msg.PutInt(roleId);
            msg.Send();
            msg = null;
            Debuger.Log("转移队长" + roleId);
        }
        else
        {
            int result = reMsg.GetShort();
            if (result != 0)
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("转移队长失败!!")));
        }
    }
    /// <summary>
    /// 处理组队同步信息
    /// </summary>
    /// <param name="reMsg"></param>
    public static void HandleSyncTeam(Message reMsg)
    {
        int result = reMsg.GetShort();
        Debuger.Log("队伍同步组队" + result);
        int teamId = reMsg.GetInt();
        int role = reMsg.GetInt();
        string name = reMsg.GetString();
        int level = reMsg.GetByte();
        int pro = reMsg.GetInt();
        int fighting = reMsg.GetInt();
        int max_hp = reMsg.GetInt();
        int max_energy = reMsg.GetInt();
        byte flag = reMsg.GetByte();
        int line = reMsg.GetShort();
        switch (result)
        {
            case 0:
                // The join notice is posted whatever JoinGroup returns, including -1 for a
                // duplicate or a full team.
                JoinGroup(teamId, role, name, level, pro, fighting, max_hp, max_energy,line, flag);
                if (role == PlayerManager.player.id)
                    name = S._("你");
                ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}加入队伍"), name), null, (ChatMessageChannel)ChatMessageChannel.TeamChannel, false);
                break;
            case 1:
                // The notice uses the name ExitGroup found in the roster, which is empty for an
                // unknown role. For the local player it is replaced by the second-person text just
                // below.
                name = ExitGroup(teamId, role);
                if (role == PlayerManager.player.id)
                    name = S._("你");
                ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}离开队伍"), name), null, (ChatMessageChannel)ChatMessageChannel.TeamChannel, false);
                break;
            case 2:
                name = ExitGroup(teamId, role);
                if (role == PlayerManager.player.id)
                    name = S._("你");
                ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}被请出了队伍"), name), null, (ChatMessageChannel)ChatMessageChannel.TeamChannel, false);
                break;
            case 3:
                ShiftLeader(teamId, role, name);
                if (role == PlayerManager.player.id)
                    name = S._("你");
                ChatSystemManager.HandleLoaclMessage(string.Format(S._("{0}被任命为队长"), name), null, (ChatMessageChannel)ChatMessageChannel.TeamChannel, false);
                break;
            case 4:
                MemberOutLine(teamId, role);
                break;
            case 5:
                MemberLeave(teamId, role, line);
                break;
            case 6:
                MemberBack(teamId, role, line);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// On result 0 it reads the team name, scene and one further string, then hands the same
    /// message to InitGroup. That order matters because InitGroup continues reading where this
    /// method stops.
    /// </summary>
    public static void HandleInitTeamData(Message reMsg)
    {
        int result = reMsg.GetShort();
        Debuger.Log("收到初始化队伍信息,result = " + result);
        switch (result)
        {
            case 0:
                string strTeamName = reMsg.GetString();
                int sceneId = reMsg.GetInt();
                string bgm = reMsg.GetString();

                int fighting = FubenManager.GetCheckpointFighting(sceneId); 
                // When the checkpoint lookup gives no positive fighting value, the requirement
                // falls back to the one known to TeamFubenGUI.
                if (fighting <= 0)
                {
                    fighting = TeamFubenGUI.GetFighting(sceneId);
                }
                // Only a FubenTeam init drives the TeamGUI. The flag passed in is true when the
                // required fighting exceeds the player's iEuqipScore. If no TeamGUI is open, all
                // windows are closed before it is opened.
                if (InitGroup(reMsg, sceneId) == TeamManager.FUBEN_TEAM)
                {
                    TeamGUI teamGUI = (TeamGUI)Control.guiManager.FindGUI(EGUIWindow.TeamGUI);
                    if (teamGUI == null)
                    {
                        Control.guiManager.CloseAllGUI();
                        Control.guiManager.OpenGUI(TeamGUI.Instance().InitAttribute(strTeamName, sceneId, (fighting > PlayerManager.player.iEuqipScore)));
                    }
                    else
                        teamGUI.InitAttribute(strTeamName, sceneId, (fighting > PlayerManager.player.iEuqipScore));
                }

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 获取AI组队信息
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="msg"></param>
    public static void HandleGetAiTeamInfo(bool isReq, Message msg)
    {
        if(isReq)
        {
            if (!needToGetInviteData) return;

            msg = new Message(2029);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            if(result == (short)0)
            {
                iFreeInviteTime = msg.GetByte();
                int length = msg.GetShort();
                inviteNeed = new AiInviteNeed[length];
                for (int i = 0; i < length; i++)
                {
                    inviteNeed[i] = new AiInviteNeed();
                    inviteNeed[i].iTime = msg.GetShort();
                    inviteNeed[i].iType = msg.GetByte();
                    inviteNeed[i].iNeed = msg.GetInt();
                    // iType is clamped to the economic value list's index range. For example, 9
                    // becomes 2 when that list has 3 entries.
                    inviteNeed[i].iType = Mathf.Clamp(inviteNeed[i].iType, 0, EnumManager.strEnumEconomicValue.Count - 1);
                } 

                int hadLength = msg.GetShort();
                hadInviteFriendTime.Clear();
                for(int i = 0; i < hadLength; i++)
                {
                    int role = msg.GetInt();
                    int time = msg.GetShort();
                    // A role repeated in the message keeps only its last entry.
                    if (!hadInviteFriendTime.ContainsKey(role))
                        hadInviteFriendTime.Add(role, new AiInviteNeed(time));
                    else
                        hadInviteFriendTime[role] = new AiInviteNeed(time);
                    // A freeIndex of 0 or below makes the invite free. For example, with
                    // iFreeInviteTime 2, a time of 1 gives 0, so it is free. A time of 3 gives 2,
                    // which with tiers of iTime 1, 2 and 3 selects the iTime 2 tier.
                    int freeIndex = time - iFreeInviteTime + 1;
                    if(freeIndex <=0)
                    {
                        hadInviteFriendTime[role].iNeed = 0;
                        hadInviteFriendTime[role].iType = 0;
                    }
                    else
                    {                        
                        int oldIndex = 0;
                        for (int j = 0; j < inviteNeed.Length; j++)
			            {
                            // Picks the tier with the largest iTime not above freeIndex, the later
                            // one on ties. If every tier's iTime is above freeIndex, iNeed and
                            // iType keep their default of 0.
                            if (freeIndex >= inviteNeed[j].iTime && oldIndex <= inviteNeed[j].iTime)
                            {
                                hadInviteFriendTime[role].iNeed = inviteNeed[j].iNeed;
                                hadInviteFriendTime[role].iType = inviteNeed[j].iType;
                                oldIndex = inviteNeed[j].iTime;
                            }
			            }
                    }
                }
                needToGetInviteData = false;
            }
        }
    }
}

/// <summary>
/// Display data for one roster slot. CompareTo orders by lRoleId and treats any non-MemberData
/// object as equal.
/// </summary>
public class MemberData : IComparable
{
    public int lRoleId;
    public EUnitType iType;
    public string strName;
    public string strLevel;
    public int iLevel;
    public int iProfession;
    public string strFighting;
    public int iMaxHp;
    public int iCurrHp;
    public int iMaxEnergy;
    public int iCurrEnergy;
    public DomeUnitCore duc;
    public int iLine;
    /// <summary>
    /// Written only through Flag so that strFlag stays in step. strFlag remains null until Flag is
    /// first assigned, even though bFlag starts at MEMBER_ONLINE.
    /// </summary>
    private byte bFlag = 0;
    public string strFlag;

    public MemberData()
    {

    }

    public MemberData(int roleId)
    {
        lRoleId = roleId;
    }

    public byte Flag
    {
        get
        {
            return bFlag;
        }
        // Maps 0, 1, 2 and 3 to online, "AI", offline and away labels. Any other value changes
        // bFlag but leaves the previous strFlag in place.
        set
        {
            bFlag = value;
            switch (bFlag)
            {
                case TeamManager.MEMBER_ONLINE:
                    strFlag = S._("在线");
                    break;
                case 1:
                    strFlag = "AI";
                    break;
                case TeamManager.MEMBER_OUTLINE:
                    strFlag = S._("离线");
                    break;
                case TeamManager.MEMBER_LEAVE:
                    strFlag = S._("暂离");
                    break;
                default:
                    break;
            }
        }
    }
    public int CompareTo(object obj)
    {
        if (obj is MemberData)
        {
            MemberData other = (MemberData)obj;
            return this.lRoleId.CompareTo(other.lRoleId);
        }
        return 0;
    }
}

/// <summary>
/// One AI invitation cost tier, or a per-role entry in hadInviteFriendTime whose iTime holds the
/// server-sent time. CompareTo orders by iTime.
/// </summary>
public class AiInviteNeed:IComparable
{
    public int iTime;
    public int iType;
    public int iNeed; 

    public AiInviteNeed()
    {

    }
    public AiInviteNeed(int time)
    {
        iTime = time;
    }

    public int CompareTo(object obj)
    {
        if (obj is AiInviteNeed)
        {
            AiInviteNeed other = (AiInviteNeed)obj;
            return this.iTime.CompareTo(other.iTime);
        }
        return 0;
    }
}
