/*
 * Applies entity movement and state messages to players and NPCs in the terrain scene, and adds or
 * removes server-driven NPCs. onMovePlayer drops or defers each EntityMove by sync mode and host
 * role, and buffers messages for city players that are still loading. It then resolves the target
 * into the shared movePlayer field, fills serverPos from the scaled dest coordinates and
 * dispatches on move_type. onMovePlayerInner, syncPosition and the key handlers read movePlayer,
 * serverPos and notify as fields, so they rely on onMovePlayer setting them earlier in the same
 * call. Host key requests are rebuilt, broadcast via SYNC_PLAYER_MOVE and applied locally.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using com.bridano.v2.scene;

namespace CyviDor
{
	/**
	 * @brief  含地形和角色的场景逻辑driver，适用于世界场景、副本场景和镜像竞技场 
	 * 
	 */
	public partial class PlayerWithTerrainMediator : BaseApplicationViewMediator, ITerrainApplicationControllerEventListener, IGlobalTimerLocalListener, IGlobalTimerSyncListener
	{
		/// <summary>
		/// Entry point for every EntityMove aimed at a player. With skipJudge false the message
		/// first passes the filter below, which may drop it, queue it for a later frame or let it
		/// through. With skipJudge true it goes straight to lookup and dispatch. skipProgress is
		/// only passed on as the directly flag for jump, walk and move-to messages.
		/// </summary>
		protected void onMovePlayer(EntityMove moveData, bool skipJudge = false, bool skipProgress = false)
		{
			// In Server frame-sync mode this method applies nothing, whatever the move type or
			// skipJudge.
			if(BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
			{
				return ;
			}
			
			if(skipJudge == false)
			{
				// Inside a city, messages about the local player are dropped here, so only
				// skipJudge callers can apply them.
				if(m_bInCity == true && GameCommonInfo.MY_UID == moveData.entity_id)
				{
					return ;
				}
				
				// Frame-sync messages are never dispatched further. They have an effect only in
				// Host mode: a non-host client moves its sync frame to the message's framecount,
				// while the host ignores them.
				if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_FRAME)
				{
					if(BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Host)
					{
						if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
						{
							return ;
						}
						else
						{
							GlobalTimer.getInstance().setSyncFrameTo(moveData.framecount, true);
						}
					}
					return ;
				}
				else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_DOWN_HOST)
				{
					// KEY_DOWN_HOST messages matter only to the sync host in Host key-code mode;
					// every other client drops them. If the host's sync frame has already ended,
					// the message goes into m_syncExecuteMoves and addGlobalSyncListen is called.
					// Otherwise it falls through and is rebuilt and broadcast in the dispatch
					// below.
					if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host)
					{
						if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost() == false)
						{
							return ;
						}
						else if(GlobalTimer.getInstance().isSyncFrameEnd())
						{
							m_syncExecuteMoves.Add(moveData);
							addGlobalSyncListen();
							return ;
						}
					}
					else
					{
						return ;
					}
				}
				else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_UP_HOST)
				{
					// Same rules as the key-down case: only the host keeps it, and it is deferred
					// when the sync frame has ended.
					if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host)
					{
						if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost() == false)
						{
							return ;
						}
						else if(GlobalTimer.getInstance().isSyncFrameEnd())
						{
							m_syncExecuteMoves.Add(moveData);
							addGlobalSyncListen();
							return ;
						}
					}
					else
					{
						return ;
					}
				}
				else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_BIGSKILL_FLAG)
				{
					// A BIGSKILL_FLAG with the key-down keycode follows the host-only deferral
					// rule above. Any other keycode is dropped on the host in Host mode and
					// continues to the checks below on every other client.
					if(moveData.keycode == EntityMove.BIGSKILL_FLAG_KEYCODE_KEYDOWN)
					{
						if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host)
						{
							if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost() == false)
							{
								return ;
							}
							else if(GlobalTimer.getInstance().isSyncFrameEnd())
							{
								m_syncExecuteMoves.Add(moveData);
								addGlobalSyncListen();
								return ;
							}
						}
						else
						{
							return ;
						}
					}
					else if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost() == true)
					{
						return ;
					}
				}

				// In Host key mode the sync host drops incoming plain key messages; other clients
				// keep them.
				if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_DOWN
					|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_UP)
				{
					if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost() == true)
					{
						return ;
					}
				}
				
				// For the local player, a category is dropped when its sync mode is Local, or
				// Direct for keys and position: key events, property changes in Local property
				// mode, and the positional move types.
				if(GameCommonInfo.MY_UID == moveData.entity_id)// 自己
				{
					if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Local
						|| BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Direct)
					{
						if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_DOWN
							|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_UP)
						{
							return ;
						}
					}
					
					if(BattleSyncSettings.PropertySyncMode == BattleSyncSettings.SyncMode.Local
						&& moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_MODIFY_PROP)
					{
						return ;
					}

					if(BattleSyncSettings.PositionSyncMode == BattleSyncSettings.SyncMode.Local
						|| BattleSyncSettings.PositionSyncMode == BattleSyncSettings.SyncMode.Direct)
					{
						if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_JUMP
							|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_WALK
							|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_STOP_MOVE
							|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_NPC_WALK
							|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_TO_GROUND)
						{
							return ;
						}
					}
				}

				// A non-host client in Host key mode holds back any message stamped with a
				// framecount ahead of its own GlobalTimer.frameCount, storing it in m_syncMoves
				// and registering the sync listener. For example, a message for frame 120 arriving
				// at frame 118 is queued, while one for frame 118 or earlier is applied now.
				if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost() == false)
				{
					if(GlobalTimer.frameCount < moveData.framecount)
					{
						m_syncMoves.Add(moveData);
						addGlobalSyncListen();
						return ;
					}
				}
				else//主更新的没有数据广播，只有服务器广播从机数据
				{
					// Reached when the key mode is not Host or this client is the host. In either
					// case the sync host drops attack messages.
					if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_ATK
					  || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_BATK)
					{
						if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost() == true)
						{
							return ;
						}
					}
				}
			}

			// movePlayer is a shared field also read by onMovePlayerInner and syncPosition. It is
			// cleared first so a player from an earlier message cannot be acted on if no target is
			// found below.
			movePlayer = null;

			// City handling for other players has two stages: players with no cached data at all,
			// and players whose data exists but whose object is not in m_cachedAddPlayerDict yet.
			// Both stages always return, so only fully added players reach the dispatch below.
			if((m_bInCity == true) && (GameCommonInfo.MY_UID != moveData.entity_id))
			{
				if(m_cachedPlayerDataMap.ContainsKey(moveData.entity_id) == false)
				{
					
					// A player waiting to be re-added only has the position in its stored
					// AddPlayerVO refreshed, and only by positional move types; every other type
					// is discarded.
					if(m_cachedReAddPlayerDataMap.ContainsKey(moveData.entity_id) == true)
					{
						AddPlayerVO apd = m_cachedReAddPlayerDataMap[moveData.entity_id];
						// Dest values are scaled by fPosRate here, like the loader path below.
						if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_JUMP
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_WALK
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_STOP_MOVE
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_TO_GROUND
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_MOVE_TO
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_NPC_WALK)
						{
							apd.position = new Vector3(moveData.dest_x * fPosRate, moveData.dest_y * fPosRate, moveData.dest_z * fPosRate);
						}
					}
					else
					{
						// Players unknown to both maps are left to the dynamic loader. Positional
						// types update its recorded position and landing messages update its
						// landing state, with OUT_LANDING passing 0 and -1 rather than the
						// message's values.
						if(m_bInCity == true)
						{
							if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_JUMP
							   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_WALK
							   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_STOP_MOVE
							   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_TO_GROUND
							   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_MOVE_TO
							   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_NPC_WALK)
							{
								serverPos.x = moveData.dest_x * fPosRate;
								serverPos.y = moveData.dest_y * fPosRate;
								serverPos.z = moveData.dest_z * fPosRate;
								ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().updateDynamicAddPlayerPosition(moveData.entity_id, serverPos);
							}
							else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_IN_LANDING)
							{
								ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().updateDynamicAddPlayerLanding(moveData.entity_id, moveData.keycode, moveData.param1);
							}
							else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_OUT_LANDING)
							{
								ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().updateDynamicAddPlayerLanding(moveData.entity_id, 0, -1);
							}
						}
					}
					return ;
				}
				if(m_cachedAddPlayerDict.ContainsKey(moveData.entity_id) == false)
				{
					// The per-player message buffer is created on first use.
					if(m_cachedPlayerSyncMoves == null)
					{
						m_cachedPlayerSyncMoves = new Dictionary<int, List<EntityMove>>();
					}

					//正在加载中
					if(m_bInCity == true)
					{
						// While a player loads, only its latest position is kept: each positional
						// message overwrites the entry in dicPlayerPositionInQueue, so three walk
						// messages in a row leave just the third destination.
						if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_JUMP
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_WALK
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_STOP_MOVE
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_TO_GROUND
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_MOVE_TO
						   || moveData.move_type == EntityMove_MoveType.MOVE_TYPE_NPC_WALK)
						{
							serverPos.x = moveData.dest_x * fPosRate;
							serverPos.y = moveData.dest_y * fPosRate;
							serverPos.z = moveData.dest_z * fPosRate;
							if(dicPlayerPositionInQueue.ContainsKey(moveData.entity_id))
							{
								dicPlayerPositionInQueue[moveData.entity_id] = serverPos;
							}
							else
							{
								dicPlayerPositionInQueue.Add(moveData.entity_id,serverPos);
							}
							if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_STOP_MOVE
							   && m_newComingPlayer.ContainsKey(moveData.entity_id) == true)//足尖动作没做完，还在隐藏状态，停下时停掉
							{
								m_newComingPlayer.Remove(moveData.entity_id);
							}
							return ;
						}
					}
					// Non-positional messages are appended per entity, in arrival order, to
					// m_cachedPlayerSyncMoves.
					if(m_cachedPlayerSyncMoves.ContainsKey(moveData.entity_id) == false)
					{
						m_cachedPlayerSyncMoves.Add(moveData.entity_id, new List<EntityMove>());
					}
					m_cachedPlayerSyncMoves[moveData.entity_id].Add(moveData);
					return ;
				}
			}

			// The target is the local player, a city player from m_cachedAddPlayerDict, or,
			// outside a city, any player the battle controller knows. A missing target ends the
			// call.
			if(GameCommonInfo.MY_UID == moveData.entity_id)
			{
				movePlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			} 
			else if(m_cachedAddPlayerDict.TryGetValue(moveData.entity_id, out movePlayer) == false)
			{
				//正在加载中
				if(m_bInCity == true)
				{
					return ;
				}
				movePlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(moveData.entity_id);
				if(movePlayer == null)
				{
					return ;
				}
			}
			
			// serverPos is a shared field: the key handlers pass it to the big-skill missile
			// action, and the SCENE_REMOVE and idle-position branches use it, so it must be filled
			// before the dispatch.
			serverPos.x = moveData.dest_x * fPosRate;
			serverPos.y = moveData.dest_y * fPosRate;
			serverPos.z = moveData.dest_z * fPosRate;
			// The flags passed to onMovePlayerInner choose how the move lands. Jump, walk and
			// move-to use skipProgress as directly; to-ground snaps after stopping; stop-move
			// snaps; NPC walk stops first and forces the snap.
			if((moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_JUMP
				|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_WALK
				|| moveData.move_type == EntityMove_MoveType.MOVE_TYPE_MOVE_TO))
			{
				onMovePlayerInner(moveData, skipProgress, false);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_TO_GROUND)
			{
				onMovePlayerInner(moveData, true, true);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_STOP_MOVE)
			{
				// A player still in m_newComingPlayer is shown when it stops, and its entry is
				// removed so this happens once.
				if(m_newComingPlayer.ContainsKey(moveData.entity_id) == true)
				{
					IPlayer player = m_newComingPlayer[moveData.entity_id];
					if(player != null)
					{
						player.show();	
					}
					m_newComingPlayer.Remove(moveData.entity_id);
				}
				onMovePlayerInner(moveData, true);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_NPC_WALK)
			{
				onMovePlayerInner(moveData, true, true, true);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SCENE_REMOVE)
			{
				// The keycode picks the transfer stage. IN stops and snaps to serverPos, OUT snaps
				// and plays the transport end magic, and CHANGE_SCENE stops and plays the
				// transport start magic. Any other keycode walks there along a path found by the
				// terrain controller.
				if(moveData.keycode == EntityMove.SCENE_MOVE_KEYCODE_IN)
				{
					movePlayer.getFighter().stopMove();
					movePlayer.setPosition3Directly(serverPos, 0, true);
				}
				else if(moveData.keycode == EntityMove.SCENE_MOVE_KEYCODE_OUT)
				{
					movePlayer.setPosition3Directly(serverPos, 0, true);
					m_magicExecuterOthers.playTransportEndMagic(movePlayer);
				}
				else if(moveData.keycode == EntityMove.SCENE_MOVE_KEYCODE_CHANGE_SCENE)
				{
					movePlayer.getFighter().stopMove();
					m_magicExecuterOthers.playTransportStartMagic(movePlayer);
				}
				else
				{
					Vector3 currentPos = movePlayer.getPosition3();
					List<Vector3> pathPoints = ApplicationControllerCenter.getInstance().terrainApplicationController().findPathPoints(currentPos, serverPos);
					movePlayer.gotoPosition(serverPos, pathPoints, 360, "walk", null, true);		
				}
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_IN_LANDING)
			{
				// Landing messages act only if a landing NPC matches keycode and param1; otherwise
				// they are ignored.
				IslandLandingNPCObject landingNPC = ApplicationControllerCenter.getInstance().terrainApplicationController().getLandingNPC(moveData.keycode, moveData.param1);
				if(null != landingNPC)
				{
					landingNPC.landing(movePlayer, true);
				}
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_OUT_LANDING)
			{
				IslandLandingNPCObject landingNPC = ApplicationControllerCenter.getInstance().terrainApplicationController().getLandingNPC(moveData.keycode, moveData.param1);
				if(null != landingNPC)
				{
					landingNPC.leave(movePlayer, true);
				}
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_DOWN)
			{
				processMovementKeyDown(moveData, movePlayer);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_UP)
			{
				processMovementKeyUp(moveData, movePlayer);	
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_IDLE_POSITION)
			{
				// Idle position corrections are ignored while the player is in big-skill mode.
				if(movePlayer.getFighter().getPlayerDataMediator().getBigSkillMode() == false)
				{
					movePlayer.setIdlePosition3Directly(serverPos, moveData.keycode);
				}
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_MODIFY_PROP)
			{
				// Each field is applied only when its Specified flag is set, so a message can
				// carry any subset of random index, MP, SP and HP.
				if(moveData.randomSpecified == true)
				{
					movePlayer.getFighter().getPlayerDataMediator().setRandomIndex(moveData.random);
				}

				if(moveData.current_mpSpecified == true)
				{
					movePlayer.getRoleData().setCurrentMP(moveData.current_mp);
				}
				
				if(moveData.current_spSpecified == true)
				{
					movePlayer.getRoleData().setCurrentSP(moveData.current_sp);
				}

				
				if(moveData.current_hpSpecified == true)
				{
					// A dead player-type role is revived before its HP is written when the new HP
					// is positive. The trailing argument to these battle calls is true whenever
					// the message's thread is not THREAD_CLIENT_MAIN.
					if(movePlayer.getFighter().isAlive() == false
						&& movePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER
					   && moveData.current_hp > 0)
					{
						ApplicationControllerCenter.getInstance().battleApplicationController().revivePlayerInSyncMode(movePlayer.getFighter().getID(), true, (com.bridano.v2.scene.EntityMove_DataThread)moveData.thread != com.bridano.v2.scene.EntityMove_DataThread.THREAD_CLIENT_MAIN);
					}

					movePlayer.getRoleData().setCurrentHP(moveData.current_hp);
					ApplicationControllerCenter.getInstance().battleApplicationController().onPlayerDataChangeInSyncMode(movePlayer.getFighter(), (com.bridano.v2.scene.EntityMove_DataThread)moveData.thread != com.bridano.v2.scene.EntityMove_DataThread.THREAD_CLIENT_MAIN);
					// HP of zero or below also reports death, even if the fighter was already dead
					// before this message.
					if(moveData.current_hp <= 0)
					{
						ApplicationControllerCenter.getInstance().battleApplicationController().onPlayerIsDeadInSyncMode(movePlayer.getFighter(), (com.bridano.v2.scene.EntityMove_DataThread)moveData.thread != com.bridano.v2.scene.EntityMove_DataThread.THREAD_CLIENT_MAIN);
					}
				}

				// param2 is subtracted from current HP and clamped at zero, and death is reported
				// only if the fighter was alive before. For example, HP 120 with param2 50 leaves
				// 70, while param2 200 gives -80, stored as 0, and reports death.
				if(moveData.param2Specified == true && moveData.param2 != 0)
				{
					bool isAlive = movePlayer.getFighter().isAlive();
					int copyHP = (int)movePlayer.getRoleData().getCurrentHP() - moveData.param2;
					if(copyHP < 0)
					{
						copyHP = 0;
					}
					movePlayer.getRoleData().setCurrentHP(copyHP);

					if(copyHP <= 0 && isAlive == true)
					{
						ApplicationControllerCenter.getInstance().battleApplicationController().onPlayerIsDeadInSyncMode(movePlayer.getFighter(),(com.bridano.v2.scene.EntityMove_DataThread)moveData.thread != com.bridano.v2.scene.EntityMove_DataThread.THREAD_CLIENT_MAIN);
					}
				}
			}	
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_CHANGE_CONFIG)
			{	
				// The avatar list becomes the single avatar in param1. The suit model and real
				// model id are cleared before getRealModelIDByScene is called for ChangeModel.
				if(moveData.keycode == EntityMove.CHANGE_CONFIG_AVATAR)
				{
					int avatar_id = moveData.param1;
					RoleData rd = movePlayer.getRoleData();
					List<int> avatarList = new List<int>();
					avatarList.Add (avatar_id);
					rd.setAvatarList(avatarList);
					movePlayer.getRoleData().clearSuitModel ();
					movePlayer.getRoleData().clearRealModelID ();
					movePlayer.ChangeModel(movePlayer.getRoleData().getRealModelIDByScene(), true);
					
				}
				else if(moveData.keycode == EntityMove.CHANGE_CONFIG_BOAT)
				{
					// Boat, car and airship follow one pattern: store the new id from param1,
					// clear the carrier models, then ask the player to rebuild that carrier.
					int boat_id = moveData.param1;
					movePlayer.getRoleData().setConfigBoatId(boat_id);
					movePlayer.getRoleData().clearCarrierModels ();
					movePlayer.changeBoat(-1);
					
					
				}
				
				else if(moveData.keycode == EntityMove.CHANGE_CONFIG_CAR)
				{
					int car_id = moveData.param1;
					movePlayer.getRoleData().setConfigCarId(car_id);
					movePlayer.getRoleData().clearCarrierModels ();
					movePlayer.changeCar();		
				}
				
				else if(moveData.keycode == EntityMove.CHANGE_CONFIG_AIRSHIP)
				{
					int behavior_id = moveData.param1;
					movePlayer.getRoleData().setConfigAirshipId(behavior_id);	
					movePlayer.getRoleData().clearCarrierModels ();						
					movePlayer.changeAirship();	
				}
				
				else if(moveData.keycode == EntityMove.CHANGE_CONFIG_WEAPON)
				{
					// For weapon and cloth the behavior type comes from the keycode through
					// getBehaviorTypeByAvatar, and param1 holds the behavior id for that type.
					int weaponType = BehaviorConfigData.getBehaviorTypeByAvatar(moveData.keycode);
					int behavior_id = moveData.param1;	
					movePlayer.getRoleData().setConfigBehaviorID(weaponType, behavior_id);	
					movePlayer.getRoleData().clearBehavior(weaponType);									
					movePlayer.changeBehaviorConfig(weaponType);	
				}
				else if(moveData.keycode == EntityMove.CHANGE_CONFIG_CLOTH)
				{					
					int weaponType = BehaviorConfigData.getBehaviorTypeByAvatar(moveData.keycode);
					int behavior_id = moveData.param1;	
					movePlayer.getRoleData().setConfigBehaviorID(weaponType, behavior_id);	
					movePlayer.getRoleData().clearBehavior(weaponType);	
					movePlayer.changeBehaviorConfig(weaponType);	
				}				
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_TITLE)
			{
				// keycode 1 adds the title in param1; any other keycode removes it. The head title
				// display is refreshed either way.
				bool titleOpenOrClose = (moveData.keycode == 1);
				int titleId = moveData.param1;
				if (titleOpenOrClose == true) 
				{
					movePlayer.getRoleData().setTitle(titleId);
				}
				else
				{
					movePlayer.getRoleData().removeTitle(titleId);
				}
				movePlayer.updateHeadTitleInfo();
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_PET)
			{
				// For SYNC_PET, SYNC_HUNLING and SYNC_WEAPON the id travels in keycode rather than
				// param1.
				int m_FollowPetBaseID = moveData.keycode;				
				movePlayer.getRoleData().setFollowPetBaseID(m_FollowPetBaseID);
				movePlayer.updateFollowPet();
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_HUNLING)
			{
				int m_FolllowLingShouID = moveData.keycode;
				movePlayer.getRoleData().setFollowLingShouID(m_FolllowLingShouID);
				movePlayer.updateFollowLingShou();
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_WEAPON)
			{
				int sheng_qi_id = moveData.keycode;
				movePlayer.changeWeapon(sheng_qi_id);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_DOWN_HOST)
			{
				// The host turns a KEY_DOWN_HOST request into a plain SYNC_KEY_DOWN stamped with
				// its own frame count, the player's random index and current position. It
				// broadcasts that through SYNC_PLAYER_MOVE, then applies it locally. Position is
				// multiplied by SGamePlayer.posRate and the int cast drops the fraction.
				EntityMove entityMoveData = new EntityMove();
				entityMoveData.entity_id = moveData.entity_id;
				entityMoveData.move_type = EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_DOWN;
				entityMoveData.keycode = moveData.keycode;
				entityMoveData.random = movePlayer.getFighter().getPlayerDataMediator().getRandomIndex();
				entityMoveData.framecount = (int)GlobalTimer.frameCount;
				
				Vector3 currentPos = movePlayer.getPosition3();
				entityMoveData.dest_x = (int)(currentPos.x * SGamePlayer.posRate);
				entityMoveData.dest_y = (int)(currentPos.y * SGamePlayer.posRate);
				entityMoveData.dest_z = (int)(currentPos.z * SGamePlayer.posRate);
				// When param1 repeats BIG_SKILL_01, current_hp carries the incoming value scaled
				// by SGamePlayer.posRate rather than HP, and param1 is copied over.
				if(moveData.keycode == PlayerControlKeyCodeDefine.BIG_SKILL_01 && moveData.param1 == PlayerControlKeyCodeDefine.BIG_SKILL_01)
				{
					entityMoveData.current_hp = (int)(moveData.current_hp * SGamePlayer.posRate);
					entityMoveData.param1 = moveData.param1;
				}

				ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", entityMoveData);
				processMovementKeyDown(entityMoveData, movePlayer);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_UP_HOST)
			{
				// Key-up is rebuilt the same way, but the random index and position are filled
				// only for the BIG_SKILL_01 case. There current_hp is scaled by
				// SGamePlayer.posRate, and processMovementKeyUp multiplies it by fPosRate for the
				// missile action.
				EntityMove entityMoveData = new EntityMove();
				entityMoveData.entity_id = moveData.entity_id;
				entityMoveData.move_type = EntityMove_MoveType.MOVE_TYPE_SYNC_KEY_UP;
				entityMoveData.keycode = moveData.keycode;
				entityMoveData.framecount = (int)GlobalTimer.frameCount;
				if(moveData.keycode == PlayerControlKeyCodeDefine.BIG_SKILL_01 && moveData.param1 == PlayerControlKeyCodeDefine.BIG_SKILL_01)
				{
					entityMoveData.random = movePlayer.getFighter().getPlayerDataMediator().getRandomIndex();
					Vector3 currentPos = movePlayer.getPosition3();
					entityMoveData.dest_x = (int)(currentPos.x * SGamePlayer.posRate);
					entityMoveData.dest_y = (int)(currentPos.y * SGamePlayer.posRate);
					entityMoveData.dest_z = (int)(currentPos.z * SGamePlayer.posRate);
					entityMoveData.current_hp = (int)(moveData.current_hp * SGamePlayer.posRate);
					entityMoveData.param1 = moveData.param1;
				}
				ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", entityMoveData);
				
				processMovementKeyUp(entityMoveData, movePlayer);
			}
			else if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_BIGSKILL_FLAG)
			{
				// Only the key-down variant is rebroadcast, with keycode 0 and the host's random
				// index and frame count.
				if(moveData.keycode == EntityMove.BIGSKILL_FLAG_KEYCODE_KEYDOWN)
				{
					EntityMove entityMoveData = new EntityMove();
					entityMoveData.entity_id = moveData.entity_id;
					entityMoveData.move_type = EntityMove_MoveType.MOVE_TYPE_BIGSKILL_FLAG;
					entityMoveData.keycode = 0;
					entityMoveData.param1 = moveData.param1;
					entityMoveData.random = movePlayer.getFighter().getPlayerDataMediator().getRandomIndex();
					entityMoveData.framecount = (int)GlobalTimer.frameCount;
					ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", entityMoveData);
				}

				// param1 switches the player's AI on when it equals PlayerInputSwitch.On and off
				// otherwise. In COPY_TYPE_TEAM_FAKE copies the AI is left alone.
				int copyType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType();
				if(copyType != CopyConfigData.COPY_TYPE_TEAM_FAKE)
				{
					bool isEnable = (moveData.param1 == (int)RelayServerAppDefine.PlayerInputSwitch.On);
					if(isEnable == true)
					{
						ApplicationControllerCenter.getInstance().aiApplicationController().createAI(movePlayer.getFighter());
					}
					else 
					{
						ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(movePlayer.getFighter());
					}
				}
			}
		}

		/// <summary>
		/// NPC messages skip all filtering and only apply property changes, with the same
		/// Specified-flag rules as for players but without revival. Unknown ids and other move
		/// types are ignored.
		/// </summary>
		protected void onMoveNPC(EntityMove moveData, bool skipJudge = false)
		{
			IPlayer movePlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(moveData.entity_id);
			if(movePlayer == null)
			{
				return ;
			}
			
			if(moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_MODIFY_PROP)
			{
				if(moveData.randomSpecified == true)
				{
					movePlayer.getFighter().getPlayerDataMediator().setRandomIndex(moveData.random);
				}
				
				
				if(moveData.current_mpSpecified == true)
				{
					movePlayer.getRoleData().setCurrentMP(moveData.current_mp);
				}
				
				if(moveData.current_spSpecified == true)
				{
					movePlayer.getRoleData().setCurrentSP(moveData.current_sp);
				}
				
				
				if(moveData.current_hpSpecified == true)
				{
					movePlayer.getRoleData().setCurrentHP(moveData.current_hp);
					ApplicationControllerCenter.getInstance().battleApplicationController().onPlayerDataChangeInSyncMode(movePlayer.getFighter(), (com.bridano.v2.scene.EntityMove_DataThread)moveData.thread != com.bridano.v2.scene.EntityMove_DataThread.THREAD_CLIENT_MAIN);
					if(moveData.current_hp <= 0)
					{
						ApplicationControllerCenter.getInstance().battleApplicationController().onPlayerIsDeadInSyncMode(movePlayer.getFighter(), (com.bridano.v2.scene.EntityMove_DataThread)moveData.thread != com.bridano.v2.scene.EntityMove_DataThread.THREAD_CLIENT_MAIN);
					}
				}	
			}
		}

		/// <summary>
		/// In Direct or Local key mode the player replays the message itself through doMoveSync.
		/// Otherwise the position is synced first, outside big-skill mode, then the random index is
		/// applied and the key forwarded to the fighter with notify decided here.
		/// </summary>
		protected  void processMovementKeyDown(EntityMove moveData, IPlayer movePlayer)
		{
			if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Direct
				|| BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Local)
			{
				movePlayer.doMoveSync(moveData);
				return ;
			}
			
			// syncPosition reads the movePlayer field, not the parameter, so this method expects
			// both to be the same player, as onMovePlayer passes them.
			if(movePlayer.getFighter().getPlayerDataMediator().getBigSkillMode() == false)
			{
				syncPosition(moveData);
			}
			
			if(moveData.randomSpecified == true)
			{
				movePlayer.getFighter().getPlayerDataMediator().setRandomIndex(moveData.random);
			}
			
			// notify is a field. A big-skill key press during big-skill mode is forwarded
			// silently, and in attack mode every career except CAREER_2 fires the missile at
			// serverPos on key down.
			notify = true;
			if(moveData.keycode == PlayerControlKeyCodeDefine.BIG_SKILL_01
			  && movePlayer.getFighter().getPlayerDataMediator().getBigSkillMode() == true)
			{
				notify = false;
				if(movePlayer.getFighter().getPlayerDataMediator().getBigSkillAttackMode() == true
				  && movePlayer.getRoleData().getCareer() != (int)CareerDefine.CareerType.CAREER_2)
				{
					PlayerAttackAI.doBigSkillMissileAction(movePlayer, serverPos, 0);
				}
			}	
			movePlayer.getFighter().syncKeyDownEvent(moveData.keycode, notify);
		}

		protected  void processMovementKeyUp(EntityMove moveData, IPlayer movePlayer)
		{
			if(BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Direct
			   || BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Local)
			{
				movePlayer.doMoveSync(moveData);
				return ;
			}
			
			if(moveData.randomSpecified == true)
			{
				movePlayer.getFighter().getPlayerDataMediator().setRandomIndex(moveData.random);
			}

			
			notify = true;
			// On key up in big-skill mode, CAREER_2 fires its missile here with current_hp *
			// fPosRate. Outside attack mode, notify is turned back on when every bit of keycode is
			// still set in the fighter's real key-down codes: keycode 0b0100 against codes 0b0110
			// matches, against 0b0010 it does not.
			if(moveData.keycode == PlayerControlKeyCodeDefine.BIG_SKILL_01
			  && movePlayer.getFighter().getPlayerDataMediator().getBigSkillMode() == true)
			{
				notify = false;
				if(movePlayer.getFighter().getPlayerDataMediator().getBigSkillAttackMode() == true)
				{
					if(movePlayer.getRoleData().getCareer() == (int)CareerDefine.CareerType.CAREER_2)
					{
						PlayerAttackAI.doBigSkillMissileAction(movePlayer, serverPos, moveData.current_hp * fPosRate);
					}
				}
				else if((int)(movePlayer.getFighter().getRealUserKeyDownCodes() & moveData.keycode) == (int)moveData.keycode)
				{
					notify = true;
				}
			}
			movePlayer.getFighter().syncKeyUpEvent(moveData.keycode, notify);
		}

		/// <summary>
		/// Only a boxed int equal to PARAM_SYNC_PVP_BATTLE_TYPE triggers the battle start
		/// notification; null or other types fail the is test.
		/// </summary>
		protected void onSyncTriggerComplete(SceneTriggerPoint point, object param)
		{
			if((param is int) == true && (int)param == (int)EntityMove_Param.PARAM_SYNC_PVP_BATTLE_TYPE)
			{
				sendNotification("DO_START_BATTLE_ON_SERVER_TOLD", null, string.Empty);
			}
		}

		/// <summary>
		/// NPCs for any scene other than the local player's current one, or with no scene config,
		/// are ignored. During loading, city, gang and sea scenes queue the data once in
		/// m_cachedAddNPCDataList, and other scene types hand it to the dynamic loader. Outside
		/// loading it is added at once.
		/// </summary>
		protected void onAddNPC(AddNPCVO npcData)
		{
			if(npcData.sceneId != ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentScene())
			{
				return ;
			}

			SceneConfigData sceneConfigData = (ConfigDataManagerCenter.getInstance().getData(ConfigDataType.SCENE, npcData.sceneId) as SceneConfigData);
			if(null == sceneConfigData)
			{
				return ;
			}
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING) == true)
			{
				if(sceneConfigData.getType() == BaseCopyConfigData.TYPE_CITY || sceneConfigData.getType() == BaseCopyConfigData.TYPE_GANG || sceneConfigData.getType() == BaseCopyConfigData.TYPE_SEA)
				{
					if(m_cachedAddNPCDataList.Contains(npcData) == false)
					{
						m_cachedAddNPCDataList.Add(npcData);
					}
				}
				else
				{
					ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().addDynamicAddNPC(npcData);
				}
			}
			else
			{
				onAddNPCInner(npcData.npcId, sceneConfigData.getSceneType(), npcData);
			}
		}

		/// <summary>
		/// Server-spawned monsters are created only when the current scene part carries
		/// ActivityScene data with a matching monster config. The object from getMonster gets the
		/// server uid, subtype and group 2 before spawning. The spawned player then has setHP and
		/// setCurrentHP both given vo.hp, and that HP is saved as the last HP.
		/// </summary>
		protected void onAddNPCByServer(AddMonsterVO vo)
		{
			ActivityScene acs = (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData().getCustomPartData() as ActivityScene);
			if(acs != null)
			{
				RoleSpriteConfig roleInfo = acs.getMonster(vo.configID);
				if(roleInfo != null)
				{
					roleInfo.uniqueID = vo.uid;
					roleInfo.subType = (CopyItemConfig.ItemSubType)vo.subType;
					roleInfo.groupID = 2;
					IPlayer player = ApplicationControllerCenter.getInstance().terrainApplicationController().addMonsterDynamic(roleInfo,vo.copyID,vo.showtime, vo.enertyLevel, vo.attrs);
					if(player != null)
					{	
						player.getRoleData().setHP(vo.hp);
						player.getRoleData().setCurrentHP(vo.hp);
						player.getRoleData().saveLastHP();
					}
				}
			}
		}


		/// <summary>
		/// HP is zeroed and the change reported while the player still exists, before removal.
		/// removePlayerByID runs even when the lookup found nothing.
		/// </summary>
		protected void onRemoveNPCByServer(RemovePlayerVO vo)
		{
			IPlayer iplayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(vo.id);
			if(iplayer != null)
			{
				iplayer.getRoleData().setCurrentHP(0);
				ApplicationControllerCenter.getInstance().battleApplicationController().onPlayerDataChange(iplayer.getFighter());
			}
			ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(vo.id);
		}

		/// <summary>
		/// Only grounded fighters are corrected, and doing so overwrites the shared serverPos with
		/// the message's destination. The last argument is true only when thread is specified and
		/// differs from THREAD_CLIENT_MAIN.
		/// </summary>
		private void syncPosition(EntityMove moveData)
		{
			if(movePlayer.getFighter().isGrounded())
			{
				serverPos.x = moveData.dest_x * fPosRate;
				serverPos.y = moveData.dest_y * fPosRate;
				serverPos.z = moveData.dest_z * fPosRate;
				movePlayer.setSyncPosition(serverPos, moveData.threadSpecified == true && (com.bridano.v2.scene.EntityMove_DataThread)moveData.thread != com.bridano.v2.scene.EntityMove_DataThread.THREAD_CLIENT_MAIN);
			}
		}

		/// <summary>
		/// Applies a position message to the shared movePlayer. Nothing happens without a player or
		/// visual object, and Direct position mode delegates everything to doMoveSync.
		/// </summary>
		protected void onMovePlayerInner(EntityMove moveData, bool directly = false, bool stopFirst = false, bool bForceSetPos = false)
		{
			if(movePlayer == null || movePlayer.getVisualObject() == null)
			{
				return ;
			}

			if(BattleSyncSettings.PositionSyncMode == BattleSyncSettings.SyncMode.Direct)
			{
				movePlayer.doMoveSync(moveData);
				return ;
			}


			ulong __currentClientTime = (ulong)UtilityFunction.getTimeInMillis();
			ulong __clientTimeFromServerAfter = __currentClientTime - ServerTimeInfo.getInstance().getCheckerStartClientTime();
			ulong __currentServerTime = ServerTimeInfo.getInstance().getCheckerStartServerTime() + __clientTimeFromServerAfter; //到现在为止的差值
			ulong __serverTime_clientTime = __currentServerTime - moveData.csendtime;//服务器到客户端的延迟
			ulong __clientTime_serverTime = __serverTime_clientTime - (__currentClientTime - moveData.crecvdtime);//通讯用的2个延迟相加得到往返延迟，需要去除

			// A hidden visual object only gets its initial position set; stopFirst, directly and
			// the force flag have no effect then.
			if(movePlayer.getVisualObject().activeSelf == false)
			{
				movePlayer.setInitPosition3(new Vector3(moveData.dest_x * fPosRate, moveData.dest_y * fPosRate, moveData.dest_z * fPosRate));
			}
			else//委托给远端
			{
				if(stopFirst == true)
				{
					movePlayer.getFighter().stopMove();
				}

				if(m_bInCity == true)
				{
					// In a city a boat's heading travels in param1 to param3, scaled like the
					// position, and is applied only when param3Specified is set. With directly,
					// the object's right axis also turns to it at once.
					if(PlayerDataMediator.isBoatMove(movePlayer.getFighter().getPlayerDataMediator()) == true && moveData.param3Specified == true)
					{
						serverBoatForward.x = moveData.param1 * fPosRate;
						serverBoatForward.y = moveData.param2 * fPosRate;
						serverBoatForward.z = moveData.param3 * fPosRate;
						movePlayer.getFighter().getPlayerDataMediator().setBoatForward(serverBoatForward);

						if(directly == true)
						{
							movePlayer.getVisualObject().transform.right = serverBoatForward;
						}
					}
					if(directly == true || bForceSetPos == true)
					{
						movePlayer.setPosition3Directly(new Vector3(moveData.dest_x * fPosRate, moveData.dest_y * fPosRate, moveData.dest_z * fPosRate), 0, true);
					}
					else 
					{
						movePlayer.gotoPosition(new Vector3(moveData.dest_x * fPosRate, moveData.dest_y * fPosRate, moveData.dest_z * fPosRate), null, 0, "walk", null, false, true);
					}
				}
				else
				{
					// Outside a city, keycode carries the facing, with 0 meaning TURN_RIGHT.
					direction = (moveData.keycode == 0 ? GamePlayerState.TURN_RIGHT: moveData.keycode);

					if(directly == true || bForceSetPos == true)
					{
						// A snap happens when forced, or when host AI is off and the constant
						// config allows direct syncing. Otherwise a directly request leaves the
						// position unchanged.
						if(bForceSetPos == true || (movePlayer.isHostAIEnable() == false && canSyncPositionDirectly() == true))
						{
							movePlayer.setPosition3Directly(new Vector3(moveData.dest_x * fPosRate, moveData.dest_y * fPosRate, moveData.dest_z * fPosRate), direction);
						}
					}
					else 
					{
						// Non-snap moves go through gotoPosition, running for SYNC_WALK and
						// walking for every other type.
						movePlayer.gotoPosition(new Vector3(moveData.dest_x * fPosRate, moveData.dest_y * fPosRate, moveData.dest_z * fPosRate), null, direction, moveData.move_type == EntityMove_MoveType.MOVE_TYPE_SYNC_WALK ? "run" : "walk", null, false, true);
					}
				}
			}
		}

		/// <summary>
		/// The config flag is read once and cached in ms_syncPositionDirect, with -999 marking it
		/// as not yet loaded; a missing config counts as 1. Only a value of 1 allows direct
		/// syncing, so a config value of 0 or 2 disables it for every later call.
		/// </summary>
		public static bool canSyncPositionDirectly()
		{
			if(ms_syncPositionDirect == -999)
			{
				ConstConfigData constConfigData = (ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONST, 43) as ConstConfigData);
				if(constConfigData != null)
				{
					ms_syncPositionDirect = constConfigData.getValueBy(0);
				}
				else
				{
					ms_syncPositionDirect = 1;
				}
			}
			return ms_syncPositionDirect == 1;
		}

		protected void onPlaerAttackInner(EntityMove moveData)
		{

		}

		protected void onMovePlayerRegion(RegionPlayerVO regionData)
		{

		}


		/// <summary>
		/// 绑定rpg远征的雪碧棱消失效果
		/// </summary>
		/// <param name="player">Player.</param>
		/// <param name="sliceTexture">Slice texture.</param>
		protected void bindExpeditionPlayerDissolveState(IPlayer player, Texture2D sliceTexture)
		{
			// The renderer's material is switched to this shader and given the slice texture;
			// nothing changes when the renderer or its material is missing.
			Shader shader = Shader.Find ("Custom/DissolveForceField");
			if(null != player.getPlayerScript().mainRender && player.getPlayerScript().mainRender.material)
			{
				player.getPlayerScript().mainRender.material.shader = shader;
				player.getPlayerScript().mainRender.material.SetTexture("_SliceGuide", sliceTexture);
			}
		}


	}
}
