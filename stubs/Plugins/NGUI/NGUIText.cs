// NGUI stand-in (UI plug-in replacement): NGUIText, the text layout helper: alignment, glyph info, line wrapping and printed size; glyph widths are estimated from the font size (half width for Latin, full width for CJK), nothing is rendered.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

static public class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    public enum SymbolStyle
    {
        None,
        Normal,
        Colored,
    }

    public class GlyphInfo
    {
        public Vector2 v0;
        public Vector2 v1;
        public Vector2 u0;
        public Vector2 u1;
        public Vector2 u2;
        public Vector2 u3;
        public float advance = 0f;
        public int channel = 0;
    }

    static public UIFont bitmapFont;
    static public Font dynamicFont;
    static public GlyphInfo glyph = new GlyphInfo();

    static public int fontSize = 16;
    static public float fontScale = 1f;
    static public float pixelDensity = 1f;
    static public FontStyle fontStyle = FontStyle.Normal;
    static public Alignment alignment = Alignment.Left;
    static public Color tint = Color.white;

    static public int rectWidth = 1000000;
    static public int rectHeight = 1000000;
    static public int regionWidth = 1000000;
    static public int regionHeight = 1000000;
    static public int maxLines = 0;

    static public bool gradient = false;
    static public Color gradientBottom = Color.white;
    static public Color gradientTop = Color.white;

    static public bool encoding = false;
    static public float spacingX = 0f;
    static public float spacingY = 0f;
    static public bool premultiply = false;
    static public SymbolStyle symbolStyle;

    static public int finalSize = 0;
    static public float finalSpacingX = 0f;
    static public float finalLineHeight = 0f;
    static public float baseline = 0f;
    static public bool useSymbols = false;

    /// <summary>Recomputes the derived sizes after the settings above changed.</summary>
    static public void Update() { Update(true); }

    /// <summary>
    /// The request flag is ignored: no characters are requested from dynamicFont, baseline is never
    /// set, and useSymbols is always false, whereas NGUI requests a dynamic font's characters and
    /// turns useSymbols on when encoding is on and the bitmap font has symbols.
    /// </summary>
    static public void Update(bool request)
    {
        finalSize = Mathf.RoundToInt(fontSize / pixelDensity);
        finalSpacingX = spacingX * fontScale;
        finalLineHeight = (fontSize + spacingY) * fontScale;
        useSymbols = false;
    }

    /// <summary>Estimated advance of one character: full width for CJK and other wide scripts, half width otherwise.</summary>
    static public float GetGlyphWidth(int ch, int prev)
    {
        if (ch == '\n' || ch == '\r') return 0f;
        // prev is ignored, so no kerning is applied between a pair of characters, unlike NGUI,
        // which adds the bitmap font's kerning for the previous character to the advance.
        float size = finalSize * fontScale;
        if (ch >= 0x2E80 || (ch >= 0x1100 && ch <= 0x11FF)) return size;
        return Mathf.Round(size * 0.5f);
    }

    static public float GetGlyphWidth(int ch) { return GetGlyphWidth(ch, 0); }

    /// <summary>Length of the markup symbol ([RRGGBB], [-], [b], [url=...], ...) starting at index, 0 if none.</summary>
    static public int ParseSymbolLength(string text, int index)
    {
        int length = text.Length;
        if (index + 2 >= length || text[index] != '[') return 0;

        if (text[index + 1] == '-')
        {
            if (text[index + 2] == ']') return 3;
            return 0;
        }

        int close = text.IndexOf(']', index + 1);
        if (close < 0) return 0;
        string inner = text.Substring(index + 1, close - index - 1);

        switch (inner)
        {
            case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
            case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
                return close - index + 1;
        }

        if (inner.StartsWith("url=")) return close - index + 1;

        if (inner.Length == 6 || inner.Length == 8)
        {
            for (int i = 0; i < inner.Length; ++i)
            {
                char c = inner[i];
                bool hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
                if (!hex) return 0;
            }
            return close - index + 1;
        }
        return 0;
    }

    static public bool ParseSymbol(string text, ref int index)
    {
        int len = ParseSymbolLength(text, index);
        if (len == 0) return false;
        index += len;
        return true;
    }

    /// <summary>The text without its markup symbols.</summary>
    static public string StripSymbols(string text)
    {
        if (text == null) return null;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int len = ParseSymbolLength(text, i);
            if (len > 0) { i += len; continue; }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }

    static float LineWidth(string text, int start, int end)
    {
        float w = 0f;
        int count = 0;
        for (int i = start; i < end; )
        {
            if (encoding)
            {
                int len = ParseSymbolLength(text, i);
                if (len > 0) { i += len; continue; }
            }
            w += GetGlyphWidth(text[i]);
            ++count;
            ++i;
        }
        if (count > 1) w += finalSpacingX * (count - 1);
        return w;
    }

    /// <summary>Printed size of text (already wrapped): the widest line by the lines' total height.</summary>
    static public Vector2 CalculatePrintedSize(string text)
    {
        Vector2 v = Vector2.zero;
        if (string.IsNullOrEmpty(text)) return v;

        string[] lines = text.Split('\n');
        float maxW = 0f;
        for (int i = 0; i < lines.Length; ++i)
        {
            float w = LineWidth(lines[i], 0, lines[i].Length);
            if (w > maxW) maxW = w;
        }
        v.x = maxW;
        float lineSize = finalSize * fontScale;
        v.y = lines.Length * lineSize + (lines.Length - 1) * spacingY * fontScale;
        return v;
    }

    static public bool WrapText(string text, out string finalText) { return WrapText(text, out finalText, false, false); }

    static public bool WrapText(string text, out string finalText, bool keepCharCount) { return WrapText(text, out finalText, keepCharCount, false); }

    /// <summary>Breaks text into lines no wider than regionWidth (at spaces for Latin words, anywhere for CJK) and at most maxLines lines, or as many as fit regionHeight. False when text had to be cut.</summary>
    static public bool WrapText(string text, out string finalText, bool keepCharCount, bool wrapLineColors)
    {
        // keepCharCount and wrapLineColors are ignored: the space at a line break is always
        // dropped, so the result can be shorter than text, and colour symbols are not carried onto
        // the next line; in NGUI keepCharCount turns that space into the newline so the character
        // count stays the same, and wrapLineColors repeats the active colour at the start of each
        // new line.
        if (regionWidth < 1 || regionHeight < 1 || finalSize < 1)
        {
            finalText = "";
            return false;
        }
        if (string.IsNullOrEmpty(text))
        {
            finalText = text ?? "";
            return true;
        }

        float lineSize = finalSize * fontScale + spacingY * fontScale;
        int maxLineCount = (maxLines > 0) ? maxLines : 1000000;
        if (lineSize > 0f)
        {
            int byHeight = Mathf.FloorToInt((regionHeight + spacingY * fontScale) / lineSize);
            if (byHeight < 1) byHeight = 1;
            if (byHeight < maxLineCount) maxLineCount = byHeight;
        }

        List<string> lines = new List<string>();
        bool fits = true;
        string[] paragraphs = text.Split('\n');

        for (int p = 0; p < paragraphs.Length && fits; ++p)
        {
            string para = paragraphs[p];
            int lineStart = 0;
            float width = 0f;
            int lastSpace = -1;
            int charsOnLine = 0;

            for (int i = 0; i < para.Length; )
            {
                if (encoding)
                {
                    int len = ParseSymbolLength(para, i);
                    if (len > 0) { i += len; continue; }
                }

                char ch = para[i];
                float w = GetGlyphWidth(ch) + (charsOnLine > 0 ? finalSpacingX : 0f);

                if (ch == ' ') lastSpace = i;

                if (charsOnLine > 0 && width + w > regionWidth)
                {
                    int breakAt;
                    int nextStart;
                    if (ch == ' ')
                    {
                        breakAt = i;
                        nextStart = i + 1;
                    }
                    else if (lastSpace > lineStart && ch < 0x2E80)
                    {
                        breakAt = lastSpace;
                        nextStart = lastSpace + 1;
                    }
                    else
                    {
                        breakAt = i;
                        nextStart = i;
                    }

                    lines.Add(para.Substring(lineStart, breakAt - lineStart));
                    if (lines.Count >= maxLineCount)
                    {
                        fits = false;
                        break;
                    }

                    lineStart = nextStart;
                    i = nextStart;
                    width = 0f;
                    charsOnLine = 0;
                    lastSpace = -1;
                    continue;
                }

                width += w;
                ++charsOnLine;
                ++i;
            }

            if (!fits) break;
            lines.Add(para.Substring(lineStart));
            if (lines.Count >= maxLineCount && p + 1 < paragraphs.Length)
            {
                fits = false;
                break;
            }
        }

        finalText = string.Join("\n", lines.ToArray());
        return fits;
    }

    /// <summary>Horizontal offset of a line of the given width inside a printing area, by the alignment.</summary>
    static public float AlignOffset(float lineWidth, float areaWidth)
    {
        switch (alignment)
        {
            case Alignment.Center: return Mathf.Round((areaWidth - lineWidth) * 0.5f);
            case Alignment.Right: return areaWidth - lineWidth;
            default: return 0f;
        }
    }

    /// <summary>Index into text of the character at the local position (0,0 being the top-left of the printed text); -1 if none.</summary>
    static public int GetCharacterIndexAt(string text, Vector2 pos, float areaWidth)
    {
        if (string.IsNullOrEmpty(text)) return -1;
        float lineSize = finalSize * fontScale + spacingY * fontScale;
        if (lineSize <= 0f) return -1;

        int lineIndex = Mathf.FloorToInt(-pos.y / lineSize);
        if (lineIndex < 0) return -1;

        int start = 0;
        for (int l = 0; l < lineIndex; ++l)
        {
            int nl = text.IndexOf('\n', start);
            if (nl < 0) return -1;
            start = nl + 1;
        }
        int end = text.IndexOf('\n', start);
        if (end < 0) end = text.Length;

        float x = AlignOffset(LineWidth(text, start, end), areaWidth);
        for (int i = start; i < end; )
        {
            if (encoding)
            {
                int len = ParseSymbolLength(text, i);
                if (len > 0) { i += len; continue; }
            }
            float w = GetGlyphWidth(text[i]);
            if (pos.x >= x && pos.x < x + w) return i;
            x += w + finalSpacingX;
            ++i;
        }
        return -1;
    }
}
