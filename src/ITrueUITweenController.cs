/*
 * Tween service contract: it builds single tween wrappers and tween queues for a target, fills
 * tweeners passed by reference, applies from or to values, recycles wrappers and sets alpha on a
 * target.
 */
using System.Collections.Generic;

using UnityEngine;

public interface ITrueUITweenController
{
    void appendUITweener(UITweener tweener);

    /// <summary>
    /// Local and global agent transform lists travel with the target; param and listener default to
    /// null and recycling to Auto.
    /// </summary>
    UITweenWrapper createTweenWrapper(
        GameObject target,
        UITweenData tweenData,
        List<Transform> agentList,
        List<Transform> globalAgentList,
        object param = null,
        IUITweenWrapperEventListener listener = null,
        UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto);

    UITweenQueueWrapper createTweenQueueWrapper(
        GameObject target,
        UITweenDataQueue tweenDataQueue,
        List<Transform> agentList,
        List<Transform> globalAgentList,
        object param = null,
        IUITweenWrapperEventListener listener = null,
        UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto);

    /// <summary>
    /// Both create methods write into the caller's UITweener through ref rather than returning a
    /// new one.
    /// </summary>
    void createPauseTweener(ref UITweener tween, GameObject target, UITweenData tweenData, float duration, bool reverse);

    void createTweener(ref UITweener tween, GameObject target, UITweenData tweenData, List<Transform> agentList, List<Transform> globalAgentList, bool reverse);

    void recycleTweenWrapper(IUITweenWrapper tween);

    void applyTweenFromValue(GameObject target, UITweenData data, List<Transform> agentList, List<Transform> globalAgentList);
    void applyTweenToValue(GameObject target, UITweenData data, List<Transform> agentList, List<Transform> globalAgentList);

    void setTweenerAlpha(GameObject target, float alpha);
}
