/*
 * Holds a reference to an owning UIDrawingPointWrapper; dispose clears it once, and later calls
 * return early because of m_disposed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIDrawingDetailPointWrapper : MonoBehaviour, IDispose
{
	[SerializeField] UIDrawingPointWrapper m_owner;
	
	private bool m_disposed = false;
	
	void OnDestroy()
	{

	}
	
	public void setOwner(UIDrawingPointWrapper owner)
	{
		m_owner = owner;
	}

	public UIDrawingPointWrapper getOwner()
	{
		return m_owner;
	}

	/*******************IDispose*******************/
	public void dispose(bool destroy)
	{
		if(m_disposed)
		{
			return;
		}
		
		m_disposed = true;
		
		m_owner = null;
	}
}
