/*
 * Animates shader properties on a set of renderers. setObject takes a DynamicRenderObject, and
 * prepare collects the distinct materials of its renderers and builds one time updater per color,
 * float or texture property. update steps those updaters each frame and writes each result to
 * every collected material that has the named property. Start values come from the first collected
 * material and targets come from the properties. reset rewinds the existing updaters without
 * rebuilding them, and re-reads start values from the materials as they are now.
 */
using UnityEngine;
using CyviDor;
using System.Collections.Generic;

public class DynamicRenderObjectUpdater
{
    private DynamicRenderObject m_object;
    /// <summary>
    /// Distinct materials gathered from the object's renderers. Every property write goes to each
    /// of them, and start values are read from the first.
    /// </summary>
    private List<Material> m_objectMaterials = new List<Material>();
    private bool m_childrenInitialized = false;
    private MeshRenderer m_meshRender;
    private List<MeshRenderer> m_children;
    /// <summary>
    /// Holds one updater per color, float or texture property, in property order. A property of any
    /// other type gets none.
    /// </summary>
    private List<TimeUpdater> m_updaters = new List<TimeUpdater>();


	public DynamicRenderObjectUpdater()
	{

	}

    /// <summary>
    /// Rebuilds only when a different reference is passed, so setting the same object again keeps
    /// the running updaters and their progress. Call reset to rewind them instead.
    /// </summary>
    public void setObject(DynamicRenderObject vObj)
    {
        if (m_object != vObj)
        {
            m_object = vObj;
            prepare();
        }
    }

    /// <summary>
    /// Pairs updater i with property i by index. Each reset helper receives both values through
    /// as-casts, so only the helper whose updater and property types both match does anything.
    /// Updaters past the end of the property list are reset but get no new values. Target value and
    /// easing method are not refreshed here.
    /// </summary>
    public void reset()
    {
        if (m_updaters.Count > 0)
        {
            for (int i = 0, iMax = m_updaters.Count; i < iMax; ++i)
            {
                m_updaters[i].reset();
                if (i >= m_object.renderProperties.Count)
                {
                    continue;
                }

                resetColorUpdater(m_updaters[i] as ColorUpdater, m_object.renderProperties[i] as DynamicRenderObjectColorProperty);
                resetFloatUpdater(m_updaters[i] as FloatUpdater, m_object.renderProperties[i] as DynamicRenderObjectFloatProperty);
                resetAdvancedUpdater(m_updaters[i] as AdvancedUpdater, m_object.renderProperties[i] as DynamicRenderObjectTextureProperty);
            }
        }
    }

    /// <summary>
    /// Returns early, leaving both lists as they were, when there is no object or it has no
    /// renderers or no properties. Otherwise both lists are cleared and rebuilt.
    /// </summary>
    protected void prepare()
    {
        if (m_object == null)
        {
            return;
        }

        if (m_object.renderObjects.Count <= 0)
        {
            return;
        }

        if (m_object.renderProperties.Count <= 0)
        {
            return;
        }

        m_objectMaterials.Clear();
        Material mtrl = null;
        for (int i = 0, iMax = m_object.renderObjects.Count; i < iMax; ++i)
        {
            if (m_object.renderObjects[i] == null)
            {
                continue;
            }

            if (m_object.renderObjects[i].material == null)
            {
                continue;
            }

            mtrl = m_object.renderObjects[i].material;
            // Renderers that share one material add it only once, so a shared material is written
            // once per property per frame.
            if (!m_objectMaterials.Contains(mtrl))
            {
                m_objectMaterials.Add(mtrl);
            }
        }

        m_updaters.Clear();
        // Tries each property type in turn, and each helper returns false on a null cast, so the
        // first matching type wins. A property of any other type adds nothing, so later updaters
        // sit at lower indexes than their properties.
        for (int i = 0, iMax = m_object.renderProperties.Count; i < iMax; ++i)
        {
            // Start values are read from m_objectMaterials, refilled above for this object.
            if (addColorUpdater(m_object.renderProperties[i] as DynamicRenderObjectColorProperty))
            {
                continue;
            }
            
            if (addFloatUpdater(m_object.renderProperties[i] as DynamicRenderObjectFloatProperty))
            {
                continue;
            }
            
            if (addAdvancedUpdater(m_object.renderProperties[i] as DynamicRenderObjectTextureProperty))
            {
                continue;
            }
        }
    }

