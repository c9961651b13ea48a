/*
 * Keeps an ordered list of child wrappers with at most one selected, plus a listener list of type
 * T for subclasses to notify. Selection changes go through selectChildWrapperInner. Its rules
 * depend on whether an empty selection is allowed, and it reports selects and deselects through
 * the virtual onSelectChildWrapper, deselecting the old child before selecting a new one. Adding
 * and removing children calls onAddChildWrapper and onRemoveChildWrapper, and removing the
 * selected child falls back through clearSelection. Listeners removed while m_isNotifying is set
 * are queued and dropped later by processRemoveListeners.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 自定义选择组的基类.
/// wrapper类实现IDispose,IUIWrapper接口,构造添加，删除，选中规则.
/// Dispose时应该考虑释放child的资源，以及释放自身的资源.
/// 泛型T是事件注册接口使用.
/// </summary>
public abstract class UIWrapperSelectGroup<T, TWrapper> : MonoBehaviour,IDispose
{
    // 默认选中索引
    [SerializeField]
    private int m_defaultIndex = 0;

    // 选择组管理的子对象
    [SerializeField]
    private List<TWrapper> m_children;

    // 是否可以不选择任何项
    [SerializeField]
    private bool m_selectionCanBeNone;

    // 添加wrapper的时的布局方式
    [SerializeField]
    private UIWrapper.UILayout m_wrapperLayout;

    // 添加wrapper的间距
    [SerializeField]
    private int m_wrapperGap;

    protected List<T> m_listeners = new List<T>();
    protected bool m_isNotifying = false;
    private List<T> m_removeListeners = new List<T>();
    private bool m_disposed = false;
    private TWrapper m_selectedChild = default(TWrapper);

    /// <summary>
    /// Serialized children never went through addChildWrapper, so they get onAddChildWrapper here;
    /// then m_defaultIndex is selected, and an out-of-range index leaves nothing selected.
    /// </summary>
    private void Awake()
    {
        if(m_children == null)
        {
            m_children = new List<TWrapper>();
        }
        else if(m_children.Count > 0)
        {
            for(int i = 0; i < m_children.Count; i++)
            {
                onAddChildWrapper(m_children[i]);
            }
        }

        selectChildWrapperByIndex(m_defaultIndex);
    }

    private void OnDestroy() 
    {
        // Destroys every child object through UIWrapperHelper, unlike dispose, which only forgets
        // them. Afterwards m_children is null, so of the accessors only getChildrenCount and
        // getSelectedIndex handle that.
        if(m_children.Count > 0)
        {
            int count = m_children.Count;
            for(int i = 0 ; i < count ; i++)
            {
                UIWrapperHelper.instance.destroy(m_children[i] as UnityEngine.Object, false, true);
            }

            m_children.Clear();
        }
        
        m_children = null;
        m_listeners.Clear();
        m_removeListeners.Clear();
        m_selectedChild = default(TWrapper);
    }
    
    public void dispose(bool destroy)
    {
        // Runs once; children are removed from the list but not destroyed, and the list stays
        // non-null for OnDestroy.
        if(m_disposed)
        {
            return;
        }
        m_disposed = true;

        m_children.Clear();
        m_listeners.Clear();
        m_removeListeners.Clear();
        m_selectedChild = default(TWrapper);
    }

    public void show()
    {
        // Checks activeSelf, not activeInHierarchy, so an inactive parent still leaves this object
        // counted as shown.
        if(gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(true);
    }

    public void hide()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(false);
    }

    public bool selectionCanBeNone
    {
        get 
        { 
            return m_selectionCanBeNone; 
        }
        set 
        {
            // onSelectionCanBeNoneChange fires only on a real change; the current selection is not
            // adjusted here.
            if(m_selectionCanBeNone == value)
            {
                return;
            }

            m_selectionCanBeNone = value;
            onSelectionCanBeNoneChange();
        }
    }

    public UIWrapper.UILayout wrapperLayout
    {
        get 
        { 
            return m_wrapperLayout; 
        }
        set
        {
            m_wrapperLayout = value;
        }
    }

    public int wrapperGap
    {
        get
        {
            return m_wrapperGap;
        }
        set
        {
            m_wrapperGap = value;
        }
    }

    public TWrapper getSelectedChild()
    {
        return m_selectedChild;
    }

    public int getSelectedIndex()
    {
        // Returns -1 when nothing is selected or the list is gone.
        return m_children != null && m_selectedChild != null ? m_children.IndexOf(m_selectedChild) : -1;
    }

    public int getChildrenCount()
    {
        return m_children == null ? 0 : m_children.Count;
    }

    public int getChildIndex(TWrapper child)
    {
        return m_children.IndexOf(child);
    }

    public List<TWrapper> getChildren()
    {
        // Returns the live list; changing it directly skips the add, remove and selection hooks.
        return m_children;
    }

    public bool addChildWrapper(TWrapper wrapper)
    {
        // Duplicates are rejected with false; adding never changes the selection.
        if(!m_children.Contains(wrapper))
        {
            m_children.Add(wrapper);
            onAddChildWrapper(wrapper);
            return true;
        }
        
        return false;
    }

    public bool removeChildWrapper(TWrapper wrapper, bool destroy)
    {
        if(m_children.Contains(wrapper))
        {
            m_children.Remove(wrapper);
            onRemoveChildWrapper(wrapper);
    
            // Removing the selected child goes through clearSelection. With children A, B, C and B
            // selected, removing B leaves A, C, and if an empty selection is not allowed, A
            // becomes selected.
            if(m_selectedChild != null && m_selectedChild.Equals(wrapper))
            {
                clearSelection();
            }

            if(destroy)
            {
                UIWrapperHelper.instance.destroy(wrapper as UnityEngine.Object, true, true);
            }

            return true;
        }

        return false; 
    }

    public virtual bool removeChildWrapperByKey(string key, bool destroy)
    {
        return false;
    }

    public bool removeChildWrapperAt(int index, bool destroy)
    {
        if(index < 0 || index >= m_children.Count)
        {
            return false;
        }

        return removeChildWrapper(m_children[index], destroy);
    }

    public void removeChildWrapperFromIndex(int index, bool destroy)
    {
        if(index < 0 || index >= m_children.Count)
        {
            return;
        }

        // Walks backward so the remaining indices stay valid: with 5 children and index 2,
        // children 4, 3 and 2 are removed.
        for(int i = m_children.Count - 1 ; i >= index ; i--)
        {
            removeChildWrapper(m_children[i], destroy);
        }
    }

    public void removeAllChildWrapper(bool destroy)
    {
        for(int i = m_children.Count - 1 ; i >= 0 ; i--)
        {
            removeChildWrapper(m_children[i], destroy);
        }
    }

    public TWrapper getChildWrapperByIndex(int index)
    {
        if(index < 0 || index >= m_children.Count)
        {
            return default(TWrapper);
        }

        return m_children[index];
    }

    public virtual TWrapper getChildWrapperByKey(string key)
    {
        return default(TWrapper);
    }

    public bool selectChildWrapperByIndex(int index)
    {
        if(index < 0 || index >= m_children.Count)
        {
            return false;
        }

        // Selecting by index never notifies.
        return selectChildWrapperInner(m_children[index], true, false);
    }

    public virtual bool selectChildWrapperByKey(string key)
    {
        return false;
    }

    public bool selectChildWrapper(TWrapper wrapper)
    {
        return selectChildWrapperManually(wrapper, true, false);
    }

    public bool selectChildWrapperManually(TWrapper wrapper, bool selected, bool noti)
    {
        // Wrappers not in the list are refused before any rule is applied; noti is passed through
        // to onSelectChildWrapper.
        return m_children.Contains(wrapper) && selectChildWrapperInner(wrapper, selected, noti);
    }

    protected bool selectChildWrapperInner(TWrapper wrapper, bool selected, bool noti)
    {
        // When a selection is required, null, a deselect request and reselecting the current child
        // each return false without calling any hook.
        if(false == m_selectionCanBeNone)
        {
            if(wrapper == null)
            {
                return false;
            }

            if(false == selected)
            {
                return false;
            }

            if(m_selectedChild != null && m_selectedChild.Equals(wrapper))
            {
                return false;
            }

            // 先执行对wrapper的不选择，再执行对传入wrapper的选择.
            // 以便写入的时候,两个执行是有顺序.

            // 对之前已选中元素的不选中.
            onSelectChildWrapper(m_selectedChild, false, false);

            // 选中传入元素.
            m_selectedChild = wrapper;
            // On a first selection the preceding deselect call receives default(TWrapper), so
            // onSelectChildWrapper overrides must accept it.
            onSelectChildWrapper(wrapper, selected, noti);
        }
        else
        {
            if(wrapper == null)
            {
                // Clearing with null reports the deselect with the null argument, not with the
                // child that was selected; nothing is reported if nothing was selected.
                if(m_selectedChild != null)
                {
                    m_selectedChild = default(TWrapper);

                    onSelectChildWrapper(wrapper, false, noti);
                }
            }
            else if(false == selected)
            {
                // A deselect request clears the current selection whichever wrapper is passed, and
                // the hook receives the passed wrapper.
                m_selectedChild = default(TWrapper);

                onSelectChildWrapper(wrapper, false, noti);
            }
            else
            {
                // Reselecting the current child changes nothing yet still returns true in this
                // mode.
                if(m_selectedChild != null)
                {
                    if(!m_selectedChild.Equals(wrapper))
                    {
                        onSelectChildWrapper(m_selectedChild, false, false);
                        m_selectedChild = wrapper;
                        onSelectChildWrapper(wrapper, selected, noti);
                    }
                }
                else
                {
                    m_selectedChild = wrapper;
                    onSelectChildWrapper(wrapper, selected, noti);
                }
            }
        }

        return true;
    }

    public void clearSelection()
    {
        if(m_selectedChild != null)
        {
            onSelectChildWrapper(m_selectedChild, false, false);
            m_selectedChild = default(TWrapper);
        }

        // When a selection is required and children remain, the first child is selected without
        // notification; noSelection skips this step.
        if (!m_selectionCanBeNone && m_children.Count > 0)
        {
            m_selectedChild = m_children[0];
            onSelectChildWrapper(m_children[0], true, false);
        }
    }

    public void noSelection()
    {
        if(m_selectedChild != null)
        {
            onSelectChildWrapper(m_selectedChild, false, false);
            m_selectedChild = default(TWrapper);
        }
    }

    protected virtual void onAddChildWrapper(TWrapper wrapper)
    {
    }

    protected virtual void onRemoveChildWrapper(TWrapper wrapper)
    {
    }

    protected virtual void onSelectChildWrapper(TWrapper wrapper, bool selected, bool noti)
    {
    }

    protected virtual void onSelectionCanBeNoneChange()
    {
    }

    public bool addListener(T listener)
    {
        // Duplicates are rejected; a listener queued for removal still counts as present.
        if(!m_listeners.Contains(listener))
        {
            m_listeners.Add(listener);
            return true;
        }

        return false;
    }

    public bool removeListener(T listener)
    {
        if(m_listeners.Contains(listener))
        {
            // While notifying, the listener stays in m_listeners and is only queued, so
            // m_listeners does not change while it is being iterated.
            if(m_isNotifying)
            {
                m_removeListeners.Add(listener);
            }
            else
            {
                m_listeners.Remove(listener);
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Expects m_isNotifying to be false, because each queued listener goes through removeListener.
    /// RemoveRange(0, count) drops only the entries present at the start, so any queued again
    /// during the loop remain.
    /// </summary>
    protected void processRemoveListeners()
    {
        if(m_removeListeners.Count > 0)
        {
            int count = m_removeListeners.Count;
            for(int i = 0 ; i < count ; ++i)
            {
                removeListener(m_removeListeners[i]);
            }
            m_removeListeners.RemoveRange(0, count);
        }
    }
}
