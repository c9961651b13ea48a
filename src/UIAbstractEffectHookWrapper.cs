/*
 * Hosts a UI effect object. It can clone a source GameObject under itself, gather the child
 * renderers, and play, reverse, time, stop and complete the effect with an optional UI sound.
 * play, playBack, replay and the timed play reset shared state fields and then call the
 * overridable playInner. Update then polls the virtual isComplete each frame while m_playing is
 * set, and calls complete, which hides the effect, fires the one-shot callback and may force a
 * stop. A UIVirtualWidget on the same object carries the depth and receives renderer materials
 * through onAddRenderer overrides. A play requested while the object is inactive is repeated
 * through replay once it becomes active.
 */
using UnityEngine;

public abstract class UIAbstractEffectHookWrapper : UIParamWrapper
{
    /// <summary>
    /// When true, onInitWrapper clones effectSrc before gathering renderers, so the clone's
    /// renderers end up in m_rendererList.
    /// </summary>
    public bool initSrcOnStart = false;
    // 特效源对象
    public GameObject effectSrc = null;
    /// <summary>
    /// Checked in onWrapperInitialized; the effect stays hidden until a play call, since each play
    /// variant calls show first.
    /// </summary>
    public bool hideOnStart = true;
    public bool audioLoop = false;
    public string audioId = string.Empty;
    /// <summary>
    /// Only matters for non-looping sounds: stopAudio stops a looping sound regardless, and a
    /// one-shot only when this is true.
    /// </summary>
    public bool audioStopOnEnd = true;
    /// <summary>
    /// Found or added in onInit and cleared on dispose; while it is null the depth accessors return
    /// their defaults.
    /// </summary>
    public UIVirtualWidget depthAgent = null;
    /// <summary>
    /// One-shot completion callback: complete clears it before invoking it, and Update hands the
    /// current one back to replay.
    /// </summary>
    protected UIStatic.UIDelegate<UIAbstractEffectHookWrapper> m_completeCallback;
    protected string m_animationName = string.Empty;
    /// <summary>
    /// Set when play is requested while the object is inactive in the hierarchy; Update clears it
    /// and calls replay once the object is active.
    /// </summary>
    protected bool m_playOnActive = false;
    protected bool m_playing = false;
    protected bool m_skipDelay = false;
    protected bool m_playBack = false;
    /// <summary>
    /// When false, isParticleProtectComplete never reports completion; subclasses toggle it through
    /// setParticleNeedProtect.
    /// </summary>
    private bool m_particleNeedProtect = true;
    /// <summary>
    /// Together with m_configDuration and its counter, this drives the timed play(float duration)
    /// overload through isConfigDurationComplete.
    /// </summary>
    private bool m_allowConfigDuration = false;
    private float m_configDuration = 0;
    private float m_configDurationCount = 0;
    /// <summary>
    /// Set by the protect and duration checks when they finish, so that complete also calls
    /// stop(true).
    /// </summary>
    private bool m_stopOnComplete = false;
    [HideInInspector]
    public Renderer[] m_rendererList;
    private float m_particleProtectTime = 0;
    private float m_particleProtectTimeCount = 0;

    /// <summary>
    /// isCompleteHide makes complete hide the effect, and isCompleteStop makes it force stop(true);
    /// playAndStopEnd changes both and nothing here sets them back.
    /// </summary>
    public bool isCompleteHide = true;
    public bool isCompleteStop = false;

    /// <summary>
    /// Set by playAndStopEnd and playAtTime just before they call play; it is left for subclasses
    /// to read.
    /// </summary>
    protected float m_normalizeTime = 0f;
    private GameObject m_effectInstance = null;
    [HideInInspector]
    [SerializeField]
    private int m_sortingIndex = 0;
    /// <summary>
    /// When true, initRenderers skips GetComponentsInChildren and reuses the serialized
    /// m_rendererList.
    /// </summary>
    [HideInInspector]
    public bool effectCachedInitialized = false;

    public int sortingIndex
    {
        get
        {
            return m_sortingIndex;
        }
        set
        {
            m_sortingIndex = value;
        }
    }

