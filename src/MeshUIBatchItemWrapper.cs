// Project class (UI wrapper, written from its callers): one sprite drawn inside the single mesh of a MeshUIBatchWrapper.
using UnityEngine;

/// <summary>
/// Holds what the batch draws for one item: sprite name, pivot, colour, alpha, depth and
/// visibility; its transform's local position and scale place the quad. The batch writes back the
/// atlas size (width/height) and the drawn size (realWidth/realHeight).
/// </summary>
public class MeshUIBatchItemWrapper : MonoBehaviour
{
    public string spriteName = string.Empty;
    public UIWidget.Pivot pivot = UIWidget.Pivot.Center;
    public Color color = Color.white;
    public int depth = 0;

    [HideInInspector]
    public int width = 0;
    [HideInInspector]
    public int height = 0;
    [HideInInspector]
    public float realWidth = 0f;
    [HideInInspector]
    public float realHeight = 0f;

    [SerializeField]
    private bool m_visible = true;
    [SerializeField]
    private float m_localAlpha = 1f;
    private float m_basicAlpha = 1f;

    private MeshUIBatchWrapper m_batch = null;

    public bool visible
    {
        get { return m_visible; }
    }

    public void show()
    {
        if (m_visible)
        {
            return;
        }
        m_visible = true;
        updateBatchTexture();
    }

    public void hide()
    {
        if (!m_visible)
        {
            return;
        }
        m_visible = false;
        updateBatchTexture();
    }

    public float scaleX
    {
        get { return transform.localScale.x; }
        set
        {
            Vector3 scale = transform.localScale;
            scale.x = value;
            transform.localScale = scale;
        }
    }

    public float scaleY
    {
        get { return transform.localScale.y; }
        set
        {
            Vector3 scale = transform.localScale;
            scale.y = value;
            transform.localScale = scale;
        }
    }

    /// <summary>
    /// The alpha the batch draws: the item's own alpha times the alpha handed down by the batch.
    /// </summary>
    public float alpha
    {
        get { return m_localAlpha * m_basicAlpha; }
        set { m_localAlpha = value; }
    }

    public float basicAlpha
    {
        get { return m_basicAlpha; }
        set { m_basicAlpha = value; }
    }

    /// <summary>
    /// Asks the batch this item belongs to to redraw its mesh.
    /// </summary>
    public void updateBatchTexture()
    {
        if (m_batch == null)
        {
            m_batch = NGUITools.FindInParents<MeshUIBatchWrapper>(gameObject);
        }
        if (m_batch != null)
        {
            m_batch.tryUpdateTexture();
        }
    }

    public void dispose()
    {
        m_batch = null;
        spriteName = string.Empty;
    }
}
