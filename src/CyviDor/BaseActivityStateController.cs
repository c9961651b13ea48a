/*
 * Base controller that enters and leaves one activity state through a data mediator and an
 * activity controller, with hooks for subclasses. Activation first sets the state in the
 * mediator's logic. It then runs the pre-activation hook, marks this controller active on the
 * activity controller, and runs the activation hook. A failure at any step undoes the earlier
 * steps. Deactivation cancels the mediator state, unmarks the controller, zeros velocity, and then
 * runs the deactivation hooks. updateState also notices when the mediator no longer keeps this
 * state and clears the active flag.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public class BaseActivityStateController : IActivityStateController
	{
		protected IActivityVisualController			m_activityVisualController;
		protected IActivityController				m_activityController;
		protected IActivityDataMediator				m_activityDataMediator;
		protected IFightPlayerManager				m_fightPlayerManager;
		
		protected List<int>							m_behaviors;
		
		protected uint								m_stateID;			// 状态ID
		
		/// <summary>
		/// Set from GlobalTimer.time by the base deactivation hook; an override that does not call
		/// the base leaves it unchanged.
		/// </summary>
		protected float								m_fLastEndTime;		// 该状态最后结束时间
		
		protected bool								m_bActive;			// 状态控制器是否激活
		
		public BaseActivityStateController(uint stateID)
		{
			m_stateID						= stateID;
			m_fightPlayerManager			= null;
			m_activityDataMediator			= null;
			m_activityVisualController		= null;
			m_activityController			= null;
			m_bActive						= false;
			m_behaviors						= new List<int>();
		}
		
		/// <summary>
		/// True only while the mediator reports this state ID as kept; false before any mediator is
		/// set.
		/// </summary>
		public bool	isMyState()
		{
			if (m_activityDataMediator != null)
			{
				return m_activityDataMediator.isKeepState(getStateID());
			}
			
			return false;
		}
		
		// 激活
		protected virtual bool		activeImmediatelyInner(BaseParamsObject parames)
		{
			return true;
		}
		
		// 取消激活
		protected virtual bool		deactiveImmediatelyInner(BaseParamsObject parames)
		{
			m_fLastEndTime			= GlobalTimer.time;
			
			return true;
		}
		
		/// <summary>
		/// Clears the active flag and runs the deactiveInner hook without touching the mediator;
		/// used after a successful deactivation and when the state disappeared on its own.
		/// </summary>
		protected void				deactiveState()
		{
			m_bActive				= false;
			deactiveInner();
		}
		
		protected virtual void		deactiveInner()
		{
		}
		
		protected virtual void		updateStateInner(float deltaTime)
		{			
		}
		
		// 激活预处理
		protected virtual bool preActiveImmediatelyInner(BaseParamsObject parames)
		{
			return true;
		}
		
		public void	setActivityController(IActivityController controller)
		{
			m_activityController		= controller;
		}
		
		public void setActivityVisualController(IActivityVisualController visualController)
		{
			m_activityVisualController	= visualController;
		}
		
		// IActivityStateController
		public virtual void setActivityDataMediator(IActivityDataMediator dataGetter)
		{
			m_activityDataMediator		= dataGetter;
		}
		
		public uint getStateID()
		{
			return m_stateID;
		}
		
		
		public virtual bool activeImmediately(BaseParamsObject parames = null)
		{
			// The mediator must accept the state first; on refusal nothing else is touched.
			if (!m_activityDataMediator.setStateInLogic(m_stateID))
			{
				return false;
			}
			// A failed pre-check rolls back the mediator state before anything is registered with
			// the activity controller.
			if (!preActiveImmediatelyInner(parames))
			{
				m_activityDataMediator.cancelState(m_stateID);
				return false;
			}
			
			m_activityController.markActiveStateController(this);
			
			// If the main hook fails, the registration is undone and the full deactivation path
			// runs, which also cancels the mediator state.
			if (!activeImmediatelyInner(parames))
			{
				m_activityController.markDeactiveStateController(this);
				deactiveImmediately();
				
				return false;
			}
			
			m_bActive	= true;
			
			return true;
		}
		
		public bool deactiveImmediately(BaseParamsObject parames = null)
		{
			// When the mediator refuses the cancel, the registration, velocity and active flag
			// stay as they were.
			if (!m_activityDataMediator.cancelState(m_stateID))
			{
				return false;
			}
			
			m_activityController.markDeactiveStateController(this);
			
			// reset velocity
			PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
			dataMediator.updateVelocity(this, UnityEngine.Vector3.zero, UnityEngine.Vector3.zero);
			
			m_bActive = false;
			
			// m_bActive is already false, but deactiveInner only runs when this hook returns true.
			bool ret = deactiveImmediatelyInner(parames);
			if (ret)
			{
				deactiveState();
			}
			
			return ret;
		}
		
		public void updateState(float deltaTime)
		{
			// The subclass update runs before the check below, so it still acts once on a state
			// that was just dropped.
			updateStateInner(deltaTime);
			
			if (m_bActive)
			{
				// 说明未取消成功
				if (!isMyState())
				{
					deactiveState();
				}
			}
		}
		
		public void lateUpdateState(float deltaTime)
		{
			lateUpdateStateInner(deltaTime);
		}
		
		public virtual void	lateUpdateStateInner(float deltaTime)
		{
		}
		
		public void	setFightPlayerManager(IFightPlayerManager manager)
		{
			m_fightPlayerManager = manager;
		}
		
		public List<int> getBeaBehaviors()
		{
			return m_behaviors;
		}
		
		/// <summary>
		/// Base controllers take no key input; key-driven subclasses override this.
		/// </summary>
		public virtual bool canProcessKeyState()
		{
			return false;
		}
		
		public virtual bool canProcessKeyStateLately()
		{
			return false;
		}
		
		public virtual void setKeyIndex(int value)
		{
		}
	}
}
