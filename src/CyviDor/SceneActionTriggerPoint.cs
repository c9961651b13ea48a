/*
 * Trigger point that links a SceneActionTriggerConfig, a reverseAction flag and start UI trigger
 * settings, with startUITrigger starting at -1.
 */
using CyviDor;
using UnityEngine;

namespace CyviDor
{
    public class SceneActionTriggerPoint : SceneTriggerPoint
    {
        public SceneActionTriggerConfig config;
        public bool reverseAction;

        public int startUITrigger = -1;
        public string startUITriggers = string.Empty;
    }

}
