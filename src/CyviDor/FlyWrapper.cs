/*
 * Runs a card-flip round. A server message (MessageZhuanYunInfoNoti) gives one result per card,
 * and the panel counts results equal to 1 as hits. It then offers gain, free-flip or gold-flip
 * buttons. setDetails is the entry point. With isRotate false it shows results at once through
 * setCardResult. With isRotate true it plays tween queue "FlyPF" in two stages: the onRotateBack
 * completion reveals sprites through setCardRealSp, then onRotateEnd calls setCardResult. The
 * latest message is kept as m_btnGain's parameter so updateShow can redraw it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public class FlyWrapper : UIWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener
	{
		public UIWrapper m_cardContain;
		/// <summary>
		/// m_cardList, m_rotateList and m_rotateBgList are parallel by index. The loops index the
		/// tween lists with card indices, so those lists need at least as many entries as
		/// m_cardList.
		/// </summary>
		public List<TextFieldWrapper> m_cardList;
		public UIWrapper m_awardCon;
		public TextFieldWrapper m_attr30Txt;
		public TextFieldWrapper m_attr33Txt;
		public UIWrapper m_sCon;
		public List<UISpriteWrapper> m_sCountList;
		public List<UIEffectHookWrapper> m_effectList;
		public List<TweenScale> m_rotateList;
		public List<TweenScale> m_rotateBgList;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnStart;
		public UIImageButtonWrapper m_btnGain;
		public UIImageButtonWrapper m_btnFree;
		public UIImageButtonWrapper m_btnGold;
		public UIImageButtonWrapper m_btnCenterGain;
		public TextFieldWrapper m_leftCountTxt;
		public TextFieldWrapper m_freeCountTxt;
		public UIHookWrapper talkNpcHookSp;
		/// <summary>
		/// Holds the per-card results in card order, copied from msg.zy_infos.
		/// </summary>
		private List<int> m_resultList;
		/// <summary>
		/// Copied from the message's flee_count. The gold cost config is looked up at this count
		/// plus one.
		/// </summary>
		private int m_flee_count;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_freeCountTxt, false, destroy, true);
			m_freeCountTxt = null;
			UIWrapperHelper.instance.dispose(m_btnCenterGain, false, destroy, true);
			m_btnCenterGain = null;
			UIWrapperHelper.instance.dispose(m_btnStart, false, destroy, true);
			m_btnStart = null;
			UIWrapperHelper.instance.dispose(m_sCon, false, destroy, true);
			m_sCon = null;
			UIWrapperHelper.instance.dispose(talkNpcHookSp, false, destroy, true);
			talkNpcHookSp = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_sCountList, false, destroy, true);
			m_sCountList = null;
			UIWrapperHelper.instance.dispose<TweenScale>(this.m_rotateList, false, destroy, true);
			m_rotateList = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_cardList, false, destroy, true);
			m_cardList = null;
			UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(this.m_effectList, false, destroy, true);
			m_effectList = null;
			UIWrapperHelper.instance.dispose(m_attr33Txt, false, destroy, true);
			m_attr33Txt = null;
			UIWrapperHelper.instance.dispose(m_attr30Txt, false, destroy, true);
			m_attr30Txt = null;
			UIWrapperHelper.instance.dispose(m_awardCon, false, destroy, true);
			m_awardCon = null;
			UIWrapperHelper.instance.dispose(m_cardContain, false, destroy, true);
			m_cardContain = null;
			UIWrapperHelper.instance.dispose(m_btnGain, false, destroy, true);
			m_btnGain = null;
			UIWrapperHelper.instance.dispose(m_btnFree, false, destroy, true);
			m_btnFree = null;
			UIWrapperHelper.instance.dispose(m_btnGold, false, destroy, true);
			m_btnGold = null;
			UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy, true);
			m_leftCountTxt = null;
		}
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_resultList = new List<int>();
			this.m_btnGain.addListener(this);
			this.m_btnCenterGain.addListener(this);
			this.m_btnStart.addListener(this);
			this.m_btnFree.addListener(this);
			this.m_btnGold.addListener(this);
		}
		public void reset()
		{
			// Turns every card face down with param 0 and stops both tweens at their start. It
			// also restores label scale 1 and content scale 0.
			for (int i = 0; i < this.m_cardList.Count; i++)
			{
				TextFieldWrapper card = this.m_cardList[i];
				card.m_SP.hide();
				card.m_bgSP.show();
				// Param 0 marks a non-hit, so the next rotate flips this card.
				card.setParam(0);
				card.m_content2.hide();
				TweenScale tweenScale = this.m_rotateList[i];
				tweenScale.ResetToBeginning();
				tweenScale.enabled = false;
				TweenScale bgTweenScale = this.m_rotateBgList[i];
				bgTweenScale.ResetToBeginning();
				bgTweenScale.enabled = false;
				card.m_label.scaleX = 1f;
				card.m_content.scaleX = 0f;
			}
			// Leaves all buttons hidden, so each caller must show the ones it needs.
			this.hideAllBtn();
			this.m_resultList.Clear();
			this.m_awardCon.show();
			this.m_attr30Txt.m_label.text = LanguageConfig.instance.getCommonString(2238, new object[]
			{
				0
			});
			this.m_attr33Txt.m_label.text = LanguageConfig.instance.getCommonString(2239, new object[]
			{
				0
			});
			this.m_flee_count = 0;
			this.m_sCon.hide();
			string path = ResourcePath.getUINpcTalkPath("5");
			this.talkNpcHookSp.setHookData(path, "5", 1);
			this.talkNpcHookSp.show();
		}
		private void hideAllBtn()
		{
			// Hides and re-enables all five action buttons. Showing them again is left to
			// setCardResult and setDetails.
			this.m_btnGold.hide();
			this.m_btnFree.hide();
			this.m_btnStart.hide();
			this.m_btnGain.hide();
			this.m_btnCenterGain.hide();
			this.m_btnGold.isEnabled = true;
			this.m_btnFree.isEnabled = true;
			this.m_btnStart.isEnabled = true;
			this.m_btnGain.isEnabled = true;
			this.m_btnCenterGain.isEnabled = true;
		}
		public void setLimit()
		{
			LimitInfo roundLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GetZhuanYunAward);
			// Remaining count is total minus done. For example, total 3 and done 1 shows 2.
			int roundsLeft = roundLimit.totleCount - roundLimit.doneCount;
			this.m_leftCountTxt.m_content.text = roundsLeft.ToString();
			LimitInfo freeLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FreeZhuanYunCount);
			int freeLeft = freeLimit.totleCount - freeLimit.doneCount;
			this.m_freeCountTxt.m_content.text = freeLeft.ToString();
		}
		public void updateShow()
		{
			// Needs setDetails to have run first, since this reads the message that setDetails
			// stores on m_btnGain.
			com.bridano.v2.gang.MessageZhuanYunInfoNoti msg = (com.bridano.v2.gang.MessageZhuanYunInfoNoti)this.m_btnGain.getParam();
			this.setDetails(msg, false);
		}
		public void setDetails(com.bridano.v2.gang.MessageZhuanYunInfoNoti msg, bool isRotate)
		{
			this.setLimit();
			this.m_resultList.Clear();
			this.m_resultList.AddRange(msg.zy_infos);
			this.m_flee_count = msg.flee_count;
			this.m_btnGain.setParam(msg);
			// A finished round clears the board, and the start button is offered only while rounds
			// remain today.
			if (msg.set_over)
			{
				this.reset();
				LimitInfo roundLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GetZhuanYunAward);
				int roundsLeft = roundLimit.totleCount - roundLimit.doneCount;
				if (roundsLeft > 0)
				{
					this.m_btnStart.show();
				}
			}
			else if (!isRotate)
			{
				this.setCardResult();
			}
			else
			{
				UITweenerWrapperManager.instance.playTweenerQueue("FlyPF", 2, null, false, this, "onRotateBack", false, false);
				for (int i = 0; i < this.m_cardList.Count; i++)
				{
					TextFieldWrapper card = this.m_cardList[i];
					int cardResult = (int)card.getParam();
					// Cards whose param is 1, the hits from the previous reveal, stay face up.
					// Only the other cards replay both flip tweens.
					if (cardResult != 1)
					{
						TweenScale tweenScale = this.m_rotateList[i];
						tweenScale.ResetToBeginning();
						tweenScale.enabled = true;
						tweenScale.PlayForward();
						TweenScale bgTweenScale = this.m_rotateBgList[i];
						bgTweenScale.ResetToBeginning();
						bgTweenScale.enabled = true;
						bgTweenScale.PlayForward();
					}
				}
			}
		}
		/// <summary>
		/// Runs between the two tween stages. It reveals each card's sprite "f" plus its result
		/// (result 3 gives "f3") and stores the result as the param, without scoring.
		/// </summary>
		private void setCardRealSp()
		{
			for (int i = 0; i < this.m_cardList.Count; i++)
			{
				TextFieldWrapper card = this.m_cardList[i];
				int cardResult = this.m_resultList[i];
				card.m_SP.show();
				card.m_bgSP.hide();
				card.m_SP.spriteName = StringUtils.combine("f", cardResult);
				card.setParam(cardResult);
			}
		}
		private void setCardResult()
		{
			this.hideAllBtn();
			int hitCount = 0;
			// Needs one result per card. With fewer results, hideAllBtn has already run, so no
			// buttons show and nothing else changes.
			if (this.m_resultList.Count < this.m_cardList.Count)
			{
				return;
			}
			for (int i = 0; i < this.m_cardList.Count; i++)
			{
				TextFieldWrapper card = this.m_cardList[i];
				int cardResult = this.m_resultList[i];
				// A result of 1 counts as a hit and shows the card's second content.
				if (cardResult == 1)
				{
					hitCount++;
					card.m_content2.show();
				}
				card.m_bgSP.hide();
				card.m_SP.show();
				card.m_SP.spriteName = StringUtils.combine("f", cardResult);
				TweenScale tweenScale = this.m_rotateList[i];
				tweenScale.ResetToBeginning();
				tweenScale.enabled = false;
				// Cancels any half-flipped pose: label at full width, content collapsed.
				card.m_label.scaleX = 1f;
				card.m_content.scaleX = 0f;
				card.setParam(cardResult);
			}
			// Without a gang, boat level defaults to 1.
			int boatLevel = 1;
			com.bridano.v2.gang.ClientGangDetailInfo clientGangDetailInfo = AppCC.instance.gangController.MyGangInfo();
			if (clientGangDetailInfo != null)
			{
				boatLevel = clientGangDetailInfo.general_info.boat_level;
			}
			GangFlyConfigData flyConfig = ConfigDataManagerCenter.getFlyConfig(hitCount);
			// The hit count selects the fly config. With no config, or a drop id of 0, the award
			// texts, stars and gain buttons are left as they are.
			if (flyConfig != null && flyConfig.getDrop(boatLevel) > 0)
			{
				// If every card hit, the centre gain button shows; otherwise the side gain button
				// shows.
				if (hitCount == this.m_cardList.Count)
				{
					this.m_btnCenterGain.isEnabled = true;
					this.m_btnCenterGain.show();
				}
				else
				{
					this.m_btnGain.isEnabled = true;
					this.m_btnGain.show();
				}
				this.m_sCon.show();
				for (int j = 0; j < this.m_sCountList.Count; j++)
				{
					int starNumber = j + 1;
					UISpriteWrapper starSprite = this.m_sCountList[j];
					// Star j shows when hits reach j+1. With 2 hits and 3 stars, stars 0 and 1
					// show.
					if (hitCount >= starNumber)
					{
						starSprite.show();
					}
					else
					{
						starSprite.hide();
					}
				}
				this.m_awardCon.show();
				List<KeyValueVO> dropList = ConsumeUtility.getDropList(flyConfig.getDrop(boatLevel), -1, -1);
				// attr30Amount is the amount of attribute 30 and attr33Amount that of attribute 33.
				// Keys that are missing show 0.
				int attr30Amount = 0;
				int attr33Amount = 0;
				using (List<KeyValueVO>.Enumerator enumerator = dropList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValueVO drop = enumerator.Current;
						// If a key appears more than once, the last entry wins.
						if (drop.m_key == 33)
						{
							attr33Amount = drop.m_value;
						}
						else if (drop.m_key == 30)
						{
							attr30Amount = drop.m_value;
						}
					}
				}
				this.m_attr30Txt.m_label.text = LanguageConfig.instance.getCommonString(2238, new object[]
				{
					attr30Amount
				});
				this.m_attr33Txt.m_label.text = LanguageConfig.instance.getCommonString(2239, new object[]
				{
					attr33Amount
				});
			}
			LimitInfo freeLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FreeZhuanYunCount);
			int freeLeft = freeLimit.totleCount - freeLimit.doneCount;
			// A gold flip is offered once today's free flips are used up and not every card hit.
			// It is priced by the config for m_flee_count+1; if no config exists, centre gain
			// shows instead. With free flips left and a miss, the free button shows.
			if (freeLeft <= 0 && hitCount < this.m_cardList.Count)
			{
				WantedComsumeConfigData config = ConfigDataManagerCenter.getConfig(this.m_flee_count + 1, WantedComsumeConfigData.TYPE_FLY);
				if (config != null)
				{
					this.m_btnGold.show();
					KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(config.getConsumeKV());
					this.m_btnGold.m_userLabel.text = comsumeListFirstVO.m_value.ToString();
					int myCountBy = ConsumeUtility.getMyCountBy(comsumeListFirstVO.m_key, string.Empty);
					// Label param 1 marks that the player can afford the cost and 0 that they
					// cannot. The gold click reads this flag.
					if (myCountBy < comsumeListFirstVO.m_value)
					{
						this.m_btnGold.m_userLabel.startErrorFlash();
						this.m_btnGold.m_userLabel.setParam(0);
					}
					else
					{
						this.m_btnGold.m_userLabel.setOrignalColor();
						this.m_btnGold.m_userLabel.setParam(1);
					}
				}
				else
				{
					this.m_btnCenterGain.isEnabled = true;
					this.m_btnCenterGain.show();
				}
			}
			else if (hitCount < this.m_cardList.Count)
			{
				this.m_btnFree.show();
			}
		}
		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			// The completion param carries the name passed to playTweenerQueue, so the first stage
			// can start the second and the second can score the cards.
			string paramText = (string)param;
			if (paramText.Contains("onRotateBack"))
			{
				UITweenerWrapperManager.instance.playTweenerQueue("FlyPF", 2, null, false, this, "onRotateEnd", false, false);
				this.setCardRealSp();
			}
			else if (paramText.Contains("onRotateEnd"))
			{
				this.setCardResult();
			}
		}
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string paramText = (string)param;
				if (paramText.Contains("digout"))
				{
				}
			}
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnStart))
			{
				wrapper.isEnabled = false;
				ApplicationFacade.getInstance().SendNotification("START_FLY_DO");
			}
			else if (wrapper.Equals(this.m_btnGain))
			{
				wrapper.isEnabled = false;
				ApplicationFacade.getInstance().SendNotification("GAIN_FLY_DO");
			}
			else if (wrapper.Equals(this.m_btnCenterGain))
			{
				wrapper.isEnabled = false;
				ApplicationFacade.getInstance().SendNotification("GAIN_FLY_DO");
			}
			else if (wrapper.Equals(this.m_btnFree))
			{
				// Gain is disabled while the flip request is pending. ASK_FLY_DO takes 0 for a
				// free flip and 1 for a gold flip.
				this.m_btnGain.isEnabled = false;
				wrapper.isEnabled = false;
				ApplicationFacade.getInstance().SendNotification("ASK_FLY_DO", 0);
			}
			else if (wrapper.Equals(this.m_btnGold))
			{
				int canPay = (int)this.m_btnGold.m_userLabel.getParam();
				// When the player cannot afford the flip, this sends ASK_UP_VIP with message 1853
				// and leaves both buttons enabled.
				if (canPay == 0)
				{
					string msg = LanguageConfig.instance.getCommonString(1853, new object[0]);
					ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", msg);
					return;
				}
				this.m_btnGain.isEnabled = false;
				wrapper.isEnabled = false;
				ApplicationFacade.getInstance().SendNotification("ASK_FLY_DO", 1);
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