    protected override void onInit()
    {
        base.onInit();

        // Reuses an existing UIVirtualWidget or adds one, so depthAgent is non-null from init
        // until dispose.
        depthAgent = gameObject.GetComponent<UIVirtualWidget>();
        if (depthAgent == null)
        {
            depthAgent = gameObject.AddComponent<UIVirtualWidget>();
        }
    }

    protected override void onInitWrapper()
    {
        base.onInitWrapper();


        // Cloning first means the initRenderers call below also finds the clone's renderers.
        if (initSrcOnStart)
        {
            initSrc();
        }

        if (depthAgent != null)
        {
            depthAgent.depth = globalDepth;
            initRenderers();
        }
    }

    public void initSrc()
    {
        // Clones at most once; without a source nothing happens.
        if (effectSrc != null && m_effectInstance == null)
        {
            m_effectInstance = UIWrapperHelper.instance.clone(effectSrc, gameObject);
            initRenderers();
        }
    }

    protected override void onWrapperInitialized()
    {
        base.onWrapperInitialized();

        if(hideOnStart)
        {
            hide();
        }
    }

    protected override void onDepthChange(int value)
    {
        base.onDepthChange(value);

        if(depthAgent != null)
        {
            depthAgent.depth = globalDepth;
        }
    }

    protected override void onAlphaChange(float value)
    {
        base.onAlphaChange(value);
        // Writes the alpha into each material's _TintColor and keeps its RGB; renderers that are
        // null, have no material or lack _TintColor are skipped. Reading Renderer.material gives
        // each renderer its own material instance.
        if (m_rendererList != null && m_rendererList.Length > 0)
        {
            int count = m_rendererList.Length;
            for (int i = 0; i < count; i++)
            {
                if (m_rendererList[i] == null)
                    continue;

                if (m_rendererList[i].material == null)
                    continue;

                if (m_rendererList[i].material.HasProperty("_TintColor"))
                {
                    Color materialColor = m_rendererList[i].material.GetColor("_TintColor");
                    materialColor.a = value;
                    m_rendererList[i].material.SetColor("_TintColor", materialColor);
                }

            }
        }
    }

    protected virtual void initRenderers()
    {
        // With a cached list the serialized renderers are reused; otherwise every child Renderer,
        // inactive ones included, is collected.
        if (!effectCachedInitialized)
        {
            m_rendererList = GetComponentsInChildren<Renderer>(true);
        }

        if (m_rendererList != null && m_rendererList.Length > 0)
        {
            int count = m_rendererList.Length;
            for (int i = 0; i < count; i++)
            {
                // Non-sprite renderers are flattened to sortingOrder 0, while SpriteRenderers keep
                // their order so onAddRenderer overrides can use it for layering.
                if (!(m_rendererList[i] is SpriteRenderer))
                {
                    // 非SpriteRenderer均不用
                    m_rendererList[i].sortingOrder = 0;
                }
              
                onAddRenderer(m_rendererList[i]);
            }
        }
    }

    /// <summary>
    /// Empty hook called once per collected renderer from initRenderers, so subclasses can register
    /// materials with depthAgent.
    /// </summary>
    protected virtual void onAddRenderer(Renderer render)
    {
        // 在最低层打入Renderer信息.
    }

    protected void setParticleNeedProtect(bool value)
    {
        m_particleNeedProtect = value;
    }

    public int depthSize
    {
        get
        {
            // Without a depth agent, for example after dispose, the depth size reads as 1 and sets
            // are ignored.
            if(depthAgent != null)
            {
                return depthAgent.depthSize;
            }

            return 1;
        }
        set
        {
            if(depthAgent != null)
            {
                depthAgent.depthSize = value;
            }
        }
    }
    
    public int renderQueue
    {
        get
        {
            // Returns 0 when there is no depth agent.
            if(depthAgent != null)
            {
                return depthAgent.renderQueue;
            }

            return 0;
        }
    }

