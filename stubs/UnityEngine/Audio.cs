// Part of the engine stand-in (UnityEngine): AudioSource/AudioClip/AudioListener as holders of their settings and play state; no sound is played.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }
    public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }
    public enum AudioSpeakerMode { Raw = 0, Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }

    public sealed class AudioClip : Object
    {
        private float[] m_Data = new float[0];
        private int m_SelfId;
        public override string name
        {
            get { return base.name; }
            set
            {
                if (m_SelfId != GetInstanceID()) { m_SelfId = GetInstanceID(); m_Data = (float[])m_Data.Clone(); }
                base.name = value;
            }
        }
        public AudioClip() { m_SelfId = GetInstanceID(); }
        public float length { get { return frequency > 0 && channels > 0 ? (float)samples / frequency : 0f; } }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public bool isReadyToPlay { get { return true; } }
        public AudioClipLoadType loadType { get { return AudioClipLoadType.DecompressOnLoad; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
        public bool preloadAudioData { get { return true; } }
        public bool loadInBackground { get { return false; } }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        /// <summary>
        /// Unity throws when the length, channel count or frequency is not above zero, but this
        /// stub takes any values, and a zero or negative product just gives an empty sample buffer;
        /// the stream flag is ignored, so loadType stays DecompressOnLoad.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name; c.samples = lengthSamples; c.channels = channels; c.frequency = frequency;
            c.m_Data = new float[Math.Max(0, lengthSamples * channels)];
            return c;
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) { return Create(name, lengthSamples, channels, frequency, stream); }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * Math.Max(1, channels);
            for (int i = 0; i < data.Length && start + i < m_Data.Length; i++) data[i] = m_Data[start + i];
            return true;
        }
        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * Math.Max(1, channels);
            for (int i = 0; i < data.Length && start + i < m_Data.Length; i++) m_Data[start + i] = data[i];
            return true;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
        /// <summary>
        /// Both listener calls only zero the caller's array and ignore the channel and window,
        /// whereas Unity fills the array with the mixed output or its spectrum.
        /// </summary>
        public static void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;
        private float m_StartClock;

        public AudioSource()
        {
            volume = 1f; pitch = 1f; playOnAwake = true; priority = 128; minDistance = 1f; maxDistance = 500f;
            dopplerLevel = 1f; spread = 0f; rolloffMode = AudioRolloffMode.Logarithmic;
        }

        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public int priority { get; set; }
        public float panStereo { get; set; }
        public float pan { get { return panStereo; } set { panStereo = value; } }
        public float spatialBlend { get; set; }
        public bool spatialize { get; set; }
        public float reverbZoneMix { get; set; }
        public float dopplerLevel { get; set; }
        public float spread { get; set; }
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
        public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        private float ClipLength { get { return clip != null ? clip.length : 0f; } }

        public bool isPlaying
        {
            get
            {
                if (m_Playing && !m_Paused && !loop && (Time.time - m_StartClock) * Math.Abs(pitch) >= ClipLength) m_Playing = false;
                return m_Playing && !m_Paused;
            }
        }
        public bool isVirtual { get { return false; } }
        public float time
        {
            get
            {
                if (!m_Playing || m_Paused) return m_Time;
                float t = (Time.time - m_StartClock) * Math.Abs(pitch);
                float len = ClipLength;
                return len > 0f ? (loop ? t % len : Math.Min(t, len)) : 0f;
            }
            set { m_Time = value; m_StartClock = Time.time - value / (pitch != 0f ? Math.Abs(pitch) : 1f); }
        }
        public int timeSamples
        {
            get { return clip != null ? (int)(time * clip.frequency) : 0; }
            set { if (clip != null && clip.frequency > 0) time = (float)value / clip.frequency; }
        }

        public void Play() { m_Paused = false; m_Playing = true; time = 0f; }
        /// <summary>
        /// The delay is ignored here, so playback starts at once, while Unity waits that many
        /// samples; PlayScheduled below likewise ignores its time.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); m_StartClock += delay; }
        public void PlayScheduled(double time) { Play(); }
        /// <summary>
        /// PlayOneShot and PlayClipAtPoint do nothing in this stub and leave isPlaying unchanged,
        /// whereas Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; }
        public void Pause() { if (m_Playing && !m_Paused) { m_Time = time; m_Paused = true; } }
        public void UnPause() { if (m_Paused) { m_Paused = false; time = m_Time; } }
        public void SetScheduledStartTime(double time) { }
        public void SetScheduledEndTime(double time) { }
        public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public sealed class AudioSettings
    {
        public static AudioSpeakerMode speakerMode { get; set; } = AudioSpeakerMode.Stereo;
        public static AudioSpeakerMode driverCapabilities { get { return AudioSpeakerMode.Stereo; } }
        public static int outputSampleRate { get; set; } = 44100;
        /// <summary>
        /// Here this reads Time.realtimeSinceStartup, not the audio system's own sample clock that
        /// Unity reports.
        /// </summary>
        public static double dspTime { get { return Time.realtimeSinceStartup; } }
        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers) { bufferLength = 1024; numBuffers = 4; }
    }

    public sealed class AudioReverbZone : Behaviour
    {
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : UnityEngine.Object
    {
        /// <summary>
        /// SetFloat and GetFloat always return false, and GetFloat gives 0, as if no parameter of
        /// that name were exposed, whereas Unity returns true for an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { return false; }
        public bool GetFloat(string name, out float value) { value = 0f; return false; }
    }

    public class AudioMixerGroup : UnityEngine.Object
    {
        public AudioMixer audioMixer { get { return null; } }
    }
}
