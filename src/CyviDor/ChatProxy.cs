/*
 * Handles chat, system notices, GM notices and activity messages. One pair of interest lists and
 * process overrides covers need-confirm requests; the other pair covers protocol responses, and
 * each dispatches by message ID. Handlers strip line breaks from chat text and drop messages when
 * the friend controller returns a friend with status 2. They turn what remains into PureMVC
 * notifications or CenterNoticeVO notices for ADD_NOTICE_SHOW. The outgoing methods build protobuf
 * requests and send them with the inherited sendMessage, using each request's id field as its
 * message ID.
 */
using System.Collections.Generic;
using CyviDor;
using com.bridano.v2.chat;
using com.bridano.v2.activity;
using com.bridano.v2.gm;
using com.bridano.v2.social;
using PureMVC.Interfaces;
using System;
using UnityEngine;

using ProtoBuf;
/**
 * 
 * 聊天代理类
 * 
 * 
 * **/
namespace CyviDor
{
	public class ChatProxy:BaseKeepConnectionProxy {
		public ChatProxy():base("CHAT_PROXY") {
		}
		
		
		/// <summary>
		/// Keep these IDs in step with the branches of processReceiveNeedConformRequest. An ID
		/// listed without a branch there is received but ignored.
		/// </summary>
		protected override List<int> interestNeedConformRequestIDs ()
		{
			List<int> ls=new List<int>();
			ls.Add(5891);
			ls.Add(5888);
            ls.Add(7936);
            ls.Add(7939);
			return ls;
		}

		protected override void processReceiveNeedConformRequest (IDomainMessageProtocolRequest request)
		{
			int eventType= request.getMessageID();

            // 5891 applies the mask flag to the local role data. 5888 acts only on private and
            // loud channels: a world or gang message with this ID triggers nothing here. 7936 and
            // 7939 only raise notifications.
            if (eventType == 5891)
            {
                MessageMaskChatRequest subData = request.getRequestBody() as MessageMaskChatRequest;
                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                roleData.maskChat(subData.maskchat);
            }
            else if (eventType == 5888)
            {
                MessageChat subData = request.getRequestBody() as MessageChat;

                if (subData.channel == (int)kChatChannel.kChatChannel_Private)
                {
                    ApplicationControllerCenter.getInstance().friendController.addChatMsg(subData);
                    SendNotification("PRIVATE_CHAT_2_ClIENT_NOTI", subData);
                }
                else if (subData.channel == (int)kChatChannel.kChatChannel_Loud)
                {
                    SendNotification("LA_BA_END");
                }
            }
            else if (eventType == 7936)
            {
                SendNotification("GET_ACITIVITY_END");  
            }
            else if (eventType == 7939)
            {
                SendNotification("LEAVE_ACITIVITY_END");
            }
		}

		
		protected override List<int> interestErrorCodes ()
		{
            List<int> ls = new List<int>();
            return ls;
		}

		protected override void processErrorCode (int errorCode, IDomainMessageProtocolRequest request)
		{
			if(errorCode==100000)
			{
				
			}
		}
		/// <summary>
		/// Each ID here has a matching branch in processReceiveProtocolResponse. Adding an ID
		/// without a branch makes it arrive and be ignored.
		/// </summary>
		protected override List<int> interestProtocolResponseIDs ()
		{
			List<int> ls=new List<int>();
			ls.Add(5888);
			ls.Add(5889);
            ls.Add(5893);//最新聊天记录
            ls.Add(7937);
            ls.Add(12306);
			return ls;
		}

		protected override void processReceiveProtocolResponse (IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			// Each body is cast with as to the type its ID is expected to carry before being
			// handed to its handler.
			int messageID=response.getMessageID();
			if(messageID==5888)
			{
                onRecChatMessage(response.getResponseBody() as MessageChat);
			}
			else if(messageID==5889)
			{
                onReceiveSystemMessage(response.getResponseBody() as MessageSysMsg);
			}
            else if(messageID==5893)
            {
                this.onLastChatList(response.getResponseBody() as MessageLastestMsgsNoti);
            }
            else if (messageID == 7937)
            { 
                onActivity(response.getResponseBody() as MessageActivityInfoNoti);
            }
            else if (messageID == 12306)
            {
                onReceiveGMSystemMessage(response.getResponseBody() as MessageGmSystemNoticeNotify);
            }
		}


