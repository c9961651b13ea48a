/*
 * Shows a looping recharge activity: a grid of pay-day reward items, a progress bar of days paid
 * against the loop length, and an extra reward whose drops fill a row of hook icons. onInitWrapper
 * resolves the activity config, then the loop config, and fills the extra drops; the other methods
 * rely on m_loopConfig and m_extraMailList set there. initData creates grid items once,
 * updateCurDay fills and activates the ones with an activity or mail, and setLoopState refreshes
 * the progress and extra-claim controls. Clicks send read-mail notifications, either for a single
 * mail or for the whole extra list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gmactivity;
using com.bridano.v2.mail;

namespace CyviDor
{
    public class LoopPayWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        protected List<DayGiftItemWrapper> m_mySelectList;

        //额外的
        public UIWrapper m_extraCon;
        public List<ButtonHookWrapper> m_extraHeadList;
        public UIImageButtonWrapper m_btnExtra;
        public UILabelWrapper m_accepExtraTxt;
        public TextFieldWrapper m_countTxt;
        public UIProgressBarWrapper m_PBExp;

        private ReChargeActConfigData m_conigAct;
        private LoopPayConfigData m_loopConfig;
        /// <summary>
        /// Guards initData so grid items are created only on the first call.
        /// </summary>
        private bool isInit;


        /// <summary>
        /// Holds the mail ids from the latest setLoopState; clicking the extra button sends this
        /// list as a whole.
        /// </summary>
        private List<int> m_extraMailList;
        private int m_loopDay;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose<DayGiftItemWrapper>(m_mySelectList, false, destroy);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_accepExtraTxt, false, destroy);
            m_accepExtraTxt = null;
            UIWrapperHelper.instance.dispose(m_extraCon, false, destroy);
            m_extraCon = null;
            UIWrapperHelper.instance.dispose(m_btnExtra, false, destroy);
            m_btnExtra = null;
            UIWrapperHelper.instance.dispose(m_PBExp, false, destroy);
            m_PBExp = null;
            UIWrapperHelper.instance.dispose(m_countTxt, false, destroy);
            m_countTxt = null;
            UIWrapperHelper.instance.dispose(m_extraHeadList, false, destroy);
            m_extraHeadList = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The activity config's first param is the id of the LOOP_PAY entry; if either lookup
            // fails, the method returns before the extra list, the loop length and the button
            // listener are set.
            m_conigAct = CDMC.instance.getData(ConfigDataType.RECHARGE_ACT, ReChargeActConfigData.RE_LOOP) as ReChargeActConfigData;
            if (m_conigAct == null)
            {
                return;
            }

            m_loopConfig = CDMC.instance.getData(ConfigDataType.LOOP_PAY, m_conigAct.getFirstParam()) as LoopPayConfigData;
            if (m_loopConfig == null)
            {
                return;
            }


            m_extraMailList = new List<int>();



            resetExtra();
            setExtra(m_loopConfig.getDropID());
            m_loopDay = m_loopConfig.getLoopDay();
            m_btnExtra.addListener(this);


        }


        public void initData()
        {
            if (isInit)
            {
                return;
            }
            //初始化数据
            isInit = true;
            // A wrapper is created for every pay id, but it is added to the list only when its
            // CONSUME_PAY_WELLFARE config exists.
            m_mySelectList = new List<DayGiftItemWrapper>();
            int index = 0;
            List<int> listDay = m_loopConfig.getPayList();
            foreach (int value in listDay)
            {
                DayGiftItemWrapper payWrapper = null;
                GameObject createSetObj = null;
                createSetObj = m_MyGrid.createItem();
                payWrapper = createSetObj.GetComponent<DayGiftItemWrapper>();
                payWrapper.m_btnFun.addListener(this);
                payWrapper.m_btnFun.buttonKey = "award";
                ConsumePayActConfigData config = CDMC.instance.getData(ConfigDataType.CONSUME_PAY_WELLFARE, value) as ConsumePayActConfigData;
                if (config == null)
                {
                    continue;
                }
                m_mySelectList.Add(payWrapper);
                index++;
            }
            m_MyGrid.resetPosition();
        }

        public void setLoopState()
        {
            List<int> listDay = m_loopConfig.getPayList();
            // Stays true only if no pay id has GM activity info; in that case the progress bar is
            // hidden.
            bool isShow = true;
            foreach (int value in listDay)
            {
                ActivityInfo info = AppCC.instance.mailController.getGMActivity(value);
                if (info != null)
                {
                    isShow = false;
                    break;
                }
            }




            m_extraMailList.Clear();
            //进度条
            int totleDay = AppCC.instance.mailController.getLoopPayTotleDay();
            // Progress runs from 0 to the loop length; for example, loop 7 with 3 days paid shows
            // "3/7" and leftday 4 in the description.
            m_PBExp.setValue(totleDay, 0, m_loopDay);
            if (isShow)
            {
                m_PBExp.hide();
            }
            else
            {
                m_PBExp.show();
            }
            int leftday = m_loopDay - totleDay;
            string str = LanguageConfig.instance.getCommonString(LanguageConfig.HtmlKeys.LoopPayDesc, leftday);
            // Once paid days reach or exceed the loop length, the text switches to the message
            // without a count.
            if (leftday <= 0)
            {
                str = LanguageConfig.instance.getCommonString(LanguageConfig.HtmlKeys.LoopPayDesc2);
            }
            m_PBExp.m_label1.text = str;
            m_PBExp.setLableText(StringUtils.combine(totleDay.ToString(), "/", m_loopDay.ToString()));




            //额外的
            List<ClientMailInfo> mailList = AppCC.instance.mailController.getMailListBy(2002);
            foreach (ClientMailInfo mail in mailList)
            {

                m_extraMailList.Add(mail.mailid);
            }
            m_countTxt.hide();
            // Claimable extra mails enable the button, and the count badge appears only for two or
            // more, e.g. 3 mails show "3".
            if (m_extraMailList.Count > 0)
            {
                m_btnExtra.isEnabled = true;
                m_btnExtra.show();
                m_accepExtraTxt.hide();
                if (m_extraMailList.Count > 1)
                {
                    m_countTxt.m_label.text = m_extraMailList.Count.ToString();
                    m_countTxt.show();
                }
                
            }
            else if (mailList.Count == 0 && leftday > 0)
            {
                m_btnExtra.isEnabled = false;
                m_btnExtra.show();
                m_accepExtraTxt.hide();
            }
            else
            {
                m_btnExtra.isEnabled = false;
                m_btnExtra.hide();
                m_accepExtraTxt.show();
            }

        }

        public void updateCurDay()
        {
            // All items are deactivated first, so only items re-activated below are visible; index
            // counts only the shown items, which keeps activeItemAt packed from 0.
            resetList();
            int index = 0;
            List<int> listDay = m_loopConfig.getPayList();
            foreach (int value in listDay)
            {
                DayGiftItemWrapper payWrapper = m_mySelectList[index];
                ConsumePayActConfigData config = CDMC.instance.getData(ConfigDataType.CONSUME_PAY_WELLFARE, value) as ConsumePayActConfigData;
                if (config == null)
                {
                    continue;
                }
                ActivityInfo info = AppCC.instance.mailController.getGMActivity(value);
                ClientMailInfo mail = AppCC.instance.mailController.getActMailBy(config.getMailType(), config.getId());
                // A pay id is shown only if it has activity info or a claimable activity mail.
                if (info == null && mail == null)
                {
                    continue;
                }
                payWrapper.m_labelTxt.text = config.getName();
                payWrapper.setAward(config.getDropBy(0));
               
                // State 1 means a mail can be claimed and its id goes on the button; 2 means the
                // mail was already read; 0 otherwise.
                int state = 0;
                bool isRead = AppCC.instance.mailController.isActMailRead(config.getMailType(), config.getId());
                if (mail != null)
                {
                    state = 1;
                    payWrapper.m_btnFun.setParam(mail.mailid);
                }
                else if (isRead)
                {
                    state = 2;
                }
                payWrapper.setState(state);
                payWrapper.setParam(config);
                m_MyGrid.activeItemAt(index);
                index++;

               
            }
            m_ScrollWrapper.scrollToTop(true);
        }

        public void reset()
        {

            resetList();
            m_btnExtra.hide();
            m_accepExtraTxt.hide();
        }
        /// <summary>
        /// Shared by reset and updateCurDay: hides every grid item and scrolls back to the top.
        /// </summary>
        private void resetList()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
        }

        private void resetExtra()
        {
            foreach (ButtonHookWrapper hookWrapper in m_extraHeadList)
            {
                hookWrapper.reset();
                hookWrapper.hide();
            }
        }

        /// <summary>
        /// Fills the hooks in order with the drop list; drops beyond the hook count are not shown,
        /// e.g. 5 drops and 4 hooks show the first 4.
        /// </summary>
        private void setExtra(int dropID)
        {
            resetExtra();
            List<KeyValueVO> list = ConsumeUtility.getDropList(dropID);
            int index = 0;

            foreach (KeyValueVO value in list)
            {
                if (index >= m_extraHeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper hookWrapper = m_extraHeadList[index];
                hookWrapper.show();
                UIUtility.hookLazyObject(value.m_key, value.m_value, hookWrapper);

                index++;
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnExtra))
            {
                // Sends all collected extra mail ids in one notification and hides the button.
                ApplicationFacade.instance.SendNotification("READ_MAIL_LIST_DO", m_extraMailList);
                m_btnExtra.hide();
            }
            else if (wrapper.buttonKey.Equals("award"))
            {
                int mailID = (int)(wrapper.getParam());
                // A zero mail id means there is nothing to claim, so no notification is sent and
                // the button stays enabled.
                if (mailID == 0)
                {
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", mailID);
                wrapper.isEnabled = false;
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
