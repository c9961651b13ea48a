/*
 * Runs the local player's path-finding toward NPCs, landing points, scene buildings and plain
 * positions. All methods share the path state in m_currentPathParams (isStale, vo, startStep and
 * the path config), the lookup tables m_npcFindMap and m_npcTypeMap, and the global
 * CURRENT_NPC_EVENT value. Scene, building and landing callbacks compare the pending startStep
 * with where the player now is, then either advance the chain through tryFindPathNextStep or
 * tryFindPathByReCreate, or end it with stopFindPath. NPC lookups end in findNPC, which either
 * teleports the player or walks a computed point path, and each move reports to the player's
 * fighter through onFindPath. tryCompleteFindNPC checks an arrived NPC against the goal and then
 * completes the search or starts the next step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * 场景控制PM
 */
namespace CyviDor
{
	public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator,
											 ITerrainApplicationControllerEventListener,
											 IGlobalTimerLocalListener, IGlobalTimerSyncListener {

		// 停止当前的寻路逻辑
		protected void stopFindPath(bool forLeave = false) {
			// When leaving, the global current NPC event is reset to 0. The path state is cleared
			// only if no startStep is pending, so a multi-step chain stays alive. The fighter is
			// not sent the find-end action on this branch.
			if (forLeave) {
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_NPC_EVENT, 0);

				if (!m_currentPathParams.isStale &&
					m_currentPathParams.startStep == null) {
					m_currentPathParams.isStale = true;
					m_currentPathParams.vo = null;
					m_currentPathParams.clearConfig();
					m_currentPathParams.startStep = null;
				}
			} else {
				// When not leaving, the fighter is told the search ended only if it was still
				// live. The state is then cleared in every case.
				if (!m_currentPathParams.isStale) {
					// 获取我的变身
					IPlayer player = ApplicationControllerCenter.getInstance().
					                 myPlayerApplicationController().getPlayer();
					player.getFighter().onFindPath(Vector3.zero, PlayerFighter.FIND_PATH_ACTION_UPDATE_FIND_END);
				}
				// Once the state is marked stale, stopFindNPC below does nothing. It still stops
				// movement in one case: leaving while a pending startStep kept the state live.
				m_currentPathParams.isStale = true;
				m_currentPathParams.vo = null;
				m_currentPathParams.clearConfig();
				m_currentPathParams.startStep = null;
			}
			
			// 关闭NPC状态逻辑
			stopFindNPC();

			// 关闭位置查找状态逻辑
			stopFindPosition();

			// 关闭UI状态逻辑
			sendNotification(ApplicationNotificationCenter.NPC_FIND_END);

			// 关闭寻路状态
			IPlayer pp = ApplicationControllerCenter.getInstance().
				myPlayerApplicationController().getPlayer();
			// The player can be null here. When it exists, its queued trigger-end action and its
			// path-move flag are both cleared.
			if(pp != null)
			{
				pp.getFighter().getPlayerDataMediator().setNextTriggerEndAction(null);
				pp.getFighter().flagPathMove(false);
			}
		}

		// 在进入和离开舰船时尝试继续寻路
		protected void tryContinueFindPath() {
			// In a copy scene the saved next path VO is dropped and nothing resumes.
			int currentSceneType = ApplicationControllerCenter.getInstance().
								   terrainApplicationController().getCurrentSceneType();
			if (currentSceneType != BaseCopyConfigData.TYPE_COPY) {
				// 寻路逻辑准备好之后开始寻路
				PathVO oldVO = m_currentNextPathVO;
				// The saved VO is taken and cleared before the step moves forward. It is retried
				// at the end only when neither the building nor the city continuation returns
				// true.
				m_currentNextPathVO = null;
				// 将当前逻辑向前推进
				moveOnNextStep();
				// A building type above Unknown means the player is inside a scene building, so
				// the building continuation is used. Otherwise the city continuation is used.
				if (ApplicationControllerCenter.getInstance().
					terrainApplicationController().getCurrentBuildingType() > (int)SceneBuildingConfig.BuildingType.Unknown) {
					// 如果下级任务禁止了之后的逻辑处理
					if (tryContinueFindOnEnterSceneBuilding()) {
						return;
					}
				} else {
					if (tryContinueFindOnEnterCity()) {
						return;
					}
				}
				// 如果旧的任务不为空，继续这个任务的后续
				if (oldVO != null) {
					// This restarts the saved VO from scratch. It runs when the continuation
					// returned false, which also happens after that continuation stopped or
					// completed the search.
					tryFindPath(oldVO);
				}
			} else {
				m_currentNextPathVO = null;
			}
		}

