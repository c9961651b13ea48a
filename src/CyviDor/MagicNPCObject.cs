/*
 * A scene NPC that holds a task id, a trigger point and a prompt object, and whose checkNeedUpdate
 * returns false.
 */
using UnityEngine;
using System.Xml.Serialization;
using CyviDor;

namespace CyviDor
{
    public class MagicNPCObject : SceneNPCObject
    {
        public int taskId = -1;
        public SceneTriggerPoint magicTrigger;
        public GameObject doPrompt;

        protected override bool checkNeedUpdate()
        {
            return false;
        }
    }
}
