// Project class (written from StarAwardMediator and the award view it extends, ExpeditionAwardView): the island star chest window.

namespace CyviDor
{
	/// <summary>
	/// Shows the award of one island star chest and whether it can be claimed, in the award window's parts.
	/// </summary>
	public class StarAwardView : ExpeditionAwardView
	{
		/// <summary>
		/// The chest is the island's star award of that many stars (key: island bag, value: stars);
		/// its award is the drop of the task the award names.
		/// </summary>
		public void setDetails(KeyValueVO chest)
		{
			reset();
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
				if (kv.m_key == chest.m_value)
				{
					TaskConfigData task = ConfigDataManagerCenter.getInstance().getData(53, kv.m_value) as TaskConfigData;
					showDrops(task.getDropID());
				}
			}
		}
	}
}
