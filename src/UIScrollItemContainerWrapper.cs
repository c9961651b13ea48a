// Project class (UI wrapper, written from its callers): an item container inside a UIScrollViewWrapper that keeps its items for reuse (active/inactive) and scrolls to an item.
using UnityEngine;
using UIStatic;

/// <summary>
/// Items are created once and kept: deactiveItems hides them all, activeItemAt shows one again, so
/// a list can be refilled without cloning the template anew. The container (UIGrid or UITable)
/// lays out the visible items.
/// </summary>
public class UIScrollItemContainerWrapper<T> : UIItemContainerWrapper<T>, IUIScrollItemContainerWrapper
{
    /// <summary>
    /// Called with the index of the item the view was centred on by lookAt.
    /// </summary>
    public UIDelegate<int> onCenterOnChild = null;

    private bool m_waitForReposition = false;

    protected override void onInitWrapper()
    {
        base.onInitWrapper();
        this.addRepositionCallback();
    }

    /// <summary>
    /// Shows the item at index again (an out-of-range index is ignored) and lays the items out.
    /// </summary>
    public void activeItemAt(int index)
    {
        GameObject item = this.getItemAt(index);
        if (item == null)
        {
            return;
        }
        this.setItemActive(item, true);
        this.tryResetPosition();
    }

    public void deactiveItemAt(int index)
    {
        GameObject item = this.getItemAt(index);
        if (item == null)
        {
            return;
        }
        this.setItemActive(item, false);
        this.tryResetPosition();
    }

    /// <summary>
    /// Hides every item; the items stay in the list for activeItemAt.
    /// </summary>
    public void deactiveItems()
    {
        if (this.m_items == null)
        {
            return;
        }
        for (int i = 0; i < this.m_items.Count; i++)
        {
            if (this.m_items[i] != null)
            {
                this.setItemActive(this.m_items[i], false);
            }
        }
        this.tryResetPosition();
    }

    protected void setItemActive(GameObject item, bool active)
    {
        UIItemState state = item.GetComponent<UIItemState>();
        if (state != null)
        {
            if (active)
            {
                state.activeItem();
            }
            else
            {
                state.deactiveItem();
            }
            return;
        }
        UIWrapper wrapper = item.GetComponent<UIWrapper>();
        if (wrapper != null)
        {
            if (active)
            {
                wrapper.show();
            }
            else
            {
                wrapper.hide();
            }
            return;
        }
        item.SetActive(active);
    }

    /// <summary>
    /// Scrolls the parent scroll view so the item at index comes into view: its place among the
    /// active items gives the scroll percent along the container's layout.
    /// </summary>
    public void lookAt(int index)
    {
        GameObject item = this.getItemAt(index);
        if (item == null)
        {
            return;
        }
        this.resetPosition();

        int activeCount = 0;
        int place = 0;
        for (int i = 0; i < this.m_items.Count; i++)
        {
            if (this.m_items[i] == null || !this.m_items[i].activeSelf)
            {
                continue;
            }
            if (i < index)
            {
                place++;
            }
            activeCount++;
        }
        float percent = activeCount > 1 ? Mathf.Clamp01((float)place / (float)(activeCount - 1)) : 0f;

        UIScrollViewWrapper scroll = NGUITools.FindInParents<UIScrollViewWrapper>(this.gameObject);
        if (scroll != null)
        {
            if (this.getContainerLayout() == UIWrapper.UILayout.Horizon)
            {
                scroll.scrollTo(percent, 0f, true);
            }
            else
            {
                scroll.scrollTo(0f, percent, true);
            }
        }

        if (this.onCenterOnChild != null)
        {
            this.onCenterOnChild(index);
        }
    }

    /// <summary>
    /// The container lays the items out on its next update; until then the scroll view is told to
    /// wait (isWaitForReposition).
    /// </summary>
    public override void tryResetPosition()
    {
        this.m_waitForReposition = this.container != null;
        base.tryResetPosition();
    }

    public override void resetPosition()
    {
        base.resetPosition();
        this.m_waitForReposition = false;
    }

    protected override void onContainerReposition()
    {
        base.onContainerReposition();
        this.m_waitForReposition = false;
    }

    /// <summary>
    /// Called when the tweener bound to the scroll view resets it: the items are laid out at once.
    /// </summary>
    public void updateScrollItems()
    {
        this.resetPosition();
    }

    public UITweenerWrapper getBindTweener()
    {
        return this.bindTweener;
    }

    public bool isWaitForReposition()
    {
        return this.m_waitForReposition;
    }

    protected override void onDispose(bool destroy)
    {
        this.onCenterOnChild = null;
        base.onDispose(destroy);
    }
}
