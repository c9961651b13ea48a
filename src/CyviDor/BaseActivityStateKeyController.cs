/*
 * Adds key handling to the base state controller. Key events reach the subclass hooks only when
 * the mediator already keeps this state or allows setting it now. canProcessKeyState returns true,
 * which marks this controller as one that takes key events.
 */
namespace CyviDor
{
	public class BaseActivityStateKeyController : BaseActivityStateController, IActivityKeyControlAbility
	{
		public BaseActivityStateKeyController(uint stateID)
						: base(stateID)
		{
		}
		
		// set state
		protected virtual bool canTryEnterMyState()
		{
			// Being in the state already counts as allowed; otherwise the mediator's canSetState
			// for this state ID decides.
			if (!isMyState() && !m_activityDataMediator.canSetState(getStateID()))
			{
				return false;
			}
			
			return true;
		}
		
		protected virtual void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
		}
		
		protected virtual void processKeyStateLateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager, bool hasCancelProcess)
		{
		}
		
		public virtual void onKeyStateEvent(IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
			if (!isMyState() && !canTryEnterMyState())
			{
				// 必须要进入自己的状态，才能处理按键事件
				return;
			}
			
			processKeyStateEventInner(activityKeyStateObjectManager);
		}
		
		public virtual void onKeyStateLateEvent(IActivityKeyStateObjectManager activityKeyStateObjectManager, bool hasCancelProcess)
		{
			if (!isMyState() && !canTryEnterMyState())
			{
				// 必须要进入自己的状态，才能处理按键事件
				return;
			}
			
			processKeyStateLateEventInner(activityKeyStateObjectManager, hasCancelProcess);
		}
		
		public override bool canProcessKeyState()
		{
			return true;
		}
	}
}
