/*
 * Mediator for the daily copy result popup. On COPY_END_END it stores the end message and shows
 * the window if the copy's type is one of four daily types or its id is in the DAY_RESULT_SHOW
 * list. The view is filled from that stored message each time the window shows. Closing runs
 * goBack, which picks a return path by copy id and type: single copies return to a city or just
 * close when already in one, and the DAY2 and DAY3 types first leave their live activity. The
 * PROCESS_END_* notifications run the same return paths directly with a copy id.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.copy;
using com.bridano.v2.activity;


namespace CyviDor
{
    public class DayResultMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private DayResultView m_view;
		/// <summary>
		/// Holds the end message that opened the window. initData and goBack read it, so it must be
		/// set before either runs.
		/// </summary>
		protected MessageCopyEndNoti m_copyEndMsg;
        /// <summary>
        /// Registers under its mediator name with its prefab, centred, on the popup layer.
        /// </summary>
        public DayResultMediator()
            : base("DAY_RESULT_MEDIATOR", "DayResultPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {

        }

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<DayResultView>();
        }

        protected override void listNotificationInterestsInner(System.Collections.Generic.List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.COPY_END_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_DAY_COPY);
			listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_20_COPY);
			listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_21_COPY);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.COPY_END_END))
            {
				MessageCopyEndNoti noti = (MessageCopyEndNoti)notification.Body;
				CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, noti.copyid) as CopyConfigData;
				// End messages for copy ids missing from the COPY table are ignored.
				if(copyData == null)
				{
					return;
				}
				//检测是否是日常副本的结算
				if (copyData.getCopyType() == CopyDefine.COPY_TYPE_QIANGHUASHI ||
					copyData.getCopyType() == CopyDefine.COPY_TYPE_GOLD ||
					copyData.getCopyType() == CopyDefine.COPY_TYPE_DAY2	||
					copyData.getCopyType() == CopyDefine.COPY_TYPE_DAY3)
				{
					m_copyEndMsg = notification.Body as MessageCopyEndNoti;
					GameFunction.showMediator(WindowMediatorNameDefine.DAY_RESULT_MEDIATOR);
				}
				else
				{
					// Copies of other types still get the popup when their id is listed in this
					// config.
					ConstConfigData config = ConfigDataManagerCenter.getConstConfig(ConstConfigData.DAY_RESULT_SHOW);
					if (config.getValueList().Contains(noti.copyid))
					{
						m_copyEndMsg = notification.Body as MessageCopyEndNoti;
						GameFunction.showMediator(WindowMediatorNameDefine.DAY_RESULT_MEDIATOR);
					}
				}
            }
			else if (notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_DAY_COPY))
			{
				// Each PROCESS_END_* body carries the copy id as an int.
				int copyid = (int)notification.Body;
				this.processReturnDayCopy(copyid);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_20_COPY))
			{
				int copyid = (int)notification.Body;
				this.processReturn20Copy(copyid);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_21_COPY))
			{
				int copyid = (int)notification.Body;
				this.processReturn21Copy(copyid);
			}
        }

        protected override void doShowWindowInner()
        {

            // The view is refilled on every show from the most recently stored message.
            initData();
        }
        //初始化界面数据
        protected void initData()
        {
            m_view.setDetails(m_copyEndMsg);
        }
        protected override void addEvent()
        {
            // The listener added here is removed in removeEvent, keeping the pair balanced across
            // show and hide.
            m_view.m_btnClose.addListener(this);
        }
        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }
		//返回按钮处理的流程
		protected void goBack()
		{
			CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, m_copyEndMsg.copyid) as CopyConfigData;
			bool isSingleCopy = false;
			ConstConfigData config = ConfigDataManagerCenter.getConstConfig(ConstConfigData.DAY_RESULT_SHOW);
			// The list is checked before the type, so a listed id takes the single-copy path even
			// if its type is DAY2 or DAY3.
			if (config.getValueList().Contains(copyData.getId()))
			{
				isSingleCopy = true;
			}
			else if (copyData.getCopyType() == CopyDefine.COPY_TYPE_GOLD || 
				copyData.getCopyType() == CopyDefine.COPY_TYPE_QIANGHUASHI || 
				copyData.getCopyType() == CopyDefine.COPY_TYPE_DAY1)
			{
				isSingleCopy = true;
			}

			if (isSingleCopy == true)
			{
				// Inside a city the window only closes. Elsewhere it exits the battle and returns
				// to a city.
				bool isInCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
				if (isInCity == false)
				{
					this.processReturnDayCopy(m_copyEndMsg.copyid);
				}
				else
				{

					this.hideWindow();
				}
			}
			else if (copyData.getCopyType() == CopyDefine.COPY_TYPE_DAY3)
			{
				this.processReturn21Copy(m_copyEndMsg.copyid);
			}
			else if (copyData.getCopyType() ==  CopyDefine.COPY_TYPE_DAY2)
			{
				this.processReturn20Copy(m_copyEndMsg.copyid);
			}
		}
		protected void processReturn20Copy(int copyid)
		{
			// If a 100Floor activity is still alive, the player leaves it before exiting the
			// battle.
			ClientActivityInfo info = AppCC.instance.mailController.getAliveActivityBy(kActivityType.enmActivityType_100Floor);
			if (info != null)
			{
				this.SendNotification(ApplicationNotificationCenter.LEAVE_ACITIVITY_DO, new KeyValueVO(info.activityid, 0));
			}
			this.goBackInner(copyid);
		}
		/// <summary>
		/// The battle exit is announced before returning to the last scene.
		/// </summary>
		protected void goBackInner(int copyid)
		{
			//通知结束战斗
			sendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
			this.SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
		}
		protected void processReturn21Copy(int copyid)
		{
			// Same as the 20 path, but for a live 100Meter activity.
			ClientActivityInfo info = AppCC.instance.mailController.getAliveActivityBy(kActivityType.enmActivityType_100Meter);
			if (info != null)
			{
				this.SendNotification(ApplicationNotificationCenter.LEAVE_ACITIVITY_DO, new KeyValueVO(info.activityid, 0));
			}
			this.goBackInner(copyid);
		}
		protected void processReturnDayCopy(int copyid)
		{
			//通知结束战斗
			sendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, copyid);
			// Gold and QIANGHUASHI copies queue an OPEN_DAY_COPY notification for their type with
			// the window controller.
			CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, copyid) as CopyConfigData;
			if (copyData.getCopyType() == CopyDefine.COPY_TYPE_GOLD)
			{
				AppCC.instance.windowController.addSceneAppendNotification(ApplicationNotificationCenter.OPEN_DAY_COPY, string.Empty, CopyDefine.COPY_TYPE_GOLD);
			}
			else if (copyData.getCopyType() == CopyDefine.COPY_TYPE_QIANGHUASHI)
			{
				AppCC.instance.windowController.addSceneAppendNotification(ApplicationNotificationCenter.OPEN_DAY_COPY, string.Empty, CopyDefine.COPY_TYPE_QIANGHUASHI);
			}


            // Ids in DAY_COPY_LIST return to the last recorded city when that id is positive, else
            // to the current city. Other ids go to the current city. For example, LAST_CITY_ID 0
            // falls back to the role's current city.
            ConstConfigData configData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.DAY_COPY_LIST);
			if (configData != null)
			{
				List<int> needReturCopylist = configData.getValueList();
				if (needReturCopylist.Contains(copyid))
				{
                    int oldCityId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.LAST_CITY_ID);
					if (oldCityId > 0)
					{
						this.SendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, oldCityId);
					}
					else
					{
						int currCityId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
						this.SendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, currCityId);
					}
					return;
				}
			}
			int cityId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
			this.SendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, cityId);
		}
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button runs the return flow.
            if (wrapper.Equals(m_view.m_btnClose))
            {
                this.goBack();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}
