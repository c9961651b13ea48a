/*
 * Caches tower data from the server: per-layer records keyed by copy ID, the base tower info, the
 * rank list and the player's own rank, and a saved score for the current copy. Decision helpers
 * compare base-info layers with tower-copy config. The compute methods each read one score part
 * from role-level, VIP or tower-copy config. addNewTowerInfo must run before canOneKeyClimb,
 * canUseSeZi, getCurFloorState or getWeekHistoryScore, because these read the base info without a
 * null check.
 */
using System.Collections.Generic;
using com.bridano.v2.tower;

namespace CyviDor
{
	/// <summary>
	/// Tower application controller. 锁妖塔线程
	/// </summary>
	public class TowerApplicationController : IApplicationController, ITowerApplicationController
	{
		protected List<ClientTowerInfo> m_NewTowerList; //全部塔层信息
		protected MessageTowerInfoNoti m_NewTowerBaseInfo;//最基本的信息
		
		protected List<ClientTowerRankInfo> m_NewTowerRankList;
		protected ClientTowerRankInfo m_MyRank;//排名
		
		protected int m_oldScore; //当前塔层的积分
 		
		public TowerApplicationController()
		{
		}

		#region IApplicationController Members
		public bool doInitialize()
		{
			m_NewTowerList= new List<ClientTowerInfo>();
			m_NewTowerRankList = new List<ClientTowerRankInfo>();
			return true;
		}

		public void doResetController()
		{
			// Recreates both lists but keeps the base info, the own rank and the saved score.
			this.doInitialize();
		}
		
		#endregion
		
		#region ITowerApplicationController Members

		public void addNewTowerList(List<ClientTowerInfo> infos)
		{
			foreach(ClientTowerInfo info in infos){
				
				//根据层数获得 副本id
				TowerCopyConfigData configData = ConfigDataManagerCenter.getTowerCopyConfigDataByLayer(info.layer);
				// The server copyid is replaced with the one config maps this layer to, and that
				// ID is the merge key. A matching record is updated in place; otherwise the
				// incoming object itself is appended.
				info.copyid = configData.getID();
				
				ClientTowerInfo tInfo = this.getNewTowerInfoBy(info.copyid);
				if(tInfo != null ){
					tInfo.layer = info.layer;
					tInfo.hist_score = info.hist_score;
					tInfo.hist_tensecpass = info.hist_tensecpass;
					tInfo.hist_conhit = info.hist_conhit;
					tInfo.hist_nothited = info.hist_nothited;
					tInfo.copyid = info.copyid;
				}else{
					m_NewTowerList.Add(info);
				}
			}
		}
		
		
		public ClientTowerInfo getNewTowerInfoBy(int copyID)
		{
			// Linear search: the first match wins, and null is returned when there is none.
			foreach(ClientTowerInfo info in m_NewTowerList){
				if(info.copyid == copyID){
					return info;	
				}
			}
			return null;
		}
		
		public void addNewTowerInfo(MessageTowerInfoNoti info)
		{
			m_NewTowerBaseInfo = info;
		}
		public MessageTowerInfoNoti getNewTowerInfo()
		{
			return m_NewTowerBaseInfo;
		}
		
		//一键扫荡
		public bool canOneKeyClimb()
		{
			LimitInfo info = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_NewTowerPassHistMaxLayerTims);
			// Any recorded use of the daily limit blocks one-key climbing, and so does a history
			// max layer of 0.
			if(info.doneCount > 0){
				return false;
			}
			
			int todayMaxLayer = m_NewTowerBaseInfo.today_avaible_maxlayer;
			int newMaxLayer = todayMaxLayer;
			int histMaxLayer = m_NewTowerBaseInfo.hist_maxlayer; 
			if(histMaxLayer == 0){
				return false;
			}
			
			// The config row for the history max layer gives a threshold, and one-key climbing is
			// allowed only while today's max layer is below it. Example: with threshold 20, today
			// 12 gives true and today 20 gives false.
			TowerCopyConfigData configData = ConfigDataManagerCenter.getTowerCopyConfigDataByLayer(histMaxLayer);
			int floor = configData.getOneKeyFloor();
			if(newMaxLayer < floor ){
				return true;
			}
			return false;
		}
		