    /// <summary>
    /// Returns false for a null cast so prepare can try the next type. The start color falls back
    /// to white if the first material lacks the property. The property name is stored as the
    /// parameter that update reads back to know which shader property to write.
    /// </summary>
    protected bool addColorUpdater(DynamicRenderObjectColorProperty vProperty)
    {
        if (vProperty == null)
        {
            return false;
        }

        ColorUpdater updater = new ColorUpdater();
        updater.setFrom(getCurrentPropertyColorValue(vProperty.propertyName));
        updater.setTo(vProperty.propertyValue);
        updater.setTime(vProperty.duration);
        updater.setDelay(vProperty.delay);
        updater.setMethod(vProperty.method);
        updater.setParam(vProperty.propertyName);
        m_updaters.Add(updater);

        return true;
    }
    
    /// <summary>
    /// Float counterpart of addColorUpdater; the start value falls back to 0 when the first
    /// material lacks the property.
    /// </summary>
    protected bool addFloatUpdater(DynamicRenderObjectFloatProperty vProperty)
    {
        if (vProperty == null)
        {
            return false;
        }
        
        FloatUpdater updater = new FloatUpdater();
        updater.setFrom(getCurrentPropertyFloatValue(vProperty.propertyName));
        updater.setTo(vProperty.propertyValue);
        updater.setTime(vProperty.duration);
        updater.setDelay(vProperty.delay);
        updater.setMethod(vProperty.method);
        updater.setParam(vProperty.propertyName);
        m_updaters.Add(updater);
        
        return true;
    }
    
    /// <summary>
    /// Gets no start or target value. The property object itself is stored as the parameter, and
    /// update hands it to onPropertyAdvancedUpdate, which reads the texture from it.
    /// </summary>
    protected bool addAdvancedUpdater(DynamicRenderObjectTextureProperty vProperty)
    {
        if (vProperty == null)
        {
            return false;
        }
        
        AdvancedUpdater updater = new AdvancedUpdater();
        updater.setTime(vProperty.duration);
        updater.setDelay(vProperty.delay);
        updater.setMethod(vProperty.method);
        updater.setParam(vProperty);
        m_updaters.Add(updater);
        
        return true;
    }

    protected void resetColorUpdater(ColorUpdater vUpdater, DynamicRenderObjectColorProperty vProperty)
    {
        if (vUpdater == null)
        {
            return;
        }

        if (vProperty == null)
        {
            return;
        }

        vUpdater.setFrom(getCurrentPropertyColorValue(vProperty.propertyName));
        vUpdater.setTime(vProperty.duration);
        vUpdater.setDelay(vProperty.delay);
        vUpdater.setParam(vProperty.propertyName);
    }

    protected void resetFloatUpdater(FloatUpdater vUpdater, DynamicRenderObjectFloatProperty vProperty)
    {
        if (vUpdater == null)
        {
            return;
        }
        
        if (vProperty == null)
        {
            return;
        }
        
        vUpdater.setFrom(getCurrentPropertyFloatValue(vProperty.propertyName));
        vUpdater.setTime(vProperty.duration);
        vUpdater.setDelay(vProperty.delay);
        vUpdater.setParam(vProperty.propertyName);
    }


    /// <summary>
    /// Only timing and the property are refreshed, since texture updaters carry no start or target
    /// value.
    /// </summary>
    protected void resetAdvancedUpdater(AdvancedUpdater vUpdater, DynamicRenderObjectTextureProperty vProperty)
    {
        if (vUpdater == null)
        {
            return;
        }
        
        if (vProperty == null)
        {
            return;
        }
        
        vUpdater.setTime(vProperty.duration);
        vUpdater.setDelay(vProperty.delay);
        vUpdater.setParam(vProperty);
    }

