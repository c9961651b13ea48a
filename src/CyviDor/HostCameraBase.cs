/*
 * Drives a scene camera that tracks a player host, or a replacement object, on top of
 * TargetCameraBase. The base class asks this class for the current rotation, distance, offset and
 * FOV through the *InLogic overrides. These come either from the "current default" values, which
 * scene regions and subclasses may change, or from the vFollow* values while follow state is on.
 * Each position update checks which control region holds the target and applies that region's
 * camera region, jump setting and background colour. Follow state is entered or left either
 * directly or through the Ready and Back tween phases. Afterwards updateExtra places the audio
 * listener.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class HostCameraBase : TargetCameraBase
    {
        /// <summary>
        /// Objects switched on and off together by showInnerEffects and hideInnerEffects; each
        /// entry is assumed to be non-null.
        /// </summary>
        public List<GameObject> innerEffects = new List<GameObject>();

        [HideInInspector]
        public Vector3 m_vDefaultOffset = Vector3.zero;

        [HideInInspector]
        public Color m_vDefaultColor = Color.black;

        [HideInInspector]
        public bool customDefaultValues;

        protected Camera m_camera;

        [HideInInspector]
        public Vector3 m_vDefaultRotation;
        [HideInInspector]
        public float m_vDefaultDistance;
        [HideInInspector]
        public float m_vDefaultFOV;

        /// <summary>
        /// Follow-state pose. Only the pitch (x) of vFollowRotation is used as given; yaw and roll
        /// are taken from the host's visual each time.
        /// </summary>
        public Vector3 vFollowRotation = Vector3.zero;
        public float vFollowDistance = 0f;
        public Vector3 vFollowOffset = Vector3.zero;
        public float vFollowRotationSpeed = 50.0f;
        /// <summary>
        /// Added to m_followRotationSpeed on every boat-rotation step until it reaches
        /// vFollowRotationSpeed, so with the defaults (1 per step, cap 50) the turn rate ramps from
        /// 0 to 50 in 50 steps.
        /// </summary>
        public float vFollowRotationSpeedAccelerated = 1.0f;

        protected IPlayer m_host;

        private Vector3 m_vCurrentDefaultRotation;
        private float m_vCurrentDefaultDistance;
        private Vector3 m_vCurrentDefaultOffset = Vector3.zero;
        protected float m_vCurrentDefaultFOV;

        protected List<SceneRegionData> m_ctrlRegions;
        protected SceneRegionData m_currentRegion;
        protected bool m_ignoreRegions = false;

        /// <summary>
        /// Static, so it is shared by every camera instance: when set, the audio listener stays on
        /// the host even while the camera is moving.
        /// </summary>
        public static bool keepAudioFollowHost = false;

        /// <summary>
        /// Guards initCamera so that calls from both Awake and Start, and its own call to
        /// onStartInner, run the setup only once.
        /// </summary>
        private bool m_initialized;

        private GameObject m_replaceTarget;
        private float m_replaceTargetHeight;

        /// <summary>
        /// Reused one-element list for the single-region setupCamera overload. The same list object
        /// ends up in m_ctrlRegions, so a later call with a region replaces the contents an earlier
        /// setup stored.
        /// </summary>
        private List<SceneRegionData> m_tmpRegions;

        private bool m_needKeepFaceCamera;
        private bool m_followState;
        /// <summary>
        /// Ready marks a pending tween into follow state and Back marks a pending tween out of it;
        /// updatePositionInner clears each flag once the matching state is reached.
        /// </summary>
        private bool m_followStateReady;
        private bool m_followStateBack;
        /// <summary>
        /// Helper transform placed at the host and turned towards the boat forward; its yaw is the
        /// heading the follow camera turns towards.
        /// </summary>
        private Transform m_followAgent;
        /// <summary>
        /// Current turn rate, ramped up while the boat state is dirty and dropped to 0 otherwise.
        /// </summary>
        private float m_followRotationSpeed;

        public GameCommonInfo.MachineLevel m_nFastBloomLevel = GameCommonInfo.MachineLevel.HIGH;

        private bool m_bCameraEffect = true;

        protected override void onAwakeInner()
        {
            initCamera();
        }

        protected override void onStartInner()
        {
            initCamera();
        }

        public void showInnerEffects()
        {
            int count = innerEffects.Count;
            if (count <= 0)
            {
                return;
            }
            for (int i = 0; i < count; ++i)
            {
                innerEffects[i].SetActive(true);
            }
        }

        public void hideInnerEffects()
        {
            int count = innerEffects.Count;
            if (count <= 0)
            {
                return;
            }
            for (int i = 0; i < count; ++i)
            {
                innerEffects[i].SetActive(false);
            }
        }

        protected virtual void initCamera()
        {
            // initCamera calls onStartInner at its end, and the override here calls initCamera
            // again, so this early return also ends that loop.
            if (m_initialized)
            {
                return;
            }
            m_initialized = true;
            m_camera = GetComponent<Camera>();
            m_vDefaultColor = m_camera.backgroundColor;
            // With custom defaults the inspector rotation wins; otherwise the scene pose of the
            // transform becomes the baseline.
            if (!customDefaultValues) {
                m_vDefaultRotation = transform.eulerAngles;
            }

            m_vCurrentDefaultRotation = m_vDefaultRotation;
            setCurrentRotation(m_vCurrentDefaultRotation);

            m_vCurrentDefaultOffset = m_vDefaultOffset;
            setCurrentOffset(m_vCurrentDefaultOffset);

            m_vDefaultFOV = this.getThisCameraFOV();
            m_vCurrentDefaultFOV = m_vDefaultFOV;
            setCurrentFOV(m_vCurrentDefaultFOV);

            // 强制设置为垂直关闭
            QualitySettings.vSyncCount = 0;
            // 设置低级别画质
            QualitySettings.SetQualityLevel(0);
            // The enum values are ordered, so with the default HIGH threshold any lower machine
            // level loses the bloom and overlay effects.
            if(GameCommonInfo.nMachineLevel < m_nFastBloomLevel)
            {
                turnoffCameraEffect();
            }

            onStartInner();
        }

        public void turnoffCameraEffect()
        {
            // Either component may be absent; only the ones present are disabled, and the flag is
            // cleared in every case.
            FastBloom fastBloom = GetComponent<FastBloom>();
            if (null != fastBloom)
            {
                fastBloom.enabled = false;
            }
            ScreenOverlay overlay = GetComponent<ScreenOverlay>();
            if( null != overlay )
            {
                overlay.enabled = false;
            }
            m_bCameraEffect = false;
        }

        public bool isCameraEffectOn()
        {
            return m_bCameraEffect;
        }

        public override GameObject target
        {
            get
            {
                // Priority: an explicit replacement object, then the host's visual, then whatever
                // the base class holds. The setter is empty, so assigning target has no effect
                // here.
                if (m_replaceTarget != null)
                {
                    return m_replaceTarget;
                }
                if (m_host != null)
                {
                    return m_host.getVisualObject();
                }
                return base.target;
            }
            set
            {
            }
        }

        public override float targetHeight { get
            {
                // Same priority as target: the replacement height must be set separately through
                // setReplaceTargetHeight, otherwise it stays 0 after setupCamera.
                if (m_replaceTarget != null)
                {
                    return m_replaceTargetHeight;
                }
                if (m_host != null)
                {
                    return m_host.getPlayerHeight();
                }
                return base.targetHeight;
            }
            set
            {
            }
        }

        protected override float getDummyTweenDownSpeed()
        {
            // While the host itself is followed and falling, the camera moves down at least as
            // fast as the fall. For example, with a base speed 5 and vertical velocity -12 it
            // returns 12, and with velocity -3 it returns 5.
            if ((null == m_replaceTarget) && (null != m_host))
            {
                float vy = m_host.getFighter().getPlayerDataMediator().getVelocity().y;
                if (vy < 0.0f)
                {
                    return Mathf.Max(base.getDummyTweenDownSpeed(), -vy);
                }
            }

            return base.getDummyTweenDownSpeed();
        }

        public override bool getTargetIsGrounded()
        {
            if (m_host != null)
            {
                return m_host.getFighter().isGrounded();
            }
            return base.getTargetIsGrounded();
        }

        /// <summary>
        /// Setup order matters: the host and regions are set first so getTargetPosition sees the
        /// new host. Then the default distance and FOV baselines are copied into the current
        /// defaults before resetCurrentDistance and resetCurrentFOV apply them. The subclass hook
        /// runs last so its values override these.
        /// </summary>
        public void setupCamera(IPlayer host, List<SceneRegionData> regions, BaseCopyConfigData config)
        {
            m_host = host;

            m_ctrlRegions = regions;
            m_currentRegion = null;

            m_replaceTarget = null;
            m_replaceTargetHeight = 0.0f;

            // 在setupCameraInner确定fov, 重新设置current数据。
            if ((m_host != null) && (!customDefaultValues))
            {
                // The baseline distance is the actual straight-line distance from the new target
                // to where the camera stands at setup time.
                m_vDefaultDistance = Vector3.Distance(getTargetPosition(), transform.position);
            }
            m_vDefaultFOV = this.getThisCameraFOV();
            resetCurrentDefaultDistance();
            resetCurrentDistance();
            resetCurrentDefaultFOV();
            resetCurrentFOV();

            setupCameraInner(config);
            checkRealTimeVals();
        }

        public void setupCamera(IPlayer host, BaseCopyConfigData config, SceneRegionData region)
        {
            // A null region means no control regions at all, not an empty list.
            if (region != null)
            {
                if (m_tmpRegions == null)
                {
                    m_tmpRegions = new List<SceneRegionData>();
                }
                else
                {
                    m_tmpRegions.Clear();
                }
                m_tmpRegions.Add(region);
                setupCamera(host, m_tmpRegions, config);
            }
            else
            {
                setupCamera(host, null, config);
            }
        }

        public void setupCamera(IPlayer host, BaseCopyConfigData config)
        {
            setupCamera(host, null, config);
        }

        public void setHost(IPlayer host)
        {
            m_host = host;
        }

        public GameObject getReplaceTarget()
        {
            return m_replaceTarget;
        }

        public void setReplaceTarget(GameObject value)
        {
            m_replaceTarget = value;
        }

        public void setReplaceTargetHeight(float value)
        {
            m_replaceTargetHeight = value;
        }

        public void unsetupCamera()
        {
            // The inner step runs while m_host is still set, because deactiveKeepFaceCamera needs
            // the host to switch its face-camera mode back off.
            unsetupCameraInner();
            m_host = null;
        }

        protected virtual void unsetupCameraInner()
        {
            deactiveKeepFaceCamera();
        }

        public void setCameraCtrlRegion(List<SceneRegionData> regions)
        {
            // Leaving the old region first clears its camera region and restores the default
            // background colour before the new list takes effect.
            if (m_currentRegion != null)
            {
                onCheckRegionEnd(true);
                m_currentRegion = null;
            }
            m_ctrlRegions = regions;
        }

        public void resetCamera()
        {
            // In follow state the camera is set from the host's visual: yaw is the visual yaw plus
            // 90 and roll is the visual roll. For example, a visual yaw of 30 gives a camera yaw
            // of 120. Without a host or visual, the yaw is 90 and the roll is 0.
            if (m_followState)
            {
                if (m_followAgent == null)
                {
                    m_followAgent = NGUITools.AddChild(null).transform;
                    m_followAgent.name = "CameraFollowAgent";
                }

                Vector3 vCurrentRot = vFollowRotation;
                Vector3 visualRotation = Vector3.zero;
                if (m_host != null && m_host.getVisualObject() != null)
                {
                    m_followAgent.transform.position = m_host.getVisualObject().transform.position;
                    m_followAgent.transform.forward = m_host.getVisualObject().transform.right;
                    visualRotation = m_host.getVisualObject().transform.eulerAngles;
                }
                visualRotation.y += 90.0f;
                vCurrentRot.y = visualRotation.y;
                vCurrentRot.z = visualRotation.z;
                setCurrentRotation(vCurrentRot);
                setCurrentDistance(vFollowDistance);
                setCurrentOffset(vFollowOffset);

                startFollow(0.0f, false);
            }
            else
            {
                // Outside follow state the pose comes from the region holding the target, or falls
                // back to the current defaults when none does; UpdateForce is then called to apply
                // it.
                if (m_currentRegion == null)
                {
                    searchCurrentRegion();
                }
                if (m_currentRegion != null)
                {
                    onInRegionNow();
                }
                else
                {
                    resetCurrentRotation();
                    resetCurrentDistance();
                    resetCurrentOffset();
                    resetCurrentFOV();
                }
                UpdateForce();
            }
        }

        public void setCurrentSceneRegion(SceneRegionData region)
        {
            // Unlike onInRegionNow, this sets the region directly, ignores m_ignoreRegions and
            // leaves the background colour unchanged.
            m_currentRegion = region;
            if (region == null)
            {
                setCurrentCameraRegion(null);
                ApplicationControllerCenter.getInstance().terrainApplicationController().updateBigSkillJumpZ(false, 0.0f);
            }
            else
            {
                setCurrentCameraRegion(region.bindCameraRegion);
                ApplicationControllerCenter.getInstance().terrainApplicationController().updateBigSkillJumpZ(region.useBindBigSkillJumpZ, region.bindBigSkillJumpZ);
            }
        }
        public SceneRegionData getCurrentSceneRegion()
        {
            return m_currentRegion;
        }

        protected override bool needUpdateTargetPos()
        {
            // While following, the base class is told not to refresh the target position.
            // Otherwise it refreshes during the global showtime state or while the host is in
            // DO_BEHAVIOUR.
            if (m_followState)
            {
                return false;
            }

            if (GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.PLAYER_SHOWTIME) > 0)
            {
                return true;
            }
            if (m_host != null)
            {
                return m_host.getFighter().getState() == PlayerStateDefine.DO_BEHAVIOUR;
            }
            return false;
        }

        protected override bool needUpdateTargetPosSmoothly()
        {
            // Smooth target tracking is forced on whenever the host is on the ground; in the air
            // the base class decides.
            if (m_host == null)
            {
                return false;
            }
            if (m_host.getFighter().isGrounded())
            {
                return true;
            }
            return base.needUpdateTargetPosSmoothly();
        }

        // sub-class has different setup rules
        protected virtual void setupCameraInner(BaseCopyConfigData config)
        {

        }

        /// <summary>
        /// The resetCurrent* methods apply the current default values to the live camera pose; the
        /// resetCurrentDefault* methods below only restore the stored defaults from the baselines.
        /// </summary>
        public void resetCurrentDistance()
        {
            setCurrentDistance(m_vCurrentDefaultDistance);
        }

        public void resetCurrentRotation()
        {
            setCurrentRotation(m_vCurrentDefaultRotation);
        }

        public void resetCurrentOffset()
        {
            setCurrentOffset(m_vCurrentDefaultOffset);
        }

        public void resetCurrentFOV()
        {
            setCurrentFOV(m_vCurrentDefaultFOV);
        }

        public float getCurrentDefaultDistance()
        {
            return m_vCurrentDefaultDistance;
        }

        public Vector3 getCurrentDefaultRotation()
        {
            return m_vCurrentDefaultRotation;
        }

        public Vector3 getCurrentDefaultOffset()
        {
            return m_vCurrentDefaultOffset;
        }

        public float getCurrentDefaultFOV()
        {
            return m_vCurrentDefaultFOV;
        }

        public void resetCurrentDefaultDistance()
        {
            m_vCurrentDefaultDistance = m_vDefaultDistance;
        }

        /// <summary>
        /// Rotation is the only default reset that also writes the transform at once; distance,
        /// offset and FOV wait for a resetCurrent* or update call.
        /// </summary>
        public void resetCurrentDefaultRotation()
        {
            m_vCurrentDefaultRotation = m_vDefaultRotation;
            transform.eulerAngles = m_vCurrentDefaultRotation;
        }

        public void resetCurrentDefaultOffset()
        {
            m_vCurrentDefaultOffset = m_vDefaultOffset;
        }

        public void resetCurrentDefaultFOV()
        {
            m_vCurrentDefaultFOV = m_vDefaultFOV;
        }

        public void setCurrentDefaultDistance(float value)
        {
            m_vCurrentDefaultDistance = value;
        }

        /// <summary>
        /// With apply false, only the stored default changes and the transform keeps its rotation
        /// until the next reset or update.
        /// </summary>
        public void setCurrentDefaultRotation(Vector3 value, bool apply = true)
        {
            m_vCurrentDefaultRotation = value;
            if (apply)
            {
                transform.eulerAngles = m_vCurrentDefaultRotation;
            }
        }

        public void setCurrentDefaultOffset(Vector3 value)
        {
            m_vCurrentDefaultOffset = value;
        }

        public void setCurrentDefaultFOV(float value, bool apply = true)
        {
            m_vCurrentDefaultFOV = value;
            if (apply)
            {
                setThisCameraFOV(m_vCurrentDefaultFOV);
            }
        }

        public void setIgnoreRegions(bool value)
        {
            m_ignoreRegions = value;
        }

        public void activeKeepFaceCamera()
        {
            // Idempotent: a second activate does nothing, so the host's face-camera yaw is only
            // set up once per activation.
            if (m_needKeepFaceCamera)
            {
                return;
            }

            m_needKeepFaceCamera = true;
            if (m_host != null)
            {
                // The host is given the camera's live yaw; updatePositionInner refreshes it every
                // frame while the flag is on.
                m_host.setKeepFaceCamera(true, getRealTimeRotation().y);
                m_host.getFighter().getPlayerSprite().setFreeTurn(true);
            }
        }

        public void deactiveKeepFaceCamera()
        {
            if (!m_needKeepFaceCamera)
            {
                return;
            }

            m_needKeepFaceCamera = false;
            if (m_host != null)
            {
                m_host.setKeepFaceCamera(false, 0.0f);
                m_host.getFighter().getPlayerSprite().setFreeTurn(false);
            }
        }

        public void activeFollowState(bool updateCamera = true)
        {
            // Entering follow state cancels any pending Back tween and places the agent at the
            // host's visual with its forward along the visual's right side. This call needs a host
            // with a visual object.
            if (m_followState)
            {
                return;
            }

            m_followState = true;

            if (m_followStateBack)
            {
                m_followStateBack = false;
                stopFollow();
            }

            if (m_followAgent == null)
            {
                m_followAgent = NGUITools.AddChild(null).transform;
                m_followAgent.name = "CameraFollowAgent";
            }
            m_followAgent.transform.position = m_host.getVisualObject().transform.position;
            m_followAgent.transform.forward = m_host.getVisualObject().transform.right;

            // After a Ready tween, the camera is already on its follow pose, so the pose is not
            // set again.
            if (m_followStateReady)
            {
                return;
            }

            Vector3 vCurrentRot = vFollowRotation;
            Vector3 visualRotation = m_host.getVisualObject().transform.eulerAngles;
            visualRotation.y += 90.0f;
            vCurrentRot.y = visualRotation.y;
            vCurrentRot.z = visualRotation.z;
            setCurrentRotation(vCurrentRot);
            setCurrentDistance(vFollowDistance);
            setCurrentOffset(vFollowOffset);
            setCurrentFOV(getCurrentDefaultFOV());

            if (updateCamera)
            {
                startFollow(0.0f, false);
            }
        }

        public void deactiveFollowState(bool updateCamera = true)
        {
            if (!m_followState)
            {
                return;
            }

            m_followState = false;

            // A pending Ready tween is stopped when leaving follow state. After a Back tween,
            // startFollowStateBack has already set the default pose, so this returns early.
            if (m_followStateReady)
            {
                m_followStateReady = false;
                stopFollow();
            }

            if (m_followStateBack)
            {
                return;
            }

            setCurrentRotation(m_vDefaultRotation);
            setCurrentDistance(m_vDefaultDistance);
            setCurrentOffset(vFollowOffset);
            setCurrentFOV(getCurrentDefaultFOV());

            if (updateCamera)
            {
                startFollow(0.0f, false);
            }
        }

        public void startFollowStateReady(Vector3 hostRotation, Vector3 targetPos)
        {
            // Only starts from outside follow state and only once per approach; activeFollowState
            // or an update in follow state clears the Ready flag.
            if (m_followState)
            {
                return;
            }

            if (m_followStateReady)
            {
                return;
            }

            m_followStateReady = true;

            // Builds the same follow rotation as activeFollowState but from the given host
            // rotation, then computes the camera position around targetPos at the follow distance
            // and moves there with startMoveTo.
            Vector3 vCurrentRot = vFollowRotation;
            hostRotation.y += 90.0f;
            vCurrentRot.y = hostRotation.y;
            vCurrentRot.z = hostRotation.z;
            setCurrentRotation(vCurrentRot);
            setCurrentDistance(vFollowDistance);
            setCurrentOffset(vFollowOffset);

            Vector3 cameraPos = transform.position;
            UtilityFunction.calCameraPosByRotation(targetPos, vFollowDistance, vCurrentRot, ref cameraPos);
            cameraPos += vFollowOffset;
            
            startMoveTo(true, true, false,
                cameraPos, vCurrentRot,
                0.0f, UITweener.Method.EaseIn, UITweener.Method.EaseIn, UITweener.Method.Linear, 0.5f);
        }

        public void startFollowStateBack(Vector3 targetPos)
        {
            // The reverse of startFollowStateReady: only valid while in follow state. It moves the
            // camera to the baseline rotation, distance and offset around targetPos, and the Back
            // flag stays set until the next non-follow update.
            if (!m_followState)
            {
                return;
            }

            if (m_followStateBack)
            {
                return;
            }

            m_followStateBack = true;

            setCurrentRotation(m_vDefaultRotation);
            setCurrentDistance(m_vDefaultDistance);
            setCurrentOffset(m_vDefaultOffset);
            Vector3 targetRotation = m_vDefaultRotation;
            Vector3 cameraPos = transform.position;
            UtilityFunction.calCameraPosByRotation(targetPos, m_vDefaultDistance, targetRotation, ref cameraPos);
            cameraPos += m_vDefaultOffset;

            startMoveTo(true, true, false,
                cameraPos, targetRotation,
                0.0f, UITweener.Method.EaseIn, UITweener.Method.EaseIn, UITweener.Method.Linear, 0.5f);
        }

        public bool followStateNow()
        {
            return m_followState;
        }

        #region camera trigger params
        public bool isDefaultState()
        {
            // Follow state never counts as default; otherwise all four live values must match the
            // current defaults as judged by the base class's isCurrent* checks.
            if (followStateNow())
            {
                return false;
            }
            if (!isCurrentDistance(m_vCurrentDefaultDistance))
            {
                return false;
            }
            if (!isCurrentRotation(m_vCurrentDefaultRotation))
            {
                return false;
            }
            if (!isCurrentOffset(m_vCurrentDefaultOffset))
            {
                return false;
            }
            if (!isCurrentFOV(m_vCurrentDefaultFOV))
            {
                return false;
            }
            return true;
        }

        public bool isDistanceDefaultState()
        {
            if (!isCurrentDistance(m_vCurrentDefaultDistance))
            {
                return false;
            }
            return true;
        }

        public bool isRotationDefaultState()
        {
            if (!isCurrentRotation(m_vCurrentDefaultRotation))
            {
                return false;
            }
            return true;
        }

        public bool isOffsetDefaultState()
        {
            if (!isCurrentOffset(m_vCurrentDefaultOffset))
            {
                return false;
            }
            return true;
        }

        public bool isFOVDefaultState()
        {
            if (!isCurrentFOV(m_vCurrentDefaultFOV))
            {
                return false;
            }
            return true;
        }
        #endregion

        protected override Vector3 getCurrentRotationInLogic()
        {
            // Same yaw rule as activeFollowState (visual yaw plus 90), but taken from the visual's
            // local Euler angles.
            if (m_followState)
            {
                if (m_host != null)
                {
                    Vector3 vCurrentRot = vFollowRotation;
                    Vector3 visualRotation = m_host.getVisualObject().transform.localEulerAngles;
                    visualRotation.y += 90.0f;
                    vCurrentRot.y = visualRotation.y;
                    vCurrentRot.z = visualRotation.z;
                    return vCurrentRot;
                }
                return vFollowRotation;
            }
            return m_vCurrentDefaultRotation;
        }

        protected override float getCurrentDistanceInLogic()
        {
            if (m_followState)
            {
                return vFollowDistance;
            }
            return m_vCurrentDefaultDistance;
        }

        protected override Vector3 getCurrentOffsetInLogic()
        {
            if (m_followState)
            {
                return vFollowOffset;
            }
            return m_vCurrentDefaultOffset;
        }

        protected override float getCurrentFOVInLogic()
        {
            // FOV is not overridden by follow state; it always follows the current default.
            return m_vCurrentDefaultFOV;
        }

        protected override void updatePositionInner(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced)
        {
            // Not following: once the Back tween has ended, reaching this branch clears its flag.
            // While a Ready tween is pending but not moving, the update is skipped so the tweened
            // pose holds. Regions are checked before the base update so that region changes affect
            // this frame's result.
            if (!m_followState)
            {
                m_followStateBack = false;
                if (m_followStateReady)
                {
                    if ((!m_moving) && (!m_movingFollow))
                    {
                        return;
                    }
                }
                checkRegions();
                base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
                // The region's X offset is added only when no tween is running, so tweens reach
                // their exact target position.
                if ((!m_moving) && (!m_movingFollow))
                {
                    if ((m_currentRegion != null) && (m_currentRegion.enableXOffset) && (target != null))
                    {
                        destPosition.x += m_currentRegion.getOffsetXByX(getTargetPosition(), true);
                    }
                }
            }
            else
            {
                // Following: the Ready phase is over. A pending Back tween blocks updates once it
                // stops moving, until follow state is turned off.
                m_followStateReady = false;
                if (m_followStateBack)
                {
                    if ((!m_moving) && (!m_movingFollow))
                    {
                        return;
                    }
                }
                // During parkour the follow distance is replaced by the carrier gear distance from
                // the host's data mediator.
                if (m_host != null && m_host.getFighter().getPlayerDataMediator().isInParkour())
                {
                    setCurrentDistance(m_host.getFighter().getPlayerDataMediator().getCarrierGearsCameraDistance());
                }

                if (m_host != null)
                {
                    if (m_host.getFighter().getPlayerDataMediator().getBoatStateIsDirty())
                    {
                        onUpdateFollowStateRotation(ref destRotation);
                    }
                    else
                    {
                        // Resetting the turn rate makes the next boat rotation ramp up again from
                        // zero rather than snapping at full speed.
                        m_followRotationSpeed = 0.0f;
                    }
                }
                else
                {
                    m_followRotationSpeed = 0.0f;
                }
                base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
            }

            if (m_needKeepFaceCamera)
            {
                if (m_host != null)
                {
                    m_host.setKeepFaceCamera(true, getRealTimeRotation().y);
                }
            }
        }

        protected virtual void onUpdateFollowStateRotation(ref Vector3 destRotation)
        {
            // Default behaviour rotates the agent by angular velocity and turns gradually;
            // subclasses can pass other flags to doUpdateFollowStateRotation.
            doUpdateFollowStateRotation(ref destRotation, true, true);
        }

        /// <summary>
        /// 底层摄像机更新转换
        /// </summary>
        protected void doUpdateFollowStateRotation(ref Vector3 destRotation, bool rotateAgent, bool gradientOffset)
        {
            //为跟随agent设置转向
            m_followAgent.transform.forward = m_host.getFighter().getPlayerDataMediator().getBoatForward();
            // Requires m_host and m_followAgent to exist. Unless the boat is in its param-move
            // mode, the agent is also turned against the angular velocity, ahead of the boat
            // heading.
            if (rotateAgent && !m_host.getFighter().getPlayerDataMediator().getBoatParamMove())
            {
                m_followAgent.transform.Rotate(Vector3.up, -m_host.getFighter().getPlayerDataMediator().getAngularVelocity());
            }

            Vector3 cameraRotation = getCurrentRotation();
            Vector3 agentRotation = m_followAgent.transform.eulerAngles;
            float currentRot = cameraRotation.y;
            float targetRot = agentRotation.y;
            // The yaw gap from camera to agent is taken from getDirectionOffset360. With gradual
            // turning, the step is capped at rate times delta time. For example, a rate of 50 and
            // a delta of 0.02 allow 1 degree, so a gap of 30 moves 1 degree and a gap of 0.5 moves
            // 0.5.
            float dir = UtilityFunction.getDirectionOffset360(currentRot, targetRot);
            if (gradientOffset)
            {
                destRotation = getCurrentRotation() + new Vector3(0.0f, Mathf.MoveTowards(0.0f, dir, m_followRotationSpeed * GlobalTimer.deltaTime), 0.0f);
            }
            else
            {
                destRotation = getCurrentRotation() + new Vector3(0.0f, dir, 0.0f);
            }
            setCurrentRotation(destRotation);

            if (gradientOffset)
            {
                // The rate grows by a fixed step each call while below the cap, so it can end
                // slightly above the cap; for example, 49.5 plus 1 gives 50.5.
                if (m_followRotationSpeed < vFollowRotationSpeed)
                {
                    m_followRotationSpeed += vFollowRotationSpeedAccelerated;
                }
            }
        }

        protected override void updateExtra(Vector3 pos, Vector3 rotation)
        {
            base.updateExtra(pos, rotation);

            // The listener keeps the camera's x. Its z and height come from the host, or from a
            // point ahead of the camera at the current distance while a non-follow tween runs.
            // Height adds the player height, or 1.5 without a host, plus the configured listener
            // distance; for example, a host at y 0 with height 1.8 and a distance of 2 gives 3.8.
            Vector3 p = Vector3.zero;
            Vector3 pos2 = pos;
            if (m_host != null)
            {
                if (keepAudioFollowHost || (!isMoving()) || (m_movingFollow))
                {
                    p = m_host.getPosition3();
                }
                else {
                    p = this.transform.position;
                    p += this.transform.forward * getCurrentDistance();
                }
                p.y += m_host.getPlayerHeight();
            }
            else
            {
                p = this.transform.position;
                p += this.transform.forward * getCurrentDistance();
                p.y += 1.5f;
            }
            pos2.z = p.z;
            pos2.y = p.y + ConfigDataManagerCenter.getAudioListenerDistance();
            ApplicationControllerCenter.getInstance().audioApplicationController().setListenerLocation(pos2, transform.forward);
        }

        protected virtual bool needCheckRegions
        {
            get { return true; }
        }

        protected void checkRegions()
        {
            // Subclasses can turn off region tracking by overriding needCheckRegions.
            if (!needCheckRegions)
            {
                return;
            }

            if ((m_ctrlRegions != null) && (m_ctrlRegions.Count > 0))
            {
                bool hadCurrentRegion = m_currentRegion != null;
                Vector3 pos = getTargetPosition();
                // If the target is still inside the current region, that region is refreshed with
                // sameRegion true and the method returns before onCheckRegionEnd.
                if (m_currentRegion != null)
                {
                    if (m_currentRegion.containsPoint(pos))
                    {
                        onInRegionNow(true);
                        return;
                    }
                    else
                    {
                        m_currentRegion = null;
                    }
                }
                bool sameRegion = false;
                int nCount = m_ctrlRegions.Count;
                // Otherwise the first region in list order that contains the target becomes
                // current, so regions earlier in the list win where regions overlap.
                for (int i = 0; i < nCount; ++i)
                {
                    if (m_ctrlRegions[i] == m_currentRegion)
                    {
                        continue;
                    }
                    if (m_ctrlRegions[i].containsPoint(pos))
                    {
                        sameRegion = m_currentRegion == m_ctrlRegions[i];
                        m_currentRegion = m_ctrlRegions[i];
                        break;
                    }
                }
                if (m_currentRegion != null)
                {
                    onInRegionNow(sameRegion);
                }

                // The camera region is cleared only when a region was held before and none holds
                // the target now. For example, moving straight from region A into region B passes
                // false and applies B's bindings instead.
                bool removeFromRegion = hadCurrentRegion && (m_currentRegion == null);
                onCheckRegionEnd(removeFromRegion);
            }
        }

        protected void searchCurrentRegion()
        {
            if (!needCheckRegions)
            {
                m_currentRegion = null;
                return;
            }

            // Leaves m_currentRegion unchanged when no region contains the target; resetCamera
            // only calls this while it is null.
            Vector3 pos = getTargetPosition();
            if (m_ctrlRegions != null)
            {
                int nCount = m_ctrlRegions.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    if (m_ctrlRegions[i] == m_currentRegion)
                    {
                        continue;
                    }
                    if (m_ctrlRegions[i].containsPoint(pos))
                    {
                        m_currentRegion = m_ctrlRegions[i];
                        break;
                    }
                }
            }
        }

        protected void onInRegionNow(bool sameRegion = false)
        {
            if (m_ignoreRegions)
            {
                return;
            }

            // Requires m_currentRegion to be non-null. Bindings and background colour are applied
            // only on entry; onInRegionNowInner runs on every call.
            if (!sameRegion)
            {
                setCurrentCameraRegion(m_currentRegion.bindCameraRegion);
                ApplicationControllerCenter.getInstance().terrainApplicationController().updateBigSkillJumpZ(m_currentRegion.useBindBigSkillJumpZ, m_currentRegion.bindBigSkillJumpZ);
                if (m_currentRegion.replaceCameraColor)
                {
                    m_camera.backgroundColor = m_currentRegion.cameraColor;
                }
                else
                {
                    m_camera.backgroundColor = m_vDefaultColor;
                }
            }

            onInRegionNowInner();
        }

        protected virtual void onInRegionNowInner()
        {

        }

        protected void onCheckRegionEnd(bool removeFromRegion)
        {
            if (m_ignoreRegions)
            {
                return;
            }

            // Leaving all regions clears the camera region and restores the colour captured in
            // initCamera; the subclass hook runs on every check, with or without removal.
            if (removeFromRegion)
            {
                setCurrentCameraRegion(null);
                m_camera.backgroundColor = m_vDefaultColor;
            }
            onCheckRegionEndInner(removeFromRegion);
        }

        protected virtual void onCheckRegionEndInner(bool removeFromRegion)
        {

        }
    }
}
