// Project class (written from its callers and the sibling move state controllers): the walk state of a fighter.
namespace CyviDor
{
    /// <summary>
    /// Walks at the data mediator's walk speed with the walk behaviour, or with the behaviour set
    /// by setSepecifiedBehavior (-1 goes back to BEHAVIOR_WALK).
    /// </summary>
    public class WalkStateController : BaseMoveStateController
    {
        protected int m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_WALK;

        public WalkStateController() : base(ActivityStateDefine.STATE_WALK)
        {
        }

        public void setSepecifiedBehavior(int behavior)
        {
            m_specifiedBehavior = behavior;
            if (m_specifiedBehavior == -1)
            {
                m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_WALK;
            }
        }

        protected override UnityEngine.Vector2 getSpeed()
        {
            return m_activityDataMediator.getWalkSpeed();
        }

        protected override void doBehavior(int replaceBehavior = -1)
        {
            base.doBehavior(replaceBehavior > 0 ? replaceBehavior : m_specifiedBehavior);
        }
    }
}
