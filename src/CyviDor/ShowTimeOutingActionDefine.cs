/*
 * Defines the steps run by ShowTimeActionScriptExecutor. The executor calls prepare and then
 * createAction, whose fight action the player runs, followed by manualUpdate on each update.
 * complete is called at the end or on stop, and skip when the show is skipped. The base does
 * nothing, creates no fight action and finishes manualUpdate at once. ShowTimeDoBehaviorAction
 * hands its trigger point to a DoBehaviorAction. ShowTimeDrillOutAction moves each player
 * vertically to this object's height over moveDuration, with gravity off and group 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class ShowTimeActionBase : MonoBehaviour
	{
		public virtual void prepare(IFightPlayer player)
		{
		}
		
		public virtual BaseFightAction createAction(IFightPlayer player)
		{
			return null;
		}
		
		public virtual bool manualUpdate(IFightPlayer player, int deltaMS)
		{
			return true;
		}
		
		public virtual void complete(IFightPlayer player)
		{
		}
		
		public virtual void skip(IFightPlayer player)
		{
		}
	}
	
	public class ShowTimeDoBehaviorAction : ShowTimeActionBase
	{
		public SceneActionTriggerPoint point = null;

		/// <summary>
		/// Edits point.config before creating the action; lockPlayerControl is cleared only for the
		/// local player.
		/// </summary>
		public override BaseFightAction createAction(IFightPlayer player)
		{
			if(point.config != null)
			{
				if(player.getID() == GameCommonInfo.MY_UID)
					point.config.lockPlayerControl = false;
				point.config.keepEndFace = true;
			}
			return new DoBehaviorAction()
			{
				point = this.point,
			};
		}
		
		/// <summary>
		/// Fires the start and end camera triggers directly and places the player at the end
		/// transform when one is set.
		/// </summary>
		public override void skip(IFightPlayer player)
		{
			base.skip(player);
			if(point.config != null)
			{
				TriggerCamera.instance.trigger(point.config.startCameraTrigger, null, true, null);
				TriggerCamera.instance.trigger(point.config.endCameraTrigger, null, true, null);
				if(point.config.endTransform != null)
					player.setPositionDirectly(point.config.endTransform.position, 0, true);
			}
		}
	}

	public class ShowTimeDrillOutAction : ShowTimeActionBase
	{
		public int drillBehavior = 0;
		public float moveDuration = 0f;

		/// <summary>
		/// State saved per player; entries are kept and reused by the next prepare.
		/// </summary>
		private Dictionary<IFightPlayer, DrillOutInfo> m_cacheMap = new Dictionary<IFightPlayer, DrillOutInfo>();
		
		public override void prepare(IFightPlayer player)
		{
			DrillOutInfo cacheInfo = null;
			if(!m_cacheMap.ContainsKey(player))
			{
				cacheInfo = new DrillOutInfo();
				m_cacheMap.Add(player, cacheInfo);
			}
			else
			{
				cacheInfo = m_cacheMap[player];
			}
			cacheInfo.originGroup = player.getPlayerData().groupID;
            cacheInfo.originIgnoreGravity = player.getPlayerDataMediator().getIgnoreGravity();
			player.getPlayerData().groupID = 0;
            player.getPlayerDataMediator().setIgnoreGravity(true);
			cacheInfo.moveMS = 0;
			cacheInfo.originPosition = player.getPosition();
			Vector3 dest = transform.position;
			GameFunction.filterPositionInSyncMode(ref dest);
			// Takes only y from this object's filtered position, so the path is straight up or
			// down.
			cacheInfo.destPosition = new Vector3(cacheInfo.originPosition.x, dest.y, cacheInfo.originPosition.z);
		}
		
		public override bool manualUpdate(IFightPlayer player, int deltaMS)
		{
			if(!m_cacheMap.ContainsKey(player))
				return true;
			DrillOutInfo cacheInfo = m_cacheMap[player];
			cacheInfo.moveMS += deltaMS;
			// Example: with GlobalTimer.toMS(moveDuration) at 500, after 250 ms the rate is 0.5
			// and the player is halfway; the rate is clamped to 0..1.
			float rate = GameFunction.roundFloat((float)cacheInfo.moveMS / (float)GlobalTimer.toMS(moveDuration));
			if(rate < 0)
				rate = 0;
			if(rate > 1)
				rate = 1;
			Vector3 pos = Vector3.Lerp(cacheInfo.originPosition, cacheInfo.destPosition, rate);
			player.setPositionDirectly(pos, 0, true);
			if(rate >= 1f)
			{
				player.getPlayerData().groupID = cacheInfo.originGroup;
                player.setPosition(pos);
                player.getPlayerDataMediator().setIgnoreGravity(cacheInfo.originIgnoreGravity);
				return true;
			}
			return false;
		}

		public override void complete(IFightPlayer player)
		{
			base.complete(player);
			DrillOutInfo cacheInfo = null;
			// Puts back what prepare changed, also for a rise cut short.
			if(m_cacheMap.TryGetValue(player, out cacheInfo))
			{
				player.getPlayerData().groupID = cacheInfo.originGroup;
				player.getPlayerDataMediator().setIgnoreGravity(cacheInfo.originIgnoreGravity);
			}
		}

		public override void skip(IFightPlayer player)
		{
			base.skip(player);
			// Sets the player's height to this object's unfiltered y, keeping x and z.
			player.setPositionDirectly(new Vector3(player.getPosition().x, transform.position.y, player.getPosition().z), 0, true);
		}
		
		public class DrillOutInfo
		{
			public int moveMS = 0;
			public bool originIgnoreGravity = false;
			public int originGroup = 0;
			public Vector3 originPosition = Vector3.zero;
			public Vector3 destPosition = Vector3.zero;
		}
	}
}
