/*
 * Plain record of one player input (attack count, skill with its target position, or a movement
 * span), stamped with the frame number InputCacheComponent uses to expire it.
 */
using UnityEngine;

namespace ComponentEngine
{
    public class InputCache
    {
        public int iRole;
        public int iCurrFrameNumber;

        public int iAttackNumber;
        public int iSkillId;

        //fire after
        public byte skillType;
        public Vector3 goalPos;         // move goal pos

        //move
        public Vector3 startMovePos;
        public Vector3 endMovePos;
        public EMoveType iMoveType;

        public bool hadSync;
    }
}
