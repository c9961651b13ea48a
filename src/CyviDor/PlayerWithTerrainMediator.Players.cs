/*
 * Keeps the other players on the terrain mediator in step with the host's scene. Add and remove
 * requests are held in caches while the global LOADING state is set and applied at once otherwise.
 * Show, hide and refresh passes walk m_cachedPlayerList and drop UIDs that no longer map to a
 * player, and getNearByPlayers orders that list by distance from the host. Two timer callbacks
 * drive the rest: local ticks periodically send the host's PK attributes with CHECK_WAI_GUA_DO,
 * and sync ticks replay queued moves while addGlobalSyncListen has registered the mediator.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.scene;
using com.bridano.v2.copy;
using com.bridano.v2.enm;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Player with terrain mediator.
	/// </summary>
	public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener, IGlobalTimerLocalListener, IGlobalTimerSyncListener
	{
		#region player getter
		/// <summary>
		/// Walks m_cachedPlayerList backwards so RemoveAt can drop a UID with no entry in
		/// m_cachedAddPlayerDict without skipping the next index; each remaining player gets
		/// showVisual. The hide, title, pet and LingShou passes below use the same prune-and-apply
		/// loop and differ only in the call made on each player.
		/// </summary>
		protected void showOtherPlayer()
		{
			IPlayer pPlayer = null;
			int nLen = m_cachedPlayerList.Count;
			for (int i = nLen - 1; i >= 0; --i)
			{
				if (!m_cachedAddPlayerDict.ContainsKey(m_cachedPlayerList[i]))
				{
					m_cachedPlayerList.RemoveAt(i);
					continue;
				}

				pPlayer = m_cachedAddPlayerDict[m_cachedPlayerList[i]];
				pPlayer.showVisual();
			}
		}

		/// <summary>
		/// Same backward pass as showOtherPlayer, calling hideVisual and pruning stale UIDs as it
		/// goes.
		/// </summary>
		protected void hideOtherPlayer()
		{
			IPlayer pPlayer = null;
			int nLen = m_cachedPlayerList.Count;
			for (int i = nLen - 1; i >= 0; --i)
			{
				if (!m_cachedAddPlayerDict.ContainsKey(m_cachedPlayerList[i]))
				{
					m_cachedPlayerList.RemoveAt(i);
					continue;
				}

				pPlayer = m_cachedAddPlayerDict[m_cachedPlayerList[i]];
				pPlayer.hideVisual();
			}
		}

		/// <summary>
		/// Picks show or hide from the host's canShowOtherPlayer, so it can be called again
		/// whenever that setting or the set of cached players changes.
		/// </summary>
		protected void refreshOtherPlayer()
		{
			if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowOtherPlayer())
				showOtherPlayer();
			else
				hideOtherPlayer();
		}

		/// <summary>
		/// Updates the head title of each cached player and prunes UIDs missing from
		/// m_cachedAddPlayerDict.
		/// </summary>
		protected void refreshPlayerTitle()
		{
			IPlayer pPlayer = null;
			int nLen = m_cachedPlayerList.Count;
			for (int i = nLen - 1; i >= 0; --i)
			{
				if (!m_cachedAddPlayerDict.ContainsKey(m_cachedPlayerList[i]))
				{
					m_cachedPlayerList.RemoveAt(i);
					continue;
				}

				pPlayer = m_cachedAddPlayerDict[m_cachedPlayerList[i]];
				pPlayer.updateHeadTitleInfo();
			}
		}

		protected void refreshPlayerFollowPet()
		{
			IPlayer pPlayer = null;
			int nLen = m_cachedPlayerList.Count;
			for (int i = nLen - 1; i >= 0; --i)
			{
				if (!m_cachedAddPlayerDict.ContainsKey(m_cachedPlayerList[i]))
				{
					m_cachedPlayerList.RemoveAt(i);
					continue;
				}

				pPlayer = m_cachedAddPlayerDict[m_cachedPlayerList[i]];
				pPlayer.updateFollowPet();
			}
		}

		protected void refreshPlayerFollowLingShou()
		{
			IPlayer pPlayer = null;
			int nLen = m_cachedPlayerList.Count;
			for (int i = nLen - 1; i >= 0; --i)
			{
				if (!m_cachedAddPlayerDict.ContainsKey(m_cachedPlayerList[i]))
				{
					m_cachedPlayerList.RemoveAt(i);
					continue;
				}

				pPlayer = m_cachedAddPlayerDict[m_cachedPlayerList[i]];
				pPlayer.updateFollowLingShou();
			}
		}

		/// <summary>
		/// Reuses one m_nearPlayerList, so each call clears and refills the list returned by the
		/// previous one. The sort puts the farthest players first and the nearest last, and the
		/// loop walks from the end, so results come nearest first. A total of -1 returns every
		/// player with data; with total 3 and five valid players, the three nearest are added and
		/// the loop breaks. A total of 0 breaks at once and returns an empty list. Pruning here
		/// checks m_cachedPlayerDataMap, not m_cachedAddPlayerDict.
		/// </summary>
		public List<RoleData> getNearByPlayers(int total = -1)
		{
			if (m_nearPlayerList == null)
			{
				m_nearPlayerList = new List<RoleData>();
			}
			else
			{
				m_nearPlayerList.Clear();
			}

			m_cachedPlayerList.Sort(comparePlayerDistance);
			int nLen = m_cachedPlayerList.Count;
			for (int i = nLen - 1; i >= 0; --i)
			{
				if (!m_cachedPlayerDataMap.ContainsKey(m_cachedPlayerList[i]))
				{
					m_cachedPlayerList.RemoveAt(i);
					continue;
				}

				if (total == -1)
				{
					m_nearPlayerList.Add(m_cachedPlayerDataMap[m_cachedPlayerList[i]]);
				}
				else if (m_nearPlayerList.Count < total)
				{
					m_nearPlayerList.Add(m_cachedPlayerDataMap[m_cachedPlayerList[i]]);
				}
				else
				{
					break;
				}
			}
			
			return m_nearPlayerList;
		}

		/// <summary>
		/// Sorts by descending distance from GameDistanceInfo.m_hostPos: returning 1 when a is
		/// nearer places a after b. Example: a at 2 units and b at 5 gives 1, so b comes first.
		/// UIDs without a player and players whose fighter isHideInDistance sort before every
		/// visible player, so the reverse walk in getNearByPlayers reaches them last.
		/// </summary>
		protected int comparePlayerDistance(int uidA, int uidB)
		{
			IPlayer a = m_cachedAddPlayerDict.ContainsKey(uidA) ? (m_cachedAddPlayerDict[uidA] ?? null) : null;
			IPlayer b = m_cachedAddPlayerDict.ContainsKey(uidB) ? (m_cachedAddPlayerDict[uidB] ?? null) : null;

			if (a == null && b == null) return 0;
			if (a == null) return -1;
			if (b == null) return 1;
			if (a.getFighter().isHideInDistance() && b.getFighter().isHideInDistance()) return 0;
			if (a.getFighter().isHideInDistance()) return -1;
			if (b.getFighter().isHideInDistance()) return 1;

			float dis = Vector3.Distance(a.getPosition3(), GameDistanceInfo.m_hostPos);
			float disb = Vector3.Distance(b.getPosition3(), GameDistanceInfo.m_hostPos);

			if (dis < disb) return 1;
			if (dis > disb) return -1;
			return 0;
		}

		/// <summary>
		/// Finds the mediator registered as "PLAYER_WITH_MEDIATOR" and returns all nearby players,
		/// nearest first; the list is the mediator's shared m_nearPlayerList.
		/// </summary>
		public static List<RoleData> getNearByPlayersStatic()
		{
			PlayerWithTerrainMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("PLAYER_WITH_MEDIATOR") as PlayerWithTerrainMediator;
			return mediator.getNearByPlayers();
		}
		#endregion

		#region notification event
		/// <summary>
		/// Updates the screen size and clears LOCK_SCENE_EVENT. In scene 2, it sends COMMIT_TASK_DO
		/// for each task id in const config 45 whose state is 3. The dynamic loader starts only
		/// after these steps.
		/// </summary>
		protected void onSceneWindowShown()
		{
			UIRootWrapper.instance.updateScreenSize();
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, false);
			if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == 2)
			{
				ConstConfigData constValue = ConfigDataManagerCenter.getConstConfig(45);
				List<int> taskid = constValue.getValueList();
				int nLen = taskid.Count;
				for (int i = 0; i < nLen; ++i)
				{
					if (ApplicationControllerCenter.getInstance().taskController.getTaskState(taskid[i]) == 3)
						sendNotification("COMMIT_TASK_DO", taskid[i]);
				}
			}

			ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().start();
		}

		/// <summary>
		/// Uses the magic.
		/// </summary>
		private void clientUseMagic(MessageConjureRequest msg)
		{
			m_magicExecuter.startMagic(msg, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
			// For mg_chuansong in scene type 1 or 4, the host's position is sent as a
			// SYNC_PLAYER_MOVE. Each coordinate is multiplied by 1000 and rounded up, so x 12.3456
			// becomes 12346 and -1.2345 becomes -1234. The move is stamped with the current
			// GlobalTimer frame count.
			if (msg.magicId == MagicConfigData.mg_chuansong)
			{
				if (m_curSceneType == 1 || m_curSceneType == 4)
				{
					EntityMove iEntityMove = new EntityMove();
					iEntityMove.entity_id = GameCommonInfo.MY_UID;
					iEntityMove.move_type = 9;
					iEntityMove.keycode = 3;
					iEntityMove.random = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().getPlayerDataMediator().getRandomIndex();
					iEntityMove.framecount = GlobalTimer.frameCount;

					iEntityMove.dest_x = Mathf.CeilToInt(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPosition3().x * 1000);
					iEntityMove.dest_y = Mathf.CeilToInt(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPosition3().y * 1000);
					iEntityMove.dest_z = Mathf.CeilToInt(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPosition3().z * 1000);

					sendNotification("SYNC_PLAYER_MOVE", iEntityMove);
				}
			}
		}

		private void transportWithNPC(TransportPathVO vo)
		{
			m_magicExecuter.startMagic(vo, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
		}

		/// <summary>
		/// Keeps one GameObject per resource name, so repeated calls with the same res return the
		/// same instance. A freshly loaded object has its ParticleEffect component destroyed before
		/// caching. A null load is not cached, so the next call tries to load it again.
		/// </summary>
		protected GameObject getMagicEffect(string res)
		{
			if (m_magicEffectCacheMap.ContainsKey(res))
				return m_magicEffectCacheMap[res];

			GameObject pMagicEffect = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(
				LoadApplicationController.LoadAssetType.GameObject,
				res,
				res,
				true
			);
			if (pMagicEffect != null)
			{
				ParticleEffect pEffect = pMagicEffect.GetComponent<ParticleEffect>();
				if (null != pEffect)
				{
					GameObject.Destroy(pEffect);
				}

				m_magicEffectCacheMap.Add(res, pMagicEffect);
			}

			return pMagicEffect;
		}

		/// <summary>
		/// Detaches and deactivates each cached effect, skipping entries Unity reports as
		/// destroyed, then empties the cache so getMagicEffect loads anew.
		/// </summary>
		protected void clearMagicEffects()
		{
			foreach (GameObject o in m_magicEffectCacheMap.Values)
			{
				if (o == null)
					continue;

				o.transform.parent = null;
				o.SetActive(false);
			}
			m_magicEffectCacheMap.Clear();
		}

		/// <summary>
		/// Maps the copy id to its scene id and requests entry into that scene; an unknown id only
		/// logs, and only when DebugInfo.DEBUG is set.
		/// </summary>
		private void tryEnterCopy(int entercopyid)
		{
			CopyConfigData config = ConfigDataManagerCenter.getInstance().getData((int) ConfigDataType.COPY, entercopyid) as CopyConfigData;
			if (config != null)
			{
				SendNotification("REQ_SERVER_ENTER_SCENE_DO", config.getSceneID());
			}
			else
			{
				if (DebugInfo.DEBUG)
					DebugInfo.LogError("Try Enter Copy:" + entercopyid + "Miss ID");
			}
		}
		#endregion
		
		#region Player
		/// <summary>
		/// Ignores the host's own UID. Any player with the same UID is removed first, so a repeated
		/// add replaces the old player instead of duplicating it. A new_coming of 1 records the UID
		/// in m_newComingPlayer. While LOADING, scene types 2, 6, 7 and 9 keep the add in
		/// m_cachedAddPlayerDataList and other types pass it to the dynamic loader. Otherwise the
		/// player is added at once with the current scene and move types.
		/// </summary>
		private void onAddPlayer(AddPlayerVO addData)
		{

			if (addData.roleData.uniqueID != GameCommonInfo.MY_UID)
			{
				removeSpecitiedPlayerByUID(addData.roleData.uniqueID);

				if (addData.new_coming == 1)
				{
					m_newComingPlayer[addData.roleData.uniqueID] = null;
				}

				if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
				{
					if (m_curSceneType == 2 || m_curSceneType == 7 || m_curSceneType == 6 || m_curSceneType == 9)
					{
						if (!m_cachedAddPlayerDataList.Contains(addData))
						{
							m_cachedAddPlayerDataList.Add(addData);
						}
					}
					else
					{
						// process add
						ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().addDynamicAddPlayer(addData);
					}
				}
				else
				{
					onAddPlayerInner(addData.roleData, m_curSceneType, m_curSceneMoveType, addData.position, addData.new_coming);
				}
			}
		}

		/// <summary>
		/// Fills m_curSceneType lazily when it is 0. The player is refused unless its scene config
		/// exists, that scene's type equals the current type, and its scene id equals the host's
		/// current scene. Scene types 1, 4 and gang also require the show-players setting and
		/// system 63, and gang scenes require the same positive gang id. In copies, elite copies
		/// and type 26 admit only members of the host's team, and the listed types refuse everyone.
		/// Every other case returns true.
		/// </summary>
		protected bool canAddPlayerNow(int playerScene, int gangID, int playerUID)
		{
			if (m_curSceneType == 0)
			{
				m_curSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
			}

			if (m_curSceneType == 3 || m_curSceneType == 5)
			{ //竞技场 躲猫猫
				return false;
			}

			if (m_curSceneType == 9 && GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
			{ //在生人勿进 不显示自己的分身
				return false;
			}

			SceneConfigData scene = ConfigDataManagerCenter.getInstance().getData((int) ConfigDataType.SCENE, playerScene) as SceneConfigData;
			if (scene == null)
			{
				return false;
			}

			int sceneType = scene.getSceneType();
			if (sceneType != m_curSceneType)
			{
				return false;
			}

			// 同场景
			int mySceneID = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentScene();
			if (playerScene != mySceneID)
			{
				return false;
			}

			// 有视线的玩家
			if (sceneType == 1 || sceneType == 4 || sceneType == BaseCopyConfigData.TYPE_GANG)
			{
				// 设置中显示玩家
				if (!GameCommonInfo.bShowOtherPlayers)
				{
					return false;
				}

				// 触发式显示
				if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(63))
				{
					return false;
				}

				// 帮派显示
				if (sceneType == BaseCopyConfigData.TYPE_GANG)
				{
					if (gangID <= 0 || ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getGangID() != gangID)
					{
						return false;
					}
				}
			}
			else if (sceneType == BaseCopyConfigData.TYPE_COPY)
			{
				// 副本默认不显示其他玩家
				CopyConfigData copy = ConfigDataManagerCenter.getInstance().getData((int) ConfigDataType.COPY, scene.getSceneValue()) as CopyConfigData;
				if (copy == null)
				{
					return false;
				}

				if (copy.getCopyType() == CopyDefine.COPY_TYPE_ELITE)
				{
					if (CopyConfigData.isEliteCopy(copy.getCopyID()) && ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0 && ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(playerUID) != null)
					{
						return true;
					}

					return false;
				}
				else if (copy.getCopyType() == 26)
				{
					if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0 && ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(playerUID) != null)
					{
						return true;
					}

					return false;
				}
				else if (copy.getCopyType() == 14 ||
				         copy.getCopyType() == 2 ||
				         copy.getCopyType() == CopyDefine.COPY_TYPE_ELITE ||
				         copy.getCopyType() == 13 ||
				         copy.getCopyType() == 3 ||
				         copy.getCopyType() == 16 ||
				         copy.getCopyType() == 4 ||
				         copy.getCopyType() == 11 ||
				         copy.getCopyType() == 5 ||
				         copy.getCopyType() == 10 ||
				         copy.getCopyType() == 15 ||
				         copy.getCopyType() == 26 ||
				         copy.getCopyType() == 28 ||
				         copy.getCopyType() == 30 ||
				         copy.getCopyType() == 31)
				{
					return false;
                }
			}
			return true;
		}

		/// <summary>
		/// While loading, the UID is recorded once in m_cachedRemovePlayerIdList and every queued
		/// add for it is dropped; the backward loop removes all matches. Outside loading, the
		/// player is removed at once. In both cases a pending dynamic add for the UID is cancelled,
		/// so the loader cannot bring the player back.
		/// </summary>
		protected void onRemovePlayer(RemovePlayerVO removeData)
		{
			if (removeData.id != GameCommonInfo.MY_UID)
			{
				if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
				{
					if (!m_cachedRemovePlayerIdList.Contains(removeData.id))
					{
						m_cachedRemovePlayerIdList.Add(removeData.id);
					}

					if (m_cachedAddPlayerDataList.Count > 0)
					{
						int nLen = m_cachedAddPlayerDataList.Count;
						for (int i = nLen - 1; i >= 0; --i)
						{
							if (m_cachedAddPlayerDataList[i].roleData.uniqueID == removeData.id)
							{
								m_cachedAddPlayerDataList.RemoveAt(i);
							}
						}
					}
				}
				else
				{
					onRemovePlayerInner(removeData.id);
				}
				
				ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().removeDynamicAddPlayerByUID(removeData.id);
			}
		}

		/// <summary>
		/// m_syncListening stops a second registration. removeGlobalSyncListen clears both move
		/// queues and m_cachedSyncMove, so no stale moves replay when listening resumes.
		/// </summary>
		protected void addGlobalSyncListen()
		{
			if (m_syncListening)
				return;

			m_syncListening = true;
			GlobalTimer.getInstance().addGlobalTimerSyncListener(this);
		}

		protected void removeGlobalSyncListen()
		{
			if (!m_syncListening)
				return;

			m_syncListening = false;
			GlobalTimer.getInstance().removeGlobalTimerSyncListener(this);
			m_syncMoves.Clear();
			m_syncExecuteMoves.Clear();
			m_cachedSyncMove = null;
		}

		/**[IGlobalTimerListener]**/
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			// Two countdowns run side by side on deltaTime. Each fires only while its trigger time
			// is positive, which means a trigger of 0 or less disables that check. On firing, the
			// countdown resets to 0 and draws a new interval with rangeInt from const values 0 and
			// 1, or from 5 to 8 when the const is missing.
			f_CurTime += param.deltaTime;
			if (f_CurTime > f_TriggerTime && f_TriggerTime > 0)
			{
				f_CurTime = 0;
				if (m_serverConst != null)
				{
					f_TriggerTime = UtilityFunction.rangeInt(m_serverConst.getValueBy(0), m_serverConst.getValueBy(1));
				}
				else
				{
					f_TriggerTime = UtilityFunction.rangeInt(5, 8);
				}
				
				checkRoleAttr();
			}
			
			my_CurTime += param.deltaTime;
			if (my_CurTime > my_TriggerTime && my_TriggerTime > 0)
			{
				my_CurTime = 0;
				if (m_myConst != null)
				{
					my_TriggerTime = UtilityFunction.rangeInt(m_myConst.getValueBy(0), m_myConst.getValueBy(1));
				}
				else
				{
					my_TriggerTime = UtilityFunction.rangeInt(5, 8);
				}
				
				checkPlayerAttr();
			}

			return true;
		}

		/// <summary>
		/// Runs the uiController checks on host and monster attributes.
		/// </summary>
		void checkPlayerAttr()
		{
			AppCC.instance.uiController.judgeHostAttrIsWrong();
			AppCC.instance.uiController.judgeAllMonsterAttrWrong();
		}

		/// <summary>
		/// Returns early without role data. m_checkMsg and m_attrList are built once and reused on
		/// every call. m_attrList has 11 entries keyed 0 to 10: entry 0 keeps value 0, and entries
		/// 1 to 10 take getRealPkAttr for that kPKAttr. vattr is cleared before AddRange, so each
		/// message carries exactly these 11 current entries.
		/// </summary>
		void checkRoleAttr()
		{

			RoleData role = AppCC.instance.myPlayerController.getRoleData();
			if (role == null)
			{
				return;
			}
			if (m_checkMsg == null)
			{
				m_checkMsg = new MessageCheckWaiGuaNoti();
			}
			if (m_attrList == null)
			{
				m_attrList = new List<AttrKeyValue>();
				for (int i = 0; i <= 10; i++)
				{
					AttrKeyValue key = new AttrKeyValue();
					key.key = i;
					key.value = 0;
					m_attrList.Add(key);
				}
			}

			m_checkMsg.value = AppCC.instance.uiController.getWaiGuaKey();

			m_checkMsg.vattr.Clear();
			m_checkMsg.type = CopyProxy.WG_ATTR_CHECK;

			for (int i = 0; i <= 10; i++)
			{
				if (i == 0)
				{
					continue;
				}
				int key = role.getRealPkAttr((kPKAttr)i);
				AttrKeyValue key_v = m_attrList[i];

				key_v.value = key;
				
				m_attrList[i] = key_v;
			}

			m_checkMsg.vattr.AddRange(m_attrList);

			ApplicationFacade.getInstance().SendNotification("CHECK_WAI_GUA_DO", m_checkMsg);

		}

		/// <summary>
		/// Since the pass stops at the first later move, m_syncMoves must be kept in frame order.
		/// With queued frames 10, 12, 11 at frame 11, only 10 is replayed this tick. After that,
		/// every entry in m_syncExecuteMoves is replayed with the flag true and the list is
		/// cleared.
		/// </summary>
		public bool onGlobalTimerSync(GlobalTimerParam param)
		{
			if (m_syncMoves.Count > 0)
			{
				m_cachedSyncMove = null;
				int nLen = m_syncMoves.Count;
				for (int i = 0; i < nLen; ++i)
				{
					// Moves are replayed in order while their frame count is at or before the
					// current frame. The first later move stops the pass and stays queued.
					if (m_syncMoves[i].framecount <= GlobalTimer.frameCount)
					{
						m_cachedSyncMove = m_syncMoves[i];
						// Stepping i and nLen back after RemoveAt keeps the loop on the move that
						// shifted into slot i.
						m_syncMoves.RemoveAt(i);
						--i;
						--nLen;
						onMovePlayer(m_cachedSyncMove, false);
					}
					else
					{
						break;
					}
				}
			}

			if (m_syncExecuteMoves.Count > 0)
			{
				int nLen = m_syncExecuteMoves.Count;
				for (int i = 0; i < nLen; ++i)
				{
					onMovePlayer(m_syncExecuteMoves[i], true);
				}
				m_syncExecuteMoves.Clear();
			}
			return false;
		}

		/// <summary>
		/// The UID's buffered list is removed from m_cachedPlayerSyncMoves before replaying, so
		/// each buffered move runs once, in stored order, with both flags true. A null map or an
		/// unknown UID does nothing.
		/// </summary>
		protected void syncCachedPlayerMoves(int uid)
		{
			if (m_cachedPlayerSyncMoves == null)
				return;

			if (m_cachedPlayerSyncMoves.ContainsKey(uid))
			{
				List<EntityMove> infos = m_cachedPlayerSyncMoves[uid];
				m_cachedPlayerSyncMoves.Remove(uid);
				int nLen = infos.Count;
				for (int i = 0; i < nLen; ++i)
				{
					onMovePlayer(infos[i], true, true);
				}
				infos.Clear();
			}
		}
		#endregion
    }
}
