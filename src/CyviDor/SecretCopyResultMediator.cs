// Project class (written from its callers BattleMediator, SecretExtraMediator and ViewsInitializeCommand, its view SecretCopyResultView and the sibling result mediators): the result window of secret copies.
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.copy;

namespace CyviDor
{
    /// <summary>
    /// Shows the end of a secret copy (type 13) or team secret copy (type 34). Closing a win goes on
    /// to the bonus window (SecretExtraMediator), which then returns; going on opens it in continue
    /// mode, which enters the next floor; closing a loss returns at once.
    /// </summary>
    public class SecretCopyResultMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        public const int COPY_TYPE_SECRET = 13;
        public const int COPY_TYPE_TEAM_SECRET = 34;

        private SecretCopyResultView m_view = null;
        private MessageCopyEndNoti m_endNoti = null;

        public SecretCopyResultMediator() : base("SECRET_COPY_RESULT_MEDIATOR", "SecretCopyResultPF")
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<SecretCopyResultView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("COPY_END_END");
        }

        /// <summary>
        /// Takes COPY_END_END of secret copies only, so the other result mediators handle the rest.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("COPY_END_END"))
            {
                MessageCopyEndNoti msg = (MessageCopyEndNoti)notification.Body;
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, msg.copyid) as CopyConfigData;
                if (copyConfig == null)
                {
                    return;
                }
                if (copyConfig.getCopyType() != COPY_TYPE_SECRET && copyConfig.getCopyType() != COPY_TYPE_TEAM_SECRET)
                {
                    return;
                }
                // Stored before showing, because initData reads it when the window is shown.
                m_endNoti = msg;
                GameFunction.showMediator("SECRET_COPY_RESULT_MEDIATOR");
            }
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected void initData()
        {
            if (m_endNoti != null)
            {
                m_view.setDetails(m_endNoti);
            }
        }

        protected override void addEvent()
        {
            m_view.m_btnWinClose.addListener(this);
            m_view.m_btnWinGoOn.addListener(this);
            m_view.m_btnLoseClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnWinClose.removeListener(this);
            m_view.m_btnWinGoOn.removeListener(this);
            m_view.m_btnLoseClose.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
            if (m_view != null)
            {
                m_view.stopTimer();
            }
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }

        /// <summary>
        /// Leaves a secret copy back to the scene the player came from.
        /// </summary>
        public static void processReturnSecretCopy(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification("EXIT_BATTLE_COPY_NOTI", copyid);
            ApplicationFacade.getInstance().SendNotification("GO_BACK_LAST_SCENE");
        }

        /// <summary>
        /// Leaves a team secret copy to the player's current city, as team copies do.
        /// </summary>
        public static void processReturnTeamSecretCopy(int copyid)
        {
            ApplicationFacade.getInstance().SendNotification("EXIT_BATTLE_COPY_NOTI", copyid);
            int currentCityId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
            ApplicationFacade.getInstance().SendNotification("ENTER_MAIN_CITY", currentCityId);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (m_endNoti == null)
            {
                return;
            }
            if (wrapper.Equals(m_view.m_btnWinClose))
            {
                hideWindow(false);
                sendNotification("OPEN_EXTRA_SECRET", m_endNoti);
            }
            else if (wrapper.Equals(m_view.m_btnWinGoOn))
            {
                hideWindow(false);
                sendNotification("OPEN_EXTRA_SECRET_CONTINUE", m_endNoti);
            }
            else if (wrapper.Equals(m_view.m_btnLoseClose))
            {
                hideWindow(false);
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, m_endNoti.copyid) as CopyConfigData;
                if (copyConfig != null && copyConfig.getCopyType() == COPY_TYPE_TEAM_SECRET)
                {
                    processReturnTeamSecretCopy(m_endNoti.copyid);
                }
                else
                {
                    processReturnSecretCopy(m_endNoti.copyid);
                }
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
