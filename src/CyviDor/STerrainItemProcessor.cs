/*
 * Builds, tracks and tears down the NPCs and monsters of a game scene, and places the local player
 * when a scene, a scene part or a building is entered. processEnterScene stores the copy and scene
 * config, builds one character set per scene part in m_partCharacterMap, and places the player.
 * processEnterCopyPart or processEnterCityPart then copies one part's set into the current lists
 * and registers it with the terrain or battle controller. Characters gated by display or show-time
 * conditions wait in back and wait lists until tryProcessAddTerrainItem promotes them. Entering a
 * building switches the list getters to a separately cached set, and processLeaveScene destroys
 * every character and empties every map.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using UnityEngine;
	using com.bridano.v2.character;
	using com.bridano.v2.copy;

	/// <summary>
	/// Holds the character state for one loaded scene at a time. Players created here receive this
	/// object through showTime(this), and onPlayerShowTimeComplete finishes their activation.
	/// </summary>
	public class STerrainItemProcessor : IFightPlayerCloserEventListener, IPlayerShowTimeEventListener
	{
		/// <summary>
		/// NPC players of the scene part currently entered. It is refilled from m_partCharacterMap
		/// on each part entry and also grows when tryProcessAddTerrainItem or initNpcsInScene adds
		/// players.
		/// </summary>
		protected List<IPlayer> m_npcPlayerList = new List<IPlayer>();
		/// <summary>
		/// Monsters of the current part that are alive or waiting. Dead monsters from a part's
		/// cached set are skipped when the part is entered.
		/// </summary>
		protected List<IPlayer> m_monstersList = new List<IPlayer>();
		/// <summary>
		/// Static scene NPC objects of the current part, kept sorted by NPC config ID after each
		/// part entry.
		/// </summary>
		protected List<ISceneNPCObject> m_staticNpcList = new List<ISceneNPCObject>();
		
		/// <summary>
		/// Copy or scene config of the scene being processed. Several methods dereference it
		/// without a null check, so processEnterScene or processEnterSubCopy must run before them.
		/// </summary>
		protected BaseCopyConfigData m_currentCopyConfigData;
		protected ScenePartConfigData m_currentScenePart;
		/// <summary>
		/// True when the current config type is not TYPE_COPY. It decides whether characters go to
		/// the terrain controller (city) or the battle controller (copy), and it is set before any
		/// character is built.
		/// </summary>
		protected bool m_isInCity;
		protected SceneConfig m_currentSceneConfig;
		/// <summary>
		/// Character sets per scene part, keyed by partIndex. Each set keeps every player built for
		/// that part across part changes. Only processLeaveScene destroys those players, and
		/// initMonstersAndNpcsInScene only empties the map.
		/// </summary>
		protected Dictionary<int, STerrainPartCharacterInfo> m_partCharacterMap = new Dictionary<int, STerrainPartCharacterInfo>();
		
		/// <summary>
		/// Characters of the building the player is in. They are filled by processEnterBuilding and
		/// emptied on leaving.
		/// </summary>
		protected List<IPlayer> m_buildingNpcPlayerList = new List<IPlayer>();
		protected List<ISceneNPCObject> m_buildingStaticNpcList = new List<ISceneNPCObject>();
		protected List<IPlayer> m_buildingMonsterList = new List<IPlayer>();
		/// <summary>
		/// Non-null only while the player is inside a building. The list getters and lookups then
		/// read the building lists instead of the scene lists.
		/// </summary>
		protected SceneBuildingConfig m_currentBuildingConfig;
		/// <summary>
		/// Building character sets keyed by the building type as an int. A set is built on the
		/// first entry and reused on later entries until processLeaveScene.
		/// </summary>
		protected Dictionary<int, STerrainPartCharacterInfo> m_buildingCharacterMap = new Dictionary<int, STerrainPartCharacterInfo>();
		/// <summary>
		/// Building points of the current city scene keyed by point type. Only the first point of
		/// each type is kept, and its transform is where the player reappears on leaving that
		/// building.
		/// </summary>
		protected Dictionary<int, SceneBuildingPoint> m_buildingPointMap = new Dictionary<int, SceneBuildingPoint>();
		
		#region copy config items execute
		public ScenePartConfigData getCurrentScenePart()
		{
			return m_currentScenePart;
		}		
		public void initAllMonsterListByCopy(BaseCopyConfigData copy)
		{	
		}
		
		public void addNPCCopyItem(CopyItemConfig item)
		{
		}
		/// <summary>
		/// Registers the player with the battle controller as a non-main player. Drop, box and
		/// other role types all reach the same addPlayer(player, false) call.
		/// </summary>
		public void addMonsterPlayer2Battle(IPlayer player)
		{
			if (player.getRoleData().getType() == RoleData.RoleType.TYPE_DROP)
			{
				ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player,false);
			}
			else if (player.getRoleData().getType() == RoleData.RoleType.TYPE_BOX)
			{
				ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player,false);
			}
			else
			{
				ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player,false);
			}		
		}
		public IPlayer createMonsterCopyItemOnly(CopyItemConfig item,List<IPlayer> list, bool loadGrowID = false)
		{
			return null;
		}
		/// <summary>
		/// Destroys each player in the list: it removes the player from the battle, terrain and
		/// timer controllers, then destroys it. The list itself keeps its entries, so the caller
		/// must clear or drop it. Null entries are skipped.
		/// </summary>
		protected void removeNPCList(List<IPlayer> npcs)
		{
			if (npcs.Count <= 0)
				return;
			
			IPlayer player = null;
			int nNPCCount = npcs.Count;
			// Walks from the end, but nothing is removed here, so the order has no effect on which
			// players are processed.
			for (int i = nNPCCount-1; i >= 0; i--)
			{
				player = npcs[i];
				if (player == null)
					continue;
				
				ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(player.getFighter().getID());
				ApplicationControllerCenter.getInstance().terrainApplicationController().removePlayer(player);
				ApplicationControllerCenter.getInstance().timerController.removePlayer(player);
				ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(player,false);
			}
		}
		/// <summary>
		/// Disposes every non-null static NPC object in the list. As with removeNPCList, the list
		/// entries are not removed.
		/// </summary>
		protected void removeStaticNPCList(List<ISceneNPCObject> npcs)
		{
			if (npcs.Count <= 0)
				return;
			
			ISceneNPCObject npcObj = null;
			int nNPCCount = npcs.Count;
			for (int i = 0; i < nNPCCount; ++i)
			{
				npcObj = npcs[i];
				if (npcObj == null)
					continue;
				
				npcs[i].dispose();
			}
		}
		/// <summary>
		/// Destroys the players of every list in every cached part set, whether active, waiting or
		/// still behind a display condition. The current lists are not cleared here.
		/// </summary>
		public void removeAllSceneNPCs()
		{
			if (m_partCharacterMap.Count > 0)
			{
				foreach (STerrainPartCharacterInfo info in m_partCharacterMap.Values)
				{
					removeNPCList(info.npcList);
					removeNPCList(info.monsterList);
					removeNPCList(info.backMonsterList);
					removeNPCList(info.backNpcList);
					removeNPCList(info.waitMonsterList);
					removeNPCList(info.waitNpcList);
					removeStaticNPCList(info.staticNpcList);
				}
			}
		}
		/// <summary>
		/// Same teardown as removeAllSceneNPCs, applied to the cached building sets.
		/// </summary>
		public void removeAllBuildingNPCs()
		{
			if (m_buildingCharacterMap.Count > 0)
			{
				foreach (STerrainPartCharacterInfo info in m_buildingCharacterMap.Values)
				{
					removeNPCList(info.npcList);
					removeNPCList(info.monsterList);
					removeNPCList(info.backMonsterList);
					removeNPCList(info.backNpcList);
					removeNPCList(info.waitMonsterList);
					removeNPCList(info.waitNpcList);
					removeStaticNPCList(info.staticNpcList);
				}
			}
		}
		/// <summary>
		/// Drops the first current monster whose fighter ID matches. It stops right after RemoveAt,
		/// so the cached count cannot run past the shortened list. The player is neither destroyed
		/// nor removed from its part set.
		/// </summary>
		public void removeMonsterItemByID(int id)
		{
			if (m_monstersList.Count <= 0)
				return;
			
			for (int i = 0, nCount = m_monstersList.Count; i < nCount; i++)
			{
				// Entries without a fighter cannot be matched by ID and are passed over.
				if (m_monstersList[i].getFighter() == null)
					continue;
				
				if (m_monstersList[i].getFighter().getID() == id)
				{
					m_monstersList.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// Same single-match removal as removeMonsterItemByID, applied to the current NPC player
		/// list.
		/// </summary>
		public void removeNPCItemByID(int id)
		{
			if (m_npcPlayerList.Count <= 0)
				return;
			
			for (int i = 0, nCount = m_npcPlayerList.Count; i < nCount; i++)
			{
				if (m_npcPlayerList[i].getFighter() == null)
					continue;
				
				if (m_npcPlayerList[i].getFighter().getID() == id)
				{
					m_npcPlayerList.RemoveAt(i);
					break;
				}
			}
		}
		/// <summary>
		/// Adds the object only if the list does not already hold it, so repeated calls keep one
		/// entry.
		/// </summary>
		public void addStaticNPC(ISceneNPCObject npc)
		{
			if (!m_staticNpcList.Contains(npc))
			{
				m_staticNpcList.Add(npc);
			}
		}
		public void removeStaticNPC(ISceneNPCObject npc)
		{
			if (m_staticNpcList.Contains(npc))
			{
				m_staticNpcList.Remove(npc);
			}
		}
		/// <summary>
		/// Returns the live list field, not a copy: the building list while inside a building,
		/// otherwise the scene list. Changes made by the caller affect this processor's state.
		/// </summary>
		public List<IPlayer> getMonsterList()
		{
			if (m_currentBuildingConfig != null)
				return m_buildingMonsterList;
			
			return m_monstersList;
		}
		public List<IPlayer> getNPCList()
		{
			if (m_currentBuildingConfig != null)
				return m_buildingNpcPlayerList;
			
			return m_npcPlayerList;
		}
		public List<ISceneNPCObject> getStaticNPCList()
		{
			if (m_currentBuildingConfig != null)
				return m_buildingStaticNpcList;
			
			return m_staticNpcList;
		}
		/// <summary>
		/// Linear search by NPC config ID in the building or scene NPC list, whichever is active.
		/// It returns the first match, or null when none matches or the list is empty.
		/// </summary>
		public IPlayer getNPC(int npcId)
		{
			int nCount = 0;
			int i = 0;
			if (m_currentBuildingConfig != null)
			{
				nCount = m_buildingNpcPlayerList.Count;
				for (i = 0; i < nCount; i++)
				{
					if (m_buildingNpcPlayerList[i].getRoleData().getNpcID() == npcId)
					{
						return m_buildingNpcPlayerList[i];
					}
				}
			}
			else
			{
				nCount = m_npcPlayerList.Count;
				for (i = 0; i < nCount; i++)
				{
					if (m_npcPlayerList[i].getRoleData().getNpcID() == npcId)
					{
						return m_npcPlayerList[i];
					}
				}
			}
			
			
			
			return null;
		}
		
		/// <summary>
		/// Same search as getNPC, matched on the role's uniqueID instead of its NPC config ID.
		/// </summary>
		public IPlayer getNPCByUID(int uid)
		{
			int nCount = 0;
			int i = 0;
			if (m_currentBuildingConfig != null)
			{
				nCount = m_buildingNpcPlayerList.Count;
				for (i = 0; i < nCount; i++)
				{
					if (m_buildingNpcPlayerList[i].getRoleData().uniqueID == uid)
					{
						return m_buildingNpcPlayerList[i];
					}
				}
			}
			else
			{
				nCount = m_npcPlayerList.Count;
				for (i = 0; i < nCount; i++)
				{
					if (m_npcPlayerList[i].getRoleData().uniqueID == uid)
					{
						return m_npcPlayerList[i];
					}
				}
			}
			
			
			
			return null;
		}		
		/// <summary>
		/// Finds the first static NPC object with the given NPC ID in the active static list, or
		/// returns null.
		/// </summary>
		public ISceneNPCObject getStaticNPC(int npcId)
		{
			int nCount = 0;
			int i = 0;
			if (m_currentBuildingConfig != null)
			{
				nCount = m_buildingStaticNpcList.Count;
				for (i = 0; i < nCount; i++)
				{
					if (m_buildingStaticNpcList[i].getNPCID() == npcId)
					{
						return m_buildingStaticNpcList[i];
					}
				}
			}
			else
			{
				nCount = m_staticNpcList.Count;
				for (i = 0; i < nCount; i++)
				{
					if (m_staticNpcList[i].getNPCID() == npcId)
					{
						return m_staticNpcList[i];
					}
				}
			}
			
			
			
			return null;
		}
		
		/// <summary>
		/// Collects distinct first-city scene IDs reachable through the active static NPCs. An NPC
		/// counts only if its NPC config has type 98 and its function parameter names a CITY config
		/// with city type 0 and an up-scene of 0 or less. Duplicate scene IDs are added once. The
		/// two branches differ only in which static list they read.
		/// </summary>
		public List<int> getMainCitySceneIds()
		{
			List<int> sceneIds = new List<int>();
			int nCount = 0;
			int i = 0;
			NPCConfigData npcData = null;
			CityConfigData cityData = null;
			if (m_currentBuildingConfig != null)
			{
				nCount = m_buildingStaticNpcList.Count;
				for (i = 0; i < nCount; i++)
				{
					npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC, m_buildingStaticNpcList[i].getNPCID()) as NPCConfigData;
					if (npcData == null)
						continue;
					if (npcData.getType() != 98)
						continue;
					cityData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CITY, npcData.getNPCFuncParam()) as CityConfigData;
					if (cityData == null)
						continue;
					if (cityData.getCityType() != 0)
						continue;
					if (cityData.getUpScene() > 0)
						continue;
					if (sceneIds.Contains(cityData.getFirstCityScene()))
						continue;
					sceneIds.Add(cityData.getFirstCityScene());
				}
			}
			else
			{
				nCount = m_staticNpcList.Count;
				for (i = 0; i < nCount; i++)
				{
					npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC, m_staticNpcList[i].getNPCID()) as NPCConfigData;
					if (npcData == null)
						continue;
					if (npcData.getType() != 98)
						continue;
					cityData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CITY, npcData.getNPCFuncParam()) as CityConfigData;
					if (cityData == null)
						continue;
					if (cityData.getCityType() != 0)
						continue;
					if (cityData.getUpScene() > 0)
						continue;
					if (sceneIds.Contains(cityData.getFirstCityScene()))
						continue;
					sceneIds.Add(cityData.getFirstCityScene());
				}
			}
			
			return sceneIds;
		}
		
		/// <summary>
		/// Collects distinct SEA_BAG scene IDs from active static NPCs whose NPC config has type
		/// 97, using the NPC function parameter as the SEA_BAG config key. NPCs without NPC or sea
		/// bag config are skipped.
		/// </summary>
		public List<int> getSeaSceneIds()
		{
			List<int> sceneIds = new List<int>();
			int nCount = 0;
			int i = 0;
			NPCConfigData npcData = null;
			SeaBagConfigData seaBagData = null;
			if (m_currentBuildingConfig != null)
			{
				nCount = m_buildingStaticNpcList.Count;
				for (i = 0; i < nCount; i++)
				{
					npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC, m_buildingStaticNpcList[i].getNPCID()) as NPCConfigData;
					if (npcData == null)
						continue;
					if (npcData.getType() != 97)
						continue;
					seaBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SEA_BAG, npcData.getNPCFuncParam()) as SeaBagConfigData;
					if (seaBagData == null)
						continue;
					if (sceneIds.Contains(seaBagData.getSceneID()))
						continue;
					sceneIds.Add(seaBagData.getSceneID());
				}
			}
			else
			{
				nCount = m_staticNpcList.Count;
				for (i = 0; i < nCount; i++)
				{
					npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC, m_staticNpcList[i].getNPCID()) as NPCConfigData;
					if (npcData == null)
						continue;
					if (npcData.getType() != 97)
						continue;
					seaBagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SEA_BAG, npcData.getNPCFuncParam()) as SeaBagConfigData;
					if (seaBagData == null)
						continue;
					if (sceneIds.Contains(seaBagData.getSceneID()))
						continue;
					sceneIds.Add(seaBagData.getSceneID());
				}
			}
			
			return sceneIds;
		}
		#endregion
		/// <summary>
		/// Activates one scene part: it clears the current lists, positions and refills the local
		/// player as the part and copy type require, copies the part's cached characters into the
		/// current lists, then registers them with the terrain controller (city) or the battle
		/// controller (copy). The part's set must already exist in m_partCharacterMap, or the
		/// current lists stay empty.
		/// </summary>
		public void processEnterScenePartCommonInner(ScenePartConfigData part, bool directly)
		{
			// Only the current lists are emptied. The cached players remain in m_partCharacterMap
			// and can be re-added below.
			clearCurrentItemsList();
			
			m_currentScenePart = part;
			if (m_currentScenePart != null)
			{
				// A copy part inside a scene whose config type is not TYPE_COPY is treated as a
				// jump copy. This reads m_currentCopyConfigData without a null check, so a scene
				// must already have been entered.
				bool bInJumpCopy = m_currentScenePart is CopyPartConfigData;
				if (bInJumpCopy)
				{
					bInJumpCopy = (m_currentCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY);
				}

				bool bHasBronPoint = false;
				bool isShowTimeBorn = false;
				Vector3 position = Vector3.zero;
				Vector3 angle = Vector3.zero;
				
				// In the four team battle types no born point is taken from the part, so neither
				// bHasBronPoint nor isShowTimeBorn is set and the player keeps its position unless
				// the jump-copy branch moves it.
				if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
					|| ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
					|| ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
					|| ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
				{
					
				}
				else if (m_currentScenePart.showTimeScript != null)
				{
					// A part with a show-time script uses its show-time born transform; without
					// that transform nothing is set, and the locatePlayerOnStart branch is not
					// tried.
					if (m_currentScenePart.showTimeBornPosition != null)
					{
						isShowTimeBorn = true;
						bHasBronPoint = true;
						position = m_currentScenePart.showTimeBornPosition.position;
						angle = Vector3.zero;
					}
				}
				else if (m_currentScenePart.locatePlayerOnStart)
				{
					if (m_currentScenePart.getBornPosition(ref position, ref angle))
					{
						bHasBronPoint = true;
					}
				}
				
				IPlayer playerSelf = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				
				// In a jump copy the player is refilled to full HP and MP with SP 0, added to the
				// battle as the main player, placed at the show-time position or the terrain's
				// born position, and turned right. The terrain lookup runs even when the show-time
				// position is the one used.
				if (bInJumpCopy)
				{
					// getHP is written back as both the maximum and the current HP, which restores
					// the current value to the maximum.
					int healthPower_100_Pct = playerSelf.getRoleData().getHP();
					
					playerSelf.getRoleData().setHP(healthPower_100_Pct);
					playerSelf.getRoleData().setCurrentHP(healthPower_100_Pct);
					playerSelf.getRoleData().saveLastHP();
					playerSelf.getRoleData().setCurrentMP(playerSelf.getRoleData().getMP());
					playerSelf.getRoleData().setCurrentSP(0);
					
					playerSelf.getRoleData().resetCheckLostHP();
					
					playerSelf.setInCopy();
					ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(playerSelf,true);
					
					Vector3 playerBornPos = Vector3.zero;
					Vector3 playerBornAngles = Vector3.zero;
					ApplicationControllerCenter.getInstance().terrainApplicationController().getPlayerBornPosition(ref playerBornPos,ref playerBornAngles,playerSelf.getRoleData().uniqueID,playerSelf.getRoleData().groupID,false,null,null,null);
					playerSelf.setInitPosition3(isShowTimeBorn? position : playerBornPos, true, false);
					playerSelf.turnRight();
				}			
				else if (bHasBronPoint)
				{
					playerSelf.setInitPosition3(position, true, false);
					
					// Only free-walk city scene types take the born rotation; otherwise the player
					// keeps its facing.
					if (BaseCopyConfigData.isFreeWalkCity(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType()))
						playerSelf.turnRealDirectionByRotation(angle);
					
					ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();
				}

				// For a world-boss copy outside a single-player team battle, the local player is
				// refilled, its fighter is reset and the player is hidden.
				if (m_currentCopyConfigData != null && m_currentCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY && m_currentCopyConfigData is CopyConfigData && ((CopyConfigData)m_currentCopyConfigData).getCopyType() == CopyDefine.COPY_TYPE_WORLD_BOSS)
				{
					if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
					{
						int healthPower_100_Pct = playerSelf.getRoleData().getHP();
						// In the editor a zero maximum HP is replaced by 1000000000 before the
						// refill, so the player does not start at 0 HP.
						if (GameCommonInfo.bGameEditor && healthPower_100_Pct == 0)
						{
							healthPower_100_Pct = 1000000000;
							playerSelf.getRoleData().setHP(healthPower_100_Pct);
						}
						
						playerSelf.getRoleData().setCurrentHP(healthPower_100_Pct);
						playerSelf.getRoleData().saveLastHP();
						playerSelf.getRoleData().setCurrentMP(playerSelf.getRoleData().getMP());
						playerSelf.getRoleData().setCurrentSP(0);
						
						playerSelf.getRoleData().resetCheckLostHP();
						
						playerSelf.getFighter().reset();						
						playerSelf.hide();
					}					
				}
				// The cached set for this part index feeds the current lists. Active players start
				// show time with this object as listener, and waiting players only get
				// showTimeReady until tryProcessAddTerrainItem releases them.
				if (m_partCharacterMap.ContainsKey(part.partIndex))
				{
					STerrainPartCharacterInfo info = m_partCharacterMap[part.partIndex];
					int nCount = info.npcList.Count;
					int i = 0;
					for (i = 0; i < nCount; i++)
					{
						m_npcPlayerList.Add(info.npcList[i]);
						info.npcList[i].showTime(this);
					}
					nCount = info.waitNpcList.Count;
					for (i = 0; i < nCount; i++)
					{
						m_npcPlayerList.Add(info.waitNpcList[i]);
						info.waitNpcList[i].showTimeReady();
					}
					nCount = info.monsterList.Count;
					for (i = 0; i < nCount; i++)
					{
						// Monsters killed on an earlier visit to this part are not brought back.
						if (!info.monsterList[i].getFighter().isAlive())
							continue;
						
						m_monstersList.Add(info.monsterList[i]);
						info.monsterList[i].showTime(this);
					}
					nCount = info.waitMonsterList.Count;
					for (i = 0; i < nCount; i++)
					{
						if (!info.waitMonsterList[i].getFighter().isAlive())
							continue;
						
						m_monstersList.Add(info.waitMonsterList[i]);
						info.waitMonsterList[i].showTimeReady();
					}
					nCount = info.staticNpcList.Count;
					for (i = 0; i < nCount; i++)
					{
						m_staticNpcList.Add(info.staticNpcList[i]);
                        // Outside a city the static NPCs of the part are shown here, because
                        // initStaticNpcsInSceneWith hid them.
                        if (!m_isInCity)
                        {
                            info.staticNpcList[i].show();
                        }
					}
					// Ascending NPC ID order through compareStaticNPC; for example IDs 12, 5 and 9
					// end up as 5, 9, 12.
					m_staticNpcList.Sort(compareStaticNPC);
				}
			}
			int nNPCCount = 0;
			int j = 0;
			
			// Runs even when part is null. In that case it registers whatever the cleared lists
			// hold, which is nothing.
			if (m_isInCity)
			{
				nNPCCount = m_npcPlayerList.Count;
				for (j = 0; j < nNPCCount; j++)
				{
					ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(m_npcPlayerList[j]);
				}
				
				nNPCCount = m_monstersList.Count;
				for (j = 0; j < nNPCCount; j++)
				{
					ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(m_monstersList[j]);
				}
			}
			else
			{
				nNPCCount = m_npcPlayerList.Count;
				for (j = 0; j < nNPCCount; j++)
				{
					addMonsterPlayer2Battle(m_npcPlayerList[j]);
				}
				nNPCCount = m_monstersList.Count;
				for (j = 0; j < nNPCCount; j++)
				{
					addMonsterPlayer2Battle(m_monstersList[j]);
				}
			}
		}

		// 比较cfgid
		protected int compareStaticNPC(ISceneNPCObject npcObjA, ISceneNPCObject npcObjB)
		{
			// Subtraction gives a negative result when A's ID is smaller, for example 5 minus 9 is
			// -4, so List.Sort puts A first.
			return (npcObjA.getNPCID() - npcObjB.getNPCID());
		}
		
		/// <summary>
		/// Turns the local player's fighter to match the part direction; any other direction value
		/// leaves the facing unchanged.
		/// </summary>
		private void turnPlayer(ScenePartConfigData.PartDirection dir)
		{
			{
				IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				if (dir == ScenePartConfigData.PartDirection.PART_DIRECTION_LEFT)
				{
					player.getFighter().turnLeft();
				}
				else if (dir == ScenePartConfigData.PartDirection.PART_DIRECTION_RIGHT)
				{
					player.getFighter().turnRight();
				}
			}
		}
		
		/// <summary>
		/// Returns -1 when no copy or scene config has been stored.
		/// </summary>
		public int getCurrentCopyConfigID()
		{
			if (m_currentCopyConfigData != null)
				return m_currentCopyConfigData.getId();
			
			return -1;
		}
		
		/// <summary>
		/// Returns -1 when no scene config has been stored.
		/// </summary>
		public int getCurrentSubSceneID()
		{
			if (m_currentSceneConfig != null)
				return m_currentSceneConfig.subSceneId;
			
			return -1;
		}
		
		/// <summary>
		/// Entry point for a new scene. It stores the configs, initialises the local player,
		/// registers it and any second player, builds per-part characters through the city or copy
		/// branch, then groups, places and shows the player unless the scene is a dummy battle,
		/// login city or skill demo. If initPlayer returns null, it returns after storing the
		/// configs and before any character is built.
		/// </summary>
		public void processEnterScene(BaseCopyConfigData config, SceneConfig sceneConfig, bool innerCopy = false)
		{
			m_currentCopyConfigData = config;
			m_currentSceneConfig = sceneConfig;
			IPlayer player = null;
			// Scene configs pass their own scene and move types to initPlayer; any other config is
			// initialised as a copy with move type 0.
			if (config is SceneConfigData)
			{
				player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().initPlayer(((SceneConfigData)config).getSceneType(),((SceneConfigData)config).getSceneMoveType());
			}
			else
			{
				player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().initPlayer(BaseCopyConfigData.TYPE_COPY,0);
			}

			if (player == null)
				return;			
			// Only copy, direct, camp-fire and jump-copy types get a game agent for the main
			// fighter at this point.
			if (m_currentCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY
			    || m_currentCopyConfigData.getType() == BaseCopyConfigData.TYPE_DIRECT
			    || m_currentCopyConfigData.getType() == BaseCopyConfigData.TYPE_CAMP_FIRES
			    || m_currentCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_JUMP)
			{
				player.getFighter().initGameAgent(false);
			}
			
			ApplicationControllerCenter.getInstance().terrainApplicationController().setMainPlayer(player);
			ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
			
			IPlayer playerSecond = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getSecondPlayer();
			// A second player is registered with the terrain and timer controllers and put in city
			// mode here. In a copy it is placed and added to the battle further down.
			if (playerSecond != null)
			{
				ApplicationControllerCenter.getInstance().terrainApplicationController().setSecondPlayer(playerSecond);
				ApplicationControllerCenter.getInstance().timerController.addPlayer(playerSecond);
				playerSecond.setInCity();
			}
			
			Transform showTimeBornPosition = null;
			
			bool isInCity = false;
			bool canFollowPlayer = false;
			bool isInBattle = false;
			bool hidePlayer = false;
			// m_isInCity is set before characters are built, so the init methods below see this
			// scene's value.
			m_isInCity = (m_currentCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY);
			
			List<Transform> bornPositions = null;
			// City-style scenes: rebuild the building point map, then build characters from tagged
			// scene objects when the scene has no part configs, or from each part config when it
			// has them.
			if (m_currentCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY)
			{
				isInCity = true;
				
				m_buildingPointMap.Clear();
				if (m_currentSceneConfig != null && m_currentSceneConfig.buildingPoints.Count > 0)
				{
					int nType = 0;
					for (int i = 0, nCount = m_currentSceneConfig.buildingPoints.Count; i < nCount; ++i)
					{
						if (m_currentSceneConfig.buildingPoints[i] == null)
							continue;
						
						nType = (int)m_currentSceneConfig.buildingPoints[i].type;
						if (!m_buildingPointMap.ContainsKey(nType))
						{
							m_buildingPointMap.Add(nType, m_currentSceneConfig.buildingPoints[i]);
						}
					}
				}
				
				// Only TYPE_CITY sets isInBattle, which later becomes the first argument of
				// setIgnoreGravity.
				if (m_currentCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY)
				{
					isInBattle = true;
				}
				if (m_currentSceneConfig == null || m_currentSceneConfig.partConfigs.Count <= 0)
				{
					initNpcsInScene();
				}
				else
				{
					initMonstersAndNpcsInScene(m_currentSceneConfig);
					bornPositions = m_currentSceneConfig.bornPositions;
				}
			}
			else
			{
				// Copy scenes: adjust per copy type, enter the copy in the battle controller,
				// refill the player, then build characters and set the host position.
				CopyConfigData copyConfig = m_currentCopyConfigData as CopyConfigData;
				
				if (copyConfig != null)
				{
					// Escort copies, and world-boss copies outside single-player team battles,
					// hide the local player at the end of placement.
					if (copyConfig.getCopyType() == CopyConfigData.COPY_TYPE_ESCORT)
					{
						hidePlayer = true;
					}
					else if (copyConfig.getCopyType() == CopyDefine.COPY_TYPE_WORLD_BOSS)
					{
						if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
						{
							hidePlayer = true;
						}
					}
					else if (copyConfig.getCopyType() == CopyConfigData.COPY_TYPE_ESCORTCHAR)
					{
						// The cave II escort-character sub type creates a second player with a
						// game agent and a speed scale of 2.
						if (copyConfig.getSubType() == CopyConfigData.COPY_SUB_TYPE_CAVE_II)
						{
							IPlayer playerNpc = ApplicationControllerCenter.getInstance().myPlayerApplicationController().initSecondPlayer(BaseCopyConfigData.TYPE_COPY,copyConfig.getSubType(),CopyConfigData.COPY_SESSION_ESCORTCHAR_MONSTER);
							if (playerNpc != null)
							{
								playerNpc.getFighter().initGameAgent(false);
								playerNpc.getFighter().getPlayerDataMediator().setSpeedScale(2.0f);
							}						
						}
					}
					else if (copyConfig.getCopyType() == CopyConfigData.COPY_TYPE_TRANSPORT)
					{
						// Transport copies put the player into boat mode only when running in the
						// editor.
						if (GameCommonInfo.bGameEditor)
						{
							player.getFighter().getPlayerDataMediator().setInBoatCopy(true);
							player.getFighter().getPlayerDataMediator().activeCarrierGears();
						}
					}
					else if (copyConfig.getCopyType() == CopyConfigData.COPY_TYPE_HUNT_MONSTER)
					{
						// Hunt-monster copies rebuild the first part: its pass condition becomes
						// KILL, and its monster list and pass values are replaced with the boss's
						// wanted roles. sceneConfig must be non-null here. A first part that is
						// not a CopyPartConfigData skips all of this.
						CopyPartConfigData configPart = sceneConfig.partConfigs.Count > 0 ? sceneConfig.partConfigs[0] as CopyPartConfigData : null;
						if (configPart != null)
						{
							configPart.passConditionType = CopyPartConfigData.PassCondition.KILL;
							configPart.passConditionValues.Clear();
							configPart.copyCharacterData.monsterList.Clear();
							
							int bossId = copyConfig.getBossID();
							CopyBossConfigData boss = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY_BOSS, bossId) as CopyBossConfigData;
							if (boss != null)
							{
								GameObject gameObj = null;
								RoleSpriteConfig newRoleConfig = null;
								string assetName = string.Empty;
								int roleId = 0;
								int pos = 0;
								List<int> roleIds = boss.getWantedRoleIds();
								for (int i = 0, nCount = roleIds.Count; i < nCount; ++i)
								{
									roleId = roleIds[i];
									assetName = ResourcePath.getModelPath(roleId);
									gameObj = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, assetName, assetName, true);
									if (gameObj != null)
									{
										// Alternates facing by index: pos 0 gets x scale -1 and
										// pos 1 gets 1, and each also gets its own enemy born
										// position. pos advances only after a model has loaded, so
										// a failed load does not leave a gap.
										gameObj.transform.localScale = new Vector3(pos % 2 == 0 ? -1 : 1, 1, 1);
										gameObj.transform.position = ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneEnemyBornPosition(pos);
										newRoleConfig = gameObj.GetComponent<RoleSpriteConfig>();
										if (newRoleConfig != null)
										{
											// The negated role ID serves as the unique ID and is
											// also the kill target listed in passConditionValues,
											// so role 3001 becomes -3001 in both places.
											newRoleConfig.uniqueID = -roleId;
											newRoleConfig.groupID = PlayerGroupDefine.ENEMY;
											newRoleConfig.subGroupID = -1;
											newRoleConfig.subType = CopyItemConfig.ItemSubType.MONSTER;
											configPart.copyCharacterData.monsterList.Add(newRoleConfig);
											configPart.passConditionValues.Add(newRoleConfig.uniqueID);
										}
										++pos;
									}
								}
							}
						}
					}
				}
				
				// enterCopy runs before the monsters are created, and initMonsterBattleInfoCommmon
				// later queries the battle controller's copy lemmas.
				ApplicationControllerCenter.getInstance().battleApplicationController().enterCopy(config,innerCopy);
				
				int healthPower_100_Pct = player.getRoleData().getHP();
				
				// In the editor a zero maximum HP is replaced by 1000000000 before the player is
				// refilled.
				if (GameCommonInfo.bGameEditor && healthPower_100_Pct == 0)
				{
					healthPower_100_Pct = 1000000000;
					player.getRoleData().setHP(healthPower_100_Pct);
				}
				
				player.getRoleData().setCurrentHP(healthPower_100_Pct);
				player.getRoleData().saveLastHP();
				player.getRoleData().setCurrentMP(player.getRoleData().getMP());
				player.getRoleData().setCurrentSP(0);
				
				player.getRoleData().resetCheckLostHP();
				

				
				// Copies without part configs fall back to tagged scene objects for NPCs and
				// monsters.
				if (m_currentSceneConfig == null || m_currentSceneConfig.partConfigs.Count <= 0)
				{
					initNpcsInScene();
					initMonstersInCopy();
				}
				else
				{
					bornPositions = m_currentSceneConfig.bornPositions;
					// The host position comes from the first part's show-time born transform when
					// that part has a show-time script, otherwise from the first born position. If
					// neither exists it is left unchanged.
					showTimeBornPosition = m_currentSceneConfig.partConfigs[0].showTimeScript != null ? m_currentSceneConfig.partConfigs[0].showTimeBornPosition : null;
					if (showTimeBornPosition != null)
					{
						GameDistanceInfo.m_hostPos = showTimeBornPosition.position;
					}
					else if (bornPositions.Count > 0 && bornPositions[0] != null)
					{
						GameDistanceInfo.m_hostPos = bornPositions[0].position;
					}
					initMonstersAndNpcsInScene(m_currentSceneConfig);
				}
			}
			BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
			int nSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
			
			// In a dummy battle outside a city the local player is taken out of the timer and
			// battle, switched to city mode and hidden, and no placement happens.
			if (!isInCity && battleType == BattleStateDefine.BattleType.BATTLE_TYPE_DUMMY)
			{
				ApplicationControllerCenter.getInstance().timerController.removePlayer(player);
				ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(player.getRoleData().uniqueID);
				
				player.setInCity();
				player.hide();
			}
			else if (nSceneType == SceneData.SCENE_TYPE_LOGINCITY || nSceneType == SceneData.SCENE_TYPE_SKILLDEMO)
			{
				ApplicationControllerCenter.getInstance().timerController.removePlayer(player);
				player.setInCity();
				player.hide();
			}
			else
			{
				bool enableAICreate = false;
				bool isNftyBattle = false;
				bool isSetPkScoreGourp = false;
				bool isTurnRight = true;
				
				// Fallback born position, used when neither a guide position nor the terrain born
				// lookup below supplies one.
				Vector3 playerBornPos = new Vector3(1, 0, 3);
				Vector3 playerBornAngles = Vector3.zero;
				player.getRoleData().groupID = PlayerGroupDefine.FRIEND;
				player.getRoleData().subGroupID = -1;
				
				// Priority for the start position: a guide position whose condition expression
				// holds, then the show-time born transform, then the terrain controller. The
				// show-time position is replaced by the terrain lookup only when the player is in
				// a team, because canFollowPlayer is set only then.
				if (m_currentSceneConfig != null && m_currentSceneConfig.guidePosition != null && GameExpressionAssist.instance.isExpressionRight(m_currentSceneConfig.guidePosCondition))
				{
					playerBornPos = m_currentSceneConfig.guidePosition.position;
					playerBornAngles = m_currentSceneConfig.guidePosition.localEulerAngles;
				}
				else if (showTimeBornPosition != null)
				{
					playerBornPos = showTimeBornPosition.position;
					playerBornAngles = Vector3.zero;
					if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0)
					{
						canFollowPlayer = true;
					}
				}
				else
				{
					canFollowPlayer = true;
				}
				if (!m_isInCity)
				{
					// Team PvE, single and PvP battles take group, subgroup and facing from the
					// team controller through ref arguments. GVG uses the member's own group and
					// faces right only for group 1, and PK score forces the friend group and
					// enables AI creation.
					if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
					    || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
					    || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
					{
						ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberGroups(player.getRoleData().uniqueID, ref player.getRoleData().groupID, ref player.getRoleData().subGroupID, ref isTurnRight);
						isNftyBattle = true;
					}
					else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
					{
						TeamMemberInfo info = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(player.getRoleData().uniqueID);
						player.getRoleData().groupID = info.groupid;
						player.getRoleData().subGroupID = 0;
						isTurnRight = (info.groupid == 1);
						isNftyBattle = true;
					}
					else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
					{
						player.getRoleData().groupID = PlayerGroupDefine.FRIEND;
						player.getRoleData().subGroupID = 0;
						isTurnRight = true;
						isSetPkScoreGourp = true;
						enableAICreate = true;
					}
					// Any member who ends up in the enemy group faces left, whatever the battle
					// type set.
					if (player.getRoleData().groupID == PlayerGroupDefine.ENEMY)
					{
						isTurnRight = false;
					}
				}
				
				player.getFighter().getPlayerDataMediator().setIgnoreGravity(isInBattle,false);
				if (isTurnRight)
					player.turnRight();
				else
					player.turnLeft();
				

				if (m_isInCity)
				{
					player.setInCity();
				}
				else
				{
					// In a copy the player joins the battle as the main player, and any second
					// player is placed at the friend-group born position and joins as a non-main
					// player.
					player.setInCopy();
					ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player,true);
					IPlayer playerNpc = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getSecondPlayer();
					if (playerNpc != null)
					{
						playerNpc.setInitPosition3(ApplicationControllerCenter.getInstance().terrainApplicationController().getSceneBornPosition(PlayerGroupDefine.FRIEND),false,false);
						ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(playerNpc,false);
					}
					if (m_currentCopyConfigData is CopyConfigData)
					{
						// Boat and cave II sub types give both players the falling-down sound. The
						// scene's fallingAudioHeight is used when a scene config exists, otherwise
						// -1.
						if (((CopyConfigData)m_currentCopyConfigData).getSubType() == CopyConfigData.COPY_SUB_TYPE_BOAT
						    || ((CopyConfigData)m_currentCopyConfigData).getSubType() == CopyConfigData.COPY_SUB_TYPE_CAVE_II)
						{
							player.getFighter().getPlayerDataMediator().setNeedFallingDownAudio(true);
							player.getFighter().getPlayerDataMediator().setFallingDownAudio(GameCommonRes.instance.audioId_effectFallingDown);
							if (m_currentSceneConfig != null)
							{
								player.getFighter().getPlayerDataMediator().setFallingDownHeight(m_currentSceneConfig.fallingAudioHeight);
							}
							else
							{
								player.getFighter().getPlayerDataMediator().setFallingDownHeight(-1);
							}
							if (playerNpc != null)
							{
								playerNpc.getFighter().getPlayerDataMediator().setNeedFallingDownAudio(true);
								playerNpc.getFighter().getPlayerDataMediator().setFallingDownAudio(GameCommonRes.instance.audioId_effectFallingDown);
								if (m_currentSceneConfig != null)
								{
									playerNpc.getFighter().getPlayerDataMediator().setFallingDownHeight(m_currentSceneConfig.fallingAudioHeight);
								}
								else
								{
									playerNpc.getFighter().getPlayerDataMediator().setFallingDownHeight(-1);
								}
							}
						}
					}
				}
				
				if (isSetPkScoreGourp)
				{
					player.updateHeadHPInfo();
				}
				
				if (canFollowPlayer)
				{
					// Marks a first city entry: the terrain reports no previous scene (0 or less)
					// and the current scene type equals TYPE_CITY. The terrain lookup then
					// overwrites playerBornPos and playerBornAngles through ref, passing the team
					// member list only for team battles and the PK roles only for PK score.
					bool bIsMainSceneBorn = ApplicationControllerCenter.getInstance().terrainApplicationController().getLastScene() <= 0 && nSceneType == BaseCopyConfigData.TYPE_CITY;
					ApplicationControllerCenter.getInstance().terrainApplicationController().getPlayerBornPosition(ref playerBornPos,ref playerBornAngles,player.getRoleData().uniqueID,player.getRoleData().groupID,isInCity
					                                                                                               , isNftyBattle ? ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList() : null
					                                                                                               , isSetPkScoreGourp ? (PkMatchProxy.getMyPKScoreInfoHelper()!=null ? PkMatchProxy.getMyPKScoreInfoHelper().roles : null) : null
					                                                                                               , null
					                                                                                               , bIsMainSceneBorn);
				}

				// The follow position is set before setInitPosition3 so followers start from the
				// same point as the player.
				player.setFollowsInitPosition(playerBornPos);
				player.setInitPosition3(playerBornPos, true, true);
				
				if (BaseCopyConfigData.isFreeWalkCity(nSceneType))
				{
					player.turnRealDirectionByRotation(playerBornAngles);
				}
				
				if (hidePlayer)
				{
					player.hide();
				}
				else
				{
					player.show();
				}
				
				if (m_isInCity)
				{
					player.getFighter().doBehavior(PlayerBehaviorDefine.CITY_IDLE);
				}
				else
				{
					player.getFighter().doBehavior(PlayerBehaviorDefine.IDLE);
				}
				
				if (enableAICreate)
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
				}
			}

			// Only TYPE_COPY scenes clear the main player prefab cache, after placement is
			// finished.
			if (m_currentCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
			{
				ApplicationControllerCenter.getInstance().playerApplicationController().clearMainPlayerPrefabCache();
			}
		}
		
		/// <summary>
		/// Switches to a sub copy within the current scene: it stores the configs, rebuilds the
		/// per-part characters and re-initialises the player. A null sub-scene config only stores
		/// the nulls.
		/// </summary>
		public void processEnterSubCopy(BaseCopyConfigData config, SceneConfig subSceneConfig)
		{
			m_currentCopyConfigData = config;
			
			m_currentSceneConfig = subSceneConfig;
			
			if (m_currentSceneConfig != null)
			{
				// Runs before the player is positioned. It also empties m_partCharacterMap, which
				// drops the previous sets without destroying their players.
				initMonstersAndNpcsInScene(m_currentSceneConfig);
				IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().initPlayer(BaseCopyConfigData.TYPE_COPY,0);
				Vector3 playerBornPos = new Vector3(1, 0, 3);
				// Without configured born positions the player goes to the first object tagged as
				// a born position; if there is none, the player's position is left unchanged.
				if (m_currentSceneConfig.bornPositions.Count <= 0)
				{
					GameObject bornPosObj = GameObject.FindGameObjectWithTag(GameCommonInfo.GAME_TAG_DEFINE_BronPosition);
					if (null != bornPosObj)
					{
						playerBornPos  = bornPosObj.transform.position;
						player.setInitPosition3(playerBornPos,true,false);
					}
				}
				else
				{
					playerBornPos = m_currentSceneConfig.bornPositions[0].position;
					player.setInitPosition3(playerBornPos,true,false);
				}
			}
		}
		/// <summary>
		/// Enters a building: it empties the building lists and stores the config, then loads or
		/// builds the building's character set, hides the current part's characters and places the
		/// player at the building's guide or born position. Passing null empties the lists and
		/// makes the getters fall back to the scene lists. m_currentScenePart must be set, because
		/// its character data is hidden.
		/// </summary>
		public void processEnterBuilding(SceneBuildingConfig config)
		{
			m_buildingNpcPlayerList.Clear();
			m_buildingStaticNpcList.Clear();
			m_buildingMonsterList.Clear();
			
			m_currentBuildingConfig = config;
			
			if (m_currentBuildingConfig != null)
			{
				STerrainPartCharacterInfo info = null;
				// The set is built once per building type. ignoreJudge is true, so every NPC is
				// shown immediately with no display or show-time gating, and monsters are created
				// only outside a city.
				if (!m_buildingCharacterMap.ContainsKey((int)config.type))
				{
					info = new STerrainPartCharacterInfo();
					initNpcsInSceneWith(config.npcList, info, m_currentCopyConfigData.getType(), true);
					initStaticNpcsInSceneWith(config.staticNpcList, info, true);
					if (!m_isInCity)
					{
						initMonstersInCopyWith(config.monsterList, info);
					}
					m_buildingCharacterMap.Add((int)config.type, info);
				}
				else
				{
					info = m_buildingCharacterMap[(int)config.type];
				}
				
				m_currentBuildingConfig.show();
				m_currentScenePart.characterData.hide();
				int nCount = 0, i = 0;
				nCount = info.npcList.Count;
				for (i = 0; i < nCount; i++)
				{
					m_buildingNpcPlayerList.Add(info.npcList[i]);
					ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(info.npcList[i]);
				}
				nCount = info.staticNpcList.Count;
				for (i = 0; i < nCount; i++)
				{
					m_buildingStaticNpcList.Add(info.staticNpcList[i]);
				}
				// Building monsters only get their AI switched on; they are not added to the
				// terrain or battle here.
				nCount = info.monsterList.Count;
				for (i = 0; i < nCount; i++)
				{
					m_buildingMonsterList.Add(info.monsterList[i]);
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(m_buildingMonsterList[i].getFighter().getID(),true);
				}
				
				IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
				if (player != null)
				{
					// A guide position wins when its condition expression holds; otherwise the
					// building's born position is used. With neither, the player stays where it
					// is.
					if (m_currentBuildingConfig.guidePosition != null && GameExpressionAssist.instance.isExpressionRight(m_currentBuildingConfig.guidePosCondition))
					{
						player.setFollowsInitPosition(m_currentBuildingConfig.guidePosition.position);
						player.setInitPosition3(m_currentBuildingConfig.guidePosition.position,false,false);
						player.turnRealDirectionByRotation(m_currentBuildingConfig.guidePosition.localEulerAngles);
					}
					else if (m_currentBuildingConfig.bornPosition != null)
					{
						player.setFollowsInitPosition(m_currentBuildingConfig.bornPosition.position);
						player.setInitPosition3(m_currentBuildingConfig.bornPosition.position,false,false);
						player.turnRealDirectionByRotation(m_currentBuildingConfig.bornPosition.localEulerAngles);
					}
				}
			}
		}
		/// <summary>
		/// Leaves the building only if type matches the current building; otherwise nothing
		/// changes. The building's character set stays cached in m_buildingCharacterMap for the
		/// next entry.
		/// </summary>
		public void processLeaveBuilding(int type)
		{
			if (m_currentBuildingConfig == null)
			{
				return;
			}
			
			if ((int)m_currentBuildingConfig.type != type)
			{
				return;
			}
			
			int nPointID = (int)m_currentBuildingConfig.type;
			
			m_currentBuildingConfig.hide();
			// Cleared before the loops below, so the list getters already return the scene lists
			// while the building lists are being emptied.
			m_currentBuildingConfig = null;
			IPlayer playerSelf = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			if (m_buildingNpcPlayerList.Count > 0)
			{
				for (int i = 0, nCount = m_buildingNpcPlayerList.Count; i < nCount; ++i)
				{
					// Each building NPC is told the local player left, and building monsters get
					// their AI switched off. The players are not destroyed.
					m_buildingNpcPlayerList[i].getFighter().notifyPlayerExit(playerSelf.getFighter(),true);
				}
			}
			m_buildingNpcPlayerList.Clear();
			
			if (m_buildingStaticNpcList.Count > 0)
			{
				for (int i = 0, nCount = m_buildingStaticNpcList.Count; i < nCount; ++i)
				{
					m_buildingStaticNpcList[i].notifyPlayerExit(playerSelf.getFighter(),true);
				}
			}
			m_buildingStaticNpcList.Clear();
			
			if (m_buildingMonsterList.Count > 0)
			{
				for (int i = 0, nCount = m_buildingMonsterList.Count; i < nCount; ++i)
				{
					ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(m_buildingMonsterList[i].getFighter().getID(),false);
				}
			}
			m_buildingMonsterList.Clear();
			
			m_currentScenePart.characterData.show();
			// The player reappears at the scene's building point of the same type; without such a
			// point its position is not changed.
			if (m_buildingPointMap.ContainsKey(nPointID))
			{
				playerSelf.setFollowsInitPosition(m_buildingPointMap[nPointID].transform.position);
				playerSelf.setInitPosition3(m_buildingPointMap[nPointID].transform.position,false,false);
				playerSelf.turnRealDirectionByRotation(m_buildingPointMap[nPointID].transform.localEulerAngles);
			}
		}
		
		/// <summary>
		/// Tears down the whole scene: it leaves the copy in the battle controller, finalizes the
		/// local player, destroys every cached part and building character, and empties all lists
		/// and maps. A non-copy config reaches leaveCopy as null through the as cast.
		/// </summary>
		public void processLeaveScene(BaseCopyConfigData config, bool innerCopy = false)
		{
			ApplicationControllerCenter.getInstance().battleApplicationController().leaveCopy(config as CopyConfigData,innerCopy);
			IPlayer player = ApplicationControllerCenter.instance.myPlayerApplicationController().getPlayer();
			if (player != null)
			{
				player.getFighter().clearDynamicGround();
				player.resetShowTime();
				player.finalize(false);
			}
			// Must run before m_partCharacterMap and m_buildingCharacterMap are cleared, because
			// it walks those maps to find the players to destroy.
			removeAllItems();
			m_npcPlayerList.Clear();
			m_monstersList.Clear();
			m_staticNpcList.Clear();
			m_partCharacterMap.Clear();
			m_buildingPointMap.Clear();
			
			m_buildingStaticNpcList.Clear();
			m_buildingNpcPlayerList.Clear();
			m_buildingMonsterList.Clear();
			m_buildingCharacterMap.Clear();
		}
		
		public void removeAllItems()
		{
			removeAllSceneNPCs();
			removeAllBuildingNPCs();
		}
		/// <summary>
		/// Empties only the current scene and building lists. The players stay alive in the cached
		/// maps.
		/// </summary>
		public void clearCurrentItemsList()
		{
			m_npcPlayerList.Clear();
			m_monstersList.Clear();
			m_staticNpcList.Clear();
			m_buildingStaticNpcList.Clear();
			m_buildingNpcPlayerList.Clear();
			m_buildingMonsterList.Clear();
		}
		
		/// <summary>
		/// The current lists are filled by the common step before the battle controller enters the
		/// part, so the battle sees the part's characters.
		/// </summary>
		public void processEnterCopyPart(int which, CopyPartConfigData part, bool directly = false)
		{
			processEnterScenePartCommonInner(part, directly);
			ApplicationControllerCenter.getInstance().battleApplicationController().enterBattleByPart(which,part,directly);			
		}
		public void processEnterCityPart(ScenePartConfigData part, bool directly = false)
		{
			processEnterScenePartCommonInner(part, directly);
		}
		
		public void tryProcessLeaveScene()
		{
		}

		public void update(float delta)
		{
		}

		public void onTargetPlayerEnter(IFightPlayer source, IFightPlayer target)
		{
		}
		public void onTargetPlayerLeave(IFightPlayer source, IFightPlayer target)
		{
		}

		/// <summary>
		/// Builds characters from scene objects tagged as NPCs, for scenes without part configs.
		/// Objects with a SceneNPCObject become shown static NPCs; the rest become NPC players with
		/// HP 1 in copy or city mode. m_npcPlayerList is emptied first, but m_staticNpcList is only
		/// appended to.
		/// </summary>
		protected void initNpcsInScene()
		{
			if (m_currentCopyConfigData == null)
				return;
			m_npcPlayerList.Clear();
			GameObject[] npcs = GameObject.FindGameObjectsWithTag(GameCommonInfo.GAME_TAG_DEFINE_NPC);
			int nCount = npcs.Length;

			SceneNPCObject currentNpcObj = null;
			IPlayer player;
			for (int i = 0; i < nCount; i++)
			{
				currentNpcObj = npcs[i].GetComponent<SceneNPCObject>();
				
				if (currentNpcObj != null)
				{
					currentNpcObj.show();
					m_staticNpcList.Add(currentNpcObj);
				}
				else
				{
					player = ApplicationControllerCenter.getInstance().playerApplicationController().createNpcWithGameobject(npcs[i],m_currentCopyConfigData.getType());
					if (player != null)
					{
						player.getRoleData().setHP(1);
						player.getRoleData().setCurrentHP(1);
						player.getRoleData().saveLastHP();
						player.setInitPosition3(npcs[i].transform.position, true, false);
						player.show();
						if (!m_isInCity)
						{
							player.setInCopy();
						}
						else
						{
							player.setInCity();
						}
						m_npcPlayerList.Add(player);
					}
				}
			}
		}
		/// <summary>
		/// Builds monsters from objects tagged as monsters: each gets AI, copy battle stats, copy
		/// mode, a game agent and the object's position. The battle info cast assumes the config is
		/// a CopyConfigData.
		/// </summary>
		protected void initMonstersInCopy()
		{
			m_monstersList.Clear();
			GameObject[] monsters = GameObject.FindGameObjectsWithTag(GameCommonInfo.GAME_TAG_DEFINE_Monster);
			
			int nCount = monsters.Length;
			for (int i = 0; i < nCount; i++)
			{
				IPlayer player = ApplicationControllerCenter.getInstance().playerApplicationController().createMonsterWithGameobject(monsters[i]);
				ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
				initMonsterBattleInfo(player,monsters[i].GetComponent<RoleSpriteConfig>(),m_currentCopyConfigData as CopyConfigData,0,null);
				m_monstersList.Add(player);
				player.setInCopy();
				player.getFighter().initGameAgent(false);
				player.setInitPosition3(monsters[i].transform.position, true, false);
			}
		}
		
		/// <summary>
		/// Fills a part or building set with NPC players from role sprite configs. A player already
		/// in the set under the same uniqueID is rebound to the config's game object and reused,
		/// and it stays in whatever list it was in. New players go to npcList, waitNpcList or
		/// backNpcList according to the config's conditions, unless ignoreJudge is set.
		/// </summary>
		protected void initNpcsInSceneWith(List<RoleSpriteConfig> list, STerrainPartCharacterInfo info, int nSceneType, bool ignoreJudge = false)
		{
			int nCout = list.Count;
			RoleSpriteConfig sptConfig = null;
			RoleConfigData roleConfigData = null;

			IPlayer player;
			for (int i = 0; i < nCout; i++)
			{
				sptConfig = list[i];
				
				player = info.getNPCByID(sptConfig.uniqueID);
				if (player != null)
				{
					// The model ID comes from the role config when it exists; otherwise the config
					// ID itself is passed as the model.
					roleConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE,sptConfig.configID) as RoleConfigData;
					if (roleConfigData != null)
					{
						player.getFighter().getPlayerSprite().setGameObjet(sptConfig.gameObject,roleConfigData.getModelID());
					}
					else
					{
						player.getFighter().getPlayerSprite().setGameObjet(sptConfig.gameObject,sptConfig.configID);
					}
					player.getFighter().reuse();
				}
				else
				{
					player = ApplicationControllerCenter.getInstance().playerApplicationController().createNpcWithGameobject(list[i].gameObject,nSceneType);
					if (nSceneType == BaseCopyConfigData.TYPE_COPY)
					{
						player.setInCopy();
					}
					else
					{
						player.setInCity();
					}

					player.setInitPosition3(list[i].gameObject.transform.position, true, false);
					
					// With ignoreJudge every new NPC is active and shown at once; otherwise every
					// new NPC is hidden until its part is entered or its condition is met.
					if (ignoreJudge)
					{
						info.npcList.Add(player);
						player.show();
					}
					else
					{
						// A display condition puts the NPC in backNpcList; a show-time condition
						// alone puts it in waitNpcList, idling; with neither it is active. Gated
						// players are recorded in configMap, whose Add throws if the same player
						// is added twice.
						if (!sptConfig.needJudgeDisplayCondition())
						{
							if (!sptConfig.needJudgeShowTimeCondition())
							{
								info.npcList.Add(player);
							}
							else
							{
								if (info.configMap == null)
								{
									info.configMap = new Dictionary<IPlayer, RoleSpriteConfig>();
								}
								player.playBehavior(PlayerBehaviorDefine.IDLE,true);
								info.waitNpcList.Add(player);
								info.configMap.Add(player, sptConfig);
							}
						}
						else
						{
							if (info.configMap == null)
							{
								info.configMap = new Dictionary<IPlayer, RoleSpriteConfig>();
							}
							info.backNpcList.Add(player);
							info.configMap.Add(player, sptConfig);
						}
						player.hide();
					}
				}
			}
		}
		/// <summary>
		/// Same construction for monsters. Reused monsters are rebound and skip the rest of the
		/// loop. New monsters get copy battle stats and are sorted into active, wait or back lists,
		/// then hidden. It assumes the current config is a CopyConfigData, because getCopyType is
		/// called on the cast result.
		/// </summary>
		protected void initMonstersInCopyWith(List<RoleSpriteConfig> list, STerrainPartCharacterInfo info)
		{
			int nCout = list.Count;
			RoleSpriteConfig sptConfig = null;
			RoleConfigData roleConfigData = null;
			IPlayer player;
			for (int i = 0; i < nCout; i++)
			{
				sptConfig = list[i];
				player = info.getMonsterByID(sptConfig.uniqueID);
				if (player != null)
				{
					roleConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE,sptConfig.configID) as RoleConfigData;
					if (roleConfigData != null)
					{
						player.getFighter().getPlayerSprite().setGameObjet(sptConfig.gameObject,roleConfigData.getModelID(),true);
					}
					else
					{
						player.getFighter().getPlayerSprite().setGameObjet(sptConfig.gameObject,sptConfig.configID,true);
					}
						
					player.getFighter().reuse();
					continue;
				}
				
				
				// Starts the idle clip on the config's separate animation object, if there is one.
				if (sptConfig.m_animationObject != null)
				{
					Animation animation = sptConfig.m_animationObject.GetComponent<Animation>();
					if (animation != null)
					{
						animation.playAutomatically = true;
						animation.clip = animation.GetClip(PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(PlayerBehaviorDefine.IDLE));
						animation.Play(PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(PlayerBehaviorDefine.IDLE));
					}
				}
				player = ApplicationControllerCenter.getInstance().playerApplicationController().createMonsterWithGameobject(list[i].gameObject);
				player.setInCopy();
				if ((m_currentCopyConfigData as CopyConfigData).getCopyType() == CopyConfigData.COPY_TYPE_FALLEN || (m_currentCopyConfigData as CopyConfigData).getCopyType() == CopyConfigData.COPY_TYPE_NEW_FALLEN
				    || (m_currentCopyConfigData as CopyConfigData).getCopyType() == CopyConfigData.COPY_TYPE_NEXT_FALLEN)
				{
					player.getFighter().setIgnoreFallingKill(true);
				}
				// Monsters whose show-time script needs to start off the ground are not snapped to
				// the config position.
				if ((sptConfig.getShowTimeScript() == null)
				    ||sptConfig.getShowTimeScript().needOffTheGround() == false)
				{
					player.setInitPosition3(list[i].transform.position,true,false);
				}
				initMonsterBattleInfo(player,sptConfig,m_currentCopyConfigData as CopyConfigData,0,null);
				
				if (!sptConfig.needJudgeDisplayCondition())
				{
					if (!sptConfig.needJudgeShowTimeCondition())
					{
						player.getFighter().initGameAgent(false);
						info.monsterList.Add(player);
					}
					else
					{
						// Waiting monsters get an agent initialised with true and are moved to the
						// neutral group. tryProcessAddTerrainItem later restores their original
						// group when they become active.
						player.getFighter().initGameAgent(true);
						if (info.configMap == null)
						{
							info.configMap = new Dictionary<IPlayer, RoleSpriteConfig>();
						}
						player.getRoleData().groupID = PlayerGroupDefine.NEUTRAL;
						player.playBehavior(PlayerBehaviorDefine.IDLE,true);
						info.waitMonsterList.Add(player);
						info.configMap.Add(player, sptConfig);
					}
				}
				else
				{
					player.getFighter().initGameAgent(true);
					if (info.configMap == null)
					{
						info.configMap = new Dictionary<IPlayer, RoleSpriteConfig>();
					}
					info.backMonsterList.Add(player);
					info.configMap.Add(player, sptConfig);
				}
				player.hide();
			}
		}
		
		/// <summary>
		/// Adds every non-null static NPC object to the set. They are shown at once with
		/// ignoreJudge, otherwise hidden until the part is entered outside a city.
		/// </summary>
		protected void initStaticNpcsInSceneWith(List<SceneNPCObject> list, STerrainPartCharacterInfo partInfo, bool ignoreJudge = false)
		{
			int nCout = list.Count;
			SceneNPCObject npcObj = null;
			
			for (int i = 0; i < nCout; i++)
			{
				npcObj = list[i];
				if (npcObj == null)
					continue;
				
				partInfo.staticNpcList.Add(npcObj);
				
				if (ignoreJudge)
				{
					npcObj.show();
				}
				else
				{
					npcObj.hide();
				}
			}
		}
		
		/// <summary>
		/// Rebuilds m_partCharacterMap from scratch: characters and opening triggers are
		/// initialised for each part. It returns without changes when no copy config is stored.
		/// </summary>
		protected void initMonstersAndNpcsInScene(SceneConfig config)
		{
			if (m_currentCopyConfigData == null)
				return;
			m_partCharacterMap.Clear();
			int nPartCount = config.partConfigs.Count;
			for (int j = 0; j < nPartCount; j++)
			{
				initMonstersAndNpcsInScenePart(config.partConfigs[j],m_currentCopyConfigData.getType());
				initTriggersInSceneParts(config.partConfigs[j]);
			}
		}
		
		protected void initTriggersInSceneParts(ScenePartConfigData partConfig)
		{
			if (partConfig.openingTriggers.Count > 0)
			{
				for (int i = 0, nCount = partConfig.openingTriggers.Count; i < nCount; ++i)
				{
					// Only triggers that are SceneObjectTriggerPoint have objects to initialise;
					// null and other trigger kinds are ignored.
					initTriggerInSceneParts(partConfig.openingTriggers[i]);
				}
			}
		}
		
		protected void initTriggerInSceneParts(SceneTriggerPoint trigger)
		{
			if (trigger == null)
				return;
			
			if (trigger is SceneObjectTriggerPoint)
			{
				(trigger as SceneObjectTriggerPoint).initObjects();
			}
		}
		
		/// <summary>
		/// Creates the part's set if it is missing, then adds NPCs and static NPCs, plus monsters
		/// when the character data is CopyPartCharacterData. Calling it again for the same part
		/// reuses players already in the set by uniqueID.
		/// </summary>
		protected void initMonstersAndNpcsInScenePart(ScenePartConfigData partConfig, int nSceneType)
		{
			if (partConfig == null)
				return;
			
			if (partConfig.characterData == null)
			{
				return;
			}
			
			if (!m_partCharacterMap.ContainsKey(partConfig.partIndex))
			{
				m_partCharacterMap.Add(partConfig.partIndex, new STerrainPartCharacterInfo());
			}
			initNpcsInSceneWith(partConfig.characterData.npcList, m_partCharacterMap[partConfig.partIndex], nSceneType);
			initStaticNpcsInSceneWith(partConfig.characterData.staticNpcList, m_partCharacterMap[partConfig.partIndex]);
			CopyPartCharacterData copyPartCharacterData = partConfig.characterData as CopyPartCharacterData;
			if (copyPartCharacterData != null)
			{
				initMonstersInCopyWith(copyPartCharacterData.monsterList, m_partCharacterMap[partConfig.partIndex]);
			}
		}
		
		/// <summary>
		/// Adds or revives a monster in the current part at runtime and returns it, or returns null
		/// when there is no current part, no set for it, or no COPY config for copyID. A monster
		/// already in the set is re-initialised and taken out of the set's lists, then re-added
		/// below, so it appears only once.
		/// </summary>
		public IPlayer addMonsterDynamic(RoleSpriteConfig roleConfig, int copyID, bool needShowTime,int energyLevel,List<AttrKeyValue> attrs)
		{
			// 只能在当前scenepart添加。
			if (m_currentScenePart == null)
				return null;
			if (!m_partCharacterMap.ContainsKey(m_currentScenePart.partIndex))
				return null;			
			STerrainPartCharacterInfo info = m_partCharacterMap[m_currentScenePart.partIndex];
			if (info == null)
				return null;
			if (roleConfig.m_animationObject != null)
			{
				Animation animation = roleConfig.m_animationObject.GetComponent<Animation>();
				if (animation != null)
				{
					animation.playAutomatically = true;
					animation.clip = animation.GetClip(PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(PlayerBehaviorDefine.IDLE));
					animation.Play(PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(PlayerBehaviorDefine.IDLE));
				}
			}
			CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY,copyID) as CopyConfigData;
			if (copyConfigData == null)
				return null;

			IPlayer player = info.getMonsterByID(roleConfig.uniqueID);
			if (player != null)
			{
				// Re-applies the monster's stored initial position to a reused monster.
				player.setInitPosition3(player.getInitPosition3(), false, false);
				initMonsterBattleInfo(player,roleConfig,copyConfigData,energyLevel,attrs);
				info.removeMonsterByID(roleConfig.uniqueID);
			}
			else
			{
				player = ApplicationControllerCenter.getInstance().playerApplicationController().createMonsterWithGameobject(roleConfig.gameObject);
				player.setInCopy();
				// Besides the fallen copy types, copy types 22 and 25 also disable falling kills
				// for the new monster.
				if (copyConfigData.getCopyType() == CopyConfigData.COPY_TYPE_FALLEN || copyConfigData.getCopyType() == CopyConfigData.COPY_TYPE_NEW_FALLEN
				    || copyConfigData.getCopyType() == CopyConfigData.COPY_TYPE_NEXT_FALLEN
				    || copyConfigData.getCopyType() == 22
				    || copyConfigData.getCopyType() == 25)
				{
					player.getFighter().setIgnoreFallingKill(true);
				}
				if ((roleConfig.getShowTimeScript() == null)
				    ||roleConfig.getShowTimeScript().needOffTheGround() == false)
				{
					player.setInitPosition3(roleConfig.transform.position,true,false);
				}
				initMonsterBattleInfo(player,roleConfig,copyConfigData,energyLevel,attrs);
				// Only a newly created monster is registered with the terrain (city) or battle
				// controller here; a reused one is registered already.
				if (m_isInCity)
				{
					ApplicationControllerCenter.getInstance().terrainApplicationController().addPlayer(player);
				}
				else
				{
					addMonsterPlayer2Battle(player);
				}
			}
			
			
			// With needShowTime the monster is routed like initMonstersInCopyWith would route it,
			// but is shown at once. Without it, the monster becomes active immediately and
			// onPlayerShowTimeComplete is called directly instead of waiting for a show-time
			// callback.
			if (needShowTime)
			{
				if (!roleConfig.needJudgeDisplayCondition())
				{
					if (!roleConfig.needJudgeShowTimeCondition())
					{
						player.getFighter().initGameAgent(false);
						info.addMonsterToList(player);
						m_monstersList.Add(player);
						player.showTime(this);
					}
					else
					{
						player.getFighter().initGameAgent(true);
						player.getRoleData().groupID = PlayerGroupDefine.NEUTRAL;
						player.playBehavior(PlayerBehaviorDefine.IDLE,true);
						info.addMonsterToWaitList(player,roleConfig);
						player.show();
					}
				}
				else
				{
					player.getFighter().initGameAgent(true);
					info.addMonsterToBackList(player, roleConfig);
					player.show();
				}
			}
			else
			{
				player.getFighter().initGameAgent(false);
				info.addMonsterToList(player);
				m_monstersList.Add(player);
				player.show();
				onPlayerShowTimeComplete(player);
			}
			
			return player;
		}
		
		/// <summary>
		/// Advances gated characters of the current part for one condition event. Back-list players
		/// whose check passes with false become ready, join the current lists and enter the battle.
		/// Wait-list players whose check passes with true become active and start show time. Lists
		/// are walked from the end because matched entries are removed with RemoveAt.
		/// </summary>
		public void tryProcessAddTerrainItem(RoleSpriteConfig.ShowCondition condition, object[] values)
		{
			// 只能在当前scenepart添加。
			if (m_currentScenePart == null)
				return;
			if (!m_partCharacterMap.ContainsKey(m_currentScenePart.partIndex))
				return;
			STerrainPartCharacterInfo info = m_partCharacterMap[m_currentScenePart.partIndex];
			
			int nCount = 0;
			int i = 0;
			int j = 0;
			IPlayer player = null;
			if (info.backNpcList.Count > 0)
			{
				nCount = info.backNpcList.Count;
				i = nCount-1;
				for (; i >= 0; i--)
				{
					player = info.backNpcList[i];
					if (player.getFighter() == null)
						continue;
					if (player.getFighter().isShowTime(condition,false,values))
					{
						info.backNpcList.RemoveAt(i);
						player.showTimeReady();
						m_npcPlayerList.Add(player);
						info.waitNpcList.Add(player);
						
						addMonsterPlayer2Battle(player);
					}
				}
			}
			// The wait lists are scanned after the back lists, so a player promoted from back in
			// this call can go straight to active if its second check also passes.
			if (info.waitNpcList.Count > 0)
			{
				nCount = info.waitNpcList.Count;
				j = nCount-1;
				for (; j >= 0; j--)
				{
					player = info.waitNpcList[j];
					if (player.getFighter() == null)
						continue;
					if (player.getFighter().isShowTime(condition, true,values))						
					{
						info.waitNpcList.RemoveAt(j);
						info.npcList.Add(player);
						player.showTime(this);
					}
				}
			}
			
			if (info.backMonsterList.Count > 0)
			{
				nCount = info.backMonsterList.Count;
				i = nCount-1;
				for (; i >= 0; i--)
				{
					player = info.backMonsterList[i];
					if (player.getFighter() == null)
						continue;
					if (player.getFighter().isShowTime(condition, false, values))
					{
						info.backMonsterList.RemoveAt(i);
				
						player.showTimeReady();
						m_monstersList.Add(player);
						info.waitMonsterList.Add(player);
						
						addMonsterPlayer2Battle(player);
					}
				}
			}
			if (info.waitMonsterList.Count > 0)
			{
				nCount = info.waitMonsterList.Count;
				j = nCount-1;
				for (; j >= 0; j--)
				{
					player = info.waitMonsterList[j];
					if (player.getFighter() == null)
						continue;
					if (player.getFighter().isShowTime(condition, true,values))						
					{
						info.waitMonsterList.RemoveAt(j);
						info.monsterList.Add(player);
						// Moves the monster from the group it holds now, neutral while waiting,
						// back to its original group and subgroup before show time begins.
						ApplicationControllerCenter.getInstance().battleApplicationController().movePlayerGroup(player, player.getRoleData().groupID, player.getPlayerScript().getOriginalGroupID(),player.getPlayerScript().subGroupID);
						player.showTime(this);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds or refreshes one part's characters on demand; it needs a stored copy config.
		/// </summary>
		public void tryProcessInitScenePart(ScenePartConfigData partConfig)
		{
			initMonstersAndNpcsInScenePart(partConfig, m_currentCopyConfigData.getType());
		}
		
		#region static api
		/// <summary>
		/// A non-positive energyLevel means the copy's default energy level is used instead.
		/// </summary>
		public static void initMonsterBattleInfo(IPlayer monster, RoleSpriteConfig sptConfig, CopyConfigData copyConfigData,int energyLevel,List<AttrKeyValue> attrs)
		{
			if (energyLevel <= 0)
			{
				energyLevel = copyConfigData.getEnergyLevel();
			}
			initMonsterBattleInfoCommmon(monster,sptConfig, copyConfigData, copyConfigData.getCopyLevel(), energyLevel,attrs);
		}
		
		/// <summary>
		/// Derives a monster's stats from config and sets them. Energy level and grow data come
		/// from the role and copy configs, optionally overridden by energyLevel, the copy grow ID
		/// and attrs. HP and MP then come from grow columns, with custom per-character HP and copy
		/// HP lemmas applied afterwards. A missing role or grow config returns early and leaves the
		/// monster partly set.
		/// </summary>
		public static void initMonsterBattleInfoCommmon(IPlayer monster, RoleSpriteConfig sptConfig, CopyConfigData copyConfigData, int copyLevel, int energyLevel,List<AttrKeyValue> attrs = null)
		{
			RoleConfigData configData = monster.getRoleData().getConfigData() as RoleConfigData;
			if (configData == null)
			{
				if (DebugInfo.DEBUG)
					Debug.LogError(string.Format("RoleConfigData is null:{0}",monster.getRoleData().getConfigID()));
				return;
			}
			// The role config's energy level is applied first, so an energyLevel of -1 keeps it.
			monster.getRoleData().setEnergyLevel(configData.getEnergyLevel());
			GrowAttriConfigData growAttriConfigData = ConfigDataUtility.getGrowAttriConfigDataByLevel(configData.getGrowID(),copyConfigData.getGrowIDLevel(),copyConfigData.getMonsterType());
			if (growAttriConfigData == null)
			{
				if (DebugInfo.DEBUG)
					Debug.LogError(string.Format("GrowAttriConfigData is null with role configid:{0} role growid:{1} copy growIDLevel:{2} copy monterType:{3}", configData.getId(), configData.getGrowID(), copyConfigData.getGrowIDLevel(), copyConfigData.getMonsterType()));
				return;
			}
			monster.getRoleData().setGrowID(growAttriConfigData.getId());
			monster.getRoleData().setLevel(copyLevel);
			monster.setInCopy();
			if (energyLevel != -1)
			{
				monster.getRoleData().setEnergyLevel(energyLevel);
			}

			// The copy's grow ID replaces the grow ID found above when loadGrowID is set and the
			// ID is neither -1 nor 0.
			if (copyConfigData.loadGrowID()
			    && copyConfigData.getGrowID() != -1 && copyConfigData.getGrowID() != 0)
			{
				monster.getRoleData().setGrowID(copyConfigData.getGrowID());
			}
			
			Dictionary<int,int> newattrs = RoleUtility.getGrowAttriListByEnergyLevel(monster.getRoleData().energyLevel(),monster.getRoleData().growID());
			if (attrs != null)
			{
				// Entries in attrs overwrite attributes with the same key and add new ones; null
				// attrs leaves the grow attributes as they are.
				for (int i = 0,nAttrCount = attrs.Count; i < nAttrCount; ++i)
				{
					if (newattrs.ContainsKey(attrs[i].key))
					{
						newattrs[attrs[i].key] = attrs[i].value;
					}
					else
					{
						newattrs.Add(attrs[i].key,attrs[i].value);
					}
				}
				
			}
			monster.getRoleData().setPkAttriByDict(newattrs);

			GrowAttriConfigData growAttriConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GROW_ATTRI, monster.getRoleData().growID()) as GrowAttriConfigData;
			if (growAttriConfig == null)
			{
				if (DebugInfo.DEBUG)
				    DebugInfo.LogError(string.Format("Miss GrowAttriConfigData with Monster ID: {0}", monster.getRoleData().getConfigID()));
				return;
			}
			// Maximum HP is energy level times the grow HP column, truncated toward zero by the
			// int cast; for example 3 × 1250.5 = 3751.5 gives 3751. Current HP is filled to that
			// value.
			float hpMax = monster.getRoleData().energyLevel() * growAttriConfig.getGrowValueBy(GrowAttriConfigData.COLUMN_HP);
			monster.getRoleData().setHP((int)hpMax);
			monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
			monster.getRoleData().saveLastHP();
			monster.getRoleData().setMp((int)growAttriConfig.getGrowValueBy(GrowAttriConfigData.COLUMN_MP));			
			monster.getRoleData().setCurrentMP(monster.getRoleData().getMP());
			monster.getRoleData().setSP(monster.getRoleData().getSP());
			monster.getRoleData().setCurrentSP(0);
			
			monster.getFighter().disableKeyControl(true);
			monster.updateHeadHPInfo();
			if (monster.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER
			    && monster.getRoleData().getSubType() == CopyItemConfig.ItemSubType.MONSTER)
			{
				monster.setIgnoreDistance(true);
			}
			
			// Custom HP is indexed by the local player's role config ID minus one, so config ID 2
			// reads customHPs[1]. An index outside the list leaves the computed HP in place.
			if (null != sptConfig && sptConfig.customProperties)
			{
				int nCustomHp = 0;
				int nCharId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getConfigID();
				int nIndex = nCharId - 1;
				if (nIndex >= 0 && nIndex < sptConfig.customHPs.Count)
				{
					nCustomHp = sptConfig.customHPs[nIndex];
					monster.getRoleData().setHP(nCustomHp);
					monster.getRoleData().setCurrentHP(nCustomHp);
					monster.getRoleData().saveLastHP();
				}
			}
			
			// Saved after any custom HP, so the lemma below scales the custom value. For example,
			// an initial HP of 4000 with a lemma value of 0.25 gives 4000 × 1.25 = 5000.
			monster.getRoleData().saveInitHP();
			if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(CopyLemmaConfigData.TYPE_HP))
			{
				float hpLemmaMax = monster.getRoleData().getInitHP() * (1 + ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(CopyLemmaConfigData.TYPE_HP));
				monster.getRoleData().setHP((int)hpLemmaMax);
				monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
				monster.getRoleData().saveLastHP();
			}
			
		}
		#endregion
		
		/// <summary>
		/// Writes the position of the building point of this type into point and returns true; with
		/// no such point it returns false and point is left unchanged.
		/// </summary>
		public bool getSceneBuildingExitPoint(int buildingType, ref Vector3 point)
		{
			if (m_buildingPointMap.ContainsKey(buildingType))
			{
				point = m_buildingPointMap[buildingType].transform.position;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Final activation step for a character. In a city it gets city AI; in a copy the battle
		/// is told it is ready, lemma states are rechecked and battle AI is created.
		/// </summary>
		public void onPlayerShowTimeComplete(IPlayer player)
		{
			if (m_isInCity)
			{
				ApplicationControllerCenter.getInstance().aiApplicationController().createCityAI(player,false);
			}
			else
			{
				ApplicationControllerCenter.getInstance().battleApplicationController().notifyPlayerIsReady(player);
				ApplicationControllerCenter.getInstance().battleApplicationController().checkLemmaActiveStates();
				ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter());
			}
		}
		
		/// <summary>
		/// Creates five player role data entries with unique IDs 10100 to 10104 and config ID 2. It
		/// sends a scene add-player notification for each, at x = -37 to -33, y = -17 and z = 1, in
		/// the current scene.
		/// </summary>
		private void testAddPlayers()
		{
			int nSceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
			int nAddCount = 5;
			int nInitUniqueID = 10100;
			
			float baseX = -37;
			
			for (int i = 0; i < nAddCount; i++)
			{
				RoleData roleData = new RoleData(RoleData.RoleType.TYPE_PLAYER,null);               
				ClientCharPublicInfo charPublicInfo = new ClientCharPublicInfo();
				roleData.setCharBaseinfo(charPublicInfo,nInitUniqueID+i);
				roleData.setConfigID(2);
				roleData.m_realModelID = 102000;
				
				ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(roleData);
				
				AddPlayerVO table = new AddPlayerVO();
				table.roleData = roleData;
				table.position.x = baseX + i;
				table.position.y = -17;
				table.position.z = 1;										
				
				table.roleData.setCurrentScene(nSceneId);								
				ApplicationFacade.getInstance().SendNotification("SCENE_ADD_PLAYER", table);
			}						
		}
	}
}
