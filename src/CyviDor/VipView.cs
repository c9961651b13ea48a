/*
 * Drives the VIP window, which has two pages: a top-up grid of pay items and the privilege page
 * held by m_tequanContain. onInitWrapper builds a fixed pool of PayItemWrapper items sized from
 * the recharge config table and prepares a notice object. updateList filters and sorts that table
 * into m_sortList and writes the result onto the pooled items, using m_oldCOunt to decide when
 * grid items must be reactivated. setMyVip draws the level and exp progress, and setAwardState
 * refreshes the badges. reset and the two tab buttons switch pages, and a pay click sends PAY_DO
 * and OPEN_PAY_NOTICE, then disables every pay item.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    /// <summary>
    /// VIP window: switches between the top-up page and the privilege page, and shows VIP level and
    /// exp progress.
    /// </summary>
    public class VipView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UIWrapper m_payContain;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of pay items created once in onInitWrapper. updateList fills them in order from
        /// index 0 and never grows the pool.
        /// </summary>
        protected List<PayItemWrapper> m_mySelectList;
        public VipTeQuanWrapper m_tequanContain;
        public UIProgressBarWrapper m_PBExp;
        public TextFieldWrapper m_expTxt;
        public UIImageButtonWrapper m_vipBtn;
        public AnimationNumberWrapper m_vipHook;
        public UIImageButtonWrapper m_payBtn;
        /// <summary>
        /// Recharge config table loaded once in onInitWrapper, and updateList casts every value to
        /// ReChargeConfigData. If the table is null, neither the pool nor the notice object is
        /// built.
        /// </summary>
        private Dictionary<int, BaseConfigData> listConfig;
        /// <summary>
        /// Sort list count from the previous updateList call; a different count triggers resetList
        /// and grid reactivation.
        /// </summary>
        private int m_oldCOunt;
        /// <summary>
        /// Sent with every OPEN_PAY_NOTICE; the same instance is reused across clicks.
        /// </summary>
        private KeyValueVO m_noticeVo;
        /// <summary>
        /// Items to show on the top-up page after filtering, cleared and rebuilt on each updateList
        /// call.
        /// </summary>
        private List<ReChargeConfigData> m_sortList;
        private List<ReChargeConfigData> m_limitPayYetList;
        /// <summary>
        /// Pay grid is sized for this many items per row.
        /// </summary>
        public static int PER_LINE_COUNT = 2;

        public VipView()
        {
        }

        /// <summary>
        /// Nulls each field after disposing it, so any later method call on this view that touches
        /// those fields throws instead of reaching disposed wrappers.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_expTxt, false, destroy, true);
            this.m_expTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_tequanContain, false, destroy, true);
            this.m_tequanContain = null;
            UIWrapperHelper.instance.dispose(this.m_payContain, false, destroy, true);
            this.m_payContain = null;
            UIWrapperHelper.instance.dispose(this.m_PBExp, false, destroy, true);
            this.m_PBExp = null;
            UIWrapperHelper.instance.dispose(this.m_vipHook, false, destroy, true);
            this.m_vipHook = null;
            UIWrapperHelper.instance.dispose(this.m_vipBtn, false, destroy, true);
            this.m_vipBtn = null;
            UIWrapperHelper.instance.dispose(this.m_payBtn, false, destroy, true);
            this.m_payBtn = null;
            UIWrapperHelper.instance.dispose<PayItemWrapper>(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Back-reference that lets VipTeQuanWrapper.onPromptResponse click m_payBtn to switch
            // to the top-up page.
            this.m_tequanContain.m_view = this;
            this.m_mySelectList = new List<PayItemWrapper>();
            this.m_vipBtn.addListener(this);
            this.m_payBtn.addListener(this);
            // Both lists are allocated once here and only cleared later, so updateList can run
            // repeatedly without allocating new lists.
            this.m_sortList = new List<ReChargeConfigData>();
            this.m_limitPayYetList = new List<ReChargeConfigData>();
            this.listConfig = ConfigDataManagerCenter.getInstance().getDataArray(0xca);
            if (this.listConfig != null)
            {
                // Creates (count/2)+1 rows plus one more because of <=, e.g. 10 configs give 7
                // items; updateList never fills more than that.
                int lineCount = (this.listConfig.Count / PER_LINE_COUNT) + 1;
                for (int i = 0; i <= lineCount; i++)
                {
                    PayItemWrapper wrapper = null;
                    GameObject item = null;
                    // Every pooled item listens through this view, so its click reaches
                    // onUIButtonWrapperClick under the "pay" key set below.
                    item = this.m_MyGrid.createItem();
                    wrapper = item.GetComponent<PayItemWrapper>();
                    wrapper.addListener(this);
                    wrapper.buttonKey = "pay";
                    this.m_mySelectList.Add(wrapper);
                }
                this.m_noticeVo = new KeyValueVO(0, 0);
                this.m_noticeVo.m_param = LanguageConfig.instance.getCommonString(0x8f9, new object[0]);
                ConstConfigData data = ConfigDataManagerCenter.getConstConfig(0x77);
                // The notice sent after each pay click carries a language string and the first
                // value of const config 0x77.
                this.m_noticeVo.m_key = data.getFirstIntValue();
            }
        }

        /// <summary>
        /// Progress counts exp gained inside the current level, e.g. thresholds 100 and 300 with
        /// exp 180 show 80/200, 120 left to VIP+1.
        /// </summary>
        public void setMyVip()
        {
            int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            this.m_vipHook.setNum(vipLevel, vipLevel, 0f, 0f, null, null, false);
            int vipExp = AppCC.instance.myPlayerController.getRoleData().getVipExp();
            VipConfigData data = CDMC.instance.getData((int)ConfigDataType.VIP, vipLevel) as VipConfigData;
            VipConfigData nextVipConfig = CDMC.instance.getData((int)ConfigDataType.VIP, vipLevel + 1) as VipConfigData;
            // No next level config means max VIP: bar is full and only the max-level text shows.
            if (nextVipConfig == null)
            {
                // At max level there is no next level to name, so the second label is emptied.
                this.m_PBExp.m_label2.text = string.Empty;
                // A value of 1 in the range 0 to 1 draws a full bar.
                this.m_PBExp.setValue(1L, 0L, 1L, false);
                this.m_PBExp.setLableText(LanguageConfig.instance.getCommonString(0xa5, new object[0]));
                this.m_expTxt.hide();
                nextVipConfig = data;
            }
            else
            {
                // The thresholds are the cumulative pay totals of this level and the next, so exp
                // inside the level is measured from the lower one.
                int totlePay = data.getTotlePay();
                int nextTotlePay = nextVipConfig.getTotlePay();
                int levelExp = vipExp - totlePay;
                int levelNeedExp = nextTotlePay - totlePay;
                this.m_PBExp.setValue(levelExp, 0L, levelNeedExp, false);
                this.m_PBExp.setLableText(string.Empty);
                this.m_expTxt.show();
                // The label shows the exp gained inside the level, and the content shows the size
                // of the level range.
                this.m_expTxt.m_label.text = levelExp.ToString();
                this.m_expTxt.m_content.text = levelNeedExp.ToString();
                int expToNext = levelNeedExp - levelExp;
                int nextLevel = vipLevel + 1;
                // The format arguments are the exp still needed and the next level number, in that
                // order.
                this.m_PBExp.m_label2.text = LanguageConfig.instance.getCommonString(0x5d5, new object[] { expToNext, nextLevel });
            }
        }

        /// <summary>
        /// Rebuilds the top-up list: normal and month card items only, normal items with a purchase
        /// limit are always left out, then sorted by sort value.
        /// </summary>
        public void updateList()
        {
            // Both lists are cleared first, so repeated calls rebuild them rather than append to
            // them.
            this.m_sortList.Clear();
            this.m_limitPayYetList.Clear();
            // This pass only fills m_limitPayYetList, which nothing in this window reads back.
            using (Dictionary<int, BaseConfigData>.ValueCollection.Enumerator enumerator = this.listConfig.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ReChargeConfigData current = (ReChargeConfigData) enumerator.Current;
                    if ((current.getChargeType() == ReChargeConfigData.NORMAL) || (current.getChargeType() == ReChargeConfigData.MONTH_CARD))
                    {
                        if ((current.getChargeType() == ReChargeConfigData.NORMAL) && (current.getLimit() > 0))
                        {
                            continue;
                        }
                        int limit = current.getLimit();
                        int num2 = AppCC.instance.mailController.getPayLimit(current.getId());
                        if ((limit > 0) && (num2 >= limit))
                        {
                            this.m_limitPayYetList.Add(current);
                        }
                        continue;
                    }
                }
            }
            using (Dictionary<int, BaseConfigData>.ValueCollection.Enumerator enumerator2 = this.listConfig.Values.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    ReChargeConfigData current = (ReChargeConfigData) enumerator2.Current;
                    // Same filter as the first pass: only normal and month card items pass, and
                    // normal items with any limit are skipped.
                    if ((current.getChargeType() == ReChargeConfigData.NORMAL) || (current.getChargeType() == ReChargeConfigData.MONTH_CARD))
                    {
                        if ((current.getChargeType() == ReChargeConfigData.NORMAL) && (current.getLimit() > 0))
                        {
                            continue;
                        }
                        if (current.getChargeType() == ReChargeConfigData.NORMAL)
                        {
                            int num3 = current.getLimit();
                            int num4 = AppCC.instance.mailController.getPayLimit(current.getId());
                            if ((num3 > 0) && (num4 >= num3))
                            {
                                continue;
                            }
                        }
                        // Month card items are added regardless of their limit or bought count.
                        this.m_sortList.Add(current);
                    }
                }
            }
            // The grid is reset and items reactivated only when the item count changes; same count
            // just rewrites the existing items.
            if (this.m_oldCOunt != this.m_sortList.Count)
            {
                // resetList deactivates all grid items and hides every pooled item, so a changed
                // count starts from an empty grid.
                this.resetList();
            }
            // Sorting by getSort through compareInt only reorders the list; the count compared
            // above and below stays the same.
            this.m_sortList.Sort(new Comparison<ReChargeConfigData>(this.compare));
            bool fORBIT_RECHARGE = GameCommonInfo.FORBIT_RECHARGE;
            // When recharge is forbidden the list is emptied after all other work, so nothing is
            // shown.
            if (fORBIT_RECHARGE)
            {
                this.m_sortList.Clear();
            }
            int index = 0;
            for (int i = 0; i < this.m_sortList.Count; i++)
            {
                ReChargeConfigData data = this.m_sortList[i];
                // Stops at the pool size; sorted items beyond it are not shown.
                if (index >= this.m_mySelectList.Count)
                {
                    break;
                }
                PayItemWrapper itemWrapper = this.m_mySelectList[index];
                itemWrapper.setAward(data.getId());
                // Re-enabling each shown item here also undoes, for those items, a
                // setAllPayEnable(false) from an earlier pay click.
                itemWrapper.isEnabled = true;
                itemWrapper.show();
                if (this.m_oldCOunt != this.m_sortList.Count)
                {
                    // Items are reactivated only after a count change, because only then did
                    // resetList deactivate them. Otherwise they stay active from the last call.
                    this.m_MyGrid.activeItemAt(index);
                }
                index++;
            }
            if (this.m_oldCOunt != this.m_sortList.Count)
            {
                this.m_ScrollWrapper.scrollToTop(true);
            }
            // Must stay after the loop; the loop compares against the previous count.
            this.m_oldCOunt = this.m_sortList.Count;
        }

        private int compare(ReChargeConfigData configx, ReChargeConfigData configy)
        {
            // Orders items by their getSort values through UtilityFunction.compareInt.
            return UtilityFunction.compareInt(configx.getSort(), configy.getSort());
        }

        public void setAllPayEnable(bool isEnable)
        {
            // Covers the whole pool, hidden items included.
            foreach (PayItemWrapper wrapper in this.m_mySelectList)
            {
                wrapper.isEnabled = isEnable;
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Pooled items are told apart by the "pay" key, while the two tab buttons are matched
            // by reference.
            if (wrapper.buttonKey.Equals("pay"))
            {
                // Anti-addiction pay block shows a guide box and leaves buttons enabled.
                bool flag = GameCommonInfo.isAntiAddictionPay();
                if (flag)
                {
                    // Returning here sends neither PAY_DO nor OPEN_PAY_NOTICE.
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x943, new object[0]), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                // The item's param must be a ReChargeConfigData; the cast throws otherwise.
                ReChargeConfigData param = (ReChargeConfigData) ((IUIParamWrapper) wrapper).getParam();
                if (param.getChargeType() == ReChargeConfigData.NORMAL)
                {
                    PayVO body = new PayVO();
                    body.payid = param.getId();
                    body.count = 1;
                    // Normal and month card items send the same PAY_DO body, a pay id with count
                    // 1. Items of any other charge type send no PAY_DO but still reach the notice
                    // and the disable call below.
                    ApplicationFacade.getInstance().SendNotification("PAY_DO", body);
                }
                else if (param.getChargeType() == ReChargeConfigData.MONTH_CARD)
                {
                    PayVO _vo2 = new PayVO();
                    _vo2.payid = param.getId();
                    _vo2.count = 1;
                    ApplicationFacade.getInstance().SendNotification("PAY_DO", _vo2);
                }
                // All pay buttons are disabled until something calls setAllPayEnable(true), so a
                // second purchase can't start meanwhile.
                ApplicationFacade.getInstance().SendNotification("OPEN_PAY_NOTICE", this.m_noticeVo);
                this.setAllPayEnable(false);
            }
            else if (wrapper.Equals(this.m_vipBtn))
            {
                // Opening the privilege page reruns defaultSelect, so it opens on the player's own
                // level (or level 1) rather than the last tab viewed.
                this.m_tequanContain.show();
                this.m_tequanContain.defaultSelect();
                this.m_payContain.hide();
                this.m_payBtn.show();
                this.m_vipBtn.hide();
            }
            else if (wrapper.Equals(this.m_payBtn))
            {
                // Switching back only toggles visibility; the pay list is not rebuilt here.
                this.m_tequanContain.hide();
                this.m_payContain.show();
                this.m_payBtn.hide();
                this.m_vipBtn.show();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Puts the window on one page; m_oldCOunt reset to 0 forces the next updateList to
        /// reactivate grid items, except when the list is empty.
        /// </summary>
        public void reset(bool showTeQuan)
        {
            // Hides all pay items and scrolls to the top before choosing the page; updateList is
            // what shows the items again.
            this.resetList();
            if (showTeQuan)
            {
                this.m_vipBtn.hide();
                this.m_payContain.hide();
                this.m_payBtn.show();
                this.m_tequanContain.show();
                this.m_tequanContain.defaultSelect();
            }
            else
            {
                this.m_vipBtn.show();
                this.m_payContain.show();
                this.m_payBtn.hide();
                this.m_tequanContain.hide();
            }
            // Forces the privilege container to full opacity whichever page is chosen.
            this.m_tequanContain.localAlpha = 1f;
            this.m_oldCOunt = 0;
        }

        /// <summary>
        /// Badge on the privilege tab button plus per-level badges.
        /// </summary>
        public void setAwardState()
        {
            // hasVipAward decides the badge on the privilege tab button, and judgeAward then sets
            // the badge on each level tab.
            if (AppCC.instance.uiController.hasVipAward())
            {
                this.m_vipBtn.m_noticeSP.show();
            }
            else
            {
                this.m_vipBtn.m_noticeSP.hide();
            }
            this.m_tequanContain.judgeAward();
        }

        private void resetList()
        {
            // Deactivates grid items, scrolls to the top and hides each pooled item. Items are not
            // disposed, so the same pool is reused on the next fill.
            this.m_MyGrid.deactiveItems();
            this.m_ScrollWrapper.scrollToTop(true);
            foreach (PayItemWrapper wrapper in this.m_mySelectList)
            {
                wrapper.hide();
            }
        }
    }
}
