/*
 * Queues and starts skill attacks for the owning entity and tracks short combo windows between a
 * skill's click-triggered actions. PlaySkill asks AddAttackQueue whether an attack is already
 * running: if not, it starts the new one at once; otherwise the attack is queued as nextAttackData
 * or rejected, and DoNextAttack later promotes the queued one to current. OnPlayAction decides
 * when a skill enters its full cooldown, either immediately or after a per-skill SkillCold
 * countdown that FixedUpdated runs down by 0.1 each tick. currAttackData, nextAttackData and
 * lastAttackTime are shared by all of these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ComponentEngine
{
    public class AttackQueueComponent : DomeComponent, DomeInterface, DomeSceneFixedUpdateEvent
    {
        /// <summary>
        /// Attack currently playing; null means nothing is playing, which makes AddAttackQueue
        /// return -1.
        /// </summary>
        AttackData currAttackData;
        AttackData nextAttackData;
        /// <summary>
        /// Time.time when the current attack started; AddAttackQueue measures the chain window from
        /// here.
        /// </summary>
        float lastAttackTime;

        public AttackQueueComponent() : base()
        {
        }

        public override void Activated()
        {
            base.Activated();
            // Both lists exist only after Activated, so OnPlayAction and FixedUpdated must not run
            // before it.
            skill_colds = new List<SkillCold>();
            toRemove = new List<SkillCold>();

            DomeComponentMeta.RegistryObject(this);
        }
        public override void Deactivated()
        {
            skill_colds.Clear();

            DomeComponentMeta.UnRegistryObject(this);
        }

        /// <summary>
        /// Returns false for a null action or a rejected queue attempt, true when queued, and
        /// otherwise the result of attaching the newly started action.
        /// </summary>
        public bool PlaySkill(FrameAttackSync attackAction, DomeSceneCore scene)
        {
            if (attackAction == null)
                return false;
            AttackData ret = new AttackData(attackAction);
            int code = AddAttackQueue(ref ret);
            // 0 means queued behind the current attack and 1 means rejected; only -1 falls through
            // to start the attack now.
            if (code >= 0)
            {
                if (code == 1)
                    return false;
                return true;
            }

            lastAttackTime = Time.time;
            currAttackData = ret;
            currAttackData.iActionIndex = 0;
            var actions = currAttackData.skillData.actions;
            if (actions != null && actions.Count > 0)
            {
                currAttackData.fTime = actions[currAttackData.iActionIndex].time;
                currAttackData.canMove = actions[currAttackData.iActionIndex].can_move;
                currAttackData.canRot = actions[currAttackData.iActionIndex].can_rot;
                // Starts at 1 so the first action's own mode is ignored: the window is the first
                // action's time plus the click_valid_time of the first later Click action, e.g.
                // 0.6 + 0.3 = 0.9 s. With no later Click action it stays 0, and AddAttackQueue
                // falls back to 0.2 s.
                for (int i = 1; i < actions.Count; i++)
                {
                    if (actions[i].triger_mode == ActionTriggerMode.Click)
                    {
                        currAttackData.click_valid_time = actions[0].time + actions[i].click_valid_time;
                        break;
                    }
                }
            }
            Entity.Action.PreCheckSkillAction(ref currAttackData);
            currAttackData.CreateCombatAction(Entity);
            // fTime is scaled by 10 and rounded up to get the frame span, so 0.45 occupies 5
            // frames after iBeginFrameo.
            uint endIndex = (uint)(attackAction.iBeginFrameo + Mathf.CeilToInt(currAttackData.fTime * 10));
            return Entity.AttachAction(currAttackData.combatAction, attackAction.iBeginFrameo, endIndex);
        }

        /// <summary>
        /// Returns 1 when the queued attack uses skill_id, 0 when another skill is queued, and -1
        /// when nothing is queued.
        /// </summary>
        public int ExistNextAttack(int skill_id)
        {
            if (nextAttackData != null)
            {
                if (nextAttackData.iSkillId == skill_id)
                    return 1;
                else
                    return 0;
            }
            return -1;
        }

        /// <summary>
        /// Must only be called while an attack is queued, because nextAttackData is dereferenced
        /// without a check.
        /// </summary>
        public void DoNextAttack()
        {
            currAttackData = nextAttackData;
            var nextActions = currAttackData.skillData != null ? currAttackData.skillData.actions : null;
            // fTime comes from the action index chosen in AddAttackQueue, and the new action
            // starts on the scene's current frame rather than a synced begin frame.
            if (nextActions != null && currAttackData.iActionIndex < nextActions.Count)
                currAttackData.fTime = nextActions[currAttackData.iActionIndex].time;
            Entity.Action.PreCheckSkillAction(ref currAttackData);
            currAttackData.CreateCombatAction(Entity);
            uint endIndex = (uint)(DomeSceneCore.Instance.iCurrSelfFrameNumber + Mathf.CeilToInt(currAttackData.fTime * 10));
            Entity.AttachAction(currAttackData.combatAction, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber, endIndex);
            nextAttackData = null;
            lastAttackTime = Time.time;
        }

        public void Clear()
        {
            nextAttackData = null;
            currAttackData = null;
        }

        /// <summary>
        /// Checks run in order: no current attack (-1), null input (1), typed skill (queued with 0,
        /// replacing any queued one), an attack already queued (1), an expired chain window (1);
        /// otherwise the attack is queued with 0. Typed skills skip CreateCombatAction here, and
        /// DoNextAttack creates it later.
        /// </summary>
        public int AddAttackQueue(ref AttackData att)
        {
            if (currAttackData == null)
                return -1;   // 没有在播攻击,要求外面主动播
            if (att == null)
                return 1;   // 打断攻击 
            if (att.iSkillType > 0)
            {
                nextAttackData = att;
                return 0;
            }
            if (nextAttackData != null)
                return 1;  // 已经存在下一次攻击了
            // The window is measured in seconds since lastAttackTime: 0.2 s when the current
            // attack has no click window, otherwise its click_valid_time.
            float cTime = Time.time - lastAttackTime;
            if (currAttackData.click_valid_time <= 0)
            {
                if (cTime > 0.2f)  // 安全时间
                    return 1;
            }
            else
            {
                if (cTime > currAttackData.click_valid_time)
                    return 1;
            }
            // Only a repeat of the current skill advances the combo; another skill is queued from
            // action 0 with fTime left for DoNextAttack to fill.
            if (att.skillData == currAttackData.skillData)
            {
                Skill skill = currAttackData.skillData;
                // After the last action the search restarts at 0, so the combo loops back to the
                // first Click action: with Click actions at 1 and 2 and current index 2, index 1
                // is picked again.
                int nextIndex = currAttackData.iActionIndex + 1;
                if (nextIndex >= skill.actions.Count)
                    nextIndex = 0;
                for (int i = nextIndex; i < skill.actions.Count; i++)
                {
                    if (skill.actions[i].triger_mode == ActionTriggerMode.Click)
                    {
                        att.iActionIndex = i;
                        att.canMove = skill.actions[i].can_move;
                        att.canRot = skill.actions[i].can_rot;
                        int _nextIndex = i + 1;
                        if (_nextIndex >= skill.actions.Count)
                            _nextIndex = 0;
                        for (int j = _nextIndex; j < skill.actions.Count; j++)
                        {
                            if (skill.actions[j].triger_mode == ActionTriggerMode.Click)
                            {
                                // This sets the queued attack's window to cover the Click action
                                // after it, so a further click can chain once it starts.
                                att.click_valid_time = skill.actions[i].time + skill.actions[j].click_valid_time;
                                break;
                            }
                        }
                        break;
                    }
                }
                // If no Click action is found, iActionIndex keeps its value (0 for a new
                // AttackData) and fTime comes from that action.
                att.fTime = skill.actions[att.iActionIndex].time;
            }
            att.CreateCombatAction(Entity);
            nextAttackData = att;
            return 0;
        }

        /// <summary>
        /// Pending click windows, at most one per skill id; toRemove holds entries to drop at the
        /// start of the next FixedUpdated, since skill_colds cannot change while it is being
        /// enumerated.
        /// </summary>
        List<SkillCold> skill_colds;
        List<SkillCold> toRemove;

        public void OnPlayAction(ActionHelper action_helper)
        {
            if (action_helper == null || action_helper.skill_helper == null)
                return;
            // 不是起始动作,而且该节点是默认触发方式 就不触发冷却
            if (action_helper.action_index != 0 && action_helper.action.triger_mode == default(ActionTriggerMode))
                return;

            bool isFullCold = true;             // 是直接进入整个技能的冷却
            SkillCold clickCold = null;

            int skillId = action_helper.skill_helper.skill_id;
            var actions = action_helper.skill_helper.action_list;
            if (actions != null)
            {
                // Find locates this action's node in the skill's linked action list, and only
                // Click actions after it are searched. If the list or node is missing, the skill
                // goes straight to full cooldown.
                var node = actions.Find(action_helper);
                if (node != null)
                {
                    node = node.Next;
                    while (node != null)
                    {
                        if (node.Value.action.triger_mode == ActionTriggerMode.Click)
                        {
                            isFullCold = false;
                            bool containClick = false;

                            foreach (var item in skill_colds)
                            {
                                if (item.iSkillId == skillId)
                                {
                                    containClick = true;
                                    // An existing entry for the skill is reused and its countdown
                                    // reset to this Click action's window, so each skill keeps a
                                    // single entry.
                                    item.fDuration = node.Value.action.click_valid_time;
                                    clickCold = item;
                                    break;
                                }
                            }
                            // 不包含就添加一个
                            if (!containClick)
                            {
                                clickCold = new SkillCold();
                                clickCold.iSkillId = skillId;
                                clickCold.fDuration = node.Value.action.click_valid_time;
                                skill_colds.Add(clickCold);
                            }
                            break;
                        }
                        node = node.Next;
                    }
                }
            }

            if (isFullCold)
            {
                // 冷却移除集合,防止技能冷却两次
                foreach (var item in skill_colds)
                {
                    if (item.iSkillId == skillId)
                    {
                        toRemove.Add(item);
                        break;
                    }
                }
                // Full cooldown: the cold time is recomputed through CalcFinalSkillCold, energy is
                // reduced by iCostEnergy, and the delegate receives the slot iPos, the cold time
                // and mode 0.
                SkillData skillInfo = Entity.GetSkillData(skillId);
                if (skillInfo != null)
                {
                    skillInfo.fCurrColdTime = Entity.CombatPart.CalcFinalSkillCold(skillInfo.fColdTime);
                    skillInfo.lastColdTime = Time.time;
                    Entity.CombatPart.ChangeAttribute(EnumAttrType.iCurEnergy, -skillInfo.iCostEnergy);
                    if (DomeSceneCore.Instance.localPlayAttackDelegate != null)
                    {
                        DomeSceneCore.Instance.localPlayAttackDelegate(skillInfo.iPos, skillInfo.fCurrColdTime, 0);
                    }
                }
            }
            else
            {
                // Mode 1 tells the delegate the skill is in a click window lasting
                // clickCold.fDuration instead of a cooldown.
                if (clickCold != null)
                {
                    SkillData skillInfo = Entity.GetSkillData(skillId);
                    if (skillInfo != null)
                    {
                        if (DomeSceneCore.Instance.localPlayAttackDelegate != null)
                        {
                            DomeSceneCore.Instance.localPlayAttackDelegate(skillInfo.iPos, clickCold.fDuration, 1);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs the click windows down by a fixed 0.1 per tick; a 0.5 window expires after about
        /// five ticks, then applies the same full cooldown as OnPlayAction.
        /// </summary>
        public void FixedUpdated(DomeSceneCore scene)
        {
            // Entries queued last tick, by expiry or by OnPlayAction's full cooldown, are dropped
            // first so none applies its cooldown a second time.
            if (toRemove.Count > 0)
            {
                foreach (var item in toRemove)
                {
                    skill_colds.Remove(item);
                }
            }
            toRemove.Clear();
            if (skill_colds.Count > 0)
            {
                foreach (var item in skill_colds)
                {
                    item.fDuration -= 0.1f;
                    if (item.fDuration <= 0)
                    {
                        SkillData skillInfo = Entity.GetSkillData(item.iSkillId);
                        if (skillInfo != null)
                        {
                            skillInfo.fCurrColdTime = Entity.CombatPart.CalcFinalSkillCold(skillInfo.fColdTime);
                            skillInfo.lastColdTime = Time.time;
                            Entity.CombatPart.ChangeAttribute(EnumAttrType.iCurEnergy, -skillInfo.iCostEnergy);
                            if (DomeSceneCore.Instance.localPlayAttackDelegate != null)
                            {
                                DomeSceneCore.Instance.localPlayAttackDelegate(skillInfo.iPos, skillInfo.fCurrColdTime, 0);
                            }
                        }
                        // The expired entry stays in skill_colds until the next tick's flush
                        // because the foreach above is still iterating the list.
                        toRemove.Add(item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Countdown of the remaining click window for one skill; when fDuration reaches 0 the skill's
    /// full cooldown starts.
    /// </summary>
    public class SkillCold
    {
        public int iSkillId;
        public float fDuration;
    }

    /// <summary>
    /// Per-attack state copied from a FrameAttackSync, plus the combo fields iActionIndex,
    /// click_valid_time and fTime that PlaySkill and AddAttackQueue fill in.
    /// </summary>
    public class AttackData
    {
        public int iActionIndex;
        /// <summary>
        /// Seconds after lastAttackTime during which a click may queue the next combo step; 0 or
        /// less means the default 0.2 s.
        /// </summary>
        public float click_valid_time;
        public float fTime;

        public int iAttackNumber;        //!<攻击次数
        public int iSkillId;             //!<技能ID
        public byte iSkillType;           //!<技能type
        public Vector3 goalPos;      //!<目的点
        public Skill skillData;          //!<技能配置
        public bool hadTargetPos;
        public bool isAglieCombat;
        public bool canMove;
        public bool canRot;
        public float fSpeed;
        public CombatAction combatAction;
        public int iActionBaseId = -1;
        public AttackData(FrameAttackSync data)
        {
            iAttackNumber = data.iAttackNumber;
            iSkillId = data.iSkillId;
            iSkillType = data.iSkillType;
            goalPos = data.goalPos;
            iActionBaseId = data.iActionBaseId;
            skillData = data.skillData;
            hadTargetPos = data.hadTargetPos;
            fSpeed = data.fSpeed;
        }
        /// <summary>
        /// canMove and canRot must be set before this call: canMove picks AgileCombatAction over
        /// CombatAction, and both flags are copied onto the new action.
        /// </summary>
        public void CreateCombatAction(DomeUnitCore unit)
        {
            if (canMove)
            {
                combatAction = new AgileCombatAction(unit, this);
            }
            else
            {
                combatAction = new CombatAction(unit, this);
            }
            combatAction.canMove = this.canMove;
            combatAction.canRot = this.canRot;
        }
    }
}
