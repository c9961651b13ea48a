/*
 * Extends RenderData with target values and per-property timing for runtime changes to fog,
 * ambient light, halo and flare settings. copyFrom fills the inherited values from one RenderData,
 * then takes the _To targets, durations, delays and easing methods from a SerializedRenderData.
 * clear resets all of these. The is…Cached checks report whether both ends of a property pair have
 * been cached, so a caller can tell which properties have a start and a target.
 */
using UnityEngine;

public class DynamicRenderData : RenderData
{
    /// <summary>
    /// 运行时控制强度
    /// </summary>
    public CacheProperty<bool> fog_To = new CacheProperty<bool>();
    /// <summary>
    /// Each _To property pairs with the inherited field of the same name without the suffix. fog_To
    /// and fogMode_To have no matching duration, delay or method fields.
    /// </summary>
    public CacheProperty<Color> fogColor_To = new CacheProperty<Color>();
    public CacheProperty<FogMode> fogMode_To = new CacheProperty<FogMode>();
    public CacheProperty<float> fogDensity_To = new CacheProperty<float>();
    public CacheProperty<float> fogStartDistance_To = new CacheProperty<float>();
    public CacheProperty<float> fogEndDistance_To = new CacheProperty<float>();
    public CacheProperty<Color> ambientLight_To = new CacheProperty<Color>();
    public CacheProperty<float> haloStrength_To = new CacheProperty<float>();
    public CacheProperty<float> flareStrength_To = new CacheProperty<float>();
    public CacheProperty<float> flareFadeSpeed_To = new CacheProperty<float>();

    /// <summary>
    /// 运行时持续时间
    /// </summary>
    public float fogColorDuration;
    /// <summary>
    /// Durations, and the delays and methods below, exist for eight properties only. copyFrom
    /// copies them from the same-named SerializedRenderData fields, and clear zeroes them.
    /// </summary>
    public float fogDensityDuration;
    public float fogStartDistanceDuration;
    public float fogEndDistanceDuration;
    public float ambientLightDuration;
    public float haloStrengthDuration;
    public float flareStrengthDuration;
    public float flareFadeSpeedDuration;

    /// <summary>
    /// 运行时延迟时间
    /// </summary>
    public float fogColorDelay;
    /// <summary>
    /// Delay per property, taken from vTo in copyFrom and reset to 0.0 by clear.
    /// </summary>
    public float fogDensityDelay;
    public float fogStartDistanceDelay;
    public float fogEndDistanceDelay;
    public float ambientLightDelay;
    public float haloStrengthDelay;
    public float flareStrengthDelay;
    public float flareFadeSpeedDelay;

    /// <summary>
    /// 运行时缓动方式
    /// </summary>
    public UITweener.Method fogColorMethod;
    /// <summary>
    /// UITweener easing per property. clear resets each one to Linear.
    /// </summary>
    public UITweener.Method fogDensityMethod;
    public UITweener.Method fogStartDistanceMethod;
    public UITweener.Method fogEndDistanceMethod;
    public UITweener.Method ambientLightMethod;
    public UITweener.Method haloStrengthMethod;
    public UITweener.Method flareStrengthMethod;
    public UITweener.Method flareFadeSpeedMethod;

    /// <summary>
    /// 获取Fog是否可用，既运行念起经过缓存
    /// </summary>
    public bool isFogColorCached(){
        return fog.isPropertyCached() && fog_To.isPropertyCached();
    }
    
    public bool isFogDensityCached(){
        // Each check needs both the inherited start value and its _To target to be cached. If
        // either side is missing, the result is false.
        return fogDensity.isPropertyCached() && fogDensity_To.isPropertyCached();
    }

    public bool isFogStartDistanceCached(){
        return fogStartDistance.isPropertyCached() && fogStartDistance_To.isPropertyCached();
    }

    public bool isFogEndDistanceCached(){
        return fogEndDistance.isPropertyCached() && fogEndDistance_To.isPropertyCached();
    }

    public bool isAmbientLightCached(){
        return ambientLight.isPropertyCached() && ambientLight_To.isPropertyCached();
    }

    public bool isHaloStrengthrCached(){
        return haloStrength.isPropertyCached() && haloStrength_To.isPropertyCached();
    }

    public bool isFlareStrengthCached(){
        return flareStrength.isPropertyCached() && flareStrength_To.isPropertyCached();
    }

    public bool isFlareFadeSpeedCached(){
        return flareFadeSpeed.isPropertyCached() && flareFadeSpeed_To.isPropertyCached();
    }

