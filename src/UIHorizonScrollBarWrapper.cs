/*
 * Builds a horizontal scroll bar: it runs the base style setup, then sets the layout to Horizon.
 */
using UnityEngine;

/// <summary>
/// NGUI控件：横向滚动条包装
/// </summary>
[AddComponentMenu("TrueUI/UI/UIHorizonScrollBarWrapper")]
public class UIHorizonScrollBarWrapper : UIScrollBarWrapper
{
    protected override void onInitStyle()
    {
        base.onInitStyle();
        m_layout = UIWrapper.UILayout.Horizon;
    }
}
