/*
 * Runs the magic panel, made of a row of type toggles, a scrolling grid of MagicItemWrapper
 * entries and a details pane whose function and buy buttons it listens to. onInitWrapper builds
 * one grid item per magic config from table 115 and reads each toggle's type from its name.
 * Choosing a toggle sets m_curBagType and then, in order, restyles the toggles, fills the grid
 * with that type's configs and picks the entry for the details pane. That entry is the magic the
 * mediator has located, else the current m_curMagicID, else the first. The function button checks
 * place, scene and cost before it teleports or opens the draw view for the magic.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class MagicMainWrapper : UIWrapper, IUIButtonWrapperEventListener, IUITweenerWrapperQueuePlayerEventListener
    {
        public List<UIImageButtonWrapper> m_toggleBtList = null;
        public UILabelWrapper m_countTxt = null;
        public UILabelWrapper m_magicTxt = null;
        public UIWrapper m_leftContainer = null;
        /// <summary>
        /// Raised in onInitWrapper to the highest toggle depth found, and never below 5; the
        /// selected toggle is drawn one above it.
        /// </summary>
        protected int m_toggleDefaultLocalDepth = 5;
        public static float OFFECT = 5;
        public static float OFFECT_DURATION = 0.1f;
        public UIScrollItemGridWrapper m_Grid = null;
        /// <summary>
        /// Entries on one page; used both for the scroll position and to decide whether the mask
        /// shows.
        /// </summary>
        public int m_onePageCount = 7;
        public UIScrollViewWrapper m_taskListWrapper = null;
        /// <summary>
        /// One item per config, created in onInitWrapper and reused by index in setMagicList.
        /// </summary>
        protected List<MagicItemWrapper> m_MySelectList = null;
        public MagicDetailsWrapper m_detalsWrapper = null;
        /// <summary>
        /// Id of the magic shown in the details pane; 0 means none, and clicking the entry already
        /// shown does nothing.
        /// </summary>
        protected int m_curMagicID = 0;
        protected List<MagicConfigData> m_configList = null;
        public MagicMediator m_mediator = null;
        public UISpriteWrapper m_maskSP = null;
        /// <summary>
        /// Selected toggle type, compared with each config's fun type; reset sets it to 1.
        /// </summary>
        private int m_curBagType = 0;

        public MagicMainWrapper() : base()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_toggleBtList, false, destroy);
            m_toggleBtList = null;
            UIWrapperHelper.instance.dispose(this.m_maskSP, false, destroy);
            this.m_maskSP = null;
            UIWrapperHelper.instance.dispose(this.m_MySelectList, false, destroy);
            this.m_MySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_countTxt, false, destroy);
            this.m_countTxt = null;
            UIWrapperHelper.instance.dispose(this.m_magicTxt, false, destroy);
            this.m_magicTxt = null;
            UIWrapperHelper.instance.dispose(this.m_leftContainer, false, destroy);
            this.m_leftContainer = null;
            UIWrapperHelper.instance.dispose(this.m_Grid, false, destroy);
            this.m_Grid = null;
            UIWrapperHelper.instance.dispose(this.m_taskListWrapper, false, destroy);
            this.m_taskListWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_detalsWrapper, false, destroy);
            this.m_detalsWrapper = null;
        }

        protected override void onInitWrapper()
        {
            m_MySelectList = new List<MagicItemWrapper>();
            m_configList = new List<MagicConfigData>();
            m_detalsWrapper.m_btnFun.addListener(this);
            m_detalsWrapper.m_btnBuy.addListener(this);
            // Table 115 holds the magic configs; if it is absent, neither the items nor the
            // toggles are set up.
            Dictionary<int, BaseConfigData> configs = ConfigDataManagerCenter.getInstance().getDataArray(115);
            if (configs == null)
            {
                return;
            }
            foreach (BaseConfigData data in configs.Values)
            {
                this.m_configList.Add(data as MagicConfigData);
            }
            //初始化好n个item备用
            int nItemCursor = 0;
            // The list starts empty and gains one item per pass, so nItemCursor always equals its
            // count here and a new grid item is created for each config.
            foreach (MagicConfigData item in m_configList)
            {
                MagicItemWrapper itemWrapper = null;
                GameObject itemObj = null;
                if (nItemCursor >= m_MySelectList.Count)
                {
                    itemObj = this.m_Grid.createItem();
                    itemWrapper = itemObj.GetComponent<MagicItemWrapper>();
                    itemWrapper.addListener(this);
                    itemWrapper.buttonKey = "magicItem";
                    this.m_MySelectList.Add(itemWrapper);
                }
                itemWrapper.m_curSelectSP.hide();
                itemWrapper.m_noticeSP.hide();
                this.m_Grid.activeItemAt(nItemCursor);
                nItemCursor++;
            }
            //initToggleList
            foreach (UIImageButtonWrapper toggle in this.m_toggleBtList)
            {
                // A toggle named "btn2" gets type 2 as its parameter.
                string levelIDStr = toggle.name.Substring("btn".Length);
                int type = int.Parse(levelIDStr);
                toggle.setParam(type);
                toggle.addListener(this);
                int localDepth = toggle.localDepth;
                if (localDepth > m_toggleDefaultLocalDepth)
                {
                    this.m_toggleDefaultLocalDepth = localDepth;
                }
                // The key carries the toggle's starting depth, e.g. "toggle3", so setToggleCheck
                // can parse it back and restore that depth.
                toggle.buttonKey = StringUtils.combine("toggle", localDepth);
                toggle.addListener(this);
                // Stores the icon's starting x so setToggleCheck can shift it and later put it
                // back.
                toggle.m_btnIconSP.setParam(toggle.m_btnIconSP.x);
            }
        }

        /// <summary>
        /// Returns the panel to type 1 with no current magic, an empty grid and a hidden details
        /// pane; the grid is not refilled here.
        /// </summary>
        public void reset()
        {
            m_curMagicID = 0;
            resetList();
            m_detalsWrapper.reset();
            m_detalsWrapper.hide();
            m_curBagType = 1;
            setToggleCheck();
        }

        private void resetList()
        {
            // Deactivates every grid item and hides the select and notice sprites on all items,
            // active or not.
            m_taskListWrapper.scrollToTop();
            this.m_Grid.deactiveItems();
            foreach (MagicItemWrapper itemWrapper in this.m_MySelectList)
            {
                itemWrapper.m_curSelectSP.hide();
                itemWrapper.m_noticeSP.hide();
            }
        }

        public void setListState()
        {
            // The mediator's selected magic counts only while isLocateMagic is true; otherwise 0
            // means there is nothing to jump to.
            int magicId = this.m_mediator.m_selectMgID;
            bool isHere = MagicMediator.isLocateMagic();
            if (!isHere)
            {
                magicId = 0;
            }
            // The title depends on the type: types 2 and 1 each have their own string, and any
            // other value gets a third.
            if (m_curBagType == 2)
            {
                m_magicTxt.text = LanguageConfig.instance.getCommonString(598);
            }
            else if (m_curBagType == 1)
            {
                m_magicTxt.text = LanguageConfig.instance.getCommonString(597);
            }
            else
            {
                m_magicTxt.text = LanguageConfig.instance.getCommonString(599);
            }
            MagicConfigData firstConfig = null;
            MagicConfigData curConfig = null;
            MagicConfigData onNpcConfig = null;
            // count holds the open, showable entries and total holds all visible entries of this
            // type. nSelectAtPostion is the located entry's index among them.
            int count = 0;
            int total = 0;
            int nSelectAtPostion = 0;
            // Walks the items in grid order and skips those with no config, hidden ones and those
            // of another type. setDetails refreshes each remaining entry again here.
            foreach (MagicItemWrapper itemWrapper in m_MySelectList)
            {
                MagicConfigData config = itemWrapper.getParam() as MagicConfigData;
                if (config == null)
                {
                    continue;
                }
                if (!itemWrapper.visible)
                {
                    continue;
                }
                if (config.getFunType() != m_curBagType)
                {
                    continue;
                }
                if (!itemWrapper.visible)
                {
                    continue;
                }
                if (magicId == config.getId())
                {
                    onNpcConfig = config;
                    nSelectAtPostion = total;
                }
                if (firstConfig == null)
                {
                    firstConfig = config;
                }
                if (config.getId() == m_curMagicID)
                {
                    curConfig = config;
                }
                bool state = itemWrapper.setDetails(config);
                if (state)
                {
                    if (itemWrapper.isCanShow(config))
                    {
                        count++;
                    }
                }
                total++;
            }
            // Scrolls only when the located entry lies past the first page. With the entry at
            // index 10, 7 per page and 15 entries, it scrolls to 3/8 = 0.375. Because total is
            // above nSelectAtPostion, the divisor is always positive.
            if (magicId > 0 && nSelectAtPostion > m_onePageCount)
            {
                int cursorPostion = nSelectAtPostion - m_onePageCount;
                int scrollMaxStep = total - m_onePageCount;
                this.m_taskListWrapper.scrollTo(0, (float)cursorPostion / (float)scrollMaxStep);
            }
            else
            {
                m_taskListWrapper.scrollToTop();
            }
            // Shown as, e.g., "4/9": open and showable entries over visible entries.
            m_countTxt.text = StringUtils.combine(count.ToString(), "/", total);
            // Picks the entry to show: the located magic first, then the one already current, then
            // the first. With no visible entry of this type, the details pane is left as it was.
            if (onNpcConfig != null && magicId > 0)
            {
                this.m_curMagicID = onNpcConfig.getId();
                this.setCheck(onNpcConfig.getId());
                m_detalsWrapper.setMagicDetails(onNpcConfig);
            }
            else if (curConfig != null)
            {
                this.m_curMagicID = curConfig.getId();
                this.setCheck(curConfig.getId());
                m_detalsWrapper.setMagicDetails(curConfig);
            }
            else if (firstConfig != null)
            {
                this.m_curMagicID = firstConfig.getId();
                this.setCheck(firstConfig.getId());
                m_detalsWrapper.setMagicDetails(firstConfig);
            }
        }

        /// <summary>
        /// Refreshes only the notice sprite on visible items, without rebuilding them.
        /// </summary>
        public void updateMagicNotice()
        {
            foreach (MagicItemWrapper itemWrapper in m_MySelectList)
            {
                if (!itemWrapper.visible)
                {
                    continue;
                }
                itemWrapper.judgeNoticeState();
            }
        }

        /// <summary>
        /// Fills the items from index 0 with the configs of the current type that are marked to
        /// show in the list, in config order.
        /// </summary>
        public void setMagicList()
        {
            resetList();
            int count = 0;
            foreach (MagicConfigData config in m_configList)
            {
                if (config.getFunType() != m_curBagType)
                {
                    continue;
                }
                if (!config.isShowInList())
                {
                    continue;
                }
                MagicItemWrapper itemWrapper = null;
                GameObject itemObj = null;
                // Since there is one item per config, count cannot pass the end of the list.
                itemWrapper = m_MySelectList[count];
                itemWrapper.m_curSelectSP.hide();
                itemWrapper.m_noticeSP.hide();
                itemWrapper.setDetails(config);
                this.m_Grid.activeItemAt(count);
                count++;
            }
            // The mask shows once the entries fill a page, e.g. 7 or more with 7 per page.
            if (count >= m_onePageCount)
            {
                m_maskSP.show();
            }
            else
            {
                m_maskSP.hide();
            }
        }

        /// <summary>
        /// Marks the visible item whose config id matches by showing its notice sprite, and hides
        /// that sprite on every other visible item.
        /// </summary>
        private void setCheck(int questid)
        {
            foreach (MagicItemWrapper itemWrapper in m_MySelectList)
            {
                MagicConfigData config = itemWrapper.getParam() as MagicConfigData;
                if (!itemWrapper.visible || config == null)
                {
                    continue;
                }
                if (config.getId() == questid)
                {
                    itemWrapper.m_noticeSP.show();
                }
                else
                {
                    itemWrapper.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// The selected toggle is raised above every other toggle, shows its notice and has its
        /// icon moved left by BagView.OFFECT from the stored x. The other toggles go back to their
        /// stored depth and x.
        /// </summary>
        private void setToggleCheck()
        {
            foreach (UIImageButtonWrapper toggle in this.m_toggleBtList)
            {
                string levelIDStr = toggle.buttonKey.Substring("toggle".Length);
                int depth = int.Parse(levelIDStr);
                float x = (float)toggle.m_btnIconSP.getParam();
                int type = (int)toggle.getParam();
                if (type == m_curBagType)
                {
                    toggle.m_noticeSP.show();
                    toggle.localDepth = m_toggleDefaultLocalDepth + 1;
                    toggle.m_btnIconSP.x = x - BagView.OFFECT;
                }
                else
                {
                    toggle.m_noticeSP.hide();
                    toggle.localDepth = depth;
                    toggle.m_btnIconSP.x = x;
                }
            }
        }

        /// <summary>
        /// Passes through to the details pane so it refreshes the player's magic.
        /// </summary>
        public void updateDetails()
        {
            m_detalsWrapper.updateMyMagic();
        }

        /// <summary>
        /// IUIButtonWrapperEventListener
        /// </summary>
        /// <param name="wrapper"></param>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Items are told apart by the key "magicItem" and toggles by a key containing
            // "toggle"; the two details buttons are matched by identity.
            if (wrapper.buttonKey.Equals("magicItem"))
            {
                MagicConfigData config = wrapper.getParam() as MagicConfigData;
                if (m_curMagicID == config.getId())
                {
                    return;
                }
                bool isHere = MagicMediator.isLocateMagic();
                int magicId = this.m_mediator.m_selectMgID;
                if (!isHere)
                {
                    magicId = 0;
                }
                setCheck(config.getId());
                m_curMagicID = config.getId();
                m_detalsWrapper.setMagicDetails(config);
                // Choosing the coin-buying magic also tells the guide that step "SELECT_MAGIC_13"
                // is done.
                if (MagicConfigData.mg_buycoin == config.getId())
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("SELECT_MAGIC_13");
                }
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect);
            }
            else if (wrapper.buttonKey.Contains("toggle"))
            {
                int type = (int)wrapper.getParam();
                // Clicking the toggle already selected does nothing.
                if (type == m_curBagType)
                {
                    return;
                }
                selectToggleMagicList(type);
            }
            else if (wrapper.Equals(m_detalsWrapper.m_btnFun))
            {
                // The function button's parameter is the id of the magic it acts on.
                int magicID = (int)wrapper.getParam();
                onClickFunBtn(magicID, wrapper.buttonKey);
            }
            else if (wrapper.Equals(m_detalsWrapper.m_btnBuy))
            {
                // The buy button opens the flower view and hides this panel's mediator.
                ApplicationFacade.getInstance().SendNotification("OPEN_FLOWER", 0);
                GameFunction.hideMediator("MAGIC_MEDIATOR");
            }
        }

        /// <summary>
        /// The order matters: setListState reads the item parameters and visibility that
        /// setMagicList has just set.
        /// </summary>
        public void selectToggleMagicList(int type)
        {
            m_curBagType = type;
            setToggleCheck();
            setMagicList();
            setListState();
        }

        /// <summary>
        /// 点击魔法的回调
        /// </summary>
        private void onClickFunBtn(int magicID, string buttonKey)
        {
            MagicConfigData magic = ConfigDataManagerCenter.getInstance().getData(115, magicID) as MagicConfigData;
            // Outside the city, the magic must allow use in a copy. In the city, scene type 3
            // needs island use to be allowed, and fun type 2 is refused outright. Each refusal
            // shows a prompt and stops.
            bool isInCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
            if (!isInCity)
            {
                if (!magic.canUseInCopy())
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(667), false, PromptDefine.AudioStyle.Error);
                    return;
                }
            }
            else
            {
                int sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
                if (sceneType == 3)
                {
                    if (!magic.canUseInIsland())
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(552), false, PromptDefine.AudioStyle.Error);
                        return;
                    }
                }
                if (magic.getFunType() == 2)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(672), false, PromptDefine.AudioStyle.Error);
                    return;
                }
            }
            // Cost is checked for the next use, as in MagicItemWrapper.setDetails; with no cost
            // config the click does nothing.
            int nUseCount = AppCC.instance.myPlayerController.getMagicUseTime(magicID);
            MagicCostConfigData costConfig = ConfigDataManagerCenter.getMagicCostConfig(magicID, nUseCount + 1);
            if (costConfig == null)
            {
                return;
            }
            bool isSatisfied = ConsumeUtility.isConsumeSatisfy(costConfig.getConsume().m_key, costConfig.getConsume().m_value);
            if (!isSatisfied)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(673), false, PromptDefine.AudioStyle.Error);
                return;
            }
            // The teleport magic is refused while STORY_FAIRY_ON is set and otherwise plays its
            // tween. Every other magic must pass judgeCanUseMg before its draw view opens.
            if (magicID == MagicConfigData.mg_chuansong)
            {
                if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_FAIRY_ON))
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(2229), PromptDefine.AudioStyle.Error);
                    return;
                }
                onChuanSong();
            }
            else
            {
                bool judge = judgeCanUseMg(magicID);
                if (!judge)
                {
                    return;
                }
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_CLICK_DRAW");
                ApplicationFacade.getInstance().SendNotification("OPEN_DRAW_MAGIC_BY_ID", magicID);
            }
        }

        /// <summary>
        /// 判断魔法能否使用
        /// </summary>
        /// <returns>true:可以使用，false:不可使用</returns>
        /// <param name="magicID">魔法id</param>
        private bool judgeCanUseMg(int magicID)
        {
            bool isHere = MagicMediator.isLocateMagic();
            MagicConfigData config = ConfigDataManagerCenter.getInstance().getData(115, magicID) as MagicConfigData;
            // Use type 1 passes with no further check.
            if (config.getUseType() == 1)
            {
                return true;
            }
            // For magic that judgeMagicCanUseWithoutSpecify reports true, the mediator must hold a
            // selection. The check fails when nothing is selected (0), or when a located selection
            // is another magic. Both failures show the same prompt.
            bool isMutiple = config.judgeMagicCanUseWithoutSpecify();
            if (isMutiple)
            {
                if (isHere && m_mediator.m_selectMgID != magicID && m_mediator.m_selectMgID > 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(552), false, PromptDefine.AudioStyle.Error);
                    return false;
                }
                if (m_mediator.m_selectMgID == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(552), false, PromptDefine.AudioStyle.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 传送
        /// </summary>
        private void onChuanSong()
        {
            ApplicationFacade.getInstance().SendNotification("SET_MAGIC_CHUAN_SONG_DATE");
            // The "chuan_song" tag comes back to onUITweenerWrapperQueueComplete, which then
            // starts the guide step.
            UITweenerWrapperManager.instance.playTweenerQueue("MagicPF", 2, null, false, this, "chuan_song");
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Returns the game object of the first item whose config has this id, visible or not, or
        /// null if none matches.
        /// </summary>
        public GameObject getMagicItemByID(int magicId)
        {
            MagicConfigData config = null;
            MagicItemWrapper item = null;
            int count = this.m_MySelectList.Count;
            for (int i = 0; i < count; i++)
            {
                item = this.m_MySelectList[i];
                config = item.getParam() as MagicConfigData;
                if (config == null)
                {
                    continue;
                }
                if (config.getId() == magicId)
                {
                    return item.gameObject;
                }
            }
            return null;
        }

        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // Reacts only to the queue that onChuanSong started.
            if (param is string && "chuan_song".Equals((string)param))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("MAGIC_CHUANSON_UI_PREPARED");
            }
        }
    }
}
