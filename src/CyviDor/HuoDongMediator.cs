/*
 * A PureMVC mediator for the full-screen activity window, which has a daily tab (HuoDongView.DAY)
 * and a timed tab (HuoDongView.TIME). OPEN_HUO_DONG_BY and TRY_OPEN_ACTIVITY store the wanted tab,
 * and for the second an activity id. If the window is visible they rebuild it through initData;
 * otherwise they ask for the mediator to be shown, and doPrepareWindow then runs initData with the
 * stored values. The other notifications only refresh the view when the window is visible and the
 * matching tab is current. Hiding puts the state back to DAY with no activity. A guide handler is
 * registered on UI init and unregistered on destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
namespace CyviDor
{
	internal class HuoDongMediator : BaseFullScreenApplicationViewMediator ,
										IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Taken from the prefab in doInitUIs and set to null in doDestroyWindowInner; the guide
		/// handler checks it for null.
		/// </summary>
		HuoDongView m_view;

		/// <summary>
		/// 0 means no activity; initData only calls trySetDetails when this is above 0 on the TIME
		/// tab.
		/// </summary>
		private int m_activityID = 0;
		/// <summary>
		/// The tab that initData opens; kept across notifications until doHideWindowInner resets
		/// it.
		/// </summary>
		private int m_showType = HuoDongView.DAY;


		public HuoDongMediator() : base("HUO_DONG_MEDIATOR",
		                                                  "HuoDongPF",
		                                                  CommonEnumDefine.WindowLayerIndex.FullScreen,
		                                                  -1,
		                                                  false)                         
		{
		}
		
		protected override void doInitUIs(GameObject view)
		{
			//这里把UI对象输入UI组件
			m_view = view.GetComponent<HuoDongView>();
			// The handler resolves a guide target name to a list row; it must be unregistered in
			// doDestroyWindowInner with the same key.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("SELECT_HUODONG_ITEM_BY_SYS_ID",onSelectHuoDongItemBySysID);
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("OPEN_HUO_DONG_BY");
			listInnerNotifies.Add("TRY_OPEN_ACTIVITY");
			listInnerNotifies.Add("ACITIVITY_NOTI");
			listInnerNotifies.Add("MAIL_NOTI");
			listInnerNotifies.Add("READ_MAIL_END");
			listInnerNotifies.Add("GANG_BOSS_NOTI");
		}
		
		protected override void handleNotificationInner(INotification notification)
		{
			if(notification.Name.Equals("OPEN_HUO_DONG_BY"))
			{
				// The body is unboxed, so it must be a boxed int tab value such as HuoDongView.DAY
				// or TIME.
				m_showType = (int)notification.Body;

				if(isWindowVisibled() == true)
				{
					initData();
				}
				else
				{
					GameFunction.showMediator("HUO_DONG_MEDIATOR");
				}
			}
			else if(notification.Name.Equals("TRY_OPEN_ACTIVITY"))
			{
				m_activityID = (int)notification.Body;
				// A specific activity always opens on the timed tab, whatever tab was stored
				// before.
				m_showType = HuoDongView.TIME;
				if(isWindowVisibled() == true)
				{
					initData();
				}
				else
				{
					GameFunction.showMediator("HUO_DONG_MEDIATOR");
				}
			}
			else if(notification.Name.Equals("GANG_BOSS_NOTI"))
			{
				// View updates are skipped while hidden, because initData rebuilds everything on
				// the next show.
				if(isWindowVisibled() == false)
					return;
				
				int showType=m_view.getShowType();
				if(showType == HuoDongView.TIME )
				{
					com.bridano.v2.gang.MessageGangBossInfoNoti info=(com.bridano.v2.gang.MessageGangBossInfoNoti)notification.Body;
					m_view.m_timeWrapper.setGangBoss(info);
				}
			}
			else if(notification.Name.Equals("DAY_LIMIT_NOTI"))
			{
				if(isWindowVisibled() == false)
					return;
				
				int showType=m_view.getShowType();
				if(showType == HuoDongView.DAY)
				{
					m_view.updateLeftCount();
				}
			}
			else if(notification.Name.Equals("MAIL_NOTI")||
			        notification.Name.Equals("READ_MAIL_END"))
			{
				if(isWindowVisibled() == false)
					return;
				
				int showType=m_view.getShowType();
				if(showType == HuoDongView.DAY)
				{
					m_view.updateLeftCount();
				}
			}
			else if(notification.Name.Equals("ACITIVITY_NOTI"))
			{
				if(isWindowVisibled() == false)
					return;
				
				// Runs on either tab, since it sets the badge on the TIME tab button, which both
				// tabs show.
				m_view.setActState();
				
				int showType=m_view.getShowType();
				if(showType==HuoDongView.TIME)
				{
					m_view.m_timeWrapper.updateAct();
				}
			}
		}

		
		protected override void doPrepareWindow ()
		{
			initData();
		}
		
		protected override void doShowWindowInner()
		{
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.OLD_ACTIVE_NOTICE_ID,true);
			SendNotification("JUDEGE_ACTIVE_NOTICE");
		}
		
		protected void initData()
		{
			// The order matters: showWrapper builds the timed list through createitem before
			// trySetDetails looks up the activity in it.
			m_view.reset(m_showType);
			m_view.showWrapper(m_showType);
			m_view.setActState();
			if(m_showType==HuoDongView.TIME&&m_activityID>0)
			{
				m_view.m_timeWrapper.trySetDetails(m_activityID);
			}
		}
		
		protected override void addEvent ()
		{
			m_view.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent ()
		{
			m_view.m_btnClose.removeListener(this);
		}
		
		protected override void doHideWindowInner ()
		{
			// Resets to the defaults so that a later plain open starts on the daily tab with no
			// activity preselected.
			m_showType = HuoDongView.DAY;
			m_activityID = 0;
		}
		
		protected override void doDestroyWindowInner ()
		{
			base.doDestroyWindowInner();
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("SELECT_HUODONG_ITEM_BY_SYS_ID");
			m_view = null;
		}
		
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow();
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}

		#region events handle
		/// <summary>
		/// targetName is a system id in decimal, for example "193". It returns null if the view is
		/// gone, the text is not an int or no row has that system. An existing GuideTarget on the
		/// row is reused; otherwise one is added.
		/// </summary>
		protected GuideTarget onSelectHuoDongItemBySysID(string targetName)
		{
			int sysID = 0;
			if(m_view!=null && int.TryParse(targetName,out sysID))
			{
				GameObject itemObject = m_view.m_huodongWrapper.getItemBySystemID(sysID);
				if(itemObject != null)
				{
					GuideTarget guild = itemObject.GetComponent<GuideTarget>();
					if(guild == null)
					{
						guild = itemObject.AddComponent<GuideTarget>();
					}
					guild.targetType = GuideTarget.TargetType.Button;
					guild.updatePositionAlways = true;
					return guild;
				}
			}

			return null;
		}
		#endregion
	}
}
