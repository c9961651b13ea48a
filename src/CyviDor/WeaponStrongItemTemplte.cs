/*
 * Fills one row of a weapon strengthening list: it keeps the weapons whose template's first buff
 * matches a given buff type and writes them into the row's fixed button slots in order. The row
 * label takes the name and icon of the matching buff.
 */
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
		/// Weapons without a template, without a first buff, or with a different buff type are
		/// skipped without using a slot.
		/// </summary>
		public void setDetails(int buffType , List<WeaponConfigData> list)
		{
			m_buffTxt.setParam(buffType);
			var index = 0;
			for (var i = 0; i < list.Count; i++) {
				var weaponConfig = list[i];
				// Stops once every button is filled, so extra matches are dropped; slots past the
				// last match are left as they were.
				if (index >= m_bagList.Count) {
					break;
				}

				// Each pass reads the buff entry (key 49) that the current weapon's template (key 246)
				// lists first.
				var templeteConfig = ConfigDataManagerCenter.getInstance().getData(246 , weaponConfig.getTemplete()) as WeaponTempleteConfigData;
				var buffConfig = templeteConfig == null ? null : ConfigDataManagerCenter.getInstance().getData(49 , templeteConfig.getFirstBuff()) as WeaponBuffConfigData;
				if (buffConfig == null) {
					continue;
				}

				if (buffConfig.getBuffType() != buffType) {
					continue;
				}

				var item = m_bagList[index];
				item.m_labelTxt.setParam(weaponConfig.getId());
				item.m_selectFilter.hide();
				// The quality sprite name joins "quality-" and the weapon's quality value.
				item.m_SP.spriteName = StringUtils.combine("quality-" , weaponConfig.getQuality());
				UIUtility.hookLazyObjectWithWords(weaponConfig.getId() , string.Empty , item);

				// Rewritten on every match, so the label ends up with the last matching buff's
				// name and icon; with no match, only the type parameter set above changes.
				m_buffTxt.m_label.text = buffConfig.getName();
				m_buffTxt.m_SP.spriteName = StringUtils.combine("weapon-buff" , buffConfig.getIcon());

				index ++;
			}
		}
	}
}
