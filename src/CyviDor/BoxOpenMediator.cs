/*
 * Mediator for the box-open prompt window. On OPEN_MAGIC_BOX_UI it remembers the box id from the
 * notification body and asks for the window to be shown. When the base class prepares the window,
 * initData passes that id to BoxOpenView. The window closes when the view's close button is
 * clicked, or when OPEN_ONCE_BOX_END arrives while it is visible. The id has to be stored before
 * showing because initData reads m_boxID, not the notification.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class BoxOpenMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private BoxOpenView m_view = null;

        protected int m_boxID;

        public BoxOpenMediator() : base(WindowMediatorNameDefine.BOX_OPEN_MEDIATOR,
                                                WindowPrefabNameDefine.BOX_OPEN_PF,
                                                CommonEnumDefine.PromptLevel.Common,
                                                -1,
                                                false,
                                                false,
                                                false,
                                                false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<BoxOpenView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_MAGIC_BOX_UI);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_ONCE_BOX_END);
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_MAGIC_BOX_UI))
            {
                // The body is cast straight to int, so the sender must pass a boxed int.
                m_boxID = (int)notification.Body;
                GameFunction.showMediator(WindowMediatorNameDefine.BOX_OPEN_MEDIATOR);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_ONCE_BOX_END))
            {
                // Ignores the end notification when the window is not showing, so hideWindow runs
                // only on a visible window.
                if (!isWindowVisibled())
                {
                    return;
                }
                hideWindow();
            }
        }

        protected override void doPrepareWindow()
        {
            initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Drops the view reference once the window is destroyed; doInitUIs fetches the
            // BoxOpenView component from the new GameObject.
            m_view = null;
        }

        protected override void doHideWindowInner()
        {
        }








        protected void initData()
        {
            m_view.setDetails(m_boxID);
        }

        protected override void addEvent()
        {
            // Only the close button is routed to this mediator; the open button is handled by
            // BoxOpenView itself.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
        }



        #region IUIButtonWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion

    }
}
