/*
 * Holds one grid row's list of diamond shop item views and disposes them with the row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class DiamondShopContainerTemplete : UIWrapper
	{
		public List<DiamondShopItemWrapper> m_bagList;

		protected override void onInitWrapper()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_bagList, false, destroy);
			m_bagList = null;
		}
	}
}
