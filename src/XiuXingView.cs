/*
 * Holds the inspector-bound widgets of a window with three pages: a copy list, a difficulty page
 * and a parts page. It also holds tween queue IDs and a list of drop hooks. Its only logic is
 * onDispose. That method runs the base disposal, then releases the widget fields it names through
 * UIWrapperHelper with the caller's destroy flag, nulling each field right after.
 */
using UnityEngine;
using System.Collections.Generic;

public class XiuXingView : UIWindowWrapper
{
	public UIImageButtonWrapper closeButton;
	// 副本list页面
	public UIWrapper copyContainer;
	public UIScrollViewWrapper copyScrollView;
	public UIScrollItemGridWrapper copyScrollGrid;
	public UIButtonWrapperGroup copyItemGroup;
	public UIButtonWrapper copyAwardButton;
	// 难度选择页面
	public UIWrapper diffContainer;
	public UIToggleButtonWrapperGroup diffItemGroup;
	public UIImageButtonWrapper m_btnTeam;
	public UIImageButtonWrapper diffEnterButton;
	public UIImageButtonWrapper diffCloseButton;
	public UIWrapper diffDropContainer;
	/// <summary>
	/// A plain spacing number, not a widget, so onDispose has nothing to release for it.
	/// </summary>
	public int diffDropGap;
	public UISpriteWrapper diffCostIcon;
	public UILabelWrapper diffCostLabel;
	public UIWrapper diffCostNotEnoughContainer;
	public UIWrapper diffMultiCostContainer;
	public UISpriteWrapper diffMultiCostIcon;
	public UILabelWrapper diffMultiCostLabel;
	// 挑战部位选择页面
	public UIWrapper partsContainer;
	public UIButtonWrapperGroup partsItemGroup;
	public UIImageButtonWrapper partsCloseButton;
	public UIWrapper partsFreeReviveContainer;
	public UILabelWrapper partsFreeReviveNumLabel;
	public UILabelWrapper partsFreeFightNumLabel;
	public UISpriteWrapper partsCostIcon;
	public UILabelWrapper partsCostNumLabel;
	public UIButtonWrapper partsTipsButton;
	public UILabelWrapper partDiffLabel;
	public UIWrapper partsMultiCostContainer;
	public UISpriteWrapper partsMultiCostIcon;
	public UILabelWrapper partsMultiCostNumLabel;

	public UIWrapper diffMultiContainer;
	public UIImageButtonWrapper diffMultiPlusButton;
	public UIImageButtonWrapper diffMultiMinusButton;
	public UILabelWrapper diffMultiLabel;
	public UILabelWrapper diffMultiCondLabel;

	/// <summary>
	/// Tween queue IDs set in the inspector. As plain ints they are left as they are by onDispose.
	/// </summary>
	public int copyListTweenShowID;
	public int difficultyTweenShowID;
	public int difficultyTweenHideID;
	public int copyPartsTweenShowID;
	public int copyPartsTweenHideID;
	

	/// <summary>
	/// The only collection field here. onDispose hands it to the generic dispose overload and then
	/// sets it to null, so it cannot be used after disposal.
	/// </summary>
	public List<UIHookWrapper> diffDropList = new List<UIHookWrapper>();
	
	public XiuXingView()
	{}

