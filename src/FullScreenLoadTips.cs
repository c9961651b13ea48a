/*
 * Loading-screen tip panel with a title, a background sprite and a content label.
 */
using UnityEngine;

/*
 * 全屏Loading提示组件，比如“动动你的食指...”
 * */

public class FullScreenLoadTips : UIWrapper
{
    public UIBackgroundLabelWrapper title;
    public UISpriteWrapper contentBackground;
    public UILabelWrapper contentLabel;
    public float bottomPadding;

	public FullScreenLoadTips()
	{
	}

    /*
     * 设置内容
     * 　content - 内容
     * */
	public void setContent(string content)
	{
        // Null or empty content hides the panel; setting text does not show it again here.
        if (string.IsNullOrEmpty(content))
        {
            hide();
        }
        else
        {
            contentLabel.text = content;
        }
	}
}
