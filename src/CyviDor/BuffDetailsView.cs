/*
 * Popup view for one buff: its icon, name and description, plus a countdown of the buff's
 * remaining time driven by a one-second timer. When the countdown reaches zero, the view stops the
 * timer and hides the buff details mediator itself.
 */
using com.bridano.v2.buff;

namespace CyviDor
{
    class BuffDetailsView : UIWindowWrapper
    {
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnDel;
        public ButtonHookWrapper m_iconHook;
        public TextFieldWrapper m_timeCountTxt;
        /// <summary>
        /// Remaining count, decreased by one on each one-second tick.
        /// </summary>
        protected int m_countIndex;
        protected STTimer m_timer;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_btnDel, false, destroy, true);
            this.m_btnDel = null;
            UIWrapperHelper.instance.dispose(this.m_iconHook, false, destroy, true);
            this.m_iconHook = null;
            UIWrapperHelper.instance.dispose(this.m_timeCountTxt, false, destroy, true);
            this.m_timeCountTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Created stopped; setDetails starts it only when time remains.
            this.m_timer = new STTimer(1.0f, onTimeCount);
            this.m_timer.Stop();

        }

        public void stopTimer()
        {
           this.m_timer.Stop();
        }
        public void reset()
        {
            this.m_iconHook.reset();
            this.m_btnDel.isEnabled = false;
            this.m_timer.Stop();
            this.m_timeCountTxt.hide();
        }

        /// <summary>
        /// Example starting at 2: shows 2 then 1, shows 1 then 0, then shows 0, stops the timer,
        /// hides the window, and leaves the count at -1.
        /// </summary>
        protected void onTimeCount()
        {
            string countDownText = GameFunction.getCountDownStr(m_countIndex, true);
            this.m_timeCountTxt.m_label.text = countDownText;
            if (m_countIndex <= 0)
            {
                m_countIndex = 0;
                if (this.m_timer != null)
                {
                    this.m_timer.Stop(); GameFunction.hideMediator("BUFF_DETAILS_MEDIATOR");
                }
            }
            m_countIndex--;
        }

        public void setDetails(ClientBuffInfo buffInfo)
        {
            // Name and description come from config table 117, and the icon sprite is named by the
            // buff id.
            BuffConfigData buffConfigData = ConfigDataManagerCenter.getInstance().getData(117, buffInfo.buffid) as BuffConfigData;
            this.m_iconHook.setHookData(ResourcePath.BUFF_ICON_ATLAS,buffInfo.buffid.ToString(), 1);
            this.m_iconHook.m_labelTxt.text = buffConfigData.getName();
            this.m_iconHook.m_Txt.text = buffConfigData.getDesc();
            this.m_btnDel.setParam(buffInfo.buffid);
            this.m_btnDel.isEnabled = true;
            // If cdendtime is 0 or less, the timer is not started and the time label is left as it
            // was.
            this.m_countIndex = buffInfo.cdendtime;
            if (this.m_countIndex > 0)
            {
                // Avoids restarting a timer that is already running when the open window is
                // refreshed.
                if (!m_timer.isStart())
                { m_timer.Start(); }
                string countDownText = GameFunction.getCountDownStr(m_countIndex, true);
                this.m_timeCountTxt.m_label.text = countDownText;
            }
        }
    }
}
