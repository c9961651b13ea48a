/*
 * Takes over the main camera for a close view near the host. initCamera pauses the HostCamera on
 * the main camera, applies the stored rotation and a perspective FOV, and finds the player's
 * visual transform. Each Update then places the camera at the host position plus a fixed offset,
 * with optional per-axis locks. turnLeft and turnRight start timed yaw turns of the camera, and of
 * the host when the helper exists, within a total bounded by maxAngle; during a turn the follow
 * step is skipped. OnDestroy removes the helper and resumes the paused HostCamera.
 */
using UnityEngine;




//第一人称摄像机
namespace CyviDor{
	class SecondPersonCamera : MonoBehaviour {

        public bool bLockCameraIn = true;
        protected Transform m_cameraTrans = null;
        protected Transform m_hostTrans = null;
        protected bool m_bEnableUpdate = false;

        // 锁定摄像机左右上下移动
        public bool bLockCameraOut = false;
        public bool bLockCameraDown = false;
        public bool bLockCameraLeftAndRight = false;

        // 旋转信息
        private float m_rotateVal;
        /// <summary>
        /// m_rotateVal is the total yaw applied so far (negative to the left), m_rotateSpeed is
        /// signed degrees per unit of GlobalTimer.deltaTime and sets the direction, m_rotateAngle
        /// is the angle left in the current turn, and m_rotateLimit holds the left (x) and right
        /// (y) bounds.
        /// </summary>
        private float m_rotateSpeed;
        private float m_rotateAngle;
        private Vector2 m_rotateLimit = Vector2.zero;

        /// <summary>
        /// Set on the first initHelper call and never cleared, so the helper's position is captured
        /// once and reused for every later turn.
        /// </summary>
        private bool m_initHelper = false;   // 是否已经初始化辅助对象
        private Transform m_helper = null;

        // 摄像机在角色坐标系下的偏移
        // z 大于 0表示摄像机放置在角色前方，z小于0表示摄像机放置在角色后方
        public Vector3 m_offsetPosition = new Vector3(0.5f, 1.2f, -1.4f);              
        // 摄像机相对世界坐标系的初始化变换信息
        public Quaternion m_rotation = Quaternion.Euler(2.0f, 0.0f, 0.0f);
        // 摄像机的视角
        public float m_field = 45f;

        void Awake() {

        }

        void Start() {

        }

        // 初始化摄像机
        public void initCamera() {
            // initCamera clears every lock, so locks must be set after it to take effect.
            m_bEnableUpdate = true;

            // 锁定摄像机
            bLockCameraIn = false;
            bLockCameraOut = false;
            bLockCameraDown = false;
            bLockCameraLeftAndRight = false;

            // 停止hostcamera
            HostCamera tpscamera = Camera.main.GetComponent<HostCamera>();
            if(null != tpscamera) {
                tpscamera.Pause();
            }

            // 获取摄像机原理初始化
            m_cameraTrans = Camera.main.gameObject.transform;  
            m_cameraTrans.rotation = m_rotation;
            Camera.main.orthographic = false;
            Camera.main.fieldOfView = m_field;

            // With no player, m_hostTrans keeps its previous value, so Update may leave the camera
            // where initCamera put it.
            IPlayer host = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (host != null) {
                m_hostTrans = host.getVisualObject().transform;
            }
        }

        // 初始化辅助元素
        private void initHelper() {
            if(m_initHelper) {
                return;
            }
            m_initHelper = true;
            if(m_hostTrans == null) {
                return;
            }
            if(m_helper == null) {
                m_helper = NGUITools.AddChild(gameObject).transform;
                m_helper.name = "bigskill_helper";
            }
            // The helper marks the host position when the first turn starts, and each turn step
            // moves the host back onto that point.
            m_helper.position = m_hostTrans.position;

        }

