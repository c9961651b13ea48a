/*
 * Renders the ranked screen from the player's cached data and config: the leaderboard rows, the
 * player's own tier and stats, today's reward preview and the cooldown text. When preparing the
 * window, SingleScoreMediator calls reset, setLimit, setMySingleInfo, setRankList and updateCD in
 * that order. While the window is visible, it calls single methods again on later notifications.
 * onInitWrapper reads the row cap and the check-in threshold once, and updateCD sets m_isCheckIn,
 * which the fight button reads on its next click. Leaderboard rows come from a pool in
 * m_mySelectList that grows as needed and is reused across calls, and button clicks become facade
 * notifications, prompts or popups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    /// <summary>
    /// Main ranked screen: leaderboard, own tier and stats, daily reward preview and the cooldown
    /// text.
    /// </summary>
    class SingleScoreView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IPopupEventListener
    {

        #region UI声明
        /// <summary>
        /// SingleScoreMediator binds and removes this button's listener in its addEvent and
        /// removeEvent; onInitWrapper binds only the other four buttons.
        /// </summary>
        public UIImageButtonWrapper m_btnClose;

        public UIWrapper m_memberCon;

        public UIScrollItemGridWrapper m_MyGrid;

        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// Row wrappers created so far, index-aligned with the grid's items: entry n is the row
        /// that activeItemAt(n) shows.
        /// </summary>
        protected List<PkScoreRankItemWrapper> m_mySelectList;

        public TextFieldWrapper m_noRankTxt;

        public UIWrapper m_myBandCon;

        public TextFieldWrapper m_levelTxt;

        public TextFieldWrapper m_rankTxt;

        public TextFieldWrapper m_scoreTxt;

        public TextFieldWrapper m_countTxt;

        public TextFieldWrapper m_rateTxt;

        public UIWrapper m_dayAwardCon;

        public UILabelWrapper m_awardTxt;

        public UILabelWrapper m_awardCountTxt;

        /// <summary>
        /// Item slots for the daily reward preview; reset clears and hides them, and setLimit fills
        /// and shows them from the front.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList;

        public TextFieldWrapper m_cdTxt;

        public UIImageButtonWrapper m_btnAward;

        public UIImageButtonWrapper m_btnShop;

        public UIImageButtonWrapper m_btnHistory;

        public UIImageButtonWrapper m_btnFight;

        #endregion


        /// <summary>
        /// True when the cooldown left is at or under m_checkInSecs; while it is true the fight
        /// button shows a prompt and opens nothing.
        /// </summary>
        private bool m_isCheckIn;
        /// <summary>
        /// Check-in threshold in seconds from config 43/137; it stays 0 when that entry is missing,
        /// so check-in then holds only while no cooldown time is left.
        /// </summary>
        private int m_checkInSecs;
        /// <summary>
        /// Null until setLimit first runs; onDispose does not clear these lists, so the cached
        /// tiers stay after the wrappers are disposed.
        /// </summary>
        private List<int> m_countList;
        private List<int> m_dropList;

        /// <summary>
        /// Upper bound on leaderboard rows drawn; config 43/121 overrides it when present.
        /// </summary>
        private int m_maxCount = 50;

        /// <summary>
        /// Base disposal runs first. Then each wrapper field is passed to UIWrapperHelper with the
        /// caller's destroy flag and set to null, so the view keeps no references to disposed
        /// wrappers.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_cdTxt, false, destroy, true);
            this.m_cdTxt = null;
            UIWrapperHelper.instance.dispose(this.m_noRankTxt, false, destroy, true);
            this.m_noRankTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_awardCountTxt, false, destroy, true);
            this.m_awardCountTxt = null;
            UIWrapperHelper.instance.dispose(this.m_awardTxt, false, destroy, true);
            this.m_awardTxt = null;
            UIWrapperHelper.instance.dispose(this.m_dayAwardCon, false, destroy, true);
            this.m_dayAwardCon = null;
            UIWrapperHelper.instance.dispose(this.m_HeadList, false, destroy, true);
            this.m_HeadList = null;
            UIWrapperHelper.instance.dispose(this.m_countTxt, false, destroy, true);
            this.m_countTxt = null;
            UIWrapperHelper.instance.dispose(this.m_rateTxt, false, destroy, true);
            this.m_rateTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnShop, false, destroy, true);
            this.m_btnShop = null;
            UIWrapperHelper.instance.dispose(this.m_btnHistory, false, destroy, true);
            this.m_btnHistory = null;
            UIWrapperHelper.instance.dispose(this.m_btnFight, false, destroy, true);
            this.m_btnFight = null;

            UIWrapperHelper.instance.dispose(this.m_levelTxt, false, destroy, true);
            this.m_levelTxt = null;
            UIWrapperHelper.instance.dispose(this.m_rankTxt, false, destroy, true);
            this.m_rankTxt = null;
            UIWrapperHelper.instance.dispose(this.m_scoreTxt, false, destroy, true);
            this.m_scoreTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnAward, false, destroy, true);
            this.m_btnAward = null;

            UIWrapperHelper.instance.dispose(this.m_memberCon, false, destroy, true);
            this.m_memberCon = null;
            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_myBandCon, false, destroy, true);
            this.m_myBandCon = null;

            UIWrapperHelper.instance.dispose(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
        }

        /// <summary>
        /// Reads the seconds left on cooldown 1006 from the player controller and refreshes both
        /// m_isCheckIn and the text. E.g. with m_checkInSecs 60: 90 seconds left shows string 2402
        /// and leaves the fight button usable, 30 left shows 2405 and sets check-in, and 0 left
        /// clears the text. m_isCheckIn changes only when this runs, so the fight button acts on
        /// the value from the last call.
        /// </summary>
        public void updateCD()
        {
            int cd = 0;

            ClientCDInfo cdInfo = AppCC.instance.myPlayerController.getCDInfo(1006);
            if (cdInfo != null)
            {
                cd = cdInfo.lefttime;
            }

            // With no cooldown record cd stays 0, which is always at or under a threshold of 0 or
            // more, so the check-in state is set then too.
            if (cd <= this.m_checkInSecs)
            {
                this.m_isCheckIn = true;
            }
            else
            {
                this.m_isCheckIn = false;
            }

            // A lefttime of zero or below clears the text instead of formatting a countdown.
            if (cd <= 0)
            {
                this.m_cdTxt.m_content.text = string.Empty;
            }
            else
            {
                string result = GameFunction.getCountDayHourMinSecs(cd);

                if (!this.m_isCheckIn)
                {
                    // Strings 2402 and 2405 tell the normal countdown apart from the check-in
                    // window countdown.
                    this.m_cdTxt.m_content.text = LanguageConfig.instance.getCommonString(2402, result);
                }
                else
                {
                    this.m_cdTxt.m_content.text = LanguageConfig.instance.getCommonString(2405, result);
                }

                
            }
        }
        

        /// <summary>
        /// Binds the award, shop, history and fight buttons to this view's click handler;
        /// setRankList binds rank row buttons later, as it creates them. The pool list is created
        /// here, so setRankList relies on this having run.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnShop.addListener(this);
            this.m_btnHistory.addListener(this);
            this.m_btnFight.addListener(this);
            this.m_btnAward.addListener(this);

            this.m_mySelectList = new List<PkScoreRankItemWrapper>();

            // Config values are read once at setup; a missing entry keeps the default, 50 rows or
            // 0 seconds.
            ConstConfigData data = CDMC.instance.getData(43, 121) as ConstConfigData;
            if (data != null)
            {
                this.m_maxCount = data.getFirstIntValue();
            }

            ConstConfigData checkInData = CDMC.instance.getData(43, 137) as ConstConfigData;
            if (checkInData != null)
            {
                this.m_checkInSecs = checkInData.getFirstIntValue();
            }
        }

        /// <summary>
        /// Grid items are only deactivated, not destroyed, so their wrappers stay in m_mySelectList
        /// and setRankList reactivates just the rows it fills.
        /// </summary>
        public void resetScroll()
        {
            this.m_ScrollWrapper.scrollToTop();
            this.m_MyGrid.deactiveItems();
        }

        /// <summary>
        /// Returns the view to an empty state before a full redraw: scroll at top, no rows, no
        /// empty-list text, and every reward slot cleared and hidden.
        /// </summary>
        public void reset()
        {
            this.resetScroll();
            this.m_noRankTxt.hide();

            foreach (ButtonHookWrapper wrapper in this.m_HeadList)
            {
                wrapper.reset();
                wrapper.hide();
            }

        }

        public void setLimit()
        {
            // The reward tiers are loaded once and cached; m_countList and m_dropList are
            // index-aligned, match count to drop id.
            if (this.m_countList == null)
            {
                ConstConfigData countData = CDMC.instance.getData(43, 132) as ConstConfigData;
                ConstConfigData dropData = CDMC.instance.getData(43, 133) as ConstConfigData; 
                m_countList = new List<int>();
                m_dropList = new List<int>();

                m_countList.AddRange(countData.getValueList());
                m_dropList.AddRange(dropData.getValueList());       
            }

            LimitInfo countInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo(95);
            // Day limit 95 gives today's finished fight count, which chooses the reward tier.
            int count = countInfo.doneCount;

            // max stays 0 until a tier is picked, so 0 marks that no threshold was above today's
            // count.
            int dropId = 0;
            int max = 0;
            int maxDropId = 0;
            int maxCount = 0;
            for (int i = 0; i < this.m_countList.Count; i++)
            {
                int value = m_countList[i];
                // Picks the first tier whose threshold is above today's count, so a threshold of
                // exactly the count is already passed. E.g. thresholds [1,3,5] with count 3 give
                // 5.
                if (value > count && max == 0)
                {
                    max = value;
                    dropId = this.m_dropList[i];
                }

                // Tracks the largest threshold as well, to use once every tier has been passed.
                if (value > maxCount)
                {
                    maxCount = value;
                    maxDropId = this.m_dropList[i];
                }
            }

            // All tiers passed, so the top tier's reward is shown.
            if (max == 0)
            {
                // E.g. thresholds [1,3,5] with count 6 pick no tier, so the drop paired with 5 is
                // used and max becomes 5.
                dropId = maxDropId;
                max = maxCount;
            }
            
            this.m_awardTxt.text = LanguageConfig.instance.getCommonString(2394);
            int countNumLess = 1;
            // The shown number is 1 before the first fight of the day and 0 after.
            if (count > 0)
            {
                countNumLess = 0;
            }
            // String 2398 takes countNumLess as its argument, which depends only on whether count
            // is above 0, not on the tier chosen.
            this.m_awardCountTxt.text = LanguageConfig.instance.getCommonString(2398, countNumLess);
            // Each pair's m_key is hooked as the shown item and m_value becomes its text. Slots
            // are only filled here, never hidden, so hiding leftovers from an earlier call is left
            // to reset.
            List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropId);

            int index = 0;
            foreach (KeyValueVO vo in dropList)
            {
                // Reward items beyond the number of head slots are not shown.
                if (index >= this.m_HeadList.Count)
                {
                    break;
                }

                ButtonHookWrapper button = m_HeadList[index];
                UIUtility.hookLazyObjectWithWords(vo.m_key, vo.m_value.ToString(), button);
                button.show();
                index++;
            }
        }

        /// <summary>
        /// If the proxy has no record for the player, the method returns and the tier and stats
        /// keep what they last showed.
        /// </summary>
        public void setMySingleInfo()
        {
            ClientSinglePKScorePlayerInfo info = PkMatchProxy.getMySingleScoreInfoHelper();
            if (info == null)
            {
                return;
            }

            // The tier config is chosen by score alone; its big and small icon ids become sprite
            // names after the fixed prefixes, and snap is called on both sprites once their names
            // change.
            SingleScoreLvConfigData lvData = ConfigDataManagerCenter.getSingleScoreLvConfig(info.score);
            m_levelTxt.m_label.text = lvData.getName();
            m_levelTxt.m_bgSP.spriteName = "band" + lvData.getBigIcon();
            m_levelTxt.m_SP.spriteName = "small_" + lvData.getSmallIcon();
            m_levelTxt.m_bgSP.snap();
            m_levelTxt.m_SP.snap();

            m_rankTxt.m_content.text = info.rank.ToString();
            // A rank of 0 or below replaces the number just set with string 1724.
            if (info.rank <= 0)
            {
                m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString(1724);
            }

            m_scoreTxt.m_content.text = info.score.ToString();

            m_countTxt.m_content.text = info.totalfightcount.ToString();

            // A count of zero is treated as 1 to avoid dividing by zero, giving 0.0% with no
            // fights. E.g. 3 wins of 8 fights gives 37.5.
            int totalCount = info.totalfightcount;
            if (totalCount == 0)
            {
                totalCount = 1;
            }

            float per = ((float)info.wincount / (float)totalCount) * 100;

            // f1 keeps one decimal, so 2 wins of 3 fights gives 66.7 after rounding.
            string rateText = per.ToString("f1");

            m_rateTxt.m_content.text = LanguageConfig.instance.getCommonString(967, rateText);
        }



        /// <summary>
        /// Fills rows from the front of memberList, reusing pooled wrappers and creating grid items
        /// only when the pool runs out. E.g. with 10 pooled rows, 60 entries and m_maxCount 50,
        /// rows 0 to 9 are reused, 40 are created and items 0 to 49 are activated. count always
        /// equals i here. Rows past the new size are not deactivated here; callers that need that
        /// run resetScroll first.
        /// </summary>
        public void setRankList(List<ClientSinglePKScorePlayerInfo> memberList)
        {
            int count = 0;

            int size = memberList.Count;

            // Only the first m_maxCount entries are drawn; the rest of the list is ignored.
            if (size > this.m_maxCount)
            {
                size = this.m_maxCount;
            }

            for (int i = 0; i < size; i++)
            {
                PkScoreRankItemWrapper wrapper = null;

                GameObject go = null;
                if (count >= this.m_mySelectList.Count)
                {                
                    go = this.m_MyGrid.createItem();
                    wrapper = go.GetComponent<PkScoreRankItemWrapper>();   
                    this.m_mySelectList.Add(wrapper);

                    // Listeners are bound only when an item is first created, so reused items
                    // never get a second handler.
                    foreach (var button in wrapper.m_memberList)
                    {
                        button.addListener(this);
                        // The role key sends these clicks to the role branch of
                        // onUIButtonWrapperClick, ahead of the identity checks.
                        button.buttonKey = "role";
                    }
                }
                else
                {
                    wrapper = this.m_mySelectList[count];
                }

                wrapper.setSingleDetails(memberList[i]);

                this.m_MyGrid.activeItemAt(count);

                count++;

            }

            // The empty text depends on the full list's size, not on how many rows were drawn.
            if (memberList.Count == 0)
            {
                this.m_noRankTxt.show();
            }
            else
            {
                this.m_noRankTxt.hide();
            }

        }

        #region IPopupEventListener 成员

        /// <summary>
        /// Receives the choice from the menu opened on a rank row; only entries of type 1 are
        /// handled, by RoleUtility.
        /// </summary>
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

        #endregion

        #region IPromptEventListener 成员
        /// <summary>
        /// Only an Ok answer whose param is the string buy sends the purchase notification; param
        /// is cast straight to string.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string command = (string)param;
                if (command.Equals("buy"))
                {
                    ApplicationFacade.getInstance().SendNotification("BUY_SINGLE_SCORE_COUNT_DO");
                }
            }
        }
        #endregion

        #region IUIButtonWrapperEventListener 成员
        /// <summary>
        /// Role rows are matched by buttonKey first; other buttons are matched by identity against
        /// the view's fields.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("role"))
            {
                // The row's param is cast to ClientSingleRoleInfo; rows of player type 2 and the
                // player's own row open no menu.
                ClientSingleRoleInfo roleData = (ClientSingleRoleInfo)wrapper.getParam();
                
                if (roleData.playertype == 2)
                {
                    return;
                }
                
                int charId = roleData.charid;
                if (charId == GameCommonInfo.MY_UID)
                {
                    return;
                }
                
                // Passing this as the listener routes the menu's choice back to onClickPopUpMenu,
                // with the char id as text.
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, charId.ToString());
            }
            else if (wrapper.Equals(this.m_btnAward))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_SINGLE_SCORE_AWARD");
            }
            else if (wrapper.Equals(this.m_btnFight))
            {
                // While in the check-in window the fight button only shows a hint.
                if (m_isCheckIn)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2406));
                    return ;
                }

                // Outside the check-in window, the fight button opens the invite mediator
                // directly.
                GameFunction.showMediator("SINGLE_INVITE_MEDIATOR");
            }
            else if (wrapper.Equals(this.m_btnHistory))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_SINGLE_SCORE_HISTORY");
            }
            else if (wrapper.Equals(this.m_btnShop))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_D_SHOP_8");         
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }  
        #endregion
    }
}
