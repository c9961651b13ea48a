/*
 * Holds fog, ambient light, halo and flare values as separate property components, each paired by
 * name prefix with plain duration, delay and easing fields on this component (fogDensity goes with
 * fogDensityDuration, fogDensityDelay and fogDensityMethod). The property references start null
 * and are filled when the component first wakes in the editor. Each one is created as a named
 * child object carrying the property component, while the timing fields stay on this object.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Editor-side form of RenderData: each value is a child property object, with a duration, delay
/// and easing method per blendable value.
/// </summary>
public class SerializedRenderData : ExecutableMonoBehaviour
{
    /// <summary>
    /// Each reference points at a component on its own child object. It stays null until
    /// onAwakeInEditor creates it, unless it was assigned beforehand.
    /// </summary>
    public SerializedCacheBoolProperty fog = null;
    public SerializedCacheColorProperty fogColor = null;
    public SerializedCacheFogModeProperty fogMode = null;
    public SerializedCacheFloatProperty fogDensity = null;
    public SerializedCacheFloatProperty fogStartDistance = null;
    public SerializedCacheFloatProperty fogEndDistance = null;
    public SerializedCacheColorProperty ambientLight = null;
    public SerializedCacheFloatProperty haloStrength = null;
    public SerializedCacheFloatProperty flareStrength = null;
    public SerializedCacheFloatProperty flareFadeSpeed = null;
    /// <summary>
    /// fog and fogMode have no duration, delay or method fields, as they are switched rather than
    /// blended.
    /// </summary>
    public float fogColorDuration = 0f;
    /// <summary>
    /// Durations and delays all default to 0, so a value left untouched has no blend time and no
    /// wait.
    /// </summary>
    public float fogDensityDuration = 0f;
    public float fogStartDistanceDuration = 0f;
    public float fogEndDistanceDuration = 0f;
    public float ambientLightDuration = 0f;
    public float haloStrengthDuration = 0f;
    public float flareStrengthDuration = 0f;
    public float flareFadeSpeedDuration = 0f;
    public float fogColorDelay = 0f;
    public float fogDensityDelay = 0f;
    public float fogStartDistanceDelay = 0f;
    public float fogEndDistanceDelay = 0f;
    public float ambientLightDelay = 0f;
    public float haloStrengthDelay = 0f;
    public float flareStrengthDelay = 0f;
    public float flareFadeSpeedDelay = 0f;
    /// <summary>
    /// Every easing method starts as Linear.
    /// </summary>
    public UITweener.Method fogColorMethod = UITweener.Method.Linear;
    public UITweener.Method fogDensityMethod = UITweener.Method.Linear;
    public UITweener.Method fogStartDistanceMethod = UITweener.Method.Linear;
    public UITweener.Method fogEndDistanceMethod = UITweener.Method.Linear;
    public UITweener.Method ambientLightMethod = UITweener.Method.Linear;
    public UITweener.Method haloStrengthMethod = UITweener.Method.Linear;
    public UITweener.Method flareStrengthMethod = UITweener.Method.Linear;
    public UITweener.Method flareFadeSpeedMethod = UITweener.Method.Linear;

    /// <summary>
    /// Creates any missing property as a named child object, so the fields are filled when the
    /// component is first set up in the editor.
    /// </summary>
    protected override void onAwakeInEditor()
    {
        // The base class's editor setup runs before any child is added.
        base.onAwakeInEditor();
        
        // Each property is checked on its own, so only the missing ones are created. Existing
        // children and the values they hold are kept, and running this again adds no duplicates
        // while the fields stay assigned.
        if (fog == null)
        {
            fog = NGUITools.AddChild<SerializedCacheBoolProperty>(this.gameObject);
            // Setting the component's name renames its child object to match the field, so the
            // children can be told apart in the hierarchy.
            fog.name = "fog";
        }

        if (fogColor == null)
        {
            fogColor = NGUITools.AddChild<SerializedCacheColorProperty>(this.gameObject);
            fogColor.name = "fogColor";
        }

        if (fogMode == null)
        {
            // fogMode has its own property type rather than the bool, colour or float ones.
            fogMode = NGUITools.AddChild<SerializedCacheFogModeProperty>(this.gameObject);
            fogMode.name = "fogMode";
        }

        // This and the later float properties share one type and differ only by field and child
        // name.
        if (fogDensity == null)
        {
            fogDensity = NGUITools.AddChild<SerializedCacheFloatProperty>(this.gameObject);
            fogDensity.name = "fogDensity";
        }

        if (fogStartDistance == null)
        {
            fogStartDistance = NGUITools.AddChild<SerializedCacheFloatProperty>(this.gameObject);
            fogStartDistance.name = "fogStartDistance";
        }

        if (fogEndDistance == null)
        {
            fogEndDistance = NGUITools.AddChild<SerializedCacheFloatProperty>(this.gameObject);
            fogEndDistance.name = "fogEndDistance";
        }

        if (ambientLight == null)
        {
            // ambientLight reuses the colour property type that fogColor uses.
            ambientLight = NGUITools.AddChild<SerializedCacheColorProperty>(this.gameObject);
            ambientLight.name = "ambientLight";
        }

        if (haloStrength == null)
        {
            haloStrength = NGUITools.AddChild<SerializedCacheFloatProperty>(this.gameObject);
            haloStrength.name = "haloStrength";
        }

        if (flareStrength == null)
        {
            flareStrength = NGUITools.AddChild<SerializedCacheFloatProperty>(this.gameObject);
            flareStrength.name = "flareStrength";
        }

        if (flareFadeSpeed == null)
        {
            flareFadeSpeed = NGUITools.AddChild<SerializedCacheFloatProperty>(this.gameObject);
            flareFadeSpeed.name = "flareFadeSpeed";
        }
    }
}
