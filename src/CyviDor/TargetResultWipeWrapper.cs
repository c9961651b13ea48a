/*
 * Plays back the results of a multi-round wipe one round at a time and lets the player repeat it.
 * setDetails copies the award list, sets round 1 and calls showRoundAward. That method shows
 * totals summed over the first m_round entries, advances m_round and restarts m_waitTween. The
 * tween's onFinished calls FinishTween, which reads the KeyValueVO stored in m_titleTxt's param
 * and shows the next round, until m_round exceeds the award count. Button clicks edit or send the
 * shared m_msg request, so onInitWrapper must run before reset or setDetails.
 */
namespace CyviDor
{
	using com.bridano.v2.character;
	using com.bridano.v2.copy;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class TargetResultWipeWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
		public List<ButtonHookWrapper> m_HeadList;

		public TextFieldWrapper m_attr33Txt;

		public TextFieldWrapper m_attr9Txt;

		public UILabelWrapper m_titleTxt;

		public ButtonHookWrapper m_targetHook;

		public UIImageButtonWrapper m_btnCheck;

		public UIImageButtonWrapper m_btnWipe;

		public UIImageButtonWrapper m_btnClose;

		public UIImageButtonWrapper m_btnBuyEnergy;

		public TextFieldWrapper m_energyTxt;

		/// <summary>
		/// A single request object, created in onInitWrapper and reused for every send; reset and
		/// the check button rewrite its fields in place.
		/// </summary>
		private MessageStartWipeCopyExRequest m_msg;

		public TweenPosition m_waitTween;

		public float m_waitSecs = 1f;

		/// <summary>
		/// One-based count of award entries folded into the display; showRoundAward reads the first
		/// m_round entries and then increments it.
		/// </summary>
		private int m_round;

		/// <summary>
		/// Private list refilled by setDetails rather than replaced, so later changes to the
		/// caller's list do not alter the rounds being played.
		/// </summary>
		private List<ClientWipeCopyInfoEx> m_awardList;

