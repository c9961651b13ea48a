/*
 * Jump variant of the action config with speed, height and two curves, which sets its triggerType
 * to Jump in Awake.
 */
using UnityEngine;


namespace CyviDor
{
    public class SceneJumpActionTriggerConfig : SceneActionTriggerConfig
    {
        public float jumpSpeed;

        public float jumpSpeedReal;

        public float jumpHeight;

        public AnimationCurve jumpSpeedCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        public AnimationCurve jumpCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        void Awake()
        {
            triggerType = SceneConfigEnums.ActionTriggerType.Jump;
        }

        /// <summary>
        /// A jumpSpeedReal of zero counts as unset, so jumpSpeed is scaled by 30 (0.2 gives 6).
        /// Otherwise jumpSpeedReal is used directly.
        /// </summary>
        public float getJumpSpeed()
        {
            if (jumpSpeedReal == 0f)
            {
                return this.jumpSpeed * 30;
            }

            return this.jumpSpeedReal;
        }
    }
}
