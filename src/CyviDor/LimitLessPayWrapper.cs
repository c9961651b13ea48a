/*
 * Runs one recharge activity panel. onInitWrapper loads the activity config from data 201 by
 * RE_LIMITLESS. updateCurDay resolves its first param to a consume-pay config and collects the
 * mails that belong to that config. It shows the config's first drop, sets the claim button state
 * and requests the activity's total pay. setTotlePay shows the total that role data holds for the
 * same activity id. The claim button sends all collected mail ids in one request; the pay button
 * opens VIP and hides the recharge mediator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyviDor
{
    public class LimitLessPayWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public UIWrapper m_dayCon;
        public List<ButtonHookWrapper> m_HeadList;
        public UILabelWrapper m_accepTxt;
        public UIImageButtonWrapper m_btnFun;
        public TextFieldWrapper m_countDayTxt;

        public TweenRotation m_rotateTween;
        public UISpriteLabelWrapper m_zuanSP;
        public TextFieldWrapper m_totlePayTxt;
        public UIImageButtonWrapper m_btnPay;
        /// <summary>
        /// Null when the activity config is missing; onInitWrapper then returns before creating
        /// m_dayMailList or adding the button listeners.
        /// </summary>
        private ReChargeActConfigData m_conigAct;
        /// <summary>
        /// Mail ids matched in the latest updateCurDay; the list is cleared and refilled on each
        /// call and sent whole on a claim click.
        /// </summary>
        private List<int> m_dayMailList;
        public LimitLessPayWrapper()
            : base()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_zuanSP, false, destroy, true);
            m_zuanSP = null;
            UIWrapperHelper.instance.dispose(m_btnPay, false, destroy, true);
            m_btnPay = null;
            UIWrapperHelper.instance.dispose(m_totlePayTxt, false, destroy, true);
            m_totlePayTxt = null;
            UIWrapperHelper.instance.dispose(m_dayCon, false, destroy, true);
            m_dayCon = null;
            UIWrapperHelper.instance.dispose(m_countDayTxt, false, destroy, true);
            m_countDayTxt = null;
            UIWrapperHelper.instance.dispose(m_accepTxt, false, destroy, true);
            m_accepTxt = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_btnFun, false, destroy, true);
            m_btnFun = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_conigAct = CDMC.instance.getData(201, ReChargeActConfigData.RE_LIMITLESS) as ReChargeActConfigData;
            if (m_conigAct == null)
            {
                return;
            }
            m_dayMailList = new List<int>();
            m_btnFun.addListener(this);
            m_btnPay.addListener(this);
        }
        public void updateCurDay()
        {
            // Clears the shown slots and the old mail ids before anything is looked up, so a
            // missing consume config leaves the panel empty.
            resetList();
            m_dayMailList.Clear();
            int actID = m_conigAct.getFirstParam();
            ConsumePayActConfigData config = CDMC.instance.getData(209, actID) as ConsumePayActConfigData;
            if (config == null)
            {
                return;
            }
            m_zuanSP.text = config.getFunValue().ToString();
            List<com.bridano.v2.mail.ClientMailInfo> list = AppCC.instance.mailController.getMailListBy(config.getMailType());
            foreach(com.bridano.v2.mail.ClientMailInfo mInfo in list)
            {
                // A mail of this mail type belongs to the activity only when its param1 equals the
                // config id.
                if( mInfo.param1 == config.getId())
                {
                    m_dayMailList.Add(mInfo.mailid);
                }
            }


            // Only the drop at index 0 is shown.
            int dorpID = config.getDropBy(0);
            setAward(dorpID);
            m_dayCon.show();
            
            // A pending mail wins over a read one: at least one matched mail gives 1, otherwise a
            // read activity mail gives 2, otherwise 0.
            int state = 0;
            bool isGain = AppCC.instance.mailController.isActMailRead(config.getMailType(), config.getId());
            if (m_dayMailList.Count > 0)
            {
                state = 1;
            }
            else if (isGain)
            {
                state = 2;
            }
            setState(state);
            m_countDayTxt.hide();
            // The count shows only for two or more mails; for example, 3 matched mails show "3",
            // and a single mail leaves the label hidden.
            if (m_dayMailList.Count > 1)
            {
                m_countDayTxt.m_label.text = m_dayMailList.Count.ToString();
                m_countDayTxt.show();
            }
            ApplicationFacade.getInstance().SendNotification("GET_ACT_TOTLE_PAY", actID);
        }
        public void reset()
        {
            resetList();
            m_rotateTween.ResetToBeginning();
            m_rotateTween.enabled = false;

            m_accepTxt.hide();
            m_btnFun.hide();
            m_totlePayTxt.m_label.text = string.Empty;
        }
        /// <summary>
        /// Hides the container and every slot; setAward shows only the slots it fills, and
        /// updateCurDay shows the container again.
        /// </summary>
        private void resetList()
        {
            m_dayCon.hide();
            foreach (ButtonHookWrapper btn in m_HeadList)
            {
                btn.reset();
                btn.hide();
            }
        }
        /// <summary>
        /// 0 未完成 1 完成 2领取
        /// </summary>
        private void setState(int state)
        {
            m_btnFun.isEnabled = false;
            m_rotateTween.ResetToBeginning();
            m_rotateTween.enabled = false;
            if (state == 0)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = false;
                m_accepTxt.hide();
            }
            else if (state == 1)
            {
                m_btnFun.show();
                m_btnFun.isEnabled = true;
                m_accepTxt.hide();
                m_btnFun.isEnabled = true;
                m_rotateTween.PlayForward();
            }
            else
            {
                m_btnFun.hide();
                m_btnFun.isEnabled = false;
                m_accepTxt.show();
            }
        }
        private void setAward(int dropID)
        {
            List<KeyValueVO> keyList = ConsumeUtility.getDropList(dropID);
            int count = 0;
            foreach (KeyValueVO vo in keyList)
            {
                // Drops beyond the slot count are cut off, in list order.
                if (count >= m_HeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper btn = m_HeadList[count];
                btn.show();
                UIUtility.hookLazyObject(vo.m_key, vo.m_value, btn);
                count++;
            }
        }
        public void setTotlePay()
        {
            RoleData rData = AppCC.instance.myPlayerController.getRoleData();
            // Uses the same activity id that updateCurDay sends with GET_ACT_TOTLE_PAY, and
            // formats the total with common string 1846.
            int totlePay = rData.getTimeTotlePay(m_conigAct.getFirstParam());
            m_totlePayTxt.m_label.text = LanguageConfig.instance.getCommonString(1846, totlePay);
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnFun))
            {
                // Sends the whole list and hides the button straight away; it reappears on the
                // next updateCurDay.
                ApplicationFacade.instance.SendNotification("READ_MAIL_LIST_DO", m_dayMailList);
                m_btnFun.hide();
                return;
            }
            if (wrapper.Equals(m_btnPay))
            {
                // Opens the VIP screen and closes the recharge mediator that hosts this panel.
                ApplicationFacade.instance.SendNotification("OPEN_VIP");
                GameFunction.hideMediator("RECHARGE_ACT_MEDIATOR");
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
