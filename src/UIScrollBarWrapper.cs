/*
 * Wraps an NGUI UIScrollBar made of a background track sprite, an optional foreground thumb sprite
 * and optional step buttons. onInit creates whichever parts are not already assigned and gives
 * each sprite its own collider; onInitWrapperEvent then hooks the bar's change and drag-finished
 * callbacks. Scroll position is read and written as the bar's value, and size changes resize only
 * the background, with updateInner centering the thumb in it. onDispose removes the hooks before
 * releasing the children.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("TrueUI/UI/UIScrollBarWrapper")]
public class UIScrollBarWrapper : UIPureEventWrapper<IUIScrollBarWrapperEventListener>
{
	[SerializeField]
	protected UISpriteWrapper m_background = null;
	[SerializeField]
	protected UISpriteWrapper m_foreground = null;
	[SerializeField]
	protected UIScrollBar m_scrollBar = null;
	[SerializeField]
	private UIImageButtonWrapper m_topButton = null;
	[SerializeField]
	private UIImageButtonWrapper m_bottomButton = null;
	[SerializeField]
	private int m_foreWidth = 0;
	[SerializeField]
	private int m_foreHeight = 0;
	/// <summary>
	/// Read only in onInit; when false no foreground is created, the bar's foregroundWidget stays
	/// unset, and every foreground accessor returns a default or does nothing.
	/// </summary>
	public bool needForeground = true;

	[SerializeField]
	protected UIWrapper.UILayout m_layout = UIWrapper.UILayout.Vertical;

	public UIScrollBarWrapper() : base()
	{
		
	}

	// overrides
	protected override void onInit()
	{
		base.onInit();

		if (m_background == null) {
			m_background = UIWrapperCreator.instance.createUISpriteWrapper(
				base.gameObject,
				UIBasicSprite.Type.Sliced,
				null,
				string.Empty,
				true,
				UIWidget.Pivot.TopLeft
				);
			m_background.name = "Background";
			// The track gets its own collider, resized with the sprite.
			m_background.gameObject.AddComponent<BoxCollider>();
			m_background.autoResizeBoxCollider = true;
		}

		if (needForeground) {
			if (m_foreground == null) {
				m_foreground = UIWrapperCreator.instance.createUISpriteWrapper(
					base.gameObject,
					UIBasicSprite.Type.Sliced,
					null,
					string.Empty,
					true,
					UIWidget.Pivot.TopLeft,
					1
					);
				m_foreground.name = "Foreground";		
				// The thumb gets its own collider at depth 1, above the track.
				m_foreground.gameObject.AddComponent<BoxCollider>();
				m_foreground.autoResizeBoxCollider = true;
			}
		}

		if (m_scrollBar == null) {
			// The fill direction is set only when the bar is created here: Horizon gives
			// LeftToRight, any other layout TopToBottom. A serialized bar keeps its saved
			// direction.
			m_scrollBar = base.gameObject.AddComponent<UIScrollBar>();
			m_scrollBar.backgroundWidget = m_background;
			m_scrollBar.foregroundWidget = m_foreground;
			if (m_layout == UIWrapper.UILayout.Horizon) {
				m_scrollBar.fillDirection = UIProgressBar.FillDirection.LeftToRight;
			} else {
				m_scrollBar.fillDirection = UIProgressBar.FillDirection.TopToBottom;
			}
		}
	}
	
	protected override void onInitWrapperEvent()
	{
		base.onInitWrapperEvent();

		// Uses m_scrollBar, so the bar must already exist from onInit.
		EventDelegate.Add(m_scrollBar.onChange, onScrollValueChange);
		m_scrollBar.onDragFinished = onScrollDragFinished;
	}

	// self methods
	public void initButtons()
	{
		// Buttons are created with the current atlas at depths 2 and 3, named by layout; the click
		// callbacks are added on every call, whether or not the buttons were just created.
		if (m_topButton == null) {
			m_topButton = UIWrapperCreator.instance.createUIImageButtonWrapper(base.gameObject, atlas, string.Empty, string.Empty, string.Empty, depth:2);
			m_topButton.name = m_layout == UIWrapper.UILayout.Horizon ? "LeftButton" : "TopButton";
		}

		if (m_bottomButton == null) {
			m_bottomButton = UIWrapperCreator.instance.createUIImageButtonWrapper(base.gameObject, atlas, string.Empty, string.Empty, string.Empty, depth:3);
			m_bottomButton.name = m_layout == UIWrapper.UILayout.Horizon ? "RightButton" : "BottomButton";
		}

		m_topButton.addClickCallback(onTopButtonClick);
		m_bottomButton.addClickCallback(onBottomButtonClick);
	}
	
	public UIScrollBar scrollBar
	{
		get
		{
			return m_scrollBar;
		}
	}

	public UIImageButtonWrapper topButton
	{
		get
		{
			return m_topButton;
		}
	}

	public UIImageButtonWrapper bottomButton
	{
		get
		{
			return m_bottomButton;
		}
	}

	public void scrollToTop()
	{
		if (m_scrollBar != null) {
			// The value 0 is the start of the range and 1 (scrollToBottom) is the end, in the
			// bar's fill direction.
			m_scrollBar.value = 0;
		}
	}

	public void scrollToBottom()
	{
		if (m_scrollBar != null) {
			m_scrollBar.value = 1;
		}
	}

	public void scrollTo(float value)
	{
		if (m_scrollBar != null) {
			m_scrollBar.value = value;
		}
	}

	protected override void onWidthChange(int value)
	{
		// Only the track follows the wrapper size; the thumb size comes from foreWidth and
		// foreHeight.
		if (m_background != null) {
			m_background.width = value;
		}
	}
	
	protected override void onHeightChange(int value)
	{
		if (m_background != null) {
			m_background.height = value;
		}
	}

	public int foreWidth {
		get {
			return m_foreWidth;
		}
		set {
			if (m_foreWidth == value) {
				return;
			}
			// The size is stored even without a foreground, but it is applied only to an existing
			// one.
			m_foreWidth = value;
			if (m_foreground != null) {
				m_foreground.width = value;
			}
		}
	}

	public int foreHeight {
		get {
			return m_foreHeight;
		}
		set {
			if (m_foreHeight == value) {
				return;
			}
			m_foreHeight = value;
			if (m_foreground != null) {
				m_foreground.height = value;
			}
		}
	}

	// atlas
	public UIAtlas atlas
	{
		get
		{
			if (m_background != null) {
				return m_background.atlas;
			}
			return null;
		}
		set
		{
			// Without a background nothing changes; otherwise the atlas reaches every existing
			// part, including the buttons.
			if (m_background == null) {
				return;
			}
			if (m_background.atlas == value) {
				return;
			}
			m_background.atlas = value;
			if (m_foreground != null) {
				m_foreground.atlas = value;
			}
			if (m_topButton != null) {
				m_topButton.atlas = value;
			}
			if (m_bottomButton != null) {
				m_bottomButton.atlas = value;
			}
		}
	}
	
	// bkgSprite
	public string backgroundSprite
	{
		get
		{
			if (m_background != null) {
				return m_background.spriteName;
			}
			return string.Empty;
		}
		set
		{
			if (m_background == null) {
				return;
			}
			if (m_background.spriteName == value) {
				return;
			}
			m_background.spriteName = value;
		}
	}
	
	// progressSprite
	public string foregroundSprite
	{
		get
		{
			if (m_foreground != null) {
				return m_foreground.spriteName;
			}
			return string.Empty;
		}
		set
		{
			if (m_foreground == null) {
				return;
			}
			if (m_foreground.spriteName == value) {
				return;
			}
			m_foreground.spriteName = value;
		}
	}

	// pivot
	override public UIWidget.Pivot pivot
	{
		get
		{
			if (m_background != null) {
				return m_background.pivot;
			}
			return UIWidget.Pivot.TopLeft;
		}
		set
		{
			// use background pivot instead
		}
	}
	
	protected override void updateInner()
	{
		base.updateInner();
		
		if (m_background != null && m_foreground != null) {
			// The thumb is re-centered on the track on each update when both exist.
			UIWrapperLayout.instance.sort(
				m_foreground,
				UIWidget.Pivot.Center,
				m_background.x,
				m_background.y,
				m_background.width,
				m_background.height
				);
		}
	}
	
	protected override void calculateSizeInner()
	{
		// Without a background the previous size is kept.
		if (m_background != null) {
			m_width = m_background.width;
			m_height = m_background.height;
		}
	}

	public float getValue()
	{
		return m_scrollBar.value;
	}
	
	protected void onScrollValueChange()
	{
		
	}

	protected void onScrollDragFinished()
	{

	}

	protected void onTopButtonClick()
	{

	}

	protected void onBottomButtonClick()
	{

	}
	
	protected override void onDispose (bool destroy)
	{
		// The hooks are removed before the bar is released, so the released bar keeps no callback
		// into this wrapper.
		EventDelegate.Remove(m_scrollBar.onChange, onScrollValueChange);
		m_scrollBar.onDragFinished = null;

		UIWrapperHelper.instance.dispose(m_foreground, false, destroy, true);
		m_foreground = null;

		UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
		m_background = null;

		UIWrapperHelper.instance.dispose(m_scrollBar, false, destroy, true);
		m_scrollBar = null;

		UIWrapperHelper.instance.dispose(m_topButton, false, destroy, true);
		m_topButton = null;

		UIWrapperHelper.instance.dispose(m_bottomButton, false, destroy, true);
		m_bottomButton = null;

		base.onDispose (destroy);
	}
}
