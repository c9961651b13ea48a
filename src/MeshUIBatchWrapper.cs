/*
 * Builds one mesh out of many sprites from a single atlas. Each registered batch item becomes one
 * textured quad: its UVs come from the atlas sprite data, and its vertices come from the item's
 * local position, scale and pivot. Changing the atlas, the scale or the item set calls
 * tryUpdateTexture. drawTextureInner then sorts the items by depth and appends four vertices, four
 * UVs, four colors and six indices for each drawable item. The texture and material getters read
 * from the atlas when one is set and otherwise fall back to the base class.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MeshUIBatchWrapper : MeshUIWrapperBase
{
    [HideInInspector][SerializeField]
    private UIAtlas m_atlas;
    [HideInInspector][SerializeField]
    private float m_scale = 1.0f;
    [HideInInspector][SerializeField]
    private bool m_autoAdjustCollider = true;
    /// <summary>
    /// Shown in the inspector; its order is rewritten in place by the depth sort on every draw.
    /// </summary>
    [SerializeField]
    private List<MeshUIBatchItemWrapper> m_batchItems = new List<MeshUIBatchItemWrapper>();

    protected override string namePrefix
    {
        get { return "UIBatchMesh"; }
    }

    #region attribute
    public UIAtlas atlas
    {
        get { return m_atlas; }
        set
        {
            // Assigning the same atlas returns before any rebuild. A new atlas refreshes the main
            // material first, then requests a mesh rebuild.
            if (m_atlas == value)
            {
                return;
            }
            m_atlas = value;
            updateMainMaterial();
            tryUpdateTexture();
        }
    }

    public bool autoAdjustCollider
    {
        get { return m_autoAdjustCollider; }
        set
        {
            if (m_autoAdjustCollider == value)
            {
                return;
            }
            m_autoAdjustCollider = value;
        }
    }

    public float scale
    {
        get { return m_scale; }
        set
        {
            if (m_scale == value)
            {
                return;
            }
            m_scale = value;
            tryUpdateTexture();
        }
    }
    #endregion attribute

    public void addBatchItem(MeshUIBatchItemWrapper item)
    {
        // Duplicates are ignored, so each item yields at most one quad per draw.
        if (!m_batchItems.Contains(item))
        {
            m_batchItems.Add(item);
            tryUpdateTexture();
        }
    }

    public void removeBatchItem(MeshUIBatchItemWrapper item)
    {
        if (m_batchItems.Contains(item))
        {
            m_batchItems.Remove(item);
            tryUpdateTexture();
        }
    }

    /// <summary>
    /// Returns the live list, not a copy. Adding or removing through it skips the rebuild that
    /// addBatchItem and removeBatchItem request.
    /// </summary>
    public List<MeshUIBatchItemWrapper> getBatchItems()
    {
        return m_batchItems;
    }

    protected override bool isRenderAvailable()
    {
        return m_atlas != null && m_batchItems.Count > 0;
    }

    #region wrapper
    public override Texture getMainTexture()
    {
        if (m_atlas != null)
        {
            return m_atlas.texture;
        }
        else
        {
            return base.getMainTexture();
        }
    }

    public override Texture getAlphaTexture()
    {
        if (m_atlas != null)
        {
            return(m_atlas.alphaTexture);
        }
        else
        {
            return base.getAlphaTexture();
        }
    }

    public override UIAtlas.TextureType getTextureType()
    {
        if (m_atlas != null)
        {
            return m_atlas.textureType;
        }
        else
        {
            return base.getTextureType();
        }
    }

    public override Material getOriginalMaterial()
    {
        if (m_atlas != null)
        {
            return(m_atlas.spriteMaterial);
        }
        else
        {
            return base.getOriginalMaterial();
        }
    }

    protected override bool drawTextureInner(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        base.drawTextureInner(verts, uvs, cols, indices);
        // Sorts the list in place so lower depth values come first and their quads appear earlier
        // in the buffers.
        m_batchItems.Sort(new System.Comparison<MeshUIBatchItemWrapper>(compareDepth));
        // index counts the vertices emitted so far and is the base for each quad's indices. It
        // stays 0 if every item is skipped, which makes the method return false.
        int index = 0;
        for(int i = 0, imax = m_batchItems.Count; i < imax; ++i)
        {
            drawSprite(m_batchItems[i], ref index, verts, uvs, cols, indices);
        }
        return index > 0;
    }

    protected void drawSprite(MeshUIBatchItemWrapper item, ref int index, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        // Each early return, including the sprite lookup below, leaves all four buffers and index
        // untouched, so a skipped item cannot misalign the quads that follow.
        if (string.IsNullOrEmpty(item.spriteName))
        {
            return;
        }
        if (!item.visible)
        {
            return;
        }
        if (item.scaleX == 0.0f)
        {
            return;
        }
        if (item.scaleY == 0.0f)
        {
            return;
        }

        UISpriteData spt = m_atlas.GetSprite(item.spriteName);
        if (spt == null)
        {
            return;
        }

        float texW = (float)m_atlas.texture.width;
        float texH = (float)m_atlas.texture.height;
        Vector2 uv0 = Vector2.zero;
        Vector2 uv1 = Vector2.zero;
        Vector2 uv2 = Vector2.zero;
        Vector2 uv3 = Vector2.zero;
        // Sprite rectangles are in pixels with y measured from the top, so v is flipped. Example:
        // a 256x256 texture with a 32x32 sprite at x 32, y 64 gives uv0 (0.125, 0.75), uv1 (0.25,
        // 0.75), uv2 (0.25, 0.625) and uv3 (0.125, 0.625), in top-left, top-right, bottom-right,
        // bottom-left order.
        uv0.x = spt.x / texW;
        uv0.y = 1 - spt.y / texH;
        uv1.x = uv0.x + spt.width / texW;
        uv1.y = uv0.y;
        uv2.x = uv1.x;
        uv2.y = (texH - spt.y - spt.height) / texH;
        uv3.x = uv0.x;
        uv3.y = uv2.y;

        // The item receives its atlas pixel size and its scaled vertex size; localScale is applied
        // later inside drawSpriteVertices and is not stored here.
        item.width = spt.width;
        item.height = spt.height;
        item.realWidth = getVerticesWidth(spt);
        item.realHeight = getVerticesHeight(spt);
        Vector3 vecPos = item.transform.localPosition;
        drawSpriteVertices(item.pivot, vecPos.x, vecPos.y, item.realWidth, item.realHeight, item.transform.localScale, verts);
        Color tmpColor = item.color;
        // The item's alpha replaces the color's own alpha, and all four corners share the one
        // color.
        tmpColor.a = item.alpha;
        cols.Add(tmpColor);
        cols.Add(tmpColor);
        cols.Add(tmpColor);
        cols.Add(tmpColor);
        uvs.Add(uv0);
        uvs.Add(uv1);
        uvs.Add(uv2);
        uvs.Add(uv3);
        // Two triangles, 0-1-2 and 2-3-0, cover the corners in top-left, top-right, bottom-right,
        // bottom-left order.
        indices.Add(index);
        indices.Add(index + 1);
        indices.Add(index + 2);
        indices.Add(index + 2);
        indices.Add(index + 3);
        indices.Add(index);
        index += 4;
    }

    /// <summary>
    /// Appends one quad's corners in top-left, top-right, bottom-right, bottom-left order. The size
    /// is multiplied by the transform scale, and the pivot picks an offset that places that pivot
    /// point at the origin. Then x is shifted by vx and y by minus vy. Example: Center at 100x50
    /// and scale 1 gives corners from (-50, 25) to (50, -25); with position (10, 20), v0 becomes
    /// (-40, 5). A pivot not listed keeps both offsets zero, the same as BottomLeft.
    /// </summary>
    protected void drawSpriteVertices(UIWidget.Pivot pivot, float vx, float vy, float vw, float vh, Vector3 scale, List<Vector3> verts)
    {
        float offsetX = 0.0f;
        float offsetY = 0.0f;
        vw *= scale.x;
        vh *= scale.y;
        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                offsetX = 0.0f;
                offsetY = -vh;
                break;
            case UIWidget.Pivot.Top:
                offsetX = -vw * 0.5f;
                offsetY = -vh;
                break;
            case UIWidget.Pivot.TopRight:
                offsetX = -vw;
                offsetY = -vh;
                break;
            case UIWidget.Pivot.Left:
                offsetX = 0.0f;
                offsetY = -vh*0.5f;
                break;
            case UIWidget.Pivot.Center:
                offsetX = -vw * 0.5f;
                offsetY = -vh * 0.5f;
                break;
            case UIWidget.Pivot.Right:
                offsetX = -vw;
                offsetY = -vh * 0.5f;
                break;
            case UIWidget.Pivot.BottomLeft:
                offsetX = 0.0f;
                offsetY = 0.0f;
                break;
            case UIWidget.Pivot.Bottom:
                offsetX = -vw*0.5f;
                offsetY = 0.0f;
                break;
            case UIWidget.Pivot.BottomRight:
                offsetX = -vw;
                offsetY = 0.0f;
                break;
        }

        Vector3 v0 = Vector3.zero;
        Vector3 v1 = Vector3.zero;
        Vector3 v2 = Vector3.zero;
        Vector3 v3 = Vector3.zero;

        v0.x = 0 + offsetX;
        v0.y = 1 * vh + offsetY;
        v0.z = 0;
        v1.x = 1 * vw + offsetX;
        v1.y = 1 * vh + offsetY;
        v1.z = 0;
        v2.x = 1 * vw + offsetX;
        v2.y = 0 + offsetY;
        v2.z = 0;
        v3.x = 0 + offsetX;
        v3.y = 0 + offsetY;
        v3.z = 0;

        v0.x += vx;
        v1.x += vx;
        v2.x += vx;
        v3.x += vx;
        // y is subtracted, so a larger local y moves the quad down in mesh space.
        v0.y -= vy;
        v1.y -= vy;
        v2.y -= vy;
        v3.y -= vy;
        verts.Add(v0);
        verts.Add(v1);
        verts.Add(v2);
        verts.Add(v3);
    }
    #endregion wrapper

    #region helper
    protected void updateCollider()
    {
        // do nothing...
    }

    protected float getVerticesWidth(UISpriteData sptData)
    {
        // Atlas pixel size times SizePercent times scale. For example, 64 px with SizePercent 1
        // and scale 2 gives 128.
        return sptData.width * SizePercent * m_scale;
    }

    protected float getVerticesHeight(UISpriteData sptData)
    {
        return sptData.height * SizePercent * m_scale;
    }

    protected int compareDepth(MeshUIBatchItemWrapper itemA, MeshUIBatchItemWrapper itemB)
    {
        // Negative when itemA has the lower depth, which gives ascending order for List.Sort.
        return itemA.depth - itemB.depth;
    }
    #endregion helper

    #region callback
    protected override void onLocalAlphaChange(float value)
    {
        base.onLocalAlphaChange(value);
        if(m_batchItems.Count > 0)
        {
            int imax = m_batchItems.Count;
            for (int i = 0; i < imax; ++i)
            {
                // Each item gets the wrapper's globalAlpha, read after the base handler has run,
                // rather than the value passed in.
                m_batchItems[i].basicAlpha = globalAlpha;
            }
        }
    }

    protected override void onDestroyTextureInner()
    {
        base.onDestroyTextureInner();
        // The atlas reference is dropped, so isRenderAvailable returns false afterwards. Items are
        // disposed before the list is cleared.
        m_atlas = null;
        if (m_batchItems.Count > 0)
        {
            for (int i = 0, imax = m_batchItems.Count; i < imax; ++i)
            {
                m_batchItems[i].dispose();
            }
            m_batchItems.Clear();
        }
    }
    #endregion callback
}
