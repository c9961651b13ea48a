/*
 * Drives a player character through scripted behaviors in two modes, chosen by whether the loaded
 * DoBehaviorParams has a point. Without a point, activeImmediatelyInner fills m_behaviorIds and
 * m_behaviorTimes, and lateUpdateStateInner counts down each entry's time and steps through the
 * list, looping or deactivating at the end. With a point, the params run a staged state machine:
 * start transit, start, doing, end and finish, or a cancel branch. That machine is advanced each
 * frame by updateStateInner through processBehaviorState, by key input through
 * processKeyStateEventInner, and by onBehaviorFinished callbacks from the visual controller. An
 * appended trigger fetched from the data mediator takes over frame updates and key handling until
 * it finishes, while m_currentCacheList queues params awaiting a callback and m_timeUpdateList
 * counts down play-once animations and raises onBehaviorFinished itself when their time runs out.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using UnityEngine;
	using global::UIStatic;

	/// <summary>
	/// The controller registers itself as the listener on behaviors it plays with listen set, so
	/// the visual controller calls onBehaviorFinished back on this instance.
	/// </summary>
	public class DoBehaviorStateController : BaseDualActivityStateController,
		IActivityVisualControllerEventListener
	{
		/// <summary>
		/// Whether the point-less list restarts from its first entry after the last one instead of
		/// deactivating; it is copied from the params at activation.
		/// </summary>
		private bool m_behaviorLoop;
		/// <summary>
		/// Behavior id of the list entry now playing; lateUpdateStateInner replays it when its
		/// animation stops before its time is up.
		/// </summary>
		private int m_currentBehaviorId;
		/// <summary>
		/// Seconds left for the current list entry; lateUpdateStateInner counts it down and moves
		/// to the next entry once it reaches zero or below.
		/// </summary>
		private float m_currentBehaviorTime;
		/// <summary>
		/// Position in m_behaviorIds and m_behaviorTimes; it is briefly -1 while doCurrentBehavior
		/// wraps a looping list.
		/// </summary>
		private int m_currentBehaviorIndex;
		/// <summary>
		/// Single instance created in the constructor and reloaded on each activation; every
		/// main-trigger step reads it, and no code here sets it to null.
		/// </summary>
		private DoBehaviorParams m_doBehaviorParams;
		/// <summary>
		/// Secondary trigger taken from the data mediator while the main one runs; while set, it
		/// receives the frame updates and key events instead of the main params, and it is cleared
		/// when it reaches Finish.
		/// </summary>
		private DoBehaviorParams m_appendParam;
		/// <summary>
		/// FIFO of params that played a listened behavior and are waiting for onBehaviorFinished;
		/// each callback consumes the oldest entry.
		/// </summary>
		private List<DoBehaviorParams> m_currentCacheList;
		/// <summary>
		/// Params whose listened behavior plays once (loop 1); processBehaviorState ticks their
		/// animation time and calls onBehaviorFinished when that time runs out.
		/// </summary>
		private List<DoBehaviorParams> m_timeUpdateList;
		/// <summary>
		/// Reused snapshot of m_timeUpdateList, so the timer loop can iterate while
		/// onBehaviorFinished removes or adds entries in the live list.
		/// </summary>
		private List<DoBehaviorParams> m_timeUpdateListCopy;
		/// <summary>
		/// Per trigger type helpers for movement-specific update, key and completion logic; trigger
		/// types without an entry skip those calls.
		/// </summary>
		private Dictionary<SceneConfigEnums.ActionTriggerType, IDoBehaviorHelper> m_doBehavorHelpers;
		/// <summary>
		/// Ids and durations for the point-less mode, kept index-aligned; a duration of zero or
		/// less means the animation's own length is used.
		/// </summary>
		private List<int> m_behaviorIds = new List<int>();
		private List<float> m_behaviorTimes = new List<float>();

		public DoBehaviorStateController()
			: base(0x04000000)
		{
			// 注册各种处理类。
			this.m_doBehavorHelpers = new Dictionary<SceneConfigEnums.ActionTriggerType, IDoBehaviorHelper>();
			// Only Jump, Climb, Fall and Move get a helper, and this private dictionary is filled
			// only here.
			this.m_doBehavorHelpers.Add(SceneConfigEnums.ActionTriggerType.Jump, new DoJumpBehaviorHelper());
			this.m_doBehavorHelpers.Add(SceneConfigEnums.ActionTriggerType.Climb, new DoClimbBehaviorHelper());
			this.m_doBehavorHelpers.Add(SceneConfigEnums.ActionTriggerType.Fall, new DoFallBehaviorHelper());
			this.m_doBehavorHelpers.Add(SceneConfigEnums.ActionTriggerType.Move, new DoMoveBehaviorHelper());

			this.m_doBehaviorParams = new DoBehaviorParams();

			this.m_currentCacheList = new List<DoBehaviorParams>();
			this.m_timeUpdateList = new List<DoBehaviorParams>();
			this.m_timeUpdateListCopy = new List<DoBehaviorParams>();
		}

		/// <summary>
		/// Reports the loaded params to m_paramControlListener; both callers in this class invoke
		/// it right after deactiveImmediately(null).
		/// </summary>
		protected virtual void notifyControlListener()
		{
			if (this.m_paramControlListener != null && this.m_doBehaviorParams != null)
			{
				this.m_paramControlListener.onPlayerParamsControlCompleted(this.m_doBehaviorParams);
			}
		}

		protected override bool activeImmediatelyInner( BaseParamsObject parames )
		{
			// Tests the held instance, not the argument; the constructor always sets the field, so
			// this is true for every activation.
			if ( this.m_doBehaviorParams is DoBehaviorParams ) {
				{
					// Claims the activity controller and zeroes skill movement speed before any
					// params are read.
					this.m_activityController.markActiveStateController(this);
					((PlayerDataMediator)this.m_activityDataMediator).setSkillMoveSpeed(UnityEngine.Vector3.zero,false);
				}
				// Precondition: the argument must be a DoBehaviorParams, because this direct cast
				// throws InvalidCastException otherwise.
				var _params = (DoBehaviorParams)parames;
				// Loads the argument into the held instance; all later steps, including
				// deactivation, read m_doBehaviorParams rather than the argument.
				this.m_doBehaviorParams.assign( _params );

				// No trigger point means list mode; the index is reset to 0 so playback begins at
				// the first entry.
				if ( this.m_doBehaviorParams.point == null ) {
					{
						this.m_behaviorIds.Clear();
						this.m_behaviorTimes.Clear();
						this.m_currentBehaviorIndex = 0;
					}
					// A non-empty behaviorIds list takes precedence over the single behaviorId.
					// doCurrentBehavior reads both lists at the same index, so behaviorTimes must
					// hold at least as many entries as behaviorIds.
					if ( this.m_doBehaviorParams.behaviorIds != null && this.m_doBehaviorParams.behaviorIds.Count > 0 ) {
						{
							this.m_behaviorIds.AddRange( this.m_doBehaviorParams.behaviorIds );
							this.m_behaviorTimes.AddRange( this.m_doBehaviorParams.behaviorTimes );
						}
					}
					else if ( this.m_doBehaviorParams.behaviorId > 0 ) {
						{
							// The single id is used only when it is positive; zero or a negative
							// value leaves the lists empty, and activation fails below.
							this.m_behaviorIds.Add( this.m_doBehaviorParams.behaviorId );
							this.m_behaviorTimes.Add( this.m_doBehaviorParams.behaviorTime );
						}
					}

					// Empty lists fall through to the failure return at the end of the method.
					if ( this.m_behaviorIds.Count > 0 ) {
						{
							this.m_behaviorLoop = this.m_doBehaviorParams.loop;
							// Plays entry 0 at once; the countdown for it then runs in
							// lateUpdateStateInner.
							this.doCurrentBehavior();
							return true;
						}
					}
				}
				else {
					// With a positive startDelay the trigger still reports success, but its setup
					// waits until updateStateInner has counted the delay down.
					if ( this.m_doBehaviorParams.startDelay <= 0f ) {
						{
							this.processActiveImmediatelyInner();
						}
					}

					return true;
				}
			}

			// Reached only in list mode with nothing to play; used is cleared so the params can be
			// loaded again.
			this.m_doBehaviorParams.used = false;
			return false;
		}

		/// <summary>
		/// Sets up the main trigger once its start delay is over: shows the visual, applies the
		/// configured gravity and control locks, registers the params as the doing trigger, then
		/// enters the start stage. It is called either from activation when there is no delay or
		/// from updateStateInner when the delay runs out.
		/// </summary>
		protected void processActiveImmediatelyInner()
		{
			if ( this.m_doBehaviorParams.point != null ) {
				{
					this.m_activityVisualController.showVisual();
					this.setIgnoreGravity( this.m_doBehaviorParams.config.ignoreGravity,
						this.m_doBehaviorParams.config.ignoreGravity );
					this.setLockPlayerControl( this.m_doBehaviorParams, this.m_doBehaviorParams.config.lockPlayerControl,
						this.m_doBehaviorParams.config.lockPlayerControl );
					// The second argument is true when the config does not accept appended
					// triggers.
					this.m_activityDataMediator.setDoingTrigger( this.m_doBehaviorParams,
						!this.m_doBehaviorParams.config.acceptAppend );
					this.processEnterStartState( this.m_doBehaviorParams );
				}
			}
		}

		/// <summary>
		/// Undoes activation according to the mode. The trigger branch also empties the callback
		/// queue and both timer lists and drops any appended trigger, so the next activation starts
		/// with no leftover entries.
		/// </summary>
		protected override bool deactiveImmediatelyInner( BaseParamsObject parames )
		{
			if ( this.m_doBehaviorParams.point == null )	// 系统功能
			{
				{
					this.m_behaviorIds.Clear();
					this.m_behaviorTimes.Clear();
					this.m_currentBehaviorId = 0;
					this.m_currentBehaviorTime = 0f;
					this.m_currentBehaviorIndex = 0;
				}
			}
			else {
				{
					// Restores what activation applied: the skill id goes back to -1, and gravity
					// and control are released only if the config had set them.
					this.setSkillIndex( this.m_doBehaviorParams, SceneConfigEnums.TriggerSkillType.None, -1, true );
					this.setIgnoreGravity( this.m_doBehaviorParams.config.ignoreGravity, false );
					this.setLockPlayerControl( this.m_doBehaviorParams, this.m_doBehaviorParams.config.lockPlayerControl,
						false );
					this.m_activityDataMediator.setDoingTrigger(null,false);
					this.m_doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.None );
					((PlayerDataMediator)this.m_activityDataMediator).removeUsingTrigger( this.m_doBehaviorParams.id );
					this.m_doBehaviorParams.resetAnimationTime();
					this.m_currentCacheList.Clear();
					this.m_timeUpdateList.Clear();
					this.m_timeUpdateListCopy.Clear();
					this.m_appendParam = null;
				}
			}

			((PlayerDataMediator)this.m_activityDataMediator).setKeepInSky( false );
			((PlayerDataMediator)this.m_activityDataMediator).setFlying( false );
			// Both modes end by clearing keep-in-sky and flying on the mediator and marking the
			// params unused before the base deactivation runs.
			this.m_doBehaviorParams.used = false;
			return base.deactiveImmediatelyInner( parames );
		}

		protected override void processKeyStateEventInner( IActivityKeyStateObjectManager activityKeyStateObjectManager
			)
		{
			// While an appended trigger is active, key input goes only to it, and the main trigger
			// sees no keys until the appended one finishes.
			if ( this.isMyState() ) {
				{
					if ( this.m_appendParam != null ) {
						{
							this.processDoingState( this.m_appendParam, activityKeyStateObjectManager );
						}
					}
					else {
						{
							this.processDoingState( this.m_doBehaviorParams, activityKeyStateObjectManager );
						}
					}
				}
			}
		}

		protected override void updateStateInner( float deltaTime )
		{
			if ( this.isMyState() ) {
				{
					// Start delay countdown. For example, startDelay 0.3 with 0.2 s frames gives
					// 0.1 and then -0.1, and setup runs on that second frame.
					if ( this.m_doBehaviorParams.startDelay > 0f ) {
						{
							this.m_doBehaviorParams.startDelay -= deltaTime;
							if ( this.m_doBehaviorParams.startDelay <= 0f ) {
								{
									this.processActiveImmediatelyInner();
								}
							}
						}
					}
					else {
						// processAppendTrigger runs first and returns true while an appended
						// trigger exists, so the main state machine does not advance during that
						// time. Nothing here runs in list mode, where point is null.
						if ( this.m_doBehaviorParams.point != null && this.processAppendTrigger( deltaTime ) == false )
						{
							// 处理行为逻辑模块
							this.processBehaviorState( this.m_doBehaviorParams, deltaTime );

							// 触发器的子状态机已完成，通知控制器自身可以结束。
							if ( this.m_doBehaviorParams.getState() == DoBehaviorParams.DoBehaviorState.Finish ) {
								{
									// Once Finish is reached, endDelay counts down one frame at a
									// time before the controller deactivates and reports
									// completion.
									if ( this.m_doBehaviorParams.endDelay > 0f ) {
										{
											this.m_doBehaviorParams.endDelay -= deltaTime;
										}
									}
									else {
										{
											this.deactiveImmediately(null);
											this.notifyControlListener();
										}
									}
								}
							}
						}
					}
				}
			}
		}

		public override void lateUpdateStateInner( float deltaTime )
		{
			// List-mode timing runs here, after the base late update, rather than in
			// updateStateInner.
			base.lateUpdateStateInner( deltaTime );
			if ( this.isMyState() ) {
				if ( this.m_doBehaviorParams.point == null ) {
					{
						this.m_currentBehaviorTime -= deltaTime;
						// Time used up: move to the next entry, which may wrap a looping list or
						// deactivate.
						if ( this.m_currentBehaviorTime <= 0f ) {
							{
								this.doNextBehavior();
							}
						}
						else {
							// Time is left but the animation has stopped, so the same id is
							// restarted until the time runs out.
							if ( this.m_activityVisualController.isAnimationPlaying( this.m_currentBehaviorId ) ==
							     false ) {
								{
									this.doBehavior( this.m_currentBehaviorId, true );
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Asks the helper registered for the trigger type whether the doing stage is complete;
		/// returns false when no helper is registered.
		/// </summary>
		protected bool updateByParams( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			IDoBehaviorHelper _helper = null;
			if (this.m_doBehavorHelpers.TryGetValue(doBehaviorParams.config.triggerType, out _helper) && _helper != null)
			{
				return _helper.updateParams(this.m_activityVisualController, doBehaviorParams, deltaTime);
            }
			return false;
		}

		protected bool processAppendTrigger( float deltaTime )
		{
			// Polls the data mediator for a new appended trigger only when none is active. If the
			// new one has completeMainBehavior, the main trigger is finished on the spot without
			// snapping to its end position; it then waits in Finish and deactivates after the
			// appended trigger clears. Returns true while an appended trigger is being processed.
			if ( this.m_appendParam == null ) {
				{
					this.m_appendParam = this.m_activityDataMediator.getTriggerExecuteParams();
					if ( this.m_appendParam != null ) {
						{
							// 完结状态倒播
							if ( this.m_appendParam.config.completeMainBehavior ) {
								{
									// Stops processFinishState from snapping the main trigger to
									// its end point.
									this.m_doBehaviorParams.locateEndPosition = false;
									this.processFinishState( this.m_doBehaviorParams );
								}
							}
							this.processEnterStartState( this.m_appendParam );
						}
					}
				}
			}

			if ( this.m_appendParam != null ) {
				{
					// When the appended trigger reaches Finish, processFinishState or
					// processCancelEndState clears m_appendParam, and the next call polls the
					// mediator again.
					this.processBehaviorState( this.m_appendParam, deltaTime );
					return true;
				}
			}

			return false;
		}

		protected void processDoingState( DoBehaviorParams doBehaviorParams, IActivityKeyStateObjectManager
			activityKeyStateObjectManager )
		{
			// Keys are handled only in the Ing stage. Cancel takes priority over ending, and the
			// helper's key update runs only when no cancel fires and the end condition is not a
			// key condition.
			if ( doBehaviorParams.getState() != DoBehaviorParams.DoBehaviorState.Ing ) {
				return;
			}

			if ( this.checkCancelCondition( doBehaviorParams, activityKeyStateObjectManager ) ) {
				{
					this.processEnterCancelState( doBehaviorParams );
				}
			}
			else if ( doBehaviorParams.config.triggerEndCond == SceneConfigEnums.TriggerEndCondition.KeyPressed ) {
				{
					// KeyPressed ends the stage when endKey is pressed; the KeyReleased branch
					// below ends it on release.
					if ( activityKeyStateObjectManager.isKeyPressed( doBehaviorParams.config.endKey, true ) ) {
						{
							this.processEnterEndState( doBehaviorParams );
						}
					}
				}
			}
			else if ( doBehaviorParams.config.triggerEndCond == SceneConfigEnums.TriggerEndCondition.KeyReleased ) {
				{
					if ( activityKeyStateObjectManager.isKeyReleased( doBehaviorParams.config.endKey, true ) ) {
						{
							this.processEnterEndState( doBehaviorParams );
						}
					}
				}
			}
			else if (this.m_doBehavorHelpers.ContainsKey(doBehaviorParams.config.triggerType))
			{
				var _helper = this.m_doBehavorHelpers[doBehaviorParams.config.triggerType];
				if (_helper != null)
				{
					_helper.updateKey(this.m_activityVisualController, doBehaviorParams, activityKeyStateObjectManager);
				}
            }
		}

		protected void processEnterStartState( DoBehaviorParams doBehaviorParams, bool forced = false )
		{	
			// Remembers the current behavior and facing for a later restore and resets transit
			// timing. It then either walks the character to startPosition (StartTransit) or goes
			// straight to StartReady. A transit happens only when locateStartPosition is false,
			// startTransit is enabled and the character is more than 0.1 units from startPosition.
			doBehaviorParams.originBehavior = this.m_activityVisualController.getCurrentBehavior();
			doBehaviorParams.setTransitTime( 0f );
			doBehaviorParams.setTransitDuration( 0f );
			this.setIgnoreGravity( doBehaviorParams.config.ignoreGravity, doBehaviorParams.config.ignoreGravity );
			this.setLockPlayerControl( doBehaviorParams, doBehaviorParams.config.lockPlayerControl,
				doBehaviorParams.config.lockPlayerControl );
			this.recordPlayerFace( doBehaviorParams );

			// 先检测是否需要过渡过去。
			if ( doBehaviorParams.locateStartPosition == false && doBehaviorParams.config.startTransit != false ) {
				Vector3 _currentPosition = this.m_activityVisualController.getPosition();
				if ( Vector3.Distance( _currentPosition, doBehaviorParams.startPosition ) > 0.1f ) {
					{
						float _duration = doBehaviorParams.config.startTransitDurationMax;
						// A maximum of zero or less falls back to a 2 second transit.
						if ( _duration <= 0f ) {
							{
								_duration = 2f;
							}
						}

						if ( doBehaviorParams.config.startTransitAutoLookAt != false ) {
							{
								// The target is startPosition reflected through the current
								// position: current (0,0,0) and start (3,0,0) give (-3,0,0).
								this.m_activityVisualController.lookAt( _currentPosition - ( doBehaviorParams.startPosition
									- _currentPosition ), _currentPosition, true );
							}
						}

						if ( doBehaviorParams.point.collider != null ) {
							{
								// _su is the diagonal length of the point's collider bounds. When
								// the horizontal (XZ) distance is shorter, the duration shrinks in
								// proportion: a diagonal of 4, a distance of 1 and a maximum of 2
								// give 0.5 s. A start point straight above or below gives distance
								// 0 and duration 0.
								float _su = Vector3.Distance( doBehaviorParams.point.collider.bounds.max,
									doBehaviorParams.point.collider.bounds.min );
								float _realDistance = Vector2.Distance( new Vector2(_currentPosition.x, _currentPosition.z),
									new Vector2(doBehaviorParams.startPosition.x, doBehaviorParams.startPosition.z) );
								if ( _realDistance < _su ) {
									{
										_duration = ( _realDistance / _su ) * _duration;
									}
								}
							}
						}

						doBehaviorParams.setTransitDuration( _duration );
						// The transit animation is played unlistened, so neither a callback nor
						// the timer tracks it; id 2 is used when no transit behavior is
						// configured.
						if ( doBehaviorParams.config.startTransitBehavior > 0 ) {
							{
								this.doBehavior( doBehaviorParams, doBehaviorParams.config.startTransitBehavior, false,
									false, 0, false, false );
							}
						}
						else {
							{
								this.doBehavior( doBehaviorParams, 2, false, false, 0, false, false );
							}
						}

						// processStartTransitState interpolates from this recorded position.
						doBehaviorParams.setStartRolePosition( _currentPosition );
						doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.StartTransit );
					}
				}
				else {
					{
						// The character is already close enough, so StartReady handles any
						// placement through locateStartPosition.
						doBehaviorParams.setStartRolePosition( doBehaviorParams.startPosition );
						doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.StartReady );
					}
				}
			}
			else {
				{
					doBehaviorParams.setStartRolePosition( doBehaviorParams.startPosition );
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.StartReady );
				}
			}
		}

		protected void processEnterIngState( DoBehaviorParams doBehaviorParams, bool forced = false )
		{
			// The enter helpers for Ing, End and Cancel share one rule. A positive pause time
			// first parks the params in the matching Pause state, and the pause handler calls back
			// with forced true to reach the Ready state. forced true skips the pause.
			if ( forced == false && doBehaviorParams.doingPauseTime > 0f ) {
				{
					doBehaviorParams.setPauseTime( doBehaviorParams.doingPauseTime );
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.IngPause );
				}
			}
			else {
				{
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.IngReady );
				}
			}
		}

		protected void processEnterEndState( DoBehaviorParams doBehaviorParams, bool forced = false )
		{
			// Same pause rule as processEnterIngState, using endPauseTime.
			if ( forced == false && doBehaviorParams.endPauseTime > 0f ) {
				{
					doBehaviorParams.setPauseTime( doBehaviorParams.endPauseTime );
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.EndPause );
				}
			}
			else {
				{
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.EndReady );
				}
			}
		}

		protected void processEnterCancelState( DoBehaviorParams doBehaviorParams, bool forced = false )
		{
			// Same pause rule, using cancelPauseTime.
			if ( forced == false && doBehaviorParams.cancelPauseTime > 0f ) {
				{
					doBehaviorParams.setPauseTime( doBehaviorParams.cancelPauseTime );
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.CancelPause );
				}
			}
			else {
				{
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.CancelReady );
				}
			}
		}

		protected void processBehaviorState( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			// Runs one frame of the stage handler for the params' state; None and Finish have no
			// case and do nothing here. The timer pass after the switch then ticks every params in
			// m_timeUpdateList, not only the one passed in.
			switch (doBehaviorParams.getState() )
			{

				// 进入前，需要先触发过渡的状态机
				case DoBehaviorParams.DoBehaviorState.StartTransit:
				{
					this.processStartTransitState( doBehaviorParams, deltaTime );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.StartReady:
				{
					this.processStartReadyState( doBehaviorParams );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.Start:
				{
					this.processStartState( doBehaviorParams );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.IngPause:
				{
					this.processIngPauseState( doBehaviorParams, deltaTime );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.IngReady:
				{
					this.processIngReadyState( doBehaviorParams );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.Ing:
				{
					this.processIngState( doBehaviorParams, deltaTime );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.EndPause:
				{
					this.processEndPauseState( doBehaviorParams, deltaTime );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.EndReady:
				{
					this.processEndReadyState( doBehaviorParams );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.End:
				{
					this.processEndState( doBehaviorParams );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.FinishReady:
				{
					this.processFinishState( doBehaviorParams );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.CancelPause:
				{
					this.processCancelPauseState( doBehaviorParams, deltaTime );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.CancelReady:
				{
					this.processCancelReadyState( doBehaviorParams );
					break;
				}

				case DoBehaviorParams.DoBehaviorState.Cancel:
				{
					this.processCancelState( doBehaviorParams );
					break;
				}
				
				case DoBehaviorParams.DoBehaviorState.CancelEnd:
				{
					this.processCancelEndState( doBehaviorParams );
					break;
				}

			}
			
			// Takes the snapshot first, because onBehaviorFinished removes the timed-out entry
			// from m_timeUpdateList and may add new entries while the loop runs. The copy only
			// grows; slots past _count keep old references but are never read.
			if (this.m_timeUpdateList.Count > 0) {
				{
					int _count = this.m_timeUpdateList.Count;
					for (int i = 0; i < _count; i++)
					{
						if (i >= this.m_timeUpdateListCopy.Count)
						{
							this.m_timeUpdateListCopy.Add(this.m_timeUpdateList[i]);
						}
						else
						{
							this.m_timeUpdateListCopy[i] = this.m_timeUpdateList[i];
						}
					}
					
					int animID = -1;
					for (int i = 0; i < _count; i++)
					{
						if (i >= this.m_timeUpdateListCopy.Count)
						{
							continue;
						}
			            // An entry whose animation time has run out is reset and reported through
			            // onBehaviorFinished with its animation id, just as a visual controller
			            // callback would be.
			            if (this.m_timeUpdateListCopy[i].updateAnimationTime(deltaTime))
			            {
			                animID = this.m_timeUpdateListCopy[i].getAnimationId();
			                this.m_timeUpdateListCopy[i].resetAnimationTime();
			                this.onBehaviorFinished(animID, this.m_activityVisualController);
			            }
					}
				}
			}
		}

		protected void removeTimeUpdateParams(DoBehaviorParams pm)
        {
			// Removes the first matching entry only; params that are not in the list are ignored.
			int index = this.m_timeUpdateList.IndexOf(pm);
			if (index != -1)
			{
				this.m_timeUpdateList.RemoveAt(index);
			}
        }

		protected void processStartTransitState( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			// Moves the character linearly from the recorded position to startPosition over the
			// transit duration. Example: a duration of 0.5 with 0.1 s frames gives 20%, 40% and so
			// on, and the fifth frame snaps to the target. A zero duration with positive frame
			// time gives an infinite percent and snaps on the first frame.
			float _duration = doBehaviorParams.getTransitDuration();
			float _transitTime = doBehaviorParams.getTransitTime();
			_transitTime += deltaTime;
			doBehaviorParams.setTransitTime( _transitTime );
			float _percent = _transitTime / _duration;
			if ( _percent <= 0f ) {
				this.m_activityVisualController.setPositionDirectly( doBehaviorParams.getStartRolePosition() );
			}
			else if ( _percent >= 1f ) {
				this.m_activityVisualController.setPositionDirectly( doBehaviorParams.startPosition );
				// Without startChangeRoleFace, facing returns to the one recorded in
				// processEnterStartState.
				if ( doBehaviorParams.config.startChangeRoleFace == false ) {
					{
						this.turnPlayerBack( doBehaviorParams );
					}
				}

				doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.StartReady );
			}
			else {
				Vector3 _from = doBehaviorParams.getStartRolePosition();
				Vector3 _to = doBehaviorParams.startPosition;
				Vector3 _position = Vector3.Lerp( _from, _to, _percent );
				this.m_activityVisualController.setPositionDirectly( _position );
			}
		}

		protected void processStartReadyState( DoBehaviorParams doBehaviorParams )
		{
			// Enters Start with an optional snap to startPosition, facing, camera, skill id and
			// auto triggers, then plays the start animation listened and once, so
			// onBehaviorFinished or the timer moves the stage on. The state is set to Start before
			// playing so that the callback finds it.
			this.locatePosition( doBehaviorParams, doBehaviorParams.startPosition, doBehaviorParams.locateStartPosition,
				false );
			this.turnPlayerTo( doBehaviorParams.startChangeFace, doBehaviorParams.startFace );
			doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.Start );
			// 设置开始时，相机触发器。
			this.triggerCamera( doBehaviorParams.config.startCameraTrigger );
			this.setSkillIndex( doBehaviorParams, doBehaviorParams.startSkillType, doBehaviorParams.startSkillIndex,
				false );
			// 激活自动触发器器
			this.activeAutoTriggers( doBehaviorParams.triggerSrc, doBehaviorParams.config.startAutoTriggerList );
			// With no start behavior (id 0 or less) the stage goes straight to the doing stage.
			if (this.doBehavior( doBehaviorParams, doBehaviorParams.startBehavior,true, true,1,false,doBehaviorParams.reverseStartBehavior ) == false) {
				{
					this.processEnterIngState( doBehaviorParams, false );
				}
			}
		}

		protected void processStartState( DoBehaviorParams doBehaviorParams )
		{
			// While the start animation plays, places the character along the start curves from
			// startPosition to startMovePosition, using the animation's progress.
			if ( doBehaviorParams.startMove ) {
				float _currentPercent = this.m_activityVisualController.getAnimationProgress();
				Vector3 _position = this.calMovePosition( doBehaviorParams.startPosition,
					doBehaviorParams.startMovePosition, doBehaviorParams.startMoveHorizonCurve,
					doBehaviorParams.startMoveVerticalCurve, _currentPercent );
				this.locatePosition( doBehaviorParams, _position, true, false );
			}
		}

		protected void processIngPauseState( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			float _pauseTime = doBehaviorParams.getPauseTime();
			_pauseTime -= deltaTime;
			doBehaviorParams.setPauseTime( _pauseTime );
			// When the pause reaches zero or below, the Ing entry runs again with forced true.
			if ( _pauseTime <= 0f ) {
				{
					this.processEnterIngState( doBehaviorParams, true );
				}
			}
		}

		protected void processIngReadyState( DoBehaviorParams doBehaviorParams )
		{
			this.setSkillIndex( doBehaviorParams, SceneConfigEnums.TriggerSkillType.None, -1, true );
			doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.Ing );
			this.turnPlayerTo( doBehaviorParams.config.doingChangeRoleFace, doBehaviorParams.config.doingRoleFace );
			this.setSkillIndex( doBehaviorParams, doBehaviorParams.config.doingSkillType,
				doBehaviorParams.config.doingSkillIndex, false );
			// The default doing animation is listened only when the end condition is Never, so
			// onBehaviorFinished replays it each time it ends; otherwise it plays unlistened. loop
			// 0 keeps it out of the timer list.
			if ( doBehaviorParams.config.triggerEndCond == SceneConfigEnums.TriggerEndCondition.Never ) {
				this.doBehavior( doBehaviorParams, doBehaviorParams.config.doingBehaviorDefault, true, true, 0, false, false );
			}
			else {
				this.doBehavior( doBehaviorParams, doBehaviorParams.config.doingBehaviorDefault, false, true, 0, false, false);
			}

			// Loads endTime here for the Time end condition, which counts it down in
			// checkEndCondition.
			doBehaviorParams.setEndTime( doBehaviorParams.config.endTime );
		}

		protected void processIngState( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			// Each Ing frame checks the time-based cancel first, then the configured end
			// condition, then the helper's own completion test. With AnimationEnd, the end check
			// is true on the first Ing frame.
			if ( this.checkCancelCondition( doBehaviorParams, deltaTime ) ) {
				{
					this.processEnterCancelState( doBehaviorParams );
				}
			}
			else if ( this.checkEndCondition( doBehaviorParams, deltaTime ) ) {
				{
					this.processEnterEndState( doBehaviorParams );
					// With ignoreFrameWait, updateState is called with a zero delta right away
					// instead of waiting for the next frame's update.
					if (doBehaviorParams.config.ignoreFrameWait) {
						this.updateState(0);
					}
				}
			}
			else if (this.updateByParams(doBehaviorParams,deltaTime)) {
				this.processEnterEndState( doBehaviorParams );
			}
		}

		protected void processEndPauseState( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			float _pauseTime = doBehaviorParams.getPauseTime();
			_pauseTime -= deltaTime;
			doBehaviorParams.setPauseTime( _pauseTime );
			// When the pause reaches zero or below, the stage enters EndReady.
			if ( _pauseTime <= 0f ) {
				{
					this.processEnterEndState( doBehaviorParams, true );
				}
			}
		}

		protected void processEndReadyState( DoBehaviorParams doBehaviorParams )
		{
			// Mirrors processStartReadyState for the end stage. If an end behavior plays,
			// onBehaviorFinished later fires endAutoTriggerExList and sets FinishReady; without
			// one (id 0 or less), both happen here at once.
			this.setSkillIndex( doBehaviorParams, SceneConfigEnums.TriggerSkillType.None, -1, true );
			doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.End );
			this.turnPlayerTo( doBehaviorParams.endChangeFace, doBehaviorParams.endFace );
			this.triggerCamera( doBehaviorParams.config.endCameraTrigger );
			this.setSkillIndex( doBehaviorParams, doBehaviorParams.endSkillType, doBehaviorParams.endSkillIndex, false );
			this.activeAutoTriggers( doBehaviorParams.triggerSrc, doBehaviorParams.config.endAutoTriggerList );
			if ( this.doBehavior( doBehaviorParams, doBehaviorParams.endBehavior,true, true, 1, false,doBehaviorParams.reverseEndBehavior ) == false ) {
				{
					this.activeAutoTriggers( doBehaviorParams.triggerSrc, doBehaviorParams.config.endAutoTriggerExList );

					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.FinishReady );

					if (doBehaviorParams.config.ignoreFrameWait) {
						this.updateState(0);
					}
				}
			}
		}

		protected void processEndState( DoBehaviorParams doBehaviorParams )
		{
			// Moves the character from endMovePosition to endPosition along the end curves, using
			// the animation's progress.
			if ( doBehaviorParams.endMove ) {
				float _currentPercent = this.m_activityVisualController.getAnimationProgress();
				Vector3 _position = this.calMovePosition( doBehaviorParams.endMovePosition,
					doBehaviorParams.endPosition, doBehaviorParams.endMoveHorizonCurve,
					doBehaviorParams.endMoveVerticalCurve, _currentPercent );
				this.locatePosition( doBehaviorParams, _position, true, false );
			}
		}

		protected void processFinishState( DoBehaviorParams doBehaviorParams )
		{
			// Closes a run for either the main params or the appended params. The order is: skill
			// reset, helper completion, optional return to the original behavior (unlistened),
			// facing, final position with ground snap, then gravity and control.
			this.setSkillIndex( doBehaviorParams, SceneConfigEnums.TriggerSkillType.None, -1, true );
			
			if (this.m_doBehavorHelpers.ContainsKey(doBehaviorParams.config.triggerType))
			{
				var helper = this.m_doBehavorHelpers[doBehaviorParams.config.triggerType];
				if (helper != null)
				{
					helper.completeBehavior(this.m_activityVisualController, doBehaviorParams);
				}
			}

			if ( doBehaviorParams.config.finishReturnOriginBehavior ) {
				this.doBehaviorWithoutListen( doBehaviorParams.originBehavior );
			}
			// 行为结束时，朝向处理。
			if ( doBehaviorParams.config.finishChangeRoleFace == false ) {
				// keepEndFace faces along the X travel direction; otherwise the facing recorded at
				// start is restored.
				if ( doBehaviorParams.config.keepEndFace ) {
					this.keepPlayerTurn( doBehaviorParams );
				}
				else {
					this.turnPlayerBack( doBehaviorParams );
				}
			}
			else {
				this.turnPlayerTo( doBehaviorParams.config.finishChangeRoleFace,
					doBehaviorParams.config.finishRoleFace );
			}

			// 行为结束时，终点位置刷新
			this.locatePosition( doBehaviorParams, doBehaviorParams.endPosition, doBehaviorParams.locateEndPosition,
				true );
			// Releases this params' gravity and control locks, then reapplies the main trigger's.
			// When doBehaviorParams is the main trigger, each pair cancels out, so its locks stay
			// in place until deactiveImmediatelyInner.
			this.setIgnoreGravity( doBehaviorParams.config.ignoreGravity, false );
			this.setIgnoreGravity( this.m_doBehaviorParams.config.ignoreGravity,
				this.m_doBehaviorParams.config.ignoreGravity );
			this.setLockPlayerControl( doBehaviorParams, doBehaviorParams.config.lockPlayerControl, false );
			this.setLockPlayerControl( this.m_doBehaviorParams, this.m_doBehaviorParams.config.lockPlayerControl,
				this.m_doBehaviorParams.config.lockPlayerControl );
			this.processFinishEvent( doBehaviorParams );
			// Only appended params are removed as using triggers here; the main id is removed on
			// deactivation.
			if ( doBehaviorParams != this.m_doBehaviorParams ) {
				{
					((PlayerDataMediator)this.m_activityDataMediator).removeUsingTrigger( doBehaviorParams.id );
				}
			}

			if ( this.m_appendParam == doBehaviorParams ) {
				this.m_appendParam = null;
			}
			
			// Finish is set last. For the main params, updateStateInner then picks it up; for
			// appended params, m_appendParam is already null, so the next frame polls the mediator
			// again.
			doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.Finish );
		}

		protected void processCancelPauseState( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			float _pauseTime = doBehaviorParams.getPauseTime();
			_pauseTime -= deltaTime;
			doBehaviorParams.setPauseTime( _pauseTime );
			// When the pause reaches zero or below, the stage enters CancelReady.
			if ( _pauseTime <= 0f ) {
				{
					this.processEnterCancelState( doBehaviorParams, true );
				}
			}
		}

		protected void processCancelReadyState( DoBehaviorParams doBehaviorParams )
		{
			// Plays cancelBehavior, or else the start behavior with its reverse flag flipped so it
			// runs the other way. If neither id is positive, the cancel ends at once through
			// CancelEnd; otherwise onBehaviorFinished sets CancelEnd when either id finishes.
			doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.Cancel );
			this.turnPlayerTo( doBehaviorParams.config.cancelChangeRoleFace, doBehaviorParams.config.cancelRoleFace );
			this.triggerCamera( doBehaviorParams.config.cancelCameraTrigger );
			if (
				this.doBehavior( doBehaviorParams, doBehaviorParams.config.cancelBehavior,true, true, 1, false, false ) ==
				false &&
				this.doBehavior( doBehaviorParams, doBehaviorParams.startBehavior,true, true, 1, false, doBehaviorParams.reverseStartBehavior==false )
				==
				false
			)
			{
				{
					doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.CancelEnd );
				}
			}
		}

		protected void processCancelState( DoBehaviorParams doBehaviorParams )
		{
			// Applies only when the start had a movement path. With cancelMove, the cancel curves
			// carry the character from startMovePosition back to startPosition; without it, the
			// start curves are replayed backwards using 1 minus progress.
			if ( doBehaviorParams.startMove ) {
				{
					float _currentPercent = this.m_activityVisualController.getAnimationProgress();
					Vector3 _position = new Vector3();
					if ( doBehaviorParams.cancelMove ) {
						{
							_position = this.calMovePosition( doBehaviorParams.startMovePosition,
								doBehaviorParams.startPosition, doBehaviorParams.cancelMoveHorizonCurve,
								doBehaviorParams.cancelMoveVerticalCurve, _currentPercent );
						}
					}
					else {
						{
							_position = this.calMovePosition( doBehaviorParams.startPosition,
								doBehaviorParams.startMovePosition, doBehaviorParams.startMoveHorizonCurve,
								doBehaviorParams.startMoveVerticalCurve, ( 1f - _currentPercent ) );
						}
					}

					this.locatePosition( doBehaviorParams, _position, true, false );
				}
			}
		}

		protected void processCancelEndState( DoBehaviorParams doBehaviorParams )
		{
			// Completes a cancel: helper completion, then a snap back to startPosition with ground
			// snap and a restore of the recorded facing. Gravity, control and append clearing
			// follow the same order as in processFinishState, but no finish event is raised.
			if (this.m_doBehavorHelpers.ContainsKey(doBehaviorParams.config.triggerType))
			{
				var helper = this.m_doBehavorHelpers[doBehaviorParams.config.triggerType];
				if (helper != null)
				{
					helper.completeBehavior(this.m_activityVisualController, doBehaviorParams);
				}
			}

			this.locatePosition( doBehaviorParams, doBehaviorParams.startPosition, true, true );
			this.turnPlayerBack( doBehaviorParams );
			this.setIgnoreGravity( doBehaviorParams.config.ignoreGravity, false );
			this.setIgnoreGravity( this.m_doBehaviorParams.config.ignoreGravity,
				this.m_doBehaviorParams.config.ignoreGravity );
			this.setLockPlayerControl( doBehaviorParams, doBehaviorParams.config.lockPlayerControl, false );
			this.setLockPlayerControl( this.m_doBehaviorParams, this.m_doBehaviorParams.config.lockPlayerControl,
				this.m_doBehaviorParams.config.lockPlayerControl );
			if ( doBehaviorParams != this.m_doBehaviorParams ) {
				{
					((PlayerDataMediator)this.m_activityDataMediator).removeUsingTrigger( doBehaviorParams.id );
				}
			}

			if ( this.m_appendParam == doBehaviorParams ) {
				this.m_appendParam = null;
			}
			doBehaviorParams.setState( DoBehaviorParams.DoBehaviorState.Finish );
		}

		/// <summary>
		/// 处理触发器事件。
		/// </summary>
		protected void processFinishEvent( DoBehaviorParams doBehaviorParams )
		{
			// The event runs at most once per params. The done flag is set before the event type
			// is checked, so even params with no event (0) are marked done.
			if ( doBehaviorParams.getFinishEventDone() ) {
				{
					return;
				}
			}

			doBehaviorParams.setFinishEventDone( true );
			if ( doBehaviorParams.config.triggerFinishEvent == 0 ) {
				{
					return;
				}
			}
			else if ( doBehaviorParams.config.triggerFinishEvent ==
			          SceneConfigEnums.TriggerFinishEvent.Dead ) {
				{
					// Dead kills the mediator's player by its unique id through the battle
					// controller.
					PlayerDataMediator _playerDataMediator =
						(PlayerDataMediator)this.m_activityDataMediator;
					if ( _playerDataMediator != null ) {
						{
							ApplicationControllerCenter.getInstance()
								.battleApplicationController()
								.killPlayer(_playerDataMediator.getPlayerData().uniqueID );
						}
					}
				}
			}
			else if ( doBehaviorParams.config.triggerFinishEvent ==
			          SceneConfigEnums.TriggerFinishEvent.EnterSubCopy ) {
				{
					// finishIntValue selects the sub-scene to enter; leaving passes -1 and true
					// instead.
					ApplicationControllerCenter.getInstance()
						.terrainApplicationController()
						.enterSubScene(doBehaviorParams.config.finishIntValue );
				}
			}
			else if ( doBehaviorParams.config.triggerFinishEvent ==
			          SceneConfigEnums.TriggerFinishEvent.LeaveSubCopy ) {
				{
					ApplicationControllerCenter.getInstance()
						.terrainApplicationController()
						.enterSubScene(-1,true );
				}
			}
			else if ( doBehaviorParams.config.triggerFinishEvent ==
			          SceneConfigEnums.TriggerFinishEvent.TriggerObject ) {
				{
					// Starts finishTrigger from the same trigger source, using the fight player
					// that matches the mediator's player.
					TriggerManager.instance.startTriggerWith( doBehaviorParams.triggerSrc,
						doBehaviorParams.config.finishTrigger,
						m_fightPlayerManager.getFightPlayer(((PlayerDataMediator)m_activityDataMediator).getPlayerData().uniqueID) );
				}
			}
			else if ( doBehaviorParams.config.triggerFinishEvent ==
			          SceneConfigEnums.TriggerFinishEvent.EnterBuilding ) {
				{
					// Building entry and exit both pass finishIntValue; exit adds true.
					ApplicationControllerCenter.getInstance()
						.terrainApplicationController()
						.enterSceneBuilding(doBehaviorParams.config.finishIntValue);
				}
			}
			else if ( doBehaviorParams.config.triggerFinishEvent ==
			         SceneConfigEnums.TriggerFinishEvent.LeaveBuilding ) {
				{
					ApplicationControllerCenter.getInstance()
						.terrainApplicationController()
						.enterSceneBuilding(doBehaviorParams.config.finishIntValue,true);
				}
			}
		}

		protected bool checkCancelCondition( DoBehaviorParams doBehaviorParams,
			IActivityKeyStateObjectManager activityKeyStateObjectManager )
		{
			// Key-based cancel, called from processDoingState. A climb trigger with a positive
			// autoClimbKeyCode never cancels by key. Otherwise the cancel key counts only within
			// triggerCancelCondDistance of realStartPosition, and a successful cancel snaps the
			// character to realStartPosition before returning true.
			if (doBehaviorParams.config is SceneClimbActionTriggerConfig && (doBehaviorParams.config as SceneClimbActionTriggerConfig).autoClimbKeyCode > 0)
			{
				return false;
            }

			if ( doBehaviorParams.config.triggerCancelCond ==
			     SceneConfigEnums.TriggerCancelCondition.KeyDown ) {
				{
					if ( activityKeyStateObjectManager.isKeyPressed( doBehaviorParams.config.triggerCancelKey,false ) ) {
						{
							Vector3 _position = this.m_activityVisualController.getPosition();
							if ( Vector3.Distance( doBehaviorParams.realStartPosition, _position ) <=
							     doBehaviorParams.config.triggerCancelCondDistance ) {
								{
									this.locatePosition( doBehaviorParams, doBehaviorParams.realStartPosition, true, false
										);
									return true;
								}
							}
						}
					}
				}
			}
			else if ( doBehaviorParams.config.triggerCancelCond ==
			          SceneConfigEnums.TriggerCancelCondition.KeyUp ) {
				{
					if ( activityKeyStateObjectManager.isKeyReleased( doBehaviorParams.config.triggerCancelKey,true ) ) {
						{
							Vector3 _position = this.m_activityVisualController.getPosition();
							if ( Vector3.Distance( doBehaviorParams.realStartPosition, _position ) <=
							     doBehaviorParams.config.triggerCancelCondDistance ) {
								{
									this.locatePosition( doBehaviorParams, doBehaviorParams.realStartPosition, true, false
										);
									return true;
								}
							}
						}
					}
				}
			}

			return false;
		}

		protected bool checkCancelCondition( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			// Time-based cancel, called from processIngState. Time accumulates only while the
			// character stays within triggerCancelCondDistance of realStartPosition and resets to
			// 0 when it leaves. Example: triggerCancelTime 1 with 0.4 s frames gives 0.4, 0.8 and
			// then 1.2, which cancels and snaps to realStartPosition; that final sum is not
			// stored.
			if ( doBehaviorParams.config.triggerCancelCond ==
			     SceneConfigEnums.TriggerCancelCondition.Time ) {
				{
					if ( Vector3.Distance( doBehaviorParams.realStartPosition,
							this.m_activityVisualController.getPosition() ) <=
					     doBehaviorParams.config.triggerCancelCondDistance ) {
						{
							float _cancelTime = doBehaviorParams.getCancelTime();
							_cancelTime += deltaTime;
							if ( _cancelTime >= doBehaviorParams.config.triggerCancelTime ) {
								{
									this.locatePosition( doBehaviorParams, doBehaviorParams.realStartPosition, true, false
										);
									return true;
								}
							}
							else {
								doBehaviorParams.setCancelTime( _cancelTime );
							}
						}
					}
					else {
						doBehaviorParams.setCancelTime( 0f );
					}
				}
			}

			return false;
		}

		protected bool checkEndCondition( DoBehaviorParams doBehaviorParams, float deltaTime )
		{
			// Never keeps the stage running, and AnimationEnd ends it at once. Time subtracts the
			// frame from endTime, so 1.0 with 0.25 s frames ends on the fourth frame. Position
			// ends within endDistance of realEndPosition, and IsGrounded ends on ground contact.
			// The key conditions are handled in processDoingState and return false here.
			if ( doBehaviorParams.config.triggerEndCond ==
			     SceneConfigEnums.TriggerEndCondition.Never ) {
				{
					return false;
				}
			}
			else if ( doBehaviorParams.config.triggerEndCond ==
			          SceneConfigEnums.TriggerEndCondition.AnimationEnd ) {
				{
					return true;
				}
			}
			else if ( doBehaviorParams.config.triggerEndCond ==
			          SceneConfigEnums.TriggerEndCondition.Time ) {
				{
					doBehaviorParams.setEndTime( doBehaviorParams.getEndTime() - deltaTime );
					if ( doBehaviorParams.getEndTime() <= 0f ) {
						{
							return true;
						}
					}
				}
			}
			else if ( doBehaviorParams.config.triggerEndCond ==
			          SceneConfigEnums.TriggerEndCondition.Position ) {
				{
					Vector3 _position = this.m_activityVisualController.getPosition();
					float _distance = Vector3.Distance( doBehaviorParams.realEndPosition, _position );
					if ( _distance <= doBehaviorParams.config.endDistance ) {
						{
							return true;
						}
					}
				}
			}
			else if ( doBehaviorParams.config.triggerEndCond ==
			          SceneConfigEnums.TriggerEndCondition.IsGrounded ) {
				{
					if ( this.m_activityVisualController.isGrounded() ) {
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		protected void activeAutoTriggers( int triggerSrc, List<SceneTriggerPoint> list )
		{
			// Starts each trigger point for the local player's fighter. The list must not be null;
			// an empty list returns before the player is looked up.
			if ( list.Count <= 0 ) {
				{
					return;
				}
			}
			IPlayer _player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			for (int i=0,_count=list.Count;i <_count; i++)
			{
				{
					TriggerManager.instance.startTriggerWith( triggerSrc,
						list[i], _player.getFighter() );
				}
			}
		}

		protected void setIgnoreGravity( bool needSet, bool value )
		{
			// needSet comes from the config and nothing changes when it is false, so passing the
			// same config flag as both arguments means the flag is applied only when configured.
			if ( needSet ) {
				((PlayerDataMediator)this.m_activityDataMediator).setIgnoreGravity( value,false );
			}
		}

		protected void setLockPlayerControl( DoBehaviorParams doBehaviorParams, bool needSet, bool value )
		{
			// Same needSet rule; the call receives the negation of value, so locking passes false
			// and unlocking passes true.
			if ( needSet ) {
				ApplicationControllerCenter.getInstance()
					.myPlayerApplicationController()
					.tryEnableOrDisablePlayerControl(doBehaviorParams, value==false, false, false, true);
			}
		}

		protected void locatePosition( DoBehaviorParams doBehaviorParams, Vector3 position, bool locate, bool endReset )
		{
			// Snaps only when locate is true. With endReset, a ray is cast down from 0.5 above the
			// target for up to 2 units, that is to 1.5 below it. The character is placed 0.01
			// above any hit on the GameCommonInfo layers, then a -0.01 Y offset is applied whether
			// or not the ray hit.
			if ( locate ) {
				{
					this.m_activityVisualController.setPositionDirectly( position );
					if ( endReset == true ) {
						Vector3 _positionTest = position + new Vector3(0f, 0.5f, 0f);

						RaycastHit _hitle;
						if ( Physics.Raycast(_positionTest, Vector3.down,out _hitle,2f, GameCommonInfo.getHitAvailableLayers() ) ) {
							this.m_activityVisualController.setPositionDirectly( _hitle.point + new Vector3( 0f, 0.01f, 0f ) );
						}
						this.m_activityVisualController.setPositionOffset(new Vector3(0f, -0.01f, 0f));
					}
				}
			}
		}

		protected void recordPlayerFace( DoBehaviorParams doBehaviorParams )
		{
			// Stores only Left or Right, based on the visual's isFaceLeft.
			if ( this.m_activityVisualController.isFaceLeft() ) {
				doBehaviorParams.setOldFace( SceneConfigEnums.RoleFace.Left);
			}
			else {
				doBehaviorParams.setOldFace( SceneConfigEnums.RoleFace.Right);
			}
		}

		protected void turnPlayerTo( bool turn, float face )
		{
			// The sign of face picks turnRight (zero or positive) or turnLeft (negative), and its
			// magnitude then becomes the visual's Y euler angle. Examples: 90 turns right and sets
			// 90, -90 turns left and sets 90, 450 sets 90 and 360 sets 0. Exactly 0 and exactly
			// -360 only turn, keeping the angle the turn gave. Only one 360 is subtracted, so 720
			// sets 360.
			if ( turn == false ) {
				{
					return;
				}
			}

			if ( face >= 0f )
			{
				{
					this.m_activityVisualController.turnRight();
					if ( face == 0f )
					{
						return;
					}
				}
			}
			else {
				{
					face = -face;
					this.m_activityVisualController.turnLeft();
					if ( face == 360f )
					{
						return;
					}
				}
			}

			if ( face >= 360 )
			{
				face -= 360;
			}

			GameObject _visualObject = this.m_activityVisualController.getVisualObject();
			var _angles = _visualObject.transform.eulerAngles;
			_angles.y = face;
			_visualObject.transform.eulerAngles = _angles;
		}

		protected void turnPlayerBack( DoBehaviorParams doBehaviorParams )
		{
			// Restores the facing recorded at stage entry; any face value other than the four
			// listed changes nothing.
			SceneConfigEnums.RoleFace _oldFace = doBehaviorParams.getOldFace();
			if (
				_oldFace == SceneConfigEnums.RoleFace.Left
			) {
				{
					this.m_activityVisualController.turnLeft();
				}
			}
			else if (
				_oldFace == SceneConfigEnums.RoleFace.Right
			) {
				{
					this.m_activityVisualController.turnRight();
				}
			} else if (_oldFace == SceneConfigEnums.RoleFace.Up)
			{
				{
					this.m_activityVisualController.turnUp();
				}
			}
			else if (_oldFace == SceneConfigEnums.RoleFace.Down)
			{
				{
					this.m_activityVisualController.turnDown();
				}
			}
		}

		protected void keepPlayerTurn( DoBehaviorParams doBehaviorParams )
		{
			// Does nothing in a city. Otherwise the character faces right when the real end lies
			// at or to the right of the real start on X, and left when it lies to the left.
			if (this.m_activityDataMediator.isInCity())
			{
				return;
            }
			if ( doBehaviorParams.realStartPosition.x <= doBehaviorParams.realEndPosition.x ) {
				{
					this.m_activityVisualController.turnRight();
				}
			}
			else {
				{
					this.m_activityVisualController.turnLeft();
				}
			}
		}

		/// <summary>
		/// 触发相机动作。
		/// </summary>
		protected void triggerCamera( SceneCameraTriggerPoint cameraTrigger )
		{
			// A null camera trigger is skipped.
			if ( cameraTrigger == null ) {
				{
					return;
				}
			}
			TriggerCamera.instance.trigger( cameraTrigger, null );
		}

		protected void setSkillIndex( DoBehaviorParams doBehaviorParams, SceneConfigEnums.TriggerSkillType skillType,
			int skillIndex, bool reset = false )
		{
			// Sets the mediator's current skill id. reset forces -1, and Custom uses skillIndex as
			// the id itself. List types pick list[skillIndex] when the index is in range and give
			// -1 otherwise, while the by-index types ask the mediator directly. A type with no
			// case, including None when not resetting, gives -1. Example: an Attack list [101,
			// 102] gives 102 for index 1 and -1 for index 5.
			PlayerDataMediator _playerDataMediator = (PlayerDataMediator)this.m_activityDataMediator;
			if ( reset ) {
				{
					_playerDataMediator.setCurrentSkillInfoID( -1 );
				}
			}
			else if ( skillType == SceneConfigEnums.TriggerSkillType.Custom ) {
				{
					_playerDataMediator.setCurrentSkillInfoID( skillIndex );
				}
			}
			else {
				int _skillID = -1;
				List<int> _list = null;
				switch ( skillType ) {
					case SceneConfigEnums.TriggerSkillType.Attack: {
						_list = _playerDataMediator.getCommonAttackList();
						break;
					}

					case SceneConfigEnums.TriggerSkillType.AttackInSky: {
						_list = _playerDataMediator.getCommonAttackInSkyList();
						break;
					}

					case SceneConfigEnums.TriggerSkillType.Skill: {
						_list = _playerDataMediator.getSkillAttackList();
						break;
					}

					case SceneConfigEnums.TriggerSkillType.SkillInSky: {
						_list = _playerDataMediator.getSkillAttackInSkyList();
						break;
					}

					case SceneConfigEnums.TriggerSkillType.RunAttack: {
						_skillID = _playerDataMediator.getRunAttackSkillIDByIndex(skillIndex);
						break;
					}

					case SceneConfigEnums.TriggerSkillType.RunAttackInSky: {
						_list = _playerDataMediator.getCommonRunAttackInSkyList();
						break;
					}

					case SceneConfigEnums.TriggerSkillType.JumpAttack: {
						_skillID = _playerDataMediator.getJumpAttackSkillIDByIndex(skillIndex);
						break;
					}

					case SceneConfigEnums.TriggerSkillType.KillEndSkill: {
						_skillID = _playerDataMediator.getKillEndSkillByIndex(skillIndex);
						break;
					}

					case SceneConfigEnums.TriggerSkillType.UniqueSkill:
					{
						_skillID = _playerDataMediator.getUniqueSkillIDByIndex(skillIndex);
						break;
					}
				}

				if ( _list != null && skillIndex >= 0 && skillIndex < _list.Count ) {
					{
						_skillID = _list[skillIndex];
					}
				}
				
				_playerDataMediator.setCurrentSkillInfoID( _skillID );
			}
		}

        protected bool doBehavior(DoBehaviorParams doBehaviorParams, int behaviorId, bool listen, bool restart, int loop, bool keepEndFrame, bool reverse = false)
        {
            // Returns false without playing when the id is 0 or less, and callers use that result
            // to skip a stage. With listen, the params join m_currentCacheList and this controller
            // becomes the callback listener; with loop 1 they also join m_timeUpdateList with a
            // timer set to the animation length, or a fixed 0.5 s for id 1. Without listen, no
            // callback is registered.
            if (behaviorId <= 0)
            {
                return false;
            }

			if (listen == true)
            {
				this.m_currentCacheList.Add(doBehaviorParams);
                if (loop == 1)
                {
					this.m_timeUpdateList.Add(doBehaviorParams);
                    if (behaviorId == 1)
                    {
						doBehaviorParams.setAnimationTime(behaviorId, 0.5f);
                    }
                    else
                    {
						doBehaviorParams.setAnimationTime(behaviorId, this.m_activityVisualController.getAnimationLength(behaviorId));
                    }
                }

				this.m_activityVisualController.doBehavior(behaviorId, this,restart, loop, keepEndFrame, 0f, false, reverse);
            }
            else
            {
				this.m_activityVisualController.doBehavior(behaviorId, null,restart, loop, keepEndFrame, 0f, false, reverse);
            }

            return true;
        }

        protected void doBehavior(int behaviorId, bool bRestart)
        {
            // List-mode play: listened with loop -1, so onBehaviorFinished replays the entry in
            // list mode.
            this.m_activityVisualController.doBehavior(behaviorId, this, bRestart, -1, false, 0f, false, false);
        }

        protected void doBehaviorWithoutListen(int behaviorId)
        {
            // Plays with no listener and loop -1; processFinishState uses it to return to the
            // original behavior.
            this.m_activityVisualController.doBehavior(behaviorId, null, true, -1, false, 0f, false, false);
        }

        protected void doNextBehavior()
        {
            ++m_currentBehaviorIndex;
            doCurrentBehavior();
        }

        protected void doCurrentBehavior()
        {
            // Plays the m_behaviorIds entry at the current index. Past the end, a looping list
            // sets the index to -1 so that doNextBehavior restarts at 0; otherwise the controller
            // deactivates and notifies. An id of 0 or less is a pure wait that plays nothing.
            // Example: ids [5, 0, 7] with times [0, 1.5, 2] play 5 for its animation length, wait
            // 1.5 s, then play 7 for 2 s.
            if (m_currentBehaviorIndex >= m_behaviorIds.Count)
            {
                if (m_behaviorLoop == true)
                {
                    m_currentBehaviorIndex = -1;
                    doNextBehavior();
                }
                else
                {
                 	deactiveImmediately(null);
					notifyControlListener();
                }
            }
            else
            {
                int behaviorId = m_behaviorIds[m_currentBehaviorIndex];
                float behaviorTime = m_behaviorTimes[m_currentBehaviorIndex];
                m_currentBehaviorId = behaviorId;
                if (behaviorId > 0)
                {
                    if (behaviorTime <= 0)
                    {
                        behaviorTime = m_activityVisualController.getAnimationLength(behaviorId);
                    }
                    m_currentBehaviorTime = behaviorTime;
                    doBehavior(behaviorId, true);
                }
                else
                {
                    m_currentBehaviorTime = behaviorTime;
                }
            }
        }

        protected void replayCurrentBehavior()
        {
            // Called from onBehaviorFinished in list mode, without restart. It does nothing when
            // the index is past the end and falls back to the single behaviorId when the list is
            // empty.
            if (m_behaviorIds.Count > 0)
            {
                if (m_currentBehaviorIndex < m_behaviorIds.Count)
                {
                    doBehavior(m_behaviorIds[m_currentBehaviorIndex], false);
                }
            }
            else
            {
                doBehavior(m_doBehaviorParams.behaviorId, false);
            }
        }

		protected Vector3 calMovePosition( Vector3 from, Vector3 to, AnimationCurve horizonCurve, AnimationCurve verticalCurve, float percent )
		{
			// X and Z follow horizonCurve through Mathf.Lerp, which clamps to the endpoints. Y
			// follows verticalCurve and can overshoot either end linearly: with from.y 0 and to.y
			// 2, a value of 1.25 gives 2.5 and -0.5 gives -1. The result then goes through
			// filterPositionInSyncMode, which may adjust it in place.
			float _horizonPercent = horizonCurve.Evaluate(percent);
			float _verticalPercent = verticalCurve.Evaluate(percent);
			Vector3 p = new Vector3();
			p.x = Mathf.Lerp(from.x, to.x, _horizonPercent);
			p.z = Mathf.Lerp(from.z, to.z, _horizonPercent);
			if (_verticalPercent > 1.0f)
			{
				p.y = to.y + (to.y - from.y) * (_verticalPercent - 1);
			}
			else if (_verticalPercent < 0)
			{
				p.y = from.y - (to.y - from.y) * -_verticalPercent;
			}
			else
			{
				p.y = Mathf.Lerp(from.y, to.y, _verticalPercent);
			}
			GameFunction.filterPositionInSyncMode (ref p);

			return p;
		}

		protected void sendNotifications(string notis)
        {
            // Sends each comma-separated piece as a notification name; pieces are not trimmed, so
            // spaces and empty entries are sent as they are.
            if (string.IsNullOrEmpty(notis))
            {
                return;
            }
            string[] parms = notis.Split(',');
            if (parms != null && parms.Length > 0)
            {
                for (int i = 0, _count = parms.Length; i < _count; i++)
                {
                    ApplicationFacade.getInstance().SendNotification(parms[i]);
                }
            }
        }

        public void onBehaviorFinished(int behaviorID, IActivityVisualController visual)
        {
			// Callback from the visual controller or from the timer pass. List mode replays the
			// current entry. Trigger mode consumes the oldest cached params whatever behaviorID
			// is, clears its timer, and advances it only when behaviorID matches its stage.
			if (this.m_doBehaviorParams.point == null)
			{
				this.replayCurrentBehavior();
			}
			else {
				if ( this.m_currentCacheList.Count <= 0)
				{
					return;
				}
				DoBehaviorParams _doBehaviorParams = this.m_currentCacheList[0];
				this.m_currentCacheList.RemoveAt(0); 
				_doBehaviorParams.resetAnimationTime();
				this.removeTimeUpdateParams(_doBehaviorParams);

				if (_doBehaviorParams.getState() == DoBehaviorParams.DoBehaviorState.Cancel)
				{
					if (_doBehaviorParams.startBehavior == behaviorID || _doBehaviorParams.config.cancelBehavior == behaviorID)
					{
						_doBehaviorParams.setState(DoBehaviorParams.DoBehaviorState.CancelEnd);
					}
				}
				else if (_doBehaviorParams.getState() == DoBehaviorParams.DoBehaviorState.Ing)
				{
					if (_doBehaviorParams.config.doingBehaviorDefault == behaviorID)
					{
						// 默认动作结束之后，再次播放。
						this.doBehavior(_doBehaviorParams, _doBehaviorParams.config.doingBehaviorDefault, true, true, 0, false, false);
					}
				}
				else if (_doBehaviorParams.getState() == DoBehaviorParams.DoBehaviorState.End)
				{
					if (_doBehaviorParams.endBehavior == behaviorID)
					{
						this.activeAutoTriggers(_doBehaviorParams.triggerSrc, _doBehaviorParams.config.endAutoTriggerExList);
						_doBehaviorParams.setState(DoBehaviorParams.DoBehaviorState.FinishReady);
					}
				}
				else if (_doBehaviorParams.getState() == DoBehaviorParams.DoBehaviorState.Start)
				{
					if (_doBehaviorParams.startBehavior == behaviorID)
					{
						this.sendNotifications(_doBehaviorParams.config.startEndNotifications);
						// AnimationEnd skips the doing stage entirely and goes straight to End.
						if (_doBehaviorParams.config.triggerEndCond == SceneConfigEnums.TriggerEndCondition.AnimationEnd)
						{
							this.processEnterEndState(_doBehaviorParams);
							if (_doBehaviorParams.config.ignoreFrameWait)
							{
								this.updateState(0);
							}
						}
						else
						{
							this.processEnterIngState(_doBehaviorParams);
						}
					}
				}
			}
        }
	}
}
