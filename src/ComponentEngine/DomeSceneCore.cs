/*
 * Runs one game scene on the client. It keeps the registry of live units, turns queued server
 * frame syncs into unit actions, and turns local input into actions for the local player. The
 * constructor makes the scene the static Instance, points the shared fight manager's callbacks at
 * it and creates the lookup maps, so it must run before any other member is used. Each FixedUpdate
 * does five things in order: it drains frame syncs, runs fixed-update listeners, carries out
 * queued removals, deletes units whose delay has run out and applies due scene events. Update,
 * LateUpdate and DrawUI drive listener components, effects, bullets and UI, while FreeData and
 * ChangeLine tear the registry down.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ComponentEngine
{
    /// <summary>
    /// Extends DomeComponentManager, so the scene itself hosts components such as the combat, move
    /// and input cache managers added in the constructor.
    /// </summary>
    public class DomeSceneCore : DomeComponentManager
    {
        public const float UI_HIDE_DIS = 15f;                                    // 距离主角多少米, 血条隐身
        /// <summary>
        /// This is a static field, not a constant. It starts at UI_HIDE_DIS (15) but can be changed
        /// at run time without affecting UI_HIDE_DIS.
        /// </summary>
        public static float UI_BOSS_DIS = UI_HIDE_DIS;                           // 距离主角多少米, boss显示boss血条
        public const float DEL_ROLE_DIS = 35f;
        public float fHideMonster;
        public float fHidePlayer;
        /// <summary>
        /// Setting this pushes a hide distance to every registered unit that has a Position.
        /// Players and pets get fHidePlayer, and every other unit type gets fHideMonster. Both
        /// values are read through the static Instance, so this relies on this scene being the
        /// current Instance.
        /// </summary>
        public float HIDE_PLAYER_DIS
        {
            get { return fHidePlayer; }
            set
            {
                fHidePlayer = value;
                if (hadUnits.Count > 0)
                {
                    foreach (var pair in hadUnits)
                    {
                        if (pair.Value.Position != null)
                            pair.Value.Position.HIDE_DIS = (pair.Value.uType == EUnitType.EPlayer || pair.Value.uType == EUnitType.EPet) ? DomeSceneCore.Instance.fHidePlayer : DomeSceneCore.Instance.fHideMonster;
                    }
                }
            }
        }
        /// <summary>
        /// Set by the constructor, so the newest scene is the one that every static accessor sees.
        /// </summary>
        private static DomeSceneCore instance = null;
        /// <summary>
        /// Static, so the flag is shared by all scenes and each constructor call overwrites it.
        /// TrigerLocalShiftsElems branches on it.
        /// </summary>
        private static bool isLocalFuben = false;           // 是否本地副本
        /// <summary>
        /// Holds units that are already hidden and waiting for Del. The value is a time mark
        /// checked in FixedUpdate: -1 means delete on the next pass, and any other value means
        /// delete once Time.time minus the mark reaches 1.9.
        /// </summary>
        Dictionary<DomeUnitCore, float> unitToDel = null;   // 待删除的单位列表
        List<DomeUnitCore> toDel = null;                    // 待删除的单位列表
        /// <summary>
        /// Holds real ids queued by RemoveUnit(int). FixedUpdate processes them after the frame
        /// syncs and listeners, so a unit is not unregistered in the middle of a sync pass.
        /// </summary>
        List<int> toRemove = null;                          // 待删除的单位列表(引用ID)
        /// <summary>
        /// These three lists are filled here, but Update, FixedUpdate and DrawUI fetch them again
        /// from DomeComponentMeta on every call.
        /// </summary>
        List<DomeComponent> sceneUpdateEvents = null;       // 场景逻辑更新的系统列表
        List<DomeComponent> sceneFixedUpdateEvents = null;  // 场景固定逻辑更新的系统列表
        List<DomeComponent> sceneRenderUIEvents = null;     // 场景渲染UI的系统列表
        public static DomeSceneCore Instance
        {
            get { return instance; }
        }
        public static bool IsLocalFuben
        {
            get { return isLocalFuben; }
        }

        /// <summary>
        /// Order matters here: the static fightManager callbacks are pointed at this instance and
        /// the core components are added before Instance is replaced. The unit maps are created
        /// afterwards.
        /// </summary>
        public DomeSceneCore(bool localFuben = false)
        {
            isLocalFuben = localFuben;
            unitToDel = new Dictionary<DomeUnitCore, float>();
            toDel = new List<DomeUnitCore>();
            toRemove = new List<int>();
            sceneUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUpdateEvent));
            sceneFixedUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneFixedUpdateEvent));
            sceneRenderUIEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneRenderUIEvent));
            allFramEvents = new Dictionary<int, List<FrameSync>>();
            toRemoveFrameEvent = new List<int>();
            // These callbacks go to the static fightManager, so a scene constructed later takes
            // them over.
            fightManager.OnPlayAction = PlayActionDelgate;
            fightManager.OnPlayHit = PlayHitDelegate;
            fightManager.OnPlaySkill = PlaySkillDelegate;
            fightManager.OnEmitBullet = EmitBulletDelegate;
            fightManager.OnShiftEnd = ShiftEndDelegate;
            iLocalPlayerId = 0;
            combatManager = this.AddComponent<CombatManagerComponent>();
            moveManager = this.AddComponent<MoveManagerComponent>();
            inputCacheManager = this.AddComponent<InputCacheComponent>();
            instance = this;
            hadUnits = new Dictionary<int, DomeComponentManager>();
            keyIdUnits = new Dictionary<int, int>();
            gameObjectUnits = new Dictionary<UnityEngine.GameObject, DomeComponentManager>();
            sceneWallData = new Dictionary<int, SceneWall>();
            eventSycns = new Dictionary<int, List<EventSync>>();
            sceneEventState = new Dictionary<int, EventState>();
        }

        public uint uRefid = 0;                             // 场景唯一ID
        public uint uUnitRefidIncr = 0;                     // 场景单位引用ID
        public int iBaseId = 0;                             // 场景管理配置ID
        public long fCreateTime = 0;                        // 创建时间
        public int iCreateServerFrameNumber = 0;            // 创建时服务端的帧号
        /// <summary>
        /// Stays -1 until a frame sync is read. HandleRoleFrameSync then raises it to the highest
        /// begin frame seen, including frames still in the future.
        /// </summary>
        public int iCurrServerFrameNumber = -1;             // 当前服务器帧号
        /// <summary>
        /// Derived from elapsed time by ModifySelfFrameNumber. Sync entries whose begin frame is at
        /// or below this value are the ones that get processed.
        /// </summary>
        public int iCurrSelfFrameNumber = 0;                // 当前客户端帧号
        public Colobj localcastColobj;                      // 用于射线投射的碰撞盒
        public float fUpdateTime = 0f;                      // 多久执行一次帧刷新
        public int iStartPartition = 0;                     // 队伍起始分区
        public int iEndPartition = 0;                       // 队伍终止分区
        public int iCurrBornPosIndex = 0;                   // 当前出生位置索引
        public int iCurrPartition = 0;                      // 当前是队伍中的第几个分区
        public string strName = "";                         // 场景名称
        public int iReliveCount = 0;                        // 允许复活次数
        public int iReliveConsume = 0;                      // 复活消耗

        /// <summary>
        /// The setter also updates the cached local unit's real id, so the unit stays matched to
        /// iLocalPlayerId. Existing keys in hadUnits are not changed.
        /// </summary>
        public int LocalPlayerId
        {
            get { return iLocalPlayerId; }
            set
            {
                iLocalPlayerId = value;
                if (localPlayerUnit != null)
                    localPlayerUnit.iRealId = value;
            }
        }
        /// <summary>
        /// Static, like localPlayerUnit, so the local player identity outlives a single scene
        /// instance. FreeData clears the unit but keeps the id.
        /// </summary>
        private static  int iLocalPlayerId = 0;
        private static DomeUnitCore localPlayerUnit = null;      // 本地玩家角色
        private UnityEngine.GameObject localPlayerAvatar = null; // 角色化模型激活的玩家角色对象
        public DomeUnitCore LocalPlayerUnit
        {
            get { return localPlayerUnit; }
        }
        /// <summary>
        /// Uses the avatar's transform when SetLocalPlayerAvatar has set one, falls back to the
        /// unit's own transform, and returns null when there is no local player unit.
        /// </summary>
        public UnityEngine.Transform LocalPlayerTrans
        {
            get
            {
                if (localPlayerUnit == null)
                    return null;
                if (localPlayerAvatar != null)
                    return localPlayerAvatar.transform;
                return localPlayerUnit.Transform;
            }
        }
        public bool GamePause { get; set;}
        public ESceneType eSceneType;                    // 场景类型
        public byte bSmallType = 0;                      // 场景小类型
        public int iLine = 9999;                         // 线路
        public string strResources = null;               // 静态包里的资源ID
        public string strScript = null;                  // 静态包里的脚本ID
        public string strBgMusic = null;                 // 背景音乐
        public string strSpMusic = null;                 // 音效
        public byte bMusicMode = 0;                      // 音效模式(0-循环播放,1-随机播放,2-随机不重复播放)
        public float fMusicInterval = 0f;                // 音效播放间隔
        public float fAbsoluteHeight = 0;                // 场景绝对高度
        public float fCameraAngle = 0;                   // 相机角度(与地面的夹角)
        public float fCameraDis = 0;                     // 相机距离角色的长度
        public float fCameraHeight = 0;                  // 相机角度修正高度
        public int iWidth = 0;                           // 场景宽度
        public int iHeight = 0;                          // 场景长度
        public Vector3 bornPos;                          // 角色出生位置
        public Vector3 bornDir;                          // 角色出生方向
        /// <summary>
        /// Only acts when the avatar actually changes. localPlayerAvatar is replaced first, so
        /// LocalPlayerTrans already returns the new transform when each unit refreshes. Each living
        /// unit that has a Position then refreshes its local player transform, and dead units and
        /// entries without a Position are skipped. LocalPlayerUnit must be set, because its
        /// Transform is read first.
        /// </summary>
        public void SetLocalPlayerAvatar(UnityEngine.GameObject avatar)
        {
            if (localPlayerAvatar != avatar)
            {
                Transform trans = LocalPlayerUnit.Transform;
                if (avatar != null)
                    trans = avatar.transform;
                localPlayerAvatar = avatar;
                foreach(var unit in hadUnits.Values)
                {
                    if (unit == null || unit.Position == null)
                        continue;
                    if(unit is DomeUnitCore)
                    {
                        if ((unit as DomeUnitCore).IsDead)
                            continue;
                        unit.Position.SetLocalPlayerTrans();
                    }
                }
            }
        }
        // 隔离区域 begin *************************************************************************************
        public void ChangeLine()
        {
            allFramEvents.Clear();
            toDel.Clear();
            toRemove.Clear();
            toRemoveFrameEvent.Clear();
            moveManager.FreeData(true);
            eventSycns.Clear();
            isCloseToDeath = false;
            if (hadUnits.Count > 0)
            {
                foreach (var pair in hadUnits)
                {
                    if (pair.Key == this.LocalPlayerId)
                        continue;
                    RemoveUnit(pair.Value, false);
                }
                hadUnits.Clear();
                keyIdUnits.Clear();
                gameObjectUnits.Clear();
            }
            if(unitToDel.Count > 0)
            {
                // Units queued by the RemoveUnit calls above have their delay ignored. Del runs
                // for each of them before the dictionary is cleared.
                foreach (var uni in unitToDel)
                    uni.Key .Del();
                unitToDel.Clear();
            }
        }
        // 清除场景
        public void FreeData()
        {
            // Tears the whole scene down. Components are deactivated and removed, the shared
            // managers are emptied, listener lists are cleared and every unit is deleted. The
            // static localPlayerUnit is cleared, but iLocalPlayerId keeps its value.
            allFramEvents.Clear();

            List<DomeComponent> comps = this.GetAllComponents();
            foreach (DomeComponent comp in comps)
            {
                // Each component is deactivated before it is removed by type, so its own shutdown
                // step runs while it is still attached.
                comp.Deactivated();
                this.RemoveComponent(comp.GetType());
            }
            // fightManager, bulletManager and effectManager are static, so emptying them here also
            // affects any other scene that shares them.
            fightManager.Actors.Clear();
            bulletManager.Free();
            effectManager.Free();
            if (sceneUpdateEvents != null)
                sceneUpdateEvents.Clear();
            if (sceneFixedUpdateEvents != null)
                sceneFixedUpdateEvents.Clear();
            if (sceneRenderUIEvents != null)
                sceneRenderUIEvents.Clear();
            // The loop casts every value to DomeUnitCore, so every registered unit must be of that
            // type.
            foreach(DomeUnitCore role in hadUnits.Values)
            {
                role.Del();
            }
            hadUnits.Clear();
            keyIdUnits.Clear();
            gameObjectUnits.Clear();
            localPlayerUnit = null;
            nearestBoss = null;
        }
        public void ModifySelfFrameNumber(long currTime)
        {
            // Converts elapsed time into a frame number. The difference from fCreateTime is
            // divided by 100 with integer division, clamped at zero, and added to the server frame
            // at creation. For example, fCreateTime 5000, currTime 5350 and
            // iCreateServerFrameNumber 40 give 350/100 = 3, so frame 43. A currTime before
            // fCreateTime adds no frames.
            iCurrSelfFrameNumber = Mathf.Max(0, (int)(currTime - fCreateTime) / 100) + iCreateServerFrameNumber;
        }

        #region 扩展点:添加子分叉支持
        public void Fork(DomeTinyBacon bacon)
        {
        }
        public int ForkAfter(uint forward, DomeTinyBacon bacon)
        {
            return 1;
        }
        public void RemoveFork(int forkId)
        {

        }
       #endregion

        #region 增删管理角色 begin ********************************************************************************
        private DomeUnitCore nearestBoss = null; // 距离主角最近的boss
        /// <summary>
        /// 获得最近的BOSS
        /// </summary>
        public DomeUnitCore NearestBoss
        {
            // A boss that has died is hidden from callers, but it stays stored until
            // ModifyNearestBoss clears or replaces it.
            get
            {
                if (nearestBoss != null && !nearestBoss.IsDead)
                    return nearestBoss;
                return null;
            }
        }
        /// <summary>
        /// 最近的boss发生了改变
        /// </summary>
        public void ModifyNearestBoss(DomeUnitCore unit, bool isOut)
        {
            // Only monsters are considered. With isOut, the boss is cleared only if it is the
            // current one, and the delegate gets false. Otherwise only monsters with iSmallType 3
            // or above qualify. A candidate replaces the current boss when there is none, or when
            // its squared distance to the local player is at most the current one's, for example
            // 225 against 400; the delegate then gets true. A farther candidate changes nothing.
            if (unit.uType != EUnitType.EMonster)
                return;
            if (isOut)
            {
                if (nearestBoss == unit)
                {
                    nearestBoss = null;
                    if (enterBossAreaDelegate != null)
                        enterBossAreaDelegate(unit, false);
                }
            }
            else
            {
                if (unit.iSmallType < 3)
                    return;
                if (unit == nearestBoss)
                    return;
                if (nearestBoss == null) 
                    nearestBoss = unit;
                else if (unit.SqrDisWithLocalPlayer <= nearestBoss.SqrDisWithLocalPlayer)
                    nearestBoss = unit;
                else
                    return;
                if (enterBossAreaDelegate != null)
                    enterBossAreaDelegate(unit, true);
            }
        }

        public bool ModifyMountStatus(int keyId, float speed, UnityEngine.GameObject model, string skinTex = null)
        {
            // The keyId argument is looked up in the real-id map through GetUnitByRefid, not in
            // keyIdUnits. The method returns false when no unit has that real id.
            DomeUnitCore role = this.GetUnitByRefid(keyId);
            if (role != null)
            {
                role.SetMountStatus(model, speed, skinTex);
                return true;
            }
            return false;
        }
        #region 角色逻辑分区管理 begin ************************************************************************
        /// <summary>
        /// hadUnits is the master registry. gameObjectUnits and keyIdUnits are secondary indexes
        /// that AddUnit and RemoveUnitLink keep in step with it.
        /// </summary>
        Dictionary<int, DomeComponentManager> hadUnits = null;          // 已添加的单位 KEY:角色REALID VALUE:角色
        Dictionary<UnityEngine.GameObject, DomeComponentManager> gameObjectUnits; // KEY:显示对象 VALUE:角色对象
        /// <summary>
        /// Only players with a positive base id get an entry here. A later player with the same
        /// base id overwrites the earlier real id.
        /// </summary>
        Dictionary<int, int> keyIdUnits = null;                         // 配置ID && 引用ID的关系 key:配置ID value:REALID
        /// <summary>
        /// Both lists are fetched fresh from DomeComponentMeta on every add or remove, so
        /// components that start listening later are still notified.
        /// </summary>
        List<DomeComponent> unitRemovedEvent = null;
        List<DomeComponent> unitAddedEvent = null;

        /// <summary>
        /// 是否存在了
        /// </summary>
        public bool HadExistKeyId(int keyId)
        {
            return keyIdUnits.ContainsKey(keyId);
        }
        public bool HadExistRealId(int realId)
        {
            return hadUnits.ContainsKey(realId);
        }
        public int GetUnitCount()
        {
            return hadUnits.Count;
        }
        public int GetKeyedCount()
        {
            return keyIdUnits.Count;
        }

        /// <summary>
        /// 添加新的单位
        /// </summary>
        public void AddUnit(DomeUnitCore unit)
        {
            // A null unit or a real id that is already registered is ignored. gameObjectUnits uses
            // Dictionary.Add, so each unit must have its own BaseGameObject; a shared one would
            // throw after hadUnits already holds the new unit.
            if (unit == null)
                return;
            if (hadUnits.ContainsKey(unit.iRealId))
                return;
            hadUnits.Add(unit.iRealId, unit);
            gameObjectUnits.Add(unit.BaseGameObject, unit);
            if (unit.uType == EUnitType.EPlayer)
            {
                int keyId = unit.iBaseId;
                if (keyId > 0)
                {
                    if (keyIdUnits.ContainsKey(keyId))
                        keyIdUnits[keyId] = unit.iRealId;
                    else
                        keyIdUnits.Add(keyId, unit.iRealId);
                }
            }

            // The local player is recognised only by matching the static iLocalPlayerId.
            // LocalPlayerId must therefore be set before that unit is added, or its hp changes are
            // never hooked.
            if (unit.iRealId == iLocalPlayerId)
            {
                localPlayerUnit = unit;
                localPlayerUnit.CombatPart.hpChange += this.LocalPlayerHpChange;
            }
            // Listeners are notified after the unit is in every map, so they can look it up by id
            // or by game object.
            unitAddedEvent = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUnitAddedEvent));
            if (unitAddedEvent == null)
                return;
            foreach (DomeComponent comp in unitAddedEvent)
            {
                (comp as DomeSceneUnitAddedEvent).UnitAdded(unit, this);
            }

        }
        /// <summary>
        /// Deferred removal. The id is queued once even when this is called repeatedly, and
        /// FixedUpdate later hides, schedules and unregisters the unit. Unknown ids are ignored.
        /// </summary>
        public void RemoveUnit(int realid)
        {
            if (!hadUnits.ContainsKey(realid) )
                return;
            if (!toRemove.Contains(realid))
                toRemove.Add(realid);
        }
        /// <summary>
        /// Hides the unit, queues it with the -1 mark so the next FixedUpdate deletes it, and drops
        /// it from all lookup maps right away. The hadUnits entry is read twice, which relies on
        /// the private RemoveUnit leaving the maps untouched.
        /// </summary>
        public void RemoveUnitImmediate(int realid)
        {
            if (!hadUnits.ContainsKey(realid))
                return;
            RemoveUnit(hadUnits[realid], true);
            RemoveUnitLink(hadUnits[realid]);
        }
        /// <summary>
        /// 移除单位
        /// </summary>
        public void RemoveUnitByKeyId(int keyId)
        {
            // Maps a base id to a real id and takes the deferred path. Only players are keyed, so
            // other units are never found here.
            if (!keyIdUnits.ContainsKey(keyId))
                return;
            RemoveUnit(keyIdUnits[keyId]);
        }
        /// <summary>
        /// Does the removal work shared by every path but leaves the maps alone. It deactivates the
        /// game object, marks the drawing part dead and records the delete mark once per unit. The
        /// mark is -1 for immediate removal. In EScene scenes it is Time.time minus 1.9, so the
        /// next FixedUpdate deletes the unit. Elsewhere it is Time.time, so a unit removed at 10.0
        /// is deleted at the first pass where Time.time is 11.9 or later.
        /// </summary>
        private void RemoveUnit(DomeComponentManager unit, bool immediate = false)
        {
            if (unit == null)
                return;
            DomeUnitCore role = unit as DomeUnitCore;
            if (role == null)
                return;
            // Managers that are not DomeUnitCore stop at the cast above, so only units get hidden
            // and scheduled.
            role.BaseGameObject.SetActive(false);
            if(role.Draw)
                role.Draw.IsDeath = true;
            if (!unitToDel.ContainsKey(role))
            {
                unitToDel.Add(role, immediate ? -1f : Time.time + (eSceneType == ESceneType.EScene ? -1.9f : 0f));
                if (unitRemoveDelegate != null)
                    unitRemoveDelegate(role.iRealId);
            }
            // Listener notification, fight actor removal and the boss check run even when the unit
            // was already queued. A second call therefore repeats them, but it does not repeat
            // unitRemoveDelegate.
            unitRemovedEvent = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUnitRemovedEvent));
            if (unitRemovedEvent != null && unitRemovedEvent.Count > 0)
            {
                foreach (DomeComponent comp in unitRemovedEvent)
                {
                    (comp as DomeUnitRemovedEvent).UnitRemoved(role, this);
                }
            }
            fightManager.Actors.Remove(role);
            // If the removed unit was the nearest boss, it is cleared and the boss-area delegate
            // is told the unit left.
            ModifyNearestBoss(role, true);
        }
        /// <summary>
        /// Removes the unit from all three maps. keyIdUnits is searched by value, and the loop
        /// breaks right after Remove, so enumeration never continues over the changed dictionary
        /// and at most one entry is removed.
        /// </summary>
        private void RemoveUnitLink(DomeComponentManager unit)
        {
            hadUnits.Remove(unit.iRealId);
            gameObjectUnits.Remove((unit as DomeUnitCore).BaseGameObject);
            foreach (var val in keyIdUnits)
            {
                if (val.Value == unit.iRealId)
                {
                    keyIdUnits.Remove(val.Key);
                    break;
                }
            }
        }
        #endregion
        #endregion

        #region 消息处理 begin **************************************************************************************
        public void AppendMessage(float recvTime, object msg)
        {

        }
        #endregion

        #region 帧驱动同步处理 begin ****************************************************************************************
        /// <summary>
        /// Holds pending frame syncs per role id. HandleRoleFrameSync treats the key -1 specially.
        /// Entries stay here until their begin frame is reached.
        /// </summary>
        public Dictionary<int, List<FrameSync>> allFramEvents = new Dictionary<int, List<FrameSync>>();
        /// <summary>
        /// A scratch list reused for the entries consumed in one role's pass. It is cleared before
        /// each role.
        /// </summary>
        private List<FrameSync> toRemoveFrame = new List<FrameSync>();
        /// <summary>
        /// Collects roles whose queue has emptied or whose unit is missing. FixedUpdate removes
        /// them from allFramEvents after its loop, because the dictionary cannot change while its
        /// keys are being enumerated.
        /// </summary>
        public List<int> toRemoveFrameEvent = new List<int>();
        public InputCache previousInput;
        public InputCache currInput;

        /// <summary>
        /// 添加一个行为
        /// </summary>
        /// <param name="actions">Actions.</param>
        public void AppendFrameAction(List<FrameSync> actions)
        {
            // Groups incoming syncs by iRole and keeps arrival order within each role. Nothing is
            // deduplicated or sorted.
            foreach (FrameSync fs in actions)
            {
                if (!allFramEvents.ContainsKey(fs.iRole))
                    allFramEvents.Add(fs.iRole, new List<FrameSync>());
                allFramEvents[fs.iRole].Add(fs);
            }
        }
        /// <summary>
        /// Treats list as the full set of units the server reports. Ids that are not registered
        /// here are reported through notFoundRoleDelegate, and every registered unit missing from
        /// the list is removed immediately, except the local player. The list is cleared
        /// afterwards, which empties the caller's FrameRoleSync.unitList. A null or empty list
        /// changes nothing.
        /// </summary>
        private void FrameUpdateResUnitsSync(List<int> list)
        {
            if (list == null || list.Count == 0)
                return;
            foreach (var id in list)
            {
                if (!hadUnits.ContainsKey(id))
                    notFoundRoleDelegate(id);
            }
            // Ids are collected first so that hadUnits is not modified while it is being
            // enumerated.
            List<int> toDel = new List<int>();
            foreach (var pair in hadUnits)
            {
                if (!list.Contains(pair.Key))
                {
                    if (pair.Key == iLocalPlayerId)
                        continue;
                    toDel.Add(pair.Key);
                }
            }
            for (int i = 0; i < toDel.Count; i++)
            {
                RemoveUnitImmediate(toDel[i]);
            }
            toDel.Clear();
            list.Clear();
            toDel = null;
        }
        #endregion

        #region 便捷方法
        /// <summary>
        /// Returns null both for unknown ids and for registered managers that are not DomeUnitCore.
        /// </summary>
        public DomeUnitCore GetUnitByRefid(int refid)
        {
            if (hadUnits.ContainsKey(refid))
                return hadUnits[refid] as DomeUnitCore;
            return null;
        }
        public DomeUnitCore GetUnitByGameObject(UnityEngine.GameObject model)
        {
            if (gameObjectUnits.ContainsKey(model))
                return gameObjectUnits[model] as DomeUnitCore;
            return null;
        }
        public DomeUnitCore GetUnitByKeyid(int keyId)
        {
            if (keyIdUnits.ContainsKey(keyId))
            {
                int refid = keyIdUnits[keyId];
                return GetUnitByRefid(refid);
            }
            return null;
        }
        /// <summary>
        /// Returns a live view of the registry. Adding or removing units while a caller enumerates
        /// it makes the enumerator throw.
        /// </summary>
        public Dictionary<int, DomeComponentManager>.ValueCollection GetAllUnits()
        {
            return hadUnits.Values;
        }

        public List<DomeComponentManager> GetAllUnits(EUnitType type)
        {
            List<DomeComponentManager> units = new List<DomeComponentManager>();
            foreach (var pair in hadUnits)
            {
                if (pair.Value.uType == type)
                    units.Add(pair.Value);
            }
            return units;
        }

        /// <summary>
        /// Each registered value is cast to DomeUnitCore in the loop, so this requires every
        /// registered value to be of that type.
        /// </summary>
        public List<DomeUnitCore> GetUnits(System.Predicate<DomeUnitCore> match)
        {
            var result = new List<DomeUnitCore>();
            foreach (DomeUnitCore unit in hadUnits.Values)
            {
                if (match(unit))
                    result.Add(unit);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Picks the scene event closest to curr_pos by squared distance. Only events that are not
        /// deleted, have spawned monsters and still have a game object count. target_pos is written
        /// only when a closer event is found, so it keeps the caller's value when the method
        /// returns false.
        /// </summary>
        public bool GetNearestEventPos(UnityEngine.Vector3 curr_pos, ref UnityEngine.Vector3 target_pos)
        {
            if (sceneEventState.Count > 0)
            {
                float min_dis = float.MaxValue;
                bool has_event = false;
                foreach (var pair in sceneEventState)
                {
                    if (pair.Value.iState == EEventStatus.EDel)
                        continue;
                    if (!pair.Value.isBornMonster || pair.Value.gameObject == null)
                        continue;
                    UnityEngine.Vector3 event_pos = pair.Value.currPosition;
                    float sqr_dis = (event_pos - curr_pos).sqrMagnitude;
                    if (sqr_dis < min_dis)
                    {
                        has_event = true;
                        min_dis = sqr_dis;
                        target_pos = event_pos;
                    }
                }
                return has_event;
            }
            return false;
        }
        #region 教学指导相关

        public delegate bool SceneGuideTrigger(int guideId);
        public SceneGuideTrigger guideTrigger;
        #endregion


        #region 逻辑帧驱动 begin ****************************************************************************************
        /// <summary>
        /// 玩家角色回调方法
        /// </summary>
        public delegate void LocalPlayerHitDelegate(int value);
        public LocalPlayerHitDelegate localPlayHitDelegate = null;
        public delegate void UnitDeathDelegate(DomeUnitCore unit, UnityEngine.Vector3 pos);
        public UnitDeathDelegate unitDeathDelegate = null;
        public delegate void LocalPlayerHpDelegate(float ratio);
        public LocalPlayerHpDelegate localPlayHpDelegate = null;
        public delegate void LocalPlayerAttackDelegate(int skill_id, float cold_time, int type = 0);
        public LocalPlayerAttackDelegate localPlayAttackDelegate = null;
        public delegate void NotFoundRoleDelegate(int refid);
        public NotFoundRoleDelegate notFoundRoleDelegate = null;
        public delegate void UnitRemoveDelegate(int refid);
        public UnitRemoveDelegate unitRemoveDelegate = null;
        public delegate void EnterBossAreaDelegate(DomeUnitCore unit, bool is_in);
        public EnterBossAreaDelegate enterBossAreaDelegate = null;
        public delegate void SceneEventSyncDelegate(EventSync sync);
        public SceneEventSyncDelegate eventSyncDelegate = null;
        public delegate void SceneUnitChat(string role, string chat);
        public SceneUnitChat unitChatDelegate = null;
        public void UnitDeath(DomeUnitCore unit, UnityEngine.Vector3 pos)
        {
            if (unitDeathDelegate != null)
                unitDeathDelegate(unit, pos);
        }
        /// <summary>
        /// Forwards the ratio only for the local player's id and drops ratios for other units. This
        /// overload takes a float ratio, while the overload further down takes current and maximum
        /// hp.
        /// </summary>
        public void LocalPlayerHpChange(int refid, float ratio)
        {
            if (refid == iLocalPlayerId)
            {
                if (localPlayHpDelegate != null)
                {
                    localPlayHpDelegate(ratio);
                }
            }
        }

        // 更新帧数据
        private void HandleRoleFrameSync(int role_id, List<FrameSync> frameSyncs, ref List<FrameSync> toRemove)
        {
            // Consumes one role's queue. For the key -1, every entry is consumed, but only the
            // FrameRoleSync with the highest begin frame is applied. For example, role syncs at
            // frames 12 and 15 lead to one reconciliation with frame 15's list. Because the
            // comparison starts at 0 and is strict, a role sync with begin frame 0 is never
            // chosen.
            if (role_id == -1)
            {
                uint last_begin_frameo = 0;
                FrameRoleSync last_role_sync = null;
                foreach (FrameSync fs in frameSyncs)
                {
                    toRemove.Add(fs);
                    if (fs is FrameRoleSync)
                    {
                        if (last_begin_frameo < fs.iBeginFrameo)
                        {
                            last_begin_frameo = fs.iBeginFrameo;
                            last_role_sync = fs as FrameRoleSync;
                        }
                    }
                }
                if (last_role_sync != null)
                    HandleFrameSync(null, last_role_sync);
                return;
            }
            // A role with no registered unit gets its whole queue dropped through
            // toRemoveFrameEvent, and the host is told through notFoundRoleDelegate.
            DomeUnitCore unitCore = GetUnitByRefid(role_id);
            if (unitCore == null)
            {
                toRemoveFrameEvent.Add(role_id);
                if (notFoundRoleDelegate != null)
                    notFoundRoleDelegate(role_id);
                return;
            }
            uint beginFrameo = (uint)this.iCurrSelfFrameNumber;
            Vector3 last_goal = Vector3.zero;
            FrameAttackSync last_attack = null;     //! 一个单位 在一帧可能有多个指令  只需执行最低帧的指令 和最新的位移
            FrameTravelSync last_move = null;
            // Only entries whose begin frame has been reached are consumed, and later ones stay
            // queued for a later pass. Attacks and moves are merged, so at most one of each is
            // acted on below. Other action types run at once, in queue order.
            foreach (FrameSync fs in frameSyncs)
            {
                if (fs.iBeginFrameo <= this.iCurrSelfFrameNumber)
                {
                    switch (fs.actionType)
                    {
                        // The first attack is held. A later attack with a higher begin frame
                        // pushes the held one into the unit's attack cache and takes its place. An
                        // attack with the same or a lower begin frame is consumed without being
                        // used.
                        case EFrameSyncType.EAttack:
                            if (last_attack == null)
                                last_attack = fs as FrameAttackSync;
                            else if (last_attack.iBeginFrameo < fs.iBeginFrameo)
                            {
                                unitCore.AddAttackCache(last_attack);
                                last_attack = fs as FrameAttackSync;
                            }
                            break;
                        case EFrameSyncType.EMove:
                            // ETell moves are consumed and ignored. A jump is applied immediately.
                            // If a jump follows a held move, the held move is dropped, so movement
                            // before the jump is not replayed.
                            FrameMoveSync moveSync = fs as FrameMoveSync;
                            if (moveSync.iType == EMoveType.ETell)
                                break;
                            if(last_move == null)
                            {
                                if(moveSync.iType == EMoveType.EJump)
                                {
                                    HandleFrameSync(unitCore, moveSync);
                                    break; 
                                }
                                // A plain move becomes a one-frame travel ending at its begin
                                // frame plus one, facing the move direction, so it can be merged
                                // with later moves and travels.
                                last_move = new FrameTravelSync(moveSync.iRole, moveSync.iBeginFrameo);
                                last_move.iEndFameno = moveSync.iBeginFrameo + 1;
                                last_move.goalPos = moveSync.goalPos;
                                last_move.startPos = moveSync.startPos;
                                last_move.fSpeed = moveSync.fSpeed;
                                last_move.needToFace = true;
                                last_move.faceDir = moveSync.dir;
                            }
                            else if (last_move.iBeginFrameo < moveSync.iBeginFrameo)
                            {
                                if(moveSync.iType == EMoveType.EJump)
                                {
                                    HandleFrameSync(unitCore, moveSync);
                                    last_move = null;
                                    break;
                                }
                                // A later move keeps the held travel's speed and begin frame. It
                                // replaces only the end frame, endpoints and facing, and resets
                                // the animation speed and flag to 1.
                                last_move.iEndFameno = moveSync.iBeginFrameo + 1;
                                last_move.goalPos = moveSync.goalPos;
                                last_move.startPos = moveSync.startPos;
                                last_move.needToFace = true;
                                last_move.faceDir = moveSync.dir;
                                last_move.actionFlag = 1;
                                last_move.fAnimationSpeed = 1;
                            }
                            break;
                        case EFrameSyncType.ETravel:
                            // A travel is used as received, except that it no longer forces
                            // facing. A later travel overwrites the held one's end frame,
                            // endpoints, speed, animation speed and flag, so the held travel runs
                            // from the earliest begin frame to the latest end frame.
                            if (last_move == null)
                            {
                                last_move = fs as FrameTravelSync;
                                last_move.needToFace = false;
                            }
                            else if (last_move.iBeginFrameo < fs.iBeginFrameo)
                            {
                                FrameTravelSync travelSync = fs as FrameTravelSync;
                                last_move.iEndFameno = travelSync.iEndFameno;
                                last_move.startPos = travelSync.startPos;
                                last_move.goalPos = travelSync.goalPos;
                                last_move.fSpeed = travelSync.fSpeed;
                                last_move.needToFace = false;
                                last_move.fAnimationSpeed = travelSync.fAnimationSpeed;
                                last_move.actionFlag = travelSync.actionFlag;
                            }
                            break;
                        default:
                            HandleFrameSync(unitCore, fs);
                            break;
                    }
                    // Every consumed entry, including ignored ones, is marked for removal from the
                    // queue.
                    toRemove.Add(fs);
                }
                // The server frame is tracked from every entry seen, whether it was consumed or
                // not.
                if(this.iCurrServerFrameNumber < fs.iBeginFrameo)
                    this.iCurrServerFrameNumber = (int)fs.iBeginFrameo;
            }
            HandleRoleMoveAndAttackSync(unitCore, last_move, last_attack);
        }
        private void HandleRoleMoveAndAttackSync(DomeUnitCore unitCore, FrameTravelSync last_move, FrameAttackSync last_attack)
        {
            // Chooses between the held move and the held attack. When both exist, the one that
            // ends later wins. An attack that ends after the move wins, and if the unit stands 10
            // or more units horizontally from the move's goal, it is first snapped to the
            // terrain-adjusted goal. Otherwise the attack is cached and the move runs. A lone
            // attack or lone move runs by itself.
            bool isHandleMove = false;
            bool isHandleAttack = false;
            if (last_attack != null)
            {
                last_attack.ComputeEndFrameo();
                if (last_move != null)
                {
                    if (last_attack.iEndFameno > last_move.iEndFameno)
                    {
                        Vector3 localTargetPos = last_move.goalPos;
                        Vector3 offset = unitCore.Position.CurrPosition - localTargetPos;
                        offset.y = 0;
                        if (offset.sqrMagnitude >= 10 * 10)
                        {
                            Utils.GetTerrainPos(ref last_move.goalPos, unitCore.RealScale);
                            unitCore.SetPosition(last_move.goalPos, last_move.faceDir);
                        }
                        isHandleAttack = true;
                    }
                    else
                    {
                        unitCore.AddAttackCache(last_attack);
                        isHandleMove = true;
                    }
                }
                else
                    isHandleAttack = true;
            }
            else if (last_move != null)
                isHandleMove = true;
            // Before moving, a unit more than 10 units horizontally from the move's start is
            // snapped there. The end frame is kept at least one frame ahead of the current frame,
            // and the move is rebased to start now.
            if (isHandleMove)
            {
                Vector3 localTargetPos = last_move.startPos;
                Vector3 offset = localTargetPos - unitCore.Position.CurrPosition;
                offset.y = 0;
                if (offset.sqrMagnitude > 10 * 10)
                {
                    Utils.GetTerrainPos(ref last_move.startPos, unitCore.RealScale);
                    unitCore.SetPosition(last_move.startPos, last_move.faceDir);
                }
                if (last_move.iEndFameno <= this.iCurrSelfFrameNumber)
                    last_move.iEndFameno = (uint)(this.iCurrSelfFrameNumber + 1);
                localTargetPos = last_move.goalPos;
                offset = localTargetPos - unitCore.Position.CurrPosition;
                // When the move began more than 2 frames ago, the speed is recomputed to cover the
                // remaining horizontal distance by the end frame, at 0.1 per frame. For example, 6
                // units left with end frame 105 and current frame 102 gives 6 / 0.3 = 20.
                if (this.iCurrSelfFrameNumber - last_move.iBeginFrameo > 2)
                {
                    offset.y = 0;
                    last_move.fSpeed = offset.magnitude / ((last_move.iEndFameno - this.iCurrSelfFrameNumber) * 0.1f);
                }
                last_move.iBeginFrameo = (uint)this.iCurrSelfFrameNumber;
                HandleFrameSync(unitCore, last_move);
            }
            else if (isHandleAttack)
            {
                // An attack that started late keeps only its remaining share. With begin 100, end
                // 110 and current 104, fSpeed becomes 6 / 10 = 0.6 and the attack starts now. An
                // attack whose end frame has already passed is only cached.
                if (last_attack.iEndFameno > this.iCurrSelfFrameNumber)
                {
                    if(this.iCurrSelfFrameNumber - last_attack.iBeginFrameo > 2)
                    {
                        float currFrameCount = (last_attack.iEndFameno - this.iCurrSelfFrameNumber);
                        float originFrameCount = last_attack.iEndFameno - last_attack.iBeginFrameo;
                        last_attack.fSpeed = currFrameCount / originFrameCount;
                    }
                    last_attack.iBeginFrameo = (uint)this.iCurrSelfFrameNumber;
                    HandleFrameSync(unitCore, last_attack);
                }
                else
                    unitCore.AddAttackCache(last_attack);
            }
        }
        private void HandleFrameSync(DomeUnitCore unit, FrameSync action)
        {
            // Role-list syncs carry no unit and go to FrameUpdateResUnitsSync. Every other action
            // is run by its own unit first.
            if (action.actionType == EFrameSyncType.ERoleSync)
            {
                this.FrameUpdateResUnitsSync((action as FrameRoleSync).unitList);
                return;
            }
            unit.DoAction(action, this);
            // For hits, each effect, damage and shift entry is run by the unit named in its iRole,
            // and effects and damage get the hitting unit as castUnit. Ids that are not registered
            // are skipped. Each dodging unit gets a prompt that refers to the hitter.
            if (action.actionType == EFrameSyncType.EHit)
            {
                FrameHitSync hitSync = action as FrameHitSync;
                if (hitSync != null)
                {
                    foreach (var effect in hitSync.effects)
                    {
                        FrameHitEffectSync fa = new FrameHitEffectSync(effect.iRole, action.iBeginFrameo, effect, hitSync.skill_hit);
                        fa.castUnit = unit;
                        DomeUnitCore castUnit = GetUnitByRefid(fa.iRole);
                        if (castUnit != null)
                            castUnit.DoAction(fa, this);
                    }
                    foreach (var hurt in hitSync.hurts.Values)
                    {
                        FrameHitDamageSync fa = new FrameHitDamageSync(hurt.iRole, action.iBeginFrameo, hurt, hitSync.skill_hit);
                        fa.castUnit = unit;
                        DomeUnitCore castUnit = GetUnitByRefid(fa.iRole);
                        if (castUnit != null)
                            castUnit.DoAction(fa, this);
                    }
                    if (hitSync.shifts != null)
                    {
                        for (int i = 0; i < hitSync.shifts.Count; i++)
                        {
                            DomeUnitCore castUnit = GetUnitByRefid(hitSync.shifts[i].iRole);
                            if (castUnit != null)
                                castUnit.DoAction(hitSync.shifts[i], this);
                        }
                    }
                    if (hitSync.dodges != null)
                    {
                        foreach (var avoidUnit in hitSync.dodges)
                        {
                            DomeUnitCore castUnit = GetUnitByRefid(avoidUnit);
                            if (castUnit != null)
                                castUnit.Draw.AddPromptMsg(new CombatPromptMsg(unit, -1, true));
                        }
                    }
                }
            }
        }
        public void FixedUpdate()
        {
            // An exception from one role clears that role's queue and is reported, and the other
            // roles still run. The role's key stays in place until the next pass removes the empty
            // queue.
            foreach (int role_id in this.allFramEvents.Keys)
            {
                toRemoveFrame.Clear();
                try
                {
                    HandleRoleFrameSync(role_id, this.allFramEvents[role_id], ref toRemoveFrame);
                }
                catch (System.Exception ex)
                {
                    this.allFramEvents[role_id].Clear();
                    Control.errorReporter.CaptureLog(ex.StackTrace);
                    Debuger.LogError(ex.ToString());
                    continue;
                }
                foreach (FrameSync fs in toRemoveFrame)
                    this.allFramEvents[role_id].Remove(fs);
                if (this.allFramEvents[role_id].Count <= 0)
                    this.toRemoveFrameEvent.Add(role_id);
            }
            foreach (int role_id in this.toRemoveFrameEvent)
                this.allFramEvents.Remove(role_id);
            this.toRemoveFrameEvent.Clear();

            // Listeners run after the frame syncs, so they see the actions applied in this pass.
            sceneFixedUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneFixedUpdateEvent));
            if (sceneFixedUpdateEvents.Count > 0)
            {
                foreach (DomeSceneFixedUpdateEvent com in sceneFixedUpdateEvents)
                {
                    com.FixedUpdated(this);
                }
            }
            // 从战场里移除的角色
            if (toRemove.Count > 0)
            {
                // Each queued unit is hidden and scheduled with the normal delay, then
                // unregistered. Ids that are already gone are skipped.
                foreach (int refid in toRemove)
                {
                    if (!hadUnits.ContainsKey(refid))
                        continue;
                    RemoveUnit(hadUnits[refid]);
                    RemoveUnitLink(hadUnits[refid]);
                }
                toRemove.Clear();
            }
            if (unitToDel.Count > 0)
            {
                foreach (var p in unitToDel)
                {
                    // The -1 mark deletes a unit at once. Any other mark needs 1.9 seconds of game
                    // time to pass. Keys are copied to toDel first, because unitToDel cannot
                    // change while it is enumerated.
                    if (p.Value == -1 || (Time.time - p.Value) >= 1.9f)
                    {
                        toDel.Add(p.Key);
                    }
                }
                for (int j = 0; j < toDel.Count; j++)
                {
                    unitToDel.Remove(toDel[j]);
                    toDel[j].Del();
                    toDel[j] = null;
                }
                toDel.Clear();
            }
            // Scene event syncs are applied last, after all unit work for this pass.
            UpdateEventSync();
        }

        /// <summary>
        /// Applies every event batch keyed by a frame at or below the current client frame, in
        /// dictionary order, then drops those batches. Later batches wait.
        /// </summary>
        private void UpdateEventSync()
        {
            if (eventSycns.Count <= 0)
                return;
            List<int> toDel = new List<int>();
            foreach (var pair in eventSycns)
            {
                if (pair.Key <= iCurrSelfFrameNumber)
                {
                    foreach (var sync in pair.Value)
                    {
                        ModifySceneEvent(sync);
                    }
                    toDel.Add(pair.Key);
                }
            }
            foreach (var ele in toDel)
                eventSycns.Remove(ele);
            toDel.Clear();
        }
        /// <summary>
        /// The first time an event id is seen, a new GameObject named after the id is created at
        /// the born position with an EventState. The status is then updated and the host notified.
        /// Walls tied to the event are then switched. EActive affects walls whose enable event
        /// matches. EDel affects only walls that have a model and whose finish event matches.
        /// EUnActive affects walls matching either event. A wall without a model gets one loaded
        /// with the new state instead.
        /// </summary>
        void ModifySceneEvent(EventSync sync)
        {
            if (sync == null)
                return;
            if (!sceneEventState.ContainsKey(sync.iEventId))
            {
                UnityEngine.GameObject go = new UnityEngine.GameObject(string.Format("SceneEvent:{0}", sync.iEventId));
                go.transform.position = sync.bornPos;
                EventState state = go.AddComponent<EventState>();
                state.InitData(sync);
                sceneEventState.Add(sync.iEventId, state);
            }
            sceneEventState[sync.iEventId].SetStatus(sync.iState, sync.iActiveTime);
            if (eventSyncDelegate != null)
                eventSyncDelegate(sync);
            switch (sync.iState)
            {
                case EEventStatus.EActive:
                    foreach (var wall in sceneWallData.Values)
                    {
                        if (wall.iEnableEvent == sync.iEventId)
                        {
                            if (wall.model == null)
                            {
                                EventBornSync se = new EventBornSync(wall.strModel);
                                se.iEventId = wall.iEventId;
                                se.iActiveFrame = sync.iActiveTime;
                                se.state = sync.iState;
                                se.bornDir = wall.dir;
                                se.bornPos = wall.bornPos;
                                se.scale = wall.scale;
                                se.strModelName = wall.strModel;
                                AssetManager.Instance.LoadAsset(se, Resource.S_DIR + "ef/sk/");
                            }
                            else
                            {
                                wall.SetStatus(sync.iState, sync.iActiveTime);
                            }

                        }
                    }
                    break;
                case EEventStatus.EDel:
                    foreach (var wall in sceneWallData.Values)
                    {
                        if (wall.iFinishEvent == sync.iEventId && wall.model != null)
                        {
                            wall.SetStatus(sync.iState, sync.iActiveTime);
                        }
                    }
                    break;
                case EEventStatus.EUnActive:
                    foreach (var wall in sceneWallData.Values)
                    {
                        if (wall.iEnableEvent == sync.iEventId || wall.iFinishEvent == sync.iEventId)
                        {
                            if (wall.model == null)
                            {
                                EventBornSync se = new EventBornSync(wall.strModel);
                                se.iEventId = wall.iEventId;
                                se.iActiveFrame = sync.iActiveTime;
                                se.state = sync.iState;
                                se.bornDir = wall.dir;
                                se.bornPos = wall.bornPos;
                                se.scale = wall.scale;
                                se.strModelName = wall.strModel;
                                AssetManager.Instance.LoadAsset(se, Resource.S_DIR + "ef/sk/");
                            }
                            else
                            {
                                wall.SetStatus(sync.iState, sync.iActiveTime);
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Attaches a model to the wall registered under refid and applies the state and active
        /// frame. Unknown ids are ignored.
        /// </summary>
        public void SetSceneBlockModel(int refid, UnityEngine.GameObject ob, EEventStatus state, int activeFrame)
        {
            if (sceneWallData.ContainsKey(refid))
            {
                sceneWallData[refid].SetModel(ob);
                sceneWallData[refid].SetStatus(state, activeFrame);
            }
        }
        #endregion
        #region 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 逻辑刷新 begin ************************************************
        public void UpdateAwake()
        {
        }
        public void Update()
        {
            // Listeners are fetched again each frame, and effects update after them.
            sceneUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUpdateEvent));
            if (sceneUpdateEvents.Count > 0)
            {
                foreach (DomeSceneUpdateEvent com in sceneUpdateEvents)
                {
                    com.Updated(this);
                }
            }
            effectManager.Update();
        }
        public void LateUpdate()
        {
            effectManager.LateUpdate();
            bulletManager.LateUpdate();
        }
        /// <summary>
        /// Draws listener UI. The list is sorted again at most every 0.5 seconds, and only when a
        /// main camera exists. Entries farther from the camera come first, so nearer ones are drawn
        /// over them, and entries without a Position compare as equal. A full-screen warning
        /// texture flashes while isCloseToDeath holds.
        /// </summary>
        public void DrawUI()
        {
            sceneRenderUIEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneRenderUIEvent));
            if (sceneRenderUIEvents == null || sceneRenderUIEvents.Count <= 0)
                return;
            if (Time.time - last_sort_time > 0.5f && Camera.main)
            {
                sceneRenderUIEvents.Sort(delegate (DomeComponent m1, DomeComponent m2)
                {
                    if (m1.Entity.Position == null || m2.Entity.Position == null)
                        return 0;
                    Vector3 dis2 = (m2.Entity.Position.CurrPosition - Camera.main.transform.position);
                    float sqrDis2 = dis2.sqrMagnitude;
                    return sqrDis2.CompareTo((m1.Entity.Position.CurrPosition - Camera.main.transform.position).sqrMagnitude);
                });
                last_sort_time = Time.time;
            }
            for (int i = 0; i < sceneRenderUIEvents.Count; i++)
            {
                (sceneRenderUIEvents[i] as DomeSceneRenderUIEvent).OnGUI(this);
            }
            if(isCloseToDeath && deathWarning != null)
            {
                // The texture is shown during the first 300 milliseconds of each second of
                // Time.time, so it blinks once a second.
                if(((int)(Time.time * 1000)) % 1000 < 300)
                {
                    GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), deathWarning);
                }              
            }
        }
        /// <summary>
        /// Loaded once, when the class is first used. If it is null, the warning is skipped.
        /// </summary>
        static Texture2D deathWarning = Resource.LoadUI("ui_fuben_jiaobao", typeof(Texture2D)) as Texture2D;
        private bool isCloseToDeath = false; 
        /// <summary>
        /// Turns the low-health warning on below 20% of max hp and off otherwise; for example, 150
        /// of 1000 is 0.15, so it turns on. Zero current or max hp turns it off, which also keeps
        /// the division from running with a zero divisor. Scenes of type EScene never change the
        /// flag.
        /// </summary>
        public void LocalPlayerHpChange(int currhp, int maxhp)
        {
            if(this.eSceneType == ESceneType.EScene)
                return;
            if(maxhp == 0 || currhp == 0)
            {
                isCloseToDeath = false;
                return;
            }
            if((float)currhp / maxhp < 0.2f)
            {
                isCloseToDeath = true;
            }
            else
                isCloseToDeath = false;
        }
        static Comparison<DomeComponent> ek;  
        #endregion

        private float last_sort_time = 0f;
        /// <summary>
        /// Builds an attack for the local player at the current client frame, using its running
        /// attack number. The number is incremented and the AI told about the input only when the
        /// unit accepts the attack, so rejected attacks use no number. localPlayerUnit must be set.
        /// </summary>
        public bool ReceiveAttackInput(int skillId, int skillType,bool ai_action = false)
        {
            FrameAttackSync attack = new FrameAttackSync(iLocalPlayerId, (uint)this.iCurrSelfFrameNumber);
            attack.iSkillId = skillId;
            attack.goalPos = Vector3.one;
            attack.iAttackNumber = localPlayerUnit.AttackNumber;
            attack.iSkillType = (byte)skillType;
            attack.hadTargetPos = false;
            if(localPlayerUnit.DoAction(attack, this))
            {
                localPlayerUnit.AttackNumber ++;
                localPlayerUnit.TriggerAiPause(ai_action);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Holds the latest joystick axes. JoystickInput only stores them here.
        /// </summary>
        public Vector2 JoystickMove;
        public void JoystickInput(float x, float y)
        {
            JoystickMove.x = x;
            JoystickMove.y = y;
        }
        /// <summary>
        /// Set by ReceiveMoveInput, SyncWaypoint and ShiftEndDelegate, and holds the latest local
        /// movement record.
        /// </summary>
        public InputCache localPlayerMove = null;
        public ActionHelper localPlayerAttack = null;
        public DomeUnitCore current_target = null;
        // 角色移动输入
        /// <summary>
        /// 接收到角色的输入
        /// </summary>
        /// <param name="start">起始位置</param>
        /// <param name="goal">目标位置</param>
        /// <param name="type">移动方式</param>
        public bool ReceiveMoveInput(Vector3 start, Vector3 goal, EMoveType type = EMoveType.EWalk, bool ai_action = false)
        {
            InputCache input = new InputCache();
            input.iRole = iLocalPlayerId;
            input.iCurrFrameNumber = this.iCurrSelfFrameNumber;
            input.goalPos = new Vector3(goal.x, 0, goal.z);
            input.iMoveType = type;
            if (localPlayerUnit != null)
                localPlayerUnit.AttackQueue.Clear();
            if (type != EMoveType.EWaypoint)
            {
                FrameMoveSync move = new FrameMoveSync(this.LocalPlayerId, (uint)this.iCurrSelfFrameNumber, start, goal, type);
                if(localPlayerUnit.DoAction(move, this))
                {
                    localPlayerMove = input;
                    this.InputCache.Enqueue(input);
                    localPlayerUnit.TriggerAiPause(ai_action);
                    return true;
                }
            }
            else
            {
                FrameTravelSync travel = new FrameTravelSync(this.LocalPlayerId, (uint)this.iCurrSelfFrameNumber);
                travel.goalPos = new Vector3(goal.x, 0, goal.z);
                travel.isLocalPlayer = true;
                if(localPlayerUnit.DoAction(travel, this))
                {
                    localPlayerMove = input;
                    this.InputCache.Enqueue(input);
                    localPlayerUnit.TriggerAiPause(ai_action);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records the local player's current flattened position as the start of a new input,
        /// without enqueuing it. Calls for other units are ignored.
        /// </summary>
        public void SyncWaypoint(DomeUnitCore enity)
        {
            if (enity == null || enity.iRealId != iLocalPlayerId)
                return;
            InputCache input = new InputCache();
            input.iRole = iLocalPlayerId;
            input.iCurrFrameNumber = this.iCurrSelfFrameNumber;
            input.startMovePos = new Vector3(enity.Position.CurrPosition.x, 0, enity.Position.CurrPosition.z);
            localPlayerMove = input;
        }
        /// <summary>
        /// Adds the component again if it was removed, for example by FreeData, before returning
        /// it.
        /// </summary>
        public InputCacheComponent InputCache
        {
            get 
            {
                if (this.GetComponent<InputCacheComponent>() == null)
                    this.AddComponent<InputCacheComponent>();
                return this.GetComponent<InputCacheComponent>();
            }
        }

        #region boss战斗相关
        /// <summary>
        /// Resets each finish condition and the failed condition. A missing array or condition is
        /// skipped.
        /// </summary>
        public void ResetCondition()
        {
            if (finishCondition != null)
            {
                for (int i = 0; i < finishCondition.Length; i++)
                    finishCondition[i].Reset();
            }
            if (failedCondition != null)
            {
                failedCondition.Reset();
            }
        }
        /// <summary>
        /// Checks every finish condition whose type equals type. The failed condition is checked
        /// only when its type is exactly 100 above the given type; for example, type 5 checks a
        /// failed condition of type 105.
        /// </summary>
        public void CheckCondition(EConditionType type, double[] parm)
        {
            if(finishCondition != null)
            {
                for (int i = 0; i < finishCondition.Length; i++)
                {
                    if (finishCondition[i].Type == type)
                    {
                        finishCondition[i].Check(parm);
                    }
                }
            }
            if(failedCondition != null && failedCondition.Type - type == 100)
            {
                failedCondition.Check(parm);
            }
        }
        public BaseCondition[] finishCondition;
        public BaseCondition failedCondition; 
        #endregion

        #region 战场水晶
        // 水晶
        public Dictionary<int, SceneWall> sceneWallData;
        /// <summary>
        /// Keyed by the client frame at which a batch applies, as UpdateEventSync reads it.
        /// </summary>
        public Dictionary<int, List<EventSync>> eventSycns;
        /// <summary>
        /// Static, so event states carry over between scene instances. FreeData does not clear it.
        /// </summary>
        public static Dictionary<int, EventState> sceneEventState;

        #endregion

        /// <summary>
        /// 播放角色动作时被回调
        /// </summary>
        void PlayActionDelgate(ActionHelper action_helper, DomeUnitCore current_target)
        {
            // Called through fightManager. Only actions of the local player's skills are kept: the
            // first action of a skill, or any action with a non-zero trigger mode, becomes
            // localPlayerAttack along with its target.
            if (action_helper == null || action_helper.skill_helper == null)
                return;
            if (action_helper.skill_helper.master == null)
                return;
            if (action_helper.skill_helper.master.iRealId != iLocalPlayerId)
                return;
            if (action_helper.action_index == 0 || action_helper.action.triger_mode != 0)
            {
                localPlayerAttack = action_helper;
                this.current_target = current_target;
            }
        }
        // 攻击者施放一个技能时被回调
        void PlaySkillDelegate(SkillHelper skill_helper)
        {

        }
        // 攻击者向目标发射一个子弹时被回调
        void EmitBulletDelegate(BulletHelper bullet_helper)
        {

        }
        /// <summary>
        /// 命中一个单位时被回调
        /// </summary>
        void PlayHitDelegate(HitHelper hit_helper)
        {
            // Records hits landed by the local player, per target real id, and reports each one
            // with a value of 1. Hits without a target unit are dropped.
            if (hit_helper == null || hit_helper.bullet == null || hit_helper.emiter == null || hit_helper.attacker.iRealId != iLocalPlayerId)
                return;
            if(hit_helper.unit == null)
            {
                return;
            }
            if(!this.hits.ContainsKey(hit_helper.unit.iRealId))
                this.hits.Add(hit_helper.unit.iRealId, new List<HitHelper>());
            this.hits[hit_helper.unit.iRealId].Add(hit_helper);
            if (localPlayHitDelegate != null)
                localPlayHitDelegate(1);
        }
        /// <summary>
        /// Grows with every local hit, and this class only adds to it.
        /// </summary>
        public Dictionary<int, List<HitHelper>> hits = new Dictionary<int, List<HitHelper>>();

        private void ShiftEndDelegate(DomeUnitCore unit)
        {
            // After a shift ends, records the shifted unit's flattened position as the start of an
            // ETell input under the local player id, whichever unit was shifted. The input is
            // stored as localPlayerMove but not enqueued.
            if (unit == null || unit.Transform == null)
                return;
            InputCache input = new InputCache();
            input.iRole = iLocalPlayerId;
            input.iCurrFrameNumber = this.iCurrSelfFrameNumber;
            input.startMovePos = new Vector3(unit.Transform.position.x, 0, unit.Transform.position.z);
            input.iMoveType = EMoveType.ETell;
            localPlayerMove = input;
        }
        #region 战斗相关
        /// <summary>
        /// These managers are static and shared by every scene instance. Each constructor points
        /// fightManager's callbacks at the newest scene.
        /// </summary>
        public static FightManager fightManager = new FightManager();
        public static VisualManager effectManager = new VisualManager(); // 特效管理器
        public static BulletManager bulletManager = new BulletManager(); // 子弹管理器
        public static BehaviorTreeManager behaviorTreeManager = new BehaviorTreeManager(Config.EXTERNAL_RES); // AI管理器
        CombatManagerComponent combatManager = null;                    // 战斗组件  
        public MoveManagerComponent moveManager = null; // 逻辑移动组件     
        InputCacheComponent inputCacheManager = null;                                // 输入缓存管理器
        #endregion

        public bool IsShowWarnEffect = true;
        public bool TrigerLocalShiftsElems(Bullet bullet, DomeUnitCore unit)
        {
            // In a local instance, the answer is whether the unit's armor is broken. Elsewhere it
            // is true for bullets not aimed at enemies and for monsters with iSmallType 1, and
            // false otherwise.
            if (IsLocalFuben)
            {
                return unit.CombatPart.IsBrokenArmor;
            }
            else
            {
                if(bullet.target != BulletTarget.Enemy || (unit.uType == EUnitType.EMonster && unit.iSmallType == 1))
                {
                    return true;
                }
            }
            
            return false;
        }

      
    }
}
