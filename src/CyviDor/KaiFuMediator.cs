/*
 * Mediates the server-opening event window through PureMVC notifications. It registers a fixed set
 * of notification names and routes each arriving notification to the view wrapper for the sub-page
 * the view is currently showing, in most cases only while the window is visible. OPEN_KAIFU_BY
 * stores the requested page type in m_showType. It then either reloads the open window through
 * initData or asks for the window to be shown, and doPrepareWindow runs initData with that stored
 * type. Hiding resets the type to the rank page, and the close button hides the window through the
 * listener that addEvent attaches and removeEvent detaches.
 */
using System;
using System.Collections.Generic;
namespace CyviDor
{

    using UnityEngine;
    using PureMVC.Interfaces;
    using com.bridano.v2.item;
    /// <summary>
    /// Server-opening event window; most updates are ignored unless the window is visible and
    /// showing the matching sub-page.
    /// </summary>
    public class KaiFuMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {

        /// <summary>
        /// Set from the window's GameObject in doInitUIs and cleared in doDestroyWindowInner. Every
        /// handler below reads it only after isWindowVisibled returns true.
        /// </summary>
        private KaiFuView m_view;

        /// <summary>
        /// Type requested by OPEN_KAIFU_BY; doHideWindowInner resets it to the rank page, so a
        /// plain reopen shows ranking.
        /// </summary>
        private int m_showType = ReChargeActConfigData.NONE;


        /// <summary>
        /// Registers under the name "KAI_FU_MEDIATOR", the same string that OPEN_KAIFU_BY passes to
        /// GameFunction.showMediator to open this window.
        /// </summary>
        public KaiFuMediator() : base("KAI_FU_MEDIATOR", "KaiFuPF", UIWidget.Pivot.Center, (CommonEnumDefine.WindowLayerIndex)3, -1, true, null, 0, 0, false, false, false, false, false)
        {  }

        protected override void doInitUIs(GameObject view)
        {
            // GetComponent returns null if the view object has no KaiFuView component, and every
            // later access through m_view would then throw.
            this.m_view = view.GetComponent<KaiFuView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // Only names added here are delivered to handleNotificationInner; a branch there for a
            // name missing from this list would never run.
            listInnerNotifies.Add("OPEN_KAIFU_BY");
            listInnerNotifies.Add("MAIL_NOTI");
            listInnerNotifies.Add("READ_MAIL_NOTI");
            listInnerNotifies.Add("NEW_ROTATE_DRAW_NOTI");
            listInnerNotifies.Add("ROTATE_NOTI");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("KAI_FU_RANK_NAME_NOTI");

            listInnerNotifies.Add("ACT_NOTI");
            listInnerNotifies.Add("ACT_COUNT_DOWN");
            listInnerNotifies.Add("ACT_COUNT_END");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_KAIFU_BY"))
            {
                // The body must be a boxed int page type; any other body type throws on the
                // unboxing cast.
                m_showType = (int)notification.Body;
                // Already open: just reload with the new type instead of showing again.
                if (isWindowVisibled())
                {
                    initData();
                    return;
                }
                GameFunction.showMediator("KAI_FU_MEDIATOR");
            }
            else if (notification.Name.Equals("NEW_ROTATE_DRAW_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                int recId = (int)notification.Body;
                if (m_view.m_curShowType == KaiFuTypeConfigData.K_ROTATE)
                {
                    // The body is a boxed int id passed unchanged to startRotate; nothing happens
                    // unless the spin page is the one being shown.
                    m_view.m_rotateWrapper.startRotate(recId);
                }
            }
            else if (notification.Name.Equals("ROTATE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_curShowType == KaiFuTypeConfigData.K_ROTATE)
                {
                    m_view.m_rotateWrapper.reset();
                    m_view.m_rotateWrapper.updateState();
                }
            }
            else if (notification.Name.Equals("ITEM_CHANGE_SHOW_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The cast needs a MessageAwardDropNoti body. It runs before the system check, so
                // a body of the wrong type throws even for drops from other systems.
                MessageAwardDropNoti _noti = (MessageAwardDropNoti)notification.Body;
                // Only item drops from system 155 belong to the spin page.
                if (_noti.system != 155)
                {
                    return;
                }
                if (m_view.m_curShowType == KaiFuTypeConfigData.K_ROTATE)
                {
                    m_view.m_rotateWrapper.setAward(_noti);
                }
            }
            else if (notification.Name.Equals("KAI_FU_RANK_NAME_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                int rank = (int)notification.Body;
                if (m_view.m_curShowType == KaiFuTypeConfigData.K_RANK)
                {
                    // The rank from the body tells the rank wrapper which entry's name to refresh.
                    m_view.m_rankWrapper.updateGetPersonName(rank);
                }
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_curShowType == KaiFuTypeConfigData.K_ROTATE)
                {
                    m_view.m_rotateWrapper.updateState();
                    return;
                }
            }
            else
            {
                // Mail changes refresh the personal award state; the ACT notifications currently
                // do nothing beyond the visibility check.
                if (!notification.Name.Equals("READ_MAIL_NOTI") && !notification.Name.Equals("MAIL_NOTI"))
                {
                    if (notification.Name.Equals("ACT_NOTI"))
                    {
                        if (!this.isWindowVisibled())
                        {
                            return;
                        }
                    }
                    else if (notification.Name.Equals("ACT_COUNT_END") || notification.Name.Equals("ACT_COUNT_DOWN"))
                    {
                        if (!isWindowVisibled())
                        {
                            return;
                        }
                    }
                    return;
                }
                if (!isWindowVisibled())
                {
                    return;
                }
                // Uses isPersonRange on the shown page type rather than the single equality check
                // the other branches use.
                if (KaiFuTypeConfigData.isPersonRange(m_view.m_curShowType))
                {
                    m_view.m_personWrapper.updateAwardState();
                }
            }
        }

        /// <summary>
        /// Data loads before the window is shown, using m_showType set by OPEN_KAIFU_BY.
        /// </summary>
        protected override void doPrepareWindow()
        {
            this.initData();
        }

        protected override void doShowWindowInner()
        {
        }

       
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
            m_showType = KaiFuTypeConfigData.K_RANK;
        }

        protected void initData()
        {
            // Resets the view first and then builds the list for m_showType. This path runs both
            // for a fresh show and for an OPEN_KAIFU_BY that arrives while the window is already
            // visible.
            m_view.reset();
            m_view.updateList(m_showType);
        }

        protected override void addEvent()
        {
            // Must be undone by removeEvent with the same listener instance.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                // Only the close button is handled; clicks from any other button wrapper that
                // reaches this listener are ignored.
                this.hideWindow(false);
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
