/*
 * Starts a scene trigger point for a player as a scripted step, first adjusting some settings on
 * camera and action triggers. When the step is skipped, it starts the trigger through the same
 * manager with an extra flag.
 */
using UnityEngine;
using CyviDor;
namespace CyviDor
{
public class ShowTimeTriggerAction : ShowTimeActionBase
{
    public SceneTriggerBase trigger;
    public override void prepare(IFightPlayer player)
    {
        if(trigger != null)
        {
            // Triggers that are not a SceneTriggerPoint are ignored, and skip ignores them too.
            if(!(trigger is SceneTriggerPoint))
            {
                return;
            }
            if(trigger is SceneCameraTriggerPoint)
            {
                var triggerPoint = trigger as SceneCameraTriggerPoint;
                // This applies only to the local player, and the change stays on the trigger
                // object for its later runs.
                if(player.getID() == GameCommonInfo.MY_UID)
                {
                    triggerPoint.lockPlayerControl = false;// NO LOCK!
                    triggerPoint.endLockPlayerControl = false;
                }
            }
            else if (trigger is SceneActionTriggerPoint)
            {
                var triggerPoint = trigger as SceneActionTriggerPoint;
                if(triggerPoint.config != null)
                {
                    triggerPoint.config.keepEndFace = true;
                }
            }
            TriggerManager.instance.startTriggerWith(4, trigger as SceneTriggerPoint,player);
        }
    }
    public override void skip(IFightPlayer player)
    {
        base.skip(player);
        if(trigger != null && trigger is SceneTriggerPoint)
        {
            TriggerManager.instance.startTriggerWith(4, trigger as SceneTriggerPoint, player, null, null,true);
        }
    }
}
}
