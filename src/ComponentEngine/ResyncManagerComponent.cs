/*
 * Holds two uint-to-uint maps keyed by unit reference id, created in the constructor. None of the
 * methods shown write to them: MarkResync only tests whether an id is in resyncUnits, and the
 * removal and update handlers have empty bodies.
 */
using System.Collections.Generic;

namespace ComponentEngine
{
    public sealed class ResyncManagerComponent : DomeComponent, DomeInterface, DomeSceneUnitRemovedEvent, DomeSceneUpdateEvent, DomeUnitRemovedEvent
    {
        private Dictionary<uint, uint> faultCounter;
        private Dictionary<uint, uint> resyncUnits;

        public ResyncManagerComponent()
        {
            faultCounter = new Dictionary<uint, uint>();
            resyncUnits = new Dictionary<uint, uint>();
        }

        public void MarkResync(uint refid, int frameno = 0)
        {
            if (resyncUnits.ContainsKey(refid))
            {

            }
        }

        public void UnitRemoved(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            
        }

        public void Updated(DomeSceneCore scene)
        {
            
        }
    }
}
