/*
 * Offers the same click, reset, resetScroll and setDetails entry points as the sibling panels, but
 * every body only calls its base or does nothing, including the branch for key "assit".
 */
using UnityEngine;
namespace CyviDor
{
    public class MyBandActWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
			 
		}
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("assit"))
            {
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

	    public void reset( ){
		 
		 
		 }

        public void resetScroll()
        {
          
        }


        public void setDetails()
        {
       
        }

    }
}