		// 在进入和离开舰船时尝试继续寻路
		protected bool processTransportSituation() {
			// 寻路中，下一步直接跳转到位置进行特殊处理
			// 移动过程中的下一步直接跳转位置时，特殊处理移动和寻路结果
			if (m_currentPathParams != null && !m_currentPathParams.isStale &&
				m_currentPathParams.vo.transport) {
				// 参数不合适的话，直接停止当前的寻路逻辑
				int selectSceneID = 0;
				// This only acts on a live search whose VO is a transport. It works out the target
				// scene per path type: a copy bag maps to its island bag and then to that island's
				// scene; an island maps to its scene; type 5 uses param1; any other type uses the
				// config scene ID. Missing config data leaves the scene ID at 0. The method
				// returns true whether it continued or stopped the search, and returns false only
				// when it did nothing.
				if (m_currentPathParams.getConfigPathType() == PathConfigData.TYPE_COPY_BAG) {
					// 目标副本激活
					CopyBagConfigData nextCopyBag = ConfigDataManagerCenter.getInstance().
						getData(ConfigDataType.CONFIG_COPY_BAG_SPOT,
							m_currentPathParams.getConfigPathParamCopyBagId()) as CopyBagConfigData;
	                // If the copy bag or island bag config is missing, selectSceneID stays 0. A 0
	                // then fails the current-scene check, so the search is stopped.
	                if (nextCopyBag != null) {
						IsLandBagConfigData mybagData = ConfigDataManagerCenter.getInstance().
							getData(ConfigDataType.ISLAND_BAG,
								nextCopyBag.getIsLandBag()) as IsLandBagConfigData;
						// 得到副本对应的岛屿ID，取得岛屿对应的场景ID
						if (mybagData != null) {
							selectSceneID = mybagData.getSceneID();
						}
					}
				} else if (m_currentPathParams.getConfigPathType() == PathConfigData.TYPE_ISLAND) {
					// 目标岛屿激活
					IsLandBagConfigData mybagData = ConfigDataManagerCenter.getInstance().
						getData(ConfigDataType.ISLAND_BAG,
							m_currentPathParams.getConfigPathParamIslandId()) as IsLandBagConfigData;
					// 得到副本对应的岛屿ID，取得岛屿对应的场景ID
					if (mybagData != null) {
						selectSceneID = mybagData.getSceneID();
					}
				} else if (m_currentPathParams.getConfigPathType() == 5) {
					// 直接使用第一个参数作为最终场景
					selectSceneID = m_currentPathParams.getConfigPathParam1();
				} else {
					// 目标场景的ID
                	selectSceneID = m_currentPathParams.getConfigPathSceneId();
				}
				// 如果切换过程中和目标场景相同的话，继续执行寻路操作
				if (selectSceneID == ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene()) {
					
					// 目标建筑物类型
					int selectBuildType = m_currentPathParams.getConfigPathType() == 8
                                      ? m_currentPathParams.getConfigPathParam1()
                                      : m_currentPathParams.getConfigPathBuildingType();
					// 如果切换过程中和目标建筑物相同的话，继续执行寻路操作
					if (selectBuildType == ApplicationControllerCenter.getInstance().
						terrainApplicationController().getCurrentBuildingType()) {

						// 执行切换过程时的模拟传送过程
						processTransportSituationInner(ApplicationControllerCenter.getInstance().
							myPlayerApplicationController().getMyLandingId(),
							ApplicationControllerCenter.getInstance().
							myPlayerApplicationController().getMyLandingIndex());

						// 尝试收尾寻路过程
						tryCompletePathFind(false);

						// 成功处理
						return true;
					}
				}
				// 失败处理，结束寻路过程
				stopFindPath(false);
				// 失败处理
				return true;
			}
			// 不处理
			return false;
		}
		// 在进入和离开舰船时尝试执行切换过程时的模拟传送过程
		protected void processTransportSituationInner(int myLandingId, int myLandingIndex) {
			// 临时登陆点NPC对象
			IslandLandingNPCObject lpObj = null;
			// 未登陆状态
			if (m_currentPathParams.getConfigPathType() == 9) {
				// 使用参数指定的登陆点
				if (myLandingId != m_currentPathParams.getConfigPathParam1()) {
					// 先离开当前登陆点
					if (myLandingId != CommonHead.ISLAND_LANDING_ID_INVALID) {
						// 尝试获得当前登陆点NPC
						lpObj = ApplicationControllerCenter.getInstance().terrainApplicationController().
							getLandingNPC(myLandingId, myLandingIndex);
						// The player first leaves the landing point they are on. This only happens
						// if that point's NPC is found in the scene.
						if (lpObj != null) {
							IPlayer myPp = ApplicationControllerCenter.getInstance().
														myPlayerApplicationController().getPlayer();
							// 离开登陆点
							lpObj.leave(myPp, true, true);
							// The fighter is told about the leave with the landing ID and index of
							// the NPC object that was left.
							myPp.getFighter().onLanding(false, lpObj.getLandingId(), lpObj.getLandingIndex());
						}
					}
					// 只要是开始登陆点不是空登陆点，就一定执行登陆操作
					if (m_currentPathParams.getConfigPathParam1() != CommonHead.ISLAND_LANDING_ID_INVALID) {
						// 尝试获得开始登陆点NPC
						if (m_currentPathParams.getConfigPathParam2() > 0) {
							// For type 9, param1 is the landing ID and a positive param2 picks an
							// index. If no NPC exists at that index, the main landing NPC for that
							// ID is used instead.
							lpObj = ApplicationControllerCenter.getInstance().terrainApplicationController().
										getLandingNPC(m_currentPathParams.getConfigPathParam1(),
										m_currentPathParams.getConfigPathParam2());
							if (lpObj == null) {
								lpObj = ApplicationControllerCenter.getInstance().terrainApplicationController().
										getMainLandingNPC(m_currentPathParams.getConfigPathParam1());
							}
						} else {
							lpObj = ApplicationControllerCenter.getInstance().
										terrainApplicationController().getMainLandingNPC(m_currentPathParams.getConfigPathParam1());
						}
						// When no landing NPC is found at all, the player is left unlanded after
						// the leave above.
						if (lpObj != null) {
							IPlayer myPp = ApplicationControllerCenter.getInstance().
														myPlayerApplicationController().getPlayer();
							// 登陆新的登陆点
							lpObj.landing(myPp, true, true);
							myPp.getFighter().onLanding(true, lpObj.getLandingId(), lpObj.getLandingIndex());
						}
					}
				}
			} else {
				// Other path types land on the main landing NPC of the config landing ID. After
				// that, an NPC or copy bag target starts its search right away. findNPC is called
				// with transport set to true, so the player teleports.
				if (myLandingId != m_currentPathParams.getConfigPathLandingId()) {
					// 先离开当前登陆点
					if (myLandingId != CommonHead.ISLAND_LANDING_ID_INVALID) {
						// 尝试获得当前登陆点NPC
						lpObj = ApplicationControllerCenter.getInstance().terrainApplicationController().
							getLandingNPC(myLandingId, myLandingIndex);
						if (lpObj != null) {
							IPlayer myPp = ApplicationControllerCenter.getInstance().
														myPlayerApplicationController().getPlayer();
							// 离开登陆点
							lpObj.leave(myPp, true, true);
							myPp.getFighter().onLanding(false, lpObj.getLandingId(), lpObj.getLandingIndex());
						}
					}
					// 只要是开始登陆点不是空登陆点，就一定执行登陆操作
					if (m_currentPathParams.getConfigPathLandingId() != CommonHead.ISLAND_LANDING_ID_INVALID) {
						// 尝试获得开始登陆点NPC
						lpObj = ApplicationControllerCenter.getInstance().
									terrainApplicationController().getMainLandingNPC(m_currentPathParams.getConfigPathLandingId());
						if (lpObj != null) {
							IPlayer myPp = ApplicationControllerCenter.getInstance().
														myPlayerApplicationController().getPlayer();
							// 登陆新的登陆点
							lpObj.landing(myPp, true, true);
							myPp.getFighter().onLanding(true, myPp.getLandingId(), myPp.getLandingIndex());
						}
					}
				}
				// 下级任务的加入
				if (m_currentPathParams.getConfigPathType() == PathConfigData.TYPE_NPC) {
					// 任务NPC寻路
					findNPC(m_currentPathParams.getConfigPathParamNPCId(), true);
				} else if (m_currentPathParams.getConfigPathType() == PathConfigData.TYPE_COPY_BAG) {
					// 任务NPC副本寻路
					findCopyBag(m_currentPathParams.getConfigPathParamCopyBagId());
				}
			}
		}

