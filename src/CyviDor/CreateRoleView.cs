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

		public Vector3[] m_careerPointValues;

		public UIToggleButtonWrapperGroup m_careerAvatarSelectGroup;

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

		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
			m_careerDescriptTitle1Label.text = LanguageConfig.instance.getCommonString(287, new object[0]);
			m_careerDescriptTitle2Label.text = LanguageConfig.instance.getCommonString(353, new object[0]);
			m_careerPoint3Label.text = LanguageConfig.instance.getCommonString(752, new object[0]);
			int num = 0;
			int num2 = 0;
			ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(56);
			if (constConfig != null)
			{
				List<int> valueList = constConfig.getValueList();
				num = valueList.Count;
				int num3 = Mathf.CeilToInt(num / 3);
				m_careerPointValues = new Vector3[num3];
				int num4 = 0;
				num2 = 0;
				while (num2 < num)
				{
					m_careerPointValues[num4] = new Vector3(valueList[num2], valueList[num2 + 1], valueList[num2 + 2]);
					num4++;
					num2 += 3;
				}
			}
			ConstConfigData constConfig2 = ConfigDataManagerCenter.getConstConfig(21);
			int num5 = 6;
			if (constConfig2 != null)
			{
				num5 = constConfig2.getFirstIntValue();
			}
			num = num5 + 1;
			GameObject gameObject = null;
			RoleSelectItemView roleSelectItemView = null;
			num2 = 0;
			while (num2 < num)
			{
				if (num2 >= m_btnRoleSelectGroup.getChildrenCount())
				{
					gameObject = UIWrapperHelper.instance.clone(m_btnRoleSelectGroup.getChildWrapperByIndex(0).gameObject, m_btnRoleSelectGroup.gameObject);
					roleSelectItemView = gameObject.GetComponent<RoleSelectItemView>();
					m_btnRoleSelectGroup.addChildWrapper(roleSelectItemView);
				}
				else
				{
					roleSelectItemView = (m_btnRoleSelectGroup.getChildWrapperByIndex(num2) as RoleSelectItemView);
				}
				if (num2 >= m_btnRoleSelectGrid.getItemCount())
				{
					m_btnRoleSelectGrid.addItem(roleSelectItemView.gameObject);
				}
				num2++;
			}
			m_nameInput.characterLimit = 6;
		}
	}
}
