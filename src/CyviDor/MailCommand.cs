/*
 * Dispatches mail and pray notifications to the proxy registered as "MAIL_PROXY", unpacking the
 * body where the call needs one. An unmatched name does nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.item;
using com.bridano.v2.mail;
using System.Collections.Generic;

namespace CyviDor
{
	public class MailCommand : SimpleCommand
	{
		public MailCommand ()
		{
		}

		override public void Execute (INotification notification)
		{
			MailProxy mailProxy = (MailProxy)Facade.RetrieveProxy ("MAIL_PROXY");
			if ("GET_MAIL_DO".Equals (notification.Name)) {
				mailProxy.getmailList ();
			} else if ("GET_READ_MAIL_DO".Equals(notification.Name)){
				mailProxy.getReadMailList();
			} else if ("GET_PRAY_DO".Equals(notification.Name)){
				mailProxy.getPrayInfo();
			} else if ("START_SERVER_PRAY_DO".Equals(notification.Name)){
				mailProxy.startPray();
			} else if ("READ_MAIL_DO".Equals(notification.Name)){
				// READ_MAIL_DO expects a boxed int; READ_MAIL_LIST_DO below expects a List<int> of
				// ids for the batch call.
				int mailId = (int)notification.Body;				
				mailProxy.readMail(mailId);
			} else if ("READ_MAIL_LIST_DO".Equals(notification.Name)){
				List<int> mailId = (List<int>)notification.Body;				
				mailProxy.readMailList(mailId);
			} else if ("SEND_MAIL_DO".Equals(notification.Name)){
				// The whole MessageSendMail is passed unchanged to sendMail.
				MessageSendMail mailId = (MessageSendMail)notification.Body;				
				mailProxy.sendMail(mailId);
			}
		}
	}
}
