/*
 * Shows the result window at the end of a team copy. On a win it fills in the pass-condition
 * stars, each member's share of damage and kill count, and an optional card-flip dig. On a loss it
 * only plays a tween. The steps run as a chain of tween-queue completion callbacks keyed by string
 * tags. setDetails starts the chain; new stars animate next, then the cards fly in, shuffle and
 * become clickable. A card click sends "DIG_DO", and the results come back through onDigAward and
 * setDrawAward. Those two update the clicked card and recompute the free and paid draw state.
 * reset clears the draw counters, the dig item and every panel, so it belongs before setDetails.
 * onInitWrapper must run first, because it creates m_digAwardList.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.item;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Also listens for its own tween queues, prompt answers, the OK button and card clicks, and
	/// routes all of them through shared draw state.
	/// </summary>
	public class TeamResultView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
	{
		/// <summary>
		/// Index of the card the player last clicked. It is -1 after reset, and setDrawAward
		/// ignores results while it is negative.
		/// </summary>
		private int m_curClickIndex;

		/// <summary>
		/// Number of draw results shown so far. Once it reaches m_totleCanDrawCount, further draws
		/// cost extra.
		/// </summary>
		private int m_curDrawCount;

		/// <summary>
		/// Free draws granted by the dig item's extra value. It stays 0 when the item's function
		/// type is not 12.
		/// </summary>
		private int m_totleCanDrawCount;

		/// <summary>
		/// Item id of the first vattr entry of the win message. It is also used to look up the
		/// per-draw dig config.
		/// </summary>
		private int m_digItemID;

		/// <summary>
		/// Unique id of the chest item that is being dug. It is sent with the DIG_DO and END_DIG_DO
		/// notifications.
		/// </summary>
		private string m_digUID = string.Empty;

		/// <summary>
		/// Awards in draw order. setDrawAward reads it by draw index.
		/// </summary>
		private List<AttrKeyValue> m_digAwardList;

		/// <summary>
		/// True only when the win message names a dig item and the player holds one in the chest
		/// package. It decides whether the card queues play after the cards fly in.
		/// </summary>
		private bool m_needCard;

		private int m_curCopyID;

		/// <summary>
		/// Star slot indexes whose "new star" animation plays after the win tween, in slot order.
		/// At most three are kept.
		/// </summary>
		private List<int> m_starGetKeyList;

		public UIImageButtonWrapper m_btnClose;

		public TextFieldWrapper m_copyNameTxt;

		public TextFieldWrapper m_noTxt;

		public UIWrapper m_winContainer;

		public List<UISpriteWrapper> m_starList;

		public List<TextFieldWrapper> m_labelList;

		public UIWrapper m_normalAwardContainer;

		public LayoutWrapper m_layout;

		public List<TextFieldWrapper> m_awardList;

		public UIWrapper m_starThreeAwardContainer;

		public UIWrapper m_cardContain;

		public List<ButtonHookWrapper> m_cardList;

		public TextFieldWrapper m_cardTitleTxt;

		public TextFieldWrapper m_cardLeftCountTxt;

		public TextFieldWrapper m_cardExtraCostTxt;

		public List<UIEffectHookWrapper> m_effectList;

		public UISpriteWrapper m_blockSp;

		public UIImageButtonWrapper m_btnStarThreeOK;

		public UIWrapper m_loseContainer;

		public UIImageButtonWrapper m_LoseBtnClose;

		/// <summary>
		/// Releases every wrapper field through the shared helper, then drops each reference.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_awardList, false, destroy, true);
			this.m_awardList = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_starList, false, destroy, true);
			this.m_starList = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_labelList, false, destroy, true);
			this.m_labelList = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_cardList, false, destroy, true);
			this.m_cardList = null;
			UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(m_effectList, false, destroy, true);
			this.m_effectList = null;
			UIWrapperHelper.instance.dispose(this.m_LoseBtnClose, false, destroy, true);
			this.m_LoseBtnClose = null;
			UIWrapperHelper.instance.dispose(this.m_blockSp, false, destroy, true);
			this.m_blockSp = null;
			UIWrapperHelper.instance.dispose(this.m_cardContain, false, destroy, true);
			this.m_cardContain = null;
			UIWrapperHelper.instance.dispose(this.m_cardTitleTxt, false, destroy, true);
			this.m_cardTitleTxt = null;
			UIWrapperHelper.instance.dispose(this.m_cardLeftCountTxt, false, destroy, true);
			this.m_cardLeftCountTxt = null;
			UIWrapperHelper.instance.dispose(this.m_cardExtraCostTxt, false, destroy, true);
			this.m_cardExtraCostTxt = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_copyNameTxt, false, destroy, true);
			this.m_copyNameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_winContainer, false, destroy, true);
			this.m_winContainer = null;
			UIWrapperHelper.instance.dispose(this.m_normalAwardContainer, false, destroy, true);
			this.m_normalAwardContainer = null;
			UIWrapperHelper.instance.dispose(this.m_starThreeAwardContainer, false, destroy, true);
			this.m_starThreeAwardContainer = null;
			UIWrapperHelper.instance.dispose(this.m_btnStarThreeOK, false, destroy, true);
			this.m_btnStarThreeOK = null;
			UIWrapperHelper.instance.dispose(this.m_loseContainer, false, destroy, true);
			this.m_loseContainer = null;
		}

		/// <summary>
		/// Numbers each card by storing its list index as the param of its label.
		/// onClickHookWrapper reads it back from there. Each card is also given the "card" key and
		/// this view as its listener.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnStarThreeOK.addListener(this);
			for (int i = 0; i < this.m_cardList.Count; i++)
			{
				ButtonHookWrapper buttonHookWrapper = this.m_cardList[i];
				buttonHookWrapper.m_labelTxt.setParam(i);
				buttonHookWrapper.addListener(this);
				buttonHookWrapper.buttonKey = "card";
			}
			this.m_digAwardList = new List<AttrKeyValue>();
		}

		/// <summary>
		/// A card whose text param is above 0 has already been flipped, so clicking it again does
		/// nothing. If the cost label's param is 0, the player cannot pay for an extra draw, so a
		/// VIP upgrade request is sent instead. The index is recorded before any prompt, so a
		/// confirmed extra draw later applies to this card. A visible cost label means the draw is
		/// paid, so the player must confirm it first.
		/// </summary>
		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			int flippedMark = (int)wrapper.m_Txt.getParam();
			if (flippedMark > 0)
			{
				return;
			}
			int affordMark = (int)this.m_cardExtraCostTxt.m_content.getParam();
			if (affordMark == 0)
			{
				string commonString = LanguageConfig.instance.getCommonString(1853, new object[0]);
				ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", commonString);
				return;
			}
			this.m_curClickIndex = (int)wrapper.m_labelTxt.getParam();
			if (this.m_cardExtraCostTxt.visible)
			{
				string confirmText = LanguageConfig.instance.getCommonString(2532, new object[0]);
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(confirmText, string.Empty, StringUtils.combine("digextra", new object[0]), PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
				return;
			}
			this.dig2Server();
		}

		/// <summary>
		/// Disables every card and shows the block sprite, so no second card can be clicked while
		/// the request is pending. setCardLeftState enables them again once the result arrives.
		/// </summary>
		private void dig2Server()
		{
			for (int i = 0; i < this.m_cardList.Count; i++)
			{
				ButtonHookWrapper buttonHookWrapper = this.m_cardList[i];
				buttonHookWrapper.enableWrapper = false;
			}
			if (this.m_blockSp != null)
			{
				this.m_blockSp.show();
			}
			MessageDigItemTreasureRequest messageDigItemTreasureRequest = new MessageDigItemTreasureRequest();
			messageDigItemTreasureRequest.uniqueid = this.m_digUID;
			messageDigItemTreasureRequest.item_id = 0;
			ApplicationFacade.getInstance().SendNotification("DIG_DO", messageDigItemTreasureRequest);
		}

		/// <summary>
		/// Only Ok answers matter; Cancel leaves the cards as they are. "digout" ends the dig and
		/// plays queue 9, whose "threeOut" completion shows the normal award panel. "digextra"
		/// sends the paid draw.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string promptTag = (string)param;
				if (promptTag.Contains("digout"))
				{
					ApplicationFacade.getInstance().SendNotification("END_DIG_DO", this.m_digUID);
					UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 9, null, false, this, "threeOut", false, false);
				}
				else if (promptTag.Contains("digextra"))
				{
					this.dig2Server();
				}
			}
		}

		/// <summary>
		/// The OK button's param is 1 while free draws remain. In that case the player is asked to
		/// confirm before leaving them unused. Otherwise the dig ends at once, as it does in the
		/// "digout" prompt branch.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnStarThreeOK))
			{
				int freeDrawsMark = (int)wrapper.getParam();
				if (freeDrawsMark > 0)
				{
					string commonString = LanguageConfig.instance.getCommonString(1855, new object[0]);
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(commonString, string.Empty, "digout", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
				}
				else
				{
					ApplicationFacade.getInstance().SendNotification("END_DIG_DO", this.m_digUID);
					UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 9, null, false, this, "threeOut", false, false);
				}
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		/// <summary>
		/// Returns the window to a blank state before new details are set. The block sprite is
		/// shown and all cards are disabled, so nothing is clickable until the shuffle ends. The OK
		/// button's param is set to 0, so it does not ask for confirmation until setCardLeftState
		/// sets it again.
		/// </summary>
		public void reset()
		{
			foreach (TextFieldWrapper awardField in this.m_awardList)
			{
				awardField.hide();
			}
			for (int i = 0; i < this.m_cardList.Count; i++)
			{
				ButtonHookWrapper buttonHookWrapper = this.m_cardList[i];
				buttonHookWrapper.reset();
				buttonHookWrapper.m_SP.hide();
				buttonHookWrapper.m_Txt.text = string.Empty;
				buttonHookWrapper.m_Txt2.hide();
				buttonHookWrapper.enableWrapper = false;
			}
			if (this.m_blockSp != null)
			{
				this.m_blockSp.show();
			}
			this.m_cardContain.hide();
			this.m_cardTitleTxt.hide();
			this.m_cardExtraCostTxt.hide();
			this.m_cardLeftCountTxt.hide();
			this.m_curClickIndex = -1;
			this.m_curDrawCount = 0;
			this.m_totleCanDrawCount = 0;
			this.m_digItemID = 0;
			this.m_digUID = string.Empty;
			this.m_needCard = false;
			this.m_digAwardList.Clear();
			int count = this.m_starList.Count;
			for (int j = 0; j < count; j++)
			{
				this.m_starList[j].hide();
			}
			this.m_noTxt.hide();
			this.m_copyNameTxt.hide();
			this.m_btnClose.hide();
			this.m_loseContainer.hide();
			this.m_winContainer.hide();
			this.m_starThreeAwardContainer.hide();
			this.m_normalAwardContainer.hide();
			this.m_btnStarThreeOK.hide();
			this.m_btnStarThreeOK.setParam(0);
			this.m_copyNameTxt.m_label.text = string.Empty;
		}

		/// <summary>
		/// Stores the copy id on both close buttons and in m_curCopyID. A win fills the panels and
		/// then starts queue 7 with the "firstThreeAward" tag, which drives the rest of the chain.
		/// A loss starts queue 2 with no listener, so no callback follows.
		/// </summary>
		public void setDetails(MessageCopyEndNoti endNoti)
		{
			int sucess = endNoti.sucess;
			this.m_btnClose.setParam(endNoti.copyid);
			this.m_LoseBtnClose.setParam(endNoti.copyid);
			this.m_curCopyID = endNoti.copyid;
			if (sucess > 0)
			{
				this.setWin(endNoti);
				UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 7, null, false, this, "firstThreeAward", false, false);
			}
			else
			{
				this.setLose(endNoti);
				UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 2, null, false, null, null, false, false);
			}
		}

		/// <summary>
		/// Queue 8 brings in the cards. Its "onCardIn" completion decides between the card shuffle
		/// and simply showing the OK button.
		/// </summary>
		private void playFirstThreeAwardScript()
		{
			UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 8, null, false, this, "onCardIn", false, false);
		}

		private void playNormalAwardScript()
		{
			UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 3, null, false, null, null, false, false);
		}

		/// <summary>
		/// Each recorded star slot plays its own queue, numbered 4 plus the slot index, with starts
		/// 0.2 s apart. Slots 0 and 2 would play queues 4 and 6 at 0 s and 0.2 s. The tag carries
		/// the 1-based order, so only the last queue to finish moves the chain on.
		/// </summary>
		private void playGetNewStar(bool isFirstThreeStar)
		{
			int queueBase = 4;
			float delayStep = 0.2f;
			for (int i = 0; i < this.m_starGetKeyList.Count; i++)
			{
				int queueId = queueBase + this.m_starGetKeyList[i];
				int starNumber = i + 1;
				float delaySecs = delayStep * (float)i;
				UITweenerWrapperQueueParams queueParams = new UITweenerWrapperQueueParams();
				queueParams.delaySecs = delaySecs;
				if (isFirstThreeStar)
				{
					queueParams.publicParam = StringUtils.combine("firstStarCount", (object)starNumber);
				}
				else
				{
					queueParams.publicParam = StringUtils.combine("starCount", (object)starNumber);
				}
				UITweenerWrapperManager.instance.playTweenerQueueDX("TeamResultPF", queueId, false, queueParams, this, false);
			}
		}

		/// <summary>
		/// Advances the result sequence by tag. The "starCount" test does not catch
		/// "firstStarCount" tags, because Contains is case-sensitive and that tag has a capital S.
		/// The number parsed after the prefix is compared with the count of animated stars; only
		/// the final star continues. "onCardWait" clears each card's text and flipped mark and
		/// starts the shuffle, queue 10. "onCardWashEnd" enables the cards, hides the block and
		/// shows the draw state.
		/// </summary>
		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			string queueTag = (string)param;
			if (queueTag.Equals("firstThreeAward"))
			{
				if (this.m_starGetKeyList.Count > 0)
				{
					this.playGetNewStar(true);
				}
				else
				{
					this.playFirstThreeAwardScript();
				}
			}
			else if (queueTag.Contains("starCount"))
			{
				string s = queueTag.Substring("starCount".Length);
				int starNumber = int.Parse(s);
				if (starNumber == this.m_starGetKeyList.Count)
				{
					this.playNormalAwardScript();
				}
			}
			else if (queueTag.Contains("firstStarCount"))
			{
				string s2 = queueTag.Substring("firstStarCount".Length);
				int starNumber = int.Parse(s2);
				if (starNumber == this.m_starGetKeyList.Count)
				{
					this.playFirstThreeAwardScript();
				}
			}
			else if (queueTag.Equals("threeOut"))
			{
				this.playNormalAwardScript();
			}
			else if (queueTag.Contains("onCardIn"))
			{
				if (this.m_needCard)
				{
					UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 11, null, false, this, "onCardWait", false, false);
				}
				else
				{
					this.m_btnStarThreeOK.show();
				}
			}
			else if (queueTag.Contains("onCardWait"))
			{
				for (int i = 0; i < this.m_cardList.Count; i++)
				{
					ButtonHookWrapper buttonHookWrapper = this.m_cardList[i];
					buttonHookWrapper.m_SP.show();
					buttonHookWrapper.reset();
					buttonHookWrapper.m_Txt.text = string.Empty;
					buttonHookWrapper.m_Txt.setParam(0);
				}
				UITweenerWrapperManager.instance.playTweenerQueue("TeamResultPF", 10, null, false, this, "onCardWashEnd", false, false);
			}
			else if (queueTag.Contains("onCardWashEnd"))
			{
				for (int j = 0; j < this.m_cardList.Count; j++)
				{
					ButtonHookWrapper cardHook = this.m_cardList[j];
					cardHook.m_Txt2.show();
					cardHook.enableWrapper = true;
				}
				if (this.m_blockSp != null)
				{
					this.m_blockSp.hide();
				}
				this.m_btnStarThreeOK.show();
				this.m_cardTitleTxt.show();
				this.setCardLeftState();
			}
		}

		/// <summary>
		/// Each award is appended to m_digAwardList, and the first awards are hooked onto the cards
		/// in order and labelled with their key names. The loop breaks once the award index reaches
		/// the card count.
		/// </summary>
		public void onDigAward(List<AttrKeyValue> digAwardList)
		{
			for (int i = 0; i < digAwardList.Count; i++)
			{
				AttrKeyValue attrKeyValue = digAwardList[i];
				this.m_digAwardList.Add(attrKeyValue);
				if (i >= this.m_cardList.Count)
				{
					break;
				}
				ButtonHookWrapper buttonHookWrapper = this.m_cardList[i];
				UIUtility.hookLazyObject(attrKeyValue.key, attrKeyValue.value, buttonHookWrapper, false);
				string keyName = ConfigDataManagerCenter.getKeyName(attrKeyValue.key, true);
				buttonHookWrapper.m_Txt.text = keyName;
			}
		}

		/// <summary>
		/// Shows award curDrawIndex on the card the player clicked. It does nothing if that index
		/// is past the awards received or no card has been clicked. The card's text param is set to
		/// 1, so later clicks on it are ignored. The draw counter is raised before the left-count
		/// state is recomputed.
		/// </summary>
		public void setDrawAward(int curDrawIndex)
		{
			if (curDrawIndex >= this.m_digAwardList.Count)
			{
				return;
			}
			if (this.m_curClickIndex < 0)
			{
				return;
			}
			UIEffectHookWrapper cardEffect = this.m_effectList[this.m_curClickIndex];
			cardEffect.play(string.Empty, null, false, 0f);
			AttrKeyValue attrKeyValue = this.m_digAwardList[curDrawIndex];
			this.m_curDrawCount++;
			if (this.m_curClickIndex >= 0)
			{
				ButtonHookWrapper buttonHookWrapper = this.m_cardList[this.m_curClickIndex];
				UIUtility.hookLazyObject(attrKeyValue.key, attrKeyValue.value, buttonHookWrapper, false);
				string keyName = ConfigDataManagerCenter.getKeyName(attrKeyValue.key, true);
				buttonHookWrapper.m_Txt.text = keyName;
				buttonHookWrapper.m_Txt.setParam(1);
				buttonHookWrapper.m_SP.hide();
				buttonHookWrapper.m_Txt2.hide();
			}
			this.setCardLeftState();
		}

		/// <summary>
		/// Re-enables the cards after each result, then picks one of three states. While free draws
		/// remain, it shows drawn/total and sets the OK param to 1. Otherwise the number of paid
		/// draws made is compared with the VIP level's team extra count, and the dig config for the
		/// next draw is looked up. Example: 2 free and 1 extra; after 2 draws, paid is 0, so the
		/// cost shows; after 3, paid is 1, so all cards lock. The cost param is 0 when the player
		/// holds too little of the first consume item, which makes a card click ask for a VIP
		/// upgrade.
		/// </summary>
		public void setCardLeftState()
		{
			for (int i = 0; i < this.m_cardList.Count; i++)
			{
				ButtonHookWrapper buttonHookWrapper = this.m_cardList[i];
				buttonHookWrapper.enableWrapper = true;
			}
			if (this.m_blockSp != null)
			{
				this.m_blockSp.hide();
			}
			if (this.m_curDrawCount >= this.m_totleCanDrawCount)
			{
				this.m_btnStarThreeOK.setParam(0);
				this.m_cardLeftCountTxt.hide();
				int paidDrawCount = this.m_curDrawCount - this.m_totleCanDrawCount;
				DigConfigData digConfig = ConfigDataManagerCenter.getDigConfig(this.m_curDrawCount + 1, this.m_digItemID);
				int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
				VipConfigData vipConfigData = CDMC.instance.getData(56, vipLevel) as VipConfigData;
				int teamExtraDrawCount = vipConfigData.getTeamExtraDrawCount();
				if (paidDrawCount >= teamExtraDrawCount || digConfig == null)
				{
					this.m_cardTitleTxt.hide();
					this.m_cardExtraCostTxt.hide();
					for (int j = 0; j < this.m_cardList.Count; j++)
					{
						ButtonHookWrapper buttonHookWrapper = this.m_cardList[j];
						buttonHookWrapper.enableWrapper = false;
						buttonHookWrapper.m_Txt2.hide();
					}
				}
				else
				{
					this.m_cardTitleTxt.show();
					this.m_cardExtraCostTxt.show();
					KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(digConfig.getConsume().m_key, digConfig.getConsume().m_value);
					this.m_cardExtraCostTxt.m_content.text = StringUtils.combine("x", comsumeListFirstVO.m_value);
					int myCountBy = ConsumeUtility.getMyCountBy(comsumeListFirstVO.m_key, string.Empty);
					if (myCountBy < comsumeListFirstVO.m_value)
					{
						this.m_cardExtraCostTxt.m_content.setParam(0);
						this.m_cardExtraCostTxt.m_content.startErrorFlash();
					}
					else
					{
						this.m_cardExtraCostTxt.m_content.setOrignalColor();
						this.m_cardExtraCostTxt.m_content.setParam(1);
					}
				}
			}
			else
			{
				this.m_btnStarThreeOK.setParam(1);
				this.m_cardTitleTxt.show();
				this.m_cardLeftCountTxt.show();
				this.m_cardLeftCountTxt.m_label.text = this.m_curDrawCount.ToString();
				this.m_cardLeftCountTxt.m_content.text = this.m_totleCanDrawCount.ToString();
				this.m_cardExtraCostTxt.hide();
				this.m_cardExtraCostTxt.m_content.setParam(1);
			}
		}

		/// <summary>
		/// Returns true for every copy and key. setWin therefore hides each unmet condition's star,
		/// and sends each met one down the animated path while the cap allows.
		/// </summary>
		private bool isNewStar(int copyid, int key)
		{
			return true;
		}

		/// <summary>
		/// Fills one star slot and one label per pass condition, stopping when the star slots run
		/// out. When the message's stars include the condition's key, the star counts as met, and
		/// the condition's m_value2 is set to 1 on the config's entry. The first three met stars
		/// are hidden here and recorded for playGetNewStar; any more met stars show at once. The
		/// dig cards are used only if the first vattr item is found in the chest package. A
		/// function type of 12 supplies the free-draw count and starts the dig on the server.
		/// </summary>
		protected void setWin(MessageCopyEndNoti endNoti)
		{
			if (this.m_starGetKeyList == null)
			{
				this.m_starGetKeyList = new List<int>();
			}
			else
			{
				this.m_starGetKeyList.Clear();
			}
			int copyid = endNoti.copyid;
			CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, copyid) as CopyConfigData;
			this.m_copyNameTxt.m_label.text = StringUtils.combine(string.Empty, new object[]
			{
				copyConfigData.getCopyName(),
				string.Empty
			});
			List<KeyValueVO> passConditionList = copyConfigData.getPassConditionList();
			int starIndex = 0;
			int maxAnimatedStars = 3;
			foreach (KeyValueVO passCondition in passConditionList)
			{
				if (starIndex >= this.m_starList.Count)
				{
					break;
				}
				string passStrValueBy = ConfigDataManagerCenter.getPassStrValueBy(passCondition.m_key, copyConfigData);
				UISpriteWrapper starSprite = this.m_starList[starIndex];
				TextFieldWrapper textFieldWrapper = this.m_labelList[starIndex];
				textFieldWrapper.m_label.text = passStrValueBy;
				int starValue = 0;
				using (List<AttrKeyValue>.Enumerator enumerator2 = endNoti.stars.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						AttrKeyValue starInfo = enumerator2.Current;
						if (starInfo.key == passCondition.m_key)
						{
							starValue = starInfo.value;
							passCondition.m_value2 = 1;
							break;
						}
					}
				}
				bool isNew = this.isNewStar(copyid, passCondition.m_key);
				if (starValue > 0)
				{
					if (isNew && this.m_starGetKeyList.Count < maxAnimatedStars)
					{
						this.m_starGetKeyList.Add(starIndex);
						starSprite.hide();
					}
					else
					{
						starSprite.show();
					}
				}
				else if (!isNew)
				{
					starSprite.show();
				}
				else
				{
					starSprite.hide();
				}
				starIndex++;
			}
			if (endNoti.vattr.Count == 0)
			{
				this.m_noTxt.show();
				this.m_cardContain.hide();
				this.m_needCard = false;
			}
			else
			{
				this.m_totleCanDrawCount = 0;
				this.m_digItemID = endNoti.vattr[0].key;
				List<ClientItem> itemListBy = AppCC.instance.itemController.getItemListBy(kPackageType.PackageType_Chest, this.m_digItemID);
				if (itemListBy.Count > 0)
				{
					this.m_digUID = itemListBy[0].item_id;
					this.m_noTxt.hide();
					this.m_cardContain.show();
					this.m_needCard = true;
					ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(this.m_digItemID);
					if (itemConfig != null && itemConfig.getFuncType() == 12)
					{
						AppCC.instance.uiController.clearCanUseItem(this.m_digItemID);
						this.m_totleCanDrawCount = itemConfig.getExtra();
						ApplicationFacade.getInstance().SendNotification("START_DIG_DO", this.m_digUID);
					}
				}
				else
				{
					this.m_noTxt.show();
					this.m_cardContain.hide();
					this.m_needCard = false;
				}
			}
			this.setMemberInfo();
		}

		/// <summary>
		/// totalHurt starts at 1, so the percentage helper never gets 0 when no fight info exists
		/// or the total is 0. Fighter i fills award row i, so m_awardList needs at least as many
		/// rows as there are fighters. The rows are then relaid out centred with a 10-unit gap.
		/// </summary>
		private void setMemberInfo()
		{
			List<ClientBattleFightPlayerInfo> battleFighterList = AppCC.instance.teamController.getBattleFighterList();
			int totalHurt = 1;
			MessageBattleFightInfoNoti battleFightInfo = AppCC.instance.teamController.getBattleFightInfo();
			if (battleFightInfo != null && battleFightInfo.total_hurt > 0)
			{
				totalHurt = battleFightInfo.total_hurt;
			}
			for (int i = 0; i < battleFighterList.Count; i++)
			{
				TextFieldWrapper textFieldWrapper = this.m_awardList[i];
				ClientBattleFightPlayerInfo clientBattleFightPlayerInfo = battleFighterList[i];
				textFieldWrapper.m_SP.spriteName = RoleData.getCareerHeadStr(clientBattleFightPlayerInfo.career);
				textFieldWrapper.m_label.text = GameFunction.getServerMergeName(clientBattleFightPlayerInfo.name, clientBattleFightPlayerInfo.playerid, -1);
				int hurt = clientBattleFightPlayerInfo.hurt;
				string percentStr = ConfigDataUtility.getPercentStr(totalHurt, hurt);
				textFieldWrapper.m_content.text = percentStr;
				textFieldWrapper.m_content2.text = clientBattleFightPlayerInfo.kill_count.ToString();
				textFieldWrapper.show();
			}
			this.m_layout.relayoutByGapWidth(10f, UIWidget.Pivot.Center);
		}

		protected void setLose(MessageCopyEndNoti endNoti)
		{
		}
	}
}
