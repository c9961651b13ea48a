/*
 * Lists the reward tiers of a recharge activity. initPayData(recid) must run first: it loads the
 * activity config, keeps only the tiers that have an activity or mail, and binds each tier to a
 * pooled row. setAward then fills the rows and requests each tier's data, updateAwardState sets
 * the claim states from mails, setTotlePay shows the highest paid amount, and setCDCountDown shows
 * the first tier's time left. A row button sends READ_MAIL_DO with its mail id, and the pay button
 * opens VIP and hides the recharge mediator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.gmactivity;

namespace CyviDor
{
    public class TimeTotlePayWrapper :  UIWrapper  ,IUIButtonWrapperEventListener
    {
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// Rows created by the grid and reused by index on later initPayData calls. It is created
        /// in onInitWrapperCreate so it exists before the first initPayData.
        /// </summary>
        protected List<TimeTotleAwardItemWrapper> m_mySelectList;

        public TextFieldWrapper m_totlePayTxt;
        public UIImageButtonWrapper m_btnPay;

        [HideInInspector]
        public ReChargeActConfigData m_conigAct;
        
        /// <summary>
        /// The id of the first tier that passed both filters, or 0 if none did. setCDCountDown
        /// reads it.
        /// </summary>
        private int m_firstActID=0;

        protected override void onDispose (bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose (m_btnPay,false,destroy);
            m_btnPay = null;

            UIWrapperHelper.instance.dispose (m_totlePayTxt,false,destroy);
            m_totlePayTxt = null;

            UIWrapperHelper.instance.dispose (m_MyGrid,false,destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose (m_ScrollWrapper,false,destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy);
            m_mySelectList = null;
        }

        protected override void onInitWrapperCreate ()
        {
            m_mySelectList = new List<TimeTotleAwardItemWrapper> ();

        }

        private void resetList()
        {
            // Deactivating all grid items hides rows from an earlier call. Only the rows activated
            // below become visible, which the visible checks later rely on.
            m_ScrollWrapper.scrollToTop (true);
            m_MyGrid.deactiveItems ();
        }

        public void initPayData(int recid)
        {
            resetList ();
            m_conigAct = CDMC.instance.getData (201, recid) as ReChargeActConfigData;
            
            
            if (m_conigAct == null) {
                return;
            }
            
            int index = 0;

            m_firstActID=0;

            // Each param is a tier id. Tiers with no pay config, or with neither an activity nor a
            // mail, are skipped without using a row index.
            foreach (int needid in m_conigAct.getParamList()) {
                ConsumePayActConfigData paydata=CDMC.instance.getData (209,needid) as ConsumePayActConfigData;
                
                if (paydata == null) {
                    continue;
                }


                com.bridano.v2.mail.ClientMailInfo mailinfo = AppCC.instance.mailController.getActMailBy (paydata.getMailType(),needid);
                com.bridano.v2.gmactivity.ActivityInfo actinfo=AppCC.instance.mailController.getGMActivity(needid);

                if (actinfo == null && mailinfo == null ) {
                    continue;
                } 
               
                
                TimeTotleAwardItemWrapper  item;

                GameObject go=null;

                // A new row is created only when the pool runs out. Listener and key are set once,
                // at creation.
                if (index < m_mySelectList.Count) {
                    item = m_mySelectList [index];
                } else {
                    go = m_MyGrid.createItem ();
                    item = go.GetComponent<TimeTotleAwardItemWrapper> ();
                    item.m_btnFun.addListener(this);
                    // All row buttons share the key "award", which separates them from m_btnPay in
                    // the click handler. Each row is identified by the mail id it carries as its
                    // param.
                    item.m_btnFun.buttonKey=StringUtils.combine("award");
                    m_mySelectList.Add (item);
                }

                if(m_firstActID==0)
                {
                    m_firstActID=needid;
                }
            
                // The pay config stays the row param for setAward, setTotlePay and
                // updateAwardState.
                item.setParam (paydata);

                item.resest ();
                
                m_MyGrid.activeItemAt (index);
                
                index++;
                
            }
        }

        protected override void onInitWrapper ()
        {
            base.onInitWrapper ();
            m_btnPay.addListener (this);
        }

        public int getFirstID()
        {
            return m_firstActID;
        }

        //最先领取倒计时
        public void setCDCountDown()
        {
            // A missing activity, or no time left, gives 0 seconds. The text then switches to
            // string 2277 instead of the countdown.
            ActivityInfo actinfo=AppCC.instance.mailController.getGMActivity(m_firstActID);
            int lefttime = 0;
            if (actinfo != null) {
                lefttime=actinfo.lefttime;
            }

            string date=GameFunction.getCountDownStr(lefttime,true);

            m_totlePayTxt.m_content.text = LanguageConfig.instance.getCommonString (2272,date);
            
            if (lefttime <= 0) {
                m_totlePayTxt.m_content.text = LanguageConfig.instance.getCommonString (2277);
            }
        }

        public void setTotlePay()
        {
            // Shows the largest pay value among the rows, not a sum. For example, rows with 30 and
            // 100 show 100. The text is only filled for the RE_7_PAY and RE_TIME_TOTLE_PAY
            // activities, and m_conigAct must have been loaded.
            RoleData roledata =AppCC.instance.myPlayerController.getRoleData();
            //今天充值
            int todaypay = 0;
            foreach (TimeTotleAwardItemWrapper wrapper in m_mySelectList) {
                ConsumePayActConfigData paydata = wrapper.getParam() as ConsumePayActConfigData;

                int curpay=roledata.getTimeTotlePay(paydata.getId());
                if(curpay>todaypay)
                {
                    todaypay=curpay;
                }
            }

            if(m_conigAct.getId()==ReChargeActConfigData.RE_7_PAY||m_conigAct.getId()==ReChargeActConfigData.RE_TIME_TOTLE_PAY)
            {
                m_totlePayTxt.m_label.text = LanguageConfig.instance.getCommonString (1846,todaypay);
            }
            else
            {
                m_totlePayTxt.m_label.text =string.Empty;
            }
        }


     

        public void setAward()
        {
            // Refreshes the countdown and scrolls to the top. Each visible row then gets its level
            // text, its first drop and a GET_ACT_TOTLE_PAY request for its tier.
            setCDCountDown ();

            m_ScrollWrapper.scrollToTop(true);

            foreach (TimeTotleAwardItemWrapper item in m_mySelectList) {
                if(!item.visible)
                {
                    continue;
                }

             
                ConsumePayActConfigData paydata=item.getParam() as ConsumePayActConfigData;

                // The level sprite label shows the tier's fun value as text.
                item.m_lvSp.text = paydata.getFunValue().ToString();

                //获得奖励

                item.setAward(paydata.getDropBy(0));

                ApplicationFacade.getInstance().SendNotification("GET_ACT_TOTLE_PAY",paydata.getId());
            }
        }

        //设置领取邮件
        public void updateAwardState()
        {
            int lv = AppCC.instance.myPlayerApplicationController().getRoleData().getLevel();

            foreach (TimeTotleAwardItemWrapper item in m_mySelectList) {
                if(!item.visible)
                {
                    continue;
                }

                // Clears the mail id first, so a row without a mail keeps 0. A click with 0 does
                // nothing.
                item.m_btnFun.setParam(0);
                
                ConsumePayActConfigData paydata=item.getParam() as ConsumePayActConfigData;
                
                //0 查看 1签到 2 已完成
                int state=0;
                
                bool isread=AppCC.instance.mailController.isActMailRead(paydata.getMailType(),paydata.getId());
                
                com.bridano.v2.mail.ClientMailInfo mailinfo= AppCC.instance.mailController.getActMailBy(paydata.getMailType(),paydata.getId());
                
                // A waiting mail means the reward is claimable (1). Otherwise a read mail means it
                // is done (2), and neither means view only (0). A mail that is present takes
                // precedence over the read flag.
                if(mailinfo!=null){
                    state=1;
                    
                    //设置点击签到的MAILID
                    item.m_btnFun.setParam(mailinfo.mailid);
                    
                }else if(isread){
                    state=2;
                }
                //0 查看 1签到 2 已完成
                item.setState(state);
            }
        }

        public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals ("award")) {

                // Row buttons carry the mail id set in updateAwardState.
                int mailid=(int)((IUIParamWrapper)wrapper).getParam();

                if(mailid==0)
                {
                    return;
                }

                ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO",mailid);
                // Disabled after sending, so a second click cannot request the same mail. A later
                // setState sets it again.
                wrapper.isEnabled= false;
                return;
            }
            else if(wrapper.Equals(m_btnPay))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
                GameFunction.hideMediator("RECHARGE_ACT_MEDIATOR");
            }
        }

        public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
        {
            
        }
        
        public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
        {
            
        }
    }
}
