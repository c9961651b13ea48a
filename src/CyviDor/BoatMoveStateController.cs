/*
 * Runs a player's boat or carrier movement state, in one of two modes. In parkour mode the carrier
 * gear values on PlayerDataMediator give the speed and tilt, and left or right input steers. In
 * sea mode the sea speed is used, and the heading is worked out from the camera and the held
 * direction. Direction input arrives through processKeyStateEventInner and can switch the state
 * on. While the state is active, updateStateInner calls tryUpdateBoatMove each frame to turn the
 * visual object and push the velocity, and updateLeaningState tilts the animation object. When the
 * state is entered with MoveParams, the base controller drives movement until a direction key is
 * held.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Movement state for boats and other carriers, built on the shared base move state.
    /// </summary>
    internal class BoatMoveStateController : BaseMoveStateController
    {
        /// <summary>
        /// Tracks which direction keys or joystick directions are held. isWalkState and the move
        /// direction in degrees are both read from it.
        /// </summary>
        protected DirectionKeyStateHelper m_directionKeyStateHelper;
        /// <summary>
        /// True after activation with MoveParams. It stays true until the next key event, and while
        /// it holds with no direction held, update and late update are handed to the base class.
        /// </summary>
        protected bool m_isParamControlMove;

        public BoatMoveStateController() : base(PlayerStateDefine.BOAT_MOVE)
        {
            m_isParamControlMove = false;

            m_directionKeyStateHelper = new DirectionKeyStateHelper();

            m_behaviors.Add(PlayerBehaviorDefine.RUN);
        }

        public override void setKeyIndex(int value)
        {
            base.setKeyIndex(value);
            // Keeps the helper's key index in step with the base, so both read the same input
            // slot.
            m_directionKeyStateHelper.setKeyIndex(value);
        }

        protected override Vector2 getSpeed()
        {
            // Sea-mode speed comes from getSeaSpeed in initBoatMove, and parkour speed comes from
            // the gear speed, so this value only reaches the base class paths.
            return m_activityDataMediator.getWalkSpeed();
        }

        protected override bool canTryEnterMyState()
        {
            if (base.canTryEnterMyState() == false)
            {
                return false;
            }

            return true;
        }

        protected override void doBehavior(int replaceBehavior = -1)
        {
            // Only a positive replacement goes to the base. The default -1 and a value of 0 both
            // play RUN.
            if (replaceBehavior > 0)
            {
                base.doBehavior(replaceBehavior);
                return;
            }

            m_activityVisualController.doBehavior(PlayerBehaviorDefine.RUN, null);
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            // Parameter-driven activation: the base class sets up the move from the params.
            if (parames is MoveParams)
            {
                m_isParamControlMove = true;

                return base.activeImmediatelyInner(parames);
            }

            m_isParamControlMove = false;

            // Key-driven activation: keep the current yaw, clear the speed, play RUN, then read
            // the carrier settings.
            m_curDirection = m_activityVisualController.getVisualObject().transform.rotation.eulerAngles.y;
            sp = 0;
            doBehavior();
            initBoatMove();
            return true;
        }

        protected bool isWalkState()
        {
            // True while any direction is held. Releasing all directions ends the state in
            // updateStateInner.
            return m_directionKeyStateHelper.existDirectionState();
        }

        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            // Input comes from the keyboard when allowed, otherwise from the on-screen joystick.
            if (GameCommonInfo.bCanUseKeyboard)
            {
                m_directionKeyStateHelper.processKeyStateEvent(activityKeyStateObjectManager);
            }
            else
            {
                m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();
            }

            // A key event means the player has taken over, so parameter-driven movement ends here
            // even if the state is already active; a held direction then starts boat movement.
            if (m_isParamControlMove && isWalkState() && isMyState())
            {
                doBehavior();
                initBoatMove();
            }
            m_isParamControlMove = false;
            // A held direction starts this state only when the mediator reports boat movement and
            // the state is not already active.
            if(isWalkState() && !isMyState() && PlayerDataMediator.isBoatMove(m_activityDataMediator))
            {
                activeImmediately();
            }
        }

        protected override void updateStateInner(float deltaTime)
        {
            if (isMyState())
            {
                // A parameter move with no key held keeps the base class movement running.
                if (m_isParamControlMove && !isWalkState())
                {
                    base.updateStateInner(deltaTime);
                    return;
                }

                // The velocity is cleared first, so a frame that deactivates leaves no leftover
                // speed.
                m_vSpeed = Vector3.zero;
                PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;

                // The joystick is polled every active frame, so its direction is current before
                // isWalkState is checked.
                m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();
                if (isWalkState())
                {
                    if (tryUpdateBoatMove(deltaTime))
                    {
                        return;
                    }
                }
                else
                {
                    // No direction held: leave the state. The deactivation routine starts the lean
                    // back to zero.
                    deactiveImmediately();
                }
            }
            else
            {
                // While inactive, the tilt keeps easing toward its target so the carrier can level
                // out after the state ends.
                updateLeaningState(deltaTime);
            }
        }

        /// <summary>
        /// x is the lean for one turn direction and y is the opposite, in degrees.
        /// </summary>
        public static readonly Vector2 DEFAULT_BOAT_LEAN_RANGE = new Vector2(15f, -15f);

        public const float DEFAULT_BOAT_ACC_TIME = 0.2f;
        public const float DEFAULT_BOAT_ROTATE_SPEED = 1f;
        public const float DEFAULT_BOAT_ROTATE_KEEP = 0.2f;
        /// <summary>
        /// Degrees left between the heading and its target at which the sea-mode turn counts as
        /// finished.
        /// </summary>
        public const float DEFAULT_BOAT_CAN_ROTATE_ANGLE_DIFF = 5f;

        public const float DEFAULT_BOAT_LEAN_SPEED = 5f;
        public const float DEFAULT_BOAT_LEAN_RECOVER_SPEED_SCALE = 2;

        /// <summary>
        /// Previous and current key direction in degrees, as returned by getMoveDir.
        /// </summary>
        private float m_keyDirLast;
        private float m_keyDir;
        /// <summary>
        /// True while the sea-mode heading is still turning toward m_boatDir. False means the slow
        /// keep rotation applies.
        /// </summary>
        private bool m_moving;
        private Vector3 speed = Vector3.zero;
        /// <summary>
        /// Seconds since initBoatMove. It is reset only there, so the speed ramp happens once per
        /// activation.
        /// </summary>
        private float m_boatAccTimeCount;
        private float m_boatRotateSpeed;
        private bool m_dirChanged;

        /// <summary>
        /// Lean state: when m_boatLeaning is true, m_boatCurrentLeanAngle moves toward
        /// m_boatDestLeanAngle.
        /// </summary>
        private bool m_boatLeaning;
        private float m_boatDestLeanAngle;
        private float m_boatCurrentLeanAngle;
        /// <summary>
        /// m_boatForward is the visual object's right axis, which this code treats as the hull's
        /// forward. m_boatDir is the heading the hull turns toward.
        /// </summary>
        private Vector3 m_boatForward = Vector3.zero;
        private Vector3 m_boatDir = Vector3.zero;
        private float m_boatLeanSpeed;
        private Vector2 m_boatLeanRange = Vector2.zero;
        private float m_boatLeanResumeRate = 1f;

        private float m_boatAccTime;
        private float m_boatRotSpeedMove;
        private float m_boatRotSpeedAcc;
        private float m_boatRotSpeedKeep;
        private float m_currentBoatRotMoveSpeed;
        /// <summary>
        /// +1, 0 or -1. Parkour sets it from left/right input, and the lean speed rules read it.
        /// </summary>
        private int m_rotateDir;

        private int m_carrierType;
        private bool m_isInParkour;
        private BoatModelConfigData m_editorCarrierConfig;

        /// <summary>
        /// Queued extra rotation in radians, used up bit by bit in parkour mode.
        /// </summary>
        private float m_boatAddRotateAngle;

        protected float m_fTotalLerpTime = 1f;
        protected Vector3 m_curSpeed = Vector3.right;
        protected float m_fTurnSpeed = 90.0f;

        protected float m_fLerpTime;

        protected float m_curDirection;
        protected float m_destDirection;

        protected Vector3 m_destSpeed;
        protected Vector3 m_startSpeed;

        protected bool m_bTurnEnd = false;

        private float m_fAngluarOffsetVelocity = 0f;
        private float m_fDestAngluarOffset = 0f;
        private float m_fCurAngluarOffset = 0f;

        protected void initBoatMove()
        {
            // The parkour flag is fixed at this point and cleared on deactivation, so the mode
            // cannot change while the state is active.
            m_isInParkour = m_activityDataMediator.isInParkour();
            if (m_isInParkour)
            {
                PlayerDataMediator playerDataMediator = m_activityDataMediator as PlayerDataMediator;
                m_carrierType = playerDataMediator.getCarrierGearsType();
                m_boatAccTime = m_activityDataMediator.getRoleData().getCarrierAccTime(m_carrierType);
                m_boatRotSpeedMove = m_activityDataMediator.getRoleData().getCarrierParkourRotSpeedMove(m_carrierType);
                m_boatRotSpeedAcc = m_activityDataMediator.getRoleData().getCarrierParkourRotSpeedAcc(m_carrierType);

                doBehavior();

                // Forcing UP as held keeps isWalkState true, so a parkour carrier keeps moving
                // without input.
                m_directionKeyStateHelper.setKeyState(ActivityKeyCodeDefine.KEYCODE_UP, true);
            }
            else
            {
                dir = m_directionKeyStateHelper.getMoveDir();
                // Example: sea speed (3,4) with speed scale 1 gives sp = 5.
                speed.x = m_activityDataMediator.getSeaSpeed().x * m_activityDataMediator.getSpeedScale();
                speed.z = m_activityDataMediator.getSeaSpeed().y * m_activityDataMediator.getSpeedScale();
                sp = Mathf.Sqrt(speed.x * speed.x + speed.z * speed.z);

                // The scene move type picks the boat or wingfoot carrier tables for every value
                // read below.
                m_carrierType = m_activityDataMediator.getSceneMoveType() == SeaBagConfigData.MOVE_WITH_BOAT? (int)CarrierType.CARRIER_BOAT : (int)CarrierType.CARRIER_WINGFOOT;
                m_boatLeanSpeed = m_activityDataMediator.getRoleData().getCarrierTiltSpeed(m_carrierType);
                // A symmetric range: +tilt for one side and -tilt for the other.
                m_boatLeanRange = new Vector2(m_activityDataMediator.getRoleData().getCarrierTilt(m_carrierType), -m_activityDataMediator.getRoleData().getCarrierTilt(m_carrierType));
                m_boatLeanResumeRate = m_activityDataMediator.getRoleData().getCarrierTiltResume(m_carrierType);

                m_boatAccTime = m_activityDataMediator.getRoleData().getCarrierAccTime(m_carrierType);
                m_boatRotSpeedMove = m_activityDataMediator.getRoleData().getCarrierRotSpeedMove(m_carrierType);
                // With zero acceleration, sea mode always turns at the full move speed.
                m_boatRotSpeedAcc = 0f;
                m_boatRotSpeedKeep = m_activityDataMediator.getRoleData().getCarrierRotSpeedKeep(m_carrierType);
                m_currentBoatRotMoveSpeed = m_boatRotSpeedMove;

                m_keyDir = m_directionKeyStateHelper.getMoveDir();
                m_keyDirLast = m_keyDir;
                m_boatAccTimeCount = 0;
                m_moving = true;

                calBoatDir();
            }
        }

        /// <summary>
        /// Maps m_keyDir to a horizontal world heading relative to the camera: 0 is camera forward,
        /// 90 is right, -90 is left and ±180 is back. In-between values rotate from the nearer
        /// axis. Example: 45 rotates camera forward 45 degrees toward camera right.
        /// </summary>
        protected void calBoatDir()
        {
            Vector3 camForward = Camera.main.transform.forward;
            camForward.y = 0;
            Vector3 camRight = Camera.main.transform.right;
            camRight.y = 0;
            Vector3 camRightBack = -camRight;
            Vector3 camBack = -camForward;

            m_boatDir = camForward;
            // Exact matches for the main directions are handled first, and everything else falls
            // into the range branches.
            if (m_keyDir == 90f)
            {
                m_boatDir = camRight;
            }
            else if (m_keyDir == -90f)
            {
                m_boatDir = -camRight;
            }
            else if (m_keyDir == 180f || m_keyDir == -180f)
            {
                m_boatDir = -camForward;
            }
            else if (m_keyDir > 90f)
            {
                m_boatDir = Vector3.RotateTowards(camRight, camBack, (m_keyDir - 90) * Mathf.Deg2Rad, 0);
            }
            else if (m_keyDir > 0f)
            {
                m_boatDir = Vector3.RotateTowards(camForward, camRight, m_keyDir * Mathf.Deg2Rad, 0);
            }
            else if (m_keyDir < -90f)
            {
                // Example: -135 gives -(-135+90) = 45 degrees from the left axis toward the back.
                m_boatDir = Vector3.RotateTowards(camRightBack, camBack, -(m_keyDir - (0 - 90)) * Mathf.Deg2Rad, 0);
            }
            else if (m_keyDir < 0)
            {
                m_boatDir = Vector3.RotateTowards(camForward, camRightBack, (-m_keyDir) * Mathf.Deg2Rad, 0);
            }
            // Keeps the heading flat so turning never pitches the hull.
            m_boatDir.y = 0f;
        }

        float dir;
        Vector3 destspeed;
        /// <summary>
        /// sp is the speed magnitude: set in initBoatMove for sea mode and recomputed each frame in
        /// parkour mode.
        /// </summary>
        float sp;
        /// <summary>
        /// Applies one frame of carrier movement and lean, and always returns true. In parkour mode
        /// input picks a steering side. In sea mode the hull turns toward a camera-relative heading
        /// and then drifts by the keep rotation.
        /// </summary>
        protected bool tryUpdateBoatMove(float deltaTime)
        {
            dir = m_directionKeyStateHelper.getMoveDir();
            PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
            if (m_isInParkour)
            {
                // A direction of 0 or 180 means no steering: the lean goes back to 0 and rotation
                // stops.
                if (dir != 0 && dir != 180)
                {
                    // A negative direction steers with m_rotateDir = 1 and leans to +tilt.
                    // Switching from another side sets m_dirChanged so the rotation speed starts
                    // again from zero.
                    if (dir < 0)
                    {
                        if (m_rotateDir <= 0)
                        {
                            m_dirChanged = true;

                            m_boatLeaning = true;
                            m_boatDestLeanAngle = playerDataMediator.getCarrierGearsTilt();
                        }
                        else if (m_boatDestLeanAngle != playerDataMediator.getCarrierGearsTilt())
                        {
                            m_boatLeaning = true;
                            m_boatDestLeanAngle = playerDataMediator.getCarrierGearsTilt();
                        }
                        m_rotateDir = 1;
                    }
                    else
                    {
                        // A positive direction mirrors the case above: m_rotateDir = -1 and the
                        // lean goes to -tilt.
                        if (m_rotateDir >= 0)
                        {
                            m_dirChanged = true;

                            m_boatDestLeanAngle = - playerDataMediator.getCarrierGearsTilt();
                            m_boatLeaning = true;
                        }
                        else if (m_boatDestLeanAngle != -playerDataMediator.getCarrierGearsTilt())
                        {
                            m_boatDestLeanAngle = -playerDataMediator.getCarrierGearsTilt();
                            m_boatLeaning = true;
                        }
                        m_rotateDir = -1;
                    }
                }
                else
                {
                    if (m_boatDestLeanAngle != 0)
                    {
                        m_boatLeaning = true;
                        m_boatDestLeanAngle = 0;
                    }
                    m_rotateDir = 0;
                }

                m_boatForward = m_activityVisualController.getVisualObject().transform.right;

                // Flags are cleared each frame and set again below only on frames that actually
                // rotate.
                playerDataMediator.setBoatParamMove(false);
                playerDataMediator.setBoatStateIsDirty(false);
                playerDataMediator.setAngularVelocity(0);

                if (m_dirChanged)
                {
                    m_dirChanged = false;
                    // On the frame the side changes, the rotation speed drops to zero and no turn
                    // is applied, so the acceleration branch builds it up again.
                    m_currentBoatRotMoveSpeed = 0;
                }
                else
                {
                    if (playerDataMediator.getCarrierNeedRotateOnNext())
                    {
                        // A queued rotation angle is converted to radians and then consumed at the
                        // per-frame rotate step until it reaches zero.
                        m_boatAddRotateAngle = playerDataMediator.getCarrierNextRotateAngle() * Mathf.Deg2Rad;
                        playerDataMediator.clearCarrierNextRotateAngle();
                    }
                    if (m_boatAddRotateAngle != 0)
                    {
                        m_rotateDir = m_boatAddRotateAngle < 0? -1 : 1;
                        // The right axis is rotated toward transform.forward or its reverse, which
                        // yaws the hull toward the chosen side.
                        m_boatDir = m_activityVisualController.getVisualObject().transform.forward * m_rotateDir;
                        m_boatRotateSpeed = m_boatRotSpeedMove * deltaTime;
                        m_boatForward = Vector3.RotateTowards(m_boatForward, m_boatDir, m_boatRotateSpeed, 0f);
                        m_activityVisualController.getVisualObject().transform.right = m_boatForward;
                        // The same radian step is used for RotateTowards and for using up the
                        // queue. Example: 30 degrees is about 0.524 rad, and at 2 rad/s and 60 fps
                        // it takes about 16 frames.
                        m_boatAddRotateAngle = Mathf.MoveTowards(m_boatAddRotateAngle, 0, m_boatRotateSpeed);

                        playerDataMediator.setBoatStateIsDirty(true);
                        playerDataMediator.setBoatForward(m_boatForward);
                        playerDataMediator.setAngularVelocity(0f);
                    }
                    else if (m_rotateDir != 0)
                    {
                        if (m_boatRotSpeedAcc > 0)
                        {
                            // Rotation speed rises toward m_boatRotSpeedMove at m_boatRotSpeedAcc
                            // per second.
                            m_currentBoatRotMoveSpeed = Mathf.MoveTowards(m_currentBoatRotMoveSpeed, m_boatRotSpeedMove, m_boatRotSpeedAcc * deltaTime);
                            m_boatRotateSpeed = m_currentBoatRotMoveSpeed * deltaTime;
                        }
                        else
                        {
                            m_boatRotateSpeed = m_boatRotSpeedMove * deltaTime;
                        }

                        m_boatDir = m_activityVisualController.getVisualObject().transform.forward * m_rotateDir;
                        m_boatForward = Vector3.RotateTowards(m_boatForward, m_boatDir, m_boatRotateSpeed, 0f);
                        m_activityVisualController.getVisualObject().transform.right = m_boatForward;

                        playerDataMediator.setBoatStateIsDirty(true);
                        playerDataMediator.setBoatForward(m_boatForward);
                        playerDataMediator.setAngularVelocity(0f);
                    }
                }

                // A negative gear speed reverses the direction, because sp below is always
                // non-negative. setBoatForward above already holds the value from before this
                // flip.
                if (playerDataMediator.getCarrierGearsSpeed() < 0)
                {
                    m_boatForward = -m_boatForward;
                }

                // sp works out to sqrt(2) times the gear speed's size. Example: a gear speed of 4
                // gives about 5.66.
                speed.x = playerDataMediator.getCarrierGearsSpeed();
                speed.z = playerDataMediator.getCarrierGearsSpeed();
                sp = Mathf.Sqrt(speed.x * speed.x + speed.z * speed.z);

                m_vSpeed = sp * m_boatForward;
                playerDataMediator.updateVelocity(this, m_vSpeed);
            }
            else
            {
                // Changes in direction under 1 degree are ignored, so joystick jitter does not
                // restart the turn.
                if (Mathf.Abs(m_keyDir - dir) >= 1)
                {
                    m_keyDirLast = m_keyDir;
                    m_keyDir = dir;
                    if(m_keyDir != m_keyDirLast)
                    {
                        m_moving = true;
                        calBoatDir();
                    }
                }

                // With an acceleration time of 0 the step is infinite for a positive sp, and
                // MoveTowards returns full speed at once.
                m_boatAccTimeCount += deltaTime;
                m_boatForward = m_activityVisualController.getVisualObject().transform.right;

                // Speed ramps linearly from 0 to sp over accTime. Example: sp 6, accTime 0.2,
                // after 0.1s gives 3.
                m_vSpeed = m_boatForward * Mathf.MoveTowards(0, sp, sp * m_boatAccTimeCount / m_boatAccTime);
                playerDataMediator.updateVelocity(this, m_vSpeed);

                playerDataMediator.setBoatParamMove(false);
                playerDataMediator.setBoatStateIsDirty(false);
                playerDataMediator.setAngularVelocity(0);

                // Turning phase: the right axis rotates toward m_boatDir at m_boatRotSpeedMove
                // radians per second.
                if (m_moving)
                {
                    m_boatRotateSpeed = m_boatRotSpeedMove * deltaTime;
                    Vector3 currentForward = m_activityVisualController.getVisualObject().transform.right;
                    Vector3 nextForward = Vector3.RotateTowards(currentForward, m_boatDir, m_boatRotateSpeed, 0);
                    m_activityVisualController.getVisualObject().transform.right = nextForward;

                    // The sign of the cross product's y shows which way the hull turned this
                    // frame, and that picks which end of the lean range to use.
                    Vector3 crossVector = Vector3.Cross(currentForward, nextForward);
                    if (crossVector.y > 0)
                    {
                        // The lean is scaled by the direction. Example: dir 90 with a lean range y
                        // of -15 gives -15 * 90 / 90 = -15.
                        m_boatDestLeanAngle = m_boatLeanRange.y * (180 - dir)/90;
                        m_boatLeaning = true;
                    }
                    else if (crossVector.y < 0)
                    {
                        // Example: dir -90 with a lean range x of 15 gives 15 * 90 / 90 = 15.
                        m_boatDestLeanAngle = m_boatLeanRange.x * (Mathf.Abs(-180 - dir))/90;
                        m_boatLeaning = true;
                    }

                    // Once the heading is within the threshold, turning ends, the lean heads back
                    // to 0 and keep rotation takes over.
                    float angleDiff = Mathf.Abs(Vector3.Angle(nextForward, m_boatDir));
                    if (angleDiff <= DEFAULT_BOAT_CAN_ROTATE_ANGLE_DIFF)
                    {
                        m_moving = false;
                        m_boatDestLeanAngle = 0;
                        m_boatLeaning = true;
                    }
                }
                else
                {
                    // Keep rotation in degrees per second is m_keyDir times m_boatRotSpeedKeep.
                    // Example: 90 * 0.2 gives 18 degrees per second, and forward input (0) gives
                    // none.
                    m_boatRotateSpeed = m_keyDir * deltaTime * m_boatRotSpeedKeep;
                    m_activityVisualController.getVisualObject().transform.Rotate(Vector3.up, m_boatRotateSpeed);

                    playerDataMediator.setBoatStateIsDirty(true);
                    playerDataMediator.setBoatForward(m_activityVisualController.getVisualObject().transform.right);
                    playerDataMediator.setAngularVelocity(m_keyDir);
                }
            }

            // The lean is advanced every active frame in both modes.
            updateLeaningState(deltaTime);
            return true;
        }

        /// <summary>
        /// Moves the lean toward its target by tilt speed * deltaTime per frame. The resume factor
        /// is applied when centering, or when the current lean is on the side opposite the
        /// steering. Example: tilt speed 5, dt 0.1 and resume 2 give a 1 degree step.
        /// </summary>
        protected void updateLeaningState(float deltaTime)
        {
            if (m_boatLeaning)
            {
                PlayerDataMediator playerDataMediator = m_activityDataMediator as PlayerDataMediator;
                float speed = 0;
                if (m_isInParkour)
                {
                    speed = playerDataMediator.getCarrierGearsTiltSpeed() * deltaTime;
                    if (m_rotateDir == 0)
                    {
                        speed *= playerDataMediator.getCarrierGearsTiltResume();
                    }
                    else if (m_rotateDir > 0)
                    {
                        if (m_boatCurrentLeanAngle < 0)
                        {
                            speed *= playerDataMediator.getCarrierGearsTiltResume();
                        }
                    }
                    else
                    {
                        if (m_boatCurrentLeanAngle > 0)
                        {
                            speed *= playerDataMediator.getCarrierGearsTiltResume();
                        }
                    }
                }
                else
                {
                    speed = m_boatLeanSpeed * deltaTime;
                    if (m_rotateDir == 0)
                    {
                        speed *= m_boatLeanResumeRate;
                    }
                    else if (m_rotateDir > 0)
                    {
                        if (m_boatCurrentLeanAngle < 0)
                        {
                            speed *= m_boatLeanResumeRate;
                        }
                    }
                    else
                    {
                        if (m_boatCurrentLeanAngle > 0)
                        {
                            speed *= m_boatLeanResumeRate;
                        }
                    }
                }
                m_boatCurrentLeanAngle = Mathf.MoveTowards(m_boatCurrentLeanAngle, m_boatDestLeanAngle, speed);

                // The lean is written as the animation object's local roll, separate from the
                // visual object's yaw.
                Vector3 angles = m_activityVisualController.getAnimationObject().transform.localEulerAngles;
                angles.z = m_boatCurrentLeanAngle;
                m_activityVisualController.getAnimationObject().transform.localEulerAngles = angles;

                // MoveTowards returns the exact target once within one step, so this equality test
                // does end the lean.
                if (m_boatCurrentLeanAngle == m_boatDestLeanAngle)
                {
                    m_boatLeaning = false;
                }
            }
        }

        public override void lateUpdateStateInner(float deltaTime)
        {
            if (isMyState())
            {
                // Late update is handed to the base only for a parameter move with no direction
                // held.
                if (m_isParamControlMove && !isWalkState())
                {
                    base.lateUpdateStateInner(deltaTime);
                    return;
                }
            }
        }

        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
            // Clears the rotation reported to the mediator so nothing else sees the boat still
            // turning.
            playerDataMediator.setAngularVelocity(0);
            playerDataMediator.setBoatStateIsDirty(false);
            m_startSpeed = Vector3.zero;
            m_destSpeed = Vector3.zero;
            if (!m_isInParkour)
            {
                m_rotateDir = 0;
                // If the lean has already settled, a leaning pass is started only when there is
                // still a tilt to undo.
                if (m_boatLeaning == false)
                {
                    m_boatLeaning = (m_boatDestLeanAngle != 0);
                }
                m_boatDestLeanAngle = 0;
            }
            // Cleared so the next initBoatMove reads the parkour flag again.
            m_isInParkour = false;
            return base.deactiveImmediatelyInner(parames);
        }
    }
}
