/*
 * Color shader property that carries a target color for the runtime updater and can also write
 * that color straight to a renderer's material.
 */
using UnityEngine;

public class SerializedRenderObjectColorProperty : SerializedRenderObjectProperty
{
    public Color propertyValue = Color.white;
    
    public override DynamicRenderObjectProperty toNoSerializedProperty()
    {
        return new DynamicRenderObjectColorProperty()
        {
            propertyName = propertyName,
            duration = duration,
            delay = delay,
            method = method,
            propertyValue = propertyValue
        };
    }
    
    /// <summary>
    /// Sets the color on the renderer's material at once, with no transition; duration, delay and
    /// method are ignored here.
    /// </summary>
    public override void applyValueToObject(MeshRenderer vObj)
    {
        vObj.material.SetColor(propertyName, getPropertyValue());
    }
    
    public void setPropertyValue(Color vValue)
    {
        propertyValue = vValue;
    }
    
    public Color getPropertyValue()
    {
        return propertyValue;
    }
}
