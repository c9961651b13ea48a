/*
 * Holds optional values for Unity's global RenderSettings fog, ambient light, halo and flare
 * settings, each wrapped in a CacheProperty so only cached fields take effect. Values come from
 * serialized or other render data, or from a snapshot of the live RenderSettings taken for exactly
 * the fields another data set caches. applyToDefaultRenderSettings writes only cached fields.
 * Applying a snapshot taken before another set therefore restores exactly the settings that set
 * changed.
 */
using UnityEngine;

public class RenderData
{
    public CacheProperty<bool> fog = new CacheProperty<bool>();
    public CacheProperty<Color> fogColor = new CacheProperty<Color>();
    public CacheProperty<FogMode> fogMode = new CacheProperty<FogMode>();
    public CacheProperty<float> fogDensity = new CacheProperty<float>();
    public CacheProperty<float> fogStartDistance = new CacheProperty<float>();
    public CacheProperty<float> fogEndDistance = new CacheProperty<float>();
    public CacheProperty<Color> ambientLight = new CacheProperty<Color>();
    public CacheProperty<float> haloStrength = new CacheProperty<float>();
    public CacheProperty<float> flareStrength = new CacheProperty<float>();
    public CacheProperty<float> flareFadeSpeed = new CacheProperty<float>();

    /// <summary>
    /// Clears before copying, so no value from an earlier copy survives unless cacheFrom brings it
    /// in from vData.
    /// </summary>
    public void copyFrom(SerializedRenderData vData)
    {
        clear();
        fog.cacheFrom(vData.fog);
        fogColor.cacheFrom(vData.fogColor);
        fogMode.cacheFrom(vData.fogMode);
		fogDensity.cacheFrom(vData.fogDensity);
        fogStartDistance.cacheFrom(vData.fogStartDistance);
        fogEndDistance.cacheFrom(vData.fogEndDistance);
        ambientLight.cacheFrom(vData.ambientLight);
        haloStrength.cacheFrom(vData.haloStrength);
        flareStrength.cacheFrom(vData.flareStrength);
        flareFadeSpeed.cacheFrom(vData.flareFadeSpeed);
    }

    /// <summary>
    /// Same field-by-field copy from another RenderData, also preceded by clear.
    /// </summary>
    public void copyFrom(RenderData vData)
    {
        clear();
        fog.cacheFrom(vData.fog);
        fogColor.cacheFrom(vData.fogColor);
        fogMode.cacheFrom(vData.fogMode);
        fogDensity.cacheFrom(vData.fogDensity);
        fogStartDistance.cacheFrom(vData.fogStartDistance);
        fogEndDistance.cacheFrom(vData.fogEndDistance);
        ambientLight.cacheFrom(vData.ambientLight);
        haloStrength.cacheFrom(vData.haloStrength);
        flareStrength.cacheFrom(vData.flareStrength);
        flareFadeSpeed.cacheFrom(vData.flareFadeSpeed);
    }

    /// <summary>
    /// Uses vData only to choose fields. For each field vData caches, the current RenderSettings
    /// value is cached here, and all other fields stay cleared. Example: if vData caches only
    /// fogColor and fogDensity, this object ends up with the scene's current fog color and density
    /// and nothing else.
    /// </summary>
    public void cacheFromDefaultRenderSettingsBy(SerializedRenderData vData)
    {
        clear();
        if (vData.fog.isPropertyCached())
        {
            fog.setProperty(UnityEngine.RenderSettings.fog);
        }
        if (vData.fogColor.isPropertyCached())
        {
            fogColor.setProperty(UnityEngine.RenderSettings.fogColor);
        }
        if (vData.fogMode.isPropertyCached())
        {
            fogMode.setProperty(UnityEngine.RenderSettings.fogMode);
        }
        if (vData.fogDensity.isPropertyCached())
        {
            fogDensity.setProperty(UnityEngine.RenderSettings.fogDensity);
        }
        if (vData.fogStartDistance.isPropertyCached())
        {
            fogStartDistance.setProperty(UnityEngine.RenderSettings.fogStartDistance);
        }
        if (vData.fogEndDistance.isPropertyCached())
        {
            fogEndDistance.setProperty(UnityEngine.RenderSettings.fogEndDistance);
        }
        if (vData.ambientLight.isPropertyCached())
        {
            ambientLight.setProperty(UnityEngine.RenderSettings.ambientLight);
        }
        if (vData.haloStrength.isPropertyCached())
        {
            haloStrength.setProperty(UnityEngine.RenderSettings.haloStrength);
        }
        if (vData.flareStrength.isPropertyCached())
        {
            flareStrength.setProperty(UnityEngine.RenderSettings.flareStrength);
        }
        if (vData.flareFadeSpeed.isPropertyCached())
        {
            flareFadeSpeed.setProperty(UnityEngine.RenderSettings.flareFadeSpeed);
        }
    }

    /// <summary>
    /// Uncached fields leave the matching RenderSettings value untouched, so a set that caches only
    /// fog color changes nothing else in the scene.
    /// </summary>
    public void applyToDefaultRenderSettings()
    {
        if (fog.isPropertyCached())
        {
            UnityEngine.RenderSettings.fog = fog.getProperty();
        }
        if (fogColor.isPropertyCached())
        {
            UnityEngine.RenderSettings.fogColor = fogColor.getProperty();
        }
        if (fogMode.isPropertyCached())
        {
            UnityEngine.RenderSettings.fogMode = fogMode.getProperty();
        }
        if (fogDensity.isPropertyCached())
        {
            UnityEngine.RenderSettings.fogDensity = fogDensity.getProperty();
        }
        if (fogStartDistance.isPropertyCached())
        {
            UnityEngine.RenderSettings.fogStartDistance = fogStartDistance.getProperty();
        }
        if (fogEndDistance.isPropertyCached())
        {
            UnityEngine.RenderSettings.fogEndDistance = fogEndDistance.getProperty();
        }
        if (ambientLight.isPropertyCached())
        {
            UnityEngine.RenderSettings.ambientLight = ambientLight.getProperty();
        }
        if (haloStrength.isPropertyCached())
        {
            UnityEngine.RenderSettings.haloStrength = haloStrength.getProperty();
        }
        if (flareStrength.isPropertyCached())
        {
            UnityEngine.RenderSettings.flareStrength = flareStrength.getProperty();
        }
        if (flareFadeSpeed.isPropertyCached())
        {
            UnityEngine.RenderSettings.flareFadeSpeed = flareFadeSpeed.getProperty();
        }
    }
    
    /// <summary>
    /// Marks every field as uncached. Because it is virtual and called at the start of both copy
    /// methods and the snapshot method, an override runs there as well.
    /// </summary>
    public virtual void clear()
    {
        fog.clearProperty();
        fogColor.clearProperty();
        fogMode.clearProperty();
        fogDensity.clearProperty();
        fogStartDistance.clearProperty();
        fogEndDistance.clearProperty();
        ambientLight.clearProperty();
        haloStrength.clearProperty();
        flareStrength.clearProperty();
        flareFadeSpeed.clearProperty();
    }
}
