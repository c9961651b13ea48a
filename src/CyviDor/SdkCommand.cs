/*
 * Looks up the proxy registered as "SDK_PROXY" and switches on the notification name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

namespace CyviDor
{
	class SdkCommand : SimpleCommand
	{
		public SdkCommand ()
		{

		}

		private static Dictionary<string, int> cm;
		override public void Execute (INotification notification)
		{
			SdkProxy lProxy = (SdkProxy)Facade.RetrieveProxy ("SDK_PROXY");
			switch (notification.Name) {
			case "SDK_ALIPAY_DO":
				break;
			}
		}
	}
}
