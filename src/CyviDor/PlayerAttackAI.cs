/*
 * Drives an automated fighter on each late global timer tick. It finds a hostile role, moves
 * toward it, and issues skill actions once a skill's attack box overlaps the target's hit box.
 * StartAI registers onGlobalTimerLate, which calls onLateUpdate. That method first continues any
 * queued skill chain in m_currentSkillList; otherwise it runs updateAI on one frame in twelve,
 * chosen from the uid. updateAI re-searches the target at most every RE_FIND_DELTA seconds and
 * rebuilds the enemy list every RE_UPDATE_ENEMY_DELTA seconds, then tries doAttackProtect and
 * doAttack. Skill data is cached in m_skillInfoMap as left and right mirrored boxes and rebuilt by
 * init only when the scene id changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class PlayerAttackAI : AIRandomSerial, IAIBase, IFightPlayerKeyEventListener, IGlobalTimerLateListener
    {
        /// <summary>
        /// Seconds between target searches in updateAI, unless there is no target or always-nearest
        /// mode is on.
        /// </summary>
        public const float RE_FIND_DELTA = 1f;
        /// <summary>
        /// Seconds between forced enemy list rebuilds, checked only when a target search runs.
        /// </summary>
        public const float RE_UPDATE_ENEMY_DELTA = 15f;

        /// <summary>
        /// Unique id of the controlled role; it keys the timer listener, the AI availability check
        /// and the frame slot in m_randomRemainder.
        /// </summary>
        private int m_uid;
        protected IPlayer m_self;
        /// <summary>
        /// Candidate targets; updateEnemies only appends to it, and findTarget removes dead entries
        /// while scanning.
        /// </summary>
        private List<IPlayer> m_enemies = new List<IPlayer>();
        protected IPlayer m_targetAttack;
        /// <summary>
        /// Holds a fresh search result only long enough to compare it with m_targetAttack in
        /// updateAI.
        /// </summary>
        protected IPlayer m_targetAttackNew;

        /// <summary>
        /// Scene id the cached skills and enemies were built for; -1 makes the next init rebuild
        /// them.
        /// </summary>
        protected int m_sceneId = -1;

        /// <summary>
        /// First registered common attack id, or -1 when there is none; pickSkill uses it as the
        /// last fallback when the target is close.
        /// </summary>
        private int m_defaultSkill = -1;
        /// <summary>
        /// Each skill list holds the key id of an entry in m_skillInfoMap; a chain registered from
        /// a list is stored under its first id only.
        /// </summary>
        private List<int> m_commonSkills = new List<int>();
        private List<int> m_skills = new List<int>();
        private List<int> m_inSkyAttacks = new List<int>();
        private List<int> m_lSkySkill = new List<int>();
        private List<int> m_runSkills = new List<int>();
        private List<int> m_runInSkySkills = new List<int>();
        /// <summary>
        /// Attack boxes and id chains per key skill id; an id is registered once, so a skill
        /// present in two source lists lands only in the list that registered it first.
        /// </summary>
        private Dictionary<int, HostSkillInfo> m_skillInfoMap = new Dictionary<int, HostSkillInfo>();
        private int m_bigSkillID = -1;

        /// <summary>
        /// An x of infinity means no move destination is pending; doAttack and doAttackProtect test
        /// only the x component.
        /// </summary>
        private Vector3 m_currentMoveDest = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);

        /// <summary>
        /// Skill ids still to be released, one per doNextAttackAction call, front first.
        /// </summary>
        private List<int> m_currentSkillList = new List<int>();
        /// <summary>
        /// Scratch list refilled by every pickSkill call with the skills that passed range and
        /// release checks.
        /// </summary>
        private List<HostSkillInfo> m_currentCanUseSkills = new List<HostSkillInfo>();
        private List<int> m_pickSkillList = new List<int>();

        /// <summary>
        /// HP recorded when the last queued step was issued; a lower current HP makes
        /// tryDoNextAttackAction abandon the chain.
        /// </summary>
        private int m_lastHp;
        private int m_currentHp;

        /// <summary>
        /// When true, every target search also rebuilds the enemy list and doAttackProtect may move
        /// the fighter; initData sets it for the listed copy types.
        /// </summary>
        private bool m_alwaysFindNearestEnemy = false;
        /// <summary>
        /// Both timestamps are in GlobalTimer.time seconds; zero lets the next check pass once that
        /// time exceeds the delta.
        /// </summary>
        private float m_lastFindNearestTime = 0f;
        private float m_lastUpdateEnemyListTime = 0f;

        /// <summary>
        /// When set, m_attackDistance holds a configured range inside which pickSkill returns null
        /// instead of trying common attacks.
        /// </summary>
        private bool m_useCommonAttackDistance = false;
        private HostSkillInfo m_attackDistance = null;

        private bool m_syncMode = false;

        /// <summary>
        /// Frame slot 0 to 11 derived from the uid, which spreads AI updates of different fighters
        /// over the twelve-frame cycle.
        /// </summary>
        private int m_randomRemainder = 0;

        public override void StartAI()
        {
            // Enabling happens before init because init may call StopAI, which disables the
            // component again when no player can be resolved.
            enabled = true;
            init();

            // Registration is keyed by m_uid, which init sets through initSelf when m_self was not
            // supplied.
            GlobalTimer.getInstance().addGlobalTimerLateListener(this, m_uid);
        }

        public override void StopAI()
        {
            // uninit clears only transient state; the skills and m_sceneId survive, so restarting
            // in the same scene skips the rebuild.
            uninit();
            enabled = false;

            GlobalTimer.getInstance().removeGlobalTimerLateListener(this);
        }

        public override void ResetAI()
        {
            base.ResetAI();
            // clearAll resets m_sceneId to -1, and dropping m_self makes the next init resolve the
            // player again through initSelf.
            clearAll();
            m_self = null;
        }

        public override void ResetAIState()
        {
            base.ResetAIState();
            // Zeroing both timestamps lets the next update search a target and refresh enemies at
            // once, unless GlobalTimer.time is still below the deltas.
            doStop();
            m_lastFindNearestTime = 0f;
            m_lastUpdateEnemyListTime = 0f;
        }

        public bool onGlobalTimerLate(GlobalTimerParam param)
        {
            // The tick always returns false after doing the update.
            onLateUpdate();
            return false;
        }

        public void onLateUpdate()
        {
            // Guard order: no player, dead fighter or AI disabled for this uid ends the tick
            // before any action is issued.
            if (m_self == null)
            {
                return;
            }

            if (!m_self.getFighter().isAlive())
            {
                return;
            }

            if (!ApplicationControllerCenter.getInstance().aiApplicationController().aiAvailable(m_uid))
            {
                return;
            }

            // A queued chain continues before the frame gate, so chain steps are released on any
            // frame rather than one frame in twelve.
            if (tryDoNextAttackAction())
            {
                return;
            }

            // Example: uid 25 gives remainder 1, so updateAI runs on frames 1, 13, 25 and so on;
            // subclasses may turn the gate off through needFrameJudge.
            if (needFrameJudge() && (GlobalTimer.frameCount % 12) != m_randomRemainder)
            {
                return;
            }

            if (!onPreUpdate())
            {
                return;
            }

            updateAI();
        }

        /// <summary>
        /// Subclass hook; returning false makes every frame that passes the other guards run
        /// updateAI.
        /// </summary>
        protected virtual bool needFrameJudge()
        {
            return true;
        }

        /// <summary>
        /// Subclass hook; returning false skips updateAI for this frame.
        /// </summary>
        protected virtual bool onPreUpdate()
        {
            return true;
        }

        protected virtual void updateAI()
        {
            // A dead target is dropped first, so the search condition below sees null and picks a
            // new one.
            if ((m_targetAttack != null) && !m_targetAttack.getFighter().isAlive())
            {
                m_targetAttack = null;
            }
            if (!selfIsBusy())
            { // 怪物当前是否没有被打、未释放技能、摔倒中、倒地起身中、起身中
                // A search runs when there is no target, in always-nearest mode, or once
                // RE_FIND_DELTA seconds have passed since the last search.
                if ((m_targetAttack == null) || m_alwaysFindNearestEnemy || (GlobalTimer.time > (m_lastFindNearestTime + RE_FIND_DELTA)))
                {
                    m_lastFindNearestTime = GlobalTimer.time;
                    bool needUpdateEnemies = false;
                    if (GlobalTimer.time > (m_lastUpdateEnemyListTime + RE_UPDATE_ENEMY_DELTA))
                    {
                        m_lastUpdateEnemyListTime = GlobalTimer.time;
                        needUpdateEnemies = true;
                    }
                    // Forcing the update makes findTarget rebuild m_enemies before scanning it.
                    m_targetAttackNew = findTarget(m_alwaysFindNearestEnemy || needUpdateEnemies);
                    // Targets are compared by uniqueID; a change while running stops the current
                    // move so the fighter does not keep running toward the old target.
                    if ((null != m_targetAttack) && (null != m_targetAttackNew) && (m_targetAttack.getRoleData().uniqueID != m_targetAttackNew.getRoleData().uniqueID) && selfIsMoving())
                    { // 目标变化了
                        doStop();
                    }
                    m_targetAttack = m_targetAttackNew;
                    m_targetAttackNew = null;
                }

                if (m_targetAttack != null)
                { // 怪物是否可以释放技能
                    // True means doAttackProtect issued a move this update, so no attack is tried.
                    if (doAttackProtect())
                    {
                        return;
                    }
                    if (doAttack())
                    {
                        return;
                    }
                }
            }
        }

        public void clear()
        {
            clearAll();
        }

        /// <summary>
        /// A null player is ignored; unlike initSelf, this does not register the key listener, so
        /// key events do not reach this AI through this path.
        /// </summary>
        protected void setPlayer(IPlayer player)
        {
            if (player == null)
            {
                return;
            }
            m_uid = player.getRoleData().uniqueID;
            m_self = player;
            // Mathf.Abs keeps the slot non-negative: a uid of -25 gives -25 % 12 = -1, so the slot
            // is 1.
            m_randomRemainder      = Mathf.Abs(m_uid % 12);
        }

        protected virtual void initSelf()
        {
            // The uid comes from a RoleSpriteConfig on the same GameObject; without it m_self
            // stays null and init stops the AI.
            RoleSpriteConfig cfg = GetComponent<RoleSpriteConfig>();
            if (cfg != null)
            {
                m_uid = cfg.uniqueID;
                m_self = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(m_uid);
                if (m_self != null)
                {
                    // Registering as key listener means every key down or up on this fighter
                    // clears m_currentMoveDest.
                    m_self.getFighter().setKeyEventListener(this);
                }
            }
        }

        protected virtual void init()
        {
            if (m_self == null)
            {
                // initSelf is tried only when no player was set earlier, for example through
                // setPlayer.
                initSelf();
            }
            if (m_self == null)
            {
                StopAI();
            }
            else
            {
                // Skills and enemies are rebuilt only when the terrain controller reports a
                // different scene than the cached m_sceneId.
                if (m_sceneId != ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
                {
                    clearAll();
                    m_sceneId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();

                    initData();
                }
            }
        }

        protected virtual void initData()
        {
            // initSkills must run first because it reads the fighter's skill arrays; updateEnemies
            // then fills m_enemies for the new scene.
            initSkills();
            updateEnemies();

            m_alwaysFindNearestEnemy = false;
            m_lastFindNearestTime = 0f;
            m_lastUpdateEnemyListTime = 0f;

            m_useCommonAttackDistance = false;
            CopyConfigData data = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBaseCopyConfigData() as CopyConfigData;
            if (data != null)
            {
                // Any of these copy types turns on always-nearest mode; only the special horror
                // type also turns on the common attack distance.
                if ((data.getCopyType() == CopyDefine.COPY_TYPE_WANTED)
                    || (data.getCopyType() == CopyConfigData.COPY_TYPE_WANTED_BACKFLOW)
                    || (data.getCopyType() == CopyConfigData.COPY_TYPE_WANTED_ENDLESS)
                    || (data.getCopyType() == CopyConfigData.COPY_TYPE_SPECIAL_HORROR))
                {
                    m_alwaysFindNearestEnemy = true;
                }
                if (data.getCopyType() == CopyConfigData.COPY_TYPE_SPECIAL_HORROR)
                {
                    m_useCommonAttackDistance = true;
                }
            }

            if (m_useCommonAttackDistance)
            {
                // The range comes from the monster AI config for this role's config id; without
                // that config the mode is turned off again.
                RoleMonsterAIConfigData cfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_MONSTER_AICONFIG, m_self.getRoleData().getConfigID()) as RoleMonsterAIConfigData;
                if (cfg != null)
                {
                    if (m_attackDistance == null)
                    {
                        m_attackDistance = new HostSkillInfo();
                    }
                    m_attackDistance.rightAttackSize = cfg.m_attack_distance.area_size;
                    m_attackDistance.rightAttackCenter = cfg.m_attack_distance.center_pos;
                    m_attackDistance.leftAttackSize = cfg.m_attack_distance.area_size;
                    m_attackDistance.leftAttackCenter = cfg.m_attack_distance.center_pos;
                    // The left box is the right box mirrored on x: a right center x of 1.5 becomes
                    // -1.5, while the size stays the same.
                    m_attackDistance.leftAttackCenter.x = -m_attackDistance.leftAttackCenter.x;
                }
                else
                {
                    m_useCommonAttackDistance = false;
                }
            }
        }

        /// <summary>
        /// Clears every skill list and the map, then registers skills in a fixed order; because an
        /// id is stored once, earlier lists win duplicates.
        /// </summary>
        protected void initSkills()
        {
            m_defaultSkill = -1;
            m_commonSkills.Clear();
            m_skills.Clear();
            m_inSkyAttacks.Clear();
            m_runSkills.Clear();
            m_runInSkySkills.Clear();
            m_skillInfoMap.Clear();
            m_lSkySkill.Clear();
            m_bigSkillID = 0;

            // Each fighter list is stored as one chain keyed by its first id; the remote attack
            // list also goes into m_commonSkills.
            addSkillInfo(m_self.getFighter().getCommonAttackSkillIDArray(), m_commonSkills);
            addSkillInfo(m_self.getFighter().getRemoteAttackList(), m_commonSkills);
            addSkillInfo(m_self.getFighter().getCommonAttackInSkyList(), m_inSkyAttacks);
            addSkillInfo(m_self.getFighter().getRunAttackList(), m_runSkills);
            addSkillInfo(m_self.getFighter().getCommonRunAttackInSkyList(), m_runInSkySkills);
            if (m_commonSkills.Count > 0)
            {
                // m_defaultSkill is the key of the first common chain registered, or the remote
                // chain when there is no common attack array.
                m_defaultSkill = m_commonSkills[0];
            }

            List<int> fighterSkillIds = m_self.getFighter().getSkillIDArray();
            if (fighterSkillIds != null)
            {
                int listCount = fighterSkillIds.Count;
                for (int i = 0; i < listCount; i++)
                {
                    // Ordinary skills are registered one by one; each may gain a follow-up id when
                    // its config has a positive keep time.
                    addSkillInfo(fighterSkillIds[i], m_skills);
                }
            }
        }

        /// <summary>
        /// Resets all cached skill, enemy, target and mode state; m_sceneId -1 forces initData on
        /// the next init, while m_self and m_currentMoveDest are left untouched.
        /// </summary>
        protected virtual void clearAll()
        {
            m_enemies.Clear();

            m_currentCanUseSkills.Clear();
            m_currentSkillList.Clear();

            m_defaultSkill = -1;
            m_skillInfoMap.Clear();
            m_commonSkills.Clear();
            m_skills.Clear();
            m_inSkyAttacks.Clear();
            m_lSkySkill.Clear();
            m_runSkills.Clear();
            m_bigSkillID = -1;
            m_runInSkySkills.Clear();

            m_targetAttack = null;
            m_targetAttackNew = null;
            m_sceneId = -1;

            m_alwaysFindNearestEnemy = false;
            m_lastFindNearestTime = 0f;
            m_lastUpdateEnemyListTime = 0f;

            m_useCommonAttackDistance = false;
        }

        protected virtual void uninit()
        {
            // Stops the fighter and clears enemies and queued skills, but keeps the skill map so a
            // restart in the same scene can reuse it.
            doStop();
            m_enemies.Clear();

            m_currentCanUseSkills.Clear();
            m_currentSkillList.Clear();
        }

        protected bool selfCanDoBigSkill()
        {
            // Returns false in this class.
            return false;
        }

        /// <summary>
        /// True while the fighter is in any of the listed hit, jump, float, stand-up, behaviour or
        /// fall states; updateAI then neither searches nor attacks, and a queued chain waits.
        /// </summary>
        protected bool selfIsBusy()
        {
            // 正在释放CommonBeAttack技能
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK)
            {
                return true;
            }
            // 跳入天空
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.JUMP)
            {
                return true;

            }
            // 空中滞留
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.GRAVITY_DUMMY)
            {
                return true;
            }
            // 受击浮空中
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK_FLY)
            {
                return true;
            }
            // 受击浮空中空
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK_INSKY)
            {
                return true;
            }
            // 起身中
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.STAND_UP)
            {
                return true;
            }
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.DO_BEHAVIOUR)
            {
                return true;
            }
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.DO_BEHAVIOUR)
            {
                return true;
            }
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.JUMP)
            {
                return true;
            }
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK_FALL)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True in hit-reaction states; tryDoNextAttackAction drops the whole queued chain when
        /// this holds.
        /// </summary>
        protected bool selfIsBeAttack()
        {
            // 受击
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK)
            {
                return true;
            }
            // 受击空中
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK_INSKY)
            {
                return true;
            }
            // 浮空受击
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK_BOUNCE)
            {
                return true;
            }
            // 站立受击后摔倒
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK_FALL)
            {
                return true;
            }
            // 倒地受击
            if (m_self.getFighter().getState() == (uint)PlayerStateDefine.BE_ATTACK_FALL)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only in the RUN state; callers use it to choose between issuing a new move and
        /// checking arrival at m_currentMoveDest.
        /// </summary>
        protected bool selfIsMoving()
        {
            return ((m_self.getFighter().getState() == (uint)PlayerStateDefine.RUN) || (m_self.getFighter().getState() == (uint)PlayerStateDefine.RUN));
        }

        protected bool selfIsJumping()
        {
            return (m_self.getFighter().getState() == (uint)PlayerStateDefine.JUMP);
        }

        protected bool selfIsRunning()
        {
            // Running is judged from either the data mediator's walk/run flag or the sprite's
            // current RUN behaviour; pickSkill then prefers run skill lists.
            return m_self.getFighter().getPlayerDataMediator().isWalkRunState() || (m_self.getFighter().getPlayerSprite().getCurrentBehavior() == PlayerBehaviorDefine.RUN);
        }

        protected bool selfIsGround()
        {
            return m_self.getFighter().isGrounded();
        }

        protected bool selfIsInSky()
        {
            // Airborne is judged by an existing fly-up speed rather than by the grounded flag.
            return m_self.getFighter().getPlayerDataMediator().existFlyUpSpeed();
        }

        /// <summary>
        /// Only in always-nearest mode: when the fighter is not above the target's top, it stays
        /// put and returns false so doAttack runs; otherwise it moves beside the target.
        /// </summary>
        protected virtual bool doAttackProtect()
        {
            if (m_alwaysFindNearestEnemy)
            {
                Vector3 curPos = m_self.getPosition3();

                // A cleared destination, for example after a key event, first stops any current
                // movement so a fresh move is planned.
                if (m_currentMoveDest.x == Mathf.Infinity)
                {
                    doStop();
                }

                if (!selfIsMoving() || m_currentMoveDest.x == Mathf.Infinity)
                {
                    Vector3 destPos = m_targetAttack.getPosition3();

                    float curHeight = m_self.getPlayerHeight();
                    float destHeight = m_targetAttack.getPlayerHeight();

                    // deltaY compares own feet with the target's top; example: own y 2, target y 0
                    // with height 1.8 gives 0.2, above -0.01, so a move is issued.
                    float deltaY = curPos.y - (destPos.y + destHeight);
                    if (deltaY > -0.01f)
                    {
                        if (m_self.getFighter().isFaceRight())
                        {
                            // The destination is offset by both hit radii in the facing direction;
                            // example: target x 5, radii 0.4 and 0.3, facing right gives x 5.7.
                            destPos.x = destPos.x + m_targetAttack.getPlayerHitRadiusX() + m_self.getPlayerHitRadiusX();
                        }
                        else
                        {
                            destPos.x = destPos.x - m_targetAttack.getPlayerHitRadiusX() - m_self.getPlayerHitRadiusX();
                        }

                        m_currentMoveDest.Set(destPos.x, destPos.y, destPos.z);
                        // Moves straight to the spot and returns true, so updateAI skips doAttack
                        // for this update.
                        doMove(m_currentMoveDest, true);
                        return true;
                    }
                }
                else
                {
                    // While already moving toward a pending destination, arriving within 0.1 units
                    // stops the fighter; false is returned so doAttack still runs.
                    if (Vector3.Distance(m_currentMoveDest, curPos) <= 0.1f)
                    {
                        doStop();
                    }
                }
            }

            return false;
        }

        protected virtual bool doAttack()
        {
            // Order of preference: a ready call skill, then the next queued chain step, then a
            // freshly picked skill, and finally a move toward the target.
            if (canDoCallSkill() && m_self.getFighter().canReleaseAnyCallSkill() && doCallSkill())
            {
                return true;
            }

            if (doNextAttackAction())
            {
                return true;
            }

            Vector3 curPos = m_self.getPosition3();
            Vector3 destPos = m_targetAttack.getPosition3();
            // The self and target hit sizes are passed so pickSkill can test attack boxes and the
            // close-range fallback.
            HostSkillInfo skill = pickSkill(curPos, m_self.getPlayerHitRadiusX(), m_self.getPlayerHitRadiusZ(), m_self.getPlayerHeight(), destPos, m_targetAttack.getPlayerHitRadiusX(), m_targetAttack.getPlayerHitRadiusZ(), m_targetAttack.getPlayerHeight());
            if (skill == null)
            {
                // With no usable skill, the fighter moves toward the target on its own height, so
                // only x and z of the target are followed.
                destPos.y = curPos.y;
                if (m_currentMoveDest.x == Mathf.Infinity)
                {
                    doStop();
                }

                // A new move is issued only when not running or when the destination was cleared;
                // otherwise arrival within 0.1 units stops the fighter.
                if (!selfIsMoving() || m_currentMoveDest.x == Mathf.Infinity)
                {
                    m_currentMoveDest.Set(destPos.x, curPos.y, destPos.z);
                    doMove(m_currentMoveDest, false);
                }
                else
                {
                    float moveDistance = Vector3.Distance(m_currentMoveDest, curPos);
                    if (moveDistance <= 0.1f)
                    {
                        doStop();
                    }
                }
            }
            else
            {
                // Movement stops before attacking, and the fighter turns toward the target by x;
                // equal x turns left.
                doStop();

                if (curPos.x < destPos.x)
                {
                    m_self.turnRight();
                }
                else
                {
                    m_self.turnLeft();
                }

                // The whole chain is queued and its first id is released now;
                // tryDoNextAttackAction releases the rest on later frames.
                m_currentSkillList.AddRange(skill.skillIdList);
                return doNextAttackAction();
            }

            return false;
        }

        /// <summary>
        /// Never for the fighter whose id is MY_UID; always for non-player roles; for other players
        /// only in the three listed boss or wanted scene types.
        /// </summary>
        protected bool canDoCallSkill()
        {
            if (m_self.getFighter().getID() == GameCommonInfo.MY_UID)
            {
                return false;
            }
            if (m_self.getFighter().getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return true;
            }

            int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
            if ((sceneType == TerrainApplicationController.SCENE_TYPE_MULTI_BOSS)
                || (sceneType == TerrainApplicationController.SCENE_TYPE_TEAM_BOSS)
                || (sceneType == TerrainApplicationController.SCENE_TYPE_WANTED)
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the fighter's current call skill, registering it on first use without adding it
        /// to any list, and releases it only if its box for the current facing reaches the target.
        /// </summary>
        protected bool doCallSkill()
        {
            int skillId = m_self.getFighter().getPlayerDataMediator().getCurrentCallSkill();
            HostSkillInfo skill = null;
            if (!m_skillInfoMap.TryGetValue(skillId, out skill))
            {
                addSkillInfo(skillId);
            }
            // skill is still null when the first lookup failed, so a second lookup reads the entry
            // addSkillInfo may just have added; an unknown config leaves none and returns false.
            if (skill == null && !m_skillInfoMap.TryGetValue(skillId, out skill))
            {
                return false;
            }

            Vector3 curPos = m_self.getPosition3();

            Vector3 destPos = m_targetAttack.getPosition3();
            float destRadiusX = m_targetAttack.getPlayerHitRadiusX();
            float destRadiusZ = m_targetAttack.getPlayerHitRadiusZ();
            float destHeight = m_targetAttack.getPlayerHeight();
            if (m_self.getFighter().isFaceRight())
            {
                if (!canAttack(curPos, skill.rightAttackCenter, skill.rightAttackSize, destPos, destRadiusX, destRadiusZ, destHeight))
                {
                    return false;
                }
            }
            else
            {
                if (!canAttack(curPos, skill.leftAttackCenter, skill.leftAttackSize, destPos, destRadiusX, destRadiusZ, destHeight))
                {
                    return false;
                }
            }

            // Release goes through the fighter, not through the queued chain, so
            // m_currentSkillList is unaffected.
            m_self.getFighter().releaseCurrentCallSkill();
            return true;
        }

        /// <summary>
        /// Returns true only when it issued a queued step; false lets onLateUpdate go on to the
        /// gated update.
        /// </summary>
        protected bool tryDoNextAttackAction()
        {
            if (m_currentSkillList.Count > 0)
            {
                if (selfIsBeAttack())
                {
                    m_currentSkillList.Clear();
                    return false;
                }
                // Example: 500 HP when the last step was issued and 480 now means damage was
                // taken, so the chain is dropped and 480 becomes the new baseline.
                m_currentHp = (int)m_self.getRoleData().getCurrentHP();
                if (m_currentHp < m_lastHp)
                {
                    m_lastHp = m_currentHp;
                    m_currentSkillList.Clear();
                    return false;
                }
                // While busy, the chain is kept and false is returned, so the step is retried on a
                // later frame.
                if (!selfIsBusy())
                {
                    doNextAttackAction();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Pops the front id, records HP for the damage check, and sends it as a one-skill
        /// AttackAction; false means nothing was queued.
        /// </summary>
        protected bool doNextAttackAction()
        {
            if (m_currentSkillList.Count > 0)
            {
                m_lastHp = (int)m_self.getRoleData().getCurrentHP();
                AttackAction attack = new AttackAction();
                attack.m_skillIDList.Add(m_currentSkillList[0]);
                m_currentSkillList.RemoveAt(0);
                m_self.getFighter().doAction(attack);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fires the current skill's big-skill missile toward destPos; false when the fighter has
        /// no current skill config or it has no attack frame at BIG_SKILL_FRAME.
        /// </summary>
        public static bool doBigSkillMissileAction(IPlayer player, Vector3 destPos, float destAngle)
        {
            SkillInfoConfigData skill = player.getFighter().getCurrentSkillInfoConfig();
            if (skill != null)
            {
                AttackFrameData attackframe = skill.getAttackFrame(GameCommonInfo.BIG_SKILL_FRAME);
                if (attackframe != null)
                {
                    player.playBehavior(PlayerBehaviorDefine.BIGSKILL, false);

                    float dirZ = 1f;
                    // The launch origin starts at half the player's height above its position, and
                    // destDir is taken from this origin before any later change to position.
                    Vector3 position = player.getPosition3() + new Vector3(0f, player.getPlayerHeight() * 0.5f, 0f);

                    // 计算目标位置
                    Vector3 destDir = destPos - position;

                    // For the player whose id is MY_UID, the origin is replaced according to the
                    // config id and then pushed one unit along the main camera's forward axis.
                    if (player.getRoleData().uniqueID == GameCommonInfo.MY_UID)
                    {
                        // 统一主玩家发射大招坐标
                        if (player.getFighter().getPlayerData().getConfigID() == 1)
                        {
                            position = player.getFighter().getPosition() + new Vector3(0f, player.getFighter().getPlayerHeight() * 0.8f, 0f);
                        }
                        else if (player.getFighter().getPlayerData().getConfigID() == 2)
                        {
                            UIUtility.uiToWorldPosition(Vector3.zero, ref position, false);
                        }
                        else if (player.getFighter().getPlayerData().getConfigID() == 3)
                        {
                            position = player.getFighter().getPosition() + new Vector3(0f, player.getFighter().getPlayerHeight(), 0.15f);
                        }
                        position += Camera.main.transform.forward * dirZ;
                    }

                    // 副本最远射击距离
                    CopyPartConfigData cfg = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
                    // The farthest range comes from the current scene part config, or is unlimited
                    // when that config is missing.
                    player.getRoleData().setBigSkillDistance(cfg != null ? cfg.bigSkillDistance : Mathf.Infinity);

                    // 发射起始位置
                    player.getRoleData().setBigSkillPosition(position);

                    // 发射方向
                    player.getRoleData().setBigSkillForward(destDir);

                    // 发射模型起始角度
                    player.getRoleData().setBigSkillAngle(destAngle);

                    player.getRoleData().setBigSkillDirection(destDir);

                    // 发射目标位置
                    player.getRoleData().setBigSkillDestination(destPos);

                    MissileAction missileAction = new MissileAction();
                    missileAction.faceRight = true;
                    missileAction.fighterID = player.getRoleData().uniqueID;
                    // The missile id is taken from the attack frame's nBeAttackType field.
                    missileAction.missileID = attackframe.nBeAttackType;
                    missileAction.skillID = skill.getSkillID();
                    missileAction.groupID = player.getRoleData().groupID;
                    missileAction.subGroupID = player.getRoleData().subGroupID;
                    missileAction.setReplacePosition(true, player.getRoleData().getBigSkillPosition());
                    missileAction.setLookAt(true, player.getRoleData().getBigSkillForward(), player.getRoleData().getBigSkillAngle());

                    player.getFighter().doAction(missileAction);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only for config id 2 the angle is random: a random number of 50 gives 50 * 0.01 * 360 =
        /// 180 degrees; other config ids get 0.
        /// </summary>
        protected float getBigSkillMissileAngle()
        {
            if (m_self.getRoleData().getConfigID() == 2) // 刀妹
            {
                return getRandomNumber() * 0.01f * 360;
            }
            return 0;
        }

        // 用于大招随机发射方向
        protected Vector3 getBigSkillMissileDir(float dirZ)
        {
            // x and y each use a separate draw: a random number of 25 gives -1 + 0.25 * 2 = -0.5,
            // while z is dirZ unchanged.
            return new Vector3(-1 + getRandomNumber() * 0.01f * 2, -1 + getRandomNumber() * 0.01f * 2, dirZ);
        }

        /// <summary>
        /// Axis-aligned overlap test between the attack box (curPos + center, half of size each
        /// way) and the target box spanning destPos.y to destPos.y + height, x ± radiusX and z ±
        /// radiusZ; touching edges count as a miss.
        /// </summary>
        protected bool canAttack(Vector3 curPos, Vector3 curCenter, Vector3 curSize, Vector3 destPos, float destRadiusX, float destRadiusZ, float destHeight)
        {
            //攻击框
            float topPosSelf = curPos.y + curCenter.y - curSize.y * 0.5f;
            float bottomPosSelf = curPos.y + curCenter.y + curSize.y * 0.5f;
            //被攻击框
            if (bottomPosSelf <= destPos.y)
            {
                return false;
            }
            if (topPosSelf >= destPos.y + destHeight)
            {
                return false;
            }

            // Example: curPos x 0, center x 1, size x 2 gives a box from 0 to 2; a target at x 2.5
            // with radius 0.4 spans 2.1 to 2.9, and 2 <= 2.1 returns false.
            float leftPosSelf = curPos.x + curCenter.x - curSize.x * 0.5f;
            float rightPosSelf = curPos.x + curCenter.x + curSize.x * 0.5f;

            if (rightPosSelf <= destPos.x - destRadiusX)
            {
                return false;
            }
            if (leftPosSelf >= destPos.x + destRadiusX)
            {
                return false;
            }

            float topPosSelfZ = curPos.z + curCenter.z - curSize.z * 0.5f;
            float bottomPosSelfZ = curPos.z + curCenter.z + curSize.z * 0.5f;

            if (bottomPosSelfZ <= destPos.z - destRadiusZ)
            {
                return false;
            }
            if (topPosSelfZ >= destPos.z + destRadiusZ)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the skill chain to use against the target, or null to make doAttack move closer;
        /// it tries state skills plus ordinary skills, then common attacks, then the default skill
        /// at close range.
        /// </summary>
        protected HostSkillInfo pickSkill(Vector3 curPos, float curRadiusX, float curRadiusZ, float selfHeight, Vector3 destPos, float destRadiusX, float destRadiusZ, float destHeight)
        {
            // Example: self height 1.6 and a vertical gap of 3.5 exceed 3.2, so no skill is
            // considered at all.
            if (Mathf.Abs(curPos.y - destPos.y) > selfHeight * 2)
            {
                return null;
            }

            m_pickSkillList.Clear();
            // Only one state list is added: run-in-sky when running and airborne, else run, else
            // in-sky; ordinary skills always follow.
            if (selfIsRunning() && selfIsInSky())
            {
                m_pickSkillList.InsertRange(m_pickSkillList.Count, m_runInSkySkills);
            }
            else if (selfIsRunning())
            {
                m_pickSkillList.InsertRange(m_pickSkillList.Count, m_runSkills);
            }
            else if (selfIsInSky())
            {
                m_pickSkillList.InsertRange(m_pickSkillList.Count, m_inSkyAttacks);
            }
            m_pickSkillList.InsertRange(m_pickSkillList.Count, m_skills);

            m_currentCanUseSkills.Clear();
            int reason = 0;
            bool noMp = false;
            bool cooldown = false;
            HostSkillInfo skillInfo = null;
            int totalSize = m_pickSkillList.Count;
            // Facing is judged from the positions, not the fighter's current facing, because
            // doAttack turns toward the target before releasing.
            bool faceRight = curPos.x < destPos.x;
            for (int i = 0; i < totalSize; i++)
            {
                if (!m_skillInfoMap.ContainsKey(m_pickSkillList[i]))
                {
                    continue;
                }
                skillInfo = m_skillInfoMap[m_pickSkillList[i]];
                if (faceRight)
                {
                    if (!canAttack(curPos, skillInfo.rightAttackCenter, skillInfo.rightAttackSize, destPos, destRadiusX, destRadiusZ, destHeight))
                    {
                        continue;
                    }
                }
                else
                {
                    if (!canAttack(curPos, skillInfo.leftAttackCenter, skillInfo.leftAttackSize, destPos, destRadiusX, destRadiusZ, destHeight))
                    {
                        continue;
                    }
                }
                // A rejected skill sets one of the two flags by its reason; a later usable skill
                // clears both.
                if (!m_self.getFighter().canReleaseSkillWithReason(m_pickSkillList[i], ref reason))
                {
                    if (reason == (int)RoleFighter.CanReleaseSkillDefine.SKILL_NOT_ENOUGH_MP)
                    {
                        cooldown = true;
                    }
                    else if (reason == (int)RoleFighter.CanReleaseSkillDefine.SKILL_COOLING)
                    {
                        noMp = true;
                    }
                    continue;
                }
                noMp = false;
                cooldown = false;
                m_currentCanUseSkills.Add(skillInfo);
            }

            // With the configured range on, no usable skill and neither rejection flag set, a
            // target already inside m_attackDistance yields null, so doAttack keeps moving instead
            // of trying common attacks.
            if (m_useCommonAttackDistance && m_currentCanUseSkills.Count <= 0 && !noMp && !cooldown)
            {
                if (faceRight)
                {
                    if ((canAttack(curPos, m_attackDistance.rightAttackCenter, m_attackDistance.rightAttackSize, destPos, destRadiusX, destRadiusZ, destHeight)))
                    {
                        return null;
                    }
                }
                else
                {
                    if ((canAttack(curPos, m_attackDistance.leftAttackCenter, m_attackDistance.leftAttackSize, destPos, destRadiusX, destRadiusZ, destHeight)))
                    {
                        return null;
                    }
                }
            }

            // Common attacks are tried only when no state or ordinary skill qualified; they use
            // the plain release check without a reason.
            if (m_currentCanUseSkills.Count <= 0)
            { // 找可以释放的普攻
                totalSize = m_commonSkills.Count;
                for (int i = 0; i < totalSize; i++)
                {
                    if (!m_skillInfoMap.ContainsKey(m_commonSkills[i]))
                    {
                        continue;
                    }
                    skillInfo = m_skillInfoMap[m_commonSkills[i]];
                    if (faceRight)
                    {
                        if (!canAttack(curPos, skillInfo.rightAttackCenter, skillInfo.rightAttackSize, destPos, destRadiusX, destRadiusZ, destHeight))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (!canAttack(curPos, skillInfo.leftAttackCenter, skillInfo.leftAttackSize, destPos, destRadiusX, destRadiusZ, destHeight))
                        {
                            continue;
                        }
                    }
                    if (!m_self.getFighter().canReleaseSkill(m_commonSkills[i]))
                    {
                        continue;
                    }

                    m_currentCanUseSkills.Add(skillInfo);
                }
            }
            if (m_currentCanUseSkills.Count <= 0)
            {
                // Default skill fallback skips the box and release checks; example: x radii 0.3
                // and 0.4 allow an x gap up to 1.4, z radii 0.2 and 0.2 allow up to 0.48.
                if (m_defaultSkill != -1 &&
                    Mathf.Abs(curPos.y - destPos.y) <= selfHeight &&
                    Mathf.Abs(curPos.x - destPos.x) <= (curRadiusX + destRadiusX) * 2 &&
                    Mathf.Abs(curPos.z - destPos.z) <= (curRadiusZ + destRadiusZ) * 1.2f &&
                    m_skillInfoMap.ContainsKey(m_defaultSkill))
                {
                    return m_skillInfoMap[m_defaultSkill];
                }
                return null;
            }
            if (m_currentCanUseSkills.Count == 1)
            {
                return m_currentCanUseSkills[0];
            }

            // Example: three candidates and a random number of 70 give 2.1, so index 2; a value
            // reaching the count is clamped to the last index.
            int nextSkillIndex = getRandomNumber();
            float increment = nextSkillIndex * 0.01f * m_currentCanUseSkills.Count;
            nextSkillIndex = (int)increment;
            if (nextSkillIndex > m_currentCanUseSkills.Count - 1)
            {
                nextSkillIndex = m_currentCanUseSkills.Count - 1;
            }
            return m_currentCanUseSkills[nextSkillIndex];
        }

        /// <summary>
        /// Joins the first id of each entry with commas, for example "101,205".
        /// </summary>
        protected string printSkillIDs(List<HostSkillInfo> list)
        {
            string idText = string.Empty;
            for (int i = 0, totalSize = list.Count; i < totalSize; i++)
            {
                if (i > 0)
                {
                    idText = StringUtils.combine(idText, ",");
                }
                idText = StringUtils.combine(idText, list[i].skillIdList[0]);
            }
            return idText;
        }

        /// <summary>
        /// Ignores ids already registered, ids at or below zero and ids without skill config; a
        /// positive keep time appends the follow-up skill id to the chain.
        /// </summary>
        protected void addSkillInfo(int skillId, List<int> list)
        {
            if (m_skillInfoMap.ContainsKey(skillId))
            {
                return;
            }
            if (skillId <= 0)
            {
                return;
            }
            SkillInfoConfigData skillInfo = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_SKILL, skillId) as SkillInfoConfigData;
            if (skillInfo == null)
            {
                return;
            }
            HostSkillInfo hostSkillInfo = new HostSkillInfo();
            hostSkillInfo.skillIdList.Add(skillId);
            if (skillInfo.m_keepSkillTime > 0f)
            {
                hostSkillInfo.skillIdList.Add(skillInfo.m_keepLeakReleaseSkillID);
            }

            hostSkillInfo.rightAttackSize = skillInfo.nAttackArea.area_size;
            hostSkillInfo.rightAttackCenter = skillInfo.nAttackArea.center_pos;
            hostSkillInfo.leftAttackSize = skillInfo.nAttackArea.area_size;
            hostSkillInfo.leftAttackCenter = skillInfo.nAttackArea.center_pos;
            // Mirrors the center on x so left-facing tests use the same box reflected; the size is
            // shared by both sides.
            hostSkillInfo.leftAttackCenter.x = -hostSkillInfo.leftAttackCenter.x;

            list.Add(skillId);
            m_skillInfoMap.Add(skillId, hostSkillInfo);
        }

        /// <summary>
        /// Registers a whole id list as one chain keyed by its first id, with the box taken from
        /// that first skill's config; empty or null lists and known keys are ignored.
        /// </summary>
        protected void addSkillInfo(List<int> skillIds, List<int> list)
        {
            if (skillIds == null)
            {
                return;
            }
            if (skillIds.Count <= 0)
            {
                return;
            }
            if (m_skillInfoMap.ContainsKey(skillIds[0]))
            {
                return;
            }
            SkillInfoConfigData skillInfo = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_SKILL, skillIds[0]) as SkillInfoConfigData;
            if (skillInfo == null)
            {
                return;
            }
            HostSkillInfo hostSkillInfo = new HostSkillInfo();
            hostSkillInfo.skillIdList.AddRange(skillIds);

            hostSkillInfo.rightAttackSize = skillInfo.nAttackArea.area_size;
            hostSkillInfo.rightAttackCenter = skillInfo.nAttackArea.center_pos;
            hostSkillInfo.leftAttackSize = skillInfo.nAttackArea.area_size;
            hostSkillInfo.leftAttackCenter = skillInfo.nAttackArea.center_pos;
            hostSkillInfo.leftAttackCenter.x = -hostSkillInfo.leftAttackCenter.x;

            list.Add(skillIds[0]);
            m_skillInfoMap.Add(skillIds[0], hostSkillInfo);
        }

        /// <summary>
        /// Same registration as the listed overload but stored only in the map, so the skill never
        /// enters a pick list; doCallSkill relies on this.
        /// </summary>
        protected void addSkillInfo(int skillId)
        {
            if (m_skillInfoMap.ContainsKey(skillId))
            {
                return;
            }
            if (skillId <= 0)
            {
                return;
            }
            SkillInfoConfigData skillInfo = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_SKILL, skillId) as SkillInfoConfigData;
            if (skillInfo == null)
            {
                return;
            }
            HostSkillInfo hostSkillInfo = new HostSkillInfo();
            hostSkillInfo.skillIdList.Add(skillId);
            if (skillInfo.m_keepSkillTime > 0f)
            {
                hostSkillInfo.skillIdList.Add(skillInfo.m_keepLeakReleaseSkillID);
            }

            hostSkillInfo.rightAttackSize = skillInfo.nAttackArea.area_size;
            hostSkillInfo.rightAttackCenter = skillInfo.nAttackArea.center_pos;
            hostSkillInfo.leftAttackSize = skillInfo.nAttackArea.area_size;
            hostSkillInfo.leftAttackCenter = skillInfo.nAttackArea.center_pos;
            hostSkillInfo.leftAttackCenter.x = -hostSkillInfo.leftAttackCenter.x;

            m_skillInfoMap.Add(skillId, hostSkillInfo);
        }

        /// <summary>
        /// Sends a RUN move; in sync key mode the move is always straight, whatever the caller
        /// passed.
        /// </summary>
        protected void doMove(Vector3 dest, bool straightly)
        {
            if (m_self == null)
            {
                return;
            }
            MoveAction act = new MoveAction();
            act.dest = dest;
            act.moveState = (uint)PlayerStateDefine.RUN;
            act.moveStraightly = m_self.getFighter().isSyncKeyMode() || straightly;
            m_self.getFighter().doAction(act);
        }

        /// <summary>
        /// Does nothing before a player is resolved; otherwise sends a StopAction to the fighter.
        /// </summary>
        protected void doStop()
        {
            if (m_self == null)
            {
                return;
            }
            StopAction act = new StopAction(-1, -1, -1);
            m_self.getFighter().doAction(act);
        }

        protected void doJump(Vector3 dir)
        {
            if (m_self == null)
            {
                return;
            }

            // Movement is stopped first, then the fighter faces by the sign of dir.x, with zero
            // facing right, before the jump is sent.
            doStop();

            if (dir.x < 0)
            {
                m_self.turnLeft();
            }
            else
            {
                m_self.turnRight();
            }
            JumpAction jumpAction = new JumpAction();
            jumpAction.moveDir = dir;
            m_self.getFighter().doAction(jumpAction);
        }



        /// <summary>
        /// True only when the enemy list is non-empty and a target is set.
        /// </summary>
        protected bool hasAttackTarget()
        {
            if (m_enemies.Count > 0 && m_targetAttack != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends every other role that is a player, or a monster of the cage or railway sub-type;
        /// missiles and other types are skipped, and existing entries are not duplicated or
        /// removed.
        /// </summary>
        protected void updateEnemies()
        {
            // 玩家
            List<IPlayer> players = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();

            if (players != null && players.Count > 0)
            {
                for (int i = 0, totalSize = players.Count; i < totalSize; i++)
                {
                    if (players[i].getRoleData().uniqueID == m_self.getRoleData().uniqueID)
                    {
                        continue;
                    }
                    if (players[i].getRoleData().getType() == RoleData.RoleType.TYPE_MISSILE)
                    {
                        continue;
                    }
                    if (players[i].getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
                    {
                        if (players[i].getRoleData().getSubType() != CopyItemConfig.ItemSubType.ITEM_SUB_TYPE_CAGE
                            && players[i].getRoleData().getSubType () != CopyItemConfig.ItemSubType.ITEM_SUB_TYPE_MONSTER_ON_RAILWAY)
                        {
                            continue;
                        }

                    }
                    else if (players[i].getRoleData().getType() != RoleData.RoleType.TYPE_PLAYER)
                    {
                        continue;
                    }

                    if (!m_enemies.Contains(players[i]))
                    {
                        m_enemies.Add(players[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Scans m_enemies for the nearest valid enemy, or the farthest when reverse is set;
        /// forceUpdate or an empty list rebuilds the list first.
        /// </summary>
        protected IPlayer findTarget(bool forceUpdate = false, bool reverse = false)
        {
            if (m_enemies.Count <= 0 || forceUpdate)
            {
                updateEnemies();
            }

            if (m_enemies.Count > 0)
            {
                Vector3 curPos = m_self.getPosition3();

                IPlayer target = null;
                float nearestD = 0f;
                float newD = 0f;
                for (int i = 0, totalSize = m_enemies.Count; i < totalSize; i++)
                {
                    if (!m_enemies[i].getFighter().isAlive())
                    {
                        // Removing in place and stepping i and totalSize back keeps the loop on
                        // the element shifted into slot i.
                        m_enemies.RemoveAt(i);
                        --i;
                        --totalSize;
                        continue;
                    }
                    if (m_enemies[i].getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
                    {
                        // Monsters in or about to enter show time are skipped but kept in the
                        // list.
                        if (m_enemies[i].getFighter().getPlayerSprite().getIsShowTimeReady() || m_enemies[i].getFighter().getPlayerSprite().getIsShowTime())
                        {
                            continue;
                        }
                    }
                    // With custom group connections the terrain controller decides each pair;
                    // otherwise group 0 enemies are skipped, group 1 accepts groups 2 and 3, group
                    // 2 accepts only groups 1 and 3, and other own groups accept everyone.
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().useCustomGroupConnections())
                    {
                        if (!ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupSearchConnection(
                            m_self.getRoleData().groupID,
                            m_self.getRoleData().subGroupID,
                            m_enemies[i].getRoleData().groupID,
                            m_enemies[i].getRoleData().subGroupID,
                            m_self.getFighter().isSyncKeyMode()))
                        {
                            continue;
                        }
                    }
                    else if (m_enemies[i].getRoleData().groupID == 0) // 无阵营
                    {
                        continue;
                    }
                    else if (m_self.getRoleData().groupID == 1) // 索敌：怪物或PVP敌方
                    {
                        if (m_enemies[i].getRoleData().groupID != 2 && m_enemies[i].getRoleData().groupID != 3)
                        {
                            continue;
                        }
                    }
                    else if (m_self.getRoleData().groupID == 2) // 索敌：角色或PVP敌方
                    {
                        if (m_enemies[i].getRoleData().groupID == 2 && PlayerGroupDefine.isInSameEnemyTeam(m_self.getRoleData().subGroupID, m_enemies[i].getRoleData().subGroupID))
                        {
                            continue;
                        }else if (m_enemies[i].getRoleData().groupID != 1 && m_enemies[i].getRoleData().groupID != 3)
                        {
                            continue;
                        }
                    }
                    // The first valid enemy is taken even in the protected state; later candidates
                    // in PROTECT_TYPE_BATI are skipped and do not replace it.
                    if (target == null)
                    {
                        target = m_enemies[i];
                        nearestD = Vector3.Distance(m_enemies[i].getPosition3(), curPos);
                    }
                    else
                    {
                        if (m_enemies[i].getRoleData().getProtectedState() == RoleConfigData.ProtecType.PROTECT_TYPE_BATI)
                        {
                            continue;
                        }
                        newD = Vector3.Distance(m_enemies[i].getPosition3(), curPos);
                        if (reverse)
                        {
                            if (newD > nearestD)
                            {
                                nearestD = newD;
                                target = m_enemies[i];
                            }
                        }
                        else
                        {
                            if (newD < nearestD)
                            {
                                nearestD = newD;
                                target = m_enemies[i];
                            }
                        }
                    }
                }

                // A search that finds nothing without forcing is retried once with a rebuilt list;
                // the forced call returns directly, so the recursion stops there.
                if (!forceUpdate && target == null)
                {
                    return findTarget(true, reverse);
                }
                return target;
            }

            return null;
        }

        /// <summary>
        /// Any key event clears the pending destination, so the next doAttack or doAttackProtect
        /// stops and plans a new move.
        /// </summary>
        public virtual void onFightPlayerKeyDown(IFightPlayer fightPlayer, int keyCode)
        {
            m_currentMoveDest.Set(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
        }

        public virtual void onFightPlayerKeyUp(IFightPlayer fightPlayer, int keyCode)
        {
            m_currentMoveDest.Set(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
        }
    }
}
