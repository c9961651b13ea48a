/*
 * Shows the player's current role rank and what the next rank would add. onInitWrapper tags each
 * attribute label with an id parsed from its object name. updateShow then loads the current and
 * next rank configs (table 0x1a), builds attribute totals for both with getTotleAttriList, and
 * writes the current value and any positive gain into each label. When a next rank exists, setNeed
 * fills the item hooks with the required consumables and the coin cost, and enables the rank-up
 * button only if every requirement is met. onInitWrapper must run before updateShow, because
 * updateShow reads the ids it stores.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class RoleRankUpView : UIWindowWrapper
    {
        public UIImageButtonWrapper m_btnClose;
        /// <summary>
        /// One label per attribute; each object name must be "attri", one separator character, then
        /// the integer attribute id.
        /// </summary>
        public List<TextFieldWrapper> m_pageList;
        public TextFieldWrapper m_titleTxt;
        public UIWrapper m_upNeedContainer;
        public TextFieldWrapper m_needCoinTxt;
        public LayoutWrapper m_itemLayout;
        /// <summary>
        /// Fixed pool of hook slots for consumed items; setNeed fills them in order and hides the
        /// unused ones.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadListItem;
        public UIButtonWrapper m_btnNormal;
        public UIHookWrapper m_avatarhook;

        /// <summary>
        /// Runs the base disposal first, then disposes every child wrapper and drops each
        /// reference, so the window keeps no wrappers afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_HeadListItem, false, destroy, true);
            this.m_HeadListItem = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_pageList, false, destroy, true);
            this.m_pageList = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_titleTxt, false, destroy, true);
            this.m_titleTxt = null;
            UIWrapperHelper.instance.dispose(this.m_upNeedContainer, false, destroy, true);
            this.m_upNeedContainer = null;
            UIWrapperHelper.instance.dispose(this.m_needCoinTxt, false, destroy, true);
            this.m_needCoinTxt = null;
            UIWrapperHelper.instance.dispose(this.m_itemLayout, false, destroy, true);
            this.m_itemLayout = null;
            UIWrapperHelper.instance.dispose(this.m_btnNormal, false, destroy, true);
            this.m_btnNormal = null;
            UIWrapperHelper.instance.dispose(this.m_avatarhook, false, destroy, true);
            this.m_avatarhook = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Skips "attri" plus one separator character, e.g. a label named "attri_12" gives
            // Substring(6) = "12" and attribute id 12; a name with no integer after that point
            // makes int.Parse throw.
            int idStart = "attri".Length + 1;
            foreach (TextFieldWrapper wrapper in this.m_pageList)
            {
                int attriId = int.Parse(wrapper.name.Substring(idStart));
                wrapper.setParam(attriId);
            }
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            RoleConfigData data = ConfigDataManagerCenter.getInstance().getData((byte) 2, roleData.getConfigID()) as RoleConfigData;
        }

        /// <summary>
        /// Returns attribute id to total value for the given rank config; a null config yields an
        /// empty map, so every attribute then reads as 0 for the caller.
        /// </summary>
        private Dictionary<int, int> getTotleAttriList(RoleRankConfigData config)
        {
            Dictionary<int, int> growAttriList = null;
            if (config == null)
            {
                growAttriList = new Dictionary<int, int>();
                return growAttriList;
            }
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int growIdBy = config.getGrowIdBy(roleData.getConfigID());
            // Base values come from the role's level and the grow id that this rank config assigns
            // to the role's config id.
            growAttriList = RoleUtility.getGrowAttriList(roleData.getLevel(), growIdBy);
            List<KeyValueVO> extraAddonListBy = config.getExtraAddonListBy(roleData.getConfigID());
            // Merges the rank's extra addons into the base values, summing on duplicate keys; e.g.
            // base {3:100} with addons (3,20),(5,7) gives {3:120, 5:7}.
            foreach (KeyValueVO addon in extraAddonListBy)
            {
                if (growAttriList.ContainsKey(addon.m_key))
                {
                    int growValue = growAttriList[addon.m_key];
                    growAttriList[addon.m_key] = addon.m_value + growValue;
                }
                else
                {
                    growAttriList[addon.m_key] = addon.m_value;
                }
            }
            return growAttriList;
        }

        private void resetHook()
        {
            foreach (ButtonHookWrapper wrapper in this.m_HeadListItem)
            {
                wrapper.reset();
                wrapper.hide();
            }
        }

        /// <summary>
        /// Expects a non-null config; updateShow calls it only inside its next-rank branch.
        /// </summary>
        private void setNeed(RoleRankConfigData nextLvConfig)
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            bool canRankUp = true;
            // Hides every hook first, so slots filled by an earlier call do not stay visible when
            // the new list is shorter.
            this.resetHook();
            // Expands the config's single consume key/value pair into the full list of items and
            // coin to pay.
            List<KeyValueVO> comsumeList = ConsumeUtility.getComsumeList(nextLvConfig.getConsmue().m_key, nextLvConfig.getConsmue().m_value);
            int index = 0;
            int needCoin = 0;
            for (int i = 0; i < comsumeList.Count; i++)
            {
                // Items beyond the available hook slots are not shown. The coin entry is still
                // read wherever it appears.
                if (index >= this.m_HeadListItem.Count && comsumeList[i].m_key != (int)com.bridano.v2.enm.kValueType.enmValueType_Coin)
                {
                    continue;
                }
                KeyValueVO consume = comsumeList[i];
                // Coin is shown as text rather than in a hook; if several coin entries appear, the
                // last one wins.
                if (consume.m_key == (int)com.bridano.v2.enm.kValueType.enmValueType_Coin)
                {
                    needCoin = consume.m_value;
                }
                else
                {
                    ButtonHookWrapper wrapper = this.m_HeadListItem[index];
                    // A positive result means the player still lacks some of this item, so the
                    // rank-up is blocked.
                    int lazyCout = UIUtility.hookLazyObjectLeftCout(consume.m_key, consume.m_value, wrapper, true);
                    if (lazyCout > 0)
                    {
                        canRankUp = false;
                    }
                    wrapper.show();
                    // The index advances only for item entries, so hooks fill from slot 0 without
                    // gaps even when coin sits mid-list.
                    index++;
                }
            }
            // Re-lays out the hooks after they were shown or hidden, centred with a 10-unit gap.
            this.m_itemLayout.relayoutByGapWidth(10f, UIWidget.Pivot.Center);
            long coin = roleData.getCoin();
            string colorTap = "[ff0000]";
            // The normal colour comes from quality 1; it is replaced by red only when the coin is
            // short.
            colorTap = QualityDefine.getQualityColorTap(1);
            // E.g. coin 500 with needCoin 800 turns the cost red and blocks the rank-up.
            if (coin < needCoin)
            {
                colorTap = "[ff0000]";
                canRankUp = false;
            }
            this.m_needCoinTxt.m_content.text = ConfigDataUtility.getColorText(needCoin.ToString(), colorTap);
            // Enabled only when no item is short and the coin covers the cost.
            this.m_btnNormal.isEnabled = canRankUp;
        }

        public void updateShow()
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int roleRankLevel = roleData.getRoleRankLevel();
            // The current rank's config is dereferenced without a null check, so it must exist for
            // the role's rank level.
            RoleRankConfigData data = ConfigDataManagerCenter.getInstance().getData((byte) 0x1a, roleRankLevel) as RoleRankConfigData;
            this.m_titleTxt.m_label.text = data.getName();
            Dictionary<int, int> totleAttriList = this.getTotleAttriList(data);
            // The next rank's config is null at the top rank; getTotleAttriList then returns an
            // empty map.
            RoleRankConfigData nextLvConfig = ConfigDataManagerCenter.getInstance().getData((byte) 0x1a, roleRankLevel + 1) as RoleRankConfigData;
            Dictionary<int, int> dictionary2 = this.getTotleAttriList(nextLvConfig);
            if (nextLvConfig != null)
            {
                this.m_titleTxt.m_bgSP.show();
                this.m_titleTxt.m_content.text = nextLvConfig.getName();
                int careerId = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData().getCareer();
                int key = nextLvConfig.getItemIDBy(careerId);
                if (key > 0)
                {
                }
                this.m_upNeedContainer.show();
                this.setNeed(nextLvConfig);
            }
            else
            {
                this.m_titleTxt.m_bgSP.hide();
                this.m_titleTxt.m_content.text = string.Empty;
                this.m_upNeedContainer.hide();
            }
            // Example: current total 120 and next total 150 gives the label "Name：120" and a shown
            // gain of 30.
            foreach (TextFieldWrapper wrapper in this.m_pageList)
            {
                int attriId = (int) wrapper.getParam();
                string pkAttriName = ConfigDataManagerCenter.getPkAttriName(attriId);
                int curValue = 0;
                if (totleAttriList.ContainsKey(attriId))
                {
                    curValue = totleAttriList[attriId];
                }
                wrapper.m_label.text = StringUtils.combine(pkAttriName, "：", curValue.ToString());
                int nextValue = 0;
                if (dictionary2.ContainsKey(attriId))
                {
                    nextValue = dictionary2[attriId];
                }
                // A zero or negative gain, including every attribute at the top rank where the
                // next total is 0, hides the gain text and its background.
                int gain = nextValue - curValue;
                if (gain > 0)
                {
                    wrapper.m_bgSP.show();
                    wrapper.m_content.show();
                    wrapper.m_content.text = gain.ToString();
                }
                else
                {
                    wrapper.m_bgSP.hide();
                    wrapper.m_content.hide();
                    wrapper.m_content.text = string.Empty;
                }
            }
        }
    }
}
