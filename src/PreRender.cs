/*
 * Calls m_onPreRender, if set, just before this object renders.
 */
using UnityEngine;

public class PreRender:MonoBehaviour
{
	
	public DelegateFunction m_onPreRender;
	void OnWillRenderObject()
	{
		if(m_onPreRender!=null)
			m_onPreRender();
	}
	
	
}
