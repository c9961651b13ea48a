/*
 * Sends requests for the tower feature and turns the server's replies and pushes into
 * notifications. History, latest info and the rank list are stored in towerController before their
 * notification is sent. The player's own rank is kept in myRankNoti instead. Four fetch flags act
 * as a request cache: once a get method has sent its request, later calls only re-send the
 * matching notification. skipDay and doResetModel clear the flags so the next call goes to the
 * server again. Confirmed request 12807 is handled separately from the push IDs.
 */
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
	public class TowerProxy : BaseKeepConnectionProxy
	{
		/// <summary>
		/// The four flags pair with getTowerHistory, getNewTowerInfo, getTowerRankList and
		/// getMyTowerRank in that order; each is set when its request is sent and cleared only by
		/// skipDay or doResetModel.
		/// </summary>
		private bool m_bFetchHistory = false;
		private bool m_bFetchNewTower = false;
		private bool m_bFetchRankList = false;
		private bool m_bFetchMyRank = false;
		/// <summary>
		/// Holds the last 12815 push body; it is null until the first push arrives, and neither
		/// skipDay nor doResetModel clears it.
		/// </summary>
		private com.bridano.v2.tower.MessageTowerPlayerRankNoti myRankNoti = null;

		public TowerProxy() : base("TOWER_PROXY")
		{
			
		}
		
		// 需要重发
		protected override List<int> interestNeedConformRequestIDs()
		{
			List<int> toReturn = new List<int>();
			// 12807 is the only confirmed request ID, and processReceiveNeedConformRequest has a
			// branch only for it, so an ID added here needs a branch there too.
			toReturn.Add(12807);
			return toReturn;
		}
		
		protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
		{
			int requestId = request.getMessageID();
			
			if(requestId == 12807)
			{
				SendNotification(ApplicationNotificationCenter.TOWER_ONE_KEY_PASS_END);
			}
		}

		protected override List<int> interestErrorCodes()
		{
			List<int> toReturn = new List<int>();
			return toReturn;
		}
		
		protected override List<int> interestProtocolResponseIDs()
		{
			List<int> toReturn = new List<int>();
			// Only IDs listed here reach processReceiveProtocolResponse; a listed ID with no
			// branch there is received and nothing is done with it.
			toReturn.Add(12803);
			toReturn.Add(12801);
			toReturn.Add(12813);
			toReturn.Add(12815);
			toReturn.Add(12805);
			toReturn.Add(12808);
			return toReturn;
		}
		
		protected override void processReceiveProtocolResponse (IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			int responseId = response.getMessageID();
			// 12803, 12801 and 12813 store their data in towerController before notifying, so
			// listeners can read it; 12815 keeps the body in myRankNoti, and 12805 and 12808 only
			// forward theirs.
			if (responseId == 12803)
			{
				com.bridano.v2.tower.MessageTowerHistoricalInfoNoti msg = response.getResponseBody() as com.bridano.v2.tower.MessageTowerHistoricalInfoNoti;
				
				ApplicationControllerCenter.getInstance().towerController.addNewTowerList(msg.towerinfos);
				
				SendNotification(ApplicationNotificationCenter.TOWER_HISTORY_NOTI);
			}else if(responseId == 12801)
			{
				// 获取最新的闯塔信息
				com.bridano.v2.tower.MessageTowerInfoNoti msg = response.getResponseBody() as com.bridano.v2.tower.MessageTowerInfoNoti;
				
				ApplicationControllerCenter.getInstance().towerController.addNewTowerInfo(msg);
				
				SendNotification(ApplicationNotificationCenter.NEW_TOWER_INFO_NOTI);
			}else if(responseId == 12813)
			{
				// 获取排行榜
				com.bridano.v2.tower.MessageNewTowerRankListNoti msg = response.getResponseBody() as com.bridano.v2.tower.MessageNewTowerRankListNoti;
				
				ApplicationControllerCenter.instance.towerController.addNewTowerRankList(msg.rankinfos);
				
				SendNotification(ApplicationNotificationCenter.TOWER_RANK_NOTI);
			}else if(responseId == 12815)
			{
				// 获取玩家排行
				myRankNoti = response.getResponseBody() as com.bridano.v2.tower.MessageTowerPlayerRankNoti;

				// The same myRankNoti object is what getMyTowerRank re-sends on cached calls, so
				// both paths hand listeners the latest push.
				SendNotification(ApplicationNotificationCenter.CHAR_TOWER_RANK_NOTI, myRankNoti);
			}else if(responseId == 12805)
			{
				// 闯塔掷骰子通知
				com.bridano.v2.tower.MessageGambleNoti msg = response.getResponseBody() as com.bridano.v2.tower.MessageGambleNoti;

				// Only the step count from the push is forwarded; confirmMoveOn later sends a
				// chosen step count back.
				SendNotification(ApplicationNotificationCenter.TOWER_SE_ZI_NOTI, msg.move_step);
			}
			else if(responseId == 12808)
			{
				// 闯塔个人达到的连续层数最大值
				com.bridano.v2.tower.MessagePassContinueLayerNoti msg = response.getResponseBody() as com.bridano.v2.tower.MessagePassContinueLayerNoti;
				
				SendNotification(ApplicationNotificationCenter.TOWER_LAYER_AWARD_NOTI, msg);
			}
		}
		
		/// <summary>
		/// 获取闯塔历史信息
		/// </summary>
		public void getTowerHistory()
		{
			// Unlike TaskProxy, these flags are set when the request is sent, not when data
			// arrives, so a repeat call before the reply arrives just re-sends the notification
			// without any data.
			if(m_bFetchHistory)
			{
				SendNotification(ApplicationNotificationCenter.TOWER_HISTORY_NOTI);
				return;
			}
			
			m_bFetchHistory = true;
			
			com.bridano.v2.tower.MessageGetTowerHistoricalInfo msg = new com.bridano.v2.tower.MessageGetTowerHistoricalInfo();
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 获取最新闯塔信息
		/// </summary>
		public void getNewTowerInfo()
		{
			if(m_bFetchNewTower)
			{
				SendNotification(ApplicationNotificationCenter.NEW_TOWER_INFO_NOTI);
				return;
			}
			
			m_bFetchNewTower = true;
			
			com.bridano.v2.tower.MessageGetTowerInfo msg = new com.bridano.v2.tower.MessageGetTowerInfo();
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 闯塔掷骰子
		/// </summary>
		public void towerSeZi()
		{
			// Dice and one-key pass requests have no fetch flag, so every call sends a new
			// request.
			com.bridano.v2.tower.MessageGambleRequest msg = new com.bridano.v2.tower.MessageGambleRequest();
			sendMessage(msg.id, msg);
		}

		/// <summary>
		/// 闯塔一键七层
		/// </summary>
		public void oneKeyPass()
		{
			com.bridano.v2.tower.MessagePassHistMaxLayerRequest msg = new com.bridano.v2.tower.MessagePassHistMaxLayerRequest();
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 请求闯塔的排行榜
		/// </summary>
		public void getTowerRankList()
		{
			if(m_bFetchRankList)
			{
				SendNotification(ApplicationNotificationCenter.TOWER_RANK_NOTI);
				return;
			}
			
			m_bFetchRankList = true;

			com.bridano.v2.tower.MessageGetTowerRankList msg = new com.bridano.v2.tower.MessageGetTowerRankList();
			msg.start=0;
			// Only the first 100 ranks are requested, starting at index 0.
			msg.count=100;
			
			sendMessage(msg.id, msg);
		}

		/// <summary>
		/// 请求自己的闯塔排行榜
		/// </summary>
		public void getMyTowerRank()
		{
			if(m_bFetchMyRank)
			{
				// Until the 12815 reply arrives this sends a null myRankNoti.
				SendNotification(ApplicationNotificationCenter.CHAR_TOWER_RANK_NOTI, myRankNoti);
				return;
			}
			
			m_bFetchMyRank = true;
			
			com.bridano.v2.tower.MessageTowerGetPlayerRank msg = new com.bridano.v2.tower.MessageTowerGetPlayerRank();
			// The rank is requested for the local player's own ID, not for an ID passed in.
			msg.charid = GameCommonInfo.MY_UID;
			
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// Sends the chosen step count back after a dice result.
		/// </summary>
		public void confirmMoveOn(int way)
		{
			com.bridano.v2.tower.MessageConfirmMoveOnReq msg = new com.bridano.v2.tower.MessageConfirmMoveOnReq();
			msg.move_step = way;
			
			sendMessage(msg.id, msg);	
		}
		
		/// <summary>
		/// 跨天重新请求
		/// </summary>
		public void skipDay()
		{
			// Only the cache flags are cleared; the controller's tower data is left as it is and
			// gets refreshed when the next request comes back.
			m_bFetchHistory = false;
			m_bFetchNewTower = false;
			m_bFetchRankList = false;
			m_bFetchMyRank = false;
		}

        /// <summary>
        /// 重置数据
        /// </summary>
        public override void doResetModel()
        {
            // Same flag reset as skipDay; towerController data and myRankNoti stay as they are.
            m_bFetchHistory = false;
            m_bFetchNewTower = false;
            m_bFetchRankList = false;
            m_bFetchMyRank = false;
        }
	}
}
