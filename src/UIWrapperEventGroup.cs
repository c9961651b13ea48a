/*
 * Generic base for a group of child wrappers. It keeps an ordered, serialized child list, calls
 * virtual hooks when children join or leave, and passes listeners straight through to each current
 * child. Listeners are not stored by the group: addListener and removeListener reach only the
 * children present at the call, and addChildWrapper does not attach earlier listeners to a new
 * child. Key-based lookup and removal return false or default unless a subclass overrides them.
 */
using UnityEngine;
using System.Collections.Generic;

/// 结合了消息监听的wrapper组,增加加入和移除wrapper后自动添加和删除listener的功能
public class UIWrapperEventGroup<TListener, TWrapper> : MonoBehaviour, IDispose
{
	[SerializeField]
	private List<TWrapper> m_children;
	[SerializeField]
	private UIWrapper.UILayout m_wrapperLayout;			// 子wrapper排列规则:左右,上下
	[SerializeField]
	private int m_wrapperGap;							// 每个wrapper之间的间隙

	private bool m_disposed;

	private void Awake()
	{
		// Children assigned in the inspector go through onAddChildWrapper here, so subclass setup
		// applies to them just as to children added at runtime.
		if (m_children == null) {
			m_children = new List<TWrapper>();
		} else if (m_children.Count > 0) {
			for (int i = 0; i < m_children.Count; ++i) {
				onAddChildWrapper(m_children[i]);
			}
		}
	}

	private void OnDestroy()
	{
		if (m_children.Count > 0) {
			for (int i = m_children.Count, j = 0; j < i; ++j) {
				// Destroying the group destroys every child with it, while dispose only drops the
				// references.
				UIWrapperHelper.instance.destroy(m_children[j] as Object, false, true);
			}
			m_children.Clear();
		}
		m_children = null;
	}

	public void dispose(bool destroy)
	{
		// Only the first call has effect, and later calls return at once.
		if (m_disposed) {
			return;
		}
		m_disposed = true;

		//子元素们不再被引用
		m_children.Clear();
	}

	/// 显示自身
	public void show()
	{
		if (gameObject.activeSelf) {
			return;
		}
		gameObject.SetActive(true);
	}

	/// 隐藏自身
	public void hide()
	{
		if (!gameObject.activeSelf) {
			return;
		}
		gameObject.SetActive(false);
	}

	public UIWrapper.UILayout wrapperLayout
	{
		get { return m_wrapperLayout; }
		set { m_wrapperLayout = value; }
	}

	public int wrapperGap
	{
		get { return m_wrapperGap; }
		set { m_wrapperGap = value; }
	}

	public int getChildrenCount()
	{
		if (m_children != null) {
			return m_children.Count;
		}
		return 0;
	}

	public int getChildIndex(TWrapper child)
	{
		return m_children.IndexOf(child);
	}

	public List<TWrapper> getChildren()
	{
		// Returns the live list, not a copy; changing it directly bypasses the add and remove
		// hooks.
		return m_children;
	}
	
	public bool addChildWrapper(TWrapper wrapper)
	{
		// Duplicates are refused, so each wrapper appears at most once.
		if (!m_children.Contains(wrapper)) {
			m_children.Add(wrapper);
			onAddChildWrapper(wrapper);
			return true;
		}
		return false;
	}
	
	public bool removeChildWrapper(TWrapper wrapper, bool destroy)
	{
		if (m_children.Contains(wrapper)) {
			m_children.Remove(wrapper);
			onRemoveChildWrapper(wrapper);
			if (destroy) {
				// The wrapper is destroyed only after it has left the list and its remove hook has
				// run.
				UIWrapperHelper.instance.destroy(wrapper as Object, true, true);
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
		if (index < 0 || index >= m_children.Count) {
			return false;
		}
		return removeChildWrapper(m_children[index], destroy);
	}
	
	public void removeChildWrapperFromIndex(int index, bool destroy)
	{
		if (index < 0 || index >= m_children.Count) {
			return;
		}
		// Walking from the end keeps unvisited indices stable: with count 5 and index 2 it removes
		// 4, 3, then 2.
		for (int i = m_children.Count - 1; i >= index; --i) {
			removeChildWrapper(m_children[i], destroy);
		}
	}

	public void removeAllChildWrapper(bool destroy)
	{
		for (int i = m_children.Count - 1; i >= 0; --i) {
			removeChildWrapper(m_children[i], destroy);
		}
	}

	public TWrapper getChildWrapperByIndex(int index)
	{
		if (index < 0 || index >= m_children.Count) {
			return default(TWrapper);
		}
		return m_children[index];
	}
	
	public virtual TWrapper getChildWrapperByKey(string key)
	{
		return default(TWrapper);
	}

	protected virtual void onAddChildWrapper(TWrapper wrapper)
	{
	}

	protected virtual void onRemoveChildWrapper(TWrapper wrapper)
	{
	}
	
	public void addListener(TListener listener)
	{
		// The child count is taken once before the loop.
		for (int i = m_children.Count, j = 0; j < i; ++j) {
			onChildAddListener(m_children[j], listener);
		}
	}

	public void removeListener(TListener listener)
	{
		for (int i = m_children.Count, j = 0; j < i; ++j) {
			onChildRemoveListener(m_children[j], listener);
		}
	}

	protected virtual void onChildAddListener(TWrapper wrapper, TListener listener)
	{
	}

	protected virtual void onChildRemoveListener(TWrapper wrapper, TListener listener)
	{
	}
}
