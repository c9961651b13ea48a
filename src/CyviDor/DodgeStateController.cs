/*
 * State controller for a dodge. When it is not the current state, a press of the given key mask
 * activates it. Activation asks the skill attack receiver, if one is set, whether the dodge skill
 * may be released. It then plays behavior 3030 with this object as listener, records the dodge
 * skill as current, turns off gravity and sends a protection notice with time 100. When that
 * behavior finishes on the ground, the state ends at once. Otherwise protection ends early and
 * behavior 4 plays in a rising state until lateUpdateStateInner sees the ground.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 闪避 状态控制
	/// </summary>
	public class DodgeStateController : BaseDualActivityStateController, ISkillAttackEventSender, IActivityVisualControllerEventListener
	{
		private DirectionKeyStateHelper m_directionKeyStateHelper;
		private Vector3 m_vSpeed;	// 角色移动位移
		public bool m_risingState;	//起跳状态
		/// <summary>
		/// Makes SetEndWudiState act once per activation; activeImmediatelyInner clears it.
		/// </summary>
		public bool m_bEndWudiSetted;
		
		public ISkillAttackEventReceiver m_skillAttackReceiver;
		
		public DodgeStateController() : base(2147483648u)
		{
			m_behaviors.Add(3030);
			m_directionKeyStateHelper = new DirectionKeyStateHelper();
			m_vSpeed = new Vector3(2, 0, 0);
		}
		
		public void setSkillAttackEventReceiver(ISkillAttackEventReceiver receiver)
		{
			m_skillAttackReceiver = receiver;
		}
		
		protected override bool activeImmediatelyInner(BaseParamsObject parames)
		{
			PlayerDataMediator pdMediator = (PlayerDataMediator)m_activityDataMediator;
			if(m_skillAttackReceiver != null)
			{
				if(!m_skillAttackReceiver.canReleaseDodgeSkillAttack(pdMediator.getDodgeSkill()))
					return false;
			}
			
			// Both flags reset so a new dodge can end protection again and does not start in the
			// rising state.
			m_bEndWudiSetted = false;
			m_risingState = false;
			m_activityVisualController.doBehavior(3030, this, false, 1);
			pdMediator.setCurrentSkillInfoID(pdMediator.getDodgeSkill());
			pdMediator.setIgnoreGravity(true);
			
			RoleProtectedVo vo = new RoleProtectedVo();
			vo.state = RoleConfigData.ProtecType.ProtecType_Dogde;
			vo.time = 100f;
			vo.roleid = pdMediator.GetCharID();
			ApplicationFacade.instance.SendNotification("PLAYER_PROTECTED_TYPE", vo);
			
			return true;
		}
		
		public override bool canProcessKeyState()
		{
			return true;
		}
		
		/// <summary>
		/// Leaving the state restores gravity and sends the shorter protection notice, unless
		/// onBehaviorFinished already did so for this activation.
		/// </summary>
		protected override void deactiveInner()
		{
			this.SetEndWudiState();
		}
		
		public void onBehaviorFinished(int behaviorName, IActivityVisualController visual)
		{
			if(behaviorName == 3030)
			{
				PlayerDataMediator playerData = (PlayerDataMediator)m_activityDataMediator;
				
				if(m_activityVisualController.isGrounded())
				{
					// Finishing on the ground ends the dodge without entering the rising state.
					deactiveImmediately(null);
					return;
				}
				
			    this.SetEndWudiState();//提前结束无敌
				m_risingState = true;
				m_activityVisualController.doBehavior(4, null, false, 1);
			}
		}
		
		/// <summary>
		/// With keyboard input, the direction helper reads the key manager; otherwise it uses the
		/// joystick path.
		/// </summary>
		protected virtual void processKeyStateInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
			if(GameCommonInfo.bCanUseKeyboard)
			{
				m_directionKeyStateHelper.processKeyStateEvent(activityKeyStateObjectManager);
			}
			else
			{
				m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();
			}
		}
		
		protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
			this.processKeyStateInner(activityKeyStateObjectManager);
			
			// The activation key is checked only when dodge is not current, so holding it does not
			// restart a running dodge.
			if(!isMyState())
			{
				if(activityKeyStateObjectManager.isKeyPressed(536870912))
				{
					this.activeImmediately(null);
				}
			}
		}
		
		public override void lateUpdateStateInner(float deltaTime)
		{
			if(this.isMyState() && m_risingState && this.m_activityVisualController.isGrounded())
			{//起跳中触地
				m_risingState = false;
				this.deactiveImmediately(null);
			}
		}
		
		/// <summary>
		/// 结束无敌
		/// </summary>
		protected void SetEndWudiState()
		{
			// Repeat calls in one activation do nothing, so a deactivation after
			// onBehaviorFinished sends no second notice.
			if(m_bEndWudiSetted)
				return;
			
			m_bEndWudiSetted = true;
			PlayerDataMediator pdMediator = (PlayerDataMediator)m_activityDataMediator;
			pdMediator.setIgnoreGravity(false);
			RoleProtectedVo vo = new RoleProtectedVo();
			vo.state = RoleConfigData.ProtecType.ProtecType_Dogde;
			vo.time = 1.5f;
			vo.roleid = pdMediator.GetCharID();
			ApplicationFacade.instance.SendNotification("PLAYER_PROTECTED_TYPE", vo);
		}
		
	}
}
