/*
 * Drives a window for giving flowers to a friend, showing the player's avatar and level, the
 * chosen friend's avatar, the flower count, a progress bar against a VIP-dependent maximum and the
 * remaining daily count. Button clicks leave the window as facade notifications instead of acting
 * directly. The protected m_charID, set through setCharInfo, is the state that setSelectBtnState
 * and setFlowerBtnState read, so setCharInfo must run before those refreshes or they use the
 * previous character. reset hides the action buttons and effects, and the later state methods show
 * them again.
 */
using CyviDor;
using com.bridano.v2.social;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	internal class FlowerView : UIWindowWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;

		public UIWrapper m_flowerContainer;

		public List<FlowerItemWrapper> m_flowerList;

		public UIWrapper m_numContainer;

		public TextFieldWrapper m_xiangQiTxt;

		public UILabelWrapper m_leftCountTxt;

		public UIProgressBarWrapper m_myMgPB;

		public UIEffectHookWrapper m_effect;

		public UIEffectHookWrapper m_effect2;

		public UIWrapper m_myAvatarCon;

		public UILabelWrapper m_nameMyTxt;

		public UISpriteWrapper m_avatarMy;

		public UILabelWrapper m_LvMyTxt;

		public UIWrapper m_FriAvatarCon;

		public UILabelWrapper m_nameFriTxt;

		public UISpriteWrapper m_avatarFri;

		public UILabelWrapper m_FriLvTxt;

		public UIImageButtonWrapper m_btnSelect;

		public UIImageButtonWrapper m_btnOneKey;

		public UIImageButtonWrapper m_btnReSelect;

		public UIImageButtonWrapper m_btnRank;

		/// <summary>
		/// Currently chosen friend; zero or below means none is chosen.
		/// </summary>
		protected int m_charID;

		/// <summary>
		/// Releases each child wrapper through the shared helper after the base disposal, passing
		/// on the destroy flag.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnRank, false, destroy, true);
			this.m_btnRank = null;
			UIWrapperHelper.instance.dispose(this.m_effect, false, destroy, true);
			this.m_effect = null;
			UIWrapperHelper.instance.dispose(this.m_effect2, false, destroy, true);
			this.m_effect2 = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_flowerContainer, false, destroy, true);
			this.m_flowerContainer = null;
			UIWrapperHelper.instance.dispose(this.m_numContainer, false, destroy, true);
			this.m_numContainer = null;
			UIWrapperHelper.instance.dispose(this.m_xiangQiTxt, false, destroy, true);
			this.m_xiangQiTxt = null;
			UIWrapperHelper.instance.dispose(this.m_leftCountTxt, false, destroy, true);
			this.m_leftCountTxt = null;
			UIWrapperHelper.instance.dispose(this.m_myMgPB, false, destroy, true);
			this.m_myMgPB = null;
			UIWrapperHelper.instance.dispose(this.m_FriAvatarCon, false, destroy, true);
			this.m_myAvatarCon = null;
			UIWrapperHelper.instance.dispose(this.m_nameFriTxt, false, destroy, true);
			this.m_nameMyTxt = null;
			UIWrapperHelper.instance.dispose(this.m_avatarFri, false, destroy, true);
			this.m_avatarFri = null;
			UIWrapperHelper.instance.dispose(this.m_btnSelect, false, destroy, true);
			this.m_btnSelect = null;
			UIWrapperHelper.instance.dispose(this.m_btnOneKey, false, destroy, true);
			this.m_btnOneKey = null;
			UIWrapperHelper.instance.dispose(this.m_btnReSelect, false, destroy, true);
			this.m_btnReSelect = null;
		}

		/// <summary>
		/// Only the four action buttons get this listener; m_btnClose is not registered here and
		/// has no branch in onUIButtonWrapperClick.
		/// </summary>
		protected override void onInitWrapper()
		{
			this.m_btnOneKey.addListener(this);
			this.m_btnReSelect.addListener(this);
			this.m_btnSelect.addListener(this);
			this.m_btnRank.addListener(this);
		}

		/// <summary>
		/// Scans the friend list in order and sends the first friend for whom isCharBeSend is
		/// false; an empty list shows prompt 831, and a list where every friend returns true shows
		/// prompt 1528, with nothing sent in either case.
		/// </summary>
		private void tryOneKey()
		{
			List<ClientFriendInfo> friendListBy = ApplicationControllerCenter.instance.friendController.getFriendListBy(kTargetStatusType.enmTargetStatusType_Friend);
			if (friendListBy.Count == 0)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(831, new object[0]), true, PromptDefine.AudioStyle.Common);
				return;
			}
			// Zero is the not-found marker tested below; with friends A (already sent) and B (not
			// sent), the loop skips A and stops at B.
			int charid = 0;
			foreach (ClientFriendInfo clientFriendInfo in friendListBy)
			{
				if (!AppCC.instance.friendController.isCharBeSend(clientFriendInfo.charid))
				{
					charid = clientFriendInfo.charid;
					break;
				}
			}
			if (charid == 0)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1528, new object[0]), true, PromptDefine.AudioStyle.Common);
				return;
			}
			ApplicationFacade.getInstance().SendNotification("ONE_KEY_SELECT_FLOWER_FRIEND", charid);
		}

		/// <summary>
		/// Select and reselect both open the simple friend picker in flower mode; rank opens the
		/// rank view with argument 10 and then hides the flower mediator.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnSelect) || wrapper.Equals(this.m_btnReSelect))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_SIMPLE_FRIEND", FriendSimpleMediator.FLOWER);
			}
			else if (wrapper.Equals(this.m_btnOneKey))
			{
				this.tryOneKey();
			}
			else if (wrapper.Equals(this.m_btnRank))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_RANK", 10);
				GameFunction.hideMediator("FLOWER_MEDIATOR");
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		/// <summary>
		/// After this no action button is visible until setSelectBtnState or setCharDeitalsInfo
		/// runs.
		/// </summary>
		public void reset()
		{
			this.m_flowerList.ForEach(delegate(FlowerItemWrapper item)
			{
				item.reset();
			});
			this.m_btnOneKey.hide();
			this.m_btnReSelect.hide();
			this.m_btnSelect.hide();
			this.m_effect.hide();
			this.m_effect2.hide();
		}

		public void setCharInfo(int charid)
		{
			this.m_charID = charid;
		}

		public void setMyAvatar()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerController.getRoleData();
			this.m_nameMyTxt.text = roleData.getName();
			this.m_LvMyTxt.text = LanguageConfig.instance.getCommonString(873, new object[]
			{
				roleData.getLevel()
			});
			this.m_avatarMy.spriteName = RoleData.getCareerHeadStr(roleData.getCareer());
			this.m_avatarMy.snap();
		}

		/// <summary>
		/// Select and one-key are shown with reselect hidden both for a positive m_charID that
		/// isCharBeSend reports as sent and for m_charID at or below zero; only a positive id not
		/// yet sent to shows reselect alone. Example: m_charID 0 fails the first test on the id and
		/// lands in the second branch whatever isCharBeSend returns.
		/// </summary>
		private void setSelectBtnState()
		{
			if (AppCC.instance.friendController.isCharBeSend(this.m_charID) && this.m_charID > 0)
			{
				this.m_btnSelect.show();
				this.m_btnOneKey.show();
				this.m_btnReSelect.hide();
			}
			else if (this.m_charID <= 0)
			{
				this.m_btnSelect.show();
				this.m_btnOneKey.show();
				this.m_btnReSelect.hide();
			}
			else
			{
				this.m_btnSelect.hide();
				this.m_btnOneKey.hide();
				this.m_btnReSelect.show();
			}
		}

		/// <summary>
		/// The role is looked up by the argument, but button state comes from m_charID, so both
		/// should name the same character. With no role found, it shows placeholder name 1523,
		/// hides the avatar, clears the level and shows select and one-key.
		/// </summary>
		public void setCharDeitalsInfo(int charid)
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().roleDataApplicationController().getFirstRole(charid, 0);
			if (roleData == null)
			{
				this.m_nameFriTxt.text = LanguageConfig.instance.getCommonString(1523, new object[0]);
				this.m_btnSelect.show();
				this.m_btnOneKey.show();
				this.m_btnReSelect.hide();
				this.m_avatarFri.hide();
				this.m_FriLvTxt.text = string.Empty;
				return;
			}
			this.setSelectBtnState();
			this.m_nameFriTxt.text = roleData.getName();
			this.m_avatarFri.spriteName = RoleData.getCareerHeadStr(roleData.getCareer());
			this.m_avatarFri.snap();
			this.m_avatarFri.show();
			this.m_FriLvTxt.text = LanguageConfig.instance.getCommonString(873, new object[]
			{
				roleData.getLevel()
			});
		}

		/// <summary>
		/// The bar spans 0 to the VIP table maximum for the player's VIP level; a count of 30 with
		/// a maximum of 50 sets value 30 and the label "30/50".
		/// </summary>
		public void updateNumValue()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			this.m_xiangQiTxt.m_label.text = roleData.getFlowerCount().ToString();
			int myCountBy = ConsumeUtility.getMyCountBy(100, string.Empty);
			VipConfigData vipConfigData = ConfigDataManagerCenter.getInstance().getData(56, AppCC.instance.myPlayerController.getRoleData().getVipLevel()) as VipConfigData;
			int maxMagicValue = vipConfigData.getMaxMagicValue();
			this.m_myMgPB.setValue((long)myCountBy, 0L, (long)maxMagicValue, false);
			this.m_myMgPB.setLableText(StringUtils.combine(myCountBy.ToString(), new object[]
			{
				"/",
				maxMagicValue.ToString()
			}));
		}

		/// <summary>
		/// Remaining uses are total minus done for limit type 10, clamped at zero; total 5 with
		/// done 7 gives -2, which is shown as 0.
		/// </summary>
		public void updateLimit()
		{
			LimitInfo dayLimitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo(10);
			int leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
			if (leftCount < 0)
			{
				leftCount = 0;
			}
			this.m_leftCountTxt.text = LanguageConfig.instance.getCommonString(1524, new object[]
			{
				leftCount
			});
		}

		/// <summary>
		/// Pushes m_charID to every flower item and then refreshes the action buttons from the same
		/// id.
		/// </summary>
		public void setFlowerBtnState()
		{
			this.m_flowerList.ForEach(delegate(FlowerItemWrapper item)
			{
				item.setDetails(this.m_charID);
			});
			this.setSelectBtnState();
		}
	}
}
