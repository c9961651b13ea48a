/*
 * A runtime copy of a SerializedRenderObject. copyFrom replaces the renderer list with the
 * object's children and converts each serialized property with toNoSerializedProperty, keeping
 * their order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动态环境数据存储结构
/// </summary>
public class DynamicRenderObject
{
    public List<MeshRenderer> renderObjects = new List<MeshRenderer>();
    public List<DynamicRenderObjectProperty> renderProperties = new List<DynamicRenderObjectProperty>();

    /// <summary>
    /// 复制一个动态环境数据
    /// </summary>
    /// <param name="vObj"></param>
    public void copyFrom(SerializedRenderObject vObj)
    {
        // Both lists are cleared first, so a repeated copy replaces their contents instead of
        // appending.
        renderProperties.Clear();
        renderObjects.Clear();
        renderObjects.AddRange(vObj.getChildren());

        for (int i = 0, max = vObj.renderProperties.Count; i < max; ++i)
        {
            renderProperties.Add(vObj.renderProperties[i].toNoSerializedProperty());
        }
    }
}
