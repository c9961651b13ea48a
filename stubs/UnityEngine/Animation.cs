// Part of the engine stand-in (UnityEngine): Animation/AnimationState/AnimationClip/AnimationEvent and Animator as holders of their state; nothing is animated, a played state runs for its clip's length on the clock
// and, as Unity's animation update does after Update, sends its clip's events whose time it passes to the behaviours of its object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Animation keeps one AnimationState per clip name, and Play stops the other states on the
    /// same layer (or all of them with StopAll), rewinds the chosen state and starts it against
    /// Time.time, so a state's time is read from the clock rather than stepped each frame. Each
    /// frame the static Animation.SendEvents walks every live Animation and has each of its states
    /// pass the events it crossed to EngineHost. Animator only stores parameters under their
    /// StringToHash value, plus the hash, start time and start point of the state last played.
    /// </summary>
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public sealed class AnimationEvent
    {
        public AnimationEvent() { functionName = ""; stringParameter = ""; messageOptions = SendMessageOptions.RequireReceiver; }
        public string data { get { return stringParameter; } set { stringParameter = value; } }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public string functionName { get; set; }
        public float time { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        public bool isFiredByLegacy { get { return animationState != null; } }
        public bool isFiredByAnimator { get { return animationState == null; } }
        public AnimationState animationState { get; internal set; }
        public AnimatorStateInfo animatorStateInfo { get; internal set; }
        public AnimatorClipInfo animatorClipInfo { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        private List<AnimationEvent> m_Events = new List<AnimationEvent>();
        private int m_SelfId;
        public override string name
        {
            get { return base.name; }
            set
            {
                if (m_SelfId != GetInstanceID()) { m_SelfId = GetInstanceID(); m_Events = new List<AnimationEvent>(m_Events); }
                base.name = value;
            }
        }
        public AnimationClip() { m_SelfId = GetInstanceID(); frameRate = 60f; legacy = true; name = ""; }
        public float length { get; set; }
        public float frameRate { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public Bounds localBounds { get; set; }
        public bool isLooping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
        public bool empty { get { return length <= 0f; } }
        public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) { if (evt != null) { m_Events.Add(evt); m_Events.Sort((a, b) => a.time.CompareTo(b.time)); } }
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            // Unity stores the curve so it animates the property, but here only the clip's length
            // grows to the time of the curve's last key, and nothing is animated.
            if (curve != null && curve.length > 0) length = Math.Max(length, curve[curve.length - 1].time);
        }
        public void ClearCurves() { }
        public void EnsureQuaternionContinuity() { }
        /// <summary>
        /// Unity poses the object as the clip is at the given time, but this method does nothing
        /// here.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class TrackedReference
    {
        public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
        public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
    }

    public sealed class AnimationState : TrackedReference
    {
        private float m_Time;
        private float m_StartClock;
        private bool m_Enabled;
        private float m_EventTime = -1f;
        private float m_EndTime = -1f;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            animation = owner;
            this.clip = clip;
            this.name = name;
            speed = 1f;
            weight = 0f;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        internal Animation animation;
        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float speed { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public int nameHash { get { return Animator.StringToHash(name); } }

        internal WrapMode EffectiveWrap { get { return wrapMode != WrapMode.Default ? wrapMode : (animation != null ? animation.wrapMode : WrapMode.Once); } }

        public bool enabled
        {
            get
            {
                if (m_Enabled && (EffectiveWrap == WrapMode.Once || EffectiveWrap == WrapMode.Default) && time >= length && speed >= 0f)
                {
                    m_EndTime = length;
                    m_Enabled = false;
                }
                return m_Enabled;
            }
            set
            {
                if (value && !m_Enabled) m_StartClock = Time.time - m_Time / (speed != 0f ? speed : 1f);
                if (!value && m_Enabled) m_Time = time;
                m_Enabled = value;
            }
        }

        public float time
        {
            get { return m_Enabled ? (Time.time - m_StartClock) * speed : m_Time; }
            set { m_Time = value; m_StartClock = Time.time - value / (speed != 0f ? speed : 1f); }
        }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 1f; }
            set { time = value * length; }
        }
        internal bool Playing { get { return enabled; } }

        internal void RestartEvents() { m_EventTime = -1f; m_EndTime = -1f; }

        /// <summary>Sends the clip's events whose time lies after the last one sent and up to the state's time (each loop
        /// of a looping clip again), to the behaviours of go.</summary>
        internal void SendEvents(GameObject go)
        {
            if (clip == null || speed <= 0f || (!m_Enabled && m_EndTime < 0f))
                return;
            AnimationEvent[] events = clip.events;
            bool loop = EffectiveWrap == WrapMode.Loop || EffectiveWrap == WrapMode.PingPong;
            float from = m_EventTime, to = m_Enabled ? time : m_EndTime;
            if (!loop)
                to = Math.Min(to, length);
            if (events.Length == 0 || to <= from)
                return;
            m_EventTime = to;
            float cycle = loop && length > 0f ? length : float.MaxValue;
            for (int k = (int)Math.Floor(Math.Max(from, 0f) / cycle); k * cycle <= to; k++)
                foreach (AnimationEvent e in events)
                {
                    float at = e.time + k * cycle;
                    if (at > from && at <= to)
                    {
                        e.animationState = this;
                        EngineHost.SendAnimationEvent(go, e);
                    }
                }
        }

        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private static readonly List<Animation> s_Live = new List<Animation>();
        private List<AnimationState> m_StateList = new List<AnimationState>();
        private AnimationClip m_Clip;
        // The clips the editor serializes with the component (a prefab file gives them); each gets its state on first use.
        private AnimationClip[] m_Animations;

        // A copy made by Instantiate gets the original's list: it takes its own states, same settings.
        private List<AnimationState> m_States
        {
            get
            {
                if (m_Animations != null)
                {
                    foreach (AnimationClip c in m_Animations)
                        if (c != null && !m_StateList.Exists(s => s.name == c.name))
                            m_StateList.Add(new AnimationState(m_StateList.Count > 0 ? m_StateList[0].animation : this, c, c.name));
                    m_Animations = null;
                }
                if (m_StateList.Count > 0 && m_StateList[0].animation != this)
                {
                    List<AnimationState> own = new List<AnimationState>();
                    foreach (AnimationState o in m_StateList)
                    {
                        AnimationState n = new AnimationState(this, o.clip, o.name);
                        n.speed = o.speed; n.wrapMode = o.wrapMode; n.layer = o.layer; n.blendMode = o.blendMode;
                        own.Add(n);
                    }
                    m_StateList = own;
                }
                return m_StateList;
            }
        }

        public Animation() { playAutomatically = true; wrapMode = WrapMode.Default; s_Live.Add(this); }

        /// <summary>The frame's animation events: each playing state of each live, active Animation sends the events it passed.</summary>
        internal static void SendEvents()
        {
            s_Live.RemoveAll(a => a == null);
            foreach (Animation a in s_Live.ToArray())
                if (a != null && a.enabled && a.gameObject.activeInHierarchy)
                    foreach (AnimationState s in a.m_States.ToArray())
                        s.SendEvents(a.gameObject);
        }

        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; if (value != null && GetState(value.name) == null) AddClip(value, value.name); }
        }
        public bool playAutomatically { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public bool animateOnlyIfVisible { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationState this[string name] { get { return GetState(name); } }

        private AnimationState GetState(string name)
        {
            foreach (AnimationState s in m_States) if (s.name == name) return s;
            return null;
        }

        public bool isPlaying
        {
            get { foreach (AnimationState s in m_States) if (s.Playing) return true; return false; }
        }
        public bool IsPlaying(string name)
        {
            AnimationState s = GetState(name);
            return s != null && s.Playing;
        }

        /// <summary>As the engine does when the object becomes active: the default clip plays if it plays automatically.</summary>
        internal void PlayAutomatically()
        {
            if (playAutomatically && m_Clip != null) Play();
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode)
        {
            if (m_Clip == null) return false;
            return Play(m_Clip.name, mode);
        }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = GetState(animation);
            if (s == null) return false;
            foreach (AnimationState o in m_States)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.weight = 0f; }
            s.enabled = false;
            s.time = 0f;
            s.RestartEvents();
            s.weight = 1f;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// Unity fades the new state in over fadeLength, but these overloads switch at once through
        /// Play and ignore the fade length.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
        /// <summary>
        /// Unity moves the weight toward targetWeight over fadeLength, but here the weight is set
        /// at once and fadeLength is ignored.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = GetState(animation);
            if (s == null) return;
            s.weight = targetWeight;
            if (!s.Playing) { s.time = 0f; s.enabled = true; }
        }
        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
        /// <summary>
        /// Unity waits for the others to finish (CompleteOthers) and plays a duplicate state, which
        /// it returns; here the named state plays at once, the queue mode is ignored and the state
        /// itself comes back, or null for an unknown name.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            Play(animation, mode);
            return GetState(animation);
        }
        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

        public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = GetState(name); if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = GetState(name); if (s != null) s.time = 0f; }
        public void Sample() { }
        public void SyncLayer(int layer) { }

        public void AddClip(AnimationClip clip, string newName) { AddClip(clip, newName, int.MinValue, int.MaxValue, false); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName, firstFrame, lastFrame, false); }
        /// <summary>
        /// Unity builds a clip from only firstFrame to lastFrame, with addLoopFrame adding a
        /// closing frame, but here the frame range and addLoopFrame are ignored and the state uses
        /// the whole clip.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
        {
            if (clip == null) return;
            AnimationState old = GetState(newName);
            if (old != null) m_States.Remove(old);
            m_States.Add(new AnimationState(this, clip, newName));
        }
        public void RemoveClip(AnimationClip clip)
        {
            m_States.RemoveAll(s => s.clip == clip);
            if (m_Clip == clip) m_Clip = null;
        }
        public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }
        public int GetClipCount() { return m_States.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = GetState(name); return s != null ? s.clip : null; }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States).GetEnumerator(); }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; }
        public RuntimeAnimatorController() { animationClips = new AnimationClip[0]; }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name]
        {
            get { AnimationClip c; return m_Overrides.TryGetValue(name, out c) ? c : null; }
            set { m_Overrides[name] = value; }
        }
        public AnimationClip this[AnimationClip clip]
        {
            get { return clip != null ? this[clip.name] : null; }
            set { if (clip != null) this[clip.name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Name;
        internal int m_Path;
        internal int m_FullPath;
        internal float m_NormalizedTime;
        internal float m_Length;
        internal float m_Speed;
        internal int m_Tag;
        internal bool m_Loop;

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == m_FullPath || h == m_Name || h == m_Path;
        }
        public int fullPathHash { get { return m_FullPath; } }
        public int nameHash { get { return m_Path; } }
        public int shortNameHash { get { return m_Name; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return 1f; } }
        public int tagHash { get { return m_Tag; } }
        public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_Tag; }
        public bool loop { get { return m_Loop; } }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public struct AnimatorTransitionInfo
    {
        public int fullPathHash { get; internal set; }
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return false; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    // The controller's graph is not read here: Play sets the current state, parameters are kept.
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private readonly HashSet<int> m_Triggers = new HashSet<int>();
        private readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
        private int m_StateHash;
        private float m_StateStartClock;
        private float m_StateStartNormalized;

        public Animator() { speed = 1f; }

        public float speed { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool isInitialized { get { return true; } }
        public bool isHuman { get { return false; } }
        public bool hasRootMotion { get { return false; } }
        public int layerCount { get { return 1; } }
        public float playbackTime { get; set; }
        public float recorderStartTime { get; set; }
        public float recorderStopTime { get; set; }
        public bool fireEvents { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }
        public Vector3 velocity { get { return Vector3.zero; } }
        public Vector3 rootPosition { get { return transform != null ? transform.position : Vector3.zero; } set { } }
        public Quaternion rootRotation { get { return transform != null ? transform.rotation : Quaternion.identity; } set { } }
        /// <summary>
        /// Unity lists the controller's parameters, but here the list is always empty and
        /// parameterCount is zero, even after values are set through SetFloat and the like.
        /// </summary>
        public AnimatorControllerParameter[] parameters { get { return new AnimatorControllerParameter[0]; } }
        public int parameterCount { get { return 0; } }

        public static int StringToHash(string name)
        {
            if (name == null) return 0;
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Floats[id] = value; }
        /// <summary>
        /// Unity moves the value toward the target over dampTime, but here the target is stored at
        /// once and dampTime and deltaTime are ignored.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
        public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
        /// <summary>
        /// Unity clears a trigger when a transition uses it, but this class has no transitions, so
        /// a trigger stays set until ResetTrigger removes it.
        /// </summary>
        public void SetTrigger(string name) { m_Triggers.Add(StringToHash(name)); }
        public void SetTrigger(int id) { m_Triggers.Add(id); }
        public void ResetTrigger(string name) { m_Triggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { m_Triggers.Remove(id); }
        public bool IsParameterControlledByCurve(string name) { return false; }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        /// <summary>
        /// The layer argument is ignored, so one current state is kept for all layers.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            m_StateHash = stateNameHash;
            m_StateStartClock = Time.time;
            m_StateStartNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }
        /// <summary>
        /// Unity starts the state fixedTime seconds in, but here fixedTime is ignored and the state
        /// starts at normalized time 0.
        /// </summary>
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) { Play(stateName, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer, float normalizedTime) { Play(stateNameHash, layer, normalizedTime); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }
        /// <summary>
        /// Unity checks the controller's states, but here only the hash last passed to Play counts,
        /// and 0 matches after Rebind or before any Play.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) { return stateID == m_StateHash; }

        // No clip lengths are known: a state counts as one second long.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Name = m_StateHash;
            info.m_Path = m_StateHash;
            info.m_FullPath = m_StateHash;
            info.m_Length = 1f;
            info.m_Speed = speed;
            info.m_NormalizedTime = m_StateStartNormalized + (Time.time - m_StateStartClock) * speed;
            return info;
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public bool IsInTransition(int layerIndex) { return false; }
        public float GetLayerWeight(int layerIndex) { float w; return m_LayerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }
        public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : ""; }
        public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
        /// <summary>
        /// Unity evaluates the animator by deltaTime, but this method does nothing here.
        /// </summary>
        public void Update(float deltaTime) { }
        public void Rebind() { m_StateHash = 0; m_StateStartClock = Time.time; m_StateStartNormalized = 0f; }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public void StartRecording(int frameCount) { }
        public void StopRecording() { }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight) { }
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime) { }
    }

    public class Avatar : Object
    {
        public bool isValid { get { return true; } }
        public bool isHuman { get { return false; } }
    }

    public enum AvatarTarget { Root = 0, Body = 1, LeftFoot = 2, RightFoot = 3, LeftHand = 4, RightHand = 5 }

    public struct MatchTargetWeightMask
    {
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { this.positionXYZWeight = positionXYZWeight; this.rotationWeight = rotationWeight; }
        public Vector3 positionXYZWeight { get; set; }
        public float rotationWeight { get; set; }
    }

    public enum HumanBodyBones
    {
        Hips = 0, LeftUpperLeg = 1, RightUpperLeg = 2, LeftLowerLeg = 3, RightLowerLeg = 4, LeftFoot = 5, RightFoot = 6,
        Spine = 7, Chest = 8, Neck = 9, Head = 10, LeftShoulder = 11, RightShoulder = 12, LeftUpperArm = 13, RightUpperArm = 14,
        LeftLowerArm = 15, RightLowerArm = 16, LeftHand = 17, RightHand = 18, LastBone = 55
    }
}
