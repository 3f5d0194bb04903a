/*
 * Hands out positions on a ring around the owning entity, one per 45-degree slot, so units asking
 * for a spot spread out instead of stacking. Two parallel lists record which unit holds which
 * angle. A unit's slot is released when it asks again through GetPos or when UnitRemoved reports
 * it gone, and the private GetPos both computes the point and records the claim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ComponentEngine
{
    public sealed class AroundPosComponent : DomeComponent, DomeInterface, DomeSceneUnitRemovedEvent, DomeUnitRemovedEvent
    {
        /// <summary>
        /// Parallel to all_angle: index i of both lists describes one unit and the ring angle it
        /// holds, and Remove keeps them aligned by deleting the same index from each.
        /// </summary>
        List<DomeUnitCore> all_unit = new List<DomeUnitCore>();
        List<float> all_angle = new List<float>();

        public AroundPosComponent()
            : base()
        {

        }

        public override void Activated()
        {
            base.Activated();

            DomeComponentMeta.RegistryObject(this);
        }
        public override void Deactivated()
        {
            base.Deactivated();

            DomeComponentMeta.UnRegistryObject(this);
        }

        /// <summary>
        /// Frees the unit's old slot first so re-asking never blocks itself, then snaps its bearing
        /// to a 45-degree slot: a bearing of 100 gives fix 10 and tries 90, then 135, then keeps
        /// adding 45 (wrapping past 360) for up to eight more tries.
        /// </summary>
        public Vector3 GetPos(DomeUnitCore unitObject,float radius)
        {
            Remove(unitObject);

            Vector3 pos=unitObject.Position.CurrPosition;
            Vector3 dir = pos - Entity.Position.CurrPosition;
            // Flattened so height differences do not change the bearing.
            dir.y = 0;
            // Vector3.Angle gives 0 to 180 degrees measured from world forward.
            float angle= Vector3.Angle(dir, Vector3.forward);
            float fix_angle = angle % 45;
            float goal_angle = angle - fix_angle;
            Vector3 goal_value = Entity.Position.CurrPosition;
            if (!all_angle.Contains(goal_angle))
            {
                goal_value = GetPos(unitObject,goal_angle, radius);
            }
            else
            {
                goal_angle = angle + (45 - fix_angle);
                if (!all_angle.Contains(goal_angle))
                {
                    goal_value = GetPos(unitObject, goal_angle, radius);
                }
                else
                {
                    float _angle = goal_angle;
                    goal_angle = goal_angle + 45;
                    int tries = 0;
                    while (_angle != goal_angle && tries < 8)
                    {
                        if (goal_angle >= 360)
                            goal_angle -= 360;
                        if (!all_angle.Contains(goal_angle))
                            break;
                        goal_angle += 45;
                        tries++;
                    }
                    // If every tried slot is taken, the last angle checked is still assigned, so
                    // more units than free slots end up sharing one.
                    goal_value = GetPos(unitObject, goal_angle, radius);
                }
            }

            return goal_value;
        }
        Vector3 GetPos(DomeUnitCore unitObject,float angle, float radius)
        {
            Vector3 ret = Entity.Position.CurrPosition;

            Quaternion this_rotation = Quaternion.Euler(0, angle, 0);
            // Places the point just inside the ring: radius 5 gives 5 − min(1, 1) = 4, radius 3
            // gives 3 − 0.6 = 2.4.
            ret += this_rotation * Vector3.forward * (radius - Mathf.Min(radius * 0.2f, 1));

            all_unit.Add(unitObject);
            all_angle.Add(angle);

            return ret;
        }

        public void UnitRemoved(DomeUnitCore unitObject, DomeSceneCore unitManager)
        {
            Remove(unitObject);
        }

        /// <summary>
        /// Drops only the first entry for the unit; GetPos never adds a unit twice because it calls
        /// this first.
        /// </summary>
        void Remove(DomeUnitCore unitObject)
        {
            for (int i = 0; i < all_unit.Count; i++)
            {
                if (all_unit[i] == unitObject)
                {
                    all_unit.RemoveAt(i);
                    all_angle.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
