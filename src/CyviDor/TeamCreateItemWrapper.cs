/*
 * Fills one selectable list item with the details of a copy (the game's dungeon-like stages),
 * using one of several layouts: ordinary team copy, secret challenge, the advancement road, or
 * XiuXing. Each setter shows the shared info container, writes the title and labels from config
 * data, and fills a fixed number of award slots. Where the slots run out, the remaining drops are
 * dropped from the display. setIcon loads a team icon prefab only when none is held, so an icon
 * stays until reset recycles it. setDetails and setEliteMainDetails call reset first, but
 * setXiuXingDetails does not. onDispose releases each child wrapper and clears its field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    //这个可以实现自己定义的行为，
    public class TeamCreateItemWrapper : UIImageButtonWrapper
    {
        public UIWrapper m_infoContain = null;
        public TextFieldWrapper m_titleTxt = null;

        public UIWrapper m_TeamCon = null;//普通组队副本内容
        public TextFieldWrapper m_openLvTxt = null;
        public TextFieldWrapper m_countTxt = null;
        /// <summary>
        /// Award slots for ordinary team copies, filled in order up to their Count.
        /// </summary>
        public List<ButtonHookWrapper> m_awardList = null;

        public UIWrapper m_SecretCon = null; //秘境挑战副本内容
        public TextFieldWrapper m_curTxt = null;
        /// <summary>
        /// Award slots for secret challenge copies, filled from the first show drop bag only.
        /// </summary>
        public List<ButtonHookWrapper> m_secAwardList = null;
        public TextFieldWrapper m_infoTxt = null;

        //进阶之路
        public UIWrapper m_EliteMainCon = null;
        /// <summary>
        /// Attribute reward labels, one per non-item drop type with a nonzero total; the background
        /// sprite is "attr" followed by the type id.
        /// </summary>
        public List<TextFieldWrapper> m_attrAwardList = null;
        /// <summary>
        /// Item reward slots for the advancement road; they show only the item, not its count.
        /// </summary>
        public List<ButtonHookWrapper> m_itemAwardList = null;

        public UIWrapper m_XiuXIngCon = null;
        public TextFieldWrapper m_xxLvTxt = null;
        public TextFieldWrapper m_xxDifTxt = null;
        public TextFieldWrapper m_xxBeiTxt = null;
        public TextFieldWrapper m_xxCoinTxt = null;

        public Transform m_contentTran = null;

        /// <summary>
        /// Icon prefab instance created by setIcon and owned by this item; reset destroys it
        /// through recycleUI, and onDispose disposes it.
        /// </summary>
        private UIWrapper m_contentWrapper = null;
        /// <summary>
        /// Calls the base class first, then passes each child wrapper to the helper and nulls the
        /// field. m_contentTran is a plain Transform, so it is only un-referenced, not disposed.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_xxBeiTxt, false, destroy);
            m_xxBeiTxt = null;

            UIWrapperHelper.instance.dispose(m_xxLvTxt, false, destroy);
            m_xxLvTxt = null;

            UIWrapperHelper.instance.dispose(m_xxDifTxt, false, destroy);
            m_xxDifTxt = null;

            UIWrapperHelper.instance.dispose(m_xxCoinTxt, false, destroy);
            m_xxCoinTxt = null;

            UIWrapperHelper.instance.dispose(m_XiuXIngCon, false, destroy);
            m_XiuXIngCon = null;

            UIWrapperHelper.instance.dispose(m_EliteMainCon, false, destroy);
            m_EliteMainCon = null;

            UIWrapperHelper.instance.dispose(m_attrAwardList, false, destroy);
            m_attrAwardList = null;

            UIWrapperHelper.instance.dispose(m_itemAwardList, false, destroy);
            m_itemAwardList = null;

            UIWrapperHelper.instance.dispose(m_infoContain, false, destroy);
            m_infoContain = null;

            UIWrapperHelper.instance.dispose(m_TeamCon, false, destroy);
            m_TeamCon = null;

            UIWrapperHelper.instance.dispose(m_SecretCon, false, destroy);
            m_SecretCon = null;

            UIWrapperHelper.instance.dispose(m_curTxt, false, destroy);
            m_curTxt = null;

            UIWrapperHelper.instance.dispose(m_infoTxt, false, destroy);
            m_infoTxt = null;

            UIWrapperHelper.instance.dispose(m_secAwardList,false,destroy);
            m_secAwardList = null;

            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;

            UIWrapperHelper.instance.dispose(m_countTxt, false, destroy);
            m_countTxt = null;

            UIWrapperHelper.instance.dispose(m_openLvTxt, false, destroy);
            m_openLvTxt = null;

            UIWrapperHelper.instance.dispose(m_contentWrapper, false, destroy);
            m_contentWrapper = null;

            UIWrapperHelper.instance.dispose(m_awardList, false, destroy);
            m_awardList = null;

            m_contentTran = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Expects m_infoContain and m_awardList to be set. When m_TeamCon is non-null,
        /// m_SecretCon, m_curTxt and m_secAwardList are used without their own checks. The elite
        /// section is nested inside that branch, so it is only reset when m_TeamCon is also
        /// present.
        /// </summary>
        public void reset()
        {
            m_infoContain.hide();
            recycleUI(m_contentWrapper);
            m_contentWrapper = null;

            foreach (ButtonHookWrapper hookW in m_awardList)
            {
                hookW.reset();
            }

            if (m_XiuXIngCon != null)
            {
                m_XiuXIngCon.hide();
            }

            if (m_TeamCon != null)
            {
                m_TeamCon.hide();

                m_SecretCon.hide();
                m_curTxt.hide();

                foreach (ButtonHookWrapper hookW in m_secAwardList)
                {
                    hookW.reset();
                }

                if (m_EliteMainCon != null)
                {
                    m_EliteMainCon.hide();

                    for (int i = 0; i < m_itemAwardList.Count; i++)
                    {
                        ButtonHookWrapper w = m_itemAwardList[i];
                        w.reset();
                        // Puts the item background back to the sprite returned for id 0.
                        w.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(0);
                    }

                    foreach (TextFieldWrapper w in m_attrAwardList)
                    {
                        w.hide();
                    }
                }
            }

            // m_noticeSP comes from the base class and is hidden on every reset.
            m_noticeSP.hide();
           
            
        }

        /// <summary>
        /// Returns null for an empty icon name, a failed load or a failed instantiate. Otherwise it
        /// loads synchronously via startLoadNow, passing the path as both arguments, clones the
        /// prefab at the origin with unit scale, and returns the clone's UIWrapper component.
        /// </summary>
        protected UIWrapper loadTitlePrefabInner(string icon)
        {
            if (string.IsNullOrEmpty(icon)) {
                return null;
            }
            string titlePrefabPath = ResourcePath.getTeamIconPath(icon);
            GameObject loadGO = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, titlePrefabPath, titlePrefabPath);
            if (loadGO != null)
            {
                GameObject go = UnityEngine.Object.Instantiate(loadGO) as GameObject;
                if (go != null)
                {
                    go.transform.position = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    UIWrapper w = go.GetComponent<UIWrapper>();
                    return w;
                }
            }
            return null;
        }

        protected void recycleUI(UIWrapper ui)
        {
            if (ui == null)
            {
                return;
            }
            UIWrapperHelper.instance.destroy(ui, true, true);
            // Clears only the parameter copy, so callers must null their own field, as reset does
            // with m_contentWrapper.
            ui = null;
        }

        /// <summary>
        /// Shows the container and XiuXing section before the config lookup, so if the config is
        /// missing they stay visible with whatever text they already had.
        /// </summary>
        public void setXiuXingDetails(int copyid, int beishu)
        {
			m_infoContain.show();
            m_XiuXIngCon.show();

           XiuXingInfoConfigData config = ConfigDataManagerCenter.getXiuXingConfig(copyid);
            if (config == null)
            {
                return;
            }
            setIcon(config.getTeamIcon());
            m_titleTxt.m_label.text = config.getName();
          
            m_xxLvTxt.m_content.text = LanguageConfig.instance.getCommonString(873, config.getLevel());
            m_xxDifTxt.m_content.text = config.getDiffStr();
            m_xxBeiTxt.m_content.text = LanguageConfig.instance.getCommonString(1532, beishu);

            // Total cost is multiplier × per-gate consume value × gate count; for example 2 × 5 ×
            // 3 = 30 of the consume type, which getComsumeList then expands into key/value pairs.
            int count = beishu * config.getConsume().value * config.getGateCount();
            int cType = config.getConsume().key;
            List<KeyValueVO> consumes = ConsumeUtility.getComsumeList(cType, count);
            int coinCount = 0;
            // Takes the value of the first entry whose key is 9; if none matches, 0 is shown.
            foreach (KeyValueVO v in consumes)
            {
                if (v.m_key == 9)
                {
                    coinCount = v.m_value;
                    break;
                }
            }
            m_xxCoinTxt.m_content.text = coinCount.ToString();
        }

        //进阶之路
        public void setEliteMainDetails(int copyID)
        {
            // The config is fetched before reset, so the view is cleared even when the id has no
            // config.
            CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyID) as CopyConfigData;
            this.reset();
            if (copyConfig == null)
            {
                return;
            }
            m_infoContain.show();
            m_EliteMainCon.show();

            this.setParam(copyConfig);

            IsLandBagConfigData bagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, copyConfig.getIslandID()) as IsLandBagConfigData;
            // The island bag config is used without a null check.
            setIcon(bagConfig.getTeamIcon());

            m_titleTxt.m_label.text = copyConfig.getCopyName();

            int itemCount = 0;
            int attrCount = 0;

            // Totals start from all monster drops; the chosen show drop bags are then added on
            // top.
            Dictionary<int, int> allDropDic = ConsumeUtility.getDropDicBy(copyConfig.getAllMonsterDropList()); ;

            List<int> dropIDList = null;
            // A copy with at least one star shows its regular drop bags; a copy with zero stars
            // shows the first-clear bags instead.
            int star = AppCC.instance.copyController.getCopyStar(copyConfig.getId());
            if (star > 0)
            {
                dropIDList = copyConfig.getShowDropBag();
            }
            else
            {
                dropIDList = copyConfig.getFirstShowDropBag();
            }

            // Adds each drop into the per-type total. For example, with {1001: 2} already present,
            // a drop (1001, 3) makes it 5; a type not yet present starts from 0.
            foreach (int dropID in dropIDList)
            {
                List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropID);
                foreach (KeyValueVO v in dropList)
                {
                    int dropTotal = 0;
                    if (allDropDic.ContainsKey(v.m_key))
                    {
                        dropTotal = allDropDic[v.m_key];
                    }
                    allDropDic[v.m_key] = dropTotal + v.m_value;
                }
            }

            // Splits the types into item-range ids, which go to the item slots, and others, which
            // go to the attribute labels. Dictionary enumeration order decides which types get a
            // slot once either list is full.
            foreach (int type in allDropDic.Keys)
            {
                int cValue = allDropDic[type];

                if (ItemConfigData.isItemRange(type))
                {
                   
                    if (itemCount >= m_itemAwardList.Count)
                        continue;
                    ButtonHookWrapper hookW = m_itemAwardList[itemCount];

                    UIUtility.hookLazyObjectWithWords(type, string.Empty, hookW);
                    hookW.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(type);
                    itemCount++;
                }
                else
                {
                    if (attrCount >= m_attrAwardList.Count)
                        continue;

                    // Zero totals take no attribute label and do not consume one.
                    if (cValue == 0)
                        continue;
                    TextFieldWrapper textW = m_attrAwardList[attrCount];
                    textW.show();

                    textW.m_label.text = cValue.ToString();
                    textW.m_bgSP.spriteName = "attr" + type.ToString();
                    attrCount++;
                }
            }
        }

        /// <summary>
        /// Converts the id to a string for the icon path and loads it only when nothing is held.
        /// The icon is then parented under m_contentTran, its local scale and position are reset,
        /// and its depth is set to 20.
        /// </summary>
        private void setIcon(int id)
        {
            if (m_contentWrapper == null)
            {
                m_contentWrapper = loadTitlePrefabInner(id.ToString());
            }
            if (m_contentWrapper == null)
            {
                return;
            }
            m_contentWrapper.transform.parent = m_contentTran;
            m_contentWrapper.transform.localScale = Vector3.one;
            m_contentWrapper.transform.localPosition = Vector3.zero;
            m_contentWrapper.basicDepth = 20;
        }

        /// <summary>
        /// Calls reset, shows the container, applies the inherited setParam, loads the icon and
        /// sets the title. The copy config comes from the first entry of the battle's copy list.
        /// </summary>
        public void setDetails(BattleConfigData config)
        {
            this.reset();
            if (config == null)
            {
                return;
            }
			m_infoContain.show();
            this.setParam(config);

            setIcon(config.getIcon());

            CopyConfigData copyConfig = CDMC.instance.getData((int)ConfigDataType.COPY, config.getCopyList()[0]) as CopyConfigData;
            m_titleTxt.m_label.text = config.getBattleName();

            // The fight type picks the layout: 2 is an ordinary copy and 4 a secret challenge, as
            // the inline comments say. Any other type gets only the title and icon.
            if (config.getFightType() == 2)
            { //副本
                if (m_TeamCon != null)
                {
                    m_TeamCon.show();
                }

                int count = AppCC.instance.copyController.getBattleCount(config.getId());
                int leftCount = config.getMaxCount() - count;
                if (leftCount < 0)
                {
                    leftCount = 0;
                }
                // Shows the number of battles already fought against the maximum.
                m_countTxt.m_content.text = count.ToString();
                m_countTxt.m_content2.text = config.getMaxCount().ToString();

                m_openLvTxt.m_content.text = LanguageConfig.instance.getCommonString(31, copyConfig.getOpenLevel());
                // Player level defaults to 1 when there is no role data. A level below the open
                // level makes the label flash as an error; otherwise its original colour is
                // restored.
                RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                int playerLv = 1;
                if (roleData != null)
                {
                    playerLv = roleData.getLevel();
                }
                if (playerLv < copyConfig.getOpenLevel())
                {
                    m_openLvTxt.m_content.startErrorFlash();
                }
                else
                {
                    m_openLvTxt.m_content.setOrignalColor();
                }

                // Each first-drop bag contributes only its first drop entry. getDropList runs
                // before the slot check, and the loop stops once the award slots are full.
                List<int> allAwardList = copyConfig.getFirstDropBag();
                for (int i = 0; i < allAwardList.Count; i++)
                {
                    KeyValueVO dropVO = ConsumeUtility.getDropList(allAwardList[i])[0];
                    if (i >= m_awardList.Count)
                        break;
                    ButtonHookWrapper hookW = m_awardList[i];
                    UIUtility.hookLazyObject(dropVO.m_key, dropVO.m_value, hookW);
                }
            }
            else if (config.getFightType() == 4)
            { //秘境挑战
                // The secret section is filled only when m_TeamCon exists.
                if (m_TeamCon != null)
                {
                    m_SecretCon.show();
                    m_curTxt.show();
                    m_curTxt.m_content.text = LanguageConfig.instance.getCommonString(85, config.getFloor());

                    int bID = AppCC.instance.teamController.getCurTeamSecretBattleID();
                    // A current secret battle id that is above this battle's id, or negative,
                    // picks text 2432, marked as all complete; otherwise text 2433 is shown.
                    if (bID > config.getId() || bID < 0)
                    {//全部完成
                        m_infoTxt.m_label.text = LanguageConfig.instance.getCommonString(2432);
                    }
                    else
                    {
                        m_infoTxt.m_label.text = LanguageConfig.instance.getCommonString(2433);
                    }
                    // Only the first show drop bag is read, and its entries fill m_secAwardList up
                    // to its Count.
                    List<int> dropIDList = copyConfig.getShowDropBag();
                    List<KeyValueVO> drops = ConsumeUtility.getDropList(dropIDList[0]);

                    for (int i = 0; i < drops.Count; i++)
                    {
                        KeyValueVO keyVO = drops[i];
                        if (i >= m_secAwardList.Count)
                            break;
                        ButtonHookWrapper hookW = m_secAwardList[i];
                        UIUtility.hookLazyObjectWithWords(keyVO.m_key, string.Empty, hookW);
                    }
                }
            }
        }
    }
}