        void Update() {
            if(!m_bEnableUpdate) {
                return;
            }

            // 进入旋转状态
            if(m_rotateAngle > 0.0f) {
                // While a turn is running only the turn step runs; each of the two update methods
                // returns at once unless the sign of the speed matches its direction.
                float deltaTime = GlobalTimer.deltaTime;
                updateTurnLeft(deltaTime);
                updateTurnRight(deltaTime);
                return;
            }

            if(null != m_hostTrans) {
                Vector3 position = m_hostTrans.position;
                // The offset is added in world axes and is not rotated by the host's facing.
                Vector3 dest = position + m_offsetPosition;

                // 更新摄像机的位置

                // 锁死摄像机远近
                if(bLockCameraIn) {
                    // bLockCameraIn stops the camera's z from increasing, bLockCameraOut stops it
                    // from decreasing, bLockCameraDown stops y from dropping, and
                    // bLockCameraLeftAndRight freezes x at its current value.
                    if(dest.z > m_cameraTrans.position.z) {
                        dest.z = m_cameraTrans.position.z;
                    }
                }

                if(bLockCameraOut) {
                    if(dest.z < m_cameraTrans.position.z) {
                        dest.z = m_cameraTrans.position.z;
                    }
                }

                // 锁死摄像机高低
                if(bLockCameraDown) {
                    if(dest.y < m_cameraTrans.position.y) {
                        dest.y = m_cameraTrans.position.y;
                    }
                }

                // 锁死摄像机左右
                if(bLockCameraLeftAndRight) {
                    dest.x = m_cameraTrans.position.x;
                }

                m_cameraTrans.position = dest;
            }
        }

        void OnDestroy() {
            if (m_helper != null) {
                UIWrapperHelper.instance.destroy(m_helper, true);
                m_helper = null;
            }

            if(null == Camera.main) {
                return;
            }

            // 恢复hostcamera
            HostCamera tpscamera = Camera.main.GetComponent<HostCamera>();
            if(null != tpscamera) {
                tpscamera.Resume();
            }
        }

        public void setUpdateAble(bool bEnble) {
            m_bEnableUpdate = bEnble;
        }

        public bool getUpdateAble() {
            return m_bEnableUpdate;
        }

        public void turnLeft(float angle, float speed, float maxAngle) {
            // 旋转超限
            if(m_rotateVal <= -maxAngle) {
                // The request is ignored once the accumulated yaw already sits at or past the left
                // bound; otherwise it replaces any turn in progress.
                return;
            }

            initHelper();

            m_rotateAngle = angle;
            m_rotateSpeed = -speed;
            m_rotateLimit.x = -maxAngle;
        }

        public void turnRight(float angle, float speed, float maxAngle) {
            // 旋转超限
            if(m_rotateVal >= maxAngle) {
                return;
            }

            initHelper();

            m_rotateAngle = angle;
            m_rotateSpeed = speed;
            m_rotateLimit.y = maxAngle;
        }

        /// <summary>
        /// Example: angle 30, speed 60, maxAngle 45, m_rotateVal 0 and deltaTime 0.1 give a delta
        /// of -6, so m_rotateVal becomes -6 and 24 degrees remain. If m_rotateVal were -40, delta
        /// would shrink to -5, m_rotateVal would stop at -45 and the next step would stop the turn.
        /// </summary>
        protected void updateTurnLeft(float deltaTime) {
            if(m_rotateSpeed >= 0) {
                return;
            }

            // 旋转到位后停机
            if(m_rotateAngle <= 0) {
                stopTurn();
                return;
            }
            float delta = m_rotateSpeed * deltaTime;

            // 不能超越极限
            if(m_rotateVal + delta < m_rotateLimit.x) {
                delta = m_rotateLimit.x - m_rotateVal;
                m_rotateVal = m_rotateLimit.x;
                m_rotateAngle = 0.0f;
            }
            else {
                m_rotateVal += delta;
            }

            // Because delta is negative here, adding it reduces the remaining angle;
            // updateTurnRight subtracts its positive delta to the same effect.
            m_rotateAngle += delta;

            m_cameraTrans.Rotate(0f, delta, 0f);

            if(m_helper != null && m_hostTrans != null) {
                m_hostTrans.Rotate(0f, delta, 0f);
                m_hostTrans.position = m_helper.position;
            }
        }

        protected void updateTurnRight(float deltaTime) {
            if(m_rotateSpeed <= 0) {
                return;
            }

            // 旋转到位后停机
            if(m_rotateAngle <= 0) {
                stopTurn();
                return;
            }
            float delta = m_rotateSpeed * deltaTime;

            // 不能超越极限
            if(m_rotateVal + delta > m_rotateLimit.y) {
                delta = m_rotateLimit.y - m_rotateVal;
                m_rotateVal = m_rotateLimit.y;
                m_rotateAngle = 0.0f;

            }
            else {
                m_rotateVal += delta;
            }

            m_rotateAngle -= delta;

            m_cameraTrans.Rotate(0f, delta, 0f);

            if(m_helper != null && m_hostTrans != null) {
                m_hostTrans.Rotate(0f, delta, 0f);
                m_hostTrans.position = m_helper.position;
            }
        }

        public void stopTurn() {
            m_rotateAngle = 0.0f;
            m_rotateSpeed = 0.0f;
        }
    }

}
