/*
 * Progress bar variant that sets the layout to vertical after the base style setup.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIVerticalProgressBarWrapper")]
public class UIVerticalProgressBarWrapper : UIProgressBarWrapper
{
	public UIVerticalProgressBarWrapper()
	{
	}
	
	protected override void onInitStyle ()
	{
		base.onInitStyle ();
		
		m_layout = UILayout.Vertical;
	}
}
