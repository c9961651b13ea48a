/*
 * Shows a tooltip for one socket stone. setDetails copies a key/value record into the stored
 * record, then fills in the stone's name, level and attribute bonus from its item config.
 * setBtnState then chooses which action buttons to show and gives each one a buttonKey string. The
 * record's key, 1 to 4, picks which StoneView equip or remove call a click uses, and its bool
 * marks the stone as equipped. onInitWrapper must run before setDetails, because it registers the
 * click listeners and creates the record that setDetails writes into.
 */
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    public class StoneTipsWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public ButtonHookWrapper m_hookWrapper;
        public TextFieldWrapper m_attrTxt;
        public UIWrapper m_btnContain;
        /// <summary>
        /// Two-button layout shown inside m_btnContain; setBtnState reads indexes 0 and 1, so the
        /// list needs at least two entries whenever that layout is chosen.
        /// </summary>
        public List<UIImageButtonWrapper> m_btnList;
        /// <summary>
        /// Only index 0 is ever shown, as the effect on the first button when an upgrade or
        /// compose-upgrade is offered.
        /// </summary>
        public List<UIEffectHookWrapper> m_effectList;
        /// <summary>
        /// Single-button layout, used when only one action applies.
        /// </summary>
        public UIImageButtonWrapper m_btnOne;

        /// <summary>
        /// Record the click handlers read later, so it must match what is on screen; it is created
        /// once and then overwritten field by field, so the caller's object is never kept.
        /// </summary>
        private KeyValueVO m_showVO;
        
        public StoneTipsWrapper()
        {
        }

        /// <summary>
        /// Disposes every child wrapper, the two lists through the generic overload, and nulls each
        /// field; reset or setDetails after this would dereference null.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_hookWrapper, false, destroy, true);
            this.m_hookWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_attrTxt, false, destroy, true);
            this.m_attrTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnOne, false, destroy, true);
            this.m_btnOne = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_btnList, false, destroy, true);
            this.m_btnList = null;
            UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(this.m_effectList, false, destroy, true);
            this.m_effectList = null;
            UIWrapperHelper.instance.dispose(this.m_btnContain, false, destroy, true);
            this.m_btnContain = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Listeners are registered once; the same buttons are reused on every setDetails call,
            // and only their label and buttonKey change.
            this.m_btnOne.addListener(this);
            foreach (UIImageButtonWrapper item in this.m_btnList)
            {
                item.addListener(this);
            }
           
            m_showVO = new KeyValueVO(0, 0);
        }

        public void reset()
        {
            // Hides both layouts and every effect so that only what setBtnState picks is visible;
            // otherwise buttons from the previous stone would stay shown.
            m_btnOne.hide();
            this.m_btnContain.hide();
            this.m_attrTxt.hide();
            m_hookWrapper.reset();
            m_hookWrapper.m_Txt.text = string.Empty;
            foreach (UIEffectHookWrapper item in this.m_effectList)
            {
                item.hide();
            }
        }

        public void setDetails(KeyValueVO vo)
        {
            m_showVO.m_key = vo.m_key;
            m_showVO.m_value = vo.m_value;
            m_showVO.m_param = vo.m_param;
            m_showVO.m_param2 = vo.m_param2;
            m_showVO.m_value2 = vo.m_value2;
            m_showVO.m_bool = vo.m_bool;

            // reset runs before the config lookup, so a missing config leaves the tooltip blank
            // with every button hidden.
            reset();

            ClientItem item = AppCC.instance.itemController.getItem(vo.m_param2);

            // m_value is the item id; setBtnState and the upgrade handler read the same field from
            // m_showVO.
            int itemid = vo.m_value;

            ItemConfigData configItem = ConfigDataManagerCenter.getItemConfig(itemid);

            if(configItem == null)
                return;
            m_attrTxt.show();
            UIUtility.hookLazyObjectWithWords(itemid, configItem.getHtmlName(1), m_hookWrapper);   
            // The sub type picks both the sprite suffix and the attribute name; for example, sub
            // type 3 gives sprite "icon_pkAttr_3".
            int atrr = configItem.getFunSubType();
            int addValue = configItem.getDiamondAddValue();

            int lv = configItem.getDiamondLevel();
            // The diamond level is passed as the format argument of common string 873.
            m_hookWrapper.m_Txt.text = LanguageConfig.instance.getCommonString(873, lv);

            m_attrTxt.m_SP.spriteName = "icon_pkAttr_" + atrr;
            m_attrTxt.m_content.text = "+" + addValue;
            m_attrTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(atrr);

            // Keys 1 to 4 all call setBtnState in the same way; any other key leaves all buttons
            // hidden, so the tooltip shows information only.
            if (vo.m_key == 2)
            {
                setBtnState();
            }
            else if (vo.m_key == 1)
            {
                setBtnState();
            }
            else if (vo.m_key == 3)
            {
                setBtnState();
            }
            else if (vo.m_key == 4)
            {
                setBtnState();
            }
        }

        private void setBtnState()
        {
            int itemId = m_showVO.m_value;
            bool isEquipped = m_showVO.m_bool;
            
            // Equipped stones get upgrade or unequip actions; unequipped stones get equip, plus
            // compose when possible.
            if (isEquipped)
            {
                int slotId = m_showVO.m_value2;
                string bestStone = AppCC.instance.uiController.getBestStoneBy(itemId);
                bool canCompose = AppCC.instance.uiController.canUpgradeCompose(m_showVO);

                // getBestStoneBy must return a non-null string. A non-empty result takes priority
                // over the compose check, and the click handler looks it up again and equips it.
                if (!bestStone.Equals(string.Empty))
                {
                    this.m_btnContain.show();
                    UIImageButtonWrapper btn1 = this.m_btnList[0];
                    btn1.m_imageLabel.text = LanguageConfig.instance.getCommonString(2008);   
                    btn1.buttonKey = "upgrade";

                    UIEffectHookWrapper effect = m_effectList[0];
                    effect.show();

                    UIImageButtonWrapper btn2 = this.m_btnList[1];
                    btn2.m_imageLabel.text = LanguageConfig.instance.getCommonString(2011);
                    btn2.buttonKey = "unequip";
                    
                }
                else if (canCompose)
                {
                    //升级 卸下 
                    this.m_btnContain.show();
                    // A separate key, compose_upgrade, makes the click send a merge request
                    // instead of equipping a best stone.
                    UIImageButtonWrapper btn1 = this.m_btnList[0];
                    btn1.m_imageLabel.text = LanguageConfig.instance.getCommonString(2008);
                    btn1.buttonKey = "compose_upgrade";

                    UIEffectHookWrapper effect = m_effectList[0];
                    effect.show();

                    UIImageButtonWrapper btn2 = this.m_btnList[1];
                    btn2.m_imageLabel.text = LanguageConfig.instance.getCommonString(2011);
                    btn2.buttonKey = "unequip";
                    
                }
                else
                {
                    //卸下
                    m_btnOne.show();
                    m_btnOne.m_imageLabel.text = LanguageConfig.instance.getCommonString(2011); ;
                    m_btnOne.buttonKey = "unequip";
                }
            }
            else
            {
                // Compose is offered based on the next id; for example, stone 30105 checks 30106.
                int nextItemid = itemId + 1;
                if (AppCC.instance.uiController.canStoneComposeBy(nextItemid))
                {
                    //镶嵌 合成
                    this.m_btnContain.show();
                    UIImageButtonWrapper btn1 = this.m_btnList[0];
                    btn1.m_imageLabel.text = LanguageConfig.instance.getCommonString(2010);
                    btn1.buttonKey = "equip";
                    UIImageButtonWrapper btn2 = this.m_btnList[1];
                    btn2.m_imageLabel.text = LanguageConfig.instance.getCommonString(2009);
                    btn2.buttonKey = "compose";
                }
                else
                {
                    //镶嵌
                    m_btnOne.show();
                    m_btnOne.m_imageLabel.text = LanguageConfig.instance.getCommonString(2010);
                    m_btnOne.buttonKey = "equip";
                }
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Keys must match the strings set in setBtnState; an unmatched key does nothing.
            if (wrapper.buttonKey.Equals("equip"))
            {
                if (m_showVO.m_key == 1)
                {
                    // Key 1 passes only the item; keys 2 and 4 also pass m_param, the action
                    // string and slot m_value2; key 3 parses m_param, so it must hold integer text
                    // or int.Parse throws FormatException.
                    StoneView.tryEquipWeaponStone(m_showVO.m_param2);
                }
                else if (m_showVO.m_key == 2)
                {
                    StoneView.tryEquipNPetStone(m_showVO.m_param2, m_showVO.m_param, "equip", m_showVO.m_value2);
                }
                else if (m_showVO.m_key == 4)
                {
                    StoneView.tryEquipAvatarStone(m_showVO.m_param2, m_showVO.m_param, "equip", m_showVO.m_value2);
                }
                else if (m_showVO.m_key == 3)
                {
                    int lingShouIndex = int.Parse(m_showVO.m_param);
                    StoneView.tryEquipLingShouStone(m_showVO.m_param2, lingShouIndex, "equip", m_showVO.m_value2);
                }
                // The window is hidden even when the key matches no branch.
                GameFunction.hideMediator("STONE_WINDOW_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("unequip"))
            {
                if (m_showVO.m_key == 1)
                {
                    // Removal identifies the stone by its slot, m_value2, not by its item.
                    StoneView.tryRemoveWeaponStone(m_showVO.m_value2);

                }
                else if (m_showVO.m_key == 2)
                {
                    StoneView.tryRemoveNPetStone(m_showVO.m_value2, m_showVO.m_param);
                }
                else if (m_showVO.m_key == 3)
                {
                    StoneView.tryRemoveLingShouStone(m_showVO.m_value2, m_showVO.m_param);
                }
                else if (m_showVO.m_key == 4)
                {
                    StoneView.tryRemoveAvatarStone(m_showVO.m_value2, m_showVO.m_param);
                }
                GameFunction.hideMediator("STONE_WINDOW_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("compose"))
            {
                // Compose sends only the item id and, unlike the other actions, leaves the stone
                // window open.
                ApplicationFacade.getInstance().SendNotification("SHOW_STONE_COMPOSE", m_showVO.m_value);
            }
            else if (wrapper.buttonKey.Equals("compose_upgrade"))
            {
                // itemid and count stay zero; the request names the socket through type (key),
                // uniqueid (m_param) and slot (m_value2).
                MessageItemMergeReq mer = new MessageItemMergeReq();
                mer.itemid = 0;
                mer.count = 0;
                mer.type = m_showVO.m_key;
                mer.uniqueid = m_showVO.m_param;
                mer.slot = m_showVO.m_value2;
                ApplicationFacade.getInstance().SendNotification("STONE_COMPOSE_DO", mer);

                GameFunction.hideMediator("STONE_WINDOW_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("upgrade"))
            {
                int itemId = m_showVO.m_value;
                // The best stone is looked up again at click time rather than reused from
                // setBtnState.
                string bestStone = AppCC.instance.uiController.getBestStoneBy(itemId);

                if (m_showVO.m_key == 1)
                {
                    // Same calls as equip, but with bestStone in place of m_param2 and "upgrade"
                    // as the action string.
                    StoneView.tryEquipWeaponStone(bestStone);
                }
                else if (m_showVO.m_key == 2)
                {
                    StoneView.tryEquipNPetStone(bestStone, m_showVO.m_param, "upgrade", m_showVO.m_value2);
                }
                else if (m_showVO.m_key == 4)
                {
                    StoneView.tryEquipAvatarStone(bestStone, m_showVO.m_param, "upgrade", m_showVO.m_value2);
                }
                else if (m_showVO.m_key == 3)
                {
                    int lingShouIndex = int.Parse(m_showVO.m_param);
                    StoneView.tryEquipLingShouStone(bestStone, lingShouIndex, "upgrade", m_showVO.m_value2);
                }
                GameFunction.hideMediator("STONE_WINDOW_MEDIATOR");

            }
        }

        /// <summary>
        /// Double click and press are ignored; these are empty to satisfy the listener interface.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }

}
