/*
 * Each late update it rebuilds the camera transform from the current one, running a tween step, a
 * shake offset, the region adjustment and the axis locks, then writes the result back and tells
 * LookAtCamera when rotation or position changed. The driver is LateUpdate, or the global timer's
 * late listener in sync-key mode, and both share lateUpdateInner. Moves are set up by startMoveTo,
 * which loads three value updaters plus a time updater; that time updater alone decides when a
 * move ends and its callback fires. Shakes step through a configured list of offsets, and a timed
 * pause or the static paused flag freezes the whole pipeline, blur included.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Drives camera tweens, shakes, pauses and axis locks each late update, and passes the
    /// resulting transform to LookAtCamera listeners.
    /// </summary>
    public class CameraBase : BlurCamera, IGlobalTimerLateListener
    {
        /// <summary>
        /// Move priorities: a running move blocks any new move whose priority is lower than its
        /// own.
        /// </summary>
        public const int                LOWER_MOVE_PRIORITY = -100;
        /// <summary>
        /// Default priority for moveTest and startMoveTo, and the value onMoveEnd restores when a
        /// move finishes.
        /// </summary>
        public const int                COMMON_MOVE_PRIORITY= 0;

        /// <summary>
        /// Bit flags tested with masks in lateUpdateInner and the two lock methods; a locked axis
        /// is reset each frame to its value at the start of that frame.
        /// </summary>
        public SceneConfigEnums.CameraLockType lockCameraType;

        /// <summary>
        /// Set in Awake and again in Start, and read by every update path and by OnEnable.
        /// </summary>
        protected Transform             m_cachedTransform;

        /// <summary>
        /// Counted down by GlobalTimer.deltaTime in updateShake before the list starts playing; it
        /// may end below zero.
        /// </summary>
        protected float                 m_shakeDelay;           //抖动延迟时间
        protected List<ShakeItemInfo> m_shakeList;            //抖动列表
        /// <summary>
        /// A value of -1 means not started; startShake and stopShake both set it.
        /// </summary>
        protected int                   m_nShakeIndex;            //正在播放的抖动的序号
        /// <summary>
        /// Time inside the current item, with any excess over an item's time carried into the next
        /// one.
        /// </summary>
        protected float                 m_fShakeTime;             //正在播放的动作已播放的时间
        protected EventDelegate.Callback  m_shakeCallback;          //抖动结束回调
        public Texture2D fadeOutTexture;
        /// <summary>
        /// A positive value means a timed pause that lateUpdateInner counts down.
        /// </summary>
        private float m_pauseTime = 0f;
        /// <summary>
        /// Held until resume runs, then cleared before it is invoked.
        /// </summary>
        protected EventDelegate.Callback m_pauseCallback;

        /// <summary>
        /// Position, rotation and FOV updaters are configured together by startMoveTo; none of them
        /// decides when a move ends, which is left to m_timeUpdater.
        /// </summary>
        protected Vector3Updater m_positionUpdater = new Vector3Updater(false);
        protected Vector3Updater m_rotationUpdater = new Vector3Updater(true);
        protected FloatUpdater m_fovUpdater = new FloatUpdater();
        protected TimeUpdater m_timeUpdater = new TimeUpdater();
        /// <summary>
        /// Priority of the running move, compared by moveTest against each new request.
        /// </summary>
        protected int m_currentMovePriority = COMMON_MOVE_PRIORITY;
        /// <summary>
        /// Reset at the start of each unlocked frame and set after the transform is written.
        /// </summary>
        protected bool m_positionChanged;
        protected bool m_rotationChanged;
        /// <summary>
        /// Static, so setting it stops every CameraBase instance at once, blur and UpdateInner
        /// included.
        /// </summary>
        public static bool paused = false;
        protected bool m_syncMode = false;

        /// <summary>
        /// True from startMove until updatePosition calls onMoveEnd.
        /// </summary>
        protected bool m_moving = false;
        /// <summary>
        /// Set by skipMove; the next update snaps every updater to its end and finishes the move.
        /// </summary>
        protected bool m_movingSkip = false;
        protected EventDelegate.Callback m_moveCallback;

        /// <summary>
        /// Caches the transform before the subclass hook so the hook can already use it.
        /// </summary>
        private void Awake()
        {
            m_cachedTransform = transform;
            onAwakeInner();
        }

        private void Start()
        {
            // In sync-key mode the global timer's late callback drives the camera and LateUpdate
            // does nothing, so each frame runs only once.
            m_syncMode = ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode();
            if (m_syncMode)
            {
                GlobalTimer.getInstance().addGlobalTimerLateListener(this, 0);
            }
            m_cachedTransform = transform;
            onStartInner();
        }

        /// <summary>
        /// Passes the current position as both old and new, so listeners line up with the camera
        /// without any movement being reported.
        /// </summary>
        void OnEnable()
        {
            if(m_cachedTransform != null)
                LookAtCamera.updateLookAtFamilyRotation(m_cachedTransform.eulerAngles, m_cachedTransform.position, m_cachedTransform.position, getThisCameraFOV());
        }

        /// <summary>
        /// Subclass hook run at the end of Awake.
        /// </summary>
        protected virtual void onAwakeInner()
        {

        }

        /// <summary>
        /// Subclass hook run at the end of Start, after sync mode is known.
        /// </summary>
        protected virtual void onStartInner()
        {

        }

        /// <summary>
        /// The timer listener is removed only in sync mode, which is the only case in which Start
        /// added it.
        /// </summary>
        private void OnDestroy()
        {
            if (m_syncMode)
            {
                GlobalTimer.getInstance().removeGlobalTimerLateListener(this);
            }
            onDestroyInner();
        }

        /// <summary>
        /// Subclass hook run at the end of OnDestroy.
        /// </summary>
        protected virtual void onDestroyInner()
        {

        }
        
        /// <summary>
        /// Feeds the timer parameter's delta into the shared pipeline; only the pause countdown
        /// uses that delta, while tweens, shake and blur read GlobalTimer.deltaTime directly.
        /// </summary>
        public bool onGlobalTimerLate(GlobalTimerParam param)
        {
            lateUpdateInner(param.deltaTime);
            return false;
        }

        protected void LateUpdate()
        {
            // Sync mode is updated from onGlobalTimerLate instead.
            if (m_syncMode)
            {
                return;
            }
            lateUpdateInner(GlobalTimer.deltaTime);
        }

        /// <summary>
        /// Pipeline shared by both drivers: static pause, then timed pause, then full-lock check,
        /// transform update and notification, and finally blur and UpdateInner.
        /// </summary>
        protected void lateUpdateInner(float deltaTime)
        {
            if (paused)
            {
                return;
            }
            // A timed pause freezes the transform, blur and UpdateInner; resume fires the pause
            // callback when time drops below zero.
            if (m_pauseTime > 0)
            {
                m_pauseTime -= deltaTime;
                // Example: pause(0.5) with frames of 0.2 leaves 0.3, then 0.1, then -0.1, so
                // resume fires on the third frame, and that frame still returns without updating.
                if (m_pauseTime < 0)
                {
                    resume(true);
                }
                return;
            }
            // Locking all position axes and all rotation axes counts as a full lock, which skips
            // the transform pipeline entirely.
            bool allLock = (lockCameraType & SceneConfigEnums.CameraLockType.All) == SceneConfigEnums.CameraLockType.All;
            if (!allLock)
            {
                bool totalLockPosition = (lockCameraType & SceneConfigEnums.CameraLockType.PositionAll) == SceneConfigEnums.CameraLockType.PositionAll;
                bool totalLockRotation = (lockCameraType & SceneConfigEnums.CameraLockType.RotationAll) == SceneConfigEnums.CameraLockType.RotationAll;
                if (totalLockPosition && totalLockRotation)
                    allLock = true;
            }

            if (!allLock)
            {
                // Both flags are cleared before the pipeline runs, so they describe only this
                // frame.
                m_positionChanged = false;
                m_rotationChanged = false;
                Vector3 srcPosition = m_cachedTransform.position;
                Vector3 srcRotation = m_cachedTransform.eulerAngles;
                Vector3 destPosition = srcPosition;
                Vector3 destRotation = srcRotation;
                // Every channel starts at its current value, so a stage that does nothing leaves
                // it as it is.
                float destFOV = getThisCameraFOV();

                // Order matters: tween first, then shake offset, then region adjustment, and
                // finally locks, which restore locked axes to the frame's starting values.
                updatePosition(ref destPosition, ref destRotation, ref destFOV, false);
                updateShake(ref destPosition);

                updateCameraByRegion(ref destPosition);

                updatePositionLock(srcPosition, ref destPosition);
                updateRotationLock(srcRotation, ref destRotation);

                // Written before updateExtra runs, so the hook sees the transform already moved.
                m_cachedTransform.position = destPosition;
                m_cachedTransform.eulerAngles = destRotation;
                setThisCameraFOV(destFOV);

                updateExtra(destPosition, destRotation);

                // The change flags are computed after writing so that subclasses can read them; a
                // pure move only notifies LookAtCamera when it has scale or full-screen members.
                m_positionChanged = (!UtilityFunction.equalsVector3(srcPosition, destPosition));
                m_rotationChanged = (!UtilityFunction.equalsVector3(srcRotation, destRotation));

                if (m_positionChanged || m_rotationChanged)
                {
                    if (m_rotationChanged)
                    {
                        // A rotation change always notifies and passes both the old and the new
                        // position.
                        LookAtCamera.updateLookAtFamilyRotation(destRotation, srcPosition, destPosition, destFOV);
                    }
                    else if (m_positionChanged)
                    {
                        if (LookAtCamera.getLookAtFamilyScaleCount() > 0 || LookAtCamera.getLookAtFamilyFullScreenCount() > 0)
                        {
                            LookAtCamera.updateLookAtFamilyRotation(destRotation, srcPosition, destPosition, destFOV);
                        } 
                    }
                }
            }
            else
            {
                // A fully locked frame still gives the hook the current transform but sends
                // LookAtCamera nothing.
                updateExtra(m_cachedTransform.position, m_cachedTransform.eulerAngles);
            }

            // Runs on every frame that is not paused, whether locked or not.
            UpdateBlur();
            UpdateInner();
        }

        /// <summary>
        /// Subclass hook that receives the final position and rotation of each frame.
        /// </summary>
        protected virtual void updateExtra(Vector3 pos, Vector3 rotation)
        {

        }

        /// <summary>
        /// Reads camera.fieldOfView directly, so it sends the field of view even when
        /// getThisCameraFOV would return orthographicSize.
        /// </summary>
        public void notifyChanged()
        {
            LookAtCamera.updateLookAtFamilyRotation(m_cachedTransform.eulerAngles, m_cachedTransform.position, m_cachedTransform.position, camera.fieldOfView);
        }

        /// <summary>
        /// Replaces an earlier pause callback without calling it; a time of zero or less starts no
        /// countdown, so the callback waits until resume is called.
        /// </summary>
        public void pause(float time, EventDelegate.Callback callback)
        {
            m_pauseTime = time;
            m_pauseCallback = callback;
        }

        /// <summary>
        /// The callback is cleared before it runs, so it can start another pause.
        /// </summary>
        public void resume(bool notify = false)
        {
            m_pauseTime = 0;
            if (m_pauseCallback != null)
            {
                EventDelegate.Callback callback = m_pauseCallback;
                m_pauseCallback = null;
                callback();
            }
        }

        /// <summary>
        /// Runs the same pipeline but forces the tween, ignores locks for the full-lock skip, and
        /// always notifies LookAtCamera.
        /// </summary>
        protected void UpdateForce()
        {
            // No paused or pause-timer check is made here, and the change flags are left
            // untouched.
            Vector3 srcPosition = m_cachedTransform.position;
            Vector3 srcRotation = m_cachedTransform.eulerAngles;
            Vector3 destPosition = srcPosition;
            Vector3 destRotation = srcRotation;
            float destFOV = getThisCameraFOV();

            // The base updatePositionInner does not read forced; a subclass override can.
            updatePosition(ref destPosition, ref destRotation, ref destFOV, true);
            updateShake(ref destPosition);

            updateCameraByRegion(ref destPosition);

            updatePositionLock(srcPosition, ref destPosition);
            updateRotationLock(srcRotation, ref destRotation);

            m_cachedTransform.position = destPosition;
            m_cachedTransform.eulerAngles = destRotation;
            setThisCameraFOV(destFOV);

            LookAtCamera.updateLookAtFamilyRotation(destRotation, srcPosition, destPosition, destFOV);

            UpdateBlur();
            UpdateInner();
        }

        /// <summary>
        /// Subclass hook run at the end of each pipeline pass, after the blur.
        /// </summary>
        protected virtual void UpdateInner()
        {

        }

        /// <summary>
        /// When false, updatePosition returns before the move timer, so a running move neither
        /// advances nor ends.
        /// </summary>
        public virtual bool updateAvailable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Subclasses return true to send FOV reads and writes to orthographicSize on orthographic
        /// cameras.
        /// </summary>
        protected virtual bool fov2OrthographicSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Time is checked before it is advanced, so the value updaters always run one frame more
        /// than the time updater before onMoveEnd is called.
        /// </summary>
        protected void updatePosition(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced)
        {
            if (!updateAvailable)
            {
                return;
            }
            updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
            
            if (m_moving)
            {
                if (m_timeUpdater.isTimeUp() || m_movingSkip)
                {
                    m_moving = false;
                    onMoveEnd(destPosition, destRotation);
                }
                else
                {
                    m_timeUpdater.updateTime(GlobalTimer.deltaTime);
                }
                
            }
        }

        /// <summary>
        /// On a skip, all three channels snap to their targets in one frame; updatePosition then
        /// sees the skip flag and ends the move on that same frame.
        /// </summary>
        protected virtual void updatePositionInner(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced)
        {
            if (m_moving)
            {
                if (m_movingSkip)
                {
                    m_positionUpdater.updateToEnd(ref destPosition);
                    m_rotationUpdater.updateToEnd(ref destRotation);
                    m_fovUpdater.updateToEnd(ref destFOV);
                }
                else
                {
                    m_positionUpdater.update(GlobalTimer.deltaTime, ref destPosition);
                    m_rotationUpdater.update(GlobalTimer.deltaTime, ref destRotation);
                    m_fovUpdater.update(GlobalTimer.deltaTime, ref destFOV);
                }
            }
        }

        //抖动
        protected virtual void updateShake(ref Vector3 destPosition)
        {
            // An offset is added only on a frame whose index changes and is written into the
            // transform, so offsets add up as lasting shifts. Example: items of 0.1 and frames of
            // 0.05 apply item 0 on frame 1; frames at 0.05 and 0.1 add nothing because 0.1 is not
            // above 0.1; at 0.15 the index moves to 1 with 0.05 carried over, and item 1's offset
            // is added.
            if (null == m_shakeList || m_shakeList.Count == 0)
            {
                return;
            }
            if (m_shakeDelay > 0)
            {
                m_shakeDelay -= GlobalTimer.deltaTime;
                return;
            }
            int nOldIndex = m_nShakeIndex;
            // An index of -1 means the shake has not started, so the first frame only selects item
            // 0 without adding any time.
            if (m_nShakeIndex == -1)
            {
                m_nShakeIndex = 0;
            }
            else
            {
                m_fShakeTime += GlobalTimer.deltaTime;
            }
            ShakeItemInfo curInfo = m_shakeList[m_nShakeIndex];
            // Only one item is advanced per frame, so a large deltaTime carries the leftover time
            // into the next item.
            if (m_fShakeTime > curInfo.nTime)
            {
                m_fShakeTime -= curInfo.nTime;
                m_nShakeIndex++;
                if (m_nShakeIndex >= m_shakeList.Count)
                {
                    // stopShake runs before the callback, so the callback can start a new shake.
                    stopShake();
                    if (null != m_shakeCallback)
                    {
                        EventDelegate.Callback callback = m_shakeCallback;
                        m_shakeCallback = null;
                        callback();
                    }
                    return;
                }
            }

            if (nOldIndex == m_nShakeIndex)
                return;

            curInfo = m_shakeList[m_nShakeIndex];
            destPosition = destPosition + curInfo.offset;
        }

        /// <summary>
        /// Looks the shake up by config id; the list is compared by reference to the one already
        /// playing.
        /// </summary>
        public virtual float startShake(int cfgid, float delay = 0, EventDelegate.Callback callback = null)
        {
            List<ShakeItemInfo> shakeList = null;
            ShakeInfoConfig shakeInfos = (ShakeInfoConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_TYPE_SHAKE, cfgid);
            if (null != shakeInfos)
            {
                shakeList = shakeInfos.getShakeList();
            }

            // Delay and callback are replaced on every call, even when the list turns out to be
            // the one already playing.
            m_shakeDelay = delay;
            m_shakeCallback = callback;

            // Asking for the list that is already playing only replaces the delay and callback and
            // returns 0, so the shake is not restarted.
            if (m_shakeList == shakeList)
            {
                return 0;
            }
            m_nShakeIndex = -1;
            m_fShakeTime = 0;
            m_shakeList = shakeList;

            // A missing config clears the shake list and returns 0.
            if (null == shakeInfos)
            {
                return 0;
            }
            // The returned time does not include the delay.
            return shakeInfos.getTotalShakeTime();
        }

        /// <summary>
        /// Leaves m_shakeDelay and m_shakeCallback as they are.
        /// </summary>
        public virtual void stopShake()
        {
            m_shakeList = null;
            m_nShakeIndex = -1;
            m_fShakeTime = 0;
        }

        //设置背景模糊
        public void BlurCamera(float blurSize = 3, int blurIterations = 2)
        {
            // Sets a fixed blur at once; a zero step keeps UpdateBlur from animating it, and the
            // blur state is not changed.
            CreatBlurCompoent();

            m_blurComp.blurIterations = blurIterations;
            m_blurComp.blurSize = blurSize;
            m_fBlurStep = 0;
        }

        /// <summary>
        /// Locked axes get the frame's starting values, which discards tween, shake and region
        /// changes on those axes.
        /// </summary>
        protected virtual void updatePositionLock(Vector3 originPosition, ref Vector3 destPosition)
        {
            bool totalLockPosition = (lockCameraType & SceneConfigEnums.CameraLockType.PositionAll) == SceneConfigEnums.CameraLockType.PositionAll;

            if (totalLockPosition)
            {
                destPosition.x = originPosition.x;
                destPosition.y = originPosition.y;
                destPosition.z = originPosition.z;
            }
            else
            {
                bool lockPositionX = (lockCameraType & SceneConfigEnums.CameraLockType.PositionX) == SceneConfigEnums.CameraLockType.PositionX;
                bool lockPositionY = (lockCameraType & SceneConfigEnums.CameraLockType.PositionY) == SceneConfigEnums.CameraLockType.PositionY;
                bool lockPositionZ = (lockCameraType & SceneConfigEnums.CameraLockType.PositionZ) == SceneConfigEnums.CameraLockType.PositionZ;
                if (lockPositionX)
                {
                    destPosition.x = originPosition.x;
                }
                if (lockPositionY)
                {
                    destPosition.y = originPosition.y;
                }
                if (lockPositionZ)
                {
                    destPosition.z = originPosition.z;
                }
            }
        }

        /// <summary>
        /// Works on Euler angles, one axis at a time, in the same way as the position lock.
        /// </summary>
        protected virtual void updateRotationLock(Vector3 originRotation, ref Vector3 destRotation)
        {
            bool totalLockRotation = (lockCameraType & SceneConfigEnums.CameraLockType.RotationAll) == SceneConfigEnums.CameraLockType.RotationAll;

            if (totalLockRotation)
            {
                destRotation.x = originRotation.x;
                destRotation.y = originRotation.y;
                destRotation.z = originRotation.z;
            }
            else
            {
                bool lockRotationX = (lockCameraType & SceneConfigEnums.CameraLockType.RotationX) == SceneConfigEnums.CameraLockType.RotationX;
                bool lockRotationY = (lockCameraType & SceneConfigEnums.CameraLockType.RotationY) == SceneConfigEnums.CameraLockType.RotationY;
                bool lockRotationZ = (lockCameraType & SceneConfigEnums.CameraLockType.RotationZ) == SceneConfigEnums.CameraLockType.RotationZ;
                if (lockRotationX)
                {
                    destRotation.x = originRotation.x;
                }
                if (lockRotationY)
                {
                    destRotation.y = originRotation.y;
                }
                if (lockRotationZ)
                {
                    destRotation.z = originRotation.z;
                }
            }
        }

        /// <summary>
        /// Every FOV tween and no-change check goes through this getter.
        /// </summary>
        public float getThisCameraFOV()
        {
            // For an orthographic camera, a subclass can route the FOV value to orthographicSize
            // instead.
            if (camera.isOrthoGraphic && fov2OrthographicSize)
            {
                return camera.orthographicSize;
            }
            return camera.fieldOfView;
        }

        /// <summary>
        /// When routed, a FOV tween changes orthographicSize and leaves fieldOfView alone.
        /// </summary>
        public void setThisCameraFOV(float value)
        {
            if (camera.isOrthoGraphic && fov2OrthographicSize)
            {
                camera.orthographicSize = value;
                return;
            }
            camera.fieldOfView = value;
        }

        /// <summary>
        /// Equal priority may interrupt; only a strictly higher running priority blocks.
        /// </summary>
        public bool moveTest(int movePriority = 0)
        {
            // Example: with a move at priority 0 running, a request at -100 is refused while
            // another at 0 is accepted.
            if(isMoving() && m_currentMovePriority > movePriority)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A channel that is not requested gets a tween from its current value to that same value.
        /// </summary>
        public bool startMoveTo(bool hasPosition, bool hasRotation, bool hasFOV, Vector3 destPosition, Vector3 destRotation, float destFOV, UITweener.Method positionMethod, UITweener.Method rotationMethod, UITweener.Method fovMethod, float duration = 0.5f, EventDelegate.Callback callback = null, int movePriority = 0, bool forced = false)
        {
            if (!moveTest(movePriority))
                return false;

            // The priority is recorded before the no-change check, so a rejected move still leaves
            // the new priority in place.
            m_currentMovePriority = movePriority;

            if (!forced)
            {
                // Exact Equals on floats means a tiny difference still starts a tween.
                bool positionEqual = (!hasPosition) || (m_cachedTransform.position.Equals(destPosition));
                bool rotationEqual = (!hasRotation) || (m_cachedTransform.eulerAngles.Equals(destRotation));
                bool fovEqual = (!hasFOV) || (getThisCameraFOV().Equals(destFOV));
                if (positionEqual && rotationEqual && fovEqual)
                {
                    return false;
                }
            }
            // setUpdaterValue resets each updater again, so every updater starts from a clean
            // state.
            resetUpdaters();
            setUpdaterValue(m_positionUpdater, m_cachedTransform.position, (hasPosition ? destPosition : m_cachedTransform.position), duration, null, positionMethod);
            setUpdaterValue(m_rotationUpdater, m_cachedTransform.eulerAngles, (hasRotation ? destRotation : m_cachedTransform.eulerAngles), duration, null, rotationMethod);
            setUpdaterValue(m_fovUpdater, getThisCameraFOV(), (hasFOV ? destFOV : getThisCameraFOV()), duration, null, fovMethod);

            // The duration is also given to the time updater, which alone decides when the move
            // ends.
            startMove(duration, callback);

            return true;
        }

        /// <summary>
        /// Same as the other overload, plus optional Bezier handles for the position path.
        /// </summary>
        public bool startMoveTo(bool hasPosition, bool hasRotation, bool hasFOV, Vector3 destPosition, Vector3 destRotation, float destFOV, bool hasLH, Vector3 lh, bool hasRH, Vector3 rh, UITweener.Method positionMethod, UITweener.Method rotationMethod, UITweener.Method fovMethod, float duration = 0.5f, EventDelegate.Callback callback = null, int movePriority = 0, bool forced = false)
        {
            if (!moveTest(movePriority))
                return false;

            m_currentMovePriority = movePriority;

            if (!forced)
            {
                bool positionEqual = (!hasPosition) || (m_cachedTransform.position.Equals(destPosition));
                bool rotationEqual = (!hasRotation) || (m_cachedTransform.eulerAngles.Equals(destRotation));
                bool fovEqual = (!hasFOV) || (getThisCameraFOV().Equals(destFOV));
                if (positionEqual && rotationEqual && fovEqual)
                {
                    return false;
                }
            }

            resetUpdaters();
            setUpdaterValue(m_positionUpdater, m_cachedTransform.position, (hasPosition ? destPosition : m_cachedTransform.position), duration, null, positionMethod);
            setUpdaterValue(m_rotationUpdater, m_cachedTransform.eulerAngles, (hasRotation ? destRotation : m_cachedTransform.eulerAngles), duration, null, rotationMethod);
            setUpdaterValue(m_fovUpdater, getThisCameraFOV(), (hasFOV ? destFOV : getThisCameraFOV()), duration, null, fovMethod);
            
            // Bezier handles: a missing left handle uses the start position and a missing right
            // handle uses the target position.
            if (hasLH || hasRH)
            {
                if (!hasLH)
                {
                    lh = m_cachedTransform.position;
                }
                if (!hasRH)
                {
                    // This falls back to the destPosition argument whether or not hasPosition is
                    // set.
                    rh = destPosition;
                }
                m_positionUpdater.setHandles(lh, rh);
            }
            startMove(duration, callback);

            return true;
        }

        /// <summary>
        /// Only raises a flag; the snap, the end of the move and its callback happen on the next
        /// update, and nothing happens if no move is running.
        /// </summary>
        public virtual void skipMove()
        {
            if (m_moving)
            {
                m_movingSkip = true;
            }
        }

        /// <summary>
        /// The FOV updater is not reset here, although setUpdaterValue resets each updater anyway.
        /// </summary>
        protected virtual void resetUpdaters()
        {
            m_positionUpdater.reset();
            m_rotationUpdater.reset();
        }

        /// <summary>
        /// Resets the updater before setting from, to, time, param and easing method, so nothing is
        /// left over from a previous move.
        /// </summary>
        protected void setUpdaterValue<T>(ValueUpdater<T> updater, T from, T to, float duration, object param = null, UITweener.Method method = UITweener.Method.Linear)
        {
            updater.reset();
            updater.setFrom(from);
            updater.setTo(to);
            updater.setTime(duration);
            updater.setParam(param);
            updater.setMethod(method);
        }

        /// <summary>
        /// The callback of an interrupted move is replaced without ever being called.
        /// </summary>
        protected virtual void startMove(float duration, EventDelegate.Callback callback = null)
        {
            m_movingSkip = false;
            m_timeUpdater.reset();
            m_timeUpdater.setTime(duration);
            m_moveCallback = callback;
            m_moving = true;
        }

        /// <summary>
        /// The priority drops back to common before the callback, so the callback can start any new
        /// move.
        /// </summary>
        protected virtual void onMoveEnd(Vector3 destPosition, Vector3 destRotation)
        {
            // Runs before the callback, so a new move started from the callback passes moveTest at
            // any priority and keeps its own priority.
            m_currentMovePriority = COMMON_MOVE_PRIORITY;
            m_movingSkip = false;
            if (m_moveCallback != null)
            {
                EventDelegate.Callback callback = m_moveCallback;
                m_moveCallback = null;
                callback();
            }
        }

        /// <summary>
        /// Virtual so that moveTest follows a subclass's own idea of moving.
        /// </summary>
        public virtual bool isMoving()
        {
            return m_moving;
        }
    }
}
