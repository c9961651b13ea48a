/*
 * Drives a VIP privilege panel made of a scrollable row of level tabs, a list of description lines
 * for the selected level, and a purchase block for the shop item tied to that level. Selecting a
 * level, from defaultSelect or a tab click, runs setCheck to mark the tab and then setVipInfo,
 * which records the level, fills the purchase block through setVipAward and refills the
 * description rows. setVipAward stores the shop item id on the buy button and a 0/1 affordability
 * flag on the discount label. The click handler later reads both to either show a prompt or send
 * the buy notification.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using System.Collections.Generic;
    using UnityEngine;

    public class VipTeQuanWrapper : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Reward icon slots, filled in order from the item's drop list by setVipAward; drops
        /// beyond the slot count are not shown.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList;
        public TextFieldWrapper m_normalTxt;
        public TextFieldWrapper m_discountTxt;
        public UIImageButtonWrapper m_btnbuy;
        public UIScrollItemGridWrapper m_btnMyGrid;
        public UIScrollViewWrapper m_btnScrollWrapper;
        /// <summary>
        /// One tab button per VIP config entry with a nonzero id, each holding its level as its
        /// param.
        /// </summary>
        protected List<UIImageButtonWrapper> m_btnmySelectList;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of description rows that only grows; rows are reused across selections and hidden
        /// through the grid rather than removed.
        /// </summary>
        protected List<TextFieldWrapper> m_mySelectList;
        public AnimationNumberWrapper m_vipHook;
        public UILabelWrapper m_needVipTxt;
        public UILabelWrapper m_buyYetTxt;
        /// <summary>
        /// Reused buy payload: the key is fixed at 11 in onInitWrapper, the same 11 that
        /// setVipAward passes to getMgShopItem, and the value is overwritten with the shop item id
        /// on each purchase.
        /// </summary>
        protected KeyValueVO m_buyVO;
        /// <summary>
        /// Lets a click on the already selected tab skip the rebuild; it stays 0 until setVipInfo
        /// first runs.
        /// </summary>
        private int m_curSelectVip;
        [HideInInspector]
        public VipView m_view;

        public VipTeQuanWrapper()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_needVipTxt, false, destroy, true);
            this.m_needVipTxt = null;
            UIWrapperHelper.instance.dispose(this.m_buyYetTxt, false, destroy, true);
            this.m_buyYetTxt = null;
            UIWrapperHelper.instance.dispose(this.m_vipHook, false, destroy, true);
            this.m_vipHook = null;
            UIWrapperHelper.instance.dispose(this.m_btnbuy, false, destroy, true);
            this.m_btnbuy = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_btnmySelectList, false, destroy, true);
            this.m_btnmySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_btnMyGrid, false, destroy, true);
            this.m_btnMyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_btnScrollWrapper, false, destroy, true);
            this.m_btnScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_normalTxt, false, destroy, true);
            this.m_normalTxt = null;
            UIWrapperHelper.instance.dispose(this.m_discountTxt, false, destroy, true);
            this.m_discountTxt = null;
            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_HeadList, false, destroy, true);
            this.m_mySelectList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Buy clicks reach onUIButtonWrapperClick only through this registration; tab buttons
            // register themselves in onInitWrapperCreate.
            this.m_btnbuy.addListener(this);
            this.m_mySelectList = new List<TextFieldWrapper>();
            this.m_buyVO = new KeyValueVO(0, 0);
            this.m_buyVO.m_key = 11;
        }

        protected override void onInitWrapperCreate()
        {
            this.m_btnmySelectList = new List<UIImageButtonWrapper>();
            // Builds the tabs once in the VIP table's enumeration order; id 0 is skipped, and
            // index counts only the created items so activeItemAt matches each new grid slot.
            Dictionary<int, BaseConfigData> vipTable = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.VIP);
            if (vipTable != null)
            {
                int index = 0;
                foreach (VipConfigData data in vipTable.Values)
                {
                    if (data.getId() != 0)
                    {
                        UIImageButtonWrapper itemWraper = null;
                        GameObject item = null;
                        item = this.m_btnMyGrid.createItem();
                        itemWraper = item.GetComponent<UIImageButtonWrapper>();
                        // The "vip" key routes clicks to the tab branch of onUIButtonWrapperClick,
                        // and the param carries the level that branch casts back to int.
                        itemWraper.buttonKey = "vip";
                        itemWraper.addListener(this);
                        itemWraper.setParam(data.getId());
                        // The level is formatted into the tab caption through a common string
                        // template.
                        itemWraper.m_imageLabel.text = LanguageConfig.instance.getCommonString(0x650, new object[] { data.getId() });
                        this.m_btnMyGrid.activeItemAt(index);
                        this.m_btnmySelectList.Add(itemWraper);
                        index++;
                    }
                }
            }
        }

        public void judgeAward()
        {
            // Shows the badge icon on each tab whose level award the controller reports as
            // claimable and hides it on the rest.
            foreach (UIImageButtonWrapper wrapper in this.m_btnmySelectList)
            {
                int vip = (int) wrapper.getParam();
                if (AppCC.instance.uiController.canVipAwardCanGet(vip))
                {
                    wrapper.m_btnIconSP.show();
                }
                else
                {
                    wrapper.m_btnIconSP.hide();
                }
            }
        }

        /// <summary>
        /// Re-applies the purchase state for the item already on the buy button, so setVipAward
        /// must have set that param first.
        /// </summary>
        public void updateVIpAward()
        {
            int mecharntItemID = (int) this.m_btnbuy.getParam();
            this.setVipAward(mecharntItemID);
        }

        /// <summary>
        /// Picks one of three states: already bought shows the bought text, too low a VIP level
        /// shows the required level, otherwise shows the buy button. For example, with nothing
        /// bought, VIP 3 and needVip 5, the need-VIP text shows 5 and the button is hidden.
        /// </summary>
        public void setVipAward(int mecharntItemID)
        {
            MagicShopItemInfoConfigData data = CDMC.instance.getData((int)ConfigDataType.MAGIC_SHOP_ITEM, mecharntItemID) as MagicShopItemInfoConfigData;
            int needVip = data.getNeedVip();
            int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            int limitCount = data.getLimitCount();
            int boughtCount = 0;
            AttrKeyValue value = ApplicationControllerCenter.instance.itemController.getMgShopItem(11, mecharntItemID);
            if (value != null)
            {
                boughtCount = value.value;
            }
            // Any recorded count of one or more counts as bought.
            if (boughtCount >= 1)
            {
                this.m_buyYetTxt.show();
                this.m_needVipTxt.hide();
                this.m_btnbuy.hide();
            }
            else if (vipLevel < needVip)
            {
                this.m_buyYetTxt.hide();
                this.m_needVipTxt.show();
                this.m_needVipTxt.text = LanguageConfig.instance.getCommonString(0x64f, new object[] { needVip });
                this.m_btnbuy.hide();
            }
            else
            {
                this.m_buyYetTxt.hide();
                this.m_needVipTxt.hide();
                this.m_btnbuy.show();
            }
            // The id is stored even while the button is hidden, so updateVIpAward and a later
            // click always see the current item.
            this.m_btnbuy.setParam(mecharntItemID);
            KeyValueVO comsume = data.getConsume();
            KeyValueVO disConsume = data.getDisConsume();
            // Only the first entry of each consume list is used; the normal label shows the
            // discounted-consume value and the discount label shows the regular-consume value.
            KeyValueVO firstVO = ConsumeUtility.getComsumeListFirstVO(comsume.m_key, comsume.m_value);
            KeyValueVO _vo2 = ConsumeUtility.getComsumeListFirstVO(disConsume.m_key, disConsume.m_value);
            int myCountBy = ConsumeUtility.getMyCountBy(firstVO.m_key, string.Empty);
            // The affordability flag compares the player's holding of the consume key against the
            // required amount. For example, needing 300 while holding 250 flashes the label and
            // stores 0.
            if (myCountBy < firstVO.m_value)
            {
                this.m_discountTxt.m_label.startErrorFlash();
                this.m_discountTxt.m_label.setParam(0);
            }
            else
            {
                this.m_discountTxt.m_label.setOrignalColor();
                this.m_discountTxt.m_label.setParam(1);
            }
            this.m_normalTxt.m_label.text = _vo2.m_value.ToString();
            this.m_discountTxt.m_label.text = firstVO.m_value.ToString();
            // Every slot is reset before refilling so icons from a previously selected level do
            // not linger.
            using (List<ButtonHookWrapper>.Enumerator enumerator = this.m_HeadList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.reset();
                }
            }
            int funValue = 0;
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(data.getItemID());
            // Only items with function type 6 yield a drop id, taken from their first function
            // value; other items leave every slot empty.
            if ((itemConfig != null) && (itemConfig.getFuncType() == 6))
            {
                funValue = itemConfig.getFunValueList()[0];
            }
            if (funValue > 0)
            {
                // Drops fill slots in list order and stop at the slot count. For example, 5 drops
                // with 4 slots show the first 4.
                List<KeyValueVO> dropList = ConsumeUtility.getDropList(funValue, -1, -1);
                int slotIndex = 0;
                foreach (KeyValueVO _vo3 in dropList)
                {
                    if (slotIndex >= this.m_HeadList.Count)
                    {
                        break;
                    }
                    ButtonHookWrapper slot = this.m_HeadList[slotIndex];
                    UIUtility.hookLazyObject(_vo3.m_key, _vo3.m_value, slot, false);
                    slotIndex++;
                }
            }
        }

        /// <summary>
        /// Deactivating all rows before a refill keeps rows past the new description count hidden.
        /// </summary>
        private void resetList()
        {
            this.m_ScrollWrapper.scrollToTop(true);
            this.m_MyGrid.deactiveItems();
        }

        /// <summary>
        /// Collects the description entries whose level matches, in table enumeration order, and
        /// returns an empty list when none match.
        /// </summary>
        public static List<VipDescConfigData> getVipConfigList(int vip)
        {
            List<VipDescConfigData> descList = new List<VipDescConfigData>();
            Dictionary<int, BaseConfigData> descTable = ConfigDataManagerCenter.getInstance().getDataArray(0xdb);
            foreach (VipDescConfigData data in descTable.Values)
            {
                if (vip == data.getVip())
                {
                    descList.Add(data);
                }
            }
            return descList;
        }

        /// <summary>
        /// Order matters here: the purchase block and level number update first, then the list is
        /// reset and refilled from row 0.
        /// </summary>
        private void setVipInfo(int vip)
        {
            this.m_curSelectVip = vip;
            VipConfigData data = CDMC.instance.getData((int)ConfigDataType.VIP, vip) as VipConfigData;
            int rechargeID = data.getRechargeID();
            this.setVipAward(rechargeID);
            // Start and end are both the level, so the number is set directly.
            this.m_vipHook.setNum(vip, vip, 0f, 0f, null, null, false);
            this.resetList();
            List<VipDescConfigData> descList = getVipConfigList(vip);
            int rowIndex = 0;
            string normalColor = "[f5d096]";
            string lightColor = "[feda31]";
            foreach (VipDescConfigData data2 in descList)
            {
                TextFieldWrapper wrapper = null;
                GameObject itemObj = null;
                // Existing pooled rows are reused, and new grid items are created only when the
                // description count exceeds the pool.
                if (rowIndex < this.m_mySelectList.Count)
                {
                    wrapper = this.m_mySelectList[rowIndex];
                }
                else
                {
                    itemObj = this.m_MyGrid.createItem();
                    wrapper = itemObj.GetComponent<TextFieldWrapper>();
                    this.m_mySelectList.Add(wrapper);
                }
                // Entries with a positive light value get the brighter color tag, and the rest get
                // the normal one.
                if (data2.getLight() > 0)
                {
                    wrapper.m_label.text = ConfigDataUtility.getColorText(data2.getDesc(), lightColor);
                }
                else
                {
                    wrapper.m_label.text = ConfigDataUtility.getColorText(data2.getDesc(), normalColor);
                }
                this.m_MyGrid.activeItemAt(rowIndex);
                rowIndex++;
            }
        }

        /// <summary>
        /// A level of 0 is mapped to 1 because no tab exists for id 0. The tab strip is then
        /// scrolled so the selected tab is in view, assuming 6 visible tabs.
        /// </summary>
        public void defaultSelect()
        {
            int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            if (vipLevel == 0)
            {
                vipLevel = 1;
            }
            this.setCheck(vipLevel);
            this.setVipInfo(vipLevel);
            int visibleTabs = 6;
            int count = this.m_btnmySelectList.Count;
            int levelOffset = vipLevel - visibleTabs;
            int scrollRange = count - visibleTabs;
            // With 12 tabs and VIP 9 the vertical position is (9 - 6) / (12 - 6) = 0.5, while
            // levels below 6 simply scroll to the top.
            if (vipLevel < visibleTabs)
            {
                this.m_btnScrollWrapper.scrollToTop(true);
            }
            else
            {
                this.m_btnScrollWrapper.scrollTo(0f, ((float) levelOffset) / ((float) scrollRange), true);
            }
        }

        /// <summary>
        /// Shows the selection marker only on the tab whose param equals the given level.
        /// </summary>
        private void setCheck(int vip)
        {
            foreach (UIImageButtonWrapper wrapper in this.m_btnmySelectList)
            {
                int tabVip = (int) wrapper.getParam();
                if (vip == tabVip)
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Handles the answer to the "vip" prompt raised by the buy click when the player cannot
        /// pay; Ok triggers the view's pay button as if it were clicked.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string promptKey = (string) param;
                if (promptKey.Equals("vip"))
                {
                    this.m_view.m_payBtn.notifyClickButton(true);
                }
            }
        }

        /// <summary>
        /// Tab clicks switch the selection only when the level changes, and buy clicks branch on
        /// the affordability flag.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("vip"))
            {
                int vip = (int) ((IUIParamWrapper) wrapper).getParam();
                if (vip != this.m_curSelectVip)
                {
                    this.setCheck(vip);
                    this.setVipInfo(vip);
                }
            }
            else if (wrapper.Equals(this.m_btnbuy))
            {
                // The flag is 0 or 1 as stored by setVipAward on the discount label.
                int canPay = (int) this.m_discountTxt.m_label.getParam();
                if (canPay == 0)
                {
                    // The prompt carries the key "vip" and this panel as its listener, so the
                    // reply returns to onPromptResponse.
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(0x63a, new object[0]), string.Empty, "vip", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
                }
                else
                {
                    int shopItemId = (int) ((IUIParamWrapper) wrapper).getParam();
                    // The shop item id comes from the buy button's param set by setVipAward.
                    this.m_buyVO.m_value = shopItemId;
                    ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO", this.m_buyVO);
                }
            }
        }

        /// <summary>
        /// Double-clicks and presses are ignored; only plain clicks are handled.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }


}
