/*
 * Notice panel with a title, scrollable content, a draggable scroll thumb and an OK button. The
 * thumb's y runs from 0 at the top down to minus (view height minus thumb height) at the bottom,
 * and the two handlers convert between that offset and the scroll view's vertical scroll percent
 * in opposite directions. showScrollThumb wires momentum and drag events to the handlers;
 * onDispose unhooks the momentum callback before releasing the wrappers.
 */
using UnityEngine;
public class LoginNoticeView : UIWrapper
{
	public UILabelWrapper titleLabel;
	public UILabelWrapper contentLabel;
	public UISpriteWrapper scrollThumb;
	public UIScrollViewWrapper scrollView;
	public UIButtonWrapper btnOK;
	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
		// Removing the callback first keeps the scroll view from calling onScrollViewMomentumMove
		// after scrollThumb has been nulled.
		if (this.scrollView != null)
		{
			this.scrollView.scrollView.onMomentumMove = null;
		}
		UIWrapperHelper.instance.dispose(this.titleLabel, false, destroy, true);
		this.titleLabel = null;
		UIWrapperHelper.instance.dispose(this.contentLabel, false, destroy, true);
		this.contentLabel = null;
		UIWrapperHelper.instance.dispose(this.scrollThumb, false, destroy, true);
		this.scrollThumb = null;
		UIWrapperHelper.instance.dispose(this.scrollView, false, destroy, true);
		this.scrollView = null;
		UIWrapperHelper.instance.dispose(this.btnOK, false, destroy, true);
		this.btnOK = null;
	}
	protected override void onInitWrapper()
	{
		base.onInitWrapper();
	}
	protected void onScrollViewMomentumMove()
	{
		// With a view height of 400, a thumb height of 100 and a scroll percent of 0.5, the thumb
		// moves to y = -150.
		this.scrollThumb.y = -(this.scrollView.height - this.scrollThumb.height) * this.scrollView.scrollPercent.y;
	}
	protected void onScrollThumbDrag(GameObject go, Vector2 delta)
	{
		// A downward drag stops at the bottom limit and an upward drag stops at 0, so the thumb
		// stays inside the track.
		if (delta.y < 0f)
		{
			if (this.scrollThumb.y < (float)(-(float)(this.scrollView.height - this.scrollThumb.height)))
			{
				return;
			}
			this.scrollThumb.y += delta.y;
			if (this.scrollThumb.y < (float)(-(float)(this.scrollView.height - this.scrollThumb.height)))
			{
				this.scrollThumb.y = (float)(-(float)(this.scrollView.height - this.scrollThumb.height));
			}
		}
		if (delta.y > 0f)
		{
			if (this.scrollThumb.y >= 0f)
			{
				return;
			}
			this.scrollThumb.y += delta.y;
			if (this.scrollThumb.y > 0f)
			{
				this.scrollThumb.y = 0f;
			}
		}
		// Turns the clamped thumb offset back into a percent, so y = -150 with the sizes above
		// gives 0.5; x is kept as it is.
		Vector2 scrollPercent = this.scrollView.scrollPercent;
		scrollPercent.y = this.scrollThumb.y / -(this.scrollView.height - this.scrollThumb.height);
		this.scrollView.scrollTo(scrollPercent.x, scrollPercent.y, true);
	}
	/// <summary>
	/// Hooks are set only when a thumb exists; the momentum hook also needs the scroll view.
	/// </summary>
	public void showScrollThumb()
	{
		if (this.scrollThumb != null)
		{
			if (this.scrollView != null)
			{
				this.scrollView.scrollView.onMomentumMove = new UIScrollView.OnDragNotification(this.onScrollViewMomentumMove);
			}
			UIEventListener uIEventListener = UIEventListener.Get(this.scrollThumb.gameObject);
			uIEventListener.onDrag = new UIEventListener.VectorDelegate(this.onScrollThumbDrag);
		}
	}
	/// <summary>
	/// Only hides the sprite; any drag or momentum hooks set earlier stay in place.
	/// </summary>
	public void hideScrollThumb()
	{
		if (this.scrollThumb != null)
		{
			this.scrollThumb.hide();
		}
	}
}
