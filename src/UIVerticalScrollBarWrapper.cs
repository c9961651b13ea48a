/*
 * Scroll bar variant that sets the layout to vertical after the base style setup.
 */
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIVerticalScrollBarWrapper")]
public class UIVerticalScrollBarWrapper : UIScrollBarWrapper
{	
	public UIVerticalScrollBarWrapper()
	{
	}
	
	protected override void onInitStyle ()
	{
		base.onInitStyle ();
		
		m_layout = UILayout.Vertical;
	}
}
