/*
 * Drives the full-screen lingshou window. It picks which lingshou to select when the window opens,
 * passes game notifications on to LingShouView as list refreshes and animations, and collects
 * attribute changes into a power float-up prompt. Most notifications are ignored while the window
 * is hidden, but open and follow requests are still handled, and a follow change still updates the
 * player. An explicit selection request in m_selectID is consumed on hide, while m_lastSelectID
 * carries the last selection into the next opening. doInitUIs registers a guide target handler
 * that doDestroyWindowInner removes, and releaseAvatars frees the avatar render texture on both
 * hide and destroy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.item;

namespace CyviDor
{
	internal class LingShouMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
	{
		private LingShouView m_view;
		/// <summary>
		/// Holds the non-power attribute changes from the latest ROLE_ATTR_CHANGE, which
		/// playPowerNum shows.
		/// </summary>
		private List<KeyValueVO> m_attrvoList;
		/// <summary>
		/// The power gain waiting to be shown; playPowerNum sets it back to zero after use.
		/// </summary>
		private int m_addPower;
		/// <summary>
		/// The lingshou id requested through OPEN_LING_SHOU_BY, where 0 means no request. It is
		/// cleared on hide, so each request applies to one opening only.
		/// </summary>
		private int m_selectID = 0;
		/// <summary>
		/// The selection saved on hide, used as the last fallback in doPrepareWindow.
		/// </summary>
		private int m_lastSelectID = 0;
		public LingShouMediator() : base("LING_SHOU_MEDIATOR", "LingShouPF", (CommonEnumDefine.WindowLayerIndex)3, 179, false, 0f, false, true, false)
		{
		}

		protected override bool showPromptIfSystenClosed()
		{
			return true;
		}

		public LingShouView getLingShouView()
		{
			return this.m_view;
		}

		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<LingShouView>();
			this.m_attrvoList = new List<KeyValueVO>();
			// Registers the handler for this guide key; doDestroyWindowInner removes it again.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("EQUIP_LINGSHOU_UP_MATERIAL_BY_INDEX", new GuideApplicationController.GuideTargetHandler(this.onEquipLineShouUpMaterialByIndex));
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("LING_SHOU_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("ITEM_INFO_NOTI");
			listInnerNotifies.Add("SET_SHOU_SKILL_END");
			listInnerNotifies.Add("ACTIVE_LS_END");
			listInnerNotifies.Add("ENHANCE_LS_END");
			listInnerNotifies.Add("RANK_LS_END");
			listInnerNotifies.Add("EQUIP_LS_END");
			listInnerNotifies.Add("FOLLOW_LS_CHANGE");
			listInnerNotifies.Add("ROLE_ATTR_CHANGE");
			listInnerNotifies.Add("RANK_LS_DO");
			listInnerNotifies.Add("SET_FOLLOW_LINGSHOU");
			listInnerNotifies.Add("OPEN_LING_SHOU_BY");
		}

		private void playPowerNum()
		{
			// With no power gain nothing is shown, including any other attributes already
			// collected in m_attrvoList.
			if (this.m_addPower == 0)
			{
				return;
			}
			this.SendNotification("ADD_PK_POWER", this.m_addPower);
			AppCC.instance.promptController.showAttrArtPromptFloatUpBox(this.m_attrvoList, PromptDefine.AudioStyle.Item);
			this.m_addPower = 0;
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("LING_SHOU_NOTI"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.updatePetList(false);
			}
			else if (notification.Name.Equals("OPEN_LING_SHOU_BY"))
			{
				// Stores the id before showing the window, so that doPrepareWindow selects it
				// ahead of every other choice.
				this.m_selectID = (int)notification.Body;
				GameFunction.showMediator("LING_SHOU_MEDIATOR");
			}
			else if (notification.Name.Equals("ROLE_ATTR_CHANGE"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				// The list is rebuilt for each notification. The entry keyed
				// UserInfoProxy.POWER_KEY becomes m_addPower, and every other entry goes to the
				// prompt list.
				this.m_attrvoList.Clear();
				List<KeyValueVO> attrList = (List<KeyValueVO>)notification.Body;
				foreach (KeyValueVO attrVO in attrList)
				{
					if (attrVO.m_key == UserInfoProxy.POWER_KEY)
					{
						this.m_addPower = attrVO.m_value;
					}
					else
					{
						this.m_attrvoList.Add(attrVO);
					}
				}
				this.playPowerNum();
			}
			else if (notification.Name.Equals("FOLLOW_LS_CHANGE"))
			{
				// The player's follow state is updated even while the window is hidden; only the
				// view refresh depends on visibility.
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().changeFollowLingShou();
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.setFollowState();
			}
			else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE") || notification.Name.Equals("ITEM_INFO_NOTI"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				// When character values or items change, this refreshes the selected entry, the
				// toggle availability and the can-do markers.
				this.m_view.updateSelect();
				this.m_view.judgeToggleCanDo();
				this.m_view.updateCanDo();
			}
			else if (notification.Name.Equals("SET_SHOU_SKILL_END"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.judgeToggleCanDo();
			}
			else if (notification.Name.Equals("ACTIVE_LS_END"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				int lingShouID = (int)notification.Body;
				this.m_view.playActiveAnimation(lingShouID);
			}
			else if (notification.Name.Equals("ENHANCE_LS_END"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.playEnhacneAnimaiton();
			}
			else if (notification.Name.Equals("RANK_LS_DO"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.playRankStarAnimation();
			}
			else if (notification.Name.Equals("RANK_LS_END"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.playRankAnimaiton();
			}
			else if (notification.Name.Equals("EQUIP_LS_END"))
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				int index = (int)notification.Body;
				this.m_view.playEquipStoneAnimation(index);
			}
			else if (notification.Name.Equals("SET_FOLLOW_LINGSHOU"))
			{
				int lingShouId = (int)notification.Body;
				ClientLingShouInfo lingShou = AppCC.instance.itemController.getLingShou(lingShouId);
				// Only an existing, active lingshou is forwarded as FOLLOW_LS_DO. Unknown or
				// inactive ids are dropped, whether the window is visible or not.
				if (lingShou != null && lingShou.status == kLingShouStatus.kLingShouStatus_Active)
				{
					ApplicationFacade.getInstance().SendNotification("FOLLOW_LS_DO", lingShouId);
				}
			}
		}

		protected override void doPrepareWindow()
		{
			int rankUpID = 0;
			int growID = 0;
			int curUnAcitveLingShou = AppCC.instance.itemController.getCurUnAcitveLingShou();
			// Walks m_Dic in its iteration order, keeping the first lingshou that can rank up and
			// the first that can either equip a stone or level up.
			foreach (LingShouConfigData lingShou in this.m_view.m_Dic.Values)
			{
				bool canRankUp = AppCC.instance.uiController.canLingShouRankUpBy(lingShou.getId());
				if (canRankUp && rankUpID == 0)
				{
					rankUpID = lingShou.getId();
				}
				bool canEquipStone = AppCC.instance.uiController.canLingShouEquipStoneBy(lingShou.getId());
				bool canLevelUp = AppCC.instance.uiController.canLingShouLevelUpBy(lingShou.getId());
				if (canEquipStone || canLevelUp)
				{
					if (growID == 0)
					{
						growID = lingShou.getId();
					}
				}
			}
			this.m_view.reset();
			// Selection priority runs: the explicit request, then the first rank-up candidate,
			// then the first growth candidate, then the current inactive lingshou unless it equals
			// int.MaxValue, then the last selection. For example, with no request and ids 5 and 7
			// both able to rank up, 5 is selected if it comes first in m_Dic.
			if (this.m_selectID > 0)
			{
				this.m_view.m_selectID = this.m_selectID;
			}
			else if (rankUpID > 0)
			{
				this.m_view.m_selectID = rankUpID;
			}
			else if (growID > 0)
			{
				this.m_view.m_selectID = growID;
			}
			else if (curUnAcitveLingShou != 2147483647)
			{
				this.m_view.m_selectID = curUnAcitveLingShou;
			}
			else
			{
				this.m_view.m_selectID = this.m_lastSelectID;
			}
			int beastCount = this.m_view.m_Dic.Count;
			int topIdLimit = 4;
			int currentGuideID = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getCurrentGuideID();
			// While a guide is running, the selection is reset to 0, overriding every choice
			// above.
			if (currentGuideID > 0)
			{
				this.m_view.m_selectID = 0;
			}
			this.initData();
			// Ids below 4 scroll the list to the top and larger ones to the bottom. For example,
			// id 2 scrolls to the top, id 9 to the bottom, and the guide case (0) always to the
			// top.
			if (this.m_view.m_selectID < topIdLimit)
			{
				this.m_view.m_ScrollWrapper.scrollToTop(true);
			}
			else
			{
				this.m_view.m_ScrollWrapper.scrollToBottom(true);
			}
		}

		protected override void doShowWindowInner()
		{
			// Re-enables the close button that its click handler disabled, so it works again on
			// every showing.
			this.m_view.m_btnClose.isCollideEnabled = true;
		}

		protected void initData()
		{
			this.m_view.updatePetList(true);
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
			if (m_view != null)
			{
				// Saves the selection for the next opening, then stops and hides both effects and
				// releases the avatar. Clearing m_selectID afterwards ends the one-time request.
				this.m_lastSelectID = this.m_view.m_selectID;
				this.m_view.m_levelEffect.stop(false);
				this.m_view.m_rankEffect.stop(false);
				this.m_view.m_levelEffect.hide();
				this.m_view.m_rankEffect.hide();
				this.releaseAvatars();
				this.m_selectID = 0;
			}
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			// Runs before m_view is set to null, because releaseAvatars reads the view.
			this.releaseAvatars();
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("EQUIP_LINGSHOU_UP_MATERIAL_BY_INDEX");
			this.m_view = null;
		}

		protected void releaseAvatars()
		{
			if (this.m_view != null)
			{
				// The avatar's param is cast to the model id; only a positive id is released, and
				// 0 or less is skipped.
				int modelID = (int)this.m_view.m_petAvatar.getParam();
				if (modelID > 0)
				{
					ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByModelID(modelID, this.m_view.m_petAvatar, true);
				}
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_view.m_btnClose))
			{
				// Turning off collision blocks further close clicks until doShowWindowInner turns
				// it back on.
				this.m_view.m_btnClose.isCollideEnabled = false;
				this.hideWindow(false);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string promptKey = (string)param;
			if (promptKey.Equals("jinjie-big"))
			{
			}
		}

		public GuideTarget onEquipLineShouUpMaterialByIndex(string targetName)
		{
			int index = 0;
			// targetName is read as a decimal index into m_HeadList, and a non-numeric,
			// out-of-range or null entry returns null. For example, "2" with three heads resolves
			// to the third head.
			if (int.TryParse(targetName, out index) && index >= 0 && index < this.m_view.m_HeadList.Count && this.m_view.m_HeadList[index] != null)
			{
				// Reuses the head's existing GuideTarget or adds one, then marks it as a button
				// whose position is always kept up to date.
				GuideTarget guideTarget = this.m_view.m_HeadList[index].gameObject.GetComponent<GuideTarget>();
				if (guideTarget == null)
				{
					guideTarget = this.m_view.m_HeadList[index].gameObject.AddComponent<GuideTarget>();
				}
				guideTarget.targetType = GuideTarget.TargetType.Button;
				guideTarget.updatePositionAlways = true;
				return guideTarget;
			}
			return null;
		}
	}
}
