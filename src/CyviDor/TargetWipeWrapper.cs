/*
 * Shows what a single wipe of a copy can yield before it runs and lets the player send it.
 * setDetails takes the target item from the KeyValueVO and merges the copy's monster drops and
 * drop-bag drops into per-item totals. It then fills the head slots, sets the energy cost and
 * requests a click on m_btnCheck so that the request carries the target. The shared m_msg request
 * is edited by reset and the check button and posted by the wipe button.
 */
namespace CyviDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class TargetWipeWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
		public List<ButtonHookWrapper> m_HeadList;

		public ButtonHookWrapper m_targetHook;

		public UIImageButtonWrapper m_btnCheck;

		public UIImageButtonWrapper m_btnWipe;

		public UIImageButtonWrapper m_btnClose;

		public UIImageButtonWrapper m_btnBuyEnergy;

		public TextFieldWrapper m_energyTxt;

		/// <summary>
		/// Created once in onInitWrapper; reset and the check button rewrite its fields before each
		/// send.
		/// </summary>
		private global::com.bridano.v2.copy.MessageStartWipeCopyExRequest m_msg;

		public TargetWipeWrapper() : base()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnCheck, false, destroy, true);
			this.m_btnCheck = null;
			UIWrapperHelper.instance.dispose(this.m_targetHook, false, destroy, true);
			this.m_targetHook = null;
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

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnWipe.addListener(this);
			this.m_btnBuyEnergy.addListener(this);
			this.m_btnClose.addListener(this);
			this.m_btnCheck.addListener(this);
			this.m_msg = new global::com.bridano.v2.copy.MessageStartWipeCopyExRequest();
			// A param of 0 lets updateMyValue cast the needed energy before setDetails sets a real
			// cost.
			this.m_btnWipe.setParam(0);
			this.m_btnWipe.show();
		}

		public void destoryAvatar()
		{
		}

		/// <summary>
		/// Requires onInitWrapper to have created m_msg; returns head slots to the empty background
		/// and the request to one wipe with no target.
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
		/// Prints current/max energy and "x" plus the cost; with energy below the cost, for example
		/// 3 against 6, the wipe button is disabled and its label flashes.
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

		public void setDetails(KeyValueVO vo)
		{
			this.reset();
			int key = vo.m_key;
			// vo.m_value is the target item id and vo.m_value2 its count; the check button reads
			// both back when it fills the request.
			this.m_targetHook.setParam(vo.m_value);
			this.m_btnCheck.setParam(vo.m_value2);
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(vo.m_value);
			string words = LanguageConfig.instance.getCommonString(2020, new object[]
			{
				vo.m_value2
			});
			UIUtility.hookLazyObjectWithWords(itemConfig.getId(), words, this.m_targetHook);
			this.m_msg.copyid = key;
			CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, key) as CopyConfigData;
			List<int> dropBagIdList = null;
			// Starts from the monster drop totals and adds each drop-bag entry under its key, so
			// monster A:2 plus a bag with A:1 and B:3 gives A:3 and B:3.
			Dictionary<int, int> dropCountDic = ConsumeUtility.getDropDicBy(copyConfig.getAllMonsterDropList());
			int copyStar = AppCC.instance.copyController.getCopyStar(copyConfig.getId());
			// Copies with any star use getShowDropBag; copies with none use getFirstShowDropBag.
			if (copyStar > 0)
			{
				dropBagIdList = copyConfig.getShowDropBag();
			}
			else
			{
				dropBagIdList = copyConfig.getFirstShowDropBag();
			}
			foreach (int dropBagId in dropBagIdList)
			{
				List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropBagId, -1, -1);
				foreach (KeyValueVO drop in dropList)
				{
					int count = 0;
					if (dropCountDic.ContainsKey(drop.m_key))
					{
						count = dropCountDic[drop.m_key];
					}
					dropCountDic[drop.m_key] = count + drop.m_value;
				}
			}
			int headIndex = 0;
			// Only ids that pass isItemRange take a head slot, shown as icons with no count text,
			// until the slots run out.
			foreach (int itemId in dropCountDic.Keys)
			{
				int itemCount = dropCountDic[itemId];
				if (headIndex >= this.m_HeadList.Count)
				{
					break;
				}
				if (ItemConfigData.isItemRange(itemId))
				{
					ButtonHookWrapper buttonHookWrapper = this.m_HeadList[headIndex];
					buttonHookWrapper.m_bgSP.spriteName = ConfigDataManagerCenter.getItemBgSpriteName(itemId);
					UIUtility.hookLazyObjectWithWords(itemId, string.Empty, buttonHookWrapper);
					headIndex++;
				}
			}
			int needEnergy = copyConfig.needEnergy();
			this.m_btnWipe.setParam(needEnergy);
			this.updateMyValue();
			// reset has just hidden the notice, so a click that reaches onUIButtonWrapperClick
			// here takes the branch that copies the target into the request.
			this.m_btnCheck.notifyClickButton(true);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnWipe))
			{
				wrapper.hide();
				// The wipe button stays hidden until reset shows it again.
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
				// A visible notice means a target is set; clicking again clears it back to one
				// wipe with no target.
				if (this.m_btnCheck.m_noticeSP.visible)
				{
					this.m_btnCheck.m_noticeSP.hide();
					this.m_msg.wipecount = 1;
					this.m_msg.target_item_id = 0;
					this.m_msg.target_item_count = 0;
					return;
				}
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
