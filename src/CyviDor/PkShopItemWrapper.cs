/*
 * Displays one magic shop item cell and its purchase-limit state. setDetails stores the shop item
 * id as the cell's param and reads that entry from config table 78. It shows the currency icon and
 * price from the first consume entry, the bundle count and, for function type 3 items, a quality
 * frame, then calls updateLeftCount. updateLeftCount compares the configured limit with the bought
 * count the item controller holds for the current shop type, toggles the sold-out mask and limit
 * sprite, and returns what is left.
 */
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
    public class PkShopItemWrapper : ButtonHookWrapper
    {
        public UISpriteWrapper m_sellMask = null;
        public UISpriteWrapper m_sellOutSP = null;
        public UISpriteWrapper m_sellTypeSP = null;
        public UISpriteWrapper m_LimitSP = null;
        public UISpriteWrapper m_qualitySP = null;

        /// <summary>
        /// Shop type passed to getMgShopItem; setShopType has to run before setDetails or
        /// updateLeftCount so the bought count comes from the right shop.
        /// </summary>
        private int m_curShopType = 0;

        /// <summary>
        /// When false, updateLeftCount hides the limit sprite whatever the remaining count.
        /// </summary>
        private bool m_showLimitSP = true;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_sellMask, false, destroy);
            UIWrapperHelper.instance.dispose(m_sellOutSP, false, destroy);
            UIWrapperHelper.instance.dispose(m_sellTypeSP, false, destroy);
            UIWrapperHelper.instance.dispose(m_LimitSP, false, destroy);
            UIWrapperHelper.instance.dispose(m_qualitySP, false, destroy);
        }


        public void resetWrapper()
        {
            reset();

            m_sellMask.hide();
            m_sellOutSP.hide();
            m_sellTypeSP.hide();
            m_LimitSP.hide();
            if (m_qualitySP != null)
                m_qualitySP.hide();
            m_Txt.text = string.Empty;
        }


        public void setShopType(int type)
        {
            m_curShopType = type;
        }

        public int updateLeftCount()
        {
            // Returns -1 both when the cell holds no item id and when the item has no limit.
            int leftCount = -1;
            if (getParam() == null)
            {
                return leftCount;
            }
            int itemID = (int)getParam();
            AttrKeyValue itemInfo = (AttrKeyValue)ApplicationControllerCenter.instance.itemController.getMgShopItem(m_curShopType, itemID);
            MagicShopItemInfoConfigData shopItem = ConfigDataManagerCenter.getInstance().getData(78, itemID) as MagicShopItemInfoConfigData;

            // A negative configured limit is treated as unlimited: the mask, sold-out and limit
            // sprites are all hidden.
            if (shopItem.getLimitCount() < 0)
            {
                m_sellMask.hide();
                m_sellOutSP.hide();
                m_LimitSP.hide();
            }
            else
            {
                int leftcount = shopItem.getLimitCount();
                int buyCount = (int)itemInfo.value;
                // Remaining is the limit minus the bought count, floored at 0: a limit of 5 with 2
                // bought leaves 3 and shows the limit sprite; with 7 bought it is 0 and the
                // sold-out mask shows.
                int costCount = leftcount - buyCount;
                if (costCount < 0)
                    costCount = 0;
                leftCount = costCount;

                if (costCount == 0)
                {
                    m_sellMask.show();
                    m_sellOutSP.show();
                    m_LimitSP.hide();
                }
                else
                {
                    m_sellMask.hide();
                    m_sellOutSP.hide();
                    m_LimitSP.show();
                }
            }

            if (!m_showLimitSP)
            {
                m_LimitSP.hide();
            }

            return leftCount;
        }

        public int setDetails(AttrKeyValue itemInfo, bool showLimitSP)
        {
            this.onInitWrapper();

            setParam((object)itemInfo.key);

            m_showLimitSP = showLimitSP;

            MagicShopItemInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(78, itemInfo.key) as MagicShopItemInfoConfigData;
            ItemConfigData item = ConfigDataManagerCenter.getItemConfig(data.getItemID());
            List<KeyValueVO> list = ConsumeUtility.getComsumeList(data.getConsume().m_key, data.getConsume().m_value);
            // Only the first consume entry sets the currency icon and price; the icon's sprite
            // name is the attr prefix followed by the money type.
            int moneyType = list[0].m_key;
            m_sellTypeSP.spriteName = StringUtils.combine(StringDefine.attr, moneyType);
            m_sellTypeSP.snap();
            m_sellTypeSP.show();

            // If the cell is not yet initialized, onWrapperInitialized hooks the icon later,
            // reading the item id back from the param set above.
            if (this.isInitialized())
            {
                UIUtility.hookWrapperLazyObject(data.getItemID(), m_dragHookWrapper);
            }

            m_labelTxt.text = list[0].m_value.ToString();

            int num = data.getCount();
            // Counts above 1 show as "x" joined with the number, such as "x10"; a count of 1 or
            // less clears the text.
            if (num > 1)
            {
                m_Txt.text = StringUtils.combine("x", num.ToString());
            }
            else
            {
                m_Txt.text = string.Empty;
            }

            if (m_qualitySP != null)
            {
                m_qualitySP.spriteName = StringUtils.combine("quality-", item.getQuality());

                if (item.getFuncType() == 3)
                {
                    m_qualitySP.show();
                }
                else
                {
                    m_qualitySP.hide();
                }
            }

            int leftCount = updateLeftCount();


            return leftCount;
        }

        protected override void onWrapperInitialized()
        {
            if (getParam() == null)
            {
                return;
            }
            int shopItemID = (int)getParam();
            // A missing or zero param means no item is bound, so nothing is hooked.
            if (shopItemID == 0)
            {
                return;
            }

            MagicShopItemInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(78, shopItemID) as MagicShopItemInfoConfigData;
            UIUtility.hookWrapperLazyObject(data.getItemID(), m_dragHookWrapper);
        }
       
    }
}
