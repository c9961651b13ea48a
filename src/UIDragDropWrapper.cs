/*
 * Makes a UI element draggable and droppable. OnPress records when the touch began. OnDragStart
 * checks the enable flags and the direction or hold restriction, then onDragRealStart claims the
 * touch, turns off scrolling, tweens and this wrapper's own input, and sets up the drag visual by
 * style. OnDrag moves the dragged transform only for the claimed touch. OnDragEnd ends the drag
 * through onDragRealEnd, which restores that state and reports the hovered object to listeners.
 */
using UnityEngine;

public class UIDragDropWrapper : UIEventWrapper<IUIDragDropWrapperEventListener>
{
	public enum DragStyle
	{
		ImageCursor,
		ObjectClone,
		Move,
	}
	
	public enum Restriction
	{
		None,
		Horizontal,
		Vertical,
		PressAndHold,
	}
	
	[SerializeField] private DragStyle m_dragStyle = DragStyle.ImageCursor;
	[SerializeField] private bool m_enableDragDrop = true;
	public Restriction restriction;
	
	[SerializeField] private UIDragScrollView m_scrollView;
	private UIRoot m_root;
	private UIGrid m_grid;
	/// <summary>
	/// The transform OnDrag moves; ImageCursor never sets it, so for that style OnDrag moves
	/// nothing.
	/// </summary>
	private Transform m_dragItemTransform;
	protected float m_pressTime = 0;
	/// <summary>
	/// ID of the touch that owns the current drag, or int.MinValue when there is none; set in
	/// onDragRealStart and reset in onDragRealEnd.
	/// </summary>
	private int m_touchId = int.MinValue;
	
