/*
 * Connects a player sprite and its RoleData into a fight participant. It owns a
 * PlayerDataMediator, which the sprite shares, and a set of optional listeners that are
 * null-checked before each notification. Sprite callbacks such as attack frames, move frames,
 * shakes, triggers, drops and player enter or exit arrive here and become mediator changes, global
 * notifications or listener calls. Battle buff events create effect objects that follow the
 * sprite; they are tracked in m_battleBuffEffects until they complete or are cleared. The
 * constructor links the sprite and mediator back to this object, and setPlayerSprite relinks
 * everything when the sprite is replaced. The SGameAgent is created lazily by initGameAgent.
 */
namespace CyviDor
{
    using LitJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class SGamePlayer : IPlayerSpriteEventListener, IPlayerSpriteFollowEventListener, IVirtualKeyEventListener, ISkillAttackEventReceiver, IPlayerParamsControlEventListener, IPlayerStateChangeEventListener, IFightActionEventListener, IFightPlayer, IMoveBoundProvider
    {
        /// <summary>
        /// Created lazily by initGameAgent, or given by setGameAgent; it stays null for dummies and
        /// for the subtypes initGameAgent excludes.
        /// </summary>
        protected SGameAgent m_gameAgent;
        protected bool m_asDummy;
        /// <summary>
        /// Always has this object as its event listener; setPlayerSprite detaches the old sprite
        /// before adding a new one.
        /// </summary>
        protected SPlayerSprite m_playerSprite;
        protected KeyActivityController m_stateActivityController;
        protected RoleData m_playerData;
        /// <summary>
        /// Built from m_playerData in the constructor and passed to the sprite, so sprite and
        /// player read and write the same state.
        /// </summary>
        protected PlayerDataMediator m_dataMediator;
        /// <summary>
        /// Main listener for state, attack-frame and buff-cooldown notifications; every call on it
        /// is skipped while it is null.
        /// </summary>
        protected IFightPlayerEventListener m_listener;
        protected IFightPlayerMoveEventListener m_moveEventListener;
        protected IPlayerControlModeChangeEventListener m_controlModeEventListener;
        protected IFightPlayerShowTimeEventListener m_showTimeEventListener;
        protected IFightPlayerFollowEventListener m_followEventListener;
        protected IFightPlayerDoBehaviorEventListener m_doBehaviorEventListener;
        protected IFightPlayerCollisionEventListener m_collisionEventListener;
        protected IFightPlayerKeyEventListener m_keyEventListener;
        protected Vector3 m_lastPosition;
        protected Vector3 m_lastPositionTemp;
        protected Vector3 m_lastFramePosition;
        protected List<IActivityStateController> m_allStateControllerList;
        protected List<IActivityStateController> m_cityStateControllerList;
        protected List<IActivityStateController> m_npcStateControllerList;
        protected BigSkillAttackStateController m_bigSkillAttackStateController;
        protected IdleStateController m_idleDefaultController;
        protected RunStateController m_runStateController;
        protected WalkStateController m_walkStateController;
        protected IActivityStateController m_runDefaultController;
        protected MoveAction m_moveAction;
        protected MoveAction m_cachedMoveAction;
        protected AIControlVO m_aiControlVO;
        protected bool m_enableKeyController;
        protected bool m_enableParamController;
        protected bool m_paramControlling;
        protected bool m_isInCity;
        protected bool m_isInParkour;
        protected bool m_battleOver;
        public static float posRate = 1000f;
        /// <summary>
        /// Key codes allowed in city or parkour mode; each entry is a single-bit value, so they can
        /// be tested against a key mask.
        /// </summary>
        protected List<int> m_cityCanOpUserKeyList;
        protected List<int> m_parkourCanOpUserKeyList;
        /// <summary>
        /// Extra key filter set by setOptionalUserKeys; null means every key passes
        /// isOptionalUserKeyAvailable.
        /// </summary>
        protected List<int> m_optinalOpUserKeyList;
        private int m_touchBlockCounter;
        protected float m_pauseTime;
        protected float m_effectPauseTime;
        protected float m_pauseFrozenTime;
        /// <summary>
        /// Length of the WuDi or BaTi protection that onStateChange starts when the player leaves
        /// certain states; it is only applied when greater than zero.
        /// </summary>
        protected float m_protectedTime;
        /// <summary>
        /// When true, onStateChange neither cancels BaTi nor starts the post-state protection.
        /// </summary>
        protected bool m_protectedStateKeep;
        protected bool m_deadUpdate;
        protected List<SkillCDInfo> m_cdSkillIDList;
        /// <summary>
        /// Starts with skillID -1 and state 1, set in the constructor.
        /// </summary>
        protected UniqueSkillInfo m_uniqueSkillInfo;
        protected SkillCDInfo m_callSkillCDInfo;
        protected SkillCDInfo m_magicSkillCDInfo;
        protected SkillCDInfo m_dodgeSkillCDInfo;
        protected bool m_needUpdateState;
        protected SignalSwitcher m_syncKeySwitcher;
        protected SignalSwitcher m_forceSyncSwitcher;
        protected SignalSwitcher m_ignoreSyncKeySwitcher;
        /// <summary>
        /// Defaults to 3 in the constructor.
        /// </summary>
        protected float m_comboKeepTime;
        protected float m_updateTotalTime;
        protected float m_appendTime;
        protected bool m_firstTime;
        protected int m_pressedKeyCodes;
        protected float m_pressedAngle;
        /// <summary>
        /// Toggled by setKeyEventAbility; switching it off also resets the key state of the
        /// activity controller.
        /// </summary>
        protected bool m_isEnableKeyEvent;
        protected int m_flag;
        protected bool m_angryState;
        protected bool m_angryReadyState;
        protected List<SceneTriggerPoint> m_leaveExecuteTriggers;
        protected int m_brightTime;
        protected bool m_fallingState;
        protected bool m_flagDeadImmediately;
        protected List<CloseTargetPlayerInfo> m_closePlayerInfoList;
        protected Dictionary<int, bool> m_behaviorFrameCall;
        protected int m_doRelaxTime;
        protected float m_doRelaxCounter;
        protected RoleBrokenInfo m_brokenInfo;
        protected SPlayerHeaderInfo m_headerInfo;
        protected SPlayerHeaderInfo m_boatHeaderInfo;
        protected BattleLocateIcon m_locateIcon;
        protected SPlayerSniper m_sniper;
        protected float m_fPendUpdateTime;
        protected IFightPlayer m_ownerFightPlayer;
        protected int m_promptType = -1;
        protected SceneObject m_promptObject;
        protected UserManager<object> m_promptUsers;
        protected List<int> m_currentForbiddenKeys = new List<int>();
        /// <summary>
        /// -1 when the current skill frame has no movement; otherwise it holds the frameTime that
        /// onMoveFrame received.
        /// </summary>
        private float m_fSkillMoveFrameTime;
        private List<int> m_lSyncKeydowns;
        private List<int> m_lSyncKeyups;
        protected List<HurtVO> m_hurtVOList = new List<HurtVO>();
        protected int m_hurtCount;
        protected bool m_isPathMove;
        protected bool m_isDisposed;
        protected int m_highlight;
        protected float m_highlightKeepTime;
        protected ShowTimeActionScriptExecutor m_aiReplaceExecutor;
        protected IAIBase m_cachedAiScript;
        /// <summary>
        /// Buff effect objects now playing on this player; entries leave the list in
        /// onBattleBuffEffectComplete or all at once in clearAllBattleBuffEffets.
        /// </summary>
        protected List<SceneEffectObject> m_battleBuffEffects;
        protected bool m_ignoreFallingKill;
        /// <summary>
        /// Value from 0 to 5 taken from the unique ID, the same range as UPDATE_RANDOM, so players
        /// can be split into six groups.
        /// </summary>
        private int m_randomRemainder;
        protected Vector3 m_lastSyncPosition = default(Vector3);
        protected int m_sameSyncPositionCount;
        private bool m_bClearOnDead;
        protected List<IFightAction> m_deadCachedActions;
        private int m_customOwnSkillID;
        /// <summary>
        /// Set by doBehavior: false for behaviors 1, 2, 3, 7 and 8, true for any other behavior.
        /// </summary>
        private bool bRestart;
        private float moveFrameDeltaTime;
        /// <summary>
        /// Last position of the tracked enemy, updated only when onMoveFrame steers along z toward
        /// it.
        /// </summary>
        private Vector3 enemyPos;
        private int m_pendingDirection;
        private bool fallDownState;
        private int nPendingKeyCount;
        private float trueDeltaTime;
        protected MultiRoleConfigData m_cacheMultiRoleConfigData;
        private int m_keyIndex;
        protected com.bridano.v2.scene.EntityMove messageMove;
        protected Vector3 curPos;
        private int nMoveDirection;
        private uint nCurrentState;
        private float fUpdateTime;
        private List<int> lActions;
        private bool bFindAnimation;
        private ISkillAttackEventSender pSkillSender;
        private IPlayerParamsControlAbility pPlayerParamsControlAbility;
        private IMoveBoundInjector pMoveBoundInjector;
        private DoBehaviorAction tempAction;
        private Vector3 m_pendingIdlePosition = Vector3.zero;
        private bool bUpdateIdleState = true;
        public const float GroundInaccuracy_normal = 0.1f;
        private const int UPDATE_RANDOM = 6;
        private const float CityUpdateTime = 0.5f;
        private const float CityIdleUpdateTime = 2f;

        /// <summary>
        /// The uid is copied onto the sprite first, and the sprite and the new mediator both
        /// register this object as their listener. The local player's sprite ignores distance, and
        /// special objects have gravity turned off in the mediator. The follow listener is not set
        /// here; setPlayerSprite sets it.
        /// </summary>
        public SGamePlayer(SPlayerSprite playerSprite, RoleData playerData)
        {
            playerSprite.uid = playerData.getUID();
            this.m_isInCity = false;
            this.m_needUpdateState = true;
            this.m_asDummy = false;
            this.m_enableKeyController = false;
            this.m_enableParamController = false;
            this.m_paramControlling = false;
            this.m_playerSprite = playerSprite;
            this.m_playerSprite.setPlayerSpriteEventListener(this);
            this.m_idleDefaultController = null;
            this.m_runDefaultController = null;
            this.m_syncKeySwitcher = new SignalSwitcher(false);
            this.m_forceSyncSwitcher = new SignalSwitcher(false);
            this.m_ignoreSyncKeySwitcher = new SignalSwitcher(false);
            this.m_playerData = playerData;
            if (this.m_playerData != null)
            {
                // C# % keeps the sign of the dividend, so Abs is needed: uniqueID -13 gives -13 %
                // 6 = -1, stored as 1.
                this.m_randomRemainder = Mathf.Abs(this.m_playerData.uniqueID % 6);
            }
            this.m_dataMediator = new PlayerDataMediator(this.m_playerData);
            this.m_dataMediator.setStateChangeListener(this);
            this.m_playerSprite.setPlayerDataMediator(this.m_dataMediator);
            this.m_stateActivityController = null;
            this.m_isInParkour = false;
            this.m_pressedKeyCodes = 0;
            this.m_isEnableKeyEvent = true;
            this.m_controlModeEventListener = null;
            this.m_uniqueSkillInfo = new UniqueSkillInfo();
            this.m_uniqueSkillInfo.skillID = -1;
            this.m_uniqueSkillInfo.state = 1;
            this.m_cdSkillIDList = new List<SkillCDInfo>();
            this.m_callSkillCDInfo = new SkillCDInfo();
            this.m_magicSkillCDInfo = new SkillCDInfo();
            this.m_dodgeSkillCDInfo = new SkillCDInfo();
            this.m_allStateControllerList = new List<IActivityStateController>();
            this.m_cityStateControllerList = new List<IActivityStateController>();
            this.m_npcStateControllerList = new List<IActivityStateController>();
            this.m_behaviorFrameCall = new Dictionary<int, bool>();
            this.m_closePlayerInfoList = new List<CloseTargetPlayerInfo>();
            this.m_cityCanOpUserKeyList = new List<int>();
            this.m_cityCanOpUserKeyList.Add(1);
            this.m_cityCanOpUserKeyList.Add(2);
            this.m_cityCanOpUserKeyList.Add(4);
            this.m_cityCanOpUserKeyList.Add(8);
            this.m_cityCanOpUserKeyList.Add(0x8000000);
            this.m_parkourCanOpUserKeyList = new List<int>();
            this.m_parkourCanOpUserKeyList.Add(4);
            this.m_parkourCanOpUserKeyList.Add(8);
            this.m_parkourCanOpUserKeyList.Add(1);
            this.m_parkourCanOpUserKeyList.Add(2);
            this.m_parkourCanOpUserKeyList.Add(0x10);
            this.m_parkourCanOpUserKeyList.Add(0x8000000);
            this.m_promptUsers = new UserManager<object>();
            this.m_listener = null;
            this.m_pauseTime = 0f;
            this.m_protectedTime = 0f;
            this.m_protectedStateKeep = false;
            this.m_updateTotalTime = 0f;
            this.m_firstTime = true;
            this.m_appendTime = 0f;
            this.m_comboKeepTime = 3f;
            this.m_brightTime = 0;
            this.m_flag = -1;
            this.m_moveAction = new MoveAction();
            this.m_moveEventListener = null;
            // Random relax interval from UtilityFunction.rangeInt with bounds 8 and 20.
            this.m_doRelaxTime = UtilityFunction.rangeInt(8, 20);
            this.m_doRelaxCounter = 0f;
            this.m_lSyncKeydowns = new List<int>();
            this.m_lSyncKeyups = new List<int>();
            this.m_battleBuffEffects = new List<SceneEffectObject>();
            this.m_deadCachedActions = new List<IFightAction>();
            this.m_ignoreFallingKill = false;
            this.m_isDisposed = false;
            if (GameCommonInfo.MY_UID == this.m_playerData.uniqueID)
            {
                this.m_playerSprite.setIgnoreDistance(true);
            }
            if (this.isSpecialObject())
            {
                this.m_dataMediator.setIgnoreGravity(true, false);
            }
        }

        /// <summary>
        /// Resets the unique, call, magic and dodge skill cooldowns, disables key control, then
        /// enables parameter control and switches to it.
        /// </summary>
        public void initGamePlayer()
        {
            this.resetUniqueSkillCDInfo();
            this.resetCallSkillCDInfo(false);
            this.resetMagicSkillCDInfo(false);
            this.resetDodgeSkillCDInfo(false);
            this.disableKeyControl(false);
            this.enableParamControl();
            this.set2ParamController(true);
        }

        public void reInitialize()
        {
            this.m_isDisposed = false;
        }

        public void setGameAgent(SGameAgent agent)
        {
            this.m_gameAgent = agent;
        }

        /// <summary>
        /// Passing the current sprite again does nothing. A different sprite first has its
        /// predecessor's event and follow listeners cleared, so the old sprite stops calling back.
        /// The new sprite then gets this object, the mediator and the agent. The agent and the
        /// activity controller are also pointed at the new sprite.
        /// </summary>
        public void setPlayerSprite(SPlayerSprite sprite)
        {
            if (!ReferenceEquals(this.m_playerSprite, sprite))
            {
                if (this.m_playerSprite != null)
                {
                    this.m_playerSprite.setPlayerSpriteEventListener(null);
                    this.m_playerSprite.setFollowEventListener(null);
                }
                this.m_playerSprite = sprite;
                this.m_playerSprite.setPlayerSpriteEventListener(this);
                this.m_playerSprite.setFollowEventListener(this);
                this.m_playerSprite.setPlayerDataMediator(this.m_dataMediator);
                this.m_playerSprite.setGameAgent(this.m_gameAgent);
                if (this.m_gameAgent != null)
                {
                    this.m_gameAgent.setPlayerSprite(this.m_playerSprite);
                }
                this.m_stateActivityController.setActivityVisualController(this.m_playerSprite);
            }
        }

        public void setOptionalUserKeys(List<int> keys)
        {
            this.m_optinalOpUserKeyList = keys;
        }

        public bool isOptionalUserKeyAvailable(int key)
        {
            // A null list allows every key; an empty list allows none.
            return ((this.m_optinalOpUserKeyList == null) || this.m_optinalOpUserKeyList.Contains(key));
        }

        public void setKeyEventAbility(bool enable)
        {
            // The key state is reset only on a change from enabled to disabled, so repeated
            // disables do not reset it again.
            if (this.m_isEnableKeyEvent && !enable)
            {
                this.m_stateActivityController.resetKeyState();
            }
            this.m_isEnableKeyEvent = enable;
        }

        public void flagPathMove(bool value)
        {
            this.m_isPathMove = value;
        }

        public void setBattleLocateIcon(BattleLocateIcon icon)
        {
            this.m_locateIcon = icon;
        }

        public BattleLocateIcon getBattleLocateIcon()
        {
            return this.m_locateIcon;
        }

        public void setBattleSniper(SPlayerSniper sniper)
        {
            this.m_sniper = sniper;
        }

        public SPlayerSniper getBattleSniper()
        {
            return this.m_sniper;
        }

        /// <summary>
        /// Behavior queue filled by doBehaviors; doBehavior clears it, so a single behavior drops
        /// any pending sequence.
        /// </summary>
        private List<BehaviorVO> m_behaviors = new List<BehaviorVO>();
        /// <summary>
        /// Behaviors 1, 2, 3, 7 and 8 run with step -1, clear the skill move speed and mark the
        /// move frame time as none. Every other behavior runs with step 1 and sets bRestart.
        /// </summary>
        public void doBehavior(int behavior)
        {
            m_behaviors.Clear();

            int step = 1;
            if ((((behavior == 1) || (behavior == 3)) || (behavior == 2)) || ((behavior == 7) || (behavior == 8)))
            {
                step = -1;
                this.m_fSkillMoveFrameTime = -1f;
                this.m_dataMediator.setSkillMoveSpeed(Vector3.zero, false);
                bRestart = false;
            }
            else
            {
                bRestart = true;
            }
            this.m_playerSprite.doBehavior(behavior, null, true, step, false, 0f, false, false);
        }

        /// <summary>
        /// Does nothing on a null or empty list. Otherwise the list is copied into m_behaviors and
        /// only the first entry is started here. Its time is set to the sprite's animation length,
        /// and its loop is decremented unless it is -1. The step is chosen from the loop value
        /// before the decrement: loop 3 gives step 1 and leaves 2; loop -1 gives step -1 and stays
        /// -1; loop 0 gives step -1 and becomes -1.
        /// </summary>
        public void doBehaviors(List<BehaviorVO> behaviors)
        {
            if (behaviors == null || behaviors.Count <= 0)
                return;

            m_behaviors.Clear();

            m_behaviors.AddRange(behaviors);
            BehaviorVO behaviorVo = m_behaviors[0];
            behaviorVo.time = m_playerSprite.getAnimationLength(behaviorVo.behavior);
            int step = behaviorVo.loop;
            if (behaviorVo.loop != -1)
            {
                behaviorVo.loop--;
            }

            this.m_playerSprite.doBehavior(behaviorVo.behavior, null, true, step > 0 ? 1 : -1 , false, 0f, false, false);
        }

        public void doBehaviorConfig(int configID, bool forced = false)
        {
            this.m_playerSprite.doBehaviorConfig(configID, -1, forced);
        }

        public void addChildPlayerSprite(IPlayerSprite sp)
        {
            this.m_playerSprite.addChildPlayerSprite(sp);
        }

        public IPlayerSprite getPlayerSprite()
        {
            return this.m_playerSprite;
        }

        /// <summary>
        /// May return null, because initGameAgent creates no agent for dummies or for the excluded
        /// cases.
        /// </summary>
        public IFightAgent getFightAgent()
        {
            this.initGameAgent(false);
            return this.m_gameAgent;
        }

        /// <summary>
        /// Only acts while no agent exists. Dummies never get one. Otherwise creation needs a
        /// successful login or the game editor, and the role subtype must not be Boat, BoatEdit or
        /// HideInDistance. A new agent is initialized with createSafety and also given to the
        /// sprite.
        /// </summary>
        public void initGameAgent(bool createSafety = false)
        {
            if (this.m_gameAgent == null)
            {
                if (this.m_playerData.getType() == RoleData.RoleType.TYPE_DUMMY)
                {
                    return;
                }
                bool bCreate = GameCommonInfo.bLoginSuccess || GameCommonInfo.bGameEditor;
                if (bCreate)
                {
                    bCreate = this.m_playerData.getSubType() != CopyItemConfig.ItemSubType.ItemSubType_Boat;
                }
                if (bCreate)
                {
                    bCreate = this.m_playerData.getSubType() != CopyItemConfig.ItemSubType.ItemSubType_BoatEdit;
                }
                if (bCreate)
                {
                    bCreate = this.m_playerData.getSubType() != CopyItemConfig.ItemSubType.ItemSubType_HideInDistance;
                }
                if (bCreate)
                {
                    this.m_gameAgent = new SGameAgent(this.m_playerSprite, this.m_playerData);
                    this.m_gameAgent.initGameAgent(createSafety);
                    this.m_playerSprite.setGameAgent(this.m_gameAgent);
                }
            }
        }

        /// <summary>
        /// Without a sprite the player counts as grounded.
        /// </summary>
        public bool isGrounded()
        {
            if (this.m_playerSprite != null)
            {
                if (this.m_playerSprite.isGrounded())
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Skipped completely during forced sync. For any role except story players, a move from
        /// one of four listed states to state 0 clears the damage value. Unless protection is being
        /// kept, BaTi is then cancelled, and WuDi or BaTi is started when the configured protection
        /// time is above zero. The sprite and the main listener are told about every change that is
        /// not skipped.
        /// </summary>
        public void onStateChange()
        {
            if (!isForceSync())
            {
                uint lastState = this.m_dataMediator.getLastState();
                uint state = this.m_dataMediator.getState();
                if (this.m_playerData.getType() != RoleData.RoleType.TYPE_STORY_PLAYER)
                {
                    if (((((lastState == 0x200) || (lastState == 0x400)) || (lastState == 0x40000)) || (lastState == 0x40000000)) && (state == 0))
                    {
                        this.m_playerData.setDamageValue(0f);
                        if (!this.m_protectedStateKeep)
                        {
                            // BaTi is cancelled before either protection is chosen, so a BaTi
                            // protection type starts a new BaTi period rather than extending the
                            // old one.
                            this.cancelBaTiState(false);
                            if (this.m_playerData.getCanProtectedType() == RoleConfigData.ProtecType.PROTECT_TYPE_WUDI)
                            {
                                this.m_protectedTime = this.m_playerData.getCanProtectedTime();
                                if (this.m_protectedTime > 0f)
                                {
                                    this.setWuDiState();
                                }
                            }
                            else if (this.m_playerData.getCanProtectedType() == RoleConfigData.ProtecType.PROTECT_TYPE_BATI)
                            {
                                this.m_protectedTime = this.m_playerData.getCanProtectedTime();
                                if (this.m_protectedTime > 0f)
                                {
                                    this.setBaTiState();
                                }
                            }
                        }
                    }
                }
                // The guide step fires once for the local player: in guide mode, when the
                // big-skill flag is still 0 or lower and SP is full. Setting the flag to 1 stops
                // it from firing again.
                if (((this.m_playerData.uniqueID == GameCommonInfo.MY_UID) && GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE)) && ((GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_BIG_SKILL) <= 0) && (this.m_playerData.getCurrentSP() >= this.m_playerData.getSP())))
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_BIG_SKILL, 1);
                    ApplicationFacade.getInstance().SendNotification("GUIDE_BATTLE_BIG_SKILL");
                }
                this.m_playerSprite.notifyStateChange(lastState, state);
                if (this.m_listener != null)
                {
                    this.m_listener.onStateChange(this, null);
                }
            }
        }

        public void onStateDoBehaviorStart(DoBehaviorParams newBehaviorParam)
        {
            if (this.m_doBehaviorEventListener != null)
            {
                this.m_doBehaviorEventListener.onFightPlayerDoBehaviorStart(this, newBehaviorParam);
            }
        }

        public void onStateDoBehaviorEnd(DoBehaviorParams oldBehaviorParam)
        {
            if (this.m_doBehaviorEventListener != null)
            {
                this.m_doBehaviorEventListener.onFightPlayerDoBehaviorEnd(this, oldBehaviorParam);
            }
        }

        public void onInvisibleInLogicChanged(bool value)
        {
            if (this.m_listener != null)
            {
                this.m_listener.onFightPlayerInvisibleInLogicChanged(this, value);
            }
        }

        public void onCarrierGearsChanged(int gears)
        {
            if (this.m_listener != null)
            {
                this.m_listener.onFightPlayerCarrierGearsChanged(this, gears);
            }
        }

        public void onCarrierAccGearsCDChanged(float cdLeft, float cdTotal)
        {
            if (this.m_listener != null)
            {
                this.m_listener.onFightPlayerCarrierAccGearsCDChanged(this, cdLeft, cdTotal);
            }
        }

        /// <summary>
        /// Plays effect slot 0 with no duration and slot 1 for the buff's lifeTime.
        /// </summary>
        public void onBattleBuffStart(BattleBuffData buffData)
        {
            this.showBattleBuffEffect(buffData.config, buffData.buffId, 0, 0f);
            this.showBattleBuffEffect(buffData.config, buffData.buffId, 1, buffData.lifeTime);
        }

        /// <summary>
        /// Only attribute key 0x6a acts here, and only while the battle continues and the player is
        /// alive. It lowers HP by attrValue, shows that number as a hit and plays effect slot 3.
        /// </summary>
        public void onBattleBuffExecute(BattleBuffData buffData)
        {
            if (!this.m_battleOver && (buffData.attrKey == 0x6a))
            {
                if (!this.isAlive())
                {
                    return;
                }
                this.changePlayerHP(-buffData.attrValue, true, true);
                this.showHitNumber(buffData.attrValue, -6);
                this.showBattleBuffEffect(buffData.config, buffData.buffId, 3, 0f);
            }
        }

        public void onBattleBuffEnd(BattleBuffData buffData)
        {
            this.showBattleBuffEffect(buffData.config, buffData.buffId, 2, 0f);
        }

        /// <summary>
        /// Sends a countdown of 0 with the full lifeTime to the magic-skill or weapon channel.
        /// Deactivation sends -1, and onBattleBuffLibraryCD sends the current lifeTimeCountDown.
        /// Other buff types produce no call.
        /// </summary>
        public void onBattleBuffLibraryActive(BattleBuffDataLibrary buffLib)
        {
            if (this.m_listener != null)
            {
                if (buffLib.buffType == BattleBuffDataLibrary.BuffType.MagicSkill)
                {
                    this.m_listener.onMagicSkillBuffCDChange(this, 0f, buffLib.lifeTime);
                }
                else if (buffLib.buffType == BattleBuffDataLibrary.BuffType.Weapon)
                {
                    this.m_listener.onWeaponBuffCDChange(this, 0f, buffLib.lifeTime);
                }
            }
        }

        public void onBattleBuffLibraryDeactive(BattleBuffDataLibrary buffLib)
        {
            if (this.m_listener != null)
            {
                if (buffLib.buffType == BattleBuffDataLibrary.BuffType.MagicSkill)
                {
                    this.m_listener.onMagicSkillBuffCDChange(this, -1f, buffLib.lifeTime);
                }
                else if (buffLib.buffType == BattleBuffDataLibrary.BuffType.Weapon)
                {
                    this.m_listener.onWeaponBuffCDChange(this, -1f, buffLib.lifeTime);
                }
            }
        }

        public void onBattleBuffLibraryCD(BattleBuffDataLibrary buffLib)
        {
            if (this.m_listener != null)
            {
                if (buffLib.buffType == BattleBuffDataLibrary.BuffType.MagicSkill)
                {
                    this.m_listener.onMagicSkillBuffCDChange(this, buffLib.lifeTimeCountDown, buffLib.lifeTime);
                }
                else if (buffLib.buffType == BattleBuffDataLibrary.BuffType.Weapon)
                {
                    this.m_listener.onWeaponBuffCDChange(this, buffLib.lifeTimeCountDown, buffLib.lifeTime);
                }
            }
        }

        /// <summary>
        /// Plays nothing if the config has no effect at this slot or the manager returns none. The
        /// offset puts the effect at the top of the player for location 2, at half height for
        /// location 1, and at the feet otherwise: with height 2 that is y = 2, 1 or 0. The stored
        /// param is the buff effect ID that recycling needs later, and the effect is tracked until
        /// it completes.
        /// </summary>
        protected void showBattleBuffEffect(WeaponBuffConfigData buffConfig, int buffId, int index, float duration = 0f)
        {
            if (buffConfig.hasEffectAt(index))
            {
                SceneEffectObject effectObject = BattleEffectManger.instance.getBuffEffect(buffConfig.getId(), index, buffConfig, false);
                if (effectObject != null)
                {
                    Vector3 offset = Vector3.zero;
                    int locType = buffConfig.getEffectLocAt(index);
                    if (locType == 2)
                    {
                        offset.y = this.getPlayerHeight();
                    }
                    else if (locType == 1)
                    {
                        offset.y = this.getPlayerHeight() * 0.5f;
                    }
                    effectObject.setParam(BattleEffectManger.getBuffEffectId(buffConfig.getId(), index));
                    effectObject.setFollow(this.m_playerSprite.getVisualObject(), offset);
                    effectObject.play(new UIStatic.UIDelegate<SceneEffectObject>(this.onBattleBuffEffectComplete), duration);
                    this.m_battleBuffEffects.Add(effectObject);
                }
            }
        }

        /// <summary>
        /// Removes the effect from tracking if it is there, then always returns it to the manager
        /// under the ID stored in its param.
        /// </summary>
        protected void onBattleBuffEffectComplete(SceneEffectObject effect)
        {
            int index = this.m_battleBuffEffects.IndexOf(effect);
            if (index != -1)
            {
                this.m_battleBuffEffects.RemoveAt(index);
            }
            BattleEffectManger.instance.recycleBuffEffect((int) effect.getParam(), effect);
        }

        /// <summary>
        /// Stops the effect, re-enables it and recycles it, but leaves it in m_battleBuffEffects;
        /// callers must remove it.
        /// </summary>
        protected void stopBattleBuffEffect(SceneEffectObject effect)
        {
            effect.stop();
            effect.enabled = true;
            BattleEffectManger.instance.recycleBuffEffect((int) effect.getParam(), effect);
        }

        /// <summary>
        /// Walks the list from last to first, stopping each effect, then clears the whole list,
        /// because stopBattleBuffEffect does not remove entries.
        /// </summary>
        protected void clearAllBattleBuffEffets()
        {
            if (this.m_battleBuffEffects.Count > 0)
            {
                int count = this.m_battleBuffEffects.Count;
                for (int i = count - 1; i >= 0; i--)
                {
                    this.stopBattleBuffEffect(this.m_battleBuffEffects[i]);
                }
                this.m_battleBuffEffects.Clear();
            }
        }

        public void onBehaviorStart(SPlayerSprite pPlayerSprite, int actionID)
        {
            RoleConfigData roleConfig = this.m_playerData.getRoleConfig();
            if (roleConfig != null)
            {
                int iSoundIndex = roleConfig.getSound(actionID);
                if (iSoundIndex != 0)
                {
                }
            }
        }

        public void onFrameStateEvent(SPlayerSprite pPlayerSprite, int actionID, int frame)
        {
            if (this.m_listener != null)
            {
            }
        }

        public void onPlayerAlphaChange(SPlayerSprite pPlayerSprite, float alpha)
        {
        }

        /// <summary>
        /// Needs both a listener and a current skill config. The VO carries the AI control data
        /// only during AI script time. When the skill has no data for this frame, an error is
        /// logged in debug builds and the frame is dropped. Otherwise the hit percent is filled in
        /// before the listener is called.
        /// </summary>
        public void onAttackFrame(SPlayerSprite pPlayerSprite, int frameid, List<GameObject> objects)
        {
            if (this.m_listener != null)
            {
                SkillInfoConfigData currentSkillInfoConfig = this.getCurrentSkillInfoConfig();
                if (currentSkillInfoConfig != null)
                {
                    AttackDataVo vo = new AttackDataVo();
                    vo.skillInfo = currentSkillInfoConfig;
                    vo.frameIndex = frameid;
                    vo.desters = objects;
                    vo.faceRight = this.isFaceRight();
                    vo.nFrameData = currentSkillInfoConfig.getAttackFrame(frameid);
                    vo.param = this.isAIScriptTime() ? this.m_aiControlVO : null;
                    if (vo.nFrameData == null)
                    {
                        if (DebugInfo.DEBUG)
                        {
                            DebugInfo.LogError(string.Format("阿明看一下,技能:{0}帧数据出错,frame:{1}", vo.skillInfo.getId(), vo.frameIndex));
                        }
                    }
                    else
                    {
                        vo.nFrameData.hitPercent = currentSkillInfoConfig.getHitPercent(vo.frameIndex, 0);
                        this.m_listener.onAttackFrame(this, vo);
                    }
                }
            }
        }

        /// <summary>
        /// Frame -1 stops skill movement. While the state is 0x4000000 the speed is left unchanged.
        /// Otherwise the body may turn first, so the facing test that follows uses the new
        /// direction. The configured speed is mirrored when facing left: (3,0,0) becomes (-3,0,0).
        /// </summary>
        public void onMoveFrame(SPlayerSprite pPlayerSprite, int frameid, float frameTime)
        {
            SkillInfoConfigData currentSkillInfoConfig = this.getCurrentSkillInfoConfig();
            if (currentSkillInfoConfig != null)
            {
                if (frameid == -1)
                {
                    this.m_dataMediator.setSkillMoveSpeed(Vector3.zero, false);
                }
                else if (this.getState() != 0x4000000)
                {
                    bool bCombo = currentSkillInfoConfig.turnFace(frameid);
                    if (bCombo)
                    {
                        this.m_playerSprite.turnBody();
                    }
                    Vector3 vSpeed = currentSkillInfoConfig.moveSpeed(frameid);
                    if (!this.isFaceRight())
                    {
                        vSpeed.x = -vSpeed.x;
                    }
                    bool bResetZ = false;
                    // A speed whose squared length is below 1e-5 counts as no movement, and the
                    // frame time is marked -1.
                    if (Vector3.SqrMagnitude(vSpeed) < 1E-05f)
                    {
                        this.m_fSkillMoveFrameTime = -1f;
                    }
                    else
                    {
                        this.m_fSkillMoveFrameTime = frameTime;
                        // z tracking applies only when the skill has a tracking speed and the
                        // nearest enemy overlaps this player's attack bounds. With enemy z = 5,
                        // own z = 3 and trackZSpeed 2, vSpeed.z becomes +2. A z gap of 0.01 or
                        // less is left alone.
                        if (currentSkillInfoConfig.trackZSpeed > 0f)
                        {
                            IFightPlayer bestTarget = ApplicationControllerCenter.getInstance().battleApplicationController().getNearestEnemy(this, true);
                            if (bestTarget != null)
                            {
                                Bounds attackBounds = this.m_playerSprite.getAttackBounds();
                                if (FightPlayerManager.isBoundsIntersects(attackBounds, bestTarget))
                                {
                                    this.enemyPos = bestTarget.getPosition();
                                    if (Math.Abs((float) (this.enemyPos.z - this.getPosition().z)) > 0.01f)
                                    {
                                        vSpeed.z = (this.enemyPos.z > this.getPosition().z) ? currentSkillInfoConfig.trackZSpeed : -currentSkillInfoConfig.trackZSpeed;
                                        bResetZ = true;
                                        this.m_dataMediator.setAttackTrackPosition(bestTarget.getPosition());
                                    }
                                }
                            }
                        }
                    }
                    this.m_dataMediator.setSkillMoveSpeed(vSpeed, bResetZ);
                }
            }
        }

        public void onInSkyFrame(SPlayerSprite pPlayerSprite, bool bInSky)
        {
            this.m_dataMediator.setKeepInSky(bInSky);
        }

        /// <summary>
        /// The shake is skipped only when the player is in the city and also hidden in distance. It
        /// needs a main camera that has a CameraBase component.
        /// </summary>
        public void onShakeFrame(SPlayerSprite pPlayerSprite, int nShake)
        {
            if (!this.m_isInCity || !this.isHideInDistance())
            {
                if (Camera.main == null)
                {
                    return;
                }
                CameraBase mainCamera = Camera.main.gameObject.GetComponent<CameraBase>();
                if (mainCamera)
                {
                    mainCamera.startShake(nShake, 0f, null);
                }
            }
        }

        /// <summary>
        /// Changes the global timer scale, so it affects everything that uses timerController, not
        /// just this player.
        /// </summary>
        public void onTimeScale(SPlayerSprite pPlayerSprite, float scale)
        {
            ApplicationControllerCenter.getInstance().timerController.setTimeScale(scale, true);
        }

        /// <summary>
        /// Only RoundTable points are handled, and points with judgeRoleSelf react only to the
        /// local player. For a SceneTriggerArea, the area's addClosePlayer is called with this
        /// player.
        /// </summary>
        public void onTriggerStart(SPlayerSprite pPlayerSprite, object trigger)
        {
            if (trigger != null)
            {
                if (trigger is SceneTriggerPoint)
                {
                    if ((trigger as SceneTriggerPoint).triggerBase != SceneConfigEnums.TriggerBase.RoundTable)
                    {
                        return;
                    }
                    if ((trigger as SceneTriggerPoint).judgeRoleSelf && (this.getID() != GameCommonInfo.MY_UID))
                    {
                        return;
                    }
                    this.processSceneTrigger(trigger as SceneTriggerPoint, true, false, false, false);
                }
                else if ((trigger is SceneTriggerArea) && (trigger as SceneTriggerArea).addClosePlayer(this, false))
                {
                }
            }
        }

        /// <summary>
        /// Uses the same filters as onTriggerStart. Each as-cast gives null unless the point is
        /// that subtype, and all four processors get the result with the enter flag false. For an
        /// area, removeClosePlayer is called with this player.
        /// </summary>
        public void onTriggerEnd(SPlayerSprite pPlayerSprite, object trigger)
        {
            if (trigger != null)
            {
                if (trigger is SceneTriggerPoint)
                {
                    if ((trigger as SceneTriggerPoint).triggerBase != SceneConfigEnums.TriggerBase.RoundTable)
                    {
                        return;
                    }
                    if ((trigger as SceneTriggerPoint).judgeRoleSelf && (this.getID() != GameCommonInfo.MY_UID))
                    {
                        return;
                    }
                    this.processSceneActionTrigger(trigger as SceneActionTriggerPoint, false, false, false, false);
                    this.processSceneCameraTrigger(trigger as SceneCameraTriggerPoint, false, false);
                    this.processSceneStateTrigger(trigger as SceneStateTriggerPoint, false, false);
                    this.processSceneObjectTrigger(trigger as SceneObjectTriggerPoint, false, false);
                }
                else if ((trigger is SceneTriggerArea) && (trigger as SceneTriggerArea).removeClosePlayer(this, false))
                {
                }
            }
        }

        /// <summary>
        /// Only TYPE_PLAYER roles pick up drops, and only from their own group or from drop groups
        /// 0 or 3. HP, MP and SP drops map to items 3, 8 and 12; other drop types leave item at its
        /// default. The drop is recycled before the throw is processed, and setting dropItem to
        /// null clears only the local reference.
        /// </summary>
        public void onPickDrop(SPlayerSprite pPlayerSprite, BattleDropItem dropItem)
        {
            if ((this.m_playerData.getType() == RoleData.RoleType.TYPE_PLAYER) && ((this.m_playerData.groupID == dropItem.getDropGroup()) || ((dropItem.getDropGroup() == 0) || (dropItem.getDropGroup() == 3))))
            {
                ThrowParams throwParams = new ThrowParams();
                throwParams.end = true;
                throwParams.num = dropItem.getDropValue();
                throwParams.isBattleProp = true;
                if (dropItem.getDropType() == BattleDropItem.DropType.ThrowHP)
                {
                    throwParams.item = 3;
                }
                else if (dropItem.getDropType() == BattleDropItem.DropType.ThrowMP)
                {
                    throwParams.item = 8;
                }
                else if (dropItem.getDropType() == BattleDropItem.DropType.ThrowSP)
                {
                    throwParams.item = 12;
                }
                dropItem.recycle();
                dropItem = null;
                ApplicationControllerCenter.getInstance().battleApplicationController().tryProcessThrowDrop(this, throwParams);
            }
        }

        /// <summary>
        /// Reacts only outside the editor, only when the entering player is the local TYPE_PLAYER,
        /// and only if this sprite has an NPC ID. A prompt and the start event need a nonzero
        /// trigger type or a true result from showNPCPrompt. Location 1 shows the prompt on this
        /// NPC; any other location shows it on the entering player.
        /// </summary>
        public void onPlayerEnter(SPlayerSprite pPlayerSprite, IFightPlayer player)
        {
            if (!GameCommonInfo.bGameEditor && ((player.getID() == GameCommonInfo.MY_UID) && (player.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)))
            {
                if (this.m_playerSprite.getNPCId() != -1)
                {
                    NPCConfigData data = ConfigDataManagerCenter.getInstance().getData(8, this.m_playerSprite.getNPCId()) as NPCConfigData;
                    if (data != null)
                    {
                        bool bPromptStated = NPCEventMediator.showNPCPrompt(this.m_playerSprite.getNPCId());
                        if ((data.getTriggerType() != 0) || bPromptStated)
                        {
                            int promptType = data.getNpcPromptType();
                            if (promptType > 0)
                            {
                                int loc = data.getNpcPromptLoc();
                                if (loc == 1)
                                {
                                    this.showPrompt(promptType, true, player);
                                }
                                else
                                {
                                    player.showPrompt(promptType, true, this);
                                }
                            }
                            if (data.getAllowEvent())
                            {
                                ApplicationFacade.getInstance().SendNotification("NPC_EVENT_START", this);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same filters as onPlayerEnter but skips the trigger-type and prompt-state
        /// check, so a prompt type above 0 is always hidden on exit. The end event carries the NPC
        /// ID, while the start event carries this object.
        /// </summary>
        public void onPlayerExit(SPlayerSprite pPlayerSprite, IFightPlayer player)
        {
            if (!GameCommonInfo.bGameEditor && ((player.getID() == GameCommonInfo.MY_UID) && (player.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)))
            {
                if (this.m_playerSprite.getNPCId() != -1)
                {
                    NPCConfigData data = ConfigDataManagerCenter.getInstance().getData(8, this.m_playerSprite.getNPCId()) as NPCConfigData;
                    if (data != null)
                    {
                        int promptType = data.getNpcPromptType();
                        if (promptType > 0)
                        {
                            int loc = data.getNpcPromptLoc();
                            if (loc == 1)
                            {
                                this.showPrompt(promptType, false, player);
                            }
                            else
                            {
                                player.showPrompt(promptType, false, this);
                            }
                        }
                        if (data.getAllowEvent())
                        {
                            ApplicationFacade.getInstance().SendNotification("NPC_EVENT_END", this.m_playerSprite.getNPCId());
                        }
                    }
                }
            }
        }
    }
}
