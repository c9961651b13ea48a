/*
 * Applies fight actions to a player by turning each action into a parameter object and asking an
 * activity controller to enter the matching player state. doActionWithController is the entry
 * point: being hit, behavior, throw, missile, summon and scene-state actions always run, while
 * move, stop, attack and jump actions run only while the frozen time is not positive, and a hit
 * resets that time to zero. Each frame, updateStateInner runs the state controller, compares the
 * sprite position with m_lastPosition, counts down protected-state time and reports moves to
 * listeners or the network, and checkPositionInner pulls a sprite back when its point is not a
 * legal move point. Fields such as m_cachedMoveAction, m_lastPosition, nCurrentState, fUpdateTime
 * and m_sameSyncPositionCount carry state from one call to the next, and release cancels states,
 * drops listeners and frees owned objects when the player goes away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;
using Object=UnityEngine.Object;


namespace CyviDor
{
	public partial class SGamePlayer: 
		IPlayerSpriteEventListener,
		IPlayerSpriteFollowEventListener,
		IVirtualKeyEventListener,
		ISkillAttackEventReceiver,
		IPlayerParamsControlEventListener,
		IPlayerStateChangeEventListener,
		IFightActionEventListener,
		IFightPlayer,
		IMoveBoundProvider
	{
		/// <summary>
		/// Returns true when the data mediator keeps any one of eight attack or skill states:
		/// common, run, jump, sky, skill, unique skill and kill-end variants. An attack state that
		/// is not in this list is not counted as attacking.
		/// </summary>
		protected bool isAttackState()
		{
			if (m_dataMediator.isKeepState(PlayerStateDefine.COMMON_ATTACK)
			    || m_dataMediator.isKeepState(PlayerStateDefine.RUN_ATTACK)
			    || m_dataMediator.isKeepState(PlayerStateDefine.JUMP_ATTACK)
			    || m_dataMediator.isKeepState(PlayerStateDefine.SKILLS)
			    || m_dataMediator.isKeepState(PlayerStateDefine.UNIQUE_SKILLS)
			    || m_dataMediator.isKeepState(PlayerStateDefine.COMMON_ATTACK_IN_SKY)
			    || m_dataMediator.isKeepState(PlayerStateDefine.SKILLS_IN_SKY)
			    || m_dataMediator.isKeepState(PlayerStateDefine.KILL_END_SKILL))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies a hit. If an AI script is running, a DEADING hit stops it. For any other hit the
		/// script may be broken, and the hit is dropped unless the script was itself doing a
		/// be-attack action; in that case the script is paused and the hit goes ahead.
		/// </summary>
		protected void processBeAttackAction(BeAttackAction action, IActivityController controller)
		{
			if (isAIScriptTime())
			{
				if (action.beAttackState == PlayerStateDefine.DEADING)
				{
					stopAIScript();
				}
				else
				{
					// This is read before breakAIScript is called, so the decision below uses the
					// script's status from before the break.
					bool onTheAIScripting = isAIScriptDoBeAttackAction();
					if (isAIScriptCanBeBreak())
					{
						breakAIScript();
					}

					if (!onTheAIScripting)
					{
						return;
					}

					pauseAIScript();
				}
			}

			// With frozen time at zero, doActionWithController again lets move, stop, attack and
			// jump actions through; it skips them while frozen time is above zero.
			setFrozenTime(0);
			
			// Outside big-skill mode, the ignore-gravity flag is cleared unless it is locked. In
			// big-skill mode the flag is left as it is, and only a DEADING hit calls resetStates.
			if (!m_dataMediator.getBigSkillMode())
			{
				if (m_dataMediator.getIgnoreGravity() && !m_dataMediator.getLockIgnoreGravity())
				{
					m_dataMediator.setIgnoreGravity(false, false);
				}
			}
			else
			{
				if (action.beAttackState == PlayerStateDefine.DEADING)
				{
					resetStates();
				}
			}
			
			m_playerSprite.breakShowTime();

			// Skill move speed is zeroed only when the controller reports that it entered the
			// be-attack state, so a refused hit state keeps any skill motion.
			if (controller.activeStateImmediately(action.beAttackState, action.beAttackParams))
			{
				m_dataMediator.setSkillMoveSpeed(Vector3.zero, false);
			}

			// If the player is still entering a protected state after the hit and that state is
			// not WUDI, setBaTiState is applied again. A WUDI player is left untouched.
			if (m_playerData.isEnterProtectedState() && m_playerData.getProtectedState() != RoleConfigData.ProtecType.PROTECT_TYPE_WUDI)
			{
				setBaTiState();
			}
		}

		/// <summary>
		/// Builds DoBehaviorParams and enters DO_BEHAVIOUR. With no trigger point, the ids, times
		/// and loop flag are copied straight from the action. With a trigger point, the point's UI
		/// triggers and start audio fire first. The point may then be deferred, a running path move
		/// may be queued to resume afterwards, and the point's follow-up triggers are registered
		/// before the state starts.
		/// </summary>
		protected void processDoBehaviorAction(DoBehaviorAction action, IActivityController controller)
		{
			DoBehaviorParams param = null;
			if (action.point == null)
			{
				param = new DoBehaviorParams();
				param.behaviorId = action.behaviorId;
				param.behaviorTime = action.behaviorTime;
				param.behaviorIds = action.behaviorIds;
				param.behaviorTimes = action.behaviorTimes;
				param.loop = action.loop;
				param.userObject = action;
			}
			else
			{
				// For the local player in the city, global UI events are disabled for this player
				// before the triggered behavior starts.
				if (getID() == GameCommonInfo.MY_UID && m_isInCity)
				{
					UIRootWrapper.instance.disableGlobalEvent(this);
				}
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(action.point.startUITriggers, action.point.startUITrigger, null, null, false);
				TriggerManager.instance.processStartTriggerAudio(action.point);

				// If the point needs the ground or idle and the player is not in that condition
				// (state 0 counts as idle here), the point is cached and its id is put in the
				// immediate queue, and no behavior starts now. The UI triggers and audio above
				// have already fired by this point.
				if ((action.point.config.startOnGround && !isGrounded())
					|| (action.point.config.startOnIdle && getState() != PlayerStateDefine.IDLE && getState() != 0))
				{
					m_dataMediator.addActionTriggerToCache(action.point);
					m_dataMediator.addActionTriggerToImmediateQueue(action.point.id);
					return;
				}

				// During a path move in RUN or WALK, if no end action is set yet, the cached move
				// is marked unused and registered as the action for when the trigger ends, so that
				// the path move can be issued again after the behavior.
				if (m_isPathMove)
				{
					if (getState() == PlayerStateDefine.RUN
					    || getState() == PlayerStateDefine.WALK)
					{
						if (m_dataMediator.getNextTriggerEndAction() == null && null != m_cachedMoveAction)
						{
							m_cachedMoveAction.used = false;
							m_dataMediator.setNextTriggerEndAction(m_cachedMoveAction);
						}
					}
				}

				// When the point locks player control, key state is reset first so that keys held
				// before the behavior do not carry into it.
				if (action.point.config.lockPlayerControl)
				{
					resetKeyState();
				}
				
				// Delays come from the action, not from the point, so the same point can run with
				// different start and end delays.
				param = createDoBehaviorParams(action.point);
				param.startDelay = action.startDelay;
				param.endDelay = action.endDelay;
				
				param.userObject = action;
				// The trigger counter is raised before the point's follow-up triggers are added,
				// both the single nextTrigger and the list form.
				m_dataMediator.increaseNextTriggerCounter();
				m_dataMediator.addNextTrigger(action.point.nextTrigger, action.point.nextExecuteImmediately, action.point.nextIgnoreJudgeRoles);
				m_dataMediator.addNextTriggerList(action.point.getNextTriggerList(), true, true);
			}
			
			// The cache is cleared on both paths. Only the next move that processMoveAction does
			// not defer sets it again.
			m_cachedMoveAction = null;
			
			showPrompt(2, false, null);
			
			controller.activeStateImmediately(PlayerStateDefine.DO_BEHAVIOUR, param);
		}
		
		/// <summary>
		/// Acts only when a pet config exists for this player's pet id. The THROW_GAS_ID item is
		/// thrown as a single battle prop. Any other item needs an owner fight player and a pet
		/// assist lookup by pet quality and owner level. HP and MP items get that base value raised
		/// by the pet's percentage bonus.
		/// </summary>
		protected void processThrowAction(ThrowAction action, IActivityController controller)
		{
			PetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PET, m_playerData.getPetConfig()) as PetConfigData;
			if (petConfig != null)
			{
				if (action.item == ItemsManager.THROW_GAS_ID)
				{
					ThrowParams param = new ThrowParams();
					param.item = action.item;
					param.num = 1;
					param.time = (uint)action.keepTime;
					param.destPosition = (Vector3)action.destPosition;
					param.isBattleProp = true;
					ApplicationControllerCenter.getInstance().battleApplicationController().tryProcessThrowDrop(this, param);
				}
				else
				{
					if (m_ownerFightPlayer != null)
					{
						int hpValue = 0, mpValue = 0;
						if (ConfigDataManagerCenter.getPetAssistValues((int)m_playerData.getPetQuality(), m_ownerFightPlayer.getPlayerData().getLevel(), ref hpValue, ref mpValue))
						{
							ThrowParams param = new ThrowParams();
							param.item = action.item;
							// num stays 0 for an item id that is neither HP_ID nor MP_ID, and the
							// drop is still attempted.
							param.num = 0;

							if (action.item == ItemsManager.HP_ID)
							{
								param.num = hpValue;
								if (petConfig.getHPPlus() != 0)
								{
									// Example: hpValue 200 with getHPPlus 15 gives 200 * 0.15 =
									// 30, so num becomes 230. The int cast drops any fraction, so
									// 7 with a bonus of 15 adds (int)1.05 = 1.
									float addPercentage = param.num * (petConfig.getHPPlus() * 0.01f);
									param.num  += (int)addPercentage;
								}

							}
							else if (action.item == ItemsManager.MP_ID)
							{
								param.num = mpValue;
								if (petConfig.getMPPlus() != 0)
								{
									float addPercentage = param.num * (petConfig.getMPPlus() * 0.01f);
									param.num  += (int)addPercentage;
								}

							}
							param.time = (uint)action.keepTime;
							param.destPosition = (Vector3)action.destPosition;
							param.isBattleProp = true;

							ApplicationControllerCenter.getInstance().battleApplicationController().tryProcessThrowDrop(this, param);
						}
					}
				}
			}

		}

		/// <summary>
		/// Missile and summon actions are not applied to the player itself. They go to m_listener
		/// and are dropped when no listener is set.
		/// </summary>
		protected void processMissileAction(MissileAction action, IActivityController controller)
		{
			if (null != m_listener)
			{
				m_listener.onMissileAttack(this, action);
			}
		}
		
		protected void processSummonAction(SummonAction action, IActivityController controller)
		{
			if (null != m_listener)
			{
				m_listener.onSummonAttack(this, action);
			}
		}

		/// <summary>
		/// Runs the point's scene state trigger as a start or an end, as bStart says, then reports
		/// completion to the action's listener straight away. An action without a point does
		/// nothing and never reports completion.
		/// </summary>
		protected void processDoStateAction(DoStateAction action, IActivityController controller)
		{
			if (null != action.point)
			{
				processSceneStateTrigger(action.point, action.bStart, true);

				if (null != action.getActionEventListener())
				{
					action.getActionEventListener().onActionCompleted(this, action);
				}
			}
		}

		/// <summary>
		/// While a behavior plays, the move is stored as the action to run when the trigger ends,
		/// and it does not start now. Otherwise the move is cached for processDoBehaviorAction and
		/// copied into MoveParams. replaceSpeed is copied only when needReplaceSpeed is true.
		/// </summary>
		protected void processMoveAction(MoveAction action, IActivityController controller)
		{
			if (getState() == PlayerStateDefine.DO_BEHAVIOUR)
			{
				m_dataMediator.setNextTriggerEndAction(action);
				return;
			}

			m_cachedMoveAction = action;

			MoveAction moveAction = action;
			
			MoveParams param = new MoveParams();
			param.m_destPoint = moveAction.dest;
			param.userObject = action;
			param.target = moveAction.faceTarget;
			param.directions = action.directions;
			param.replaceBehavior = action.replaceBehavior;
			param.needReplaceSpeed = action.needReplaceSpeed();
			param.pathPoint = action.path;
			param.chaseUpdateTime = action.chaseUpdateTime;
			param.maxChaseTime = action.maxChaseTime;
			param.moveStraightly = action.moveStraightly;

			if (param.needReplaceSpeed)
			{
				param.replaceSpeed = action.replaceSpeed;
			}
			
			uint moveObjState = moveAction.moveState;
			// The move state is uint, so this test is against UInt32.MaxValue. When it holds,
			// the current state is kept and no behavior is played, and an idle character becomes
			// RUN so that it actually moves.
			if (System.UInt32.MaxValue == moveAction.moveState)
			{
				param.doBehavior = false;
				moveObjState = m_dataMediator.getState();
				if (m_dataMediator.isKeepState(PlayerStateDefine.IDLE))
				{
					moveObjState = PlayerStateDefine.RUN;
				}
			}

			// Any moveState other than the sentinel is entered as given, for example WALK or RUN.
			controller.activeStateImmediately(moveObjState, param);
		}
		
		/// <summary>
		/// Stops only WALK, RUN or VELOCITY_MOVE. In any other state, such as an attack, the stop
		/// is ignored.
		/// </summary>
		protected void processStopAction(StopAction action, IActivityController controller)
		{
			if (m_dataMediator.getState() == PlayerStateDefine.WALK
			    || m_dataMediator.getState() == PlayerStateDefine.RUN
			    || m_dataMediator.getState() == PlayerStateDefine.VELOCITY_MOVE)
			{
				controller.deactiveStateImmediately(m_dataMediator.getState(), null);
			}
		}

		protected void pronStartSkillAttackocessStopAction(StopAction action, IActivityController controller)
		{
		}

		/// <summary>
		/// Copies the skill id list, then sorts the first id into common, common-in-sky, jump, run,
		/// unique or generic skill. A generic skill is further split into in-sky, kill-end and
		/// plain SKILLS. Each branch first asks whether that state or skill may be used, except for
		/// story players, who force it. Null actions, empty lists, ids without a SKILLINFO config
		/// and WUDI players are ignored.
		/// </summary>
		protected void processAttackAction(AttackAction action, IActivityController controller)
		{
			if (action == null)
			{
				return;
			}
			
			if (action.m_skillIDList.Count <= 0)
			{
				return;	
			}

			AttackAction attackAction = (AttackAction)action;

			SkillAttackParams skillAttackParams = new SkillAttackParams();
			for (int i = 0; i < attackAction.m_skillIDList.Count; i++)
			{
				skillAttackParams.skillIDList.Add(attackAction.m_skillIDList[i]);
			}
			
			skillAttackParams.userObject = action;
			
			int skillId = skillAttackParams.skillIDList[0];
			SkillInfoConfigData skillConfig = (SkillInfoConfigData)(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SKILLINFO,skillId));

			// forceExec skips the canSetState and canRelease checks, but not the missing-config
			// and WUDI returns below.
			bool forceExec = getPlayerData().getType() == RoleData.RoleType.TYPE_STORY_PLAYER;
			if(skillConfig != null)
			{
				// A player in the WUDI protected state performs no attack at all.
				if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI)
				{
					return;
				}

				if (m_dataMediator.isCommonAttack(skillId))
				{
					if (m_dataMediator.canSetState(PlayerStateDefine.COMMON_ATTACK)
					    || forceExec)
					{
						// Aim-target skills aim at the main attack target and leave targetID
						// unset. Otherwise a face target, if present, supplies both targetID and
						// aimTargetID. Jump and run attacks below set no target at all.
						if (skillConfig.getAimTarget())
						{
							skillAttackParams.aimTargetID = m_playerData.getMainAttackTarget();
						}
						else if (null != action.faceTarget)
						{
							skillAttackParams.targetID = action.faceTarget.getID();
							skillAttackParams.aimTargetID = skillAttackParams.targetID;
						}
						controller.activeStateImmediately(PlayerStateDefine.COMMON_ATTACK, skillAttackParams);
					}
				}
				else if (m_dataMediator.isCommonAttackInSky(skillId))
				{
					if (m_dataMediator.canSetState(PlayerStateDefine.COMMON_ATTACK_IN_SKY)
					    || forceExec)
					{
						if (skillConfig.getAimTarget())
						{
							skillAttackParams.aimTargetID = m_playerData.getMainAttackTarget();
						}
						else if (null != action.faceTarget)
						{
							skillAttackParams.targetID = action.faceTarget.getID();
							skillAttackParams.aimTargetID = skillAttackParams.targetID;
						}
						controller.activeStateImmediately(PlayerStateDefine.COMMON_ATTACK_IN_SKY, skillAttackParams);
					}
				}
				else if (m_dataMediator.isJumpAttack(skillId))
				{
					if (m_dataMediator.canSetState(PlayerStateDefine.JUMP_ATTACK)
					    || forceExec)
					{
						controller.activeStateImmediately(PlayerStateDefine.JUMP_ATTACK, skillAttackParams);
					}
				}
				else if (m_dataMediator.isRunAttack(skillId))
				{
					// The attack type is written to the action even when the run attack is
					// refused.
					attackAction.setAttackType(PlayerStateDefine.RUN_ATTACK);
					if (m_dataMediator.canSetState(PlayerStateDefine.RUN_ATTACK)
					    || forceExec)
					{
						resetZPosition();
						controller.activeStateImmediately(PlayerStateDefine.RUN_ATTACK, skillAttackParams);
					}
				}
				else if(m_dataMediator.isUniqueSkillAttack(skillId))
				{
					if (canReleaseUniqueSkill(skillId)
					    || forceExec)
					{
						if (skillConfig.getAimTarget())
						{
							skillAttackParams.aimTargetID = m_playerData.getMainAttackTarget();
						}
						else if (null != action.faceTarget)
						{
							skillAttackParams.targetID = action.faceTarget.getID();
							skillAttackParams.aimTargetID = skillAttackParams.targetID;
						}
						controller.activeStateImmediately(PlayerStateDefine.UNIQUE_SKILLS, skillAttackParams);
					}
				}
				else if (canReleaseSkill(skillId) || forceExec)
				{
					if (skillConfig.getAimTarget())
					{
						skillAttackParams.aimTargetID = m_playerData.getMainAttackTarget();
					}
					else if (null != action.faceTarget)
					{
						skillAttackParams.targetID = action.faceTarget.getID();
						skillAttackParams.aimTargetID = skillAttackParams.targetID;
					}

					if (m_dataMediator.isSkillAttackInSky(skillId))
					{
						controller.activeStateImmediately(PlayerStateDefine.SKILLS_IN_SKY, skillAttackParams);
					}
					else if (m_dataMediator.isKillEndSkill(skillId))
					{
						controller.activeStateImmediately(PlayerStateDefine.KILL_END_SKILL, skillAttackParams);
					}
					else
					{
						controller.activeStateImmediately(PlayerStateDefine.SKILLS, skillAttackParams);
					}
				}
			}
		}

		protected void processJumpAction(JumpAction action, IActivityController controller)
		{
			JumpParams param = new JumpParams();
			param.moveDir = action.moveDir;
			param.userObject = action;
			controller.activeStateImmediately(PlayerStateDefine.JUMP, param);
		}

		/// <summary>
		/// Routes an action to its handler by runtime type; the order of the tests decides which
		/// handler wins for an action that matches more than one type. The first six handlers
		/// ignore frozen time. Move, stop, attack and jump are dropped silently while
		/// getFrozenTime() is above zero.
		/// </summary>
		protected void doActionWithController(IFightAction action, IActivityController controller)
		{
			BeAttackAction beAttackAction = action is BeAttackAction ? (BeAttackAction)action : null;
			MoveAction moveAction	= action is MoveAction 		? (MoveAction)action 	: null;
			StopAction stopAction 	= action is StopAction 		? (StopAction)action 	: null;
			AttackAction attackAction = action is AttackAction 	? (AttackAction)action : null;
			DoBehaviorAction doBehaviorAction = action is DoBehaviorAction ? (DoBehaviorAction)action : null;
			JumpAction jumpAction = action is JumpAction 		? action as JumpAction : null;
			ThrowAction throwAction = action is ThrowAction 		? action as ThrowAction : null;
			MissileAction missileAction = action is MissileAction 		? action as MissileAction : null;
			SummonAction summonAction = action is SummonAction 		? action as SummonAction : null;
			DoStateAction doStateAction = action as DoStateAction;

			if (beAttackAction != null)
			{
				processBeAttackAction(beAttackAction, controller);
			}
			else if (doBehaviorAction != null)
            {
                processDoBehaviorAction(doBehaviorAction, controller);
            }
			else if (throwAction != null)
			{
				processThrowAction(throwAction, controller);
			}
			else if (missileAction != null)
			{
				processMissileAction(missileAction, controller);
			}
			else if (summonAction != null)
			{
				processSummonAction(summonAction, controller);
			}
			else if (doStateAction != null)
			{
				processDoStateAction(doStateAction, controller);
			}
			else
			{
				if (getFrozenTime() <= 0)
                {
	                if (moveAction != null)
	                {
						processMoveAction(moveAction, controller);
					}
					else if (stopAction != null)
					{
						processStopAction(stopAction, controller);
					}
					else if (attackAction != null)
					{
						processAttackAction(attackAction, controller);
					}
					else if (jumpAction != null)
					{
						processJumpAction(jumpAction, controller);
					}
				}
			}
		}
		
		protected void resetZPosition()
		{
		}

		/// <summary>
		/// Angry, BaTi and WUDI states are cancelled while the player is still live. The player is
		/// then marked disposed, its prompt UI is destroyed, listeners and references are dropped,
		/// and the game agent and AI replace executor are released before being nulled.
		/// </summary>
		public void release()
		{
			cancelAngryState();
			cancelBaTiState(false);
			cancelWuDiState(false);

			// Once this flag is set, notifyPosition returns without sending anything.
			m_isDisposed = true;
			
			m_promptUsers.clearUsers();
			m_promptType = -1;
			if (m_promptObject != null)
			{
				UIWrapperHelper.instance.destroy(m_promptObject, true, true);
			}
			m_promptObject = null;
			
			m_showTimeEventListener = null;
			m_followEventListener = null;
			m_doBehaviorEventListener = null;
			m_controlModeEventListener = null;
			m_moveEventListener = null;
			m_listener = null;
			m_headerInfo = null;
			m_boatHeaderInfo = null;
			m_ownerFightPlayer = null;

			if (m_gameAgent != null)
			{
				m_gameAgent.release();
			}
			m_gameAgent = null;
			m_locateIcon = null;
			m_sniper = null;

			if (m_aiReplaceExecutor != null)
			{
				m_aiReplaceExecutor.dispose();
			}
			m_aiReplaceExecutor = null;

			if (m_leaveExecuteTriggers != null)
			{
				m_leaveExecuteTriggers.Clear();
			}
			
			m_cachedAiScript = null;

			clearAllBattleBuffEffets();
		}
		
		/// <summary>
		/// Runs when the sprite moved in x or y since m_lastPosition, or when sortForce is set.
		/// Story players re-issue their move action and set the sprite position again.
		/// Key-controlled players, monsters and players whose subtype is none of the six listed are
		/// pulled back to a legal point when their current point is illegal.
		/// </summary>
		protected void checkPositionInner(bool sortForce)
		{
			Vector3 pos = m_playerSprite.getPosition();

			if (sortForce || m_lastPosition.x != pos.x || m_lastPosition.y != pos.y )
			{
				if (getPlayerData().getType() == RoleData.RoleType.TYPE_STORY_PLAYER)
				{
					doAction(m_moveAction);
					
					m_lastPositionTemp.x = pos.x;
					m_lastPositionTemp.y = pos.y;
					m_lastPositionTemp.z = pos.z;
					setPosition(m_lastPositionTemp);
				}
				else if (m_enableKeyController
				         || getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER
				         || getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
				{
					if (getPlayerData().getSubType() != CopyItemConfig.ItemSubType.BARRIER_FUN_PRIZE
					    && getPlayerData().getSubType() != CopyItemConfig.ItemSubType.BARRIER_FUN_SELL
					    && getPlayerData().getSubType() != CopyItemConfig.ItemSubType.BREAKVIEW
					    && getPlayerData().getSubType() != CopyItemConfig.ItemSubType.BARRIER_FUN_RECOVER
					    && getPlayerData().getSubType() != CopyItemConfig.ItemSubType.BARRIER_LANDING
					    && getPlayerData().getSubType() != CopyItemConfig.ItemSubType.WATER_MAKE_HP)
					{
						Vector2 dest;
						dest = new Vector2();
						dest.x = pos.x;
						dest.y = pos.y;
						if (!isLegalMovePoint(dest))
						{
							if (getFlag() == 2)
							{
								m_dataMediator.setMoveXSpeed(-m_dataMediator.getMoveXSpeed());
							}
							
							// The fallback keeps as much of the move as it can. Example: a move
							// from (0,0) to (5,5) that lands on an illegal point tries (5,0), then
							// (0,5), then (0,0).
							Vector2 oldTry;
							oldTry = new Vector2();
							oldTry.x = pos.x;
							oldTry.y = m_lastPosition.y;
							if (!isLegalMovePoint(oldTry))
							{
								oldTry.x = m_lastPosition.x;
								oldTry.y = pos.y;
								if (!isLegalMovePoint(oldTry))
								{
									oldTry.x = m_lastPosition.x;
									oldTry.y = m_lastPosition.y;
									if (!isLegalMovePoint(oldTry))
									{
										getNearLegalBoundPoint(oldTry);
									}
								}
							}
							
							// Only a move that is in use, has a listener and runs in 2-param
							// control is stopped here. A monster in a movement state is first set
							// to state 0, then IDLE is entered, and the move either bounces or is
							// reported complete.
							if (m_moveAction.used && m_paramControlling
							    && m_moveAction.getActionEventListener() != null)
							{
								if (getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER)
								{
									if (getState() == PlayerStateDefine.RUN
										|| getState() == PlayerStateDefine.WALK
										|| getState() == PlayerStateDefine.VELOCITY_MOVE)
									{
										m_dataMediator.setState(0);
									}
								}

								m_stateActivityController.activeStateImmediately(PlayerStateDefine.IDLE, null);
								
								if (m_moveAction.needBounce)
								{
									Vector2 tmpPlayerPos;
									tmpPlayerPos = new Vector2();
									tmpPlayerPos.x = m_lastPosition.x;
									tmpPlayerPos.y = m_lastPosition.y;
									
									Vector2 dealPos;
									dealPos = new Vector2();
									dealPos.x = pos.x;
									dealPos.y = pos.y;
									
									// A result of 1 mirrors the destination on both axes, 2 on x
									// only and 3 on y only, about the legal point; any other
									// result leaves it unchanged. Example: dest.x 100 with
									// oldTry.x 80 becomes 80 - (100 - 80) = 60.
									int checkResult = isLegalMovePointByState(tmpPlayerPos, dealPos);
									
									if (checkResult == 1)
									{
										if (m_moveAction.dest.x > oldTry.x)
										{
											m_moveAction.dest.x = (int)(oldTry.x - (m_moveAction.dest.x - oldTry.x));
										}
										else if(m_moveAction.dest.x < oldTry.x)
										{
											m_moveAction.dest.x = (int)(oldTry.x + (oldTry.x - m_moveAction.dest.x));
										}
										
										if (m_moveAction.dest.y > oldTry.y)
										{
											m_moveAction.dest.y = (int)(oldTry.y - (m_moveAction.dest.y - oldTry.y));
										}
										else if(m_moveAction.dest.y < oldTry.y)
										{
											m_moveAction.dest.y = (int)(oldTry.y + (oldTry.y - m_moveAction.dest.y));
										}
									}
									else if (checkResult == 2)
									{
										if (m_moveAction.dest.x > oldTry.x)
										{
											m_moveAction.dest.x = (int)(oldTry.x - (m_moveAction.dest.x - oldTry.x));
										}
										else if(m_moveAction.dest.x < oldTry.x)
										{
											m_moveAction.dest.x = (int)(oldTry.x + (oldTry.x - m_moveAction.dest.x));
										}
									}
									else if (checkResult == 3)
									{
										if (m_moveAction.dest.y > oldTry.y)
										{
											m_moveAction.dest.y = (int)(oldTry.y - (m_moveAction.dest.y - oldTry.y));
										}
										else if(m_moveAction.dest.y < oldTry.y)
										{
											m_moveAction.dest.y = (int)(oldTry.y + (oldTry.y - m_moveAction.dest.y));
										}
									}
									
									// The mirrored destination is issued again as a fresh move on
									// the same action.
									doAction(m_moveAction);
								}
								else
								{
									m_moveAction.getActionEventListener().onActionCompleted(this,
									                                                                      m_moveAction);
								}
							}
							
							// The sprite is placed at the chosen legal x and y and keeps its
							// current z.
							m_lastPositionTemp.x = oldTry.x;
							m_lastPositionTemp.y = oldTry.y;
							m_lastPositionTemp.z = getPosition().z;
							setPosition(m_lastPositionTemp);
						}
					}
				}
			}
		}

		/// <summary>
		/// The listener is told about a switch to 2-param or 4-param control only when the flag
		/// really changes; calling again with the same value does nothing.
		/// </summary>
		protected void set2ParamController(bool state)
		{
			if (state != m_paramControlling)
			{
				if (m_controlModeEventListener != null)
				{
					if (state)
					{
						m_controlModeEventListener.onPlayControlModeChange(InputController.PLAYER_USE_2_PARAM_CONTROL);
					}
					else
					{
						m_controlModeEventListener.onPlayControlModeChange(InputController.PLAYER_USE_4_PARAM_CONTROL);
					}
				}
			
				m_paramControlling = state;
			}
		}
		
		/// <summary>
		/// Takes the main virtual key listener slot when it is empty or already held by this
		/// player; otherwise this player takes the second slot.
		/// </summary>
		protected void listenTarget()
		{
			IVirtualKeyEventListener mainKeyListener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
			if (mainKeyListener == null || (object)this == mainKeyListener)
			{
				ApplicationControllerCenter.getInstance().virtualKeyApplicationController().setVirtualKeyEventListener(this);
			}
			else
			{
				ApplicationControllerCenter.getInstance().virtualKeyApplicationController().setSecondVirtualKeyEventListener(this);
			}
		}
		
		protected void unlistenTarget()
		{
			ApplicationControllerCenter.getInstance().virtualKeyApplicationController().cancelVirtualKeyEventListener(this);
		}
		
		/// <summary>
		/// Per-frame update. Nothing runs without a visual object, or for an NPC whose object is
		/// inactive. Dummies update only the controller and the time state. Other players update
		/// protected-state timers, the controller, the time state and the angry state, then notify
		/// others of moves or apply pending idle positions, and in the city also sample position
		/// every half second.
		/// </summary>
		protected void updateStateInner(float deltaTime, float deltaTimeWithPause)
		{
			if (null == m_playerSprite.getVisualObject())
				return;

			processClosePlayerInfo();

			if (m_playerData.getType() == RoleData.RoleType.TYPE_NPC
			    && (!m_playerSprite.getVisualObject().activeSelf || !m_playerSprite.getVisualObject().activeInHierarchy))
			{
				return;
			}
			
			if (m_asDummy)
			{
				if (m_playerData.getType() == RoleData.RoleType.TYPE_STORY_PLAYER
				    || m_playerData.getType() == RoleData.RoleType.TYPE_DUMMY
				    || m_playerData.getType() == RoleData.RoleType.TYPE_NPC)
				{
					// Taken both before and after the update, so afterwards m_lastPosition already
					// equals the new sprite position.
					m_lastPosition = m_playerSprite.getPosition();
					m_stateActivityController.update(deltaTime);
					m_lastPosition = m_playerSprite.getPosition();
				}
				
				doUpdateTimeState(deltaTime);
			}
			else
			{
				// nCurrentState keeps the last nonzero state, so a frame that reports state 0
				// still uses the previous state for the sync decisions below.
				if (getState() != 0)
				{
					nCurrentState = getState();
				}
				// Unless m_protectedStateKeep holds, protected time grows by the pause-aware delta
				// once the state is no longer being entered. When it reaches m_protectedTime, the
				// WUDI or BaTi state is cancelled. Example: with m_protectedTime 3 and steps of
				// 0.5, it is cancelled on the sixth frame.
				if (!m_protectedStateKeep)
				{
					if (m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI)
					{
						if (!m_playerData.isEnterProtectedState())
						{
							m_playerData.setProtectedTime(m_playerData.protectedTime() + deltaTimeWithPause);
							if (m_playerData.protectedTime() >= m_protectedTime)
							{
								cancelWuDiState(false);
							}
						}
					}
					else if (m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_BATI)
					{
						if (!m_playerData.isEnterProtectedState())
						{
							m_playerData.setProtectedTime(m_playerData.protectedTime() + deltaTimeWithPause);
							if (m_playerData.protectedTime() >= m_protectedTime)
							{
								cancelBaTiState(false);
							}	
						}
					}
				}
				
				m_lastPosition = m_playerSprite.getPosition();
				
				// The controller advances with deltaTimeWithPause, while doUpdateTimeState and
				// updateCombo use deltaTime.
				m_stateActivityController.update(deltaTimeWithPause);
				
				Vector3 newPosition = m_playerSprite.getPosition();
				
				bool isPositionChanged = false;

				if (newPosition.x != m_lastPosition.x || newPosition.y != m_lastPosition.y
					|| newPosition.z != m_lastPosition.z)
				{
					isPositionChanged = true;
				}

				// The time state updates only outside the city for a living player with
				// m_needUpdateState. Otherwise, if m_deadUpdate is set, only the combo updates.
				if (!m_isInCity && isAlive() && m_needUpdateState)
				{
					doUpdateTimeState(deltaTime);
				}
				else if (m_deadUpdate)
				{
					updateCombo(deltaTime);
				}

				if (!isAlive() && m_playerData.getType() == RoleData.RoleType.TYPE_MONSTER
					&& m_dataMediator.ifExistAngryState() && m_angryState)
				{
					setLeaveAngryState(true);
				}
				
				if (isPositionChanged)
				{
					if (m_listener != null)
					{
						m_listener.onPositionUpdate(this, newPosition);
					}
					
					if (getID() == GameCommonInfo.MY_UID)
					{
						if (m_isInCity)
						{
							// direction is this frame's displacement, not a unit vector.
							PositionNotiVO posNoti = new PositionNotiVO();
							posNoti.position = newPosition;
							posNoti.direction = newPosition - m_lastPosition;
							ApplicationFacade.getInstance().SendNotification("MY_PLAYER_MOVE", posNoti);
						}
						
						if (m_moveEventListener != null)
						{
							m_moveEventListener.onHostPlayerMove(newPosition);
						}
					}
				}
				else if (!isSyncKeyMode() || BattleSyncSettings.FrameSyncMode != BattleSyncSettings.SyncMode.Server)
				{
					bool isDirectlyDisplay = (BattleSyncSettings.SyncMode.Direct == BattleSyncSettings.PositionSyncMode);
					if (isDirectlyDisplay && getState() != nCurrentState || getState() == PlayerStateDefine.IDLE)
					{
						// A sender whose last state was above IDLE sends its position.
						// VELOCITY_MOVE first sends a direct update with facing, and outside the
						// city the final update is marked as a stop.
						if (canNotifyPosition())
						{
							if (nCurrentState > PlayerStateDefine.IDLE)
							{
								if (nCurrentState == PlayerStateDefine.VELOCITY_MOVE)
								{
									Vector3 facingDirection = this.m_playerSprite.getVisualObject().transform.right;
									notifyPosition(getPosition(), true, true, false);
								}

								if (this.m_isInCity)
								{
									notifyPosition(newPosition, false, false, false, 1);
								}
								else
								{
									notifyPosition(newPosition, false, false, true);
								}
							}
						}
						else
						{
							// A receiver applies a pending idle position. A zero vector means none
							// is pending. Within a squared distance of 0.15 (about 0.39 units) it
							// snaps to the position and turns. Farther away it starts a RUN move
							// there. A pending turn alone is applied only while running.
							if (m_pendingIdlePosition.sqrMagnitude > 0.00001f)
							{
								if ((m_pendingIdlePosition - getPosition()).sqrMagnitude < 0.15f)
								{
									setSyncPosition(m_pendingIdlePosition, false);
									if (m_pendingDirection == GamePlayerState.TURN_RIGHT)
										turnRight();
									else
										turnLeft();
									m_pendingDirection = 0;
									m_pendingIdlePosition = Vector3.zero;
								}
								else
								{
									MoveAction move = new MoveAction();
									move.dest = m_pendingIdlePosition;
									move.directions = 2;
									move.moveState =(uint) PlayerStateDefine.RUN;
									doAction(move);
									m_pendingIdlePosition = Vector3.zero;
								}
							}
							else if (m_pendingDirection != 0 && nCurrentState == PlayerStateDefine.RUN)
							{
								if (m_pendingDirection == GamePlayerState.TURN_RIGHT)
									turnRight();
								else
									turnLeft();
								m_pendingDirection = 0;
							}
						}
					}
				}
				// In the city, moving players are sampled every 0.5 s of deltaTime. Only the local
				// player sends notifyPosition when its position changed. For every player, samples
				// with no change are counted in m_sameSyncPositionCount.
				if (m_isInCity)
				{
					if (getID() == GameCommonInfo.MY_UID)
					{
						if (nCurrentState == PlayerStateDefine.RUN
							|| nCurrentState == PlayerStateDefine.WALK
							|| nCurrentState == PlayerStateDefine.VELOCITY_MOVE)
						{
							bUpdateIdleState = true;
							fUpdateTime += deltaTime;
							if (fUpdateTime >= 0.5f)
							{
								if (nCurrentState == PlayerStateDefine.VELOCITY_MOVE)
								{
									if (m_lastSyncPosition.x != getPosition().x || m_lastSyncPosition.z != getPosition().z ||
										m_lastSyncPosition.y != getPosition().y)
									{
										notifyPosition(getPosition(), true, false, false);
										m_lastSyncPosition = getPosition();
										m_sameSyncPositionCount = 0;
									}
									else
									{
										m_sameSyncPositionCount ++;
									}
								}
								else
								{
									if (m_lastSyncPosition.x != newPosition.x || m_lastSyncPosition.z != newPosition.z ||
										m_lastSyncPosition.y != newPosition.y)
									{
										notifyPosition(newPosition, false, false, false);
										m_lastSyncPosition = newPosition;
										m_sameSyncPositionCount = 0;
									}
									else
									{
										m_sameSyncPositionCount ++;
									}
								}
								fUpdateTime = 0;
							}
						}
						else
						{
							fUpdateTime = 0;
						}
					}
					else
					{
						if (nCurrentState == PlayerStateDefine.RUN
							|| nCurrentState == PlayerStateDefine.WALK
							|| nCurrentState == PlayerStateDefine.VELOCITY_MOVE)
						{
							fUpdateTime += deltaTime;
							if (fUpdateTime >= 0.5f)
							{
								if (nCurrentState == PlayerStateDefine.VELOCITY_MOVE)
								{
									if (m_lastSyncPosition.x != getPosition().x || m_lastSyncPosition.z != getPosition().z ||
										m_lastSyncPosition.y != getPosition().y)
									{
										m_lastSyncPosition = getPosition();
										m_sameSyncPositionCount = 0;
									}
									else
									{
										m_sameSyncPositionCount ++;
									}
								}
								else
								{
									if (m_lastSyncPosition.x != newPosition.x || m_lastSyncPosition.z != newPosition.z ||
										m_lastSyncPosition.y != newPosition.y)
									{
										m_lastSyncPosition = newPosition;
										m_sameSyncPositionCount = 0;
									}
									else
									{
										m_sameSyncPositionCount ++;
									}
								}
								fUpdateTime = 0;
							}
						}
					}
					
					// Four unchanged samples in a row, about two seconds of moving without
					// displacement, end the local player's path finding or stop a remote player.
					// The count resets when this fires or when a change is seen.
					if (m_sameSyncPositionCount >= 4)
					{
						m_sameSyncPositionCount = 0;
						if (getID() == GameCommonInfo.MY_UID)
						{
							if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIND_PATH_NOW))
							{
								ApplicationFacade.getInstance().SendNotification("TRY_STOP_ALL_PATH_FIND");
							}
						}
						else
						{
							stopMove();
						}
					}
				}
			}
		}

		/// <summary>
		/// In sync key mode, notifying is never allowed under server frame sync. In host position
		/// sync, only the sync host may notify; otherwise only the local player may. Outside sync
		/// key mode, only the city, login city and skill demo scene types allow it.
		/// </summary>
		protected bool canNotifyPosition()
		{
			if (isSyncKeyMode())
			{
				if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
				{
					return false;
				}

				if (BattleSyncSettings.PositionSyncMode == BattleSyncSettings.SyncMode.Host)
				{
					if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
					{
						return true;
					}
					return false;
				}
				return getID() == GameCommonInfo.MY_UID;
			}
			if (m_isInCity)
			{
				int nSceneType = m_dataMediator.getSceneType();
				if (nSceneType == BaseCopyConfigData.TYPE_CITY
				    || nSceneType == SceneData.SCENE_TYPE_LOGINCITY
				    || nSceneType == SceneData.SCENE_TYPE_SKILLDEMO)
				{
					return true;
				}
			}
			return false;
		}

	    /// <summary>
	    /// Sends nothing after disposal or for roles other than TYPE_PLAYER. The move type comes
	    /// from forStop first, then directly, then replacedMoveType. With directions,
	    /// transform.right is sent as integers scaled by 1000, so (0.7071, 0, -0.7071) becomes
	    /// (707, 0, -707), and a type of -1 becomes sync walk.
	    /// </summary>
	    private void notifyPosition(Vector3 nowPosition, bool notifyDirections, bool directly, bool forStop, int replacedMoveType = -1)
		{
			if (m_isDisposed)
			{
				return;
			}
			
			if (RoleData.RoleType.TYPE_PLAYER != getPlayerData().getType())
			{
				return;
			}
			
			if (m_moveEventListener != null)
			{
					int moveType = replacedMoveType;
					if (forStop)
						moveType = EntityMove_MoveType.MOVE_TYPE_SYNC_STOP_MOVE;
					else if (directly)
						moveType = ProtoCommandDef.Player_Move_Directly;
 
					if (!notifyDirections)
						m_moveEventListener.onFightPlayerMove(this, nowPosition, isFaceRight() ? GamePlayerState.TURN_RIGHT : GamePlayerState.TURN_LEFT, moveType);
					else
					{
						if (null == m_playerSprite.getVisualObject())
						{
							return;
						}
						Vector3 facingDirection = m_playerSprite.getVisualObject().transform.right;
						if (moveType == -1)
							moveType = EntityMove_MoveType.MOVE_TYPE_SYNC_WALK;

						m_moveEventListener.onFightPlayerMove(this, nowPosition, GamePlayerState.TURN_RIGHT,
						    moveType,(int)(facingDirection.x * 1000),(int)(facingDirection.y * 1000),(int)(facingDirection.z * 1000));
					}
			}		
		}

		/// <summary>
		/// Only findType 1 is forwarded, and findType itself is passed as the third argument, where
		/// other calls pass a facing.
		/// </summary>
		public void onFindPath(Vector3 npcPos, int findType)
		{
			if (m_moveEventListener != null && findType == 1)
			{
			m_moveEventListener.onFightPlayerMove(this, npcPos, findType, EntityMove_MoveType.MOVE_TYPE_MOVE_TO);
			}
		}

		/// <summary>
		/// The landing id goes in the third argument and the landing index goes last. bLand selects
		/// the in-landing or out-landing move type.
		/// </summary>
		public void onLanding(bool bLand, int landingid, int landingIndex)
		{
			if (m_moveEventListener != null)
			{
			m_moveEventListener.onFightPlayerMove(this, getPosition(),
		                                                      landingid, (bLand ? EntityMove_MoveType.MOVE_TYPE_IN_LANDING : EntityMove_MoveType.MOVE_TYPE_OUT_LANDING),
		                                                      landingIndex);
			}
		}

		public void notifyTriggerLocalDo(int triggerId, int triggerCount, int randomSeed, bool isDoAction, bool isAppendParams, bool isDeactive)
		{
		}

		public void notifyTriggerGlobalDo(int triggerId, int triggerCount, int triggerSrc, int randomSeed, bool withoutPlayer)
		{
		}

		public void syncTriggerAction(SceneTriggerPoint point, int triggerType)
		{
		}

		/// <summary>
		/// Sends the current position as a direct move with 0 as the third argument.
		/// </summary>
		public void syncCurrentPosition()
		{
				if (m_moveEventListener != null)
				{
					m_moveEventListener.onFightPlayerMove(this, getPosition(), 0, ProtoCommandDef.Player_Move_Directly);
				}
		}

		/// <summary>
		/// This player is the sync host when alone in a team, or when it is the captain of a team
		/// with more than one member. With no team members it is not the host.
		/// </summary>
		public bool isSyncHost()
		{
			int teamCount = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberCount();
			if (teamCount > 0)
			{
				if (teamCount > 1)
				{
					return ApplicationControllerCenter.getInstance().teamController.getTeamCaptain() == getID();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the controller to vec unless a sprite exists, forceAdd is false and the controller
		/// lists behaviors that the sprite has no animation for. A controller with an empty
		/// behavior list is always added. lActions and bFindAnimation are fields used as scratch
		/// for this check.
		/// </summary>
		protected void initStateController(IActivityStateController controller, List<IActivityStateController> vec,
		                                   bool forceAdd = false)
		{
			if (m_playerSprite != null && !forceAdd)
			{
				lActions = controller.getBeaBehaviors();
				if (lActions.Count > 0)
				{
					bFindAnimation = false;
					for (int i = 0, iLen = lActions.Count; i < iLen; ++i )
					{
						if (m_playerSprite.hasAnimation(lActions[i]))
						{
							bFindAnimation = true;
							break;
						}
					}
					if (!bFindAnimation)
					{
						return;
					}
				}
				
			}
			
			vec.Add(controller);
		}
		
		protected void cityAnimations()
		{
		}
		
		protected void copyAnimations()
		{
		}
		
		/// <summary>
		/// updateStateInner reads this flag to decide whether doUpdateTimeState runs outside the
		/// city.
		/// </summary>
		protected void setUpdateState(bool needUpdate)
		{
			m_needUpdateState = needUpdate;
		}
	};
}
