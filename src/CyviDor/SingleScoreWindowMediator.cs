/*
 * Mediator for a popup with an award panel and a history panel, plus the wrappers behind them. The
 * OPEN notifications set m_index, then either show the window through GameFunction.showMediator
 * or, when it is already visible, reset the view and call initData directly. initData fills the
 * award panel's rank list at once but only requests history with GET_SINGLE_SCORE_HISTORY_DO; that
 * list is filled when SINGLE_SCORE_HISTORY_NOTI arrives. The award wrapper has a rank tab and a
 * level tab, each built on first view and reusing grid items across refills.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using com.bridano.v2.pkmatch;
using com.bridano.v2;

namespace CyviDor {
    
    public class SingleScoreWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
		private SingleScoreWindowView m_view;
		
		/// <summary>
		/// Panel currently wanted, INDEX_AWARD or INDEX_HISTORY, and also the queue id given to
		/// playTweenerQueue; at 0 initData fills nothing and plays queue 0.
		/// </summary>
		protected int  m_index;
		public static int INDEX_AWARD = 3;
		public static int INDEX_HISTORY = 4;
		public SingleScoreWindowMediator() : base("SINGLE_SCORE_WINDOW_MEDIATOR","SingleScoreWindowPF",UIWidget.Pivot.Center,CommonEnumDefine.WindowLayerIndex.Popup) 
		{

		}

		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			m_view = view.GetComponent<SingleScoreWindowView>();
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
			listInnerNotifies.Add("OPEN_SINGLE_SCORE_AWARD");
			listInnerNotifies.Add("OPEN_SINGLE_SCORE_HISTORY");
			listInnerNotifies.Add("SINGLE_SCORE_HISTORY_NOTI");
        }
		
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("OPEN_SINGLE_SCORE_AWARD")) 
			{
				m_index = INDEX_AWARD;

				if(!isWindowVisibled()){
				
					GameFunction.showMediator("SINGLE_SCORE_WINDOW_MEDIATOR");

				}else{
					// Resetting before initData hides the panel that was shown before, since the
					// window stays open.
					m_view.reset();
					initData();
				}

			}else if (notification.Name.Equals("OPEN_SINGLE_SCORE_HISTORY")) 
			{
				m_index = INDEX_HISTORY;
				if(!isWindowVisibled()){
					
					GameFunction.showMediator("SINGLE_SCORE_WINDOW_MEDIATOR");

				}else{
					m_view.reset();
					initData();
				}

			}else if (notification.Name.Equals("SINGLE_SCORE_HISTORY_NOTI"))
			{

				// History replies are dropped while the window is hidden or while the award panel
				// is the one selected.
				if(!isWindowVisibled()){	
					return;
				}

				if(m_index == INDEX_HISTORY){
					// The body must be a List of ClientSinglePKScoreSingleMatchInfo, or the cast
					// throws InvalidCastException.
					List<ClientSinglePKScoreSingleMatchInfo> infos = (List<ClientSinglePKScoreSingleMatchInfo>)notification.Body;
					m_view.m_historyWrapper.setLevelAward(infos);
				}

			}

		}

		protected override void doPrepareWindow()
		{
			// 重置显示状态
			m_view.reset();
		}


		protected override void doShowWindowInner()
		{
			initData();
		}

		protected override void doHideWindowInner()
        {
			
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
			m_view = null;
        }
		protected void initData(){

			if(m_index == INDEX_AWARD){
				m_view.m_awardWrapper.reset();
				m_view.m_awardWrapper.setRankAward();
			}else if(m_index == INDEX_HISTORY){
				m_view.m_historyWrapper.reset();
				// Only requests the data; the history list stays as reset until the reply
				// notification arrives.
				ApplicationFacade.getInstance().SendNotification("GET_SINGLE_SCORE_HISTORY_DO");
			}
			UITweenerWrapperManager.instance.playTweenerQueue("SingleScoreWindowPF",m_index);
		}

		protected override void addEvent()
		{
			m_view.m_awardWrapper.m_btnClose.addListener(this);
			m_view.m_historyWrapper.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent()
		{
			m_view.m_awardWrapper.m_btnClose.removeListener(this);
			m_view.m_historyWrapper.m_btnClose.removeListener( this );
		}


		/// <summary>
		/// Both panels' close buttons call this, so it hides the window without checking which one
		/// was clicked.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			
			hideWindow(false);


		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper,bool pressed)
		{

		}

    }

	class SingleScoreWindowView : UIWindowWrapper
	{
		public SinleScoreAwardWrapper m_awardWrapper;
		public SingleScoreReportWrapper m_historyWrapper;

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(m_awardWrapper,false,destroy,true);
			m_awardWrapper =null;
			UIWrapperHelper.instance.dispose(m_historyWrapper,false,destroy,true);
			m_historyWrapper = null;
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
		}

		public void reset(){
			m_awardWrapper.hide();
			m_historyWrapper.hide();
		}
	}

	/// <summary>
	/// Award panel with a rank tab and a level tab, each a scroll view over a grid whose item
	/// wrappers are pooled in m_mySelectList and m_myLevelSelectList.
	/// </summary>
	class SinleScoreAwardWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnRank;
		public UIImageButtonWrapper m_btnLevel;
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper  m_ScrollWrapper;
		protected List<PkScoreRankAwardItemWrapper> m_mySelectList;

		public UIScrollItemGridWrapper m_MyLevelGrid;
		public UIScrollViewWrapper  m_ScrollLevelWrapper;
		protected List<PkScoreRankAwardItemWrapper> m_myLevelSelectList;

		public TextFieldWrapper m_rankTxt;
		public TextFieldWrapper m_levelTxt;

		protected Dictionary<int,BaseConfigData> m_rankDic;
		protected Dictionary<int,BaseConfigData> m_levelDic;
		protected List<SingleScoreLvConfigData> m_levelCfgList;
		/// <summary>
		/// Set once a tab's list has been built; reset clears both so each tab rebuilds on its next
		/// view.
		/// </summary>
		public bool m_isRankInit = false;
		public bool m_isLevelInit = false;
		protected List<SingleScoreLvConfigData> m_passConfigList;
		protected List<SingleScoreLvConfigData> m_notPassConfigList;
		protected List<int> m_rankConfigList;
		public static int RANK = 1;
		public static int LEVEL = 2;
		/// <summary>
		/// Number of top ranks listed; a player ranked below this range can get one extra row.
		/// </summary>
		public int m_rankCount = 50;
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(m_myLevelSelectList,false,destroy,true);
			m_myLevelSelectList = null;
			
			UIWrapperHelper.instance.dispose(m_ScrollLevelWrapper,false,destroy,true);
			m_ScrollLevelWrapper = null;
			
			UIWrapperHelper.instance.dispose(m_MyLevelGrid,false,destroy,true);
			m_MyLevelGrid =null;

			UIWrapperHelper.instance.dispose(m_rankTxt,false,destroy,true);
			m_rankTxt =null;

			UIWrapperHelper.instance.dispose(m_levelTxt,false,destroy,true);
			m_levelTxt =null;

			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy,true);
			m_btnClose =null;
			
			UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy,true);
			m_mySelectList = null;
			
			UIWrapperHelper.instance.dispose(m_btnRank,false,destroy,true);
			m_btnRank = null;
			
			UIWrapperHelper.instance.dispose(m_btnLevel,false,destroy,true);
			m_btnLevel = null;
			
			UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy,true);
			m_MyGrid = null;
			
			
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy,true);
			m_ScrollWrapper = null;

		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnRank.addListener (this);
			m_btnLevel.addListener (this);
			
			m_mySelectList = new List<PkScoreRankAwardItemWrapper> ();
			m_myLevelSelectList = new List<PkScoreRankAwardItemWrapper> ();
			// Both tables are fetched once; m_levelCfgList copies the level values in the
			// dictionary's enumeration order, which is the order setLevelAward shows them in.
			m_rankDic = CDMC.instance.getDataArray (271);
			m_levelDic = CDMC.instance.getDataArray(270);

			m_levelCfgList = new List<SingleScoreLvConfigData>();
			foreach(SingleScoreLvConfigData levelConfig in m_levelDic.Values){
				m_levelCfgList.Add(levelConfig);
			}
		}

		public void resetScroll(){

			m_ScrollWrapper.scrollToTop(true);
			// The fill methods below activate only the slots they fill, so deactivating here keeps
			// rows from an earlier fill out of the next one.
			m_MyGrid.deactiveItems();
			
			m_ScrollLevelWrapper.scrollToTop(true);
			m_MyLevelGrid.deactiveItems();
		}

		public void reset(){

			resetScroll();
			m_isLevelInit = false;
			m_isRankInit = false;
			m_btnRank.m_noticeSP.hide();
			m_btnLevel.m_noticeSP.hide();
			setCheck(RANK);

			ClientSinglePKScorePlayerInfo scoreInfo = PkMatchProxy.getMySingleScoreInfoHelper();
			// Without score info the labels keep their earlier text.
			if(scoreInfo == null)return;

			SingleScoreLvConfigData levelInfo = ConfigDataManagerCenter.getSingleScoreLvConfig(scoreInfo.score);
			m_levelTxt.m_content.text = levelInfo.getName();
			m_rankTxt.m_content.text = scoreInfo.rank.ToString();
			// A rank of 0 or below shows common string 1724 in place of the number.
			if(scoreInfo.rank <= 0){
				m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString(1724);
			}
		}

		/// <summary>
		/// Values other than RANK and LEVEL change nothing.
		/// </summary>
		public void setCheck(int showType){

			if(showType == RANK){
				m_btnRank.m_noticeSP.show();
				m_btnLevel.m_noticeSP.hide();

				m_ScrollWrapper.show();
				m_ScrollLevelWrapper.hide();

				m_rankTxt.show();
				m_levelTxt.hide();

			}else if(showType == LEVEL){
				m_btnRank.m_noticeSP.hide();
				m_btnLevel.m_noticeSP.show();

				m_ScrollWrapper.hide();
				m_ScrollLevelWrapper.show();

				m_rankTxt.hide();
				m_levelTxt.show();
			}
		}

		public void setLevelAward(){

			if(!m_isLevelInit){
				m_isLevelInit = true;
			}
			// The level list is based on bestscore, while reset labels the current score; with no
			// info the level for score 0 is used.
			int score = 0;
			ClientSinglePKScorePlayerInfo scoreInfo = PkMatchProxy.getMySingleScoreInfoHelper();
			if(scoreInfo != null){
				score = scoreInfo.bestscore;
			}
			
			if(m_passConfigList == null){
				m_passConfigList = new List<SingleScoreLvConfigData>();
				m_notPassConfigList = new List<SingleScoreLvConfigData>();
			}else{
				m_passConfigList.Clear();
				m_notPassConfigList.Clear();
			}
			
			
			SingleScoreLvConfigData myLevel = ConfigDataManagerCenter.getSingleScoreLvConfig(score);
			
			
			for(int i=0;i<m_levelCfgList.Count;i++){
				SingleScoreLvConfigData tmpItem = m_levelCfgList[i] ;
				
				// Levels whose getDrop() is 0 are left out of both lists.
				if(tmpItem.getDrop() == 0) {
					continue;
				}
				
				// A level counts as passed when its id is at most my level's id: with my id 4 and
				// ids 2, 5, 7, passed is {2} and not passed {5, 7}, shown as 5, 7, 2.
				if(myLevel.getId() >= tmpItem.getId()){
					m_passConfigList.Add(tmpItem);
				}else{
					m_notPassConfigList.Add(tmpItem);
				}
			}
			
			// count runs across both loops, so passed levels follow unpassed ones in the same
			// grid; a pooled wrapper is reused while count is below the pool size and a grid item
			// is created past it, so a pool of 3 and 5 rows reuses 3 and creates 2.
			int count = 0;
			for(int i=0;i<m_notPassConfigList.Count;i++){
				
				SingleScoreLvConfigData item = m_notPassConfigList[i];
				
				PkScoreRankAwardItemWrapper wrapper = null;
				
				UnityEngine.GameObject gObj = null;
				if (count >= m_myLevelSelectList.Count) {
					gObj = m_MyLevelGrid.createItem ();
					
					wrapper = gObj.GetComponent<PkScoreRankAwardItemWrapper> ();
					
					m_myLevelSelectList.Add (wrapper);
				} else {
					wrapper = m_myLevelSelectList [count];
				}
				
				wrapper.setSingleLevelDetails(item);
				
				m_MyLevelGrid.activeItemAt (count);
				count++;
			}
		
		
		
			
			for(int i=0;i<m_passConfigList.Count;i++){
				
				SingleScoreLvConfigData item = m_passConfigList[i];
				
				PkScoreRankAwardItemWrapper wrapper = null;
				
				UnityEngine.GameObject gObj = null;
				if (count >= m_myLevelSelectList.Count) {
					gObj = m_MyLevelGrid.createItem ();
					
					wrapper = gObj.GetComponent<PkScoreRankAwardItemWrapper> ();
					
					m_myLevelSelectList.Add (wrapper);
				} else {
					wrapper = m_myLevelSelectList [count];
				}
				
				wrapper.setSingleLevelDetails(item);
				
				m_MyLevelGrid.activeItemAt (count);
				count++;
			}
		}

		public void setRankAward()
		{
			
			// The flag is set even when the method returns below for lack of score info, so the
			// tab is not refilled until reset.
			if(!m_isRankInit){
				m_isRankInit = true;
			}
			
			
			ClientSinglePKScorePlayerInfo scoreInfo = PkMatchProxy.getMySingleScoreInfoHelper();
			if(scoreInfo == null)
				return;
		
			if(m_rankConfigList == null){
				m_rankConfigList = new List<int>();
			}else{
				m_rankConfigList.Clear();
			}
			
			
			SingleScoreRankConfigData myRang = ConfigDataManagerCenter.getSingleScoreRankConfig(scoreInfo.rank);
			
			
			int myId = myRang.getId();
			
			// Keys from 1 to m_rankCount that are missing from the table are skipped, so fewer
			// than m_rankCount rows can appear.
			for(int i=0;i<m_rankCount;i++){
				
				int key = i+1;
				
				if(!m_rankDic.ContainsKey(key))continue;
				
				SingleScoreRankConfigData item = m_rankDic[key] as SingleScoreRankConfigData;
				m_rankConfigList.Add(item.getId());
				
			}
			
			
			// A player ranked below the listed range, such as rank 73 with a key 73 in the table,
			// gets that entry as an extra last row; ranks inside the range are already listed.
			if(scoreInfo.rank > m_rankCount && m_rankDic.ContainsKey(scoreInfo.rank)){
				SingleScoreRankConfigData item = m_rankDic[scoreInfo.rank] as SingleScoreRankConfigData;
				m_rankConfigList.Add(item.getId());
			}
			
			
			int count = 0;
			int showAwardLevel = m_rankConfigList.Count;
			
			
			
			for(int i=0;i<m_rankConfigList.Count;i++){
				PkScoreRankAwardItemWrapper wrapper = null;
				
				UnityEngine.GameObject gObj = null;
				if (count >= m_mySelectList.Count) {
					gObj = m_MyGrid.createItem ();
					
					wrapper = gObj.GetComponent<PkScoreRankAwardItemWrapper> ();
					
					m_mySelectList.Add (wrapper);
				} else {
					wrapper = m_mySelectList [count];
				}
				
				wrapper.setSingleRankDetails(m_rankConfigList[i]);
				
				m_MyGrid.activeItemAt (count);
				count++;
			}
			
		}

		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnLevel)){
				// Clicking the tab already on show does nothing; otherwise the tab switches and
				// its list is built on first view.
				if(m_ScrollLevelWrapper.visible){
					return;
				}
				
				setCheck(LEVEL);
				
				if(!m_isLevelInit){
					setLevelAward();
				}
				
			}else if(wrapper.Equals(m_btnRank)){
				if(m_ScrollWrapper.visible){
					return;
				}
				
				setCheck(RANK);
				
				if(!m_isRankInit){
					setRankAward();
				}
				
			}

		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper,bool pressed)
		{

		}

	}
}
