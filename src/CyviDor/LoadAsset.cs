/*
 * Base loader with a five-step life cycle, a progress value, an error flag and a list of event
 * listeners. load() sets Ready, sends the start event and calls the subclass hook loadInner. After
 * that a driver calls updateState on each frame: it runs updateStateInner until a subclass sets
 * CompleteWait, then on the following call turns that into Complete and sends the complete event.
 * loadNow instead runs loadNowInner and sets Complete straight away. A removal requested while
 * events are being sent is queued and applied after the loop, so the listener list is not changed
 * while it is being walked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// LoadAsset
	/// </summary>
	public class LoadAsset : ILoadAsset
	{
		/// <summary>
		/// None is idle or reset, Ready is a started load, Loading means a subclass is working,
		/// CompleteWait means the work is finished and waits for the next updateState, and Complete
		/// is final.
		/// </summary>
		public enum LoadState
		{
			None = 0,
			Ready,
			Loading,
			CompleteWait,
			Complete,
		}

		private List<ILoadAssetEventListener> m_listeners;
		private List<ILoadAssetEventListener> m_removeListeners;
		/// <summary>
		/// True while a noti* method walks m_listeners; removeListener then queues into
		/// m_removeListeners instead of removing.
		/// </summary>
		private bool m_isExecuting;
		private bool m_isDisposed;

		private LoadState m_state;
		private float m_progress;
		private bool m_hasError;

		private bool m_dontDestroyOnLoad;
		private bool m_preCreate;

		private System.Object m_param;


		protected string m_name = string.Empty;


		public LoadAsset(string name)
		{
			m_name = name;
			m_listeners = new List<ILoadAssetEventListener>();
			m_removeListeners = new List<ILoadAssetEventListener>();
		}

		public bool dontDestroyOnLoad
		{
			get{ return m_dontDestroyOnLoad;}
			set{ m_dontDestroyOnLoad = value;}
		}

		public bool preCreate
		{
			get{ return m_preCreate;}
			set{ m_preCreate = value;}
		}

		public virtual string name
		{
			get{ return m_name;}
			set{ m_name = value;}
		}

		public virtual bool isComplete
		{
			get{ return m_state == LoadState.Complete;}
		}

		public virtual bool hasError
		{
			get{ return m_hasError;}
		}

		public virtual float progress
		{
			get{ return m_progress;}
		}

		/// <summary>
		/// Load
		/// </summary>
		public void load()
		{
			// A disposed loader does not load again; dispose cleared the listeners, so only
			// listeners added since then hear this error.
			if(m_isDisposed)
			{
				notiError();
				return;
			}

			// Repeating the complete event lets a listener added after completion learn of it
			// without a reload.
			if(m_state == LoadState.Complete)
			{
				notiComplete();
				return;
			}

			// reset clears the flag and progress (and whatever a subclass override clears), so a
			// failed load starts over.
			if(hasError)
			{
				reset();
			}

			m_state = LoadState.Ready;
			notiStart();
			loadInner();

		}

		/// <summary>
		/// 立即加载
		/// </summary>
		public void loadNow()
		{
			if(m_isDisposed)
			{
				notiError();
				return;
			}

			if(m_state == LoadState.Complete)
			{
				notiComplete();
				return;
			}

			if(hasError)
			{
				reset();
			}

			// No start event is sent on this path.
			m_state = LoadState.Ready;
			loadNowInner();
			// loadNowInner is expected to finish synchronously, so any CompleteWait it set is
			// overwritten with Complete here.
			m_state = LoadState.Complete;
			notiComplete();
		}

		/// <summary>
		/// 复位
		/// </summary>
		public virtual void reset()
		{
			cancelError();
			cancelState();
			updateProgress(0f);
		}

		public void stopLoad()
		{
			// Listeners are dropped before reset, so a stopped load reports nothing more to them,
			// even if it is loaded again.
			stopLoadInner();
			clearListeners();
			reset();
		}

		public void setParam(System.Object value)
		{
			m_param = value;
		}

		public System.Object getParam()
		{
			return m_param;
		}
		/// <summary>
		/// 更新状态
		/// </summary>
		/// <param name="deltaTime">间隔时间</param>
		public virtual void updateState(float deltaTime)
		{
			if(m_state == LoadState.None)
				return;

			if(m_state == LoadState.Complete)
				return;

			// Completion is reported one call after the subclass finishes; for example, a subclass
			// that sets CompleteWait on frame n reaches Complete and notifies on frame n+1.
			if(m_state == LoadState.CompleteWait)
			{
				m_state = LoadState.Complete;
				notiComplete();
				return;
			}

			updateStateInner(deltaTime);

			// A subclass that stays in Ready, or moves to CompleteWait during updateStateInner,
			// sends no progress event on this call.
			if(m_state == LoadState.Loading)
			{
				notiProgress();
			}

		}

		protected virtual void loadInner()
		{
			
		}

		protected virtual void loadNowInner()
		{
			
		}

		protected virtual void updateStateInner(float deltaTime)
		{
			
		}

		protected virtual void stopLoadInner()
		{

		}
		/// <summary>
		/// 更新进度
		/// </summary>
		/// <param name="value">数值0~1.0</param>
		protected void updateProgress(float value)
		{ 
			m_progress = value;
		}
	
		/// <summary>
		/// Only raises the flag; it changes no state and notifies no one, so a load that sets it
		/// still ends through CompleteWait and the complete event unless the subclass does
		/// otherwise.
		/// </summary>
		protected void setError()
		{
			m_hasError = true;
		}

		protected void cancelError()
		{
			m_hasError = false;
		}

		protected void setStateCompleteWait()
		{
			m_state = LoadState.CompleteWait;
		}

		protected void setStateLoading()
		{
			m_state = LoadState.Loading;
		}
		protected void cancelState()
		{
			m_state = LoadState.None;
		}
		
		public void addListener(ILoadAssetEventListener listener)
		{
			if(listener == null) 
				return;

			if(!m_listeners.Contains(listener))
				m_listeners.Add(listener);
		}
		
		public void removeListener(ILoadAssetEventListener listener)
		{
			if(listener == null) 
				return;

			if(m_isExecuting)
			{
				m_removeListeners.Add(listener);
			}
			else
			{
				if(m_listeners.Contains(listener))
					m_listeners.Remove(listener);
			}

		}

		public void clearListeners()
		{
			m_listeners.Clear();
			m_removeListeners.Clear();
		}

		protected void notiStart()
		{
			if(m_listeners.Count > 0)
			{
				m_isExecuting = true;
				
				// The count is taken once, so a listener added by a callback is not called in this
				// round.
				int nLen = m_listeners.Count;
				for (int i = 0; i < nLen; i++) 
				{
					m_listeners[i].onLoadAssetStart(this);
				}
				
				m_isExecuting = false;
			}

			doRemoveListeners();
		}

		protected void notiProgress()
		{			
			if(m_listeners.Count > 0)
			{
				m_isExecuting = true;
				
				int nLen = m_listeners.Count;
				for (int i = 0; i < nLen; i++) 
				{
					m_listeners[i].onLoadAssetProgress(this,progress);

				}
				
				m_isExecuting = false;
			}	

			doRemoveListeners();

		}
		
		protected void notiError()
		{
		
			if(m_listeners.Count > 0)
			{
				m_isExecuting = true;
				
				int nLen = m_listeners.Count;
				for (int i = 0; i < nLen; i++) 
				{
					
					m_listeners[i].onLoadAssetError(this);

				}
				
				m_isExecuting = false;
			}	

			doRemoveListeners();

		}

		protected void notiComplete()
		{
			
			if(m_listeners.Count > 0)
			{
				m_isExecuting = true;
				
				int nLen = m_listeners.Count;
				for (int i = 0; i < nLen; i++) 
				{
					// A callback may clear the list outright (stopLoad or dispose call
					// clearListeners, which skips the queue); this check ends the loop instead of
					// indexing past the end.
					if (i >= m_listeners.Count)
						break;
					m_listeners[i].onLoadAssetComplete(this);

				}
				
				m_isExecuting = false;
			}	
			
			doRemoveListeners();

		}

		/// <summary>
		/// Runs after m_isExecuting is back to false, so each removeListener call here removes at
		/// once.
		/// </summary>
		protected void doRemoveListeners()
		{
			if(m_removeListeners.Count > 0)
			{
				int nLen = m_removeListeners.Count;
				for (int i = 0; i < nLen; i++) 
				{
					
					removeListener(m_removeListeners[i]);

				}
				
				m_removeListeners.Clear();
			}
		}

		/// <summary>
		/// A second call returns at once. onDispose runs before state and listeners are cleared, so
		/// subclass cleanup still sees them.
		/// </summary>
		public void dispose()
		{
			if (m_isDisposed)
				return;

			m_isDisposed = true;

			onDispose();

			m_state = LoadState.None;
			m_progress = 0f;

			clearListeners();
		}

		protected virtual void onDispose()
		{

		}

	}
}
