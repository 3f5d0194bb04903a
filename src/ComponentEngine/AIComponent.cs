/*
 * Drives one unit's combat AI from a behaviour tree. On each fixed update that is not paused or
 * throttled, the tree fills a plan made of a queue of nodes, the condition results it saw and the
 * nodes to cool down. The component adopts that plan only when the target or those results change,
 * then runs the queued nodes in order through BTInterface.CallFunction, using its public bool
 * methods as conditions and actions. Enemy and friend lists are kept from scene events and
 * distance-checker callbacks, and SetTarget picks from them. Init must run before Start, and Start
 * records the position that chase range and returning measure from.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace ComponentEngine
{
    /// <summary>
    /// One instance per AI unit, registered with DomeComponentMeta in Init and unregistered in
    /// Deactivated.
    /// </summary>
    public sealed class AIComponent : DomeComponent,
        DomeInterface,
        DomeSceneUnitAddedEvent, DomeSceneUnitRemovedEvent, DomeSceneUnitDiedEvent, DomeSceneUnitReliveEvent, DomeSceneFixedUpdateEvent,
        DomeUnitAddedEvent, DomeUnitRemovedEvent, DomeUnitDiedEvent, DomeUnitReliveEvent
    {
        /// <summary>
        /// Tree looked up by the unit's strAiScript. When it is null, FixedUpdated never runs
        /// anything.
        /// </summary>
        private BehaviorTree bt;
        private Dictionary<int, int> counterDict;//<NodeId, time>计数类型节点计数
        private Dictionary<int, float> cdTimeDict;//<NodeId, currTime>冷却CD类型节点计数
        /// <summary>
        /// Real time of the last tree run, compared with BehaviorTreeManager.LIMIT_TIME to throttle
        /// runs.
        /// </summary>
        private float fRunTime = 0;

        /// <summary>
        /// Each entry pairs a unit with an accumulated hatred value. SetTarget sorts this list in
        /// place, so its order changes between calls.
        /// </summary>
        private List<Hatreder> hatreds;//敌对目标
        private List<Hatreder> friends;//队友
        /// <summary>
        /// The unit this component controls. Every range, distance and action refers to it.
        /// </summary>
        private DomeUnitCore currUnitCore;
        /// <summary>
        /// Target that the conditions and actions use. It changes only in CopyNextAiData, or
        /// becomes null when the unit leaves.
        /// </summary>
        private DomeUnitCore currTargetUnit;
        /// <summary>
        /// Target chosen by the latest SetTarget call. A difference from currTargetUnit forces the
        /// new plan to be adopted.
        /// </summary>
        private DomeUnitCore nextTargetUnit;

        private short bCamp;//自身阵营
        private float fAlertRange;//警戒范围
        private float fChaseRange;//追逐范围

        private DomeSceneCore scene;

        /// <summary>
        /// True outside wild scenes. BackToBorn reads it to let the local player return to the
        /// nearest event position instead of its own start point.
        /// </summary>
        private bool moveToMonsterBornPos = false;
        /// <summary>
        /// True when this AI drives the local player. Moves and skill checks then go through player
        /// input paths.
        /// </summary>
        private bool localPlayer = false;

        /// <summary>
        /// Created in Start. The alert checker is a child of the unit; the chase checker stays
        /// fixed at the battle start position.
        /// </summary>
        private DisChecker chaseChecker;
        private DisChecker alertChecker;
        /// <summary>
        /// Optional list of allowed enemy names. When it is non-empty, only enemies whose strName
        /// is in it can enter the hatred list.
        /// </summary>
        private List<string> strFixedTarget = new List<string>();

        /// <summary>
        /// Unit found by the master ref id, used by Follow and the master-distance checks. It is
        /// null when there is no such unit.
        /// </summary>
        private DomeUnitCore masterScript;

        //所选技能的攻击范围
        private float fSkillRange;
        /// <summary>
        /// Skill chosen by SelectSkill and used by Cast. Its attack range is copied into
        /// fSkillRange.
        /// </summary>
        private SkillData selectSkill;
        private List<SkillData> skillDatas;

        //出生点位置
        private Vector3 enterBattlePos;

        bool isCurrActionCanIntupt = false;
        //用隊列來保證動作執行的完整
        //当前处理的Condition节点
        List<ConditionNode> currConditonList;
        List<ConditionNode> nextConditonList;

        List<BTNode> currColdNode;
        List<BTNode> nextColdNode;

        /// <summary>
        /// Filled by bt.Run on each tick. It is copied into nodesToDo only when CheckConditionDif
        /// decides to adopt the new plan.
        /// </summary>
        Queue<BTNode> nextNodesToDo;
        /// <summary>
        /// Nodes still to execute. The head stays in place until its call returns true, so a
        /// multi-tick action keeps running across ticks.
        /// </summary>
        Queue<BTNode> nodesToDo;
        /// <summary>
        /// Action linked from outside through LinkCurrAction. Follow, Wander, Flee, Dodge and
        /// BackToBorn use it to wait until a TravelAction's expected frame passes.
        /// </summary>
        private ActionBase currAction;

        /// <summary>
        /// Pause countdown. Any value that is not below zero blocks tree runs; -1 means not paused.
        /// </summary>
        float AI_PAUSE = -1;
        /// <summary>
        /// Sets the countdown to 0.5. FixedUpdated takes 0.1 off per call, so runs resume after
        /// about five or six calls, once the value is below zero.
        /// </summary>
        public void TriggerAiPause()
        {
            AI_PAUSE = 0.5f;
        }

        /// <summary>
        /// Resets every list and queue and reads ranges from the unit's CombatPart. Start depends
        /// on these values, so Init must come first. An alert_radius of -1 selects the unit's own
        /// alert range.
        /// </summary>
        public void Init(DomeUnitCore core, List<SkillData> skillData, float alert_radius = -1)
        {
            hatreds = new List<Hatreder>();
            friends = new List<Hatreder>();
            strFixedTarget = new List<string>();
            nodesToDo = new Queue<BTNode>();
            nextNodesToDo = new Queue<BTNode>();
            currConditonList = new List<ConditionNode>();
            nextConditonList = new List<ConditionNode>();
            currColdNode = new List<BTNode>();
            nextColdNode = new List<BTNode>();

            skillDatas = skillData;
            currUnitCore = core;
            bt = DomeSceneCore.behaviorTreeManager.GetBT(currUnitCore.strAiScript);
            counterDict = new Dictionary<int, int>();
            cdTimeDict = new Dictionary<int, float>();
            scene = DomeSceneCore.Instance;
            // Compares the unit's real id with the scene's local player id. Moves and casts then
            // take the input path for the local player.
            localPlayer = currUnitCore.iRealId == scene.LocalPlayerId;
            moveToMonsterBornPos = scene.eSceneType != ESceneType.EWild;

            DomeComponentMeta.RegistryObject(this);
            bCamp = currUnitCore.bCamp;
            fChaseRange = currUnitCore.CombatPart.fChaseRange;
            fAlertRange = alert_radius;
            // Called with iMasterRefId. A unit with no master gets null here, and the master-based
            // checks then return false.
            masterScript = DomeSceneCore.Instance.GetUnitByRefid(core.iMasterRefId);

            if (alert_radius == -1) fAlertRange = currUnitCore.CombatPart.fAlertRange;
            // Chase range is never smaller than alert range. For example, alert 8 and chase 6 give
            // a chase range of 8, so any unit found in alert range can also be kept.
            if (fChaseRange < fAlertRange) fChaseRange = fAlertRange;
        }

        /// <summary>
        /// Destroys both checker objects made in Start. The alert checker was parented to the
        /// unit's transform, so it is detached first and then destroyed.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            if (chaseChecker != null) UnityEngine.GameObject.Destroy(chaseChecker.gameObject);
            if (alertChecker != null)
            {
                alertChecker.transform.parent = null;
                UnityEngine.GameObject.Destroy(alertChecker.gameObject);
            }

            DomeComponentMeta.UnRegistryObject(this);
        }

        /// <summary>
        /// Runs only if a tree exists, the scene is not paused, the pause countdown is below zero
        /// and more than LIMIT_TIME real seconds have passed. The order is then: build the next
        /// plan, decide whether to adopt it, and execute the queue.
        /// </summary>
        public void FixedUpdated(DomeSceneCore scene)
        {
            // The countdown drops on every call, even when the game is paused.
            if (AI_PAUSE > 0)
            {
                AI_PAUSE -= 0.1f;
            }
            if (bt != null &&
                !scene.GamePause && AI_PAUSE < 0 &&
                Time.realtimeSinceStartup - fRunTime > BehaviorTreeManager.LIMIT_TIME)
            {
                fRunTime = Time.realtimeSinceStartup;
                bt.Run(this, ref nextNodesToDo, ref nextConditonList, ref nextColdNode);
                CheckConditionDif();
                CheckNodeQueue();
            }
        }

        /// <summary>
        /// Adopts the plan from bt.Run when the target changed, when no conditions are held, or
        /// when the condition count or any node id or result differs. The nodes of the old plan are
        /// cooled down first, except when no conditions were held. If nothing changed, the current
        /// queue keeps running, so an unfinished action is not restarted.
        /// </summary>
        public void CheckConditionDif()
        {
            // SetTarget changes only nextTargetUnit, so a new target is noticed here. This happens
            // before the conditions are compared.
            if (currTargetUnit != nextTargetUnit)
            {
                CooldownNodeList();
                CopyNextAiData();
                return;
            }

            if (currConditonList.Count == 0)
            {
                CopyNextAiData();
                return;
            }
            if (currConditonList.Count != nextConditonList.Count)
            {
                CooldownNodeList();
                CopyNextAiData();
                return;
            }

            // Lists are compared position by position. The same conditions in another order
            // therefore count as a change.
            for (int i = 0; i < currConditonList.Count; ++i)
            {
                if (currConditonList[i].iNodeId != nextConditonList[i].iNodeId ||
                    currConditonList[i].result != nextConditonList[i].result)
                {
                    CooldownNodeList();
                    CopyNextAiData();
                    return;
                }
            }
        }

        /// <summary>
        /// Copies the next lists into the current ones instead of sharing them, because the next
        /// collections are passed by ref to bt.Run on every tick. It also makes nextTargetUnit the
        /// target used from now on.
        /// </summary>
        private void CopyNextAiData()
        {
            currConditonList.Clear();
            currColdNode.Clear();
            nodesToDo.Clear();

            foreach (var node in nextColdNode)
            {
                currColdNode.Add(node);
            }

            foreach (var node in nextConditonList)
            {
                currConditonList.Add(node);
            }

            foreach (var node in nextNodesToDo)
            {
                nodesToDo.Enqueue(node);
            }
            currTargetUnit = nextTargetUnit;
        }

        /// <summary>
        /// Executes nodes from the head while each call returns true. A false result stops the loop
        /// with the node still at the head, so it is tried again on the next tick. When the last
        /// node finishes, the plan's counters and cooldowns are charged and the conditions are
        /// cleared, so the next tick adopts a fresh plan.
        /// </summary>
        private void CheckNodeQueue()
        {
            if (nodesToDo.Count > 0)
            {
                BTNode node = nodesToDo.Peek();
                while (node != null)
                {
                    if (BTInterface.CallFunction(this, node))
                    {
                        nodesToDo.Dequeue();
                        if (nodesToDo.Count > 0)
                        {
                            node = nodesToDo.Peek();
                        }
                        else
                        {
                            CooldownNodeList();
                            currConditonList.Clear();
                            currColdNode.Clear();
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        public void LinkCurrAction(ActionBase action)
        {
            currAction = action;
        }

        /// <summary>
        /// Records the battle start position first, because IsInChaseRange measures from it in the
        /// UnitAdded calls below. The enemy and friend lists are then rebuilt from all scene units
        /// in range. A non-null target list limits which enemies can be added.
        /// </summary>
        public void Start(List<string> target = null)
        {
            enterBattlePos = currUnitCore.Position.CurrPosition;
            strFixedTarget.Clear();
            friends.Clear();
            hatreds.Clear();

            if (target != null)
            {
                foreach (string n in target)
                {
                    strFixedTarget.Add(n);
                }
            }

            Dictionary<int, DomeComponentManager>.ValueCollection unitList = scene.GetAllUnits();
            foreach (DomeComponentManager manager in unitList)
            {
                // The unit itself and managers that are not DomeUnitCore are skipped. Only units
                // passing both the alert and chase checks are added.
                if (manager == currUnitCore)
                    continue;
                if (!(manager is DomeUnitCore))
                    continue;
                UnitAdded(manager as DomeUnitCore, DomeSceneCore.Instance);
            }

            // The alert checker moves with the unit. Entries and exits are reported to ModifyUnit.
            GameObject alert = new GameObject();
            alert.name = "AlertChecker";
            alert.transform.parent = currUnitCore.Transform;
            alert.transform.localPosition = Vector3.zero;
            alertChecker = alert.AddComponent<DisChecker>();
            alertChecker.Init(true, fAlertRange, new Vector3(0, currUnitCore.Controller.height, 0), new DomeChangeEvent(ModifyUnit));

            // The chase checker is not parented and stays at enterBattlePos, so its range is
            // centred on the start point, not on the unit.
            GameObject chase = new GameObject();
            chase.name = string.Format("{0}_ChaseChecker", currUnitCore.strName);
            chase.transform.position = enterBattlePos;
            chaseChecker = chase.AddComponent<DisChecker>();
            chaseChecker.Init(false, fChaseRange, new Vector3(0, currUnitCore.Controller.height, 0), new DomeChangeEvent(ModifyUnit));
        }

        /// <summary>
        /// Adds hatred toward an enemy. Null units, negative amounts and units of the unit's own
        /// camp are ignored. A unit already listed gets the amount added. A new unit is listed only
        /// if the fixed-target filter allows it and it is within chase range. For example, 5 then 3
        /// from the same enemy leaves 8.
        /// </summary>
        public void ModifyHatred(DomeUnitCore unit, int hatre)
        {
            if (unit == null)
                return;
            if (hatre < 0 || unit.bCamp == currUnitCore.bCamp)
                return;

            bool found = false;
            foreach (Hatreder hater in hatreds)
            {
                if (hater.castUnit == unit)
                {
                    hater.iHaterd += hatre;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                if (strFixedTarget.Count > 0 && !strFixedTarget.Contains(unit.strName))
                    return;
                if (!IsInChaseRange(unit))
                    return;
                Hatreder add = new Hatreder(unit, hatre);
                hatreds.Add(add);
            }
        }

        /// <summary>
        /// Type 1 sets every hatred entry to zero. Any other type zeroes only the entry of the
        /// current target, if there is one. Entries stay in the list either way, and the method
        /// always returns true.
        /// </summary>
        public bool ClearHarted(byte type = 0)
        {
            if (type == 1)
            {
                foreach (Hatreder hater in hatreds)
                {
                    hater.iHaterd = 0;
                }
            }
            else if (currTargetUnit != null)
            {
                foreach (Hatreder hater in hatreds)
                {
                    if (hater.castUnit == currTargetUnit)
                    {
                        hater.iHaterd = 0;
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Comparison for sorting: higher hatred comes first, because the operands are reversed.
        /// Equal hatred puts the nearer unit first by squared 3D distance from this unit. For
        /// example, hatred 10 sorts before 5, and two entries at 4 sit at squared distances 9 and
        /// 16 with the 9 first.
        /// </summary>
        private int HatrederSort(Hatreder curr, Hatreder target)
        {
            // Equal hatred with a missing unit or position skips the distance test and falls
            // through. The final compare then returns 0 for the tie.
            if (curr.iHaterd == target.iHaterd 
                && curr.castUnit != null 
                && curr.castUnit.Position != null 
                && target.castUnit != null 
                && target.castUnit.Position != null)
            {
                Vector3 dis1 = curr.castUnit.Position.CurrPosition - currUnitCore.Position.CurrPosition;
                Vector3 dis2 = target.castUnit.Position.CurrPosition - currUnitCore.Position.CurrPosition;
                return dis1.sqrMagnitude.CompareTo(dis2.sqrMagnitude);
            }
            return target.iHaterd.CompareTo(curr.iHaterd);
        }

        /// <summary>
        /// Picks nextTargetUnit. Camp 1 uses the enemy list and camp 2 the friend list; camp 3
        /// picks this unit itself, and any other camp picks none. Returns false when nothing was
        /// picked or the pick is dead. The pick becomes currTargetUnit only when the plan is
        /// adopted on this or a later tick.
        /// </summary>
        public bool SetTarget(byte camp = 1, short utype = 0, short stype = -1)
        {
            nextTargetUnit = null;
            switch (camp)
            {
                case 1:
                    if (currUnitCore.iRealId == DomeSceneCore.Instance.LocalPlayerId)
                    {
                        // For the local player the list uses Hatreder's own ordering, not
                        // HatrederSort.
                        hatreds.Sort();
                    }
                    else
                    {
                        hatreds.Sort(HatrederSort);
                    }
                    if (utype == 0)
                    {
                        if (hatreds.Count > 0)
                        {
                            nextTargetUnit = hatreds[0].castUnit;
                        }
                    }
                    else
                    {
                        // stype -1 takes the first enemy of the requested unit type in sorted
                        // order.
                        if (stype == -1)
                        {
                            for (int n = 0; n < hatreds.Count; n++)
                            {
                                if ((short)hatreds[n].castUnit.uType == utype)
                                {
                                    nextTargetUnit = hatreds[n].castUnit;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Prefers an enemy matching both type and small type. If none does, it
                            // falls back to the first enemy of the requested type. For example,
                            // with sorted entries [type 2/small 5, type 2/small 7] and stype 7,
                            // the second entry is picked.
                            int select = -1;
                            bool flag = false;
                            for (int n = 0; n < hatreds.Count; n++)
                            {
                                if ((short)hatreds[n].castUnit.uType == utype)
                                {
                                    if ((short)hatreds[n].castUnit.iSmallType == stype)
                                    {
                                        nextTargetUnit = hatreds[n].castUnit;
                                        flag = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (select == -1)
                                            select = n;
                                    }
                                }
                            }
                            if (!flag && select != -1)
                            {
                                nextTargetUnit = hatreds[select].castUnit;
                            }
                        }
                    }
                    break;
                case 2:
                    if (currUnitCore.iRealId == DomeSceneCore.Instance.LocalPlayerId)
                    {
                        friends.Sort();
                    }
                    else
                    {
                        friends.Sort(HatrederSort);
                    }
                    if (utype == 0)
                    {
                        if (friends.Count > 0)
                        {
                            nextTargetUnit = friends[0].castUnit;
                        }
                    }
                    else
                    {
                        // Friends are matched by small type only. select is set by the first entry
                        // that does not match, so when nothing matches the top sorted friend is
                        // picked.
                        int select = -1;
                        bool flag = false;

                        for (int n = 0; n < friends.Count; n++)
                        {
                            if ((short)friends[n].castUnit.iSmallType == stype)
                            {
                                nextTargetUnit = friends[n].castUnit;
                                flag = true;
                                break;
                            }
                            else
                            {
                                if (select == -1)
                                    select = n;
                            }
                        }
                        if (!flag && select != -1)
                        {
                            nextTargetUnit = friends[select].castUnit;
                        }
                    }
                    break;
                case 3:
                    nextTargetUnit = currUnitCore;
                    break;
                default:
                    break;
            }
            if (nextTargetUnit == null || nextTargetUnit.IsDead)
                return false;
            return true;
        }

        /// <summary>
        /// True when the squared 3D distance from the battle start position is over 25, that is,
        /// more than 5 units away.
        /// </summary>
        public bool FarFormBorn()
        {
            float dis = Vector3.SqrMagnitude(currUnitCore.Position.CurrPosition - enterBattlePos);
            return dis > 25;
        }

        /// <summary>
        /// Inclusive bounds on current HP over max HP. For example, max 1000 with ratios 0.3 and
        /// 0.5 accepts 300 to 500.
        /// </summary>
        public bool CheckSelfHp(double min_ratio, double max_ratio)
        {
            int a = currUnitCore.CombatPart.iCurrHp;
            int b = currUnitCore.CombatPart.iMaxHp;
            if (a <= b * max_ratio && a >= b * min_ratio)
                return true;
            return false;
        }

        public bool CheckTargetHp(double min_ratio, double max_ratio)
        {
            if (currTargetUnit == null) return false;
            int a = currTargetUnit.CombatPart.iCurrHp;
            int b = currTargetUnit.CombatPart.iMaxHp;
            if (a <= b * max_ratio && a >= b * min_ratio)
                return true;
            return false;
        }

        public bool CheckSelfEnergy(double min_ratio, double max_ratio)
        {
            int a = currUnitCore.CombatPart.iCurrEnergy;
            int b = currUnitCore.CombatPart.iMaxEnergy;
            if (a <= b * max_ratio && a >= b * min_ratio)
                return true;
            return false;
        }

        public bool CheckTargetEnergy(double min_ratio, double max_ratio)
        {
            if (currTargetUnit == null) return false;
            int a = currTargetUnit.CombatPart.iCurrEnergy;
            int b = currTargetUnit.CombatPart.iMaxEnergy;
            if (a <= b * max_ratio && a >= b * min_ratio)
                return true;
            return false;
        }

        /// <summary>
        /// Compares armor as an absolute value, not as a ratio, with inclusive bounds.
        /// </summary>
        public bool CheckTargetArmor(double min, double max)
        {
             if (currTargetUnit == null) return false;
             return (currTargetUnit.CombatPart.iCurrArmor >= min && currTargetUnit.CombatPart.iCurrArmor <= max);
        }

        /// <summary>
        /// Horizontal distance to the current target, compared as squares with inclusive bounds.
        /// For example, bounds 2 and 5 accept squared distances 4 to 25. Returns false when there
        /// is no target.
        /// </summary>
        public bool CheckDistance(double min_dist, double max_dist)
        {
            if (currTargetUnit != null)
            {
                Vector3 dis = currUnitCore.Position.CurrPosition - currTargetUnit.Position.CurrPosition;
                dis.y = 0;
                if (dis.sqrMagnitude >= min_dist * min_dist && dis.sqrMagnitude <= max_dist * max_dist)
                    return true;
                return false;
            }
            return false;
        }

        public bool CheckMasterDistance(double min_dist, double max_dist)
        {
            if (masterScript != null)
            {
                Vector3 dis = currUnitCore.Position.CurrPosition - masterScript.Position.CurrPosition;
                dis.y = 0;
                if (dis.sqrMagnitude >= min_dist * min_dist && dis.sqrMagnitude <= max_dist * max_dist)
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Measures from the master to the target, not from this unit.
        /// </summary>
        public bool CheckMasterAndTargetDistance(double min_dist, double max_dist)
        {
            if (masterScript != null && currTargetUnit != null)
            {
                Vector3 dis = currTargetUnit.Position.CurrPosition - masterScript.Position.CurrPosition;
                dis.y = 0;
                if (dis.sqrMagnitude >= min_dist * min_dist && dis.sqrMagnitude <= max_dist * max_dist)
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Exact profession match. The default of -1 matches only a target whose bProfession equals
        /// -1.
        /// </summary>
        public bool CheckTargetPlayerClass(int pro = -1)
        {
            if (currTargetUnit != null)
            {
                if (currTargetUnit.bProfession == pro)
                    return true;
                return false;
            }
            return false;
        }

        public bool CheckTargetMonsterType(int pro = -1)
        {
            if (currTargetUnit != null)
            {
                if (currTargetUnit.iSmallType == pro)
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// True when the unit's affair state for the given id is non-zero.
        /// </summary>
        public bool CheckStatus(int buff = -1)
        {
            if (currUnitCore.GetAffairState(buff) != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Counts units of other camps within the horizontal radius and succeeds when at least
        /// count are found. For example, radius 4 with count 2 needs two enemies within squared
        /// distance 16.
        /// </summary>
        public bool CheckEnemyNear(float radius, int count)
        {
            int current = 0;
            Dictionary<int, DomeComponentManager>.ValueCollection unitList = scene.GetAllUnits();
            foreach (DomeComponentManager unit in unitList)
            {
                if (unit == currUnitCore)
                    continue;
                if (!(unit is DomeUnitCore))
                    continue;
                DomeUnitCore other = unit as DomeUnitCore;
                if (other.bCamp != bCamp && other.Position != null)
                {
                    Vector3 dis = other.Position.CurrPosition - currUnitCore.Position.CurrPosition;
                    dis.y = 0;
                    if (dis.sqrMagnitude <= radius * radius)
                        current++;
                }
            }
            if (current >= count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A radius of zero or less selects the range of the chosen skill. The unit's RealScale is
        /// then added. For example, range 3 and scale 0.5 give 3.5, compared against the squared
        /// distance 12.25. A radius that is still not positive, or a missing target, counts as
        /// within range.
        /// </summary>
        public bool WithinAttackRadius(float radius = -1)
        {
            if (radius <= 0)
            {
                radius = fSkillRange;
            }
            radius += currUnitCore.RealScale;

            if (radius <= 0 || currTargetUnit == null) return true;
            Vector3 dis1 = currUnitCore.Position.CurrPosition - currTargetUnit.Position.CurrPosition;
            dis1.y = 0;
            if (dis1.sqrMagnitude <= radius * radius)
                return true;
            return false;
        }

        /// <summary>
        /// Sets current HP to the given share of max HP, truncated to an integer. For example, 0.1
        /// of 1234 gives 123.
        /// </summary>
        public bool SetHp(float ratio = 0.1f)
        {
            currUnitCore.CombatPart.SetAttribute(EnumAttrType.iCurrHp, (int)(currUnitCore.CombatPart.iMaxHp * ratio));
            return true;
        }

        /// <summary>
        /// Succeeds when the target is within range, or when there is no target or no position to
        /// chase. Otherwise it moves toward the point that the target's AroundPos gives for this
        /// unit and radius, and returns TravelMove's result, which is false while moving. It does
        /// not wait on currAction the way Follow does.
        /// </summary>
        public bool Pursue(double radius = -1, float speed = -1, float scale = 1, int action_flag = (int)EActionState.E_Run)
        {
            if (radius == -1)//如果传入radius为-1的话，就选用技能范围，否则为传入的
            {
                radius = fSkillRange;
            }
            radius += currUnitCore.RealScale;
            if (currTargetUnit != null)
            {
                if (currTargetUnit.Position == null) return true;
                Vector3 dis1 = currTargetUnit.Position.CurrPosition - currUnitCore.Position.CurrPosition;
                dis1.y = 0;
                if (dis1.sqrMagnitude <= radius * radius)
                {
                    return true;
                }
                Vector3 dis = currTargetUnit.AroundPos.GetPos(currUnitCore, (float)radius);
                return TravelMove(dis, speed, scale, (byte)action_flag);
            }
            return true;
        }

        /// <summary>
        /// While a TravelAction has not reached its expected frame it returns false, so the node
        /// stays queued. After that frame it clears the action and succeeds. Otherwise it moves to
        /// the point on a circle around the master that lies toward this unit. For example, master
        /// at the origin, unit at (10,0,0), radius 5 and scale 0 give the goal (5,0,0).
        /// </summary>
        public bool Follow(byte type, double radius = 5, float speed = -1, float scale = 1, int action_flag = (int)EActionState.E_Run)
        {
            if (currAction != null && currAction is TravelAction)
            {
                if (currAction.iExpectedFrameno >= (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber)
                    return false;
                currAction = null;
                return true;
            }
            if (masterScript != null)
            {
                if (masterScript.Position == null) return true;
                radius += currUnitCore.RealScale;
                Vector3 dis = currUnitCore.Position.CurrPosition - masterScript.Position.CurrPosition;
                // This range test uses the full 3D distance; the other distance checks ignore
                // height.
                if (dis.sqrMagnitude < radius * radius)
                    return true;
                dis = masterScript.Position.CurrPosition + dis.normalized * (float)radius;

                return TravelMove(dis, speed, scale, (byte)action_flag);
            }
            return true;
        }

        public bool FollowOrder(double radius = 10)
        {

            return true;
        }

        /// <summary>
        /// Picks a random heading from 0 to 360 degrees and a random distance up to radius. With
        /// type 0 and a target, the centre is the target's position; otherwise it is the battle
        /// start position. It waits on a running TravelAction like Follow.
        /// </summary>
        public bool Wander(int type = 0, double radius = 10, int time = 5, float speed = -1, float scale = 1, int action_flag = (int)EActionState.E_Run)
        {
            if (currAction != null && currAction is TravelAction)
            {
                if (currAction.iExpectedFrameno >= (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber)
                    return false;
                currAction = null;
                return true;
            }
            Vector3 min = enterBattlePos;
            if (type == 0 && currTargetUnit)
                min = currTargetUnit.Position.CurrPosition;

            Quaternion rot = Quaternion.Euler(0, UnityEngine.Random.value * 360, 0);
            min = min + rot * Vector3.forward * (UnityEngine.Random.value * (float)radius);

            return TravelMove(min, speed, scale, (byte)action_flag);
        }

        public bool Chat(string chat, float keep_time = 3)
        {
            if (chat != null && chat != string.Empty)
            {
                currUnitCore.Draw.UpdateMonsterChat(chat, keep_time);
            }
            return true;
        }

        /// <summary>
        /// Moves to a point on the far side of the target, just outside radius, by adding min(0.1 ×
        /// radius, 1). For example, radius 5 gives 5.5 and radius 20 gives 21. Succeeds immediately
        /// once the unit is already at least radius away.
        /// </summary>
        public bool Flee(float radius = -1, float speed = -1, float scale = 1, int action_flag = (int)EActionState.E_Run)
        {
            if (currAction != null && currAction is TravelAction)
            {
                if (currAction.iExpectedFrameno >= (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber)
                    return false;
                currAction = null;
                return true;
            }
            if (currTargetUnit != null)
            {
                if (currTargetUnit.Position == null) return true;
                Vector3 dis = currUnitCore.Position.CurrPosition - currTargetUnit.Position.CurrPosition;
                if (dis.sqrMagnitude >= radius * radius)
                    return true;

                dis = currTargetUnit.Position.CurrPosition + dis.normalized * (radius + Mathf.Min(0.1f * radius, 1));
                return TravelMove(dis, speed, scale, (byte)action_flag);
            }
            return true;
        }

        /// <summary>
        /// Looks for a skill whose base id equals the argument. If none matches and the argument is
        /// no larger than the list count, it is used as a one-based index. If nothing is found, the
        /// first skill is used. For the local player, a skill short of energy or still cooling down
        /// also falls back to the first skill. Does nothing when the list is empty.
        /// </summary>
        public bool SelectSkill(int skill)
        {
            if (skillDatas.Count > 0)
            {
                selectSkill = null;
                foreach (SkillData saved_skill in skillDatas)
                {
                    if (saved_skill.iBaseSkillId == skill)
                    {
                        selectSkill = saved_skill;
                        break;
                    }
                }
                if (selectSkill == null && skill <= skillDatas.Count)
                {
                    selectSkill = skillDatas[skill - 1];
                }

                if (selectSkill != null)
                {
                    if (localPlayer)
                    {
                        if (currUnitCore.CombatPart.iCurrEnergy < selectSkill.iCostEnergy 
                            || Time.time - selectSkill.lastColdTime < selectSkill.fCurrColdTime)
                        {
                            selectSkill = skillDatas[0];
                        }
                    }
                }
                else
                {
                    selectSkill = skillDatas[0];
                }

                // WithinAttackRadius and Pursue read this range when they are given no radius.
                fSkillRange = selectSkill.fAttackRange;
            }
            return true;
        }

        /// <summary>
        /// Succeeds with nothing to cast. The local player's cast goes through the scene's attack
        /// input. Other units build a FrameAttackSync for the current frame, aimed at the target's
        /// position when there is one. Returns false when the action is rejected, so the node is
        /// retried on the next tick.
        /// </summary>
        public bool Cast()
        {
            if (selectSkill == null) 
                return true;
            if (currUnitCore.iRealId == DomeSceneCore.Instance.LocalPlayerId)
            {
                if (DomeSceneCore.Instance.ReceiveAttackInput(selectSkill.iBaseSkillId, selectSkill.iPos, true))
                    return true;
            }
            else
            {
                FrameAttackSync attack_anim = new FrameAttackSync(currUnitCore.iRealId, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber);
                attack_anim.iSkillId = selectSkill.iBaseSkillId;
                attack_anim.iAttackNumber = currUnitCore.AttackNumber;
                attack_anim.iActionBaseId = -1;
                attack_anim.hadTargetPos = currTargetUnit != null;
                if (currTargetUnit != null)
                    attack_anim.goalPos = currTargetUnit.Position.CurrPosition;

                if (currUnitCore.DoAction(attack_anim, DomeSceneCore.Instance))
                {
                    // The attack number increases only after an accepted action, so each accepted
                    // cast carries a distinct number.
                    currUnitCore.AttackNumber++;
                    return true;
                }
            }
            return false;
        }

        public bool Forhelp(int number = 10)
        {
            return true;
        }

        public bool ForProtest(int count = 1, float speed = -1, float scale = 1, int action_flag = (int)EActionState.E_Run)
        {
            return true;
        }

        public bool Summon(int summonId, int flag = 0)
        {
            return true;
        }

        public bool DeadSummon(float ratio, int summonId)
        {
            return true;
        }

        /// <summary>
        /// Works like Flee, except the radius includes the unit's RealScale and the goal is clipped
        /// by CheckPos against obstacles before moving.
        /// </summary>
        public bool Dodge(float radius, float speed = -1, float scale = 1, int action_flag = (int)EActionState.E_Run)
        {
            if (currAction != null && currAction is TravelAction)
            {
                if (currAction.iExpectedFrameno >= (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber)
                    return false;
                currAction = null;
                return true;
            }
            if (currTargetUnit != null)
            {
                if (currTargetUnit.Position == null) return true;
                radius += currUnitCore.RealScale;
                Vector3 dis = currUnitCore.Position.CurrPosition - currTargetUnit.Position.CurrPosition;
                if (dis.sqrMagnitude >= radius * radius)
                    return true;

                dis = currTargetUnit.Position.CurrPosition + dis.normalized * (radius + Mathf.Min(0.1f * radius, 1));
                dis = CheckPos(currUnitCore.Position.CurrPosition, dis);

                return TravelMove(dis, speed, scale, (byte)action_flag);
            }
            return true;
        }

        /// <summary>
        /// Issues a death action of the disappear type for the current frame. Always returns true,
        /// whatever DoAction returns.
        /// </summary>
        public bool Dispper(int dtype = 0, int award = 0)
        {
            FrameDeathSync death_anim = new FrameDeathSync(currUnitCore.iRealId, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber);
            death_anim.iBigType = (int)EUnitBigType.EDeadDisappear;
            currUnitCore.DoAction(death_anim, DomeSceneCore.Instance);
            return true;
        }

        /// <summary>
        /// Returns to the battle start position. A local player in a non-wild scene is sent to the
        /// scene's nearest event position instead. Succeeds once within a squared distance of 0.1,
        /// that is, about 0.32 units. A speed of 0 makes TravelMove use the unit's move speed.
        /// </summary>
        public bool BackToBorn()
        {
            if (currAction != null && currAction is TravelAction)
            {
                if (currAction.iExpectedFrameno >= (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber)
                    return false;
                currAction = null;
                return true;
            }

            Vector3 goal = currUnitCore.Position.CurrPosition;
            Vector3 origin = enterBattlePos;
            if (localPlayer && moveToMonsterBornPos && moveToMonsterBornPos)
                scene.GetNearestEventPos(goal, ref origin);
            if (Vector3.SqrMagnitude(origin - goal) <= 0.1f)
                return true;
            return TravelMove(origin, 0, 1, (byte)EActionState.E_Run);
        }

        /// <summary>
        /// Clears only the cooldown stamps. The counters in counterDict keep their counts.
        /// </summary>
        public bool ResetCd()
        {
            cdTimeDict.Clear();
            return true;
        }

        /// <summary>
        /// Charges the plan's cooled nodes. Decorate nodes get their run count raised by one, and
        /// Cooldown nodes get the current game time stamped. It is called when a plan finishes or
        /// is replaced, so a plan that is dropped still counts.
        /// </summary>
        void CooldownNodeList()
        {
            if (currColdNode.Count > 0)
            {
                foreach (BTNode node in currColdNode)
                {
                    switch (node.type)
                    {
                        case EBehaviorNodeType.Decorate:
                            if (counterDict.ContainsKey(node.id))
                            {
                                int time = counterDict[node.id];
                                time++;
                                counterDict[node.id] = time;
                            }
                            else
                            {
                                counterDict.Add(node.id, 1);
                            }
                            break;
                        case EBehaviorNodeType.Cooldown:
                            if (cdTimeDict.ContainsKey(node.id))
                            {
                                cdTimeDict[node.id] = Time.time;
                            }
                            else
                            {
                                cdTimeDict.Add(node.id, Time.time);
                            }
                            break;
                        default:
                            break;
                    }
                }
                currColdNode.Clear();
            }
        }

        //冷却结束返回True
        public bool Cooldown(BTNode node)
        {
            if (node == null)
            {
                return false;
            }
            if (cdTimeDict.ContainsKey(node.id) && Time.time - cdTimeDict[node.id] < node.cdTime)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Blocks a node once its count reaches time. For example, with time 3 it passes for the
        /// first three charged runs and fails after that.
        /// </summary>
        public bool Counter(int nodeId, int time)
        {
            if (counterDict.ContainsKey(nodeId) && counterDict[nodeId] >= time)
            {
                return false;
            }
            return true;
        }

        //呆立动作
        public bool CombatStandBy(float time = 0)
        {
            CombatStandbyAction action = new CombatStandbyAction();
            action.iBeginFrameno = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;

            action.Init(1);
            return currUnitCore.AttachAction(action, action.iBeginFrameno, action.iExpectedFrameno);
        }

        public bool TrueNode()
        {
            return true;
        }

        /// <summary>
        /// Starts a move and always returns false, so the calling node stays at the head of the
        /// queue. The running action is then checked through currAction on later ticks. For the
        /// local player outside a local instance, the move goes through the scene's move input
        /// instead.
        /// </summary>
        protected bool TravelMove(Vector3 dis, float speed, float scale, byte action_flag)
        {
            if (localPlayer && !DomeSceneCore.IsLocalFuben)
                return DomeSceneCore.Instance.ReceiveMoveInput(currUnitCore.Position.CurrPosition, dis, EMoveType.EWaypoint, true);

            bool flag = false;
            RaycastHit hit;
            // Both directions are cast, because a linecast can miss a collider it starts inside.
            // Either hit moves the goal to the hit point. All layers except the dynamic layer
            // block the path.
            if (Physics.Linecast(Entity.Position.CurrPosition, dis, out hit,
                ~Layers.LAYER_MASK_DYNAMIC))
            {
                dis = hit.point;
                flag = true;
            }
            else if (Physics.Linecast(dis, Entity.Position.CurrPosition, out hit,
                ~Layers.LAYER_MASK_DYNAMIC))
            {
                dis = hit.point;
                flag = true;
            }

            TravelAction action = new TravelAction(currUnitCore);
            action.iBeginFrameno = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
            action.fSpeed = speed;
            action.fAnimationSpeed = scale;
            action.actionFlag = action_flag;
            action.isAiControl = true;

            if (action.fSpeed <= 0)
            {
                // A speed of zero or less uses the unit's move speed × 0.001. For example, 3000
                // gives 3.
                action.fSpeed = Entity.CombatPart.fMoveSpeed * 0.001f;
            }

            // A clipped goal is pulled back toward the unit by its RealScale on the horizontal
            // plane. For example, a hit at (5,0,0) from the origin with scale 0.5 gives (4.5,0,0).
            if (flag)
            {
                Vector3 origin = Entity.Position.CurrPosition - dis;
                origin.y = 0;
                dis += origin.normalized * currUnitCore.RealScale;
            }

            action.goalPos = dis;
            dis = action.goalPos - Entity.Position.CurrPosition;
            dis.y = 0;
            // Travel time in seconds is distance over speed. For example, 4 units at speed 2 gives
            // 2 seconds, which becomes 20 expected frames after the ceiling.
            float seconds = dis.magnitude / action.fSpeed;
            // Travel time becomes ten frames per second and is added to the start frame. The
            // result is the iExpectedFrameno that the wait checks compare with the current frame.
            action.iExpectedFrameno = action.iBeginFrameno + (uint)Mathf.CeilToInt(seconds * 10f);

            currUnitCore.AttachAction(action, action.iBeginFrameno, action.iExpectedFrameno);
            return false;
        }

        public void UnitDied(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if (unit == null)
                return;

            RemoveUnit(unit);
        }

        /// <summary>
        /// Callback from both distance checkers. An entering unit needs only to be within chase
        /// range, not alert range. A leaving unit is removed whatever its distance.
        /// </summary>
        public void ModifyUnit(bool enter, DomeUnitCore unit)
        {
            if (unit == null || unit.Position == null)
                return;
            if (enter)
            {
                if (!IsInChaseRange(unit))
                    return;
                UnitAdded(unit);
            }
            else
            {
                UnitRemoved(unit, DomeSceneCore.Instance);
            }
        }

        public void UnitRemoved(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if (unit == null)
                return;
            RemoveUnit(unit);
        }

        /// <summary>
        /// Removes the first matching entry from each list. The break right after Remove is
        /// required, because continuing a foreach over a changed List throws. Only currTargetUnit
        /// is cleared; nextTargetUnit is left as it is.
        /// </summary>
        private void RemoveUnit(DomeUnitCore unit)
        {
            foreach (Hatreder hater in hatreds)
            {
                if (hater.castUnit == unit)
                {
                    hatreds.Remove(hater);
                    break;
                }
            }
            foreach (Hatreder friend in friends)
            {
                if (friend.castUnit == unit)
                {
                    friends.Remove(friend);
                    break;
                }
            }
            if (unit == currTargetUnit)
            {
                currTargetUnit = null;
            }
        }

        /// <summary>
        /// Scene events add a unit only if it is within the unit's alert range and within chase
        /// range of the battle start position.
        /// </summary>
        public void UnitAdded(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if (!IsInAlertRange(unit))
                return;
            if (!IsInChaseRange(unit))
                return;
            UnitAdded(unit);
        }

        private bool IsInAlertRange(DomeUnitCore unit)
        {
            if (unit == null || unit.Position == null)
                return false;
            //是否在警戒范围内
            Vector3 dis = unit.Position.CurrPosition - currUnitCore.Position.CurrPosition;
            dis.y = 0;
            if (dis.sqrMagnitude <= fAlertRange * fAlertRange)
                return true;
            return false;
        }

        /// <summary>
        /// Measured from the battle start position, not the unit, so a unit that has chased far
        /// away still keeps its range around the start point.
        /// </summary>
        private bool IsInChaseRange(DomeUnitCore unit)
        {
            if (unit == null || unit.Position == null)
                return false;
            //是否在追逐范围内
            Vector3 dis = unit.Position.CurrPosition - enterBattlePos;
            dis.y = 0;
            if (dis.sqrMagnitude <= fChaseRange * fChaseRange)
                return true;
            return false;
        }

        /// <summary>
        /// Adds a unit to the enemy or friend list by camp, with a starting hatred of 0. Units
        /// already listed are skipped. The fixed-target filter applies only to enemies.
        /// </summary>
        public void UnitAdded(DomeUnitCore unit)
        {
            if (unit.bCamp != bCamp)
            {
                foreach (Hatreder hate in hatreds)
                {
                    if (hate.castUnit == unit)
                    {
                        return;
                    }
                }
                if (strFixedTarget.Count > 0 && !strFixedTarget.Contains(unit.strName))
                    return;
                Hatreder add = new Hatreder(unit, 0);
                hatreds.Add(add);
            }
            else
            {
                foreach (Hatreder hate in friends)
                {
                    if (hate.castUnit == unit)
                    {
                        return;
                    }
                }

                Hatreder add = new Hatreder(unit, 0);
                friends.Add(add);
            }
        }

        /// <summary>
        /// A revived unit goes through the same range checks as a newly added unit.
        /// </summary>
        public void UnitRelive(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            UnitAdded(unit, DomeSceneCore.Instance);
        }

        /// <summary>
        /// Clips the segment from start to end at the first obstacle found forward or in reverse.
        /// Unlike TravelMove, it does not pull the point back by the unit's scale.
        /// </summary>
        public Vector3 CheckPos(Vector3 start, Vector3 end)
        {
            RaycastHit hit;
            if (Physics.Linecast(start, end, out hit, ~Layers.LAYER_MASK_DYNAMIC))
            {
                end = hit.point;
            }
            else if (Physics.Linecast(end, start, out hit, ~Layers.LAYER_MASK_DYNAMIC))
            {
                end = hit.point;
            }
            return end;
        }
    }
}
