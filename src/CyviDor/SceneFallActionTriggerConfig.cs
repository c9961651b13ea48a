/*
 * Fall variant of the action config that adds fallSpeed and sets its triggerType to Fall in Awake.
 */
namespace CyviDor
{
    public class SceneFallActionTriggerConfig : SceneActionTriggerConfig
    {
        public float fallSpeed = 0.1f;

        void Awake()
        {
            triggerType = SceneConfigEnums.ActionTriggerType.Fall;
        }
    }
}
