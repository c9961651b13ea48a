/*
 * Drives one avatar cell in an item grid, in either an owned mode (setEquipDetails) or a shop mode
 * (setAvatarDetails). Both modes re-run base init, clear every marker through resetWrapper, store
 * the item id and rehook the icon, then show the markers that fit. Owned items with an expiry time
 * start a one-second STTimer that counts m_countIndex down and rewrites the countdown text on each
 * tick. The timer is created on first use, reused across refills, and stopped on reset and
 * dispose.
 */
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
    public class AvatarItemWrapper : ButtonHookWrapper
    {
        public UISpriteWrapper m_limitTimeSP;
        public TextFieldWrapper m_countDownTxt;
        public UISpriteWrapper m_equipSP;
        public UISpriteWrapper m_ownSP;
        public UISpriteWrapper m_sellSP;
        public IconTextWrapper m_prizeTxt;
        public STTimer m_timer;
        /// <summary>
        /// Seconds left on the countdown; onTimeCount lowers it by one on each timer tick.
        /// </summary>
        private int m_countIndex;
        [HideInInspector]
        public bool m_isOwn;
        [HideInInspector]
        public int m_itemID;

        protected override void onDispose(bool destroy)
        {
            stopTimer();
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_ownSP, false, destroy);
            m_ownSP = null;
            UIWrapperHelper.instance.dispose(m_sellSP, false, destroy);
            m_sellSP = null;
            UIWrapperHelper.instance.dispose(m_prizeTxt, false, destroy);
            m_prizeTxt = null;
            UIWrapperHelper.instance.dispose(m_limitTimeSP, false, destroy);
            m_limitTimeSP = null;
            UIWrapperHelper.instance.dispose(m_countDownTxt, false, destroy);
            m_countDownTxt = null;
            UIWrapperHelper.instance.dispose(m_equipSP, false, destroy);
            m_equipSP = null;
        }

        /// <summary>
        /// The reported size prefers the background sprite, then the drag hook, then the base size;
        /// the setter writes only to the base.
        /// </summary>
        public override int width
        {
            get
            {
                if (m_bgSP != null)
                {
                    return m_bgSP.width;
                }
                else if (m_dragHookWrapper != null)
                {
                    return m_dragHookWrapper.width;
                }
                return base.width;
            }
            set
            {
                base.width = value;
            }
        }

        public override int height
        {
            get
            {
                if (m_bgSP != null)
                {
                    return m_bgSP.height;
                }
                else if (m_dragHookWrapper != null)
                {
                    return m_dragHookWrapper.height;
                }
                return base.height;
            }
            set
            {
                base.height = value;
            }
        }
        protected override void onWrapperInitialized()
        {
            base.onWrapperInitialized();
            hookItemIcon();
        }

        /// <summary>
        /// Uses m_itemID as the sprite name in the item icon atlas and resets the tint to white. On
        /// first init this runs with whatever m_itemID holds, so both detail setters call it again
        /// after assigning the id.
        /// </summary>
        private void hookItemIcon()
        {
            string atlasPath = ResourcePath.ITEM_ICON_ATLAS;
            setHookData(atlasPath, m_itemID.ToString());
            m_dragHookWrapper.sprite.color = Color.white;
        }
        /***
         * 更新配称详细数据
         */
        public void setEquipDetails(ClientItem avatarItem)
        {
            base.onInitWrapper();
            m_isOwn = true;
            resetWrapper();
            setParam(avatarItem);
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(avatarItem.base_id);
            int limitTime = itemConfig.getTimeLimit();

            if (limitTime > 0)
            {
                m_limitTimeSP.show();
            }
            // The id is set after resetWrapper, which clears it to 0, so the icon hooked next
            // matches this item.
            m_itemID = avatarItem.base_id;
            hookItemIcon();
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            ItemConfigData configData = ConfigDataManagerCenter.getItemConfig(avatarItem.base_id);
            bool isEquip = roleData.isAvatarEquip(avatarItem.item_id);
            if (isEquip) {
                m_equipSP.show();
            }
            else {
                m_ownSP.show();
            }

            // -1 marks no expiry: without expiretimeSpecified the countdown is hidden and the
            // timer stopped. An expiretime of 0 still shows the text, reading zero.
            int totleSec = -1;
            if (avatarItem.expiretimeSpecified)
            {
                totleSec = avatarItem.expiretime;
            }
            if (totleSec >= 0)
            {
                startCountDown(totleSec);
                m_countDownTxt.show();
            }
            else
            {
                if (m_timer != null)
                {
                    m_timer.Stop();
                }
                m_countIndex = 0;
                m_countDownTxt.hide();
            }
        }

        /***
         * 设置配称详细数据
         */
        public void setAvatarDetails(AttrKeyValue item)
        {
            // In shop mode the cell is keyed by item.key in the magic shop table, and the sell
            // marker always shows.
            base.onInitWrapper();
            m_isOwn = false;
            resetWrapper();
            MagicShopItemInfoConfigData magicShopItemInfo = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.MagicShopItemInfoData, item.key) as MagicShopItemInfoConfigData;
            setParam(item);
            m_itemID = magicShopItemInfo.getItemID();
            hookItemIcon();
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(magicShopItemInfo.getItemID());
            int limitTime = itemConfig.getTimeLimit();
            if (limitTime > 0)
            {
                m_limitTimeSP.show();
            }
            m_sellSP.show();
            // Only the first consume entry is shown as the price. Its label flashes as an error
            // when isConsumeSatisfy reports the cost cannot be met; otherwise it goes back to its
            // original colour.
            KeyValueVO kv = ConsumeUtility.getComsumeList(magicShopItemInfo.getConsume().m_key, magicShopItemInfo.getConsume().m_value)[0];
            m_prizeTxt.setLabelKeyValue(kv.m_key, kv.m_value);
            bool isSatisfy = ConsumeUtility.isConsumeSatisfy(magicShopItemInfo.getConsume().m_key, magicShopItemInfo.getConsume().m_value);
            if (!isSatisfy)
            {
                m_prizeTxt.m_label.startErrorFlash();
            }
            else
            {
                m_prizeTxt.m_label.setOrignalColor();
            }
        }

        /// <summary>
        /// Stops the timer but leaves m_countIndex as it was; the next startCountDown overwrites
        /// it.
        /// </summary>
        public void resetWrapper()
        {
            stopTimer();
            m_countDownTxt.hide();
            m_limitTimeSP.hide();
            m_equipSP.hide();
            m_ownSP.hide();
            m_sellSP.hide();
            m_itemID = 0;

        }

        public void stopTimer()
        {
            if (m_timer != null)
            {
                m_timer.Stop();
            }
        }

        /// <summary>
        /// Negative input is clamped to 0, and the timer only runs for a positive start, so 0 shows
        /// a zero countdown with no ticking. The text is set at once rather than after the first
        /// one-second tick.
        /// </summary>
        public void startCountDown(int totleSec)
        {
            if (m_timer == null)
            {
                m_timer = new STTimer(1.0f, new STTimer.EventHandler(onTimeCount));
                m_timer.Stop();
            }
            m_countIndex = totleSec;
            if (m_countIndex < 0)
            {
                m_countIndex = 0;
            }
            if (totleSec > 0)
            {
                m_timer.Start();
            }
            else
            {
                m_timer.Stop();
            }
            setCountDown(m_countIndex);
        }

        protected void setCountDown(int leftSec)
        {
            string countDownText = GameFunction.getCountDownStr(leftSec, true);
            m_countDownTxt.m_content.text = countDownText;
        }


        /// <summary>
        /// With a start of 2, the ticks show 1, then 0. The next tick finds 0, stops the timer and
        /// drops the index to -1 without redrawing, so the display stays at zero.
        /// </summary>
        protected void onTimeCount()
        {
            if (m_countIndex <= 0)
            {
                m_countIndex = 0;
                if (m_timer != null)
                {
                    m_timer.Stop();
                }
            }
            m_countIndex--;
            if (m_countIndex >= 0)
            {
                setCountDown(m_countIndex);
            }
        }
    }
}
