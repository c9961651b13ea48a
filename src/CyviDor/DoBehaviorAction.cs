/*
 * Describes a behavior to play, given either as one id and duration or as parallel lists of ids
 * and times, with loop, delays, a trigger point and a trigger source. assign copies another action
 * into this one and marks it used, and reset returns every field to its default.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class DoBehaviorAction : BaseFightAction
    {
        public bool used;
        public int behaviorId;
        public float behaviorTime;//行为表现时间
        public List<int> behaviorIds;
        public List<float> behaviorTimes;
        public bool loop;
        public SceneActionTriggerPoint point;
        public float startDelay;
        public float endDelay;
        public int triggerSrc;
        public DoBehaviorAction()
        {
            used = false;
        }

        public void assign(DoBehaviorAction action)
        {
            this.behaviorId = action.behaviorId;
            this.behaviorTime = action.behaviorTime;
            // The lists and the point are shared with the source action, not copied, so a change
            // made through either action shows in both.
            this.behaviorIds = action.behaviorIds;
            this.behaviorTimes = action.behaviorTimes;
            this.loop = action.loop;
            this.point = action.point;
            this.startDelay = action.startDelay;
            this.endDelay = action.endDelay;
            this.triggerSrc = action.triggerSrc;
			
            this.setActionEventListener(action.getActionEventListener());
            used = true;
        }

        /// <summary>
        /// Hides the base reset; clearing used makes the instance read as free again.
        /// </summary>
        public void reset()
        {
            base.reset();
            this.used = false;
            this.behaviorId = 0;
            this.behaviorTime = 0;
            this.behaviorIds = null;
            this.behaviorTimes = null;
            this.loop = false;
            this.point = null;
            this.startDelay = 0;
            this.endDelay = 0;
            this.triggerSrc = 0;
        }
    }
}
