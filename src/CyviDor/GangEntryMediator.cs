/*
 * Takes the GangEntryView component from the loaded view object. addEvent and removeEvent attach
 * and detach this mediator on that view's back button. A back click sends GO_BACK_LAST_SCENE, and
 * the view reference is dropped when the window is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace CyviDor
{
    /// <summary>
    /// Mediator for the guild entry screen. It only handles the back button and has no
    /// notifications.
    /// </summary>
    public class GangEntryMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// The base constructor receives the mediator name and the GangEntryPF prefab name. The
        /// pivot and the two numbers are passed through unchanged.
        /// </summary>
        public GangEntryMediator()
            : base("GANG_ENTRY_MEDIATOR", "GangEntryPF", UIWidget.Pivot.Center, -1, 0)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<GangEntryView>();

        }


        /// <summary>
        /// No notifications are registered, so handleNotificationInner has nothing to receive.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {


        }

        protected override void handleNotificationInner(INotification notification)
        {
            
        }

        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();

        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();
        }

        protected void initData()
        {


        }

        protected override void addEvent()
        {
           
            // The listener added here must be removed in removeEvent, because m_view is set to
            // null on destroy.
            m_view.backButton.addListener(this);
        }

        protected override void removeEvent()
        {

            m_view.backButton.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
        }


        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }

        /// <summary>
        /// view's ui component
        /// </summary>
        private GangEntryView m_view;
        /// <summary>
        /// The view's back button is compared on every click, so m_view must still be set whenever
        /// the listener is attached.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if(wrapper.Equals(m_view.backButton))
            {
                sendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE, null, string.Empty);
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
