/*
 * Prepares battle data while a scene loads, turns battle and parkour tool input into virtual key
 * or gear calls, and drives the secret-copy progress and boss effects. doPrepareRemoteData sorts
 * the loading config into a plain, score or PK case; only the PK case adds opponents to the scene
 * and queues extra effect and sound-bank resources, and the other cases just report
 * LOADING_REMOTE_DATA_PREPARE_END. doPrepareLocalData either reports local preparation as finished
 * or sets m_cachedPrepareLocalData and shows this mediator first. The tool handlers share a lazily
 * cached m_keyListener and respect the global UI lock states. The secret-copy handlers form a
 * chain: a kill effect, then a plus effect, then a flash effect, then prepareBoss; a separate
 * tween and effect sequence ends in showBoss.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
	public partial class BattleMediator : BaseNavigationApplicationViewMediator,
		IUITweenWrapperEventListener,
	    IPromptEventListener,
	    IBattleApplicationControllerEventListener,
		IDayCopyPassConditionProcessorEventListener,
		IRandomMonsterPassConditionProcessorEventListener,
	    ISecretPassConditionProcessorEventListener,
	    ITimePassConditionProcessorEventListener,
	    ITowerPassConditionProcessorEventListener,
		IUIButtonWrapperEventListener,
		IUIToggleButtonWrapperEventListener,
		IGlobalTimerEventListener
	{
		/// <summary>
		/// Three flags decide the result: sucess false or score true only sends
		/// LOADING_REMOTE_DATA_PREPARE_END; pk true runs the opponent-building path, which sends no
		/// prepare-end notification here; anything else also just sends prepare-end.
		/// </summary>
		protected void doPrepareRemoteData(object config)
		{
			// sucess starts true, so a scene part outside the PK scene types falls through with pk
			// and score false and ends at the plain prepare-end send.
			bool sucess = true;
			bool pk = false;
			bool score = false;

			// copyID stays -1 when the config is neither a scene part nor a copy; it is read only
			// on the PK path, where it becomes each created role's current scene.
			int copyID = -1;
			ScenePartConfigData partData = config as ScenePartConfigData;
			if(null != partData)
			{
				// For a scene part, the copy ID comes from the terrain controller's current scene,
				// not from the config object.
				copyID = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();

				// 检测当前是否是pk场景。
				int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
				if(sceneType == BaseCopyConfigData.TYPE_JJC || sceneType == BaseCopyConfigData.TYPE_EXPEDITION
					|| sceneType == BaseCopyConfigData.TYPE_SCORE_PK)
				{
					// Only a CopyPartConfigData inside a JJC, expedition or score-PK scene takes
					// the PK path; any other part type in those scenes clears the PK records and
					// resets CURRENT_PK_SCENE to 0 while pk stays false.
					if (partData is CopyPartConfigData)
					{
						sucess = true;
						pk = true;
					}
					else
					{
						doClearPKRecords();

						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, 0);
					}
				}
			}
			else
			{
				CopyConfigData copyData = config as CopyConfigData;
				if(null == copyData)
				{
					sucess = false;
				}
				else
				{
					// For a full copy config, the copy ID comes from the config's scene ID.
					copyID = copyData.getSceneID();

					// New-hand player test copies set sucess false, so they skip every preparation
					// step and only report prepare-end.
					if (copyData.getCopyType() == CopyConfigData.COPY_TYPE_NEW_HAND_PLAYER_TEST)
					{
						sucess = false;
					}
					else if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0)
					{
						// A team ID above 0 takes the score path, which only reports prepare-end;
						// the PK battle type is checked only when the player is not in a team.
						score = true;
					}
					else
					{
						BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
						pk = battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH
							|| battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE;
					}
				}
			}

			if(sucess)
			{
				if(score)
				{
					sendNotification(ApplicationNotificationCenter.LOADING_REMOTE_DATA_PREPARE_END);
				}
				else
				{
					if(pk)
					{
						// Holds config IDs of roles whose monster sound bank must be preloaded;
						// these become bank paths at the end of the PK path.
						List<int> sounds = new List<int>();
						// Players cached earlier are sent to the scene once and then the list is
						// cleared, so a later call does not add them a second time.
						if(m_cachedPkPlayers.Count > 0)
						{
							for(int i = 0, l = m_cachedPkPlayers.Count; i < l; i++)
							{
								sendNotification(ApplicationNotificationCenter.SCENE_ADD_PLAYER, m_cachedPkPlayers[i]);

								if(SoundBankConfigData.isMonsterPreloadBank(m_cachedPkPlayers[i].roleData.getConfigID()))
								{
									sounds.Add(m_cachedPkPlayers[i].roleData.getConfigID());
								}
							}

							m_cachedPkPlayers.Clear();
						}

						// A negative m_nChallengePlayer means the opponent is built locally; zero
						// or positive values go straight to processPkBattleData. For example -5
						// yields createSimulatePlayerData(-5, 5, type) outside expedition scenes.
						if(m_nChallengePlayer < 0)
						{
							doAddReceivedPlayer(m_nChallengePlayer);

							int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
							// In expedition scenes the opponent is a monster built from
							// m_expeditionFinalBossID, using the negative challenge ID as its
							// player ID, in the enemy group and idle.
							if(BaseCopyConfigData.TYPE_EXPEDITION == sceneType)
							{
								int bossID = m_expeditionFinalBossID;
								IPlayer player = ApplicationControllerCenter.getInstance().playerApplicationController()
									.createMonster(m_nChallengePlayer,
												   bossID,
												   PlayerGroupDefine.ENEMY,
												   PlayerBehaviorDefine.IDLE,
												   CopyItemConfig.ItemSubType.ITEM_SUBTYPE_OTHERS,
												   0);

								// The boss's stats come from the EXPEDITION_FINAL_BOSS entry keyed
								// by the local player's level, not by the boss ID; without that
								// entry none of the stat setters below run.
								int mylv = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
								ExpeditionFinalBossConfigData bossData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.EXPEDITION_FINAL_BOSS, mylv) as ExpeditionFinalBossConfigData;
								if(null != bossData)
								{
									player.getRoleData().setEnergyLevel(bossData.getEnergyLevel());
									player.getRoleData().setGrowID(bossData.getGrowID());
									player.getRoleData().setLevel(bossData.getCopyLevel());
									player.setInCopy();

									// PK attributes are derived from the energy level and grow ID
									// set just above, so those two setters must run first.
									Dictionary<int, int> growAttris = RoleUtility.getGrowAttriListByEnergyLevel(player.getRoleData().energyLevel(), player.getRoleData().growID());
									player.getRoleData().setPkAttriByDict(growAttris);

									GrowAttriConfigData growAttriData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GROW_ATTRI, player.getRoleData().growID()) as GrowAttriConfigData;
									if(null == growAttriData)
									{
										if (DebugInfo.DEBUG)
										{
											DebugInfo.LogError(string.Format("Miss GrowAttriConfigData with Monster ID: {0}", player.getRoleData().getConfigID()));
										}
									}
									else
									{
									// HP is energy level times the grow table's HP value, cast to
									// int; for example energy level 3 with a grow value of 120.5
									// gives 361. Current HP is set to match, and only then is
									// saveLastHP called.
									player.getRoleData().setHP((int)(player.getRoleData().energyLevel() * growAttriData.getGrowValueBy(GrowAttriConfigData.COLUMN_HP)));
									player.getRoleData().setCurrentHP(player.getRoleData().getHP());
									player.getRoleData().saveLastHP();

									// MP uses the grow table's MP value alone, without the
									// energy-level factor applied to HP.
									player.getRoleData().setMp((int)(growAttriData.getGrowValueBy(GrowAttriConfigData.COLUMN_MP)));
									player.getRoleData().setCurrentMP(player.getRoleData().getMP());
									}

									// The boss always starts the fight with current SP at 0.
									player.getRoleData().setSP(player.getRoleData().getSP());
									player.getRoleData().setCurrentSP(0.0f);
								}

								// These run whether or not the boss config was found: the monster
								// is marked as a PK player, key control is disabled and the head
								// HP display is refreshed.
								player.getRoleData().asPKPlayer(true);
								player.getFighter().disableKeyControl(true);
								player.updateHeadHPInfo();

								// The display name comes from the role config looked up by the
								// boss ID.
								RoleConfigData roleData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, bossID) as RoleConfigData;
								player.getRoleData().setName(roleData.getName());

								// The boss is placed at born point index 0 of the PK match
								// positions and turned left.
								Vector3 bornPoint = ApplicationControllerCenter.getInstance().terrainApplicationController().getScene2PBornPositionAtPKMatch(0);
								player.setInitPosition3(bornPoint, true, false);
								player.turnLeft();

								// Create AI
								ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
								ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player, false);

								// The P2 head icon uses the boss atlas. getCopyBossAtlasID fills
								// name through ref, and a result of 0 or more loads the atlas at
								// once through startLoadNow. A negative result clears the atlas
								// and the sprite name.
								if(null != m_battleView)
								{
									string name = string.Empty;
									int atid = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBossAtlasID(bossID, ref name);
									if (atid >= 0)
									{
										string path = ResourcePath.getCopyBossAtlasPath(atid);
										UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
										m_battleView.pvpHeadContainer.P2Info.m_headIconSP.atlas = atlas;
										m_battleView.pvpHeadContainer.P2Info.m_headIconSP.spriteName = name;
										m_battleView.pvpHeadContainer.P2Info.m_headIconSP.snap();
									}
									else
									{
										m_battleView.pvpHeadContainer.P2Info.m_headIconSP.atlas = null;
										m_battleView.pvpHeadContainer.P2Info.m_headIconSP.spriteName = string.Empty;
									}
								}

								if(SoundBankConfigData.isMonsterPreloadBank(player.getRoleData().getConfigID()))
								{
									sounds.Add(player.getRoleData().getConfigID());
								}

								// Called only after the boss is fully set up and registered.
								processPkBattleData();
							}
							else
							{
								// Non-expedition opponents are simulated player data. The negative
								// challenge ID is the player ID, and its negation is passed as the
								// second argument.
								RoleData roleData = ApplicationControllerCenter.getInstance().playerApplicationController().createSimulatePlayerData(m_nChallengePlayer, -m_nChallengePlayer, m_nChallengeType);
								if(null == roleData)
								{
									if (DebugInfo.DEBUG)
									{
										DebugInfo.LogError(string.Format("竞技场NPC:{0}不存在", -m_nChallengePlayer));
									}
								}
								else
								{
									// On success the role is stamped with this scene, cached in
									// the role-data controller and announced through
									// SCENE_ADD_PLAYER. processPkBattleData runs only when the
									// data was created.
									roleData.setCurrentScene(copyID);

									// Add RoleData to local cache.
									ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(roleData);

									AddPlayerVO addPlayerData = new AddPlayerVO();
									addPlayerData.roleData = roleData;
									sendNotification(ApplicationNotificationCenter.SCENE_ADD_PLAYER, addPlayerData);

									if(SoundBankConfigData.isMonsterPreloadBank(roleData.getConfigID()))
									{
										sounds.Add(roleData.getConfigID());
									}

									processPkBattleData();
								}
							}
						}
						else
						{
							processPkBattleData();
						}

						// A negative m_nChallengeBand is negated to key the TYPE_PK_SCORE_BAND_NPC
						// config. processPkBattleData runs once after the loop, even when that
						// config entry is missing.
						if(m_nChallengeBand < 0)
						{
							PkScoreBandNpcConfigData pknpcdata = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.TYPE_PK_SCORE_BAND_NPC, -m_nChallengeBand) as PkScoreBandNpcConfigData;
							if(null != pknpcdata)
							{
								int npcid = 0;
								RoleData npcroleData = null;
								for(int i = 0, l = pknpcdata.getNpcList().Count; i < l; i++)
								{
									npcid = pknpcdata.getNpcList()[i];
									
									// Each band NPC is recorded as -npcid in
									// m_nChallengePlayersReceived, and IndexOf keeps the list free
									// of duplicates.
									if(m_nChallengePlayersReceived.IndexOf(-npcid) == -1)
									{
										m_nChallengePlayersReceived.Add(-npcid);
									}

									// The player ID is -npcid and the second argument is npcid.
									// Each created role is also given the negative band value as
									// its band ID.
									npcroleData = ApplicationControllerCenter.getInstance().playerApplicationController().createSimulatePlayerData(-npcid, npcid, m_nChallengeType);
									if(null == npcroleData)
									{
										if (DebugInfo.DEBUG)
										{
											DebugInfo.LogError(string.Format("小队天梯NPC:{0}不存在", npcid));
										}
									}
									else
									{
										npcroleData.setCurrentScene(copyID);
										npcroleData.setBandID(m_nChallengeBand);
										
										// Add RoleData to local cache.
										ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(npcroleData);
										
										AddPlayerVO addPlayerData = new AddPlayerVO();
										addPlayerData.roleData = npcroleData;
										sendNotification(ApplicationNotificationCenter.SCENE_ADD_PLAYER, addPlayerData);
										
										if(SoundBankConfigData.isMonsterPreloadBank(npcroleData.getConfigID()))
										{
											sounds.Add(npcroleData.getConfigID());
										}
									}
								}
							}

							processPkBattleData();
						}
						
						// 读取特效资源
						List<string> faxes = new List<string>();
						// preLoadEffects fills faxes through ref, using the collected sound IDs.
						ApplicationControllerCenter.getInstance().terrainApplicationController().preLoadEffects(ref faxes, sounds);
						int count = faxes.Count;
						// Effect paths and bank paths go out as two separate
						// LOADING_ADD_APPEND_RES batches, and each batch is sent only when it is
						// non-empty.
						if(count > 0)
						{
							sendNotification(ApplicationNotificationCenter.LOADING_ADD_APPEND_RES, faxes);
						}

						if(sounds.Count > 0)
						{
							List<string> banks = new List<string>();
							for(int i = 0, l = sounds.Count; i < l; i++)
							{
								// Each bank path is built from the role config ID as a string.
								banks.Add(LoadApplicationController.getPreloadPath(LoadApplicationController.LoadAssetType.Bank, sounds[i].ToString()));
							}
							
							sendNotification(ApplicationNotificationCenter.LOADING_ADD_APPEND_RES, banks);
						}
					}
					else
					{						
						sendNotification(ApplicationNotificationCenter.LOADING_REMOTE_DATA_PREPARE_END);
					}
				}
			}
			else
			{
				sendNotification(ApplicationNotificationCenter.LOADING_REMOTE_DATA_PREPARE_END);
			}
		}

		/// <summary>
		/// Reports LOADING_LOCAL_DATA_PREPARE_END at once when the battle view exists and is
		/// visible, or when the config is neither a part nor a copy. Otherwise it sets
		/// m_cachedPrepareLocalData and shows this mediator, sending nothing here.
		/// </summary>
		protected void doPrepareLocalData(object obj)
		{
			CopyPartConfigData partData = obj as CopyPartConfigData;
			if(null != partData)
			{
				if(null == m_battleView || !isWindowVisibled())
				{
					m_cachedPrepareLocalData = true;
					GameFunction.showMediator(BattleMediator.NAME);
				}
				else
				{
					sendNotification(ApplicationNotificationCenter.LOADING_LOCAL_DATA_PREPARE_END);
				}
			}
			else
			{
				CopyConfigData copyData = obj as CopyConfigData;
				if(null == copyData)
				{
					sendNotification(ApplicationNotificationCenter.LOADING_LOCAL_DATA_PREPARE_END);
					return;
				}
				else
				{
					// New-hand competition copies open the PK score battle mediator instead, and
					// no local prepare-end is sent here for them.
					if (copyData.getCopyType() == CopyConfigData.COPY_TYPE_NEW_HAND_COMPETITION)
					{
						GameFunction.showMediator(WindowMediatorNameDefine.PK_SCORE_BATTLE_MEDIATOR);
					}
					else if(copyData.getCopyType() == CopyConfigData.COPY_TYPE_NEW_HAND_PLAYER_TEST)
					{
						// New-hand player test copies report local prepare-end immediately, even
						// if the battle view is not shown.
						sendNotification(ApplicationNotificationCenter.LOADING_LOCAL_DATA_PREPARE_END);
					}
					else
					{
						if(null == m_battleView || !isWindowVisibled())
						{
							m_cachedPrepareLocalData = true;
							GameFunction.showMediator(BattleMediator.NAME);
						}
						else
						{
							sendNotification(ApplicationNotificationCenter.LOADING_LOCAL_DATA_PREPARE_END);
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps a press and release of the battle info button to DO_ACTION key down and key up.
		/// </summary>
		protected void onBattleInfoClicked(bool isDown)
		{
			// The key listener is fetched lazily and cached; if the controller still returns null,
			// the input is dropped and the fetch is retried on the next event.
			if(null == m_keyListener)
			{
				m_keyListener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
			}
			if(null == m_keyListener)
			{
				return;
			}

			if (isDown)
			{
				m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.DO_ACTION, 0.0f, false);
			}
			else
			{
				m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.DO_ACTION, false);
			}
		}

		protected void onBattleToolsPressed(BattleToolIcon icon)
		{
			if(null == m_keyListener)
			{
				m_keyListener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
			}
			if(null == m_keyListener)
			{
				return;
			}

			// LOCK_BATTLE_UIS blocks every tool press before any key event is sent.
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_UIS))
			{
				return;
			}

			// While skills are locked, presses on Skill1 to Skill3, BigSkill, Call, MagicSkill and
			// Dodge are ignored; Attack and Jump still pass.
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_SKILLS_UIS))
			{
				if(icon.getType() == BattleTools.BattleToolType.Skill1
					|| icon.getType() == BattleTools.BattleToolType.Skill2
					|| icon.getType() == BattleTools.BattleToolType.Skill3
					|| icon.getType() == BattleTools.BattleToolType.BigSkill
					|| icon.getType() == BattleTools.BattleToolType.Call
                    || icon.getType() == BattleTools.BattleToolType.MagicSkill
                    || icon.getType() == BattleTools.BattleToolType.Dodge)
				{
					return;
				}
			}

			switch(icon.getType())
			{
				case BattleTools.BattleToolType.Attack:
					m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.ATTACK, 0.0f, false);

					// In the first-battle-skill guide group, pressing attack also resumes the
					// battle and hides the current guide. GUIDE_CLICK_ATTACK below is notified on
					// every attack press, in guide mode or not.
					if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE)
						 && GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == GuideConfig.GUIDE_GROUP_FIRST_BATTLE_SKILL)
					{
						ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
						ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryHideCurrentGuide();
					}

					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.GUIDE_CLICK_ATTACK);
					break;
				case BattleTools.BattleToolType.Jump:
					m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.JUMP, 0.0f, false);
					
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.GUIDE_CLICK_JUMP);
					break;
				case BattleTools.BattleToolType.Skill1:
					m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.SKILL_01, 0.0f, false);

					if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE)
						 && GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == GuideConfig.GUIDE_GROUP_FIRST_BATTLE_SKILL)
					{
						ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.BATTLE_SKILL_1_CLICK);
					}

					// Any of the three skill buttons can trigger the FirstSkill achievement,
					// guarded by canTriggerAchieve.
					if (SceneAchievementPoint.canTriggerAchieve(SceneConfigEnums.AchievementIDs.FirstSkill))
		            {
		                SceneAchievementPoint.triggerAchieve(SceneConfigEnums.AchievementIDs.FirstSkill);
		            }
					break;
				case BattleTools.BattleToolType.Skill2:
					m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.SKILL_02, 0.0f, false);

					if (SceneAchievementPoint.canTriggerAchieve(SceneConfigEnums.AchievementIDs.FirstSkill))
					{
						SceneAchievementPoint.triggerAchieve(SceneConfigEnums.AchievementIDs.FirstSkill);
					}
					break;
				case BattleTools.BattleToolType.Skill3:
					m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.SKILL_03, 0.0f, false);

					if (SceneAchievementPoint.canTriggerAchieve(SceneConfigEnums.AchievementIDs.FirstSkill))
					{
						SceneAchievementPoint.triggerAchieve(SceneConfigEnums.AchievementIDs.FirstSkill);
					}
					break;
				case BattleTools.BattleToolType.BigSkill:
					// The big-skill guide step is notified before the key-down event is sent.
					if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE))
					{
						ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.BATTLE_BIGSKILL_CLICK_BUTTON);
					}

					m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.UNIQUE_SKILL, 0.0f, false);
					break;
				case BattleTools.BattleToolType.Call:
					m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.CALL_SERVANT, 0.0f, false);

					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.BATTLE_CALLSKILL_CLICK_BUTTON);
					break;
                case BattleTools.BattleToolType.MagicSkill:
                    m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.MAGIC_SKILL, 0.0f, false);
                    break;
                case BattleTools.BattleToolType.Dodge:
                    m_keyListener.onKeyDownEvent(PlayerControlKeyCodeDefine.DODGE, 0.0f, false);
                    break;
			}
		}

		/// <summary>
		/// Mirrors the press handler with key-up events and without guide or achievement side
		/// effects.
		/// </summary>
		protected void onBattleToolsReleased(BattleToolIcon icon)
		{
			if(null == m_keyListener)
			{
				m_keyListener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
			}
			if(null == m_keyListener)
			{
				return;
			}

			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_UIS))
			{
				return;
			}

			// While skills are locked, releases of Skill1 to Skill3, BigSkill and Call are
			// ignored; MagicSkill and Dodge releases still go through.
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_SKILLS_UIS))
			{
				if(icon.getType() == BattleTools.BattleToolType.Skill1
					|| icon.getType() == BattleTools.BattleToolType.Skill2
					|| icon.getType() == BattleTools.BattleToolType.Skill3
					|| icon.getType() == BattleTools.BattleToolType.BigSkill
					|| icon.getType() == BattleTools.BattleToolType.Call)
				{
					return;
				}
			}

			switch(icon.getType())
			{
				case BattleTools.BattleToolType.Attack:
					m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.ATTACK, false);
					break;
				case BattleTools.BattleToolType.Jump:
					m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.JUMP, false);
					break;
				case BattleTools.BattleToolType.Skill1:
					m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.SKILL_01, false);
					break;
				case BattleTools.BattleToolType.Skill2:
					m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.SKILL_02, false);
					break;
				case BattleTools.BattleToolType.Skill3:
					m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.SKILL_03, false);
					break;
				case BattleTools.BattleToolType.BigSkill:
					m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.UNIQUE_SKILL, false);
					break;
				case BattleTools.BattleToolType.Call:
					m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.CALL_SERVANT, false);
					break;
                case BattleTools.BattleToolType.MagicSkill:
                    m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.MAGIC_SKILL, false);
                    break;
                case BattleTools.BattleToolType.Dodge:
                    m_keyListener.onKeyUpEvent(PlayerControlKeyCodeDefine.DODGE, false);
                    break;
			}
		}

		/// <summary>
		/// Click events act only for the Magic tool; all other tool types fall through the switch.
		/// </summary>
		protected void onBattleToolsClick(BattleToolIcon icon)
		{
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_UIS))
			{
				return;
			}

			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_BATTLE_SKILLS_UIS))
			{
				if (icon.getType() == BattleTools.BattleToolType.Skill1
				    || icon.getType() == BattleTools.BattleToolType.Skill2
					|| icon.getType() == BattleTools.BattleToolType.Skill3
				    || icon.getType() == BattleTools.BattleToolType.BigSkill
				    || icon.getType() == BattleTools.BattleToolType.Call)
				{
					return;
				}
			}

			switch (icon.getType())
			{
                case BattleTools.BattleToolType.Magic:
                    clickMagicTool();
                    break;
			}
		}

		/// <summary>
		/// The local player is fetched lazily and cached in m_myPlayer; the press switches the
		/// carrier's next gears to the acceleration gears.
		/// </summary>
		protected void onParkourAccToolsPressed(BattleToolIcon icon)
		{
			if(null == m_myPlayer)
			{
				m_myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			}

			m_myPlayer.getFighter().getPlayerDataMediator().setCarrierNextGearsToAccGears();
		}

		protected void onParkourAccToolsReleased(BattleToolIcon icon)
		{
		}

		protected void onParkourToolsPressed(ParkourToolIcon icon)
		{
			if(null == m_myPlayer)
			{
				m_myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			}

			// A negative icon index is ignored; otherwise the index selects the carrier's next
			// gear.
			if(icon.index >= 0)
			{
				m_myPlayer.getFighter()
					.getPlayerDataMediator()
					.setCarrierNextGears(icon.index);
			}
		}

		protected void onParkourToolsReleased(ParkourToolIcon icon)
		{
		}

        /// <summary>
        /// Proceeds only while a function guide is running or the local player's key control is
        /// enabled.
        /// </summary>
        protected void clickMagicTool()
        {
            if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW)
                && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().isEnableKeyControl())
            {
                return;
            }

            // The magic book opens only while the local player's fighter is IDLE, but it can close
            // in any state. expoMagicSlotsContainer runs after either an open or a close.
            if (!m_battleView.pveHeadContainer.isShowMagicSlos())
            {
                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().getState() != PlayerStateDefine.IDLE)
                {
                    return;
                }

                openMagicBook();
            }
            else
            {
                closeMagicBook();
            }

            m_battleView.pveHeadContainer.expoMagicSlotsContainer();
        }

        /// <summary>
        /// Switches the tool icon, sets MagicState's open flag, hides NPC events and completes the
        /// MAGIC_TOOL_OPEN guide step; closeMagicBook reverses the first three steps without a
        /// guide notification.
        /// </summary>
        protected void openMagicBook()
        {
            m_battleView.toolsBar.ToolMagic.m_btnIconSP.spriteName = "icon_magicShow";

            MagicState.instance.isOpenMagicBook = true;

            sendNotification(ApplicationNotificationCenter.HIDE_NPC_EVENT);

            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.MAGIC_TOOL_OPEN);
        }

        protected void closeMagicBook()
        {
            m_battleView.toolsBar.ToolMagic.m_btnIconSP.spriteName = "icon_magicEntry";

            MagicState.instance.isOpenMagicBook = false;

            sendNotification(ApplicationNotificationCenter.SHOW_NPC_EVENT);
        }

		/// <summary>
		/// Tower death and timeout are handled only while the battle state is fighting. Both send a
		/// failed end result for the current copy config, through OPEN_COPY_DEAD_LIFE and
		/// OPEN_COPY_DEAD_TIME respectively.
		/// </summary>
		public void onTowerCopyPlayerDead()
		{
			if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
			{
				return;
			}

			sendNotification(ApplicationNotificationCenter.OPEN_COPY_DEAD_LIFE, createEndNoti(m_currentCopyConfig.getCopyID(), CyviDorDef.GAME_RESULT_FAILED));
		}

		public void onTowerCopyTimesOut()
		{
			if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
			{
				return;
			}

			sendNotification(ApplicationNotificationCenter.OPEN_COPY_DEAD_TIME, createEndNoti(m_currentCopyConfig.getCopyID(), CyviDorDef.GAME_RESULT_FAILED));
		}

		/// <summary>
		/// With a boss full effect present, a tweener queue starts with this mediator as listener
		/// and SECRET_BOSS_SHOW_START as its tag; without one, the boss is shown directly.
		/// </summary>
		public void onSecretCopyBossCanShow()
		{
			if(null != m_battleView.secretBarWrapper.m_bossFullEffect)
			{
				UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 24, null, false, this, SECRET_BOSS_SHOW_START);
			}
			else
			{
				onSecretFullEffectAllComplete();
			}
		}

		public void onSecretCopyBossShow(IPlayer player)
		{
			onPlayerIsReady(player);
		}

		public void onSecretCopyPlayerDead(int leftSec)
		{
			// A positive leftSec shows a countdown hint formatted with COMMON_ID_08; zero or less
			// hides the hint.
			if(leftSec > 0)
			{
                m_battleView.battleHintLabel.show();
				m_battleView.battleHintLabel.setText(LanguageConfig.instance.getCommonString(LanguageConfig.COMMON_ID_08, leftSec));
			}
			else
			{
                m_battleView.battleHintLabel.hide();
			}
		}

		public void onSecretCopyTimesOut()
		{
			if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
			{
				return;
			}

			// The failed copy ID comes from the copy controller's secret copy info rather than
			// m_currentCopyConfig.
			int copyID = AppCC.instance.copyController.getSecretCopyInfo().copyid;
			sendNotification(ApplicationNotificationCenter.OPEN_COPY_DEAD_TIME, createEndNoti(copyID, CyviDorDef.GAME_RESULT_FAILED));
		}

		public void onSecretMonsterDead(Vector3 pos, int oldProgress, int newProgress, int full)
		{
			// Progress counts as full once newProgress reaches or passes full.
			bool isFull = newProgress >= full;

			if(null != m_battleView.secretKillMonsterEffect)
			{
				Vector3 uiPos = Vector3.zero;
				if(UIUtility.worldToUIPosition(pos, ref uiPos))
				{
					ParameterData paramer = null;
					GameObject effect = null;
					// Kill effects are pooled: the last free effect is reused, otherwise the
					// template is cloned and given a ParameterData if it lacks one.
					if(m_freeSecretKillEffects.Count > 0)
					{
						effect = m_freeSecretKillEffects[m_freeSecretKillEffects.Count - 1];
						m_freeSecretKillEffects.RemoveAt(m_freeSecretKillEffects.Count - 1);
						paramer = effect.GetComponent<ParameterData>();
					}
					else
					{
						effect = UIWrapperHelper.instance.clone(m_battleView.secretKillMonsterEffect, m_battleView.gameObject);
						paramer = effect.GetComponent<ParameterData>();
						if(null == paramer)
						{
							paramer = effect.AddComponent<ParameterData>();
						}
					}

					effect.transform.position = uiPos;
					paramer.setParam(isFull);

					SoundObject audioPlayer = effect.GetComponent<SoundObject>();
					if(null != audioPlayer)
					{
						audioPlayer.playAudio();
					}

					effect.gameObject.SetActive(true);

					// The tween target sits at the bar's bottom plus the old progress fraction of
					// its height. For example, with height 200, oldProgress 30 and full 100, y
					// becomes the bar's y minus 200 plus 60. The float casts keep 30/100 from
					// becoming integer 0.
					Vector3 endPos = m_battleView.secretBarWrapper.m_spBar.transform.localPosition;
					Vector3 center = m_battleView.secretBarWrapper.m_center.localPosition;
					endPos.y -= m_battleView.secretBarWrapper.m_spBar.height;
					endPos.y += (float)oldProgress / (float)full * m_battleView.secretBarWrapper.m_spBar.height;
					center.y = endPos.y;
					m_battleView.secretBarWrapper.m_center.transform.localPosition = center;

					Vector3 endPosition = m_battleView.secretBarWrapper.m_center.transform.position;
					// The z rotation is the horizontal angle of the vector from the effect to the
					// bar center, so the effect points along its flight path.
					Vector3 rot = new Vector3(0.0f, 0.0f, UtilityFunction.getHorizonAngle(new Vector2(endPosition.x - uiPos.x, endPosition.y - uiPos.y)));
					effect.transform.localEulerAngles = rot;

					UITweenData data = new UITweenData(UITweenData.TweenType.Position);
					data.setFrom(uiPos);
					data.setTo(endPosition);
					data.worldSpace = true;
					data.duration = 0.5f;
                    data.ignoreTimeScale = true;

					// On a successful tween the effect is marked busy and the method returns
					// before playSecretPlusEffect. If the tween fails, the effect is deactivated
					// and returned to the free pool, and the plus effect plays at once.
					if(UITweenHelper.instance.startTween(effect.gameObject, data, effect, this))
					{
						if(!m_busySecretKillEffects.Contains(effect))
						{
							m_busySecretKillEffects.Add(effect);
						}
						return;
					}
					else
					{
						effect.gameObject.SetActive(false);
						m_freeSecretKillEffects.Add(effect);
					}
				}
			}

			// Also reached when no kill effect template exists or the world position cannot be
			// mapped to the UI.
			playSecretPlusEffect(newProgress, isFull);
		}

		/// <summary>
		/// Plays the flash effect and continues in onSecretFlashEffectComplete, or calls that
		/// method directly with null when there is no flash effect.
		/// </summary>
		protected void onSecretAmountEffectComplete()
		{
			if(null != m_battleView.secretBarWrapper.m_bossFlashEffect)
			{
				m_battleView.secretBarWrapper.m_bossFlashEffect.play("trail_86", onSecretFlashEffectComplete);
			}
			else
			{
				onSecretFlashEffectComplete(null);
			}
		}

		protected void onSecretFlashEffectComplete(UIAbstractEffectHookWrapper wrapper)
		{
			// The current pass processor is cast to SecretPassConditionProcessor, and the boss is
			// prepared only once the secret progress is full.
			if((m_currentPassProcessor as SecretPassConditionProcessor).isSecretCopyProgressFull())
			{
				(m_currentPassProcessor as SecretPassConditionProcessor).prepareBoss();
			}
		}

		protected void onSecretFullEffectMoveComplete()
		{
			// The time event is added once, on first use, and is reused afterwards; at
			// BOSS_COMMING_EFFECT_EVENT_TIME it calls onSecretFullEffectEvent, which hides the
			// boss on the bar.
			if(null == m_battleView.secretBarWrapper.m_bossFullEffectEvent)
			{
				m_battleView.secretBarWrapper.m_bossFullEffectEvent = m_battleView.secretBarWrapper.m_bossFullEffect.gameObject.AddComponent<TimeEventData>();
				m_battleView.secretBarWrapper.m_bossFullEffectEvent.addEvent(SecretBarWrapper.BOSS_COMMING_EFFECT_EVENT_TIME, onSecretFullEffectEvent, null);
			}

			m_battleView.secretBarWrapper.m_bossFullEffect.play(string.Empty, onSecretFullEffectPlayComplete);
		}

		/// <summary>
		/// When the full effect finishes, a second tweener queue starts with SECRET_BOSS_SHOW_END
		/// as its tag.
		/// </summary>
		protected void onSecretFullEffectPlayComplete(UIAbstractEffectHookWrapper wrapper)
		{
			UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 25, null, false, this, SECRET_BOSS_SHOW_END);
		}

		protected void onSecretFullEffectAllComplete()
		{
			(m_currentPassProcessor as SecretPassConditionProcessor).showBoss();
		}
		
		/// <summary>
		/// Places the plus effect at the bar center last moved by onSecretMonsterDead, then passes
		/// progress to onKillSecretMonster with onSecretAmountEffectComplete as the callback that
		/// continues the chain.
		/// </summary>
		protected void playSecretPlusEffect(int progress, bool isFull)
		{
			if(null != m_battleView.secretBarWrapper.m_bossPlusEffect)
			{
				m_battleView.secretBarWrapper.m_bossPlusEffect.transform.localPosition = m_battleView.secretBarWrapper.m_center.transform.localPosition;
				m_battleView.secretBarWrapper.m_bossPlusEffect.play(string.Empty);
			}

			onKillSecretMonster(progress, new EventDelegate.Callback(onSecretAmountEffectComplete));
		}

		protected void onSecretFullEffectEvent(object param)
		{
			m_battleView.secretBarWrapper.hideBoss();
		}
	}
}
