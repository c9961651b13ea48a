/*
 * Holds the widgets of one member figure on the team loading screen, and on dispose releases them
 * and clears their references.
 */
using UnityEngine;

public class MemberLoadView : UIParamWrapper
{
	public UISpriteWrapper icon;
	public UILabelWrapper lvLabel;
	public UILabelWrapper nameLabel;
	public UIProgressBarWrapper progressBar;
	public TweenNumber progressTween;

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);

		UIWrapperHelper.instance.dispose(icon, false, destroy);
		icon = null;

		UIWrapperHelper.instance.dispose(lvLabel, false, destroy);
		lvLabel = null;

		UIWrapperHelper.instance.dispose(nameLabel, false, destroy);
		nameLabel = null;

		UIWrapperHelper.instance.dispose(progressBar, false, destroy);
		progressBar = null;

		// The tween is only dereferenced here, not disposed.
		progressTween = null;
	}
}
