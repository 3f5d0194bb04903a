/*
 * Drives two flows against the server: gathering a map unit and digging up a tracked treasure.
 * Each network method has two modes: with isReq true it builds and sends the request, and with
 * isReq false it parses the server's reply. A reply is checked by a leading status short; on a
 * listed failure code the method shows a tip and returns. A successful gather reply stores the
 * unit, duration and start time, starts the progress bar and hooks stop handlers onto the local
 * player's move, action and hit events, which HandleCollectDone or StopCollect later unhook. A
 * treasure reply either digs at once when the player is near, or sends the player travelling and
 * starts the dig on arrival.
 */
using UnityEngine;
using ComponentEngine;
using static EnumManager;

/// <summary>
/// 区域采集管理器
/// </summary>

public static class CollectionManager
{
    /// <summary>
    /// Unit currently being gathered; -1 means no gather is running. StartCollect sets it, and
    /// StopCollect and HandleCollectDone reset it to -1.
    /// </summary>
    private static int collecting_unit_id = -1;
    public static int CollectingUnitID { get { return collecting_unit_id; } }

    /// <summary>
    /// Duration read from the start reply and passed unchanged to the progress bar.
    /// </summary>
    private static int collect_time = 0;
    public static int CollectTime { get { return collect_time; } }

    /// <summary>
    /// Value of Time.time taken when the start reply arrives, so callers can work out elapsed
    /// gather time against CollectTime.
    /// </summary>
    private static float collect_start_time = 0;
    public static float CollectStartTime { get { return collect_start_time; } }

    //开始采集
    public static void StartCollect(bool isReq, int unit_id, Message msg)
    {
        // Request mode ignores the msg argument and builds a new message carrying only unit_id.
        if (isReq)
        {
            msg = new Message((short)NetworkCommand.GATHER_START);
            msg.PutInt(unit_id);
            msg.Send();
			MessageHandler.EnableSendingStatus(12208);
        }
        else
        {
            // The switch has no default, so a status that is neither OK nor a listed failure falls
            // through and is parsed as a success payload.
            short status = msg.GetShort();
            switch (status)
            {
                case (short)NetworkStatusCode.OK: //采集成功
                    break;
                case (short)NetworkStatusCode.FAIL_1:  //采集失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集失败(错误码:-1)"), Color.red, false));
                    return;
                case (short)NetworkStatusCode.FAIL_2:  //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集失败,服务器错误(错误码:-2)"), Color.red, false));
                    return;
                case (short)NetworkStatusCode.FAIL_3:  //物品正在被使用
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集失败,物品正在被使用"), Color.red, false));
                    return;
                case (short)NetworkStatusCode.FAIL_4:  //体力不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集失败,您的体力不足"), Color.red, false));
                    return;
                case (short)NetworkStatusCode.FAIL_5:  //已被采集完
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集失败,已被采集完"), Color.red, false));
                    return;
                case (short)NetworkStatusCode.FAIL_6:  //任务物品
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("任务物品，无法采集！"), Color.red, false));
                    return;
            }

            // The payload's unit id replaces the parameter, so the reply alone decides which unit
            // is recorded.
            unit_id = msg.GetInt();
            int prop_type = msg.GetInt();
            collect_time = msg.GetInt();
            // Time.time counts seconds since startup, so CollectStartTime plus CollectTime gives
            // the expected finish time.
            collect_start_time = Time.time;
            collecting_unit_id = unit_id;

