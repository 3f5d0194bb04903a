/*
 * Keeps the client's registry of spawned NPC states, keyed both by instance id and by refid, and
 * moves the player toward an NPC or a scene. TrackNPC derives a scene id from the NPC id. In the
 * current scene it either activates a nearby NPC or pathfinds to it; for another scene,
 * TrackSelector picks jump points, flight points, a choice dialog or an error tip. Talk lines are
 * loaded once from a data table and attached to NPCs when a talk message arrives. A static line_id
 * and a move-event handler carry waypoint state between the static helpers, and function-button
 * events open guild facilities after membership checks.
 */
using System;
using System.Collections.Generic;

using ComponentEngine;

using UnityEngine;

public class NPCManager
{
  /// <summary>
  /// Filled with fixed entries by InitBtnDic, keyed by the button's string id; Event-type entries
  /// carry the functionId values that HandleFunctionEvent switches on.
  /// </summary>
  public Dictionary<string, FunctionBtn> btnDic;
  public const int NPC_TALK_SHOW_TIME = 10;
  public const int NPC_PLAYER_INTERACT_RANGE = 100;
  public const int NPC_SHOW_RANGE = 400;
  /// <summary>
  /// TrackNPC compares this against a squared distance, so it acts as a radius of 3 units.
  /// </summary>
  public const int NPC_TURN_AROUND_RANGE = 9;
  public const int TASK_CHECK_DIST = 900;

  private static bool isHadNpcTalks = false;

  /// <summary>
  /// Set by TrackNearestJumpPoint and put back to -1 by OnStopWaypoint once the registered move
  /// handler fires.
  /// </summary>
  public static int line_id = -1;//waypoint line id
  public static float interactRange = NPC_PLAYER_INTERACT_RANGE;
  public static float npcShowRange = NPC_SHOW_RANGE;
  /// <summary>
  /// Stores the square of the range in both fields, so 10 gives 100, the same as the default
  /// NPC_PLAYER_INTERACT_RANGE; zero or negative input leaves both unchanged.
  /// </summary>
  public static void SetInteractRange(float targetRange)
  {
    if (targetRange <= 0)
      return;

    interactRange = targetRange * targetRange;
    npcShowRange = targetRange * targetRange;
  }

  /// <summary>
  /// Primary registry from instance id to state; allNSRefid maps refid to the same id, and AddNPC,
  /// DelNPC and DelAllNPC keep the two in step.
  /// </summary>
  public Dictionary<long, NPCState> allNS;
  public Dictionary<int, long> allNSRefid;

  private Dictionary<int, string> npcTalks;

  /// <summary>
  /// Set by SetTargetNPC only when the tracked NPC lives in another scene.
  /// </summary>
  public int targetNPCID = -1;
  //for track npc map
  public int taskid = -1;
  public int taskEventIndex = -1;
  public int taskTalkid = -1;
  //----------------

  public NPC targetNPC;
  public NPC currentNPC;

  public NPCManager()
  {
    btnDic = new Dictionary<string, FunctionBtn>();
    allNS = new Dictionary<long, NPCState>();
    allNSRefid = new Dictionary<int, long>();
    npcTalks = new Dictionary<int, string>();
    InitBtnDic();
  }

