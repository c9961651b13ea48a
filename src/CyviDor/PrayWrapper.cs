/*
 * Shows a daily pay-to-pray offer and its gold reward. updateState reads the pray state and
 * recharge id, labels the pray button with the price and the gold text with the largest drop for
 * that day, and shows the pray button, the get button or an out text. Clicking pray sends a pay
 * request plus a notice, and clicking get asks the server to pray. startGoldAnimation then counts
 * the gold up, and once the count and the gold effect finish, updateState runs again. m_isPlay
 * stops updateState from resetting the controls during that animation.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public class PrayWrapper : UIParamWrapper, IUIButtonWrapperEventListener,IImageNumberFinishEventListener
    {
        public ImageNumberWrapper m_numWrapper;

        public TextFieldWrapper m_goldTxt;
        public UIImageButtonWrapper m_btnPray;
        public UIImageButtonWrapper m_btnGet;
        public UIEffectHookWrapper m_pray_effect;
        public UIEffectHookWrapper m_gold_effect;
        public TextFieldWrapper m_outTxt;
        /// <summary>
        /// Notice sent with each pray click. Its param is a fixed common string, and its key is the
        /// first int of the const config entry when that entry exists, otherwise 0.
        /// </summary>
        private KeyValueVO m_noticeVo;
        /// <summary>
        /// True from startGoldAnimation until the gold effect completes.
        /// </summary>
        private bool m_isPlay=false;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_numWrapper,false,destroy);
            m_numWrapper = null;
            UIWrapperHelper.instance.dispose(m_goldTxt,false,destroy);
            m_goldTxt = null;
            UIWrapperHelper.instance.dispose(m_btnPray,false,destroy);
            m_btnPray = null;
            UIWrapperHelper.instance.dispose(m_btnGet,false,destroy);
            m_btnGet = null;
            UIWrapperHelper.instance.dispose(m_pray_effect,false,destroy);
            m_pray_effect = null;
            UIWrapperHelper.instance.dispose(m_gold_effect,false,destroy);
            m_gold_effect = null;
            UIWrapperHelper.instance.dispose(m_outTxt,false,destroy);
            m_outTxt = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnPray.addListener(this);
            m_btnGet.addListener(this);
            m_numWrapper.addListener(this);
            m_noticeVo = new KeyValueVO(0,0);
            m_noticeVo.m_param = LanguageConfig.instance.getCommonString(2297);
            ConstConfigData confg = ConfigDataManagerCenter.getConstConfig(119);
            if(confg==null)
            {
                return;
            }
            m_noticeVo.m_key = confg.getFirstIntValue();
        }
        /// <summary>
        /// Returns every control to hidden and stopped, with pray enabled and get disabled;
        /// updateState then shows only what the current state needs.
        /// </summary>
        public void reset()
        {
            m_numWrapper.setCurNum(0);
            m_numWrapper.hide();
            m_numWrapper.reset();
            m_goldTxt.hide();
            m_btnGet.hide();
            m_btnPray.hide();
            m_gold_effect.hide();
            m_pray_effect.hide();
            m_gold_effect.stop();
            m_pray_effect.stop();
            m_btnPray.isEnabled = true;
            m_btnGet.isEnabled = false;
            m_outTxt.hide();
            m_isPlay = false;
        }

        /// <summary>
        /// A finish at 0 is ignored. Any other finish reports the end of the animation and plays
        /// the gold effect, whose completion clears m_isPlay and redraws the state.
        /// </summary>
        public void onNumAnimationFinish(int finishNum, IAnimationNumberWrapper wrapper)
        {
            if(finishNum==0)
            {
                return;
            }
            ApplicationFacade.getInstance().SendNotification("SERVER_PRAY_ANI_END");
            m_gold_effect.play(string.Empty, onComplete);
        }
        private void onComplete(UIAbstractEffectHookWrapper wrapper)
        {
            m_isPlay = false;
            updateState();
        }
        public void updateState()
        {
            if(m_isPlay)
            {
                return;
            }
            reset();
            int state = AppCC.instance.mailController.getPrayState();
            // State 3 shows only the out text and skips all config reads.
            if (state == 3)
            {
                m_outTxt.show();
                return;
            }
            ReChargeActConfigData confg = CDMC.instance.getData(201, ReChargeActConfigData.RE_PRAY) as ReChargeActConfigData;
            ConsumePayActConfigData payConfg = CDMC.instance.getData(209, confg.getFirstParam()) as ConsumePayActConfigData;

            int payID = AppCC.instance.mailController.getPrayRechargeID();
            // day is the position of the recharge id in the pay config's second param list. For
            // example, a three-item list whose second item equals payID gives day 1, so the drop
            // for day 1 is used. If the id is absent, day stays -1 and the gold text shows 0.
            int day = -1;
            for (int i = 0; i < payConfg.getParam2List().Count; i++)
            {
                int pay = payConfg.getParam2List()[i];
                if (pay == payID)
                {
                    day = i;
                    break;
                }
            }
            ReChargeConfigData payConfg1 = CDMC.instance.getData(202, payID) as ReChargeConfigData;
            // The price label, the payment id and the gold text are set whenever the recharge
            // config row exists, whatever the state.
            if (payConfg1 != null)
            {
                int gold = payConfg1.getXianJia();
                m_btnPray.m_imageLabel.text = LanguageConfig.instance.getCommonString(2344, gold);
                m_btnPray.setParam(payID);

                int maxValue = 0;
                if (day>=0&&day < payConfg.getParam2List().Count)
                {
                    int drop = payConfg.getDropBy(day);
                    List<KeyValueVO> list = ConsumeUtility.getDropList(drop);
                    foreach (KeyValueVO vo in list)
                    {
                        if (vo.m_value > maxValue)
                        {
                            maxValue = vo.m_value;
                        }
                    }
                }
                m_goldTxt.show();
                m_goldTxt.m_label.text = LanguageConfig.instance.getCommonString(2343, maxValue);
            }
            // State 0 with a positive recharge id shows pray, and state 1 shows get. Every other
            // case, including state 0 without an id, shows the out text.
            if (state == 0 && payID > 0)
            {
                m_btnPray.show();
                m_btnPray.isEnabled = true;
            }
            else if (state == 1)
            {
                m_btnGet.show();
                m_btnGet.isEnabled = true;
            }
            else
            {
                m_outTxt.show();
            }
        }

        /// <summary>
        /// Counts from 0 to gold over the wrapper's total time, with the gold text hidden, while
        /// m_isPlay stops updateState from resetting it.
        /// </summary>
        public void startGoldAnimation(int gold)
        {
            m_isPlay = true;
            m_goldTxt.hide();
            m_numWrapper.show();
            m_numWrapper.startNum(0, gold, m_numWrapper.m_TotleNeedSec);
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnGet))
            {
                ApplicationFacade.getInstance().SendNotification("START_SERVER_PRAY_DO");
                // Disabled after sending so repeated clicks do not resend; updateState enables it
                // again when the state is 1.
                wrapper.isEnabled = false;
                return;
            }
            if (wrapper.Equals(m_btnPray))
            {
                m_pray_effect.stop();
                m_pray_effect.play(string.Empty);
                // The payment id is the param set in updateState. The pay request is for one unit,
                // and the notice is sent right after it.
                int payID = (int)wrapper.getParam();
                PayVO vo = new PayVO();
                vo.payid = payID;
                vo.count = 1;
                ApplicationFacade.getInstance().SendNotification("PAY_DO",vo);
                ApplicationFacade.getInstance().SendNotification("OPEN_PAY_NOTICE", m_noticeVo);
                return; 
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
