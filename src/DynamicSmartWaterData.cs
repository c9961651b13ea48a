/*
 * Extends SmartWaterData, whose mainWaterColor serves as the start value, with a target main water
 * color plus the duration, delay and easing of the transition to it.
 */
using UnityEngine;

public class DynamicSmartWaterData : SmartWaterData
{
    public CacheProperty<Color> mainWaterColor_To = new CacheProperty<Color>();
    public float mainWaterColorDuration = 0f;
    public float mainWaterColorDelay = 0f;
    public UITweener.Method mainWaterColorMethod = UITweener.Method.Linear;
    
    /// <summary>
    /// True only when both start and target colors are cached. The updater adds a color transition
    /// only in that case.
    /// </summary>
    public bool isMainWaterColorColorCached()
    {
        return mainWaterColor.isPropertyCached() &&
               mainWaterColor_To.isPropertyCached();
    }

    /// <summary>
    /// Start values are copied from vFrom before the target and timing are taken from vTo.
    /// </summary>
    public void copyFrom(SmartWaterData vFrom, SerializedSmartWaterData vTo)
    {
        copyFrom(vFrom);
        mainWaterColor_To.cacheFrom(vTo.mainWaterColor);
        mainWaterColorDuration = vTo.mainWaterColorDuration;
        mainWaterColorDelay = vTo.mainWaterColorDelay;
        mainWaterColorMethod = vTo.mainWaterColorMethod;
    }

    public override void clear()
    {
        base.clear();
        mainWaterColor_To.clearProperty();
        mainWaterColorDuration = 0f;
        mainWaterColorDelay = 0f;
        mainWaterColorMethod = UITweener.Method.Linear;
    }
}
