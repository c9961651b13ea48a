/*
 * Fills the expedition main screen's fields: updateMyValue writes one numeric attribute of the
 * player's role data into m_myAttrTxt, and setAward refills the reward preview slots from an award
 * config row. onDispose hands every wrapper field to UIWrapperHelper and nulls it, so neither
 * method may be called after disposal.
 */
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// View of the expedition main screen.
	/// </summary>
	public class ExpeditionEntryView : UIWrapper
	{
		public UILabelWrapper			titleLabel;
		public UIImageButtonWrapper		backButton;
		public TextFieldWrapper m_progressTxt;
		public UIImageButtonWrapper m_btnShop;
		public TextFieldWrapper m_myAttrTxt;
		public UIWrapper	m_awardContain;
		public List<ButtonHookWrapper> m_awardList;

		public ExpeditionEntryView() : base()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(titleLabel, false, destroy, true);
			titleLabel = null;

			UIWrapperHelper.instance.dispose(m_awardContain, false, destroy, true);
			m_awardContain = null;

			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_awardList, false, destroy, true);
			m_awardList = null;

			UIWrapperHelper.instance.dispose(backButton, false, destroy, true);
			backButton = null;

			UIWrapperHelper.instance.dispose(m_progressTxt, false, destroy, true);
			m_progressTxt = null;

			UIWrapperHelper.instance.dispose(m_myAttrTxt, false, destroy, true);
			m_myAttrTxt = null;

			UIWrapperHelper.instance.dispose(m_btnShop, false, destroy, true);
			m_btnShop = null;
		}
	
		public void updateMyValue()
		{
			// The value shown is the player's X_GLZZ_MM numeric attribute.
			int attrValue = AppCC.instance.myPlayerController.getRoleData().getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_ExpeditionPoint);
			// The value is written as a plain integer, with no formatting or separator.
			m_myAttrTxt.m_label.text = attrValue.ToString();
		}

		/// <summary>
		/// curExID is used as the award config id; when no row exists all slots stay reset.
		/// </summary>
		public void setAward(int curExID)
		{
			// Every slot is reset first so icons from an earlier award do not linger when the new
			// row has fewer drops or no row exists.
			foreach (ButtonHookWrapper wrapper in m_awardList)
			{
				wrapper.reset();
			}
			ExpeditionAwardConfigData data = CDMC.instance.getData(CommonEnumDefine.CfgType_t.CMD_CACHE_TAG_EXPEDITION_AWARD, curExID) as ExpeditionAwardConfigData;
			if (data != null)
			{
				// The preview uses getShowDrop and hooks each item with an empty caption, so only
				// icons appear, with no counts.
				List<KeyValueVO> dropList = ConsumeUtility.getDropList(data.getShowDrop());
				int index = 0;
				foreach (KeyValueVO item in dropList)
				{
					// Drops beyond the prefab's slot count are not shown.
					if (index >= m_awardList.Count)
					{
						break;
					}
					// Slots are filled in drop order from index 0; any slots after the last drop
					// stay reset.
					ButtonHookWrapper subWrapper = m_awardList[index];
					UIUtility.hookLazyObjectWithWords(item.m_key, string.Empty, subWrapper);
					++index;
				}
			}		
		}
	}
}
