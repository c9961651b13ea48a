/*
 * Drives one gem slot button in a pet gem panel. Each of the four detail setters first clears the
 * slot with reset, then shows one of three states: locked, with the lock sprite shown and, when a
 * level gate applies, the unlock level stored as the lock sprite's param; no item config found,
 * where m_Txt2 names the attribute type the slot expects; or filled, with gem level, attribute
 * icon, bonus text and an item hook. The setters differ only in which config supplies the unlock
 * level and the slot's stone type: weapon template, spirit beast data, clothing data or pet slot
 * data. The owning panel reads m_lockSP's visibility and param when the slot is clicked.
 */
using UnityEngine;

namespace CyviDor
{
    public class NPetDiamondItemWrapper : ButtonHookWrapper
    {
        public UILabelWrapper m_levelLabel;
        public UISpriteWrapper m_attrSp;
        public UILabelWrapper m_attrLabel;
        public UISpriteWrapper m_lockSP;
        public UIEffectHookWrapper m_effect;

        /// <summary>
        /// Item id of the gem currently shown. It stays 0 after reset and in every locked or hint
        /// state, and is set only once an item config is found.
        /// </summary>
        [HideInInspector]
        public int m_itemid;

        /// <summary>
        /// The base disposal runs first, then each child wrapper is released through
        /// UIWrapperHelper and its field nulled, so any later setter call on this instance would
        /// hit a null reference.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_lockSP, false, destroy, true);
            m_lockSP = null;

            UIWrapperHelper.instance.dispose(m_attrLabel, false, destroy, true);
            m_attrLabel = null;

            UIWrapperHelper.instance.dispose(m_levelLabel, false, destroy, true);
            m_levelLabel = null;

            UIWrapperHelper.instance.dispose(m_attrSp, false, destroy, true);
            m_attrSp = null;

            UIWrapperHelper.instance.dispose(m_effect, false, destroy, true);
            m_effect = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            // The effect param starts at 0. reset sets it back to 0 and also stops and hides the
            // effect, so the effect only shows when the panel plays it, for example through
            // onSetStone.
            m_effect.setParam(0);

            m_playClickAudioWithoutKey = true;
        }

        /// <summary>
        /// Because reset runs first, enabling or disabling always wipes any gem details already
        /// shown. A disabled slot is grayed and its '+' placeholder cleared; enabling only restores
        /// the color and leaves '+', so details must be set after this call.
        /// </summary>
        public void setEnable(bool enable)
        {
            reset();

            isEnabled = enable;

            if (!enable)
            {
                UIUtility.grayColorUISprite(m_bgSP);
                m_labelTxt.text = string.Empty;
            }
            else
            {
                UIUtility.recoverColorUISprite(m_bgSP);
            }
        }



        /// <summary>
        /// Returns the slot to its empty look: '+' in the main label, empty level and attribute
        /// text, attribute sprite, effect and lock hidden, and item id 0. The lock sprite's param
        /// is not touched here.
        /// </summary>
        public void reset()
        {
            base.reset();

            m_attrLabel.text = string.Empty;
            m_labelTxt.text = "+";
            m_levelLabel.text = string.Empty;
            m_attrSp.hide();
            m_effect.setParam(0);
            m_effect.stop();
            m_effect.hide();

            m_itemid = 0;
            m_lockSP.hide();

            // m_Txt2 is null-checked here, while the hint paths in the setters write to it
            // directly.
            if (m_Txt2 != null)
                m_Txt2.text = string.Empty;
        }

        protected override void onWrapperInitialized()
        {
            base.onWrapperInitialized();
        }

        /// <summary>
        /// Attaches the item with this key to the button through UIUtility, with empty words. It is
        /// called only after m_itemid has been set to a found item.
        /// </summary>
        public void setHookData(int key)
        {
            UIUtility.hookLazyObjectWithWords(key, string.Empty, this);
        }

