/*
 * Shows the end-of-copy result window for XiuXing and pet copies, then routes the player back out.
 * handleNotificationInner stores the MessageCopyEndNoti from "COPY_END_END" and asks for this
 * window only for the copy types and outcomes it accepts. doPrepareWindow reads that stored
 * message to choose buttons and awards, and doShowWindowInner picks the win or lose title or
 * tween. A click on exit or fight-again locks both buttons. They are unlocked on hide, or when a
 * restart fails while the window is visible. goBack sends the exit notifications, queues the list
 * window for the copy type and clears two global flags.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
	public class XiuXingResultMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
		private XiuXingResultView m_view;
		/// <summary>
		/// Set from "COPY_END_END" and read by doPrepareWindow, doShowWindowInner and the
		/// fight-again click, so it must be set before the window is shown. It is cleared on hide
		/// and on destroy.
		/// </summary>
		private com.bridano.v2.copy.MessageCopyEndNoti m_copyEndNoti;


		public XiuXingResultMediator()
			: base("XIUXING_RESULT_MEDIATOR", "XiuXingResultPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, true, 0.5f, false, true, false)
		{

		}

		protected override void doInitUIs(GameObject view)
		{
			base.doInitUIs(view);
			// The prefab root must carry a XiuXingResultView, because every later step reads
			// m_view.
			this.m_view = view.GetComponent<XiuXingResultView>();
 		}

		protected override void addEvent()
		{
			base.addEvent();
			// Both buttons report to onUIButtonWrapperClick, and removeEvent must detach the same
			// two.
			this.m_view.fightAgainButton.addListener(this);
            this.m_view.exitButton.addListener(this);
		}

		protected override void removeEvent()
		{
			base.removeEvent();
			this.m_view.fightAgainButton.removeListener(this);
            this.m_view.exitButton.removeListener(this);
 		}

		protected override void doPrepareWindow()
		{
			base.doPrepareWindow ();
			// The pet-lose icon starts hidden and is shown again only for a pet copy that did not
			// pass.
			this.m_view.petLoseZiCon.hide ();
			CopyConfigData tmpCopyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPY_TABLE, this.m_copyEndNoti.copyid) as CopyConfigData;

			// A missing config row takes the pet path: no retry button, no awards, and the exit
			// button centred.
			if(tmpCopyConfigData == null || tmpCopyConfigData.getCopyType() == CopyDefine.COPY_TYPE_PET)
			{ // 是宠物副本 不显示 重新挑战按钮 也没有奖励
				this.m_view.fightAgainButton.hide();

				this.m_view.exitButton.x = 0;

				this.m_view.awardsContainer.hide();

				if(this.m_copyEndNoti.sucess != BattleStateDefine.COPY_PASS_SUCCESS)
				{
					this.m_view.petLoseZiCon.show();
				}
			}
			else
			{ // 是修行塔
				List<AttrKeyValue> wXiuXingAwardList = new List<AttrKeyValue>();
				// The static helper fills a fresh list. createAwards then makes sure the grid
				// holds maxItemNums slots before showAwards fills them.
				XiuXingMediator.moveCurrentXiuXingAwards(wXiuXingAwardList);
				createAwards();

				// 确认退出按钮的位置
				this.m_view.exitButton.x = -this.m_view.fightAgainButton.x;

				this.m_view.fightAgainButton.show();
				this.m_view.awardsContainer.show();
				showAwards(wXiuXingAwardList);

				if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.XIUXING_COPY_EXIT_FLAG) || 
					GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.XIUXING_COPY_TEAM_FLAG))
				{ // 特殊的退出不能再给用户挑战的机会了
					this.m_view.fightAgainButton.hide();
					this.m_view.exitButton.x = 0;
				}
			}
			// The content starts hidden. doShowWindowInner shows it directly only when no tween ID
			// is set.
			this.m_view.contentContainer.hide ();
		}

		protected override void doShowWindowInner()
		{
			base.doShowWindowInner();
			// A tween ID above zero plays that queue under m_tweenKey and resets the grid
			// position. Zero or less shows the content and titles directly. The opposite title
			// pair is hidden first in either case.
			if(this.m_copyEndNoti.sucess == BattleStateDefine.COPY_PASS_SUCCESS)
			{
				this.m_view.titleLoseImage.hide();
				this.m_view.titleLoseBackground.hide();
				if(this.m_view.winTweenShowID > 0)
				{
					UITweenerWrapperManager.instance.playTweenerQueue(this.m_tweenKey, this.m_view.winTweenShowID);
					this.m_view.awardsGrid.tryResetPosition();
				} else {
					this.m_view.contentContainer.show();
					this.m_view.titleWinImage.show();
					this.m_view.titleWinBackground.show();
				}
			} 
			else 
			{
				this.m_view.titleWinImage.hide();
				this.m_view.titleWinBackground.hide();
				if(this.m_view.loseTweenShowID > 0)
				{
					UITweenerWrapperManager.instance.playTweenerQueue(this.m_tweenKey, this.m_view.loseTweenShowID);
					this.m_view.awardsGrid.tryResetPosition();
				} else {
					this.m_view.contentContainer.show();
					this.m_view.titleLoseImage.show();
					this.m_view.titleLoseBackground.show();
				}
			}
		}

		protected override void doHideWindowInner()
		{
			base.doHideWindowInner();
			// When m_view is null, unlocking and clearing awards are skipped. The end message is
			// dropped either way, so a new "COPY_END_END" must arrive before the next show.
			if (this.m_view != null) {
				unlockView ();
				clearAwards ();
			}
			this.m_copyEndNoti = null;
		}
		
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			this.m_view = null;
			this.m_copyEndNoti = null;
		}

		protected void showAwards(List<AttrKeyValue> list)
		{
			UIHookWrapper tmpIcon = null;
			UILabelWrapper tmpLabel = null;
			ItemConfigData tmpItemData = null;
			// Walks every created slot, not the award list: slot i shows award i, and slots past
			// the end of the list are blanked. For example, 3 awards and 5 slots fill slots 0 to 2
			// and clear slots 3 and 4. Awards beyond the slot count are not shown.
			for (int i = 0, count = this.m_view.awardItems.Count; i < count; i++) 
			{
				tmpIcon = this.m_view.awardItems[i];
				tmpLabel = this.m_view.awardItemLabels[i];
				if(i >= list.Count)
				{ // 空的
					tmpIcon.clearHookData();
					tmpLabel.clearText();
					tmpIcon.backgroundSprite = "bg_item";
				}
				else
				{
					tmpIcon.setParam(list[i].key);
					UIUtility.hookWrapperLazyObject(list[i].key, tmpIcon);
					tmpLabel.setText("x" + list[i].value);
					tmpItemData = ConfigDataManagerCenter.getInstance().getData(32, list[i].key) as ItemConfigData;
					// A quality above zero picks a sprite by quality, so quality 3 gives
					// "item_bg_3". No config row, or a quality of zero, falls back to "bg_item".
					if(tmpItemData != null && tmpItemData.getQuality() > 0)
					{
						tmpIcon.backgroundSprite = "item_bg_" + tmpItemData.getQuality();
					} 
					else
					{
						tmpIcon.backgroundSprite = "bg_item";
					}
				}
			}
		}
		
		protected void clearAwards()
		{
			for (int i = 0, count = this.m_view.awardItems.Count; i < count; i++) 
			{
				// Resets each slot's item ID and hook. The slots stay in the grid for the next
				// showAwards.
				this.m_view.awardItems[i].setParam(null);
				this.m_view.awardItems[i].clearHookData();
			}
		}

		protected void createAwards()
		{
			// Slots are built once and kept across shows. Once the count equals maxItemNums,
			// nothing is created and the grid is not repositioned.
			if(this.m_view.awardItems.Count == this.m_view.maxItemNums) return;
			GameObject tmpItem = null;
			UIHookWrapper tmpHook = null;
			UILabelWrapper tmpLabel = null;
			UIEventListener tmpListener = null;
			for (int i = 0, count = this.m_view.maxItemNums; i < count; i++) 
			{
				// Only indices past the current count create an item. This keeps awardItems,
				// awardItemLabels and awardItemListeners growing together with shared indices.
				if(i >= this.m_view.awardItems.Count)
				{ // create
					tmpItem = this.m_view.awardsGrid.createItem();
					tmpHook = tmpItem.GetComponent<UIHookWrapper>();
					tmpHook.initWrapperImmediate();
					this.m_view.awardItems.Add(tmpHook);
					tmpLabel = tmpItem.GetComponentInChildren<UILabelWrapper>();
					tmpLabel.clearText();
					this.m_view.awardItemLabels.Add(tmpLabel);
					tmpListener = tmpItem.GetComponent<UIEventListener>();
					tmpListener.onClick = this.onAwardItemHookClicked;
					this.m_view.awardItemListeners.Add(tmpListener);
				}
			}
			this.m_view.awardsGrid.resetPosition();
		}

		protected void onAwardItemHookClicked(GameObject go)
		{
			// The grid index is used directly as an index into awardItems, so it relies on the
			// grid order matching the order items were added in createAwards.
			int index = this.m_view.awardsGrid.getItemIndex(go);
			if(index != -1)
			{
				int itemid = this.m_view.awardItems[index].getParamInt();
				// An item ID of zero or below, as in a blank slot, opens no popup.
				if(itemid <= 0) return;
				AppCC.instance.popUpController.showPopInfo(2, itemid);
			}
		}

		protected void lockView()
		{
			this.m_view.fightAgainButton.isEnabled = false;
			// Both buttons stay disabled until unlockView runs, either on hide or on
			// "START_NEW_XIUXING_COPY_FAILED".
			this.m_view.exitButton.isEnabled = false;
		}

		protected void unlockView()
		{
			this.m_view.fightAgainButton.isEnabled = true;
			this.m_view.exitButton.isEnabled = true;
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("COPY_END_END");
			listInnerNotifies.Add("PROCESS_END_XIUXING_COPY");
			listInnerNotifies.Add("PROCESS_END_PET_COPY");
			listInnerNotifies.Add("END_DIG_END");
			listInnerNotifies.Add("START_NEW_XIUXING_COPY_FAILED");
		}   
		
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if(notification.Name.Equals("COPY_END_END")) 
			{
				// The message is stored before the window is requested, so doPrepareWindow can
				// read it. Without a config row it is discarded and no window is asked for.
				this.m_copyEndNoti = notification.Body as com.bridano.v2.copy.MessageCopyEndNoti;
				CopyConfigData tmpCopyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPY_TABLE, this.m_copyEndNoti.copyid) as CopyConfigData;
				if(tmpCopyConfigData == null) 
				{ // 没有表
					this.m_copyEndNoti = null;
					return;
				}
				if(tmpCopyConfigData.getCopyType() == CopyDefine.COPY_TYPE_XIUXING) 
				{
					GameFunction.showMediator("XIUXING_RESULT_MEDIATOR");
				} 
				else if(tmpCopyConfigData.getCopyType() == CopyDefine.COPY_TYPE_PET)
				{
					// A pet copy opens the window on failure, or on success without a dig unique
					// ID. A successful pet copy with a dig ID opens nothing here.
					if(this.m_copyEndNoti.sucess != BattleStateDefine.COPY_PASS_SUCCESS) 
					{
						GameFunction.showMediator("XIUXING_RESULT_MEDIATOR");
					} 
					else if(!this.m_copyEndNoti.diguniqueidSpecified || string.IsNullOrEmpty(this.m_copyEndNoti.diguniqueid))
					{
						GameFunction.showMediator("XIUXING_RESULT_MEDIATOR");
					}
				}
			} 
			else if(notification.Name.Equals("PROCESS_END_XIUXING_COPY")) 
			{
				// Reward and record state is cleared here, and goBack clears it again when the
				// config row is a XiuXing copy.
				sendNotification("CLEAR_XIUXING_COPY_REWARD");
				sendNotification("CLEAR_XIUXING_COPY_RECORDS");
				goBack();
			}
			else if(notification.Name.Equals("PROCESS_END_PET_COPY"))
			{ // 直接退出去了
				goBack();
			}
			else if(notification.Name.Equals("END_DIG_END"))
			{
				// The pet-copy dig path ends here: the dig UID global is emptied, then goBack
				// runs.
				if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == CopyDefine.COPY_TYPE_PET)
				{
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.COPY_END_DIG_UID, string.Empty);
					goBack();
				}
			}
			else if(notification.Name.Equals("START_NEW_XIUXING_COPY_FAILED"))
			{
				// Ignored while hidden, so a closed window's buttons are not re-enabled.
				if(!this.isWindowVisibled())
					return;
				unlockView();
			}
		}
		
		protected void goBack()
		{
			// Uses the stored message's copy ID. After a hide has cleared it, the terrain
			// controller's current copy ID is used instead.
			int tmpCopyId = 0;
			if (this.m_copyEndNoti != null) {
				tmpCopyId = this.m_copyEndNoti.copyid;
			} else {
				tmpCopyId = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyID();
			}
			// A team battle also sends "EXIT_TEAM_DO" before the shared exit notification.
			if(ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
			{ // 组队战斗退出
				sendNotification("EXIT_TEAM_DO");
			}
			ApplicationFacade.getInstance().SendNotification("EXIT_BATTLE_COPY_NOTI", tmpCopyId);
			CopyConfigData tmpCopyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPY_TABLE, tmpCopyId) as CopyConfigData;
			if(tmpCopyConfigData != null) 
			{
				if(tmpCopyConfigData.getCopyType() == CopyDefine.COPY_TYPE_XIUXING) 
				{
					sendNotification("CLEAR_XIUXING_COPY_REWARD");
					sendNotification("CLEAR_XIUXING_COPY_RECORDS");
					// Queues the list window that matches the copy type. A missing row or another
					// type queues none.
					ApplicationControllerCenter.getInstance().windowApplicationController().addSceneAppendWindow("XIUXING_MEDIATOR");
				} 
				else if(tmpCopyConfigData.getCopyType() == CopyDefine.COPY_TYPE_PET)
				{
					ApplicationControllerCenter.getInstance().windowApplicationController().addSceneAppendWindow("PET_COPY_MEDIATOR");
				}
			}

			// 如果是组队进了修行塔副本退出了修行塔一开始弹出 退出选择界面又选择了退出 那 exit标识就没清除掉 需要清除掉
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_EXIT_FLAG, false);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_TEAM_FLAG, false);
			// Sent last, after the window to append has been queued and both flags have been
			// reset.
			sendNotification("GO_BACK_LAST_SCENE");
		}


		#region IUIButtonWrapperEventListener implementation
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(this.m_view.exitButton))
			{
				lockView();
				goBack();
			} 
			else if(wrapper.Equals(this.m_view.fightAgainButton))
			{
				lockView();
				// Only a non-pet copy or a missing row asks for a restart. A pet copy sends
				// nothing, so both buttons stay locked.
				CopyConfigData tmpCopyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPY_TABLE, this.m_copyEndNoti.copyid) as CopyConfigData;
				if (tmpCopyConfigData == null || tmpCopyConfigData.getCopyType () != CopyDefine.COPY_TYPE_PET) {
					sendNotification("RESTART_XIUXING_COPY");
				}

			}
		}
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{}
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{}
		#endregion
	}
}
