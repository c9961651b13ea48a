/*
 * Holds a coin text field and disposes it with the wrapper. Its button callbacks do nothing, and
 * it registers no listeners.
 */
using UnityEngine;

namespace CyviDor
{
    public class SignWrapper :  UIWrapper ,IUIButtonWrapperEventListener
    {
        public TextFieldWrapper m_coinTxt;

       
        protected override void onDispose (bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose (m_coinTxt,false,destroy);
            m_coinTxt = null;
        }

        protected override void onInitWrapper ()
        {
            base.onInitWrapper ();

        }

        public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
        {



        }

        public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}
