using System.Collections.Generic;

namespace CyviDor
{
	public class WeaponStrongItemTemplte : UIWrapper
	{
		public TextFieldWrapper m_buffTxt;
		
		public List<ButtonHookWrapper> m_bagList;

		protected override void onInitWrapper()
		{
		}
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(m_buffTxt , false , destroy , true);
			m_buffTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_bagList , false , destroy , true);
			m_bagList = null;
		}
		
		/// <summary>
		/// Fills the bag slots with weapons of the given upgrade type in list order, stopping once
		/// every slot is used; weapons past that are not shown.
		/// </summary>
		public void setDetails(int buffType , List<WeaponConfigData> list)
		{
			m_buffTxt.setParam(buffType);
			var index = 0;
			for (var i = 0; i < list.Count; i++) {
				var wd = list[i];
				if (index >= m_bagList.Count) {
					break;
				}

				// Every pass reads the same config entry, keys 49 and 0, whatever weapon is
				// current.
				var wbd = ConfigDataManagerCenter.getInstance().getData(49 , 0) as WeaponBuffConfigData;
				if (wbd == null) {
					continue;
				}

				if (wbd.getBuffType() != buffType) {
					continue;
				}

				var item = m_bagList[index];
				item.m_labelTxt.setParam(wd.getId());
				item.m_selectFilter.hide();
				item.m_SP.spriteName = StringUtils.combine("quality-" , wd.getQuality());
				UIUtility.hookLazyObjectWithWords(wd.getId() , string.Empty , item);

				// The header label and icon are rewritten for each match, so the last shown weapon
				// decides them.
				m_buffTxt.m_label.text = wbd.getName();
				m_buffTxt.m_SP.spriteName = StringUtils.combine("weapon-buff" , wbd.getIcon());

				index ++;
			}
		}
	}
}
