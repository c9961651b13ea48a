// NGUI stand-in (UI plug-in replacement): UILabel, a text widget holding its text, font, size, colours and effects; its printed size is laid out by NGUIText's estimate, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a label's text and display settings and keeps a laid-out copy of the text current, without
/// rendering anything. Most setters set shouldBeProcessed. The processedText and printedSize
/// getters, OnStart and MakePixelPerfect then run ProcessText. ProcessText copies the settings into
/// the static NGUIText state through UpdateNGUIText and wraps the text. Under ShrinkContent it
/// lowers the size one step at a time until the text fits, and under ResizeFreely or ResizeHeight
/// it resizes the widget. The character and link lookups read that layout back from the same
/// NGUIText state, so they call UpdateNGUIText first.
/// </summary>
public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    [HideInInspector][SerializeField] Font mTrueTypeFont;
    [HideInInspector][SerializeField] UIFont mFont;
    [HideInInspector][SerializeField] string mText = "";
    [HideInInspector][SerializeField] int mFontSize = 16;
    [HideInInspector][SerializeField] FontStyle mFontStyle = FontStyle.Normal;
    [HideInInspector][SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [HideInInspector][SerializeField] bool mEncoding = true;
    [HideInInspector][SerializeField] int mMaxLineCount = 0;
    [HideInInspector][SerializeField] Effect mEffectStyle = Effect.None;
    [HideInInspector][SerializeField] Color mEffectColor = Color.black;
    [HideInInspector][SerializeField] Color mShadowColor = Color.black;
    [HideInInspector][SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
    [HideInInspector][SerializeField] Vector2 mEffectDistance = Vector2.one;
    [HideInInspector][SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [HideInInspector][SerializeField] bool mApplyGradient = false;
    [HideInInspector][SerializeField] Color mGradientTop = Color.white;
    [HideInInspector][SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    [HideInInspector][SerializeField] int mSpacingX = 0;
    [HideInInspector][SerializeField] int mSpacingY = 0;

    bool mShouldBeProcessed = true;
    string mProcessedText = null;
    Vector2 mCalculatedSize = Vector2.zero;
    float mScale = 1f;
    int mPrintedSize = 0;

    /// <summary>Dynamic fonts in use by labels drawn outside NGUI, with their use counts.</summary>
    static Dictionary<Font, int> mFontUsage = new Dictionary<Font, int>();

    static public void addActiveFontUsage(Font font)
    {
        if (font == null) return;
        int count;
        mFontUsage.TryGetValue(font, out count);
        mFontUsage[font] = count + 1;
    }

    static public void removeActiveFontUsage(Font font)
    {
        if (font == null) return;
        int count;
        if (!mFontUsage.TryGetValue(font, out count)) return;
        if (count <= 1) mFontUsage.Remove(font);
        else mFontUsage[font] = count - 1;
    }

    bool shouldBeProcessed
    {
        get { return mShouldBeProcessed; }
        set
        {
            if (value)
            {
                mChanged = true;
                mShouldBeProcessed = true;
            }
            else mShouldBeProcessed = false;
        }
    }

    public override bool isAnchoredHorizontally { get { return base.isAnchoredHorizontally || mOverflow == Overflow.ResizeFreely; } }

    public override bool isAnchoredVertically
    {
        get { return base.isAnchoredVertically || mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight; }
    }

    public override Material material
    {
        get
        {
            if (mFont != null) return mFont.material;
            if (mTrueTypeFont != null) return mTrueTypeFont.material;
            return null;
        }
        // Assigning a material does nothing in this stub, and the getter always comes from the
        // font. In NGUI, the setter stores the label's own material and marks the label changed.
        set { }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set
        {
            if (mFont != value)
            {
                mFont = value;
                mTrueTypeFont = null;
                MarkAsChanged();
            }
        }
    }

    public Font trueTypeFont
    {
        get
        {
            if (mTrueTypeFont != null) return mTrueTypeFont;
            return (mFont != null ? mFont.dynamicFont : null);
        }
        set
        {
            if (mTrueTypeFont != value)
            {
                mTrueTypeFont = value;
                mFont = null;
                MarkAsChanged();
            }
        }
    }

    public Object ambigiousFont
    {
        get { return (mFont != null) ? (Object)mFont : (Object)mTrueTypeFont; }
        set
        {
            UIFont bf = value as UIFont;
            if (bf != null) bitmapFont = bf;
            else trueTypeFont = value as Font;
        }
    }

    public string text
    {
        get { return mText; }
        set
        {
            if (mText == value) return;

            if (string.IsNullOrEmpty(value))
            {
                if (!string.IsNullOrEmpty(mText))
                {
                    mText = "";
                    MarkAsChanged();
                    ProcessAndRequest();
                }
            }
            else if (mText != value)
            {
                mText = value;
                MarkAsChanged();
                ProcessAndRequest();
            }

            if (autoResizeBoxCollider) ResizeCollider();
        }
    }

    /// <summary>The size the text is laid out at: fontSize, or the bitmap font's own size when fontSize is 0.</summary>
    public int defaultFontSize { get { return (mFontSize > 0) ? mFontSize : (mFont != null ? mFont.defaultSize : 16); } }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            value = Mathf.Clamp(value, 0, 256);
            if (mFontSize != value)
            {
                mFontSize = value;
                shouldBeProcessed = true;
                ProcessAndRequest();
            }
        }
    }

    public FontStyle fontStyle
    {
        get { return mFontStyle; }
        set
        {
            if (mFontStyle != value)
            {
                mFontStyle = value;
                shouldBeProcessed = true;
                ProcessAndRequest();
            }
        }
    }

    public NGUIText.Alignment alignment
    {
        get { return mAlignment; }
        set
        {
            if (mAlignment != value)
            {
                mAlignment = value;
                shouldBeProcessed = true;
                ProcessAndRequest();
            }
        }
    }

    public bool applyGradient
    {
        get { return mApplyGradient; }
        set { if (mApplyGradient != value) { mApplyGradient = value; MarkAsChanged(); } }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { if (mGradientTop != value) { mGradientTop = value; if (mApplyGradient) MarkAsChanged(); } }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { if (mGradientBottom != value) { mGradientBottom = value; if (mApplyGradient) MarkAsChanged(); } }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { if (mSpacingX != value) { mSpacingX = value; MarkAsChanged(); } }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set { if (mSpacingY != value) { mSpacingY = value; MarkAsChanged(); } }
    }

    public NGUIText.SymbolStyle symbolStyle
    {
        get { return mSymbols; }
        set { if (mSymbols != value) { mSymbols = value; shouldBeProcessed = true; } }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            if (mOverflow != value)
            {
                mOverflow = value;
                shouldBeProcessed = true;
            }
        }
    }

    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set
        {
            if (mMaxLineCount != value)
            {
                mMaxLineCount = Mathf.Max(value, 0);
                shouldBeProcessed = true;
                if (overflowMethod == Overflow.ShrinkContent) MakePixelPerfect();
            }
        }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { if (mEffectStyle != value) { mEffectStyle = value; shouldBeProcessed = true; } }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { if (mEffectColor != value) { mEffectColor = value; if (mEffectStyle != Effect.None) shouldBeProcessed = true; } }
    }

    /// <summary>Colour of the drop shadow drawn besides the effect (outline) colour.</summary>
    public Color shadowColor
    {
        get { return mShadowColor; }
        set { if (mShadowColor != value) { mShadowColor = value; MarkAsChanged(); } }
    }

    public Vector2 effectDistance
    {
        get { return mEffectDistance; }
        set { if (mEffectDistance != value) { mEffectDistance = value; shouldBeProcessed = true; } }
    }

    /// <summary>The text as laid out: wrapped and cut to the label's area.</summary>
    public string processedText
    {
        get
        {
            if (shouldBeProcessed || mProcessedText == null) ProcessText();
            return mProcessedText;
        }
    }

    /// <summary>Size of the laid-out text in local units.</summary>
    public Vector2 printedSize
    {
        get
        {
            if (shouldBeProcessed || mProcessedText == null) ProcessText();
            return mCalculatedSize;
        }
    }

    public override int width
    {
        get { return base.width; }
        set
        {
            if (base.width != value)
            {
                base.width = value;
                shouldBeProcessed = true;
            }
        }
    }

    public override int height
    {
        get { return base.height; }
        set
        {
            if (base.height != value)
            {
                base.height = value;
                shouldBeProcessed = true;
            }
        }
    }

    public override void MarkAsChanged()
    {
        shouldBeProcessed = true;
        base.MarkAsChanged();
    }

    void ProcessAndRequest()
    {
        ProcessText();
    }

    public void ProcessText() { ProcessText(false, true); }

    /// <summary>Lays out the text by the overflow method; resizes the widget for ResizeFreely and ResizeHeight.</summary>
    void ProcessText(bool legacyMode, bool full)
    {
        mChanged = true;
        mShouldBeProcessed = false;

        // Both factors stay at 1 in this stub, so the region is always the whole widget rectangle.
        // NGUI scales the rectangle by the widget's drawRegion instead.
        float regionX = 1f;
        float regionY = 1f;

        NGUIText.rectWidth = legacyMode ? (mWidth != 1 ? mWidth : 1000000) : mWidth;
        NGUIText.rectHeight = legacyMode ? (mHeight != 1 ? mHeight : 1000000) : mHeight;
        NGUIText.regionWidth = (regionX != 1f) ? Mathf.RoundToInt(NGUIText.rectWidth * regionX) : NGUIText.rectWidth;
        NGUIText.regionHeight = (regionY != 1f) ? Mathf.RoundToInt(NGUIText.rectHeight * regionY) : NGUIText.rectHeight;

        mPrintedSize = Mathf.Abs(legacyMode ? Mathf.RoundToInt(cachedTransform.localScale.x) : defaultFontSize);
        mScale = 1f;

        if (NGUIText.regionWidth < 1 || NGUIText.regionHeight < 0)
        {
            mProcessedText = "";
            mCalculatedSize = Vector2.zero;
            return;
        }

        if (mOverflow == Overflow.ResizeFreely)
        {
            NGUIText.rectWidth = 1000000;
            NGUIText.regionWidth = 1000000;
        }

        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
        {
            NGUIText.rectHeight = 1000000;
            NGUIText.regionHeight = 1000000;
        }

        if (mPrintedSize > 0)
        {
            for (int ps = mPrintedSize; ps > 0; --ps)
            {
                mScale = (float)ps / mPrintedSize;
                NGUIText.fontScale = mScale;
                UpdateNGUIText();
                NGUIText.fontScale = mScale;
                NGUIText.Update(false);

                bool fits = NGUIText.WrapText(mText, out mProcessedText, true);

                if (mOverflow == Overflow.ShrinkContent && !fits)
                {
                    if (--ps > 1) { ++ps; continue; }
                    else break;
                }
                else if (mOverflow == Overflow.ResizeFreely)
                {
                    mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);
                    mWidth = Mathf.Max(minWidth, Mathf.RoundToInt(mCalculatedSize.x));
                    mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
                    if ((mWidth & 1) == 1) ++mWidth;
                    if ((mHeight & 1) == 1) ++mHeight;
                }
                else if (mOverflow == Overflow.ResizeHeight)
                {
                    mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);
                    mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
                    if ((mHeight & 1) == 1) ++mHeight;
                }
                else
                {
                    mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);
                }

                if (legacyMode)
                {
                    width = Mathf.RoundToInt(mCalculatedSize.x);
                    height = Mathf.RoundToInt(mCalculatedSize.y);
                    cachedTransform.localScale = Vector3.one;
                }
                break;
            }
        }
        else
        {
            mProcessedText = "";
            mCalculatedSize = Vector2.zero;
            mScale = 1f;
        }

        NGUIText.fontScale = 1f;
    }

    /// <summary>Copies this label's settings into NGUIText (before NGUIText.WrapText and the like).</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mPrintedSize > 0 ? mPrintedSize : defaultFontSize;
        NGUIText.fontStyle = mFontStyle;
        NGUIText.rectWidth = mWidth;
        NGUIText.rectHeight = mHeight;
        NGUIText.regionWidth = mOverflow == Overflow.ResizeFreely ? 1000000 : mWidth;
        NGUIText.regionHeight = (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ? 1000000 : mHeight;
        NGUIText.gradient = mApplyGradient;
        NGUIText.gradientTop = mGradientTop;
        NGUIText.gradientBottom = mGradientBottom;
        NGUIText.encoding = mEncoding;
        // Premultiply and pixelDensity are fixed in this stub. NGUI works out premultiply from the
        // label's material shader and takes the pixel density from the UI root for dynamic fonts.
        NGUIText.premultiply = false;
        NGUIText.symbolStyle = mSymbols;
        NGUIText.maxLines = mMaxLineCount;
        NGUIText.spacingX = mSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.fontScale = mScale;
        NGUIText.bitmapFont = mFont;
        NGUIText.dynamicFont = trueTypeFont;
        NGUIText.pixelDensity = 1f;

        NGUIText.Alignment align = mAlignment;
        if (align == NGUIText.Alignment.Automatic)
        {
            Pivot p = pivot;
            if (p == Pivot.Left || p == Pivot.TopLeft || p == Pivot.BottomLeft) align = NGUIText.Alignment.Left;
            else if (p == Pivot.Right || p == Pivot.TopRight || p == Pivot.BottomRight) align = NGUIText.Alignment.Right;
            else align = NGUIText.Alignment.Center;
        }
        NGUIText.alignment = align;
        NGUIText.Update();
    }

    /// <summary>Sizes the widget to its text.</summary>
    public void AssumeNaturalSize()
    {
        mWidth = 100000;
        mHeight = 100000;
        ProcessText(false, true);
        mWidth = Mathf.Max(minWidth, Mathf.RoundToInt(mCalculatedSize.x));
        mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
        if ((mWidth & 1) == 1) ++mWidth;
        if ((mHeight & 1) == 1) ++mHeight;
        MarkAsChanged();
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mOverflow == Overflow.ResizeFreely) AssumeNaturalSize();
        else ProcessText(false, true);
    }

    /// <summary>Index of the character under a world position, -1 if none.</summary>
    public int GetCharacterIndexAtPosition(Vector3 worldPos)
    {
        Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
        string txt = processedText;
        if (string.IsNullOrEmpty(txt)) return -1;
        UpdateNGUIText();

        Vector2 offset = pivotOffset;
        float left = -offset.x * mWidth;
        float top = -offset.y * mHeight + mHeight;
        float areaWidth = mOverflow == Overflow.ResizeFreely ? mCalculatedSize.x : mWidth;
        int index = NGUIText.GetCharacterIndexAt(txt, new Vector2(local.x - left, local.y - top), areaWidth);
        if (index < 0) return -1;

        // Map the index in the wrapped text back to the label's own text.
        int src = 0;
        for (int i = 0; i < index && src < mText.Length; ++i)
        {
            if (txt[i] == mText[src]) ++src;
            else if (txt[i] == '\n')
            {
                if (mText[src] == ' ') ++src;
            }
            else ++src;
        }
        return src < mText.Length ? src : -1;
    }

    /// <summary>Local position of the character at index of text: the middle of its line, at its centre (or its left edge when center is false).</summary>
    public Vector2 getCharacterIndexPosition(int index, bool center = true)
    {
        string txt = processedText;
        UpdateNGUIText();
        if (string.IsNullOrEmpty(txt)) txt = "";

        // Index in the wrapped text of the text's character at index.
        int i = 0;
        int j = 0;
        while (i < index && i < mText.Length && j < txt.Length)
        {
            if (txt[j] == mText[i]) { ++i; ++j; }
            else if (txt[j] == '\n')
            {
                if (mText[i] == ' ') ++i;
                ++j;
            }
            else { ++i; ++j; }
        }

        int line = 0;
        int lineStart = 0;
        for (int k = 0; k < j && k < txt.Length; ++k)
        {
            if (txt[k] == '\n')
            {
                ++line;
                lineStart = k + 1;
            }
        }
        int lineEnd = txt.IndexOf('\n', lineStart);
        if (lineEnd < 0) lineEnd = txt.Length;

        float x = 0f;
        for (int k = lineStart; k < j && k < lineEnd; )
        {
            if (NGUIText.encoding)
            {
                int len = NGUIText.ParseSymbolLength(txt, k);
                if (len > 0) { k += len; continue; }
            }
            x += NGUIText.GetGlyphWidth(txt[k]) + NGUIText.finalSpacingX;
            ++k;
        }
        if (center && j < txt.Length && txt[j] != '\n') x += NGUIText.GetGlyphWidth(txt[j]) * 0.5f;

        float lineWidth = 0f;
        int count = 0;
        for (int k = lineStart; k < lineEnd; )
        {
            if (NGUIText.encoding)
            {
                int len = NGUIText.ParseSymbolLength(txt, k);
                if (len > 0) { k += len; continue; }
            }
            lineWidth += NGUIText.GetGlyphWidth(txt[k]);
            ++count;
            ++k;
        }
        if (count > 1) lineWidth += NGUIText.finalSpacingX * (count - 1);

        Vector2 offset = pivotOffset;
        float left = -offset.x * mWidth;
        float top = -offset.y * mHeight + mHeight;
        float lineHeight = NGUIText.finalSize * NGUIText.fontScale + NGUIText.spacingY * NGUIText.fontScale;
        float areaWidth = mOverflow == Overflow.ResizeFreely ? mCalculatedSize.x : mWidth;

        return new Vector2(left + NGUIText.AlignOffset(lineWidth, areaWidth) + x, top - line * lineHeight - NGUIText.finalSize * NGUIText.fontScale * 0.5f);
    }

    /// <summary>The target of the [url=...] link under the world position, or null.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(worldPos));
    }

    public string GetUrlAtCharacterIndex(int characterIndex)
    {
        if (characterIndex != -1 && characterIndex < mText.Length)
        {
            int linkStart = mText.LastIndexOf("[url=", characterIndex);
            if (linkStart != -1)
            {
                linkStart += 5;
                int linkEnd = mText.IndexOf("]", linkStart);
                if (linkEnd != -1)
                {
                    int urlEnd = mText.IndexOf("[/url]", linkEnd);
                    if (urlEnd == -1 || characterIndex <= urlEnd)
                        return mText.Substring(linkStart, linkEnd - linkStart);
                }
            }
        }
        return null;
    }

    protected override void OnInit()
    {
        base.OnInit();
        mShouldBeProcessed = true;
    }

    protected override void OnStart()
    {
        base.OnStart();
        ProcessText();
    }
}
