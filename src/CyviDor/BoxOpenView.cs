/*
 * View for the box-open window that keeps the box id passed to setDetails. When its open button is
 * clicked, it sends OPEN_MAGIC_BOX_DO with that id, while BoxOpenMediator wires the close button.
 */
using UnityEngine;
namespace CyviDor
{
    public class BoxOpenView : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose = null;
        public UIImageButtonWrapper m_btnOpen = null;


        [HideInInspector]
        public int m_boxID;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnOpen, false, destroy, true);
            m_btnOpen = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnOpen.addListener(this);
        }

        public void reset()
        {

        }

        public void setDetails(int boxid)
        {
            reset();
            m_boxID = boxid;


        }

        #region IUIButtonWrapperEventListener implementation

        /// <summary>
        /// Registered only on m_btnOpen, so any click arriving here is an open request, carrying
        /// the id from the most recent setDetails call.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_MAGIC_BOX_DO, m_boxID);
           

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
