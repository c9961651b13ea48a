/*
 * Holds a list of image-button wrappers set from outside. Initialization does nothing, and
 * disposal releases each wrapper in the list.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public class BtnContainerTemplete : UIWrapper
    {
        public List<UIImageButtonWrapper> m_bagList;

        public BtnContainerTemplete() { }

        protected override void onInitWrapper()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            // The list is released through the helper but the field itself is not cleared.
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_bagList, false, destroy);

        }
    }
}
