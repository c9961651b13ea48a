/*
 * Holds a gang entry view's back button and disposes it together with the view.
 */
using UnityEngine;

public class GangEntryView : UIWrapper
{
    public UIImageButtonWrapper backButton;

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        UIWrapperHelper.instance.dispose(backButton, false, destroy, true);
        backButton = null;
    }
}
