/*
     * 海上摄像机
     */
using System;
using UnityEngine;


namespace CyviDor{
    /// <summary>
    /// 海上摄像机
    /// </summary>
    public class ShipSceneCamera : HostCityCamera{
        public const float CAMERA_MOVE_SPEED_TOUCH = 0.15f;
        public const float CAMERA_MOVE_SPEED_MOUSE = 0.04f;


        /// <summary>
        /// This static state is shared by every ShipSceneCamera: the last registered instance, a
        /// pending-focus flag and the last requested focus position. All three outlive any single
        /// camera and are applied once a dummy exists.
        /// </summary>
        private static ShipSceneCamera m_instance = null;
        private static bool m_focusDummyNext = false;
        private static Vector3 m_focusDummyPosition = Vector3.zero;

        public static ShipSceneCamera instance{
            get{
                return m_instance;
            }
        }

        /// <summary>
        /// Stores the position even when no camera exists yet, so a later setup or initCamera can
        /// focus on it.
        /// </summary>
        public static void setFocus(Vector3 pos){
            m_focusDummyPosition = pos;
            if(m_instance != null){
                m_instance.setFocusPosition(pos);
            }
        }

        public static void setFollow(Vector3 pos){
            m_focusDummyPosition = pos;
            if(m_instance != null){
                m_instance.setFollowPosition(pos);
            }
        }


        /// <summary>
        /// The object the camera targets; it is created in initCamera and moved by focus calls and
        /// touch panning.
        /// </summary>
        GameObject m_focusDummy = null;

        public float cameraMoveSpeed = 0.07f;

        protected override void onAwakeInner(){
            base.onAwakeInner();

            m_instance = this;
        }

        protected override void onDestroyInner(){
            UIWrapperHelper.instance.destroy(m_focusDummy, true);
            m_focusDummy = null;

            // Clears the static reference only if it still points at this camera, so destroying an
            // older camera does not drop a newer one.
            if(m_instance != null && m_instance.Equals(this))
                m_instance = null;
        }

        protected override bool needCheckRegions {
            get {
                //不需要区域和判断
                return false;
            }
        }

        public void setFocusPosition(Vector3 pos){
            if(m_focusDummy != null){
                m_focusDummy.transform.position = pos;
                focusDummy();
            }else{
                // Without a dummy the request is only marked pending; the position used later
                // comes from the static m_focusDummyPosition, not from this pos argument.
                m_focusDummyNext = true;
            }
        }

        public void setFollowPosition(Vector3 pos){
            if(m_focusDummy != null){
                m_focusDummy.transform.position = pos;
                // With a dummy the camera moves there through startFollow(0.5f) instead of
                // jumping; without one this becomes a pending jump.
                startFollow(0.5f);
            }else{
                setFocusPosition(pos);
            }
        }


        protected override void initCamera(){
            cameraMoveSpeed = CAMERA_MOVE_SPEED_TOUCH;



            if(m_focusDummy == null){
                m_focusDummy = NGUITools.AddChild(null);
                m_focusDummy.name = "FocusDummy";
                m_focusDummy.transform.position = Vector3.zero;
                m_focusDummy.transform.localScale = Vector3.one;
            }

            customDefaultValues = true;
            m_vDefaultDistance = 45f;
            m_vDefaultRotation = new Vector3(15f, 0f, 0f);
            m_vDefaultOffset = new Vector3(0f, 1.5f, 3f);
            m_vDefaultFOV = 50f;

            setThisCameraFOV(m_vDefaultFOV);

            //获取触摸对象
            TouchAssist touchAssist = gameObject.GetComponent<TouchAssist>();
            if(touchAssist == null){
                touchAssist = gameObject.AddComponent<TouchAssist>();
            }
            touchAssist.setTouchLayerMask(GameCommonInfo.GAME_LAYER_DEFINE_Default);

            base.initCamera();

            // A focus requested before the dummy existed is applied after base.initCamera, using
            // the stored static position.
            if(m_focusDummyNext){
                m_focusDummy.transform.position = m_focusDummyPosition;
                focusDummy();
            }
        }

        protected void focusDummy(){
            m_focusDummyNext = false;
                
            // The dummy replaces the normal target with height 0, and the position-dummy flag that
            // the city setup may have set is cleared before resetCamera.
            setReplaceTarget(m_focusDummy);
            setReplaceTargetHeight(0);

            m_needUsePositionDummy = false;

            //直接跳转
            resetCamera();
        }


        protected override void setupCameraInner(BaseCopyConfigData config){
            base.setupCameraInner(config);
            
            // This runs after the city setup, so the clearing of m_needUsePositionDummy in
            // focusDummy overrides whatever the copy type chose.
            if(m_focusDummy == null){
                m_focusDummyNext = true;
            }else{
                m_focusDummy.transform.position = m_focusDummyPosition;
                focusDummy();
            }
        }
        
        protected override void unsetupCameraInner(){
            base.unsetupCameraInner();
            
            // Drops the dummy reference and cancels any pending focus, so a later setup finds no
            // dummy and marks focus as pending.
            m_focusDummy = null;
            m_focusDummyNext = false;
        }


        protected override void updatePositionInner(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced){
            // During a moving follow the base places the camera. Otherwise the camera updates only
            // while the dummy exists and a touch is active or the update is forced; on other
            // frames the destination is left untouched.
            if(m_movingFollow){
                base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
            }else{
                if(m_focusDummy != null){
                    if(TouchAssist.instance != null && TouchAssist.instance.isTouching()){
                        Vector2 delta = TouchAssist.instance.getTouchDeltaPosition();
                        // Dragging pans the dummy opposite the finger on the XZ plane. Example
                        // with speed 0.15: a delta of (10, -4) scales to (1.5, -0.6), so x drops
                        // by 1.5 and z rises by 0.6 before the region clamp.
                        delta *= cameraMoveSpeed;

                        Vector3 newPosition = m_focusDummy.transform.position;
                        newPosition.x -= delta.x;
                        newPosition.z -= delta.y;

                        //边缘限制
                        updateCameraByRegion(ref newPosition);

                        m_focusDummy.transform.position = newPosition;

                        base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
                    }
                    else if(forced){
                        Vector3 newPosition = m_focusDummy.transform.position;
                        updateCameraByRegion(ref newPosition);
                        m_focusDummy.transform.position = newPosition;

                        base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
                    }
                }
            }
        }
    }

}
