/*
 * Drives the host-following camera in city-style scenes. On setup it picks position-dummy use,
 * keep-face and follow states from the copy config's type, and on unsetup it returns rotation,
 * distance, offset and FOV to defaults. While the host stands in a camera region, those four
 * values come from the region sampled at the target position, both once on entry and every time
 * the base asks for its logic values. Leaving all regions resets them. Per-frame placement goes to
 * the base unless the sea-camera flag is on, in which case the camera is placed behind the host's
 * horizontal motion.
 */
using UnityEngine;

namespace CyviDor{

    public class HostCityCamera : HostCameraBase {
        /// <summary>
        /// These gap limits are returned through minUpperGap and minUnderGap; this class allows an
        /// upper gap of 0 and an under gap down to -500.
        /// </summary>
        public const float MIN_UPPER_GAP = 0.0f;
		public const float MIN_UNDER_GAP = -500.0f;

        protected bool m_needUsePositionDummy = false;///<是否需要使用位置占位物体为摄像机跟随
        protected bool m_needSeaCamera = false;///<海上增加朝向跟随移动的摄像机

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

            // Rotation is reset before the config is read, so each setup starts from the default
            // angle whatever the previous scene left behind.
            resetCurrentRotation();

            //根据副本类型设置摄像机参数
            if(config == null){
                m_needUsePositionDummy = false;
                deactiveKeepFaceCamera();
            }else{
                int copyType = config != null ? config.getType() : 1;
                
                //跳转场景--世界地图副本需要使用位置占位物体为摄像机跟随
                m_needUsePositionDummy = copyType == 1;

                // Copy types 1, 11, 6 and 7 turn keep-face on; any type not listed in these
                // branches turns it off.
                if(copyType == 1 || copyType == 11 || copyType == 6 || copyType == 7){
                    activeKeepFaceCamera();
                }else if(copyType == 4){
                    //海上副本下摆动一下镜头
                    if(m_host != null){
                        // Follow with keep-face off is chosen only for a SceneConfigData whose
                        // move type SeaBagConfigData.IsLandingType accepts while the host's
                        // landing id is 0; every other sea case with a host gets follow off and
                        // keep-face on.
                        if(config is SceneConfigData && SeaBagConfigData.IsLandingType((config as SceneConfigData).getSceneMoveType()) && m_host.getLandingId() == 0){
                            //海上副本下传送场景摆动一下
                            activeFollowState();
                            deactiveKeepFaceCamera();
                        }else{
                            //海上副本下传送船摄像机不晃动
                            deactiveFollowState();
                            activeKeepFaceCamera();
                        }
                    }else{
                        // With no host, both follow and keep-face are switched off.
                        deactiveFollowState();
                        deactiveKeepFaceCamera();
                    }
                }else{
                    deactiveKeepFaceCamera();
                }
            }
        }
        
        protected override void unsetupCameraInner(){
            base.unsetupCameraInner();

            resetCurrentRotation();
            resetCurrentDistance();
            resetCurrentOffset();
            resetCurrentFOV();
        }



        protected override void updatePositionInner(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced){

            if(m_needSeaCamera && m_host != null){
                //基于代码工作，摄像机跟随主角面朝方向，不依赖方向变量
                updateSeaCamera(ref destPosition, ref destRotation, ref destFOV);
            }else{
                base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
            }
        }


        private float fAngularVelocity;
        private Vector3 vVelocity;
        /// <summary>
        /// Reads the velocity from the fighter's player data and falls back to the host's direction
        /// when that is near zero; if both are near zero the destination is left untouched. The yaw
        /// becomes the angle from world forward to that vector, and the camera sits the current
        /// distance behind it on the XZ plane at a fixed height of 2.87. Example: velocity (3, 0,
        /// 4) gives tempLength -5, so with distance 10 the camera lands 6 back on x and 8 back on z
        /// from the host.
        /// </summary>
        protected void updateSeaCamera(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV){
            fAngularVelocity = m_host.getFighter().getPlayerDataMediator().getAngularVelocity();
            vVelocity = m_host.getFighter().getPlayerDataMediator().getVelocity();

            // 0.00001 is a threshold on squared length, so vectors shorter than about 0.003 count
            // as zero.
            if(Vector3.SqrMagnitude(vVelocity) < 0.00001f){
                vVelocity = m_host.getDirection();
            }
            if(Vector3.SqrMagnitude(vVelocity) < 0.00001f){
                return;
            }

            destRotation.y = UtilityFunction.angle_360(Vector3.forward, vVelocity);
            float tempLength = -Mathf.Sqrt(vVelocity.x * vVelocity.x + vVelocity.z * vVelocity.z);
            destPosition.x = m_host.getPosition3().x + getCurrentDistance() * vVelocity.x / tempLength;
            destPosition.z = m_host.getPosition3().z + getCurrentDistance() * vVelocity.z / tempLength;
            destPosition.y = 2.87f;
        }


        /****************************************************************** 区域摄影机 ******************************************************************/

        protected override void onInRegionNowInner(){
            base.onInRegionNowInner();
            if (m_currentRegion != null) {
                // Values are sampled once at the target position on entering the region, and only
                // the channels the region enables are overwritten.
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
        /// Each logic getter returns the current region's value for its channel when that channel
        /// is enabled, sampling again at the target position on every call. Otherwise it falls back
        /// to the base value.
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
            // Defaults come back only when the host left a region and no other region is current;
            // passing straight into another region keeps the values.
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