        public void onActivity(MessageActivityInfoNoti msg)
        {
            // Every activity entry is added to the mail controller before the single
            // ACITIVITY_NOTI is sent, so the notification follows the complete batch.
            foreach (ClientActivityInfo temp in msg.activityinfo)
            {
                AppCC.instance.mailController.addActivity(temp);
            }
            
            SendNotification("ACITIVITY_NOTI");
        }
		/**
		 * format制作好以后发出来。
		 * 
		 * **/
		public void onReceiveSystemMessage(MessageSysMsg data)
		{
            // A message type with no notice language config is dropped entirely. Otherwise the
            // config sets showplace, and SYSTEM_NOTICE_NOTI goes out before any centre-notice
            // logic runs.
            LanguageNoticeConfigData noticeData=ConfigDataManagerCenter.hasNoticeLanConfigData((int)data.msgtype);
            if (noticeData != null)
            {
                data.showplace = noticeData.getShowPlace();
                SendNotification("SYSTEM_NOTICE_NOTI",data);
                RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                // Without role data the method stops here, after SYSTEM_NOTICE_NOTI has already
                // been sent.
                if (roleData == null) return;
                int ID = roleData.getGangID();
               CenterNoticeVO vo = CenterNoticeVO.getVO((kClientMsgType)data.msgtype,data);
               // For a notice flagged for gang chat, only a player whose gang ID equals vo.gangid
               // goes on. That player gets a gang-style notice built from m_fateGangStr. If
               // m_igronalPaoMaDeng is set, the method returns, so vo itself is not shown as well.
               if (vo != null && vo.m_needAddGangChat)
               {
                   // 如果是当前的帮派
                   if (ID != vo.gangid) return;
                   CenterNoticeVO ncvo = GameFunction.getFakeGangCenterVO(vo.m_fateGangStr);
                   ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", ncvo);

                   if (vo.m_igronalPaoMaDeng) return;
               }
                // This point is reached by notices without the gang flag, and by gang notices
                // without m_igronalPaoMaDeng. In the second case the player sees both the gang
                // version and vo.
                if (vo != null)
                {
                    ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW",vo);
                }
             }
        }

        public void onReceiveGMSystemMessage(MessageGmSystemNoticeNotify gmData)
        {
            if (gmData.notices != null && gmData.notices.Count > 0)
            {
                CenterNoticeVO voo = null;
                MsgSystemNotice mv = null;
                // Notices are converted one by one in list order. Null entries, and any for which
                // getGMVO returns null, are skipped without affecting the rest.
                for (int i = 0, len = gmData.notices.Count; i < len; ++i )
                {
                    mv = gmData.notices[i];
                    if (mv == null) continue;
                    voo = CenterNoticeVO.getGMVO((kClientMsgType)mv.msgType,mv); 
                    if (voo != null)
                    {
                        ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", voo);
                    }
                }
            }
        }

        private void onLastChatList(MessageLastestMsgsNoti msg)
        {
            // This is the maximum number of history lines turned into notices.
            int displyCount = ConfigDataManagerCenter.getConstConfig(ConstConfigData.CHAT_LIMIT).getFirstIntValue();
            // 最新的是放在队尾的。
            List<MessageChat> newArr = new List<MessageChat>();
            // The loop walks from the tail backwards, so when the limit is hit the oldest entries
            // are the ones dropped. For example, 30 messages with a limit of 20 keep the newest
            // 20.
            for (int i = msg.msgs.Count - 1; i >= 0; --i)
            {
                ClientChatMsg cmgMsg = msg.msgs[i];
                MessageChat temp = new MessageChat();
                if (temp.dst_charidSpecified && temp.dst_charid == GameCommonInfo.MY_UID)
                {
                    ClientFriendInfo friendInfo = AppCC.instance.friendController.getFriend(temp.dst_charid);
                    if (friendInfo != null && friendInfo.status == 2)
                    {
                        continue;
                    }
                }

                // The limit is checked after the status filter, so skipped messages do not count
                // toward it.
                if (newArr.Count >= displyCount)
                {
                    break;
                }

                temp.channel = msg.channel;
                temp.player_id = cmgMsg.charid;
                temp.name = cmgMsg.name;
                // Line breaks are stripped the same way onRecChatMessage does for live messages.
                temp.msg = cmgMsg.msg.Replace("\n", string.Empty);
                temp.msg = temp.msg.Replace("\r", string.Empty);
                temp.chat_date = cmgMsg.chat_date;
                temp.viplevel = cmgMsg.viplevel;
                temp.modelid = cmgMsg.modelid;
                temp.chat_border = cmgMsg.chat_border;

                temp.gangid = cmgMsg.gangid;
                temp.gangname = cmgMsg.gangname;
                newArr.Add(temp);
            }
            // Restores oldest-first order, so notices are sent in chronological order.
            newArr.Reverse();

            for (int i = 0; i < newArr.Count; ++i)
            {
                MessageChat dataa = newArr[i];
                // Every kept message becomes a centre notice whatever its channel. History sends
                // no CHAT_2_ClIENT_NOTI.
                CenterNoticeVO vo = CenterNoticeVO.getChatVO(dataa);
                if (vo != null)
                {
                    ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", vo);
                }
            }
        }


