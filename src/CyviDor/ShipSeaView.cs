/*
 * Renders the sea window's ship and rob status from data held by the player, mail and friend
 * controllers. setLimit shows the travel count and then chooses between the ship button and the
 * info panel. setRobInfo shows rob counts or a recovery countdown and prices the buy-rob button.
 * setShipTimeCount shows the voyage countdown or a finished text, and setlogTotle rebuilds the
 * log. Each reads current state when called, so it can be rerun whenever its data changes. The
 * buy-rob price sits in the button's param from click to prompt reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.social;
using com.bridano.v2.character;
using com.bridano.v2.mail;

namespace CyviDor
{
    public class ShipSeaView : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public TextFieldWrapper m_infoCon;
        public TextFieldWrapper m_timeCountTxt;
        public TextFieldWrapper m_leftCountTxt;
        public TextFieldWrapper m_finishTxt;
        public UIImageButtonWrapper m_btnMail;
        public UIScrollLabelWrapper m_logTxt;
        public TextFieldWrapper m_shipCountTxt;
        public TextFieldWrapper m_robCountTxt;
        public UIImageButtonWrapper m_btnBuyRob;
        public UIImageButtonWrapper m_btnShip;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_infoCon, false, destroy);
            m_infoCon = null;
            UIWrapperHelper.instance.dispose(m_timeCountTxt, false, destroy);
            m_timeCountTxt = null;
            UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy);
            m_leftCountTxt = null;
            UIWrapperHelper.instance.dispose(m_finishTxt, false, destroy);
            m_finishTxt = null;
            UIWrapperHelper.instance.dispose(m_btnMail, false, destroy);
            m_btnMail = null;
            UIWrapperHelper.instance.dispose(m_btnBuyRob, false, destroy);
            m_btnBuyRob = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_logTxt, false, destroy);
            m_logTxt = null;
            UIWrapperHelper.instance.dispose(m_shipCountTxt, false, destroy);
            m_shipCountTxt = null;
            UIWrapperHelper.instance.dispose(m_robCountTxt, false, destroy);
            m_robCountTxt = null;
            UIWrapperHelper.instance.dispose(m_btnShip, false, destroy);
            m_btnShip = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnShip.addListener(this);
            this.m_btnMail.addListener(this);
            // m_btnClose is left to the mediator, which registers itself for it.
            this.m_btnBuyRob.addListener(this);
        }

        public void reset()
        {
            this.m_infoCon.hide();
            this.m_logTxt.clearScrollText();
            this.m_btnShip.hide();
        }

        public void setRobInfo()
        {
            LimitInfo robLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ShipRobTravelCount);
            LimitInfo addRobLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_RobBuyCount);
            // Bought tries raise the daily total. Example: a base total of 3 with 2 bought gives
            // totle 5; with 4 done, pureLeft is 1.
            int totle = robLimit.totleCount + addRobLimit.doneCount;
            int pureLeft = totle - robLimit.doneCount;
            if(pureLeft > 0)
            {
                ClientCDInfo cdinfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCDInfo((int)ClientCDInfo.cdType.SHIP_STATE_END_RECOVER);
                int cdTime = 0;
                if(cdinfo != null)
                {
                    cdTime = cdinfo.lefttime;
                }
                // While tries remain but the recovery cooldown is running, the countdown replaces
                // the done/total text.
                if(cdTime > 0)
                {
                    this.m_robCountTxt.m_label.text = LanguageConfig.instance.getCommonString(747);
                    this.m_robCountTxt.m_content.text = GameFunction.getCountDownWithoutHourStr(cdTime, false);
                }
                else
                {
                    this.m_robCountTxt.m_label.text = LanguageConfig.instance.getCommonString(748);
                    this.m_robCountTxt.m_content.text = StringUtils.combine(robLimit.doneCount, "/",  totle);
                }
            }
            else
            {
                this.m_robCountTxt.m_label.text = LanguageConfig.instance.getCommonString(748);
                this.m_robCountTxt.m_content.text = StringUtils.combine(robLimit.doneCount, "/",  totle);
            }
            // Once purchases reach the daily purchase cap, the button is hidden. Otherwise the
            // price of the next purchase is read through CDMC with index doneCount + 1, and a
            // missing row also hides the button.
            if(addRobLimit.doneCount >=  addRobLimit.totleCount)
            {
                this.m_btnBuyRob.hide();
            }
            else
            {
                RobBuyConfigData robData = CDMC.instance.getData(258, addRobLimit.doneCount + 1) as RobBuyConfigData;
                if(robData == null)
                {
                    this.m_btnBuyRob.hide();
                }
                else
                {
                    this.m_btnBuyRob.show();
                    // The stored consume data is read again by the click handler and by
                    // onPromptResponse.
                    this.m_btnBuyRob.setParam(robData.getConsume());
                }
            }
        }

        private void setShipBtnState()
        {
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_TravelCount);
            List<ClientMailInfo> mailList = AppCC.instance.mailController.getMailListBy((int)ClientMailInfo.kScope.kScopeNormalPlayer);
            int left = limitInfo.totleCount - limitInfo.doneCount;
            ClientCargoInfo cargolInfo = AppCC.instance.friendController.getCargoInfo(GameCommonInfo.MY_UID);
            bool hasCargoInfo = true;
            // A null cargo, or one whose state is 3, counts as having no active cargo.
            if(cargolInfo == null || cargolInfo.state == 3)
            {
                hasCargoInfo = false;
            }
            // The ship button appears only when there is no active cargo, no player-scope mail and
            // at least one travel left. Tween queue 3 runs if the info panel is showing; otherwise
            // queue 2 runs if it is hidden.
            if(!hasCargoInfo && mailList.Count == 0
                && left > 0)
            {
                this.m_btnShip.show();
                if( m_infoCon.visible )
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("ShipSeaPF", 3);
                }
            }
            else
            {
                this.m_btnShip.hide();
                if( !m_infoCon.visible )
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("ShipSeaPF", 2);
                }
                // The mail button is enabled and shows the count only when such mail is waiting.
                if(mailList.Count > 0)
                {
                    m_btnMail.m_noticeSP.show();
                    m_btnMail.m_imageLabel.text = mailList.Count.ToString();
                    m_btnMail.isEnabled = true;
                }
                else
                {
                    m_btnMail.m_noticeSP.hide();
                    m_btnMail.isEnabled = false;
                }
                if(cargolInfo != null)
                {
                    m_leftCountTxt.m_content.text = LanguageConfig.instance.getCommonString(557, cargolInfo.left_travel);
                }
            }
        }

        public void setShipTimeCount()
        {
            ClientCargoInfo cargolInfo = AppCC.instance.friendController.getCargoInfo(GameCommonInfo.MY_UID);
            // A cargo with zero time left is handled like having no cargo: the finished text is
            // shown, and its wording depends on whether mail is waiting.
            if(cargolInfo != null && cargolInfo.lefttime > 0)
            {
                m_timeCountTxt.show();
                m_leftCountTxt.show();
                m_finishTxt.hide();
                m_timeCountTxt.m_content.text = GameFunction.getCountDownStr(cargolInfo.lefttime, true);
            }
            else
            {
                m_timeCountTxt.hide();
                m_leftCountTxt.hide();
                List<ClientMailInfo> mailList = AppCC.instance.mailController.getMailListBy((int)ClientMailInfo.kScope.kScopeNormalPlayer);
                if(mailList.Count > 0)
                {
                    m_finishTxt.m_label.text = LanguageConfig.instance.getCommonString(2138);
                }
                else
                {
                    m_finishTxt.m_label.text = LanguageConfig.instance.getCommonString(2137);
                }
                m_finishTxt.show();
            }
        }

        public void setLimit()
        {
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_TravelCount);
            int pureLeft = limitInfo.totleCount - limitInfo.doneCount;
            // Shows remaining over total, e.g. total 3 with 1 done gives "2/3", while the rob
            // display shows done over total.
            m_shipCountTxt.m_content.text = StringUtils.combine(pureLeft, "/", limitInfo.totleCount);
            // Every caller of setLimit also refreshes the ship button and info panel state.
            this.setShipBtnState();
        }

        public void setlogTotle()
        {
            m_logTxt.clearScrollText();
            // Logs are appended in the controller's sorted order, then the view scrolls to the
            // top.
            List<CarlogInfo> logList = AppCC.instance.friendController.getCargoLogListSorted();
            for(int i = 0; i < logList.Count; i++)
            {
                addOneLog(logList[i]);
            }
            m_logTxt.scrollToTop();
        }

        public void addOneLog(CarlogInfo logInfo)
        {
            m_logTxt.appendScrollText(logInfo.m_finalStr, true);
        }

        #region
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                // The param is the action string passed when the prompt was opened; the click
                // handler here opens it only with "buyrob".
                string actionType = (string)param;
                if(actionType.Equals("speedup"))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SPEED_UP_CARGO_DO);
                }
                else if(actionType.Equals("buyrob"))
                {
                    // The cost is checked again at confirm time. If it cannot be paid, an
                    // ASK_UP_VIP notification goes out instead and no purchase is sent.
                    KeyValueVO keyValue = (KeyValueVO)m_btnBuyRob.getParam();
                    bool isSatisfy = ConsumeUtility.isConsumeSatisfy(keyValue);
                    if(!isSatisfy)
                    {
                        string text = LanguageConfig.instance.getCommonString(1853);
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, text);
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_ROB_DO);
                }
            }
        }
        #endregion

        #region IUIButtonWrapperEventListener
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnShip))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_SHIP_START);
            }
            else if (wrapper.Equals(this.m_btnMail))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_SHIP_AWARD);
            }
            else if (wrapper.Equals(this.m_btnBuyRob))
            {
                KeyValueVO data = (KeyValueVO)wrapper.getParam();
                // Only the first entry of the consume list is shown in the cost prompt.
                KeyValueVO needMon = ConsumeUtility.getComsumeListFirstVO(data);
                string prompt = LanguageConfig.instance.getCommonString(2113);
                AppCC.instance.promptController.showPromptCostBox(prompt, needMon, "buyrob", this,
                                                              PromptDefine.AudioStyle.Confirm);
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion
    }
}
