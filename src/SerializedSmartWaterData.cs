/*
 * Holds the inspector settings for tweening a water object's main color: a child color-property
 * component, a duration, a delay and an easing method. When awakened in the editor, it creates the
 * color child if it is missing.
 */
using UnityEngine;

public class SerializedSmartWaterData : ExecutableMonoBehaviour
{
    public GameObject waterObject;
    public SerializedCacheColorProperty mainWaterColor;

    // You can set a delay before the animation & select a method.
    public float mainWaterColorDuration;
    public float mainWaterColorDelay;
    public UITweener.Method mainWaterColorMethod = UITweener.Method.Linear;

    protected override void onAwakeInEditor()
    {
        base.onAwakeInEditor();

        if (mainWaterColor == null)
        {
            mainWaterColor = NGUITools.AddChild<SerializedCacheColorProperty>(gameObject);
            mainWaterColor.name = "mainWaterColor";
        }
    }
}
