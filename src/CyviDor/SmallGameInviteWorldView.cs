/*
 * Shows the world-invite popup and runs the send button's cooldown. updateShow resets the caption
 * and disables the button if fewer than INVITE_BTN_CD seconds have passed since the send time kept
 * in global state. It also fills the invite text with the current game's name. startCountDown
 * creates a one-second STTimer on first use and sets the remaining count. Each tick in onTimeCount
 * lowers the count and relabels the button; once the count is spent, it stops the timer and
 * re-enables the button.
 */
using UnityEngine;


namespace CyviDor
{
    //邀请世界
    class SmallGameInviteWorldView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Cooldown in seconds between world invites.
        /// </summary>
        public const int INVITE_BTN_CD = 10;

        public UIImageButtonWrapper m_btnClose;

        public UILabelWrapper m_inviteWorldMsgLabel;

        public UIButtonWrapper m_btnInviteWorldSend;

        public UILabelWrapper m_sendMsgLabel;

        public UILabelWrapper m_btnInviteCDLabel;

        private STTimer m_timer;
        /// <summary>
        /// Seconds left in the cooldown, as shown on the button.
        /// </summary>
        private int m_countIndex;

        

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            
        }

        public void reset()
        {

        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void updateShow()
        {
            m_sendMsgLabel.text = string.Empty;

            // Stops any cooldown still running from a previous show before the state is worked out
            // again.
            if (m_timer != null)
            {
                m_timer.Stop();
            }

            m_btnInviteCDLabel.text = "发 送";

            int curSec = UtilityFunction.getLocalTimeSec();
            int questID = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CAMPUS_WORLD_INVITE_CD);

            // The button becomes usable once 10 seconds have passed. Sent at 100 and now 104
            // gives 6 seconds left.
            if (curSec - questID >= INVITE_BTN_CD)
            {
                m_btnInviteWorldSend.isEnabled = true;
            }
            else
            {
                startCountDown(INVITE_BTN_CD - (curSec - questID));
                m_btnInviteWorldSend.isEnabled = false;
            }

            int  gameType = AppCC.instance.campusApplicationcontroller().getGameType();
            bool isRandomGame = AppCC.instance.campusApplicationcontroller().isRandomGame();
            string gameName = "随机小游戏";

            // Non-random games take their name from table 111 by game type; random ones keep the
            // fixed default.
            if (!isRandomGame)
            {
                CampusLangConfigData langData = (CampusLangConfigData)ConfigDataManagerCenter.getInstance().getData(111, gameType);
                gameName = langData.getValue();
            }

            m_inviteWorldMsgLabel.setText("快来帮我打" + gameName);
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }

        public void stopTimer()
        {
            // Usable only after startCountDown has created the timer.
            m_timer.Stop();
        }

        public void restartCountDown()
        {
            startCountDown(INVITE_BTN_CD);
        }

        public void startCountDown(int totleSec)
        {
            if (m_timer == null)
            {
                // Created once and stopped at once, so it runs only when a positive count starts
                // it below.
                m_timer = new STTimer(1.0f, onTimeCount);
                m_timer.Stop();
            }

            m_countIndex = totleSec;
            // A negative count means the cooldown is over: the button is enabled and the label is
            // left as it is.
            if (m_countIndex < 0)
            {
                m_countIndex = 0;
                m_btnInviteWorldSend.isEnabled = true;
                return;
            }
            else
            {
                m_btnInviteWorldSend.isEnabled = false;
            }
            // A count of exactly zero leaves the timer stopped and shows 0 on the button.
            if (m_countIndex > 0)
            {
                m_timer.Start();
            }
            else
            {
                m_timer.Stop();
            }
            setCountDown(m_countIndex);
        }

        protected void setCountDown(int leftSec)
        {
            m_btnInviteCDLabel.text = string.Format("发 送({0})", leftSec);
        }

        protected void onTimeCount()
        {
            
            // A tick that arrives after dispose has nulled the label does nothing.
            if (m_btnInviteCDLabel == null)
            {
                return;
            }
            // Starting from 2, the ticks show 1 and then 0. The next tick finds 0, stops the
            // timer, re-enables the button and restores the plain caption, and the count becomes
            // -1 without relabeling.
            if (m_countIndex <= 0)
            {
                m_countIndex = 0;
                if (m_timer != null)
                {
                    m_timer.Stop();
                }
                m_btnInviteWorldSend.isEnabled = true;
                m_btnInviteCDLabel.text = "发 送";
            }
            m_countIndex--;
            if (m_countIndex >= 0)
            {
                setCountDown(m_countIndex);
            }
        }



        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_inviteWorldMsgLabel, false, destroy);
            m_inviteWorldMsgLabel = null;
            UIWrapperHelper.instance.dispose(m_btnInviteWorldSend, false, destroy);
            m_btnInviteWorldSend = null;
            UIWrapperHelper.instance.dispose(m_sendMsgLabel, false, destroy);
            m_sendMsgLabel = null;
            UIWrapperHelper.instance.dispose(m_btnInviteCDLabel, false, destroy);
            m_btnInviteCDLabel = null;
        }
    }

}
