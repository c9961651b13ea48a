/*
 * Holds two ChatInnerWrapper layouts, one for the local player's messages and one for everyone
 * else's, and shows exactly one of them per message.
 */
namespace CyviDor
{
	using com.bridano.v2.chat;
	using PureMVC.Interfaces;
	using UnityEngine;

	public class ChatTemplete : UIWrapper
	{
		public ChatInnerWrapper m_myWrapper;
		public ChatInnerWrapper m_otherWrapper;
		[HideInInspector]
		public int m_charID;

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(this.m_otherWrapper, false, destroy, true);
			this.m_otherWrapper = null;

			UIWrapperHelper.instance.dispose(this.m_myWrapper, false, destroy, true);
			this.m_myWrapper = null;
		}

		/// <summary>
		/// Hides both layouts so only the one chosen by setDetails stays visible.
		/// </summary>
		public void reset()
		{
			this.m_myWrapper.hide();
			this.m_otherWrapper.hide();
		}

		public void setDetails(MessageChat msg)
		{
			this.reset();

			this.m_charID = msg.player_id;

			// The layout is chosen by comparing the sender with MY_UID and is made visible before
			// it is filled.
			if (this.m_charID == GameCommonInfo.MY_UID)
			{
				this.m_myWrapper.show();
				this.m_myWrapper.setDetails(msg);
			}
			else
			{
				this.m_otherWrapper.show();
				this.m_otherWrapper.setDetails(msg);
			}
		}
	}
}
