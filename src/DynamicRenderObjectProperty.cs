/*
 * Data classes for per-renderer property changes. The base holds the property name, duration,
 * delay and easing method, and each subclass adds a float, color or texture target value.
 */
using UnityEngine;

/// <summary>
/// 属性基类
/// </summary>
public class DynamicRenderObjectProperty
{
    public string propertyName = string.Empty;
    public float duration;
    public float delay;
    public UITweener.Method method;
}

/// <summary>
/// 浮点属性
/// </summary>
public class DynamicRenderObjectFloatProperty : DynamicRenderObjectProperty
{
    public float propertyValue;
}

/// <summary>
/// 颜色属性
/// </summary>
public class DynamicRenderObjectColorProperty : DynamicRenderObjectProperty
{
    public Color propertyValue = Color.white;
}

/// <summary>
/// 纹理属性
/// </summary>
public class DynamicRenderObjectTextureProperty : DynamicRenderObjectProperty
{
    /// <summary>
    /// Null until assigned, unlike the color value, which starts white.
    /// </summary>
    public Texture propertyValue;
}
