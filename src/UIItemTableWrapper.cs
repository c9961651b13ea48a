/*
 * Item container laid out by UITable, taking the UITable on its own GameObject when none is
 * assigned.
 */
using UnityEngine;

public class UIItemTableWrapper : UIItemContainerWrapper<UITable>
{
    protected override void onInit()
    {
        base.onInit();

        if (this.container == null)
        {
            this.container = this.gameObject.GetComponent<UITable>();
        }
    }
}
