/*
 * Forwards shop get, refresh, buy and sell notifications to the proxy registered as "SHOP_PROXY".
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
	public class MgShopCommand : SimpleCommand
	{
		public MgShopCommand ()
		{
		}

		override public void Execute (INotification notification)
		{
			ShopProxy lProxy = (ShopProxy)Facade.RetrieveProxy ("SHOP_PROXY");
			if ("GET_MG_SHOP_DO".Equals(notification.Name)){
				lProxy.getShop((int)notification.Body);
			} else if ("REFRESH_MG_SHOP_DO".Equals(notification.Name)){
				lProxy.refreshShop((int)notification.Body);
			} else if ("BUY_MG_SHOP_DO".Equals(notification.Name)){
				KeyValueVO kv = (KeyValueVO)notification.Body;
				int num = kv.m_value2;
				// A quantity of 0 becomes 1, so a KeyValueVO with m_value2 left at 0 buys one
				// item; m_value2 = 3 buys 3.
				if (num == 0){
					num = 1;
				}
				lProxy.buyItem(kv.m_key, kv.m_value, num);
			} else if ("SELL_MG_SHOP_DO".Equals(notification.Name)){
				KeyValueVO kv = (KeyValueVO)notification.Body;
				// Selling passes four KeyValueVO fields in this order: m_key, m_param, m_value,
				// m_value2.
				lProxy.sellItem(kv.m_key, kv.m_param, kv.m_value, kv.m_value2);
			}
		}
	}
}
