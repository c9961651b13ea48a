/*
 * Routes chat notifications to the proxy registered as CHAT_PROXY by name. They send a message,
 * request recent messages with an int body, and clear or set the chat mask to start or stop
 * receiving. They also fetch, join or leave an activity given as a key-value body.
 */
using com.bridano.v2.chat;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;

namespace CyviDor
{
	public class ChatCommand : SimpleCommand
	{
		public ChatCommand() : base() {}
        /**
         * 执行命令
         */
		public override void Execute(INotification notification)
		{
			ChatProxy proxy = (ChatProxy)Facade.RetrieveProxy("CHAT_PROXY");
			if("CHAT_DO".Equals(notification.Name))
			{
				// The as-cast passes null to sendChat when the body is not a MessageChat, rather
				// than throwing.
				proxy.sendChat(notification.Body as MessageChat);
			}
			else if ("GET_LAST_50_CHAT_LIST_DO".Equals(notification.Name) )
			{
				proxy.getLastMsgs((int)notification.Body);
			}
			else if ("START_RECEIVE_CHAT_DO".Equals(notification.Name))
			{
					// Starting to receive clears the mask; ending sets it.
					proxy.maskChat(false);
			}
			else if ("END_RECEIVE_CHAT_DO".Equals(notification.Name))
			{
					proxy.maskChat(true);
			}
			else if ("GET_ACITIVITY_DO".Equals(notification.Name))
			{
				proxy.getActivity();
			}
			else if("JOIN_ACITIVITY_DO"==notification.Name)
			{
				KeyValueVO vo = (KeyValueVO)notification.Body;
				// The activity's key and value come from the KeyValueVO body; a null body throws
				// on member access.
				proxy.attendActivity(vo.m_key, vo.m_value);
			}
			else if("LEAVE_ACITIVITY_DO"==notification.Name)
			{
				KeyValueVO vo = (KeyValueVO)notification.Body;
				proxy.leaveActivity(vo.m_key, vo.m_value);
			}
		}
	}
}