    public void play(string animationName = "", 
                        UIStatic.UIDelegate<UIAbstractEffectHookWrapper> completeCallback = null, 
                        bool skipDelay = false,
                        float particleProtectTime = 0.0f)
    {
        // show runs before the active check. If the object is still inactive in the hierarchy,
        // audio and playInner still run now, and Update repeats the play through replay once the
        // object becomes active.
        show();

        if(!gameObject.activeInHierarchy)
        {
            m_playOnActive = true;
        }

        // Resets every per-play field so settings from an earlier playBack or timed play do not
        // carry over; a particleProtectTime of 0 turns the protect check off.
        m_playBack = false;
        m_stopOnComplete = false;
        m_allowConfigDuration = false;
        m_configDuration = 0f;
        m_configDurationCount = 0f;
        m_particleProtectTime = particleProtectTime;
        m_particleProtectTimeCount = 0f;
        m_playing = true;
        m_skipDelay = skipDelay;
        m_animationName = animationName;
        m_completeCallback = completeCallback;

        playAudio();
        playInner();
    }
    
    /// <summary>
    /// Timed play: completes and stops after duration seconds of Update. The particle protect time
    /// keeps its last value; only its counter is reset here.
    /// </summary>
    public void play(float duration, 
                        string animationName = "", 
                        UIStatic.UIDelegate<UIAbstractEffectHookWrapper> completeCallback = null, 
                        bool skipDelay = false)
    {
        show();

        if(!gameObject.activeInHierarchy)
        {
            m_playOnActive = true;
        }

        m_playBack = false;
        m_stopOnComplete = false;
        // Completion comes from isConfigDurationComplete. For example, with duration 0.1 and 0.04
        // s frames, the counter reaches 0.12 on the third check and the fourth check reports
        // complete.
        m_allowConfigDuration = true;
        m_configDuration = duration;
        m_configDurationCount = 0f;
        m_particleProtectTimeCount = 0f;
        m_playing = true;
        m_skipDelay = skipDelay;
        m_animationName = animationName;
        m_completeCallback = completeCallback;

        playAudio();
        playInner();
    }

    public void playBack(string animationName = "",
                        UIStatic.UIDelegate<UIAbstractEffectHookWrapper> completeCallback = null,
                        bool skipDelay = false,
                        float particleProtectTime = 0.0f)
    {
        show();

        if (!gameObject.activeInHierarchy)
        {
            m_playOnActive = true;
        }

        // Same reset as play, except m_playBack is set, which subclasses read to run the effect in
        // reverse.
        m_playBack = true;
        m_stopOnComplete = false;
        m_allowConfigDuration = false;
        m_configDuration = 0f;
        m_configDurationCount = 0f;
        m_particleProtectTime = particleProtectTime;
        m_particleProtectTimeCount = 0f;
        m_playing = true;
        m_skipDelay = skipDelay;
        m_animationName = animationName;
        m_completeCallback = completeCallback;

        playAudio();
        playInner();
    }

    /// <summary>
    /// Restarts with the settings of the last play call (animation name, direction, skipDelay and
    /// durations), resetting only the counters and the callback.
    /// </summary>
    public void replay(UIStatic.UIDelegate<UIAbstractEffectHookWrapper> completeCallback = null)
    {
        show();

        m_playing = true;
        m_stopOnComplete = false;
        m_configDurationCount = 0f;
        m_particleProtectTimeCount = 0f;
        m_completeCallback = completeCallback;

        playAudio();
        playInner();
    }

    public void stop(bool forced = false)
    {
        // Without forced, stopping an idle effect does nothing; complete passes forced because it
        // has already cleared m_playing.
        if(!forced && !m_playing)
        {
            return;
        }

        m_playing = false;
        m_stopOnComplete = false;
        m_playOnActive = false;

        stopAudio();
        stopInner();
    }

    protected void playAudio()
    {
        if (!string.IsNullOrEmpty(audioId))
        {
            TrueUIAudioControllerCenter.instance.playUISound(audioId, SoundTrack.PlayStyle.Replace, audioLoop, false);
        }
    }

    protected void stopAudio()
    {
        if (!string.IsNullOrEmpty(audioId))
        {
            if (audioLoop || audioStopOnEnd)
            {
                TrueUIAudioControllerCenter.instance.stopUISound(audioId);
            }
        }
    }

    protected virtual void playInner()
    {}

    protected virtual void stopInner()
    {}

