/*
 * Holds a list of item wrappers set from outside. Initialization does nothing, and disposal
 * releases each wrapper in the list.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public class FuWenBagContainerTemplete : UIWrapper
    {
        public List<FuWenItemWrapper> m_bagList;

        public FuWenBagContainerTemplete() { }

        protected override void onInitWrapper()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // The list is released through the helper but the field itself is not cleared.
            UIWrapperHelper.instance.dispose(m_bagList, false, destroy);
        }
    }
}
