/*
 * Runs a timer-driven state machine that steers one combat unit: it picks the nearest eligible
 * opponent, chooses a skill, then patrols, chases, attacks or dodges. The global late timer calls
 * onGlobalTimerLate, which lets DoAI run only on one frame in every AI_MAX_RANDOM. DoAI binds the
 * fighter lazily through InitMonster, finds a target, checks for counterattacks in OnFrame, then
 * hands over to HandleState, which subclasses fill in. Every move, attack or stop is sent as an
 * action to m_self.doAction, and onActionCompleted and the collision callbacks feed results back
 * by changing nNowState. SetSelfFighter must run before StartAI, because the timer listener is
 * keyed by m_uniqueid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// The base class holds the shared decision steps and the Handle* state handlers. HandleState,
    /// HandleAttackDistance, HandleWarningSearchState and the other empty virtuals are hooks that
    /// subclasses override to route each nNowState to its handler.
    /// </summary>
    public class AIBase : AIRandomSerial, IRoleCollisionEventListener, IFightActionEventListener, IFightPlayerCollisionEventListener, IGlobalTimerLateListener
    {
        /// <summary>
        /// These are the values held by nNowState and nLastState. STATE_BE_ATTACK (10) also serves
        /// as a dodge type in GetVoidWarningType and as the first random threshold in
        /// GetVoidWarningDestPos.
        /// </summary>
        public const int STATE_NONE = 0;
        public const int STATE_IDLE = 1;
        public const int STATE_PATROL = 2;
        public const int STATE_CHASE = 3;
        public const int STATE_ATTACK = 4;
        public const int STATE_ATTACKING = 5;
        public const int STATE_WARNING_CHASE = 6;
        public const int STATE_VOID_WARNING = 7;
        public const int STATE_WARNING_SEARCH = 8;
        public const int STATE_PATROL_SEARCH = 9;
        public const int STATE_BE_ATTACK = 10;
        public const int STATE_RUN_TO_ATTACK = 11;
        public const int STATE_RUSH_TO_ATTACK = 12;
        public const int STATE_ATTACK_INTERRUPT = 13;
        public const int STATE_RUN_AWAY = 14;

        public const int RAND_MAX = 10000;
        /// <summary>
        /// This is the idle think interval used when no AI config is loaded, in GlobalTimer.time
        /// units. It is also the per-retry factor in the patrol offset and the downward height
        /// limit in GetPatrolDestPosition.
        /// </summary>
        public const int AI_THINK_TIME = 1;
        public const int AI_ATTACK_DISTANCE = 1;
        /// <summary>
        /// This factor halves the attack area size in GetAttackRects, so area_size is a full width.
        /// It also sets the 0.5 step that each failed patrol search adds to the offset.
        /// </summary>
        public const float m_half_host_size = 0.5f;
        /// <summary>
        /// In the shown code this value (20) is used only as the second random threshold in
        /// GetVoidWarningDestPos.
        /// </summary>
        public const int AI_CHASE_DISTANCE = 20;
        /// <summary>
        /// This is the throttle period: each instance thinks once every 12 timer frames, in the
        /// slot given by m_randomRemainder.
        /// </summary>
        public const int AI_MAX_RANDOM = 12;

        /// <summary>
        /// UpdateEnimyList rebuilds this on every call as a list of player lists, one per opposing
        /// group. GetNewEnimy scans every entry. The duplicate check uses IndexOf, which compares
        /// list references, so the same group list object is added only once.
        /// </summary>
        public List<List<IPlayer>> m_enimy_lists = new List<List<IPlayer>>();

        /// <summary>
        /// SetState writes both this field and nLastState. No transition rules are enforced here.
        /// </summary>
        public int nNowState;
        public int nLastState;
        /// <summary>
        /// This holds the GlobalTimer.time of the last idle decision. Resetting it to now forces a
        /// full getAiThinkTime wait before HandleIdleState acts again.
        /// </summary>
        public float nLastThinkTime;
        public IFightPlayer m_self;
        public global::RoleSpriteConfig m_selfConfig;
        public IPlayer m_ip;
        /// <summary>
        /// This is the current target. DoAI seeds it from getHero and GetNewEnimy then replaces it
        /// with the nearest eligible opponent. Most handlers drop back to idle when it is null or
        /// its fighter is dead.
        /// </summary>
        public IPlayer m_hero;
        /// <summary>
        /// This is the start point of the current patrol or chase leg. Random-style patrols return
        /// here after hitting a wall.
        /// </summary>
        public Vector3 m_orgin_pos;
        /// <summary>
        /// For back-and-forth patrols this is the far end of the leg; it is swapped with m_dest_pos
        /// each time a new leg starts.
        /// </summary>
        public Vector3 m_last_pos;
        /// <summary>
        /// This is the target point of the current move. Move2Pos and Move2PosWithFaceTarget
        /// overwrite it with the destination they send.
        /// </summary>
        public Vector3 m_dest_pos;
        public bool m_start_ai;
        public int m_my_groupid;
        public int m_my_subGroupId;
        public int m_aiId; //暂时只是给data存储在文件里用
        public RoleMonsterAIConfigData m_monster_ai;
        /// <summary>
        /// This is the queue of skill ids for the next attack. DoAttack assigns this same list
        /// object to attAction.m_skillIDList, so clearing it here also empties the action's list.
        /// HandleAttackingState and updateMonsterAI clear it, and CheckChoseAttackSkill refills it
        /// only when it is empty.
        /// </summary>
        public List<int> m_chosed_skillid;
        public uint m_attack_type;
        /// <summary>
        /// This holds the config of the last chosen skill. Its attack area decides whether the
        /// target is in reach in HandleIdleAction and HandleChaseState.
        /// </summary>
        public SkillInfoConfigData m_skillcfg;
        public BeAttackScope m_beAttackScope;
        public BeAttackScope m_self_beAttackScope;
        public float m_beattack_radius;
        /// <summary>
        /// This is the GlobalTimer.time at which the current dodge began; HandleVoidWarning
        /// measures m_warning_time from it.
        /// </summary>
        public float m_warning_start_time;
        public float m_warning_time;
        public RoleConfigData m_hero_cfg;
        public RoleConfigData m_ai_role_cfg;
        /// <summary>
        /// 0 selects back-and-forth patrolling along x and 1 selects a random single step.
        /// UpdatePatrolStyle draws it.
        /// </summary>
        public int m_patrol_index;
        /// <summary>
        /// This is set to 1 once a patrol move has been issued. For style 0 it makes the next
        /// GetPatrolDestPosition call swap endpoints instead of computing a fresh leg.
        /// </summary>
        public int m_patroling;
        public bool m_init_monster;
        public Vector2 m_attack_warning_speed;
        public Vector2 m_void_warning_speed;
        /// <summary>
        /// The dodge type drawn by GetVoidWarningType. Move2PosWithFaceTarget sends it as the
        /// replacement behavior while in STATE_VOID_WARNING.
        /// </summary>
        public int m_void_warning_behavior;
        public bool m_attacking;
        /// <summary>
        /// This is the fighter's be-attack count at the last check. HandleReverseAttack compares
        /// against it to spot new hits.
        /// </summary>
        public int m_last_combo;
        /// <summary>
        /// This is the facing seen at the previous CheckCannotMove call. A side collision counts as
        /// stuck only if the facing has not changed since then.
        /// </summary>
        public bool m_last_face_right;
        /// <summary>
        /// This counts failed patrol-destination searches. Each failure shortens the next patrol
        /// step by 0.5, and the count is reset once a reachable point is found.
        /// </summary>
        public int m_search_patrol_pos_count;
        /// <summary>
        /// This is the fighter id used as the key for the timer and collision listener
        /// registrations. SetSelfFighter copies it from m_self.getID().
        /// </summary>
        public int m_uniqueid;
        public int m_last_r;
        /// <summary>
        /// When false, DoAI runs InitMonster again on its next tick. ResetAI clears it.
        /// </summary>
        public bool m_init_self;
        /// <summary>
        /// This is the frame slot in the range 0..11 in which this instance thinks, taken from the
        /// unit's uniqueID.
        /// </summary>
        private int m_randomRemainder;

        public AIBase()
        {
        }

        /// <summary>
        /// Starts idle with the AI off. m_init_self starts true, so DoAI calls InitMonster only
        /// while m_self is still null.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            nNowState = STATE_IDLE;
            nLastState = STATE_NONE;
            nLastThinkTime = 0;
            m_start_ai = false;
            m_init_monster = false;
            m_search_patrol_pos_count = 0;
            m_init_self = true;
        }

        /// <summary>
        /// Once set, DoAI and the collision callbacks return at once, so no action is issued to a
        /// fighter during teardown.
        /// </summary>
        protected bool m_disposed = false;

        /// <summary>
        /// Sets the disposed flag before unregistering so that callbacks arriving during teardown
        /// are ignored. The collision listener is removed under m_uniqueid, the same key
        /// SetSelfFighter registered.
        /// </summary>
        public virtual void OnDestroy()
        {
            m_disposed = true;
            StopAI();
            ApplicationControllerCenter.getInstance().roleCollisionApplicationController().removeCollisionListener(m_uniqueid, this);
        }

        /// <summary>
        /// Picks a dodge type by cumulative weight. Each entry's rate is added to a running total,
        /// and the first entry whose total reaches the random draw wins. Example: rates 30 and 70
        /// with a draw of 45 give a total of 30, which is too small, then 100, so the second entry
        /// is chosen. If nothing matches (empty list or draw above the total), the STATE_BE_ATTACK
        /// dodge is used. The result is written to spd, m_warning_time and m_void_warning_behavior.
        /// </summary>
        public void GetVoidWarningType(ref Vector2 spd)
        {
            if (m_monster_ai != null)
            {
                int rate = 0;
                int res = getRandomNumber();
                foreach (VoidWarningRate o in m_monster_ai.m_void)
                {
                    rate += o.rate;
                    if (res <= rate)
                    {
                        // Only the STATE_BE_ATTACK type uses the first defence speed; every other
                        // type uses the second.
                        if (o.type == STATE_BE_ATTACK)
                        {
                            spd = m_ai_role_cfg.getWarningDefenceSpeed();
                        }
                        else
                        {
                            spd = m_ai_role_cfg.getWarningDefenceSpeed2();
                        }
                        m_warning_time = m_monster_ai.GetWarningTimeByVoidType(o.type);
                        m_void_warning_behavior = o.type;
                        return;
                    }
                }
            }
            m_warning_time = m_monster_ai.GetWarningTimeByVoidType(STATE_BE_ATTACK);
            spd = m_ai_role_cfg.getWarningDefenceSpeed();
            m_void_warning_behavior = STATE_BE_ATTACK;
        }

        public virtual void SetIPlayer(IPlayer ip)
        {
            m_ip = ip;
        }

        /// <summary>
        /// Binds this component to its fighter and loads its configs. Without a RoleSpriteConfig it
        /// returns early, leaving m_init_self as it was, so DoAI retries on every tick while m_self
        /// is null. With getfighter true it looks up the player by uniqueID and calls
        /// SetSelfFighter. The monster AI config and role config are then both read by configID,
        /// and the turn and move locks follow the AI config, or are released when none is found.
        /// </summary>
        public virtual void InitMonster(bool getfighter = true)
        {
            m_selfConfig = this.gameObject.GetComponent<global::RoleSpriteConfig>();
            if (m_selfConfig == null)
            {
                return;
            }
            if (getfighter)
            {
                IPlayer ip = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(m_selfConfig.uniqueID);
                if (ip != null)
                {
                    IFightPlayer ft = ip.getFighter();
                    if (ft != null)
                    {
                        SetSelfFighter(ft);
                    }
                }
            }
            // The random serial is filled here, ahead of the first getRandomNumber call in
            // UpdatePatrolStyle below.
            CheckRandomSerail();
            // A new list replaces any queued skill ids, so re-initialising drops a pending attack
            // choice.
            m_chosed_skillid = new List<int>();
            m_attacking = false;
            m_monster_ai = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_MONSTER_AICONFIG, m_selfConfig.configID) as RoleMonsterAIConfigData;
            if (m_self != null)
            {
                if (m_monster_ai != null)
                {
                    m_self.getPlayerSprite().setLockTurn(m_monster_ai.isLockTurn());
                    m_self.getPlayerSprite().setLockMove(m_monster_ai.isLockMove());
                }
                else
                {
                    m_self.getPlayerSprite().setLockTurn(false);
                    m_self.getPlayerSprite().setLockMove(false);
                }
            }
            UpdatePatrolStyle();
            m_ai_role_cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, m_selfConfig.configID) as RoleConfigData;
            m_attack_warning_speed = m_ai_role_cfg.getWarningAttackSpeed();
            m_void_warning_speed = m_ai_role_cfg.getWarningDefenceSpeed();
            m_self_beAttackScope = m_ai_role_cfg.m_beAttackScope;
            m_last_combo = 0;
            m_init_self = true;
        }

        /// <summary>
        /// This field is scratch storage for GetNewEnimy's distance to each candidate.
        /// </summary>
        private float dis;

        /// <summary>
        /// This is the unit's own position after the sync-mode filter. All state checks compare
        /// against it, while GetNewEnimy measures from the raw transform.position.
        /// </summary>
        public Vector3 getPosition()
        {
            Vector3 localPosition = transform.position;
            GameFunction.filterPositionInSyncMode(ref localPosition);
            return localPosition;
        }

        /// <summary>
        /// Switches to another AI config at runtime, but only when the id differs from the loaded
        /// one and a fighter is bound. On success it clears the skill queue and reapplies the
        /// locks. For an unknown id the old config stays loaded, the locks are released, and in
        /// debug builds an error is logged.
        /// </summary>
        public void updateMonsterAI(int aiID)
        {
            if (m_self != null)
            {
                if (m_monster_ai == null || m_monster_ai.getId() != aiID)
                {
                    RoleMonsterAIConfigData raicData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_MONSTER_AICONFIG, aiID) as RoleMonsterAIConfigData;
                    if (raicData != null)
                    {
                        m_monster_ai = raicData;
                        m_chosed_skillid.Clear();
                        m_self.getPlayerSprite().setLockTurn(m_monster_ai.isLockTurn());
                        m_self.getPlayerSprite().setLockMove(m_monster_ai.isLockMove());
                    }
                    else
                    {
                        m_self.getPlayerSprite().setLockTurn(false);
                        m_self.getPlayerSprite().setLockMove(false);
                        if (DebugInfo.DEBUG)
                        {
                            Debug.LogError(string.Format("[志强]MultiRoleSectionConfig里没有正确配置ai_id:{0}", aiID));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This single attack action is reused by DoAttack and reset before each attack.
        /// </summary>
        private AttackAction attAction = null;

        /// <summary>
        /// Binds the fighter, copies its group ids and registers for collisions. The frame slot is
        /// |uniqueID % 12|, and C# % keeps the sign, so uniqueID 30 gives 6 and -7 gives 7.
        /// Spreading units over slots spreads their thinking across frames.
        /// </summary>
        public void SetSelfFighter(IFightPlayer ft)
        {
            m_self = ft;
            m_aiId = m_self.getPlayerData().getAIid();
            m_randomRemainder = (int)Math.Abs(m_self.getPlayerData().uniqueID % AI_MAX_RANDOM);
            m_my_groupid = m_self.getPlayerData().groupID;
            m_my_subGroupId = m_self.getPlayerData().subGroupID;
            m_self.setCollisionEventListener(this);
            ApplicationControllerCenter.getInstance().roleCollisionApplicationController().addCollisionListener(m_self.getID(), this);
            m_uniqueid = m_self.getID();
        }

        /// <summary>
        /// Fills the serial only when it is missing or empty, so later calls keep the existing
        /// sequence. It adds 100 values from Random.Range(0, 101), which for ints gives 0 to 100
        /// inclusive.
        /// </summary>
        public void CheckRandomSerail()
        {
            if (m_randomSerial == null || m_randomSerial.Count <= 0)
            {
                m_randomSerial = new List<int>();
                for (int i = 0; i < 100; i++)
                {
                    int rdm = UnityEngine.Random.Range(0, 101);
                    m_randomSerial.Add(rdm);
                }
            }
        }
        /// <summary>
        /// A draw of 50 or less picks back-and-forth patrolling; anything higher picks random
        /// steps. Resetting m_patroling makes the next destination a fresh leg.
        /// </summary>
        public void UpdatePatrolStyle()
        {
            int rate = getRandomNumber();
            if (rate <= 50)
            {
                this.m_patrol_index = 0;
            }
            else
            {
                this.m_patrol_index = 1;
            }
            this.m_patroling = 0;
        }
        /// <summary>
        /// Registers for late timer ticks under m_uniqueid, so the fighter must be bound first.
        /// Setting nLastThinkTime to now means the first idle decision waits one full think
        /// interval.
        /// </summary>
        public override void StartAI()
        {
            m_start_ai = true;
            GlobalTimer.getInstance().addGlobalTimerLateListener(this, m_uniqueid);
            nLastThinkTime = GlobalTimer.time;
            m_warning_start_time = 0f;
        }
        /// <summary>
        /// Clearing m_start_ai also makes any tick that is still delivered do nothing.
        /// </summary>
        public override void StopAI()
        {
            m_start_ai = false;
            GlobalTimer.getInstance().removeGlobalTimerLateListener(this);
        }
        /// <summary>
        /// Drops the fighter and target bindings. Because m_init_self becomes false, the next DoAI
        /// runs InitMonster again.
        /// </summary>
        public override void ResetAI()
        {
            m_self = null;
            m_hero = null;
            m_init_self = false;
            m_ip = null;
        }
        /// <summary>
        /// Stops the fighter and returns to idle. HandleIdleState runs right after nLastThinkTime
        /// is set to now, so it acts only if the think time is zero or less; otherwise it returns
        /// and the decision comes one interval later.
        /// </summary>
        public override void ResetAIState()
        {
            base.ResetAIState();
            if (m_self != null)
            {
                m_self.stopMove();
            }
            this.SetState(STATE_IDLE);
            nLastThinkTime = GlobalTimer.time;
            this.HandleIdleState();
        }

        /// <summary>
        /// Rebuilds m_enimy_lists from the battle controller. With custom group connections, each
        /// candidate group is added only when getCustomGroupSearchConnection allows it for this
        /// group and subgroup. In sync-key mode the enemy group is checked per subgroup 0..5, and
        /// otherwise as a whole (-1). Groups 0 and 3 and the friend subgroups 0..5 are then checked
        /// the same way. Without custom connections, enemy-group units target the friend group and
        /// everyone else targets the enemy group. Friend-group units also get the extra enemy teams
        /// listed for their subgroup.
        /// </summary>
        public virtual void UpdateEnimyList()
        {
            m_enimy_lists.Clear();
            bool isSyncKeyMode = m_self != null ? m_self.isSyncKeyMode() : false;
            List<IPlayer> tmplist = null;
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().useCustomGroupConnections())
            {
                if(isSyncKeyMode)
                {
                    for (int i = 0; i <= 5; i++)
                    {
                        if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(m_my_groupid, m_my_subGroupId, PlayerGroupDefine.ENEMY, i, isSyncKeyMode))
                        {
                            tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroupDouble(PlayerGroupDefine.ENEMY, i);
                            // Empty lists are skipped, and the reference check keeps one shared
                            // list from being added twice.
                            if (tmplist != null && tmplist.Count > 0 && m_enimy_lists.IndexOf(tmplist) == -1)
                            {
                                m_enimy_lists.Add(tmplist);
                            }
                        }
                    }
                }
                else if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(m_my_groupid, m_my_subGroupId, PlayerGroupDefine.ENEMY, -1, isSyncKeyMode))
                {
                    tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(PlayerGroupDefine.ENEMY);
                    if (tmplist != null && tmplist.Count > 0)
                    {
                        m_enimy_lists.Add(tmplist);
                    }
                }
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(m_my_groupid, m_my_subGroupId, 0, -1, isSyncKeyMode))
                {
                    tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(0);
                    if (tmplist != null && tmplist.Count > 0)
                    {
                        m_enimy_lists.Add(tmplist);
                    }
                }
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(m_my_groupid, m_my_subGroupId, 3, -1, isSyncKeyMode))
                {
                    tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(3);
                    if (tmplist != null && tmplist.Count > 0)
                    {
                        m_enimy_lists.Add(tmplist);
                    }
                }
                for (int i = 0; i <= 5; i++)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(m_my_groupid, m_my_subGroupId, PlayerGroupDefine.FRIEND, i, isSyncKeyMode))
                    {
                        tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroupDouble(PlayerGroupDefine.FRIEND, i);
                        if (tmplist != null && tmplist.Count > 0 && m_enimy_lists.IndexOf(tmplist) == -1)
                        {
                            m_enimy_lists.Add(tmplist);
                        }
                    }
                }
            }
            else
            {
                // Default pairing: enemy-group units look at the friend group.
                if (m_my_groupid == PlayerGroupDefine.ENEMY)
                {
                    tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(PlayerGroupDefine.FRIEND);
                    if (tmplist != null && tmplist.Count > 0)
                    {
                        m_enimy_lists.Add(tmplist);
                    }
                }
                else
                {
                    tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(PlayerGroupDefine.ENEMY);
                    if (tmplist != null && tmplist.Count > 0) { m_enimy_lists.Add(tmplist); }
                    if (m_my_groupid == PlayerGroupDefine.FRIEND)
                    {
                        int[] enemy_team_list = PlayerGroupDefine.getEnemyTeamElse(m_my_subGroupId);
                        if (enemy_team_list != null)
                        {
                            int len = enemy_team_list.Length;
                            for (int i = 0; i < len; i++)
                            {
                                tmplist = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByEnemyTeam(enemy_team_list[i]);
                                if (tmplist != null && tmplist.Count > 0 && m_enimy_lists.IndexOf(tmplist) == -1)
                                {
                                    m_enimy_lists.Add(tmplist);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the nearest living candidate over all lists, measured by 3D distance from
        /// transform.position. It skips missiles and trap, run-away, master-protect and cursed
        /// monsters. A need-protect monster also skips attack monsters, and an attack monster skips
        /// monsters whose protected state is PROTEC_MONSTER. m_hero is overwritten only when a
        /// candidate is found; with none it keeps its previous value.
        /// </summary>
        public virtual void GetNewEnimy()
        {
            // The -1 sentinel makes the first eligible candidate always win, and later ones must
            // be strictly closer.
            float min_dis = -1;
            int count = m_enimy_lists.Count;
            List<IPlayer> one_enimy_list = null;
            int one_list_count = 0;
            int i = 0;
            bool isProtectionMonster = (m_self.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && m_self.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_FOE_NEED_PROTECT);
            IPlayer potry = null;
            bool isAttackMonster = m_self != null && m_self.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER && m_self.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_ATTACK_MONSTER;
            for (int j = 0; j < count; j++)
            {
                one_enimy_list = m_enimy_lists[j];
                one_list_count = one_enimy_list.Count;
                for (i = 0; i < one_list_count; i++)
                {
                    potry = one_enimy_list[i];
                    if(!potry.getFighter().isAlive())
                    {
                        continue;
                    }
                    if (potry.getRoleData().getType() == RoleData.RoleType.TYPE_MISSILE)
                    { 
                        continue;
                    }
                    if (potry.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER && potry.getRoleData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_TRAP_MONSTER)
                    { 
                        continue;
                    }
                    if (potry.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER && potry.getRoleData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_RUN_AWAY)
                    { 
                        continue;
                    }
                    if (potry.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER && potry.getRoleData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_MASTER_NEED_PROTECT)
                    { 
                        continue; 
                    }
                    if (potry.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER && potry.getRoleData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_CURSED)
                    { 
                        continue; 
                    }
                    if (isProtectionMonster && potry.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER && potry.getRoleData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_ATTACK_MONSTER)
                    { 
                        continue; 
                    }
                    if (isAttackMonster && potry.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER && potry.getFighter().getPlayerData().getProtectedState() == RoleConfigData.ProtecType.PROTEC_MONSTER)
                    {
                        continue;
                    }
                    dis = Vector3.Distance(this.transform.position, potry.getFighter().getPosition());
                    if (min_dis < 0 || dis < min_dis)
                    {
                        min_dis = dis;
                        m_hero = potry;
                    }
                }
            }
            // The chosen target's role config supplies its be-attack scope. The target's uniqueID
            // is recorded as this fighter's main attack target.
            if (m_hero != null)
            {
                m_hero_cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, m_hero.getRoleData().getConfigID()) as RoleConfigData;
                m_beAttackScope = m_hero_cfg.m_beAttackScope;
                if (m_self != null)
                {
                    m_self.getPlayerData().setMainAttackTarget(m_hero.getRoleData().uniqueID);
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds the lists, reselects, and reports whether a target is set. Because GetNewEnimy
        /// keeps an old target when no candidate is found, a true result can still mean an old
        /// target.
        /// </summary>
        public bool UpdateEnimy()
        {
            UpdateEnimyList();
            GetNewEnimy();
            return (m_hero != null);
        }

        /// <summary>
        /// Runs DoAI only in this unit's frame slot. In sync-key mode the slot is frameCount % 12;
        /// otherwise it is (frameCount - 1) % 12. With remainder 6 that is frames 6, 18, 30 in sync
        /// mode and 7, 19, 31 otherwise. The AI controller can still veto each tick, and the method
        /// always returns false.
        /// </summary>
        public bool onGlobalTimerLate(GlobalTimerParam param)
        {
            if (m_start_ai)
            {
                if(ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                {
                    if(GlobalTimer.frameCount % AI_MAX_RANDOM != m_randomRemainder) 
                    { 
                        return false; 
                    }
                }
                else
                {
                    if ((GlobalTimer.frameCount - 1) % AI_MAX_RANDOM != m_randomRemainder)
                    { return false; }
                }
                if (m_selfConfig == null)
                { m_selfConfig = this.gameObject.GetComponent<global::RoleSpriteConfig>(); }
                if (ApplicationControllerCenter.getInstance().aiApplicationController().aiAvailable(m_selfConfig != null ? m_selfConfig.uniqueID : 0))
                {
                    DoAI();
                }
            }
            return false;
        }

        /// <summary>
        /// Runs every AI tick before HandleState, so a counterattack can take over before the state
        /// handler acts.
        /// </summary>
        public virtual void OnFrame()
        {
            HandleReverseAttack();
        }

        /// <summary>
        /// While walking or running, the unit counts as stuck if the last move collided on its
        /// sides and its facing has not changed since the previous check. A stuck unit stops in
        /// place and returns to idle. When the fighter is already idle, a new patrol starts; other
        /// fighter states are left alone.
        /// </summary>
        public void CheckCannotMove()
        {
            bool cannotMove = false;
            uint state = m_self.getState();
            if (state == PlayerStateDefine.WALK || state == PlayerStateDefine.RUN)
            {
                Vector3 oldpos = m_self.getLastPosition();
                CollisionFlags flags = m_self.getLastMoveCollisionFlags();
                if ((flags & CollisionFlags.CollidedSides) != 0 && m_last_face_right == m_self.isFaceRight())
                {
                    cannotMove = true;
                }
                if (cannotMove)
                {
                    DoStop(this.getPosition().x, this.getPosition().y, this.getPosition().z);
                    this.SetState(AIBase.STATE_IDLE);
                }
                // The facing is stored for the next call, which compares against it to tell a wall
                // from a turn.
                if (m_self != null)
                {
                    m_last_face_right = m_self.isFaceRight();
                }
                else
                {
                    m_last_face_right = true;
                }
            }
            else if (state == PlayerStateDefine.IDLE)
            {
                DoPatrol();
            }
        }

        /// <summary>
        /// Reacts to newly received hits. If the be-attack count has not risen (including when it
        /// has dropped back), m_last_combo is simply synced. On a rise, the first reverse-attack
        /// entry crossed is queued and attacked with. m_last_combo must be updated after
        /// CheckDoReverseAttack, since that method reads the old value.
        /// </summary>
        public void HandleReverseAttack()
        {
            int curr_combo = m_self.getPlayerDataMediator().getBeAttackCount();
            if (curr_combo <= m_last_combo)
            {
                m_last_combo = curr_combo;
                return;
            }
            int skillid = 0;
            if (m_self.isGrounded())
            {
                CheckDoReverseAttack(m_monster_ai.m_floor_reverse_attack_list, curr_combo, ref skillid);
            }
            else
            {
                CheckDoReverseAttack(m_monster_ai.m_floor_reverse_attack_list, curr_combo, ref skillid);
            }
            m_last_combo = curr_combo;
            if(skillid != 0)
            {
                this.m_chosed_skillid.Add(skillid);
                DoAttack((uint)16);
            }
        }

        /// <summary>
        /// Scans the list in order. skillid is only written on a match, so callers start it at 0
        /// and read 0 as "no counterattack".
        /// </summary>
        public void CheckDoReverseAttack(List<ReverseAttackInfo> attack_list, int curr_combo, ref int skillid)
        {
            int count = attack_list.Count;
            for (int i = 0; i < count; i++)
            {
                ReverseAttackInfo info = attack_list[i];
                // Only the first entry whose combo threshold was crossed since the last check
                // fires. Going from 2 to 5 hits matches thresholds 3, 4 or 5, and the earliest one
                // in the list wins. m_last_combo is not updated here; the caller raises it after
                // the check.
                if (info.combo > m_last_combo && info.combo <= curr_combo)
                {
                    skillid = info.skillid;
                    break;
                }
            }
        }

        public virtual void HandleState()
        {
        }

        protected virtual bool CanDoAINow()
        {
            return true;
        }

        /// <summary>
        /// Order per tick: disposal guard, subclass gate, lazy binding, target search,
        /// counterattack check, state handler. The target is searched only while m_hero is null.
        /// The search first takes the local player from getHero, stores it through SetIPlayer, and
        /// then lets GetNewEnimy replace it with the nearest eligible opponent.
        /// </summary>
        public void DoAI()
        {
            if (m_disposed)
            {
                return;
            }
            if(!CanDoAINow())
            {
                return;
            }
            if ( m_self == null || !m_init_self)
            {
                InitMonster(true);
            }
            if (m_hero == null)
            {
                m_hero = getHero();
                SetIPlayer(m_hero);
                UpdateEnimyList();
                GetNewEnimy();
            }
            OnFrame();
            HandleState();
        }

        /// <summary>
        /// By default the local player is the fallback target; subclasses can supply another.
        /// </summary>
        virtual protected IPlayer getHero()
        {
            return ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
        }

        /// <summary>
        /// Returns the configured think interval, or AI_THINK_TIME when no AI config is loaded.
        /// </summary>
        protected float getAiThinkTime()
        {
            if (m_monster_ai != null)
            {
                return m_monster_ai.getThinkTime();
            }
            return AI_THINK_TIME;
        }
        
        /// <summary>
        /// Acts only once a full think interval has passed since nLastThinkTime. Example: interval
        /// 1.5 and last think at 10.0: at 11.0, 11.5 &gt; 11.0, so it returns; at 11.5 the test
        /// fails and HandleIdleAction runs.
        /// </summary>
        public virtual void HandleIdleState()
        {
            //计算待机时间，然后重新思考一次行动，根据
            float tmptime = GlobalTimer.time;
            if (nLastThinkTime + getAiThinkTime() > tmptime)
            { return; }
            nLastThinkTime = tmptime;
            HandleIdleAction();
        }

        public virtual void HandleAttackDistance()
        {
        }

        /// <summary>
        /// The main decision. With no target it patrols. Otherwise it builds two areas from the AI
        /// config, the attack distance and the wider view distance, mirrored for facing. If the
        /// target is inside either area, a skill is chosen: with no skill it hands over to
        /// HandleWarningSearchState, with the target outside the skill's area it chases, and with
        /// the target inside it calls HandleAttackDistance. A target outside both areas leads to
        /// patrolling.
        /// </summary>
        public virtual void HandleIdleAction()
        {
            if (!UpdateEnimy())
            {
                this.DoPatrol();
                return;
            }
            Vector3 dest_pos = m_hero.getPosition3();
            if (m_monster_ai == null)
                return;

            AttackArea myview;
            myview = new AttackArea();
            myview.area_size = m_monster_ai.m_attack_distance.area_size;
            myview.center_pos = m_monster_ai.m_attack_distance.center_pos;
            ReviseRectAreaByFace(ref myview);

            AttackArea massview;
            massview = new AttackArea();
            massview.area_size = m_monster_ai.m_view_distance.area_size;
            massview.center_pos = m_monster_ai.m_view_distance.center_pos;
            ReviseRectAreaByFace(ref massview);

            // The attack-distance area is tested first; the view-distance branch below runs the
            // same skill and reach checks for targets that are farther out but still seen.
            if (IsDistanceOK(m_hero.getRoleData().getConfigID(), dest_pos, this.getPosition(), myview))
            {
                CheckChoseAttackSkill();
                if (m_skillcfg == null)
                {
                    HandleWarningSearchState();
                    return;
                }
                AttackArea area;
                area = new AttackArea();
                area.area_size = m_skillcfg.nAttackArea.area_size;
                area.center_pos = m_skillcfg.nAttackArea.center_pos;

                ReviseRectAreaByFace(ref area);
                // 先判断是否在攻击范围内，在的话
                if (!IsDistanceOK(m_hero.getRoleData().getConfigID(), dest_pos, this.getPosition(), area))
                {
                    DoChase();
                }
                else
                {
                    HandleAttackDistance();
                }
            }
            else if (IsDistanceOK(m_hero.getRoleData().getConfigID(), dest_pos, this.getPosition(), massview))
            {
                CheckChoseAttackSkill();
                if (m_skillcfg == null)
                {
                    HandleWarningSearchState();
                    return;
                }
                AttackArea area;
                area = new AttackArea();
                area.area_size = m_skillcfg.nAttackArea.area_size;
                area.center_pos = m_skillcfg.nAttackArea.center_pos;

                ReviseRectAreaByFace(ref area);
                // 先判断是否在攻击范围内，在的话
                if (!IsDistanceOK(m_hero.getRoleData().getConfigID(), dest_pos, this.getPosition(), area))
                {
                    DoChase();
                }
                else
                {
                    HandleAttackDistance();
                }
            }
            else
            {
                DoPatrol();
            }
        }

        /// <summary>
        /// Chooses a skill only when the queue is empty, so a queued skill is kept across ticks. In
        /// the angry state an angry skill is tried first, and a result of 0 or less falls back to a
        /// normal skill. Only a positive id is queued and loads m_skillcfg. If nothing is chosen,
        /// m_skillcfg keeps whatever it held before.
        /// </summary>
        public void CheckChoseAttackSkill()
        {
            if (m_chosed_skillid.Count == 0)
            {
                int skill_id = 0;
                if (m_monster_ai == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogError(string.Format("uniqueID:{0}, ConfigID:{1}",
                        this.m_self.getPlayerData().uniqueID, this.m_self.getPlayerData().getConfigID()));
                    }
                    return;
                }
                if (m_self != null && m_self.isAngryState())
                {
                    skill_id = m_monster_ai.GetRandomAngryAttackSkillID(getRandomNumber());
                }
                if (skill_id <= 0)
                    skill_id = m_monster_ai.GetRandomNormalAttackSkillID(getRandomNumber());
                if (skill_id > 0)
                {
                    m_chosed_skillid.Add(skill_id);
                    m_skillcfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_SKILL, skill_id) as SkillInfoConfigData;
                }
            }
        }

        public void GetRectDistance(RectangleArea one, RectangleArea two, ref float x, ref float z)
        {
            if (CUtility.IsRectangleCollide(one, two))
            {
                x = 0;
                z = 0;
                return;
            }
        }

        /// <summary>
        /// Sets up a chase leg from the current position to the target's position. If the target is
        /// missing or dead, the state is set to idle instead.
        /// </summary>
        public virtual void UpdateChaseDestPos()
        { //有时候目标正好在自己的身上，所以陷到自己身上走不动
            if (m_hero == null || m_hero.getFighter().isDead())
            {
                this.SetState(AIBase.STATE_IDLE);
                return;
            }
            Vector3 dest_pos = m_hero.getPosition3();

            RectangleArea myrect;
            myrect = new RectangleArea();

            RectangleArea herorect;
            herorect = new RectangleArea();

            m_orgin_pos = this.getPosition();
            m_dest_pos = dest_pos;
        }

        /// <summary>
        /// SetState must come before Move2Pos, because Move2Pos reads nNowState to choose walking
        /// or running.
        /// </summary>
        public virtual void DoChase(int state = AIBase.STATE_CHASE)
        {
            UpdateChaseDestPos();
            SetState(state);
            Move2Pos(m_dest_pos, m_hero.getFighter());
        }

        /// <summary>
        /// Issues the next patrol leg. If the navigation agent cannot reach the computed point, the
        /// unit switches to STATE_PATROL_SEARCH, where HandlePatrolSearchState retries with shorter
        /// steps. Setting m_patroling after the move makes the next style-0 leg go back the other
        /// way.
        /// </summary>
        public virtual void DoPatrol()
        {
            GetPatrolDestPosition();
            if(!canAutoMoveTo(m_dest_pos))
            {
                this.SetState(AIBase.STATE_PATROL_SEARCH);
                return;
            }
            m_orgin_pos = this.getPosition();
            SetState(AIBase.STATE_PATROL);
            Move2Pos(m_dest_pos);
            m_patroling = 1;
        }

        /// <summary>
        /// offset = retries × 1 × 0.5, so two failed searches shorten each step by 1.0. Style 0
        /// keeps reversing between m_dest_pos and m_last_pos, and starts a fresh leg when none is
        /// active or when the height has changed by more than 1 unit either way. Style 1 draws one
        /// random step along z or x.
        /// </summary>
        public void GetPatrolDestPosition()
        {
            float offset = m_search_patrol_pos_count * AI_THINK_TIME * m_half_host_size;
            if (m_patrol_index == 0)
            {
                //折返跑
                if (m_patroling == 1)
                {
                    // A height change of more than 1 unit either way ends the current leg, so
                    // endpoints recorded at another height are not reused.
                    float delta_height = m_dest_pos.y - this.getPosition().y;
                    if (delta_height > 0)
                    {
                        if (delta_height > 1)
                        {
                            m_patroling = 0;
                        }
                    }
                    else if (delta_height < -AI_THINK_TIME)
                    {
                        m_patroling = 0;
                    }
                }
                if (m_patroling == 1)
                {
                    Vector3 tmp = m_dest_pos;
                    m_dest_pos = m_last_pos;
                    m_last_pos = tmp;
                }
                else
                {
                    // Fresh leg example: x = 5, x1 = 2, x2 = 3, offset 0 gives a destination at 8
                    // and a return point at 3. The offset pulls the destination in and the return
                    // point forward.
                    m_dest_pos.x = this.getPosition().x + m_monster_ai.m_lr_patrol.x2 - offset;
                    m_dest_pos.z = this.getPosition().z;
                    m_dest_pos.y = this.getPosition().y;
                    m_orgin_pos = this.getPosition();
                    m_orgin_pos.x -= m_monster_ai.m_lr_patrol.x1 - offset;
                    m_last_pos = m_orgin_pos;
                }
            }
            else
            {
                //自由身
                int rdm = 0;
                // The draw is remembered in m_last_r only on the first attempt of a search.
                if (m_search_patrol_pos_count > 0)
                {
                    rdm = getRandomNumber();
                }
                else
                {
                    rdm = getRandomNumber();
                    m_last_r = rdm;
                }
                // Bands by draw: below 25 +z, below 50 -z, below 75 -x, otherwise +x. The offset
                // is subtracted in every band.
                if (rdm < 25)
                {
                    m_dest_pos.x = this.getPosition().x;
                    m_dest_pos.z = this.getPosition().z + m_monster_ai.m_rdm_patrol.x1 - offset;
                    m_dest_pos.y = this.getPosition().y;
                }
                else if (rdm < 50)
                {
                    m_dest_pos.x = this.getPosition().x;
                    m_dest_pos.z = this.getPosition().z - m_monster_ai.m_rdm_patrol.x2 - offset;
                    m_dest_pos.y = this.getPosition().y;
                }
                else if (rdm < 75)
                {
                    m_dest_pos.x = this.getPosition().x - m_monster_ai.m_rdm_patrol.y1 - offset;
                    m_dest_pos.z = this.getPosition().z;
                    m_dest_pos.y = this.getPosition().y;
                }
                else
                {
                    m_dest_pos.x = this.getPosition().x + m_monster_ai.m_rdm_patrol.y2 - offset;
                    m_dest_pos.z = this.getPosition().z;
                    m_dest_pos.y = this.getPosition().y;
                }
            }
        }

        /// <summary>
        /// The target counts as in range when its be-attack square and the unit's area rectangle
        /// overlap, as tested by CUtility.IsRectangleCollide.
        /// </summary>
        public bool IsDistanceOK(int dest_configid, Vector3 dest_pos, Vector3 self_pos, AttackArea area)
        {
            RectangleArea destrect;
            destrect = new RectangleArea();

            RectangleArea selfrect;
            selfrect = new RectangleArea();
            GetAttackRects(dest_configid, dest_pos, self_pos, area, ref destrect, ref selfrect);
            if (!CUtility.IsRectangleCollide(destrect, selfrect))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds both rectangles on the ground plane in hundredths of a unit, truncating toward
        /// zero, with the rectangle y axis taken from world z. The target square is its position ±
        /// its configured be-attack radius. The attack rectangle is the unit's position plus the
        /// area offset, ± half the area size. Example: self x 1.0, offset 0.5, size 2 gives
        /// 50..250; a target at 3.0 with radius 0.3 gives 270..330, so there is no overlap on x.
        /// </summary>
        public void GetAttackRects(int dest_configid, Vector3 dest_pos, Vector3 self_pos, AttackArea area, ref RectangleArea enimy_rect, ref RectangleArea attack_rect)
        {
            RoleConfigData cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, dest_configid) as RoleConfigData;
            float radius = cfg.m_beAttackScope.radius * 100;
            int r_x = (int)radius;
            float d_x = dest_pos.x * 100;
            int x = (int)d_x;
            float d_y = dest_pos.z * 100;
            int y = (int)d_y;
            enimy_rect.x1 = x - r_x;
            enimy_rect.x2 = x + r_x;
            enimy_rect.y1 = y - r_x;
            enimy_rect.y2 = y + r_x;

            float d_attack_x = self_pos.x * 100;
            float d_center_x = area.center_pos.x * 100;
            float d_area_x = area.area_size.x * 100 * m_half_host_size;
            int i_attack_x = (int)d_attack_x;
            int i_center_x = (int)d_center_x;
            int i_area_x = (int)d_area_x;
            float f_tmp_x1 = i_attack_x + i_center_x - i_area_x;
            float f_tmp_x2 = i_attack_x + i_center_x + i_area_x;
            attack_rect.x1 = (int)f_tmp_x1;
            attack_rect.x2 = (int)f_tmp_x2;


            float d_attack_y = self_pos.z * 100;
            float d_center_y = area.center_pos.z * 100;
            float d_area_y = area.area_size.z * 100 * m_half_host_size;
            int i_attack_y = (int)d_attack_y;
            int i_center_y = (int)d_center_y;
            int i_area_y = (int)d_area_y;
            float f_tmp_y1 = i_attack_y + i_center_y - i_area_y;
            float f_tmp_y2 = i_attack_y + i_center_y + i_area_y;
            attack_rect.y1 = (int)f_tmp_y1;
            attack_rect.y2 = (int)f_tmp_y2;
        }

        /// <summary>
        /// Records the previous state before switching. Setting the same state twice makes
        /// nLastState equal to nNowState.
        /// </summary>
        public void SetState(int state)
        {
            nLastState = nNowState;
            nNowState = state;
        }
        /// <summary>
        /// Sends a walk order to v3, moving in a straight line in sync-key mode. With a target, the
        /// unit faces it and the move is capped by maxChaseTime and refreshed every
        /// chaseUpdateTime. The gait follows nNowState: run-to-attack walks, rush runs, and chase
        /// draws walk below 50 and run otherwise. Registering as listener routes completion to
        /// onActionCompleted.
        /// </summary>
        public void Move2Pos(Vector3 v3, IFightPlayer target = null)
        {
            MoveAction action = new MoveAction();
            action.moveState = PlayerStateDefine.WALK;
            action.origin = this.getPosition();
            action.dest = v3;
            action.timeDelay = 0;
            action.needBounce = false;
            action.used = false;
            action.moveStraightly = m_self.isSyncKeyMode();
            m_dest_pos = action.dest;
            if (target != null)
            {
                action.faceTarget = target;
                action.maxChaseTime = 10;
                action.chaseUpdateTime = 0.3f;
            }
            if (nNowState == AIBase.STATE_RUN_TO_ATTACK)
            {
                action.moveState = PlayerStateDefine.WALK;
            }
            else if (nNowState == AIBase.STATE_RUSH_TO_ATTACK)
            {
                action.moveState = PlayerStateDefine.RUN;
            }
            else if (nNowState == AIBase.STATE_CHASE)
            {
                int rate = getRandomNumber();
                if (rate < 50)
                {
                    action.moveState = PlayerStateDefine.WALK;
                }
                else
                {
                    action.moveState = PlayerStateDefine.RUN;
                }
            }
            action.setActionEventListener(this);
            m_self.doAction(action);
        }

        /// <summary>
        /// Patrolling also ends at once when there is no living target. Arrival or an unreachable
        /// destination returns to idle with a fresh think wait. Otherwise the stuck check runs.
        /// </summary>
        public virtual void HandlePatrolState()
        {
            //判断当前最新的状态是否正确，没问题就进入iddle状态，等下次再说，否则继续
            if (m_hero == null || m_hero.getFighter().isDead())
            {
                this.SetState(AIBase.STATE_IDLE);
                return;
            }

            float tmpvalue = Vector3.Distance(this.getPosition(), m_dest_pos);

            // The distance is truncated to an int, so anything under 1 unit counts as arrived: 0.8
            // does and 1.2 does not.
            int tmp2value = (int)tmpvalue;
            if (tmp2value == 0)
            {
                SetState(AIBase.STATE_IDLE);
                nLastThinkTime = GlobalTimer.time;
                return;
            }

            if(!canAutoMoveTo(m_dest_pos))
            {
                SetState(AIBase.STATE_IDLE);
                nLastThinkTime = GlobalTimer.time;
                return;
            }

            CheckCannotMove();
        }
        /// <summary>
        /// Retries the patrol destination on each tick. The first reachable point starts the leg
        /// and clears the retry count; each failure makes the next try 0.5 shorter.
        /// </summary>
        public virtual void HandlePatrolSearchState()
        {
            GetPatrolDestPosition();
            if(canAutoMoveTo(m_dest_pos))
            {
                m_orgin_pos = this.getPosition();
                SetState(AIBase.STATE_PATROL);
                Move2Pos(m_dest_pos);
                m_patroling = 1;
                m_search_patrol_pos_count = 0;
            }
            else
            {
                m_search_patrol_pos_count++;
            }
        }

        public virtual void HandleWarningChaseState()
        {
        }
        public virtual void HandleWarningSearchState()
        {
        }
        /// <summary>
        /// Dodge movement: always straight, always facing the target, and shown as running by
        /// default. In STATE_VOID_WARNING the chosen dodge behavior and speed replace those
        /// defaults, so DoVoidWarning sets the state before calling.
        /// </summary>
        public void Move2PosWithFaceTarget(Vector3 v3, IFightPlayer target)
        {
            MoveAction action = new MoveAction();
            action.moveState = PlayerStateDefine.WALK;
            action.origin = this.getPosition();
            action.dest = v3;
            action.timeDelay = 0;
            action.needBounce = false;
            action.used = false;
            action.faceTarget = target;
            action.moveStraightly = true;
            action.replaceBehavior = PlayerBehaviorDefine.RUN;
            if (nNowState == AIBase.STATE_VOID_WARNING)
            {
                action.replaceBehavior = m_void_warning_behavior;
                action.replaceSpeed = m_void_warning_speed;
                action.needReplaceSpeed();
            }
            m_dest_pos = action.dest;
            action.setActionEventListener(this);
            m_self.doAction(action);
        }

        /// <summary>
        /// Depends on m_skillcfg, which HandleIdleAction sets before starting a chase. In reach,
        /// the skill area leads to HandleAttackDistance. If the fighter has already stopped, the AI
        /// goes idle to rethink. While any distance remains it keeps waiting, and only an exact
        /// zero distance leads to a new patrol.
        /// </summary>
        public virtual void HandleChaseState()
        {
            // us not ok , reset move action to us
            if (m_hero == null || m_hero.getFighter().isDead())
            {
                this.SetState(AIBase.STATE_IDLE);
                return;
            }
            Vector3 dest_pos = m_hero.getPosition3();
            AttackArea area;
            area = new AttackArea();
            area.area_size = m_skillcfg.nAttackArea.area_size;
            area.center_pos = m_skillcfg.nAttackArea.center_pos;
            ReviseRectAreaByFace(ref area);

            if (IsDistanceOK(m_hero.getRoleData().getConfigID(), dest_pos, this.getPosition(), area))
            {
                HandleAttackDistance();
            }
            else
            {
                if (m_self.getState() == PlayerStateDefine.IDLE)
                {
                    SetState(AIBase.STATE_IDLE);
                    return;
                }
                float tmpvalue = Vector3.Distance(this.getPosition(), m_dest_pos);
                if (tmpvalue > 0)
                { return; }
                DoPatrol();
            }
        }

        /// <summary>
        /// Areas are defined for a right-facing unit; facing left mirrors the x offset, so 1.5
        /// becomes -1.5, while the size is left unchanged.
        /// </summary>
        public void ReviseRectAreaByFace(ref AttackArea area)
        {
            if (!m_self.isFaceRight())
            {
                area.center_pos.x *= -1;
            }
        }

        public virtual void HandleAttackState()
        {
            DoAttack(16);
        }

        /// <summary>
        /// Enters STATE_ATTACKING and stops before choosing a skill. If none can be chosen it
        /// returns still in that state, and HandleAttackingState clears it once the fighter is
        /// idle. The same AttackAction is reset and reused, shares the skill queue by reference,
        /// and faces the current target when there is one.
        /// </summary>
        public void DoAttack(uint type = 16)
        {
            m_attacking = true;
            SetState(AIBase.STATE_ATTACKING);
            DoStop();
            CheckChoseAttackSkill();
            if (m_chosed_skillid.Count <= 0)
            { return; }
            if (attAction == null)
            {//防止重复new
                attAction = new AttackAction();
            }
            else
            {
                attAction.reset();
            }
            attAction.setAttackType(type);
            attAction.m_skillIDList = m_chosed_skillid;
            if(m_hero != null)
            {
                attAction.faceTarget = m_hero.getFighter();
            }
            if (m_self != null)
            {
                m_self.doAction(attAction);
            }
            OnAttackEvent();
        }

        public virtual void OnAttackEvent()
        {
        }

        /// <summary>
        /// Polls the fighter until the attack finishes. Being hit switches to STATE_BE_ATTACK, and
        /// any other non-idle state means it waits. Once idle, the skill queue and flag are
        /// cleared, then the unit dodges if the config lists dodge times, or else goes idle with a
        /// fresh think wait.
        /// </summary>
        public virtual void HandleAttackingState()
        {
            uint state = m_self.getState();
            if(state == PlayerStateDefine.BE_ATTACK_FALL
               || state == PlayerStateDefine.BE_ATTACK
               || state == PlayerStateDefine.BE_ATTACK_FLY
               || state == PlayerStateDefine.BE_ATTACK_BOUNCE)
            {
                SetState(AIBase.STATE_BE_ATTACK);
                return;
            }
            if (state != PlayerStateDefine.IDLE)
            {
                return;
            }

            m_chosed_skillid.Clear();
            this.m_attacking = false;

            if (m_monster_ai.m_void_warning_time.Count > 0)
            {
                DoVoidWarning();
            }
            else
            {
                this.SetState(AIBase.STATE_IDLE);
                nLastThinkTime = GlobalTimer.time;
            }
        }

        /// <summary>
        /// Waits until the fighter is idle again after a hit. A need-protect monster whose last
        /// state was BE_ATTACK or BE_ATTACK_FLY always counterattacks. Other units counterattack
        /// when the draw is below m_interl_attack_rate and dodge otherwise.
        /// </summary>
        public virtual void HandleBeAttackingState()
        {
            uint state = m_self.getState();
            if (state == PlayerStateDefine.IDLE)
            {
                if (m_self.getLastStateExceptNone() == PlayerStateDefine.BE_ATTACK
                    || m_self.getLastStateExceptNone() == PlayerStateDefine.BE_ATTACK_FLY)
                {
                    if (m_self.getPlayerData().getType() == RoleData.RoleType.TYPE_MONSTER &&
                        m_self.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.MONSTER_TYPE_FOE_NEED_PROTECT)
                    {
                        DoAttack((uint)16);
                        return;
                    }
                }
                int rate = getRandomNumber();
                if (rate < m_monster_ai.m_interl_attack_rate)
                {
                    DoAttack((uint)16);
                }
                else
                {
                    DoVoidWarning();
                }
                return;
            }
        }
        /// <summary>
        /// Starts a dodge. GetVoidWarningDestPos sets the speed, duration and destination. The
        /// point is raised 0.2 and a 1-unit downward ray checks for ground. If there is no ground
        /// or no path, a target more than 1 unit away in x cancels the dodge. A closer target
        /// instead drops the point back and moves it 2 × speed.x × time along +x; speed 3 and time
        /// 0.5 shift it by 3. On the ground-found path the destination keeps the 0.2 raise.
        /// </summary>
        public void DoVoidWarning()
        {
            if (m_hero == null || m_hero.getFighter().isDead())
            {
                this.SetState(AIBase.STATE_IDLE);
                return;
            }
            //根据英雄的方向，选择闪避的前进后退方向
            Vector3 dest_pos = m_hero.getPosition3();
            m_dest_pos = GetVoidWarningDestPos();

            bool is_halfway_change = Mathf.Abs(dest_pos.x - this.getPosition().x) > 1f;
            float fdest_distance = m_void_warning_speed.x * m_warning_time;
            //先把点向上高
            m_dest_pos.y += 0.2f;
            //从上到下采取射线
            RaycastHit hit;
            bool ground_flag = Physics.Raycast(m_dest_pos, -Vector3.up, out hit, 1f, GameCommonInfo.getHitAvailableLayers());
            if(!ground_flag || !canAutoMoveTo(m_dest_pos))
            {
                if (is_halfway_change)
                {
                    this.SetState(AIBase.STATE_IDLE);
                    return;
                }
                else
                {
                    m_dest_pos.y -= 0.2f;
                    m_dest_pos.x += 2 * fdest_distance;
                }
            }
            m_warning_start_time = GlobalTimer.time;

            SetState(AIBase.STATE_VOID_WARNING);
            Move2PosWithFaceTarget(m_dest_pos, m_hero.getFighter());
        }
        /// <summary>
        /// The dodge lasts m_warning_time from its start. Ending it returns to idle, restarts the
        /// think wait and draws a new patrol style.
        /// </summary>
        public virtual void HandleVoidWarning()
        {
            float time = GlobalTimer.time;
            if (time >= m_warning_start_time + m_warning_time)
            {
                //结束
                SetState(AIBase.STATE_IDLE);
                nLastThinkTime = GlobalTimer.time;
                this.UpdatePatrolStyle();
            }
        }

        /// <summary>
        /// The stop target is x and z truncated to ints, with world z written to m_destY.
        /// </summary>
        public void DoStop(float x, float y, float z)
        {
            StopAction action = new StopAction(-1,-1,-1);
            action.m_destX = (int)x;
            action.m_destY =(int)z;
            m_self.doAction(action);
        }

        /// <summary>
        /// A finished patrol or chase move returns to idle and restarts the think wait, so the next
        /// decision comes one interval later. Completions in other states are ignored; attacks are
        /// tracked by polling in HandleAttackingState.
        /// </summary>
        public void onActionCompleted(IFightPlayer player, IFightAction ac)
        {
            switch (nNowState)
            {
                case AIBase.STATE_PATROL:
                    this.SetState(AIBase.STATE_IDLE);
                    nLastThinkTime = GlobalTimer.time;
                    break;
                case AIBase.STATE_CHASE:
                    this.SetState(AIBase.STATE_IDLE);
                    nLastThinkTime = GlobalTimer.time;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A rate of 0 returns false without drawing. Otherwise it returns true when the draw is
        /// below the skill's rate.
        /// </summary>
        public bool CheckNoAttackInWarning()
        {
            if (m_skillcfg.m_no_attack_rate == 0)
            {
                return false;
            }
            int rate = getRandomNumber();
            if (rate < m_skillcfg.m_no_attack_rate)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With no living target it sets idle and returns the fighter's own position. Otherwise it
        /// draws the dodge type (speed and duration) and scales the speed by the duration into a
        /// displacement. A second draw picks the direction: below 10 +z, below 20 -z, below 40 away
        /// from the target in x and +z, below 60 away and -z, otherwise away in x only. Example:
        /// speed (2,1) and time 0.5 give (1,0.5); a draw of 35 with the target to the right moves
        /// -1 in x and +0.5 in z.
        /// </summary>
        public Vector3 GetVoidWarningDestPos()
        {
            if (m_hero == null || m_hero.getFighter().isDead())
            {
                this.SetState(AIBase.STATE_IDLE);
                return m_self.getPosition();
            }
            Vector3 dest_pos = m_hero.getPosition3();
            bool is_face_right = true;
            if (dest_pos.x < this.getPosition().x)
            {
                is_face_right = false;
            }

            GetVoidWarningType(ref m_void_warning_speed);
            Vector2 spd = m_void_warning_speed * m_warning_time;

            Vector3 dest = m_self.getPosition();
            int rate = getRandomNumber();
            if (rate < AIBase.STATE_BE_ATTACK)
            {
                dest.z += spd.y;
            }
            else if (rate < AI_CHASE_DISTANCE)
            {
                dest.z -= spd.y;
            }
            else if (rate < 40)
            {
                if (is_face_right)
                {
                    dest.x -= spd.x;
                    dest.z += spd.y;
                }
                else
                {
                    dest.x += spd.x;
                    dest.z += spd.y;
                }
            }
            else if (rate < 60)
            {
                if (is_face_right)
                {
                    dest.x -= spd.x;
                    dest.z -= spd.y;
                }
                else
                {
                    dest.x += spd.x;
                    dest.z -= spd.y;
                }
            }
            else
            {
                if (is_face_right)
                {
                    dest.x -= spd.x;
                }
                else
                {
                    dest.x += spd.x;
                }
            }
            return dest;
        }

        /// <summary>
        /// False when no fighter or navigation agent is bound, so an unbound unit can never start a
        /// patrol leg.
        /// </summary>
        protected bool canAutoMoveTo(Vector3 destination)
        {
            if(m_self != null)
            {
                IFightAgent agent = m_self.getFightAgent();
                if (agent != null)
                {
                    return agent.canMoveTo(destination);
                }
            }
            return false;
        }

        #region IFightPlayerCollisionEventListener implementation
        /// <summary>
        /// Only patrols react to wall hits. A back-and-forth leg in progress turns around, heading
        /// to m_last_pos and recording the hit point as the new far end. A random-step patrol heads
        /// back to m_orgin_pos. The move is then reissued.
        /// </summary>
        public void onFightPlayerCollisionHitSides(IFightPlayer fightPlayer, Vector3 fromPosition, Vector3 toPosition)
        {
            Vector3 tmp;
            int state = nNowState;
            switch (state)
            {
                case AIBase.STATE_PATROL:
                    if(m_patrol_index == 0)
                    {
                        if (m_patroling == 1)
                        {
                            tmp = this.getPosition();
                            m_dest_pos = m_last_pos;
                            m_last_pos = tmp;
                        }
                    }
                    else
                    {
                        m_dest_pos = m_orgin_pos;
                    }
                    Move2Pos(m_dest_pos);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region IRoleCollisionEventListener implementation
        /// <summary>
        /// Body contact while idle, patrolling or chasing goes straight to HandleAttackDistance. It
        /// is ignored after disposal or before a fighter is bound.
        /// </summary>
        public void onRoleCollisionStart(int uid, int targetUId)
        {
            if (m_disposed)
            { return; }
            if (m_self == null)
            { return; }
            switch (nNowState)
            {
                case AIBase.STATE_IDLE:
                case AIBase.STATE_PATROL:
                case AIBase.STATE_CHASE:
                    HandleAttackDistance();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Continued contact is handled as on start. STATE_ATTACKING is listed only to do nothing,
        /// the same as any unlisted state.
        /// </summary>
        public void onRoleCollisionIng(int uid, int targetUId)
        {
            if (m_disposed)
            { return; }
            if (m_self == null)
            { return; }
            switch (nNowState)
            {
                case AIBase.STATE_ATTACKING:
                    break;
                case AIBase.STATE_IDLE:
                case AIBase.STATE_PATROL:
                case AIBase.STATE_CHASE:
                    HandleAttackDistance();
                    break;
                default:
                    break;
            }
        }

        public void onRoleCollisionEnd(int uid, int targetUId)
        {
        }
        #endregion
        /// <summary>
        /// Stops at the fighter's current position; it does nothing when no fighter is bound.
        /// </summary>
        private void DoStop()
        {
            if (m_self != null)
            {
                Vector3 tmp = m_self.getPosition();
                DoStop(tmp.x, tmp.y, tmp.z);
            }
        }
    }
}
