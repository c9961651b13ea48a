// Part of the engine stand-in (UnityEngine): AnimationCurve/Keyframe (Hermite evaluation) and Gradient.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for Unity's curve and gradient types. AnimationCurve keeps its keys sorted by time
    /// and evaluates cubic Hermite segments between neighbouring keys; times outside the key range
    /// wrap by Loop or PingPong and otherwise hold the end values. Gradient blends its color keys
    /// and its alpha keys linearly, each list on its own, and then joins the two results.
    /// </summary>
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
        public int tangentMode;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; tangentMode = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> m_Keys = new List<Keyframe>();

        public WrapMode preWrapMode = WrapMode.ClampForever;
        public WrapMode postWrapMode = WrapMode.ClampForever;

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { if (keys != null) { m_Keys.AddRange(keys); Sort(); } }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); Sort(); }
        }
        public int length { get { return m_Keys.Count; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }

        private void Sort() { m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }

        /// <summary>
        /// In Unity this overload computes smooth tangents for the new key, but here both tangents
        /// are always zero.
        /// </summary>
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (m_Keys[i].time == key.time) return -1;
                if (m_Keys[i].time > key.time) { m_Keys.Insert(i, key); return i; }
            }
            m_Keys.Add(key);
            return m_Keys.Count - 1;
        }
        public int MoveKey(int index, Keyframe key)
        {
            m_Keys.RemoveAt(index);
            return AddKey(key);
        }
        public void RemoveKey(int index) { m_Keys.RemoveAt(index); }
        /// <summary>
        /// The body is empty here, so no tangent changes, unlike Unity, which smooths the tangents
        /// of the key at index.
        /// </summary>
        public void SmoothTangents(int index, float weight) { }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time;
            float len = end - start;
            if (time < start) time = Wrap(time, start, len, preWrapMode);
            else if (time > end) time = Wrap(time, start, len, postWrapMode);
            if (time <= start) return m_Keys[0].value;
            if (time >= end) return m_Keys[n - 1].value;
            for (int i = 0; i < n - 1; i++)
            {
                Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
                if (time >= k0.time && time <= k1.time)
                {
                    float dt = k1.time - k0.time;
                    if (dt <= 0f) return k1.value;
                    if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
                    float t = (time - k0.time) / dt;
                    float t2 = t * t, t3 = t2 * t;
                    float h00 = 2f * t3 - 3f * t2 + 1f;
                    float h10 = t3 - 2f * t2 + t;
                    float h01 = -2f * t3 + 3f * t2;
                    float h11 = t3 - t2;
                    return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
                }
            }
            return m_Keys[n - 1].value;
        }

        private static float Wrap(float time, float start, float len, WrapMode mode)
        {
            if (len <= 0f) return start;
            switch (mode)
            {
                case WrapMode.Loop: return start + Mathf.Repeat(time - start, len);
                case WrapMode.PingPong: return start + Mathf.PingPong(time - start, len);
                default: return time;
            }
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        [SerializeField] private GradientColorKey[] m_ColorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        [SerializeField] private GradientAlphaKey[] m_AlphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        /// <summary>
        /// These getters return the stored arrays, so editing an element changes the gradient,
        /// unlike Unity, which returns copies.
        /// </summary>
        public GradientColorKey[] colorKeys { get { return m_ColorKeys; } set { m_ColorKeys = value; } }
        public GradientAlphaKey[] alphaKeys { get { return m_AlphaKeys; } set { m_AlphaKeys = value; } }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { m_ColorKeys = colorKeys; m_AlphaKeys = alphaKeys; }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (m_ColorKeys != null && m_ColorKeys.Length > 0)
            {
                c = m_ColorKeys[0].color;
                if (time >= m_ColorKeys[m_ColorKeys.Length - 1].time) c = m_ColorKeys[m_ColorKeys.Length - 1].color;
                else
                    for (int i = 0; i < m_ColorKeys.Length - 1; i++)
                        if (time >= m_ColorKeys[i].time && time <= m_ColorKeys[i + 1].time)
                        {
                            float d = m_ColorKeys[i + 1].time - m_ColorKeys[i].time;
                            c = Color.Lerp(m_ColorKeys[i].color, m_ColorKeys[i + 1].color, d > 0f ? (time - m_ColorKeys[i].time) / d : 1f);
                            break;
                        }
            }
            float a = 1f;
            if (m_AlphaKeys != null && m_AlphaKeys.Length > 0)
            {
                a = m_AlphaKeys[0].alpha;
                if (time >= m_AlphaKeys[m_AlphaKeys.Length - 1].time) a = m_AlphaKeys[m_AlphaKeys.Length - 1].alpha;
                else
                    for (int i = 0; i < m_AlphaKeys.Length - 1; i++)
                        if (time >= m_AlphaKeys[i].time && time <= m_AlphaKeys[i + 1].time)
                        {
                            float d = m_AlphaKeys[i + 1].time - m_AlphaKeys[i].time;
                            a = Mathf.Lerp(m_AlphaKeys[i].alpha, m_AlphaKeys[i + 1].alpha, d > 0f ? (time - m_AlphaKeys[i].time) / d : 1f);
                            break;
                        }
            }
            c.a = a;
            return c;
        }
    }
}
