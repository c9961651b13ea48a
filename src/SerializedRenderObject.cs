/*
 * Scene component that names a target GameObject and a list of property components. It gathers the
 * target's MeshRenderers once, then either converts everything into a runtime DynamicRenderObject
 * or writes the property values straight onto the renderers' materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerializedRenderObject : MonoBehaviour
{
    public GameObject renderObject;
    public bool includeChildren = true;
    public List<SerializedRenderObjectProperty> renderProperties = new List<SerializedRenderObjectProperty>();

    private bool m_childrenInitialized = false;
    private List<MeshRenderer> m_children;

    /// <summary>
    /// Converts properties in list order through their virtual toNoSerializedProperty.
    /// DynamicRenderObjectUpdater.reset pairs updaters with properties by that order. renderObject
    /// must be set, since initChildren reads it.
    /// </summary>
    public DynamicRenderObject toNoSerializedObject()
    {
        DynamicRenderObject o = new DynamicRenderObject();

        initChildren();
        if (m_children.Count > 0)
        {
            o.renderObjects.AddRange(m_children);
        }

        if (renderProperties.Count > 0)
        {
            for (int i = 0, iMax = renderProperties.Count; i < iMax; ++i)
            {
                o.renderProperties.Add(renderProperties[i].toNoSerializedProperty());
            }
        }

        return o;
    }

    /// <summary>
    /// Writes every property to every renderer that has a material. With no target or no
    /// properties, nothing is done.
    /// </summary>
    public void applyValueToObject()
    {
        if (renderObject == null)
        {
            return;
        }

        if (renderProperties.Count <= 0)
        {
            return;
        }

        initChildren();
        int iMax = m_children.Count;
        int jMax = renderProperties.Count;
        int j = 0;
        for (int i = 0; i < iMax; ++i)
        {
            if (m_children[i].material == null)
            {
                continue;
            }

            j = 0;
            for (; j < jMax; ++j)
            {
                renderProperties[j].applyValueToObject(m_children[i]);
            }
        }
    }

    /// <summary>
    /// Runs once per component because the flag is set before the lookup, so later changes to
    /// renderObject or includeChildren are not picked up. GetComponentsInChildren also returns a
    /// renderer on the target itself.
    /// </summary>
    protected void initChildren()
    {
        if (m_childrenInitialized)
        {
            return;
        }
        
        m_childrenInitialized = true;
        
        if (m_children == null)
        {
            m_children = new List<MeshRenderer>();
        }
        
        if (includeChildren)
        {
            renderObject.GetComponentsInChildren(m_children);
        }
        else
        {
            MeshRenderer meshRenderer = renderObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                m_children.Add(meshRenderer);
            }
        }
    }
    
    public List<MeshRenderer> getChildren()
    {
        initChildren();
        return m_children;
    }
}
