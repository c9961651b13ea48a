/*
 * Each update shifts the visual vertically by fallSpeed times deltaTime from its current position
 * and never reports completion. The direction follows the sign of fallSpeed.
 */
using UnityEngine;

namespace CyviDor
{
	public class DoFallBehaviorHelper: DoBehaviorHelperBase<SceneFallActionTriggerConfig>
	{
		public DoFallBehaviorHelper()
		{
		}
		
		protected override bool updateParamsInner(IActivityVisualController visual, DoBehaviorParams param, SceneFallActionTriggerConfig config, float deltaTime)
		{
			visual.setPositionDirectly(visual.getPosition() +  new Vector3(0, config.fallSpeed * deltaTime, 0));
			return false;
		}
		
		protected override void updateKeyInner(IActivityVisualController visual, SceneFallActionTriggerConfig config, IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
		}
	}
}
