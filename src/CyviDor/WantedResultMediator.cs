/*
 * Mediator for the wanted-copy result screen. It stores a "COPY_END_END" message only when the
 * copy's type is 14, then shows itself. The prepare step caches the copy config and passes the
 * message to WantedResultView. When the copy was won, showing the screen commits the matching
 * wanted task and registers for send events of message 6146. That registration is removed on hide
 * and on destroy. The close button and "PROCESS_END_WANTED_COPY" both go through goBack.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.copy;
using com.bridano.v2.quest;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	public class WantedResultMediator : BaseFullScreenApplicationViewMediator, IMessageSendEventListener, IUIButtonWrapperEventListener
	{
		private WantedResultView m_view;

		protected MessageCopyEndNoti m_copyEndMsg;

		private CopyConfigData m_config;

		public WantedResultMediator() : base("WANTED_RESULT_MEDIATOR", "WantedResultPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0f, false, false, true)
		{
		}

		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<WantedResultView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("COPY_END_END");
			listInnerNotifies.Add("PROCESS_END_WANTED_COPY");
		}

		/// <summary>
		/// A message whose copy id has no config is dropped. Any copy type other than 14 is left to
		/// other screens.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("COPY_END_END"))
			{
				MessageCopyEndNoti messageCopyEndNoti = (MessageCopyEndNoti)notification.Body;
				CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, messageCopyEndNoti.copyid) as CopyConfigData;
				if (copyConfigData == null)
				{
					return;
				}
				if (copyConfigData.getCopyType() == 14)
				{
					this.m_copyEndMsg = (MessageCopyEndNoti)notification.Body;
					GameFunction.showMediator("WANTED_RESULT_MEDIATOR");
				}
			}
			else if (notification.Name.Equals("PROCESS_END_WANTED_COPY"))
			{
				int copyid = (int)notification.Body;
				WantedResultMediator.goBack(copyid);
			}
		}

		protected override void doPrepareWindow()
		{
			this.initData();
		}

		/// <summary>
		/// Relies on m_copyEndMsg having been stored by the "COPY_END_END" handler. If no wanted
		/// task matches the entered server copy, nothing is committed and no listener is
		/// registered.
		/// </summary>
		protected override void doShowWindowInner()
		{
			if (this.m_copyEndMsg.sucess > 0)
			{
				int enterServerCopy = AppCC.instance.taskController.getEnterServerCopy();
				int wantedTaskRealEnterCopyID = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(enterServerCopy);
				WantedTaskTarget wantedTaskBy = AppCC.instance.taskController.getWantedTaskBy(enterServerCopy);
				if (wantedTaskBy == null)
				{
					return;
				}
				ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener(6146, this);
				this.SendNotification("COMMIT_TASK_DO", wantedTaskBy.taskid);
			}
		}

		protected override void doHideWindowInner()
		{
			base.doHideWindowInner();
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener(6146, this);
		}

		/// <summary>
		/// The cached config supplies the copy id used later by the close button and the failure
		/// log.
		/// </summary>
		protected void initData()
		{
			this.m_config = (ConfigDataManagerCenter.getInstance().getData(9, this.m_copyEndMsg.copyid) as CopyConfigData);
			this.m_view.setDetails(this.m_copyEndMsg);
		}

		protected override void addEvent()
		{
			this.m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{
			this.m_view.m_btnClose.removeListener(this);
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener(6146, this);
			this.m_view = null;
		}

		/// <summary>
		/// Static, so the notification handler can use it without a view. Copies of any type other
		/// than 14 are ignored.
		/// </summary>
		public static void goBack(int copyid)
		{
			CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, copyid) as CopyConfigData;
			if (copyConfigData.getCopyType() == 14)
			{
				WantedResultMediator.processReturnWanted(copyid);
			}
		}

		/// <summary>
		/// Sends the player back to the current sea before the battle-copy exit notification goes
		/// out.
		/// </summary>
		protected static void processReturnWanted(int copyid)
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int curSeaID = roleData.getCurSeaID();
			ApplicationFacade.getInstance().SendNotification("ENTER_SEABAG", curSeaID);
			ApplicationFacade.getInstance().SendNotification("EXIT_BATTLE_COPY_NOTI", copyid);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_view.m_btnClose))
			{
				WantedResultMediator.goBack(this.m_config.getId());
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void onMessageSendSuccess(int msgId)
		{
		}

		/// <summary>
		/// Acts only on message 6146 and only when DEBUG is set. The copy id and task id are
		/// logged, each staying -1 when no config was cached or no task is found.
		/// </summary>
		public void onMessageSendFailed(int msgId)
		{
			if (msgId == 6146 && DebugInfo.DEBUG)
			{
				int copyID = -1;
				int taskID = -1;
				if (this.m_config != null)
				{
					copyID = this.m_config.getCopyID();
				}
				if (this.m_copyEndMsg.sucess > 0)
				{
					int enterServerCopy = AppCC.instance.taskController.getEnterServerCopy();
					int wantedTaskRealEnterCopyID = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(enterServerCopy);
					WantedTaskTarget wantedTaskBy = AppCC.instance.taskController.getWantedTaskBy(enterServerCopy);
					if (wantedTaskBy != null)
					{
						taskID = wantedTaskBy.taskid;
					}
				}
				UnityEngine.Debug.LogError(string.Format("commit wanted copy {0} 's quest {1} failed", copyID, taskID));
			}
		}
	}
}
