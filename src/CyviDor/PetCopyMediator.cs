/*
 * Runs a full-screen pet copy window. It caches the latest copy info in static fields and turns it
 * into four parallel pet lists sorted by config sort order. The window then shows pet slots,
 * merged lemmas, a difficulty name, refresh cost and fight counts from those lists.
 * doPrepareWindow either asks for the info with "GET_PET_COPY_INFO_DO" or redraws from the cache.
 * The "PET_COPY_INFO_NOTI" handler rebuilds the lists through addPetBySort and redraws while the
 * window is visible. The fight and refresh buttons lock the view, register a message-send listener
 * and send a notification, and the send success and failure callbacks unlock it again.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using PureMVC.Interfaces;
	using UnityEngine;
	using com.bridano.v2.character;
	using com.bridano.v2.copy;
	using com.bridano.v2.enm;
	using com.bridano.v2.item;

	/// <summary>
	/// The instance fields depend on m_view, which is set in doInitUIs and nulled at the end of
	/// doDestroyWindowInner. The static fields are shared by every instance and outlive the window,
	/// which lets other code read them through the two static getters.
	/// </summary>
	public class PetCopyMediator : BaseFullScreenApplicationViewMediator,
		IPromptEventListener, IMessageSendEventListener,
		IUIToggleButtonWrapperGroupEventListener, IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Passes the mediator name, prefab name and full-screen layer index, plus further
		/// settings, straight to the base window mediator.
		/// </summary>
		public PetCopyMediator() : base(
			"PET_COPY_MEDIATOR",
			"PetCopyPF",
			CommonEnumDefine.WindowLayerIndex.FullScreen,
			-1,
			true,
			0.5f)
		{

		}

		private PetCopyView m_view;
		private LemmaListWrapperAssist m_lemmaAssist;
		private ExtendListWrapperAssist m_lemmaExtendAssist;
		private int m_modelID;
		/// <summary>
		/// Filled once by initDifficulties and set back to null on RESET_GAME_NOTI so it is
		/// rebuilt. Each key is a lemma-count bound and each value is a common-string ID for the
		/// difficulty name.
		/// </summary>
		private List<KeyValuePair> m_difficultys;
		/// <summary>
		/// A null value means the info has not been received yet or has been invalidated.
		/// doPrepareWindow uses this to decide whether to request it or redraw from the cache.
		/// </summary>
		private static MessagePetCopyInfoNoti m_copyInfo = null;
		/// <summary>
		/// This list and the next three are kept parallel, so one index refers to the same pet in
		/// all four. The piece list holds 0 when the pet came directly rather than through a piece
		/// item. The in-battle list holds the pet's config ID only if the pet has lemmas, otherwise
		/// 0.
		/// </summary>
		private static List<int> m_petIDs = new List<int>();
		private static List<int> m_petPieceIDs = new List<int>();
		private static List<int> m_petRoleIDs = new List<int>();
		private static List<int> m_petRoleInIDsBattle = new List<int>();
		/// <summary>
		/// The icon ID that was last loaded into the copy icon container, so the icon is rebuilt
		/// only when the copy's param changes. It is reset to 0 on destroy.
		/// </summary>
		private int m_copyIconID;
		private UIWrapper m_copyIconWrapper;
		/// <summary>
		/// The highest item quality among the current pets, recomputed on each showMainUIs. A
		/// refresh click compares it with the hint-quality config to decide whether to ask for
		/// confirmation.
		/// </summary>
		private static int m_petMaxQulity = 0;

		/// <summary>
		/// Returns false and leaves every ref argument unchanged when no copy info is cached.
		/// Otherwise it copies the five counters and appends each pet's lemmas to the caller's list
		/// through UtilityFunction.insertList. Pets without an NPET config are skipped. The list is
		/// not cleared here first.
		/// </summary>
		public static bool getCurrentPetCopyInfos(ref int copyLevel, ref int energyLevel, ref int monsterTotalCount, ref int bossShowCount, ref int bossCount, ref List<int> lemmas)
		{
			if (PetCopyMediator.m_copyInfo == null) {
				return false;
			}

			copyLevel = PetCopyMediator.m_copyInfo.copy_level;
			energyLevel = PetCopyMediator.m_copyInfo.copy_energy;
			monsterTotalCount = PetCopyMediator.m_copyInfo.monster_count;
			bossShowCount = PetCopyMediator.m_copyInfo.boss_show_count;
			bossCount = PetCopyMediator.m_copyInfo.boss_count;

			if (PetCopyMediator.m_petIDs.Count > 0) {
				NPetConfigData npetConfig = null;
				int petCount = PetCopyMediator.m_petIDs.Count;
				for (int i = 0; i < petCount; ++i) {
					npetConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET, PetCopyMediator.m_petIDs[i]) as NPetConfigData;
					if (npetConfig != null) {
						UtilityFunction.insertList<int>(lemmas, npetConfig.getLemmas());
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the live static list, not a copy, so callers see later clears and inserts made
		/// by the notification handlers.
		/// </summary>
		public static List<int> getCopyPetRoleIDsInBattle()
		{
			return PetCopyMediator.m_petRoleInIDsBattle;
		}

		/// <summary>
		/// Shows the player's own count of the pet point value type, formatted. It is called on
		/// window prepare and, while the window is visible, on CHAR_NUM_VALUE_CHANGE.
		/// </summary>
		public void setMyValue()
		{
			int value = ConsumeUtility.getMyCountBy((int)com.bridano.v2.enm.kValueType.enmValueType_PetPoint);
			string valueStr = GameFunction.formatNumberText(value);
			m_view.m_myScoreTxt.m_label.text = valueStr;
		}

		// =======================================================
		// mediator methods start
		// =======================================================
		protected override void doInitUIs(GameObject view)
		{
			base.doInitUIs (view);

			// Every later method dereferences m_view, so it is fetched before the helpers are
			// built.
			m_view = view.GetComponent<PetCopyView>();
			
			m_lemmaAssist = new LemmaListWrapperAssist();
			m_lemmaAssist.bindWrappers(m_view.lemmas);
			// The extend assist wraps the wrapper assists of m_lemmaAssist, so m_lemmaAssist must
			// be bound first. It adds the expand and shrink buttons, background and lines, and
			// lays out lemmaShowCount entries vertically.
			m_lemmaExtendAssist = new ExtendListWrapperAssist();
			m_lemmaExtendAssist.bindWrappers<LemmaWrapperAssist>(m_lemmaAssist.getWrapperAssists(),
			                                                     m_view.lemmaExtendButton, m_view.lemmaShrinkButton, m_view.lemmaExtendBackground, m_view.lemmaExtendLines.ToArray());
			m_lemmaExtendAssist.bindParams(m_view.lemmaShowCount, UIWrapper.UILayout.Vertical, true, m_view.lemmaExtendPaddings);
		}
		
		protected override void addEvent()
		{
			base.addEvent();
			
			// Each listener added here has a matching removeListener in removeEvent.
			m_view.closeButton.addListener(this);
			m_view.fightButton.addListener(this);
			m_view.refreshButton.addListener(this);

			m_view.petItemGroup.addListener(this);
			m_view.lemmaTipsButton.addListener(this);
			m_view.m_btnShop.addListener(this);

		}
		
		protected override void removeEvent()
		{
			base.removeEvent();
			
			m_view.closeButton.removeListener(this);
			m_view.fightButton.removeListener(this);
			m_view.refreshButton.removeListener(this);
			
			m_view.petItemGroup.removeListener(this);
			m_view.lemmaTipsButton.removeListener (this);
			m_view.m_btnShop.removeListener (this);
		}

		protected override void doPrepareWindow()
		{
			base.doPrepareWindow ();

			// Stale details and slot hooks are cleared first, so an earlier session's pet is not
			// shown while a request is outstanding.
			this.clearDetails();
			this.clearPetHooks();

			// With no cache, drawing happens later from the PET_COPY_INFO_NOTI handler. With a
			// cache, the full path runs (refreshOnly false), which also updates fight counts and
			// runs the guide and first-award step.
			if (PetCopyMediator.m_copyInfo == null) {
				this.sendNotification("GET_PET_COPY_INFO_DO");
			}
			else {
				this.showMainUIs(false);
			}

			this.setMyValue();
		}

		protected override void doShowWindowInner()
		{
			base.doShowWindowInner();
		}

		protected override void doHideWindowInner()
		{
			base.doHideWindowInner();

			// Releases the render texture of the current model and unlocks the buttons, so they
			// are not left disabled if a send was still pending when the window hid.
			if (m_view != null) {
				this.clearPetHooks();
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(m_modelID, m_view.petRender, true);

				this.unlockView();
			}
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();

			// Disposes the copy icon and both lemma assists and clears m_copyIconID, so a later
			// showMainUIs reloads the icon.
			UIWrapperHelper.instance.dispose(m_copyIconWrapper, false, false, true);
			m_copyIconWrapper = null;

			UIWrapperHelper.instance.dispose(m_lemmaAssist, false, false, true);
			m_lemmaAssist = null;
			UIWrapperHelper.instance.dispose(m_lemmaExtendAssist, false, false, true);
			m_lemmaExtendAssist = null;

			m_copyIconID = 0;

			// This is the one place in the class that unregisters the message-send listeners that
			// the fight and refresh clicks register.
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C, this);
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_RefreshPetCopyReq_C, this);

			// Releases the model texture and resets m_modelID before m_view is nulled. After that,
			// lockView and unlockView return early.
			if (m_view != null) {
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(m_modelID, m_view.petRender, false);
				m_modelID = 0;
			}

			m_view = null;
		}
		// =======================================================
		// mediator methods end
		// =======================================================

		protected void lockView()
		{
			// Disables fight and refresh while a send is outstanding, so a second click cannot
			// send a duplicate request.
			if (m_view == null) {
				return;
			}

			m_view.fightButton.isEnabled = false;
			m_view.refreshButton.isEnabled = false;
		}

		protected void unlockView()
		{
			// Guarded because message-send callbacks can arrive after the window has been
			// destroyed and m_view is null.
			if (m_view == null) {
				return;
			}
			
			m_view.fightButton.isEnabled = true;
			m_view.refreshButton.isEnabled = true;
		}
		
		protected void initDifficulties()
		{
			// Built once. If the const config is missing, the list stays empty but not null, so no
			// retry happens until RESET_GAME_NOTI.
			if (m_difficultys != null) {
				return;
			}
			m_difficultys = new List<KeyValuePair>();
			
			ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_COPY_DIFFICULTIES);
			if (constConfig == null) {
				return;
			}
			
			List<int> values = constConfig.getValueList();
			KeyValuePair kvPair = null;
			int count = values.Count;
			// The config values are read as flat pairs: key, value, key, value. For example [3,
			// 101, 6, 102, 9] gives (3,101), (6,102) and (9, value left unset), because an odd
			// final key has no partner.
			for (int i = 0; i < count; i += 2) {
				kvPair = new KeyValuePair();
				kvPair.key = values[i];
				if (i < count - 1) {
					kvPair.value = values[i + 1];
				}
				
				m_difficultys.Add(kvPair);
			}
		}
		
		protected string getDifficultyName(int lemmaCount)
		{
			this.initDifficulties();
			// The first entry whose key is at least lemmaCount wins, in config order. With pairs
			// (3,A) and (6,B), 4 lemmas skips 3 and matches 6, so B's string is returned. A count
			// above every key, or an empty list, gives an empty string.
			if (m_difficultys.Count > 0) {
				int count = m_difficultys.Count;
				for (int i = 0; i < count; ++i) {
					if (m_difficultys[i].key >= lemmaCount) {
						return LanguageConfig.instance.getCommonString(m_difficultys[i].value);
					}
				}
			}
			return string.Empty;
		}

		protected bool checkRefreshConsume()
		{
			// Checks the paid-refresh cost only while the daily limit still has uses left. The
			// cost row is chosen by doneCount + 1; for example, with 2 uses done the row for the
			// third use is read.
			LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PetCopyFightCount);
			if (limitInfo != null) {
				int totalLeftCount = limitInfo.totleCount - limitInfo.doneCount;
				if (totalLeftCount > 0) {
					WantedComsumeConfigData wantedConsumeData = ConfigDataManagerCenter.getConfig(limitInfo.doneCount + 1, WantedComsumeConfigData.TYPE_PET_COPY);
					if (wantedConsumeData != null) {
						ConsumeConfigData consumeData = ConfigDataManagerCenter.getInstance().getData(40, wantedConsumeData.getConsume()) as ConsumeConfigData;
						if (consumeData != null) {
							// Only the first asset of the consume entry is compared with the
							// player's attribute value. If the player has too little, ASK_UP_VIP
							// is sent and false is returned. Any missing config along the way
							// returns true.
							int value = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy((kValueType)consumeData.getAssetList()[0].m_key);
							if (value < consumeData.getAssetList()[0].m_value) {
								string tips = LanguageConfig.instance.getCommonString(1594);
								ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", tips);
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		protected UIWrapper loadCopyIcon(int iconID)
		{
			// IDs of 0 or below mean there is no icon.
			if (iconID <= 0) {
				return null;
			}
			
			string iconPath = ResourcePath.getTeamIconPath(iconID.ToString());
			// startLoadNow returns the loaded GameObject directly. The prefab is instantiated and
			// its transform reset, and its UIWrapper component is returned. That component may be
			// null if the prefab lacks one. A failed load also returns null.
			GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(
				LoadApplicationController.LoadAssetType.GameObject,
				iconPath,
				iconPath,
				false,
				false,
				true);
			if (go != null) {
				GameObject newGo = Object.Instantiate(go) as GameObject;
				if (newGo != null) {
					newGo.transform.position = Vector3.zero;
					newGo.transform.localScale = Vector3.one;
					UIWrapper wrapper = newGo.GetComponent<UIWrapper>();
					return wrapper;
				}
			}
			return null;
		}

		protected void showMainUIs(bool refreshOnly = false)
		{
			// Requires m_copyInfo to be set; both callers check for null before calling. It
			// returns without drawing if the copy config cannot be found.
			CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, PetCopyMediator.m_copyInfo.copyid) as CopyConfigData;
			if (copyData == null) {
				return;
			}

			// The old icon is destroyed before the new one is loaded, so at most one icon sits in
			// the container.
			if (m_copyIconID != copyData.getParam()) {
				m_copyIconID = copyData.getParam();

				if (m_copyIconWrapper != null) {
					UIWrapperHelper.instance.destroy(m_copyIconWrapper, true);
					m_copyIconWrapper = null;
				}
				
				m_copyIconWrapper = loadCopyIcon(m_copyIconID);
				if (m_copyIconWrapper != null) {
					// The icon is parented first and its local transform reset before it is
					// registered as a child of the container.
					m_copyIconWrapper.transform.parent = m_view.copyIconContainer.transform;
					m_copyIconWrapper.transform.localPosition = Vector3.zero;
					m_copyIconWrapper.transform.localScale = Vector3.one;
					m_view.copyIconContainer.addChild(m_copyIconWrapper);
				}
			}

			m_view.titleLabel.setText(copyData.getCopyName());
			// Reset here so the maximum covers only the pets shown in this pass.
			PetCopyMediator.m_petMaxQulity = 0;

			int effectQuality = 0;
			ConstConfigData effectConstData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_COPY_HINT_QULITY);
			if (effectConstData != null) {
				// If the config is missing, effectQuality stays 0, and any pet whose item quality
				// is not negative plays the slot effect.
				effectQuality = effectConstData.getFirstIntValue();
			}
			int firstPetID = 0;
			ItemConfigData itemData = null;
			NPetConfigData petData = null;
			UIToggleImageButtonWrapper tempButton = null;
			List<int> lemmaIDs = new List<int>();
			List<int> lemmaTypes = new List<int>();

			int count = m_view.petItemGroup.getChildrenCount();
			for (int i = 0; i < count; ++i) {
				tempButton = m_view.petItemGroup.getChildWrapperByIndex(i);
				if (tempButton == null) {
					continue;
				}

				// Slots beyond the pet count get a null param and an empty hook. Selecting such a
				// slot then clears the details in onGroupSelectUIToggleButtonWrapper.
				if (i >= PetCopyMediator.m_petIDs.Count) {
					tempButton.setParam(null);
					m_view.petItemHooks[i].clearHookData();
					m_view.petItemHooks[i].backgroundSprite = "bg_item";
				}
				else {
					if (i == 0) {
						firstPetID = PetCopyMediator.m_petIDs[i];
					}
					tempButton.setParam(PetCopyMediator.m_petIDs[i]);
					UIUtility.hookWrapperLazyObject(PetCopyMediator.m_petPieceIDs[i], m_view.petItemHooks[i]);
					itemData = ConfigDataManagerCenter.getInstance().getData(32, PetCopyMediator.m_petIDs[i]) as ItemConfigData;
					if (itemData != null) {
						PetCopyMediator.m_petMaxQulity = Mathf.Max(PetCopyMediator.m_petMaxQulity, itemData.getQuality());
						m_view.petItemHooks[i].backgroundSprite = "item_bg_" + itemData.getQuality();
						if (itemData.getQuality() >= effectQuality) {
							// Stopping and hiding before play restarts the effect from its
							// beginning on each redraw.
							m_view.petItemEffects[i].stop(false);
							m_view.petItemEffects[i].hide();
							m_view.petItemEffects[i].play();
						}
					}
					else {
						m_view.petItemHooks[i].backgroundSprite = "bg_item";
					}
					petData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET, PetCopyMediator.m_petIDs[i]) as NPetConfigData;
					if (petData == null) {
						continue;
					}
				
					// Lemmas are merged in slot order, so earlier pets' lemmas take precedence in
					// duplicate and against-type checks.
					this.addLemmaToList(lemmaIDs, lemmaTypes, petData.getLemmas());
				}
			}

			// The difficulty follows the size of the merged lemma list, after duplicates and
			// conflicting lemmas have been dropped.
			m_view.difficultyLabel.setText(this.getDifficultyName(lemmaIDs.Count));
			m_lemmaAssist.setDatas(lemmaIDs);
			m_lemmaExtendAssist.reset();

			// Details are drawn directly from firstPetID. If slot 0 is empty, they are cleared.
			m_view.petItemGroup.selectChildWrapperByIndex(0);
			if (firstPetID > 0) {
				this.updateDetails(firstPetID);
			}
			else {
				this.clearDetails();
			}

			// Free refreshes come from the RefreshPetCopyCount day limit. Only when none are left
			// are paid refreshes counted from the PetCopyFightCount limit, with the cost row for
			// doneCount + 1.
			int totalRefreshCount = 0;
			int vipRefreshCount = 0;
			WantedComsumeConfigData wantedConsumeData = null;
			LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_RefreshPetCopyCount);
			if (limitInfo != null) {
				totalRefreshCount = limitInfo.totleCount - limitInfo.doneCount;
			}
			if (totalRefreshCount <= 0) {
				limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PetCopyFightCount);
				if (limitInfo != null) {
					vipRefreshCount = limitInfo.totleCount - limitInfo.doneCount;
					if (vipRefreshCount > 0) {
						wantedConsumeData = ConfigDataManagerCenter.getConfig(limitInfo.doneCount + 1, WantedComsumeConfigData.TYPE_PET_COPY);
					}
				}
			}

			// Three display states follow: free, paid or none. doCopyRefresh treats a visible
			// freeRefreshContainer as the free path. In the none state that container is visible
			// too, but the refresh button is disabled.
			if (totalRefreshCount > 0) {
				m_view.refreshButton.isEnabled = true;
				m_view.freeRefreshContainer.show();
				// NumberStrings is used for values 0 to 9 and plain ToString for larger ones. For
				// example, 2 free refreshes left shows NumberStrings[2], while 12 shows "12".
				if (totalRefreshCount <= 9) {
					m_view.freeRefreshLabel.setText(GameFunction.NumberStrings[totalRefreshCount]);
				}
				else {
					m_view.freeRefreshLabel.setText(totalRefreshCount.ToString());
				}
				m_view.noRefreshLabel.hide();
				m_view.goldRefreshContainer.hide();
			}
			else if (vipRefreshCount > 0) {
				m_view.refreshButton.isEnabled = true;
				m_view.goldRefreshContainer.show();
				if (wantedConsumeData != null) {
					ConsumeConfigData consumeData = ConfigDataManagerCenter.getInstance().getData(40, wantedConsumeData.getConsume()) as ConsumeConfigData;
					if (consumeData != null) {
						// The cost icon sprite name is built from the key of the first asset; its
						// amount goes into the label.
						m_view.goldRefreshIcon.spriteName = "attr" + consumeData.getAssetList()[0].m_key;
						int value = consumeData.getAssetList()[0].m_value;
						if (value <= 9) {
							m_view.goldRefreshLabel.setText(GameFunction.NumberStrings[value]);
						}
						else {
							m_view.goldRefreshLabel.setText(value.ToString());
						}
					}
					else {
						m_view.goldRefreshIcon.spriteName = string.Empty;
						m_view.goldRefreshLabel.clearText();
					}
				}
				else {
					m_view.goldRefreshIcon.spriteName = string.Empty;
					m_view.goldRefreshLabel.clearText();
				}
				m_view.freeRefreshContainer.hide();
				m_view.noRefreshLabel.hide();
			}
			else {
				m_view.refreshButton.isEnabled = false;
				m_view.freeRefreshContainer.show();
				m_view.noRefreshLabel.hide();
				m_view.goldRefreshContainer.hide();
			}

			// The refreshOnly path is used when new info replaces info that was already cached. It
			// skips fight counts, the guide notice and the first-award popup.
			if (refreshOnly) {
				return;
			}

			this.updateFightCounts();
			this.onShowMainUIsComplete();
		}

		protected void updateFightCounts()
		{
			// The current count comes from a role attribute. The maximum comes from the VIP config
			// for the player's VIP level and falls back to 5 if that row is missing.
			int fightCount = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_PetCopyFight);
			int vipLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();
			VipConfigData vipData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP, vipLevel) as VipConfigData;
			int maxFightCount = (vipData != null) ? vipData.getPetCopyCount() : 5;

			if (fightCount <= 9) {
				m_view.fightCountLabels[0].setText(GameFunction.NumberStrings[fightCount]);
			}
			else {
				m_view.fightCountLabels[0].setText(fightCount.ToString());
			}

			if (maxFightCount <= 9) {
				m_view.fightCountLabels[1].setText(GameFunction.NumberStrings[maxFightCount]);
			}
			else {
				m_view.fightCountLabels[1].setText(maxFightCount.ToString());
			}

			// The countdown label is shown, empty, only below the maximum. Its text is filled
			// later by doRefreshCDTime and doRefreshCDTimeValue.
			if (fightCount >= maxFightCount) {
				m_view.fightCDLabel.hide();
			}
			else {
				m_view.fightCDLabel.clearText();
				m_view.fightCDLabel.show();
			}
			
			// At zero fights the button is both disabled and hidden, and a notice is shown
			// instead.
			if (fightCount <= 0) {
				m_view.noFightCountLabel.show();
				m_view.fightButton.isEnabled = false;
				m_view.fightButton.hide();
			}
			else {
				m_view.noFightCountLabel.hide();
				m_view.fightButton.show();
				m_view.fightButton.isEnabled = true;
			}
		}

		protected void doRefreshCDTime(ClientCDInfo cdInfo)
		{
			// A null argument, as from CD_INFO_NOTI, means the pet copy CD is looked up from the
			// player controller. A non-null CD of another type is ignored.
			if (cdInfo == null) {
				cdInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCDInfo((int)com.bridano.v2.enm.kCDType.enmCDType_PetCopyCount);
			}
			else if (cdInfo.cdtype != (int)com.bridano.v2.enm.kCDType.enmCDType_PetCopyCount) {
				return;
			}

			// A missing or expired CD redraws the fight counts, which hides the label at the
			// maximum or clears it. Otherwise the remaining time is shown in parentheses.
			if (cdInfo == null || cdInfo.lefttime <= 0) {
				this.updateFightCounts();
			}
			else {
				string strTime = GameFunction.getCountDownStr(cdInfo.lefttime);
				m_view.fightCDLabel.setText("(" + strTime + ")");
			}
		}

		protected void doRefreshCDTimeValue(ClientCDInfo cdInfo)
		{
			// Per-tick update: changes only the countdown text and ignores every CD type except
			// the pet copy count.
			if (cdInfo == null) {
				return;
			}
			if (cdInfo.cdtype != (int)com.bridano.v2.enm.kCDType.enmCDType_PetCopyCount) {
				return;
			}

			string strTime = GameFunction.getCountDownStr(cdInfo.lefttime);
			m_view.fightCDLabel.setText("(" + strTime + ")");
		}

		protected void addLemmaToList(List<int> list, List<int> typeList, List<int> lemmas)
		{
			CopyLemmaConfigData lemmaData = null;
			int count = lemmas.Count;
			for (int i = 0; i < count; ++i) {
				// Keeps list and typeList parallel. It skips IDs already present, lemmas without
				// config, and lemmas whose against IDs match a type accepted earlier. For example,
				// if pet A adds a lemma of type 1, a later lemma with against IDs [1] is dropped.
				if (list.IndexOf(lemmas[i]) != -1) {
					continue;
				}

				lemmaData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.TYPE_CONFIG_COPY_LEMMA, lemmas[i]) as CopyLemmaConfigData;
				if (lemmaData == null) {
					continue;
				}

				if (this.containsAgainstLemma(typeList, lemmaData.getAgainstIDs())) {
					continue;
				}

				list.Add(lemmas[i]);
				typeList.Add(lemmaData.getType());
			}
		}

		protected bool containsAgainstLemma(List<int> typeList, List<int> againstLemmas)
		{
			// An empty against list never conflicts.
			if (againstLemmas.Count <= 0) {
				return false;
			}
			
			int count = againstLemmas.Count;
			for (int i = 0; i < count; ++i) {
				// A match means one of the against IDs appears among the accepted lemma types, not
				// among the lemma IDs.
				if (typeList.IndexOf(againstLemmas[i]) != -1) {
					return true;
				}
			}
			return false;
		}

		protected void onShowMainUIsComplete()
		{
			// Tells the guide system that the window content is ready.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("PET_COPY_UI_PREPARED");

			//alert first dropped pet
			MessageAwardDropNoti dropInfo = GlobalStateCenter.getInstance().getGlobalStateObject(GlobalStateCenter.StateType.PET_COPY_FIRST_AWARD) as MessageAwardDropNoti;
			if(dropInfo != null) {
				// The global state is cleared before the popup is requested, so the first-award
				// popup opens once per stored award.
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PET_COPY_FIRST_AWARD, null);
				SendNotification("OPEN_PET_FIRST_AWARD", dropInfo);
			}
		}

		protected void updateDetails(int itemID)
		{
			int cItemID = itemID;
			ItemConfigData itemConfigData = (ConfigDataManagerCenter.getInstance().getData(32, cItemID) as ItemConfigData);
			NPetConfigData npetConfig = (ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET, cItemID) as NPetConfigData);
			// Both the item config and the NPET config are required; if either is missing, the
			// details are cleared.
			if (itemConfigData == null) {
				this.clearDetails();
				return;
			}
			if (npetConfig == null) {
				this.clearDetails();
				return;
			}

			m_view.petNameLabel.setText(itemConfigData.getName());
			m_view.petDescLabel.setText(itemConfigData.getDesc());

			// The position in m_petIDs links this pet to its piece ID and role ID in the parallel
			// lists.
			int index = m_petIDs.IndexOf(cItemID);
			int pieceItemID = m_petPieceIDs[index];
			int roleID = m_petRoleIDs[index];

			ItemConfigData pieceItemData = (pieceItemID > 0) ?
				(ConfigDataManagerCenter.getInstance().getData(32, pieceItemID) as ItemConfigData) :
				null;
			RoleConfigData roleConfig = (roleID > 0) ?
				(ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, roleID) as RoleConfigData) :
				null;

			if (roleConfig != null) {
				// m_modelID is overwritten, so later releases in clearDetails and on hide or
				// destroy target this model.
				m_modelID = roleConfig.getModelID();

				m_view.petRender.show();
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetRenderTextureByModelID(m_modelID, m_view.petRender);
			}
			else {
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(m_modelID, m_view.petRender, true);
				
				m_view.petRender.hide();
			}

			// Pets found in the pet package switch the panel from piece and compose progress to
			// owned-pet details, and only the first matching item is used.
			List<ClientItem> items = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, cItemID);
			if (items == null || items.Count <= 0) {
				m_view.petInfoContainer.hide();
				m_view.petGainContainer.hide();
				m_view.pieceInfoContainer.show();
				
				this.updatePieceDetails(pieceItemData, itemConfigData, npetConfig);
			}
			else {
				m_view.pieceInfoContainer.hide();
				m_view.petInfoContainer.show();
				m_view.petGainContainer.show();
				
				this.updatePetDetails(items[0], pieceItemData, itemConfigData, npetConfig);
			}
		}

		protected void clearDetails()
		{
			// Releases by the current m_modelID but does not reset it, so a later release uses the
			// same ID.
			ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(m_modelID, m_view.petRender, true);
			m_view.petRender.hide();

			this.clearPieceDetails();
			this.clearPetDetails();

			m_view.petNameLabel.clearText();
			m_view.petDescLabel.clearText();
			m_view.pieceInfoContainer.hide();
			m_view.petInfoContainer.hide();
		}

		protected void updatePieceDetails(ItemConfigData pieceItemConfig, ItemConfigData petItemConfig, NPetConfigData petConfig)
		{
			if (petItemConfig == null) {
				this.clearPieceDetails();
				return;
			}
			
			// The enhance row key combines rank ID and initial rank. For example, rank ID 12 and
			// initial rank 3 give 12 * 1000 + 3 = 12003.
			int rankID = petConfig.getRankID();
			int initRank = petConfig.getInitRank();
			int id = rankID * 1000 + initRank;
			NPetEnhanceConfigData enhanceConfigData = ConfigDataManagerCenter.getInstance().getData(195, id) as NPetEnhanceConfigData;
			
			m_view.pieceTypeLabel.setText(ConfigDataManagerCenter.getTypeName(petConfig.getAttrType()));
			m_view.pieceTypeIcon.spriteName = "peticon_" + petConfig.getAttrType();
			
			m_view.pieceQualityLabel.setText(ConfigDataManagerCenter.getQualityName(petItemConfig.getQuality()));
			m_view.pieceQualityIcon.spriteName = "pet_quality" + petItemConfig.getQuality();
			
			List<KeyValueVO> attriList = (enhanceConfigData != null) ?
				enhanceConfigData.getAttriList() :
					null;
			
			int count = m_view.petAttrItems.Count;
			for (int i = 0; i < count; ++i) {
				if (attriList != null && i < attriList.Count) {
					m_view.pieceAttrItems[i].show();
					m_view.pieceAttrItemIcons[i].spriteName = "icon_pkAttr_" + attriList[i].m_key;
					m_view.pieceAttrItemNames[i].setText(ConfigDataManagerCenter.getPkAttriName(attriList[i].m_key));
					m_view.pieceAttrItemValues[i].setText(attriList[i].m_value.ToString());
				}
				else {
					m_view.pieceAttrItems[i].hide();
				}
			}
			
			// The compose hook shows the piece item when one exists and otherwise the pet item
			// itself.
			UIUtility.hookWrapperLazyObject(((pieceItemConfig != null) ? pieceItemConfig.getId() : petItemConfig.getId()), m_view.composeItemHook);
			m_view.composeItemHook.backgroundSprite = "item_bg_" + petItemConfig.getQuality();
			m_view.composeTitleLabel.setText((pieceItemConfig != null) ? pieceItemConfig.getName() : petItemConfig.getName());
			
			// Progress uses the first entry of the pet item's diamond compose consume. The
			// player's count of that entry's key is set against its required value.
			KeyValueVO petConsume = ConsumeUtility.getComsumeListFirstVO(petItemConfig.getDiamondComposeConsume(), 1);
			int petConsumed = ConsumeUtility.getMyCountBy(petConsume.m_key);
			m_view.composeProgressBar.setValue(petConsumed, 0, petConsume.m_value);
			m_view.composeValueLabels[0].setText(petConsumed.ToString());
			m_view.composeValueLabels[1].setText(petConsume.m_value.ToString());
			
			// The compose button is hidden in every case on this path.
			m_view.composeButton.hide();
		}

		protected void clearPieceDetails()
		{
			// Resets only the piece panel widgets. clearDetails hides the container itself.
			m_view.composeItemHook.clearHookData();
			for (int i = 0; i < m_view.pieceAttrItems.Count; ++i) {
				m_view.pieceAttrItems[i].hide();
			}
			m_view.pieceTypeIcon.spriteName = string.Empty;
			m_view.pieceTypeLabel.clearText();
			m_view.pieceQualityIcon.spriteName = string.Empty;
			m_view.pieceQualityLabel.clearText();
			m_view.composeTitleLabel.clearText();
		}

		protected void updatePetDetails(ClientItem petItemInfo, ItemConfigData pieceItemConfig, ItemConfigData petItemConfig, NPetConfigData petConfig)
		{
			// All three arguments are needed; pieceItemConfig may be null and then the pet item ID
			// is used for the hook.
			if (petItemInfo == null || petItemConfig == null || petConfig == null) {
				this.clearPetDetails();
				return;
			}
			
			m_view.pieceTypeLabel.setText(ConfigDataManagerCenter.getTypeName(petConfig.getAttrType()));
			m_view.pieceTypeIcon.spriteName = "peticon_" + petConfig.getAttrType();
			
			m_view.petQualityLabel.setText(ConfigDataManagerCenter.getQualityName(petItemConfig.getQuality()));
			m_view.petQualityIcon.spriteName = "pet_quality" + petItemConfig.getQuality();
			
			Dictionary<int, int> attrDict = AppCC.instance.itemController.getNPetAddOn(petItemInfo.item_id);
			int index = 0;
			// Attributes appear in the dictionary's enumeration order. Entries beyond the number
			// of slots are not shown, but index still counts them.
			foreach(int key in attrDict.Keys) {
				if (index < m_view.petAttrItems.Count) {
					m_view.petAttrItems[index].show();
					m_view.petAttrItemIcons[index].spriteName = "icon_pkAttr_" + key;
					m_view.petAttrItemNames[index].setText(ConfigDataManagerCenter.getPkAttriName(key));
					m_view.petAttrItemValues[index].setText(ConfigDataUtility.getPkAttrValueStrWithouTitle(key, attrDict[key]));
				}
				index += 1;
			}
			if (index < m_view.petAttrItems.Count) {
				int count = m_view.petAttrItems.Count;
				for (int i = index; i < count; ++i) {
					m_view.petAttrItems[i].hide();
				}
			}
			
			// Stars are walked from the last icon to the first, so star value 1 is the last icon.
			// For example, pet_rank 3 with max rank 5 and 5 icons gives curRank 2 and nextRank 3.
			// Values 1 and 2 are filled, 3 is empty but shown, and 4 and 5 are hidden.
			int curRank = petItemInfo.pet_rank - 1;
			int nextRank = curRank + 1;
			int maxRank = petConfig.getMaxRank();
			int tempStarCount = m_view.rankStarIcons.Count;
			int tempStarIndex = 0;
			for (int i = tempStarCount - 1; i >= 0; --i) {
				int tempStarValue = tempStarIndex + 1;
				UISpriteWrapper tempStar = m_view.rankStarIcons[i];
				if (curRank >= tempStarValue) {
					tempStar.spriteName = "star_5o";
				}
				else {
					tempStar.spriteName = "star_5oEmpty";
				}
				if (tempStarValue <= maxRank) {
					tempStar.show();
				}
				else {
					tempStar.hide();
				}
				if (tempStarValue > nextRank) {
					tempStar.hide();
				}
				tempStarIndex += 1;
			}
			
			UIUtility.hookWrapperLazyObject(((pieceItemConfig != null) ? pieceItemConfig.getId() : petItemConfig.getId()), m_view.rankItemHook);
			NPetRankConfigData tempRankConfig = ConfigDataManagerCenter.getNpetConfigBy(petConfig.getRankID(), petItemInfo.pet_rank);
			NPetRankConfigData nextRankConfig = ConfigDataManagerCenter.getNpetConfigBy(petConfig.getRankID(), petItemInfo.pet_rank + 1);
			// At or above the max rank, only the full marker is shown; otherwise the next rank's
			// consume cost is shown.
			if (petItemInfo.pet_rank >= maxRank) {
				m_view.rankValueContainer.hide();
				m_view.rankFullContainer.show();
			}
			else {
				m_view.rankFullContainer.hide();
				m_view.rankValueContainer.show();
				// Both labels default to zero in case no matching piece is found in the consume
				// assets.
				m_view.rankValueLabels[0].setText(GameFunction.NumberStrings[0]);
				m_view.rankValueLabels[1].setText(GameFunction.NumberStrings[0]);
				
				int count = nextRankConfig.getConsume().m_value;
				ConsumeConfigData consumeData = ConfigDataManagerCenter.getInstance().getData(40, nextRankConfig.getConsume().m_key) as ConsumeConfigData;
				if (consumeData != null) {
					int pieceID = 0;
					int pieceCount = 0;
					ItemConfigData parentItem = null;
					List<KeyValueVO> assetList = consumeData.getAssetList();
					count = assetList.Count;
					for (int i = 0; i < count; ++i) {
						// A consume asset counts as the pet's piece when it is in the item range,
						// is a normal item, and its extra points to a pet-type item. If several
						// match, the last one wins.
						if (!ItemConfigData.isItemRange(assetList[i].m_key)) {
							continue;
						}
						
						parentItem = ConfigDataManagerCenter.getInstance().getData(32, assetList[i].m_key) as ItemConfigData;
						if (parentItem == null) {
							continue;
						}
						
						if (parentItem.getFuncType() != (int)ItemConfigData.FUN_TYPE_NORMAL) {
							continue;
						}
						
						if (parentItem.getExtra() <= 0) {
							continue;
						}
						
						parentItem = ConfigDataManagerCenter.getInstance().getData(32, parentItem.getExtra()) as ItemConfigData;
						if (parentItem == null) {
							continue;
						}
						
						if (parentItem.getFuncType() != (int)ItemConfigData.FUN_TYPE_PET) {
							continue;
						}
						
						pieceID = assetList[i].m_key;
						pieceCount = assetList[i].m_value;
					}
					
					if (pieceID > 0) {
						// The owned count turns red when it is below the count needed for the next
						// rank.
						int hasCount = ApplicationControllerCenter.getInstance().itemController.getTotalItemCount(pieceID);
						m_view.rankValueLabels[0].setText(hasCount.ToString());
						m_view.rankValueLabels[1].setText(pieceCount.ToString());
						if (hasCount < pieceCount) {
							m_view.rankValueLabels[0].color = Color.red;
						}
						else {
							m_view.rankValueLabels[0].color = Color.white;
						}
					}
				}
			}
		}

		protected void clearPetDetails()
		{
			// Resets every star to empty and hides the attributes and both rank containers.
			m_view.rankItemHook.clearHookData();
			
			int count = m_view.rankStarIcons.Count;
			for (int i = 0; i < count; ++i) {
				m_view.rankStarIcons[i].spriteName = "star_5oEmpty";
			}
			
			count = m_view.petAttrItems.Count;
			for (int i = 0; i < count; ++i) {
				m_view.petAttrItems[i].hide();
			}
			
			m_view.petQualityIcon.spriteName = string.Empty;
			m_view.petQualityLabel.clearText();
			
			m_view.rankFullContainer.hide();
			m_view.rankValueContainer.hide();
		}

		protected void clearPetHooks()
		{
			// petItemEffects is indexed by the hook count, so both view lists are expected to have
			// the same length.
			int count = m_view.petItemHooks.Count;
			for (int i = 0; i < count; ++i) {
				m_view.petItemHooks[i].clearHookData();
				m_view.petItemEffects[i].hide();
			}
		}

		protected void doCopyRefresh()
		{
			// The free or paid path is read from container visibility set in showMainUIs. The bool
			// sent with the notification tells the handler which path was taken.
			if (m_view.freeRefreshContainer.visible) {
				this.lockView();
				
				// The listener is registered before the send, so the success or failure callback
				// can unlock the view.
				ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_RefreshPetCopyReq_C, this);
				this.sendNotification("REFRESH_PET_COPY_DO", true);
			}
			else {
				// The paid path checks the cost first and does not lock the view if the player
				// cannot pay.
				if (!this.checkRefreshConsume()) {
					return;
				}
				
				this.lockView();
				
				ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_RefreshPetCopyReq_C, this);
				this.sendNotification("REFRESH_PET_COPY_DO", false);
			}
		}

		// =======================================================
		// events methods start
		// =======================================================
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			// These are the notifications handled by handleNotificationInner below.
			listInnerNotifies.Add("PET_COPY_INFO_NOTI");
			listInnerNotifies.Add("BACK_ONLINE_NOTI");
			listInnerNotifies.Add("RESET_GAME_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("CD_INFO_NOTI");
			listInnerNotifies.Add("CD_COUNT_DONW");
			listInnerNotifies.Add("END_CD_COUNT_DONW");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("PET_COPY_INFO_NOTI")) {
				// The first arrival, with nothing cached, takes the full draw path. Later arrivals
				// redraw only slots, lemmas and refresh cost.
				bool refreshOnly = (PetCopyMediator.m_copyInfo != null);

				PetCopyMediator.m_copyInfo = notification.Body as MessagePetCopyInfoNoti;
				// All four lists are cleared together before the rebuild to keep them parallel. If
				// the body is not the expected message type, the cache becomes null and the lists
				// stay empty.
				m_petIDs.Clear();
				m_petPieceIDs.Clear();
				m_petRoleIDs.Clear();
				m_petRoleInIDsBattle.Clear();

				if (PetCopyMediator.m_copyInfo != null) {

					ItemConfigData parentConfig = null;
					ItemConfigData childConfig = null;
					ItemConfigData petItemConfig = null;
					NPetConfigData petConfig = null;

					int count = PetCopyMediator.m_copyInfo.vattr.Count;
					for (int i = 0; i < count; ++i) {
						if (!ItemConfigData.isItemRange(PetCopyMediator.m_copyInfo.vattr[i].key)) {
							continue;
						}

						parentConfig = ConfigDataManagerCenter.getInstance().getData(32, PetCopyMediator.m_copyInfo.vattr[i].key) as ItemConfigData;
						if (parentConfig == null) {
							continue;
						}
						
						childConfig = null;
						petItemConfig = null;
						petConfig = null;
						// A normal item with a positive extra is treated as a piece and resolved
						// to its pet item. A pet-type item is used directly. Any other entry is
						// skipped.
						if (parentConfig.getFuncType() == (int)ItemConfigData.FUN_TYPE_NORMAL) {
							if (parentConfig.getExtra() > 0) {
								petItemConfig = ConfigDataManagerCenter.getInstance().getData(32, parentConfig.getExtra()) as ItemConfigData;
								if (petItemConfig == null) {
									continue;
								}
								childConfig = parentConfig;
							}
						}
						else if (parentConfig.getFuncType() == (int)ItemConfigData.FUN_TYPE_PET) {
							petItemConfig = parentConfig;
						}
						if (petItemConfig == null) {
							continue;
						}
						
						petConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET, petItemConfig.getId()) as NPetConfigData;
						if (petConfig == null) {
							continue;
						}

						// Pets of the universal type are left out of the slots.
						if (petConfig.getPetType() == (int)ENPetType.ENPetType_Universal) {
							continue;
						}

						this.addPetBySort(petConfig, childConfig);
					}

					// While the window is hidden, the cache is still updated, and the next
					// doPrepareWindow draws from it.
					if (isWindowVisibled()) {
						this.showMainUIs(refreshOnly);
					}
				}
			}
			else if (notification.Name.Equals("BACK_ONLINE_NOTI")) {
				// The cache is dropped when back online in the city or outside a pet copy. If the
				// window is visible, it is cleared and a new request is sent.
				if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY) || ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() != CopyDefine.COPY_TYPE_PET) {
					PetCopyMediator.m_copyInfo = null;
					if (isWindowVisibled()) {
						this.clearDetails();
						this.clearPetHooks();
						this.sendNotification("GET_PET_COPY_INFO_DO");
					}
				}
			}
			else if (notification.Name.Equals("RESET_GAME_NOTI")) {
				// Clears every static cache and the difficulty table, so the next use starts from
				// the config and a new request.
				m_difficultys = null;
				PetCopyMediator.m_copyInfo = null;
				m_petIDs.Clear();
				m_petPieceIDs.Clear();
				m_petRoleIDs.Clear();
				m_petRoleInIDsBattle.Clear();
				PetCopyMediator.m_petMaxQulity = 0;
			}
			else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE")) {
				// This guard and the ones below skip UI work while the window is hidden.
				if (!isWindowVisibled()) {
					return;
				}
				setMyValue();
			}
			else if (notification.Name.Equals("CD_INFO_NOTI")) {
				if (!isWindowVisibled()) {
					return;
				}
				this.doRefreshCDTime(null);
			}
			else if (notification.Name.Equals("CD_COUNT_DONW")) {
				if (!isWindowVisibled()) {
					return;
				}
				this.doRefreshCDTimeValue(notification.Body as ClientCDInfo);
			}
			else if (notification.Name.Equals("END_CD_COUNT_DONW")) {
				if (!isWindowVisibled()) {
					return;
				}
				this.doRefreshCDTime(notification.Body as ClientCDInfo);
			}
		}

		protected void addPetBySort(NPetConfigData petConfig, ItemConfigData pieceItemConfig)
		{
			// Sorting is descending by getSort. The new pet goes before the first existing pet
			// with a smaller sort, and equal sorts keep arrival order. For example, existing sorts
			// [9, 5] with a new 7 give [9, 7, 5], and a new 5 is appended after the existing 5.
			if (PetCopyMediator.m_petIDs.Count > 0) {
				NPetConfigData tempPetConfig = null;
				int count = PetCopyMediator.m_petIDs.Count; 
				for (int i = 0; i < count; ++i) {
					tempPetConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.NPET, PetCopyMediator.m_petIDs[i]) as NPetConfigData;
					if (tempPetConfig.getSort() < petConfig.getSort()) {
						// All four lists are inserted at the same index so they stay parallel.
						PetCopyMediator.m_petIDs.Insert(i, petConfig.getId());
						PetCopyMediator.m_petRoleIDs.Insert(i, petConfig.getConfigID());
						PetCopyMediator.m_petPieceIDs.Insert(i, (pieceItemConfig != null) ? pieceItemConfig.getId() : 0);
						if (petConfig.getLemmas().Count > 0) {
							PetCopyMediator.m_petRoleInIDsBattle.Insert(i, petConfig.getConfigID());
						}
						else {
							PetCopyMediator.m_petRoleInIDsBattle.Insert(i, 0);
						}
						return;
					}
				}
			}
			
			// Appended when the list is empty or no existing pet has a smaller sort.
			PetCopyMediator.m_petIDs.Add(petConfig.getId());
			PetCopyMediator.m_petRoleIDs.Add(petConfig.getConfigID());
			PetCopyMediator.m_petPieceIDs.Add((pieceItemConfig != null) ? pieceItemConfig.getId() : 0);
			if (petConfig.getLemmas().Count > 0) {
				PetCopyMediator.m_petRoleInIDsBattle.Add(petConfig.getConfigID());
			}
			else {
				PetCopyMediator.m_petRoleInIDsBattle.Add(0);
			}
		}

		// IUITWeenerWrapperQueueListener -------------------------------
		public override void onUITweenerWrapperQueueComplete (IUITWeenerWrapperQueuePlayer player, object param)
		{
			base.onUITweenerWrapperQueueComplete (player, param);
		}
		
		// IUIWindowWrapperEventListener -------------------------------
		public void onUIWindowWrapperCloseClick(UIWindowWrapper wrapper) {
			// Closing through the window frame hides the window, the same as the close button.
			this.hideWindow();
		}
		public void onUIWindowWrapperHelpClick(UIWindowWrapper wrapper) {
			
		}

		// IUIButtonWrapperEventListener -------------------------------
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			if (wrapper.Equals(m_view.closeButton)) {
				this.hideWindow();
			}
			else if (wrapper.Equals(m_view.fightButton)) {
				// Locks the view and registers the enter-copy listener before the enter request is
				// sent with the cached copy ID.
				this.lockView();
				
				ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C, this);
				this.sendNotification("ENTER_SINGLE_COPY_DO", PetCopyMediator.m_copyInfo.copyid);
			}
			else if (wrapper.Equals(m_view.refreshButton)) {
				ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.PET_COPY_HINT_QULITY);
				// When the best pet on offer meets the hint quality, a confirmation is shown
				// instead of refreshing. Ok reaches doCopyRefresh through onPromptResponse.
				if (constConfig != null && PetCopyMediator.m_petMaxQulity >= constConfig.getFirstIntValue()) {
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
						LanguageConfig.instance.getCommonString(2131),
						string.Empty,
						null,
						PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,
						this,
						PromptDefine.AudioStyle.Confirm);
					return;
				}
				
				this.doCopyRefresh();
			} else if(wrapper.Equals(m_view.lemmaTipsButton)) {
				AppCC.instance.popUpController.showPopInfo(1, LanguageConfig.instance.getCommonString(2133));
			} else if(wrapper.Equals(m_view.m_btnShop)) {
				// Both of these buttons only open other UI and send no copy request.
				this.SendNotification("OPEN_D_SHOPBY", 12);
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
			
		}

		public void onGroupSelectUIToggleButtonWrapper(UIToggleButtonWrapperGroup group, UIToggleImageButtonWrapper wrapper)
		{
			// Empty slots carry a null param set in showMainUIs, and a param of 0 or below also
			// clears the details.
			if (wrapper.getParam() == null) {
				this.clearDetails();
				return;
			}

			int itemID = (int)wrapper.getParam();
			if (itemID <= 0) {
				this.clearDetails();
				return;
			}

			this.updateDetails(itemID);
		}

		// IPromptEventListener -------------------------------
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// Only Ok continues the refresh; any other button leaves the current pets in place.
			if (buttonStyle == PromptDefine.ButtonStyle.Ok) {
				this.doCopyRefresh();
			}
		}

		// IMessageSendEventListener --------------------------
		public void onMessageSendSuccess(int msgId)
		{
			// Both messages unlock on success, so the buttons come back once the send completes.
			if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C) {
				this.unlockView();
			}
			else if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_RefreshPetCopyReq_C) {
				this.unlockView();
			}
		}
		public void onMessageSendFailed(int msgId)
		{
			// Failure unlocks too, so a failed send does not leave fight and refresh disabled.
			if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C) {
				this.unlockView();
			}
			else if (msgId == (int)com.bridano.v2.copy.kCopy.kMessageCopy_RefreshPetCopyReq_C) {
				this.unlockView();
			}
		}
		// =======================================================
		// events methods end
		// =======================================================
	}
}
