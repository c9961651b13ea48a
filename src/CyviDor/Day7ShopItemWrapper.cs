/*
 * One entry in a shop list. setDetails takes an AttrKeyValue whose key looks up
 * MagicShopItemInfoConfigData. It fills in the name, count suffix, current and original cost and
 * the affordability state, then calls updateLeftCount. That method compares the config's purchase
 * limit with the bought count that itemController.getMgShopItem returns for m_curShopType, so
 * setShopType has to be called first. The item icon is hooked either right away in setDetails or
 * later in onWrapperInitialized.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using PureMVC.Interfaces;
    using System.Collections.Generic;
    using UnityEngine;

    public class Day7ShopItemWrapper : ButtonHookWrapper
    {
        public UISpriteWrapper m_sellOutSP;
        public UILabelWrapper m_nameTxt;
        public TextFieldWrapper m_orgCostTxt;
        public TextFieldWrapper m_curCostTxt;
        public UIImageButtonWrapper m_btnBuy;
        public TextFieldWrapper m_leftTxt;
        /// <summary>
        /// Passed together with the item key to getMgShopItem to fetch the bought count. It is only
        /// set by setShopType.
        /// </summary>
        private int m_curShopType;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_leftTxt, false, destroy, true);
            this.m_leftTxt = null;
            UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
            this.m_nameTxt = null;
            UIWrapperHelper.instance.dispose(this.m_sellOutSP, false, destroy, true);
            this.m_sellOutSP = null;
            UIWrapperHelper.instance.dispose(this.m_sellOutSP, false, destroy, true);
            this.m_sellOutSP = null;
            UIWrapperHelper.instance.dispose(this.m_btnBuy, false, destroy, true);
            this.m_btnBuy = null;
            UIWrapperHelper.instance.dispose(this.m_orgCostTxt, false, destroy, true);
            this.m_orgCostTxt = null;
            UIWrapperHelper.instance.dispose(this.m_curCostTxt, false, destroy, true);
            this.m_curCostTxt = null;
        }

        public void setShopType(int type)
        {
            this.m_curShopType = type;
        }

        /// <summary>
        /// Returns -1 when no key is set or the item is unlimited, otherwise the remaining count,
        /// clamped at 0. For example, limit 5 with 3 bought gives 2 and keeps buying enabled, while
        /// 5 or 7 bought gives 0 and shows sold out.
        /// </summary>
        public int updateLeftCount()
        {
            int num = -1;
            // The key is stored by setDetails, so before that call there is nothing to look up.
            if (base.getParam() == null)
            {
                return num;
            }
            int key = (int) base.getParam();
            AttrKeyValue mgShopItem = ApplicationControllerCenter.instance.itemController.getMgShopItem(this.m_curShopType, key);
            MagicShopItemInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(0x4e, key) as MagicShopItemInfoConfigData;
            // A negative limit means no cap: the buy button is shown and enabled, the
            // remaining-count label is hidden, and the method returns -1.
            if (data.getLimitCount() < 0)
            {
                this.m_btnBuy.show();
                this.m_sellOutSP.hide();
                this.m_btnBuy.isEnabled = true;
                this.m_leftTxt.hide();
                return num;
            }
            this.m_leftTxt.show();
            int limitCount = data.getLimitCount();
            int num3 = limitCount - mgShopItem.value;
            // When the bought count is above the limit, the value is clamped so the label never
            // shows a negative number.
            if (num3 < 0)
            {
                num3 = 0;
            }
            num = num3;
            this.m_leftTxt.m_label.text = LanguageConfig.instance.getCommonString(0x8d1, new object[] { num3 });
            if (num3 == 0)
            {
                this.m_btnBuy.hide();
                this.m_sellOutSP.show();
                this.m_btnBuy.isEnabled = false;
                return num;
            }
            this.m_btnBuy.show();
            this.m_sellOutSP.hide();
            this.m_btnBuy.isEnabled = true;
            return num;
        }

        public int setDetails(AttrKeyValue itemInfo)
        {
            base.onInitWrapper();
            // The key is stored on both this wrapper and the buy button. updateLeftCount and
            // onWrapperInitialized read it back from getParam.
            base.setParam(itemInfo.key);
            this.m_btnBuy.setParam(itemInfo.key);
            MagicShopItemInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(0x4e, itemInfo.key) as MagicShopItemInfoConfigData;
            List<KeyValueVO> list = ConsumeUtility.getComsumeList(data.getConsume().m_key, data.getConsume().m_value);
            string keyName = ConfigDataManagerCenter.getKeyName(data.getItemID(), false);
            int key = list[0].m_key;
            // If the wrapper is already initialized, the icon is hooked now. Otherwise
            // onWrapperInitialized hooks it later from the stored key.
            if (this.isInitialized())
            {
                UIUtility.hookLazyObjectWithWords(data.getItemID(), string.Empty, this);
            }
            this.m_nameTxt.text = keyName;
            int count = data.getCount();
            // The suffix appears only for counts above 1, so 3 gives "x3", while 1 or less clears
            // the text.
            if (count > 1)
            {
                this.m_Txt.text = StringUtils.combine("x", new object[] { count.ToString() });
            }
            else
            {
                this.m_Txt.text = string.Empty;
            }
            KeyValueVO consume = data.getConsume();
            KeyValueVO vO = ConsumeUtility.getComsumeListFirstVO(consume.m_key, consume.m_value);
            this.m_curCostTxt.m_label.text = vO.m_value.ToString();
            int myCountBy = ConsumeUtility.getMyCountBy(vO.m_key, string.Empty);
            // The price is checked against the player's holding of the consume currency. If the
            // player has less, the cost label flashes and the buy sprite gets param 0; otherwise
            // the colour is restored and it gets param 1.
            if (myCountBy < vO.m_value)
            {
                this.m_curCostTxt.m_label.startErrorFlash();
                this.m_btnBuy.sprite.setParam(0);
            }
            else
            {
                this.m_curCostTxt.m_label.setOrignalColor();
                this.m_btnBuy.sprite.setParam(1);
            }
            // m_orgCostTxt shows the first value from getDisConsume, while m_curCostTxt above
            // shows the one from getConsume.
            KeyValueVO disConsume = data.getDisConsume();
            KeyValueVO vO2 = ConsumeUtility.getComsumeListFirstVO(disConsume.m_key, disConsume.m_value);
            this.m_orgCostTxt.m_label.text = vO2.m_value.ToString();
            // The return value is updateLeftCount's result: -1 for unlimited, otherwise the
            // remaining count.
            int num5 = this.updateLeftCount();
            return num5;
        }

        protected override void onWrapperInitialized()
        {
            // The param stays null until setDetails runs, and then there is no icon to hook.
            if (base.getParam() != null)
            {
                int key = (int) base.getParam();
                MagicShopItemInfoConfigData data = ConfigDataManagerCenter.getInstance().getData(0x4e, key) as MagicShopItemInfoConfigData;
                UIUtility.hookLazyObjectWithWords(data.getItemID(), string.Empty, this);
            }
        }
    }
}
