/*
 * Mediator for the rank-up prompt window. It handles one notification for a role rank-up and one
 * for a skill rank-up. Each records the type and level (and, for skills, a slot) and then opens
 * this mediator. When the window shows, `initData` passes the stored values to the view. A click
 * on the mask stops the tweener queue and hides the window, and hiding sends
 * `RANK_UP_PROMPT_CLOSE` with the stored type.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace CyviDor
{
	public class RankUpPromptMediator : BasePromptApplicationViewMediator
	{
		/// <summary>
		/// 技能升级
		/// </summary>
		public const int TYPE_SKILL = 1;

		/// <summary>
		/// 角色升级
		/// </summary>
		public const int TYPE_ROLE = 2;
		
		/// <summary>
		/// Taken from the view GameObject in `doInitUIs` and cleared in `doDestroyWindowInner`.
		/// </summary>
		private RankUpPromptView m_view;

		/// <summary>
		/// 升级类型
		/// </summary>
		protected int m_type = 0;
		
		/// <summary>
		/// 升级的阶级
		/// </summary>
		protected int rankLevel = 0;
		
		/// <summary>
		/// 技能升级的孔位
		/// </summary>
		protected int slotID = 0;

		public RankUpPromptMediator() : base("RANK_UP_PROMPT_MEDIATOR", "RankUpPromptPF", CommonEnumDefine.PromptLevel.Up, -1)
		{
		}

		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			m_view = view.GetComponent<RankUpPromptView>();
		}

		protected override void listNotificationInterestsInner(List<String> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_ROLE_RANK_UP_PROMPT");
			listInnerNotifies.Add("OPEN_SKILL_RANK_UP_PROMPT");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("OPEN_ROLE_RANK_UP_PROMPT"))
			{
				this.m_type = TYPE_ROLE;
				// The role notification body must be a boxed int. Any other type makes the cast
				// throw.
				this.rankLevel = (int)notification.Body;
				GameFunction.showMediator("RANK_UP_PROMPT_MEDIATOR");
			}
			else if (notification.Name.Equals("OPEN_SKILL_RANK_UP_PROMPT"))
			{
				this.m_type = TYPE_SKILL;
				// For a skill, the key holds the rank level and the value holds the slot id.
				KeyValueVO data=(KeyValueVO)notification.Body;
				this.rankLevel = data.m_key;
				this.slotID = data.m_value;
				GameFunction.showMediator("RANK_UP_PROMPT_MEDIATOR");
			}
		}

		protected override void doPrepareWindow()
		{
			m_view.reset();
		}

		protected void initData()
		{
			// A type other than the two constants leaves the view as `reset` left it.
			if (this.m_type == TYPE_ROLE)
			{
				m_view.setRoleRankUp(this.rankLevel);
			}
			else if(this.m_type == TYPE_SKILL)
			{
				m_view.setSkillRankUp(this.rankLevel, this.slotID);
			}
		}

		protected override void doShowWindowInner()
		{
			this.initData();
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			this.m_view = null;
		}

		protected override void doHideWindowInner()
		{
			// Sends the stored type with the close notification, so listeners can tell a role
			// prompt from a skill prompt.
			this.sendNotification("RANK_UP_PROMPT_CLOSE", this.m_type, string.Empty);
		}
		
		protected override void addEvent()
		{
			var listener = UIEventListener.Get(this.m_view.m_clickMask.gameObject);
			if (listener != null)
			{
				// This assignment replaces any earlier click handler on the mask instead of adding
				// to it.
				listener.onClick = this.onMaskClick;
			}
		}

		protected override void removeEvent()
		{
			var listener = UIEventListener.Get(this.m_view.m_clickMask.gameObject);
			if (listener != null)
			{
				listener.onClick = null;
			}
		}

		protected void goBack()
		{
			// Stops the running tweener queue before hiding the window.
			UITweenerWrapperManager.instance.stopTweenerQueue(this.m_tweenKey);
			this.hideWindow(false);
		}

		protected void onMaskClick(UnityEngine.GameObject go)
		{
			this.goBack();
		}

		/// <summary>
		/// Looks up table 141 by the player's level and requests each listed asset bundle with no
		/// callback. If there is no entry for that level, nothing is requested.
		/// </summary>
		private void downloadResources()
		{
			var data = ConfigDataManagerCenter.getInstance().getData(141, AppCC.instance.myPlayerController.getRoleData().getLevel()) as ResourceDownloadConfig;
			if (data != null)
			{
				var maxCount = data.m_lAssetbundle.Count;
				for (int index = 0; index < maxCount; ++index)
				{
					updater.GetInstance().downloadAssetbundle(data.m_lAssetbundle[index], null);
				}
			}
		}

	}
}
