/*
 * Wraps an NGUI UIScrollView together with its clipping panel, an outline that catches drags and
 * clicks, optional scroll bars and a background, and keeps a scroll position in normalized 0–1
 * terms. onInit creates any missing scroll view, panel or outline and, in play mode, looks for an
 * item grid or table among the children. onInitWrapper applies the default scroll settings and
 * sends outline clicks to listeners. Width and height changes resize the clip region, outline,
 * background and the matching scroll bar, while updateInner docks the bars to the bottom and right
 * edges. The scrollTo calls store their target in m_scrollPointer so that updateScroll can apply
 * it again later.
 */
using System;
using UnityEngine;

/// <summary>
/// NGUI控件：滚动视图包装
/// 
/// 注意：
/// 1、滚动条和边线的depth小于滚动视图，如果需要用高于滚动内容的控制按钮，需扩大滚动条和边线的depth别忘记调整检测碰撞的范围，若需要可调用UIWrapperHelper.reset(),放弃原有碰撞范围
/// 2、边线作为检测碰撞的画布，内部的单元需与边线的depth一致，若跟滚动条需要相对位置准确，可继续调用UIWrapperHelper.reset(),放弃原有碰撞范围
/// 3、若内部含有按钮与滚动区域交叠，其拖拽事件可能会不同步
/// </summary>
public class UIScrollViewWrapper : UIPureEventWrapper<IUIScrollViewWrapperEventListener>
{
	#region Inspector Variable

	/// <summary>
	/// Created as a child in onInit when not assigned. Most members use it without a null check, so
	/// it must exist once init has run.
	/// </summary>
	[SerializeField]protected UIScrollView m_scrollView = null;
	//底层承载边线的面板：scrollView:panel = 1:N
	[SerializeField]private UIPanel m_uiPanel = null;
    [SerializeField]private UIScrollBarWrapper m_horizonScrollBar = null;
    [SerializeField]private UIScrollBarWrapper m_verticalScrollBar = null;
    [SerializeField]private UISpriteWrapper m_background = null;
    [SerializeField]private UIOutlineWrapper m_outline = null;
	/// <summary>
	/// Copied to a newly created scroll view in onInit and pushed through the movement setter
	/// afterwards. It also decides which bars initScrollBars keeps and which drag axes
	/// scrollToBottomDirectly uses.
	/// </summary>
	[SerializeField]protected UIScrollView.Movement m_movement = UIScrollView.Movement.Custom; 

    /// <summary>
    /// When true, onInitWrapper sets momentum to 70 and the scroll wheel factor to 0.7, replacing
    /// whatever the scroll view had.
    /// </summary>
    public bool useDefaultScrollValues = true;

    #endregion

    #region working

    /// <summary>
    /// Makes initContainer search the children only once, even if that search finds nothing.
    /// </summary>
    private bool m_initContainer = false;
    /// <summary>
    /// The first grid wrapper found among the children, or else the first table wrapper, or null if
    /// neither exists.
    /// </summary>
    private IUIScrollItemContainerWrapper m_itemContainer = null;
    private TweenScroll m_tweenScroll = null;

    #endregion

	#region Init

	protected override void onInit()
	{
		base.onInit();
		
        if(m_scrollView == null)
		{
			// NGUI's disableDragIfFits stops dragging when the content fits inside the view.
			m_scrollView = NGUITools.AddChild<UIScrollView>(gameObject);
			m_scrollView.movement = m_movement;
            m_scrollView.disableDragIfFits = true;
		}

        if(m_uiPanel == null)
        {
            // UIScrollView requires a UIPanel on the same object, so the panel is read from there.
            // It gets soft clipping with one pixel of softness and this wrapper's depth.
            m_uiPanel = m_scrollView.gameObject.GetComponent<UIPanel>();
            m_uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
            m_uiPanel.clipSoftness = Vector2.one;
            m_uiPanel.localDepth = globalDepth;
        }
        // Applied to inspector-assigned panels too, not only to the one found above.
        m_uiPanel.cullWhileDragging = true;

        if(m_outline == null)
        {
            m_outline = NGUITools.AddChild<UIOutlineWrapper>(gameObject);

            // UIDragScrollView forwards drags on the outline to the scroll view, so the outline is
            // the drag hit area. Its 1x1 size is later scaled to the view's width and height in
            // onWidthChange and onHeightChange.
            UIDragScrollView uiDragScrollView = m_outline.gameObject.AddComponent<UIDragScrollView>();
            uiDragScrollView.scrollView = m_scrollView;

            m_outline.width = 1;
            m_outline.height = 1;
            m_outline.basicDepth = globalDepth;
        }
        
		// The item container is looked up only in play mode.
		if(Application.isPlaying)
		{
            initContainer();
        }
	}

