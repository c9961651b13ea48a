/*
 * Drives one role's on-screen sprite: it caches position and facing, tracks the dynamic grounds
 * the role stands on, and plays named animations through a RoleSpriteConfig script. Behavior
 * requests enter at doBehavior, which either caches them while checkBehaviorConfig holds them
 * back, or maps the action id to a behavior name and hands it to gotoAndPlay, which works out a
 * signed playback speed and starts the AnimationState. Position requests pass through setPosition
 * into setPositionInner, which usually only adds to m_nextMoveOffset; forced or
 * first-initialization requests go to setPositionDirectly, which moves the transform and notifies
 * the game agent and the follow listener. Two SignalSwitchers split the work: m_syncSignal makes
 * setPosition ignore requests, and m_syncFrameSignal moves show-time and magic-effect updates from
 * update (seconds) to updateSync (milliseconds).
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public partial class SPlayerSprite : IPlayerScriptEventListener, ISceneTriggerAreaEventListener, IPlayerSprite, IActivityVisualController
    {
        private static Dictionary<int, List<string>> m_sPlayerOrginAnimations = new Dictionary<int, List<string>>();

        public const float GroundInaccuracy = 0.1f;
        public const float FallingInaccuracy = 10f;

        /// <summary>
        /// Euler angles of zero give the identity rotation.
        /// </summary>
        private static Quaternion qzero = Quaternion.Euler(0f, 0f, 0f);

        private static float rayHelpOffset = 0.2f;
        private static float rayHelpLength = 0.25f;

        /// <summary>
        /// Upward offsets built once when the type is initialized; rayCast0 reads rayHelpLength,
        /// which works because static field initializers run in textual order and rayHelpLength is
        /// declared above it.
        /// </summary>
        private static Vector3 rayCast0 = new UnityEngine.Vector3(0f, rayHelpLength, 0f);
        private static Vector3 rayCast1 = new UnityEngine.Vector3(0f, 0.1f, 0f);
        private static Vector3 rayCast2 = new UnityEngine.Vector3(0f, GameCommonInfo.GAME_COLLISION_MaxStepOffset, 0f);

     
        protected GameObject    m_playerObject;
        protected Transform     m_playerTransform;
        protected RoleSpriteConfig m_playerScript;
        protected Transform     m_fbxTransform;


        /// <summary>
        /// Iterated by addChildPlayerSprite, which calls hide on every entry.
        /// </summary>
        protected List<IPlayerSprite> m_childPlayerSpriteList = new List<IPlayerSprite>();

        /// <summary>
        /// Loop count stored by gotoAndPlay; processLastFrame stops the sprite only when it is 0,
        /// and doBehavior sets -1 for some action ids, which processLastFrame does not treat as
        /// finished.
        /// </summary>
        protected int       m_loop;
        /// <summary>
        /// Cached copy of the last position written by setPositionDirectly; the getPositionX/Y/Z
        /// accessors read this instead of the transform.
        /// </summary>
        protected Vector3   m_tempCurrentPosition;
        protected Vector3   m_lastPosition;
        protected Vector3   m_initPosition;
        /// <summary>
        /// Action id from doBehavior; a request for the same id is skipped unless it asks for a
        /// restart, and stop resets it to 0.
        /// </summary>
        protected int       m_nCurrentAction;
        /// <summary>
        /// Behavior name from gotoAndPlay; a repeat of the same name without bRestart is skipped,
        /// and stop clears it to Empty so the next call plays again.
        /// </summary>
        protected string    m_sCurrentBehavior;
        protected float     m_currentDelta;
        protected bool      m_isPlayed;
        protected bool      m_isPlaying;
        protected IActivityVisualControllerEventListener    m_pControllerEventListener;

        /// <summary>
        /// When on, setPosition ignores every request; setPositionForce and setPositionDirectly do
        /// not check it.
        /// </summary>
        protected SignalSwitcher            m_syncSignal = new SignalSwitcher(false);
        /// <summary>
        /// When on, update leaves show-time and magic effects to updateSync, and updateSync is the
        /// only path that advances them.
        /// </summary>
        protected SignalSwitcher            m_syncFrameSignal = new SignalSwitcher(false);

        protected IPlayerSpriteEventListener        m_pListener;
        protected IPlayerSpriteFollowEventListener  m_followListener;

        protected int m_nModle;

        protected int m_nFrameIndex = -1;

        protected float m_fCurrentDelta;

        /// <summary>
        /// Dropped to null when the sprite becomes a dummy with a locked controller, and fetched
        /// again from the script when dummy mode ends.
        /// </summary>
        protected CharacterController m_charController;
        protected float m_fCapsuleCenterY;

        protected MoveParams m_moveparam;
        protected MoveEndDelegate m_funMoveEnd;

        /// <summary>
        /// -1 means not paused; any other value makes gotoAndPlay start the clip at speed 0, and
        /// update or updateSync calls resume.
        /// </summary>
        protected float m_fPauseTime = -1f;

        /// <summary>
        /// Zeroed together with the pause time whenever gotoAndPlay starts a clip while paused.
        /// </summary>
        protected int m_fPauseFrame = 0;

        protected int m_nSkin = -1;

        /// <summary>
        /// Signed playback speed from gotoAndPlay; negative when the clip runs in reverse, and kept
        /// while a pause holds the state at speed 0.
        /// </summary>
        protected float m_fAnimationSpeed = 1f;

        /// <summary>
        /// The AnimationState last started by gotoAndPlay; getCurrentAnimationTime reports 0 until
        /// one exists.
        /// </summary>
        private AnimationState m_currentAni;

        protected int m_moveUpState;


        protected bool m_bOnSeesaw;
        protected UserManager<SceneSeeSawObject> m_seeSawObjs = new UserManager<SceneSeeSawObject>();

        protected Rigidbody m_rigibodyBox;
        protected Rigidbody m_rigidbodyCube;

        /// <summary>
        /// Stored by gotoAndPlay before its same-behavior check, so it is updated even when the
        /// clip is not restarted.
        /// </summary>
        protected bool m_reverse;

        /// <summary>
        /// Blocks only switching free turn on; switching it off is still allowed.
        /// </summary>
        protected bool m_ignoreFressTurn;
        protected bool m_isFreeTurn;
        /// <summary>
        /// Facing captured when free turn is switched on; isFaceRight returns it while there is no
        /// transform.
        /// </summary>
        protected bool m_lastFaceRight;
        /// <summary>
        /// While set, setFreeTurn changes nothing.
        /// </summary>
        protected bool m_lockTurn;
        /// <summary>
        /// While set, setPosition is a no-op; forced and direct position calls still move the
        /// sprite.
        /// </summary>
        protected bool m_lockMove;

        protected bool m_isShown = false;
        protected bool m_isShowTime = false;
        protected bool m_isShowTimeReady = false;
        protected bool m_isShowTimeComplete = false;
        protected PlayerDataMediator m_dataMediator;
        protected bool m_freezeSideCollider;

        protected ShowTimeScriptExecutor m_showTimeExecutor;
        protected bool m_isAgentFrozen;

        protected bool m_waitForReuse;

        protected bool m_hitGround;

        protected float m_collisionSeeSawHeight;

        /// <summary>
        /// setFreeTurn re-applies facing on leaving free turn only when the squared length of this
        /// is below 1e-5.
        /// </summary>
        protected Vector3 m_direction = Vector3.zero;

        protected SceneVehicleObject m_vehicle;

        protected bool m_isFreeRotate;
        protected bool m_keepFaceCamera;
        protected float m_cameraAngle;

        protected WeaponModelConfigdata m_weaponModelCfg;
        protected string    m_sWeaponavatars = "0";

        protected CollisionFlags m_lastMoveCollision = CollisionFlags.None;
        protected bool m_lastHitRoleOrNot;

        protected bool m_bCombinSkin = true;

        protected SGameAgent m_gameAgent;

        protected int m_lockDirection;
        protected bool m_ignoreGravityOnMove;
        protected bool m_allowThroughCollide;
        protected bool m_allowThroughCollideSides;
        protected bool m_ignoreDistance;
        protected bool m_ignoreTriggers;

        /// <summary>
        /// Created on the first activation in setDynamicGround and reused afterwards;
        /// clearDynamicGround empties it but keeps the instance.
        /// </summary>
        protected UserManager<SceneDynamicGroundObject> m_dynamicGrounds;
        /// <summary>
        /// The first ground registered while none is main; it stays main until that ground is
        /// removed or the set is cleared.
        /// </summary>
        protected SceneDynamicGroundObject m_dynamicGroundMain;
        protected float m_dynamicGroundMinHeight;
        
        protected bool m_frameIgnoreRoleHit;

        protected float m_fSwingAngle;

        /// <summary>
        /// Movement still to be applied. setPositionInner subtracts what is already pending before
        /// adding, so the total stays equal to the newest target minus the current position: at x 0
        /// with 1 pending, a request for x 3 adds 2, leaving 3 pending.
        /// </summary>
        protected Vector3 m_nextMoveOffset = Vector3.zero;

        protected int m_nSwinging;

        /// <summary>
        /// isFaceRight compares localScale.x with this exactly, so facing right means the x scale
        /// equals this positive value.
        /// </summary>
        protected float m_playerScale = 1f;

        /// <summary>
        /// Set by the first setPositionInner call that reaches a position change; until then
        /// setPositionDirectly reports to the follow listener through onPositionChanged with a zero
        /// offset.
        /// </summary>
        private bool m_bPositionInitialized = false;

        protected Vector3 m_lastHitPosition = Vector3.zero;
        protected Vector3 m_lastHitRolePosition = Vector3.zero;

        protected int m_nWeaponProperty = 1;
        protected int m_nWeaponPropertyLevel = 1;

        protected Vector2 m_carrierSize = Vector2.zero;
        protected Vector2 m_carrierOffset = Vector2.zero;

        protected Dictionary<int, GameObject> m_dicBodyEffects = new Dictionary<int, GameObject>();

        protected List<AudioEffectToken> m_lActionAudios = new List<AudioEffectToken>();
        
        protected CombinInfo m_comSkinInfo;

        protected Shader customShader;
        public Shader outlineShader;
        public Shader defaultShader;
        public List<Shader> lOutlineShader = new List<Shader>();
        public List<Shader> lDefaultShaders = new List<Shader>();
        protected bool m_bOutlineMode;

        public int uid = -1;

        protected Dictionary<string, List<GameObject>> m_dicActionSubObj = new Dictionary<string, List<GameObject>>();
        protected List<GameObject> m_lWeaponEffectsRight = new List<GameObject>();
        protected List<GameObject> m_lWeaponEffectsLeft = new List<GameObject>();

        protected SoundLocation m_soundLoc;
        protected SoundLocation m_footLoc;

        private List<Transform> m_lEffectsBodys = new List<Transform>();

        protected RoleSpriteClickAgent m_clickAgent;
        protected RoleSpriteCollisionAgent m_collisionAgent;
        protected bool m_initFirstPosDirectly;

        /// <summary>
        /// Fallback lookup for getAnimationBehaviorData, keyed by behavior id.
        /// </summary>
        protected Dictionary<int, RoleBehaviorXMLData> m_animationBehaviorMap;
        /// <summary>
        /// When set, getAnimationBehaviorData returns this for any id, ahead of the map.
        /// </summary>
        protected RoleBehaviorXMLData m_animationBehaviorData;
        protected int m_animationBehaviorDataLoop;

        protected BehaviorConfigData         m_curBehaviorConfig;
        /// <summary>
        /// Reset to 0 together with the wait time whenever doBehaviorConfig loads a config.
        /// </summary>
        protected int m_curBehaviorStepIndex;
        protected float m_curBehaviorWaitTime;

        /// <summary>
        /// A behavior request held back by checkBehaviorConfig; the object is reused, so a later
        /// held request overwrites an earlier one.
        /// </summary>
        protected BehaviorCacheData m_nextBehaviorData;
        /// <summary>
        /// A config request queued by doBehaviorConfig while another config of style 0 runs; reused
        /// the same way.
        /// </summary>
        protected BehaviorConfigCacheData m_nextBehaviorConfig;

        protected bool m_asDummy;
        protected bool m_asDummyLockController;

        protected bool m_isMissile = false;

        private List<int> lCurActionEffects = new List<int>();

        private Dictionary<int, GameObject> dicActionLeftEffects = new Dictionary<int, GameObject>();
        private Dictionary<int, GameObject> dicActionRightEffects = new Dictionary<int, GameObject>();

        private Vector3 resetSc = Vector3.one;

        protected bool m_bDisposed = false;

        /// <summary>
        /// Counts down once per update call until it reaches 0.
        /// </summary>
        private int nOutCameraFrame = 5;

        /// <summary>
        /// Scratch values for setPositionInner, kept as fields and overwritten on each call.
        /// </summary>
        private Vector3 curPos;
        private Vector3 offset;

        public float m_fInitOutline;
        public Color m_cInitOutlineColor = new Color(0.098f, 0.098f, 0.098f);

        private int nRealEffect;
        private int nIsHost;

        private Vector3 destPosition;
        private RaycastHit hit;
        private float maxDistance;
        private float maxOffset;
        private float maxSlopeDistance;
        private bool hitSide;
        private float xRadius;
        private float zRadius;
        private float leftOffset;
        private float rightOffset;
        private float forwardOffset;
        private float backOffset;
        private float halfHeight;
        private Vector2 v2lastPosition;
        private Vector2 v2destPosition;

        private Vector3 charMovePos = Vector3.zero;
        private Vector3 v3HalfHight = Vector3.zero;
        private Vector3 v3Hight = Vector3.zero;
        private Vector3 collisionMove = Vector3.zero;
        private RaycastHit roboRay = default(RaycastHit);

        private List<GameObject> curWeaponSubs;
        private List<SkinnedMeshRenderer> lNoskinParts;
        private CombinInfo comInfo;
        private List<WeaponLoadAsyncVO> m_asyncAvatarDatas;
        private int m_asyncAvatarIdCounter;

        private float swingAngle;
        private Quaternion resetRoate = Quaternion.Euler(0f, 90f, 0f);
        private float maxSwingAngle = 24f;
        /// <summary>
        /// Time.deltaTime is read once, when the instance is constructed, so this vector keeps that
        /// frame's value.
        /// </summary>
        private Vector3 swingSpeed = Vector3.forward * Time.deltaTime * 30f;

        private GameObject m_magicEffectGo;
        private object m_magicParam;
        private int m_magicEffectDurationMS;
        private bool m_magicAutoDispose;
        private UIStatic.UIDelegate<GameObject, object> m_magicEffectCallback;
        private bool m_magicEffectFollow = true;
        private Vector3 m_magicEffectOffset = Vector3.zero;

        private float ff;

        public void setIsMissile( bool value )
        {
            m_isMissile = value;
        }

        /// <summary>
        /// When true, the first position change in setPositionInner jumps there directly instead of
        /// being queued as movement.
        /// </summary>
        public void setInitFirstPosDirectly( bool value )
        {
            m_initFirstPosDirectly = value;
        }
        public void setCombinSkin( bool bCombin ) {
            m_bCombinSkin = bCombin;
        }

        public void setWeaponPropertyLevel( int nWeaponProperty, int nWeaponPropertyLevel ) {
            m_nWeaponProperty           = nWeaponProperty;
            m_nWeaponPropertyLevel      = nWeaponPropertyLevel;

        }

        public void setGameAgent( SGameAgent agent ) {
            m_gameAgent                 = agent;

        }

        /// <summary>
        /// setAsDummy also sets this, true on entering dummy mode and false on leaving it.
        /// </summary>
        public void setIgnoreGravityOnMove(bool value)
        {
            m_ignoreGravityOnMove = value;
        }

        public void setAllowThroughCollide(bool value)
        {
            m_allowThroughCollide = value;
        }

        public void setAllowThroughCollideSides(bool value)
        {
            m_allowThroughCollideSides = value;
        }

        /// <summary>
        /// Activation registers the ground and makes it main only if no main exists. Deactivation
        /// removes it and clears main if it was main, without promoting another ground.
        /// Deactivating before any activation does nothing because the set has not been created.
        /// </summary>
        public void setDynamicGround(bool activeOrNot, SceneDynamicGroundObject ground)
        {
            if (activeOrNot)
            {
                if (m_dynamicGrounds == null)
                {
                    m_dynamicGrounds = new UserManager<SceneDynamicGroundObject>();
                }
                m_dynamicGrounds.addUser(ground);

                if (m_dynamicGroundMain == null)
                {
                    m_dynamicGroundMain = ground;
                }
            }
            else if (m_dynamicGrounds != null)
            {
                m_dynamicGrounds.removeUser(ground);
                if (m_dynamicGroundMain == ground)
                {
                    m_dynamicGroundMain = null;
                }
            }
        }

        public void clearDynamicGround()
        {
            if (m_dynamicGrounds != null)
            {
                // The main ground is cleared even when the set was never created.
                m_dynamicGrounds.clearUsers();
            }
            m_dynamicGroundMain = null;
        }

        /// <summary>
        /// A null argument asks whether any ground is registered; a non-null one is true only for
        /// the main ground, so a registered ground that is not main gives false.
        /// </summary>
        public bool isOnDynamicGround(SceneDynamicGroundObject ground)
        {
            if (m_dynamicGrounds != null && m_dynamicGrounds.hasUser())
            {
                if (ground != null)
                {
                    return ground.Equals(m_dynamicGroundMain);
                }
                return true;
            }
            return false;
        }

        public float getDynamicGroundHeight()
        {
            return m_dynamicGroundMinHeight;
        }

        /// <summary>
        /// Uses the main ground's position with y replaced by its ground height; with no main, the
        /// loop breaks after the first registered ground. Vector3.zero means no ground is
        /// registered.
        /// </summary>
        public Vector3 getDynamicGroundCenter() {
            if ( m_dynamicGrounds != null && m_dynamicGrounds.hasUser() ) {
                Vector3 v3SideData = new Vector3( float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity );
                if ( m_dynamicGroundMain != null ) {
                    v3SideData                                      = m_dynamicGroundMain.transform.position;
                    v3SideData.y                                    = m_dynamicGroundMain.getGroundHeight();
                } else {
                    int nUserCount = m_dynamicGrounds.getUserCount(); 
                    for ( int i = 0; i < nUserCount; i++ ) {
                        v3SideData                                  = m_dynamicGrounds.getUserAt(i).transform.position;
                        v3SideData.y                                = m_dynamicGrounds.getUserAt(i).getGroundHeight();
                        break;
                    }
                }
                return v3SideData;
            }   
            return Vector3.zero;
        }
        /// <summary>
        /// Picks the ground with the smallest left edge and takes y and z from that same ground.
        /// With left edges 5, 2 and 4, the first sets 5, the second replaces it with 2, and 4 is
        /// not smaller, so x is 2.
        /// </summary>
        public Vector3 getDynamicGroundSidesLeft()
        {
            if (m_dynamicGrounds != null && m_dynamicGrounds.hasUser())
            {
                Vector3 v3SideData = new Vector3( float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity );
                int nUserCount = m_dynamicGrounds.getUserCount();
                for ( int i = 0; i < nUserCount; i++ )
                {
                    if ( v3SideData.x == float.PositiveInfinity )
                    {
                        v3SideData.x        = m_dynamicGrounds.getUserAt(i).getGroundSidesLeft();
                        v3SideData.y        = m_dynamicGrounds.getUserAt(i).getGroundHeight();
                        v3SideData.z        = m_dynamicGrounds.getUserAt(i).transform.position.z;
                    }
                    else if (v3SideData.x > m_dynamicGrounds.getUserAt(i).getGroundSidesLeft() )
                    {
                        v3SideData.x        = m_dynamicGrounds.getUserAt(i).getGroundSidesLeft();
                        v3SideData.y        = m_dynamicGrounds.getUserAt(i).getGroundHeight();
                        v3SideData.z        = m_dynamicGrounds.getUserAt(i).transform.position.z;
                    }
                }
                return v3SideData;
            }
            return Vector3.zero;
        }

        public Vector3 getDynamicGroundSidesRight()
        {
            if (m_dynamicGrounds != null && m_dynamicGrounds.hasUser())
            {
                // Mirrors the left side: later grounds replace the result only when their right
                // edge is larger, so it holds the rightmost edge.
                Vector3 v3SideData = new Vector3( float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity );
                int nUserCount = m_dynamicGrounds.getUserCount(); 
                for ( int i = 0; i < nUserCount; i++ )
                {
                    // The infinity test is what lets the first ground in: with only a less-than
                    // test, no finite edge would replace the +infinity start value.
                    if ( v3SideData.x == float.PositiveInfinity )
                    {
                        v3SideData.x        = m_dynamicGrounds.getUserAt(i).getGroundSidesRight();
                        v3SideData.y        = m_dynamicGrounds.getUserAt(i).getGroundHeight();
                        v3SideData.z        = m_dynamicGrounds.getUserAt(i).transform.position.z;
                    }
                    else if (v3SideData.x < m_dynamicGrounds.getUserAt(i).getGroundSidesRight())
                    {
                        v3SideData.x        = m_dynamicGrounds.getUserAt(i).getGroundSidesRight();
                        v3SideData.y        = m_dynamicGrounds.getUserAt(i).getGroundHeight();
                        v3SideData.z        = m_dynamicGrounds.getUserAt(i).transform.position.z;
                   }
                }
                return v3SideData;
            }
            return Vector3.zero;
        }

        #region IPlayerScriptEventListener
        /// <summary>
        /// Frame events are accepted and ignored.
        /// </summary>
        public void onFrameEvent(string evt)
        {
        }
        #endregion

        #region IObjectVisibleController

        public void hideAllChildPlayerSprite()
        {
        }

        public void showAllChildPlayerSprite()
        {
        }

        /// <summary>
        /// Hides every sprite already in the child list.
        /// </summary>
        public void addChildPlayerSprite(IPlayerSprite child)
        {
            foreach (IPlayerSprite it in m_childPlayerSpriteList)
            {
                it.hide();
            }
        }

        #endregion

        #region IPlayerSprite

        public bool hitPlayerBitmap( Vector2 globalPoint )
        {
            return false;
        }


        /// <summary>
        /// Stops the sprite and reports true only when the loop count is exactly 0; positive or -1
        /// counts return false and keep playing.
        /// </summary>
        public bool processLastFrame()
        {
            if (m_loop == 0)
            {
                this.stop();

                return true;
            }

            return false;
        }

        public float getPositionX()
        {
            return m_tempCurrentPosition.x;
        }

        public float getPositionY()
        {
            return m_tempCurrentPosition.y;
        }

        public float getPositionZ()
        {
            return m_tempCurrentPosition.z;
        }

        #region IActivityClip

        /// <summary>
        /// Only the cached position is zeroed; the transform is not moved.
        /// </summary>
        public void resetReusePosition()
        {
            m_tempCurrentPosition = Vector3.zero;
        }
        #endregion

        #endregion

        /// <summary>
        /// Entering dummy mode with lockController drops the controller reference and ignores
        /// gravity on move. Leaving it asks the script for its controller again and turns gravity
        /// back on, replacing any earlier setIgnoreGravityOnMove value.
        /// </summary>
        public void setAsDummy( bool dummy, bool lockController )
        {
            m_asDummy = dummy;
            m_asDummyLockController = lockController;

            if (dummy)
            {
                if (m_playerScript != null)
                {
                    m_playerScript.setAsDummy(lockController);
                }

                if (lockController)
                {
                    m_charController = null;
                }

                this.setIgnoreGravityOnMove(true);
            }
            else
            {
                if (null != m_playerScript)
                {
                    m_playerScript.setAsDummy(false);
                    m_charController = m_playerScript.getCharacterController();
                }

                this.setIgnoreGravityOnMove(false);
            }
        }

        /// <summary>
        /// Clearing the behavior name and action id lets the next gotoAndPlay or doBehavior of the
        /// same behavior play instead of being skipped. Needs m_playerScript, which is dereferenced
        /// without a check.
        /// </summary>
        public void stop()
        {
            m_loop = 0;
            m_nCurrentAction = 0;
            m_sCurrentBehavior = string.Empty;
            m_currentDelta = 0;
            m_isPlayed = false;
            m_isPlaying = false;

            m_playerScript.stopAnimation();
        }

        public void freezeCollider()
        {
            m_freezeSideCollider = true;
        }

        public void unfreezeCollider()
        {
            m_freezeSideCollider = false;
        }

        #region IActivityVisualController

        public float getCurrentAnimationTime()
        {
            if (null != m_currentAni)
            {
                return m_currentAni.time;
            }

            return 0;
        }

        /// <summary>
        /// Null or empty names are ignored. Loop, listener and reverse are stored before the
        /// same-behavior check, so repeating the current behavior updates them without restarting
        /// the clip.
        /// </summary>
        public void gotoAndPlay(string behavior, int loop = 1, IActivityVisualControllerEventListener listener = null, float fActionTime = 0, bool bExceedNormalTime = false, bool reverse = false, bool bRestart = false)
        {
            if ( behavior == null || behavior.Equals(string.Empty) )
            {
                return;
            }

            m_loop = loop;
            m_pControllerEventListener = listener;

            m_reverse = reverse;

            if (behavior == m_sCurrentBehavior && !bRestart)
            {
                return;
            }

            // Effects from the previous behavior are removed before the script check, so they go
            // even if nothing new is played.
            removeActionEffects(1);

            if ( m_playerScript == null )
            {
                return;
            }

            // The name is recorded before the clip checks, so a behavior without an animation
            // still counts as current and a repeat call returns early.
            m_sCurrentBehavior = behavior;

            if (null == m_playerScript.m_animationObject)
            {
                m_playerScript.m_animationObject = m_playerScript.gameObject;
            }

            if (!m_playerScript.hasAnimation())
            {
                return;
            }

            // A paused sprite stays paused: the counters restart at 0 instead of -1, so the new
            // clip starts at speed 0 below.
            if (m_fPauseTime != -1f)
            {
                m_fPauseTime = 0;
                m_fPauseFrame = 0;
            }

            // The script's position is reset before each new clip starts.
            m_playerScript.resetPosition();

            AnimationState ani = m_playerScript.getAnimation(m_sCurrentBehavior);

            if (ani == null)
            {
                return;
            }

            m_currentAni = ani;

            // Reverse playback starts at the clip end with a negative speed; the sign is flipped
            // only if it is positive, so a clip that is already negative keeps its sign.
            if (reverse)
            {
                ani.time = ani.clip.length;

                if (ani.speed > 0)
                {
                    ani.speed *= -1;
                }

                // In sync-frame mode the script gets the behavior data for the current action id
                // before playback starts.
                if (isSyncFrame())
                {
                    m_playerScript.setAnimationBehaviorData(getAnimationBehaviorData(getCurrentBehavior()), m_loop);
                }

                m_playerScript.playAnimation(m_sCurrentBehavior);

                // Speed is clip length over the requested time, negated. For a 2 s clip,
                // fActionTime 4 gives -0.5, clamped to -1 unless bExceedNormalTime is set;
                // fActionTime 1 gives -2, which is kept.
                float fSpeed = -1;
                if (fActionTime != 0)
                {
                    fSpeed = -ani.length / fActionTime;

                    if (!bExceedNormalTime && fSpeed > -1)
                    {
                        fSpeed = -1;
                    }
                }
                m_fAnimationSpeed = fSpeed;

                // While paused the state runs at 0, and m_fAnimationSpeed holds the speed for
                // later.
                ani.speed = m_fPauseTime == -1 ? m_fAnimationSpeed : 0;
            }
            else
            {
                if (isSyncFrame())
                {
                    m_playerScript.setAnimationBehaviorData(getAnimationBehaviorData(getCurrentBehavior()), m_loop);
                }

                m_playerScript.playAnimation(m_sCurrentBehavior);

                // Without bExceedNormalTime a requested time can only speed the clip up: a 2 s
                // clip in 4 s gives 0.5, raised to 1, while in 1 s gives 2.
                float fSpeed = 1;
                if (fActionTime != 0)
                {
                    fSpeed = ani.length / fActionTime;

                    if (!bExceedNormalTime && fSpeed < 1)
                    {
                        fSpeed = 1;
                    }
                }

                m_fAnimationSpeed = fSpeed;

                ani.speed = m_fPauseTime == -1 ? m_fAnimationSpeed : 0;
            }
        }

        public void recordAnimationTimes(RoleBehaviorXMLData behaviorData)
        {
            m_playerScript.recordAnimationTimes(behaviorData);
        }

        /// <summary>
        /// Equal states are ignored; any real change removes effects with code 3.
        /// </summary>
        public void notifyStateChange(uint oldState, uint newState)
        {
            if (oldState == newState)
            {
                return;
            }

            removeActionEffects(3);
        }

        /// <summary>
        /// Looks for a BossAI1 first and then a LittleMonsterAITemplate, and passes the section's
        /// AI id to the first one found; with neither, the config is not read.
        /// </summary>
        public void notifySectionChange(MultiRoleConfigData multiRoleConfigData)
        {
            AIBase ai = m_playerObject.GetComponent<BossAI1>();
            if (null == ai)
            {
                ai = m_playerObject.GetComponent<LittleMonsterAITemplate>();
            }

            if (null != ai)
            {
                ai.updateMonsterAI(multiRoleConfigData.aiID);
            }
        }
        #endregion

        public void setPlayerRotationZ(float z)
        {
            // Quaternion.Euler takes angles in degrees, so it is given the transform's Euler x and
            // y angles.
            m_playerTransform.rotation = Quaternion.Euler(m_playerTransform.eulerAngles.x, m_playerTransform.eulerAngles.y, z);
        }

        public float getPlayerRotationZ()
        {
            return m_playerTransform.eulerAngles.z;
        }

        public GameObject getPlayerContainer()
        {
            return m_playerObject;
        }

        public GameObject getPlayerInner()
        {
            return m_playerObject;
        }

        /// <summary>
        /// Without a transform this falls back to the facing stored when free turn was switched on.
        /// </summary>
        public bool isFaceRight()
        {
            if (m_playerTransform == null)
            {
                return m_lastFaceRight;
            }
             
            return m_playerTransform.localScale.x == m_playerScale;
        }

        public void setIgnoreFreeTurn(bool value)
        {
            m_ignoreFressTurn = value;
        }

        /// <summary>
        /// Guards run in order: locked turn, ignored switch-on, no change. Switching off re-applies
        /// the current facing only when the direction is near zero; switching on records the facing
        /// for isFaceRight.
        /// </summary>
        public void setFreeTurn(bool value)
        {
            if (m_lockTurn)
            {
                return;
            }

            if ( m_ignoreFressTurn && value )
            {
                return;
            }

            if (m_isFreeTurn == value)
            {
                return;
            }

            m_isFreeTurn = value;
            if (!m_isFreeTurn)
            {
                if ( Vector3.SqrMagnitude( m_direction ) < 1e-5 )
                {
                    if (isFaceRight())
                    {
                        turnRight();
                    }
                    else
                    {
                        turnLeft();
                    }
                }
            }
            else
            {
                m_lastFaceRight = isFaceRight();
            }
        }

        public bool getFreeTurn()
        {
            return m_isFreeTurn;
        }

        public void setLockTurn(bool value)
        {
            m_lockTurn = value;
        }

        public void setLockMove(bool value)
        {
            m_lockMove = value;
        }

        public void setFreeRotate(bool value)
        {
            if (value)
            {
                activeFreeRotate();
            }
            else
            {
                deactiveFreeRotate();
            }
        }

        #region IProcessable

        /// <summary>
        /// Per-frame entry. In normal mode a pause is released and show-time and magic effects
        /// advance by deltaTime; in sync-frame mode those are left to updateSync. Animation, swing
        /// and distance run in both modes.
        /// </summary>
        public void update(float deltaTime)
        {
            if( nOutCameraFrame > 0 )
                nOutCameraFrame --;

            if (!isSyncFrame() && m_fPauseTime != -1f )
            {
                resume();
            }

            this.updateAnimation();
            
            updateSwing();

            if (!isSyncFrame())
            {
                this.updateShowTime(deltaTime);

                updateMagicEffect(deltaTime);
            }

            this.updateDistance();
        }

        /// <summary>
        /// Does nothing outside sync-frame mode or without a script; otherwise releases a pause,
        /// advances show-time and magic effects by milliseconds, and passes the tick to the script.
        /// </summary>
        public void updateSync(int deltaMS, int timeMS)
        {
            if (!isSyncFrame())
            {
                return;
            }

            if (m_playerScript == null)
            {
                return;
            }

            if (m_fPauseTime != -1f)
            {
                resume();
            }

            this.updateShowTimeWithMS(deltaMS);

            updateMagicEffectWithMS(deltaMS);

            m_playerScript.updateSync(deltaMS, timeMS);
        }

        #endregion

        private void updateDistance()
        {
        }

        #region ISceneTriggerAreaEventListener

        /// <summary>
        /// The move lock and the force-sync signal both make this ignore the request.
        /// </summary>
        public void setPosition(Vector3 position)
        {
            if (m_lockMove)
            {
                return;
            }

            if (isForceSync())
            {
                return;
            }

            setPositionInner(position);
        }

        /// <summary>
        /// The position is filtered for sync mode before the transform and both cached copies take
        /// it, so they all hold the same value. When setPositionInner jumps on its first change,
        /// its flag is still false here, so the follow listener gets onPositionChanged.
        /// </summary>
        public void setPositionDirectly(Vector3 position)
        {
            GameFunction.filterPositionInSyncMode(ref position);

            if (null != m_playerTransform)
            {
                m_playerTransform.position = position;
            }

            m_lastPosition = position;
            m_tempCurrentPosition = position;

            if (m_gameAgent != null)
                m_gameAgent.updatePosition(position, false);

            if (m_followListener != null)
            {
                if (!m_bPositionInitialized)
                {
                    m_followListener.onPositionChanged(this, position, Vector3.zero);
                }
                else
                {
                    m_followListener.onPositionChangedDirectly(this, position);
                }
            }
        }

        /// <summary>
        /// Most calls only queue movement in m_nextMoveOffset; a forced call, or the first one with
        /// setInitFirstPosDirectly, jumps straight to the target.
        /// </summary>
        protected void setPositionInner(Vector3 position, bool bForce = false)
        {
            GameFunction.filterPositionInSyncMode(ref position);
            curPos = this.getPosition();

            // Returns before initialization is marked, so a first request equal to the current
            // position leaves the flag false.
            if (curPos == position)
            {
                return;
            }

            offset = position - curPos;
            offset -= m_nextMoveOffset;

            // && binds tighter than ||, so this reads bForce or (direct first position and not yet
            // initialized).
            if (bForce || m_initFirstPosDirectly && !m_bPositionInitialized)
            {
                this.setPositionDirectly(position);

                if (!m_bPositionInitialized)
                {
                    m_bPositionInitialized = true;
                }

                return;
            }

            // The first queued move first writes the current position through setPositionDirectly,
            // so caches and listeners start in step before movement accumulates.
            if (!m_bPositionInitialized)
            {
                setPositionDirectly(curPos);
                m_bPositionInitialized = true;
            }

            GameFunction.filterPositionInSyncMode(ref offset);

            m_nextMoveOffset += offset;
        }

        /// <summary>
        /// Skips the move-lock and force-sync checks of setPosition and jumps straight to the
        /// target.
        /// </summary>
        public void setPositionForce(Vector3 position)
        {
            setPositionInner(position, true);
        }

        #endregion

        #region IActivityVisualController

        public GameObject getVisualObject()
        {
            return m_playerObject;
        }

        #endregion

        #region func

        public void turnOnForceSyncMode()
        {
            m_syncSignal.turnOn();
        }

        public void turnOffForceSyncMode()
        {
            m_syncSignal.turnOff();
        }

        public bool isForceSync()
        {
            return m_syncSignal.isOn();
        }

        /// <summary>
        /// The script is switched to sync mode with a locked animation frame only if it exists at
        /// this moment; otherwise only the signal changes.
        /// </summary>
        public void turnOnSyncFrameMode()
        {
            m_syncFrameSignal.turnOn();
            if (m_playerScript != null)
            {
                m_playerScript.setSyncMode(true);
                m_playerScript.lockAnimationFrame(true);
            }
        }

        public void turnOffSyncFrameMode()
        {
            m_syncFrameSignal.turnOff();
            if (m_playerScript != null)
            {
                m_playerScript.setSyncMode(false);
                m_playerScript.lockAnimationFrame(false);
            }
        }

        public bool isSyncFrame()
        {
            return m_syncFrameSignal.isOn();
        }

        public void setSyncAnimationBehavioreMap(Dictionary<int, RoleBehaviorXMLData> evts)
        {
            m_animationBehaviorMap = evts;
        }

        /// <summary>
        /// The data is pushed to the script now; gotoAndPlay pushes it again before each clip in
        /// sync-frame mode.
        /// </summary>
        public void setSyncAnimationBehaviorData(RoleBehaviorXMLData data, int loop)
        {
            m_animationBehaviorData = data;
            m_animationBehaviorDataLoop = loop;
            if (m_playerScript != null)
            {
                m_playerScript.setAnimationBehaviorData(m_animationBehaviorData, m_animationBehaviorDataLoop);
            }
        }

        /// <summary>
        /// A single stored record wins over the map for every id; with none, a map entry for the id
        /// is returned, else null.
        /// </summary>
        public RoleBehaviorXMLData getAnimationBehaviorData(int behaviorId)
        {
            if (m_animationBehaviorData != null)
            {
                return m_animationBehaviorData;
            }
            
            if(m_animationBehaviorMap != null && m_animationBehaviorMap.ContainsKey(behaviorId))
            {
                return m_animationBehaviorMap[behaviorId];
            }
            
            return null;
        }

        /// <summary>
        /// Returns the stored loop count whatever id is passed.
        /// </summary>
        public int getAnimationBehaviorDataLoop(int behaviorId)
        {
            return m_animationBehaviorDataLoop;
        }

        public int getCollideZ(int frame)
        {
            return 0;
        }

        public int getPlayerCollideZBySkill(int skill)
        {
            return 0;
        }

        public Rectangle2 getPlayerAttackRectBySkill(int skill)
        {
            return null;
        }

        public string getCurrentBehaviorName()
        {
            return m_sCurrentBehavior;
        }

        public int getCurrentBehavior()
        {
            return m_nCurrentAction;
        }

        /// <summary>
        /// Without a script this does nothing. A repeat of the current action is ignored unless
        /// restart is set, in which case stop clears the state so gotoAndPlay plays it again.
        /// </summary>
        public void doBehavior(int actionID, IActivityVisualControllerEventListener listener = null, bool restart = false, int loop = 1, bool keepEndFrame = false, float fActionTime = 0, bool bExceedNormalTime = false, bool reverse = false)
        {
            if ( null == m_playerScript )
            {
                return;
            }

            if (m_nCurrentAction == actionID)
            {
                if (restart)
                {
                    stop();
                }
                else
                {
                    return;
                }
            }

            // When checkBehaviorConfig holds the action, only its parameters are cached and
            // nothing plays; keepEndFrame is not among them.
            if (checkBehaviorConfig(actionID))
            {
                if (m_nextBehaviorData == null)
                {
                    m_nextBehaviorData = new BehaviorCacheData();
                }
                m_nextBehaviorData.update(actionID, listener, restart, loop, fActionTime, bExceedNormalTime, reverse);

                return;
            }

            clearBehaviorConfig(false);

            m_nCurrentAction = actionID;

            // These ids are forced to loop -1, so processLastFrame never stops them.
            if ( 
                actionID == 1 ||
                actionID == 2 ||
                actionID == 3 ||
                actionID == 1 ||
                actionID == 7 ||
                actionID == 0
                 )
            {
                loop = -1;
            }

            searchBehaviorConfig(m_nCurrentAction);


            // Weapon avatars are switched for the action before the clip starts.
            changeWeaponavatars(actionID, false);

            string behaviorName = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(actionID);

            // The listener is notified below even if the name is empty and gotoAndPlay returns
            // without playing.
            gotoAndPlay(behaviorName, loop, listener, fActionTime, bExceedNormalTime, reverse, restart);

            if (m_pListener != null)
            {
                m_pListener.onBehaviorStart(this, actionID);
            }
        }

        /// <summary>
        /// Unless forced, a request for a different config while a style-0 config runs is queued,
        /// and step 3 of the running config is executed instead. Otherwise an unknown id leaves
        /// everything unchanged; a known one starts at step 0, and a positive stepIndex runs that
        /// step at once.
        /// </summary>
        public void doBehaviorConfig(int configID, int stepIndex = -1, bool forced = false)
        {
            if (!forced &&  m_curBehaviorConfig != null && m_curBehaviorConfig.getId() != configID && m_curBehaviorConfig.getStyle() == 0)
            {
                if (m_nextBehaviorConfig == null)
                {
                    m_nextBehaviorConfig = new BehaviorConfigCacheData();
                }
                m_nextBehaviorConfig.update(configID, stepIndex);

                doBehaviorConfigDirectly(3);
                return;
            }

            BehaviorConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BEHAVIOR, configID) as BehaviorConfigData;
            if (config == null)
            {
                return;
            }

            m_curBehaviorConfig = config;
            m_curBehaviorStepIndex = 0;
            m_curBehaviorWaitTime = 0f;

            if (stepIndex > 0)
            {
                doBehaviorConfigDirectly(stepIndex);
            }
        }
        #endregion
    }
}
