/*
 * Turns synced birth data into scene objects once a model has loaded.
 * MilitaryBornSync.OnCharacterLoad orients the model and picks a builder by unit type. Each
 * builder sets a tag and layer, and builds a DomeUnitCore where one is needed. SetUnitData copies
 * the shared fields into that core before it is registered with the fight manager and mini map and
 * placed on the terrain. A pet whose master has not arrived waits in the static needFindMaster map
 * until add_player for that id runs. ModifyElementsSync re-applies parts to an existing model,
 * MountBornSync seats a rider on a loaded mount and queues MountVisualSync loads, and
 * ModelViewSync hands preview models to UI windows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;
using flatmsg.sharemsg;

/// <summary>
/// Holds one unit's synced birth data. When its model loads, it builds, fills and registers the
/// matching DomeUnitCore. Its fields are read by OnCharacterLoad, the add_* builders and
/// SetUnitData.
/// </summary>
public class MilitaryBornSync : BornSync
{
    public int iBaseId; // 基础数据表id
    public int iMaster; // 宠物的主人
    public uint iBaseSeed; // 客户端使用的随机数种子
    public bool isFreshman; // 是否是新手产生的
    public int iLevel;
    /// <summary>
    /// Defaults to 3 when the sync leaves it unset, and is copied unchanged to the unit's
    /// bProfession.
    /// </summary>
    public int bProfession = 3;//职业（用于应用固有技能的职业差异）
    public long iTeamId; //队伍id
    public string strIcon;
    public string eventName; //ai事件触发名称（策划给的字段中无对应字段描述！）
    public short iCamp; //阵型编号
    /// <summary>
    /// Used three ways: OnCharacterLoad zooms the model by it, SetUnitData stores it as fBodyScale,
    /// and it multiplies the controller radius for born and blind effects.
    /// </summary>
    public float fSize = 1; //大小
    public float fAlbertRange; //发现攻击的距离
    public float fChaseRange; //追击的距离
    public float fFigureRadius = 0.5F;
    public float fRealScale = 1; //   实际数值，相通躲避、穿透效果
    public float fVisualScale = 1;//   视觉数值，放大怪物
    public Vector3[] patrols; //巡逻点
    public int[] skills; //技能列表
    /// <summary>
    /// Created in the constructor, so SetAttr can write into it without a null check. SetUnitData
    /// passes it to CombatPartComponent.Copy together with the built unit's CombatPart.
    /// </summary>
    public CombatPartComponent combatPart; //战斗属性
    public int idamageVisual; // 受击visual id
    public int iDeathVisual; // 死亡visual id
    public bool isSetLocalPlayerData;

    /// <summary>
    /// Static map from a master's real id to a pet that loaded before its master. Every instance
    /// shares it: add_pet adds entries and add_player removes the entry for its own id.
    /// </summary>
    public static Dictionary<int, DomeUnitCore> needFindMaster = new Dictionary<int, DomeUnitCore>();

    /// <summary>
    /// SetUnitData resolves every id here through the skill manager and plays each as an effect on
    /// the unit. Unlike the born visual, this does not depend on IsNewBorn.
    /// </summary>
    public int[] iBlindVisual; //出生visual id
    public int iBornVisual; //出生visual id
    public int iBornAction; // 出生动作
    public int iHitVisual; // 受击visual id
    public int iNormalDeathVisual; // 普通死亡visual id
    public int iCritDeathVisual; // 暴击死亡visual id
    /// <summary>
    /// When true, OnCharacterLoad runs a death frame on the built core right after building, so a
    /// unit that arrives dead is shown dead.
    /// </summary>
    public bool IsDead; //出生说明已经死亡？
    /// <summary>
    /// Gates the born effect in SetUnitData and the born animation attempt in add_monster. A unit
    /// that is not new skips both.
    /// </summary>
    public bool IsNewBorn = true; //新生的还是出现在屏幕里的

    //以下是同步过来的属性
    public byte bProfessionCamp; //命运阵营
    public string strCampDuty; //命运阵营责任名称
    public string strMagicWeaponModel; //所持神器对应的武器模型
    public short sMagicWeaponLevel; // 神器的等级
    public byte bVipLevel; // VIP标志
    public int iWeaponStarLevel; //武器的强化等级,显示武器颜色用
    public int iClothStarLevel; //衣服的强化等级，显示武器颜色用
    public long lGuildId; //公会id
    public string strGuildName; //公会名称
    public string strGuildDuty; //公会职位
    public int iGuildFlag; //公会旗帜图标值
    public string strGuildFlagIcon; //公会旗帜图标名字
    public string[] strTitleName; //称号名称
    public string[] strTitleIcon; //称号图标
    public bool isNormalPet = true; //是否是普通类型的宠物
    public string talk; //npc对话文字
    public string function; //npc功能标志
    public string func_flags; //npc功能标志对应的附加参数
    public string strAiScript; //ai脚本模块名称
    /// <summary>
    /// When set, SetUnitData asks the asset manager to load this mount. If its rider is the local
    /// player, SetUnitData also resets the mount manager's ride info.
    /// </summary>
    public MountBornSync mountBorn; //坐骑数据
    
    public MilitaryBornSync()
        : base()
    {
        combatPart = new CombatPartComponent();
    }
    /// <summary>
    /// Copies one attribute frame into combatPart: current and derived values first, then the base
    /// values. A null frame leaves combatPart unchanged. Only values written before SetUnitData
    /// runs reach the unit through its Copy call.
    /// </summary>
    public void SetAttr(FrameUpdateResUnitAttr attr)
    {
        if (attr == null)
        {
            return;
        }
        combatPart.iCurrHp = attr.ShengMing;
        combatPart.iMaxHp = attr.MaxShengming;
        combatPart.iCurrEnergy = attr.NengLiang;
        combatPart.iMaxEnergy = attr.MaxNengliang;
        combatPart.fRecoveryHp = attr.ShengmingHuifu;
        combatPart.iAttack = attr.GongJi;
        combatPart.iDefense = attr.FangYu;
        combatPart.iPoFang = attr.PoFang;
        combatPart.iCrit = attr.BaoJi;
        combatPart.iTenacity = attr.RenXing;
        combatPart.iHit = attr.MingZhong;
        combatPart.iDodge = attr.ShanBi;
        combatPart.fMoveSpeed = attr.YidongSudu;
        combatPart.fRecoveryEnergy = attr.NengliangHuifu;
        combatPart.fAttackRecHp = attr.GongjiXixue;
        combatPart.fAttackRecEnergy = attr.GongjiJuneng;
        combatPart.fCritHurtRate = attr.BaojiShanghai;
        combatPart.fHarmAddRate = attr.ShanghaiJiacheng;
        combatPart.fHarmRedRate = attr.ShanghaiJianmian;
        combatPart.fReduceSkillCold = attr.JinengLengque;
        combatPart.fAttackInterval = attr.GongjiPinlv;
        combatPart.iDefenseNeed = attr.FangyuXuqiu;
        combatPart.iCritNeed = attr.BaojiXuqiu;
        combatPart.iDodgeNeed = attr.ShanbiXuqiu;

        // The base block mirrors the block above field for field, using the attr members with the
        // Jichu prefix.
        combatPart.iBaseHp = attr.JichuShengming;
        combatPart.iBaseEnergy = attr.JichuNengliang;
        combatPart.fBaseRecoveryHp = attr.JichuShengmingHuifu;
        combatPart.iBaseAttack = attr.JichuGongji;
        combatPart.iBaseDefense = attr.JichuFangyu;
        combatPart.iBasePoFang = attr.JichuPofang;
        combatPart.iBaseCrit = attr.JichuBaoji;
        combatPart.iBaseTenacity = attr.JichuRenxing;
        combatPart.iBaseHit = attr.JichuMingzhong;
        combatPart.iBaseDodge = attr.JichuShanbi;
        combatPart.fBaseMoveSpeed = attr.JichuYidongSudu;
        combatPart.fBaseRecoveryEnergy = attr.JichuNengliangHuifu;
        combatPart.fBaseAttackRecHp = attr.JichuGongjiXixue;
        combatPart.fBaseAttackRecEnergy = attr.JichuGongjiJuneng;
        combatPart.fBaseCritHurtRate = attr.JichuBaojiShanghai;
        combatPart.fBaseHarmAddRate = attr.JichuShanghaiJiacheng;
        combatPart.fBaseHarmRedRate = attr.JichuShanghaiJianmian;
        combatPart.fBaseReduceSkillCold = attr.JichuJinengLengque;
        combatPart.fBaseAttackInterval = attr.JichuGongjiPinlv;
    }
    /// <summary>
    /// Runs when the model is ready. It orients the model from bornDir and dispatches on bigType to
    /// a builder, then zooms by fSize and replays death if IsDead. NPC, collection and unlisted
    /// types leave core null, so the death step never runs for them.
    /// </summary>
    public override void OnCharacterLoad(GameObject character)
    {
        character.name = this.strName;
        // bornDir is read either as a forward vector or as Euler angles. For example, (0,90,0) as
        // forward points the model up the Y axis, while as Euler angles it turns the model 90
        // degrees about Y.
        if (!this.isEulerAngles)
        {
            character.transform.forward = this.bornDir;
        }
        else
        {
            character.transform.eulerAngles = this.bornDir;
        }
        DomeUnitCore core = null;
        StatueBaseComponent statue = null;
        switch (this.bigType)
        {
            case EUnitType.EPlayer:
            case EUnitType.EVirtualPlayer:
                {
                    add_player(ref core, character);
                    break;
                }
            case EUnitType.EMonster:
                {
                    add_monster(ref core, character);
                    break;
                }
            // Towers are built inline in the same order as the other builders: build, add
            // CombatPartComponent, SetUnitData, then InitComponent.
            case EUnitType.ETower:
                {
                    character.tag = "Tower";
                    character.layer = 17;
                    core = DomeUnitBuilder.BuildMonsterUnit(this.iRealId, this.bigType, this.iCamp, character, 0);
                    core.AddComponent<CombatPartComponent>();
                    SetUnitData(ref core, this);
                    core.InitComponent();
                    //这是防御塔，貌似不该简单的统一处理，防御塔贴图塌陷，用 Statue 自动处理.///
                    if (this.strModelName.Contains("fangyuta"))
                    {
                        statue = core.AddComponent<StatueBaseComponent>();
                        statue.SetModel("cj_fangyuta_dizuo", false);
                    }
                    ComponentEngine.DomeSceneCore.fightManager.Actors.AddLast(core);
                    Control.sceneManager.miniMap.AddTower(core);
                    // bornPos is passed by ref with the unit's RealScale, so the stored field can
                    // be replaced by the terrain position before it is applied to the transform.
                    Utils.GetTerrainPos(ref bornPos, core.RealScale);
                    character.transform.position = bornPos;
                    break;
                }
            case EUnitType.EPet:
                {
                    add_pet(ref core, character);
                    break;
                }
            case EUnitType.ENpc:
                {
                    add_npc(character);
                    break;
                }
            case EUnitType.EStatue:
                {
                    add_statue(ref core, character);
                    break;
                }
            case EUnitType.ECollection:
                {
                    add_collection(character);
                    break;
                }
        }
        Utils.ZoomGameObject(character.transform, this.fSize);
        // A death replay needs a built core. The frame carries the scene's current self frame
        // number, so it acts as a death happening now.
        if (this.IsDead && core != null)
        {
            FrameDeathSync frame = new FrameDeathSync(core.iRealId, (uint)SceneManager.sceneCore.iCurrSelfFrameNumber);
            core.DoAction(frame, SceneManager.sceneCore);
        }
    }
    
    /// <summary>
    /// Builds a player or virtual player unit. For the local player it also wires the unit into the
    /// global managers, camera and audio. It then renames any pet that was waiting for this player
    /// as master.
    /// </summary>
    void add_player(ref DomeUnitCore core, GameObject character)
    {
        character.layer = 8;
        character.tag = "Player";
        // Replaces the plain name set in OnCharacterLoad. For example, name "Hero" with base id 12
        // becomes "Hero_12".
        character.name = string.Format("{0}_{1}", this.strName, this.iBaseId);
        //玩家
        core = DomeUnitBuilder.BuildUnit(this.iRealId, this.iBaseId, this.bigType, this.iCamp, character, 0);
        core.AddComponent<CombatPartComponent>();
        // Set before SetUnitData so the unit receives this script name. For example, model "m01"
        // gives "m01.ai".
        this.strAiScript = this.strModelName + ".ai";//脚本名称是模型名称
        SetUnitData(ref core, this);
        core.InitComponent();
        //判断如果是本地玩家，那么设置player的静态访问变量为当前值
        if (this.iRealId == SceneManager.sceneCore.LocalPlayerId)//是本地玩家
        {
            SceneInfo sceneInfo = GameObject.FindObjectOfType(typeof(SceneInfo)) as SceneInfo;
            if (sceneInfo)
            {
                sceneInfo.SetScene(character.transform, SceneLoadMode.BaseArea, 150, null);
            }
            //箭头指向
            if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowArrow))
            {
                core.AddComponent<FindMonsterComponent>();
            }

            // These static handles are assigned after SetUnitData. For this unit, SetUnitData
            // takes the local-player name-colour branch, which does not read them.
            PlayerManager.playerGameObject = character;
            PlayerManager.playerPos = core.GetComponent<PositionComponent>();
            PlayerManager.playerState = core;
            PlayerManager.playerFightAttr = core.CombatPart;
            this.bVipLevel = (byte)VIPManager.iPlayerVIPLevel;

            //如果是本地玩家,那么需要初始化技能信息
            Control.playerManager.InitSkillData();
            //如果是本地玩家，那么需要初始化摇杆操作
            Control.inputManager.SetJoystickObject(true);
            //如果是本地玩家，选中指示器
            Control.actorManager.CreateMoveTarget();

            //如果是本地玩家，那么开始载入主角UI,同时初始化玩家状态
            Control.assetManager.FinishLoadLocalPlayer();
            Control.sceneManager.SetCameraTarget(character.transform);
            Control.sceneManager.miniMap.SetPlayer(character.transform);
            // The listener moves from the camera to the local player's model. The camera's
            // listener is removed right after, so the scene does not keep two.
            character.AddComponent<AudioListener>();
            Control.sceneManager.RemoveCameraAudioListen();
        }

        //这个是玩家
        ComponentEngine.DomeSceneCore.fightManager.Actors.AddLast(core);
        //判断是否需要修改他的人名
        if (needFindMaster.ContainsKey(iRealId))
        {
            if (needFindMaster[iRealId].Draw != null)
            {
                needFindMaster[iRealId].Draw.ModifyMasterName(this.strName);
                // Makes the waiting pet the controlled pet for the local player, matching what
                // add_pet does when the master already exists.
                if (iRealId == DomeSceneCore.Instance.LocalPlayerId)
                {
                    PetManager.CurrPetState = needFindMaster[iRealId];
                }
            }
            needFindMaster.Remove(iRealId);
        }
        //设置武器光效
        Color weaponColor = Control.equipmentManager.GetEquipColor(core.iWeaponStarLevel);
        Color clothColor = Control.equipmentManager.GetEquipColor(core.iClothStarLevel);
        Utils.ChangeSkinRimColor(core.BaseGameObject, weaponColor, "wq");
        Utils.ChangeSkinRimColor(core.BaseGameObject, clothColor, "yf");
        core.Action.ResetRimColor();
        //不是场景的时候显示竞技场伙伴
        if (SceneManager.sceneCore.eSceneType != ESceneType.EScene)
        {
            Control.athleticsTeamManager.SetAthletics(core);
        }
        //场景，野外地图显示队伍成员
        if (SceneManager.sceneCore.eSceneType == ESceneType.EScene || SceneManager.sceneCore.eSceneType == ESceneType.EWild)
        {
            TeamManager.SetMemberDomeUnitCore(core);
        }
        Control.sceneManager.miniMap.AddPlayer(core);
        //获取当前位置
        Utils.GetTerrainPos(ref bornPos, core.RealScale);
        character.transform.position = bornPos;
    }

    /// <summary>
    /// Builds a monster unit. It adds skills, an optional skin texture, a main-colour tint and a
    /// born animation, then registers the monster and places it on the terrain.
    /// </summary>
    void add_monster(ref DomeUnitCore core, GameObject character)
    {
        character.tag = "Monster";
        // Small types 3 and 4 use a separate monster layer; every other small type uses layer 10.
        if (smallType == 3 || smallType == 4)
        {
            character.layer = Layers.LAYER_NB_MONSTER;
        }
        else
        {
            character.layer = 10;
        }
        // The Animation is looked up on the root first, then in children. AlwaysAnimate keeps it
        // playing when the model is off screen.
        Animation anim = character.GetComponent<Animation>();
        if (!anim)
        {
            anim = character.GetComponentInChildren<Animation>();
        }
        if (anim)
        {
            anim.cullingType = AnimationCullingType.AlwaysAnimate;
        }
        core = DomeUnitBuilder.BuildMonsterUnit(this.iRealId, this.bigType, this.iCamp, character, this.smallType);
        core.AddComponent<CombatPartComponent>();
        SetUnitData(ref core, this);
        // add_monster is the only builder here that calls InitSkillData, so only monsters turn the
        // skills array into skill data. It runs after SetUnitData and before InitComponent.
        InitSkillData(ref core, this);


        core.InitComponent();
        //设置贴图
        if (this.strSkinTex != null && this.strSkinTex != string.Empty)
        {
            Texture2D t = Resource.GetIcon(this.strSkinTex, 60, 60);
            Utils.ChangeSkinTexture(character, t);
        }
        Utils.ChangeSkinColor(character, this.skinColor, "_MainColor");
        //new:设置怪物的初始化动作。
        if (this.IsNewBorn && !core.Action.PlaySpecifiedAnimation("chusheng", 0, false))
        {
            core.Action.PlayIdle();
        }
        ComponentEngine.DomeSceneCore.fightManager.Actors.AddLast(core);
        Control.sceneManager.miniMap.AddMonster(core);
        Utils.GetTerrainPos(ref bornPos, core.RealScale);
        character.transform.position = bornPos;
    }

    /// <summary>
    /// NPCs get no DomeUnitCore. They are placed on the terrain and given an NPCState filled from
    /// the sync fields, then registered by real id with the NPC manager.
    /// </summary>
    void add_npc(GameObject character)
    {
        character.tag = "NPC";
        character.layer = 11;
        //获取当前位置
        Utils.GetTerrainPos(ref bornPos);
        character.transform.position = bornPos;

        NPCState npcstate = character.AddComponent<NPCState>();
        if (npcstate != null)
        {
            npcstate.npc.name = strName;
            npcstate.npc.id = iBaseId;
            npcstate.npc.SetFunction(function);
            npcstate.npc.SetFunctionParam(func_flags);
            npcstate.npc.talk = talk;
            npcstate.npc.strPhoto = this.strIcon;
        }
        // The mini map entry, waypoint check and idle switch are added only when AddNPC returns
        // true. Otherwise the model stays with just its NPCState.
        if (Control.npcManager.AddNPC(iRealId, iBaseId, npcstate))
        {
            Control.sceneManager.miniMap.AddNPC(npcstate);
            Control.playerManager.CheckDoWaypoint(npcstate.npc.id, npcstate);
            character.AddComponent<IdleSwitch>();
        }
    }

    /// <summary>
    /// Builds a statue. It doubles the model's scale, gives every material a fixed texture and
    /// stops particle emission, then builds a core with a statue base and registers it like a
    /// tower.
    /// </summary>
    void add_statue(ref DomeUnitCore core, GameObject character)
    {
        character.tag = "Tower";
        character.layer = 17;
        //获取当前位置
        Utils.GetTerrainPos(ref bornPos);
        character.transform.position = bornPos;
        // Sets localScale to 2 on each axis. OnCharacterLoad still calls ZoomGameObject with fSize
        // after this builder returns.
        character.transform.localScale = Vector3.one * 2;  //基础数据膨胀2倍.
        Texture2D t = Resource.GetIcon("gw_diaoxiang", 1, 1, true, true);
        // If the texture is not found, materials and particles stay as they are, but the core is
        // still built and registered.
        if (t)
        {
            Renderer[] rnds = character.GetComponentsInChildren<Renderer>();

            if (rnds != null && rnds.Length > 0)
            {
                ParticleSystem pSystem = null;
                for (int i = 0; i < rnds.Length; i++)
                {
                    for (int j = 0; j < rnds[i].materials.Length; j++)
                    {
                        rnds[i].materials[j].mainTexture = t;
                    }
                    // Particle renderers also received the texture in the loop above. Here their
                    // ParticleSystem stops emitting, so the statue shows no particles.
                    if (rnds[i] is ParticleSystemRenderer)
                    {
                        //雕像去掉粒子效果和贴图
                        pSystem = rnds[i].gameObject.GetComponent<ParticleSystem>();
                        if (pSystem != null)
                        {
                            pSystem.enableEmission = false;
                        }
                        pSystem = null;
                    }
                }
            }
        }
        // The position was already set from the terrain without a scale, so unlike the tower case
        // no RealScale adjustment follows the build.
        core = DomeUnitBuilder.BuildMonsterUnit(iRealId, this.bigType, this.iCamp, character, 0);
        core.AddComponent<CombatPartComponent>();
        MilitaryBornSync.SetUnitData(ref core, this);
        core.InitComponent();
        StatueBaseComponent statue = core.AddComponent<StatueBaseComponent>();
        statue.SetModel("cj_diaoxiangtaizi", true);
        ComponentEngine.DomeSceneCore.fightManager.Actors.AddLast(core);
        Control.sceneManager.miniMap.AddTower(core);
    }

    /// <summary>
    /// Collection points get a simple unit built from the real id, plus a CollectionState that
    /// records the same id. The built unit is not kept here or added to the fight manager.
    /// </summary>
    void add_collection(GameObject character)
    {
        character.tag = "Collection";
        character.layer = 14;
        Utils.GetTerrainPos(ref bornPos);
        character.transform.position = bornPos;

        //给场景采集点添加UnitCore
        DomeUnitBuilder.BuildSimpleUnit(this.iRealId, EUnitType.ECollection, character, 0);
        CollectionState cs = character.AddComponent<CollectionState>();
        cs.unit_id = this.iRealId;
    }

    /// <summary>
    /// Builds a pet and links it to the unit whose id is iMaster. If the master is in the scene,
    /// the name is set at once. Otherwise the pet waits in needFindMaster until add_player for that
    /// id runs.
    /// </summary>
    void add_pet(ref DomeUnitCore core, GameObject character)
    {
        character.tag = "Daemon";
        character.layer = 16;

        core = DomeUnitBuilder.BuildMonsterUnit(this.iRealId, this.bigType, this.iCamp, character, 0);
        core.AddComponent<CombatPartComponent>();
        MilitaryBornSync.SetUnitData(ref core, this);
        core.InitComponent();
        ComponentEngine.DomeSceneCore.fightManager.Actors.AddLast(core);
        //判断这个宠物的主人是否存在
        DomeUnitCore master = DomeSceneCore.Instance.GetUnitByRefid(iMaster);
        if (master != null)
        {
            //自己的宠物需要处理控制状态
            if (master.iRealId == DomeSceneCore.Instance.LocalPlayerId)
            {
                PetManager.CurrPetState = core;
            }
            core.Draw.ModifyMasterName(master.strName);
        }
        else
        {
            // Only one pet can wait per master id. A previous waiting pet is removed from the
            // scene and from the map first, so Add never meets a duplicate key.
            if (needFindMaster.ContainsKey(iMaster))
            {
                //如果这个宠物的主人合主人的宠物都重复了
                SceneManager.sceneCore.RemoveUnit(needFindMaster[iMaster].iRealId);
                needFindMaster.Remove(iMaster);
            }
            needFindMaster.Add(iMaster, core);
        }
        // Pets apply skinColor to the rim colour property, while add_monster tints the main
        // colour.
        Utils.ChangeSkinColor(character, this.skinColor, "_RimColor");
        core.Action.ResetRimColor();
        //获取当前位置
        Utils.GetTerrainPos(ref bornPos, core.RealScale);
        character.transform.position = bornPos;
    }

    //一些共性的数据设置
    public static void SetUnitData(ref DomeUnitCore unit, MilitaryBornSync data)
    {
        unit.iRealId = data.iRealId;
        unit.iBaseSeed = data.iBaseSeed;
        unit.iTeamId = data.iTeamId;
        unit.isFreshman = data.isFreshman;
        unit.strAiScript = data.strAiScript;
        // This reads the type the builder gave the unit, before the next lines overwrite uType
        // from bigType.
        if (unit.uType == EUnitType.EPlayer)
        {
            unit.strAiScript = data.strModelName + ".ai";
        }
        unit.uType = data.bigType;
        unit.bCamp = data.iCamp;
        unit.iBaseId = data.iBaseId;

        unit.originPos = data.bornPos;
        unit.originFacing = data.bornDir;

        unit.strName = data.strName;
        unit.iLevel = data.iLevel;
        unit.strModel = data.strModelName;
        unit.strPhoto = data.strIcon;
        unit.isVisible = true;//出生的时候都可见
        unit.fBodyScale = data.fSize;

        unit.bProfession = data.bProfession;
        unit.iSmallType = data.smallType;
        unit.bProfessionCamp = data.bProfessionCamp;
        unit.strCampDuty = data.strCampDuty;
        unit.strMagicWeaponModel = data.strMagicWeaponModel;
        unit.sMagicWeaponLevel = data.sMagicWeaponLevel;
        unit.iWeaponStarLevel = data.iWeaponStarLevel;
        unit.iClothStarLevel = data.iClothStarLevel;
        unit.bVipLevel = data.bVipLevel;
        unit.elements = data.elements;//部件数据
        unit.lGuildId = data.lGuildId;
        unit.strGuildName = data.strGuildName;
        unit.strGuildDuty = data.strGuildDuty;
        unit.iGuildFlag = data.iGuildFlag;
        unit.strGuildFlagIcon = data.strGuildFlagIcon;
        unit.skinColor = data.skinColor;
        unit.strSkinTex = data.strSkinTex;
        unit.strTitleIcon = data.strTitleIcon;
        unit.strTitleName = data.strTitleName;
        unit.iBornAction = data.iBornAction;

        unit.iBornAction = data.iBornAction;
        // The four visual ids go through the skill manager, so the unit stores the resolved effect
        // ids instead of the raw synced ones.
        unit.iBornVisual = Control.skillManager.GetVisualEffect(data.iBornVisual);
        unit.iHitVisual = Control.skillManager.GetVisualEffect(data.iHitVisual);
        unit.iNormalDeathVisual = Control.skillManager.GetVisualEffect(data.iNormalDeathVisual);
        unit.iCritDeathVisual = Control.skillManager.GetVisualEffect(data.iCritDeathVisual);
        unit.isNormalPet = data.isNormalPet;
        // isNormalPet defaults to true, so any unit that never sets it gets the normal pet title
        // colour.
        if (unit.isNormalPet)
        {
            unit.petTitleColor = CommonText.nameColors[CommonText.NameType.PuTongPetTitle];
        }
        else
        {
            unit.petTitleColor = CommonText.nameColors[CommonText.NameType.BianYiPetTitle];
        }

        //同步并初始化光翼的状态
        if (unit.elements != null && unit.elements.ContainsKey("cb") && unit.elements["cb"].strAssetBundleName != string.Empty)
        {
            GameObject root = Utils.GetBodyBone(unit.BaseGameObject, "cb");
            if (root != null)
            {
                string compareName = string.Format("{0}(Clone)", unit.elements["cb"].strAssetBundleName);
                string childName = string.Empty;
                for (int i = 0; i < root.transform.childCount; i++)
                {
                    childName = root.transform.GetChild(i).name;
                    if (childName == compareName || childName.Contains(compareName))
                    {
                        unit.SetWingStatus(root.transform.GetChild(i).gameObject);
                        break;
                    }
                }
            }
        }

        //设置名字颜色，如何高效低成本的控制各种颜色显示
        if (unit.iRealId == SceneManager.sceneCore.LocalPlayerId)
        {
            //共有属性
            unit.myNameColor = Utils.GetNameColor(unit.iRealId == SceneManager.sceneCore.LocalPlayerId, unit.uType, (EMonsterType)(byte)unit.iSmallType, true, 0);
        }
        else
        {
            DomeUnitCore localPlayer = PlayerManager.playerState;
            // sameCamp is true only when PlayerManager.playerState already holds the local player
            // and the camps match. Units that load before the local player get false.
            bool sameCamp = localPlayer != null && localPlayer.iRealId == SceneManager.sceneCore.LocalPlayerId && unit.bCamp == localPlayer.bCamp;
            unit.myNameColor = Utils.GetNameColor(unit.iRealId == SceneManager.sceneCore.LocalPlayerId, unit.uType, (EMonsterType)(byte)unit.iSmallType, sameCamp, unit.bCamp);
        }
        unit.isOnlyShowName = Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OnlyShowName);
        unit.guildNameColor = Utils.GetGuildColor();//公会名字颜色
        unit.campNameColor = Utils.GetCampColor();//命运阵营
        unit.titleNameColor = Utils.GetTitleColor();

        // Death and damage visuals are set only when Status exists and the id is above zero, so 0
        // means no visual.
        if (unit.Status != null)
        {
            if (data.iDeathVisual > 0)
            {
                unit.Status.SetDeathVisual(Control.skillManager.GetVisualEffect(data.iDeathVisual));
            }
            if (data.idamageVisual > 0)
            {
                unit.Status.SetDamageVisual(Control.skillManager.GetVisualEffect(data.idamageVisual));
            }
        }
        // The effect size is the controller radius times fSize, or 1 without a controller. For
        // example, radius 0.5 and fSize 2 give 1.
        if (data.iBlindVisual != null)
        {
            for (int i = 0; i < data.iBlindVisual.Length; i++)
            {
                VisualManager.Instance.PlayEffectBundle(unit.Transform, unit.Action.Bones,
                    Control.skillManager.GetVisualEffect(data.iBlindVisual[i]), VisualType.EOther, unit.Controller != null ? unit.Controller.radius * data.fSize : 1);
            }
        }
        //播放出生表现
        if (data.IsNewBorn)
        {
            VisualManager.Instance.PlayEffectBundle(unit.Transform, unit.Action.Bones,
                    unit.iBornVisual, VisualType.EOther, unit.Controller != null ? unit.Controller.radius * data.fSize : 1);
        }

        CombatPartComponent compent = unit.CombatPart;
        CombatPartComponent.Copy(ref compent, data.combatPart);
        //如果乘骑坐骑
        if (data.mountBorn != null)
        {
            //如果是本地玩家，那么记录玩家的坐骑信息
            if (data.mountBorn.lBrushCast == DomeSceneCore.Instance.LocalPlayerId)
            {
                PlayerManager.mountManager.ResetRideInfo(data.mountBorn.iRealId, data.mountBorn.iLevel, 1);
            }
            Control.assetManager.SetActorBornAsset(data.mountBorn);
        }

        //根据是否本地玩家设置显示状态
        unit.isShowName = !(unit.iRealId == DomeSceneCore.Instance.LocalPlayerId && DomeSceneCore.Instance.eSceneType != ESceneType.EScene);
        unit.isShowHp = unit.iRealId != DomeSceneCore.Instance.LocalPlayerId && DomeSceneCore.Instance.eSceneType != ESceneType.EScene;
    }

    //一些共性的技能数据设置
    public static void InitSkillData(ref DomeUnitCore unit, MilitaryBornSync data)
    {
        if (data.skills != null)
        {
            for (int j = 0; j < data.skills.Length; j++)
            {
                SkillData sd = new SkillData();
                sd.iBaseSkillId = data.skills[j];
                sd.iRealSkillId = data.skills[j];
                sd.fAttackRange = ComponentEngine.FightManager.Instance.GetSkillRange(sd.iBaseSkillId);
                unit.AddSkillData(sd);
            }
        }
    }
}

/// <summary>
/// Re-applies character parts to a model root that already exists, rather than building a new unit.
/// The owner sets root, strCategory, unit and finish before the load completes.
/// </summary>
public class ModifyElementsSync : BornSync
{
    // 公布事件触发时机.
    public delegate void Finsih();

    public GameObject root; //加载到的根节点.
    /// <summary>
    /// "all" regenerates the skin parts and then attaches every non-skin part. A category in
    /// notSkinElement attaches only that single part.
    /// </summary>
    public string strCategory = "all"; //部件类型
    public DomeUnitCore unit;
    public Finsih finish;

    public ModifyElementsSync()
        : base()
    {

    }
    /// <summary>
    /// Works on root and ignores the character argument. The unit's role transform is reset and
    /// finish is called even when root is null.
    /// </summary>
    public override void OnCharacterLoad(GameObject character)
    {
        //存在且有根节点的情况下，替换部件.
        if (root != null)
        {
            // Skin regeneration is skipped when strCategory names a non-skin part; that part is
            // attached further down instead.
            if (!CharacterElement.notSkinElement.Contains(strCategory))
            {
                CharacterDownloader.Generate(root, elements);
                //设置武器光效
                if (unit != null)
                {
                    // When root is the unit's own model, the scene manager resets its rim colour.
                    // For any other root, the weapon and cloth colours are painted on root
                    // directly.
                    if (unit.BaseGameObject == root)
                    {
                        Control.sceneManager.ResetUnitRimColor(unit);
                    }
                    else
                    {
                        Color weaponColor = Control.equipmentManager.GetEquipColor(unit.iWeaponStarLevel);
                        Color clothColor = Control.equipmentManager.GetEquipColor(unit.iClothStarLevel);
                        Utils.ChangeSkinRimColor(root, weaponColor, "wq");
                        Utils.ChangeSkinRimColor(root, clothColor, "yf");
                    }
                }
                SkinnedMeshRenderer[] renders = root.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer item in renders)
                {
                    item.castShadows = Config.isCastShadow;
                }
            }
            //有人反馈没准回调的对象不是预期的对象.
            if (unit != null && unit.BaseGameObject != root) unit = null;
            //准备部件都加载完毕了设置光翼状态.
            if (strCategory == "all")
            {
                // Every element not marked as skin is attached to root as a separate model.
                foreach (CharacterElement element in elements.Values)
                {
                    if (!element.isSkinElement)
                    {
                        //设置锚点依装备
                        CharacterDownloader.GenerateModel(unit, root, element);
                    }
                }
            }
            else if (CharacterElement.notSkinElement.Contains(strCategory))
            {
                CharacterDownloader.GenerateModel(unit, root, elements[strCategory]);
            }
        }
        //武器替换后的影子替换处理。.
        if (unit != null)
        {
            unit.ResetRoleTran();
        }
        //执行完操作后立即调用回调
        if (finish != null)
        {
            finish();
        }
    }
}

/// <summary>
/// Mount data for one rider. On load it checks the model and rider, applies the skin and hidden
/// visuals, sets shadows, seats the rider and queues any extra visuals.
/// </summary>
public class MountBornSync : MilitaryBornSync
{
    /// <summary>
    /// Real id of the rider. It is compared with the local player in SetUnitData and looked up in
    /// the scene on load.
    /// </summary>
    public int lBrushCast; //坐骑乘骑者.
    public float fSpeed;

    public List<string> hideVisuals;
    public string[] extraVisualName;
    public string[] extraVisualBones;
    public MountBornSync()
        : base()
    {

    }
    /// <summary>
    /// Splits a '|'-separated list into a new hideVisuals list. For example, "a|b|c" gives three
    /// entries. Null input leaves hideVisuals unchanged.
    /// </summary>
    public void InitVisualNames(string name)
    {
        if (name == null)
        {
            return;
        }
        string[] strs = name.Split('|');
        if (strs != null)
        {
            hideVisuals = new List<string>();
            foreach (string str in strs)
            {
                hideVisuals.Add(str);
            }
        }
    }
    public override void OnCharacterLoad(GameObject character)
    {
        // A model with no CharacterController anywhere below it is destroyed and not used.
        if (character == null || character.GetComponentInChildren<CharacterController>() == null)
        {
            GameObject.Destroy(character);
            return;
        }
        // The rider must already exist in the scene; otherwise the mount model is destroyed.
        DomeUnitCore core = SceneManager.sceneCore.GetUnitByRefid(lBrushCast);
        if (core == null)
        {
            GameObject.Destroy(character);
            return;
        }
        //抬脚
        character.AddComponent<IdleSwitch>();
        //坐骑配置和坐骑数据不一样
        Texture2D t = null;
        if (strSkinTex != null && strSkinTex != string.Empty)
        {
            t = Resource.GetIcon(strSkinTex, 60, 60);
        }
        MountManager.SetModelVisualize(character.transform, t, hideVisuals);
        //光源照射阴影
        Renderer[] renders = character.GetComponents<Renderer>();
        if (renders != null && renders.Length > 0)
        {
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].receiveShadows = false;
                renders[i].castShadows = Config.isCastShadow;
            }
        }
        core.SetMountStatus(character, fSpeed, strSkinTex);
        // With extra visuals, ResetRoleTran is left to each MountVisualSync after its asset loads;
        // without them, it runs here at once. extraVisualBones must have at least as many entries
        // as extraVisualName, since it is read at the same index.
        if (extraVisualName != null && extraVisualName.Length > 0)
        {
            for (int i = 0; i < extraVisualName.Length; i++)
            {
                MountVisualSync visual = new MountVisualSync(extraVisualName[i]);
                visual.strBlindBones = extraVisualBones[i];
                visual.mount = character;
                // iGUI 0 selects the branch in OnAssetLoad that parents the visual to the mount
                // bone, or destroys it if the bone is missing.
                visual.iGUI = 0;
                visual.brushUnit = core;
                Control.assetManager.LoadAsset(visual);
            }
        }
        else
        {
            core.ResetRoleTran();
        }
    }
}

/// <summary>
/// Shows a loaded model in a UI window instead of the scene; no unit core is built.
/// </summary>
public class ModelViewSync : BornSync
{
    public int iInGUI; //哪个窗口，由于这个窗口没有unitcore，那么需要特殊处理下坐骑和宠物
    public int iModelId; //主窗口数据id
    public float fSize; //显示大小
    public ModelViewSync()
        : base()
    {
    }
    /// <summary>
    /// Every model is named, zoomed, given a lighter shader and set to loop an idle clip, then
    /// handed to the window chosen by iInGUI. Cases 1052, 758, 756 and 301 destroy the model when
    /// their window is missing. An id with no case leaves the model unattached.
    /// </summary>
    public override void OnCharacterLoad(GameObject character)
    {
        if (character == null)
        {
            return;
        }
        character.name = strName;
        Utils.ZoomGameObject(character.transform, fSize);
        Utils.ChangeCharacterSkinShader(character);//降低该类角色的显示shader
        Utils.PlayAniamtion(character, "daiji1", WrapMode.Loop);
        switch (iInGUI)
        {
            case 751://放置宠物模型
                Utils.ChangeSkinColor(character, skinColor, "_RimColor");
                PlayerManager.petManager.SetModelShow(iModelId, character, iInGUI);
                break;
            case 1051://骑乘可视化窗口
                character.AddComponent<IdleSwitch>();
                PlayerManager.mountManager.SetModelShow(iModelId, character);
                break;
            case 1052://坐骑图鉴
                character.AddComponent<IdleSwitch>();
                MountIllustratedGUI mounGUI = (MountIllustratedGUI)Control.guiManager.FindGUI(GUIDef.GUI_MountIllustratedGUI);
                if (mounGUI != null)
                {
                    mounGUI.SetModel(iModelId, character);
                }
                else
                {
                    GameObject.Destroy(character);
                }
                break;

            case 758://宠物图鉴
                PetIllustratedGUI petIllustratedGUI = (PetIllustratedGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetIllustratedGUI);
                if (petIllustratedGUI != null)
                {
                    petIllustratedGUI.SetModel(iModelId, character);
                }
                else
                {
                    GameObject.Destroy(character);
                }
                break;
            // If the full-screen window or its equipment child is missing, the model is neither
            // shown nor destroyed.
            case 157:
                FullScreenGUI full = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                OtherPlayerEquipGUI other = null;
                if (full != null)
                {
                    other = (OtherPlayerEquipGUI)full.GetGUIByID(GUIDef.GUI_OtherPlayerEquipGUI);
                    if (other != null)
                    {
                        other.SetModelToShow(character);
                    }
                }
                break;
            case 756:
                PetViwerGUI pvg = (PetViwerGUI)Control.guiManager.FindGUI(GUIDef.GUI_PetViwerGUI);
                if (pvg != null)
                {
                    Utils.ChangeSkinColor(character, skinColor, "_RimColor");
                    pvg.SetModel(character);
                }
                else
                {
                    GameObject.Destroy(character);
                }
                break;
            // As with case 157, a missing store window or lucky store leaves the model in place,
            // undestroyed.
            case 603:
                StoreBusinessGUI business = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);
                LuckyStoreGUI luckStore = null;
                if (business != null)
                {
                    luckStore = business.luckyStoreGUI;
                    if (luckStore != null)
                    {
                        luckStore.SetModelToShow(character);
                    }
                }
                break;
            // The window is only checked for existence. The model itself goes to FubenManager.
            case 301:
                if (Control.guiManager.FindGUI(GUIDef.GUI_ChooseFubenGUI) != null)
                    FubenManager.SetCheckpointModel(iModelId, character);
                else
                    GameObject.Destroy(character);
                break;
        }
    }
}

/// <summary>
/// Load request for one extra mount visual. The loaded prefab is instantiated, placed according to
/// iGUI, and then the rider's role transform is reset.
/// </summary>
public class MountVisualSync : IAssetEvent
{
    /// <summary>
    /// 需要挂载到的坐骑上
    /// </summary>
    public GameObject mount;
    public int iReal; //模型id
    public int iGUI; //挂载窗口;0代表游戏场景中
    public int iVisualize; //可视化抉择，1则为可视化
    public string strBlindBones; //骨骼名称，找个绑定位置
    public DomeUnitCore brushUnit;
    public MountVisualSync(string assetName)
        : base(assetName)
    {
    }
    /// <summary>
    /// Returns false only when the asset or its instance is missing. An iGUI value with no case
    /// still returns true and leaves the instance unparented.
    /// </summary>
    public override bool OnAssetLoad(Asset asset)
    {
        if (asset == null)
        {
            return false;
        }
        GameObject res = GameObject.Instantiate(asset.main_asset) as GameObject;
        if (res == null)
        {
            return false;
        }
        //兼容宠物图鉴和骑乘图鉴
        switch (iGUI)
        {
            case 1051:
                // If the bone is not found, the instance is kept but is neither parented nor
                // registered with the mount manager.
                GameObject body = Utils.GetBodyBone(mount, strBlindBones);
                if (body != null)
                {
                    // Zero local position and identity rotation pin the effect exactly on the
                    // bone.
                    res.transform.parent = body.transform;
                    res.transform.localPosition = Vector3.zero;
                    res.transform.localRotation = Quaternion.identity;
                    //设置额外显示
                    PlayerManager.mountManager.SetExtraVisual(iReal, iVisualize, strBlindBones, res);
                }
                break;
            case 1052:
                MountIllustratedGUI mIllistration = Control.guiManager.FindGUI(GUIDef.GUI_MountIllustratedGUI) as MountIllustratedGUI;
                if (mIllistration != null)
                {
                    mIllistration.SetExtraVisual(iReal, iVisualize, strBlindBones, res);
                }
                else
                {
                    GameObject.Destroy(res);
                }
                break;
            // In the scene case, a missing bone destroys the instance instead of leaving it loose.
            case 0:
                GameObject bodya = Utils.GetBodyBone(mount, strBlindBones);
                if (bodya != null)
                {
                    res.transform.parent = bodya.transform;
                    res.transform.localPosition = Vector3.zero;
                    res.transform.localRotation = Quaternion.identity;
                }
                else
                {
                    GameObject.Destroy(res);
                }
                break;
        }
        //判断挂点会出现人物换装备的时候影响到坐骑上的光效。
        if (brushUnit != null)
        {
            brushUnit.ResetRoleTran();
        }
        return true;
    }
    /// <summary>
    /// A failed load attaches nothing and skips ResetRoleTran, so the rider keeps the state set by
    /// SetMountStatus.
    /// </summary>
    public override void OnAssetLoadFailed(string error)
    {
    }
}

/// <summary>
/// Load request that only fetches an asset: success returns true without instantiating anything,
/// and failure is ignored.
/// </summary>
public class VisualRequest : IAssetEvent
{
    public VisualRequest(string assetName)
        : base(assetName)
    {
    }
    public override bool OnAssetLoad(Asset asset)
    {
        return true;
    }
    public override void OnAssetLoadFailed(string error)
    {
    }
}
