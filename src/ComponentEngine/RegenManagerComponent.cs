/*
 * Grants periodic HP and energy regeneration to every living scene unit that has a combat part.
 * Init turns a time value into a frame interval by multiplying it by ten, and Activated records
 * the phase as the current frame modulo that interval. FixedUpdated then fires on each nonzero
 * frame with the same remainder. Init has to run before Activated for the new interval to set the
 * phase; otherwise the default of 10 is used.
 */
namespace ComponentEngine
{
    public class RegenManagerComponent : DomeComponent, DomeInterface, DomeSceneFixedUpdateEvent
    {
        public int frameno;
        public int specFrameno;

        private int iRegenFrameo = 10;

        public RegenManagerComponent()
        {
        }

        public void Init(float time)
        {
            // For example, 1.5 becomes 15 frames. Values below 0.1 truncate to 0, and the later
            // modulo then throws DivideByZeroException.
            iRegenFrameo = (int)(time * 10);
        }

        public override void Activated()
        {
            base.Activated();

            DomeComponentMeta.RegistryObject(this);

            // Activated at frame 37 with an interval of 10, specFrameno is 7, so regeneration runs
            // on frames 47, 57 and so on.
            specFrameno = DomeSceneCore.Instance.iCurrSelfFrameNumber % iRegenFrameo;
        }

        public override void Deactivated()
        {
            base.Deactivated();

            DomeComponentMeta.UnRegistryObject(this);
        }

        public void FixedUpdated(DomeSceneCore scene)
        {
            frameno = scene.iCurrSelfFrameNumber;
            // Frame 0 is excluded even when the phase is 0.
            if(frameno != 0 && frameno % iRegenFrameo == specFrameno)
            {
                foreach(DomeComponentManager unit in scene.GetAllUnits())
                {
                    DomeUnitCore core = unit as DomeUnitCore;
                    if(core == null)
                    {
                        continue;
                    }

                    if(core.IsDead)
                    {
                        continue;
                    }

                    if(unit.CombatPart == null)
                    {
                        continue;
                    }

                    // HP is regenerated only for units that are still above 0 HP and have a
                    // positive rate. When the CalcRecovery hook is set, it turns maximum HP and
                    // the rate into the amount; otherwise the rate itself is added.
                    if (unit.CombatPart.iCurrHp > 0 && unit.CombatPart.fRecoveryHp > 0)
                    {
                        if (DomeSceneCore.fightManager.CalcRecovery != null)
                        {
                            unit.CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, DomeSceneCore.fightManager.CalcRecovery(unit.CombatPart.iMaxHp, unit.CombatPart.fRecoveryHp));
                        }
                        else
                        {
                            unit.CombatPart.ChangeAttribute(EnumAttrType.iCurrHp, unit.CombatPart.fRecoveryHp);
                        }
                    }

                    // recovery energy
                    if (unit.CombatPart.fRecoveryEnergy > 0)
                    {
                        // Unlike HP, energy regenerates even when the current energy is 0.
                        if (DomeSceneCore.fightManager.CalcRecovery != null)
                        {
                            unit.CombatPart.ChangeAttribute(EnumAttrType.iCurEnergy, DomeSceneCore.fightManager.CalcRecovery(unit.CombatPart.iMaxEnergy, unit.CombatPart.fRecoveryEnergy));
                        }
                        else
                        {
                            unit.CombatPart.ChangeAttribute(EnumAttrType.iCurEnergy, unit.CombatPart.fRecoveryEnergy);
                        }
                    }
                }
            }
        }
    }
}