    public void copyFrom(RenderData vFrom, SerializedRenderData vTo)
    {
        // The inherited copyFrom loads the start values from vFrom before the targets are cached,
        // so one call fills both sides of each pair.
        copyFrom(vFrom);
        fog_To.cacheFrom(vTo.fog);
        fogColor_To.cacheFrom(vTo.fogColor);
        fogMode_To.cacheFrom(vTo.fogMode);
        fogDensity_To.cacheFrom(vTo.fogDensity);
        fogStartDistance_To.cacheFrom(vTo.fogStartDistance);
        fogEndDistance_To.cacheFrom(vTo.fogEndDistance);
        ambientLight_To.cacheFrom(vTo.ambientLight);
        haloStrength_To.cacheFrom(vTo.haloStrength);
        flareStrength_To.cacheFrom(vTo.flareStrength);
        flareFadeSpeed_To.cacheFrom(vTo.flareFadeSpeed);

        // The timings are plain copies from vTo; vFrom contributes none of them.
        fogColorDuration = vTo.fogColorDuration;
        fogDensityDuration = vTo.fogDensityDuration;
        fogStartDistanceDuration = vTo.fogStartDistanceDuration;
        fogEndDistanceDuration = vTo.fogEndDistanceDuration;
        ambientLightDuration = vTo.ambientLightDuration;
        haloStrengthDuration = vTo.haloStrengthDuration;
        flareStrengthDuration = vTo.flareStrengthDuration;
        flareFadeSpeedDuration = vTo.flareFadeSpeedDuration;

        fogColorDelay = vTo.fogColorDelay;
        fogDensityDelay = vTo.fogDensityDelay;
        fogStartDistanceDelay = vTo.fogStartDistanceDelay;
        fogEndDistanceDelay = vTo.fogEndDistanceDelay;
        ambientLightDelay = vTo.ambientLightDelay;
        haloStrengthDelay = vTo.haloStrengthDelay;
        flareStrengthDelay = vTo.flareStrengthDelay;
        flareFadeSpeedDelay = vTo.flareFadeSpeedDelay;

        fogColorMethod = vTo.fogColorMethod;
        fogDensityMethod = vTo.fogDensityMethod;
        fogStartDistanceMethod = vTo.fogStartDistanceMethod;
        fogEndDistanceMethod = vTo.fogEndDistanceMethod;
        ambientLightMethod = vTo.ambientLightMethod;
        haloStrengthMethod = vTo.haloStrengthMethod;
        flareStrengthMethod = vTo.flareStrengthMethod;
        flareFadeSpeedMethod = vTo.flareFadeSpeedMethod;
    }

    /// <summary>
    /// 清楚数据
    /// </summary>
    public override void clear()
    {
        // Clears the base data first, then every _To target, then sets each timing back to 0 and
        // each method to Linear.
        base.clear();

        fog_To.clearProperty();
        fogColor_To.clearProperty();
        fogMode_To.clearProperty();
        fogDensity_To.clearProperty();
        fogStartDistance_To.clearProperty();
        fogEndDistance_To.clearProperty();
        ambientLight_To.clearProperty();
        haloStrength_To.clearProperty();
        flareStrength_To.clearProperty();
        flareFadeSpeed_To.clearProperty();

        fogColorDuration = 0.0f;
        fogDensityDuration = 0.0f;
        fogStartDistanceDuration = 0.0f;
        fogEndDistanceDuration = 0.0f;
        ambientLightDuration = 0.0f;
        haloStrengthDuration = 0.0f;
        flareStrengthDuration = 0.0f;
        flareFadeSpeedDuration = 0.0f;

        fogColorDelay = 0.0f;
        fogDensityDelay = 0.0f;
        fogStartDistanceDelay = 0.0f;
        fogEndDistanceDelay = 0.0f;
        ambientLightDelay = 0.0f;
        haloStrengthDelay = 0.0f;
        flareStrengthDelay = 0.0f;
        flareFadeSpeedDelay = 0.0f;

        fogColorMethod = UITweener.Method.Linear;
        fogDensityMethod = UITweener.Method.Linear;
        fogStartDistanceMethod = UITweener.Method.Linear;
        fogEndDistanceMethod = UITweener.Method.Linear;
        ambientLightMethod = UITweener.Method.Linear;
        haloStrengthMethod = UITweener.Method.Linear;
        flareStrengthMethod = UITweener.Method.Linear;
        flareFadeSpeedMethod = UITweener.Method.Linear;
    }
}
