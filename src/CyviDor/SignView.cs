/*
 * Window component of the sign-in popup holding one SignDayWrapper, which the mediator updates
 * directly; reset does nothing, and onDispose releases the wrapper and nulls its field.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
    class SignView : UIWindowWrapper
    {
        public SignDayWrapper m_signWrapper;

        public SignView()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_signWrapper, false, destroy);
            m_signWrapper = null;
            

        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();



        }

        public void reset()
        {

        }
    }
}
