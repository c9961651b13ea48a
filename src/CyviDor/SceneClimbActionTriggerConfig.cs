/*
 * Climb variant of the action trigger config that owns a list of per-key climb actions. Each
 * action is a SceneClimbKeyActionConfig component added to the same GameObject and linked back
 * through parentConfig. The append methods create and register these components, and the up and
 * down helpers choose the sign of the speed from the height of endTransform relative to
 * startTransform. clearAction and removeAction unlink and destroy them. The class also keeps a
 * runtime climb state and speed that other code sets, reads and resets.
 */
using System.Collections.Generic;


namespace CyviDor
{
    public class SceneClimbActionTriggerConfig : SceneActionTriggerConfig
    {
        public List<SceneClimbKeyActionConfig> climbActionList = new List<SceneClimbKeyActionConfig>();

        public int autoClimbKeyCode;

        /// <summary>
        /// Private and not marked SerializeField, so Unity does not save it; like m_climbSpeed, it
        /// lives only at runtime.
        /// </summary>
        private int m_climbing;

        private float m_climbSpeed;

        void Awake()
        {
            // Replaces the Custom default so that readers of triggerType see a climb config.
            triggerType = SceneConfigEnums.ActionTriggerType.Climb;
        }

        public void appendAction()
        {
            SceneClimbKeyActionConfig tmpNewAction = gameObject.AddComponent<SceneClimbKeyActionConfig>();
            tmpNewAction.parentConfig = this;
            climbActionList.Add(tmpNewAction);
        }

        public void appendUpAction()
        {
            SceneClimbKeyActionConfig tmpNewAction = gameObject.AddComponent<SceneClimbKeyActionConfig>();
            tmpNewAction.parentConfig = this;
            tmpNewAction.keyCode = 1;
            tmpNewAction.behavior = 902;
            // With no start or end reference, the up action gets +0.1. Otherwise it is +0.1 when
            // the end is higher than the start and -0.1 when the end is level or lower; for
            // example, start y=5 and end y=2 gives -0.1.
            if (startTransform == null || endTransform == null)
            {
                tmpNewAction.speed = 0.1f;
            }
            else
            {
                if (endTransform.position.y > startTransform.position.y)
                    tmpNewAction.speed = 0.1f;
                else tmpNewAction.speed = -0.1f;
            }
            climbActionList.Add(tmpNewAction);
        }

        public void appendDownAction()
        {
            SceneClimbKeyActionConfig tmpNewAction = gameObject.AddComponent<SceneClimbKeyActionConfig>();
            tmpNewAction.parentConfig = this;
            tmpNewAction.keyCode = 2;
            tmpNewAction.behavior = 903;
            // Mirrors appendUpAction: -0.1 by default or when the end is higher, and +0.1 when the
            // end is level or lower.
            if (startTransform == null || endTransform == null)
            {
                tmpNewAction.speed = -0.1f;
            }
            else
            {
                if (endTransform.position.y > startTransform.position.y)
                    tmpNewAction.speed = -0.1f;
                else tmpNewAction.speed = 0.1f;
            }
            climbActionList.Add(tmpNewAction);
        }

        public void clearAction()
        {
            if (climbActionList.Count > 0)
            {
                // parentConfig is cleared before destroying so that, if the action's OnDestroy
                // runs, it does not call removeAction on this list mid-loop. Null entries are
                // skipped.
                for (int i = 0; i < climbActionList.Count; i++)
                {
                    if (climbActionList[i] != null)
                    {
                        climbActionList[i].parentConfig = null;
                        UIWrapperHelper.instance.destroy(climbActionList[i], false, true);
                    }
                }
                climbActionList.Clear();
            }
        }

        public void removeAction(SceneClimbKeyActionConfig action, bool destroy = true)
        {
            if (climbActionList.Contains(action))
            {
                // Clearing parentConfig first keeps a later OnDestroy on this action from calling
                // removeAction again. An action that is not in the list is ignored.
                action.parentConfig = null;
                climbActionList.Remove(action);
                // The action's own OnDestroy passes false here, so an object already being
                // destroyed is not destroyed a second time.
                if (destroy)
                {
                    UIWrapperHelper.instance.destroy(action, false, true);
                }
                action = null;
            }
        }

        public void setClimbState(int value)
        {
            m_climbing = value;
        }

        public void resetClimbState()
        {
            m_climbing = 0;
        }

        public int getClimbState()
        {
            return m_climbing;
        }

        public void setClimbSpeed(float value)
        {
            m_climbSpeed = value;
        }

        public void resetClimbSpeed()
        {
            m_climbSpeed = 0.0f;
        }

        public float getClimbSpeed()
        {
            return m_climbSpeed;
        }
    }
}
