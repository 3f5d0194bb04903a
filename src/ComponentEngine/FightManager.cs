/*
 * Central combat hub that pairs a static skill table and a formula cache, both shared by every
 * instance, with per-instance delegate hooks that the client assigns for presentation and number
 * tuning. The constructor stores itself as Instance, so the most recently built manager is the one
 * others reach. AddSkill registers skills and, for ids not seen before, pushes their attack range
 * to every unit in the scene. CalculatorValue parses each formula string once into an RPN and
 * reuses it on every later call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
    public class FightManager
    {
        private static FightManager instance = null;

        //resource data
        private static Dictionary<int, Skill> allSkills = new Dictionary<int, Skill>();
        /// <summary>
        /// Keyed by the exact formula text, so strings that differ only in spacing are parsed and
        /// cached separately.
        /// </summary>
        private static Dictionary<string, RPN> allFormula = new Dictionary<string, RPN>();

        //interface
        public PlaySkillDelegate         OnPlaySkill;         //播放技能
        public EmitBulletDelegate        OnEmitBullet;        //产生子弹
        public PlayActionDelegate        OnPlayAction;        //播放活动
        public PlayActionEndDelegate     OnPlayActionEnd;     //播放活动结束
        public BulletHitDelegate         OnBulletHit;         //子弹命中
        public PlayHitDelegate           OnPlayHit;           //播放受击表现
        public ShiftEndDelegate          OnShiftEnd;          //位移结束
        public CalcRecovery              CalcRecovery;        //计算加血
        public CalcFinaDamage            CalcFinalDamage;     //修改伤害值
        public CalcCritRate              CalcCritRate;        //修改暴击率

        private LinkedList<DomeUnitCore> actors = new LinkedList<DomeUnitCore>();

        /// <summary>
        /// Each construction overwrites the static instance, so Instance always points to the last
        /// one created.
        /// </summary>
        public FightManager() { instance = this; }

        public static FightManager Instance { get { return instance; } }

        public static bool ShowDebugHUD = false;

        public LinkedList<DomeUnitCore> Actors { get { return actors; } }

        public static bool ShowOtherPlayerVisualEffect { get { return Config.ShowOtherPlayerSkillEffect; } }

        /// <summary>
        /// Picks a uniformly random index into a snapshot of the keys, using a new System.Random on
        /// every call. With an empty table, Next(0) returns 0 and keys[0] throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Skill RandomSkill()
        {
            System.Random rand = new System.Random();
            int size = rand.Next(allSkills.Count);

            List<int> keys = new List<int>(allSkills.Keys);
            return allSkills[keys[size]];
        }

        public Skill GetSkill(int _skill)
        {
            if (allSkills.ContainsKey(_skill))
            {
                return allSkills[_skill];
            }
            return null;
        }

        /// <summary>
        /// Returns 0 for ids that are not registered.
        /// </summary>
        public float GetSkillRange(int skillid)
        {
            if (allSkills.ContainsKey(skillid))
            {
                return allSkills[skillid].max_attack_dis;
            }
            return 0f;
        }

        /// <summary>
        /// Replacing an existing id only swaps the table entry. Unit attack ranges are pushed only
        /// when the id is new, so a changed max_attack_dis on a replaced skill does not reach units
        /// through this method.
        /// </summary>
        public void AddSkill(int skillid, Skill skill)
        {
            if(allSkills.ContainsKey(skillid))
            {
                allSkills[skillid] = skill;
            }
            else
            {
                allSkills.Add(skillid, skill);

                // need update all attack target
                foreach (DomeComponentManager v in DomeSceneCore.Instance.GetAllUnits())
                {
                    // Scene entries that are not DomeUnitCore are skipped.
                    DomeUnitCore unit = v as DomeUnitCore;
                    if(unit == null)
                    {
                        continue;
                    }

                    unit.ModifySkillAttackRange(skillid, skill.max_attack_dis);
                }
            }
        }

        /// <summary>
        /// Null or empty formulas give a boxed int 0; otherwise the result is whatever RPN.Evaluate
        /// returns. A formula is parsed on its first use, cached, and then evaluated.
        /// </summary>
        public static object CalculatorValue(string formula, DomeUnitCore attacker, DomeUnitCore target, SkillHelper skill,Bullet bullet)
        {
            if (formula == null || formula == string.Empty)
            {
                return 0;
            }

            if(!allFormula.ContainsKey(formula))
            {
                RPN rpn = new RPN(formula);
                allFormula.Add(formula, rpn);
                return rpn.Evaluate(attacker, target, skill, bullet);
            }
            else
            {
                return allFormula[formula].Evaluate(attacker, target, skill, bullet);
            }
        }
    }
}
