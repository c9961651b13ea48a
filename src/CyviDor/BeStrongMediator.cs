/*
 * Mediator for a full-screen window built from the "BeStrongPF" prefab, driving a BeStrongView.
 * When the view is first set up, it loads the weapon icon atlases for the player's career into the
 * weapon panel. Each time the window is prepared, it resets the view. On hide or destroy, it
 * releases the pet panel's avatar. It listens only to the view's close button, which hides the
 * window.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

namespace CyviDor
{
	public class BeStrongMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener {
		private BeStrongView m_view;
		private int m_showType;

		public BeStrongMediator() : base("BE_STRONG_MEDIATOR", "BeStrongPF", CommonEnumDefine.WindowLayerIndex.FullScreen, 
				0, false, 0, false, true, false) {
		}

		protected override void doInitUIs(GameObject view) {
			m_view = view.GetComponent<BeStrongView>();
			int career = AppCC.instance.myPlayerController.getRoleData().getCareer();
			string bigPath = ResourcePath.getWeaponBigIconAtlasPath(career);
			string smallPath = ResourcePath.getWeaponSmallIconAtlasPath(career);
			// Both atlases are loaded at once through startLoadNow, with the path passed as both
			// identifying arguments. The big and small atlases go into separate fields of the
			// weapon panel.
			m_view.m_weaponWrapper.m_atlas = ApplicationControllerCenter.getInstance().loadApplicationController().
						startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, bigPath, bigPath, false, false, false);
			m_view.m_weaponWrapper.m_iconatlas = ApplicationControllerCenter.getInstance().loadApplicationController().
						startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, smallPath, smallPath, false, false, false);
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies) {
		}

		protected override void handleNotificationInner(INotification notification) {
		}

		/// <summary>
		/// reset runs before initData on every preparation, so a reopened window starts with all
		/// detail panels hidden and m_curShowType back to 0.
		/// </summary>
		protected override void doPrepareWindow() {
			m_view.reset();
			initData();
		}

		protected override void doShowWindowInner() {
		}

		protected override void doHideWindowInner() {
			if(m_view != null){
				m_view.m_petWrapper.releaseAvatar();
			}
		}

		protected void initData() {
		}

		protected override void addEvent() {
			m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent() {
			m_view.m_btnClose.removeListener(this);
		}

		/// <summary>
		/// The avatar is released before the view reference is cleared, guarded against a view that
		/// was never set. Later calls that reach m_view see null.
		/// </summary>
		protected override void doDestroyWindowInner() {
			base.doDestroyWindowInner();
			if(m_view != null){
				m_view.m_petWrapper.releaseAvatar();
			}
			m_view = null;
		}

		/// <summary>
		/// Only the close button is matched here; the view handles its own tab and panel close
		/// buttons.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			if (wrapper.Equals(m_view.m_btnClose)) {
				hideWindow(false);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
		}
	}
}
