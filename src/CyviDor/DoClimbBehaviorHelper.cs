/*
 * Moves an activity along a climb segment while a climb key state is set on the config. Key input
 * picks the first pressed entry in climbActionList, plays its behavior and stores its key code and
 * speed. Releasing that key resets both and plays doingBehaviorDefault. Each update advances a
 * per-config climbed length and lerps the visual between the real start and end positions. When
 * autoClimbKeyCode is set, key input is skipped and the matching entry is started from the update
 * instead. Completing the behavior drops the cached length and resets the state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class DoClimbBehaviorHelper: DoBehaviorHelperBase<SceneClimbActionTriggerConfig>
	{
		/// <summary>
		/// Climbed distance from realStartPosition, kept per config across frames and key changes
		/// until completeBehaviorInner removes it.
		/// </summary>
		private Dictionary<SceneClimbActionTriggerConfig, float> m_climbCacheMap = new Dictionary<SceneClimbActionTriggerConfig, float>();
		public DoClimbBehaviorHelper()
		{
		}
		
		protected override bool updateParamsInner(IActivityVisualController visual, DoBehaviorParams param, SceneClimbActionTriggerConfig config, float deltaTime)
		{
			if(config.getClimbState() > 0)
			{
				float climbLength = 0;
				if(m_climbCacheMap.ContainsKey(config))
				{
					climbLength = m_climbCacheMap[config];
				}
				else
				{
					m_climbCacheMap.Add(config, climbLength);
				}
				
				// Reverse points climb back toward the start. With speed 2 and delta 0.5, the
				// length loses 1 unit.
				if(param.point.reverse)
					climbLength -= config.getClimbSpeed() * deltaTime;
				else
					climbLength += config.getClimbSpeed() * deltaTime;
				
				float lengthResult = Vector3.Distance(param.realStartPosition, param.realEndPosition);
				
				// Clamping to [0, distance] keeps the lerp ratio in [0, 1]. For example, distance
				// 4 and length 3.5 plus a 1-unit step gives 4.5, which is clamped to 4, so the
				// ratio is 1.
				if(climbLength < 0)
					climbLength = 0;
				else if(climbLength > lengthResult)
					climbLength = lengthResult;
				
				m_climbCacheMap[config] = climbLength;
				
				float ratio = climbLength / lengthResult;
				if(ratio == 1)
				{
					visual.setPositionDirectly(param.realEndPosition);
				}
				else
				{
					Vector3 pos = Vector3.Lerp(param.realStartPosition, param.realEndPosition, ratio);
					visual.setPositionDirectly(pos);
				}
			}
			else if(config.autoClimbKeyCode > 0)
			{
				SceneClimbKeyActionConfig keyConfig = null;
				// Every entry whose key code equals autoClimbKeyCode is started; the loop does not
				// stop at the first match.
				for(int i=0;i<config.climbActionList.Count;i++)
				{
					keyConfig = config.climbActionList[i];
					if(keyConfig.keyCode == config.autoClimbKeyCode)
					{
						visual.doBehavior(keyConfig.behavior, null);
						config.setClimbState(keyConfig.keyCode);
						config.setClimbSpeed(keyConfig.getSpeed());
					}
				}
			}
			
			// Climbing never reports completion from this update.
			return false;
		}
		
		protected override void updateKeyInner(IActivityVisualController visual, SceneClimbActionTriggerConfig config, IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
			// Manual key handling runs only when no auto climb key is configured.
			if(config.autoClimbKeyCode == 0)
			{
				if(config.getClimbState() > 0)
				{//正在攀爬
					if(!activityKeyStateObjectManager.isKeyPressed(config.getClimbState()))
					{
						config.resetClimbState();
						config.resetClimbSpeed();
						//默认行为
						if(config.doingBehaviorDefault > 0)
						{
							visual.doBehavior(config.doingBehaviorDefault, null);
						}
					}
					// While a climb is active, other keys are not examined, so changing action
					// needs the current key to be released first.
					return;
				}
				else if(config.climbActionList.Count > 0)
				{
					SceneClimbKeyActionConfig keyConfig = null;
					for(int i=0;i<config.climbActionList.Count;i++)
					{
						keyConfig = config.climbActionList[i];
						if(activityKeyStateObjectManager.isKeyPressed(keyConfig.keyCode))
						{
							if(config.getClimbState() != keyConfig.keyCode)
							{
								visual.doBehavior(keyConfig.behavior, null);
								config.setClimbState(keyConfig.keyCode);
								config.setClimbSpeed(keyConfig.getSpeed());
								break;
							}
						}
					}
				}
			}
		}
		
		protected override void completeBehaviorInner(IActivityVisualController visual, SceneClimbActionTriggerConfig config)
		{
			if(m_climbCacheMap.ContainsKey(config))
			{
				m_climbCacheMap.Remove(config);
			}
			config.resetClimbState();
			config.resetClimbSpeed();
		}
	}
}
