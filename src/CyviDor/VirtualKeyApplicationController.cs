/*
 * Keeps up to two virtual-key event listeners, a primary and a second slot. Putting a new non-null
 * listener in either slot sends a RESET_CONTROLPANEL_LISTENER notification through the application
 * facade. Cancelling clears the slot holding the given listener.
 */
namespace CyviDor	
{
	public class VirtualKeyApplicationController : IVirtualKeyApplicationController
	{
		private IVirtualKeyEventListener m_listener=null;
		private IVirtualKeyEventListener m_listener2=null;
		public VirtualKeyApplicationController()
		{
		}
		public void setVirtualKeyEventListener(IVirtualKeyEventListener listener)
		{
			// Setting the listener already held returns early, so no notification is sent again.
			if(m_listener==listener) return;
			m_listener=listener;
			// Passing null clears the slot without notifying.
			if(m_listener!=null)
				ApplicationFacade.getInstance().SendNotification("RESET_CONTROLPANEL_LISTENER");
		}

		public void setSecondVirtualKeyEventListener(IVirtualKeyEventListener listener)
		{
			if(m_listener2 ==listener) return;
			m_listener2 =listener;
			if(m_listener2!=null) 
				ApplicationFacade.getInstance().SendNotification("RESET_CONTROLPANEL_LISTENER");
		}

		public void cancelVirtualKeyEventListener(IVirtualKeyEventListener listener)
		{
			// The primary slot is checked first, so a listener held in both slots is cleared only
			// from the primary.
			if(m_listener==listener)
			{
				m_listener=null;
			}
			else if(m_listener2 ==listener)
			{
				m_listener2 =null;
			}
		}
		public IVirtualKeyEventListener getVirtualKeyEventListener()
		{
			return m_listener; 
		}
		public IVirtualKeyEventListener getSecondVirtualKeyEventListener()
		{
			return m_listener2; 
		}
	}
}
