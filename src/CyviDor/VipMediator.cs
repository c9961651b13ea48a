/*
 * Controls the VIP window built from the VipPF prefab and registered as VIP_MEDIATOR. OPEN_VIP and
 * OPEN_VIP_TEQUAN open or refresh it, with m_showTeQuan deciding the flag passed to VipView.reset.
 * Both are refused with a prompt while GameCommonInfo.FORBIT_RECHARGE is set. The ASK_
 * notifications show confirm prompts whose param string comes back in onPromptResponse and turns
 * into OPEN_VIP or OPEN_FLOWER. Pay, shop, level and value-change notifications refresh parts of
 * VipView, but only while the window is visible.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	internal class VipMediator : BaseWindowApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
	{
		private VipView m_view;

		/// <summary>
		/// Set by OPEN_VIP_TEQUAN, cleared by OPEN_VIP and on hide; initData hands it to
		/// VipView.reset.
		/// </summary>
		private bool m_showTeQuan;

		public VipMediator() : base("VIP_MEDIATOR", "VipPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
		{
		}

		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			this.m_view = view.GetComponent<VipView>();
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string text = (string)param;
				// The param is the string given to showPromptMessageBox: "vip" from every ASK_
				// prompt except ASK_OPEN_MAGIC_GET, which passes "flower". Confirming "vip" sends
				// OPEN_VIP, which this mediator handles itself; Cancel does nothing.
				if (text.Equals("vip"))
				{
					ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
				}
				else if (text.Equals("flower"))
				{
					ApplicationFacade.getInstance().SendNotification("OPEN_FLOWER", 0);
				}
			}
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("PAY_LIMIT_NOTI");
			listInnerNotifies.Add("OPEN_VIP_TEQUAN");
			listInnerNotifies.Add("SDK_COMMON_PAY_CANCEL");
			listInnerNotifies.Add("SDK_COMMON_PAY_FAILED");
			listInnerNotifies.Add("SDK_COMMON_PAY_SUCCESS");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("OPEN_VIP");
			listInnerNotifies.Add("ASK_OPEN_VIP");
			listInnerNotifies.Add("ASK_UP_VIP");
			listInnerNotifies.Add("ASK_UP_VIP_GET_MORE_COUNT");
			listInnerNotifies.Add("ASK_UPGRADE_VIP");
			listInnerNotifies.Add("ASK_UPGRADE_VIP_BY");
			listInnerNotifies.Add("ASK_OPEN_MAGIC_GET");
			listInnerNotifies.Add("BUY_MG_SHOP_END");
			listInnerNotifies.Add("VIP_LEVEL_UP");
		}

		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name.Equals("OPEN_VIP_TEQUAN"))
			{
				bool fORBIT_RECHARGE = GameCommonInfo.FORBIT_RECHARGE;
				if (fORBIT_RECHARGE)
				{
					AppCC.instance.promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(1882, new object[0]), true, PromptDefine.AudioStyle.Common);
					return;
				}
				// The flag is set before either branch so that initData, whether reached here or
				// through doPrepareWindow, resets the view with it.
				this.m_showTeQuan = true;
				if (!this.isWindowVisibled())
				{
					GameFunction.showMediator("VIP_MEDIATOR");
				}
				else
				{
					this.initData();
				}
			}
			else if (notification.Name.Equals("OPEN_VIP"))
			{
				bool fORBIT_RECHARGE2 = GameCommonInfo.FORBIT_RECHARGE;
				if (fORBIT_RECHARGE2)
				{
					AppCC.instance.promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(1882, new object[0]), true, PromptDefine.AudioStyle.Common);
					return;
				}
				this.m_showTeQuan = false;
				if (!this.isWindowVisibled())
				{
					GameFunction.showMediator("VIP_MEDIATOR");
				}
				else
				{
					this.initData();
				}
			}
			else if (notification.Name.Equals("ASK_UP_VIP_GET_MORE_COUNT"))
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(1741, new object[0]), string.Empty, "vip", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			else if (notification.Name.Equals("ASK_UP_VIP"))
			{
				// The body must be the message string; any other body type throws on this cast.
				string msg = (string)notification.Body;
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(msg, string.Empty, "vip", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			else if (notification.Name.Equals("ASK_OPEN_VIP"))
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(1594, new object[0]), string.Empty, "vip", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			else if (notification.Name.Equals("ASK_UPGRADE_VIP"))
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(1635, new object[0]), string.Empty, "vip", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			else if (notification.Name.Equals("ASK_UPGRADE_VIP_BY"))
			{
				// The body must be a boxed int VIP level, which is formatted into common string
				// 1661.
				int vip = (int)notification.Body;
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(1661, new object[]
				{
					vip
				}), string.Empty, "vip", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			else if (notification.Name.Equals("ASK_OPEN_MAGIC_GET"))
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(1597, new object[0]), string.Empty, "flower", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			}
			else if (notification.Name.Equals("PAY_LIMIT_NOTI") || notification.Name.Equals("SDK_COMMON_PAY_CANCEL") || notification.Name.Equals("SDK_COMMON_PAY_FAILED") || notification.Name.Equals("SDK_COMMON_PAY_SUCCESS"))
			{
				// Updates while the window is hidden are dropped; doPrepareWindow runs initData,
				// which rebuilds all of these.
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.updateList();
				this.m_view.setAwardState();
			}
			else if (notification.Name.Equals("BUY_MG_SHOP_END"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				// The privilege container's VIP award is refreshed only when that container is
				// visible; the award state is refreshed either way.
				if (this.m_view.m_tequanContain.visible)
				{
					this.m_view.m_tequanContain.updateVIpAward();
				}
				this.m_view.setAwardState();
			}
			else if (notification.Name.Equals("VIP_LEVEL_UP"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.setAwardState();
			}
			else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				// Only the VIP level and progress are refreshed on this value change.
				this.m_view.setMyVip();
			}
		}

		protected override void doPrepareWindow()
		{
			this.initData();
		}

		protected override void doShowWindowInner()
		{
			this.SendNotification("VIP_IS_SHOW");
		}

		protected void initData()
		{
			// Order matters: reset applies the tab flag before the list, VIP progress and award
			// state are filled.
			this.m_view.reset(this.m_showTeQuan);
			this.m_view.updateList();
			this.m_view.setMyVip();
			this.m_view.setAwardState();
		}

		protected override void addEvent()
		{
			this.m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{
			this.m_view.m_btnClose.removeListener(this);
		}

		protected override void doHideWindowInner()
		{
			// Clearing on hide means a later open that does not go through OPEN_VIP_TEQUAN starts
			// with the flag off.
			this.m_showTeQuan = false;
			this.SendNotification("VIP_IS_HIDE");
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			// After destroy m_view is null; every notification handler that touches it first
			// checks isWindowVisibled.
			this.m_view = null;
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Only the close button is registered, through addEvent; clicking it hides the window.
			if (wrapper.Equals(this.m_view.m_btnClose))
			{
				this.hideWindow(false);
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
