// Project class (UI wrapper, written from its callers): the grid-laid item container of a scroll view.
using UnityEngine;

public class UIScrollItemGridWrapper : UIScrollItemContainerWrapper<UIGrid>
{
    protected override void onInit()
    {
        base.onInit();

        // Falls back to a UIGrid on this object, as UIItemGridWrapper does.
        if (this.container == null)
        {
            this.container = this.gameObject.GetComponent<UIGrid>();
        }
    }
}
