/*
 * Runs the client side of a server-driven scene. It holds the one static DomeSceneCore, builds it
 * from a login reply, feeds it decoded frame updates and sends the local player's input back.
 * LoginFuben and LoginScene each read a fixed binary layout. Each one either reuses the core for a
 * line change or calls FreeScene and builds a new core, then loads the scene-limit tables and
 * hands loading to Control. OnLoadSceneOver then stamps the match time, and only after that does
 * FixedUpdate step: every 100 match-time units it advances the core, applies buffered attribute
 * syncs whose frame has been reached and sends a frame request. PlayerManager.isInScene chooses
 * between the instance message set (Fuben methods) and the open-scene set (Scene methods). The
 * class also parses the monster, wall, drop-model and per-scene-type limit tables, and SceneLimit
 * answers permission questions from the current scene type's row.
 */
using System;
using System.Text;
using System.Collections.Generic;
using ComponentEngine;
using UnityEngine;
using flatmsg;
using flatmsg.battlemsg;
using flatmsg.sharemsg;

/// <summary>
/// 场景管理器类
/// </summary>
public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Found by tag in GetCamera; mainCamera, mainCameraScript and fadeInOut are taken from or
    /// added to this object there.
    /// </summary>
    public GameObject cameraGameObject;//摄像机
    public Camera mainCamera;
    public CameraFollow mainCameraScript;//摄像机自身的跟随脚本
    public FadeInOut fadeInOut;
    public float absoluteHeight;
    /// <summary>
    /// Passed to CameraFollow.SetDist when GetCamera sets up a non-select-role camera, so it must
    /// be set before GetCamera runs.
    /// </summary>
    public float cameraDis;
    public Vector3 enterFubenPos;
    public bool isNeedEnterFubenPos;
    public MiniMap miniMap = null;

    /// <summary>
    /// Shared flag that Update clears, consuming the touch, when a move-release happens while it is
    /// set.
    /// </summary>
    public static bool isTouchGUIButton;
    /// <summary>
    /// Written only through SetLoadingScene, which also switches the scene music on or off.
    /// </summary>
    public bool isLoadScene;//场景正在进行加载
    public bool isLoadingSceneCompleted = false;
    public static int serverSceneID;
    /// <summary>
    /// Refreshed from FubenManager.GetCheckpointChapter on every full (non line-change) login in
    /// either mode.
    /// </summary>
    public static int iCurrChapterId;//当前章节ID
    public string sceneName;

    public static int sceneDataId;
    /// <summary>
    /// Reset to 0 by FreeScene.
    /// </summary>
    public static int iReliveTime = 0;

    public byte smallType;//波次类型

    /// <summary>
    /// Written and read only through SetTips and GetTips.
    /// </summary>
    private string tipsName;//过渡动画名字

    private bool isFading;

    public string selectRoleSceneName;

    /// <summary>
    /// Set by SetControlObject. Both login methods and HandleCreateRole call
    /// control.SetLoadingData, so this must be assigned before any login reply is handled.
    /// </summary>
    private Control control;
    /// <summary>
    /// Cleared by FreeScene whenever a scene is torn down.
    /// </summary>
    public static bool isCompleteFuBen = false;

    public Vector3 bornPos;//出生点 
    /// <summary>
    /// Spawn rows from the scene monster table for the current scene, keyed by actor id and filled
    /// by LoadSceneMonster.
    /// </summary>
    public Dictionary<int, SceneMonster> sceneMonsters = null;
    /// <summary>
    /// Monster templates keyed by lActorId. They are read once by LoadMonster and looked up by a
    /// born unit's iBaseId in ModifyMonsterData.
    /// </summary>
    public Dictionary<int, Monster> monsters = null;
    /// <summary>
    /// Drop model rows grouped by bigType, each list sorted after loading; -1 is the fallback group
    /// used by GetPropModel.
    /// </summary>
    public Dictionary<int, List<DropModel>> dropModels = null;
    /// <summary>
    /// Attribute syncs buffered by the server frame number they arrived with, applied and removed
    /// by UpdateAttrsSync once the local frame counter reaches that number.
    /// </summary>
    public Dictionary<int, List<FrameUpdateResAttrsSync>> resAttrsSycns = null;

    /// <summary>
    /// The single live scene core, static so other managers reach it through the class. It stays
    /// null until the first login or role-scene load, and is replaced (not nulled) when a new scene
    /// is built.
    /// </summary>
    public static DomeSceneCore sceneCore = null;

    /// <summary>
    /// Both login handlers set this to false at entry, before the result code is checked.
    /// </summary>
    public static bool isReady = false;

    /// <summary>
    /// Reset to 25 on every InitSceneLimitData call and then overridden by the scene type's
    /// HideDistance value when the table has one.
    /// </summary>
    public static float MonsterHideDistance = 25f; //怪物隐藏距离

    private float lastRecrodTime;

	// Use this for initialization
	void Start () 
    {
        // FreeScene clears all four dictionaries without null checks, and the loaders add to them,
        // so Start must run before the first login reply is handled.
        monsters = new Dictionary<int, Monster>();
        sceneMonsters = new Dictionary<int, SceneMonster>();
        resAttrsSycns = new Dictionary<int, List<FrameUpdateResAttrsSync>>();
        dropModels = new Dictionary<int, List<DropModel>>();

        //初始化小地图
        miniMap = gameObject.AddComponent<MiniMap>();
        // The minimap component is added to this same object and initialised once for the lifetime
        // of the manager.
        miniMap.Init();
    }

    /// <summary>
    /// 检查是否点击技能区域
    /// </summary>
    /// <returns> bool </returns>
    private bool CheckTouchZone()
    {
        // True when the scaled mouse position falls inside the skill panel rectangle; Update uses
        // it to ignore presses that land on skills.
        if (InputManager.rectSkillShow.Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            return true;
        }
        return false;//当没有按到技能时，返回false
    }

    /// <summary>
    /// FixedUpdate is 游戏逻辑的内部更新
    /// </summary>
    long duratin = 0;
    /// <summary>
    /// duratin accumulates elapsed match time and lastTime is the previous reading of
    /// Utils.GetMatchTime. They form a fixed-step accumulator, so logic runs in steps of 100 units
    /// no matter how often FixedUpdate is called.
    /// </summary>
    long lastTime = 0;
    /// <summary>
    /// Set by OnLoadSceneOver and cleared by FreeScene, so no logic step runs while a scene is
    /// being built or loaded.
    /// </summary>
    private bool hadSetLastTime = false; //每次进入地图的时候进行清除，这样子就是只重置一次
    void FixedUpdate () 
    {
        // Before OnLoadSceneOver has stamped lastTime, now - lastTime would include the whole
        // loading time and trigger a burst of catch-up steps.
        if (!hadSetLastTime)
            return;

        long now = Utils.GetMatchTime();
        // Example: readings 1000 then 1250 add 250. The loop below runs two steps and leaves 50
        // for the next call. Because the test is strictly greater than 100, an exact 100 waits
        // until more time accumulates.
        duratin += now - lastTime;
        lastTime = now;

        // Each pass is one logic frame. It advances the core, turns joystick input into a move,
        // applies due attribute syncs, sends the frame request and then bumps the local frame
        // counter, in that order.
        while(duratin > 100)
        {
            duratin -= 100;
            if(sceneCore != null)
                sceneCore.FixedUpdate();

            // Joystick moves are only produced while the player has no avatar object, and only
            // when the guide system allows UI events.
            if (InputManager.moveJoystick != null && PlayerManager.avatarGameObject == null)
            {
                float inputX = InputManager.moveJoystick.position.x;
                float inputY = InputManager.moveJoystick.position.y;
                if ((inputX != 0 || inputY != 0))
                {
                    if (Control.myGuideManager.CanTriggerUiEvent())
                    {
                        // Turns the stick vector (x to the right, y forward) into a world
                        // direction relative to the camera. The vertical part is then removed so
                        // the move stays on the ground plane.
                        Vector3 moveDir = Control.sceneManager.mainCameraScript.transform.TransformDirection(new Vector3(inputX, 0.0f, inputY));
                        moveDir.y = 0;
                        moveDir.Normalize();
                        // Step length is move speed times 0.001. For example, fMoveSpeed 5000
                        // gives a 5-unit step toward the target passed to ReceiveMoveInput. The
                        // target is the current position plus this offset.
                        moveDir *= PlayerManager.playerFightAttr.fMoveSpeed * 0.001f;
                        if (sceneCore != null)
                            sceneCore.ReceiveMoveInput(PlayerManager.playerPos.CurrPosition, PlayerManager.playerPos.CurrPosition + moveDir, EMoveType.EWalk, false);
                    }
                }
            }

            // Runs before HandleFrameRequest and before the counter increment, so syncs tagged
            // with the current frame number are applied within this step.
            UpdateAttrsSync();
            HandleFrameRequest();

			// Incremented after the request is sent, so the request carries the frame number of
			// the step that produced it.
			sceneCore.iCurrSelfFrameNumber ++;
        }
    }

    //平滑处理实体属性，以防跳动太突兀
    private void UpdateAttrsSync()
    {
        // Quick exit on the common case where no syncs are buffered.
        if (resAttrsSycns.Count <= 0)
            return;

        // Keys are collected first and removed after the loop, because removing from a Dictionary
        // while enumerating it throws InvalidOperationException.
        List<int> remove = new List<int>();
        foreach (KeyValuePair<int, List<FrameUpdateResAttrsSync>> kvp in resAttrsSycns)
        {
            // Every bucket whose server frame is at or behind the local counter is applied, so a
            // late-arriving sync for an old frame is applied at once rather than dropped.
            if (kvp.Key <= sceneCore.iCurrSelfFrameNumber)
            {
                foreach (FrameUpdateResAttrsSync attrs in kvp.Value)
                {
                    ModifyUnitAttrs(attrs);
                }
                remove.Add(kvp.Key);
            }
        }

        // Removing applied buckets ensures each sync is applied exactly once.
        foreach (int key in remove)
        {
            resAttrsSycns.Remove(key);
        }

        remove.Clear();
    }

    //改变Actor数据，有些数据可能改变了，有些数据还没有改变，因此这里都进行一次修改，这样子就会变更得正确
    private void ModifyUnitAttrs(FrameUpdateResAttrsSync attrs)
    {
        // Units unknown to the core are skipped silently, and their sync is still removed by the
        // caller.
        if (attrs == null || sceneCore == null)
            return;

        // Looked up by the unit's refid; a unit that has already left the scene returns null and
        // nothing is changed.
        DomeUnitCore unit = sceneCore.GetUnitByRefid(attrs.UnitRefid);

        if (unit == null)
            return;

        DomeUnitCore unitCore = (DomeUnitCore)unit;

        // Every field from the message is written, changed or not, so the unit ends up matching
        // the server snapshot as a whole.
        unitCore.iLevel = attrs.UnitLevel;
        //属性
        if(attrs.UnitAttr != null)
        {
            // The first group writes current (derived) combat values. Each call maps one message
            // field to one EnumAttrType slot of the unit's combat part.
            unitCore.CombatPart.SetAttribute(EnumAttrType.iCurrHp, attrs.UnitAttr.ShengMing);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iMaxHp, attrs.UnitAttr.MaxShengming);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iCurEnergy, attrs.UnitAttr.NengLiang);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iMaxEnergy, attrs.UnitAttr.MaxNengliang);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fRecoveryHp, attrs.UnitAttr.ShengmingHuifu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iAttack, attrs.UnitAttr.GongJi);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iDefense, attrs.UnitAttr.FangYu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iPoFang, attrs.UnitAttr.PoFang);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iCrit, attrs.UnitAttr.BaoJi);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iTenacity, attrs.UnitAttr.RenXing);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iHit, attrs.UnitAttr.MingZhong);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iDodge, attrs.UnitAttr.ShanBi);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fMoveSpeed, attrs.UnitAttr.YidongSudu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fRecEnergy, attrs.UnitAttr.NengliangHuifu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fAttackRecHp, attrs.UnitAttr.GongjiXixue);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fAttackRecEnergy, attrs.UnitAttr.GongjiJuneng);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fCritHurtRate, attrs.UnitAttr.BaojiShanghai);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fHarmAddRate, attrs.UnitAttr.ShanghaiJiacheng);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fHarmRedRate, attrs.UnitAttr.ShanghaiJianmian);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fReduceSkillCold, attrs.UnitAttr.JinengLengque);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fAttackInterval, attrs.UnitAttr.GongjiPinlv);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iDefenseNeed, attrs.UnitAttr.FangyuXuqiu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iCritNeed, attrs.UnitAttr.BaojiXuqiu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iDodgeNeed, attrs.UnitAttr.ShanbiXuqiu);

            // The second group writes base values, the ones before bonuses, under the separate
            // iBase and fBase attribute slots.
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseHp, attrs.UnitAttr.JichuShengming);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseEnergy, attrs.UnitAttr.JichuNengliang);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseRecoveryHp, attrs.UnitAttr.JichuShengmingHuifu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseAttack, attrs.UnitAttr.JichuGongji);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseDefense, attrs.UnitAttr.JichuFangyu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBasePoFang, attrs.UnitAttr.JichuPofang);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseCrit, attrs.UnitAttr.JichuBaoji);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseTenacity, attrs.UnitAttr.JichuRenxing);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseHit, attrs.UnitAttr.JichuMingzhong);
            unitCore.CombatPart.SetAttribute(EnumAttrType.iBaseDodge, attrs.UnitAttr.JichuShanbi);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseMoveSpeed, attrs.UnitAttr.JichuYidongSudu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseRecEnergy, attrs.UnitAttr.JichuNengliangHuifu);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseAttackRecHp, attrs.UnitAttr.JichuGongjiXixue);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseAttackRecEnergy, attrs.UnitAttr.JichuGongjiJuneng);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseCritHurtRate, attrs.UnitAttr.JichuBaojiShanghai);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseHarmAddRate, attrs.UnitAttr.JichuShanghaiJiacheng);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseHarmRedRate, attrs.UnitAttr.JichuShanghaiJianmian);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseReduceSkillCold, attrs.UnitAttr.JichuJinengLengque);
            unitCore.CombatPart.SetAttribute(EnumAttrType.fBaseAttackInterval, attrs.UnitAttr.JichuGongjiPinlv);
        }
        //玩家数据
        if(attrs.Player != null && attrs.Player != null)
        {
            // Player-only data: VIP level and camp are narrowed to byte, and Freshman is true only
            // for the value 1.
            unitCore.bVipLevel  = (byte)attrs.Player.VipLevel;
            unitCore.bProfessionCamp = (byte)attrs.Player.Camp;
            unitCore.strCampDuty = attrs.Player.CampPos;
            unitCore.isFreshman = (attrs.Player.Freshman == 1);
            unitCore.strMagicWeaponModel = attrs.Player.FabaoMoxing;
            unitCore.sMagicWeaponLevel = attrs.Player.FabaoPinjie;
            //sguild
            FrameUpdateResUnitGuild sGuild = attrs.Player.Guild;
            // Guild fields are replaced only when a guild block is present; without one, the unit
            // keeps its previous guild values.
            if(sGuild != null)
            {
                unitCore.lGuildId = sGuild.GuildId;
                unitCore.strGuildName = sGuild.GuildName;
                unitCore.strGuildDuty = sGuild.ZhiweiName;
                unitCore.iGuildFlag = sGuild.ZhanqiId;
                unitCore.strGuildFlagIcon = sGuild.ZhanqiIcon;
            }
            //TitleS
            int title_length = attrs.Player.TitlesLength;
            // The title arrays are rebuilt at the message's length, so titles removed on the
            // server disappear here. A length of 0 leaves empty arrays.
            unitCore.strTitleName = new string[title_length];
            unitCore.strTitleIcon = new string[title_length];
            for (int i=0; i<title_length; ++i)
            {
                FrameUpdateResUnitTitle sTitle = attrs.Player.GetTitles(i);
                unitCore.strTitleName[i] = sTitle.Name;
                unitCore.strTitleIcon[i] = sTitle.Icon;
            }
            //执行重新赋值
            unitCore.ModifyComponent();
            //SDresses
            Dictionary<string, string> elements = new Dictionary<string, string>();
            // Starts from the profession's default model for each of the five part categories, so
            // any slot the message does not dress falls back to the default.
            elements.Add("tb", Control.fashionManager.GetDefaultFashionModel(unitCore.bProfession, "tb"));
            elements.Add("yf", Control.fashionManager.GetDefaultFashionModel(unitCore.bProfession, "yf"));
            elements.Add("xy", Control.fashionManager.GetDefaultFashionModel(unitCore.bProfession, "xy"));
            elements.Add("wq", Control.fashionManager.GetDefaultFashionModel(unitCore.bProfession, "wq"));
            elements.Add("cb", Control.fashionManager.GetDefaultFashionModel(unitCore.bProfession, "cb"));

            // A dress replaces a default only when its model is non-empty and its category is one
            // of the five keys above. Dresses in any other category are ignored.
            int inDress = attrs.Player.DressesLength;
            for (int i=0; i<inDress; ++i)
            {
                FrameUpdateResUnitDress sDress = attrs.Player.GetDresses(i);
                string key = CharacterElement.GetElementCategory(sDress.BuWei);
                string value = sDress.Model;
                if (value != null && value.Length > 0)
                {
                    if (elements.ContainsKey(key))
                        elements[key] = value;
                }
            }
            // Writes all five slots into the unit's element set, including the unchanged defaults.
            foreach (KeyValuePair<string, string> kvp in elements)
            {
                CharacterDownloader.ModifyCharacterElement(ref unitCore.elements, kvp.Value, kvp.Key);
            }            

            //mound
            if(attrs.Player.Mount != null)
            {
                // Builds a mount born record for the rider, with lBrushCast set to the unit's real
                // id and id set to the mount guid. Extra effect names and bone names are kept in
                // two parallel arrays.
                MountBornSync mounts = new MountBornSync();
                mounts.lBrushCast = unitCore.iRealId;
                mounts.id = attrs.Player.Mount.Guid;
                mounts.strModelName = attrs.Player.Mount.Model;
                mounts.strSkinTex = attrs.Player.Mount.Texture;
                mounts.InitVisualNames(attrs.Player.Mount.OpenEffect);

                int countOfMountEffects = attrs.Player.Mount.EffectsLength;
                mounts.extraVisualName = new string[countOfMountEffects];
                mounts.extraVisualBones = new string[countOfMountEffects];
                for (int idx=0; idx<countOfMountEffects; ++idx)
                {
                    FrameUpdateResUnitMountEffect effect = attrs.Player.Mount.GetEffects(idx);
                    mounts.extraVisualName[idx] = effect.Name;
                    mounts.extraVisualBones[idx] = effect.Pos;
                }

                // The mount ride info is reset only for the local player.
                if(unitCore.iRealId == sceneCore.LocalPlayerId)
                    PlayerManager.mountManager.ResetRideInfo(attrs.Player.Mount.Guid, attrs.Player.Mount.Level, 1);

                // Queues the mount with the asset manager through the same born-asset path used
                // for new actors.
                Control.assetManager.SetActorBornAsset(mounts);
            }
            else
            {
                // A player message without a mount block clears the unit's mount, with 0 and nulls
                // passed to the core.
                sceneCore.ModifyMountStatus(unitCore.iRealId, 0, null, null);
            }

            // Other players are re-dressed at once with all elements. The local player's elements
            // are updated above but not re-applied through this call.
            if(unitCore.iRealId != sceneCore.LocalPlayerId)
            {
                CharacterDownloader.ChangeCharacterElement(unitCore, unitCore.BaseGameObject, unitCore.elements, "all", null);
            }
        }
    }

    /// <summary>
    /// Applies outline colours to a player's weapon and clothing parts from their star levels;
    /// non-player units and null are ignored.
    /// </summary>
    public void ResetUnitRimColor(DomeUnitCore unit)
    {
        if (unit == null || unit.uType != EUnitType.EPlayer)
            return;

        // The weapon and cloth star levels are mapped to colours by the equipment manager, then
        // applied to the wq and yf parts.
        Color wq_color = Control.equipmentManager.GetEquipColor(unit.iWeaponStarLevel);
        Color cloth_color = Control.equipmentManager.GetEquipColor(unit.iClothStarLevel);

        //添加武器描边
        Utils.ChangeSkinRimColor(unit.BaseGameObject, wq_color, "wq");
        //添加衣服描边
        Utils.ChangeSkinRimColor(unit.BaseGameObject, cloth_color, "yf");

        // Lets the unit's action part re-read the rim colours just set.
        unit.Action.ResetRimColor();
    }


    /// <summary>
    /// Re-applies rim colours to every player unit in the current core; it does nothing when no
    /// core exists or no players are present.
    /// </summary>
    public void ResetAllUnitRimColor()
    {
        if (sceneCore == null)
            return;

        // Only entries that really are DomeUnitCore get recoloured. Other component managers in
        // the list are skipped.
        List<DomeComponentManager> AllActors = sceneCore.GetAllUnits(EUnitType.EPlayer);
        if (AllActors.Count < 1)
            return;


        for(int i=0; i<AllActors.Count; i++)
        {
            if(AllActors[i] is DomeUnitCore)
            {
                DomeUnitCore actor = (DomeUnitCore)AllActors[i];
                ResetUnitRimColor(actor);
            }
        }
    }

    /// <summary>
    /// Called by the core for each scene event change. An active event triggers the guide and, when
    /// it has a duration, sets the fight countdown.
    /// </summary>
    private void SceneEventSync(EventSync sync)
    {
        // The guide trigger fires for any active event, even one without a duration.
        if(sync.iState == EEventStatus.EActive)
            Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ESceneEventActive, sync.iEventId.ToString());

        // A duration of zero or less leaves the fight timer untouched, whatever the state.
        if (sync.fDuration <= 0.0f)
            return;

        // The duration is divided by 10 for the GUI. For example, 600 becomes a 60 limit time. Any
        // non-active state sets -1, which turns the limit off.
        if (sync.iState == EEventStatus.EActive)
            Control.fightGUI.fFightLimitTime = sync.fDuration / 10.0f;
        else
            Control.fightGUI.fFightLimitTime = -1f;
    }

    /// <summary>
    /// Chat lines from scene units are shown locally in the Wild channel as name:text; nothing is
    /// sent to the server.
    /// </summary>
    private void UnitChat(string name, string chat)
    {
        string msg = string.Format("{0}:{1}", name, chat);
        ChatSystemManager.HandleLoaclMessage(msg, ChatMessageChannel.Wild, 0);
    }

    /// <summary>
    /// Death handler registered only in LoginFuben. The local player's death opens revive options;
    /// other deaths drive music or trial counters by scene type.
    /// </summary>
    private void SceneUnitDeath(DomeUnitCore unit, Vector3 pos)
    {
        //玩家自己死亡
        if (unit.iRealId == sceneCore.LocalPlayerId)
        {
            // Flags the novice guide, then picks between the revive window and the idle-avatar
            // mode based on the scene's revive count.
            NoviceGuideManager.isPlayerDeath = true;
            // iMaxTimes comes from the revive column of the scene parameter table for the current
            // scene type.
            if (curSceneReliveInfo.iMaxTimes > 0) //打开复活界面
            {
                ReliveGUI reliveGUI = new ReliveGUI();
                Control.guiManager.OpenGUI(reliveGUI);
            }
            else    //显示在线挂机界面
            {
                // With no revives allowed, the fight GUI shows its revive button, the player
                // enters avatar status and any running AI control is stopped.
                Control.fightGUI.isNeedShowReliveBtn = true;
                Control.playerManager.EnterAvatarStatus();

                if (PlayerManager.playerState.IsAiControl)
                    PlayerManager.playerState.EndAiControl();
            }
        }
        else
        {
            // Other units' deaths matter only in wild and trial scenes; any other type does
            // nothing.
            switch(sceneCore.eSceneType)
            {
            case ESceneType.EWild:
                // In the wild, only a monster with small type 4 plays the finish music.
                if(unit.uType == EUnitType.EMonster && unit.iSmallType == 4)
                    Control.audioManager.PlayMusic(EMUSIC_TYPE.EMUSIC_FINISH);
                break;
            case ESceneType.ETrial:
                // Every non-local death in a trial adds one to the trial kill count, whatever the
                // unit type.
                TrialsManager.iHadKillCount++;
                break;
            }
        }
    }

    /// <summary>
    /// Auto-potion while hanging up. ratio is the HP fraction and is compared against the
    /// configured percentage. For example, 0.3 gives 30, which meets a threshold of 40.
    /// </summary>
    private void LocalPlayerHpChange(float ratio)
    {
        // All three must hold: the scene allows range hang-up, the player is under AI control, and
        // HP is at or below the threshold.
        if(SceneLimit(EnumSceneLimitType.RangeHangUp) && PlayerManager.playerState.IsAiControl &&
            ratio *100.0f <= Config.HangUpHPPecent)
        {
            // No potion is used while the HP marker's cooldown is running.
            if(Control.fightGUI.coldHPMarks != null && Control.fightGUI.coldHPMarks.ColdDown)
                return;

            // A potion is used only when the HP buff exists and has a positive max stack; its buff
            // level chooses the medicine.
            if(PackageManager.HP_BUFF != null && PackageManager.HP_BUFF.iMaxStack > 0)
                Control.packageManager.UseHpMedicine(true, PackageManager.HP_BUFF.iBufferLevel);
        }
    }

    /// <summary>
    /// Update is 场景显示的内部更新
    /// </summary>
    void Update () 
    {
        // Visual per-frame work: joystick input goes to the core every rendered frame, while
        // FixedUpdate handles the logic steps.
        if (sceneCore != null)
        {

            // Same guard as in FixedUpdate: stick input is forwarded only while the player has no
            // avatar object.
            if (InputManager.moveJoystick != null && PlayerManager.avatarGameObject == null)
            {
                sceneCore.JoystickInput(InputManager.moveJoystick.position.x, 
                    InputManager.moveJoystick.position.y);
            }

            // The core's render-side update runs whenever a core exists, joystick or not.
            sceneCore.Update();
        }

        // Touch filtering only applies once a camera has been found.
        if (mainCamera != null)
        {
            //当GUI开启时，隐藏点击效果
            if(Control.guiManager.IsHaveOpenGUI())
            {
                // While any GUI is open, Update leaves here. This return also skips the
                // asset-unload countdown below for that frame.
                return;
            }

            // A press inside the skill panel ends this frame's handling, also skipping the unload
            // countdown.
            if(Control.inputManager.GetMouseButtonDown(0))
            {
                if(CheckTouchZone())
                    return ;
            }

            // On a move-release, the limit area and a pending GUI-button touch both end handling.
            // The GUI-button flag is consumed so only one release is ignored.
            if (Control.inputManager.GetMouseButtonUpToMove())
			{
                if (InputManager.isInLimitArea)
                    return;

                if(isTouchGUIButton)
                {
                    isTouchGUIButton = false;
                    return;
                }
			}
        }


        // The periodic unload only runs while PlayerManager.isInScene is false, which LoginFuben
        // sets.
        if(!PlayerManager.isInScene)
        {
            // Counts down by frame time from UNLOADUNUSE. At or below zero it unloads unused
            // assets and restarts at 2 seconds. For example, at 60 fps that is about every 120
            // frames.
            if(fUnloadInter > 0)
            {
                fUnloadInter -= Time.deltaTime;
                if(fUnloadInter <= 0)
                {
                    Resources.UnloadUnusedAssets();
                    fUnloadInter = UNLOADUNUSE;
                }
            }
        }
    }

    /// <summary>
    /// Interval in seconds between Resources.UnloadUnusedAssets calls.
    /// </summary>
    private const float UNLOADUNUSE = 2.0f;
    private float fUnloadInter = UNLOADUNUSE;

	/// <summary>
	/// Forwards Unity's LateUpdate to the core when one exists.
	/// </summary>
	void LateUpdate ()
	{
        if (sceneCore != null)
        {
            sceneCore.LateUpdate();
        }
	}


    /// <summary>
    /// Returns the game object of the first unit whose strName equals name, or null when there is
    /// no core or no match.
    /// </summary>
    public GameObject GetUnitGameObjectByName(string name)
    {
        if (sceneCore == null)
            return null;


        DomeUnitCore unit = null;
        // Iterates a copy of the unit list, so changes to the core's list during the loop do not
        // break the enumeration.
        List<DomeComponentManager> units = new List<DomeComponentManager>(sceneCore.GetAllUnits());
        foreach (DomeComponentManager unitManager in units)
        {
            unit = (DomeUnitCore)unitManager;
            if (unit == null)
                continue;

            // Exact, case-sensitive string comparison; with duplicate names the first unit in core
            // order wins.
            if (name == unit.strName)
            {
                return unit.BaseGameObject;
            }
        }
        return null;

    }

    /// <summary>
    /// Set the control object 设置控制器
    /// </summary>
    /// <param name="control"> Control </param> 
    public void SetControlObject(Control control)
    {
        // Stores the controller used for SetLoadingData; see the control field.
        this.control = control;
    }

    /// <summary>
    /// Gets the name of the resource in the scene 获取场景资源名
    /// </summary>
    /// <returns> string </returns>
    public string GetResourcesName()
    {
        // Requires a live core; with none this throws.
        return sceneCore.strResources;
    }

    /// <summary>
    /// Sets the tips 设置提示名
    /// </summary>
    /// <param name="name"> string </param>
    public void SetTips(string name)
    {
        tipsName = name;
    }

    /// <summary>
    /// Gets the tips 获取提示名
    /// </summary>
    /// <returns> string </returns>
    public string GetTips()
    {
        return tipsName;
    }

    /// <summary>
    /// Determines whether  isLoadScene 场景是否加载
    /// </summary>
    /// <returns></returns>
    public bool isLoadingScene()
    {
        return isLoadScene;
    }

    /// <summary>
    /// Sets the loading scene. 设置场景的加载状态
    /// </summary>
    /// <param name="ok"> bool </param>
    public void SetLoadingScene(bool ok)
    {
        // True, which means loading has started, clears the scene music. False restores the music
        // from the core's settings and starts scene music.
        if(ok)
        {
            Control.audioManager.SetSceneMusics(null, null, EMUSIC_PLAY_MODE.EMUSIC_PLAY_RANDOM, 0);
        }
        else
        {
            // Music lists are '|'-separated names. For example, "a|b" becomes two tracks. The mode
            // byte is cast straight to EMUSIC_PLAY_MODE.
            Control.audioManager.SetSceneMusics(
                sceneCore.strBgMusic.Split(new char[]{'|'}),
                sceneCore.strSpMusic.Split(new char[]{'|'}),
                (EMUSIC_PLAY_MODE)sceneCore.bMusicMode,
                sceneCore.fMusicInterval);

            Control.audioManager.PlayMusic(EMUSIC_TYPE.EMUSIC_SCENE);
        }

        isLoadScene = ok;
    }

    /// <summary>
    /// Called once loading finishes. It sets the other-player effect option from the scene limit,
    /// then starts the fixed-step clock.
    /// </summary>
    public void OnLoadSceneOver()
    {
        // Scenes with TurnOffPlayerEffect set to 1 hide other players' skill effects and post a
        // warning chat notice; all other scenes turn them back on.
        if(SceneLimit(EnumSceneLimitType.TurnOffPlayerEffect))
        {
            Config.ShowOtherPlayerSkillEffect = false;
            ChatSystemManager.HandleLoaclMessage(S._("温馨提示:系统已默认为您关闭了其他玩家特效,您可在小助手中的系统设置界面重新开启."),
                ChatMessageChannel.Warn, 0);
        }
        else
            Config.ShowOtherPlayerSkillEffect = true;

        // Stamping lastTime here, rather than at login, keeps the loading time out of the first
        // step accumulation.
        lastTime = Utils.GetMatchTime();
        // Lets the core set its own frame counter from the current match time before any step
        // runs.
        sceneCore.ModifySelfFrameNumber(lastTime);
        // From here on, FixedUpdate steps; FreeScene turns this off again.
        hadSetLastTime = true;
    }

    /// <summary>
    /// Raises the GU event. 渲染GUI
    /// </summary>
    void OnGUI()
    {
        // Drawing only happens on repaint events; layout and input events return at once.
        if( Event.current.type != EventType.Repaint )
        {
            return;
        }

        // Depth 1 orders this GUI relative to other OnGUI callers.
        GUI.depth = 1;

        if( sceneCore == null )
        {
            return;
        }

        // The shared GUI scaling matrix is applied before the core draws its UI.
        GUI.matrix = GUIManager.gui_matrix;

        sceneCore.DrawUI();
    }

    /// <summary>
    /// Handles the instance login reply. A zero result either switches line in place or builds a
    /// new core, reads the scene layout in fixed order and starts loading.
    /// </summary>
    public void LoginFuben(Message reMsg)
    {
        isReady = false;

        // Any non-zero result stops here: nothing is read further, the current core is kept and
        // isReady stays false.
        int result = reMsg.GetShort();
        Debuger.Log("LoginFuben():result = " + result);
        // Every read below follows the server's byte order exactly; reading one field out of order
        // shifts all fields after it.
        if (result != 0)
        {
            return;
        }

        // false selects the instance (Fuben) message set for frame requests, role requests and the
        // frame update handler.
        PlayerManager.isInScene = false;

        // These four fields are common to both branches: player refid, scene base id, scene refid
        // and line number.
        int playerid = reMsg.GetInt();
        int serverSceneID = reMsg.GetInt();
        uint sceneid = (uint)reMsg.GetLong();
        int line = reMsg.GetShort();

        // Same scene id in a plain or wild scene means a line change: the existing core and its
        // units are kept and only the line data is refreshed.
        if(sceneCore != null && sceneCore.iBaseId == serverSceneID)
        {
            if(sceneCore.eSceneType == ESceneType.EScene ||
                sceneCore.eSceneType == ESceneType.EWild)
            {
                sceneCore.iBaseId = serverSceneID;
                sceneCore.uRefid = sceneid;
                sceneCore.iLine = line;
                sceneCore.ChangeLine();
                sceneCore.LocalPlayerId = playerid;
                // The local player state is re-added to the updated core.
                sceneCore.AddUnit(PlayerManager.playerState);
                // Team id and camp are read and discarded in this branch only to keep the read
                // position aligned for the create time that follows.
                reMsg.GetLong();
                reMsg.GetShort();
                sceneCore.fCreateTime = reMsg.GetLong();//创建时间
                sceneCore.iCreateServerFrameNumber = reMsg.GetInt();//创建时间帧序号
                // Tells the actor manager the line change is complete; no loading screen is
                // started in this branch.
                Control.actorManager.HandleFinishChangeLine();
                return;
            }
        }

        // A new scene needs everything from the previous one released first, including the old
        // core's data.
        FreeScene();
        // The new core replaces the static one; the delegates below bind it to the fight GUI and
        // to this manager.
        sceneCore = new DomeSceneCore(false);

        // Uses += on the new core's events, so handlers registered on the old core do not carry
        // over.
        sceneCore.localPlayHitDelegate += new DomeSceneCore.LocalPlayerHitDelegate(Control.fightGUI.LocalPlayerHitDelegate);
        sceneCore.localPlayAttackDelegate += new DomeSceneCore.LocalPlayerAttackDelegate(Control.fightGUI.ColdSkill);
        sceneCore.unitRemoveDelegate = new DomeSceneCore.UnitRemoveDelegate(UnitRemoved);
        sceneCore.notFoundRoleDelegate = new DomeSceneCore.NotFoundRoleDelegate(HandleRequestRole);

        // Identity fields go in before the remaining layout is read.
        sceneCore.LocalPlayerId = playerid;
        sceneCore.iBaseId = serverSceneID;
        sceneCore.uRefid = sceneid;
        sceneCore.iLine = line;

        // Team id and camp come before the create time in the instance layout. They are later used
        // for the local player's born record.
        Int64 lTeamId = reMsg.GetLong();
        int iCamp = reMsg.GetShort();
        // The regen component is added only on the instance path.
        sceneCore.AddComponent<RegenManagerComponent>();
        sceneCore.fCreateTime = reMsg.GetLong();//创建时间
        sceneCore.iCreateServerFrameNumber = reMsg.GetInt();//创建时间帧序号
        sceneCore.iStartPartition = reMsg.GetInt();
        sceneCore.strName = reMsg.GetString();
        sceneCore.eSceneType = (ESceneType)reMsg.GetByte();
        sceneCore.bSmallType = reMsg.GetByte();
        sceneCore.strResources = reMsg.GetString();
        // Born position and then born direction, three floats each. The instance layout carries a
        // direction; the scene layout does not.
        sceneCore.bornPos = new Vector3(reMsg.GetFloat(), reMsg.GetFloat(), reMsg.GetFloat());
        sceneCore.bornDir = new Vector3(reMsg.GetFloat(), reMsg.GetFloat(), reMsg.GetFloat());
        sceneCore.iWidth = reMsg.GetInt();
        sceneCore.iHeight = reMsg.GetInt();
        sceneCore.fAbsoluteHeight = reMsg.GetFloat();
        sceneCore.fCameraAngle = reMsg.GetFloat();
        sceneCore.fCameraDis = reMsg.GetFloat();
        sceneCore.bMusicMode = reMsg.GetByte();
        sceneCore.fMusicInterval = reMsg.GetShort();
        sceneCore.strScript = reMsg.GetString();
        sceneCore.strBgMusic = reMsg.GetString();
        sceneCore.strSpMusic = reMsg.GetString();

        // Death, HP, chat, boss-area and event handlers are attached only here, so open scenes get
        // none of the death or HP reactions.
        sceneCore.unitDeathDelegate += new DomeSceneCore.UnitDeathDelegate(SceneUnitDeath);
        sceneCore.localPlayHpDelegate += new DomeSceneCore.LocalPlayerHpDelegate(LocalPlayerHpChange);
        sceneCore.unitChatDelegate += new DomeSceneCore.SceneUnitChat(UnitChat);
        sceneCore.enterBossAreaDelegate += new DomeSceneCore.EnterBossAreaDelegate(Control.audioManager.OnEnterBossArea);

        sceneCore.eventSyncDelegate += new DomeSceneCore.SceneEventSyncDelegate(SceneEventSync);

        // Chapter is resolved from the scene base id for use elsewhere.
        iCurrChapterId = FubenManager.GetCheckpointChapter(sceneCore.iBaseId);

        Debuger.Log("LoginFuben():serverSceneID = " + sceneCore.iBaseId);
        Debuger.Log("LoginFuben():sceneID = " + sceneCore.uRefid);
        Debuger.Log("LoginFuben():iStartPartition = " + sceneCore.iStartPartition);
        Debuger.Log("LoginFuben():bornPos = " + sceneCore.bornPos);

        Debuger.Log("LoginFuben():sceneResources = " + sceneCore.strResources);
        Debuger.Log("LoginFuben():iCurrServerFrameNumber = " + sceneCore.iCurrServerFrameNumber);
        Debuger.Log("LoginFuben():iCurrSelfFrameNumber = " + sceneCore.iCurrSelfFrameNumber);

        // Builds the local player's born record from the cached player profile, not from the
        // message. HP and energy start at their maximum.
        MilitaryBornSync playerUnit = new MilitaryBornSync();
        playerUnit.bigType = EUnitType.EPlayer;
        playerUnit.strName = PlayerManager.player.strName;

        playerUnit.strModelName = PlayerManager.player.strBaseModel;
        playerUnit.elements = PlayerManager.player.element;
        playerUnit.iRealId = sceneCore.LocalPlayerId;
        playerUnit.iBaseId = (int)PlayerManager.player.id;
        // Camp is narrowed to short and team id comes from the reply.
        playerUnit.iCamp = (short)iCamp;
        playerUnit.iTeamId = lTeamId;

        // A new combat part seeds move speed as both current and base, so the two start equal.
        playerUnit.combatPart = new CombatPartComponent();
        playerUnit.combatPart.fMoveSpeed = PlayerManager.player.fMoveSpeed;
        playerUnit.combatPart.fBaseMoveSpeed = PlayerManager.player.fMoveSpeed;
        playerUnit.combatPart.iCurrHp = PlayerManager.player.iMaxHp;
        playerUnit.combatPart.iMaxHp = PlayerManager.player.iMaxHp;
        playerUnit.combatPart.iCurrEnergy = PlayerManager.player.iMaxEnergy;
        playerUnit.combatPart.iMaxEnergy = PlayerManager.player.iMaxEnergy;

        // A copy of the core's born position; the direction is given as Euler angles.
        playerUnit.bornPos = new Vector3(sceneCore.bornPos.x, sceneCore.bornPos.y, sceneCore.bornPos.z);
        playerUnit.bornDir = sceneCore.bornDir;
        playerUnit.isEulerAngles = true;

        // The asset manager spawns the local player from this record once assets allow.
        Control.assetManager.SetLocalPlayerAsset(playerUnit);

        // Skill data is loaded only on the instance path.
        Control.skillManager.LoadSkillInfosFromDat();

        // Needs eSceneType and strResources, read above, to pick the limit row and loading
        // background.
        InitSceneLimitData();
        // Reset before loading starts; loading code outside this file sets it again.
        Control.sceneManager.isLoadingSceneCompleted = false;
        // Starts scene loading for the resource name just read. A -1 argument is passed as the
        // third value.
        control.SetLoadingData(Control.LOADTYPE_SCENE, sceneCore.strResources, -1);

        Resource.curLoadingTips = Resource.GetLoadingTips();
    }

    /// <summary>
    /// Handles the open-scene login reply. It follows LoginFuben's structure with a shorter layout
    /// and fewer handlers.
    /// </summary>
    public void LoginScene(Message msg)
    {
        isReady = false;

        int result = msg.GetShort();

        if( result != 0 )
        {
            return;
        }

        // true selects the scene message set for requests and frame updates.
        PlayerManager.isInScene = true;

        int playerid = msg.GetInt();
        int serverSceneID = msg.GetInt();
        uint sceneid = (uint)msg.GetLong();
        int line = msg.GetShort();

        // Line-change path as in LoginFuben. Here the base id is not reassigned because it already
        // matches.
        if (sceneCore != null && sceneCore.iBaseId == serverSceneID)
        {
            if(sceneCore.eSceneType == ESceneType.EScene ||
                sceneCore.eSceneType == ESceneType.EWild)
            {
                sceneCore.uRefid = sceneid;
                sceneCore.iLine = line;
                sceneCore.ChangeLine();
                sceneCore.LocalPlayerId = playerid;
                sceneCore.AddUnit(PlayerManager.playerState);
                // The scene layout has no team or camp fields, so create time follows the line
                // number directly.
                sceneCore.fCreateTime = msg.GetLong();//创建时间
                sceneCore.iCreateServerFrameNumber = msg.GetInt();//创建时间帧序号
                Control.actorManager.HandleFinishChangeLine();
                return;
            }
        }

        // Full rebuild: release the previous scene, then construct a fresh core.
        FreeScene();

        sceneCore = new DomeSceneCore(false);
        sceneCore.iLine = line;
        sceneCore.LocalPlayerId = playerid;
        // Only role lookup, event sync, unit removal and chat are hooked here. Death, HP, hit and
        // attack delegates are not attached in open scenes.
        sceneCore.notFoundRoleDelegate += new DomeSceneCore.NotFoundRoleDelegate(HandleRequestRole);
        sceneCore.eventSyncDelegate += new DomeSceneCore.SceneEventSyncDelegate(SceneEventSync);
        sceneCore.unitRemoveDelegate += new DomeSceneCore.UnitRemoveDelegate(UnitRemoved);
        sceneCore.unitChatDelegate += new DomeSceneCore.SceneUnitChat(UnitChat);

        sceneCore.iBaseId = serverSceneID;
        sceneCore.uRefid = sceneid;

        // Field order here differs from LoginFuben: no team, camp or regen component, and no born
        // direction after the born position.
        sceneCore.fCreateTime = msg.GetLong();//创建时间
        sceneCore.iCreateServerFrameNumber = msg.GetInt();//创建时间帧序号
        sceneCore.iStartPartition = msg.GetInt();
        sceneCore.strName = msg.GetString();
        sceneCore.eSceneType = (ESceneType)msg.GetByte();
        sceneCore.bSmallType = msg.GetByte();
        sceneCore.strResources = msg.GetString();
        // Only the position is read, so bornDir keeps the new core's default.
        sceneCore.bornPos = new Vector3(msg.GetFloat(), msg.GetFloat(), msg.GetFloat());
        sceneCore.iWidth = msg.GetInt();
        sceneCore.iHeight = msg.GetInt();
        sceneCore.fAbsoluteHeight = msg.GetFloat();
        sceneCore.fCameraAngle = msg.GetFloat();
        sceneCore.fCameraDis = msg.GetFloat();
        sceneCore.bMusicMode = msg.GetByte();
        sceneCore.fMusicInterval = msg.GetShort();
        sceneCore.strScript = msg.GetString();
        sceneCore.strBgMusic = msg.GetString();
        sceneCore.strSpMusic = msg.GetString();

        iCurrChapterId = FubenManager.GetCheckpointChapter(sceneCore.iBaseId);

        Debuger.Log("SetSceneData():serverSceneID = " + sceneCore.iBaseId);
        Debuger.Log("SetSceneData():sceneID = " + sceneCore.uRefid);
        Debuger.Log("SetSceneData():iStartPartition = " + sceneCore.iStartPartition);
        Debuger.Log("SetSceneData():bornPos = " + sceneCore.bornPos);

        // Local player born record built from the cached profile, with full HP and energy.
        MilitaryBornSync playerUnit = new MilitaryBornSync();
        playerUnit.iRealId = sceneCore.LocalPlayerId;
        playerUnit.iBaseId = (int)PlayerManager.player.id;
        playerUnit.bigType = EUnitType.EPlayer;
        playerUnit.strName = PlayerManager.player.strName;

        playerUnit.strModelName = PlayerManager.player.strBaseModel;
        playerUnit.elements = PlayerManager.player.element;

        // Camp is fixed at 1 in open scenes instead of coming from the reply.
        playerUnit.iCamp = 1;

        playerUnit.combatPart = new CombatPartComponent();
        playerUnit.combatPart.fMoveSpeed = PlayerManager.player.fMoveSpeed;
        playerUnit.combatPart.fBaseMoveSpeed = PlayerManager.player.fMoveSpeed;
        playerUnit.combatPart.iCurrHp = PlayerManager.player.iMaxHp;
        playerUnit.combatPart.iMaxHp = PlayerManager.player.iMaxHp;
        playerUnit.combatPart.iCurrEnergy = PlayerManager.player.iMaxEnergy;
        playerUnit.combatPart.iMaxEnergy = PlayerManager.player.iMaxEnergy;

        playerUnit.bornPos = new Vector3(sceneCore.bornPos.x, sceneCore.bornPos.y, sceneCore.bornPos.z);
        playerUnit.bornDir = sceneCore.bornDir;
        playerUnit.isEulerAngles = true;

        Control.assetManager.SetLocalPlayerAsset(playerUnit);

        // Same post-login order as the instance path: limits, completion flag, then loading.
        InitSceneLimitData();
        Control.sceneManager.isLoadingSceneCompleted = false;
        control.SetLoadingData(Control.LOADTYPE_SCENE, sceneCore.strResources, -1);
        Resource.curLoadingTips = Resource.GetLoadingTips();
    }

    /// <summary>
    /// Converts each unit in an instance frame update into a MilitaryBornSync and queues it for
    /// spawning. Safe zones are built directly instead.
    /// </summary>
    public void LoadFubenUnits(FrameUpdateRes res)
    {
        // Null units are skipped, and the remaining index order is kept.
        int count = res.UnitsLength;
        for (int index = 0; index < count; index++)
        {
            FrameUpdateResUnit unit = res.GetUnits(index);

            if (unit == null)
                continue;

            FrameUpdateResUnitData basic = unit.UnitData;
            MilitaryBornSync born = new MilitaryBornSync();

            // The unit refid becomes the record's real id, and the flatbuffer attribute block is
            // copied by SetAttr.
            born.iRealId = unit.UnitRefid;
            born.strName = unit.UnitName;
            born.SetAttr(unit.UnitAttr);

            if (basic != null)
            {
                born.iBaseId = basic.Baseid;
                born.iBaseSeed = basic.Baseseed;
                born.bigType = (EUnitType)basic.Basetype;
                // The instance path sets the ability type as smallType; LoadSceneUnits does not.
                born.smallType = basic.Abilitytype;
                born.iCamp = basic.Campid;
                born.iLevel = basic.Level;
                born.iTeamId = basic.Teamid;
                born.bProfession = basic.Classid;
                born.fSize = basic.Scale;

                int iconId = basic.Avatarid;
                int resId = basic.ModelJichu;

                // Icon and model ids are turned into resource names through the resource table.
                born.strIcon = Resource.GetResourceName(iconId);
                born.strModelName = Resource.GetResourceName(resId);

                // Head, body and weapon base models are added with an empty category, and player
                // dresses are layered on top later.
                born.elements = new Dictionary<string, CharacterElement>();
                CharacterDownloader.ModifyCharacterElement(ref born.elements, Resource.GetResourceName(basic.ModelToubu), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref born.elements, Resource.GetResourceName(basic.ModelShenti), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref born.elements, Resource.GetResourceName(basic.ModelWuqi), string.Empty);
                
                born.IsNewBorn = basic.IsNewborn;
                born.IsDead = basic.IsDead;
                // Positions and directions arrive as integers in thousandths. For example, PosX
                // 12345 becomes 12.345. Height is left at 0 here.
                born.bornPos = new Vector3(basic.PosX / 1000.0f, 0, basic.PosZ / 1000.0f);
                born.bornDir = new Vector3(basic.DirX / 1000.0f, 0, basic.DirZ / 1000.0f);

                // A statue with an empty model name gets the literal name "null", so the model
                // name is never empty.
                if(born.bigType == EUnitType.EStatue && born.strModelName.Length < 1)
                    born.strModelName = "null";
            }

            // Player-only display data: VIP, camp, magic weapon, star levels, guild, titles,
            // dresses and mount.
            FrameUpdateResUnitPlayer player = unit.Player;
            if(player != null)
            {
                born.isFreshman = (player.Freshman == 1);
                born.bVipLevel = (byte)player.VipLevel;
                born.bProfessionCamp = (byte)player.Camp;
                born.strCampDuty = player.CampPos;
                born.strMagicWeaponModel = player.FabaoMoxing;
                born.sMagicWeaponLevel = player.FabaoPinjie;
                born.iWeaponStarLevel = player.WeaponStarLevel;
                born.iClothStarLevel = player.EquipStarLevel;

                FrameUpdateResUnitGuild guild = player.Guild;
                if(guild != null)
                {
                    born.lGuildId = guild.GuildId;
                    born.strGuildName = guild.GuildName;
                    born.strGuildDuty = guild.ZhiweiName;
                    born.iGuildFlag = guild.ZhanqiId;
                    born.strGuildFlagIcon = guild.ZhanqiIcon;
                }

                // Title arrays are sized to the message count; 0 leaves empty arrays.
                int len = player.TitlesLength;
                born.strTitleName = new string[len];
                born.strTitleIcon = new string[len];
                for(int i=0; i<len; ++i)
                {
                    FrameUpdateResUnitTitle sTitle = player.GetTitles(i);
                    born.strTitleName[i] = sTitle.Name;
                    born.strTitleIcon[i] = sTitle.Icon;
                }

                len = player.DressesLength;
                // Non-statues take every dress. Statues skip the cb and xy categories.
                if (born.bigType != EUnitType.EStatue)
                {
                    for (int i = 0; i < len; ++i)
                    {
                        FrameUpdateResUnitDress sDress = player.GetDresses(i);
                        CharacterDownloader.ModifyCharacterElement(ref born.elements,
                            sDress.Model,
                            CharacterElement.GetElementCategory(sDress.BuWei));
                    }
                }
                else
                {
                    for (int i = 0; i < len; ++i)
                    {
                        FrameUpdateResUnitDress sDress = player.GetDresses(i);
                        string m_name = CharacterElement.GetElementCategory(sDress.BuWei);
                        // For statues, dresses in the cb or xy categories are not applied.
                        if (m_name == "cb" || m_name == "xy")
                            continue;
                        CharacterDownloader.ModifyCharacterElement(ref born.elements,
                            sDress.Model,
                            CharacterElement.GetElementCategory(sDress.BuWei));
                    }
                }

                // A mount block creates a mount born record tied to this unit through lBrushCast,
                // with the mount guid as its real id.
                if (player.Mount != null)
                {
                    born.mountBorn = new MountBornSync();
                    born.mountBorn.lBrushCast = unit.UnitRefid;
                    born.mountBorn.iRealId = player.Mount.Guid;
                    born.mountBorn.iLevel = player.Mount.Level;
                    born.mountBorn.strModelName = player.Mount.Model;
                    born.mountBorn.strSkinTex = player.Mount.Texture;
                    born.mountBorn.InitVisualNames(player.Mount.OpenEffect);

                    int countOfMountEffects = player.Mount.EffectsLength;
                    born.mountBorn.extraVisualName = new string[countOfMountEffects];
                    born.mountBorn.extraVisualBones = new string[countOfMountEffects];
                    for (int idx=0; idx<countOfMountEffects; ++idx)
                    {
                        FrameUpdateResUnitMountEffect effect = player.Mount.GetEffects(idx);
                        born.mountBorn.extraVisualName[idx] = effect.Name;
                        born.mountBorn.extraVisualBones[idx] = effect.Pos;
                    }
                }
            }

            // Each bonus is appended to the record's combat part, with its type cast to
            // EnumAttrType and char. true is passed as the last argument.
            int bonusCount = unit.BonusesLength;
            for (int i = 0; i < bonusCount; ++i)
            {
                FrameUpdateResUnitBonus bonus = unit.GetBonuses(i);
                born.combatPart.AppendAttrBonus(bonus.BonusRefid, (EnumAttrType)bonus.AttrType,
                    bonus.BonusValue, (char)bonus.BonusType, true);
            }

            // Marks the record describing the local player so spawning treats it as the player's
            // own data.
            if (born.iRealId == sceneCore.LocalPlayerId)
                born.isSetLocalPlayerData = true;

            // Pets take a master id and a variation flag, and their colour bytes are scaled to
            // 0..1.
            FrameUpdateResUnitPet pet = unit.Pet;
            if (pet != null)
            {
                born.iMaster = pet.MasterId;
                born.isNormalPet = (pet.Variation == 0);
                // For example, ColorR 255 becomes 1.0 and 128 becomes about 0.502.
                born.skinColor = new Color(pet.ColorR / 255.0f, pet.ColorG / 255.0f, pet.ColorB / 255.0f, pet.ColorA / 255.0f);
            }

            FrameUpdateResUnitNpc npc = unit.Npc;
            if (npc != null)
            {
                born.talk = npc.Talk;
                born.func_flags = npc.FuncArgs;
                born.function = npc.Function;
            }

            // Towers use one value for both the damage visual and the death visual.
            FrameUpdateResUnitTower tower = unit.Tower;
            if (tower != null)
            {
                born.idamageVisual = tower.PohuaiGuangxiao;
                born.iDeathVisual = tower.PohuaiGuangxiao;
            }

            // Skill ids are copied and each skill's visuals are preloaded before the unit is
            // spawned.
            int skillLen = unit.SkillsLength;
            born.skills = new int[skillLen];
            for (int i = 0; i < skillLen; ++i)
            {
                born.skills[i] = unit.GetSkills(i);               
                Control.skillManager.LoadSkillVisual(born.skills[i]);
            }

            // Monsters then take template fields from the monster table, overwriting size,
            // textures and visuals set above.
            if (born.bigType == EUnitType.EMonster)
            {
                ModifyMonsterData(ref born);
            }

            // Born, idle, normal-death and crit-death visuals are preloaded. Idle entries of -1
            // mean none and are skipped.
            Control.skillManager.LoadVisual(born.iBornVisual);

            if (born.iBlindVisual != null)
            {
                for (int i = 0; i < born.iBlindVisual.Length; i++)
                {
                    if (born.iBlindVisual[i] == -1)
                        continue;
                    Control.skillManager.LoadVisual(born.iBlindVisual[i]);
                }
            }

            Control.skillManager.LoadVisual(born.iNormalDeathVisual);
            Control.skillManager.LoadVisual(born.iCritDeathVisual);

            // Safe zones do not go through the asset manager. A zone object is built from the base
            // id and wrapped as a simple unit.
            if (born.bigType == EUnitType.ESafeZone)
            {
                if (basic != null)
                {
                    // The unit is built only when a zone object was produced and the basic block
                    // exists.
                    GameObject go = FieldManager.BuildSafezoneGo(basic.Baseid);
                    if (go)
                        DomeUnitBuilder.BuildSimpleUnit(born.iRealId, born.bigType, go, born.smallType);
                }
            }
            else
            {
                // All other unit types are queued with the asset manager for spawning.
                Control.assetManager.SetActorBornAsset(born);
            }
        }
    }

    /// <summary>
    /// Open-scene version of LoadFubenUnits. It reads the same basic, player, pet and NPC blocks,
    /// without bonuses, skills, towers, monster merging, statue rules or safe zones.
    /// </summary>
    public void LoadSceneUnits(flatmsg.scenemsg.FrameUpdateRes res)
    {
        int count = res.UnitsLength;
        for (int index = 0; index < count; index++)
        {
            flatmsg.scenemsg.FrameUpdateResUnit unit = res.GetUnits(index);

            if (unit == null)
                continue;

            FrameUpdateResUnitData basic = unit.UnitData;
            MilitaryBornSync born = new MilitaryBornSync();

            born.iRealId = unit.UnitRefid;
            born.strName = unit.UnitName;
            born.SetAttr(unit.UnitAttr);

            // The same fields as the instance path except smallType, which is not read here.
            if (basic != null)
            {
                born.iBaseId = basic.Baseid;
                born.iBaseSeed = basic.Baseseed;
                born.bigType = (EUnitType)basic.Basetype;
                born.iCamp = basic.Campid;
                born.iLevel = basic.Level;
                born.iTeamId = basic.Teamid;
                born.bProfession = basic.Classid;
                born.fSize = basic.Scale;

                int iconId = basic.Avatarid;
                int resId = basic.ModelJichu;

                born.strIcon = Resource.GetResourceName(iconId);
                born.strModelName = Resource.GetResourceName(resId);

                born.elements = new Dictionary<string, CharacterElement>();
                CharacterDownloader.ModifyCharacterElement(ref born.elements, Resource.GetResourceName(basic.ModelToubu), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref born.elements, Resource.GetResourceName(basic.ModelShenti), string.Empty);
                CharacterDownloader.ModifyCharacterElement(ref born.elements, Resource.GetResourceName(basic.ModelWuqi), string.Empty);

                born.IsNewBorn = basic.IsNewborn;
                born.IsDead = basic.IsDead;
                born.bornPos = new Vector3(basic.PosX / 1000.0f, 0, basic.PosZ / 1000.0f);
                born.bornDir = new Vector3(basic.DirX / 1000.0f, 0, basic.DirZ / 1000.0f);
            }

            // Player data is copied the same way. Every dress is applied, with no statue filter.
            FrameUpdateResUnitPlayer player = unit.Player;
            if(player != null)
            {
                born.isFreshman = (player.Freshman == 1);
                born.bProfessionCamp = (byte)player.Camp;
                born.strCampDuty = player.CampPos;
                born.strMagicWeaponModel = player.FabaoMoxing;
                born.sMagicWeaponLevel = player.FabaoPinjie;
                born.bVipLevel = (byte)player.VipLevel;
                born.iWeaponStarLevel = player.WeaponStarLevel;
                born.iClothStarLevel = player.EquipStarLevel;

                FrameUpdateResUnitGuild guild = player.Guild;
                if(guild != null)
                {
                    born.lGuildId = guild.GuildId;
                    born.strGuildName = guild.GuildName;
                    born.strGuildDuty = guild.ZhiweiName;
                    born.iGuildFlag = guild.ZhanqiId;
                    born.strGuildFlagIcon = guild.ZhanqiIcon;
                }

                int len = player.TitlesLength;
                born.strTitleName = new string[len];
                born.strTitleIcon = new string[len];
                for(int i=0; i<len; ++i)
                {
                    FrameUpdateResUnitTitle sTitle = player.GetTitles(i);
                    born.strTitleName[i] = sTitle.Name;
                    born.strTitleIcon[i] = sTitle.Icon;
                }

                // Dresses are layered onto the base elements by category.
                len = player.DressesLength;
                for(int i=0; i<len; ++i)
                {
                    FrameUpdateResUnitDress sDress = player.GetDresses(i);
                    CharacterDownloader.ModifyCharacterElement(ref born.elements,
                        sDress.Model,
                        CharacterElement.GetElementCategory(sDress.BuWei));
                }

                if(player.Mount != null)
                {
                    born.mountBorn = new MountBornSync();
                    born.mountBorn.lBrushCast = unit.UnitRefid;
                    born.mountBorn.iRealId = player.Mount.Guid;
                    born.mountBorn.iLevel = player.Mount.Level;
                    born.mountBorn.strModelName = player.Mount.Model;
                    born.mountBorn.strSkinTex = player.Mount.Texture;
                    born.mountBorn.InitVisualNames(player.Mount.OpenEffect);

                    int countOfMountEffects = player.Mount.EffectsLength;
                    born.mountBorn.extraVisualName = new string[countOfMountEffects];
                    born.mountBorn.extraVisualBones = new string[countOfMountEffects];
                    for (int idx=0; idx<countOfMountEffects; ++idx)
                    {
                        FrameUpdateResUnitMountEffect effect = player.Mount.GetEffects(idx);
                        born.mountBorn.extraVisualName[idx] = effect.Name;
                        born.mountBorn.extraVisualBones[idx] = effect.Pos;
                    }
                }
            }

            FrameUpdateResUnitPet pet = unit.Pet;
            if (pet != null)
            {
                born.iMaster = pet.MasterId;
                born.isNormalPet = (pet.Variation == 0);
                born.skinColor = new Color(pet.ColorR / 255.0f, pet.ColorG / 255.0f, pet.ColorB / 255.0f, pet.ColorA / 255.0f);
            }

            FrameUpdateResUnitNpc npc = unit.Npc;
            if (npc != null)
            {
                born.talk = npc.Talk;
                born.func_flags = npc.FuncArgs;
                born.function = npc.Function;
            }

            // Flags the local player's own record, as in the instance path.
            if (born.iRealId == sceneCore.LocalPlayerId)
                born.isSetLocalPlayerData = true;

            // Every unit, whatever its type, goes to the asset manager.
            Control.assetManager.SetActorBornAsset(born);
        }
    }

    /// <summary>
    /// Tears down the current scene. It clears per-scene caches, actors, NPCs, GUI, audio, guide
    /// data and core data, then unloads assets and forces a GC. Both login paths and
    /// HandleCreateRole call it before building a new core.
    /// </summary>
    public void FreeScene()
    {
        isCompleteFuBen = false;
        // The per-scene dictionaries are cleared in place; the monster template cache is cleared
        // too, so LoadMonster re-reads it for the next scene.
        sceneMonsters.Clear();
        dropModels.Clear();
        resAttrsSycns.Clear();
        monsters.Clear();
        // All actors and NPCs are removed before the core frees its own data further down.
        Control.actorManager.DeleteAllActor();
        Control.npcManager.DelAllNPC();

        iReliveTime = 0;

        // Skill data, the joystick, all open GUI and all audio are released next.
        Control.skillManager.FreeSkillDatas();
        Control.inputManager.SetJoystickObject(false);
        Control.guiManager.CloseAllGUI();
        Control.audioManager.ClearAllAudio();

        TeamManager.needToGetInviteData = true;

        // Pending born requests are dropped so no actor from the old scene spawns into the new
        // one.
        Control.assetManager.ClearBornQueue();

        Control.myGuideManager.FreeData();

        ActorManager.allDropActor.Clear();

        ReliveGUI.iCurrReliveTime = 0;

        MilitaryBornSync.needFindMaster.Clear();

        ChatBubbleGUI.Instance.UnRegisterAll(ChatMessageChannel.Unit);

        // The core's data is freed only if a core exists. The static reference itself is kept
        // until it is replaced.
        if (sceneCore != null)
        {
            PlayerManager.playerPos = null; //As pos isn't belongs to components, it can't be free by sceneCore.FreeData
            sceneCore.FreeData();
        }
        PlayerManager.hadInitSkillData = false;

        // Stops FixedUpdate stepping until OnLoadSceneOver runs for the next scene.
        hadSetLastTime = false;

        Control.athleticsTeamManager.ExitAthletics();

        Control.fightGUI.FreeScene();

        AssetManager.Instance.FreeAssetLoad();

        // Runs after every release above, so the freed assets can be collected.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Overwrites display fields on a monster born record with the template whose lActorId equals
    /// the record's iBaseId. With no template the record is left as it is.
    /// </summary>
    private void ModifyMonsterData(ref MilitaryBornSync unit)
    {
        if (unit == null)
            return;

        // Without a loaded template table (see LoadMonster) this lookup always fails and nothing
        // changes.
        if (monsters.ContainsKey(unit.iBaseId))
        {
            Monster monster = monsters[unit.iBaseId];
            if (monster == null)
                return;
            unit.fSize = monster.fSize;
            unit.strSkinTex = monster.strSkinTex;
            unit.iBlindVisual = monster.iBlindVisual;
            unit.iBornAction = monster.iBornAction;
            unit.iBornAction = monster.iBornAction;
            unit.iBornVisual = monster.iBornVisual;
            unit.iHitVisual = monster.iHitVisual;
            unit.iNormalDeathVisual = monster.iNormalDeathVisual;
            unit.iCritDeathVisual = monster.iCritDeathVisual;
            unit.skinColor = monster.skinColor;
            unit.strSkinTex = monster.strSkinTex;
            unit.strAiScript = monster.strAi;
        }
    }

    /// <summary>
    /// Loads monster templates if needed, then the scene spawn table rows that belong to the
    /// current scene.
    /// </summary>
    public void LoadSceneMonster()
    {
        if (sceneCore == null)
            return;

        // The template cache is filled before spawn rows are read, so monster records can be
        // matched later.
        LoadMonster();

        // Rows are read one after another, so every field of a row is consumed even when the row
        // is later skipped.
        FileIO file = Resource.ReadTable("ti_guanqia_guaiwu.dat", true);
        if (file != null)
        {
            // Row count is a short at the start of the table.
            int len = file.GetShort();
            for (int i = 0; i < len; i++)
            {
                SceneMonster sMonster = new SceneMonster();
                sMonster.iScene = file.GetInt();
                sMonster.iActorId = file.GetInt();
                sMonster.iEventId = file.GetInt();
                sMonster.iFenQu = file.GetByte();
                sMonster.iXuhao = file.GetByte();
                // Two ints are read and discarded to keep later fields aligned.
                file.GetInt();
                file.GetInt();
                sMonster.iTempleteId = file.GetInt();
                sMonster.strName = file.GetString();
                sMonster.bornPos = new Vector3(file.GetFloat(), file.GetFloat(), file.GetFloat());
                sMonster.dir = new Vector3(file.GetFloat(), file.GetFloat(), file.GetFloat());
                sMonster.iBornTime = file.GetShort();
                sMonster.fBornDuration = file.GetFloat();
                sMonster.strEvents = file.GetString();
                sMonster.strAi = file.GetString();
                sMonster.strXuluo = file.GetString();

                // Rows for other scenes are dropped only after being fully read, which keeps the
                // read position correct.
                if (sceneCore.iBaseId != sMonster.iScene)
                {
                    continue;
                }
                // Actor ids must be unique within a scene. A repeat, or a second call without
                // FreeScene, makes Dictionary.Add throw ArgumentException.
                sceneMonsters.Add(sMonster.iActorId, sMonster);
            }
            file.Close();
        }
    }

    //读取场景怪物
    private void LoadMonster()
    {
        // Templates are read only while the cache is empty, so they load once per scene after
        // FreeScene clears them.
        if (monsters.Count <= 0)
        {
            // Most columns are read only to advance past them. The kept ones are id, name, model,
            // slow flag, camp, ranges, AI, event, size, texture and visuals.
            FileIO file = Resource.ReadTable("ti_guaiwu.dat", true);
            if (file != null)
            {
                int len = file.GetShort();
                for (int i = 0; i < len; i++)
                {
                    Monster newMonster = new Monster();
                    newMonster.lActorId = file.GetInt();//id
                    // Every discarded read must stay in table column order; removing one misaligns
                    // every following field.
                    file.GetShort();//id---30000
                    newMonster.strName = file.GetString();//名字
                    file.GetInt();//头像
                    newMonster.strModel = Resource.GetResourceName(file.GetInt());//模型
                    file.GetShort();//等级
                    file.GetByte();//人种
                    file.GetByte();//类型
                    newMonster.slowFlag = file.GetByte() == 1;//慢半拍
                    file.GetByte();
                    newMonster.iCamp = file.GetByte();//阵营
                    // A run of twenty-four ints read only to advance past them.
                    file.GetInt();//属性
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    file.GetInt();
                    newMonster.fAlertRange = file.GetFloat();//警戒范围
                    newMonster.fCharseRange = file.GetFloat();//追击距离
                    file.GetInt();//技能组
                    file.GetInt();//掉落道具
                    file.GetFloat();//固定掉落
                    file.GetString();
                    file.GetFloat();
                    newMonster.strAi = file.GetString();//AI
                    newMonster.bAiSpeed = file.GetByte();//AI速率
                    newMonster.iEvent = file.GetInt();//事件
                    file.GetString();
                    file.GetFloat();
                    file.GetString();
                    // Scale, texture and the idle visual group feed ModifyMonsterData and the
                    // visual preloads in LoadFubenUnits.
                    newMonster.fSize = file.GetFloat();//比例
                    newMonster.strSkinTex = Resource.GetResourceName(file.GetInt());//材质
                    newMonster.InitBlindVisual(file.GetString());//待机特效组
                    file.GetFloat();
                    file.GetFloat();
                    newMonster.iHitVisual = file.GetInt();//受击特效       
                    newMonster.iBornVisual = file.GetInt();//出生特效
                    newMonster.iBornAction = file.GetInt();//出生动作 
                    newMonster.iNormalDeathVisual = file.GetInt();//死亡特效
                    newMonster.iCritDeathVisual = file.GetInt();
                    // Four shorts scaled by 255. For example, 255 becomes 1.0, which gives the
                    // template's skin colour.
                    newMonster.skinColor = new Color(file.GetShort() / 255f, file.GetShort() / 255f, file.GetShort() / 255f, file.GetShort() / 255f);
                    // Template ids must be unique; a repeat throws from Dictionary.Add.
                    monsters.Add(newMonster.lActorId, newMonster);
                }
                file.Close();
            }
        }
    }

    /// <summary>
    /// Entry point for scene event data; it only loads the wall table.
    /// </summary>
    public void LoadSceneEvenes()
    {
        LoadSceneBlocks();
    }

    //读取场景事件墙
    private void LoadSceneBlocks()
    {
        // Needs a core because walls are stored in its sceneWallData and filtered by its base id.
        if (sceneCore == null)
            return;

        // Each row is fully read, including the trailing note, before the scene filter runs.
        FileIO file = Resource.ReadTable("ti_guanqia_kongqiqiang.dat", true);
        if (file != null)
        {
            int len = file.GetShort();
            for (int i = 0; i < len; i++)
            {
                SceneWall block = new SceneWall();
                int iScene = file.GetInt();//场景ID
                block.iEventId = file.GetInt();//事件ID
                file.GetInt();//分区ID
                block.iEnableEvent = file.GetInt();//开启事件
                block.iFinishEvent = file.GetInt();//关闭事件
                block.strModel = Resource.GetResourceName(file.GetInt());
                block.isDouble = file.GetByte() == 1;
                block.bornPos = new Vector3(file.GetFloat(), file.GetFloat(), file.GetFloat());
                block.dir = new Vector3(file.GetFloat(), file.GetFloat(), file.GetFloat());
                block.scale = new Vector3(file.GetFloat(), file.GetFloat(), file.GetFloat());
                file.GetString();//备注
                // Rows for other scenes are skipped after their last field is consumed.
                if (iScene != sceneCore.iBaseId)
                {
                    continue;
                }
                // Walls are keyed by event id; two rows with the same event id in one scene throw
                // from Dictionary.Add.
                sceneCore.sceneWallData.Add(block.iEventId, block);
            }
            file.Close();
        }
    }

    /// <summary>
    /// Reads every drop model row into lists by bigType, then sorts each list so GetPropModel scans
    /// candidates in a fixed order.
    /// </summary>
    public void LoadDropModel()
    {
        if (sceneCore == null)
            return;

        FileIO file = Resource.ReadTable("ti_wupin_moxing.dat", true);
        if (file != null)
        {
            int len = file.GetShort();
            for (int i = 0; i < len; i++)
            {
                DropModel model = new DropModel();
                file.GetInt();//物品ID
                model.bigType = file.GetShort();//大类型
                model.smallType = file.GetShort();//小类型
                model.bPos = file.GetShort();//装备部位
                model.bPro = file.GetShort();//职业
                model.strModel = file.GetString();//模型
                model.fSize = file.GetFloat();//比例
                // A list is created the first time a bigType appears.
                if (!dropModels.ContainsKey(model.bigType))
                {
                    dropModels.Add(model.bigType, new List<DropModel>());
                }
                dropModels[model.bigType].Add(model);
            }
            file.Close();
        }

        // Sorting uses DropModel's own comparison. The resulting order decides ties in
        // GetPropModel, because its score check is strict.
        foreach (KeyValuePair<int, List<DropModel>> kvp in dropModels)
        {
            kvp.Value.Sort();
        }
    }

    /// <summary>
    /// Picks the best drop model for a big type by scoring small type, position and profession.
    /// Lower scores are better, and size is written only when a candidate from the big type is
    /// chosen.
    /// </summary>
    private string GetPropModel(short bigType, short smallType, short pos, short profession, ref float size)
    {
        string model = string.Empty;
        if (dropModels.ContainsKey(bigType))
        {
            List<DropModel> list = dropModels[bigType];
            if (list != null)
            {
                // Starts at 300, so a candidate that matched nothing (score still 300) is never
                // chosen.
                int score_min = 300;
                foreach (DropModel roleProp in list)
                {
                    // Each level adds only after the previous level matched, so the checks are
                    // strictly ordered: small type, then position, then profession.
                    int score = 300;
                    if (roleProp.smallType == -1)
                        score -= 100;//权重
                    else if (roleProp.smallType == smallType)
                        score -= 100;//权重
                    // Position is checked only if small type matched or was -1. Example: small
                    // match plus wildcard position gives 100.
                    if (score < 300)
                    {
                        if (roleProp.bPos == -1)
                            score -= 100;//权重
                        else if (roleProp.bPos == pos)
                            score -= 100;//权重
                    }

                    // Profession is checked only once both earlier levels matched. A wildcard -1
                    // subtracts 100 and an exact match subtracts 150.
                    if (score < 200)
                    {
                        if (roleProp.bPro == -1)
                            score -= 100;//权重
                        else if (roleProp.bPro == profession)
                            score -= 150;//权重
                    }

                    // Only an exact profession match after two earlier matches drops below zero
                    // (300-100-100-150 = -50), and that ends the search at once.
                    if (score < 0)
                    {
                        model = roleProp.strModel;
                        size = roleProp.fSize;
                        break;
                    }

                    // Otherwise the lowest score seen is kept. For example, a fully wildcard row
                    // scores 0 and wins over a row scoring 100, and the first of equal scores
                    // stays.
                    if (score < score_min)
                    {
                        model = roleProp.strModel;
                        size = roleProp.fSize;
                        score_min = score;
                    }
                }
            }
        }

        // When the big type yields nothing, the first model of the -1 group is used. size is not
        // updated in that case.
        if (model == string.Empty && dropModels.ContainsKey(-1))
        {
            List<DropModel> list = dropModels[-1];
            if (list != null && list.Count > 0 && list[0] != null)
                model = list[0].strModel;
        }
        return model;
    }

    //场景加载完成后，再慢动作全屏
    public void DisplaySlowMotion(bool finish = true)
    {
        // Registers a slow-motion timer with the event timer manager, passing finish, 4 and true.
        FubenSlowMotionTimer fstTimer = new FubenSlowMotionTimer(finish, 4, true);
        Control.eventTimerManager.Add(fstTimer);

        // Camera path: start, 5 units along the view direction, then back to start, so the move
        // ends where it began.
        Vector3[] MoveDire = new Vector3[3];
        MoveDire[0] = mainCamera.transform.position;
        MoveDire[1] = mainCamera.transform.position + mainCamera.transform.forward * 5;
        MoveDire[2] = mainCamera.transform.position;

        // The look-at target is a point 6 units ahead of the camera. 1.0 is passed as the first
        // argument to MoveCamera.
        Vector3[] lookdir = new Vector3[] { mainCamera.transform.position + mainCamera.transform.forward * 6f };

        Control.cameraAnimationManager.MoveCamera(1.0f, MoveDire, lookdir, false);
    }

    /// <summary>
    /// In any scene type other than EScene, a removed unit is also taken out of the instance team.
    /// </summary>
    private void UnitRemoved(int realid)
    {
        if (sceneCore != null && sceneCore.eSceneType != ESceneType.EScene)
            Control.athleticsTeamManager.LeaveFuBenTeam(realid);
    }

    /// <summary>
    /// Called by the core when it meets a refid it does not know. It asks the server for that unit
    /// with the message id of the current mode.
    /// </summary>
    public void HandleRequestRole(int refId)
    {
        if (sceneCore == null)
            return;

        // isInScene, set by the login handlers, chooses between the scene and the instance
        // request.
        if(PlayerManager.isInScene)
        {
            Message req_msg = new Message((short)MessageID.GetSceneRoleReqMessageID);
            req_msg.PutInt(refId);
            req_msg.Send();
        }
        else
        {
            Message req_msg = new Message((short)MessageID.GetFubenRoleReqMessageID);
            req_msg.PutInt(refId);
            req_msg.Send();
        }
    }

    /// <summary>
    /// Called once per logic step from FixedUpdate, after attribute syncs. It dispatches to the
    /// scene or the instance request builder.
    /// </summary>
    public void HandleFrameRequest()
    {
        if (sceneCore == null)
            return;

        // Open scenes send only movement; instances send attacks, movement and hits.
        if(PlayerManager.isInScene)
        {
            SceneFrameRequest();
            return ;
        }
        else
        {
            FubenFrameRequest();
            return ;
        }
    }

    /// <summary>
    /// Sends the local player's pending move for this frame. No message goes out when no move is
    /// pending.
    /// </summary>
    private void SceneFrameRequest()
    {
        // Only a pending move triggers a send, so idle frames cost no traffic.
        if (sceneCore.localPlayerMove == null)
            return;

        Message request = new Message((short)MessageID.FrameUpdateSceneReqMessageID);
        // Layout: frame number, move flag 1, x and z as int thousandths, forward x and z as short
        // thousandths, move type.
        request.PutInt(sceneCore.iCurrSelfFrameNumber);

        //移动
        DomeUnitCore BCP_Local = sceneCore.LocalPlayerUnit;
        Vector3 pos = BCP_Local.Position.CurrPosition;
        // The flag is always 1 here because a move is known to be pending.
        request.PutShort(Convert.ToInt16(1));
        // Casting to int truncates toward zero. For example, 12.3456 becomes 12345.
        request.PutInt((int)(pos.x * 1000));
        request.PutInt((int)(pos.z * 1000));
        Vector3 forward = BCP_Local.Position.Forward;
        // Forward components lie in -1..1, so ×1000 fits a short. For example, 0.7071 becomes 707.
        request.PutShort((short)(forward.x*1000));
        request.PutShort((short)(forward.z*1000));

        // The move type comes from the pending move, while position and facing are read live from
        // the local unit.
        request.PutInt((int)(sceneCore.localPlayerMove.iMoveType));

        //清空本地帧请求
        sceneCore.localPlayerMove = null;

        request.Send();
        request = null;
    }

    /// <summary>
    /// Sends the local player's pending attack, move and hits for this frame as one instance
    /// message, then clears all three.
    /// </summary>
    private void FubenFrameRequest()
    {
        // Nothing is sent when no attack, move or hit is pending.
        if (sceneCore.localPlayerMove == null && sceneCore.localPlayerAttack == null && sceneCore.hits.Count <= 0)
            return;

        Message request = new Message((short)MessageID.FrameUpdateFubenReqMessageID);
        // Layout: frame number, attack flag and its fields, move flag and its fields, then the hit
        // count followed by each hit.
        request.PutInt(sceneCore.iCurrSelfFrameNumber);

 
        // An attack is written only when its skill helper and that helper's master exist;
        // otherwise the flag is 0.
        if(sceneCore.localPlayerAttack != null && sceneCore.localPlayerAttack.skill_helper != null && sceneCore.localPlayerAttack.skill_helper.master != null)
        {
            //攻击
            SkillHelper skill_helper = sceneCore.localPlayerAttack.skill_helper;
            request.PutShort(Convert.ToInt16(1));
            request.PutInt(skill_helper.attack_id);
            request.PutInt(skill_helper.skill_id);
            // Falls back to the local player when there is no current target or the target has no
            // position component.
            DomeUnitCore target = sceneCore.current_target;
            if(target == null || target.Position == null)
                target = sceneCore.LocalPlayerUnit;

            Vector3 pos = target.Position.CurrPosition;
            // When the target is the local player, the aim point is 5 units ahead of it instead of
            // its own position.
            if (target.iRealId == sceneCore.LocalPlayerId)
            {
                pos += target.Position.Forward * 5.0f;
            }
            // Caster position first, then aim point, target refid, and the current action's base
            // id narrowed to short.
            request.PutInt((int)(sceneCore.LocalPlayerUnit.Position.CurrPosition.x * 1000.0f));
            request.PutInt((int)(sceneCore.LocalPlayerUnit.Position.CurrPosition.z * 1000.0f));
            request.PutInt((int)(pos.x * 1000.0f));
            request.PutInt((int)(pos.z * 1000.0f));
            request.PutInt(target.iRealId);
            request.PutShort((short)skill_helper.current_action_pointer.action.baseid);
        }
        else
        {
            // Zero flag: no attack fields follow.
            request.PutShort(Convert.ToInt16(0));
        }
        //移动
        if (sceneCore.localPlayerMove != null)
        {

            // Move fields use the same layout as SceneFrameRequest, prefixed with flag 1.
            DomeUnitCore BCP_Local = sceneCore.LocalPlayerUnit;
            Vector3 pos = BCP_Local.Position.CurrPosition;
            Vector3 forward = BCP_Local.Position.Forward;
            request.PutShort(Convert.ToInt16(1));
            request.PutInt((int)(pos.x * 1000));
            request.PutInt((int)(pos.z * 1000));
            request.PutShort((short)(forward.x * 1000));
            request.PutShort((short)(forward.z * 1000));
            request.PutInt((int)(sceneCore.localPlayerMove.iMoveType));
        }
        else
        {
            // Zero flag: no move fields follow.
            request.PutShort(Convert.ToInt16(0));
        }
        //击中
        short hit_count = 0;
        // The hits are counted in a first pass because the count must be written before any hit
        // entry.
        foreach (KeyValuePair<int, List<HitHelper>> kvp in sceneCore.hits)
        {
            foreach(HitHelper helper in kvp.Value)
            {
                hit_count++;
            }
        }
        // Written even when zero, so the server always finds a count field at this position.
        request.PutShort(hit_count);

        if (hit_count > 0)
        {
            // Second pass writes each hit in the same dictionary order as the count pass.
            foreach (KeyValuePair<int, List<HitHelper>> kvp in sceneCore.hits)
            {
                foreach(HitHelper helper in kvp.Value)
                {
                    request.PutInt(helper.attack_number);
                    request.PutShort((short)helper.emiter.baseid);
                    request.PutShort((short)helper.bullet_index);
                    // The dictionary key, which the hits are grouped under, is written with each
                    // hit.
                    request.PutInt(kvp.Key);
                    // A hit that triggered a shift adds flag 1 and start and end x and z in
                    // thousandths; otherwise flag 0.
                    if(helper.triger_shift)
                    {
                        request.PutShort((short)1);
                        request.PutInt((int)(helper.shift_start.x * 1000.0f));
                        request.PutInt((int)(helper.shift_start.z * 1000.0f));
                        request.PutInt((int)(helper.shift_end.x * 1000.0f));
                        request.PutInt((int)(helper.shift_end.z * 1000.0f));
                    }
                    else
                    {
                        request.PutShort(Convert.ToInt16(0));
                    }
                }
            }
        }

        //清空本地帧请求
        sceneCore.localPlayerMove = null;
        // Pending attack and hits are cleared along with the move before sending, so nothing is
        // resent next frame.
        sceneCore.localPlayerAttack = null;
        sceneCore.hits.Clear();

        request.Send();
        request = null;
    }

    /// <summary>
    /// Decodes one instance frame update. Units are spawned first, then each part becomes a
    /// FrameSync or a buffered attribute sync. Events, countdown, ranks and game time are handled
    /// after that, and the syncs are finally appended to the core.
    /// </summary>
    public void HandleFubenFrameUpdate(Message reMsg)
    {
        // The payload is a flatbuffer; res reads fields lazily from the message bytes.
        FrameUpdateRes res = FrameUpdateRes.GetRootAsFrameUpdateRes(reMsg.GetFlatbuffers());
        int current_frameno = res.Frameno;

        //非（场景）系统数据
        LoadFubenUnits(res);

        // Collects this message's syncs so the core receives them together, all tagged with
        // current_frameno.
        List<FrameSync> sceneSyncs = new List<FrameSync>();
        int partLength = res.PartsLength;
        for (int index = 0; index < partLength; index++)
        {
            FrameUpdateResPart part = res.GetParts(index);
            // The part's union type chooses the decoder; part types not listed are ignored.
            switch (part.SpecType)
            {
                case FrameUpdateResAny.FrameUpdateResAttrsSync:
                    {
                        FrameUpdateResAttrsSync attrs = new FrameUpdateResAttrsSync();
                        part.GetSpec<FrameUpdateResAttrsSync>(attrs);

                        if (attrs == null)
                            break;

                        // Attribute syncs are not applied now. They wait in resAttrsSycns until
                        // the local frame reaches this server frame. For example, a sync from
                        // frame 500 is applied in the step where iCurrSelfFrameNumber is 500 or
                        // more.
                        if (!resAttrsSycns.ContainsKey(current_frameno))
                            resAttrsSycns.Add(current_frameno, new List<FrameUpdateResAttrsSync>());
                        resAttrsSycns[current_frameno].Add(attrs);
                    
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResUnitsSync:
                    {
                        FrameUpdateResUnitsSync unitsSync = new FrameUpdateResUnitsSync();
                        part.GetSpec<FrameUpdateResUnitsSync>(unitsSync);

                        if (unitsSync == null)
                            break;

                        // A role sync with role -1 carries the set of unit refids reported by the
                        // server for this frame.
                        FrameRoleSync sync = new FrameRoleSync(-1, (uint)current_frameno);

                        int refidCount = unitsSync.RefidsLength;
                        for (int i = 0; i < refidCount; i++)
                        {
                            int refid = unitsSync.GetRefids(i);
                            // Refids that already exist as NPCs are left out of the list.
                            if(!Control.npcManager.ExistNPC(refid))
                                sync.unitList.Add(refid);
                        }
                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResMove:
                    {
                        FrameUpdateResMove move = new FrameUpdateResMove();
                        part.GetSpec<FrameUpdateResMove>(move);

                        if (move == null)
                            break;

                        //goPos
                        Vector3 goalpartPos = new Vector3(move.PosX * 0.001f, 0, move.PosZ * 0.001f);
                        // Positions and directions are thousandths. For example, 1500 becomes 1.5.
                        // Height starts at 0.
                        Vector3 dir = new Vector3(move.DirX * 0.001f, 0, move.DirZ * 0.001f);
                        // Type 16 moves are snapped to terrain height. For the local player they
                        // also turn the camera to the move's direction.
                        if(move.Type == 16)
                        {
                            Utils.GetTerrainPos(ref goalpartPos);

                            if(move.UnitRefid == sceneCore.LocalPlayerId)
                                SetCameraDir(dir, -1);
                        }
                        else if(move.UnitRefid == sceneCore.LocalPlayerId)
                            break;

                        // Other local-player moves are dropped, because the client moves its own
                        // player from joystick input.
                        FrameMoveSync sync = new FrameMoveSync(move.UnitRefid, (uint)current_frameno);
                        sync.iType = ((EMoveType)move.Type);
                        sync.goalPos = goalpartPos;
                        sync.startPos = new Vector3(move.SrcX * 0.001f, 0, move.SrcZ * 0.001f);
                        sync.dir = dir;
                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResDeath:
                    {
                        FrameUpdateResDeath death = new FrameUpdateResDeath();
                        part.GetSpec<FrameUpdateResDeath>(death);

                        if (death == null)
                            break;

                        // Death syncs carry two death type values copied unchanged.
                        FrameDeathSync sync = new FrameDeathSync(death.UnitRefid, (uint)current_frameno);
                        sync.iBigType = death.DeathType1;
                        sync.iSmallType = death.DeathType2;
                        sceneSyncs.Add(sync);
                        Debuger.Log("收到死亡消息death.iRole:" + sync.iRole);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResRevive:
                    {
                        FrameUpdateResRevive revive = new FrameUpdateResRevive();
                        part.GetSpec<FrameUpdateResRevive>(revive);

                        if (revive == null)
                            return;

                        // Revive syncs carry the revive type, narrowed to byte, and the HP after
                        // reviving.
                        FrameReviveSync sync = new FrameReviveSync(revive.UnitRefid, (uint)current_frameno);
                        sync.type = (byte)revive.ReviveType;
                        sync.iCurrHp = revive.ShengMing;
                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResAttack:
                    {
                        FrameUpdateResAttack attack = new FrameUpdateResAttack();
                        part.GetSpec<FrameUpdateResAttack>(attack);

                        if (attack == null)
                            return;

                        // Attack sync with cast id, skill id, target position and action base id.
                        FrameAttackSync sync = new FrameAttackSync(attack.UnitRefid,
                            (uint)current_frameno, attack.CastId, attack.SkillId,
                            new Vector2((float)attack.PosX, (float)attack.PosZ), (int)attack.ActionBaseid);
                        sync.hadTargetPos = true;

                        // The local player's own attacks are neither cached nor queued, since the
                        // client started them itself.
                        if (sync.iRole == sceneCore.LocalPlayerId)
                            break;
                        else
                        {
                            // Remote attacks are cached on the attacking unit, so hit parts later
                            // in this message or in later messages can find the skill by cast id.
                            DomeUnitCore source = sceneCore.GetUnitByRefid(sync.iRole);
                            if (source)
                            {
                                source.AddAttackCache(sync);
                            }
                        }
                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResTravel:
                    {
                        FrameUpdateResTravel travel = new FrameUpdateResTravel();
                        part.GetSpec<FrameUpdateResTravel>(travel);

                        if (travel == null)
                            return;

                        if (travel.UnitRefid == sceneCore.LocalPlayerId)
                            break;

                        // Travel moves a unit from source to target; the local player's own travel
                        // is ignored.
                        FrameTravelSync sync = new FrameTravelSync(travel.UnitRefid, (uint)current_frameno,
                            new Vector3(travel.SrcX * 0.001f, 0, travel.SrcZ * 0.001f),
                            new Vector3(travel.PosX * 0.001f, 0, travel.PosZ * 0.001f));
                        // Speed arrives in thousandths, so 3500 becomes 3.5. The animation scale
                        // is copied unchanged and the stop frame becomes uint.
                        sync.fSpeed = travel.Speed / 1000.0f;
                        sync.fAnimationSpeed = travel.Scale;
                        sync.actionFlag = (byte)travel.ActionFlag;
                        sync.iEndFameno = (uint)travel.StopFrameno;
                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResHit:
                    {
                        FrameUpdateResHit hit = new FrameUpdateResHit();
                        part.GetSpec<FrameUpdateResHit>(hit);

                        if (hit == null)
                            return;

                        // Hit sync: cast id, emitter, bullet index and energy values come straight
                        // from the part.
                        FrameHitSync sync = new FrameHitSync(hit.UnitRefid, (uint)current_frameno);
                        sync.iAttackNumber = hit.CastId;
                        sync.iEmiterBaseId = hit.EmiterBaseid;
                        sync.iBulletIndex = hit.BulletIndex;
                        sync.iEnergyRegain = hit.EnergyRegain;
                        sync.iEnergyAfter = hit.EnergyAfter;
                        // HP regain starts at 0 and is summed from every damage entry's Abs1Value
                        // below.
                        sync.iHpRegain = 0;

                        // One damage record per target refid.
                        sync.hurts = new Dictionary<int, FrameHitSync.HitDamage>();

                        //特效
                        int effectLen = hit.EffectsLength;
                        // Each hit effect records the affected unit and the element base id.
                        sync.effects = new List<FrameHitSync.HitEffect>();
                        for (int i = 0; i < effectLen; ++i)
                        {
                            FrameUpdateResHitEffect effect = hit.GetEffects(i);
                            FrameHitSync.HitEffect item = new FrameHitSync.HitEffect();
                            item.iRole = effect.UnitRefid;
                            item.iElemBaseId = effect.ElemBaseid;
                            sync.effects.Add(item);
                        }

                        //伤害
                        int damagesLen = hit.DamagesLength;
                        // Each damage records the target, the caster (this sync's role), element,
                        // factor, damage value and HP afterwards.
                        for (int i = 0; i < damagesLen; ++i)
                        {
                            FrameUpdateResHitDamage damage = hit.GetDamages(i);
                            FrameHitSync.HitDamage dmg = new FrameHitSync.HitDamage();
                            dmg.iRole = damage.UnitRefid;
                            dmg.iCast = sync.iRole;
                            dmg.iElemBaseid = damage.Dmg1Baseid;
                            dmg.iFactor = damage.Dmg1Factor;
                            dmg.iHurt = damage.Dmg1Value;
                            dmg.iHpAfter = damage.HealthAfter;

                            // For example, two damages with Abs1Value 20 and 15 give iHpRegain 35.
                            sync.iHpRegain += damage.Abs1Value;
                            // If a target appears twice, the later damage record replaces the
                            // earlier one.
                            if (!sync.hurts.ContainsKey(damage.UnitRefid))
                                sync.hurts.Add(damage.UnitRefid, dmg);
                            else
                                sync.hurts[damage.UnitRefid] = dmg;
                        }

                        //闪避
                        int dogesLen = hit.DodgesLength;
                        // Dodges are kept as a plain list of unit refids.
                        sync.dodges = new List<int>();
                        for (int i = 0; i < dogesLen; ++i)
                        {
                            FrameUpdateResHitDodge dodge = hit.GetDodges(i);
                            sync.dodges.Add(dodge.UnitRefid);
                        }

                        //正向寻找Bullet
                        DomeUnitCore come = sceneCore.GetUnitByRefid(sync.iRole);
                        // Resolves the attacker's cached attack by cast id, then the skill, then
                        // the emitter and its bullet. Any missing link leaves bullet null.
                        AttackCache cache = null;
                        Skill skill = null;
                        Bullet bullet = null;
                        Emiter emiter = null;
                        // The attacker must exist in the core; a missing attacker means no shifts
                        // and no skill_hit are attached.
                        if(come)
                        {
                            cache = come.GetAttackCacheByAttackNumber(sync.iAttackNumber);
                            if(cache != null)
                            {
                                skill = FightManager.Instance.GetSkill(cache.iBaseSkillId);
                                if(skill != null)
                                    emiter = BulletManager.FindEmiterFromSkill(skill, sync.iEmiterBaseId, out bullet);
                            }
                        }

                        // Shifts are built only when the bullet is known, because its target kind
                        // and hit data drive them.
                        if(bullet != null)
                        {
                            int shifts_length = hit.ShiftsLength;
                            if (shifts_length > 0)
                            {
                                sync.shifts = new List<FrameShiftSync>();
                                for(int i=0; i<shifts_length; ++i)
                                {
                                    FrameUpdateResHitShift shift = hit.GetShifts(i);
                                    DomeUnitCore support = sceneCore.GetUnitByRefid(shift.UnitRefid);
                                    if (!support)
                                        continue;

                                    // Shifts that the client has already applied are filtered out
                                    // by bullet target. Team skips the local player as target.
                                    // Enemy skips any shift from a local attacker. Friend and all
                                    // other kinds skip a local attacker's shift on a monster with
                                    // small type 1.
                                    switch(bullet.target)
                                    {
                                        case BulletTarget.Team:
                                            if (support.iRealId == sceneCore.LocalPlayerId)
                                                continue;
                                            break;
                                        case BulletTarget.Enemy:
                                            if (come.iRealId == sceneCore.LocalPlayerId)
                                                continue;
                                            break;
                                        case BulletTarget.Friend:
                                        default:
                                            if (come.iRealId == sceneCore.LocalPlayerId)
                                                if (support.uType == EUnitType.EMonster && support.iSmallType == 1)
                                                continue;
                                            break;
                                    }

                                    // The start point keeps the attacker's current height; the end
                                    // point is snapped to terrain.
                                    Vector3 begin_point= new Vector3(shift.PosX * 0.001f, come.Position.CurrPosition.y, shift.PosZ * 0.001f);
                                    Vector3 end_point = new Vector3(shift.DstX * 0.001f, 0, shift.DstZ * 0.001f);
                                    Utils.GetTerrainPos(ref end_point);

                                    FrameShiftSync shiftSync = new FrameShiftSync(shift.UnitRefid, (uint)current_frameno, bullet.hit, begin_point, end_point, come);
                                    sync.shifts.Add(shiftSync);
                                }
                            }
                            // skill_hit is set whenever the bullet is found, even when there are
                            // no shifts.
                            sync.skill_hit = bullet.hit;
                        }

                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResClose:
                    {
                        FrameUpdateResClose close = new FrameUpdateResClose();
                        part.GetSpec<FrameUpdateResClose>(close);

                        if (close == null)
                            return;

                        int failed = close.Failed;
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResChat:
                    {
                        FrameUpdateResChat chat = new FrameUpdateResChat();
                        part.GetSpec<FrameUpdateResChat>(chat);

                        if (chat == null)
                            return;

                        // A unit chat becomes an AI sync carrying the message and its display
                        // time.
                        FrameAISync sync = new FrameAISync(chat.Refid, (uint)current_frameno, FrameAISync.AiType.EChat);
                        sync.strMsg = chat.Msg;
                        sync.fDuration = chat.Time;
                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResCombatStandby:
                    {
                        FrameUpdateResCombatStandby combatStandy = new FrameUpdateResCombatStandby();
                        part.GetSpec<FrameUpdateResCombatStandby>(combatStandy);

                        if (combatStandy == null)
                            return;

                        // A combat standby becomes an AI sync carrying only its duration.
                        FrameAISync sync = new FrameAISync(combatStandy.Refid, (uint)current_frameno, FrameAISync.AiType.EStandy);
                        sync.fDuration = combatStandy.Time;
                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResTowerStatus:
                    {
                        FrameUpdateResTowerStatus towerStatus = new FrameUpdateResTowerStatus();
                        part.GetSpec<FrameUpdateResTowerStatus>(towerStatus);

                        if (towerStatus == null)
                            return;

                        // Tower status is handed to the tower manager, which may add syncs to
                        // sceneSyncs by reference.
                        Control.towerManager.HandleTowerStatusSync(ref sceneSyncs, towerStatus, current_frameno);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResEmit:
                    {
                        FrameUpdateResEmit emit = new FrameUpdateResEmit();
                        part.GetSpec<FrameUpdateResEmit>(emit);

                        if (emit == null)
                            return;

                        FrameEmitSync sync = new FrameEmitSync(emit.UnitRefid, (uint)current_frameno);
                        sync.iCastId = emit.CastId;
                        sync.sEmiterBaseId = emit.EmiterBaseid;
                        sync.sBulletIndex = emit.BulletIndex;
                        // Emit position is snapped to terrain; direction is converted from
                        // thousandths with height 0.
                        sync.pos = new Vector3(emit.PosX * 0.001f, 0, emit.PosZ * 0.001f);
                        Utils.GetTerrainPos(ref sync.pos);
                        sync.dir = new Vector3(emit.DirX * 0.001f, 0, emit.DirZ * 0.001f);

                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResAppendBonus:
                    {
                        FrameUpdateResAppendBonus append = new FrameUpdateResAppendBonus();
                        part.GetSpec<FrameUpdateResAppendBonus>(append);

                        if (append == null)
                            return;

                        // Bonus append sync: attribute type cast to EnumAttrType and bonus type to
                        // char.
                        FrameAppendBonusSync sync = new FrameAppendBonusSync(append.UnitRefid, (uint)current_frameno);
                        sync.iBonusRefid = append.BonusRefid;
                        sync.iBonusValue = append.BonusValue;
                        sync.attrName = (EnumAttrType)append.AttrType;
                        sync.bonusType = (char)append.BonusType;

                        sceneSyncs.Add(sync);
                    }
                    break;
                case FrameUpdateResAny.FrameUpdateResRemoveBonus:
                    {
                        FrameUpdateResRemoveBonus remove = new FrameUpdateResRemoveBonus();
                        part.GetSpec<FrameUpdateResRemoveBonus>(remove);

                        if (remove == null)
                            return;

                        // Bonus removal needs only the unit and the bonus refid.
                        FrameRemoveBonusSync sync = new FrameRemoveBonusSync(remove.UnitRefid, (uint)current_frameno);
                        sync.iBonusRefid = remove.BonusRefid;

                        sceneSyncs.Add(sync);
                    }
                    break;
            }
        }

        //事件数据
        int blockLen = res.BlocksLength;
        // Event blocks bypass sceneSyncs and go into the core's eventSycns, keyed by frame number
        // like the attribute buffer.
        for (int i = 0; i < blockLen; ++i)
        {
            FrameUpdateResBlock block = res.GetBlocks(i);
            EventSync sync = new EventSync();
            sync.iEventId = block.Baseid;
            sync.fDuration = block.DurationTime;
            sync.iState = (EEventStatus)block.BlockState;
            sync.iActiveTime = block.ActivateTime;

            FrameUpdateResBlockCenterPos iCenterPos = block.CenterPos;
            // A centre position marks the event as spawning monsters at that point.
            if(iCenterPos != null)
            {
                sync.bornPos = new Vector3(iCenterPos.PosX, iCenterPos.PosY, iCenterPos.PosZ);
                sync.isBornMonster = true;
            }

            // Events sharing a frame number share one list.
            if (!sceneCore.eventSycns.ContainsKey(current_frameno))
                sceneCore.eventSycns.Add(current_frameno, new List<EventSync>());
            sceneCore.eventSycns[current_frameno].Add(sync);
        }

        // Countdown data is passed with the frame number to the team manager on every update.
        Control.athleticsTeamManager.HandleAthleticsCoolDown(res.Countdown, current_frameno);

        // Each boss rank entry is handed to BossRank in message order.
        for (int i = 0, maxlen = res.RanksLength; i < maxlen; ++i)
        {
            BossRank.HandleBossRank(res.GetRanks(i));
        }

        // Game time, when present, sets the day, dusk and evening slot lengths, then restarts the
        // TimeManager from the message.
        if (res.Gametime != null)
        {
			TimeManager.TimeSlotSum[WeatherState.TimeSlot.DayTime] = res.Gametime.Daytime;
			TimeManager.TimeSlotSum[WeatherState.TimeSlot.Dusk] = res.Gametime.Nightfall;
			TimeManager.TimeSlotSum[WeatherState.TimeSlot.Evening] = res.Gametime.Night;

            // TimeManager.Start runs after the slot lengths are set, so it sees the new values.
            TimeManager.Start(res.Gametime);

			// Any WeatherState in the scene is synced to the current and next slot and the time
			// left.
			WeatherState ws = WeatherState.FindObjectOfType<WeatherState>();
			if(ws)
				ws.SetTimePoint(TimeManager.CurrentTimeSlot, TimeManager.NextTimeSlot, TimeManager.LeftTime);
        }

        // Appending last keeps all of this message's syncs together in one batch for the core.
        sceneCore.AppendFrameAction(sceneSyncs);
    }

    /// <summary>
    /// Open-scene version of the frame update. It handles travel, attribute, unit-list, death and
    /// move parts, appends them, then applies game time.
    /// </summary>
    public void HandleSceneFrameUpdate(Message reMsg)
    {
        flatmsg.scenemsg.FrameUpdateRes res = flatmsg.scenemsg.FrameUpdateRes.GetRootAsFrameUpdateRes(reMsg.GetFlatbuffers());
        int result = res.Result;
        int current_frameno = res.Frameno;

        // Units are spawned before parts are read, as on the instance path.
        LoadSceneUnits(res);

        List<FrameSync> sceneSyncs = new List<FrameSync>();
        int partLength = res.PartsLength;
        for (int i = 0; i < partLength; i++)
        {
            flatmsg.scenemsg.FrameUpdateResPart part = res.GetParts(i);

            switch (part.SpecType)
            {
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResTravel:
                    {
                        FrameUpdateResTravel travel = new FrameUpdateResTravel();
                        part.GetSpec<FrameUpdateResTravel>(travel);

                        if (travel == null)
                            return;

                        if (travel.UnitRefid == sceneCore.LocalPlayerId)
                            break;

                        FrameTravelSync sync = new FrameTravelSync(travel.UnitRefid, (uint)current_frameno,
                            new Vector3(travel.SrcX * 0.001f, 0, travel.SrcZ * 0.001f),
                            new Vector3(travel.PosX * 0.001f, 0, travel.PosZ * 0.001f));
                        sync.fSpeed = travel.Speed / 1000.0f;
                        sync.fAnimationSpeed = travel.Scale;
                        sync.actionFlag = (byte)travel.ActionFlag;
                        sync.iEndFameno = (uint)travel.StopFrameno;
                        sceneSyncs.Add(sync);
                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResAttrsSync:
                    {
                        FrameUpdateResAttrsSync attrs = new FrameUpdateResAttrsSync();
                        part.GetSpec<FrameUpdateResAttrsSync>(attrs);

                        if (attrs == null)
                            break;
                        if (!resAttrsSycns.ContainsKey(current_frameno))
                            resAttrsSycns.Add(current_frameno, new List<FrameUpdateResAttrsSync>());
                        resAttrsSycns[current_frameno].Add(attrs);
                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResUnitsSync:
                    {
                        FrameUpdateResUnitsSync unitsSync = new FrameUpdateResUnitsSync();
                        part.GetSpec<FrameUpdateResUnitsSync>(unitsSync);

                        if (unitsSync == null)
                            break;

                        FrameRoleSync sync = new FrameRoleSync(-1, (uint)current_frameno);
                        // On the scene path the role sync also records this frame as its begin
                        // frame.
                        sync.iBeginFrameo = (uint)current_frameno;
                        int refidCount = unitsSync.RefidsLength;
                        for (int j = 0; j < refidCount; j++)
                        {
                            int refid = unitsSync.GetRefids(j);
                            if (!Control.npcManager.ExistNPC(refid))
                                sync.unitList.Add(refid);
                        }
                        sceneSyncs.Add(sync);
                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResDeath:
                    {
                        FrameUpdateResDeath death = new FrameUpdateResDeath();
                        part.GetSpec<FrameUpdateResDeath>(death);
                        FrameDeathSync sync = new FrameDeathSync(death.UnitRefid, (uint)current_frameno);
                        sync.iBigType = death.DeathType1;
                        sync.iSmallType = death.DeathType2;
                        sceneSyncs.Add(sync);
                    }
                    break;
                case flatmsg.scenemsg.FrameUpdateResAny.FrameUpdateResMove:
                    {
                        FrameUpdateResMove move = new FrameUpdateResMove();
                        part.GetSpec<FrameUpdateResMove>(move);

                        if (move == null)
                            break;

                        Vector3 pos = new Vector3(move.PosX * 0.001f, 0, move.PosZ * 0.001f);

						// Local-player moves are dropped unless their type is 16.
						if (move.UnitRefid == sceneCore.LocalPlayerId && move.Type != 16)
                            break;

						FrameMoveSync sync = new FrameMoveSync(move.UnitRefid, (uint)current_frameno);
                        sync.iType = ((EMoveType)move.Type);
                        // Jump moves are snapped to terrain height; other types keep height 0.
                        if(sync.iType == EMoveType.EJump)
                            Utils.GetTerrainPos(ref pos);

                        sync.goalPos = pos;
                        sync.startPos = new Vector3(move.SrcX * 0.001f, 0, move.SrcZ * 0.001f);
                        sync.dir = new Vector3(move.DirX * 0.001f, 0, move.DirZ * 0.001f);
                        sceneSyncs.Add(sync);
                    }
                    break;
            }
        }
        // Unlike the instance path, syncs are appended before game time is handled.
        sceneCore.AppendFrameAction(sceneSyncs);

        // Same game-time handling as in HandleFubenFrameUpdate.
        if (res.Gametime != null)
        {
			TimeManager.TimeSlotSum[WeatherState.TimeSlot.DayTime] = res.Gametime.Daytime;
			TimeManager.TimeSlotSum[WeatherState.TimeSlot.Dusk] = res.Gametime.Nightfall;
			TimeManager.TimeSlotSum[WeatherState.TimeSlot.Evening] = res.Gametime.Night;

            TimeManager.Start(res.Gametime);

			WeatherState ws = WeatherState.FindObjectOfType<WeatherState>();
			if(ws)
				ws.SetTimePoint(TimeManager.CurrentTimeSlot, TimeManager.NextTimeSlot, TimeManager.LeftTime);
		}
    }

    /// <summary>
    /// With isReq true, sends a pick request for refid. Otherwise it reads the server reply in
    /// reMsg, and refid is not used unless the result is 2.
    /// </summary>
    public void HandlePickDrops(bool isReq, long refid, Message reMsg)
    {
        // The request carries the loot refid as a long and nothing else.
        if (isReq)
        {
            Message req_msg = new Message((short)MessageID.PickLootReqMessageID);
            req_msg.PutLong(refid);
            req_msg.Send();
            req_msg = null;
            Debuger.Log("拾取:" + refid);
        }
        else
        {
            // Result codes: 0 and 1 carry a full drop record, 2 carries the finished loot refid,
            // -3 means the bag is full. Other codes do nothing.
            int result = reMsg.GetShort();
            Debuger.Log("拾取回复result= " + result);
            string temp = string.Empty;
            switch (result)
            {
                // Codes 0 and 1 share the record layout. The fields are read in server order
                // before the result is inspected.
                case 0://拾取成功
                case 1://拾取成功
                    Drop drop = new Drop();
                    drop.isShowCase = (reMsg.GetByte() == 1);
                    drop.lLootRefid = reMsg.GetLong();
                    drop.iDonorRefid = reMsg.GetInt();
                    drop.iOwnerRefid = reMsg.GetInt();
                    drop.iFrameNumber = reMsg.GetInt();
                    drop.iAddtionCount = reMsg.GetInt();
                    drop.bIdType = reMsg.GetByte();
                    drop.iItemId = reMsg.GetInt();
                    drop.iItemCount = reMsg.GetInt();
                    drop.strItemName = reMsg.GetString();
                    drop.strItemIcon = reMsg.GetString();
                    drop.bPinZhi = reMsg.GetByte();
                    drop.iLevel = reMsg.GetShort();
                    drop.strDes = reMsg.GetString();
                    drop.bigType = reMsg.GetByte();
                    drop.smallType = reMsg.GetByte();
                    drop.bPos = reMsg.GetByte();
                    drop.bPro = reMsg.GetByte();

                    // Only drops owned by the local player are handled; any other owner ends
                    // handling with no tip.
                    if (drop.iOwnerRefid != sceneCore.LocalPlayerId)
                        return;

                    //创建拾取效果
                    DomeUnitCore donor = sceneCore.GetUnitByRefid(drop.iDonorRefid);
                    // The drop effect starts at the donor's position, or at the owner's if the
                    // donor is gone. If both are missing, pos keeps its default.
                    if (donor != null)
                    {
                        drop.pos = donor.Transform.position;
                    }
                    else
                    {
                        // The owner is the local player here, so this is normally the player's own
                        // position.
                        donor = sceneCore.GetUnitByRefid(drop.iOwnerRefid);
                        if (donor != null)
                        {
                            drop.pos = donor.Transform.position;
                        }
                    }

                    // Result 1 adds the item at once and destroys the drop without showing a
                    // model.
                    if (result == 1)
                    {
                        // Non-currency drops are counted in statistics only for the big and small
                        // type pair held at index 5 of those EnumManager tables.
                        if(drop.bIdType != 1)
                        {//怪物掉落统计
                            if (drop.bigType == EnumManager.iEnumPropsBigType[5])
                                if (drop.smallType == EnumManager.iEnumXiaoHaoSecondType[5])
                            {
                                Statistics.GetItem(string.Format("{0}|{1}|{2}|{3}", drop.iItemId, drop.strItemName, drop.iItemCount, "怪物掉落"));
                            }
                        }

                        // Currency (id type 1) with a positive count builds a gain tip and adds
                        // count plus team bonus. For example, 10 plus 2 adds 12.
                        if (drop.bIdType == 1)
                        {
                            if (drop.iItemCount > 0)
                            {
                                temp = string.Format(S._("获得{0}"), EnumManager.strEnumEconomicValue[drop.iItemId]);
                                temp += string.Format("X{0}", drop.iItemCount);
                                if (drop.iAddtionCount > 0)
                                {
                                    temp += string.Format(S._(",组队加成({0})"), drop.iAddtionCount);
                                }
                                // Source code 3 is passed for this path; the result-0 path below
                                // passes 1.
                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)drop.iItemId, drop.iItemCount + drop.iAddtionCount, 3, "拾取获得");
                            }
                        }
                        // The drop is removed from the scene once its reward is credited.
                        Control.actorManager.SetDropDestroy(drop.lLootRefid);
                        return;
                    }

                    //当为掉落货币时，模型就走掉落的模型视图
                    if (drop.bIdType == 1)
                    {
                        // Currency drops look up their model in big type 0, with the item id as
                        // the small type.
                        drop.strModel = GetPropModel(0, (short)drop.iItemId, drop.bPos, drop.bPro, ref drop.fScale);
                        if (drop.strModel != null && drop.strModel != string.Empty && drop.strModel != "-1")
                        {
                            Control.assetManager.LoadAsset(new DropAssetEvent(drop.strModel, drop), null);
                        }
                        else if (drop.iItemCount > 0)
                        {
                            string gainText = string.Format(S._("获得{0}"), EnumManager.strEnumEconomicValue[drop.iItemId]);
                            // With no model to show, a currency drop is credited directly unless
                            // isShowCase is set. The gain prompt is shown either way.
                            if (!drop.isShowCase)
                            {
                                gainText += string.Format("X{0}", drop.iItemCount);
                                if (drop.iAddtionCount > 0)
                                {
                                    gainText += string.Format(S._(",组队加成({0})"), drop.iAddtionCount);
                                }
                                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)drop.iItemId, drop.iItemCount + drop.iAddtionCount, 1, "拾取获得");
                            }
                            // The prompt appears over the local player; its text has the count
                            // only when the drop was credited.
                            sceneCore.LocalPlayerUnit.Draw.AddPromptMsg(new ComponentEngine.NormalPromptMsg(gainText));
                        }
                    }
                    else
                    {
                        // Item drops use their own big and small types. Without a usable model,
                        // nothing is shown.
                        drop.strModel = GetPropModel(drop.bigType, drop.smallType, drop.bPos, drop.bPro, ref drop.fScale);
                        if (drop.strModel != null && drop.strModel != string.Empty  && drop.strModel != "-1")
                        {
                            // Item drop models load from the effect directory under S_DIR;
                            // currency models use the default location.
                            Control.assetManager.LoadAsset(new DropAssetEvent(drop.strModel, drop), Resource.S_DIR + "ef/sk/");
                        }
                    }
                    break;
                case 2://拾取完成
                    // A leading byte is skipped before the refid of the finished loot, which is
                    // then destroyed.
                    reMsg.GetByte();
                    refid = reMsg.GetLong();
                    Control.actorManager.SetDropDestroy(refid);
                    break;
                // Only this code sets a tip; the success paths leave temp empty.
                case -3://拾取失败
                    {
                        temp = S._("背包已满，无法拾取物品");
                    }
                    break;
            }

            // One tip window opens for any non-empty message, currently only the bag-full case.
            if (temp != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, temp, CommonText.textColors[7], false));
            }
        }
    }

    #region 场景数据初始化

    /// <summary>
    /// Asks the server for scene data by id. The long id is sent as an int, followed by a fixed
    /// string.
    /// </summary>
    public void ReqSceneData(long scene_id)
    {
        Message request = new Message((short)MessageID.GetSceneReqMessageID);
        request.PutInt((int)scene_id);
        request.PutString("111");
        request.Send();
        request = null;

        // Marks the matching response id as awaited with the message handler.
        MessageHandler.EnableSendingStatus((short)MessageID.GetSceneRespMessageID);
    }

    #endregion

    /// <summary>
    /// Type 0 loads the role list. Type 1 tears down the scene and loads the select-role scene
    /// through a bare core carrying only a resource name.
    /// </summary>
    public void HandleCreateRole(int type)
    {
        // Other type values do nothing.
        if (type == 0)
        {
            Control.playerManager.InitRoleList(true);
        }
        else if (type == 1)
        {
            // The role-select core is built without a login reply, so only strResources is set;
            // isLoadSelectRoleScene changes how GetCamera sets up the camera.
            FreeScene();

            sceneCore = new DomeSceneCore(false);
            // selectRoleSceneName must be set before this call; it is both the core resource and
            // the loading target.
            sceneCore.strResources = selectRoleSceneName;
            Control.isLoadSelectRoleScene = true;
            Resource.LoadLodingFullScreenTexture(true);
            control.SetLoadingData(Control.LOADTYPE_SCENE, selectRoleSceneName, -1);
        }
    }

    #region 摄像机设置

    /// <summary>
    /// Finds the MainCamera-tagged object and prepares it. Game scenes get field of view, a 500 far
    /// plane, follow and fade scripts, distance and ambient light; the role-select scene gets only
    /// a fade script and white ambient light.
    /// </summary>
    public Camera GetCamera()
    {
        // Returns the previous mainCamera when no tagged object exists, which may be null.
        cameraGameObject = GameObject.FindWithTag("MainCamera");
        if (cameraGameObject != null)
        {
            mainCamera = cameraGameObject.camera;

            // mainCameraScript is created only outside role select, so the camera setters below
            // need a game-scene camera.
            if(!Control.isLoadSelectRoleScene)
            {
                mainCamera.fieldOfView = (float)Config.GetFieldOfView2();
                mainCamera.farClipPlane = 500;
                // Components are added on each call; the follow script gets cameraDis as its
                // distance.
                mainCameraScript = cameraGameObject.AddComponent<CameraFollow>();
                fadeInOut = cameraGameObject.AddComponent<FadeInOut>();
                mainCameraScript.SetDist(cameraDis);
                RenderSettings.ambientLight = new Color(0.9f,0.9f,0.9f,1.0f);
            }
            else
            {
                // In role select the fade component is added but not stored in fadeInOut.
                cameraGameObject.AddComponent<FadeInOut>();
                RenderSettings.ambientLight = Color.white;
            }
        }
        return mainCamera;
    }

    /// <summary>
    /// Fades through SendMessage on the camera object; the receivers are the FadeIn and FadeOut
    /// methods of components there, such as the FadeInOut added in GetCamera.
    /// </summary>
    public void FadeInOut(bool isin)
    {
        if (mainCamera == null)
        {
            return;
        }

        // true fades in; false fades out with alpha 0.
        if (isin)
        {
            mainCamera.SendMessage("FadeIn");
        }
        else
        {
            // With no receiver for the message, Unity's default SendMessage options log an error.
            mainCamera.SendMessage("FadeOut", 0f);
        }
    }

    /// <summary>
    /// Same as the false branch above but with a caller-given alpha.
    /// </summary>
    public void FadeOut(float alpha)
    {
        if (mainCamera == null)
        {
            return;
        }
        mainCamera.SendMessage("FadeOut", alpha);
    }

    /// <summary>
    /// Turns the follow camera to dir. An angle of -1, the default, is passed on unchanged.
    /// </summary>
    public void SetCameraDir(Vector3 dir, float angle = -1)
    {
        mainCameraScript.SetDir(dir);
        mainCameraScript.SetAngle(angle);
    }

    /// <summary>
    /// Destroys the camera's AudioListener component.
    /// </summary>
    public void RemoveCameraAudioListen()
    {
        if (mainCamera != null)
        {
            GameObject.Destroy(mainCamera.GetComponent<AudioListener>());
        }
    }

    /// <summary>
    /// The follow camera tracks tr from now on; requires mainCameraScript from GetCamera.
    /// </summary>
    public void SetCameraTarget(Transform tr)
    {
        mainCameraScript.SetTarget(tr);
    }

    public void SetTargetFlag(bool ok)
    {
        mainCameraScript.SetTargetFlag(ok);
    }

    /// <summary>
    /// Moves the camera directly, separately from the follow script.
    /// </summary>
    public void SetCamera(Vector3 pos)
    {
        mainCamera.transform.position = pos;
    }

    /// <summary>
    /// Sets the position and the Euler rotation in degrees together.
    /// </summary>
    public void SetCamera(Vector3 pos, Vector3 dir)
    {
        mainCamera.transform.position = pos;
        mainCamera.transform.eulerAngles = dir;
    }

    public Vector3 GetCameraPos()
    {
        return mainCamera.transform.position;
    }

    public Vector3 GetCameraDir()
    {
        return mainCamera.transform.eulerAngles;
    }

    /// <summary>
    /// Reads the follow script's current distance, which may differ from cameraDis once changed.
    /// </summary>
    public float GetCameraDist()
    {
        return mainCameraScript.GetDist();
    }
    #endregion

    /// <summary>
    /// Backing value for ScenePlayerHideDistance; InitSceneLimitData uses it as the player hide
    /// distance in EScene scenes.
    /// </summary>
    private static float fScenePlayerHideDis;   //场景玩家隐藏距离
    /// <summary>
    /// Setting it also updates the live core's player hide distance right away, when a core exists.
    /// </summary>
    public static float ScenePlayerHideDistance
    {
        get { return fScenePlayerHideDis; }
        set 
        {
            fScenePlayerHideDis = value;
            if(sceneCore != null)
                sceneCore.HIDE_PLAYER_DIS = fScenePlayerHideDis; 
        }
    }

    //场景权限类(场景权限)
    public enum EnumSceneLimitType
    {
        //角色
        UseHPMP = 1,//使用小药
        HPMPCD = 2,//药物冷却
        Relive = 3,//复活

        //UI
        OpenPackage = 4,//背包
        OpenWareHouse = 5,//仓库
        ShowMap = 6,//地图
        ShowHelper = 7,//小助手
        ShowOutOfTrap = 8,//超出障碍提示
        AutoFight = 9,//在线挂机显示
        RangeHangUp = 10,//范围挂机显示
        ShowMember = 11,//队伍信息框
        TakePet = 12,//召唤出战
        RideHorse = 13,//骑乘
        Athletics = 14,//竞技

        //显示
        Monster = 15,//怪物模型
        SyncOtherPlayer = 16,//是否同步玩家信息
        ShowPlayerHp = 17,//显示玩家血条
        TurnOffPlayerEffect = 18,//关闭玩家特效，技能
        OnlyShowName = 19,//只显示名字(附加于18的类型场景下)
        ExitFubenInBattle = 20,//战斗中退出副本
        /// <summary>
        /// This value is read directly by InitSceneLimitData as a distance; SceneLimit has no case
        /// for it and returns false.
        /// </summary>
        HideDistance = 21,//怪物隐藏距离

        //NPC箭头
        ShowArrow = 22,//当不能传送时不显示场景传送箭头
        JoinGuildActivity = 23,//参加帮派的活动

        UseMagicWweapon = 24,//使用法宝
    }

    /// <summary>
    /// Revive rules for one scene type: max revives, required item and a time-to-cost schedule
    /// parsed from the table.
    /// </summary>
    public class ReliveInfo
    {
        /// <summary>
        /// Zero means no revive window: SceneUnitDeath then switches the local player to avatar
        /// status instead.
        /// </summary>
        public int iMaxTimes;//场景最大复活次数
        public int iNeedPropsId;
        public string strNeedPropsIcon;
        public Texture2D texNeedPropsIcon;
        public int[] iReliveTime;//点击复活的时间
        public int[] iReliveCost;//点击复活需要使用的道具数量

        public ReliveInfo()
        {
        }
        /// <summary>
        /// 获取复活花费
        /// </summary>
        /// <param name="time">当前复活时间</param>
        /// <returns></returns>
        public int GetReliveCost(int time)
        {
            // With no schedule, -1 is returned as the no-cost marker.
            if (iReliveTime == null || iReliveTime.Length < 1)
            {
                return -1;
            }

            // Finds the smallest time threshold at or above time and returns its cost. Example:
            // times [10,30,60], costs [1,2,3]; time 25 gives 2, and time 70 gives -1.
            int temp = 9999, cost = -1;
            for (int i = 0; i < iReliveTime.Length; i++)
            {
                // Thresholds below time are skipped, so a time past every threshold keeps the
                // initial -1.
                if (time <= iReliveTime[i])
                {
                    if (temp > iReliveTime[i])
                    {
                        temp = iReliveTime[i];
                        cost = iReliveCost[i];
                    }
                }
            }
            // The starting bound of 9999 means thresholds at or above 9999 are never chosen.
            return cost;

        }

        /// <summary>
        /// Parses a schedule string of time,cost pairs separated by '|'. For example, "10,1|30,2"
        /// gives times [10,30] and costs [1,2]. null leaves the arrays unchanged.
        /// </summary>
        public void SetReliveCost(string cost)
        {
            if (cost == null)
            {
                return;
            }
            // Split on a non-null string always returns at least one element, so empty segments
            // are handled in the loop.
            string[] temp = cost.Split('|');
            if (temp == null || temp.Length < 1)
            {
                return;
            }
            List<int> time = new List<int>();
            List<int> tempCost = new List<int>();
            foreach (string tempcost in temp)
            {
                if (tempcost == string.Empty)
                {
                    continue;
                }
                // Segments with fewer than two comma parts are skipped; parts beyond the second
                // are ignored.
                string[] t = tempcost.Split(',');
                if (t == null || t.Length < 2)
                {
                    continue;
                }
                // Number parse errors are caught and the loop goes on to the next segment.
                try
                {
                    time.Add(int.Parse(t[0]));
                    tempCost.Add(int.Parse(t[1]));
                }
                catch (Exception)
                {

                }
            }
            // The arrays are replaced as a whole, even when parsing yields none.
            iReliveTime = time.ToArray();
            iReliveCost = tempCost.ToArray();

        }
    }

    /// <summary>
    /// One row of the revive buff table: description, effect function and its parameter strings.
    /// </summary>
    public class ReliveBuffInfo
    {
        public string strBuffDes;
        public string strXiaoGuoHanShu;
        public string strXiaoGuoCanShu;

        public ReliveBuffInfo()
        {
        }
    }

    //[场景复活BUFF表]
    public ReliveBuffInfo[] aSceneReliveBuffInfo;


    //[场景权限表]
    private Dictionary<int, Dictionary<EnumSceneLimitType, float>> dicSceneLimitData = null;
    /// <summary>
    /// The limit row of the current scene type, or null when that type has no row; SceneLimit reads
    /// only this.
    /// </summary>
    private Dictionary<EnumSceneLimitType, float> dicCurSceneLimit = null;
    /// <summary>
    /// Revive rules keyed by scene type id, read from the same parameter table as the limits.
    /// </summary>
    private Dictionary<int, ReliveInfo> dicSceneReliveInfo = null;
    /// <summary>
    /// Chosen for the current scene type in InitSceneLimitData, and null when that type has no row.
    /// </summary>
    public ReliveInfo curSceneReliveInfo;

    //[场景加载加载某个纹理]
    private Dictionary<int, Dictionary<string, string>> dicSceneLoadTextureInfo = null;

    //初始化场景权限数据
    #region 场景数据的逻辑

    public void InitSceneLimitData()
    {
        // The revive buff table is read only once per process, while the array is still null.
        if (aSceneReliveBuffInfo == null)
        {
            FileIO file = Resource.ReadTable("ti_revive_elem.dat", true);
            if (file != null)
            {
                int len = file.GetShort();
                // Sized len + 1 so ids from 0 to len fit. For example, len 3 gives 4 slots, and an
                // id of 4 or more is dropped.
                aSceneReliveBuffInfo = new ReliveBuffInfo[len + 1];
                Debuger.Log("InitTable【场景复活BUFF表】Len = " + len);
                for (int i = 0; i < len; i++)
                {
                    ReliveBuffInfo info = new ReliveBuffInfo();
                    int id = file.GetShort();
                    file.GetInt();//复活图标
                    file.GetInt();//头
                    file.GetString();//前缀
                    info.strXiaoGuoHanShu = file.GetString();
                    info.strXiaoGuoCanShu = file.GetString();
                    file.GetString();//后缀
                    file.GetString();//buff图标
                    file.GetString();//主标题
                    file.GetString();//副标题
                    file.GetString();//标签
                    file.GetString();
                    info.strBuffDes = file.GetString();
                    // Rows whose id would overflow the array are skipped rather than throwing.
                    if (id < aSceneReliveBuffInfo.Length)
                    {
                        aSceneReliveBuffInfo[id] = info;
                    }
                }
                file.Close();
            }
        }

        // The parameter table is read once. The three dictionaries are rebuilt together when the
        // limit data is missing or empty.
        if (dicSceneLimitData == null || dicSceneLimitData.Count <= 0)
        {
            dicSceneLimitData = new Dictionary<int, Dictionary<EnumSceneLimitType, float>>();
            dicSceneReliveInfo = new Dictionary<int, ReliveInfo>();
            dicSceneLoadTextureInfo = new Dictionary<int, Dictionary<string, string>>();
            FileIO file = Resource.ReadTable("ti_changjing_canshu.dat", true);
            if (file != null)
            {
                int len = file.GetShort();
                Debuger.Log("InitTable【场景配置参数表】Len = " + len);
                for (int i = 0; i < len; i++)
                {
                    Dictionary<EnumSceneLimitType, float> temp = new Dictionary<EnumSceneLimitType, float>();
                    ReliveInfo info = new ReliveInfo();

                    // The row key is a single byte; lookups below use (int)eSceneType, so rows are
                    // keyed by scene type.
                    int sceneid = file.GetByte();//场景ID
                    short curecount = file.GetShort();//吃药次数
                    // Counts and flags are stored as floats so every limit shares one value type.
                    temp.Add(EnumSceneLimitType.UseHPMP, curecount);

                    float curecd = file.GetFloat();//吃药CD
                    temp.Add(EnumSceneLimitType.HPMPCD, curecd);

                    short relivecount = file.GetShort();
                    temp.Add(EnumSceneLimitType.Relive, relivecount);
                    info.iMaxTimes = relivecount;
                    info.iNeedPropsId = file.GetInt();
                    info.strNeedPropsIcon = Resource.GetResourceName(file.GetInt());
                    info.SetReliveCost(file.GetString());

                    // When ids repeat, the first row wins for revive data, textures and limits.
                    if(!dicSceneReliveInfo.ContainsKey(sceneid))
                        dicSceneReliveInfo.Add(sceneid, info);


                    short bag = file.GetShort();//背包
                    temp.Add(EnumSceneLimitType.OpenPackage, bag);

                    short storage = file.GetShort();//仓库
                    temp.Add(EnumSceneLimitType.OpenWareHouse, storage);

                    short map = file.GetShort();//地图
                    temp.Add(EnumSceneLimitType.ShowMap, map);

                    short helper = file.GetShort();//小助手
                    temp.Add(EnumSceneLimitType.ShowHelper, helper);

                    short toofar = file.GetShort();//超出障碍提示
                    temp.Add(EnumSceneLimitType.ShowOutOfTrap, toofar);

                    // The one hang-up column feeds both AutoFight and RangeHangUp. SceneLimit
                    // treats 1 as AutoFight and 2 as RangeHangUp, so one value chooses one mode.
                    short auto = file.GetShort();//在线挂机
                    temp.Add(EnumSceneLimitType.AutoFight, auto);

                    temp.Add(EnumSceneLimitType.RangeHangUp, auto);

                    short team = file.GetShort();//队伍信息框
                    temp.Add(EnumSceneLimitType.ShowMember, team);

                    short pet = file.GetShort();//召唤宠物
                    temp.Add(EnumSceneLimitType.TakePet, pet);

                    short ride = file.GetShort();//骑乘
                    temp.Add(EnumSceneLimitType.RideHorse, ride);

                    short athletics = file.GetShort();//竞技
                    temp.Add(EnumSceneLimitType.Athletics, athletics);

                    short monster = file.GetShort();//怪物模型
                    temp.Add(EnumSceneLimitType.Monster, monster);

                    short syncclient = file.GetShort();//角色信息
                    temp.Add(EnumSceneLimitType.SyncOtherPlayer, syncclient);

                    short hp = file.GetShort();//人物血条
                    temp.Add(EnumSceneLimitType.ShowPlayerHp, hp);

                    short effect = file.GetShort();//关闭玩家特效，技能
                    temp.Add(EnumSceneLimitType.TurnOffPlayerEffect, effect);
                    
                    short onlyname = file.GetShort();//只显示名字
                    temp.Add(EnumSceneLimitType.OnlyShowName, onlyname);

                    short combatout = file.GetShort();//战斗中退出副本
                    temp.Add(EnumSceneLimitType.ExitFubenInBattle, combatout);


                    short distance = file.GetShort();//怪物隐藏距离
                    temp.Add(EnumSceneLimitType.HideDistance, distance);

                    short arrow = file.GetShort();//场景传送NPC箭头显示
                    temp.Add(EnumSceneLimitType.ShowArrow, arrow);

                    short guild = file.GetShort();//参加帮派的活动的场景
                    temp.Add(EnumSceneLimitType.JoinGuildActivity, guild);

                    short mwl = file.GetShort();//使用法宝
                    temp.Add(EnumSceneLimitType.UseMagicWweapon, mwl);

                    // Loading backgrounds as sceneKey,textureKey pairs separated by '|'. For
                    // example, "a,b|c,d" maps a to b and c to d.
                    string strLoadTexture = file.GetString();
                    string[] temp_sz = strLoadTexture.Split('|');
                    if (temp_sz.Length <= 0)
                    {
                        Dictionary<string, string> temp_tex = new Dictionary<string, string>();
                        temp_tex.Add("-1", "-1");
                        if (!dicSceneLoadTextureInfo.ContainsKey(sceneid))
                            dicSceneLoadTextureInfo.Add(sceneid, temp_tex);
                    }
                    else
                    {
                        Dictionary<string, string> temp_tex = new Dictionary<string, string>();
                        // An empty first segment stores the "-1" marker, which later means no
                        // loading background.
                        if (temp_sz[0] == null || temp_sz[0] == string.Empty)
                        {
                            temp_tex.Add("-1", "-1");
                            if (!dicSceneLoadTextureInfo.ContainsKey(sceneid))
                                dicSceneLoadTextureInfo.Add(sceneid, temp_tex);
                        }
                        else
                        {
                            // Pairs without exactly two comma parts are skipped, and a repeated
                            // key keeps its first texture.
                            for (int jj = 0; jj < temp_sz.Length; jj++)
                            {
                                string[] temp_str = temp_sz[jj].Split(',');
                                if (temp_str.Length != 2)
                                {
                                    continue;
                                }
                                string rawSceneKey = temp_str[0];
                                string rawTextureKey = temp_str[1];
                                if (!temp_tex.ContainsKey(rawSceneKey))
                                    temp_tex.Add(rawSceneKey, rawTextureKey);
                            }
                            if (!dicSceneLoadTextureInfo.ContainsKey(sceneid))
                                dicSceneLoadTextureInfo.Add(sceneid, temp_tex);
                        }
                    }

                    // Limits are stored last, after the revive and texture data for the same row.
                    if (!dicSceneLimitData.ContainsKey(sceneid))
                        dicSceneLimitData.Add(sceneid, temp);
                }
                file.Close();
            }
        }

        // The current row is cleared first so a scene type with no row ends up with no limits at
        // all.
        dicCurSceneLimit = null;
        if (dicSceneLimitData != null && dicSceneLimitData.Count > 0)
        {
            // Needs a core with eSceneType already set; the login methods call this after reading
            // the layout.
            if (dicSceneLimitData.ContainsKey((int)sceneCore.eSceneType))
            {
                dicCurSceneLimit = dicSceneLimitData[(int)sceneCore.eSceneType];
                foreach (KeyValuePair<EnumSceneLimitType, float> curLimitInfo in dicCurSceneLimit)
                {
                    Debuger.Log("【场景权限】" + curLimitInfo.Key + "____" +
                         curLimitInfo.Value + "___" + SceneLimit(curLimitInfo.Key));
                }
            }
        }

        // Same lookup for revive rules, with null when the type has no row.
        curSceneReliveInfo = null;
        if (dicSceneReliveInfo != null && dicSceneReliveInfo.Count > 0)
        {
            if (dicSceneReliveInfo.ContainsKey((int)sceneCore.eSceneType))
            {
                curSceneReliveInfo = dicSceneReliveInfo[(int)sceneCore.eSceneType];
            }
        }

        // Default distance of 25, replaced by the row's HideDistance value truncated to an int.
        MonsterHideDistance = 25;
        if (dicCurSceneLimit != null)
        {
            if (dicCurSceneLimit.ContainsKey(EnumSceneLimitType.HideDistance))
            {
                MonsterHideDistance = (int)dicCurSceneLimit[EnumSceneLimitType.HideDistance];
            }
        }
        // NPC interaction range follows the monster hide distance.
        NPCManager.SetInteractRange(MonsterHideDistance);
        // Re-creates potion permissions from the current row, even when it is null.
        InitCurSceneHPPermission(dicCurSceneLimit);
        string temp_sz1 = null;

        // Loading background: a "-1" key in the type's map means none. Otherwise the current
        // resource name picks the texture, and a value of "-1" also means none.
        if (dicSceneLoadTextureInfo != null)
        {
            if (dicSceneLoadTextureInfo.ContainsKey((int)sceneCore.eSceneType))
            {
                Dictionary<string, string> temp_tex = dicSceneLoadTextureInfo[(int)sceneCore.eSceneType];

                // The "-1" key is checked before the resource name, so the marker row always
                // yields null.
                if (temp_tex.ContainsKey("-1"))
                {
                    temp_sz1 = temp_tex["-1"];
                    if (temp_sz1 == "-1")
                    {
                        temp_sz1 = null;
                    }
                }
                else if (temp_tex.ContainsKey(sceneCore.strResources))
                {
                    // A resource name not in the map leaves the background null.
                    temp_sz1 = temp_tex[sceneCore.strResources];
                    if (temp_sz1 == "-1")
                    {
                        temp_sz1 = null;
                    }
                }
            }
        }

        // Monsters and players share the hide distance, except in EScene, where players use
        // ScenePlayerHideDistance.
        sceneCore.fHideMonster = MonsterHideDistance;
        sceneCore.HIDE_PLAYER_DIS = MonsterHideDistance;
        if (sceneCore.eSceneType == ESceneType.EScene)
            sceneCore.HIDE_PLAYER_DIS = ScenePlayerHideDistance;

        // A null background name is passed on as is to the full-screen loading texture loader.
        Resource.strLoadingFullScreenBG = temp_sz1;
        Resource.LoadLodingFullScreenTexture(true);
    }

    //根据当前场景的权限初始化药使用CD时间和次数
    public void InitCurSceneHPPermission(Dictionary<EnumSceneLimitType, float> curSceneLimit)
    {
        // A fresh permission object is always set first, so a scene with no row keeps its
        // defaults.
        PackageManager.HP_Permission = new VIPPermission();
        if (curSceneLimit == null)
            return;

        // Both the count and the cooldown must be present to change anything.
        if (curSceneLimit.ContainsKey(EnumSceneLimitType.UseHPMP) && curSceneLimit.ContainsKey(EnumSceneLimitType.HPMPCD))
        {
            // -1 means unlimited uses; only the cooldown is taken from the row.
            if (curSceneLimit[EnumSceneLimitType.UseHPMP] == -1)
            {
                PackageManager.HP_Permission.iLeftCount = -1;
                PackageManager.HP_Permission.fCD = curSceneLimit[EnumSceneLimitType.HPMPCD];
            }
            else if (curSceneLimit[EnumSceneLimitType.UseHPMP] > 0)
            {
                // A positive count is stored as whole uses. For example, 5.0 gives 5. A count of 0
                // keeps the default object.
                PackageManager.HP_Permission = new VIPPermission();
                PackageManager.HP_Permission.iLeftCount = (int)curSceneLimit[EnumSceneLimitType.UseHPMP];
                PackageManager.HP_Permission.fCD = curSceneLimit[EnumSceneLimitType.HPMPCD];
            }
        }

    }

    //判断场景权限
    public bool SceneLimit(EnumSceneLimitType limitType)
    {
        // With no core or no row for the current scene type, every limit reads as false.
        if (sceneCore == null || dicCurSceneLimit == null || dicCurSceneLimit.Count <= 0)
        {
            return false;
        }

        // Types missing from the row are false as well.
        if (!dicCurSceneLimit.ContainsKey(limitType))
        {
            return false;
        }


        switch (limitType)
        {
            // Any non-zero value, including -1 for unlimited, allows potions.
            case EnumSceneLimitType.UseHPMP://使用小药
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            // The cooldown limit is true only for a positive value; -1 and 0 both give false.
            case EnumSceneLimitType.HPMPCD://药物冷却
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] > 0)
                {
                    return true;
                }
                break;

            // Revive is allowed for any positive count.
            case EnumSceneLimitType.Relive://复活
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] > 0)
                {
                    return true;
                }
                break;

            // From here on most types are true only for exactly 1; 0 and any other value give
            // false.
            case EnumSceneLimitType.OpenPackage://背包
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.OpenWareHouse://仓库
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.ShowMap://地图
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.ShowHelper://小助手
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.ShowOutOfTrap://超出障碍提示
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            // Auto-fight also needs the player to reach the novice level for showing it, whatever
            // the table says.
            case EnumSceneLimitType.AutoFight://在线挂机显示
                if (PlayerManager.player.iLevel < NoviceGuideManager.iShowAutoFightLevel)
                {
                    return false;
                }
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            // Range hang-up is true only for 2, the same column that AutoFight reads as 1.
            case EnumSceneLimitType.RangeHangUp://范围挂机显示
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 2)
                {
                    return true;
                }
                break;
            case EnumSceneLimitType.ShowMember://队伍信息框
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.TakePet://召唤出战
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.RideHorse://骑乘
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.Athletics://竞技
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.Monster://怪物模型
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.SyncOtherPlayer://是否同步玩家信息
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;
            case EnumSceneLimitType.ShowPlayerHp://显示玩家血条
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.TurnOffPlayerEffect://关闭玩家特效，技能
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.OnlyShowName://只显示名字
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.ExitFubenInBattle://战斗中退出副本
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            case EnumSceneLimitType.ShowArrow://当不能传送时不显示场景传送箭头
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;
            case EnumSceneLimitType.JoinGuildActivity://当时是否参加帮派的活动
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;
            case EnumSceneLimitType.UseMagicWweapon://法宝
                if (dicCurSceneLimit[limitType] == 0)
                {
                    return false;
                }
                else if (dicCurSceneLimit[limitType] == 1)
                {
                    return true;
                }
                break;

            // HideDistance and any type not listed fall here.
            default:
                return false;
        }
        // Reached when a case's value matched neither branch, for example 2 for OpenPackage.
        return false;
    }

    /// <summary>
    /// True for thirteen scene types, from EWild through EStrideGuild, and false for all others; it
    /// needs a live core.
    /// </summary>
    public bool IsNeedShowEffectBtn()
    {
        if (sceneCore.eSceneType == ESceneType.EWild)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EAthletics)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EArena)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EGuildManor)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EGuildPillage)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EBrotherhood)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EGuildBoss)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EGuildRobber)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EHordeFight)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EHordeGoldMountain)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EHordeGuess)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EStrideAthletics)
        {
            return true;
        }
        if (sceneCore.eSceneType == ESceneType.EStrideGuild)
        {
            return true;
        }
        return false;
    }

    #endregion
}
