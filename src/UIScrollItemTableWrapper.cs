// Project class (UI wrapper, written from its callers): the table-laid item container of a scroll view.
using UnityEngine;

public class UIScrollItemTableWrapper : UIScrollItemContainerWrapper<UITable>
{
    protected override void onInit()
    {
        base.onInit();

        // Falls back to a UITable on this object, as UIItemTableWrapper does.
        if (this.container == null)
        {
            this.container = this.gameObject.GetComponent<UITable>();
        }
    }
}
