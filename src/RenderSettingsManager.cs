/*
 * Lazily created singleton that saves the fog, ambient light, halo and flare values of
 * RenderSettings and later writes them back. cacheRenderSettings and recoverRenderSettings are
 * meant to be called in pairs, and the m_cacheRenderSettings flag links the two calls.
 */
using UnityEngine;

public class RenderSettingsManager
{
	/** 缓存渲染设置 */
	private bool m_cacheRenderSettings;
	private bool m_fog;
	private Color m_fogColor;
	private FogMode m_fogMode;
	private float m_fogDensity;
	private float m_fogStartDistance;
	private float m_fogEndDistance;
	private Color m_ambientLight;
	private float m_haloStrength;
	private float m_flareStrength;
	private float m_flareFadeSpeed;
	private static RenderSettingsManager m_instance = null;
	public static RenderSettingsManager instance
	{
		get
		{
			if ( m_instance == null )
			{
				m_instance = new RenderSettingsManager();
			}
			return m_instance;
		}
	}
	/** 缓存渲染设置 */
	public void cacheRenderSettings()
	{
		// A second cache call before recover keeps the first snapshot, so nested changes still
		// restore the original values.
		if ( m_cacheRenderSettings )
		{
			return;
		}
		m_cacheRenderSettings = true;
		m_ambientLight = RenderSettings.ambientLight;
		m_flareFadeSpeed = RenderSettings.flareFadeSpeed;
		m_flareStrength = RenderSettings.flareStrength;
		m_fog = RenderSettings.fog;
		m_fogColor = RenderSettings.fogColor;
		m_fogDensity = RenderSettings.fogDensity;
		m_fogEndDistance = RenderSettings.fogEndDistance;
		m_fogMode = RenderSettings.fogMode;
		m_fogStartDistance = RenderSettings.fogStartDistance;
		m_haloStrength = RenderSettings.haloStrength;
	}
	/** 恢复渲染设置 */
	public void recoverRenderSettings()
	{
		if ( !m_cacheRenderSettings )
		{
			return;
		}
		// The flag is cleared so the next cache call takes a new snapshot, and a recover without a
		// snapshot does nothing.
		m_cacheRenderSettings = false;
		RenderSettings.ambientLight = m_ambientLight;
		RenderSettings.flareFadeSpeed = m_flareFadeSpeed;
		RenderSettings.flareStrength = m_flareStrength;
		RenderSettings.fog = m_fog;
		RenderSettings.fogColor = m_fogColor;
		RenderSettings.fogDensity = m_fogDensity;
		RenderSettings.fogEndDistance = m_fogEndDistance;
		RenderSettings.fogMode = m_fogMode;
		RenderSettings.fogStartDistance = m_fogStartDistance;
		RenderSettings.haloStrength = m_haloStrength;
	}
}
