/*
 * Holds an ordered list of child wrappers and lays out the visible ones in one row or column
 * around the group's own pivot. Changing the layout, the reverse flag, the gap or the pivot calls
 * resort, which writes positions into the children straight away, while resortValues computes the
 * same kind of positions into lists the caller passes in. Adding and removing go through
 * addChildWrapper and removeChildWrapper, which call the virtual onAddChildWrapper and
 * onRemoveChildWrapper hooks that subclasses use to attach their own state. The list is
 * serialized, so children already in it when onInit runs are passed through onAddChildWrapper
 * there.
 */
using System.Collections.Generic;
using UnityEngine;

/// 管理多个wrapper对象的logic,一般用于对多个wrapper统一处理(处理效果统一并具备随时变更功能)
public abstract class UIWrapperGroup<T> : UIParamWrapper where T: UIWrapper
{
	[SerializeField]
	private List<T> m_children;
	[SerializeField]
	private UIWrapper.UILayout m_wrapperLayout;			// 子wrapper排列规则:左右,上下
	[SerializeField]
	private bool m_layoutReverse;						// 子wrapper排序逆向
	[SerializeField]
	private int m_wrapperGap;							// 每个wrapper之间的间隙

	protected override void onInit()
	{
		base.onInit();

		if (m_children == null) {
			m_children = new List<T>();
		} else if (m_children.Count > 0) {
			for (int i = 0; i < m_children.Count; ++i) {
				onAddChildWrapper(m_children[i]);
			}
		}
	}

	public UIWrapper.UILayout wrapperLayout
	{
		get { return m_wrapperLayout; }
		set { 
			// Setting the value it already has returns early, so no relayout happens.
			if (m_wrapperLayout == value) {
				return;
			}
			m_wrapperLayout = value;
			resort();
		}
	}

	public bool layoutReverse
	{
		get { return m_layoutReverse; }
		set { 
			if (m_layoutReverse == value) {
				return;
			}
			m_layoutReverse = value;
			resort();
		}
	}

	public int wrapperGap
	{
		get { return m_wrapperGap; }
		set { 
			if (m_wrapperGap == value) {
				return;
			}
			m_wrapperGap = value;
			resort();
		}
	}

	/// <summary>
	/// Writes to the size are ignored, since the size is not set from outside.
	/// </summary>
	public override int width {
		get { return base.width; }
		set {}
	}

	public override int height {
		get { return base.height; }
		set {}
	}

	protected override void updateInner()
	{
		base.updateInner();
	}

	public int getChildrenCount()
	{
		if (m_children != null) {
			return m_children.Count;
		}
		return 0;
	}

	public int getChildIndex(T child)
	{
		return m_children.IndexOf(child);
	}

	public List<T> getChildren()
	{
		return m_children;
	}
	
	public bool addChildWrapper(T wrapper)
	{
		// A wrapper already in the list is rejected and false is returned. Nothing here calls
		// resort, so the new child is not placed until resort runs.
		if (!m_children.Contains(wrapper)) {
			m_children.Add(wrapper);
			onAddChildWrapper(wrapper);
			return true;
		}
		return false;
	}
	
