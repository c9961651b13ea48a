/*
 * Drives the daily sign-in panel. onInitWrapper binds one award cell per configured day and one
 * cumulative-reward button per threshold from the sign config. updateState then restyles
 * everything from the friend controller's sign info: it picks whether the sign or the catch-up
 * button shows, stores on that button the VIP level it needs, and turns the pager to the week
 * holding today or the catch-up day. Page changes flow through onUIPageControlWrapperPageChange
 * into showCurPage, which shows one page and its matching part sprite. Clicks are turned into
 * facade notifications, so signing and claiming are handled by whoever listens for them.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using UnityEngine;

	internal class SignDayWrapper : UIParamWrapper, IUIButtonWrapperEventListener, IUIPageControlWrapperEventListener, IButtonHookWrapperEventListenr
	{
		public UIWrapper m_leftContain;

		public UIWrapper m_rightContain;

		public List<UIImageButtonWrapper> m_actBtnList;

		public List<SignAwardItemWrapper> m_signList;

		public UIImageButtonWrapper m_btnClose;

		public UIImageButtonWrapper m_btnSign;

		public UIImageButtonWrapper m_btnResign;

		public UIPageControlWrapper m_pagebtn;

		public List<UIWrapper> m_pageList;

		public List<UISpriteWrapper> m_pagePartList;

		protected UIWrapper m_curPageWrapper;

		public TextFieldWrapper m_tottleTxt;

		private SignConfigData m_config;

		/// <summary>
		/// True while the catch-up button is showing, and updateState uses it to choose which week
		/// page to open. reset and the start of updateState clear it.
		/// </summary>
		private bool m_bResign;

		private int m_nResignDay;

		/// <summary>
		/// Releases each child wrapper through UIWrapperHelper and nulls the field, so this panel
		/// stops holding references to the children.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_curPageWrapper, false, destroy, true);
			this.m_curPageWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_pagebtn, false, destroy, true);
			this.m_pagebtn = null;
			UIWrapperHelper.instance.dispose(this.m_tottleTxt, false, destroy, true);
			this.m_tottleTxt = null;
			UIWrapperHelper.instance.dispose<UIWrapper>(this.m_pageList, false, destroy, true);
			this.m_pageList = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_pagePartList, false, destroy, true);
			this.m_pagePartList = null;
			UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_actBtnList, false, destroy, true);
			this.m_actBtnList = null;
			UIWrapperHelper.instance.dispose(this.m_tottleTxt, false, destroy, true);
			this.m_tottleTxt = null;
			UIWrapperHelper.instance.dispose<SignAwardItemWrapper>(this.m_signList, false, destroy, true);
			this.m_signList = null;
			UIWrapperHelper.instance.dispose(this.m_btnSign, false, destroy, true);
			this.m_btnSign = null;
			UIWrapperHelper.instance.dispose(this.m_btnResign, false, destroy, true);
			this.m_btnResign = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnSign.addListener(this);
			this.m_btnResign.addListener(this);
			// When the config is missing, the method returns before binding the day cells, the
			// cumulative buttons and the pager listener, so none of them react afterwards.
			this.m_config = (CDMC.instance.getData(0xcf, 1) as SignConfigData);
			if (this.m_config == null)
			{
				return;
			}
			// Binds one day cell per drop bag, in config order: cell i gets day i + 1. m_signList
			// must have at least as many entries as the config has bags, or the indexer throws.
			int dayIndex = 0;
			int count = this.m_config.getDropBagList().Count;
			while (dayIndex < count)
			{
				SignAwardItemWrapper signAwardItemWrapper = this.m_signList[dayIndex];
				signAwardItemWrapper.setDetails(dayIndex + 1);
				signAwardItemWrapper.addListener(this);
				// onClickHookWrapper checks for the "day" key before it reads the param as a day
				// number.
				signAwardItemWrapper.buttonKey = "day";
				dayIndex++;
			}
			// Pairs the cumulative buttons with risit entries by position. m_key is the signed-day
			// count needed, and it is shown after an x on the label. Buttons beyond the list's
			// length get no param.
			List<KeyValueVO> risitList = this.m_config.getRisitList();
			int risitIndex = 0;
			foreach (UIImageButtonWrapper actBtn in this.m_actBtnList)
			{
				if (risitIndex >= risitList.Count)
				{
					break;
				}
				KeyValueVO keyValueVO = risitList[risitIndex];
				actBtn.m_userLabel.text = StringUtils.combine("x", keyValueVO.m_key);
				actBtn.m_noticeSP.hide();
				actBtn.setParam(keyValueVO);
				actBtn.addListener(this);
				// updateState replaces "award" with "can", and onUIButtonWrapperClick only acts on
				// "can", so these buttons do nothing until updateState has run.
				actBtn.buttonKey = "award";
				risitIndex++;
			}
			this.m_pagebtn.addListener(this);
		}

		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("day"))
			{
				// The param is read as an int day and forwarded, so the award popup for that day
				// can be shown.
				int day = (int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("SHOW_SIGN_DAY_AWARD", day);
			}
		}

		/// <summary>
		/// Hides both action buttons and every page with its part sprite, ready for updateState and
		/// showCurPage to reveal the right ones. The pager itself stays visible.
		/// </summary>
		public void reset()
		{
			this.m_btnSign.hide();
			this.m_btnResign.hide();
			this.m_bResign = false;
			foreach (UIWrapper pageWrapper in this.m_pageList)
			{
				pageWrapper.hide();
			}
			foreach (UISpriteWrapper pagePartSprite in this.m_pagePartList)
			{
				pagePartSprite.hide();
			}
			this.m_pagebtn.show();
		}

		/// <summary>
		/// Maps a 1-based day to a 0-based week page in blocks of seven: days 1–7 give 0, 8–14 give
		/// 1 and 15–21 give 2. Anything else, including 0, negatives and 22 onward, gives 3.
		/// SignSingleWrapper also uses it to pick the day icon.
		/// </summary>
		public static int getCurDayPage(int curDay)
		{
			if (curDay >= 1 && curDay <= 7)
			{
				return 0;
			}
			if (curDay >= 8 && curDay <= 14)
			{
				return 1;
			}
			if (curDay >= 15 && curDay <= 21)
			{
				return 2;
			}
			return 3;
		}

		/// <summary>
		/// Sets catch-up mode. updateState clears the flag again, so it only matters for calls made
		/// before the next updateState.
		/// </summary>
		public void setBResign(int re)
		{
			this.m_nResignDay = re;
			this.m_bResign = true;
		}

		/// <summary>
		/// Applies the same week mapping as getCurDayPage to the catch-up day. For example, a
		/// catch-up day of 10 yields page 1.
		/// </summary>
		public int getResignDayPage()
		{
			int resignDay = AppCC.instance.friendController.getResignDay();
			int result;
			if (resignDay >= 1 && resignDay <= 7)
			{
				result = 0;
			}
			else if (resignDay >= 8 && resignDay <= 14)
			{
				result = 1;
			}
			else if (resignDay >= 15 && resignDay <= 21)
			{
				result = 2;
			}
			else
			{
				result = 3;
			}
			return result;
		}

		public void updateState()
		{
			com.bridano.v2.daily.MessageSignInDataNoti signInfo = AppCC.instance.friendController.getSignInfo();
			// Cells without a param are skipped. Every other cell gets setState with its int
			// param, its day number.
			foreach (SignAwardItemWrapper signItem in this.m_signList)
			{
				object dayParam = signItem.getParam();
				if (dayParam == null)
				{
					continue;
				}
				int param = (int)dayParam;
				signItem.setState(param);
			}
			// The total label shows how many day ids are in signedid.
			this.m_tottleTxt.m_label.text = LanguageConfig.instance.getCommonString(0x712, new object[]
			{
				signInfo.signedid.Count
			});
			foreach (UIImageButtonWrapper actBtn in this.m_actBtnList)
			{
				// Setting "can" here is what lets a click open the cumulative award popup.
				actBtn.buttonKey = "can";
				KeyValueVO keyValueVO = (KeyValueVO)actBtn.getParam();
				if (keyValueVO == null)
				{
					continue;
				}
				// There are three states. A key found in award_list shows the notice sprite and
				// hides the user wrapper. Otherwise the user wrapper appears once the signed count
				// reaches the key (7 signed days against a key of 7) and stays hidden below it.
				if (signInfo.award_list.Contains(keyValueVO.m_key))
				{
					actBtn.m_userWrapper.hide();
					actBtn.isEnabled = true;
					actBtn.m_noticeSP.show();
				}
				else
				{
					actBtn.m_noticeSP.hide();
					if (signInfo.signedid.Count >= keyValueVO.m_key)
					{
						actBtn.isEnabled = true;
						actBtn.m_userWrapper.show();
					}
					else
					{
						actBtn.isEnabled = true;
						actBtn.m_userWrapper.hide();
					}
				}
			}
			this.m_bResign = false;
			// When today is not among the signed ids, only the sign button shows. It carries the
			// VIP level today's entry needs, or 0 when getVipDate returns null, so every player
			// passes the level check on click.
			if (!signInfo.signedid.Contains(signInfo.curday))
			{
				this.m_btnSign.show();
				KeyValueVO vipDate = this.m_config.getVipDate(signInfo.curday);
				if (vipDate != null)
				{
					this.m_btnSign.setParam(vipDate.m_value);
				}
				else
				{
					this.m_btnSign.setParam(0);
				}
				this.m_btnResign.hide();
			}
			else
			{
				this.m_btnSign.hide();
				this.m_btnResign.hide();
				// With today signed, the catch-up button shows only while curday exceeds the
				// signed count. For example, curday 5 with 4 signed ids shows it.
				if (signInfo.curday > signInfo.signedid.Count)
				{
					this.m_bResign = true;
					this.m_btnResign.show();
					int resignDay = AppCC.instance.friendController.getResignDay();
					KeyValueVO resignVipDate = this.m_config.getVipDate(resignDay);
					if (resignVipDate != null)
					{
						this.m_btnResign.setParam(resignVipDate.m_value);
					}
					else
					{
						this.m_btnResign.setParam(0);
					}
					// A cost of 0 or less needs nothing, so the label param marks the catch-up as
					// affordable.
					int resignConsume = this.m_config.getResignConsume(signInfo.resigncount);
					if (resignConsume > 0)
					{
						// The first consume entry gives the cost item's key and amount. The
						// player's held count is compared with that amount to set the label param
						// to 0 (too few) or 1 (enough), and onUIButtonWrapperClick reads that
						// param.
						KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(resignConsume, 1);
						this.m_btnResign.m_userLabel.text = StringUtils.combine("x", comsumeListFirstVO.m_value);
						int myCountBy = ConsumeUtility.getMyCountBy(comsumeListFirstVO.m_key, string.Empty);
						if (myCountBy < comsumeListFirstVO.m_value)
						{
							this.m_btnResign.isEnabled = true;
							this.m_btnResign.m_userLabel.startErrorFlash();
							this.m_btnResign.m_userLabel.setParam(0);
						}
						else
						{
							this.m_btnResign.isEnabled = true;
							this.m_btnResign.m_userLabel.setOrignalColor();
							this.m_btnResign.m_userLabel.setParam(1);
						}
					}
					else
					{
						this.m_btnResign.m_userLabel.setParam(1);
					}
				}
			}
			int curDay = AppCC.instance.friendController.getCurDay();
			int weekPage = 0;
			// The pager opens on the catch-up day's week while the catch-up button shows, and on
			// today's week otherwise.
			if (this.m_bResign)
			{
				weekPage = this.getResignDayPage();
			}
			else
			{
				weekPage = SignDayWrapper.getCurDayPage(curDay);
			}
			// Pages are 1-based in the pager, hence weekPage + 1 against the 0-based week index.
			this.m_pagebtn.setMinPage(1);
			this.m_pagebtn.setMaxPage(this.m_pageList.Count);
			this.m_pagebtn.forceTurnPageTo(weekPage + 1, true);
		}

		public void onUIPageControlWrapperPageChange(UIPageControlWrapper wrapper, int currentPage)
		{
			this.m_pagebtn.getPageLabel().setText(currentPage.ToString(), false);
			this.showCurPage(currentPage);
		}

		/// <summary>
		/// page is 1-based: page 1 shows m_pageList[0] and m_pagePartList[0]. m_pagePartList needs
		/// at least as many entries as m_pageList. A page outside 1..Count hides every page.
		/// </summary>
		public void showCurPage(int page)
		{
			for (int i = 0; i < this.m_pageList.Count; i++)
			{
				UIWrapper pageWrapper = this.m_pageList[i];
				UISpriteWrapper pagePartSprite = this.m_pagePartList[i];
				int pageNumber = i + 1;
				if (pageNumber == page)
				{
					pageWrapper.show();
					pagePartSprite.show();
				}
				else
				{
					pageWrapper.hide();
					pagePartSprite.hide();
				}
			}
			// Both arrows are re-enabled first, then at most one is turned off: on page 4 of 4 the
			// right arrow, on page 1 the left.
			this.m_pagebtn.getLeftBtn().isEnabled = true;
			this.m_pagebtn.getRightBtn().isEnabled = true;
			if (page >= this.m_pagebtn.getMaxPage())
			{
				this.m_pagebtn.getRightBtn().isEnabled = false;
			}
			else if (page <= this.m_pagebtn.getMinPage())
			{
				this.m_pagebtn.getLeftBtn().isEnabled = false;
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnSign))
			{
				// The param is the VIP level set in updateState. A player below it gets the day's
				// award popup instead of signing. Otherwise the button hides at once and SIGN_DO
				// is sent.
				int needVip = (int)wrapper.getParam();
				int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
				if (vipLevel < needVip)
				{
					int curDay = AppCC.instance.friendController.getCurDay();
					ApplicationFacade.getInstance().SendNotification("SHOW_SIGN_DAY_AWARD", curDay);
				}
				else
				{
					wrapper.hide();
					ApplicationFacade.getInstance().SendNotification("SIGN_DO");
				}
			}
			else if (wrapper.Equals(this.m_btnResign))
			{
				// A label param of 0, set by updateState when the player holds too little of the
				// cost item, sends ASK_OPEN_VIP and skips the VIP check and the catch-up.
				int affordMark = (int)this.m_btnResign.m_userLabel.getParam();
				if (affordMark == 0)
				{
					ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
					return;
				}
				int needVip = (int)wrapper.getParam();
				int vipLevel2 = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
				if (vipLevel2 < needVip)
				{
					int resignDay = AppCC.instance.friendController.getResignDay();
					ApplicationFacade.getInstance().SendNotification("SHOW_SIGN_DAY_AWARD", resignDay);
				}
				else
				{
					wrapper.hide();
					ApplicationFacade.getInstance().SendNotification("RE_SIGN_DO");
				}
			}
			else if (wrapper.buttonKey.Equals("can"))
			{
				KeyValueVO keyValueVO = (KeyValueVO)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("SHOW_SIGN_TOTLE_AWARD", keyValueVO.m_key);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
