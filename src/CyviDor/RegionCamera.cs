/*
 * Keeps a camera destination inside a box taken from region data, using the current region if one
 * is set and otherwise the region given when the manager was created. X and Z are clamped between
 * topLeftPoint and bottomRightPoint whichever way the corners are ordered, and Y is clamped
 * between topLeftPoint.y and that value plus height. Setting ignoreJudgeRegion turns the clamp off
 * entirely.
 */
using UnityEngine;

namespace CyviDor{
    public class RegionCamera : MonoBehaviour{
        protected CameraRegionData m_cameraRegion;///<创建管理器时创建
        protected CameraRegionData m_currentCameraRegion;///<动态变换
        public bool ignoreJudgeRegion = false;///<不考虑区域高度限制

        public void setCameraRegion(CameraRegionData cameraRegion){
            m_cameraRegion = cameraRegion;
        }

        public void setCurrentCameraRegion(CameraRegionData region){
            m_currentCameraRegion = region;
        }
    
        /// <summary>
        /// With no region data at all, or with ignoreJudgeRegion set, destPosition is returned
        /// unchanged.
        /// </summary>
        protected void updateCameraByRegion(ref Vector3 destPosition){
            CameraRegionData config = m_currentCameraRegion;
            if(config == null){
                config = m_cameraRegion;
            }

            if(config == null)
                return;

            if(ignoreJudgeRegion){
                return;
            }
            
            // The corner order picks the clamp direction. Example: topLeft.x 100 and bottomRight.x
            // 20 take the reversed branch, so x 150 becomes 100 and x 10 becomes 20.
            if(config.topLeftPoint.x <= config.bottomRightPoint.x) {//--九格坐标系----------以20格为例
                //上左标坐标体系  可能x比较大，ｚ比较大   可能x比较小，ｚ比较小
                if(destPosition.x < config.topLeftPoint.x) {//--如果摄像机的位置X小于左上角的坐标x，则目标位置强制设置回左上角
                    destPosition.x = config.topLeftPoint.x;
                }
                if(destPosition.x > config.bottomRightPoint.x) {//如果摄像机的位置X大于右下角的坐标x，则目标位置强制设置为右下角
                    destPosition.x = config.bottomRightPoint.x;
                }
            }else {
                //反向坐标体系：可能x比较大，ｚ比较大   可能x比较小，ｚ比较小
                if(destPosition.x > config.topLeftPoint.x) {
                    destPosition.x = config.topLeftPoint.x;
                }
                if(destPosition.x < config.bottomRightPoint.x) {
                    destPosition.x = config.bottomRightPoint.x;
                }
            }

            // Z is handled independently of X, so one axis may be ascending while the other is
            // reversed.
            if(config.topLeftPoint.z <= config.bottomRightPoint.z) {
                //正向坐标体系：可能x比较大，ｚ比较大   可能x比较小，ｚ比较小
                if(destPosition.z < config.topLeftPoint.z) {
                    destPosition.z = config.topLeftPoint.z;
                }
                if(destPosition.z > config.bottomRightPoint.z) {
                    destPosition.z = config.bottomRightPoint.z;
                }
            }else {
                //反向坐标体系：可能x比较大，ｚ比较大   可能x比较小，ｚ比较小
                if(destPosition.z > config.topLeftPoint.z) {
                    destPosition.z = config.topLeftPoint.z;
                }
                if(destPosition.z < config.bottomRightPoint.z) {
                    destPosition.z = config.bottomRightPoint.z;
                }
            }
            
            //限制高度
            if(destPosition.y < config.topLeftPoint.y) {
                // Height uses topLeftPoint.y as its floor and topLeftPoint.y + height as its
                // ceiling; bottomRightPoint.y plays no part.
                destPosition.y = config.topLeftPoint.y;
            }else if(destPosition.y > (config.topLeftPoint.y + config.height)) {
                destPosition.y = (config.topLeftPoint.y + config.height);
            }
        }
    }

}