  private void InitBtnDic()
  {
    FunctionBtn btn801 = new FunctionBtn(); btn801.id = "1"; btn801.name = S._("商盟任务发放"); btn801.type = FunctionBtnType.UI; btn801.functionId = 802; this.btnDic.Add(btn801.id, btn801);
    FunctionBtn btn802 = new FunctionBtn(); btn802.id = "2"; btn802.name = S._("阵营1任务发放"); btn802.type = FunctionBtnType.UI; btn802.functionId = 803; this.btnDic.Add(btn802.id, btn802);
    FunctionBtn btn803 = new FunctionBtn(); btn803.id = "3"; btn803.name = S._("阵营2任务发放"); btn803.type = FunctionBtnType.UI; btn803.functionId = 804; this.btnDic.Add(btn803.id, btn803);
    FunctionBtn btn805 = new FunctionBtn(); btn805.id = "4"; btn805.name = S._("商店"); btn805.type = FunctionBtnType.UI; btn805.functionId = 601; this.btnDic.Add(btn805.id, btn805);
    FunctionBtn btn806 = new FunctionBtn(); btn806.id = "5"; btn806.name = S._("户籍官"); btn806.type = FunctionBtnType.UI; btn806.functionId = 601; this.btnDic.Add(btn806.id, btn806);
    FunctionBtn btn808 = new FunctionBtn(); btn808.id = "6"; btn808.name = S._("传送"); btn808.type = FunctionBtnType.UI; btn808.functionId = 1351; this.btnDic.Add(btn808.id, btn808);
    FunctionBtn btn901 = new FunctionBtn(); btn901.id = "7"; btn901.name = S._("公会宝库"); btn901.type = FunctionBtnType.Event; btn901.functionId = 1; this.btnDic.Add(btn901.id, btn901);
    FunctionBtn btn902 = new FunctionBtn(); btn902.id = "8"; btn902.name = S._("公会商店"); btn902.type = FunctionBtnType.Event; btn902.functionId = 2; this.btnDic.Add(btn902.id, btn902);
    FunctionBtn btn903 = new FunctionBtn(); btn903.id = "9"; btn903.name = S._("温泉池"); btn903.type = FunctionBtnType.Event; btn903.functionId = 3; this.btnDic.Add(btn903.id, btn903);
    FunctionBtn btn904 = new FunctionBtn(); btn904.id = "10"; btn904.name = S._("家园建设"); btn904.type = FunctionBtnType.Event; btn904.functionId = 4; this.btnDic.Add(btn904.id, btn904);
  }

  public void ResetTrackNPCFromTask()
  {
    taskid = -1;
    taskEventIndex = -1;
    taskTalkid = -1;
  }

  public void Reset()
  {
    targetNPC = null;
    DelAllNPC();
  }

  public void SetLocalPlayerAvatar(GameObject gameObject)
  {
    foreach (NPCState Ns in this.allNS.Values)
    {
      Ns.SetLocalPlayer(gameObject);
    }
  }

  public bool ExistNPC(int refid)
  {
    return allNSRefid.ContainsKey(refid);
  }

  /// <summary>
  /// A duplicate instance id is rejected and the incoming state's game object is destroyed, so the
  /// caller must not use that state after a false return.
  /// </summary>
  public bool AddNPC(int refid, long id, NPCState state)
  {
    if (allNS.ContainsKey(id))
    {
      UnityEngine.Object.Destroy(state.gameObject);
      return false;
    }

    allNS.Add(id, state);
    allNSRefid.Add(refid, id);
    return true;
  }

  /// <summary>
  /// Both allNS and the allNSRefid entry pointing at this id are cleaned here, so ExistNPC reports
  /// false for its refid afterwards.
  /// </summary>
  public void DelNPC(long id)
  {
    if (allNS.ContainsKey(id))
    {
      allNS.Remove(id);
    }
    // Removing inside the foreach is only valid because the loop breaks right away; continuing to
    // enumerate a modified Dictionary throws.
    foreach (KeyValuePair<int, long> pair in allNSRefid)
    {
      if (pair.Value == id)
      {
        allNSRefid.Remove(pair.Key);
        break;
      }
    }
  }

  public void DelAllNPC()
  {
    allNS.Clear();
    allNSRefid.Clear();
  }

  public String GetNPCName(long id)
  {
    if (allNS.ContainsKey(id))
      return allNS[id].name;
    else
      return null;
  }

  public NPCState GetNPC(long id)
  {
    if (allNS.ContainsKey(id))
      return allNS[id];
    else
      return null;
  }

  /// <summary>
  /// Only raises a flag on each NPC; null states or NPCs are skipped.
  /// </summary>
  public void UpdateTaskHeadStatus()
  {
    foreach (NPCState ns in allNS.Values)
    {
      if (ns != null && ns.npc != null)
      {
        ns.npc.needCheckHeadStatus = true;
      }
    }
  }

