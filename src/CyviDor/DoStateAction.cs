/*
 * Carries a map state trigger point and whether that state begins or ends. assign copies both and
 * the listener from another action and sets used to true.
 */
using UnityEngine;

namespace CyviDor
{
    /**
	 * 地图状态
	 */
    public class DoStateAction : BaseFightAction
    {
        public bool used;//是否已使用
        public SceneStateTriggerPoint point;
        public bool bStart = true;//地图状态开始或结束

        public DoStateAction()
        {
            used = false;
        }

        public void assign(DoStateAction action)
        {

            point = action.point;
            bStart = action.bStart;
            this.setActionEventListener(action.getActionEventListener());
            used = true;
        }
    }

}
