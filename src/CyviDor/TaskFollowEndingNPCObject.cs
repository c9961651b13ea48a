/*
 * NPC bound to a task whose id is the NPC parameter. It can be triggered only while that task's
 * state is 2, and endingFollows strips the task's configured follows from the local player.
 */
namespace CyviDor
{
	public class TaskFollowEndingNPCObject : SceneNPCObject
	{
		public TaskFollowEndingNPCObject()
			: base()
		{
		}

		public override void setNPCState(int state, object param)
		{
			base.setNPCState(state, param);
		}

		public int getTaskID()
		{
			return base.getNPCParam();
		}

		protected override void onDestroyInner()
		{
			base.onDestroyInner();
		}

		protected override bool canBeTriggered()
		{
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(this.getTaskID()) == 2;
		}

		public void endingFollows(IPlayer player)
		{
			if (player == null)
			{
				return;
			}
			// Other players are ignored; only the local player's follows are removed.
			if (player.getRoleData().uniqueID != GameCommonInfo.MY_UID)
			{
				return;
			}
			TaskConfigData taskConfig = ConfigDataManagerCenter.getInstance().getData(0x35, this.getTaskID()) as TaskConfigData;
			if (taskConfig != null)
			{
				player.removeTaskFollows(taskConfig.getFollows(), true);
			}
		}

		protected override bool checkNeedUpdate()
		{
			return false;
		}
	}
}
