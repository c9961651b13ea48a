/*
 * Fills the role details panel: each attribute row shows the role's real PK value for the
 * attribute id taken from its object name, and the career row shows the career name and icon.
 * onInitWrapper must run before setDetails, since setDetails reads the attribute id stored as each
 * row's param.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.enm;

namespace CyviDor
{
	internal class RoleDetailsWrapper : UIWrapper
	{
		public List<TextFieldWrapper> m_attriList;

		public TextFieldWrapper m_careerTxt;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attriList, false, destroy, true);
			this.m_attriList = null;
			UIWrapperHelper.instance.dispose(this.m_careerTxt, false, destroy, true);
			this.m_careerTxt = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			foreach (TextFieldWrapper textFieldWrapper in this.m_attriList)
			{
				// Names are "attri" plus one separator character plus the id, e.g. "attri_12"
				// gives Substring(6) = "12"; a name in any other form makes int.Parse throw.
				string attrIdText = textFieldWrapper.name.Substring("attri".Length + 1);
				int attrId = int.Parse(attrIdText);
				textFieldWrapper.m_content.text = ConfigDataManagerCenter.getPkAttriName(attrId);
				textFieldWrapper.setParam(attrId);
			}
		}

		public void reset()
		{
		}

		public void setDetails()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			string norAttriColor = UIUtility.getNorAttriColor();
			foreach (TextFieldWrapper textFieldWrapper in this.m_attriList)
			{
				int key = (int)textFieldWrapper.getParam();
				int realPkAttr = roleData.getRealPkAttr((kPKAttr)key);
				textFieldWrapper.m_label.text = UIUtility.getCurAttrColorStr(realPkAttr);
			}
			string careerName = CareerDefine.getCareerName(roleData.getCareer());
			this.m_careerTxt.m_label.text = careerName;
			this.m_careerTxt.m_bgSP.spriteName = RoleData.getCareerIconStr(roleData.getCareer());
			int roleRankLevel = roleData.getRoleRankLevel();
			// Reads the rank config row for the role's rank level and derives a zero-based inner
			// index, e.g. inner level 1 gives 0.
			RoleRankConfigData roleRankConfigData = (RoleRankConfigData)ConfigDataManagerCenter.getInstance().getData(26, roleRankLevel);
			int rank = roleRankConfigData.getRank();
			int innerIndex = roleRankConfigData.getInnerLevel() - 1;
		}
	}
}
