/*
 * Fills a copy-end result window from a MessageCopyEndNoti. setDetails is the entry point. It
 * calls reset to hide every section, then looks up the copy's CopyConfigData. A successful result
 * goes to setDayResult or setActiveResult, and a failed one only plays tween queue 3 of
 * "DayResultPF". Each setter shows its own containers, fills its widgets and ends by starting a
 * tween queue on that prefab.
 */
using com.bridano.v2.character;
using com.bridano.v2.copy;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class DayResultView : UIWindowWrapper
	{
		public UIImageButtonWrapper m_btnClose;
		public UIWrapper m_winContainer;
		public UIWrapper m_dayCon;
		public TextFieldWrapper m_nameTxt;
		public TextFieldWrapper m_topTxt;
		public CountDownWrapper m_scoreTxt;
		/// <summary>
		/// Slots for the rewards in endNoti.vattr, filled in list order by setDayResult; its Count
		/// caps how many rewards can be shown.
		/// </summary>
		public System.Collections.Generic.List<ButtonHookWrapper> m_awardHookList;
		public ButtonHookWrapper m_topAwardTxt;
		public UISpriteWrapper m_labelFailTxt;
		public UISpriteWrapper m_endSP;
		public UIWrapper m_activeCon;
		public CountDownWrapper m_scoreActiveTxt;
		public UIWrapper m_floorCon;
		public AnimationNumberWrapper m_curFloor;
		public UIWrapper m_meterCon;
		public AnimationNumberWrapper m_curMeter;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_dayCon, false, destroy, true);
			this.m_dayCon = null;
			UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
			this.m_nameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_topTxt, false, destroy, true);
			this.m_topTxt = null;
			UIWrapperHelper.instance.dispose(this.m_scoreTxt, false, destroy, true);
			this.m_scoreTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_awardHookList, false, destroy, true);
			this.m_awardHookList = null;
			UIWrapperHelper.instance.dispose(this.m_topAwardTxt, false, destroy, true);
			this.m_topAwardTxt = null;
			UIWrapperHelper.instance.dispose(this.m_labelFailTxt, false, destroy, true);
			this.m_labelFailTxt = null;
			UIWrapperHelper.instance.dispose(this.m_endSP, false, destroy, true);
			this.m_endSP = null;
			UIWrapperHelper.instance.dispose(this.m_floorCon, false, destroy, true);
			this.m_floorCon = null;
			UIWrapperHelper.instance.dispose(this.m_floorCon, false, destroy, true);
			this.m_floorCon = null;
			UIWrapperHelper.instance.dispose(this.m_curFloor, false, destroy, true);
			this.m_curFloor = null;
			UIWrapperHelper.instance.dispose(this.m_meterCon, false, destroy, true);
			this.m_meterCon = null;
			UIWrapperHelper.instance.dispose(this.m_curMeter, false, destroy, true);
			this.m_curMeter = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_winContainer, false, destroy, true);
			this.m_winContainer = null;
			UIWrapperHelper.instance.dispose(this.m_activeCon, false, destroy, true);
			this.m_activeCon = null;
			UIWrapperHelper.instance.dispose(this.m_scoreActiveTxt, false, destroy, true);
			this.m_scoreActiveTxt = null;
		}
		protected override void onInitWrapper()
		{
		}
		/// <summary>
		/// Hides every section so a new result starts blank. Each award hook is also reset so
		/// rewards from an earlier result do not linger.
		/// </summary>
		public void reset()
		{
			this.m_floorCon.hide();
			this.m_meterCon.hide();
			this.m_activeCon.hide();
			this.m_dayCon.hide();
			this.m_winContainer.hide();
			this.m_topTxt.hide();
			foreach (ButtonHookWrapper hook in this.m_awardHookList)
			{
				hook.hide();
				hook.reset();
			}
			this.m_topAwardTxt.hide();
			this.m_endSP.hide();
			this.m_btnClose.hide();
			this.m_labelFailTxt.hide();
		}
		/// <summary>
		/// Shows the timed layout for copy types 30 and 31. The time is split by 100: for time
		/// 1234, setCountDownMC gets 12 and setSubSecs gets 34.
		/// </summary>
		private void setActiveResult(MessageCopyEndNoti endNoti)
		{
			this.m_activeCon.show();
			int time = endNoti.time;
			int wholeUnits = time / 100;
			int hundredths = time - wholeUnits * 100;
			this.m_scoreActiveTxt.setCountDownMC(wholeUnits);
			this.m_scoreActiveTxt.setSubSecs(hundredths);
			CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, endNoti.copyid) as CopyConfigData;
			// Both layouts show endNoti.floorid, as the floor for type 30 and as the meter value
			// for type 31; any other type shows neither container.
			if (copyConfigData.getCopyType() == 30)
			{
				this.m_floorCon.show();
				this.m_curFloor.setNum(endNoti.floorid, endNoti.floorid, 0f, 0f, null, null, false);
			}
			else if (copyConfigData.getCopyType() == 31)
			{
				this.m_meterCon.show();
				this.m_curMeter.setNum(endNoti.floorid, endNoti.floorid, 0f, 0f, null, null, false);
			}
			UITweenerWrapperManager.instance.playTweenerQueue("DayResultPF", 2, null, false, null, null, false, false);
		}
		/// <summary>
		/// Shows the day layout: copy title and name, reward hooks, the optional top award, and a
		/// score countdown set straight from endNoti.time without the split used by
		/// setActiveResult.
		/// </summary>
		private void setDayResult(MessageCopyEndNoti endNoti)
		{
			CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, endNoti.copyid) as CopyConfigData;
			this.m_nameTxt.m_content.text = copyConfigData.getTitle();
			this.m_nameTxt.m_content2.text = copyConfigData.getCopyName();
			this.m_dayCon.show();
			if (endNoti.vattr.Count > 0)
			{
				int hookIndex = 0;
				// Rewards beyond the hook list are dropped: with five entries in vattr and three
				// hooks, only the first three are hooked and shown.
				foreach (AttrKeyValue award in endNoti.vattr)
				{
					if (hookIndex >= this.m_awardHookList.Count)
					{
						break;
					}
					ButtonHookWrapper buttonHookWrapper = this.m_awardHookList[hookIndex];
					UIUtility.hookLazyObject(award.key, award.value, buttonHookWrapper, false);
					buttonHookWrapper.show();
					hookIndex++;
				}
			}
			// The top award needs both a non-empty ballStarAttr and the ballstar flag; only its
			// first entry is shown, and this case plays tween queue 4 instead of 2.
			if (endNoti.ballStarAttr.Count > 0 && endNoti.ballstar)
			{
				this.m_topAwardTxt.show();
				UIUtility.hookLazyObject(endNoti.ballStarAttr[0].key, endNoti.ballStarAttr[0].value, this.m_topAwardTxt, false);
				this.m_topTxt.show();
				UITweenerWrapperManager.instance.playTweenerQueue("DayResultPF", 4, null, false, null, null, false, false);
			}
			else
			{
				this.m_topTxt.hide();
				UITweenerWrapperManager.instance.playTweenerQueue("DayResultPF", 2, null, false, null, null, false, false);
			}
			// For copy types 4, 3 and 21 the top text keeps the visibility chosen above; a copy
			// that reached this method only through the const config list has its top text hidden.
			if (copyConfigData.getCopyType() == 4 || copyConfigData.getCopyType() == 3 || copyConfigData.getCopyType() == 21)
			{
				int time = endNoti.time;
				this.m_scoreTxt.setCountDownMC(time);
			}
			else
			{
				int time = endNoti.time;
				this.m_scoreTxt.setCountDownMC(time);
				this.m_topTxt.hide();
			}
		}
		/// <summary>
		/// A positive sucess value picks a layout; zero or a negative value counts as failure.
		/// </summary>
		public void setDetails(MessageCopyEndNoti endNoti)
		{
			this.reset();
			int sucess = endNoti.sucess;
			this.m_btnClose.setParam(endNoti.copyid);
			CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, endNoti.copyid) as CopyConfigData;
			if (sucess > 0)
			{
				// The day layout wins when the copy id is listed in const config 39 or the copy
				// type is 4, 3 or 21, so listed copies of other types use it too.
				bool useDayLayout = false;
				ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(39);
				if (constConfig.getValueList().Contains(endNoti.copyid))
				{
					useDayLayout = true;
				}
				else if (copyConfigData.getCopyType() == 4 || copyConfigData.getCopyType() == 3 || copyConfigData.getCopyType() == 21)
				{
					useDayLayout = true;
				}
				if (useDayLayout)
				{
					this.setDayResult(endNoti);
					return;
				}
				// A successful copy of any other type keeps the hidden state left by reset, and no
				// tween queue is played.
				if (copyConfigData.getCopyType() == 30 || copyConfigData.getCopyType() == 31)
				{
					this.setActiveResult(endNoti);
					return;
				}
			}
			else
			{
				UITweenerWrapperManager.instance.playTweenerQueue("DayResultPF", 3, null, false, null, null, false, false);
			}
		}
	}
}
