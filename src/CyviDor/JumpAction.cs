/*
 * Carries a jump's move direction. assign copies the direction and listener from another jump
 * action and sets used to true.
 */
using UnityEngine;

namespace CyviDor
{
	/**
	 * 跳跃action数据类
	 */
    public class JumpAction : BaseFightAction
    {
        public bool used;
        public Vector3 moveDir = Vector3.zero;

        public JumpAction()
        {
            used = false;
        }

        public void assign(JumpAction action)
        {
            this.moveDir = action.moveDir;
            this.setActionEventListener(action.getActionEventListener());
            used = true;
        }
    }
}
