/*
 * Runs the host-following camera for parkour-style scenes, with fixed gap limits of 50 above and
 * below. On setup, copy type 17 turns on the follow state and leaves keep-face off. Other configs
 * make the host keep facing along the camera's real-time yaw, and that yaw is pushed to the host
 * again after every base update. Region handling matches the city camera: values are sampled at
 * the target position on entry and on each logic query, and leaving all regions restores defaults.
 * Unsetup releases keep-face and resets rotation, distance, offset and FOV.
 */
using UnityEngine;

namespace CyviDor{

    public class HostParkourCamera : HostCameraBase {
        public const float MIN_UPPER_GAP = 50.0f;
        public const float MIN_UNDER_GAP = 50.0f;

        protected bool m_needUsePositionDummy = false;///<是否需要使用位置占位物体为摄像机跟随
        /// <summary>
        /// This is true only for a CopyConfigData of copy type 17; it stops updatePositionInner
        /// from applying keep-face again each frame.
        /// </summary>
        private bool m_keepFaceCameraDisabled = false;

        public override bool usePositionDummy {
            get {
                return m_needUsePositionDummy;
            }
        }

        public override float minUpperGap {
            get {
                return MIN_UPPER_GAP;
            }
        }

        public override float minUnderGap {
            get {
                return MIN_UNDER_GAP;
            }
        }


        protected override void setupCameraInner(BaseCopyConfigData config){
            base.setupCameraInner(config);

            resetCurrentRotation();
            // A null config or a config that is not a CopyConfigData leaves the flag false, so the
            // per-frame keep-face call still runs for them.
            m_keepFaceCameraDisabled = config is CopyConfigData && (config as CopyConfigData).getCopyType() == 17;

            //根据副本类型设置摄像机参数
            if(config == null){
                m_needUsePositionDummy = false;
            }else if(config is CopyConfigData && (config as CopyConfigData).getCopyType() == 17){
                activeFollowState();//设置玩家特效角度跟随
                deactiveKeepFaceCamera();//设置主角角度朝向变动--跑酷类型场景主角角度是逐渐变化的，暂时不需要修改
            }else{
                //镜头跟随角色，解除角色控制器转向 -- 非手动转身
                if(m_host != null)
                    m_host.setKeepFaceCamera(true, getRealTimeRotation().y);

            }
        }
        
        protected override void unsetupCameraInner(){
            base.unsetupCameraInner();

            if(m_host != null){
                // Releases the keep-face state that setup and each update turned on, before the
                // current values are reset.
                m_host.setKeepFaceCamera(false, 0);
            }

            resetCurrentRotation();
            resetCurrentDistance();
            resetCurrentOffset();
            resetCurrentFOV();
        }


        protected override void updatePositionInner( ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced){
            // The host's yaw is set after the base update, from getRealTimeRotation().y, every
            // frame unless copy type 17 disabled it.
            base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);

            //镜头跟随角色，解除角色控制器转向 -- 非手动转身
            if(m_host != null && !m_keepFaceCameraDisabled)
                m_host.setKeepFaceCamera(true, getRealTimeRotation().y);
        }

        protected override void onUpdateFollowStateRotation(ref Vector3 destRotation){
            doUpdateFollowStateRotation(ref destRotation, true, true);
        }

        /****************************************************************** 区域摄影机 ******************************************************************/

        protected override void onInRegionNowInner(){
            base.onInRegionNowInner();
            if (m_currentRegion != null) {
                // Only the enabled channels are overwritten; the rest keep whatever setup or
                // earlier updates left.
                Vector3 lockPosition = getTargetPosition();
                if (m_currentRegion.enableAngle) {
                    setCurrentRotation(m_currentRegion.getFullAngleByZ(lockPosition));

                }
                if (m_currentRegion.enableDistance) {
                    float distance = m_currentRegion.getDistanceByZ(lockPosition);
                    setCurrentDistance(distance);
                }
                if (m_currentRegion.enableOffset) {
                    setCurrentOffset(m_currentRegion.getOffsetByZ(lockPosition, true));
                }
                if (m_currentRegion.enableFOV) {
                    setCurrentFOV(m_currentRegion.getFOVByZ(lockPosition, true));
                }
            }
        }


        /// <summary>
        /// Returns the region's angle at the target position when the region enables angles, or
        /// else the base rotation; the distance, offset and FOV getters below follow the same
        /// pattern.
        /// </summary>
        protected override Vector3 getCurrentRotationInLogic(){
            if (m_currentRegion != null && m_currentRegion.enableAngle) {
                return m_currentRegion.getFullAngleByZ(getTargetPosition());
            }
            return base.getCurrentRotationInLogic();
        }

        protected override float getCurrentDistanceInLogic(){
            if (m_currentRegion != null && m_currentRegion.enableDistance) {
                return m_currentRegion.getDistanceByZ(getTargetPosition());
            }
            return base.getCurrentDistanceInLogic();
        }

        protected override Vector3 getCurrentOffsetInLogic(){
            if (m_currentRegion != null && m_currentRegion.enableOffset) {
                return m_currentRegion.getOffsetByZ(getTargetPosition(), true);
            }
            return base.getCurrentOffsetInLogic();
        }

        protected override float getCurrentFOVInLogic(){
            if (m_currentRegion != null && m_currentRegion.enableFOV) {
                return m_currentRegion.getFOVByZ(getTargetPosition(), true);
            }
            return base.getCurrentFOVInLogic();
        }

        protected override void onCheckRegionEndInner(bool removeFromRegion){
            base.onCheckRegionEndInner(removeFromRegion);
            // Defaults return only when the host leaves a region and none is current; moving
            // straight into another region keeps the values.
            if(removeFromRegion){
                if(m_currentRegion == null){
                    resetCurrentDistance();
                    resetCurrentOffset();
                    resetCurrentRotation();
                    resetCurrentFOV();
                }
            }
        }
    }


}
