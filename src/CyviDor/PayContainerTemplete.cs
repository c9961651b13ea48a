/*
 * Holds a list of pay item wrappers that are disposed with the container; its init override does
 * nothing.
 */
using System.Collections.Generic;
namespace CyviDor
{
    public class PayContainerTemplete : UIWrapper
    {
        public List<PayItemWrapper> m_bagList;
        protected override void onInitWrapper()
        {
        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_bagList, false, destroy);
        }

    }
}
