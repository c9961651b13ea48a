/*
 * Adds to the key-driven state controller a settable listener for finished parameter control, plus
 * jump helpers that play the running jump when the mediator reports walk-keep state and the plain
 * jump otherwise.
 */
using UnityEngine;

namespace CyviDor {
    public class BaseDualActivityStateController : BaseActivityStateKeyController, IPlayerParamsControlAbility {

        protected IPlayerParamsControlEventListener m_paramControlListener;

        public BaseDualActivityStateController(uint stateID) : base(stateID) {
            m_paramControlListener = null;
        }

        public void setPlayerParamsControlEventListener(IPlayerParamsControlEventListener listener) {
            m_paramControlListener = listener;
        }

        /// <summary>
        /// Returns true only when the running jump was chosen.
        /// </summary>
        protected bool tryDoJumpBehavior() {
            if (((PlayerDataMediator)m_activityDataMediator).isWalkKeepState()) {
                m_activityVisualController.doBehavior(PlayerBehaviorDefine.JUMP_RUN);
                return true;
            } else {
                m_activityVisualController.doBehavior(PlayerBehaviorDefine.JUMP);
                return false;
            }
        }

        protected bool tryKeepJumpBehavior() {
            m_activityVisualController.doBehavior(PlayerBehaviorDefine.JUMP);
            return false;
        }
    }
}
