/*
 * Draws the PK list window: opponent rows, own rank and power, daily rank rewards, recent match
 * history and remaining challenge count. It also handles the fight, refresh and buy buttons. The
 * mediator calls reset, setLimit and setRankList when the window opens, and setHistory when
 * history arrives. The click handler reads state stored in wrapper params: setLimit puts the
 * remaining count on m_leftCountTxt and the purchase LimitInfo on m_btnAddCount, and setMyRank
 * puts 1 or 0 on the refresh label to show whether the player can pay. A fight click records its
 * target in m_fightCharid, which the mediator reads on hide.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.pkmatch;
namespace CyviDor
{
	internal class PKListView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IPopupEventListener
	{
		//========================= 关闭 ==============================
		public UIImageButtonWrapper m_btnClose;
		public List<PKPersonWrapper> m_HeadList;
		public TextFieldWrapper m_myInfoTxt;
		
		//========================= 奖励 ==============================
		public List<TextFieldWrapper> m_awardList;
		
		//========================= 战况 ==============================
		public List<TextFieldWrapper> m_battleHistoryList;
		
		//========================= 剩余挑战次数 ==============================
		public TextFieldWrapper m_leftCountTxt;
		
		//========================= 购买按钮 ==============================
		public UIImageButtonWrapper m_btnAddCount;
		
		//========================= 刷新按钮 ==============================
		public UIImageButtonWrapper m_btnRefresh;
		
		//========================= 记录最近动手的charid（刷新界面锁定用） ==============================
		[HideInInspector]
		public int m_fightCharid=0;
		public PKListView(){}
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(m_btnAddCount, false, destroy);
			m_btnAddCount = null;
			UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy);
			m_leftCountTxt = null;
			UIWrapperHelper.instance.dispose(m_btnRefresh, false, destroy);
			m_btnRefresh = null;
			UIWrapperHelper.instance.dispose(m_HeadList, false, destroy);
			m_HeadList = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_myInfoTxt, false, destroy);
			m_myInfoTxt = null;
			UIWrapperHelper.instance.dispose(m_awardList, false, destroy);
			m_awardList = null;	
			UIWrapperHelper.instance.dispose(m_battleHistoryList, false, destroy);
			m_battleHistoryList = null;
		}
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			
			// Every row's fight button gets the key "fight", which the click handler matches
			// instead of comparing wrappers.
			foreach(PKPersonWrapper item in m_HeadList)
			{
				item.m_btnFight.addListener(this);
				// 设置按钮名
				(item.m_btnFight ).buttonKey="fight";
			}
			
			m_btnAddCount.addListener (this);
			m_btnRefresh.addListener (this);
		}
		
		/// <summary>
		/// Fills rows in list order up to the number of rows; extra players are ignored, and unused
		/// rows are left as they were.
		/// </summary>
		private void setList(List<ClientPKMatchPlayerInfo> list)
		{
			int index = 0;
			foreach (ClientPKMatchPlayerInfo player in list)
			{
				if ( index >= m_HeadList.Count) {
					break;
				}
				
				PKPersonWrapper item = m_HeadList[index];
				item.setDetails(player);
				item.show();
				index ++;
			}
		}

		/// <summary>
		/// Clears the recorded fight target, hides every row and re-enables its fight button, and
		/// hides all history lines.
		/// </summary>
		public void reset(){
			m_fightCharid = 0;
			foreach(PKPersonWrapper item in m_HeadList)
			{
				item.hide();
				item.m_btnFight.isEnabled =true;
			}
			foreach(TextFieldWrapper wrapper in m_battleHistoryList)
			{
				wrapper.hide();
			}
		}
		
		public void setMyRank(){
			//把刷新按钮影藏
			m_btnRefresh.hide ();


			//先求自己rank
			ClientPKMatchPlayerInfo info = PkMatchProxy.getMyPKInfoHelper ();
			if (info != null) {
			
				m_myInfoTxt.m_label.text =info.rank.ToString();
				//更新自己总战力
				m_myInfoTxt.m_content.text = AppCC.instance.myPlayerController.getRoleData ().getPKPower ().ToString();
			//刷新按钮按钮
				PkMatchGapConfigData config = ConfigDataManagerCenter.getPkGapConfig(info.rank);
				int refreshConsume = config.getConsumeID();
				//显示刷新
				if(refreshConsume>0){
					m_btnRefresh.show();

					//更新刷新按键的数值,再来判断有没有足够的
					KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO (refreshConsume, 1);
					m_btnRefresh.m_userLabel.text = vo.m_value.ToString();
					int mycount=ConsumeUtility.getMyCountBy(vo.m_key, "");
					if(mycount<vo.m_value)
					{
						m_btnRefresh.m_userLabel.startErrorFlash ();
						m_btnRefresh.m_userLabel.setParam (0);
					}
					else{
						m_btnRefresh.m_userLabel.setOrignalColor();
						m_btnRefresh.m_userLabel.setParam (1);
					}
				}
			
			}
		}
		
		public void setLimit()
		{
			LimitInfo info = ApplicationControllerCenter.instance.myPlayerApplicationController ().getDayLimitInfo ((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PKMatchTimes);
			LimitInfo infobuy = ApplicationControllerCenter.instance.myPlayerApplicationController ().getDayLimitInfo ((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyPKMatchTimes);
			
			// Remaining is daily total minus used plus purchases made; for example, total 5, used
			// 6 and bought 2 leaves 1.
			int leftCount = info.totleCount - info.doneCount + infobuy.doneCount;
			if(leftCount < 0)
			{
				// 因为减VIP购买列表恢复后 count会变为负数
				leftCount = 0;
			}
			
			m_leftCountTxt.m_label.text = leftCount.ToString();

			m_btnAddCount.show();

			// The purchase LimitInfo is read back by the buy click, and the remaining count by the
			// fight click.
			m_btnAddCount.setParam(infobuy);

			m_leftCountTxt.setParam( leftCount);
		}

		/// <summary>
		/// Every reward slot is hidden first, so a missing own info or rank config leaves all of
		/// them hidden.
		/// </summary>
		private void setAward(){
			ClientPKMatchPlayerInfo info = PkMatchProxy.getMyPKInfoHelper ();
			//先隐藏全部
			foreach(TextFieldWrapper wrapper in m_awardList)
			{
				wrapper.hide();
			}

			if (info == null)
				return;

			PkMatchRankConfigData config = ConfigDataManagerCenter.getPkRankConfig (info.rank);
			
			if (config == null)
				return;

			int index=0;
			// Each drop fills the next slot with sprite "attr" plus its key and a "+" count; drops
			// beyond the slot count are ignored.
			var drops =  ConsumeUtility.getDropList(config.getDayDrop() , -1, -1)	;

			foreach (KeyValueVO award in drops)
			{
				if ( index >= m_awardList.Count) {
					break;
				}
				var icon = m_awardList[index];
				icon.m_bgSP.spriteName = StringUtils.combine("attr", award.m_key);
				string num_txt = GameFunction.formatNumberText(award.m_value);
				icon.m_label.text = StringUtils.combine("+", num_txt);
				icon.show();
				index ++;
			}
		}
		
		public void setRankList()
		{
			List<ClientPKMatchPlayerInfo> players = PkMatchProxy.getOthersPKInfoHelper ();
			// setMyRank and setAward also run here, so each list refresh redraws own rank, refresh
			// cost and rewards.
			setList (players);
			setMyRank ();
			setAward ();
		}
		
		public void onClickPopUpMenu(PopbtnInfo info)
		{
			RoleUtility.processClickNickName(info);
		}
		
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// Only an Ok answer sends the purchase, and only for the "buy" param passed by the buy
			// click; param must be a string.
			if(buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string str = (string)param;
				if (str.Equals ("buy")) {
					ApplicationFacade.getInstance ().SendNotification (ApplicationNotificationCenter.PK_MATCH_BUY_DO);
				}
			}
		}
		
		private string getStr(ClientPKMatchSingleMatchInfo player)
		{

			// A negative pk_charid marks an NPC, looked up by its negation (for example, -5 reads
			// entry 5). An NPC missing from config returns empty, so setHistory skips the line.
			if (player.pk_charid < 0)
			{
				SimulateNPCConfigData npc_data = ConfigDataManagerCenter.getInstance().getData(119, -player.pk_charid)as SimulateNPCConfigData;
				if (npc_data == null)
					return string.Empty;
				player.pk_name = npc_data.getName ();
			}

			string time = GameFunction.getDateFromNowOn(player.time);
			// This overwrites pk_name on the passed entry itself, not on a copy.
			player.pk_name = GameFunction.getServerMergeName(player.pk_name, player.pk_charid);
			// Each home/win pair picks its own string, and only the home-win and away-loss lines
			// include the rank; values other than 0 and 1 fall through to empty.
			if(player.home == 1 && player.win == 1)
			{
				return LanguageConfig.instance.getCommonString(1986,player.pk_name,player.rank,time);
			}
			if(player.home == 1 && player.win == 0)
			{
				return LanguageConfig.instance.getCommonString(1987,player.pk_name,time);
			}
			if(player.home == 0 && player.win == 1)
			{
				return LanguageConfig.instance.getCommonString(1988,player.pk_name,time);
			}
			if(player.home == 0 && player.win == 0)
			{
				return LanguageConfig.instance.getCommonString(1989,player.pk_name,player.rank,time);
			}
			
			return string.Empty;
		}
		
		public void setHistory(List<ClientPKMatchSingleMatchInfo> histList)
		{
			foreach (TextFieldWrapper wrapper in m_battleHistoryList)
			{
				wrapper.hide();
			}

			int index=0;
			// Walks backwards, so the last entry takes the first line. An empty string is skipped
			// without using a line: with entries 0 to 4 where entry 4 fails, lines get entries 3,
			// 2, 1 and 0.
			for(int i=(histList.Count-1); i>=0; i--)
			{
				ClientPKMatchSingleMatchInfo player = histList[i];
				if ( index >= m_battleHistoryList.Count) {
					break;
				}
				TextFieldWrapper wrapper = m_battleHistoryList[index];
				
				string txt = getStr(player);
				if(txt.Equals(string.Empty))
				{
					continue;
				}
				wrapper.m_label.text = txt;
				
				wrapper.show();
				
				index ++;
			}
		}

		//========================= 接管点击事件 ==============================
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			//====================================战斗====================================
			if ( wrapper.buttonKey.Equals("fight")) {

				//======检查挑战次数============
				int leftCount=(int)m_leftCountTxt.getParam();
				// The count is the one setLimit stored on this wrapper and is cast to int, so
				// setLimit must have run first.
				if(leftCount<=0)
				{
					AppCC.instance.promptApplicationController().
						showPromptGuideBox(LanguageConfig.instance.getCommonString(204), true, PromptDefine.AudioStyle.Common);
					return ;
				}
				
				//====================发起战斗=================
				int charid = (int)((IUIParamWrapper)wrapper).getParam();
				MessageStartPKRequest sp = new MessageStartPKRequest();
				// m_fightCharid is set before the request goes out, and the mediator reads it on
				// hide to find the target's rank. The clicked button is then disabled until reset
				// re-enables it.
				sp.pkcharid = charid;

				//记录下来狙击哪个charid不管成功不成功
				m_fightCharid=charid;

				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.JJC_SCENE);
				// 先清空上一次战斗数据
				ApplicationFacade.getInstance().SendNotification("CLEAR_PK_RECORDS");
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.PK_MATCH_START_PK_DO,sp);		

				((IUICollideWrapper)wrapper).isEnabled = false;
			}	
			//====================================刷新按钮====================================
			else if (wrapper.Equals (m_btnRefresh)) {
				// 0 means the player cannot pay the refresh cost, as stored by setMyRank.
				int status = (int)m_btnRefresh.m_userLabel.getParam();
				if(status ==0){
					ApplicationFacade.getInstance ().SendNotification ("ASK_OPEN_VIP");
					return ;
				}
				
				ApplicationFacade.getInstance ().SendNotification (ApplicationNotificationCenter.PK_MATCH_REFRESH_DO);
			
			}
		
		//====================================购买按钮====================================
			else if (wrapper.Equals (m_btnAddCount)) {
				
				LimitInfo info= (LimitInfo)((IUIParamWrapper)wrapper).getParam();
				// This leftCount is remaining purchases, not challenges: the purchase limit total
				// minus purchases already made.
				int leftCount = info.totleCount - info.doneCount;
				// 剩余购买次数等于0
				if (leftCount == Constants.NUMBER_ZERO)
				{
					AppCC.instance.promptController.showPromptGuideBox(
						LanguageConfig.instance.getCommonString(674)
						, false, PromptDefine.AudioStyle.Common);
					
					return;
				}
				
				// 处理消耗数据
				KeyValueVO kv = ConfigDataManagerCenter.getPkBuyConsume(info.doneCount + 1);
				KeyValueVO shoppingMondy = ConsumeUtility.getComsumeListFirstVO(kv.m_key, kv.m_value);
				
				string promptText = LanguageConfig.instance.getCommonString(670);
				string sureText = LanguageConfig.instance.getCommonString(299, leftCount);
				
				// The answer comes back through onPromptResponse with "buy" as its param.
				ApplicationControllerCenter.getInstance().promptApplicationController ().
					showPromptCostTwoLineBox(promptText,sureText, 
				                                       shoppingMondy, "buy", this, PromptDefine.AudioStyle.Confirm);
				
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
