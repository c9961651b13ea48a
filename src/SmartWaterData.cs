/*
 * Runtime holder of a water object and a cached main color. It is filled from another instance or
 * from the serialized component. Colors are pushed to the object by SendMessage to
 * onSetMainColor_CS with DontRequireReceiver, so an object without that handler raises no error.
 */
using UnityEngine;

public class SmartWaterData
{
    public GameObject waterObject;
    public CacheProperty<Color> mainWaterColor = new CacheProperty<Color>();

    public void copyFrom(SmartWaterData vData)
    {
        waterObject = vData.waterObject;
        mainWaterColor.cacheFrom(vData.mainWaterColor);
    }

    public void copyFrom(SerializedSmartWaterData vData)
    {
        waterObject = vData.waterObject;
        // The cast uses as, so a property of a different type reaches cacheFrom as null.
        mainWaterColor.cacheFrom(vData.mainWaterColor as SerializedCacheProperty<Color>);
    }

    public virtual void clear()
    {
        mainWaterColor.clearProperty();
    }

    public void cacheFromDefaultWaterSettingsBy(SmartWaterData vData)
    {
        mainWaterColor.cacheFrom(vData.mainWaterColor);
    }

    /// <summary>
    /// Does nothing without an object or a cached color; otherwise it sends the cached color.
    /// </summary>
    public void applyToDefaultSettingsToObject()
    {
        if (waterObject == null)
        {
            return;
        }

        if (mainWaterColor.isPropertyCached())
        {
            waterObject.SendMessage("onSetMainColor_CS", mainWaterColor.getProperty(), SendMessageOptions.DontRequireReceiver);
        }
    }

    public void applyMainColorToObject(Color vColor)
    {
        if (waterObject == null)
        {
            return;
        }

        // vColor is sent only while a color is cached, so clear stops later calls from sending
        // anything, even though a color is passed in.
        if (mainWaterColor.isPropertyCached())
        {
            waterObject.SendMessage("onSetMainColor_CS", vColor, SendMessageOptions.DontRequireReceiver);
        }
    }
}
