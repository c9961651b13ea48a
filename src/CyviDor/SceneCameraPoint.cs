/*
 * A camera keyframe placed in the scene that records which camera properties it overrides, and
 * applyTo writes only those onto a HostCameraBase. Rotation and position live on the component's
 * own transform, while distance, offset and FOV are stored in fields. Each property has a has-flag
 * that its setter raises and its clear method lowers, and applyTo tests the flag rather than the
 * value. The m_cameraRotation and m_cameraPosition fields are a serialized cache that Start copies
 * onto the transform and clearOldCache empties. Optional left and right handle transforms supply
 * extra positions and fall back to the point's own position when absent.
 */
using UnityEngine;


namespace CyviDor
{
    /// <summary>
    /// ExecuteInEditMode makes Start run in the editor as well, so the cached rotation and position
    /// are pushed onto the transform there too.
    /// </summary>
    [ExecuteInEditMode]
    public class SceneCameraPoint : MonoBehaviour, ISceneCameraPoint
    {
        /// <summary>
        /// Both handles are optional. While a handle is null, its getter falls back to the point's
        /// position and its setter does nothing.
        /// </summary>
        [SerializeField, HideInInspector]
        private Transform m_leftHandle;

        [SerializeField, HideInInspector]
        private Transform m_rightHandle;

        /// <summary>
        /// applyTo reads these flags. A value whose flag is false is ignored even if it is
        /// non-zero.
        /// </summary>
        [HideInInspector, SerializeField]
        private bool m_hasCameraDistance = false;

        [HideInInspector, SerializeField]
        private bool m_hasCameraRotation = false;

        [HideInInspector, SerializeField]
        private bool m_hasCameraOffset = false;

        [HideInInspector, SerializeField]
        private bool m_hasCameraPosition = false;

        [SerializeField, HideInInspector]
        private bool m_hasCameraFOV = false;

        [HideInInspector, SerializeField]
        private float m_cameraDistance = 0f;

        /// <summary>
        /// Serialized cache for rotation. setCameraRotation writes the transform and never this
        /// field, so this class changes the cache only through clearOldCache.
        /// </summary>
        [HideInInspector, SerializeField]
        private Vector3 m_cameraRotation = Vector3.zero;

        [HideInInspector, SerializeField]
        private Vector3 m_cameraOffset = Vector3.zero;

        [SerializeField, HideInInspector]
        private Vector3 m_cameraPosition = Vector3.zero;

        [SerializeField, HideInInspector]
        private float m_cameraFOV = 0f;

        void Start()
        {
            // The cache is copied onto the transform only when UtilityFunction.isVector3Zero
            // rejects it; otherwise the transform keeps the angles it was placed with.
            if (!UtilityFunction.isVector3Zero(m_cameraRotation))
            {
                transform.localEulerAngles = m_cameraRotation;
            }

            if (!UtilityFunction.isVector3Zero(m_cameraPosition))
            {
                transform.position = m_cameraPosition;
            }
        }

        /// <summary>
        /// Resets only the two cached vectors. The transform, all has-flags and the distance,
        /// offset and FOV values are left as they are.
        /// </summary>
        public void clearOldCache()
        {
            m_cameraRotation = Vector3.zero;
            m_cameraPosition = Vector3.zero;
        }

        public void setCameraDistance(float value)
        {
            m_hasCameraDistance = true;
            m_cameraDistance = value;
        }

        /// <summary>
        /// Writes straight to the transform's local Euler angles, so getCameraRotation reflects the
        /// change at once while getCameraRotationCache does not.
        /// </summary>
        public void setCameraRotation(Vector3 value)
        {
            m_hasCameraRotation = true;
            transform.localEulerAngles = value;
        }

        public void setCameraOffset(Vector3 value)
        {
            m_hasCameraOffset = true;
            m_cameraOffset = value;
        }

