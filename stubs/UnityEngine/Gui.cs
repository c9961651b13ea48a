// Part of the engine stand-in (UnityEngine): the immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent, Event), fonts and Gizmos; nothing is drawn and no button is ever pressed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
    public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }
    public enum TextClipping { Overflow = 0, Clip = 1 }
    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
    public enum FocusType { Native = 0, Keyboard = 1, Passive = 2 }
    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
        DragUpdated = 9, DragPerform = 10, DragExited = 15, Ignore = 11, Used = 12, ValidateCommand = 13, ExecuteCommand = 14, ContextClick = 16
    }
    [Flags]
    public enum EventModifiers { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8, Numeric = 16, CapsLock = 32, FunctionKey = 64 }

    public sealed class Event
    {
        private static Event s_Current;
        public Event() { type = EventType.Layout; }
        public Event(Event other)
        {
            if (other == null) return;
            type = other.type; mousePosition = other.mousePosition; delta = other.delta; button = other.button;
            modifiers = other.modifiers; clickCount = other.clickCount; character = other.character; keyCode = other.keyCode; commandName = other.commandName;
        }
        /// <summary>
        /// Event.current stays null until something assigns it; Unity sets it to the event being
        /// processed during each OnGUI call.
        /// </summary>
        public static Event current { get { return s_Current; } set { s_Current = value; } }
        public EventType type { get; set; }
        public EventType rawType { get { return type; } }
        public Vector2 mousePosition { get; set; }
        public Vector2 delta { get; set; }
        public int button { get; set; }
        public EventModifiers modifiers { get; set; }
        public int clickCount { get; set; }
        public char character { get; set; }
        public KeyCode keyCode { get; set; }
        public string commandName { get; set; }
        public bool shift { get { return (modifiers & EventModifiers.Shift) != 0; } }
        public bool control { get { return (modifiers & EventModifiers.Control) != 0; } }
        public bool alt { get { return (modifiers & EventModifiers.Alt) != 0; } }
        public bool command { get { return (modifiers & EventModifiers.Command) != 0; } }
        public bool capsLock { get { return (modifiers & EventModifiers.CapsLock) != 0; } }
        public bool numeric { get { return (modifiers & EventModifiers.Numeric) != 0; } }
        public bool functionKey { get { return (modifiers & EventModifiers.FunctionKey) != 0; } }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }
        public void Use() { type = EventType.Used; }
        /// <summary>
        /// The key string is ignored, so the event carries only KeyDown with default keyCode and
        /// modifiers; Unity parses the string into a key code and modifier flags.
        /// </summary>
        public static Event KeyboardEvent(string key) { Event e = new Event(); e.type = EventType.KeyDown; return e; }
        /// <summary>
        /// No events are ever queued here, so PopEvent always returns false and GetEventCount 0;
        /// Unity fills outEvent from its pending event queue.
        /// </summary>
        public static bool PopEvent(Event outEvent) { return false; }
        public static int GetEventCount() { return 0; }
    }

    public struct CharacterInfo
    {
        public int index;
        public Rect uv;
        public Rect vert;
        public float width;
        public int size;
        public FontStyle style;
        public bool flipped;

        public int advance { get { return (int)Math.Round(width); } set { width = value; } }
        public int glyphWidth { get { return (int)vert.width; } set { vert.width = value; } }
        public int glyphHeight { get { return (int)-vert.height; } set { float old = vert.height; vert.height = -value; vert.y += old - vert.height; } }
        public int bearing { get { return (int)vert.x; } set { vert.x = value; } }
        public int minX { get { return (int)vert.xMin; } set { vert.xMin = value; } }
        public int maxX { get { return (int)vert.xMax; } set { vert.xMax = value; } }
        public int minY { get { return (int)(vert.y + vert.height); } set { vert.height = value - vert.y; } }
        public int maxY { get { return (int)vert.y; } set { float d = value - vert.y; vert.y = value; vert.height -= d; } }
        public Vector2 uvBottomLeft { get { return new Vector2(uv.xMin, uv.yMin); } }
        public Vector2 uvBottomRight { get { return new Vector2(uv.xMax, uv.yMin); } }
        public Vector2 uvTopLeft { get { return new Vector2(uv.xMin, uv.yMax); } }
        public Vector2 uvTopRight { get { return new Vector2(uv.xMax, uv.yMax); } }
    }

    // No glyphs are rasterised here: every character gets plain fixed metrics
    // (full width for wide scripts, half width otherwise) and an empty spot in the texture.
    public sealed class Font : Object
    {
        public static event Action<Font> textureRebuilt;
        public event FontTextureRebuildCallback textureRebuildCallback;
        public delegate void FontTextureRebuildCallback();

        private readonly HashSet<string> m_Requested = new HashSet<string>();

        public Font() { fontSize = 16; material = new Material(Shader.Find("UI/Default Font")); material.mainTexture = new Texture2D(256, 256, TextureFormat.Alpha8, false); }
        public Font(string name) : this() { this.name = name; }

        public Material material { get; set; }
        public string[] fontNames { get; set; }
        public CharacterInfo[] characterInfo { get; set; }
        public bool dynamic { get { return true; } }
        /// <summary>
        /// ascent and lineHeight simply equal fontSize here; Unity reads them from the font's own
        /// metrics, so they usually differ from the point size.
        /// </summary>
        public int ascent { get { return fontSize; } }
        public int lineHeight { get { return fontSize; } }
        public int fontSize { get; set; }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { Font f = new Font(fontname); f.fontSize = size; return f; }
        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) { Font f = CreateDynamicFontFromOSFont(fontnames != null && fontnames.Length > 0 ? fontnames[0] : "", size); f.fontNames = fontnames; return f; }
        public static string[] GetOSInstalledFontNames() { return new string[0]; }
        public static int GetMaxVertsForString(string str) { return str != null ? str.Length * 4 + 4 : 4; }

        /// <summary>
        /// Every character counts as present in this stub; Unity checks whether the font actually
        /// contains the glyph.
        /// </summary>
        public bool HasCharacter(char c) { return true; }
        public void RequestCharactersInTexture(string characters) { RequestCharactersInTexture(characters, 0, FontStyle.Normal); }
        public void RequestCharactersInTexture(string characters, int size) { RequestCharactersInTexture(characters, size, FontStyle.Normal); }
        /// <summary>
        /// Requested strings are only remembered in a set: nothing is rasterised and this call does
        /// not raise textureRebuilt, whereas Unity renders the glyphs into the font texture and
        /// raises the event when that texture is rebuilt.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
            if (characters != null) m_Requested.Add(characters);
        }
        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
        /// <summary>
        /// This always succeeds, even for characters never requested; Unity returns false for a
        /// character not yet in the font texture at that size and style. Example: fontSize 16 and
        /// 'A' give width 8 (half of 16, rounded up).
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int s = size > 0 ? size : fontSize;
            float w = IsWide(ch) ? s : (float)Math.Ceiling(s * 0.5f);
            info = new CharacterInfo();
            info.index = ch;
            info.size = size;
            info.style = style;
            info.width = w;
            info.vert = new Rect(0f, 0f, w, -s);
            info.uv = new Rect(0f, 0f, 0f, 0f);
            return true;
        }
        private static bool IsWide(char c) { return c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6)); }

        internal static void RaiseTextureRebuilt(Font f) { if (textureRebuilt != null) textureRebuilt(f); }
    }

    [Serializable]
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
        public Rect Add(Rect rect) { return new Rect(rect.x - left, rect.y - top, rect.width + horizontal, rect.height + vertical); }
        public Rect Remove(Rect rect) { return new Rect(rect.x + left, rect.y + top, rect.width - horizontal, rect.height - vertical); }
    }

    [Serializable]
    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
        public Texture2D[] scaledBackgrounds { get; set; }
    }

    [Serializable]
    public sealed class GUIStyle
    {
        private static GUIStyle s_None;

        public GUIStyle()
        {
            name = "";
            normal = new GUIStyleState(); hover = new GUIStyleState(); active = new GUIStyleState(); focused = new GUIStyleState();
            onNormal = new GUIStyleState(); onHover = new GUIStyleState(); onActive = new GUIStyleState(); onFocused = new GUIStyleState();
            border = new RectOffset(); margin = new RectOffset(); padding = new RectOffset(); overflow = new RectOffset();
            normal.textColor = Color.black;
        }
        /// <summary>
        /// Only part of the source is copied: hover and active keep fresh backgrounds, the focused
        /// and on* states are not copied, and overflow stays a new empty offset; Unity's copy
        /// constructor copies every property.
        /// </summary>
        public GUIStyle(GUIStyle other) : this()
        {
            if (other == null) return;
            name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; imagePosition = other.imagePosition;
            contentOffset = other.contentOffset; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight;
            normal.textColor = other.normal.textColor; normal.background = other.normal.background;
            hover.textColor = other.hover.textColor; active.textColor = other.active.textColor;
            border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
        }

        public static GUIStyle none { get { if (s_None == null) s_None = new GUIStyle(); return s_None; } }
        /// <summary>
        /// A string becomes a brand-new unstyled GUIStyle with that name; Unity instead looks the
        /// name up in the current GUI.skin and reports an error if no such style exists.
        /// </summary>
        public static implicit operator GUIStyle(string str) { GUIStyle s = new GUIStyle(); s.name = str; return s; }

        public string name { get; set; }
        public GUIStyleState normal { get; set; }
        public GUIStyleState hover { get; set; }
        public GUIStyleState active { get; set; }
        public GUIStyleState focused { get; set; }
        public GUIStyleState onNormal { get; set; }
        public GUIStyleState onHover { get; set; }
        public GUIStyleState onActive { get; set; }
        public GUIStyleState onFocused { get; set; }
        public RectOffset border { get; set; }
        public RectOffset margin { get; set; }
        public RectOffset padding { get; set; }
        public RectOffset overflow { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public Vector2 contentOffset { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; }
        public bool stretchHeight { get; set; }
        public float lineHeight { get { return fontSize > 0 ? fontSize : 13f; } }
        public bool isHeightDependantOnWidth { get { return fixedHeight == 0f && wordWrap; } }

        /// <summary>
        /// Text is measured as a single line of per-character widths plus padding, with size 13
        /// when fontSize is 0 and half the size per character when there is no font; Unity measures
        /// with real glyph metrics and line breaks. Example: 20 characters, no font, fontSize 0 and
        /// no padding give 130 by 13.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string t = content != null ? content.text ?? "" : "";
            float w = 0f;
            Font f = font;
            int size = fontSize > 0 ? fontSize : 13;
            foreach (char c in t)
            {
                CharacterInfo ci;
                if (f != null && f.GetCharacterInfo(c, out ci, size)) w += ci.width;
                else w += size * 0.5f;
            }
            return new Vector2(w + padding.horizontal, lineHeight + padding.vertical);
        }
        /// <summary>
        /// Wrapping is estimated by dividing the one-line width by the inner width and rounding up,
        /// not by breaking at words as Unity does; the 130-wide text above at width 50 with no
        /// padding gives 3 lines, so 39.
        /// </summary>
        public float CalcHeight(GUIContent content, float width)
        {
            Vector2 s = CalcSize(content);
            if (!wordWrap || width <= 0f) return s.y;
            float inner = Math.Max(1f, width - padding.horizontal);
            int lines = Math.Max(1, (int)Math.Ceiling((s.x - padding.horizontal) / inner));
            return lines * lineHeight + padding.vertical;
        }
        public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth) { minWidth = maxWidth = CalcSize(content).x; }
        public Vector2 CalcScreenSize(Vector2 contentSize) { return new Vector2(contentSize.x + padding.horizontal, contentSize.y + padding.vertical); }
        public void Draw(Rect position, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
        public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
        public void Draw(Rect position, GUIContent content, int controlID) { }
        public override string ToString() { return "GUIStyle '" + name + "'"; }
    }

    [Serializable]
    public sealed class GUISettings
    {
        public bool doubleClickSelectsWord { get; set; } = true;
        public bool tripleClickSelectsLine { get; set; } = true;
        public Color cursorColor { get; set; } = Color.white;
        public float cursorFlashSpeed { get; set; } = -1f;
        public Color selectionColor { get; set; } = new Color(0.5f, 0.5f, 1f, 1f);
    }

    [Serializable]
    public sealed class GUISkin : Object
    {
        private readonly Dictionary<string, GUIStyle> m_Custom = new Dictionary<string, GUIStyle>();
        public GUISkin()
        {
            box = new GUIStyle(); label = new GUIStyle(); textField = new GUIStyle(); textArea = new GUIStyle(); button = new GUIStyle();
            toggle = new GUIStyle(); window = new GUIStyle(); horizontalSlider = new GUIStyle(); horizontalSliderThumb = new GUIStyle();
            verticalSlider = new GUIStyle(); verticalSliderThumb = new GUIStyle(); horizontalScrollbar = new GUIStyle(); verticalScrollbar = new GUIStyle();
            scrollView = new GUIStyle(); settings = new GUISettings(); customStyles = new GUIStyle[0];
            label.normal.textColor = Color.white; button.normal.textColor = Color.white; box.normal.textColor = Color.white;
            label.wordWrap = true; label.name = "label"; button.name = "button"; box.name = "box";
        }
        public Font font { get; set; }
        public GUIStyle box { get; set; }
        public GUIStyle label { get; set; }
        public GUIStyle textField { get; set; }
        public GUIStyle textArea { get; set; }
        public GUIStyle button { get; set; }
        public GUIStyle toggle { get; set; }
        public GUIStyle window { get; set; }
        public GUIStyle horizontalSlider { get; set; }
        public GUIStyle horizontalSliderThumb { get; set; }
        public GUIStyle verticalSlider { get; set; }
        public GUIStyle verticalSliderThumb { get; set; }
        public GUIStyle horizontalScrollbar { get; set; }
        public GUIStyle verticalScrollbar { get; set; }
        public GUIStyle scrollView { get; set; }
        public GUIStyle[] customStyles { get; set; }
        public GUISettings settings { get; private set; }
        public GUIStyle GetStyle(string styleName) { GUIStyle s = FindStyle(styleName); return s ?? GUIStyle.none; }
        /// <summary>
        /// Names are matched case-sensitively here and only seven built-in names are known, so
        /// "Label" or "horizontalslider" finds nothing and GetStyle falls back to GUIStyle.none;
        /// Unity's lookup ignores case and covers all built-in styles.
        /// </summary>
        public GUIStyle FindStyle(string styleName)
        {
            GUIStyle s;
            if (m_Custom.TryGetValue(styleName, out s)) return s;
            foreach (GUIStyle c in customStyles) if (c != null && c.name == styleName) return c;
            switch (styleName)
            {
                case "box": return box; case "label": return label; case "button": return button; case "textfield": return textField;
                case "textarea": return textArea; case "toggle": return toggle; case "window": return window;
            }
            return null;
        }
    }

    [Serializable]
    public class GUIContent
    {
        /// <summary>
        /// A new empty content is made on every read here, while Unity returns one shared static
        /// instance.
        /// </summary>
        public static GUIContent none { get { return new GUIContent(""); } }
        public GUIContent() { text = ""; tooltip = ""; }
        public GUIContent(string text) : this(text, null, "") { }
        public GUIContent(Texture image) : this("", image, "") { }
        public GUIContent(string text, Texture image) : this(text, image, "") { }
        public GUIContent(string text, string tooltip) : this(text, null, tooltip) { }
        public GUIContent(Texture image, string tooltip) : this("", image, tooltip) { }
        public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { if (src != null) { text = src.text; image = src.image; tooltip = src.tooltip; } }
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string m_Kind;
        internal readonly float m_Value;
        internal GUILayoutOption(string kind, float value) { m_Kind = kind; m_Value = value; }
    }

    // Nothing is drawn here and no control is ever pressed or changed by a user.
    public class GUI
    {
        private static GUISkin s_Skin;
        public static GUISkin skin { get { if (s_Skin == null) s_Skin = new GUISkin(); return s_Skin; } set { s_Skin = value; } }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool changed { get; set; }
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static string tooltip { get; set; } = "";
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, Texture image) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, Texture image, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, Texture image) { }
        public static void Box(Rect position, GUIContent content) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        public static bool Button(Rect position, GUIContent content) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return false; }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return false; }
        public static bool RepeatButton(Rect position, string text) { return false; }
        public static bool RepeatButton(Rect position, string text, GUIStyle style) { return false; }
        public static string TextField(Rect position, string text) { return text; }
        public static string TextField(Rect position, string text, int maxLength) { return text; }
        public static string TextField(Rect position, string text, GUIStyle style) { return text; }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return text; }
        public static string PasswordField(Rect position, string password, char maskChar) { return password; }
        public static string TextArea(Rect position, string text) { return text; }
        public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return value; }
        public static bool Toggle(Rect position, bool value, GUIContent content) { return value; }
        public static int Toolbar(Rect position, int selected, string[] texts) { return selected; }
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return selected; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) { return value; }
        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) { return value; }
        public static void BeginGroup(Rect position) { }
        public static void BeginGroup(Rect position, string text) { }
        public static void BeginGroup(Rect position, GUIStyle style) { }
        public static void BeginGroup(Rect position, string text, GUIStyle style) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void EndScrollView(bool handleScrollWheel) { }
        /// <summary>
        /// The window function is never called in this stub, so code inside it never runs; Unity
        /// calls it to lay out the window's contents.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) { return clientRect; }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return clientRect; }
        public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public static void BringWindowToFront(int windowID) { }
        public static void FocusWindow(int windowID) { }
        public static void UnfocusWindow() { }
        /// <summary>
        /// Focus is only the last name passed to FocusControl, and SetNextControlName is ignored;
        /// Unity reports the name of the control that actually holds keyboard focus.
        /// </summary>
        public static void FocusControl(string name) { s_Focused = name; }
        public static void SetNextControlName(string name) { }
        public static string GetNameOfFocusedControl() { return s_Focused ?? ""; }
        private static string s_Focused;
        public delegate void WindowFunction(int id);
    }

    public class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }
        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption("MaxHeight", maxHeight); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ExpandWidth", expand ? 1f : 0f); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand ? 1f : 0f); }

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(Texture image, params GUILayoutOption[] options) { return false; }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static bool RepeatButton(string text, params GUILayoutOption[] options) { return false; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return text; }
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { return password; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return value; }
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return selected; }
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
        public static float VerticalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, string text) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void BeginArea(Rect screenRect, string text, GUIStyle style) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return screenRect; }
    }

    public class GUILayoutUtility
    {
        /// <summary>
        /// Rects here always start at 0,0, and GetLastRect is a fixed 1 by 1 rect; Unity returns
        /// positions computed by its layout pass.
        /// </summary>
        public static Rect GetRect(float width, float height) { return new Rect(0f, 0f, width, height); }
        public static Rect GetRect(float width, float height, GUIStyle style) { return new Rect(0f, 0f, width, height); }
        public static Rect GetRect(GUIContent content, GUIStyle style) { Vector2 s = style != null ? style.CalcSize(content) : Vector2.zero; return new Rect(0f, 0f, s.x, s.y); }
        public static Rect GetLastRect() { return new Rect(0f, 0f, 1f, 1f); }
    }

    public class GUIUtility
    {
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }
        public static string systemCopyBuffer { get; set; } = "";
        public static bool hasModalWindow { get { return false; } }
        private static int s_NextControlID;
        /// <summary>
        /// IDs only ever grow here; Unity numbers controls afresh in each GUI pass, so the same
        /// control gets the same ID every frame.
        /// </summary>
        public static int GetControlID(FocusType focus) { return ++s_NextControlID; }
        public static int GetControlID(int hint, FocusType focus) { return ++s_NextControlID; }
        public static int GetControlID(GUIContent contents, FocusType focus) { return ++s_NextControlID; }
        public static Vector2 GUIToScreenPoint(Vector2 guiPoint) { return guiPoint; }
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { return screenPoint; }
        public static Rect GUIToScreenRect(Rect guiRect) { return guiRect; }
        /// <summary>
        /// ExitGUI returns normally here; Unity throws an ExitGUIException to abort the current GUI
        /// pass.
        /// </summary>
        public static void ExitGUI() { }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
        public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
        public static void DrawGUITexture(Rect screenRect, Texture texture) { }
        public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect) { }
    }
}
