/*
 * Run state that on activation clears the keep-run flag and the walk keep time, then plays
 * defaultBehavior.
 */
using com.bridano.v2.enm;

namespace CyviDor
{
    public class RunDefaultStateController : BaseActivityStateController
    {
        /// <summary>
        /// Public and 2 unless changed, so each instance can play a different run behavior.
        /// </summary>
        public int defaultBehavior = 2;

		public RunDefaultStateController() : base(PlayerStateDefine.RUN)
		{
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            PlayerDataMediator psd = (PlayerDataMediator)m_activityDataMediator;
            psd.set2KeepRun(false);
            psd.resetWalkKeepTime();
            m_activityVisualController.doBehavior(defaultBehavior, null, false, -1, false, 0, false, false);
            return true;
        }
    }
}
