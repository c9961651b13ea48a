/*
 * Holds a list of shop item wrappers and disposes them along with itself. It never creates the
 * list, and its onInitWrapper does not call the base.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public class PKShopContainerTemplete : UIWrapper
	{
		public List<PkShopItemWrapper> m_bagList;

		protected override void onInitWrapper()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_bagList, false, destroy, true);
			m_bagList = null;
		}
	}
}
