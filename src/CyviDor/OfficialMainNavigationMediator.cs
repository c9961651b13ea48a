/*
 * Drives the main navigation bar of a PureMVC UI: incoming notifications are turned into badge
 * (notice sprite) updates on the bar's buttons, newly opened systems get their buttons activated,
 * and button clicks open other mediators. handleNotificationInner drops most updates while the
 * window is hidden, and initData recomputes the whole state each time the window is shown. The
 * judge*CanDo helpers ask the player and UI controllers whether a system has pending work, set
 * that button's badge, and return a flag. judgeSystemCanDo combines those flags to point a single
 * "can do" shortcut button at one system. Button activations on the main container run one at a
 * time through m_isOpening, m_openCache and onActiveComplete, and m_curSceneIgnorBtnNameList holds
 * the shortcut keys the player has already used. doInitUIs must set m_view before any other method
 * runs, and doDestroyWindowInner returns the mutable state to its starting values.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using PureMVC.Interfaces;
	using UnityEngine;
	using com.bridano.v2.gang;
	using com.bridano.v2.mail;
	using com.bridano.v2.host;
	using com.bridano.v2.item;
	using com.bridano.v2.utils;

	/// <summary>
	/// Implements IUIButtonWrapperEventListener so it can register itself on the view's button
	/// containers and on the can-do button; their clicks all arrive in onUIButtonWrapperClick.
	/// </summary>
	public class OfficialMainNavigationMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener
	{
		//=============================================================================
		// Fields
		//=============================================================================

		private OfficialMainNavigationView m_view;

		/// <summary>
		/// Scene type read from the terrain controller in addEvent and setOffBtnState; reset to 0
		/// on destroy.
		/// </summary>
		private int m_curSceneType;

		/// <summary>
		/// True while a main-container button activation is in progress; while it is set,
		/// onNewSystemOpen queues new system ids instead of starting them.
		/// </summary>
		private bool m_isOpening;

		/// <summary>
		/// True unless the friend window is open; while false, PRIVATE_CHAT_2_ClIENT_NOTI does not
		/// relight the friend badge.
		/// </summary>
		private bool m_noticeFriendMsg = true;

		/// <summary>
		/// First-in-first-out queue of system ids waiting for activation; an id already queued is
		/// not added again, and onActiveComplete removes entries from the front.
		/// </summary>
		private List<int> m_openCache = new List<int>();

		/// <summary>
		/// Keys of shortcut systems the player has clicked; judgeSystemCanDo skips these when it
		/// picks the can-do suggestion, until PLAYER_ON_ENTER_CITY_UI_NOTI clears the list.
		/// </summary>
		private List<string> m_curSceneIgnorBtnNameList = new List<string>();

		//=============================================================================
		// Ctor
		//=============================================================================

		public OfficialMainNavigationMediator()
			: base(
			"OFFICIAL_MAIN_NAVIGATION_MEDIATOR",
			"OfficialMainPF",
			UIWidget.Pivot.BottomLeft,
			55,
			0,
			53,
			false,
			false)
		{
			m_curSceneIgnorBtnNameList=new List<string>();
		}

		//=============================================================================
		// Protected
		//=============================================================================

		protected override void doInitUIs(GameObject view)
		{
			// Most methods dereference m_view without a check, so this lookup has to run before
			// any notification or show handling.
			m_view = view.GetComponent<OfficialMainNavigationView>();
		}

		/// <summary>
		/// Names are compared with exact string equality in handleNotificationInner, so each
		/// spelling here has to match both the sender and the branch character for character.
		/// </summary>
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("NEW_SYS_OPEN_NOTI");
			listInnerNotifies.Add("POP_SYSTEM_ICON");
			listInnerNotifies.Add("NEW_CAN_USE_ITEM_GET");
			listInnerNotifies.Add("BAG_MEDIATOR_HIDE");
			listInnerNotifies.Add("HONG_BAO_NOTI");
			listInnerNotifies.Add("INVITE_LOG_NOTI");
			listInnerNotifies.Add("SINGLE_INVITE_LOG_NOTI");
			listInnerNotifies.Add("REMOVE_INVITE_LOG_NOTI");
			listInnerNotifies.Add("OPEN_FRIEND");
			listInnerNotifies.Add("CLOSE_FRIEND");
			listInnerNotifies.Add("PRIVATE_CHAT_2_ClIENT_NOTI");
			listInnerNotifies.Add("FRIEND_LOG_NOTI");
			listInnerNotifies.Add("NOTICE_UPDATE");
			listInnerNotifies.Add("ITEM_INFO_NOTI");
			listInnerNotifies.Add("EQUIP_PET_CHANCE_NOTI");
			listInnerNotifies.Add("WEAPON_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("ROLE_LEVEL_UP");
			listInnerNotifies.Add("NEW_SKILL_OPEN");
			listInnerNotifies.Add("CLEAR_NEW_GET_SKILL");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("TASK_INFO_NOTI");
			listInnerNotifies.Add("COPY_BAG_PROGRESS_NOTI");
			listInnerNotifies.Add("HOST_ATTRI_CHANGE");

			//邮件
			listInnerNotifies.Add("MAIL_NOTI");
			// Both mail notifications lead to the same refresh of the boat badge and the mail
			// sprite.
			listInnerNotifies.Add("READ_MAIL_END");

			//活动倒计时
			listInnerNotifies.Add("ACTIVITY_RUN_COUNT_DOWN");
			listInnerNotifies.Add("ACTIVITY_RUN_COUNT_DOWN_END");
			listInnerNotifies.Add("ACTIVITY_PREPER_COUNT_DOWN");
			listInnerNotifies.Add("ACTIVITY_PREPER_COUNT_DOWN_END");
			listInnerNotifies.Add("ACITIVITY_NOTI");
			//技能
			listInnerNotifies.Add("SKILL_INFO_NOTI");
			listInnerNotifies.Add("DECO_EQUIP_CHANGE_NOTI");
			listInnerNotifies.Add("END_CD_COUNT_DONW");
			listInnerNotifies.Add("MAGIC_USE_TIMES_NOTI");

			listInnerNotifies.Add("PET_INFO_CHANCE_NOTI");
			listInnerNotifies.Add("LING_SHOU_NOTI");
			listInnerNotifies.Add("PLAYER_ON_ENTER_CITY_UI_NOTI");
			listInnerNotifies.Add("TRANSPORT_NOTI");
			listInnerNotifies.Add("SET_SHOU_SKILL_END");
		}

		/// <summary>
		/// Every branch except PLAYER_ON_ENTER_CITY_UI_NOTI returns early while the window is not
		/// visible, so updates that arrive while it is hidden are dropped; initData rebuilds that
		/// state on the next show.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("INVITE_LOG_NOTI"))
			{
				if (!isWindowVisibled()) return;

				// All three invite-log notifications trigger the same full recount from the friend
				// controller.
				judgeInviteLogState();
			}
			else if (notification.Name.Equals("SINGLE_INVITE_LOG_NOTI"))
			{
				if (!isWindowVisibled()) return;

				judgeInviteLogState();
			}
			else if (notification.Name.Equals("REMOVE_INVITE_LOG_NOTI"))
			{
				if (!isWindowVisibled()) return;

				judgeInviteLogState();
			}else if (notification.Name.Equals("PLAYER_ON_ENTER_CITY_UI_NOTI"))
			{
				// This branch has no visibility check, so suggestions the player used in the
				// previous scene become eligible again on entering the city even while the bar is
				// hidden; the shortcut picks them up on the next judgeSystemCanDo call.
				if(m_curSceneIgnorBtnNameList!=null)
				{
					m_curSceneIgnorBtnNameList.Clear();
				}
			}
			else if (notification.Name.Equals("HONG_BAO_NOTI"))
			{
				//红包
				if (!isWindowVisibled()) return;

				m_view.setHongBaoState();
			}
			else if (notification.Name.Equals("ACTIVITY_RUN_COUNT_DOWN"))
			{
				if (!isWindowVisibled()) return;

				// All five activity countdown notifications only refresh the activity state on the
				// view.
				m_view.setActState();
			}
			else if (notification.Name.Equals("ACTIVITY_RUN_COUNT_DOWN_END"))
			{
				if (!isWindowVisibled()) return;

				m_view.setActState();
			}
			else if (notification.Name.Equals("ACTIVITY_PREPER_COUNT_DOWN"))
			{
				if (!isWindowVisibled()) return;

				m_view.setActState();
			}
			else if (notification.Name.Equals("ACTIVITY_PREPER_COUNT_DOWN_END"))
			{
				if (!isWindowVisibled()) return;

				m_view.setActState();
			}
			else if (notification.Name.Equals("ACITIVITY_NOTI"))
			{
				if (!isWindowVisibled()) return;

				m_view.setActState();
			}
			else if (notification.Name.Equals("POP_SYSTEM_ICON"))
			{
				//系统开启
				if (!isWindowVisibled()) return;

				// POP_SYSTEM_ICON passes guideMode true and NEW_SYS_OPEN_NOTI passes false; the
				// flag is handed to containsButton. The body must be a boxed int, otherwise the
				// cast throws InvalidCastException.
				onNewSystemOpen((int)notification.Body, true);
			}

			//private chat
			else if (notification.Name.Equals("CLOSE_FRIEND"))
			{
				if (!isWindowVisibled()) return;

				// Re-enables the friend badge for later chats but does not re-evaluate it now.
				m_noticeFriendMsg = true;
			}
			else if (notification.Name.Equals("OPEN_FRIEND"))
			{
				if (!isWindowVisibled()) return;

				// Clears the flag and hides the current friend badge, so chats that arrive while
				// the friend window is open leave no badge behind.
				m_noticeFriendMsg = false;

				NavigationButton btn = m_view.m_btnLeftContainer.getButtonByKey("friend");
				btn.m_noticeSP.hide();
			}
			else if (notification.Name.Equals("PRIVATE_CHAT_2_ClIENT_NOTI"))
			{
				if (!isWindowVisibled()) return;

				// Only private chats respect the flag; FRIEND_LOG_NOTI below calls judgeNewMsg
				// even while the friend window is open.
				if (!m_noticeFriendMsg) return;

				judgeNewMsg();
			}
			else if (notification.Name.Equals("FRIEND_LOG_NOTI"))
			{
				//好友日志
				if (!isWindowVisibled()) return;
				judgeNewMsg();
			}
			else if (notification.Name.Equals("PET_INFO_CHANCE_NOTI"))
			{
				//携带宠物信息改变
				if (!isWindowVisibled()) return;

				// Many state-change notifications end in judgeSystemCanDo, which re-evaluates
				// every system badge and the shortcut button together.
				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("NOTICE_UPDATE"))
			{
				if (!isWindowVisibled()) return;

				m_view.InitChatData();
			}
			else if (notification.Name.Equals("LING_SHOU_NOTI"))
			{
				//灵守改变
				if (!isWindowVisibled()) return;

				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("TRANSPORT_NOTI"))
			{
				if (!isWindowVisibled()) return;
				
				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("WEAPON_NOTI"))
			{
				if (!isWindowVisibled()) return;
				
				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("ITEM_INFO_NOTI"))
			{
				//物品改变
				if (!isWindowVisibled()) return;

				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("EQUIP_PET_CHANCE_NOTI"))
			{
				if (!isWindowVisibled()) return;

				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("ROLE_LEVEL_UP"))
			{
				if (!isWindowVisibled()) return;

				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("NEW_SKILL_OPEN"))
			{
				if (!isWindowVisibled()) return;
				
				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
			{
				if (!isWindowVisibled()) return;

				// The body must be a List<ClientAttrChange>. The scan stops at the first entry
				// whose type is one of the eight listed; an empty list, or one with only other
				// attribute types, skips the re-evaluation.
				List<ClientAttrChange> changeList = (List<ClientAttrChange>)notification.Body;
				bool judge = false;
				foreach (ClientAttrChange c in changeList)
				{
					if (c.attrtype == (int)ATTRTYPE.PATK
					    || c.attrtype == (int)ATTRTYPE.MATK
					    || c.attrtype == (int)ATTRTYPE.DEF
					    || c.attrtype == (int)ATTRTYPE.SPIRIT
					    || c.attrtype == (int)ATTRTYPE.SPD
					    || c.attrtype == (int)ATTRTYPE.STA
					    || c.attrtype == (int)ATTRTYPE.KILL 
					    || c.attrtype == (int)ATTRTYPE.MONEY)
					{
						judge = true;
						break;
					}
				}
				if (judge)
				{
					judgeSystemCanDo();
				}
			}
			else if (notification.Name.Equals("NEW_CAN_USE_ITEM_GET"))
			{
				if (!isWindowVisibled()) return;

				// A new usable item and closing the bag both recompute the bag can-use sprite.
				setNewGetCanUseState();
			}
			else if (notification.Name.Equals("BAG_MEDIATOR_HIDE"))
			{
				if (!isWindowVisibled()) return;

				setNewGetCanUseState();
			}
			else if (notification.Name.Equals("COPY_BAG_PROGRESS_NOTI"))
			{
				if (!isWindowVisibled()) return;

				// updateCopyStarAward does nothing unless the current scene type is 3.
				updateCopyStarAward();
			}
			else if (notification.Name.Equals("HOST_ATTRI_CHANGE"))
			{
				if (!isWindowVisibled()) return;

				m_view.updateDetails();
			}
			else if (notification.Name.Equals("TASK_INFO_NOTI"))
			{
				if (!isWindowVisibled()) return;

				updateCopyStarAward();
			}
			else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
			{
				if (!isWindowVisibled()) return;
				// Badges are re-evaluated first, then the island limit info is refreshed.
				judgeSystemCanDo();
				m_view.setIslandLimitInfo();
			}
			else if (notification.Name.Equals("CLEAR_NEW_GET_SKILL"))
			{
				if (!isWindowVisibled()) return;

				// Reruns only the role check. That updates the role badge and may trigger its
				// guide, but the shortcut button is not recomputed.
				judgeRoleCanDo();
			}
			else if (notification.Name.Equals("SKILL_INFO_NOTI"))
			{
				if (!isWindowVisibled()) return;

				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("SET_SHOU_SKILL_END"))
			{
				if (!isWindowVisibled()) return;

				judgeSystemCanDo();
			}
			else if (notification.Name.Equals("MAIL_NOTI"))
			{
				if (!isWindowVisibled()) return;

				// judgeCarCanDo counts mails of type 28 toward the boat badge, so mail changes
				// refresh it; its return value is discarded here and the shortcut is left
				// unchanged.
				judgeCarCanDo();
				setMailState();
			}
			else if (notification.Name.Equals("READ_MAIL_END"))
			{
				if (!isWindowVisibled()) return;

				judgeCarCanDo();
				setMailState();
			}
			else if(notification.Name.Equals("DECO_EQUIP_CHANGE_NOTI"))
			{
				if (!isWindowVisibled()) return;

				// Updates only the decorate badge; the shortcut button keeps its current choice.
				judgeDecorateCanDo();
			}
			else if (notification.Name.Equals("NEW_SYS_OPEN_NOTI"))
			{
				if (!isWindowVisibled()) return;

				// Activates the button first, then requests data for every gated system that is
				// now open, so those requests repeat after each system opening.
				onNewSystemOpen((int)notification.Body, false);

				getSomeOpenData();

				int curSysId = (int)notification.Body;
				if (curSysId == 10)
				{
					m_view.InitChatData();
				}

				// 刷新按钮状态
				if (curSysId == 108 || curSysId == 10 || curSysId == 58)
				{
                    // Ids 108, 10 and 58 force a view-wide button refresh; id 10 also reloads chat
                    // data just above.
                    m_view.refreshBtnState();
				}
            }
		}
        /// <summary>
        /// Runs the base handling first. For a main-container button it either starts an activation
        /// or queues it behind one in progress. Example with ids 5 then 7 while idle: 5 starts and
        /// sets m_isOpening; 7 goes into m_openCache; when 5 completes, onActiveComplete starts 7;
        /// when 7 completes the queue is empty and the flag clears.
        /// </summary>
        protected override void onNewSystemOpen(int systemId, bool guideMode)
		{
            base.onNewSystemOpen(systemId, guideMode);

            if (systemId == 11)
            {
                // Sent before the m_view null check, so the friend-log request goes out even after
                // the view has been destroyed.
                SendNotification("GET_FRIEND_LOG_DO");
            }

			if (m_view == null) return;

			if (m_view.m_btnContainer.containsButton(systemId, guideMode))
			{
				if (m_isOpening)
				{
					// 正在开启, 排队
					if (!m_openCache.Contains(systemId))
						m_openCache.Add(systemId);
				}
				else
				{
					m_isOpening = true;

					// A false return means no activation was started, so the completion handler
					// runs at once to start the next queued id or clear m_isOpening.
					if (!m_view.m_btnContainer.activeButton(systemId, this, onActiveComplete))
					{
						onActiveComplete();
					}
				}
			}

		    if (systemId == 178)
		    {
		        // System 178 also gates the shortcut button inside judgeSystemCanDo, so opening it
		        // re-evaluates the shortcut right away.
		        judgeSystemCanDo();
            }

			// Left-container activations bypass m_isOpening and the queue, but they are given the
			// same onActiveComplete callback.
			if (m_view.m_btnLeftContainer.containsButton(systemId, guideMode))
			{
				if (!m_view.m_btnLeftContainer.activeButton(systemId, this, onActiveComplete))
				{
				}
			}

			// Runs whenever the view exists, whichever container held the button.
			m_view.refreshBtnState();
		}

		//=============================================================================
		// Private function
		//=============================================================================
		private void judgeInviteLogState()
		{
			// The invite button is fully hidden, with its label emptied, when there are no new
			// invite logs or its system is closed; otherwise the count is shown. Example: 3 new
			// logs sets the label to "3" and shows the badge.
			int inviteLogCount = AppCC.instance.friendController.getNewInviteLogCount();

			bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen((int)m_view.m_btnInvite.systemId);

			if (inviteLogCount == 0 || !isSysOpen)
			{
				m_view.m_btnInvite.m_imageLabel.text = string.Empty;
				m_view.m_btnInvite.m_noticeSP.hide();
				m_view.m_btnInvite.hide();
			}
			else
			{
				m_view.m_btnInvite.show();
				m_view.m_btnInvite.m_imageLabel.text = inviteLogCount.ToString();
				m_view.m_btnInvite.m_noticeSP.show();
			}
		}
		private void judgeNewMsg()
		{
			// The friend badge is lit when there is an unread message or a new friend log, and
			// hidden only when there is neither.
			bool hasNewMsg = AppCC.instance.friendController.hasNewMsg();

			bool hasNewFriendLog = AppCC.instance.friendController.hasNewFriendLog();

			NavigationButton friendBtn = m_view.m_btnLeftContainer.getButtonByKey("friend");

			if (hasNewMsg || hasNewFriendLog)
			{
				friendBtn.m_noticeSP.show();
			}
			else
			{
				friendBtn.m_noticeSP.hide();
			}
		}

		private void updateCopyStarAward()
		{
			// Copy star awards are refreshed only in scene type 3; in any other scene the call
			// does nothing.
			int curSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
			if (curSceneType == 3)
			{
				m_view.updateCopyStarAward();
			}
		}

		/// <summary>
		/// 系统动效播放完毕回调。
		/// </summary>
		protected void onActiveComplete()
		{
			// Takes the next id from the front of the queue. If its activation does not start, the
			// method calls itself for the following id, so a run of ids without animations is
			// drained in one call chain. m_isOpening stays true until the queue is empty.
			if (m_openCache.Count > 0)
			{
				int systemId = m_openCache[0];
				m_openCache.RemoveAt(0);

				if (!m_view.m_btnContainer.activeButton(systemId, this, onActiveComplete))
				{
					onActiveComplete();
				}
			}
			else
			{
				m_isOpening = false;
			}
		}

		private void setOffBtnState()
		{
			// Resets disabled buttons, shows and re-sorts the main container with isShrink fixed
			// at false, and registers this mediator on it. judgeSystemCanDo runs last so that
			// badges are set on the updated buttons.
			if (m_view == null) return;

			m_view.setBtnState();
			//清空禁用按钮
			m_view.m_btnContainer.clearDisableButton();
			m_curSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();

			bool isShrink = false;

			m_view.m_btnContainer.show();
			m_view.m_btnContainer.updateButtonStates();
			m_view.m_btnContainer.resort();
			// The main container listener is added here on every show rather than in addEvent;
			// removeEvent removes it.
			m_view.m_btnContainer.addListener(this);
			m_view.m_btnContainer.setShrink(isShrink, true);

            judgeSystemCanDo();
        }

		protected override void doPrepareWindow()
		{
			// The view is reset before each show; initData then fills it again.
			m_view.reset();
		}

		protected override void doShowWindowInner()
		{
			// Rebuilds all badges and states, including any that were skipped while the window was
			// hidden.
			initData();
		}

		private void getSomeOpenData()
		{
			// Sends data requests only for systems 33, 34 and 109, and only those that are open.
			bool judge = AppCC.instance.myPlayerController.isSysOpen(33);
			if (judge)
			{
				SendNotification("GET_CAMPUS_INFO_DO");
            }
			judge = AppCC.instance.myPlayerController.isSysOpen(34);
			if (judge)
			{
				sendNotification("GET_EXPEDITION_INFO_DO", null, string.Empty);
			}
			judge = AppCC.instance.myPlayerController.isSysOpen(109);
			if (judge)
			{
				sendNotification("GET_SECRET_COPY_DO", null, string.Empty);
			}
		}

		public void setNewGetCanUseState()
		{
			// The sprite is hidden first, so it stays off when system 32 is closed or no new
			// usable item exists.
			m_view.m_bagCanUseSp.hide();

			bool judge = AppCC.instance.myPlayerController.isSysOpen(32);
			if (!judge)
			{
				return;
			}

			bool hasNewItem = AppCC.instance.uiController.hasNewCanUseItem();
			if (hasNewItem)
			{
				m_view.m_bagCanUseSp.show();
			}
		}

		public void setMailState()
		{
			// The mail sprite shows only when system 11 is open and the mailbox count is above
			// zero; a count of 0 leaves it hidden.
			m_view.m_mailSP.hide();
			bool judge = AppCC.instance.myPlayerController.isSysOpen(11);
			if (!judge) return;

			int mailCount = ApplicationControllerCenter.instance.mailController.getAllMailBoxListCount();

			if (mailCount > 0)
			{
				m_view.m_mailSP.show();
			}

		}

		/// <summary>
		/// Order matters: setOffBtnState updates the main container before it runs
		/// judgeSystemCanDo, and the left container is refreshed and re-listened last.
		/// </summary>
		protected void initData()
		{
			setMailState();
			setNewGetCanUseState();
			m_view.setHongBaoState();
			m_view.setActState();

			updateCopyStarAward();

			setOffBtnState();

			getSomeOpenData();

			m_view.updateDetails();

			bool judge = AppCC.instance.myPlayerController.isSysOpen(113);
			ClientGangDetailInfo gangInfo = AppCC.instance.gangController.MyGangInfo();
			// Join applications are requested only when system 113 is open, the player is in a
			// gang, and the player's job is vice or captain.
			if (gangInfo != null && judge)
			{
			    ClientGangMemberInfo member = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
			    if (member.job == kGangJobType.kGangVice || member.job == kGangJobType.GangJobType_Captain)
			    {
			        SendNotification("GET_APPLY_GANG_MEMBER_DO");
                }
			}

			// Chat data loads only when system 10 is both open and allowed to show.
			if(ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(10)
			   && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysCanShow(10))
			{
				m_view.InitChatData();
			}

			judgeInviteLogState();
			judgeNewMsg();

			m_view.m_btnLeftContainer.clearDisableButton();
			m_view.m_btnLeftContainer.updateButtonStates();
			m_view.m_btnLeftContainer.resort();
			m_view.m_btnLeftContainer.addListener(this);
		}

		protected override void addEvent()
		{
			// Registers on the left container and the can-do button; the main container is
			// registered in setOffBtnState, and removeEvent unregisters all three.
			m_curSceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();

			m_view.m_btnLeftContainer.addListener(this);
		    m_view.m_btnCanDo.addListener(this);
		}

		protected override void removeEvent()
		{
		    m_view.m_btnCanDo.removeListener(this);
		    m_view.m_btnLeftContainer.removeListener(this);
			m_view.m_btnContainer.removeListener(this);
		}

		protected override void doHideWindowInner()
		{
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			// Restores the queue, flags and scene type to their starting values and drops the
			// view. m_curSceneIgnorBtnNameList is not cleared here.
			m_openCache.Clear();
			m_isOpening = false;
			m_curSceneType = 0;
			m_noticeFriendMsg = true;
			m_view = null;
		}

		protected void enterSea()
		{
		}

		protected void backCity()
		{
		}

        /// <summary>
        /// Only while system 178 is open, records the clicked key so the shortcut moves on to the
        /// next candidate, then recomputes the shortcut at once.
        /// </summary>
        private void setCanDoClick(string btnkey)
        {
            bool curSysOpen = AppCC.instance.myPlayerController.isSysOpen(178);
            if (curSysOpen)
            {
               m_curSceneIgnorBtnNameList.Add(btnkey);
               judgeSystemCanDo();
            }
            
        }

		//------------------------------------------------------------------------------------
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Routes by key. The can-do button's buttonKey is set by judgeSystemCanDo to one of
            // the shortcut keys, so clicking it takes the same branch as the matching bar button.
            // Unknown keys do nothing.
            if (wrapper.buttonKey.Equals("friend"))
            {
                GameFunction.showMediator("FriendMediator");
            }
            else if (wrapper.buttonKey.Equals("bag"))
            {
                GameFunction.showMediator("BAG_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("mail"))
            {
                GameFunction.showMediator("MAIL_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("set"))
            {
                GameFunction.showMediator("SYS_SET_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("chat"))
            {
                GameFunction.showMediator("CHAT_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("role"))
            {
                // Shortcut-eligible keys go through setCanDoClick before their mediator opens, so
                // the shortcut has already moved on when the new window appears.
                setCanDoClick(wrapper.buttonKey);
                GameFunction.showMediator("ROLE_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("boat"))
            {
                setCanDoClick(wrapper.buttonKey);
                GameFunction.showMediator("BOAT_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("lingshou"))
            {
                setCanDoClick(wrapper.buttonKey);
                GameFunction.showMediator("LING_SHOU_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("stone"))
            {
                setCanDoClick(wrapper.buttonKey);
                GameFunction.showMediator("STONE_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("pet"))
            {
                setCanDoClick(wrapper.buttonKey);
                GameFunction.showMediator("NPET_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("weapon"))
            {
                setCanDoClick(wrapper.buttonKey);
                GameFunction.showMediator("WEAPON_MEDIATOR");
            }
            else if(wrapper.buttonKey.Equals("decorate"))
            {
                setCanDoClick(wrapper.buttonKey);
                GameFunction.showMediator("DECORATE_MEDIATOR");
            }
            else { }
        }

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
        /// <summary>
        /// All seven checks run before the choice is made, so every badge is refreshed even when
        /// system 178 is closed or the shortcut stays hidden.
        /// </summary>
        private void judgeSystemCanDo()
        {
            bool judgeRole = judgeRoleCanDo();
			bool judgeLingShou =  judgeLingShouCanDo(); 
			bool judgeWeapon = judgeWeaponCanDo();
			bool judgePet =  judgepetCanDo();
			bool judgeStone=judgeStoneCanDo();
			bool judgeDecorate = judgeDecorateCanDo();
		    bool judgeCar = judgeCarCanDo();

            // Hidden first, so the shortcut shows only when one candidate below qualifies.
            m_view.m_btnCanDo.hide();
            bool curSysOpen = AppCC.instance.myPlayerController.isSysOpen(178);
            if (curSysOpen)
            {
                // The key is cleared so that a hidden shortcut does not keep the key of an earlier
                // suggestion.
                m_view.m_btnCanDo.buttonKey = string.Empty;
                // Candidates are tried in a fixed order: role, pet, weapon, decorate, lingshou,
                // stone, boat, skipping ignored keys. Example: role true but ignored, stone true,
                // all others false gives the stone icon with key "stone".
                if (judgeRole && !m_curSceneIgnorBtnNameList.Contains("role"))
                {
                    m_view.m_btnCanDo.show();
                    m_view.m_btnCanDo.m_btnIconSP.spriteName = "icon_roleEntry";
                    m_view.m_btnCanDo.buttonKey = "role";
                }
                else if (judgePet && !m_curSceneIgnorBtnNameList.Contains("pet"))
                {
                    m_view.m_btnCanDo.show();
                    m_view.m_btnCanDo.m_btnIconSP.spriteName = "icon_petEntry";
                    m_view.m_btnCanDo.buttonKey = "pet";
                }
                else if (judgeWeapon && !m_curSceneIgnorBtnNameList.Contains("weapon"))
                {
                    m_view.m_btnCanDo.show();
                    m_view.m_btnCanDo.m_btnIconSP.spriteName = "icon_weaponEntry";
                    m_view.m_btnCanDo.buttonKey = "weapon";
                }
                else if (judgeDecorate && !m_curSceneIgnorBtnNameList.Contains("decorate"))
                {
                    m_view.m_btnCanDo.show();
                    m_view.m_btnCanDo.m_btnIconSP.spriteName = "icon_shipin";
                    m_view.m_btnCanDo.buttonKey = "decorate";
                }
                else if (judgeLingShou && !m_curSceneIgnorBtnNameList.Contains("lingshou"))
                {
                    m_view.m_btnCanDo.show();
                    m_view.m_btnCanDo.m_btnIconSP.spriteName = "icon_shengling";
                    m_view.m_btnCanDo.buttonKey = "lingshou";
                }
                else if (judgeStone && !m_curSceneIgnorBtnNameList.Contains("stone"))
                {
                    m_view.m_btnCanDo.show();
                    m_view.m_btnCanDo.m_btnIconSP.spriteName = "icon_baoshi";
                    m_view.m_btnCanDo.buttonKey = "stone";
                }
                else if (judgeCar && !m_curSceneIgnorBtnNameList.Contains("boat"))
                {
                    m_view.m_btnCanDo.show();
                    m_view.m_btnCanDo.m_btnIconSP.spriteName = "icon_boat";
                    m_view.m_btnCanDo.buttonKey = "boat";
                }
            }
        }
        /// <summary>
        /// 是否装饰改变
        /// </summary>
        /// <returns></returns>
	    private bool judgeDecorateCanDo()
	    {
	        // When the system is closed, the badge is hidden and the method returns false;
	        // otherwise the badge and the result both follow canDecorateDoSomeThing.
	        NavigationButton roleBtn = m_view.m_btnContainer.getButtonByKey("decorate");
            bool judge = AppCC.instance.myPlayerController.isSysOpen((int)roleBtn.systemId);
	        if (!judge)
	        {
	            roleBtn.m_noticeSP.hide();
	            return false;
	        }
            bool judgeNum = AppCC.instance.uiController.canDecorateDoSomeThing();
            if (judgeNum)
            {
                roleBtn.m_noticeSP.show();
            }
            else
            {
                roleBtn.m_noticeSP.hide();
            }
            return  judgeNum;
	    }
        /// <summary>
        /// 武器
        /// </summary>
        /// <returns></returns>
	    private bool judgeWeaponCanDo()
        {
            // Same pattern as the decorate check, driven by canWeaponDoSomeThing.
            NavigationButton roleBtn = m_view.m_btnContainer.getButtonByKey("weapon");
            bool judge = AppCC.instance.myPlayerController.isSysOpen((int)roleBtn.systemId);
            if (!judge)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool judgeNum = AppCC.instance.uiController.canWeaponDoSomeThing();
            if (judgeNum)
            {
                roleBtn.m_noticeSP.show();
            }
            else
            {
                roleBtn.m_noticeSP.hide();
            }
            return judgeNum;
	    }

        /// <summary>
        /// 灵守
        /// </summary>
        /// <returns></returns>
        private bool judgeLingShouCanDo()
        {
            // canLingQiDoSomeThing is asked only when canLingShouDoSomeThing is false; either one
            // being true lights the badge and makes the method return true.
            NavigationButton roleBtn = m_view.m_btnContainer.getButtonByKey("lingshou");
            bool judge = AppCC.instance.myPlayerController.isSysOpen((int)roleBtn.systemId);
            if (!judge)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool judgeNum = AppCC.instance.uiController.canLingShouDoSomeThing();
            if (judgeNum)
            {
                roleBtn.m_noticeSP.show();
            }
            else
            {
                judgeNum = AppCC.instance.uiController.canLingQiDoSomeThing();
                if (judgeNum)
                {
                    roleBtn.m_noticeSP.show();
                }
                else
                {
                    roleBtn.m_noticeSP.hide();    
                }
            }
            return judgeNum;
        }
        /// <summary>
        /// 宝石镶嵌
        /// </summary>
        /// <returns></returns>
	    private bool judgeStoneCanDo()
        {
            // Same pattern as the decorate check, driven by canStoneDoSomeThing.
            NavigationButton roleBtn = m_view.m_btnContainer.getButtonByKey("stone");
            bool judge = AppCC.instance.myPlayerController.isSysOpen((int)roleBtn.systemId);
            if (!judge)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool judgeNum = AppCC.instance.uiController.canStoneDoSomeThing();
            if (judgeNum)
            {
                roleBtn.m_noticeSP.show();
            }
            else
            {
                roleBtn.m_noticeSP.hide();
            }
            return judgeNum;
	    }
        /// <summary>
        /// 船
        /// </summary>
        /// <returns></returns>
	    private bool judgeCarCanDo()
	    {
            // The open check comes first; after it, any mail of type 28 forces the badge on and
            // the result to true, even when canBoatDoSomeThing is false.
            NavigationButton roleBtn = m_view.m_btnContainer.getButtonByKey("boat");
            bool judge = AppCC.instance.myPlayerController.isSysOpen((int)roleBtn.systemId);
            if (!judge)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool judgeNum = AppCC.instance.uiController.canBoatDoSomeThing();
            if (judgeNum)
            {
                roleBtn.m_noticeSP.show();
            }
            else
            {
                roleBtn.m_noticeSP.hide();
            }
            List<ClientMailInfo> administratorMailsList = AppCC.instance.mailController.getMailListBy(28);
            if (administratorMailsList.Count>0)
            {
                roleBtn.m_noticeSP.show();
                judgeNum = true;
            }

            return judgeNum;
	    }
        /// <summary>
        /// 宠物
        /// </summary>
        /// <returns></returns>
        private bool judgepetCanDo()
        {
            // The pet badge also requires the system to be allowed to show; if it is open but not
            // showable, the badge is hidden and the method returns false.
            NavigationButton roleBtn = m_view.m_btnContainer.getButtonByKey("pet");
            bool judge = AppCC.instance.myPlayerController.isSysOpen((int)roleBtn.systemId);
            if (!judge)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool judgeShow = AppCC.instance.myPlayerController.isSysCanShow((int)roleBtn.systemId);
            if (!judgeShow)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool judgeNum = AppCC.instance.uiController.canNPetDoSomeThing();
            if (judgeNum)
            {
                roleBtn.m_noticeSP.show();
            }
            else
            {
                roleBtn.m_noticeSP.hide();
            }
            return judgeNum;
        }
        /// <summary>
        /// 主角
        /// </summary>
        /// <returns></returns>
        private bool judgeRoleCanDo()
        {
            // The guide trigger is tried before the open and show checks, so it can fire even when
            // the role button's system is closed.
            if (ApplicationControllerCenter.getInstance().uiController.getRoleCurCanDoTalant())
            {
                //开启引导
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(800, GuideTriggerConfigData.TRIGGER_VALUE_OP_SYS_ROLE_TALENT);
            }
            NavigationButton roleBtn = m_view.m_btnContainer.getButtonByKey("role");
            bool judge = AppCC.instance.myPlayerController.isSysOpen((int)roleBtn.systemId);
            if (!judge)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool judgeShow = AppCC.instance.myPlayerController.isSysCanShow((int)roleBtn.systemId);
            if (!judgeShow)
            {
                roleBtn.m_noticeSP.hide();
                return false;
            }
            bool KarmaJudge = AppCC.instance.uiController.canMgSkillDoSomthing();
            bool judgeTalant = AppCC.instance.uiController.canSKillDoSomeThing();
            bool judgesysopenOne = AppCC.instance.myPlayerController.isSysOpen(148);
            bool judgesysopenTwo = AppCC.instance.myPlayerController.isSysOpen(161);
            bool equipPetsJudge = AppCC.instance.uiController.isEquipPetHasBestQuality();
            bool hasEquipPet = AppCC.instance.uiController.hasCanEquipPet();
            // Equip-pet conditions count only when both systems 148 and 161 are open; otherwise
            // both flags are forced to false.
            if (!judgesysopenOne || !judgesysopenTwo)
            {
                equipPetsJudge = false;
                hasEquipPet = false;
            }
            bool judgeNum = AppCC.instance.uiController.canRoleDoSomeThing();
            // Any of five conditions lights the role badge, but the return value below uses only
            // canRoleDoSomeThing and the best-quality equip-pet flag. Talent, karma skill or an
            // equippable pet alone therefore light the badge without making role the shortcut.
            if (judgeNum || equipPetsJudge || hasEquipPet || judgeTalant||KarmaJudge)
            {
                roleBtn.m_noticeSP.show();
            }
            else
            {
                roleBtn.m_noticeSP.hide();
            }
            return judgeNum || equipPetsJudge;
        }
    }
}
