/*
 * Move variant of the action config that sets its triggerType to Move in Awake. It holds a path of
 * transforms with one time per point in the parallel moveTimes list. addPathPoint and
 * removePathPoint keep both lists the same length. The indexed getters and setters check the index
 * against their own list only, ignoring bad writes and returning null or 0 on bad reads.
 */
using UnityEngine;
using System.Collections.Generic;


namespace CyviDor
{
    public class SceneMoveActionTriggerConfig : SceneActionTriggerConfig
    {
        public float moveTime = 0.1f;

        public List<Transform> movePath = new List<Transform>();

        public List<float> moveTimes = new List<float>();

        void Awake()
        {
            triggerType = SceneConfigEnums.ActionTriggerType.Move;
        }

        public void addPathPoint(Transform pot)
        {
            movePath.Add(pot);
            moveTimes.Add(0f);
        }

        public void removePathPoint(Transform pot)
        {
            // When a transform was added more than once, only its first occurrence is removed,
            // together with the time at the same index.
            int index = movePath.IndexOf(pot);
            if (index != -1)
            {
                movePath.RemoveAt(index);
                moveTimes.RemoveAt(index);
            }
        }

        public void setPathPoint(int index, Transform pot)
        {
            if (index < 0 || index >= movePath.Count)
            {
                return;
            }

            movePath[index] = pot;
        }

        public Transform getPathPoint(int index)
        {
            if (index < 0 || index >= movePath.Count)
            {
                return null;
            }

            return movePath[index];
        }

        public void setTime(int index, float time)
        {
            if (index < 0 || index >= moveTimes.Count)
            {
                return;
            }

            moveTimes[index] = time;
        }

        public float getTime(int index)
        {
            if (index < 0 || index >= moveTimes.Count)
            {
                return 0f;
            }

            return moveTimes[index];
        }
    }
}
