/*
 * Base PureMVC mediator for application views. doInitialize builds the interest list by letting a
 * subclass fill a scratch list through listNotificationInterestsInner and then copying it into
 * m_interestNotificationNameList. ListNotificationInterests returns that stored list, so it is
 * null until doInitialize has run.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

namespace CyviDor
{
	public class BaseApplicationViewMediator : Mediator, IApplicationView
	{
		protected List<string> m_interestNotificationNameList;

		public BaseApplicationViewMediator(string mediatorName) : base(mediatorName)
		{ }

		//载入各个界面的监听的事件
		protected virtual void listNotificationInterestsInner(List<string> listInnerNotifies)
		{ }

		protected virtual void initInterestsNotificationNameList()
		{
			m_interestNotificationNameList = new List<string>();

			List<string> listInnerNotifies = new List<string>();
			listNotificationInterestsInner(listInnerNotifies);

			for (int i = 0, icnt = listInnerNotifies.Count; i < icnt; i++) {
				m_interestNotificationNameList.Add(listInnerNotifies[i]);
			}
		}

		public virtual bool doInitialize()
		{
			initInterestsNotificationNameList();

			return true;
		}

		public void sendNotification(string notificationName, object body = null, string type = "")
		{
			// With a null body the type argument is dropped and only the name is sent.
			if (body != null) {
				this.Facade.SendNotification(notificationName, body, type);
			} else {
				this.Facade.SendNotification(notificationName);
			}
		}

		public override IList<string> ListNotificationInterests()
		{
			return m_interestNotificationNameList;
		}
	}

}
