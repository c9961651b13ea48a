/*
 * A plain in-memory camera keyframe with the same ISceneCameraPoint contract as SceneCameraPoint,
 * so it needs no GameObject or transform. It keeps rotation, position and both handles in fields
 * instead of on transforms. Every property pairs a has-flag with a value: setters raise the flag,
 * clears lower it, and applyTo consults only the flags. Its applyTo follows the same steps as
 * SceneCameraPoint.applyTo, so either kind can feed the same host camera.
 */
using UnityEngine;


namespace CyviDor
{
    public class SceneCameraPointData : ISceneCameraPoint
    {
        private bool m_hasCameraDistance = false;

        private bool m_hasCameraRotation = false;

        private bool m_hasCameraOffset = false;

        private bool m_hasCameraPosition = false;

        private bool m_hasCameraFOV = false;

        /// <summary>
        /// Handles carry their own flags here, whereas in SceneCameraPoint a handle exists whenever
        /// its transform reference is non-null.
        /// </summary>
        private bool m_hasLeftHandle = false;

        private bool m_hasRightHandle = false;

        private float m_cameraDistance = 0f;

        private Vector3 m_cameraRotation = Vector3.zero;

        private Vector3 m_cameraOffset = Vector3.zero;

        private Vector3 m_cameraPosition = Vector3.zero;

        private float m_cameraFOV = 0f;

        /// <summary>
        /// Handle values default to zero. The getters return the stored value even when the flag is
        /// false, with no fallback to the camera position.
        /// </summary>
        private Vector3 m_leftHandle = Vector3.zero;

        private Vector3 m_rightHandle = Vector3.zero;

        public void setCameraDistance(float value)
        {
            m_hasCameraDistance = true;
            m_cameraDistance = value;
        }

        public void setCameraRotation(Vector3 value)
        {
            m_hasCameraRotation = true;
            m_cameraRotation = value;
        }

        public void setCameraOffset(Vector3 value)
        {
            m_hasCameraOffset = true;
            m_cameraOffset = value;
        }

        public void setCameraPosition(Vector3 value)
        {
            m_hasCameraPosition = true;
            m_cameraPosition = value;
        }

        public void setCameraFOV(float value)
        {
            m_hasCameraFOV = true;
            m_cameraFOV = value;
        }

        public void clearCameraDistance()
        {
            m_hasCameraDistance = false;
            m_cameraDistance = 0f;
        }

        /// <summary>
        /// Unlike SceneCameraPoint, clearing rotation or position here also zeroes the stored
        /// value.
        /// </summary>
        public void clearCameraRotation()
        {
            m_hasCameraRotation = false;
            m_cameraRotation = Vector3.zero;
        }

        public void clearCameraOffset()
        {
            m_hasCameraOffset = false;
            m_cameraOffset = Vector3.zero;
        }

        public void clearCameraPosition()
        {
            m_hasCameraPosition = false;
            m_cameraPosition = Vector3.zero;
        }

        public void clearCameraFOV()
        {
            m_hasCameraFOV = false;
            m_cameraFOV = 0f;
        }

        public bool hasCameraDistance()
        {
            return m_hasCameraDistance;
        }

        public bool hasCameraRotation()
        {
            return m_hasCameraRotation;
        }

        public bool hasCameraOffset()
        {
            return m_hasCameraOffset;
        }

        public bool hasCameraPosition()
        {
            return m_hasCameraPosition;
        }

        public bool hasCameraFOV()
        {
            return m_hasCameraFOV;
        }

        public float getCameraDistance()
        {
            return m_cameraDistance;
        }

        public Vector3 getCameraRotation()
        {
            return m_cameraRotation;
        }

        public Vector3 getCameraOffset()
        {
            return m_cameraOffset;
        }

        public Vector3 getCameraPosition()
        {
            return m_cameraPosition;
        }

        public float getCameraFOV()
        {
            return m_cameraFOV;
        }

        public bool hasLeftHandle()
        {
            return m_hasLeftHandle;
        }

        public Vector3 getLeftHandle()
        {
            return m_leftHandle;
        }

        public void setLeftHandle(Vector3 value)
        {
            m_hasLeftHandle = true;
            m_leftHandle = value;
        }

        /// <summary>
        /// Lowers the flag but keeps the last value, so getLeftHandle still returns it after
        /// clearing. clearRightHandle behaves the same way.
        /// </summary>
        public void clearLeftHandle()
        {
            m_hasLeftHandle = false;
        }

        public bool hasRightHandle()
        {
            return m_hasRightHandle;
        }

        public Vector3 getRightHandle()
        {
            return m_rightHandle;
        }

        public void setRightHandle(Vector3 value)
        {
            m_hasRightHandle = true;
            m_rightHandle = value;
        }

        public void clearRightHandle()
        {
            m_hasRightHandle = false;
        }

        /// <summary>
        /// Uses the same order and rule as SceneCameraPoint.applyTo: flagged values go to the host
        /// camera, position is written to its transform, and applyCurrentValues gets true unless a
        /// position was set.
        /// </summary>
        public void applyTo(HostCameraBase hostCamera)
        {
            if (m_hasCameraDistance)
            {
                hostCamera.setCurrentDistance(m_cameraDistance);
            }

            if (m_hasCameraRotation)
            {
                hostCamera.setCurrentRotation(m_cameraRotation);
            }

            if (m_hasCameraOffset)
            {
                hostCamera.setCurrentOffset(m_cameraOffset);
            }

            if (m_hasCameraPosition)
            {
                hostCamera.transform.position = m_cameraPosition;
            }

            if (m_hasCameraFOV)
            {
                hostCamera.setCurrentFOV(m_cameraFOV);
            }

            hostCamera.applyCurrentValues(!m_hasCameraPosition);
        }
    }
}
