/*
 * Runs the full-screen campus window. Showing the window sends GET_CAMPUS_INFO_DO, and the
 * GET_CAMPUS_INFO_NOTI reply redraws the view through updateShow. A finished grade switch stores
 * the new grade id and redraws. Preparing the window resets the view's entrance slots, and the
 * close button hides the window.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.enm;
using com.bridano.v2.character;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.tower;
using com.bridano.v2;
using LitJson;
using com.bridano.v2.shop;



namespace CyviDor
{
	class CampusMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private CampusView m_view = null;
		private MessagePassContinueLayerNoti m_awardNoti = null;
		private bool m_needShowAward = false;
		private bool m_showRank = false; 

		public CampusMediator():base("CAMPUS_MEDIATOR", "CampusPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0f, false, false, false)
		{ 
 
		}

		#region
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<CampusView>();
		}

		protected override  void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("GET_CAMPUS_INFO_NOTI");
			listInnerNotifies.Add("ENTER_CAMPUS_GAME_DO");
			listInnerNotifies.Add("ENTER_CAMPUS_GRADE_END");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			// The checks are separate ifs, not else-if. Each one returns early when the window is
			// hidden, so a hidden window ignores every notification.
			if (notification.Name == "CHAR_NUM_VALUE_CHANGE")
			{
				if (!isWindowVisibled())
				{
					return;
				}
				m_view.updatePlayerChange();
			}

			if (notification.Name == "GET_CAMPUS_INFO_NOTI")
			{
				if (!isWindowVisibled())
				{
					return;
				}
				// Without base info there is nothing to draw, so the view keeps its reset state.
				if (AppCC.instance.campusApplicationcontroller().getCampusBaseInfo() == null)
				{
					return;
				}
				m_view.updateShow();
			}

			if (notification.Name == "ENTER_CAMPUS_GAME_DO")
			{
				if (!isWindowVisibled())
				{
					return;
				}
			}

			if (notification.Name == "ENTER_CAMPUS_GRADE_END")
			{
				if (!isWindowVisibled())
				{
					return;
				}
				// The body must be a boxed int, or the cast throws. The grade is stored before
				// updateShow so the redraw reads the new grade's entrances.
				int gradeid=(int)notification.Body;
				AppCC.instance.campusApplicationcontroller().setCurGradeId(gradeid);
				m_view.updateShow();
			}
		}

		protected override void doPrepareWindow()
		{
			// Clears every entrance slot before showing, so data from an earlier visit is not
			// displayed while the new info is requested.
			m_view.reset();
		}

		protected override void doShowWindowInner()
		{
			initData();
		}

		protected void initData()
		{
			SendNotification("GET_CAMPUS_INFO_DO");
		}

		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}

		protected override void doHideWindowInner()
		{
			
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose))
			{
				// Only the close button is listened to here. The view handles its own slot and
				// grade buttons.
				hideWindow(false);
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
		#endregion
		
	}
}
