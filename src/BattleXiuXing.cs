/*
 * Holds two buttons and a wait label for a battle panel; on dispose it releases each through the
 * shared helper, then clears its reference.
 */
using UnityEngine;

public class BattleXiuXing:UIWrapper
{
	public UIButtonWrapper nextButton;
	public UIButtonWrapper selectButton;
	public UILabelWrapper waitLabel;

	protected override void onDispose(bool destroy)
	{
		base.onDispose (destroy);
		
		UIWrapperHelper.instance.dispose (nextButton, false, destroy, true);
		nextButton = null;
		UIWrapperHelper.instance.dispose (selectButton, false, destroy, true);
		selectButton = null;
		UIWrapperHelper.instance.dispose (waitLabel, false, destroy, true);
		waitLabel = null;
	}
}
