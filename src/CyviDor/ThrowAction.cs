/*
 * Describes a throw: the item, destination and keep time. assign copies the item, the destination
 * and the listener from another throw and sets used to true.
 */
using UnityEngine;

namespace CyviDor
{
	/**
	 * 投掷物action数据类
	 */
    public class ThrowAction : BaseFightAction
    {
        public bool used;
        public Vector3 destPosition = Vector3.zero;
        public int item;
        public float keepTime;

        public ThrowAction()
        {
            used = false;
        }

        public void assign(ThrowAction action)
        {

            this.item = action.item;
            this.destPosition = action.destPosition;
            this.setActionEventListener(action.getActionEventListener());
            used = true;
        }
    }
}
