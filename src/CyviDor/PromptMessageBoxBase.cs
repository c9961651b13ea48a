/*
 * Base for prompt boxes: it holds the current PromptInfo, runs show and hide tween queues and
 * sounds, keeps an auto-close timer and reports closing through onPromptClose. setData stores the
 * info, lets the subclass fill itself through setDataInner, and for auto-disappearing prompts
 * starts a two-second TweenPause. When the pause finishes, tryClose calls tweenHide. The hide ends
 * either at once or in the tween queue callback, and both routes reach onTweenHideComplete, which
 * calls notifyClose. m_isTweening is true only between starting a queue and its completion
 * callback. m_users records which display types currently use the box.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// prompt message box base class.
	/// </summary>
	public abstract class PromptMessageBoxBase : UIWrapper, IUITweenerWrapperQueuePlayerEventListener
	{
		/// <summary>
		/// The callback is invoked by notifyClose with this box's displayType and the info that was
		/// current, which clearData can have set to null.
		/// </summary>
		public UIStatic.UIDelegate<PromptDefine.DisplayType, PromptInfo>	onPromptClose;
		public string							audioId_show = string.Empty;
		public string							audioId_hide = string.Empty;
		public string							audioId_cancel = string.Empty;
		public int								showTweenId = -1;
		public int								hideTweenId = -1;

		private PromptInfo							m_data;
		private bool								m_isTweening = false;
		private TweenPause							m_tp = null;
		/// <summary>
		/// Display types sharing this box. addUser ignores duplicates, and hasUser reports whether
		/// any remain.
		/// </summary>
		private List<PromptDefine.DisplayType>	m_users = new List<PromptDefine.DisplayType>();
		/// <summary>
		/// This key scopes every tween queue call. PromptView.init sets it before any box is shown.
		/// </summary>
		private string								m_tweenKey = string.Empty;

		protected PromptMessageBoxBase()
		{
		}

		/// <summary>
		/// display type.
		/// </summary>
		public virtual PromptDefine.DisplayType	displayType
		{
			get { return PromptDefine.DisplayType.ComplexAuto; }
		}

		/// <summary>
		/// set tween key.
		/// </summary>
		public void setTweenKey(string value)
		{
			m_tweenKey = value;
		}

		/// <summary>
		/// tween show.
		/// </summary>
		public virtual bool tweenShow()
		{
			show();

			playShowAudio();

			// A tween id of -1 means no animation. Both queues are stopped first so that a show
			// interrupting a running hide, or the reverse, cannot leave both running. The id
			// passed as the callback parameter tells the callback which queue finished.
			if (-1 != showTweenId) {
				m_isTweening = true;
				UITweenerWrapperManager.instance.stopTweenerQueue(m_tweenKey, showTweenId);
				UITweenerWrapperManager.instance.stopTweenerQueue(m_tweenKey, hideTweenId);
				if (UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, showTweenId, null, false, this, showTweenId)) {
					return true;
				} else {
					m_isTweening = false;
				}
			}
			return true;
		}

		/// <summary>
		/// tween hide.
		/// </summary>
		public virtual bool tweenHide()
		{
			// Returns true when a hide animation has started and will finish through the queue
			// callback. Returns false when no animation ran and the close was already reported
			// synchronously.
			playCloseAudio();

			if (-1 != hideTweenId) {
				m_isTweening = true;
				UITweenerWrapperManager.instance.stopTweenerQueue(m_tweenKey, showTweenId);
				UITweenerWrapperManager.instance.stopTweenerQueue(m_tweenKey, hideTweenId);
				if (UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, hideTweenId, null, false, this, hideTweenId)) {
					return true;
				} else {
					m_isTweening = false;
				}
			}
			onTweenHideComplete();
			return false;
		}

		/// <summary>
		/// set prompt data.
		/// </summary>
		public void setData(PromptInfo info)
		{
			m_data = info;
			setDataInner(info);
			// Non-auto prompts disable any timer left from an earlier auto prompt, so that it
			// cannot close this one.
			if (info.autoDisappear) {
				startPause();
			} else if (null != m_tp) {
				m_tp.enabled = false;
			}
		}

		/// <summary>
		/// clear prompt data.
		/// </summary>
		public void clearData()
		{
			m_data = null;
		}

		protected virtual void setDataInner(PromptInfo info)
		{
		}

		/// <summary>
		/// play show audio.
		/// </summary>
		public virtual void playShowAudio()
		{
			if (!string.IsNullOrEmpty(audioId_show)) {
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioId_show);
			}
		}

		/// <summary>
		/// play close audio.
		/// </summary>
		public virtual void playCloseAudio()
		{
			if (!string.IsNullOrEmpty(audioId_hide)) {
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioId_hide);
			}
		}

		/// <summary>
		/// play cancel audio.
		/// </summary>
		public virtual void playCancelAudio()
		{
			if (!string.IsNullOrEmpty(audioId_cancel)) {
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioId_cancel);
			}
		}

		/// <summary>
		/// whether is tweening.
		/// </summary>
		public bool isTweening()
		{
			return m_isTweening;
		}

		/// <summary>
		/// can close.
		/// </summary>
		public bool canClose()
		{
			if (null != m_data && m_data.isBlock) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// try close this prompt message box.
		/// </summary>
		protected virtual bool tryClose()
		{
			// A blocked prompt reports true without hiding, so it stays open until it is closed by
			// some other means.
			if (!canClose()) {
				return true;
			}
			return tweenHide();
		}

		/// <summary>
		/// notify close this this prompt message box.
		/// </summary>
		protected void notifyClose()
		{
			if (null != onPromptClose) {
				onPromptClose(displayType, m_data);
			}
		}

		protected virtual void onTweenShowComplete()
		{
		}

		protected virtual void onTweenHideComplete()
		{
			notifyClose();
		}

		/// <summary>
		/// add user.
		/// </summary>
		public void addUser(PromptDefine.DisplayType user)
		{
			if (!m_users.Contains(user)) {
				m_users.Add(user);
			}
		}

		/// <summary>
		/// remove user.
		/// </summary>
		public void removeUser(PromptDefine.DisplayType user)
		{
			if (m_users.Contains(user)) {
				m_users.Remove(user);
			}
		}

		/// <summary>
		/// whether has user.
		/// </summary>
		public bool hasUser()
		{
			return (m_users.Count > 0);
		}

		/// <summary>
		/// clear this prompt message box.
		/// </summary>
		public virtual void clear()
		{
		}

		protected void startPause()
		{
			// The TweenPause is found or added once. The finish callback is registered only when
			// the component is added here, and ignoreTimeScale keeps the two-second countdown
			// running while game time is paused.
			if (null == m_tp) {
				m_tp = gameObject.GetComponent<TweenPause>();
				if (null == m_tp) {
					m_tp = gameObject.AddComponent<TweenPause>();
					m_tp.ignoreTimeScale = true;
					EventDelegate.Add(m_tp.onFinished, onTweenPauseComplete);
				}
			}

			m_tp.delay = 0;
			m_tp.duration = 2;
			m_tp.enabled = true;
			// Resetting before playing restarts the full duration when a new message arrives while
			// the timer is running.
			m_tp.ResetToBeginning();
			m_tp.PlayForward();
		}

		/// <summary>
		/// on tween pause complete.
		/// </summary>
		public void onTweenPauseComplete()
		{
			tryClose();
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			m_users.Clear();
			// The pause component is disposed along with the box, and the users list is emptied.
			UIWrapperHelper.instance.dispose(m_tp, false, destroy, true);
			m_tp = null;
		}

		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			// The parameter is the tween id passed at play time. If the show and hide ids are
			// equal, the show branch always matches first.
			if (param is int) {
				if ((int)param == showTweenId) {
					m_isTweening = false;
					onTweenShowComplete();
				} else if ((int)param == hideTweenId) {
					m_isTweening = false;
					onTweenHideComplete();
				}
			}
		}
	}
}
