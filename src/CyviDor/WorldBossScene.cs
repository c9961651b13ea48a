/*
 * Scene half of the world boss copy. On init it hands itself to the mediator through
 * DO_INIT_WORLD_BOSS_COPY. It then runs the CG, skip or reset trigger that the mediator asks for
 * by progress index. When a CG or skip trigger ends, or the index has no trigger, it forwards the
 * index to the matching callback the mediator installed.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.activity;
using com.bridano.v2.copy;
using com.bridano.v2.scene;
using UnityEngine;

namespace CyviDor
{
	public class WorldBossScene : ActivityScene
	{
		public List<SceneTriggerPoint> fightCGTrigger;
		public List<SceneTriggerPoint> fightSkipTrigger;
		public SceneTriggerPoint fightResetTrigger;

        public WorldBossScene() : base()
		{
		}

		public UIStatic.UIDelegate<object> cgTriggerEndCallback;

		public UIStatic.UIDelegate<object> skipTriggerEndCallback;

		public override void onInit()
		{
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DO_INIT_WORLD_BOSS_COPY, this);
		}

		public override void onPrepared()
		{
		}

		public override void onUnInit()
		{
		}

		public void doCGTrigger(int index)
		{
			// An out-of-range index skips the trigger but still fires the end callback with the
			// index. Example: with 3 triggers, index 3 calls back immediately with 3.
			if (index < 0 || index >= fightCGTrigger.Count)
			{
				onCGTriggerEnd(null, index);
			}
			else
			{
				TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, fightCGTrigger[index], onCGTriggerEnd, index);
			}
		}

		protected void onCGTriggerEnd(SceneTriggerPoint point, object param)
		{
			if (cgTriggerEndCallback != null)
			{
				cgTriggerEndCallback(param);
			}
		}

		public void doSkipTrigger(int index)
		{
			if (index < 0 || index >= fightSkipTrigger.Count)
			{
				onSkipTriggerEnd(null, index);
			}
			else
			{
				TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, fightSkipTrigger[index], onSkipTriggerEnd, index);
			}
		}

		protected void onSkipTriggerEnd(SceneTriggerPoint point, object param)
		{
			if (skipTriggerEndCallback != null)
			{
				skipTriggerEndCallback(param);
			}
		}

		/// <summary>
		/// The reset trigger has no completion callback and is skipped when unset.
		/// </summary>
		public void doResetTrigger()
		{
			if (fightResetTrigger != null)
			{
				TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_CODE, fightResetTrigger);
			}
		}
	}
}
