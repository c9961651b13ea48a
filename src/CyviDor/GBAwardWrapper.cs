/*
 * Shows the gang-battle award list in one scroll grid that switches between rank awards from
 * config table 279 and score awards from table 278. onInitWrapper must run first: it creates the
 * item pool, loads both tables, registers the two switch buttons and finds the gang-battle
 * activity config in table 187. A click goes to showAward, which records the shown type, clears
 * the grid and fills it through setRankAward or setScoreAward, both reusing the same pooled item
 * wrappers. updateGangRank refreshes the rank rows and the player's own gang rank only while the
 * rank list is showing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.copy;
using com.bridano.v2.activity;
using com.bridano.v2.gmactivity;

namespace CyviDor
{
    public class GBAwardWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Values of m_showType; showAward treats any value other than GANG as the score list.
        /// </summary>
        public static int GANG = 1;
        public static int SCORE = 2;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnScore;
        public UIImageButtonWrapper m_btnGang;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of item wrappers created in m_MyGrid and shared by both lists; entry n of the pool
        /// is the grid item at index n, so rows are reused rather than created again.
        /// </summary>
        protected List<GBAwardItemWrapper> m_mySelectList; 
        public TextFieldWrapper m_myScoreTxt;
        public TextFieldWrapper m_myGangRankTxt;
        private Dictionary<int,BaseConfigData> m_rankDic;
        private Dictionary<int,BaseConfigData> m_levelDic;
        /// <summary>
        /// Last type passed to showAward; updateMyScore and updateGangRank return at once unless it
        /// is GANG.
        /// </summary>
        private int m_showType;
        public int m_rankCount = 10;
        ActivityConfigData m_actConfig;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnScore,false,destroy);
            m_btnScore = null;
            UIWrapperHelper.instance.dispose(m_btnGang,false,destroy);
            m_btnGang = null;
            UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_myScoreTxt,false,destroy);
            m_myScoreTxt = null;
            UIWrapperHelper.instance.dispose(m_myGangRankTxt,false,destroy);
            m_myGangRankTxt = null;
            UIWrapperHelper.instance.dispose(m_btnClose,false,destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy);
            m_ScrollWrapper = null;

        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<GBAwardItemWrapper>();
            m_rankDic = CDMC.instance.getDataArray(279);
            m_levelDic = CDMC.instance.getDataArray(278);
            m_btnGang.addListener(this);
            m_btnScore.addListener(this);
            Dictionary<int, BaseConfigData> tempDic = CDMC.instance.getDataArray(187);
            // Without table 187 there is nothing to search, so the method ends here; the pool,
            // both award tables and the listeners are already set up.
            if(tempDic == null)
                return;
             
            // The foreach casts each value to ActivityConfigData; the first entry whose act type
            // is ACT_GANG_BATTLE is taken and the search stops.
            foreach(ActivityConfigData data in tempDic.Values)
            {
                if(data.getActType() == ActivityConfigData.ACT_GANG_BATTLE)
                {
                    m_actConfig = CDMC.instance.getData(187,data.getId()) as ActivityConfigData;
                    break;
                }

            }
        }

        public void resetScroll()
        {
            m_ScrollWrapper.scrollToTop(true);
            m_MyGrid.deactiveItems();
        }

        public void reset()
        {
            this.resetScroll();
            m_myGangRankTxt.hide();
            m_myScoreTxt.hide();
        }

        public void showAward(int type)
        {
            m_showType = type;
            // The fill methods activate rows by index and never deactivate any, so this clear
            // keeps a shorter list from leaving items of a longer one showing.
            this.resetScroll();
            if(type == GANG)
            {
                setRankAward();
            }
            else
            {
                setScoreAward();
            }
        }

        public void updateMyScore()
        {
            if(m_showType != GANG)
                return;


            
        }

        public void updateGangRank()
        {
            if(m_showType != GANG)
                return;

            // Only visible pooled rows refresh their rank data; rows not in use are skipped.
            foreach(GBAwardItemWrapper wrapp in m_mySelectList)
            {
                if(!wrapp.visible)
                    continue;

                wrapp.updateRankGang();
            }
            m_myGangRankTxt.show();

            //遍历我的帮派
            int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();
            List<ClientContestSingleInfo> list = CopyProxy.getGbMsg();
            // Ranks are 1-based, so 0 marks a gang not found in the list. Example: the player's
            // gang at list[2] gives rank 3 and string 1739 formatted with 3; no match keeps 0 and
            // string 1724 is shown.
            int myIndex = 0;
            for (int i = 0;i < list.Count;i ++)
            {
                int rank = i + 1;
                ClientContestSingleInfo info = list[i];
                if (info.single_id == gangId)
                {
                    myIndex = rank;
                    break;
                }
            }
            if (myIndex == 0)
            {
                m_myGangRankTxt.m_content.text = LanguageConfig.instance.getCommonString(1724);
            }
            else
            {
                m_myGangRankTxt.m_content.text = LanguageConfig.instance.getCommonString(1739,myIndex);
            }
        }

        /// <summary>
        /// Fills one row per entry of table 279 in dictionary value order. Example: with 3 pooled
        /// wrappers and 5 entries, rows 0 to 2 reuse the pool and rows 3 and 4 are created in the
        /// grid and appended.
        /// </summary>
        public void setRankAward()
        {
            m_myGangRankTxt.hide();
            m_myScoreTxt.hide();
            // The m_noticeSP marker is shown on the button of the list being filled and hidden on
            // the other; setScoreAward does the reverse.
            m_btnScore.m_noticeSP.hide();
            m_btnGang.m_noticeSP.show();
            int index = 0;
            foreach(GBRankConfigData data in m_rankDic.Values)
            {
                GBAwardItemWrapper wrap = null;
                GameObject tempItem = null;
                if(index >= m_mySelectList.Count)
                {
                    tempItem = m_MyGrid.createItem();
                    wrap = tempItem.GetComponent<GBAwardItemWrapper>();
                    m_mySelectList.Add(wrap);
                }
                else
                {
                    wrap = m_mySelectList[index];
                }
                wrap.setRankDetails(data.getId());
                m_MyGrid.activeItemAt(index);
                index ++;
            }

            ApplicationFacade.getInstance().SendNotification("GET_GB_SINGLE_INFO_DO", -1);
        }

        public void setScoreAward()
        {
            m_myGangRankTxt.hide();
            m_myScoreTxt.hide();
            m_btnScore.m_noticeSP.show();
            m_btnGang.m_noticeSP.hide();
            int index = 0;
            foreach(GBScoreConfigData data in m_levelDic.Values)
            {
                GBAwardItemWrapper wrap = null;
                GameObject tempItem = null;
                if(index >= m_mySelectList.Count)
                {
                    tempItem = m_MyGrid.createItem();
                    wrap = tempItem.GetComponent<GBAwardItemWrapper>();
                    m_mySelectList.Add(wrap);
                }
                else
                {
                    wrap = m_mySelectList[index];
                }
                wrap.setScoreDetails(data.getId());
                m_MyGrid.activeItemAt(index);
                index ++;
            }
            // A missing activity record leaves the state at 0; the player's own data is requested
            // only while the activity is running or showing results.
            ClientActivityInfo actInfo = AppCC.instance.mailController.getActivity(m_actConfig.getId());
            int curState = 0;
            if(actInfo != null)
            {
                curState = actInfo.state;
            }

            if(curState == (int)ActivityInfo.kActivityState.ACT_STATE_RUNNING || curState == (int)ActivityInfo.kActivityState.ACT_STATE_RESULT)
            {
                ApplicationFacade.getInstance().SendNotification("GET_MY_GB_INFO_DO");
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if(wrapper.Equals(m_btnGang))
            {
                this.showAward(GANG);
            }
            else if(wrapper.Equals(m_btnScore))
            {
                this.showAward(SCORE);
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
