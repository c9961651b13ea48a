/*
 * Keeps an ordered list of item GameObjects under this object and lays them out through an NGUI
 * UIGrid or UITable held as the container. Items are either cloned from a template or handed in.
 * Each one is parented here, depth-adjusted, registered as a child wrapper and reported to
 * listeners. At wrapper creation it clones m_count copies of the template, and at init it hides
 * the template itself. Create, add and remove calls usually end with tryResetPosition, which only
 * sets the container's repositionNow flag. moveTop2Bottom and the container setter call Reposition
 * at once instead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// T is the layout container; the layout methods act only when it is a UIGrid or UITable, and any
/// other type is just stored.
/// </summary>
public class UIItemContainerWrapper<T> : UIPureEventWrapper<IUIItemContainerWrapperEventListener>, IUIItemContainerWrapper
{
    /// <summary>
    /// Only cleared in onDispose here.
    /// </summary>
    public UITweenerWrapper bindTweener;

    /// <summary>
    /// Number of items cloned in onInitWrapperCreate; changing it later through count neither adds
    /// nor removes items.
    /// </summary>
    [SerializeField]
    private int m_count = 0;
    /// <summary>
    /// Source object for cloning; createItem and createItemAt dereference it, so it must be set
    /// before they are called.
    /// </summary>
    [SerializeField]
    private GameObject m_itemTemplate = null;
    /// <summary>
    /// Index positions in this list are the indexes reported to listeners and accepted by
    /// getItemAt, createItemAt and removeItemAt.
    /// </summary>
    [SerializeField]
    protected List<GameObject> m_items;
    [SerializeField]
    private T m_container = default(T);

    /// <summary>
    /// The serialized list can arrive null, so it is created here before any other method needs it.
    /// </summary>
    protected override void onInit()
    {
        base.onInit();

        if (this.m_items == null)
        {
            this.m_items = new List<GameObject>();
        }
    }

    protected override void onInitWrapperCreate()
    {
        base.onInitWrapperCreate();

        if (this.m_items == null)
        {
            this.m_items = new List<GameObject>();
        }

        // Without a template nothing is cloned, even when m_count is above zero.
        if (this.m_itemTemplate == null)
        {
            return;
        }

        GameObject go = null;
        // With m_count 3 this clones three items, announced with indexes 0, 1 and 2.
        for (int i = 0; i < this.m_count; i++)
        {
            go = UIWrapperHelper.instance.clone(this.m_itemTemplate.gameObject, this.gameObject);
            go.SetActive(true);
            UIWrapperHelper.instance.adjustGameObjectDepth(go, this.globalDepth);
            UIWrapperHelper.instance.adjustHookWrapperDepth(go, this.globalDepth);

            // The index is taken before Add, so it is the position the item is about to occupy.
            this.onItemCreate(go, this.m_items.Count);
            this.m_items.Add(go);
            this.addChild(go);
        }
    }
    /// <summary>
    /// The template sits in the hierarchy, so it is hidden here so that it does not show as an
    /// extra item: through its UIWrapper when it has one, otherwise by deactivating the GameObject.
    /// </summary>
    protected override void onInitWrapper()
    {
        base.onInitWrapper();

        if (this.m_itemTemplate != null)
        {
            UIWrapper hw = this.m_itemTemplate.GetComponent<UIWrapper>();
            if (hw != null)
            {
                hw.hide();
            }
            else
            {
                this.m_itemTemplate.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Subclasses that override these hooks must call base to keep listener notifications.
    /// </summary>
    protected virtual void onItemCreate(GameObject item, int index)
    {
        this.iterateListener(this.processItemCreate, item, index);
    }
    protected virtual void onItemCreateAt(GameObject item, int index)
    {
        this.iterateListener(this.processItemCreateAt, item, index);
    }
    /// <summary>
    /// Called only by createItem and createItemAt, after the item is in the list and its wrapper is
    /// initialised.
    /// </summary>
    protected virtual void onItemCreateEnd(GameObject item)
    {

    }
    protected virtual void onItemRemove(GameObject item, int index)
    {
        this.iterateListener(this.processItemRemove, item, index);
    }
    protected virtual void onItemRemoveAt(GameObject item, int index)
    {
        this.iterateListener(this.processItemRemoveAt, item, index);
    }
    /// <summary>
    /// Called only from moveTop2Bottom, after the immediate reposition.
    /// </summary>
    protected virtual void onItemMove(GameObject item, int index)
    {

    }
    /// <summary>
    /// Runs at the end of removeAllItems even when the list was already empty, but not when the
    /// list is null.
    /// </summary>
    protected virtual void onItemAllRemoved()
    {

    }

    /// <summary>
    /// Adapters handed to iterateListener; null listeners are skipped.
    /// </summary>
    protected void processItemCreate(IUIItemContainerWrapperEventListener listener, GameObject item, int index)
    {
        if (listener != null)
        {
            listener.onUIItemContainerWrapperItemCreate(this, item, index);
        }
    }
    protected void processItemCreateAt(IUIItemContainerWrapperEventListener listener, GameObject item, int index)
    {
        if (listener != null)
        {
            listener.onUIItemContainerWrapperItemCreateAt(this, item, index);
        }
    }
    protected void processItemRemove(IUIItemContainerWrapperEventListener listener, GameObject item, int index)
    {
        if (listener != null)
        {
            listener.onUIItemContainerWrapperItemRemove(this, item, index);
        }
    }
    protected void processItemRemoveAt(IUIItemContainerWrapperEventListener listener, GameObject item, int index)
    {
        if (listener != null)
        {
            listener.onUIItemContainerWrapperItemRemoveAt(this, item, index);
        }
    }

    /// <summary>
    /// Returns null for a missing list or an out-of-range index, such as -1 or Count.
    /// </summary>
    public GameObject getItemAt(int index)
    {
        if (this.m_items == null)
        {
            return null;
        }
        if (index < 0 || index >= this.m_items.Count)
        {
            return null;
        }
        return this.m_items[index].gameObject;
    }
    /// <summary>
    /// Returns -1 when the list is missing or the object is not an item of this container.
    /// </summary>
    public int getItemIndex(GameObject go)
    {
        if (this.m_items == null)
        {
            return -1;
        }
        return this.m_items.IndexOf(go);
    }

    /// <summary>
    /// Clones the template, appends it, announces it, and registers its wrapper as a child with a
    /// forced init. The wrapper is taken from the first of UIWrapper, UISpriteWrapper or
    /// UILabelWrapper found on the clone. The method then asks for a deferred layout.
    /// </summary>
    public GameObject createItem()
    {
        if (this.m_items == null)
        {
            this.m_items = new List<GameObject>();
        }

        GameObject go = UIWrapperHelper.instance.clone(this.m_itemTemplate.gameObject, this.gameObject);
        go.SetActive(true);
        UIWrapperHelper.instance.adjustGameObjectDepth(go, this.globalDepth);
        UIWrapperHelper.instance.adjustHookWrapperDepth(go, this.globalDepth);

        // Listeners see the item before it is in the list; with 2 items already present the index
        // is 2.
        this.onItemCreate(go, this.m_items.Count);
        this.m_items.Add(go);

        IUIWrapper wrapper = go.GetComponent<UIWrapper>();
        if (wrapper == null)
        {
            wrapper = go.GetComponent<UISpriteWrapper>();
        }
        if (wrapper == null)
        {
            wrapper = go.GetComponent<UILabelWrapper>();
        }
        if (wrapper != null)
        {
            this.addChild(wrapper);
            //强制初始化
            wrapper.initChildrenForced();
            // Only a UIWrapper gets the init callback, so layout is requested again once that
            // child finishes initialising and its size may have changed.
            if (wrapper is UIWrapper)
            {
                (wrapper as UIWrapper).setInitializeCallback(this.onChildItemInitComplete);
            }
        }

        this.onItemCreateEnd(go);
        // Deferred: the container lays out on its next update, so several creations in one frame
        // share one layout pass.
        this.tryResetPosition();
        return go;
    }

    /// <summary>
    /// Init callback registered in createItem and createItemAt.
    /// </summary>
    protected void onChildItemInitComplete(UIWrapper wrapper)
    {
        this.tryResetPosition();
    }

    /// <summary>
    /// An index at or past the end appends through createItem, which announces through onItemCreate
    /// rather than onItemCreateAt. Negative indexes become 0. With 3 items, index 5 appends at
    /// position 3 and index -2 inserts at position 0.
    /// </summary>
    public GameObject createItemAt(int index)
    {
        if (this.m_items == null)
        {
            this.m_items = new List<GameObject>();
        }

        if (index >= this.m_items.Count)
        {
            return this.createItem();
        }

        if (index < 0)
        {
            index = 0;
        }

        GameObject go = UIWrapperHelper.instance.clone(this.m_itemTemplate.gameObject, this.gameObject);
        go.SetActive(true);
        UIWrapperHelper.instance.adjustGameObjectDepth(go, this.globalDepth);
        UIWrapperHelper.instance.adjustHookWrapperDepth(go, this.globalDepth);

        // As in createItem, listeners are told before the list changes.
        this.onItemCreateAt(go, index);
        this.m_items.Insert(index, go);

        IUIWrapper wrapper = go.GetComponent<UIWrapper>();
        if (wrapper == null)
        {
            wrapper = go.GetComponent<UISpriteWrapper>();
        }
        if (wrapper == null)
        {
            wrapper = go.GetComponent<UILabelWrapper>();
        }
        if (wrapper != null)
        {
            this.addChild(wrapper);
            //强制初始化
            wrapper.initChildrenForced();
            if (wrapper is UIWrapper)
            {
                (wrapper as UIWrapper).setInitializeCallback(this.onChildItemInitComplete);
            }
        }

        this.onItemCreateEnd(go);
        this.tryResetPosition();
        return go;
    }

    /// <summary>
    /// Takes an existing GameObject instead of cloning. It reparents it here and registers it as
    /// createItem does, but it sets no init callback and does not call onItemCreateEnd.
    /// </summary>
    public void addItem(GameObject cloneGo)
    {
        if (this.m_items == null)
        {
            this.m_items = new List<GameObject>();
        }
        // Setting Transform.parent keeps the object's world position; only the container's layout
        // moves it afterwards.
        cloneGo.transform.parent = transform;

        cloneGo.SetActive(true);
        UIWrapperHelper.instance.adjustGameObjectDepth(cloneGo, this.globalDepth);
        UIWrapperHelper.instance.adjustHookWrapperDepth(cloneGo, this.globalDepth);

        this.onItemCreate(cloneGo, this.m_items.Count);
        this.m_items.Add(cloneGo);

        IUIWrapper wrapper = cloneGo.GetComponent<UIWrapper>();
        if (wrapper == null)
        {
            wrapper = cloneGo.GetComponent<UISpriteWrapper>();
        }
        if (wrapper == null)
        {
            wrapper = cloneGo.GetComponent<UILabelWrapper>();
        }
        if (wrapper != null)
        {
            this.addChild(wrapper);
            //强制初始化
            wrapper.initChildrenForced();
        }

        this.tryResetPosition();
    }

    /// <summary>
    /// Same index rules as createItemAt: past the end goes to addItem, and negative values clamp to
    /// 0.
    /// </summary>
    public void addItemAt(int index, GameObject cloneGo)
    {
        if (this.m_items == null)
        {
            this.m_items = new List<GameObject>();
        }
        if (index >= this.m_items.Count)
        {
            this.addItem(cloneGo);
            return;
        }

        if (index < 0)
        {
            index = 0;
        }
        cloneGo.transform.parent = transform;

        cloneGo.SetActive(true);
        UIWrapperHelper.instance.adjustGameObjectDepth(cloneGo, this.globalDepth);
        UIWrapperHelper.instance.adjustHookWrapperDepth(cloneGo, this.globalDepth);

        this.onItemCreateAt(cloneGo, index);
        this.m_items.Insert(index, cloneGo);

        IUIWrapper wrapper = cloneGo.GetComponent<UIWrapper>();
        if (wrapper == null)
        {
            wrapper = cloneGo.GetComponent<UISpriteWrapper>();
        }
        if (wrapper == null)
        {
            wrapper = cloneGo.GetComponent<UILabelWrapper>();
        }
        if (wrapper != null)
        {
            this.addChild(wrapper);
            //强制初始化
            wrapper.initChildrenForced();
        }

        this.tryResetPosition();
    }

    /// <summary>
    /// Rotates the first item to the end of the list; with fewer than two items it does nothing.
    /// </summary>
    public void moveTop2Bottom()
    {
        if (this.m_items == null)
        {
            return;
        }
        if (this.m_items.Count <= 1)
        {
            return;
        }
        GameObject firstGo = this.m_items[0];
        this.m_items.RemoveAt(0);
        this.m_items.Add(firstGo);

        // Detaching and reattaching makes the item the last child in the hierarchy, so the child
        // order matches the new list order for the container.
        firstGo.transform.parent = null;
        firstGo.transform.parent = transform;
        firstGo.SetActive(true);
        UIWrapperHelper.instance.adjustGameObjectDepth(firstGo, this.globalDepth);
        UIWrapperHelper.instance.adjustHookWrapperDepth(firstGo, this.globalDepth);

        // Immediate reposition, so positions are final before onItemMove runs.
        this.resetPosition();
        this.onItemMove(firstGo, this.m_items.Count - 1);
    }

    /// <summary>
    /// Out-of-range indexes are ignored. The item leaves the list before listeners hear of it, then
    /// its wrapper is detached and the object destroyed.
    /// </summary>
    public void removeItemAt(int index)
    {
        if (this.m_items == null)
        {
            return;
        }
        if (index < 0 || index >= this.m_items.Count)
        {
            return;
        }
        GameObject removeGo = this.m_items[index];
        this.m_items.RemoveAt(index);

        // The index passed is the position the item held before removal.
        this.onItemRemoveAt(removeGo, index);

        IUIWrapper wrapper = removeGo.GetComponent<UIWrapper>();
        if (wrapper == null)
        {
            wrapper = removeGo.GetComponent<UISpriteWrapper>();
        }
        if (wrapper == null)
        {
            wrapper = removeGo.GetComponent<UILabelWrapper>();
        }
        if (wrapper != null)
        {
            this.removeChild(wrapper);
        }

        UIWrapperHelper.instance.destroy(removeGo, true, true);
        removeGo = null;

        this.tryResetPosition();
    }

    /// <summary>
    /// Each item is announced while still in the list, its wrapper is detached, and the destroy
    /// flag is passed to the helper for every item. The list is then cleared and a layout
    /// requested, which happens only if there were items.
    /// </summary>
    public void removeAllItems(bool destroy)
    {
        if (this.m_items == null)
        {
            return;
        }
        if (this.m_items.Count > 0)
        {
            {
                IUIWrapper wrapper = null;
                for (int i = 0; i < this.m_items.Count; i++)
                {
                    this.onItemRemove(this.m_items[i], i);
                    wrapper = this.m_items[i].GetComponent<UIWrapper>();
                    if (wrapper == null)
                    {
                        wrapper = this.m_items[i].GetComponent<UISpriteWrapper>();
                    }
                    if (wrapper == null)
                    {
                        wrapper = this.m_items[i].GetComponent<UILabelWrapper>();
                    }
                    if (wrapper != null)
                    {
                        this.removeChild(wrapper);
                    }
                    UIWrapperHelper.instance.destroy(this.m_items[i], destroy, true);
                }
            }
            this.m_items.Clear();

            this.tryResetPosition();
        }
        this.onItemAllRemoved();
    }

    /// <summary>
    /// Assumes m_items exists, which onInit and the create and add methods ensure.
    /// </summary>
    public int getItemCount()
    {
        return this.m_items.Count;
    }

    /// <summary>
    /// Only stores the value, which matters for the next onInitWrapperCreate.
    /// </summary>
    public int count
    {
        get { return this.m_count; }
        set
        {
            this.m_count = value;
        }
    }

    public GameObject itemTemplate
    {
        get { return this.m_itemTemplate; }
        set
        {
            this.m_itemTemplate = value;
        }
    }

    /// <summary>
    /// Assigning an equal container does nothing. Any other value is stored and, if it is a UIGrid
    /// or UITable, laid out at once. Assigning null over a null field is not skipped, because the
    /// equality test needs a non-null field.
    /// </summary>
    public T container
    {
        get { return this.m_container; }
        set
        {
            if (this.m_container != null && this.m_container.Equals(value))
            {
                return;
            }
            this.m_container = value;
            if (this.m_container is UIGrid)
            {
                (this.m_container as UIGrid).Reposition();
            }
            else if (this.m_container is UITable)
            {
                (this.m_container as UITable).Reposition();
            }
        }
    }

    /// <summary>
    /// Sets repositionNow so NGUI performs the layout on the container's next update.
    /// </summary>
    public virtual void tryResetPosition()
    {
        if (this.m_container is UIGrid)
        {
            (this.m_container as UIGrid).repositionNow = true;
        }
        else if (this.m_container is UITable)
        {
            (this.m_container as UITable).repositionNow = true;
        }
    }
    /// <summary>
    /// Lays out immediately, in this call.
    /// </summary>
    public virtual void resetPosition()
    {
        if (this.m_container is UIGrid)
        {
            (this.m_container as UIGrid).Reposition();
        }
        else if (this.m_container is UITable)
        {
            (this.m_container as UITable).Reposition();
        }
    }

    /// <summary>
    /// Assigns rather than adds, so any earlier onReposition handler on the container is replaced.
    /// </summary>
    protected void addRepositionCallback()
    {
        if (this.m_container is UIGrid)
        {
            (this.m_container as UIGrid).onReposition = this.onContainerReposition;
        }
        else if (this.m_container is UITable)
        {
            (this.m_container as UITable).onReposition = this.onContainerReposition;
        }
    }
    protected virtual void onContainerReposition()
    {

    }

    /// <summary>
    /// A horizontal grid maps to Horizon; every other grid, a table, or any other container maps to
    /// Vertical.
    /// </summary>
    protected UIWrapper.UILayout getContainerLayout()
    {
        if (this.m_container is UIGrid)
        {
            return ((this.m_container as UIGrid).arrangement == UIGrid.Arrangement.Horizontal ? UIWrapper.UILayout.Horizon : UIWrapper.UILayout.Vertical);
        }
        return UIWrapper.UILayout.Vertical;
    }

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        // Items are always passed destroy true here, whatever the dispose argument is; only the
        // template disposal uses that argument.
        this.removeAllItems(true);

        UIWrapperHelper.instance.dispose(this.m_itemTemplate, false, destroy, true);
        this.m_itemTemplate = null;

        this.bindTweener = null;
    }
}
