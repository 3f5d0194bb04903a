/*
 * Tracks the units that are moving, keyed by iRealId, with one current move action each. Every
 * Updated call steps each unit toward its goal and queues the ids whose MoveToGoal returns true.
 * Every FixedUpdated call also queues the ids whose action's expected frame has passed, then calls
 * FinishAction on those that still hold an action and drops them from both maps. toRemoveUnits is
 * scratch space shared by both passes, so ids queued in Updated are handled on the next
 * FixedUpdated. Removal and death events simply drop the unit's entries.
 */
using System.Collections.Generic;

namespace ComponentEngine
{
    public sealed class MoveManagerComponent : DomeComponent, DomeInterface, DomeSceneUnitRemovedEvent, DomeSceneUnitDiedEvent,
                                               DomeSceneUpdateEvent, DomeSceneFixedUpdateEvent, DomeUnitRemovedEvent, DomeUnitDiedEvent
    {
        public Dictionary<int, DomeUnitCore> moveUnits;
        public Dictionary<int, ActionBase> moveActions;

        /// <summary>
        /// Scratch list shared by FreeData, Updated and FixedUpdated, and cleared by FreeData and
        /// FixedUpdated after each use.
        /// </summary>
        public List<int> toRemoveUnits;

        public MoveManagerComponent()
        {
            moveUnits = new Dictionary<int, DomeUnitCore>();
            moveActions = new Dictionary<int, ActionBase>();

            toRemoveUnits = new List<int>();

            DomeComponentMeta.RegistryObject(this);
        }

        /// <summary>
        /// With change_line true, only the local player's entries survive; otherwise both maps are
        /// emptied.
        /// </summary>
        public void FreeData(bool change_line)
        {
            if (change_line)
            {
                toRemoveUnits.Clear();
                // Ids are gathered first because removing from a Dictionary while enumerating it
                // throws InvalidOperationException.
                foreach(KeyValuePair<int, DomeUnitCore> pir in moveUnits)
                {
                    if(pir.Key == DomeSceneCore.Instance.LocalPlayerId)
                    {
                        continue;
                    }
                    toRemoveUnits.Add(pir.Key);
                }

                for(int i = 0; i < toRemoveUnits.Count; ++i)
                {
                    moveUnits.Remove(toRemoveUnits[i]);
                    moveActions.Remove(toRemoveUnits[i]);
                }
            }
            else
            {
                moveActions.Clear();
                moveUnits.Clear();
            }

            toRemoveUnits.Clear();
        }

        /// <summary>
        /// Unlike UnitRemoved and UnitDied, this also calls EnforceRemove on the unit's position
        /// before forgetting it.
        /// </summary>
        public void RemoveUnit(int unit)
        {
            if (moveUnits.ContainsKey(unit))
            {
                moveUnits[unit].Position.EnforceRemove();
                moveUnits.Remove(unit);
            }

            if(moveActions.ContainsKey(unit))
            {
                moveActions.Remove(unit);
            }
        }

        /// <summary>
        /// Units without a Position are ignored. A new action replaces any existing one, so each
        /// unit holds at most one pending move.
        /// </summary>
        public void AddUnit(DomeUnitCore unit, ActionBase move)
        {
            if (unit == null || unit.Position == null)
            {
                return;
            }

            if (!moveUnits.ContainsKey(unit.iRealId))
            {
                moveUnits.Add(unit.iRealId, unit);
            }

            if (moveActions.ContainsKey(unit.iRealId))
            {
                moveActions[unit.iRealId] = move;
            }
            else
            {
                moveActions.Add(unit.iRealId, move);
            }
        }

        public void FixedUpdated(DomeSceneCore scene)
        {
            foreach(KeyValuePair<int, ActionBase> pair in moveActions)
            {
                // An action expected at frame 50 is queued once the current frame reaches 51; at
                // frame 50 it is still kept.
                if(pair.Value.iExpectedFrameno < scene.iCurrSelfFrameNumber)
                {
                    toRemoveUnits.Add(pair.Key);
                }
            }

            // An id can be queued by both passes. After the first time through, the action is
            // gone, so the later pass skips FinishAction, and Remove on a missing key does
            // nothing.
            foreach(int key in toRemoveUnits)
            {
                if (moveActions.ContainsKey(key))
                {
                    moveUnits[key].FinishAction(moveActions[key]);
                    moveActions.Remove(key);
                }
                moveUnits.Remove(key);
            }

            toRemoveUnits.Clear();
        }

        public void Updated(DomeSceneCore scene)
        {
            foreach (KeyValuePair<int, DomeUnitCore> mover in moveUnits)
            {
                // Ids are only queued here; removing them inside this foreach would throw.
                if (mover.Value != null && mover.Value.Position.MoveToGoal())
                {
                    toRemoveUnits.Add(mover.Key);
                }
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();

            moveUnits.Clear();

            DomeComponentMeta.UnRegistryObject(this);
        }

        /// <summary>
        /// Drops the unit's entries without calling FinishAction.
        /// </summary>
        public void UnitRemoved(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if (moveUnits.ContainsKey(unit.iRealId))
            {
                moveUnits.Remove(unit.iRealId);
            }

            if (moveActions.ContainsKey(unit.iRealId))
            {
                moveActions.Remove(unit.iRealId);
            }
        }

        public void UnitDied(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if (moveUnits.ContainsKey(unit.iRealId))
            {
                moveUnits.Remove(unit.iRealId);
            }

            if (moveActions.ContainsKey(unit.iRealId))
            {
                moveActions.Remove(unit.iRealId);
            }
        }
    }
}
