/*
 * Texture shader property that carries a texture for the runtime updater and can also assign it
 * straight to a renderer's material.
 */
using UnityEngine;

public class SerializedRenderObjectTextureProperty : SerializedRenderObjectProperty 
{
    public Texture propertyValue = null;
    
    public override DynamicRenderObjectProperty toNoSerializedProperty()
    {
        return new DynamicRenderObjectTextureProperty()
        {
            propertyName = propertyName,
            duration = duration,
            delay = delay,
            method = method,
            propertyValue = propertyValue
        };
    }
    
    /// <summary>
    /// Assigns the texture at once. At runtime, the updater swaps it in one step once its time
    /// percent is above zero.
    /// </summary>
    public override void applyValueToObject(MeshRenderer vObj)
    {
        vObj.material.SetTexture(propertyName, getPropertyValue());
    }
    
    public void setPropertyValue(Texture vValue)
    {
        propertyValue = vValue;
    }
    
    public Texture getPropertyValue()
    {
        return propertyValue;
    }
}