        /// <summary>
        /// Moves the point itself in world space and, like the rotation setter, leaves the cache
        /// field untouched.
        /// </summary>
        public void setCameraPosition(Vector3 value)
        {
            m_hasCameraPosition = true;
            transform.position = value;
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
        /// Only lowers the flag. The transform keeps its rotation, whereas the field-backed clears
        /// also zero their stored value.
        /// </summary>
        public void clearCameraRotation()
        {
            m_hasCameraRotation = false;
        }

        public void clearCameraOffset()
        {
            m_hasCameraOffset = false;
            m_cameraOffset = Vector3.zero;
        }

        /// <summary>
        /// Only lowers the flag. The transform stays where it is.
        /// </summary>
        public void clearCameraPosition()
        {
            m_hasCameraPosition = false;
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
            // Reads the transform live in local space, while the position getters work in world
            // space.
            return transform.localEulerAngles;
        }

        public Vector3 getCameraRotationCache()
        {
            return m_cameraRotation;
        }

        public Vector3 getCameraOffset()
        {
            return m_cameraOffset;
        }

        public Vector3 getCameraPosition()
        {
            return transform.position;
        }

        public Vector3 getCameraPositionCache()
        {
            return m_cameraPosition;
        }

        public float getCameraFOV()
        {
            return m_cameraFOV;
        }

        public bool hasLeftHandle()
        {
            return m_leftHandle != null;
        }

        /// <summary>
        /// Returns the handle's world position, or the point's own position when no handle
        /// transform is linked, so the result is never left unset.
        /// </summary>
        public Vector3 getLeftHandle()
        {
            if (m_leftHandle != null)
            {
                return m_leftHandle.transform.position;
            }

            return getCameraPosition();
        }

        /// <summary>
        /// Ignored when no handle transform is linked, so link one with setLeftHandleTransform
        /// first.
        /// </summary>
        public void setLeftHandle(Vector3 value)
        {
            if (m_leftHandle != null)
            {
                m_leftHandle.transform.position = value;
            }
        }

        public void setLeftHandleTransform(Transform value)
        {
            m_leftHandle = value;
        }

        public Transform getLeftHandleTransform()
        {
            return m_leftHandle;
        }

        /// <summary>
        /// Only unlinks the transform. The handle object itself stays in the scene.
        /// </summary>
        public void clearLeftHandle()
        {
            m_leftHandle = null;
        }

        public bool hasRightHandle()
        {
            return m_rightHandle != null;
        }

        public Vector3 getRightHandle()
        {
            if (m_rightHandle != null)
            {
                return m_rightHandle.transform.position;
            }

            return getCameraPosition();
        }

        /// <summary>
        /// Ignored when no right handle transform is linked.
        /// </summary>
        public void setRightHandle(Vector3 value)
        {
            if (m_rightHandle != null)
            {
                m_rightHandle.transform.position = value;
            }
        }

        public void setRightHandleTransform(Transform value)
        {
            m_rightHandle = value;
        }

        public Transform getRightHandleTransform()
        {
            return m_rightHandle;
        }

        public void clearRightHandle()
        {
            m_rightHandle = null;
        }

        /// <summary>
        /// Pushes each flagged property to the host camera and then calls applyCurrentValues once.
        /// Position goes straight onto the host's transform, and the argument passed is false only
        /// when a position was set. For example, a point with only distance and FOV flagged passes
        /// true.
        /// </summary>
        public void applyTo(HostCameraBase hostCamera)
        {
            if (m_hasCameraDistance)
            {
                hostCamera.setCurrentDistance(m_cameraDistance);
            }

            if (m_hasCameraRotation)
            {
                hostCamera.setCurrentRotation(transform.localEulerAngles);
            }

            if (m_hasCameraOffset)
            {
                hostCamera.setCurrentOffset(m_cameraOffset);
            }

            if (m_hasCameraPosition)
            {
                hostCamera.transform.position = transform.position;
            }

            if (m_hasCameraFOV)
            {
                hostCamera.setCurrentFOV(m_cameraFOV);
            }

            hostCamera.applyCurrentValues(!m_hasCameraPosition);
        }
    }
}
