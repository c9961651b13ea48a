/*
 * Keeps the runtime state of one role built from a RoleData: a bitmask state with its previous
 * values, scene-dependent walk and run speeds, a velocity made of a gravity channel plus one
 * owning move channel, scene trigger queues, timed battle buffs, boat carrier gears and, for
 * monsters, HP-rate angry thresholds. The constructor reads role and monster configs and, once for
 * all instances, the shared delay constants. State changes go through PlayerStateJudge unless
 * judging is switched off. The optional listener hears of state, buff, gear, trigger and
 * invisibility changes, and update(delta) must run each tick to advance every timer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor {

public class PlayerDataMediator : IActivityDataMediator
{
    /// <summary>
    /// Shared by all instances; 999 marks "not loaded yet", and the first constructor that sees it
    /// replaces both this and ms_beattackFlyDelayTime from ConstConfigData.
    /// </summary>
    public static float ms_jumpDelayTime = 999f;
    public static float ms_beattackFlyDelayTime = 999f;

    /// <summary>
    /// Used as the controller key passed to updateVelocity by setSkillMoveSpeed; being a constant
    /// literal it is the same interned string on every call, so repeated skill moves count as one
    /// controller and do not restart the move run time.
    /// </summary>
    private const string SPEED_KEY_SKILLMOVE = "SkillMove";

    public bool needShowAngryState()
    {
        return m_needShowAngryState;
    }
    
    public float getAngryAttackAddi()
    {
        return m_angryAttackAddi;
    }
    
    /// <summary>
    /// True while a threshold is armed. m_angry_hp_rate drops to 0 once every configured rate has
    /// been consumed, and for roles that never loaded a monster AI config it stays at its
    /// constructor value of 0.
    /// </summary>
    public bool ifExistAngryState()
    {
        return m_angry_hp_rate > 0.0;
    }    
    
    /// <summary>
    /// Called from update each tick. It only advances the timer while a threshold exists, the
    /// public angryState flag is set and an angry window is open; the keep time keeps accumulating
    /// from its last reset in move2NextAngryRate(rate).
    /// </summary>
    private void updateAngryState(float delta)
    {
        if (ifExistAngryState() && angryState)
        {
            if (m_inAngryTime)
            {
                m_angryKeepTime += delta;
                // Example: with m_angry_time 5 the window closes on the first tick where the
                // summed deltas pass 5 seconds, after which isInAngryRateAndMove returns false
                // until a deeper threshold reopens it.
                if (m_angryKeepTime > m_angry_time)
                {
                    m_inAngryTime = false;
                }
                else
                {
                    m_inAngryTime = true;
                }
            }
        }
    }
    
    public int getCurrentAngryIndex()
    {
        return m_crrentAngryIndex;
    }
    
    /// <summary>
    /// Arms the next threshold in list order, used once by the constructor. With a list of 70, 50,
    /// 30 it sets the current rate to 70, the index to 1 and the next rate to 50.
    /// </summary>
    private void move2NextAngryRate()
    {
        // List exhausted: zeroing both rates makes ifExistAngryState false and stops
        // isInAngryRateAndMove from matching any positive rate.
        if (m_currentAngryHPRateIndex >= m_angryHPRateList.Count)
        {
            m_angry_hp_rate = 0.0;
            m_angry_hp_rate_next = 0.0;
        }
        else
        {
            m_angry_hp_rate = m_angryHPRateList[m_currentAngryHPRateIndex];
            ++m_currentAngryHPRateIndex;
            if (m_currentAngryHPRateIndex < m_angryHPRateList.Count)
            {
                m_angry_hp_rate_next = m_angryHPRateList[m_currentAngryHPRateIndex];
            }
            else
            {
                m_angry_hp_rate_next = 0.0;
            }
        }
    }
    /// <summary>
    /// Advances past every remaining entry that is below the given rate and arms the first one the
    /// rate does not exceed, opening a fresh angry window. If none qualifies, the index ends at
    /// Count and the rates keep their old values.
    /// </summary>
    private void move2NextAngryRate(double rate)
    {
        if (m_currentAngryHPRateIndex >= m_angryHPRateList.Count)
        {
            m_angry_hp_rate = 0.0;
            m_angry_hp_rate_next = 0.0;
        }
        else
        {
            int realCount = m_angryHPRateList.Count;
            // realCount is read once; the list is not changed inside the loop, so the bound stays
            // valid.
            while (m_currentAngryHPRateIndex < realCount)
            {
                if (rate <= m_angryHPRateList[m_currentAngryHPRateIndex])
                {
                    m_angry_hp_rate = m_angryHPRateList[m_currentAngryHPRateIndex];
                    ++m_currentAngryHPRateIndex;
                    if (m_currentAngryHPRateIndex < m_angryHPRateList.Count)
                    {
                        m_angry_hp_rate_next = m_angryHPRateList[m_currentAngryHPRateIndex];
                    }
                    else
                    {
                        m_angry_hp_rate_next = 0.0;
                    }
                    // Entering a new threshold restarts the angry window, so updateAngryState
                    // measures m_angry_time again from zero.
                    m_inAngryTime = true;
                    m_angryKeepTime = 0;
                    break;
                }
                ++m_currentAngryHPRateIndex;
            }
        }
    }
    
    /// <summary>
    /// Called with the current HP rate; returns whether the role should be in its angry window.
    /// Trace with list 70, 50, 30 after construction (current 70, next 50, index 1): rate 60 opens
    /// the window and records index 1; rate 40 is at or below 50, so 50 is armed, next becomes 30,
    /// index 2; rate 20 then arms 30, next 0, index 3. Any rate above the current threshold returns
    /// false without touching state.
    /// </summary>
    public bool isInAngryRateAndMove(double rate)
    {
        if (rate <= m_angry_hp_rate)
        {
            // The first call after a threshold change finds the recorded index behind the live one
            // and reopens the window; later calls at the same threshold leave m_inAngryTime to
            // updateAngryState.
            if (m_crrentAngryIndex != m_currentAngryHPRateIndex)
            {
                m_inAngryTime = true;
            }
            // A rate of exactly 0 never advances the thresholds, even though 0 is at or below a
            // next rate of 0.
            if (rate != 0.0 && rate <= m_angry_hp_rate_next)
            {
                move2NextAngryRate(rate);
            }
            // Recording the index here is what makes the reopen test above fire only once per
            // threshold.
            m_crrentAngryIndex = m_currentAngryHPRateIndex;
            return m_inAngryTime;
        }
        return false;
    }

    /// <summary>
    /// Builds the mediator for one role. Fields are initialised here rather than lazily, so every
    /// getter is usable right after construction; only m_slideUsers and m_invisibleUsers are
    /// created on first use.
    /// </summary>
    public PlayerDataMediator(RoleData data)
    {
        m_data = data;
        m_configData = data.getRoleConfig();
        
        // Only TYPE_PLAYER roles keep the protected behaviour of PlayerStateJudge; every other
        // role type is flagged as unprotected, which noProtected() reports.
        bool noProtectedState = false;
        if (m_data.getType() != RoleData.RoleType.TYPE_PLAYER)
        {
            noProtectedState = true;
        }
        m_playerStateJudge = new PlayerStateJudge(false);
        
        m_playerStateJudge.m_noProtected = noProtectedState;

        m_stateChangeListener = null;
        m_uniqueSkillIndex = 0;

        // All three state records start at IDLE, so the first setState sees a real previous state
        // rather than NONE.
        m_state = m_lastState = m_lastStateExceptNone = PlayerStateDefine.IDLE;
        m_flyUpSpeed = 0;
        m_flying = false;
        m_existFlyUpSpeed = false;
        m_isKeepRun = false;
        m_isKeepRunJump = false;

        m_uniqueSkillIndex = 0;
        m_moveXSpeed = 0;
        m_moveYSpeed = 0;
        m_currentSkillID = -1;
        m_ignoreStateJudge = false;
        m_speedScale = 1;
        // Story players start with keep-fall set; no method in this class changes it afterwards.
        m_isKeepFall = data.getType() == RoleData.RoleType.TYPE_STORY_PLAYER;
        m_ignoreZCheck = false;
        m_keepInSky = false;
        m_attackJumpState = false;
        m_skyKeepTime = 0;
        m_skyKeepTimeCounter = 0;
        m_temPoint = new Vector2(1,1);
        m_skillDir = 0;
        m_walkKeepTime = 0;

        m_isInCity = true;
        m_isInParkour = false;
        m_parkourBehavior = 0;
        m_parkourKey = 0;
        m_parkourForwardSpeed = 0;
        m_parkourMoveSpeed = 0;
        m_parkourRotateSpeed = 0;
        m_callSkillIndex = 0;

        // The walk-to-run threshold is read once per instance; changing the shared setting later
        // does not affect existing mediators.
        m_walkKeepTimeBeyond = ActivityCommonSetting.ms_runAttackTime();

        m_appendAccelerated = Vector3.zero;

        m_skillMoveSpeed = Vector3.zero;

        m_gravitydata = new PlayerVelocityData(Vector3.zero, Vector3.zero, 0, 0);
        m_movedata = new PlayerVelocityData(Vector3.zero, Vector3.zero, 0, 0);

        // Owns the cached and queued action and camera triggers that the trigger methods below
        // delegate to.
        m_triggerManager = new SceneTriggerManageHelper();

        m_nRandomIndex = 0;

        m_sync_key = false;
        
        m_fAngularVelocity = 0f;
        m_angry_hp_rate = 0;
        
        // Only monsters with a RoleMonsterAIConfigData get angry thresholds; for other roles
        // m_angryHPRateList stays null and the rates stay 0.
        if (m_data.getType() == RoleData.RoleType.TYPE_MONSTER)
        {
            RoleMonsterAIConfigData roleMonsterConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigDataType.CONFIG_DATA_ROLE_MONSTER_AI, m_configData.getId()) as RoleMonsterAIConfigData;
            if (null != roleMonsterConfigData)
            {
                m_angryHPRateList = roleMonsterConfigData.m_angryHPRateList;
                m_angry_time = roleMonsterConfigData.m_angry_time;
                m_angryAttackAddi = roleMonsterConfigData.m_angry_attack_addi;
                
                // Arms the first configured threshold so isInAngryRateAndMove can match from the
                // first hit.
                move2NextAngryRate();
                m_needShowAngryState = roleMonsterConfigData.m_needShowAngryState;
            }
        }
        else
        {
            // Non-monsters get no angry attack bonus; a monster without AI config keeps the field
            // default, also 0.
            m_angryAttackAddi = 0;
        }

        m_carrierAccGearsCD = 0;

        m_weaponBuffLibrary = new BattleBuffDataLibrary();
        m_magicSkillBuffLibrary = new BattleBuffDataLibrary();
        m_battleBuffs = new List<BattleBuffData>();

        // Both delay constants are loaded together under this one guard, so ms_jumpDelayTime is
        // only ever set here as well.
        if (ms_beattackFlyDelayTime == 999f)
        {
            ConstConfigData constData = ConfigDataManagerCenter.getInstance().getData(
                (int)ConfigDataManagerCenter.ConfigDataType.CONFIG_DATA_CONST_VALUE,
                ConstConfigData.BEATTACK_FLOAT_TIME_DELAY) as ConstConfigData;
            if (null != constData)
            {
                // The config value is a percentage taken off 1. Example: a value of 30 gives 1.0 −
                // 0.3 = 0.7, the same as the fallback below.
                ms_beattackFlyDelayTime = 1.0f - constData.getValueBy(0) * 0.01f;
            }
            else 
            {
                ms_beattackFlyDelayTime = 0.7f;
            }
            // Same percentage rule for the jump float delay; a value of 15 gives 0.85, matching
            // the fallback.
            constData = ConfigDataManagerCenter.getInstance().getData(
                (int)ConfigDataManagerCenter.ConfigDataType.CONFIG_DATA_CONST_VALUE,
                ConstConfigData.JUMP_FLOAT_TIME_DELAY) as ConstConfigData;
            if (null != constData)
            {
                ms_jumpDelayTime = 1.0f - constData.getValueBy(0) * 0.01f;
            }
            else
            {
                ms_jumpDelayTime = 0.85f;
            }
        }
    }

    public bool noProtected()
    {
        return m_playerStateJudge.m_noProtected;
    }

    /// <summary>
    /// When set, the weapon and magic buff rolls use getRandom, which can draw from the shared
    /// battle random sequence, instead of a local random range.
    /// </summary>
    public void SetSyncKey(bool sync)
    {
        m_sync_key = sync;
    }

    public bool IsSyncKey()
    {
        return m_sync_key;
    }

    /// <summary>
    /// Returns the role UID from RoleData, not the uniqueID field used for collision and buff
    /// ownership.
    /// </summary>
    public int GetCharID()
    {
        return m_data.getUID();
    }

    public RoleData getRoleData()
    {
        return m_data;
    }

    /// <summary>
    /// Walk-keep timing (walk turning into run, run jumps) applies only to TYPE_PLAYER roles.
    /// </summary>
    protected bool hasWalkKeepState()
    {
        if (m_data.getType() == RoleData.RoleType.TYPE_PLAYER)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Entering a city refreshes the scene type from config and leaves parkour, which also turns
    /// carrier gears off.
    /// </summary>
    public void setInCity()
    {
        m_isInCity = true;
        setSceneTypeInner();
        setInParkour(false, null);
    }

    /// <summary>
    /// Same as setInCity but marks a copy and reloads the big-skill cooldown from the unique skill
    /// config, since that cooldown is only tracked in copies.
    /// </summary>
    public void setInCopy()
    {
        m_isInCity = false;
        setSceneTypeInner();
        setInParkour(false, null);
        updateBigSkillAttackCD();
    }

    /// <summary>
    /// Reads type and move type from the current scene config; if the scene has no config, the
    /// previous values are kept.
    /// </summary>
    protected void setSceneTypeInner()
    {
        SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData(
            (int)ConfigDataManagerCenter.ConfigDataType.CONFIG_DATA_SCENE,
            m_data.getCurrentScene()) as SceneConfigData;
        if (null != sceneConfig)
        {
            m_nSceneType = sceneConfig.getType();
            m_nSceneMoveType = sceneConfig.getSceneMoveType();
        }
    }

    public int getSceneType()
    {
        return m_nSceneType;
    }

    public int getSceneMoveType()
    {
        return m_nSceneMoveType;
    }

    public bool isInCity()
    {
        return m_isInCity;
    }

    /// <summary>
    /// -1 means no replacement behaviour, which is the field default and what
    /// clearReplaceIdleBehavior restores.
    /// </summary>
    public void setReplaceIdleBehavior(int value)
    {
        m_replaceIdleBehavior = value;
    }

    public int getReplaceIdleBehavior()
    {
        return m_replaceIdleBehavior;
    }

    public void clearReplaceIdleBehavior()
    {
        m_replaceIdleBehavior = -1;
    }

    /// <summary>
    /// Copies speeds, range, behaviour and key from data, or resets them when data is null, then
    /// switches carrier gears on or off to match the flag.
    /// </summary>
    public void setInParkour(bool value, ParkourData data)
    {
        m_isInParkour = value;
        if (null != data)
        {
            m_parkourForwardSpeed = data.forwardSpeed;
            m_parkourMoveSpeed = data.moveSpeed;
            m_parkourRotateSpeed = data.rotateSpeed;

            m_parkourMoveRange = data.moveRange;
            m_parkourBehavior = data.behavior;
            m_parkourKey = data.key;
        }
        else
        {
            // The null-data defaults (behaviour 2, key 1) are the same values the fields start
            // with.
            m_parkourForwardSpeed = 0;
            m_parkourMoveSpeed = 0;
            m_parkourRotateSpeed = 0;

            m_parkourMoveRange = Vector2.zero;
            m_parkourBehavior = 2;
            m_parkourKey = 1;
        }
        
        // activeCarrierGears itself falls back to deactivating when the role is not in a boat
        // copy, so entering parkour outside one leaves gears off.
        if (value)
        {
            activeCarrierGears();
        }
        else
        {
            deactiveCarrierGears();
        }
    }

    public bool forbitRunState()
    {
        return m_forbitRunState;
    }

    public void setForbitRun(bool forbit)
    {
        m_forbitRunState = forbit;
    }

    public bool isInParkour()
    {
        return m_isInParkour;
    }

    public float getParkourForwardSpeed()
    {
        return m_parkourForwardSpeed;
    }

    public float getParkourMoveSpeed()
    {
        return m_parkourMoveSpeed;
    }

    public float getParkourRotateSpeed()
    {
        return m_parkourRotateSpeed;
    }

    public Vector2 getParkourMoveRange()
    {
        return m_parkourMoveRange;
    }

    public int getParkourBehavior()
    {
        return m_parkourBehavior;
    }

    public int getParkourKey()
    {
        return m_parkourKey;
    }

    public void setInBoatCopy(bool value)
    {
        m_isInBoatCopy = value;
    }

    public bool isInBoatCopy()
    {
        return m_isInBoatCopy;
    }

    /// <summary>
    /// Only stored here; nothing in this class multiplies speeds by it.
    /// </summary>
    public void setSpeedScale(float scale)
    {
        m_speedScale = scale;
    }

    public void setStateChangeListener(IPlayerStateChangeEventListener listener)
    {
        m_stateChangeListener = listener;
    }

    public float getSpeedScale()
    {
        return m_speedScale;
    }

    /// <summary>
    /// Picks the horizontal walk speed for the current scene. A player who has walked past the run
    /// threshold gets run speed instead, unless run is forbidden. Order of checks: sea scene
    /// special movers, space scene, city (island or normal), then copy, then the no-config
    /// fallback.
    /// </summary>
    public Vector2 getWalkSpeed()
    {
        if (isWalkRunState() && !forbitRunState())
        {
            return getRunSpeed();
        }
        if (null != m_configData)
        {
            // 船只控制
            if (this.getSceneType() == BaseCopyConfigData.TYPE_SEA)
            {
                // In landing-type sea scenes without a landing craft the role moves as a sky or
                // sea vehicle; with a landing id the method falls through to the city or copy
                // rules below.
                if (SeaBagConfigData.IsLandingType(this.getSceneMoveType()))
                {
                    // 没有登陆艇
                    if (this.getLandingId() == 0)
                    {
                        if (this.getSceneMoveType() == SeaBagConfigData.MOVE_WITH_SKY)
                        {
                            return m_data.getSkySpeed();
                        }
                        else
                        {
                            return m_data.getSeaSpeed();
                        }
                    }

                }
                else
                {
                    // Non-landing sea scenes use car speed only when the role has a car; otherwise
                    // they also fall through.
                    if (this.getRoleData().hasCar())
                    {
                        return m_data.getCarSpeed();
                    }
                }


            }
            else if ((int)ESceneTypeDefine.TYPE_SPACE == m_nSceneType)
            {
                // Space scenes run at 60 percent of the configured walk speed; Vector2 is a
                // struct, so scaling the copy leaves the config untouched.
                Vector2 speedn = m_configData.getWalkSpeed();
                speedn.x *= 0.6f;
                speedn.y *= 0.6f;
                return speedn;
            }
            // City speed is not slowed by m_slow; only copy speeds are.
            if (isInCity())
            {
                // 岛上
                if (BaseCopyConfigData.TYPE_SEA == m_nSceneType)
                {
                    // The island speed is computed once and cached; x equal to 0 means not
                    // computed, and resetState clears x so the next call recomputes it.
                    if (m_walkSpeedOnIsland.x == 0)
                    {
                        ConstConfigData speedRate = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigDataType.CONFIG_DATA_CONST_VALUE, ConstConfigData.WALK_SPEED_IN_ISLAND_SCALE) as ConstConfigData;
                        if (null != speedRate)
                        {
                            // The const value is a percentage of city walk speed. Example: 60 with
                            // city speed (5, 3) caches (3, 1.8).
                            m_walkSpeedOnIsland = m_data.getCityWalkSpeed() * (float)speedRate.getValueBy(0) * 0.01f;
                        }
                        else
                        {
                            m_walkSpeedOnIsland = m_data.getCityWalkSpeed() * 0.6f;
                        }
                    }
                    return m_walkSpeedOnIsland;
                }
                else
                {
                    return m_data.getCityWalkSpeed();
                }
            }
            // is copy
            Vector2 speed = m_configData.getWalkSpeed();
            // A multi-role section, when present, overrides the configured copy walk speed.
            if (null != m_data.getCurrentMultiRoleSection())
            {
                speed = m_data.getCurrentMultiRoleSection().walkSpeed;
            }
            // Copy speeds are scaled by m_slow (0.8), e.g. config (5, 3) returns (4, 2.4).
            speed.x *= m_slow;
            speed.y *= m_slow;
            return speed;
        }
        // Roles without a RoleConfigData use m_temPoint (1, 1), so they walk at (0.8, 0.8).
        Vector2 speedMonster = m_temPoint;
        speedMonster.x *= m_slow;
        speedMonster.y *= m_slow;
        return speedMonster;
    }

    public Vector2 getSeaSpeed()
    {
        return m_data.getSeaSpeed();
    }

    /// <summary>
    /// Run speed counterpart of getWalkSpeed with fewer cases: island cities get a cached 60
    /// percent of config run speed, everything else with config gets config or multi-role section
    /// run speed times 0.8, and no config gives (0.8, 0.8).
    /// </summary>
    public Vector2 getRunSpeed()
    {
        if (null != m_configData)
        {
            if (isInCity() && (BaseCopyConfigData.TYPE_SEA == m_nSceneType))
            {
                // Cached like the island walk speed, but resetState does not clear this cache, so
                // it is computed once per instance.
                if (m_runSpeedOnIsland.x == 0)
                {
                    m_runSpeedOnIsland = m_configData.getRunSpeed() * 0.6f;
                }
                return m_runSpeedOnIsland;
            }
            Vector2 speedn = m_configData.getRunSpeed();
            if (null != m_data.getCurrentMultiRoleSection())
            {
                speedn = m_data.getCurrentMultiRoleSection().runSpeed;
            }
            speedn.x *= m_slow;
            speedn.y *= m_slow;
            return speedn;
        }
        Vector2 speeda = m_temPoint;
        speeda.x *= m_slow;
        speeda.y *= m_slow;
        return speeda;
    }

    /// <summary>
    /// Uses the run-jump table for jump count count when the last state was a long enough walk,
    /// otherwise the normal jump table; returns 0 without config.
    /// </summary>
    public float getJumpSpeed(int count)
    {
        if (null != m_configData)
        {
            if (isWalkKeepState())
            {
                return m_configData.getJumpRunSpeed(count);
            }
            return m_configData.getJumpSpeed(count);
        }
        return 0;
    }

    /// <summary>
    /// Asks the judge whether the requested state may be set and, if so, stores the judge's merged
    /// result with the current state rather than the raw request. With state judging off, the raw
    /// state replaces the current one.
    /// </summary>
    public bool setStateInLogic(uint state)
    {
        if (canSetState(state))
        {
            if (!m_ignoreStateJudge)
            {
                setState(m_playerStateJudge.getStateInLogic(m_state, state));
            }
            else
            {
                setState(state);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes state bits through the judge. Returns true if the bits were not set or are all gone
    /// afterwards; false means the judge kept some of them.
    /// </summary>
    public bool cancelState(uint state)
    {
        if ((m_state & state) != 0)
        {
            setState(m_playerStateJudge.cancelState(m_state, state));
            return 0 == (m_state & state);
        }
        return true;
    }

    /// <summary>
    /// Every state change should go through here so the previous-state records, sub state, listener
    /// and keep-run flags stay consistent; resetState is the only place that writes m_state
    /// directly.
    /// </summary>
    public void setState(uint state)
    {
        // m_lastStateExceptNone skips NONE, so after a reset it still holds the last real state;
        // it only updates when the state actually changes.
        if (state != m_state && m_state != PlayerStateDefine.NONE)
        {
            m_lastStateExceptNone = m_state;
        }
        m_lastState = m_state;
        m_state = state;

        // NONE leaves the previous sub state in place instead of copying NONE over it.
        if (m_state != PlayerStateDefine.NONE)
        {
            setSubState(state);
        }
        
        // The listener fires only on an actual change, so repeated setState with the same value is
        // silent.
        if (m_lastState != m_state && null != m_stateChangeListener)
        {
            m_stateChangeListener.onStateChange();
        }

        // Jump keeps the run flag if the jump follows a run, or follows a jump made while still
        // running. Any state with no jump bit, now or just before, clears both run flags.
        if ((state & PlayerStateDefine.JUMP) != 0 || isKeepStateAtLast(PlayerStateDefine.JUMP))
        {
            if (isKeepStateAtLast(PlayerStateDefine.RUN))
            {
                set2KeepRunJump(true);
            }
            else if (isKeepStateAtLast(PlayerStateDefine.JUMP))
            {
                if (isKeepRun())
                {
                    set2KeepRunJump(true);
                }
                else
                {
                    set2KeepRunJump (false);
                }
            }
        }
        else
        {
            set2KeepRunJump(false);
        }

        // Setting run, or leaving run, turns keep-run on; it is only turned off by
        // set2KeepRunJump(false) or set2KeepRun(false).
        if ((state & PlayerStateDefine.RUN) != 0 || isKeepStateAtLast(PlayerStateDefine.RUN))
        {
            set2KeepRun(true);
        }
    }

    public uint getState()
    {
        return m_state;
    }
    
    /// <summary>
    /// Overwrites the sub state with the full state value; setState calls it for every non-NONE
    /// state.
    /// </summary>
    public void setSubState(uint state)
    {
        m_subState = state;
    }
    
    public uint getSubState()
    {
        return m_subState;
    }

    public uint getLastState()
    {
        return m_lastState;
    }

    public uint getLastStateExceptNone()
    {
        return m_lastStateExceptNone;
    }

    /// <summary>
    /// The judge returns a conflict code; codes 1, 2 and 3 allow the change and any other value
    /// rejects it. With judging switched off every state is allowed.
    /// </summary>
    public bool canSetState(uint state)
    {
        if (!m_ignoreStateJudge)
        {
            int conflict = m_playerStateJudge.canSetState(m_state, state);
            return conflict == 2
                    || conflict == 1
                    || 3 == conflict;
        }
        return true;
    }

    /// <summary>
    /// An empty mask counts as held, so callers may pass 0 to mean no requirement. Otherwise any
    /// shared bit is enough, e.g. a state of RUN|JUMP holds JUMP.
    /// </summary>
    public bool isKeepState(uint state)
    {
        if (state == 0u)
        {
            return true;
        }
        return !(0 == (m_state & state));
    }

    /// <summary>
    /// Same bit test as isKeepState, made against the previous state.
    /// </summary>
    public bool isKeepStateAtLast(uint state)
    {
        if (state == 0u)
        {
            return true;
        }
		return !(0 == (m_lastState & state));
    }

    /// <summary>
    /// Dropping keep-run also drops keep-run-jump, since a run jump cannot outlive the run.
    /// </summary>
    public void set2KeepRun(bool keep)
    {
        m_isKeepRun = keep;
        if (!keep)
        {
            m_isKeepRunJump = false;
        }
    }

    public bool isKeepRun()
    {
        return m_isKeepRun;
    }

    /// <summary>
    /// Sets both flags together, so clearing it here also clears keep-run.
    /// </summary>
    public void set2KeepRunJump(bool keep)
    {
        m_isKeepRun = keep;
        m_isKeepRunJump = keep;
    }

    public bool isKeepRunJump()
    {
        return m_isKeepRunJump;
    }

    public bool isKeepFall()
    {
        return m_isKeepFall;
    }

    /// <summary>
    /// Returns the role to a neutral state, e.g. on respawn or scene change. It writes NONE
    /// straight into m_state and m_subState, so previous-state records stay as they were and the
    /// listener is not told of this change.
    /// </summary>
    public void resetState()
    {
        m_state = PlayerStateDefine.NONE;
        m_subState = PlayerStateDefine.NONE;
        setFlying(false);

        m_inertiaUser = null;
        m_changeupUser = null;
        if (null != m_slideUsers)
        {
            m_slideUsers.clearUsers();
        }

        resetVelocity();

        setIsFallingDown(false);
        
        m_walkKeepTime = 0;

		setForbitRun(false);

        // Clearing x forces getWalkSpeed to recompute the island walk speed from config on next
        // use.
        m_walkSpeedOnIsland.x = 0;
        m_invisibleInLogic = false;
        m_lastAimPosition = Vector3.zero;

        deactiveCarrierGears();

        m_needFallingDownAudio = false;
        m_configFallingDownAudio = string.Empty;
        m_configFallingDownHeight = 0f;
        
        // Also kills both buff libraries and empties the buff list; the listener gets no end
        // events for buffs removed this way.
        clearAllBattleBuffs();
    }

    /// <summary>
    /// Clears only the move channel; gravity velocity is left alone, use resetGravity for that.
    /// </summary>
    private void resetVelocity()
    {
        m_movedata.velocoty = Vector3.zero;
        m_movedata.accelerationSpeed = Vector3.zero;
        m_movedata.m_friction = 0;
        m_movedata.m_totalTime = -1;
        m_movedata.m_runTime = 0;
        // A boxed -1 matches no controller reference, so the next updateVelocity from any
        // controller counts as a new owner and restarts run time.
        m_moveController = -1;
    }
    
    public void resetGravity()
    {
        m_gravitydata.velocoty = Vector3.zero;
        m_gravitydata.accelerationSpeed = Vector3.zero;
    }

    public List<int> getCommonAttackList()
    {
        return m_data.getCommonAttackList();
    }

    public List<int> getRemoteAttackList()
    {
        return m_data.getRemoteAttackList();
    }

    public List<int> getCommonAttackInSkyList()
    {
        return m_data.getCommonAttackInSkyList();
    }

    public List<int> getCommonRunAttackInSkyList()
    {
        return m_data.getCommonRunAttackInSkyList();
    }

    public List<int> getRunAttackList()
    {
        return m_data.getRunAttackList();
    }

    /// <summary>
    /// Returns null when the role has no config, unlike the RoleData lists above which are passed
    /// through as they are.
    /// </summary>
    public List<int> getJumpAttackList()
    {
        if (null != m_configData)
        {
            return m_configData.getJumpAttackList();
        }
        return null;
    }

    public List<int> getSkillAttackList()
    {
        return m_data.getSkillsAttackList();
    }

    public int getKillEndSkillByIndex(int index)
    {
        return 0;
    }

    public List<int> getSkillAttackInSkyList()
    {
        return m_data.getSkillsAttackInSkyList();
    }

    /// <summary>
    /// Returns -1 for negative indexes, indexes past the list end, or a null list.
    /// </summary>
    public int getSkillIDByIndex(int index)
    {
        if (index >= 0)
        {
            List<int> skillList = m_data.getSkillsAttackList();
            if (null != skillList && index < skillList.Count)
            {
                return skillList[index];
            }
        }
        return -1;
    }

    public int getJumpAttackSkillIDByIndex(int index)
    {
        if (index >= 0)
        {
            List<int> skillList = m_configData.getJumpAttackList();
            if (null != skillList && index < skillList.Count)
            {
                return skillList[index];
            }
        }
        return -1;
    }

    /// <summary>
    /// Prefers the RoleData run attack list, using the config table entry 0 only when there is no
    /// RoleData.
    /// </summary>
    public int getRunAttackSkillIDByIndex(int index)
    {
        if (index >= 0)
        {
            List<int> skillList = (null != m_data) ? m_data.getRunAttackList() : 
                m_configData.getRunAttackList(0);
            if (null != skillList && index < skillList.Count)
            {
                return skillList[index];
            }
        }
        return -1;
    }

    /// <summary>
    /// Maps the ground skill at index to its in-sky counterpart via RoleData; only positive skill
    /// ids are mapped, anything else returns -1.
    /// </summary>
    public int getSkillInSkyIDByIndex(int index)
    {
        int skill = getSkillIDByIndex(index);
        if (skill > 0)
        {
            return m_data.GetSkySkillBySkill(skill);
        }
        return -1;
    }

    /// <summary>
    /// There is only one unique skill, so any index other than 0 gives -1.
    /// </summary>
    public int getUniqueSkillIDByIndex(int index)
    {
        if (index != 0)
        {
            return -1;
        }
        return m_data.getUniqueSkillID();
    }

    public int getUniqueSkillRemainTime()
    {
        return m_data.getUniqueSkillRemainTime();
    }
    
    public List<int> getCallSkillList()
    {
        return m_data.getCallSkillList();
    }
    
    /// <summary>
    /// getCallSkillIndex returns -1 for skills not in the call list.
    /// </summary>
    public bool isCallSkill(int skillID)
    {
        return m_data.getCallSkillIndex(skillID) != -1;
    }
    
    /// <summary>
    /// m_callSkillIndex is passed as given; its range is up to getCallSkillAt.
    /// </summary>
    public int getCurrentCallSkill()
    {
        return m_data.getCallSkillAt(m_callSkillIndex);
    }
    
    public int getCurrentCallSkillIndex()
    {
        return m_callSkillIndex;
    }
    
    public void setCallSkillIndex(int index)
    {
        m_callSkillIndex = index;
    }
    
    /// <summary>
    /// Looks up config type 1 for the current call skill and scales cdTime by 0.001, e.g. 12000
    /// becomes 12.0; a missing config gives 15.
    /// </summary>
    public float getCallSkillCDTime()
    {
        SkillInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(1, getCurrentCallSkill()) as SkillInfoConfigData;
        if (null != data)
        {
            return ((float)data.cdTime()) * 0.001f;
        }
        return 15.0f;
    }
    
    public float getDodgeSkillCDTime()
    {
        SkillInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(1, getDodgeSkill()) as SkillInfoConfigData;
        if (null != data)
        {
            return ((float)data.cdTime()) * 0.001f;
        }
        return 15.0f;
    }
    /// <summary>
    /// In the editor the index wraps after the last call skill, e.g. with 3 skills it goes 2 → 0.
    /// </summary>
    public void increaseCallSkillIndex()
    {
        m_callSkillIndex++;
        if (GameCommonInfo.bGameEditor && m_callSkillIndex >= getCallSkillList().Count)
        {
            m_callSkillIndex = 0;
        }
    }
    
    public int getCallSkillIndex()
    {
        return m_callSkillIndex;
    }
    
    public int getCurrentMagicSkill()
    {
        return m_data.getEquipMagicSkillID();
    }
    
    /// <summary>
    /// Same cooldown lookup and 15 fallback as getCallSkillCDTime, for the equipped magic skill.
    /// </summary>
    public float getMagicSkillCDTime()
    {
        SkillInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(1, getCurrentMagicSkill()) as SkillInfoConfigData;
        if (null != data)
        {
            return ((float)data.cdTime()) * 0.001f;
        }
        return 15.0f;
    }
    
    public void increaseMagicSkillInEditor()
    {
        m_data.increaseMagicSkillInEditor();
    }
    
    public void setCurrentSkillInfoID(int id)
    {
        m_currentSkillID = id;
    }
    
    public int getCurrentSkillInfoID()
    {
        return m_currentSkillID;
    }

    public void setIgnoreStateJudge(bool v)
    {
        m_ignoreStateJudge = v;
    }

    /// <summary>
    /// m_existFlyUpSpeed tracks whether the stored speed is non-zero; existFlyUpSpeed() does not
    /// read it.
    /// </summary>
    public void setFlyUpSpeed(float speed)
    {
        m_flyUpSpeed = speed;
        m_existFlyUpSpeed = !(0 == m_flyUpSpeed);
    }

    public float getFlyUpSpeed()
    {
        return m_flyUpSpeed;
    }

    public float getAppendGravity()
    {
        return m_configData.getGravityFactor();
    }

    /// <summary>
    /// Stores the speed minus the config friction, moving toward zero and clamped there. Examples
    /// with friction 2: 5 gives 3, 1 gives 0, −5 gives −3. A negative friction factor zeroes the
    /// speed outright.
    /// </summary>
    public void setMoveXSpeed(float speed)
    {
        m_moveXSpeed = speed;
        int factor = m_configData.getFrictionFactor();
        if (factor < 0)
        {
            m_moveXSpeed = 0;
            return;
        }
        if (m_moveXSpeed > 0)
        {
            m_moveXSpeed -= factor;
            m_moveXSpeed = (0 >= m_moveXSpeed)?0: m_moveXSpeed;
        }
        else
        {
            // Zero speed also takes this branch: 0 + friction is positive and is clamped back to
            // 0.
            m_moveXSpeed += factor;
            m_moveXSpeed = (0 < m_moveXSpeed) ? 0 : m_moveXSpeed;
        }
    }

    /// <summary>
    /// Same friction rule as setMoveXSpeed on the Y axis.
    /// </summary>
    public void setMoveYSpeed(float speed)
    {
        m_moveYSpeed = speed;
        int factor = m_configData.getFrictionFactor();
        if (factor < 0)
        {
            m_moveYSpeed = 0;
            return;
        }
        if (m_moveYSpeed > 0)
        {
            m_moveYSpeed -= factor;
            m_moveYSpeed = (0 >= m_moveYSpeed) ? 0 : m_moveYSpeed;
        }
        else
        {
            m_moveYSpeed += factor;
            m_moveYSpeed = (0 < m_moveYSpeed) ? 0 : m_moveYSpeed;
        }
    }
    
    public float getMoveXSpeed()
    {
        return m_moveXSpeed;
    }

    public float getMoveYSpeed()
    {
        return m_moveYSpeed;
    }

    public void setFlying(bool flying)
    {
        m_flying = flying;
    }

    public bool isFlying()
    {
        return m_flying;
    }

    /// <summary>
    /// Clears the per-action flags (flying, sky keep, attack jump, last-in-list) in one call.
    /// </summary>
    public void resetKindState()
    {
        setFlying(false);
        setKeepInSky(false);
        setAttackJumpState(false);
        setLastSkillInList(false);
    }

    /// <summary>
    /// Reads the vertical component of the current move channel velocity.
    /// </summary>
    public bool existFlyUpSpeed()
    {
        return !(0 == m_movedata.velocoty.y);
    }

    public void setUniqueSkillIndex(int index)
    {
        m_uniqueSkillIndex = index;
    }

    public int getUniqueSkillIndex()
    {
        return m_uniqueSkillIndex;
    }

    public float getBounceScale()
    {
        return m_configData.getBounceScale();
    }

    public RoleData getPlayerData()
    {
        return m_data;
    }

    public int getFateIDByIndex(int index)
    {
        return -1;
    }

    public bool getIgnoreZCheck()
    {
        return m_ignoreZCheck;
    }

    public void setIgnoreZCheck(bool v)
    {
        m_ignoreZCheck = v;
    }

    /// <summary>
    /// Defaults to 1 when there is no role config.
    /// </summary>
    public float getAttackTimeGap()
    {
        if (null != m_configData)
        {
            return m_configData.getAttackTimeGap();
        }
        return 1;
    }

    /// <summary>
    /// Linear scan of the RoleData common attack list; a null list means no match. The is*Attack
    /// checks below follow the same pattern against their own lists.
    /// </summary>
    public bool isCommonAttack(int skillID)
    {
        List<int> skills = getCommonAttackList();
        if (null == skills)
        {
            return false;
        }
        for (int i = 0; i < skills.Count; ++i)
        {
            if (skills[i] == skillID)
            {
                return true;
            }
        }
        return false;
    }

    public bool isRemoteAttack(int skillID)
    {
        List<int> skills = getRemoteAttackList();
        if (null == skills)
        {
            return false;
        }
        int count = skills.Count;
        for (int i = 0; i < count; ++i)
        {
            if (skills[i] == skillID)
            {
                return true;
            }
        }
        return false;
    }

    public bool isCommonAttackInSky(int skillID)
    {
        List<int> skills = getCommonAttackInSkyList();
        if (null == skills)
        {
            return false;
        }
        int count = skills.Count;
        for (int i = 0; i < count; ++i)
        {
            if (skills[i] == skillID)
            {
                return true;
            }
        }
        return false;
    }

    public bool isJumpAttack(int skillID)
    {
        List<int> skills = getCommonAttackInSkyList();
        if (null == skills)
        {
            return false;
        }
        int count = skills.Count;
        for (int i = 0; i < count; ++i)
        {
            if (skills[i] == skillID)
            {
                return true;
            }
        }
        return false;
    }

    public bool isRunAttack(int skillID)
    {
        List<int> skills = getRunAttackList();
        if (null == skills)
        {
            return false;
        }
        int count = skills.Count;
        for (int i = 0; i < count; ++i)
        {
            if (skills[i] == skillID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Positive ids only, so an unset unique skill stored as 0 or -1 can never match.
    /// </summary>
    public bool isUniqueSkillAttack(int skillID)
    {
        if(skillID > 0)
        {
            return m_data.getUniqueSkillID() == skillID;
        }
        return false;
    }

    public bool isSkillAttack(int skillID)
    {
        List<int> skills = getSkillAttackList();
        if (null == skills)
        {
            return false;
        }
        int count = skills.Count;
        for (int i = 0; i < count; ++i)
        {
            if (skills[i] == skillID)
            {
                return true;
            }
        }
        return false;
    }

    public bool isSkillAttackInSky(int skillID)
    {
        List<int> skills = getSkillAttackInSkyList();
        if (null == skills)
        {
            return false;
        }
        int count = skills.Count;
        for (int i = 0; i < count; ++i)
        {
            if (skills[i] == skillID)
            {
                return true;
            }
        }
        return false;
    }

    public bool isKillEndSkill(int skillID)
    {
        return false;
    }

    public void setKeepInSky(bool v)
    {
        m_keepInSky = v;
    }

    public bool isKeepInSky()
    {
        return m_keepInSky;
    }

    public void setAttackJumpState(bool v)
    {
        m_attackJumpState = v;
    }

    public bool isAttackJumpState()
    {
        return m_attackJumpState;
    }

    public bool isLastSkillInList()
    {
        return m_bLastSkillInList;
    }

    public void setLastSkillInList(bool state)
    {
        m_bLastSkillInList = state;
    }

    /// <summary>
    /// Starting a new sky keep restarts the counter; a time of 0 or less makes existSkyKeep false
    /// immediately.
    /// </summary>
    public void setSkyKeepTime(float time)
    {
        m_skyKeepTime = time;
        m_skyKeepTimeCounter = 0f;
    }

    /// <summary>
    /// Per-tick driver. Sky keep counts only while active; the angry, big-skill, carrier and buff
    /// updates each guard on their own state.
    /// </summary>
    public void update(float time)
    {
        if (existSkyKeep())
        {
            m_skyKeepTimeCounter += time;
        }
        
        updateAngryState (time);
        updateBigSkillState(time);

        updateCarrierGears(time);
        updateBattleBuffs(time);
    }

    /// <summary>
    /// True while the counter has not yet reached the keep time.
    /// </summary>
    public bool existSkyKeep()
    {
        if (m_skyKeepTimeCounter < m_skyKeepTime)
        {
            return true;
        }
        return false;
    }

    public void setSkillDir(int dir)
    {
        m_skillDir = dir;
    }

    public int getSkillDir()
    {
        return m_skillDir;
    }

    /// <summary>
    /// Accumulated by callers while walking; isWalkKeepState and related checks compare it with
    /// m_walkKeepTimeBeyond.
    /// </summary>
    public void addWalkKeepTime(float delta)
    {
        m_walkKeepTime += delta;
    }

    public void resetWalkKeepTime()
    {
        m_walkKeepTime = 0;
    }

    /// <summary>
    /// True for a player whose previous state is exactly WALK, not a combined mask, with walk time
    /// at or past the threshold. Example: threshold 1.5 and 2 seconds accumulated gives true.
    /// </summary>
    public bool isWalkKeepState()
    {
        if (hasWalkKeepState() && m_lastState == PlayerStateDefine.WALK)
        {
            return m_walkKeepTime >= m_walkKeepTimeBeyond;
        }
        return false;
    }

    public bool isJumpKeepState()
    {
        if (hasWalkKeepState() && m_lastState == PlayerStateDefine.JUMP)
        {
            return m_walkKeepTime >= m_walkKeepTimeBeyond;
        }
        return false;
    }

    /// <summary>
    /// Like isWalkKeepState but for the current state; getWalkSpeed uses it to switch to run speed.
    /// </summary>
    public bool isWalkRunState()
    {
        if (hasWalkKeepState() && m_state == PlayerStateDefine.WALK)
        {
            return m_walkKeepTime >= m_walkKeepTimeBeyond;
        }
        return false;
    }

    public bool isJumpRunState()
    {
        if (hasWalkKeepState() && m_state == PlayerStateDefine.JUMP)
        {
            return m_walkKeepTime >= m_walkKeepTimeBeyond;
        }
        return false;
    }

    public Vector3 getAcceleratedSpeed()
    {
        return m_appendAccelerated;
    }

    /// <summary>
    /// Accelerations are summed, so each add must be balanced by a matching removeAccelerated with
    /// the same vector.
    /// </summary>
    public void addAcceleratedSpeed(Vector3 a)
    {
        m_appendAccelerated += a;
    }

    public void removeAccelerated(Vector3 a)
    {
        m_appendAccelerated -= a;
    }

    /// <summary>
    /// Stores the skill move and pushes it into the move channel under the skill-move key; a zero
    /// vector releases the channel only if the skill move currently owns it.
    /// </summary>
    public void setSkillMoveSpeed(Vector3 v, bool bTrack = false)
    {
        m_skillMoveSpeed = v;
        setAttackTrack(bTrack);

        updateVelocity(SPEED_KEY_SKILLMOVE, v, Vector3.zero, 0, -1);
    }
    
    public void setAttackTrackPosition( Vector3 pos )
    {
        m_vAttackTrackPosition = pos;
    }

    /// <summary>
    /// Gives Vector3.zero when tracking is off, whatever position was stored.
    /// </summary>
    public Vector3 getAttackTrackPosiont()
    {
        if (m_bAttackTrack)
        {
            return m_vAttackTrackPosition;
        }
        return Vector3.zero;
    }

    public bool isAttackTrack()
    {
        return m_bAttackTrack;
    }

    /// <summary>
    /// Turning tracking off zeroes the z component of both the skill move speed and the live move
    /// velocity, so no depth drift remains.
    /// </summary>
    public void setAttackTrack(bool bTrack)
    {
        m_bAttackTrack = bTrack;
        if (!m_bAttackTrack)
        {
            m_skillMoveSpeed.z = 0;
            m_movedata.velocoty.z = 0;
        }
    }

    public Vector3 getSkillMoveSpeed()
    {
        return m_skillMoveSpeed;
    }

    public bool existSlideSpeed()
    {
        if (null != m_slideUsers && m_slideUsers.hasUser())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Combines all active slide triggers into one speed. Absorb-mode users are summed; the others
    /// give per-axis speeds, and on each axis the non-zero value with the largest magnitude wins.
    /// Example: x speeds 2 and −3 give −3.
    /// </summary>
    public Vector3 getSlideSpeed(float deltaTime, Vector3 pos)
    {
        if (null != m_slideUsers && m_slideUsers.hasUser())
        {
            // Only exact JUMP or JUMP_ATTACK states count as jumping here, not masks that contain
            // those bits.
            bool jumpState = (getState() == PlayerStateDefine.JUMP) || (getState() == PlayerStateDefine.JUMP_ATTACK);

            Vector3 absorbSpeed = Vector3.zero;
            Vector3 resultSpeed = Vector3.zero;
            List<SceneSlideStateTriggerConfig> users = m_slideUsers.getAllUsers();
            int count = users.Count;
            float v = 0.0f;
            for (int i = 0; i < count; ++i)
            {
                if (users[i].absorbMode)
                {
                    absorbSpeed += users[i].getAbsorbSpeed(deltaTime, pos);
                }
                else
                {
                    if (users[i].multiDirections)
                    {
                        // Multi-direction slides flagged unavailable in jumps are skipped while
                        // jumping; single-axis slides are not filtered.
                        if (!users[i].availableInJumpState && jumpState)
                        {
                            continue;
                        }
                        v = users[i].getMutliSpeedX(deltaTime);
                        if (v != 0)
                        {
                            if (0.0f == resultSpeed.x || Mathf.Abs(resultSpeed.x) < Mathf.Abs(v))
                            {
                                resultSpeed.x = v;
                            }
                        }
                        v = users[i].getMutliSpeedY(deltaTime);
                        if (v != 0)
                        {
                            if (0.0f == resultSpeed.y || Mathf.Abs(resultSpeed.y) < Mathf.Abs(v))
                            {
                                resultSpeed.y = v;
                            }
                        }
                        v = users[i].getMutliSpeedZ(deltaTime);
                        if (v != 0)
                        {
                            if (0.0f == resultSpeed.z || Mathf.Abs(resultSpeed.z) < Mathf.Abs(v))
                            {
                                resultSpeed.z = v;
                            }
                        }
                    }
                    else
                    {
                        // Single-direction slides only contribute along x.
                        v = users[i].getSpeed(deltaTime);
                        if (v != 0)
                        {
                            if (0.0f == resultSpeed.x || Mathf.Abs(resultSpeed.x) < Mathf.Abs(v))
                            {
                                resultSpeed.x = v;
                            }
                        }
                    }
                }
            }
            // The absorb sum is added after the largest-magnitude choice, so absorbers stack on
            // top of the strongest slide.
            return resultSpeed + absorbSpeed;
        }
        return Vector3.zero;
    }
    
    /// <summary>
    /// True if any active slide user forbids the given key.
    /// </summary>
    public bool containsSlideForbiddenKey(int key)
    {
        if (null == m_slideUsers)
        {
            return false;
        }
        if (!m_slideUsers.hasUser())
        {
            return false;
        }
        List<SceneSlideStateTriggerConfig> users = m_slideUsers.getAllUsers();
        int count = users.Count;
        for (int i = 0; i < count; ++i)
        {
            if (users[i].forbiddenKeys.Contains(key))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Creates the user manager on first use. Only a newly added user has its delta cleared, so
    /// adding the same config twice does not reset it.
    /// </summary>
    public bool addSlideUser(SceneSlideStateTriggerConfig config)
    {
        if (null == m_slideUsers)
        {
            m_slideUsers = new UserManager<SceneSlideStateTriggerConfig>();
        }
        if (m_slideUsers.addUser(config))
        {
            config.clearDelta();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the delta only when the config was actually removed.
    /// </summary>
    public bool removeSlideUser(SceneSlideStateTriggerConfig config)
    {
        if (null == m_slideUsers)
        {
            return false;
        }
        if (m_slideUsers.removeUser(config))
        {
            config.clearDelta();
            return true;
        }
        return false;
    }

    public void clearSlideUsers()
    {
        if (null == m_slideUsers)
        {
            return;
        }
        m_slideUsers.clearUsers();
    }

    public bool existChangeupSpeed()
    {
        return null != m_changeupUser;
    }

    /// <summary>
    /// A single changeup config is held; adding replaces the previous one, and remove or clear
    /// drops it.
    /// </summary>
    public void addChangeupUser(SceneChangeupStateTriggerConfig config)
    {
        m_changeupUser = config;
    }

    public void removeChangeupUser(SceneChangeupStateTriggerConfig config)
    {
        m_changeupUser = null;
    }

    public void clearChangeupUsers()
    {
        m_changeupUser = null;
    }

    /// <summary>
    /// With useMSUnit the additive is a rate and is scaled by deltaTime; otherwise it is applied
    /// per call as is.
    /// </summary>
    public float getChangeupSpeed(float deltaTime)
    {
        if (null != m_changeupUser)
        {
            if (m_changeupUser.useMSUnit)
            {
                return m_changeupUser.speedAdditive * deltaTime;
            }
            else
            {
                return m_changeupUser.speedAdditive;
            }
        }
        return 0f;
    }

    public bool existInertia()
    {
        return null != m_inertiaUser;
    }

    /// <summary>
    /// Caches the signed input as direction and its magnitude grown by the inertia additive.
    /// Example: px −4, additive 0.5 without useMSUnit gives dir.x −4 and speed.x 4 + 4 × 0.5 = 6.
    /// With no inertia user both are zeroed.
    /// </summary>
    public void resetCachedInertiaSpeed(float px, float py, float deltaTime)
    {
        if (null != m_inertiaUser)
        {
            m_cachedInertiaSpeedDir.x = px;
            m_cachedInertiaSpeedDir.y = py;
            m_cachedInertiaSpeed.x = (px < 0) ? (-px) : px;
            m_cachedInertiaSpeed.y = (py < 0) ? (-py) : py;
            if (m_inertiaUser.useMSUnit)
            {
                m_cachedInertiaSpeed.x += m_cachedInertiaSpeed.x * m_inertiaUser.additive * deltaTime;
                m_cachedInertiaSpeed.y += m_cachedInertiaSpeed.y * m_inertiaUser.additive * deltaTime;
            }
            else
            {
                m_cachedInertiaSpeed.x += m_cachedInertiaSpeed.x * m_inertiaUser.additive;
                m_cachedInertiaSpeed.y += m_cachedInertiaSpeed.y * m_inertiaUser.additive;
            }
        }
        else
        {
            m_cachedInertiaSpeedDir.Set(0, 0);
            m_cachedInertiaSpeed.Set(0, 0);
        }
    }

    /// <summary>
    /// Overwrites only the magnitude; the cached direction is kept.
    /// </summary>
    public void setCachedInertiaSpeed(float px, float py)
    {
        m_cachedInertiaSpeed.x = px;
        m_cachedInertiaSpeed.y = py;
    }

    public Vector2 getCachedInertiaSpeed()
    {
        return m_cachedInertiaSpeed;
    }

    public Vector2 getCachedInertiaSpeedDir()
    {
        return m_cachedInertiaSpeedDir;
    }

    /// <summary>
    /// Friction follows the same useMSUnit rule as the changeup speed; 0 when no inertia user is
    /// set.
    /// </summary>
    public float getInertiaFriction(float deltaTime)
    {
        if (null != m_inertiaUser)
        {
            if (m_inertiaUser.useMSUnit)
            {
                return m_inertiaUser.friction * deltaTime;
            }
            else
            {
                return m_inertiaUser.friction;
            }
        }
        return 0;
    }

    /// <summary>
    /// Single inertia config, replaced on add and dropped on remove or clear, like the changeup
    /// user.
    /// </summary>
    public void addInertiaUser(SceneInertiaStateTriggerConfig config)
    {
        m_inertiaUser = config;
    }

    public void removeInertiaUser(SceneInertiaStateTriggerConfig config)
    {
        m_inertiaUser = null;
    }

    public void clearInertiaUsers()
    {
        m_inertiaUser = null;
    }

    public void setIsShowTime(bool value)
    {
        m_isShowTime = value;
    }

    public bool getIsShowTime()
    {
        return m_isShowTime;
    }

    public void setIsShowTimeProtect(bool value)
    {
        m_isShowTimeProtect = value;
    }

    public bool getIsShowTimeProtect()
    {
        return m_isShowTimeProtect;
    }

    /// <summary>
    /// True if fly-up speed, Y move speed or the skill move's Y component is non-zero.
    /// </summary>
    public bool existYSpeed()
    {
        if ((0 == m_flyUpSpeed) &&
            (0 == m_moveYSpeed) &&
            (0 == m_skillMoveSpeed.y))
        {
            return false;
        }
        return true;
    }

    public void setAlwaysIgnoreGravity(bool value)
    {
        m_alwaysIgnoreGravity = value;
    }

    public bool getAlwaysIgnoreGravity()
    {
        return m_alwaysIgnoreGravity;
    }

    /// <summary>
    /// The lock only holds when gravity is ignored and the lock was asked for; setting value false
    /// always clears the lock.
    /// </summary>
    public void setIgnoreGravity(bool value, bool lockOrNot = false)
    {
        m_ignoreGravity = value;
        m_lockIgnoreGravity = value && lockOrNot;
    }

    /// <summary>
    /// The always-ignore flag wins over the per-call flag.
    /// </summary>
    public bool getIgnoreGravity()
    {
        if (m_alwaysIgnoreGravity)
        {
            return true;
        }
        return m_ignoreGravity;
    }

    public bool getLockIgnoreGravity()
    {
        return m_lockIgnoreGravity;
    }

    /// <summary>
    /// Routes a velocity change to one of two channels. A GravityForceStateController writes the
    /// gravity channel. Any other controller with a non-negligible v or a takes the move channel,
    /// replacing the previous owner. A negligible update from the current owner releases the
    /// channel, and one from a non-owner is ignored.
    /// </summary>
    public void updateVelocity(object controller, Vector3 v, Vector3 a = default, float fricition = 0, float totalTime = -1)
    {
        if (controller is GravityForceStateController)
        {
            m_gravitydata.velocoty = v;
            m_gravitydata.accelerationSpeed = a;
        }
        else if(Vector3.SqrMagnitude(v) > 0.00001f || Vector3.SqrMagnitude(a)> 0.00001f)
        {
            // The 0.00001 squared-magnitude test treats tiny vectors as zero, so a controller
            // cannot claim the channel with near-zero values.
            m_movedata.velocoty = v;
            m_movedata.accelerationSpeed = a;
            m_movedata.m_friction = fricition;
            m_movedata.m_totalTime = totalTime;
            // Run time restarts only when ownership changes, so an owner updating its own velocity
            // keeps its elapsed time and totalTime limit.
            if (m_moveController != controller)
            {
                m_movedata.m_runTime = 0;
            }
            m_moveController = controller;
            
            // A move with vertical speed cancels the gravity channel's Y velocity, so jumps and
            // lifts start from zero fall speed.
            if (v.y != 0)
            {
                m_gravitydata.velocoty.y = 0;
            }
        }
        else if (m_moveController == controller)
        {
            // Only the owning controller can release the channel, which keeps a stale stop from
            // one mover from cancelling another's movement.
            m_movedata.velocoty = Vector3.zero;
            m_movedata.accelerationSpeed = Vector3.zero;
            m_movedata.m_friction = 0;
            m_movedata.m_totalTime = -1;
            m_movedata.m_runTime = 0;
            m_moveController = null;
        }
            
    }

    /// <summary>
    /// Once the move channel has ended only gravity velocity counts; the global wind is added to x
    /// in both cases.
    /// </summary>
    public Vector3 getVelocity()
    {
        Vector3 result = m_movedata.isEnd() ? m_gravitydata.velocoty : (m_movedata.velocoty + m_gravitydata.velocoty);
        if (ActivityCommonSetting.ms_wind() != 0)
        {
            result.x += ActivityCommonSetting.ms_wind();
        }
        return result;
    }

    public object getVelocityController()
    {
        return m_moveController;
    }

    /// <summary>
    /// Same channel rule as getVelocity, without wind.
    /// </summary>
    public Vector3 getAccelerationSpeed()
    {
        Vector3 result = m_movedata.isEnd() ? m_gravitydata.accelerationSpeed : (m_movedata.accelerationSpeed + m_gravitydata.accelerationSpeed);
        return result;
    }

    public float getFriction()
    {
        return m_movedata.m_friction;
    }

    /// <summary>
    /// Advances both channels by deltaTime; only gravity receives the antigravity flag.
    /// </summary>
    public void updatePlayerVelocity(float deltaTime, float appaenda = 0, bool antigravity = false)
    {
        m_gravitydata.updateTime(deltaTime, appaenda, antigravity);
        m_movedata.updateTime(deltaTime, appaenda, false);
    }
    
    public void setAngularVelocity(float avel)
    {
        m_fAngularVelocity = avel;
    }

    public float getAngularVelocity()
    {
        return m_fAngularVelocity;
    }

    public bool isMovementControlEnd()
    {
        return m_movedata.isEnd();
    }

    public float getLastMovementTime()
    {
        return m_movedata.m_deltaTime;
    }

    public void addBeAttackCount()
    {
        m_beAttackCount++;
    }

    public void clearBeAttackCount()
    {
        m_beAttackCount = 0;
    }

    public int getBeAttackCount()
    {
        return m_beAttackCount;
    }

    /// <summary>
    /// In sync-key mode with server frame sync the shared battle random is used, so all clients
    /// draw the same values. Otherwise a local index cycles through the battle controller's table:
    /// it advances before use and wraps at 100, giving 1, 2, …, 99, 0, 1.
    /// </summary>
    public int getRandom()
    {
        if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode()
            && BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
        {
            int battleRandom = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandom();
            return battleRandom;
        }
        
        m_nRandomIndex++;
        if (m_nRandomIndex >= 100)
        {
            m_nRandomIndex = 0;
        }
        return ApplicationControllerCenter.getInstance().battleApplicationController().getRandomByIndex(m_nRandomIndex);
    }

    public int getRandomIndex()
    {
        return m_nRandomIndex;
    }

    /// <summary>
    /// Lets callers restore the table position, e.g. to replay the same sequence of rolls.
    /// </summary>
    public void setRandomIndex(int index)
    {
        m_nRandomIndex = index;
    }

    public int getMyGroup()
    {
        if (null != m_data)
        {
            return m_data.groupID;
        }
        return -1;
    }

    public int getMySubGroup()
    {
        if (null != m_data)
        {
            return m_data.subGroupID;
        }
        return -1;
    }

    public void setIgnoreRoleHit(bool value)
    {
        m_ignoreRoleHit = value;
    }

    public bool getIgnoreRoleHit()
    {
        return m_ignoreRoleHit;
    }

    /// <summary>
    /// Non-enemy roles are treated as the left side.
    /// </summary>
    public bool isLeftPlayer()
    {
        return !m_data.isEnemyPlayer();
    }

    /// <summary>
    /// Only the local player's mode is mirrored into the global state; other roles keep it locally.
    /// </summary>
    public void setBigSkillMode(bool value)
    {
        if (m_data.uniqueID == GameCommonInfo.MY_UID)
        {
            GlobalStateCenter.getInstance().setGlobalState(
                GlobalStateCenter.StateType.BIG_SKILL_MODE, value);
        }
        m_isBigSkillMode = value;
    }

    public bool getBigSkillMode()
    {
        return m_isBigSkillMode;
    }

    /// <summary>
    /// Switching mode either way clears the remaining cooldown; setting the same value leaves it as
    /// is.
    /// </summary>
    public void setBigSkillAttackMode(bool value)
    {
        if (m_data.uniqueID == GameCommonInfo.MY_UID)
        {
            GlobalStateCenter.getInstance().setGlobalState(
                GlobalStateCenter.StateType.BIG_SKILL_ATTACK_MODE, value);
        }
        if (m_isBigSkillAttackMode != value)
        {
            m_isBigSkillAttackMode = value;
            m_bigSkillAttackCDRemain = 0;
        }
    }

    /// <summary>
    /// Takes the unique skill's cdTime scaled by 0.001 as the full cooldown, or 0 without config,
    /// which makes resetBigSkillAttackCDRemain start no cooldown.
    /// </summary>
    public void updateBigSkillAttackCD()
    {
        SkillInfoConfigData skillConfig = ConfigDataManagerCenter.getInstance().getData(1,
            m_data.getUniqueSkillID()) as SkillInfoConfigData;
        if (null != skillConfig)
        {
            m_bigSkillAttackCD = (float)skillConfig.cdTime() * 0.001f;
        }
        else
        {
            m_bigSkillAttackCD = 0;
        }
    }
    
    public void setBigSkillAttackCD(float cd)
    {
        m_bigSkillAttackCD = cd;
    }

    public void resetBigSkillAttackCDRemain()
    {
        m_bigSkillAttackCDRemain = m_bigSkillAttackCD;
    }

    public bool getBigSkillAttackMode()
    {
        return m_isBigSkillAttackMode;
    }

    public float getBigSkillAttackCDRemain()
    {
        return m_bigSkillAttackCDRemain;
    }

    /// <summary>
    /// Counts the remaining cooldown down and clamps at 0.
    /// </summary>
    protected void updateBigSkillState(float deltaTime)
    {
        if (m_bigSkillAttackCDRemain > 0)
        {
            m_bigSkillAttackCDRemain -= deltaTime;
            if (m_bigSkillAttackCDRemain < 0)
            {
                m_bigSkillAttackCDRemain = 0;
            }
        }
    }

    public void setIsFallingDown(bool value)
    {
        m_isFallingDown = value;
    }

    public bool getIsFallingDown()
    {
        return m_isFallingDown;
    }

    public void setIsBeAttackProtectTime(bool value)
    {
        m_isBeAttackProtectTime = value;
    }

    public bool getIsBeAttackProtectTime()
    {
        return m_isBeAttackProtectTime;
    }

    public void setLandingId(int value)
    {
        m_landingId = value;
    }

    public int getLandingId()
    {
        return m_landingId;
    }

    /// <summary>
    /// Ignored for non-player roles.
    /// </summary>
    public void setBoatParamMove(bool value)
    {
        if (this.m_data.getType() != RoleData.RoleType.TYPE_PLAYER)
        {
            return;
        }
        m_boatParamMove = value;
    }

    public bool getBoatParamMove()
    {
        return m_boatParamMove;
    }

    public void setBoatStateIsDirty(bool value)
    {
        m_boatStateIsDirty = value;
    }

    public bool getBoatStateIsDirty()
    {
        return m_boatStateIsDirty;
    }

    public void setBoatForward(Vector3 value)
    {
        m_boatForward = value;
    }

    public Vector3 getBoatForward()
    {
        return m_boatForward;
    }

    /// <summary>
    /// Any role with a config has footsteps.
    /// </summary>
    public bool hasFootStep()
    {
        if ( null == this.m_configData )
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Priority order: an override set through setFootStepAudio, then the scene default, then the
    /// role config default.
    /// </summary>
    public string getFootStepAudio()
    {
        if (!string.IsNullOrEmpty(m_configFootStepAudio))
        {
            return m_configFootStepAudio;
        }
        if (!string.IsNullOrEmpty(SceneConfig.defaultFootStep))
        {
            return SceneConfig.defaultFootStep;
        }
        return m_configData.getDefaultFootStep();
    }

    public void setFootStepAudio(string value)
    {
        this.m_configFootStepAudio = value;
    }

    /// <summary>
    /// Clears the override only when the given value is the current one, so removing an old
    /// override does not drop a newer one.
    /// </summary>
    public void cancelFootStepAudio(string value)
    {
        if (m_configFootStepAudio.Equals(value))
        {
            this.m_configFootStepAudio = string.Empty;
        }
    }

    public void setNeedFallingDownAudio(bool value)
    {
        m_needFallingDownAudio = value;
    }

    public void setFallingDownAudio(string value)
    {
        m_configFallingDownAudio = value;
    }

    public void setFallingDownHeight(float value)
    {
        m_configFallingDownHeight = value;
    }

    public bool getNeedFallingDownAudio()
    {
        return m_needFallingDownAudio;
    }

    public string getFallingDownAudio()
    {
        return m_configFallingDownAudio;
    }

    public float getFallingDownHeight()
    {
        return m_configFallingDownHeight;
    }

    /// <summary>
    /// Invisibility is shared by several users. Each newly added user sets the flag, adds the role
    /// to the collision ignore list and notifies the listener; removal clears all of it only when
    /// the last user is gone.
    /// </summary>
    public void setInvisibleInLogic(bool value, object user)
    {
        if (value)
        {
            if (null == m_invisibleUsers)
            {
                m_invisibleUsers = new UserManager<object>();
            }
            // A user already registered causes no change and no event.
            if (!m_invisibleUsers.addUser(user))
            {
                return;
            }
            m_invisibleInLogic = value;
            ApplicationControllerCenter.getInstance().roleCollisionApplicationController().addToIgnoreList(m_data.uniqueID);
            if (null != m_stateChangeListener)
            {
                m_stateChangeListener.onInvisibleInLogicChanged(value);
            }
        }
        else if(null != m_invisibleUsers)
        {
            // Removing a user that was never added does nothing.
            if (!m_invisibleUsers.removeUser(user))
            {
                return;
            }
            // Other users still need the role invisible, so it stays hidden.
            if (m_invisibleUsers.hasUser())
            {
                return;
            }

            m_invisibleInLogic = value;
            ApplicationControllerCenter.getInstance().roleCollisionApplicationController().removeFromIgnoreList(m_data.uniqueID);
            if (null != m_stateChangeListener)
            {
                m_stateChangeListener.onInvisibleInLogicChanged(value);
            }
        }
    }

    public bool getInvisibleInLogic()
    {
        return m_invisibleInLogic;
    }

    public void setLastAimPosition(Vector3 value)
    {
        m_lastAimPosition = value;
    }

    public Vector3 getLastAimPosition()
    {
        return m_lastAimPosition;
    }

    public void setCurrentCopyConfig(CopyConfigData config)
    {
        m_currentCopyConfig = config;
    }

    public CopyConfigData getCurrentCopyConfig()
    {
        return m_currentCopyConfig;
    }

    public void setSyncPosition(Vector3 vPosOffset, Vector3 vSpeed)
    {
        m_vSyncOffset = vPosOffset;
        m_vSyncSpeed = vSpeed;
    }

    public bool isStatic()
    {
        if (null != m_configData)
        {
            return m_configData.isStatic();
        }
        return false;
    }

    public int getDodgeSkill()
    {
        if (null != m_configData)
        {
            return m_configData.GetDodgeSkill();
        }
        return 0;
    }

    /// <summary>
    /// Null configs are ignored; otherwise forwards the skill id.
    /// </summary>
    public void tryActiveWeaponBuffLibrary(SkillInfoConfigData skillConfig)
    {
        if (null == skillConfig)
        {
            return;
        }
        tryActiveWeaponBuffLibrary(skillConfig.getId());
    }

    /// <summary>
    /// Rolls for the weapon buff after a skill attack. Skipped if the skill is not in the skill
    /// attack list, the role has no weapon buff, the library is already active, or this skill was
    /// the last one rolled for.
    /// </summary>
    public void tryActiveWeaponBuffLibrary(int skillId)
    {
        if (!m_data.getSkillsAttackList().Contains(skillId))
        {
            return;
        }
        if (!m_data.hasWeaponBuff())
        {
            return;
        }
        if (m_weaponBuffLibrary.isAlive())
        {
            return;
        }
        // The same skill rolls only once until resetWeaponBuffSkillCheck or clearAllBattleBuffs
        // clears the memo; the memo is set before the roll, so a failed roll also counts.
        if (m_weaponBuffLibrarySkillCheck == skillId)
        {
            return;
        }
        m_weaponBuffLibrarySkillCheck = skillId;
        int rate = m_data.getWeaponBuffRate();
        // The roll must not exceed the rate. Locally it is a range from 0 to 10000, so a rate of
        // 2500 passes about a quarter of the time; in sync-key mode getRandom() × 100 is used so
        // all clients agree.
        int check = IsSyncKey() ? getRandom() * 100 : UtilityFunction.rangeInt(0, 10000);
        if (check > rate)
        {
            return;
        }
        m_data.updateWeaponBuffDataLibrary(m_weaponBuffLibrary);
        if (m_weaponBuffLibrary.isAlive())
        {
            if (null != m_stateChangeListener)
            {
                m_stateChangeListener.onBattleBuffLibraryActive(m_weaponBuffLibrary);
            }
            // Release target 0 applies the buff to this role at once; target 1 is applied to hit
            // targets through tryAddBattleBuffTo.
            if (m_weaponBuffLibrary.config.getReleaseTarget() == 0)
            {
                addBattleBuff(m_weaponBuffLibrary.createInstance(m_data.uniqueID));
            }
        }
    }
    
    /// <summary>
    /// Same roll and activation as the weapon buff, keyed by buffID and without the per-skill memo.
    /// </summary>
    public void tryActiveMagicSkillBuff(int buffID)
    {
        if (m_magicSkillBuffLibrary.isAlive())
        {
            return;
        }
        int rate = m_data.getMagicSkillBuffRate(buffID);
        int check = IsSyncKey() ? getRandom() * 100 : UtilityFunction.rangeInt(0, 10000);
        if (check > rate)
        {
            return;
        }
        m_data.updateMagicSkillBuffDataLibrary(buffID, m_magicSkillBuffLibrary);
        
        if (m_magicSkillBuffLibrary.isAlive())
        {
            if (null != m_stateChangeListener)
            {
                m_stateChangeListener.onBattleBuffLibraryActive(m_magicSkillBuffLibrary);
            }
            if (m_magicSkillBuffLibrary.config.getReleaseTarget() == 0)
            {
                addBattleBuff(m_magicSkillBuffLibrary.createInstance(m_data.uniqueID));
            }
        }
    }
    
    public bool hasAnyBattleBuff()
    {
        return m_battleBuffs.Count > 0;
    }

    public bool hasWeaponBuffLibrary()
    {
        return m_weaponBuffLibrary.isAlive();
    }
    
    public bool hasMagicSkillBuffLibrary()
    {
        return m_magicSkillBuffLibrary.isAlive();
    }

    /// <summary>
    /// Tells which active buff libraries apply to the current skill. An act type of 0 limits a
    /// library to skills in the skill attack list, a positive act type applies to every skill, and
    /// -1 means inactive. Both applying gives All.
    /// </summary>
    public BattleBuffDataLibrary.BuffType getBattleActBuffType()
    {
        if (m_battleBuffs.Count <= 0)
        {
            return BattleBuffDataLibrary.BuffType.None;
        }
        int weaponBuffActType = getWeaponBuffLibraryActType();
        bool hasWeaponBuffActForNormalSkill = weaponBuffActType >= 0;
        if (hasWeaponBuffActForNormalSkill && weaponBuffActType == 0)
        {
            hasWeaponBuffActForNormalSkill = getSkillAttackList().Contains(getCurrentSkillInfoID());
        }
        int magicSkillBuffActType = getMagicSkillBuffLibraryActType();
        bool hasMagicSkillBuffActForNormalSkill = magicSkillBuffActType >= 0;
        if (hasMagicSkillBuffActForNormalSkill && magicSkillBuffActType == 0)
        {
            hasMagicSkillBuffActForNormalSkill = getSkillAttackList().Contains(getCurrentSkillInfoID());
        }
        if (hasWeaponBuffActForNormalSkill && hasMagicSkillBuffActForNormalSkill)
        {
            return BattleBuffDataLibrary.BuffType.All;
        }
        if (hasWeaponBuffActForNormalSkill)
        {
            return BattleBuffDataLibrary.BuffType.Weapon;
        }
        if (hasMagicSkillBuffActForNormalSkill)
        {
            return BattleBuffDataLibrary.BuffType.MagicSkill;
        }
        return BattleBuffDataLibrary.BuffType.None;
    }

    /// <summary>
    /// -1 when the library is dead or has no config.
    /// </summary>
    protected int getWeaponBuffLibraryActType()
    {
        if (null != m_weaponBuffLibrary &&
            m_weaponBuffLibrary.isAlive() && 
            null != m_weaponBuffLibrary.config)
        {
            return m_weaponBuffLibrary.config.getActType();
        }
        return -1;
    }

    protected int getMagicSkillBuffLibraryActType()
    {
        if (null != m_magicSkillBuffLibrary &&
            m_magicSkillBuffLibrary.isAlive() &&
            null != m_magicSkillBuffLibrary.config)
        {
            return m_magicSkillBuffLibrary.config.getActType();
        }
        return -1;
    }

    /// <summary>
    /// Kills both libraries and drops every buff at once, without end events.
    /// </summary>
    public void clearAllBattleBuffs()
    {
        m_weaponBuffLibrarySkillCheck = -1;
        m_weaponBuffLibrary.kill();
        m_magicSkillBuffLibrary.kill();
        m_battleBuffs.Clear();
    }

    public void resetWeaponBuffSkillCheck()
    {
        m_weaponBuffLibrarySkillCheck = -1;
    }
    
    public void tryAddWeaponBuffTo(IFightPlayer player)
    {
        tryAddBattleBuffTo(m_weaponBuffLibrary, player);
    }
    
    public void tryAddMagicSkillBuffTo(IFightPlayer player)
    {
        tryAddBattleBuffTo(m_magicSkillBuffLibrary, player);
    }
    
    /// <summary>
    /// Only release-target 1 libraries are applied to the other player. In copies with lemmas,
    /// common monsters are skipped while lemma type 5 exists and Strong monsters are alive, and
    /// Strong monsters are skipped while lemma type 4 exists and common monsters are alive.
    /// </summary>
    protected void tryAddBattleBuffTo(BattleBuffDataLibrary library, IFightPlayer player)
    {
        if (library.config.getReleaseTarget() == 1)
        {
            if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemma()
                && RoleData.RoleType.TYPE_MONSTER == player.getPlayerData().getType())
            {
                if (CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON == player.getPlayerData().getSubType())
                {
                    if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(5)
                        && ApplicationControllerCenter.getInstance().battleApplicationController().getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.Strong) > 0)
                    {
                        return;
                    }
                }
                else if (CopyItemConfig.ItemSubType.Strong == player.getPlayerData().getSubType())
                {
                    if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(4)
                        && ApplicationControllerCenter.getInstance().battleApplicationController().getAliveMonsterCountBySubType(CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON) > 0)
                    {
                        return;
                    }
                }
            }
            // The instance is owned by the caster's uniqueID, which addBattleBuff uses with buffId
            // to reject duplicates.
            player.getPlayerDataMediator().addBattleBuff(library.createInstance(m_data.uniqueID));
        }
    }

    /// <summary>
    /// Rejects a buff already held with the same buffId from the same attacker; the same buff from
    /// two attackers is held twice. The listener is told only of buffs actually added.
    /// </summary>
    public void addBattleBuff(BattleBuffData data)
    {
        if (null == data)
        {
            return;
        }
        if (m_battleBuffs.Count > 0)
        {
            for (int i = m_battleBuffs.Count, j = 0; j < i; ++j)
            {
                if (m_battleBuffs[j].buffId == data.buffId && m_battleBuffs[j].attackerUId == data.attackerUId)
                {
                    return;
                }
            }
        }
        m_battleBuffs.Add(data);
        if (null != m_stateChangeListener)
        {
            m_stateChangeListener.onBattleBuffStart(data);
        }
    }

    /// <summary>
    /// Only marks the first matching buff dead; it is taken out of the list, with an end event, on
    /// the next updateBattleBuffs.
    /// </summary>
    public void removeBattleBuff(BattleBuffData data)
    {
        if (null == data)
        {
            return;
        }
        if (m_battleBuffs.Count > 0)
        {
            for (int i = m_battleBuffs.Count, j = 0; j < i; ++j)
            {
                if (m_battleBuffs[j].buffId == data.buffId && m_battleBuffs[j].attackerUId == data.attackerUId)
                {
                    m_battleBuffs[j].kill();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Ticks library lifetimes and each buff. Libraries report their countdown every tick and a
    /// deactivation on the tick they die. Dead buffs are removed with an end event; live ones fire
    /// on their interval and then lose lifetime.
    /// </summary>
    public void updateBattleBuffs(float deltaTime)
    {
        if (m_weaponBuffLibrary.isAlive())
        {
            m_weaponBuffLibrary.lifeTimeCountDown -= deltaTime;
            if (null != m_stateChangeListener)
            {
                m_stateChangeListener.onBattleBuffLibraryCD(m_weaponBuffLibrary);
            }
            if (!m_weaponBuffLibrary.isAlive() && null != m_stateChangeListener)
            {
                m_stateChangeListener.onBattleBuffLibraryDeactive(m_weaponBuffLibrary);
            }
        }
        if (m_magicSkillBuffLibrary.isAlive())
        {
            m_magicSkillBuffLibrary.lifeTimeCountDown -= deltaTime;
            if (null != m_stateChangeListener)
            {
                m_stateChangeListener.onBattleBuffLibraryCD(m_magicSkillBuffLibrary);
            }
            if (!m_magicSkillBuffLibrary.isAlive() && null != m_stateChangeListener)
            {
                m_stateChangeListener.onBattleBuffLibraryDeactive(m_magicSkillBuffLibrary);
            }
        }

        // Libraries are ticked even when no buff instance exists.
        if (m_battleBuffs.Count <= 0)
        {
            return;
        }
        BattleBuffData buff = null;
        for (int i = m_battleBuffs.Count, j = 0; j < i; ++j)
        {
            buff = m_battleBuffs[j];
            if (!buff.isAlive())
            {
                if (null != m_stateChangeListener)
                {
                    m_stateChangeListener.onBattleBuffEnd(buff);
                }
                // Stepping both j and the cached count back keeps the loop on the element that
                // shifted into this slot.
                m_battleBuffs.RemoveAt(j);
                --j;
                --i;
            }
            else
            {
                // Example: interval 1 with countdown 0.2 and delta 0.3 goes to −0.1, fires once
                // and restarts at 1; extra time beyond zero is not carried over.
                if (buff.releaseInterval > 0)
                {
                    buff.releaseIntervalCountDown -= deltaTime;
                    if (buff.releaseIntervalCountDown <= 0)
                    {
                        buff.releaseIntervalCountDown = buff.releaseInterval;
                        executeBattleBuff(buff);
                    }
                }
                // A buff whose lifetime runs out here stays listed until the next tick, which
                // removes it.
                buff.lifeTimeCountDown -= deltaTime;
            }
        }
    }

    /// <summary>
    /// Execution is left to the listener; without one nothing happens.
    /// </summary>
    public void executeBattleBuff(BattleBuffData buff)
    {
        if (null != m_stateChangeListener)
        {
            m_stateChangeListener.onBattleBuffExecute(buff);
        }
    }

    /// <summary>
    /// Adds the values of all live buffs of the given type, or of any type when asked for All,
    /// whose attrKey matches into value; the caller's starting value is kept. Returns whether at
    /// least one buff matched.
    /// </summary>
    public bool getBattleBuffAttrValue(BattleBuffDataLibrary.BuffType type, int key, ref int value)
    {
        if (m_battleBuffs.Count > 0)
        {
            int result = 0;
            for (int i = m_battleBuffs.Count, j = 0; j < i; ++j)
            {
                if (type != m_battleBuffs[j].buffType && type != BattleBuffDataLibrary.BuffType.All)
                {
                    continue;
                }
                if (m_battleBuffs[j].attrKey == key)
                {
                    if (!m_battleBuffs[j].isAlive())
                    {
                        continue;
                    }
                    ++result;
                    value += m_battleBuffs[j].attrValue;
                }
            }
            return result > 0;
        }
        return false;
    }

    /// <summary>
    /// Sets up gears for boat copies, starting at gear 0. Camera distance starts at its target
    /// while speed ramps up from 0 through updateCarrierGears.
    /// </summary>
    public void activeCarrierGears()
    {
        if (!isInBoatCopy())
        {
            deactiveCarrierGears();
            return;
        }
        
        // Sky move scenes use carrier type 4, all others type 2; every per-type lookup below uses
        // this value.
        m_carrierGearsType = m_nSceneMoveType == SeaBagConfigData.MOVE_WITH_SKY ?
            4 : 2;
        m_carrierGearsActivated = true;
        m_carrierGearsTotal = m_data.getCarrierGearsCount(m_carrierGearsType);
        m_carrierHasAccGears = m_data.getCarrierHasAccGears(m_carrierGearsType);
        m_carrierGearsLast = 0;
        m_carrierGearsLastWithoutCD = 0;
        m_carrierGears = 0;
        m_carrierGearsNext = 0;
        m_carrierGearsHasNext = false;
        m_carrierGearsSpeedDest = m_data.getCarrierGearsSpeed(m_carrierGearsType, m_carrierGears);
        m_carrierGearsSpeedCur = 0;
        m_carrierGearsCameraDistanceDest =
            m_data.getCarrierGearsCameraDistance(m_carrierGearsType, m_carrierGears);
        m_carrierGearsCameraDistanceCur = m_carrierGearsCameraDistanceDest;
        m_carrierGearsTilt = m_data.getCarrierGearsTilt(m_carrierGearsType, m_carrierGears);
        m_carrierGearsTiltSpeed =
            m_data.getCarrierGearsTiltSpeed(m_carrierGearsType, m_carrierGears);
        m_carrierGearsTiltResume = 
            m_data.getCarrierGearsTiltResume(m_carrierGearsType, m_carrierGears);
        m_carrierGearsResetOnNext = false;
        m_carrierAccGearsCD = 0;
        m_carrierRotateOnNext = false;
        m_carrierRotateAngle = 0;

        m_carrierForwardAngle = m_data.getCarrierParkourForwardAngle(m_carrierGearsType);

        if (null != m_stateChangeListener)
        {
            m_stateChangeListener.onCarrierGearsChanged(m_carrierGears);
        }
    }

    /// <summary>
    /// Zeroes every gear field; unlike activation it sends no gear-change event.
    /// </summary>
    public void deactiveCarrierGears()
    {
        m_carrierGearsType = 0;
        m_carrierGearsActivated = false;
        m_carrierGearsTotal = 0;
        m_carrierGearsLast = 0;
        m_carrierGearsLastWithoutCD = 0;
        m_carrierGears = 0;
        m_carrierGearsNext = 0;
        m_carrierGearsHasNext = false;
        m_carrierGearsSpeedDest = 0;
        m_carrierGearsSpeedCur = 0;
        m_carrierGearsCameraDistanceDest = 0;
        m_carrierGearsCameraDistanceCur = 0;
        m_carrierGearsTilt = 0;
        m_carrierGearsTiltSpeed = 0;
        m_carrierGearsTiltResume = 0;
        m_carrierGearsResetOnNext = false;
        m_carrierHasAccGears = false;
        m_carrierAccGearsKeepTime = 0;
        m_carrierAccGearsCD = 0;
        m_carrierRotateOnNext = false;
        m_carrierRotateAngle = 0;
        m_carrierForwardAngle = 0;
    }
    
    public int getCarrierGearsType()
    {
        return m_carrierGearsType;
    }

    public int getCarrierGearsCount()
    {
        return m_carrierGearsTotal;
    }

    public bool getCarrierHasAccGears()
    {
        return m_carrierHasAccGears;
    }

    /// <summary>
    /// The gear is applied on the next updateCarrierGears, not at once.
    /// </summary>
    public void setCarrierNextGears(int value)
    {
        m_carrierGearsNext = value;
        m_carrierGearsHasNext = true;
    }

    /// <summary>
    /// The acceleration gear is the index equal to the gear count, one past the last normal gear.
    /// </summary>
    public void setCarrierNextGearsToAccGears()
    {
        if (m_carrierHasAccGears)
        {
            setCarrierNextGears(m_carrierGearsTotal);
        }
    }

    /// <summary>
    /// Bounces off an obstacle. Forward speed is reversed and scaled by the rebound rate, e.g. 10
    /// with rate 0.5 becomes −5, then the target gear is set to 0 and the camera snaps to its
    /// target on the next update.
    /// </summary>
    public void reverseCarrierNextGears()
    {
        if (m_carrierGearsSpeedCur > 0)
        {
            m_carrierGearsSpeedCur = -m_carrierGearsSpeedCur *
                m_data.getCarrierReboundRate(m_carrierGearsType);
        }
        m_carrierGearsResetOnNext = true;
        setCarrierNextGears(0);
    }

    /// <summary>
    /// Halves current speed and asks the caller to rotate by angle on the next step; the target
    /// gear is unchanged, so speed ramps back afterwards.
    /// </summary>
    public void decreaseCarrierNextGears(float angle)
    {
        m_carrierGearsSpeedCur = m_carrierGearsSpeedCur * 0.5f;
        m_carrierRotateOnNext = true;
        m_carrierRotateAngle = angle;
    }

    /// <summary>
    /// Called once the pending rotation has been applied.
    /// </summary>
    public void clearCarrierNextRotateAngle()
    {
        m_carrierRotateOnNext = false;
        m_carrierRotateAngle = 0;
    }

    public bool getCarrierNeedRotateOnNext()
    {
        return m_carrierRotateOnNext;
    }

    public float getCarrierNextRotateAngle()
    {
        return m_carrierRotateAngle;
    }

    /// <summary>
    /// Switches gear at once. Normal gears set new targets that speed and camera ramp toward. The
    /// acceleration gear sets its speed immediately and starts both its keep time and its cooldown.
    /// </summary>
    protected void setCarrierGears(int value)
    {
        // This tests the gear being switched to. The current gear is saved as the last
        // non-acceleration gear only when it is not the acceleration gear itself.
        bool accGears = isCarrierAccGears(value);
        m_carrierGearsLast = m_carrierGears;
        if (!isCarrierAccGears(m_carrierGears))
        {
            m_carrierGearsLastWithoutCD = m_carrierGears;
        }

        m_carrierGears = value;

        if (!accGears)
        {
            m_carrierGearsSpeedDest = 
                m_data.getCarrierGearsSpeed(m_carrierGearsType, m_carrierGears);
            m_carrierGearsCameraDistanceDest =
                m_data.getCarrierGearsCameraDistance(m_carrierGearsType, m_carrierGears);
            m_carrierGearsTilt =
                m_data.getCarrierGearsTilt(m_carrierGearsType, m_carrierGears);
            m_carrierGearsTiltSpeed =
                m_data.getCarrierGearsTiltSpeed(m_carrierGearsType, m_carrierGears);
            m_carrierGearsTiltResume =
                m_data.getCarrierGearsTiltResume(m_carrierGearsType, m_carrierGears);
        }
        else
        {
            m_carrierGearsSpeedDest = m_data.getCarrierAccGearsSpeed(m_carrierGearsType);
            // Acceleration is instant: current speed jumps to the boost speed with no ramp.
            m_carrierGearsSpeedCur = m_carrierGearsSpeedDest;
            m_carrierGearsCameraDistanceDest =
                m_data.getCarrierAccGearsCameraDistance(m_carrierGearsType);
            m_carrierGearsTilt = m_data.getCarrierAccGearsTilt(m_carrierGearsType);
            m_carrierGearsTiltSpeed = m_data.getCarrierAccGearsTiltSpeed(m_carrierGearsType);
            m_carrierGearsTiltResume = m_data.getCarrierAccGearsTiltResume(m_carrierGearsType);
        }

        if (null != m_stateChangeListener)
        {
            m_stateChangeListener.onCarrierGearsChanged(m_carrierGears);
        }

        // The cooldown event carries the full cooldown as both remaining and total time.
        if (accGears)
        {
            m_carrierAccGearsKeepTime = m_data.getCarrierAccGearsKeepTime(m_carrierGearsType);
            m_carrierAccGearsCD = m_data.getCarrierAccGearsCDTime(m_carrierGearsType);
            if (null != m_stateChangeListener)
            {
                m_stateChangeListener.onCarrierAccGearsCDChanged(
                    m_carrierAccGearsCD, m_carrierAccGearsCD);
            }
        }
    }

    public int getCarrierGears()
    {
        return m_carrierGears;
    }

    public int getCarrierGearsLastWithoutCD()
    {
        return m_carrierGearsLastWithoutCD;
    }
    
    public float getCarrierGearsSpeed()
    {
        return m_carrierGearsSpeedCur;
    }

    public float getCarrierGearsCameraDistance()
    {
        return m_carrierGearsCameraDistanceCur;
    }

    public float getCarrierGearsTilt()
    {
        return m_carrierGearsTilt;
    }

    public float getCarrierGearsTiltSpeed()
    {
        return m_carrierGearsTiltSpeed;
    }

    public float getCarrierGearsTiltResume()
    {
        return m_carrierGearsTiltResume;
    }

    public float getCarrierForwardAngle()
    {
        return m_carrierForwardAngle;
    }

    /// <summary>
    /// Without an acceleration gear no index counts as one, even the one equal to the count.
    /// </summary>
    protected bool isCarrierAccGears(int gearsIndex)
    {
        if (m_carrierHasAccGears)
        {
            return gearsIndex == m_carrierGearsTotal;
        }
        return false;
    }

    /// <summary>
    /// Runs only while gears are active. A queued gear is applied first, then the camera snap,
    /// speed ramp, acceleration timers and camera ramp.
    /// </summary>
    protected void updateCarrierGears(float deltaTime)
    {
        if (!m_carrierGearsActivated)
        {
            return;
        }
        // The queued gear is consumed once; later requests in the same tick overwrite it before
        // this point.
        if (m_carrierGearsHasNext)
        {
            m_carrierGearsHasNext = false;
            setCarrierGears(m_carrierGearsNext);
            m_carrierGearsNext = 0;
        }

        // A rebound snaps the camera to the new gear's distance instead of easing there.
        if (m_carrierGearsResetOnNext)
        {
            m_carrierGearsResetOnNext = false;
            m_carrierGearsCameraDistanceCur = m_carrierGearsCameraDistanceDest;
        }

        // speed
        if (m_carrierGearsSpeedCur != m_carrierGearsSpeedDest)
        {
            // Speed moves toward the target by a fixed step per call, not scaled by deltaTime; the
            // step depends on whether the speed is above or below the target.
            if (m_carrierGearsSpeedCur > m_carrierGearsSpeedDest)
            {
                m_carrierGearsSpeedCur = Mathf.MoveTowards(
                    m_carrierGearsSpeedCur,
                    m_carrierGearsSpeedDest,
                    m_data.getCarrierPlusAccSpeed(m_carrierGearsType));
            }
            else if (m_carrierGearsSpeedCur < m_carrierGearsSpeedDest)
            {
                m_carrierGearsSpeedCur = Mathf.MoveTowards(
                    m_carrierGearsSpeedCur,
                    m_carrierGearsSpeedDest,
                    m_data.getCarrierMinusAccSpeed(m_carrierGearsType));
            }
        }

        // ACCGears
        if (m_carrierHasAccGears)
        {
            // While in the acceleration gear, its keep time counts down and then the gear falls
            // back to the last non-acceleration gear.
            if (m_carrierGears == m_carrierGearsTotal)
            {
                if (m_carrierAccGearsKeepTime > 0)
                {
                    m_carrierAccGearsKeepTime -= deltaTime;
                }
                else
                {
                    setCarrierGears(getCarrierGearsLastWithoutCD());
                }
            }

            // The cooldown runs regardless of the current gear and is clamped at 0; each tick
            // reports remaining and full cooldown to the listener.
            if (m_carrierAccGearsCD > 0)
            {
                m_carrierAccGearsCD -= deltaTime;
                if (m_carrierAccGearsCD < 0)
                {
                    m_carrierAccGearsCD = 0;
                }
                if (null != m_stateChangeListener)
                {
                    m_stateChangeListener.onCarrierAccGearsCDChanged(
                        m_carrierAccGearsCD,
                        m_data.getCarrierAccGearsCDTime(m_carrierGearsType));
                }
            }
        }

        // distance
        if (m_carrierGearsCameraDistanceCur != m_carrierGearsCameraDistanceDest)
        {
            // Camera distance eases at a per-second speed scaled by deltaTime.
            m_carrierGearsCameraDistanceCur = Mathf.MoveTowards(
                m_carrierGearsCameraDistanceCur,
                m_carrierGearsCameraDistanceDest,
                m_data.getCarrierGearsCameraSpeed(m_carrierGearsType) * deltaTime);
        }
    }

    public void setNextTriggerEndAction(MoveAction action)
    {
        m_triggerEndAction = action;
    }

    public bool hasNextTriggerEndAction()
    {
        return !(null == m_triggerEndAction);
    }

    public MoveAction getNextTriggerEndAction()
    {
        return m_triggerEndAction;
    }

    public void increaseNextTriggerCounter()
    {
        m_nextTriggerCounter++;
    }

    /// <summary>
    /// Matches queued entries by the point's Equals.
    /// </summary>
    protected bool existNextTrigger(SceneTriggerPoint point)
    {
        if (m_nextTriggerDataList.Count > 0)
        {
            for (int i = m_nextTriggerDataList.Count, j = 0; j < i; ++j)
            {
                if (m_nextTriggerDataList[j].point.Equals(point))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Queues a trigger point tagged with the current counter, skipping null points and points
    /// already queued. Points added before the next increaseNextTriggerCounter share the same
    /// index.
    /// </summary>
    public void addNextTrigger(SceneTriggerPoint point, bool executeImmediately = true, bool ignoreJudgeRoles = true)
    {   
        if (null == point)
        {
            return;
        }
        if (!existNextTrigger(point))
        {
            NextTriggerData data = new NextTriggerData();
            data.index = m_nextTriggerCounter;
            data.executeImmediately = executeImmediately;
            data.ignoreJudgeRoles = ignoreJudgeRoles;
            data.point = point;
            m_nextTriggerDataList.Add(data);
        }
    }
    
    /// <summary>
    /// Adds each point in order with the same flags; null or empty lists do nothing.
    /// </summary>
    public void addNextTriggerList(List<SceneTriggerPoint> points, bool executeImmediately = true, bool ignoreJudgeRoles = true)
    {
        if (null == points)
        {
            return;
        }
        if (points.Count <= 0)
        {
            return;
        }
        for (int i = points.Count, j = 0; j < i; ++j)
        {
            addNextTrigger(points [j], executeImmediately, ignoreJudgeRoles);
        }
    }

    /// <summary>
    /// On the first pass index is taken from the first entry, which always satisfies the test, so
    /// this removes and returns the head of the list, the oldest queued entry. Returns false when
    /// the list is empty.
    /// </summary>
    public bool popNextTrigger(ref NextTriggerData data)
    {
        if (m_nextTriggerDataList.Count > 0)
        {
            data = null;
            int index = 0;
            for (int i = m_nextTriggerDataList.Count, j = 0; j < i; ++j)
            {
                if (0 == j)
                {
                    index = m_nextTriggerDataList[j].index;
                }
                if (m_nextTriggerDataList[j].index <= index)
                {
                    data = m_nextTriggerDataList[j];
                    m_nextTriggerDataList.RemoveAt(j);
                    j--;
                    i--;
                    break;
                }
            }
            return !(null == data);
        }
        return false;
    }

    /// <summary>
    /// Resets all trigger bookkeeping, including the counter, so later queued entries start again
    /// at index 0.
    /// </summary>
    public void clearTriggers()
    {
        m_triggerManager.clear();
        m_doingTrigger = null;
        m_lockDoingTrigger = false;
        m_triggerUsingList.Clear();
        m_triggerExecuteParams.Clear();
        m_triggerEndAction = null;
        m_nextTriggerCounter = 0;
        m_nextTriggerDataList.Clear();
    }

    public void clearAppendTriggers()
    {
        m_triggerManager.clearAppendTriggers();
    }

    /// <summary>
    /// The cache and queue methods below forward to m_triggerManager, which holds that data.
    /// </summary>
    public void addActionTriggerToCache(SceneActionTriggerPoint trigger)
    {
        m_triggerManager.addActionTriggerToCache(trigger);
    }

    public void removeActionTriggerFromCache(int id)
    {
        m_triggerManager.removeActionTriggerFromCache(id);
    }

    public bool containsActionTriggerCache(int id)
    {
        return m_triggerManager.containsActionTriggerCache(id);
    }

    public SceneActionTriggerPoint getActionTriggerFromCache(int id)
    {
        return m_triggerManager.getActionTriggerFromCache(id);
    }

    public void addActionTriggerToQueue(int id)
    {
        m_triggerManager.addActionTriggerToQueue(id);
    }

    public void removeActionTriggerFromQueue(int id)
    {
        m_triggerManager.removeActionTriggerFromQueue(id);
    }

    public List<int> getActionTriggerQueueCopy()
    {
        return m_triggerManager.getActionTriggerQueueCopy();
    }

    public void addActionTriggerToImmediateQueue(int id)
    {
        m_triggerManager.addActionTriggerToImmediateQueue(id);
    }

    public void removeActionTriggerFromImmediateQueue(int id)
    {
        m_triggerManager.removeActionTriggerFromImmediateQueue(id);
    }

    public List<int> getActionTriggerImmediateQueueCopy()
    {
        return m_triggerManager.getActionTriggerImmediateQueueCopy();
    }

    public void addActionTriggerToAppend(int id)
    {
        m_triggerManager.addActionTriggerToAppend(id);
    }

    public void removeActionTriggerFromAppend(int id)
    {
        m_triggerManager.removeActionTriggerFromAppend(id);
    }

    public List<int> getActionTriggerAppendQueueCopy()
    {
        return m_triggerManager.getActionTriggerAppendQueueCopy();
    }

    /// <summary>
    /// Queued once per params object; getTriggerExecuteParams hands them out first in, first out.
    /// </summary>
    public void addActionTriggerExecuteParams(DoBehaviorParams param)
    {
        if (m_triggerExecuteParams.Contains(param))
        {
            return;
        }
        m_triggerExecuteParams.Add(param);
    }

    /// <summary>
    /// Ids are kept unique; adding an id already present does nothing.
    /// </summary>
    public void addUsingTrigger(int id)
    {
        if (!m_triggerUsingList.Contains(id))
        {
            m_triggerUsingList.Add(id);
        }
    }

    public void removeUsingTrigger(int id)
    {
        if (m_triggerUsingList.Contains(id))
        {
            m_triggerUsingList.Remove(id);
        }
    }

    public bool containsUsingTrigger(int id)
    {
        return m_triggerUsingList.Contains(id);
    }

    /// <summary>
    /// When the doing trigger changes and a listener exists, the old trigger gets an end event
    /// before the new one gets a start event. The lock flag is always updated, even when the
    /// trigger is the same.
    /// </summary>
    public void setDoingTrigger(DoBehaviorParams trigger, bool needLock)
    {
        if (null != m_stateChangeListener)
        {
            if (m_doingTrigger != trigger)
            {
                if (null != m_doingTrigger)
                {
                    m_stateChangeListener.onStateDoBehaviorEnd(m_doingTrigger);
                }
                if (null != trigger)
                {
                    m_stateChangeListener.onStateDoBehaviorStart(trigger);
                }
            }
        }
        m_lockDoingTrigger = needLock;
        m_doingTrigger = trigger;
    }

    public DoBehaviorParams getDoingTrigger()
    {
        return m_doingTrigger;
    }

    public bool getDoingTriggerLock()
    {
        return m_lockDoingTrigger;
    }

    /// <summary>
    /// Removes and returns the oldest queued params, or null when none are queued.
    /// </summary>
    public DoBehaviorParams getTriggerExecuteParams()
    {
        if (m_triggerExecuteParams.Count > 0)
        {
            DoBehaviorParams param = m_triggerExecuteParams[0];
            m_triggerExecuteParams.RemoveAt(0);
            return param;
        }
        return null;
    }

    public void addCameraTriggerToCache(SceneCameraTriggerPoint trigger)
    {
        m_triggerManager.addCameraTriggerToCache(trigger);
    }

    public void removeCameraTriggerFromCache(int id)
    {
        m_triggerManager.removeCameraTriggerFromCache(id);
    }

    public void addCameraTriggerToQueue(int id)
    {
        m_triggerManager.addCameraTriggerToQueue(id);
    }

    public void removeCameraTriggerFromQueue(int id)
    {
        m_triggerManager.removeCameraTriggerFromQueue(id);
    }

    /// <summary>
    /// Boat movement means a copy flagged as boat copy, or a landing-type sea scene with no landing
    /// craft.
    /// </summary>
    public static bool isBoatMove(IActivityDataMediator dataMediator)
    {
        if (dataMediator.getSceneType() == BaseCopyConfigData.TYPE_COPY && dataMediator.isInBoatCopy())
        {
            return true;
        }
        // Any non-sea scene other than a boat copy is not boat movement.
        if (dataMediator.getSceneType() != BaseCopyConfigData.TYPE_SEA)
        {
            return false;
        }
        if (!SeaBagConfigData.IsLandingType(dataMediator.getSceneMoveType()))
        {
            return false;
        }
        if (dataMediator.getLandingId() != 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Car movement needs a car, a sea scene and scene move type 1, and never applies inside boat
    /// copies.
    /// </summary>
    public static bool isCarMove(IActivityDataMediator dataMediator)
    {
        if (dataMediator.getSceneType() == BaseCopyConfigData.TYPE_COPY && dataMediator.isInBoatCopy())
        {
            return false;
        }
        if (!dataMediator.getRoleData().hasCar())
        {
            return false;
        }
        if (dataMediator.getSceneType() != BaseCopyConfigData.TYPE_SEA)
        {
            return false;
        }
        if (dataMediator.getSceneMoveType() != 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Everything that is not boat movement counts as on foot, including car movement.
    /// </summary>
    public static bool isFootMove(IActivityDataMediator dataMediator)
    {
        return !isBoatMove(dataMediator);
    }

    /// <summary>
    /// State values are bit masks from PlayerStateDefine; the keep checks test shared bits.
    /// </summary>
    private uint                                        m_state;
    private uint                                        m_lastState;
    /// <summary>
    /// The last state before the most recent change that was not NONE; setState updates it and
    /// resetState does not.
    /// </summary>
    private uint                                        m_lastStateExceptNone;
    private uint                                        m_subState;
    private int                                         m_skillDir;
    private PlayerStateJudge                            m_playerStateJudge;
    private RoleData                                    m_data;
    private RoleConfigData                              m_configData;
    private int                                         m_currentSkillID;
    private bool                                        m_ignoreStateJudge;
    private float                                       m_flyUpSpeed;
    private float                                       m_moveXSpeed;
    private float                                       m_moveYSpeed;
    private bool                                        m_flying;
    private bool                                        m_existFlyUpSpeed;
    private float                                       m_walkKeepTime;
    /// <summary>
    /// Walk time needed before walk counts as run, read from ActivityCommonSetting when
    /// constructed.
    /// </summary>
    private float                                       m_walkKeepTimeBeyond;
    private float                                       m_fAngularVelocity;
    private Vector3                                     m_skillMoveSpeed;
    private bool                                        m_bAttackTrack;
    private Vector3                                     m_vAttackTrackPosition;
    private IPlayerStateChangeEventListener             m_stateChangeListener;
    private bool                                        m_sync_key;
    private int                                         m_uniqueSkillIndex;
    private bool                                        m_isKeepRun;
    private bool                                        m_isKeepRunJump;
    private bool                                        m_isKeepFall;
    private float                                       m_speedScale;
    private bool                                        m_ignoreZCheck;
    private bool                                        m_keepInSky;
    private bool                                        m_attackJumpState;
    private float                                       m_skyKeepTime;
    private float                                       m_skyKeepTimeCounter;
    /// <summary>
    /// Fallback speed source for roles without config; always (1, 1), scaled by m_slow.
    /// </summary>
    private Vector2                                     m_temPoint;
    private bool                                        m_isInCity;
    protected int                                       m_nSceneType;
    protected int                                       m_nSceneMoveType;
    private bool                                        m_forbitRunState;
    private bool                                        m_isInParkour;
    private float                                       m_parkourForwardSpeed;
    private float                                       m_parkourMoveSpeed;
    private float                                       m_parkourRotateSpeed;
    private bool                                        m_isInBoatCopy;
    /// <summary>
    /// Copy walk and run speeds are multiplied by this factor.
    /// </summary>
    private float                                       m_slow = 0.8f;
    /// <summary>
    /// Zero x means not computed; see getWalkSpeed and getRunSpeed.
    /// </summary>
    private Vector2                                     m_walkSpeedOnIsland = default(Vector2);
    private Vector2                                     m_runSpeedOnIsland = default(Vector2);

    /// <summary>
    /// Index given to newly queued next triggers; raised by increaseNextTriggerCounter and reset by
    /// clearTriggers.
    /// </summary>
    protected int m_nextTriggerCounter;

    /// <summary>
    /// One queued follow-up trigger with its flags and the counter value at the time it was queued.
    /// </summary>
    public class NextTriggerData
    {
        public int                  index;
        public bool                 executeImmediately;
        public bool                 ignoreJudgeRoles;
        public SceneTriggerPoint    point;

        public NextTriggerData()
        {
        }
    }

    protected SceneTriggerManageHelper                  m_triggerManager;

    protected DoBehaviorParams                          m_doingTrigger;
    protected bool                                      m_lockDoingTrigger;
    protected MoveAction                                m_triggerEndAction;

    /// <summary>
    /// Trigger ids currently in use, kept unique by addUsingTrigger.
    /// </summary>
    protected List<int>                                 m_triggerUsingList = new List<int>();
    protected List<DoBehaviorParams>                    m_triggerExecuteParams = new List<DoBehaviorParams>();
    protected List<NextTriggerData>                     m_nextTriggerDataList = new List<NextTriggerData>();

    /// <summary>
    /// Sign-carrying direction and magnitude of the cached inertia speed, written by
    /// resetCachedInertiaSpeed.
    /// </summary>
    protected Vector2                                   m_cachedInertiaSpeedDir = Vector2.zero;
    protected Vector2                                   m_cachedInertiaSpeed = Vector2.zero;

    protected int                                       m_replaceIdleBehavior = -1;

    protected Vector3                                   m_boatForward = Vector3.zero;

    private Vector2                                     m_parkourMoveRange = Vector2.zero;
    private int                                         m_parkourBehavior = 2;
    private int                                         m_parkourKey = 1;

    private bool                                        m_bLastSkillInList;//||||上一个技能是一组技能的最后一个。

    private int                                         m_beAttackCount;

    protected Vector3                                   m_appendAccelerated;
    protected UserManager<SceneSlideStateTriggerConfig> m_slideUsers;
    protected SceneChangeupStateTriggerConfig           m_changeupUser;
    protected SceneInertiaStateTriggerConfig            m_inertiaUser;

    protected bool                                      m_isShowTime;
    protected bool                                      m_isShowTimeProtect;


    // for gravity
    protected bool                                      m_ignoreGravity;
    protected bool                                      m_lockIgnoreGravity;
    protected bool                                      m_alwaysIgnoreGravity;

    // for common
    protected PlayerVelocityData                        m_gravitydata;
    protected PlayerVelocityData                        m_movedata;
    /// <summary>
    /// Current owner of the move channel, compared by reference; null or a boxed -1 means no active
    /// owner.
    /// </summary>
    protected object                                    m_moveController;

    /// <summary>
    /// Position in the local random table; cycles 0 to 99.
    /// </summary>
    protected int                                       m_nRandomIndex;
    protected bool                                      m_ignoreRoleHit;

    protected bool                                      m_isBigSkillMode;
    protected bool                                      m_isBigSkillAttackMode;
    protected float                                     m_bigSkillAttackCD;
    protected float                                     m_bigSkillAttackCDRemain;

    protected bool                                      m_isFallingDown;
    protected bool                                      m_isBeAttackProtectTime;
    protected int                                       m_landingId;

    protected bool                                      m_boatParamMove;
    protected bool                                      m_boatStateIsDirty;

    public bool                                     angryState = false;                 //狂暴状态
    private int                                     m_currentAngryHPRateIndex = 0;       //配置的狂暴数组的当前的index
    private double                                  m_angry_hp_rate;                    //狂暴当前的血量百分比
    private double                                  m_angry_hp_rate_next;               //狂暴下一个的血量百分比
    private double                                  m_angryKeepTime = 0;                //狂暴持续的时间
    private bool                                    m_inAngryTime = false;              //是否在狂暴持续的时间中
    private float                                   m_angry_time;                       //狂暴总时间

    private List<int>                               m_angryHPRateList;                 //配置的狂暴数组
    private float                                   m_angryAttackAddi;                 //配置的狂暴增加的攻击力系数
    private int                                     m_crrentAngryIndex = -1;            //记录的index，主要用来刷新狂暴状态
    private bool                                    m_needShowAngryState;               //用来显示狂暴的状态


    private string                                      m_configFootStepAudio = string.Empty;

    private bool                                        m_needFallingDownAudio = false;

    private string                                      m_configFallingDownAudio = string.Empty;

    private float                                       m_configFallingDownHeight = 0f;

    private Vector3                                     m_lastAimPosition = Vector3.zero;

    private bool                                        m_invisibleInLogic = false;

    /// <summary>
    /// Created on the first invisibility request; each user counts until removed.
    /// </summary>
    private UserManager<object>                         m_invisibleUsers;

    // start of carrier gears (i.e. Varaibles for Boat Sea and Parkour)
    private int                 m_carrierGearsType;
    private bool                m_carrierGearsActivated;
    /// <summary>
    /// Number of normal gears; when an acceleration gear exists its index equals this count.
    /// </summary>
    private int                 m_carrierGearsTotal;
    private int                 m_carrierGearsLast;
    /// <summary>
    /// The last gear that was not the acceleration gear, where the gear returns once the
    /// acceleration keep time ends.
    /// </summary>
    private int                 m_carrierGearsLastWithoutCD;
    private int                 m_carrierGears;
    /// <summary>
    /// Pending gear, applied on the next update when m_carrierGearsHasNext is set.
    /// </summary>
    private int                 m_carrierGearsNext;
    private bool                m_carrierGearsHasNext;
    private float               m_carrierGearsSpeedDest;
    /// <summary>
    /// Live speed, ramped toward m_carrierGearsSpeedDest each update and reported by
    /// getCarrierGearsSpeed.
    /// </summary>
    private float               m_carrierGearsSpeedCur;
    private float               m_carrierGearsCameraDistanceDest;
    private float               m_carrierGearsCameraDistanceCur;
    private float               m_carrierGearsTilt;
    private float               m_carrierGearsTiltSpeed;
    private float               m_carrierGearsTiltResume;
    /// <summary>
    /// Set by a rebound so the next update snaps the camera distance instead of easing it.
    /// </summary>
    private bool                m_carrierGearsResetOnNext;
    private bool                m_carrierHasAccGears;
    private float               m_carrierAccGearsKeepTime;
    private float               m_carrierAccGearsCD;
    private bool                m_carrierRotateOnNext;
    private float               m_carrierRotateAngle;
    private float               m_carrierForwardAngle;
    
    // end of carrier gears (i.e. Varaibles for Boat Sea and Parkour)
    private CopyConfigData      m_currentCopyConfig;

    private Vector3              m_vSyncOffset = Vector3.zero;
    private Vector3              m_vSyncSpeed = Vector3.zero;

    private int m_callSkillIndex = 0;
    
    private BattleBuffDataLibrary               m_weaponBuffLibrary;

    private BattleBuffDataLibrary               m_magicSkillBuffLibrary;

    private List<BattleBuffData>                m_battleBuffs;

    /// <summary>
    /// Skill id of the last weapon buff roll; -1 means none, so any skill may roll.
    /// </summary>
    private int                                 m_weaponBuffLibrarySkillCheck = -1;
}
}
