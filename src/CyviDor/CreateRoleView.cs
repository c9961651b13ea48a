/*
 * Builds the role create and select screen: it takes the career point bars from configuration,
 * makes sure there are enough role rows, and limits the length of typed names. onInitWrapperCreate
 * reads the CAREER_POINTS constant into Vector3 triples in m_careerPointValues. It then makes the
 * role select toggle group and its scroll grid each hold MAX_ROLE_CREATE plus one rows, cloning
 * the group's first child as a template when rows are short. onDispose hands every wrapper field
 * to UIWrapperHelper and clears each reference.
 */
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	internal class CreateRoleView : UIWindowWrapper
	{
		public UIWrapper m_createWrapper;

		public UIWrapper m_selectWrapper;

		public UIWrapper m_createConfirmWrapper;

		public UIWrapper m_deleteConfirmWrapper;

		public UITextInputWrapper m_nameInput;

		public UIImageButtonWrapper m_btnCreateOk;

		public UIImageButtonWrapper m_btnCreateCancel;

		public UIImageButtonWrapper m_btnCreateTry;

		public UIImageButtonWrapper m_btnRandom;

		public UIImageButtonWrapper m_btnLogin;

		public UIImageButtonWrapper m_btnBackServer;

		public UIImageButtonWrapper m_btnDeleteOk;

		public UIImageButtonWrapper m_btnDeleteCancel;

		public UIImageButtonWrapper m_btnGotoSelect;

		public UISpriteWrapper m_careerTitleSprite;

		public UISpriteWrapper m_careerIconSprite;

		public UISpriteWrapper m_careerConfirmImageSprite;

		public UILabelWrapper m_careerDescriptTitle1Label;

		public UILabelWrapper m_careerDescriptTitle2Label;

		public UILabelWrapper m_careerDescript0Label;

		public UILabelWrapper m_careerDescript1Label;

		public UILabelWrapper m_careerDescript2Label;

		public UIToggleButtonWrapperGroup m_btnRoleCreateGroup;

		public UIToggleButtonWrapperGroup m_btnRoleSelectGroup;

		public UIScrollItemGridWrapper m_btnRoleSelectGrid;

		public UIScrollViewWrapper m_selectScrollView;

		public UIWrapper m_careerDescriptContainer;

		public UITextInputWrapper m_deleteInput;

		public UIAnimationHookWrapper m_btnLoginEffect;

		public UIAnimationHookWrapper m_btnCreateEffect;

		public UITweenerWrapper m_btnRoleSelectTweener;

		public UILabelWrapper m_careerPoint3Label;

		public UISpriteWrapper m_careerPoint3Fore;

		public UISpriteWrapper m_careerPoint3Back;

		/// <summary>
		/// One entry per three CAREER_POINTS values, built in onInitWrapperCreate; it stays null
		/// when that constant is not configured.
		/// </summary>
		public Vector3[] m_careerPointValues;

		public UIToggleButtonWrapperGroup m_careerAvatarSelectGroup;

		/// <summary>
		/// Calls the base first, then passes each wrapper to UIWrapperHelper with the same flags
		/// and nulls the field, so later code cannot reach a disposed wrapper through this view.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_createWrapper, false, destroy, true);
			m_createWrapper = null;
			UIWrapperHelper.instance.dispose(m_selectWrapper, false, destroy, true);
			m_selectWrapper = null;
			UIWrapperHelper.instance.dispose(m_createConfirmWrapper, false, destroy, true);
			m_createConfirmWrapper = null;
			UIWrapperHelper.instance.dispose(m_deleteConfirmWrapper, false, destroy, true);
			m_deleteConfirmWrapper = null;
			UIWrapperHelper.instance.dispose(m_nameInput, false, destroy, true);
			m_nameInput = null;
			UIWrapperHelper.instance.dispose(m_btnCreateOk, false, destroy, true);
			m_btnCreateOk = null;
			UIWrapperHelper.instance.dispose(m_btnCreateCancel, false, destroy, true);
			m_btnCreateCancel = null;
			UIWrapperHelper.instance.dispose(m_btnCreateTry, false, destroy, true);
			m_btnCreateTry = null;
			UIWrapperHelper.instance.dispose(m_btnRandom, false, destroy, true);
			m_btnRandom = null;
			UIWrapperHelper.instance.dispose(m_btnLogin, false, destroy, true);
			m_btnLogin = null;
			UIWrapperHelper.instance.dispose(m_btnBackServer, false, destroy, true);
			m_btnBackServer = null;
			UIWrapperHelper.instance.dispose(m_btnDeleteOk, false, destroy, true);
			m_btnDeleteOk = null;
			UIWrapperHelper.instance.dispose(m_btnDeleteCancel, false, destroy, true);
			m_btnDeleteCancel = null;
			UIWrapperHelper.instance.dispose(m_btnGotoSelect, false, destroy, true);
			m_btnGotoSelect = null;
			UIWrapperHelper.instance.dispose(m_careerTitleSprite, false, destroy, true);
			m_careerTitleSprite = null;
			UIWrapperHelper.instance.dispose(m_careerIconSprite, false, destroy, true);
			m_careerIconSprite = null;
			UIWrapperHelper.instance.dispose(m_careerConfirmImageSprite, false, destroy, true);
			m_careerConfirmImageSprite = null;
			UIWrapperHelper.instance.dispose(m_careerDescriptTitle1Label, false, destroy, true);
			m_careerDescriptTitle1Label = null;
			UIWrapperHelper.instance.dispose(m_careerDescriptTitle2Label, false, destroy, true);
			m_careerDescriptTitle2Label = null;
			UIWrapperHelper.instance.dispose(m_careerDescript0Label, false, destroy, true);
			m_careerDescript0Label = null;
			UIWrapperHelper.instance.dispose(m_careerDescript1Label, false, destroy, true);
			m_careerDescript1Label = null;
			UIWrapperHelper.instance.dispose(m_careerDescript2Label, false, destroy, true);
			m_careerDescript2Label = null;
			UIWrapperHelper.instance.dispose(m_btnRoleCreateGroup, false, destroy, true);
			m_btnRoleCreateGroup = null;
			UIWrapperHelper.instance.dispose(m_btnRoleSelectGroup, false, destroy, true);
			m_btnRoleSelectGroup = null;
			UIWrapperHelper.instance.dispose(m_btnRoleSelectGrid, false, destroy, true);
			m_btnRoleSelectGrid = null;
			UIWrapperHelper.instance.dispose(m_selectScrollView, false, destroy, true);
			m_selectScrollView = null;
			UIWrapperHelper.instance.dispose(m_careerDescriptContainer, false, destroy, true);
			m_careerDescriptContainer = null;
			UIWrapperHelper.instance.dispose(m_deleteInput, false, destroy, true);
			m_deleteInput = null;
			UIWrapperHelper.instance.dispose(m_btnLoginEffect, false, destroy, true);
			m_btnLoginEffect = null;
			UIWrapperHelper.instance.dispose(m_btnCreateEffect, false, destroy, true);
			m_btnCreateEffect = null;
			UIWrapperHelper.instance.dispose(m_btnRoleSelectTweener, false, destroy, true);
			m_btnRoleSelectTweener = null;
			UIWrapperHelper.instance.dispose(m_careerPoint3Label, false, destroy, true);
			m_careerPoint3Label = null;
			UIWrapperHelper.instance.dispose(m_careerPoint3Fore, false, destroy, true);
			m_careerPoint3Fore = null;
			UIWrapperHelper.instance.dispose(m_careerPoint3Back, false, destroy, true);
			m_careerPoint3Back = null;
			UIWrapperHelper.instance.dispose(m_careerAvatarSelectGroup, false, destroy, true);
			m_careerAvatarSelectGroup = null;
		}

		/// <summary>
		/// Runs after the wrappers exist, so the labels, group and grid used below must already be
		/// assigned.
		/// </summary>
		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
			// The three caption labels take fixed texts from the shared language table.
			m_careerDescriptTitle1Label.text = LanguageConfig.instance.getCommonString(287, new object[0]);
			m_careerDescriptTitle2Label.text = LanguageConfig.instance.getCommonString(353, new object[0]);
			m_careerPoint3Label.text = LanguageConfig.instance.getCommonString(752, new object[0]);
			// count and index are reused by both loops below, so each loop resets index before it
			// starts.
			int count = 0;
			int index = 0;
			ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.CAREER_POINTS);
			if (constConfig != null)
			{
				// The values are read as consecutive triples, so the list is expected to hold a
				// multiple of three entries.
				List<int> valueList = constConfig.getValueList();
				count = valueList.Count;
				// count / 3 is integer division done before CeilToInt, so nine values give three
				// points.
				int pointCount = Mathf.CeilToInt(count / 3);
				m_careerPointValues = new Vector3[pointCount];
				int pointIndex = 0;
				index = 0;
				// With nine values, index takes 0, 3 and 6, and each pass packs values index to
				// index+2 into x, y and z of the next point.
				while (index < count)
				{
					m_careerPointValues[pointIndex] = new Vector3(valueList[index], valueList[index + 1], valueList[index + 2]);
					pointIndex++;
					index += 3;
				}
			}
			ConstConfigData maxCharConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.MAX_ROLE_CREATE);
			// Falls back to 6 when MAX_ROLE_CREATE is not configured.
			int maxSelectCharCount = 6;
			if (maxCharConfig != null)
			{
				maxSelectCharCount = maxCharConfig.getFirstIntValue();
			}
			// One row more than the configured maximum, so the default of 6 gives 7 rows.
			count = maxSelectCharCount + 1;
			GameObject rowObject = null;
			RoleSelectItemView roleSelectItemView = null;
			index = 0;
			while (index < count)
			{
				// Rows missing from the group are cloned from its first child, so the prefab must
				// have at least one row; existing rows are reused by index.
				if (index >= m_btnRoleSelectGroup.getChildrenCount())
				{
					rowObject = UIWrapperHelper.instance.clone(m_btnRoleSelectGroup.getChildWrapperByIndex(0).gameObject, m_btnRoleSelectGroup.gameObject);
					roleSelectItemView = rowObject.GetComponent<RoleSelectItemView>();
					m_btnRoleSelectGroup.addChildWrapper(roleSelectItemView);
				}
				else
				{
					roleSelectItemView = (m_btnRoleSelectGroup.getChildWrapperByIndex(index) as RoleSelectItemView);
				}
				// The grid only receives rows it does not already hold, so running this again does
				// not add duplicates.
				if (index >= m_btnRoleSelectGrid.getItemCount())
				{
					m_btnRoleSelectGrid.addItem(roleSelectItemView.gameObject);
				}
				index++;
			}
			// Typed role names are cut off at six characters.
			m_nameInput.characterLimit = 6;
		}
	}
}
