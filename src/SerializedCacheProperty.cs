/*
 * A component that stores a value of type T with a flag saying whether it has been set.
 * setProperty stores the value and raises the flag. applyProperty writes the value into a caller's
 * variable only when the flag is set and reports whether it did. cacheFrom copies another property
 * through applyProperty. The closed subclasses give Unity concrete non-generic component types.
 */
using UnityEngine;
using CyviDor;

public class SerializedCacheProperty<T> : MonoBehaviour
{
    public bool cached = false;
    public T value = default(T);

    public SerializedCacheProperty()
    {
    }

    public bool isPropertyCached()
    {
        return cached;
    }

    /// <summary>
    /// Clearing the flag keeps the stored value, but applyProperty then ignores it.
    /// </summary>
    public void setPropertyCached(bool vValue)
    {
        cached = vValue;
    }

    public void setProperty(T vValue)
    {
        cached = true;
        value = vValue;
    }

    public T getProperty()
    {
        return value;
    }

    public bool applyProperty(ref T vValue)
    {
        if (cached)
        {
            vValue = value;
            return true;
        }
        return false;
    }

    /// <summary>
    /// If the source is not cached, this property's value and flag stay unchanged.
    /// </summary>
    public void cacheFrom(SerializedCacheProperty<T> vProperty)
    {
        if (vProperty.applyProperty(ref value))
        {
            cached = true;
        }
    }
}

public class SerializedCacheBoolProperty : SerializedCacheProperty<bool>
{
    public SerializedCacheBoolProperty()
    {
    }
}

public class SerializedCacheIntProperty : SerializedCacheProperty<int>
{
    public SerializedCacheIntProperty()
    {
    }
}

public class SerializedCacheFloatProperty : SerializedCacheProperty<float>
{
    public SerializedCacheFloatProperty()
    {
    }
}

public class SerializedCacheColorProperty : SerializedCacheProperty<Color>
{
    public SerializedCacheColorProperty()
    {
    }
}

public class SerializedCacheTextureProperty : SerializedCacheProperty<Texture>
{
    public SerializedCacheTextureProperty()
    {
    }
}

public class SerializedCacheFogModeProperty : SerializedCacheProperty<FogMode>
{
    public SerializedCacheFogModeProperty()
    {
    }
}
