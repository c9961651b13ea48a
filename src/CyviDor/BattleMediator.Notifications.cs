/*
 * Routes each battle-related PureMVC notification, matched by name, to the matching step of the
 * battle life cycle: starting, pausing, resuming, ending and exiting copies, picking PK opponents,
 * choosing the battle type while loading, replaying tutorial button presses, and showing or hiding
 * battle UI. Several branches share mediator state: m_currentCopyEndNoti keeps the last copy-end
 * message, m_currentPassProcessor receives rescue, team and kill-target updates, and
 * m_currentCopyConfig gates copy-specific branches. While the big-skill mode is on, end and exit
 * requests are not run at once. The handler sets m_cachedEndBattle or m_cachedExitBattle and
 * raises BIG_SKILL_FORCE_END so the request stays pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;


namespace CyviDor
{
	/// <summary>
	/// 战斗界面中介
	/// </summary>
	public partial class BattleMediator : BaseNavigationApplicationViewMediator, IUITweenWrapperEventListener,
	IPromptEventListener, IBattleApplicationControllerEventListener,
	IDayCopyPassConditionProcessorEventListener, IRandomMonsterPassConditionProcessorEventListener,
	ISecretPassConditionProcessorEventListener, ITimePassConditionProcessorEventListener,
	ITowerPassConditionProcessorEventListener, IUIButtonWrapperEventListener, IUIToggleButtonWrapperEventListener,
	IGlobalTimerEventListener
	{
		#region 消息处理

		/// <summary>
		/// Calls the base handler first, then compares the notification name against one else-if
		/// chain, so at most one branch runs per notification. Some branches send further
		/// notifications (for example EXIT_COPY_DIRECTLY or EXIT_BATTLE_COPY_NOTI) that come back
		/// into this same method as a separate call.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			base.handleNotificationInner(notification);

			if( notification.Name.Equals("COPY_END_NOTI") )
			{
				// Closes the relay connection and turns off player keys and AI before any result
				// handling, so neither input nor AI acts on a copy that the server has already
				// ended.
				ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().closeConnection();
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
				ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
				
				// Keeps the end message in a field because the deferred paths reuse it later: the
				// GUIDE_COPY_END branch passes it to processEndBattle.
				m_currentCopyEndNoti = notification.Body as global::com.bridano.v2.copy.MessageCopyEndNoti;
				CopyConfigData currentCopy = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.TYPE_COPY_CONFIG, m_currentCopyEndNoti.copyid) as CopyConfigData;
				if( currentCopy != null )
				{
					// Training (XIUXING) and show copies continue in the same scene, so every
					// player-type role is restored before the next stage. Monsters and other
					// non-player roles are skipped by the continue below.
					if( currentCopy.getCopyType() == CopyDefine.COPY_TYPE_XIUXING || currentCopy.getCopyType() == BattleStateDefine.COPY_TYPE_SHOW )
					{
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableMemberKeyControl();
						ApplicationControllerCenter.getInstance().battleApplicationController().exitBattlePart();
						ApplicationControllerCenter.getInstance().battleApplicationController().resetRandomIndex();
						
						List<IPlayer> playerList = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
						// Reassigned for each player. It holds that player's getHP() value, which
						// is used as the full HP to refill to.
						int nMaxHP = 0;
						for( int i = 0, listCount = playerList.Count; i < listCount; ++i )
						{
							if( playerList[i].getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER )
							{
								continue;
							}
							
							// Movement and fighter states are stopped first, so no action still in
							// progress can change HP after the refill below.
							playerList[i].getFighter().stopMove();
							playerList[i].getFighter().resetStates();
							
							// Full refill, for example getHP() = 5000 sets the current HP to 5000.
							// The value is saved as the last HP, MP is refilled to getMP(), and SP
							// is reset to zero.
							nMaxHP = playerList[i].getRoleData().getHP();
							playerList[i].getRoleData().setCurrentHP(nMaxHP);
							playerList[i].getRoleData().saveLastHP();
							playerList[i].getRoleData().setCurrentMP(playerList[i].getRoleData().getMP());
							playerList[i].getRoleData().setCurrentSP(0);
							
							playerList[i].getRoleData().resetCheckLostHP();
							playerList[i].updateHeadHPInfo();
							
							// The fighter is forced back to IDLE and shown again, with the
							// clear-on-dead flag turned off, so a player who died in the last
							// stage comes back visible.
							playerList[i].getFighter().setState(PlayerStateDefine.IDLE);
							playerList[i].playBehavior(PlayerBehaviorDefine.IDLE, false);
							playerList[i].updateBattleStatus(0);
							
							playerList[i].getFighter().flagClearOnDead(false);
							playerList[i].getFighter().reset();
							playerList[i].getFighter().resetKeyState();
							playerList[i].show();
						}
						
						// Refreshes the battle UI from the local player's role data, now that the
						// HP and MP values have changed.
						onBattleRoleDataUpdate(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData());
					}
					
					if( currentCopy.getCopyType() == CopyDefine.COPY_TYPE_XIUXING )
					{
						// Only a successful training copy is handled here. A failed one falls
						// through to the general end flow below.
						if( m_currentCopyEndNoti != null && m_currentCopyEndNoti.sucess == BattleStateDefine.COPY_PASS_SUCCESS )
						{
							//修行
							sendNotification("SAVE_XIUXING_COPY_REWARD", m_currentCopyEndNoti);
							// If more training stages remain, the stage result panel is shown and
							// the method returns, skipping the general end flow. When every stage
							// is complete, execution falls through to the normal ending.
							if( XiuXingMediator.isCurrentXiuXingCopyAllComplete() == false )
							{
								m_battleView.battleXiuXingResult.show();
								// Team member who is not the captain: the next and select buttons
								// are hidden and unlisted, and a wait label is shown, so only the
								// captain can move the team on. A solo player or the captain gets
								// both buttons with this mediator as their listener.
								if( ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0 &&
								   ApplicationControllerCenter.getInstance().teamController.getTeamCaptain() != GameCommonInfo.MY_UID )
								{
									m_battleView.battleXiuXingResult.nextButton.hide();
									m_battleView.battleXiuXingResult.selectButton.hide();
									m_battleView.battleXiuXingResult.waitLabel.show();
									
									m_battleView.battleXiuXingResult.nextButton.removeListener(this);
									m_battleView.battleXiuXingResult.selectButton.removeListener(this);
								}
								else
								{
									m_battleView.battleXiuXingResult.nextButton.show();
									m_battleView.battleXiuXingResult.selectButton.show();
									m_battleView.battleXiuXingResult.waitLabel.hide();
									
									m_battleView.battleXiuXingResult.nextButton.addListener(this);
									m_battleView.battleXiuXingResult.selectButton.addListener(this);
								}
								// Cleared because this early-return path has used up the end
								// message.
								m_currentCopyEndNoti = null;
								
								return;
							}
						}
					}
					else if( currentCopy.getCopyType() == CopyDefine.COPY_TYPE_SECRET )
					{
						//解密
						if( m_currentCopyEndNoti != null && m_currentCopyEndNoti.sucess == BattleStateDefine.COPY_PASS_SUCCESS )
						{
							// Secret copy success: the dig unique id is stored in global state
							// before the awards are shown. There is no return, so the general end
							// flow below still runs.
							GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.COPY_END_DIG_UID, m_currentCopyEndNoti.diguniqueid);
							showCopyEndAwards(m_currentCopyEndNoti);
						}
					}
					else if( currentCopy.getCopyType() == CopyDefine.COPY_TYPE_TOWER )
					{
						//登仙塔
						onWinTriggerComplete(false);
						// Tower copies finish through onWinTriggerComplete alone and skip the
						// sync-mode and general end handling.
						return;
					}
					else if( currentCopy.getCopyType() == BattleStateDefine.COPY_TYPE_SHOW )
					{
						// Show copies also send EXIT_BATTLE_COPY_NOTI with the copy id. That
						// notification is handled further down in this method by closing the
						// battle and posting exit statistics.
						onWinTriggerComplete(false);
						ApplicationFacade.getInstance().SendNotification("EXIT_BATTLE_COPY_NOTI", m_currentCopyEndNoti.copyid);
						return;
					}
				}
				// In frame-sync key mode, a client that was the sync host switches the global
				// timer back to standalone timing once the copy ends.
				if(ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
				{
					if(BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host)
					{
						GlobalTimer.getInstance().turnOffSyncHostMode();  //主机模式   切回  单机模式
					}
				}
				
				// General ending, in order of priority: in the main city the battle just finishes;
				// during the big-skill mode the end is deferred; otherwise processEndBattle runs
				// at once with the stored end message.
				if( GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY) )
				{
					//如果在 主城中 直接结束战斗
					onWinTriggerComplete(false);
				}
				else if( GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_MODE) )
				{
					// Only the secret-copy processor gets the battle resumed here before the end
					// is deferred.
					if( m_currentPassProcessor is SecretPassConditionProcessor )
					{
						ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
					}
					
					//大招模式中
					m_cachedEndBattle = true;
					// The deferred end is recorded in m_cachedEndBattle, and BIG_SKILL_FORCE_END
					// asks for the big-skill mode to stop.
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.BIG_SKILL_FORCE_END, true);
				}
				else
				{
					processEndBattle(m_currentCopyEndNoti, false);
				}
			}
			else if( notification.Name.Equals("COPY_RESCUE_REQUEST") )
			{
				// The rescue request goes only to the secret-copy processor (time reinforcement)
				// or the tower processor (rescue type plus reinforcement). Any other processor
				// type ignores it.
				global::com.bridano.v2.copy.MessageCopyRescureRequest rescueReq = notification.Body as global::com.bridano.v2.copy.MessageCopyRescureRequest;
				if( m_currentPassProcessor is SecretPassConditionProcessor )
				{
					(m_currentPassProcessor as SecretPassConditionProcessor).rescueTime(rescueReq.reinforce);
				}
				else if( m_currentPassProcessor is TowerPassConditionProcessor )
				{
					(m_currentPassProcessor as TowerPassConditionProcessor).rescue(rescueReq.rescue_type, rescueReq.reinforce);
				}
			}
			else if( notification.Name.Equals("EXIT_COPY") )
			{
				// EXIT_COPY and EXIT_COPY_DIRECTLY differ only in the directly flag, which is
				// passed on to processExitBattle or cached for the deferred exit.
				ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
				
				// During the big-skill mode the exit is cached with directly = false instead of
				// running now.
				if( GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_MODE) )
				{
					//大招模式中
					m_cachedExitBattle = true;
					m_cachedExitBattleDirectly = false;
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.BIG_SKILL_FORCE_END, true);
				}
				else
				{
					processExitBattle(false);
				}
			}
			else if( notification.Name.Equals("EXIT_COPY_DIRECTLY") )
			{
				ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
				
				// Same deferral as for EXIT_COPY, but the directly flag is cached as true.
				if( GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_MODE) )
				{
					//大招模式中
					m_cachedExitBattle = true;
					m_cachedExitBattleDirectly = true;
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.BIG_SKILL_FORCE_END, true);
				}
				else
				{
					processExitBattle(true);
				}
			}
			else if( notification.Name.Equals("EXIT_TEAM_COPY_ON_DISCONNECT") )
			{
				// The battle counts as running while it is in either the fighting state or the
				// ready-to-fight state.
				bool bInBattle = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING ||
								 ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_READY_FIGHT;
				// The disconnect prompt is shown only if the battle is running, is not over, and
				// the relay controller does not report a delayed disconnect. The prompt uses the
				// notification name as its key, with this mediator as the listener.
				if( bInBattle == true && ApplicationControllerCenter.getInstance().battleApplicationController().isBattleOver() == false && ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().isRelayServerDisconnectLater() == false )
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(
						LanguageConfig.instance.getCommonString(2401), "EXIT_TEAM_COPY_ON_DISCONNECT", this );
				}
			}
			else if( notification.Name.Equals("RANDOM_SERIAL_NOTI") )
			{
				// Stores the random serial sent by the server in the battle controller.
				global::com.bridano.v2.copy.MessageRandomSerialNoti serialNoti = notification.Body as global::com.bridano.v2.copy.MessageRandomSerialNoti;
				
				ApplicationControllerCenter.getInstance().battleApplicationController().SaveRandomSerial(serialNoti.rands);
			}
			else if( notification.Name.Equals("RECEIVE_CHAR_FIGHT_INFO") )
			{
				// Builds a player RoleData from another character's fight info, for PK-style
				// copies.
				global::com.bridano.v2.copy.MessageCharFightInfoNoti charFightInfoNoti = notification.Body as global::com.bridano.v2.copy.MessageCharFightInfoNoti;
				if( charFightInfoNoti != null )
				{
					// The role is tied to the PK scene currently recorded in global state.
					int nCurrentScene = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_PK_SCENE);
					int nCharID = charFightInfoNoti.publicinfo.charid;
					RoleData newRoleData = new RoleData(RoleData.RoleType.TYPE_PLAYER);
					
					//因为 1， 主城 和 战斗场景的人的id规则不同   2，比武场相同的角色 id不能相同
					if(nCharID == GameCommonInfo.MY_UID)
					{
						// The local player's own id is negated, for example 1234 becomes -1234, so
						// a fight copy of yourself does not collide with your own role id.
						nCharID = -charFightInfoNoti.publicinfo.charid;
					}
					
					newRoleData.setCharBaseinfo(charFightInfoNoti.publicinfo, nCharID);
					newRoleData.setSkillList(charFightInfoNoti.skills);
					newRoleData.setShouSkillList(charFightInfoNoti.lingshou_skills);
					newRoleData.setEquipMagicSkill(charFightInfoNoti.equip_mskills);
					// The weapon id falls back to 0 when the message has no weapon.
					newRoleData.weaponid = charFightInfoNoti.weapon != null ? charFightInfoNoti.weapon.weaponid : 0;
					newRoleData.setRoleWeaponInfo(charFightInfoNoti.weapon);
					newRoleData.setBuffs(charFightInfoNoti.buffs);
					newRoleData.setCurrentScene(nCurrentScene);
					ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(newRoleData);

					AddPlayerVO vo = new AddPlayerVO();
					vo.roleData = newRoleData;
					
					// Records the received player with the id as the server sent it, not the
					// negated one.
					doAddReceivedPlayer(charFightInfoNoti.publicinfo.charid);
					
					// If the loaded copy is already in the PK scene, the player is added to the
					// scene now and the PK data is processed. Otherwise the add request is cached
					// for later.
					if( m_currentCopyConfig != null && m_currentCopyConfig.getSceneID() == nCurrentScene )
					{
						sendNotification("SCENE_ADD_PLAYER", vo);
						
						processPkBattleData();
					}
					else
					{
						doAddReceivePlayerCache(vo);
					}
				}
			}
			else if( notification.Name.Equals("PK_MATCH_START_PK_END") )
			{
				//PK比武
				m_nChallengeType = BattleChallengeType.PK_MATCH;
				// For PK_MATCH the body is the opponent's character id as a boxed int.
				m_nChallengePlayer = (int)notification.Body;
				
				sendNotification("ENTER_PK_MATCH_COPY");
			}
			else if( notification.Name.Equals("EXPEDITION_START_PK_END") )
			{
				//远征副本
				m_nChallengeType = BattleChallengeType.EXPEDITION;
				// Expedition opponents come from the copy controller's expedition info instead of
				// the notification body.
				m_nChallengePlayer = ApplicationControllerCenter.getInstance().copyApplicationController().getExpeditionInfo().targetcharid;
				
				sendNotification("ENTER_EXPEDITION_COPY");
			}
			else if( notification.Name.Equals("START_ROB_END") )
			{
				//劫舍商船
				m_nChallengeType = BattleChallengeType.PK_MATCH;
				// Ship robbing reuses the PK_MATCH challenge type. The static target id is read
				// and then reset to 0, so each rob start uses it only once.
				m_nChallengePlayer = SceneRobNPCObject.RobCharId;
				SceneRobNPCObject.RobCharId = 0;
				
				sendNotification("ENTER_SHIP_ROB_COPY");
			}
			else if( notification.Name.Equals("START_PK_SCORE_END") )
			{
				//帮派盛宴比武
				m_nChallengeType = BattleChallengeType.PK_SCORE;
				
				// The challenge list is rebuilt: first the local gang members other than yourself,
				// then the target band's fighters.
				m_nChallengePlayers.Clear();
				List<global::com.bridano.v2.gang.ClientGangMemberInfo> bandList = ApplicationControllerCenter.getInstance().gangController.getBandMemeberList();
				int nCount = bandList.Count;
				for( int i = 0; i < nCount; ++i )
				{
					//加入自己帮派里的帮众
					if( bandList[i].role_id != GameCommonInfo.MY_UID )
					{
						m_nChallengePlayers.Add(bandList[i].role_id);
					}
				}
				
				// A negative band id stands for an NPC band. Its config is looked up under the
				// positive id, and the NPC ids are added negated. For example, a body of -3 reads
				// config 3, and NPCs 101 and 102 become -101 and -102.
				m_nChallengeBand = (int)notification.Body;
				if( m_nChallengeBand < 0 )
				{
					PkScoreBandNpcConfigData npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.TYPE_PK_SCORE_BAND_NPC, -m_nChallengeBand) as PkScoreBandNpcConfigData;
					if( npcData != null )
					{
						nCount = npcData.getNpcList().Count;
						for( int i = 0; i < nCount; ++i )
						{
							//加入NPC
							m_nChallengePlayers.Add( -npcData.getNpcList()[i] );
						}
					}
					// In the NPC path the target band id is stored even when the NPC config is
					// missing.
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PK_SCORE_TARGET_BAND_ID, m_nChallengeBand);
				}
				else
				{
					// For a real band, the target band id is stored only when its member list
					// could be fetched.
					List<global::com.bridano.v2.pkmatch.ClientBandRoleInfo> charList = PkMatchProxy.getPkScoreFightMemberListHelper(m_nChallengeBand);
					if( charList != null )
					{
						nCount = charList.Count;
						for( int i = 0; i < nCount; ++i )
						{
							m_nChallengePlayers.Add(charList[i].charid);
						}
						
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PK_SCORE_TARGET_BAND_ID, m_nChallengeBand);
					}
				}
				
				sendNotification("ENTER_PK_SCORE_COPY");
			}
			else if( notification.Name.Equals("LOADING_START") )
			{
				// The body is either a whole-copy config (CopyConfigData) or a part config
				// (CopyPartConfigData). Each gets its own way of choosing the battle type.
				CopyConfigData copyConfig = notification.Body as CopyConfigData;
				if( copyConfig != null )
				{
					if( copyConfig.getCopyID() == GameCommonInfo.FRESHMAN_SCENE )
					{
						// Guide ids 1 through FRESHMAN_GUIDE_COUNT are marked as used, and the
						// freshman guide mode is switched on for the freshman scene.
						for( int i = 1; i <= BattleStateDefine.FRESHMAN_GUIDE_COUNT; ++i )
						{
							ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().setUsedGuideID(i);
						}
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE, true);
					}
					else
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE, false);
					}
					
					// Having a team id above 0 makes the copy count as a team copy when the battle
					// type is derived from the copy type.
					bool bIsTeamCopy = ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0;
					ApplicationControllerCenter.getInstance().battleApplicationController().setBattleType(BattleStateDefine.getBattleTypeByCopyType(copyConfig.getCopyType(), bIsTeamCopy));
				}
				else
				{
					// Any body that is not a whole-copy config turns off the freshman guide mode.
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE, false);
					CopyPartConfigData partData = notification.Body as CopyPartConfigData;
					if( partData != null )
					{
						int nSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
						// In arena, expedition and ship scenes, only part 2 becomes a PK_MATCH
						// battle. Every other part reaches the NONE battle type at the end of this
						// block.
						if( nSceneType == BaseCopyConfigData.TYPE_JJC ||
						   nSceneType == BaseCopyConfigData.TYPE_EXPEDITION ||
						   nSceneType == BaseCopyConfigData.TYPE_SHIP )
						{
							if( partData.partId == 2 )
							{
								ApplicationControllerCenter.getInstance().battleApplicationController().setBattleType(BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH);
								return;
							}
						}
						else
						{
							int nCopyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
							// Story copies and copy type 5 run as single-player copies. Trophy
							// training copies derive their type from the copy type and the team
							// flag.
							if( nCopyType == CopyType.COPY_STORY || nCopyType == 5 )
							{
								ApplicationControllerCenter.getInstance().battleApplicationController().setBattleType(BattleStateDefine.BattleType.BATTLE_TYPE_SINGLE_COPY);
								return;
							}
							else if( nCopyType == CopyType.COPY_XIUXING_TROPHY )
							{
								bool bIsTeamCopy = ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0;
								ApplicationControllerCenter.getInstance().battleApplicationController().setBattleType(BattleStateDefine.getBattleTypeByCopyType(nCopyType, bIsTeamCopy));
								return;
							}
						}
					}
					// Fallback for any part or body not matched above: no battle type.
					ApplicationControllerCenter.getInstance().battleApplicationController().setBattleType(BattleStateDefine.BattleType.BATTLE_TYPE_NONE);
				}
			}
			else if( notification.Name.Equals("START_BATTLE_NOW") )
			{
				doStartBattle();
			}
			else if( notification.Name.Equals("END_BATTLE_NOW") )
			{
				onWinTriggerComplete(false);
			}
			else if( notification.Name.Equals("START_BATTLE_TWEEN_NOW") )
			{
				// Call skills, magic skills, dodge and role data are refreshed before the battle
				// UI tweens in, so the tween shows current values.
				updateCallSkills();
				updateMagicSkills();
				updateDodge();
				
				onBattleRoleDataUpdate(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData());
				
				doBattleUITweenShow(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType());
			}
			else if( notification.Name.Equals("STOP_BATTLE_TWEEN_NOW") )
			{
				// The battle view is cleared only if it exists. The control panel is hidden in
				// either case.
				if( m_battleView != null )
				{
					m_battleView.mainContainer.SetActive(false);
					m_battleView.monsterHpBarView.clear();
					m_battleView.monsterHpBarView.hide();
					m_battleView.resetSkillCDs();
					m_battleView.clearSnipers();
					m_battleView.clearLocateIcons();
					m_battleView.weaponBuffView.deactiveBuff();
				}
				GameFunction.hideMediator(WindowMediatorNameDefine.CONTROL_PANEL_MEDIATOR);
			}
			else if( notification.Name.Equals("START_TEAM_BATTLE_NOW") )
			{
				// Tells the server that loading finished, passing the team id.
				sendNotification("TELL_SERVER_ENTER_LOAD_FINISH_DO", ApplicationControllerCenter.getInstance().teamController.getMyTeamID());
			}
			else if( notification.Name.Equals("SERVER_TOLD_TEAM_START_FIGHT_NOTI") )
			{
				// A server-told start runs with false here. The DO_START_BATTLE_ON_SERVER_TOLD
				// branch below passes true.
				doStartBattleOnServerTold(false);
			}
			else if( notification.Name.Equals("SERVER_TOLD_TEAM_START_LOGIN_RELAYSERVER_NOTI") )
			{
				// Shows the relay-server login hint. The success and countdown branches change
				// this text only while the label is visible.
				m_battleView.battleHintLabel.show();
				m_battleView.battleHintLabel.setText( LanguageConfig.instance.getCommonString(2413) );
			}
			else if( notification.Name.Equals("LOGIN_RELAYSERVER_SUCCESS_NOTI") )
			{
				if( m_battleView.battleHintLabel.visible )
				{
					m_battleView.battleHintLabel.setText( LanguageConfig.instance.getCommonString(2424) );
				}
			}
			else if( notification.Name.Equals("LOADING_REMOTE_DATA_PREPARE_REQUEST") )
			{
				doPrepareRemoteData(notification.Body);
			}
			else if( notification.Name.Equals("LOADING_LOCAL_DATA_PREPARE_REQUEST") )
			{
				doPrepareLocalData(notification.Body);
			}
			else if( notification.Name.Equals("BIGSKILL_ATTACK_START") )
			{
				if( m_battleView != null )
				{
					// In the freshman guide, big-skill step 1 moves to step 2 and fires the guide
					// notification once. Later attacks see 2 and skip it.
					if( GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE) &&
						GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_BIG_SKILL) == 1 )
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_BIG_SKILL, 2);
						sendNotification("GUIDE_BATTLE_BIG_SKILL_ATTACK");
					}
					
					// Switches the view to touch kill mode and places snipers over the enemy
					// group.
					m_battleView.EnableTouch();
					m_battleView.m_eKillMode = BattleView.KillMode.eTouchMode;
					m_battleView.initSnipers( ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(PlayerGroupDefine.ENEMY) );
				}
			}
			else if( notification.Name.Equals("BIGSKILL_ATTACK_END") )
			{
				// Goes back to normal kill mode and removes the touch subscription and the
				// snipers.
				m_battleView.m_eKillMode = BattleView.KillMode.eNormalMode;
				m_battleView.UnsubscribeEvent();
				m_battleView.hideSnipers();
			}
			else if( notification.Name.Equals("EXIT_BATTLE_COPY_NOTI") )
			{
				// The body is the copy id. The battle is closed before the exit statistics are
				// posted.
				int copyid = (int)notification.Body;
				doCloseBattle(copyid);
				
				StatisticsVo vo = new StatisticsVo();
				vo.nType = StatisticsVo.StatisticsTypeCopyExit;
				vo.nValue = copyid;
				SendNotification("POST_STATISTICS_MESSAGE", vo);
			}
			else if( notification.Name.Equals("OPEN_COPY_BOX_NOTI") )
			{
				// Box-open responses that arrive while out of battle are ignored.
				if( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() !=
					BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE )
				{
					global::com.bridano.v2.copy.MessageOpenBoxResponse openBoxResponse = notification.Body as global::com.bridano.v2.copy.MessageOpenBoxResponse;
					if( openBoxResponse != null )
					{
						MagicBoxConfigData magicBoxCfg = ConfigDataManagerCenter.getInstance().getData( ConfigDataType.TYPE_MAGIC_BOX, openBoxResponse.boxid ) as MagicBoxConfigData;
						if( magicBoxCfg != null )
						{
							// Fashion-suit boxes always raise the treasure count. Other boxes
							// raise it only when they belong to the current copy.
							if( magicBoxCfg.getBoxType() == global::com.bridano.v2.constant.COPY_BOX_ITEM_KIND.BOX_FASHION_SUIT )
							{
								ApplicationControllerCenter.getInstance().battleApplicationController().increaseTreasureCount();
							}
							else
							{
								if( ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId() == openBoxResponse.copyid )
								{
									ApplicationControllerCenter.getInstance().battleApplicationController().increaseTreasureCount();
								}
								
								CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.TYPE_COPY_CONFIG, openBoxResponse.copyid) as CopyConfigData;
								// Only item boxes are recorded as opened, under the island of
								// their copy.
								if( copyConfig != null && magicBoxCfg.getBoxType() == global::com.bridano.v2.constant.COPY_BOX_ITEM_KIND.BOX_ITEM )
								{
									ApplicationControllerCenter.getInstance().copyApplicationController().addCopyOpenBox(copyConfig.getIslandID(), openBoxResponse.boxid);
								}
							}
						}
					}
				}
			}
			else if( notification.Name.Equals("SHOW_BIG_SKILL_BUTTON") )
			{
				m_battleView.showBigSkillButton();
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_ATTACK_END") )
			{
				// These guide branches act only while FRESHMAN_GUIDE_ID equals the id checked.
				// Attack-end also pauses the battle with -1 and shows the current guide step.
				if( GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100001 )
				{
					onBattleToolsReleased(m_battleView.toolsBar.ToolAttack);
					ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(-1);
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryShowCurrentGuide();
				}
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_ATTACK_ALL_END") )
			{
				if( GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100001 )
				{
					onBattleToolsReleased(m_battleView.toolsBar.ToolAttack);
				}
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_SKILL_1") )
			{
				if( GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100001 )
				{
					onBattleToolsReleased(m_battleView.toolsBar.ToolSkill1);
				}
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_SKILL_2") )
			{
				if( GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100003 )
				{
					onBattleToolsReleased(m_battleView.toolsBar.ToolSkill2);
				}
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_ATTACK_RELEASED") )
			{
				// Replays a button release on the tools bar, as if the player had let go of it.
				onBattleToolsReleased(m_battleView.toolsBar.ToolAttack);
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_JUMP_RELEASED") )
			{
				onBattleToolsReleased(m_battleView.toolsBar.ToolJump);
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_BIGSKILL_RELEASED") )
			{
				// The big-skill tool may be absent, so it is checked for null before the press or
				// release is replayed.
				if( m_battleView.toolsBar.ToolBigSkill != null )
				{
					onBattleToolsReleased(m_battleView.toolsBar.ToolBigSkill);
				}
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_BIGSKILL_PRESSED") )
			{
				if( m_battleView.toolsBar.ToolBigSkill != null )
				{
					onBattleToolsPressed(m_battleView.toolsBar.ToolBigSkill);
				}
			}
			else if(notification.Name.Equals("GUIDE_BATTLE_CALLSKILL_PRESSED") )
			{
				onBattleToolsPressed(m_battleView.toolsBar.ToolCall);
			}
			else if(notification.Name.Equals("GUIDE_BATTLE_CALLSKILL_RELEASED"))
			{
				onBattleToolsReleased(m_battleView.toolsBar.ToolCall);
			}
			else if( notification.Name.Equals("GUIDE_BATTLE_RELEASE_CALLSKILL") )
			{
				// Makes the local player release the call skill currently in use, if the player
				// exists.
				IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				if( player != null )
				{
					player.getFighter().releaseCurrentCallSkill();
				}
			}
			else if( notification.Name.Equals("GUIDE_COPY_END") )
			{
				// The flag is reset before processEndBattle runs, so the deferred end runs only
				// once per flag set. It uses the stored end message with true.
				if( m_cachedGuideEndBattle )
				{
					m_cachedGuideEndBattle = false;
					processEndBattle(m_currentCopyEndNoti, true);
				}
			}
			else if( notification.Name.Equals("SIMULATE_BIGSKILL_TOUCH") )
			{
				if( GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_ATTACK_MODE) )
				{					
					// The body is a screen position. It drives both the point attack and the slash
					// attack, and the Vector3 conversion sets z to 0.
					Vector2 touchPos = (Vector2)notification.Body;	
					
					m_battleView.doBigSkillPointAttack(touchPos, false);
					m_battleView.doBigSkillSlashAttack((Vector3)touchPos, touchPos);
				}
			}
			else if( notification.Name.Equals("USE_MAGIC_INCOPY_START") )
			{				
				// Each magic-in-copy step stops the BattlePF tween queue before it plays its own
				// entry, so tweens from an earlier step cannot overlap.
				ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(-1);
				UITweenerWrapperManager.instance.stopTweenerQueue("BattlePF");
				UITweenerWrapperManager.instance.playTweenerQueue("BattlePF",BattleViewUITweenEventListener.USE_MAGIC_INCOPY_START, null);
				
				sendNotification ( "HIDE_CONTROLPANEL" );
			}
			else if( notification.Name.Equals("USE_MAGIC_INCOPY_END") )
			{
				// The end step mirrors the start step: it resumes the battle and shows the control
				// panel again.
				ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
				UITweenerWrapperManager.instance.stopTweenerQueue("BattlePF");
				UITweenerWrapperManager.instance.playTweenerQueue("BattlePF",BattleViewUITweenEventListener.USE_MAGIC_INCOPY_END, null);
				
				sendNotification ( "SHOW_CONTROLPANEL" );
			}
			else if( notification.Name.Equals("START_USE_MAGIC_INCOPY") )
			{
				// Closes the magic book and resumes the battle, then hides chat while the new
				// magic is in use.
				closeMagicBook();
				ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
				UITweenerWrapperManager.instance.stopTweenerQueue("BattlePF");
				UITweenerWrapperManager.instance.playTweenerQueue("BattlePF",BattleViewUITweenEventListener.START_USE_MAGIC_INCOPY, null);
				
				if( m_battleView != null && m_battleView.m_chatWrapper != null )
				{
					m_battleView.m_chatWrapper.hide();
				}
			}
			else if( notification.Name.Equals("END_USE_MAGIC_INCOPY") )
			{
				//多人副本，结束替换法术正常  其他副本替换法术失败   目前只有多人副本 允许替换法术，所以用以下条件判断
				if( m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == CopyType.COPY_FUSION && m_currentCopyConfig.getSubType() == 1 )
				{
					if( null != m_battleView )
					{
						if( m_battleView.m_chatWrapper != null )
						{
							m_battleView.m_chatWrapper.show();
						}
						UITweenerWrapperManager.instance.stopTweenerQueue("BattlePF");
						UITweenerWrapperManager.instance.playTweenerQueue("BattlePF",BattleViewUITweenEventListener.END_USE_MAGIC_INCOPY, null);
						
						if (null != m_battleView.pveHeadContainer)
						{
							m_battleView.pveHeadContainer.setShowMagicSlots(false);
						}
					}
					sendNotification ( "SHOW_CONTROLPANEL" );
				}
			}
			else if( notification.Name.Equals("NEW_SYS_OPEN_END") )
			{
				//多人副本，结束替换法术正常  其他副本替换法术失败   目前只有多人副本 允许替换法术，所以用以下条件判断
				if( null != m_battleView && null != m_battleView.pveHeadContainer && m_currentCopyConfig != null
					&& m_currentCopyConfig.getCopyType() == CopyType.COPY_FUSION
					&& m_currentCopyConfig.getSubType() == BattleStateDefine.MAGIC_BOOK_REPLACE_COPY_SUB_TYPE)
				{
					// The body is the index of the magic slot to open. It applies only in fusion
					// copies of the magic-book-replace sub type.
					m_battleView.pveHeadContainer.openMagicSlot((int)notification.Body);	
				}
			}
			else if( notification.Name.Equals("HIDE_THREE_STAR_TIPS") )
			{
				if( null != m_battleView )
				{
					// Swaps the star tips from the expanded button to the collapsed one.
					m_battleView.m_btnStarIn.hide();
					m_battleView.m_btnStarOut.show();
				}
			}
			else if( notification.Name.Equals("ENTER_BATTLE_ANGRY_STATE") )
			{
				// The body is a bool that turns the angry state on or off.
				setBattleEnterAngryState((bool)notification.Body);
			}

			else if( notification.Name.Equals("BATTLE_GUIDE_NOTIFY") )
			{
				// Skipped in the game editor and when no copy config is loaded.
				if( !GameCommonInfo.bGameEditor && m_currentCopyConfig != null )
				{
					FrameNotifyVO vo = (FrameNotifyVO)notification.Body;
					//加载副本前引导 逻辑，进公会第一次比武会触发
					if( (int)vo.floatParam == -1 )
					{
						if( m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_GANG_BATTLE )
						{
							ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(vo.intParam);
						}
					}
					else if( (int)vo.floatParam == m_currentCopyConfig.getCopyID() )
					{
						ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(vo.intParam);
					}
				}
			}
			else if( notification.Name.Equals("ADD_DYNAMIC_KILL_TARGET") )
			{
				// Dynamic kill-target changes are forwarded only when the current processor is a
				// DynamicKillPassConditionProcessor. With any other processor they are dropped.
				if( m_currentPassProcessor != null && m_currentPassProcessor is DynamicKillPassConditionProcessor )
				{
					(m_currentPassProcessor as DynamicKillPassConditionProcessor).addDynamicKill((int)notification.Body);
				}
			}
			else if( notification.Name.Equals("REMOVE_DYNAMIC_KILL_TARGET") )
			{
				if( m_currentPassProcessor != null && m_currentPassProcessor is DynamicKillPassConditionProcessor )
				{
					(m_currentPassProcessor as DynamicKillPassConditionProcessor).removeDynamicKill((int)notification.Body);
				}
			}
			else if( notification.Name.Equals("CLEAR_DYNAMIC_KILL_TARGETS") )
			{
				if( m_currentPassProcessor != null && m_currentPassProcessor is DynamicKillPassConditionProcessor )
				{
					(m_currentPassProcessor as DynamicKillPassConditionProcessor).clearDynamicKills();
				}
			}
			else if( notification.Name.Equals("ACTIVE_DYNAMIC_KILL_PASS") )
			{
				if( m_currentPassProcessor != null && m_currentPassProcessor is DynamicKillPassConditionProcessor )
				{
					(m_currentPassProcessor as DynamicKillPassConditionProcessor).activeKill();
				}
			}
			else if( notification.Name.Equals("DEACTIVE_DYNAMIC_KILL_PASS") )
			{
				if( m_currentPassProcessor != null && m_currentPassProcessor is DynamicKillPassConditionProcessor )
				{
					(m_currentPassProcessor as DynamicKillPassConditionProcessor).deactiveKill();
				}
			}
			else if( notification.Name.Equals("REMOVE_OLD_TERRAIN_NOTI") )
			{
				// Drop items are cleared whenever the old terrain is removed.
				doClearDropItems();
			}
			else if( notification.Name.Equals("RESET_GAME_NOTI") )
			{
				// Only a game reset during a battle stops AI, pauses time, exits the battle, turns
				// off host AI and clears caches and PK records.
				if( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() !=
					BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE )
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
					ApplicationControllerCenter.getInstance().battleApplicationController().pauseTime();
					ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle(true);
					ApplicationControllerCenter.getInstance().aiApplicationController().switchHostAI(false, false, true);
					
					doClearCaches();
					
					doClearPKRecords();
				}
				
				// The icon atlases and the key listener are released on every reset, whether or
				// not a battle was running.
				skillIconAtlas = null;
				callSkillIconAtlas = null;
				m_keyListener = null;
			}
			else if( notification.Name.Equals("SKIP_DAY_NOTI") )
			{
				if( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING ||
					ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_READY_FIGHT )
				{
					if( m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() != CopyType.COPY_STORY &&
						m_currentCopyConfig.getCopyType() == CopyType.COPY_RANDOM_MONSTERS )
					{
					}
				}
			}
			else if( notification.Name.Equals("PAUSE_BATTLE") )
			{
				// Pause and resume are symmetric. Both act only outside the main city and only
				// while the battle is in the fighting state.
				if( !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY) &&
					ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING )
				{
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
					ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle(-1);
				}
			}
			else if( notification.Name.Equals("RESUME_BATTLE") )
			{
				if( !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY) &&
					ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING )
				{
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
					ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
				}
			}
			else if( notification.Name.Equals("BACK_ONLINE_NOTI") )
			{
				if( !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY) )
				{
					// When coming back online in PK, team or PK-score battles, the battle exits
					// directly, or the exit is deferred in the same way during the big-skill mode.
					if( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH ||
						ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP ||
						ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE ||
						ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE ||
						ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG ||
					    ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE )
					{
						if( GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_MODE) )
						{
							//大招模式中
							m_cachedExitBattle = true;
							m_cachedExitBattleDirectly = true;
							GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.BIG_SKILL_FORCE_END, true);
						}
						else
						{
							processExitBattle(true);
						}
					}
					else if( ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == 10 )
					{
						AppCC.instance.campusApplicationcontroller().compareMaxPlayerGradeId();
						ApplicationControllerCenter.getInstance().terrainApplicationController().showTerrain();
					
						int currCityId = AppCC.instance.campusApplicationcontroller().getCurCityId();
						ApplicationFacade.instance.SendNotification("REQ_SERVER_ENTER_SCENE_DO", currCityId);

						ApplicationFacade.instance.SendNotification("END_SMALLGAME_TO_CAMPUS_NOTI");
					}
				}
			}
			else if( notification.Name.Equals("BREAK_PVP_BATTLE") )
			{
				// Only breaks a running battle type. While fighting it exits directly through the
				// EXIT_COPY_DIRECTLY branch; otherwise it returns to the last scene.
				if( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() != BattleStateDefine.BattleType.BATTLE_TYPE_NONE )
				{
					if( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING )
					{
						sendNotification("EXIT_COPY_DIRECTLY");
					}
					else
					{
						sendNotification("GO_BACK_LAST_SCENE");
					}
				}
			}
			else if( notification.Name.Equals("RESET_BATTLE_VISUAL") )
			{
				if( m_battleView != null )
				{
					m_battleView.resetSkillCDs();
					m_battleView.clearSnipers();
					m_battleView.clearLocateIcons();
					m_battleView.weaponBuffView.deactiveBuff();
					// The auto-fight state is restored from m_cachedAutoFightState.
					m_battleView.setAutoFightState(m_cachedAutoFightState, false);
					
					if( m_battleView.comboView != null )
					{
						m_battleView.comboView.resetCombo();
					}
				}
			}
			else if( notification.Name.Equals("RESET_BATTLE_SKILL_VISUAL") )
			{
				// The body chooses whether call skills are refreshed too. Magic skills and dodge
				// are always refreshed.
				bool bUpdateCallSkill = (bool)notification.Body;
				if( bUpdateCallSkill )
				{
					updateCallSkills();
				}
				
				updateMagicSkills();
				updateDodge();
			}
			else if( notification.Name.Equals("FIGHT_COPY_AGAIN") )
			{
				// The body is the copy id. When it is positive, the current battle closes and the
				// same copy is entered again.
				int param = (int)notification.Body;
				if( param > 0 )
				{
					doCloseBattle( param );
					sendNotification("ENTER_COPY", param);
				}
			}
			else if( notification.Name.Equals("DO_START_BATTLE_ON_SERVER_TOLD") )
			{
				doStartBattleOnServerTold(true);
			}
			else if( notification.Name.Equals("TEAM_COPY_REVIVE_NOTI") )
			{
				// Passes the revive cooldown and its reason to the battle controller.
				global::com.bridano.v2.copy.MessageTeamCopyReviveNoti teamReviveNoti = notification.Body as global::com.bridano.v2.copy.MessageTeamCopyReviveNoti;
				ApplicationControllerCenter.getInstance().battleApplicationController().setBattleReviveCDTime(teamReviveNoti.cd, teamReviveNoti.reason);
			}
			else if( notification.Name.Equals("OPEN_COPY_BOX_END") )
			{
				if( m_battleView != null )
				{
					// Removes the locate icon of the box NPC that was just opened.
					m_battleView.removeLocateIcon(notification.Body as ISceneNPCObject);
				}
			}
			else if( notification.Name.Equals("ON_TREASURE_NPC_READY") )
			{
				if( m_battleView != null )
				{
					CopyConfigData copyData = ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyConfig() as CopyConfigData;
					// The locate icon is shown when there is no copy config, or when its param
					// allows selection.
					if( copyData == null || copyData.getParam() == CopyConfigData.COPY_PARAM_CAN_SELECT )
					{
						m_battleView.showLocateIcon(notification.Body as ISceneNPCObject);
					}
				}
			}
			else if( notification.Name.Equals("LOCK_BATTLE_UI_NOW") )
			{
				// The lock state is stored globally even when the view is missing. Locking turns
				// auto-fight off.
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_BATTLE_UIS, true);
				
				if( m_battleView != null )
				{
					m_battleView.autoFightButton.hide();
					m_battleView.setAutoFightState(false, false);
					m_battleView.toolsBar.hide();
				}
			}
			else if( notification.Name.Equals("UNLOCK_BATTLE_UI_NOW") )
			{
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_BATTLE_UIS, false);
				
				if( m_battleView != null )
				{
					// Unlocking restores auto-fight from the cached state, unless
					// AUTO_FIGHT_BTN_KEEP_HIDE is set.
					if( !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.AUTO_FIGHT_BTN_KEEP_HIDE) )
					{
						m_battleView.autoFightButton.show();
						m_battleView.setAutoFightState(m_cachedAutoFightState, m_battleView.autoFightButton.isSelected);
					}
					m_battleView.toolsBar.show();
				}
			}
			else if( notification.Name.Equals("REFRESH_BATTLE_TEAM_LIST") )
			{
				if( m_battleView != null )
				{
					updateTeamMemberView();
				}
				
				// Only multi-copy, GVG and random-monster processors check their team members when
				// the team list changes.
				if( m_currentPassProcessor is MultiCopyPassConditionProcessor )
				{
					(m_currentPassProcessor as MultiCopyPassConditionProcessor).checkTeamMembers();
				}
				else if( m_currentPassProcessor is GVGCopyPassConditionProcessor )
				{
					(m_currentPassProcessor as GVGCopyPassConditionProcessor).checkTeamMembers();
				}
				else if( m_currentPassProcessor is RandomMonsterPassConditionProcessor )
				{
					(m_currentPassProcessor as RandomMonsterPassConditionProcessor).checkTeamMembers();
				}
			}
			else if( notification.Name.Equals("BATTLE_LOAD_TIME_OUT") )
			{
				onBattleLoadTimeOut();
			}
			else if( notification.Name.Equals("BATTLE_OTHERS_LOAD_TIME_OUT") )
			{
				onBattleOthersLoadTimeOut();
			}
			else if( notification.Name.Equals("BATTLE_CONSUME_NOT_ENOUGH") )
			{
				onBattleConsumeNotEnough();
			}
			else if( notification.Name.Equals("HIDE_BATTLE_BOSS_HP_BAR") )
			{
				if( null != m_battleView )
				{
					m_battleView.monsterHpBarView.hide();
				}
			}
			else if( notification.Name.Equals("SHOW_BATTLE_BOSS_HP_BAR") )
			{
				if( null != m_battleView )
				{
					// The boss HP bar is shown through a tween queue entry, while hiding it is
					// done directly.
					UITweenerWrapperManager.instance.playTweenerQueue("BattlePF",BattleViewUITweenEventListener.SHOW_BAT_BOSS_HPBAR, null);
				}
			}
			else if( notification.Name.Equals("HIDE_BATTLE_CONTROL_RELATED") )
			{
				if( null != m_battleView )
				{
					m_battleView.toolsBar.hide();
					m_battleView.pauseButton.hide();
					m_battleView.autoFightButton.hide();
				}
			}
			else if( notification.Name.Equals("SHOW_BATTLE_CONTROL_RELATED") )
			{
				if( null != m_battleView )
				{
					m_battleView.toolsBar.show();
					m_battleView.pauseButton.show();
					m_battleView.autoFightButton.show();
				}
			}
			else if( notification.Name.Equals("SET_BATTLE_AUTO_FIGHT_STATE") )
			{
				if( null != m_battleView )
				{
					m_battleView.setAutoFightState(true, (bool)notification.Body);
				}
			}
			else if( notification.Name.Equals("NOTICE_UPDATE") )
			{
				// Chat data is reloaded only while the window is visible and the view exists.
				if( !isWindowVisibled() || m_battleView == null )
				{
					return;
				}
				m_battleView.InitChatData();
			}
			else if( notification.Name.Equals("SINGLE_COPY_REVIVE_FINISH") )
			{
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SHOW_STRONG, false);
				// If a REVIVE_WUDI_TIME constant exists, the revived player gets invincibility for
				// its first int value. Otherwise the player revives with no protection.
				ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.REVIVE_WUDI_TIME);
				if( constConfig != null )
				{
					ApplicationControllerCenter.getInstance().battleApplicationController().revivePlayer(GameCommonInfo.MY_UID, RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, constConfig.getFirstIntValue());
				}
				else
				{
					ApplicationControllerCenter.getInstance().battleApplicationController().revivePlayer(GameCommonInfo.MY_UID, RoleConfigData.ProtecType.PROTECT_TYPE_NONE, 0);
				}
							
				// After the revive, the battle resumes, its state is reset, and AI and keys come
				// back on.
				ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
				ApplicationControllerCenter.getInstance().battleApplicationController().resetBattleState();
				ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
			}
			else if( notification.Name.Equals("SINGLE_COPY_REVIVE_CANCEL") )
			{
				onCopyPassFailedInner(m_currentCopyConfig);
			}
			else if ( notification.Name.Equals("SINGLE_COPY_PART_REVIVE_FINISH") )//关卡复活重生
			{
				// Same revive sequence as SINGLE_COPY_REVIVE_FINISH, used for a revive within a
				// stage.
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SHOW_STRONG, false);
				ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.REVIVE_WUDI_TIME);
				if( constConfig != null )
				{
					ApplicationControllerCenter.getInstance().battleApplicationController().revivePlayer(GameCommonInfo.MY_UID, RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, constConfig.getFirstIntValue());
				}
				else
				{
					ApplicationControllerCenter.getInstance().battleApplicationController().revivePlayer(GameCommonInfo.MY_UID, RoleConfigData.ProtecType.PROTECT_TYPE_NONE, 0);
				}
							
				ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
				ApplicationControllerCenter.getInstance().battleApplicationController().resetBattleState();
				ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
			}
			else if( notification.Name.Equals("SINGLE_COPY_PART_REVIVE_CANCEL") )//关卡取消复活重生
			{
				onCopyGatePassFailedInner();
			}
			else if( notification.Name.Equals("CLOSE_BATTLE_NOW") )
			{
				// Uses the loaded copy config's id, or the battle controller's current copy id if
				// none is loaded. A copy id of 0 or less closes nothing.
				int nCopyID = 0;
				if( m_currentCopyConfig != null )
				{
					nCopyID = m_currentCopyConfig.getId();
				}
				else
				{
					nCopyID = ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId();
				}
				
				if( nCopyID > 0 )
				{
					doCloseBattle(nCopyID);
				}
			}
			else if( notification.Name.Equals("FLOOR_100_COPY_END") )
			{
				// The 100-floor and 100-meter ends count as a pass only while the current copy has
				// the matching type.
				if( m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_100FLOOR )
				{
					onCopyPassSuccess(m_currentCopyConfig);
				}
			}
			else if( notification.Name.Equals("METER_100_COPY_END") )
			{
			   if( m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == CopyDefine.COPY_TYPE_100METER)
			   {
			       onCopyPassSuccess(m_currentCopyConfig);
			   }
			}
			else if( notification.Name.Equals("CLEAR_PK_RECORDS") )
			{
				doClearPKRecords();
			}
			else if( notification.Name.Equals("TEAM_COPY_UPDATE_NETSTATE_NOTI") )
			{
				// Returns when the body is not a KeyValuePair. Otherwise its key and value update
				// the net state shown for the team.
				KeyValuePair pValue = notification.Body as KeyValuePair;
				if( pValue == null )
				{
					return;
				}
				
				updateBattleNetState(pValue.key,pValue.value);
			}
			else if( notification.Name.Equals("PLAYER_PROTECTED_TYPE") )
			{
				RoleProtectedVo body = notification.Body as RoleProtectedVo;	
				onPlayerProtected(body);
			}
			else if ( notification.Name.Equals("RELAY_SERVER_CONNECT_COUNTDOWN") )
			{
				if( m_battleView != null && m_battleView.battleHintLabel != null && m_battleView.battleHintLabel.visible )
				{
					int nCountDown = (int)notification.Body;
					m_battleView.battleHintLabel.setText( StringUtils.combine(LanguageConfig.instance.getCommonString(2413), LanguageConfig.instance.getCommonString(1319,nCountDown)) );
				}
			}
			else if( notification.Name.Equals("TEAM_NEXT_COPY_ERROR") )
			{
				// A next-copy error only matters inside a trophy training copy, where it sends
				// EXIT_XIUXING_COPY.
				if( m_currentCopyConfig != null && m_currentCopyConfig.getCopyType() == CopyType.COPY_XIUXING_TROPHY )
				{
					sendNotification("EXIT_XIUXING_COPY");
				}
			}
		}

		#endregion

	}
}
