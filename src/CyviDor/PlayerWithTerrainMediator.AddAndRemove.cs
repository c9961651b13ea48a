/*
 * Places and tears down other players and NPCs on the current terrain or battle as scenes change.
 * A player add goes through onAddPlayerInner. It drops any earlier object for the uid and records
 * the role data in m_cachedPlayerDataMap. It then creates the player asynchronously for non-battle
 * scene types, or synchronously with a chosen battle group. Both paths end in
 * onAddPlayerInnerAfterCreate, which goes on only while that data entry still exists. Queued
 * removals and adds are replayed by processCacheDatas, removals first, and
 * removeAllSpecitiedPlayers can snapshot players for processReAddCachePlayers. onEnterCity and
 * onLeaveCity drive this from terrain scene events.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.copy;
using com.bridano.v2.gang;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener, IGlobalTimerLocalListener, IGlobalTimerSyncListener
	{
		#region do in inner
		/// <summary>
		/// Returns early when canAddPlayerNow rejects the scene, gang and uid. Otherwise it clears
		/// the uid, stamps default groups and records the data. For scene types other than copy,
		/// JJC, ship and expedition it starts async creation and returns. For those four it works
		/// out side, facing and team or band flags, creates the player at once and finishes
		/// placement with those flags.
		/// </summary>
		protected void onAddPlayerInner(RoleData roleData, int nSceneType, int nSceneMoveType, Vector3 position, int nNewComming = 0)
		{
			if (!canAddPlayerNow(roleData.getCurrentScene(), roleData.getGangID(), roleData.uniqueID))
			{
				return;
			}
			
			// Clearing the uid first also removes its m_cachedPlayerDataMap entry, so the Add
			// below does not throw ArgumentException when the same uid is added twice, and any
			// older visual object is destroyed.
			removeSpecitiedPlayerByUID(roleData.uniqueID);
			
			if (nNewComming == 1)
			{
				// A null placeholder marks the uid as newly arriving; onAddPlayerInnerAfterCreate
				// fills in the created player and, in a city, hides it.
				m_newComingPlayer[roleData.uniqueID] = null;
			}

			// Defaults are group 1 and sub-group -1; only the battle branches below overwrite
			// them.
			roleData.groupID = 1;
			roleData.subGroupID = -1;

			// This entry is the token that onAddPlayerInnerAfterCreate checks; if
			// onRemovePlayerInner clears it while async creation is running, the finished object
			// is destroyed instead of placed.
			m_cachedPlayerDataMap.Add(roleData.uniqueID, roleData);

			if (nSceneType != BaseCopyConfigData.TYPE_COPY && nSceneType != BaseCopyConfigData.TYPE_JJC && nSceneType != BaseCopyConfigData.TYPE_SHIP && nSceneType != BaseCopyConfigData.TYPE_EXPEDITION)
			{

				// A zero vector means no position was given; a queued position later replaces the
				// computed born position and is used once.
				if (!UtilityFunction.isVector3Zero(position))
				{
					if (!dicPlayerPositionInQueue.ContainsKey(roleData.uniqueID))
					{
						dicPlayerPositionInQueue.Add(roleData.uniqueID, position);
					}
					else
					{
						dicPlayerPositionInQueue[roleData.uniqueID] = position;
					}
				}

 				// The uid string is passed as the object's name, and the callback finishes with
 				// city defaults: facing right, in city, no team or band handling.
 				ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerWithDataAsync(roleData, nSceneType, nSceneMoveType, roleData.uniqueID.ToString(), 1, onAddPlayerInnerSync);
				return;
			}

			// 战斗复制中的玩家，分组
			bool curFaceRight = true;
			bool curIsCity = false;
			bool curJudgeTeam = false;
			bool curJudgeBand = false;

			if (nSceneType == BaseCopyConfigData.TYPE_COPY)
			{
                BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
				// In a PK match every added player goes to group 2 facing left, opposite the
				// defaults.
				if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
				{
					roleData.groupID = 2;
					curFaceRight = false;
				}
				else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
				         || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE // 组队单挑
				         || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
				{
					// The team controller writes group, sub-group and facing through the ref
					// arguments.
					ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberGroups(roleData.uniqueID, ref roleData.groupID, ref roleData.subGroupID, ref curFaceRight);
					curJudgeTeam = true;
				}
				else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
				{
                    TeamMemberInfo memberInfo = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(roleData.uniqueID);
					// The member's groupid becomes the group; only group 1 faces right, so group 2
					// faces left.
					roleData.groupID = memberInfo.groupid;
					roleData.subGroupID = 0;
					curFaceRight = memberInfo.groupid == 1;
					curJudgeTeam = true;
				}
				else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
				{
					// A member of the local player's band joins group 1 facing right; anyone else
					// joins group 2 facing left, with sub-group 0 in both cases.
					ClientGangMemberInfo info = ApplicationControllerCenter.getInstance().gangController.getBandMember(roleData.uniqueID);
					if (null != info)
					{
						roleData.groupID = 1;
						roleData.subGroupID = 0;
						curFaceRight = true;
					}
					else
					{
						roleData.groupID = 2;
						roleData.subGroupID = 0;
						curFaceRight = false;
					}
					curJudgeBand = true;
				}
                else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
                {
                    // Team activity only queues the given position; the group stays at 1 and no
                    // team or band flag is set.
                    if (!UtilityFunction.isVector3Zero(position))
                    {
                        if (!dicPlayerPositionInQueue.ContainsKey(roleData.uniqueID))
                        {
                            dicPlayerPositionInQueue.Add(roleData.uniqueID, position);
                        }
                        else
                        {
                            dicPlayerPositionInQueue[roleData.uniqueID] = position;
                        }
                    }
                }
			}
			else if (nSceneType == BaseCopyConfigData.TYPE_JJC || nSceneType == BaseCopyConfigData.TYPE_EXPEDITION || nSceneType == BaseCopyConfigData.TYPE_SHIP)
			{
				// In JJC, expedition and ship scenes the added player is the opposing side: group
				// 2, facing left.
				roleData.groupID = 2;
				curFaceRight = false;
			}
			else
			{
				curIsCity = true;
			}

			// Synchronous creation, so the object is available at once for the same after-create
			// step the async path uses.
			IPlayer addPlayer = ApplicationControllerCenter.getInstance().playerApplicationController().createPlayerWithData(roleData, nSceneType, nSceneMoveType, 1);

			onAddPlayerInnerAfterCreate(roleData, nSceneType, curFaceRight, curIsCity, curJudgeTeam, curJudgeBand, addPlayer);
		}

		protected void onAddPlayerInnerSync(CreatePlayerAsyncVO vo, IPlayer player)
		{
			onAddPlayerInnerAfterCreate(vo.roleData, vo.sceneType, true, true, false, false, player);
		}

		/// <summary>
		/// Does nothing when addPlayer is null, and leaves the data entry in place. Otherwise it
		/// rechecks that the add is still wanted and drops any older object for the uid. It then
		/// registers the player, sets facing, weapon, mode and idle, resets MP/SP by scene,
		/// computes and applies the born position, and records the player in the caches. In a city
		/// it applies visibility last.
		/// </summary>
		protected void onAddPlayerInnerAfterCreate(RoleData roleData, int nSceneType, bool curFaceRight, bool curIsCity, bool curJudgeTeam, bool curJudgeBand, IPlayer addPlayer)
		{
            if (addPlayer != null)
            {
                // A missing data entry means the uid was removed while creation was running, so
                // the new object is destroyed and nothing is registered.
                if (!m_cachedPlayerDataMap.ContainsKey(roleData.uniqueID))
                {
                    removeSpecitiedPlayer(addPlayer);
                    return;
                }

                // The check is repeated with the created player's own scene and gang, because
                // conditions may have changed since the add was requested.
                if (!canAddPlayerNow(addPlayer.getRoleData().getCurrentScene(), addPlayer.getRoleData().getGangID(), roleData.uniqueID))
                {
                    removeSpecitiedPlayerData(roleData.uniqueID);
                    removeSpecitiedPlayer(addPlayer);
                    return;
                }

                GameObject visualObject = addPlayer.getVisualObject();
                // Without a visual object the player cannot be tagged or parented, so both the
                // data entry and the object are removed.
                if (null == visualObject)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogError(string.Format("player {0}({1}) 's visualobject missing", roleData.getName(), roleData.uniqueID));
                    }

                    removeSpecitiedPlayerData(roleData.uniqueID);
                    removeSpecitiedPlayer(addPlayer);
                    return;
                }

                // Only other players get the scene-player tag; the local player's object keeps its
                // own tag.
                if (roleData.uniqueID != GameCommonInfo.MY_UID)
                {
                    visualObject.tag = GameCommonInfo.GAME_TAG_DEFINE_ScenePlayer;
                }

                // The placeholder is filled only when the add was flagged as new-coming.
                if (m_newComingPlayer.ContainsKey(roleData.uniqueID))
                {
                    m_newComingPlayer[roleData.uniqueID] = addPlayer;
                }

                // An older object of this uid is torn down before the add, because the terrain and
                // battle registrations it drops are keyed by uid.
                IPlayer oldPlayer;
                if (m_cachedAddPlayerDict.TryGetValue(roleData.uniqueID, out oldPlayer) && oldPlayer != null && oldPlayer != addPlayer)
                {
                    removeSpecitiedPlayer(oldPlayer);
                }
                // Registration goes to the terrain or to battle depending on scene type; see
                // addSpecitiedPlayer.
                addSpecitiedPlayer(addPlayer, nSceneType);

                if (curFaceRight)
                {
                    addPlayer.turnRight();
                }
                else
                {
                    addPlayer.turnLeft();
                }

                addPlayer.changeWeapon(roleData.weaponid);

                // This runs after addSpecitiedPlayer, which also sets city or copy mode, so
                // curIsCity decides the final mode. For example, the async path always ends in
                // city mode.
                if (curIsCity)
                {
                    addPlayer.setInCity();
                }
                else
                {
                    addPlayer.setInCopy();
                }

                addPlayer.playBehavior(PlayerBehaviorDefine.IDLE, true);

                // In JJC, expedition and ship scenes, and in team or band battles, MP starts full
                // and SP at 0.
                if (nSceneType == BaseCopyConfigData.TYPE_JJC)
                {
                    addPlayer.getRoleData().setCurrentMP(addPlayer.getRoleData().getMP());
                    addPlayer.getRoleData().setCurrentSP(0);
                }
                else if (nSceneType == BaseCopyConfigData.TYPE_EXPEDITION)
                { 
                    addPlayer.getRoleData().setCurrentMP(addPlayer.getRoleData().getMP());
                    addPlayer.getRoleData().setCurrentSP(0);
                    // 绑定消融Shader到头上UI的图片上去
                    bindExpeditionPlayerDissolveState(addPlayer, m_expeditionOperator.targetPlayerSliceTexture);
                }
                else if (nSceneType == BaseCopyConfigData.TYPE_SHIP)
                {
                    // 护送别人
                    addPlayer.getRoleData().setCurrentMP(addPlayer.getRoleData().getMP());
                    addPlayer.getRoleData().setCurrentSP(0);
                }
                // 组队或者帮战PK
                else if (curJudgeTeam || curJudgeBand)
                {
                    addPlayer.getRoleData().setCurrentMP(addPlayer.getRoleData().getMP());
                    addPlayer.getRoleData().setCurrentSP(0);

                    if (curJudgeBand)
                    {
                        // Band matches also refresh the head HP display after the reset.
                        addPlayer.updateHeadHPInfo();
                    }
                }

                // On an island, a player who was landing is attached to the landing NPC found by
                // landing id and index; a null lookup skips it.
                if (nSceneType == BaseCopyConfigData.TYPE_COPY_ISLAND && roleData.getSyncLandingID() != 0)
                {
                    IslandLandingNPCObject landingNPC = ApplicationControllerCenter.getInstance().terrainApplicationController().getLandingNPC(roleData.getSyncLandingID(), roleData.getSyncLandingIndex());
                    if (null != landingNPC)
                    {
                        landingNPC.landing(addPlayer, true);
                    }
                }

                Vector3 position = Vector3.zero;
                Vector3 euler = Vector3.zero;
                // The team member list is passed only for team battles and is null otherwise.
                List<TeamMemberInfo> teamMemberList = curJudgeTeam ? ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList() : null;

                List<ClientBandRoleInfo> fightRoles = null;
                List<int> npcRoles = null;
                if (curJudgeBand)
                {
                    // A negative band id selects an NPC band config keyed by its negation: for
                    // example, band id -3 reads config 3 and uses its NPC list.
                    if (roleData.getBandID() < 0)
                    {
                        PkScoreBandNpcConfigData pkScoreBandNpc = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.TYPE_PK_SCORE_BAND_NPC, -roleData.getBandID()) as PkScoreBandNpcConfigData;
                        if (null != pkScoreBandNpc)
                        {
                            npcRoles = pkScoreBandNpc.getNpcList();
                        }
                    }
                    else
                    {
                        ClientGangDetailInfo myGangInfo = ApplicationControllerCenter.getInstance().gangController.getMyBandInfo();
                        // The local player's own band uses its PK score roles, or null when that
                        // helper is absent; any other band's fighters are fetched by band id.
                        if (null != myGangInfo && roleData.getBandID() == myGangInfo.general_info.gang_id)
                        {
                            fightRoles = null != PkMatchProxy.getMyPKScoreInfoHelper() ? PkMatchProxy.getMyPKScoreInfoHelper().roles : null;
                        }
                        else
                        {
                            fightRoles = PkMatchProxy.getPkScoreFightMemberListHelper(roleData.getBandID());
                        }
                    }
                }

                // The terrain controller computes position and rotation from the group, city mode
                // and these lists; a queued position then overrides only the position, and its
                // entry is removed.
                ApplicationControllerCenter.getInstance().terrainApplicationController().getPlayerBornPosition(ref position, ref euler, roleData.uniqueID, roleData.groupID, curIsCity, teamMemberList, fightRoles, npcRoles);
                Vector3 cachePosition;
                if(dicPlayerPositionInQueue.TryGetValue(roleData.uniqueID, out cachePosition))
                {
                    position = cachePosition;
                    dicPlayerPositionInQueue.Remove(roleData.uniqueID);
                }

                addPlayer.setFollowsInitPosition(position);
                addPlayer.setInitPosition3(position);

                // Only free-walk city scenes apply the looked-up rotation; the other scene types
                // keep the facing set above.
                if (BaseCopyConfigData.isFreeWalkCity(nSceneType))
                {
                    addPlayer.turnRealDirectionByRotation(euler);
                }
				
                // add player
                if (m_cachedAddPlayerDict.ContainsKey(roleData.uniqueID))
                {
                    m_cachedAddPlayerDict[roleData.uniqueID] = addPlayer;
                }
                else
                {
                    m_cachedAddPlayerDict.Add(roleData.uniqueID, addPlayer);
                }
                if (!m_cachedPlayerList.Contains(roleData.uniqueID))
                {
                    m_cachedPlayerList.Add(roleData.uniqueID);
                }

                if (m_bInCity)
                {
                    // In a city, other players are hidden when the local settings forbid showing
                    // them, except in JJC, expedition and ship scenes.
                    if (nSceneType != BaseCopyConfigData.TYPE_JJC && nSceneType != BaseCopyConfigData.TYPE_EXPEDITION && nSceneType != BaseCopyConfigData.TYPE_SHIP && !ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowOtherPlayer())
                    {
                        addPlayer.hideVisual();
                    }
                    syncCachedPlayerMoves(roleData.uniqueID);

                    // The entry was set to addPlayer just above, so a new-coming player is hidden
                    // right after placement.
                    if (m_newComingPlayer.ContainsKey(roleData.uniqueID) && null != m_newComingPlayer[roleData.uniqueID])
                    {
                        m_newComingPlayer[roleData.uniqueID].hide();
                    }
                }
            }
		}
		/// <summary>
		/// In JJC, expedition and ship scenes, a removal is ignored while the battle controller
		/// still holds a player with that id. Otherwise it tears down the uid and drops any re-add
		/// snapshot, so processReAddCachePlayers will not bring the player back.
		/// </summary>
		protected void onRemovePlayerInner(int roleId)
		{
			if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_JJC ||
			    ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_EXPEDITION ||
			    ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_SHIP)
			{
				if (null != ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(roleId))
				{
					return;
				}
			}

			removeSpecitiedPlayerByUID(roleId);

			if (m_cachedReAddPlayerDataMap.ContainsKey(roleId))
			{
				if (m_cachedReAddPlayerIdList.Contains(roleId))
				{
					m_cachedReAddPlayerIdList.Remove(roleId);
				}

				m_cachedReAddPlayerDataMap.Remove(roleId);
			}
		}

		/// <summary>
		/// Returns the cached treasure NPC for the id. Otherwise it builds an add request from the
		/// scene's treasure box point and runs it, and returns the NPC only if that add put it into
		/// m_treasureNPCs. Null comes back when no box point matches.
		/// </summary>
		protected TreasureNPCObject getTreasureNPCObject(int npcID)
		{
			if (m_treasureNPCs.ContainsKey(npcID))
			{
				return m_treasureNPCs[npcID];
			}

			AddNPCVO addNPC = new AddNPCVO();
			addNPC.transform = getTreasureBoxTransformByBoxID(npcID);
			if (addNPC.transform == null)
			{
				return null;
			}
			addNPC.npcId = npcID;
			addNPC.sceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
			onAddNPC(addNPC);
			if (m_treasureNPCs.ContainsKey(npcID))
			{
				return m_treasureNPCs[npcID];
			}
			return null;
		}

		/// <summary>
		/// Scans the current scene's treasure box points for one whose name parses to boxID; every
		/// point name must be an integer string, or int.Parse throws FormatException. Returns null
		/// without a scene config or a match.
		/// </summary>
		protected Transform getTreasureBoxTransformByBoxID(int boxID)
		{
			SceneConfig sceneConfig = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneConfig();
            if (null == sceneConfig)
				return null;
			int treasurePointNum = sceneConfig.treasureBoxPoints.Count;
			for (int i = 0; i < treasurePointNum; i ++)
			{
				Transform treasureBox = sceneConfig.treasureBoxPoints[i];
				if (boxID == int.Parse(treasureBox.name))
					return treasureBox;
			}
			return null;
		}

		/// <summary>
		/// Only forgets the references; the NPC objects are neither hidden nor destroyed here.
		/// </summary>
		protected void cleanAllTreasureNPCObject()
		{
			m_treasureNPCs.Clear();
		}

		protected void hideAllTreasureNPCObject()
		{
			foreach(TreasureNPCObject npc in m_treasureNPCs.Values)
			{
				npc.hide();
			}
		}

		/// <summary>
		/// Does nothing for an unknown NPC id. Treasure, once-treasure and head-effect NPCs are
		/// also dropped when their config scene is not the current scene. A created NPC is
		/// positioned, parented under the terrain, registered as static and given city or copy
		/// state.
		/// </summary>
		protected void onAddNPCInner(int npcId, int nSceneType, AddNPCVO vo)
		{
			NPCConfigData cfg = (NPCConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_TYPE_NPC, npcId);
			if (cfg == null)
			{
				return;
			}

			if (cfg.getType() == NPCConfigData.TYPE_TREASURE || cfg.getType() == NPCConfigData.TYPE_ONCE_TREASURE || cfg.getType() == NPCConfigData.NPC_TYPE_HEAD_EFFECT)
			{
				// 这种npc得是要当前场景的
				if (cfg.getSceneId() != ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
				{
					return;
				}
			}

			ISceneNPCObject sceneNPC = null;
            // For the expedition box id no object is created here: sceneNPC stays null whether or
            // not a box already exists.
            if (vo.npcId == GameCommonInfo.EXPEDITION_BOX_ID)
            {
                //  如果已经有了远征宝箱，则不需要再加了
                if (null != m_expeditionOperator.expeditionBox)
                {
                    sceneNPC = null;
                }
            }
			else
            {
                sceneNPC = ApplicationControllerCenter.getInstance().playerApplicationController().createNPC(npcId);
            }
			if (sceneNPC != null)
			{
				if (sceneNPC is TreasureNPCObject)
				{
					int key = npcId;
					// Dictionary.Add throws ArgumentException if the id is already present;
					// getTreasureNPCObject checks the map before adding.
					m_treasureNPCs.Add(key, sceneNPC as TreasureNPCObject);
					(sceneNPC as TreasureNPCObject).initShow();
				}

				// Position comes first from the transform, with its rotation; next from
				// vo.position unless its x is positive infinity, which means none; last from the
				// NPC's own position.
				if (null != vo.transform)
				{
					sceneNPC.setPosition(vo.transform.position);
					sceneNPC.setRotation(vo.transform.localEulerAngles);
					onAddNewNPCSuccess(cfg, vo.transform.position, vo.transform.position, vo.transform.localEulerAngles);
				}
				else if (vo.position.x != float.PositiveInfinity)
				{
					sceneNPC.setPosition(vo.position);
					onAddNewNPCSuccess(cfg, vo.position, vo.position, Vector3.zero);
				}
				else
				{
					onAddNewNPCSuccess(cfg, sceneNPC.getPosition(), sceneNPC.getPosition(), Vector3.zero);
				}

				GameObject terrain = ApplicationControllerCenter.getInstance().terrainApplicationController().getTerrain();
				if (null != terrain)
				{
					// Parenting under the terrain keeps the NPC with the terrain object in the
					// hierarchy.
					sceneNPC.getVisualObject().transform.parent = terrain.transform;
				}
				ApplicationControllerCenter.getInstance().terrainApplicationController().addStaticNPC(sceneNPC);
				if (m_bInCity)
				{
					processCommonSingleCityNPCState(sceneNPC);
				}
				else
				{
					processSingleCopyNPCState(sceneNPC);
				}
			}
		}

        /// <summary>
        /// Players are processed before NPCs; completely also discards entries appended while
        /// replaying.
        /// </summary>
        protected void processCacheDatas(bool completely = false)
        {
            processCachePlayerDatas(completely);
            processCacheNPCDatas(completely);
        }

        /// <summary>
        /// Removals run before adds, so a uid removed and re-added in one batch ends up present.
        /// The count is taken up front. For example, with 3 queued and 1 appended during replay,
        /// RemoveRange(0, 3) keeps the new one unless completely is true.
        /// </summary>
        protected void processCachePlayerDatas(bool completely)
        {
            if (m_cachedRemovePlayerIdList.Count > 0)
            {
                int count = m_cachedRemovePlayerIdList.Count;
                for (int i = 0; i < count; ++i)
                {
                    onRemovePlayerInner(m_cachedRemovePlayerIdList[i]);
                }

                if (completely)
                {
                    m_cachedRemovePlayerIdList.Clear();
                }
                else
                {
                    m_cachedRemovePlayerIdList.RemoveRange(0, count);
                }
            }

            if (m_cachedAddPlayerDataList.Count > 0)
            {
                int count = m_cachedAddPlayerDataList.Count;
                for (int i = 0; i < count; ++i)
                {
                    // Replayed adds use the current scene type and move type and are never flagged
                    // as new-coming.
                    onAddPlayerInner(m_cachedAddPlayerDataList[i].roleData, m_curSceneType, m_curSceneMoveType, m_cachedAddPlayerDataList[i].position);
                }

                if (completely)
                {
                    m_cachedAddPlayerDataList.Clear();
                }
                else
                {
                    m_cachedAddPlayerDataList.RemoveRange(0, count);
                }
            }
        }

        protected void processCacheNPCDatas(bool completely)
        {
            if (m_cachedAddNPCDataList.Count > 0)
            {
                int count = m_cachedAddNPCDataList.Count;
                for (int i = 0; i < count; ++i)
                {
                    onAddNPCInner(m_cachedAddNPCDataList[i].npcId, m_curSceneType, m_cachedAddNPCDataList[i]);
                }

                if (completely)
                {
                    m_cachedAddNPCDataList.Clear();
                }
                else
                {
                    m_cachedAddNPCDataList.RemoveRange(0, count);
                }
            }
        }

        /// <summary>
        /// Each listed id is re-added from its snapshot, and the snapshot is removed as it is used.
        /// Ids whose snapshot is gone are skipped: either onRemovePlayerInner dropped it or an
        /// earlier duplicate in the list already used it. The list is cleared afterwards.
        /// </summary>
        protected void processReAddCachePlayers()
        {
            if (m_cachedReAddPlayerIdList.Count > 0)
            {
                AddPlayerVO vo = null;
                int count = m_cachedReAddPlayerIdList.Count;
                for (int i = 0; i < count; ++i)
                {
                    vo = null;

                    if (m_cachedReAddPlayerDataMap.ContainsKey(m_cachedReAddPlayerIdList[i]))
                    {
                        vo = m_cachedReAddPlayerDataMap[m_cachedReAddPlayerIdList[i]];
                        m_cachedReAddPlayerDataMap.Remove(m_cachedReAddPlayerIdList[i]);
                    }

                    if (vo != null)
                    {
                        onAddPlayerInner(vo.roleData, m_curSceneType, m_curSceneMoveType, vo.position);
                    }
                }
                m_cachedReAddPlayerIdList.Clear();
            }
        }
#endregion

#region other functions

		// remove cached players
		protected void removeAllSpecitiedPlayers(bool cache = false)
		{
			// Destroys every listed player still in the dictionary and then clears the dictionary,
			// list and data map. With cache set, each player's role data and current position are
			// saved first for processReAddCachePlayers.
			AddPlayerVO vo = null;
			IPlayer player = null;
			int count = m_cachedPlayerList.Count;
			for (int i = 0; i < count; ++i)
			{
				// 如果已经被移除了
				if (!m_cachedAddPlayerDict.ContainsKey(m_cachedPlayerList[i]))
				{
					continue;
				}

				player = m_cachedAddPlayerDict[m_cachedPlayerList[i]];

				if (cache)
				{
					vo = new AddPlayerVO();
					vo.roleData = player.getRoleData();
					vo.position = player.getPosition3();
					// The id list may get duplicates, but the map keeps one snapshot per uid, so
					// the player is re-added once.
					m_cachedReAddPlayerIdList.Add(vo.roleData.uniqueID);
					if (!m_cachedReAddPlayerDataMap.ContainsKey(vo.roleData.uniqueID))
					{
						m_cachedReAddPlayerDataMap.Add(vo.roleData.uniqueID, vo);
					}
					else
					{
						m_cachedReAddPlayerDataMap[vo.roleData.uniqueID] = vo;
					}
				}
				removeSpecitiedPlayer(player);
			}

			m_cachedAddPlayerDict.Clear();
			m_cachedPlayerList.Clear();
			m_cachedPlayerDataMap.Clear();
		}

		// 加人
		private void addSpecitiedPlayer(IPlayer player, int nSceneType)
		{
			// The condition tests the new player's scene type against copy but the mediator's
			// current scene type against JJC, expedition and ship. Players outside those get no
			// collision and terrain registration, and only city, island and gang scenes allow
			// clicking them.
			if (nSceneType != BaseCopyConfigData.TYPE_COPY && m_curSceneType != BaseCopyConfigData.TYPE_JJC && m_curSceneType != BaseCopyConfigData.TYPE_EXPEDITION && m_curSceneType != BaseCopyConfigData.TYPE_SHIP)
			{
				player.setEnableCollide(false);
				player.setEnableMouseClick(nSceneType == BaseCopyConfigData.TYPE_CITY || nSceneType == BaseCopyConfigData.TYPE_COPY_ISLAND || nSceneType == BaseCopyConfigData.TYPE_GANG);
				player.setInCity();

				ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(player);
			}
			else
			{
				// Battle players collide, cannot be clicked and are registered with the battle
				// controller.
				player.setEnableCollide(true);
				player.setEnableMouseClick(false);
				player.setInCopy();

				ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player, false);

                BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();

				// In team PVP every player gets the custom hide and name distances.
				if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
				{
					player.setCustomHideDistance(BattleStateDefine.CUSTOM_PLAYER_HIDE_DISTANCE, BattleStateDefine.CUSTOM_PLAYER_SHOW_NAME_DISTANCE);
				}
				else
				{
					if (nSceneType == BaseCopyConfigData.TYPE_COPY)
					{
						// In a copy, other players get AI only in the operate copy types.
						if (player.getRoleData().uniqueID != GameCommonInfo.MY_UID)
						{
							int copyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
							if (copyType == CopyConfigData.COPY_TYPE_COPY_OPERATE ||
							    copyType == CopyConfigData.COPY_TYPE_OPERA_MASK_OPERATE)
							{
								ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
							}
						}
					}
					else if (m_curSceneType == BaseCopyConfigData.TYPE_JJC || m_curSceneType == BaseCopyConfigData.TYPE_EXPEDITION || m_curSceneType == BaseCopyConfigData.TYPE_SHIP)
					{
						// 如果是竞技场的话，
						if (player.getRoleData().groupID == 2)
						{
							player.setCustomHideDistance(BattleStateDefine.CUSTOM_PLAYER_HIDE_DISTANCE, BattleStateDefine.CUSTOM_PLAYER_SHOW_NAME_DISTANCE);
							// 如果他是要创建他身上的AI
							ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
						}
					}
				}

                if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE ||
					battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
				{
					// In team battles a fighter with a negative id also gets an AI.
					if (player.getFighter().getID() < 0)
					{
						ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
					}
				}
			}
		}

		/// <summary>
		/// Removes only the data entry, which is enough to make a pending async creation discard
		/// its object.
		/// </summary>
		private void removeSpecitiedPlayerData(int uid)
		{
			if (m_cachedPlayerDataMap.ContainsKey(uid))
			{
				m_cachedPlayerDataMap.Remove(uid);
			}
		}

		/// <summary>
		/// Clears the uid from the new-coming map, the data map and the player dictionary,
		/// destroying a non-null object. The uid stays in m_cachedPlayerList, and
		/// removeAllSpecitiedPlayers skips it because the dictionary no longer holds it.
		/// </summary>
		private void removeSpecitiedPlayerByUID(int uid)
		{
			if (m_newComingPlayer.ContainsKey(uid))
			{
				m_newComingPlayer.Remove(uid);
			}
			
			if (m_cachedPlayerDataMap.ContainsKey(uid))
			{
				m_cachedPlayerDataMap.Remove(uid);
			}
			
			if (m_cachedAddPlayerDict.ContainsKey(uid))
			{
				if (m_cachedAddPlayerDict[uid] != null)
				{
					removeSpecitiedPlayer(m_cachedAddPlayerDict[uid]);
				}
				m_cachedAddPlayerDict.Remove(uid);
			}
		}

		/// <summary>
		/// Detaches the player from role data, city and battle AI, terrain, timer and battle by
		/// uid; destroyPlayer runs last, after every controller has dropped its reference.
		/// </summary>
		private void removeSpecitiedPlayer(IPlayer player)
		{
			ApplicationControllerCenter.getInstance().roleDataApplicationController().removeRoleData(player.getRoleData());

			ApplicationControllerCenter.getInstance().aiApplicationController().destroyCityAI(player);
			ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(player.getFighter());

			ApplicationControllerCenter.getInstance().terrainApplicationController().removePlayer(player);
			ApplicationControllerCenter.getInstance().timerController.removePlayer(player);
			ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(player.getRoleData().uniqueID);
			ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player);
		}
		
		protected void addEvent()
		{
			
		}
#endregion

        #region ITerrainApplicationControllerEventListener implementation
        /// <summary>
        /// When changeType is not None, only the island distance viewers and the success
        /// notification are handled, and the method returns before caches are replayed. A full
        /// entry clears the timer listener, treasure and NPC maps, replays queued players and NPCs,
        /// processes city data and requests progress data.
        /// </summary>
        public void onEnterCity(SceneConfigData config, CommonEnumDefine.SceneChangeType changeType)
        {
            // 可以了兴许可以自动挂机了
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CONTINUE_AUTO_FIGHT, false);

            // 进入了城镇，可以显示npc和人物状态了
            sendNotification("PLAYER_ON_ENTER_CITY_UI_NOTI", null);

            if (changeType != CommonEnumDefine.SceneChangeType.None)
            {
                if (((BaseCopyConfigData)config).getType() == BaseCopyConfigData.TYPE_COPY_ISLAND && ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == 0)
                {
                    // 显示距离
                    DistanceViewerManagerCenter.instance.showDistanceViewers();
                }
                sendNotification("ENTER_CITY_SUCCESS", config);
                return;
            }

            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
            cleanAllTreasureNPCObject();


            sendNotification("REFRESH_MAGIC_BOX_LIST");

            this.SendNotification("GET_ONCE_BOX_LIST_DO");

            if (config.getSceneType() == BaseCopyConfigData.TYPE_SEA)
            {
                //是否开启了捡瓶子
                bool isSysOpenPickBottle = AppCC.instance.myPlayerController.isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_Bottle);
                if (isSysOpenPickBottle)
                    this.SendNotification("GET_BOTTLE_DO");
            }


            m_hidenNPCList.Clear();
            clearNPCsMap();

            // false keeps any entries queued during the replay for the next pass.
            processCacheDatas(false);
            processCityDatas(config);

            sendNotification("ENTER_CITY_SUCCESS", config);

			// 如果后续有操作的话，就不跳场景了，自己操作完后，再自己跳

			int nextSceneBuilding = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING);
			int nextSceneCG = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_SCENE_CG);
			// While a next-scene building or CG is pending, the sea and gang progress requests are
			// skipped.
			if (nextSceneBuilding > 0 || nextSceneCG > 0)
			{

			}
			else
			{
				int sceneType = config.getSceneType();

				// 取得进度
				if (!GameCommonInfo.bGameEditor)
				{
					if (sceneType == BaseCopyConfigData.TYPE_CITY || sceneType == BaseCopyConfigData.TYPE_COPY_ISLAND)
						this.SendNotification("GET_SEA_PROGRESS_DO");

					if (sceneType == BaseCopyConfigData.TYPE_GANG)
						this.SendNotification("GET_GANG_MEMBER_AVATAR_DO");
				}
			}
            // This copy progress request is sent on every full entry, whatever the branch above
            // decided.
            this.SendNotification("GET_COPY_PROGRESS_DO", CopyBagConfigData.XIN_SHOU_SHI_LIAN);
        }
		
        /// <summary>
        /// Records the scene being left, and for city or sea also as the last city-or-sea scene.
        /// When changeType is not None, only the island distance viewers are hidden and nothing is
        /// torn down. Otherwise it picks which battle caches to release, saves or resets scene
        /// positions, and removes every player without re-add snapshots.
        /// </summary>
        public void onLeaveCity(SceneConfigData config, SceneConfigData configGoto, CopyConfigData copyGoto, CommonEnumDefine.SceneChangeType changeType)
        {
            // 如果离开的是城镇
            if (config.getSceneType() != 9)
            {
                m_lastSceneVO.sceneId = config.getId();
                m_lastSceneVO.buildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
                m_lastSceneVO.landingId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId();
                // The landing index is kept only when a landing id is set; otherwise 0 is stored.
                m_lastSceneVO.landingIndex = m_lastSceneVO.landingId != 0 ? ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingIndex() : 0;
                if (config.getSceneType() == BaseCopyConfigData.TYPE_CITY || config.getSceneType() == BaseCopyConfigData.TYPE_SEA)
                {
                    m_lastCityOrSeaVO.sceneId = m_lastSceneVO.sceneId;
                    m_lastCityOrSeaVO.buildingType = m_lastSceneVO.buildingType;
                    m_lastCityOrSeaVO.landingId = m_lastSceneVO.landingId;
                    m_lastCityOrSeaVO.landingIndex = m_lastSceneVO.landingIndex;
                }
            }
			

            if (changeType != CommonEnumDefine.SceneChangeType.None)
            {
                // 是选服的话不移除
                if (((BaseCopyConfigData)config).getType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                {
                    // 隐藏距离
                    DistanceViewerManagerCenter.instance.hideDistanceViewers();
                }
                return;
            }

            if (config != null)
            {
                // 判断走的是否为赛季最新源
                bool bVersionNew = false;
                // The move counts as new when leaving type 3 for a scene with no copy or for a
                // copy on another island. Leaving JJC, expedition or ship, or leaving city value 2
                // with no copy, also counts. A new move removes all battle caches; any other move
                // only releases combined skinned meshes.
                if (((BaseCopyConfigData)config).getType() == 3)
                {
                    if (copyGoto == null && configGoto != null)
                        bVersionNew = true;
                    else if (copyGoto != null && copyGoto.getIslandID() != config.getSceneValue())
                        bVersionNew = true;
                }
                else if (((BaseCopyConfigData)config).getType() == BaseCopyConfigData.TYPE_JJC || ((BaseCopyConfigData)config).getType() == BaseCopyConfigData.TYPE_EXPEDITION || ((BaseCopyConfigData)config).getType() == BaseCopyConfigData.TYPE_SHIP)
                {
                    bVersionNew = true;
                }  
				else if (((BaseCopyConfigData)config).getType() == BaseCopyConfigData.TYPE_CITY && config.getSceneValue() == 2  && copyGoto == null)//从战斗切换到了主画面
                {
                    bVersionNew = true;
                }

                if (bVersionNew)
                    CacheManager.instance.removeAllBattleCache();
                else
                    CombinSkinnedMesh.instance.Release();
            }

            //根据离开地图类型判断是否移除能保留角色被代码销毁所引发的相关缓存
            if (config.getSceneType() == BaseCopyConfigData.TYPE_SEA ||
                config.getSceneType() == 5 ||
                config.getSceneType() == BaseCopyConfigData.TYPE_CITY ||
                config.getSceneType() == BaseCopyConfigData.TYPE_GANG ||
                config.getSceneType() == BaseCopyConfigData.TYPE_JJC ||
			    config.getSceneType() == BaseCopyConfigData.TYPE_EXPEDITION)
            {
                if (config.getSceneType() == BaseCopyConfigData.TYPE_CITY)
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LAST_CITY_ID, config.getSceneValue());

                int buildingType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType();
                Vector3 position = Vector3.zero;
                Vector3 euler = Vector3.zero;
                bool bNotSaveCurrentPostition = false;
                IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                int myplayerSceneType = -1;
                if (player != null)
                {
                    // Only outside a building, and only when going to another scene or copy, may
                    // processLeaveCityPosition supply the saved position. If it returns false, the
                    // player's current position is saved instead, with a zero rotation unless that
                    // call set one.
                    if (buildingType <= 0)
                    {
                        if (configGoto != null || copyGoto != null)
                        {
                            // 跳岛或者去战斗，保存登录位置
                            if (processLeaveCityPosition(config, configGoto, copyGoto, ref position, ref euler))
                            {
                                bNotSaveCurrentPostition = true;
                            }
                        }
                    }
                    if (!bNotSaveCurrentPostition)
                    {
                        position = player.getPosition3();
                    }
                    myplayerSceneType = player.getPlayerSceneType();
                }
                // With no local player the saved position is zero and the player scene type is -1.
                saveScenePosition(config.getId(), config.getSceneType(), 0, position, euler, buildingType, myplayerSceneType);
            }
            else if (config.getSceneType() == 3 && configGoto != null)
            {
                // 跳转到别的海域时，重置原海域的位置信息
                IsLandBagConfigData isLandBag = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ISLAND_DATA_TABLE, config.getSceneValue()) as IsLandBagConfigData;
                if (isLandBag != null)
                {
                    SeaBagConfigData seaBag = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SEA_BAG, isLandBag.getSeaBagID()) as SeaBagConfigData;
                    if (seaBag != null)
                    {
                        if (configGoto.getId() != seaBag.getSceneID())
                        {
                            resetScenePosition(seaBag.getSceneID(), BaseCopyConfigData.TYPE_COPY_ISLAND, 0);
                        }
                    }
                }
            }

            // 跳转场景判断用
            // 地图类型会变化
            if (configGoto != null && configGoto.getSceneType() == BaseCopyConfigData.TYPE_GANG && config != null)
                resetScenePosition(config.getId(), config.getSceneType(), 0);


            stopFindPath(true);
            // cache stays false here, so players are destroyed without re-add snapshots.
            removeAllSpecitiedPlayers();
            clearMagicEffects();
            m_npcFindMap.Clear();
            ApplicationControllerCenter.getInstance().terrainApplicationController().clearLandingNPCs();
        }
        #endregion
    }
}
