/*
 * Scrolls the main texture offset by m_vScroll per second, pulling elapsed time back by 100 once
 * it passes 100.
 */
using UnityEngine;

public class ObjectUvScroll : MonoBehaviour
{
	public Vector2 m_vScroll	= new Vector2();
	
	private float m_fTime		= 0.0f;

	// Update is called once per frame
	void Update ()
	{
		m_fTime += Time.deltaTime;

		gameObject.renderer.material.mainTextureOffset = m_vScroll * m_fTime;

		if (m_fTime > 100)
			m_fTime -= 100;
	}
}
