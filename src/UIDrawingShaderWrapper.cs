/*
 * Builds a mesh from four parallel lists (positions, UVs, colours and triangle indices) and pushes
 * them into the inherited mesh, renderer and arrays. The lists are filled either by a built-in
 * unit quad or by a caller-supplied delegate, which may append to what is already there.
 * applyTexture then copies the lists into reusable arrays and shows the renderer with the
 * wrapper's material. A second delegate path rewrites positions only and leaves the other mesh
 * data in place. Each draw method returns without effect while the mesh is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDrawingShaderWrapper : UIShaderWrapper
{
    /// <summary>
    /// The callback fills the lists passed in. Returning true asks the wrapper to upload them to
    /// the mesh; false leaves the mesh unchanged.
    /// </summary>
    public delegate bool TextureDrawingDelegate(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices);

    private TextureDrawingDelegate m_drawingDelegate;

    public delegate bool VerticesDrawingDelegate(List<Vector3> verts);

    private VerticesDrawingDelegate m_verticesDrawingDelegate;
    /// <summary>
    /// These working lists persist between draws. They are emptied by clearDatas, on dispose, and
    /// when a draw is asked to clear old data.
    /// </summary>
    private List<Vector3> m_vertList = new List<Vector3>();
    private List<Vector2> m_uvList = new List<Vector2>();
    private List<Color> m_colList = new List<Color>();
    private List<int> m_indexList = new List<int>();

    public void setDrawingDelegate(TextureDrawingDelegate value)
    {
        m_drawingDelegate = value;
    }

    public void setVerticesDrawingDelegate(VerticesDrawingDelegate value)
    {
        m_verticesDrawingDelegate = value;
    }

    protected override void onDispose(bool destroy)
    {
        clearDatas();
        base.onDispose(destroy);
    }

    protected void clearDatas()
    {
        m_vertList.Clear();
        m_uvList.Clear();
        m_colList.Clear();
        m_indexList.Clear();
    }


    /// <summary>
    /// Empties the lists and hides the renderer, but leaves the mesh data as it was.
    /// </summary>
    public virtual void clearTexture()
    {
        clearDatas();

        if (m_meshRenderer != null)
        {
			m_meshRenderer.enabled = false;
            m_meshRenderer.material = null;
        }
    }

    public void drawDefaultTexture()
    {
        if (m_mesh == null)
        {
            return;
        }

        clearDatas();

        // A unit square centred on the origin: index 0 is top-left, 1 top-right, 2 bottom-right
        // and 3 bottom-left, with UVs mapping each corner to the matching texture corner.
        m_vertList.Add(new Vector3(-0.5f, 0.5f, 0f));
        m_vertList.Add(new Vector3(0.5f, 0.5f, 0f));
        m_vertList.Add(new Vector3(0.5f, -0.5f, 0f));
        m_vertList.Add(new Vector3(-0.5f, -0.5f, 0f));

        m_uvList.Add(new Vector2(0f, 1f));
        m_uvList.Add(new Vector2(1f, 1f));
        m_uvList.Add(new Vector2(1f, 0f));
        m_uvList.Add(new Vector2(0f, 0f));

        m_indexList.Add(0);
        m_indexList.Add(1);
        m_indexList.Add(2);

        m_indexList.Add(0);
        m_indexList.Add(3);
        m_indexList.Add(2);

        m_colList.Add(Color.white);
        m_colList.Add(Color.white);        
        m_colList.Add(Color.white);
        m_colList.Add(Color.white);

        applyTexture();
    }

    public void drawTexture(bool clearOld)
    {
        if (m_mesh == null)
        {
            return;
        }

        // With clearOld false, the delegate receives the lists from the previous draw and can
        // append to or edit them.
        if (clearOld)
        {
            clearDatas();
        }

        if (m_drawingDelegate != null && m_drawingDelegate(m_vertList, m_uvList, m_colList, m_indexList))
        {
            applyTexture();        
        }
    }

    public void drawVertices(bool clearOld)
    {
        if (m_mesh == null)
        {
            return;
        }

        if (clearOld)
        {
            m_vertList.Clear();
        }

        if (m_verticesDrawingDelegate != null && m_verticesDrawingDelegate(m_vertList))
        {
            applyVertices();
        }
    }

    protected void applyTexture()
    {
        // Clearing first lets the new vertex count differ from the old one without old triangle
        // indices pointing past the new vertices.
        m_mesh.Clear();

        copyArr<Vector3>(ref m_vertArr, ref m_vertList);
        copyArr<Vector2>(ref m_uvArr, ref m_uvList);
        copyArr<int>(ref m_indexArr, ref m_indexList);
        copyArr<Color>(ref m_colArr,ref m_colList);


        m_mesh.vertices = m_vertArr;
        m_mesh.uv = m_uvArr;
        m_mesh.triangles = m_indexArr;
        m_mesh.colors = m_colArr;

        m_meshRenderer.material = m_material;
		m_meshRenderer.enabled = true;

        m_mesh.RecalculateBounds();
    }

    /// <summary>
    /// Reuses the existing array when its length equals the list count and otherwise allocates a
    /// new one. For example, a 4-element array and a 4-item list are copied in place, while a
    /// 6-item list replaces the array.
    /// </summary>
    protected void copyArr<T>(ref T[] arr, ref List<T> list)
    {
        if (arr == null)
        {
            arr = list.ToArray();
        }
        else
        {
            if (arr.Length != list.Count)
            {
                arr = list.ToArray();
            }
            else
            {
                list.CopyTo(arr);
            }
        }
    }

    /// <summary>
    /// Uploads positions alone without clearing the mesh, so the vertex count must stay compatible
    /// with the triangles, UVs and colours already on it.
    /// </summary>
    protected void applyVertices()
    {
        copyArr<Vector3>(ref m_vertArr, ref m_vertList);
        m_mesh.vertices = m_vertArr;
        m_mesh.RecalculateBounds();
    }
}
