/*
 * Float shader property that carries a target float for the runtime updater and can also write it
 * straight to a renderer's material.
 */
using UnityEngine;

public class SerializedRenderObjectFloatProperty : SerializedRenderObjectProperty 
{
    public float propertyValue = 0f;

    public override DynamicRenderObjectProperty toNoSerializedProperty()
    {
        return new DynamicRenderObjectFloatProperty()
        {
            propertyName = propertyName,
            duration = duration,
            delay = delay,
            method = method,
            propertyValue = propertyValue
        };
    }
    
    /// <summary>
    /// Sets the float at once, with no transition; duration, delay and method are ignored here.
    /// </summary>
    public override void applyValueToObject(MeshRenderer vObj)
    {
        vObj.material.SetFloat(propertyName, getPropertyValue());
    }
    
    public void setPropertyValue(float vValue)
    {
        propertyValue = vValue;
    }
    
    public float getPropertyValue()
    {
        return propertyValue;
    }
}
