/*
 * Forwards tower notifications to the proxy registered as "TOWER_PROXY". The name is matched
 * against fixed strings, so at most one proxy call runs, and an unmatched name does nothing beyond
 * the lookup.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
    public class TowerCommand : SimpleCommand
    {

        public TowerCommand() : base()
		{
		}

        public override void Execute(INotification notification)
		{
		    TowerProxy towerProxy = (TowerProxy)Facade.RetrieveProxy("TOWER_PROXY");
		    if("GET_TOWER_HISTORY_DO".Equals(notification.Name)) 
		    {
		        towerProxy.getTowerHistory();
		    }else if("GET_NEW_TOWER_INFO_DO".Equals(notification.Name)) 
		    {
		        towerProxy.getNewTowerInfo();
		    }else if("TOWER_SE_ZI_DO".Equals(notification.Name)) 
		    {
		        towerProxy.towerSeZi();
		    }else if("TOWER_ONE_KEY_PASS_DO".Equals(notification.Name)) 
		    {
		        towerProxy.oneKeyPass();
		    }else if ("GET_TOWER_RANK_DO".Equals(notification.Name))
		    {
		        towerProxy.getTowerRankList();
		    }else if("GET_CHAR_TOWER_RANK_DO".Equals(notification.Name)) 
		    {
		        towerProxy.getMyTowerRank();
		    }else if("CONFIRM_MOVE_ON_DO".Equals(notification.Name)) 
		    {
               // Only this branch reads the body, which must be a boxed int. A null body or
               // another numeric type throws when unboxed.
               towerProxy.confirmMoveOn((int)notification.Body);
            }
		}
        
    }
}
