/*
 * Base class for runtime effects that pair an element's data with the unit it acts on. Subclasses
 * implement start and a per-frame update, and finish marks the effect as done. PlayVisualEffect
 * finds the element's effect list by its concrete type and plays each entry on the unit.
 */
using UnityEngine;

namespace ComponentEngine
{
    public abstract class ElemImplement
    {
        protected BaseElem elem_data;
        protected DomeUnitCore unit;
        public virtual BaseElem elem { get { return elem_data; } }

        public abstract void start();
        public abstract bool update(float delta);

        public void PlayVisualEffect()
        {
            if(elem_data != null)
            {
                System.Collections.Generic.List<VisualEffect> l = null;
                // The first matching type wins, so the order matters if any of these types derive
                // from one another. An element that matches none leaves l null, and nothing plays.
                if (elem_data is HurtBuffElem) l = ((HurtBuffElem)elem_data)._vfx;
                else if (elem_data is SlowDownElem) l = ((SlowDownElem)elem_data)._vfx;
                else if (elem_data is SpeedUpElem) l = ((SpeedUpElem)elem_data)._vfx;
                else if (elem_data is CureBuffElem) l = ((CureBuffElem)elem_data)._vfx;
                else if (elem_data is BuffElem) l = ((BuffElem)elem_data)._vfx;
                else if (elem_data is DebuffElem) l = ((DebuffElem)elem_data)._vfx;
                else if (elem_data is StunElem) l = ((StunElem)elem_data)._vfx;
                else if (elem_data is FreezeElem) l = ((FreezeElem)elem_data)._vfx;
                else if (elem_data is EnchainElem) l = ((EnchainElem)elem_data)._vfx;
                else if (elem_data is SilenceElem) l = ((SilenceElem)elem_data)._vfx;
                else if (elem_data is SummonElem) l = ((SummonElem)elem_data)._vfx;
                else if (elem_data is ShieldElem) l = ((ShieldElem)elem_data)._vfx;
                else if (elem_data is ParryShieldElem) l = ((ParryShieldElem)elem_data)._vfx;
                else if (elem_data is HurtDeepenElem) l = ((HurtDeepenElem)elem_data)._vfx;
                else if (elem_data is BunshinElem) l = ((BunshinElem)elem_data)._vfx;
                else if (elem_data is InvisableElem) l = ((InvisableElem)elem_data)._vfx;
                if (l != null)
                {
                    for (var j = 0; j < l.Count; j++)
                    {
                        // Each effect plays as a hit effect at the unit's transform, sized by its
                        // RealScale.
                        VisualManager.Instance.PlayVisualEffect(null, unit.Transform, l[j], VisualType.EHit, unit.RealScale);
                    }
                }
            }
        }
        /// <summary>
        /// An override that skips base.finish() leaves IsDone false.
        /// </summary>
        public virtual void finish() 
        {
            IsDone = true;
        }

        public bool IsDone { get; set; }
        /// <summary>
        /// The defaults of 0 and -1 apply to subclasses that have no duration or texture.
        /// </summary>
        public virtual float Duration { get { return 0f; } }
        public virtual int TexId { get { return -1; } }
        /// <summary>
        /// Lets an instance be tested directly, as in if (impl); it is true for any non-null
        /// reference.
        /// </summary>
        public static implicit operator bool(ElemImplement exists)
        {
            return exists != null;
        }
    }
}
