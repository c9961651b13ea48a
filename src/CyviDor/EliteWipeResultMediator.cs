/*
 * Shows a full-screen result window after an elite copy ends and, when the player closes it, asks
 * the game to leave that copy. A COPY_END_END notification whose copy config reports type 5 has
 * its body stored, and the window is then requested. Preparing the window hands the stored message
 * to the view. Showing it plays one of three tween queues, chosen by success and by whether there
 * are star attributes. A close click clears the stored message and hides the window with
 * m_hideForReturn set, so the hide step sends TRY_EXIT_REAL_ELITE_COPY.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using CyviDor;

namespace CyviDor
{
    public class EliteWipeResultMediator : BaseFullScreenApplicationViewMediator
        , IUIButtonWrapperEventListener
    {
        
        private EliteWipeResultView m_view = null;
        protected MessageWipeCopyEndNoti m_wipeEndMsg = null;

        /// <summary>
        /// Set only from a type-5 COPY_END_END body and cleared by goBack. doPrepareWindow and
        /// doShowWindowInner both read its members directly, so the window should only be shown
        /// after it is set.
        /// </summary>
        protected MessageCopyEndNoti m_copyEndMsg = null;

        /// <summary>
        /// Marks a hide that was started by the close button. Only when this is true does
        /// doHideWindowInner request the exit, so hides from elsewhere leave the copy alone.
        /// </summary>
        private bool m_hideForReturn = false;

        public EliteWipeResultMediator()
            : base(WindowMediatorNameDefine.ELITE_WIPE_RESULT_MEDIATOR, GameFunction.ELITE_WIPE_RESULT_PF_NAME, CommonEnumDefine.WindowLayerIndex.FullScreen)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<EliteWipeResultView>();

        }

        protected override void listNotificationInterestsInner(System.Collections.Generic.List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.WIPE_COPY_AWARD_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.COPY_END_END);
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.COPY_END_END))
            {
                MessageCopyEndNoti msgCopyEnd = (MessageCopyEndNoti)notification.Body;

                // The copy's config is looked up by id to decide whether this end message belongs
                // to this window; end messages for other copy types are ignored.
                CopyConfigData ccObj = (CopyConfigData)ConfigDataManagerCenter.getInstance().getData(9, msgCopyEnd.copyid);

                if (ccObj.getCopyType() == 5)
                {
                    // The body is kept before showMediator so the later preparation step can pass
                    // it to the view.
                    this.m_copyEndMsg = (MessageCopyEndNoti)notification.Body;


                    GameFunction.showMediator(WindowMediatorNameDefine.ELITE_WIPE_RESULT_MEDIATOR);
                }
            }
        }
     

        protected void processReturnEliteCopy(int copyid)
        {
            this.m_hideForReturn = true;
            this.hideWindow(false);
        }

        protected override void doPrepareWindow()
        {
            // Clears any flag left over from an earlier hide, so a hide not started by goBack
            // won't send the exit request.
            m_hideForReturn = false;
            this.initData();
        }
        protected override void doShowWindowInner()
        {
            

            // Success with at least one star attribute plays queue 4, success with none plays
            // queue 2, and failure plays queue 3. For example, sucess 1 with an empty ballStarAttr
            // plays queue 2.
            if (m_copyEndMsg.sucess > 0)
            {
                if (m_copyEndMsg.ballStarAttr.Count > 0)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue(GameFunction.ELITE_WIPE_RESULT_PF_NAME, 4);
                }
                else
                {
                    UITweenerWrapperManager.instance.playTweenerQueue(GameFunction.ELITE_WIPE_RESULT_PF_NAME, 2);
                }
            }
            else
            {
                UITweenerWrapperManager.instance.playTweenerQueue(GameFunction.ELITE_WIPE_RESULT_PF_NAME, 3);
            }

        }
        protected override void doHideWindowInner()
        {
            base.doHideWindowInner();

            // The flag is reset before sending, so each close click produces at most one exit
            // request.
            if (m_hideForReturn)
            {
                m_hideForReturn = false;

                sendNotification(ApplicationNotificationCenter.TRY_EXIT_REAL_ELITE_COPY);
            }

        }

        protected void initData()
        {
            this.m_view.setResultDetials(m_copyEndMsg);
        }
        protected override void addEvent()
        {
            // The view may not be bound yet. In that case listener changes are skipped, and
            // removeEvent does the same.
            if (m_view == null)
            {
                return;
            }

            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            if (m_view == null)
            {
                return;
            }

            this.m_view.m_btnClose.removeListener(this);

        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            m_view = null;
        }

        protected void goBack()
        {
            // Once the message has been cleared, further clicks do nothing, so the exit path
            // cannot run twice for one result.
            if (m_copyEndMsg == null)
            {
                return;
            }


            this.processReturnEliteCopy(m_copyEndMsg.copyid);
            // Cleared after the return has started so the window does not act on the same end
            // message again.
            m_copyEndMsg = null;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button is acted on; clicks from any other wrapper are ignored.
            if(wrapper.Equals(m_view.m_btnClose))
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
