/*
 * Holds the widget references of the revive window for `ReviveMediator` to read and drive, and
 * releases all of them when the window is disposed.
 */
using UnityEngine;

public class ReviveView : UIWindowWrapper
{

    public UIToggleButtonWrapperGroup attrGroup;

    public UIImageButtonWrapper returnButton;

    public UIButtonWrapper reviveButton;
    public UISpriteWrapper reviveCostIcon;
    public UILabelWrapper reviveCostLabel;

    public UILabelWrapper freeTimesLabel;
    public UIButtonWrapper reviveFreeButton;

    /// <summary>
    /// After the base disposal, each widget is disposed with the same flags and its field is
    /// cleared, so the view keeps no reference to a disposed wrapper.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        UIWrapperHelper.instance.dispose(attrGroup, false, destroy, true);
        attrGroup = null;

        UIWrapperHelper.instance.dispose(returnButton, false, destroy, true);
        returnButton = null;
        
        UIWrapperHelper.instance.dispose(reviveButton, false, destroy, true);
        reviveButton = null;
        
        UIWrapperHelper.instance.dispose(reviveCostIcon, false, destroy, true);
        reviveCostIcon = null;

        UIWrapperHelper.instance.dispose(reviveCostLabel, false, destroy, true);
        reviveCostLabel = null;

        UIWrapperHelper.instance.dispose(freeTimesLabel, false, destroy, true);
        freeTimesLabel = null;        

        UIWrapperHelper.instance.dispose(reviveFreeButton, false, destroy, true);
        reviveFreeButton = null;
    }
}
