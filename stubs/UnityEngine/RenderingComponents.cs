// Part of the engine stand-in (UnityEngine): renderers, cameras, lights, projectors and render/quality settings as holders of what is set on them (nothing is drawn; a renderer is in view while it is active and enabled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Renderers keep a shared material array plus a per-renderer copy array that is filled on
    /// first read, and a copy made by Instantiate drops the original's copies because the stored
    /// instance ID no longer matches. The mesh, skinned and sprite renderers turn a mesh's or
    /// sprite's local bounds into world bounds through the shared TransformBounds helper. Each
    /// camera adds itself to a static list when it is built. The main and allCameras members remove
    /// destroyed cameras from that list and return only enabled, active ones. Camera point
    /// conversions all pass through viewport space, scaled by pixelRect from the screen size or the
    /// target texture size.
    /// </summary>
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
    public enum ShadowProjection { CloseFit = 0, StableFit = 1 }
    public enum ShadowQuality { Disable = 0, HardOnly = 1, All = 2 }
    public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }
    public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }

    public class Renderer : Component
    {
        private Material[] m_SharedMaterials = new Material[0];
        private Material[] m_Instances;
        private bool m_Enabled = true;
        /// <summary>Whether its object's behaviours were last told it became visible (not copied to a clone).</summary>
        [NonSerialized] private bool m_Seen;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; UpdateSeen(); } }
        public bool isVisible { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }

        /// <summary>Nothing is drawn, so a camera sees every renderer that is active and enabled: OnBecameVisible to its
        /// object's behaviours as it becomes so, OnBecameInvisible as it stops being so.</summary>
        internal void UpdateSeen()
        {
            if (m_Seen == isVisible || EngineHost.s_SuppressMessages > 0)
                return;
            m_Seen = !m_Seen;
            foreach (Component c in gameObject.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed)
                    EngineHost.CallMessage(mb, m_Seen ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
        public bool castShadows { get; set; }
        public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode { get; set; }
        public bool receiveShadows { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; }
        public int lightmapIndex { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }
        public bool useLightProbes { get; set; }
        public Transform probeAnchor { get; set; }
        public Transform lightProbeAnchor { get { return probeAnchor; } set { probeAnchor = value; } }
        public UnityEngine.Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
        public Matrix4x4 localToWorldMatrix { get { return transform != null ? Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale) : Matrix4x4.identity; } }
        public Matrix4x4 worldToLocalMatrix { get { return transform != null ? Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale).inverse : Matrix4x4.identity; } }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
                m_SharedMaterials[0] = value;
                if (m_Instances != null && m_Instances.Length > 0) m_Instances[0] = null;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set { m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instances = null; }
        }

        // As in the engine: the first read makes the renderer's own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_SharedMaterials.Length == 0) return null;
                EnsureInstances();
                if (m_Instances[0] == null && m_SharedMaterials[0] != null)
                {
                    m_Instances[0] = new Material(m_SharedMaterials[0]);
                    m_Instances[0].name = m_SharedMaterials[0].name + " (Instance)";
                    m_SharedMaterials[0] = m_Instances[0];
                }
                return m_Instances[0];
            }
            set { sharedMaterial = value; EnsureInstances(); m_Instances[0] = value; }
        }

        public Material[] materials
        {
            get
            {
                EnsureInstances();
                for (int i = 0; i < m_SharedMaterials.Length; i++)
                {
                    if (m_Instances[i] == null && m_SharedMaterials[i] != null)
                    {
                        m_Instances[i] = new Material(m_SharedMaterials[i]);
                        m_Instances[i].name = m_SharedMaterials[i].name + " (Instance)";
                        m_SharedMaterials[i] = m_Instances[i];
                    }
                }
                return (Material[])m_Instances.Clone();
            }
            set
            {
                m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0];
                m_Instances = (Material[])m_SharedMaterials.Clone();
                m_InstancesOwner = GetInstanceID();
            }
        }

        private int m_InstancesOwner;

        private void EnsureInstances()
        {
            // A renderer copied by Instantiate starts without the original's own materials.
            if (m_InstancesOwner != GetInstanceID()) { m_InstancesOwner = GetInstanceID(); m_Instances = null; }
            if (m_Instances == null || m_Instances.Length != m_SharedMaterials.Length)
            {
                Material[] old = m_Instances;
                m_Instances = new Material[m_SharedMaterials.Length];
                if (old != null) Array.Copy(old, m_Instances, Math.Min(old.Length, m_Instances.Length));
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { m_Block = properties; }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { if (dest != null && m_Block != null) dest.CopyFrom(m_Block); }
        private MaterialPropertyBlock m_Block;
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        public bool isEmpty { get { return m_Values.Count == 0; } }
        public void Clear() { m_Values.Clear(); }
        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetFloat(int nameID, float value) { m_Values[Shader.IDToName(nameID)] = value; }
        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetColor(int nameID, Color value) { m_Values[Shader.IDToName(nameID)] = value; }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
        public void SetVector(int nameID, Vector4 value) { m_Values[Shader.IDToName(nameID)] = value; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public void SetTexture(int nameID, Texture value) { m_Values[Shader.IDToName(nameID)] = value; }
        public void SetMatrix(string name, Matrix4x4 value) { m_Values[name] = value; }
        public float GetFloat(string name) { object o; return m_Values.TryGetValue(name, out o) && o is float ? (float)o : 0f; }
        public Vector4 GetVector(string name) { object o; return m_Values.TryGetValue(name, out o) && o is Vector4 ? (Vector4)o : default(Vector4); }
        public Texture GetTexture(string name) { object o; return m_Values.TryGetValue(name, out o) ? o as Texture : null; }
        internal void CopyFrom(MaterialPropertyBlock other) { m_Values.Clear(); foreach (var kv in other.m_Values) m_Values[kv.Key] = kv.Value; }
    }

    public class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams { get; set; }
        public override Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                if (mf != null && mf.sharedMesh != null && transform != null) return TransformBounds(mf.sharedMesh.bounds, Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale));
                return base.bounds;
            }
        }
        internal static Bounds TransformBounds(Bounds b, Matrix4x4 m)
        {
            Vector3 c = m.MultiplyPoint(b.center);
            Bounds r = new Bounds(c, Vector3.zero);
            Vector3 e = b.extents;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = b.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                r.Encapsulate(m.MultiplyPoint(corner));
            }
            return r;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; }
        public Transform rootBone { get; set; }
        public SkinQuality quality { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public bool skinnedMotionVectors { get; set; }
        public Bounds localBounds { get; set; }
        private readonly Dictionary<int, float> m_BlendShapes = new Dictionary<int, float>();

        public SkinnedMeshRenderer() { bones = new Transform[0]; }

        public override Bounds bounds
        {
            get
            {
                if (sharedMesh != null && transform != null) return MeshRenderer.TransformBounds(sharedMesh.bounds, Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale));
                return base.bounds;
            }
        }
        /// <summary>
        /// Unity writes the current skinned and blend-shaped pose, but this stub copies the
        /// undeformed shared mesh's vertices, normals, uvs, colours and triangles. Neither bones
        /// nor SetBlendShapeWeight change the baked result.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
            if (mesh == null || sharedMesh == null) return;
            mesh.Clear();
            mesh.vertices = sharedMesh.vertices;
            mesh.normals = sharedMesh.normals;
            mesh.uv = sharedMesh.uv;
            mesh.colors = sharedMesh.colors;
            mesh.triangles = sharedMesh.triangles;
        }
        public float GetBlendShapeWeight(int index) { float w; return m_BlendShapes.TryGetValue(index, out w) ? w : 0f; }
        public void SetBlendShapeWeight(int index, float value) { m_BlendShapes[index] = value; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; }
        public SpriteRenderer() { color = Color.white; }
        public override Bounds bounds
        {
            get
            {
                if (sprite != null && transform != null) return MeshRenderer.TransformBounds(sprite.bounds, Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale));
                return base.bounds;
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];
        public bool useWorldSpace { get; set; }
        public bool loop { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public float widthMultiplier { get; set; }
        public AnimationCurve widthCurve { get; set; }
        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public Gradient colorGradient { get; set; }
        public LineTextureMode textureMode { get; set; }
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
        public LineRenderer() { useWorldSpace = true; startWidth = 1f; endWidth = 1f; widthMultiplier = 1f; startColor = Color.white; endColor = Color.white; }

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }
        public int numPositions { get { return positionCount; } set { positionCount = value; } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < m_Positions.Length) m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
        public void SetPositions(Vector3[] positions) { if (positions != null) { if (positions.Length > m_Positions.Length) positionCount = positions.Length; Array.Copy(positions, m_Positions, positions.Length); } }
        public int GetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, m_Positions.Length); Array.Copy(m_Positions, positions, n); return n; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public float widthMultiplier { get; set; }
        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public Gradient colorGradient { get; set; }
        public bool autodestruct { get; set; }
        public bool emitting { get; set; }
        public float minVertexDistance { get; set; }
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
        /// <summary>
        /// Unity counts the points of the live trail, but no trail is recorded here, so this is
        /// always 0 and Clear has nothing to empty.
        /// </summary>
        public int positionCount { get { return 0; } }
        public TrailRenderer() { time = 5f; startWidth = 1f; endWidth = 1f; widthMultiplier = 1f; emitting = true; minVertexDistance = 0.1f; startColor = Color.white; endColor = Color.white; }
        public void Clear() { }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private bool m_Instanced;
        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Instanced = false; } }
        // As in the engine: the first read makes the filter's own copy of a shared mesh.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) { m_Mesh = new Mesh(); m_Instanced = true; }
                else if (!m_Instanced)
                {
                    Mesh copy = new Mesh();
                    copy.name = m_Mesh.name + " Instance";
                    copy.vertices = m_Mesh.vertices; copy.normals = m_Mesh.normals; copy.tangents = m_Mesh.tangents;
                    copy.uv = m_Mesh.uv; copy.uv2 = m_Mesh.uv2; copy.colors = m_Mesh.colors;
                    copy.boneWeights = m_Mesh.boneWeights; copy.bindposes = m_Mesh.bindposes;
                    copy.subMeshCount = m_Mesh.subMeshCount;
                    for (int i = 0; i < m_Mesh.subMeshCount; i++) copy.SetTriangles(m_Mesh.GetTriangles(i), i);
                    copy.bounds = m_Mesh.bounds;
                    m_Mesh = copy;
                    m_Instanced = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; }
        }
    }

    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();
        private static Camera s_Current;

        private float m_FieldOfView = 60f;
        private float m_Aspect = -1f;
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        public Camera()
        {
            s_Cameras.Add(this);
            nearClipPlane = 0.3f;
            farClipPlane = 1000f;
            orthographicSize = 5f;
            clearFlags = CameraClearFlags.Skybox;
            backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
            cullingMask = -1;
            eventMask = -1;
            useOcclusionCulling = true;
            renderingPath = RenderingPath.UsePlayerSettings;
        }

        private static IEnumerable<Camera> Alive()
        {
            for (int i = s_Cameras.Count - 1; i >= 0; i--)
                if (s_Cameras[i] == null || s_Cameras[i].m_Destroyed) s_Cameras.RemoveAt(i);
            foreach (Camera c in s_Cameras)
                if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) yield return c;
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Alive())
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera current { get { return s_Current != null ? s_Current : null; } internal set { s_Current = value; } }
        public static Camera[] allCameras { get { return new List<Camera>(Alive()).ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }
        public static int GetAllCameras(Camera[] cameras)
        {
            Camera[] all = allCameras;
            int n = Math.Min(all.Length, cameras.Length);
            Array.Copy(all, cameras, n);
            return n;
        }

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public bool orthographic { get; set; }
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float orthographicSize { get; set; }
        public float depth { get; set; }
        public int cullingMask { get; set; }
        public int eventMask { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; }
        public RenderingPath actualRenderingPath { get { return renderingPath == RenderingPath.UsePlayerSettings ? RenderingPath.Forward : renderingPath; } }
        public bool hdr { get; set; }
        public bool allowHDR { get { return hdr; } set { hdr = value; } }
        public bool allowMSAA { get; set; }
        public bool useOcclusionCulling { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }
        public float[] layerCullDistances { get; set; }
        public bool layerCullSpherical { get; set; }
        public int targetDisplay { get; set; }
        public bool stereoEnabled { get { return false; } }
        public Matrix4x4 projectionMatrix
        {
            get { return orthographic ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane) : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
            // Unity keeps an assigned matrix until ResetProjectionMatrix is called, but this stub
            // ignores the value. The getter always rebuilds the matrix from fieldOfView or
            // orthographicSize, aspect and the clip planes.
            set { }
        }
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Matrix4x4 flip = Matrix4x4.Scale(new Vector3(1f, 1f, -1f));
                return flip * (transform != null ? Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale).inverse : Matrix4x4.identity);
            }
            // An assigned matrix is ignored here, unlike in Unity, which keeps it until
            // ResetWorldToCameraMatrix is called. The getter always rebuilds the matrix from the
            // transform with z flipped.
            set { }
        }
        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
        public void ResetProjectionMatrix() { }
        public void ResetWorldToCameraMatrix() { }
        public void ResetAspect() { m_Aspect = -1f; }

        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
        public Rect pixelRect
        {
            get { return new Rect(m_Rect.x * TargetWidth, m_Rect.y * TargetHeight, m_Rect.width * TargetWidth, m_Rect.height * TargetHeight); }
            set { m_Rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight); }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f) return m_Aspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { m_Aspect = value; }
        }
        private float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        private Vector3 CamPos { get { return transform != null ? transform.position : Vector3.zero; } }
        private Quaternion CamRot { get { return transform != null ? transform.rotation : Quaternion.identity; } }

        // Camera space here: x right, y up, z forward (distance in front of the camera).
        private Vector3 WorldToViewport(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(CamRot) * (position - CamPos);
            float hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else
            {
                float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                float z = Math.Abs(local.z) < 1E-6f ? 1E-6f : local.z;
                hy = t * z; hx = hy * aspect;
            }
            return new Vector3(local.x / hx * 0.5f + 0.5f, local.y / hy * 0.5f + 0.5f, local.z);
        }
        private Vector3 ViewportToWorld(Vector3 v)
        {
            float hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else
            {
                float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                hy = t * v.z; hx = hy * aspect;
            }
            Vector3 local = new Vector3((v.x - 0.5f) * 2f * hx, (v.y - 0.5f) * 2f * hy, v.z);
            return CamPos + CamRot * local;
        }
        private Vector3 ScreenToViewport(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3(r.width > 0f ? (p.x - r.x) / r.width : 0f, r.height > 0f ? (p.y - r.y) / r.height : 0f, p.z);
        }
        private Vector3 ViewportToScreen(Vector3 v)
        {
            Rect r = pixelRect;
            return new Vector3(v.x * r.width + r.x, v.y * r.height + r.y, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position) { return WorldToViewport(position); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreen(WorldToViewport(position)); }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return ViewportToWorld(position); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorld(ScreenToViewport(position)); }
        public Vector3 ScreenToViewportPoint(Vector3 position) { return ScreenToViewport(position); }
        public Vector3 ViewportToScreenPoint(Vector3 position) { return ViewportToScreen(position); }
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorld(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? CamRot * Vector3.forward : near - CamPos;
            return new Ray(near, dir);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewport(position)); }

        public void Render() { }
        public void RenderWithShader(Shader shader, string replacementTag) { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        /// <summary>
        /// Always false in this stub, so callers take the path that Unity takes only when it cannot
        /// render to the cubemap.
        /// </summary>
        public bool RenderToCubemap(RenderTexture cubemap) { return false; }
        /// <summary>
        /// Unity copies every camera setting and also the layer and scene. This stub copies only
        /// the fields below plus position and rotation, so eventMask, a set aspect, allowMSAA,
        /// useOcclusionCulling, transparencySortMode, layerCullDistances and targetDisplay keep
        /// their own values.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            if (other == null) return;
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
            orthographic = other.orthographic; orthographicSize = other.orthographicSize; depth = other.depth;
            cullingMask = other.cullingMask; clearFlags = other.clearFlags; backgroundColor = other.backgroundColor;
            rect = other.rect; targetTexture = other.targetTexture; renderingPath = other.renderingPath;
            depthTextureMode = other.depthTextureMode; hdr = other.hdr;
            if (transform != null && other.transform != null) { transform.position = other.transform.position; transform.rotation = other.transform.rotation; }
        }
        public void SetTargetBuffers(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { }
    }

    public struct RenderBuffer { }

    public sealed class Light : Behaviour
    {
        public LightType type { get; set; }
        public Color color { get; set; }
        public float intensity { get; set; }
        public float bounceIntensity { get; set; }
        public float range { get; set; }
        public float spotAngle { get; set; }
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; }
        public float shadowBias { get; set; }
        public int cullingMask { get; set; }
        public LightRenderMode renderMode { get; set; }
        public Texture cookie { get; set; }
        public float cookieSize { get; set; }
        public Flare flare { get; set; }
        public Light() { type = LightType.Point; color = Color.white; intensity = 1f; range = 10f; spotAngle = 30f; shadowStrength = 1f; cullingMask = -1; }
        /// <summary>
        /// Unity returns the lights of that type that affect the layer, but this stub always
        /// returns an empty array.
        /// </summary>
        public static Light[] GetLights(LightType type, int layer) { return new Light[0]; }
    }

    public sealed class Flare : Object { }

    public sealed class Projector : Behaviour
    {
        public Material material { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float fieldOfView { get; set; }
        public float aspectRatio { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }
        public int ignoreLayers { get; set; }
        public Projector() { nearClipPlane = 0.1f; farClipPlane = 100f; fieldOfView = 60f; aspectRatio = 1f; orthographicSize = 10f; }
    }

    public sealed class RenderSettings : Object
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color ambientSkyColor { get { return ambientLight; } set { ambientLight = value; } }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
        public static UnityEngine.Rendering.AmbientMode ambientMode { get; set; }
        public static float haloStrength { get; set; } = 0.5f;
        public static float flareStrength { get; set; } = 1f;
        public static float flareFadeSpeed { get; set; } = 3f;
        public static Material skybox { get; set; }
        public static Light sun { get; set; }
        public static float reflectionIntensity { get; set; } = 1f;
    }

    public sealed class QualitySettings : Object
    {
        private static int s_Level = 2;
        private static readonly string[] s_Names = new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static string[] names { get { return (string[])s_Names.Clone(); } }
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1); }
        public static void IncreaseLevel() { SetQualityLevel(s_Level + 1); }
        public static void DecreaseLevel() { SetQualityLevel(s_Level - 1); }
        public static void IncreaseLevel(bool applyExpensiveChanges) { IncreaseLevel(); }
        public static void DecreaseLevel(bool applyExpensiveChanges) { DecreaseLevel(); }
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int pixelLightCount { get; set; } = 1;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static ShadowProjection shadowProjection { get; set; }
        public static int shadowCascades { get; set; } = 1;
        public static float shadowDistance { get; set; } = 40f;
        public static int masterTextureLimit { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        public static float lodBias { get; set; } = 1f;
        public static int maximumLODLevel { get; set; }
        public static int particleRaycastBudget { get; set; } = 256;
        public static bool softVegetation { get; set; }
        public static bool realtimeReflectionProbes { get; set; }
        public static bool billboardsFaceCameraPosition { get; set; }
        public static int maxQueuedFrames { get; set; } = 2;
        public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;
        /// <summary>
        /// Unity reports the project's colour space, but this stub always reports Gamma here and in
        /// desiredColorSpace.
        /// </summary>
        public static ColorSpace activeColorSpace { get { return ColorSpace.Gamma; } }
        public static ColorSpace desiredColorSpace { get { return ColorSpace.Gamma; } }
    }

    public enum ColorSpace { Uninitialized = -1, Gamma = 0, Linear = 1 }

    public sealed class Graphics
    {
        public static RenderBuffer activeColorBuffer { get { return new RenderBuffer(); } }
        public static RenderBuffer activeDepthBuffer { get { return new RenderBuffer(); } }
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void Blit(Texture source, Material mat) { }
        public static void Blit(Texture source, Material mat, int pass) { }
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
    }

    public sealed class GL
    {
        public const int TRIANGLES = 4;
        public const int TRIANGLE_STRIP = 5;
        public const int QUADS = 7;
        public const int LINES = 1;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void LoadIdentity() { }
        public static void LoadPixelMatrix() { }
        public static void MultMatrix(Matrix4x4 m) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
        public static void Vertex(Vector3 v) { }
        public static void TexCoord2(float x, float y) { }
        public static void TexCoord(Vector3 v) { }
        public static void MultiTexCoord2(int unit, float x, float y) { }
        public static void Color(Color c) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
        public static void Viewport(Rect pixelRect) { }
        public static void Flush() { }
        public static void IssuePluginEvent(int eventID) { }
        public static bool invertCulling { get; set; }
        public static bool wireframe { get; set; }
        public static bool sRGBWrite { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
    public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
    public enum CullMode { Off = 0, Front = 1, Back = 2 }
    public enum RenderQueue { Background = 1000, Geometry = 2000, AlphaTest = 2450, GeometryLast = 2500, Transparent = 3000, Overlay = 4000 }
}
