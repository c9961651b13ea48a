/*
 * Builds a horizontal progress bar: it runs the base style setup, then forces the layout to
 * Horizon.
 */
using UnityEngine;

/// <summary>
/// NGUI控件：横向的进度条包装
/// </summary>
[AddComponentMenu("TrueUI/UI/UIHorizonProgressBarWrapper")]
public class UIHorizonProgressBarWrapper : UIProgressBarWrapper
{
    protected override void onInitStyle()
    {
        base.onInitStyle();
        m_layout = UIWrapper.UILayout.Horizon;
    }
}