    protected override void onInitWrapper()
    {
        base.onInitWrapper();

        if(useDefaultScrollValues)
        {
            m_scrollView.momentumAmount = 70f;
            m_scrollView.scrollWheelFactor = 0.7f;
        }

        // UIEventListener.Get returns or adds the listener component. Assigning onClick replaces
        // any earlier click handler on the outline.
        UIEventListener uiEventListner = UIEventListener.Get(m_outline.gameObject);
        uiEventListner.onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        iterateListener(notifyHookClick);
    }
    private void notifyHookClick(IUIScrollViewWrapperEventListener listener)
    {
        listener.onClick(this);
    }
	
	/// <summary>
	/// Runs once. It prefers a grid wrapper over a table wrapper, and an already assigned container
	/// is kept.
	/// </summary>
	protected void initContainer()
	{
        if(m_initContainer == true)
        {
            return;
        }
        m_initContainer = true;

        if (m_itemContainer == null)
        {
            m_itemContainer = GetComponentInChildren<UIScrollItemGridWrapper>();
        }
        if (m_itemContainer == null)
        {
            m_itemContainer = GetComponentInChildren<UIScrollItemTableWrapper>();
        }
        if (m_itemContainer == null)
        {
            return;
        }
    }

    public IUIScrollItemContainerWrapper getItemContainer()
    {
        return m_itemContainer;
    }
	
	#endregion

	#region Public static APIs

    /// <summary>
    /// Horizontal movement keeps or creates the horizontal bar, and detaches and destroys the
    /// vertical one; Vertical does the reverse. Any other movement gets both bars. It reads the
    /// current movement, so call it after setting movement.
    /// </summary>
    public void initScrollBars()
    {
        if (movement == UIScrollView.Movement.Horizontal)
        {
            initHorizonScrollBar();
            m_scrollView.verticalScrollBar = null;
			UIWrapperHelper.instance.destroy(m_verticalScrollBar, true);
			m_verticalScrollBar = null;
        }
        else if (movement == UIScrollView.Movement.Vertical)
        {
            initVerticalScrollBar();
            m_scrollView.horizontalScrollBar = null;
			UIWrapperHelper.instance.destroy(m_horizonScrollBar, true);
			m_horizonScrollBar = null;
        }
        else
        {
            initHorizonScrollBar();
            initVerticalScrollBar();
        }
    }

