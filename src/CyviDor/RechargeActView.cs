/*
 * Builds and drives an activity panel: a scrolling list of recharge-activity buttons on the left
 * and one detail view on the right. onInitWrapper loads the RECHARGE_ACT table into m_dic and
 * creates one pooled button per entry, so it must run before updateList or reset. updateList
 * filters entries through isActNeedShow, sorts them, fills buttons in order and picks a selection.
 * A click, or a selection made by updateList, goes through setCheck to move the marker and
 * showWrapper, which calls setDesc for the header and tweenInWrapper for the detail view.
 * m_curShowType is the shared state that tells showWrapper whether a redraw is needed, and reset
 * clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gmactivity;
using com.bridano.v2.Operating;
using com.bridano.v2.mail;
using com.bridano.v2.item;

namespace CyviDor {
	/// <summary>
	/// Activity panel: a left list of activity buttons and one detail view on the right for the
	/// selected activity. Each button's param holds its ReChargeActConfigData.
	/// </summary>
	class RechargeActView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr {

		public UIImageButtonWrapper m_btnClose;
        public UIWrapper m_leftContainer;
        /// <summary>
        /// m_MyGrid creates the pooled buttons and activates them by index; m_ScrollWrapper scrolls
        /// the area that holds them. Both are used by updateList and resetList.
        /// </summary>
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;


		/// <summary>
		/// Queue key that means "the outgoing tween has finished, now bring in the current detail
		/// view". It is matched in onUITweenerWrapperQueueComplete.
		/// </summary>
		public static string KEY_OUT_FOR_IN = "tweenOut";


		/// <summary>
		/// One button per RECHARGE_ACT config entry, created once in onInitWrapper. updateList
		/// reuses them by index, so there are always at least as many buttons as entries that can
		/// be shown.
		/// </summary>
		protected List<UIImageButtonWrapper> m_mySelectList;

		/// <summary>
		/// Every detail view that hideAllWrapper hides. Only views in this list are hidden when
		/// another activity is chosen, because hideAllWrapper walks nothing else.
		/// </summary>
		public List<UIWrapper> m_wrapperList;
        /// <summary>
        /// Detail views for the activity kinds. tweenInWrapper shows the one matching the selected
        /// type and runs its refresh calls. m_timeTotleWrapper is shared by three pay types.
        /// </summary>
        public OnlineAwardWrapper m_onLineWrapper;
        public LevelAwardWrapper m_levelAwardWrapper;
        public MonthCardWrapper m_monthCardWrapper;
        public VipLevelWrapper m_vipLvAwardWrapper;
        public DayGiftWrapper m_dayGiftWrapper;
        public TimeTotlePayWrapper m_timeTotleWrapper;
        public ExchangeCodeWrapper m_exchangeWrapper;
        public AwardEnergyWrapper m_energyWrapper;
        public VipLingShouWrapper m_lingSHouWrapper;
        public KaiFuWrapper m_kaifuWrapper;
        public PrayWrapper m_prayWrapper;
        public LoopPayWrapper m_loopWrapper;
        public LimitLessPayWrapper m_limitWrapper;

        /// <summary>
        /// Filled by setDesc: m_label gets the period or state header and m_content gets the
        /// activity description.
        /// </summary>
        public TextFieldWrapper m_descTxt;
        /// <summary>
        /// Overlay that updateList shows when more entries pass the filter than m_onePage.
        /// updateList checks it for null, so it may be left unassigned.
        /// </summary>
        public UISpriteWrapper m_zhezhaoSP;



        /// <summary>
        /// Id of the detail view now shown. ReChargeActConfigData.NONE after reset, so the next
        /// showWrapper call always redraws.
        /// </summary>
        [HideInInspector]
        public int m_curShowType;

        /// <summary>
        /// RECHARGE_ACT configs keyed by id, loaded once in onInitWrapper. Their count fixes the
        /// size of the button pool, and updateList filters their values each time it runs.
        /// </summary>
        Dictionary<int, BaseConfigData> m_dic;

        /// <summary>
        /// Each wrapper is disposed and then set to null, so the panel holds no references to
        /// disposed widgets.
        /// </summary>
        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);


            UIWrapperHelper.instance.dispose( m_loopWrapper, false, destroy, true);
            m_loopWrapper = null;

            UIWrapperHelper.instance.dispose( m_lingSHouWrapper, false, destroy, true);
            m_lingSHouWrapper = null;

            // The whole button pool is disposed as one list before the grid and scroll view that
            // hold it.
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_leftContainer, false, destroy, true);
            m_leftContainer = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose( m_onLineWrapper, false, destroy, true);
            m_onLineWrapper = null;

            UIWrapperHelper.instance.dispose( m_levelAwardWrapper, false, destroy, true);
            m_levelAwardWrapper = null;

            UIWrapperHelper.instance.dispose( m_monthCardWrapper, false, destroy, true);
            m_monthCardWrapper = null;

            UIWrapperHelper.instance.dispose( m_vipLvAwardWrapper, false, destroy, true);
            m_vipLvAwardWrapper = null;

            UIWrapperHelper.instance.dispose( m_dayGiftWrapper, false, destroy, true);
            m_dayGiftWrapper = null;

            UIWrapperHelper.instance.dispose( m_zhezhaoSP, false, destroy, true);
            m_zhezhaoSP = null;

            UIWrapperHelper.instance.dispose(m_exchangeWrapper, false, destroy, true);
            m_exchangeWrapper = null;

            UIWrapperHelper.instance.dispose(m_timeTotleWrapper, false, destroy, true);
            m_timeTotleWrapper = null;

           

            UIWrapperHelper.instance.dispose(m_kaifuWrapper, false, destroy, true);
            m_kaifuWrapper = null;

            UIWrapperHelper.instance.dispose(m_prayWrapper, false, destroy, true);
            m_prayWrapper = null;
        }

        /// <summary>
        /// Builds the button pool. The buttons start with the selection and reward markers hidden.
        /// Until updateList assigns them a config, they have no param.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_dic = CDMC.instance.getDataArray(ConfigDataType.RECHARGE_ACT);
            // m_sortList and the pool list are created before the null check below, so both exist
            // even when the table is missing.
            m_sortList = new List<ReChargeActConfigData>();

            m_mySelectList = new List<UIImageButtonWrapper>();

            // With no RECHARGE_ACT table, the pool stays empty and updateList has nothing to
            // place.
            if( m_dic == null){
                return;
            }
            // The pool gets one button for each config entry, not only for the ones shown later.
            // updateList can place at most every entry, so it never runs past the pool.
            foreach(var item in m_dic.Values){
                UIImageButtonWrapper imageWrapper = null;
                GameObject go = null;

                // The new grid item must carry a UIImageButtonWrapper, because the lines below use
                // it without a null check.
                go = m_MyGrid.createItem();
                imageWrapper = go.GetComponent<UIImageButtonWrapper>();
                // The panel listens for the button's clicks. The "act" key set next is what
                // onUIButtonWrapperClick matches.
                imageWrapper.addListener (this);
                imageWrapper.buttonKey = "act";
                imageWrapper.m_noticeSP.hide();
                imageWrapper.m_userWrapper.hide();
                m_mySelectList.Add (imageWrapper);
            }
        }
        public void onClickHookWrapper(ButtonHookWrapper wrapper){
            if( wrapper.buttonKey.Equals("buy")){
                
            }
        }
		/// <summary>
		/// On Ok, param is cast to string, so a param of any other type throws InvalidCastException
		/// there. Other button styles ignore param.
		/// </summary>
		public void onPromptResponse( PromptDefine.ButtonStyle buttonStyle , object param ){
			if( buttonStyle == PromptDefine.ButtonStyle.Ok ){
				string tpdmId = (string)param;
            }
		}


       

		/// <summary>
		/// Shows the selection marker (m_noticeSP) only on the visible button whose config id
		/// equals curType. Hidden buttons are skipped because their param can be left over from an
		/// earlier fill.
		/// </summary>
		private void setCheck(int curType){
			// Each visible button's param is cast with no null check. updateList sets a param on
			// each button before activating it.
			foreach( UIImageButtonWrapper itemWrapper in m_mySelectList ){
                if (!itemWrapper.visible) {
                    continue;
                }
                ReChargeActConfigData itemData = (ReChargeActConfigData)itemWrapper.getParam();
                // Only the matching button gets the marker. If curType matches no visible button,
                // every marker ends up hidden.
                if (itemData.getId() == curType) {
                    itemWrapper.m_noticeSP.show();
                } else {
                    itemWrapper.m_noticeSP.hide();
                }
				
			}
		}

        /// <summary>
        /// Called before any view is shown and from reset, so views never pile up on the right
        /// side.
        /// </summary>
        private void hideAllWrapper() {
            foreach (UIWrapper wrapper in m_wrapperList) {
                wrapper.hide();
            }
        }

        /// <summary>
        /// Hides every detail view first, so at most one is visible after this call. Some types
        /// show nothing and leave the right side empty.
        /// </summary>
        private void tweenInWrapper(int targetType) {


            hideAllWrapper();

            // RE_ROTATE, RE_VIPBUY and RE_DAYPAY have empty branches, so after hideAllWrapper the
            // right side stays empty for them.
            if (targetType == ReChargeActConfigData.RE_ROTATE) {
                
            } else if (targetType == ReChargeActConfigData.RE_VIPBUY) {

            } else if (targetType == ReChargeActConfigData.RE_LEVELAWARD) {//等级奖励
                m_levelAwardWrapper.show();
                m_levelAwardWrapper.setAward();
                m_levelAwardWrapper.updateAwardState();
            } else if (targetType == ReChargeActConfigData.RE_LING_SHOU) {//灵兽
                m_lingSHouWrapper.show();
                m_lingSHouWrapper.setDetail();
            } else if (targetType == ReChargeActConfigData.RE_MONTHCARD) {//月卡
                m_monthCardWrapper.show();
                m_monthCardWrapper.setState();
            } else if (targetType == ReChargeActConfigData.RE_EXHANCE) {
                m_exchangeWrapper.show();
                m_exchangeWrapper.reset();
            } else if (targetType == ReChargeActConfigData.RE_AWARD_ENERGY) {//领取体力
                m_energyWrapper.show();
                m_energyWrapper.setSalaryState();
            } else if (targetType == ReChargeActConfigData.RE_DAYPAY) {//每日划算

            } else if (targetType == ReChargeActConfigData.RE_KAI_FU) {
                // select(0) puts the view back on index 0 each time it is shown, whatever was
                // selected before.
                m_kaifuWrapper.show();
                m_kaifuWrapper.setToggleState();
                m_kaifuWrapper.select(0); 
            } else if( targetType == ReChargeActConfigData.RE_PRAY){
                m_prayWrapper.show();
                m_prayWrapper.updateState();
            } else if (targetType == ReChargeActConfigData.RE_LIMITLESS) {
                m_limitWrapper.show();
                m_limitWrapper.updateCurDay();
                m_limitWrapper.setTotlePay();
            } else if( targetType == ReChargeActConfigData.RE_7_PAY 
                   || targetType == ReChargeActConfigData.RE_TIME_TOTLE_PAY 
                   || targetType == ReChargeActConfigData.RE_SINGLE_PAY ){
                m_timeTotleWrapper.show();
                m_timeTotleWrapper.initPayData(targetType);
                m_timeTotleWrapper.setAward();
                m_timeTotleWrapper.setTotlePay();
                m_timeTotleWrapper.updateAwardState();
            } else if (targetType == ReChargeActConfigData.RE_VIPLVAWARD) {//VIP
                m_vipLvAwardWrapper.show();
                m_vipLvAwardWrapper.setAward();
                m_vipLvAwardWrapper.updateAwardState();
                m_vipLvAwardWrapper.setMyVip();
            } else if (targetType == ReChargeActConfigData.RE_ONLINE) {//在线
                m_onLineWrapper.show();
                // The online view is reset before its awards are set and their state is refreshed,
                // so values from an earlier showing don't stay.
                m_onLineWrapper.reset();
                m_onLineWrapper.setAward();
                m_onLineWrapper.updateAwardState();
            } else if (targetType == ReChargeActConfigData.RE_DAY_ANY_PAY) {//每日礼包
                m_dayGiftWrapper.show();
                m_dayGiftWrapper.updateAwardState();
            } else if (targetType == ReChargeActConfigData.RE_LOOP) {//循环
                m_loopWrapper.show();
                // The loop view is reset before the current day and loop state are set.
                m_loopWrapper.reset();
                m_loopWrapper.updateCurDay();
                m_loopWrapper.setLoopState();
            }
        }
        private void tweenOutWrapper(int curType) {
        }
        /// <summary>
        /// A null or unknown key is ignored. Only KEY_OUT_FOR_IN moves on to the tween-in of
        /// m_curShowType.
        /// </summary>
        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, System.Object param) {
            if (param == null) {
                return;
            }
            string key = (string)param;

            if (key.Equals(KEY_OUT_FOR_IN)) {
                // m_curShowType is read when the queue completes, so the view drawn is for
                // whichever type was set last, not the one current when the tween began.
                tweenInWrapper(m_curShowType);
            }
        }


        /// <summary>
        /// Fills the header line (period or state) and the description for one activity. For closed
        /// configs it returns after showing the text field, so the field keeps whatever was set
        /// before. Types not listed here hide the field.
        /// </summary>
        private void setDesc( ReChargeActConfigData config ){
            // The field is made visible before the open check. Only the final else branch hides it
            // again, for types that have no header rule.
            m_descTxt.show();
            if( !config.isOpen() ){
                return;
            
            }
            // This state text is only used as the header value for the level, daily gift, VIP,
            // creature and month-card types.
            string state = LanguageConfig.instance.getCommonString(1757);
            if( config.getId() == ReChargeActConfigData.RE_LEVELAWARD 
                || config.getId() == ReChargeActConfigData.RE_DAY_GIFT 
                || config.getId() == ReChargeActConfigData.RE_VIPLVAWARD 
                || config.getId() == ReChargeActConfigData.RE_LING_SHOU){
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,state);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            }else if( config.getId() == ReChargeActConfigData.RE_LIMITLESS){
                // RE_LIMITLESS reads its period from the CONSUME_ACT entry named by its first
                // param. The header is start and end joined by a dash.
                ConsumePayActConfigData payConfig = CDMC.instance.getData( ConfigDataType.CONSUME_ACT ,config.getFirstParam() ) as ConsumePayActConfigData;
                string startTime = payConfig.getStrStartTime();
                string endTime = payConfig.getStrEndTime();
                string time = StringUtils.combine(startTime, "-" , endTime );
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,time);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            }else if( config.getId() == ReChargeActConfigData.RE_SINGLE_PAY || config.getId() == ReChargeActConfigData.RE_TIME_TOTLE_PAY){
                // The period comes from the first param whose GM activity is running and that also
                // has a CONSUME_ACT entry. The loop stops at that param.
                List<int> actIdList = config.getParamList();
                string startTime = string.Empty;
                string endTime = string.Empty;
                foreach( int actId in actIdList ){
                    ActivityInfo activityInfo = AppCC.instance.mailController.getGMActivity(actId);
                    if( activityInfo == null  ){
                        continue;
                    }
                    ConsumePayActConfigData payConfig = CDMC.instance.getData( ConfigDataType.CONSUME_ACT ,actId ) as ConsumePayActConfigData;
                    if( payConfig == null ){
                        continue;
                    }

                    startTime = payConfig.getStrStartTime();
                    endTime = payConfig.getStrEndTime();
                    break;
                }
                int count = config.getParamList().Count;
                // If no param is running, the last param's entry is used. Example: with params
                // [11, 12, 13] and none running, entry 13 gives the times. With an empty param
                // list, both times stay empty and only the dash is combined.
                if( startTime.Equals(string.Empty) && count > 0 ){
                    int actId = config.getParamList()[count - 1];
                    ConsumePayActConfigData configData = CDMC.instance.getData( ConfigDataType.CONSUME_ACT ,actId ) as ConsumePayActConfigData;
                    if( configData != null ){
                        startTime = configData.getStrStartTime();
                        endTime = configData.getStrEndTime();
                    }
                }


                string time2 = StringUtils.combine(startTime, "-" , endTime );
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,time2);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            }else if( config.getId() == ReChargeActConfigData.RE_7_PAY ){
                // RE_7_PAY takes its day range from the first param that has a CONSUME_ACT entry,
                // running or not. If none has one, minDay and maxDay stay 0, and the formula below
                // then gives a start one day before the day base and an end at the day base.
                List<int> actIdList = config.getParamList();
                int minDay = 0;
                int maxDay = 0;
                foreach( int actId in actIdList ){
                    ConsumePayActConfigData configData = CDMC.instance.getData( ConfigDataType.CONSUME_ACT ,actId ) as ConsumePayActConfigData;
                    if( configData == null ){
                        continue;
                    }
                    minDay = configData.getStartDay();
                    maxDay = configData.getEndDay();
                    break;
                }
                RoleData player = AppCC.instance.myPlayerController.getRoleData();
                int srvTime = player.getServerStartTime();
                // Day numbers count from the server's opening day, day 1 being that day. Start =
                // day base + (minDay-1)*86400, end = day base + maxDay*86400. Example: minDay 1,
                // maxDay 7 gives start at the base and end 604800 s later.
                int zerotTime = UtilityFunction.getZeorDateSecs( srvTime );
                int endTime = maxDay*3600*24;
                int endTime3 = endTime + zerotTime;
                string endTime4 = GameFunction.getDataWithYMDHMS(endTime3 );
                int startTime = (minDay - 1)*3600*24;
                int startTime3 = startTime + zerotTime;
                string startTime4 = GameFunction.getDataWithYMDHMS( startTime3 );
                string time2 = StringUtils.combine(startTime4, "-" , endTime4 );
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,time2);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            } else if( config.getId() == ReChargeActConfigData.RE_LOOP ){
                // The period runs from the start of the first pay id's entry to the end of the
                // last one's. A missing loop config or an empty pay list returns early, which
                // leaves the header text from before.
                LoopPayConfigData loopConfig = CDMC.instance.getData( ConfigDataType.LOOP_PAY_ACT ,config.getFirstParam() ) as LoopPayConfigData;
                if( loopConfig == null ){
                    return;
                }
                List<int> payIdList = loopConfig.getPayList();
                if( payIdList.Count == 0 ){
                    return;
                }
                int minActId = payIdList[0];
                int maxActId = payIdList[payIdList.Count - 1];
                ConsumePayActConfigData payConfig = CDMC.instance.getData( ConfigDataType.CONSUME_ACT ,minActId ) as ConsumePayActConfigData;
                ConsumePayActConfigData payConfig2 = CDMC.instance.getData( ConfigDataType.CONSUME_ACT , maxActId ) as ConsumePayActConfigData;
                string startTime = payConfig.getStrStartTime();
                string endTime = payConfig2.getStrEndTime();
                string time = StringUtils.combine(startTime, "-" , endTime );
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,time);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            } else if (config.getId() == ReChargeActConfigData.RE_DAY_ANY_PAY) {
                List<int> actIdList = config.getParamList();
                // 999 and 0 are seeds so that the first valid config sets both values. The range
                // then spans the earliest start and latest end of all params.
                int minDay = 999;
                int maxDay = 0;
                foreach (int actId in actIdList) {
                    ConsumePayActConfigData configData = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, actId) as ConsumePayActConfigData;
                    if (configData == null) {
                        continue;
                    }
                    if (configData.getStartDay() < minDay) {
                        minDay = configData.getStartDay();
                    }
                    if (configData.getEndDay() > maxDay) {
                        maxDay = configData.getEndDay();
                    }
                }
                // Example: params with days 3 to 5 and 1 to 2 give minDay 1 and maxDay 5, so the
                // start is the day base and the end is 432000 s later. If no param has a config,
                // the seeds 999 and 0 stay.
                RoleData player = AppCC.instance.myPlayerController.getRoleData();
                int srvTime = player.getServerStartTime();
                int zerotTime = UtilityFunction.getZeorDateSecs(srvTime);
                int endTime = maxDay * 3600 * 24;
                int endTime3 = endTime + zerotTime;
                string endTime4 = GameFunction.getDataWithYMDHMS(endTime3);
                int startTime = (minDay - 1) * 3600 * 24;
                int startTime3 = startTime + zerotTime;
                string startTime4 = GameFunction.getDataWithYMDHMS(startTime3);
                string time2 = StringUtils.combine(startTime4, "-", endTime4);
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755, time2);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756, config.getDesc());
            } else if( config.getId() == ReChargeActConfigData.RE_PRAY ){
                // Pray uses a single CONSUME_ACT entry, named by its first param, with the same
                // day-based formula. A missing entry returns early.
                int actId = config.getFirstParam();
                ConsumePayActConfigData configData = CDMC.instance.getData( ConfigDataType.CONSUME_ACT ,actId ) as ConsumePayActConfigData;
                if( configData == null ){
                    return;
                }
                RoleData player = AppCC.instance.myPlayerController.getRoleData();
                int srvTime = player.getServerStartTime();
                int zerotTime = UtilityFunction.getZeorDateSecs( srvTime );
                int minDay = configData.getStartDay();
                int maxDay = configData.getEndDay();
                int endTime = maxDay*3600*24;
                int endTime3 = endTime + zerotTime;
                string endTime4 = GameFunction.getDataWithYMDHMS(endTime3 );
                int startTime = (minDay - 1)*3600*24;
                int startTime3 = startTime + zerotTime;
                string startTime4 = GameFunction.getDataWithYMDHMS( startTime3 );
                string time2 = StringUtils.combine(startTime4, "-" , endTime4 );
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,time2);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            } else if( config.getId() == ReChargeActConfigData.RE_KAI_FU ){
                RoleData player = AppCC.instance.myPlayerController.getRoleData();
                if( player == null ){
                    return;
                }
                // minTime and maxTime start at -1, so with the single candidate below the checks
                // simply take startTime1 and endTime211.
                int minTime = -1;
                int maxTime = -1;
                int srvTime = player.getServerStartTime();
                int zerotTime = UtilityFunction.getZeorDateSecs( srvTime );
                // The first param is used as a day count. The start is the raw server start time,
                // because actOpenDay is 0, not its day base. Example: a first param of 7 puts the
                // end 604800 s after the day base. This header uses common string 1630 with
                // separate start and end arguments.
                int actId = config.getParamList()[0];
                int actOpenDay = 0;
                int day1 = actOpenDay*3600*24;
                int startTime1 = day1 + srvTime;
                int endTime2 = actId*3600*24;
                int endTime211 = endTime2 + zerotTime;
                if( minTime == -1 || startTime1 < minTime ){
                    minTime = startTime1;
                }
                if( maxTime == -1 || endTime211 > maxTime ){
                    maxTime = endTime211;
                }
                string startTime4 = GameFunction.getDataWithYMDHMS(minTime);
                string endTime4 = GameFunction.getDataWithYMDHMS(maxTime);
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1630,startTime4,endTime4);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            } else if( config.getId() == ReChargeActConfigData.RE_MONTHCARD ){
                // The month card shows the same state text as the level and VIP types, with no
                // period.
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,state);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            } else if( config.getId() == ReChargeActConfigData.RE_ONLINE ){
                // The number of entries in config table 210 is shown as a day count.
                Dictionary<int, BaseConfigData> onlieConfig = CDMC.instance.getDataArray(210);
                int day = onlieConfig.Count;
                string dayStr = LanguageConfig.instance.getCommonString(1758,day);
                m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(1755,dayStr);
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(1756,config.getDesc());
            } else {
                m_descTxt.hide();
            }  
        }

        /// <summary>
        /// Clicking the already shown activity does nothing. The description is set before the view
        /// is shown, and m_curShowType is updated last.
        /// </summary>
        private void showWrapper(int rechargeType) {
            if (m_curShowType == rechargeType) {
                return;
            }

            // The config is looked up again by id from the RECHARGE_ACT table and handed to
            // setDesc.
            ReChargeActConfigData config = CDMC.instance.getData( ConfigDataType.RECHARGE_ACT, rechargeType ) as ReChargeActConfigData;
            setDesc( config );
            tweenInWrapper(rechargeType);
            m_curShowType = rechargeType;
        }
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			// Only buttons keyed "act" are handled. Their param is the config set by updateList.
			// setCheck runs even when showWrapper returns early because the same type is already
			// shown.
			if (wrapper.buttonKey.Equals("act") ){
                ReChargeActConfigData info =  (ReChargeActConfigData)((IUIParamWrapper)wrapper).getParam();
                setCheck(info.getId());
                showWrapper(info.getId());
			}
        }

		public void onUIButtonWrapperDoubleClick( IUIButtonWrapper wrapper ){
			
		}
		public void onUIButtonWrapperPress( IUIButtonWrapper wrapper, bool pressed ){

		}

        
        /// <summary>
        /// Clears the list and the detail view, and sets the current type to NONE so the next
        /// selection is always drawn.
        /// </summary>
        public void reset() {
            resetList();

            hideAllWrapper();
            m_curShowType = ReChargeActConfigData.NONE;
            // These two views get an extra reset here on top of what tweenInWrapper does when it
            // shows them.
            m_lingSHouWrapper.reset();
            m_loopWrapper.initData();
        }

        private void resetList() {
            // Grid items are deactivated but the buttons stay in m_mySelectList with their old
            // params. That is why setCheck and updateAwardState skip invisible buttons.
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Decides whether an activity gets a button. The system must be unlocked and the config
        /// open. Then each type has its own check, and types without one are shown.
        /// </summary>
        public static bool isActNeedShow(ReChargeActConfigData config){
            // The checks run in order: system unlock, then the config's open flag, then the
            // per-type rule. The first failing check returns false.
            bool open = AppCC.instance.myPlayerController.isSysOpen( config.getSysID() );
            if( !open ){
                return false; 
            }

            bool open2 = config.isOpen();
            if( !open2 ){
                return false;
            }

            // The button is hidden once all drops for today's online-award day are drawn, or if
            // that day has no config.
            if (config.getId() == ReChargeActConfigData.RE_ONLINE) {//在线
                // Example: current_day 2 whose day config lists 3 drops. A draw_count of 3 hides
                // the button and 2 keeps it.
                MessageCreateOnlineAwardNotify onlineAward = AppCC.instance.mailController.getOnlineAward();
                DayOnlineAwardConfigData dayConfig = CDMC.instance.getData(ConfigDataType.ONLINE_DAY_ACT, onlineAward.current_day) as DayOnlineAwardConfigData;
                if (dayConfig == null) {
                    return false;
                }
                int dropCount = dayConfig.getDropList().Count;
                if (onlineAward.draw_count >= dropCount) {
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_PRAY) {//祈愿转盘
                int prayState = AppCC.instance.mailController.getPrayState();
                // Pray state 3 is the end of the draw, so the button is hidden.
                if (prayState == 3) {//抽奖结束
                    return false;
                }
            }else if (config.getId() == ReChargeActConfigData.RE_KAI_FU) {
                // The first param is used as a day count. The button shows while the global server
                // time lies between the raw server start time and the day base plus that many
                // days, both ends included. Example: a first param of 7 ends the window 604800 s
                // after the day base. Outside the window, it stays shown only if some
                // KAIFU_DROP_ACT entry has an activity mail for this config id.
                int actId = config.getParamList()[0];

                RoleData player = AppCC.instance.myPlayerController.getRoleData();
                int srvTime = player.getServerStartTime();
                int zerotTime = UtilityFunction.getZeorDateSecs(srvTime);
                int day1 = 0;
                int day2 = actId*3600*24;
                int sTime1 = day1 + srvTime;
                int sTime2 = day2 + zerotTime;
                int time = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME);
                int t1 = sTime1;
                int t2 = sTime2;
                if (time >= t1 && time <= sTime2) {
                    return true;
                }

                Dictionary<int, BaseConfigData> dic = CDMC.instance.getDataArray(ConfigDataType.KAIFU_DROP_ACT);
                foreach (KaiFuConfigData dropConfig in dic.Values) {
                    ClientMailInfo mail = AppCC.instance.mailController.getActMailBy( dropConfig.getMailType() , config.getId() );
                    if (mail != null) {
                        return true;
                    }
                }
                return false;
                
            } else if (config.getId() == ReChargeActConfigData.RE_LING_SHOU) {
                // Hidden once the creature named in the first param is activated.
                int lingShou = config.getParamList()[0];
                ClientLingShouInfo lingShouInfo = AppCC.instance.itemController.getLingShou( lingShou );
                if( lingShouInfo != null && lingShouInfo.status == kLingShouStatus.kLingShouStatus_Active ){
                    return false;
                }
                
            } else if (config.getId() == ReChargeActConfigData.RE_MONTHCARD) {// 月卡
                if( GameCommonInfo.bHideMonthCard ){
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_LOGIN) {// 签到
                // Hidden when the login day goes past the number of entries in config table 210.
                Dictionary<int, BaseConfigData> dic2 = ConfigDataManagerCenter.getInstance().getDataArray(210);
                int count2 = dic2.Count;
                // Example: table 210 has 7 entries. current_day 8 hides the button and 7 keeps it.
                MessageCreateLoginAwardNotify _loginInfo = AppCC.instance.mailController.getLoginAward();
                if (_loginInfo.current_day > count2) {
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_ROTATE) {
                // Rotate info for the first param must exist, or the button is hidden.
                RotateInfo rotateInfo = AppCC.instance.mailController.getRotate(config.getParamList()[0]);
                if (rotateInfo == null) {
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_VIPBUY) {// VIP生日
                // The RE_VIPBUY config is looked up again by its constant id instead of using
                // config. The first param whose GM activity is running gives actId, and 0 means
                // none is running.
                int actId = 0;
                ReChargeActConfigData VipLvConfig = CDMC.instance.getData(ConfigDataType.RECHARGE_ACT, ReChargeActConfigData.RE_VIPBUY) as ReChargeActConfigData;
                List<int> list2 = VipLvConfig.getParamList();
                foreach (int actId2 in list2) {
                    ActivityInfo info = AppCC.instance.mailController.getGMActivity(actId2);
                    if (info != null) {
                        actId = info.actid;
                        break;
                    }
                }
                if (actId == 0) {
                    return false;
                }
                ConsumePayActConfigData gmConfig = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, actId) as ConsumePayActConfigData;
                if (gmConfig == null) {
                    return false;
                }
                // The player's VIP level must fall inside some RECHARGE_ID entry's min and max
                // among the activity's second param list. Example: level 5 with entries for 0 to 3
                // and 4 to 8 picks the second. A matched id of 0 counts as no match.
                List<int> vipConfigList = gmConfig.getParam2List();
                int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
                int configId = 0;
                foreach (int rchargeId in vipConfigList) {
                    ReChargeConfigData rConfig = CDMC.instance.getData(ConfigDataType.RECHARGE_ID, rchargeId) as ReChargeConfigData;
                    int minVip = rConfig.getMinVip();
                    int maxVip = rConfig.getMaxVip();
                    if (vipLevel >= minVip && vipLevel <= maxVip) {
                        configId = rchargeId;
                        break;
                    }
                }
                if (configId == 0) {
                    return false;
                }
                
            } else if (config.getId() == ReChargeActConfigData.RE_VIPLVAWARD) {//VIP
                // Each award has state 0 (nothing), 1 (mail waiting) or 2 (mail read). The button
                // is hidden only when every award is in state 2.
                bool isAwardOver = true;
                int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
                Dictionary<int, BaseConfigData> vipAward = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.VIP_LEVEL_ACT);
                foreach (VipAwardConfigData awardConfig in vipAward.Values) {
                    int state = 0;
                    int configId = config.getId();
                    // isRead only counts when no mail is waiting, so a waiting mail gives state 1
                    // even if the read flag is also set.
                    Boolean isRead = AppCC.instance.mailController.isActMailRead(awardConfig.getMailType(), awardConfig.getId());
                    ClientMailInfo info = AppCC.instance.mailController.getActMailBy(awardConfig.getMailType(), awardConfig.getId());
                    if (info != null) {
                        state = 1;
                    } else if (isRead) {
                        state = 2;
                    }
                    if (state != 2) {
                        isAwardOver = false;
                    }
                }
                if (isAwardOver) {
                    return false;
                }
                
            } else if (config.getId() == ReChargeActConfigData.RE_DAYPAY) {// 每日划算
                // Hidden only when no param's GM activity is running and no award can be
                // collected. Either one keeps it shown.
                bool actOpen = true;
                List<int> actIdList = config.getParamList();
                var item = AppCC.instance.uiController.canRechargeActGainAwardBy(config.getId());
                foreach (int actId in actIdList) {
                    ActivityInfo info = AppCC.instance.mailController.getGMActivity(actId);
                    if (info != null) {
                        actOpen = false;
                        break;
                    }
                }
                if (actOpen && !item) {
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_LIMITLESS) {// 不限次数
                // The same rule as RE_DAYPAY, but only the first param's GM activity is checked.
                bool actOpen = true;
                var item = AppCC.instance.uiController.canRechargeActGainAwardBy(config.getId());
                ActivityInfo info = AppCC.instance.mailController.getGMActivity(config.getFirstParam());
                if (info != null) {
                    actOpen = false;
                }
                if (actOpen && !item) {
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_7_PAY
                || config.getId() == ReChargeActConfigData.RE_TIME_TOTLE_PAY
                    || config.getId() == ReChargeActConfigData.RE_SINGLE_PAY) {
                // The loop stops at the first running activity, so hasMailList only counts mails
                // of params before it. This does not matter, because a running activity already
                // keeps the button shown.
                bool actOpen = true;
                bool hasMailList = false;
                List<int> actIdList = config.getParamList();
                foreach (int actId in actIdList) {
                    ActivityInfo info = AppCC.instance.mailController.getGMActivity(actId);
                    if (info != null) {
                        actOpen = false;
                        break;
                    }
                    ConsumePayActConfigData configData = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, actId) as ConsumePayActConfigData;
                    if (configData == null) {
                        continue;
                    }
                    // A mail still held for a param keeps the button shown after that activity has
                    // stopped running.
                    ClientMailInfo clientInfo = AppCC.instance.mailController.getActMailBy(configData.getMailType(), actId);
                    if (clientInfo != null) {
                        hasMailList = true;
                    }
                }
                if (actOpen && !hasMailList) {
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_LOOP) {// 循环
                // A missing loop config hides the button. Otherwise the running-or-award rule is
                // applied over the loop's pay list.
                LoopPayConfigData loopConfig = CDMC.instance.getData(ConfigDataType.LOOP_PAY_ACT, config.getFirstParam()) as LoopPayConfigData;
                if (loopConfig == null) {
                    return false;
                }
                List<int> payIdList = loopConfig.getPayList();
                bool actOpen = true;
                var item = AppCC.instance.uiController.canRechargeActGainAwardBy(config.getId());
                foreach (int actId in payIdList) {
                    ActivityInfo info = AppCC.instance.mailController.getGMActivity(actId);
                    if (info != null) {
                        actOpen = false;
                        break;
                    }
                }
                   
                if (actOpen && !item) {
                        return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_DAY_ANY_PAY) {// 每日任意消费
                // The same rule as the pay types above: a running activity or a held activity mail
                // keeps the button.
                bool actOpen = true;
                bool hasMailList = false;
                List<int> actIdList = config.getParamList();
                foreach (int actId in actIdList) {
                    ActivityInfo info = AppCC.instance.mailController.getGMActivity(actId);
                    if (info != null) {
                        actOpen = false;
                        break;
                    }
                    ConsumePayActConfigData configData = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, actId) as ConsumePayActConfigData;
                    if (configData == null) {
                        continue;
                    }
                    ClientMailInfo clientInfo = AppCC.instance.mailController.getActMailBy(configData.getMailType(), actId);
                    if (clientInfo != null) {
                        hasMailList = true;
                    }
                }
                if (actOpen && !hasMailList) {
                    return false;
                }
            } else if (config.getId() == ReChargeActConfigData.RE_DAY_GIFT) {// BUY_DAILY_GIFT
                // The daily gift shows only while some param's GM activity is running. A
                // collectable award does not keep it.
                bool actOpen = true;
                List<int> actIdList = config.getParamList();
                foreach (int actId in actIdList) {
                    ActivityInfo info = AppCC.instance.mailController.getGMActivity(actId);
                    if (info != null) {
                        actOpen = false;
                        break;
                    }
                }
                if (actOpen) {
                    return false;
                }
            }

            // Types without a rule, and types whose rule found no reason to hide, reach here.
            return true;
        }
        /// <summary>
        /// Shows the reward marker (m_userWrapper) on each visible button whose activity has a
        /// reward to collect.
        /// </summary>
        public void updateAwardState() {
            // Each visible button's marker is set or cleared on every call, so no marker is left
            // over from an earlier state.
            foreach (UIImageButtonWrapper itemWrapper in m_mySelectList) {
                if (!itemWrapper.visible) {
                    continue;
                }
                ReChargeActConfigData itemData = ( ReChargeActConfigData )itemWrapper.getParam();
                // Unlike setCheck, a null param is skipped here.
                if (itemData == null) {
                    continue;
                }
                var item = AppCC.instance.uiController.canRechargeActGainAwardBy(itemData.getId());
                if( item ){
                    itemWrapper.m_userWrapper.show();
                }else{
                    itemWrapper.m_userWrapper.hide();
                }
                
            }
        }

        /// <summary>
        /// Scratch list reused by updateList. It is cleared on each call, so no entry is carried
        /// over.
        /// </summary>
        List<ReChargeActConfigData> m_sortList = null;
        /// <summary>
        /// Number of buttons that fit in the visible list area. More than this turns on the
        /// m_zhezhaoSP overlay.
        /// </summary>
        public int m_onePage = 7;

        /// <summary>
        /// Ascending by the config's sort value.
        /// </summary>
        private int compare( ReChargeActConfigData configx , ReChargeActConfigData configy ){
            // List.Sort is not stable, so entries with equal sort values can come out in any
            // order.
            return UtilityFunction.compareInt( configx.getSort() , configy.getSort() );
        }
        /// <summary>
        /// Rebuilds the list from the activities that pass isActNeedShow, sorted by sort value. It
        /// then selects targetType if shown, otherwise the first entry, and scrolls to match.
        /// </summary>
        public void updateList( int targetType ) {
            // All buttons are deactivated and the list is scrolled to the top before refilling.
            resetList();

            int firstId = -1;
            int selectId = -1;
            int scrollIndex = 0;
            m_sortList.Clear();
            // Every entry of m_dic is checked. The order of m_dic.Values does not matter, because
            // the list is sorted next.
            foreach( ReChargeActConfigData config in m_dic.Values ){
                bool can = isActNeedShow( config );
                if( !can ){
                    continue;
                }
                m_sortList.Add(config);
            }
            m_sortList.Sort( compare );
            int i = 0;
            for( int j = 0 ; j < m_sortList.Count ; j++ ){
				 ReChargeActConfigData config = m_sortList[j];
                // i counts the buttons filled. Buttons past i stay inactive after resetList.
                UIImageButtonWrapper imageWrapper = m_mySelectList[i];
                // The param is set before the grid item is activated, so every visible button
                // carries its config.
                imageWrapper.setParam( config ) ;
                imageWrapper.m_imageLabel.text = config.getName();
                imageWrapper.m_noticeSP.hide();
                m_MyGrid.activeItemAt( i );
                // firstId ends as the entry with the lowest sort value, the fallback selection.
                if( firstId == -1 ){
                    firstId = config.getId();
                }
				if( config.getId() == targetType ){
					selectId = config.getId();
                    scrollIndex = i;
				}
                i++;
            }

            if( m_zhezhaoSP != null ){
                if (m_sortList.Count > m_onePage) {
                    m_zhezhaoSP.show();
                }else{
                    m_zhezhaoSP.hide();
                }
            }
			int onePage = m_onePage;
			// If the chosen type is already shown, showWrapper returns early, but setCheck still
			// redraws the markers for the new fill. If nothing passed the filter, neither branch
			// runs and the detail view keeps what it showed.
			if( selectId != -1 ){
				setCheck( selectId);
				showWrapper(selectId);
                // Scroll fraction = (index - page) / (count - page). Example: 10 entries, page 7,
                // selected index 8 gives (8-7)/(10-7) = 0.33.
                int maxItem = i;
                int cscrollIndex = scrollIndex - onePage;
                int totalDis = maxItem - onePage;
                m_ScrollWrapper.scrollTo( 0 , (float)cscrollIndex/(float)totalDis );
			}else if( firstId != -1 ){
				setCheck( firstId );
				showWrapper(firstId);
                m_ScrollWrapper.scrollToTop( );
			}
            // When all entries fit on one page, the list is put back to the top, overriding the
            // scroll set above.
            if (i <= onePage) {
                m_ScrollWrapper.scrollToTop();
            }
        }
    }
}
