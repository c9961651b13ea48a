/*
 * Holds the two panels of the stone window and switches between them. setStoneTips and setCompose
 * each hide the other panel before showing and filling their own, so only one is visible after
 * either call, and reset hides both. Clicking the tips panel's background sprite hides the whole
 * stone window mediator.
 */
using UnityEngine;

namespace CyviDor
{
	public class StoneWindowView : UIWindowWrapper, IUIButtonWrapperEventListener
	{
		public StoneTipsContain m_stoneWrapper									= null;

		public StoneComposeWrapper m_composeWrapper								= null;
		
		public StoneWindowView()
		{

		}
		
		override protected void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(m_stoneWrapper, false, destroy);
			m_stoneWrapper	= null;
			
			UIWrapperHelper.instance.dispose(m_composeWrapper, false, destroy);
			m_composeWrapper = null;
		}

		#region IUIButtonWrapperEventListener
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{

		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
		
		#endregion IUIButtonWrapperEventListener


		override protected void onInitWrapper()
		{
			base.onInitWrapper();
			
			// m_stoneWrapper must already be assigned here, because its background sprite is read
			// to attach the click handler.
			UIEventListener listener = UIEventListener.Get(m_stoneWrapper.m_tipsBgSP.gameObject);
			listener.onClick = onBackgroundClicked;
		}
		public void reset()
		{
			m_stoneWrapper.hide();
			m_composeWrapper.hide();
		}

		public void setStoneTips(KeyValueVO vo)
		{
			m_composeWrapper.hide();
			m_stoneWrapper.show();
			m_stoneWrapper.setDetails(vo);
		}

		public void setCompose(int itemid)
		{
			m_stoneWrapper.hide();
			m_composeWrapper.show();
			m_composeWrapper.setDetails(itemid);
		}

		protected void onBackgroundClicked(GameObject go)
		{
			GameFunction.hideMediator(WindowMediatorNameDefine.STONE_WINDOW_MEDIATOR);
		}
	}
}