        /// <summary>
        /// Weapon variant with no level gate: a negative itemid only shows the lock and clears the
        /// '+', and no unlock level is stored in the lock param.
        /// </summary>
        public void setWeapoonDetails(int itemid, int slot, com.bridano.v2.item.ClientWeapon curWeapon)
        {
            reset();
            if (itemid < 0)
            {
                m_lockSP.show();
                m_labelTxt.text = string.Empty;
                return;
            }

            // curWeapon must be non-null, and both config entries must exist. The 'as' casts yield
            // null on a missing or mismatched entry, and the next call on them would throw.
            WeaponConfigData wcd = CDMC.instance.getData(48, curWeapon.weaponid) as WeaponConfigData;
            WeaponTempleteConfigData tcd = CDMC.instance.getData(246, wcd.getTemplete()) as WeaponTempleteConfigData;


            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemid);
            // No config for this id: show the attribute name for the template's stone type in this
            // slot. The '+' from reset stays, and m_itemid stays 0.
            if (itemConfig == null)
            {
                int luohun = tcd.getStoneType(slot);
                string pkAttri = ConfigDataManagerCenter.getPkAttriName(luohun);
                m_Txt2.text = LanguageConfig.instance.getCommonString(240, pkAttri);
                return;
            }
            m_itemid = itemid;

            var funValueList = itemConfig.getFunValueList();

            int funtype = itemConfig.getFunSubType();
            int addValue = itemConfig.getDiamondAddValue();      
            int level = itemConfig.getDiamondLevel();

            // Example: a gem with level 3, sub type 5 and add value 120 shows common string 873
            // formatted with 3, a sprite name built from 'icon_pkAttr_' and 5, and a label built
            // from '+' and 120.
            m_levelLabel.text = LanguageConfig.instance.getCommonString(873, level);
            m_attrSp.spriteName = StringUtils.combine("icon_pkAttr_", funtype);
            m_attrLabel.text = StringUtils.combine("+", addValue);

            setHookData(m_itemid);

            m_attrSp.show();

