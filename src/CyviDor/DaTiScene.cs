/*
 * Scene for the answer activity. On init it passes itself in a DO_INIT_ANSWER_COPY notification.
 * It fires trigger 9 at a left or right trigger point, and it reads the int variables "a" and
 * "loc" from the global UI variable pool.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using com.bridano.v2.character;
    using PureMVC.Interfaces;
    using System.Collections.Generic;
    using UnityEngine;

    public class DaTiScene : ActivityScene
    {
        public SceneTriggerPoint leftTrigger;
        public SceneTriggerPoint rightTrigger;

        public override void onInit()
        {
            // The scene itself is the notification body, so receivers can call its trigger and
            // getter methods.
            ApplicationFacade.getInstance().SendNotification("DO_INIT_ANSWER_COPY", this);
        }

        public override void onPrepared()
        {
        }

        public override void onUnInit()
        {
        }

        public void doLeftSideTrigger()
        {
            // Both sides start the same trigger id, 9; only the trigger point differs.
            TriggerManager.instance.startTrigger(9, this.leftTrigger, null, null, false, false, false);
        }

        public void doRightSideTrigger()
        {
            TriggerManager.instance.startTrigger(9, this.rightTrigger, null, null, false, false, false);
        }

        /// <summary>
        /// Returns the value of "a", except that 2 or a missing entry gives -1. For example, a=1
        /// returns 1 and a=2 returns -1.
        /// </summary>
        public int getMyAnswer()
        {
            Dictionary<string, UIVariable> globalMap = UIVariablePool.instance.getGlobalMap();
            if (globalMap.ContainsKey("a"))
            {
                UIIntVariable item = globalMap["a"] as UIIntVariable;
                if (item.value == 2)
                {
                    return -1;
                }
                return item.value;
            }
            return -1;
        }

        public int getLocState()
        {
            Dictionary<string, UIVariable> globalMap = UIVariablePool.instance.getGlobalMap();
            if (globalMap.ContainsKey("loc"))
            {
                UIIntVariable item = globalMap["loc"] as UIIntVariable;
                // An entry that is not a UIIntVariable falls through to the default of 1, the same
                // result as a missing "loc".
                if (item != null)
                {
                    return item.value;
                }
            }
            return 1;
        }
    }
}
