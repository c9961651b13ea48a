/*
 * Gives PureMVC proxies overridable initialize and reset hooks that do nothing by default. Its
 * notification helper drops both body and type when body is null, so a type sent with a null body
 * is lost.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ProtoBuf;

namespace CyviDor
{
	public class BaseApplicationModelProxy:Proxy
	{
		public BaseApplicationModelProxy (string proxyName):base(proxyName)
		{
			
		}
		public virtual bool doInitialize()
		{
			return true;	
		}
		
		public virtual void doResetModel()
		{
			
		}
		
		protected void sendNotification(string notification_name,object body,string type="")
		{
			if(body==null)
			{
				this.Facade.SendNotification(notification_name);	
			}
			else
			{
				this.Facade.SendNotification(notification_name,body,type);	
			}
		}
	}
}
