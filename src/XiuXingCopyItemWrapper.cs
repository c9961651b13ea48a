/*
 * Toggle button for a cultivation copy entry, with an open-level label, a lock sprite and a set of
 * alternative icons. showIconAt shows exactly the icon at index and hides the rest. An index
 * outside the list, such as -1, hides them all. onDispose releases and nulls each child wrapper.
 */
using System.Collections.Generic;


public class XiuXingCopyItemWrapper : UIToggleButtonWrapper
{

	public UILabelWrapper openLevelLabel;
	public List<UIWrapper> icons = new List<UIWrapper>();
	public UISpriteWrapper lockIcon;

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
		UIWrapperHelper.instance.dispose(this.openLevelLabel, false, destroy, true);
		this.openLevelLabel = null;
		UIWrapperHelper.instance.dispose(this.icons, false, destroy, true);
		this.icons = null;
		UIWrapperHelper.instance.dispose(this.lockIcon, false, destroy, true);
		this.lockIcon = null;
	}


    public void showIconAt(int index)
    {
		int count = this.icons.Count;
        for (int i = 0; i < count; i++)
        {
            if (i == index)
            {
				this.icons[i].show();
            }
            else
            {
				this.icons[i].hide();
            }

        }
    }
}