            // From here on, any move, action or shift-triggered hit of the local player calls
            // OnStopCollect and cancels the gather.
            CollectionManager.RegistCollectStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);

            Control.fightGUI.StartCollectBar(collect_time, S._("拼命采集中..."), null);
        }
    }

    //停止采集
    public static void StopCollect(bool isReq, int unit_id, Message msg)
    {
        // The client clears its gather state right after sending, without waiting for the reply,
        // so StopCollect's reply mode only reads the status.
        if (isReq)
        {
            msg = new Message((short)NetworkCommand.GATHER_STOP);
            msg.PutInt(unit_id);
            msg.Send();
            collecting_unit_id = -1;

            CollectionManager.UnregistCollectStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);

            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集中断..."), false));

            Control.fightGUI.StopCollectBar();
        }
        else
        {
            // Reply mode takes no action for any status; the local state was already cleared when
            // the request was sent.
            short status = msg.GetShort();
            switch (status)
            {
                case (short)NetworkStatusCode.OK: //终止成功
                    break;
                case (short)NetworkStatusCode.FAIL_1:  //失败
                    return;
                case (short)NetworkStatusCode.FAIL_2:  //服务器错误
                    return;
            }
        }
    }

    /** 采集物返回*/
    public static void HandleCollectDone(Message msg)
    {
        // The bar is closed before the status is read, so it is gone even when the completion
        // failed.
        Control.fightGUI.StopCollectBar();

        short status = msg.GetShort();
        switch (status)
        {
            case (short)NetworkStatusCode.OK: //采集成功
                break;
            case (short)NetworkStatusCode.FAIL_1:  //采集失败
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集完成失败(错误码:-1)"), Color.red,false));
                return;
            case (short)NetworkStatusCode.FAIL_2:  //服务器错误
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("采集完成失败,服务器错误(错误码:-2)"), Color.red,false));
                return;
        }
        // On a failure status the method returns before this point, so the stop handlers from
        // StartCollect stay attached until StopCollect unhooks them.
        collecting_unit_id = msg.GetInt();
        int cost = msg.GetInt();
        // The cost is passed negated, which reduces the TiLi value; for example, a cost of 5
        // passes -5.
        PlayerManager.player.AddOrReduceEconomicValue(EnumEconomicValue.TiLi, -cost,
                                                      1,"采集消耗");
        
        // The id read from the reply is overwritten right away, because the gather is finished.
        collecting_unit_id = -1;
        CollectionManager.UnregistCollectStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);
    }

    //主动终止采集
    public static void OnStopCollect() { StopCollect(true, collecting_unit_id, null); }
    /// <summary>
    /// The three OnStopCollect overloads exist so one method group can be added to events with
    /// different delegate signatures; each forwards to a stop request for the stored unit.
    /// </summary>
    public static void OnStopCollect(ActionHelper action_helper, DomeUnitCore curr_target)
    {
        StopCollect(true, collecting_unit_id, null);
    }
    public static void OnStopCollect(HitHelper hit_helper)
    {
        // A hit cancels the gather only when its triger_shift flag is set.
        if (hit_helper.triger_shift)
        {
            StopCollect(true, collecting_unit_id, null);
        }
    }
    /// <summary>
    /// The add and remove calls must be paired. Adding twice without a remove would make one event
    /// call the handler twice.
    /// </summary>
    public static void RegistCollectStopDelegate(DomeUnitCore unit)
    {
        // Registration is skipped if the unit or its Action component fails the implicit bool
        // check.
        if (unit && unit.Action)
        {
            unit.Action.OnPlayMove += CollectionManager.OnStopCollect;
            unit.Action.OnPlayAction += CollectionManager.OnStopCollect;
            unit.Action.OnPlayHit += CollectionManager.OnStopCollect;
        }
    }
    public static void UnregistCollectStopDelegate(DomeUnitCore unit)
    {
        if (unit && unit.Action)
        {
            unit.Action.OnPlayMove -= CollectionManager.OnStopCollect;
            unit.Action.OnPlayAction -= CollectionManager.OnStopCollect;
            unit.Action.OnPlayHit -= CollectionManager.OnStopCollect;
        }
    }
    /// <summary>
    /// Holds the server's answer for the tracked treasure: the prop id, the level and the world
    /// position.
    /// </summary>
    public class TreasureInfo
    {
        public Vector3 position;
        public int prop_id = -1;
        public int level_id = -1;
        /// <summary>
        /// Allows `if (info)` as a null check; it returns true for any non-null instance.
        /// </summary>
        public static implicit operator bool(TreasureInfo exist) { return exist == null ? false : true;} 
    }
    
    public static TreasureInfo CurrentTreasureInfo { get {return current_treasure_info;}}
    /// <summary>
    /// Non-null only while a treasure hunt is in progress. The dig request and every stop path set
    /// it back to null.
    /// </summary>
    private static TreasureInfo current_treasure_info = null;

    //tracking treasure
    public static void GetTreasurePosition(bool isReq, int prop_id, Message msg)
    {
        if (isReq)
        {
            msg = new Message((short)NetworkCommand.CATCH_GET_POS);
            msg.PutInt(prop_id);
            msg.Send();
			MessageHandler.EnableSendingStatus(12212);
        }
        else
        {
            short status = msg.GetShort();
            switch (status)
            {
                case (short)NetworkStatusCode.OK: //获取成功
                    break;
                case (short)NetworkStatusCode.FAIL_1:  //获取失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取宝藏信息失败(错误码:-1)"), Color.red,false));
                    return;
                case (short)NetworkStatusCode.FAIL_2:  //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("获取宝藏信息失败,服务器错误(错误码:-2)"), Color.red, false));
                    return;
            }

            // Fields are read in wire order: prop id, level id, then x, y and z floats.
            current_treasure_info = new TreasureInfo();
            current_treasure_info.prop_id = prop_id = msg.GetInt();
            current_treasure_info.level_id = msg.GetInt();
            current_treasure_info.position = new Vector3();
            current_treasure_info.position.x = msg.GetFloat();
            current_treasure_info.position.y = msg.GetFloat();
            current_treasure_info.position.z = msg.GetFloat();
            
            // Without a local player transform, the info is stored but neither travel nor digging
            // starts.
            if (DomeSceneCore.Instance.LocalPlayerTrans)
            {
                // The squared distance is compared with 9, so the limit is 3 units. For example,
                // an offset of (2,2,0) gives 8 and the dig starts here, while (3,1,0) gives 10 and
                // the player travels.
                if (current_treasure_info.level_id != DomeSceneCore.Instance.iBaseId ||
                    (current_treasure_info.position - DomeSceneCore.Instance.LocalPlayerTrans.position).sqrMagnitude > 
                    9f)
                {//距离远，需要移动
                    Control.guiManager.CloseAllGUI();
                    //显示跟踪任务界面
                    TrackBaoZangGUI.Instance.SetTrackData(current_treasure_info.prop_id,0);
                    
                    // OnTrackDone is passed as the callback. It hooks up the arrival handler and
                    // the cancel handlers once travel begins.
                    TransmitManager.TrackWildWorld(
                        current_treasure_info.level_id, current_treasure_info.position, OnTrackDone, -1);
                }
                else
                {//距离近，直接挖宝
                    Control.guiManager.CloseAllGUI();
                    // When the bar completes, OnDigBarDone sends the take request.
                    Control.fightGUI.StartCollectBar(5, S._("拼命挖宝中..."), OnDigBarDone);
                    CollectionManager.RegistDigTreasureStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);
                }
            }
        }
    }
    
    private static void OnTrackDone()
    {
        // After travel starts, arrival is handled by OnMoveToTreasure. Moving, acting or being hit
        // on the way cancels the hunt. A handler left from a hunt cancelled on the way is removed
        // first, so it is never subscribed twice.
        PositionComponent.OnLoaclPlayerFinishMoveToGoal -= CollectionManager.OnMoveToTreasure;
        PositionComponent.OnLoaclPlayerFinishMoveToGoal += CollectionManager.OnMoveToTreasure;

        DomeSceneCore.Instance.LocalPlayerUnit.Action.OnPlayMove += CollectionManager.OnStopDigTreasure;
        DomeSceneCore.Instance.LocalPlayerUnit.Action.OnPlayAction += CollectionManager.OnStopDigTreasure;
        DomeSceneCore.Instance.LocalPlayerUnit.Action.OnPlayHit += CollectionManager.OnStopDigTreasure;
    }
    /// <summary>
    /// If the hunt was cancelled while the bar ran, the info is null and no request is sent.
    /// </summary>
    private static void OnDigBarDone()
    {
        if (current_treasure_info == null) return;
        DigTreasure(true, current_treasure_info.prop_id, null);
    }
    public static void OnMoveToTreasure()
    {
        // With no hunt active, the handler unhooks itself so later arrivals are ignored.
        if (current_treasure_info == null) { PositionComponent.OnLoaclPlayerFinishMoveToGoal -= CollectionManager.OnMoveToTreasure; return; }
        // An arrival on a different level returns and leaves this handler subscribed, so it waits
        // for a later arrival on the treasure's level.
        if (DomeSceneCore.Instance.iBaseId != current_treasure_info.level_id) return;

        // The cancel handlers added for the journey are removed first, so arriving does not count
        // as an interruption.
        DomeSceneCore.Instance.LocalPlayerUnit.Action.OnPlayMove -= OnStopDigTreasure;
        DomeSceneCore.Instance.LocalPlayerUnit.Action.OnPlayAction -= OnStopDigTreasure;
        DomeSceneCore.Instance.LocalPlayerUnit.Action.OnPlayHit -= OnStopDigTreasure;
        
        // The level part of this test cannot be true here because of the check above, so only the
        // 3-unit distance test decides between interruption and digging.
        if (current_treasure_info.level_id != DomeSceneCore.Instance.iBaseId ||
            (current_treasure_info.position - DomeSceneCore.Instance.LocalPlayerTrans.position).sqrMagnitude > 
            9f)
        {//中断
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("寻宝中断..."), false));
            current_treasure_info = null;
        }
        else
        {
            Control.fightGUI.StartCollectBar(5, S._("拼命挖宝中..."), CollectionManager.OnDigBarDone);    
            CollectionManager.RegistDigTreasureStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);
        }
        
        // Both branches close the GUIs and unhook the arrival handler, so each journey leads to
        // one dig attempt at most.
        Control.guiManager.CloseAllGUI();
        PositionComponent.OnLoaclPlayerFinishMoveToGoal -= CollectionManager.OnMoveToTreasure;  
    }

    public static void DigTreasure(bool isReq, int prop_id, Message msg)
    {
        if (isReq)
        {
            msg = new Message((short)NetworkCommand.CATCH_TAKE);
            msg.PutInt(prop_id);
            msg.Send();

            // The info is cleared as soon as the request is sent. A stop handler that fires before
            // the reply therefore skips the interruption tip.
            current_treasure_info = null;
        }
        else
        {
            // The cancel handlers are removed before the status is read, so they are gone whether
            // the dig succeeded or failed.
            CollectionManager.UnregistDigTreasureStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);
            short status = msg.GetShort();
            switch (status)
            {
                case (short)NetworkStatusCode.OK: 
                    break;
                case (short)NetworkStatusCode.FAIL_1:  //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("挖宝失败(错误码:-1)"), Color.red,false));
                    return;
                case (short)NetworkStatusCode.FAIL_2:  //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("挖宝失败,服务器错误(错误码:-2)"), Color.red, false));
                    return;
                case (short)NetworkStatusCode.FAIL_3:  //物品不存在
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("挖宝失败,物品不存在"), Color.red, false));
                    return;
            }

            prop_id = msg.GetInt();
            
            // On success the prop id from the reply goes back to the tracking GUI, this time with
            // 1 where the hunt start passed 0.
            TrackBaoZangGUI.Instance.SetTrackData(prop_id, 1);
        }
    }
    /// <summary>
    /// All three OnStopDigTreasure overloads cancel in the same way: show a tip if a hunt was
    /// active, stop tracking and the bar, unhook themselves, and clear the info. The overloads
    /// exist to match the three event signatures.
    /// </summary>
    public static void OnStopDigTreasure()
    {
        if (current_treasure_info)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("挖宝中断..."), false));
        }
        TrackBaoZangGUI.Instance.StopTrack();
        
        Control.fightGUI.StopCollectBar();
        CollectionManager.UnregistDigTreasureStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);

        current_treasure_info = null;
    }
    public static void OnStopDigTreasure(ActionHelper action_helper, DomeUnitCore curr_target)
    {
        if (current_treasure_info)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("挖宝中断..."), false));
        }
        TrackBaoZangGUI.Instance.StopTrack();
        
        Control.fightGUI.StopCollectBar();
        CollectionManager.UnregistDigTreasureStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);

        current_treasure_info = null;
    }
    public static void OnStopDigTreasure(HitHelper hit_helper)
    {
        // As with gathering, a hit cancels only when triger_shift is set.
        if (!hit_helper.triger_shift) return;

        if (current_treasure_info)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("挖宝中断..."), false));
        }
        TrackBaoZangGUI.Instance.StopTrack();
                
        Control.fightGUI.StopCollectBar();
        CollectionManager.UnregistDigTreasureStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);

        current_treasure_info = null;
    }
    /// <summary>
    /// Used both when digging starts in place and when it starts on arrival. Calling it again
    /// without Unregist would cause a cancel to run twice.
    /// </summary>
    public static void RegistDigTreasureStopDelegate(DomeUnitCore unit)
    {
        if (unit && unit.Action)
        {
            unit.Action.OnPlayMove += CollectionManager.OnStopDigTreasure;
            unit.Action.OnPlayAction += CollectionManager.OnStopDigTreasure;
            unit.Action.OnPlayHit += CollectionManager.OnStopDigTreasure;
        }
    }
    /// <summary>
    /// Called from every cancel path and from the dig reply. Removing a handler that is not
    /// attached has no effect in C#, so repeat calls do no harm.
    /// </summary>
    public static void UnregistDigTreasureStopDelegate(DomeUnitCore unit)
    {
        if (unit && unit.Action)
        {
            unit.Action.OnPlayMove -= CollectionManager.OnStopDigTreasure;
            unit.Action.OnPlayAction -= CollectionManager.OnStopDigTreasure;
            unit.Action.OnPlayHit -= CollectionManager.OnStopDigTreasure;
        }
    }
}
