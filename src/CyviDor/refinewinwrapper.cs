/*
 * Shows the return for recasting a weapon and sends the recast request. setDetails writes the
 * weapon name with its enhance level in the quality color. It then fills the hook slots first with
 * the drop items for the weapon's current enhance level, and then with refine-attribute drops
 * added up per item id. setCost compares the player's stock with the consume entry and saves the
 * result as the cost label's param, and the confirm click reads that param to either send
 * EAT_WEAPON_DO or ask to open VIP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor {
    /// <summary>
    /// 武器重铸界面的wrapper
    /// </summary>
    public class RefineWinWrapper : UIWrapper, IUIButtonWrapperEventListener {
        public List<ButtonHookWrapper> m_HeadList;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnSure;
        public UILabelWrapper m_nameTxt;
        public TextFieldWrapper m_costTxt;

        /// <summary>
        /// Consume id read from const config 109 at init. It stays 0 if that config is missing.
        /// </summary>
        private int m_TLNeedConsume;

        /// <summary>
        /// 返回的对应id和数量，显示
        /// </summary>
        private Dictionary<int, int> refineAwardDic;

        /// <summary>
        /// 当前点击的武器
        /// </summary>
        private ClientWeapon m_curWeapon;

        /// <summary>
        /// 发给服务器的信息
        /// </summary>
        MessageWeaponEatReq msg;

        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy, true);
            m_costTxt = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_btnSure, false, destroy, true);
            m_btnSure = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
            m_HeadList = null;
        }

        protected override void onInitWrapper() {
            base.onInitWrapper();

            // Only these two buttons report clicks here, and the click handler compares against
            // them.
            m_btnSure.addListener(this);
            m_btnClose.addListener(this);

            refineAwardDic = new Dictionary<int, int>();

            ConstConfigData constdata = ConfigDataManagerCenter.getConstConfig(109);
            if (constdata == null) {
                return;
            }

            m_TLNeedConsume = constdata.getValueBy(0);
        }

        /// <summary>
        /// Clears every slot, so slots that are not filled again stay empty.
        /// </summary>
        public void reset() {
            foreach (ButtonHookWrapper btnHook in m_HeadList) {
                btnHook.reset();
            }
        }

        /// <summary>
        /// 武器重熔时设置内容要考虑两种
        /// </summary>
        /// <param name="uid"></param>
        public void setDetails(string uid) {
            // uid must resolve to a weapon, and every config lookup below must return data,
            // because none of them is null-checked.
            reset();
            m_curWeapon = AppCC.instance.itemController.getWeaponInfo(uid);

            //注意此处的Key为武器的weaponid
            WeaponConfigData data = ConfigDataManagerCenter.getInstance().getData(48, m_curWeapon.weaponid) as WeaponConfigData;
            //根据这里的重铸等级显示回复的铸魂，等级等信息
            WeaponTempleteConfigData templeteData = CDMC.instance.getData(246, data.getTemplete()) as WeaponTempleteConfigData;

            WeaponDuanZaoConfigData duanzaoData = ConfigDataManagerCenter.getWeaponDuanConfigBy(templeteData.getEnhanceTemplete(), m_curWeapon.enhance_level);

            //设置武器的名字及颜色
            string colorTap = QualityDefine.getQualityColorTap(data.getQuality());
            int enhanceLv = m_curWeapon.enhance_level;
            string nameTxt = StringUtils.combine(data.getName(), "+", enhanceLv);
            // A level above 0 adds "+level" to the name, for example "+3". Level 0 or below shows
            // the plain name.
            if (enhanceLv <= 0) { nameTxt = data.getName(); };
            string htmlText = ConfigDataUtility.getColorText(nameTxt, colorTap);
            m_nameTxt.text = htmlText;

            //设置武器基础属性的返还值
            int eatDropTmp = duanzaoData.getEatDrop();
            List<KeyValueVO> eatList = ConsumeUtility.getDropList(eatDropTmp, -1, -1);

            // One index is shared by both fill loops, so refine rewards go into the slots right
            // after the base drops.
            int tmpInt = 0;
            foreach (KeyValueVO vo in eatList) {
                // Drops beyond the number of slots are not shown.
                if (tmpInt >= m_HeadList.Count) { break; }
                ButtonHookWrapper unitHook = m_HeadList[tmpInt];
                UIUtility.hookLazyObjectWithWords(vo.m_key, vo.m_value.ToString(), unitHook);
                tmpInt++;
            }
            //结束武器基础属性的设置

            //开始设置武器重铸属性的返回值

            refineAwardDic.Clear();

            // Only weapons whose template has a refine template add refine rewards.
            if (templeteData.getRefineTemplete() > 0) {
                //传入武器的uniqueid，获取相关的refine_attr属性
                foreach (AttrKeyValue attrKey in m_curWeapon.refine_attr_lv) {
                    int attrType = attrKey.key;
                    int upgrade = attrKey.value;

                    //重铸表上可以获得的基础属性值。获取道具及数量
                    WeaponRefineConfigData refineData = ConfigDataManagerCenter.getWeaponRefConfigBy(templeteData.getRefineTemplete(), upgrade);
                    // Attribute levels with no refine row, or rows with no drop for that
                    // attribute, add nothing.
                    if (refineData == null) { continue; }

                    KeyValueVO vo = refineData.getDropBy(attrType);
                    if (vo == null) {
                       continue;
                   }
                   int dropTmp = vo.m_value;  //相对应的drop表的ID
                   int dropNum = vo.m_value2;  //相对应的倍数

                   //计算可以获得的总的衣服
                   List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropTmp, -1, -1);

                   foreach (KeyValueVO drop in dropList) {
                       int tmpID = drop.m_key;
                       // Each drop amount is multiplied by the row's factor and added to any total
                       // already held for that item, for example 10 × 3 on top of 5 gives 35.
                       int tmpNum = drop.m_value * dropNum;

                       int oldNum = 0;
                       if (refineAwardDic.ContainsKey(tmpID)) {
                           oldNum = refineAwardDic[tmpID];
                       }
                       int setInt = tmpNum + oldNum;

                       refineAwardDic[tmpID] = setInt;
                   }
                }
            }
            
            // Keys come out in dictionary order. Totals of 0 or less are skipped.
            foreach (int tmpID in refineAwardDic.Keys) {
                int tmpNum = refineAwardDic[tmpID];
                if (tmpNum <= 0) {
                    continue;
                }

                if (tmpInt >= m_HeadList.Count) { break; }
                ButtonHookWrapper unitHook = m_HeadList[tmpInt];
                UIUtility.hookLazyObjectWithWords(tmpID, tmpNum.ToString(), unitHook);
                tmpInt++;
            }

            // Runs after the slots are filled, so the cost and the affordability flag match this
            // weapon.
            setCost();
        }

        /// <summary>
        /// 这个方法的设置，本身是接收两个参数的，一个是现款，另一个是天绿 。现在没有天绿了，就写成固定值了
        /// </summary>
        public void setCost() {
            // Uses only the first consume entry. Its key is the item to pay with and its value is
            // the amount shown.
            KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(m_TLNeedConsume, 1);

            int costNum = ConsumeUtility.getMyCountBy(vo.m_key, string.Empty);
            m_costTxt.m_label.text = vo.m_value.ToString();

            // For example, needing 100 while holding 80 makes the label flash and sets param 0;
            // holding 100 or more restores the color and sets param 1.
            if (costNum < vo.m_value) {
                m_costTxt.m_label.startErrorFlash();
                m_costTxt.m_label.setParam(0);
            } else {
                m_costTxt.m_label.setOrignalColor();
                m_costTxt.m_label.setParam(1);
            }
        }

        #region
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
            if (wrapper.Equals(m_btnSure)) {
                // Reads the flag setCost stored. The cast requires setCost to have run before the
                // click.
                int haveMonkey = (int)m_costTxt.m_label.getParam();
                if (haveMonkey == 0) {
                    ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                    return;
                }

                //给服务器发送武器熔铸
                MessageWeaponEatReq msg = new MessageWeaponEatReq();
                // The request carries only this weapon's unique id, with type 1.
                msg.eatids.Add(m_curWeapon.uniqueid);
                msg.type = 1;
                ApplicationFacade.getInstance().SendNotification("EAT_WEAPON_DO", msg);

                // Both buttons close the weapon tips mediator; the confirm button closes it only
                // after sending the request.
                GameFunction.hideMediator("WEAPON_TIPS_MEDIATOR");
            } else if (wrapper.Equals(m_btnClose)) {
                GameFunction.hideMediator("WEAPON_TIPS_MEDIATOR");
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
        }
        #endregion
    }
}
