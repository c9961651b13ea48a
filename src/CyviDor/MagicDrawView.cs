/*
 * The window view holding every drawable picture, the close button and the finish effect.
 * playDrawCompleteAnimation remembers the magic id and plays the effect. When the effect ends, the
 * view registers for send results of message 0x1235 and sends USE_MAGIC_DO through useMagicDo. A
 * failed send of that message is re-posted as USE_MAGIC_FAILED. reset hides and resets every
 * picture, stops the effect and unregisters the listener.
 */
namespace CyviDor
{
    using System.Collections.Generic;

    internal class MagicDrawView : global::UIWindowWrapper, global::IMessageSendEventListener
    {
        public global::UIImageButtonWrapper m_btnClose;
        public List<CyviDor.MagicDrawImageWrapper> m_imageList;
        private int m_curMagicID;
        public global::UIEffectHookWrapper m_animation;

        public MagicDrawView()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            global::UIWrapperHelper.instance.dispose<CyviDor.MagicDrawImageWrapper>(this.m_imageList, false, destroy, true);
            this.m_imageList = null;
            global::UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            global::UIWrapperHelper.instance.dispose(this.m_animation, false, destroy, true);
            this.m_animation = null;
        }

        protected override void onInitWrapper()
        {
        }

        /// <summary>
        /// Hides and resets every picture, stops the effect and clears the stored id.
        /// </summary>
        public void reset()
        {
            int count = this.m_imageList.Count;
            for (int i = 0; i < count; i++)
            {
                this.m_imageList[i].hide();
                this.m_imageList[i].reset();
            }
            this.m_animation.hide();
            this.m_animation.stop(true);
            this.m_curMagicID = 0;
            // This pairs with the registration in playAllFullEnd, so the listener lives from the
            // end of the animation until the next reset.
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener(0x1235, this);
        }

        public void playDrawCompleteAnimation(int magicid)
        {
            this.m_curMagicID = magicid;
            this.m_animation.show();
            // playAllFullEnd is passed as the end callback, so the use request is sent only after
            // the effect finishes.
            this.m_animation.play(string.Empty, new global::UIStatic.UIDelegate<global::UIAbstractEffectHookWrapper>(this.playAllFullEnd), false, 0f);
        }

        private void playAllFullEnd(global::UIAbstractEffectHookWrapper wrapper)
        {
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener(0x1235, this);
            useMagicDo(this.m_curMagicID);
        }

        /// <summary>
        /// Static so that MagicDrawMediator can send the use request for direct-use magics without
        /// this view. mg_chuansong passes the target NPC id from MagicChuanSongWrapper, and every
        /// other magic passes 0.
        /// </summary>
        public static void useMagicDo(int magicID)
        {
            com.bridano.v2.character.MessageConjureRequest useMagicMsg;
            if (magicID == MagicConfigData.mg_chuansong)
            {
                int targetNpcId = MagicChuanSongWrapper.getChuanSongTargetMapNPCID();
                useMagicMsg = ConfigDataUtility.getUseMagicMsg(magicID, 1, targetNpcId);
            }
            else
            {
                useMagicMsg = ConfigDataUtility.getUseMagicMsg(magicID, 1, 0);
            }
            ApplicationFacade.getInstance().SendNotification("USE_MAGIC_DO", useMagicMsg);
        }

        /// <summary>
        /// Shows only the first picture whose id matches. If none matches, nothing is shown.
        /// </summary>
        public void showImage(int magicid)
        {
            int count = this.m_imageList.Count;
            for (int i = 0; i < count; i++)
            {
                if (magicid == this.m_imageList[i].getMagicID())
                {
                    this.m_imageList[i].show();
                    this.m_imageList[i].updateDetails();
                    return;
                }
            }
        }

        public void onMessageSendSuccess(int msgId)
        {
        }

        public void onMessageSendFailed(int msgId)
        {
            // Other message ids are ignored, and only 0x1235 is reported as a failed magic use.
            if (msgId == 0x1235)
            {
                ApplicationFacade.getInstance().SendNotification("USE_MAGIC_FAILED");
            }
        }
    }
}
