/*
 * Builds a horizontal slider: it runs the base style setup, then sets the layout to Horizon.
 */
using UnityEngine;

/// <summary>
/// NGUI控件：水平的滑竿包装
/// </summary>
[AddComponentMenu("TrueUI/UI/UIHorizonSliderWrapper")]
public class UIHorizonSliderWrapper : UISliderWrapper
{
    protected override void onInitStyle()
    {
        base.onInitStyle();
        m_layout = UIWrapper.UILayout.Horizon;
    }
}
