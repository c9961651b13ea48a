/*
 * One shop slot bound to an entry of config table 78. setDetails stores the entry key as the
 * slot's param and the buy button's param, fills in name, count and price, and flags affordability
 * on the buy button's sprite param (0 when short of currency, 1 when there is enough). It then
 * calls updateLeftCount to apply the purchase limit and entry rules. setShopType must be called
 * first, because updateLeftCount reads the bought count from that shop. onWrapperInitialized hooks
 * the item display for a slot whose key was set before it was initialized.
 */
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
	public class DiamondShopItemWrapper : ButtonHookWrapper
	{
		public UISpriteWrapper m_sellOutSP;
		public UILabelWrapper m_nameTxt;
		public TextFieldWrapper m_normalTxt;
		public UIImageButtonWrapper m_btnBuy;

		private int m_curShopType;


		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_sellOutSP, false, destroy);
			m_sellOutSP = null;

			UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy);
			m_btnBuy = null;

			UIWrapperHelper.instance.dispose(m_normalTxt, false, destroy);
			m_normalTxt = null;

			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
			m_nameTxt = null;
		}

		public void setShopType(int type)
		{
			m_curShopType = type;
		}


		public int updateLeftCount()
		{
			// Returns -1 when the slot has no key or the entry has no limit, otherwise the
			// remaining count.
			int leftCount = -1;
			if (getParam() == null)
			{
				return leftCount;
			}
			int key = (int)getParam();
			AttrKeyValue attr = ApplicationControllerCenter.instance.itemController.getMgShopItem(m_curShopType, key);

			MagicShopItemInfoConfigData config = ConfigDataManagerCenter.getInstance().getData(78, key) as MagicShopItemInfoConfigData;
			if (config.getLimitCount() < 0)
			{
				//不限购
				m_btnBuy.show();
				m_sellOutSP.hide();
				m_btnBuy.isEnabled = true;
			}
			else
			{
				int countLimit = config.getLimitCount();
				// Limit minus bought, clamped at zero: a limit of 5 with 7 bought gives -2, shown
				// as 0 and sold out.
				int countLeft = countLimit - attr.value;
				if (countLeft < 0)
				{
					countLeft = 0;
				}
				leftCount = countLeft;

				if (countLeft == 0)
				{
					//售空
					m_btnBuy.hide();
					m_sellOutSP.show();
					m_btnBuy.isEnabled = false;
				}
				else
				{
					m_btnBuy.show();
					m_sellOutSP.hide();
					m_btnBuy.isEnabled = true;
				}
			}

			int vipLimit = config.getNeedVip();
			int myVip = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
			int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();

            bool isConsumeOpen = false;
            if (m_curShopType == (int)global::com.bridano.v2.shop.kShopType.Coupon_Shop_For_MG)
            {
                // For this shop type, either system 186 or system 195 being open is enough.
                bool equipGemOpen = AppCC.instance.myPlayerController.isSysOpen(186);
                bool equipRefineOpen = AppCC.instance.myPlayerController.isSysOpen(195);
                if (equipGemOpen || equipRefineOpen)
                {
                    isConsumeOpen = true;
                }
            }
			
			// These checks run after the stock check and can only hide the buy button; the final
			// branch hides m_Txt2 without showing the button again, so a sold-out slot stays
			// hidden.
			if (myVip < vipLimit)
			{
				//vip不够
				m_btnBuy.hide();
				m_Txt2.show();
			}
			else if ((m_curShopType == (int)global::com.bridano.v2.shop.kShopType.kShoptType_GangBussiness && gangId <= 0))
			{
				//公会商店没有公会
				m_btnBuy.hide();
				m_Txt2.show();
			}
			else if (m_curShopType == (int)global::com.bridano.v2.shop.kShopType.Coupon_Shop_For_MG && !isConsumeOpen)
			{
				m_btnBuy.hide();
				m_Txt2.show();
			}
			else
			{
				m_Txt2.hide();
			}
			return leftCount;
		}

		public int setDetails(AttrKeyValue itemInfo)
		{
			onInitWrapper();
			setParam(itemInfo.key);
			m_btnBuy.setParam(itemInfo.key);

			MagicShopItemInfoConfigData shopItemConfig = ConfigDataManagerCenter.getInstance().getData(78, itemInfo.key) as MagicShopItemInfoConfigData;

			List<KeyValueVO> consumeList = ConsumeUtility.getComsumeList(shopItemConfig.getConsume().m_key, shopItemConfig.getConsume().m_value);
			string name = ConfigDataManagerCenter.getKeyHtmName(shopItemConfig.getItemID());
			int countType = consumeList[0].m_key;

			// If the slot isn't initialized yet, onWrapperInitialized does this hook later from
			// the stored key.
			if (isInitialized())
			{
				UIUtility.hookLazyObjectWithWords(shopItemConfig.getItemID(), string.Empty, this);
			}

			//道具名字
			m_nameTxt.text = name;

			//道具数量
			int count = shopItemConfig.getCount();
			// A count of 3 shows "x3"; a count of 1 or less leaves the text empty.
			if (count > 1)
			{
				m_Txt.text = StringUtils.combine("x", count.ToString());
			}
			else
			{
				m_Txt.text = string.Empty;
			}



			KeyValueVO consumeVO = shopItemConfig.getConsume();

			KeyValueVO cost = ConsumeUtility.getComsumeListFirstVO(consumeVO.m_key, consumeVO.m_value);
			m_normalTxt.m_label.text = cost.m_value.ToString();
			// The price icon's sprite name is "attr" joined with the currency key.
			m_normalTxt.m_SP.spriteName = StringUtils.combine("attr", cost.m_key);
			m_normalTxt.m_SP.snap();

			int myCount = ConsumeUtility.getMyCountBy(cost.m_key);
			// When short of the price, the label flashes and the button's sprite param is 0; with
			// enough currency the colour is restored and the param is 1.
			if (myCount < cost.m_value)
			{
				m_normalTxt.m_label.startErrorFlash();
				m_btnBuy.sprite.setParam(0);
			}
			else
			{
				m_normalTxt.m_label.setOrignalColor();
				m_btnBuy.sprite.setParam(1);
			}

			m_btnBuy.m_imageLabel.setParam(cost.m_key);

			int leftCount = updateLeftCount();


			return leftCount;
		}

		protected override void onWrapperInitialized()
		{
			if (getParam() == null)
			{
				return;
			}
			int key = (int)getParam();
			MagicShopItemInfoConfigData shopItemConfig = ConfigDataManagerCenter.getInstance().getData(78, key) as MagicShopItemInfoConfigData;
			UIUtility.hookLazyObjectWithWords(shopItemConfig.getItemID(), string.Empty, this);
		}
	}
}
