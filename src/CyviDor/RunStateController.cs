// Project class (written from its callers and the sibling move state controllers): the run state of a fighter.
namespace CyviDor
{
    /// <summary>
    /// Runs at the data mediator's run speed with the run behaviour, or with the behaviour set by
    /// setSepecifiedBehavior (-1 goes back to BEHAVIOR_RUN).
    /// </summary>
    public class RunStateController : BaseMoveStateController
    {
        protected int m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_RUN;

        public RunStateController() : base(ActivityStateDefine.STATE_RUN)
        {
        }

        public void setSepecifiedBehavior(int behavior)
        {
            m_specifiedBehavior = behavior;
            if (m_specifiedBehavior == -1)
            {
                m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_RUN;
            }
        }

        protected override UnityEngine.Vector2 getSpeed()
        {
            return m_activityDataMediator.getRunSpeed();
        }

        protected override void doBehavior(int replaceBehavior = -1)
        {
            base.doBehavior(replaceBehavior > 0 ? replaceBehavior : m_specifiedBehavior);
        }
    }
}
