/*
 * Runs a weapon refining panel with three parts: one row per refinable attribute, a progress bar
 * for the chosen attribute, and a scrollable list of weapons and items that can be consumed.
 * Clicking a row calls setAttrDetails, which stores the attribute index in m_msg and rebuilds the
 * candidate list through setShitList. setShitList auto-selects an entry through selectShit, and
 * setBtnState then decides whether submit is enabled and what notice to show. Submit sends
 * "REFINE_WEAPON_DO" with m_msg, going through a confirmation prompt when m_addVO calls for one.
 * m_msg and m_addVO are shared across these steps and are created in onInitWrapper, so that must
 * run first.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.item;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Serves as its own listener for prompt answers and button clicks. Buttons are told apart by
    /// reference (m_btnSubmit, m_btnCloseShit) or by buttonKey ("foster" for attribute rows, "shit"
    /// for candidate buttons).
    /// </summary>
    public class WeaponFosterWrapper : UIParamWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        public UIWrapper m_enContainer;
        public List<WeaponFosterItemWrapper> m_attriList;
        public UIWrapper m_pbContain;
        public UIProgressBarWrapper m_attrPB;
        public UILabelWrapper m_addTxt;
        public UIWrapper m_shitContain;
        public UIImageButtonWrapper m_btnCloseShit;
        public UIScrollViewWrapper m_weaponScrollWrapper;
        public UIScrollItemGridWrapper m_grid;
        public TextFieldWrapper m_noShitTxt;
        public UISpriteWrapper m_zhezhaoSP;
        public TextFieldWrapper m_noticeTxt;
        public UIImageButtonWrapper m_btnSubmit;
        public UIImageButtonWrapper m_btnClose;
        public TextFieldWrapper m_hisEnhanceTxt;
        /// <summary>
        /// Pool of candidate buttons created from m_grid. It grows in setShitList when a list is
        /// longer than any earlier one and is reused by index. It is never shrunk, so it can hold
        /// more buttons than the current list.
        /// </summary>
        protected List<UIImageButtonWrapper> m_mySelectList;
        /// <summary>
        /// Request built in stages: uniqueid in setDetails, attr_index in setAttrDetails, and
        /// be_refineid and refine_type in selectShit or setShitList. It is sent unchanged on
        /// submit.
        /// </summary>
        private MessageWeaponRefineReq m_msg;
        /// <summary>
        /// Submit-check data: m_key is the selected candidate's attribute key, m_value its minimum
        /// gain, m_value2 the room left on the progress bar, and m_bool whether the confirmation
        /// check applies.
        /// </summary>
        private KeyValueVO m_addVO = null;
        [HideInInspector]
        public WeaponView m_view;
        /// <summary>
        /// setShitList shows m_zhezhaoSP only when the candidate count is greater than this value.
        /// </summary>
        public static int ONE_PAGE = 4;
        /// <summary>
        /// Sorted candidates for the current attribute. It is allocated on first use, then cleared
        /// and refilled on each rebuild.
        /// </summary>
        private List<RefineShitVO> m_shitList = null;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each wrapper is disposed through the helper and then the field is cleared, so the
            // panel keeps no reference to a disposed wrapper.
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_attriList, false, destroy, true);
            m_attriList = null;
            UIWrapperHelper.instance.dispose(m_noticeTxt, false, destroy, true);
            m_noticeTxt = null;
            UIWrapperHelper.instance.dispose(m_noShitTxt, false, destroy, true);
            m_noShitTxt = null;
            UIWrapperHelper.instance.dispose(m_attrPB, false, destroy, true);
            m_attrPB = null;
            UIWrapperHelper.instance.dispose(m_shitContain, false, destroy, true);
            m_shitContain = null;
            UIWrapperHelper.instance.dispose(m_enContainer, false, destroy, true);
            m_enContainer = null;
            UIWrapperHelper.instance.dispose(m_btnSubmit, false, destroy, true);
            m_btnSubmit = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnCloseShit, false, destroy, true);
            m_btnCloseShit = null;
            UIWrapperHelper.instance.dispose(m_hisEnhanceTxt, false, destroy, true);
            m_hisEnhanceTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnSubmit.addListener(this);
            m_btnCloseShit.addListener(this);
            m_mySelectList = new List<UIImageButtonWrapper>();
            m_addVO = new KeyValueVO(0, 0);
            // Each row's GameObject name must be an integer, or Int32.Parse throws. That number
            // becomes the row's attribute index and its "foster" button param, which
            // onUIButtonWrapperClick reads back with an int cast.
            foreach (WeaponFosterItemWrapper itemWrapper in m_attriList)
            {
                int index = Int32.Parse(itemWrapper.name);
                itemWrapper.m_attrIndex = index;
                itemWrapper.m_btnFoster.addListener(this);
                itemWrapper.m_btnFoster.buttonKey = "foster";
                itemWrapper.m_btnFoster.setParam(index);
            }
            m_msg = new MessageWeaponRefineReq();
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string id = (string) param;
            // Only Ok sends the request that was already prepared in m_msg. Any other answer
            // leaves the selection and the disabled submit button as they are.
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                ApplicationFacade.getInstance().SendNotification("REFINE_WEAPON_DO", m_msg);
            }
        }

        /// <summary>
        /// Shows the check mark only on visible buttons whose candidate matches vo by both shitType
        /// and uid; a null vo clears every mark. It always disables submit, so a caller that wants
        /// submit re-evaluated must call setBtnState afterwards, as selectShit does.
        /// </summary>
        private void setCheck(RefineShitVO vo)
        {
            foreach (UIImageButtonWrapper wrapper in m_mySelectList)
            {
                if (!wrapper.visible)
                    continue;
                RefineShitVO selVo = wrapper.getParam() as RefineShitVO;
                if (vo != null && selVo.shitType == vo.shitType && selVo.uid.Equals(vo.uid))
                {
                    wrapper.m_userWrapper.show();
                }
                else
                {
                    wrapper.m_userWrapper.hide();
                }
            }
            m_btnSubmit.isEnabled = false;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnSubmit))
            {
                // With m_bool set, a candidate whose minimum gain is larger than the room left
                // gets a confirmation prompt. For example, with room 5 and minimum 8, 5 < 8, so
                // the prompt shows and onPromptResponse sends the request on Ok.
                if (m_addVO.m_bool == true)
                {
                    if (m_addVO.m_value2 < m_addVO.m_value)
                    {
                        string name = ConfigDataManagerCenter.getPkAttriName(m_addVO.m_key);
                        string showDesc = LanguageConfig.instance.getCommonString(2101, m_addVO.m_value2, name);
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(showDesc, string.Empty,
                            "refine", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
                    }
                    else
                    {
                        // Submit disables itself before sending so a second click cannot send the
                        // request twice. setBtnState turns it back on the next time setAttrDetails
                        // runs.
                        wrapper.isEnabled = false;
                        ApplicationFacade.getInstance().SendNotification("REFINE_WEAPON_DO", m_msg);
                    }
                }
                else
                {
                    wrapper.isEnabled = false;
                    ApplicationFacade.getInstance().SendNotification("REFINE_WEAPON_DO", m_msg);
                }
            }
            else if (wrapper.Equals(m_btnCloseShit))
            {
                ClientWeapon cw = AppCC.instance.itemController.getCurEquipWeapon();
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(1972);
                // Puts back the default notice text and plays the "WeaponPF" tween queue tied to
                // this button.
                UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 7, null, false, null, null, false,
                    false);
            }
            else if (wrapper.buttonKey.Equals("foster"))
            {
                int index = (int) wrapper.getParam();
                setAttrDetails(index);
                // The tween runs only while the candidate container is hidden, so picking another
                // attribute with the list already open only refreshes the list.
                if (m_shitContain.visible == false)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("WeaponPF", 6, null, false, null, null, false,
                        false);
                }
            }
            else if (wrapper.buttonKey.Equals("shit"))
            {
                // setShitItem stored the candidate on the button, the attribute key on
                // m_imageLabel and the minimum value on m_userLabel. They are read back here with
                // casts.
                RefineShitVO vo = (RefineShitVO) wrapper.getParam();
                UIImageButtonWrapper imageButtonWrapper = (UIImageButtonWrapper) wrapper;
                int attType = (int) imageButtonWrapper.m_imageLabel.getParam();
                int maxValue = (int) imageButtonWrapper.m_userLabel.getParam();
                selectShit(vo, attType, maxValue);
            }
        }

        /// <summary>
        /// The order matters. The message fields are written first, setCheck marks the button and
        /// disables submit, and setBtnState re-checks submit against the new be_refineid. m_addVO
        /// is updated last for the submit-time comparison.
        /// </summary>
        private void selectShit(RefineShitVO vo, int attrType, int minValue)
        {
            m_msg.be_refineid = vo.uid;
            m_msg.refine_type = vo.shitType;
            setCheck(vo);
            setBtnState();
            m_addVO.m_key = attrType;
            m_addVO.m_value = minValue;
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// An attr_index of -1 marks "no attribute chosen", so setDetails skips setAttrDetails.
        /// Setting the bar param to 0 makes the next setAttrDetails return the whole current value
        /// as its delta.
        /// </summary>
        public void reset()
        {
            m_shitContain.hide();
            m_pbContain.hide();
            m_enContainer.hide();
            m_msg.attr_index = -1;
            m_msg.be_refineid = String.Empty;
            m_attrPB.setParam(0);
            m_addTxt.hide();
            setCheck(null);
        }

        public void resetList()
        {
            // All grid items are deactivated first. setShitList then reactivates only the first
            // count slots.
            m_grid.deactiveItems();
            m_weaponScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Refreshes every row from the currently equipped weapon and hides rows whose index has no
        /// entry in refine_attr. For example, with rows 0–3 and two refine attributes, rows 2 and 3
        /// are hidden. Returns setAttrDetails' progress delta, or 0 when no attribute is chosen.
        /// </summary>
        public int setDetails()
        {
            m_addTxt.hide();
            int delta = 0;
            ClientWeapon cw = AppCC.instance.itemController.getCurEquipWeapon();
            m_msg.uniqueid = cw.uniqueid;
            foreach (var itemWrapper in m_attriList)
            {
                itemWrapper.updateDetails(cw);

                int index = itemWrapper.m_attrIndex;
                if (index >= cw.refine_attr.Count)
                {
                    itemWrapper.hide();
                }
                else
                {
                    itemWrapper.show();
                }
            }
            m_hisEnhanceTxt.m_label.text = LanguageConfig.instance.getCommonString(1973, cw.his_enhance);
            m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(1972);
            if (m_msg.attr_index >= 0)
            {
                delta = setAttrDetails(m_msg.attr_index);
            }
            return delta;
        }

        /// <summary>
        /// Orders candidates by shitType ascending, then by attrCount descending (the arguments are
        /// swapped). For example, two same-type entries with attrCount 3 and 1 sort as 3 first.
        /// </summary>
        private int compare(RefineShitVO x, RefineShitVO y)
        {
            if (x.shitType != y.shitType)
                return UtilityFunction.compareInt(x.shitType, y.shitType);
            int rtv = UtilityFunction.compareInt(y.attrCount, x.attrCount);
            return rtv;
        }

        private void setShitList(int attrindex)
        {
            if (m_shitList == null)
                m_shitList = new List<RefineShitVO>();
            else
                m_shitList.Clear();

            ClientWeapon cw = AppCC.instance.itemController.getCurEquipWeapon();
            // attrindex must be within refine_attr, or the indexer throws. Its key tells each
            // candidate which attribute to read.
            AttrKeyValue kv = cw.refine_attr[attrindex];
            int key = kv.key;
            Dictionary<string, ClientWeapon> wlist = AppCC.instance.itemController.getWeaponList();

            foreach (ClientWeapon weap in wlist.Values)
            {
                // Only weapons that canWeaponBeEat accepts for this attribute become candidates.
                // Stones are filtered the same way below.
                bool res = AppCC.instance.itemController.canWeaponBeEat(weap, attrindex);
                if (!res)
                    continue;
                RefineShitVO vo = new RefineShitVO();
                vo.initWeapon(weap, key);
                m_shitList.Add(vo);
            }

            List<ClientItem> slist = AppCC.instance.itemController.getItemListByFuncType(17);
            foreach (ClientItem item in slist)
            {
                bool canEat = AppCC.instance.itemController.canStoneBeEat(item.base_id, attrindex);
                if (!canEat)
                    continue;
                RefineShitVO vo = new RefineShitVO();
                vo.initStone(item, key);
                m_shitList.Add(vo);
            }

            m_shitList.Sort(compare);

            resetList();
            int count = m_shitList.Count;
            UIImageButtonWrapper firstWrapper = null;
            UIImageButtonWrapper selectWrapper = null;
            for (int ii = 0; ii < count; ++ii)
            {
                UnityEngine.GameObject item = null;
                UIImageButtonWrapper wrapper = null;
                // New buttons are created only when the list is longer than the pool. Each new
                // button gets the "shit" key and this listener once, at creation.
                if (ii >= m_mySelectList.Count)
                {
                    item = m_grid.createItem();
                    wrapper = item.GetComponent<UIImageButtonWrapper>();
                    wrapper.addListener(this);
                    wrapper.buttonKey = "shit";
                    m_mySelectList.Add(wrapper);
                }
                else
                {
                    wrapper = m_mySelectList[ii];
                }
                if (firstWrapper == null)
                    firstWrapper = wrapper;

                RefineShitVO vo = m_shitList[ii];
                // An earlier selection is kept if its uid is still in the new list.
                if (vo.uid.Equals(m_msg.be_refineid))
                    selectWrapper = wrapper;

                setShitItem(wrapper, vo);
                m_grid.activeItemAt(ii);
            }
            if (m_shitList.Count == 0)
            {
                m_noShitTxt.show();
            }
            else
            {
                m_noShitTxt.hide();
            }
            if (m_shitList.Count > ONE_PAGE)
            {
                m_zhezhaoSP.show();
            }
            else
            {
                m_zhezhaoSP.hide();
            }
            // Selection falls back in order: the earlier pick, then the first sorted entry, then
            // none. With none, be_refineid is cleared, and setBtnState then reports that nothing
            // is selected.
            if (selectWrapper != null)
            {
                RefineShitVO vo = selectWrapper.getParam() as RefineShitVO;
                int type = (int) selectWrapper.m_imageLabel.getParam();

                int value = (int) selectWrapper.m_userLabel.getParam();
                selectShit(vo, type, value);
            }
            else if (firstWrapper != null)
            {
                RefineShitVO vo = firstWrapper.getParam() as RefineShitVO;
                int type = (int) firstWrapper.m_imageLabel.getParam();
                int value = (int) firstWrapper.m_userLabel.getParam();
                selectShit(vo, type, value);
            }
            else
            {
                m_msg.be_refineid = string.Empty;
            }
        }

        private void setShitItem(UIImageButtonWrapper wrapper, RefineShitVO vo)
        {
            ClientWeapon cw = AppCC.instance.itemController.getCurEquipWeapon();
            // Needs attr_index to be valid. setAttrDetails assigns it before calling setShitList,
            // and the early return covers any other caller.
            if (m_msg.attr_index < 0 || m_msg.attr_index >= cw.refine_attr.Count)
                return;
            AttrKeyValue kv = cw.refine_attr[m_msg.attr_index];
            int key = kv.key;

            wrapper.setParam(vo);
            int cout = vo.attrCount;
            int minValue = 0;
            int maxValue = 0;
            if (vo.shitType == RefineShitVO.SHIT_WEAPON)
            {
                ClientWeapon tmpCw = AppCC.instance.itemController.getWeaponInfo(vo.uid);
                WeaponConfigData wcd =
                    ConfigDataManagerCenter.getInstance().getData(48, tmpCw.weaponid)
                        as WeaponConfigData;
                WeaponTempleteConfigData wctd =
                    CDMC.instance.getData(246,
                        wcd.getTemplete()) as WeaponTempleteConfigData;
                WeaponDuanZaoConfigData wdzcd = ConfigDataManagerCenter.getWeaponDuanConfigBy(
                    wctd.getEnhanceTemplete(), tmpCw.enhance_level);
                wrapper.m_noticeSP.spriteName = StringUtils.combine("item_bg_", wcd.getQuality());
                wrapper.m_btnIconSP.atlas = m_view.m_icon_atlas;
                string resId = wcd.getResID().ToString();
                wrapper.m_btnIconSP.spriteName = resId;
                wrapper.m_btnIconSP.snap();
                // Without forge config for the candidate's enhance level, the method returns
                // before the range label and the params are written.
                if (wdzcd == null)
                    return;
                KeyValueVO range = wdzcd.getAttrRange(key);
                if (range != null)
                {
                    // The per-point range is multiplied by the candidate's attribute count. For
                    // example, a range of 2–5 with attrCount 3 gives 6–15.
                    minValue = range.m_value*cout;
                    maxValue = range.m_value2*cout;
                }
                wrapper.m_userLabel2.text = string.Empty;
                string name = ConfigDataManagerCenter.getPkAttriName(key);
                wrapper.m_imageLabel.text = LanguageConfig.instance.getCommonString(1971, name, cout);
            }
            else if (vo.shitType == RefineShitVO.SHIT_ITEM)
            {
                wrapper.m_btnIconSP.atlas = m_view.m_item_icon_atlas;
                ItemConfigData icd = ConfigDataManagerCenter.getItemConfig(vo.configid);
                wrapper.m_noticeSP.spriteName = StringUtils.combine("item_bg_", icd.getQuality());
                wrapper.m_btnIconSP.atlas = m_view.m_item_icon_atlas;
                string resId = icd.getIconID().ToString();
                wrapper.m_btnIconSP.spriteName = resId;
                wrapper.m_btnIconSP.snap();
                // A stone's range is read from the first two entries of its function value list,
                // so that list needs at least two entries.
                minValue = icd.getFunValueList()[0];
                maxValue = icd.getFunValueList()[1];
                ClientItem item = AppCC.instance.itemController.getItem(vo.uid);
                wrapper.m_userLabel2.text = item.count.ToString();
                wrapper.m_imageLabel.text = icd.getHtmlName(1);
            }
            // The label shows "min-max". The minimum and the attribute key are stored as params,
            // and click handling and setShitList read them back.
            wrapper.m_userLabel.text = StringUtils.combine(minValue, "-", maxValue);
            wrapper.m_userLabel.setParam(minValue);
            wrapper.m_imageLabel.setParam(key);
        }

        /// <summary>
        /// Enables submit, then applies the first matching block, which disables it and sets a
        /// notice. The blocks, in order: the maximum refine level is reached; his_enhance is below
        /// the current level's requirement; a one-point gain would reach the next level and
        /// his_enhance is below that level's requirement; nothing is selected; or there are no
        /// candidates. When no block applies, the notice keeps its earlier text.
        /// </summary>
        private void setBtnState()
        {
            ClientWeapon cw = AppCC.instance.itemController.getCurEquipWeapon();
            WeaponConfigData wcd =
                ConfigDataManagerCenter.getInstance().getData(48, cw.weaponid) as
                    WeaponConfigData;
            WeaponTempleteConfigData wctd =
                CDMC.instance.getData(246,
                    wcd.getTemplete()) as WeaponTempleteConfigData;
            AttrKeyValue kv = cw.refine_attr[m_msg.attr_index];
            int nowLevel = cw.refine_attr_lv[m_msg.attr_index].value;
            int maxJinglianlv = wcd.getMaxJingLian();

            WeaponRefineConfigData wrcd = ConfigDataManagerCenter.getWeaponRefConfigBy(wctd.getRefineTemplete(),
                nowLevel);
            WeaponRefineConfigData nextWrcd = ConfigDataManagerCenter.getWeaponRefConfigBy(wctd.getRefineTemplete(),
                nowLevel + 1);
            int attrValue = 0;
            // At the top level there is no next config, so attrValue stays 0 and the next-level
            // check is skipped.
            if (nextWrcd != null)
                attrValue = nextWrcd.getAttrMinValue(kv.key);

            // Tests whether even a one-point gain crosses into the next level. For example, with a
            // next-level minimum of 20 and a current value of 19, 20 >= 20 is true.
            int newVlaue = kv.value + 1;

            m_btnSubmit.isEnabled = true;
            if (nowLevel >= maxJinglianlv)
            {
                m_btnSubmit.isEnabled = false;
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(165);
            }
            else if (cw.his_enhance < wrcd.getNeedEnhanceLv())
            {
                m_btnSubmit.isEnabled = false;
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(1949, wrcd.getNeedEnhanceLv());
            }
            else if (attrValue != 0 && newVlaue >= attrValue && cw.his_enhance < nextWrcd.getNeedEnhanceLv())
            {
                m_btnSubmit.isEnabled = false;
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(1949, nextWrcd.getNeedEnhanceLv());
            }
            else if (m_msg.be_refineid.Equals(string.Empty))
            {
                m_btnSubmit.isEnabled = false;
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(1952);
            }
            else if (m_shitList.Count == 0)
            {
                m_btnSubmit.isEnabled = false;
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(1974);
            }
        }

        /// <summary>
        /// The bar shows the value within the current level's min..max range. For example, with min
        /// 10, max 30 and value 18, the bar reads 8/20 and the remaining room is 12.
        /// </summary>
        public int setAttrDetails(int attrIndex)
        {
            int rtv = 0;
            m_msg.attr_index = attrIndex;
            setCheck(null);
            // setShitList runs after attr_index is set, because setShitItem checks it, and before
            // setBtnState, which reads the selection and the list.
            setShitList(attrIndex);
            ClientWeapon cw = AppCC.instance.itemController.getCurEquipWeapon();
            WeaponConfigData wcd =
                ConfigDataManagerCenter.getInstance().getData(48, cw.weaponid) as
                    WeaponConfigData;
            WeaponTempleteConfigData wctd =
                CDMC.instance.getData(246,
                    wcd.getTemplete()) as WeaponTempleteConfigData;
            AttrKeyValue kv = cw.refine_attr[attrIndex];
            int nowLevel = cw.refine_attr_lv[attrIndex].value;
            int maxJinglianlv = wcd.getMaxJingLian();

            WeaponRefineConfigData wrcd = ConfigDataManagerCenter.getWeaponRefConfigBy(wctd.getRefineTemplete(),
                nowLevel);
            WeaponRefineConfigData nextWrcd = ConfigDataManagerCenter.getWeaponRefConfigBy(wctd.getRefineTemplete(),
                nowLevel + 1);
            int maxValue = wrcd.getAttrMaxValue(kv.key);
            int minValue = wrcd.getAttrMinValue(kv.key);
            int totalValue = maxValue - minValue;
            int nowValue = kv.value - minValue;

            m_attrPB.setValue(nowValue, 0, totalValue, false);
            m_attrPB.setLableText(StringUtils.combine(nowValue, "/", totalValue));
            object prevParam = m_attrPB.getParam();
            // The baseline is the bar's previous int param. Without one, the current value is
            // used, so the first call returns 0.
            int prevValue = prevParam is int ? (int) prevParam : nowValue;
            m_attrPB.setParam(nowValue);
            int lackValue = totalValue - nowValue;
            m_addVO.m_value2 = lackValue;
            m_addVO.m_bool = false;
            // The submit confirmation applies only when a next level exists and enhance_level is
            // below that level's requirement.
            if (nextWrcd != null && cw.enhance_level < nextWrcd.getNeedEnhanceLv())
            {
                m_addVO.m_bool = true;
            }

            // Returns the change since the last call. After reset the baseline is 0, so the result
            // is the full current value.
            rtv = nowValue - prevValue;

            string name = ConfigDataManagerCenter.getPkAttriName(kv.key);
            int nextLevel = nowLevel + 1;
            m_attrPB.m_label2.text = LanguageConfig.instance.getCommonString(1950, nextLevel, name);
            m_attrPB.m_label1.text = StringUtils.combine("+", kv.value.ToString());
            m_attrPB.m_userSP.spriteName = StringUtils.combine("icon_pkAttr_", kv.key);

            setBtnState();
            return rtv;
        }
    }
}
