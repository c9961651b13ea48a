/*
 * Keeps an ordered, duplicate-free list of listeners of type T and lets subclasses call each of
 * them through iterateListener. Removals requested while a notification is running are queued in a
 * second list. They are applied once the outermost iteration ends, so the list being walked never
 * shrinks under the loop.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI事件虚基类
/// </summary>
public abstract class UIEventWrapper<T> : UICollideWrapper {

    #region 属性 / 函数

    /// <summary>
    /// 是否通知中
    /// </summary>
    private bool m_isNotifying = false;

    /// <summary>
    /// 监听者 {T}
    /// </summary>
    private List<T> m_listeners = new List<T>();

    /// <summary>
    /// 删除监听者 {T}
    /// </summary>
    private List<T> m_removeListeners = new List<T>();

    /// <summary>
    /// 迭代监听者回调
    /// </summary>
    protected delegate void IteratingListenerDelegate(T Listener);
    protected delegate void IteratingListenerDelegate<PARAM>(T Listener, PARAM param);
    protected delegate void IteratingListenerDelegate<PARAMA, PARAMB>(T Listener, PARAMA paramA, PARAMB paramB);

    #endregion

    #region 公共方法

    /// <summary>
    /// 添加监听者
    /// </summary>
    public bool addListener(T listener) {
        // Contains uses default equality, so adding the same listener a second time returns false.
        if (!m_listeners.Contains(listener)) {
            m_listeners.Add(listener);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 删除监听者
    /// </summary>
    public bool removeListener(T listener) {
        if (m_listeners.Contains(listener)) {
            // While notifying, the listener stays in the list until processRemoveListeners runs,
            // so it can still be called later in the same pass.
            if (m_isNotifying) {
                m_removeListeners.Add(listener);
            } else {
                m_listeners.Remove(listener);
            }
            
            return true;
        }

        return false;
    }

    /// <summary>
    /// 删除监听者
    /// </summary>
    public void removeAllListeners() {
        if (m_isNotifying) {
            for (int i = 0; i < m_listeners.Count; i++) {
                m_removeListeners.Add(m_listeners[i]);
            }
        } else {
            m_listeners.Clear();
        }
    }

    /// <summary>
    /// 获取所有监听者
    /// </summary>
    public List<T> getListners() {
        // This is the live list, not a copy; changing it directly skips the deferred-removal
        // handling.
        return m_listeners;
    }

    /// <summary>
    /// 迭代监听者
    /// </summary>
    protected void iterateListener(IteratingListenerDelegate handler) {
        // The previous flag is saved so that a nested iterateListener, started from inside a
        // handler, does not clear it early. Only the outermost call processes queued removals.
        bool wasNotifying = m_isNotifying;
        m_isNotifying = true;

        // count is taken once, so listeners added by a handler during this pass are not called
        // until the next pass.
        for (int i = 0, count = m_listeners.Count; i < count; i++) {
            handler(m_listeners[i]);
        }

        m_isNotifying = wasNotifying;

        if (!wasNotifying) {
            processRemoveListeners();
        }
    }

    /// <summary>
    /// 迭代监听者
    /// </summary>
    protected void iterateListener<PARAM>(IteratingListenerDelegate<PARAM> handler, PARAM param) {
        bool wasNotifying = m_isNotifying;
        m_isNotifying = true;

        for (int i = 0, count = m_listeners.Count; i < count; i++) {
            handler(m_listeners[i], param);
        }

        m_isNotifying = wasNotifying;

        if (!wasNotifying) {
            processRemoveListeners();
        }
    }

    /// <summary>
    /// 迭代监听者
    /// </summary>
    protected void iterateListener<PARAMA, PARAMB>(IteratingListenerDelegate<PARAMA, PARAMB> handler, PARAMA paramA, PARAMB paramB) {
        bool wasNotifying = m_isNotifying;
        m_isNotifying = true;

        for (int i = 0, count = m_listeners.Count; i < count; i++) {
            handler(m_listeners[i], paramA, paramB);
        }

        m_isNotifying = wasNotifying;

        if (!wasNotifying) {
            processRemoveListeners();
        }
    }

    /// <summary>
    /// 处理删除监听者集合
    /// </summary>
    protected void processRemoveListeners() {
        if (m_removeListeners.Count > 0) {
            int count = m_removeListeners.Count;
            for (int i = 0; i < count; i++) {
                // m_isNotifying is false here, so removeListener removes directly instead of
                // queuing again.
                removeListener(m_removeListeners[i]);
            }

            m_removeListeners.RemoveRange(0, count);
        }
    }

    protected override void onDispose(bool destroy) {
        removeAllListeners();
        m_removeListeners.Clear();

        base.onDispose(destroy);
    }

    #endregion
}
