/*
 * Holds the two PkHeadWrapper panels of a PvP battle, one per side, and disposes both together
 * with the view.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
public class PvPBattleUIView : UIWrapper
{   
    public PkHeadWrapper		P1Info;
    public PkHeadWrapper		P2Info;

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        UIWrapperHelper.instance.dispose(P1Info, false, destroy, true);
        P1Info = null;
        UIWrapperHelper.instance.dispose(P2Info, false, destroy, true);
        P2Info = null;
    }
}
}
