/*
 * Moves a visual along an arc from the real start to the real end position. The first update for a
 * config caches the straight-line distance. Each update turns the distance travelled so far into a
 * horizontal ratio. It places the visual on the lerped point, raised by jumpCurve times
 * jumpHeight, and then advances the distance by a speed scaled with jumpSpeedCurve. It reports
 * true once the ratio reaches 1, and completeBehaviorInner clears the cache.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class DoJumpBehaviorHelper: DoBehaviorHelperBase<SceneJumpActionTriggerConfig>
	{
		//vector2.x 水平距离长度,vector2.y 已移动距离
		private Dictionary<SceneJumpActionTriggerConfig, Vector2> m_jumpCacheMap = new Dictionary<SceneJumpActionTriggerConfig, Vector2>();
		public DoJumpBehaviorHelper()
		{
		}
		
		protected override bool updateParamsInner(IActivityVisualController visual, DoBehaviorParams param, SceneJumpActionTriggerConfig config, float deltaTime)
		{
			Vector2 jumpMovement = Vector2.zero;
			if(m_jumpCacheMap.ContainsKey(config))
			{
				jumpMovement = m_jumpCacheMap[config];
			}
			else
			{
				jumpMovement.x = Vector3.Distance(param.realStartPosition, param.realEndPosition);
				jumpMovement.y = 0;
				m_jumpCacheMap.Add(config, jumpMovement);
			}
			// Used only as a holder; all three components are overwritten before it is applied.
			Vector3 posBeforMove = visual.getPosition();
			
			// Zero start-to-end distance counts as a finished jump; the clamp keeps the ratio
			// in [0, 1].
			float horizontalratio = jumpMovement.x > 0 ? jumpMovement.y / jumpMovement.x : 1;
			if(horizontalratio < 0)
				horizontalratio = 0;
			else if(horizontalratio > 1)
				horizontalratio = 1;
			float jumpHeightRatio = config.jumpCurve.Evaluate(horizontalratio);
			// Reverse points sample both curves at 1 minus the ratio, mirroring the arc and speed
			// profile.
			if(param.point.reverse)
				jumpHeightRatio = config.jumpCurve.Evaluate(1 - horizontalratio);
			
			float jumpHeight = jumpHeightRatio * config.jumpHeight;
			
			Vector3 horizontalpos = Vector3.Lerp(param.realStartPosition, param.realEndPosition, horizontalratio);
			
			posBeforMove.x = horizontalpos.x;
			posBeforMove.y = horizontalpos.y + jumpHeight;
			posBeforMove.z = horizontalpos.z;
			visual.setPositionDirectly(posBeforMove);
			
			// A curve value of 1 stops progress. For example, curve 0.25, jump speed 4 and delta
			// 0.5 add (1 - 0.25) * 4 * 0.5 = 1.5 units.
			float jumpSpeedRatio = 1 - config.jumpSpeedCurve.Evaluate(horizontalratio);
			if(param.point.reverse)
				jumpSpeedRatio = 1 - config.jumpSpeedCurve.Evaluate(1 - horizontalratio);
			float jumpSpeedThisTime = jumpSpeedRatio * config.getJumpSpeed() * deltaTime;
			jumpMovement.y += jumpSpeedThisTime;
			
			m_jumpCacheMap[config] = jumpMovement;
			
			// The ratio is taken before the advance, so the update that returns true has already
			// placed the visual at ratio 1.
			return horizontalratio >= 1;
		}
		
		protected override void updateKeyInner(IActivityVisualController visual, SceneJumpActionTriggerConfig config, IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
		}
		
		protected override void completeBehaviorInner(IActivityVisualController visual, SceneJumpActionTriggerConfig config)
		{
			if(m_jumpCacheMap.ContainsKey(config))
			{
				m_jumpCacheMap.Remove(config);
			}
		}
	}
}
