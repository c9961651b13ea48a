/*
 * Base property component holding a shader property name and transition timing; subclasses add the
 * value.
 */
using UnityEngine;

public class SerializedRenderObjectProperty : MonoBehaviour
{
    public string propertyName = string.Empty;
    public float duration = 0f;
    public float delay = 0f;
    public UITweener.Method method = UITweener.Method.Linear;

    /// <summary>
    /// A plain DynamicRenderObjectProperty gets no updater in DynamicRenderObjectUpdater.prepare,
    /// so only the subclasses animate anything.
    /// </summary>
    public virtual DynamicRenderObjectProperty toNoSerializedProperty()
    {
        return new DynamicRenderObjectProperty()
        {
            propertyName = propertyName,
            duration = duration,
            delay = delay,
            method = method
        };
    }

    /// <summary>
    /// No-op here; each subclass writes its own value type.
    /// </summary>
    public virtual void applyValueToObject(MeshRenderer vObj)
    {

    }
}
