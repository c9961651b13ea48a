/*
 * Gives a sprite wrapper a box collider on init, reusing one already on the object or adding one,
 * and turns on auto-resizing in that case; OnClick calls are passed to the one listener set
 * through setListener, if any.
 */
using UnityEngine;

public class UIClickableSpriteWrapper : UISpriteWrapper
{
	public BoxCollider boxCollider;
	private IUIClickableSpriteWrapperEventListener m_listener;

	protected override void OnInit()
	{
		base.OnInit ();
		
		if(boxCollider == null)
		{
			boxCollider = gameObject.GetComponent<BoxCollider>();
		
			if(boxCollider == null)
			{
				boxCollider = gameObject.AddComponent<BoxCollider>();
			}
			
			autoResizeBoxCollider = true;
		}
	}
	
	public void setListener(IUIClickableSpriteWrapperEventListener listener)
	{
		m_listener = listener;
	}
	
	private void OnClick()
	{
		if(m_listener != null)
		{
			m_listener.onUIClickableSpriteWrapperClick (this);
		}
	}
}
