/*
 * Limits a physics-driven object's rotation to a configured range and reports players who enter or
 * leave its trigger area. On setup it caches the transform and Rigidbody, finds which rotation
 * axis the Rigidbody constraints leave free, and builds min and max Euler angles from the starting
 * rotation and rotationRange. Each collision enter or stay event folds the current angles to
 * -180..180 and snaps the transform back to the min or max when it has passed them.
 */
using UnityEngine;

namespace CyviDor
{
    public class SceneSeeSawObject : MonoBehaviour, ISceneTriggerAreaEventListener
    {
        public SceneTriggerArea triggerArea;
        public bool enableRotation = true;
        /// <summary>
        /// x is the minimum and y the maximum, in folded degrees (-180..180), applied to the single
        /// free axis.
        /// </summary>
        public Vector2 rotationRange = Vector2.zero;

        protected Transform m_cachedTransform = null;
        protected Rigidbody m_rigibody = null;
        protected Vector3 m_minRotation = Vector3.zero;
        protected Vector3 m_maxRotation = Vector3.zero;
        /// <summary>
        /// Raw, unfolded angles from the last check, used to skip clamping when nothing has turned.
        /// </summary>
        protected Vector3 m_lastRotation = Vector3.zero;

        #region MonoBehaviour
        void Awake()
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }

            // The range is computed right after the Rigidbody is found because it needs the
            // constraints; Start repeats the lookup if Awake found none.
            if (m_rigibody == null)
            {
                m_rigibody = gameObject.GetComponent<Rigidbody>();
                initRotationRange();
            }

            if (triggerArea != null)
            {
                triggerArea.addListener(this);
            }
        }

        void Start()
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }

            if (m_rigibody == null)
            {
                m_rigibody = gameObject.GetComponent<Rigidbody>();
                initRotationRange();
            }

            if (triggerArea != null)
            {
                triggerArea.addListener(this);
            }
        }

        public void OnCollisionEnter( Collision collision)
        {
            updateRotation();
        }

        public void OnCollisionStay(Collision collisionInfo)
        {
            updateRotation();
        }
        #endregion

        protected void updateRotation()
        {
            if (!enableRotation)
            {
                return;
            }

            Vector3 rotation = m_cachedTransform.localEulerAngles;
            // The comparison uses raw angles before folding, so m_lastRotation stays in the
            // transform's 0..360 form.
            if (m_lastRotation.Equals(rotation))
            {
                // 没有转动
                return;
            }

            m_lastRotation = rotation;

            // 修整旋转角度到正负180度
            rotation = foldRotation(rotation);

            // A rotation below the minimum snaps to it, an exact match stops, and otherwise the
            // max check runs. Example: with range -15..15 on z and a start of 0, a folded z of -20
            // compares as -1 and snaps to -15.
            int comparison = compareRotation(rotation, m_minRotation);
            if (comparison < 0)
            {
                m_cachedTransform.localEulerAngles = m_minRotation;
            }
            else if (comparison != 0)
            {
                comparison = compareRotation(rotation, m_maxRotation);
                if (comparison > 0)
                {
                    m_cachedTransform.localEulerAngles = m_maxRotation;
                }
            }
        }

        protected void initRotationRange()
        {
            if (!enableRotation)
            {
                return;
            }

            // An axis is free when its FreezeRotation bit is clear.
            bool axisX = (m_rigibody.constraints & RigidbodyConstraints.FreezeRotationX) != RigidbodyConstraints.FreezeRotationX;
            bool axisY = (m_rigibody.constraints & RigidbodyConstraints.FreezeRotationY) != RigidbodyConstraints.FreezeRotationY;
            bool axisZ = (m_rigibody.constraints & RigidbodyConstraints.FreezeRotationZ) != RigidbodyConstraints.FreezeRotationZ;

            Vector3 initialRotation = m_cachedTransform.localEulerAngles;
            m_lastRotation = initialRotation;
            // Folded to -180 to 180 as updateRotation folds the current angle before comparing.
            initialRotation = foldRotation(initialRotation);
            m_minRotation = initialRotation;
            m_maxRotation = initialRotation;
            // Only the first free axis in X, Y, Z order gets the range, and the other axes stay
            // pinned to their starting angles. If every axis is frozen, min and max both equal the
            // start.
            if (axisX)
            {
                // 只在X轴上可转动
                m_minRotation.x = rotationRange.x;
                m_maxRotation.x = rotationRange.y;
            }
            else if (axisY)
            {
                // 只在Y轴上可转动
                m_minRotation.y = rotationRange.x;
                m_maxRotation.y = rotationRange.y;
            }
            else if (axisZ)
            {
                m_minRotation.z = rotationRange.x;
                m_maxRotation.z = rotationRange.y;
            }
        }

        /// <summary>
        /// Folds each Euler angle from 0..360 to -180..180, e.g. 350 becomes -10.
        /// </summary>
        protected static Vector3 foldRotation(Vector3 rotation)
        {
            if (rotation.x > 180f)
            {
                rotation.x -= 360f;
            }

            if (rotation.y > 180f)
            {
                rotation.y -= 360f;
            }

            if (rotation.z > 180f)
            {
                rotation.z -= 360f;
            }

            return rotation;
        }

        /// <summary>
        /// Checks every axis for less-than before any greater-than, so a rotation lower on any axis
        /// returns -1 even if another axis is higher; it returns 0 only when all three match.
        /// </summary>
        protected int compareRotation(Vector3 rotationA, Vector3 rotationB)
        {
            if (rotationA.x < rotationB.x)
            {
                return -1;
            }

            if (rotationA.y < rotationB.y)
            {
                return -1;
            }

            if (rotationA.z < rotationB.z)
            {
                return -1;
            }

            if (rotationA.x > rotationB.x)
            {
                return 1;
            }

            if (rotationA.y > rotationB.y)
            {
                return 1;
            }

            if (rotationA.z > rotationB.z)
            {
                return 1;
            }

            return 0;
        }

        #region ISceneTriggerAreaEventListener
        /// <summary>
        /// Only TYPE_PLAYER roles are forwarded; other roles entering or leaving the area are
        /// ignored.
        /// </summary>
        public void onSceneTriggerEnter(SceneTriggerArea area, IFightPlayer player)
        {
            if (player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return;
            }

            player.onSeeSawEnter(this);
        }

        public void onSceneTriggerExit(SceneTriggerArea area, IFightPlayer player)
        {
            if (player.getPlayerData().getType() != RoleData.RoleType.TYPE_PLAYER)
            {
                return;
            }

            player.onSeeSawExit(this);
        }
        #endregion
    }
}