	[HideInInspector]
	public float pressAndHoldDelay = 1f;
	
	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			m_pressTime = RealTime.time;
		}
	}
	
	void OnDragStart()
	{
		if(!isEnabled)
		{
			return;
		}
		
		if(!m_enableDragDrop)
		{
			return;
		}
		
		if(!getCurrentDragAvailable())
		{
			return;
		}
		
		// Only one drag runs at a time, so a start from another touch is ignored while a touch is
		// claimed.
		if(m_touchId != int.MinValue)
		{
			return;
		}
		
		// Horizontal refuses a drag that moved more vertically, e.g. total delta (3, 5); Vertical
		// refuses (5, 3); equal components pass either check.
		if(restriction != Restriction.None)
		{
			if(restriction == Restriction.Horizontal)
			{
				Vector2 totalDelta = UICamera.currentTouch.totalDelta;
				if(Mathf.Abs(totalDelta.x) < Mathf.Abs(totalDelta.y))
				{
					return;
				}
			}
			else if(restriction == Restriction.Vertical)
			{
				Vector2 totalDelta = UICamera.currentTouch.totalDelta;
				if(Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y))
				{
					return;
				}
			}
			else if(restriction == Restriction.PressAndHold)
			{
				// The press must be held for the delay: pressed at 10.0 with a delay of 1, a drag
				// starting before 11.0 is refused.
				if(m_pressTime + pressAndHoldDelay > RealTime.time)
				{
					return;
				}
			}
		}
		
		onDragRealStart();
	}
	
	void OnDrag(Vector2 delta)
	{
		if(!m_enableDragDrop)
		{
			return;
		}
		
		if(!getCurrentDragAvailable())
		{
			return;
		}
		
		if(m_touchId != UICamera.currentTouchID)
		{
			return;
		}
		
		if(m_root != null && m_dragItemTransform != null)
		{
			// The screen-space delta is scaled by the root's pixel size adjustment before it is
			// added to the local position.
			m_dragItemTransform.localPosition += (Vector3)delta * m_root.pixelSizeAdjustment;
		}
	}
	
	void OnDragEnd()
	{	
		if(!m_enableDragDrop)
		{
			return;
		}
		
		// A refused drop still cleans up the drag, but reports no drop target.
		if(!getCurrentDropAvailable())
		{
			if(m_touchId == UICamera.currentTouchID)
			{
				onDragRealEnd(null);
			}
			return;
		}
		
		if(m_touchId != UICamera.currentTouchID)
		{
			return;
		}
		
		onDragRealEnd(UICamera.hoveredObject);
	}
	
	protected virtual void onDragRealStart()
	{
		if(m_scrollView != null)
		{
			m_scrollView.enabled = false;
		}
		
		// With isEnabled off, OnDragStart also rejects new starts until onDragRealEnd turns it
		// back on.
		isEnabled = false;
		m_touchId = UICamera.currentTouchID;
		
		m_root = TrueUIControllerCenter.instance.getRoot();
		
		// Position tweens and springs are stopped for the drag and are not re-enabled at the end.
		TweenPosition tweenPosition = GetComponent<TweenPosition>();
		if(tweenPosition != null)
		{
			tweenPosition.enabled = false;
		}
		
		SpringPosition springPosition = GetComponent<SpringPosition>();
		if(springPosition != null)
		{
			springPosition.enabled = false;
		}
		
		switch(m_dragStyle)
		{
			case DragStyle.ImageCursor:
				TrueUIControllerCenter.instance.setDragData(getAtlas(), getSpriteName(), width, height);
				break;
			case DragStyle.ObjectClone:
				m_dragItemTransform = TrueUIControllerCenter.instance.setDragData(gameObject, true);
				break;
			case DragStyle.Move:
				m_dragItemTransform = TrueUIControllerCenter.instance.setDragData(gameObject, false);
				// For Move, the grid is marked for repositioning here and again when the drag
				// ends.
				if(m_grid != null)
				{
					m_grid.repositionNow = true;
				}
				break;
		}
	}
	
	protected virtual void onDragRealEnd(GameObject go)
	{	
		TrueUIControllerCenter.instance.destroyDragData();
		
		m_dragItemTransform = null;
		m_touchId = int.MinValue;
		isEnabled = true;
		
		if(m_scrollView != null)
		{
			m_scrollView.enabled = true;
		}
		
		// A hovered wrapper goes to listeners through the UIDragDropWrapper overload and any other
		// object through the GameObject overload; with nothing hovered, no listener is called.
		if(go != null)
		{
			UIDragDropWrapper go2 = go.GetComponent<UIDragDropWrapper>();
			
			if(go2 != null)
			{
				iterateListener<UIDragDropWrapper>(processDragDrop, go2);
			} 
			else 
			{
				iterateListener<GameObject>(processDragDrop, go);
			}
		}
		
		if(m_dragStyle == DragStyle.Move && m_grid != null)
		{
			m_grid.repositionNow = true;
		}
	}
	
	public DragStyle dragStyle 
	{ 
		get 
		{ 
			return m_dragStyle; 
		} 
		set 
		{ 
			m_dragStyle = value; 
		} 
	}
	
	public void setScrollView(UIDragScrollView view)
	{
		m_scrollView = view;
	}
	
	public void setGrid(UIGrid grid)
	{
		m_grid = grid;
	}
	
	// UIEventListener
	protected void processDragStart(IUIDragDropWrapperEventListener listener)
	{
		if(listener != null)
		{
			listener.onUIDragDropWrapperDragStart(this);
		}
	}
	
	protected void processDragDrop(IUIDragDropWrapperEventListener listener, UIDragDropWrapper dropWrapper)
	{
		if(listener != null)
		{
			listener.onUIDragDropWrapperDragDrop(this, dropWrapper);
		}
	}
	
	protected void processDragDrop(IUIDragDropWrapperEventListener listener, GameObject dropTarget)
	{
		if(listener != null)
		{
			listener.onUIDragDropWrapperDragDrop(this, dropTarget);
		}
	}
	
	/// <summary>
	/// While false, OnDragStart, OnDrag and OnDragEnd all return at once.
	/// </summary>
	public bool enableDragDrop
	{
		get 
		{	
			return m_enableDragDrop;
		}
		set
		{
			if(m_enableDragDrop == value)
			{
				return;
			}
			
			m_enableDragDrop = value;
		}
	}
	
	/// <summary>
	/// Overridable gates for starting and dropping; the base class allows every drag and drop.
	/// </summary>
	public virtual bool getCurrentDragAvailable()
	{
		return true;
	}
	
	public virtual bool getCurrentDropAvailable()
	{
		return true;
	}
	
	/// <summary>
	/// Used only by the ImageCursor style to build the cursor image.
	/// </summary>
	public virtual UIAtlas getAtlas()
	{
		return null;
	}
	
	public virtual string getSpriteName()
	{
		return string.Empty;
	}
	
	/// <summary>
	/// Runs the base disposal first, then drops the scene references held for dragging.
	/// </summary>
	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		
		m_scrollView = null;
		m_root = null;
		m_grid = null;
		m_dragItemTransform = null;
	}
}
