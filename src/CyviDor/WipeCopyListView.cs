/*
 * Lists entries from config table 9 that are type 1 or elite and need energy, filters them with
 * toggles between SINGLE and ELITE, and shows the details of one selected entry. onInitWrapper
 * builds m_copyList once and wires the toggle buttons, and reset clears the panel and returns the
 * filter to SINGLE. setList rebuilds the grid from m_copyList, reusing pooled item wrappers, and
 * then selects the first shown entry through setDetails. setDetails fills the name, stars, rewards
 * and box counts and decides between the fight and wipe buttons. Clicks on those buttons send
 * notifications carrying the copy id or copy bag that setDetails stored as button params.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class WipeCopyListView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Compared with m_showType and with toggle params parsed from toggle object names, so a
        /// toggle named "2" selects ELITE.
        /// </summary>
        public static int SINGLE = 1;
        public static int ELITE = 2;
        /// <summary>
        /// Pool of item wrappers that setList creates lazily and reuses; element i is the wrapper
        /// for grid item i.
        /// </summary>
        protected List<WipeCopyItemWrapper> m_MySelectList;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnFight;
        public UIImageButtonWrapper m_btnWipe;
        public UIWrapper m_leftContainer;
        public UIWrapper m_awardContainer;
        public TextFieldWrapper m_boxTxt;
        public UIScrollItemGridWrapper m_Grid;
        public TextFieldWrapper m_nameTxt;
        /// <summary>
        /// Fixed slots for non-item rewards; setDetails drops any rewards beyond this count.
        /// </summary>
        public List<TextFieldWrapper> m_attrAwardList;
        /// <summary>
        /// Fixed slots for item rewards; extra items are dropped the same way.
        /// </summary>
        public List<ButtonHookWrapper> m_itemAwardList;
        public UIScrollViewWrapper m_taskListWrapper;
        public List<UISpriteWrapper> m_starLableList;
        public List<UIImageButtonWrapper> m_toggleList;
        /// <summary>
        /// Filled once in onInitWrapper in dictionary enumeration order, and setList walks it from
        /// the end.
        /// </summary>
        private List<CopyConfigData> m_copyList;
        /// <summary>
        /// Current filter, set by toggle clicks and by reset.
        /// </summary>
        private int m_showType;

        protected override void onDispose(bool destroy)
        {
            // Each wrapper is disposed and its field nulled, so the view keeps no reference to
            // released wrappers.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnFight, false, destroy, true);
            this.m_btnFight = null;
            UIWrapperHelper.instance.dispose(this.m_btnWipe, false, destroy, true);
            this.m_btnWipe = null;
            UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
            this.m_nameTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_leftContainer, false, destroy, true);
            this.m_leftContainer = null;
            UIWrapperHelper.instance.dispose(this.m_Grid, false, destroy, true);
            this.m_Grid = null;
            UIWrapperHelper.instance.dispose(this.m_taskListWrapper, false, destroy, true);
            this.m_taskListWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_awardContainer, false, destroy, true);
            this.m_awardContainer = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_toggleList, false, destroy, true);
            this.m_toggleList = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_starLableList, false, destroy, true);
            this.m_starLableList = null;
            UIWrapperHelper.instance.dispose<WipeCopyItemWrapper>(this.m_MySelectList, false, destroy, true);
            this.m_MySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_awardContainer, false, destroy, true);
            this.m_awardContainer = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_itemAwardList, false, destroy, true);
            this.m_itemAwardList = null;
            UIWrapperHelper.instance.dispose(this.m_btnWipe, false, destroy, true);
            this.m_btnWipe = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrAwardList, false, destroy, true);
            this.m_attrAwardList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnWipe.addListener(this);
            this.m_btnFight.addListener(this);
            this.m_MySelectList = new List<WipeCopyItemWrapper>();
            this.m_copyList = new List<CopyConfigData>();
            // When the table is missing, m_copyList stays empty and the toggle loop below is also
            // skipped, so toggles get no param, listener or key.
            Dictionary<int, BaseConfigData> dataArray = CDMC.instance.getDataArray(9);
            if (dataArray != null)
            {
                foreach (CopyConfigData data in dataArray.Values)
                {
                    // Keeps entries of copy type 1 or with an elite id, and only if they need more
                    // than 0 energy; an elite entry needing 0 energy is left out.
                    if ((data.getCopyType() == 1) || CopyConfigData.isEliteCopy(data.getId()))
                    {
                        if (data.needEnergy() > 0)
                        {
                            this.m_copyList.Add(data);
                        }
                    }
                }
                foreach (UIImageButtonWrapper wrapper in this.m_toggleList)
                {
                    // The toggle's object name must be integer text, otherwise int.Parse throws
                    // FormatException.
                    int toggleType = int.Parse(wrapper.name);
                    wrapper.setParam(toggleType);
                    wrapper.addListener(this);
                    // This key sends clicks to the toggle branch of onUIButtonWrapperClick.
                    wrapper.buttonKey = "toggle";
                }
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The wipe and fight buttons are matched by identity first; the remaining buttons are
            // told apart by buttonKey, "wipe" for list items from setList and "toggle" for filter
            // buttons.
            if (wrapper.Equals(this.m_btnWipe))
            {
                // This param is the copy id that setDetails stored.
                int param = (int) this.m_btnWipe.getParam();
                ApplicationFacade.instance.SendNotification("OPEN_WIPE_COPY", param);
            }
            else if (wrapper.Equals(this.m_btnFight))
            {
                int copyBag = (int) this.m_btnFight.getParam();
                // The fight button carries the copy bag rather than the copy id.
                ApplicationFacade.instance.SendNotification("TRY_FIND_PATH_BY_COPYBAG", copyBag);
            }
            else if (wrapper.buttonKey.Equals("wipe"))
            {
                int copyid = (int) ((IUIParamWrapper) wrapper).getParam();
                this.setDetails(copyid);
            }
            else if (wrapper.buttonKey.Equals("toggle"))
            {
                // Switching filters updates the toggle marks, clears the grid and rebuilds it, and
                // the rebuild also selects the first shown entry.
                this.m_showType = (int) ((IUIParamWrapper) wrapper).getParam();
                this.setToggleCheck();
                this.resetList();
                this.setList();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Clears the panel but does not call setList, so the grid stays empty until setList runs.
        /// </summary>
        public void reset()
        {
            this.resetDetails();
            this.resetList();
            this.m_showType = SINGLE;
            this.setToggleCheck();
        }

        private void resetDetails()
        {
            foreach (ButtonHookWrapper wrapper in this.m_itemAwardList)
            {
                wrapper.reset();
                // Each item slot gets the background sprite for id 0 once its hook is reset.
                wrapper.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(0);
            }
            foreach (TextFieldWrapper attrTxt in this.m_attrAwardList)
            {
                attrTxt.hide();
            }
        }

        private void resetList()
        {
            // Grid items are only deactivated, and m_MySelectList keeps their wrappers for reuse.
            this.m_Grid.deactiveItems();
            this.m_taskListWrapper.scrollToTop(true);
        }

        private void setCheck(int copyID)
        {
            foreach (WipeCopyItemWrapper wrapper in this.m_MySelectList)
            {
                // Only visible wrappers are compared, so hidden pooled wrappers with old params
                // are not marked.
                if (wrapper.visible)
                {
                    int id = (int) wrapper.getParam();
                    if (id == copyID)
                    {
                        wrapper.m_noticeSP.show();
                    }
                    else
                    {
                        wrapper.m_noticeSP.hide();
                    }
                }
            }
        }

        private void setDetails(int copyid)
        {
            this.setCheck(copyid);
            this.resetDetails();
            // copyid must name a CopyConfigData in table 9; otherwise the as-cast gives null and
            // the next line throws.
            CopyConfigData data = ConfigDataManagerCenter.getInstance().getData(9, copyid) as CopyConfigData;
            this.m_nameTxt.m_label.text = data.getTitle();
            this.m_nameTxt.m_content.text = data.getCopyName();
            // Icon priority: elite first, then any boss id above 0, then the plain icon.
            if (CopyConfigData.isEliteCopy(data.getId()))
            {
                this.m_nameTxt.m_SP.spriteName = "icon_jingyingcopy";
            }
            else if (data.getBossID() > 0)
            {
                this.m_nameTxt.m_SP.spriteName = "icon_bosscopy";
            }
            else
            {
                this.m_nameTxt.m_SP.spriteName = "icon_copy";
            }
            List<KeyValueVO> passConditionList = data.getPassConditionList();
            int index = 0;
            foreach (KeyValueVO condition in passConditionList)
            {
                // Star slots follow the pass conditions in order and stop when either list runs
                // out.
                if (index >= this.m_starLableList.Count)
                {
                    break;
                }
                UISpriteWrapper wrapper = this.m_starLableList[index];
                if (ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(condition.m_key, data.getID()))
                {
                    wrapper.spriteName = "copy_crown";
                }
                else
                {
                    wrapper.spriteName = "copy_crownEmpty";
                }
                index++;
            }
            int itemIndex = 0;
            int attrIndex = 0;
            List<int> copyDropBags = null;
            // Totals start from the monster drops and then add each display bag; if monsters give
            // key 5 ×2 and a bag gives key 5 ×3, key 5 shows 5.
            Dictionary<int, int> dropDic = ConsumeUtility.getDropDicBy(data.getAllMonsterDropList());
            int copyStar = AppCC.instance.copyController.getCopyStar(data.getId());
            // With at least one star the regular display bags are used; at 0 stars the first-clear
            // bags are used.
            if (copyStar > 0)
            {
                copyDropBags = data.getShowDropBag();
            }
            else
            {
                copyDropBags = data.getFirstShowDropBag();
            }
            foreach (int dropBagID in copyDropBags)
            {
                List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropBagID, -1, -1);
                foreach (KeyValueVO drop in dropList)
                {
                    int prevCount = 0;
                    if (dropDic.ContainsKey(drop.m_key))
                    {
                        prevCount = dropDic[drop.m_key];
                    }
                    dropDic[drop.m_key] = prevCount + drop.m_value;
                }
            }
            foreach (int rewardKey in dropDic.Keys)
            {
                int rewardCount = dropDic[rewardKey];
                // Keys in the item range fill item hooks; all other keys fill attribute text slots
                // with sprite "attr" plus the key.
                if (ItemConfigData.isItemRange(rewardKey))
                {
                    if (itemIndex >= this.m_itemAwardList.Count)
                    {
                        // continue rather than break, so later non-item keys can still fill
                        // attribute slots.
                        continue;
                    }
                    ButtonHookWrapper itemHook = this.m_itemAwardList[itemIndex];
                    UIUtility.hookLazyObjectWithWords(rewardKey, string.Empty, itemHook);
                    itemHook.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(rewardKey);
                    itemIndex++;
                    continue;
                }
                if (attrIndex >= this.m_attrAwardList.Count)
                {
                    continue;
                }
                // Zero totals are skipped without using up a slot.
                if (rewardCount != 0)
                {
                    TextFieldWrapper attrTxt = this.m_attrAwardList[attrIndex];
                    attrTxt.show();
                    attrTxt.m_label.text = rewardCount.ToString();
                    attrTxt.m_bgSP.spriteName = StringUtils.combine("attr", new object[] { rewardKey.ToString() });
                    attrIndex++;
                }
            }
            this.m_btnWipe.setParam(copyid);
            this.m_btnFight.setParam(data.getCopyBag());
            // Outcome: at 3 stars only wipe shows; a non-elite entry with 1 or 2 stars shows wipe
            // and with 0 stars shows neither; an elite entry below 3 stars shows only fight.
            if (copyStar == 3)
            {
                this.m_btnFight.hide();
                this.m_btnWipe.show();
            }
            else if (!CopyConfigData.isEliteCopy(data.getId()))
            {
                if (copyStar > 0)
                {
                    this.m_btnFight.hide();
                    this.m_btnWipe.show();
                }
                else
                {
                    this.m_btnFight.hide();
                    this.m_btnWipe.hide();
                }
            }
            else
            {
                this.m_btnFight.show();
                this.m_btnWipe.hide();
            }
            List<int> boxList = data.getBoxList();
            List<int> magicBoxList = data.getMagicBoxList();
            // Regular boxes are checked by copy id and magic boxes by island id; 1 of 2 boxes plus
            // 1 of 1 magic box displays "2" and "/3".
            int boxCount = boxList.Count;
            int magicBoxCount = magicBoxList.Count;
            int openBoxCount = 0;
            foreach (int boxID in boxList)
            {
                if (AppCC.instance.copyController.isCopyBoxOpen(data.getId(), boxID))
                {
                    openBoxCount++;
                }
            }
            int openMagicBoxCount = 0;
            foreach (int magicBoxID in magicBoxList)
            {
                if (AppCC.instance.copyController.isCopyMagicBoxOpen(data.getIslandID(), magicBoxID))
                {
                    openMagicBoxCount++;
                }
            }
            int openCount = openBoxCount + openMagicBoxCount;
            int totalCount = boxCount + magicBoxCount;
            this.m_boxTxt.m_label.text = openCount.ToString();
            this.m_boxTxt.m_content.text = StringUtils.combine("/", new object[] { totalCount.ToString() });
            // The box counter is hidden for elite entries.
            if (CopyConfigData.isEliteCopy(data.getId()))
            {
                this.m_boxTxt.hide();
            }
            else
            {
                this.m_boxTxt.show();
            }
        }

        public void setList()
        {
            int index = 0;
            int copyid = 0;
            // Walks m_copyList backwards, so the last matching entry becomes the first grid item
            // and the default selection.
            for (int i = this.m_copyList.Count - 1; i >= 0; i--)
            {
                CopyConfigData data = this.m_copyList[i];
                // ELITE keeps only elite ids and SINGLE only non-elite ones; any other m_showType
                // keeps both.
                if ((this.m_showType == ELITE) && !CopyConfigData.isEliteCopy(data.getID()))
                {
                    continue;
                }
                if ((this.m_showType == SINGLE) && CopyConfigData.isEliteCopy(data.getID()))
                {
                    continue;
                }
                int copyState = AppCC.instance.copyController.getCopyState(data.getId());
                // Only entries whose state is 2 are listed.
                if (copyState != 2)
                {
                    continue;
                }
                WipeCopyItemWrapper wrapper = null;
                GameObject itemObject = null;
                // index counts the entries shown so far; when the pool runs out a new grid item is
                // created, wired with the "wipe" key and added, keeping pool and grid positions
                // aligned.
                if (index >= this.m_MySelectList.Count)
                {
                    itemObject = this.m_Grid.createItem();
                    wrapper = itemObject.GetComponent<WipeCopyItemWrapper>();
                    wrapper.addListener(this);
                    wrapper.buttonKey = "wipe";
                    this.m_MySelectList.Add(wrapper);
                }
                else
                {
                    wrapper = this.m_MySelectList[index];
                }
                // 0 means nothing is selected yet; if no entry passes the filters, setDetails is
                // not called and the previous details stay on screen.
                if (copyid == 0)
                {
                    copyid = data.getId();
                }
                wrapper.setDetails(data);
                this.m_Grid.activeItemAt(index);
                index++;
            }
            if (copyid > 0)
            {
                this.setDetails(copyid);
            }
        }

        private void setToggleCheck()
        {
            foreach (UIImageButtonWrapper wrapper in this.m_toggleList)
            {
                // Marks only the toggle whose param equals m_showType and unmarks the rest.
                int toggleType = (int) wrapper.getParam();
                if (toggleType == this.m_showType)
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
            }
        }
    }
}
