/*
 * Wraps one scene unit's GameObject and holds its profile, display and combat fields, then routes
 * frame-synced commands from the scene into its components. The constructor binds the GameObject,
 * ensures it has a CharacterController, a MagicWeapon child and a hidden selection halo, and
 * builds a Fabric whose affair and action callbacks all go to one DomeActionCallBack.
 * InitComponent then attaches the drawing, transparency, magic weapon and attack queue components
 * and subscribes to action and energy events. DoAction is the main entry: it dispatches each
 * FrameSync by type to attack, death, damage, movement, revive, bullet and bonus handling. Timed
 * work is scheduled through AttachAction and AttachAffair, which stamp refids, actor and frames
 * before handing it to the Fabric. Attacks played by the action component are cached by attack
 * number so that later emit commands can find their skill.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace ComponentEngine
{
    /// <summary>
    /// Relies on AddComponent, GetComponent, RemoveComponent and component properties such as Draw,
    /// Position, Action, CombatPart, Mount, Wing, AI and Status, none of which are declared in this
    /// class and so come from the DomeComponentManager side.
    /// </summary>
    public sealed class DomeUnitCore : DomeComponentManager
    {
        public const int kTypePlayer = 1;
        
        #region 基础信息

        public int iLevel = 0; //所属实体等级

        public long iTeamId = 0; //队伍ID 0为无

        public int bProfession = 3;//职业类型

        public int iSmallType; // 小类名称

        public Int16 bCamp = 0; //阵营ID

        public float fBodyScale = 1.0f; //可变实体比例

        public int iBaseId = 0; //单位类型ID

        public uint iBaseSeed = 0; //基础种子

        public string strName; //时间实体名称

        public string strPhoto; //头像

        public string strModel; //模型

        public byte bBodyType; //身体类别

        public Vector3 originPos; // 出生位置
        public Vector3 originFacing; // 出生朝向
        public bool isVisible = false;
        public bool isNormalPet = false;

        public EffectBundle iBlindVisual; //出场特效
        public EffectBundle iBornVisual; //出场特效
        public int iBornAction; //出场动作

        public EffectBundle iHitVisual; //受击特效

        public EffectBundle iNormalDeathVisual; //普通死亡特效
        public EffectBundle iCritDeathVisual; //暴击死亡特效

        public string strIcon; //头像

        public byte bProfessionCamp; //职业阵营

        public string strCampDuty; //阵营称谓

        public string strMagicWeaponModel; //法宝模型 ,
        public short sMagicWeaponLevel; //法宝模型等级 ,
        //皮肤颜色
        public Color skinColor = Color.white;
        //皮肤贴图
        public string strSkinTex;

        public string strAiScript;

        public int iMasterRefId = 0;//主人Ref ID
        #endregion
        #region 视觉信息
        private IdleSwitch idleSwitch;
        public Color myNameColor = new Color(0/255, 255/255, 255/255); //名称颜色
        public int iWeaponStarLevel; // 武器星级
        public int iClothStarLevel; // 衣服星级
        public bool isFreshman; // 是否新手
        public bool isShowName; // 是否显示角色名称
        public bool isShowHp = false; // 是否显示血量
        public byte bVipLevel; // vip等级

        public Int64 lGuildId; // 公会ID
        public string strGuildName; //公会名称
        public string strGuildDuty; // 公会职责

        public int  iGuildFlag; // 公会旗子基础ID
        public string strGuildFlagIcon; // 公会旗子
        public Color guildNameColor = new Color(0/255, 255/255, 255/255);//公会职责名称颜色

        public bool isOnlyShowName; // 是否显示名称

        public string[] strTitleName; //玩家称谓名字
        public string[] strTitleIcon; //玩家称谓图标
        public Color titleNameColor = new Color(0/255, 255/255, 255/255);//称谓颜色值

        public Color campNameColor = new Color(0/255, 255/255, 255/255);//氏族称谓颜色值

        public Color petTitleColor = new Color(0/255, 255/255, 255/255);//氏族称谓颜色值
        #endregion

        #region 外部元素容器
        /// <summary>
        /// Attachment elements keyed by name; SetMountStatus checks for the "xy" key before moving
        /// that attachment between the body and the mount model.
        /// </summary>
        public Dictionary<String, CharacterElement> elements; //配件容器

        /// <summary>
        /// Set by StartAiControl and cleared by EndAiControl; the death branch of DoAction reads it
        /// through IsAiControl to decide whether to stop AI.
        /// </summary>
        private bool isAiControl = false; //是否AI控制中

        /// <summary>
        /// Raw flag behind IsInBattle; read it through the property, which clears it once five
        /// seconds have passed since true was last assigned.
        /// </summary>
        private bool isInBattle = false;
        #endregion

        public bool IsInSafeZone = false; // 是否在安全区域内

        private int iAttackNumber = 1;

        #region 数据
        // 战斗属性 //

        private float fEnterBattleTime = 0;
        public int AttackNumber
        {
            get { return iAttackNumber; }
            set { iAttackNumber = value; }
        }
        #endregion

        /// <summary>
        /// Shows or hides the halo made in the constructor, and does nothing when selectHalo is
        /// null.
        /// </summary>
        public void SetSelected(bool select)
        {
            if (selectHalo != null)
                selectHalo.SetActive(select);
        }

        private float fHitStartTime = 0;
        private float fHitEndTime = 0;
        private float fHitMoveLenght = 0;
        
        /// 自身基础
        #region 自身核心数据接口
        private GameObject gameObject; //所绑定的GameObject对象

        private GameObject selectHalo;//选择光环

        private Transform trans; //TransForm容器

        private CharacterController controller; //角色控制组件
        public GameObject BaseGameObject
        {
            get { return gameObject; }
        }

        /// <summary>
        /// Controller radius scaled by fBodyScale; with the constructor's default radius of 0.5 and
        /// a scale of 2 this gives 1.0. Relive and the death branch pass it to Utils.GetTerrainPos
        /// when snapping the unit to the ground.
        /// </summary>
        public float RealScale
        {
            get
            {
                return controller.radius * fBodyScale;
            }
        }

        /// <summary>
        /// While mounted the mount's controller is returned, so callers move whichever body is
        /// carrying the unit; SetMountStatus still uses the private controller field directly for
        /// the rider's own capsule.
        /// </summary>
        public CharacterController Controller
        {
            get {
                if(Mount != null)
                {
                    return Mount.Controller;
                }
                return controller; 
            }
        }
        public Transform Transform
        {
            get { return trans; }
        }

        /// <summary>
        /// Returns null when there is no Position component, so callers must check before using the
        /// queue.
        /// </summary>
        public Queue<Vector3> CurrNavPathPoint
        {
            get
            {
                if (Position == null)
                {
                    return null;
                }
                return Position.NavPathPoint;
            }
        }
        /// <summary>
        /// Skills known to this unit; AddSkillData keeps at most one entry per iBaseSkillId, and
        /// this list is handed to the AI component when it is first created.
        /// </summary>
        private List<SkillData> skillDatas;

        /// <summary>
        /// 攻击缓存管理
        /// </summary>
        private Dictionary<int, AttackCache> attackCache;

        /// <summary>
        /// Schedules this unit's affairs and actions by frame number; built in the constructor with
        /// callbacks into callBack and used only through the wrapper methods at the end of this
        /// class.
        /// </summary>
        private Fabric fabric;

        /// <summary>
        /// Refid counters starting at 1; each attach takes the current value and then increments
        /// it, so the first attached affair gets refid 1 and the next gets 2, independently of the
        /// action counter.
        /// </summary>
        private int affairRefidIncr;
        private int actionRefidIncr;
        private int castRefidIncr;

        /// <summary>
        /// 距离本主角的距离平方
        /// </summary>
        public float SqrDisWithLocalPlayer
        {
            // Without a Position component a fixed 10000 is returned, which is the square of a
            // distance of 100.
            get
            {
                if (Position == null)
                {
                    return 10000.0f;
                }
                return Position.SqrDisWithLocalPlayer;
            }
        }
        #endregion

        private DomeActionCallBack callBack;

        /// <summary>
        /// DomeSceneCore.Instance must already exist, because the action callback object is built
        /// with it here.
        /// </summary>
        public DomeUnitCore(GameObject ob)
        {
            this.gameObject = ob;
            trans = ob.transform;

            // Reuses an existing CharacterController; otherwise adds one with radius 0.5, height 2
            // and center one unit up, which puts the bottom of the 2-unit capsule at the object's
            // origin.
            controller = ob.GetComponent<CharacterController>();
            if (!controller)
            {
                controller = ob.AddComponent<CharacterController>();
                controller.radius = (0.5f);
                controller.height = (2.0f);
                controller.center = (Vector3.up);
            }

            elements = (new Dictionary<String, CharacterElement>());
            skillDatas = (new List<SkillData>());
            attackCache = (new Dictionary<int, AttackCache>());

            callBack = (new DomeActionCallBack(this, DomeSceneCore.Instance));
            // All six Fabric callbacks go to the same callBack instance, so start, squeeze and
            // finish events for both affairs and actions of this unit end up in
            // DomeActionCallBack.
            fabric = (new Fabric(new AffairStartedCallback(callBack.AffairStarted), new AffairSqueezedCallback(callBack.AffairSqueezed), new AffairFinishedCallback(callBack.AffairFinished), new ActionStartedCallback(callBack.ActionStarted), new ActionSqueezedCallback(callBack.ActionSqueezed), new ActionFinishedCallback(callBack.ActionFinished), 100, 50));

            affairRefidIncr = 1;
            actionRefidIncr = 1;
            castRefidIncr = 1;

            // Adds an empty MagicWeapon child at the unit's origin with identity rotation and unit
            // scale, but only when no child of that name exists, so the node is never duplicated
            // on the same object.
            if (!gameObject.transform.FindChild("MagicWeapon"))
            {
                GameObject magicWeaponModel = new GameObject("MagicWeapon");
                magicWeaponModel.transform.parent = gameObject.transform;
                magicWeaponModel.transform.localScale = Vector3.one;
                magicWeaponModel.transform.localRotation = Quaternion.identity;
                magicWeaponModel.transform.localPosition = Vector3.zero;
            }

            // The halo is parented at the unit's origin, scaled to 2.5 times its prefab scale and
            // left inactive until SetSelected(true) is called.
            selectHalo = (GameObject)UnityEngine.Object.Instantiate(Resource.GetPrefab("SelectHalo"));
            if (selectHalo != null)
            {
                selectHalo.transform.parent = gameObject.transform;
                selectHalo.transform.localPosition = (new Vector3(0,0,0));
                selectHalo.transform.localScale *= 2.5f;
                selectHalo.SetActive(false);
            }
        }

        /// <summary>
        /// Set by the EDeath branch of DoAction and cleared by Relive; while true, DoAction accepts
        /// only revive, death and hit-damage commands and SetMountStatus refuses to mount.
        /// </summary>
        private bool is_dead = false;

        public bool IsDead
        {
            get { return is_dead; }
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        public void InitComponent() {
            // Components are added in this order; the magic weapon model is built from
            // strMagicWeaponModel and sMagicWeaponLevel as they stand when this runs, and
            // ModifyComponent later fetches this same MagicWeaponComponent to update it.
            this.AddComponent<DrawComponent>().Init(this);
            this.AddComponent<RoleTransparentComponent>().Init(this.trans);
            this.AddComponent<MagicWeaponComponent>().SetModel(this.strMagicWeaponModel, this.sMagicWeaponLevel);
            this.AddComponent<AttackQueueComponent>();
            this.Action.PlayIdle(false, 1.0f);

            // Only towers get a StatusComponent, which the EStatusSync branch of DoAction needs;
            // players instead get a Unity IdleSwitch behaviour on the GameObject, which
            // SetWingStatus toggles.
            if (uType == EUnitType.ETower) {
                this.AddComponent<StatusComponent>().Init(this.trans);
            }

            else if(uType == EUnitType.EPlayer)
            {
                idleSwitch = gameObject.AddComponent<IdleSwitch>();
            }
            // These subscriptions feed the attack cache whenever the action component plays an
            // action, and refresh the local player's skill affordability whenever energy changes.
            this.Action.OnPlayAction += new PlayActionDelegate(this.AddAttackCache);
            this.CombatPart.energyChange += new EnergyChange(this.EnergyChange);
        }

        /// <summary>
        /// 是否战斗中
        /// </summary>
        public bool IsInBattle
        {
            // Reading decays the flag: from five seconds after true was last assigned it reads
            // false. Example: set at Time.time 10, a read at 14.9 returns true, while a read at 15
            // clears the field and returns false.
            get
            {
                if (Time.time - fEnterBattleTime >= 5)
                    isInBattle = false;

                return isInBattle;
            }

            // Only assigning true restarts the five-second window; assigning false clears the flag
            // without touching fEnterBattleTime.
            set {

                if(value) fEnterBattleTime = Time.time;

                isInBattle = value;
            }
        }

        /// <summary>
        /// 是否开启AI控制
        /// </summary>
        public bool IsAiControl
        {
            get { return this.isAiControl; }
        }

        /// <summary>
        /// 转身看着指定点
        /// </summary>
        /// <param name="position"></param>
        public void TurnTo(Vector3 position) {
            // When mounted, the direction is measured from the mount's position, since the mount's
            // transform is the one being rotated.
            Transform currtrans = this.trans;
            if(this.Mount != null && this.Mount.GameObject != null)
            {
                currtrans = this.Mount.Transform;
            }
            Vector3 dir = position - currtrans.position;
            // The height difference is dropped so the unit only turns around the vertical axis.
            dir.y = 0;
            this.TurnToDir(dir);
        }

        /// <summary>
        /// 转身看着指定方向
        /// </summary>
        /// <param name="position"></param>
        public void TurnToDir(Vector3 dir)
        {
            //防止出现建筑物因朝向而影响摆法的问题 SKLZ-1759
            if(this.uType == EUnitType.ETower
                || this.uType == EUnitType.EMechansiam)
            {
                // Towers and mechanism units keep their placed facing; every turn request is
                // ignored for them.
                return;
            }

            Transform currtrans = this.trans;
            if (this.Mount != null && this.Mount.GameObject != null)
            {
                currtrans = this.Mount.Transform;
            }
            Vector3 face_dir = dir;
            face_dir.y = 0;
            // A zero or purely vertical direction leaves the rotation unchanged, so LookRotation
            // is never called with a zero vector.
            if (face_dir.sqrMagnitude > 0) {
                currtrans.rotation = Quaternion.LookRotation(face_dir);                
            }
        }

        /// <summary>
        /// 检查开启AI
        /// </summary>
        public void CheckStartAi()
        {
            // Only monsters in checkpoint scenes start AI here, with an alert radius of 200
            // instead of the default 15.
            if (DomeSceneCore.Instance.eSceneType == ESceneType.ECheckpoint
                && uType == EUnitType.EMonster)
            {
                this.StartAiControl(200);
            }
        }

        /// <summary>
        /// 启动AI控制
        /// </summary>
        public void StartAiControl(float alert_radius = 15, List<string> target = null) {
            // The AI component is created and initialised only once, with the skill list and alert
            // radius; later calls just restart it with the new target list, so a different
            // alert_radius has no effect until EndAiControl has removed the component.
            if (this.AI == null) {
                this.AddComponent<AIComponent>();
                this.AI.Init(this, skillDatas, alert_radius);
            }
            this.AI.Start(target);
            this.isAiControl = true;
        }

        /// <summary>
        /// 启动AI控制
        /// </summary>
        public void EndAiControl() {
            // Removes the component entirely, so the next StartAiControl builds and initialises a
            // fresh one.
            if (this.AI != null) {
                this.RemoveComponent(typeof(AIComponent));
            }
            this.isAiControl = false;
        }

        /// <summary>
        /// 手动操作时暂停系统AI接管
        /// 
        /// 取消AI会带来额外的风险，而且与系统接管AI的初衷冲突
        /// 只用于暂停一段时间，等待攻击冷却时间过后，系统会自动恢复接管
        /// 
        /// 需要AI控制角色暂时安分点或者判定是否操作与意志
        /// </summary>
        public void TriggerAiPause(bool is_ai_action)
        {
            //AI队列行为不应暂停AI
            if(is_ai_action)
                return;

            // A unit without an AI component has nothing to pause.
            if(this.AI == null)
                return;

            this.AI.TriggerAiPause();
        }


        /// <summary>
        /// 修改指定技能的攻击半径
        /// </summary>
        /// <param name="skill_id"></param>
        /// <param name="range"></param>
        public void ModifySkillAttackRange(int skill_id, float range)
        {
            // Changes only the first skill with a matching id; AddSkillData rejects repeated ids,
            // so there is no second match to miss. Unknown ids are ignored.
            if (skillDatas == null)
                return;

            for (int i = 0; i < skillDatas.Count; i++)
            {

                if (skillDatas[i].iBaseSkillId == skill_id)
                {
                    skillDatas[i].fAttackRange = range;
                    break;
                }
            }
        }

        /// <summary>
        /// 引入技能数据
        /// </summary>
        /// <param name="skill_helper"></param>
        public void AddSkillData(SkillData skill)
        {
            if (skill == null)
                return;

            // Null skills and skills whose iBaseSkillId is already present are ignored, so the
            // first entry added for each id is the one kept.
            for (int i = 0; i < skillDatas.Count; i++)
            {
                if(skillDatas[i].iBaseSkillId == skill.iBaseSkillId)
                {
                    return;
                }
            }
            this.skillDatas.Add(skill);
        }

        /// <summary>
        /// 能量值改变时候的回调
        /// </summary>
        void EnergyChange(int curr,int max) {
            // Only the local player's skills are reported, and only when the scene has a listener.
            // Each skill sends its slot with 1 if its energy cost fits the current energy and -1
            // otherwise; with curr 30, a skill costing 30 gets 1 and one costing 40 gets -1.
            if(this.iRealId == DomeSceneCore.Instance.LocalPlayerId 
                && DomeSceneCore.Instance.localPlayAttackDelegate != null) {
                foreach(SkillData skill in this.skillDatas){
                    DomeSceneCore.Instance.localPlayAttackDelegate(skill.iPos,skill.iCostEnergy <= curr ? 1 : -1,-1);
                }
            }
        }

        /// <summary>
        /// 增加攻击
        /// </summary>
        /// <param name="action_helper"></param>
        public void AddAttackCache(FrameAttackSync attack)
        {
            // Builds a cache entry from an attack sync; an entry with the same attack number is
            // replaced, so a reused number starts again with hadHandleHit false.
            AttackCache ac = new AttackCache();
            ac.iAttackNumber = attack.iAttackNumber;
            ac.iBaseSkillId = attack.iSkillId;
            ac.hadHandleHit = false;

            if (attackCache.ContainsKey(ac.iAttackNumber))
            {
                attackCache[ac.iAttackNumber] = ac;
                return;
            }
            attackCache.Add(ac.iAttackNumber, ac);
        }

        public void AddAttackCache(ActionHelper action_helper, DomeUnitCore curr_target)
        {
            // Only the first action of a skill, or an action triggered by status, creates a cache
            // entry, so follow-up actions of the same attack leave the existing entry and its
            // hadHandleHit untouched.
            if (action_helper.action_index == 0
                || action_helper.action.triger_mode == Helper.EActionTriggerMode.ETriggerStatus)
            {
                AttackCache ac = new AttackCache();
                ac.iAttackNumber = action_helper.iAttackNumber;
                ac.iBaseSkillId = action_helper.skill_helper.skill_id;
                ac.hadHandleHit = false;

                //为了兼容性考虑，采用覆盖方式
                if (attackCache.ContainsKey(ac.iAttackNumber))
                {
                    attackCache[ac.iAttackNumber] = ac;
                    return;
                }

                attackCache.Add(ac.iAttackNumber, ac);
            }
        }

        /// <summary>
        /// 获取攻击缓存
        /// </summary>
        public AttackCache GetAttackCacheByAttackNumber(int attack_number)
        {
            // Returns null when no attack with that number is cached; the EEmit branch of DoAction
            // then emits no bullet.
            AttackCache ac = null;
            attackCache.TryGetValue(attack_number, out ac);
            return ac;
        }

        

        /// <summary>
        /// 获取技能数据
        /// </summary>
        /// <param name="skill_id"></param>
        /// <returns></returns>
        public SkillData GetSkillData(int skill_id)
        {
            // Linear search by base skill id over the unit's skills; returns null when the id is
            // absent.
            foreach (SkillData skill in skillDatas)
            {
                if (skill.iBaseSkillId == skill_id)
                {
                    return skill;
                }
            }
            return null;
        }


        /// <summary>
        /// 自身组件操作
        /// </summary>
        #region 自身组件操作


        /// <summary>
        /// 修改组件
        /// </summary>
        public void ModifyComponent() {
            //绘图组件
            if (Draw != null)
            {

                // Every refresh step runs only when a Draw component exists, including the magic
                // weapon and move speed updates below; the magic weapon step expects the component
                // added by InitComponent.
                Draw.ModifyFreshman(isFreshman);

                Draw.ModifyVipLevel(bVipLevel);

                Draw.ModifyProfessionCamp(bProfessionCamp, strCampDuty);

                Draw.ModifyTitleInfo(strTitleName, strTitleIcon);

                Draw.ModifyGuildInfo(strGuildName, strGuildDuty, strGuildFlagIcon);

                //法宝模型
                this.GetComponent<MagicWeaponComponent>().SetModel(this.strMagicWeaponModel, this.sMagicWeaponLevel);

                // Move speed is copied from the combat part to the position component only when
                // both components exist.
                if ((bool)Position && (bool)CombatPart)
                {
                    Position.SetMoveSpeed(CombatPart.fMoveSpeed);
                }
            }
        }

        /// <summary>
        /// 重置透明度
        /// </summary>
        public void ResetRoleTran()
        {
            // A mounted unit re-initialises transparency on the mount's transform, while an
            // unmounted one resets it on its own transform.
            if (RoleTransparent != null)
            {
                if(this.Mount != null)
                {
                    RoleTransparent.Init(this.Mount.Transform);
                }
                else
                {
                    RoleTransparent.Reset(this.trans);
                }
            }
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="status"></param>
        public void SetMountStatus(GameObject model, float speed, string skinTex)
        {
            // A non-null model mounts or swaps the mount, and null dismounts. Dead units cannot
            // mount, but they can still be dismounted, as the death branch of DoAction does.
            if (model)
            {
				if(IsDead) {
					return;
				}

                if (Mount == null)
                {
                    this.AddComponent<MountComponent>();
                }

                // If an "xy" element is registered, the first child of the body's "xy" node is
                // detached and re-parented at zero offset and rotation under the mount model's
                // "xy" node, which is created at the model's origin when missing.
                if(elements.ContainsKey("xy")) {
                    Transform ltriggerxy = BaseGameObject.transform.Find("xy");
                    if(ltriggerxy != null) {
                        if(ltriggerxy.childCount > 0) {
                            var ltrigger = ltriggerxy.GetChild(0);
                            if(ltrigger != null) {
                                ltrigger.parent = null;

                                Transform ltriggerxyNew = model.transform.Find("xy");
                                if(ltriggerxyNew == null) {
                                    GameObject newNode = new GameObject("xy");
                                    ltriggerxyNew = newNode.transform;
                                    ltriggerxyNew.parent = model.transform;
                                    ltriggerxyNew.localRotation = Quaternion.identity;
                                    ltriggerxyNew.localPosition = Vector3.zero;
                                }

                                if(ltriggerxyNew != null) {
                                    ltrigger.parent = ltriggerxyNew.transform;
                                    ltrigger.localRotation = Quaternion.identity;
                                    ltrigger.localPosition = Vector3.zero;
                                }
                            }
                        }
                    }
                }

                // After the mount model is set with the rider's controller radius, movement
                // switches to the model's controller, the draw component is told about the model,
                // and the model takes the unit's layer.
                this.Mount.SetModel(model, skinTex, this.controller.radius);

                Position.SetController(model);//坐骑控制器
                Draw.SetMount(model);
                model.layer = gameObject.layer;
            }
            else
            {
                // Dismounting acts only when a MountComponent exists; a null model with no mount
                // falls through to the FindMonster reset below.
                if(Mount != null)
                {
                    if (this.Mount.mount_node != null)
                    {
                        // The reverse move: the first child of the mount's "xy" node goes back
                        // under the body's "xy" bone at zero offset and rotation, and stays
                        // detached if that bone is not found.
                        Transform ltriggerxy = Mount.GameObject.transform.Find("xy");
                        if(ltriggerxy != null) {
                            if(ltriggerxy.childCount > 0) {
                                var ltrigger = ltriggerxy.GetChild(0);
                                if(ltrigger != null) {
                                    ltrigger.parent = null;

                                    GameObject ltriggerBone = Utils.GetBodyBone(BaseGameObject, "xy");
                                    if(ltriggerBone != null) {
                                        ltrigger.parent = ltriggerBone.transform;
                                        ltrigger.localRotation = Quaternion.identity;
                                        ltrigger.localPosition = Vector3.zero;
                                    }
                                }
                            }
                        }
                    }

                    // After the component is removed, movement returns to the unit's own
                    // controller, which is moved up by 0.2, and the draw component receives the
                    // null model.
                    this.RemoveComponent(typeof(MountComponent));

                    Position.SetController(gameObject);//角色控制器
                    controller.Move(Vector3.up * 0.2f);
                    Draw.SetMount(model);
                }
            }

            //重新设置自动移动目标位置
            if (FindMonster != null)
            {
                // The auto-move target is reset on every call, whether the unit mounted,
                // dismounted or nothing changed.
                this.FindMonster.ResetPos();
            }
        }

        /// <summary>
        /// 设置翅膀
        /// </summary>
        /// <param name="model"></param>
        public void SetWingStatus(GameObject model)
        {
            // 翅膀设置
            if (Draw != null)
            {
                // The draw component gets the model, or null, first; the idle switch is asked to
                // play its switch only when no wing model is given, and the WingComponent is then
                // created or removed to match.
                Draw.SetWing(model);
            }
            //需要播放切换Idle    动作
            if(idleSwitch)
                idleSwitch.NeedSwith = !model;
            if (model)
            {
                if(Wing == null)
                {
                    this.AddComponent<WingComponent>();
                }
                Wing.SetModel(model);
            }
            else
            {
                if(Wing != null)
                {
                    this.RemoveComponent(typeof(WingComponent));
                }
            }
        }
        public bool HasWing
        {
            get
            {
                // True only when the component exists and has a wing node, so a WingComponent
                // without a model counts as having no wing.
                WingComponent com = this.GetComponent<WingComponent>();
                return(com && com.wing_node);
            }
        }
        public bool HasMount
        {
            get
            {
                // True only when a MountComponent exists and its mount node is set.
                return Mount != null && Mount.mount_node != null; 
            }
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public bool Hide( bool needFade = true,float value = 0)
        {
            // Returns false when there is no transparency component, so callers can tell whether
            // the hide was applied.
            if (RoleTransparent != null)
            {
                RoleTransparent.Hide(needFade, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 显示
        /// </summary>
        public bool Emerge(bool needFade = true ,float value = 1)
        {
            // Returns false when there is no transparency component, so callers can tell whether
            // the fade-in was applied.
            if (RoleTransparent != null)
            {
                RoleTransparent.Emerge(needFade,value);
                return true;
            }
            return false;
        }        

        #endregion

        //-----------------------------------------------------
        //-----------------------------------------------------
        //-----------------------------------------------------
        //-----------------------------------------------------
        #region 生命周期方法

        public override void Del()
        {
            // Base teardown runs first; destroying the GameObject then also destroys its children,
            // including the halo and the MagicWeapon node.
            base.Del();
            if (gameObject)
            {
                UnityEngine.Object.DestroyImmediate(gameObject);
            }

            if(strSkinTex != string.Empty) {
                Resource.FreeIcon(strSkinTex);
            }
        }

        public void SetPosition(Vector3 pos, Vector3 dir)
        {
            // Writes straight to the Position component, which must exist.
            Position.CurrPosition = pos;
            Position.Forward = dir;
        }

        #endregion
        #region 角色抽象行为定义


        /// 常用游戏行为
        #region 业务定义的动作行为
        /// <summary>
        /// 动作行为
        /// 动作行为会呼叫底层移动、动画程序
        /// </summary>
        /// <param name="action"></param>
        public bool DoAction(FrameSync action, DomeSceneCore scene)
        {
            // Returns false for null input. Apart from the branches that return their own result,
            // every command type, including unhandled ones, ends with true, so true does not mean
            // the command changed anything.
            if (action == null || scene == null)
                return false;
            
            // A dead unit accepts only revive, death and hit-damage commands; any other command
            // returns false without effect.
            if(this.IsDead && action.actionType != EFrameSyncType.ERevive 
                && action.actionType != EFrameSyncType.EDeath
                && action.actionType != EFrameSyncType.EHitDamage)
            {
                return false;
            }


            switch (action.actionType)
            {
                case EFrameSyncType.EAttack:
                    {
                        // The skill is looked up globally and stored on the sync object; if it is
                        // unknown the branch breaks and the method returns true.
                        FrameAttackSync fas = (FrameAttackSync)action;
                        fas.skillData = FightManager.Instance.GetSkill(fas.iSkillId);
                        if (fas.skillData != null)
                        {
                            // Energy is checked only for the local player, against the cost in
                            // this unit's own skill list; a skill not in the list skips the check.
                            // Example: with 20 current energy and a cost of 30 the prompt is shown
                            // and false is returned.
                            if (this.iRealId == scene.LocalPlayerId)
                            {
                                foreach (SkillData skill in skillDatas)
                                {
                                    if (skill.iBaseSkillId == fas.iSkillId)
                                    {
                                        if (CombatPart.iCurrEnergy < skill.iCostEnergy)
                                        {
                                            this.Draw.AddPromptMsg(new NormalPromptMsg(S._("能量不足"), Color.red));
                                            return false;
                                        }
                                        break;
                                    }
                                }
                            }

                            // A successful play through the attack queue marks the unit as in
                            // battle and returns true; a refused play returns false.
                            if (AttackQueue.PlaySkill(fas, scene))
                            {
                                IsInBattle = true;
                                return true;
                            }

                            return false;
                        }
                    }
                    break;

                case EFrameSyncType.EDeath:
                    {
                        // Dead is set first so later commands are filtered; a mounted unit is
                        // dismounted and placed on the terrain at the mount's last position, and
                        // any wing model is hidden.
                        is_dead = true;

                        if (this.Mount != null)
                        {
                            Vector3 pos = this.Mount.Transform.position;
                            this.SetMountStatus(null, 5, null);
                            //强壮坐骑离开带来的触发器离开触发
                            ComponentEngine.Utils.GetTerrainPos(ref pos, this.RealScale);
                            this.Position.CurrPosition = pos;
                        }

                        if (this.Wing != null)
                        {
                            this.Wing.SetModelActive(false);
                        }

                        //播放死亡动作
                        FrameDeathSync fds = (FrameDeathSync)action;
                        // Safe zones and collection units, matched by unit type or by the sync's
                        // big type, are removed from the scene at once. Every other unit plays its
                        // death, reports it to the scene and to listeners, and monsters also count
                        // toward kill-monster conditions by base id.
                        if (uType == EUnitType.ESafeZone || uType == EUnitType.ECollection || fds.iBigType == (int)EUnitType.ECollection)
                        {
                            scene.RemoveUnitImmediate(this.iRealId);
                        }
                        else
                        {
                            this.Action.PlayDie(fds);
                            CombatPart.PlayDie();
                            scene.UnitDeath(this, this.Position.CurrPosition);
                            // AI is ended on death only for units other than the local player that
                            // are under AI control.
                            if (iRealId != scene.LocalPlayerId && IsAiControl)
                            {
                                EndAiControl();
                            }

                            //执行通知
                            List<DomeComponent> lists = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUnitDiedEvent), 0);
                            if (lists != null)
                            {
                                foreach (DomeComponent com in lists)
                                {
                                    ((DomeUnitDiedEvent)com).UnitDied(this, scene);
                                }
                            }

                            if (uType == EUnitType.EMonster)
                            {
                                scene.CheckCondition(EConditionType.EKillMonster, new double[] { this.iBaseId });
                            }
                        }


                        // The death flags on the draw and position-sign components are set in both
                        // paths, including after RemoveUnitImmediate.
                        if ((bool)Draw)
                        {
                            Draw.IsDeath = true;
                        }
                        if ((bool)PosSign)
                        {
                            PosSign.IsDeath = true;
                        }
                    }
                    break;

                case EFrameSyncType.EHitEffect:
                    {
                        // Attaches only the first element of the hit whose baseid equals
                        // iElemBaseId; with no match nothing is attached.
                        FrameHitEffectSync fhes = (FrameHitEffectSync)action;
                        if (fhes.skill_hit != null && fhes.skill_hit.elems != null)
                        {
                            for (int i = 0; i < fhes.skill_hit.elems.Count; i++)
                            {
                                //对应的ElemBase
                                if (fhes.skill_hit.elems[i].baseid == fhes.iElemBaseId)
                                {
                                    //效果挂接
                                    CombatPart.AttachElem(fhes.skill_hit.elems[i], fhes.iBeginFrameo, null, null, null);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case EFrameSyncType.EHitDamage:
                    {
                        // HP is set to the synced after-hit value rather than adjusted by iHurt,
                        // so it matches the sync whatever earlier local changes were made.
                        FrameHitDamageSync fhds = (FrameHitDamageSync)action;

                        /// 血量/能量 数值处理
                        CombatPart.SetAttribute(EnumAttrType.iCurrHp, fhds.iHpAfter);

                        /// ai 逻辑
                        if (AI != null)
                        {
                            // Hatred toward the caster, found by refid, is changed by the raw
                            // iHurt value.
                            AI.ModifyHatred(scene.GetUnitByRefid(fhds.iCast), fhds.iHurt);
                        }

                        /// 绘制相关的提示、效果
                        if (fhds.iHurt != 0)
                        {
                            ///变化数字提示
                            if (fhds.iHurt > 0)
                            {
                                // Zero iHurt shows no prompt. A positive value shows a prompt with
                                // the flag true and may attach a matching CureBuffElem; a negative
                                // one uses false and a HurtBuffElem. In both, the last prompt
                                // argument is whether iFactor exceeds 1000, and the created
                                // implementation's iValue is set to iHurt.
                                this.Draw.AddPromptMsg(new CombatPromptMsg(fhds.castUnit, fhds.iHurt, true, (fhds.iFactor > 1000)));

                                //绘制技能挂接buff
                                if (fhds.iElemBaseid > 0 && fhds.skill_hit != null && fhds.skill_hit.elems != null)
                                {
                                    for (int i = 0; i < fhds.skill_hit.elems.Count; i++)
                                    {
                                        if (fhds.skill_hit.elems[i].baseid == fhds.iElemBaseid)
                                        {
                                            // Only the first element with a matching baseid is
                                            // considered; if it is not a CureBuffElem nothing is
                                            // attached.
                                            if (fhds.skill_hit.elems[i] is CureBuffElem)
                                            {
                                                ElemImplement elem_implement = fhds.skill_hit.elems[i].CreateImplemention(fhds.iBeginFrameo, fhds.castUnit, this);
                                                ((CureBuffElemImplement)elem_implement).iValue = fhds.iHurt;
                                                CombatPart.AttachElem(elem_implement);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.Draw.AddPromptMsg(new CombatPromptMsg(fhds.castUnit, fhds.iHurt, false, (fhds.iFactor > 1000)));

                                //绘制技能挂接buff
                                if (fhds.iElemBaseid > 0 && fhds.skill_hit != null && fhds.skill_hit.elems != null)
                                {
                                    for (int i = 0; i < fhds.skill_hit.elems.Count; i++)
                                    {
                                        if (fhds.skill_hit.elems[i].baseid == fhds.iElemBaseid)
                                        {
                                            if (fhds.skill_hit.elems[i] is HurtBuffElem)
                                            {
                                                ElemImplement elem_implement = fhds.skill_hit.elems[i].CreateImplemention(fhds.iBeginFrameo, fhds.castUnit, this);
                                                ((HurtBuffElemImplement)elem_implement).iValue = fhds.iHurt;
                                                CombatPart.AttachElem(elem_implement);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }

                            // Hurt-time conditions are checked only when the damaged unit is the
                            // local player.
                            if (this.iRealId == scene.LocalPlayerId)
                            {
                                scene.CheckCondition(EConditionType.EHurtTimeLessThan, null);
                            }
                            
                        }
                        // Every hit-damage command, including zero damage, restarts the in-battle
                        // window.
                        IsInBattle = true;
                    }
                    break;
                case EFrameSyncType.EShift:
                    {
                        FrameShiftSync fss = (FrameShiftSync)action;

                        //播放动作，这里打断别的动作
                        this.Action.PlayShift(fss.hit, fss.hit_pos, fss.dst_pos, fss.attacker);
                        IsInBattle = true;
                        // Shift-time conditions are checked only when the shifted unit is the
                        // local player.
                        if (this.iRealId == scene.LocalPlayerId)
                        {
                            scene.CheckCondition(EConditionType.EShiftTimeLessThan, null);
                        }
                    }
                    break;
                case EFrameSyncType.EHit:
                    {
                        FrameHitSync fhs = (FrameHitSync)action;

                        // Energy is set to the synced after-value, while HP is changed by the
                        // regain amount and shown as a prompt; the hit's elements are attached
                        // only when the HP regain is positive.
                        if (fhs.iEnergyRegain > 0)
                        {
                            CombatPart.SetAttribute(EnumAttrType.iCurEnergy, fhs.iEnergyAfter);
                        }
                        if (fhs.iHpRegain > 0)
                        {
                            this.Draw.AddPromptMsg(new CombatPromptMsg(this, Mathf.Abs(fhs.iHpRegain), false, false,false,false));
                            CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, fhs.iHpRegain);
                            CombatPart.AttachElem(fhs.skill_hit, fhs.iBeginFrameo, null, null, null);
                        }
                    }
                    break;
                case EFrameSyncType.EMove:
                    {
                        FrameMoveSync fms = (FrameMoveSync)action;

                        // A non-positive speed falls back to the combat move speed scaled by
                        // 0.001; for example fMoveSpeed 5000 gives 5.
                        if (fms.fSpeed <= 0)
                        {
                            fms.fSpeed = this.CombatPart.fMoveSpeed * 0.001f;
                        }

                        // Jump and walk are both expected to end one frame after they begin and
                        // return the attach result; any other move type breaks and the method
                        // returns true.
                        switch (fms.iType)
                        {
                            case EMoveType.EJump:
                                {
                                    JumpAction ja = new JumpAction(this, fms);
                                    fms.iExpectedFameno = fms.iBeginFrameo + 1;

                                    return AttachAction(ja, fms.iBeginFrameo, fms.iExpectedFameno);
                                }
                                
                            case EMoveType.EWalk:
                                {
                                    MoveAction ma = new MoveAction(this, fms);
                                    fms.iExpectedFameno = fms.iBeginFrameo + 1;
                                    return AttachAction(ma, fms.iBeginFrameo, fms.iExpectedFameno);
                                }
                        }
                    }
                    break;
                case EFrameSyncType.ETravel:
                    {
                        FrameTravelSync fts = (FrameTravelSync)action;

                        if (fts.fSpeed <= 0)
                        {
                           fts.fSpeed = this.CombatPart.fMoveSpeed * 0.001f;
                        }

                        //计算移动距离、速度换算成时间预估
                        Vector3 offset = fts.goalPos - Position.CurrPosition;
                        // Only the horizontal distance counts toward travel time.
                        offset.y = 0;

                        // The expected end adds ten frames per unit of time, rounded up. Example:
                        // 6 units of flat distance at speed 2 gives time 3, so the end frame is
                        // iBeginFrameo plus 30; 7 units gives 3.5 and plus 35.
                        float time = offset.magnitude / fts.fSpeed;
                        fts.iExpectedFameno = (uint)(fts.iBeginFrameo + Mathf.CeilToInt(time * 10));

                        TravelAction ta = new TravelAction(this, fts);
                        
                        return AttachAction(ta, fts.iBeginFrameo, fts.iExpectedFameno);
                    }
                        
                case EFrameSyncType.EStatusSync:
                    {
                        // Only units with a StatusComponent, which InitComponent adds for towers,
                        // react to status syncs.
                        if (Status != null)
                        {
                            FrameStatusSync fss = (FrameStatusSync)action;
                            Status.ModifyStatus(fss.iStatus);
                        }
                    }
                    break;
                case EFrameSyncType.EAi:
                    {
                        FrameAISync fais = (FrameAISync)action;
                        // Chat goes to the scene's chat listener, if set, and to the unit's chat
                        // bubble; standby plays idle. Other AI types are ignored.
                        switch (fais.type)
                        {
                            ///聊天
                            case FrameAISync.AiType.EChat:
                                {
                                    if (scene.unitChatDelegate != null)
                                    {
                                        scene.unitChatDelegate(this.strName, fais.strMsg);
                                    }
                                    this.Draw.UpdateMonsterChat(fais.strMsg, fais.fDuration);
                                }
                                break;

                            ///站立等待

                            case FrameAISync.AiType.EStandy:
                                {
                                    this.Action.PlayIdle(false, 1.0f);
                                }
                                break;
                        }
                    }
                    break;
                case EFrameSyncType.ERevive:
                    {
                        FrameReviveSync fas = (FrameReviveSync)action;

                        // Type 0 plays an effect and sets HP to iCurrHp without clearing the dead
                        // flag; type 1 revives fully. Other types do nothing.
                        switch (fas.type)
                        {
                            //假血
                            case 0:
                                {
                                    ComponentEngine.VisualManager.Instance.PlaySpecialEffectBundle(Transform, "ztx_jiaxue", string.Empty);
                                    CombatPart.SetAttribute(EnumAttrType.iCurrHp, fas.iCurrHp);
                                    this.Draw.AddPromptMsg(new CombatPromptMsg(this, Mathf.Abs(fas.iCurrHp), false, false, false, false));
                                }
                                break;
                            //满血
                            case 1:
                                {
                                    // Relive is skipped for the local player here, so for that
                                    // unit this branch only sets HP and clears the death flags on
                                    // the draw and position-sign components.
                                    if (this.iRealId != scene.LocalPlayerId)
                                    {
                                        this.Relive();
                                    }

                                    // HP is then set to the synced value, after whatever Relive
                                    // applied.
                                    CombatPart.SetAttribute(EnumAttrType.iCurrHp, fas.iCurrHp);
                                    Draw.IsDeath = false;

                                    if ((bool)PosSign)
                                    {
                                        PosSign.IsDeath = false;
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case EFrameSyncType.EEmit:
                    {
                        FrameEmitSync fes = (FrameEmitSync)action;
                        //通过ID找到攻击缓存
                        AttackCache ac = GetAttackCacheByAttackNumber(fes.iCastId);
                        // iCastId serves as the attack number key; with no cached attack or an
                        // unknown skill the branch breaks and no bullet is emitted.
                        if (ac == null)
                        {
                            break;
                        }

                        //通过ID找到技能
                        Skill skill = FightManager.Instance.GetSkill(ac.iBaseSkillId);
                        if (skill == null)
                        {
                            break;
                        }
                        ///创建子弹
                        BulletManager.Instance.EmitBullet(this, skill, fes.sEmiterBaseId, fes.sBulletIndex, fes.pos, fes.dir);
                    }
                    break;
                case EFrameSyncType.EAppendBonus:
                    {
                        FrameAppendBonusSync fabs = (FrameAppendBonusSync)action;

                        // Bonuses are appended and removed by refid, so a remove sync takes effect
                        // only when it carries the refid used when appending.
                        CombatPart.AppendAttrBonus(fabs.iBonusRefid, fabs.attrName, fabs.iBonusValue, fabs.bonusType, false);
                    }
                    break;
                case EFrameSyncType.ERemoveBonus:
                    {
                        FrameRemoveBonusSync frbs = (FrameRemoveBonusSync)action;

                        CombatPart.RemoveAttrBonus(frbs.iBonusRefid);
                    }
                    break;
            }
            return true;
        }

        public void Relive()
        {
            // Places the unit on the terrain at its current position, resets action status,
            // applies the maximum HP and energy through ChangeAttribute, plays the revive effect
            // and clears the dead flag.
            Vector3 pos = Position.CurrPosition;
            //计算地面高度
            ComponentEngine.Utils.GetTerrainPos(ref pos, this.RealScale);
            Position.CurrPosition = pos;

            Action.ResetStatus();//重置默认值位置
            CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, CombatPart.iMaxHp);
            CombatPart.ChangeAttribute(EnumAttrType.iCurEnergy, CombatPart.iMaxEnergy);

            ComponentEngine.VisualManager.Instance.PlaySpecialEffectBundle(Transform, "ztx_fuhuo", string.Empty);
            is_dead = false;

            if (Wing != null)
            {
                Wing.SetModelActive(true);
            }

            // Revive listeners are notified last, once the unit is restored and its wing shown
            // again, with the scene singleton.
            List<DomeComponent> lists = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUnitReliveEvent), 0);
            if (lists != null)
            {
                foreach (DomeComponent com in lists)
                {
                    ((DomeUnitReliveEvent)com).UnitRelive(this, DomeSceneCore.Instance);
                }
            }
        }


        #endregion

        #region 基础的随机过程定义
        //--------------------------------------------------------
        /// 为了保证动作的统一性
        /// 以下通过DomeFabric做逻辑包装
        //--------------------------------------------------------
        /// <summary>
        /// 获取当前事务状态
        /// </summary>
        /// <param name="frameno">当前帧号</param>
        /// <returns></returns>
        public uint GetAffairState(int frameno)
        {
            // The int frame number is cast to the Fabric's uint frame number.
            return fabric.GetAffairState((uint)frameno);
        }

        /// <summary>
        /// 获取当前动作状态
        /// </summary>
        /// <param name="frameno">当前帧号</param>
        /// <returns></returns>
        public uint GetActionState(int frameno)
        {
            return fabric.GetActionState((uint)frameno);
        }

        /// <summary>
        /// 挂接一个事务
        /// </summary>
        /// <param name="new_affair">挂接的事务</param>
        /// <param name="begin_frameno">开始帧号</param>
        /// <param name="expected_frameno">预测结束帧号</param>
        /// <returns></returns>
        public bool AttachAffair(AffairBase new_affair, uint begin_frameno, uint expected_frameno = uint.MaxValue, int respect_group = 0, int squeeze_group = 0)
        {
            if (new_affair == null)
            {
                return false;
            }
            // The begin frame doubles as the affair id given to the Fabric, and refid, actor and
            // frames are stamped on the affair before the Fabric sees it; a refid is used up even
            // when the Fabric rejects the affair.
            uint iAffairId = begin_frameno;
            new_affair.iRefid = affairRefidIncr++;
            new_affair.actor = this;
            new_affair.iBeginFrameno = begin_frameno;
            new_affair.iExpectedFrameno = expected_frameno;

            return fabric.AttachAffair(
                iAffairId,
                begin_frameno,
                expected_frameno,
                new_affair.metainfo,
                respect_group,
                squeeze_group,
                new_affair
            );
        }

        /// <summary>
        /// 挂接一个动作
        /// </summary>
        /// <param name="new_action">挂接的动作</param>
        /// <param name="begin_frameno">开始帧号</param>
        /// <param name="expected_frameno">预测结束帧号</param>
        /// <returns></returns>
        public bool AttachAction(ActionBase new_action, uint begin_frameno, uint expected_frameno = uint.MaxValue)
        {
            if (new_action == null)
            {
                return false;
            }
            // As with affairs, the begin frame is the action id and a refid is used up even if the
            // attach fails. Only on success is the AI, if any, linked to this action.
            uint iActionId = begin_frameno;
            new_action.iRefid = actionRefidIncr++;
            new_action.actor = this;
            new_action.iBeginFrameno = begin_frameno;
            new_action.iExpectedFrameno = expected_frameno;

            if (fabric.AttachAction(
                iActionId,
                begin_frameno,
                expected_frameno,
                new_action.metainfo,
                new_action
            ))
            {
                if (this.AI != null)
                {
                    AI.LinkCurrAction(new_action);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 挤掉一个事务
        /// </summary>
        /// <param name="affair">被挤掉的事务</param>
        /// <returns></returns>
        public bool SqueezeAffair(AffairBase affair)
        {
            if (affair == null)
            {
                return false;
            }

            // Squeezing happens at the scene's current self frame, and the affair is identified to
            // the Fabric by its begin frame.
            uint iSqueezeFrameno = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
            return fabric.SqueezeAffair(iSqueezeFrameno, affair.iBeginFrameno, affair);
        }

        /// <summary>
        /// 挤掉一个动作
        /// </summary>
        /// <param name="action">被挤掉的动作</param>
        /// <returns></returns>
        public bool SqueezeAction(ActionBase action)
        {
            if (action == null)
            {
                return false;
            }

            // Same as SqueezeAffair: the current self frame is the squeeze frame and the action's
            // begin frame identifies it.
            uint iSqueezeFrameno = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
            return fabric.SqueezeAction(iSqueezeFrameno, action.iBeginFrameno, action);
        }

        /// <summary>
        /// 取消事务
        /// </summary>
        /// <param name="affair">取消的事务实例</param>
        /// <returns></returns>
        public bool FinishAffair(AffairBase affair)
        {
            if (affair == null)
            {
                return false;
            }

            // Finishing uses the scene's current self frame as the break frame and the affair's
            // begin frame as its key.
            uint iBreakFrameno = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
            return fabric.FinishAffair(iBreakFrameno, affair.iBeginFrameno, affair);
        }

        /// <summary>
        /// 取消动作
        /// </summary>
        /// <param name="action">取消的动作实例</param>
        /// <returns></returns>
        public bool FinishAction(ActionBase action)
        {
            if (action == null)
            {
                return false;
            }

            // Finishing uses the scene's current self frame as the break frame and the action's
            // begin frame as its key.
            uint iBreakFrameno = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
            return fabric.FinishAction(iBreakFrameno, action.iBeginFrameno, action);
        }
        #endregion

        #endregion

    }
}
