// Project class (written from StarAwardMediator and the award view beside it, ExpeditionAwardView): the island star chest window.
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// Shows the award of one island star chest and whether it can be claimed.
	/// </summary>
	public class StarAwardView : UIWindowWrapper
	{
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnGet;
		public UISpriteWrapper m_getYetSP;
		public List<ButtonHookWrapper> m_awardList;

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

		/// <summary>
		/// The chest is the island's star award of that many stars (key: island bag, value: stars);
		/// its award is the drop of the task the award names.
		/// </summary>
		public void setDetails(KeyValueVO chest)
		{
			foreach (ButtonHookWrapper wrapper in m_awardList)
			{
				wrapper.reset();
			}
			m_getYetSP.hide();
			m_btnGet.hide();

			int state = AppCC.instance.copyController.getStarAwardState(chest.m_key, chest.m_value);
			if (state == IsLandBagConfigData.CAN_DRAW)
			{
				m_btnGet.isEnabled = true;
				m_btnGet.show();
			}
			else if (state == IsLandBagConfigData.HAS_DRAW)
			{
				m_getYetSP.show();
			}
			else
			{
				m_btnGet.isEnabled = false;
				m_btnGet.show();
			}

			IsLandBagConfigData bagData = ConfigDataManagerCenter.getInstance().getData(18, chest.m_key) as IsLandBagConfigData;
			foreach (KeyValueVO kv in bagData.getStarAwardList())
			{
				if (kv.m_key != chest.m_value)
				{
					continue;
				}
				TaskConfigData task = ConfigDataManagerCenter.getInstance().getData(53, kv.m_value) as TaskConfigData;
				List<KeyValueVO> dropList = ConsumeUtility.getDropList(task.getDropID());
				int index = 0;
				foreach (KeyValueVO item in dropList)
				{
					if (index >= m_awardList.Count)
					{
						break;
					}
					ButtonHookWrapper subWrapper = m_awardList[index];
					UIUtility.hookLazyObject(item.m_key, item.m_value, subWrapper);
					subWrapper.m_labelTxt.text = StringUtils.combine("X", item.m_value.ToString());
					subWrapper.show();
					++index;
				}
			}
		}
	}
}
