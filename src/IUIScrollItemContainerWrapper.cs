/*
 * Item container that also updates scroll items, exposes a bound tweener and reports pending
 * repositioning.
 */
using UnityEngine;

public interface IUIScrollItemContainerWrapper : IUIPureEventWrapper<IUIItemContainerWrapperEventListener>, IUIItemContainerWrapper
{
    void updateScrollItems();

    UITweenerWrapper getBindTweener();

    bool isWaitForReposition();
}
