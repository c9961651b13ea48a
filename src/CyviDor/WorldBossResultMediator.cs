/*
 * Full-screen mediator for the world boss result. In doPrepareWindow it has the view build the
 * ranking list. Its only active input is the close button, which sends PROCESS_END_WORLD_BOSS_COPY
 * and then hides the window.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 世界BOSS
	/// </summary>
	public class WorldBossResultMediator : BaseFullScreenApplicationViewMediator,IUIButtonWrapperEventListener
	{
		/// <summary>
		/// 世界BOSS界面
		/// </summary>
		private WorldBossResultView m_view;
	
		public WorldBossResultMediator () : base("WORLD_BOSS_RESULT_MEDIATOR", "WorldBossResultPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false)
		{
		}
		
		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<WorldBossResultView>();
		}
	
		protected override void listNotificationInterestsInner (List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("COPY_END_NOTI");
		}
	
		protected override void handleNotificationInner (INotification notification)
		{
			if (notification.Name.Equals("COPY_END_NOTI"))
			{
			}
		}
	
		protected override void doPrepareWindow ()
		{
			// The ranking is filled here, before the window is shown.
			this.initData();
		}
	
		protected override void doShowWindowInner ()
		{
		}
	
		protected override void doHideWindowInner ()
		{
			base.doHideWindowInner ();
		}
		
		protected void initData(){
			this.m_view.setWin();
		}
	
		protected override void addEvent ()
		{
			this.m_view.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent ()
		{
			this.m_view.m_btnClose.removeListener(this);
		}
	
		protected override void doDestroyWindowInner ()
		{
			base.doDestroyWindowInner ();
			this.m_view = null;
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper){
			// Only m_btnClose is registered in addEvent; the check keeps any other wrapper from
			// ending the copy.
			if(wrapper.Equals(this.m_view.m_btnClose)){
				this.SendNotification("PROCESS_END_WORLD_BOSS_COPY");
				this.hideWindow(false);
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