    /// <summary>
    /// Skips materials whose shader lacks the property, so one property list can drive renderers
    /// with different shaders.
    /// </summary>
    protected void onPropertyColorUpdate(string vName, UnityEngine.Color vValue)
    {
        for (int i = 0, iMax = m_objectMaterials.Count; i < iMax; ++i)
        {
            if (m_objectMaterials[i].HasProperty(vName))
            {
                m_objectMaterials[i].SetColor(vName, vValue);
            }
        }
    }

    protected void onPropertyFloatUpdate(string vName, float vValue)
    {
        for (int i = 0, iMax = m_objectMaterials.Count; i < iMax; ++i)
        {
            if (m_objectMaterials[i].HasProperty(vName))
            {
                m_objectMaterials[i].SetFloat(vName, vValue);
            }
        }
    }

    /// <summary>
    /// Handles texture properties only. Nothing is set while the updater's time percent is zero.
    /// Once it is above zero, the texture is assigned to every matching material and
    /// updateTimeToEnd is called on the updater.
    /// </summary>
    protected void onPropertyAdvancedUpdate(DynamicRenderObjectProperty vProperty, AdvancedUpdater vUpdater)
    {
        if (vProperty is DynamicRenderObjectTextureProperty)
        {
            for (int i = 0, iMax = m_objectMaterials.Count; i < iMax; ++i)
            {
                if (m_objectMaterials[i].HasProperty(vProperty.propertyName))
                {
                    if (vUpdater.getTimePercent() > 0f)
                    {
                        m_objectMaterials[i].SetTexture(vProperty.propertyName, (vProperty as DynamicRenderObjectTextureProperty).propertyValue);
                        vUpdater.updateTimeToEnd();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads only the first collected material. Returns white when there are no materials or that
    /// material lacks the property, even if a later material has it.
    /// </summary>
    protected UnityEngine.Color getCurrentPropertyColorValue(string vName)
    {
        if (m_objectMaterials.Count > 0 && m_objectMaterials[0].HasProperty(vName))
        {
            return m_objectMaterials[0].GetColor(vName);
        }

        return UnityEngine.Color.white;
    }

    protected float getCurrentPropertyFloatValue(string vName)
    {
        if (m_objectMaterials.Count > 0 && m_objectMaterials[0].HasProperty(vName))
        {
            return m_objectMaterials[0].GetFloat(vName);
        }
        
        return 0f;
    }

    /// <summary>
    /// Returns false without stepping when there is no object, or it has no renderers or
    /// properties. The result is true if any updater was still running before this step. Example:
    /// with two updaters, one already done and one finishing now, this call returns true and the
    /// next returns false.
    /// </summary>
    public bool update(float vDeltaTime)
    {
        if (m_object == null)
        {
            return false;
        }
         
        if (m_object.renderObjects.Count <= 0)
        {
            return false;
        }

        if (m_object.renderProperties.Count <= 0)
        {
            return false;
        }

        bool bTimeUp = true;
        UnityEngine.Color color = UnityEngine.Color.white;
        float fValue = 0f;
        for (int i = 0, iMax = m_updaters.Count; i < iMax; ++i)
        {
            if (m_updaters[i].isTimeUp())
            {
                // 这里什么都不做
            }
            else
            {
                if (m_updaters[i] is ColorUpdater)
                {
                    if ((m_updaters[i] as ColorUpdater).updateOut(vDeltaTime, out color))
                    {
                        onPropertyColorUpdate((m_updaters[i] as ColorUpdater).getParamString(), color);
                    }
                }
                else if (m_updaters[i] is FloatUpdater)
                {
                    if ((m_updaters[i] as FloatUpdater).updateOut(vDeltaTime, out fValue))
                    {
                        onPropertyFloatUpdate((m_updaters[i] as FloatUpdater).getParamString(), fValue);
                    }
                }
                else if (m_updaters[i] is AdvancedUpdater)
                {
                    (m_updaters[i] as AdvancedUpdater).update(vDeltaTime);
                    // The updater is stepped first, so the time percent checked in
                    // onPropertyAdvancedUpdate already includes this frame's delta.
                    onPropertyAdvancedUpdate((m_updaters[i] as AdvancedUpdater).getParam() as DynamicRenderObjectProperty, m_updaters[i] as AdvancedUpdater);
                }

                bTimeUp = false;
            }
        }
        
        return !bTimeUp;
    }
}
