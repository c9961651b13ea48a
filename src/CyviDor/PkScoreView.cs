/*
 * Drives a ranked score panel. It shows the player's own band (level badge, rank, score, members
 * and summed power), a capped and pooled list of rank entries, and the remaining fight count with
 * a cooldown, and it routes button clicks to popups, prompts or notifications. onInitWrapper must
 * run first, because it registers listeners, creates the item pool and reads the list cap. reset
 * clears the view, then setLimit, setLeftCount, setMyBandInfo and setRankList fill it; updateCD
 * relies on the flag that setLeftCount stores on the count text. Clicks on member buttons and on
 * the add-count, award, fight, history and shop buttons all arrive in onUIButtonWrapperClick, and
 * the buy prompt answers through onPromptResponse.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using com.bridano.v2.pkmatch;
using com.bridano.v2.character;

namespace CyviDor {
    internal class PkScoreView : UIWindowWrapper,IPromptEventListener,IUIButtonWrapperEventListener,IPopupEventListener
    {

        public UIImageButtonWrapper m_btnClose;
        public UIWrapper m_memberCon;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of rank item wrappers created from m_MyGrid. Entries are reused by index across
        /// setRankList calls, and the pool only grows there.
        /// </summary>
        protected List<PkScoreRankItemWrapper> m_mySelectList;
        public TextFieldWrapper m_noRankTxt;

        public UIWrapper m_myBandCon;
        /// <summary>
        /// Buttons for the player's own band members. Each one is keyed "role" and carries that
        /// member's ClientBandRoleInfo as its param once setMyBandInfo has filled it.
        /// </summary>
        public List<UIImageButtonWrapper> m_myMemberList;
        public TextFieldWrapper m_levelTxt;
        public TextFieldWrapper m_rankTxt;
        public TextFieldWrapper m_scoreTxt;
        public TextFieldWrapper m_powerTxt;
        public UIImageButtonWrapper m_btnAward;
        public UIImageButtonWrapper m_btnShop;

        public UIImageButtonWrapper m_btnHistory;
        public UIImageButtonWrapper m_btnFight;
        /// <summary>
        /// Besides its labels, this text's param holds a 0/1 flag: 1 when the remaining count has
        /// reached the maximum, read by updateCD.
        /// </summary>
        public TextFieldWrapper m_leftCountTxt;
        public UIImageButtonWrapper m_btnAddCount;
        /// <summary>
        /// Upper bound on rows shown by setRankList; it is 50 unless the config entry read in
        /// onInitWrapper replaces it.
        /// </summary>
        private int m_maxCount = 50;
        /// <summary>
        /// Runs base cleanup first, then disposes every child wrapper and nulls its field, so the
        /// view keeps no references after disposal.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_noRankTxt,false,destroy);
            m_noRankTxt = null;
            UIWrapperHelper.instance.dispose(m_btnClose,false,destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_myMemberList,false,destroy);
            m_myMemberList = null;
            UIWrapperHelper.instance.dispose(m_leftCountTxt,false,destroy);
            m_leftCountTxt = null;
            UIWrapperHelper.instance.dispose(m_btnAddCount,false,destroy);
            m_btnAddCount = null;
            UIWrapperHelper.instance.dispose(m_btnShop,false,destroy);
            m_btnShop = null;
            UIWrapperHelper.instance.dispose(m_btnHistory,false,destroy);
            m_btnHistory = null;
            UIWrapperHelper.instance.dispose(m_btnFight,false,destroy);
            m_btnFight = null;
            UIWrapperHelper.instance.dispose(m_levelTxt,false,destroy);
            m_levelTxt = null;
            UIWrapperHelper.instance.dispose(m_rankTxt,false,destroy);
            m_rankTxt = null;
            UIWrapperHelper.instance.dispose(m_scoreTxt,false,destroy);
            m_scoreTxt = null;
            UIWrapperHelper.instance.dispose(m_powerTxt,false,destroy);
            m_powerTxt = null;
            UIWrapperHelper.instance.dispose(m_btnAward,false,destroy);
            m_btnAward = null;
            UIWrapperHelper.instance.dispose(m_memberCon,false,destroy);
            m_memberCon = null;
            UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_myBandCon,false,destroy);
            m_myBandCon = null;
            UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy);
            m_mySelectList = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Own-member buttons share the "role" key with rank-item member buttons, so
            // onUIButtonWrapperClick handles both in one branch before it checks specific buttons.
            foreach (UIImageButtonWrapper btn in m_myMemberList)
            {
                btn.addListener(this);
                btn.buttonKey = "role";
            }
            m_btnShop.addListener(this);
            m_btnHistory.addListener(this);
            m_btnFight.addListener(this);
            m_btnAward.addListener(this);
            m_btnAddCount.addListener(this);
            m_mySelectList = new List<PkScoreRankItemWrapper>();
            // If this config entry is missing, the default cap of 50 stays.
            ConstConfigData confg = CDMC.instance.getData(43,121) as ConstConfigData;
            if(confg!=null)
            {
                m_maxCount = confg.getFirstIntValue();
            }
        }

        public void resetScroll()
        {
            // Scrolls to the top and deactivates all grid items, so a following setRankList starts
            // from an empty grid.
            m_ScrollWrapper.scrollToTop(true);
            m_MyGrid.deactiveItems();
        }
        public void reset()
        {
            resetScroll();
            // Clears the full-count flag and the countdown text. Member buttons and the no-rank
            // text stay hidden until setMyBandInfo or setRankList shows them again.
            m_leftCountTxt.setParam(0);
            m_leftCountTxt.m_content2.text = string.Empty;
            foreach (UIImageButtonWrapper wrapper in m_myMemberList)
            {
                wrapper.hide();
            }
            m_noRankTxt.hide();
        }
        public void setLimit()
        {
            // The day-limit info is not displayed here. It is stored as the add-count button's
            // param so that a click can work out the remaining purchases from it.
            LimitInfo info = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo(93);
            m_btnAddCount.setParam(info);
        }
        public void setLeftCount()
        {
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            VipConfigData vipConfg = CDMC.instance.getData(56,role.getVipLevel()) as VipConfigData;
            // The maximum comes from the VIP config row for the player's VIP level. For example,
            // left 5 and max 5 sets the flag to 1 and updateCD then shows no countdown, while left
            // 3 sets it to 0.
            int maxCount = vipConfg.getPkScoreCount();
            int leftCount = role.getPkScoreCount();
            m_leftCountTxt.m_label.text = leftCount.ToString();
            m_leftCountTxt.m_content.text = maxCount.ToString();
            if(leftCount>=maxCount)
            {
                m_leftCountTxt.setParam(1);
            }
            else
            {
                m_leftCountTxt.setParam(0);
            }
        }
        /// <summary>
        /// Called repeatedly to show the remaining recovery time in parentheses beside the count.
        /// It shows nothing when the count is full, when no cooldown entry exists, or when that
        /// entry's time is zero or less.
        /// </summary>
        public void updateCD()
        {
            bool isMax = false;
            // The cast assumes reset or setLeftCount has already set the param to an int.
            int max = (int)m_leftCountTxt.getParam();
            if (max == 1)
            {
                isMax = true;
            }
            if (isMax)
            {
                m_leftCountTxt.m_content2.text = string.Empty;
                return;
            }
            int left = 0;
            ClientCDInfo cdInfo = AppCC.instance.myPlayerController.getCDInfo(102);
            if (cdInfo != null)
            {
                left = cdInfo.lefttime;
            }
            if (left <= 0)
            {
                m_leftCountTxt.m_content2.text = string.Empty;
                return;
            }
            string countDownText = GameFunction.getCountDownStr(left,true);
            m_leftCountTxt.m_content2.setText("(" + countDownText + ")");
        }
        public void setMyBandInfo()
        {
            // Without own score info the method returns, and the fields stay as reset left them.
            ClientPKScorePlayerInfo mlInfo = PkMatchProxy.getMyPKScoreInfoHelper();
            if (mlInfo == null)
            {
                return;
            }
            // The level config is chosen from the score. Its big and small icon names get prefixes
            // to form sprite names, and snap() resizes each sprite after the change.
            PkScoreLvConfigData confg = ConfigDataManagerCenter.getPkScoreLvConfig(mlInfo.score);
            m_levelTxt.m_label.text = confg.getName();
            m_levelTxt.m_bgSP.spriteName = "band" + confg.getBigIcon();
            m_levelTxt.m_SP.spriteName = "small_" + confg.getSmallIcon();
            m_levelTxt.m_bgSP.snap();
            m_levelTxt.m_SP.snap();
            m_rankTxt.m_content.text = mlInfo.rank.ToString();
            // A rank of zero or below is replaced by a common text instead of the number.
            if (mlInfo.rank <= 0)
            {
                m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString(1724);
            }
           
            m_scoreTxt.m_content.text = mlInfo.score.ToString();
            int totlePower = 0;
            // The loop stops at the number of member buttons. For example, five roles with three
            // buttons fill three buttons and sum only those three powers. Buttons past the role
            // count stay hidden from reset.
            for (int i = 0; i < mlInfo.roles.Count;i++ )
            {
                if (i >= m_myMemberList.Count)
                    break;
                UIImageButtonWrapper wrapper = m_myMemberList[i];
                ClientBandRoleInfo info = mlInfo.roles[i];
                totlePower += info.pkpower;
                setMemberInfo(wrapper, info);
                wrapper.show();
            }
            m_powerTxt.m_content.text = totlePower.ToString();
        }
        /// <summary>
        /// Stores the member as the button param, which onUIButtonWrapperClick later casts back to
        /// ClientBandRoleInfo.
        /// </summary>
        private void setMemberInfo(UIImageButtonWrapper btn, ClientBandRoleInfo member)
        {
            btn.setParam(member);
            btn.m_btnIconSP.spriteName = RoleData.getCareerHeadStr(member.career);
            btn.m_imageLabel.text = LanguageConfig.instance.getCommonString(873, member.level);
        }

        /// <summary>
        /// Fills rows in order up to m_maxCount: with 80 entries and a cap of 50, only the first 50
        /// appear. Pooled wrappers are reused by index, and new ones are created from the grid only
        /// when the pool is too short. A new item's member buttons get the "role" key and this
        /// listener once, when the item is created. Rows past the current length are never
        /// deactivated here; reset and resetScroll do that through deactiveItems.
        /// </summary>
        public void setRankList(List<ClientPKScorePlayerInfo> memberList)
        {
            int index = 0;
            int length = memberList.Count;
            if (length > m_maxCount)
            {
                length = m_maxCount;
            }
            for (int i = 0; i < length; i++)
            {
                PkScoreRankItemWrapper wrapper = null;
                UnityEngine.GameObject go = null;
                if (index >= m_mySelectList.Count)
                {
                    go = m_MyGrid.createItem();
                    wrapper = go.GetComponent<PkScoreRankItemWrapper>();
                    m_mySelectList.Add(wrapper);
                    foreach (UIImageButtonWrapper btn in wrapper.m_memberList)
                    {
                        btn.addListener(this);
                        btn.buttonKey = "role";
                    }
                }
                else
                {
                    wrapper = m_mySelectList[index];
                }
                wrapper.setDetails(memberList[i]);
                m_MyGrid.activeItemAt(index);
                index++;
            }
            // The no-rank text depends on the full list count, not on the capped length.
            if(memberList.Count==0)
            {
                m_noRankTxt.show();
            }
            else
            {
                m_noRankTxt.hide();
            }
        }
        /// <summary>
        /// Only popup type 1 is handled, which is the menu opened for a member in
        /// onUIButtonWrapperClick.
        /// </summary>
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
                return;
            }
        }
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // Only an Ok answer to the prompt tagged "buy" by the add-count branch sends the
            // purchase request. The cast assumes the param is a string.
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string type = (string)param;
                if(type.Equals("buy"))
                {
                    ApplicationFacade.getInstance().SendNotification("BUY_PK_SCORE_COUNT_DO");
                }
            }
        }


        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // For member buttons the param must be a ClientBandRoleInfo. Members with player type
            // 2, and the player's own character, open nothing; any other member opens popup menu
            // type 1 with the character id as text.
            if (wrapper.buttonKey.Equals("role"))
            {
                ClientBandRoleInfo info = (ClientBandRoleInfo)wrapper.getParam();
                if (info.playertype == 2)
                {
                    return;
                }
                int charID = info.charid;
                if (charID == GameCommonInfo.MY_UID)
                {
                    return;
                }
                AppCC.instance.popUpController.showPopupMenu(1, this, charID.ToString());
                return;
            }
            // Remaining purchases are totleCount minus doneCount. For example, total 5 and done 3
            // leave 2, and the cost shown comes from the buy config for the fourth purchase
            // (doneCount + 1). If none are left, or no config row exists for that purchase, a
            // notice appears instead of the cost prompt.
            if (wrapper.Equals(m_btnAddCount))
            {
                LimitInfo info = (LimitInfo)wrapper.getParam();
                int left = info.totleCount - info.doneCount;
                if (left == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(674), false, PromptDefine.AudioStyle.Common);
                    return;
                }
                PkScoreBuyConfigData confg = ConfigDataManagerCenter.getPkScoreBuyConfig(info.doneCount + 1);
                if (confg == null)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(674), false, PromptDefine.AudioStyle.Common);
                    return;
                }
                KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(confg.getConsume().m_key, confg.getConsume().m_value);
                string title = LanguageConfig.instance.getCommonString(670);
                string msg = LanguageConfig.instance.getCommonString(299,left);
                // Passing "buy" together with this makes onPromptResponse receive the answer.
                AppCC.instance.promptController.showPromptCostTwoLineBox(title, msg, vo, "buy", this, PromptDefine.AudioStyle.Confirm);
                return;
            }
            if (wrapper.Equals(m_btnAward))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_PK_SCORE_AWARD");
                return;
            }
            if (wrapper.Equals(m_btnFight))//战斗
            {
                RoleData role = AppCC.instance.myPlayerController.getRoleData();
                int leftCount = role.getPkScoreCount();
                // When no fights are left and the add-count button is visible, its click path runs
                // and opens the buy prompt; without that button a notice is shown. The fight panel
                // opens only while fights remain.
                if(leftCount<=0 && m_btnAddCount.visible)
                {
                    m_btnAddCount.notifyClickButton(true);
                    return;
                }
                else if (leftCount <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(204), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("OPEN_PK_SCORE_FIGHT");
                return;
            }
            if (wrapper.Equals(m_btnHistory))//战报
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_PK_SCORE_HISTORY");
                return;
            }
            if (wrapper.Equals(m_btnShop))//商城
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_D_SHOP_8");
                return;
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
           
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}
