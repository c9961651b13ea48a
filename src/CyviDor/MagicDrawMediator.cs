/*
 * Controls the popup window that hosts MagicDrawView. OPEN_DRAW_MAGIC_BY_ID stores the magic id. A
 * direct-use magic then sends its use request at once. Any other magic opens the window, and
 * doPrepareWindow resets the view and shows the picture for the stored id. USE_MAGIC_END,
 * USE_MAGIC_FAILED and the close button hide the window, and PLAY_DRAW_MAGIC_FINISH_ANI only plays
 * the finish animation while it is visible.
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class MagicDrawMediator : BaseWindowApplicationViewMediator, global::IUIButtonWrapperEventListener
    {
        private MagicDrawView m_view;
        private int m_magicID;

        public MagicDrawMediator() : base("MAGIC_DRAW_MEDIATOR", "DrawMagicPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<MagicDrawView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_DRAW_MAGIC_BY_ID");
            listInnerNotifies.Add("USE_MAGIC_END");
            listInnerNotifies.Add("USE_MAGIC_FAILED");
            listInnerNotifies.Add("PLAY_DRAW_MAGIC_FINISH_ANI");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == "OPEN_DRAW_MAGIC_BY_ID")
            {
                // Stored before the window is opened, because doPrepareWindow reaches initData,
                // which reads this field.
                this.m_magicID = (int) notification.Body;
                MagicConfigData magicConfig = ConfigDataManagerCenter.getInstance().getData(0x73, this.m_magicID) as MagicConfigData;
                // magicConfig is dereferenced without a null check, so the id must resolve to a
                // MagicConfigData.
                if (magicConfig.isDirectUse())
                {
                    MagicDrawView.useMagicDo(this.m_magicID);
                }
                else
                {
                    GameFunction.showMediator("MAGIC_DRAW_MEDIATOR");
                }
            }
            else if (notification.Name == "PLAY_DRAW_MAGIC_FINISH_ANI")
            {
                // These visibility checks make notifications that arrive while the window is
                // hidden do nothing.
                if (this.isWindowVisibled())
                {
                    int magicID = (int) notification.Body;
                    this.m_view.playDrawCompleteAnimation(magicID);
                }
            }
            else if (notification.Name == "USE_MAGIC_END")
            {
                if (this.isWindowVisibled())
                {
                    com.bridano.v2.character.MessageConjureRequest body = (com.bridano.v2.character.MessageConjureRequest) notification.Body;
                    this.hideWindow(false);
                }
            }
            else if ((notification.Name == "USE_MAGIC_FAILED") && this.isWindowVisibled())
            {
                this.hideWindow(false);
            }
        }

        /// <summary>
        /// The reset comes first and hides every picture, so only the one for m_magicID is shown
        /// afterwards.
        /// </summary>
        protected override void doPrepareWindow()
        {
            this.m_view.reset();
            this.initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected void initData()
        {
            this.m_view.showImage(this.m_magicID);
        }

        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
        }

        /// <summary>
        /// Resetting on hide also drops the view's message-send listener.
        /// </summary>
        protected override void doHideWindowInner()
        {
            this.m_view.reset();
        }

        public void onUIButtonWrapperClick(global::IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                this.hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(global::IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(global::IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
