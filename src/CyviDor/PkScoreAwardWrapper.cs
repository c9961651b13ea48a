/*
 * Shows the reward tables for the score PK mode as two tabbed scroll lists, one by rank and one by
 * level, with the player's own rank or level name above them. onInitWrapper registers the two tab
 * buttons and reads both config tables once. reset puts the panel back on the rank tab and fills
 * the header text from the player's score info. Each list is filled lazily: a tab click switches
 * visibility through setCheck and fills that list via setRankAward or setLevelAward when its init
 * flag is unset, and reset clears both flags. Both fill methods reuse grid items made earlier and
 * create new ones only when the list runs short.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    class PkScoreAwardWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;

        public UIImageButtonWrapper m_btnRank;
        public UIImageButtonWrapper m_btnLevel;

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Item wrappers created for the rank grid so far, kept in grid order; fills reuse them by
        /// position and the list only grows.
        /// </summary>
        protected List<PkScoreRankAwardItemWrapper> m_mySelectList;

        public UIScrollItemGridWrapper m_MyLevelGrid;
        public UIScrollViewWrapper m_ScrollLevelWrapper;
        protected List<PkScoreRankAwardItemWrapper> m_myLevelSelectList;

        public TextFieldWrapper m_rankTxt;
        public TextFieldWrapper m_levelTxt;
        
        /// <summary>
        /// Rank reward configs keyed by rank number; setRankAward looks up ranks 1..m_rankCount and
        /// the player's own rank directly as keys.
        /// </summary>
        Dictionary<int, BaseConfigData> m_rankDic;
        Dictionary<int, BaseConfigData> m_levelDic;
        /// <summary>
        /// Level configs copied in the dictionary's enumeration order; setLevelAward walks this
        /// list back to front, so the last entry is shown first.
        /// </summary>
        List<PkScoreLvConfigData> m_levelCfgList;

        /// <summary>
        /// Set once the matching list has been filled; the click handler skips refilling while set,
        /// and reset clears both so the next tab click fills again.
        /// </summary>
        public bool m_isRankInit;
        public bool m_isLevelInit;

        /// <summary>
        /// Config ids for the rank list, rebuilt on each setRankAward call while the same list
        /// object is kept between calls.
        /// </summary>
        private List<int> m_rankConfigList;

        /// <summary>
        /// Ranks 1 through this value are listed when the rank table has them; a player ranked past
        /// it gets one extra row for their own rank.
        /// </summary>
        public int m_rankCount = 50;

        /// <summary>
        /// Tab identifiers passed to setCheck; any other value leaves visibility unchanged.
        /// </summary>
        public static int RANK = 1;
        public static int LEVEL = 2;

        /// <summary>
        /// Releases every child wrapper and both item lists through UIWrapperHelper and nulls each
        /// reference, passing destroy through unchanged.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_myLevelSelectList, false, destroy, true);
            m_myLevelSelectList = null;

            UIWrapperHelper.instance.dispose(m_ScrollLevelWrapper, false, destroy, true);
            m_ScrollLevelWrapper = null;

            UIWrapperHelper.instance.dispose(m_MyLevelGrid, false, destroy, true);
            m_MyLevelGrid = null;

            UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true);
            m_rankTxt = null;

            UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy, true);
            m_levelTxt = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_btnRank, false, destroy, true);
            m_btnRank = null;

            UIWrapperHelper.instance.dispose(m_btnLevel, false, destroy, true);
            m_btnLevel = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnRank.addListener(this);
            m_btnLevel.addListener(this);

            m_mySelectList = new List<PkScoreRankAwardItemWrapper>();
            m_myLevelSelectList = new List<PkScoreRankAwardItemWrapper>();

            m_rankDic = CDMC.instance.getDataArray(ConfigDataType.PkScoreRankRule);
            
            m_levelDic = CDMC.instance.getDataArray(ConfigDataType.PkScoreLvRule);
            m_levelCfgList = new List<PkScoreLvConfigData>();
            // The foreach cast expects every entry of the level table to be a PkScoreLvConfigData;
            // an entry of another type throws InvalidCastException.
            foreach (PkScoreLvConfigData cfg in m_levelDic.Values)
            {
                m_levelCfgList.Add(cfg);
            }
        }

        /// <summary>
        /// Scrolls both lists to the top and deactivates their grid items; the item wrappers stay
        /// in both select lists for reuse by the next fill.
        /// </summary>
        public void resetScroll()
        {
            m_ScrollWrapper.scrollToTop(true);
            m_MyGrid.deactiveItems();

            m_ScrollLevelWrapper.scrollToTop(true);
            m_MyLevelGrid.deactiveItems();
        }

        /// <summary>
        /// Brings the panel to a known state: both grids emptied on screen, both init flags cleared
        /// so the next tab click refills, and the rank tab selected.
        /// </summary>
        public void reset()
        {
            resetScroll();

            m_isLevelInit = false;
            m_isRankInit = false;

            m_btnRank.m_noticeSP.hide();
            m_btnLevel.m_noticeSP.hide();

            setCheck(RANK);

            ClientPKScorePlayerInfo pkScoreInfo = PkMatchProxy.getMyPKScoreInfoHelper();
            // Without score info, both header texts keep whatever they held before.
            if (pkScoreInfo == null)
            {
                return;
            }
            PkScoreLvConfigData curLevel = ConfigDataManagerCenter.getPkScoreLvConfig(pkScoreInfo.score);
            m_levelTxt.m_content.text = curLevel.getName();

            m_rankTxt.m_content.text = pkScoreInfo.rank.ToString();
            // A rank of zero or below is shown as common string 1724 instead of the number.
            if (pkScoreInfo.rank <= 0)
            {
                m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString(1724);
            }
        }

        /// <summary>
        /// Toggles the tab highlight, the matching scroll view and the matching header text
        /// together; it fills no list.
        /// </summary>
        public void setCheck(int showType)
        {
            if (showType == RANK)
            {
                m_btnRank.m_noticeSP.show();
                m_btnLevel.m_noticeSP.hide();

                m_ScrollWrapper.show();
                m_ScrollLevelWrapper.hide();

                m_rankTxt.show();
                m_levelTxt.hide();
            }
            else if(showType == LEVEL)
            {
                m_btnRank.m_noticeSP.hide();
                m_btnLevel.m_noticeSP.show();

                m_ScrollWrapper.hide();
                m_ScrollLevelWrapper.show();

                m_rankTxt.hide();
                m_levelTxt.show();
            }
        }

        /// <summary>
        /// Fills the level grid from m_levelCfgList in reverse order, reusing item wrappers by
        /// position. Example: configs [a, b, c] with one existing item put c into item 0, then
        /// create items 1 and 2 for b and a.
        /// </summary>
        public void setLevelAward()
        {
            if (!m_isLevelInit)
            {
                m_isLevelInit = true;
            }
            int index = 0;
            for (int i = m_levelCfgList.Count - 1; i >= 0; i--)
            {
                PkScoreLvConfigData cfg = m_levelCfgList[i];

                PkScoreRankAwardItemWrapper item = null;
                GameObject g = null;
                // index counts the items handled so far, so a grid item is created only when the
                // list has no item at this position yet.
                if (index >= m_myLevelSelectList.Count)
                {
                    g = m_MyLevelGrid.createItem();
                    item = g.GetComponent<PkScoreRankAwardItemWrapper>();
                    m_myLevelSelectList.Add(item);
                }
                else
                {
                    item = m_myLevelSelectList[index];
                }
                item.setLevelDetails(cfg);
                m_MyLevelGrid.activeItemAt(index);

                index++;
            }
        }

        /// <summary>
        /// Builds m_rankConfigList from the rank table and fills the rank grid with one item per
        /// id. Example: m_rankCount 50, keys 1..100 and player rank 73 give 51 rows, the last one
        /// for rank 73.
        /// </summary>
        public void setRankAward()
        {
            if (!m_isRankInit)
            {
                m_isRankInit = true;
            }

            ClientPKScorePlayerInfo info = PkMatchProxy.getMyPKScoreInfoHelper();
            // The init flag is already set at this point, so when no score info exists the grid
            // keeps its previous contents and a tab click does not retry the fill.
            if(info == null)
            {
                return;
            }

            // Created on first use and cleared on later calls, so repeated fills do not pile up
            // ids.
            if (m_rankConfigList == null)
            {
                m_rankConfigList = new List<int>();
            }
            else
            {
                m_rankConfigList.Clear();
            }

            PkScoreRankConfigData curRank = ConfigDataManagerCenter.getPkScoreRankConfig(info.rank);
            int curCfgId = curRank.getId();
            for (int i = 0; i < m_rankCount; i++)
            {
                int cRank = i + 1;
                if (m_rankDic.ContainsKey(cRank))
                {
                    m_rankConfigList.Add((m_rankDic[cRank] as PkScoreRankConfigData).getId());
                }
            }

            // Ranks inside 1..m_rankCount are already in the list, so only a rank past that range
            // is appended, which keeps the player's row from appearing twice.
            if (info.rank > m_rankCount && m_rankDic.ContainsKey(info.rank))
            {
                m_rankConfigList.Add((m_rankDic[info.rank] as PkScoreRankConfigData).getId());
            }

            int index = 0;
            for (int i = 0; i < m_rankConfigList.Count; i++)
            {
                PkScoreRankAwardItemWrapper item = null;
                GameObject g = null;
                if (index >= m_mySelectList.Count)
                {
                    g = m_MyGrid.createItem();
                    item = g.GetComponent<PkScoreRankAwardItemWrapper>();
                    m_mySelectList.Add(item);
                }
                else {
                    item = m_mySelectList[index];
                }
                item.setRankDetails(m_rankConfigList[i]);
                m_MyGrid.activeItemAt(index);
                
                index++;
            }
        }

        /// <summary>
        /// Clicking the tab that is already visible does nothing; otherwise the tab is switched and
        /// its list is filled only if its flag is unset.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnLevel))
            {
                if (m_ScrollLevelWrapper.visible)
                {
                    return;
                }
                setCheck(LEVEL);

                if (!m_isLevelInit)
                {
                    setLevelAward();
                }
            }
            else if (wrapper.Equals(m_btnRank))
            {
                if (m_ScrollWrapper.visible)
                {
                    return;
                }
                setCheck(RANK);
                
                if (!m_isRankInit)
                {
                    setRankAward();
                }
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
