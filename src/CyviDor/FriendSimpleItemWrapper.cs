/*
 * Renders one row of the simple friend picker with the friend's name, level, head, power and
 * online state, plus select and check buttons whose parameter is the friend info. setDetails fills
 * the row, then updateState sets visibility by open mode. In flower mode a friend already sent to
 * gets a marker label and loses both buttons, and in band mode a band id stored on m_bandYetTxt
 * hides the select button. setBandInfo lets a later reply set that band id, but only for the
 * friend this row holds.
 */
using System;
using com.bridano.v2.social;
using UnityEngine;

namespace CyviDor
{
	public class FriendSimpleItemWrapper : UIWrapper
	{
		public UIWrapper m_container;

		public UILabelWrapper m_nameLabel;

		public UILabelWrapper m_levelLabel;

		public UISpriteWrapper m_headSP;

		public UIImageButtonWrapper m_btnSelect;

		public UISpriteWrapper m_bgSp;

		public UILabelWrapper m_ziLabel;

		public AnimationNumberWrapper m_powerNumberWrapper;

		/// <summary>
		/// Friend shown by this row; setBandInfo treats null as no friend.
		/// </summary>
		[HideInInspector]
		public ClientFriendInfo m_friendInfo;

		/// <summary>
		/// Open mode, compared with FriendSimpleMediator.CAMPUS, FLOWER and BAND.
		/// </summary>
		[HideInInspector]
		public int m_openType;

		public UIImageButtonWrapper m_btnCheck;

		public UISpriteWrapper m_stateSP;

		public UILabelWrapper m_onlineTxt;

		public UILabelWrapper m_notOnlineTxt;

