using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	/// <summary>
	/// Interface Name		:  TimerApplicationController
	/// Function Description:  Timer流程控制器
	/// </summary>
	public class TimerApplicationController : IApplicationController, ITimerApplicationController,
	                                         IGlobalTimerEventListener
	{
		//播放器列表
		protected List<IPlayer> m_playerList;
		//当前的时间计数
		protected float m_timeCount;
		//删除队列
		protected List<IPlayer> m_removeList;
		//当前列表是否正在执行update
		protected bool m_executing;
		//时间流逝速度
		protected float m_gameTimeScale = 1f;
		//时间流逝速度，临时速度，比如同步
		protected float m_syncTimeScale = 1f;

		public TimerApplicationController()
		{
			m_playerList = new List<IPlayer>();
		}

		#region IApplicationController Functions
		public bool doInitialize()
		{
			GlobalTimer.getInstance().addGlobalTimerEventListener(this);
			m_timeCount = 0;
			return true;
		}

		public void doResetController()
		{
			//清除所有播放器
			removeAllPlayers();
			//恢复播放速度
			m_syncTimeScale = 1;
			m_gameTimeScale = 1;
			// Writes Time.timeScale directly, so the audio pitch is not reset here.
			Time.timeScale = 1;
		}
		#endregion

		#region ITimerApplicationController Functions
		/// <summary>
		/// 添加播放器
		/// </summary>
		/// <param name="player">Player.</param>
		public void addPlayer(IPlayer player)
		{
			if (player == null)
			{
				return;
			}
			// A player queued for removal during an update is re-added by dropping it from the
			// queue, since it is still in the list.
			if (m_executing && m_removeList != null && m_removeList.Contains(player))
			{
				m_removeList.Remove(player);
			}
			else if (!m_playerList.Contains(player))
			{
				m_playerList.Add(player);
			}
		}

		/// <summary>
		/// 移除播放期
		/// </summary>
		/// <param name="player">Player.</param>
		public void removePlayer(IPlayer player)
		{
			// While players are updating, removals are deferred so the list being iterated is not
			// changed mid-loop.
			if (m_executing)
			{
				//播放器正在更新
				if (m_removeList == null)
				{
					m_removeList = new List<IPlayer>();
				}
				if (!m_removeList.Contains(player))
				{
					m_removeList.Add(player);
				}
			}
			else if (m_playerList.Contains(player))
			{
				//当前播放器正在等待更新
				m_playerList.Remove(player);
			}
		}

		/// <summary>
		/// 移除所有的播放器
		/// </summary>
		public void removeAllPlayers()
		{
			if (m_executing)
			{
				//播放器正在更新
				if (m_removeList == null)
				{
					m_removeList = new List<IPlayer>();
				}
				// Both branches append the whole current list to the end of the queue; duplicates
				// are harmless because removal skips absent players.
				if (m_removeList.Count <= 0)
				{
					m_removeList.AddRange(m_playerList);
				}
				else 
				{
					m_removeList.InsertRange(m_removeList.Count,m_playerList);
				}
					
			} 
			else
			{
				//播放器正在等待更新
				m_playerList.Clear();
			}
		}
		
		/// <summary>
		/// 全局定时器消息响应
		/// </summary>
		/// <returns><c>true</c>, if global timer event was ond, <c>false</c> otherwise.</returns>
		/// <param name="param">PARM.</param>
		public bool onGlobalTimerEvent(GlobalTimerParam param)
		{
			// Players are only updated while the IN_CITY state is set; outside town ticks are
			// ignored entirely.
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
			{
				//遍历播放器
				m_executing = true;
				// The count is captured first, so players added during this tick are not updated
				// until the next one.
				int tempPlayerNumber = m_playerList.Count;
				for(int i = 0; i < tempPlayerNumber; ++i)
				{
					if (m_playerList[i] == null)
					{
						continue;
					}
					m_playerList[i].update(param.deltaTime);
				}
				// The flag is cleared before draining the queue so removePlayer takes the
				// immediate path instead of re-queuing.
				m_executing = false;
				if (m_removeList != null && m_removeList.Count > 0)
				{
					int removeLen = m_removeList.Count;
					for (int i = 0; i < removeLen; i++)
					{
						removePlayer(m_removeList[i]);
					}
					m_removeList.Clear();
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// 设置时间流逝速度
		/// </summary>
		/// <param name="scale">Scale.</param>
		public void setTimeScale(float scale,bool adjustAudio=true)
		{
			m_gameTimeScale = scale;
			// The effective speed is the product of both scales, e.g. game 2 and sync 0.5 give 1.
			// The adjustAudio argument is forwarded to decide whether pitch follows the speed.
			updateTimeScale(m_gameTimeScale * m_syncTimeScale,adjustAudio);
		}

		/// <summary>
		/// 设置同步速度
		/// </summary>
		/// <param name="scale">Scale.</param>
		public void setSyncTimeScale(float scale, bool adjustAudio = true)
		{
			m_syncTimeScale = scale;
			updateTimeScale(m_gameTimeScale * m_syncTimeScale,adjustAudio);
		}

		/// <summary>
		/// 更新速度
		/// </summary>
		protected void updateTimeScale(float scale,bool adjustAudio =true)
		{
			// Speed is clamped to 0..100 before it reaches Time.timeScale and the audio pitch.
			if (scale < 0)
			{
				scale = 0;
			}
			else if (scale >100)
			{
				scale = 100;
			}
			Time.timeScale = scale;
			// When adjustAudio is false, pitch is reset to 1 rather than left unchanged.
			ApplicationControllerCenter.getInstance().audioApplicationController().adjustPitchScale(adjustAudio?scale:1);
		}


		/// <summary>
		/// 获取同步速度
		/// </summary>
		/// <returns>同步速度</returns>
		public float getSyncTimeScale()
		{
			return m_syncTimeScale;
		}
		#endregion
	}
}
