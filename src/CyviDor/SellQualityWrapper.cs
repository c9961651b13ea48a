/*
 * Lets the player pick item qualities, collects the weapons or decorations in the given list whose
 * quality is picked, and sends them to be eaten (type 1) or sold (type 2). Each quality button
 * gets its quality as a parameter, parsed from its object name in onInitWrapper. Clicking a
 * quality button toggles it in sellQuality, and setCheck then rebuilds sellList from totleList.
 * setDetails uses the lists that onInitWrapper creates, so it must run after onInitWrapper, and it
 * calls reset first so that qualities below 4 start out checked. The sell button sends the current
 * sellList and closes the tips mediator.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
	public class SellQualityWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		/// <summary>
		/// These are the values of m_type, but setDetails and the click handler compare m_type with
		/// the literals 1 and 2, not with these names.
		/// </summary>
		public const int WEAPON = 1;
		public const int DECORATE = 2;
		public List<UIImageButtonWrapper> m_btnList;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnSell;
		public UILabelWrapper m_titleTxt;
		private int m_type;
		/// <summary>
		/// Candidate item uids passed to setDetails, which setCheck filters into sellList.
		/// </summary>
		private List<string> totleList;
		/// <summary>
		/// Uids from totleList whose quality is checked; setCheck rebuilds this list on every call,
		/// and the sell button sends it.
		/// </summary>
		private List<string> sellList;
		/// <summary>
		/// Checked qualities. Clicks toggle a value in or out instead of appending it, so each
		/// quality appears at most once.
		/// </summary>
		private List<int> sellQuality;
		/// <summary>
		/// One request object reused across sells; its eatids list is cleared and refilled before
		/// each send.
		/// </summary>
		private MessageWeaponEatReq msg;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose (m_btnSell, false, destroy, true);
			m_btnSell = null;
			UIWrapperHelper.instance.dispose (m_titleTxt, false, destroy, true);
			m_titleTxt = null;
			UIWrapperHelper.instance.dispose<UIImageButtonWrapper> (m_btnList, false, destroy, true);
			m_btnList = null;
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnSell.addListener (this);
			m_btnClose.addListener (this);
			this.sellList = new List<string> ();
			this.totleList = new List<string> ();
			this.sellQuality = new List<int> ();
			foreach (UIImageButtonWrapper qualityButton in this.m_btnList) {
				// Button object names must be integers, because int.Parse throws on any other
				// name. A button named 3 stores quality 3 as its param, and its key "quality"
				// sends its clicks to the toggle branch.
				int param = int.Parse (qualityButton.name);
				qualityButton.addListener (this);
				qualityButton.buttonKey = "quality";
				qualityButton.setParam (param);
			}
		}

		/// <summary>
		/// Checks every quality below 4 and unchecks the rest; for example, buttons 1 to 5 leave
		/// sellQuality as [1, 2, 3]. It does not rebuild sellList, so callers follow it with
		/// setCheck.
		/// </summary>
		public void reset ()
		{
			this.m_btnSell.isEnabled = true;
			this.sellQuality.Clear ();
			foreach (UIImageButtonWrapper qualityButton in this.m_btnList) {
				int quality = (int)qualityButton.getParam ();
				if (quality < 4) {
					this.sellQuality.Add (quality);
					qualityButton.m_noticeSP.show ();
				} else {
					qualityButton.m_noticeSP.hide ();
				}
			}
		}

		/// <summary>
		/// Call after the wrapper is initialised; reset only clears the checked qualities, and
		/// totleList is replaced by ids.
		/// </summary>
		public void setDetails (List<string> ids, int type)
		{
			this.reset ();
			this.m_type = type;
			this.totleList.Clear ();
			this.totleList.AddRange (ids);
			// A type other than 1 or 2 leaves the title text as it was.
			if (this.m_type == 1) {
				this.m_titleTxt.text = LanguageConfig.instance.getCommonString (2031, new object[0]);
			} else if (this.m_type == 2) {
				this.m_titleTxt.text = LanguageConfig.instance.getCommonString (2032, new object[0]);
			}
			this.setCheck ();
		}

		/// <summary>
		/// First shows the check mark on each button whose quality is in sellQuality. It then walks
		/// totleList and keeps each uid whose configured quality is checked.
		/// </summary>
		private void setCheck ()
		{
			this.sellList.Clear ();
			foreach (UIImageButtonWrapper qualityButton in this.m_btnList) {
				int quality = (int)qualityButton.getParam ();
				if (this.sellQuality.Contains (quality)) {
					qualityButton.m_noticeSP.show ();
				} else {
					qualityButton.m_noticeSP.hide ();
				}
			}
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData ();
			foreach (string itemUid in this.totleList) {
				int itemQuality = 0;
				if (this.m_type == 1) {
					ClientWeapon weaponInfo = AppCC.instance.itemController.getWeaponInfo (itemUid);
					if (weaponInfo == null) {
						continue;
					}
					// Weapons with status 1 are never added to sellList, and neither are uids with
					// no weapon info or no config.
					if (weaponInfo.status == 1) {
						continue;
					}
					WeaponConfigData weaponConfigData = ConfigDataManagerCenter.getInstance ().getData (48, weaponInfo.weaponid) as WeaponConfigData;
					if (weaponConfigData == null) {
						continue;
					}
					itemQuality = weaponConfigData.getQuality ();
				} else if (this.m_type == 2) {
					ClientItem decorateItem = AppCC.instance.itemController.getItem (itemUid);
					if (decorateItem == null) {
						continue;
					}
					int equipDecorateSlot = roleData.getEquipDecorateSlot (decorateItem.item_id);
					// A slot index of 0 or above from getEquipDecorateSlot marks the decoration as
					// equipped, so it is left out.
					if (equipDecorateSlot >= 0) {
						continue;
					}
					ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig (decorateItem.base_id);
					if (itemConfig == null) {
						continue;
					}
					itemQuality = itemConfig.getQuality ();
				}
				// Qualities are compared by value; a type other than 1 or 2 leaves itemQuality at 0, which
				// matches only if quality 0 is checked.
				if (this.sellQuality.Contains (itemQuality)) {
					this.sellList.Add (itemUid);
				}
			}
			if (this.sellList.Count > 0) {
				this.m_btnSell.isEnabled = true;
			} else {
				this.m_btnSell.isEnabled = true;
			}
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			// The button key is tested first; the close and sell buttons are matched by identity
			// after that.
			if (wrapper.buttonKey.Equals ("quality")) {
				int item = (int)wrapper.getParam ();
				if (this.sellQuality.Contains (item)) {
					this.sellQuality.Remove (item);
				} else {
					this.sellQuality.Add (item);
				}
				// Rebuilding here means the next sell click uses the updated selection.
				this.setCheck ();
			} else if (wrapper.Equals (this.m_btnClose)) {
				GameFunction.hideMediator ("WEAPON_TIPS_MEDIATOR");
			} else if (wrapper.Equals (this.m_btnSell)) {
				if (this.m_type == 1) {
					// An empty selection shows a prompt and returns, so the window stays open.
					if (this.sellList.Count == 0) {
						AppCC.instance.promptController.showPromptGuideBox (LanguageConfig.instance.getCommonString (2142, new object[0]), true, PromptDefine.AudioStyle.Common);
						return;
					}
					if (this.msg == null) {
						this.msg = new MessageWeaponEatReq ();
					} else {
						this.msg.eatids.Clear ();
					}
					this.msg.eatids.AddRange (this.sellList);
					ApplicationFacade.getInstance ().SendNotification ("EAT_WEAPON_DO", this.msg);
				} else if (this.m_type == 2) {
					if (this.sellList.Count == 0) {
						AppCC.instance.promptController.showPromptGuideBox (LanguageConfig.instance.getCommonString (2143, new object[0]), true, PromptDefine.AudioStyle.Common);
						return;
					}
					// The body passed is this wrapper's own sellList, which the next setCheck
					// clears and refills.
					ApplicationFacade.getInstance ().SendNotification ("SELL_ITEM_DO", this.sellList);
				}
				// Reached after either send, and also reached directly when the type is neither 1
				// nor 2.
				GameFunction.hideMediator ("WEAPON_TIPS_MEDIATOR");
			}
		}

		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