  public void AcceptNPCTalk(Message msg)
  {
    // The message is read in order: NPC id, then talk id. Swapping the reads would misparse it.
    int npcid = msg.GetInt();
    int npcTalkId = msg.GetInt();
    // Null when the talk table was not loaded or lacks this id; the null is still assigned to the
    // NPC below.
    String talk = GetNPCTalk(npcTalkId);

    if (allNS.ContainsKey(npcid))
    {
      NPCState ns = allNS[npcid];
      if (ns != null)
      {
        NPC npc = ns.npc;
        npc.boardcastTak = talk;
        ns.taskFlag.SetActive(false); //隐藏任务标记
        npc.isShowBoardcastTalk = true;
        // Records the real time at which the broadcast talk started showing.
        npc.showStartTime = Time.realtimeSinceStartup;
      }
    }
  }

  public String GetNPCTalk(int talkId)
  {
    if (npcTalks.ContainsKey(talkId))
    {
      return npcTalks[talkId];
    }
    else
    {
      return null;
    }
  }

  public void ResetTargetNPC()
  {
    if (targetNPC != null)
    {
      // Clears the NPC's pathfinding flag before dropping the reference, so the old target stops
      // its find-road check.
      targetNPC.checkFindroad = false;//reset: stop find road task
      targetNPC = null;
    }
  }

  // npc 使用的id 拆分解析：按位取出各段数值后累加得到场景ID
  public static int GetSceneIDFromNPC(int npcId)
  {
    // The result adds GetDecimal at position 3 to GetDecimal at positions 4 to 8, scaled by 10,
    // 100, 1000, 10000 and 100000. The locals' names do not change the arithmetic.
    int result = 0;
    int sceneId = Utils.GetDecimal(npcId, 3);
    int showTime = Utils.GetDecimal(npcId, 4) * NPC_TALK_SHOW_TIME;
    int interactRange = Utils.GetDecimal(npcId, 5) * NPC_PLAYER_INTERACT_RANGE;
    int npcType = Utils.GetDecimal(npcId, 6) * 1000;
    int spawnPosType = Utils.GetDecimal(npcId, 7) * 10000;
    int activityYPos = Utils.GetDecimal(npcId, 8) * 100000;

    result += sceneId;
    result += showTime;
    result += interactRange;
    result += npcType;
    result += spawnPosType;
    result += activityYPos;

    return result;
  }

  public void SetTargetNPC(int id)
  {
    targetNPCID = id;
  }

  public void SetCurrentNPC(NPC npc)
  {
    currentNPC = npc;
  }

  /// <summary>
  /// 通过任务传送NPC场景
  /// </summary>
  /// <param name="taskid"></param>
  /// <param name="eventIndex"></param>
  /// <param name="guide_value"></param>
  public void TrackNPCFromTask(int taskid, int eventIndex, string guide_value)
  {
    Task task;
    if (Control.taskManager.tasks.TryGetValue(taskid, out task))
    {
      // Runs only when the task is known to taskManager; SetTrackTaskValue records the task
      // context first and returns the NPC id to track, with the map shown.
      TrackNPC(SetTrackTaskValue(taskid, eventIndex, guide_value), true);
    }
  }

  public int SetTrackTaskValue(int taskid, int eventIndex, string guide_value)
  {
    this.taskid = taskid;
    this.taskEventIndex = eventIndex;
    // guide_value must be "npcId,talkId"; "12,5" returns 12 and sets taskTalkid to 5. A missing
    // comma or non-numeric part throws from Split indexing or int.Parse.
    int npcid = int.Parse(guide_value.Split(',')[0]);
    int talkid = int.Parse(guide_value.Split(',')[1]);
    this.taskTalkid = talkid;

    return npcid;
  }

