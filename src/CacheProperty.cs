/// <summary>
/// Holds one value with a flag telling whether it has been set. setProperty raises the flag and
/// clearProperty drops it and resets the value to default. applyProperty and both cacheFrom
/// overloads copy the value into a target only when the source is flagged, so an unset source
/// leaves the target as it was. getProperty returns the stored value whether or not the flag is
/// set.
/// </summary>
public class CacheProperty<T>
{
    bool m_cached;

    T m_value = default(T);

    public CacheProperty()
    {
    }

    public void setProperty(T vValue)
    {
        m_cached = true;
        m_value = vValue;
    }

    public void clearProperty()
    {
        m_cached = false;
        m_value = default(T);
    }

    public T getProperty()
    {
        return m_value;
    }

    public bool applyProperty(ref T vValue)
    {
        if (m_cached)
        {
            vValue = m_value;
            return true;
        }
        return false;
    }

    public bool isPropertyCached()
    {
        return m_cached;
    }

    public void cacheFrom(CacheProperty<T> vProperty)
    {
        if (vProperty.applyProperty(ref m_value))
        {
            m_cached = true;
        }
    }

    public void cacheFrom(SerializedCacheProperty<T> vProperty)
    {
        if (vProperty.applyProperty(ref m_value))
        {
            m_cached = true;
        }
    }
}
