/*
 * Lets the player orbit the camera around the host by touch drag, on top of the city camera's
 * logic, with region checks turned off. Each frame, while a touch is active and the global
 * joystick state is off, the drag delta turns yaw and pitch and is remembered. After release, the
 * remembered delta keeps turning the camera while it decays toward zero. Pitch is clamped and also
 * drives FOV, so tilting changes the field of view. initCamera swaps in touch speeds and custom
 * defaults before the base initialization runs.
 */
using UnityEngine;


namespace CyviDor{
    public class HostControlCamera : HostCityCamera {
        public const float CAMERA_MOVE_SPEED_TOUCH = 0.1f;
        public const float CAMERA_MOVE_SPEED_MOUSE = 0.04f;
        public const float CAMERA_CLOSE_SPEED_TOUCH = 0.1f;
        public const float CAMERA_CLOSE_SPEED_MOUSE = 0.05f;
        public const float CAMERA_INERTIA_SPEED_TOUCH = 1f;
        public const float CAMERA_INERTIA_SPEED_MOUSE = 2f;

        /// <summary>
        /// These are per-frame rotation gains applied to the drag delta; initCamera overwrites the
        /// inspector values with the touch constants.
        /// </summary>
        public float cameraMoveSpeed = 0.07f;
        public float cameraCloseSpeed = 0.05f;
        public float cameraInertiaSpeed = 2f;

        /// <summary>
        /// These hold the pitch limits in degrees, the FOV limits, and the pitch span that maps
        /// onto those FOV limits.
        /// </summary>
        public Vector2 cameraCloseAngleRange = new Vector2(0f, 90f);
        public Vector2 cameraCloseFOVRange = new Vector2(10f, 90f);
        public Vector2 cameraCloseFOVAngleRange = new Vector2(0f, 30f);

        private bool m_joystickLocked = false;
    

        /// <summary>
        /// Holds the last drag delta; it feeds the release inertia and is cleared on each setup.
        /// </summary>
        Vector2 m_deltaLeft = Vector2.zero;

        protected override void onAwakeInner(){
            base.onAwakeInner();
        }

        protected override void onDestroyInner(){
        }

        protected override bool needCheckRegions {
            get {
                //不需要区域和判断
                return false;
            }
        }


        protected override void initCamera(){
            cameraMoveSpeed = CAMERA_MOVE_SPEED_TOUCH;
            cameraCloseSpeed = CAMERA_CLOSE_SPEED_TOUCH;
            cameraInertiaSpeed = CAMERA_INERTIA_SPEED_TOUCH;

            customDefaultValues = true;
            m_vDefaultDistance = 10f;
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
        }

        protected override void setupCameraInner(BaseCopyConfigData config){
            base.setupCameraInner(config);

            if(TouchAssist.instance != null){
                TouchAssist.instance.setIgnoreJoystickState(false);
                TouchAssist.instance.setIgnoreUICover(true);
                TouchAssist.instance.setIgnoreWindowShown(false);
            }

            m_deltaLeft.Set(0, 0);
        }


        protected override void unsetupCameraInner(){
            base.unsetupCameraInner();
        }


        protected override void updatePositionInner(ref Vector3 destPosition, ref Vector3 destRotation, ref float destFOV, bool forced){

            // This block is skipped while the base is moving to follow or when no TouchAssist
            // instance exists; the base update still runs afterwards.
            if(!m_movingFollow && TouchAssist.instance != null){
                if(TouchAssist.instance.isTouching()){
                    if(!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.JOYSTICK_STATE)) {
                        Vector2  visualDelta  = TouchAssist.instance.getTouchDeltaPosition();

                        //记录触摸移动向量
                        m_deltaLeft.Set(visualDelta.x, visualDelta.y);

                        //实际调整摄像机旋转度
                        if(visualDelta.x != 0.0 || visualDelta.y != 0.0) {
                            updateRotation(visualDelta);
                        }

                        //锁定摇杆
                        lockJoystick();
                    }
                }else{
                    //松开触摸状态下摄像机向相反方向缓冲一段
                    if(m_deltaLeft.x != 0f || m_deltaLeft.y != 0f){
                        // Each frame the delta moves toward zero by the fraction deltaTime ×
                        // cameraInertiaSpeed. With speed 1 at 60 fps it shrinks by about 1.7% per
                        // frame, so the turn fades out gradually.
                        m_deltaLeft = Vector2.Lerp(m_deltaLeft, Vector2.zero, Time.deltaTime * cameraInertiaSpeed);
                        updateRotation(m_deltaLeft);
                    }

                    //解锁摇杆
                    unlockJoystick();
                }
            }

            //获得新的普通数据
            base.updatePositionInner(ref destPosition, ref destRotation, ref destFOV, forced);
        }





        /****************** 具体自定义操作 ******************/
        protected void updateRotation(Vector2 delta){
            // Example with touch speeds of 0.1: a delta of (20, 10) adds 2° to yaw and subtracts
            // 1° from pitch, and pitch is then clamped to 0–90. A pitch of 15 gives fovRange 0.5
            // and an FOV of 50. Mathf.Lerp clamps its factor, so any pitch at or above 30 gives an
            // FOV of 90.
            Vector3 destAngle = getCurrentRotation();

            //更新横向旋转度
            destAngle.y += delta.x * cameraMoveSpeed;

            //更新纵向旋转度
            destAngle.x -= delta.y * cameraCloseSpeed;



            //更新纵向旋转度--限制
            if(destAngle.x < cameraCloseAngleRange.x) {
                destAngle.x = cameraCloseAngleRange.x;
            }
            if(destAngle.x > cameraCloseAngleRange.y) {
                destAngle.x = cameraCloseAngleRange.y;
            }

            
            setCurrentRotation(destAngle);

            //根据俯视动作修改FOV
            float fovRange = (destAngle.x - cameraCloseFOVAngleRange.x)/(cameraCloseFOVAngleRange.y - cameraCloseFOVAngleRange.x);
            float fovDest = Mathf.Lerp(cameraCloseFOVRange.x, cameraCloseFOVRange.y, fovRange);
            setCurrentFOV(fovDest);
        }


        // 锁定摇杆
        protected void lockJoystick() {
        }

        // 解除摇杆
        protected void unlockJoystick() {
        }

    }


}
