/*
 * Holds the four panel wrappers of the common popup, which the mediator reads directly. reset
 * hides all of them so that one can be reset and shown, and onDispose disposes and nulls each one
 * after the base dispose.
 */
using UnityEngine;

namespace CyviDor
{
	internal class CommonWindowView:UIWindowWrapper
	{ 
		public StrongWrapper m_strongWrapper;
		
		public NoticePayWrapper m_npticeWraper;
		
		public BuyAttrWrapper m_attrWraper;
		
		public ItemPickWrapper m_itemWrapper;

        public CommonWindowView() {
		}

		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_strongWrapper,false,destroy,true);
			m_strongWrapper = null;
			UIWrapperHelper.instance.dispose(m_npticeWraper,false,destroy,true);
			m_npticeWraper = null;
			UIWrapperHelper.instance.dispose(m_attrWraper,false,destroy,true);
			m_attrWraper = null;
			UIWrapperHelper.instance.dispose(m_itemWrapper,false,destroy,true);
			m_itemWrapper = null;
		}
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			
		}

		public void reset()
		{
			m_npticeWraper.hide();
			m_strongWrapper.hide();
			m_attrWraper.hide();
			m_itemWrapper.hide();
		}	
	}
}
