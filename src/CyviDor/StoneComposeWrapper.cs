/*
 * Sets up the merge of a stone into the item with the next id. setDetails takes a source item id,
 * treats that id plus 1 as the target, and fills the two hooks with the owned count, the amount
 * needed per merge and the largest number of merges affordable. It scans the target's compose cost
 * list for a key-9 cost and an item cost. The compose button's image state becomes 1 when both
 * costs are met, 0 when only the item cost is met, and 2 otherwise. The click handler reads that
 * state: state 0 opens the key-9 source instead of merging, and any other state sends a merge
 * request for one item or for the stored maximum, then closes the stone window.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.item;
using UnityEngine;

namespace CyviDor
{
	public class StoneComposeWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
		public ButtonHookWrapper m_hookLeft;
		public ButtonHookWrapper m_hookRight;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnCompose;
		public UIImageButtonWrapper m_btnMaxCompose;
		/// <summary>
		/// The target of the last successful setDetails, or 0 until one succeeds.
		/// </summary>
		private int m_targetItemID;
		/// <summary>
		/// One merge request reused across clicks; each of its fields is overwritten before
		/// sending.
		/// </summary>
		private MessageItemMergeReq msg;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_hookRight, false, destroy, true);
			m_hookRight = null;
			UIWrapperHelper.instance.dispose (m_hookLeft, false, destroy, true);
			m_hookLeft = null;
			UIWrapperHelper.instance.dispose (m_btnCompose, false, destroy, true);
			m_btnCompose = null;
			UIWrapperHelper.instance.dispose (m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose (m_btnMaxCompose, false, destroy, true);
			m_btnMaxCompose = null;
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnClose.addListener (this);
			m_btnCompose.addListener (this);
			m_btnMaxCompose.addListener (this);
		}

		/// <summary>
		/// Hides every hook and button, so a setDetails that fails its config check leaves the
		/// panel empty.
		/// </summary>
		public void reset ()
		{
			m_hookLeft.hide ();
			m_hookRight.hide ();
			m_btnCompose.hide ();
			m_btnMaxCompose.hide ();
		}

		/// <summary>
		/// Runs setDetails again for the current source, computed as target minus one. Before any
		/// successful setDetails, this asks for id -1.
		/// </summary>
		public void updateDetails ()
		{
			int itemID = m_targetItemID - 1;
			setDetails (itemID);
		}

		public void setDetails (int itemID)
		{
			this.reset ();
			int targetItemID = itemID + 1;
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig (itemID);
			ItemConfigData targetConfig = ConfigDataManagerCenter.getItemConfig (targetItemID);
			// Both configs must exist; otherwise the panel stays hidden and m_targetItemID keeps
			// its previous value.
			if (targetConfig == null || itemConfig == null) {
				return;
			}
			this.m_targetItemID = targetItemID;
			this.m_hookLeft.show ();
			this.m_hookRight.show ();
			this.m_btnCompose.show ();
			this.m_btnMaxCompose.show ();
			int totalItemCount = AppCC.instance.itemController.getTotalItemCount (itemID);
			UIUtility.hookLazyObjectWithWords (itemID, totalItemCount.ToString (), this.m_hookLeft);
			UIUtility.hookLazyObjectWithWords (targetItemID, string.Empty, this.m_hookRight);
			List<KeyValueVO> comsumeList = ConsumeUtility.getComsumeList (targetConfig.getDiamondComposeConsume (), 1);
			int count = 0;
			int itemid = 0;
			int needItemCount = 0;
			foreach (KeyValueVO consume in comsumeList) {
				// A key-9 entry gives the count shown on the compose button, and a key in the item
				// range gives the item and amount needed. When several entries match, the later
				// one overwrites the earlier one.
				if (consume.m_key == 9) {
					count = consume.m_value;
				} else if (ItemConfigData.isItemRange (consume.m_key)) {
					itemid = consume.m_key;
					needItemCount = consume.m_value;
				}
			}
			this.m_hookLeft.m_Txt.text = LanguageConfig.instance.getCommonString (2013, new object[]{
				itemConfig.getHtmlName (1),
				needItemCount
			});
			this.m_hookRight.m_Txt.text = LanguageConfig.instance.getCommonString (2013, new object[]{
				targetConfig.getHtmlName (1),
				1
			});
			// Maximum merges equals owned / required, for example 10 owned at 3 per merge gives 3.
			// A cost list with no item entry leaves needItemCount at 0 and makes this division throw.
			int maxCount = totalItemCount / needItemCount;
			this.m_hookRight.m_labelTxt.text = maxCount.ToString ();
			// The maximum is stored on the max button and read back when that button is clicked.
			this.m_btnMaxCompose.setParam (maxCount);
			int myCountBy = ConsumeUtility.getMyCountBy (9, string.Empty);
			bool hasEnoughMoney = false;
			this.m_btnCompose.m_userLabel.text = count.ToString ();
			// The label flashes when the owned key-9 amount is below the cost, for example 50
			// owned against a cost of 80.
			if (myCountBy < count) {
				this.m_btnCompose.m_userLabel.startErrorFlash ();
			} else {
				hasEnoughMoney = true;
				this.m_btnCompose.m_userLabel.setOrignalColor ();
			}
			// The item check uses the itemid read from the cost list, not the source id passed to
			// setDetails.
			int myCountBy2 = ConsumeUtility.getMyCountBy (itemid, string.Empty);
			bool hasEnoughStone = false;
			if (myCountBy2 >= needItemCount) {
				hasEnoughStone = true;
			}
			// The image param is the state the click handler reads. The button is enabled exactly
			// when the item cost is met, whether or not the key-9 cost is.
			if (hasEnoughStone && hasEnoughMoney) {
				this.m_btnCompose.m_imageLabel.setParam (1);
				this.m_btnCompose.isEnabled = true;
			} else if (!hasEnoughStone && hasEnoughMoney) {
				this.m_btnCompose.m_imageLabel.setParam (2);
				this.m_btnCompose.isEnabled = false;
			} else if (hasEnoughStone && !hasEnoughMoney) {
				this.m_btnCompose.m_imageLabel.setParam (0);
				this.m_btnCompose.isEnabled = true;
			} else {
				this.m_btnCompose.m_imageLabel.setParam (2);
				this.m_btnCompose.isEnabled = false;
			}
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals (this.m_btnCompose)) {
				int composeState = (int)this.m_btnCompose.m_imageLabel.getParam ();
				// State 0 means the item cost is met but the key-9 cost is not, so the player is
				// sent to get more instead of merging.
				if (composeState == 0) {
					ApplicationFacade.getInstance ().SendNotification ("OPEN_ATTR_GET", 9);
					return;
				}
				if (this.msg == null) {
					this.msg = new MessageItemMergeReq ();
				}
				this.msg.itemid = this.m_targetItemID;
				// onekey stays 0 for both single and maximum merges.
				this.msg.count = 1;
				this.msg.onekey = 0;
				ApplicationFacade.getInstance ().SendNotification ("STONE_COMPOSE_DO", this.msg);
				GameFunction.hideMediator ("STONE_WINDOW_MEDIATOR");
			} else if (wrapper.Equals (this.m_btnMaxCompose)) {
				int composeState = (int)this.m_btnCompose.m_imageLabel.getParam ();
				if (composeState == 0) {
					ApplicationFacade.getInstance ().SendNotification ("OPEN_ATTR_GET", 9);
					return;
				}
				if (this.msg == null) {
					this.msg = new MessageItemMergeReq ();
				}
				// Sends whatever setDetails stored, which is 0 when the player owns fewer items
				// than one merge needs.
				int maxCount = (int)this.m_btnMaxCompose.getParam ();
				this.msg.itemid = this.m_targetItemID;
				this.msg.count = maxCount;
				this.msg.onekey = 0;
				ApplicationFacade.getInstance ().SendNotification ("STONE_COMPOSE_DO", this.msg);
				GameFunction.hideMediator ("STONE_WINDOW_MEDIATOR");
			} else if (wrapper.Equals (this.m_btnClose)) {
				GameFunction.hideMediator ("STONE_WINDOW_MEDIATOR");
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
