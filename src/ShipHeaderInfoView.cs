/*
 * Holds wrapper references for a header display. On dispose it releases five of them through the
 * helper and clears each field; the two Vector2 arrays are plain data and are not released.
 */
using UnityEngine;

public class ShipHeaderInfoView : UIWrapper {

	public UIWrapper headContainer;
	public UISpriteWrapper foodIconSprite;
	public UILabelWrapper playerNameLabel;

	public Vector2[] foodIconsSize;
	public Vector2[] foodIconsOffset;

	public UIWrapper footContainer;
	public UIWrapper fightStateContainer;

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        UIWrapperHelper.instance.dispose(playerNameLabel, false, destroy);
        playerNameLabel = null;
        UIWrapperHelper.instance.dispose(foodIconSprite, false, destroy);
        foodIconSprite = null;
        UIWrapperHelper.instance.dispose(headContainer, false, destroy);
        headContainer = null;
        UIWrapperHelper.instance.dispose(fightStateContainer, false, destroy);
        fightStateContainer = null;
        UIWrapperHelper.instance.dispose(footContainer, false, destroy);
        footContainer = null;
    }
}