	protected override void onDispose(bool destroy)
	{
		// Base disposal runs before any field is released, in the same order as XiuXingResultView.
		base.onDispose(destroy);
		// Every release uses the same arguments: false, the caller's destroy flag, then true. Only
		// destroy changes from call to call.
		UIWrapperHelper.instance.dispose(this.closeButton, false, destroy, true);
		// Nulling straight after each dispose leaves the view with no reference to a released
		// widget.
		this.closeButton = null;
		UIWrapperHelper.instance.dispose(this.copyContainer, false, destroy, true);
		this.copyContainer = null;
		UIWrapperHelper.instance.dispose(this.copyScrollView, false, destroy, true);
		this.copyScrollView = null;
		UIWrapperHelper.instance.dispose(this.copyScrollGrid, false, destroy, true);
		this.copyScrollGrid = null;
		UIWrapperHelper.instance.dispose(this.copyItemGroup, false, destroy, true);
		this.copyItemGroup = null;
		UIWrapperHelper.instance.dispose(this.copyAwardButton, false, destroy, true);
		this.copyAwardButton = null;
		UIWrapperHelper.instance.dispose(this.diffContainer, false, destroy, true);
		this.diffContainer = null;
		UIWrapperHelper.instance.dispose(this.diffItemGroup, false, destroy, true);
		this.diffItemGroup = null;
		UIWrapperHelper.instance.dispose(this.diffEnterButton, false, destroy, true);
		this.diffEnterButton = null;
		UIWrapperHelper.instance.dispose(this.diffCloseButton, false, destroy, true);
		this.diffCloseButton = null;
		UIWrapperHelper.instance.dispose(this.diffDropContainer, false, destroy, true);
		this.diffDropContainer = null;
		// The generic overload is given the whole hook list rather than one widget.
		UIWrapperHelper.instance.dispose<UIHookWrapper>(this.diffDropList, false, destroy, true);
		this.diffDropList = null;
		UIWrapperHelper.instance.dispose(this.diffCostIcon, false, destroy, true);
		this.diffCostIcon = null;
		UIWrapperHelper.instance.dispose(this.diffCostLabel, false, destroy, true);
		this.diffCostLabel = null;
		UIWrapperHelper.instance.dispose(this.diffCostNotEnoughContainer, false, destroy, true);
		this.diffCostNotEnoughContainer = null;
		UIWrapperHelper.instance.dispose(this.diffMultiCostIcon, false, destroy, true);
		this.diffMultiCostIcon = null;
		UIWrapperHelper.instance.dispose(this.diffMultiCostLabel, false, destroy, true);
		this.diffMultiCostLabel = null;
		UIWrapperHelper.instance.dispose(this.diffMultiCostContainer, false, destroy, true);
		this.diffMultiCostContainer = null;
		// Parts-page widgets follow; the free-revive container is released after its labels.
		UIWrapperHelper.instance.dispose(this.partsContainer, false, destroy, true);
		this.partsContainer = null;
		UIWrapperHelper.instance.dispose(this.partsItemGroup, false, destroy, true);
		this.partsItemGroup = null;
		UIWrapperHelper.instance.dispose(this.partsCloseButton, false, destroy, true);
		this.partsCloseButton = null;
		UIWrapperHelper.instance.dispose(this.partsFreeReviveNumLabel, false, destroy, true);
		this.partsFreeReviveNumLabel = null;
		UIWrapperHelper.instance.dispose(this.partsFreeFightNumLabel, false, destroy, true);
		this.partsFreeFightNumLabel = null;
		UIWrapperHelper.instance.dispose(this.partsCostIcon, false, destroy, true);
		this.partsCostIcon = null;
		UIWrapperHelper.instance.dispose(this.partsCostNumLabel, false, destroy, true);
		this.partsCostNumLabel = null;
		UIWrapperHelper.instance.dispose(this.partsTipsButton, false, destroy, true);
		this.partsTipsButton = null;
		UIWrapperHelper.instance.dispose(this.partDiffLabel, false, destroy, true);
		this.partDiffLabel = null;
		UIWrapperHelper.instance.dispose(this.partsMultiCostIcon, false, destroy, true);
		this.partsMultiCostIcon = null;
		UIWrapperHelper.instance.dispose(this.partsMultiCostNumLabel, false, destroy, true);
		this.partsMultiCostNumLabel = null;
		// The multi-cost containers for both pages are released after their icons and labels.
		UIWrapperHelper.instance.dispose(this.partsMultiCostContainer, false, destroy, true);
		this.partsMultiCostContainer = null;
		UIWrapperHelper.instance.dispose(this.partsFreeReviveContainer, false, destroy, true);
		this.partsFreeReviveContainer = null;
		UIWrapperHelper.instance.dispose(this.diffMultiPlusButton, false, destroy, true);
		this.diffMultiPlusButton = null;
		UIWrapperHelper.instance.dispose(this.diffMultiMinusButton, false, destroy, true);
		this.diffMultiMinusButton = null;
		UIWrapperHelper.instance.dispose(this.diffMultiLabel, false, destroy, true);
		this.diffMultiLabel = null;
		UIWrapperHelper.instance.dispose(this.diffMultiCondLabel, false, destroy, true);
		this.diffMultiCondLabel = null;
		// The multiplier container comes last, after its buttons and labels.
		UIWrapperHelper.instance.dispose(this.diffMultiContainer, false, destroy, true);
		this.diffMultiContainer = null;
	}
}
