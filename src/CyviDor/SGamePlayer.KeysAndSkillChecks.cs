/*
 * Filters player key and joystick input through a chain of gates (enable flags, the pressed-key
 * bitmask, key availability, waiting scene triggers, allowed-key lists per mode, life and skill
 * checks) before passing it to the key activity controller. It also decides whether each kind of
 * skill may be cast, keeps combo counters, pauses and resumes the sprite with its buff effects,
 * and tracks when watched targets cross a distance. It also builds the state controller lists for
 * combat, city and NPC use and registers or unregisters them. m_stateActivityController is created
 * lazily by initStateActivityController and most input paths call it, so it must exist before key
 * events arrive. reset and resetKeyState clear the shared pressed-key state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ProtoBuf;

namespace CyviDor
{
    public partial class SGamePlayer : IPlayerSpriteEventListener, IPlayerSpriteFollowEventListener, 
		IVirtualKeyEventListener, ISkillAttackEventReceiver, IPlayerParamsControlEventListener,
		IPlayerStateChangeEventListener, IFightActionEventListener, IFightPlayer, IMoveBoundProvider
	{
		/// <summary>
		/// Forwards straight to notifyUserJoystickUp with no checks of its own.
		/// </summary>
		public void onJoystickUpEvent(int userKeyCode)
		{
			notifyUserJoystickUp(userKeyCode);
		}

		public void notifyKeyDirectly() {
			m_stateActivityController.notifyKeyDirectly();
		}

		/// <summary>
		/// Returns silently at the first gate that fails. `forced` bypasses only
		/// m_enableKeyController, not m_isEnableKeyEvent. m_listener.onUserKeyDown and the
		/// pressed-bit update run before the availability, trigger, mode and skill checks, so a key
		/// rejected by those later checks is still recorded as pressed and its key-up will still
		/// clear it.
		/// </summary>
		public void notifyUserKeyDown(int userKeyCode, float dir, bool forced = false)
		{
			if (!m_isEnableKeyEvent) {
				return;
			}
			if (!forced && !m_enableKeyController) {
				return;
			}
			// The angle is one shared value for all keys. Holding a key again at the same angle is
			// dropped, but the same key at a new angle passes and updates m_pressedAngle.
			if ((m_pressedKeyCodes & userKeyCode) != 0 && m_pressedAngle == dir) {
				return;
			}
			if (m_listener != null) {
				m_listener.onUserKeyDown(this, userKeyCode);
			}
			m_pressedKeyCodes |= userKeyCode;
			m_pressedAngle = dir;

			if (!isKeyAvailable(userKeyCode)) {
				return;
			}

			// When a scene trigger waiting on key-down consumes the key, it never reaches the
			// state controller.
			if (processWaitTrigger (SceneConfigEnums.TriggerStartCondition.KeyDown, userKeyCode)) {
				return;
			}


			// When set, m_optinalOpUserKeyList is a whitelist applied before the mode lists. Null
			// means no extra restriction.
			if (m_optinalOpUserKeyList != null && !m_optinalOpUserKeyList.Contains (userKeyCode)) {
				return;
			}

			// Parkour is checked first, so while m_isInParkour is set only the parkour list
			// applies, even if m_isInCity is also true.
			if (m_isInParkour) {
				if (!m_parkourCanOpUserKeyList.Contains (userKeyCode)) {
					return;
				}
			} else if (m_isInCity) {
				if (!m_cityCanOpUserKeyList.Contains(userKeyCode)) {
					return;
				}
                // For the local player only, this key also posts TRY_BREAK_PATH_FIND, and
                // processing of the key continues.
                if (getID () == GameCommonInfo.MY_UID && userKeyCode == 134217728)
                                ApplicationFacade.getInstance ().SendNotification ("TRY_BREAK_PATH_FIND");

            }
			// The battle checks run only outside the city, only with a listener, and only while
			// the LOCK_BATTLE_UIS global state is false.
			if (!m_isInCity && m_listener != null && !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_UIS)) {
				// A dead player in TEAM_PVE, TEAM_SINGLE or TEAM_GVG battles may still send keys
				// that are not attack keys. In every other battle type, all keys are dropped while
				// dead.
				if (!isAlive()) {
					if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE ||
                        ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE ||
						ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG) {
						if (PlayerControlKeyCodeDefine.isAttackKeyCode (userKeyCode)) {
							return;
						} 
					} else {
						return;
					}
				}

				// -1 in both means no slotted skill was found.
				int index = -1;
				int skillID = -1;

				// calc skillIndex
				if (userKeyCode == 64) {
					index = 0;
				} else if (userKeyCode == 128) {
					index = 1;
				} else if (userKeyCode == 256) {
					index = 2;
				} else if (userKeyCode == 512) {
					index = 3;
				} else if (userKeyCode == 1024) {
					index = 4;
				} else if (userKeyCode == 2048) {
					index = 5;
				} else if (userKeyCode == 4096) {
					index = 6;
				} else if (userKeyCode == 8192) {
					index = 7;
				} 
                // The eight codes 64 to 8192, each double the previous one, map to slots 0 to 7.
                // For example, 1024 gives index 4, and that slot's skill comes from
                // getSkillIDByIndex.
                if (index != -1){
					skillID = m_dataMediator.getSkillIDByIndex (index);
				}

				//判断是否是大招，特殊技能
				if (skillID != -1) {
					// 判断技能ID对应的技能是否可发，这里是参照 class BigSkillAttackStateController

					if (!canReleaseSkill(skillID)) {
						// A slotted skill that fails canReleaseSkill (on cooldown or short of MP)
						// stops the key here. Otherwise the direction is truncated to int and
						// stored as the skill direction before the key goes on.
						return;
					}

					// save skillDir param
					m_dataMediator.setSkillDir((int)dir);

				} else { 
                    // Keys outside the slot table are tried next as three unique-skill slots, 0 to
                    // 2.
                    int uindex = -1;
					if (userKeyCode == 1048576){
						uindex = 0;
					}else if (userKeyCode == 2097152){
						uindex = 1;
					}else if (userKeyCode == 4194304){
						uindex = 2;
					}

					if (uindex != -1){
						skillID = m_dataMediator.getUniqueSkillIDByIndex (uindex);
					}

					if (skillID != -1) {
						// Whenever one of the unique-skill slots holds a skill, its key ends here,
						// so this path never starts a unique skill.
						return;   // 屏蔽特殊技能
					} else {
						// The last three special codes pick the current call skill, the current
						// magic skill or the dodge skill. A non-positive ID or a failed release
						// check drops the key. Any other code leaves skillID at -1 and still
						// reaches processKeyDownEvent.
						if (userKeyCode == 8388608) {
							skillID = m_dataMediator.getCurrentCallSkill ();
							if (skillID <= 0) {
								return;
							}

							if (!canReleaseCallSkill (skillID)) {
								return;
							}
						} else if (userKeyCode == 268435456) {
							skillID = m_dataMediator.getCurrentMagicSkill ();
							if (skillID <= 0) {
								return;
							}

							if (!canReleaseMagicSkill(skillID)) {
								return;
							}
						} else if (userKeyCode == 536870912) {
							skillID = m_dataMediator.getDodgeSkill();
							if (skillID <= 0) {
								return;
							}

							if (!canReleaseDodgeSkill(skillID)) {
								return;
							}
						}
					} 
				}

			}
				
			// Only keys that pass every gate above reach m_keyEventListener and the activity
			// controller.
			if (m_keyEventListener != null) {
				m_keyEventListener.onFightPlayerKeyDown(this, userKeyCode);
			}
			processKeyDownEvent (userKeyCode, dir);
		}
		/// <summary>
		/// A release is ignored unless its bit is set. The bit is cleared and m_listener is told
		/// before any other filter runs, so the mask stays correct even when the release is
		/// filtered out later.
		/// </summary>
		public void notifyUserKeyUp(int userKeyCode, bool forced = false)
		{
			// For example, with m_pressedKeyCodes 192 (64|128), releasing 64 leaves 128. A second
			// release of 64 returns here.
			if ((m_pressedKeyCodes & userKeyCode) == 0) {
				return;
			}
			m_pressedKeyCodes &= ~userKeyCode;
			if (m_listener != null) {
				m_listener.onUserKeyUp(this, userKeyCode);
			}

			

			// A waiting key-up trigger consumes the release, but the activity controller still
			// gets syncKeyUpEvent so it does not keep the key held.
			if (processWaitTrigger(SceneConfigEnums.TriggerStartCondition.KeyUp, userKeyCode)) {
				m_stateActivityController.syncKeyUpEvent (userKeyCode);
				return;
			}

			// This is the same dead-player rule as on key-down, but it applies whenever the player
			// is outside the city, whatever the listener or LOCK_BATTLE_UIS state.
			if (!m_isInCity) {
				if (!isAlive ()) {
					if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE||
                        ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE ||
						ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG) {
						if (PlayerControlKeyCodeDefine.isAttackKeyCode (userKeyCode)) {
							return;
						} 
					} else {
						return;
					}
				}
			}

			if (m_optinalOpUserKeyList != null && !m_optinalOpUserKeyList.Contains (userKeyCode)) {
				return;
			}

			if (m_isInParkour) {
				if (!m_parkourCanOpUserKeyList.Contains (userKeyCode)) {
					return;
				}
			} else if (m_isInCity) {
				if (!m_cityCanOpUserKeyList.Contains(userKeyCode)) {
					return;
				}
			}

			if (m_keyEventListener != null) {
				m_keyEventListener.onFightPlayerKeyUp(this, userKeyCode);
			}
            
			processKeyUpEvent (userKeyCode);
            
		}

		/// <summary>
		/// Returns true when the input was consumed or rejected and false when it was processed.
		/// Unlike notifyUserKeyDown, it does not check the enable flags, the pressed mask, life or
		/// skill rules.
		/// </summary>
		public bool notifyUserJoystickDown(int userKeyCode, float dir)
		{
			if (!isKeyAvailable(userKeyCode)) {
				return true;
			}
			if (processWaitTrigger (SceneConfigEnums.TriggerStartCondition.KeyDown, userKeyCode)) {
				return true;
			}
			if (m_optinalOpUserKeyList != null && !m_optinalOpUserKeyList.Contains (userKeyCode)) {
				return true;
			}
			if (m_isInParkour) {
				if (!m_parkourCanOpUserKeyList.Contains (userKeyCode)) {
					return true;
				}
			} else if (m_isInCity) {
				if (!m_cityCanOpUserKeyList.Contains(userKeyCode)) {
					return true;
				}

                if (getID () == GameCommonInfo.MY_UID && userKeyCode == 134217728)
                                ApplicationFacade.getInstance ().SendNotification ("TRY_BREAK_PATH_FIND");
            }
			
			if (m_keyEventListener != null) {
				m_keyEventListener.onFightPlayerKeyDown(this, userKeyCode);
			}

			// Any cached move action is discarded before the new direction is processed.
			m_cachedMoveAction = null;
			processKeyDownEvent (userKeyCode, dir);
			return false;
		}
		/// <summary>
		/// Unlike notifyUserKeyUp, this neither checks nor clears m_pressedKeyCodes. It syncs the
		/// release to the activity controller directly rather than through processKeyUpEvent, so
		/// overrides of processKeyUpEvent do not see joystick releases.
		/// </summary>
		public void notifyUserJoystickUp(int userKeyCode)
		{
			if (processWaitTrigger (SceneConfigEnums.TriggerStartCondition.KeyUp, userKeyCode)) {
				m_stateActivityController.syncKeyUpEvent (userKeyCode);
				return;
			}

			if (m_optinalOpUserKeyList != null && !m_optinalOpUserKeyList.Contains (userKeyCode)) {
				return;
			}
			if (m_isInParkour) {
				if (!m_parkourCanOpUserKeyList.Contains (userKeyCode)) {
					return;
				}
			} else if (m_isInCity) {
				if (!m_cityCanOpUserKeyList.Contains(userKeyCode)) {
					return;
				}
			}
			if (m_keyEventListener != null) {
				m_keyEventListener.onFightPlayerKeyUp(this, userKeyCode);
			}
			m_stateActivityController.syncKeyUpEvent (userKeyCode);
		}

		/// <summary>
		/// Also creates the activity controller if it is missing. initStateActivityController does
		/// nothing when one already exists.
		/// </summary>
		public void enableParamControl()
		{
			m_enableParamController = true;
			initStateActivityController ();
		}
		public void disableParamControl()
		{
			m_enableParamController = false;
		}
		/// <summary>
		/// Reads m_paramControlling, not the m_enableParamController flag set by the two methods
		/// above.
		/// </summary>
		public bool isKeyControlMode()
		{
			return !m_paramControlling;
		}

		/// <summary>
		/// Activates the state immediately through the activity controller, bypassing all key
		/// handling.
		/// </summary>
		public void activityState(uint state, BaseParamsObject parames = null)  {
			m_stateActivityController.activeStateImmediately(state, parames);
		}
		public void deactivityState(uint state, BaseParamsObject parames = null) {
			m_stateActivityController.deactiveStateImmediately(state, parames);
		}
		public bool isDead()
		{
			// Dead means the mediator's state equals exactly 8192u, with no bit test.
			return m_dataMediator.getState () == 8192u;
		}

		/// <summary>
		/// Both times are stored, but the sprite is paused only for a positive time. Zero, as reset
		/// passes, just clears the stored values and does not resume the sprite.
		/// </summary>
		public void setPauseTime(float time, float effectPauseTime, bool bLastAttackPause, bool bSoundExtension)
		{
			m_pauseTime = time;
			m_effectPauseTime = effectPauseTime;
			if (m_pauseTime > 0) {
				m_playerSprite.pause (time, bLastAttackPause, bSoundExtension);
			}
		}

		public float getPauseTime()
		{
			return m_pauseTime;
		}

		// 暂停动作
		public void pause() {
			// A zero-time pause is sent straight to the sprite here, unlike setPauseTime, which
			// skips non-positive times.
			m_playerSprite.pause (0, false, false);
			pauseOrResumeBattleBuffEffects (true);
		}

		// restore动作
		public void resume() {
			m_playerSprite.resume ();
			pauseOrResumeBattleBuffEffects (false);
		}

		// pause/resume battle buff effects
		protected void pauseOrResumeBattleBuffEffects(bool pause)
		{
			// Buff effect components are disabled on pause and enabled again on resume. An empty
			// list does nothing.
			if (m_battleBuffEffects.Count > 0) {
				int cnt = m_battleBuffEffects.Count;
				for (int i = 0; i < cnt; i++) {
					m_battleBuffEffects [i].enabled = !pause;
				}
			}
		}

		public void setFrozenTime(float time)
		{
		}

		public float getFrozenTime()
		{
			return 0;
		}

		public bool isKeepRun()
		{
			return m_dataMediator.isKeepRun ();
		}

		// 判断技能是否可以释放
		public bool canReleaseSkill(int skillID)
		{
			// Same check as canReleaseSkillWithReason, with the reason discarded.
			int reason = 0;
			return canReleaseSkillWithReason(skillID, ref reason);
		}

		/// <summary>
		/// Reason is 0 when the skill is allowed, 1 when it is on cooldown and 2 when MP is short.
		/// The editor, story players, NPCs, and common, jump and run attacks always pass. Only
		/// TYPE_PLAYER roles are checked against the first matching entry in m_cdSkillIDList, and
		/// skills not in the list pass. Cooldown is tested before MP: for example, costMP 30 with
		/// 20 current MP gives reason 2 only if the skill is not on cooldown.
		/// </summary>
		public bool canReleaseSkillWithReason(int skillID, ref int reason)
		{
			reason = 0;
			if (GameCommonInfo.bGameEditor) {
				return true;
			}

			if (getPlayerData().getType() == RoleData.RoleType.TYPE_STORY_PLAYER) {
				return true;
			}

			if (m_playerData.getType () == RoleData.RoleType.TYPE_NPC) {
				return true;
			}
			if (m_dataMediator.isCommonAttack (skillID)) {
				return true;
			}
			if (m_dataMediator.isJumpAttack(skillID)) {
				return true;
			}
			if (m_dataMediator.isRunAttack(skillID)) {
				return true;
			}

			int cnt = m_cdSkillIDList.Count;
			for (int i = 0; i < cnt; i++) {
				SkillCDInfo info = m_cdSkillIDList [i];
				if (info.compareSkillID (skillID)) {
					if (m_playerData.getType () == RoleData.RoleType.TYPE_PLAYER) {
						if (info.cd) {
							reason = 1;
							return false;
						}
						if (info.costMP > m_playerData.getCurrentMP ()) {
							reason = 2;
							return false;
						}
					}
					return true;
				}
			}

			return true;
		}

		// 判断绝技是否可以释放
		public bool canReleaseUniqueSkill(int skillID)
		{
			// Every true return first calls applySettings on the big-skill controller when one
			// exists, so a true result has that side effect. Besides the editor, big-skill mode
			// and story players, the skill passes only when it matches m_uniqueSkillInfo and that
			// entry has state 5 or spEnough set.
			if (GameCommonInfo.bGameEditor) {
				if (m_bigSkillAttackStateController != null) {
					m_bigSkillAttackStateController.applySettings ();
				}

				return true;
			}
			if (GameCommonInfo.bBigSkillMode) {
				if (m_bigSkillAttackStateController != null) {
					m_bigSkillAttackStateController.applySettings ();
				}
				return true;
			}
			if (getPlayerData().getType() == RoleData.RoleType.TYPE_STORY_PLAYER) {
				if (m_bigSkillAttackStateController != null) {
					m_bigSkillAttackStateController.applySettings ();
				}
				return true;
			}
			if (m_uniqueSkillInfo.skillID == skillID) {
				if (m_uniqueSkillInfo.state == 5) {
					if (m_bigSkillAttackStateController != null) {
						m_bigSkillAttackStateController.applySettings ();
					}
					return true;
				} else if (m_uniqueSkillInfo.spEnough) {
					if (m_bigSkillAttackStateController != null) {
						m_bigSkillAttackStateController.applySettings ();
					}
					return true;
				}
			}

			return false;
		}

		// 判断是否可以释放当前共鸣角色的主动技能
		public bool canReleaseCallSkill(int skillID)
		{
			// The role check comes before the editor check, so even in the editor only TYPE_PLAYER
			// roles pass. The skill must also be a call skill, the shared call cooldown must be
			// clear, and it must be the current call skill.
			if (m_playerData.getType () != RoleData.RoleType.TYPE_PLAYER) {
				return false;
			}
		

			if (GameCommonInfo.bGameEditor) {
				return true;
			}

			//是否为主动技能
			if (!m_dataMediator.isCallSkill(skillID)) {
				return false;
			}
			//主动技能cd
			if (m_callSkillCDInfo.cd) {
				return false;
			}
			//是否是当前释放的共鸣技能
			if (m_dataMediator.getCurrentCallSkill() != skillID) {
				return false;
			}

			return true;
		}

		// 判断是否有未释放的共鸣技能
		public bool canReleaseAnyCallSkill()
		{
			// Call skills are used in list order. Once the current index reaches the list count,
			// none are left: for example, a list of 3 with index 3 returns false.
			if (m_playerData.getType () != RoleData.RoleType.TYPE_PLAYER) {
				return false;
			}

			if (GameCommonInfo.bGameEditor) {
				return true;
			}

			//主动技能cd
			if (m_callSkillCDInfo.cd) {
				return false;
			}

			//是否还有可以释放的主动技能
			if (m_dataMediator.getCurrentCallSkillIndex() >= m_dataMediator.getCallSkillList().Count) {
				return false;
			}

			return true;
		}

		public void releaseCurrentCallSkill()
		{
			// The index moves on only after canReleaseCallSkillAttack succeeds. A failed release
			// leaves the same skill current for the next try. On success, an AttackAction carrying
			// just this skill ID is run through doAction.
			int skillID = m_dataMediator.getCurrentCallSkill ();
			if(skillID <= 0)
			{
				return;
			}

			if (canReleaseCallSkillAttack(skillID)) {
				m_dataMediator.increaseCallSkillIndex ();

				AttackAction act = new AttackAction ();
				act.m_skillIDList.Add (skillID);
				doAction (act);
			}
		}

		// 判断是否可以释放当前绝招
		public bool canReleaseMagicSkill(int skillID)
		{
			// As with call skills, the role check precedes the editor bypass. The skill must match
			// the current magic skill, and the magic cooldown must be clear.
			if (m_playerData.getType () != RoleData.RoleType.TYPE_PLAYER) {
				return false;
			}

			if (GameCommonInfo.bGameEditor) {
				return true;
			}

			if (m_dataMediator.getCurrentMagicSkill() != skillID) {
				return false;
			}

			if(m_magicSkillCDInfo.cd)
			{
				return false;
			}

			return true;
		}

		// 判断是否可以释放当前闪避
		public bool canReleaseDodgeSkill(int skillID)
		{
			// Besides the role, editor and cooldown rules, dodge needs the dodge system to be
			// open. That is read from the player application controller on every call, whichever
			// player this is.
			if (m_playerData.getType () != RoleData.RoleType.TYPE_PLAYER) {
				return false;
			}

			if (GameCommonInfo.bGameEditor) {
				return true;
			}

			if (!ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().isSysOpen (com.bridano.v2.enm.kSysID.enmSystemID_OpDodge)) {
				return false;
			}

			if (m_dataMediator.getDodgeSkill() != skillID) {
				return false;
			}

			if(m_dodgeSkillCDInfo.cd)
			{
				return false;
			}

			return true;
		}

		public void setCombo(int nCombo)
		{
			// A positive count restarts the combo timer from m_comboKeepTime only when the count
			// changes. Re-sending the same count, as updateCombo does, leaves the timer counting
			// down. Zero or a negative value ends the combo and increments nComboBreak. The
			// listener is told in every case, and the maximum is raised afterwards.
			if(m_playerData == null)
				return;

			if(nCombo > 0)
			{
				if(m_playerData.nHitCombo != nCombo)
				{
					m_playerData.nHitCombo = nCombo;
					m_playerData.nComboTime = m_comboKeepTime;
				}
			}
			else
			{
				m_playerData.nHitCombo = 0;
				m_playerData.nComboBreak ++;
			}

			if(m_listener != null)
			{
				ComboVO item = new ComboVO();
				item.comboCount = m_playerData.nHitCombo;
				item.keepTime = m_playerData.nComboTime;
				m_listener.onComboChange(this, item);
			}
			// For example, a max of 12 and a hit count of 15 sets the max to 15. It is never
			// lowered here.
			if(m_playerData.nHitCombo > m_playerData.nMaxCombo)
				m_playerData.nMaxCombo = m_playerData.nHitCombo;
		}

		public int getCombo()
		{
			return m_playerData.nHitCombo;
		}

		public int getMaxCombo()
		{
			return m_playerData.nMaxCombo;
		}

		//重置
		public void resetStates()
		{
			// A lighter reset than reset(): it deactivates the active state controller and clears
			// state, but leaves cooldowns, buffs, combos and keys alone.
			m_stateActivityController.deactiveCurrentActveStateController ();
			m_dataMediator.setState (0);

			m_playerSprite.reset ();
			m_dataMediator.resetState ();
		}
		
		/// <summary>
		/// Brings the player back to a clean combat state: keys, cooldowns of every skill kind,
		/// protection states, triggers, buffs, combos, damage, pause, prompts and controller
		/// behaviours. The Z position is reset except for the BEST_PARTNER subtype and story
		/// players.
		/// </summary>
		public virtual void reset()
		{
			//pressed key codes & keep behaviors
			m_pressedKeyCodes = 0;
			if (getPlayerData ().getSubType () != CopyItemConfig.ItemSubType.BEST_PARTNER && getPlayerData ().getType () != RoleData.RoleType.TYPE_STORY_PLAYER) {
				resetZPosition ();
			}

			// This cleans the active state controller, whereas resetStates deactivates it.
			m_stateActivityController.cleanCurrentActveStateController ();
			m_dataMediator.setState (0);
			m_playerSprite.reset ();
			resetSkillCDInfo(false);
			resetUniqueSkillCDInfo ();
			resetCallSkillCDInfo (false);
			resetMagicSkillCDInfo (false);
			resetDodgeSkillCDInfo (false);

			m_protectedStateKeep = false;
			cancelWuDiState(true);
			cancelBaTiState(true);

			cancelHighlight ();
			cancelAngryState ();
			setAngryReadyState (false);

			m_dataMediator.resetState ();
			m_dataMediator.clearTriggers ();
			m_dataMediator.setInParkour (false, null);
			m_dataMediator.angryState = false;
			m_dataMediator.clearSlideUsers ();
			m_dataMediator.clearChangeupUsers ();
			m_dataMediator.clearInertiaUsers ();
			m_dataMediator.clearAllBattleBuffs ();
			m_playerSprite.setVehicle (null);
			m_isInParkour = false;
			m_deadUpdate = false;
			m_playerData.nHitCombo = 0;
			m_playerData.nComboTime = 0;
			m_playerData.nMaxCombo = 0;
			m_playerData.nComboBreak = 0;
			m_playerData.setDamageValue(0);
			m_playerData.setTempMPRecover(0.0f);
			m_playerData.clearMultiRoleSection ();
			m_playerData.mpCostInc = 0.0f;

			m_hurtVOList.Clear();
			m_currentForbiddenKeys.Clear();
			m_stateActivityController.resetKeyState ();

			setFrozenTime(0);
			// This only zeroes the stored pause values. The sprite itself was already reset above.
			setPauseTime(0, 0, false, false);
			m_isPathMove = false;
			m_cachedMoveAction = null;

			clearPrompt ();
			clearFlagDeadImmediately ();

			clearAllBattleBuffEffets ();
			// The AI replacement executor is stopped only while AI script time is active.
			if (isAIScriptTime ()) {
				m_aiReplaceExecutor.stop(false);
			}

		    // The walk, run and idle controllers are kept in fields, which lets this reset clear
		    // their specified behaviour with -1 when they exist.
		    if (m_walkStateController != null) {
                m_walkStateController.setSepecifiedBehavior(-1);
            }
            if (m_runStateController != null) {
                m_runStateController.setSepecifiedBehavior(-1);
            }
            if (m_idleDefaultController != null) {
                m_idleDefaultController.setSepecifiedBehavior(-1);
            }

			m_hurtCount = 0;
			m_battleOver = false;
			m_fallingState = false;

			m_customOwnSkillID = 0;

			flagClearOnDead (false);
		}

		/// <summary>
		/// Clears the mask and the shared angle. If the activity controller exists, it activates
		/// state 1u before resetting the controller's own key state.
		/// </summary>
		public virtual void resetKeyState()
		{
			m_pressedKeyCodes = 0;
			m_pressedAngle = 0;
			if (m_stateActivityController != null) {
				activityState (1u);
				m_stateActivityController.resetKeyState ();
			}
		}
		
		/// <summary>
		/// While the protected state is TYPE_FREEZE, every *Attack release below returns false.
		/// Otherwise the matching release method does the work.
		/// </summary>
		public bool canReleaseSkillAttack(int skillID)
		{
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.TYPE_FREEZE)
				return false;
			return releaseSkill(skillID);
		}

		// 闪避攻击
		public bool canReleaseDodgeSkillAttack(int skillID)
		{
			// Dodge repeats the system-open check before releasing.
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.TYPE_FREEZE)
				return false;
			if (!ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().isSysOpen (com.bridano.v2.enm.kSysID.enmSystemID_OpDodge)) {
				return false;
			}
			return releaseDodgeSkill(skillID);
		}

		// 专属技能
		public void onStartUniqueSkillAttack(int skillID)
		{
			if(m_listener != null)
				m_listener.onUniqueAttackStart(this, skillID);
		}

		// 绝技
		public void onStartUniqueSkillAttackWithSection(int section, int state, object param = null)
		{
			// Mapping: section 1 state 0 gives 2 and state 1 gives 3; section 2 states 0, 1 and 2
			// give 4, 6 and 5; section -1 gives 7; anything else gives 0. Entering state 2 reloads
			// the duration from the remaining time in milliseconds, so 8000 becomes 8.0 seconds.
			bool bStateChange = false;

			int uniqState = 0;
			if (section == 1) {
				if (state == 0) {
					uniqState = 2;
				} else if (state == 1) {
					uniqState = 3;
				}
			} else if (section == 2) {
				if (state == 0) {
					uniqState = 4;
				} else if (state == 1) {
					uniqState = 6;
				} else if (state == 2) {
					uniqState = 5;
				}
			} else if (section == -1) {
				uniqState = 7;
			}

			if (m_uniqueSkillInfo.state != uniqState) {
				m_uniqueSkillInfo.state = uniqState;
				bStateChange = true;
			}
			if (m_uniqueSkillInfo.state == 2) {
				m_uniqueSkillInfo.durationTime = m_playerData.getUniqueSkillRemainTime () * 0.001f;
				m_uniqueSkillInfo.remainTime = m_uniqueSkillInfo.durationTime;
			}
			if (!bStateChange) {
				// Without a state change, a new remaining time scales current SP. For example, 4
				// left of 8 with SP 100 sets current SP to 50. param must be a boxed float, or the
				// unboxing cast throws InvalidCastException.
				if (param != null && m_uniqueSkillInfo.remainTime != (float)param) {
					m_uniqueSkillInfo.remainTime = (float)param;
					m_playerData.setCurrentSP (m_uniqueSkillInfo.remainTime / m_uniqueSkillInfo.durationTime * m_playerData.getSP ());
					bStateChange = true;
				}
			} 
			// The listener hears only about a state change or a new remaining time.
			if(bStateChange && m_listener != null)
				m_listener.onUniqueCDChange(this, m_uniqueSkillInfo);
		}


		public bool canReleaseUniqueSkillAttack(int skillID)
		{
			if(m_playerData.getProtectedState() == RoleConfigData.ProtecType.TYPE_FREEZE)
				return false;
			return releaseUniqueSkill(skillID);
		}

		// 释放当前共鸣角色的主动技能
		public bool canReleaseCallSkillAttack(int skillID)
		{
			if ( m_playerData.getProtectedState ()  == RoleConfigData.ProtecType.TYPE_FREEZE)
				return false;
			return releaseCallSkill (skillID);
		}

		// 判断是否可以释放绝招
		public bool canReleaseMagicSkillAttack(int skillID)
		{
			if ( m_playerData.getProtectedState ()  == RoleConfigData.ProtecType.TYPE_FREEZE)
				return false;
			return releaseMagicSkill (skillID);
		}

		// 判断最近玩家信息
		protected void processClosePlayerInfo(){
			// Distance uses x and y only. State 2 means outside, and any other state counts as
			// inside. A target enters at distance <= item.distance and leaves above it: with
			// radius 5, a target at (3,4) from (0,0) enters. Listener callbacks fire only on
			// transitions, and only after the early window below.
			if (m_closePlayerInfoList.Count == 0) {
				return;
			}

			Vector2 selfPos = new Vector2 (getPosition ().x, getPosition ().y);
			Vector2 targetPos = new Vector2 ();
			IFightPlayer targePlayer = null;
		
			float distance = 0.0f;

			// During the first call, or while m_updateTotalTime <= m_appendTime, only NPCs update
			// their in/out states, silently without callbacks. Other roles do nothing and return.
			if ((m_updateTotalTime <= m_appendTime) || m_firstTime) //第1次进来不判断时间
            {
                m_firstTime = false;
                    
                if (m_playerData.getType () == RoleData.RoleType.TYPE_NPC) {

                    int listCnt = m_closePlayerInfoList.Count;
                    for (int index = 0; index < listCnt; index ++) {
                        CloseTargetPlayerInfo item = m_closePlayerInfoList [index]; 

                        targePlayer = item.targetPlayer;
                        if (targePlayer == null) {
                            continue;
                        }

                        // 取得距离远近状态    
		                targetPos.Set(targePlayer.getPosition ().x, targePlayer.getPosition ().y);
		                
		                distance = Vector2.Distance(selfPos, targetPos);
						if(item.state == 2)       // 出圈
		                {
							if(distance <= item.distance)
							{
								item.state = 1;	// 入圈
							}
						}
						else                             // 入圈
						{
							if(distance > item.distance)
								item.state = 2;	// 出圈
						}                        
                    }
                } 
                return;
            }

			int cnt = m_closePlayerInfoList.Count;
			for (int i = 0; i < cnt; i ++) {
				CloseTargetPlayerInfo item = m_closePlayerInfoList [i]; 

				targePlayer = item.targetPlayer;
				if (targePlayer == null) {
					continue;
				}

				// 取得距离远近状态    
				targetPos.Set(targePlayer.getPosition ().x, targePlayer.getPosition ().y);
				
				distance = Vector2.Distance(selfPos, targetPos);
				if(item.state == 2)       // 出圈
				{
					if(distance <= item.distance)
					{
						item.state = 1;	// 入圈
						item.listener.onTargetPlayerEnter(this, item.targetPlayer);
					}
				}
				else                             // 入圈
				{
					if(distance > item.distance)
					{
						item.state = 2;	// 出圈
						item.listener.onTargetPlayerLeave(this, item.targetPlayer);
					}
				}
			}
		}

		/// <summary>
		/// Every system key code is allowed in the city.
		/// </summary>
		protected bool canOpInCity(int systemKeyCode)
		{            
			return true;
		}

		/// <summary>
		/// Created only once, wired to the data mediator and sprite, then set to city or copy mode
		/// by m_isInCity. Later changes to m_isInCity are not applied here once the controller
		/// exists.
		/// </summary>
		protected virtual void initStateActivityController()
		{
			if (m_stateActivityController == null) {
				m_stateActivityController = new KeyActivityController ();
				m_stateActivityController.setActivityDataMediator (m_dataMediator);
				m_stateActivityController.setActivityVisualController (m_playerSprite);
				
				NPCConfigData npcData =  ConfigDataManagerCenter.getInstance().getData(8, m_playerSprite.getNPCId()) as NPCConfigData;
				if (m_isInCity) {
					setInCity ();
				} else {
					setInCopy ();
				}
			}
		}

		/// <summary>
		/// Rebuilds the full list before registering it. Animations are copied except in the
		/// editor.
		/// </summary>
		public void registerAllStateControllers()
		{
			initAllStateControllerList ();

			registerStateControllers(m_allStateControllerList, m_stateActivityController);
			if(!GameCommonInfo.bGameEditor)
				copyAnimations();
		}

		/// <summary>
		/// The full list is unregistered first, so afterwards only the city controllers remain
		/// registered. City animations are skipped in the editor and for scene types 7 and 6.
		/// </summary>
		public void registerCityStateControllers()
		{
			initAllStateControllerList ();
			initCityStateControllerList ();

			unregisterStateControllers(m_allStateControllerList, m_stateActivityController); // 注销所有controller
			registerStateControllers(m_cityStateControllerList, m_stateActivityController); // 只注册city用到的controller
			if (!GameCommonInfo.bGameEditor && ApplicationControllerCenter.getInstance ().terrainApplicationController ().getCurrentSceneType () != 7  
				&& ApplicationControllerCenter.getInstance ().terrainApplicationController ().getCurrentSceneType () != 6) {
				cityAnimations ();
			}
		}

		/// <summary>
		/// The NPC list is built once and reused on later calls.
		/// </summary>
		public void registerNpcStateControllers()
		{
			initNpcStateControllerlist ();
			registerStateControllers (m_npcStateControllerList, m_stateActivityController);
		}

		public void unregisterAllStateControllers()
		{
			// Picks the city list when m_isInCity is set, so that flag must match whichever set
			// was registered. After unregistering, each controller's back references (skill event
			// receiver, params listener, move bound provider) are set to null when it implements
			// the matching interface.
			List<IActivityStateController> controllerList = m_isInCity ? m_cityStateControllerList : m_allStateControllerList;
			if (controllerList.Count > 0) {
				unregisterStateControllers (controllerList, m_stateActivityController);

				int cnt = controllerList.Count;
				for (int i = 0; i < cnt; i ++) {
					IActivityStateController item = controllerList[i];

					ISkillAttackEventSender sender = item as ISkillAttackEventSender;
					IPlayerParamsControlAbility ability = item as IPlayerParamsControlAbility;
					IMoveBoundInjector injector = item as IMoveBoundInjector;
					if (sender != null) {
						sender.setSkillAttackEventReceiver (null);
					}
					if (ability != null) {
						ability.setPlayerParamsControlEventListener (null);
					}
					if (injector != null) {
						injector.setMoveBoundProvider (null);
					}
				}
			}
		}

		/// <summary>
		/// True only for the MONSTER, Element and GUARD_TOWER subtypes.
		/// </summary>
		protected bool isSpecialObject()
		{
			if (m_playerData.getSubType () == CopyItemConfig.ItemSubType.MONSTER
				|| m_playerData.getSubType () == CopyItemConfig.ItemSubType.Element
			   || m_playerData.getSubType () == CopyItemConfig.ItemSubType.GUARD_TOWER)
				return true;
				return false;
		}

		public void initAllStateControllerList()
		{
			// Starting from an empty list stops repeated calls from adding controllers twice.
			if (m_allStateControllerList.Count > 0) {      // 防止新加的controller发生变化时引起的不统一
				m_allStateControllerList.Clear();
			}
			
			// Special objects get only hit-reaction, stand-up, kill-end, behaviour and dying
			// controllers, and none for walking, jumping or attacking.
			if (isSpecialObject())
			{
				initStateController(new BeAttackStateController(), m_allStateControllerList);
				initStateController(new BeAttackFallStateController(), m_allStateControllerList);
				initStateController(new BeAttackFlyStateController(), m_allStateControllerList);
				initStateController(new BeAttackInSkyStateController(), m_allStateControllerList);
				initStateController(new BeAttackBounceStateController(), m_allStateControllerList);
					
				initStateController(new StandUpStateController(), m_allStateControllerList);
				initStateController(new KillEndSkillAttackStateController(), m_allStateControllerList);
				initStateController(new DoBehaviorStateController(), m_allStateControllerList);
				initStateController(new DeadingStateController(), m_allStateControllerList, true);
				return;
			}

			// The walk and run controllers are kept in fields and reused across rebuilds. The same
			// instances are shared with the city list.
			if (m_walkStateController == null) {
				m_walkStateController = new WalkStateController();
			}
			initStateController(m_walkStateController, m_allStateControllerList);
			// In combat, boat movement is added only for TYPE_PLAYER, while the city list always
			// adds it.
			if (m_playerData.getType () == RoleData.RoleType.TYPE_PLAYER) {
				initStateController( new BoatMoveStateController (), m_allStateControllerList );
			}
			if (m_runStateController == null) {
				m_runStateController = new RunStateController();
			}
			initStateController(m_runStateController, m_allStateControllerList);
			initStateController(new JumpStateController(), m_allStateControllerList);
			initStateController(new CommonAttackInSkyStateController(), m_allStateControllerList);
			initStateController(new CommonAttackStateController(), m_allStateControllerList);
			initStateController(new SkillAttackStateController(), m_allStateControllerList);
			initStateController(new SkillAttackInSkyStateController(), m_allStateControllerList);
			initStateController(new StandUpStateController(), m_allStateControllerList);
			if (m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER) {
				// The big-skill controller is kept in a field and reused across rebuilds.
				// canReleaseUniqueSkill calls applySettings on it. Call and dodge controllers are
				// also added only for TYPE_PLAYER.
				if (m_bigSkillAttackStateController == null) {
					m_bigSkillAttackStateController = new BigSkillAttackStateController();
				}
				initStateController(m_bigSkillAttackStateController, m_allStateControllerList);
				initStateController(new CallAttackStateController(), m_allStateControllerList);
				initStateController(new DodgeStateController(), m_allStateControllerList);
			}
			initStateController(new KillEndSkillAttackStateController(), m_allStateControllerList);
			initStateController(new BeAttackStateController(), m_allStateControllerList);
			initStateController(new BeAttackFallStateController(), m_allStateControllerList);
			initStateController(new BeAttackFlyStateController(), m_allStateControllerList);
			initStateController(new BeAttackInSkyStateController(), m_allStateControllerList);
			initStateController(new BeAttackBounceStateController(), m_allStateControllerList);
			
			initStateController(new DeadingStateController(), m_allStateControllerList, true);
			initStateController(new DoBehaviorStateController(), m_allStateControllerList);
			initStateController(new GravityForceStateController(), m_allStateControllerList);
			initStateController(new VelocityMoveStateController(), m_allStateControllerList);
		}

		protected void initCityStateControllerList()
		{
			if (m_cityStateControllerList.Count > 0) {      // 防止新加的controller发生变化时引起的不统一
				m_cityStateControllerList.Clear();
			}
			
			if (m_walkStateController == null) {
				m_walkStateController = new WalkStateController();
			}
			
			initStateController(m_walkStateController, m_cityStateControllerList);
			initStateController( new BoatMoveStateController (), m_cityStateControllerList );
			if (m_runStateController == null) {
				m_runStateController = new RunStateController();
			}
			initStateController(m_runStateController, m_cityStateControllerList);
			
			initStateController(new DoBehaviorStateController(), m_cityStateControllerList);
			initStateController(new GravityForceStateController(), m_cityStateControllerList);
			initStateController(new VelocityMoveStateController(), m_cityStateControllerList);
		}

		protected void initNpcStateControllerlist()
		{
			// Non-empty means the list was built already, so nothing is rebuilt.
			if (m_npcStateControllerList.Count > 0) {
				return;
			}

			initStateController(new DoBehaviorStateController(), m_npcStateControllerList);
		}
		
		protected void onStartSkillAttackInner(int skillID)
		{
			if(m_listener != null)
				m_listener.onAttackStart(this, skillID, 0);
		}

		protected void onStartUniqueSkillAttackInner(int skillID)
		{
			if(m_listener != null)
				m_listener.onUniqueAttackStart(this, skillID);
		}

		/// <summary>
		/// Runs only while a combo is active. For example, nComboTime 0.3 with delta 0.5 drops to
		/// -0.2, which ends the combo through setCombo(0). Otherwise setCombo gets the same count,
		/// which reports the shrinking keepTime to the listener without restarting the timer.
		/// </summary>
		protected void updateCombo(float deltaTime)
		{
			if(m_playerData != null && m_playerData.nHitCombo > 0)
			{
				m_playerData.nComboTime -= deltaTime;
				
				if(m_playerData.nComboTime <= 0)
				{
					setCombo(0);
				}
				else
				{
					setCombo(m_playerData.nHitCombo);
				}
			}
		}
		
		public virtual void processKeyDownEvent(int userKeyCode, float dir)
		{
			
			// For key 32, if there is a current NPC event whose config allows events,
			// TRIGGER_CUR_NPC_CLICK is posted and the key never reaches the activity controller.
			if (userKeyCode == 32) {
				int curNpcEvent = GlobalStateCenter.getInstance ().getGlobalStateInt (GlobalStateCenter.StateType.CURRENT_NPC_EVENT);
				if (curNpcEvent > 0) {
					NPCConfigData  curNpcEventNpcStroy = ConfigDataManagerCenter.getInstance().getData(8, curNpcEvent) as NPCConfigData;
					if (curNpcEventNpcStroy != null  &&  curNpcEventNpcStroy.getAllowEvent ()) {
						ApplicationFacade.getInstance ().SendNotification ("TRIGGER_CUR_NPC_CLICK");
						return;
					}
				} 
			} 
			
			// When the activity controller reports it handled the key, set2ParamController(false)
			// follows.
			if (m_stateActivityController.syncKeyDownEvent (userKeyCode, dir)) {
				set2ParamController (false);
			}
		}
		public virtual void processKeyUpEvent(int userKeyCode)
		{
			m_stateActivityController.syncKeyUpEvent (userKeyCode);
		}

		public SkillInfoConfigData getCurrentSkillInfoConfig()
		{
			// Reads config table 1 by the mediator's current skill info ID. The hard cast throws
			// if that entry has another type.
			return (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, m_dataMediator.getCurrentSkillInfoID());
		}
	}
}
