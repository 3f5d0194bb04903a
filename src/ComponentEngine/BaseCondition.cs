/*
 * Star-rating conditions for a stage: each one is built from two pipe-separated strings, given its
 * starting state by Reset, then fed numeric samples through Check. Check updates the progress text
 * and sets IsDone. The calls must come in order: InitParm, then Reset, then any number of Check
 * calls. The static ConditionCof table must be filled before InitParm if strComplete is to be set.
 * Conditions that can be lost (in-time and less-than kinds) start done and are cleared by Check.
 * Count and more-than kinds start not done and are set done by Check. The IsDone setter raises
 * conditionDone once, on the first change from false to true.
 */
using System.Collections.Generic;

namespace ComponentEngine
{
    public abstract class BaseCondition
    {
        /// <summary>
        /// Key into ConditionCof that picks the display template used by InitParm.
        /// </summary>
        public EConditionType Type;
        public int iStar;

        protected bool isDone;

        /// <summary>
        /// The callback runs only when the value changes from false to true while a delegate is
        /// assigned. Setting false, or setting true again, never fires it. Because Reset assigns
        /// IsDone, a Reset to true on a condition whose isDone is still false also fires the
        /// callback.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return isDone;
            }

            set
            {
                if (isDone == false && value == true && conditionDone != null)
                {
                    // The callback runs before isDone is assigned, so code inside it still reads
                    // IsDone as false.
                    conditionDone();
                    // Clearing the delegate makes it one-shot: a later drop to false and return to
                    // true fires nothing unless a new delegate is assigned.
                    conditionDone = null;
                }

                isDone = value;
            }
        }

        public string strComplete;         // complete str format
        /// <summary>
        /// Subclasses write it in the form "(current/target)", or "(current/100)" for the HP
        /// conditions.
        /// </summary>
        public string strProgress;         // current progress

        /// <summary>
        /// One-shot completion callback, nulled by the IsDone setter after it fires.
        /// </summary>
        public ConditionDone conditionDone;

        /// <summary>
        /// Fills strComplete from the template for Type, using the pieces of show_parm as format
        /// arguments. For example, a template "Clear within {0}s" with show_parm "60" gives "Clear
        /// within 60s". strComplete is left unchanged when show_parm is null or Type has no
        /// template. string.Format throws FormatException if the template refers to more
        /// placeholders than there are pieces.
        /// </summary>
        public virtual void InitParm(string show_parm, string calc_parm)
        {
            if(show_parm != null && ConditionCof.ContainsKey(Type))
            {
                // Split returns a string[], which binds to the params object[] overload, so each
                // piece becomes a separate format argument.
                strComplete = string.Format(ConditionCof[Type], show_parm.Split('|'));
            }
        }

        /// <summary>
        /// Shared by every condition instance. It is only read when show_parm is non-null, and it
        /// must be assigned by then.
        /// </summary>
        public static Dictionary<EConditionType,string> ConditionCof;

        /// <summary>
        /// Sets the starting IsDone and zeroes the counters; called before the first Check.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// What parm[0] means depends on the subclass: a time, a count, an HP percentage or an id.
        /// Some subclasses ignore parm entirely.
        /// </summary>
        public abstract void Check(double[] parm);
    }

    /// <summary>
    /// Starts done and is lost for good once the elapsed time passed in parm[0] exceeds iTime.
    /// Nothing sets it back to true before the next Reset. With iTime 60, a sample of 60 keeps it
    /// done and 60.5 clears it. It never writes strProgress.
    /// </summary>
    public sealed class InTimeCondition : BaseCondition
    {
        private int iTime;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            // Only the first piece of calc_parm is used; any further pieces are ignored, and
            // int.Parse throws on text that is not an integer.
            string[] s = calc_parm.Split('|');
            if(s != null && s.Length > 0)
            {
                iTime = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = true;
        }

        public override void Check(double[] parm)
        {
            // Null or empty samples leave the state untouched.
            if(parm == null || parm.Length < 1)
            {
                return;   
            }

            if(parm[0] > iTime)
            {
                IsDone = false;
            }
        }
    }

    /// <summary>
    /// Keeps the highest value reported so far and completes once it reaches iBattleNumber, so a
    /// lower later sample never undoes progress. With target 3, samples 1, 3, 2 give max 3 and the
    /// condition is done after the second sample. Once done it stays done until Reset.
    /// </summary>
    public sealed class BattleNumberConditon : BaseCondition
    {
        private int iBattleNumber;

        private int iCurrMaxBattleNumber;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iBattleNumber = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = false;

            iCurrMaxBattleNumber = 0;

            strProgress = string.Format("({0}/{1})", iCurrMaxBattleNumber, iBattleNumber);
        }

        public override void Check(double[] parm)
        {
            if (parm == null || parm.Length < 1)
            {
                return;
            }

            if (parm[0] > iCurrMaxBattleNumber)
            {
                // The cast truncates: a sample of 2.7 stores 2, although the comparison above was
                // made on the unrounded value.
                iCurrMaxBattleNumber = (int)parm[0];
            }

            if (iCurrMaxBattleNumber >= iBattleNumber)
            {
                IsDone = true;
            }

            strProgress = string.Format("({0}/{1})", iCurrMaxBattleNumber, iBattleNumber);
        }
    }

    /// <summary>
    /// Stays done while the tracked HP percentage is at or above iHpRatio, and it sets IsDone both
    /// ways on every sample. In local fuben mode the latest sample is tracked, so HP recovered
    /// later can restore completion. Otherwise only the lowest sample is kept, so one dip fails it
    /// permanently. With threshold 50 and samples 80, 40, 90, local mode ends done (90), while the
    /// other mode ends failed (minimum 40).
    /// </summary>
    public sealed class HpMoreThanCondition : BaseCondition
    {
        private int iHpRatio;

        private int iCurrHpRatio;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iHpRatio = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = true;
            // 100 is the starting percentage; the progress text uses 100 as its fixed denominator.
            iCurrHpRatio = 100;

            strProgress = string.Format("({0}/100)", iCurrHpRatio);
        }

        public override void Check(double[] parm)
        {
            if (parm == null || parm.Length < 1)
            {
                return;
            }

            if(DomeSceneCore.IsLocalFuben)
            {
                iCurrHpRatio = (int)parm[0];
            }
            else if (parm[0] < iCurrHpRatio)
            {
                iCurrHpRatio = (int)parm[0];
            }

            if (iCurrHpRatio < iHpRatio)
            {
                IsDone = false;
            }
            else
            {
                IsDone = true;
            }

            strProgress = string.Format("({0}/100)", iCurrHpRatio);
        }
    }

    /// <summary>
    /// Counts Check calls and ignores parm, so a null argument still counts as one hit. It stays
    /// done while the count is at most iHurtTime. With limit 2, the third call gives 3 &gt; 2 and
    /// fails it until Reset.
    /// </summary>
    public sealed class HurtTimeLessThanConditon : BaseCondition
    {
        private int iHurtTime;

        private int iCurrHurtTime;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iHurtTime = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = true;
            iCurrHurtTime = 0;

            strProgress = string.Format("({0}/{1})", iCurrHurtTime,iHurtTime);
        }

        public override void Check(double[] parm)
        {
            ++iCurrHurtTime;
            if (iCurrHurtTime > iHurtTime)
            {
                IsDone = false;
            }

            strProgress = string.Format("({0}/{1})", iCurrHurtTime, iHurtTime);
        }
    }

    /// <summary>
    /// Same counting rule as the hurt-count limit, applied to shifts: each Check is one shift, and
    /// exceeding iShiftTime fails it until Reset.
    /// </summary>
    public sealed class ShiftTimeLessThanConditon : BaseCondition
    {
        private int iShiftTime;

        private int iCurrShiftTime;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iShiftTime = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = true;
            iCurrShiftTime = 0;

            strProgress = string.Format("({0}/{1})", iCurrShiftTime, iShiftTime);
        }

        public override void Check(double[] parm)
        {
            ++iCurrShiftTime;
            if (iCurrShiftTime > iShiftTime)
            {
                IsDone = false;
            }

            strProgress = string.Format("({0}/{1})", iCurrShiftTime, iShiftTime);
        }
    }

    /// <summary>
    /// Each Check is one back hit, and the condition completes when the count reaches
    /// iBackHitNumber. This uses &gt;=, so a target of 3 completes on the third call and a target
    /// of 0 on the first.
    /// </summary>
    public sealed class BackHitMoreThanConditon : BaseCondition
    {
        private int iBackHitNumber;

        private int iCurrBackHitNumber;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iBackHitNumber = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = false;
            iCurrBackHitNumber = 0;

            strProgress = string.Format("({0}/{1})", iCurrBackHitNumber, iBackHitNumber);
        }

        public override void Check(double[] parm)
        {
            ++iCurrBackHitNumber;
            if (iCurrBackHitNumber >= iBackHitNumber)
            {
                IsDone = true;
            }

            strProgress = string.Format("({0}/{1})", iCurrBackHitNumber, iBackHitNumber);
        }
    }

    // 施放技能
    public sealed class UseSkillCondition : BaseCondition
    {
        /// <summary>
        /// Both targets come from calc_parm as "skillId|count".
        /// </summary>
        private int iSkillId;
        private int iTime;

        private int iCurrTime;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);

            string[] s = calc_parm.Split('|');
            // Needs at least two pieces; with only one, neither field is set and both stay 0.
            if (s != null && s.Length > 1)
            {
                iSkillId = int.Parse(s[0]);
                iTime = int.Parse(s[1]);
            }
        }

        public override void Reset()
        {
            iCurrTime = 0;
            IsDone = false;

            strProgress = string.Format("({0}/{1})", iCurrTime, iTime);
        }

        public override void Check(double[] parm)
        {
            if (parm == null || parm.Length < 1)
            {
                return;
            }

            // Samples for other skill ids are ignored without touching the progress text. The id
            // is compared as a double against the int target.
            if (parm[0] != iSkillId)
            {
                return;
            }

            ++iCurrTime;
            if (iCurrTime >= iTime)
            {
                IsDone = true;
            }

            // For example, calc "7|2" needs two Check calls with parm[0] equal to 7, and the
            // progress shows (1/2) and then (2/2).
            strProgress = string.Format("({0}/{1})", iCurrTime, iTime);
        }
    }

    // 杀死怪物
    public sealed class KillMonsterConditon : BaseCondition
    {
        /// <summary>
        /// Same rule as UseSkillCondition: calc_parm is "monsterId|count", and only kills whose
        /// parm[0] matches the id are counted.
        /// </summary>
        private int iMonsterId;
        private int iTime;

        private int iCurrTime;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);

            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 1)
            {
                iMonsterId = int.Parse(s[0]);
                iTime = int.Parse(s[1]);
            }
        }

        public override void Reset()
        {
            iCurrTime = 0;
            IsDone = false;

            strProgress = string.Format("({0}/{1})", iCurrTime, iTime);
        }

        public override void Check(double[] parm)
        {
            if (parm == null || parm.Length < 1)
            {
                return;
            }

            if (parm[0] != iMonsterId)
            {
                return;
            }

            ++iCurrTime;
            if (iCurrTime >= iTime)
            {
                IsDone = true;
            }

            strProgress = string.Format("({0}/{1})", iCurrTime, iTime);
        }
    }

    /// <summary>
    /// Any Check call completes it; parm is not read, so the caller decides when to send the event.
    /// </summary>
    public sealed class FinishFubenConditon : BaseCondition
    {
        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
        }

        public override void Reset()
        {
            IsDone = false;
        }

        public override void Check(double[] parm)
        {
            IsDone = true;
        }
    }

    /// <summary>
    /// Becomes done once the elapsed time in parm[0] exceeds iTime, and stays done until Reset.
    /// </summary>
    public sealed class OutTimeCondition : BaseCondition
    {
        public int iTime;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iTime = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = false;
        }

        public override void Check(double[] parm)
        {
            if(parm == null || parm.Length < 1)
            {
                return;   
            }

            if(parm[0] > iTime)
            {
                IsDone = true;
            }

            // Shows the remaining whole units of time. With iTime 30 and a sample of 12.8, the
            // cast gives 12 and the text reads "(18/30)"; past the limit the count goes negative.
            // Reset does not write this text, so it keeps its last value until the first Check.
            strProgress = string.Format("({0}/{1})",iTime - (int)parm[0],iTime);
        }
    }

    /// <summary>
    /// Completes once the tracked HP percentage drops below iHpRatio and never clears again before
    /// Reset. The local mode uses the latest sample, and the other mode uses the lowest sample, as
    /// in HpMoreThanCondition. With threshold 30 and samples 50 then 20, it completes on the second
    /// sample.
    /// </summary>
    public sealed class HpLessThanCondition : BaseCondition
    {
        private int iHpRatio;

        private int iCurrHpRatio;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iHpRatio = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = false;
            iCurrHpRatio = 100;

            strProgress = string.Format("({0}/100)", iCurrHpRatio);
        }

        public override void Check(double[] parm)
        {
            if (parm == null || parm.Length < 1)
            {
                return;
            }

            if (DomeSceneCore.IsLocalFuben)
            {
                iCurrHpRatio = (int)parm[0];
            }
            else if (parm[0] < iCurrHpRatio)
            {
                iCurrHpRatio = (int)parm[0];
            }

            if (iCurrHpRatio < iHpRatio)
            {
                IsDone = true;
            }

            strProgress = string.Format("({0}/100)", iCurrHpRatio);
        }
    }

    /// <summary>
    /// Counts Check calls and completes only when the count strictly exceeds iHurtTime, so a limit
    /// of 2 completes on the third call, unlike the &gt;= rule in BackHitMoreThanConditon.
    /// </summary>
    public sealed class HurtTimeMoreThanConditon : BaseCondition
    {
        private int iHurtTime;

        private int iCurrHurtTime;

        public override void InitParm(string show_parm, string calc_parm)
        {
            base.InitParm(show_parm, calc_parm);
            string[] s = calc_parm.Split('|');
            if (s != null && s.Length > 0)
            {
                iHurtTime = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = false;
            iCurrHurtTime = 0;

            strProgress = string.Format("({0}/{1})", iCurrHurtTime, iHurtTime);
        }

        public override void Check(double[] parm)
        {
            ++iCurrHurtTime;
            if(iCurrHurtTime > iHurtTime)
            {
                IsDone = true;
            }

            strProgress = string.Format("({0}/{1})", iCurrHurtTime,iHurtTime);
        }
    }

    /// <summary>
    /// Counts shifts with the same strict rule: with iShiftTime 2, the third Check completes it.
    /// </summary>
    public sealed class ShiftTimeMoreThanConditon : BaseCondition
    {
        private int   iShiftTime;

        private int   iCurrShiftTime;

        public override void InitParm(string show_parm,string calc_parm)
        {
            base.InitParm(show_parm,calc_parm);
            string[] s = calc_parm.Split('|');
            if (s!= null && s.Length > 0)
            {
                iShiftTime = int.Parse(s[0]);
            }
        }

        public override void Reset()
        {
            IsDone = false;
            iCurrShiftTime = 0;

            strProgress = string.Format("({0}/{1})", iCurrShiftTime, iShiftTime);
        }

        public override void Check(double[] parm)
        {
            ++iCurrShiftTime;
            if (iCurrShiftTime > iShiftTime)
            {
                IsDone = true;
            }

            strProgress = string.Format("({0}/{1})", iCurrShiftTime, iShiftTime);
        }
    }
}
