/*
 * Shows one elite boss entry and turns its button clicks into notifications. setDetails resets the
 * widgets and loads the config of the bag's first copy. It then picks which buttons to show from
 * the bag state and the attempt counts, places the click area over the boss model, and fills the
 * portrait, name and summed drops. Last, it stores the first copy ID as the param of all three
 * buttons, which onUIButtonWrapperClick reads back when a click arrives. updateDetails can later
 * show and move the click area, or hide it, without rebuilding the rest.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One boss head: portrait, name, summed drop rewards, and a click area placed over the boss
    /// model in the scene.
    /// </summary>
    internal class EliteBossItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Holds the config that the last setDetails loaded; reset leaves it as it is.
        /// </summary>
        [HideInInspector]
        public CopyConfigData m_config;
        /// <summary>
        /// Created on the first setDetails and cleared on each later call.
        /// </summary>
        protected List<int> dropList;
        public UISpriteWrapper m_bossSP;
        public UIImageButtonWrapper m_btnDel;
        public UIImageButtonWrapper m_btnWipe;
        public UILabelWrapper m_nameTxt;
        public List<ButtonHookWrapper> m_itemAwardList;
        /// <summary>
        /// Click area laid over the boss model in the scene; updateSceneDelegatePosition sets its
        /// position and size.
        /// </summary>
        public UIImageButtonWrapper m_sceneBtnDelegate;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each widget is disposed through the helper and then its field is nulled, so using
            // the item after disposal raises a null reference error.
            UIWrapperHelper.instance.dispose(this.m_sceneBtnDelegate, false, destroy, true);
            this.m_sceneBtnDelegate = null;
            UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
            this.m_nameTxt = null;
            UIWrapperHelper.instance.dispose(this.m_bossSP, false, destroy, true);
            this.m_bossSP = null;
            UIWrapperHelper.instance.dispose(this.m_btnWipe, false, destroy, true);
            this.m_btnWipe = null;
            UIWrapperHelper.instance.dispose(this.m_btnDel, false, destroy, true);
            this.m_btnDel = null;
            UIWrapperHelper.instance.dispose(this.m_itemAwardList, false, destroy, true);
            this.m_itemAwardList = null;
            this.dropList = null;
        }

        protected override void onInitWrapper()
        {
            // Clicks on the three buttons reach onUIButtonWrapperClick through these
            // registrations.
            this.m_btnDel.addListener(this);
            this.m_btnWipe.addListener(this);
            this.m_sceneBtnDelegate.addListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The clicked wrapper is matched against each field in turn, and only the first match
            // runs.
            if (wrapper.Equals(this.m_btnDel))
            {
                // All three buttons carry the bag's first copy ID, which is set at the end of
                // setDetails.
                int param = (int) wrapper.getParam();
                ApplicationFacade.instance.SendNotification("REMOVE_ELITE_BOSS", param);
            }
            else if (wrapper.Equals(this.m_btnWipe))
            {
                int key = (int) wrapper.getParam();
                this.onClickFunBtn(key);
            }
            else if (wrapper.Equals(this.m_sceneBtnDelegate))
            {
                int copyID = (int) wrapper.getParam();
                ApplicationFacade.instance.SendNotification("ADD_ELITE_BOSS", copyID);
            }
        }

        private void onClickFunBtn(int copyID)
        {
            int doneCount = AppCC.instance.copyApplicationController().getEliteDoneCout(copyID);
            int totalCount = AppCC.instance.copyApplicationController().getEliteTotleCout(copyID);
            // The wipe is refused when no attempts remain for this copy.
            int leftCount = totalCount - doneCount;
            // For example, a total of 3 with 3 done gives 0 and shows the prompt, while 1 done
            // gives 2 and sends WIPE_COPY_DO.
            if (leftCount <= 0)
            {
                AppCC.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(0xe7, new object[0]), PromptDefine.AudioStyle.None);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification("WIPE_COPY_DO", copyID);
            }
        }

        /// <summary>
        /// Required by IUIButtonWrapperEventListener; double clicks and presses are ignored.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Clears the portrait, the drop hooks and the name, and hides the wipe button and the
        /// click area. The delete button's visibility, the button params and m_config are left
        /// untouched.
        /// </summary>
        public void reset()
        {
            this.m_bossSP.spriteName = string.Empty;
            foreach (ButtonHookWrapper wrapper in this.m_itemAwardList)
            {
                wrapper.reset();
            }
            this.m_nameTxt.text = string.Empty;
            this.m_btnWipe.hide();
            this.m_sceneBtnDelegate.hide();
        }

        public bool setDetails(CopyBagConfigData copyBagConfig, Vector3 pos, Vector2 size)
        {
            // Resetting first means state from an earlier bag does not carry over, since the code
            // below only ever shows the wipe button and never hides it.
            this.reset();
            // The config is taken from the bag's first copy, so m_config.getID() matches the IDs
            // used by the parent view. This requires copyBagConfig to be non-null.
            CopyConfigData data = ConfigDataManagerCenter.getInstance().getData(9, copyBagConfig.getFirstCopyID()) as CopyConfigData;
            this.m_config = data;
            // State 0 hides the click area. States 1 and 2 show it unless done >= total, and only
            // state 2 with attempts left also shows the wipe button. For example, state 2 with 2
            // of 5 done shows both, and state 1 with 5 of 5 done shows neither. Any other state
            // keeps both hidden as reset left them.
            int eliteCopyBagState = AppCC.instance.copyController.getEliteCopyBagState(copyBagConfig.getId());
            if (eliteCopyBagState == 0)
            {
                this.m_sceneBtnDelegate.hide();
            }
            else if ((eliteCopyBagState == 2) || (eliteCopyBagState == 1))
            {
                this.m_sceneBtnDelegate.show();
                int eliteTotleCout = AppCC.instance.copyApplicationController().getEliteTotleCout(copyBagConfig.getFirstCopyID());
                int eliteDoneCout = AppCC.instance.copyApplicationController().getEliteDoneCout(copyBagConfig.getFirstCopyID());
                if (eliteDoneCout >= eliteTotleCout)
                {
                    this.m_sceneBtnDelegate.hide();
                }
                else if (eliteCopyBagState == 2)
                {
                    this.m_btnWipe.show();
                }
            }
            // The delegate is positioned only when it is visible, that is, when the bag is open
            // and has attempts left.
            if (this.m_sceneBtnDelegate.visible)
            {
                this.updateSceneDelegatePosition(pos, size.x, size.y);
            }
            string resName = string.Empty;
            // The boss lookup returns the atlas ID that builds the path, and it fills resName
            // through ref, which becomes the sprite name.
            string atlasPath = ResourcePath.getCopyBossAtlasPath(ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBossAtlasIDByBossId(data.getBossID(), ref resName));
            UIAtlas resource = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasPath, atlasPath, false, false, false);
            this.m_bossSP.atlas = resource;
            this.m_bossSP.spriteName = resName;
            this.m_nameTxt.text = data.getCopyName();
            if (this.dropList == null)
            {
                this.dropList = new List<int>();
            }
            else
            {
                this.dropList.Clear();
            }
            // Sums the amount of each item across all drop bags. For example, two bags each giving
            // 5 of item 100 show 10.
            Dictionary<int, int> dropDic = new Dictionary<int, int>();
            List<int> dropBag = data.getDropBag();
            foreach (int dropBagID in dropBag)
            {
                List<KeyValueVO> bagDrops = ConsumeUtility.getDropList(dropBagID, -1, -1);
                foreach (KeyValueVO drop in bagDrops)
                {
                    int prevCount = 0;
                    // The first time an item appears it starts from 0, so its total is just that
                    // bag's amount.
                    if (dropDic.ContainsKey(drop.m_key))
                    {
                        prevCount = dropDic[drop.m_key];
                    }
                    dropDic[drop.m_key] = prevCount + drop.m_value;
                }
            }
            int slotIndex = 0;
            // Fills hook slots in dictionary order. Entries beyond the slot count are not shown.
            foreach (int itemID in dropDic.Keys)
            {
                int itemCount = dropDic[itemID];
                // If there are fewer distinct items than slots, the spare slots keep their reset
                // state. For example, 3 items and 4 slots leave the fourth slot empty.
                if (slotIndex >= this.m_itemAwardList.Count)
                {
                    break;
                }
                ButtonHookWrapper wrapper = this.m_itemAwardList[slotIndex];
                UIUtility.hookLazyObjectWithWords(itemID, itemCount.ToString(), wrapper);
                slotIndex++;
            }
            // The params are set last, after all display work, and are what the click handlers
            // read.
            this.m_btnDel.setParam(copyBagConfig.getFirstCopyID());
            this.m_btnWipe.setParam(copyBagConfig.getFirstCopyID());
            this.m_sceneBtnDelegate.setParam(copyBagConfig.getFirstCopyID());
            // Always returns true; no path in this method returns false.
            return true;
        }

        protected void updateSceneDelegatePosition(Vector3 pos, float width, float height)
        {
            Vector3 footPos = Vector3.zero;
            Vector3 topPos = Vector3.zero;
            // Projects the model's foot and its top (pos + height) into UI space, and uses the
            // on-screen height as the button height.
            UIUtility.worldToUIPosition(pos, ref footPos, true, true);
            UIUtility.worldToUIPosition(pos + new Vector3(0f, height, 0f), ref topPos, true, true);
            // The button is anchored at the projected foot, with z forced to 0.
            this.m_sceneBtnDelegate.transform.position = new Vector3(footPos.x, footPos.y, 0f);
            float uiHeight = topPos.y - footPos.y;
            // The width is twice the model width, scaled by the same ratio from world to UI that
            // the height uses.
            float doubleWidth = width * 2f;
            // For example, a world height of 2 that projects to a UI height of 0.5 gives a ratio
            // of 0.25. A model width of 1 doubles to 2, so uiWidth is 0.5.
            float uiWidth = (uiHeight / height) * doubleWidth;
            // Both sizes are converted from global units to pixels and truncated to int.
            this.m_sceneBtnDelegate.width = (int) UIWrapperLayout.instance.globalToPixel(uiWidth);
            this.m_sceneBtnDelegate.height = (int) UIWrapperLayout.instance.globalToPixel(uiHeight);
        }

        /// <summary>
        /// Unlike setDetails, this shows the click area whenever open is true, without checking
        /// attempts, and it does not touch the wipe button or the params.
        /// </summary>
        public void updateDetails(bool open, Vector3 pos, Vector2 size)
        {
            if (open)
            {
                this.m_sceneBtnDelegate.show();
                this.updateSceneDelegatePosition(pos, size.x, size.y);
            }
            else
            {
                this.m_sceneBtnDelegate.hide();
            }
        }
    }
}
