/*
 * Holds the widgets of the expedition award window and fills them for one spot. setDetails clears
 * everything with reset first. It then uses the spot's expedition state to decide how the get
 * button or the already-received sprite appears. Last, it lists the reward items of the award
 * named in the current expedition info. onDispose releases each widget and nulls its field.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public class ExpeditionAwardView : UIWindowWrapper
	{
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnGet;
		public UISpriteWrapper m_getYetSP;
		public List<ButtonHookWrapper> m_awardList;
		public ExpeditionAwardView() : base()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_awardList, false, destroy, true);
			m_awardList = null;

			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;

			UIWrapperHelper.instance.dispose(m_btnGet, false, destroy, true);
			m_btnGet = null;
			
			UIWrapperHelper.instance.dispose(m_getYetSP, false, destroy, true);
			m_getYetSP = null;
		}

		protected override void onInitWrapper()
		{
		}

		public void reset()
		{
			foreach (ButtonHookWrapper wrapper in m_awardList)
			{
				wrapper.reset();
			}
			m_getYetSP.hide();
			m_btnGet.hide();
		}

		public void setDetails(int spotID)
		{
			// Clearing first matters. The HasDrawn branch never touches the get button, so reset's
			// hide is what keeps the button hidden there.
			reset();
			ExpeditionConfigData config = ConfigDataManagerCenter.instance.getData(ConfigDataManagerCenter.ConfigDataType.ExpeditionConfigData, spotID) as ExpeditionConfigData;
			int state = AppCC.instance.copyController.getExpeditionSpotState(spotID);
			// Success shows an enabled button, HasDrawn shows only the received sprite, and any
			// other state shows the button disabled.
			if (state == (int)com.bridano.v2.expedition.kExpeditionStatus.kExpeditionStatus_Success)
			{
				m_btnGet.isEnabled = true;
				m_btnGet.show();
			}
			else if (state == (int)com.bridano.v2.expedition.kExpeditionStatus.kExpeditionStatus_HasDrawn)
			{
				m_getYetSP.show();
			}
			else
			{
				m_btnGet.isEnabled = false;
				m_btnGet.show();
			}

			com.bridano.v2.expedition.MessageSendExpeditionInfoNoti info = AppCC.instance.copyController.getExpeditionInfo();
			// The reward list depends only on the expedition info's awardid, not on spotID.
			ExpeditionAwardConfigData data = CDMC.instance.getData(CommonEnumDefine.CfgType_t.CMD_CACHE_TAG_EXPEDITION_AWARD, info.awardid) as ExpeditionAwardConfigData;
			showDrops(data.getDrop());
		}

		/// <summary>
		/// Fills the reward slots with the items of a drop.
		/// </summary>
		protected void showDrops(int drop)
		{
			List<KeyValueVO> dropList = ConsumeUtility.getDropList(drop);
			int index = 0;
			foreach (KeyValueVO item in dropList)
			{
				// With 5 drops and 3 slots, only the first 3 drops are shown. Slots past the drop
				// count stay hidden from reset.
				if (index >= m_awardList.Count)
				{
					break;
				}
				ButtonHookWrapper subWrapper = m_awardList[index];
				UIUtility.hookLazyObject(item.m_key, item.m_value, subWrapper);
				// The label joins X with the count, so a value of 3 reads X3.
				subWrapper.m_labelTxt.text = StringUtils.combine("X", item.m_value.ToString());
				subWrapper.show();
				++index;
			}
		}
	}
}
