/*
 * PureMVC mediator for the server-select popup. The base constructor gets the mediator name, the
 * "SelectServerPF" prefab and the popup layer. doInitUIs takes the ServerSelectView from the
 * loaded object and links it back to this mediator. Each doPrepareWindow clears the view and then
 * passes it the server tab dictionary from updater. The mediator subscribes to no notifications,
 * and most window hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
namespace CyviDor
{
    class ServerSelectMediator:BaseWindowApplicationViewMediator
    {
        protected ServerSelectView m_view;
        public ServerSelectMediator()
            : base(WindowMediatorNameDefine.SERVER_SELECT_MEDIATOR, "SelectServerPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null
            , 0
            , 0, false, false, false)
           
        {
           
        }

        protected override void doInitUIs(GameObject view)
        {
           // The view keeps this mediator to send the server-change notification and to hide the
           // window.
           m_view = view.GetComponent<ServerSelectView>();
           m_view.setMediator(this);
        }
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {

        }
        protected override void handleNotificationInner(INotification notification)
        {

        }

        /// <summary>
        /// The view is reset first so old grid items and panels are cleared before initData fills
        /// them again.
        /// </summary>
        protected override void doPrepareWindow()
        {
            m_view.reset();
            initData();
        }
        protected override void doShowWindowInner()
        {
            
        }
        protected void initData()
        {
            Dictionary<int, List<int>> tapList = updater.GetInstance().getServerTap();
            m_view.initServerTap(tapList);
            
        }
        protected override void addEvent()
        {
           
        }
        protected override void removeEvent()
        {
            
        }
        protected override void doHideWindowInner()
        {
            
        }
        /// <summary>
        /// Drops the view reference after the base teardown.
        /// </summary>
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
           
        }

    }
}
