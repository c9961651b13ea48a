/*
 * Mediator for the login notice prompt, created with the LoginNoticePF prefab at the Up prompt
 * level. The notice text sits in static fields that are filled before the window is shown and
 * emptied when it is destroyed. The OK button is the only listener source, and clicking it hides
 * the window.
 */
using UnityEngine;
namespace CyviDor
{
	public class LoginNoticeMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
	{
		public static bool needNotice = false;
		/// <summary>
		/// Static so the text can be set before any mediator instance or view exists.
		/// </summary>
		public static string noticeTitle = string.Empty;
		public static string noticeContent = string.Empty;
		private global::LoginNoticeView m_view;
		public LoginNoticeMediator() : base("LOGIN_NOTICE_MEDIATOR", "LoginNoticePF", CommonEnumDefine.PromptLevel.Up, -1, false, false, true, false)
		{
		}
		protected override void doInitUIs(GameObject view)
		{
			base.doInitUIs(view);
			this.m_view = view.GetComponent<global::LoginNoticeView>();
		}
		protected override void addEvent()
		{
			base.addEvent();
			this.m_view.btnOK.addListener(this);
		}
		protected override void removeEvent()
		{
			base.removeEvent();
			this.m_view.btnOK.removeListener(this);
		}
		protected override void doPrepareWindow()
		{
			base.doPrepareWindow();
			// Text is pushed each time the window is prepared, so a changed notice shows on the
			// next open.
			this.m_view.titleLabel.setText(LoginNoticeMediator.noticeTitle);
			this.m_view.contentLabel.setText(LoginNoticeMediator.noticeContent);
			this.m_view.scrollView.scrollToTop(true);
			// The thumb is hooked up only when the content is taller than the scroll view, after
			// the scroll back to the top.
			if (this.m_view.scrollView.scrollView.shouldMoveVertically)
			{
				this.m_view.showScrollThumb();
			}
			else
			{
				this.m_view.hideScrollThumb();
			}
		}
		protected override void doShowWindowInner()
		{
			base.doShowWindowInner();
		}
		protected override void doHideWindowInner()
		{
			base.doHideWindowInner();
		}
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			this.m_view = null;
			// Clearing the statics means an old notice does not come back on the next open unless
			// it is set again.
			LoginNoticeMediator.noticeTitle = string.Empty;
			LoginNoticeMediator.noticeContent = string.Empty;
		}
		public void onUIButtonWrapperClick(global::IUIButtonWrapper wrapper)
		{
			// The wrapper is not checked, because btnOK is the only button this listener is added
			// to.
			this.hideWindow(false);
		}
		public void onUIButtonWrapperDoubleClick(global::IUIButtonWrapper wrapper)
		{
		}
		public void onUIButtonWrapperPress(global::IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
