/*
 * Runs a show script as a state machine. create builds an executor only for a
 * ShowTimeActionScript; ready sets the Ready state and run sets Ing, and the caller's update
 * drives it after an optional delay. In Ready, readyActions loop and restart from the first after
 * the last. In Ing, actions run once in order, after which the state becomes End and the next
 * update clears isRunning. A step ends only when its fight action reports completion through
 * onActionCompleted and its manualUpdate has returned true; complete is then called. setPlayer
 * must come before ready or run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class ShowTimeActionScript : ShowTimeScriptBase
	{
		public List<ShowTimeActionBase> readyActions = new List<ShowTimeActionBase>();
		public List<ShowTimeActionBase> actions = new List<ShowTimeActionBase>();

		/// <summary>
		/// Checks only the main actions, not readyActions.
		/// </summary>
		public override bool needOffTheGround()
		{
			for(int i = 0, imax = actions.Count; i < imax; ++i)
			{
				if(actions[i] is ShowTimeFallAction)
					return true;
				if(actions[i] is ShowTimeDrillOutAction)
					return true;
			}
			return base.needOffTheGround();
		}
	}

	public class ShowTimeActionScriptExecutor : ShowTimeScriptExecutor, IFightActionEventListener
	{
		/// <summary>
		/// Index into readyActions while in Ready and into actions while in Ing.
		/// </summary>
		private int		m_index			= 0;
		private ShowTimeActionBase m_curAction    = null;
		private bool	m_isPlaying		= false;
		private bool    m_actionComplete = false;
		private bool	m_manualUpdateComplete = false;
		
		public ShowTimeActionScriptExecutor(ShowTimeScriptBase script)
			: base(script)
		{
		}

		protected ShowTimeActionScript actionScript
		{
			get { return m_script as ShowTimeActionScript; }
		}

		protected override void resetOnStart()
		{
			base.resetOnStart();
			m_index = 0;
			m_curAction = null;
			m_isPlaying = false;
			m_actionComplete = false;
			m_manualUpdateComplete = false;
		}
		
		protected override void processStopAction()
		{
			base.processStopAction();
			// Calls complete on the running step so it can restore what it changed.
			if(m_isPlaying && m_curAction != null)
				m_curAction.complete(m_player);
			m_isPlaying		= false;
			// A paused main step is done again from its start at the next update.
			if(state != ShowTimeState.Ing)
				m_index			= 0;
		}
		
		protected override void processReadyState(int deltaMS)
		{
			if(m_isPlaying == false)
			{
				if(m_index < actionScript.readyActions.Count)
				{
					m_isPlaying = true;
					m_curAction = actionScript.readyActions[m_index];
					doAction(m_player, m_curAction);
				}
				else
				{
					// Restarting at the first ready action makes the list loop; an empty list just
					// idles.
					m_index = 0;
				}
			}
			else
			{
				if(updateAction(deltaMS))
				{
					// A step is counted as done on the update after both flags are set.
					++m_index;
					m_isPlaying = false;
				}
			}
		}
		
		protected override bool processIngState(int deltaMS)
		{
			if(m_isPlaying == false)
			{
				if(m_index < actionScript.actions.Count)
				{
					m_isPlaying = true;
					m_curAction = actionScript.actions[m_index];
					doAction(m_player, m_curAction);
				}
				else
				{
					// Returning true moves the state to End.
					return true;
				}
			}
			else
			{
				if(updateAction(deltaMS))
				{
					++m_index;
					m_isPlaying = false;
				}
			}
			return false;
		}
		
		protected override void processRunSkip()
		{
			base.processRunSkip();
			// Applies skip to each main action in order; ready actions are not skipped.
			for(int i = 0, imax = actionScript.actions.Count; i < imax; ++i)
			{
				actionScript.actions[i].skip(m_player);
			}
		}
		
		/// <summary>
		/// A null action or a null fight action counts as finished on the fight side at once, but
		/// manualUpdate must still return true. The executor registers itself as listener before
		/// the player runs the action, so the completion arrives through onActionCompleted.
		/// </summary>
		public void doAction(IFightPlayer player, ShowTimeActionBase action)
		{
			if(action == null)
			{
				m_actionComplete = true;
				return;
			}
			m_actionComplete = false;
			m_manualUpdateComplete = false;
			
			m_player = player;
			action.prepare(player);
			BaseFightAction fightAction = action.createAction(m_player);
			if(fightAction != null)
			{
				fightAction.setActionEventListener(this);
				m_player.doAction(fightAction);
			}
			else
			{
				m_actionComplete = true;
			}
		}
		
		public bool updateAction(int deltaMS)
		{
			if(m_actionComplete && m_manualUpdateComplete)
			{
				if(m_curAction != null)
					m_curAction.complete(m_player);
				return true;
			}
			if(m_curAction != null)
			{
				// manualUpdate is called again on every update until the fight action has also
				// finished, even after it has returned true.
				if(m_curAction.manualUpdate(m_player, deltaMS))
					m_manualUpdateComplete = true;
			}
			else
			{
				m_manualUpdateComplete = true;
			}
			return false;
		}

		protected override void onStopInner()
		{
			if(m_player != null)
				m_player.resetStates();
		}
		
		protected override void onDisposeInner()
		{
			m_index = 0;
			m_curAction = null;
			m_isPlaying		= false;
			m_actionComplete = false;
			m_manualUpdateComplete = false;
			base.onDisposeInner();
		}
		
		public void onActionCompleted(IFightPlayer player, IFightAction action = null)
		{
			m_actionComplete = true;
		}
	}

	public abstract class ShowTimeScriptBase : MonoBehaviour
	{
		public int							showTimeEffectID		= 0;

		public virtual bool needOffTheGround()
		{
			return false;
		}
	}

	public abstract class ShowTimeScriptExecutor
	{
		public enum ShowTimeState
		{
			None,
			Ready,
			Ing,
			End,
		}
		protected ShowTimeScriptBase      m_script	= null;
		protected IFightPlayer m_player 	= null;
		protected SPlayerSprite m_sprite	= null;
		private int       m_delayMS	= 0;
		private int       m_delayMSCount = 0;
		private ShowTimeState 	m_state = ShowTimeState.None;
		private bool     m_isRunning	= false;
		private object   m_param		= null;

		public ShowTimeScriptExecutor(ShowTimeScriptBase script)
		{
			m_script = script;
		}

		/// <summary>
		/// Returns null for any other script type.
		/// </summary>
		public static ShowTimeScriptExecutor		create(ShowTimeScriptBase script)
		{
			if(script is ShowTimeActionScript)
				return new ShowTimeActionScriptExecutor(script);
			return null;
		}

		public void			setScript(ShowTimeScriptBase script)
		{
			m_script = script;
		}

		public void setParam(object value)
		{
			m_param = value;
		}

		public object getParam()
		{
			return m_param;
		}

		public bool isRunning
		{
			get { return m_isRunning; }
		}
		
		protected ShowTimeState state
		{
			get { return m_state; }
		}
		
		public void			setPlayer(IFightPlayer player)
		{
			m_player = player;
		}
		
		public void			setDelay(float value)
		{
			m_delayMS = GlobalTimer.toMS(value);
		}
		
		/// <summary>
		/// With skip set, returns without changing any state.
		/// </summary>
		public void			ready(bool skip = false)
		{
			if(skip)
				return;
			m_sprite 		= m_player.getPlayerSprite() as SPlayerSprite;
			m_delayMSCount 	= 0;
			
			resetOnStart();
			m_isRunning = true;
			m_state = ShowTimeState.Ready;
		}
		
		public void			run(int effectID, bool skip = false)
		{
			// Ignored while running unless in Ready, so a show can move from Ready to Ing.
			if(m_isRunning == true && m_state != ShowTimeState.Ready)
				return;
			m_sprite		= m_player.getPlayerSprite() as SPlayerSprite;
			m_delayMSCount 	= 0;
			
			resetOnStart();
			if(skip)
			{
				// Resets and skips without touching m_isRunning or the state.
				processRunSkip();
			}
			else
			{
				m_isRunning = true;
				m_state = ShowTimeState.Ing;
				
				// An id of 0 or less falls back to the script's effect id; the cache level is Host
				// when the player is the local user.
				if(effectID <= 0)
					effectID = m_script.showTimeEffectID;
				if(effectID > 0)
					BattleEffectManger.instance.showHitEffect(effectID, m_player.getPosition(), false, (m_player.getID() == GameCommonInfo.MY_UID) ? CacheManager.CacheLevel.Host : CacheManager.CacheLevel.Player);
			}
		}
		
		public void			update(int deltaMS)
		{
			if(m_isRunning == false)
				return;
			
			// The counter is reset by ready and run. Example: a 500 ms delay with 200 ms updates
			// starts processing on the third update (600 ms), and every update after that
			// proceeds.
			if(m_delayMS > 0)
			{
				m_delayMSCount += deltaMS;
				if(m_delayMSCount < m_delayMS)
					return;
			}
			processShowTimeState(deltaMS);
		}
		
		public void			stop(bool needDispose = true)
		{
			m_isRunning	= false;
			m_state	= ShowTimeState.None;
			onStopInner();
			if(needDispose)
				dispose();
		}
		
		public void			stopAction()
		{
			if(m_isRunning == false)
				return;
			processStopAction();
		}
		
		public void			dispose()
		{
			onDisposeInner();
			m_state		= ShowTimeState.None;
			m_delayMS		= 0;
			m_delayMSCount 	= 0;
			m_isRunning		= false;
			m_script		= null;
			m_player		= null;
			m_sprite		= null;
		}
		
		protected virtual void onStopInner()
		{
		}
		
		protected virtual void onDisposeInner()
		{
		}
		
		protected void	processShowTimeState(int deltaMS)
		{
			switch(m_state)
			{
			case ShowTimeState.Ready:
				processReadyState(deltaMS);
				break;
			case ShowTimeState.Ing:
				if(processIngState(deltaMS))
					m_state = ShowTimeState.End;
				break;
			case ShowTimeState.End:
				// Running ends on the update after Ing finished.
				m_isRunning = false;
				break;
			}
		}
		
		protected virtual void resetOnStart()
		{
		}
		
		protected virtual void processReadyState(int deltaMS)
		{
		}
		
		protected virtual bool processIngState(int deltaMS)
		{
			return true;
		}
		
		protected virtual void processRunSkip()
		{
		}
		
		protected virtual void processStopAction()
		{
		}
	}
}
