/*
 * Renders one friend as a button row. setDetails stores the character id as the button parameter
 * and fills in the name, name icon, online look and new-message marker. updateOnlineState and
 * refreshNewMsg read that parameter back, so they can refresh the row later, but only after
 * setDetails has set it.
 */
using System;
using CyviDor;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	internal class FriendItemWrapper : UIImageButtonWrapper
	{
		public UISpriteWrapper m_headBgMC;

		public UISpriteWrapper m_headMC;

		public UILabelWrapper m_nameTxt;

		public UILabelWrapper m_onlineTxt;

		public UISpriteWrapper m_msgSP;

		public UISpriteWrapper m_stateSP;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_stateSP, false, destroy, true);
			this.m_stateSP = null;
			UIWrapperHelper.instance.dispose(this.m_headBgMC, false, destroy, true);
			this.m_headBgMC = null;
			UIWrapperHelper.instance.dispose(this.m_headMC, false, destroy, true);
			this.m_headMC = null;
			UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
			this.m_nameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_onlineTxt, false, destroy, true);
			this.m_onlineTxt = null;
			UIWrapperHelper.instance.dispose(this.m_msgSP, false, destroy, true);
			this.m_msgSP = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			base.enableDefaultScale = false;
		}

		/// <summary>
		/// A state above zero counts as online and gives a light name colour, a green label with
		/// string 173 and normal head colours; zero or below greys the head and its background and
		/// uses string 174. The career head comes from m_value2 of the person data, and with no
		/// person data for the id nothing changes.
		/// </summary>
		public void updateOnlineState(int state)
		{
			int charid = (int)base.getParam();
			KeyValueVO personData = ApplicationControllerCenter.getInstance().friendController.getPersonData(charid);
			if (personData == null)
			{
				return;
			}
			this.m_headMC.spriteName = RoleData.getCareerHeadStr(personData.m_value2);
			if (state > 0)
			{
				this.m_nameTxt.color = ConfigDataUtility.getTextRGBColor(252f, 239f, 220f);
				this.m_onlineTxt.color = ConfigDataUtility.getTextRGBColor(82f, 223f, 73f);
				this.m_onlineTxt.text = LanguageConfig.instance.getCommonString(173, new object[0]);
				UIUtility.recoverColorUISprite(this.m_headMC);
				UIUtility.recoverColorUISprite(this.m_headBgMC);
			}
			else
			{
				this.m_nameTxt.color = ConfigDataUtility.getTextRGBColor(169f, 144f, 114f);
				this.m_onlineTxt.color = ConfigDataUtility.getTextRGBColor(169f, 144f, 114f);
				this.m_onlineTxt.text = LanguageConfig.instance.getCommonString(174, new object[0]);
				UIUtility.grayColorUISprite(this.m_headMC);
				UIUtility.grayColorUISprite(this.m_headBgMC);
			}
		}

		/// <summary>
		/// Shows the marker while the friend controller reports an unread private chat from this
		/// row's character; a row with no marker sprite is left alone.
		/// </summary>
		public void refreshNewMsg()
		{
			if (this.m_msgSP == null)
			{
				return;
			}
			int charID = (int)base.getParam();
			if (AppCC.instance.friendController.charHasNewPrivateChatMsg(charID))
			{
				this.m_msgSP.show();
			}
			else
			{
				this.m_msgSP.hide();
			}
		}

		/// <summary>
		/// The name is built from the person data's m_param and m_key; an empty name-icon sprite
		/// name hides the state icon. isCharOnLine is mapped to 1 or 0 before it is passed to
		/// updateOnlineState.
		/// </summary>
		public void setDetails(int charid)
		{
			KeyValueVO personData = ApplicationControllerCenter.getInstance().friendController.getPersonData(charid);
			base.setParam(charid);
			string serverMergeName = GameFunction.getServerMergeName(personData.m_param, personData.m_key, -1);
			this.m_nameTxt.text = serverMergeName;
			string nameIconSpriteName = RoleUtility.getNameIconSpriteName(charid);
			if (!nameIconSpriteName.Equals(string.Empty))
			{
				if (this.m_stateSP == null && DebugInfo.DEBUG)
				{
					Debug.LogError("null");
				}
				this.m_stateSP.spriteName = nameIconSpriteName;
				this.m_stateSP.show();
			}
			else
			{
				this.m_stateSP.hide();
			}
			if (ApplicationControllerCenter.getInstance().friendController.isCharOnLine(charid))
			{
				this.updateOnlineState(1);
			}
			else
			{
				this.updateOnlineState(0);
			}
			this.refreshNewMsg();
		}
	}
}
