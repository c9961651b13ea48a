/*
 * Keeps this client's friends, recent talks, zan, flowers, titles, bottles, cargo, social and
 * invite logs, hong bao and sign-in data in step with the server. Public methods build request
 * messages and send them with sendMessage. When a fetch flag shows the data is already loaded,
 * they only resend the matching notification so views read cached data. Server confirmations of
 * sent requests arrive in processReceiveNeedConformRequest and server pushes arrive in
 * processReceiveProtocolResponse; both store data through the shared friendController or the role
 * data and announce changes with SendNotification. onSkipDay and doResetModel clear most fetch
 * flags so the next getter asks the server again.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;
using com.bridano.v2.mail;
using com.bridano.v2.social;
using com.bridano.v2.daily;
using com.bridano.v2.character;

#endregion

namespace CyviDor
{
	/// <summary>
	/// 社交系统Model
	/// <see cref="CyviDor.BaseKeepConnectionProxy"/>
	/// </summary>
	public class FriendProxy : BaseKeepConnectionProxy
	{
		#region 成员属性

		/// <summary>
		/// Fetch flags: most are set when the server confirms the matching request, while
		/// m_bFetchBottle is set as soon as its request is sent. Getters read them to choose
		/// between a notification over cached controller data and a new request. m_bFetchFriend,
		/// m_bFetchRecent, m_bFetchTitle and m_bFetchBottle are never cleared by onSkipDay or
		/// doResetModel, so those stay cached across a day change and a model reset.
		/// </summary>
		protected bool m_bFetchFriend = false;
		protected bool m_bFetchRecent = false;
		protected bool m_bFetchBeSendFlower = false;
		protected bool m_bFetchSendFlower = false;
		protected bool m_bFetchFlowerTitle = false;
		protected bool m_bFetchFlowerRank = false;
		protected bool m_bFetchLogFri = false;
		protected bool m_bFetchLogInvite = false;
		protected bool m_bFetchSign = false;
		protected bool m_bFetchBottle = false;
		protected bool m_bFetchTitle = false;

		/// <summary>
		/// Zan types whose role lists onZanList has already loaded; getZan uses it as its cache
		/// check and onSkipDay empties it.
		/// </summary>
		private List<int> m_zanTypeList;
		/// <summary>
		/// Buffer for the entries sent with SINGLE_CARGO_ROB_LOG_NOTI; it is created on first use
		/// in onMyCargoSingleLog.
		/// </summary>
		private List<CarlogInfo> m_newLogList;
		/// <summary>
		/// Keys from the latest food list, kept only to spot repeated keys in onCargoType; it is
		/// rebuilt on every such message.
		/// </summary>
		private List<int> m_fookKeyList;

		#endregion

		#region 成员方法

		/// <summary>
		/// Registers under the name "FRIEND_PROXY" through the base constructor. Only m_zanTypeList
		/// is created here, because getZan, onZanList and onSkipDay use it without a null check,
		/// while the other two lists are created lazily.
		/// </summary>
		public FriendProxy():base("FRIEND_PROXY")
		{
			m_zanTypeList = new List<int>();
		}

		#region 重写BaseModel方法

		/// <summary>
		/// Request IDs registered for confirmation handling. processReceiveNeedConformRequest
		/// branches on the same numbers, so a branch added there needs its ID added here too. A
		/// fresh list is built on each call.
		/// </summary>
		protected override List<int> interestNeedConformRequestIDs()
		{
			List<int> interestList = new List<int> ();
			interestList.Add (8192);
			interestList.Add (8194);
			interestList.Add (8197);
			interestList.Add (8196);
			interestList.Add (8198);
			interestList.Add (8251);
			interestList.Add (8254);
			interestList.Add (8255);
			interestList.Add (8211);
			interestList.Add (8200);
			interestList.Add (8202);
			interestList.Add (8206);
			interestList.Add (8208);
			interestList.Add (8239);
			interestList.Add (9220);
			interestList.Add (8218);
			interestList.Add (8221);
			interestList.Add (8261);
			interestList.Add (8260);
			interestList.Add (8237);
			interestList.Add (8236);
			interestList.Add (8242);
			interestList.Add (8246);
			interestList.Add (8247);
			interestList.Add (8263);
			return interestList;
		}

		/// <summary>
		/// Runs after the server confirms a registered request. It reads back the request body the
		/// client sent, not a response, so local state is updated from the client's own values.
		/// Branches either set a fetch flag so later getters can answer from cache, or apply the
		/// change to friendController or the role data and send notifications.
		/// </summary>
		protected override void processReceiveNeedConformRequest (IDomainMessageProtocolRequest request)
		{
			int messageID = request.getMessageID ();
			if (messageID == 8192) {
				// This confirmation only sets the flag and announces GET_FRIEND_END; the friend
				// entries themselves come from the push handled by onFriendList.
				m_bFetchFriend = true;
				SendNotification("GET_FRIEND_END");
			} else if(messageID == 8263){
				// The zan just sent by zanChar is recorded locally by target and type, so ZAN_NOTI
				// can refresh views without refetching the zan list.
				MessageDianZanRequest request1 = request.getRequestBody () as MessageDianZanRequest;
				AppCC.instance.friendController.addZan (request1.target_charid, request1.type);
				SendNotification("ZAN_NOTI", request1.type);
			} else if (messageID == 8196) {
				MessageAddFriendRequest originReq = request.getRequestBody () as MessageAddFriendRequest;
				// Only the first adder is read even though adders is a list; addFriend always puts
				// exactly one in. targetstatus 1 and 2 select different prompt texts and audio
				// styles. Any other value shows no prompt, but ADD_FRIEND_NOTI is still sent.
				ClientAddFriendInfo msg = originReq.adders [0];
				if (msg.targetstatus == 1) {
					ApplicationControllerCenter.getInstance ().promptApplicationController ()
                    .showPromptGuideBox (LanguageConfig.instance.getCommonString(232), true, PromptDefine.AudioStyle.Item);
				} else if (msg.targetstatus == 2) {
					ApplicationControllerCenter.getInstance ().promptApplicationController ()
                        .showPromptGuideBox (LanguageConfig.instance.getCommonString(233), true, PromptDefine.AudioStyle.Common);
				}
				SendNotification ("ADD_FRIEND_NOTI", msg.friendid);
			} else if (messageID == 8194) {
				m_bFetchRecent = true;
			} else if (messageID == 8197) {
				MessageDeleteFriendRequest originReq = request.getRequestBody () as MessageDeleteFriendRequest;
				// One REMOVE_FRIEND_NOTI is sent per removed id, then a single FRIEND_INFO_NOTI
				// after the loop so views refresh once. delFriend sends one id at a time.
				foreach(int id in originReq.friendids){
					ApplicationControllerCenter.getInstance ().friendController.removeFriend (id);
					SendNotification ("REMOVE_FRIEND_NOTI", id);
				}
				SendNotification ("FRIEND_INFO_NOTI");
			}else if (messageID == 8198) {
				MessageDedicateToFriend req = request.getRequestBody () as MessageDedicateToFriend;
				// The flower config is looked up by the dedicate type that was sent, and its
				// flower count travels with ADD_FLOWER_NOTI.
				FlowerConfigData fcData = ConfigDataManagerCenter.getInstance().getData(62,
				                                                                        req.dedicatetype) as FlowerConfigData;
				SendNotification ("ADD_FLOWER_NOTI", fcData.getFlowerCount ());
				//成功赠送鲜花
				ClientBeDedicatedInfo info = new ClientBeDedicatedInfo ();
				// An entry describing this player's own gift is passed with ADD_OTHER_BE_SEND_NOTI
				// without waiting for a server list. It holds this player's uid, role name, time 1
				// and the sent dedicate type.
				info.charid = GameCommonInfo.MY_UID;
				info.name = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getRoleData ().getName ();
				info.time = 1;
				info.dedicatetype = req.dedicatetype;
				SendNotification ("ADD_OTHER_BE_SEND_NOTI", info);
				//记录
				LimitInfo dayInfo = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getDayLimitInfo (
					10);
				int leftCount = dayInfo.totleCount - dayInfo.doneCount;
				bool isBeSend = ApplicationControllerCenter.getInstance ().friendController.isCharBeSend (req.targetid);
				if(!isBeSend && leftCount >0 ){
					string htm = fcData.getHtmName();
					string dorpNames = ConsumeUtility.getDropBagStr(fcData.getDropBag(),",",false,-1,-1);
					string txt = LanguageConfig.instance.getCommonString(63,new object[]{dorpNames});
				}
				// The target is added to the local send list before MY_SEND_LIST_NOTI and
				// SEND_FLOWER_END go out, so listeners of those notifications see the new entry.
				ApplicationControllerCenter.getInstance ().friendController.addOneSendList (req.targetid);
				SendNotification ("MY_SEND_LIST_NOTI");
				SendNotification ("SEND_FLOWER_END");
			}else if (messageID == 8255) {
				// The 8255 and 8254 branches mirror each other: the title id is removed from or
				// set on the role, EQUIP_TITLE_CHANGE goes out first, and then an end notification
				// carries the id.
				MessageunEquipTitle req = request.getRequestBody () as MessageunEquipTitle;
				RoleData myRole = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getRoleData ();
				myRole.removeTitle (req.titleid);
				SendNotification ("EQUIP_TITLE_CHANGE");
				SendNotification ("UNEQUIP_TITLE_END", req.titleid);
			} else if (messageID == 8251) {
				// Once this flag is set, onTitleNoti may auto-equip a higher type-2 title.
				m_bFetchTitle = true;
				SendNotification ("GET_TITLE_END");
			} else if (messageID == 8254) {
				MessageEquipTitle req = request.getRequestBody () as MessageEquipTitle;
				RoleData myRole = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getRoleData ();
				myRole.setTitle (req.titleid);
				SendNotification ("EQUIP_TITLE_CHANGE");
				SendNotification ("EQUIP_TITLE_END", req.titleid);
			}else if(messageID == 8211){
				MessageEquipXiangqiTitle req = request.getRequestBody()as MessageEquipXiangqiTitle;
				RoleData myRole = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
				myRole.setFlowerTitle(req.titleid);
				SendNotification("FLOWER_TITLE_EUIQP_CHANGE_NOTI");
			}else if(messageID == 8200){
				m_bFetchSendFlower = true;
				SendNotification("GET_MY_SEND_LIST_END");
			}else if(messageID == 9220){
				m_bFetchSign = true;
			}else if(messageID == 8202){
				MessageGetBeDedicatedList getBeSendLst = request.getRequestBody() as MessageGetBeDedicatedList;
				// The flag is set only when the confirmed list was this player's, matching
				// getBeSendList, which caches only that case. Lists of other players are always
				// refetched.
				if(getBeSendLst.charid == GameCommonInfo.MY_UID){
					m_bFetchBeSendFlower = true;
				}
			}else if(messageID == 8206){
				m_bFetchFlowerRank = true;
			}else if(messageID == 8239){
				m_bFetchLogFri = true;
			}else if(messageID == 8208){
				m_bFetchFlowerTitle = true;
			}else if(messageID == 8218){
				SendNotification ("THROW_BOTTLE_END");
			}else if(messageID == 8221){
				MessageSureOpenBottleRequest msg = request.getRequestBody() as MessageSureOpenBottleRequest;
				// way is 1 from sureOpenBottle and 0 from cancelOpenBottle; any value above zero
				// counts as a sure open.
				if(msg.way>0){
					SendNotification("SURE_OPEN_BOTTLE_END");
				}else{
					SendNotification("CANCEL_OPEN_BOTTLE_END");
				}
			}else if(messageID == 8260){
				SendNotification("START_CARGO_END");
			}else if(messageID == 8237){
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(804),true);
				SendNotification("AGREE_JOIN_CARGO_APPLY_END");
			}else if(messageID == 8236){
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(803),true);
				SendNotification("BROADCAST_CARGO_APPLY_END");
			}else if(messageID == 8242){
				m_bFetchLogInvite = true;
			}else if(messageID == 8247){
				// inviteJoinGang and inviteJoinBand share this message, so this branch handles
				// both gang_type values.
				MessageInviteJoinGangRequest msg = request.getRequestBody() as MessageInviteJoinGangRequest;
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(835),true);
				SendNotification("INVITE_JOIN_GANG_END",msg.target_char_id);
			}else if(messageID == 8246){
				MessageAnswerInviteLogRequet msg = request.getRequestBody() as MessageAnswerInviteLogRequet;
				// The invite log is read from the controller at confirm time to pick a follow-up
				// notification. Only agreed answers of QieCuo, Campus, CargoAssist and PVE types
				// have one, and a log that is already gone yields none. ANSWER_INVITE_LOG_END is
				// sent in every case. answerInvite itself never sends this request for a QieCuo
				// log.
				ClientInviteLog log = AppCC.instance.friendController.getInviteLog(msg.invite_id);
				if(log != null && log.type == kInviteLogType.InviteLogType_QieCuo && msg.agree){
					SendNotification("ANSWER_INVITE_PK_END",log.target_charid);
				}else if(log != null && log.type == kInviteLogType.InviteLogType_Campus && msg.agree){
					SendNotification("ANSWER_INVITE_CAMPUS_END",log);
				}else if(log != null && log.type == kInviteLogType.InviteLogType_CargoAssist && msg.agree){
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(830),true);
				}else if(log != null && log.type == kInviteLogType.InviteLogType_PVE && msg.agree){
					SendNotification("ANSWER_INVITE_PVE_END",log);
				}
				SendNotification("ANSWER_INVITE_LOG_END",msg);
			}
		}

		/// <summary>
		/// No error codes are registered, so processErrorCode is left empty.
		/// </summary>
		protected override List<int> interestErrorCodes ()
		{
			List<int> interestList = new List<int> ();
			return interestList;
		}

		protected override void processErrorCode (int errorCode, IDomainMessageProtocolRequest request)
		{
		}

		/// <summary>
		/// Server push IDs routed to processReceiveProtocolResponse. Every ID listed here has a
		/// branch there, so add new ones in both places.
		/// </summary>
		protected override List<int> interestProtocolResponseIDs()
		{
			List<int> interestList = new List<int> ();
			interestList.Add (8193);
			interestList.Add (8195);
			interestList.Add (8205);
			interestList.Add (8215);
			interestList.Add (8199);
			interestList.Add (8201);
			interestList.Add (8203);
			interestList.Add (8207);
			interestList.Add (8209);
			interestList.Add (8213);
			interestList.Add (8217);
			interestList.Add (8220);
			interestList.Add (8223);
			interestList.Add (8225);
			interestList.Add (8227);
			interestList.Add (8233);
			interestList.Add (8232);
			interestList.Add (8235);
			interestList.Add (8240);
			interestList.Add (8241);
			interestList.Add (8243);
			interestList.Add (8244);
			interestList.Add (8245);
			interestList.Add (8249);
			interestList.Add (8250);
			interestList.Add (8252);
			interestList.Add (9221);
			interestList.Add (8265);
			return interestList;
		}

		/// <summary>
		/// Casts each body to the message type that matches its ID and hands it to one handler; IDs
		/// without a branch are ignored.
		/// </summary>
		protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			int messageID = response.getMessageID ();
			if (messageID == 8193) {
				onFriendList (response.getResponseBody () as MessageFriendListNoti);
			}else if(messageID == 8265){
				onZanList (response.getResponseBody () as MessageZanNoti);
			} else if (messageID == 8195) {
				onRecentNoti (response.getResponseBody () as MessageRecentTalkNoti);
			} else if (messageID == 8215) {
				onAddOneRecentNoti (response.getResponseBody () as MessageAddRecentTalkNoti);
			} else if (messageID == 8205) {
				onOnlineList (response.getResponseBody () as MessageGetOnlineStatueNoti);
			} else if (messageID == 8199) {
				onBeSendFlower (response.getResponseBody () as MessageBeDedicatedNoti);
			} else if (messageID == 8201) {
				onMySendList (response.getResponseBody () as MessageMyDedicateListNoti);
			} else if (messageID == 8213) {
				onMySendRecord(response.getResponseBody() as MessageDedicatedDetailNoti);
			} else if (messageID == 8203) {
				onMyBeSendList (response.getResponseBody () as MessageBeDedicatedListNoti);
			} else if (messageID == 8207) {
				onFlowerRankList (response.getResponseBody () as MessageFlowerRankListNoti);
			} else if(messageID == 8209) {
				onXiangQiTitleList (response.getResponseBody() as MessageXiangqiTitleNoti);
			}else if(messageID == 8217) {
				onBottleInfo (response.getResponseBody() as MessageBottleInfoNoti);
			}else if(messageID == 8220) {
				onOpenBottle (response.getResponseBody() as MessageOpenBottleNoti);
			}else if(messageID == 8223) {
				onRankNoti(response.getResponseBody() as MessageRankNoti);
			}else if(messageID == 8225){
				onCargoInfo(response.getResponseBody() as MessageGetAllCargoInfoNoti);
			}else if(messageID == 8227){
				onCargoLog(response.getResponseBody() as MessageGetMyCargoRobLogInfoNoti);
			}else if(messageID == 8233){
				onMyCargoSingleLog(response.getResponseBody() as MessageSingleMyCargoRobLogInfoNoti);
			}else if(messageID == 8232){
				onCargoType(response.getResponseBody() as MessageGetShipFoodsNoti);
			}else if(messageID == 8235){
				onApplyCargo(response.getResponseBody() as MessageApplyCargoNoti);
			}else if(messageID == 8240){
				onFriLog(response.getResponseBody() as MessageSendSocialLogNoti);
			}else if(messageID == 8241){
				onSingleFriLog(response.getResponseBody() as MessageSendSocialLogSingleNoti);
			}else if(messageID == 8243){
				onInviteLogList(response.getResponseBody() as MessageSendInviteLogNoti);
			}else if(messageID == 8244){
				onRemoveInviteLog(response.getResponseBody() as MessageRemoveInviteLogSingleNoti);
			}else if(messageID == 8245){
				onSingleInviteLog(response.getResponseBody() as MessageUpdateInviteLogSingleNoti);
			}else if(messageID == 9221){
				onSignInfo(response.getResponseBody() as MessageSignInDataNoti);
			}else if(messageID == 8249){
				onPickVIpHongBao(response.getResponseBody() as MessagePickVIPBonusNoti);
			}
			else if(messageID == 8250){
				onVIpHongBaoInfo(response.getResponseBody() as MessageVIPBonusInfoNoti);
			}else if(messageID == 8252){
				onTitleNoti(response.getResponseBody() as MessageTitleNoti);
			}
		}

		void onTitleNoti (MessageTitleNoti msg)
		{
			// Finds the highest type-2 title id among titles this player did not hold before this
			// message; the hasTitle check runs before addTitleList. Titles without config data are
			// skipped. Example: held {101}, vtitle {101, 205, 207}, with 205 and 207 of type 2:
			// 101 is skipped and the max becomes 207.
			int maxTitleType2 = 0;
			foreach(int titleid in msg.vtitle){
				bool hasTitle = AppCC.instance.friendController.hasTitle(titleid);
				if(hasTitle){
					continue;
				}
				TitleConfigData data = CDMC.instance.getData(214, titleid) as TitleConfigData;
				if(data == null){
					continue;
				}
				if(data.getTitleType() != TitleConfigData.TYPE_2){
					continue;
				}
				if(titleid > maxTitleType2){
					maxTitleType2 = titleid;
				}
			}


			AppCC.instance.friendController.addTitleList(msg.vtitle);
			SendNotification("TITLE_NOTI");

			// 修改最新称号
			RoleData role = AppCC.instance.myPlayerController.getRoleData();
			// Equipped titles that hasTitle no longer reports are taken off the role. The ids are
			// copied into a new list first so removeTitle cannot change the collection being
			// looped over. EQUIP_TITLE_CHANGE is sent only if something was removed.
			List<int> equips = new List<int>();
			equips.AddRange(role.getEquipTitle());
			int bunehaoTitleid = role.getEquipTypeTitle(TitleConfigData.TYPE_2);
			bool changed = false;
			foreach(int id in equips){
				bool hasTitle = AppCC.instance.friendController.hasTitle(id);
				if(!hasTitle){
					changed = true;
					role.removeTitle(id);
				}
			}
			if(changed){
				SendNotification("EQUIP_TITLE_CHANGE");
			}

			// Auto-equips only when the new type-2 id is numerically larger than the equipped
			// type-2 id and the title fetch has been confirmed. With 207 against an equipped 205,
			// equipTitle(207) sends a request, and the role changes when 8254 is confirmed. A max
			// of 0, meaning nothing qualified, never exceeds an equipped id of 0 or more.
			if(maxTitleType2 > bunehaoTitleid && m_bFetchTitle){
				equipTitle(maxTitleType2);
			}

		}
		void onPickVIpHongBao (MessagePickVIPBonusNoti msg)
		{
			SendNotification("PICK_HONG_BAO_NOTI");
		}
		void onVIpHongBaoInfo (MessageVIPBonusInfoNoti msg)
		{
			// Stores the pushed info and announces it; gainHonhBao removes entries locally by
			// bonus id.
			AppCC.instance.friendController.addHongBao(msg);
			SendNotification("HONG_BAO_NOTI");
		}
		void onSignInfo (MessageSignInDataNoti msg)
		{
			AppCC.instance.friendController.addSignInfo(msg);
			SendNotification("SIGN_INFO_NOTI");
		}
		void onSingleInviteLog (MessageUpdateInviteLogSingleNoti msg)
		{
			// One pushed log is added and the whole invite list is re-sorted before
			// SINGLE_INVITE_LOG_NOTI.
			AppCC.instance.friendController.addInivteLog(msg.logs);
			AppCC.instance.friendController.sortInviteLog();
			SendNotification("SINGLE_INVITE_LOG_NOTI");
		}
		void onRemoveInviteLog (MessageRemoveInviteLogSingleNoti msg)
		{
			AppCC.instance.friendController.removeInviteLog(msg.invite_id);
			SendNotification("REMOVE_INVITE_LOG_NOTI");
		}
		void onInviteLogList (MessageSendInviteLogNoti msg)
		{
			// Adds every log without clearing the stored ones first, then sorts once after the
			// loop rather than once per item.
			foreach(ClientInviteLog info in msg.logs){
				AppCC.instance.friendController.addInivteLog(info);
			}
			AppCC.instance.friendController.sortInviteLog();
			SendNotification("INVITE_LOG_NOTI");
		}
		void onSingleFriLog (MessageSendSocialLogSingleNoti msg)
		{
			// A single pushed log also marks new logs as present and re-sorts. The full list in
			// onFriLog instead replaces all logs without sorting, and changes the new mark only
			// when has_newSpecified says has_new was sent.
			AppCC.instance.friendController.addFriendLog(msg.logs);
			AppCC.instance.friendController.addNewFriendLog(true);
			AppCC.instance.friendController.sortfriLog();
			SendNotification("FRIEND_LOG_NOTI");
		}
		void onFriLog (MessageSendSocialLogNoti msg)
		{
			AppCC.instance.friendController.removeFriendLogAll();
			foreach(ClientSocialLog info in msg.logs){
				AppCC.instance.friendController.addFriendLog(info);
			}
			if(msg.has_newSpecified){
				AppCC.instance.friendController.addNewFriendLog(msg.has_new);
			}
			SendNotification("FRIEND_LOG_NOTI");
		}
		void onApplyCargo (MessageApplyCargoNoti msg)
		{
			foreach(ClientCargoApplyInfo role in msg.vroles){
				AppCC.instance.friendController.addCargoApplyInfo(role);
			}
			SendNotification("CARGO_APPLY_NOTI");
		}
		void onCargoInfo (MessageGetAllCargoInfoNoti msg)
		{
			// Entries with state 3 are removed and announced by charid with SHIP_REMOVE and
			// REMOVE_CARGO_INFO_NOTI; any other state adds or updates the entry with
			// ADD_CARGO_INFO_NOTI. CARGO_INFO_NOTI follows once after all entries.
			foreach(ClientCargoInfo info in msg.cargo_infos){
				if(info.state == 3){
					AppCC.instance.friendController.removeCargoInfo(info);
					SendNotification("SHIP_REMOVE",info.charid);
					SendNotification("REMOVE_CARGO_INFO_NOTI",info.charid);
				}else{
					AppCC.instance.friendController.addCargoInfo(info);
					SendNotification("ADD_CARGO_INFO_NOTI",info);
				}
			}
			SendNotification("CARGO_INFO_NOTI");
		}
		void onMyCargoSingleLog (MessageSingleMyCargoRobLogInfoNoti msg)
		{
			// Applies either a cargo log, which is checked first and needs charid > 0, or a rob
			// log, which needs robid > 0. With neither, the emptied list is still sent. For a
			// cargo log, the list sent is the one addCargoLog returns, and it replaces the buffer
			// reference.
			if(m_newLogList == null){
				m_newLogList = new List<CarlogInfo>();
			}
			m_newLogList.Clear();
			if(msg.cargo != null && msg.cargo.charid > 0){
				m_newLogList = AppCC.instance.friendController.addCargoLog(msg.cargo);
			}else if(msg.rob != null && msg.rob.robid > 0){
				CarlogInfo robInfo = AppCC.instance.friendController.addRobCargoLog(msg.rob);
				m_newLogList.Add(robInfo);
			}
			SendNotification("SINGLE_CARGO_ROB_LOG_NOTI",m_newLogList);
		}
		void onCargoLog (MessageGetMyCargoRobLogInfoNoti msg)
		{
			// A full list replaces all stored logs: everything is cleared first, then cargo logs
			// and rob logs are added.
			AppCC.instance.friendController.clearAllCargoLog();
			foreach(ClientCargoLog info in msg.vcargos){
				AppCC.instance.friendController.addCargoLog(info);
			}
			foreach(ClientRobLog info in msg.vrobs){
				AppCC.instance.friendController.addRobCargoLog(info);
			}
			SendNotification("MY_CARGO_ROB_LOG_NOTI");
		}
		void onCargoType (MessageGetShipFoodsNoti msg)
		{
			// A repeated key is only reported, through Debug.LogError when DebugInfo.DEBUG is on.
			// The whole vfoods list, repeats included, still goes to addShipTypeList. Example:
			// keys 3, 5, 3 log one repeat of 3 and leave m_fookKeyList as 3, 5.
			if(m_fookKeyList == null){
				m_fookKeyList = new List<int>();
			}else{
				m_fookKeyList.Clear();
			}
			foreach(AttrKeyValue val in msg.vfoods){
				if(m_fookKeyList.Contains(val.key)){
					if(DebugInfo.DEBUG){
						Debug.LogError("Repeat food id:"+val.key);
					}
				}else{
					m_fookKeyList.Add(val.key);
				}

			}
			AppCC.instance.friendController.addShipTypeList(msg.vfoods);
			SendNotification("CARGO_TYPE_NOTI");
		}
		void onRankNoti(MessageRankNoti msg){
			SendNotification("RANK_NOTI",msg);
		}
		void onBottleInfo (MessageBottleInfoNoti msg)
		{
			// count is capped at the first int value of const config 52 before storing, and the
			// message object itself is changed. With a cap of 5 and count 8, 5 is stored.
			ConstConfigData config = ConfigDataManagerCenter.getConstConfig (52);
			if(msg.count > config.getFirstIntValue ()){
				msg.count = config.getFirstIntValue();
			}
			AppCC.instance.friendController.addBottleInfo (msg);
			SendNotification("BOTTLE_INFO_NOTI");
		}
		void onOpenBottle (MessageOpenBottleNoti msg)
		{
			AppCC.instance.friendController.addBottleAwardInfo (msg);
			SendNotification("OPEN_BOTTLE_INFO_NOTI",msg);
		}
		void onBeSendFlower (MessageBeDedicatedNoti msg)
		{
			ApplicationControllerCenter.getInstance().friendController.addOneBeSend(msg.dedicatedinfo);
			SendNotification ("BE_SEND_FLOWER_NOTI");
		}
		void onMySendRecord (MessageDedicatedDetailNoti msg)
		{
			ApplicationControllerCenter.getInstance().friendController.addMySendRecordList(msg.dedicatedInfos);
			SendNotification("MY_SEND_RECORD_NOTI");
		}
		void onMySendList (MessageMyDedicateListNoti msg)
		{
			ApplicationControllerCenter.getInstance().friendController.addMySendList (msg.charlist);
			SendNotification ("MY_SEND_LIST_NOTI");
		}
		void onMyBeSendList (MessageBeDedicatedListNoti msg)
		{
			// Only this player's list is stored, followed by MY_BE_SEND_LIST_NOTI. Another
			// player's list is not stored and travels inside OTHER_BE_SEND_LIST_NOTI.
			int charid = msg.charid;
			if(charid == GameCommonInfo.MY_UID){
				ApplicationControllerCenter.getInstance().friendController.addMyBeSendList (msg.dedicatedInfos);
				SendNotification ("MY_BE_SEND_LIST_NOTI");
			}else{
				SendNotification("OTHER_BE_SEND_LIST_NOTI",msg);
			}
		}
		void onFlowerRankList (MessageFlowerRankListNoti msg)
		{
			ApplicationControllerCenter.getInstance ().friendController.addFlowerRankList (
				msg.ranks,msg.myrank);
			SendNotification ("FLOWER_RANK_NOTI");
		}
		void onXiangQiTitleList (MessageXiangqiTitleNoti msg)
		{
		}
		void onOnlineList (MessageGetOnlineStatueNoti msg)
		{
			ApplicationControllerCenter.getInstance ().friendController.addOnlineList (
				msg.statusinfolist);
			SendNotification ("ONLINE_STATE_NOTI");
		}
		void onFriendList (MessageFriendListNoti msg)
		{
			foreach(ClientFriendInfo info in msg.friends){
				ApplicationControllerCenter.getInstance ().friendController.addFriend (info);
			}
			SendNotification ("FRIEND_INFO_NOTI");
		}
		void onZanList (MessageZanNoti msg)
		{
			// Marks the type as loaded, then replaces the controller's zan for that type: all
			// entries are removed, then each listed role is added back.
			if(!m_zanTypeList.Contains(msg.type)){
				m_zanTypeList.Add(msg.type);
			}
			ApplicationControllerCenter.getInstance ().friendController.removeAllZan (msg.type);
			foreach(int roleid in msg.roles){
				ApplicationControllerCenter.getInstance ().friendController.addZan (roleid,msg.type);
			}
			SendNotification("ZAN_NOTI",msg.type);
		}
		void onRecentNoti (MessageRecentTalkNoti msg)
		{
			foreach(ClientRecentTalkInfo info in msg.talkers){
				ApplicationControllerCenter.getInstance ().friendController.addRecent (info);
			}
			SendNotification ("RECENT_TALK_NOTI");
		}
		void onAddOneRecentNoti (MessageAddRecentTalkNoti msg)
		{
			ApplicationControllerCenter.getInstance ().friendController.addRecent (msg.talker);
			SendNotification ("ADD_ONE_RECENT_TALK_CHAR_NOTI",msg.talker);
		}

		public void fetchFriendList()
		{
			// Always asks the server; unlike most getters, it checks no fetch flag.
			MessageGetFriendListRequest msg = new MessageGetFriendListRequest ();
			this.sendMessage (msg.id, msg);
		}

		public void fetchRecTalk()
		{
			// Once the server has confirmed the recent-talk request, only RECENT_TALK_NOTI is
			// resent.
			if (m_bFetchRecent) {
				SendNotification ("RECENT_TALK_NOTI");
			} else {
				MessageGetRecentTalkRequest msg = new MessageGetRecentTalkRequest ();
				sendMessage (msg.id, msg);
			}
		}

		public void addFriend(ClientAddFriendInfo info){
			// Blocks the request only when the friend list is full and the next VIP level would
			// raise the limit; in that case ASK_UP_VIP is sent with a prompt text. Example: level
			// 2 allows 20, there are 20 friends and level 3 allows 30, so ASK_UP_VIP goes out. At
			// a level with no config for vip + 1, or when the next level has the same limit, the
			// request is sent even though the list is full.
			int vip = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
			VipConfigData data = CDMC.instance.getData(56, vip) as VipConfigData;
			int maxFriend = data.getMaxFriend();
			int nowCount = AppCC.instance.friendController.getFriendCount();
			if(nowCount >= maxFriend){
				VipConfigData newVip = CDMC.instance.getData(56, vip + 1) as VipConfigData;
				if(newVip != null && newVip.getMaxFriend() > maxFriend){
					string txt = LanguageConfig.instance.getCommonString(1826);
					SendNotification("ASK_UP_VIP",txt);
					return;
				}
			}
			MessageAddFriendRequest msg = new MessageAddFriendRequest ();
			msg.adders.Add (info);
			sendMessage (msg.id, msg);
		}

		public void getZan(int type){
			// Answers from cache once onZanList has loaded that type; onSkipDay clears the cache.
			if(m_zanTypeList.Contains(type)){
				SendNotification("ZAN_NOTI",type);
			}else{
				MessageGetZanRequest msg = new MessageGetZanRequest();
				msg.type = type;
				sendMessage(msg.id,msg);
			}
		}

		public void zanChar(int charid,int type){
			MessageDianZanRequest msg = new MessageDianZanRequest();
			msg.target_charid = charid;
			msg.type = type;
			sendMessage(msg.id,msg);
		}

		public void delFriend(int charid){
			MessageDeleteFriendRequest msg = new MessageDeleteFriendRequest ();
			msg.friendids.Add (charid);
			sendMessage (msg.id, msg);
		}

		public void addRecentTalk(int charid){
			MessageAddRecentTalkRequest msg = new MessageAddRecentTalkRequest ();
			msg.charid = charid;
			sendMessage (msg.id,msg);
		}

		public void getOnLineState(List<int> list){
			MessageGetOnlineStatueRequest msg = new MessageGetOnlineStatueRequest();
			// Copies every id into playids; an empty list still sends a request with no ids.
			foreach(int info in list){
				msg.playids.Add(info);
			}
			sendMessage(msg.id,msg);
		}

		public void sendFlower(KeyValueVO info){
			MessageDedicateToFriend msg = new MessageDedicateToFriend ();
			// m_key carries the target char id and m_value the dedicate type.
			msg.targetid = info.m_key;
			msg.dedicatetype = info.m_value;
			sendMessage (msg.id, msg);
		}

		public void getMySendRecord(){
			MessageGetDedicatedDetail msg = new MessageGetDedicatedDetail();
			sendMessage(msg.id,msg);
		}

		public void getMySendList(){
			// Cached once the 8200 confirmation set the flag; onSkipDay and doResetModel clear it
			// again.
			if(m_bFetchSendFlower){
				SendNotification("MY_SEND_LIST_NOTI");
			}else{
				MessageGetMyDedicateList msg = new MessageGetMyDedicateList();
				sendMessage(msg.id,msg);
			}
		}

		/// <summary>
		/// 获取排行信息
		/// </summary>
		/// <param name="rankType">Rank type.</param>
		public void getRank(int rankType){
			MessageGetRank msg = new MessageGetRank();
			msg.rankType = rankType;
			sendMessage(msg.id,msg);
		}

		public void getBeSendList(int charid){
			// The cache applies only to this player's own list and only after its fetch was
			// confirmed; any other charid always asks the server.
			if(m_bFetchBeSendFlower && charid == GameCommonInfo.MY_UID){
				SendNotification("MY_BE_SEND_LIST_NOTI");
			}else{
				MessageGetBeDedicatedList msg = new MessageGetBeDedicatedList();
				msg.charid = charid;
				sendMessage(msg.id,msg);
			}
		}

		public void getFlowerRank(){
			MessageGetFlowerRankList msg = new MessageGetFlowerRankList();
			// Asks the server for 30 entries.
			msg.count = 30;
			sendMessage(msg.id,msg);
		}

		public void getXiangQiTitleList(){
			if(m_bFetchFlowerTitle){
				SendNotification("MY_FLOWER_TITLE_NOTI");
			}else{
				MessageGetXiangqiTitle msg = new MessageGetXiangqiTitle ();
				sendMessage(msg.id,msg);
			}
		}

		public void activeTitle(int titleID){
		}

		/// <summary>
		/// On a day change, clears the daily fetch flags and the zan cache, then sends DO
		/// notifications so the data is fetched again. The send list is always refetched, sign info
		/// and title only if system 22 or 21 is open, all mail after local mail is removed, and
		/// cargo info only when the current scene type is 9.
		/// </summary>
		public void onSkipDay(){

			m_bFetchBeSendFlower = false;
			m_bFetchSendFlower = false;
			m_bFetchFlowerRank = false;
			m_bFetchFlowerTitle = false;

			m_bFetchFlowerRank = false;
			m_bFetchLogFri = false;
			m_bFetchLogInvite = false;
			m_bFetchSign = false;

			m_zanTypeList.Clear();
			AppCC.instance.friendController.clearZan();
			SendNotification("ZAN_NOTI");
			SendNotification("GET_MY_SEND_LIST_DO");

			bool signIsOpen = AppCC.instance.myPlayerController.isSysOpen(22);
			if(signIsOpen){
				SendNotification("GET_SIGN_DO");
			}

			bool titleIsOpen = AppCC.instance.myPlayerController.isSysOpen(21);
			if(titleIsOpen){
				SendNotification("GET_TITLE_DO");
			}

			AppCC.instance.mailController.removeAllMail();
			SendNotification("GET_MAIL_DO");

			int sceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
			if(sceneType == 9){
				SendNotification("GET_CARGO_INFO_DO");
			}
		}

		#region IModelPrepareFetchData 接口实现
		
		/**
     	* 这个接口的作用是让Model重置状态，
		* 实现之后 切换Scene的时候Model 会自动调用。
     	* 比如让Model发送请求获取数据
     	**/
		public override void doResetModel()
		{
			/*重置要拉数据的标识.*/
			
			m_bFetchBeSendFlower = false;
			m_bFetchSendFlower = false;
			m_bFetchFlowerRank = false;
			m_bFetchFlowerTitle = false;
			
			m_bFetchFlowerRank = false;
			m_bFetchLogFri = false;
			m_bFetchLogInvite = false;
			m_bFetchSign = false;
			
			// Unlike onSkipDay, this leaves the zan cache, mail and cargo alone; only the send
			// list and the friend list are requested again through notifications.
			SendNotification("GET_MY_SEND_LIST_DO");
			SendNotification("GET_FRIEND_DO");
		}
		
		#endregion

		public void getBottle(){
			MessageBottleInfoNoti bottle = AppCC.instance.friendController.getBottleInfo();
			// Served from cache only when a fetch was already sent and the stored bottle count is
			// above zero. Otherwise the flag is set at send time, not on confirm, and a request
			// goes out.
			if(m_bFetchBottle && bottle.count >0){
				SendNotification("BOTTLE_INFO_NOTI");
			}else{
				m_bFetchBottle = true;
				MessageGetBottleInfoRequest msg = new MessageGetBottleInfoRequest();
				sendMessage(msg.id,msg);
			}
		}

		public void throwBottle(MessageThrowBottleRequest message){
			sendMessage(message.id,message);
		}

		public void openBottle(){
			LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo(43);
			// Checks daily limit info 43 locally as total minus done. For example, 5 − 5 = 0 shows
			// a prompt and sends nothing.
			int leftCount = limitInfo.totleCount - limitInfo.doneCount;
			if(leftCount <= 0){
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(732),true,PromptDefine.AudioStyle.Common);
				return;
			}
			MessageOpenBottleInfoRequest msg = new MessageOpenBottleInfoRequest();
			sendMessage(msg.id,msg);
		}

		public void sureOpenBottle(){
			// A bottleID of 0 in the stored award info means no bottle is waiting, so nothing is
			// sent. way 1 confirms the open, and cancelOpenBottle sends way 0 with the same id.
			int bottleID = AppCC.instance.friendController.getBottleAwardInfo().bottleID;
			if(bottleID == 0){
				return;
			}
			MessageSureOpenBottleRequest msg = new MessageSureOpenBottleRequest();
			msg.bottleID = bottleID;
			msg.way = 1;
			sendMessage(msg.id,msg);
		}

		public void cancelOpenBottle(){
			int bottleID = AppCC.instance.friendController.getBottleAwardInfo().bottleID;
			if(bottleID == 0){
				return;
			}
			MessageSureOpenBottleRequest msg = new MessageSureOpenBottleRequest();
			msg.bottleID = bottleID;
			msg.way = 0;
			sendMessage(msg.id,msg);
		}

		public void getCargoInfo(){
			MessageGetCargoInfoRequest msg = new MessageGetCargoInfoRequest();
			sendMessage(msg.id,msg);
		}
		public void getMyCargoLog(){
			MessageGetMyCargoRobLogInfoRequest msg = new MessageGetMyCargoRobLogInfoRequest();
			sendMessage(msg.id,msg);
		}

		public void startCargo(){
			MessageStartTravelRequest msg = new MessageStartTravelRequest();
			sendMessage(msg.id,msg);
		}

		public void startRob(int cargoid){
			LimitInfo buyInfo = AppCC.instance.myPlayerController.getDayLimitInfo(69);
			LimitInfo itemInfo = AppCC.instance.myPlayerController.getDayLimitInfo(76);
			// Allowed attempts are the total of limit 69 plus the done count of limit 76, minus
			// the done count of limit 69. Example: total 3, 76 done 2 and 69 done 4 give 5 − 4 =
			// 1, so the request is sent. A result of 0 or less shows a prompt instead.
			int totleBuy = buyInfo.totleCount + itemInfo.doneCount;
			int leftCount = totleBuy - buyInfo.doneCount;
			if(leftCount <= 0){
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(755),true,PromptDefine.AudioStyle.Common);
				return;
			}
			MessageStartRobTravelRequest msg = new MessageStartRobTravelRequest();
			msg.cargoid = cargoid;
			sendMessage(msg.id,msg);
		}

		public void backOnline(){
			// Drops all cargo entries and cargo logs locally and announces it; no request is sent.
			AppCC.instance.friendController.removeAllCargo();
			AppCC.instance.friendController.clearAllCargoLog();
			SendNotification("REMOVE_ALL_CARGO_NOTI");
		}

		public void buyRob(){
			MessageRobBuyRequest msg = new MessageRobBuyRequest();
			sendMessage(msg.id,msg);
		}

		public void speedUpCargo(){
			MessageSpeedUpCargoRequest msg = new MessageSpeedUpCargoRequest();
			sendMessage(msg.id,msg);
		}

		public void refreshCargoType(){
			MessageRefreshFoodsTypeRequest msg = new MessageRefreshFoodsTypeRequest();
			sendMessage(msg.id,msg);
		}

		public void getCargoType(){
			MessageGetShipFoodsRequest msg = new MessageGetShipFoodsRequest();
			sendMessage(msg.id,msg);
		}

		public void getCargoApply(){
			MessageGetApplyCargoRequest msg = new MessageGetApplyCargoRequest();
			sendMessage(msg.id,msg);
		}

		public void broadcastCargoApply(int charid){
			MessageBroadCastApplyCargoRequest msg = new MessageBroadCastApplyCargoRequest();
			// target_id is set only for a positive charid; zero or a negative value leaves the
			// message default.
			if(charid >0){
				msg.target_id = charid;
			}
			sendMessage(msg.id,msg);
		}
		public void agreeJoinCargoApply(int charid){
			// Rejects this player's own id, and a player with no gang id above zero, each with its
			// own prompt, before anything is sent.
			if(charid == GameCommonInfo.MY_UID){
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(805),true,PromptDefine.AudioStyle.Common);
				return;
			}
			int gangid = AppCC.instance.myPlayerController.getRoleData().getGangID();
			if(gangid <= 0){
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1772),true,PromptDefine.AudioStyle.Common);
				return;
			}
			MessageAgreeJoinCargoRequest msg = new MessageAgreeJoinCargoRequest();
			msg.charid = charid;
			sendMessage(msg.id,msg);
		}

		public void getFriLog(){
			if(m_bFetchLogFri){
				SendNotification("FRIEND_LOG_NOTI");
			}else{
				MessageGetSocialLogRequet msg = new MessageGetSocialLogRequet();
				sendMessage(msg.id,msg);
			}
		}

		public void getInviteLog(){
			if(m_bFetchLogInvite){
				SendNotification("INVITE_LOG_NOTI");
			}else{
				MessageGetInviteLogRequet msg = new MessageGetInviteLogRequet();
				sendMessage(msg.id,msg);
			}
		}

		public void inviteJoinGang(int charid){
			MessageInviteJoinGangRequest msg = new MessageInviteJoinGangRequest();
			msg.target_char_id = charid;
			// inviteJoinBand sends the same message with gang_type 1 instead of 0.
			msg.gang_type = 0;
			sendMessage(msg.id,msg);
		}

		public void inviteJoinBand(int charid){
			MessageInviteJoinGangRequest msg = new MessageInviteJoinGangRequest();
			msg.target_char_id = charid;
			msg.gang_type = 1;
			sendMessage(msg.id,msg);
		}
		public void answerInvite(int inviteID,int agree){
			// The invite's type decides the path, with 0 used when the log is missing. In scene
			// type 7, Campus, PVE and QieCuo answers are refused with a prompt. QieCuo is not sent
			// to the server: the log is removed locally and ANSWER_INVITE_PK_DO goes through
			// ApplicationFacade with the target id and the raw agree value. All other types send
			// the answer, with agree true only for 1.
			ClientInviteLog info = AppCC.instance.friendController.getInviteLog(inviteID);
			int type = 0;
			if(info != null){
				type = (int) info.type;
			}
			bool inGoodCondition = false;
			if(type == (int)kInviteLogType.InviteLogType_Campus || type == (int)kInviteLogType.InviteLogType_PVE || type == (int)kInviteLogType.InviteLogType_QieCuo){
				inGoodCondition = true;
			}
			int curSceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
			if(curSceneType == 7 && inGoodCondition){
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1884,true),false,PromptDefine.AudioStyle.Common);
				return;
			}
			if(type == (int)kInviteLogType.InviteLogType_QieCuo){
				KeyValueVO msg = new KeyValueVO(0, 0);
				msg.m_key = info.target_charid;
				msg.m_value = agree;
				AppCC.instance.friendController.removeInviteLog(inviteID);
				SendNotification("REMOVE_INVITE_LOG_NOTI");
				ApplicationFacade.getInstance().SendNotification("ANSWER_INVITE_PK_DO",msg);
				return;
			}
			MessageAnswerInviteLogRequet msg1 = new MessageAnswerInviteLogRequet();
			msg1.invite_id = inviteID;
			if(agree == 1){
				msg1.agree = true;
			}else{
				msg1.agree = false;
			}
			sendMessage(msg1.id,msg1);
		}
		public void gainHonhBao(int bonus_id){
			// Removes the entry and sends HONG_BAO_NOTI immediately, before any server reply;
			// onPickVIpHongBao later only sends PICK_HONG_BAO_NOTI.
			AppCC.instance.friendController.removeHongBao(bonus_id);
			MessagePickVIPBonusRequest msg = new MessagePickVIPBonusRequest();
			msg.bonus_id = bonus_id;
			sendMessage(msg.id,msg);
			SendNotification("HONG_BAO_NOTI");
		}
		public void getSignInfo(){

			if(m_bFetchSign){
				SendNotification("SIGN_INFO_NOTI");
			}else{
				MessageGetSignInData msg = new MessageGetSignInData();
				sendMessage(msg.id,msg);
			}
		}

		public void getTotleSignAward(int day){
			MessageDrawSignInAward msg = new MessageDrawSignInAward();
			msg.award_day = day;
			sendMessage(msg.id,msg);
		}
		public void signIn(){
			MessageSignIn msg = new MessageSignIn();
			sendMessage(msg.id,msg);
		}
		public void reSignIn(){
			MessageRetroactive msg = new MessageRetroactive();
			sendMessage(msg.id,msg);
		}

		public void getTitle(){
			MessageGetTitle msg = new MessageGetTitle();
			sendMessage(msg.id,msg);
		}

		public void unEquipTitle(int title){
			MessageunEquipTitle msg = new MessageunEquipTitle ();
			msg.titleid = title;
			sendMessage(msg.id,msg);
		}

		/// <summary>
		/// Also called from onTitleNoti to auto-equip; the role's title changes only when the 8254
		/// confirmation arrives.
		/// </summary>
		public void equipTitle(int title){
			MessageEquipTitle msg = new MessageEquipTitle ();
			msg.titleid = title;
			sendMessage(msg.id,msg);
		}
		#endregion

		#endregion

	}
}
