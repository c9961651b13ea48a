/*
 * This label types out its text one character at a time and can insert atlas images or color tags
 * into it. setText and appendText cut each {...} tag out, record it in m_talkFormats and leave a
 * '\0' marker in its place. updateTalkText is then fed frame time by the caller and emits
 * characters; each marker either appends bracket color markup or places a sprite over a run of
 * padding spaces. Sprites are reused: clearTalkImages hides them and moves them into a cache that
 * setTalkFormat draws from before it creates new ones. For pivots other than TopLeft, each image
 * keeps its offset from its line start and is re-anchored after every character.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITalkLabelWrapper : UILabelWrapper
{
    public class TalkFormatData
    {
        /// <summary>
        /// This is the index in the base label's text of the middle padding space the image sits
        /// over.
        /// </summary>
        public int charIndex = 0;
        /// <summary>
        /// This is the base-text index where the image's line begins; it is the anchor used when
        /// lines move.
        /// </summary>
        public int lineStartIndex = 0;
        public string formatContent = string.Empty;
        /// <summary>
        /// The image's offset from its line start is measured when it is placed, and is left at
        /// zero for the TopLeft pivot.
        /// </summary>
        public float lineOffsetX = 0f;
        public float lineOffsetY = 0f;
        public UISpriteWrapper spt = null;

        public TalkFormatData(string format)
        {
            formatContent = format;
        }
    }

    public const string SPACE_CHAR = " ";
    public const string FORMAT_CHAR = "#";

    public UIAtlas imageAtlas = null;
    public int imageDepth = 0;
    public UIStatic.UIDelegate<UITalkLabelWrapper> onTalkComplete = null;
    public string imagePrefix = string.Empty;

    [SerializeField]
    private float m_talkInterval = 0f;
    /// <summary>
    /// This is the next index of m_talkText to emit.
    /// </summary>
    private int m_talkIndex = 0;
    /// <summary>
    /// This is the m_talkFormats entry that the next '\0' marker uses; clearTalkImages resets it.
    /// </summary>
    private int m_talkImageIndex = 0;
    private bool m_talking = false;
    /// <summary>
    /// This holds time gathered but not yet spent on characters, so a remainder carries over
    /// between calls.
    /// </summary>
    private float m_talkTimeCount = 0f;
    /// <summary>
    /// This is the base-text index where the line currently being typed begins; it moves forward
    /// whenever a newline is emitted.
    /// </summary>
    private int m_lineStartIndex = 0;
    /// <summary>
    /// This is the text with tags replaced by '\0' markers; it is what gets typed and what getText
    /// returns.
    /// </summary>
    private string m_talkText = string.Empty;
    /// <summary>
    /// This is the raw text with its tags, kept only so that setText can ignore a repeat of the
    /// same value.
    /// </summary>
    private string m_sourceText = string.Empty;
    private List<TalkFormatData> m_talkFormats = new List<TalkFormatData>();
    private List<UISpriteWrapper> m_usingImages = new List<UISpriteWrapper>();
    /// <summary>
    /// Hidden sprites wait here until setTalkFormat reuses them.
    /// </summary>
    private List<UISpriteWrapper> m_imageCache = new List<UISpriteWrapper>();
    private Vector2 m_talkPos = new Vector2(0f, 0f);

    public float talkInterval
    {
        get { return m_talkInterval; }
        set
        {
            m_talkInterval = value;
        }
    }
    public bool isTalking
    {
        get { return m_talking; }
    }

    /// <summary>
    /// Restarts typing at the first character with an empty label and no images, but keeps
    /// m_talkText and m_talkFormats so the same text can be replayed. The call is ignored while
    /// typing is already under way.
    /// </summary>
    public void startTalk()
    {
        if (m_talking)
        {
            return;
        }
        m_talking = true;
        m_talkTimeCount = 0f;
        m_talkIndex = 0;
        m_talkPos.Set(0, 0);
        m_lineStartIndex = 0;
        clearTalkImages();
        base.clearText();
    }

    /// <summary>
    /// Freezes the partly typed text where it is; a later startTalk begins again from the first
    /// character.
    /// </summary>
    public void stopTalk()
    {
        if (m_talking == false)
        {
            return;
        }
        m_talking = false;
    }

    /// <summary>
    /// Emits every remaining character, resets the counters and fires onTalkComplete. With forced
    /// set it runs even when not typing, and the callback still fires.
    /// </summary>
    public void completeTalk(bool forced = false)
    {
        if (forced == false && m_talking == false)
        {
            return;
        }
        updateTalkTextAtOnce();
        m_talking = false;
        m_talkTimeCount = 0;
        m_talkIndex = 0;
        m_talkImageIndex = 0;
        m_lineStartIndex = 0;
        if (onTalkComplete != null)
        {
            onTalkComplete(this);
        }
    }

    /// <summary>
    /// Null, empty and unchanged values are ignored, so clearing must go through clearText. A new
    /// value clears the label and images and re-parses the tags, but nothing is shown until
    /// startTalk and updateTalkText run.
    /// </summary>
    public override void setText(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        if (m_sourceText.Equals(value))
        {
            return;
        }
        clearTalkImages();
        base.clearText();
        m_sourceText = value;
        m_talkText = value;
        updateTalkImages();
    }

    /// <summary>
    /// Only the added part is parsed, and its tags go after the existing entries, so marker order
    /// still matches list order. The new text shows only when typing reaches it.
    /// </summary>
    public override void appendText(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        string newValue = value;
        updateTalkImagesWith(ref newValue);
        m_sourceText = string.Format("{0}{1}", m_sourceText, value);
        m_talkText = string.Format("{0}{1}", m_talkText, newValue);
    }

    public override void clearText()
    {
        clearTalkImages();
        base.clearText();
        m_talkIndex = 0;
        m_talkText = string.Empty;
        m_sourceText = string.Empty;
        m_talkFormats.Clear();
        m_lineStartIndex = 0;
    }

    /// <summary>
    /// Returns the parsed text with '\0' markers, not the raw tagged text and not the part typed so
    /// far.
    /// </summary>
    public override string getText()
    {
        return m_talkText;
    }

    /// <summary>
    /// For example, an interval of 0.05 and a delta of 0.12 emit two characters and carry 0.02
    /// forward. Completion is detected on the first call after the last character, not in the call
    /// that emitted it.
    /// </summary>
    public void updateTalkText(float deltaTime)
    {
        if (m_talking == false)
        {
            return;
        }
        if (m_talkIndex >= m_talkText.Length)
        {
            completeTalk();
        }
        else
        {
            m_talkTimeCount = m_talkTimeCount + deltaTime;
            while (m_talkTimeCount >= m_talkInterval && m_talkIndex < m_talkText.Length)
            {
                setTalkTxt();
            }
        }
    }

    protected void updateTalkTextAtOnce()
    {
        if (m_talkIndex >= m_talkText.Length)
            return;
        while (m_talkIndex < m_talkText.Length)
        {
            setTalkTxt();
        }
    }

    /// <summary>
    /// Replays the current text from its start, shows all of it at once and fires onTalkComplete.
    /// </summary>
    public void updateTalkTextForced()
    {
        startTalk();
        completeTalk();
    }

    protected void setTalkTxt()
    {
        // Subtracting, rather than setting zero, keeps leftover time for the next character.
        m_talkTimeCount = m_talkTimeCount - m_talkInterval;
        char txt = m_talkText[m_talkIndex++];
        // A '\0' marks where a tag was cut out; it adds no visible character of its own.
        if (txt.Equals('\0'))
        {
            if (m_talkFormats.Count > 0)
            {
                // m_talkImageIndex is advanced for every marker, so each entry keeps the slot of
                // its own marker and the list can be replayed.
                int indx = m_talkImageIndex;
                var format = m_talkFormats[indx];
                format.lineStartIndex = m_lineStartIndex;
                setTalkFormat(format);
                m_talkImageIndex++;
            }
        }
        else
        {
            if (txt.Equals('\n'))
            {
                // The '\n' has not been appended yet, so the next line begins one past the current
                // length; for base text "ab", the newline lands at 2 and the next line starts at
                // 3.
                m_lineStartIndex = base.getText().Length + 1;
            }
            base.appendText(txt.ToString());
        }
        hide();
        show();
        // The new character can shift centered or right-aligned lines, so placed images are
        // re-anchored after each step.
        refreshTalkFormats();
    }

    /// <summary>
    /// Sprites in use are hidden and moved into the cache without duplicates. The marker counter
    /// resets so that the next typing run maps markers from the first format again.
    /// </summary>
    protected void clearTalkImages()
    {
        m_talkImageIndex = 0;
        if (m_usingImages.Count <= 0)
        {
            return;
        }
        int cnt = m_usingImages.Count;
        for (int i = 0; i < cnt; i++)
        {
            var img = m_usingImages[i];
            img.hide();
            if (m_imageCache.Contains(img) == false)
            {
                m_imageCache.Add(img);
            }
        }
        m_usingImages.Clear();
    }

    protected bool setTalkFormat(TalkFormatData formatData)
    {
        // A tag that begins with "#" becomes NGUI bracket markup. For example, "{#ff0000}" appends
        // "[ff0000]". It returns false and places no image.
        if (formatData.formatContent.IndexOf(FORMAT_CHAR) == 0)
        {
            string colorTag = string.Format("[{0}]", formatData.formatContent.Substring(1));
            base.appendText(colorTag);
            return false;
        }
        // Without an atlas, or when the prefixed name is not in it, the tag is dropped and no
        // space is reserved for it.
        if (imageAtlas == null)
        {
            return false;
        }
        string imageName = string.Format("{0}{1}", imagePrefix, formatData.formatContent);
        UISpriteData spriteData = imageAtlas.GetSprite(imageName);
        if (spriteData == null)
        {
            return false;
        }

        UISpriteWrapper spt = null;
        // The oldest cached sprite is reused before a new child sprite is created.
        if (m_imageCache.Count > 0)
        {
            spt = m_imageCache[0];
            m_imageCache.RemoveAt(0);
            spt.spriteName = imageName;
            spt.snap();
            spt.show();
            if (m_usingImages.Contains(spt) == false)
            {
                m_usingImages.Add(spt);
            }
        }
        else
        {
            // A new sprite starts at this label's global depth and is added as its child.
            spt = UIWrapperCreator.instance.createUISpriteWrapper(this.gameObject, UIBasicSprite.Type.Simple, imageAtlas, imageName, true, UIWidget.Pivot.Center, imageDepth);
            spt.name = "img";
            m_usingImages.Add(spt);
            spt.basicDepth = globalDepth;
            addChild(spt, true);
        }
        formatData.spt = spt;

        //计算字符长度
        float imageWidth = Mathf.Max(spt.width, fontSize);
        // A space is assumed to be about a third of fontSize wide, and the image is at least
        // fontSize wide. For example, fontSize 24 and a 40-wide sprite give 40 / 7.92 = 5.05,
        // which rounds up to 6 spaces.
        int charLen = Mathf.CeilToInt(imageWidth / (fontSize * 0.33f));
        // An even count makes charLen * 0.5 exact, so the index below lands on a middle space.
        if (charLen % 2 == 1)
        {
            charLen += 1;
        }
        for (int i = 0; i < charLen; i++)
        {
            base.appendText(SPACE_CHAR);
        }
        // For example, a length of 10 after six spaces were appended gives 10 - 3 = 7, the fourth
        // of the spaces at indices 4 to 9.
        formatData.charIndex = base.getText().Length - (int)(charLen * 0.5);
        Vector2 spaceIndxPos = getCharacterIndexPosition(formatData.charIndex, false);
        float sptX = spaceIndxPos.x;
        float sptY = spaceIndxPos.y;
        // With TopLeft, the character position is used as it is. Other pivots also record the
        // offset from the line start so that setTalkImagePosition can move the image later.
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            var lineStartPos = getCharacterIndexPosition(formatData.lineStartIndex, false);
            formatData.lineOffsetX = spaceIndxPos.x - lineStartPos.x;
            formatData.lineOffsetY = spaceIndxPos.y - lineStartPos.y;
            if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Bottom)
            {
                sptX = lineStartPos.x + sptX;
            }
            else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight)
            {
                sptX = lineStartPos.x + sptX;
            }
            if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Right)
            {
                sptY = lineStartPos.y - sptY;
            }
            else if (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight)
            {
                sptY = lineStartPos.y - sptY;
            }
        }
        spt.x = sptX;
        spt.y = sptY;
        SetDirty();
        return true;
    }

    /// <summary>
    /// Moves a placed image to its line start plus the recorded offset. TopLeft, a missing atlas
    /// and tags that placed no sprite are skipped. x is updated only for the center and right pivot
    /// columns, and y only for the middle and bottom rows.
    /// </summary>
    protected void setTalkImagePosition(TalkFormatData formatData)
    {
        if (pivot == UIWidget.Pivot.TopLeft)
            return;
        if (imageAtlas == null)
        {
            return;
        }
        if (formatData.spt == null)
        {
            return;
        }
        var lineStartPos = getCharacterIndexPosition(formatData.lineStartIndex, false);
        if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Bottom)
        {
            formatData.spt.x = lineStartPos.x + formatData.lineOffsetX;
        }
        else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight)
        {
            formatData.spt.x = lineStartPos.x + formatData.lineOffsetX;
        }
        if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Right)
        {
            formatData.spt.y = lineStartPos.y + formatData.lineOffsetY;
        }
        else if (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight)
        {
            formatData.spt.y = lineStartPos.y + formatData.lineOffsetY;
        }
    }

    /// <summary>
    /// The list size is re-checked on every pass.
    /// </summary>
    protected void refreshTalkFormats()
    {
        // Images placed under TopLeft are never re-anchored.
        if (pivot == UIWidget.Pivot.TopLeft)
            return;
        if (m_talkFormats.Count <= 0)
        {
            return;
        }
        int cnt = m_talkFormats.Count;
        for (int i = 0; i < cnt; i++)
        {
            if (i < m_talkFormats.Count)
            {
                setTalkImagePosition(m_talkFormats[i]);
            }
        }
    }

    /// <summary>
    /// Rebuilds the format list from the whole of m_talkText, replacing its tags with markers in
    /// place.
    /// </summary>
    protected void updateTalkImages()
    {
        m_talkImageIndex = 0;
        m_talkFormats.Clear();
        pickTalkFormat(ref m_talkText);
    }

    protected void updateTalkImagesWith(ref string value)
    {
        pickTalkFormat(ref value);
    }

    /// <summary>
    /// Each pass replaces the first complete {...} pair and then recurses, so tags are recorded
    /// left to right; for example, "a{x}b{y}" becomes "a\0b\0" with formats "x" and "y". A "{" with
    /// no later "}" ends parsing and stays literal.
    /// </summary>
    protected void pickTalkFormat(ref string value)
    {
        int startIndx = value.IndexOf("{");
        if (startIndx != -1)
        {
            int endStartIndx = startIndx + 1;
            int endEndIndx = value.IndexOf("}", endStartIndx);
            if (endEndIndx != -1)
            {
                string content = value.Substring(endStartIndx, endEndIndx - endStartIndx);
                m_talkFormats.Add(new TalkFormatData(content));
                string newValue = value.Substring(0, startIndx);
                string newValue1 = value.Substring(endEndIndx + 1);
                value = string.Format("{0}{1}{2}", newValue, '\0'.ToString(), newValue1);
                pickTalkFormat(ref value);
            }
        }
    }

    /// <summary>
    /// Both sprite lists are disposed and set to null, so the wrapper must not be used again after
    /// this.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        stopTalk();
        onTalkComplete = null;
        UIWrapperHelper.instance.dispose(m_usingImages, false, destroy);
        m_usingImages = null;
        UIWrapperHelper.instance.dispose(m_imageCache, false, destroy);
        m_imageCache = null;
        m_talkFormats.Clear();
        imageAtlas = null;
        base.onDispose(destroy);
    }
}