    /// <summary>
    /// Starts from normalizeTime and makes complete keep the effect visible and force a stop
    /// instead.
    /// </summary>
    public void playAndStopEnd(float normalizeTime, 
                                string animationName = "", 
                                UIStatic.UIDelegate<UIAbstractEffectHookWrapper> completeCallback = null, 
                                bool skipDelay = false,
                                float particleProtectTime = 0.0f)
    {
        m_normalizeTime = normalizeTime;
        isCompleteHide = false;
        isCompleteStop = true;
        play(animationName, completeCallback, skipDelay, particleProtectTime);
    }

    /// <summary>
    /// Like play, but stores the start point first; the hide and stop flags keep their current
    /// values.
    /// </summary>
    public void playAtTime(float normalizeTime,
                                string animationName = "",
                                UIStatic.UIDelegate<UIAbstractEffectHookWrapper> completeCallback = null,
                                bool skipDelay = false,
                                float particleProtectTime = 0.0f)
    {
        m_normalizeTime = normalizeTime;
        play(animationName, completeCallback, skipDelay, particleProtectTime);
    }

    public void complete()
    {
        // Runs at most once per play, because m_playing is cleared before anything else.
        if(!m_playing)
        {
            return;
        }

        m_playing = false;
        m_playOnActive = false;

        if(isCompleteHide)
        {
            hide();
        }

        if(m_completeCallback != null)
        {
            UIStatic.UIDelegate<UIAbstractEffectHookWrapper> callBack = m_completeCallback;
            // 先置空，除止callback中重新Play时的接口中再将complete置空
            m_completeCallback = null;

            callBack.Invoke(this);
        }

        // A callback that started a new play sets m_playing again, so the stop is skipped and the
        // new play keeps running. Otherwise a finished protect or duration check, or
        // isCompleteStop, stops the effect and its audio.
        if(!m_playing && (m_stopOnComplete || isCompleteStop))
        {
            stop(true);
            m_stopOnComplete = false;
        }
    }

    void Update()
    {
        // Only runs in play mode; while m_playOnActive is set, completion is not checked.
        if(Application.isPlaying)
        {
            if(m_playing)
            {
                if(m_playOnActive)
                {
                    if(gameObject.activeInHierarchy)
                    {
                        m_playOnActive = false;
                        // Passes the stored callback back in, because replay overwrites
                        // m_completeCallback.
                        replay(m_completeCallback);
                    }
                }
                else
                {
                    if(isComplete())
                    {
                        complete();
                    }
                }
            }
        }
    }

    public bool isPlaying()
    {
        return m_playing;
    }

    /// <summary>
    /// The base has no progress to check, so Update completes the effect on its first frame unless
    /// a subclass overrides this.
    /// </summary>
    protected virtual bool isComplete()
    {
        return true;
    }

    /// <summary>
    /// Counts frame time while protection is on and a positive time was given. It returns true on
    /// the first check after the count reaches the time, and also marks the effect to be stopped on
    /// complete. With protection off or a time of 0 it never reports completion.
    /// </summary>
    protected bool isParticleProtectComplete()
    {
        if(m_particleNeedProtect && m_particleProtectTime > 0)
        {
            if(m_particleProtectTimeCount < m_particleProtectTime)
            {
                m_particleProtectTimeCount += Time.deltaTime;
            }
            else
            {
                // 保护期到期的同时也需要结束粒子特效.
                m_stopOnComplete = true;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same counting scheme for the timed play overload; with m_allowConfigDuration false it always
    /// returns false.
    /// </summary>
    protected bool isConfigDurationComplete()
    {
        if(m_allowConfigDuration)
        {
            if(m_configDurationCount < m_configDuration)
            {
                m_configDurationCount += Time.deltaTime;
            }
            else
            {
                m_stopOnComplete = true;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The base reports no particle duration; subclasses override this.
    /// </summary>
    public virtual float getMaxParticleDuration()
    {
        return 0;
    }

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        // References are dropped and both the clone and the source go to UIWrapperHelper; with
        // effectSrc null afterwards, a later initSrc does nothing.
        m_completeCallback = null;
        m_rendererList = null;
        depthAgent = null;

        UIWrapperHelper.instance.dispose(m_effectInstance, false, destroy, true);

        m_effectInstance = null;

        UIWrapperHelper.instance.dispose(effectSrc, false, destroy, true);

        effectSrc = null;

    }
}
