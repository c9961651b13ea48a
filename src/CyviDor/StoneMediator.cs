/*
 * Mediator of the stone window. It loads the StoneView and its weapon icon atlas and registers a
 * guide target handler. While the window is visible, it keeps the view in step with item, weapon,
 * pet, LING_SHOU_NOTI and cooldown notifications. doPrepareWindow resets the view and runs
 * initData, which refreshes each list and sets the player render texture; hiding and destroying
 * the window release the render textures again. Role attribute changes are split into a power
 * gain, sent as ADD_PK_POWER, and the other attributes, shown as a float-up prompt.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.item;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	internal class StoneMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
	{
		private StoneView m_view;
		/// <summary>
		/// Attribute changes other than power from the last ROLE_ATTR_CHANGE, shown by
		/// playPowerNum.
		/// </summary>
		private List<KeyValueVO> m_attrvoList;
		/// <summary>
		/// Power change waiting to be played; playPowerNum sets it back to zero afterwards.
		/// </summary>
		private int m_addPower;
		public StoneMediator () : base ("STONE_MEDIATOR", "StonePF", (CommonEnumDefine.WindowLayerIndex)3, -1, false, 0f, false, true, false)
		{

		}

		protected override bool showPromptIfSystenClosed ()
		{
			return true;
		}

		/// <summary>
		/// Returns the view, or null after the window is destroyed.
		/// </summary>
		public StoneView getLingShouView ()
		{
			return this.m_view;
		}

		protected override void doInitUIs (GameObject view)
		{
			this.m_view = view.GetComponent<StoneView> ();
			this.m_attrvoList = new List<KeyValueVO> ();
			int career = AppCC.instance.myPlayerController.getRoleData ().getCareer ();
			string weaponBigIconAtlasPath = ResourcePath.getWeaponBigIconAtlasPath (career);
			// The atlas is chosen by the player's career and stored on the view.
			this.m_view.m_atlas = ApplicationControllerCenter.getInstance ().loadApplicationController ().startLoadNow<UIAtlas> (LoadApplicationController.LoadAssetType.Atlas, weaponBigIconAtlasPath, weaponBigIconAtlasPath, false, false, false);
			// doDestroyWindowInner unregisters this handler. The handler finds view items by
			// index.
			ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().registerGuideTargetHandler ("SELECT_STONE_ITEM_BY_INDEX", new GuideApplicationController.GuideTargetHandler (this.onSelectStoneItemByIndex));
		}

		protected override void listNotificationInterestsInner (List<string> listInnerNotifies)
		{
			listInnerNotifies.Add ("ITEM_INFO_NOTI");
			listInnerNotifies.Add ("ROLE_ATTR_CHANGE");
			listInnerNotifies.Add ("SET_PET_DIAMOND_END");
			listInnerNotifies.Add ("WEAPON_NOTI");
			listInnerNotifies.Add ("PET_INFO_CHANCE_NOTI");
			listInnerNotifies.Add ("ITEM_CHANGE_SHOW_NOTI");
			listInnerNotifies.Add ("LING_SHOU_NOTI");
			listInnerNotifies.Add ("CD_COUNT_DONW");
			listInnerNotifies.Add ("END_CD_COUNT_DONW");
		}

		private void playPowerNum ()
		{
			// A zero power change plays nothing, and the attribute prompt is skipped as well.
			if (this.m_addPower == 0) {
				return;
			}
			base.SendNotification ("ADD_PK_POWER", this.m_addPower);
			AppCC.instance.promptController.showAttrArtPromptFloatUpBox (this.m_attrvoList, PromptDefine.AudioStyle.Item);
			this.m_addPower = 0;
		}

		protected override void handleNotificationInner (INotification notification)
		{
			if (notification.Name.Equals ("ROLE_ATTR_CHANGE")) {
				// Each branch returns early while the window is not visible.
				if (!base.isWindowVisibled ()) {
					return;
				}
				this.m_attrvoList.Clear ();
				List<KeyValueVO> attrList = (List<KeyValueVO>)notification.Body;
				foreach (KeyValueVO attr in attrList) {
					if (attr.m_key == UserInfoProxy.POWER_KEY) {
						// If several power entries arrive, the last one is kept.
						this.m_addPower = attr.m_value;
					} else {
						this.m_attrvoList.Add (attr);
					}
				}
				this.playPowerNum ();
				return;
			}
			if (notification.Name.Equals ("CD_COUNT_DONW") || notification.Name.Equals ("END_CD_COUNT_DONW")) {
				if (!base.isWindowVisibled ()) {
					return;
				}
				ClientCDInfo clientCDInfo = (ClientCDInfo)notification.Body;
				// Only cooldown 9999 matters to this window; both the tick message and the end
				// message refresh the button.
				if (clientCDInfo.cdtype != 9999) {
					return;
				}
				this.judgeSendBtn ();
				return;
			} else if (notification.Name.Equals ("ITEM_INFO_NOTI")) {
				if (!base.isWindowVisibled ()) {
					return;
				}
				this.m_view.setDiamondList ();
				this.m_view.judgeToggleCanDo ();
				// The show type picks the list to refresh: 1 runs the weapon check, 2 the pet
				// equipment, 3 updateShouList and 4 updateAvatarList.
				if (this.m_view.getCurShowType () == 2) {
					this.m_view.updatePetEquipState ();
				} else if (this.m_view.getCurShowType () == 1) {
					this.m_view.judgeWeaponHasEquipOrBetterStone ();
				} else if (this.m_view.getCurShowType () == 3) {
					this.m_view.updateShouList (false);
				} else if (this.m_view.getCurShowType () == 4) {
					this.m_view.updateAvatarList (false);
				}
				this.m_view.updateTotleAttr ();
				return;
			} else if (notification.Name.Equals ("SET_PET_DIAMOND_END")) {
				if (!base.isWindowVisibled ()) {
					return;
				}
				MessagePetSetStoneReq petSetStoneMsg = (MessagePetSetStoneReq)notification.Body;
				this.m_view.onSetStone (petSetStoneMsg);
				return;
			} else if (notification.Name.Equals ("PET_INFO_CHANCE_NOTI")) {
				if (!base.isWindowVisibled ()) {
					return;
				}
				if (this.m_view.getCurShowType () == 2) {
					this.m_view.updatePetEquipState ();
				}
				this.m_view.judgeToggleCanDo ();
				return;
			} else if (notification.Name.Equals ("LING_SHOU_NOTI")) {
				if (!base.isWindowVisibled ()) {
					return;
				}
				if (this.m_view.getCurShowType () == 3) {
					this.m_view.updateShouList (false);
				}
				this.m_view.judgeToggleCanDo ();
				this.m_view.updateTotleAttr ();
				return;
			} else if (notification.Name.Equals ("WEAPON_NOTI")) {
				if (!base.isWindowVisibled ()) {
					return;
				}
				if (this.m_view.getCurShowType () == 1) {
					this.m_view.updateWeaponInfo ();
				}
				this.m_view.judgeToggleCanDo ();
				this.m_view.updateTotleAttr ();
				return;
			} else {
				if ("ITEM_CHANGE_SHOW_NOTI" == notification.Name) {
					if (!base.isWindowVisibled ()) {
						return;
					}
					this.showGetAward ((MessageAwardDropNoti)notification.Body);
				}
				return;
			}
		}

		protected void showGetAward (MessageAwardDropNoti msg)
		{
			// Awards with no system field, or from any system other than 38, show no tips.
			if (!msg.systemSpecified) {
				return;
			}
			if (msg.system == 38) {
				EffectMediator.showAwardCommonTips (msg.awards, null, null);
			}
		}

		private void judgeSendBtn ()
		{
			ClientCDInfo cDInfo = AppCC.instance.myPlayerController.getCDInfo (9999);
			int leftTime = 0;
			if (cDInfo != null) {
				leftTime = cDInfo.lefttime;
			}
			// A missing cooldown record counts as 0 time left, which enables the button. With 30
			// left, the button is disabled and shows text 703 filled with 30.
			if (leftTime <= 0) {
				this.m_view.m_btnOne.isEnabled = true;
				this.m_view.m_btnOne.m_imageLabel.text = LanguageConfig.instance.getCommonString (2280, new object[0]);
			} else {
				this.m_view.m_btnOne.isEnabled = false;
				this.m_view.m_btnOne.m_imageLabel.text = LanguageConfig.instance.getCommonString (703, new object[]{
					leftTime
				});
			}
		}

		protected override void doPrepareWindow ()
		{
			this.m_view.reset ();
			// reset runs before initData, so the refresh fills a cleared view.
			this.initData ();
		}

		protected override void doShowWindowInner ()
		{
			// Re-enables the close button, which the close click disables before hiding.
			this.m_view.m_btnClose.isCollideEnabled = true;
		}


		protected void initData ()
		{
			this.m_view.updatePetEquipState ();
			this.m_view.setDiamondList ();
			this.m_view.updateTotleAttr ();
			this.m_view.judgeToggleCanDo ();
			// The same 917 is passed to playRoleBehavior when the window is hidden or destroyed.
			ApplicationControllerCenter.getInstance ().textureRenderApplicationController().trySetMyRenderTexture(this.m_view.m_avatar, 917, false);
			this.judgeSendBtn ();
		}

		protected override void addEvent ()
		{
			this.m_view.m_btnClose.addListener (this);
		}

		protected override void removeEvent ()
		{
			this.m_view.m_btnClose.removeListener (this);
		}

		protected override void doHideWindowInner ()
		{
			if (this.m_view != null) {
                m_view.releaseLingShouAvatar();
				this.m_view.m_avatar.playRoleBehavior (917, true);
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(this.m_view.m_avatar, true);
                m_view.releaseAvatar();
                m_view.resetMyAvatar();
			}
		}

		protected override void doDestroyWindowInner ()
		{
			base.doDestroyWindowInner ();
			ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().unregisterGuideTargetHandler ("SELECT_STONE_ITEM_BY_INDEX");
			if (this.m_view != null) {
				this.m_view.releaseLingShouAvatar ();
				this.m_view.releaseAvatar ();
				this.m_view.m_avatar.playRoleBehavior (917, true);
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(this.m_view.m_avatar, true);
			}
			// After this, getLingShouView returns null.
			this.m_view = null;
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals (this.m_view.m_btnClose)) {

				this.m_view.m_btnClose.isCollideEnabled = false;
				this.hideWindow (false);
			}
		}

		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string promptKey = (string)param;
			if (promptKey.Equals ("jinjie-big")) {
			}
		}

		public GuideTarget onSelectStoneItemByIndex (string targetName)
		{
			int index = 0;
			// A non-numeric name, or an index with no item, returns null. An existing GuideTarget
			// on the item is reused; otherwise one is added.
			if (int.TryParse (targetName, out index)) {
				GameObject itemByIndex = this.m_view.getItemByIndex (index);
				if (itemByIndex != null) {
					GuideTarget guideTarget = itemByIndex.GetComponent<GuideTarget> ();
					if (guideTarget == null) {
						guideTarget = itemByIndex.AddComponent<GuideTarget> ();
					}
					guideTarget.targetType = GuideTarget.TargetType.Button;
					guideTarget.updatePositionAlways = true;
					return guideTarget;
				}
			}
			return null;
		}
	}
}
