/*
 * Runs a rescue countdown window in which a one-second timer counts down from MAX_TIME while a
 * button offers extra time for a cost. onInitWrapper builds the timer and bar, and initDetails
 * restarts the count and prices the button. onTimeCount then advances the bar and text on each
 * tick. At zero the timer stops and a COPY_RESCUE_TIME_OUT notification is sent.
 */
using UnityEngine;

namespace CyviDor
{
    class TowerDeadView : UIWindowWrapper
    {
        public const int TYPE_LIFE = 1;
        public const int TYPE_TIME = 2;
        public const int MAX_TIME  = 10;
        private int m_copyType;
        public int m_countDown     = MAX_TIME;
        public UIWrapper m_timeConatiner;
        public UIButtonWrapper m_btnTimeNoraml;
        public UILabelWrapper m_addNorTimeTxt;
        public UIProgressBarWrapper m_PBTime;
        public TextFieldWrapper m_countDownTxt;
        public UIImageButtonWrapper m_btnClose;
        public STTimer m_timer;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_timeConatiner, false, destroy);
            m_timeConatiner = null;

            UIWrapperHelper.instance.dispose(m_btnTimeNoraml, false, destroy);
            m_btnTimeNoraml = null;

            UIWrapperHelper.instance.dispose(m_addNorTimeTxt, false, destroy);
            m_addNorTimeTxt = null;

            UIWrapperHelper.instance.dispose(m_PBTime, false, destroy);
            m_PBTime = null;

            UIWrapperHelper.instance.dispose(m_countDownTxt, false, destroy);
            m_countDownTxt = null;
            return;
        }

        protected override void onInitWrapper()
        {
            // The timer is created once here and calls onTimeCount every second; the bar's range
            // of 0 to 10 matches MAX_TIME, so each tick removes one unit.
            m_timer = new STTimer(1f, onTimeCount);
            m_PBTime.setMinValue(0);
            m_PBTime.setMaxValue(10);
            m_PBTime.setCurrentValue(10);
            return;
        }

        public void stopTimer()
        {
            m_timer.Stop();
            return;
        }

        public void setBtnState()
        {
            // Reuses the copy type stored by the last initTimeData call, so it only gives the
            // right cost after initDetails has run.
            initTimeData(this.m_copyType);
            return;
        }

        private  void initTimeData(int copyType)
        {
            this.m_copyType = copyType;
            int consumeId = 0;
            int addTime = 0;
            // Only copy type 13 reads the cost and the added seconds from constant 0x1F; any other
            // type leaves both at 0, so the consume lookup runs with id 0.
            if (copyType == 13)
            {
                consumeId = ConfigDataManagerCenter.getConstConfig(0x1F).getFirstIntValue();
                addTime = ConfigDataManagerCenter.getConstConfig(0x1F).getValueBy(1);
            }
            KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(consumeId, 1);
            m_btnTimeNoraml.m_userLabel.text = StringUtils.combine("X", consumeVO.m_value);
            m_addNorTimeTxt.text = StringUtils.combine(addTime.ToString(), new object[] { "S" });
            m_btnTimeNoraml.setParam(consumeVO);
            bool satisfied = ConsumeUtility.isConsumeSatisfy(consumeId, 1);
            // The button stays enabled either way; affordability shows only through the label's
            // colour or error flash and its param, which is 1 when the cost is met and 0
            // otherwise.
            m_btnTimeNoraml.isEnabled = true;
            if (satisfied)
            {
                m_btnTimeNoraml.m_userLabel.setOrignalColor();
                m_btnTimeNoraml.m_userLabel.setParam(1);
                return;
            }
            m_btnTimeNoraml.m_userLabel.startErrorFlash();
            m_btnTimeNoraml.m_userLabel.setParam(0);
            return;
        }

         protected void onTimeCount()
         {
             // Starting from 10, the tenth tick brings the count to 0, clamps it, stops the timer
             // and sends the timeout once; the bar and text still update on that tick.
             this.m_countDown--;
            if (this.m_countDown <= 0)
            {
                this.m_countDown = 0;
                this.m_timer.Stop();
                ApplicationFacade.getInstance().SendNotification("COPY_RESCUE_TIME_OUT");
            }
            m_PBTime.setCurrentValue(this.m_countDown);
            m_PBTime.setLableText("");
            this.m_countDownTxt.m_content.text = LanguageConfig.instance.getCommonString(1319, new object[]{this.m_countDown});
            return;
         }

         public  void initDetails(int copyType)
         {
            // Stopping the timer and resetting the count to MAX_TIME first makes a repeated call
            // restart from a full count.
            m_timer.Stop();
            this.m_countDown = MAX_TIME;
            initTimeData(copyType);
            m_PBTime.setLableText("");
            m_countDownTxt.m_content.text = StringUtils.combine(m_countDown.ToString(), new object[] { "秒" });
            m_PBTime.setCurrentValue(m_countDown);
            m_timer.Start();
            return;
         }


    }
}
