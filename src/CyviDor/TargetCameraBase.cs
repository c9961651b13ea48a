/*
 * Runs a camera that orbits a target, or the midpoint of two targets, and keeps two sets of view
 * values: "current" values that callers set as the intended pose, and "real-time" values that were
 * last applied. Each frame, updatePositionInner picks a branch. When idle it snaps to the current
 * values. During a follow move it tweens rotation, distance, offset and FOV through updaters, then
 * rebuilds the position from the pivot. During a plain base move it back-solves the offset. When
 * usePositionDummy is on, the pivot is a dummy point: it copies the target's x and z, while its y
 * is snapped, tweened, or pushed to keep the target between the screen gaps.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Subclasses switch features on by overriding usePositionDummy, the gap properties, the snap
    /// and smooth hooks, the tween speeds and the "InLogic" getters.
    /// </summary>
    public class TargetCameraBase : CameraBase
    {
        /// <summary>
        /// Tag stored as an updater param; on a channel updater it makes the tween end follow the
        /// live logic value each frame.
        /// </summary>
        public const int PARAM_MOVE_BACK = 1;
        /// <summary>
        /// Position-updater tag chosen by startFollow when the camera is already on its orbit;
        /// since moveBack is then false, the position is built directly from the tweened values.
        /// </summary>
        public const int PARAM_MOVE_BACK_EX = 2;
        /// <summary>
        /// World units per second that the dummy y moves toward its goal; it is multiplied by
        /// GlobalTimer.deltaTime.
        /// </summary>
        public const float DUMMY_TWEEN_SPEED = 10f;

        /// <summary>
        /// Distance and offset tweens belong to this class, while rotation, FOV and position come
        /// from the base; all are cleared in resetUpdaters.
        /// </summary>
        protected Vector3Updater m_offsetUpdater = new Vector3Updater(false);
        protected FloatUpdater m_distanceUpdater = new FloatUpdater();
        private GameObject m_target = null;
        /// <summary>
        /// Added to the pivot y to find the target's top, which is then kept below minUpperGap.
        /// </summary>
        private float m_targetHeight;
        private GameObject m_secondTarget = null;
        private float m_secondTargetHeight;
        /// <summary>
        /// Smoothed pivot: x and z copy the target each update, while y moves toward
        /// m_targetDummyPosTo.
        /// </summary>
        protected Vector3 m_targetDummyPos = Vector3.zero;
        /// <summary>
        /// Logic ("current") values that the idle branch and the MOVE_BACK follow ends read through
        /// the InLogic getters.
        /// </summary>
        private Vector3 m_vCurrentRotation = Vector3.zero;
        private Vector3 m_vCurrentOffset = Vector3.zero;
        private float m_vCurrentDistance = 0f;
        private float m_vCurrentFOV;
        /// <summary>
        /// Makes checkRealTimeVals seed the real-time values from the current ones only on the
        /// first update.
        /// </summary>
        private bool m_vAlreadySetRealTimeVals = false;
        /// <summary>
        /// Real-time offset and distance as last applied; during a follow they hold the tweened
        /// values.
        /// </summary>
        private Vector3 m_vRealTimeOffset = Vector3.zero;
        private float m_vRealTimeDistance = 0f;
        /// <summary>
        /// True only between startMoveFollow and onMoveEnd or the next startMove; it selects the
        /// follow branch of updatePositionInner.
        /// </summary>
        protected bool m_movingFollow = false;
        /// <summary>
        /// While true, only a forced resetTargetPosition may move the dummy.
        /// </summary>
        protected bool m_lockDummyPos = false;
        /// <summary>
        /// Goal for the dummy y; the tween step in updateTargetPosition approaches it without
        /// overshooting.
        /// </summary>
        protected float m_targetDummyPosTo = 0f;
        /// <summary>
        /// One-shot request that makes the next updateTargetPosition snap the dummy y.
        /// </summary>
        protected bool m_targetPosNeedUpdate = false;
        /// <summary>
        /// Static and shared by all instances: the first instance whose getTargetPosition reads it
        /// clears it and force-resets its own dummy.
        /// </summary>
        public static bool DummyPosDirty = false;

        public override bool updateAvailable { get { return true; } }

        /// <summary>
        /// False here, so getTargetPosition returns the raw target position unless a subclass
        /// overrides this.
        /// </summary>
        public virtual bool usePositionDummy { get { return false; } }

        //完全可见状态下，目标位置到屏幕上边缘坐标的最小间距（世界坐标）
        public virtual float minUpperGap { get { return 0f; } }

        //完全可见状态下，目标位置到屏幕下边缘坐标的最小距（世界坐标）
        public virtual float minUnderGap { get { return 0f; } }

        /// <summary>
        /// Assigning a non-null target snaps the dummy (midpoint if a second target exists);
        /// assigning null leaves the dummy where it was.
        /// </summary>
        public virtual GameObject target { 
            get {
                return m_target;
            }
            set {
                m_target = value;
                if (m_target != null)
                    tryUpdateDummyPosValue();
            } 
        }
        public virtual float targetHeight { 
            get {
                return m_targetHeight;
            }
            set {
                m_targetHeight = value;
            }
        }

        /// <summary>
        /// Re-assigning the same object does nothing; any change re-snaps the dummy, and clearing
        /// it snaps back to target alone.
        /// </summary>
        public virtual GameObject secondTarget {
            get {
                return m_secondTarget;
            }
            set {
                if (m_secondTarget == value)
                    return;
                m_secondTarget = value;
                tryUpdateDummyPosValue();
            }
        }

        public virtual float secondTargetHeight {
            get {
                return m_secondTargetHeight;
            }
            set {
                m_secondTargetHeight = value;
            }
        }

        //未经处理过的目标位置
        //Rotation相关的计算应该基于这个值
        //例如：世界坐标上的CameraPoint信息
        public Vector3 getOriginalTargetPosition()
        {
            // Midpoint example: target at (0,0,0) and second at (4,2,0) give (2,1,0); a second
            // target without a first is ignored and gives zero.
            if (secondTarget != null && target != null)
                return Vector3.Lerp(target.transform.position, secondTarget.transform.position, 0.5f);
            else if (target != null)
                return target.transform.position;
            else
                return Vector3.zero;
        }

        public float getOriginalTargetHeight()
        {
            // The taller height wins so both targets fit under the upper gap, e.g. 1.8 and 2.5
            // give 2.5; only secondTarget is tested, not target.
            if (secondTarget != null)
                return Mathf.Max(targetHeight, secondTargetHeight);
            else
                return targetHeight;
        }

        public Vector3 getOriginalTargetRotation()
        {
            // Only the first target's rotation counts; the second target never affects rotation.
            if (target != null)
                return target.transform.eulerAngles;
            else
                return Vector3.zero;
        }

        /// <summary>
        /// Does nothing without a target, so the dummy keeps its previous value.
        /// </summary>
        protected void tryUpdateDummyPosValue()
        {
            if (m_secondTarget != null && m_target != null)
            {
                updateDummyPosValue(Vector3.Lerp(m_target.transform.position, m_secondTarget.transform.position, 0.5f));
            }
            else if (m_target != null)
            {
                updateDummyPosValue(m_target.transform.position);
            }
        }

        /// <summary>
        /// Sets the goal equal to the new y, so no vertical tween is left pending.
        /// </summary>
        protected void updateDummyPosValue(Vector3 targetPos)
        {
            m_targetDummyPos = targetPos;
            m_targetDummyPosTo = m_targetDummyPos.y;
        }

        public Vector3 getTargetDummyPos()
        {
            return m_targetDummyPos;
        }

        /// <summary>
        /// The flag is consumed by the next snap in updateTargetPosition or cleared by
        /// resetTargetPosition.
        /// </summary>
        public void setTargetPosDirty()
        {
            m_targetPosNeedUpdate = true;
        }

        /// <summary>
        /// The setters only store logic values; they show on screen through the idle branch of
        /// updatePositionInner or through applyCurrentValues.
        /// </summary>
        public void setCurrentDistance(float value) {
            m_vCurrentDistance = value;
        }

        public void setCurrentRotation(Vector3 value) {
            m_vCurrentRotation = value;
        }

        public void setCurrentOffset(Vector3 value) {
            m_vCurrentOffset = value;
        }

        public void setCurrentFOV(float value) {
            m_vCurrentFOV = value;
        }

        public float getCurrentDistance() {
            return m_vCurrentDistance;
        }

        public Vector3 getCurrentRotation() {
            return m_vCurrentRotation;
        }

        public Vector3 getCurrentOffset() {
            return m_vCurrentOffset;
        }

        public float getCurrentFOV() {
            return m_vCurrentFOV;
        }

        /// <summary>
        /// Exact comparisons with no tolerance: float == and Vector3.Equals both compare exact
        /// components.
        /// </summary>
        public bool isCurrentDistance(float value) {
            return m_vCurrentDistance == value;
        }

        public bool isCurrentRotation(Vector3 value) {
            return m_vCurrentRotation.Equals(value);
        }

        public bool isCurrentOffset(Vector3 value) {
            return m_vCurrentOffset.Equals(value);
        }

        public bool isCurrentFOV(float value) {
            return m_vCurrentFOV == value;
        }

        //OnEnd之后真实的值
        //Skip之后，这些值才有意义
        //建议仅在OnEnd中获取这些值
        public Vector3 getRealTimeRotation() {
            // Read live from the transform rather than from a stored field.
            return transform.eulerAngles;
        }

        public float getRealTimeDistance() {
            return m_vRealTimeDistance;
        }

        public Vector3 getRealTimeOffset() {
            return m_vRealTimeOffset;
        }

        public float getRealTimeFOV() {
            return getThisCameraFOV();
        }

        /// <summary>
        /// Copies the logic values into the real-time ones and applies rotation and FOV at once;
        /// the optional position is the orbit around the pivot at the new distance and rotation,
        /// shifted by the offset in world space.
        /// </summary>
        public void applyCurrentValues(bool updatePosition)
        {
            m_vRealTimeDistance = m_vCurrentDistance;
            m_vRealTimeOffset = m_vCurrentOffset;
            transform.eulerAngles = m_vCurrentRotation;
            setThisCameraFOV(m_vCurrentFOV);
            if (updatePosition) {
                Vector3 subPosition = transform.position;
                UtilityFunction.calCameraPosByRotation(getTargetPosition(), m_vRealTimeDistance, m_vCurrentRotation, ref subPosition);
                subPosition += m_vRealTimeOffset;
                transform.position = subPosition;
            }
        }

        /// <summary>
        /// Base assumes a grounded target; resetTargetPosition with isFollow keeps the dummy y only
        /// when this returns false.
        /// </summary>
        public virtual bool getTargetIsGrounded() {
            return true;
        }

        /// <summary>
        /// With a dummy, a pending static DummyPosDirty is consumed here with a forced reset that
        /// ignores the lock before the dummy is returned.
        /// </summary>
        protected Vector3 getTargetPosition() {
            if (usePositionDummy) {
                if (DummyPosDirty) {
                    DummyPosDirty = false;
                    resetTargetPosition(true);
                }
                return m_targetDummyPos;
            } else {
                return getOriginalTargetPosition();
            }
        }

        protected Vector3 getTargetRotation() {
            return getOriginalTargetRotation();
        }


        /// <summary>
        /// Returns early when the lock already has this value, so update is ignored then; when
        /// locking with update, the reset then returns at once because the lock is already set.
        /// </summary>
        public void setLockDummyPos(bool value, bool update = false, bool isFollow = false) {
            if (m_lockDummyPos == value) {
                return;
            }

            m_lockDummyPos = value;
            if (update) {
                resetTargetPosition(false, isFollow);
            }
        }

        /// <summary>
        /// x and z always copy the target and the snap request is cleared; y and its goal snap
        /// unless isFollow is set and the target is not grounded, in which case the running
        /// vertical tween continues.
        /// </summary>
        protected void resetTargetPosition(bool forced = false, bool isFollow = false) {
            if (target == null) {
                return;
            }

            if (!forced && m_lockDummyPos) {
                return;
            }
            
            Vector3 targetPos = getOriginalTargetPosition();
            m_targetDummyPos.x = targetPos.x;
            m_targetDummyPos.z = targetPos.z;
            m_targetPosNeedUpdate = false;
            if (!isFollow || getTargetIsGrounded()) {
                m_targetDummyPos.y = targetPos.y;
                m_targetDummyPosTo = m_targetDummyPos.y;
            }
        }

        /// <summary>
        /// Per-frame dummy update. Priority is snap, then smooth, then screen-gap correction,
        /// followed by one tween step toward the goal.
        /// </summary>
        protected void updateTargetPosition()
        {
            if (target == null) {
                return;
            }

            if (!usePositionDummy) {
                return;
            }

            Vector3 targetPos = getOriginalTargetPosition();
            m_targetDummyPos.x = targetPos.x;
            m_targetDummyPos.z = targetPos.z;

            bool needSnap = false;
            bool needSmooth = false;
            // While the global LOCK_CAMERA_RESET state is set, both snap and smooth are
            // suppressed, leaving only gap correction.
            if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_CAMERA_RESET)) {
                needSnap = needUpdateTargetPos() || m_targetPosNeedUpdate;
                needSmooth = needUpdateTargetPosSmoothly();
            }

            if (needSnap) {
                // A snap places y exactly and returns, skipping the tween step below.
                m_targetPosNeedUpdate = false;
                m_targetDummyPos.y = targetPos.y;
                m_targetDummyPosTo = m_targetDummyPos.y;
                return;
            } else if (needSmooth) {
                m_targetPosNeedUpdate = false;
                // Smooth mode only moves the goal; the tween step below then moves y at the tween
                // speed.
                m_targetDummyPosTo = targetPos.y;
            } else {
                // Gap correction is skipped while the target is horizontally off-screen (viewport
                // x outside 0..1).
                Vector3 screenPos = camera.WorldToViewportPoint(targetPos);//摄像机看向的地方无效
                if (screenPos.x < 0 || screenPos.x > 1) {
                    return;
                }
                // Pixel positions of the pivot (foot) and of the pivot raised by the original
                // target height (head).
                Vector3 screenTargetPos = camera.WorldToScreenPoint(targetPos);
                Vector3 worldTargetPos = targetPos + new Vector3(0, getOriginalTargetHeight(), 0);
                Vector3 screenUpPos = camera.WorldToScreenPoint(worldTargetPos);

                Vector3 freeWorldPos = Vector3.zero;
                float h = Screen.height;
                // If the foot is below the bottom gap, the clamped screen point is mapped back at
                // the same depth and the goal drops by the difference, e.g. gap 50, world point y
                // 1.2 and target y 1.0 lower it by 0.2; the shift repeats on every frame the
                // condition holds.
                if (screenTargetPos.y < minUnderGap) {
                    screenTargetPos.y = minUnderGap;
                    freeWorldPos = camera.ScreenToWorldPoint(screenTargetPos);
                    if (targetPos.y < freeWorldPos.y) {
                        m_targetDummyPosTo -= (freeWorldPos.y - targetPos.y);
                    }
                } else if (screenUpPos.y > (h - minUpperGap)) {
                    screenUpPos.y = h - minUpperGap;
                    freeWorldPos = camera.ScreenToWorldPoint(screenUpPos);
                    if (worldTargetPos.y > freeWorldPos.y) {
                        m_targetDummyPosTo += (worldTargetPos.y - freeWorldPos.y);
                    }
                }
            }

            // One step toward the goal, clamped at the goal: y 0, goal 0.3, speed 10 and dt 0.016
            // give 0.16, and the next frame would give 0.32, clamped to 0.3.
            if (m_targetDummyPosTo > m_targetDummyPos.y) {
                m_targetDummyPos.y += getDummyTweenUpSpeed() * GlobalTimer.deltaTime;
                if (m_targetDummyPos.y > m_targetDummyPosTo) {
                    m_targetDummyPos.y = m_targetDummyPosTo;
                }
            } else if (m_targetDummyPosTo < m_targetDummyPos.y) {
                m_targetDummyPos.y -= getDummyTweenDownSpeed() * GlobalTimer.deltaTime;
                if (m_targetDummyPos.y < m_targetDummyPosTo) {
                    m_targetDummyPos.y = m_targetDummyPosTo;
                }
            }
        }

        /// <summary>
        /// Separate up and down speed hooks so subclasses can rise and fall at different rates.
        /// </summary>
        protected virtual float getDummyTweenUpSpeed() {
            return DUMMY_TWEEN_SPEED;
        }

        protected virtual float getDummyTweenDownSpeed() {
            return DUMMY_TWEEN_SPEED;
        }

        /// <summary>
        /// Hook for a subclass to request an immediate snap; the base never asks for one.
        /// </summary>
        protected virtual bool needUpdateTargetPos() {
            return false;
        }

        /// <summary>
        /// Hook for a subclass to request a smooth move of the goal to the target y; the base never
        /// asks for one.
        /// </summary>
        protected virtual bool needUpdateTargetPosSmoothly() {
            return false;
        }

        /// <summary>
        /// Called at the top of every update so the first frame starts from the current values.
        /// </summary>
        protected void checkRealTimeVals() {
            if (!m_vAlreadySetRealTimeVals) {
                m_vAlreadySetRealTimeVals = true;
                m_vRealTimeDistance = m_vCurrentDistance;
                m_vRealTimeOffset = m_vCurrentOffset;
            }
        }

        /// <summary>
        /// Writes the frame's pose into the ref outputs; the branches are no target, follow move,
        /// plain base move, and idle.
        /// </summary>
        protected override void updatePositionInner(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced) {
            checkRealTimeVals();

            // Without a target only a running base move writes output; an idle frame leaves the
            // outputs untouched.
            if (target == null) {
                if (m_moving) {
                    base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
                }
                return;
            }

            if (m_moving)
            {
                if (m_movingFollow)
                {
                    bool moveBack = false;
                    bool moveBackEx = false;

                    Vector3 virRotation = Vector3.zero;
                    float virDistance = 0;
                    Vector3 virOffset = Vector3.zero;

                    // The tag on the position updater, set by startFollow when updatePosition is
                    // true, decides how the position is built below.
                    if (m_positionUpdater.hasParam()) {
                        moveBack = m_positionUpdater.getParamInt() == PARAM_MOVE_BACK;
                        moveBackEx = m_positionUpdater.getParamInt() == PARAM_MOVE_BACK_EX;
                    }

                    // The pivot is refreshed before any orbit position is computed, so this frame
                    // uses the new dummy.
                    updateTargetPosition();

                    //---------------------------------
                    //rotation
                    if (m_rotationUpdater.hasParam() && m_rotationUpdater.getParamInt() == PARAM_MOVE_BACK) {
                        Vector3 curRotation = getCurrentRotationInLogic();
                        virRotation = curRotation;
                        if (m_movingSkip) {
                            m_rotationUpdater.updateToEnd(curRotation, ref destRotation);
                        } else {
                            m_rotationUpdater.update(curRotation, GlobalTimer.deltaTime, ref destRotation);
                        }
                    } else if (m_rotationUpdater.isMotionAvailable()) {
                        virRotation = m_rotationUpdater.getTo();
                        if (m_movingSkip) {
                            m_rotationUpdater.updateToEnd(ref destRotation);
                        } else {
                            m_rotationUpdater.update(GlobalTimer.deltaTime, ref destRotation);
                        }
                    } else {
                        virRotation = destRotation;
                    }

                    //---------------------------------
                    //distance
                    float realDistance = m_vRealTimeDistance;
                    // Distance is tweened into a local copy of the real-time distance and written
                    // back only after all channels update; virDistance is chosen the same way as
                    // virRotation.
                    if (m_distanceUpdater.hasParam() && m_distanceUpdater.getParamInt() == PARAM_MOVE_BACK) {
                        float curDistance = getCurrentDistanceInLogic();
                        virDistance = curDistance;
                        if (m_movingSkip) {
                            m_distanceUpdater.updateToEnd(curDistance, ref realDistance);
                        } else {
                            m_distanceUpdater.update(curDistance, GlobalTimer.deltaTime, ref realDistance);
                        }
                    } else if (m_distanceUpdater.isMotionAvailable()) {
                        virDistance = m_distanceUpdater.getTo();
                        if (m_movingSkip) {
                            m_distanceUpdater.updateToEnd(ref realDistance);
                        } else {
                            m_distanceUpdater.update(GlobalTimer.deltaTime, ref realDistance);
                        }
                    } else {
                        virDistance = realDistance;
                    }

                    //---------------------------------
                    //offset
                    Vector3 realOffset = m_vRealTimeOffset;
                    // Offset follows the same three cases as distance, writing into a local copy
                    // of the real-time offset.
                    if (m_offsetUpdater.hasParam() && m_offsetUpdater.getParamInt() == PARAM_MOVE_BACK) {
                        Vector3 curOffset = getCurrentOffsetInLogic();
                        virOffset = curOffset;
                        if (m_movingSkip) {
                            m_offsetUpdater.updateToEnd(curOffset, ref realOffset);
                        } else {
                            m_offsetUpdater.update(curOffset, GlobalTimer.deltaTime, ref realOffset);
                        }
                    } else if (m_offsetUpdater.isMotionAvailable()) {
                        virOffset = m_offsetUpdater.getTo();
                        if (m_movingSkip) {
                            m_offsetUpdater.updateToEnd(ref realOffset);
                        } else {
                            m_offsetUpdater.update(GlobalTimer.deltaTime, ref realOffset);
                        }
                    } else {
                        virOffset = realOffset;
                    }

                    //---------------------------------
                    //fov
                    destFOV = getThisCameraFOV();
                    // destFOV starts from the camera's actual FOV, so it stays unchanged when no
                    // FOV motion is active.
                    if (m_fovUpdater.hasParam() && m_fovUpdater.getParamInt() == PARAM_MOVE_BACK) {
                        float curFov = getCurrentFOVInLogic();
                        if (m_movingSkip) {
                            m_fovUpdater.updateToEnd(curFov, ref destFOV);
                        } else {
                            m_fovUpdater.update(curFov, GlobalTimer.deltaTime, ref destFOV);
                        }
                    } else if (m_fovUpdater.isMotionAvailable()) {
                        if (m_movingSkip) {
                            m_fovUpdater.updateToEnd(ref destFOV);
                        } else {
                            m_fovUpdater.update(GlobalTimer.deltaTime, ref destFOV);
                        }
                    }


                    //---------------------------------
                    m_vRealTimeDistance = realDistance;
                    // The tweened distance and offset become the real-time values used by the
                    // position and by later frames.
                    m_vRealTimeOffset = realOffset;


                    // With MOVE_BACK the end pose (virtual rotation, distance and offset) is
                    // computed and given to the position updater as a live end, so the position
                    // tweens on its own rather than orbiting; otherwise the position comes
                    // straight from this frame's tweened values.
                    if (moveBack) {
                        UtilityFunction.calCameraPosByRotation(getTargetPosition(), virDistance, virRotation, ref destPosition);
                        destPosition = destPosition + virOffset;

                        if (m_movingSkip) {
                            m_positionUpdater.updateToEnd(destPosition, ref destPosition);
                        } else {
                            m_positionUpdater.update(destPosition, GlobalTimer.deltaTime, ref destPosition);
                        }
                    } else {
                        UtilityFunction.calCameraPosByRotation(getTargetPosition(), m_vRealTimeDistance, destRotation, ref destPosition);
                        destPosition = destPosition + m_vRealTimeOffset;
                    }
                }
                else
                {
                    // After a plain base move, the offset is solved back from where the base put
                    // the camera; e.g. dest (5,3,0) and orbit point (5,2,0) give offset (0,1,0),
                    // so later frames continue from that spot.
                    base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);

                    Vector3 dummy = destPosition;
                    UtilityFunction.calCameraPosByRotation(getTargetPosition(), m_vRealTimeDistance, destRotation, ref dummy);
                    m_vRealTimeOffset = destPosition - dummy;
                }
            }
            else
            {
                // Idle frames apply the logic values directly every frame, so the setters take
                // effect on the next update.
                updateTargetPosition();

                m_vRealTimeDistance = m_vCurrentDistance;
                m_vRealTimeOffset = m_vCurrentOffset;
                destRotation = m_vCurrentRotation;
                destFOV = m_vCurrentFOV;
                UtilityFunction.calCameraPosByRotation(getTargetPosition(), m_vRealTimeDistance, destRotation, ref destPosition);
                destPosition = destPosition + m_vRealTimeOffset;
            }
        }

        /// <summary>
        /// Follow ends and MOVE_BACK ends read through these hooks; the base returns the stored
        /// current values.
        /// </summary>
        protected virtual Vector3 getCurrentRotationInLogic() {
            return m_vCurrentRotation;
        }

        protected virtual float getCurrentDistanceInLogic() {
            return m_vCurrentDistance;
        }

        protected virtual Vector3 getCurrentOffsetInLogic() {
            return m_vCurrentOffset;
        }

        protected virtual float getCurrentFOVInLogic() {
            return m_vCurrentFOV;
        }


        ////////////////////////////////////////////////////////
        //Follow相关

        //do NOT use it easily, unless you know how it COMPLETELY works
        protected bool checkCurrentPosition(Vector3 targetPosition, Vector3 curRotation, float curDistance, Vector3 curOffset) {
            // True when the camera lies within 0.2 world units of the orbit point; the value
            // compared is the plain distance, not a squared one.
            Vector3 curPosition = this.transform.position;
            Vector3 checkPosition = curPosition;
            UtilityFunction.calCameraPosByRotation(targetPosition, curDistance, curRotation, ref checkPosition);
            checkPosition += curOffset;
            float sqrCheckDistance = Vector3.Distance(curPosition, checkPosition);
            bool lerpDistance = sqrCheckDistance < 0.2f;
            return lerpDistance;
        }

        /// <summary>
        /// Returns false if moveTest rejects the priority, or, unless forced, if every requested
        /// channel already equals its destination exactly; channels not requested tween to the
        /// logic values with MOVE_BACK so they track live changes.
        /// </summary>
        public bool startFollow(bool needRotation, bool needDistance, bool needOffset, bool needFOV,
                                Vector3 destRotation, float destDistance, Vector3 destOffset, float destFOV,
                                UITweener.Method positionMethod, UITweener.Method rotationMethod,
                                UITweener.Method offsetMethod, UITweener.Method fovMethod,
                                float duration = 0.5f, bool updatePosition = false, EventDelegate.Callback callback = null,
                                int movePriority = 0, bool forced = false) {
            if (!moveTest(movePriority)) {
                return false;
            }

            m_currentMovePriority = movePriority;
            if (!forced) {
                bool isRotationSame = !needRotation || transform.eulerAngles.Equals(destRotation);
                bool isDistanceSame = !needDistance || m_vRealTimeDistance == destDistance;
                bool isOffsetSame = !needOffset || m_vRealTimeOffset.Equals(destOffset);
                bool isFOVSame = !needFOV || getThisCameraFOV() == destFOV;
                if (isRotationSame && isDistanceSame && isOffsetSame && isFOVSame) {
                    return false;
                }
            }

            // Clears the previous move's updaters before seeding new ones.
            resetUpdaters();

            // Each channel starts from the actual camera value; a requested channel gets a fixed
            // end and a null param.
            setUpdaterValue<Vector3>(m_rotationUpdater, transform.eulerAngles,
                               needRotation ? destRotation : getFollowRotation(), duration, needRotation ? null : (object)PARAM_MOVE_BACK, positionMethod);
            setUpdaterValue<float>(m_distanceUpdater, m_vRealTimeDistance,
                               needDistance ? destDistance : getFollowDistance(), duration, needDistance ? null : (object)PARAM_MOVE_BACK, rotationMethod);
            setUpdaterValue<Vector3>(m_offsetUpdater, m_vRealTimeOffset,
                               needOffset ? destOffset : getFollowOffset(), duration, needOffset ? null : (object)PARAM_MOVE_BACK, offsetMethod);
            setUpdaterValue<float>(m_fovUpdater, getThisCameraFOV(),
                               needFOV ? destFOV : getFollowFOV(), duration, needFOV ? null : (object)PARAM_MOVE_BACK, fovMethod);

            // The position updater runs from the current position to itself, and its tag picks the
            // position path: MOVE_BACK when the camera is more than 0.2 off its orbit,
            // MOVE_BACK_EX when it is already on it.
            if (updatePosition) {
                if (!checkCurrentPosition(getTargetPosition(), transform.eulerAngles, m_vRealTimeDistance, m_vRealTimeOffset)) {
                    setUpdaterValue<Vector3>(m_positionUpdater, transform.position, transform.position, duration,
                        (object)PARAM_MOVE_BACK, UITweener.Method.Linear);
                } else {
                    setUpdaterValue<Vector3>(m_positionUpdater, transform.position, transform.position, duration,
                        (object)PARAM_MOVE_BACK_EX, UITweener.Method.Linear);
                }
            }

            // Order matters: startMove clears m_movingFollow, then startMoveFollow sets it and
            // clears the skip flag.
            startMove(duration, callback);
            startMoveFollow();
            return true;
        }

        /// <summary>
        /// Shortcut that tweens every channel linearly back to the logic values.
        /// </summary>
        public bool startFollow(
                float duration = 0.5f, bool updatePosition = false, EventDelegate.Callback callback = null,
                int movePriority = 0, bool forced = false) {
            return startFollow(UITweener.Method.Linear, UITweener.Method.Linear, UITweener.Method.Linear, UITweener.Method.Linear,
                duration, updatePosition, callback, movePriority, forced);

        }

        /// <summary>
        /// Tweens all four channels toward the logic values with MOVE_BACK; it returns false if
        /// moveTest rejects the priority or, unless forced, if the camera already matches them
        /// exactly.
        /// </summary>
        public bool startFollow(UITweener.Method positionMethod, UITweener.Method rotationMethod,
                                UITweener.Method offsetMethod, UITweener.Method fovMethod,
                                float duration = 0.5f, bool updatePosition = false, EventDelegate.Callback callback = null,
                                int movePriority = 0, bool forced = false)
        {
            if (!moveTest(movePriority)) {
                return false;
            }

            m_currentMovePriority = movePriority;
            if (!forced) {
                if (transform.eulerAngles.Equals(getFollowRotation())
                    && m_vRealTimeDistance == getFollowDistance()
                    && m_vRealTimeOffset.Equals(getFollowOffset())
                    && getThisCameraFOV() == getFollowFOV()) {
                    return false;
                }
            }

            resetUpdaters();

            setUpdaterValue<Vector3>(m_rotationUpdater, transform.eulerAngles,
                                getFollowRotation(), duration, (object)PARAM_MOVE_BACK, positionMethod);
            setUpdaterValue<float>(m_distanceUpdater, m_vRealTimeDistance,
                                getFollowDistance(), duration, (object)PARAM_MOVE_BACK, rotationMethod);
            setUpdaterValue<Vector3>(m_offsetUpdater, m_vRealTimeOffset,
                                getFollowOffset(), duration, (object)PARAM_MOVE_BACK, offsetMethod);
            setUpdaterValue<float>(m_fovUpdater, getThisCameraFOV(),
                                getFollowFOV(), duration, (object)PARAM_MOVE_BACK, fovMethod);

            if (updatePosition) {
                if (!checkCurrentPosition(getTargetPosition(), transform.eulerAngles, m_vRealTimeDistance, m_vRealTimeOffset)) {
                    setUpdaterValue<Vector3>(m_positionUpdater, transform.position, transform.position, duration,
                        (object)PARAM_MOVE_BACK, UITweener.Method.Linear);
                } else {
                    setUpdaterValue<Vector3>(m_positionUpdater, transform.position, transform.position, duration,
                        (object)PARAM_MOVE_BACK_EX, UITweener.Method.Linear);
                }
            }

            //-------------------------------------
            startMove(duration, callback);
            startMoveFollow();
            return true;
        }

        //跟随到当前位置
        //用于移动目标后调整相机
        public void stopFollow() {
            // Ends the move where the camera stands and reports the current transform to
            // onMoveEnd; does nothing when idle.
            if (m_moving || m_movingFollow) {
                m_moving = false;
                m_movingFollow = false;
                onMoveEnd(transform.position, transform.eulerAngles);
            }
        }

        /// <summary>
        /// A follow gets the skip flag, and a skip runs LateUpdate at once so the updaters jump to
        /// their ends within this call.
        /// </summary>
        public override void skipMove()
        {
            base.skipMove();

            if (m_movingFollow)
            {
                m_movingSkip = true;
            }

            if (m_movingSkip)
            {
                LateUpdate();
            }
        }

        /// <summary>
        /// Also clears this class's distance and offset updaters and the FOV updater.
        /// </summary>
        protected override void resetUpdaters() {
            base.resetUpdaters();

            m_distanceUpdater.reset();
            m_offsetUpdater.reset();
            m_fovUpdater.reset();
        }

        /// <summary>
        /// Must follow startMove, which clears the follow flag.
        /// </summary>
        protected void startMoveFollow() {
            m_movingFollow = true;//must set m_movingFollow when you call base.startMove !
            m_movingSkip = false;
        }

        /// <summary>
        /// Clears the follow flag so a plain base move takes the base branch of
        /// updatePositionInner.
        /// </summary>
        protected override void startMove(float duration, EventDelegate.Callback callback = null) {
            base.startMove(duration, callback);
            m_movingFollow = false; //do NOT remove - necessary
        }

        /// <summary>
        /// The follow flag is cleared before the base handles the end of the move.
        /// </summary>
        protected override void onMoveEnd(Vector3 destPosition, Vector3 destRotation)
        {
            m_movingFollow = false;
            base.onMoveEnd(destPosition, destRotation);
        }

        /// <summary>
        /// Follow destinations are the logic values, read through the overridable InLogic getters.
        /// </summary>
        protected Vector3 getFollowRotation() {
            return getCurrentRotationInLogic();
        }

        protected float getFollowDistance() {
            return getCurrentDistanceInLogic();
        }

        protected Vector3 getFollowOffset() {
            return getCurrentOffsetInLogic();
        }

        protected float getFollowFOV() {
            return getCurrentFOVInLogic();
        }


        //根据当前相机旋转与距离，计算目标点位置数据
        public void calculateCameraProperties(GameObject target, SceneCameraPointData point)
        {
            // Camera position around the given object using the real-time distance, the actual
            // rotation and the real-time offset; the dummy pivot is not used.
            Vector3 dummy = Vector3.zero;
            UtilityFunction.calCameraPosByRotation(target.transform.position, m_vRealTimeDistance, transform.eulerAngles, ref dummy);
            dummy += m_vRealTimeOffset;
            point.setCameraPosition(dummy);
        }

        
        //根据默认点位置数据和当前偏转数据，计算目标点位置数据
        public void calculateCameraProperties(GameObject target, ISceneCameraPoint defaultPoint, SceneCameraPointData point)
        {
            // Same construction, but distance, rotation and offset come from the default point
            // instead of the camera's state.
            Vector3 dummy = Vector3.zero;
            UtilityFunction.calCameraPosByRotation(target.transform.position, defaultPoint.getCameraDistance(), defaultPoint.getCameraRotation(), ref dummy);
            dummy += defaultPoint.getCameraOffset();
            point.setCameraPosition(dummy);
        }

        public override bool isMoving()
        {
            // Counts a running follow as moving even when the base move alone would not.
            return base.isMoving() || m_movingFollow;
        }
    }
}
