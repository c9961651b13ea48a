/*
 * Registers a condition for copy type 22 that ignores every battle event. Both self-judgement
 * methods return false and each notification is empty, so this class never reports pass or failure
 * from those events, and self-death ending is switched off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CyviDor
{
    public class ActivityPassConditionProcessor : BasePassConditionProcessor
    {
        public ActivityPassConditionProcessor() : base(CopyPartConfigData.PassCondition.ACTIVITY)
        {
            this.addCanProcessCopyType(22);
            this.setSelfDeadEnd(false);
        }

        /// <summary>
        /// Returning false keeps the local player's death from ending the part.
        /// </summary>
        protected override bool judgeMyState(int removeID)
        {
            return false;
        }

        protected override bool judgeMyStateImmediately(int removeID)
        {
            return false;
        }

        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
        }

        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
        }

        public override void notifyOnceAttack(IFightPlayer fighter, List<IFightPlayer> destFighters)
        {
            
        }

        public override void notifyTriggerAction(int playerGroup, int id)
        {
            
        }

        public override void notifyUpdateFighter(RoleData roleData)
        {
            
        }
    }
}
