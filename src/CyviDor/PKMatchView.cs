/*
 * Shows the player's remaining fight count and point balance, with buttons that open rankings, the
 * shop or the fight list. The three button clicks arrive at onUIButtonWrapperClick, which either
 * sends a notification or shows a mediator. setLimit works out the remaining count from two
 * day-limit records. It stores the count both as display text and as the param of m_leftCountTxt,
 * and onTryFight later reads that param back, so setLimit has to run before onTryFight. onDispose
 * releases the child wrappers and clears their fields.
 */
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	internal class PKMatchView : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;

		public UIWrapper m_btnContainer;

		public UIImageButtonWrapper m_btnFightRank;

		public UIImageButtonWrapper m_btnShop;

		public UIImageButtonWrapper m_btnFight;

		public TextFieldWrapper m_leftCountTxt;

		public UIImageButtonWrapper m_btnAddCount;

		public TextFieldWrapper m_pkPointTxt;

		public TextFieldWrapper m_perHourTxt;

		protected bool m_bSystemList = true;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_btnContainer, false, destroy, true);
			m_btnContainer = null;
			UIWrapperHelper.instance.dispose(m_btnFightRank, false, destroy, true);
			m_btnFightRank = null;
			UIWrapperHelper.instance.dispose(m_btnShop, false, destroy, true);
			m_btnShop = null;
			UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy, true);
			m_leftCountTxt = null;
			UIWrapperHelper.instance.dispose(m_btnAddCount, false, destroy, true);
			m_btnAddCount = null;
			UIWrapperHelper.instance.dispose(m_pkPointTxt, false, destroy, true);
			m_pkPointTxt = null;
			UIWrapperHelper.instance.dispose(m_perHourTxt, false, destroy, true);
			m_perHourTxt = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			// Registering here is what routes clicks from these three buttons to
			// onUIButtonWrapperClick.
			m_btnFightRank.addListener(this);
			m_btnShop.addListener(this);
			m_btnFight.addListener(this);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Each branch compares the clicked wrapper with a stored button, and the first match
			// decides what opens. A click from any other wrapper falls through and does nothing.
			if (wrapper.Equals(m_btnFightRank))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_RANK", 99);
			}
			else if (wrapper.Equals(m_btnShop))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_D_SHOPBY", com.bridano.v2.shop.kShopType.kShoptType_PKMatch);
			}
			else if (wrapper.Equals(m_btnFight))
			{
				GameFunction.showMediator("PK_LIST_MEDIATOR");
			}
		}

		public void onTryFight(int charid)
		{
			// The count comes from the param that setLimit stored, not from the displayed text.
			// The cast expects that param to be a boxed int.
			int leftCount = (int)m_leftCountTxt.getParam();
			// With no fights left, a prompt built from common string 204 is shown and the fight
			// mediator is not opened.
			if (leftCount <= 0)
			{
				AppCC.instance.promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(204));
				return;
			}
			GameFunction.showMediator("PK_MATCH_FIGHT_MEDIATOR");
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void setLimit()
		{
			LimitInfo dayLimitInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo(13);
			LimitInfo extraLimitInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo(14);
			// The extra record's doneCount adds to the allowance rather than using it up. Example:
			// total 5, done 3, extra done 2 gives 5 - 3 + 2 = 4.
			int leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount + extraLimitInfo.doneCount;
			// A negative result is clamped to zero. Example: total 5, done 7, extra 0 gives -2,
			// which is shown as 0.
			if (leftCount < 0)
			{
				leftCount = 0;
			}
			m_leftCountTxt.m_content.text = leftCount.ToString();
			m_btnAddCount.show();
			// The add button keeps the extra-limit record as its param, while the text field keeps
			// the clamped count for onTryFight.
			m_btnAddCount.setParam(extraLimitInfo);
			m_leftCountTxt.setParam(leftCount);
		}

		public void updateMyPoint()
		{
			// The balance is looked up through ConsumeUtility with id 24 and written to m_label,
			// whereas setLimit writes its count to m_content.
			int myPoint = ConsumeUtility.getMyCountBy(24);
			m_pkPointTxt.m_label.text = myPoint.ToString();
		}

		public void updateMyGetPointPerHour(MessagePKMatchListNoti newHistList)
		{
		}
	}
}
