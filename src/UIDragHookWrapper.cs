/*
 * Shows a hooked image for drag and drop, optionally over a background sprite, through a
 * UIHookComponent. The component is created once, either during init or on the first setHookData.
 * It receives this wrapper and a reference to m_sprite, and each updateInner passes it the current
 * offset. Drag availability, atlas and sprite name come from the component when it exists, while
 * width, height and pivot are routed to the background or image sprite. Disposing releases the
 * component, then the image and background sprites.
 */
using UnityEngine;

/// <summary>
/// 模型打包的UI拖拽提示类
/// 背景， 图片部分
/// </summary>
public class UIDragHookWrapper : UIDragDropWrapper, IUIHookWrapper
{
    [SerializeField]
    private UISpriteWrapper m_background = null;
    [SerializeField]
    private UISpriteWrapper m_sprite = null;
    private UIHookComponent m_hookComponent = null;

    [SerializeField]
    private Vector3 m_offset = Vector3.zero;
    /// <summary>
    /// When false and an image exists, width and height report the image's own size instead of the
    /// background's; the flag is also passed to the hook component.
    /// </summary>
    [SerializeField]
    private bool m_autoResizeSprite = true;

    protected override void onInit()
    {
        base.onInit();

        // Both init paths call this; its null guard keeps a single hook component.
        initHookComponent();
    }

    protected override void onInitChildrenForced()
    {
        base.onInitChildrenForced();

        initHookComponent();
        
    }

    public void initSprite()
    {
        if(m_sprite == null)
        {
            // The image gets depth 1 when a background exists so it draws above it, otherwise 0;
            // it takes the wrapper's current pivot.
            m_sprite = UIWrapperCreator.instance.createUISpriteWrapper(
                gameObject, UIBasicSprite.Type.Simple,null, string.Empty, true, pivot, m_background == null ? 0 : 1);
            m_sprite.name = "Image";
        }
    }


    public void initBackground()
    {
        if(m_background == null)
        {
            // The background is always created anchored top-left.
            m_background = UIWrapperCreator.instance.createUISpriteWrapper(
                gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.TopLeft);
            m_background.name = "Background";
        }
    }

    public override bool getCurrentDragAvailable()
    {
        // Dragging needs both a sprite and an atlas from the hook component; without a component
        // it is never available.
        return m_hookComponent != null ?
            (m_hookComponent.sprite != null && m_hookComponent.atlas != null) : false;
    }

    public override UIAtlas getAtlas()
    {
        return m_hookComponent != null ? m_hookComponent.atlas :base.getAtlas();
    }

    public override string getSpriteName()
    {
        return m_hookComponent != null ? m_hookComponent.spriteName : base.getSpriteName();
    }

    /// <summary>
    /// Does not call the base handler; a width change only resizes the background, if one exists.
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

    public override int width
    {
        get
        {
            // Priority order: the image when auto-resize is off, then the background, then the
            // image, then the base size.
            if(!m_autoResizeSprite && m_sprite != null)
            {
                return m_sprite.width;
            }

            if (m_background != null)
            {
                return m_background.width;
            }
            else if(m_sprite != null)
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
            else if(m_sprite != null)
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
            // Equal values return early, so the background is only realigned on a real change, to
            // position 0,0 under the new pivot.
            if (base.pivot == value)
            {
                return;
            }

            base.pivot = value;

            if (m_background != null)
            {
                m_background.pivot = base.pivot;
                m_background.x = 0;
                m_background.y = 0;
            }
        }
    }
    
    public string backgroundSprite
    {
        get
        {
            return m_background != null ? m_background.spriteName : string.Empty;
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
            // An unchanged offset returns before setChange is called.
            if (m_offset.Equals(value))
            {
                return;
            }

            m_offset = value;
            setChange();
        }
    }

    public UISpriteWrapper sprite
    {
        get 
        {
            // Null until the hook component exists.
            return m_hookComponent!=null?m_hookComponent.sprite:null;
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

    protected override void updateInner()
    {
        base.updateInner();

        if(m_hookComponent != null)
        {
            // The offset is pushed to the hook component on every update, not only when it
            // changes.
            m_hookComponent.update(m_offset);
        }
    }

    protected override void calculateSizeInner()
    {
        base.calculateSizeInner();

        // Copies the background size into this widget after the base calculation; without a
        // background the base result stands.
        if (m_background != null)
        {
            this.width = m_background.width;
	        this.height = m_background.height;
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

    protected void initHookComponent()
    {
        if (m_hookComponent != null)
            return;
        // The depth argument matches initSprite: 1 with a background, 0 without. Passing m_sprite
        // by ref lets the constructor assign the field.
        m_hookComponent = new UIHookComponent(null != m_background ? 1 : 0,this,ref m_sprite,m_autoResizeSprite);
    }

    public void setHookData(string url, string spriteName, int pet_rank = 1)
    {
        // Creates the component on demand, so hook data can be set before init has run.
        initHookComponent();

        m_hookComponent.setHookData(url, spriteName, pet_rank);
    }
    public void clearHookData(bool destroy = true)
    {
        if (m_hookComponent != null)
            m_hookComponent.clearHookData(destroy);
    }
    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        // The component is released first, then the sprite and background; with the fields nulled,
        // a later setHookData builds a fresh component.
        if (m_hookComponent != null)
        {
            m_hookComponent.dispose(destroy);
        }
        m_hookComponent = null;

        UIWrapperHelper.instance.dispose(m_sprite, false, destroy, true);
        m_sprite = null;

        UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
        m_background = null;
    }
}