    //水平滚动条
    protected void initHorizonScrollBar()
    {
        if (m_horizonScrollBar == null)
        {
            // The bar is created and registered with the scroll view only when missing, so
            // repeated calls leave an existing bar and its link alone.
            m_horizonScrollBar = UIWrapperCreator.instance.createUIScrollBarWrapper(gameObject, UIWrapper.UILayout.Horizon, null, string.Empty, string.Empty, 1, 0f, 0f, 0, 0);
            m_scrollView.horizontalScrollBar = m_horizonScrollBar.scrollBar;
            m_horizonScrollBar.name = "HorizonScrollBar";
        }
    }
    //垂直滚动条
    protected void initVerticalScrollBar()
    {
        if (m_verticalScrollBar == null)
        {
            m_verticalScrollBar = UIWrapperCreator.instance.createUIScrollBarWrapper(gameObject, UIWrapper.UILayout.Vertical, null, string.Empty, string.Empty, 1, 0f, 0f, 0, 0);
            m_scrollView.verticalScrollBar = m_verticalScrollBar.scrollBar;
            m_verticalScrollBar.name = "VerticalScrollBar";
        }
    }
    /// <summary>
    /// Creates a sliced, top-left sprite once, then sizes it to the current width and height. Later
    /// resizes reach it through onWidthChange and onHeightChange.
    /// </summary>
    public void initBackground()
    {
        if (m_background == null)
        {
			m_background = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Sliced, null, string.Empty, true, UIWidget.Pivot.TopLeft, 0, 0, 0);
        }
        if(m_background != null)
        {
            m_background.width = width;
            m_background.height = height;
        }
    }
	
	#endregion

    #region Public APIs

    public UIScrollView.Movement movement
    {
        get { return m_movement; }
        set
        {
            if (m_movement == value)
                return;
            m_movement = value;
            m_scrollView.movement = m_movement;
        }
    }

    /// <summary>
    /// Until a background exists, atlas returns null, backgroundSprite returns empty, and both
    /// setters are ignored.
    /// </summary>
    public UIAtlas atlas
	{
		get
        {
			if (m_background != null)
                return m_background.atlas;
			return null;
		}
		set
        {
			if (m_background != null)
            {
                m_background.atlas = value;
            }
		}
	}
	public string backgroundSprite
	{
		get
        {
            if(m_background != null)
            {
                return m_background.spriteName;
            }
            return string.Empty;
        }
		set
		{
            if(m_background != null)
            {
			    m_background.spriteName = value;
		    }
        }
	}

    public UIScrollView scrollView
    {
        get { return m_scrollView; }
    }

    public Vector2 scrollClipOffset
    {
        get { return m_scrollView.panel.clipOffset; }
    }
    public Vector4 scrollClipRegion
    {
        get { return m_scrollView.panel.baseClipRegion; }
    }

	public UIScrollBarWrapper horizonScrollBar
    {
        get { return m_horizonScrollBar; }
    }
	public UIScrollBarWrapper verticalScrollBar
    {
        get { return m_verticalScrollBar; }
    }
    public Vector2 scrollPercent
	{
		get
        {
            return m_scrollView.scrollPercent;
		}
	}
	
	#endregion
	
	#region Scroll Management

    public UIScrollView getScrollView()
    {
        return m_scrollView;
    }
    
    /// <summary>
    /// The last requested position: x is horizontal and y is vertical, with 0 at the start and 1 at
    /// the end. The scrollTo and scrollToTop/Bottom methods write it, and updateScroll and the
    /// getters read it. The *Directly top/bottom methods do not write it.
    /// </summary>
    private Vector2 m_scrollPointer = Vector2.zero;
    /// <summary>
    /// With directly false, it only records (0,0), so a later updateScroll applies the move.
    /// </summary>
    public void scrollToTop(bool directly = true)
    {
        m_scrollPointer = Vector2.zero;

        if (directly)
        {
            scrollToTopDirectly();
        }
    }

    public void scrollToBottom(bool directly = true)
    {
        m_scrollPointer = Vector2.one;

        if (directly)
        {
            scrollToBottomDirectly();
        }
    }

    /// <summary>
    /// Resets both bars to the start and calls ResetPosition to bring the content back to its
    /// origin.
    /// </summary>
    public void scrollToTopDirectly()
    {
        if (m_horizonScrollBar != null)
            m_horizonScrollBar.scrollToTop();
        if (m_verticalScrollBar != null)
            m_verticalScrollBar.scrollToTop();
        m_scrollView.ResetPosition();
    }
    public void scrollToBottomDirectly()
    {
        // Scrolls only when content overflows on some axis; otherwise it falls back to the top.
        // The drag amounts follow movement: Vertical gives (0,1), which keeps x at the start, and
        // Custom or Unrestricted gives (1,1).
        if(m_scrollView.shouldMoveVertically || m_scrollView.shouldMoveHorizontally)
        {
            if (movement == UIScrollView.Movement.Horizontal)
            {
                m_scrollView.SetDragAmount(1f, 0f, false);
            }
            else if (movement == UIScrollView.Movement.Vertical)
            {
                m_scrollView.SetDragAmount(0f, 1f, false);
            }
            else
            {
                m_scrollView.SetDragAmount(1f, 1f, false);
            }

            if (m_horizonScrollBar != null)
                m_horizonScrollBar.scrollToBottom();
            if (m_verticalScrollBar != null)
                m_verticalScrollBar.scrollToBottom();
            m_scrollView.UpdatePosition();
        }
        else
        {
            scrollToTopDirectly();
        }
    }
    /// <summary>
    /// Both coordinates at or above 1 go to the bottom, and both at or below 0 go to the top. Mixed
    /// values such as (0,1) or (0.5,0.5) go through scrollToDirectly.
    /// </summary>
    public void updateScroll()
    {
        if (m_scrollPointer.x >= 1f && m_scrollPointer.y >= 1f)
        {
            scrollToBottomDirectly();
        }
        else if (m_scrollPointer.x <= 0f && m_scrollPointer.y <= 0f)
        {
            scrollToTopDirectly();
        }
        else
        {
            scrollToDirectly(m_scrollPointer.x, m_scrollPointer.y);
        }
	}
	public void scrollTo(float horizonPercent, float verticalPercent, bool directly = true)
	{
        m_scrollPointer.x = horizonPercent;
        m_scrollPointer.y = verticalPercent;

        if (directly)
        {
            scrollToDirectly(m_scrollPointer.x, m_scrollPointer.y);
        }
    }
	/// <summary>
	/// The bars are moved explicitly, so SetDragAmount is called with updateScrollbars false.
	/// UpdatePosition then applies the drag amount to the content.
	/// </summary>
	public void scrollToDirectly(float horizonPercent, float verticalPercent)
	{
        m_scrollPointer.x = horizonPercent;
        m_scrollPointer.y = verticalPercent;

        if (m_horizonScrollBar != null)
            m_horizonScrollBar.scrollTo(horizonPercent);
        if (m_verticalScrollBar != null)
            m_verticalScrollBar.scrollTo(verticalPercent);
        m_scrollView.SetDragAmount(horizonPercent, verticalPercent, false);
        m_scrollView.UpdatePosition();
	}
    /// <summary>
    /// Returns the recorded pointer, not a measured position, so after a manual drag it can differ
    /// from scrollPercent.
    /// </summary>
    public float getScorllPostionY() {
        return m_scrollPointer.y;
    }
    
    public float getScorllPostionX() {
        return m_scrollPointer.x;
    }

    /// <summary>
    /// Reuses a TweenScroll component on this object or adds one that ignores time scale. It tweens
    /// from the live scrollPercent to the target over duration and restarts from the beginning on
    /// each call. m_scrollPointer is not updated.
    /// </summary>
    public void springTo(float horizonPercent, float verticalPercent, float duration)
    {
        if(m_tweenScroll == null)
        {
            m_tweenScroll = gameObject.GetComponent<TweenScroll>();
        }

        if(m_tweenScroll == null)
        {
            m_tweenScroll = gameObject.AddComponent<TweenScroll>();
            m_tweenScroll.ignoreTimeScale = true;
        }

        m_tweenScroll.from = scrollPercent;
        m_tweenScroll.to = new Vector2(horizonPercent, verticalPercent);
        m_tweenScroll.duration = duration;
        m_tweenScroll.ResetToBeginning();
        m_tweenScroll.PlayForward();
    }
	
	#endregion

	protected override void updateInner()
	{
		base.updateInner();
        
        UIWrapperLayout.instance.sort(m_horizonScrollBar, UIWidget.Pivot.Bottom, 0f, 0f, width, height);
        UIWrapperLayout.instance.sort(m_verticalScrollBar, UIWidget.Pivot.Right, 0f, 0f, width, height);
    }
	
	/// <summary>
	/// Does nothing if the height is unchanged. It scrolls to the top before resizing, then sets
	/// the scroll view's local position back to zero so the content starts at the origin at the new
	/// height.
	/// </summary>
	public void modifyHeight(int destHeight)
	{
		if(height == destHeight)
			return;
		
		scrollToTopDirectly();
		height = destHeight;
		m_scrollView.transform.localPosition = Vector3.zero;
	}

    /// <summary>
    /// True while the item container reports it is waiting for reposition, and false when there is
    /// no container.
    /// </summary>
    public bool isScrollBlock()
    {
        return m_itemContainer != null && m_itemContainer.isWaitForReposition();
    }

    protected override void calculateSizeInner()
    {
        base.calculateSizeInner();
    }

	protected override void onWidthChange(int value)
    {
        if (m_uiPanel != null)
        {
            Vector4 clipRegion = m_uiPanel.baseClipRegion;
            // In NGUI the clip region holds a centre offset (x, y) and a size (z, w). With the
            // origin at the top-left, width 300 gives x 150 and z 300; onHeightChange turns height
            // 200 into y -100 and w 200. Resetting clipOffset drops any scrolled offset.
            clipRegion.x = (int)(width * 0.5f);
            clipRegion.z = width;
            m_uiPanel.baseClipRegion = clipRegion;
            m_uiPanel.clipOffset = Vector2.zero;
        }
        if(m_background != null)
        {
            m_background.width = value;
        }

        if (m_outline != null)
        {
            // Scales the 1x1 outline to the full width and centres it, so the drag area covers the
            // view.
            m_outline.scaleX = width;
            m_outline.x = width * 0.5f;
        }
        if (m_horizonScrollBar != null)
        {
            m_horizonScrollBar.width = value;
        }
    }
	protected override void onHeightChange(int value)
    {
        if (m_uiPanel != null)
        {
            Vector4 clipRegion = m_uiPanel.baseClipRegion;
            clipRegion.y = (int)(-height * 0.5);
            clipRegion.w = height;
            m_uiPanel.baseClipRegion = clipRegion;
            m_uiPanel.clipOffset = Vector2.zero;
        }
        if(m_background != null)
        {
            m_background.height = value;
        }
        if (m_outline != null)
        {
            m_outline.scaleY = height;
            m_outline.y = -height * 0.5f;
        }
        if (m_verticalScrollBar != null)
        {
            m_verticalScrollBar.height = value;
        }
    }

	protected override void onAlphaChange(float value)
    {
        base.onAlphaChange(value);
        if(m_uiPanel != null)
        {
            // Uses globalAlpha rather than the raw value so that the clipped content fades along
            // with the wrapper.
            m_uiPanel.alpha = globalAlpha;
        }
    }

    protected override void onDestroyInner()
    {
        if(m_tweenScroll != null)
        {
            // Disables the tween before base teardown so it stops driving the scroll view.
            m_tweenScroll.enabled = false;
        }
        base.onDestroyInner();
    }

    /// <summary>
    /// Clears the container reference and disposes the child wrappers, with the scroll view
    /// disposed last and before the base dispose.
    /// </summary>
    protected override void onDispose(bool destroy)
	{
        m_itemContainer = null;

		UIWrapperHelper.instance.dispose(m_outline, false, destroy, true);
        m_outline = null;

		UIWrapperHelper.instance.dispose(m_horizonScrollBar, false, destroy, true);
        m_horizonScrollBar = null;
		
		UIWrapperHelper.instance.dispose(m_verticalScrollBar, false, destroy, true);
        m_verticalScrollBar = null;

		UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
        m_background = null;

		UIWrapperHelper.instance.dispose(m_scrollView, false, destroy, true);
        m_scrollView = null;

        base.onDispose(destroy);
    }
}
