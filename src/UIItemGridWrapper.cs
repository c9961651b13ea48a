/*
 * Item container laid out by UIGrid, taking the UIGrid on its own GameObject when none is
 * assigned.
 */
using UnityEngine;

public class UIItemGridWrapper : UIItemContainerWrapper<UIGrid>
{
    protected override void onInit()
    {
        base.onInit();

        if (this.container == null)
        {
            this.container = this.gameObject.GetComponent<UIGrid>();
        }
    }
}
