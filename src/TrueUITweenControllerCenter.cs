/*
 * Holds one lazily created shared instance that forwards every tween request to a single
 * ITrueUITweenController registered through setController. Each method checks that controller and
 * passes its arguments through unchanged, default parameters included. Until a controller is set,
 * or after null is set, the void methods do nothing and the two factory methods return null, so
 * callers must handle a null wrapper. The ref tweener methods let the controller fill in or
 * replace the caller's variable.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrueUITweenControllerCenter
{
    private static TrueUITweenControllerCenter m_instance = null;

    /// <summary>
    /// The instance is built on the first read and stored in m_instance, which is assigned only
    /// here, so every later read returns the same object.
    /// </summary>
    public static TrueUITweenControllerCenter instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TrueUITweenControllerCenter();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// This is the only delegate used by the methods below; a null value turns every one of them
    /// into a no-op.
    /// </summary>
    private ITrueUITweenController m_controller = null;

    /// <summary>
    /// A later call replaces the earlier controller, and passing null switches forwarding off.
    /// </summary>
    public void setController(ITrueUITweenController controller)
    {
        m_controller = controller;
    }

    public void appendUITweener(UITweener tweener)
    {
        if (m_controller != null)
        {
            m_controller.appendUITweener(tweener);
        }
    }

    /// <summary>
    /// Returns null when no controller is registered, so the result must be checked before it is
    /// started or recycled.
    /// </summary>
    public UITweenWrapper createTweenWrapper(GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList,
                                                object param = null, IUITweenWrapperEventListener listener = null,
                                                UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto)
    {
        if (m_controller != null)
        {
            return m_controller.createTweenWrapper(target, tweenData, agentList, globalAgentList, param, listener, recycleType);
        }
        return null;
    }

    public UITweenQueueWrapper createTweenQueueWrapper(GameObject target, UITweenDataQueue tweenDataQueue, List<Transform> agentList, List<Transform> globalAgentList,
                                                        object param = null, IUITweenWrapperEventListener listener = null,
                                                        UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto)
    {
        if (m_controller != null)
        {
            return m_controller.createTweenQueueWrapper(target, tweenDataQueue, agentList, globalAgentList, param, listener, recycleType);
        }
        return null;
    }

    /// <summary>
    /// tween is passed by ref so the controller can assign the caller's tweener; with no controller
    /// the caller's variable keeps whatever it held before.
    /// </summary>
    public void createPauseTweener(ref UITweener tween, GameObject target, UITweenData tweenData, float duration, bool reverse)
    {
        if (m_controller != null)
        {
            m_controller.createPauseTweener(ref tween, target, tweenData, duration, reverse);
        }
    }

    public void createTweener(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse)
    {
        if (m_controller != null)
        {
            m_controller.createTweener(ref tween, target, tweenData, agentList, globalAgentList, reverse);
        }
    }

    public void recycleTweenWrapper(IUITweenWrapper tween)
    {
        if (m_controller != null)
        {
            m_controller.recycleTweenWrapper(tween);
        }
    }

    public void applyTweenFromValue(GameObject target, UITweenData data, List<Transform> agentList, List<Transform> globalAgentList)
    {
        if (m_controller != null)
        {
            m_controller.applyTweenFromValue(target, data, agentList, globalAgentList);
        }
    }

    public void applyTweenToValue(GameObject target, UITweenData data, List<Transform> agentList, List<Transform> globalAgentList)
    {
        if (m_controller != null)
        {
            m_controller.applyTweenToValue(target, data, agentList, globalAgentList);
        }
    }

    public void setTweenerAlpha(GameObject target, float alpha)
    {
        if (m_controller != null)
        {
            m_controller.setTweenerAlpha(target, alpha);
        }
    }
}
