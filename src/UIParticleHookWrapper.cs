/*
 * A particle-only effect that collects particle systems and renderer materials as the base class
 * reports renderers, plays and stops them, and reports completion. Start delays can be skipped on
 * play, with each system's original delay recorded the first time and restored on a later normal
 * play. Completion checks the configured duration first, then whether any system is still alive.
 * Non-looping systems set the length returned by getMaxParticleDuration.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIParticleHookWrapper : UIAbstractEffectHookWrapper
{
    [HideInInspector]
    public float particleScale = 1.0f;

    [HideInInspector]
    public List<ParticleSystem> m_particles = new List<ParticleSystem>();

    private Dictionary<ParticleSystem, float> m_particleDelays;

    protected override void playInner()
    {
        base.playInner();

        // The first skipping play records and zeroes the delays, later skipping plays just zero
        // them, and a normal play restores the recorded values.
        if (m_skipDelay)
        {
            if (m_particleDelays == null)
            {
                m_particleDelays = new Dictionary<ParticleSystem, float>();

                for (int i = 0, icount = m_particles.Count; i < icount; i++)
                {
                    if (!m_particleDelays.ContainsKey(m_particles[i]))
                    {
                        m_particleDelays.Add(m_particles[i], m_particles[i].startDelay);
                        m_particles[i].startDelay = 0f;
                    }
                }
            }
            else
            {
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
                m_particles[i].Play(false);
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
    }

    /// <summary>
    /// The configured duration ends the effect even while particles are alive. Otherwise the first
    /// live system decides, finishing only if particle protection reports complete. With no
    /// systems, or none alive, the effect is complete.
    /// </summary>
    protected override bool isComplete()
    {
        if (isConfigDurationComplete())
        {
            return true;
        }

        if (m_particles.Count > 0)
        {
            for (int i = 0, icount = m_particles.Count; i < icount; i++)
            {
                if (m_particles[i].IsAlive(false))
                {
                    if (isParticleProtectComplete())
                    {
                        return true;
                    }

                    return false;
                }
            }
        }

        return true;
    }

    protected override void initRenderers()
    {
        base.initRenderers();
    }

    protected override void onAddRenderer(Renderer render)
    {
        base.onAddRenderer(render);

        if (render is ParticleSystemRenderer)
        {
            if (!cacheInitialized)
            {
                m_particles.Add(render.particleSystem);
            }

            depthAgent.addVirtualMaterial(0, render.material);

            // For example, non-looping systems of 3 + 1 and 2 + 0 leave m_totalTime at 4; looping
            // systems are ignored.
            if (!render.particleSystem.loop)
            {
                float tmp = render.particleSystem.duration + render.particleSystem.startDelay;
                m_totalTime = Mathf.Max(m_totalTime, tmp);
            }
        }
        else
        {
            // Trail renderers at z 0 or above move to z -1 and turn off particle protection. Each
            // non-particle renderer's material goes to virtual index 0.
            if (render is TrailRenderer)
            {
                //暂时挪到z-1
                Vector3 localPos = render.transform.localPosition;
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

    private float m_totalTime = 0f;

    public override float getMaxParticleDuration()
    {
        return m_totalTime;
    }

    /// <summary>
    /// Base disposal runs first. The delay map is emptied but kept.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        m_particles.Clear();
        if (m_particleDelays != null)
        {
            m_particleDelays.Clear();
        }
    }
}
