/*
 * Manages a fighter's skill cooldowns, MP costs, protected states (BATI, WUDI, CD) and monster
 * anger, and wires state controllers to this player. A per-frame call to doUpdateTimeState runs
 * updateTimeState, which advances the cooldown records for players and anger checks for monsters.
 * The release methods are the gate before a skill fires: each checks and then starts the matching
 * cooldown record that the update methods later count down and report to m_listener. Protected
 * states and anger share the renderer outline, so setting or cancelling one redraws materials, and
 * leaving anger re-applies any kept protected state. m_protectedStateKeep locks the protected
 * state against setProtectedState until setProtectedStateKeep clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.buff;

namespace CyviDor
{
	public partial class SGamePlayer : IPlayerSpriteEventListener,  IPlayerSpriteFollowEventListener, IVirtualKeyEventListener, ISkillAttackEventReceiver,
		IPlayerParamsControlEventListener, IPlayerStateChangeEventListener, IFightActionEventListener, IFightPlayer, IMoveBoundProvider
	{
		//------------------------------------------------------------------------------------------
		// Injection method.
		//------------------------------------------------------------------------------------------
		protected void registerStateControllers(List<IActivityStateController> vec, IActivityController activityController)
		{
			IActivityStateController stateControl;
			int count = vec.Count;
			// Each controller is checked against three optional interfaces and gets this player as
			// skill-attack receiver, params listener or move-bound provider as it implements them.
			// The wiring is done before registration, so a controller already has its callbacks
			// when the activity controller first uses it.
			for(int i = 0;i < count; ++i) {
				stateControl = vec[i];
				var isSender = stateControl as ISkillAttackEventSender;
				var isPlayerParamsControl = stateControl as IPlayerParamsControlAbility;
				var isMoveBoundInjector = stateControl as IMoveBoundInjector;
				
				if(isSender != null) {
					isSender.setSkillAttackEventReceiver(this);
				}
				if(isPlayerParamsControl != null) {
					isPlayerParamsControl.setPlayerParamsControlEventListener(this);
				}
				if(isMoveBoundInjector != null) {
					isMoveBoundInjector.setMoveBoundProvider(this);
				}
				// Registration happens for every controller, whether or not it matched any of the
				// three interfaces.
				activityController.registerActivityStateController(stateControl);
			}
		}
		/// <summary>
		/// Mirrors registerStateControllers: each callback set there is set back to null before the
		/// controller is unregistered. The casts store each matched controller in pSkillSender,
		/// pPlayerParamsControlAbility or pMoveBoundInjector, so after the loop those fields hold
		/// the last matching controller of each kind.
		/// </summary>
		protected void unregisterStateControllers(List<IActivityStateController> vec, IActivityController activityController)
		{
			IActivityStateController stateControl;
			int count = vec.Count;
			for(int i = 0;i < count; ++i) {
				stateControl = vec[i];
				var isSender = stateControl as ISkillAttackEventSender;
				var isPlayerParamsControl = stateControl as IPlayerParamsControlAbility;
				var isMoveBoundInjector = stateControl as IMoveBoundInjector;
				if(isSender != null) {
					pSkillSender = (ISkillAttackEventSender)isSender;
					if(pSkillSender != null)
						pSkillSender.setSkillAttackEventReceiver(null);
				}
				if(isPlayerParamsControl != null) {
					pPlayerParamsControlAbility = (IPlayerParamsControlAbility)isPlayerParamsControl;
					if(pPlayerParamsControlAbility != null)
						pPlayerParamsControlAbility.setPlayerParamsControlEventListener(null);
				}
				if(isMoveBoundInjector != null) {
					pMoveBoundInjector = (IMoveBoundInjector)isMoveBoundInjector;
					if(pMoveBoundInjector != null)
						pMoveBoundInjector.setMoveBoundProvider(null);
				}
				activityController.unregisterActivityStateController(stateControl);
			}
		}
		//------------------------------------------------------------------------------------------
		// Sound.
		//------------------------------------------------------------------------------------------
		protected void playSkillSoundBySkillID(int skillID)
		{
		}
		protected void stopPlaySound()
		{
		}
		protected void stopAllPlaySound()
		{
		}
		
		//////////////////밑에 새로작성한 상태관리처리.///////////////////
		protected void setBaTiState()
		{
			// The protected state is stored first, so the BATI state holds even when one of the
			// early returns below skips the visual change.
			m_playerData.setProtectedTime(0);
			m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_BATI);
			// While anger is shown, the anger look owns the outline and is left alone.
			if(isAngryState() && m_dataMediator.needShowAngryState()) 					
				return;
			if(null == m_playerSprite.getPlayerScript().mainRender) 
				return;
			
			// Switches to the outline shader, then paints a red outline of width 0.02 on the
			// single material or on every material of a multi-material renderer.
			m_playerSprite.set2OutlineShader();
			
			if(m_playerSprite.getPlayerScript().mainRender.materials.Length == 1)
			{
				m_playerSprite.getPlayerScript().mainRender.material.SetColor("_OutlineColor", Color.red);	
				m_playerSprite.getPlayerScript().mainRender.material.SetFloat("_Outline", 0.02f);
			}
			else
			{
				int count = m_playerSprite.getPlayerScript().mainRender.materials.Length;
				for(int i = 0; i < count; ++i)
				{
					var tempOne = m_playerSprite.getPlayerScript().mainRender.materials[i];
					tempOne.SetColor("_OutlineColor", Color.red);	
					tempOne.SetFloat("_Outline", 0.02f);
				}
			}
		}
		
		/// <summary>
		/// The outline is reset only when the stored state was BATI. With force set, the state is
		/// set to NONE and the default outline is restored whatever the stored state was, which
		/// lets callers clear a look that no longer matches the stored state.
		/// </summary>
		protected void cancelBaTiState(bool force = false)
		{
			m_playerData.setProtectedTime(0);

			// Dummies and shown anger keep their look; only the stored state changes for them.
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_BATI) {
				m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_NONE);
				if(isDummy() == false) {
					if(isAngryState() && m_dataMediator.needShowAngryState())		
						return;
					if(null == m_playerSprite.getPlayerScript().mainRender)
						return;
					
					m_playerSprite.set2DefaultShader();
					
					if(m_playerSprite.getPlayerScript().mainRender.materials.Length == 1) {
						m_playerSprite.getPlayerScript().mainRender.material.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
						m_playerSprite.getPlayerScript().mainRender.material.SetFloat("_Outline", m_playerSprite.m_fInitOutline);					
					} else {
						int count = m_playerSprite.getPlayerScript().mainRender.materials.Length;
						for(int i = 0; i < count; ++i) {
							var tempOne = m_playerSprite.getPlayerScript().mainRender.materials[i];
							tempOne.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
							tempOne.SetFloat("_Outline", m_playerSprite.m_fInitOutline);
						}
					}
				}
			}
			
			// This branch also checks getPlayerScript() for null before touching its renderer,
			// unlike the branch above.
			if(force) {
				m_playerData.setProtectedTime(0);
				m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_NONE);
				if(isDummy() == false) {
					if(isAngryState() && m_dataMediator.needShowAngryState())		
						return;
					
					if(null == m_playerSprite.getPlayerScript() || null == m_playerSprite.getPlayerScript().mainRender)
						return;
					
					m_playerSprite.set2DefaultShader();
					
					if(m_playerSprite.getPlayerScript().mainRender.materials.Length == 1) {
						m_playerSprite.getPlayerScript().mainRender.material.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
						m_playerSprite.getPlayerScript().mainRender.material.SetFloat("_Outline", m_playerSprite.m_fInitOutline);					
					} else {
						int count = m_playerSprite.getPlayerScript().mainRender.materials.Length;
						for(int i = 0; i < count; ++i) {
							var tempOne = m_playerSprite.getPlayerScript().mainRender.materials[i];
							tempOne.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
							tempOne.SetFloat("_Outline", m_playerSprite.m_fInitOutline);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Works like setBaTiState but with a green outline. The look is skipped for dummies and
		/// for any anger state, even when the data mediator does not show anger.
		/// </summary>
		protected void setWuDiState()
		{
			m_playerData.setProtectedTime(0);
			m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_WUDI);
			if(isDummy() || isAngryState())					
				return;
			if(null == m_playerSprite.getPlayerScript().mainRender) 
				return;
			
			m_playerSprite.set2OutlineShader();
			
			if(m_playerSprite.getPlayerScript().mainRender.materials.Length == 1) {
				m_playerSprite.getPlayerScript().mainRender.material.SetColor("_OutlineColor", Color.green);	
				m_playerSprite.getPlayerScript().mainRender.material.SetFloat("_Outline", 0.02f);
			} else {
				int count = m_playerSprite.getPlayerScript().mainRender.materials.Length;
				for(int i = 0; i < count; ++i) {
					var tempOne = m_playerSprite.getPlayerScript().mainRender.materials[i];
					tempOne.SetColor("_OutlineColor", Color.green);	
					tempOne.SetFloat("_Outline", 0.02f);
				}
			}
		}
		
		/// <summary>
		/// Same shape as cancelBaTiState for the WUDI state: the outline goes back to the sprite's
		/// initial color and width only when the state was WUDI, or unconditionally with force, and
		/// never for dummies or angry players.
		/// </summary>
		protected void cancelWuDiState(bool force = false)
		{
			m_playerData.setProtectedTime(0);
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI) {
				m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_NONE);
				if(isDummy() == false && isAngryState() == false) {
					if(null == m_playerSprite.getPlayerScript().mainRender) 
						return;
					
					m_playerSprite.set2DefaultShader();
					
					if(m_playerSprite.getPlayerScript().mainRender.materials.Length == 1) {
						m_playerSprite.getPlayerScript().mainRender.material.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
						m_playerSprite.getPlayerScript().mainRender.material.SetFloat("_Outline", m_playerSprite.m_fInitOutline);					
					} else {
						int count = m_playerSprite.getPlayerScript().mainRender.materials.Length;
						for(int i = 0; i < count; ++i) {
							var tempOne = m_playerSprite.getPlayerScript().mainRender.materials[i];
							tempOne.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
							tempOne.SetFloat("_Outline", m_playerSprite.m_fInitOutline);
						}
					}
				}
			}
			
			if(force) {
				m_playerData.setProtectedTime(0);
				m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_NONE);
				// Repeats the reset above whether or not it already ran, so a forced cancel always
				// leaves the state NONE.
				if(isDummy() == false && isAngryState() == false) {
					if(null == m_playerSprite.getPlayerScript() || null == m_playerSprite.getPlayerScript().mainRender)
						return;
					
					m_playerSprite.set2DefaultShader();
					
					if(m_playerSprite.getPlayerScript().mainRender.materials.Length == 1) {
						m_playerSprite.getPlayerScript().mainRender.material.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
						m_playerSprite.getPlayerScript().mainRender.material.SetFloat("_Outline", m_playerSprite.m_fInitOutline);					
					} else {
						int count = m_playerSprite.getPlayerScript().mainRender.materials.Length;
						for(int i = 0; i < count; ++i) {
							var tempOne = m_playerSprite.getPlayerScript().mainRender.materials[i];
							tempOne.SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
							tempOne.SetFloat("_Outline", m_playerSprite.m_fInitOutline);
						}
					}
				}
			}
		}
		
		protected void setBrightState()
		{
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_CD)					
				return;
		}
		protected void cancelBrightState()
		{
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_CD)					
				return;	
		}
		// CD saved...
		public void setCDState()
		{
			// The CD protected state has no visual effect; only the stored state and timer change.
			m_playerData.setProtectedTime(0);
			m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_CD);
		}
		/// <summary>
		/// The state is cleared only when it is CD, so calling this while in BATI or WUDI leaves
		/// that state in place and just zeroes the protected time.
		/// </summary>
		public void cancelCDState()
		{
			m_playerData.setProtectedTime(0);
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_CD) {
				m_playerData.setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_NONE);
			}
		}
		public float getAngryAttackAddi()
		{
			return m_dataMediator.getAngryAttackAddi();
		}
		/// <summary>
		/// m_angryState turns true as soon as setAngryState runs, while the data mediator's
		/// angryState and the angry look may follow later, after the anger action completes.
		/// </summary>
		public bool isAngryState()
		{
			return m_angryState;
		}
		public void setAngryReadyState(bool v)
		{
			m_angryReadyState = v;
		}
		/// <summary>
		/// Applies the anger look and tells the rest of the game through the
		/// ENTER_BATTLE_ANGRY_STATE notification with true. The script's setAngry is called only
		/// when a main renderer exists, but the mediator flag and notification are always set.
		/// </summary>
		protected void setEnterAngryState()
		{
			m_dataMediator.angryState = true;
			if(null != m_playerSprite.getPlayerScript().mainRender) {
				m_playerSprite.getPlayerScript().setAngry(true);
			}
			ApplicationFacade.getInstance().SendNotification("ENTER_BATTLE_ANGRY_STATE", true);
		}
		
		/// <summary>
		/// Clears the ready flag, this player's flag and the mediator flag before the look is
		/// restored, so a later updateAngryState sees a calm player.
		/// </summary>
		protected void setLeaveAngryState(bool keepState = false)
		{
			setAngryReadyState(false);
			m_angryState = false;
			m_dataMediator.angryState = false;
			// keepState leaves the current outline alone; otherwise every material gets the
			// sprite's initial outline color and width.
			if(!keepState && !isDummy() && null != m_playerSprite.getPlayerScript().mainRender) {
				m_playerSprite.set2DefaultShader();	
				int count = m_playerSprite.getPlayerScript().mainRender.materials.Length;
				for(int i = 0; i< count; ++i) {
					m_playerSprite.getPlayerScript().mainRender.materials[i].SetColor("_OutlineColor", m_playerSprite.m_cInitOutlineColor);	
					m_playerSprite.getPlayerScript().mainRender.materials[i].SetFloat("_Outline", m_playerSprite.m_fInitOutline);	
				}
			}
			ApplicationFacade.getInstance().SendNotification("ENTER_BATTLE_ANGRY_STATE", false);
			// Leaving anger replaced the outline, so a kept protected state is forced back on to
			// redraw its BATI or WUDI outline.
			if(m_protectedStateKeep) {
				setProtectedStateKeep(m_playerData.getProtectedState(), true);
			}
		}
		/// <summary>
		/// Hands out the one cached DoBehaviorAction, reset before reuse, so every call returns the
		/// same instance and only one behavior action from here should be pending at a time.
		/// </summary>
		private DoBehaviorAction getBehaviorAction()
		{
			if(tempAction == null)
				tempAction = new DoBehaviorAction();
			else
				tempAction.reset();
			return tempAction;
		}
		/// <summary>
		/// Does nothing when already angry. With anger shown, this player's AI is switched off and
		/// behavior 3027 is played with this player as listener; the look and the AI come back in
		/// onActionCompleted. Without shown anger only the mediator flag is set.
		/// </summary>
		public void setAngryState()
		{
			if(!m_angryState) {
				m_angryState = true;
				if(m_dataMediator.needShowAngryState()) {
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(m_playerData.uniqueID, false);
					DoBehaviorAction action = getBehaviorAction();
					action.behaviorId = 3027;
					action.loop = false;
					action.setActionEventListener(this);
					doAction(action);
				}
				else {
					m_dataMediator.angryState = true;
				}
			}
		}
		/// <summary>
		/// Only a completed DoBehaviorAction with behavior 3027 counts; it finishes the sequence
		/// started in setAngryState by applying the anger look and turning the AI back on.
		/// </summary>
		public void onActionCompleted(IFightPlayer player, IFightAction action = null)
		{
			if(action is DoBehaviorAction && (action as DoBehaviorAction).behaviorId == 3027) 
			{
				setEnterAngryState();		
				ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(m_playerData.uniqueID, true);
			}
		}
		public void cancelAngryState()
		{
			if(m_angryState)
				setLeaveAngryState();
		}
		public void setTalkable(bool isTalkable)
		{
		}

		
		//////////////////
		protected void updateSkillCDInfo(float deltaTime)
		{
			// SkillCDInfo is a reference type (info starts as null in releaseSkill), so changes
			// made through info update the list entries themselves.
			bool needNotify = false;
			
			SkillCDInfo info;
			int count = m_cdSkillIDList.Count;
			for(int i = 0; i < count; ++i) {
				info = m_cdSkillIDList[i];
				if(info.cd) {
					info.currentTime += deltaTime;
					needNotify = true;
				}
				
				// mpEnough is flipped only on a change, so MP alone notifies only when a skill
				// crosses its cost. Example: cost 20, MP drops from 25 to 15, mpEnough becomes
				// false and the listener hears of it once.
				if(info.costMP > m_playerData.getCurrentMP()) {
					if(info.mpEnough) {
						info.mpEnough = false;
						needNotify = true;
					}
				} else {
					if(info.mpEnough == false) {
						info.mpEnough = true;
						needNotify = true;
					}
				}
			}
			
			// Any running cooldown sets needNotify, so expiry is checked in the same frame as the
			// time step and the listener is called every frame while a skill is cooling. Example:
			// cdTime 5, currentTime 4.98, deltaTime 0.03 gives 5.01, which ends the cooldown and
			// resets the time to 0.
			if(needNotify) {
				for(int i = 0; i < count; ++i) {
					info = m_cdSkillIDList[i];
					if(info.cd && info.currentTime >= info.cdTime) {
						info.currentTime = 0;
						info.cd = false;
					}
				}
				if(null != m_listener) {
					m_listener.onCDChange(this, m_cdSkillIDList);
				}
			}
		}
		
		/// <summary>
		/// The unique skill has no timer; it is ready only when current SP equals max SP exactly,
		/// and the listener hears only of changes in that readiness. A skillID of -1 turns the
		/// check off.
		/// </summary>
		protected void updateUniqueSkillCDInfo(float deltaTime)
		{
			if(m_uniqueSkillInfo.skillID != -1) {
				if(m_uniqueSkillInfo.spEnough == false) {
					// Change to current max is mylimit...20111126.
					if(m_playerData.getCurrentSP() == m_playerData.getSP()) {
						m_uniqueSkillInfo.spEnough = true;
						if(null != m_listener) {
							m_listener.onUniqueCDChange(this, m_uniqueSkillInfo);
						}
					}
				} else {
					if(m_uniqueSkillInfo.spEnough &&  m_playerData.getCurrentSP() != m_playerData.getSP()) {
						m_uniqueSkillInfo.spEnough = false;
							if(null != m_listener) {
							m_listener.onUniqueCDChange(this, m_uniqueSkillInfo);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// skillID stays at or below zero until releaseCallSkill first sets it, so no timing runs
		/// before the first call skill. Expiry is checked before the time step, so the cooldown
		/// ends one frame after currentTime reaches cdTime, and the listener is called on every
		/// cooling frame, that last one included.
		/// </summary>
		protected void updateCallSkillCDInfo(float deltaTime)
		{
			if(m_callSkillCDInfo.skillID <= 0) {
				return;
			}
			
			if(m_callSkillCDInfo.cd) {
				if(m_callSkillCDInfo.currentTime >= m_callSkillCDInfo.cdTime) { // 冷却时间到.
					m_callSkillCDInfo.currentTime = 0;
					m_callSkillCDInfo.cd = false;
				} else {
					m_callSkillCDInfo.currentTime += deltaTime;
				}
				if(null != m_listener) {
					m_listener.onCallSkillCDChange(this, m_callSkillCDInfo);
				}
			}
		}
		
		/// <summary>
		/// Same timing as the call-skill cooldown, skipped in editor mode or when the mediator
		/// reports no current magic skill.
		/// </summary>
		protected void updateMagicSkillCDInfo(float deltaTime)
		{
			if(GameCommonInfo.bGameEditor)
				return;
			
			if(m_dataMediator.getCurrentMagicSkill() <= 0) {
				return;
			}
			if(m_magicSkillCDInfo.cd) {
				if(m_magicSkillCDInfo.currentTime >= m_magicSkillCDInfo.cdTime) { // 冷却时间到.
					m_magicSkillCDInfo.currentTime = 0;
					m_magicSkillCDInfo.cd = false;
				} else {
					m_magicSkillCDInfo.currentTime += deltaTime;
				}
				if(null != m_listener) {
					m_listener.onMagicSkillCDChange(this, m_magicSkillCDInfo);
				}
			}
		}
		/// <summary>
		/// Same timing as the magic-skill cooldown; the dodge skill from the data mediator must be
		/// above zero.
		/// </summary>
		protected void updateDodgeSkillCDInfo(float deltaTime)
		{
			if(GameCommonInfo.bGameEditor)
				return;
			
			// 是否具备该技能.
			if(m_dataMediator.getDodgeSkill() <= 0) {
				return;
			}  
			if(m_dodgeSkillCDInfo.cd) {
				if(m_dodgeSkillCDInfo.currentTime >= m_dodgeSkillCDInfo.cdTime) { // 冷却时间到.
					m_dodgeSkillCDInfo.currentTime = 0;
					m_dodgeSkillCDInfo.cd = false;
				} else {
					m_dodgeSkillCDInfo.currentTime += deltaTime;
				}
				if(null != m_listener) {
					m_listener.onDodgeSkillCDChange(this, m_dodgeSkillCDInfo);
				}
			}
		}
		/// <summary>
		/// Runs for monsters only, and only when their config has an anger state and HP is not
		/// full. One frame can arm the ready flag; a later frame acts on it only in states 1, 2 or
		/// 4, so the anger action does not cut into other actions.
		/// </summary>
		protected void updateAngryState(float deltaTime)
		{
			// check has angry state.
			if(m_dataMediator.ifExistAngryState()) {
				float cHP = m_playerData.getCurrentHP();
				float HP = m_playerData.getHP();
				
				// current angry.
				if(cHP != HP) {
					// HP as a percentage: 300 of 1000 HP gives 30, which the mediator tests
					// against its anger rates.
					float rate = cHP/HP*100;
					int angryIndex = m_dataMediator.getCurrentAngryIndex();
					
					// The rate test runs only while not ready, so a ready monster goes on to the
					// state check below on the next frames.
					if(!m_angryReadyState && m_dataMediator.isInAngryRateAndMove(rate) ) { // enter need angry action = true;
						if(!isAngryState())
							setAngryReadyState(true);
					} else if(m_angryReadyState) {
						if(m_playerData.getType() == RoleData.RoleType.TYPE_MONSTER) {	    // 怪物处理.
							uint state = m_dataMediator.getState();
							uint lastState = m_dataMediator.getLastState();
							
							// When the state is not one of these, the flag stays set and the check
							// repeats next frame.
							if(state == 1 || 
								state == 2 ||
								state == 4)		// Only do when state is idle or move?
							{
								// Hack code, for current action will interrupt angry action...20120625.
								setAngryState();
								m_angryReadyState = false;
							}
						}
					} else {
						// Reached when not ready and the rate is outside the anger range, so anger
						// ends once HP leaves that range.
						cancelAngryState();
					}		
				}
			}
		}
		
		/// <summary>
		/// Players get MP regen, combo and all five cooldown updates; monsters get only the anger
		/// check. Damage recovery runs for every type, NPCs included.
		/// </summary>
		protected void updateTimeState(float deltaTime)
		{
			if(m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER) {
				recoverMP(deltaTime);
				updateCombo(deltaTime);
				updateSkillCDInfo(deltaTime);
				updateUniqueSkillCDInfo(deltaTime);
				updateCallSkillCDInfo(deltaTime);
				updateMagicSkillCDInfo(deltaTime);
				updateDodgeSkillCDInfo(deltaTime);
			} else if(m_playerData.getType() == RoleData.RoleType.TYPE_MONSTER) {
				updateAngryState(deltaTime);
			}
			// Runs last for every role type, after the player or monster updates above.
			recoverDamageValue(deltaTime);
		}
		
		/// <summary>
		/// Dead players or ones with m_needUpdateState off get no time updates, so their cooldowns
		/// stay frozen.
		/// </summary>
		protected void doUpdateTimeState(float deltaTime)
		{
			if(isAlive() && m_needUpdateState) {
				updateTimeState(deltaTime);
			}    
		}
		
		/// <summary>
		/// Positive regen only applies below max HP, while negative regen drains at any HP. The
		/// amount is the rate per second times the frame time, e.g. 20 times 0.05 gives 1.
		/// </summary>
		protected void recoverHP(float deltaTime)
		{
			int recoverValue = m_playerData.hpRecover();
			if(recoverValue > 0) {
				if(m_playerData.getCurrentHP() < m_playerData.getHP()) {
					changePlayerHP(recoverValue * deltaTime, false, false);
				}
			} else if(recoverValue < 0){
				changePlayerHP(recoverValue * deltaTime, false, false);
			}
		}
		
		/// <summary>
		/// Same rule as recoverHP, applied to SP.
		/// </summary>
		protected void recoverSP(float deltaTime)
		{
			int recoverValue = m_playerData.spRecover();
			if(recoverValue > 0) {
				if(m_playerData.getCurrentSP() < m_playerData.getSP()) {
					changePlayerSP(recoverValue * deltaTime, false);
				}
			} else if(recoverValue < 0){
				changePlayerSP(recoverValue * deltaTime, false);
			}
		}
		
		/// <summary>
		/// Only positive regen applies, and only below max MP. Fractional regen builds up in the
		/// player data's temp MP pool and only whole points are moved into current MP.
		/// </summary>
		protected void recoverMP(float deltaTime)
		{
			float recoverValue = m_playerData.mpRecover();
			if(recoverValue > 0) {
				if(m_playerData.getCurrentMP() < m_playerData.getMP()) {
					m_playerData.increaseTempMPRecover(recoverValue * deltaTime);
					// Example: regen 3 per second at 0.1-second frames adds 0.3 per frame; on the
					// fourth frame the pool holds 1.2, so 1 MP is granted and 0.2 stays for later
					// frames.
					int changeValue = (int)m_playerData.tempMPRecover();
					if(changeValue > 0) {
			            m_playerData.increaseTempMPRecover(-changeValue);	
						changePlayerMP(changeValue, true);
					}
				}
			}
		}
		
		//-------------------------------------------------------------------
		// Release skill via skill id.
		//-------------------------------------------------------------------
		protected bool releaseSkill(int skillID)
		{
			// 正在魂灵地图中.
			if(GameCommonInfo.bGameEditor) 
				return true;
			
			// Monsters and NPCs skip the check, as only player skills carry MP costs and cooldowns
			// here.
			if(m_playerData.getType() != RoleData.RoleType.TYPE_PLAYER)	
				return true;
			
			// Finds the first record with a matching skill; the skill can fire when it is not
			// cooling and MP covers the cost. Firing starts the cooldown, takes the MP, keeps it
			// at zero or above and reports the data. A skill with no record is allowed.
			SkillCDInfo info = null;
			int count = m_cdSkillIDList.Count;
			for(int i = 0; i < count; ++i) {
				info = m_cdSkillIDList[i];
				if(info.compareSkillID(skillID)) {
					// A cooling skill or short MP returns false without touching MP or the timer.
					if(!info.cd && m_playerData.getCurrentMP() >= info.costMP) {
						info.cd = true;
						info.currentTime = 0;
						m_playerData.setCurrentMP(m_playerData.getCurrentMP() - info.costMP);
						// Add 20121003.
						m_playerData.setCurrentMP((m_playerData.getCurrentMP() > 0) ? m_playerData.getCurrentMP() : 0);
						if(null != m_listener) {
							m_listener.onDataChange(this, m_playerData);
						}
						return true;
					} else {
						return false;
					}
				}
			}
			// no cd type..20120417..??
			return true;
		}
		
		
		/// <summary>
		/// Same rule as releaseSkill for the single dodge record; a skill ID that does not match it
		/// is allowed.
		/// </summary>
		protected bool releaseDodgeSkill(int skillID)
		{
			// 正在魂灵地图中.
			if(GameCommonInfo.bGameEditor) 
				return true;
			
			if(m_playerData.getType() != RoleData.RoleType.TYPE_PLAYER)	
				return true;
			
			// Check the skill state...
			if(m_dodgeSkillCDInfo.compareSkillID(skillID)) {
				if(!m_dodgeSkillCDInfo.cd && m_playerData.getCurrentMP() >= m_dodgeSkillCDInfo.costMP) {
					m_dodgeSkillCDInfo.cd = true;
					m_dodgeSkillCDInfo.currentTime = 0;
					m_playerData.setCurrentMP(m_playerData.getCurrentMP() - m_dodgeSkillCDInfo.costMP);
					// Add 20121003.
					m_playerData.setCurrentMP((m_playerData.getCurrentMP() > 0) ? m_playerData.getCurrentMP() : 0);
					if(null != m_listener) {
						m_listener.onDataChange(this, m_playerData);
					}
					return true;
				} else {
					return false;
				}
			}
			// no cd type..20120417..??
			return true;
		}
		
		/// <summary>
		/// Setting state 1 marks the unique skill as used; SP is not spent here, so spEnough stays
		/// true until SP falls below max.
		/// </summary>
		protected bool releaseUniqueSkill(int skillID)
		{
			// 正在魂灵地图中.
			if(GameCommonInfo.bGameEditor) 
				return true;
			
			// As uniquSkill not useful in soul map, fixup this!!!20121023
			if(GameCommonInfo.bBigSkillMode)
				return true;
			
			// Any other skill ID, or SP below max, is refused.
			if(skillID == m_uniqueSkillInfo.skillID && m_uniqueSkillInfo.spEnough) {
				m_uniqueSkillInfo.state = 1;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Unlike the other release methods, non-players are refused and not passed. The skill must
		/// be the mediator's current call skill and not cooling.
		/// </summary>
		protected bool releaseCallSkill(int skillID)
		{
			if(m_playerData.getType() != RoleData.RoleType.TYPE_PLAYER) {	// 仅指主角
				return false;
			}
			
			// 在魂灵地图
			if(GameCommonInfo.bGameEditor) {
				return true;
			}
			
			// The index into the mediator's call-skill list is not changed here.
			if(m_dataMediator.getCurrentCallSkill() != skillID) {
				return false;
			}
			
			if(m_callSkillCDInfo.cd){
				return false;
			}
			
			m_callSkillCDInfo.skillID = skillID;
			m_callSkillCDInfo.mpEnough = true;
			// For any call skill but the last in the list the cooldown starts from zero. For the
			// last one currentTime is set to cdTime, so the next updateCallSkillCDInfo ends the
			// cooldown at once; with three call skills, index 2 gets no wait.
			m_callSkillCDInfo.cd = true; //进CD.
			
			// 处理第一次时间.
			if(m_dataMediator.getCurrentCallSkillIndex() < m_dataMediator.getCallSkillList().Count - 1) {
				m_callSkillCDInfo.currentTime = 0;
			} else {
				// add hack...
				m_callSkillCDInfo.currentTime = m_callSkillCDInfo.cdTime;
			}	
			
			return true;
		}	
		/// <summary>
		/// Same as releaseCallSkill without the last-in-list case: the cooldown always starts from
		/// zero and no MP is taken.
		/// </summary>
		protected bool releaseMagicSkill(int skillID)
		{
			if(m_playerData.getType() != RoleData.RoleType.TYPE_PLAYER) {	// 仅指主角
				return false;
			}
			// 在魂灵地图不检测.
			if(GameCommonInfo.bGameEditor) 
				return true;
			
			if(m_dataMediator.getCurrentMagicSkill() != skillID) {
				return false;
			}
			
			if(m_magicSkillCDInfo.cd) {
				return false;
			}
				
			m_magicSkillCDInfo.skillID = skillID;
			m_magicSkillCDInfo.mpEnough = true;
			m_magicSkillCDInfo.cd = true;
			m_magicSkillCDInfo.currentTime = 0;
			
			return true;
		}
		
		////////////////////////////////////////////////////////////////////////////////////////
		protected void addSkillCDInfo(int skillID)
		{
			// A skill with no config data gets no record and is then allowed freely by
			// releaseSkill.
			SkillInfoConfigData skillInfoConfigData = ConfigDataManagerCenter.getInstance().getData(1, skillID) as SkillInfoConfigData;
			if(null == skillInfoConfigData) {
				return;
			}
			
			SkillCDInfo info = new SkillCDInfo();
			info.cd = false;
			
			// The skill-CD discount buff removes cdTime times the buff value over 10000.
			float cdTime = skillInfoConfigData.cdTime();
			
			// Sub cd calc, add 20121125.
			float delta = cdTime * (m_playerData.getBuffValueByType(kBuffFuncType.kBuffFuncType_SkillCDDiscount) / 10000);
			cdTime -= delta;
			
			// The time is scaled by 0.001 for the timers: a config time of 5000 with no discount
			// gives a cdTime of 5.
			info.cdTime = cdTime * 0.001f;
			info.currentTime = 0;
			info.skillID = skillID;					
			
			if(m_playerData.getRoleConfig() is RoleConfigData) {
				info.skillInSkyID = (m_playerData.getRoleConfig() as RoleConfigData).GetSkillInSkyBySkill(skillID);
			}					
			// The MP cost gets the same kind of buff discount, then rounding and an optional
			// increase.
			float costMP = skillInfoConfigData.mpCost();
			
			// // Sub mp calc,, add 20121125.
			delta = costMP * (m_playerData.getBuffValueByType(kBuffFuncType.kBuffFuncType_SkillMPDiscount) / 10000);
			// Adding 0.5 before truncation rounds a non-negative cost to the nearest whole: 9.6
			// gives 10.1, then 10.
			costMP = costMP -delta + 0.5f;
			costMP = (int)costMP;
			
			// Special lemma mp process.
			if(getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER && ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(9)) {
				// Player costs grow by the factor 1 plus mpCostInc while that battle condition
				// holds: a cost of 10 with mpCostInc 0.5 becomes 15.
				delta = 1 + getPlayerData().mpCostInc;
				costMP *= delta;
			}
			
			// The final cost is truncated once more after the multiply.
			info.costMP = (int)costMP;
			
			// Just cache is ok for monster...
			m_cdSkillIDList.Add(info);	
		}
		
		/// <summary>
		/// The list is rebuilt from scratch, so discount buffs and the MP factor are read again on
		/// each reset. NPCs return early, keeping the list as it was and sending no notice.
		/// </summary>
		public void resetSkillCDInfo(bool notify = false)
		{
			if(m_playerData.getType() == RoleData.RoleType.TYPE_NPC) 
				return;  // no data.
			
			// Reset the cd val list...
			m_cdSkillIDList.Clear();
			// Players take their equipped attack skills; others take the skills from their role
			// config's list 0.
			if(m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER) {
				List<int> skillsList = m_playerData.getSkillsAttackList();
				// Equip just attack skill.
				if(null != skillsList) {
					foreach(var skillID in skillsList) {
						addSkillCDInfo(skillID);
					}
				}
			} else {
				if(null != m_playerData.getRoleConfig()) {
					List<int> skillsList = m_playerData.getRoleConfig().getSkillsAttackList(0);
					// From config... /////////skillAI is important!!!
					if(null != skillsList) {
						foreach(var skillID in skillsList) {
							addSkillCDInfo(skillID);
						}
					}
				}
			}
			
			if(notify && null != m_listener) {
				m_listener.onCDChange(this, m_cdSkillIDList);
			}
		}
		
		/// <summary>
		/// Non-players keep skillID -1, so the unique-skill update skips them.
		/// </summary>
		protected void resetUniqueSkillCDInfo()
		{
			m_uniqueSkillInfo.skillID = -1;
			m_uniqueSkillInfo.state = 1; 
			
			if(m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER) {
				m_uniqueSkillInfo.skillID = m_playerData.getUniqueSkillID();
				m_uniqueSkillInfo.spEnough = (m_playerData.getCurrentSP() == m_playerData.getSP());
				m_uniqueSkillInfo.state = 1; 
			}
		}
		
		/// <summary>
		/// Also resets the mediator's call-skill index to 0, so the next call skill starts at the
		/// head of the list. skillID is left as it is.
		/// </summary>
		public void resetCallSkillCDInfo(bool notify = false)
		{
			m_callSkillCDInfo.cd = false;
			m_callSkillCDInfo.cdTime = m_dataMediator.getCallSkillCDTime();
			m_callSkillCDInfo.currentTime = 0;
			m_dataMediator.setCallSkillIndex(0);
			
			if(notify && null != m_listener) {
				m_listener.onCallSkillCDChange(this, m_callSkillCDInfo);
			}
		}
		
		/// <summary>
		/// Only the cooldown timer and its length are reset; skillID is set later by
		/// releaseMagicSkill.
		/// </summary>
		public void resetMagicSkillCDInfo(bool notify = false)
		{
			m_magicSkillCDInfo.cd = false;
			m_magicSkillCDInfo.cdTime = m_dataMediator.getMagicSkillCDTime();
			m_magicSkillCDInfo.currentTime = 0;
			
			if(notify && null != m_listener) { 
				m_listener.onMagicSkillCDChange(this, m_magicSkillCDInfo);
			}
		}
		
		/// <summary>
		/// Builds the dodge record with the same discount, rounding and MP-factor steps as
		/// addSkillCDInfo.
		/// </summary>
		public void resetDodgeSkillCDInfo(bool notify = false)
		{
			int skillsID = m_dataMediator.getDodgeSkill();
			
			SkillInfoConfigData skillInfoConfigData = ConfigDataManagerCenter.getInstance().getData(1, skillsID) as SkillInfoConfigData;
			// With no config for the dodge skill the old record stays as it was and no notice is
			// sent.
			if(null == skillInfoConfigData) {
				return;
			}
			
			m_dodgeSkillCDInfo.cd = false;
			
			float cdTime = skillInfoConfigData.cdTime();
			
			// Sub cd calc, add 20121125.
			float delta = cdTime * (m_playerData.getBuffValueByType(kBuffFuncType.kBuffFuncType_SkillCDDiscount) / 10000);
			cdTime -= delta;
			
            m_dodgeSkillCDInfo.cdTime = cdTime * 0.001f;
			m_dodgeSkillCDInfo.currentTime = 0;
			m_dodgeSkillCDInfo.skillID = skillsID;					
			
			if(m_playerData.getRoleConfig() is RoleConfigData) {
				m_dodgeSkillCDInfo.skillInSkyID = (m_playerData.getRoleConfig() as RoleConfigData).GetSkillInSkyBySkill(skillsID);
			}					
			float costMP = skillInfoConfigData.mpCost();
			
			// Sub mp calc,, add 20121125.
			delta = costMP * (m_playerData.getBuffValueByType(kBuffFuncType.kBuffFuncType_SkillMPDiscount) / 10000);
			costMP = costMP -delta + 0.5f;
			costMP = (int)costMP;
			
			// Special lemma mp process.
			if(getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER && ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(9)) {
				delta = 1 + getPlayerData().mpCostInc;
				costMP *= delta;
			}
			
			m_dodgeSkillCDInfo.costMP = (int)costMP;
			
			if(notify && null != m_listener) {
				m_listener.onDodgeSkillCDChange(this, m_dodgeSkillCDInfo);
			}
		}
		
		#region IMoveBoundProvider implementation
		public bool isLegalMovePoint (Vector2 pos)
		{
			return true;
		}

		public int isLegalMovePointByState (Vector2 currentPoint, Vector2 destPoint)
		{
			return 0;
		}
		#endregion
		
		//--------------------------------------------------------------------------------------------
		// Canvas state.
		//--------------------------------------------------------------------------------------------
		
		public void setProtectedState(RoleConfigData.ProtecType state, float time)
		{
			// A kept state blocks every timed change, including clearing to NONE, until
			// setProtectedStateKeep releases it.
			if(m_protectedStateKeep) {
				return;
			}
			// The time is kept in m_protectedTime; the set methods below zero the player data's
			// protected time.
			m_protectedTime = time;
			// The other two states are cancelled before the new one is set, so only one outline
			// look stays. Any other value, NONE included, cancels all three.
			if(state == RoleConfigData.ProtecType.PROTECT_TYPE_BATI){
				cancelWuDiState();
				cancelCDState();
				setBaTiState();
			} else if(state == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI) {
				cancelBaTiState();
				cancelCDState();
				setWuDiState();
			} else if(state == RoleConfigData.ProtecType.PROTECT_TYPE_CD) {
				cancelBaTiState();
				cancelWuDiState();
				setCDState();
			} else {
				cancelBaTiState();
				cancelWuDiState();
				cancelCDState();
			}
		}
		
		/// <summary>
		/// Like setProtectedState but sets or clears the keep lock, and it runs even while the lock
		/// is held.
		/// </summary>
		public void setProtectedStateKeep(RoleConfigData.ProtecType state, bool forced = false)
		{
			// 相同状态不刷新.
			if(!forced && m_playerData.getProtectedState() == state) {
				// When the state is already in place and not forced, the look is redrawn without
				// cancelling first. A matching NONE just releases the lock.
				if(state == RoleConfigData.ProtecType.PROTECT_TYPE_BATI){
					m_protectedStateKeep = true;
					setBaTiState();
				} else if(state == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI) {
					m_protectedStateKeep = true;
					setWuDiState();
				} else if(state == RoleConfigData.ProtecType.PROTECT_TYPE_CD) {
					m_protectedStateKeep = true;
					setCDState();
				} else {
					m_protectedStateKeep = false;
				}
				return;
			}
			// Forced or changed states go through the same cancel-then-set order as
			// setProtectedState, with the lock set for BATI, WUDI and CD and released for anything
			// else.
			if(state == RoleConfigData.ProtecType.PROTECT_TYPE_BATI){
				m_protectedStateKeep = true;
				cancelWuDiState();
				cancelCDState();
				setBaTiState();
			} else if(state == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI) {
				m_protectedStateKeep = true;
				cancelBaTiState();
				cancelCDState();
				setWuDiState();
			} else if(state == RoleConfigData.ProtecType.PROTECT_TYPE_CD) {
				m_protectedStateKeep = true;
				cancelBaTiState();
				cancelWuDiState();
				setCDState();
			} else {
				m_protectedStateKeep = false;
				cancelBaTiState();
				cancelWuDiState();
				cancelCDState();
			}
		}
	}
}