  /// <summary>
  /// 寻路传送选择器
  /// </summary>
  /// <param name="sceneid">目标场景ID</param>
  public void TrackSelector(int sceneid, Vector3 vect, bool isTrackNpc = false, TransmitManager.FinishTrackWildWorld trackEvent = null, int line_id = -1)
  {
    List<TransmitPoint> jumpPointList = GetTargetSceneJumpPointList(sceneid); //跳板传送点
    List<TransmitTargetLinker> flyPointList = GetTargetSceneFlightPointLinkerList(sceneid); //飞行传送点

    // Both routes exist: the player chooses in a dialog. Jump only: walk to the nearest jump point
    // and fire trackEvent at once. Flight only: open the pilot GUI. Neither: show a red tip.
    if (jumpPointList.Count > 0 && flyPointList.Count > 0)
    {
      Control.guiManager.OpenGUI(new JumpQuestionGUI(S._("请选择前往目的地方式"), new ChooseTransmitQuestion(jumpPointList, flyPointList, vect, isTrackNpc, trackEvent, line_id)));
    }
    else if (jumpPointList.Count > 0 && flyPointList.Count == 0)
    {
      TrackNearestJumpPoint(jumpPointList, line_id);
      if (trackEvent != null)
        trackEvent();
    }
    else if (jumpPointList.Count == 0 && flyPointList.Count > 0)
    {
      Control.guiManager.OpenGUI(new PilotGUI(1, flyPointList, vect, isTrackNpc, line_id));
    }
    else
    {
      Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("不存在通往目标场景的通路"), Color.red));
    }
  }

  /// <summary>
  /// Linear minimum search seeded by the first element; an empty list leaves nearPoint null and
  /// nothing happens.
  /// </summary>
  public void TrackNearestJumpPoint(List<TransmitPoint> jumpPointList, int line_id2)
  {
    float maxDist = 0; //当前最近传送点的距离
    TransmitPoint nearPoint = null;
    for (int i = 0; i < jumpPointList.Count; i++)
    {
      float dist = Vector3.Distance(PlayerManager.playerPos.CurrPosition, jumpPointList[i].position);
      if (i == 0)
      {
        maxDist = dist;
        nearPoint = jumpPointList[i];
      }
      else
      {
        if (dist < maxDist) //目标点越近
        {
          maxDist = dist;
          nearPoint = jumpPointList[i];
        }
      }
    }

    if (nearPoint != null)
    {
      Control.guiManager.CloseAllGUI();
      // The static line_id is set here, so the check below tests the value just passed in.
      NPCManager.line_id = line_id2;

      TransmitManager.isNeedTrack = true;//第一次切换场景后直接传送玩家至该目的点(NPC除外)
      Control.playerManager.WaypontToGoal(nearPoint.position);
      if (line_id != -1)
        NPCManager.RegistWaypointStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);
    }
  }

  public static void ResetLineId()
  {
    line_id = -1;
  }

  public static void OnStopWaypoint()
  {
    NPCManager.ResetLineId();
    NPCManager.UnregistWaypointStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);
  }

  public static void RegistWaypointStopDelegate(DomeUnitCore unit)
  {
    if (unit && unit.Action)
    {
      unit.Action.OnPlayMove += NPCManager.OnStopWaypoint;
    }
  }

  public static void UnregistWaypointStopDelegate(DomeUnitCore unit)
  {
    if (unit && unit.Action)
    {
      unit.Action.OnPlayMove -= NPCManager.OnStopWaypoint;
    }
  }

  /// <summary>
  /// 通过id 获取目标所在场景跳板传送点
  /// </summary>
  /// <param name="sceneId"></param>
  /// <returns></returns>
  private List<TransmitPoint> GetTargetSceneJumpPointList(int sceneId)
  {
    // Lists jump points in the current scene with any target in sceneId; a point with several such
    // targets is added once per matching target.
    List<TransmitPoint> result = new List<TransmitPoint>();
    List<TransmitPoint> jumpPointList = TransmitManager.GetJumpTransmitPointInScene(SceneManager.sceneCore.iBaseId);
    if (jumpPointList != null)
    {
      foreach (TransmitPoint point in jumpPointList)
      {
        var targetPointList = TransmitManager.GetTransmitPointTargets(point.id);
        if (targetPointList != null)
        {
          foreach (TransmitTargetLinker target in targetPointList)
          {
            if (target.target_point.scene_id == sceneId)
            {
              result.Add(point);
            }
          }
        }
      }
    }
    return result;
  }

  /// <summary>
  /// 通过id 获取目标所在场景飞行传送点
  /// </summary>
  /// <param name="sceneId"></param>
  /// <returns></returns>
  private List<TransmitTargetLinker> GetTargetSceneFlightPointLinkerList(int sceneId)
  {
    // Unlike the jump version this returns the matching target linkers, not the source points,
    // because PilotGUI and ChooseTransmitQuestion take linkers.
    List<TransmitTargetLinker> result = new List<TransmitTargetLinker>();
    List<TransmitPoint> flyPointList = TransmitManager.GetFlightTransmitPointInScene(SceneManager.sceneCore.iBaseId);

    if (flyPointList != null)
    {
      foreach (TransmitPoint point in flyPointList)
      {
        var targets = TransmitManager.GetTransmitPointTargets(point.id);
        if (targets != null)
        {
          foreach (TransmitTargetLinker target in targets)
          {
            if (target.target_point.scene_id == sceneId)
            {
              result.Add(target);
            }
          }
        }
      }
    }
    return result;
  }

  public void TrackNPC(int id, bool is_show_map = true)
  {
    ResetTargetNPC();
    int sceneId = GetSceneIDFromNPC(id);
    // A target in another scene is only recorded, plus optionally routed through TrackSelector
    // with no specific position.
    if (SceneManager.sceneCore.iBaseId != sceneId)
    {
      SetTargetNPC(id);
      if (is_show_map)
        TrackSelector(sceneId, Vector3.zero, true, null, -1);
    }
    else
    {
      // The NPC id is used directly as the allNS key here, so an NPC not yet spawned produces the
      // "not loaded" tip.
      if (!allNS.ContainsKey(id))
      {

        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("目标尚未加载"), Color.red));
        return;
      }
      NPCState targetNpc = allNS[id];
      if (targetNpc != null)
      {
        // Squared distance within 9, for example 2 units away giving 4, activates the NPC
        // directly; anything farther starts pathfinding and marks it as targetNPC.
        if ((targetNpc.tf.position - PlayerManager.playerPos.CurrPosition).sqrMagnitude <= NPC_TURN_AROUND_RANGE)
        {
          targetNpc.npc.Active();
        }
        else
        {
          targetNPC = targetNpc.npc;
          targetNpc.npc.checkFindroad = true;//寻路task
          Control.playerManager.WaypontToGoal(targetNpc.transform.position);//寻路
        }
      }
      else
      {
        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("目标尚未加载"), Color.red));
        return;
      }
    }
  }

  public void LoadNPCTalksFromDat()
  {
    // The static flag is set before reading so repeated calls do nothing, and reset in the catch
    // so a failed read can be retried.
    if (isHadNpcTalks)
      return;

    isHadNpcTalks = true;

    FileIO io = Resource.ReadTable("ti_npc_xianhua.dat", true);
    if (io != null)
    {
      try
      {
        // Entry count is a short, then each entry is an int id followed by a string; ids already
        // present keep their first text.
        int count = io.GetShort();
        for (int i = 0; i < count; i++)
        {
          int id = io.GetInt(); //ID
          String talk = io.GetString(); //内容

          if (!npcTalks.ContainsKey(id))
            npcTalks.Add(id, talk);
        }
      }
      catch (Exception e)
      {
        Debuger.Log(e.ToString());
        // Entries read before the exception stay in npcTalks; a retry skips them as duplicates.
        isHadNpcTalks = false;
      }

      io.Close();
    }
  }

  public void ResetNpcHeadState()
  {
    foreach (NPCState ns in allNS.Values)
    {
      ns.SetHeadStatus(0);
    }
  }

  /// <summary>
  /// The eventId values match the functionId of the Event-type buttons in btnDic; unknown ids fall
  /// through the switch and do nothing.
  /// </summary>
  public void HandleFunctionEvent(int eventId, string param)
  {
    switch (eventId)
    {
      case 1: //*公会宝库
        {
          if (GuildManager.PlayerGuild == null)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(S._("您已经不是本公会的成员了!")));
            break;
          }

          // Cases 1 to 3 share one pattern: no guild gives a message; a missing benefit entry
          // silently stops; guild level is checked before join days.
          GuildBenefit gb = GuildManager.GuildBenefits.Find(item => item.type == GuildBenefitType.Treasury);
          if (gb == null)
            break;
          if (GuildManager.PlayerGuild.level < gb.guild_level_req)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format(S._("Player,公会还未升至<color=red>{0}级</color>,我们的宝库还未完成建设哦!"), gb.guild_level_req)));
          }
          else if (GuildManager.PlayerGuild.player_join_days < gb.join_days_req)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format(S._("Player,您加入公会不足<color=red>{0}天</color>,我还不能为您提供服务!"), gb.join_days_req)));
          }
          else
          {
            GuildManager.OpenGuildTreasuryGUI();
          }
        }
        break;
      case 2: //*公会商店
        {
          if (GuildManager.PlayerGuild == null)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(S._("您已不是本公会的成员了!")));
            break;
          }

          GuildBenefit gb = GuildManager.GuildBenefits.Find(item => item.type == GuildBenefitType.Store);
          if (gb == null)
            break;
          if (GuildManager.PlayerGuild.level < gb.guild_level_req)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format(S._("Player,公会还未升至<color=red>{0}级</color>,我的店铺还没开张哦!"), gb.guild_level_req)));
          }
          else if (GuildManager.PlayerGuild.player_join_days < gb.join_days_req)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format(S._("Player,您加入公会不足<color=red>{0}天</color>,我还不能为您提供服务!"), gb.join_days_req)));
          }
          else
          {
            GuildManager.OpenGuildStoreGUI();
          }
        }
        break;
      case 3: //*温泉
        {
          if (GuildManager.PlayerGuild == null)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(S._("您已不是本公会的成员了!")));
            break;
          }

          GuildBenefit gb = GuildManager.GuildBenefits.Find(item => item.type == GuildBenefitType.SPA);
          if (gb == null)
            break;
          if (GuildManager.PlayerGuild.level < gb.guild_level_req)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format(S._("Player,公会还未升至<color=red>{0}级</color>,温泉还没建设好哦!"), gb.guild_level_req)));
          }
          else if (GuildManager.PlayerGuild.player_join_days < gb.join_days_req)
          {
            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format(S._("Player,您加入公会不足<color=red>{0}天</color>,我还不能为您提供服务!"), gb.join_days_req)));
          }
          else
          {
            // Full stamina asks for confirmation through EnjoySpaAsk instead of entering the spa
            // directly.
            if (PlayerManager.player.iTiLi >= PlayerManager.player.iMaxTiLi)
            {
              Control.guiManager.OpenGUI(new QuestionGUI(S._("您现在体力值爆满,泡完温泉不再涨体力哦,确定要继续吗?"), new EnjoySpaAsk()));
            }
            else
            {
              GuildManager.EnjoyGuildSPA(true, 1, null);
            }
          }
        }
        break;
      case 4://*公会建设
        {
          // Facility building opens with no guild or benefit checks.
          GuildManager.OpenGuildFacilityGUI();
        }
        break;
    }
  }
}

/// <summary>
/// Describes one NPC function button: a string id, a display name, a type that routes it to UI or
/// event handling, and a functionId; Clone is a shallow MemberwiseClone, so the copy shares the
/// same strings.
/// </summary>
public class FunctionBtn : ICloneable
{
  public String id;
  public String name;
  public String param;
  public FunctionBtnType type;
  public int functionId;

  public FunctionBtn()
  {

  }
  public object Clone()
  {
    return this.MemberwiseClone();
  }
}
