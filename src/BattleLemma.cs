/*
 * Lays out and tints a lemma badge made of a description label over a background sprite. resort
 * sizes the background to the label's width plus padding and places the label inside it.
 * activeLemma and deactiveLemma switch between the normal colours and a grey look.
 */
using UnityEngine;

using CyviDor;

public class BattleLemma : UIParamWrapper
{
	public int paddingLeft;
	public int paddingRight;
	public int paddingHorizon;
	public UILabelWrapper descLabel;
	public UISpriteWrapper backgroundSprite;
	public UISpriteWrapper iconBg;
	public UISpriteWrapper icon;
	public Color32 descOriginalColor = Color.white;

	protected override void onInitWrapper()
	{
		base.onInitWrapper();
	}

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
		UIWrapperHelper.instance.dispose(descLabel, false, destroy);
		descLabel = null;
		UIWrapperHelper.instance.dispose(backgroundSprite, false, destroy);
		backgroundSprite = null;
		UIWrapperHelper.instance.dispose(iconBg, false, destroy);
		iconBg = null;
		UIWrapperHelper.instance.dispose(icon, false, destroy);
		icon = null;
	}

	/// <summary>
	/// Width and height come from the child sprites and the setters ignore assignments, so width
	/// changes only through resort and height follows the icon background.
	/// </summary>
	public override int width
	{
		get{ return backgroundSprite.width; }
		set { }
	}

	public override int height
	{
		get{ return iconBg.height; }
		set { }
	}

	public void resort(bool bCenter)
	{
		if (bCenter) {
			// Centred mode uses the same padding on both sides, e.g. paddingHorizon 10 and a label
			// 80 wide give a background 100 wide with the label at x 10.
			backgroundSprite.width = paddingHorizon + descLabel.width + paddingHorizon;
			descLabel.x = paddingHorizon;
		} else {
			backgroundSprite.width = paddingLeft + descLabel.width + paddingRight;
			descLabel.x = paddingLeft;
		}
	}

	public void activeLemma()
	{
		UIUtility.recoverColorUISprite(backgroundSprite);
		// Restores the colour that deactiveLemma replaced with grey.
		descLabel.color = descOriginalColor;
	}

	public void deactiveLemma()
	{
		UIUtility.grayColorUISprite(backgroundSprite);
		descLabel.color = Color.grey;
	}
}
