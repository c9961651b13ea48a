/*
 * Runs the two-stick control panel: on init it binds each stick of ControlPanelDoubleView to its
 * key listener, clears both sticks' touch states each time the window is shown, and turns show,
 * hide and listener-reset notifications into calls on both SingleJoyControl wrappers.
 */
using UnityEngine;
using UIStatic;
using System.Collections.Generic;
using PureMVC.Interfaces;
namespace CyviDor
{
	public class ControlPanelDoubleMediator : BaseNavigationApplicationViewMediator
	{
		private ControlPanelDoubleView m_view;
		public ControlPanelDoubleMediator() :
			base(WindowMediatorNameDefine.CONTROL_PANEL_DOUBLE_MEDIATOR, "ControlPanelDouble", UIWidget.Pivot.Center,
                59 , 
                 0, 0, false, false)
		{
			
		}
		
		
		protected override void doInitUIs(GameObject view)
		{
			base.doInitUIs(view);
			m_view = m_window.GetComponent<ControlPanelDoubleView>();
			// Binds the left stick to the first virtual-key listener and the right stick to the
			// second.
			m_view.initPlayer();
		}
		
        protected override void doShowWindowInner()
        {
            this.m_view.m_joyLeft.resetTouchStates();
            this.m_view.m_joyRight.resetTouchStates();
        }
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_CONTROLPANEL);
			listInnerNotifies.Add(ApplicationNotificationCenter.RESET_CONTROLPANEL_LISTENER);
		}
		
		/// <summary>
		/// Each case does nothing while m_view is still null, that is, before doInitUIs. A listener
		/// reset rebinds both sticks and then makes both visible.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			switch ( notification.Name )
			{
				case ApplicationNotificationCenter.SHOW_CONTROLPANEL:
				{
					if (this.m_view != null)
					{
						this.m_view.m_joyControlLeft.setVisible(true);
						this.m_view.m_joyControlRight.setVisible(true);
					}
					break;
				}
				case ApplicationNotificationCenter.HIDE_CONTROLPANEL:
				{
					if (this.m_view != null)
					{
						this.m_view.m_joyControlLeft.setVisible(false);
						this.m_view.m_joyControlRight.setVisible(false);
					}
					break;
				}
				case ApplicationNotificationCenter.RESET_CONTROLPANEL_LISTENER:
				{
					if (this.m_view != null)
					{
						this.m_view.initPlayer();
					    this.m_view.m_joyControlLeft.setVisible(true);
						this.m_view.m_joyControlRight.setVisible(true);
					}
					break;
				}
			}
		}
	}
}
