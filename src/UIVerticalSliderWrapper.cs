/*
 * Slider variant that sets the layout to vertical after the base style setup.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIVerticalSliderWrapper")]
public class UIVerticalSliderWrapper : UISliderWrapper
{
	public UIVerticalSliderWrapper()
	{
	}
	
	protected override void onInitStyle ()
	{
		base.onInitStyle ();
		
		m_layout = UILayout.Vertical;
	}
}
