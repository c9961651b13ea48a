/*
 * Holds the gang window's ten panel wrappers and switches between them. showWrapper first hides
 * all panels, then prepares only the one that matches a MyGangView code, and for some codes starts
 * a tweener queue on the window prefab. The mediator calls reset and showWrapper, and reads the
 * public panel fields to refresh them. When the tweener queue tagged "close" completes, the view
 * hides the mediator. Disposal tears down every panel.
 */
using System;
using UnityEngine;


namespace CyviDor
{
    class MyGangWindowView : UIWindowWrapper , IUITweenerWrapperQueuePlayerEventListener
    {
        #region UI 包裹体数据
        /// <summary>
        /// Public so the mediator can test each panel's visible flag and call its refresh methods.
        /// </summary>
        public GangIntroWrapper m_introWrapper;
        public GangWareHouseWrapper m_wareHouseWrapper;
        public CreateGangWrapper m_createWrapper;
        public GangAssitWrapper m_assitWrapper;
        public InviteLogWrapper m_inviteWrapper;
        public GangSignWrapper m_signWrapper;
        public GangRoleSkillWrapper m_skillWrapper;
        public GangSalaryWrapper m_salaryWrapper;
        public GangWeekWrapper m_weekWrapper;
        public GangAutoWrapper m_autoWrapper;

        #endregion

        #region 数据

        /// <summary>
        /// Back-reference set by setMediator from the mediator's doInitUIs.
        /// </summary>
        private MyGangWindowMediator m_mediator;
        #endregion
        /// <summary>
        /// Base disposal runs first; then each panel is disposed with the same destroy flag and
        /// nulled, after which reset and showWrapper can no longer be called.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_weekWrapper, false, destroy);
            m_weekWrapper = null;

            UIWrapperHelper.instance.dispose(m_autoWrapper, false, destroy);
            m_autoWrapper = null;

            UIWrapperHelper.instance.dispose(m_salaryWrapper, false, destroy);
            m_salaryWrapper = null;

            UIWrapperHelper.instance.dispose(m_signWrapper, false, destroy);
            m_signWrapper = null;

            UIWrapperHelper.instance.dispose(m_skillWrapper, false, destroy);
            m_skillWrapper = null;

            UIWrapperHelper.instance.dispose(m_introWrapper, false, destroy);
            m_introWrapper = null;

            UIWrapperHelper.instance.dispose(m_wareHouseWrapper, false, destroy);
            m_wareHouseWrapper = null;

            UIWrapperHelper.instance.dispose(m_inviteWrapper, false, destroy);
            m_inviteWrapper = null;

            UIWrapperHelper.instance.dispose(m_createWrapper, false, destroy);
            m_createWrapper = null;

            UIWrapperHelper.instance.dispose(m_assitWrapper, false, destroy);
            m_assitWrapper = null;
        }

        public void setMediator(MyGangWindowMediator me)
        {
            m_mediator = me;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Hides all ten panels; both reset and showWrapper start from this state.
        /// </summary>
        private void resetWrapper()
        {
            m_introWrapper.hide();
            m_wareHouseWrapper.hide();
            m_inviteWrapper.hide();
            m_createWrapper.hide();
            m_assitWrapper.hide();
            m_signWrapper.hide();
            m_skillWrapper.hide();
            m_salaryWrapper.hide();
            m_weekWrapper.hide();
            m_autoWrapper.hide();
        }

        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // Queues completed with no parameter are ignored; a non-null parameter must be a
            // string, and only "close" hides the window.
            if (param == null)
            {
                return;
            }
            string queueKey = (string)param;
            if (queueKey.Equals("close"))
            {
                GameFunction.hideMediator("GANG_WINDOW_MEDIATOR");
            }
        }

        public void reset()
        {
            resetWrapper();
        }

        /// <summary>
        /// Each code gets its own setup order. The intro and create branches do not call show on
        /// their panel; they start a tweener queue and fill in values instead. A code with no
        /// branch leaves every panel hidden.
        /// </summary>
        public void showWrapper(int showType)
        {
            resetWrapper();

            if (showType == MyGangView.WINDOW_INTRO)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("MyGangWindowpPF", 4);

                m_introWrapper.reset();
                com.bridano.v2.gang.ClientGangDetailInfo info = AppCC.instance.gangController.MyGangInfo();

                // Fills the intro panel's input with the gang's current invitation text.
                m_introWrapper.m_nameInputTxt.setText(info.general_info.invitation);
            }
            else if (showType == MyGangView.WINDOW_LOG_WAREHOUSE)
            {
                m_wareHouseWrapper.show();
                m_wareHouseWrapper.reset();
                m_wareHouseWrapper.setDetails();
            }
            else if (showType == MyGangView.WINDOW_INVITE_LOG)
            {
                m_inviteWrapper.show();
                m_inviteWrapper.reset();
                m_inviteWrapper.setDetails();
            }
            else if (showType == MyGangView.WINDOW_DONATE)
            {
                // The sign panel needs both its details and its daily limit set when it opens.
                UITweenerWrapperManager.instance.playTweenerQueue("MyGangWindowpPF", 14);
                m_signWrapper.show();
                m_signWrapper.updateDetails();
                m_signWrapper.updateLimit();
            }
            else if (showType == MyGangView.WINDOW_GANG_TECH)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("MyGangWindowpPF", 15);

                m_skillWrapper.show();
                m_skillWrapper.updateSkillInfo();
            }
            else if (showType == MyGangView.WINDOW_SALARY)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("MyGangWindowpPF", 16);

                m_salaryWrapper.show();
                m_salaryWrapper.reset();
                m_salaryWrapper.setSalaryState();
            }
            else if (showType == MyGangView.WINDOW_WEEK_AWARD)
            {
                m_weekWrapper.show();
                // The list is built before the player's values and mail state are applied.
                m_weekWrapper.createList();
                m_weekWrapper.setMyValue();
                m_weekWrapper.setMailState();
            }
            else if (showType == MyGangView.WINDOW_AUTO)
            {
                m_autoWrapper.show();
                m_autoWrapper.reset();
                // The auto panel is reset and then bound to the current gang.
                m_autoWrapper.setCurGang();
            }
            else if (showType == MyGangView.WINDOW_ASSIST)
            {
                m_assitWrapper.show();
                m_assitWrapper.reset();
                m_assitWrapper.setDetails();
            }

            else if (showType == MyGangView.WINDOW_CREATE)
            {
                // The create panel is reset, then its values are filled from the player's data.
                UITweenerWrapperManager.instance.playTweenerQueue("MyGangWindowpPF", 2);
                m_createWrapper.reset();
                m_createWrapper.updateMyValue();
            }
        }
    }
}
