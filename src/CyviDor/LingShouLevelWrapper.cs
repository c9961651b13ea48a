/*
 * Shows what a lingshou gained from its last level. It builds a copy of the record one level
 * lower, asks the item controller for the attribute tables of both, and fills one row for each
 * attribute that rose, showing the old and new values. It also writes the colored name with its
 * "+N" suffix for both levels, and the skill text for each. setDetails shows only the rows it
 * fills and never hides any, so callers run reset first to clear rows left from an earlier fill.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
	internal class LingShouLevelWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public TextFieldWrapper m_levelNameTxt;
		public TextFieldWrapper m_curHook;
		public TextFieldWrapper m_nextHook;
		public UIImageButtonWrapper m_btnLevelUp;
		public List<TextFieldWrapper> m_attrList;
		private List<int> m_typeList;
		public LingShouLevelWrapper()
		{
		}

		/// <summary>
		/// Each child wrapper is disposed through UIWrapperHelper and its field nulled, so the
		/// disposed widgets are no longer referenced.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_levelNameTxt, false, destroy, true);
			this.m_levelNameTxt = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrList, false, destroy, true);
			this.m_attrList = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_curHook, false, destroy, true);
			this.m_curHook = null;
			UIWrapperHelper.instance.dispose(this.m_nextHook, false, destroy, true);
			this.m_nextHook = null;
			UIWrapperHelper.instance.dispose(this.m_btnLevelUp, false, destroy, true);
			this.m_btnLevelUp = null;
		}

		protected override void onInitWrapperCreate()
		{
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// m_btnLevelUp is the only button this class registers (in onInitWrapper), and its
			// click just closes the window mediator.
			if (wrapper.Equals(this.m_btnLevelUp))
			{
				GameFunction.hideMediator("LING_SHOU_WINDOW_MEDIATOR");
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			// This registration is what routes m_btnLevelUp clicks to onUIButtonWrapperClick.
			this.m_btnLevelUp.addListener(this);
		}

		public void reset()
		{
			// Hides every row so that setDetails can show only the rows it fills. m_attrList must
			// not be null here, and onDispose sets it to null.
			foreach (TextFieldWrapper attrTxt in this.m_attrList)
			{
				attrTxt.hide();
			}
		}

		public void setDetails(int selectid)
		{
			ClientLingShouInfo lingShou = AppCC.instance.itemController.getLingShou(selectid);
			// A detached copy one level below the current one; for example, level 3 gives a copy
			// at level 2. It is never stored, only passed to getLingShouAttrDic so the two tables
			// can be compared.
			ClientLingShouInfo targetData = new ClientLingShouInfo();
			targetData.lingshou_id = lingShou.lingshou_id;
			targetData.rank = lingShou.rank;
			targetData.level = lingShou.level - 1;
			targetData.status = lingShou.status;
			LingShouLvConfigData lowerLvConfig = ConfigDataManagerCenter.getLSLvConfigBy(lingShou.lingshou_id, targetData.level);
			LingShouLvConfigData curLvConfig = ConfigDataManagerCenter.getLSLvConfigBy(lingShou.lingshou_id, lingShou.level);
			// Copies the lower level's item list into equip_infos with keys 0, 1, 2 and so on, so
			// the lower-level attribute table counts those items.
			for (int i = 0; i < lowerLvConfig.getItemList().Count; i++)
			{
				AttrKeyValue item = new AttrKeyValue
				{
					key = i,
					value = lowerLvConfig.getItemList()[i]
				};
				targetData.equip_infos.Add(item);
			}
			LingShouConfigData lingShouConfigData = CDMC.instance.getData(237, selectid) as LingShouConfigData;
			Dictionary<int, int> curAttrDic = AppCC.instance.itemController.getLingShouAttrDic(lingShou);
			Dictionary<int, int> lowerAttrDic = AppCC.instance.itemController.getLingShouAttrDic(targetData);
			int rowIndex = 0;
			foreach (int attrID in curAttrDic.Keys)
			{
				int curValue = curAttrDic[attrID];
				// An attribute missing at the lower level counts as 0, so a newly gained attribute
				// shows as rising from 0 to its current value.
				int lowerValue = 0;
				if (lowerAttrDic.ContainsKey(attrID))
				{
					lowerValue = lowerAttrDic[attrID];
				}
				int growth = curValue - lowerValue;
				// Attributes that are unchanged or lower get no row. For example, 100 before and
				// 120 now gives growth 20 and a row showing 100 and 120.
				if (growth <= 0)
				{
				}
				else
				{
					// Rows fill in order, so m_attrList needs at least as many entries as there
					// are attributes that grew, or this index throws.
					TextFieldWrapper textFieldWrapper = this.m_attrList[rowIndex];
					textFieldWrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(attrID);
					textFieldWrapper.m_SP.spriteName = "icon_pkAttr_" + attrID;
					textFieldWrapper.m_content.text = lowerValue.ToString();
					textFieldWrapper.m_content2.text = curValue.ToString();
					textFieldWrapper.show();
					rowIndex++;
				}
			}
			int skill = lingShouConfigData.getSkill();
			string color = lowerLvConfig.getColor();
			// The name suffix is the level minus one, so for the lower copy it is the current
			// level minus two. At current level 3 the lower name gets "+1" and the current one
			// "+2"; at level 1 neither gets a suffix, since the values are -1 and 0.
			int levelSuffix = targetData.level - 1;
			string levelName = lingShouConfigData.getName();
			if (levelSuffix > 0)
			{
				levelName = levelName + "+" + levelSuffix;
			}
			this.m_levelNameTxt.m_label.text = ConfigDataUtility.getColorText(levelName, color);
			color = curLvConfig.getColor();
			levelSuffix = lingShou.level - 1;
			levelName = lingShouConfigData.getName();
			if (levelSuffix > 0)
			{
				levelName = levelName + "+" + levelSuffix;
			}
			this.m_levelNameTxt.m_content.text = ConfigDataUtility.getColorText(levelName, color);
			// The lower level's skill text uses NORMAL mode and the current one uses LEVEL mode;
			// both go through the same common string template.
			string shouAttrStr = SkillAttriWrapper.getShouAttrStr(skill, targetData.level, targetData.rank, SkillAttriWrapper.NORMAL);
			this.m_curHook.m_label.text = LanguageConfig.instance.getCommonString(1935, new object[]
			{
				shouAttrStr
			});
			shouAttrStr = SkillAttriWrapper.getShouAttrStr(skill, lingShou.level, lingShou.rank, SkillAttriWrapper.LEVEL);
			this.m_nextHook.m_label.text = LanguageConfig.instance.getCommonString(1935, new object[]
			{
				shouAttrStr
			});
			// Tags the level-up button with the lingshou id.
			this.m_btnLevelUp.setParam(lingShou.lingshou_id);
		}
	}
}
