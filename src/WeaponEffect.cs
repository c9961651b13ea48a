/*
 * Mirrors a follow target's pose. When m_bRight is false, LateUpdate copies the target's position
 * and its Euler rotation with Y and Z negated.
 */
using UnityEngine;


public class WeaponEffect : MonoBehaviour {

    #region 公有方法

    /// <summary>
    /// When true, LateUpdate does nothing, and updateTargetPosition must be called directly to
    /// follow.
    /// </summary>
    public bool m_bRight = true;

    public Transform followTarget
    {
        set
        {
            this.m_tFollowTarget = value;
        }
    }

    #endregion


    void LateUpdate()
    {
        if (!this.m_bRight)
        {
            this.updateTargetPosition();
        }
    }

    public void updateTargetPosition()
    {
        if (null != this.m_tFollowTarget)
        {
            this.targetAngle = this.m_tFollowTarget.rotation.eulerAngles;

            this.transform.rotation = Quaternion.Euler(this.targetAngle.x, -this.targetAngle.y, -this.targetAngle.z);
            this.transform.position = this.m_tFollowTarget.position;
        }
       

    }

    protected Transform m_tFollowTarget;
    private Vector3 targetAngle;
}
