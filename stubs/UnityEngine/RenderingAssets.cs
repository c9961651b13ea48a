// Part of the engine stand-in (UnityEngine): materials, shaders, textures, sprites and meshes as holders of what is set on them (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14,
        RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, YUY2 = 21,
        PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ATC_RGB4 = 35, ATC_RGBA8 = 36,
        EAC_R = 41, EAC_R_SIGNED = 42, EAC_RG = 43, EAC_RG_SIGNED = 44, ETC2_RGB = 45, ETC2_RGBA1 = 46, ETC2_RGBA8 = 47,
        ASTC_RGB_4x4 = 48, ASTC_RGBA_4x4 = 54
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8,
        DefaultHDR = 9, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, ARGBInt = 17, RGInt = 18, RInt = 19, BGRA32 = 20
    }

    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();
        private static readonly List<string> s_PropertyNames = new List<string>();
        private static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();
        private static readonly HashSet<string> s_GlobalKeywords = new HashSet<string>();

        public static int globalMaximumLOD { get; set; }
        public int maximumLOD { get; set; }
        /// <summary>
        /// Always true in this stub; Unity reports false when the shader cannot run on the current
        /// graphics device.
        /// </summary>
        public bool isSupported { get { return true; } }
        public int renderQueue { get; internal set; }

        public Shader() { renderQueue = 2000; }

        // No shader files exist here: every name finds one shader object per name.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            // Unity returns null for a name it cannot find; here an unknown name makes a new
            // shader, so callers never see null except for a null name.
            if (!s_Shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                s_Shaders[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_PropertyIds.TryGetValue(name, out id))
            {
                id = s_PropertyNames.Count + 1;
                s_PropertyNames.Add(name);
                s_PropertyIds[name] = id;
            }
            return id;
        }
        internal static string IDToName(int id) { return id > 0 && id <= s_PropertyNames.Count ? s_PropertyNames[id - 1] : id.ToString(); }

        public static void SetGlobalFloat(string propertyName, float value) { s_Globals[propertyName] = value; }
        public static void SetGlobalFloat(int nameID, float value) { s_Globals[IDToName(nameID)] = value; }
        public static void SetGlobalInt(string propertyName, int value) { s_Globals[propertyName] = (float)value; }
        public static void SetGlobalColor(string propertyName, Color value) { s_Globals[propertyName] = value; }
        public static void SetGlobalColor(int nameID, Color value) { s_Globals[IDToName(nameID)] = value; }
        public static void SetGlobalVector(string propertyName, Vector4 value) { s_Globals[propertyName] = value; }
        public static void SetGlobalVector(int nameID, Vector4 value) { s_Globals[IDToName(nameID)] = value; }
        public static void SetGlobalTexture(string propertyName, Texture value) { s_Globals[propertyName] = value; }
        public static void SetGlobalTexture(int nameID, Texture value) { s_Globals[IDToName(nameID)] = value; }
        public static void SetGlobalMatrix(string propertyName, Matrix4x4 value) { s_Globals[propertyName] = value; }
        public static float GetGlobalFloat(string propertyName) { object o; return s_Globals.TryGetValue(propertyName, out o) && o is float ? (float)o : 0f; }
        public static Color GetGlobalColor(string propertyName) { object o; return s_Globals.TryGetValue(propertyName, out o) && o is Color ? (Color)o : default(Color); }
        public static Vector4 GetGlobalVector(string propertyName) { object o; return s_Globals.TryGetValue(propertyName, out o) && o is Vector4 ? (Vector4)o : default(Vector4); }
        public static void EnableKeyword(string keyword) { s_GlobalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_GlobalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return s_GlobalKeywords.Contains(keyword); }
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> m_TexOffsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> m_TexScales = new Dictionary<string, Vector2>();
        private Dictionary<string, Matrix4x4> m_Matrices = new Dictionary<string, Matrix4x4>();
        private Dictionary<string, string> m_Tags = new Dictionary<string, string>();
        private List<string> m_Keywords = new List<string>();
        private int m_SelfId;

        // Instantiate copies an engine object member by member and then names it: a copy
        // notices here that it still shares its tables with the original and takes its own.
        public override string name
        {
            get { return base.name; }
            set
            {
                if (m_SelfId != GetInstanceID())
                {
                    m_SelfId = GetInstanceID();
                    m_Floats = new Dictionary<string, float>(m_Floats);
                    m_Colors = new Dictionary<string, Color>(m_Colors);
                    m_Vectors = new Dictionary<string, Vector4>(m_Vectors);
                    m_Textures = new Dictionary<string, Texture>(m_Textures);
                    m_TexOffsets = new Dictionary<string, Vector2>(m_TexOffsets);
                    m_TexScales = new Dictionary<string, Vector2>(m_TexScales);
                    m_Matrices = new Dictionary<string, Matrix4x4>(m_Matrices);
                    m_Tags = new Dictionary<string, string>(m_Tags);
                    m_Keywords = new List<string>(m_Keywords);
                }
                base.name = value;
            }
        }
        private Shader m_Shader;
        private int m_RenderQueue = -1;

        public Material(Shader shader) { m_SelfId = GetInstanceID(); m_Shader = shader; name = shader != null ? shader.name : ""; }
        public Material(string contents) { m_SelfId = GetInstanceID(); m_Shader = Shader.Find("Hidden/Material"); name = ""; }
        public Material(Material source)
        {
            m_SelfId = GetInstanceID();
            if (source == null) return;
            name = source.name;
            CopyPropertiesFromMaterial(source);
            m_Shader = source.m_Shader;
            m_RenderQueue = source.m_RenderQueue;
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
        }
        public string[] shaderKeywords { get { return m_Keywords.ToArray(); } set { m_Keywords.Clear(); if (value != null) m_Keywords.AddRange(value); } }
        /// <summary>
        /// Fixed at 1 in this stub; Unity returns the number of passes in the material's shader.
        /// </summary>
        public int passCount { get { return 1; } }
        public bool enableInstancing { get; set; }

        // No shader source here: a material with a shader is taken to have the property.
        public bool HasProperty(string propertyName)
        {
            return m_Shader != null || m_Floats.ContainsKey(propertyName) || m_Colors.ContainsKey(propertyName) || m_Vectors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
        }
        public bool HasProperty(int nameID) { return HasProperty(Shader.IDToName(nameID)); }

        public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IDToName(nameID), value); }
        public float GetFloat(string propertyName) { float v; return m_Floats.TryGetValue(propertyName, out v) ? v : 0f; }
        public float GetFloat(int nameID) { return GetFloat(Shader.IDToName(nameID)); }
        public void SetInt(string propertyName, int value) { m_Floats[propertyName] = value; }
        public void SetInt(int nameID, int value) { SetInt(Shader.IDToName(nameID), value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
        public int GetInt(int nameID) { return GetInt(Shader.IDToName(nameID)); }
        public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.IDToName(nameID), value); }
        public Color GetColor(string propertyName)
        {
            Color c;
            if (m_Colors.TryGetValue(propertyName, out c)) return c;
            Vector4 v;
            if (m_Vectors.TryGetValue(propertyName, out v)) return v;
            return propertyName == "_Color" || propertyName == "_TintColor" ? Color.white : default(Color);
        }
        public Color GetColor(int nameID) { return GetColor(Shader.IDToName(nameID)); }
        public void SetVector(string propertyName, Vector4 value) { m_Vectors[propertyName] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.IDToName(nameID), value); }
        public Vector4 GetVector(string propertyName)
        {
            Vector4 v;
            if (m_Vectors.TryGetValue(propertyName, out v)) return v;
            Color c;
            if (m_Colors.TryGetValue(propertyName, out c)) return c;
            return default(Vector4);
        }
        public Vector4 GetVector(int nameID) { return GetVector(Shader.IDToName(nameID)); }
        public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Shader.IDToName(nameID), value); }
        public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }
        public Texture GetTexture(int nameID) { return GetTexture(Shader.IDToName(nameID)); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_TexOffsets[propertyName] = offset; }
        public void SetTextureOffset(int nameID, Vector2 offset) { SetTextureOffset(Shader.IDToName(nameID), offset); }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_TexOffsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_TexScales[propertyName] = scale; }
        public void SetTextureScale(int nameID, Vector2 scale) { SetTextureScale(Shader.IDToName(nameID), scale); }
        public Vector2 GetTextureScale(string propertyName) { Vector2 v; return m_TexScales.TryGetValue(propertyName, out v) ? v : Vector2.one; }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { m_Matrices[propertyName] = matrix; }
        public void SetMatrix(int nameID, Matrix4x4 matrix) { SetMatrix(Shader.IDToName(nameID), matrix); }
        public Matrix4x4 GetMatrix(string propertyName) { Matrix4x4 m; return m_Matrices.TryGetValue(propertyName, out m) ? m : Matrix4x4.identity; }
        /// <summary>
        /// Array values are dropped here, so nothing reads them back; Unity stores them on the
        /// material.
        /// </summary>
        public void SetFloatArray(string propertyName, float[] values) { }
        public void SetVectorArray(string propertyName, Vector4[] values) { }

        public void EnableKeyword(string keyword) { if (!m_Keywords.Contains(keyword)) m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

        public void SetOverrideTag(string tag, string val) { m_Tags[tag] = val; }
        public string GetTag(string tag, bool searchFallbacks) { return GetTag(tag, searchFallbacks, ""); }
        /// <summary>
        /// Only tags set with SetOverrideTag are found and searchFallbacks is ignored; Unity also
        /// reads the tags declared in the shader.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) { string v; return m_Tags.TryGetValue(tag, out v) ? v : defaultValue; }
        /// <summary>
        /// Activates nothing and always returns true; Unity returns false when the pass cannot be
        /// used.
        /// </summary>
        public bool SetPass(int pass) { return true; }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            foreach (var kv in mat.m_Floats) m_Floats[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Vectors) m_Vectors[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Textures) m_Textures[kv.Key] = kv.Value;
            foreach (var kv in mat.m_TexOffsets) m_TexOffsets[kv.Key] = kv.Value;
            foreach (var kv in mat.m_TexScales) m_TexScales[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Matrices) m_Matrices[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Tags) m_Tags[kv.Key] = kv.Value;
            m_Keywords.Clear();
            m_Keywords.AddRange(mat.m_Keywords);
        }

        public void Lerp(Material start, Material end, float t)
        {
            foreach (var kv in start.m_Floats) { float e; if (end.m_Floats.TryGetValue(kv.Key, out e)) m_Floats[kv.Key] = Mathf.Lerp(kv.Value, e, t); }
            foreach (var kv in start.m_Colors) { Color e; if (end.m_Colors.TryGetValue(kv.Key, out e)) m_Colors[kv.Key] = Color.Lerp(kv.Value, e, t); }
        }
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        /// <summary>
        /// Both axes share wrapMode here, so setting U also changes V; Unity keeps a separate mode
        /// for each axis.
        /// </summary>
        public TextureWrapMode wrapModeU { get { return wrapMode; } set { wrapMode = value; } }
        public TextureWrapMode wrapModeV { get { return wrapMode; } set { wrapMode = value; } }
        public int anisoLevel { get; set; }
        public float mipMapBias { get; set; }
        public Vector2 texelSize { get { return new Vector2(m_Width > 0 ? 1f / m_Width : 0f, m_Height > 0 ? 1f / m_Height : 0f); } }
        public static int masterTextureLimit { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        /// <summary>
        /// Always a zero pointer, as this stub has no graphics texture behind it.
        /// </summary>
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
    }

    public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

    public class Texture2D : Texture
    {
        private Color[] m_Pixels;
        private TextureFormat m_Format;
        private int m_MipCount;
        private byte[] m_RawData;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        private int m_SelfId;
        public override string name
        {
            get { return base.name; }
            set
            {
                if (m_SelfId != GetInstanceID())
                {
                    m_SelfId = GetInstanceID();
                    if (m_Pixels != null) m_Pixels = (Color[])m_Pixels.Clone();
                }
                base.name = value;
            }
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            m_SelfId = GetInstanceID();
            m_Width = width;
            m_Height = height;
            m_Format = format;
            m_MipCount = mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
            filterMode = FilterMode.Bilinear;
        }

        public TextureFormat format { get { return m_Format; } }
        public int mipmapCount { get { return m_MipCount; } }
        public bool alphaIsTransparency { get; set; }
        /// <summary>
        /// Always true, even after Apply with makeNoLongerReadable; in Unity the CPU copy is then
        /// dropped and pixel reads fail.
        /// </summary>
        public bool isReadable { get { return true; } }

        private static Texture2D s_White, s_Black;
        public static Texture2D whiteTexture { get { if (s_White == null) { s_White = new Texture2D(4, 4); s_White.SetPixels(Fill(16, Color.white)); } return s_White; } }
        public static Texture2D blackTexture { get { if (s_Black == null) { s_Black = new Texture2D(4, 4); s_Black.SetPixels(Fill(16, Color.black)); } return s_Black; } }
        private static Color[] Fill(int n, Color c) { Color[] a = new Color[n]; for (int i = 0; i < n; i++) a[i] = c; return a; }

        // Pixel memory is made on first use, so large textures that are never read cost nothing.
        private Color[] Pixels
        {
            get
            {
                int n = Math.Max(0, m_Width * m_Height);
                if (m_Pixels == null || m_Pixels.Length != n) m_Pixels = new Color[n];
                return m_Pixels;
            }
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width <= 0 || m_Height <= 0 || m_Pixels == null) return default(Color);
            // Coordinates are always clamped to the edge here, whatever wrapMode says; Unity
            // repeats them when the wrap mode is Repeat.
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return Pixels[y * m_Width + x];
        }
        public Color GetPixelBilinear(float u, float v)
        {
            // No filtering in this stub: u and v are scaled and truncated to one pixel, so u = 0.5
            // on a width of 4 reads column 2; Unity blends the four nearest pixels.
            return GetPixel((int)(u * m_Width), (int)(v * m_Height));
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            Pixels[y * m_Width + x] = color;
        }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        /// <summary>
        /// miplevel is ignored and level 0 is returned, as no mip levels are stored.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) { if (colors != null) Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length)); }
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public Color32[] GetPixels32()
        {
            Color[] px = Pixels;
            Color32[] r = new Color32[px.Length];
            for (int i = 0; i < r.Length; i++) r[i] = px[i];
            return r;
        }
        public Color32[] GetPixels32(int miplevel) { return GetPixels32(); }
        public void SetPixels32(Color32[] colors)
        {
            if (colors == null) return;
            Color[] px = Pixels;
            for (int i = 0; i < Math.Min(colors.Length, px.Length); i++) px[i] = colors[i];
        }
        public void SetPixels32(Color32[] colors, int miplevel) { SetPixels32(colors); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int width, int height)
        {
            m_Width = width; m_Height = height;
            m_Pixels = null;
            return true;
        }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { m_Format = format; return Resize(width, height); }
        public void Compress(bool highQuality) { }
        /// <summary>
        /// Copies nothing, so the texture keeps its pixels; Unity copies from the active render
        /// target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

        // Pixel data is not decoded here: the image's size is read from its header, the bytes are kept.
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            int w, h;
            // Unity decodes the pixels; here only the size is set, and Resize drops the old
            // pixels, so later reads give cleared colours at the new size.
            if (!ReadImageSize(data, out w, out h)) return false;
            m_RawData = (byte[])data.Clone();
            Resize(w, h);
            return true;
        }
        public void LoadRawTextureData(byte[] data) { m_RawData = data; }
        public byte[] GetRawTextureData() { return m_RawData ?? new byte[0]; }
        /// <summary>
        /// Returns the bytes last loaded, such as the JPEG bytes of a loaded JPEG, or an empty
        /// array; Unity encodes the current pixels, so pixel edits never show up here.
        /// </summary>
        public byte[] EncodeToPNG() { return m_RawData ?? new byte[0]; }
        public byte[] EncodeToJPG() { return m_RawData ?? new byte[0]; }
        public byte[] EncodeToJPG(int quality) { return EncodeToJPG(); }

        private static bool ReadImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        public Rect[] PackTextures(Texture2D[] textures, int padding) { return PackTextures(textures, padding, 2048, false); }
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize) { return PackTextures(textures, padding, maximumAtlasSize, false); }
        // Plain shelf packing: textures placed in rows; the atlas keeps the size that holds them.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            if (textures == null) return null;
            int x = 0, y = 0, rowH = 0, maxW = 0;
            int[] px = new int[textures.Length], py = new int[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                int tw = textures[i] != null ? textures[i].width : 0, th = textures[i] != null ? textures[i].height : 0;
                // Unity scales the textures down to keep the atlas within maximumAtlasSize; here
                // nothing is scaled, so a texture wider than the limit still takes its own row and
                // the atlas height is never capped.
                if (x > 0 && x + tw > maximumAtlasSize) { x = 0; y += rowH + padding; rowH = 0; }
                px[i] = x; py[i] = y;
                x += tw + padding;
                rowH = Math.Max(rowH, th);
                maxW = Math.Max(maxW, x);
            }
            int W = Math.Max(1, Mathf.NextPowerOfTwo(Math.Max(1, maxW))), H = Math.Max(1, Mathf.NextPowerOfTwo(Math.Max(1, y + rowH)));
            Resize(W, H);
            Rect[] rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                int tw = t != null ? t.width : 0, th = t != null ? t.height : 0;
                if (t != null) SetPixels(px[i], py[i], tw, th, t.GetPixels(0, 0, tw, th));
                rects[i] = new Rect((float)px[i] / W, (float)py[i] / H, (float)tw / W, (float)th / H);
            }
            return rects;
        }
    }

    public class RenderTexture : Texture
    {
        private static RenderTexture s_Active;
        private bool m_Created;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            m_Width = width; m_Height = height; this.depth = depth; this.format = format;
        }

        public static RenderTexture active { get { return s_Active; } set { s_Active = value; } }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; }
        public bool useMipMap { get; set; }
        public bool generateMips { get; set; }
        public bool autoGenerateMips { get; set; }
        public bool isPowerOfTwo { get; set; }
        public bool enableRandomWrite { get; set; }

        /// <summary>
        /// Only a flag is set here; no memory is allocated on a device.
        /// </summary>
        public bool Create() { m_Created = true; return true; }
        public void Release() { m_Created = false; }
        public bool IsCreated() { return m_Created; }
        public void DiscardContents() { }
        public void DiscardContents(bool discardColor, bool discardDepth) { }
        public void MarkRestoreExpected() { }
        public static bool SupportsStencil(RenderTexture rt) { return true; }

        public static RenderTexture GetTemporary(int width, int height) { return GetTemporary(width, height, 0, RenderTextureFormat.Default); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default); }
        /// <summary>
        /// Every call makes a new texture; Unity reuses released textures of the same description
        /// from a pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) { return new RenderTexture(width, height, depthBuffer, format, readWrite); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
        {
            RenderTexture rt = new RenderTexture(width, height, depthBuffer, format, readWrite);
            rt.antiAliasing = antiAliasing;
            return rt;
        }
        /// <summary>
        /// Only clears the created flag; the texture is not kept for reuse, unlike Unity's pool.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.Release(); }
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;
        private float m_PixelsPerUnit = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture; s.m_Rect = rect; s.m_Pivot = pivot; s.m_PixelsPerUnit = pixelsPerUnit;
            return s;
        }
        /// <summary>
        /// extrude and meshType are dropped in this stub, as no sprite mesh is built.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            Sprite s = Create(texture, rect, pivot, pixelsPerUnit);
            s.border = border;
            return s;
        }

        public Texture2D texture { get { return m_Texture; } }
        public Texture2D associatedAlphaSplitTexture { get { return null; } }
        public Rect rect { get { return m_Rect; } }
        public Rect textureRect { get { return m_Rect; } }
        public Vector2 textureRectOffset { get { return Vector2.zero; } }
        public Vector2 pivot { get { return new Vector2(m_Pivot.x * m_Rect.width, m_Pivot.y * m_Rect.height); } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
        public Vector4 border { get; private set; }
        public bool packed { get { return false; } }
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f);
                Vector3 center = new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }
    }

    public struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Vector2[] m_UV = new Vector2[0];
        private Vector2[] m_UV2 = new Vector2[0];
        private Vector2[] m_UV3 = new Vector2[0];
        private Vector2[] m_UV4 = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        private BoneWeight[] m_BoneWeights = new BoneWeight[0];
        private Matrix4x4[] m_BindPoses = new Matrix4x4[0];
        private List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
        private Bounds m_Bounds;

        private int m_SelfId;
        public override string name
        {
            get { return base.name; }
            set
            {
                if (m_SelfId != GetInstanceID())
                {
                    m_SelfId = GetInstanceID();
                    m_SubMeshes = new List<int[]>(m_SubMeshes);
                }
                base.name = value;
            }
        }

        public Mesh() { m_SelfId = GetInstanceID(); name = ""; }

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; RecalculateBounds(); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
        public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = value != null ? (Vector4[])value.Clone() : new Vector4[0]; } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
        public Vector2[] uv2 { get { return (Vector2[])m_UV2.Clone(); } set { m_UV2 = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
        public Vector2[] uv3 { get { return (Vector2[])m_UV3.Clone(); } set { m_UV3 = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
        public Vector2[] uv4 { get { return (Vector2[])m_UV4.Clone(); } set { m_UV4 = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
        public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
        public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = value != null ? (Color[])value.Clone() : new Color[0]; } }
        public Color32[] colors32
        {
            get { Color32[] r = new Color32[m_Colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_Colors[i]; return r; }
            set { m_Colors = new Color[value != null ? value.Length : 0]; for (int i = 0; i < m_Colors.Length; i++) m_Colors[i] = value[i]; }
        }
        public BoneWeight[] boneWeights { get { return (BoneWeight[])m_BoneWeights.Clone(); } set { m_BoneWeights = value != null ? (BoneWeight[])value.Clone() : new BoneWeight[0]; } }
        public Matrix4x4[] bindposes { get { return (Matrix4x4[])m_BindPoses.Clone(); } set { m_BindPoses = value != null ? (Matrix4x4[])value.Clone() : new Matrix4x4[0]; } }
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] s in m_SubMeshes) all.AddRange(s);
                return all.ToArray();
            }
            // Indices are not checked against vertexCount in this stub; Unity rejects triangles
            // that point past the vertex array.
            set { m_SubMeshes = new List<int[]> { value != null ? (int[])value.Clone() : new int[0] }; }
        }
        public int vertexCount { get { return m_Vertices.Length; } }
        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]);
                while (m_SubMeshes.Count > value && m_SubMeshes.Count > 0) m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
            }
        }
        public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
        public bool isReadable { get { return true; } }

        public int[] GetTriangles(int submesh) { return (int[])m_SubMeshes[submesh].Clone(); }
        public int[] GetIndices(int submesh) { return GetTriangles(submesh); }
        public void SetTriangles(int[] triangles, int submesh)
        {
            // An index past the last submesh grows subMeshCount here; Unity reports the index as
            // out of bounds and leaves the mesh unchanged.
            if (submesh >= m_SubMeshes.Count) subMeshCount = submesh + 1;
            m_SubMeshes[submesh] = triangles != null ? (int[])triangles.Clone() : new int[0];
        }
        public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(triangles != null ? triangles.ToArray() : null, submesh); }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { SetTriangles(indices, submesh); }
        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
        public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
        public void SetColors(List<Color32> inColors) { colors32 = inColors.ToArray(); }
        public void SetUVs(int channel, List<Vector2> uvs)
        {
            Vector2[] a = uvs.ToArray();
            switch (channel) { case 0: uv = a; break; case 1: uv2 = a; break; case 2: uv3 = a; break; default: uv4 = a; break; }
        }
        public void SetTangents(List<Vector4> inTangents) { tangents = inTangents.ToArray(); }
        public void GetVertices(List<Vector3> list) { list.Clear(); list.AddRange(m_Vertices); }

        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Tangents = new Vector4[0];
            m_UV = new Vector2[0]; m_UV2 = new Vector2[0]; m_UV3 = new Vector2[0]; m_UV4 = new Vector2[0];
            m_Colors = new Color[0]; m_BoneWeights = new BoneWeight[0];
            m_SubMeshes = new List<int[]> { new int[0] };
            m_Bounds = new Bounds();
        }
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            for (int i = 1; i < m_Vertices.Length; i++) b.Encapsulate(m_Vertices[i]);
            m_Bounds = b;
        }
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            foreach (int[] tris in m_SubMeshes)
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                    if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                    Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                    n[a] += f; n[b] += f; n[c] += f;
                }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }
        /// <summary>
        /// Empty in this stub, so tangents keep whatever was set; Unity computes them from normals
        /// and the first UV channel.
        /// </summary>
        public void RecalculateTangents() { }
        public void Optimize() { }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }
        /// <summary>
        /// Only one submesh per instance is taken. Tangents, uv2 to uv4 and bindposes are not
        /// carried over, unlike Unity. A channel such as colours is kept only when the meshes
        /// supply it for every vertex, so one mesh with colours and one without give no colours.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> v = new List<Vector3>();
            List<Vector3> n = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<Color> cols = new List<Color>();
            List<BoneWeight> bw = new List<BoneWeight>();
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                if (m == null) continue;
                int baseIndex = v.Count;
                foreach (Vector3 p in m.m_Vertices) v.Add(useMatrices ? ci.transform.MultiplyPoint(p) : p);
                foreach (Vector3 p in m.m_Normals) n.Add(useMatrices ? ci.transform.MultiplyVector(p).normalized : p);
                uvs.AddRange(m.m_UV);
                cols.AddRange(m.m_Colors);
                bw.AddRange(m.m_BoneWeights);
                int from = ci.subMeshIndex, to = ci.subMeshIndex + 1;
                for (int s = from; s < to && s < m.m_SubMeshes.Count; s++)
                {
                    int[] src = m.m_SubMeshes[s];
                    int[] dst = new int[src.Length];
                    for (int i = 0; i < src.Length; i++) dst[i] = src[i] + baseIndex;
                    if (mergeSubMeshes) merged.AddRange(dst); else subs.Add(dst);
                }
            }
            m_Vertices = v.ToArray();
            m_Normals = n.Count == v.Count ? n.ToArray() : new Vector3[0];
            m_UV = uvs.Count == v.Count ? uvs.ToArray() : new Vector2[0];
            m_Colors = cols.Count == v.Count ? cols.ToArray() : new Color[0];
            m_BoneWeights = bw.Count == v.Count ? bw.ToArray() : new BoneWeight[0];
            m_SubMeshes = mergeSubMeshes ? new List<int[]> { merged.ToArray() } : subs;
            if (m_SubMeshes.Count == 0) m_SubMeshes.Add(new int[0]);
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        private Matrix4x4 m_Transform;
        private bool m_HasTransform;
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get { return m_HasTransform ? m_Transform : Matrix4x4.identity; } set { m_Transform = value; m_HasTransform = true; } }
        public Vector4 lightmapScaleOffset { get; set; }
    }
}
