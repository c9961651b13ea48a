/*
 * Offers buttons that each open a buy-attribute window for an attribute type, plus a close button.
 * At init each list button gets this wrapper as listener, its type as parameter and the key
 * "attr". Clicking one sends OPEN_BUY_ATTRI with that type and hides COMMON_WINDOW_MEDIATOR.
 * Dispose releases both buttons and drops the references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{	
	/// <summary>
	/// 购买属性框框
	/// </summary>
	public class BuyAttrWrapper:UIWrapper,IUIButtonWrapperEventListener
	{
		/// <summary>
		/// 关闭按钮
		/// </summary>
		public UIImageButtonWrapper m_btnClose;
		/// <summary>
		/// 体力/灵力 按钮
		/// </summary>
		public List<UIImageButtonWrapper> m_btnList;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(this.m_btnList,false,destroy,true);
			this.m_btnList=null;
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy,true);
			this.m_btnClose=null;
		}
	
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			foreach(UIImageButtonWrapper button in this.m_btnList){
				// The attribute type is the button's game object name, which must be an integer
				// string; int.Parse throws on any other name and stops the loop.
				int intType=int.Parse(button.gameObject.name);
				button.addListener(this);
				button.setParam(intType);
				button.buttonKey="attr";
			}
		}
		
		/// <summary>
		/// 按钮点击事件.
		/// </summary>
		/// <param name='wrapper'>
		/// Wrapper.
		/// </param>
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("attr")){
				int type=(int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("OPEN_BUY_ATTRI",type);
				GameFunction.hideMediator("COMMON_WINDOW_MEDIATOR");
			}
		}
	
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
			
		}
	
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
			
		}
		
		/// <summary>
		/// 初始化
		/// </summary>
		public void reset(){
		}
	}
}
