/*
 * Mediator for the cultivation window. It loads the LingQiView component and sets up the view on
 * prepare. It then asks for the current state with GET_LINGQI_DO and reacts to LINGQI_NOTI and
 * currency-change notifications, either refreshing the view or letting it continue an automatic
 * upgrade run. It reads the view's m_isClick and m_isBigClick flags to tell whether a reply
 * belongs to a normal step or a rank-up. It handles the close button itself.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 元神培养页面
    /// </summary>
    internal class LingQiMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// View component taken from the window's root object in doInitUIs and cleared when the
        /// window is destroyed.
        /// </summary>
        private LingQiView m_view;
        private List<KeyValueVO> m_attrvoList;
        /// <summary>
        /// Power gain and attribute list shown by playPowerNum; the gain is zeroed after each
        /// display, so zero means there is nothing to show.
        /// </summary>
        private int m_addPower;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LingQiMediator()
            : base(WindowMediatorNameDefine.LING_QI_MEDIATOR, "LingQiPF", UIWidget.Pivot.Center)
        {

        }
        /// <summary>
        /// Runs before the other hooks here; every later handler relies on m_view having been
        /// found.
        /// </summary>
        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<LingQiView>();
            m_attrvoList = new List<KeyValueVO>();
            m_addPower = 0;
        }
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.LINGQI_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_ATTR_CHANGE);
        }
        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            // A LINGQI_NOTI answers an upgrade or state request; the view's flags, set when a
            // button was pressed, decide how it is shown.
            if (notification.Name.Equals(ApplicationNotificationCenter.LINGQI_NOTI))
            {
                // The rank-up guide step is signalled even while the window is hidden; m_view is
                // null-checked here because doDestroyWindowInner clears it.
                if (m_view!= null &&m_view.m_isBigClick)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(GuideNotifications.LING_QI_BIG_UPGRADE_COMPLETE);
                }
                if (!isWindowVisibled())
                { return; }
                // Normal step: with the skip box unticked the view plays the slot effect and
                // refreshes when its tween ends; with it ticked the view tries to continue at once
                // and refreshes only when it stops.
                if (m_view.m_isClick && (!m_view.m_isBigClick))
                {
                    if (m_view.m_btnCheck.m_noticeSP.visible == false)
                    {
                        m_view.playEffect();
                    }
                    else
                    {
                        bool isSatisfy = m_view.judgeGoOnLianHun();
                        if (isSatisfy == false)
                        {
                            m_view.updateDetails();
                        }
                    }
                }
                else//播放特效前更新
                {
                    m_view.updateDetails();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
            {
                if (!isWindowVisibled())
                { return; }
                m_view.updateMyDetails();
                // During an upgrade the full refresh is left to the upgrade reply, so only the
                // currency labels change here.
                if (m_view.m_isClick)//正在强化...
                { return; }
                m_view.updateDetails();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ROLE_ATTR_CHANGE))
            {
                // Role attribute changes are subscribed to but cause no update in this window.
                return;
            }
        }
        private void playPowerNum()
        {
            // Shows nothing unless a power gain is pending; after the notification and the
            // floating prompt the gain is reset so it is shown once.
            if (m_addPower == 0)
            { return; }

            SendNotification(ApplicationNotificationCenter.ADD_PK_POWER, m_addPower);
            AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList,
                    PromptDefine.AudioStyle.Item);
            m_addPower = 0;
        }
        protected override void doPrepareWindow()
        {
            initData();
        }
        protected override void doShowWindowInner()
        {
        }
        /// <summary>
        /// Sets the starting display before the server reply: currency labels, then a cleared view,
        /// then the skip box restored from the global CHECK_SKIP state. reset also stores -1 as the
        /// bar's exp, so no gain floats on the first refresh. Last comes a GET_LINGQI_DO request,
        /// whose LINGQI_NOTI reply fills in the details.
        /// </summary>
        protected void initData()
        {
            m_view.updateMyDetails();
            m_view.reset();
            bool isOn = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.CHECK_SKIP);
            if (isOn)
            {
                m_view.m_btnCheck.m_noticeSP.show();
            }
            else
            {
                m_view.m_btnCheck.m_noticeSP.hide();
            }

            SendNotification(ApplicationNotificationCenter.GET_LINGQI_DO);
        }
        protected override void addEvent()
        {
            // Only the close button is registered here; the view registers itself for its other
            // buttons in onInitWrapper.
            m_view.m_btnClose.addListener(this);
        }
        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }
        protected override void doHideWindowInner()
        { }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Cleared after the base teardown so later notifications find no view.
            this.m_view = null;
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                // Close hides the window rather than destroying it, so initData runs again on the
                // next prepare.
                hideWindow();
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        { }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
