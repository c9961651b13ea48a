/*
 * Runs the full-screen activity list window registered as "JINGJI_MEDIATOR" over the "PkShowPF"
 * prefab, closing it when the close button is clicked. Each time the window is prepared, the list
 * scrolls to the top and every item is refreshed. A "DAY_LIMIT_NOTI" notification refreshes the
 * items again, but only while the window is visible. A guide handler registered at UI init lets
 * the guide system point at an item by index, and it is unregistered when the window is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace CyviDor
{
	public class PkShowMediator :BaseFullScreenApplicationViewMediator , IUIButtonWrapperEventListener {

		private PkShowView m_view;
		
		public PkShowMediator() : base ("JINGJI_MEDIATOR", "PkShowPF", CommonEnumDefine.WindowLayerIndex.FullScreen) {
		}
		
		protected override void doInitUIs(GameObject view) {
			m_view = view.GetComponent<PkShowView>();
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("SELECT_PK_SHOW_ITEM_BY_INDEX", onSelectPkShowItemByIndex);
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies) {
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
		}
		
		protected override void handleNotificationInner(INotification notification) {//接受刷新通知
			if (notification.Name.Equals("DAY_LIMIT_NOTI")) {
				// Ignored while the window is hidden; doPrepareWindow refreshes the items anyway
				// when the window next opens.
				if (!isWindowVisibled()) {
					return;
				}
				m_view.updateLeftState();
			}
		}
		
		protected override void doPrepareWindow() {
			m_view.reset();
			initData();
		}
		
		protected override void doShowWindowInner() {
		}
		
		protected override void doHideWindowInner() {
		}
		
		protected void initData() {
			m_view.updateLeftState();
		}
		
		/////////////////////////////////////////////////////////////////
		// related UI Component event add/remove Begin
		
		protected override void addEvent() {
			m_view.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent() {
			// Removes the listener added in addEvent.
			m_view.m_btnClose.removeListener(this);
		}
		
		// related UI Component event add/remove End
		/////////////////////////////////////////////////////////////////
		
		protected override void doDestroyWindowInner() {
			base.doDestroyWindowInner();
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("SELECT_PK_SHOW_ITEM_BY_INDEX");
			m_view = null;
		}
		
		#region UIButtonWrapper
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			if (wrapper.Equals(m_view.m_btnClose)) {
				hideWindow(false);
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
		}
		#endregion
		
		/// <summary>
		/// The target name is parsed as a list index, so "2" selects the third item; a non-numeric
		/// name or an index past the end yields null. A GuideTarget is added to the item if it has
		/// none, and is set to follow the item's position.
		/// </summary>
		protected GuideTarget onSelectPkShowItemByIndex(string targetName) {
			int index = 0;
			if (int.TryParse(targetName, out index)) {
				GameObject pkShowItem = m_view.getPkShowItemByIndex(index);
				if (pkShowItem != null) {
					GuideTarget guideTarget = pkShowItem.GetComponent<GuideTarget>();
					if (guideTarget == null) {
						guideTarget = pkShowItem.AddComponent<GuideTarget>();
					}
					guideTarget.targetType = GuideTarget.TargetType.Button;
					guideTarget.updatePositionAlways = true;
					return guideTarget;
				}
			}
			return null;
		}
	}
}
