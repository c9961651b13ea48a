/*
 * Renders a text string as a mesh of glyph quads taken from a dynamic font's texture. Property
 * setters store the new value and call tryUpdateTexture, and drawTextureInner then runs drawText.
 * drawText requests the glyphs, lays the characters out line by line and may add shadow and
 * outline copies. It then shifts the mesh for the pivot and records the measured size. Enabled
 * labels sit in a static list so that updateLabels can request a rebuild of each one. OnEnable,
 * OnDisable and the font setter add and remove active-font usage for the dynamic font.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MeshUILabelWrapper : MeshUIWrapperBase
{
    #region field
    [HideInInspector][SerializeField]
    private string m_text = string.Empty;
    [HideInInspector][SerializeField]
    private UIFont m_font;
    [HideInInspector][SerializeField]
    private int m_fontSize;
    [HideInInspector][SerializeField]
    private FontStyle m_fontStyle;
    [HideInInspector][SerializeField]
    private int m_maxLines = 0;
    [HideInInspector][SerializeField]
    private float m_spacingX = 0.0f;
    [HideInInspector][SerializeField]
    private float m_spacingY = 0.0f;
    [HideInInspector][SerializeField]
    private float m_scale = 1.0f;
    [HideInInspector][SerializeField]
    private bool m_enableShadow = false;
    [HideInInspector][SerializeField]
    private Color m_shadowColor = Color.black;
    [HideInInspector][SerializeField]
    private Vector2 m_shadowOffset = Vector2.one;
    [HideInInspector][SerializeField]
    private bool m_enableOutline = false;
    [HideInInspector][SerializeField]
    private Color m_outlineColor = Color.black;
    [HideInInspector][SerializeField]
    private Vector2 m_outlineSize = Vector2.one;
    [HideInInspector][SerializeField]
    private bool m_smoothOutline = false;

    /// <summary>
    /// Width of the widest line and summed line heights from the last drawText, in mesh units,
    /// before the pivot offset.
    /// </summary>
    [HideInInspector][SerializeField]
    private float m_textWidth;
    [HideInInspector][SerializeField]
    private float m_textHeight;

    /// <summary>
    /// Invoked at the end of every drawText with this label, after textWidth and textHeight are
    /// updated.
    /// </summary>
    private UIStatic.UIDelegate<MeshUILabelWrapper> m_labelTextureUpdateCallback;
    #endregion field

    /// <summary>
    /// Holds the enabled labels: OnEnable adds each one and OnDisable removes it, so updateLabels
    /// visits the labels that are currently enabled.
    /// </summary>
    private static BetterList<MeshUILabelWrapper> m_list = new BetterList<MeshUILabelWrapper>();
    #region handler
    public static void updateLabels()
    {
        for (int i = 0; i < m_list.size; ++i)
        {
            m_list.buffer[i].tryUpdateTexture();
        }
    }

    public void setLabelTextureUpdateCallback(UIStatic.UIDelegate<MeshUILabelWrapper> callback)
    {
        m_labelTextureUpdateCallback = callback;
    }
    #endregion handler

    #region life cycle
    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with removeActiveFontUsage in OnDisable for the same font.
        m_list.Add(this);
        if (m_font != null)
        {
            UILabel.addActiveFontUsage(m_font.dynamicFont);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_list.Remove(this);
        if (m_font != null)
        {
            UILabel.removeActiveFontUsage(m_font.dynamicFont);
        }
    }

    protected override void onDestroyInner()
    {
        base.onDestroyInner();
        m_font = null;
    }
    #endregion life cycle

    protected override string namePrefix
    {
        get { return "UILbMesh"; }
    }

    protected override string getShaderName()
    {
        return "Unlit/Text";
    }

    #region attribute
    public string text
    {
        get { return m_text; }
        set
        {
            if (m_text == value)
            {
                return;
            }
            m_text = value;
            tryUpdateTexture();
        }
    }

    public UIFont font
    {
        get { return m_font; }
        set
        {
            if (m_font == value)
            {
                return;
            }
            // The old font's usage is released before the switch, so each add has a matching
            // remove for that font.
            if (m_font != null)
            {
                UILabel.removeActiveFontUsage(m_font.dynamicFont);
            }
            m_font = value;
            if (m_font != null)
            {
                // A zero font size is taken from the dynamic font, so it becomes 32 if that font
                // reports 32. A size that is already set is kept.
                if(m_font.dynamicFont != null && m_fontSize == 0)
                {
                    m_fontSize = m_font.dynamicFont.fontSize;
                }
                UILabel.addActiveFontUsage(m_font.dynamicFont);
            }
            // The material comes from the font, so it is refreshed before the mesh rebuild.
            updateMainMaterial();
            tryUpdateTexture();
        }
    }

    public int fontSize
    {
        get
        {
            return m_fontSize;
        }
        set
        {
            if (m_fontSize == value)
            {
                return;
            }
            m_fontSize = value;
            tryUpdateTexture();
        }
    }
    
    public int maxLines
    {
        get { return m_maxLines; }
        set
        {
            if (m_maxLines == value)
            {
                return;
            }
            m_maxLines = value;
        }
    }

    public float spacingX
    {
        get { return m_spacingX; }
        set
        {
            if (m_spacingX == value)
            {
                return;
            }
            m_spacingX = value;
            tryUpdateTexture();
        }
    }

    public float spacingY
    {
        get { return m_spacingY; }
        set
        {
            if (m_spacingY == value)
            {
                return;
            }
            m_spacingY = value;
            tryUpdateTexture();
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

    public bool enableShadow
    {
        get { return m_enableShadow; }
        set
        {
            if (m_enableShadow == value)
            {
                return;
            }
            m_enableShadow = value;
            tryUpdateTexture();
        }
    }

    public Color shadowColor
    {
        get { return m_shadowColor; }
        set
        {
            if (m_shadowColor == value)
            {
                return;
            }
            m_shadowColor = value;
            tryUpdateTexture();
        }
    }

    public Vector2 shadowOffset
    {
        get { return m_shadowOffset; }
        set
        {
            if (m_shadowOffset == value)
            {
                return;
            }
            m_shadowOffset = value;
            tryUpdateTexture();
        }
    }

    public bool enableOutline
    {
        get { return m_enableOutline; }
        set
        {
            if (m_enableOutline == value)
            {
                return;
            }
            m_enableOutline = value;
            tryUpdateTexture();
        }
    }

    public Color outlineColor
    {
        get { return m_outlineColor; }
        set
        {
            if (m_outlineColor == value)
            {
                return;
            }
            m_outlineColor = value;
            tryUpdateTexture();
        }
    }

    public Vector2 outlineSize
    {
        get { return  m_outlineSize; }
        set
        {
            if (m_outlineSize == value)
            {
                return;
            }
            m_outlineSize = value;
            tryUpdateTexture();
        }
    }

    public bool smoothOutline
    {
        get { return m_smoothOutline; }
        set
        {
            if (m_smoothOutline == value)
            {
                return;
            }
            m_smoothOutline = value;
            tryUpdateTexture();
        }
    }

    public float textWidth
    {
        get { return m_textWidth; }
    }

    public float textHeight
    {
        get { return m_textHeight; }
    }
    #endregion attribute

    public void setText(string txt, bool updateNow = false)
    {
        // Identical text returns at once, even with updateNow. Otherwise the text setter requests
        // a rebuild, and updateNow also calls updateTextureAtOnce.
        if(text == txt)
        {
            return;
        }
        text = txt;
        if (updateNow)
        {
            updateTextureAtOnce();
        }
    }

    protected void onFontRebuild()
    {
        tryUpdateTexture();
    }

    protected override bool isRenderAvailable()
    {
        // Needs a font, its dynamic font and non-empty text.
        return m_font != null && m_font.dynamicFont != null && !string.IsNullOrEmpty(m_text);
    }

    #region wrapper
    public override Texture getMainTexture()
    {
        if (m_font != null && m_font.dynamicFont != null)
        {
            // The glyph UVs built by getCharGlyph index this texture.
            return m_font.dynamicFont.material.mainTexture;
        }
        else
        {
            return base.getMainTexture();
        }
    }

    public override Material getOriginalMaterial()
    {
        if (m_font != null && m_font.dynamicFont != null)
        {
            return m_font.dynamicFont.material;
        }
        else
        {
            return base.getOriginalMaterial();
        }
    }

    protected override bool drawTextureInner(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        drawText(m_text, verts, uvs, cols, indices);
        return true;
    }

    protected void drawText(string text, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        // x and y are the pen. vw is the current line's width so far and vh its tallest glyph. th
        // is the widest line and finalY the summed line heights; the pivot step reuses both.
        int tmpLen = text.Length;
        float x = 0.0f;
        float y = 0.0f;
        float vw = 0.0f;
        float vh = 0.0f;
        float tw = 0.0f;
        float th = 0.0f;
        float finalY = 0.0f;
        // Converts font pixels to mesh units: fontSize 24 at scale 1 gives 0.024, so a 20 px glyph
        // is 0.48 wide.
        float scale = (float)fontSize * 0.001f * m_scale;
        Color fullColor = this.color;
        Color halfColor = new Color(fullColor.r, this.color.g, this.color.b, this.color.a);
        halfColor.a = this.color.a * 0.5f;
        // Running vertex count shared by every quad, main or effect, so indices always match the
        // vertex buffer.
        int usedCharCount = 0;
        int lineCount = 0;

        // Glyphs must be in the font texture before GetCharacterInfo can return them, and
        // requesting the whole string once covers every character.
        m_font.dynamicFont.RequestCharactersInTexture(text);

        UnityEngine.CharacterInfo mTempChar;
        char ch;
        for (int i = 0; i < tmpLen; ++i)
        {
            ch = text[i];
            if (ch == '\n')
            {
                // A newline ends a line; with maxLines 2, the second newline stops the loop, so
                // two lines are drawn. Otherwise the pen returns to x 0 and drops by the line's
                // tallest glyph plus spacingY times scale. th keeps the widest line, and finalY
                // adds this line's height without the spacing.
                lineCount++;
                if(m_maxLines != 0 && lineCount >= m_maxLines)
                {
                    break;
                }
                x = 0.0f;
                y -= vh;
                y -= this.m_spacingY * scale;
                th = Mathf.Max(vw, th);
                finalY += vh;
                vw = 0.0f;
                vh = 0;
                continue;
            }
            else if (ch < ' ')
            {
                // Other control characters below space draw nothing and do not move the pen.
                continue;
            }

            // A character the font cannot supply is skipped without moving the pen.
            if (m_font.dynamicFont.GetCharacterInfo(ch, out mTempChar))
            {
                if (m_enableOutline || m_enableShadow)
                {
                    // Effect copies use their own pen values, so the main glyph's x, y, vw and vh
                    // are not moved by them.
                    float progVw = vw;
                    float progVh = vh;
                    float progX = x;
                    float progY = y;
                    if (m_enableShadow)
                    {
                        if (m_enableOutline)
                        {
                            // The shadow sits to the right of and below the glyph by shadowOffset,
                            // pushed further out by outlineSize when both are on. For example,
                            // offset (1, 1) and outline (1, 1) at scale 0.024 place it 0.048 right
                            // and 0.048 down.
                            progX = x + outlineSize.x * scale + shadowOffset.x * scale;
                            progY = y - outlineSize.y * scale - shadowOffset.y * scale;
                        }
                        else
                        {
                            progX = x + shadowOffset.x * scale;
                            progY = y - shadowOffset.y * scale;
                        }
                        // Each layer is drawn twice at the same spot: the first call leaves the
                        // pen in place and the second advances it.
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, shadowColor, 0.0f, scale, false);
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, shadowColor, 0.0f, scale);
                    }
                    if (m_enableOutline)
                    {
                        // Outline copies go to the four diagonal neighbors at outlineSize.
                        progX = x - outlineSize.x * scale;
                        progY = y + outlineSize.y * scale;
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);

                        progX = x + outlineSize.x * scale;
                        progY = y + outlineSize.y * scale;
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);

                        progX = x - outlineSize.x * scale;
                        progY = y - outlineSize.y * scale;
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);

                        progX = x + outlineSize.x * scale;
                        progY = y - outlineSize.y * scale;
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                        drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);
                        
                        // Smooth outlines add the four straight neighbors, giving eight outline
                        // copies per character.
                        if(m_smoothOutline)
                        {
                            progX = x - outlineSize.x * scale;
                            progY = y;
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);

                            progX = x + outlineSize.x * scale;
                            progY = y;
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);

                            progX = x;
                            progY = y - outlineSize.y * scale;
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);

                            progX = x;
                            progY = y + outlineSize.y * scale;
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale, false);
                            drawCharacter(mTempChar, ref usedCharCount, ref progX, ref progY, ref progVw, ref progVh, verts, uvs, cols, indices, outlineColor, 0.0f, scale);

                        }
                    }
                }
                // The main glyph follows its shadow and outline quads in the buffers. The
                // halfColor and color quads share one position, and only the second advances x.
                drawCharacter(mTempChar, ref usedCharCount, ref x, ref y, ref vw, ref vh, verts, uvs, cols, indices, halfColor, 0.0f, scale, false);
                drawCharacter(mTempChar, ref usedCharCount, ref x, ref y, ref vw, ref vh, verts, uvs, cols, indices, this.color, 0.0f, scale);
                // spacingX is added after each glyph, and vw takes the pen position as the line
                // width so far.
                x += this.m_spacingX * scale;
                vw = x;
            }
        }
        // The last line has no trailing newline, so its width and height are folded in here.
        th = Mathf.Max(vw, th);
        finalY += vh;
        // Layout grows right and down from the origin, which is the TopLeft case; other pivots
        // shift the mesh. Example: Center with th 100 and finalY 30 gives applyOffset(-50, 15).
        if (this.pivot != UIWidget.Pivot.TopLeft)
        {
            vw = 0;
            vh = 0;
            switch(this.pivot)
            {
                case UIWidget.Pivot.Top:
                    vw = -th * 0.5f;
                    break;
                case UIWidget.Pivot.TopRight:
                    vw = -th;
                    break;
                case UIWidget.Pivot.Left:
                    vh = finalY * 0.5f;
                    break;
                case UIWidget.Pivot.Center:
                    vw = -th * 0.5f;
                    vh = finalY * 0.5f;
                    break;
                case UIWidget.Pivot.Right:
                    vw = -th;
                    vh = finalY * 0.5f;
                    break;
                case UIWidget.Pivot.BottomLeft:
                    vh = finalY;
                    break;
                case UIWidget.Pivot.Bottom:
                    vw = -th * 0.5f;
                    vh = finalY;
                    break;
                case UIWidget.Pivot.BottomRight:
                    vw = -th;
                    vh = finalY;
                    break;
            }
            applyOffset(vw, vh);
        }
        m_textWidth = th;
        m_textHeight = finalY;
        if(m_labelTextureUpdateCallback != null)
        {
            m_labelTextureUpdateCallback(this);
        }
    }

    /// <summary>
    /// Appends one glyph quad at pen (vx, vy) and raises vh to the glyph's height. Corners go
    /// bottom-left, bottom-right, top-right, top-left with UVs u1, u2, u3, u0. The color's alpha is
    /// replaced by the label's alpha, so halfColor and the effect colors keep only their RGB. index
    /// grows by 4 even when updateValues is false.
    /// </summary>
    protected void drawCharacter(UnityEngine.CharacterInfo charInfo, ref int index, ref float vx, ref float vy, ref float vw, ref float vh, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices, Color col, float baseline = 0.0f, float scale = 1.0f, bool updateValues = true)
    {
        NGUIText.GlyphInfo tmpGlyph = getCharGlyph(charInfo, baseline, scale);
        float th = Mathf.Abs(tmpGlyph.v1.y - tmpGlyph.v0.y);
        float cx = vx + tmpGlyph.v0.x;
        float cy = vy + tmpGlyph.v0.y;
        float cw = vx + tmpGlyph.v1.x;
        float ch = vy + tmpGlyph.v1.y;
        vh = Mathf.Max(vh, th);
        verts.Add(new Vector3(cx, ch));
        verts.Add(new Vector3(cw, ch));
        verts.Add(new Vector3(cw, cy));
        verts.Add(new Vector3(cx, cy));
        uvs.Add(new Vector2(tmpGlyph.u1.x, tmpGlyph.u1.y));
        uvs.Add(new Vector2(tmpGlyph.u2.x, tmpGlyph.u2.y));
        uvs.Add(new Vector2(tmpGlyph.u3.x, tmpGlyph.u3.y));
        uvs.Add(new Vector2(tmpGlyph.u0.x, tmpGlyph.u0.y));
        col.a = this.alpha;
        cols.Add(col);
        cols.Add(col);
        cols.Add(col);
        cols.Add(col);
        indices.Add(index);
        indices.Add(index + 1);
        indices.Add(index + 2);
        indices.Add(index + 2);
        indices.Add(index + 3);
        indices.Add(index);
        if (updateValues)
        {
            // The pen advances by the glyph's right edge (v1.x), or by advance when the quad has no
            // width, so the gap between glyphs follows the glyph bounds and spacingX.
            vx += (tmpGlyph.v1.x != tmpGlyph.v0.x) ? tmpGlyph.v1.x : tmpGlyph.advance;
        }
        index += 4;
    }

    /// <summary>
    /// Builds glyph geometry from Unity's CharacterInfo: v0 is the top-left and v1 the bottom-right
    /// corner, with the top at yMax minus baseline. For flipped glyphs, u1 and u3 take the swapped
    /// UV corners. Positions are rounded to whole font pixels before scaling, so x 1.4 becomes 1
    /// and then 0.024 at scale 0.024; the advance is scaled too.
    /// </summary>
    protected NGUIText.GlyphInfo getCharGlyph(UnityEngine.CharacterInfo mTempChar, float baseline = 0.0f, float scale = 1.0f)
    {
        NGUIText.GlyphInfo tmpGlyph = new NGUIText.GlyphInfo();

        tmpGlyph.v0.x = mTempChar.vert.xMin;
        tmpGlyph.v1.x = tmpGlyph.v0.x + mTempChar.vert.width;
        tmpGlyph.v0.y = mTempChar.vert.yMax - baseline;
        tmpGlyph.v1.y = tmpGlyph.v0.y - mTempChar.vert.height;

        tmpGlyph.u0.x = mTempChar.uv.xMin;
        tmpGlyph.u0.y = mTempChar.uv.yMin;
        tmpGlyph.u2.x = mTempChar.uv.xMax;
        tmpGlyph.u2.y = mTempChar.uv.yMax;
        if (mTempChar.flipped)
        {
            tmpGlyph.u1 = new Vector2(tmpGlyph.u2.x, tmpGlyph.u0.y);
            tmpGlyph.u3 = new Vector2(tmpGlyph.u0.x, tmpGlyph.u2.y);
        }
        else
        {
            tmpGlyph.u1 = new Vector2(tmpGlyph.u0.x, tmpGlyph.u2.y);
            tmpGlyph.u3 = new Vector2(tmpGlyph.u2.x, tmpGlyph.u0.y);
        }
        tmpGlyph.advance = mTempChar.width;
        tmpGlyph.channel = 0;
        tmpGlyph.v0.x = Mathf.Round(tmpGlyph.v0.x);
        tmpGlyph.v0.y = Mathf.Round(tmpGlyph.v0.y);
        tmpGlyph.v1.x = Mathf.Round(tmpGlyph.v1.x);
        tmpGlyph.v1.y = Mathf.Round(tmpGlyph.v1.y);

        float sharpness = scale;

        if (sharpness != 1.0f)
        {
            tmpGlyph.v0 *= sharpness;
            tmpGlyph.v1 *= sharpness;
            tmpGlyph.advance *= sharpness;
        }
        return tmpGlyph;
    }
    #endregion wrapper

    #region callback
    /// <summary>
    /// Pivot, color and alpha are baked into the vertices and colors, so each of these changes
    /// rebuilds the mesh.
    /// </summary>
    protected override void onPivotChange(UIWidget.Pivot value)
    {
        base.onPivotChange(value);
        tryUpdateTexture();
    }

    protected override void onColorChange(Color value)
    {
        base.onColorChange(value);
        tryUpdateTexture();
    }

    protected override void onAlphaChange(float value)
    {
        base.onAlphaChange(value);
        tryUpdateTexture();
    }

    protected override void onDestroyTextureInner()
    {
        base.onDestroyTextureInner();
        // With the font gone, isRenderAvailable is false until a font is set again.
        m_font = null;
        m_labelTextureUpdateCallback = null;
    }
    #endregion callback
}
