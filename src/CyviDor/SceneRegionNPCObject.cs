/*
 * A trigger object that first runs the base trigger handling. Then, only for the local player (ID
 * equal to MY_UID), it sends a city-region enter or leave notification carrying regionType. The
 * default regionType of -1 turns both notifications off.
 */
using UnityEngine;

namespace CyviDor
{
    public class SceneRegionNPCObject : SceneTriggerControlObject
    {
        public int partIndex = 0;
        public int regionType = -1;     // 用于在城市场景中滑行

        protected override void onSceneTriggerEnterInner(IFightPlayer player)
        {
            base.onSceneTriggerEnterInner(player);
            if (regionType != -1)
            {
                if (player.getID() == GameCommonInfo.MY_UID)
                {
                    ApplicationFacade.getInstance().SendNotification("ENTER_CITY_REGION_NOTI", regionType);
                }
            }
        }
        protected override void onSceneTriggerExitInner(IFightPlayer player)
        {
            base.onSceneTriggerExitInner(player);
            if (regionType != -1)
            {
                if (player.getID() == GameCommonInfo.MY_UID)
                {
                    ApplicationFacade.getInstance().SendNotification("LEAVE_CITY_REGION_NOTI", regionType);
                }
            }
        }
    }
}
