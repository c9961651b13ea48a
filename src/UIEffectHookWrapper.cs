/*
 * Plays, stops and polls a UI effect built from particle systems, Animator and Animation
 * components, and sprite renderers. The base effect class calls the overridden hooks.
 * onAddRenderer collects particle systems and sprites and registers their materials with the depth
 * agent, and initRenderers groups sprites into depth layers and gathers animators. playInner and
 * stopInner drive every collected part, and isComplete reports when the parts have finished or the
 * configured duration has passed. When delays are skipped, each particle system's original start
 * delay is recorded so a later normal play can restore it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIEffectHookWrapper : UIAbstractEffectHookWrapper
{

    /// <summary>
    /// aniLoop makes isComplete report unfinished whenever animators or Animation components exist.
    /// particleLoop restarts finished particles instead of completing. ignoreParticals leaves
    /// particles out of the completion check.
    /// </summary>
    public bool aniLoop = false;
    public bool particleLoop = false;
    public bool ignoreParticals = false;

    [HideInInspector]
    public float particleScale = 1.0f;

    [HideInInspector]
    public List<Animator> m_animators = new List<Animator>();

    [HideInInspector]
    public List<Animation> m_animationComps = new List<Animation>();

    [HideInInspector]
    public List<ParticleSystem> m_particles = new List<ParticleSystem>();

    [HideInInspector]
    public List<SpriteRenderer> m_sprites = new List<SpriteRenderer>();

    /// <summary>
    /// Plays only when the effect exists and is idle, or when forced. In the other cases the
    /// callback is invoked at once with null, so callers still hear back when nothing plays.
    /// </summary>
    public static void playEffect(UIEffectHookWrapper effect, UIStatic.UIDelegate<UIAbstractEffectHookWrapper> callback = null, bool forced = false)
    {
        if (effect != null)
        {
            if (forced || !effect.isPlaying())
            {
                effect.play(string.Empty, callback);
                return;
            }
        }

        if (callback != null)
        {
            callback(null);
        }
    }

    public static void stopEffect(UIEffectHookWrapper effect, bool forced = false)
    {
        if (effect != null)
        {
            effect.stop(forced);
        }
    }

    public static void stopEffects(List<UIEffectHookWrapper> effects, bool forced = false)
    {
        if (effects != null && effects.Count > 0)
        {
            for (int i = 0, icount = effects.Count; i < icount; i++)
            {
                effects[i].stop(forced);
            }
        }
    }

    public static void stopAndHideEffect(UIEffectHookWrapper effect, bool forced = false)
    {
        if (effect != null)
        {
            effect.stop(forced);
            effect.hide();
        }
    }

    public static void stopAndHideEffects(List<UIEffectHookWrapper> effects, bool forced = false)
    {
        if (effects != null && effects.Count > 0)
        {
            for (int i = 0, icount = effects.Count; i < icount; i++)
            {
                effects[i].stop(forced);
                effects[i].hide();
            }
        }
    }

    /// <summary>
    /// Maps each particle system to its original start delay. It is filled by the first play that
    /// skips delays, and a later play without skipping writes these values back.
    /// </summary>
    private Dictionary<ParticleSystem, float> m_particleDelays;

    protected override void playInner()
    {
        base.playInner();

        if (m_skipDelay)
        {
            if (m_particleDelays == null)
            {
                m_particleDelays = new Dictionary<ParticleSystem, float>();

                for (int i = 0, icount = m_particles.Count; i < icount; i++)
                {
                    // ContainsKey guards against the same system being listed twice, which would
                    // make Add throw.
                    if (!m_particleDelays.ContainsKey(m_particles[i]))
                    {
                        m_particleDelays.Add(m_particles[i], m_particles[i].startDelay);
                        m_particles[i].startDelay = 0f;
                    }
                }
            }
            else
            {
                // Delays are already recorded, so each listed system only has its delay zeroed
                // again.
                for (int i = 0, icount = m_particles.Count; i < icount; i++)
                {
                    m_particles[i].startDelay = 0f;
                }
            }
        }
        else
        {
            if (m_particleDelays != null)
            {
                for (int i = 0, icount = m_particles.Count; i < icount; i++)
                {
                    if (m_particleDelays.ContainsKey(m_particles[i]))
                    {
                        m_particles[i].startDelay = m_particleDelays[m_particles[i]];
                    }
                }
            }
        }

        if (m_particles.Count > 0)
        {
            for (int i = 0, icount = m_particles.Count; i < icount; i++)
            {
                // Passing false plays each system without its child systems.
                m_particles[i].Play(false);
            }
        }

        if (!string.IsNullOrEmpty(m_animationName))
        {
            if (m_animators.Count > 0)
            {
                for (int i = 0, icount = m_animators.Count; i < icount; i++)
                {
                    // A speed of -1 runs the state backwards when playback is set. Layer -1 plays
                    // the first state found with that name, starting at m_normalizeTime.
                    m_animators[i].speed = m_playBack ? -1f : 1f;
                    m_animators[i].Play(m_animationName, -1, m_normalizeTime);
                }
            }

            if (m_animationComps.Count > 0)
            {
                for (int i = 0, icount = m_animationComps.Count; i < icount; i++)
                {
                    m_animationComps[i].Play(m_animationName);
                }
            }
        }
        else
        {
            if (m_animators.Count > 0)
            {
                for (int i = 0, icount = m_animators.Count; i < icount; i++)
                {
                    m_animators[i].speed = m_playBack ? -1f : 1f;
                    // With no animation name, each animator restarts whatever state layer 0 is
                    // currently in, identified by its name hash.
                    var currentState = m_animators[i].GetCurrentAnimatorStateInfo(0);
                    m_animators[i].Play(currentState.nameHash);
                }
            }

            if (m_animationComps.Count > 0)
            {
                for (int i = 0, icount = m_animationComps.Count; i < icount; i++)
                {
                    m_animationComps[i].Play();
                }
            }
        }
    }

    protected override void stopInner()
    {
        base.stopInner();

        if (m_particles.Count > 0)
        {
            for (int i = 0, icount = m_particles.Count; i < icount; i++)
            {
                m_particles[i].Stop(false);
            }
        }

        if (m_animators.Count > 0)
        {
            for (int i = 0, icount = m_animators.Count; i < icount; i++)
            {
                // Zero speed freezes each animator at its current frame.
                m_animators[i].speed = 0f;
                m_animators[i].StopPlayback();
            }
        }

        if (m_animationComps.Count > 0)
        {
            for (int i = 0, icount = m_animationComps.Count; i < icount; i++)
            {
                m_animationComps[i].Stop();
            }
        }
    }

    /// <summary>
    /// complete starts true, and any part still running turns it false. Particles count unless
    /// ignoreParticals is set; a live system is overridden by the particle protection check, and
    /// with particleLoop a finished set is restarted and reported unfinished. Animators finish at
    /// normalizedTime of 1 or more going forward, or 0 or less in playback; for example, a forward
    /// animator at 0.6 keeps the effect unfinished. When anything is unfinished, the configured
    /// duration gets the final say.
    /// </summary>
    protected override bool isComplete()
    {
        bool complete = true;

        if (!ignoreParticals)
        {
            if (m_particles.Count > 0)
            {
                for (int i = 0, icount = m_particles.Count; i < icount; i++)
                {
                    if (m_particles[i].IsAlive(false))
                    {
                        complete = false;
                        break;
                    }
                }

                if (!complete)
                {
                    if (isParticleProtectComplete())
                    {
                        complete = true;
                    }
                }

                if (particleLoop)
                {
                    if (complete)
                    {
                        complete = false;

                        for (int i = 0, icount = m_particles.Count; i < icount; i++)
                        {
                            m_particles[i].Play();
                        }
                    }
                }
            }
        }

        if (m_animators.Count > 0)
        {
            // A looping animation never completes on its own, and returning here also skips the
            // configured-duration fallback.
            if (aniLoop)
            {
                return false;
            }

            for (int i = 0, icount = m_animators.Count; i < icount; i++)
            {
                var currentState = m_animators[i].GetCurrentAnimatorStateInfo(0);
                if (m_playBack)
                {
                    if (currentState.normalizedTime > 0f)
                    {
                        complete = false;
                        break;
                    }
                }
                else
                {
                    if (currentState.normalizedTime < 1f)
                    {
                        complete = false;
                        break;
                    }
                }
            }
        }

        if (m_animationComps.Count > 0)
        {
            if (aniLoop)
            {
                return false;
            }

            for (int i = 0, icount = m_animationComps.Count; i < icount; i++)
            {
                if (m_animationComps[i].isPlaying)
                {
                    complete = false;
                    break;
                }
            }
        }

        return complete ? complete : isConfigDurationComplete();
    }

    protected override void onAlphaChange(float value)
    {
        base.onAlphaChange(value);

        // Alpha reaches sprites only through a material _Alpha property. Sprites with no material,
        // or without that property, are left unchanged.
        for (int i = 0, icount = m_sprites.Count; i < icount; i++)
        {
            if (m_sprites[i].material == null)
            {
                continue;
            }

            if (m_sprites[i].material.HasProperty("_Alpha"))
            {
                m_sprites[i].material.SetFloat("_Alpha",value);
            }
        }
    }

    protected override void initRenderers()
    {
        base.initRenderers();

        if (m_sprites.Count > 0)
        {
            // Sprites are sorted by ascending sortingOrder, and each distinct order becomes the
            // next virtual material index. For example, orders 5, 2, 2, 9 sort to 2, 2, 5, 9 and
            // map to indices 0, 0, 1, 2. Each sortingOrder is then reset to 0, so layering
            // afterwards comes from the depth agent's indices.
            m_sprites.Sort(compareDepth);

            int icount = m_sprites.Count;
            int lastIndex = -1;
            int lastSpriteDepth = 0;

            for (int i = 0; i < icount; i++)
            {
                if (lastIndex == -1)
                {
                    lastIndex++;
                    lastSpriteDepth = m_sprites[i].sortingOrder;
                    depthAgent.addVirtualMaterial(lastIndex, m_sprites[i].material);
                }
                else
                {
                    if (lastSpriteDepth != m_sprites[i].sortingOrder)
                    {
                        lastIndex++;
                        lastSpriteDepth = m_sprites[i].sortingOrder;
                    }

                    depthAgent.addVirtualMaterial(lastIndex, m_sprites[i].material);
                }

                m_sprites[i].sortingOrder = 0;
            }
        }

        // Without a cached setup, the animator and Animation lists are rebuilt from the components
        // found under this game object.
        if (!effectCachedInitialized)
        {
            m_animators.Clear();
            m_animationComps.Clear();
            UIWrapperHelper.instance.getComponentsInChildren<Animator>(gameObject, true, m_animators);
            UIWrapperHelper.instance.getComponentsInChildren<Animation>(gameObject, true, m_animationComps);
        }
    }

    protected override void onAddRenderer(Renderer render)
    {
        base.onAddRenderer(render);

        if (render is ParticleSystemRenderer)
        {
            // With a cached setup the particle list is already filled, so only the material
            // registration runs.
            if (!cacheInitialized)
            {
                m_particles.Add(render.particleSystem);
            }

            depthAgent.addVirtualMaterial(0, render.material);

            // Looping systems are left out. For non-looping ones the longest duration plus start
            // delay is kept; for example, 2 + 0.5 and 1.5 + 0 leave m_totalTime at 2.5.
            if (!render.particleSystem.loop)
            {
                float systemTime = render.particleSystem.duration + render.particleSystem.startDelay;
                m_totalTime = Mathf.Max(m_totalTime, systemTime);
            }
        }
        else if (render is SpriteRenderer)
        {
            var sprt = render as SpriteRenderer;
            if (sprt.material != null)
            {
                // The sprite's material is switched to the named shader before the sprite is
                // stored for depth grouping and alpha updates.
                sprt.material.shader = Shader.Find("Unlit/Transparent Animation Colored");
            }

            if (!cacheInitialized)
            {
                m_sprites.Add(sprt);
            }
        }
        else
        {
            if (render is TrailRenderer)
            {
                //暂时挪到z-1
                Vector3 localPos = render.transform.localPosition;
                // Only trails at z 0 or above are moved; trails already at negative z keep their
                // position.
                if (localPos.z >= 0f)
                {
                    localPos.z = -1f;
                    render.transform.localPosition = localPos;
                }

                setParticleNeedProtect(false);
            }

            depthAgent.addVirtualMaterial(0, render.material);
        }
    }

    protected int compareDepth(SpriteRenderer sptA, SpriteRenderer sptB)
    {
        return sptA.sortingOrder - sptB.sortingOrder;
    }

    /// <summary>
    /// The longest non-looping particle length collected by onAddRenderer, reported by
    /// getMaxParticleDuration.
    /// </summary>
    private float m_totalTime = 0f;

    public override float getMaxParticleDuration()
    {
        return m_totalTime;
    }

    /// <summary>
    /// Base disposal runs first, then the collected lists are emptied. The delay map is emptied but
    /// kept.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        m_animators.Clear();
        m_animationComps.Clear();
        m_particles.Clear();
        if (m_particleDelays != null)
        {
            m_particleDelays.Clear();
        }
        m_sprites.Clear();
    }
}
