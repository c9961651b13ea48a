/*
 * A widget that hosts a hook: an optional background sprite, an image sprite handed to a
 * UIHookComponent, and an offset for the image. The component is created lazily on init, on forced
 * child init, or on the first setHookData. It shares the m_sprite field through its ref parameter,
 * so either side may create the image. Size reports and size changes are routed to the background
 * or the image, and disposal tears down the component and then the sprites it holds.
 */
using System;
using UnityEngine;

public class UIHookWrapper : UIParamWrapper, IDispose, IUIWrapper, IUIHookWrapper
{
    [SerializeField]
    private UISpriteWrapper m_background;
    [SerializeField]
    private UISpriteWrapper m_sprite;
    [SerializeField]
    private Vector3 m_offset = Vector3.zero;
    [SerializeField]
    private bool m_autoResizeSprite = true;

    private UIHookComponent m_hookComponent;

    public UISpriteWrapper m_userSP;

    protected override void onInit()
    {
        base.onInit();
        initHookComponent();
    }

    protected override void onInitChildrenForced()
    {
        base.onInitChildrenForced();
        initHookComponent();
    }

    public void initSprite()
    {
        if (m_sprite == null)
        {
            // The image depth is 1 when a background exists and 0 otherwise, putting it one above
            // the background at 0.
            m_sprite = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, pivot, m_background == null ? 0 : 1);
            m_sprite.name = "Image";
        }
    }

    public void initBackground()
    {
        if (m_background == null)
        {
            m_background = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.TopLeft, 0);
            m_background.name = "Background";
        }
    }

    /// <summary>
    /// Size changes are applied to the background only; the image keeps its own size.
    /// </summary>
    protected override void onWidthChange(int value)
    {
        if (m_background != null)
        {
            m_background.width = value;
        }
    }
    protected override void onHeightChange(int value)
    {
        if (m_background != null)
        {
            m_background.height = value;
        }
    }

    /// <summary>
    /// Picks the reported width in this order: the image when it is not auto-resized, then the
    /// background, then the image, then the base. For example, with a 200-wide background and an
    /// auto-resized 64-wide image, the result is 200.
    /// </summary>
    public override int width
    {
        get
        {
            if (!m_autoResizeSprite && m_sprite != null)
            {
                return m_sprite.width;
            }
            if (m_background != null)
            {
                return m_background.width;
            }
            if (m_sprite != null)
            {
                return m_sprite.width;
            }
            return base.width;
        }
        set
        {
            base.width = value;
        }
    }

    public override int height
    {
        get
        {
            if (!m_autoResizeSprite && m_sprite != null)
            {
                return m_sprite.height;
            }
            if (m_background != null)
            {
                return m_background.height;
            }
            if (m_sprite != null)
            {
                return m_sprite.height;
            }
            return base.height;
        }
        set
        {
            base.height = value;
        }
    }

    public override UIWidget.Pivot pivot
    {
        get
        {
            return base.pivot;
        }

        set
        {
            if (base.pivot == value)
            {
                return;
            }

            // The background is re-pivoted and placed back at 0, 0 so it stays aligned with the
            // new pivot.
            base.pivot = value;

            if (m_background != null)
            {
                m_background.pivot = base.pivot;
                m_background.x = 0f;
                m_background.y = 0f;
            }
        }
    }

    public bool hasBackground()
    {
        return m_background != null;
    }

    public string backgroundSprite
    {
        get
        {
            if (m_background != null)
            {
                return m_background.spriteName;
            }
            return string.Empty;
        }

        set
        {
            if (m_background != null)
            {
                m_background.spriteName = value;
            }
        }
    }

    public Vector3 offset
    {
        get
        {
            return m_offset;
        }
        set
        {
            if (m_offset.Equals(value))
            {
                return;
            }
            m_offset = value;

            // setChange flags the wrapper. updateInner passes m_offset to the component, which
            // writes it to the image's local position.
            setChange();
        }
    }

    #region IUIHookWrapper

    public UISpriteWrapper sprite
    {
        get
        {
            if (m_hookComponent != null)
            {
                return m_hookComponent.sprite;
            }
            return null;
        }
    }

        
    public GameObject getHookContainer()
    {
        return gameObject;
    }

    public Vector3 getHookOffset()
    {
        return m_offset;
    }

    #endregion

    protected override void updateInner()
    {
        base.updateInner();
        if (m_hookComponent != null)
        {
            m_hookComponent.update(m_offset);
        }
    }

    protected override void calculateSizeInner()
    {
        base.calculateSizeInner();

        // With a background present, the wrapper takes the background's size, overriding what the
        // base calculated.
        if (m_background != null)
        {
            width = m_background.width;
            height = m_background.height;
        }
    }

    protected override void onDestroyInner()
    {
        base.onDestroyInner();
        if (m_hookComponent != null)
        {
            m_hookComponent.destroy();
        }
    }

    /// <summary>
    /// Safe to call repeatedly. The ref write stores any image the component creates in m_sprite.
    /// </summary>
    protected void initHookComponent()
    {
        if (m_hookComponent != null)
        {
            return;
        }

        m_hookComponent = new UIHookComponent(m_background == null ? 0 : 1, this, ref m_sprite, m_autoResizeSprite);
    }

    public void setHookData(string url, string spriteName, int pet_rank = 1)
    {
        initHookComponent();
        m_hookComponent.setHookData(url, spriteName, pet_rank);
    }

    public void clearHookData(bool destroy = true)
    {
        if (m_hookComponent != null)
        {
            m_hookComponent.clearHookData(destroy);
        }
    }

    /// <summary>
    /// Component disposal unloads an atlas that is still loading. The image, background and user
    /// sprites are then disposed, and every reference is cleared.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        if (m_hookComponent != null)
        {
            m_hookComponent.dispose(destroy);
        }
        m_hookComponent = null;

        UIWrapperHelper.instance.dispose(m_sprite, false, destroy);
        m_sprite = null;

        UIWrapperHelper.instance.dispose(m_background, false, destroy);
        m_background = null;

        UIWrapperHelper.instance.dispose(m_userSP, false, destroy);
        m_userSP = null;
    }
}
