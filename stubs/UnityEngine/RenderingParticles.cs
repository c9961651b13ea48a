// Part of the engine stand-in (UnityEngine): ParticleSystem and its renderer as holders of their settings and play state; no particle is simulated or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }
    public enum ParticleSystemSortMode { None = 0, Distance = 1, OldestInFront = 2, YoungestInFront = 3 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, Circle = 10, Edge = 12 }

    public struct ParticleSystemEmissionType { }

    public struct MinMaxCurve
    {
        private ParticleSystemCurveMode m_Mode;
        private float m_CurveMultiplier;
        private AnimationCurve m_CurveMin;
        private AnimationCurve m_CurveMax;
        private float m_ConstantMin;
        private float m_ConstantMax;

        public MinMaxCurve(float constant) { m_Mode = ParticleSystemCurveMode.Constant; m_ConstantMin = m_ConstantMax = constant; m_CurveMultiplier = 0f; m_CurveMin = m_CurveMax = null; }
        public MinMaxCurve(float min, float max) { m_Mode = ParticleSystemCurveMode.TwoConstants; m_ConstantMin = min; m_ConstantMax = max; m_CurveMultiplier = 0f; m_CurveMin = m_CurveMax = null; }
        public MinMaxCurve(float multiplier, AnimationCurve curve) { m_Mode = ParticleSystemCurveMode.Curve; m_CurveMultiplier = multiplier; m_CurveMax = curve; m_CurveMin = null; m_ConstantMin = m_ConstantMax = 0f; }
        public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max) { m_Mode = ParticleSystemCurveMode.TwoCurves; m_CurveMultiplier = multiplier; m_CurveMin = min; m_CurveMax = max; m_ConstantMin = m_ConstantMax = 0f; }

        public ParticleSystemCurveMode mode { get { return m_Mode; } set { m_Mode = value; } }
        public float constant { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
        public float constantMin { get { return m_ConstantMin; } set { m_ConstantMin = value; } }
        public float constantMax { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
        public float curveMultiplier { get { return m_CurveMultiplier; } set { m_CurveMultiplier = value; } }
        public AnimationCurve curve { get { return m_CurveMax; } set { m_CurveMax = value; } }
        public AnimationCurve curveMin { get { return m_CurveMin; } set { m_CurveMin = value; } }
        public AnimationCurve curveMax { get { return m_CurveMax; } set { m_CurveMax = value; } }

        public float Evaluate(float time) { return Evaluate(time, 1f); }
        public float Evaluate(float time, float lerpFactor)
        {
            switch (m_Mode)
            {
                case ParticleSystemCurveMode.Constant: return m_ConstantMax;
                case ParticleSystemCurveMode.TwoConstants: return Mathf.Lerp(m_ConstantMin, m_ConstantMax, lerpFactor);
                case ParticleSystemCurveMode.Curve: return m_CurveMax != null ? m_CurveMax.Evaluate(time) * m_CurveMultiplier : 0f;
                default:
                    float a = m_CurveMin != null ? m_CurveMin.Evaluate(time) : 0f, b = m_CurveMax != null ? m_CurveMax.Evaluate(time) : 0f;
                    return Mathf.Lerp(a, b, lerpFactor) * m_CurveMultiplier;
            }
        }

        public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
    }

    public struct MinMaxGradient
    {
        private ParticleSystemGradientMode m_Mode;
        private Color m_ColorMin;
        private Color m_ColorMax;
        private Gradient m_GradientMin;
        private Gradient m_GradientMax;

        public MinMaxGradient(Color color) { m_Mode = ParticleSystemGradientMode.Color; m_ColorMin = m_ColorMax = color; m_GradientMin = m_GradientMax = null; }
        public MinMaxGradient(Color min, Color max) { m_Mode = ParticleSystemGradientMode.TwoColors; m_ColorMin = min; m_ColorMax = max; m_GradientMin = m_GradientMax = null; }
        public MinMaxGradient(Gradient gradient) { m_Mode = ParticleSystemGradientMode.Gradient; m_GradientMax = gradient; m_GradientMin = null; m_ColorMin = m_ColorMax = Color.white; }
        public MinMaxGradient(Gradient min, Gradient max) { m_Mode = ParticleSystemGradientMode.TwoGradients; m_GradientMin = min; m_GradientMax = max; m_ColorMin = m_ColorMax = Color.white; }

        public ParticleSystemGradientMode mode { get { return m_Mode; } set { m_Mode = value; } }
        public Color color { get { return m_ColorMax; } set { m_ColorMax = value; } }
        public Color colorMin { get { return m_ColorMin; } set { m_ColorMin = value; } }
        public Color colorMax { get { return m_ColorMax; } set { m_ColorMax = value; } }
        public Gradient gradient { get { return m_GradientMax; } set { m_GradientMax = value; } }
        public Gradient gradientMin { get { return m_GradientMin; } set { m_GradientMin = value; } }
        public Gradient gradientMax { get { return m_GradientMax; } set { m_GradientMax = value; } }
        public Color Evaluate(float time) { return Evaluate(time, 1f); }
        public Color Evaluate(float time, float lerpFactor)
        {
            switch (m_Mode)
            {
                case ParticleSystemGradientMode.Color: return m_ColorMax;
                case ParticleSystemGradientMode.TwoColors: return Color.Lerp(m_ColorMin, m_ColorMax, lerpFactor);
                case ParticleSystemGradientMode.Gradient: return m_GradientMax != null ? m_GradientMax.Evaluate(time) : Color.white;
                default:
                    Color a = m_GradientMin != null ? m_GradientMin.Evaluate(time) : Color.white, b = m_GradientMax != null ? m_GradientMax.Evaluate(time) : Color.white;
                    return Color.Lerp(a, b, lerpFactor);
            }
        }
        public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
    }

    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;
        private float m_StartClock;

        public ParticleSystem()
        {
            duration = 5f; loop = true; playOnAwake = true; startLifetime = 5f; startSpeed = 5f; startSize = 1f;
            startColor = Color.white; emissionRate = 10f; playbackSpeed = 1f; maxParticles = 1000; enableEmission = true;
            scalingMode = ParticleSystemScalingMode.Local;
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Vector3 animatedVelocity { get { return Vector3.zero; } }
            public Vector3 totalVelocity { get { return velocity; } }
            public float lifetime { get { return remainingLifetime; } set { remainingLifetime = value; } }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Vector3 startSize3D { get; set; }
            public float size { get { return startSize; } set { startSize = value; } }
            public float rotation { get; set; }
            public Vector3 rotation3D { get; set; }
            public Vector3 axisOfRotation { get; set; }
            public float angularVelocity { get; set; }
            public Vector3 angularVelocity3D { get; set; }
            public Color32 startColor { get; set; }
            public Color32 color { get { return startColor; } set { startColor = value; } }
            public uint randomSeed { get; set; }
            public uint randomValue { get { return randomSeed; } set { randomSeed = value; } }
            /// <summary>
            /// Unlike Unity, which applies the size and colour modules over a particle's life,
            /// these return the start values unchanged, and animatedVelocity above is always zero.
            /// </summary>
            public float GetCurrentSize(ParticleSystem system) { return startSize; }
            public Color32 GetCurrentColor(ParticleSystem system) { return startColor; }
        }

        public struct EmitParams
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            public float rotation { get; set; }
            public uint randomSeed { get; set; }
        }

        public struct Burst
        {
            public Burst(float time, short count) { this.time = time; minCount = count; maxCount = count; }
            public Burst(float time, short minCount, short maxCount) { this.time = time; this.minCount = minCount; this.maxCount = maxCount; }
            public float time { get; set; }
            public short minCount { get; set; }
            public short maxCount { get; set; }
        }

        public struct MainModule
        {
            internal ParticleSystem m_ParticleSystem;
            internal MainModule(ParticleSystem ps) { m_ParticleSystem = ps; }
            public float duration { get { return m_ParticleSystem.duration; } set { m_ParticleSystem.duration = value; } }
            public bool loop { get { return m_ParticleSystem.loop; } set { m_ParticleSystem.loop = value; } }
            public bool prewarm { get { return m_ParticleSystem.prewarm; } set { m_ParticleSystem.prewarm = value; } }
            /// <summary>
            /// Unity's main module keeps the whole MinMaxCurve, but each of these setters keeps
            /// only value.constantMax. A curve or a two-constant range set here therefore reads
            /// back as a single constant.
            /// </summary>
            public MinMaxCurve startDelay { get { return m_ParticleSystem.startDelay; } set { m_ParticleSystem.startDelay = value.constantMax; } }
            public MinMaxCurve startLifetime { get { return m_ParticleSystem.startLifetime; } set { m_ParticleSystem.startLifetime = value.constantMax; } }
            public MinMaxCurve startSpeed { get { return m_ParticleSystem.startSpeed; } set { m_ParticleSystem.startSpeed = value.constantMax; } }
            public MinMaxCurve startSize { get { return m_ParticleSystem.startSize; } set { m_ParticleSystem.startSize = value.constantMax; } }
            public MinMaxCurve startRotation { get { return m_ParticleSystem.startRotation; } set { m_ParticleSystem.startRotation = value.constantMax; } }
            /// <summary>
            /// Only value.color, the max colour, is kept, whereas Unity keeps the whole
            /// MinMaxGradient; a gradient or a two-colour setting is lost.
            /// </summary>
            public MinMaxGradient startColor { get { return m_ParticleSystem.startColor; } set { m_ParticleSystem.startColor = value.color; } }
            public MinMaxCurve gravityModifier { get { return m_ParticleSystem.gravityModifier; } set { m_ParticleSystem.gravityModifier = value.constantMax; } }
            public float simulationSpeed { get { return m_ParticleSystem.playbackSpeed; } set { m_ParticleSystem.playbackSpeed = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return m_ParticleSystem.simulationSpace; } set { m_ParticleSystem.simulationSpace = value; } }
            public ParticleSystemScalingMode scalingMode { get { return m_ParticleSystem.scalingMode; } set { m_ParticleSystem.scalingMode = value; } }
            public bool playOnAwake { get { return m_ParticleSystem.playOnAwake; } set { m_ParticleSystem.playOnAwake = value; } }
            public int maxParticles { get { return m_ParticleSystem.maxParticles; } set { m_ParticleSystem.maxParticles = value; } }
            /// <summary>
            /// stopAction lives in the module value itself, not in the system. Unlike Unity, a
            /// value set through one copy of main is missing from the next copy that main returns.
            /// </summary>
            public ParticleSystemStopAction stopAction { get; set; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem m_ParticleSystem;
            internal EmissionModule(ParticleSystem ps) { m_ParticleSystem = ps; }
            public bool enabled { get { return m_ParticleSystem.enableEmission; } set { m_ParticleSystem.enableEmission = value; } }
            public MinMaxCurve rateOverTime { get { return m_ParticleSystem.emissionRate; } set { m_ParticleSystem.emissionRate = value.constantMax; } }
            public MinMaxCurve rate { get { return rateOverTime; } set { rateOverTime = value; } }
            /// <summary>
            /// As with stopAction, this is stored only in this module copy, whereas Unity writes
            /// the value through to the system.
            /// </summary>
            public MinMaxCurve rateOverDistance { get; set; }
            public int burstCount { get { return m_ParticleSystem.m_Bursts.Count; } }
            public void SetBursts(Burst[] bursts) { m_ParticleSystem.m_Bursts = new List<Burst>(bursts ?? new Burst[0]); }
            public int GetBursts(Burst[] bursts) { int n = Math.Min(bursts.Length, m_ParticleSystem.m_Bursts.Count); m_ParticleSystem.m_Bursts.CopyTo(0, bursts, 0, n); return n; }
        }

        public struct ShapeModule
        {
            internal ParticleSystem m_ParticleSystem;
            internal ShapeModule(ParticleSystem ps) { m_ParticleSystem = ps; }
            public bool enabled { get { return m_ParticleSystem.m_ShapeEnabled; } set { m_ParticleSystem.m_ShapeEnabled = value; } }
            public ParticleSystemShapeType shapeType { get { return m_ParticleSystem.m_ShapeType; } set { m_ParticleSystem.m_ShapeType = value; } }
            public float radius { get { return m_ParticleSystem.m_ShapeRadius; } set { m_ParticleSystem.m_ShapeRadius = value; } }
            public float angle { get { return m_ParticleSystem.m_ShapeAngle; } set { m_ParticleSystem.m_ShapeAngle = value; } }
            public Vector3 box { get { return m_ParticleSystem.m_ShapeBox; } set { m_ParticleSystem.m_ShapeBox = value; } }
            public Mesh mesh { get { return m_ParticleSystem.m_ShapeMesh; } set { m_ParticleSystem.m_ShapeMesh = value; } }
        }

        internal List<Burst> m_Bursts = new List<Burst>();
        internal bool m_ShapeEnabled = true;
        internal ParticleSystemShapeType m_ShapeType = ParticleSystemShapeType.Cone;
        internal float m_ShapeRadius = 1f;
        internal float m_ShapeAngle = 25f;
        internal Vector3 m_ShapeBox = Vector3.one;
        internal Mesh m_ShapeMesh;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }

        public float duration { get; set; }
        public bool loop { get; set; }
        public bool prewarm { get; set; }
        public bool playOnAwake { get; set; }
        public float startDelay { get; set; }
        public float startLifetime { get; set; }
        public float startSpeed { get; set; }
        public float startSize { get; set; }
        public float startRotation { get; set; }
        public Vector3 startRotation3D { get; set; }
        public Color startColor { get; set; }
        public float gravityModifier { get; set; }
        public float emissionRate { get; set; }
        public bool enableEmission { get; set; }
        public float playbackSpeed { get; set; }
        public int maxParticles { get; set; }
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public ParticleSystemScalingMode scalingMode { get; set; }
        public uint randomSeed { get; set; }
        public bool useAutoRandomSeed { get; set; }
        /// <summary>
        /// This is always 0 because no particle exists; Unity reports the live count.
        /// </summary>
        public int particleCount { get { return 0; } }

        private float Lifespan { get { return startDelay + duration + startLifetime; } }

        public float time
        {
            get
            {
                if (!m_Playing || m_Paused) return m_Time;
                float t = (Time.time - m_StartClock) * playbackSpeed;
                return loop && duration > 0f ? t % duration : Math.Min(t, duration);
            }
            set { m_Time = value; m_StartClock = Time.time - value / (playbackSpeed != 0f ? playbackSpeed : 1f); }
        }

        public bool isPlaying
        {
            get
            {
                if (m_Playing && !m_Paused && !loop && (Time.time - m_StartClock) * playbackSpeed >= Lifespan) m_Playing = false;
                return m_Playing && !m_Paused;
            }
        }
        public bool isEmitting { get { return isPlaying && enableEmission; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !isPlaying && !m_Paused; } }

        private IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren || gameObject == null) { yield return this; yield break; }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) yield return ps;
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.m_Paused) { ps.m_Paused = false; ps.time = ps.m_Time; }
                else if (!ps.m_Playing) { ps.m_Time = 0f; ps.m_StartClock = Time.time; }
                ps.m_Playing = true;
            }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) { ps.m_Playing = false; ps.m_Paused = false; ps.m_Time = 0f; } }
        /// <summary>
        /// stopBehavior is ignored and this acts as Stop(withChildren). In Unity, StopEmitting lets
        /// the live particles finish instead.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.m_Playing && !ps.m_Paused) { ps.m_Time = ps.time; ps.m_Paused = true; }
            }
        }
        public void Clear() { Clear(true); }
        /// <summary>
        /// The body is empty; Unity removes the live particles here, but this stub holds none.
        /// </summary>
        public void Clear(bool withChildren) { }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) if (ps.isPlaying || ps.m_Paused) return true;
            return false;
        }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart) { Simulate(t, withChildren, restart, true); }
        /// <summary>
        /// fixedTimeStep is ignored and nothing is stepped: only the stored time moves, and the
        /// system is left paused.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                float nt = restart ? t : ps.m_Time + t;
                ps.m_Time = ps.loop && ps.duration > 0f ? nt % ps.duration : Math.Min(nt, ps.duration);
                ps.m_Paused = true;
                ps.m_Playing = true;
            }
        }
        /// <summary>
        /// The Emit overloads do nothing, GetParticles always gives 0 and SetParticles is ignored.
        /// In Unity, emitted particles become live and can be copied out and back.
        /// </summary>
        public void Emit(int count) { }
        public void Emit(EmitParams emitParams, int count) { }
        public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color) { }
        public void Emit(Particle particle) { }
        public int GetParticles(Particle[] particles) { return 0; }
        public int GetParticles(Particle[] particles, int size) { return 0; }
        public void SetParticles(Particle[] particles, int size) { }
        public void SetParticles(Particle[] particles) { }
    }

    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderer() { lengthScale = 2f; maxParticleSize = 0.5f; }
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
        public float lengthScale { get; set; }
        public float velocityScale { get; set; }
        public float cameraVelocityScale { get; set; }
        public float normalDirection { get; set; }
        public float sortingFudge { get; set; }
        public float minParticleSize { get; set; }
        public float maxParticleSize { get; set; }
        public ParticleSystemSortMode sortMode { get; set; }
        public Vector3 pivot { get; set; }
        public Material trailMaterial { get; set; }
        public int meshCount { get { return mesh != null ? 1 : 0; } }
        /// <summary>
        /// Only the first mesh is kept, so meshCount is at most 1, while Unity's renderer holds
        /// several meshes for mesh render mode.
        /// </summary>
        public void SetMeshes(Mesh[] meshes) { mesh = meshes != null && meshes.Length > 0 ? meshes[0] : null; }
        public int GetMeshes(Mesh[] meshes) { if (mesh == null || meshes.Length == 0) return 0; meshes[0] = mesh; return 1; }
    }
}