            // Cleared last, so the '+' placeholder from reset disappears only in the filled state.
            m_labelTxt.text = string.Empty;
        }

        /// <summary>
        /// Spirit beast variant: the level gate comes from the pet slot config's beast slot open
        /// level, and the fallback stone type comes from the beast's own config. Both lookups must
        /// find entries.
        /// </summary>
        public void setLingShouDetails(int itemid, int slot, int petLv, int lingshouid)
        {
            reset();

            LingShouConfigData lingShouData = CDMC.instance.getData(237, lingshouid) as LingShouConfigData;
            NPetSlotConfigData config = CDMC.instance.getData(198, slot) as NPetSlotConfigData;
            // Example: open level 30 and pet level 25 lock the slot. The lock param becomes 30,
            // the main label shows the beast's name, and m_Txt shows string 2227 with 29, one
            // below the open level.
            if (petLv < config.getShouSlotOpenLv())
            {
                m_lockSP.show();
                m_lockSP.setParam(config.getShouSlotOpenLv());
                m_labelTxt.text = lingShouData.getName();
                int preLv = config.getShouSlotOpenLv() - 1;
                m_Txt.text = LanguageConfig.instance.getCommonString(2227, preLv);
                return;
            }
   

            // A negative itemid means locked without a level gate. The lock param is set to 0, so
            // the panel's locked-slot prompt receives 0.
            if (itemid < 0)
            {
                m_lockSP.show();
                m_lockSP.setParam(0);
                m_labelTxt.text = string.Empty;
                return;
            }

            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemid);
            if (itemConfig == null)
            {
                int luohun = lingShouData.getStoneType(slot);
                string pkAttri = ConfigDataManagerCenter.getPkAttriName(luohun);
                m_Txt2.text = LanguageConfig.instance.getCommonString(240, pkAttri);
                return;
            }
            m_itemid = itemid;
            
            var funValueList = itemConfig.getFunValueList();

            int funtype = itemConfig.getFunSubType();
            int addValue = itemConfig.getDiamondAddValue();
            int level = itemConfig.getDiamondLevel();

            m_levelLabel.text = LanguageConfig.instance.getCommonString(873, level);
            m_attrSp.spriteName = StringUtils.combine("icon_pkAttr_", funtype);
            m_attrLabel.text = StringUtils.combine("+", addValue);

            setHookData(m_itemid);

            m_attrSp.show();

            m_labelTxt.text = string.Empty;
        }

        /// <summary>
        /// Clothing variant: the clothing config keyed by petid gives a per-slot open level and
        /// stone type, and petid is also used as an item id to fetch the name shown while locked.
        /// </summary>
        public void setAvatarDetails(int itemid, int slot, int petLv, int petid)
        {
            reset();

            RoleClothConfigData config = CDMC.instance.getData(57, petid) as RoleClothConfigData;
            int openlv = config.getStoneOpenLv(slot);
            if (petLv < openlv)
            {
                m_lockSP.show();
                m_lockSP.setParam(openlv);
                var petItem = ConfigDataManagerCenter.getItemConfig(petid);
                m_labelTxt.text = petItem.getName();
                // Here the prompt level equals the open level itself, while the beast slot path
                // passes one less.
                int preLv = openlv ;
                m_Txt.text = LanguageConfig.instance.getCommonString(2228, preLv);
                return;
            }

            if (itemid < 0)
            {
                m_lockSP.show();
                m_lockSP.setParam(0);
                m_labelTxt.text = string.Empty;
                return;
            }

            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemid);

            if (itemConfig == null)
            {
                int luohun = config.getStoneType(slot);
                string pkAttri = ConfigDataManagerCenter.getPkAttriName(luohun);
                m_Txt2.text = LanguageConfig.instance.getCommonString(240, pkAttri);
                return;
            }

            m_itemid = itemid;

            var funValueList = itemConfig.getFunValueList();

            int funtype = itemConfig.getFunSubType();
            int addValue = itemConfig.getDiamondAddValue();
            int level = itemConfig.getDiamondLevel();

            m_levelLabel.text = LanguageConfig.instance.getCommonString(873, level);
            m_attrSp.spriteName = StringUtils.combine("icon_pkAttr_", funtype);
            m_attrLabel.text = StringUtils.combine("+", addValue);

            setHookData(m_itemid);

            m_attrSp.show();

            m_labelTxt.text = string.Empty;
        }

        /// <summary>
        /// Pet variant used by the diamond panel's setDetails: the level gate comes from the pet
        /// slot config keyed by slot, and the hint's stone type comes from the pet config keyed by
        /// petid.
        /// </summary>
        public void setDetails(int itemid, int slot, int petLv, int petid)
        {
            reset();

            NPetSlotConfigData config = CDMC.instance.getData(198, slot) as NPetSlotConfigData;
            if (petLv < config.getStoneOpenLv())
            {
                m_lockSP.show();
                m_lockSP.setParam(config.getStoneOpenLv());
                var petItem = ConfigDataManagerCenter.getItemConfig(petid);
                m_labelTxt.text = petItem.getName();
                int preLv = config.getShouSlotOpenLv();
                m_Txt.text = LanguageConfig.instance.getCommonString(2228, preLv);
                return;
            }


            if (itemid < 0)
            {
                m_lockSP.show();
                m_lockSP.setParam(0);
                m_labelTxt.text = string.Empty;
                return;
            }

            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemid);

            if (itemConfig == null)
            {
                // The stone type for the hint is read from the pet's own config, indexed by slot,
                // not from the slot config used for the gate.
                NPetConfigData npetConfig = CDMC.instance.getData(194, petid) as NPetConfigData;
                int luohun = npetConfig.getStoneType(slot);
                string pkAttri = ConfigDataManagerCenter.getPkAttriName(luohun);
                m_Txt2.text = LanguageConfig.instance.getCommonString(240, pkAttri);
                return;
            }

            m_itemid = itemid;

            var funValueList = itemConfig.getFunValueList();

            int funtype = itemConfig.getFunSubType();
            int addValue = itemConfig.getDiamondAddValue();
            int level = itemConfig.getDiamondLevel();

            m_levelLabel.text = LanguageConfig.instance.getCommonString(873, level);
            m_attrSp.spriteName = StringUtils.combine("icon_pkAttr_", funtype);
            m_attrLabel.text = StringUtils.combine("+", addValue);

            setHookData(m_itemid);

            m_attrSp.show();

            m_labelTxt.text = string.Empty;
        }
    }
}
