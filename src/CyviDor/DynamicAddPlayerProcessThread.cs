/*
 * Queues player-add requests and sends each one's AddPlayerVO as a SCENE_ADD_PLAYER notification
 * when doProcess gets it and isRuntimeData accepts it. While a request waits in m_dataQueue, the
 * UID methods can drop it or patch its spawn position and landing data, so data that arrives later
 * still reaches the VO that will be sent. Entries are matched on roleData.uniqueID, and every
 * match is affected, not just the first.
 */
using UnityEngine;

using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// 动态新增玩家线程
	/// </summary>
	public class DynamicAddPlayerProcessThread : DynamicProcessThread<DynamicAddPlayerProcessThread.PlayerAddVO>
	{
		public DynamicAddPlayerProcessThread(float interval, int priority = 0, int abreastCount = 1) : base(interval, priority, abreastCount) {}
		
		/// <summary>
		/// 线程增加数据
		/// </summary>
		/// <param name="vo">Vo.</param>
		public void addData(AddPlayerVO vo){
			PlayerAddVO data = new PlayerAddVO(getRuntimeId());
			data.vo = vo;
			this.addData(data);
		}
		
		/// <summary>
		/// 线程删除相同UID的数据
		/// </summary>
		/// <param name="uid">UID.</param>
		public void removeDataByUID(int uid){
			// The loop runs backwards so RemoveAt does not shift entries that are still to be
			// visited. Entries with a null item, vo or roleData are skipped. Example: the queue
			// [A(uid 7), B(uid 3), C(uid 7)] with uid 7 removes C, then A, and leaves [B].
			if(m_dataQueue.Count > 0){
				int len = m_dataQueue.Count;
				for(int i=len-1; i>=0; i--){
					if(m_dataQueue[i] == null){continue;}
					if(m_dataQueue[i].vo == null){continue;}
					if(m_dataQueue[i].vo.roleData == null){continue;}
					if(m_dataQueue[i].vo.roleData.uniqueID == uid){
						m_dataQueue.RemoveAt(i);
					}
				}
			}
		}
		
		/// <summary>
		/// 根据UID更新线程最新位置(异步出生点数据)
		/// </summary>
		/// <param name="uid">UID.</param>
		/// <param name="pos">新的位置.</param>
		public void updateDataPositionByUID(int uid, Vector3 pos){
			// This uses the same backward scan and null guards as removeDataByUID. The position is
			// written into the queued VO itself, so the later SCENE_ADD_PLAYER notification
			// carries it.
			if(m_dataQueue.Count > 0){
				int len = m_dataQueue.Count;
				for(int i=len-1; i>=0; i--){
					if(m_dataQueue[i] == null){continue;}
					if(m_dataQueue[i].vo == null){continue;}
					if(m_dataQueue[i].vo.roleData == null){continue;}
					if(m_dataQueue[i].vo.roleData.uniqueID == uid){
						m_dataQueue[i].vo.position = pos;
					}
				}
			}
		}
		
		/// <summary>
		/// 根据UID更新线程最新的地标索引(异步地标数据)
		/// </summary>
		/// <param name="uid">UID.</param>
		/// <param name="landingID">地标ID.</param>
		/// <param name="landingIndex">地标索引.</param>
		public void updateDataLandingByUID(int uid, int landingID, int landingIndex){
			if(m_dataQueue.Count > 0){
				int len = m_dataQueue.Count;
				for(int i=len-1; i>=0; i--){
					if(m_dataQueue[i] == null){continue;}
					if(m_dataQueue[i].vo == null){continue;}
					if(m_dataQueue[i].vo.roleData == null){continue;}
					if(m_dataQueue[i].vo.roleData.uniqueID == uid){
						// Both landing values are set together through the queued roleData's
						// setters, for every entry with this UID.
						m_dataQueue[i].vo.roleData.setSyncLandingID(landingID);
						m_dataQueue[i].vo.roleData.setSyncLandingIndex(landingIndex);
					}
				}
			}
		}
		
		/// <summary>
		/// 线程执行
		/// </summary>
		/// <param name="data">Insert Task data.</param>
		protected override void doProcess(PlayerAddVO data){
			base.doProcess(data);
			if(isRuntimeData(data)){
				ApplicationFacade.getInstance().SendNotification("SCENE_ADD_PLAYER",data.vo);
			}
		}

		protected override bool doLockProcess(){
			return base.doLockProcess();
		}

		public override void clear(){
			base.clear();
		}
		
		public class PlayerAddVO : DynamicThreadData {
			public PlayerAddVO(int rid) : base(rid){}
			public AddPlayerVO vo;
		}
	}
}
