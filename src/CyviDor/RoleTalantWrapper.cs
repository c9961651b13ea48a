/*
 * Panel wrapper with submit and close button fields; initialization registers it as the submit
 * button's click listener, the only button wiring made here.
 */
using System;
using UnityEngine;
namespace CyviDor
{
    internal class RoleTalantWrapper : UIWrapper
        , IUIButtonWrapperEventListener
               
    {	
    	public UIImageButtonWrapper m_btnSubmit;
    	public UIImageButtonWrapper m_btnClose;
    	protected override void onInitWrapper()
        {
            base.onInitWrapper();
            
            m_btnSubmit.addListener(this);
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
			if(wrapper.Equals(m_btnSubmit) ) 
			{
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        	
        }
        public void setDetails()
        {
		}
    }
}