	public bool removeChildWrapper(T wrapper, bool destroy)
	{
		if (m_children.Contains(wrapper)) {
			// The hook runs after the wrapper has left the list, and destroy comes after the hook,
			// so the hook still sees a live wrapper.
			m_children.Remove(wrapper);
			onRemoveChildWrapper(wrapper);
			if (destroy) {
				UIWrapperHelper.instance.destroy(wrapper, true, true);
			}
			return true;
		}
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
		// Walks backwards from the end so each removal leaves the indices still to visit
		// unchanged; with five children and index 2, children 4, 3 and 2 are removed in that
		// order.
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

	public T getChildWrapperByIndex(int index)
	{
		if (index < 0 || index >= m_children.Count) {
			return null;
		}
		return m_children[index];
	}

	/// 重新排序,当元素被加入或者某些原因导致排序失效时进行
	public virtual void resort()
	{
		// The first pass measures only visible children, and j counts them so a gap is added only
		// between two visible ones; for widths 100 and 100 with a gap of 10, totalWidth is 210 and
		// maxWidth 100.
		var maxWidth = 0f;
		var maxHeight = 0f;
		var totalWidth = 0f;
		var totalHeight = 0f;
		var childCount = m_children.Count;
		for (int i = 0, j = 0; i < childCount; ++i) {
			var child = m_children[i];
			if (!child.visible) {
				continue;
			}

			if (j > 0) { //累加间隙
				totalWidth += wrapperGap;
				totalHeight += wrapperGap;
			}
			totalWidth += m_children[i].width;
			totalHeight += m_children[i].height;
			maxWidth = Mathf.Max(maxWidth, m_children[i].width);
			maxHeight = Mathf.Max(maxHeight, m_children[i].height);
			++j;
		}
		var initSpaceX = 0f;
		var initSpaceY = 0f;
		var beginX = 0f;
		var beginY = 0f;
		// The start offset puts the whole row or column around the group's own pivot; for example,
		// with pivot Center and two 100-wide children and a gap of 10, x starts at -105.
		switch (pivot) {
		// TopLeft keeps every start offset at zero. A horizontal layout uses initSpaceX and
		// initSpaceY and a vertical one uses beginX and beginY.
		case UIWidget.Pivot.TopLeft:
			break;
		case UIWidget.Pivot.Top:
			initSpaceX = -totalWidth * 0.5f;
			initSpaceY = 0f;
			beginX = -maxWidth * 0.5f;
			beginY = 0;
			break;
		case UIWidget.Pivot.TopRight:
			initSpaceX = -totalWidth;
			initSpaceY = 0f;
			beginX = -maxWidth;
			beginY = 0;
			break;
		case UIWidget.Pivot.Left:
			initSpaceX = 0f;
			initSpaceY = maxHeight * 0.5f;
			beginX = 0;
			beginY = totalHeight * 0.5f;
			break;
		case UIWidget.Pivot.Center:
			initSpaceX = -totalWidth * 0.5f;
			initSpaceY = maxHeight * 0.5f;
			beginX = -maxWidth * 0.5f;
			beginY = totalHeight * 0.5f;
			break;
		case UIWidget.Pivot.Right:
			initSpaceX = -totalWidth;
			initSpaceY = maxHeight * 0.5f;
			beginX = -maxWidth;
			beginY = totalHeight * 0.5f;
			break;
		case UIWidget.Pivot.BottomLeft:
			initSpaceX = 0f;
			initSpaceY = maxHeight;
			beginX = 0;
			beginY = totalHeight;
			break;
		case UIWidget.Pivot.Bottom:
			initSpaceX = -totalWidth * 0.5f;
			initSpaceY = maxHeight;
			beginX = -maxWidth * 0.5f;
			beginY = totalHeight;
			break;
		case UIWidget.Pivot.BottomRight:
			initSpaceX = -totalWidth;
			initSpaceY = maxHeight;
			beginX = -maxWidth;
			beginY = totalHeight;
			break;
		}
		// In reverse order the last child is placed first, so the order on screen is flipped.
		if (m_layoutReverse) { //反排
			// A horizontal layout writes only each child's x and a vertical one only its y; the
			// other coordinate passed in is never used, so children keep their cross-axis
			// position.
			for (int i = childCount - 1; i >= 0; --i) {
				var child = m_children[i];
				if (!child.visible) {
					continue;
				}
				// Any wrapperLayout value other than Horizon is laid out vertically.
				if (wrapperLayout == UIWrapper.UILayout.Horizon) { //水平
					initSpaceX = sortSingleWrapperHorizon(m_children[i], initSpaceX, initSpaceY);
				} else { //垂直
					// Vertical layout runs downwards from beginY; with pivot Center, two 50-high
					// centre-pivot children and a gap of 10, beginY is 55, the first child gets y
					// 30, the next start is -5 and the second child gets y -30.
					beginY = sortSingleWrapperVertical(m_children[i], beginX, beginY);
				}
				
				// Called once for each visible child, after its position has been written.
				onResortChild(m_children[i]);
			}
		} else { //正排
			for (int i = 0; i < childCount; ++i) {
				var child = m_children[i];
				if (!child.visible) {
					continue;
				}
				if (wrapperLayout == UIWrapper.UILayout.Horizon) { //水平
					initSpaceX = sortSingleWrapperHorizon(m_children[i], initSpaceX, initSpaceY);
				} else { //垂直
					beginY = sortSingleWrapperVertical(m_children[i], beginX, beginY);
				}
				
				onResortChild(m_children[i]);
			}
		}
	}

	/// <summary>
	/// Does nothing here; a subclass can override it to act on each child just after it is placed.
	/// </summary>
	protected virtual void onResortChild(T child)
	{
	}

	/// <summary>
	/// The next start is vx plus width plus gap whatever the child's pivot; the pivot changes only
	/// the offset inside its slot. With vx -105, width 100 and a centre pivot, x is -55 and the
	/// next start is 5.
	/// </summary>
	protected float sortSingleWrapperHorizon(T wrapper, float vx, float vy)
	{
		float returnVx = 0f;
		if (wrapper.pivot == UIWidget.Pivot.TopLeft || wrapper.pivot == UIWidget.Pivot.Left || wrapper.pivot == UIWidget.Pivot.BottomLeft) { //左对齐
			wrapper.x = vx;
		} else if (wrapper.pivot == UIWidget.Pivot.Top || wrapper.pivot == UIWidget.Pivot.Center || wrapper.pivot == UIWidget.Pivot.Bottom) { //中对齐
			wrapper.x = vx + wrapper.width * 0.5f;
		} else { //右对齐
			wrapper.x = vx + wrapper.width;
		}
		returnVx = vx + wrapper.width + wrapperGap;
		return returnVx;
	}
	
	protected float sortSingleWrapperVertical(T wrapper, float vx, float vy)
	{
		float returnVy = 0f;
		if (wrapper.pivot == UIWidget.Pivot.TopLeft || wrapper.pivot == UIWidget.Pivot.Top || wrapper.pivot == UIWidget.Pivot.TopRight) { //顶对齐
			wrapper.y = vy;
		} else if (wrapper.pivot == UIWidget.Pivot.Left || wrapper.pivot == UIWidget.Pivot.Center || wrapper.pivot == UIWidget.Pivot.Right) { //中对齐
			wrapper.y = vy - wrapper.height * 0.5f;
		} else { //底对齐
			wrapper.y = vy - wrapper.height;
		}
		returnVy = vy - wrapper.height - wrapperGap;
		return returnVy;
	}

	//计算出各个子节点的坐标值,并且将buttons与values的值一一对应
	public virtual void resortValues(List<T> buttons, List<Vector3> values)
	{
		// Measures and chooses start offsets exactly as resort does, but never moves a child or
		// calls onResortChild. Each value starts from the child's current localPosition, so the
		// axis that is not laid out keeps its present value. Results are added to the caller's
		// lists without clearing them first, and both lists stay paired by index.
		var maxWidth = 0f;
		var maxHeight = 0f;
		var totalWidth = 0f;
		var totalHeight = 0f;
		var childCount = m_children.Count;
		for (int i = 0, j = 0; i < childCount; ++i) {
			var child = m_children[i];
			if (!child.visible) {
				continue;
			}
			
			if (j > 0) { //累加间隙
				totalWidth += wrapperGap;
				totalHeight += wrapperGap;
			}
			totalWidth += m_children[i].width;
			totalHeight += m_children[i].height;
			maxWidth = Mathf.Max(maxWidth, m_children[i].width);
			maxHeight = Mathf.Max(maxHeight, m_children[i].height);
			++j;
		}
		var initSpaceX = 0f;
		var initSpaceY = 0f;
		var beginX = 0f;
		var beginY = 0f;
		switch (pivot) {
		case UIWidget.Pivot.TopLeft:
			break;
		case UIWidget.Pivot.Top:
			initSpaceX = -totalWidth * 0.5f;
			initSpaceY = 0f;
			beginX = -maxWidth * 0.5f;
			beginY = 0;
			break;
		case UIWidget.Pivot.TopRight:
			initSpaceX = -totalWidth;
			initSpaceY = 0f;
			beginX = -maxWidth;
			beginY = 0;
			break;
		case UIWidget.Pivot.Left:
			initSpaceX = 0f;
			initSpaceY = maxHeight * 0.5f;
			beginX = 0;
			beginY = totalHeight * 0.5f;
			break;
		case UIWidget.Pivot.Center:
			initSpaceX = -totalWidth * 0.5f;
			initSpaceY = maxHeight * 0.5f;
			beginX = -maxWidth * 0.5f;
			beginY = totalHeight * 0.5f;
			break;
		case UIWidget.Pivot.Right:
			initSpaceX = -totalWidth;
			initSpaceY = maxHeight * 0.5f;
			beginX = -maxWidth;
			beginY = totalHeight * 0.5f;
			break;
		case UIWidget.Pivot.BottomLeft:
			initSpaceX = 0f;
			initSpaceY = maxHeight;
			beginX = 0;
			beginY = totalHeight;
			break;
		case UIWidget.Pivot.Bottom:
			initSpaceX = -totalWidth * 0.5f;
			initSpaceY = maxHeight;
			beginX = -maxWidth * 0.5f;
			beginY = totalHeight;
			break;
		case UIWidget.Pivot.BottomRight:
			initSpaceX = -totalWidth;
			initSpaceY = maxHeight;
			beginX = -maxWidth;
			beginY = totalHeight;
			break;
		}

		var v3 = Vector3.zero;
		if (m_layoutReverse) { //反排
			for (int i = childCount - 1; i >= 0; --i) {
				var child = m_children[i];
				if (!child.visible) {
					continue;
				}
				v3 = m_children[i].transform.localPosition;
				
				if (wrapperLayout == UIWrapper.UILayout.Horizon) { //水平
					initSpaceX = sortSingleWrapperHorizonValue(m_children[i].pivot, m_children[i].width, ref v3, initSpaceX, initSpaceY);
				} else { //垂直
					beginY = sortSingleWrapperVerticalValue(m_children[i].pivot, m_children[i].height, ref v3, beginX, beginY);
				}
				// Inserting at the front keeps both lists in the same on-screen order as the
				// forward case.
				values.Insert(0, v3);
				buttons.Insert(0, m_children[i]);
			}
		} else { //正排
			for (int i = 0; i < childCount; ++i) {
				var child = m_children[i];
				if (!child.visible) {
					continue;
				}
				v3 = m_children[i].transform.localPosition;
				
				if (wrapperLayout == UIWrapper.UILayout.Horizon) { //水平
					initSpaceX = sortSingleWrapperHorizonValue(m_children[i].pivot, m_children[i].width, ref v3, initSpaceX, initSpaceY);
				} else { //垂直
					beginY = sortSingleWrapperVerticalValue(m_children[i].pivot, m_children[i].height, ref v3, beginX, beginY);
				}
				values.Add(v3);
				buttons.Add(m_children[i]);
			}
		}
	}

	/// <summary>
	/// Gives the same next start as sortSingleWrapperHorizon through different steps: each pivot
	/// case comes to vx plus width plus gap.
	/// </summary>
	protected float sortSingleWrapperHorizonValue(UIWidget.Pivot pivot, int width, ref Vector3 value, float vx, float vy)
	{
		float returnVx = 0f;
		if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft) { //左对齐
			value.x = vx;
			returnVx = value.x + width + wrapperGap;
		} else if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Bottom) { //中对齐
			value.x = vx + width * 0.5f;
			returnVx = value.x + width * 0.5f + wrapperGap;
		} else { //右对齐
			value.x = vx + width;
			returnVx = value.x + wrapperGap;
		}
		return returnVx;
	}
	
	/// <summary>
	/// Moves down from vy; each pivot case returns vy minus height minus gap as the next start.
	/// </summary>
	protected float sortSingleWrapperVerticalValue(UIWidget.Pivot pivot, int height, ref Vector3 value, float vx, float vy)
	{
		float returnVy = 0f;
		if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopRight) { //顶对齐
			value.y = vy;
			returnVy = value.y - height - wrapperGap;
		} else if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Right) { //中对齐
			value.y = vy - height * 0.5f;
			returnVy = value.y - height * 0.5f - wrapperGap;
		} else { //底对齐
			value.y = vy - height;
			returnVy = value.y - wrapperGap;
		}
		return returnVy;
	}
	
	/// <summary>
	/// Any change of pivot lays the children out again.
	/// </summary>
	protected override void onPivotChange(UIWidget.Pivot value)
	{
		base.onPivotChange(value);
		resort();
	}

	/// <summary>
	/// Called after the wrapper has been added to the list, both from addChildWrapper and for
	/// serialized children in onInit.
	/// </summary>
	protected virtual void onAddChildWrapper(T wrapper)
	{
	}
	
	/// <summary>
	/// Called after the wrapper has left the list and before any destroy.
	/// </summary>
	protected virtual void onRemoveChildWrapper(T wrapper)
	{
	}

	protected override void onDispose(bool destroy)
	{
		// The list is cleared without calling onRemoveChildWrapper or destroying the children, and
		// then set to null before the base class disposes.
		if (m_children != null) {
			m_children.Clear();
		}
		m_children = null;

		base.onDispose(destroy);
	}
}
