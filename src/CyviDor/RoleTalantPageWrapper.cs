/*
 * Drives one page of talent icons in the role screen. Initialisation gives each icon an integer
 * param parsed from its object name and loads the page config keyed by m_pageIndex. setDetails
 * then reads the player's role data and talent config to show each icon's level progress and lock
 * icons whose prerequisite talent is not maxed. setCheck highlights the icon whose param matches
 * the clicked one. After disposal the icon list is null, so other calls must not follow it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class RoleTalantPageWrapper : UIParamWrapper
    {
        public List<ButtonHookWrapper> m_talantIconList;

        /// <summary>
        /// Must be set before onInitWrapper runs, because it is the key for the page config lookup.
        /// </summary>
        public int m_pageIndex = 0;

        protected RoleTalantPageConfigData m_configPage;

        override protected void onDispose(Boolean destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_talantIconList, false, destroy, true);
            m_talantIconList = null;
        }

        override protected void onInitWrapper()
        {
            base.onInitWrapper();
            foreach (ButtonHookWrapper wrapper in m_talantIconList)
            {
                String wrapperName = wrapper.name;
                // Expects a name of "talant", one separator character, then digits: "talant_12"
                // gives Substring(7) = "12", so the param is 12. Any other shape makes Parse
                // throw.
                int index = Int32.Parse(wrapperName.Substring("talant".Length + 1));
                wrapper.setParam(index);
                wrapper.buttonKey = "talantIcon";
            }
            this.m_configPage = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_TALANT_PAGE, m_pageIndex) as RoleTalantPageConfigData;
        }

        public void setCheck(ButtonHookWrapper wrapper)
        {
            foreach (ButtonHookWrapper other in this.m_talantIconList)
            {
                // The casts rely on onInitWrapper having stored an int param on every icon.
                int index = (int)other.getParam();
                int wrapperIndex = (int)wrapper.getParam();
                if (index == wrapperIndex)
                {
                    other.m_selectFilter.show();
                }
                else 
                {
                    other.m_selectFilter.hide();
                }
            }
        }

        public void setClickEventListener(IButtonHookWrapperEventListenr listener)
        {
            foreach (ButtonHookWrapper wrapper in m_talantIconList)
            {
                wrapper.addListener(listener);
            }
        }

        public RoleTalantPageConfigData getConfig()
        {
            return this.m_configPage;
        }

        public void setDetails()
        {
            foreach (ButtonHookWrapper wrapper in m_talantIconList)
            {
                int talantID = (int)wrapper.getParam();
                setTalantDetials(talantID, wrapper);
            }
        }

        protected void setTalantDetials(int talantID, ButtonHookWrapper wrapper)
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int value = roleData.getTalantValue(talantID);
            RoleTalantConfigData data = (RoleTalantConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_TALANT, talantID);
            int maxValue = data.getMaxLv();
            // Quality colour 1 is the default; colour 2 is used once the level reaches the max,
            // e.g. "5/5".
            string color = QualityDefine.getQualityColorTap(1);
            if (value >= maxValue)
            {
                color = QualityDefine.getQualityColorTap(2);
            }

            string progressText = value.ToString() + "/" + maxValue.ToString();
            wrapper.m_labelTxt.text = ConfigDataUtility.getColorText(progressText, color);

            int preID = data.getPreID();
            // A prerequisite ID of 0 means no prerequisite, so the icon is enabled and the overlay
            // hidden.
            if (preID == 0)
            {
                wrapper.m_userWrapper.hide();
                wrapper.enableWrapper = true;
            }
            else
            {
                RoleTalantConfigData preData = (RoleTalantConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_TALANT, preID);
                int prevMaxValue = preData.getMaxLv();
                int prevValue = roleData.getTalantValue(preID);
                // The icon unlocks only when the prerequisite talent is at or above its own max
                // level; otherwise it is disabled and the overlay shown.
                if (prevValue >= prevMaxValue)
                {
                    wrapper.enableWrapper = true;
                    wrapper.m_userWrapper.hide();
                }
                else
                {
                    wrapper.enableWrapper = false;
                    wrapper.m_userWrapper.show();
                }
            }
        }
    }
}
