/*
 * Decides which scene NPCs are shown, hidden or given task prompts, and caches player positions
 * per scene so the player can be put back at a saved spot. The position methods share
 * m_cachedScenePosition, keyed by a "sceneID_sceneType_buildingType" string: saveScenePosition
 * writes to it, and the load, get and reset methods read or drop entries. Each NPC pass takes NPC
 * objects from the terrain controller, looks up NPCConfigData by NPC ID, skips NPCs without
 * config, and branches on config type for city, sea, campus, island copy and wanted NPCs. NPCs
 * whose conditions pass collect in m_hidenNPCList, which processHidenNPCs checks again later. The
 * expedition methods copy expedition info into m_expeditionOperator, then start scene triggers and
 * turn road objects on or off from its pass config.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using LitJson;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.expedition;
namespace CyviDor
{
	public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener, IGlobalTimerLocalListener, IGlobalTimerSyncListener
	{
		/// <summary>
		/// Adds or updates the cached position and rotation for one scene key. The playerSceneType
		/// filter is off at its default of -1. Otherwise nothing is saved unless it matches
		/// sceneType: sceneType 2 with playerSceneType 3 returns at once. When realBuildingType is
		/// positive and the terrain controller reports that building's exit point, the exit point
		/// replaces pos. The given rotation is kept either way.
		/// </summary>
		protected void saveScenePosition(int sceneID, int sceneType, int buildingType, Vector3 pos, Vector3 rotation, int realBuildingType = 0, int playerSceneType = -1)
		{
			if (playerSceneType != -1 && sceneType != playerSceneType)
			{
				return;
			}
			
			// Example: sceneID 1001, sceneType 2, buildingType 0 give the key "1001_2_0". Every
			// reader builds the key the same way, so a caller must pass the same buildingType (0
			// by default) to find what was saved.
			string scenePositionHashKey = sceneID.ToString() + "_" + sceneType.ToString() + "_" + buildingType.ToString();
			if (realBuildingType > 0)
			{
				Vector3 newPos = Vector3.zero;
				if (ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneBuildingExitPoint(realBuildingType, ref newPos))
				{
					pos = newPos;
				}
			}
			// A first save adds a new DoubleVector3VO. Later saves overwrite the fields of the
			// stored object, so each key has only one entry.
			if (!m_cachedScenePosition.ContainsKey(scenePositionHashKey))
			{
				m_cachedScenePosition.Add(scenePositionHashKey, new DoubleVector3VO(pos, rotation));
			}
			else
			{
				m_cachedScenePosition[scenePositionHashKey].position = pos;
				m_cachedScenePosition[scenePositionHashKey].rotation = rotation;
			}

		}
		
		/// <summary>
		/// Puts the player at the cached spot for the key and returns true, or returns false and
		/// leaves the player where they are. Rotation is applied before position. The camera is
		/// then marked dirty and reset so it follows the moved player. The entry is kept, so later
		/// loads reuse it until resetScenePosition drops it.
		/// </summary>
		protected bool loadScenePosition(int sceneID, int sceneType, int buildingType = 0)
		{
			string scenePositionHashKey = sceneID.ToString() + "_" + sceneType.ToString() + "_" + buildingType.ToString();
			if (m_cachedScenePosition.ContainsKey(scenePositionHashKey))
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().turnRealDirectionByRotation(m_cachedScenePosition[scenePositionHashKey].rotation);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().setPositionDirectly(m_cachedScenePosition[scenePositionHashKey].position);
				TargetCameraBase.DummyPosDirty = true;//必须让镜头移动到人物身前
				ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Removes the cached entry for the key. A missing key is a no-op.
		/// </summary>
		protected void resetScenePosition(int sceneID, int sceneType, int buildingType = 0)
		{
			string scenePositionHashKey = sceneID.ToString() + "_" + sceneType.ToString() + "_" + buildingType.ToString();
			if (m_cachedScenePosition.ContainsKey(scenePositionHashKey))
			{
				m_cachedScenePosition.Remove(scenePositionHashKey);
			}
		}
		
		/// <summary>
		/// Puts the player at the leave point of the NPC that leads back to the last scene. That
		/// NPC's type comes from the last scene's type, and its key from the last scene config's
		/// getSceneValue. The method returns without moving the player for a non-positive ID, a
		/// missing scene config, or a scene type outside the three handled ones.
		/// </summary>
		protected void loadScenePositionByLastScene(int lastSceneID, int lastSceneType)
		{
			if (lastSceneID <= 0)
			{
				return;
			}
			
			SceneConfigData lastSceneConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, lastSceneID) as SceneConfigData;
			if (lastSceneConfigData == null)
			{
				return;
			}
			
			//北鹫炮台特殊处理
			int realSceneType = 0;
			// realSceneType and realKey together pick the NPC whose leave position and rotation
			// getNPCLeavePositionByTypeValue returns.
			int realKey = 0;
			if (lastSceneType == BaseCopyConfigData.TYPE_CITY)
			{
				realSceneType = SceneConfigData.NPC_ENUM_WITH_NAME_CITY_DOOR;
				realKey = lastSceneConfigData.getSceneValue();
			}
			else if (lastSceneType == BaseCopyConfigData.TYPE_SEA)
			{
				realSceneType = SceneConfigData.NPC_ENUM_WITH_NAME_NORTH_CANNON;
				realKey = lastSceneConfigData.getSceneValue();
			}
			else if (lastSceneType == BaseCopyConfigData.TYPE_COPY_ISLAND)
			{
				realSceneType = SceneConfigData.NPC_ENUM_WITH_NAME_COPY_EXIT;
				realKey = lastSceneConfigData.getSceneValue();
			}
			else
			{
				return;
			}
			
			Vector3 lastPosition = Vector3.zero;
			Vector3 lastRotation = Vector3.zero;
			// If no matching NPC leave point is found, the player and camera are left as they are.
			// Here position is set before rotation, the reverse of loadScenePosition.
			if (getNPCLeavePositionByTypeValue(realSceneType, realKey, ref lastPosition, ref lastRotation))
			{
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().setPositionDirectly(lastPosition);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().turnRealDirectionByRotation(lastRotation);
				TargetCameraBase.DummyPosDirty = true;//必须让镜头移动到人物身前
				ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();
			}
			
		}
		
		/// <summary>
		/// Reads the cached position and rotation without moving the player. On a miss it returns
		/// false and leaves both ref arguments as they were.
		/// </summary>
		protected bool getScenePositionAndRotation(ref Vector3 pos, ref Vector3 rotation, int sceneID, int sceneType, int buildingType = 0)
		{
			string scenePositionHashKey = sceneID.ToString() + "_" + sceneType.ToString() + "_" + buildingType.ToString();
			if (m_cachedScenePosition.ContainsKey(scenePositionHashKey))
			{
				pos = m_cachedScenePosition[scenePositionHashKey].position;
				rotation = m_cachedScenePosition[scenePositionHashKey].rotation;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Position-only form of getScenePositionAndRotation, using the same key and the same miss
		/// behaviour.
		/// </summary>
		protected bool getScenePosition(ref Vector3 pos, int sceneID, int sceneType, int buildingType = 0)
		{
			string scenePositionHashKey = sceneID.ToString() + "_" + sceneType.ToString() + "_" + buildingType.ToString();
			if (m_cachedScenePosition.ContainsKey(scenePositionHashKey))
			{
				pos = m_cachedScenePosition[scenePositionHashKey].position;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Runs two passes. Dynamic NPC players with a positive NPC ID and a config are registered
		/// through onAddNewNPCSuccess, with no visibility or task handling. Static NPCs are
		/// registered, then given visibility through the condition rules, then given task prompts
		/// when needCheckTaskState accepts their type.
		/// </summary>
		protected void processCommonCityNPCStates()
		{
			List<IPlayer> players = ApplicationControllerCenter.getInstance().terrainApplicationController().getNPCs();
			
			if (players.Count > 0)
			{
				NPCConfigData npcConfigData = null;
				int playerCount = players.Count;
				Vector3 playerPos = Vector3.zero;
				for (int i = 0; i < playerCount; i++)
				{
					if (players[i].getRoleData().getNpcID() <= 0)
					{
						continue;
					}
					npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, players[i].getRoleData().getNpcID()) as NPCConfigData;
					if (npcConfigData == null)
					{
						continue;
					}
					playerPos = players[i].getPosition3();
					// A dynamic NPC has no separate auto-find or leave point, so its current
					// position serves as both, with zero rotation.
					onAddNewNPCSuccess(npcConfigData, playerPos, playerPos, Vector3.zero);
				}
			}
			
			List<ISceneNPCObject> npcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			if (npcs.Count > 0)
			{
				NPCConfigData npcConfigData = null;
				int npcCount = npcs.Count;
				for (int i = 0; i < npcCount; i++)
				{
					npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcs[i].getNPCID()) as NPCConfigData;
					if (npcConfigData != null)
					{
						onAddNewNPCSuccess(npcConfigData, npcs[i].getAutoFindPosition(), npcs[i].getLeavePosition(), npcs[i].getLeaveRotation());
						// Visibility is applied before the task refresh because
						// refreshSingleDynamicNPCTaskState reads isVisible for the pop-disappear
						// type. The task refresh can also show or hide areas again after this
						// step.
						processCommonSingleCityNPCStateInner(npcConfigData, npcs[i]);
						
						if (needCheckTaskState(npcConfigData.getType()))
						{
							refreshSingleDynamicNPCTaskState(npcs[i], npcConfigData);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true only for the listed config types. Every other type gets no task prompt
		/// refresh in the city passes.
		/// </summary>
		private bool needCheckTaskState(int type)
		{
			switch (type)
			{
				case NPCConfigData.TYPE_FUNCTION_NPC:
				case NPCConfigData.NPC_TYPE_NPC_POP:
				case NPCConfigData.NPC_TYPE_FAVOUR_NPC:
				case NPCConfigData.NPC_TYPE_FAVOUR_NPC_POP:
				case NPCConfigData.NPC_TYPE_FAVOUR_NPC_POP_DISAPPEAR:
				case NPCConfigData.NPC_TYPE_ONLY_TO_NPC:
				case NPCConfigData.NPC_TYPE_ONLY_TO_NPC_POP:
				case 1:
				case NPCConfigData.NPC_TYPE_CAMPUS_BROTHER:
				case NPCConfigData.NPC_TYPE_CAMPUS_DYNAMIC:
					return true;
				default:
					return false;
			}
		}
		
		/// <summary>
		/// Re-runs the static NPC visibility and task passes of processCommonCityNPCStates without
		/// registering the NPCs again. It then refreshes wanted NPCs with updateOnLoad false, so no
		/// arrival prompt is shown and the last wanted copy is not cleared. That call does nothing
		/// unless the current scene type is sea.
		/// </summary>
		private void refreshTaskStaticNpcCity()
		{
			List<ISceneNPCObject> npcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			if (npcs.Count > 0)
			{
				NPCConfigData npcConfigData = null;
				int npcCount = npcs.Count;
				for (int i = 0; i < npcCount; i++)
				{
					npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcs[i].getNPCID()) as NPCConfigData;
					if (npcConfigData != null)
					{

						processCommonSingleCityNPCStateInner(npcConfigData, npcs[i]);
						
						if (needCheckTaskState(npcConfigData.getType()))
						{
							refreshSingleDynamicNPCTaskState(npcs[i], npcConfigData);
						}
					}
				}
			}
			processIslandWantedCopyBagStates(false);
		}
		
		/// <summary>
		/// Checks every NPC in m_hidenNPCList again. Entries that are not ISceneNPCObject are
		/// skipped and kept.
		/// </summary>
		protected void processHidenNPCs()
		{
			if (m_hidenNPCList.Count <= 0)
			{
				return;
			}
			int hidenNPCListCount = m_hidenNPCList.Count;
			// The loop runs backwards so RemoveAt(i) does not shift entries that have not yet been
			// visited.
			for (int i = hidenNPCListCount - 1; i >= 0; i--)
			{
				if (m_hidenNPCList[i] is ISceneNPCObject)
				{
					if (m_bInCity)
					{
						// In a city, a false result drops the entry. That happens when the NPC's
						// type goes through the condition check and its active condition no longer
						// passes, or both conditions are empty. Entries outside a city are only
						// reprocessed and never removed here.
						if (!processCommonSingleCityNPCState(m_hidenNPCList[i] as ISceneNPCObject))
						{
							m_hidenNPCList.RemoveAt(i);
						}
					}
					else
					{
						//处理岛屿副本或远征中的NPC
						processSingleCopyNPCState(m_hidenNPCList[i] as ISceneNPCObject);
					}
				}
			}
		}
		
		/// <summary>
		/// Looks up the NPC's config and applies the city visibility rules. With no config it
		/// returns true and leaves the NPC untouched.
		/// </summary>
		protected bool processCommonSingleCityNPCState(ISceneNPCObject npcObj)
		{
			NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcObj.getNPCID()) as NPCConfigData;
			if (npcConfig != null)
			{
				return processCommonSingleCityNPCStateInner(npcConfig, npcObj);
			}
			return true;
		}

		/// <summary>
		/// Works in two stages. First, whether the NPC's city task trigger is done sets the
		/// functional or inactive state and shows or hides interaction areas. Then the NPC's task
		/// state picks the prompt and may show areas again. Example: trigger not done, ordinary
		/// type, task state NEW. The NPC is set inactive and its areas hidden (unless it is a
		/// function or campus NPC), then it gets the common task prompt and its areas are shown
		/// again.
		/// </summary>
		private void refreshSingleDynamicNPCTaskState(ISceneNPCObject iNpcPlayer, NPCConfigData npcConfigData)
		{
			int npcId = iNpcPlayer.getNPCID();
			// NPCs with a non-positive ID get no state, prompt or area change at all.
			if (npcId <= 0)
			{
				return;
			}
			bool activeCondDone = AppCC.instance.taskController.isCityNpcTaskTrigger(npcId);
			if (activeCondDone)
			{
				iNpcPlayer.setNPCState(GameConstData.NPC_STATE_FUNC, null);
				iNpcPlayer.showAreas();
			}
			else if (npcConfigData.getType() == NPCConfigData.NPC_TYPE_FAVOUR_NPC_POP_DISAPPEAR)
			{
				// For this type with the trigger not done, only a visible NPC is switched off. A
				// hidden one keeps its current state.
				if (iNpcPlayer.isVisible())
				{
					iNpcPlayer.setNPCState(GameConstData.NPC_STATE_INACTIVE, null);
					iNpcPlayer.hideAreas();
				}
			}
			else
			{
				iNpcPlayer.setNPCState(GameConstData.NPC_STATE_INACTIVE, null);
				// Function NPCs and the two campus types keep their areas while inactive.
				if (!npcConfigData.isFunNpc() && npcConfigData.getType() != NPCConfigData.NPC_TYPE_CAMPUS_BROTHER && npcConfigData.getType() != NPCConfigData.NPC_TYPE_CAMPUS_DYNAMIC)
				{
					iNpcPlayer.hideAreas();
				}
			}

			int taskState = ApplicationControllerCenter.getInstance().taskController.getNPCTaskState(npcId);
			if (taskState == GameConstData.NPC_TASK_STATE_NEW)
			{
				iNpcPlayer.showPrompt(NPCConfigData.PROMPT_TASK_COMMON, true, null);
				iNpcPlayer.showAreas();
			}
			else if (taskState == GameConstData.NPC_TASK_STATE_DOING)
			{
				// When the task is in progress but the trigger is done, the functional state from
				// the first stage stays and no prompt is set.
				if (!activeCondDone)
				{
					iNpcPlayer.showPrompt(NPCConfigData.PROMPT_TASK_DOING, false, null);
					if (npcConfigData.getType() != NPCConfigData.NPC_TYPE_CAMPUS_BROTHER && npcConfigData.getType() != NPCConfigData.NPC_TYPE_CAMPUS_DYNAMIC)
					{
						iNpcPlayer.hideAreas();
					}
				}
			}
			else if (taskState == GameConstData.NPC_TASK_STATE_PENDING)
			{
				iNpcPlayer.showPrompt(NPCConfigData.PROMPT_TASK_FINISH, true, null);
				iNpcPlayer.showAreas();
			}
			else if (!activeCondDone)
			{
				iNpcPlayer.showPrompt(NPCConfigData.PROMPT_TASK_DOING, false, null);
				if (!npcConfigData.isFunNpc() && npcConfigData.getType() != NPCConfigData.NPC_TYPE_CAMPUS_BROTHER && npcConfigData.getType() != NPCConfigData.NPC_TYPE_CAMPUS_DYNAMIC)
				{
					iNpcPlayer.hideAreas();
				}
			}
			else
			{
				iNpcPlayer.showPrompt(NPCConfigData.PROMPT_TASK_COMMON, true, null);
			}
		}

		/// <summary>
		/// Applies show and hide rules by config type. Favour and favour-pop NPCs show or hide from
		/// isCityNpcShow on their NPC param, are always listed in m_hidenNPCList, and return true.
		/// The other listed types go through checkNPCShowConditions. Unlisted types are left
		/// untouched and return true. For the condition path, true means the active condition
		/// passed and the NPC is now tracked in the hidden list.
		/// </summary>
		protected bool processCommonSingleCityNPCStateInner(NPCConfigData npcConfig, ISceneNPCObject npcObj)
		{

			if (npcConfig != null)
			{
				bool processState = false;
				if (npcConfig.getType() == NPCConfigData.NPC_TYPE_LIMITED_TIME_NPC)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_FAVOUR_NPC_POP_CAVE)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.TYPE_FUNCTION_NPC)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_NPC_POP)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_ONLY_TO_NPC)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.TYPE_TRIGGER || npcConfig.getType() == NPCConfigData.TYPE_COPYSPOT)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_KAICHENG_GATE_NORTH || npcConfig.getType() == NPCConfigData.NPC_TYPE_KAICHENG_CAMPUS_GATE || npcConfig.getType() == NPCConfigData.NPC_TYPE_KAICHENG_EXIT || npcConfig.getType() == NPCConfigData.NPC_TYPE_KAICHENG_ENTRANCE || npcConfig.getType() == NPCConfigData.NPC_TYPE_KAICHENG_STAR_GATE)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_FAVOUR_NPC || npcConfig.getType() == NPCConfigData.NPC_TYPE_FAVOUR_NPC_POP)
				{
					//隐藏的NPC不需要判断
					int npcParam = npcObj.getNPCParam();
					int npcId = npcObj.getNPCID();
					// These types are judged by the NPC param, not by their condition strings.
					bool activeCondCheck = AppCC.instance.taskController.isCityNpcShow(npcParam);
					if (activeCondCheck)
					{
						npcObj.show();
					}
					else
					{
						npcObj.hide();
					}

					if (!m_hidenNPCList.Contains(npcObj))
					{
						m_hidenNPCList.Add(npcObj);
					}
					return true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_FAVOUR_NPC_POP_DISAPPEAR)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_CAMPUS_DYNAMIC || npcConfig.getType() == NPCConfigData.NPC_TYPE_CAMPUS_BROTHER)
				{
					processState = true;
				}
				else if (npcConfig.getType() == 200201)
				{
					processState = true;
				}
				else if (npcConfig.getType() == NPCConfigData.NPC_TYPE_DYNAMIC)
				{
					processState = true;
				}
				
				if (processState)
				{
					bool hidenOrNot = true;
					// check the show and active conditions
					bool condResult1 = false;
					bool condResult2 = false;
					// When both condition strings are empty, the check returns false with both
					// results set true. The NPC is then shown but not listed, and the method
					// returns false.
					if (checkNPCShowConditions(npcObj.getActiveCondition(), npcObj.getShowCondition(), ref condResult1, ref condResult2))
					{
						if (condResult1)
						{
							if (!m_hidenNPCList.Contains(npcObj))
							{
								m_hidenNPCList.Add(npcObj);
							}
							hidenOrNot = false;
						}
					}

					// condResult2 is true only when the active condition passed and the show
					// condition passed, or when both strings were empty. In every other case the
					// NPC is hidden.
					if (!condResult2)
					{
						// 隐藏npc
						npcObj.hide();

					}
					else
					{
						npcObj.show();
					}

					return (!hidenOrNot);
				}
			}
			return true;
		}
		
		/// <summary>
		/// Returns false only when both condition strings are empty, and then reports both results
		/// as passed. Otherwise it evaluates the conditions and returns true. The show condition is
		/// evaluated only when the active one passes, so a failed active condition always gives
		/// showOk false.
		/// </summary>
		protected bool checkNPCShowConditions(string activeCond, string showCond, ref bool activeOk, ref bool showOk)
		{
			activeOk = false;
			showOk = false;
			if (string.IsNullOrEmpty(activeCond) && string.IsNullOrEmpty(showCond))
			{
				activeOk = true;
				showOk = true;
				return false;
			}
			activeOk = GameExpressionAssist.instance.isExpressionRight(activeCond);
			
			showOk = (activeOk ? GameExpressionAssist.instance.isExpressionRight(showCond) : false);
			return true;
		}
		
		/// <summary>
		/// Callback for a finished treasure box opening. Any object that is not a TreasureNPCObject
		/// is ignored. Otherwise the NPC's ID is sent with TALK_NPC_TASK_DO to run its task.
		/// </summary>
		protected void onCallbackOpenMagicBoxNPCCompleted(object obj)
		{
			TreasureNPCObject npcPlayer = (obj as TreasureNPCObject);
			if (null != npcPlayer)
			{
				int npcID = npcPlayer.getNPCID();
				
				// Execute the NPC logic
				sendNotification(ApplicationNotificationCenter.TALK_NPC_TASK_DO, npcID, string.Empty);
			}
		}
		
		/// <summary>
		/// Sea scenes only. For each wanted-type NPC whose copy bag is also the wanted bag type, it
		/// refreshes the NPC's wanted data and then sets, resets or unsets the wanted monster
		/// spawn, depending on whether that task is in progress.
		/// </summary>
		protected void processIslandWantedCopyBagStates(bool updateOnLoad)
		{
			if (m_curSceneType != BaseCopyConfigData.TYPE_SEA)
			{
				return;
			}
			List<ISceneNPCObject> npcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			NPCConfigData npcConfigData = null;
			CopyBagConfigData copyBagConfigData = null;
			WantedNPCObject npcObj = null;
			
			// A value of 0 means no last wanted copy is recorded, because the method saves 0 once
			// it has used the value.
			int lastWantedCopyID = AppCC.instance.taskController.getLastWantedCopy();
			
			int npcCount = npcs.Count;
			for (int i = 0; i < npcCount; i++)
			{
				npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcs[i].getNPCID()) as NPCConfigData;
				if (npcConfigData == null)
				{
					continue;
				}
				if (npcConfigData.getType() != NPCConfigData.NPC_TYPE_WANTED)
				{
					continue;
				}
				int copyBagID = npcConfigData.getCopyBagID();
				copyBagConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_COPY_BAG, copyBagID) as CopyBagConfigData;
				if (copyBagConfigData.getBagType() != CopyBagConfigData.BAG_TYPE_WANTED)
				{
					continue;
				}
				npcObj = npcs[i] as WantedNPCObject;
				npcObj.setWantedNpcData();
				
				if (npcObj.isTaskDoing())
				{
					// Only a load-time refresh whose recorded copy equals the real entry copy for
					// this bag's first copy shows the arrival prompt and resets the spawn. Every
					// other in-progress case just sets the spawn.
					if (updateOnLoad && lastWantedCopyID > 0 && lastWantedCopyID == AppCC.instance.taskController.getWantedTaskRealEnterCopyID(copyBagConfigData.getFirstCopyID()))
					{
						CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_COPY, lastWantedCopyID) as CopyConfigData;
						// If the copy config is missing, the literal "BOSS" fills the prompt text
						// in place of the copy name.
						string promptContent = LanguageConfig.instance.getCommonString(601, copyConfigData != null ? copyConfigData.getCopyName() : "BOSS");
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(promptContent, false, PromptDefine.AudioStyle.Common);
						m_wantedOpereator.resetWantedMonsterBorn(npcs[i]);
					}
					else
					{
						m_wantedOpereator.setWantedMonsterBorn(npcs[i]);
					}
				}
				else
				{
					m_wantedOpereator.unsetWantedMonsterBorn(npcs[i]);
				}
			}
			
			// Clearing the record after a load-time pass makes the prompt appear only once per
			// recorded copy.
			if (updateOnLoad)
			{
				AppCC.instance.taskController.saveLastWantedCopy(0);
			}
		}
		
		/// <summary>
		/// Island copy scenes only. Refreshes elite spot NPC data and points the copy camera at one
		/// of them. The spot matching the last fought elite spot wins, otherwise the lowest spot
		/// number. Example: spots 3, 1 and 2 with last fight 2 give spot 2. If the last fight
		/// matches none, spot 1 is chosen.
		/// </summary>
		protected void processIslandEliteCopyBagStates()
		{
			if (m_curSceneType != BaseCopyConfigData.TYPE_COPY_ISLAND)
			{
				return;
			}
			ISceneNPCObject npcObjLastFight = null;
			ISceneNPCObject npcObjLowest = null;
			int lastEliteSpotNum = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.LAST_FIGHT_ELITE_SPOT);
			int lowestSpotNum = 999;

			List<ISceneNPCObject> npcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			int npcCount = npcs.Count;
			for (int i = 0; i < npcCount; i++)
			{
				NPCConfigData npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcs[i].getNPCID()) as NPCConfigData;
				if (npcConfigData == null)
				{
					continue;
				}
				if (npcConfigData.getType() != NPCConfigData.TYPE_ELITE_SPOT)
				{
					continue;
				}
				CopyBagNPCItem bagItem = npcs[i] as CopyBagNPCItem;
				bagItem.setEliteNpcData();
				
				int spotNum = npcConfigData.getEliteSpot();
				if (spotNum == lastEliteSpotNum)
				{
					npcObjLastFight = bagItem;
				}
				// Strict less-than keeps the first NPC in list order when spot numbers tie. If
				// several spots match the last fight, the later one in the list wins.
				if (spotNum < lowestSpotNum)
				{
					npcObjLowest = bagItem;
					lowestSpotNum = spotNum;
				}
			}
			
			if (npcObjLastFight != null)
			{
				// 找到上一个副本, 直接看向他 
				CopyCamera.tryLookAtCopyItem(npcObjLastFight as CopyBagNPCItem, null);
			}
			else if (npcObjLowest != null)
			{
				// 什么都没打过 看向最低的那个副本
				CopyCamera.tryLookAtCopyItem(npcObjLowest as CopyBagNPCItem, null);
			}
		}
		
		/// <summary>
		/// Island copy scenes only. For each copy spot NPC whose bag config is found and is of the
		/// normal bag type, it sets the NPC's state from the bag state and shows or hides it. Then
		/// it picks one NPC for the copy camera to look at.
		/// </summary>
		protected void processIslandSingleCopyNPCStates()
		{
			if (m_curSceneType != BaseCopyConfigData.TYPE_COPY_ISLAND)
			{
				return;
			}
			
			NPCConfigData npcConfigData = null;

			CopyBagConfigData copyBagConfigData = null;
			int bagId = 0;
			int state = 0;
			int curCopyState = 0;
			int curEliteCopyState = 0;
			int lastCopyID = 0;
			
			ISceneNPCObject npcObjCurrentCopy = null;
			ISceneNPCObject npcObjCurrentEliteCopy = null;
			CopyBagNPCItem newCopybagObj = null;
			
			ISceneNPCObject lastFightNpc = null;
			ISceneNPCObject lastLevelNpc = null;
			int lastLevel = 0;
			// hasActive stays true only if no examined bag is in the not-started or
			// challenge-finished state.
			bool hasActive = true;
			// Despite its name, this ends up as the normal-bag NPC with the lowest NPC ID,
			// whatever its state.
			ISceneNPCObject npcObjFirstNoActive = null;
			
			List<ISceneNPCObject> npcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			int npcCount = npcs.Count;
			
			lastCopyID = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLastCopy();
			
			for (int i = 0; i < npcCount; i++)
			{
				npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcs[i].getNPCID()) as NPCConfigData;
				if (npcConfigData == null)
				{
					continue;
				}
				if (npcConfigData.getType() != NPCConfigData.TYPE_COPYSPOT)
				{
					continue;
				}
				bagId = npcConfigData.getCopyBagID();
				copyBagConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_COPY_BAG, bagId) as CopyBagConfigData;
				if(copyBagConfigData == null)
				{
					continue;
				}
				if (copyBagConfigData.getBagType() != CopyBagConfigData.BAG_TYPE_NORMAL)
				{
					continue;
				}
				state = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState(bagId);
				if (npcObjFirstNoActive == null)
				{
					npcObjFirstNoActive = npcs[i];
				}
				else if (npcs[i].getNPCID() < npcObjFirstNoActive.getNPCID())
				{
					npcObjFirstNoActive = npcs[i];
				}

				// Not-started bags get their state but no show or hide call here.
				if (state == CopyConfigData.NOT_START)
				{
					npcs[i].setNPCState(state, null);
					hasActive = false;
				}
				else if (state == CopyConfigData.NOT_FINISH)
				{
					npcs[i].setNPCState(state, copyBagConfigData);
					npcs[i].show();
					if (CopyConfigData.isMainCopy(copyBagConfigData.getFirstCopyID()))
					{
						
						// Among main copies, a later NPC with a higher ID replaces the current
						// pick only when the held state is not lower than this one.
						if (npcObjCurrentCopy == null)
						{
							npcObjCurrentCopy = npcs[i];
							curCopyState = state;
						}
						else if (npcObjCurrentCopy.getNPCID() < npcs[i].getNPCID() && curCopyState >= state)
						{
							npcObjCurrentCopy = npcs[i];
							curCopyState = state;
						}
					}
					else if (CopyConfigData.isEliteCopy(copyBagConfigData.getFirstCopyID()))
					{
						if (npcObjCurrentEliteCopy == null)
						{
							npcObjCurrentEliteCopy = npcs[i];
							curEliteCopyState = state;
						}
						else if (npcObjCurrentEliteCopy.getNPCID() < npcs[i].getNPCID() && curEliteCopyState >= state)
						{
							npcObjCurrentEliteCopy = npcs[i];
							curEliteCopyState = state;
						}
					}
					// The bag holding the player's last copy becomes the last-fight NPC. If
					// several bags contain it, the last one found wins.
					if (copyBagConfigData.getCopyList().Contains(lastCopyID))
					{
						lastFightNpc = npcs[i];
					}
				}
				else if (state == CopyConfigData.FINISH_CHALLENGE)
				{
					hasActive = false;
					// lastLevel keeps the highest bag ID among finished, non-sub, main-copy bags.
					if (!copyBagConfigData.isSub() && CopyConfigData.isMainCopy(copyBagConfigData.getFirstCopyID()) && copyBagConfigData.getId() > lastLevel)
					{
						lastLevel = copyBagConfigData.getId();
						lastLevelNpc = npcs[i];
					}
					
					// The global next-new-bag ID matches only once, because it is reset to 0 here.
					// This bag gets state true and its onLookAtStart runs when the camera starts
					// moving.
					if (GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_NEW_COPY_BAG_ID) == copyBagConfigData.getId())
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_NEW_COPY_BAG_ID, 0);
						npcs[i].setNPCState(state, true);
						newCopybagObj = npcs[i] as CopyBagNPCItem;
					}
					else
					{
						npcs[i].setNPCState(state, null);
						if (CopyConfigData.isMainCopy(copyBagConfigData.getFirstCopyID()))
						{
							if (npcObjCurrentCopy == null)
							{
								npcObjCurrentCopy = npcs[i];
								curCopyState = state;
							}
							else if (npcObjCurrentCopy.getNPCID() < npcs[i].getNPCID())
							{
								npcObjCurrentCopy = npcs[i];
								curCopyState = state;
							}
						}
						else if (CopyConfigData.isEliteCopy(copyBagConfigData.getFirstCopyID()))
						{
							if (npcObjCurrentEliteCopy == null)
							{
								npcObjCurrentEliteCopy = npcs[i];
								curEliteCopyState = state;
							}
							else if (npcObjCurrentEliteCopy.getNPCID() < npcs[i].getNPCID())
							{
								npcObjCurrentEliteCopy = npcs[i];
								curEliteCopyState = state;
							}
						}
					}
					npcs[i].show();
				}
				else
				{
					npcs[i].hide();
				}
			}

			// The target is picked in this order: the last-fight NPC, then the lowest-ID normal
			// bag if hasActive, then the last finished main bag, then the loop's main-copy pick,
			// then the elite pick. Without a CopyCamera instance none of this runs, and the last
			// copy record is not cleared.
			if (CopyCamera.instance != null)
			{
				if (lastFightNpc != null)
				{
					// Clearing the role's last copy makes this focus happen only once.
					npcObjCurrentCopy = lastFightNpc;
					//记录过一次后，就没用了，
					AppCC.instance.myPlayerController.getRoleData().setLastCopy(0);
				}
				else if(hasActive&& npcObjFirstNoActive != null)
				{
					npcObjCurrentCopy = npcObjFirstNoActive;
				}
				else if(lastLevelNpc != null)
				{
					npcObjCurrentCopy = lastLevelNpc;
				}
				if (npcObjCurrentCopy == null && npcObjCurrentEliteCopy != null)
				{
					npcObjCurrentCopy = npcObjCurrentEliteCopy;
				}
				
				// Example: bags at NPC IDs 12 and 10 are both not finished and nothing was fought.
				// hasActive is true, so NPC 10 is passed to tryLookAtCopyItemIfNone.
				if (npcObjCurrentCopy != null)
				{
					if (newCopybagObj != null)
					{
						CopyCamera.tryLookAtCopyItem(npcObjCurrentCopy as CopyBagNPCItem, new EventDelegate.Callback(newCopybagObj.onLookAtStart));
					}
					else if(hasActive)
					{
						CopyCamera.tryLookAtCopyItemIfNone(npcObjCurrentCopy as CopyBagNPCItem, null);
					}
					else
					{
						CopyCamera.tryLookAtCopyItem(npcObjCurrentCopy as CopyBagNPCItem, null);						
					}
				}
				else if (newCopybagObj != null)
				{
					newCopybagObj.onLookAtStart();
				}
			}
		}
		
		/// <summary>
		/// Registers every configured sea NPC and sets its visibility by type. Island landing NPCs
		/// are shown when the sea entry system is open for newbie islands, or when a big island's
		/// state is past not started. Wanted and resource gate types are left as they are. City
		/// entries get the city name as a title and the common condition rules. The listed
		/// function-like types get the common rules, and any other type is shown without condition.
		/// Landing NPCs are sorted after the loop.
		/// </summary>
		protected void processSeaNPCStates()
		{
			List<ISceneNPCObject> npcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			int npcCount = npcs.Count;
			NPCConfigData npcConfigData = null;
			CityConfigData cityConfigData = null;
			SeaNPCObject npcObj = null;
			for (int i = 0; i < npcCount; i++)
			{
				npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcs[i].getNPCID()) as NPCConfigData;
				
				if (npcConfigData != null)
				{
					onAddNewNPCSuccess(npcConfigData, npcs[i].getAutoFindPosition(), npcs[i].getLeavePosition(), npcs[i].getLeaveRotation());
					if (npcConfigData.getType() == NPCConfigData.NPC_TYPE_ISLAND_LANDING)
					{
						IsLandBagConfigData islandBagConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ISLAND_DATA_TABLE, npcConfigData.getNPCFuncParam()) as IsLandBagConfigData;
						if (islandBagConfigData != null)
						{
							if (islandBagConfigData.getIslandType() == IsLandBagConfigData.ISLAND_TYPE_NEWBIE)
							{
								if (AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_SeaEntry))
								{
									npcs[i].show();
									// Landing NPCs that fail their island rule are neither shown
									// nor given this state.
									npcs[i].setNPCState(GameConstData.NPC_STATE_FUNC, islandBagConfigData.getName());
								}
							}
							else if (islandBagConfigData.getIslandType() == IsLandBagConfigData.ISLAND_TYPE_BIG)
							{
								int state=ApplicationControllerCenter.getInstance().copyApplicationController().getIslandState(npcConfigData.getNPCFuncParam());
								if( state!= CopyConfigData.NOT_START)
								{
									npcs[i].show();
									npcs[i].setNPCState(GameConstData.NPC_STATE_FUNC, islandBagConfigData.getName());
								}
							}
						}
					}
					else if (npcConfigData.getType() == NPCConfigData.NPC_TYPE_ISLAND_LAND_NEWPLAYER)
					{
						int newPlayerCopyBagID = npcConfigData.getNPCFuncParam();
						// A positive param names an island bag and uses the same visibility rules
						// without setting a name. A non-positive param falls back to the common
						// condition rules.
						if (newPlayerCopyBagID > 0)
						{
							IsLandBagConfigData islandBagConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ISLAND_DATA_TABLE, newPlayerCopyBagID) as IsLandBagConfigData;
							if (islandBagConfigData != null)
							{
								if (islandBagConfigData.getIslandType() == IsLandBagConfigData.ISLAND_TYPE_NEWBIE)
								{
									if (AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_SeaEntry))
									{
										npcs[i].show();
									}
								}
								else if (islandBagConfigData.getIslandType() == IsLandBagConfigData.ISLAND_TYPE_BIG)
								{
									int state=ApplicationControllerCenter.getInstance().copyApplicationController().getIslandState(npcConfigData.getNPCFuncParam());
									if( state!= CopyConfigData.NOT_START)
									{
										npcs[i].show();
									}
								}
							}
						}
						else
						{
							processCommonSingleCityNPCStateInner(npcConfigData, npcs[i]);
						}

						IslandLandingNPCObject landingNpc = npcs[i] as IslandLandingNPCObject;
						// Every new-player landing NPC, shown or not, gets state 0 with its param
						// and is registered under that param. sortLandingNPCs then runs once after
						// the loop.
						npcs[i].setNPCState(0, newPlayerCopyBagID);
						ApplicationControllerCenter.getInstance().terrainApplicationController().addLandingNPC(newPlayerCopyBagID, landingNpc);
					}
					else if (npcConfigData.getType() == NPCConfigData.NPC_TYPE_WANTED)
					{
					}
					else if (npcConfigData.getType() == 3)
					{
						processCommonSingleCityNPCStateInner(npcConfigData, npcs[i]);
					}
					else if (npcConfigData.getType() == NPCConfigData.NPC_TYPE_RESOURCE_ISLAND_GATE)
					{
					}
					else if (npcConfigData.getType() == NPCConfigData.TYPE_CITY_ENTER)
					{
						cityConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CITY, npcConfigData.getEnterCityID()) as CityConfigData;
						if (cityConfigData != null)
						{
							npcObj = npcs[i] as SeaNPCObject;
							if (npcObj != null)
							{
								npcObj.setTitleName(cityConfigData.getName());
							}
						}
						processCommonSingleCityNPCStateInner(npcConfigData, npcs[i]);
					}
					else if (npcConfigData.getType() == NPCConfigData.TYPE_FUNCTION_NPC || npcConfigData.getType() == NPCConfigData.NPC_TYPE_FAVOUR_NPC_POP_CAVE || npcConfigData.getType() == NPCConfigData.TYPE_TRIGGER || npcConfigData.getType() == NPCConfigData.NPC_TYPE_NORTH_CANNON)
					{
						processCommonSingleCityNPCStateInner(npcConfigData, npcs[i]);
					}
					else
					{
						npcs[i].show();
					}
				}
			}
			ApplicationControllerCenter.getInstance().terrainApplicationController().sortLandingNPCs();
		}
		
		/// <summary>
		/// Registers each configured campus NPC and sets its visibility. City entry and exit NPCs
		/// are always shown. Enter-campus spots are handled by their function param 0, 1 or 2, and
		/// any other param leaves them untouched. All remaining types use the common condition
		/// rules.
		/// </summary>
		protected void processCampusNPCStates()
		{
			List<AttrKeyValue> curEntranceList = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getCurEntranceList();
			int maxPlayerGradeId = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getMaxPlayerGradeId();
			int curGradeId = ApplicationControllerCenter.getInstance().campusApplicationcontroller().getCurGradeId();
			List<ISceneNPCObject> npcs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			int npcCount = npcs.Count;
			NPCConfigData npcConfigData = null;
			int loop = 0;
			int curreEntranceCount = curEntranceList.Count;
			CampusEntranceConfigData campusEntranceConfigData = null;
			for (int i = 0; i < npcCount; i++)
			{
				npcConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcs[i].getNPCID()) as NPCConfigData;
				if (npcConfigData != null)
				{
					onAddNewNPCSuccess(npcConfigData, npcs[i].getAutoFindPosition(), npcs[i].getLeavePosition(), npcs[i].getLeaveRotation());
					if (npcConfigData.getType() == NPCConfigData.NPC_TYPE_CAMPUS_ENTRY_EXIT_CITY)
					{
						npcs[i].show();
					}
					else if (npcConfigData.getType() == NPCConfigData.TYPE_ENTER_CAMPUS_SPOT)
					{
						//校区传送门
						if (npcConfigData.getNPCFuncParam() == 0)
						{
							// Only the first entrance whose key equals the NPC param is used. An
							// NPC with no match stays hidden with no state set. A missing entrance
							// config gives type 0.
							for (loop = 0; loop < curreEntranceCount; loop++)
							{
								if (curEntranceList[loop].key == npcs[i].getNPCParam())
								{
									campusEntranceConfigData = ConfigDataManagerCenter.getInstance().getData(GameConstData.CONFIG_DATA_CAMPUS_ENTRANCE_CONFIG, curEntranceList[loop].key) as CampusEntranceConfigData;
									if (campusEntranceConfigData != null)
									{
										npcs[i].setNPCState(curEntranceList[loop].value, campusEntranceConfigData.getType());
									}
									else
									{
										npcs[i].setNPCState(curEntranceList[loop].value, 0);
									}
									npcs[i].show();
									break;
								}
							}
						}
						//学员石
						else if (npcConfigData.getNPCFuncParam() == 1)
						{
							// The logo is enabled only while the current grade is below the
							// highest grade the player has reached. The NPC is shown either way.
							if (curGradeId < maxPlayerGradeId)
							{
								((CampusNPCObject)npcs[i]).setLogoEnable(true);
							}
							else
							{
								((CampusNPCObject)npcs[i]).setLogoEnable(false);
							}
							npcs[i].show();
						}
						//兄弟传送门
						else if (npcConfigData.getNPCFuncParam() == 2)
						{
							// Shown only above grade 1. Otherwise it is left as it is.
							if (curGradeId > 1)
							{
								npcs[i].show();
							}
						}
					}
					else
					{
						processCommonSingleCityNPCStateInner(npcConfigData, npcs[i]);
					}
				}
			}
		}

		/// <summary>
		/// Copies the expedition info from the copy controller into m_expeditionOperator field by
		/// field.
		/// </summary>
		protected void cacheDoctorXData()
		{
			MessageSendExpeditionInfoNoti expeditionInfoMsg = ApplicationControllerCenter.getInstance().copyApplicationController().getExpeditionInfo();
			m_expeditionOperator.whichGate = expeditionInfoMsg.passgate;
			m_expeditionOperator.gateStatus = expeditionInfoMsg.gatestatus;
			m_expeditionOperator.targetCharID = expeditionInfoMsg.targetcharid;
			m_expeditionOperator.targetZoneID = expeditionInfoMsg.targetzoneid;
			m_expeditionOperator.awardID = expeditionInfoMsg.awardid;
			m_expeditionOperator.targetName = expeditionInfoMsg.name;
			m_expeditionOperator.targetPetID = expeditionInfoMsg.petid;
			m_expeditionOperator.targetLevel = expeditionInfoMsg.level;
			m_expeditionOperator.targetWeaponID = expeditionInfoMsg.weaponid;
			m_expeditionOperator.targetCareer = expeditionInfoMsg.career;
			// The avatar list is cleared before refilling so a previous target's avatars do not
			// remain.
			m_expeditionOperator.targetAvatars.Clear();
			int avatarCount = expeditionInfoMsg.avatarids.Count;
			for (int i = 0; i < avatarCount; i++)
			{
				m_expeditionOperator.targetAvatars.Add(expeditionInfoMsg.avatarids[i]);
			}
		}

		/// <summary>
		/// Starts the start-road trigger for every gate except gate 1, and the end-road trigger for
		/// any gate. The (bool) casts use Unity's object truth test, which is false for a missing
		/// or destroyed object.
		/// </summary>
		protected void initExpeditionRoad()
		{
			if (m_expeditionOperator.whichGate != 1 && m_expeditionOperator.passConfig != null && (bool) m_expeditionOperator.passConfig.startRoadTrigger)
			{
				TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_SCENE_SCRIPT, m_expeditionOperator.passConfig.startRoadTrigger);
			}
			if (m_expeditionOperator.passConfig != null && (bool) m_expeditionOperator.passConfig.endRoadTrigger)
			{
				TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_SCENE_SCRIPT, m_expeditionOperator.passConfig.endRoadTrigger);
			}
		}
		
		/// <summary>
		/// Starts the boss appearance trigger of the current pass when that pass and the trigger
		/// are both set.
		/// </summary>
		protected void initExpeditionBoss()
		{
			if (m_expeditionOperator.passConfig != null && (bool) m_expeditionOperator.passConfig.bossShowTrigger)
			{
				TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_SCENE_SCRIPT, m_expeditionOperator.passConfig.bossShowTrigger);
			}
		}

		/// <summary>
		/// Starts the scene-level boss death trigger when it is set.
		/// </summary>
		protected void initExpeditionBossDie()
		{
			if ((bool) m_expeditionOperator.expeditionSceneConfig.bossDie)
			{
				TriggerManager.instance.startTrigger(TriggerManager.TRIGGER_SRC_SCENE_SCRIPT, m_expeditionOperator.expeditionSceneConfig.bossDie);
			}
		}

		/// <summary>
		/// Turns off the start road, end road, fight trigger and enter trigger of every pass, then
		/// turns back on only the current pass's two roads. The order matters: the current pass is
		/// also in the list, so disabling afterwards would turn its roads off again. Its fight and
		/// enter triggers stay off here.
		/// </summary>
		protected void initAllExpeditionPass()
		{
			int passCount = m_expeditionOperator.expeditionSceneConfig.passConfig.Count;
			for (int i = 0; i < passCount; i++)
			{
				ExpeditionPassConfig passConfig = m_expeditionOperator.expeditionSceneConfig.passConfig[i];
				if ((bool) passConfig.startRoad)
				{
					passConfig.startRoad.gameObject.SetActive(false);
				}
				if ((bool) passConfig.endRoad)
				{
					passConfig.endRoad.gameObject.SetActive(false);
				}
				if ((bool) passConfig.fightTrigger)
				{
					passConfig.fightTrigger.gameObject.SetActive(false);
				}
				if ((bool) passConfig.enterTrigger)
				{
					passConfig.enterTrigger.gameObject.SetActive(false);
				}
			}

			if (m_expeditionOperator.passConfig != null)
			{
				if ((bool) m_expeditionOperator.passConfig.startRoad)
				{
					m_expeditionOperator.passConfig.startRoad.gameObject.SetActive(true);
				}
				if ((bool) m_expeditionOperator.passConfig.endRoad)
				{
					m_expeditionOperator.passConfig.endRoad.gameObject.SetActive(true);
				}
			}
		}
	}
}