	    // 尝试在进入和离开舰船/场景建筑物时尝试继续寻路
		protected bool tryContinueFindOnEnterCity() {
			// A stale state returns false, so tryContinueFindPath goes on to retry its saved VO.
			if (m_currentPathParams.isStale) {
				return false;
			}
			// 下一步是出发地切换
			if (m_currentPathParams.startStep != null) {
				// The pending step must be STEP_CONFIRM_ENTER_SCENE, and its paramA must equal the
				// current scene. In that case the chain is rebuilt from the current spot and true
				// is returned, which stops the saved VO from being retried.
				PathStepParams sp = m_currentPathParams.startStep;
				// 下一步是出发地切换
				if (sp.type == PathStepCreator.STEP_CONFIRM_ENTER_SCENE &&
        			sp.paramA == ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene()) {
					// 取得下一步开始的任务链
        			tryFindPathByReCreate();
        			return true;
				}
				// 不正确的继续逻辑，结束这个流程
				stopFindPath(false);
			} else {
				// 寻路过程收尾处理
				tryCompletePathFind(true);
			}
			// The method also returns false after it stops or completes the search above.
			return false;
		}
		// 尝试在进入和离开舰船/场景建筑物时尝试继续寻路
		protected bool tryContinueFindOnEnterSceneBuilding() {
			// A stale state returns false and leaves the decision to the caller.
			if (m_currentPathParams.isStale) {
				return false;
			}
			// 下一步是出发地切换
			if (m_currentPathParams.startStep != null) {
				PathStepParams sp = m_currentPathParams.startStep;
				// The pending step must have type -5, and its paramA must equal the current
				// building type. The chain then jumps to stepNextTo and advances.
				if (sp.type == -5 &&
					sp.paramA == ApplicationControllerCenter.getInstance().
					terrainApplicationController().getCurrentBuildingType()) {
					// 取得下一步开始的任务链
					sp.nextStep = sp.stepNextTo;
					tryFindPathNextStep();
					return true;
				}
				// 不正确的继续逻辑，结束这个流程
				stopFindPath(false);
			} else {
				// 寻路过程收尾处理
				tryCompletePathFind(true);
			}
			return false;
		}
		// 登录/解析登陆点之后尝试继续寻路
		protected void tryContinueFindAfterLanding(IslandLandingNPCObject npcObj) {
			// Landing events are ignored when no search is live. Otherwise the step is moved
			// forward before it is checked.
			if (m_currentPathParams.isStale) {
				return;
			}
			// 将当前逻辑向前推进
			moveOnNextStep();

			if (m_currentPathParams.startStep != null) {
				PathStepParams sp = m_currentPathParams.startStep;
				// The step must be STEP_CONFIRM_LANDING_END, and paramA must match the landing ID
				// just reached. Any other step ends the search.
				if (sp.type == PathStepCreator.STEP_CONFIRM_LANDING_END &&
					sp.paramA == npcObj.getLandingId()) {
					// 取得下一步开始的任务链
					sp.nextStep = sp.stepNextTo;
					tryFindPathNextStep();
					return;
				}
                // 不正确的继续逻辑，结束这个流程
                stopFindPath(false);
			} else {
				// 寻路过程收尾处理
				tryCompletePathFind(true);
			}
		}
		// 登录/解析登陆点之后尝试继续寻路
		protected void tryContinueFindAfterUnLanding(IslandLandingNPCObject npcObj) {
			if (m_currentPathParams.isStale) {
				return;
			}
			// 将当前逻辑向前推进
			moveOnNextStep();

			if (m_currentPathParams.startStep != null) {
				PathStepParams sp = m_currentPathParams.startStep;
				// Unlanding also checks the landing index unless paramB is negative. For example,
				// paramB -1 accepts any index of that landing, while paramB 2 needs index 2.
				if (sp.type == PathStepCreator.STEP_CONFIRM_UNLANDING_END &&
					sp.paramA == npcObj.getLandingId() &&
					(sp.paramB < 0 || sp.paramB == npcObj.getLandingIndex())) {
					// 取得下一步开始的任务链
					sp.nextStep = sp.stepNextTo;
					tryFindPathNextStep();
					return;
				}
				// 不正确的继续逻辑，结束这个流程
				stopFindPath(false);
			} else {
				// 寻路过程收尾处理
				tryCompletePathFind(true);
			}
		}

