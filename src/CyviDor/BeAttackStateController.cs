/*
 * Handles a plain hit reaction: it picks a behavior from a base ID plus the hit's offset, by side,
 * and stops movement on deactivation.
 */
namespace CyviDor
{
	using UnityEngine;
	
	public class BeAttackStateController : BaseBeAttackStateController
	{
		public BeAttackStateController()
			: base(256u, 100)
		{
			m_behaviors.Add(100);
            m_behaviors.Add(101);
            m_behaviors.Add(105);
            m_behaviors.Add(110);
			m_behaviors.Add(150);
            m_behaviors.Add(151);
            m_behaviors.Add(155);
            m_behaviors.Add(160);
		}

		protected override int getBeattackBehavior(BeAttackParams parames)
        {
            // The back table applies only on the ground, e.g. grounded beAttackBackBehavior 5
            // gives 155; airborne back hits use the front offset.
            if (m_activityVisualController.isGrounded() && isBackBeAttack())
            {
                return 150 + parames.beAttackBackBehavior;
            }
			return m_initBehavior + parames.beAttackBehavior;
		}

        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            // Zeroes velocity and reports success without calling the base deactivation.
            PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
            dataMediator.updateVelocity(this, Vector3.zero, Vector3.zero, 0f, -1f);
            return true;
        }
	}
}
