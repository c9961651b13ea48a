/*
 * Renders one private-chat line in either the own-message or the other-party text field, chosen by
 * comparing the sender ID with the local player's ID, and sizes that field's background to the
 * printed text.
 */
using System;
using UnityEngine;
using com.bridano.v2.chat;
 
  namespace CyviDor
{
	/**
	 * FriendChatTemplete
	 */
	public class FriendChatTemplete : UIWrapper
	{
		public TextFieldWrapper m_myWrapper;
		public TextFieldWrapper m_otherWrapper;
		[HideInInspector]
		public int m_charID ;
		public FriendChatTemplete()
		{
		}
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(m_otherWrapper, false,destroy);
			m_otherWrapper = null;
			UIWrapperHelper.instance.dispose(m_myWrapper, false,destroy);
			m_myWrapper = null;
		}
		
		public void reset()
		{
			m_myWrapper.hide();
			m_otherWrapper.hide();
		}
		
		/// <summary>
		/// Sets the text to the time, a space and the message, then sizes the background to the
		/// printed width plus 15, never below 230. A text 180 wide gives a background of 230; a
		/// text 300 wide gives 315.
		/// </summary>
		private void setDetails(TextFieldWrapper wrapper , MessageChat msg)
		{
			
			int charID = msg.player_id;
			wrapper.setParam(msg);
			String name = GameFunction.getServerMergeName(msg.name,charID);
			int type = msg.chartype;
			String newStr = StringUtils.combine(msg.time_str," ",msg.msg);
			wrapper.m_label.text = newStr;
			float w = wrapper.m_label.printedSize.x;

			int dw = (int)w + 15;
			if(dw < 230)
				dw = 230;

			if(wrapper.m_bgSP.width != dw)
				wrapper.m_bgSP.width = dw;
		}
		
		public void setDetails(MessageChat msg)
		{
			
			// Hides both fields first so a reused template never shows both.
			reset();
			
			m_charID = msg.player_id;
			
			if(m_charID == GameCommonInfo.MY_UID)
			{	
				m_myWrapper.show();
				setDetails(m_myWrapper,msg);
			}
			else
			{
				m_otherWrapper.show();
				setDetails(m_otherWrapper,msg);
			}
		}

	}
}