		public UILabelWrapper m_bandYetTxt;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_onlineTxt, false, destroy, true);
			this.m_onlineTxt = null;
			UIWrapperHelper.instance.dispose(this.m_notOnlineTxt, false, destroy, true);
			this.m_notOnlineTxt = null;
			UIWrapperHelper.instance.dispose(this.m_bandYetTxt, false, destroy, true);
			this.m_bandYetTxt = null;
			UIWrapperHelper.instance.dispose(this.m_powerNumberWrapper, false, destroy, true);
			this.m_powerNumberWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_nameLabel, false, destroy, true);
			this.m_nameLabel = null;
			UIWrapperHelper.instance.dispose(this.m_levelLabel, false, destroy, true);
			this.m_levelLabel = null;
			UIWrapperHelper.instance.dispose(this.m_btnSelect, false, destroy, true);
			this.m_btnSelect = null;
			UIWrapperHelper.instance.dispose(this.m_headSP, false, destroy, true);
			this.m_headSP = null;
			UIWrapperHelper.instance.dispose(this.m_bgSp, false, destroy, true);
			this.m_bgSp = null;
			UIWrapperHelper.instance.dispose(this.m_stateSP, false, destroy, true);
			this.m_stateSP = null;
			UIWrapperHelper.instance.dispose(this.m_btnCheck, false, destroy, true);
			this.m_btnCheck = null;
			UIWrapperHelper.instance.dispose(this.m_ziLabel, false, destroy, true);
			this.m_ziLabel = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
		}

		/// <summary>
		/// Online state sets select visibility first, and the mode checks afterwards may hide it
		/// again, so flower and band rules override online state. Example: an online friend already
		/// sent to in flower mode ends with select and check hidden and the marker shown. A friend
		/// status other than 1 disables select, and only setDetails enables it again. The online
		/// flag is stored on the select button's label parameter.
		/// </summary>
		public void updateState()
		{
			string nameIconSpriteName = RoleUtility.getNameIconSpriteName(this.m_friendInfo.charid);
			if (!nameIconSpriteName.Equals(string.Empty))
			{
				this.m_stateSP.spriteName = nameIconSpriteName;
				this.m_stateSP.show();
			}
			else
			{
				this.m_stateSP.hide();
			}
			ClientFriendInfo friend = AppCC.instance.friendController.getFriend(this.m_friendInfo.charid);
			if (friend.status != 1)
			{
				this.m_btnSelect.isEnabled = false;
			}
			bool isOnline = AppCC.instance.friendController.isCharOnLine(this.m_friendInfo.charid);
			this.m_btnSelect.m_imageLabel.setParam(isOnline);
			if (!isOnline)
			{
				UIUtility.grayColorUISprite(this.m_headSP);
				this.m_onlineTxt.hide();
				this.m_notOnlineTxt.show();
				if (this.m_openType == FriendSimpleMediator.CAMPUS)
				{
					this.m_btnSelect.hide();
				}
				else
				{
					this.m_btnSelect.show();
				}
			}
			else
			{
				UIUtility.recoverColorUISprite(this.m_headSP);
				this.m_onlineTxt.show();
				this.m_notOnlineTxt.hide();
				this.m_btnSelect.show();
			}
			this.m_btnCheck.show();
			this.m_ziLabel.hide();
			if (this.m_openType == FriendSimpleMediator.FLOWER)
			{
				if (AppCC.instance.friendController.isCharBeSend(this.m_friendInfo.charid))
				{
					this.m_ziLabel.show();
					this.m_btnSelect.hide();
					this.m_btnCheck.hide();
				}
			}
			else if (this.m_openType == FriendSimpleMediator.BAND)
			{
				// The band id is held as m_bandYetTxt's parameter; setDetails sets it to 0 and
				// setBandInfo sets it to the reply's value.
				int bandid = (int)this.m_bandYetTxt.getParam();
				this.updateBanInfo(bandid);
			}
		}

		/// <summary>
		/// Only positive ids change the row; zero or below leaves it as updateState left it.
		/// </summary>
		private void updateBanInfo(int bandid)
		{
			if (bandid > 0)
			{
				this.m_btnSelect.hide();
				this.m_bandYetTxt.show();
				this.m_bandYetTxt.text = LanguageConfig.instance.getCommonString(2341, new object[0]);
			}
		}

		/// <summary>
		/// Returns false for an empty row or for a reply about another friend; returns true once
		/// the band id is stored and applied.
		/// </summary>
		public bool setBandInfo(GetCharVO vo)
		{
			if (this.m_friendInfo == null)
			{
				return false;
			}
			if (vo.charId != this.m_friendInfo.charid)
			{
				return false;
			}
			this.m_bandYetTxt.setParam(vo.bandid);
			this.updateBanInfo(vo.bandid);
			return true;
		}

		/// <summary>
		/// The band label and parameter are reset on every call, so a reused row does not carry an
		/// earlier friend's band state. With showContainer false the content is hidden but
		/// m_friendInfo and m_openType keep their earlier values, and the index still sets the
		/// background alpha.
		/// </summary>
		public void setDetails(ClientFriendInfo data, int index, int openType, bool showContainer)
		{
			this.m_bandYetTxt.hide();
			this.m_bandYetTxt.setParam(0);
			if (showContainer)
			{
				this.m_container.show();
				this.m_openType = openType;
				this.m_friendInfo = data;
				this.m_nameLabel.text = GameFunction.getServerMergeName(data.rolename, data.charid, -1);
				this.m_levelLabel.text = LanguageConfig.instance.getCommonString(873, new object[]
				{
					data.level
				});
				this.m_headSP.spriteName = RoleData.getCareerHeadStr(data.modelid);
				this.m_powerNumberWrapper.setNum(data.power, data.power, 0f, 0f, null, null, false);
				this.m_btnCheck.setParam(this.m_friendInfo);
				this.m_btnSelect.setParam(this.m_friendInfo);
				this.m_btnSelect.isEnabled = true;
				this.updateState();
			}
			else
			{
				this.m_container.hide();
			}
			this.setBackImageAlpha(index);
		}

		/// <summary>
		/// Odd indexes make the background transparent and even ones leave alpha unchanged; index 3
		/// gets alpha 0, while index 4 keeps whatever alpha it already had.
		/// </summary>
		private void setBackImageAlpha(int index)
		{
			if (index % 2 != 0)
			{
				this.m_bgSp.localAlpha = 0f;
			}
		}
	}
}
