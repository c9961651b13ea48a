using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Text;
using com.bridano.v2.Operating;
using UnityEngine;

namespace CyviDor
{
    public class OpratingPorxy : BaseKeepConnectionProxy
    {
        private bool m_bFetchOnline;
        private bool m_bFetchCreate;
        private bool m_bFetchRotate;
        //=========================================================
        public OpratingPorxy()
            : base("OPRATING_PROXY")
        {

        }

        public void onSkipDay()
        {
            m_bFetchOnline = false;
            m_bFetchCreate = false;
            m_bFetchRotate = false;

            SendNotification("GET_ONLINE_AWARD_DO");
            SendNotification("GET_LOGIN_AWARD_DO");
            SendNotification("GET_MONTH_CARD_DO");
            SendNotification("GET_ROTATE_DO");
            SendNotification("GET_PAY_LIMIT_DO");
            SendNotification("GET_ACT_DO");
        }

        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> requestIDs = new List<int>();
            requestIDs.Add(17920);
            requestIDs.Add(17921);
            requestIDs.Add(17923);
            requestIDs.Add(17924);
            requestIDs.Add(14601);
            requestIDs.Add(12544);
            requestIDs.Add(17930);
            requestIDs.Add(17931);
            requestIDs.Add(17932);
            return requestIDs;
        }

        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            int id = request.getMessageID();
            if (id == 17920)
            {
                m_bFetchOnline = true;
                MessageGetCreateOnlineAwardInfo message = request.getRequestBody() as MessageGetCreateOnlineAwardInfo;
            }
            else if (id == 17932)
            {
                RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                int count = roleData.getBuyGoldCount();
                int newCount = count + 1;
                roleData.setNumAttri(42, newCount);
                SendNotification("BUY_GOLD_END");
            }
            else if (id == 17931)
            {
                MessageDrawGrowFundReq req = request.getRequestBody() as MessageDrawGrowFundReq;
                MessageGrowFundNotify noti = AppCC.instance.mailController.getGrowFund();
                noti.draw_level.Add(req.level_id);
                SendNotification("GROW_FUND_NOTI");
            }
            else if (id == 17930)
            {
                MessageGrowFundNotify noti = AppCC.instance.mailController.getGrowFund();
                noti.is_buy = 1;
                SendNotification("GROW_FUND_NOTI");
            }
            else if (id == 17921)
            {
            }
            else if (id == 12544)
            {
                com.bridano.v2.pay.MessagePayEvent message = request.getRequestBody() as com.bridano.v2.pay.MessagePayEvent;
                SendNotification("PAY_END", message);
            }
            else if (id == 17923)
            {
                m_bFetchCreate = true;
            }
            else if (id == 17924)
            {
            }
            else if (id == 14601)
            {
                m_bFetchRotate = true;
            }
        }

        protected override List<int> interestErrorCodes()
        {
            List<int> errorCodes = new List<int>();
            return errorCodes;
        }

        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> responseIDs = new List<int>();
            responseIDs.Add(17922);
            responseIDs.Add(17925);
            responseIDs.Add(14610);
            responseIDs.Add(14599);
            responseIDs.Add(14612);
            responseIDs.Add(14614);
            responseIDs.Add(14618);
            responseIDs.Add(12546);
            responseIDs.Add(14620);
            responseIDs.Add(17927);
            responseIDs.Add(17929);
            responseIDs.Add(17934);
            return responseIDs;
        }

        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response,
                                                               IDomainMessageProtocolRequest request)
        {
            int id = response.getMessageID();
            if (id == 17922)
            {
                MessageCreateOnlineAwardNotify message = response.getResponseBody() as MessageCreateOnlineAwardNotify;
                onCreateOnlineAward(message);
            }
            else if (id == 17925)
            {
                MessageCreateLoginAwardNotify message = response.getResponseBody() as MessageCreateLoginAwardNotify;
                onCreateLoginAward(message);
            }
            else if (id == 14610)
            {
                com.bridano.v2.gmactivity.MesasgeRotateInfoNotify message = response.getResponseBody() as com.bridano.v2.gmactivity.MesasgeRotateInfoNotify;
                onRotate(message);
            }
            else if (id == 14599)
            {
                com.bridano.v2.gmactivity.MessageMonthCardInfoNotify message = response.getResponseBody() as com.bridano.v2.gmactivity.MessageMonthCardInfoNotify;
                onMonthCard(message);
            }
            else if (id == 14612)
            {
                com.bridano.v2.gmactivity.MesasgeActivityInfoNotify message = response.getResponseBody() as com.bridano.v2.gmactivity.MesasgeActivityInfoNotify;
                onActivity(message);
            }
            else if (id == 12546)
            {
                com.bridano.v2.pay.MessagePayLimitNoti message = response.getResponseBody() as com.bridano.v2.pay.MessagePayLimitNoti;
                onPayLimit(message);
            }
            else if(id==14614)
            {
                com.bridano.v2.gmactivity.MesasgeRushAwardInfoNotify message = response.getResponseBody() as com.bridano.v2.gmactivity.MesasgeRushAwardInfoNotify;
                onRushName(message);
            }
            else if(id==14618)
            {
                com.bridano.v2.gmactivity.MesasgeTimeTotlePayNoti message = response.getResponseBody() as com.bridano.v2.gmactivity.MesasgeTimeTotlePayNoti;
                onTotlePay(message);
            }
            else if(id == 14620)
            {
                com.bridano.v2.gmactivity.MesasgeGetGiftInfoNotify message = response.getResponseBody() as com.bridano.v2.gmactivity.MesasgeGetGiftInfoNotify;
                onGiftInfoNoti(message);
            }
            else if(id== 17927)
            {
                MessageDayPayLoopAwardNotify message = response.getResponseBody() as MessageDayPayLoopAwardNotify;
                onLoopPay(message);
            }
            else if(id==17929)
            {
                MessageGrowFundNotify message = response.getResponseBody() as MessageGrowFundNotify;
                onGrowFund(message);
            }
            else if(id==17934)
            {
                MessageBuyGoldNoti message = response.getResponseBody() as MessageBuyGoldNoti;
                onBuyGoldHis(message);
            }
        }

        void onBuyGoldHis(MessageBuyGoldNoti msg)
        {
            SendNotification("BUY_GOLD_HIS_NOTI", msg.logs);
        }

        void onGrowFund(MessageGrowFundNotify msg)
        {
            AppCC.instance.mailController.addGrowFund(msg);
            SendNotification("GROW_FUND_NOTI");
        }

        void onLoopPay(MessageDayPayLoopAwardNotify msg)
        {
            AppCC.instance.mailController.addLoopPay(msg);
            SendNotification("LOOP_PAY_NOTI");
        }

        void onGiftInfoNoti(com.bridano.v2.gmactivity.MesasgeGetGiftInfoNotify msg)
        {
            if(msg.result==1)
            {
                SendNotification("ACCEPT_AWARD_CODE_END");
            }else
            {
                SendNotification("ACCEPT_AWARD_CODE_ERROR", msg.error);
            }
        }
        //------------------------------------------------

        void onTotlePay(com.bridano.v2.gmactivity.MesasgeTimeTotlePayNoti msg)
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            if(roleData == null)
            {
                return;
            }
            roleData.setTimeTotlePay(msg.gold, msg.payid);
            SendNotification("ACT_TOTLE_PAY_NOTI");

        }

        void onRushName(com.bridano.v2.gmactivity.MesasgeRushAwardInfoNotify msg)
        {
            AppCC.instance.mailController.addRushNameList(msg.rushtype, msg.awards);
            SendNotification("KAI_FU_RANK_NAME_NOTI", msg.rushtype);
        }

        void onActivity(com.bridano.v2.gmactivity.MesasgeActivityInfoNotify msg)
        {
            AppCC.instance.mailController.removeAllGMActivity();
            foreach(com.bridano.v2.gmactivity.ActivityInfo info in msg.activitys)
            {
                if(info.lefttime<0)
                {
                    continue;
                }
                AppCC.instance.mailController.addGMActivity(info);
            }
            SendNotification("ACT_NOTI");
        }

        void onPayLimit(com.bridano.v2.pay.MessagePayLimitNoti msg)
        {
            foreach(com.bridano.v2.pay.ClientPayLimitInfo info in msg.vlimit)
            {
                AppCC.instance.mailController.addPayLimit(info);
            }
            SendNotification("PAY_LIMIT_NOTI");
        }

        void onMonthCard(com.bridano.v2.gmactivity.MessageMonthCardInfoNotify msg)
        {
            foreach (com.bridano.v2.gmactivity.ClientMonthCardInfo info in msg.cards)
            {
                AppCC.instance.mailController.addMonthCard(info);
            }
            SendNotification("MONTH_CARD_NOTI");
        }

        void onRotate(com.bridano.v2.gmactivity.MesasgeRotateInfoNotify msg)
        {
            if(msg.rotates.Count==0)
            {
                AppCC.instance.mailController.clearAllRotate();
            }

            int newDrawId = -1;
            foreach(com.bridano.v2.gmactivity.RotateInfo info in msg.rotates)
            {
                //判断是否可以转动了
                com.bridano.v2.gmactivity.RotateInfo oldInfo = AppCC.instance.mailController.getRotate(info.rotate_id);
                if(oldInfo!=null)
                {
                    foreach(int index in info.done_slot)
                    {
                        if(oldInfo.done_slot.Contains(index))
                        {
                            continue;
                        }
                        else
                        {
                            if(newDrawId==-1)
                            {
                                newDrawId = index;
                            }
                        }
                    }
                }
                AppCC.instance.mailController.addRotate(info);
            }

            if(newDrawId>=0)
            {
                SendNotification("NEW_ROTATE_DRAW_NOTI", newDrawId);
            }
            else
            {
                SendNotification("ROTATE_NOTI");
            }            
        }

        void onCreateLoginAward(MessageCreateLoginAwardNotify msg)
        {
            AppCC.instance.mailController.addLoginAward(msg);
            SendNotification("LOGIN_AWARD_NOTI");
        }

        void onCreateOnlineAward(MessageCreateOnlineAwardNotify msg)
        {
            AppCC.instance.mailController.addOnlineAward(msg);
            SendNotification("ONLINE_AWARD_NOTI");
        }

        public void getGrowFund()
        {
            MessageGetGrowFundReq message = new MessageGetGrowFundReq();
            sendMessage(message.id, message);
        }

        public void buyGrowFund()
        {
            MessageBuyGrowFundReq message = new MessageBuyGrowFundReq();
            sendMessage(message.id, message);
        }

        public void drawGrowFund(int level)
        {
            MessageDrawGrowFundReq message = new MessageDrawGrowFundReq();
            message.level_id = level;
            sendMessage(message.id, message);
        }

        public void buyGold()
        {
            MessageBuyGoldReq message = new MessageBuyGoldReq();
            sendMessage(message.id, message);
        }

        public void drawLoginAward(int day)
        {
            MessageDrawCreateLoginAward message = new MessageDrawCreateLoginAward();
            message.current_day = day;
            sendMessage(message.id, message);
        }

        public void getCreateOnlineAward()
        {
            MessageGetCreateOnlineAwardInfo message = new MessageGetCreateOnlineAwardInfo();
            sendMessage(message.id, message);
        }

        public void getCreateLoginAward()
        {
            MessageGetCreateLoginAwardInfo message = new MessageGetCreateLoginAwardInfo();
            sendMessage(message.id, message);
        }

        public void drawOnlineAward()
        {
            MessageDrawCreateOnlineAward message = new MessageDrawCreateOnlineAward();
            sendMessage(message.id, message);
        }

        public void getLoopPay()
        {
            ReChargeActConfigData cfg = CDMC.instance.getData(201, ReChargeActConfigData.RE_LOOP) as ReChargeActConfigData;
            if(cfg==null||!cfg.isOpen())
            {
                return;
            }
            MessageGetDayPayLoopAwardInfo message = new MessageGetDayPayLoopAwardInfo();
            sendMessage(message.id, message);
        }

        public void getRotate()
        {
            com.bridano.v2.gmactivity.MessageGetRotateInfoReq message = new com.bridano.v2.gmactivity.MessageGetRotateInfoReq();
            sendMessage(message.id, message);
        }

        public void drawRotate(int id)
        {
            com.bridano.v2.gmactivity.MessageDrawRotateReq message = new com.bridano.v2.gmactivity.MessageDrawRotateReq();
            message.rotate_id = id;
            sendMessage(message.id, message);
        }

        public void getActTotlePay(int id)
        {
            com.bridano.v2.gmactivity.MessageGetTimeTotlePay message = new com.bridano.v2.gmactivity.MessageGetTimeTotlePay();
            message.payid=id;
            sendMessage(message.id, message);
        }

        public void resetRotate(int id)
        {
            com.bridano.v2.gmactivity.MessageRestRotateReq message = new com.bridano.v2.gmactivity.MessageRestRotateReq();
            message.rotate_id = id;
            sendMessage(message.id, message);
        }

        public void getPayLimit()
        {
            com.bridano.v2.pay.MessageGetPayLimitEvent message = new com.bridano.v2.pay.MessageGetPayLimitEvent();
            sendMessage(message.id, message);
        }

        public void getMonthCard()
        {
            com.bridano.v2.gmactivity.MessageGetMonthCardInfoReq message = new com.bridano.v2.gmactivity.MessageGetMonthCardInfoReq();
            sendMessage(message.id, message);
        }

        public void getAct()
        {
            com.bridano.v2.gmactivity.MessageGetActivityInfoReq message = new com.bridano.v2.gmactivity.MessageGetActivityInfoReq();
            sendMessage(message.id, message);
        }

        public void getBuyGoldHis()
        {
            MessageBuyGoldLogReq message = new MessageBuyGoldLogReq();
            sendMessage(message.id, message);
        }

        public void getKaiFuName(int rushType)
        {
            List<com.bridano.v2.gmactivity.RushAwardInfo> rushList = AppCC.instance.mailController.getRushNameList(rushType);
            if(rushList.Count>0)
            {
                SendNotification("KAI_FU_RANK_NAME_NOTI", rushType);
                return;
            }
            com.bridano.v2.gmactivity.MessageGetRushAwardInfoReq message = new com.bridano.v2.gmactivity.MessageGetRushAwardInfoReq();
            message.rushtype = rushType;
            sendMessage(message.id, message);
        }

        public void gmDoSomeThint(com.bridano.v2.gm.MessageSetGmBan message)
        {
            sendMessage(message.id, message);
        }

        public void gainMonthCard(int id)
        {
            com.bridano.v2.gmactivity.MessageGainTodyMonthCardReq message = new com.bridano.v2.gmactivity.MessageGainTodyMonthCardReq();
            message.card_id = id;
            sendMessage(message.id, message);
        }

        public void dopay(string goodsid)
        {
            UnityEngine.Debug.Log("dopay " + goodsid);
            Dictionary<int, BaseConfigData> dic = ConfigDataManagerCenter.getInstance().getDataArray(202);
            ReChargeConfigData data = null;
            foreach (ReChargeConfigData info in dic.Values)
            {
                if (info.getAppStroe() == goodsid)
                {
                    data = info;
                    break;
                }
            }

            if (data == null)
            {
                return;
            }
            com.bridano.v2.pay.MessagePayEvent message = new com.bridano.v2.pay.MessagePayEvent();
            message.account = GameCommonInfo.ACCOUNT_ID;
            message.char_id = GameCommonInfo.MY_UID;
            message.order_id = GameCommonInfo.MY_UID.ToString() + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            message.sign_md5 = string.Empty;
            message.timestamp = 0;
            message.payid = data.getId();
            message.rmb = data.getXianJia();
            message.buycount = 1;
            message.payactid = 0;
            message.param = 0;
        }

        public void payItem(PayVO vo)
        {
            ReChargeConfigData data = ConfigDataManagerCenter.getInstance().getData(202, vo.payid) as ReChargeConfigData;
            if (data == null)
            {
                return;
            }
            GameUrlConfig urlData = ConfigDataManagerCenter.getInstance().getData(228, GameUrlConfig.getConfigKey(false)) as GameUrlConfig;
            if (urlData == null)
            {
                return;
            }
            string url = urlData.sPayUrl;
            string orderID = string.Format("{0}{1}", GameCommonInfo.MY_UID, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            int rmb = data.getXianJia();
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            int vip = roleData.getVipLevel();
            int level = roleData.getLevel();
            int configID = roleData.getConfigID();
            string userName = roleData.getName();
            string serverID = GameCommonInfo.SERVER_ID.ToString();
            string serverName = GameCommonInfo.SERVER_NAME;
            string extendInfo = string.Format("{0}|{1}|{2}", GameCommonInfo.SERVER_ID, GameCommonInfo.MY_UID, vo.payid);
            string sID = vo.payid.ToString();
            string sProductID = data.getName();
            string description = data.getDesc();
            string gangName = roleData.getGangName();
            string gold = roleData.getGold().ToString();
            int sAmount =rmb*100;
            int unitAmount =rmb*10;
#if !NO_PLATAPI
            SdkHelperNorvefen.instance.Pay(rmb,data.getGooglePlay(), userName, serverID, extendInfo);
#endif
        }

        /// <summary>
        /// 兑换码提交
        /// </summary>
        /// <param name="keycode"></param>
        public void submitAwardCode(string keycode)
        {
            string url = requestGiftKeyCode(keycode, "gift_check.php");
            if (string.IsNullOrEmpty(url))
            {
                SendNotification("SUBMIT_AWARD_CODE_ERROR", string.Empty);
                return;
            }
            if (url.StartsWith("success:"))
            {
                string giftNum = url.Substring("success:".Length);
                int num = 0;
                if (int.TryParse(giftNum, out num))
                {
                    SendNotification("SUBMIT_AWARD_CODE_NOTI", num);
                }
                else
                {
                    SendNotification("SUBMIT_AWARD_CODE_ERROR", string.Empty);
                }
            }
            else
            {
                SendNotification("SUBMIT_AWARD_CODE_ERROR", url);
            }
        }

        /// <summary>
        /// 兑换码接收
        /// </summary>
        /// <param name="keycode"></param>
        public void acceptAwardCode(string keycode)
        {
            string url = requestGiftKeyCode(keycode, "gift.php");
            if (url.Equals("failed"))
            {
                SendNotification("ACCEPT_AWARD_CODE_ERROR", url);
            }
        }

        /// <summary>
        /// 兑换码地址请求
        /// </summary>
        protected string requestGiftKeyCode(string keycode, string page)
        {
            HttpWebResponseUtility httpWebReq = new HttpWebResponseUtility();
            string url = PathUtils.combine(GameCommonInfo.GIFT_BASE_URL, page);
            #region 参数预备
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("charid", GameCommonInfo.MY_UID.ToString());
            parameters.Add("serverid", GameCommonInfo.SERVER_ID.ToString());
            parameters.Add("keycode", keycode);
            #endregion

            string html = string.Empty;
            try
            {
                HttpWebResponse response = HttpWebResponseUtility.CreatePostHttpResponse(url, parameters, 10000, string.Empty, Encoding.UTF8, null);
                StreamReader readReponseStream = new StreamReader(response.GetResponseStream());
                html = readReponseStream.ReadToEnd();
                response.Close();
            }
            catch(Exception)
            {
                html = String.Empty;
            }
            return html;
        }
    }
}
