/*
 * Follows a target with angle, distance, offset and FOV taken from the current region wherever
 * that region enables the value, and from the base class otherwise. When a region becomes current,
 * onInRegionNowInner sets the current values straight to what the region gives at the target's
 * position, and the *InLogic overrides supply the same region values on request. When the camera
 * leaves a region and none is current, all four are reset. Pause saves the transform and disables
 * the component, and Resume puts the transform back and enables it again.
 */
using LitJson;
using UnityEngine;

namespace CyviDor
{
    public class HostCamera : HostCameraBase
    {
        /// <summary>
        /// Returned by minUpperGap; the lower limit, MIN_UNDER_GAP, is 0.
        /// </summary>
        public const float      MIN_UPPER_GAP = 22f;
        public const float      MIN_UNDER_GAP = 0.0f;

        protected const float   ViewWidthPix = 960.0f;		// 该设计设备的横竖尺寸
        protected const float   ViewHeightPix = 640.0f;

        /// <summary>
        /// Filled at start and by Pause, and written back to the transform by Resume.
        /// </summary>
        protected Quaternion    m_vPauseRotation;                               //旋转存储(暂停)
        protected Vector3       m_vPausePosition = Vector3.zero;                //位置存储(暂停)
        
        public override bool usePositionDummy
        {
            get
            {
                return true;
            }
        }

        public override float minUpperGap
        {
            get
            {
                return MIN_UPPER_GAP;
            }
        }

        public override float minUnderGap
        {
            get
            {
                return MIN_UNDER_GAP;
            }
        }

        protected override void onStartInner()
        {
            base.onStartInner();
            m_vPausePosition = transform.position;
            m_vPauseRotation = transform.rotation;
        }

        /// <summary>
        /// A paused (disabled) camera does not count as the default view.
        /// </summary>
        public bool isDefaultView()
        {
            if(!enabled)
            {
                return false;
            }
            return true;
        }

        public void Pause()
        {
            m_vPausePosition = transform.position;
            m_vPauseRotation = transform.rotation;
            enabled = false;
        }

        public void Resume()
        {
            // Without this check, a Resume while the camera is running would snap it back to the
            // pose saved at the last Pause or start.
            if (enabled)
            {
                return;
            }
            transform.rotation = m_vPauseRotation;
            transform.position = m_vPausePosition;
            enabled = true;
        }

        protected override void onInRegionNowInner()
        {
            base.onInRegionNowInner();
            //Region发生变化的时候，当前摄像机参数同步至Region指示的参数
            if (m_currentRegion != null)
            {
                // All four values are looked up by the target's current position, so the camera
                // jumps to the region's settings instead of easing toward them.
                Vector3     targetPosition = getTargetPosition();
                //切换旋转
                if (m_currentRegion.enableAngle)
                {
                    setCurrentRotation(m_currentRegion.getAngleByZ(targetPosition, true));
                }
                //切换距离
                if (m_currentRegion.enableDistance)
                {
                    setCurrentDistance(m_currentRegion.getDistanceByZ(targetPosition, true));
                }
                //切换偏移
                if (m_currentRegion.enableOffset)
                {
                    setCurrentOffset(m_currentRegion.getOffsetByZ(targetPosition, true));
                }
                if (m_currentRegion.enableFOV)
                {
                    setCurrentFOV(m_currentRegion.getFOVByZ(targetPosition, true));
                }
            }
        }

        /// <summary>
        /// Each *InLogic override below uses the region value only when the region enables that
        /// value, and the base value otherwise.
        /// </summary>
        protected override Vector3 getCurrentRotationInLogic()
        {
            if (m_currentRegion != null && m_currentRegion.enableAngle)
            {
                return m_currentRegion.getAngleByZ(getTargetPosition(), true);
            }
            return base.getCurrentRotationInLogic();
        }

        protected override float getCurrentDistanceInLogic()
        {
            if (m_currentRegion != null && m_currentRegion.enableDistance)
            {
                return m_currentRegion.getDistanceByZ(getTargetPosition(), true);
            }
            return base.getCurrentDistanceInLogic();
        }

        protected override Vector3 getCurrentOffsetInLogic()
        {
            if (m_currentRegion != null && m_currentRegion.enableOffset)
            {
                return m_currentRegion.getOffsetByZ(getTargetPosition(), true);
            }
            return base.getCurrentOffsetInLogic();
        }

        protected override float getCurrentFOVInLogic()
        {
            if (m_currentRegion != null && m_currentRegion.enableFOV)
            {
                return m_currentRegion.getFOVByZ(getTargetPosition(), true);
            }
            return base.getCurrentFOVInLogic();
        }

        protected override void onCheckRegionEndInner(bool removeFromRegion)
        {
            base.onCheckRegionEndInner(removeFromRegion);
            // 如果发生了切换，应该把参数恢复到切换之前的状态。
            if (removeFromRegion && m_currentRegion == null)
            {
                resetCurrentDistance();
                resetCurrentOffset();
                resetCurrentRotation();
                resetCurrentFOV();
            }
        }
    }
}
