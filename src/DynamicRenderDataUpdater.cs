/*
 * Moves Unity's global render settings from one state to another using a DynamicRenderData record.
 * Fog on/off and fog mode are written straight into RenderSettings. Each other setting is handed
 * to the base class's color or float updater together with its start value, target value,
 * duration, delay, method and a callback. Each callback writes the value it receives into one
 * RenderSettings field. The four fog settings are registered only when fog ends up enabled.
 * Ambient light, halo and flare settings are registered whenever their data is cached.
 */
using UnityEngine;

/// <summary>
/// 动态的环境更新管理器
/// </summary>
public class DynamicRenderDataUpdater : EnvironmentDataUpdater<DynamicRenderData>
{
    /// <summary>
    /// Each setting gets its own slot number, and the counter advances even when a setting is
    /// skipped, so slots stay fixed per setting.
    /// </summary>
    protected override void onPrepareInner(DynamicRenderData vData)
    {
        //设置雾效当前的状态
        if (vData.fog_To.isPropertyCached() && vData.fog_To.getProperty() != RenderSettings.fog)
        {
            // The fog switch is applied at once, not through an updater. It runs only when a
            // target is cached and differs from the current state, so an uncached target keeps
            // whatever fog state is already active.
            RenderSettings.fog = vData.fog_To.getProperty();
        }

        // Read after the switch, so the fog tweens below follow the target fog state.
        bool _RenderFog = RenderSettings.fog;

        //设置雾模式
        if (_RenderFog && vData.fogMode_To.isPropertyCached())
        {
            // Fog mode is also set immediately. It is skipped when fog is off, so a cached mode is
            // ignored for a scene whose fog was just turned off.
            RenderSettings.fogMode = vData.fogMode_To.getProperty();
        }

        // Slots by position: fog color 0, fog density 1, fog start 2, fog end 3, ambient light 4,
        // halo 5, flare strength 6, flare fade speed 7. With fog off, ambient light still uses
        // slot 4.
        int _Index = 0;

        //雾颜色
        if (_RenderFog && vData.isFogColorCached())
        {
            // The start value comes from fogColor and the target from fogColor_To. The same
            // property/_To pairing is used for every setting below.
            addColorUpdater(
                _Index,
                vData.fogColor.getProperty(),
                vData.fogColor_To.getProperty(),
                vData.fogColorDuration,
                vData.fogColorDelay,
                vData.fogColorMethod,
                onUpdateFogColor
                );
        }

        ++_Index;

        //雾密度
        if (_RenderFog && vData.isFogDensityCached())
        {
            addFloatUpdater(
                _Index,
                vData.fogDensity.getProperty(),
                vData.fogDensity_To.getProperty(),
                vData.fogDensityDuration,
                vData.fogDensityDelay,
                vData.fogDensityMethod,
                onUpdateFogDensity
                );
        }

        ++_Index;

        //雾效距离
        if (_RenderFog && vData.isFogStartDistanceCached())
        {
            // Start and end distance are registered as separate updaters with their own duration
            // and delay, so they can change at different times.
            addFloatUpdater(
                _Index,
                vData.fogStartDistance.getProperty(),
                vData.fogStartDistance_To.getProperty(),
                vData.fogStartDistanceDuration,
                vData.fogStartDistanceDelay,
                vData.fogStartDistanceMethod,
                onUpdateFogStartDistance
                );
        }

        ++_Index;

        //远景距离
        if (_RenderFog && vData.isFogEndDistanceCached())
        {
            addFloatUpdater(
                _Index,
                vData.fogEndDistance.getProperty(),
                vData.fogEndDistance_To.getProperty(),
                vData.fogEndDistanceDuration,
                vData.fogEndDistanceDelay,
                vData.fogEndDistanceMethod,
                onUpdateFogEndDistance
                );
        }

        ++_Index;

        //环境光
        if (vData.isAmbientLightCached())
        {
            // From here on no setting checks _RenderFog, so these changes still apply while fog is
            // disabled.
            addColorUpdater(
                _Index,
                vData.ambientLight.getProperty(),
                vData.ambientLight_To.getProperty(),
                vData.ambientLightDuration,
                vData.ambientLightDelay,
                vData.ambientLightMethod,
                onUpdateAmbientLight
                );
        }

        ++_Index;

        //环境光晕
        if (vData.isHaloStrengthrCached())
        {
            addFloatUpdater(
                _Index,
                vData.haloStrength.getProperty(),
                vData.haloStrength_To.getProperty(),
                vData.haloStrengthDuration,
                vData.haloStrengthDelay,
                vData.haloStrengthMethod,
                onUpdateHaloStrength
                );
        }

        ++_Index;

        //环境光晕强度
        if (vData.isFlareStrengthCached())
        {
            addFloatUpdater(
                _Index,
                vData.flareStrength.getProperty(),
                vData.flareStrength_To.getProperty(),
                vData.flareStrengthDuration,
                vData.flareStrengthDelay,
                vData.flareStrengthMethod,
                onUpdateFlareStrength
                );
        }

        ++_Index;

        //环境光晕淡出速度
        if (vData.isFlareFadeSpeedCached())
        {
            addFloatUpdater(
                _Index,
                vData.flareFadeSpeed.getProperty(),
                vData.flareFadeSpeed_To.getProperty(),
                vData.flareFadeSpeedDuration,
                vData.flareFadeSpeedDelay,
                vData.flareFadeSpeedMethod,
                onUpdateFlareFadeSpeed
                );
        }
    }

    /// <summary>
    /// Each callback only assigns the value it receives to one RenderSettings field and keeps no
    /// state of its own.
    /// </summary>
    private void onUpdateFogColor(Color vValue)
    {
        RenderSettings.fogColor = vValue;
    }

    private void onUpdateFogDensity(float vValue)
    {
        RenderSettings.fogDensity = vValue;
    }

    private void onUpdateFogStartDistance(float vValue)
    {
        RenderSettings.fogStartDistance = vValue;
    }

    private void onUpdateFogEndDistance(float vValue)
    {
        RenderSettings.fogEndDistance = vValue;
    }

    private void onUpdateAmbientLight(Color vValue)
    {
        RenderSettings.ambientLight = vValue;
    }

    private void onUpdateHaloStrength(float vValue)
    {
        RenderSettings.haloStrength = vValue;
    }
    
    private void onUpdateFlareStrength(float vValue)
    {
        RenderSettings.flareStrength = vValue;
    }

    private void onUpdateFlareFadeSpeed(float vValue)
    {
        RenderSettings.flareFadeSpeed = vValue;
    }
}
