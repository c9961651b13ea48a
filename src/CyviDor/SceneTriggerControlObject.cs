using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 触发器控制者
	/// </summary>
	public class SceneTriggerControlObject :
		SceneTriggerObject
	{
		// 执行中的标志
		protected bool m_isExecuting = false;
		// 接近的玩家列表
		protected List<IFightPlayer> m_closePlayers = new List<IFightPlayer>();
		// 临时移除的玩家列表(避免遍历过程中被移除导致中断)
		protected List<IFightPlayer> m_removeClosePlayers = new List<IFightPlayer>();
		
		/// <summary>
		/// 是否包含玩家
		/// </summary>
		public bool containsPlayer(int id)
		{
			// Empty list short-circuits before the loop; an id is never reported while nothing is
			// close.
			if(m_closePlayers.Count <= 0)
			{
				return false;
			}
			
			int count = m_closePlayers.Count;
			int index = 0;
			bool result = false;
			
			for(index = 0 ; index < count ; index ++)
			{
				if(m_closePlayers[index].getID() == id)
				{
					result = true;
					break;
				}
			}
			
			// A player queued for removal during execution counts as absent even though still in
			// m_closePlayers, so callers see the exit at once.
			if(m_removeClosePlayers.Count > 0)
			{
				count = m_removeClosePlayers.Count;
				
				for(index = 0 ; index < count ; index ++)
				{
					if(m_removeClosePlayers[index].getID() == id)
					{
						result = false;
						break;
					}
				}
			}
			
			return result;
		}
		
		//---------------------------------------------------------
		// 事件响应
		//---------------------------------------------------------
		/// <summary>
		/// Raises the scene trigger enter inner event.
		/// </summary>
		/// <param name="player">Player.</param>
		protected override void onSceneTriggerEnterInner (IFightPlayer player)
		{
			base.onSceneTriggerEnterInner (player);
			
			// Duplicate enter events are ignored, so onAddClosePlayer fires once per player until
			// it leaves; a player whose leave is still queued enters again.
			bool entered = m_removeClosePlayers.RemoveAll(p => p == player) > 0;
			if(!m_closePlayers.Contains(player))
			{
				m_closePlayers.Add(player);
				entered = true;
			}
			if(entered)
			{
				this.onAddClosePlayer(player);
			}
		}
		
		/// <summary>
		/// Raises the scene trigger exit inner event.
		/// </summary>
		/// <param name="player">Player.</param>
		protected override void onSceneTriggerExitInner (IFightPlayer player)
		{
			base.onSceneTriggerExitInner (player);
			
			// While executing, the exit is only queued so a loop over m_closePlayers is not
			// broken; processRemovePlayers applies it later. The callback still fires now.
			if(m_isExecuting)
			{
				m_removeClosePlayers.Add(player);
				
				this.onRemoveClosePlayer(player);
			}
			else if(m_closePlayers.Contains(player))
			{
				m_closePlayers.Remove(player);
				
				this.onRemoveClosePlayer(player);
			}
		}
		
		/// <summary>
		/// Raises the add close player event.
		/// </summary>
		/// <param name="player">Player.</param>
		protected virtual void onAddClosePlayer(IFightPlayer player)
		{
		}
		
		/// <summary>
		/// Raises the remove close player event.
		/// </summary>
		/// <param name="player">Player.</param>
		protected virtual void onRemoveClosePlayer(IFightPlayer player)
		{
		}

		
		/// <summary>
		/// 处理排除的玩家
		/// </summary>
		protected void processRemovePlayers()
		{
			// Call this after execution ends so queued exits actually leave m_closePlayers.
			if(m_removeClosePlayers.Count > 0)
			{				
				int count = m_removeClosePlayers.Count;
				
				for(int index = 0 ; index < count ; index ++)
				{
					if(m_closePlayers.Contains(m_removeClosePlayers[index]))
					{
						m_closePlayers.Remove(m_removeClosePlayers[index]);
					}
				}
				
				// Removes only the entries counted at the start.
				m_removeClosePlayers.RemoveRange(0, count);
			}
		}
	}
}
