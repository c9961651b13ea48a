/*
 * Tracks one summon for its whole life. create spawns the configured number of monsters as body
 * players near the owner, the owner's target or the origin, then update runs each frame to decide
 * when the summon ends, and kill or killAndRemove tear the bodies down. For action-type 1 bodies
 * it also listens for the end of the started attack action, and onActionCompleted sets
 * motionComplete for update to read. Distance timers in m_bodyPlayerDists share their indexes with
 * bodyPlayers and pull back a body that stays too far from ownerBody. config must be set before
 * create.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor {
	public class SummonData
			: IFightActionEventListener	{
		public int id;
		public SummonConfigData config;
		public int ownerId;
		public int ownerGroup;
		public int ownerSubGroup;
		public GameObject ownerBody;
		/// <summary>
		/// Lifetime for end condition 0, in the same units as deltaTime; timeCount accumulates
		/// toward it.
		/// </summary>
		public float time;
		public float timeCount;

		/// <summary>
		/// Filled by create only when the config type is 1. It stays null otherwise, and update and
		/// kill then skip all body handling.
		/// </summary>
		public List<IPlayer> bodyPlayers;
		/// <summary>
		/// Set by onActionCompleted, or set directly in create when an action-type 1 summon has no
		/// skills to run.
		/// </summary>
		public bool motionComplete = false;

		/// <summary>
		/// Once false, update returns at once; kill and killAndRemove do not change it.
		/// </summary>
		public bool alive = true;

		public SummonData()	{
		}

		/// <summary>
		/// Runs once per frame. The body loop ends the summon when every body is dead. For action
		/// type 1 it also ends it once the motion is done and no living body still owns a missile.
		/// The end-condition checks below run even when there are no bodies.
		/// </summary>
		public void update(float deltaTime) {
			if (!alive) return;
			
			if (bodyPlayers != null && bodyPlayers.Count > 0) {
				int bc = bodyPlayers.Count;
				bool allDead = true;
				// noAttacker can only start true after the action-type 1 motion is done; any
				// living body with a missile still present turns it off.
				bool noAttacker = (config.getActionType() == 1 && motionComplete == true);
				for (int i = 0; i < bc; i++) {
					if (bodyPlayers[i].getFighter().isAlive()) {
						allDead = false;
						// Sub type 3 bodies that are falling are teleported back to the owner, and
						// the flag is cleared so this happens once per fall.
						if (config.getSubType() == 3 && bodyPlayers[i].getFighter().getPlayerDataMediator().getIsFallingDown()) {
							bodyPlayers[i].getFighter().getPlayerDataMediator().setIsFallingDown(false);
							moveSummonToOwner(bodyPlayers[i]);
						}

						if (config.getMaxDistance() > 0 && ownerBody != null)	{
							updateBodyPlayerDist(i, bodyPlayers[i], deltaTime);
						}

						if (noAttacker && ApplicationControllerCenter.getInstance().battleApplicationController()
								.containsMissileByOwnerID(bodyPlayers[i].getRoleData().uniqueID, bodyPlayers[i].getRoleData().groupID)) {
							noAttacker = false;
						}
					}
				}

				if (allDead) {
					alive = false;
				} else if (noAttacker) {
					//运动完成，且没有发射的攻击物件继续存在，则认为攻击物件消失
					alive = false;
				}
			}
			
			if (config.getEndCondition() == 0) {
				// The timer still advances in a call that has already ended the summon through its
				// bodies; the early return stops it from the next call on.
				timeCount += deltaTime;
				if (timeCount >= time) {
					//时间到，召唤物消失
					alive = false;
				}
			} else if (config.getEndCondition() == 2) {
				//某个位移AI完成，消失
				if (config.getActionType() != 1 && motionComplete) {
					// Action type 1 is excluded because its end is handled above through the
					// missile check.
					alive = false;
				}
			}
		}

		/// <summary>
		/// Per body index: x is the last measured distance to ownerBody and y the time spent beyond
		/// config.getMaxDistance(). PositiveInfinity in x marks a slot with no measurement yet.
		/// </summary>
		private List<Vector2> m_bodyPlayerDists;
		/// <summary>
		/// Holds the current distance; it is set to PositiveInfinity after a teleport so the slot
		/// starts over.
		/// </summary>
		private float m_tmpDist;
		
		/// <summary>
		/// Pulls a body back to ownerBody once it has stayed at or beyond the max distance for at
		/// least getMaxTime() and is in a free state. Example with max distance 5, max time 2 and
		/// deltaTime 0.5, with the body staying 6 away: the first call records 6 with timer 0, the
		/// next three raise the timer to 0.5, 1.0 and 1.5, and the fifth reaches 2.0 and teleports
		/// it.
		/// </summary>
		protected void updateBodyPlayerDist(int index, IPlayer bodyPlayer, float deltaTime) {
			if (m_bodyPlayerDists == null) {
				m_bodyPlayerDists = new List<Vector2>();
			}

			// Pads missing slots up to index with unmeasured entries, so any index can be visited
			// first.
			while (index >= m_bodyPlayerDists.Count) {
				m_bodyPlayerDists.Add(new Vector2(float.PositiveInfinity, float.PositiveInfinity));
			}

			Vector2 dist = m_bodyPlayerDists[index];
			m_tmpDist = Vector3.Distance(bodyPlayer.getPosition3(), ownerBody.transform.position);
			if (dist.x == float.PositiveInfinity) {
				dist.y = 0;
			} else if (dist.x < config.getMaxDistance()) {
				if (m_tmpDist < config.getMaxDistance()) {
				} else {
					dist.y = 0;
				}
			} else {
				// Coming back inside resets the timer, and staying outside adds this frame to it.
				if (m_tmpDist < config.getMaxDistance()) {
					dist.y = 0;
				} else {
					dist.y += deltaTime;
					// While the body is not free the timer keeps growing, and the teleport is
					// retried each frame until the body is free.
					if (dist.y >= config.getMaxTime() && isFreeState(bodyPlayer.getFighter().getState())) {
						moveSummonToOwner(bodyPlayer);
						// Both are set to infinity so the next call sees an unmeasured slot and
						// starts again from timer 0.
						m_tmpDist = float.PositiveInfinity;
						dist.y = float.PositiveInfinity;
					}
				}
			}
			
			// x always takes the current distance, or infinity right after a teleport.
			dist.x = m_tmpDist;
			m_bodyPlayerDists[index] = dist;
		}
		
		/// <summary>
		/// Teleports a body to ownerBody's position and plays config's effect there if one is set.
		/// It stops the body's movement and resets its AI when that AI is an AIBase, then turns it
		/// using the positions from before and after the move.
		/// </summary>
		protected void moveSummonToOwner(IPlayer bodyPlayer) {
			// Read before the move so the lookAt call at the end gets the starting position.
			Vector3 oldPos = bodyPlayer.getPosition3();
			Vector3 ownerPos = ownerBody.transform.position;
			if (config.getEffectId() > 0) {
				SceneEffectObject effect = BattleEffectManger.instance.getOtherEffect<SceneEffectObject>(config.getEffectId()) as SceneEffectObject;
				if (effect != null) {
					effect.transform.position = ownerPos;
                    // The effect id is stored as the effect's param, so the completion callback
                    // can hand the effect back to BattleEffectManger under that id.
                    effect.setParam(config.getEffectId());
					effect.play(onSummonShowEffectComplete);
				}
			}
			
			bodyPlayer.setPosition3Directly(ownerPos);
			AIBase ai = bodyPlayer.getFighter().getAIScript() as AIBase;
			if (ai != null) {
				bodyPlayer.getFighter().stopMove();
				ai.ResetAIState();
			}
			
			bodyPlayer.lookAt(oldPos, ownerPos);
		}
		
		/// <summary>
		/// Returns false for 14 specific state values and true for every other value. The
		/// comparisons test exact equality, so any value not listed, including the sum of two
		/// listed ones, counts as free.
		/// </summary>
		protected bool isFreeState(uint state) {
			if (state == 256u) {
				return false;
			}
			
			if (state == 262144u) {
				return false;
			}

			if (state == 512u) {
				return false;
			}

			if (state == 1024u) {
				return false;
			}

			if (state == 1073741824u) {
				return false;
			}

			if (state == 16u) {
				return false;
			}
			
			if (state == 65536u) {
				return false;
			}
			
			if (state == 128u) {
				return false;
			}
			
			if (state == 131072u) {
				return false;
			}
			
			if (state == 2048u) {
				return false;
			}
			
			if (state == 32u) {
				return false;
			}
			
			if (state == 64u) {
				return false;
			}
			
			if (state == 134217728u) {
				return false;
			}
			
			if (state == 16384u) {
				return false;
			}
			
			return true;
		}
        /// <summary>
        /// Effects started in moveSummonToOwner always carry their id as param and are recycled
        /// under it; an effect without a param is destroyed instead.
        /// </summary>
        protected void onSummonShowEffectComplete(SceneEffectObject effect)
        {
            if (effect.getParam() != null)
            {
                int effectId = (int)effect.getParam();
                BattleEffectManger.instance.recycleOtherEffect(effectId, effect);
            }
            else
            {
                UIWrapperHelper.instance.destroy(effect, true);
            }
        }

        /// <summary>
        /// Only config type 1 spawns bodies; other types leave bodyPlayers null. Born type 0 spawns
        /// at the owner, 1 at the owner's main attack target or at the owner when that target is
        /// not found, and 2 or any other value at the origin.
        /// </summary>
        public void create(IFightPlayer owner, CopyConfigData copyConfig, UIStatic.UIDelegate<IPlayer> createHandler)	{
			if (config.getType() == 1) {
				bodyPlayers = new List<IPlayer>();
				IPlayer player = null;
				int copies = config.getCount();
				// Bodies face left and use the left offsets when the owner is not facing right.
				bool ownerLeft = !owner.isFaceRight();
				Vector3 ownerPos = Vector3.zero;
				if (config.getBornType() == 0) {
					ownerPos = owner.getPosition();
				} else if (config.getBornType() == 1) {
					IPlayer target = (ApplicationControllerCenter.getInstance().battleApplicationController()).
						getPlayerByID(owner.getPlayerData().getMainAttackTarget());
					if (target != null)	 {
						ownerPos = target.getPosition3();
					} else {
						ownerPos = owner.getPosition();
					}
				} else if (config.getBornType() == 2) {
					ownerPos = Vector3.zero;
				}

				// Sub types other than 1 to 3 map to 0, so those bodies get owner info only when
				// getHitOwner is set.
				CopyItemConfig.ItemSubType subType = 0;
				if (config.getSubType() == 1) {
					subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON;
				} else if (config.getSubType() == 2) {
					subType = CopyItemConfig.ItemSubType.IMMOLATION;
				} else if (config.getSubType() == 3) {
					subType = CopyItemConfig.ItemSubType.ROBOT;
				}

				Vector3 angles = Vector3.zero;
				// The loop index i picks offsets and rotations by copy number, so a failed
				// createMonster leaves a gap without shifting the later copies.
				for (int i = 0; i < copies; i++) {
					// The shared auto id is decremented before use, so each body gets an id one
					// below the last one issued.
					player = ApplicationControllerCenter.getInstance().playerApplicationController()
						.createMonster(--GenerateAutoIDDefine.ms_autoRoleID, config.getValue(), ownerGroup, 1, subType, ownerSubGroup);
					if (player != null) {
						bodyPlayers.Add(player);
						player.getRoleData().setIsSummon(true);
						if (subType == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON ||
						    subType == CopyItemConfig.ItemSubType.IMMOLATION ||
						    subType == CopyItemConfig.ItemSubType.ROBOT)
						{
							SummonOwnInfo ownInfo = new SummonOwnInfo();
							ownInfo.ownRoleData = owner.getPlayerData();
							ownInfo.ownDataMediator = owner.getPlayerDataMediator();
							ownInfo.hitOwner = false;
							// TryGetValue leaves skillID at its default when config's id has no
							// summon skill entry.
							SkillInfoConfigData.sSummonSkillDict.TryGetValue(config.getId(), out ownInfo.skillID);
							player.getRoleData().setSummonOwnInfo(ownInfo);
						} else if (config.getHitOwner()) {
							SummonOwnInfo ownInfo = new SummonOwnInfo();
							ownInfo.ownRoleData = owner.getPlayerData();
							ownInfo.ownDataMediator = owner.getPlayerDataMediator();
							ownInfo.hitOwner = true;
							player.getRoleData().setSummonOwnInfo(ownInfo);
						}
						
						if (config.getActionType() == 1) {
							player.setIgnoreTriggers(true);
						}

						// Bodies of the three summon sub types get the simple fixed-stat setup;
						// all others get level-based stats.
						initSummonPlayer(player, copyConfig, player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON || player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.IMMOLATION || player.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ROBOT);
						// The body joins the battle and is passed to createHandler before its
						// gravity, position and facing are set below.
						ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(player, false);
						createHandler(player);
						
						if (config.getIgnoreGravity()) {
							player.getFighter().getPlayerDataMediator().setIgnoreGravity(true);
						}
						
						if (ownerLeft) {
							player.turnLeft();
							// The second argument is true only for action type 0.
							player.setInitPosition3(ownerPos + config.getBornOffsetLeft(i), config.getActionType() == 0, false);
						} else {
							player.turnRight();
        					player.setInitPosition3(ownerPos + config.getBornOffset(i), config.getActionType() == 0, false);
						}
						
						// When no born rotation is configured for this copy, the body's original
						// rotation is used.
						if (!config.getBornRotation(i, ref angles)) {
							angles = player.getPlayerOriginalRotation();
						}
						// Action type 2 only rotates the visual object; other types turn the
						// fighter toward the facing taken from the yaw.
						if (config.getActionType() == 2) {
							player.getVisualObject().transform.localEulerAngles = angles;
						} else {							
        					player.turnRealDirection(getBodyDirection(angles));
							if (config.getActionType() == 0) {
								// Action type 0 bodies get an AI that is told its owner; the as
								// cast yields null when the created AI is not a LittleSummonAI.
								LittleSummonAI summonAI = ApplicationControllerCenter.getInstance().aiApplicationController().createAI(player.getFighter()) as LittleSummonAI;
								if (summonAI != null) {
									summonAI.setOwner(owner);
								}
							} else if (config.getActionType() == 1) {
								player.getFighter().getPlayerDataMediator().setIsBeAttackProtectTime(true);
								if (config.getActionSkills() != null && config.getActionSkills().Count > 0) {
									AttackAction act = new AttackAction();
									act.m_skillIDList = config.getActionSkills();
									// This object then receives onActionCompleted when the skill
									// action ends, which sets motionComplete for update.
									act.setActionEventListener(this);
									player.getFighter().doAction(act);
								} else {
									// With no skills to run, the motion counts as done at once, so
									// update ends the summon on its next call unless a missile
									// exists.
									motionComplete = true;
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Rotates Vector3.right about the up axis by the yaw in angles.y and ignores x and z. A
		/// yaw of 0 gives (1,0,0), and 180 gives about (-1,0,0).
		/// </summary>
		protected Vector3 getBodyDirection(Vector3 angles) {
			Vector3 ret = Vector3.zero;
			ret = Quaternion.AngleAxis(angles.y,Vector3.up) * Vector3.right;
			return ret;
		}
		
		/// <summary>
		/// With simpleInit the body gets HP 1, MP 1 and SP 0 and is protected from attacks.
		/// Otherwise its stats come from grow data scaled by its energy level.
		/// </summary>
		protected void initSummonPlayer(IPlayer monster, CopyConfigData copyConfigData, bool simpleInit)	{
			if (simpleInit == true)	{
				monster.setInCopy();
				monster.getRoleData().setHP(1);
				monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
				monster.getRoleData().saveLastHP();
				monster.getRoleData().setMp(1);
				monster.getRoleData().setCurrentMP(monster.getRoleData().getMP());
				monster.getRoleData().setSP(0);
				monster.getRoleData().setCurrentSP(0.0f);
				monster.getFighter().getPlayerDataMediator().setIsBeAttackProtectTime(true);
				monster.getFighter().disableKeyControl(true);
				monster.updateHeadHPInfo();
			} else {
				RoleConfigData roleConfigData = monster.getRoleData().getConfigData() as RoleConfigData;
				// This value survives only when a copy config is given whose energy level is -1;
				// in every other case it is replaced below.
				monster.getRoleData().setEnergyLevel(roleConfigData.getEnergyLevel());
				GrowAttriConfigData growAttriConfigData = null;
				if (copyConfigData != null)	{
					// Grow data is looked up by the role's grow id at the copy's grow level and
					// monster type, or at level 1 and type 0 without a copy config.
					growAttriConfigData = ConfigDataUtility.getGrowAttriConfigDataByLevel(roleConfigData.getGrowID(), copyConfigData.getGrowIDLevel(), copyConfigData.getMonsterType());
				} else {
					growAttriConfigData = ConfigDataUtility.getGrowAttriConfigDataByLevel(roleConfigData.getGrowID(), 1, 0);
				}
				monster.getRoleData().setGrowID(growAttriConfigData.getId());
				if (copyConfigData != null)	{
					monster.getRoleData().setLevel(copyConfigData.getCopyLevel());
				} else {
					monster.getRoleData().setLevel(1);
				}
				
				monster.setInCopy();
				
				if (copyConfigData != null)	{
					if (copyConfigData.getEnergyLevel() != -1)	{
						monster.getRoleData().setEnergyLevel(copyConfigData.getEnergyLevel());
					}
					// The copy's grow id replaces the looked-up one only when loadGrowID is true
					// and the id is neither -1 nor 0.
					if (copyConfigData.loadGrowID() && copyConfigData.getGrowID() != -1 && copyConfigData.getGrowID() != 0) {
						monster.getRoleData().setGrowID(copyConfigData.getGrowID());
					}
				} else {
					monster.getRoleData().setEnergyLevel(1);
				}
				
				// The attributes and the HP below use the final energy level and grow id.
				Dictionary<int, int> pkAttriList = RoleUtility.getGrowAttriListByEnergyLevel(monster.getRoleData().energyLevel(), monster.getRoleData().growID());
				monster.getRoleData().setPkAttriByDict(pkAttriList);
				GrowAttriConfigData monsterGrowAttriConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GROW_ATTRI, monster.getRoleData().growID()) as GrowAttriConfigData;
				if((monsterGrowAttriConfigData == null) && DebugInfo.DEBUG)
				{
					DebugInfo.LogError(string.Format("Miss GrowAttriConfigData with Monster ID: {0}", monster.getRoleData().getConfigID()));
				}
				
				// HP is the energy level times the grow HP value, truncated and raised to at least
				// 1. Energy 3 with a grow value of 12.5 gives 37.5, truncated to 37; energy 0
				// gives 1.
				float hp = monster.getRoleData().energyLevel() * monsterGrowAttriConfigData.getGrowValueBy((int)(GrowAttriConfigData.COLUMN_HP));
				int nHp = (int)hp;
				if(nHp <= 0)
					nHp = 1;
				monster.getRoleData().setHP(nHp);
				monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
				monster.getRoleData().saveLastHP();
				monster.getRoleData().setMp((int)monsterGrowAttriConfigData.getGrowValueBy((int)(GrowAttriConfigData.COLUMN_MP)));
				monster.getRoleData().setCurrentMP(monster.getRoleData().getMP());
				monster.getRoleData().setSP(monster.getRoleData().getSP());
				monster.getRoleData().setCurrentSP(0.0f);
				monster.getFighter().disableKeyControl(true);
				monster.updateHeadHPInfo();
			}
		}

		/// <summary>
		/// Reports each still-living body to deadHandler with a null second argument, then kills
		/// every body in the battle and empties both per-body lists. alive is left unchanged.
		/// </summary>
		public void kill(UIStatic.UIDelegate<IFightPlayer, IFightPlayer> deadHandler) {
			if (config.getType() == 1) {
				if (bodyPlayers == null || bodyPlayers.Count <= 0) return;
				int bc = bodyPlayers.Count;
				for (int i = 0; i < bc; i++) {
					if (bodyPlayers[i].getFighter().isAlive()) {
						deadHandler(bodyPlayers[i].getFighter(), null);
					}
					ApplicationControllerCenter.getInstance().battleApplicationController().killPlayer(bodyPlayers[i].getFighter().getID(),
						true, config.getIgnoreDisappearEffect());
				}
				bodyPlayers.Clear();
				if (m_bodyPlayerDists != null) {
					m_bodyPlayerDists.Clear();
				}
			}
		}

		/// <summary>
		/// Removes bodies without reporting deaths: each one's AI is destroyed and it leaves the
		/// battle, and with destroy it is also destroyed through the player controller.
		/// </summary>
		public void killAndRemove(bool destroy) {
			if (config.getType() == 1) {
				if (bodyPlayers == null || bodyPlayers.Count <= 0) return;
				int bc = bodyPlayers.Count;
				for (int i = 0; i < bc; i++) {
					ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(bodyPlayers[i].getFighter());
					ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(bodyPlayers[i].getFighter().getID());
					if (destroy) {
						ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(bodyPlayers[i], false);
					}
				}
				bodyPlayers.Clear();
				if (m_bodyPlayerDists != null) {
					m_bodyPlayerDists.Clear();
				}
			}
		}
		
		/// <summary>
		/// Called when the action started in create ends. Action type 1 bodies are moved to
		/// GameCommonInfo.faraway and hidden rather than removed, and update ends the summon once
		/// no missile they own remains.
		/// </summary>
		public void onActionCompleted(IFightPlayer player, IFightAction action = null)	{
			motionComplete = true;
			if (config.getActionType() == 1) {
				player.setPosition(GameCommonInfo.faraway);
				player.hide();
			}
		}
	}
}
