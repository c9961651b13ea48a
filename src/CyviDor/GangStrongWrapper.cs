/*
 * Panel that shows the player's summed gang role skill levels beside a suggested level. setDetails
 * reads the role data and two config tables by number and writes both values as text; reset and
 * onInitWrapper do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class GangStrongWrapper : UIWrapper
	{
		public UIImageButtonWrapper m_btnClose;
		public UIWrapper m_levCon;
		public TextFieldWrapper m_myLvTxt;
		public TextFieldWrapper m_suggestLvTxt;
	
		public GangStrongWrapper() {
		}

		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_levCon, false, destroy, true);
			m_levCon = null;
			UIWrapperHelper.instance.dispose(m_myLvTxt, false, destroy, true);
			m_myLvTxt = null;
			UIWrapperHelper.instance.dispose(m_suggestLvTxt, false, destroy, true);
			m_suggestLvTxt = null;
		}

		protected override void onInitWrapper() {
		}

		public void reset() {
		}

		public void setDetails() {
			RoleData role = AppCC.instance.myPlayerController.getRoleData();
			int lev = role.getLevel();

			Dictionary<int, BaseConfigData> configGang = ConfigDataManagerCenter.getInstance().getDataArray(148);
			int totleRoleLv = 0;
			// The foreach casts every entry in config 148 to GangRoleSkillConfigData. For example,
			// three entries at levels 2, 0 and 5 display "7".
			foreach (GangRoleSkillConfigData gangRole in configGang.Values) {
				int gangRoleLv =  role.getGangRoleSkillLv(gangRole.getId());
				totleRoleLv += gangRoleLv;
			}

			// The entry is looked up by the player's level. If it is not a
			// JianCeComputeConfigData, the as-cast yields null and the next line throws.
			JianCeComputeConfigData config = ConfigDataManagerCenter.getInstance().getData(
					193, lev) as JianCeComputeConfigData;
			int suggestLv = config.getGangSkillLevel();
			m_myLvTxt.m_content.text = totleRoleLv.ToString();
			m_suggestLvTxt.m_content.text = suggestLv.ToString();
		}
	}
}