		private void onRecChatMessage(MessageChat msg)
		{
			// 主要是/n/r替换掉。
			msg.msg = msg.msg.Replace("\n", string.Empty);
			msg.msg = msg.msg.Replace("\r", string.Empty);
			string strMsg=msg.msg;

            
            // The friend entry is looked up by dst_charid. A status of 2 drops the message before
            // any text or notification is produced.
            if (msg.dst_charidSpecified && msg.dst_charid == GameCommonInfo.MY_UID)
            {
                ClientFriendInfo friendInfo = AppCC.instance.friendController.getFriend(msg.dst_charid);
                if (friendInfo != null && friendInfo.status == 2)
                {
                    return;
                }
            }

            // World and gang chat both send a centre notice plus CHAT_2_ClIENT_NOTI. Private chat
            // goes to the friend history and unread marker. Loud chat only sends LA_BA_NOTI.
            if (msg.channel == (int)kChatChannel.kChatChannel_World)
            {
                CenterNoticeVO vo = CenterNoticeVO.getChatVO(msg);
                if (vo != null)
                {
                    ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", vo);
                }
                SendNotification("CHAT_2_ClIENT_NOTI",msg);
            }
            else if (msg.channel == (int)kChatChannel.kChatChannel_Gang)
            {
                CenterNoticeVO vo = CenterNoticeVO.getChatVO(msg);
                if (vo != null)
                {
                    ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", vo);
                }
				SendNotification("CHAT_2_ClIENT_NOTI",msg);
			}
			else if(msg.channel==(int)kChatChannel.kChatChannel_Private)
			{
				ApplicationControllerCenter.getInstance().friendController.addChatMsg(msg);
                ApplicationControllerCenter.getInstance().friendController.addNoticeOneNewPrivateChatMsg(msg.player_id);
				SendNotification("PRIVATE_CHAT_2_ClIENT_NOTI",msg);
				List<ClientRecentTalkInfo> ls=AppCC.instance.friendController.getRecentTalkInfo();
				// When the friend controller holds no recent-talk entries, GET_RECENT_TAKL_DO is
				// also sent.
				if(ls.Count==0)
				{
					SendNotification("GET_RECENT_TAKL_DO");
				}
			}
            else if (msg.channel == (int)kChatChannel.kChatChannel_Loud)
            {
                SendNotification("LA_BA_NOTI", msg);
            }
		}

        /**
         * 聊天
         * 
         * **/
		public void sendChat(MessageChat message)
		{
			// message.id becomes the message ID, which sendMessage unboxes as int.
			this.sendMessage(message.id, message);
		}

		public void maskChat(bool isMask)
		{
			MessageMaskChatRequest req=new MessageMaskChatRequest();
			req.maskchat=isMask;
			// Role data is not changed here; roleData.maskChat is called only in the 5891 branch
			// of processReceiveNeedConformRequest.
			this.sendMessage(req.id, req);
		}

		public void getLastMsgs(int channel)
		{
			MessageGetLastestMsgs req;
		}

        public void onSkipDay()
        {       
            getActivity();    
        }

        public void backOnline()
        {
            // onActivity only adds entries, so clearing first stops a repeat fetch from
            // duplicating stored activities. onSkipDay fetches without clearing.
            AppCC.instance.mailController.clearActivity();    
            getActivity();    
        }
        public void getActivity()
        {
            MessageGetActivityInfo req = new MessageGetActivityInfo();
            this.sendMessage(req.id, req);    
        }

        public void attendActivity(int activityid,int holdid)
        {
            MessageAttendActivity req = new MessageAttendActivity();
            req.activityid = activityid;
            req.holdid = holdid;
            this.sendMessage(req.id, req);    
        }

        public void leaveActivity(int activityid,int holdid)
        {
            MessageLeaveActivity req = new MessageLeaveActivity();
            req.activityid = activityid;
            req.holdid = holdid;
            this.sendMessage(req.id, req);    
        }
	}
}
