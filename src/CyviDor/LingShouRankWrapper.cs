/*
 * Previews the next rank of a lingshou. It builds a copy of the record one rank higher, compares
 * its attribute table with the current one, and lists the gain for each attribute that would rise.
 * Both hooks show the same level suffix, one with the current rank and one with the next; the
 * skill texts show the current and next-rank effects, and the rank-up button appears only when the
 * cost of the current rank is covered. Clicking the button sends RANK_LS_DO with the id stored on
 * it and closes the window mediator.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
	internal class LingShouRankWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public ButtonHookWrapper m_curHook;
		public ButtonHookWrapper m_nextHook;
		public UIImageButtonWrapper m_btnRankUp;
		public UILabelWrapper m_errorTxt;
		public List<TextFieldWrapper> m_attrList;
		public TextFieldWrapper m_curSkillTxt;
		public TextFieldWrapper m_nextSkillTxt;
		private List<int> m_typeList;
		public LingShouRankWrapper()
		{
		}

		/// <summary>
		/// Each child wrapper is disposed and its field set to null.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrList, false, destroy, true);
			this.m_attrList = null;
			UIWrapperHelper.instance.dispose(this.m_errorTxt, false, destroy, true);
			this.m_errorTxt = null;
			UIWrapperHelper.instance.dispose(this.m_curSkillTxt, false, destroy, true);
			this.m_curSkillTxt = null;
			UIWrapperHelper.instance.dispose(this.m_nextSkillTxt, false, destroy, true);
			this.m_nextSkillTxt = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_curHook, false, destroy, true);
			this.m_curHook = null;
			UIWrapperHelper.instance.dispose(this.m_nextHook, false, destroy, true);
			this.m_nextHook = null;
			UIWrapperHelper.instance.dispose(this.m_btnRankUp, false, destroy, true);
			this.m_btnRankUp = null;
		}

		protected override void onInitWrapperCreate()
		{
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnRankUp))
			{
				// The id comes from setParam in setDetails, so setDetails must have run before a
				// click can send a valid id.
				int lingShouId = (int)((IUIParamWrapper)wrapper).getParam();
				ApplicationFacade.getInstance().SendNotification("RANK_LS_DO", lingShouId);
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
			// This registration is what routes rank-up button clicks to onUIButtonWrapperClick.
			this.m_btnRankUp.addListener(this);
		}

		public void reset()
		{
			foreach (TextFieldWrapper attrField in this.m_attrList)
			{
				attrField.hide();
			}
		}

		public void setDetails(int selectid)
		{
			// Hides rows from any earlier call first, since only attributes that gain are shown
			// again.
			this.reset();
			ClientLingShouInfo lingShou = AppCC.instance.itemController.getLingShou(selectid);
			// A detached copy one rank higher, used only to work out the next-rank attribute
			// table.
			ClientLingShouInfo targetData = new ClientLingShouInfo();
			targetData.lingshou_id = lingShou.lingshou_id;
			targetData.rank = lingShou.rank + 1;
			targetData.level = lingShou.level;
			targetData.status = lingShou.status;
			LingShouConfigData lingShouConfigData = CDMC.instance.getData(237, selectid) as LingShouConfigData;
			Dictionary<int, int> lingShouAttrDic = AppCC.instance.itemController.getLingShouAttrDic(lingShou);
			Dictionary<int, int> nextRankAttrDic = AppCC.instance.itemController.getLingShouAttrDic(targetData);
			int skill = lingShouConfigData.getSkill();
			int rowIndex = 0;
			foreach (int attrKey in nextRankAttrDic.Keys)
			{
				int nextValue = nextRankAttrDic[attrKey];
				// An attribute missing at the current rank counts as 0, so a new attribute shows
				// its whole next-rank value as the gain.
				int curValue = 0;
				if (lingShouAttrDic.ContainsKey(attrKey))
				{
					curValue = lingShouAttrDic[attrKey];
				}
				int gain = nextValue - curValue;
				// Only increases get a row. For example, 100 now and 130 next shows "+30" beside
				// the attribute name.
				if (gain <= 0)
				{
				}
				else
				{
					// Rows fill in order, so m_attrList needs at least as many entries as there
					// are rising attributes.
					TextFieldWrapper textFieldWrapper = this.m_attrList[rowIndex];
					textFieldWrapper.m_SP.spriteName = "icon_pkAttr_" + attrKey;
					textFieldWrapper.m_label.text = string.Concat(new object[]
					{
						"+",
						gain
					});
					textFieldWrapper.m_content.text = ConfigDataManagerCenter.getPkAttriName(attrKey);
					textFieldWrapper.show();
					rowIndex++;
				}
			}
			UIUtility.hookLingShouData(lingShouConfigData.getId(), this.m_curHook);
			UIUtility.hookLingShouData(lingShouConfigData.getId(), this.m_nextHook);
			// The level suffix is the level minus one and is the same on both hooks, since the
			// copy keeps the level. At level 1 the suffix is cleared.
			int levelSuffix = lingShou.level - 1;
			if (levelSuffix > 0)
			{
				this.m_curHook.m_labelTxt.text = "+" + levelSuffix;
				this.m_nextHook.m_labelTxt.text = "+" + levelSuffix;
			}
			else
			{
				this.m_curHook.m_labelTxt.text = string.Empty;
				this.m_nextHook.m_labelTxt.text = string.Empty;
			}
			// The shown ranks are one below the stored ranks, so stored rank 1 shows 0 now and 1
			// next.
			int curRankShown = lingShou.rank - 1;
			int nextRankShown = targetData.rank - 1;
			this.m_curHook.m_Txt2.text = curRankShown.ToString();
			this.m_nextHook.m_Txt2.text = nextRankShown.ToString();
			string shouAttrStr = SkillAttriWrapper.getShouAttrStr(skill, lingShou.level, lingShou.rank, SkillAttriWrapper.NORMAL);
			this.m_curSkillTxt.m_label.text = LanguageConfig.instance.getCommonString(1935, new object[]
			{
				shouAttrStr
			});
			// The next-rank skill text uses RANK mode, while the current one uses NORMAL mode.
			shouAttrStr = SkillAttriWrapper.getShouAttrStr(skill, targetData.level, targetData.rank, SkillAttriWrapper.RANK);
			this.m_nextSkillTxt.m_label.text = LanguageConfig.instance.getCommonString(1935, new object[]
			{
				shouAttrStr
			});
			// The cost comes from the config for the current rank and is checked with
			// ConsumeUtility. If it is covered the button shows, otherwise the error text shows.
			LingShouRankConfigData lSRankConfigBy = ConfigDataManagerCenter.getLSRankConfigBy(selectid, lingShou.rank);
			if (ConsumeUtility.isConsumeSatisfy(lSRankConfigBy.getConsume()))
			{
				this.m_btnRankUp.show();
				this.m_errorTxt.hide();
			}
			else
			{
				this.m_btnRankUp.hide();
				this.m_errorTxt.show();
			}
			// The id stored here is the one the click handler sends with RANK_LS_DO.
			this.m_btnRankUp.setParam(lingShou.lingshou_id);
		}
	}
}
