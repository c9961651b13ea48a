/*
 * Keeps a role from moving into obstacles that stand above its centre height. A caller moves the
 * transform with move. When the physics engine reports a collision, each non-trigger contact above
 * a centre point becomes an (angle, side) pair. The centre point is the position shifted along the
 * right axis by the centre offset. If any pair exists, the last move is undone and the pairs are
 * merged into finalAngle and finalDir before onRoleSpriteCollision fires. The hit lists hold only
 * the latest collision.
 */
using System.Collections.Generic;
using UnityEngine;
using UIStatic;

namespace CyviDor
{
    public class RoleSpriteCollisionAgent : MonoBehaviour
    {
        public UIDelegate<RoleSpriteCollisionAgent> onRoleSpriteCollision;

        public List<Vector3> hitPoints = new List<Vector3>();
        public List<Collider> hitTargets = new List<Collider>();
        /// <summary>
        /// x holds the angle in degrees (0 to 180) between the right axis and the flattened
        /// direction to the contact. y holds the y of their cross product, whose sign tells which
        /// side the contact is on.
        /// </summary>
        public List<Vector2> hitInfos = new List<Vector2>();
        public float finalAngle;
        public float finalDir;

        protected Vector3 m_myForward = Vector3.zero;
        protected Vector3 m_myCenter = Vector3.zero;
        protected float m_myCenterOffset;
        protected float m_myForwardAngle;
        protected Vector3 m_hitPoint = Vector3.zero;

        protected Transform m_cachedTransform;

        void Start()
        {
            // move and OnCollisionEnter both use this cached transform, so neither may run before
            // Start.
            m_cachedTransform = transform;
        }

        protected Vector3 m_moveOffset = Vector3.zero;
        public void move(Vector3 offset)
        {
            // Kept so OnCollisionEnter can take back exactly this step when a contact blocks it;
            // before any move it is zero, so the undo changes nothing.
            m_moveOffset = offset;
            m_cachedTransform.position += m_moveOffset;
        }

        public void setForwardAngle(float value)
        {
            m_myForwardAngle = value;
        }

        public void setCenterOffset(float value)
        {
            m_myCenterOffset = value;
        }

        protected float m_hitAngle;
        protected Vector3 m_dir = Vector3.zero;
        public void OnCollisionEnter(Collision collision)
        {
            if (collision.contacts.Length <= 0) {
                return;
            }

            m_myForward = m_cachedTransform.right;
            // The right axis serves as forward; for example, offset 0.5 puts the centre half a
            // unit along it from the pivot.
            m_myCenter = m_cachedTransform.position + m_myForward * m_myCenterOffset;

            hitTargets.Clear();
            hitPoints.Clear();
            hitInfos.Clear();

            int i = 0;
            int n = collision.contacts.Length;
            for (i = 0; i < n; ++i) {
                processContactPoint(collision.contacts[i]);
            }

            if (hitInfos.Count > 0) {
                m_cachedTransform.position -= m_moveOffset;
                if (hitInfos.Count == 1) {
                    finalAngle = hitInfos[0].x;
                    finalDir = hitInfos[0].y;
                }
                else if (hitInfos.Count > 1) {
                    finalAngle = 0.0f;
                    finalDir = 0.0f;
                    n = hitInfos.Count;
                    for (i = 0; i < n; ++i) {
                        if (i == 0) {
                            finalAngle = hitInfos[i].x;
                            finalDir = hitInfos[i].y;
                        }
                        else {
                            // A smaller angle that is also below the forward angle replaces the
                            // result outright.
                            if (finalAngle > hitInfos[i].x) {
                                if (hitInfos[i].x < m_myForwardAngle) {
                                    finalAngle = hitInfos[i].x;
                                    finalDir = hitInfos[i].y;
                                    continue;
                                }
                            }
                            // Opposite sides partly cancel. For example, (60, +1) then (20, -1)
                            // gives 40 with the old side; (20, +1) then (60, -1) gives 40 with the
                            // new side; equal angles give zero. A same-side entry with no
                            // qualifying smaller angle leaves the result as it is.
                            if (finalDir * hitInfos[i].y < 0.0f) {
                                if (finalAngle > hitInfos[i].x) {
                                    finalAngle -= hitInfos[i].x;
                                }
                                else if (finalAngle < hitInfos[i].x) {
                                    finalDir = hitInfos[i].y;
                                    finalAngle = hitInfos[i].x - finalAngle;
                                }
                                else {
                                    finalDir = 0.0f;
                                    finalAngle = 0.0f;
                                }
                            }
                        }
                    }
                }
                if (onRoleSpriteCollision != null) {
                    onRoleSpriteCollision(this);
                }
            }
        }

        protected void processContactPoint(ContactPoint point)
        {
            if (point.otherCollider.isTrigger) {
                return;
            }
            m_hitPoint = point.point;
            // Contacts no more than 0.1 above the centre height, such as the ground under the
            // role, are skipped.
            if (m_hitPoint.y <= m_myCenter.y + 0.1f) {
                return;
            }
            m_dir = m_hitPoint - m_myCenter;
            m_dir.y = 0.0f;
            m_hitAngle = Vector3.Angle(m_myForward, m_dir);
            m_dir = Vector3.Cross(m_myForward, m_dir);
            hitInfos.Add(new Vector2(m_hitAngle, m_dir.y));
            hitPoints.Add(m_hitPoint);
            hitTargets.Add(point.otherCollider);
        }

        public void dispose()
        {
            hitTargets.Clear();
            hitPoints.Clear();
            hitInfos.Clear();
            onRoleSpriteCollision = null;
            m_cachedTransform = null;
            // Destroys only this component, not its GameObject.
            GameObject.Destroy(this);
        }
    }
}
