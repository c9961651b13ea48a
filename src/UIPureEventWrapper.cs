/*
 * Keeps a duplicate-free list of listeners and lets derived classes call a handler on each one,
 * with zero, one or two extra arguments. While a notification pass runs, removals are queued
 * instead of changing the list. The queue is applied when the outermost pass ends, so a pass,
 * nested or not, never sees the list shrink under it.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UIPureEventWrapper<T>:UIParamWrapper {
	protected delegate void IteratingListenerDelegate(T Listener);
	protected delegate void IteratingListenerDelegate<PARAM>(T Listener,PARAM param);
	protected delegate void IteratingListenerDelegate<PARAMA,PARAMB>(T Listener,PARAMA paramA,PARAMB paramB);
	
	private bool m_isNotifying = false;
	private List<T> m_listeners = new List<T>();
	private List<T> m_removeListeners = new List<T>();
	
	protected UIPureEventWrapper() {
	}
	
	public bool addListener(T listener) {
		if (!m_listeners.Contains(listener)) {
			m_listeners.Add(listener);
			return true;
		}
		return false;
	}
	
	public bool removeListener(T listener) {
		if (m_listeners.Contains(listener)) {
			// Returns true even when it defers the removal, and the listener keeps being called
			// for the rest of the current pass.
			if (m_isNotifying) {
				m_removeListeners.Add(listener);
			} else {
				m_listeners.Remove(listener);
			}
			return true;
		}	
		return false;
	}
	
	public void removeAllListeners() {
		if (m_isNotifying) {
			for (int i=0;i<m_listeners.Count;i++) {
				m_removeListeners.Add(m_listeners[i]);
			}
		} else {
			m_listeners.Clear();
		}
	}
	
	/// <summary>
	/// Hands out the live list, so changing it bypasses the deferred-removal rule.
	/// </summary>
	public List<T> getListners() {
		return m_listeners;
	}
	
	//---------------------------------------------------
	protected void iterateListener(IteratingListenerDelegate handler) {
		bool wasNotifying = m_isNotifying;
		m_isNotifying = true;
		// The count is read once, so listeners that a handler adds are appended past it and are
		// first called on the next pass.
		int total = m_listeners.Count;
		for (int i=0;i<total;i++) {
			handler(m_listeners[i]);
		}
		// Restoring the previous flag instead of clearing it stops a pass started from inside a
		// handler from applying removals while the outer loop still indexes the list.
		m_isNotifying = wasNotifying;
		if (!wasNotifying) processRemoveListeners();
	}
	
	protected void iterateListener<PARAM>(IteratingListenerDelegate<PARAM> handler,PARAM param) {
		bool wasNotifying = m_isNotifying;
		m_isNotifying = true;
		int total = m_listeners.Count;
		for (int i=0;i<total;i++) {
			handler(m_listeners[i],param);
		}
		m_isNotifying = wasNotifying;
		if (!wasNotifying) processRemoveListeners();
	}
	
	protected void iterateListener<PARAMA,PARAMB>(IteratingListenerDelegate<PARAMA,PARAMB> handler,PARAMA paramA,PARAMB paramB) {
		bool wasNotifying = m_isNotifying;
		m_isNotifying = true;
		int total = m_listeners.Count;
		for (int i=0;i<total;i++) {
			handler(m_listeners[i],paramA,paramB);
		}
		m_isNotifying = wasNotifying;
		if (!wasNotifying) processRemoveListeners();
	}
	
	protected void processRemoveListeners() {
		if (m_removeListeners.Count>0) {
			int total = m_removeListeners.Count;
			for (int i=0;i<total;i++) {
				// m_isNotifying is false here, so removeListener removes directly; a listener
				// queued twice is simply not found the second time.
				removeListener(m_removeListeners[i]);
			}
			m_removeListeners.RemoveRange(0,total);
		}
	}
	
	//-------------------------------------------
	protected override void onDispose(bool destroy) {
		removeAllListeners();
		m_removeListeners.Clear();
	
		base.onDispose(destroy);
	}
}
