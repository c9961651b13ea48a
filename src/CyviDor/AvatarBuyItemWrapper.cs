/*
 * Shows one avatar entry in a buy list. Each entry gets a name label, and either an equipped mark
 * or, for entries not yet owned, a lock and a price. setAvatar always calls reset first, so no
 * marker carries over when the same button is refilled with another avatar. onDispose releases
 * each marker through UIWrapperHelper before dropping its reference.
 */
using UnityEngine;

namespace CyviDor
{
    public class AvatarBuyItemWrapper : UIImageButtonWrapper
    {
        public UISpriteWrapper m_lockSP;
        public UISpriteWrapper m_equipSP;
        public TextFieldWrapper m_costTxt;

        /// <summary>
        /// Base cleanup runs first. Each marker is then disposed (destroyed only when destroy is
        /// set) and its field nulled, so reset and setAvatar must not be called afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_lockSP, false, destroy);
            m_lockSP = null;
            UIWrapperHelper.instance.dispose(m_equipSP, false, destroy);
            m_equipSP = null;
            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy);
            m_costTxt = null;
        }

        protected override void onInitWrapperCreate()
        {
            base.onInitWrapperCreate();
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            m_lockSP.hide();
            m_equipSP.hide();
            m_costTxt.hide();
        }

        public void setAvatar(AvatarVO avatarItem, int avatarType)
        {
            reset();
            setParam(avatarItem);

            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            // An itemID of 0 is the default entry. Its name is a fixed common string, and it
            // counts as equipped when the role has no avatar UID recorded for avatarType.
            if (avatarItem.itemID == 0)
            {
                m_imageLabel.text = LanguageConfig.instance.getCommonString(1670);
                string ownID = roleData.getTypeEquipAvatarUID(avatarType);
                if (ownID.Equals(string.Empty))
                {
                    m_equipSP.show();
                }
            }
            else
            {
                ItemConfigData configData = ConfigDataManagerCenter.getItemConfig(avatarItem.itemID);
                m_imageLabel.text = configData.getName();
                // For an owned entry, the equipped mark depends on the owned item's item_id, not
                // on itemID.
                if (avatarItem.ownAvatar != null)
                {
                    bool isEquip = roleData.isAvatarEquip(avatarItem.ownAvatar.item_id);
                    if (isEquip)
                    {
                        m_equipSP.show();
                    }
                }
                else
                {
                    // For an entry not owned, the price is the first entry of the shop item's
                    // consume list. The cost sprite name is "attr" joined with that entry's key,
                    // and the lock and the price are shown together.
                    MagicShopItemInfoConfigData magicShopConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.MagicShopItemInfoData, avatarItem.shopKv.key) as MagicShopItemInfoConfigData;
                    KeyValueVO kv = ConsumeUtility.getComsumeListFirstVO(magicShopConfig.getConsume().m_key, magicShopConfig.getConsume().m_value);
                    m_costTxt.m_label.text = kv.m_value.ToString();
                    m_costTxt.m_SP.spriteName = StringUtils.combine("attr", kv.m_key);
                    m_lockSP.show();
                    m_costTxt.show();
                }
            }
        }
    }
}
