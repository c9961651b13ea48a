/*
 * Queues NPC-add requests and forwards each one's AddNPCVO as a SCENE_ADD_NPC notification when
 * the base class passes the entry to doProcess. Each request is wrapped in an NPCAddVO stamped
 * with getRuntimeId(), and the controller builds this thread with an abreastCount of 10.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// 动态新增NPC线程
	/// </summary>
	public class DynamicAddNPCProcessThread : DynamicProcessThread<DynamicAddNPCProcessThread.NPCAddVO>
	{
		public DynamicAddNPCProcessThread(float interval, int priority = 0, int abreastCount = 1) : base(interval, priority, abreastCount) {}
		
		/// <summary>
		/// 线程增加数据
		/// </summary>
		/// <param name="vo">Vo.</param>
		public void addData(AddNPCVO vo){
			NPCAddVO data = new NPCAddVO(getRuntimeId());
			data.vo = vo;
			this.addData(data);
		}
		
		/// <summary>
		/// 线程执行
		/// </summary>
		/// <param name="data">NPC vo.</param>
		protected override void doProcess(NPCAddVO data){
			base.doProcess(data);
			// Entries that isRuntimeData rejects are consumed with no notification.
			if(isRuntimeData(data)){
				ApplicationFacade.getInstance().SendNotification("SCENE_ADD_NPC",data.vo);
			}
		}
		
		protected override bool doLockProcess(){
			return base.doLockProcess();
		}
		
		public override void clear(){
			base.clear();
		}
		
		public class NPCAddVO : DynamicThreadData {
			public NPCAddVO(int rid) : base(rid){}
			public AddNPCVO vo;
		}
	}
}
