/*
 * Holds a list of pet selection wrappers set from outside. Initialization does nothing, and
 * disposal releases each one in the list.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public class PetContainerTemplete : UIWrapper
    {
        public List<NPetItemSelectWrapper> m_bagList;

        public PetContainerTemplete() { }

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
