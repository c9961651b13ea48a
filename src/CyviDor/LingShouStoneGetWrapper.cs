/*
 * Shows how to obtain a target item: either the materials and coin cost to craft it, or the elite
 * dungeons that drop it. setDetails records the target and picks the view. Craftable items go to
 * setCompose, which fills the material cells and stores each material's id, shortfall and total
 * need on its cell. Other items go to setPath, which fills the dungeon buttons. Clicking a
 * material cell calls setPath with that cell's stored values, and clicking a dungeon button leads
 * to a prompt or a wipe request depending on the dungeon's state and stars. The m_curShow* fields
 * remember what is on screen, so updateDetails and backToMainTarget only work after setDetails has
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.bridano.v2.skill;
using UnityEngine;
using com.bridano.v2.item;
namespace CyviDor
{
    /// <summary>
    /// Shows how to get a stone item. If the item can be crafted it shows the materials and coin
    /// cost. Otherwise, or for a material clicked in that list, it lists elite dungeon sources.
    /// </summary>
    class LingShouStoneGetWrapper : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UIWrapper m_equipCon = null;
        /// <summary>
        /// Icon of the main target, with button key "item". setPath swaps its m_SP and m_SP2
        /// sprites to show whether the target itself or one of its materials is being viewed.
        /// </summary>
        public ButtonHookWrapper m_itemHook;
        /// <summary>
        /// Shows the material currently viewed in the path list. setCompose hides it, and setPath
        /// shows it only for an item other than the target.
        /// </summary>
        public ButtonHookWrapper m_subHook;
        public UIWrapper m_pathCon = null;
        /// <summary>
        /// Dungeon source buttons, all with button key "path". setCopyState stores the dungeon id
        /// as the button param, and setPath stores the path id on m_imageLabel.
        /// </summary>
        public List<UIImageButtonWrapper> m_btnList = null;
        public UIImageButtonWrapper m_btnBack;
        public TextFieldWrapper m_pathDescTxt = null;
        public UIWrapper m_composeCon = null;
        public ButtonHookWrapper m_composeHook;
        public LayoutWrapper m_layoutWrapper = null;
        /// <summary>
        /// Material cells of the compose view, with button key "sub". Each cell's own param holds
        /// the item id, m_labelTxt's param holds the shortfall and m_bgSP's param holds the total
        /// need.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList = null;
        public UIImageButtonWrapper m_btnCompose;
        public TextFieldWrapper m_notEnoughTxt;
        public UIEffectHookWrapper m_composeEffect;
        /// <summary>
        /// The item given to setDetails. The back button returns to it, and the compose request
        /// sends it.
        /// </summary>
        private int m_targetItemID = 0;
        /// <summary>
        /// The material id read from the last clicked material cell. reset sets it back to 0.
        /// </summary>
        private int m_subItemID = 0;
        /// <summary>
        /// The item the visible view was built for. updateDetails redraws from it, and setPath
        /// compares it with m_targetItemID to choose between target and material layout.
        /// </summary>
        private int m_curShowItemID = 0;
        /// <summary>
        /// Shortfall of the current item, passed to setPath. setDetails uses 1 and a material cell
        /// supplies its clamped shortfall. It is sent as m_value2 of the wipe request.
        /// </summary>
        private int m_curShowItemNeedCount = 0;
        /// <summary>
        /// Total need of the current item. It is sent as m_rate of the wipe request.
        /// </summary>
        private int m_curShowTotleNeedCount = 0;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_btnCompose, false, destroy, true);
            m_btnCompose = null;
            UIWrapperHelper.instance.dispose(m_notEnoughTxt, false, destroy, true);
            m_notEnoughTxt = null;
            UIWrapperHelper.instance.dispose(m_composeEffect, false, destroy, true);
            m_composeEffect = null;
            UIWrapperHelper.instance.dispose(m_equipCon, false, destroy, true);
            m_equipCon = null;
            UIWrapperHelper.instance.dispose(m_itemHook, false, destroy, true);
            m_itemHook = null;
            UIWrapperHelper.instance.dispose(m_subHook, false, destroy, true);
            m_subHook = null;
            UIWrapperHelper.instance.dispose(m_pathCon, false, destroy, true);
            m_pathCon = null;
            UIWrapperHelper.instance.dispose(m_btnList, false, destroy, true);
            m_btnList = null;
            UIWrapperHelper.instance.dispose(m_btnBack, false, destroy, true);
            m_btnBack = null;
            UIWrapperHelper.instance.dispose(m_pathDescTxt, false, destroy, true);
            m_pathDescTxt = null;
            UIWrapperHelper.instance.dispose(m_composeCon, false, destroy, true);
            m_composeCon = null;
            UIWrapperHelper.instance.dispose(m_composeHook, false, destroy, true);
            m_composeHook = null;
            UIWrapperHelper.instance.dispose(m_layoutWrapper, false, destroy, true);
            m_layoutWrapper = null;
            // m_layoutWrapper is disposed twice. After the first call it is null.
            UIWrapperHelper.instance.dispose(m_layoutWrapper, false, destroy, true);
            m_layoutWrapper = null;
        }
        /// <summary>
        /// The button keys set here let the click handlers tell the shared list buttons apart.
        /// m_btnCompose and m_btnBack get no key and are matched by reference instead.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnCompose.addListener(this);
            m_btnBack.addListener(this);
            foreach (var t in m_btnList)
            {
                t.addListener(this);
                t.buttonKey = "path";
            }
            foreach (ButtonHookWrapper hookwrapper in m_HeadList)
            {
                hookwrapper.addListener(this);
                hookwrapper.buttonKey = "sub";

            }
            m_itemHook.addListener(this);
            m_itemHook.buttonKey = "item";
        }
        /// <summary>
        /// Only hides the buttons. Their stored params stay, but setPath overwrites the params of
        /// every button it shows again.
        /// </summary>
        private void resetPath()
        {
            foreach (var w in m_btnList)
            {
                w.hide();
            }
        }

        /// <summary>
        /// Zeroes each cell's shortfall and total-need params. setCompose then refills only as many
        /// cells as there are materials, so the rest stay hidden and zeroed.
        /// </summary>
        private void resetCompose()
        {

            foreach (ButtonHookWrapper hookwrapper in m_HeadList)
            {
                hookwrapper.hide();
                hookwrapper.reset();
                hookwrapper.m_labelTxt.setParam(0);
                hookwrapper.m_bgSP.setParam(0);
            }
        }

        /// <summary>
        /// Hides both containers, so updateDetails does nothing until setDetails shows one again.
        /// It also stops and hides the compose effect.
        /// </summary>
        public void reset()
        {
            m_pathCon.hide();
            resetPath();
            resetCompose();
            m_composeCon.hide();
            m_targetItemID = 0;
            m_curShowItemID = 0;
            m_subItemID = 0;
            m_curShowItemNeedCount = 0;
            m_curShowTotleNeedCount = 0;
            m_composeEffect.stop(false);
            m_composeEffect.hide();
        }

        /// <summary>
        /// The back button is visible only while setPath shows a material other than the target, so
        /// clicking the main icon in any other state does nothing.
        /// </summary>
        public void backToMainTarget()
        {
            if (m_btnBack.visible)
            {
                setDetails(m_targetItemID);
            }
        }

        /// <summary>
        /// Rebuilds whichever view is visible from the stored current item and counts. The compose
        /// view is checked first.
        /// </summary>
        public void updateDetails()
        {
            if (m_composeCon.visible)
            {
                setCompose(m_curShowItemID);
            }
            else if (m_pathCon.visible)
            {
                setPath(m_curShowItemID, m_curShowItemNeedCount, m_curShowTotleNeedCount);
            }
        }

        /// <summary>
        /// Resets the current item to the target, so any material view is left. An item with a
        /// positive diamond compose consume gets the compose view, and any other item gets the path
        /// view with a need of 1 out of 1.
        /// </summary>
        public void setDetails(int needItemID)
        {
            m_targetItemID = needItemID;
            m_curShowItemID = needItemID;
            UIUtility.hookLazyObjectWithWords(m_targetItemID, string.Empty, m_itemHook);
            m_itemHook.m_SP.show();
            m_itemHook.m_SP2.hide();
            ItemConfigData item = ConfigDataManagerCenter.getItemConfig(needItemID);
            List<int> paths = item.getPathList();
            int moneyConsume = item.getDiamondComposeConsume();
            //首先判断有不有合成
            if (moneyConsume > 0)
            {

                setCompose(needItemID);
            }
            else
            {

                setPath(needItemID, 1, 1);


            }
        }
        /// <summary>
        /// Hides the path view and the material icon, then builds the material cells and the coin
        /// cost from the item's consume id with a quantity of 1.
        /// </summary>
        private void setCompose(int itemid)
        {
            m_pathCon.hide();
            m_composeCon.show();
            m_subHook.hide();
            ItemConfigData item = ConfigDataManagerCenter.getItemConfig(itemid);
            int moneyConsume = item.getDiamondComposeConsume();
            resetCompose();
            UIUtility.hookLazyObjectWithWords(itemid, string.Empty, m_composeHook);
            bool needMoneyRed = false;
            List<KeyValueVO> needCosumeList = ConsumeUtility.getComsumeList(moneyConsume, 1);
            int needMoney = 0;
            string rc = UIUtility.getRedAttriColor();
            string nc = UIUtility.getNorAttriColor();
            int count = 0;
            // Entries that are neither the coin key nor in the item range are ignored.
            foreach (var keyValue in needCosumeList)
            {
                // Key 9 is read as the coin cost, here and again when reading the player's own
                // coins.
                if (keyValue.m_key == 9)
                {
                    needMoney = keyValue.m_value;
                }
                else if (ItemConfigData.isItemRange(keyValue.m_key))
                {
                    // Materials beyond the available head cells are skipped rather than shown.
                    if (count >= m_HeadList.Count)
                    {
                        continue;
                    }
                    ButtonHookWrapper wrapper = m_HeadList[count];
                    int ownCount = ConsumeUtility.getMyCountBy(keyValue.m_key, string.Empty);
                    int needCount = keyValue.m_value;
                    // The shortfall is clamped at 0. For example, owning 5 of 3 gives 0 missing,
                    // and owning 1 of 3 gives 2. The shortfall and the full need are stored on the
                    // cell so a click can open that material's sources.
                    int missCount = needCount - ownCount;
                    if (missCount <= 0)
                    {
                        missCount = 0;
                    }
                    string itemidRemark = ownCount + "/" + needCount;
                    UIUtility.hookLazyObjectWithWords(keyValue.m_key, itemidRemark, wrapper);
                    wrapper.setParam(keyValue.m_key);
                    wrapper.m_labelTxt.setParam(missCount);
                    wrapper.m_bgSP.setParam(needCount);
                    if (ownCount < needCount)
                    {
                        needMoneyRed = true;
                    }
                    // Formats the owned and needed counts on the cell label with the normal and
                    // red colours read above.
                    UIUtility.setOwnAndNeedFormat(wrapper.m_labelTxt, ownCount, needCount, nc, rc);
                    wrapper.show();
                    count++;
                }
            }

            // Runs after the cells are shown, so only the visible material cells are laid out, 5
            // apart and centred.
            m_layoutWrapper.relayoutByGapWidth(5.0f, UIWidget.Pivot.Center);
            bool upMyMoney = false;
            int myGold = ConsumeUtility.getMyCountBy(9, string.Empty);
            m_btnCompose.m_userLabel.text = needMoney.ToString();
            if (myGold < needMoney)
            {
                upMyMoney = true;
                m_btnCompose.m_userLabel.startErrorFlash();
                // m_imageLabel's param is 0 when coins are short and 1 when they are enough. The
                // click handler reads it to send the player to getting coins instead of crafting.
                m_btnCompose.m_imageLabel.setParam(0);
            }
            else
            {
                m_btnCompose.m_userLabel.setOrignalColor();
                m_btnCompose.m_imageLabel.setParam(1);
            }

            // Any material shortfall replaces the compose button with the not-enough text, whether
            // or not the coins are enough.
            if (needMoneyRed)
            {
                m_btnCompose.hide();
                m_notEnoughTxt.show();
            }
            else
            {
                m_btnCompose.show();
                m_notEnoughTxt.hide();
            }
            //道具不够情况下，铜钱够不管，按钮置灰了 所以要判断 铜钱不够的情况下按钮应该可以操作。
            if (needMoneyRed)
            {
                m_btnCompose.isEnabled = false;
            }
            else if (upMyMoney)
            {
                m_btnCompose.isEnabled = true;
            }
            else
            {
                m_btnCompose.isEnabled = true;
            }
        }
        /// <summary>
        /// Created on the first wipe request from a 3-star dungeon and reused afterwards.
        /// </summary>
        KeyValueVO vo = null;
        /// <summary>
        /// Example: in the compose view, a material cell owned 1 of 3 has a shortfall of 2 and a
        /// need of 3, so clicking it calls setPath(material, 2, 3) and stores those counts as the
        /// current ones.
        /// </summary>
        private void setPath(int itemid, int needCount, int totleNeed)
        {
            m_pathCon.show();
            m_composeCon.hide();
            m_curShowItemNeedCount = needCount;
            m_curShowItemID = itemid;
            m_curShowTotleNeedCount = totleNeed;
            ItemConfigData item = ConfigDataManagerCenter.getItemConfig(itemid);
            // Viewing the main target hides the back button. Viewing a material shows that
            // material with a back button, and switches the main icon's sprites.
            if (m_curShowItemID == m_targetItemID)
            {
                m_btnBack.hide();
                m_pathDescTxt.show();
                m_subHook.hide();
                m_itemHook.m_SP.show();
                m_itemHook.m_SP2.hide();
            }
            else
            {
                //显示返回主按钮
                m_btnBack.show();
                m_pathDescTxt.hide();
                m_subHook.show();
                UIUtility.hookLazyObjectWithWords(m_curShowItemID, string.Empty, m_subHook);
                m_subHook.m_labelTxt.text = item.getHtmlName(1);
                m_itemHook.m_SP.hide();
                m_itemHook.m_SP2.show();
            }
            List<int> paths = item.getPathList();
            resetPath();
            int count = 0;
            // Only sources of type 3 whose dungeon bag starts with an elite dungeon are listed.
            // Any source with missing config is skipped.
            foreach (var pathid in paths)
            {
                if (count >= m_btnList.Count)
                {
                    // Stops once every path button has been filled.
                    break;
                }
                // The path config uses table 103, dungeon bags use table 17 and dungeons use table
                // 9. The path's first param is used as the bag key, and only that bag's first
                // dungeon is checked.
                PathConfigData pathConfig = CDMC.instance.getData(103, pathid) as PathConfigData;
                if (pathConfig == null)
                {
                    continue;
                }
                if (pathConfig.getType() != 3)
                {
                    continue;
                }
                CopyBagConfigData copybag = CDMC.instance.getData(17, pathConfig.getParam1()) as CopyBagConfigData;
                if (copybag == null)
                {
                    continue;
                }
                CopyConfigData firstCopy = CDMC.instance.getData(9, copybag.getFirstCopyID()) as CopyConfigData;
                if (firstCopy == null)
                {
                    continue;
                }
                if (CopyConfigData.isEliteCopy(firstCopy.getId()))
                {
                    UIImageButtonWrapper btnWrapper = m_btnList[count];
                    // The path id is stored on the label and the dungeon id on the button. The
                    // "path" click handler reads both.
                    btnWrapper.m_imageLabel.setParam(pathid);
                    setCopyState(firstCopy, btnWrapper);
                    btnWrapper.show();
                    // count grows only for shown buttons, so matching dungeons fill the buttons in
                    // order with no gaps. Buttons left over stay hidden from resetPath.
                    count++;
                }

            }
        }
        /// <summary>
        /// The dungeon id stored as the button param is what the "path" click later reads to check
        /// state and stars again.
        /// </summary>
        private void setCopyState(CopyConfigData config, UIImageButtonWrapper wrapper)
        {
            wrapper.m_imageLabel.text = config.getCopyName();
            // Stars and state come from the copy controller when the list is built, and the click
            // handler reads them again.
            int star = AppCC.instance.copyController.getCopyStar(config.getId());
            int state = AppCC.instance.copyController.getCopyState(config.getId());
            wrapper.setParam(config.getId());
            wrapper.m_userLabel2.show();
            // State 0 is shown as locked. Fewer than 3 stars gets its own notice, and 3 stars
            // clears the text.
            if (state == 0)
            {
                wrapper.m_userLabel.text = LanguageConfig.instance.getCommonString(2089);
            }
            else if (star < 3)
            {
                wrapper.m_userLabel.text = LanguageConfig.instance.getCommonString(2090);
            }
            else
            {
                wrapper.m_userLabel2.hide();
                wrapper.m_userLabel.text = string.Empty;
            }
        }
        #region IUIButtonWrapperEventListener 成员

        /// <summary>
        /// "item" returns to the target. "sub" reads the three values setCompose stored on the
        /// material cell and opens that material's sources.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {

            if (wrapper.buttonKey.Equals("item"))
            {
                backToMainTarget();
            }
            else if (wrapper.buttonKey.Equals("sub"))
            {
                m_subItemID = (int)wrapper.getParam();
                int needCount = (int)wrapper.m_labelTxt.getParam();
                int totleNeed = (int)wrapper.m_bgSP.getParam();
                setPath(m_subItemID, needCount, totleNeed);
            }
        }
        /// <summary>
        /// Buttons are matched by reference before their key is checked, because m_btnBack and
        /// m_btnCompose have no key.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            
            if (wrapper.Equals(m_btnBack))
            {
                setDetails(m_targetItemID);
            }
            else if (wrapper.Equals(m_btnCompose))
            {
                int state = (int)m_btnCompose.m_imageLabel.getParam();

                // 9 is the same coin key setCompose reads, so a coin shortfall opens the coin
                // source view instead of crafting.
                if (state == 0)
                {
                    //提示金币不足
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("ITEM_COMPOSE_DO", m_targetItemID);
                // The button stays disabled until something re-enables it, such as setCompose
                // running again through updateDetails.
                wrapper.isEnabled = false;
            }
            else if (wrapper.buttonKey.Equals("path"))
            {
                // Returns early when no dungeon id has been stored on the button.
                if (wrapper.getParam() == null)
                {
                    return;
                }
                int copyid = (int)wrapper.getParam();
                int copyState = AppCC.instance.copyController.getCopyState(copyid);
                // For a locked dungeon, the prompt names the first dungeon of the bag that must be
                // opened before it. If that bag has no config, a placeholder text with its id is
                // used.
                if (copyState == 0)
                {
                    //显示前置副本
                    CopyConfigData copyConfig = CDMC.instance.getData(9, copyid) as CopyConfigData;
                    CopyBagConfigData bag = CDMC.instance.getData(17, copyConfig.getCopyBag()) as CopyBagConfigData;
                    CopyBagConfigData preBag = CDMC.instance.getData(17, bag.getOpenPreCopyBagID()) as CopyBagConfigData;
                    string preCopyName = "None CopyBag:" + bag.getOpenPreCopyBagID();
                    if (preBag != null)
                    {
                        CopyConfigData preConfig = CDMC.instance.getData(9, preBag.getFirstCopyID()) as CopyConfigData;
                        if (preConfig != null)
                        {
                            preCopyName = preConfig.getTitle() + " " + preConfig.getCopyName();
                        }
                    }
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2105, preCopyName), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    // For an open dungeon with fewer than 3 stars, a confirm prompt is shown with
                    // this class as its listener, so Ok reaches onPromptResponse.
                    int star = AppCC.instance.copyController.getCopyStar(copyid);
                    if (star < 3)
                    {
                        //提示去打3星
                        UIImageButtonWrapper tipWrapper = (UIImageButtonWrapper)wrapper;
                        int pathid = (int)tipWrapper.m_imageLabel.getParam();
                        string msg = LanguageConfig.instance.getCommonString(2148);
                        // The prompt's param is "path" followed by the path id. onPromptResponse
                        // parses the id back from it.
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(msg, string.Empty, "path" + pathid, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);

                    }
                    else
                    {
                        //拿到副本掉落，以及这个道具是属于这个副本的什么掉落
                        if (vo == null)
                        {
                            vo = new KeyValueVO(0, 0);
                        }
                        vo.m_key = copyid;
                        // m_value is the item being farmed, m_value2 is the shortfall and m_rate
                        // is the total need. The single vo instance is reused on every click.
                        vo.m_value = m_curShowItemID;
                        vo.m_value2 = m_curShowItemNeedCount;
                        vo.m_rate = m_curShowTotleNeedCount;
                        ApplicationFacade.getInstance().SendNotification("OPEN_WIPE_TARGET_ITEM_COPY", vo);
                    }
                }

            }
        }

        /// <summary>
        /// Example: the param "path42" has the 4-character prefix cut off, leaving "42", and path
        /// 42 is sent for pathfinding. Contains also accepts "path" elsewhere in the string, but
        /// Substring always cuts the first 4 characters.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // Only Ok leads anywhere. Any other response does nothing.
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string msg = (string)param;
                if (msg.Contains("path"))
                {
                    // The text after the "path" prefix must parse as an integer, or int.Parse
                    // throws.
                    string jieguo = msg.Substring("path".Length);
                    int pathid = int.Parse(jieguo);
                    ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", pathid);
                }
            }
        }


        /// <summary>
        /// Double clicks are ignored.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        /// <summary>
        /// Press and release events are ignored.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion
    }
}
