/*
 * Rank-up panel for one pet. setDetails compares the pet at its current rank with a simulated copy
 * at rank + 1, then shows the attributes that grow, the next rank's percentage bonus, both rank
 * icons, and whether the level and consume requirements are met. Pressing the rank-up button sends
 * RANK_UP_PET_DO with the stored pet uid and hides the panel; NPetMediator reacts to that
 * notification by playing the rank star animation.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    public class NPetRankUpWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        //------------------------------
        //Inspect参数          begin
        //------------------------------
        public ButtonHookWrapper m_curHook;
        public ButtonHookWrapper m_nextHook;

        public UIImageButtonWrapper m_btnRankUp;
        public UIImageButtonWrapper m_btnClose;
        /// <summary>
        /// Slots for attribute gains, filled in order, one per attribute that rises.
        /// </summary>
        public List<TextFieldWrapper> m_attrList;
        public UILabelWrapper m_needLvTxt;
        public UILabelWrapper m_notEnoughTxt;
        public TextFieldWrapper m_percenAddTxt;
        /// <summary>
        /// Uid of the pet last shown, sent with RANK_UP_PET_DO; left as before when setDetails
        /// finds no item.
        /// </summary>
        protected string m_curPetUID;
        
        //------------------------------
        //Inspect参数          end
        //------------------------------
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            UIWrapperHelper.instance.dispose(m_curHook, false, destroy);
            UIWrapperHelper.instance.dispose(m_nextHook, false, destroy);
            UIWrapperHelper.instance.dispose(m_needLvTxt, false, destroy);
            UIWrapperHelper.instance.dispose(m_btnRankUp, false, destroy);
            UIWrapperHelper.instance.dispose(m_notEnoughTxt, false, destroy);
            UIWrapperHelper.instance.dispose(m_percenAddTxt, false, destroy);
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnRankUp.addListener(this);
        }
        public void reset()
        {
            // Hides every attribute slot so a pet with fewer gains shows no leftovers.
            foreach (TextFieldWrapper wrapper in m_attrList)
            {
                wrapper.hide();
            }
        }
        public void setDetails(string uid)
        {
            reset();
            ClientItem data = AppCC.instance.itemController.getItem(uid);
            if (data==null)
            {
                return;
            }
            m_curPetUID = data.item_id;
            // An empty item id stops here with only the slots cleared.
            if (m_curPetUID.Equals(string.Empty))
            {
                return;
            }
            NPetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(194, data.base_id) as NPetConfigData;
            NPetRankConfigData currentConfig = ConfigDataManagerCenter.getNpetConfigBy(petConfig.getRankID(), data.pet_rank);
            // The next rank's config supplies the percent bonus, level requirement and consume
            // cost below.
            NPetRankConfigData nextConfig = ConfigDataManagerCenter.getNpetConfigBy(petConfig.getRankID(), data.pet_rank+1);
            // Copy of the pet one rank higher, passed to getNPetAddOnBy to get next-rank
            // attributes without changing the real item.
            ClientItem simulateClientItem = new ClientItem();
            simulateClientItem.base_id = data.base_id;
            simulateClientItem.pet_exp = data.pet_exp;
            simulateClientItem.pet_lv = data.pet_lv;
            simulateClientItem.pet_rank = data.pet_rank + 1;
            simulateClientItem.pet_star = data.pet_star;
            simulateClientItem.pet_luck = data.pet_luck;
            simulateClientItem.vStone.AddRange(data.vStone);

            KeyValueVO kv = nextConfig.getAddPercent();
            string name = ConfigDataManagerCenter.getPkAttriName(kv.m_key);
            // The value is divided by 100 before the percent sign is added: e.g. 250 becomes 2.5,
            // shown as 2.5%.
            float per = (float)kv.m_value / 100.0f;
            string perString = StringUtils.combine(per, "%");
            m_percenAddTxt.m_label.text = name;
            m_percenAddTxt.m_content.text = perString;
            Dictionary<int, int> curAdd = AppCC.instance.itemController.getNPetAddOnBy(data);
            Dictionary<int, int> nextAdd = AppCC.instance.itemController.getNPetAddOnBy(simulateClientItem);
            int index = 0;
            // Only keys in the next-rank set are considered; each gain is next minus current, with
            // a missing current value counted as 0. E.g. next {1:120, 2:50} and current {1:100}
            // give +20 and +50; keys with no gain are skipped and take no slot.
            foreach (int key in nextAdd.Keys)
            {
                int nextValue = nextAdd[key];
                int curValue = 0;
                if (curAdd.ContainsKey(key))
                {
                    curValue = curAdd[key];
                }
                int distenceValue = nextValue - curValue;
                if (distenceValue <= 0)
                {
                    continue;
                }
                TextFieldWrapper label = m_attrList[index];
                label.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", key);
                label.m_label.text = StringUtils.combine("+",distenceValue);
                label.m_content.text = ConfigDataManagerCenter.getPkAttriName(key);
                label.show();
                index++;

            }
            UIUtility.hookPetData(data.base_id, string.Empty, m_curHook, data.pet_rank); 
            UIUtility.hookPetData(data.base_id, string.Empty, m_nextHook, data.pet_rank + 1);
            // Ranks are shown one lower than stored: pet_rank 3 displays 2 on the current icon and
            // 3 on the next.
            int showCurRank = data.pet_rank - 1;
            int showNextRank = showCurRank + 1;
            m_curHook.m_Txt.text = showCurRank.ToString();
            m_nextHook.m_Txt.text = showNextRank.ToString();
            int needLv = nextConfig.getNeedPetLevel();
            // Below the needed level, the button is replaced by the level hint filled with needLv.
            if (data.pet_lv < needLv)
            {
                m_btnRankUp.hide();
                m_needLvTxt.show();
                m_needLvTxt.text = LanguageConfig.instance.getCommonString(2088,needLv);
            }
            else
            {
                m_btnRankUp.show();
                m_needLvTxt.hide();
            }
            // The consume check runs after the level check and can only hide the button: if the
            // level check hid it, a satisfied cost does not bring it back.
            bool b = ConsumeUtility.isConsumeSatisfy(nextConfig.getConsume());
            if (!b)
            {
                m_btnRankUp.hide();
                m_notEnoughTxt.show();
            }
            else
            {
                m_notEnoughTxt.hide();
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnRankUp))
            {
                ApplicationFacade.getInstance().SendNotification("RANK_UP_PET_DO", m_curPetUID);
                hide();
            }
        }
 
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){ }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }
    }
}