		// 寻找副本岛核心NPC并触发镜头拉近效果
		protected void findCopyBag(int copyBagId, EventDelegate.Callback callback = null) {
			// 副本尚未激活
			int copyStage = ApplicationControllerCenter.getInstance().copyApplicationController().
				getCopyBagState(copyBagId);
			// 副本进度，0-锁定，1-激活，2-未通关，3-已通关
			if (copyStage == CopyConfigData.NOT_START) {
				// A copy bag that has not started is ignored, so no camera move happens and the
				// callback is not passed on.
				return;
			}
			// The static NPCs are scanned for the first one whose config is a copy spot for this
			// copy bag. NPCs without config data are skipped.
			List<ISceneNPCObject> statics = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
			if (statics.Count > 0) {
				CopyBagNPCItem huoheCopyBagItem = null;
				NPCConfigData npcData = null;
				int i = 0;
				int l = statics.Count;
				for (i = 0; i < l; i++) {
					npcData = ConfigDataManagerCenter.getInstance().
						getData(ConfigDataType.CONFIG_NPC, statics[i].getNPCID()) as NPCConfigData;
					if (npcData == null) {
						continue;
					}
					if (npcData.getType() == NPCConfigData.TYPE_COPYSPOT &&
						npcData.getCopyBagID() == copyBagId) {
						// 必须是货核列表
						huoheCopyBagItem = statics[i] as CopyBagNPCItem;
						break;
					}
				}

				if (huoheCopyBagItem != null &&
					huoheCopyBagItem.isVisible()) {
					// The camera moves only to a visible item. The callback goes only to this
					// call.
					CopyCamera.tryLookAtCopyItem(huoheCopyBagItem, callback);
				}
			}
		}

