/*
 * Connects the exchange window to application notifications. The base constructor receives the
 * window name, the "NPetExchangePF" prefab, a centered pivot and the popup layer. Preparing the
 * window resets the view, shows the point total and sends GET_MG_SHOP_DO for shop 8. The reply
 * arrives as MG_SHOP_NOTI with body 8 and fills the list through setShopList. Later point or item
 * changes refresh the matching labels, and hiding or destroying the window releases the avatar's
 * render texture.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using PureMVC.Patterns;
using com.bridano.v2.character;

namespace CyviDor
{
	public class NPetExchangeMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private NPetExchangeView m_view;

		public NPetExchangeMediator () : base (WindowMediatorNameDefine.NPET_EXCHANGE_MEDIATOR, "NPetExchangePF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, 159, true, null, 0, 0, false, false, false, false, false)
		{
			// Sets the opacity of the modal backdrop behind the popup.
			m_modeAlpha = 0.8f;
		}

		protected override bool showPromptIfSystenClosed ()
		{
			return true;
		}

		protected override void doInitUIs (GameObject view)
		{
			m_view = view.GetComponent<NPetExchangeView> ();
		}

		protected override void listNotificationInterestsInner (List<string> listInnerNotifies)
		{
			listInnerNotifies.Add (ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
			listInnerNotifies.Add (ApplicationNotificationCenter.ITEM_INFO_NOTI);
			listInnerNotifies.Add (ApplicationNotificationCenter.MG_SHOP_NOTI);
			listInnerNotifies.Add (ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI);
		}

		/// <summary>
		/// Every branch does nothing while the window is hidden. Shop notifications also carry a
		/// shop id, and anything other than 8 is ignored. The (int) cast expects the sender to pass
		/// an int body.
		/// </summary>
		protected override void handleNotificationInner (INotification notification)
		{
			if (notification.Name == ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI) {
				if (!isWindowVisibled ()) {
					return;
				}
				int shopId = (int)notification.Body;
				if (shopId != 8) {
					return;
				}
				m_view.refreshList ();
			} else if (notification.Name == ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE) {
				if (!isWindowVisibled ()) {
					return;
				}
				m_view.updateMyPoint ();
			} else if (notification.Name.Equals (ApplicationNotificationCenter.MG_SHOP_NOTI)) {
				if (!isWindowVisibled ()) {
					return;
				}
				int shopId = (int)notification.Body;
				if (shopId != 8) {
					return;
				}
				m_view.setShopList ();
			} else if (notification.Name == ApplicationNotificationCenter.ITEM_INFO_NOTI) {
				if (!isWindowVisibled ()) {
					return;
				}
				m_view.updateMy ();			
			}
		}

		protected override void doShowWindowInner ()
		{

		}

		protected override void doPrepareWindow ()
		{
			initData ();	
		}

		protected override void doHideWindowInner ()
		{
			releaseAvatars ();
		}

		protected override void doDestroyWindowInner ()
		{
			base.doDestroyWindowInner ();
			releaseAvatars ();
			m_view = null;
		}

		/// <summary>
		/// The avatar's param holds the model id that the view rendered. After reset it is 0, so
		/// nothing is released. destroy calls this before nulling m_view, because once m_view is
		/// null it returns without releasing anything.
		/// </summary>
		protected void releaseAvatars ()
		{
			if (m_view != null) {
				int renderId = (int)m_view.m_petAvatar.getParam ();
				if (renderId > 0) {
					ApplicationControllerCenter.getInstance ().textureRenderApplicationController ().tryReleaseRenderTextureByModelID (renderId, m_view.m_petAvatar, false);
				}
			}
		}

		/// <summary>
		/// The view is cleared before the shop request goes out, so stale rows are not shown while
		/// the reply is pending.
		/// </summary>
		protected void initData ()
		{
			m_view.reset ();
			m_view.updateMyPoint ();
			ApplicationFacade.getInstance ().SendNotification (ApplicationNotificationCenter.GET_MG_SHOP_DO, 8);
		}

		protected override void addEvent ()
		{
			m_view.m_btnClose.addListener (this);
		}

		protected override void removeEvent ()
		{
			m_view.m_btnClose.removeListener (this);
		}

		/// <summary>
		/// Only the close button is handled; it hides the window.
		/// </summary>
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals (m_view.m_btnClose)) {
				hideWindow (false);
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
