/*
 * Shows one IPlayer inside a UI render hook and stores requests made while no player is attached.
 * Position, rotation, behavior, weapon, model and action requests are cached and replayed by
 * setPlayer. Battle mode switches the attached player between a fighter that reports its events
 * here and a dummy in city state. Attack frames and missile attacks produce missile systems and
 * missiles that updateMissiles advances while the listening flag is on. clearMissiles destroys the
 * missiles before each new player, action, mode switch and reset, and the header sprite gets title
 * and name-background prefabs from the title pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	// 只考虑单个玩家对象的情况
    public class UIRoleRenderHookComponent : IMissileLoopAgent, IDispose, IFightPlayerEventListener
	{
		/// <summary>
		/// Only stores settings; they take effect when setPlayer attaches a player. An angle of 0
		/// (the default) means no y-angle override, because only values greater than zero are
		/// applied.
		/// </summary>
		public UIRoleRenderHookComponent(CopyItemConfig.ItemSubType subType, int groupId, SceneConfigEnums.RoleFace face = SceneConfigEnums.RoleFace.Right, int defaultBehavior = 0, int defaultAngle = 0)
		{
			m_subType = subType;
			m_groupId = groupId;
			m_face = face;
			m_defaultBehavior = defaultBehavior;
			m_defaultAngle = defaultAngle;
		}
		
		/// <summary>
		/// Read by setPlayer and changeModel; only values greater than zero replace the visual
		/// object's local y euler angle.
		/// </summary>
		public void setDefaultRoleAngle(int value)
		{
			m_defaultAngle = value;
		}
		
		public void setNeedDispose(bool value)
		{
			m_needDispose = value;
		}
		
		/// <summary>
		/// Returns early on an unchanged value, so repeating a call neither clears missiles nor
		/// touches the player. The flag is stored even with no player, and setPlayer applies it
		/// later.
		/// </summary>
		public void setBattleMode(bool value)
		{
			if (m_battleMode == value)
			{
				return;
			}
			m_battleMode = value;
			if (m_player != null)
			{
				// Missiles from the previous mode are destroyed before the player is switched.
				clearMissiles();
				if (m_battleMode)
				{
					// The same two blocks appear in setPlayer; keep them in step, including the
					// order of the asDummy and setInCopy/setInCity calls.
					m_player.getFighter().setFightPlayerEventListener(this);
					m_player.getRoleData().setType((int)RoleData.RoleType.TYPE_PLAYER);
					m_player.asDummy(false);
					m_player.setInCopy();
				}
				else
				{
					m_player.getFighter().setFightPlayerEventListener(null);
					m_player.getRoleData().setType((int)RoleData.RoleType.TYPE_DUMMY);
					m_player.setInCity();
					m_player.asDummy(true);
				}
			}
		}
		
		public void setHeader(RoleHeaderSprite header)
		{
			m_header = header;
		}

		public void clearHeader()
		{
			m_header = null;
		}

		public void showHeaderTitle(bool showOrNot)
		{
			if (m_header != null)
			{
				if (showOrNot)
				{
					m_header.show();
				}
				else
				{
					m_header.hide();
				}
			}
		}

		/// <summary>
		/// For each of the two slots, an id that resolves to TitleConfigData gives a pooled prefab,
		/// and any other id gives null. Whatever the header setter returns is passed back to the
		/// pool. Sorting needs role data, so it only runs when a player is attached.
		/// </summary>
		public void setHeaderTitle(int titleID, int nameBGID)
		{
			if (m_header == null)
			{
				return;
			}
			TitleConfigData titleConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TITLE, titleID) as TitleConfigData;
			if (titleConfig != null)
			{
				PrefabPoolManager.instance.title.recycle(m_header.setRoleHeadTitle(PrefabPoolManager.instance.title.request(titleID)));
			}
			else
			{
				PrefabPoolManager.instance.title.recycle(m_header.setRoleHeadTitle(null));
			}
			// The name-background id is looked up in the same TITLE config table as the title id.
			titleConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.TITLE, nameBGID) as TitleConfigData;
			if (titleConfig != null)
			{
				PrefabPoolManager.instance.title.recycle(m_header.setRoleNameBG(PrefabPoolManager.instance.title.request(nameBGID)));
			}
			else
			{
				PrefabPoolManager.instance.title.recycle(m_header.setRoleNameBG(null));
			}
			if (m_player != null)
			{
				SPlayerHeaderInfo.sortRenderHeaderContent(m_header, m_player.getRoleData());
			}
		}

		public void clearHeaderTitle()
		{
			if (m_header == null)
			{
				return;
			}
			SPlayerHeaderInfo.clearHeaderTitle(m_header);
		}

		/// <summary>
		/// Detaches this listener and destroys missiles, but keeps cached requests, so they still
		/// replay on the next setPlayer; clearCacheData drops them.
		/// </summary>
		public void reset()
		{
			m_header = null;
			if (m_player != null)
			{
				clearMissiles();
				m_player.getFighter().setFightPlayerEventListener(null);
				m_player = null;
			}
			m_player = null;
	    }
		
		public bool hasPlayer()
		{
			return (m_player != null);
		}
		
		/// <summary>
		/// Order matters. The subtype, group, initial position, facing, behavior argument and
		/// default angle come first, followed by the cached position, rotation, behavior, weapon
		/// and model, then the mode, and the cached action last. A null player only clears missiles
		/// and leaves later requests to be cached.
		/// </summary>
		public void setPlayer(IPlayer player, Vector3 position, int behavior = 0)
		{
			clearMissiles();
			m_player = player;
			if (m_player != null)
			{
				m_player.getRoleData().setSubType(m_subType);
				m_player.getRoleData().groupID = m_groupId;
				m_player.setInitPosition3(position, m_battleMode, false);
				// A face value other than the four handled here leaves the facing unchanged.
				if (m_face == SceneConfigEnums.RoleFace.Right)
				{
					m_player.turnRight();
				}
				else if (m_face == SceneConfigEnums.RoleFace.Left)
				{
					m_player.turnLeft();
				}
				else if (m_face == SceneConfigEnums.RoleFace.Up)
				{
					m_player.turnDirection(Vector3.up);
				}
				else if (m_face == SceneConfigEnums.RoleFace.Down)
				{
					m_player.turnDirection(Vector3.down);
				}
				m_player.playBehavior(behavior);
				// For example, m_defaultAngle 90 sets the local euler y to 90 and keeps x and z; a
				// missing visual object skips this step.
				if (m_defaultAngle > 0 && m_player.getVisualObject() != null)
				{
					Vector3 euler = m_player.getVisualObject().transform.localEulerAngles;
					euler.y = m_defaultAngle;
					m_player.getVisualObject().transform.localEulerAngles = euler;
				}
				// A cached behavior replaces the behavior argument played above. A cached rotation
				// replaces the whole euler set, including the default angle.
				if (m_hasPositionCache)
				{
					m_hasPositionCache = false;
					setPosition(m_cachedPosition);
				}
				if (m_hasRotationCache)
				{
					m_hasRotationCache = false;
					setRotation(m_cachedRotation);
				}
				if (m_hasBehaviorCache)
				{
					m_hasBehaviorCache = false;
					playBehavior(m_cachedBehavior);
				}
				if (m_hasWeaponCache)
				{
					m_hasWeaponCache = false;
					changeWeapon(m_cachedWeapon);
				}
				if (m_hasModelCache)
				{
					m_hasModelCache = false;
					changeModel(m_cachedModel);
				}
				if (m_battleMode)
				{
					m_player.getFighter().setFightPlayerEventListener(this);
					m_player.getRoleData().setType((int)RoleData.RoleType.TYPE_PLAYER);
					m_player.asDummy(false);
					m_player.setInCopy();
				}
				else
				{
					m_player.getFighter().setFightPlayerEventListener(null);
					m_player.getRoleData().setType((int)RoleData.RoleType.TYPE_DUMMY);
					m_player.setInCity();
					m_player.asDummy(true);
				}
				// The action is replayed only after the battle or dummy mode is set, so it runs on
				// a fighter already in its mode.
				if (m_hasActionCache)
				{
					m_hasActionCache = false;
					doAction(m_cachedAction);
				}
			}
		}
		
		public void setHookCamera(Camera cam)
		{
			m_hookCamera = cam;
		}
		
		/// <summary>
		/// Copies only the weapon id, avatar list and gang id, name and job. Other role fields stay
		/// as they are, and a null argument or a missing player does nothing.
		/// </summary>
		public void updateRoleData(RoleData newRoleData)
		{
			if (newRoleData == null)
			{
				return;
			}
			if (m_player != null)
			{
				m_player.getRoleData().weaponid = newRoleData.weaponid;
                m_player.getRoleData().setAvatarList(newRoleData.getAvatarList());
                m_player.getRoleData().setGangID(newRoleData.getGangID());
                m_player.getRoleData().setGangName(newRoleData.getGangName());
                m_player.getRoleData().setGangJob(newRoleData.getGangJob());
			}
		}
		
		/// <summary>
		/// Not cached: ignored without a player and when equal to the stored value. clearCacheData
		/// sets the stored value to -1, so the next call with any other value goes through.
		/// </summary>
		public void setReplaceIdleBehavior(int behavior)
		{
			if (m_player != null && m_defaultBehavior != behavior)
			{
				m_defaultBehavior = behavior;
				m_player.getFighter().getPlayerDataMediator().setReplaceIdleBehavior(behavior);
			}
		}
		
		/// <summary>
		/// Without a player, only the last behavior is kept, and bRestart is not stored, so the
		/// replay uses the default true.
		/// </summary>
		public void playBehavior(int behavior, bool bRestart = true)
		{
			if (m_player != null)
			{
				m_hasBehaviorCache = false;
				m_player.playBehavior(behavior, bRestart);
			}
			else
			{
				m_hasBehaviorCache = true;
				m_cachedBehavior = behavior;
			}
		}
		
		/// <summary>
		/// Not cached; dropped when no player is attached, like playBehaviorConfig below.
		/// </summary>
		public void playBehaviors(List<BehaviorVO> behaviors)
		{
			if (m_player != null)
			{
				m_player.playBehaviors(behaviors);
			}
		}
		
		public void playBehaviorConfig(int configID)
		{
			if (m_player != null)
			{
				m_player.playBehaviorConfig(configID);
			}
		}
		
		public void updatePlayerBehaviorConfig()
		{
			if (m_player != null)
			{
				m_player.getFighter().getPlayerSprite().updateBehaviorConfig();
			}
		}
		
		public void setIgnoreGravity(bool ignore)
		{
			if (m_player != null)
			{
				m_player.getFighter().getPlayerDataMediator().setIgnoreGravity(ignore);
			}
		}
		
		/// <summary>
		/// Returns whether a player is attached, and nothing more.
		/// </summary>
		public bool isRoleBehaviorPlaying()
		{
			if (m_player == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns 0 when no player is attached.
		/// </summary>
		public int getBehavior()
		{
			if (m_player == null)
			{
				return 0;
			}
			return m_player.getFighter().getPlayerSprite().getCurrentBehavior();
		}
		
		public float getBehaviorProgress()
		{
			if (m_player == null)
			{
				return 0f;
			}
			return m_player.getFighter().getPlayerSprite().getAnimationProgress();
		}
		
		/// <summary>
		/// Sets all three local euler angles. A cached value is replayed after the default angle,
		/// so it overrides that angle.
		/// </summary>
		public void setRotation(Vector3 value)
		{
			if (m_player != null)
			{
				m_hasRotationCache = false;
				m_player.getVisualObject().transform.localEulerAngles = value;
			}
			else
			{
				m_hasRotationCache = true;
				m_cachedRotation = value;
			}
		}
		
		/// <summary>
		/// Adds to the current local euler angles; not cached, so it is lost without a player.
		/// </summary>
		public void setRotationOffset(Vector3 offset)
		{
			if (m_player != null)
			{
				m_player.getVisualObject().transform.localEulerAngles += offset;
			}
		}
		
		/// <summary>
		/// An attached player is moved with setPosition3Directly; setInitPosition3 is only used
		/// when a player is attached.
		/// </summary>
		public void setPosition(Vector3 value)
		{
			if (m_player != null)
			{
				m_hasPositionCache = false;
				m_player.setPosition3Directly(value);
			}
			else
			{
				m_hasPositionCache = true;
				m_cachedPosition = value;
			}
		}
		
		/// <summary>
		/// With no player this returns Vector3.zero, the same value as a role standing at the
		/// origin.
		/// </summary>
		public Vector3 getPosition()
		{
			if (m_player != null)
			{
				return m_player.getPosition3();
			}
			return Vector3.zero;
		}
		
		public float getHeight()
		{
			if (m_player != null)
			{
				return m_player.getPlayerHeight();
			}
			return 0f;
		}
		
		public float getRadius()
		{
			if (m_player != null)
			{
				return m_player.getPlayerRadius();
			}
			return 0f;
		}
		
		public void changeWeapon(int weaponId)
		{
			if (m_player != null)
			{
				m_hasWeaponCache = false;
				m_player.changeWeapon(weaponId);
			}
			else
			{
				m_hasWeaponCache = true;
				m_cachedWeapon = weaponId;
			}
		}
		
		/// <summary>
		/// A positive id that isRoleSuitModel accepts is negated before it is used or cached, for
		/// example 1005 becomes -1005. The cached replay passes -1005 back in, fails the &gt; 0
		/// test and is not negated again.
		/// </summary>
		public void changeModel(int modelID)
		{
			if (modelID > 0 && ConfigDataManagerCenter.isRoleSuitModel(modelID))
			{
				modelID = -modelID;
			}
			if (m_player != null)
			{
				m_hasModelCache = false;
				m_player.ChangeModel(modelID);
				// The default angle is applied again after the model change.
				if (m_defaultAngle > 0)
				{
					Vector3 euler = m_player.getVisualObject().transform.localEulerAngles;
					euler.y = m_defaultAngle;
					m_player.getVisualObject().transform.localEulerAngles = euler;
				}
			}
			else
			{
				m_hasModelCache = true;
				m_cachedModel = modelID;
			}
		}
		
		/// <summary>
		/// Missiles from the previous action are destroyed before the new one starts. Without a
		/// player, only the latest action is kept.
		/// </summary>
		public void doAction(BaseFightAction action)
		{
			if (m_player != null)
			{
				clearMissiles();
				m_hasActionCache = false;
				m_player.getFighter().doAction(action);
			}
			else
			{
				m_hasActionCache = true;
				m_cachedAction = action;
			}
		}
		
		/// <summary>
		/// With a player, this destroys missiles and resets the fighter states; without one, it
		/// drops a queued action. Other caches are untouched.
		/// </summary>
		public void stopAction()
		{
			if (m_player != null)
			{
				clearMissiles();
				m_player.getFighter().resetStates();
			}
			else if (m_hasActionCache)
			{
				m_hasActionCache = false;
				m_cachedAction = null;
			}
		}
		
		/// <summary>
		/// Skill ids are added in call order, for example releaseSkill(10, 11, 12) gives [10, 11,
		/// 12]. A null or empty ids array adds only id.
		/// </summary>
		public void releaseSkill(int id, params int[] ids)
		{
			AttackAction action = new AttackAction();
			action.m_skillIDList.Add(id);
			if (ids != null && ids.Length > 0)
			{
				for (int i = 0, icnt = ids.Length; i < icnt; i++)
				{
					action.m_skillIDList.Add(ids[i]);
				}
			}
			doAction(action);
		}
		
		/// <summary>
		/// This and the two methods below differ only in the beAttackState value. All three go
		/// through doAction, so they are cached when no player is attached.
		/// </summary>
		public void beAttack()
		{
			BeAttackAction action = new BeAttackAction();
			action.beAttackState = 256u;
			doAction(action);
		}
		
		public void beAttackFall()
		{
			BeAttackAction action = new BeAttackAction();
			action.beAttackState = 512u;
			doAction(action);
		}
		
		public void beAttackFly()
		{
			BeAttackAction action = new BeAttackAction();
			action.beAttackState = 1024u;
			doAction(action);
		}
		
		/// <summary>
		/// Stops listening first, then destroys each missile through the player application
		/// controller and empties both lists. Missile systems are only removed from their list, not
		/// destroyed here.
		/// </summary>
		public void clearMissiles()
		{
			unlisten();
			if (m_aliveMissiles.Count > 0)
			{
				for (int i = 0, icnt = m_aliveMissiles.Count; i < icnt; i++)
				{
					ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_aliveMissiles[i]);
				}
				m_aliveMissiles.Clear();
			}
			m_aliveMissileSystems.Clear();
		}
		
		/// <summary>
		/// listen and unlisten only toggle the flag that updateMissiles checks.
		/// </summary>
		protected void listen()
		{
			if (m_listening)
			{
				return;
			}
			m_listening = true;
		}
		
		protected void unlisten()
		{
			if (m_listening == false)
			{
				return;
			}
			m_listening = false;
		}
		
		/// <summary>
		/// Does nothing unless listening. Missiles are updated but never removed here. Dead systems
		/// are collected during the loop and removed afterwards, so the indexed loop is not
		/// shifted. Listening stops once both lists are empty.
		/// </summary>
		public void updateMissiles(float deltaTime)
		{
			if (m_listening == false)
			{
				return;
			}
			if (m_aliveMissiles.Count > 0)
			{
				for (int i = 0, icnt = m_aliveMissiles.Count; i < icnt; i++)
				{
					m_aliveMissiles[i].update(deltaTime);
				}
			}
			if (m_aliveMissileSystems.Count > 0)
			{
				// Allocated only when a system has died in this frame.
				List<IMissileSystem> deads = null;
				for (int i = 0, icnt = m_aliveMissileSystems.Count; i < icnt; i++)
				{
					m_aliveMissileSystems[i].update(deltaTime);
					if (m_aliveMissileSystems[i].isAlive() == false)
					{
						if (deads == null)
						{
							deads = new List<IMissileSystem>();
						}
						deads.Add(m_aliveMissileSystems[i]);
					}
				}
				if (deads != null && deads.Count > 0)
				{
					for (int i = 0, icnt = deads.Count; i < icnt; i++)
					{
						m_aliveMissileSystems.Remove(deads[i]);
					}
				}
			}
			if (m_aliveMissileSystems.Count <= 0 && m_aliveMissiles.Count <= 0)
			{
				unlisten();
			}
		}
		
		/// <summary>
		/// Drops every queued request and the header reference, and sets the default behavior to
		/// -1. The attached player and its missiles are left as they are.
		/// </summary>
		public void clearCacheData()
		{
		    m_hasActionCache = false;
		    m_hasBehaviorCache = false;
		    m_hasModelCache = false;
		    m_hasPositionCache = false;
		    m_hasRotationCache = false;
		    m_hasWeaponCache = false;
		    m_cachedAction = null;
		    m_cachedBehavior = 0;
		    m_cachedModel = 0;
		    m_cachedPosition = Vector3.zero;
		    m_cachedRotation = Vector3.zero;
		    m_cachedWeapon = 0;
		    m_defaultBehavior = -1;
			m_header = null;
		}
		
		/// <summary>
		/// Null means requests go into the caches below.
		/// </summary>
		protected IPlayer m_player;
		protected int m_defaultBehavior;
		protected int m_defaultAngle;
		private SceneConfigEnums.RoleFace m_face = SceneConfigEnums.RoleFace.Right;
        private CopyItemConfig.ItemSubType m_subType;
		private int m_groupId;
		/// <summary>
		/// Each m_hasXCache flag marks whether the matching m_cachedX holds a request. A flag is
		/// needed because 0 and Vector3.zero are valid values.
		/// </summary>
		private bool m_hasPositionCache = false;
		private bool m_hasRotationCache = false;
		private bool m_hasBehaviorCache = false;
		private bool m_hasWeaponCache = false;
		private bool m_hasModelCache = false;
		private bool m_hasActionCache = false;
		private Vector3 m_cachedPosition = Vector3.zero;
		private Vector3 m_cachedRotation = Vector3.zero;
		private int m_cachedBehavior = 0;
		private int m_cachedWeapon = 0;
		private int m_cachedModel = 0;
		private BaseFightAction m_cachedAction = null;
		private bool m_needDispose = false;
		private bool m_battleMode = false;
		private bool m_listening = false;
		/// <summary>
		/// Filled by onMissileAttack; m_aliveMissiles below is filled by addMissile.
		/// </summary>
		private List<IMissileSystem> m_aliveMissileSystems = new List<IMissileSystem>();
        private List<IMissile> m_aliveMissiles = new List<IMissile>();
		private RoleHeaderSprite m_header = null;
		private Camera m_hookCamera = null;
		
		#region IFightPlayerEventListener
		public void onAttackStart(IFightPlayer fighter, int nSkill, int type)
		{
		}

	    public void onUniqueAttackStart(IFightPlayer fighter, int nSkill)
	    {
	    }

	    public void onFateAttackStart(IFightPlayer fighter, int nFateID)
	    {
	    }

	    /// <summary>
	    /// Null frame data and types 1 through 8 are ignored. Any other positive type becomes the
	    /// missile id, for example 12 gives MissileAction missileID 12 with the frame's facing and
	    /// skill id. Zero or negative types do nothing.
	    /// </summary>
	    public void onAttackFrame(IFightPlayer fighter, AttackDataVo vo)
		{
		    if (vo.nFrameData == null)
		    {
		        return;
		    }
			if (vo.nFrameData.nBeAttackType == 1
				|| vo.nFrameData.nBeAttackType == 4
				|| vo.nFrameData.nBeAttackType == 3
				|| vo.nFrameData.nBeAttackType == 2
				|| vo.nFrameData.nBeAttackType == 5
				|| vo.nFrameData.nBeAttackType == 6
				|| vo.nFrameData.nBeAttackType == 7
				|| vo.nFrameData.nBeAttackType == 8)
			{
				return;
			}
			if (vo.nFrameData.nBeAttackType > 0)
			{
			    MissileAction action = new MissileAction();
			    action.missileID = vo.nFrameData.nBeAttackType;
			    action.faceRight = vo.faceRight;
			    action.skillID = vo.skillInfo.getSkillID();
				onMissileAttack(fighter,action); 
			}
		}
		
		public void onStateChange(IFightPlayer fighter, object param = null)
		{
		}
		
		/// <summary>
		/// A null system from the controller is ignored. The system is registered, and listening is
		/// turned on before emitMissile runs, so missiles it emits are updated from the next
		/// updateMissiles call on.
		/// </summary>
		public void onMissileAttack(IFightPlayer fighter, MissileAction action)
		{
			IMissileSystem sys = ApplicationControllerCenter.getInstance().battleApplicationController().createMissileBy(fighter, action);
			if (sys != null)
			{
				m_aliveMissileSystems.Add(sys);
				sys.setLoopAgent(this);
				listen();
				sys.emitMissile();
			}
		}

		public void onSummonAttack(IFightPlayer fighter, SummonAction action)
		{
		}
		
		public void onMoveTo(IFightPlayer fighter, Vector2 destPosition)
		{
		}
		
		public void onCDChange(IFightPlayer fighter, List<SkillCDInfo> info)
		{
		}
		
		public void onUniqueCDChange(IFightPlayer fighter, UniqueSkillInfo info)
		{
		}
		public void onCallSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
		{
		}
		public void onMagicSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
		{
		}
		public void onDodgeSkillCDChange(IFightPlayer fighter, SkillCDInfo info)
		{
		}
		public void onWeaponBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal)
		{
		}
		public void onMagicSkillBuffCDChange(IFightPlayer fighter, float cdLeft, float cdTotal)
		{
		}
		public void onDataChange(IFightPlayer fighter, RoleData data)
		{
		}
		
		public void onComboChange(IFightPlayer fighter, ComboVO vo)
		{
		}
		
		public void onPositionUpdate(IFightPlayer fighter, Vector3 position)
		{
		}
		
		public void onPlaySound(IFightPlayer fighter, int nSound)
		{
		}
		
		public void doShake(int nShake)
		{
		}
		
		public void doWind(float nLevel, int nTime)
		{
		}

		public void onUserKeyDown(IFightPlayer fightPlayer, int userKeyDown)
		{
		}

		public void onUserKeyUp(IFightPlayer fightPlayer, int userKeyUp)
		{
		}

		public void onTriggerActionComplete(IFightPlayer fightPlayer, int id)
		{
		}

		public void onFightPlayerInvisibleInLogicChanged(IFightPlayer fightPlayer, bool invisible)
		{
		}

		public void onFightPlayerCarrierGearsChanged(IFightPlayer fightPlayer, int gears)
		{
		}

		public void onFightPlayerCarrierAccGearsCDChanged(IFightPlayer fightPlayer, float cdLeft, float cdTotal)
		{
		}

		#endregion
		/// <summary>
		/// When the missile's fighter uses an SPlayerSprite, ignore-distance is set on it before
		/// the missile is tracked.
		/// </summary>
		public void addMissile(IMissile missile)
		{
			SPlayerSprite sPlayerSprite = missile.getFighter().getPlayerSprite() as SPlayerSprite;
			if (sPlayerSprite != null)
			{
				sPlayerSprite.setIgnoreDistance(true);
			}
			m_aliveMissiles.Add(missile);
			listen();
		}

		#region IDispose
		/// <summary>
		/// Runs reset whatever the value of destroy.
		/// </summary>
		public void dispose(bool destroy)
		{
			reset();
		}
		#endregion
	}
}
