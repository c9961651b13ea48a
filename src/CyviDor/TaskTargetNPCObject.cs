/*
 * Openable task NPC: states 1 and 3 show its trigger areas and idle animation, while state 2 hides
 * them and blocks triggering. open turns the local player toward it, runs behavior action 3000 and
 * reports through callbackBehaviorCompleted once that action completes.
 */
using UnityEngine;

namespace CyviDor
{
	public class TaskTargetNPCObject : SceneNPCObject, IFightActionEventListener
	{
		public const int STATE_CAN_OPEN = 1;
		public const int STATE_OPENED = 2;
		public const int STATE_JUST_SHOW = 3;

		private int m_cachedPlayerDir;

		private Vector3 m_cachedPlayerRealDir;

		public UIStatic.UIDelegate<object> callbackBehaviorCompleted;

		public TaskTargetNPCObject()
			: base()
		{
			this.m_cachedPlayerRealDir = Vector3.zero;
		}

		public override void setNPCState(int state, object param)
		{
			base.setNPCState(state, param);
			if (this.m_npcState == 1 || this.m_npcState == 3)
			{
				this.showAreas();
				this.playIdle();
			}
			else if (this.m_npcState == 2)
			{
				this.hideAreas();
				this.playOpened();
			}
		}

		protected override bool canBeTriggered()
		{
			return this.m_npcState != 2;
		}

		public void open()
		{
			this.hideAreas();
			IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			if (player != null)
			{
				// The cached facing is 2 when the player faces left and 1 when it faces right.
				this.m_cachedPlayerDir = ((!player.getFighter().isFaceRight()) ? 2 : 1);
				this.m_cachedPlayerRealDir = player.getDirection();
				// This is the vector from the player to this NPC, so the player turns to face it
				// before the action.
				Vector3 startDirection = base.transform.position - player.getPosition3();
				player.tryTurnRealDirection(startDirection);
				DoBehaviorAction action = new DoBehaviorAction();
				action.behaviorId = 3000;
				// Registering this as listener routes the end of the action to onActionCompleted,
				// which raises the callback.
				action.setActionEventListener(this);
				player.getFighter().doAction(action);
			}
			else
			{
				// Without a player no action runs, so the callback fires at once.
				this.openInner();
				if (this.callbackBehaviorCompleted != null)
				{
					this.callbackBehaviorCompleted(this);
				}
			}
		}

		protected void openInner()
		{
			if (this.m_dynamicVisuals != null && this.m_dynamicVisuals.Count > 0)
			{
				Animation comp = this.m_dynamicVisuals[0].GetComponentInChildren<Animation>();
				if (null != comp)
				{
				}
			}
		}

		protected void playIdle()
		{
			if (this.m_dynamicVisuals != null && this.m_dynamicVisuals.Count > 0)
			{
				Animation comp = this.m_dynamicVisuals[0].GetComponentInChildren<Animation>();
				if (null != comp)
				{
					// Idle uses the name mapped to behavior id 1, played on the Animation under
					// the first dynamic visual; with no visuals or no Animation, nothing plays.
					comp.Play(PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(1));
				}
			}
		}

		protected void playOpened()
		{
			if (this.m_dynamicVisuals != null && this.m_dynamicVisuals.Count > 0)
			{
				Animation comp = this.m_dynamicVisuals[0].GetComponentInChildren<Animation>();
				if (null != comp)
				{
				}
			}
		}

		public void onActionCompleted(IFightPlayer player, IFightAction action = null)
		{
			this.openInner();
			if (this.callbackBehaviorCompleted != null)
			{
				this.callbackBehaviorCompleted(this);
			}
		}
	}
}
