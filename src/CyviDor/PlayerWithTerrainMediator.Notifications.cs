/*
 * Handles the PureMVC notifications for the player-and-terrain mediator. Each case reads the
 * notification body, checks configs, system-open flags or operator states, and then calls the
 * terrain, player, battle or audio controllers or sends a further notification. Scene loading runs
 * as a chain. LOADING_ACTIVATED resets or switches the arena and expedition operators.
 * LOADING_LATE_DATA_PREPARE_REQUEST puts an operator into a fetch state and asks for data, and the
 * data reply builds the scene and sends LOADING_LATE_DATA_PREPARE_END. LOADING_END then finishes
 * the entry. Player and NPC caches, the current path and the guide arrow live in fields that
 * RESET_GAME_NOTI clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PureMVC.Interfaces;

using UnityEngine;

using com.bridano.v2.character;
using com.bridano.v2.scene;
using com.bridano.v2.expedition;


namespace CyviDor
{
	//---------------------------------------
	public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener, IGlobalTimerLocalListener, IGlobalTimerSyncListener
	{
		//--------------------------------------------------------
		//<----------------- 
		public override void HandleNotification( INotification notification )
		{
			// The base mediator sees every notification first; the switch below only adds this
			// mediator's own handling on top.
			base.HandleNotification(notification);

			// Cases that cast the body with a direct cast throw when it holds another type, and
			// the unboxing casts to int, bool or Vector3 also throw on a null body. Cases that use
			// "as" get null instead and usually check for it.
			switch (notification.Name)
			{
				//*********************************************
				case ApplicationNotificationCenter.APP_FOCUS_NOTI:
                    // In the editor, focus and pause changes are ignored, so no global state or
                    // player control is touched while editing.
                    if (GameCommonInfo.bGameEditor) return;

                    // The sender must put a boxed bool in the body; a null body throws while
                    // unboxing, before any state is stored.
                    bool hasFocus = (bool)notification.Body;
                    // The stored flag is inverted: APP_FOCUS_OUT is true when the application has
                    // lost focus.
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.APP_FOCUS_OUT, !hasFocus);

                    //尝试进行寻路（主要是考虑寻路中游戏挂到后端长时间后被服务器踢下线，回来时卡住的问题）
                    if (m_currentPathParams.isStale)
						{
                        //是否有资源正在下载(如果不判断，下载过程中要是正在寻路，寻路这里会自动启用控制，应该不允许)
                        if (UpdateMediator.isResourceUpdating())
						{
							// The APP_FOCUS_OUT flag is already stored when this guard returns.
							// Only the key control step is skipped, so a focus change during a
							// resource download leaves control exactly as it was.
							return;
						}

                        //如果没有进入HUD启动全局AI则不控制
                        if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isHostAIMode()) {
                            // In host AI mode the case returns before the focus branch, so neither
                            // disableKeyControl nor tryEnablePlayerControl runs.
                            return;
                        }

                        //同步战斗时不允许进行自动寻路的广义恢复，它主要是在断网等特殊情况下恢复"中断寻路"用的，而手动控制中发生的"自动寻路"对于手动战斗中是必须启用的
                        //处于同步战斗状态时
                        if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                        {
                            //则先不要恢复，等战斗结束后再恢复。
                            return;
                        }
						
						// Losing focus while a stale path is pending only turns key control off;
						// control is turned back on only in the regained-focus branch below, and
						// only once every guard has passed.
						if (!hasFocus)
						{
							// The guards above run before this branch. Losing focus during a
							// download, in host AI mode or in a sync key battle therefore leaves
							// key control untouched rather than turning it off.
							ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
						}
						else
						{
                            // While the resource update view is showing, control stays off even
                            // though no download is running, so the player cannot move behind that
                            // view.
                            if (UpdateMediator.getResourceUpdateVisible())
							{
								return;
							}

							//正在战斗，如果还没开始战斗就不恢复
							if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() != BattleStateDefine.BattleType.BATTLE_TYPE_NONE)
							{
								// Team activity battles allow recovery in the prepare, ready and
								// fighting states; every other battle type allows it only while
								// fighting.
								if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
								{
									// A team activity battle in any state outside the listed ones
									// returns here, and tryEnablePlayerControl is not called for
									// this focus change.
									if ( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_READY_FIGHT &&
									     ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_READY_FIGHT && 
									     ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING )
									{
										return;
									}
									
								}
								else
								{
									// A battle of any other type returns unless it is fighting.
									// For example, a non-team battle still in TYPE_READY_FIGHT
									// does not get control back on this focus change.
									if ( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING  )
									{
										return;
									}
								}

							}
                            //是否需要转寻路状态
							ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnablePlayerControl();
                        }
                    }
                    break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.APP_PAUSE_NOTI:
                    if (GameCommonInfo.bGameEditor) return;

                    bool isPaused = (bool)notification.Body;
					// The pause flag is stored as given, so resuming clears it.
					GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.APP_PAUSED,isPaused);

					
					// This log runs in every build, unlike the error logs further down, which run
					// only when DebugInfo.DEBUG is set.
					Debug.Log ("ApplicationNotificationCenter.APP_PAUSE_NOTI");

					// The day of the week is saved on every pause and every resume, so the stored
					// day is always the day of the latest change.
					int currentDayOfWeek = UtilityFunction.getDayOfWeek ();
					GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.DISCONNECT_DAY_OF_WEEK,currentDayOfWeek);

					break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.RESET_GAME_NOTI:

					//清空所有缓存数据
					m_cachedAddPlayerDict.Clear();
					// Every player and NPC cache is emptied here so that nothing from the old
					// session is re-added after the game restarts.
					m_cachedPlayerList.Clear ();
					m_cachedPlayerDataMap.Clear ();
					m_cachedAddPlayerDataList.Clear();
					m_cachedAddNPCDataList.Clear ();
					m_cachedRemovePlayerIdList.Clear ();

					// The re-add caches are emptied with the others, so nothing queued for
					// re-adding in the old session survives the reset.
					m_cachedReAddPlayerIdList.Clear ();
					m_cachedReAddPlayerDataMap.Clear ();

					// Scene type and move type go back to 0 and the player counts as in a city
					// until the next scene entry sets them again.
					m_curSceneType = 0;
					m_curSceneMoveType = 0;
					m_bInCity = true;

					m_currentExpeditionNpc = null;
					m_cachedScenePosition.Clear ();

					m_npcFindMap.Clear ();
					// The current path is only marked stale, not removed, so later null checks on
					// it still pass and nothing resumes it until a new path is set.
					m_currentPathParams.isStale = true;
					// The paused path and the next path leg are dropped outright, unlike the
					// current path, which is only marked stale. Neither can be picked up again
					// from these fields after a reset.
					m_currentPausedPathVO = null;
					m_currentNextPathVO = null;

					// GUIDE_BACK_MAIN_CITY and GUIDE_TRANSPORT_TO_FAIRY_ISLAND build a new
					// PathParams when they find this field null.
					m_currentBackPathParams = null;

					m_npcTypeMap.Clear ();
					m_hidenNPCList.Clear();

					// Only the reference is dropped; the next arrow request finds it null and
					// builds a new arrow object.
					m_guideArrow = null;


					m_magicEffectCacheMap.Clear();

					m_treasureNPCs.Clear();
					// The bottle manager and the two last-scene records are reset in place rather
					// than replaced, so the same instances carry on into the next session.
					m_driftBottleManager.reset();
					m_lastSceneVO.reset();
					m_lastCityOrSeaVO.reset();

					m_magicExecuter.clear();
					m_magicExecuterOthers.clear();

					// This mediator stops getting local timer ticks after a reset; whatever code
					// registers it again has to run before ticks are needed.
					GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);

				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.SERVER_TOLD_ENTER_SCENE_NOTI:
					int sceneId = (int)notification.Body;
					{
						RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
						// The role's current scene is written before the config lookup, so it is
						// updated even when the scene has no config and the handler returns.
						roleData.setCurrentScene(sceneId);
					}

					// A scene with no config stops here before m_curSceneType changes, so the
					// cached type and move type still describe the previous scene.
					SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, sceneId) as SceneConfigData;
					if (null == sceneConfig)
					{
						return;
					}
					
					// Scene type and move type are cached so later handlers can check them without
					// looking the config up again.
					m_curSceneType = sceneConfig.getSceneType();
					m_curSceneMoveType = sceneConfig.getSceneMoveType();
					
					// Copy scenes are entered by their scene value, not by the scene id; every
					// other scene type is entered by its id.
					if (sceneConfig.getSceneType() != SceneConfigData.TYPE_COPY)
					{
						// ENTER_SCENE and ENTER_COPY are both handled further down this switch.
						// The first sets m_bInCity true and the second sets it false, so the type
						// chosen here also decides the region broadcast filter.
						SendNotification(ApplicationNotificationCenter.ENTER_SCENE, sceneId);

					}
					else
					{							
						SendNotification(ApplicationNotificationCenter.ENTER_COPY, sceneConfig.getSceneValue());

					}

                    // Any voice recording still running is ended on every server-told scene
                    // change.
                    RongyunFactory.rongyunHelper.EndRecord();

                    break;

				//*********************************************
                case ApplicationNotificationCenter.ENTER_MAIN_CITY:

                    int detinationCity = (int)notification.Body;
					
					// The body is a city id looked up in the CITY table, not a scene id;
					// GO_BACK_CITY below sends the role's current city through this case.
					CityConfigData cityData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CITY,detinationCity) as CityConfigData;
					
					if (cityData != null)
					{
						// A city is always entered through its first scene; if the city has no
						// config, nothing is requested.
						SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO,cityData.getFirstCityScene());
					}
					
					
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.ENTER_SEABAG:
					int seaId = (int)notification.Body;
					// An unknown sea bag id sends nothing and shows no message. The island bag
					// case below shows a prompt when the bag is locked.
					SeaBagConfigData seaBagConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SEA_BAG,seaId) as SeaBagConfigData;

					if (seaBagConfig != null)
					{
						SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, seaBagConfig.getSceneID());
					}
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.ENTER_ISLAND_BAG:
					
					int bagId = (int)notification.Body;
					IsLandBagConfigData bagConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ISLAND_BAG,bagId) as IsLandBagConfigData;
					
					if (bagConfig == null)
					{
						return;
					}

					// A locked island bag shows the unlock condition prompt instead of sending an
					// entry request.
					bool bSysOpen = ApplicationControllerCenter.getInstance().myPlayerController.isSysOpen(bagConfig.getOpenSysID());
					if (!bSysOpen)
					{
						string promptSenteces = ConfigDataManagerCenter.getOpenConditonStr(bagConfig.getOpenSysID(), true);
						ApplicationControllerCenter.instance.promptController.showSimplePromptMessageBox(promptSenteces, PromptDefine.AudioStyle.None);
						return;
					}

					// The entry request carries the island bag's scene id, so the server is asked
					// for a scene, the same as the city and sea bag cases.
					SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO,bagConfig.getSceneID());
					
					
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.CLIENT_START_MAGIC:
                    // A null body passes the cast and reaches clientUseMagic as null; a body of
                    // another type throws here.
                    MessageConjureRequest msg = (MessageConjureRequest)notification.Body;
					clientUseMagic(msg);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRANSPORT_WITH_GATE_NPC:
					TransportPathVO pathVOGate = (TransportPathVO)notification.Body;
					// The next leg of the current path is moved aside before the gate transport,
					// so the transport does not chain into it; it is kept in m_currentNextPathVO
					// for later use.
					if (null != m_currentPathParams && !m_currentPathParams.isStale && null != m_currentPathParams.vo.nextPathVO)
					{
						m_currentNextPathVO = m_currentPathParams.vo.nextPathVO;
						m_currentPathParams.vo.nextPathVO = null;
					}

					// Both transport cases end in the same transportWithNPC call; they differ only
					// in what happens to the running path first.
					transportWithNPC(pathVOGate);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRANSPORT_WITH_PATH_ID:
					TransportPathVO pathVOPath = (TransportPathVO)notification.Body;
					// A path-id transport first breaks the running path find, unlike the gate
					// transport above, which keeps the following leg.
					tryBreakPathFind();
					transportWithNPC(pathVOPath);
					break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.OPEN_MAGIC_BOX_NPC: //仅仅表现打开
					int npcId = (int)notification.Body;

                    // When the static NPC is missing or is not a TreasureNPCObject, the cast gives
                    // null and the case does nothing, not even the callback hookup.
                    TreasureNPCObject treasureNPCObject = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPC(npcId) as TreasureNPCObject;
					if (null != treasureNPCObject)
					{
						// The callback is set before any open call, so the chest reports back
						// through onCallbackOpenMagicBoxNPCCompleted whichever open variant runs
						// below.
						treasureNPCObject.callbackBehaviorCompleted = onCallbackOpenMagicBoxNPCCompleted;

						NPCConfigData npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPC,npcId) as NPCConfigData;
						if (npcConfigData != null)
						{
							int boxId = npcConfigData.getBoxID();
							MagicBoxConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MAGIC_BOX,npcConfigData.getBoxID()) as MagicBoxConfigData;
							if (null != config)
							{
                                // A drop id above 0 wins over the atlas and sprite pair; if the
                                // config has neither, the chest is not opened at all, while a
                                // missing config or missing NPC config falls back to a plain open.
                                if (config.getDropID() > 0)
                                {
                                    treasureNPCObject.openWith(config.getDropID(),boxId);
                                }
                                else if (!string.IsNullOrEmpty(config.getDropAtlas()) &&
                                        !string.IsNullOrEmpty(config.getDropSprite()))
                                {
                                    treasureNPCObject.openWith(config.getDropAtlas(), config.getDropSprite(), config.getDropDesc(),boxId);
                                }
							}
							else
							{
								treasureNPCObject.open();
							}
						}
						else
						{
							treasureNPCObject.open();
						}
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ONCE_BOX_LIST_NOTI:
					
					List<int> onceBoxList = AppCC.instance.myPlayerApplicationController().getOnceBoxList();
					if (null != onceBoxList && onceBoxList.Count > 0)
					{
						// The current scene is read once, so every chest in the loop is compared
						// with the same scene id even if onAddNPC changes scene state.
						int sceneId_onceBox = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
						
						NPCConfigData npcConfigData_onceBox = null;
						
						AddNPCVO onceBoxNPCInfo = null;

                        int npcIndex;
                        int int_npcIndex;
                        // The list count is read once before the loop; the loop body does not
                        // change the list.
                        for (npcIndex = 0, int_npcIndex = onceBoxList.Count; npcIndex < int_npcIndex; npcIndex++)
                        {
							// Chests already present in m_treasureNPCs are skipped, so repeat
							// notifications do not add duplicates.
							if (m_treasureNPCs.ContainsKey(onceBoxList[npcIndex]))
							{
								continue;
							}
							
							npcConfigData_onceBox = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPC,onceBoxList[npcIndex]) as NPCConfigData;
							if (null == npcConfigData_onceBox)
							{
								continue;
							}
							
							// Only once-only chests whose NPC config is in the current scene are
							// added.
							if (npcConfigData_onceBox.getSceneId() != sceneId_onceBox)
							{
								continue;
							}
							
							// A new AddNPCVO is made for each chest, so onAddNPC never receives an
							// object that a later iteration changes.
							onceBoxNPCInfo = new AddNPCVO();
							onceBoxNPCInfo.npcId = onceBoxList[npcIndex];
							// An infinite position is passed instead of a real one; what onAddNPC
							// does with it is not shown here.
							onceBoxNPCInfo.position = new Vector3(float.PositiveInfinity,float.PositiveInfinity,float.PositiveInfinity);
							onceBoxNPCInfo.sceneId = sceneId_onceBox;
							
							onAddNPC(onceBoxNPCInfo);
							
						}
					}
					
				break;
				//*********************************************
				
				
				//*********************************************
				case ApplicationNotificationCenter.MAGIC_BOX_LIST_NOTI:
					
					// Without a current scene config the list is ignored completely, and no chest
					// is hidden either.
					if (null != ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneConfig())
					{
						int currentSceneType_magicBox = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
						// The magic box list is only applied in normal scenes and sea bags; in
						// every other scene type it is ignored.
						if (currentSceneType_magicBox == BaseCopyConfigData.TYPE_CITY || currentSceneType_magicBox == BaseCopyConfigData.TYPE_SEA)
						{
							// All chests are hidden first, so when the box system is locked they
							// all stay hidden.
							hideAllTreasureNPCObject(); // 隐藏
							
							bool sys_open = ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_CityMagicBox);
							if (sys_open)
							{
								// Ids for which getTreasureNPCObject gives null are skipped
								// quietly, so listed boxes that have no chest in the current scene
								// cause no error.
								List<int> magicBoxList = AppCC.instance.myPlayerApplicationController().getMagicBoxList();
								foreach (int id_magicBox in magicBoxList)
								{
									int id = id_magicBox;
									
									TreasureNPCObject magicBoxNPCObject = getTreasureNPCObject(id);
									if (null != magicBoxNPCObject)
									{
										// This path calls newShow, whereas the refresh case below
										// calls initShow for the same chests.
										magicBoxNPCObject.newShow();
									}
								}
							}
						}
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.REFRESH_MAGIC_BOX_LIST:
					
					// Unlike the MAGIC_BOX_LIST_NOTI case, this refresh has no scene type check.
					hideAllTreasureNPCObject(); // 隐藏
					
					bool sys_open_refresh = ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_CityMagicBox);
					if (sys_open_refresh)
					{
						List<int> magicBoxList = AppCC.instance.myPlayerApplicationController().getMagicBoxList();
						foreach (int id_magicBox in magicBoxList)
						{
							int id = id_magicBox;
							
							TreasureNPCObject magicBoxNPCObject = getTreasureNPCObject(id);
							if (null != magicBoxNPCObject)
							{
								magicBoxNPCObject.initShow();
							}
						}
					}
					
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.OPEN_MAGIC_BOX_END:
				case ApplicationNotificationCenter.OPEN_ONCE_BOX_END: //成功开启宝箱--包括一次性宝箱和可重复开启的宝箱
					// The notification body is used both as the chest NPC lookup key and as the
					// MAGIC_BOX config id.
					int bagId_end = (int)notification.Body;
					
					TreasureNPCObject treasureNPCObject_end = getTreasureNPCObject(bagId_end);
					if (null != treasureNPCObject_end)
					{
						// The config is looked up with the same id. No config gives a plain open.
						// A config with neither a positive drop id nor both an atlas and a sprite
						// opens nothing.
						MagicBoxConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MAGIC_BOX,bagId_end) as MagicBoxConfigData;
						if (null != config)
						{
                            if (config.getDropID() > 0)
                            {
                                // The real drop list comes from EffectMediator here, not from the
                                // drop id, because the server has already granted the box.
                                treasureNPCObject_end.openWith(EffectMediator.getOpenBoxAwardList(),bagId_end);
                            }
                            else if (!string.IsNullOrEmpty(config.getDropAtlas()) &&
                                !string.IsNullOrEmpty(config.getDropSprite()))
                            {
                                treasureNPCObject_end.openWith(config.getDropAtlas(), config.getDropSprite(), config.getDropDesc(),bagId_end);
                            }
						}
						else
						{
							treasureNPCObject_end.open();
						}
					}
					
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.CONTINUE_CURRENT_MAGIC_NOTI:
					m_magicExecuter.continueMagic();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRY_ENTER_COPY:
					int copyId = (int)notification.Body;
					// The id must have a COPY config, since getCopyType is called on the lookup
					// result without a null check.
					CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY,copyId) as CopyConfigData;
					// Copy type 13 goes down the secret dungeon branch; every other copy type uses
					// the normal copy entry.
					if (copyConfigData.getCopyType() == 13)
						{
						// The scene the player is in now is compared with the operator's tracked
						// scene. That comparison decides between continuing the current part,
						// rebuilding in the loaded scene, and a fresh server entry.
						int lastSceneId_secret = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
						// If the player is already in the secret scene the operator tracks, that
						// dungeon continues from its current part index.
						if (m_secretOperator.currentSceneID > 0 && lastSceneId_secret == m_secretOperator.currentSceneID)
						{
							int currentPartIndex_secret = m_secretOperator.generateCurrentScenePartIndex();
							// The index is stored before its sign is checked, so a negative index
							// is also saved until one of the branches below overwrites it.
							GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SECRET_PART_INDEX, currentPartIndex_secret);
							// A part index of 0 or more means the current scene still has a part
							// to play; a negative index means the scene must be worked out again.
							if (currentPartIndex_secret >= 0)
							{
								// Player properties are reset before the battle controller enters
								// the copy and adds the player, and that order is kept on both
								// branches.
								ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetMyPlayerProperties();
								//--------------
								ApplicationControllerCenter.getInstance().battleApplicationController().enterCopy(copyConfigData);
								ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
								//-------------------
								gotoCurrentSecretCopyPart();
							}
							else
							{
								int sceneId_secret = m_secretOperator.generateCurrentSceneID();
								GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_SECRET_COPY_SCENE_ID, sceneId_secret);
								// If the worked-out scene is the one already loaded, the scene
								// config is prepared in place and no server entry is requested.
								if (lastSceneId_secret == sceneId_secret)
								{
									// The operator gets the loaded scene's config before the part
									// index is generated again, and the new index replaces the
									// negative one stored a few lines up.
									m_secretOperator.initCurrentSceneConfig(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneConfig());
									int startPartIndex_secret = m_secretOperator.generateCurrentScenePartIndex();
									GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SECRET_PART_INDEX, startPartIndex_secret);
									
									ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetMyPlayerProperties();
									//--------------
									ApplicationControllerCenter.getInstance().battleApplicationController().enterCopy(copyConfigData);
									ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
									//-------------------
									gotoCurrentSecretCopyPart();
									
								}
								else
								{
									// A different scene needs a server entry; enterSecretCopy gets
									// the scene id worked out above, and the battle controller is
									// not entered on this branch.
									enterSecretCopy(sceneId_secret);
								}
							}
						}
						else
						{
							// With no tracked scene (currentSceneID of 0 or less) or with the
							// player elsewhere, the dungeon always starts from a freshly
							// worked-out scene id and a server entry.
							int sceneId_secret = m_secretOperator.generateCurrentSceneID();
							GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_SECRET_COPY_SCENE_ID, sceneId_secret);
							enterSecretCopy(sceneId_secret);
						}
						
					}
					else
					{
						tryEnterCopy(copyId);
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.GANG_BUSINESS_NOTI:
					// Gang business updates only change NPC states while in a sea bag.
					if (m_curSceneType == BaseCopyConfigData.TYPE_SEA)
						{
						processSeaNPCStates();
					}
					break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_EXPEDITION_SCENE:
                    // No system-open check is made here, unlike the arena, campus and gang entries
                    // below, which show the open condition and return when locked.
                    SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, GameCommonInfo.YZ_SCENE);
					break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_PK_MATCH_SCENE:

					bool sysOpen_pkScene = ApplicationControllerCenter.getInstance().myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_PKMatch);
					if (!sysOpen_pkScene)
					{
						// isSysOpen takes the enum value itself, while the condition text lookup
						// needs it cast to int.
						string conditionText = ConfigDataManagerCenter.getOpenConditonStr((int)com.bridano.v2.enm.kSysID.enmSystemID_PKMatch, true);
						ApplicationControllerCenter.instance.promptController.showSimplePromptMessageBox(conditionText, PromptDefine.AudioStyle.None);
						return;
					}

                    SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, GameCommonInfo.JJC_SCENE);
					
					break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_CAMPUS_SCENE:
					bool sysOpen_campuscene = ApplicationControllerCenter.getInstance().myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Campus);
					if (!sysOpen_campuscene)
					{
						string conditionText = ConfigDataManagerCenter.getOpenConditonStr((int)com.bridano.v2.enm.kSysID.enmSystemID_Campus, true);
						ApplicationControllerCenter.instance.promptController.showSimplePromptMessageBox(conditionText, PromptDefine.AudioStyle.None);
                        return;
					}
					
					// The highest grade is stored as the current grade and set to going up before
					// the entry notification goes out, so listeners see both already set.
					int gradeId = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getMaxPlayerGradeId();
					// The campus scene id is a base plus the grade; for example a base of 1000 and
					// grade 3 give 1003. The value is computed but not sent; only the grade id
					// goes out.
					int jumpSceneId = GameCommonInfo.CAMPUS_SCENE_BASE + gradeId;
					ApplicationControllerCenter.getInstance().campusApplicationcontroller().setCurGradeId(gradeId);
					// 1 sets the campus direction to going up.
					AppCC.instance.campusApplicationcontroller().setUpOrDownCampus(1);//设置状态为上升状态
					ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.ENTER_CAMPUS_GRADE_DO, gradeId);
					break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_GANG_SCENE:
                    //帮派未开启
					bool sysOpen_gangScene = ApplicationControllerCenter.getInstance().myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_Gang);
					if (!sysOpen_gangScene)
						{
						string conditionText = ConfigDataManagerCenter.getOpenConditonStr((int)com.bridano.v2.enm.kSysID.enmSystemID_Gang, true);
						ApplicationControllerCenter.instance.promptController.showSimplePromptMessageBox(conditionText, PromptDefine.AudioStyle.None);
                        return;
					}

                    // Every player is sent to the same fixed gang scene id from GameCommonInfo;
                    // the body is not read.
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, GameCommonInfo.GANG_SCENE_ID);
                    break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_PK_MATCH_COPY: //实际上战斗准备好才切换

					// The copy is only entered once the fight list data is ready. The current
					// position is saved first so the player can return to it afterwards.
					if (m_boatRoomOperator.getState() == PKMatchOperator.STATE_DATA_READY)
					{
						saveScenePosition(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), 
						                  BaseCopyConfigData.TYPE_JJC, 
						                  EntryPointConfigData.PK_MATCH_COPY_PART_ID, 
						                  ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPosition(),
						                  Vector3.zero,
						                  0,
						                  -1);
						
						// IN_CITY is turned off and the battle timer started before the part
						// switch, so the copy part loads with battle state already in place.
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, false);
						ApplicationControllerCenter.getInstance().battleApplicationController().startBattleTimer();
						// BACK_FROM_PK_MATCH_COPY below reverses this: it sets IN_CITY true and
						// switches back with the scene part type.
						ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(ScenePartConfigData.COPY_PART_TYPE, true, true);
					}
				// A notification that arrives before the operator reaches STATE_DATA_READY is
				// dropped, not queued, so the copy needs a later ENTER_PK_MATCH_COPY.
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_PK_SCORE_COPY: //实际上战斗准备好才切换
                    // The score copy goes through the single-copy entry with a fixed scene id and
                    // checks no operator state, unlike the arena copy above.
                    ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, GameCommonInfo.PK_SCORE_SCENE);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_SECRET_COPY:
				case ApplicationNotificationCenter.GOTO_THE_NEXT_SECRET_COPY:
					IPlayer myPlayer_secret = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
					if (null != myPlayer_secret)
					{
						// The player is hidden before the server is told to enter, so the old
						// scene does not show the player during the change.
						myPlayer_secret.hide();
					}
					
					// The server is told even when the player object is null; the hide is the only
					// step that depends on it.
					tellServerEnterCurrentSecretCopy();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.BACK_FROM_PK_MATCH_COPY:
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, true);
					ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(ScenePartConfigData.SCENE_PART_TYPE, true, true);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_EXPEDITION_COPY:
					// This case does the same three steps as the arena copy entry, gated on the
					// expedition operator's state, but it saves no scene position first.
					if (m_expeditionOperator.getState() == PKMatchOperator.STATE_DATA_READY)
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, false);
						ApplicationControllerCenter.getInstance().battleApplicationController().startBattleTimer();
						ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(ScenePartConfigData.COPY_PART_TYPE, true, true);
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.BACK_FROM_EXPEDITION_COPY:
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, true);
					ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(ScenePartConfigData.SCENE_PART_TYPE, true, true);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_SHIP_SCENE: //进入船舱战夺舞台
					int destinationScene = GameCommonInfo.SHIP_SCENE;
					SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, destinationScene);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_SHIP_ROB_COPY: //进入船舱战夺副本
					// No ready check is made here, so the ship copy part is entered as soon as the
					// notification arrives.
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, false);
					ApplicationControllerCenter.getInstance().battleApplicationController().startBattleTimer();
					ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(ScenePartConfigData.COPY_PART_TYPE, true, true);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.BACK_FROM_SHIP_ROB_COPY: //回到船舱战夺
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, true);
					ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPart(ScenePartConfigData.SCENE_PART_TYPE, true, true);
				break;

				//*********************************************
				case ApplicationNotificationCenter.EXIT_SECRET_SCENE:
					// The second argument is true here, while LOADING_END passes false when it
					// runs a pending building teleport.
					ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(BuildingConfigData.TYPE_PORTAL,true);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_CAMPUS_COPY:
					//如果在组队中
					if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0)
					{
        	            // getTeamCaptain returns a uid that is compared with the player's own. In
        	            // a team only the captain sends the team entry; every other member sends
        	            // nothing.
        	            int teamid = AppCC.instance.teamController.getTeamCaptain();
                		//是队长才发此消息
						if (teamid == GameCommonInfo.MY_UID)
						{
							sendNotification(ApplicationNotificationCenter.ENTER_TEAM_COPY_DO, (int)notification.Body, string.Empty);
						}
					}
					else
					{
						// Outside a team, meaning a team id of 0 or less, the single entry goes
						// out with the same body and an empty string.
						sendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, (int)notification.Body, string.Empty);
					}
					break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_SCENE:
					int sceneId_enter = (int)notification.Body;

					// SCENE_MOVE_PLAYER_REGION below acts only while this flag is true, so region
					// broadcasts are accepted from this point on.
					m_bInCity = true;

					// The body is cast again instead of using sceneId_enter; both hold the same
					// value.
					ApplicationControllerCenter.getInstance().terrainApplicationController().enterScene((int)notification.Body);
					break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.ENTER_COPY:
					int copyId_Enter = (int)notification.Body;

					// With the flag false, SCENE_MOVE_PLAYER_REGION ignores region broadcasts for
					// the whole time in the copy.
					m_bInCity = false;
					ApplicationControllerCenter.getInstance().terrainApplicationController().enterCopy(copyId_Enter);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_SUB_SCENE:
					int targetScene = (int)notification.Body;
                    // A target of -1 means the scene is already loaded and cached players should
                    // be added back.
                    bool bSceneReady = (targetScene == -1);

					//显示自己
					ApplicationControllerCenter.getInstance().terrainApplicationController().enterSubScene(targetScene, bSceneReady);
					
					// Cached players are removed when the scene is not ready, and kept when it is
					// ready so they can be re-added below.
					removeAllSpecitiedPlayers( !bSceneReady);
					
					// Magic effects are cleared on both paths, after the players are removed.
					clearMagicEffects();


					if ( bSceneReady )
					{
						// Only a body of -1 re-adds players. Any real scene id, for example 5,
						// makes bSceneReady false, so removeAllSpecitiedPlayers gets true and
						// nothing is re-added.
						processReAddCachePlayers();
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.LOAD_SCENE_SUCCESS:
					// The terrain controller is told first, then the caches are cleaned, and
					// addEvent runs last so the UI view points are registered again for the new
					// scene.
					ApplicationControllerCenter.getInstance().terrainApplicationController().onLoadTerrainSuccess();
					{//清除加载过程中的临时缓存
						ResourcePath.clearCacheOnLoad();
						// The temporary load cache is cleared and unused assets are freed before a
						// forced collection, so the collection can reclaim them.
						Resources.UnloadUnusedAssets();
						System.GC.Collect();
					}
                    //重新添加UI视点
                    addEvent();
                    break;

				//*********************************************
				case ApplicationNotificationCenter.SCENE_ADD_PLAYER:

					// The "as" cast gives null for a body of another type, and onAddPlayer is then
					// called with null; the same holds for onRemovePlayer below.
					AddPlayerVO addPlayerVO = notification.Body as AddPlayerVO;
					onAddPlayer(addPlayerVO);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.SCENE_REMOVE_PLAYER:

					RemovePlayerVO removePlayerVO = notification.Body as RemovePlayerVO;
					onRemovePlayer(removePlayerVO);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.SCENE_MOVE_PLAYER:
					
					// moveVO is used without a null check, so the body must be an EntityMove; any
					// other type throws when entity_typeSpecified is read.
					EntityMove moveVO = notification.Body as EntityMove;
					// A move whose entity type is set to NPC goes to the NPC mover; an unset type
					// is treated as a player move.
					if (moveVO.entity_typeSpecified && moveVO.entity_type == (int)RoleData.RoleType.TYPE_NPC)
					{
						onMoveNPC(moveVO,false);
					}
					else
					{
						onMovePlayer(moveVO,false);						
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.SCENE_MOVE_PLAYER_REGION:
                    //只处理城市，田野及岛屿时无有同屏广播情况；只有航海和主船船舱方式有同屏等情况，排除掉城市场景副本的广播数据包。
                    if (m_bInCity)
                    {
                        RegionPlayerVO regionPlayerVO = notification.Body as RegionPlayerVO;
                        onMovePlayerRegion(regionPlayerVO);
                    }
                break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.SCENE_ADD_NPC:

                    AddNPCVO addNPCVO = notification.Body as AddNPCVO;
                    // The same notification carries either a client NPC or a server monster, and
                    // the handler tells them apart by casting the body.
                    if (null != addNPCVO)
                    {
                        onAddNPC(addNPCVO);
                    }
                    else
                    {
                        AddMonsterVO addMonsterVO = notification.Body as AddMonsterVO;
                        if (null != addMonsterVO)
                        {
                            this.onAddNPCByServer(addMonsterVO);
                        }
                    }
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.SCENE_REMOVE_NPC:

                    // The server uses RemovePlayerVO for NPC removal as well. Here it is routed
                    // only to the server-NPC removal, and a body of another type is ignored.
                    RemovePlayerVO removeMonsterVO = notification.Body as RemovePlayerVO;
                    if (null != removeMonsterVO)
                    {
                        onRemoveNPCByServer(removeMonsterVO);
                    }
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.EXPEDITION_AWARD_DRAWN:
                    // No handling beyond the base mediator's; the case only stops the switch.
                    break;
                //*********************************************

                //*********************************************
                    case ApplicationNotificationCenter.COPY_BAG_PROGRESS_NOTI:
                        // Copy bag progress and role level-ups both run the same island single
                        // copy NPC refresh.
                        processIslandSingleCopyNPCStates();
                    break;
                //*********************************************
                case ApplicationNotificationCenter.ROLE_LEVEL_UP:
                        processIslandSingleCopyNPCStates();
                    break;
                    
                //*********************************************
                case ApplicationNotificationCenter.ELITE_COPY_NOTI:
                        processIslandEliteCopyBagStates();
                    break;
                //*********************************************
                
                //*********************************************
                case ApplicationNotificationCenter.GO_BACK_CITY:
                	// The role's current city id goes back through ENTER_MAIN_CITY, which maps it
                	// to the city's first scene and requests that scene.
                	int cityId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
                	this.SendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, cityId);
                break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.TRY_FIND_PATH:
					
					PathVO pathVO = (PathVO)notification.Body;
					PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PATH,pathVO.pathID) as PathConfigData;
					// Unknown path ids are dropped, and the error is logged only in debug builds.
					if (null == pathConfig)
					{
						if (DebugInfo.DEBUG)
						{
							Debug.LogError("Miss Path ID:" + pathVO.pathID);
						}
						return;
					}

					// A path tied to a locked system shows the guide prompt box, while the scene
					// entry cases above use the simple message box.
					bool bSysOpenTrans = ApplicationControllerCenter.getInstance().myPlayerController.isSysOpen(pathConfig.getSysID());
					if (!bSysOpenTrans)
					{
						string promptSenteces = ConfigDataManagerCenter.getOpenStrWithoutSystemName(pathConfig.getSysID(), true);
						ApplicationControllerCenter.instance.promptController.showPromptGuideBox(promptSenteces,true);
						return;
					}
					//开启寻路时发通知
					SendNotification(ApplicationNotificationCenter.START_TRY_FIND_PATH);
						// START_TRY_FIND_PATH is sent before tryFindPath, so listeners hear of the
						// start before the path find itself begins.
						tryFindPath(pathVO);
                    break;
                //*********************************************
                case ApplicationNotificationCenter.UPDATE_MYPLAYER_MODEL:
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeModel();
                    break;
                //*********************************************


                //*********************************************
                case ApplicationNotificationCenter.UPDATE_MYPLAYER_BEHAVIOR:
                    int modelId = (int)notification.Body;
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeBehavior(modelId);
                    break;
                    
                    //*********************************************
                    case ApplicationNotificationCenter.UPDATE_MYPLAYER_CARRIER:
                    int carrierId = (int)notification.Body;
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeCarrier(carrierId);
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.EQUIP_TITLE_END:
                    int titleId = (int)notification.Body;
                    //穿对应的称号
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeTitle(titleId, true);
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.UNEQUIP_TITLE_END:
                    int titleid = (int)notification.Body;
                    // The same changeTitle call handles equipping and unequipping; only the bool
                    // differs.
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeTitle(titleid, false);
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.TRY_FIND_PATH_BY_PATHID:
                    int pathId = (int)notification.Body;

                    // Another path handler gets the first try; only when it returns false is a
                    // normal path VO built and sent again as TRY_FIND_PATH.
                    if (!tryFindOtherPath(pathId))
                    {
                        // The new VO goes back through TRY_FIND_PATH, so it passes the same config
                        // and system-open checks as any other path request.
                        PathVO newPathVO = PathVO.createVO(pathId);
                        SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, newPathVO);
                    }
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.TRY_FIND_PATH_BY_COPYBAG:
                    int copyBagId = (int)notification.Body;
                    int pathIDByCopyBagId = ConfigDataManagerCenter.getPathIDBy(copyBagId);
                    // A path id of 0 means the copy bag has no path.
                    if (pathIDByCopyBagId == 0)
                    {
                        if (DebugInfo.DEBUG)
                        {
                            Debug.LogError(string.Format("没有这个副本包的寻路:{0}", copyBagId));
                        }
                        return;
                    }

                    // A copy bag request takes this chain: bag id to path id here, then
                    // TRY_FIND_PATH_BY_PATHID, then TRY_FIND_PATH if no other path handler takes
                    // it.
                    SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH_BY_PATHID, pathIDByCopyBagId);
                    break;
                //*********************************************

                //*********************************************
		        case ApplicationNotificationCenter.TRY_FIND_PATH_BY_NPC_TYPE: 
					PathVOForNPC pathVONPC = notification.Body as PathVOForNPC;
					if (null != pathVONPC)
					{
						tryFindPathForNPC(pathVONPC);
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRY_FIND_POSITION:
					// Vector3 is a struct, so the body must hold a boxed Vector3; a null body or
					// one of another type throws while unboxing.
					tryFindPosition((Vector3)notification.Body);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRY_BREAK_PATH_FIND:
					tryBreakPathFind();
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.TRY_STOP_ALL_PATH_FIND:
					tryStopAllPathFind();
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.TRY_PAUSE_PATH_FIND:
					tryPausePathFind();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRY_RESUME_PATH_FIND:
					tryResumePathFind();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.LANDING_COMPLETE:
					// Path finding is continued before the distance viewers are hidden;
					// UNLANDING_COMPLETE below continues after unlanding and shows them again.
					tryContinueFindAfterLanding(notification.Body as IslandLandingNPCObject);


                    DistanceViewerManagerCenter.instance.hideDistanceViewers();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.UNLANDING_COMPLETE:
					tryContinueFindAfterUnLanding(notification.Body as IslandLandingNPCObject);


                    DistanceViewerManagerCenter.instance.showDistanceViewers();
                    break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.LANDING_START:
					
					// The current scene's music is stopped at once with 0 as the id, then the
					// body's BGM id is played in the same scene, part and building type. Both
					// calls pass 0.45f.
					ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
				                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentPartIndex(), 
				                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType(), 
				                                                                               0,
																							   AudioPlayer.StopMode.Immediate,
																							   false,
																							   0.45f,
																							   0,
																							   false);
					
					int bgmId = (int)notification.Body;
					ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
					                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentPartIndex(), 
					                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType(), 
					                                                                               bgmId,
					                                                                               AudioPlayer.StartMode.Immediate,
					                                                                               AudioPlayer.StopMode.Immediate,
					                                                                               0.45f, 
					                                                                               0,
					                                                                               false);
					
					
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.UNLANDING_START:
					int sceneBgmId = (int)notification.Body;
					// This mirrors LANDING_START with the ids swapped: the body's id goes to the
					// stop call and 0 to the play call.
					ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
					                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentPartIndex(), 
					                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType(), 
					                                                                               sceneBgmId,
					                                                                               AudioPlayer.StopMode.Immediate,
																								   false,
																								   0.45f,
																								   0,
																								   false);
					ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
					                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentPartIndex(), 
					                                                                               ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType(), 
					                                                                               0,
					                                                                               AudioPlayer.StartMode.Immediate,
					                                                                               AudioPlayer.StopMode.Immediate,
					                                                                               0.45f, 
					                                                                               0,
					                                                                               false);
					break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.FIND_BACK_SCENE_SUCCESS:
	            case ApplicationNotificationCenter.FIND_BACK_SCENE_FAILED:
					
					// Success and failure both request the same scene given in the body.
					SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO,notification.Body);
					break;
	            //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.GOTO_CURRENT_MAIN_CITY_OR_SEA:
                    goBackMainCityOrSea();
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.GO_BACK_LAST_SCENE:
					// A null body means false.
					if (null == notification.Body)
					{
						goBackLastScene(false);
					}
					else
					{
						goBackLastScene((bool)notification.Body);
					}
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.NPC_EVENT_START_COMPLETE:
					bool isPosition = false;
					Vector3 findPosition = Vector3.zero;
					SceneNPCObject targetNpcObject = notification.Body as SceneNPCObject;
					NPCConfigData targetNpcConfig = null;
					if (null != targetNpcObject)
					{
						isPosition = true;
						// The prompt role's position is used when there is one, since it may not
						// be at the NPC's own position.
						findPosition = (null != targetNpcObject.promptRole) ? targetNpcObject.promptRole.transform.position : targetNpcObject.getPosition();
						targetNpcConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPC,targetNpcObject.getNPCID()) as NPCConfigData;
					}
					else
					{
						// A body that is neither a SceneNPCObject nor an NPCConfigData leaves the
						// config null, and the case does nothing.
						targetNpcConfig = notification.Body as NPCConfigData;
						
					}

					if (null != targetNpcConfig)
					{
						// An NPC object gives a known position; a bare config gives none, so
						// findPosition stays at zero and isPosition stays false.
						tryCompleteFindNPC(targetNpcConfig.getId(),targetNpcConfig.getType(),targetNpcConfig.getNPCFuncParam(),isPosition,findPosition,false);
						
						if (null != m_guideArrow)
						{
							// Only an arrow aimed at this NPC is cancelled; HIDE_GUIDE_ARROW below
							// passes -1 instead.
							m_guideArrow.cancelLookAt(targetNpcConfig.getId());
						}
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ENTER_BUILDING_START:
				// The start and success of a building entry get no handling beyond the base
				// mediator.
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.ENTER_BUILDING_SUCCESS:
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI:
					// A newly opened system, task info and city NPC refresh all rebuild the city's
					// task NPCs through refreshTaskStaticNpcCity.
					refreshTaskStaticNpcCity();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TASK_INFO_NOTI:
					refreshTaskStaticNpcCity();
					// Fairy story mode is left once the task check returns a negative value.
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_FAIRY_ON) && 
					    ApplicationControllerCenter.getInstance().taskController.isAlwayEnterJingLingGongDian() < 0)
					{
						// STORY_FAIRY_ON is cleared before leaveStoryFairyMode runs.
						// COMMIT_TASK_END below sets it when the same check is positive, so a
						// result of 0 changes neither.
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_ON, false);
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().leaveStoryFairyMode();
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.CITY_REFRESH_NPC_NOTI:
					refreshTaskStaticNpcCity();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR:
					// STATE_DATA_RELOAD makes the next PK_MATCH_FIGHT_LIST_NOTI take the full
					// rebuild branch.
					m_boatRoomOperator.setState(PKMatchOperator.STATE_DATA_RELOAD);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.PK_MATCH_FIGHT_LIST_NOTI:
					// A reload rebuilds everything at once; a first fetch waits for the data,
					// while later fetches show the main player right away and then rebuild.
					if (m_boatRoomOperator.getState() == PKMatchOperator.STATE_DATA_RELOAD)
					{
						// The building config is read from the part loaded now. A null result is
						// only logged in debug builds, and the rebuild still runs.
						m_boatRoomOperator.buildingConfig = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as BoatRoomBuildingConfig;
						if (null == m_boatRoomOperator.buildingConfig && DebugInfo.DEBUG)
						{
							Debug.LogError("m_boatRoomOperator.buildingConfig is null");
						}
						
						// enterCount counts how many times data has been fetched for the boat
						// room; the first-entry checks below depend on it being 1.
						m_boatRoomOperator.enterCount++;
						m_boatRoomOperator.setState(PKMatchOperator.STATE_DATA_READY);
						
						// The body must be a bool, the new-data flag; any other type throws here.
						m_boatRoomOperator.isNewData = (bool)notification.Body;
						
						// Order matters here: the data is cached, the operator cleared, all rooms
						// built, and then the player's room is filled before the other players'
						// rooms.
						cacheBoatRoomData();
						m_boatRoomOperator.resetData();
						initAllRooms();
						initMyBoatRoomData(m_boatRoomOperator.isNewData);					
						// The reload branch ends here. It does not turn off NPC AI, hide or show
						// the UIs, call enterScene or send the late-data end; only the fetch
						// branch does those.
						initOthersBoatRoomData();
					}
					else if (m_boatRoomOperator.getState() == PKMatchOperator.STATE_FETCH_DATA)
					{
						m_boatRoomOperator.buildingConfig = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as BoatRoomBuildingConfig;
						if (null == m_boatRoomOperator.buildingConfig && DebugInfo.DEBUG)
						{
							Debug.LogError("m_boatRoomOperator.buildingConfig is null");
						}
						
						m_boatRoomOperator.enterCount++;
						m_boatRoomOperator.setState(PKMatchOperator.STATE_DATA_READY);
						
						m_boatRoomOperator.isNewData = (bool)notification.Body;
						
						//仅仅在第一次进入此场景时，可以等到数据中下来后更新，以后都应该先显示，再等到数据更新后更新界面
						if (m_boatRoomOperator.enterCount == 1)
						{
							// With enterCount at 1, everything is built from the new data before
							// the player appears, because there is no earlier room data to show.
							cacheBoatRoomData();
							m_boatRoomOperator.resetData();
							initAllRooms();
							initMyBoatRoomData(m_boatRoomOperator.isNewData,true);					
							initOthersBoatRoomData();
						}
						else
						{
							//副本PK出来是重建场景，则可以访问数据后再显示，其他情况都应该即刻显示
							if (m_boatRoomOperator.isResetScene)
							{
								cacheBoatRoomData();
								m_boatRoomOperator.resetData();
								initAllRooms();
								initMyBoatRoomData(m_boatRoomOperator.isNewData,true);					
								initOthersBoatRoomData();
							}
							else
							{
								//立即显示主玩家
								initMyBoatRoomData(m_boatRoomOperator.isNewData,true,false);

								// initMyBoatRoomData runs twice on this path. The first call
								// passes false as the third argument to show the player right
								// away, and the second runs after the rebuild.
								cacheBoatRoomData();
								m_boatRoomOperator.resetData();
								initAllRooms();
								initMyBoatRoomData(m_boatRoomOperator.isNewData,true);					
								initOthersBoatRoomData();
							}
						}
						
						// NPC AI is turned off and the UIs hidden on every fetch path; LOADING_END
						// turns the AI back on once loading finishes.
						disablePkNPCAIs();
						hideBoatRoomUIs();
						
						m_boatRoomOperator.enterScene();
						
						bool guideComplete = ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(GameCommonInfo.JJC_GUIDE_ID);
						// On the first entry before the arena guide is done, the UI stays hidden
						// and the guide animation plays at LOADING_END instead.
						if (m_boatRoomOperator.enterCount == 1 && !guideComplete)
						{
						}
						else if (m_boatRoomOperator.isResetScene)
						{
							m_boatRoomOperator.playUpRoomsAnimationImmediately();
							// isResetScene is cleared after the immediate animation, so the next
							// entry without a rebuild takes the else branch.
							m_boatRoomOperator.isResetScene = false;
							showBoatRoomUIs();
						}
						else
						{
							showBoatRoomUIs();
						}


						// Sending the late-data end is what lets loading finish for this scene.
						sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRY_FIGHT_ROOM:

					int selectIndex_jjc = (int)notification.Body;
					// The UI index starts at 1; after subtracting 1, room 0 is still left out, so
					// a body of 2 selects room 1.
					selectIndex_jjc = selectIndex_jjc - 1;
					
					// With 3 rooms, only bodies 2 and 3 pass (indexes 1 and 2), and bodies of 1 or
					// 4 are ignored.
					if (selectIndex_jjc >= 1 && selectIndex_jjc < m_boatRoomOperator.rooms.Count)
					{
						BoatRoomCellConfig boatRoomCell = m_boatRoomOperator.rooms[selectIndex_jjc];
						
						if (null != boatRoomCell.hookRoleData)
						{
						}
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.EXPEDITION_INFO_NOTI:
					if (m_expeditionOperator.getState() == ExpeditionOperator.STATE_FETCH_DATA)
					{
						// The part config is cast to DoctorXSceneConfig; a part of any other type
						// leaves it null.
						m_expeditionOperator.expeditionSceneConfig = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as DoctorXSceneConfig;
						
						MessageSendExpeditionInfoNoti expeditionInfo = ApplicationControllerCenter.getInstance().copyApplicationController().getExpeditionInfo();
						
						// enterCount and the state change come before the branches, so the
						// first-entry test below sees 1 on the first data reply.
						m_expeditionOperator.enterCount++;
						m_expeditionOperator.setState(ExpeditionOperator.STATE_DATA_READY);
						
						// Only the first entry of gate 1 with gate status 0 builds the full scene
						// and hides the main player until they join.
						if (expeditionInfo.passgate == 1 && expeditionInfo.gatestatus == 0 && m_expeditionOperator.enterCount == 1)
						{
							// isResetScene is cleared on the first-entry path as well. The next
							// reply therefore skips the rebuild unless LOADING_ACTIVATED sets the
							// flag again.
							m_expeditionOperator.isResetScene = false;
							
							cacheDoctorXData();
							initAllExpeditionPass();
							
							initExpeditionBuilidings();
							initExpeditionNPCObject();
							initExpeditionTriggers();
							//默认设置成主角隐藏，等角色加入后活动后会再恢复
							m_expeditionOperator.npcObject.deactivePlayer(); 
						}
						else
						{
							if (m_expeditionOperator.isResetScene)
							{
								m_expeditionOperator.isResetScene = false;
								
								cacheDoctorXData();
								initAllExpeditionPass();
								
								initExpeditionBuilidings();
								
								// Gate status 0 means fighting, 1 means passed with the box still
								// closed, and 2 means box opened; each status places the player at
								// a different spot.
								if (m_expeditionOperator.gateStatus == 0)
								{
									//------播放移动过程
									setMyPosition2ExpeditionPosition(m_expeditionOperator.passConfig.pkPosition);
									
									// For status 0 the scene and battle buildings are shown, the
									// NPC object built and the fight triggers turned on, and only
									// then are the road, boss and UIs set up.
									m_expeditionOperator.showSceneBuilding(true);
									m_expeditionOperator.showBattleBuilding(true);
									
									initExpeditionNPCObject();
									
									m_expeditionOperator.setFightTriggerState(true);
									
									initExpeditionRoad();
									
									initExpeditionBoss();
									
									showExpeditionUIs();
								}
								else if (m_expeditionOperator.gateStatus == 1)
								{
									setMyPosition2ExpeditionPosition(m_expeditionOperator.passConfig.passPosition);	
									
									initExpeditionRoad();
									
									// initExpeditionBox gets false for status 1 and true for
									// status 2, and both statuses put the player at the pass
									// position.
									initExpeditionBox(false);
									
									//临时修复：数据包有问题，经过使用ToBeStable修正后以上bossbox流程有问题
									if (m_expeditionOperator.targetCharID < 0)
									{
										// initExpeditionBossDie runs here only when targetCharID
										// is negative; status 2 always runs it.
										initExpeditionBossDie();
									}
								}
								else if (m_expeditionOperator.gateStatus == 2)
								{
									setMyPosition2ExpeditionPosition(m_expeditionOperator.passConfig.passPosition);

									initExpeditionRoad();

									initExpeditionBox(true);

									initExpeditionBossDie();
								}

							}
							else
							{
								// Without a rebuild, only the change from the operator's stored
								// status to the reply's status matters. 0 to 0 turns the fight
								// trigger back on, 0 to 1 turns it off and moves the player to the
								// pass position, and any other pair, such as 1 to 1, changes
								// nothing.
								if (m_expeditionOperator.gateStatus == 0 && expeditionInfo.gatestatus == 0)
								{
									m_expeditionOperator.setFightTriggerState(true);
									
									setMyPosition2ExpeditionPosition(m_expeditionOperator.passConfig.pkPosition);
									
									showExpeditionUIs();
								}
								else if (m_expeditionOperator.gateStatus == 0 && expeditionInfo.gatestatus == 1)
								{
									m_expeditionOperator.setFightTriggerState(false);
									
									setMyPosition2ExpeditionPosition(m_expeditionOperator.passConfig.passPosition);
									
									//若此时中途加入进来，则需要看到此玩家的状态是否已经是BossBox（意味着该队伍的状态已经是关卡已经完成且已经领取了帮助）
									if (m_expeditionOperator.targetCharID < 0)
									{
										initExpeditionBossDie();
									}
								}
							}
						}

                        // This end is sent on every branch of the fetch state, so loading always
                        // finishes after an expedition data reply that arrives in
                        // STATE_FETCH_DATA.
                        sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
						
					}
					else if (m_expeditionOperator.getState() == ExpeditionOperator.STATE_READY_4_NEXT_GATE)
					{
						// A reply that comes while waiting for the next gate moves on to the next
						// gate and sends no late-data end.
						m_expeditionOperator.setState(ExpeditionOperator.STATE_ALLREADY_NEXT_GATE);
			
						prepare2ExpeditionNextGate();
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRY_FIGHT_EXPEDITION:

					MessageSendExpeditionInfoNoti currentExpeditionInfo = ApplicationControllerCenter.getInstance().copyApplicationController().getExpeditionInfo();

					// Only gate status 0 does anything; a reply with any other gate status ignores
					// the request.
					if (currentExpeditionInfo.gatestatus == 0)
					{
						if (currentExpeditionInfo.targetcharid > 0)
						{
							int targetCharID = (int)notification.Body;
							
							// An existing target char opens the fight view instead of starting a
							// new fight.
							ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_EXPEDITION_FIGHT, m_expeditionOperator.whichGate);
						}
						else
						{
							// CURRENT_PK_SCENE is set to the expedition scene and the old PK
							// records cleared before the start request goes out.
							MessageStartExpeditionRequest req = new MessageStartExpeditionRequest();
							GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.YZ_SCENE);
							
							ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CLEAR_PK_RECORDS);
							ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.EXPEDITION_START_PK_DO, req);
						}
					}
				
				
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.TRY_OPEN_EXPEDITION:
					int wichGate = (int)notification.Body;
					
					// Both award flags are cleared before the request, and the request carries the
					// operator's whichGate as its body.
					m_expeditionOperator.isAwardClicked = false;
					m_expeditionOperator.isBoxOpened = false;

					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GAIN_EXPEDITION_AWARD_DO, m_expeditionOperator.whichGate);

				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.GAIN_EXPEDITION_AWARD_END:
                    // The state is set before the info request, so the reply is handled by the
                    // next-gate branch.
                    m_expeditionOperator.setState(ExpeditionOperator.STATE_READY_4_NEXT_GATE);
					sendNotification(ApplicationNotificationCenter.GET_EXPEDITION_INFO_DO);

					// With no box object the pass show plays at once. With a box, isBoxOpened and
					// passShowOver are cleared and the box is opened with the completion callback
					// attached.
					if (null != m_expeditionOperator.expeditionBox)
					{
						m_expeditionOperator.isBoxOpened = false;
						m_expeditionOperator.expeditionBox.callbackBehaviorCompleted = onCallbackExpeditionOpenBoxCompleted;
						
						// passShowOver is reset before the box opens; the box completion callback
						// decides when the pass show starts.
						m_expeditionOperator.passShowOver = false;
						m_expeditionOperator.expeditionBox.open();
					}
					else
					{
						playExpeditionPassShow();
					}
					
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.PLAY_EXPEDITION_ENTER_ANIMATION:
					playExpeditionEnterShow();
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.PLAY_SHOW_EXPEDITION_BOX:
					m_expeditionOperator.showExpeditionBox(false);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.EXPEDITION_AWARD_PROMPT_END:
					// A null argument means the callback is coming from the award prompt and not
					// from the box behaviour.
					onCallbackExpeditionOpenBoxCompleted(null);
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.GUIDE_COMPLETE_NOTI:
					// Guide completion, task commit and task acceptance all check the hidden NPC
					// list again, because each can change which NPCs should show.
					processHidenNPCs();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.COMMIT_TASK_END:
					processHidenNPCs();
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_FAIRY_READY) &&
					    ApplicationControllerCenter.getInstance().taskController.isAlwayEnterJingLingGongDian() > 0 )
					{
						// STORY_FAIRY_READY turns into STORY_FAIRY_ON only when the task check is
						// positive, and both flags are written before enterStoryFairyMode runs.
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_READY,false);
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_ON,true);
						
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().enterStoryFairyMode();
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ACCEPT_TASK_END:
					processHidenNPCs();
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.TRY_SHOW_GUIDE_ARROW://try
					int npcID = (int)notification.Body;
					// The arrow target must come from a recorded NPC find; without one, nothing is
					// shown.
					if (m_npcFindMap.ContainsKey(npcID))
					{
						if (null == m_guideArrow)
						{
							// The arrow is built once, lazily, and then reused; it follows the
							// main player from that point on.
							GameObject _guideArrowObj = UIWrapperHelper.instance.clone(GameCommonRes.instance.model_guideArrow, null);
							// GetComponent is tried first so a prefab that already carries the
							// arrow component is reused; AddComponent runs only when it is
							// missing.
							m_guideArrow = _guideArrowObj.GetComponent<DynamicGuideArrow>();
							if (null == m_guideArrow)
							{
								m_guideArrow = _guideArrowObj.AddComponent<DynamicGuideArrow>();
							}
							
							m_guideArrow.follow(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
						}
						
						// The arrow aims at the position recorded in the find entry, not at the
						// NPC's live position.
						m_guideArrow.lookAt(npcID,m_npcFindMap[npcID].findPosition);
					}
					else
					{
						if (DebugInfo.DEBUG)
						{
							DebugInfo.LogError(string.Format("try show guide arrow failed.({0})",npcID));
						}
					}

				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.SHOW_GUIDE_ARROW://必然show
					
					GuideArrowVO guideArrowVO = notification.Body as GuideArrowVO;
					if (null != guideArrowVO)
					{

						// This builds the arrow the same lazy way as TRY_SHOW_GUIDE_ARROW, but the
						// target comes from the VO and needs no find entry.
						if (null == m_guideArrow)
						{
							GameObject _guideArrowObj = UIWrapperHelper.instance.clone(GameCommonRes.instance.model_guideArrow, null);
							m_guideArrow = _guideArrowObj.GetComponent<DynamicGuideArrow>();
							if (null == m_guideArrow)
							{
								m_guideArrow = _guideArrowObj.AddComponent<DynamicGuideArrow>();
							}
							
							m_guideArrow.follow(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
						}
						
						m_guideArrow.lookAt(guideArrowVO.npcId,guideArrowVO.position);
					}
					
				break;
				//*********************************************		
				
				//*********************************************
				case ApplicationNotificationCenter.HIDE_GUIDE_ARROW:
					
					if (null != m_guideArrow)
					{
						// -1 is passed as the NPC id here, whereas NPC_EVENT_START_COMPLETE passes
						// the NPC's real id.
						m_guideArrow.cancelLookAt(-1);
					}

				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.LOADING_START:
					break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.LOADING_ACTIVATED:

					// The body is either a whole scene or copy config or a part config of the
					// current scene; both casts are tried, and the else-if uses at most one.
					BaseCopyConfigData loadingBaseCopyConfigData = notification.Body as BaseCopyConfigData;
					ScenePartConfigData loadingScenePartConfigData = notification.Body as ScenePartConfigData;
					
					
					if (null != loadingBaseCopyConfigData)
					{
						if (loadingBaseCopyConfigData is SceneConfigData)
						{
							SceneConfigData gotoSceneConfigData = loadingBaseCopyConfigData as SceneConfigData;

							// Loading the arena or expedition scene itself leaves both operators'
							// state untouched.
							if (gotoSceneConfigData.getType() == BaseCopyConfigData.TYPE_JJC) //舞台的情况下才设置
							{

							}
							else if (gotoSceneConfigData.getType() == SceneConfigData.TYPE_EXPEDITION) //远征城的情况下才设置
							{
							}
							else//还在当前的PVP
							{
								// Loading any other scene clears the arena, expedition and secret
								// dungeon state, so they are rebuilt the next time they are
								// entered.
								m_boatRoomOperator.isResetScene = true;
								// With isResetScene true, the next fight list reply rebuilds
								// instead of showing stale rooms, and the same holds for the next
								// expedition reply.
								m_boatRoomOperator.resetData();
								m_boatRoomOperator.setState(PKMatchOperator.STATE_NONE);
								
								m_expeditionOperator.isResetScene = true;
								m_expeditionOperator.resetData();
								// With the box reference dropped, GAIN_EXPEDITION_AWARD_END plays
								// the pass show directly until a new box is set.
								m_expeditionOperator.expeditionBox = null;
								m_expeditionOperator.setState(ExpeditionOperator.STATE_NONE);

                                m_secretOperator.resetData();
							}
						}
					}
					else if (null != loadingScenePartConfigData)
					{
						// Part loads inside the arena or expedition switch between the copy and
						// the scene part; returning to the scene part puts the player back into
						// the city.
						if (m_curSceneType == BaseCopyConfigData.TYPE_JJC)
						{
							// The scene-part branch uses myPlayer without a null check, so the
							// player object must exist whenever a part loads in the arena.
							IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
							if (loadingScenePartConfigData is CopyPartConfigData)
							{
								disablePkNPCAIs();
								hideBoatRoomUIs();
								
								m_boatRoomOperator.leaveScene();
							}
							else if (loadingScenePartConfigData is ScenePartConfigData)
							{
								// Other players are removed with false, and the player is then
								// marked in city and added back to the terrain.
								removeAllSpecitiedPlayers (false);
								myPlayer.setInCity();
								ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(myPlayer);
							}
						}
						else if (m_curSceneType == SceneConfigData.TYPE_EXPEDITION)
						{
							IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
							if (loadingScenePartConfigData is CopyPartConfigData)
							{
								hideExpeditionUIs();
								
								m_expeditionOperator.leaveScene();
								
								// Entering the expedition copy part shows the battle building.
								// Returning to the scene part hides it again and calls enterScene
								// on the operator.
								m_expeditionOperator.showBattleBuilding(true);
							}
							else if (loadingScenePartConfigData is ScenePartConfigData)
							{
								removeAllSpecitiedPlayers (false);
								m_expeditionOperator.enterScene();
								
								m_expeditionOperator.hideBattleBuilding(true);
																
								myPlayer.setInCity();
								ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(myPlayer);
							}
						}
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_REQUEST:
					
					// Every path through this case either sends LOADING_LATE_DATA_PREPARE_END at
					// once or asks for data whose reply sends it. A request made while already
					// fetching sends nothing, because the reply will end loading.
					BaseCopyConfigData lateDataBaseCopyConfigData = notification.Body as BaseCopyConfigData;
					ScenePartConfigData lateDataScenePartConfigData = notification.Body as ScenePartConfigData;
					
					if (null != lateDataBaseCopyConfigData)
					{
						if (lateDataBaseCopyConfigData is SceneConfigData)
						{
							SceneConfigData gotoSceneConfigData = lateDataBaseCopyConfigData as SceneConfigData;
							
							if (gotoSceneConfigData.getType() == BaseCopyConfigData.TYPE_JJC) //舞台的情况下才设置
							{
								// The fetch is guarded by state so repeated requests do not send
								// duplicate data requests; LOADING_LATE_DATA_PREPARE_END is then
								// sent by the data reply.
								if (m_boatRoomOperator.getState() != PKMatchOperator.STATE_FETCH_DATA)
								{
									m_boatRoomOperator.setState(PKMatchOperator.STATE_FETCH_DATA);
									
									sendNotification(ApplicationNotificationCenter.GET_PK_MATCH_FIGHT_LIST_DO);
								}
							}
							else if (gotoSceneConfigData.getType() == SceneConfigData.TYPE_EXPEDITION) //远征城的情况下才设置
							{
								if (m_expeditionOperator.getState() != ExpeditionOperator.STATE_FETCH_DATA)
								{
									m_expeditionOperator.setState(ExpeditionOperator.STATE_FETCH_DATA);
									
									sendNotification(ApplicationNotificationCenter.GET_EXPEDITION_INFO_DO);
								}
							}
							else//还在当前的PVP
							{
								// Any other scene type has no late data, so loading ends at once.
								sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
							}
						}
						else
						{
							// A copy config that is not a scene config also ends loading at once.
							sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
						}
					}
					else if (null != lateDataScenePartConfigData)
					{
						if (m_curSceneType == BaseCopyConfigData.TYPE_JJC)
						{
							if (lateDataScenePartConfigData is CopyPartConfigData)
							{
								// Arena copy parts need no data, while returning to the arena
								// scene part fetches the fight list again.
								sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
							}
							else
							{
								if (m_boatRoomOperator.getState() != PKMatchOperator.STATE_FETCH_DATA)
								{
									m_boatRoomOperator.setState(PKMatchOperator.STATE_FETCH_DATA);
									
									sendNotification(ApplicationNotificationCenter.GET_PK_MATCH_FIGHT_LIST_DO);
								}
							}
						}
						else if (m_curSceneType == SceneConfigData.TYPE_EXPEDITION)
						{
							if (lateDataScenePartConfigData is CopyPartConfigData)
							{
								
								// Entering an expedition copy part marks the camera dummy as dirty
								// and resets the camera before loading ends.
								TargetCameraBase.DummyPosDirty = true;
								ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();
								sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
							}
							else
							{
								if (m_expeditionOperator.getState() != ExpeditionOperator.STATE_FETCH_DATA)
								{
									m_expeditionOperator.setState(ExpeditionOperator.STATE_FETCH_DATA);
									
									sendNotification(ApplicationNotificationCenter.GET_EXPEDITION_INFO_DO);
								}
							}
						}
						else
						{
							sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
						}
					}
					else
					{
						// A body of neither type ends loading at once as well.
						sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.LOADING_END:
					
					int teleportBuildingType = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING);
					// A pending building teleport is handled in place of the normal completion,
					// and path continuation and cached data wait for that later load.
					if( teleportBuildingType > 0)
					{
						ApplicationControllerCenter.getInstance().terrainApplicationController().enterSceneBuilding(teleportBuildingType,false);
					}
					else
					{
						// Terrain completion comes first, then path continuation, then the cached
						// data with true; a pending building teleport skips all three.
						ApplicationControllerCenter.getInstance().terrainApplicationController().onLoadAllComplete();
						tryContinueFindPath();
						processCacheDatas(true);
						
						int cgId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_SCENE_CG);
						// The CG id is cleared before tryActiveGuide, so it plays only once even
						// when the guide takes over and returns.
						if (cgId > 0)
						{
							GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_SCENE_CG, 0);
							
							// If the guide takes over, the rest of the handler is skipped,
							// including the wanted copy cleanup and the operator steps below.
							if (ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(cgId,false))
							{
								return;
							}
							// LOADING_HIDE is sent only when a CG id was set and the guide did not
							// take over.
							sendNotification(ApplicationNotificationCenter.LOADING_HIDE);
						}

						//只有在非新手点击导航进入过程中才可以启动各种比较高优先级的界面
						if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FIRST_GUIDE_MODE))
						{
							// Scene windows open only outside the first guide mode, and
							// onSceneWindowShown runs once they are shown.
							int currentScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
							int currentBuildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
							ApplicationControllerCenter.getInstance().windowApplicationController().showSceneWindows(currentScene, currentBuildingType, onSceneWindowShown);
						}
					}



					// The wanted copy is kept only while in that copy or in a sea bag; any other
					// scene clears it.
					int currentTaskWantedCopy = AppCC.instance.taskController.getLastWantedCopy();
					// For example, wanted copy 12 is kept while in copy 12 or a sea bag, and
					// cleared in copy 13 or in any other scene type.
					if (currentTaskWantedCopy > 0)
					{
						if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == SceneConfigData.TYPE_COPY)
						{
							if (ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId() != currentTaskWantedCopy)
							{
								AppCC.instance.taskController.saveLastWantedCopy(0);
							}
						}
						else if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() != BaseCopyConfigData.TYPE_SEA)
						{
							AppCC.instance.taskController.saveLastWantedCopy(0);
						}
					}

					BaseCopyConfigData loadEndBaseCopyConfigData = notification.Body as BaseCopyConfigData;
					ScenePartConfigData loadEndScenePartConfigData = notification.Body as ScenePartConfigData;
					
					// "is" is false for null, so a null body skips this branch and falls through
					// to the part check.
					if (loadEndBaseCopyConfigData is SceneConfigData)
					{
						SceneConfigData gotoSceneConfigData = loadEndBaseCopyConfigData as SceneConfigData;

						if (gotoSceneConfigData.getType() == BaseCopyConfigData.TYPE_JJC) //舞台的情况下才设置
						{
							if (m_boatRoomOperator.getState() == PKMatchOperator.STATE_DATA_READY)
							{
								bool guideComplete = ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(GameCommonInfo.JJC_GUIDE_ID);
								// The first arena entry with the guide not done plays the room
								// animation and leaves NPC AI off.
								if (m_boatRoomOperator.enterCount == 1 && !guideComplete)
                                {
									// The first entry uses the ordinary room animation here, while
									// the fetch branch uses the immediate one after a rebuild.
									m_boatRoomOperator.playUpRoomsAnimation();
								}
								else if (m_boatRoomOperator.isResetScene)
								{
									// The reset branch and the normal branch do the same two
									// steps: NPC AI on, then ENTER_JJC_SCENE_SUCCESS.
									enablePkNPCAIs();
                                    sendNotification(ApplicationNotificationCenter.ENTER_JJC_SCENE_SUCCESS);
								}
								else
								{
									enablePkNPCAIs();
                                    sendNotification(ApplicationNotificationCenter.ENTER_JJC_SCENE_SUCCESS);

								}
								
							}
						}
						else if (gotoSceneConfigData.getType() == SceneConfigData.TYPE_EXPEDITION) //远征城的情况下才设置
						{
							if (m_expeditionOperator.getState() == ExpeditionOperator.STATE_DATA_READY)
							{
								// The first-entry test uses the operator's whichGate and
								// gateStatus, whereas EXPEDITION_INFO_NOTI tests the reply's
								// passgate and gatestatus.
								if (m_expeditionOperator.whichGate == 1 && m_expeditionOperator.gateStatus == 0 && m_expeditionOperator.enterCount == 1)
								{
									m_expeditionOperator.playFirstEnterShowTime();
								}
								else
								{
									ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().showFollows(true);
								}
							}
						}
					}
					else if (null != loadEndScenePartConfigData)
					{
						if (m_curSceneType == BaseCopyConfigData.TYPE_JJC)
						{
							if (loadEndScenePartConfigData is CopyPartConfigData)
							{

							}
							else if (m_boatRoomOperator.getState() == PKMatchOperator.STATE_DATA_READY)
							{
								if (m_boatRoomOperator.isNewData)//老的话就已经处理了
								{
									// New data after a part switch also clears isResetScene and
									// shows the UIs; old data only turns the AI on and reports
									// success.
									m_boatRoomOperator.isResetScene = false;
									enablePkNPCAIs();
									showBoatRoomUIs();
									sendNotification(ApplicationNotificationCenter.ENTER_JJC_SCENE_SUCCESS);
								}
								else
								{
									enablePkNPCAIs();
									sendNotification(ApplicationNotificationCenter.ENTER_JJC_SCENE_SUCCESS);
								}
							}							
						}
						else if (m_curSceneType == SceneConfigData.TYPE_EXPEDITION)
						{
							if (loadEndScenePartConfigData is CopyPartConfigData)
							{

							}
							else
							{
								if (m_expeditionOperator.getState() == ExpeditionOperator.STATE_DATA_READY)
								{					

									ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().showFollows(true);

									// The reply's gate status is compared with the operator's
									// stored status to find a change from 0 to 1 that happened
									// while the player was in the copy part.
									MessageSendExpeditionInfoNoti expeditionInfo = ApplicationControllerCenter.getInstance().copyApplicationController().getExpeditionInfo();
									
									// Moving from fighting to passed is shown as the ending when
									// no target remains; otherwise the players are hidden first.
									if (m_expeditionOperator.gateStatus == 0 && expeditionInfo.gatestatus == 1)
									{
										//临时修复：数据包有问题，经过使用ToBeStable修正后以上bossbox流程有问题
										if (m_expeditionOperator.targetCharID < 0)
										{
											//------播放移动过程
											hideExpeditionUIs();
											
											m_expeditionOperator.playEndingShow(true);
										}
										else
										{
											// When a target remains, the players are hidden with
											// an animation, and
											// onCallbackExpeditionHidePlayerComplete continues
											// from there.
											m_expeditionOperator.npcObject.doObjectsHideAnimation(onCallbackExpeditionHidePlayerComplete);
										}
									}
								}
							}
						}
					}
					
					
				break;
				//*********************************************
				
				//*********************************************
                case ApplicationNotificationCenter.NOTI_COPYSPOT_CLICK:
				    // global:: selects the CopyBagNPCItem type in the global namespace, not one
				    // inside CyviDor.
				    global::CopyBagNPCItem nci = notification.Body as global::CopyBagNPCItem;
                    if (nci != null) {
                        this.onClickStaticNPC(nci);
                    }
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.GUIDE_BACK_MAIN_CITY:

                    if (null == m_currentBackPathParams)
					{
						// The back path object is created once and reused across guide requests;
						// setCustomConfig overwrites its settings each time.
						m_currentBackPathParams = new PathParams();
					}
					
					// The target city is reached with a transport path-find; int.MaxValue in the
					// first argument keeps this custom path apart from config path ids.
					m_currentBackPathParams.setCustomConfig(int.MaxValue,PathConfigData.FIND_TYPE_TRANSPORT_VO,PathConfigData.TYPE_CITY,0,GameCommonInfo.WANSH_CITY_ID,0,0,string.Empty,string.Empty,string.Empty);
					
					tryFindPath(m_currentBackPathParams, true);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.GUIDE_TRANSPORT_TO_FAIRY_ISLAND:
                    CityConfigData cityConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CITY, GameCommonInfo.STORY_FAIRY_CITY) as CityConfigData;
					// Without the fairy city config, no path is built and no prompt is shown.
					if (null == cityConfigData)
					{
						return;
					}
					
					if (null == m_currentBackPathParams)
					{
						m_currentBackPathParams = new PathParams();
					}
					
					// The value 9 is passed as the find type for the fairy island transport, in
					// place of a named constant.
					m_currentBackPathParams.setCustomConfig(int.MaxValue,
					                                        9,
					                                        cityConfigData.getUpLand(),//岛
					                                        0,
				                                        cityConfigData.getUpScene(),
				                                        0,
				                                        0,
				                                        string.Empty,
				                                        string.Empty,
				                                        string.Empty);
					
					// Both guide transport cases pass true to tryFindPath along with the shared
					// back path object.
					tryFindPath(m_currentBackPathParams, true);
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.GUIDE_SHOW_SCENE_UI:
					int guideSceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
					int buildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
					// Unlike LOADING_END, this call passes true as its last argument and ignores
					// the first guide mode flag.
					ApplicationControllerCenter.getInstance().windowApplicationController().showSceneWindows(guideSceneId, buildingType, onSceneWindowShown, true); 
				break;
				//*********************************************

				//*********************************************
                case ApplicationNotificationCenter.LANDING_LOCK:
                        int lockLandingSceneId = (int)notification.Body;
						// The body is a scene id, and every landing NPC of that scene is hidden; a
						// null or empty list does nothing. LANDING_UNLOCK below shows them again
						// the same way.
						List<IslandLandingNPCObject> lockIslandLandingNpcObjects = ApplicationControllerCenter.getInstance().terrainApplicationController().getLandingNPCs(lockLandingSceneId);
					if (null != lockIslandLandingNpcObjects && lockIslandLandingNpcObjects.Count > 0)
					{
						int index ;
						int numLockIslandLandingNpcObjects;
						for(index = 0, numLockIslandLandingNpcObjects = lockIslandLandingNpcObjects.Count;
							index < numLockIslandLandingNpcObjects; index++)
						{
							lockIslandLandingNpcObjects[index].hide();
						}
					}
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.LANDING_UNLOCK:
					int unlockLandingSceneId = (int)notification.Body;
					List<IslandLandingNPCObject> unlockIslandLandingNpcObjects = ApplicationControllerCenter.getInstance().terrainApplicationController().getLandingNPCs(unlockLandingSceneId);
					if (null != unlockIslandLandingNpcObjects && unlockIslandLandingNpcObjects.Count > 0)
					{
						int index ;
						int numUnlockIslandLandingNpcObjects;
						for(index = 0, numUnlockIslandLandingNpcObjects = unlockIslandLandingNpcObjects.Count;
							index < numUnlockIslandLandingNpcObjects; index++)
						{
							unlockIslandLandingNpcObjects[index].show();
						}
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.TRY_SHOW_OTHER_PLAYER:

                    //控制器和场景还未准备好
                    if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowOtherPlayer()) return;
                    showOtherPlayer();
					break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.TRY_HIDE_OTHER_PLAYER:
					
					// Hiding has no readiness check, unlike showing other players above.
					hideOtherPlayer();
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.WANTED_NPC_RUNAWAY_START:
					// The header changes only while a wanted operator exists and the body is a
					// WantedNPCObject; any other body is ignored here.
					if (null != m_wantedOpereator)
					{
						ISceneNPCObject interruptNPCObject = notification.Body as ISceneNPCObject;
						if (null != interruptNPCObject)
						{
							WantedNPCObject wantedObject = interruptNPCObject as WantedNPCObject;
							if (wantedObject != null)
							{
                                wantedObject.setRunAwayHeader();
							}
						}
					}
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.WANTED_NPC_RUNAWAY_END:
					if (null != m_wantedOpereator)
					{
						ISceneNPCObject interruptNPCObject = notification.Body as ISceneNPCObject;
						if (null != interruptNPCObject)
						{
							WantedNPCObject  wantedObject = interruptNPCObject as WantedNPCObject;
							if(wantedObject != null)
							{
                                wantedObject.setCommonHeader();
							}
							
							// The wanted monster's birth is reset even when the object is not a
							// WantedNPCObject.
							m_wantedOpereator.resetWantedMonsterBorn(interruptNPCObject);
						}
					}
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.BOTTLE_INFO_NOTI:
					// The bottles are rebuilt for the current scene from the count in the friend
					// controller's bottle info.
					m_driftBottleManager.initBottles(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
					                                 ApplicationControllerCenter.getInstance().friendController.getBottleInfo().count);
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.OPEN_BOTTLE_INFO_NOTI:
					int bottleNpcId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_DRIFT_BOTTLE);
					// A bottle id of 0 means no bottle is open; the id is cleared before the rest
					// runs so repeat notifications do nothing.
					if (0 != bottleNpcId)
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_DRIFT_BOTTLE, 0);
						
						//结束NPC事件(仅仅报错统计管用)
						sendNotification(ApplicationNotificationCenter.NPC_EVENT_END,bottleNpcId);
						
						// The bottle NPC's distance viewer is turned off and the NPC hidden before
						// the manager drops its record for the current scene; the record is
						// dropped even if the NPC object is missing.
						ISceneNPCObject sceneBottleNPCObject = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPC(bottleNpcId);
						if (null != sceneBottleNPCObject)
						{
							sceneBottleNPCObject.deactiveDistanceViewer();
							sceneBottleNPCObject.hide();
						}
						
						m_driftBottleManager.removeBottleNpc(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(), bottleNpcId);
					}
				break;
				//*********************************************

				//*********************************************
				case ApplicationNotificationCenter.BOTTLE_PICK_LIMIT_CHANGE:
					m_driftBottleManager.updateBottlesState();
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.ADD_FRIEND_NOTI:
					// The body is a player id. Adding and removing a friend use the same check,
					// and both only refresh that player's head info.
					int addFriendUdId = (int)notification.Body;
					// Only nearby players in the city cache get their head info refreshed.
					if (m_cachedAddPlayerDict.ContainsKey(addFriendUdId)) //判断建立关系的是否是主玩家城市里的周边玩家
					{
						m_cachedAddPlayerDict[addFriendUdId].updateHeadStateInfo();
					}
				break;
				//*********************************************
				
				//*********************************************
				case ApplicationNotificationCenter.REMOVE_FRIEND_NOTI:
					int removeFriendUdId = (int)notification.Body;
					if (m_cachedAddPlayerDict.ContainsKey(removeFriendUdId))//判断断开关系的是否是主玩家城市里的周边玩家
					{
						m_cachedAddPlayerDict[removeFriendUdId].updateHeadStateInfo();
					}
				break;
				//*********************************************

                //*********************************************
                case ApplicationNotificationCenter.GANG_MEMBER_AVATAR_NOTI:
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == SceneConfigData.TYPE_GANG)
					{
                        // The gang data comes from the current part's custom data; a part whose
                        // data is not a GangScene does nothing.
                        GangScene gangScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData().getCustomPartData() as GangScene;
                        if (gangScene != null)
						{
                            gangScene.updateMemberAvatars();
                        }
                    }
                    break;
                //*********************************************
				
				//*********************************************
                case ApplicationNotificationCenter.BACK_ONLINE_NOTI:
                    // After reconnecting, sea progress is requested only in normal scenes or sea
                    // bags, while the newcomer copy progress is always requested.
                    if (m_curSceneType == BaseCopyConfigData.TYPE_CITY ||
							m_curSceneType == BaseCopyConfigData.TYPE_SEA)
					{
                        //后端断开从新连接的时候，发送两个数据请求
                        this.SendNotification(ApplicationNotificationCenter.GET_SEA_PROGRESS_DO);
                    }
					this.SendNotification(ApplicationNotificationCenter.GET_COPY_PROGRESS_DO,CopyBagConfigData.XIN_SHOU_SHI_LIAN);
					
                    break;
                //*********************************************

                //*********************************************
                case ApplicationNotificationCenter.REFRESH_OTHER_PLAYER_VISUAL:

	                // The four refresh cases each call their own refresh helper with no arguments.
	                refreshOtherPlayer();

                    break;
				//*********************************************
					
				//*********************************************
                case ApplicationNotificationCenter.REFRESH_TITLE_VISUAL:

	                refreshPlayerTitle();

                    break;
				//*********************************************
                
				//*********************************************
                case ApplicationNotificationCenter.REFRESH_FOLLOW_PET_VISUAL:
					
	                refreshPlayerFollowPet();
					
                    break;
				//*********************************************
					
				//*********************************************
                case ApplicationNotificationCenter.REFRESH_FOLLOW_LINGSHOU_VISUAL:
					
	                refreshPlayerFollowLingShou();
					
                    break;
				//*********************************************
			}
		}
		//---------------------------------------------------------
	}
}