		public TargetResultWipeWrapper() : base()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_attr33Txt, false, destroy, true);
			this.m_attr33Txt = null;
			UIWrapperHelper.instance.dispose(this.m_attr9Txt, false, destroy, true);
			this.m_attr9Txt = null;
			UIWrapperHelper.instance.dispose(this.m_titleTxt, false, destroy, true);
			this.m_titleTxt = null;
			UIWrapperHelper.instance.dispose(this.m_targetHook, false, destroy, true);
			this.m_targetHook = null;
			UIWrapperHelper.instance.dispose(this.m_btnCheck, false, destroy, true);
			this.m_btnCheck = null;
			UIWrapperHelper.instance.dispose(this.m_attr9Txt, false, destroy, true);
			this.m_attr9Txt = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_btnWipe, false, destroy, true);
			this.m_btnWipe = null;
			UIWrapperHelper.instance.dispose(this.m_btnBuyEnergy, false, destroy, true);
			this.m_btnBuyEnergy = null;
			UIWrapperHelper.instance.dispose(this.m_energyTxt, false, destroy, true);
			this.m_energyTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_HeadList, false, destroy, true);
			this.m_HeadList = null;
		}

		/// <summary>
		/// A wipe param of 0 gives updateMyValue an int to cast before setDetails sets the real
		/// cost. The tween is disabled and rewound so nothing plays until showRoundAward starts it,
		/// and its onFinished callback drives each following round.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnWipe.addListener(this);
			this.m_btnBuyEnergy.addListener(this);
			this.m_btnClose.addListener(this);
			this.m_btnCheck.addListener(this);
			this.m_msg = new MessageStartWipeCopyExRequest();
			this.m_btnWipe.setParam(0);
			this.m_waitTween.duration = this.m_waitSecs;
			this.m_waitTween.enabled = false;
			this.m_waitTween.ResetToBeginning();
			EventDelegate.Add(this.m_waitTween.onFinished, new EventDelegate.Callback(this.FinishTween));
		}

		public void destoryAvatar()
		{
		}

		/// <summary>
		/// Clears head slots to the empty background, hides the check notice and returns the
		/// request to one wipe with no target item.
		/// </summary>
		public void reset()
		{
			foreach (ButtonHookWrapper buttonHookWrapper in this.m_HeadList)
			{
				buttonHookWrapper.reset();
				buttonHookWrapper.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(0);
			}
			this.m_btnWipe.setParam(0);
			this.m_btnCheck.m_noticeSP.hide();
			this.m_msg.wipecount = 1;
			this.m_msg.target_item_id = 0;
			this.m_msg.target_item_count = 0;
			this.m_targetHook.reset();
			this.m_btnWipe.show();
		}

		/// <summary>
		/// With 5 energy and a cost of 6 the wipe button is disabled and its label flashes; with 6
		/// or more it is enabled and its colour restored.
		/// </summary>
		public void updateMyValue()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = roleData.getLevel();
			RoleLevelConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData(25, level) as RoleLevelConfigData;
			int energy = roleData.getEnergy();
			int maxEnergy = levelConfig.getMaxEnergy();
			this.m_energyTxt.m_label.text = StringUtils.combine(energy.ToString(), new object[] { "/", maxEnergy.ToString() });
			int currentEnergy = roleData.getEnergy();
			int needEnergy = (int)this.m_btnWipe.getParam();
			this.m_btnWipe.m_userLabel.text = StringUtils.combine("x", needEnergy);
			if (currentEnergy < needEnergy)
			{
				this.m_btnWipe.isEnabled = false;
				this.m_btnWipe.m_userLabel.startErrorFlash();
				return;
			}
			this.m_btnWipe.isEnabled = true;
			this.m_btnWipe.m_userLabel.setOrignalColor();
		}

		/// <summary>
		/// The vo was stored in m_titleTxt's param by the previous showRoundAward, so the same
		/// target item carries into the next round.
		/// </summary>
		protected void FinishTween()
		{
			this.m_waitTween.enabled = false;
			KeyValueVO vo = (KeyValueVO)this.m_titleTxt.getParam();
			this.showRoundAward(ref vo);
		}

		private void showRoundAward(ref KeyValueVO vo)
		{
			// With an empty list, round 1 already exceeds 0, so nothing is shown and no tween
			// starts; after the last round this return ends the playback.
			if (this.m_round > this.m_awardList.Count)
			{
				return;
			}
			this.m_titleTxt.setParam(vo);
			this.m_titleTxt.text = LanguageConfig.instance.getCommonString(2033, new object[]
			{
				this.m_round
			});
			// Totals are cumulative: with three entries, round 2 sums entries 0 and 1 and round 3
			// sums all three, adding values that share an attribute key.
			Dictionary<int, int> attrTotals = new Dictionary<int, int>();
			for (int i = 0; i < this.m_round; i++)
			{
				ClientWipeCopyInfoEx wipeInfo = this.m_awardList[i];
				List<AttrKeyValue> vattr = wipeInfo.vattr;
				foreach (AttrKeyValue attr in vattr)
				{
					int count = 0;
					if (attrTotals.ContainsKey(attr.key))
					{
						count = attrTotals[attr.key];
					}
					attrTotals[attr.key] = count + attr.value;
				}
			}
			int attr33Value = 0;
			int attr9Value = 0;
			if (attrTotals.ContainsKey(33))
			{
				attr33Value = attrTotals[33];
			}
			if (attrTotals.ContainsKey(9))
			{
				attr9Value = attrTotals[9];
			}
			this.m_attr33Txt.m_label.text = StringUtils.combine("+", attr33Value);
			this.m_attr9Txt.m_label.text = StringUtils.combine("+", attr9Value);
			// remain is vo.m_rate minus the owned count of item vo.m_value, so a rate of 10 with 4
			// owned gives 6. At zero or below, the check button and its notice are hidden, remain
			// clamps to 0 and string 2127 replaces string 2020.
			int myCountBy = ConsumeUtility.getMyCountBy(vo.m_value, string.Empty);
			int targetCount = vo.m_rate;
			int remain = targetCount - myCountBy;
			if (remain <= 0)
			{
				this.m_btnCheck.hide();
				this.m_btnCheck.m_noticeSP.hide();
				remain = 0;
			}
			else
			{
				this.m_btnCheck.show();
			}
			string words = LanguageConfig.instance.getCommonString(2020, new object[]
			{
				remain
			});
			if (remain <= 0)
			{
				words = LanguageConfig.instance.getCommonString(2127, new object[0]);
			}
			UIUtility.hookLazyObjectWithWords(vo.m_value, words, this.m_targetHook);
			this.m_targetHook.setParam(vo.m_value);
			this.m_btnCheck.setParam(vo.m_value2);
			int headIndex = 0;
			// Only keys that pass isItemRange fill head slots, in the dictionary's enumeration
			// order, stopping when the slots run out.
			foreach (int itemId in attrTotals.Keys)
			{
				int itemCount = attrTotals[itemId];
				if (headIndex >= this.m_HeadList.Count)
				{
					break;
				}
				if (ItemConfigData.isItemRange(itemId))
				{
					ButtonHookWrapper buttonHookWrapper = this.m_HeadList[headIndex];
					buttonHookWrapper.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(itemId);
					UIUtility.hookLazyObjectWithWords(itemId, itemCount.ToString(), buttonHookWrapper);
					headIndex++;
				}
			}
			// Because of this increment, the next FinishTween shows one more entry; after the last
			// entry the tween plays once more and its finish reaches the early return.
			this.m_round++;
			this.m_waitTween.ResetToBeginning();
			this.m_waitTween.enabled = true;
			this.m_waitTween.PlayForward();
		}

		/// <summary>
		/// reset runs first so the request and head slots start clean; updateMyValue then reads the
		/// copy's needEnergy from the wipe button's param.
		/// </summary>
		public void setDetails(ref KeyValueVO vo, List<ClientWipeCopyInfoEx> awardList)
		{
			this.reset();
			int key = vo.m_key;
			this.m_msg.copyid = key;
			CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPY_TABLE, key) as CopyConfigData;
			this.m_round = 1;
			if (this.m_awardList == null)
			{
				this.m_awardList = new List<ClientWipeCopyInfoEx>();
			}
			else
			{
				this.m_awardList.Clear();
			}
			this.m_awardList.AddRange(awardList);
			this.showRoundAward(ref vo);
			int needEnergy = copyConfig.needEnergy();
			this.m_btnWipe.setParam(needEnergy);
			this.updateMyValue();
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnWipe))
			{
				wrapper.hide();
				ApplicationFacade.instance.SendNotification("WIPE_COPY_DO", this.m_msg);
				return;
			}
			if (wrapper.Equals(this.m_btnBuyEnergy))
			{
				ApplicationFacade.getInstance().SendNotification("TRY_BUY_ENERGY");
				return;
			}
			if (wrapper.Equals(this.m_btnClose))
			{
				GameFunction.hideMediator("WIPE_MEDIATOR");
				return;
			}
			if (wrapper.Equals(this.m_btnCheck))
			{
				// The notice sprite holds the toggle state: visible means a target is set, so
				// clicking again clears the target fields and restores one wipe.
				if (this.m_btnCheck.m_noticeSP.visible)
				{
					this.m_btnCheck.m_noticeSP.hide();
					this.m_msg.wipecount = 1;
					this.m_msg.target_item_id = 0;
					this.m_msg.target_item_count = 0;
					return;
				}
				// The target item id and count come from the params that showRoundAward set on
				// m_targetHook and m_btnCheck.
				this.m_btnCheck.m_noticeSP.show();
				int wipeCount = (int)this.m_btnCheck.getParam();
				int itemID = (int)this.m_targetHook.getParam();
				this.m_msg.wipecount = wipeCount;
				this.m_msg.wipecount = 0;
				this.m_msg.target_item_id = itemID;
				this.m_msg.target_item_count = wipeCount;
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