		// 尝试寻找NPC
		protected bool tryFindNPC(int npcId, bool transport) {
			// 特殊判断，直接执行
			NPCConfigData find_npc_data = ConfigDataManagerCenter.
										getInstance().getData(ConfigDataType.CONFIG_NPC, npcId) as NPCConfigData;
			// Without NPC config this returns false, so the caller can try other handling.
			if (find_npc_data == null) {
				return false;
			}
			// 是传送点类型直接切换场景--特殊拦截处理
			if (transport && find_npc_data.getNPCFuncParam() > 0) {
				// For a transport with a positive function parameter, the search becomes a
				// building switch. An entry NPC enters that building unless the player is already
				// in that building type. An exit NPC leaves unless the building type is already 0.
				// Other NPC types with such a parameter return true and do nothing.
				if (find_npc_data.getType() == NPCConfigData.TYPE_BUILDING_ENTRY) {
					if (ApplicationControllerCenter.getInstance().terrainApplicationController().
						getCurrentBuildingType() == find_npc_data.getNPCFuncParam()) {
						return false;
					}
						// 进入场景建筑
					ApplicationControllerCenter.getInstance().terrainApplicationController().
						enterSceneBuilding(find_npc_data.getNPCFuncParam(), false);
				} else if (find_npc_data.getType() == NPCConfigData.TYPE_BUILDING_EXIT) {
					if (ApplicationControllerCenter.getInstance().terrainApplicationController().
						getCurrentBuildingType() == 0) {
						return false;
					}
						// 离开场景建筑
					ApplicationControllerCenter.getInstance().terrainApplicationController().
						enterSceneBuilding(find_npc_data.getNPCFuncParam(), true);
				}
				return true;
			} else {
				// If this NPC is already the current event NPC, the player is treated as arrived.
				// Completion is forced, which skips the goal checks.
				int currentEvtNpcId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_NPC_EVENT);
				if (currentEvtNpcId == npcId) {
					// 如果是不需要执行的NPC，界面会触发自动执行一次
					if (m_pathStepCreator.isNoExecuteNPC(find_npc_data.getType())) {
                        sendNotification(ApplicationNotificationCenter.EXECUTE_NPC_EVENT, currentEvtNpcId);
                    }
					// 当前事件是需要的事件，已经完成寻路过程了，执行后续
					return tryCompleteFindNPC(npcId, PathDefine.PATH_NONE, PathDefine.PATH_NONE,
					false, Vector3.zero, true);
				}
				// 没有找到对应类型的NPC
				if (!m_npcFindMap.ContainsKey(npcId)) {
					// Only NPCs with a stored find position can be searched for.
					return false;
				}
				// 按照逻辑执行NPC寻找过程
				findNPC(npcId, transport);
				return true;
			}
		}
		// 尝试寻找NPC
		protected bool tryFindNPCByType(int type, int param, bool transport) {
			// This overload drops the resolved NPC ID.
			int ret_npcId = PathDefine.PATH_NONE;
			return tryFindNPCByType(type, param, transport, ref ret_npcId);
		}
		// 尝试寻找NPC
		protected bool tryFindNPCByType(int type, int param, bool transport, ref int npcId) {
			// 没有找到对应类型的NPC
			if (!m_npcTypeMap.ContainsKey(type))
			{
				return false;
			}
			// A missing, null or empty list for the type returns false.
			List<PathTypeNPCVO> npcLst = m_npcTypeMap[type];
			if (npcLst == null || npcLst.Count <= 0) {
				return false;
			}
			PathTypeNPCVO targetNpc = null;
			PathTypeNPCVO defNpc = null;
			// 全匹配
			if (param != PathDefine.PATH_NONE)
			{
				// When a parameter is given, entries without a parameter become the fallback, and
				// the last such entry wins. SEA_ENTER entries match if their sea bag's scene ID
				// equals param; the scan keeps going, so the last match wins. Other types need an
				// exact parameter match and stop at the first one. For example, with param 3 and
				// entries (NONE, 5, 3), the result is the entry with 3.
				int i = 0;
				int l = npcLst.Count;
				PathTypeNPCVO typeVo = null;
				SeaBagConfigData seaBagConfigData = null;
				while (i < l) {
					typeVo = npcLst [i];
					// 无参数的对象为缺省对象
					if (typeVo.npcParam == PathDefine.PATH_NONE) {
						defNpc = typeVo;
					} else if (type == NPCConfigData.SEA_ENTER) {
						// 附带场景ID参数的对象需要解析场景参数
						seaBagConfigData = ConfigDataManagerCenter.getInstance().getData (ConfigDataType.SEA_BAG, typeVo.npcParam) as SeaBagConfigData;
						if (seaBagConfigData != null && seaBagConfigData.getSceneID () == param) {
							targetNpc = typeVo;
						}
					} else if (param == typeVo.npcParam) {
						// 静态对象需要匹配完整参数
						targetNpc = typeVo;
						break;
					}
					i++;
				}
			} else {
				// 类型必须匹配
				int i = 0;
				int l = npcLst.Count;
				PathTypeNPCVO typeVo = null;
				while (i < l) {
					typeVo = npcLst [i];
					if (i == 0) {
						defNpc = typeVo;
					}
					// 只匹配缺省参数
					if (typeVo.npcParam == PathDefine.PATH_NONE) {
						targetNpc = typeVo;
						break;
					}
					i++;
				}
			}

			if (targetNpc == null)
			{
				// If nothing matched, the fallback is used. It is null only if the param scan
				// found no entry without a parameter.
				targetNpc = defNpc;
			}
			if (targetNpc == null)
			{
				return false;
			}

			int currentEvtNpcId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_NPC_EVENT);
			// When the chosen NPC is already the current event NPC, npcId is set and the search
			// completes at once with the entry's type and parameter.
			if (currentEvtNpcId == targetNpc.npcId) {
				npcId = targetNpc.npcId;
				// 如果是不需要执行的NPC，界面会触发自动执行一次
				if (m_pathStepCreator.isNoExecuteNPC(type)) {
                    sendNotification(ApplicationNotificationCenter.EXECUTE_NPC_EVENT, currentEvtNpcId);
                }
				// 当前事件是需要的事件，已经完成寻路过程了，执行后续
				return tryCompleteFindNPC(npcId, targetNpc.npcType, targetNpc.npcParam, false, Vector3.zero, true);
			}
			// npcId is set before the search begins, so the caller learns which NPC was chosen.
			npcId = targetNpc.npcId;
			// 按照逻辑执行NPC寻找过程
			findNPC(targetNpc.npcId, transport);
			return true;
		}

		// NPC寻找过程
		protected void findNPC(int npcId, bool transport)
		{
			PathNPCVO npcVo = null;
			// An NPC with no entry in m_npcFindMap starts nothing.
			m_npcFindMap.TryGetValue(npcId, out npcVo);
			// 找不到对应的寻路信息时停止找寻下一步
			if (npcVo == null) {
				return;
			}
			// In transport mode the player is placed at the target directly. The dummy camera
			// position is marked dirty and the camera is reset before the fighter gets START_JUMP.
			// Otherwise a point path from the current position is walked and the fighter gets
			// START_FIND. The NPC-object overload and findPosition follow the same pattern.
			if (transport) {
				Vector3 selectPos = m_npcFindMap[npcId].findPosition;
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().setPositionDirectly(selectPos);
				TargetCameraBase.DummyPosDirty = true;
				// 首次进入岛屿时立即重设镜头追踪所有状态
				ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();

				// 获取我的变身
				IPlayer player = ApplicationControllerCenter.getInstance().
					myPlayerApplicationController().getPlayer();
				player.getFighter().onFindPath(selectPos, PlayerFighter.FIND_PATH_ACTION_START_JUMP);
			} else {
				// 停止寻找位置的逻辑
				Vector3 selfPos = ApplicationControllerCenter.getInstance().
				                  myPlayerApplicationController().getPosition();
				Vector3 selectPos = m_npcFindMap[npcId].findPosition;
				List<Vector3> points = ApplicationControllerCenter.getInstance().terrainApplicationController().
													findPathPoints(selfPos, selectPos);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().
											gotoPosition(m_npcFindMap[npcId].findPosition, points, 
							DirectionConfigNumber.USE_DIRECTION_360, "walk", null, true);

				// 获取我的变身
				IPlayer player = ApplicationControllerCenter.getInstance().
					myPlayerApplicationController().getPlayer();
				player.getFighter().onFindPath(selectPos, PlayerFighter.FIND_PATH_ACTION_START_FIND);
			}
		}

		// NPC寻找过程
		protected void findNPC(ISceneNPCObject npc, bool transport)
		{
			if (npc == null)
			{
				return;
			}
			// The target is the NPC's own auto-find position, not an entry in m_npcFindMap.
			Vector3 autoFindPos = npc.getAutoFindPosition();
			if (transport) {
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().setPositionDirectly(autoFindPos);
				TargetCameraBase.DummyPosDirty = true;
				// 首次进入岛屿时立即重设镜头追踪所有状态
				ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();

				// 获取我的变身
				IPlayer player = ApplicationControllerCenter.getInstance().
									myPlayerApplicationController().getPlayer();
				player.getFighter().onFindPath(autoFindPos, PlayerFighter.FIND_PATH_ACTION_START_JUMP);
			} else {
				// 停止寻找位置的逻辑
				Vector3 selfPos = ApplicationControllerCenter.getInstance().
								myPlayerApplicationController().getPosition();
				List<Vector3> points = ApplicationControllerCenter.getInstance().terrainApplicationController().
													findPathPoints(selfPos, autoFindPos);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().
											gotoPosition(autoFindPos, points, DirectionConfigNumber.USE_DIRECTION_360, "walk", null, true);

				// 获取我的变身
				IPlayer player = ApplicationControllerCenter.getInstance().
					myPlayerApplicationController().getPlayer();
				player.getFighter().onFindPath(autoFindPos, PlayerFighter.FIND_PATH_ACTION_START_FIND);
			}
		}

		// 坐标寻找过程
		protected void findPosition(Vector3 destPos, bool transport = false)
		{
			// The target is the given coordinate, and transport defaults to walking.
			if (transport) {
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().setPositionDirectly(destPos);
				TargetCameraBase.DummyPosDirty = true;
				// 首次进入岛屿时立即重设镜头追踪所有状态
				ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();

				// 获取我的变身
				IPlayer player = ApplicationControllerCenter.getInstance().
					myPlayerApplicationController().getPlayer();
				player.getFighter().onFindPath(destPos, PlayerFighter.FIND_PATH_ACTION_START_JUMP);
			} else {
				// 停止寻找位置的逻辑
				Vector3 selfPos = ApplicationControllerCenter.getInstance().
								myPlayerApplicationController().getPosition();
				List<Vector3> points = ApplicationControllerCenter.getInstance().terrainApplicationController().
													findPathPoints(selfPos, destPos);
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().
											gotoPosition(destPos, points, DirectionConfigNumber.USE_DIRECTION_360, "walk", null, true);

				// 获取我的变身
				IPlayer player = ApplicationControllerCenter.getInstance().
					myPlayerApplicationController().getPlayer();
				player.getFighter().onFindPath(destPos, PlayerFighter.FIND_PATH_ACTION_START_FIND);
			}
		}

		// 尝试完成NPC的寻找过程
		protected bool tryCompleteFindNPC(int npcId, int npcType, int npcParam, bool lookAt, Vector3 pos, bool forced = false)
		{
			// 寻路尚未停止
			if (!m_currentPathParams.isStale) {
				// 最终寻路事件
				// 获取当前玩家，在UI界面中抹掉当前寻路状态信息
				if (m_currentPathParams.vo is PathVOForNPC) {
					// Unless forced, the goal is checked in this order. If npcId is positive, it
					// must equal the arrived NPC. Otherwise, if npcType is positive, the type must
					// match. When vo.npcParam is positive and npcParam is given, a SEA_ENTER NPC's
					// sea bag must resolve to scene vo.npcParam, while other types need an exact
					// match. A VO with neither value always fails.
					PathVOForNPC vo = m_currentPathParams.vo as PathVOForNPC;
					// 限制条件判断
					if (!forced) {
						if (vo.npcId > 0)
						{
							if (vo.npcId != npcId) {
								return false;
							}
						}
						else if (vo.npcType > 0)
						{
							if (vo.npcType != npcType) {
								return false;
							}
							// 航海值的判断
							if (vo.npcParam > 0 && npcParam != PathDefine.PATH_NONE) {
								if (npcType == NPCConfigData.SEA_ENTER) {
									// 进入航海值判断
									SeaBagConfigData enterSeaBagData = ConfigDataManagerCenter.getInstance().
										getData(ConfigDataType.SEA_BAG, npcParam) as SeaBagConfigData;
									if (enterSeaBagData != null) {
										// 判断场景ID符合才可以
										if (enterSeaBagData.getSceneID() != vo.npcParam) {
											return false;
										}
									} else {
										return false;
									}
								} else {
									// 其他静态判断
									if (vo.npcParam != npcParam) {
										return false;
									}
								}
							}
						}
						else {
							return false;
						}
					}

					// 震动注视目标
					if (lookAt) {
						IPlayer selfPlayer = ApplicationControllerCenter.getInstance().
								myPlayerApplicationController().getPlayer();
						selfPlayer.lookAt(selfPlayer.getPosition3(), pos);
					}

					// 停止玩家移动
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();

					// 获取我的变身
					IPlayer player = ApplicationControllerCenter.getInstance().
						myPlayerApplicationController().getPlayer();
					player.getFighter().onFindPath(Vector3.zero, PlayerFighter.FIND_PATH_ACTION_UPDATE_FIND_END);

					// 尝试完成寻路过程中
					tryCompletePathFind(true);
					// 需要执行NPC行为
					if (!string.IsNullOrEmpty(vo.successNotification)) {
						sendNotification(vo.successNotification, vo.successBody);
					}
				} else if (m_currentPathParams.startStep != null) {
					// 渐进式进入安全触发移动下一步
					if (m_currentPathParams.startStep.type == PathStepCreator.STEP_FIND_NPC_ID) {
						if (m_currentPathParams.startStep.paramA != npcId) {
							return false;
						}
					} else if (m_currentPathParams.startStep.type == PathStepCreator.STEP_FIND_NPC_TYPE) {
						if (m_currentPathParams.startStep.paramA != npcType) {
							return false;
						}
						if (npcType == 16) {
							if (m_currentPathParams.startStep.paramB != npcParam) {
								return false;
							}
						}
					} else {
						// 类型行为不配对
						return false;
					}

					// 进入和离开场景建筑需要手动触发
					if (npcType != NPCConfigData.TYPE_BUILDING_ENTRY
					    && npcType != NPCConfigData.TYPE_BUILDING_EXIT) {

						// NPC寻找边过程结束
						// 震动注视目标
						if (lookAt) {
							IPlayer selfPlayer = ApplicationControllerCenter.getInstance().
									myPlayerApplicationController().getPlayer();
							selfPlayer.lookAt(selfPlayer.getPosition3(), pos);
						}

						// 停止玩家移动
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();

						// 获取我的变身
						IPlayer player = ApplicationControllerCenter.getInstance().
							myPlayerApplicationController().getPlayer();
						player.getFighter().onFindPath(Vector3.zero, PlayerFighter.FIND_PATH_ACTION_UPDATE_FIND_END); 

						// 执行下一步操作
						tryFindPathNextStep();

						// 成功解析
						return true;
					}
				}
			}
			return false;
		}


		// 停止NPC的寻找过程
		protected void stopFindNPC()
		{
			// 寻路尚未停止
			if (!m_currentPathParams.isStale) {
				// 最终寻路事件
				// 获取当前玩家，在UI界面中抹掉当前寻路状态信息
				if (m_currentPathParams.vo is PathVOForNPC) {
					// 停止玩家移动
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();

					// 获取我的变身
					IPlayer player = ApplicationControllerCenter.getInstance().
						myPlayerApplicationController().getPlayer();
					// Only a search aimed at an NPC stops the player here, whether it is an NPC VO
					// or a pending NPC-finding step.
					player.getFighter().onFindPath(Vector3.zero, PlayerFighter.FIND_PATH_ACTION_UPDATE_FIND_END);
				} else if (m_currentPathParams.startStep != null) {
					// 渐进式进入安全触发移动下一步
					if (m_currentPathParams.startStep.type == PathStepCreator.STEP_FIND_NPC_ID ||
					    m_currentPathParams.startStep.type == PathStepCreator.STEP_FIND_NPC_TYPE) {

						// 停止玩家移动
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().stopMove();

						// 获取我的变身
						IPlayer player = ApplicationControllerCenter.getInstance().
							myPlayerApplicationController().getPlayer();
						// Other pending step types leave the player's movement as it is.
						player.getFighter().onFindPath(Vector3.zero, PlayerFighter.FIND_PATH_ACTION_UPDATE_FIND_END);
					}
				}
			}
		}
	}
}
