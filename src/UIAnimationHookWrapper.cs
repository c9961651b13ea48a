/*
 * Drives an Animator-based effect. playInner starts the named state forward, or for playBack at
 * its end with speed -1, and isComplete reads the first layer's normalized time to signal the base
 * class's completion. While the base gathers renderers, onAddRenderer swaps sprite shaders and
 * collects SpriteRenderers. initRenderers then groups those sprites by sortingOrder into
 * consecutive virtual depths on depthAgent and zeroes their orders. onAlphaChange adds a sprite
 * _Alpha update on top of the base tint handling.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAnimationHookWrapper : UIAbstractEffectHookWrapper
{
	public const string DEFAULT_MOTION = "default";
	public bool loop = false;
    [HideInInspector]
    public Animator m_animator;
    [HideInInspector]
    public List<SpriteRenderer> m_sprites = new List<SpriteRenderer>();


    protected override void playInner()
    {
        base.playInner();

        // Nothing plays without a state name or an Animator; reverse play runs at speed -1
        // starting from normalized time 1.
        if(!string.IsNullOrEmpty(m_animationName) && m_animator != null)
        {
            m_animator.speed = m_playBack ? -1f : 1f;
            m_animator.Play(m_animationName, -1, m_playBack ? 1f : float.NegativeInfinity);
        }
    }

	protected override void stopInner()
    {
        base.stopInner();

        if (m_animator != null)
        {
            m_animator.StopPlayback();
        }
    }

    protected override bool isComplete()
    {
        // Without an Animator the effect completes on the first Update.
        if (m_animator == null)
        {
            return true;
        }

        // Looping effects never report completion here, so they run until stop is called.
        if(m_playing && !loop)
        {
            AnimatorStateInfo animatorStateInfo = m_animator.GetCurrentAnimatorStateInfo(0);

            if (m_playBack)
            {
                if (animatorStateInfo.normalizedTime <= 0f)
                {
                    return true;
                }
            }
            else
            {
                if (animatorStateInfo.normalizedTime >= 1f)
                {
                    return true;
                }
            }

            // Before the clip reaches its end, a timed play can still finish it through the
            // duration counter.
            return isConfigDurationComplete();
        }

        return false;
    }
    
    protected override void onAlphaChange(float value)
    {
        base.onAlphaChange(value);

        // Sets _Alpha on each collected sprite's material, skipping materials whose shader lacks
        // that property.
        int count = m_sprites.Count;
        for (int i = 0; i < count; i++)
        {
            if ((m_sprites[i] as Renderer).material == null)
                continue;

            if ((m_sprites[i] as Renderer).material.HasProperty("_Alpha"))
            {
                (m_sprites[i] as Renderer).material.SetFloat("_Alpha", value);
            }
        }
    }

    protected override void initRenderers()
    {
        base.initRenderers();

        // Distinct sortingOrders become consecutive depth indices from 0. For example, orders 5,
        // 2, 5, 9 sort to 2, 5, 5, 9 and map to depths 0, 1, 1, 2; afterwards every sprite's order
        // is set to 0.
        if (m_sprites.Count > 0)
        {
            // 但是这个地方要小心, 一定是先执行了 m_animator 的SpriteRenderer收集之后……
            m_sprites.Sort(compareDepth);
            int size = m_sprites.Count;
            int spriteDepth = -1;
            int tmpOrder = 0;
            for (int i = 0; i < size; ++i)
            {
                if (spriteDepth == -1)
                {
                    spriteDepth++;
                    tmpOrder = m_sprites[i].sortingOrder;
                    depthAgent.addVirtualMaterial(spriteDepth, m_sprites[i].material);
                }
                else
                {
                    if (tmpOrder != m_sprites[i].sortingOrder)
                    {
                        spriteDepth++;
                        tmpOrder = m_sprites[i].sortingOrder;
                    }
                    depthAgent.addVirtualMaterial(spriteDepth, m_sprites[i].material);
                }
                m_sprites[i].sortingOrder = 0;
            }
        }
        // Unless cached, the Animator is read from this object itself, not from its children.
        if (!effectCachedInitialized)
        {
            m_animator = gameObject.GetComponent<Animator>();
        }
    }

    protected override void onAddRenderer(Renderer render)
    {
        base.onAddRenderer(render);

        // Sprites get a fixed shader and are queued for depth grouping; any other renderer's
        // material goes straight to depth 0.
        if (render is SpriteRenderer)
        {
            SpriteRenderer sptRender = render as SpriteRenderer;
            if(sptRender.material != null)
                sptRender.material.shader = Shader.Find("Unlit/Transparent Animation Colored");

            if (!cacheInitialized)
            {
                m_sprites.Add(sptRender);
            }
        }
        else
        {
            depthAgent.addVirtualMaterial(0, render.material);
        }
    }

    protected int compareDepth(SpriteRenderer sptA, SpriteRenderer sptB)
    {
        // Sorts ascending by sortingOrder.
        return sptA.sortingOrder - sptB.sortingOrder;
    }

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        if (m_sprites != null)
        {
            m_sprites.Clear();
        }

        m_animator = null;
    }

}
