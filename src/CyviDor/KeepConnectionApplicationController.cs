/*
 * Runs the game's persistent server connection: it registers a decoder for each inbound message
 * id, sends requests and routes decoded replies to listeners registered by message id,
 * confirmation id or error code. Inbound messages are decoded as they arrive and placed in a
 * locked queue, which HandleReceivedMessage drains on its own calls. Connection events such as
 * failure, disconnect, kick and reconnect only set flags, and CheckSendNoti turns those flags into
 * facade notifications and a delayed reconnect on the next drain. Requests that expect a reply get
 * an increasing session id so the reply can be matched back to its request. Sending certain
 * message ids blocks the UI until their reply comes, the connection drops or a global-timer
 * timeout unblocks them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.bridano.v2.utils;
using com.bridano.v2.character;
using com.bridano.v2.host;
using com.bridano.v2.buff;
using com.bridano.v2.general;
using com.bridano.v2.skill;
using com.bridano.v2.shop;
using com.bridano.v2.mail;
using com.bridano.v2.Operating;
using com.bridano.v2.gmactivity;
using com.bridano.v2.pay;
using com.bridano.v2.gang;
using com.bridano.v2.pkmatch;
using com.bridano.v2.tower;
using com.bridano.v2.social;
using com.bridano.v2.daily;
using com.bridano.v2.scene;
using com.bridano.v2.item;
using com.bridano.v2.chat;
using com.bridano.v2.activity;
using com.bridano.v2.quest;
using com.bridano.v2.copy;
using com.bridano.v2.expedition;
using com.bridano.v2.campus;
using com.bridano.v2.gm;
using com.bridano.v2.ftsdk;
using com.bridano.v2.relay;

namespace CyviDor
{
	//长连接controller
	public class KeepConnectionApplicationController:IApplicationController, IKeepConnectionApplicationController, IGlobalTimerLocalListener
	{
		/// <summary>
		/// Seconds a blocked request may wait before the busy UI appears and the first timeout
		/// statistic is sent.
		/// </summary>
		public const float BLOCK_TIMEOUT = 3f;
		/// <summary>
		/// Seconds CheckSendNoti waits after a processed disconnect before it calls
		/// reconnectServer.
		/// </summary>
		public const float TRY_RECONNECT_DELAY = 3f;
		int m_connectState;
		/// <summary>
		/// Receives every socket state change in OnSocketStateChange; set through
		/// setSocketConnectionStateEventListener and may stay null.
		/// </summary>
		IKeepConnectionStateEventListener m_stateListener;
		/// <summary>
		/// Guards reconnectServer against overlapping attempts; it is cleared only by
		/// completeReconnectServer.
		/// </summary>
		bool m_bReconnectting;
		/// <summary>
		/// Marks that the next OnSocketStateChange belongs to a reconnect attempt; that handler
		/// clears it after one state change whatever the state was.
		/// </summary>
		bool m_bReconnectStart;
		ActSocket m_net;
		/// <summary>
		/// Lock shared by OnReceiveProtocolResponse and HandleReceivedMessage, so appending to and
		/// draining m_proto_queue never interleave.
		/// </summary>
		object m_proto_queue_lock;
		/// <summary>
		/// Decoded inbound messages in arrival order; HandleReceivedMessage always takes the head
		/// item and removes it once dispatched.
		/// </summary>
		List<ServerProtoInfo> m_proto_queue;
		/// <summary>
		/// Request message id to listeners told through onReceiveSocketProtocolConform when an
		/// error-code message with a non-negative code answers that request.
		/// </summary>
		Dictionary<int, List<IKeepConnectionApplicationControllerEventListener>> m_req_map;
		/// <summary>
		/// Inbound message id to listeners that receive a BaseDomainMessageProtocolResponse for
		/// every message with that id.
		/// </summary>
		Dictionary<int, List<IKeepConnectionApplicationControllerEventListener>> m_resp_map;
		/// <summary>
		/// Error code to listeners told through onReceiveErrorCode when an error-code message
		/// carries that negative code.
		/// </summary>
		Dictionary<int, List<IKeepConnectionApplicationControllerEventListener>> m_errorcode_map;
		Dictionary<int, Type> m_proto_type;
		int m_sessionid;
		/// <summary>
		/// Inbound message id to the decoder DecodeProtoBase uses; ids missing here decode to null.
		/// </summary>
		Dictionary<int, IMessage> m_msgmap;
		/// <summary>
		/// Message ids whose sending blocks the UI until a reply, a disconnect, a kick or a timeout
		/// releases them.
		/// </summary>
		List<int> m_blockList;
		/// <summary>
		/// Subset of the blocked ids that show a prompt when their block times out; the others are
		/// released silently.
		/// </summary>
		List<int> m_blockTimeoutList;
		/// <summary>
		/// Single busy slot: it holds one blocked message id at a time, so a later blocked send
		/// replaces the id recorded here.
		/// </summary>
		BusyVO m_blockVO = new BusyVO();
		/// <summary>
		/// Seconds since the current block started, advanced by onGlobalTimerLocal and reset on
		/// block and unblock.
		/// </summary>
		float m_blockTimeCount;
		/// <summary>
		/// True while this controller is registered with GlobalTimer, so listen and unlinsten add
		/// and remove it only once.
		/// </summary>
		bool m_listening;
		/// <summary>
		/// Pending-event flags from here to m_noti_reconnected are set by the connection callbacks
		/// and consumed, then cleared, by CheckSendNoti.
		/// </summary>
		bool m_noti_failed;
		bool m_noti_server_disconnect;
		bool m_noti_kicked;
		int m_noti_kicked_type;
		bool m_noti_reconnected;
		/// <summary>
		/// Set when CheckSendNoti handles a disconnect; m_tryReconnectDelay then counts down in
		/// seconds before reconnectServer runs.
		/// </summary>
		bool m_tryReconnect;
		float m_tryReconnectDelay;
		/// <summary>
		/// Set once a kick has been handled; it stops further disconnect and kick notices,
		/// reconnectServerSafely and socket polling until doResetController.
		/// </summary>
		bool m_bKicked;
		/// <summary>
		/// Set once a connect failure has been handled; a state change to 2 or a reconnect notice
		/// clears it, and while set it stops socket polling and safe reconnects.
		/// </summary>
		bool m_bFailed;

		/// <summary>
		/// Builds every lookup table before the registration calls, since those calls fill
		/// m_msgmap, m_blockList and m_relayServerMessageList.
		/// </summary>
		public KeepConnectionApplicationController() {
			m_proto_queue_lock = new object ();
			m_proto_queue = new List<ServerProtoInfo> ();
			m_net = ActSocket.GetInstance ();
			m_req_map = new Dictionary<int, List<IKeepConnectionApplicationControllerEventListener>> ();
			m_resp_map = new Dictionary<int, List<IKeepConnectionApplicationControllerEventListener>> ();
			m_errorcode_map = new Dictionary<int, List<IKeepConnectionApplicationControllerEventListener>> ();
			m_sessiondomain = new Dictionary<int, IDomainMessageProtocolRequest>();
			m_sessionProtectMap = new Dictionary<int, List<int>>();
			// Session ids start at 1 because 0 is what sendProtocolRequest gives to requests that
			// expect no reply.
			m_sessionid = 1;
			m_msgmap = new Dictionary<int, IMessage> ();
			m_blockList = new List<int> ();
			m_blockTimeoutList = new List<int> ();
			m_net = ActSocket.GetInstance ();
			// Hands this controller to the socket, which then calls back with decoded-message and
			// state-change events.
			m_net.SetKeepConn (this);

			m_relayServerMessageList = new List<int> ();

			RegistAllMessageResponse();

			registerAllBlockMessage();

			RegisterAllRelayServerMessage();

			m_noti_failed = false;
			m_noti_server_disconnect = false;
			m_noti_kicked = false;
			m_noti_kicked_type = 0;
			m_noti_reconnected = false;
			m_bReconnectting = false;
			m_bReconnectStart = false;
			m_msgSendListenrMap = new Dictionary<int, List<IMessageSendEventListener>> ();
		}

		/// <summary>
		/// Inbound id of the generic error or confirmation message; HandleReceivedMessage handles
		/// it apart from ordinary responses.
		/// </summary>
		const int msgid_errorcode = 0x1001;
		
		/// <summary>
		/// Binds each inbound message id to a typed decoder; each id may appear once, because a
		/// duplicate logs an error and then Dictionary.Add throws on the repeated key.
		/// </summary>
		public void RegistAllMessageResponse ()
		{
			RegistMessageProto (msgid_errorcode, new Message<MessageErrorCode>());
			RegistMessageProto (4609, new Message<MessageGetCharListResponse>());
			RegistMessageProto (4611, new Message<MessageCreateCharResponse>());
			RegistMessageProto (4614, new Message<MessageCharDetails>());
			RegistMessageProto (4352, new Message<MessageAttrChange>());
			RegistMessageProto (4616, new Message<MessageCDInfo>());
			RegistMessageProto (4627, new Message<MessageDayLimitiNoti>());
			RegistMessageProto (4647, new Message<MessagePrayNoti>());
			RegistMessageProto (4649, new Message<MessagePrayRecordNoti>());
			RegistMessageProto (4651, new Message<MessagePrayShowItemsNoti>());
			RegistMessageProto (4618, new Message<MessageCharPublicInfoNoti>());
			RegistMessageProto (4658, new Message<MessageAccLoginGiftNoti>());
			RegistMessageProto (4620, new Message<MessageSysOpenNoti>());
			RegistMessageProto (4663, new Message<MessageSendConjuredListNoti>());
			RegistMessageProto (4665, new Message<MessageSendLockedMagicBoxListNoti>());
			RegistMessageProto (4669, new Message<MessageSendLockedOneOffBoxListNoti>());
			RegistMessageProto (4670, new Message<MessageShowCharAtrrNoti>());
			RegistMessageProto (4672, new Message<MessageSendCanDrawPeriodEnergyInfo>());
			RegistMessageProto (4680, new Message<MessageKnowledgeNoti>());
			RegistMessageProto (4689, new Message<MessageFTLoginNoity>());
			RegistMessageProto (4690, new Message<MessageBuyWineRequest>());
			RegistMessageProto (4691, new Message<MessageDrawWineReq>());
			
			RegistMessageProto (8449, new Message<MessageBuffInfoNoti>());
			RegistMessageProto (8451, new Message<MessageBuffDelNoti>());
			
			RegistMessageProto (8964, new Message<MessageDailySwitchNoti>());
			RegistMessageProto (4099, new Message<MessageGetTime>());
			
			RegistMessageProto (7169, new Message<MessageSkillInfoNoti>());
			RegistMessageProto (7175, new Message<MessageSendOpenSkillListNoti>());
			
			RegistMessageProto (16897, new Message<MessageShopInfoNoti>());
			
			RegistMessageProto (6403, new Message<MessageMailInfoNoti>());
			RegistMessageProto (6402, new Message<MessageDeleteMail>());
			RegistMessageProto (6411, new Message<MessageReadMailListNoti>());
			RegistMessageProto (6413, new Message<MessageKaifuPrayInfoNoti>());
			
			RegistMessageProto (17922, new Message<MessageCreateOnlineAwardNotify>());
			RegistMessageProto (17925, new Message<MessageCreateLoginAwardNotify>());
			//挑战奖励活动-界面信息
			RegistMessageProto (14610, new Message<MesasgeRotateInfoNotify>());
			//设置充值限额
			RegistMessageProto (12546, new Message<MessagePayLimitNoti>());
			//月卡活动-界面信息
			RegistMessageProto (14599, new Message<MessageMonthCardInfoNotify>());
			RegistMessageProto (14612, new Message<MesasgeActivityInfoNotify>());
			RegistMessageProto (14614, new Message<MesasgeRushAwardInfoNotify>());
			RegistMessageProto (14618, new Message<MesasgeTimeTotlePayNoti>());
			RegistMessageProto (14620, new Message<MesasgeGetGiftInfoNotify>());
			RegistMessageProto(17927, new Message<MessageDayPayLoopAwardNotify>());
			RegistMessageProto(17929, new Message<MessageGrowFundNotify>());
			RegistMessageProto(17934, new Message<MessageBuyGoldNoti>());

			//Gang
			RegistMessageProto (17409, new Message<MessageFetchListGangNoti>());
			RegistMessageProto (17416, new Message<MessageApplyInfoNoti>());
			RegistMessageProto (17418, new Message<MessageMyApplyNoti>());
			RegistMessageProto (17420, new Message<MessageKickedInfoNoti>());
			RegistMessageProto (17428, new Message<MessageMyGangInfoNoti>());
			RegistMessageProto (17432, new Message<MessageCabinDayLimitInfoNoti>());
			RegistMessageProto (17433, new Message<MessageChangeInfoNoti>());
			RegistMessageProto (17436, new Message<MessageSearchGangNoti>());
			RegistMessageProto (17449, new Message<MessageSendGangBussinessInfoNoti>());
			RegistMessageProto (17458, new Message<MessageGangMemberAvatarInfoNoti>());
			RegistMessageProto (17461, new Message<MessageAutoJoinGangInfoNoti>());
			RegistMessageProto (17438, new Message<MessageFetchFetchGangMemberNoti>());
			RegistMessageProto (17440, new Message<MessageSendGangMemberJobLogNoti>());
			RegistMessageProto (17463, new Message<MessageSendCanDrawGangFuLiInfo>());
			RegistMessageProto (17465, new Message<MessageZhuanYunInfoNoti>());
			RegistMessageProto (17470, new Message<MessageJoinGangCopyNoti>());
			RegistMessageProto (17472, new Message<MessageGangBossInfoNoti>());
			RegistMessageProto (17476, new Message<MessageGangMyGangContestPKInfoNoti>());

			//Match
			RegistMessageProto (16643, new Message<MessagePKMatchListNoti>());
			RegistMessageProto (16645, new Message<MessagePKMatchRankNoti>());
			RegistMessageProto (16650, new Message<MessagePKMatchInfoNoti>());
			RegistMessageProto (16673, new Message<MessagePKScoreListNoti>());
			RegistMessageProto (16677, new Message<MessagePKScoreMatchInfoNoti>());
			RegistMessageProto (16679, new Message<MessagePKScoreRankInfoNoti>());
			RegistMessageProto (16709, new Message<MessageSinglePKScoreMatchInfoNoti>());
			RegistMessageProto (16705, new Message<MessageSinglePKScoreListNoti>());
			RegistMessageProto (16711, new Message<MessageSinglePKScoreRankInfoNoti>());
			//Tower
			RegistMessageProto (12803, new Message<MessageTowerHistoricalInfoNoti>());
			RegistMessageProto (12801, new Message<MessageTowerInfoNoti>());
			RegistMessageProto (12810, new Message<MessageTowerRescureInfoNoti>());
			RegistMessageProto (12813, new Message<MessageNewTowerRankListNoti>());
			RegistMessageProto (12815, new Message<MessageTowerPlayerRankNoti>());
			RegistMessageProto (12805, new Message<MessageGambleNoti>());
			RegistMessageProto (12808, new Message<MessagePassContinueLayerNoti>());
			//Social
			RegistMessageProto (8193, new Message<MessageFriendListNoti>());
			RegistMessageProto (8195, new Message<MessageRecentTalkNoti>());
			RegistMessageProto (8205, new Message<MessageGetOnlineStatueNoti>());
			RegistMessageProto (8215, new Message<MessageAddRecentTalkNoti>());
			RegistMessageProto (8199, new Message<MessageBeDedicatedNoti>());
			RegistMessageProto (8201, new Message<MessageMyDedicateListNoti>());
			RegistMessageProto (8203, new Message<MessageBeDedicatedListNoti>());
			RegistMessageProto (8207, new Message<MessageFlowerRankListNoti>());
			RegistMessageProto (8209, new Message<MessageXiangqiTitleNoti>());
			RegistMessageProto (8213, new Message<MessageDedicatedDetailNoti>());
			RegistMessageProto (8252, new Message<MessageTitleNoti>());
			
			RegistMessageProto (8217, new Message<MessageBottleInfoNoti>());
			RegistMessageProto (8220, new Message<MessageOpenBottleNoti>());
			RegistMessageProto (8223, new Message<MessageRankNoti>());
			RegistMessageProto (8225, new Message<MessageGetAllCargoInfoNoti>());
			RegistMessageProto (8227, new Message<MessageGetMyCargoRobLogInfoNoti>());
			RegistMessageProto (8233, new Message<MessageSingleMyCargoRobLogInfoNoti>());
			RegistMessageProto (8232, new Message<MessageGetShipFoodsNoti>());
			RegistMessageProto (8235, new Message<MessageApplyCargoNoti>());
			
			RegistMessageProto (8240, new Message<MessageSendSocialLogNoti>());
			RegistMessageProto (8241, new Message<MessageSendSocialLogSingleNoti>());
			
			RegistMessageProto (8243, new Message<MessageSendInviteLogNoti>());
			RegistMessageProto (8244, new Message<MessageRemoveInviteLogSingleNoti>());
			RegistMessageProto (8245, new Message<MessageUpdateInviteLogSingleNoti>());
			
			RegistMessageProto (8249, new Message<MessagePickVIPBonusNoti>());
			RegistMessageProto (8250, new Message<MessageVIPBonusInfoNoti>());
			RegistMessageProto (8265, new Message<MessageZanNoti>());
			//Daily
			RegistMessageProto (9221, new Message<MessageSignInDataNoti>());
			//Scene
			RegistMessageProto (5122, new Message<MessageAddPlayer>());
			RegistMessageProto (5123, new Message<MessageAddNpc>());
			RegistMessageProto (5124, new Message<MessageRemoveEntity>());
			RegistMessageProto (5120, new Message<MessageEntityIntoScene>());
			RegistMessageProto (5121, new Message<MessageEntityMove>());
			RegistMessageProto (5130, new Message<MessageCityRegionNoti>());
			//Item
			RegistMessageProto (5378, new Message<MessageSendItems>());
			RegistMessageProto (5387, new Message<MessagePackageBase>());
			RegistMessageProto (5393, new Message<MessageAwardDropNoti>());
			RegistMessageProto (5379, new Message<MessageDeleteItem>());
			RegistMessageProto (5457, new Message<MessageWeaponInfoNoti>());
			RegistMessageProto (5458, new Message<MessageWeaponDelNoti>());
			RegistMessageProto (5473, new Message<MessageWeaponDrawInfoNoti>());
			RegistMessageProto (5486, new Message<MessageWeaponDrawResultInfoNoti>());
			RegistMessageProto (5489, new Message<MessagePlayerEquipNPetNoti>());
			RegistMessageProto (5441, new Message<MessageDigItemTreasureNoti>());
			RegistMessageProto (5445, new Message<MessageDigItemDetailNoti>());
			RegistMessageProto (5492, new Message<MessageWashDecorationResultNoti>());
			RegistMessageProto (5508, new Message<MessageGetLingShouInfoNoti>());
			RegistMessageProto (5505, new Message<MessageGetLingQiInfoNoti>());
			RegistMessageProto (5514, new Message<MessageGetTransportInfoNoti>());
			RegistMessageProto (5520, new Message<MessageGetTransportInfoAddExpNoti>());
			//Chat
			RegistMessageProto (5888, new Message<MessageChat>());
			RegistMessageProto (5889, new Message<MessageSysMsg>());
			RegistMessageProto (5893, new Message<MessageLastestMsgsNoti>());
			//Activity
			RegistMessageProto (7937, new Message<MessageActivityInfoNoti>());
			
			RegistMessageProto (6149, new Message<MessageQuestList>());
			RegistMessageProto (6150, new Message<MessageQuestProgress>());
			RegistMessageProto (6151, new Message<MessageDeleteQuestProgressNoti>());
			RegistMessageProto (6154, new Message<MessageSendActiveInfoNoti>());
			RegistMessageProto (6157, new Message<MessageSendNeedShowItemNoti>());
			RegistMessageProto (6159, new Message<MessageSendShowWantedQuestNoti>());
			
			RegistMessageProto (4865, new Message<MessageMainCopyBagInfoNoti>());
			RegistMessageProto (4867, new Message<MessageCopyEndNoti>());
			RegistMessageProto (4902, new Message<MessageRandomSerialNoti>());
			RegistMessageProto (4961, new Message<MessageCharFightInfoNoti>());
			RegistMessageProto (4870, new Message<MessageOpenBoxResponse>());
			RegistMessageProto (4977, new Message<MessageSecretCopyNoti>());
			RegistMessageProto (4998, new Message<MessageAnswerMyDataNoti>());
			RegistMessageProto (4995, new Message<MessageAnswerCopyProgressNoti>());
			RegistMessageProto (4996, new Message<MessageAnswerCopyEnterNoti>());
			RegistMessageProto (5001, new Message<MessageActivityCopyEnterNoti>());
			RegistMessageProto (4946, new Message<MessageCancelInvitePKNoti>());
			RegistMessageProto (4947, new Message<MessageInvitePKNoti>());
			RegistMessageProto (4948, new Message<MessageAnswerInvitePKNoti>());
			RegistMessageProto (4949, new Message<MessagePKServerReadyNoti>());
			RegistMessageProto (4984, new Message<MessageTeamPVECountNoti>());
			RegistMessageProto (5022, new Message<MessageOfflinePKNoti>());
			RegistMessageProto (5009, new Message<MessageActivityCopyMyDataNoti>());
			RegistMessageProto (5011, new Message<MessageActivityCopyAllDataInfoNoti>());
			RegistMessageProto (17153, new Message<MessageSendExpeditionInfoNoti>());
			RegistMessageProto (5023, new Message<MessageCheckWaiGuaNoti>());
			RegistMessageProto (5026, new Message<MessageSecretTeamNoti>());
			RegistMessageProto (4886, new Message<MessageTeamListNoti>());
			RegistMessageProto (4888, new Message<MessageTeamListDelNoti>());
			RegistMessageProto (4890, new Message<MessageMyTeamInfoChangeNoti>());
			RegistMessageProto (4894, new Message<MessageExitTeam>());
			RegistMessageProto (4899, new Message<MessageEnterTeamCopyNoti>());
			RegistMessageProto (4901, new Message<MessageTeamCopyStartNoti>());
			//NOTIFY_TEAM_COPY_MAX_SCORE
			RegistMessageProto (4980, new Message<MessageDailyMaxScoreInfoNoti>());
			
			RegistMessageProto (4905, new Message<MessageKickPlayerNoti>());
		
			RegistMessageProto (4877, new Message<MessageOtherIslandInfoNoti>());
			RegistMessageProto (5017, new Message<MessageWipeCopyEndExNoti>());
			//MSGID_RESPONSE_LOADING_PROGRESS
			RegistMessageProto (5031, new Message<MessageLoadingProgressNoti>());
			//MSGID_RESPONSE_GETCONTESTINFO
			RegistMessageProto (5033, new Message<MessageGetContestSingleInfoNoti>());
			RegistMessageProto (5032, new Message<MessageGetContestInfoNoti>());
			
			RegistMessageProto (6657, new Message<MessageCampusInfoNoti>());
			RegistMessageProto (6662, new Message<MessageEndGameNoti>());
			RegistMessageProto (6660, new Message<MessageStartGameNoti>());
			RegistMessageProto (6668, new Message<MessageCampusSetStartNoti>());
			RegistMessageProto (6666, new Message<MessageCampusGameInfoNoti>());
			RegistMessageProto (6665, new Message<MessageRandomEntranceOpenNoti>());
			
			RegistMessageProto (12306, new Message<MessageGmSystemNoticeNotify>());
		
			RegistMessageProto (4986, new Message<MessageBossCopyProgressNoti>());
			RegistMessageProto (4988, new Message<MessageBossCopyEnterNoti>());
			RegistMessageProto (4987, new Message<MessageTeamCopyReviveNoti>());
			
			//专属副本
			RegistMessageProto (5015, new Message<MessageSingleCopyReviveRequest>());
			RegistMessageProto (5014, new Message<MessageGetXiuXingCopyRequet>());
			RegistMessageProto (5013, new Message<MessageXiuXingCopyInfoNoti>());
			RegistMessageProto (5012, new Message<MessageEnterXiuXingCopyRequet>());
			RegistMessageProto (5021, new Message<MessageEnterSingleXXCopyNoti>());
			RegistMessageProto (5030, new Message<MessageEnterTeamXXCopyNoti>());
			RegistMessageProto (5018, new Message<MessageGetPetCopyRequet>());
			RegistMessageProto (5019, new Message<MessagePetCopyInfoNoti>());
			RegistMessageProto (5020, new Message<MessageRefreshPetCopyRequet>());
			RegistMessageProto (4991, new Message<MessageMyBattleFightInfoNoti>());
			RegistMessageProto (4990, new Message<MessageBattleFightInfoNoti>());
			RegistMessageProto (4994, new Message<MessageDrawTeamCopyAwardNoti>());
			//SDK
			RegistMessageProto (18180, new Message<MessageSdkVivoLoginNoity>());
			RegistMessageProto (18184, new Message<MessageSdkAliPayNotiy>());
			RegistMessageProto (5027, new Message<MessageTellRelayServerInfo>());
			RegistMessageProto (20481, new Message<MessageRelayServerLoginReq> ());
			RegistMessageProto (20529, new Message<MessageRelayServerLoginResponse> ());
			RegistMessageProto (20482, new Message<MessageRelayServerReconnectReq> ());
			RegistMessageProto (20530, new Message<MessageRelayServerReconnectResponse> ());
			RegistMessageProto (20483, new Message<MessageRelayServerPlayerInputReq> ());
			RegistMessageProto (20531, new Message<MessageRelayServerPlayerInputNoti> ());
			RegistMessageProto (20484, new Message<MessageRelayServerPlayerDamageUploadReq> ());
			RegistMessageProto (20485, new Message<MessageRelayServerPlayerStatusUploadReq> ());
			RegistMessageProto (20486, new Message<MessageRelayServerPlayerKillUploadReq> ());
			RegistMessageProto (20487, new Message<MessageRelayServerPlayerEndGameReq> ());
			RegistMessageProto (20532, new Message<MessageRelayServerReconnectPlayerInputNoti> ());
			RegistMessageProto (20489, new Message<MessageRelayServerPlayerCustomDataNoti> ());
			RegistMessageProto (20533, new Message<MessageRelayServerDisconnectNotiy> ());
		}


		#region Lua工具相关

		public void RegistAllLuaMessageResponse ()
		{

		}

		#endregion
		/// <summary>
		/// Only message 16647 is session-protected: its pending session ids are queued so an
		/// error-code reply without a matching session can still be paired with the oldest one.
		/// </summary>
		public bool isSessionProtectMsg(int msgId) {
			if (msgId == 16647) {
				return true;
			}
			return false;
		}

		public void ClearMessageMap ()
		{
			m_msgmap.Clear ();
		}

		/// <summary>
		/// The error log happens before Add, so a duplicate id is reported and then Add throws
		/// instead of replacing the earlier decoder.
		/// </summary>
		public void RegistMessageProto(int msgid,IMessage msg)
		{
			if(m_msgmap.ContainsKey(msgid))
			{
				UnityEngine.Debug.LogError("Same Msgid:"+msgid);
			}
			m_msgmap.Add(msgid,msg);
		}

		#region 走游戏队列的relayServer消息
		/// <summary>
		/// Ids listed here go out on socket queue 1 and, when received, are first offered to the
		/// relay server controller before the main queue.
		/// </summary>
		public void RegisterAllRelayServerMessage() {

			m_relayServerMessageList.Add (20481);
			m_relayServerMessageList.Add (20529);
			m_relayServerMessageList.Add (20482);
			m_relayServerMessageList.Add (20530);
			m_relayServerMessageList.Add (20487);
			m_relayServerMessageList.Add (20483);
			m_relayServerMessageList.Add (20531);
			m_relayServerMessageList.Add (20484);
			m_relayServerMessageList.Add (20485);
			m_relayServerMessageList.Add (20486);
			m_relayServerMessageList.Add (20532);
			m_relayServerMessageList.Add (20489);
			m_relayServerMessageList.Add (20533);
		}
		/// <summary>
		/// Ignores ids already listed, so repeated calls never add an id twice.
		/// </summary>
		protected void addRelayServerMessage(int msg) {
			if (m_relayServerMessageList.IndexOf(msg) == -1) {
				m_relayServerMessageList.Add(msg);
			}
		}
		/// <summary>
		/// Returns the queue number SendProtoMessage uses: 1 for relay server ids and 0 for all
		/// others.
		/// </summary>
		protected int getMessageQueue(int msg) {
			if (m_relayServerMessageList.IndexOf(msg) != -1) {
				return 1;
			}
			return 0;
		}
		#endregion

		#region 消息Block

		/// <summary>
		/// Ids registered with true show a timeout prompt when their block expires; the two
		/// registered with false are released without one.
		/// </summary>
		public void registerAllBlockMessage() {
			//消耗道具，放入装备
			addBlockMsg(4866, true);
			//生产相关 1002 1001 102 101
			addBlockMsg(4642, true);
			addBlockMsg(4641, true);
			//劳务发包，终止派遣
			addBlockMsg(7170, true);
			addBlockMsg(7171, true);
			//强化装备
			addBlockMsg(5460, true);
			
			addBlockMsg(6145, true);
			addBlockMsg(6146, true);
			addBlockMsg(6147, true);
			//百花繁状，乾坤挪移
			addBlockMsg(5125, true);
			addBlockMsg(5461, true);

			//密道战斗,决斗发起，仙侠引魂
			addBlockMsg(4608, false);
			addBlockMsg(4976, false);
		}
		
		/// <summary>
		/// A repeated id returns at once, so the first timeoutHint given for an id is the one that
		/// stays.
		/// </summary>
		protected void addBlockMsg(int msg, bool timeoutHint) {
			if (m_blockList.Contains(msg)) {
				return;
			}
			m_blockList.Add(msg);
			
			if (timeoutHint) {
				m_blockTimeoutList.Add(msg);
			}
		}

		protected Dictionary<int, IUIBlock> m_blockUIMap;
		/// <summary>
		/// Keeps one block component per message id; registering again replaces the earlier one,
		/// and the map is created on first use.
		/// </summary>
		public void registerBlockComponent(int msgid, IUIBlock blockComp) {
			if (m_blockUIMap == null) {
				m_blockUIMap = new Dictionary<int, IUIBlock>();
			}
			
			if (!m_blockUIMap.ContainsKey(msgid)) {
				m_blockUIMap.Add(msgid, blockComp);
			} else {
				m_blockUIMap[msgid] = blockComp;
			}
		}

		public void unregisterBlockComponent(int msgid) {
			if (m_blockUIMap == null) {
				return;
			}
			
			if (m_blockUIMap.ContainsKey(msgid)) {
				m_blockUIMap.Remove(msgid);
			}
		}

		/// <summary>
		/// Releases the block by hand, but only does anything for ids in the block list.
		/// </summary>
		public void unBlockMsg(int msgId)
		{
			processUnBlockMsg(msgId);
		}
		
		#endregion

		#region 消息发送监听

		/// <summary>
		/// One-shot listeners keyed by message id: each notification removes the whole entry, so a
		/// listener hears at most one outcome per registration.
		/// </summary>
		protected Dictionary<int, List<IMessageSendEventListener>> m_msgSendListenrMap;
		
		/// <summary>
		/// A listener already present for the id is not added again.
		/// </summary>
		public void registerMsgSendEventListener(int msgId, IMessageSendEventListener listener) {
			if(m_msgSendListenrMap.ContainsKey(msgId)){
				if (!m_msgSendListenrMap[msgId].Contains(listener)) {
					m_msgSendListenrMap[msgId].Add(listener);
				}
			} else {
				m_msgSendListenrMap.Add(msgId, new List<IMessageSendEventListener>(){ listener } );
			}
		}
		
		/// <summary>
		/// Drops the id's entry once its last listener is removed, so ContainsKey stays a correct
		/// test for pending listeners.
		/// </summary>
		public void unregisterMsgSendEventListener(int msgId, IMessageSendEventListener listener) {
			if(m_msgSendListenrMap.ContainsKey(msgId)){
				int index = m_msgSendListenrMap[msgId].IndexOf(listener);
				if (index != -1) {
					m_msgSendListenrMap[msgId].RemoveAt(index);
					if (m_msgSendListenrMap[msgId].Count <= 0) {
						m_msgSendListenrMap.Remove(msgId);
					}
				}
			}
		}
		
		protected void notifyMsgSendSuccess(int msgId) {
			if (!m_msgSendListenrMap.ContainsKey(msgId)) {
				return;
			}
			
			List<IMessageSendEventListener> listeners = m_msgSendListenrMap[msgId];
			// The entry is removed before the callbacks run, so a listener that registers again
			// inside onMessageSendSuccess lands in a new list for the next send.
			m_msgSendListenrMap.Remove(msgId);
			for(int i = 0, max = listeners.Count; i < max; i++){
				listeners[i].onMessageSendSuccess(msgId);
			}
			// Clears the detached list after the loop; the map no longer references it.
			listeners.Clear();
		}
		
		protected void notifyMsgSendFailed(int msgId) {
			if (!m_msgSendListenrMap.ContainsKey(msgId)) {
				return;
			}
			
			List<IMessageSendEventListener> listeners = m_msgSendListenrMap[msgId];
			m_msgSendListenrMap.Remove(msgId);
			for(int i = 0, max = listeners.Count; i < max; i++){
				listeners[i].onMessageSendFailed(msgId);
			}
			listeners.Clear();
		}
		
		/// <summary>
		/// Reports failure to every pending send listener, as CheckSendNoti does when a disconnect
		/// is handled.
		/// </summary>
		protected void notifyAllMsgSendFailed() {
			if (m_msgSendListenrMap.Count <= 0) {
				return;
			}
			
			// Copies the keys first because notifyMsgSendFailed removes entries from the map while
			// this loop runs.
			int[] msgIds = m_msgSendListenrMap.Keys.ToArray();
			for(int i = 0, max = msgIds.Length; i < max; i++){
				notifyMsgSendFailed(msgIds[i]);
			}
		}
		
		#endregion

		public void connectServer ()
		{
			m_net.ConnectServer ();
		}

		/// <summary>
		/// Only sets flags; CheckSendNoti marks the controller failed and sends the notification on
		/// its next run, and the pending automatic retry is cancelled.
		/// </summary>
		public void connectServerFailed() {
			m_noti_failed = true;
			m_tryReconnect = false;
		}

		/// <summary>
		/// Ignored once failed or kicked, or while a kick is still pending, so a kick is never
		/// followed by a separate disconnect notice.
		/// </summary>
		public void notiServerDisconnect() {
			if (m_bFailed) {
				return;
			}
			
			if (m_bKicked) {
				return;
			}
			
			if (m_noti_kicked) {
				return;
			}
			
			m_noti_server_disconnect = true;
		}
		
		/// <summary>
		/// The first kick wins: once handled, later kicks are ignored, and any pending automatic
		/// reconnect is cancelled.
		/// </summary>
		public void notiKickedOut(int kickType) {
			if (m_bFailed) {
				return;
			}
			
			if (m_bKicked) {
				return;
			}
			
			m_noti_kicked = true;
			m_noti_kicked_type = kickType;
			m_tryReconnect = false;
		}

		/// <summary>
		/// Clears m_bFailed at once; the reconnected notification itself goes out from
		/// CheckSendNoti.
		/// </summary>
		public void notiServerReconnected() {
			m_noti_reconnected = true;
			m_bFailed = false;
		}

		public void disconnectServer ()
		{
			m_net.DisConnect (false);
		}

		/// <summary>
		/// Closes the socket and queues a disconnect notice, which CheckSendNoti later turns into
		/// unblocking, send failures and a delayed retry.
		/// </summary>
		public void disconnectServerAndNoti() {
			disconnectServer ();
			notiServerDisconnect ();
		}

		/// <summary>
		/// Only one attempt runs at a time; m_bReconnectStart lets OnSocketStateChange know that
		/// the next state change answers this attempt.
		/// </summary>
		public void reconnectServer() {
			if (m_bReconnectting) {
				return;
			}
			m_bReconnectting = true;
			m_bReconnectStart = true;
			m_net.ConnectServer ();
		}

		/// <summary>
		/// Called by CheckSendNoti after a failure so that reconnectServer may run again.
		/// </summary>
		public void completeReconnectServer() {
			m_bReconnectting = false;
		}

		/// <summary>
		/// Reconnects only when the game believes it is connected, no failure, kick, pending
		/// disconnect or running reconnect applies, and the socket's connection test fails.
		/// </summary>
		public void reconnectServerSafely() {
			if (m_bFailed) {
				return;
			}
			
			if (m_bKicked) {
				return;
			}
			
			if (GameCommonInfo.bGameConnected) {
				if (m_noti_server_disconnect) {
					return;
				}

				if (m_bReconnectting) {
					return;
				}
				ActThread.checkAll();
				if (!ActSocket.GetInstance().ConnectionTest()) {
					// Existing prompts are cleared before the blocking notice so it is the one
					// shown during the reconnect.
					ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();

					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBoxBlock(LanguageConfig.instance.getCommonString(693), PromptDefine.AudioStyle.Common);
					reconnectServer();
				}
			}
		}

		public int getConnectState() {
			return m_net.GetSocketState();
		}

		public void logout ()
		{
			m_net.Logout (false);
			m_net.SetEnd (true);
		}

		public bool bKicked ()
		{
			return m_bKicked;
		}

		/// <summary>
		/// Adds the listener to the response, confirmation and error-code maps from its three
		/// interest lists; there is no duplicate check, so registering the same listener twice
		/// makes it receive each event twice.
		/// </summary>
		public void registerProtocolListener (IKeepConnectionApplicationControllerEventListener listener)
		{
			List<int> li = listener.listInterestResponseIDs ();
			int pid = 0;
			int liCount = li.Count;
			for (int i = 0; i < liCount; i++) {
				pid = li[i];
				// A response id without a decoder is only reported in debug builds; the listener
				// is still registered for it.
				if (!m_msgmap.ContainsKey(pid))
				{
					BaseApplicationModelProxy proxy = listener as BaseApplicationModelProxy;
					string proxyName = proxy.ProxyName;
					if (DebugInfo.DEBUG) {
						DebugInfo.LogError(string.Format("{0}没有注册response msgid:{1}请前往KeepConnectionApplicationController RegistAllMessageResponse 注册" , proxyName ,pid));
					}
				}
				if (m_resp_map.ContainsKey (pid)) {
					m_resp_map [pid].Add (listener);
				} else {
					List<IKeepConnectionApplicationControllerEventListener> l;
					l = new List<IKeepConnectionApplicationControllerEventListener> ();
					l.Add (listener);
					m_resp_map.Add (pid, l);
				}
			}
			// Confirmation ids are request message ids, matched against the request stored for a
			// reply's session.
			li = listener.listInterestNeedConformRequestIDs ();
			liCount = li.Count;
			for (int i = 0; i < liCount; i++) {
				pid = li[i];
				if (m_req_map.ContainsKey (pid)) {
					m_req_map [pid].Add (listener);
				} else {
					List<IKeepConnectionApplicationControllerEventListener> l;
					l = new List<IKeepConnectionApplicationControllerEventListener> ();
					l.Add (listener);
					m_req_map.Add (pid, l);
				}
			}
			// Error codes are matched against the negative codes carried by the error-code
			// message.
			li = listener.listInterestErrorCodes ();
			liCount = li.Count;
			for (int i = 0; i < liCount; i++) {
				pid = li [i];
				if (m_errorcode_map.ContainsKey (pid)) {
					m_errorcode_map [pid].Add (listener);
				} else {
					List<IKeepConnectionApplicationControllerEventListener> l = new List<IKeepConnectionApplicationControllerEventListener> ();
					l.Add (listener);
					m_errorcode_map.Add (pid, l);
				}
			}
		}
	
		public void unregisterProtocolListener (IKeepConnectionApplicationControllerEventListener listener)
		{
		}

		/// <summary>
		/// Session id to the request that expects a reply; HandleReceivedMessage removes the entry
		/// once a message with that session has been processed.
		/// </summary>
		protected Dictionary<int, IDomainMessageProtocolRequest> m_sessiondomain;

		
		/// <summary>
		/// Protected message id to its pending session ids in send order, oldest first.
		/// </summary>
		protected Dictionary<int, List<int> > m_sessionProtectMap;
		/// <summary>
		/// Requests expecting a reply are blocked, given the next session id and recorded; others
		/// are sent with session 0, so replies to them match no stored request.
		/// </summary>
		public bool sendProtocolRequest (IDomainMessageProtocolRequest request)
		{
			if (request.ifNeedResponse()) {
				//锁住windows，防止多个请求发出
				if(!GameCommonInfo.bGameEditor){
					// Blocking is skipped in the editor, which is why the unblock calls on reply
					// are skipped there too.
					processBlockMsg(request.getMessageID());
				}
				// For example, the first reply-expecting request after a reset gets session 1 and
				// the next gets 2, since the counter only rises until doResetController sets it
				// back to 1.
				request.setSessionID (m_sessionid);
				if(this.isSessionProtectMsg(request.getMessageID())){
					if(!m_sessionProtectMap.ContainsKey(request.getMessageID())){
						m_sessionProtectMap.Add(request.getMessageID(),new List<int>());
					}
					m_sessionProtectMap[request.getMessageID()].Add(m_sessionid);
				}
				m_sessiondomain.Add (m_sessionid, request);
				++m_sessionid;
			} else {
				request.setSessionID (0);
			}

			// Relay server ids are sent on queue 1 as chosen by getMessageQueue; the method
			// returns true whatever the send does.
			m_net.SendProtoMessage (request.getRequestBody (), (ushort)request.getMessageID (), request.getSessionID (), getMessageQueue(request.getMessageID()));

			return true;
		}

		public void setSocketConnectionStateEventListener (IKeepConnectionStateEventListener listener)
		{
			m_stateListener = listener;
		}

		/// <summary>
		/// Forwards the state first, then updates flags: state 2 clears a failure and, when a
		/// reconnect started the change, queues the reconnected notice.
		/// </summary>
		public void OnSocketStateChange (int state)
		{
			UnityEngine.Debug.Log (string.Format("OnSocketStateChange {0} {1}", state, m_stateListener));
			if (m_stateListener != null) {
				UnityEngine.Debug.Log ("m_stateListener.onConnectStateChange");
				m_stateListener.onConnectStateChange (state,this);
			}
			if (m_bFailed) {
				if (state == 2) {
					m_bFailed = false;
				}
			}
			if (m_bReconnectStart) {
				if (state == 2) {
					notiServerReconnected ();
					// A block still active when the reconnect completes is marked dirty, so the
					// next timer tick releases it and reports its send as failed.
					if (m_blockVO.busyMsgId > 0) {
						m_blockVO.dirty = true;
					}
				}
			}
			// Cleared for any state, so only the first state change after reconnectServer counts
			// as the reconnect result.
			m_bReconnectStart = false;
		}

		public bool doInitialize ()
		{
			m_connectState = 1;
			return true;
		}

		/// <summary>
		/// Returns the controller to a fresh session: flags cleared, session ids restart at 1,
		/// pending requests and protected sessions dropped, any active block released.
		/// </summary>
		public void doResetController ()
		{
			m_blockTimeCount = 0;
			m_bFailed = false;
			m_bKicked = false;
			m_noti_failed = false;
			m_noti_kicked = false;
			m_noti_kicked_type = 0;
			m_noti_reconnected = false;
			m_noti_server_disconnect = false;
			m_sessionid = 1;
			m_sessiondomain.Clear ();
			m_sessionProtectMap.Clear ();
			unblockAll ();
		}

		/// <summary>
		/// Returns null for ids without a registered decoder; OnReceiveProtocolResponse still
		/// queues such a message with a null body.
		/// </summary>
		public ProtoBuf.IExtensible DecodeProtoBase (int msgid, byte[] bd)
		{
			if(m_msgmap.ContainsKey(msgid))
			{
				var mybase = m_msgmap[msgid].OnDecode(bd);
				return mybase;
			}
			return null;
		}

		/// <summary>
		/// Runs at the start of each HandleReceivedMessage and handles pending events in a fixed
		/// order: failure, disconnect, kick, reconnect, then the retry countdown.
		/// </summary>
		public void CheckSendNoti() {
			if (m_noti_failed) {
				m_bFailed = true;
				completeReconnectServer();
				ApplicationFacade.getInstance().SendNotification ("NOTI_SERVER_CONNECT_FAILED");
				m_noti_failed = false;
			}
			
			// A disconnect fails every pending send listener, releases any block and starts the
			// retry countdown of TRY_RECONNECT_DELAY seconds.
			if (m_noti_server_disconnect) {
				notifyAllMsgSendFailed();
				unblockAll();
				ApplicationFacade.getInstance().SendNotification ("NOTI_SERVER_DISCONNECT");
				m_noti_server_disconnect = false;
				m_tryReconnect = true;
				m_tryReconnectDelay = TRY_RECONNECT_DELAY;
			}
			
			// Handling a kick sets m_bKicked, which stops later disconnect notices, kicks and
			// socket polling until a reset.
			if (m_noti_kicked) {
				m_bKicked = true;
				unblockAll();
				ApplicationFacade.getInstance().SendNotification ("NOTI_KICKED_OUT", m_noti_kicked_type);
				m_noti_kicked = false;
				m_noti_kicked_type = 0;
			}
			
			if (m_noti_reconnected) {
				ApplicationFacade.getInstance().SendNotification ("NOTI_SERVER_RECONNECTED");
				m_noti_reconnected = false;
			}
			
			// The countdown uses frame time; with a 3 second delay at about 60 frames per second
			// it reaches zero after roughly 180 calls and then calls reconnectServer once.
			if (m_tryReconnect) {
				if (m_tryReconnectDelay > 0) {
					m_tryReconnectDelay -= UnityEngine.Time.deltaTime;
				} else {
					m_tryReconnect = false;
					reconnectServer();
				}
			}
		}

		/// <summary>
		/// Main-loop dispatch: handles pending connection events, lets the socket progress a
		/// connection unless failed or kicked, then drains decoded messages from the queue under
		/// the lock.
		/// </summary>
		public void HandleReceivedMessage ()
		{
			CheckSendNoti();
			if (!m_bFailed) {
				if (!m_bKicked) {
					m_net.HandleConnecting ();
				}
			}

			// Holding the lock during dispatch means messages arriving meanwhile wait until this
			// drain finishes.
			lock (m_proto_queue_lock) {
				
				for (int i = 0; i < 10 && i < m_proto_queue.Count; i++) {
					// Always reads the head item, which is removed at the end of the iteration.
					ServerProtoInfo info = m_proto_queue[0];

					ProtoBuf.IExtensible result_extensible = info.body;
					int msgid = info.msgid;
					int sessionid = info.sessionid;
					
					// The error-code message acts as a general reply: a negative code is an error
					// and anything else confirms the request tied to the session.
					if (msgid == msgid_errorcode) {
						int opmsgid = 0;
						MessageErrorCode er = (MessageErrorCode)result_extensible;
						if (er.error_code < 0) {
							// ToString("X") renders the negative int as its eight-digit
							// two's-complement hex, so the codes below are compared without a
							// prefix, while config string ids carry a 0x prefix.
							string errorText = StringUtils.combine("error:", er.error_code.ToString("X"));
							// Without a config entry the raw hex text is shown, except for the
							// codes handled specially below.
							ErrorCodeConfigData errcd = ConfigDataManagerCenter.getInstance().getData(112, er.error_code) as ErrorCodeConfigData;
							if (errcd == null) {
								// These two codes are turned into a kick of type 0 or 1 instead of
								// a prompt.
								if(er.error_code.ToString("X").Equals("91000100")){
									this.notiKickedOut(0);
								} else if(er.error_code.ToString("X").Equals("910000A7")){
									this.notiKickedOut(1);
								} else if(er.error_code.ToString("X").Equals("930000AC")){     // 章节战副本挑战出错
									ApplicationFacade.getInstance().SendNotification("EXIT_COPY_DIRECTLY");
									ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(errorText, false, PromptDefine.AudioStyle.Error);
									
									StatisticsVo mvo = new StatisticsVo();
									mvo.nType = 50;
									mvo.nValue = 0;
									ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", mvo);
								} else {
									ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(errorText, false, PromptDefine.AudioStyle.Error);
								}
							} else {
								// With a config entry the configured message is shown unless the
								// code is one of those below that suppress the prompt.
								bool showPrompt = true;
								if (errcd.getStringID().Equals("0x91000100")) {
									showPrompt = false;
									this.notiKickedOut(0);
								} else if (errcd.getStringID().Equals("0x910000A7")) {
									showPrompt = false;
									this.notiKickedOut(1);
								} else if(er.error_code.ToString("X").Equals("930000AC")){ // 章节战副本挑战出错
									ApplicationFacade.getInstance().SendNotification("EXIT_COPY_DIRECTLY");
									StatisticsVo mvo = new StatisticsVo();
									mvo.nType = 50;
									mvo.nValue = 0;
									ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", mvo);
								} else if(errcd.getStringID().Equals("0xC3000004") // 专属副本挑战出错
								          || errcd.getStringID().Equals("0x9500008D")
								          || errcd.getStringID().Equals("0x80040013")
										  || errcd.getStringID().Equals("0x91000001")
								          || errcd.getStringID().Equals("0x9100000D")
								          || errcd.getStringID().Equals("0xC500001F")
								          || errcd.getStringID().Equals("0x9300002F")
								          || errcd.getStringID().Equals("0x930000A0")
								          || errcd.getStringID().Equals("0xC1000003")
								          || errcd.getStringID().Equals("0xC100000B")
								          || errcd.getStringID().Equals("0x91000094")
								          || errcd.getStringID().Equals("0x91000028")
								          || errcd.getStringID().Equals("0x930000B6")) {
									showPrompt = false;
								}
								
								if (showPrompt) {
									ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(errcd.getMsg(), true, PromptDefine.AudioStyle.Error);
								}
							}
							
							// Error listeners receive the request that caused the error when its
							// session is still known; otherwise only listeners still listing the
							// code are called, with a null request.
							if (m_errorcode_map.ContainsKey(er.error_code)) {
								IKeepConnectionApplicationControllerEventListener l = null;
								for (int j = 0, max = m_errorcode_map[er.error_code].Count; j < max; j++) {
									l = m_errorcode_map[er.error_code][j];
									if (l == null) {
										continue;
									}

									if (m_sessiondomain.ContainsKey (sessionid)) {
										l.onReceiveErrorCode (er.error_code, m_sessiondomain[sessionid]);
									} else {
										//session 找不到  没发请求
										if (l.listInterestErrorCodes () != null && l.listInterestErrorCodes ().Contains(er.error_code)) {
											l.onReceiveErrorCode (er.error_code, null);
										}
									}
								}
							}
							
							// Even an error reply counts as the send having completed: send
							// listeners hear success and the request's block is released.
							if (m_sessiondomain.ContainsKey (sessionid)) {
								int needConformID = m_sessiondomain[sessionid].getMessageID ();
								opmsgid = needConformID;
								if (!GameCommonInfo.bGameEditor) {
									notifyMsgSendSuccess(needConformID);
									processUnBlockMsg(needConformID);
								}
							}
						} else {
							//如果错误码不是客户端请求了、但是opt里指定了response的请求
							//就接收之
							if (!m_sessiondomain.ContainsKey(sessionid)) {
								// With no matching session, a reply whose opt names a protected
								// message id takes that id's oldest pending session, so
								// confirmation reaches the request sent first.
								if (er.optSpecified) {
									if (er.opt > 0) {
										if (m_sessionProtectMap.ContainsKey(er.opt)) {
											List<int> listSessionId = m_sessionProtectMap[er.opt];
											if (listSessionId.Count > 0) {
												sessionid = listSessionId[0];
												listSessionId.RemoveAt(0);
											}
										}
									}
								}
							}

							// A known session confirms its request: send listeners hear success,
							// the block is released and each confirmation listener for the request
							// id is called.
							if (m_sessiondomain.ContainsKey (sessionid)) {
								int needConformID = m_sessiondomain [sessionid].getMessageID ();
								if (!GameCommonInfo.bGameEditor) {
									notifyMsgSendSuccess(needConformID);
									processUnBlockMsg(needConformID);
								}
								opmsgid = needConformID;
								if (m_req_map.ContainsKey (needConformID)) {
									IKeepConnectionApplicationControllerEventListener l = null;
									for (int j = 0, max = m_req_map [needConformID].Count; j < max; j++) {
										l = m_req_map [needConformID] [j];
										if (l == null) {
											continue;
										}
										
										if (m_sessiondomain.ContainsKey(sessionid)) {
											l.onReceiveSocketProtocolConform (m_sessiondomain [sessionid]);
										}
									}
								}
							}
						}

						// Removes the session from the protected queue of the answered request id,
						// so a session consumed through opt or answered directly is not matched
						// again.
						if (m_sessionProtectMap.ContainsKey(opmsgid)) {
							List<int> listSessionId = m_sessionProtectMap[opmsgid];
							if (listSessionId.Contains(sessionid)) {
								listSessionId.Remove(sessionid);
							}
						}
					} else if (m_resp_map.ContainsKey (msgid)) {
						//处理
						BaseDomainMessageProtocolResponse response = null;
						IKeepConnectionApplicationControllerEventListener l = null;
						for (int j = 0, max = m_resp_map [msgid].Count; j < max; j++) {
							l = m_resp_map [msgid] [j];
							if (l == null) {
								continue;
							}

							// Each listener gets its own response object around the same decoded
							// body, carrying the message id and receive time.
							response = new BaseDomainMessageProtocolResponse ();
							response.setResponseBody (result_extensible);
							response.setMessageID(msgid);
                            response.recvd_time = info.recvd_time;

							//session 找不到  没发请求
							if (m_sessiondomain.ContainsKey (sessionid)) {
								// Unsolicited messages and replies whose session is unknown reach
								// listeners with a null request.
								l.onReceiveSocketProtocolResponse (response, m_sessiondomain [sessionid]);
							} else {
								l.onReceiveSocketProtocolResponse (response, null);
							}
						}
					}
					// The session is dropped after any message carrying it, so a request is
					// matched to at most one reply; removing session 0 or an unknown id does
					// nothing.
					m_sessiondomain.Remove (sessionid);

					m_proto_queue.RemoveAt (0);
				}

			}
		}

		/// <summary>
		/// Producer side of the queue: decodes outside the lock, stamps the receive time in
		/// milliseconds and appends under the lock.
		/// </summary>
		public void OnReceiveProtocolResponse (int msgid, byte[] bd, int len, int sessionid)
		{
			ProtoBuf.IExtensible result_extensible = DecodeProtoBase (msgid, bd);
			lock (m_proto_queue_lock) {
				ServerProtoInfo info;
				info = new ServerProtoInfo ();
				
				info.body = result_extensible;
				info.msgid = msgid;
				info.sessionid = sessionid;

                info.recvd_time = (ulong)UtilityFunction.getTimeInMillis();

                if (msgid == 4099)
                {
					// Message 4099 also records its enqueue time in slog.
					info.slog = string.Format("net append 0x1003 to main queue: {0}",
						UtilityFunction.getTimeInMillis());
                }

				// Relay server ids are first offered to the relay server controller; only when it
				// does not take the message does it go to the main queue.
				bool exec = true;
				int queueNo = getMessageQueue(msgid);
				if (queueNo == 1) {
					exec = !ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().tryProcessProtoInfo(ref info);
				}

				if (exec) {
					m_proto_queue.Add (info);
				}
			}
		}

		/// <summary>
		/// Only ids in the block list start a block: the busy slot is reset, the timer starts,
		/// global UI events for the id are disabled and the registered block component is told.
		/// </summary>
		protected void processBlockMsg(int msgId) {
			if (m_blockList.Contains(msgId)) {
				// sendStatistics stages go 0 on block, 1 after the first timeout statistic and 2
				// after the second or on unblock, so each statistic is sent at most once per
				// block.
				m_blockVO.sendStatistics = 0;
				m_blockVO.busyMsgId = msgId;
				m_blockVO.busyMsgIndex = m_blockList.IndexOf(msgId);
				m_blockVO.busyDeltaTime = 0;
				
				resetBlockTimeCount();
				listen();
				
				UIRootWrapper.instance.disableGlobalEvent(msgId);
				
				//通知通用层开始堵塞
				if (m_blockUIMap != null && m_blockUIMap.ContainsKey(msgId)) {
					m_blockUIMap[msgId].onBlock();
				}
			}
		}
		
		/// <summary>
		/// Undoes processBlockMsg for listed ids: clears the busy slot, hides the busy UI and stops
		/// the timer, re-enables global UI events and tells the block component.
		/// </summary>
		protected void processUnBlockMsg(int msgId) {
			if (m_blockList.Contains(msgId)) {
				m_blockVO.sendStatistics = 2;
				m_blockVO.busyMsgId = 0;
				m_blockVO.busyMsgIndex = 0;
				m_blockVO.busyDeltaTime = 0;
				
				closeBusyUI();
				resetBlockTimeCount();
				
				UIRootWrapper.instance.enableGlobalEvent(msgId);

				//通知通用层结束堵塞
				if (m_blockUIMap != null && m_blockUIMap.ContainsKey(msgId)) {
					m_blockUIMap[msgId].onUnBlock();
				}
			}
		}

		/// <summary>
		/// Releases only the block currently held in the busy slot; with no active block it does
		/// nothing.
		/// </summary>
		protected void unblockAll() {
			if (m_blockVO.busyMsgId != 0) {
				processUnBlockMsg(m_blockVO.busyMsgId);
			}
		}

		protected void resetBlockTimeCount() {
			m_blockTimeCount = 0;
		}

		/// <summary>
		/// Stores the tick's delta in the busy record before posting it with the show-busy
		/// notification.
		/// </summary>
		protected void keepBusyUI(float deltaTime) {
			m_blockVO.busyDeltaTime = deltaTime;
			ApplicationFacade.getInstance().SendNotification ("SHOW_BUSY_UI", m_blockVO);
		}

		/// <summary>
		/// Hiding the busy UI also stops timer ticks, so no timeout logic runs after an unblock.
		/// </summary>
		protected void closeBusyUI() {
			ApplicationFacade.getInstance().SendNotification ("HIDE_BUSY_UI");
			unlinsten();
		}

		#region override IGlobalTimerLocalListener
		
		/// <summary>
		/// Timer tick while a block is active; a dirty block from a reconnect is released and
		/// failed at once, otherwise elapsed time drives the busy UI and the timeout.
		/// </summary>
		public bool onGlobalTimerLocal(GlobalTimerParam param) {
			if (m_blockVO.dirty) {
				m_blockVO.dirty = false;
				
				int blockId = m_blockVO.busyMsgId;
				
				processUnBlockMsg(blockId);
				notifyMsgSendFailed(blockId);
			} else {
				// For example, with 0.5 second ticks the count reaches 3.0 on the sixth tick, and
				// from then on the busy UI is refreshed on each tick.
				m_blockTimeCount += param.deltaTime;
				
				if (m_blockTimeCount >= BLOCK_TIMEOUT) {
					if (m_blockVO.sendStatistics < 1) {
						m_blockVO.sendStatistics = 1;
						StatisticsVo.send(32, m_blockVO.busyMsgId);
					}

					keepBusyUI(param.deltaTime);
					
					// The block is given up once the time past BLOCK_TIMEOUT exceeds
					// GameCommonInfo.TRY_CONNECT_TIME.
					if (m_blockTimeCount - BLOCK_TIMEOUT > GameCommonInfo.TRY_CONNECT_TIME) {
						if (m_blockVO.sendStatistics < 2) {
							m_blockVO.sendStatistics = 2;
							StatisticsVo.send(33, m_blockVO.busyMsgId);
						}
						
						int blockId = m_blockVO.busyMsgId;
						processUnBlockMsg(blockId);
						
						// The prompt appears only for ids registered with timeoutHint true.
						if (m_blockTimeoutList.Contains(blockId)) {
							ApplicationControllerCenter.getInstance ().promptApplicationController ().showPromptGuideBox (LanguageConfig.instance.getCommonString(684), false, PromptDefine.AudioStyle.Error);
						}
						// Statistic 34 is sent only when the socket's connection test also fails.
						if (!ActSocket.GetInstance().ConnectionTest()) {
							StatisticsVo.send(34);
						}
						ActThread.checkAll();
						// Send listeners hear failure after the block is released, so their
						// callbacks run with the UI already enabled.
						notifyMsgSendFailed(blockId);
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Registers with GlobalTimer only once however often blocks start; unlinsten is the
		/// matching removal.
		/// </summary>
		protected void listen() {
			if (m_listening) {
				return;
			}
			m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
		
		protected void unlinsten() {
			if (!m_listening) {
				return;
			}
			m_listening = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
		
		#endregion

		/// <summary>
		/// Relay server message ids, filled by RegisterAllRelayServerMessage and read by
		/// getMessageQueue.
		/// </summary>
		protected List<int> m_relayServerMessageList;
		
	}
}
