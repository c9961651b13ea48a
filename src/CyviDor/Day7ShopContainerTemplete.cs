/*
 * Holds a list of Day7ShopItemWrapper entries. On dispose it disposes every entry through
 * UIWrapperHelper and then clears the list reference.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using System.Collections.Generic;
    using UnityEngine;

    public class Day7ShopContainerTemplete : UIWrapper
    {
        public List<Day7ShopItemWrapper> m_bagList;

        protected override void onInitWrapper()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<Day7ShopItemWrapper>(this.m_bagList, false, destroy, true);
            this.m_bagList = null;
        }
    }
}
