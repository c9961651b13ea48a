/*
 * Holds one talent page. On Awake it takes the page index from the GameObject name, loads the page
 * config, and gives each TalentIconAgent in the list the talent config parsed from that agent's
 * name. Later calls work across the same list: setCheck marks one agent selected,
 * registerClickIcon connects each agent's icon wrapper to the view, and updateDetails refreshes
 * every agent and rates the page as 0, 1 or 2. dispose runs only once and releases the agents.
 */
using CyviDor;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class TalantMapWrapper : MonoBehaviour, IDispose
    {
        public List<TalentIconAgent> m_talentAgentList;
        public int m_pageIndex;
        protected RoleTalantPageConfigData m_configPage;
        private bool m_disposed;

        void Awake()
        {
            // The GameObject name must be Map followed by digits, so Map3 gives page index 3. Any
            // other suffix makes int.Parse throw.
            string subName = this.name.Substring("Map".Length);
            m_pageIndex = int.Parse(subName);
            m_configPage = ConfigDataManagerCenter.getInstance().getData(29, m_pageIndex) as RoleTalantPageConfigData;

            for (int i = 0, _count = m_talentAgentList.Count; i < _count; i++)
            {
                // Agent names follow the pattern icon<ID>_agent, so icon12_agent gives 12, which
                // keys the config lookup. Every agent gets the same buttonKey, talantIcon, so
                // talents are told apart by their param, not their key.
                string iconName = m_talentAgentList[i].name.Substring("icon".Length).Replace("_agent", string.Empty);
                int talantID = int.Parse(iconName);
                RoleTalantConfigData talantConfigData = ConfigDataManagerCenter.getInstance().getData(27, talantID) as RoleTalantConfigData;
                m_talentAgentList[i].setParam(talantConfigData);
                m_talentAgentList[i].buttonKey = "talantIcon";
            }
        }

        public void dispose(bool destroy)
        {
            // This guard makes a second dispose do nothing.
            if (m_disposed)
            {
                return;
            }

            m_disposed = true;
            m_configPage = null;

            UIWrapperHelper.instance.dispose<TalentIconAgent>(m_talentAgentList, false, destroy, true);
            m_talentAgentList = null;
        }

        public void show()
        {
            this.gameObject.SetActive(true);
        }

        public void hide()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置指定TalantIcon被选中
        /// </summary>
        /// <param name="iconWrapper"></param>
        public void setCheck(TalantIconWrapper iconWrapper)
        {
            for (int i = 0, _count = m_talentAgentList.Count; i < _count; i++)
            {
                // Matching uses the wrapper's m_iconAgent. If that agent is not in this page's
                // list, every agent ends up unchecked.
                if (m_talentAgentList[i].Equals(iconWrapper.m_iconAgent))
                {
                    m_talentAgentList[i].setCheck(true);
                }
                else
                {
                    m_talentAgentList[i].setCheck(false);
                }
            }
        }

        //注册TalantIcon的点击事件
        public void registerClickIcon(RoleTalantView view)
        {
            for (int i = 0, _count = m_talentAgentList.Count; i < _count; i++)
            {
                if (m_talentAgentList[i].iconWrapper != null)
                {
                    m_talentAgentList[i].iconWrapper.addListener(view);
                }
            }
        }

        public RoleTalantPageConfigData getConfig()
        {
            return m_configPage;
        }

        /// <summary>
        /// 更新每个TalentIcon的属性状态
        /// </summary>
        public int updateDetails()
        {
            // Returns 2 when every agent reports a maxed talent. Returns 1 when not all are maxed
            // but every ID in the page config's inner list belongs to a maxed agent. Otherwise
            // returns 0. An empty agent list leaves full as true and returns 2.
            int backValue = 0;
            
            //是否天赋页天赋点数已经满了
            bool full = true;

            //当前页已经点亮的技能列表
            List<int> curLightTalantIDList = new List<int>();

            for (int i = 0, _count = m_talentAgentList.Count; i < _count; i++)
            {
                RoleTalantConfigData talantConfig = (RoleTalantConfigData)m_talentAgentList[i].getParam();
                bool result = m_talentAgentList[i].setDetails(talantConfig);
                if( !result )
                {
                    full = false;
                }
                else
                {
                    // setDetails returns true only for a maxed talent, so this list holds only IDs
                    // at max level.
                    curLightTalantIDList.Add(talantConfig.getId());
                }
            }

            if (full){
                backValue = 2;
                return backValue;
            }

            //当前天赋页未满，但此天赋页有已经点亮的技能
            if( curLightTalantIDList.Count > 0 )
            {
                bool lightFull = true;
                // Example: with inner list {5, 6}, maxed IDs {5, 6} and a third agent below max,
                // the result is 1; with only {5} maxed, the result is 0.
                List<int> allTalantList = m_configPage.getInnerTalantList();
                foreach (int talantID in allTalantList)
                {
                    if (!curLightTalantIDList.Contains(talantID))
                    {
                        lightFull = false;
                        break;
                    }
                }
                if (lightFull)
                {
                    backValue = 1;
                    return backValue;
                }
            }
           
            return backValue;
        }
    }
}
