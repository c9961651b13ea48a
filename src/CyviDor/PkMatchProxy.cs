/*
 * Keeps the client-side state for three PK modes (the ranked match list, a band score mode keyed
 * by band id, and a single-player score mode keyed by character id) and trades their messages with
 * the server through the base connection proxy. Outgoing requests are plain sendMessage calls.
 * Replies arrive in processReceiveProtocolResponse, which routes each message id to an on*
 * handler. List handlers store the message, fill non-player entries (playertype other than 1) from
 * config tables, rebuild the cached my-info object and sorted lists in an init* method, then send
 * a notification. Getters and static helpers only read these caches, so they see nothing new until
 * the matching reply has been handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	/// <summary>
	/// The constructor registers this proxy under "PKMATCH_PROXY", and every static helper below
	/// retrieves it by that same string, so the two must stay identical.
	/// </summary>
	public class PkMatchProxy : BaseKeepConnectionProxy
	{
		/// <summary>
		/// Last match-list message kept. onPkMatchList compares the next one against it to decide
		/// whether the list changed, and reuses its my_player and top_players when a new message
		/// leaves them out.
		/// </summary>
		private MessagePKMatchListNoti newHistList;
		/// <summary>
		/// Rebuilt by initPKInfoList from the stored message's players and sorted by descending
		/// rank; it holds the same entry objects as the message.
		/// </summary>
		private List<ClientPKMatchPlayerInfo> m_othersPKInfos;
		/// <summary>
		/// Rebuilt by initPKInfoList from top_players, kept in the order the server sent them.
		/// </summary>
		private List<ClientPKMatchPlayerInfo> m_topPKInfos;
		private MessagePKScoreListNoti pkScoreMsg;
		private List<ClientPKScorePlayerInfo> m_pkScoreFightList;
		private MessageSinglePKScoreListNoti singleScoreMsg;
		private List<ClientSinglePKScorePlayerInfo> m_singleScoreFightList;
		/// <summary>
		/// Created up front so the init methods and getMyPkRank have an object before any reply.
		/// The init methods overwrite its fields in place instead of replacing it, so a caller
		/// holding this object sees later updates.
		/// </summary>
		private ClientPKMatchPlayerInfo m_myPKInfo = new ClientPKMatchPlayerInfo();
		private ClientPKScorePlayerInfo m_pkScoreMyInfo = new ClientPKScorePlayerInfo();
		private ClientSinglePKScorePlayerInfo m_singleScoreMyInfo = new ClientSinglePKScorePlayerInfo();

		public PkMatchProxy():base("PKMATCH_PROXY")
		{

		}
		/// <summary>
		/// The codes listed here are the ones processErrorCode branches on; a code added to one
		/// needs a matching case in the other.
		/// </summary>
		protected override List<int> interestErrorCodes ()
		{
			List<int> returnList = new List<int>();
			returnList.Add(-1056964599);
			returnList.Add(-1056964605);
			returnList.Add(-1056964597);
			return returnList;
		}
		protected override void processErrorCode (int errorCode, IDomainMessageProtocolRequest request)
		{
			if( errorCode == -1056964599)
			{
				this.SendNotification("PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR");
				// After notifying listeners, a fresh match list is requested so the cached fight
				// list can be replaced by the server's current one.
				getPkMatchList();
			}
			else if( errorCode == -1056964605 )
			{
				this.SendNotification("PK_SCORE_OTHER_FIGHT_ERROR");
			}
			else if( errorCode == -1056964597 )
			{
				this.SendNotification("PK_SCORE_JIE_SUAN");
			}
		}
		/// <summary>
		/// Must run after pkScoreMsg is set, as onPkScoreList does. bandid is reset to 0 and
		/// my_player is copied only when its bandid equals the local role's band id. On a mismatch,
		/// bandid stays 0 while the other fields keep the values of the previous copy. The fight
		/// list is then rebuilt from players and sorted by descending rank.
		/// </summary>
		protected void initScoreInfoList()
		{
			if(m_pkScoreMyInfo == null)
			{
				m_pkScoreMyInfo = new ClientPKScorePlayerInfo();
			}
			m_pkScoreMyInfo.bandid = 0;
			ClientPKScorePlayerInfo myPlayerInfo = pkScoreMsg.my_player;
			int myBandId = AppCC.instance.myPlayerController.getRoleData().getBandID();
			if( myPlayerInfo.bandid == myBandId )
			{
				m_pkScoreMyInfo.bandid = myPlayerInfo.bandid;
				m_pkScoreMyInfo.playertype = myPlayerInfo.playertype;
				m_pkScoreMyInfo.score = myPlayerInfo.score;
				m_pkScoreMyInfo.conwincount = myPlayerInfo.conwincount;
				m_pkScoreMyInfo.rank = myPlayerInfo.rank;
				// Cleared before refilling so that repeated list messages replace the roles
				// instead of piling them up.
				m_pkScoreMyInfo.roles.Clear();
				m_pkScoreMyInfo.roles.AddRange(myPlayerInfo.roles);
			}
			if(m_pkScoreFightList == null)
			{
				m_pkScoreFightList = new List<ClientPKScorePlayerInfo>();
			}
			else
			{
				m_pkScoreFightList.Clear();
			}
			m_pkScoreFightList.AddRange(pkScoreMsg.players);
			m_pkScoreFightList.Sort(ScoreCompare);
		}
		/// <summary>
		/// Orders entries by descending rank: ranks 2, 5, 3 sort as 5, 3, 2. It never returns 0, so
		/// two entries with equal rank have no defined order between them.
		/// </summary>
		private int ScoreCompare(ClientPKScorePlayerInfo itemX,ClientPKScorePlayerInfo itemY)
		{
			if(itemX.rank > itemY.rank )
			{
				return -1;
			}
			return 1;
		}
		/// <summary>
		/// Same descending-rank ordering as ScoreCompare, applied to single-mode entries.
		/// </summary>
		private int SingleCompare(ClientSinglePKScorePlayerInfo itemX,ClientSinglePKScorePlayerInfo itemY)
		{
			if(itemX.rank > itemY.rank )
			{
				return -1;
			}
			return 1;
		}
		#region//单人模式数据服务
		public MessageSinglePKScoreListNoti getSingleScoreMsg()
		{
			return singleScoreMsg;
		}
		public List<ClientSinglePKScorePlayerInfo> getSingleScoreFightList()
		{
			return m_singleScoreFightList;	
		}
		public ClientSinglePKScorePlayerInfo getMySingleScoreInfo()
		{
			return m_singleScoreMyInfo;
		}
		/// <summary>
		/// Linear search that returns the roles of the first entry whose charid matches, or null if
		/// none does. The fight list is null until initSingleInfoList first runs, so this must not
		/// be called before a single-score list has been handled.
		/// </summary>
		public List<ClientSingleRoleInfo> getSingleScoreFightMemberList(int charid)
		{
			int count = m_singleScoreFightList.Count;
			for( int i=0;i < count;++i)
			{
				if(m_singleScoreFightList[i].charid == charid)
				{
					return m_singleScoreFightList[i].roles;
				}
			}
			return null;
		}
		/// <summary>
		/// Same search as getSingleScoreFightMemberList, but it returns the whole entry. It has the
		/// same requirement that a single-score list has already arrived.
		/// </summary>
		public ClientSinglePKScorePlayerInfo getSingleScoreFightInfo(int charid)
		{
			int count = m_singleScoreFightList.Count;
			for( int i=0;i < count;++i)
			{
				if(m_singleScoreFightList[i].charid == charid)
				{
					return m_singleScoreFightList[i];
				}
			}
			return null;
		}
		#endregion

		#region//熔炼单车赛数据服务
		public MessagePKScoreListNoti getPkScoreMsg()
		{
			return pkScoreMsg;
		}
		public List<ClientPKScorePlayerInfo> getPkScoreFightList()
		{
			return m_pkScoreFightList;	
		}
		public ClientPKScorePlayerInfo getMyPKScoreInfo()
		{
			return m_pkScoreMyInfo;
		}
		/// <summary>
		/// Returns the roles of the first entry with the given band id, or null. It needs
		/// initScoreInfoList to have created the fight list first.
		/// </summary>
		public List<ClientBandRoleInfo> getPkScoreFightMemberList(int bandID)
		{
			int count = m_pkScoreFightList.Count;
			for( int i=0;i < count;++i)
			{
				if(m_pkScoreFightList[i].bandid == bandID)
				{
					return m_pkScoreFightList[i].roles;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the first fight-list entry with the given band id, or null when no entry
		/// matches.
		/// </summary>
		public ClientPKScorePlayerInfo getPkScoreFightInfo(int bandID)
		{
			int count = m_pkScoreFightList.Count;
			for( int i=0;i < count;++i)
			{
				if(m_pkScoreFightList[i].bandid == bandID)
				{
					return m_pkScoreFightList[i];
				}
			}
			return null;
		}
		#endregion
		#region//单人模式数据服务
		/// <summary>
		/// The static helpers fetch the registered instance from the facade and forward to the
		/// instance getter, so they return the same cached objects.
		/// </summary>
		public static MessageSinglePKScoreListNoti getSingleScoreMessage()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getSingleScoreMsg();
		}
		public static List<ClientSinglePKScorePlayerInfo> getSingleScoreFightListHelper()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getSingleScoreFightList();	
		}
		public static List<ClientSingleRoleInfo> getSingleScoreFightMemberListHelper(int charid)
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getSingleScoreFightMemberList(charid);
		}
		public static ClientSinglePKScorePlayerInfo getSingleScoreFightInfoHelper(int charid)
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getSingleScoreFightInfo(charid);
		}
		public static ClientSinglePKScorePlayerInfo getMySingleScoreInfoHelper()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getMySingleScoreInfo();
		}
		#endregion

		#region//熔炼单车赛数据服务
		/// <summary>
		/// Static forwarders for the band score data, working the same way as the single-mode
		/// helpers above.
		/// </summary>
		public static MessagePKScoreListNoti getPkScoreMessage()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getPkScoreMsg();
		}
		public static List<ClientPKScorePlayerInfo> getPkScoreFightListHelper()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getPkScoreFightList();	
		}
		public static List<ClientBandRoleInfo> getPkScoreFightMemberListHelper(int bandID)
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getPkScoreFightMemberList(bandID);
		}
		public static ClientPKScorePlayerInfo getPkScoreFightInfoHelper(int bandID)
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getPkScoreFightInfo(bandID);
		}
		public static ClientPKScorePlayerInfo getMyPKScoreInfoHelper()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getMyPKScoreInfo();
		}
		#endregion
		#region//PK服务
		public MessagePKMatchListNoti getPkMatchMsg()
		{
			return newHistList;
		}
		/// <summary>
		/// Static access to the last match-list message stored by onPkMatchList.
		/// </summary>
		public static MessagePKMatchListNoti getPkMsg()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;	
			return proxy.getPkMatchMsg();
		}
		public static List<ClientPKMatchPlayerInfo> getOthersPKInfoHelper()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getOthersPKInfo();		
		}
		public static List<ClientPKMatchPlayerInfo> getTopPKInfoHelper()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getTopPKInfo();		
		}
		public static ClientPKMatchPlayerInfo getMyPKInfoHelper()
		{
			PkMatchProxy proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
			return proxy.getMyPKInfo();
		}
		/// <summary>
		/// Must run after newHistList is set. playerid is reset to 0 and my_player is copied only
		/// when its playerid equals GameCommonInfo.MY_UID. Fields guarded by a Specified flag are
		/// written only when the server sent them, so absent fields keep their earlier values.
		/// </summary>
		protected void initPKInfoList()
		{
			if(m_myPKInfo == null){
				m_myPKInfo = new ClientPKMatchPlayerInfo();
			}
			m_myPKInfo.playerid = 0;
			ClientPKMatchPlayerInfo playerInfo = newHistList.my_player;
			if(playerInfo.playerid == GameCommonInfo.MY_UID){
				m_myPKInfo.playerid = playerInfo.playerid;
				m_myPKInfo.playertype = playerInfo.playertype;
				m_myPKInfo.rank = playerInfo.rank;
				m_myPKInfo.conwincount = playerInfo.conwincount;
				if(playerInfo.nameSpecified){
					// The displayed name is passed through getServerMergeName together with the
					// player id, not stored as sent.
					m_myPKInfo.name = GameFunction.getServerMergeName(playerInfo.name,playerInfo.playerid);
				}
				if(playerInfo.careerSpecified){
					m_myPKInfo.career = playerInfo.career;
				}
				if(playerInfo.levelSpecified){
					m_myPKInfo.level = playerInfo.level;
				}
				if(playerInfo.viplevelSpecified){
					m_myPKInfo.viplevel = playerInfo.viplevel;
				}
				if(playerInfo.powerSpecified){
					m_myPKInfo.power = playerInfo.power;
				}
				if(playerInfo.histscoreSpecified){
					m_myPKInfo.histscore = playerInfo.histscore;
				}
				if(playerInfo.petidSpecified){
					m_myPKInfo.petid = playerInfo.petid;
				}
				if(playerInfo.weaponidSpecified){
					m_myPKInfo.weaponid = playerInfo.weaponid;
				}
				m_myPKInfo.avatarids.Clear();
				// Avatar ids are cleared first and then copied one by one, so only the current
				// message's avatars remain.
				foreach(int avatarid in playerInfo.avatarids){
					m_myPKInfo.avatarids.Add(avatarid);
				}
			}
			// A zero playerid here means the server's my_player was not the local player. The
			// entry is then built from local role data with playertype 1, rank 9999, a win streak
			// of 0 and a history score of 0.
			if(m_myPKInfo.playerid == 0){
				UnityEngine.Debug.LogError("PK JJC is not my data");
				RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
				m_myPKInfo.playerid = GameCommonInfo.MY_UID;
				m_myPKInfo.playertype = 1;
				m_myPKInfo.rank = 9999;
				m_myPKInfo.conwincount = 0;
				m_myPKInfo.name = roleData.getName();
				m_myPKInfo.career = roleData.getCareer();
				m_myPKInfo.level = roleData.getLevel();
				m_myPKInfo.viplevel = roleData.getVipLevel();
				m_myPKInfo.power = roleData.getPKPower();
				m_myPKInfo.histscore = 0;
				m_myPKInfo.petid = roleData.getFollowPetBaseID();
				m_myPKInfo.weaponid = roleData.getWeaponInfo().weaponid;
				m_myPKInfo.avatarids.Clear();
				foreach(int avatarid in roleData.getAvatarList())
				{
					m_myPKInfo.avatarids.Add(avatarid);
				}
			}
			if(m_topPKInfos == null){
				m_topPKInfos = new List<ClientPKMatchPlayerInfo>();
			}else{
				m_topPKInfos.Clear();
			}
			// Top players are copied in server order and left unsorted, while the other players
			// below are sorted with Compare.
			for(int i=0;i<newHistList.top_players.Count;i++){
				playerInfo = newHistList.top_players[i];
				m_topPKInfos.Add(playerInfo);
			}
			if(m_othersPKInfos == null){
				m_othersPKInfos = new List<ClientPKMatchPlayerInfo>();
			}else{
				m_othersPKInfos.Clear();
			}
			for(int i=0;i<newHistList.players.Count;i++){
				playerInfo = newHistList.players[i];
				m_othersPKInfos.Add(playerInfo);
			}
			m_othersPKInfos.Sort(Compare);
		}
		
		/// <summary>
		/// Descending rank, as in ScoreCompare: ranks 4, 9, 1 become 9, 4, 1.
		/// </summary>
		private int Compare(ClientPKMatchPlayerInfo itemX,ClientPKMatchPlayerInfo itemY)
		{
			if(itemX.rank > itemY.rank){
				return -1;
			}
			return 1;
		}
		
		public List<ClientPKMatchPlayerInfo> getOthersPKInfo()
		{
			return m_othersPKInfos;
		}
		
		public ClientPKMatchPlayerInfo getMyPKInfo()
		{
			return m_myPKInfo;
		}
		
		public List<ClientPKMatchPlayerInfo> getTopPKInfo()
		{
			return  m_topPKInfos;	
		}
		
		public MessagePKMatchListNoti getPkMatchInfo()
		{
			return newHistList;	
		}
		
		/// <summary>
		/// Gives the cached rank, or -1 if there is no my-info object.
		/// </summary>
		public int getMyPkRank()
		{
			if(m_myPKInfo != null)
			{
				return m_myPKInfo.rank;
			}
			return -1;
		}
		#endregion
		/// <summary>
		/// Request ids whose confirmations are handed to processReceiveNeedConformRequest; that
		/// method branches on the same ids.
		/// </summary>
		protected override List<int> interestNeedConformRequestIDs ()
		{
			List<int> returnList = new List<int>();
			returnList.Add(16647);
			returnList.Add(16648);
			returnList.Add(16646);
			returnList.Add(16707);
			return returnList;
		}
		protected override void processReceiveNeedConformRequest (IDomainMessageProtocolRequest request)
		{
			int messageID = request.getMessageID();
			if( messageID == 16647 )
			{
			}
			else if( messageID == 16648 )
			{
				// Shows a guide prompt with common string 681.
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(681), true, PromptDefine.AudioStyle.Common);
			}
			else if( messageID == 16646)
			{
			}
			else if( messageID == 16707)
			{
				// The request body is read as the message built by startSingleScore. When its doit
				// flag was false, listeners are told the single-score run was cancelled.
				MessageStartSinglePKScoreMatch resbody = (request.getRequestBody() as MessageStartSinglePKScoreMatch);
				if( resbody.doit == false )
				{
					this.SendNotification("CANCEL_SINGLE_SCORE_END");
				}
			}
		}
		/// <summary>
		/// Response ids that processReceiveProtocolResponse dispatches; each one must have a branch
		/// there.
		/// </summary>
		protected override List<int> interestProtocolResponseIDs ()
		{
			List<int> returnList = new List<int>();
			returnList.Add(16643);
			returnList.Add(16645);
			returnList.Add(16650);
			returnList.Add(16673);
			returnList.Add(16677);
			returnList.Add(16679);
			returnList.Add(16705);
			returnList.Add(16709);
			returnList.Add(16711);
			return returnList;
		}
		protected override void processReceiveProtocolResponse (IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			// Each branch casts the body to the message type for that id and passes it to its
			// handler, which stores and/or notifies.
			int messageID = response.getMessageID();
			if(messageID == 16643){
				onPkMatchList(response.getResponseBody() as MessagePKMatchListNoti);	
			}else if(messageID == 16650){
				onHistory(response.getResponseBody() as MessagePKMatchInfoNoti);
			}else if(messageID == 16645){
				// Rank list entries are filled from table 119 using the negated player id. As in
				// onPkMatchList, an entry with no config row is left as the server sent it.
				MessagePKMatchRankNoti rankMsg = response.getResponseBody() as MessagePKMatchRankNoti;
				foreach(ClientPKMatchPlayerInfo playerInfo in rankMsg.players){
					// Entries with playertype 1 are sent to listeners exactly as received; only
					// other types are filled from config.
					if(playerInfo.playertype == 1)
					{
					}
					else
					{
						SimulateNPCConfigData 	simulateNPCConfigData	= ConfigDataManagerCenter.getInstance().getData(119,-playerInfo.playerid) as SimulateNPCConfigData;
						if( simulateNPCConfigData == null )
						{
							continue;
						}
						playerInfo.name			= simulateNPCConfigData.getName();
						playerInfo.career		= simulateNPCConfigData.getCareer();
						playerInfo.level		= simulateNPCConfigData.getLevel();
						playerInfo.power 		= simulateNPCConfigData.getPkPower();	
						playerInfo.avatarids.Add(simulateNPCConfigData.getAvatarID());		
						playerInfo.weaponid		= simulateNPCConfigData.getWeaponId();
						playerInfo.petid		= simulateNPCConfigData.getPetID();
					}
				}
				this.SendNotification("PK_MATCH_RANK_NOTI",rankMsg);
			}
			else if(messageID == 16677)
			{
				onPkScoreHistory(response.getResponseBody() as MessagePKScoreMatchInfoNoti);
			}
			else if(messageID == 16673)
			{
				onPkScoreList(response.getResponseBody() as MessagePKScoreListNoti);
			}
			else if(messageID == 16679)
			{
				onPkScoreRank(response.getResponseBody() as MessagePKScoreRankInfoNoti);
			}
			else if(messageID == 16709)
			{
				onSingleScoreHistory(response.getResponseBody() as MessageSinglePKScoreMatchInfoNoti);
			}
			else if(messageID == 16705)
			{
				onSingleScoreList(response.getResponseBody() as MessageSinglePKScoreListNoti);

			}
			else if(messageID == 16711)
			{
				onSingleScoreRank(response.getResponseBody() as MessageSinglePKScoreRankInfoNoti);
			}
		}
		/// <summary>
		/// If my_player is missing, the previous message's my_player is carried over, or an empty
		/// one on the first message, so initSingleInfoList always has an object to compare. The
		/// message is stored before enrichment, so its players are filled in place.
		/// </summary>
		private void onSingleScoreList(MessageSinglePKScoreListNoti msg)
		{
			if(msg.my_player == null)
			{
				msg.my_player = singleScoreMsg != null ? singleScoreMsg.my_player : new ClientSinglePKScorePlayerInfo();
			}
			singleScoreMsg = msg;
			// The remaining award time is written into CD entry 1006 only when the server set it,
			// and that CD entry is then handed to addCDInfo.
			if( msg.award_sendtime_leftSpecified )
			{
				ClientCDInfo cd = AppCC.instance.myPlayerController.getCDInfo(1006);
				if( cd != null )
				{
					cd.lefttime = msg.award_sendtime_left;
				}
				AppCC.instance.myPlayerApplicationController().addCDInfo(cd);
			}
			foreach(ClientSinglePKScorePlayerInfo singleScorePlayer in singleScoreMsg.players)
			{
				if(singleScorePlayer.playertype == 1)
				{
				}
				else
				{
					// Non-player entries use the negated charid as the key into table 272. For
					// example, charid -12 reads row 12. An entry with no row keeps its server
					// data.
					SingleScoreNpcConfigData 	singleScoreNpcConfigData = CDMC.instance.getData(272,-singleScorePlayer.charid) as SingleScoreNpcConfigData;
					if( null == singleScoreNpcConfigData )
					{
						continue;
					}
					singleScorePlayer.name		= singleScoreNpcConfigData.getName();
					// Roles are replaced, not appended, so re-handling the same entry does not
					// duplicate them.
					singleScorePlayer.roles.Clear();
					for( int i=0;i<singleScoreNpcConfigData.getNpcList().Count;++i)
					{
						int id = singleScoreNpcConfigData.getNpcList()[i];
						ClientSingleRoleInfo	roleInfo					= new ClientSingleRoleInfo();
						// Each npc id in the row is looked up in table 267. Ids with no row are
						// skipped, so an entry can end up with fewer roles than its list names.
						// Built roles get playertype 2.
						SimulateNPCConfigData 	simulateNPCConfigData		= ConfigDataManagerCenter.getInstance().getData(267,id) as SimulateNPCConfigData;
						if( null == simulateNPCConfigData )
						{
							continue;	
						}
						roleInfo.playertype		= 2;
						roleInfo.charid			= simulateNPCConfigData.getId();
						roleInfo.pkpower 		= simulateNPCConfigData.getPkPower();	
						roleInfo.career			= simulateNPCConfigData.getCareer();
						roleInfo.level			= simulateNPCConfigData.getLevel();
						roleInfo.name           = simulateNPCConfigData.getName();
						singleScorePlayer.roles.Add(roleInfo);
					}
				}
			}
			// init runs after enrichment so the cached fight list holds the filled entries. The
			// notification comes last so listeners read the rebuilt caches.
			initSingleInfoList();
			SendNotification("SINGLE_SCORE_LIST_NOTI");
		}
		/// <summary>
		/// Must run after singleScoreMsg is set. charid is reset to 0 and my_player is copied only
		/// when its charid equals GameCommonInfo.MY_UID. A mismatch leaves charid 0 and no fallback
		/// is built, unlike initPKInfoList.
		/// </summary>
		protected void initSingleInfoList()
		{
			if(m_singleScoreMyInfo == null)
			{
				m_singleScoreMyInfo = new ClientSinglePKScorePlayerInfo();
			}
			m_singleScoreMyInfo.charid = 0;
			ClientSinglePKScorePlayerInfo myPlayerInfo = singleScoreMsg.my_player;
			int myid;
			myid = GameCommonInfo.MY_UID;
			if( myPlayerInfo.charid == myid )
			{
				m_singleScoreMyInfo.charid = myPlayerInfo.charid;
				m_singleScoreMyInfo.playertype = myPlayerInfo.playertype;
				m_singleScoreMyInfo.score = myPlayerInfo.score;
				m_singleScoreMyInfo.conwincount = myPlayerInfo.conwincount;
				m_singleScoreMyInfo.rank = myPlayerInfo.rank;
				m_singleScoreMyInfo.roles.Clear();
				m_singleScoreMyInfo.roles.AddRange(myPlayerInfo.roles);
				// These three counters are written only when flagged as sent, so missing values
				// keep what was cached before.
				if( myPlayerInfo.totalfightcountSpecified)
				{
					m_singleScoreMyInfo.totalfightcount = myPlayerInfo.totalfightcount;
				}
				if( myPlayerInfo.wincountSpecified) 
				{
					m_singleScoreMyInfo.wincount = myPlayerInfo.wincount;
				}
				if( myPlayerInfo.bestscoreSpecified )
				{
					m_singleScoreMyInfo.bestscore = myPlayerInfo.bestscore;
				}
			}
			if(m_singleScoreFightList == null)
			{
				m_singleScoreFightList = new List<ClientSinglePKScorePlayerInfo>();
			}
			else
			{
				m_singleScoreFightList.Clear();
			}
			m_singleScoreFightList.AddRange(singleScoreMsg.players);
			m_singleScoreFightList.Sort(SingleCompare);
		}
		/// <summary>
		/// History entries are forwarded to listeners as they are and not cached.
		/// </summary>
		private void onSingleScoreHistory(MessageSinglePKScoreMatchInfoNoti msg)
		{
			this.SendNotification("SINGLE_SCORE_HISTORY_NOTI",msg.infos);
		}
		private void onSingleScoreRank(MessageSinglePKScoreRankInfoNoti msg)
		{
			// Uses the same table 272 and table 267 enrichment as onSingleScoreList, but the
			// players go out only in the notification and nothing is cached.
			foreach(ClientSinglePKScorePlayerInfo singleScorePlayer in msg.players)
			{
				if(singleScorePlayer.playertype == 1)
				{
				}
				else
				{
					SingleScoreNpcConfigData 	singleScoreNpcConfigData = CDMC.instance.getData(272,-singleScorePlayer.charid) as SingleScoreNpcConfigData;
					if( null == singleScoreNpcConfigData )
					{
						continue;	
					}
					singleScorePlayer.name		= singleScoreNpcConfigData.getName();
					singleScorePlayer.roles.Clear();
					for( int i=0;i<singleScoreNpcConfigData.getNpcList().Count;++i)
					{
						int id = singleScoreNpcConfigData.getNpcList()[i];
						ClientSingleRoleInfo	roleInfo					= new ClientSingleRoleInfo();
						SimulateNPCConfigData 	simulateNPCConfigData		= ConfigDataManagerCenter.getInstance().getData(267,id) as SimulateNPCConfigData;
						if( null == simulateNPCConfigData )
						{
							continue;	
						}
						roleInfo.playertype		= 2;
						roleInfo.charid			= simulateNPCConfigData.getId();
						roleInfo.pkpower 		= simulateNPCConfigData.getPkPower();	
						roleInfo.career			= simulateNPCConfigData.getCareer();
						roleInfo.level			= simulateNPCConfigData.getLevel();
						roleInfo.name			= simulateNPCConfigData.getName();
						singleScorePlayer.roles.Add(roleInfo);
					}
				}
			}
			this.SendNotification("SINGLE_SCORE_RANK_NOTI",msg.players);
		}
		/// <summary>
		/// Band rank entries that are not players are filled from table 268, keyed by the negated
		/// band id, with the members from table 267. The result is sent out without being cached.
		/// </summary>
		private void onPkScoreRank(MessagePKScoreRankInfoNoti msg)
		{
			foreach(ClientPKScorePlayerInfo pkScorePlayer in msg.players)
			{
				if(pkScorePlayer.playertype == 1)
				{
				}
				else
				{
					PkScoreBandNpcConfigData 	pkScoreBandNpcConfigData= ConfigDataManagerCenter.getInstance().getData(268,-pkScorePlayer.bandid) as PkScoreBandNpcConfigData;
					if( null== pkScoreBandNpcConfigData )
					{
						continue;	
					}
					pkScorePlayer.name		= pkScoreBandNpcConfigData.getName();
					pkScorePlayer.roles.Clear();
					for( int i=0;i<pkScoreBandNpcConfigData.getNpcList().Count;++i)
					{
						int id = pkScoreBandNpcConfigData.getNpcList()[i];
						ClientBandRoleInfo	roleInfo					= new ClientBandRoleInfo();
						SimulateNPCConfigData 	simulateNPCConfigData		= ConfigDataManagerCenter.getInstance().getData(267,id) as SimulateNPCConfigData;
						if( null== simulateNPCConfigData )
						{
							continue;	
						}
						roleInfo.playertype		= 2;
						roleInfo.charid			= simulateNPCConfigData.getId();
						roleInfo.pkpower 		= simulateNPCConfigData.getPkPower();	
						roleInfo.career			= simulateNPCConfigData.getCareer();
						roleInfo.level			= simulateNPCConfigData.getLevel();
						roleInfo.name           = simulateNPCConfigData.getName();
						pkScorePlayer.roles.Add(roleInfo);
					}
				}
			}
			this.SendNotification("PK_SCORE_RANK_NOTI",msg.players);
		}
		private void onPkScoreHistory(MessagePKScoreMatchInfoNoti msg)
		{
			this.SendNotification("PK_SCORE_HISTORY_NOTI",msg.infos);
		}
		/// <summary>
		/// Same flow as onSingleScoreList for the band mode: carry over a missing my_player, store
		/// the message, fill non-player bands from tables 268 and 267, rebuild the caches with
		/// initScoreInfoList, then notify.
		/// </summary>
		private void onPkScoreList(MessagePKScoreListNoti msg)
		{
			if(msg.my_player == null)
			{
				msg.my_player = pkScoreMsg != null ? pkScoreMsg.my_player : new ClientPKScorePlayerInfo();
			}
			pkScoreMsg = msg;
			foreach(ClientPKScorePlayerInfo pkScorePlayer in pkScoreMsg.players)
			{
				if(pkScorePlayer.playertype == 1)
				{
				}
				else
				{
					PkScoreBandNpcConfigData 	pkScoreBandNpcConfigData	= ConfigDataManagerCenter.getInstance().getData(268,-pkScorePlayer.bandid) as PkScoreBandNpcConfigData;
					if( null 					== pkScoreBandNpcConfigData )
					{
						continue;	
					}
					pkScorePlayer.name			= pkScoreBandNpcConfigData.getName();
					pkScorePlayer.roles.Clear();
					for( int i=0;i<pkScoreBandNpcConfigData.getNpcList().Count;++i)
					{
						int id = pkScoreBandNpcConfigData.getNpcList()[i];
						ClientBandRoleInfo	roleInfo					= new ClientBandRoleInfo();
						SimulateNPCConfigData 	simulateNPCConfigData	= ConfigDataManagerCenter.getInstance().getData(267,id) as SimulateNPCConfigData;
						if( null == simulateNPCConfigData )
						{
							continue;	
						}
						roleInfo.playertype		= 2;
						roleInfo.charid			= simulateNPCConfigData.getId();
						roleInfo.pkpower 		= simulateNPCConfigData.getPkPower();	
						roleInfo.career			= simulateNPCConfigData.getCareer();
						roleInfo.level			= simulateNPCConfigData.getLevel();
						roleInfo.name			= simulateNPCConfigData.getName();
						pkScorePlayer.roles.Add(roleInfo);
					}
				}
			}
			initScoreInfoList();
			SendNotification("PK_SCORE_LIST_NOTI");
		}
		private void onHistory(MessagePKMatchInfoNoti msg)
		{
			this.SendNotification("PK_MATCH_HISTORY_NOTI",msg.infos);
		}
		/// <summary>
		/// Works out isChange, which is sent with the notification. It is true for the first
		/// message, when any incoming top player is new or has a different rank from before, or
		/// when my rank differs. The comparison runs before the message is stored and enriched, so
		/// it reads the previous message.
		/// </summary>
		private void onPkMatchList(MessagePKMatchListNoti msg)
		{
			bool isChange = false;
			if(newHistList == null)
			{
				isChange = true;
			}
			else
			{
				// The loop stops at the first change, so top players after that point are not
				// renamed by getServerMergeName here.
				foreach(ClientPKMatchPlayerInfo playerInfo in msg.top_players){
					bool isExisted = false;
					playerInfo.name = GameFunction.getServerMergeName(playerInfo.name,playerInfo.playerid);
					foreach(ClientPKMatchPlayerInfo pinfo in newHistList.top_players){
						if(playerInfo.playerid == pinfo.playerid){
							isExisted = true;
							if(playerInfo.rank != pinfo.rank){
								isChange = true;	
								break;
							}
						}
					}
					if(!isExisted){
						isChange = true;			
					}
					
					if(isChange){
						break;
					}
				}
			}
			// Missing parts are taken from the previous message before the rank check below, which
			// reads msg.my_player.
			if(msg.my_player == null)
			{
				msg.my_player = newHistList != null ? newHistList.my_player : new ClientPKMatchPlayerInfo();
			}
			// An empty top list is treated as unchanged, and the previous top players are copied
			// into the new message.
			if(msg.top_players.Count == 0 && newHistList != null)
			{
				msg.top_players.AddRange(newHistList.top_players);
			}
			// newHistList cannot be null on this path, because isChange was set true whenever it
			// was.
			if(!isChange)
			{
				if(msg.my_player.rank != newHistList.my_player.rank)
				{
					isChange = true;
				}
			}
			
			// From here on the new message is the stored one; enrichment and initPKInfoList work
			// on it in place.
			newHistList = msg;
			foreach(ClientPKMatchPlayerInfo playerInfo in newHistList.players){
				if(playerInfo.playertype == 1)
				{
				}
				else
				{
					SimulateNPCConfigData 	simulateNPCConfigData	= ConfigDataManagerCenter.getInstance().getData(119,-playerInfo.playerid) as SimulateNPCConfigData;
					if( simulateNPCConfigData == null )
					{
						continue;
					}
					
					playerInfo.name			= simulateNPCConfigData.getName();
					playerInfo.career		= simulateNPCConfigData.getCareer();
					playerInfo.level		= simulateNPCConfigData.getLevel();
					playerInfo.power 		= simulateNPCConfigData.getPkPower();	
					// The config avatar is appended to whatever avatar ids the entry already has.
					playerInfo.avatarids.Add(simulateNPCConfigData.getAvatarID());		
					playerInfo.weaponid		= simulateNPCConfigData.getWeaponId();
					playerInfo.petid		= simulateNPCConfigData.getPetID();
				}
			}
			// Top players get the same table 119 fill as the fight list, including any carried
			// over from the previous message.
			foreach(ClientPKMatchPlayerInfo playerInfo in newHistList.top_players){
				if(playerInfo.playertype == 1)
				{
				}
				else
				{
					SimulateNPCConfigData 	simulateNPCConfigData	= ConfigDataManagerCenter.getInstance().getData(119,-playerInfo.playerid) as SimulateNPCConfigData;
					if( simulateNPCConfigData == null )
					{
						continue;
					}
					
					playerInfo.name			= simulateNPCConfigData.getName();
					playerInfo.career		= simulateNPCConfigData.getCareer();
					playerInfo.level		= simulateNPCConfigData.getLevel();
					playerInfo.power 		= simulateNPCConfigData.getPkPower();
					playerInfo.avatarids.Add(simulateNPCConfigData.getAvatarID());		
					playerInfo.weaponid		= simulateNPCConfigData.getWeaponId();
					playerInfo.petid		= simulateNPCConfigData.getPetID();
				}
			}
			// Caches are rebuilt before the notification so listeners receiving isChange see the
			// new lists.
			initPKInfoList();
			SendNotification("PK_MATCH_FIGHT_LIST_NOTI",isChange);
		}
		/// <summary>
		/// The send methods below only build and send a request; their replies reach the state
		/// above through processReceiveProtocolResponse.
		/// </summary>
		public void getSingleScoreList()
		{
			MessageGetSinglePKScoreList msg			= new MessageGetSinglePKScoreList();
			sendMessage(msg.id, msg);
		}
		public void getSingleScoreHistory()
		{
			MessageGetSinglePKScoreMatchInfoRequest msg = new MessageGetSinglePKScoreMatchInfoRequest();
			// History is requested for the local player's id.
			msg.charid = GameCommonInfo.MY_UID;
			sendMessage(msg.id, msg);
			
		}
		public void getSingleScoreRank()
		{
			MessageGetSinglePKScoreRankInfoRequest msg = new MessageGetSinglePKScoreRankInfoRequest();
			sendMessage(msg.id, msg);
		}
		public void continueSingleScore()
		{
			MessageStartSinglePKScoreFight msg = new MessageStartSinglePKScoreFight();
			sendMessage(msg.id, msg);
		}
		/// <summary>
		/// The doit flag set here is read back in processReceiveNeedConformRequest for id 16707,
		/// where false raises the cancel notification.
		/// </summary>
		public void startSingleScore(bool isStart)
		{
			MessageStartSinglePKScoreMatch msg = new MessageStartSinglePKScoreMatch();
			msg.doit = isStart;
			sendMessage(msg.id, msg);
		}
		public void buySingleScore()
		{
			MessageBuySinglePKScoreTimes msg = new MessageBuySinglePKScoreTimes();
			sendMessage(msg.id, msg);
		}
		////发送-RongLianChe-熔炼车
		public void getPkScoreList()
		{
			MessageGetPKScoreList msg = new MessageGetPKScoreList();
			sendMessage(msg.id, msg);
		}
		public void getPkScoreHistory()
		{
			MessageGetPKScoreMatchInfoRequest msg = new MessageGetPKScoreMatchInfoRequest();
			// Band history is requested for the local role's current band id.
			msg.bandid = AppCC.instance.myPlayerController.getRoleData().getBandID();
			sendMessage(msg.id, msg);
		}
		public void refreshPkScore()
		{
			MessageRefreshPKScoreListRequest msg = new MessageRefreshPKScoreListRequest();
			sendMessage(msg.id, msg);
		}
		public void startPkScore(int bandid)
		{
			MessageStartPKScoreRequest msg = new MessageStartPKScoreRequest();
			msg.bandid = bandid;
			sendMessage(msg.id, msg);
		}
		public void getPkScoreRank()
		{
			MessageGetPKScoreRankInfoRequest msg = new MessageGetPKScoreRankInfoRequest();
			sendMessage(msg.id, msg);
		}
		public void buyPkScoreTimes()
		{
			MessageBuyPKScoreTimes msg = new MessageBuyPKScoreTimes();
			sendMessage(msg.id, msg);
		}
		#region//发送PK服务
		/// <summary>
		/// Also called from processErrorCode to reload the list after its first listed error.
		/// </summary>
		public void getPkMatchList()
		{
			MessageGetPKMatchList msg = new MessageGetPKMatchList();
			sendMessage(msg.id, msg);
		}
		public void refreshPkMatchList()
		{
			MessageRefreshPKMatchListRequest msg = new MessageRefreshPKMatchListRequest();
			sendMessage(msg.id, msg);
		}

		public void getPkHistory()
		{
			MessageGetPKMatchInfoRequest msg = new MessageGetPKMatchInfoRequest();
			msg.charid = GameCommonInfo.MY_UID;
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// The rank type is passed through unchanged; the reply is handled in the 16645 branch.
		/// </summary>
		public void getPkMatchRankList(int type)
		{
			MessageGetPKMatchRank msg = new MessageGetPKMatchRank();
			msg.rankType = type;
			sendMessage(msg.id, msg);
		}

		public void buyPkTimes()
		{
			MessageBuyPKTimes msg = new MessageBuyPKTimes();
			sendMessage(msg.id, msg);
		}
		//发送应战
		public void startPk(MessageStartPKRequest req)
		{
			sendMessage(req.id, req);
		}
		//发送在应战的时候退出
		public void endPk(MessageEndPKRequest req)
		{
			sendMessage(req.id, req);
		}
		#endregion
		//	内部接口 每日刷新
		public void onSkipDay()
		{
			// The single-score list is re-requested only when system 195 is open for the player.
			bool isOpen = AppCC.instance.myPlayerController.isSysOpen(195);
			if( isOpen )
			{
				getSingleScoreList();
			}
		}
		
		public override void doResetModel ()
		{
			
		}
	}
}
