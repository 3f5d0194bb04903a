/*
 * Keeps per-scene registries of actor GameObjects, their scripts, drop objects and military
 * states, and drives the work done on scene entry, role switch and logout. Awake subscribes
 * HandleFinishFirstBorn to the scene-load event, and Start creates the dictionaries and the two
 * queues. FixedUpdate drains the queues filled by SetCreateRoleSyncState and SetDropDestroy, at
 * most one item of each per physics step, and skips them entirely while a scene is loading.
 * HandleFinishFirstBorn sends the enter-scene message and then starts the many subsystem requests;
 * FreeData and QuitAccountFreeData reset those subsystems again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ComponentEngine;
/// <summary>
///场景中的角色管理器
/// </summary>
public class ActorManager : MonoBehaviour
{
    public const int ACTOR_ENEMY = 1;
    /// <summary>
    /// 盟友
    /// </summary>
    public const int ACTOR_FRIEND = 2;

    public const int ACTOR_PET_BORN = 12;

    public const int STATE_LEVELUP = 102;
    /// <summary>
    /// Static and keyed by drop id; entries are removed here only through destroyDropQueue in
    /// FixedUpdate, which calls DestroySelf on each before removing it.
    /// </summary>
    public static Dictionary<long, DropState> allDropActor;
    /// <summary>
    /// Static map read by FindMilitaryScript; Start replaces it with a new empty dictionary each
    /// time it runs.
    /// </summary>
    public static Dictionary<long, MilitaryState> allMilitaryActor;

    public const int EVENT_SEVENSTAR_WALL = 14;

    public const int EVENT_SEVENSTAR_PORTAL = 11;
    //状态中的触发事件
    public const int EVENT_STATE_CLOSE = 0;
    public const int EVENT_STATE_OPEN = 1;
    //所有的玩家
	public Dictionary<long, GameObject> allActor;
    /// <summary>
    /// Scripts keyed by the same actor ids as allActor; DeleteAllActor clears both maps together.
    /// </summary>
    public Dictionary<long, IMonoBehaviour> allActorScript;
    /// <summary>
    /// Created hidden by CreateMoveTarget and stays null if the prefab cannot be found.
    /// </summary>
    public GameObject moveTarget;//设置主角移动终点的目标投影


    /// <summary>
    /// Holds CreateRoleSyncState entries; the head entry stays queued until its character download
    /// finishes, so roles are built one at a time in arrival order.
    /// </summary>
    public Queue createRoleQueue;

    /// <summary>
    /// Holds boxed long drop ids; FixedUpdate handles one id per step.
    /// </summary>
    public Queue destroyDropQueue;
    public  void SetControl(Control control)
    {
        
    }
    /// <summary>
    /// Subscribing here lets HandleFinishFirstBorn run on each scene-load completion for as long as
    /// this object lives, and the object survives scene changes.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);//让此游戏物体在载入新场景是不会被销毁

        SceneInfo.OnSceneLoadDone += HandleFinishFirstBorn;
    }

    /// <summary>
    /// start method
    /// </summary>
    void Start()
    {
        // Callers must wait until Start has run: before that the queues and maps are null, so
        // enqueueing or looking up would throw.
        allDropActor = new Dictionary<long, DropState>();
        allActor = new Dictionary<long, GameObject>();
        allActorScript = new Dictionary<long, IMonoBehaviour>();
        createRoleQueue = new Queue();
        allMilitaryActor = new Dictionary<long, MilitaryState>();
        destroyDropQueue = new Queue();
    }


    void FixedUpdate()
    {
        // Queue work waits while no scene manager exists or a scene is loading, so roles and drops
        // are processed only in a loaded scene.
        if (Control.sceneManager == null || Control.sceneManager.isLoadingScene())
        {
            return;
        }

        // Peek rather than Dequeue: CreateBeSelectRole is called on every step with the same head
        // entry, first starting its download and later dequeuing it once the download is done.
        if (createRoleQueue.Count > 0)
        {
            CreateRoleSyncState _syncState = (CreateRoleSyncState)createRoleQueue.Peek();
            CreateBeSelectRole(_syncState);
        }

        if(destroyDropQueue.Count>0)
        {
            // The id is taken off the queue even when it is no longer in allDropActor, so an
            // unknown id is simply discarded.
            long _removeId = (long)destroyDropQueue.Dequeue();
            if(allDropActor.ContainsKey(_removeId))
            {
                allDropActor[_removeId].DestroySelf();
                allDropActor.Remove(_removeId);
            }
        }

    }

    /// <summary>
    /// Sends the same enter-scene message as HandleFinishFirstBorn and switches to the game loop,
    /// but none of the subsystem initialisation that follows there.
    /// </summary>
    public void HandleFinishChangeLine()
    {
        Message msg = new Message(2012);
        msg.PutInt((int)PlayerManager.player.id);
        msg.PutLong(SceneManager.sceneCore.uRefid);
        Debuger.Log("进入场景角色ID=============:" + PlayerManager.player.id);
        msg.Send();
        msg = null;

        Control.gameStatus = Control.STATUS_GAMELOOP;
        Control.sceneManager.FadeInOut(true);
        Control.sceneManager.OnLoadSceneOver();
    }

    
	/// <summary>
	/// Runs as the scene-load handler and returns early until the first actor asset is loaded and,
	/// when a SceneInfo exists, until it reports done, so it may be called several times before it
	/// proceeds.
	/// </summary>
	public void HandleFinishFirstBorn ()
    {
		
        if(!Control.assetManager.isFirstActorLoaded){
			return;
		}
		// With no SceneInfo in the scene the lookup yields null, the check is skipped and the
		// handler continues.
		SceneInfo sceneInfo = UnityEngine.Object.FindObjectOfType(typeof(SceneInfo)) as SceneInfo;
		if(sceneInfo && !sceneInfo.isDone){
			return;
		}

        Control.sceneManager.FadeInOut(true); //角色准备好之后移动镜头到角色

        // Message 2012 carries the player id as an int followed by the scene uRefid as a long; the
        // order of the Put calls is the order on the wire.
        Message msg = new Message(2012);
        msg.PutInt((int)PlayerManager.player.id);
        msg.PutLong(SceneManager.sceneCore.uRefid);
        Debuger.Log("进入场景角色ID=============:" + PlayerManager.player.id);
        msg.Send();
        msg = null;

        Control.gameStatus = Control.STATUS_GAMELOOP;
        Control.sceneManager.FadeInOut(true);
        Control.sceneManager.OnLoadSceneOver();

        Control.noviceGuideManager.CheckTheNexGuidProps();
        TransmitManager.InitSceneJumpPoint();
        //任务追踪系统
        FieldManager.InitSceneRegion();
        FieldManager.InitSceneFixedSafeZone();
        Control.fightGUI.UpdateButtons(); //刷新功能按钮

		//请求VIP系统是否开放
		Control.vipManager.CheckVIPSystemEnable();
		
		//背包
		if (PackageManager.PackageProps == null) {
			// Requested only while PackageProps is still null, so later scene entries reuse the
			// data already loaded.
			Control.packageManager.InitPackageData(true, 1, null);
		}
		//玩家VIP便签权限数据
		if (VIPManager.isNeedUpdateVipPermission) {
			Control.vipManager.InitVipPermission(true, null);
		}
		//玩家VIP便签奖励数据
		if (VIPManager.isNeedUpdateVipReward) {
			Control.vipManager.InitVipRewardData(true, null);
		}

        //玩家阵营和阵营信息
        if (Control.hordeManager.hordes == null && PlayerManager.player.bCamp != 0)
        {
            // Camp data is fetched only when none is cached and the player has a camp; a bCamp of
            // 0 skips the request.
            Control.hordeManager.HandleInitHorde(true, null);
        }

//法宝系统
		if (Control.fightGUI.CheckPlayerOpenModule (BtnFunc.fabao)) {
			// Magic weapon data and its skills are both requested only when the module is open for
			// the player.
			MagicWeaponManager.Init (true, null);
			MagicWeaponManager.InitMagicWeaponSkills (true, null);
		}

		//个人信息
		HonorManager.Init (true, null);
		//好友系统
		SocialManager.Init (true, null);
		SocialManager.GetCount (true, null);
		//聊天
		ChatSystemManager.Init (true, null);
		
		//工会公告
		GuildManager.GetGuildBaseData (true, null);

		//工会信息
		if (Control.fightGUI.CheckPlayerOpenModule (BtnFunc.gonghui)) {
			// Guild info is requested only when the guild module is open and no guild is cached
			// yet.
			if(GuildManager.PlayerGuild== null)
			{
				GuildManager.InitGuildInfo(true, null);
			}	
		}
		
		NoviceGuideManager.InitGuidPropsData ();

		//请求体力
		if(!PlayerManager.isHaveRequestTiLi)
		{
			Control.playerManager.HandleRefreshTili(true, null);
		}

        Control.athleticsTeamManager.OpenAthleicsGUI();

		//自动寻路
		if(TransmitManager.isNeedTrack && SceneManager.sceneCore.iBaseId == TransmitManager.trackSceneId){
			// Auto pathing resumes only in the scene it was aimed at, and the flag is cleared
			// after starting so it fires a single time.
			Control.playerManager.WaypontToGoal(TransmitManager.destPosition);
			TransmitManager.isNeedTrack = false;
		}
        Control.fps.IsShowFPS = true;

        //显示地图自动追踪
        Control.fightGUI.ResetTaskAndTeamIndicator();
		
		// The in-scene branch runs the general checks; the else branch updates dungeon task
		// tracking and then acts on the scene type.
		if (PlayerManager.isInScene) {
			if (Control.updateManager.sections != null) {
				UpdateSectionResourceManager.status = UpdateSectionResourceManager.STATUS_CHECK_SECTION;
			}
			RankManager.InitRankActivity(true,null);
			Control.noviceGuideManager.BackToSceneChecking();
            Control.dailyLoginManager.ChcekVersionLog();
            Control.fightGUI.isNeedShowReliveBtn = false;

            //开启新手引导
            Control.noviceGuideManager.CheckTheNextGuidSystem();
		} else {
			Control.taskManager.UpdateFubenTaskTrackList (SceneManager.sceneCore.iBaseId);
			
			switch (DomeSceneCore.Instance.eSceneType) {
			case ESceneType.ETrial:
				// The stored trial tip is shown once: it is cleared right after being handed to
				// the prompt.
				if (TrialsManager.tips !=string.Empty) {
					TowerFightingPromptGUI.Instance.InitTips(TrialsManager.tips,true,null);
					TrialsManager.tips = string.Empty;
				}
				break;
			case ESceneType.EGuildBoss:
				GuildManager.GetGuildHomeBossData (true, null);
				break;
			case ESceneType.EGuildRobber:
				GuildManager.GetGuildHomeRobberData (true, null);
				break;
            case ESceneType.EGuildHome:
                break;
            case ESceneType.EFuliFuben:
                    WelfareZoneInfo welfareZoneInfo = Control.welfareManager.GetCurSelectZoneInfo();
                    // Falls back to 30 seconds when no welfare zone is selected; otherwise the
                    // zone's period goes into the prompt, so a period of 45 gives a 45-second
                    // message.
                    var durationTime = 30;
                    if (welfareZoneInfo != null)
                    {
                        durationTime = welfareZoneInfo.period;
                    }
                    TowerFightingPromptGUI.Instance.InitTips( string.Format(S._("请在{0}秒内击杀尽可能多的怪物！"),durationTime),true, S._("目标"), 5);
                break;
				
			}		
			Control.noviceGuideManager.ChcekGuidMagicWeaponSkill ();
			Control.noviceGuideManager.CatchPetChatGuid();
		}

		//检查并开启可开启的系统
		Control.fightGUI.CheckSystemOpen (0);
		// The second menu opens only when tracked tasks exist and the player is in scene or in a
		// wild scene; every other case closes it.
		if (Control.taskManager.taskIndicator.Count>0) {
			if(PlayerManager.isInScene || (SceneManager.sceneCore.eSceneType == ESceneType.EWild))
            {
				Control.fightGUI.OpenMenu_2 ();
			} else {
				Control.fightGUI.CloseMenu_2 ();
			}
		} else {
			Control.fightGUI.CloseMenu_2 ();
		}

		//场景加载事件引导
		Control.guideManager.ProcessGuide();

        Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EEnterScene, SceneManager.sceneCore.iBaseId.ToString());


        //进入野外自动收集宝藏
        if ((null != CollectionManager.CurrentTreasureInfo) && (ESceneType.EWild == SceneManager.sceneCore.eSceneType))
        {
            CollectionManager.RegistDigTreasureStopDelegate(DomeSceneCore.Instance.LocalPlayerUnit);
            TrackBaoZangGUI.Instance.SetTrackData(CollectionManager.CurrentTreasureInfo.prop_id);
        }
	}

    /// <summary>
    ///进入场景后某些角色的位置没有更新正确--这个方法重置一下所有角色的位置到地面上
    /// </summary>
    public void RefreshAllUnitPosition()
    {
        Dictionary<int, DomeComponentManager>.ValueCollection _all = SceneManager.sceneCore.GetAllUnits();
        
        // The foreach casts each value to DomeUnitCore, so every unit in the collection must be
        // one or the loop throws; each position is adjusted by ref through Utils.GetTerrainPos and
        // written back through the setter.
        foreach (DomeUnitCore _dom in _all)
        {
            
           Vector3 _pos= _dom.Position.CurrPosition;
           Utils.GetTerrainPos(ref _pos);
           _dom.Position.CurrPosition = _pos;

        }


    }



    /// <summary>
    /// 请求进入场景
    /// </summary>
    /// <param name="msg">Message message</param>
    public void HandleEnterSceneBack(Message msg)
    {
        // A result code of 0 means success; any other value changes nothing, leaving
        // SceneManager.isReady as it was.
        int _resultCode = msg.GetInt();
        if (_resultCode == 0)
        {
            SceneManager.isReady = true;
            TeamFubenGUI.ReduceEnterTime(SceneManager.sceneCore.iBaseId);
            TowerGUI.ReduceEnterTime(SceneManager.sceneCore.iBaseId);
            // The second guide check runs at most once per set flag, because the flag is cleared
            // before CheckGuideTask2 is called.
            if (PlayerManager.isInScene && Control.guiManager.isNeedCheckGuide2) {
				Control.guiManager.isNeedCheckGuide2 = false;
				Control.taskManager.CheckGuideTask2();
			}

        }
    }
    #region 创建不同的游戏对象(1.角色点击后的目标指示器)
    public void CreateMoveTarget()
    {

        // If the prefab is missing, moveTarget keeps whatever value it had before.
        GameObject _obj = Resource.GetPrefab("MoveTarget");
        if (_obj != null)
        {
            moveTarget = Instantiate(_obj) as GameObject;
            Quaternion _qua = Quaternion.identity;
            _qua.eulerAngles = new Vector3(0, 0, 0);
            moveTarget.transform.rotation = _qua;
            moveTarget.SetActive(false);

        }
    }
   
    #endregion

    #region 其他方法
    /// <summary>
    /// 根据选中的角色id创建角色（选择角色协议和创建角色协议）
    /// </summary>
    /// <param name="_syncState"></param>
    public void CreateBeSelectRole(CreateRoleSyncState _syncState)
    {
        // Two-phase: the first call for an entry turns isload off and starts the download; later
        // calls, made each FixedUpdate while the entry is at the head, wait for IsDone and then
        // dequeue it and build the role object.
        if (_syncState.isload == true)
        {
            _syncState.isload = false;
            Debuger.Log("CreateBeSelectRole=" + _syncState.baseModelName);
            AssetManager.characterDownloader.DownloadCharacter(_syncState.baseModelName, _syncState.strAnimationModel, _syncState.extraElements, default(Vector3), default(Vector3));
        }
        else
        {
            if (AssetManager.characterDownloader.IsDone() == true)
            {
                
                // Dequeued first so that the next FixedUpdate moves on to the following entry.
                createRoleQueue.Dequeue();
                GameObject _obj= AssetManager.characterDownloader.GetCurrCharacterObject(_syncState.iRealId);
                // The position from the sync state is overwritten a few lines later by
                // PlayerManager.vectPos, so only the name and scale from the sync state remain on
                // the object.
                _obj.transform.position =_syncState.position;
                _obj.name = _syncState.strProfessionName;
                _obj.transform.localScale = _syncState.scale;
                //每个人站立动作不同
                _obj.AddComponent<IdleSwitch>();
                _obj.transform.position = PlayerManager.vectPos;
                _obj.transform.rotation = Quaternion.Euler(PlayerManager.vectDir);
                _obj.SetActive(true);
                // The object name, taken from strProfessionName, is the dictionary key;
                // Dictionary.Add throws if that name is already registered.
                PlayerManager.allRoleGameObjDic.Add(_obj.name, _obj);
                PlayerManager.curShowRoleGameObj = PlayerManager.allRoleGameObjDic[_obj.name];
                // Input is re-enabled on the select-role screen if it is open, otherwise on the
                // create-role screen if that one is.
                SelectRoleGUI _sGui = (SelectRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_SelectRoleGUI);
                if (_sGui != null)
                {
                    _sGui.SetUIEnable(true);
                }
                else
                {
                    CreateRoleGUI _cGui = (CreateRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_CreateRoleGUI);
                    if (_cGui != null)
                    {
                        _cGui.SetUIEnable(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 删除所有角色(链接服务 人物身上的gameplay脚本也会被删除！)
    /// </summary>
    public void DeleteAllActor()
    {
        // Unity defers Destroy to the end of the frame, so the objects still exist briefly after
        // both maps have been emptied.
        foreach (GameObject _go in allActor.Values)
        {
            Destroy(_go);
        }
        allActor.Clear();
        allActorScript.Clear();
        Debuger.Log("清空角色列表");
    }
    /// <summary>
    ///通过id获得gameobject
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject FindActor(long id)
    {
        if (allActor.ContainsKey(id))
        {
            return allActor[id];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 查找角色坐标
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
       public Vector3 FindActorPos(long id, out bool isActorExist)
       {
           // isActorExist lets callers tell a real position from the Vector3.zero returned for an
           // unknown id.
           if (allActor.ContainsKey(id))
           {
               isActorExist = true;
               return allActor[id].transform.position;
           }
           else
           {
               Debuger.LogWarning("FindActorPos NULL");
               isActorExist = false;
               return Vector3.zero;
           }
       }
    /// <summary>
    /// 探测角色脚本
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public IMonoBehaviour FindActorScript(long id)
       {
           if (allActorScript.ContainsKey(id))
           {
               return allActorScript[id];
           }
           else
           {
               return null;
           }
       }
    /// <summary>
    /// 探测场景中是否存在该角色
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsActorExist(int id)
    {
        // The int id is widened to long, so it finds the same entry as a long id of equal value.
        if (allActor.ContainsKey(id))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 释放数据
    /// </summary>
    public void FreeData()
    {
        // Resets each subsystem's cached player data when switching roles, then unloads unused
        // assets and forces a garbage collection.
        Debuger.Log("---------- 切换角色，释放角色数据 -------------");
		Control.fightGUI.ResetNotifyNum ();
		MagicWeaponManager.Reset ();
		HonorManager.Reset ();
		ChatSystemGUI.Reset ();
		ChatSystemManager.Reset ();
		SocialManager.Reset ();
		MailManager.Reset ();
		RankManager.Reset();
		GuildManager.Reset ();
		Control.noviceGuideManager.Reset ();
		PlayerManager.petManager.Rest ();
        Control.rechargeAwardsManager.Reset();
        Control.rechargeAwardsManager.ResetNotify();
        Control.rechargeAwardsManager.ResetActBtns();
        Control.rechargeAwardsManager.ResetRanking();
        
		Control.eventTimerManager.Clear();
		Control.playerManager.Reset ();
		Control.equipmentManager.Reset ();
        Control.fashionManager.Reset();
		Control.packageManager.Reset ();
		Control.heroSoulManager.Reset ();
		Control.taskManager.Clear ();
		Control.npcManager.Reset ();
		Control.businessManager.Reset ();
		Control.dailyLoginManager.Reset ();
		Control.vipManager.Reset ();
		Control.noviceGuideManager.Reset ();
		Control.hordeManager.Rest ();
		Control.gmSystemManager.ClearGM ();
        Resource.aLoadingTips = null;

        PlayerManager.petManager.FreeData();
		FubenManager.ClearFubenInfo ();
        TeamManager.FreeData();
        PlayerManager.mountManager.FreeData();
        Control.fightGUI.ResetAllBtn();
        Control.fightGUI.isShowRechargeBtn = false;
        TowerGUI.ClearTowerInfo();
		// Runs after all resets so the data they dropped can be released by the asset unload and
		// the collection.
		Resources.UnloadUnusedAssets ();
		GC.Collect ();
    }

    /// <summary>
    /// 释放数据
    /// </summary>
    public void QuitAccountFreeData()
    {
        // Disables the FPS display, guides and timers before FreeData, then frees the scene, loads
        // the Login scene, logs out and clears the role lists and status.
        Debuger.Log("---------- 返回登录，释放所有数据 -------------");
        Control.fps.IsShowFPS = false;
		Control.guideManager.Disable ();
		Control.gameStoryManager.Reset ();
        Control.eventTimerManager.EnableTimer(false);
	    FreeData ();
        Control.sceneManager.FreeScene();
        Application.LoadLevel("Login");
        Control.messageHandler.Logout();
        DeviceInterface.Logout();
        PlayerManager.AlreadyCreateRoleList = null;
        PlayerManager.CanCreateRoleList = null;
        PlayerManager.curShowRoleGameObj = null;
        PlayerManager.allRoleBornSyncState = null;
        Control.gameStatus = Control.STATUS_LOGIN;
        Control.sceneManager.GetCamera();

        //默认显示登录界面，关闭其余GUI
        Control.guiManager.CloseAllGUI();
        
        // With Config.enableLogin off the user login GUI opens directly; with it on, the status
        // becomes STATUS_LOGO instead, replacing the STATUS_LOGIN set above.
        if (!Config.enableLogin)
        {
            Control.guiManager.OpenGUI(new UserLoginGUI());
        }
        else
        {
            Control.gameStatus = Control.STATUS_LOGO;
        }
        TowerGUI.ClearTowerInfo();
    }

    public void BackToSelectServer()
    {
        // Does not call FreeData; it stops timers, logs out, destroys the role preview objects,
        // clears the role lists, returns to Login and opens the server choice GUI.
        Control.eventTimerManager.EnableTimer(false);
        Control.messageHandler.Logout();
        if(PlayerManager.allRoleGameObjDic != null)
		{
			foreach (GameObject _go in PlayerManager.allRoleGameObjDic.Values)
			{
				Destroy(_go);
			}
		}
	
        PlayerManager.AlreadyCreateRoleList = null;
        PlayerManager.CanCreateRoleList = null;
        Control.sceneManager.FreeScene();
        Application.LoadLevel("Login");
        //默认显示登录界面，关闭其余GUI
        Control.guiManager.CloseAllGUI();
        ServerFirstChoiceGUI tips = new ServerFirstChoiceGUI(false);
        Control.guiManager.OpenGUI(tips);
    }
    #endregion

    /// <summary>
    /// 保存角色等待创建的协议
    /// </summary>
    /// <param name="syncState">角色创建协议</param>
    public void SetCreateRoleSyncState(SyncState syncState)
    {
        // Accepts any SyncState, but FixedUpdate casts the head entry to CreateRoleSyncState, so
        // an entry of another type throws there.
        createRoleQueue.Enqueue(syncState);
    }

    /// <summary>
    /// 保存等待销毁的掉落物id
    /// </summary>
    /// <param name="drop">掉落物id</param>
    public void SetDropDestroy(long drop)
    {
        // The long is boxed in the non-generic Queue and unboxed again in FixedUpdate.
        destroyDropQueue.Enqueue(drop);
    }

    /// <summary>
    /// 根据id探测角色状态脚本
    /// </summary>
    /// <param name="actorId"></param>
    /// <returns></returns>
    public static MilitaryState FindMilitaryScript(long actorId)
    {
        // Static lookup that returns null for unknown ids; it needs Start to have created the map
        // first.
        if (allMilitaryActor.ContainsKey(actorId))
        {
            return allMilitaryActor[actorId];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 得到actor周围的有办法坐标
    /// </summary>
    /// <param name="actor">当前actor</param>
    /// <param name="target">目标actor</param>
    /// <param name="range">范围</param>
    /// <param name="currPos">未知坐标</param>
    /// <returns></returns>
    public Vector3 GetAroundPos(MilitaryState actor, MilitaryState target, float range, Vector3 currPos)
    {
        if (target == null)
        {
            return currPos;
        }

        long id = target.ActorId;
        return currPos;
    }
}
