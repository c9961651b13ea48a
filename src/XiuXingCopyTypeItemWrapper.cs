/*
 * Button for a copy type entry, with a lock sprite and alternative icons. showIconAt makes only
 * the icon at index visible and hides every other one, so an out-of-range index such as -1 leaves
 * all icons hidden. onDispose releases and nulls both children.
 */
using System.Collections.Generic;
using UnityEngine;


public class XiuXingCopyTypeItemWrapper : UIButtonWrapper
{
	public List<UIWrapper> icons = new List<UIWrapper>();
	public UISpriteWrapper lockIcon;

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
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
