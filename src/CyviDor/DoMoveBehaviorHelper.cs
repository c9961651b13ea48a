/*
 * Moves a visual along param.movePath over time. A per-config Vector3 cache holds the current
 * step's duration, its elapsed time and the step index. A two-point path is lerped once over
 * config.moveTime. A longer path is walked step by step: each step is timed by its moveTimes entry
 * and turned toward its next point with lookAt. The update reports true when the end is reached,
 * and completeBehaviorInner clears the cache.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class DoMoveBehaviorHelper: DoBehaviorHelperBase<SceneMoveActionTriggerConfig>
	{
		private Dictionary<SceneMoveActionTriggerConfig, Vector3> m_moveCacheMap = new Dictionary<SceneMoveActionTriggerConfig, Vector3>();
		
		public DoMoveBehaviorHelper()
		{
		}
		
		protected override bool updateParamsInner(IActivityVisualController visual, DoBehaviorParams param, SceneMoveActionTriggerConfig config, float deltaTime)
		{
			Vector3 moveTimeTotal = Vector3.zero;
			//x:step总时间,y:step已用时间,z:step索引
			if(m_moveCacheMap.ContainsKey(config))
			{
				moveTimeTotal = m_moveCacheMap[config];
			}
			else
			{
				// Two-point paths use the config's single duration; longer paths start with the
				// first moveTimes entry.
				moveTimeTotal.x = param.movePath.Count <= 2 ? config.moveTime : param.moveTimes[0];
				moveTimeTotal.y = 0;
				moveTimeTotal.z = 0;
				if(param.movePath.Count > 1)
				{
					visual.lookAt(param.movePath[0], param.movePath[1]);
				}
				m_moveCacheMap.Add(config, moveTimeTotal);
			}
			
			moveTimeTotal.y += deltaTime;
			float ratio = 0;
			if(moveTimeTotal.y >= moveTimeTotal.x)
			{
				ratio = 1;
				// Overshoot carries into the next step. With duration 1, elapsed 0.9 and delta
				// 0.3, the ratio is 1 and 0.2 seconds are kept.
				moveTimeTotal.y -= moveTimeTotal.x;
			}
			else
			{
				ratio = moveTimeTotal.y / moveTimeTotal.x;
				if(ratio < 0)
					ratio = 0;
			}
			bool finished = false;
			int step = (int)moveTimeTotal.z;
			Vector3 startPos, endPos;
			// This branch reads indices 0 and 1, so the path needs at least two points.
			if(param.movePath.Count <= 2)
			{
				startPos = param.movePath[0];
				endPos = param.movePath[1];
				if(ratio <= 0)
				{
					visual.setPositionDirectly(startPos);
				}
				else if(ratio >= 1)
				{
					finished = true;
					visual.setPositionDirectly(endPos);
				}
				else
				{
					visual.setPositionDirectly(Vector3.Lerp(startPos, endPos, ratio));
				}
				m_moveCacheMap[config] = moveTimeTotal;
			}
			else if(step < param.movePath.Count)
			{
				if(step < 0)
				{
					startPos = param.movePath[0];
					endPos = startPos;
				}
				else if(step >= param.movePath.Count - 1)
				{
					finished = true;
					startPos = param.movePath[param.movePath.Count - 1];
					endPos = startPos;
				}
				else
				{
					startPos = param.movePath[step];
					endPos = param.movePath[step + 1];
				}
				
				if(ratio <= 0)
				{
					visual.setPositionDirectly(startPos);
				}
				else if(ratio >= 1)
				{
					visual.setPositionDirectly(endPos);
					// After a step completes, the index moves on and the next duration comes from
					// moveTimes. If no entry exists, the previous duration stays.
					step ++;
					if(step >= 0 && step < param.moveTimes.Count)
					{
						moveTimeTotal.x = param.moveTimes[step];
						if(step  < param.movePath.Count - 1)
						{
							visual.lookAt(param.movePath[step], param.movePath[step + 1]);
						}
					}
					moveTimeTotal.z = step;
				}
				else
				{
					visual.setPositionDirectly(Vector3.Lerp(startPos, endPos, ratio));
				}
				m_moveCacheMap[config] = moveTimeTotal;
			}
			
			return finished;
		}
		
		protected override void updateKeyInner(IActivityVisualController visual, SceneMoveActionTriggerConfig config, IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
		}
		
		protected override void completeBehaviorInner(IActivityVisualController visual, SceneMoveActionTriggerConfig config)
		{
			if(m_moveCacheMap.ContainsKey(config))
			{
				m_moveCacheMap.Remove(config);
			}
		}
	}
}
