/*
 * Holds the inspector-bound widgets of the result window and three parallel lists of award slots
 * that XiuXingResultMediator fills at runtime. onDispose empties those lists and then disposes
 * each bound widget through UIWrapperHelper before nulling its field.
 */
using UnityEngine;
using System.Collections.Generic;

public class XiuXingResultView : UIWindowWrapper
{
	/// <summary>
	/// Target slot count; createAwards adds grid items until awardItems reaches it.
	/// </summary>
	public int maxItemNums;
	public UIWrapper contentContainer;
	public UIWrapper awardsContainer;
	public UIItemGridWrapper awardsGrid;
	public UIButtonWrapper fightAgainButton;
	public UIButtonWrapper exitButton;
	public UISpriteWrapper titleWinImage;
	public UISpriteWrapper titleWinBackground;
	public UISpriteWrapper titleLoseImage;
	public UISpriteWrapper titleLoseBackground;
	public UIWrapper petLoseZiCon;
	/// <summary>
	/// When above zero, the mediator plays this tween queue on a win or a loss instead of showing
	/// the content directly.
	/// </summary>
	public int winTweenShowID;
	public int loseTweenShowID;


	/// <summary>
	/// Index i in all three lists belongs to the same grid item. They are hidden from the inspector
	/// because the mediator fills them.
	/// </summary>
	[HideInInspector]
	public List<UIHookWrapper> awardItems = new List<UIHookWrapper>();
	[HideInInspector]
	public List<UILabelWrapper> awardItemLabels = new List<UILabelWrapper>();
	[HideInInspector]
	public List<UIEventListener> awardItemListeners = new List<UIEventListener>();
	
	public XiuXingResultView()
	{
	}

	protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

		// The lists are only emptied here. Their items belong to awardsGrid, which is disposed
		// below with the same destroy flag.
		this.awardItems.Clear();
		this.awardItemLabels.Clear();
		this.awardItemListeners.Clear();

		UIWrapperHelper.instance.dispose(this.petLoseZiCon, false, destroy, true);
		this.petLoseZiCon = null;
		UIWrapperHelper.instance.dispose(this.awardsGrid, false, destroy, true);
		this.awardsGrid = null;
		UIWrapperHelper.instance.dispose(this.awardsContainer, false, destroy, true);
		this.awardsContainer = null;
		UIWrapperHelper.instance.dispose(this.fightAgainButton, false, destroy, true);
		this.fightAgainButton = null;
		UIWrapperHelper.instance.dispose(this.exitButton, false, destroy, true);
		this.exitButton = null;
		UIWrapperHelper.instance.dispose(this.titleWinImage, false, destroy, true);
		this.titleWinImage = null;
		UIWrapperHelper.instance.dispose(this.titleWinBackground, false, destroy, true);
		this.titleWinBackground = null;
		UIWrapperHelper.instance.dispose(this.titleLoseImage, false, destroy, true);
		this.titleLoseImage = null;
		UIWrapperHelper.instance.dispose(this.titleLoseBackground, false, destroy, true);
		this.titleLoseBackground = null;
		UIWrapperHelper.instance.dispose(this.contentContainer, false, destroy, true);
		this.contentContainer = null;
    }
}
