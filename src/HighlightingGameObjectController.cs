/*
 * Keeps a constant highlight of m_cHightLightColor on this object through the HighlightingSystem
 * Highlighter, adding that component if absent. Update reapplies the color only when it differs
 * from the last applied one. OnEnable reapplies it so a re-enabled object gets its highlight back.
 */
using UnityEngine;
using System;
using HighlightingSystem;

public class HighlightingGameObjectController : MonoBehaviour 
{
	public Color m_cHightLightColor = Color.red;
	
	
	/// <summary>
	/// Last color sent to the Highlighter; compared each frame to detect changes.
	/// </summary>
	private Color m_oldColor;
	protected Highlighter ho = null;
	private bool bInit = false;
	void Awake()
	{
		Init();
	}

	void OnEnable()
	{
		Reactive();
	}

	private void Init()
	{
		if( bInit )
			return;
		bInit = true;
		ho = gameObject.GetComponent<Highlighter>();
		if( null == ho)
		{
			ho = gameObject.AddComponent<Highlighter>();
		}
		else
		{
			ho.enabled = true;
		}
		ho.ConstantOnImmediate( m_cHightLightColor );
		m_oldColor = m_cHightLightColor;
	}


	void Update()
	{
		if( !bInit )
			Init();
		if(!m_oldColor.Equals( m_cHightLightColor))
		{
			ho.ConstantOnImmediate( m_cHightLightColor );
			m_oldColor = m_cHightLightColor;
		}
	}

	public void Reactive()
	{
		if( null != ho )
			ho.ConstantOnImmediate( m_cHightLightColor );
	}
}
