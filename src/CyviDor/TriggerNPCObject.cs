/*
 * NPC that starts its list of scene trigger points when the player uses it. setNPCState(0) stores
 * a trigger type: with type 1 it can be used only once, while other types re-show its areas after
 * each trigger completes.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public class TriggerNPCObject : SceneNPCObject
	{
		public const int TRIGGER_STATE_READY = 0;
		
		public const int TRIGGER_STATE_COMPLETE = 1;

		public List<SceneTriggerPoint> triggers = new List<SceneTriggerPoint>();

		private int m_triggerCount;

		private int m_triggerType;

		public TriggerNPCObject()
			: base()
		{
		}

		public override void setNPCState(int state, object param)
		{
			if (state == TriggerNPCObject.TRIGGER_STATE_READY)
			{
				// param must be a boxed int here; other states are ignored, and the base is not
				// called.
				this.m_triggerType = (int)param;
			}
		}

		public void start()
		{
			this.hideAreas();
			// Counted before the triggers start, so with type 1 canBeTriggered fails from now on.
			this.m_triggerCount++;
			int total = this.triggers.Count;
			IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			for (int i = 0; i < total; i++)
			{
				// onTriggerComplete is registered for each point, so it can run once per point.
				TriggerManager.instance.startTriggerWith(6, this.triggers[i], player.getFighter(), new UIStatic.UIDelegate<SceneTriggerPoint, object>(this.onTriggerComplete), null, false, false, false);
			}
		}

		public int getCurrentCount()
		{
			return this.m_triggerCount;
		}

		protected override bool canBeTriggered()
		{
			if (this.m_triggerType == TriggerNPCObject.TRIGGER_STATE_COMPLETE)
			{
				return this.m_triggerCount <= 0;
			}
			return base.canBeTriggered();
		}

		protected void onTriggerComplete(SceneTriggerPoint point, object param)
		{
			if (this.m_triggerType != TriggerNPCObject.TRIGGER_STATE_COMPLETE)
			{
				this.showAreas();
			}
		}

		protected override bool checkNeedUpdate()
		{
			return false;
		}
	}
}
