/*
 * Connects mail and server-prayer network messages to the shared mail controller and to UI
 * notifications. The public methods build request bodies and pass them to sendMessage. Confirmed
 * requests whose ids are in interestNeedConformRequestIDs reach processReceiveNeedConformRequest,
 * which updates local state and raises an *_END notification. Server pushes whose ids are in
 * interestProtocolResponseIDs reach processReceiveProtocolResponse, which stores the payload and
 * raises a *_NOTI notification. The mail store is reached through both AppCC.instance and
 * ApplicationControllerCenter.instance.
 */
using System.Collections.Generic;
using com.bridano.v2.mail;
using com.bridano.v2.def;

namespace CyviDor
{
    public class MailProxy : BaseKeepConnectionProxy
    {
        //=========================================================
        public MailProxy()
            : base("MAIL_PROXY")
        {

        }
	
        /// <summary>
        /// Each id returned here has a matching branch in processReceiveNeedConformRequest: 6400
        /// for sending, 6401 for reading and 6405 for fetching the list.
        /// </summary>
        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> requestIds = new List<int>();
            requestIds.Add(6405);
            requestIds.Add(6401);
            requestIds.Add(6400);
            return requestIds;
        }

        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            int id = request.getMessageID();
            // The confirmed request's own MessageSendMail body is forwarded with SEND_MAIL_END, so
            // listeners get back exactly what was sent.
            if (id == 6400)
            {
                MessageSendMail message = request.getRequestBody() as MessageSendMail;
                SendNotification("SEND_MAIL_END", message);
            }
            else if (id == 6401)
            {
                // A flag is used so a batch of read mails raises READ_MAIL_NOTI at most once,
                // always before READ_MAIL_END.
                bool hasAct = false;
                MessageReadMail message = request.getRequestBody() as MessageReadMail;
                foreach (int mailid in message.mailids)
                {
                    ClientMailInfo mailInfo = AppCC.instance.mailController.getMail(mailid);
                    // Ids the local store cannot find are skipped and produce no activity record.
                    if (mailInfo != null)
                    {
                        int mailType = mailInfo.mailtype;
                        int param = mailInfo.param1;
                        //做一个活动处理
                        ApplicationControllerCenter.instance.mailController.removeMail(mailid);
                        // Only these six mail types record a (mailtype, param1) pair; for example,
                        // type 10 with param1 5 records key 10 and value 5. Other types are simply
                        // removed.
                        if (mailType == 2001 ||
                            mailType == 10 ||
                            mailType == 4000 ||
                            mailType == 2000 ||
                            mailType == 2002 ||
                            mailType == 3000)
                        {//需要做活动检查的
                            ProtoKeyValue proto = new ProtoKeyValue();
                            proto.key = mailType;
                            proto.value = param;
                            AppCC.instance.mailController.addActReadMailID(proto);
                            hasAct = true;
                        }
                    }
                }
                if (hasAct)
                {                    
                    SendNotification("READ_MAIL_NOTI");
                }
                // READ_MAIL_END is sent even when no listed id was found locally.
                SendNotification("READ_MAIL_END");
            }
            else if (id == 6405)
            {
                SendNotification("GET_MAIL_END");
            }
        }

        /// <summary>
        /// No error codes are subscribed, so the list is empty.
        /// </summary>
        protected override List<int> interestErrorCodes()
        {
            List<int> errorCodes = new List<int>();
            return errorCodes;
        }

        /// <summary>
        /// These push ids are handled below: 6403 is the mail list, 6402 a deletion, 6411
        /// read-activity pairs and 6413 prayer info.
        /// </summary>
        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> responseIds = new List<int>();
            responseIds.Add(6403);
            responseIds.Add(6402);
            responseIds.Add(6411);
            responseIds.Add(6413);
            return responseIds;
        }

        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response,
                                                               IDomainMessageProtocolRequest request)
        {
            int id = response.getMessageID();
            if (id == 6403)
            {
                MessageMailInfoNoti message = response.getResponseBody() as MessageMailInfoNoti;
                // Pushed mails are added to the store before the award scan, so the store is
                // already updated when MAIL_NOTI fires.
                ApplicationControllerCenter.instance.mailController.addMailList(message.mails);
                bool hasAward = false;
                foreach (ClientMailInfo info in message.mails)
                {
                    // A single mail of type 9012, 9013, 19 or 12 is enough to set hasAward.
                    if (info.mailtype == 9012 ||
                        info.mailtype == 9013 ||
                        info.mailtype == 19 ||
                        info.mailtype == 12)
                    {
                        hasAward = true;
                    }
                }

                if (hasAward)
                {
                    if (DebugInfo.DEBUG)
                    {
                        UnityEngine.Debug.Log("------------------jdoe tui song rank award mail--------------------");
                    }
                    PopupDataVo vo = new PopupDataVo();
                    vo.sTitle=LanguageConfig.instance.getCommonString(1765);
                    vo.sContent=LanguageConfig.instance.getCommonString(1766);
                }

                // MAIL_NOTI is sent whether or not an award mail was found.
                SendNotification("MAIL_NOTI");
                
            }
            else if (id == 6402)
            {
                MessageDeleteMail message = response.getResponseBody() as MessageDeleteMail;
                ApplicationControllerCenter.instance.mailController.removeMail(message.mailid);
                SendNotification("MAIL_NOTI");
            }
            else if (id == 6411)
            {
                MessageReadMailListNoti message = response.getResponseBody() as MessageReadMailListNoti;
                // The server-sent pairs go into the same addActReadMailID store that the 6401
                // branch fills when mails are read locally.
                foreach (ProtoKeyValue proto in message.vkv)
                {
                    ApplicationControllerCenter.instance.mailController.addActReadMailID(proto);
                }
                SendNotification("READ_MAIL_NOTI");
            }
            else if (id == 6413)
            {
                MessageKaifuPrayInfoNoti message = response.getResponseBody() as MessageKaifuPrayInfoNoti;
                AppCC.instance.mailController.addPray(message);
                SendNotification("SERVER_PRAY_NOTI");
            }
        }
	
	    public void getPrayInfo()
        {
	        MessageGetKaifuPrayInfoReq message = new MessageGetKaifuPrayInfoReq();
	        sendMessage(message.id, message);
	    }
	
	    public void startPray()
        {
	        MessageStartKaifuPrayReq message = new MessageStartKaifuPrayReq();
	        sendMessage(message.id, message);
	    }

		/// <summary>
		/// The caller builds and fills the MessageSendMail; the 6400 branch later hands this same
		/// body back with SEND_MAIL_END.
		/// </summary>
		public void sendMail(MessageSendMail message){
			sendMessage(message.id, message);
				}
		
		
		
		
				
				public void getReadMailList(){
					MessageGetReadMailList message = new MessageGetReadMailList();
					sendMessage(message.id, message);
				}
				
				public void getmailList(){
					MessageGetMailList message = new MessageGetMailList();
					sendMessage(message.id, message);
				}
				
				/// <summary>
				/// A single id is wrapped in a MessageReadMail, the body type the 6401 branch
				/// reads, so one mail and a list of mails share the same confirmation path.
				/// </summary>
				public void readMail(int mailID){
					MessageReadMail message = new MessageReadMail();
					message.mailids.Add(mailID);
					sendMessage(message.id, message);
				}
				
				/// <summary>
				/// If the list is empty, the request is still sent with no ids, and the 6401 branch
				/// then only sends READ_MAIL_END.
				/// </summary>
				public void readMailList(List<int> list){
					MessageReadMail message = new MessageReadMail();
					message.mailids.AddRange(list);
				sendMessage(message.id, message);
		}


    }
}