		//骰子符号
		public bool canUseSeZi()
		{
			// Any positive can_use_se_zi allows it; zero or a negative value does not.
			int cansezi = m_NewTowerBaseInfo.can_use_se_zi;
			if(cansezi > 0){
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 根据副本ID以及 最大层数判断该副本的状态 
		/// （1、已通过， 2、刚通过， 0、未通过）
		/// </summary>
		/// <param name="copyID"></param>
		/// <returns></returns>
		public int getCurFloorState(int copyID)
		{
			// A negative today_avaible_maxlayer marks every copy as passed. Otherwise the copy's
			// config layer is compared with it. Example with today's max at 5: layer 5 gives 2,
			// layer 3 gives 1 and layer 7 gives 0.
			int layer = m_NewTowerBaseInfo.today_avaible_maxlayer;
			if(layer < 0){
				return 1; //已通过
			}
			
			TowerCopyConfigData configData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_TOWER_COPY, copyID) as TowerCopyConfigData;
			int curLayer = configData.getLayer();
			if(curLayer == layer){
				return 2; //刚通过
			}else if(curLayer < layer){
				return 1; //已通过
			}else{
				return 0; //未通过
			}
		}
		
		public int getWeekHistoryScore()
		{
			return m_NewTowerBaseInfo.hist_maxscore;
		}
		
		public void addNewTowerRankList(List<ClientTowerRankInfo> infos)
		{
			// Stores the caller's list by reference, and getCharRankBy searches that same list.
			m_NewTowerRankList = infos;
		}
		
		public List<ClientTowerRankInfo> getNewTowerRankList() 
		{
			return m_NewTowerRankList;
		}
		
		public ClientTowerRankInfo getCharRankBy(int charid)
		{
			foreach(ClientTowerRankInfo info in m_NewTowerRankList){
				if(info.charid == charid){
					return info;
				}
			}
			return null;
		}
		
		public void addMyRank(ClientTowerRankInfo rank)
		{
			m_MyRank = rank;
		}
		
		public ClientTowerRankInfo getMyRank()
		{
			return m_MyRank;
		}
		
		public void setCopyOldScore(int copyid)
		{
			ClientTowerInfo info =this.getNewTowerInfoBy(copyid);
			if(info != null){
				// Takes a snapshot of the copy's hist_score, or 0 when the copy is unknown, for
				// getCopyOldScore to return later.
				m_oldScore = info.hist_score;
			}else{
				m_oldScore = 0;
			}
		}
		
		public int getCopyOldScore()
		{
			return m_oldScore;
		}
		
		/// <summary>
		/// 计算等级得分
		/// </summary>
		/// <returns>The level score.</returns>
		/// <param name="level">Level.</param>
		public int computeLevelScore(int level)
		{
			RoleLevelConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_ROLE_LEVEL,level) as RoleLevelConfigData;
			// The value comes straight from the role-level config row for this level.
			return data.getTowerAdd();
		}
		/// <summary>
		/// 通关时间得分
		/// </summary>
		/// <returns>The time score.</returns>
		/// <param name="usetime">Usetime.</param>
		/// <param name="copyid">Copyid.</param>
		public int computeTimeScore(int usetime,int copyid)
		{
			TowerCopyConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_TOWER_COPY,copyid) as TowerCopyConfigData;
			int fulltime = data.getFullTime();
			
			// Only time beyond the full time costs points, and the result never goes below 0.
			// Example: full time 60, time used 75, full-time score 100 and deduction 2 give 100 -
			// 15*2 = 70. Time used 40 gives 100, and time used 200 gives 0.
			int offtime = usetime - fulltime;
			if(offtime < 0){
				offtime = 0;
			}
			
			int score = data.getFullTimeScore() - offtime * data.getDesScore();
			if(score < 0){
				score = 0;
			}
			return score;
		}

		/// <summary>
		/// vip得分
		/// </summary>
		/// <returns>The vip score.</returns>
		/// <param name="vip">Vip.</param>
		public int computeVipScore(int vip)
		{
			VipConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_VIP,vip) as VipConfigData;
			// The cast to int drops any fraction of the config value.
			return (int)data.getTowerAddPoint();
		}

		/// <summary>
		/// 基础得分
		/// </summary>
		/// <returns>The base score.</returns>
		/// <param name="copyid">Copyid.</param>
		public int computeBaseScore(int copyid)
		{
			TowerCopyConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_TOWER_COPY,copyid) as TowerCopyConfigData;
			return data.getBaseScore();	
		}
		
		/// <summary>
		/// 达10连击得分
		/// </summary>
		/// <returns>达10连击得到的积分</returns>
		/// <param name="copyid">Copyid.</param>
		public int computeAchieveTenScore(int copyid)
		{
			TowerCopyConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_TOWER_COPY,copyid) as TowerCopyConfigData;
			return data.getAddTenPoint();
		}
		
		/// <summary>
		/// 连续命中加分
		/// </summary>
		/// <returns>连续命中得到的积分</returns>
		/// <param name="copyid">Copyid.</param>
		public int computeAchieveHitScore(int copyid)
		{
			TowerCopyConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_TOWER_COPY,copyid) as TowerCopyConfigData;
			return data.getAddHitPoint();
		}
		
		/// <summary>
		/// 不被击中加分
		/// </summary>
		/// <returns> 不被击中得到的积分</returns>
		/// <param name="copyid">Copyid.</param>
		public int computeAchieveBeHitScore(int copyid)
		{
			TowerCopyConfigData data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CONFIG_TOWER_COPY,copyid) as TowerCopyConfigData;
			return data.getAddNotBeHitPoint();
		}
		
		#endregion
	}
}
