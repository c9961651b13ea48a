// Project class (UI wrapper, written from its callers): a UI element drawn as its own mesh with a shader material (the base of UIDrawingShaderWrapper).
using UnityEngine;

/// <summary>
/// Holds a MeshFilter/MeshRenderer pair on its own object and a material made from the given
/// material or shader. Subclasses fill the mesh; effects (blocks, whirlpool, absorb) drive the
/// material got from getMaterial.
/// </summary>
public class UIShaderWrapper : UIWrapper
{
    public Material material = null;
    public Shader shader = null;

    protected Mesh m_mesh = null;
    protected MeshFilter m_meshFilter = null;
    protected MeshRenderer m_meshRenderer = null;
    protected Material m_material = null;

    protected Vector3[] m_vertArr = null;
    protected Vector2[] m_uvArr = null;
    protected int[] m_indexArr = null;
    protected Color[] m_colArr = null;

    protected override void onInit()
    {
        base.onInit();
        initMesh();
    }

    /// <summary>
    /// Creates the mesh components and the material once; safe to call before the wrapper is
    /// initialised (getMaterial does).
    /// </summary>
    protected void initMesh()
    {
        if (m_meshFilter == null)
        {
            m_meshFilter = gameObject.GetComponent<MeshFilter>();
            if (m_meshFilter == null)
            {
                m_meshFilter = gameObject.AddComponent<MeshFilter>();
            }
        }
        if (m_meshRenderer == null)
        {
            m_meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (m_meshRenderer == null)
            {
                m_meshRenderer = gameObject.AddComponent<MeshRenderer>();
            }
        }
        if (m_mesh == null)
        {
            m_mesh = new Mesh();
            m_mesh.name = name;
            m_meshFilter.mesh = m_mesh;
        }
        if (m_material == null)
        {
            if (material != null)
            {
                m_material = new Material(material);
            }
            else if (shader != null)
            {
                m_material = new Material(shader);
            }
            else if (m_meshRenderer.sharedMaterial != null)
            {
                m_material = new Material(m_meshRenderer.sharedMaterial);
            }
            if (m_material != null)
            {
                m_meshRenderer.material = m_material;
            }
        }
    }

    public Material getMaterial()
    {
        initMesh();
        return m_material;
    }

    protected override void onDispose(bool destroy)
    {
        if (m_meshRenderer != null)
        {
            m_meshRenderer.material = null;
        }
        m_mesh = null;
        m_material = null;
        m_vertArr = null;
        m_uvArr = null;
        m_indexArr = null;
        m_colArr = null;
        base.onDispose(destroy);
    }
}
