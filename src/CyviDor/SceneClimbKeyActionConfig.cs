/*
 * A per-key climb action stored as a component next to its SceneClimbActionTriggerConfig. On
 * destruction it removes itself from the parent's list without a second destroy.
 */
using UnityEngine;

namespace CyviDor
{
    [ExecuteInEditMode]
    public class SceneClimbKeyActionConfig : MonoBehaviour
    {
        public int behavior;
        public int loop;
        public int keyCode;
        public float speed;
        public float speedReal;

        public SceneClimbActionTriggerConfig parentConfig;

        void OnDestroy()
        {
            if (parentConfig != null)
            {
                parentConfig.removeAction(this, false);
            }
        }

        /// <summary>
        /// A speedReal of zero counts as unset, so speed is scaled by 30 (0.1 gives 3). Any
        /// non-zero speedReal is returned as is.
        /// </summary>
        public float getSpeed()
        {
            if (speedReal == 0f)
            {
                return this.speed * 60 / 2;
            }

            return this.speedReal;
        }
    }
}
