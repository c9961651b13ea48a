/*
 * Wraps a UIDrawingLineRenderer in the UIWrapper lifecycle: a UIVirtualWidget on the same object
 * carries the wrapper's global depth and is given the line's material, and disposal is forwarded
 * to the line renderer.
 */
using UnityEngine;
using System.Xml.Serialization;

public class UIDrawingLineRendererWrapper : UIWrapper
{
    [SerializeField]
    private UIVirtualWidget m_depthAgent;
    [SerializeField]
    private UIDrawingLineRenderer m_lineRenderer;
    [SerializeField]
    private int m_depthSize = 1;

    protected override void onInit()
    {
        base.onInit();
        m_depthAgent = gameObject.GetComponent<UIVirtualWidget>();
        if (m_depthAgent == null)
        {
            m_depthAgent = gameObject.AddComponent<UIVirtualWidget>();
        }
    }

    /// <summary>
    /// setLineRenderer must be called before this runs, since initRenderers reads the line
    /// renderer's material.
    /// </summary>
    protected override void onInitWrapper()
    {
        base.onInitWrapper();
        if (m_depthAgent != null)
        {
            m_depthAgent.depth = globalDepth;
            initRenderers();
        }
    }

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        UIWrapperHelper.instance.dispose(m_lineRenderer, false, destroy, true);
        m_lineRenderer = null;
        m_depthAgent = null;
    }

    public void setLineRenderer(UIDrawingLineRenderer lineRenderer)
    {
        m_lineRenderer = lineRenderer;
    }

    protected void initRenderers()
    {
        m_depthAgent.addVirtualMaterial(0, m_lineRenderer.getMaterial());
    }

    /// <summary>
    /// Keeps the depth agent in step with globalDepth whenever the depth changes.
    /// </summary>
    protected override void onDepthChange(int value)
    {
        base.onDepthChange(value);

        if (m_depthAgent != null)
        {
            m_depthAgent.depth = globalDepth;
        }
    }

    public int depthSize
    {
        get { return m_depthSize; }
        set { m_depthSize = value; }
    }

    public int renderQueue
    {
        get
        {
            if (m_depthAgent != null)
            {
                return m_depthAgent.renderQueue;
            }
            return 0;
        }
    }

    /// <summary>
    /// Rebuilds the line mesh from all stored points; does nothing until a line renderer is set.
    /// </summary>
    public void updateDrawing()
    {
        if(m_lineRenderer != null)
        {
            m_lineRenderer.updateWholeTexture();
        }
    }
}
