/*
 * Runs the single-panel joystick window: it decides whether the window may open or show, binds
 * ControlPanelView on init, and turns application notifications into view calls. Most
 * notifications do nothing before doInitUIs has set m_view. ACTIVE_SUB_CONTROLPANEL is the
 * exception: it is stored in m_cachedActiveSubControl and applied once the view exists.
 */
using UnityEngine;
using UIStatic;
using System.Collections.Generic;
using PureMVC.Interfaces;
namespace CyviDor
{
	public class ControlPanelMediator : BaseNavigationApplicationViewMediator
	{
		private ControlPanelView m_view;
		private bool m_cachedActiveSubControl = false;
		
		public ControlPanelMediator() :
			base(WindowMediatorNameDefine.CONTROL_PANEL_MEDIATOR, "ControlPanelPF", UIWidget.Pivot.Center,
                59 , 
                 0, 0, false, false)
		{
			 
		}
		
        /// <summary>
        /// Once task 10000's state is past STATE_ACCEPTED, m_openSystemID is cleared to -1 before
        /// the base check runs.
        /// </summary>
        protected override bool isWindowCanOpen()
        {
            if (this.m_openSystemID != -1 && ApplicationControllerCenter.getInstance().taskController.getTaskState(10000) > TaskController.STATE_ACCEPTED)
            {
                this.m_openSystemID = -1;
            }
            return base.isWindowCanOpen();
        }

        /// <summary>
        /// In copy scenes the panel shows when the joystick system is open or the landing id is
        /// nonzero. Every other scene uses the base rule.
        /// </summary>
        protected override bool isWindowCanShow()
        {
			 if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY)
			 {
			 	 if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_Joystick))
	             {
	                return true;
	             }
				 else 
				 {
				 	 return ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() != 0;
				 }
			 }
			 else 
			 {
			 	return base.isWindowCanShow();
			 }
        }

        protected override void onScreenResize()
        {
			base.onScreenResize();
		}
		
		protected override void doInitUIs(GameObject view)
		{
			base.doInitUIs(view);
			m_view = m_window.GetComponent<ControlPanelView>();
            m_view.resetJoystickPosition();
			// The flag is cleared before it is applied, so a cached activation is applied only
			// once.
			if (this.m_cachedActiveSubControl)
			{
				this.m_cachedActiveSubControl = false;
				this.m_view.activeSubJoystick();
			}
		}
		
        protected override void doShowWindowInner()
        {
            this.m_view.resetTouchStates();
        }
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.BIGSKILL_START);
			listInnerNotifies.Add(ApplicationNotificationCenter.BIGSKILL_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.ENABLE_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.DISABLE_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.RESET_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.ACTIVE_SUB_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.DEACTIVE_SUB_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.SCREEN_RESIZE_NOTI);
		}
		
		protected override void handleNotificationInner(INotification notification)
		{
			switch ( notification.Name )
			{
				case ApplicationNotificationCenter.BIGSKILL_START:
				{
					if (this.m_view != null)
					{
						this.m_view.hideJoystick();
					}
					break;
				}
				case ApplicationNotificationCenter.BIGSKILL_END:
				{
				    if (this.m_view != null)
				    {
				        this.m_view.showJoystick();
				    }
					break;
				}
				case ApplicationNotificationCenter.SHOW_CONTROLPANEL:
				{
					if (this.m_view != null)
					{
						// SHOW does nothing while MagicState reports that magic is active or that
						// the magic book is open.
						if(!MagicState.instance.isMagicNow() && !MagicState.instance.isOpenMagicBook)
						this.m_view.showControlPanel();
					}
					break;
				}
				case ApplicationNotificationCenter.HIDE_CONTROLPANEL:
				{
					if (this.m_view != null)
					{
						this.m_view.hideControlPanel();
					}
					break;
				}
				case ApplicationNotificationCenter.DISABLE_CONTROLPANEL:
				{
					// While LOCK_JOYSTICK_STATE is set, both DISABLE and ENABLE are ignored;
					// return here has the same effect as break.
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE))
					{
						return;
					}
					if (this.m_view != null)
					{
						this.m_view.disableJoyStick();
					}
					break;
				}
				case ApplicationNotificationCenter.ENABLE_CONTROLPANEL:
				{
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE))
					{
						return;
					}
					if (this.m_view != null)
					{
						this.m_view.enableJoyStick();
					}
					break;
				}
				case ApplicationNotificationCenter.RESET_CONTROLPANEL:
				{
					if (this.m_view != null)
					{
						this.m_view.resetTouchStates();
					}
					// Clears the pressed key and direction for both the Main and Sub joystick
					// types, even when there is no view yet.
					EasyJoystick.setKeyPressed(0, GameCommonType.JOYSTICK_TYPE_Main);
					EasyJoystick.setKeyPressed(0, GameCommonType.JOYSTICK_TYPE_Sub);
					EasyJoystick.setKeyDirection(0, GameCommonType.JOYSTICK_TYPE_Main);
					EasyJoystick.setKeyDirection(0, GameCommonType.JOYSTICK_TYPE_Sub);
					break;
				}
				case ApplicationNotificationCenter.ACTIVE_SUB_CONTROLPANEL:
				{
					if (this.m_view != null)
					{
						this.m_view.activeSubJoystick();
					}
					else
					{
						this.m_cachedActiveSubControl = true;
					}
					break;
				}
				case ApplicationNotificationCenter.DEACTIVE_SUB_CONTROLPANEL:
				{
					if (this.m_view != null)
					{
						this.m_view.deactiveSubJoystick();
					}
					break;
				}
				// A game reset always leaves the main stick active and the sub stick inactive.
				case ApplicationNotificationCenter.RESET_GAME_NOTI :
				{
					if (this.m_view != null)
					{
						this.m_view.activeMainJoystick();
						this.m_view.deactiveSubJoystick();
					}
					break;
				}
				case ApplicationNotificationCenter.SCREEN_RESIZE_NOTI:
				{
				   // With a fixed-width UI, resize notifications are ignored.
				   if (GameCommonInfo.GAME_UI_FIXED_WIDTH)
                   {
						return;
					}
					if (this.m_view != null)
					{
						this.m_view.onScreenResize();
					}
					break;
				}				
			}
		}
	}
}
