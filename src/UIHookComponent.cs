/*
 * Loads an atlas by url and shows one named sprite from it on a sprite wrapper placed under a hook
 * wrapper. The constructor creates that sprite when the caller has none and hands it back through
 * the ref parameter. setHookData filters the url and name, skips repeat requests and starts the
 * load; onUpdateAtlas applies the result using the hook wrapper's pivot, depth and offset.
 * m_loading stays true from the request until the callback, and destroy or dispose unloads the
 * atlas only while it is set.
 */
using System;
using UnityEngine;

public class UIHookComponent
{
    private UISpriteWrapper m_sprite;
    private int m_depth;
    private IUIHookWrapper m_hookWrapper;

    private bool m_loading;
    private string m_prefabName = string.Empty;
    private string m_spriteName = string.Empty;

    private bool m_autoResize = true;

    public UIHookComponent(int depth, IUIHookWrapper hookWrapper, ref UISpriteWrapper sprite, bool autoResize = true)
    {
        m_depth = depth;
        m_hookWrapper = hookWrapper;
        m_autoResize = autoResize;

        if (sprite == null)
        {
            // The new sprite is initialised at once and added as a child of the hook wrapper, and
            // the ref write lets the caller keep it.
            sprite = UIWrapperCreator.instance.createUISpriteWrapper(m_hookWrapper.getHookContainer(), UIBasicSprite.Type.Simple, null, string.Empty, true, m_hookWrapper.pivot, m_depth);
            sprite.name = "Image";
            sprite.initWrapperImmediate();
            m_hookWrapper.addChild(sprite);
        }

        m_sprite = sprite;
    }

    public void setHookData(string url, string spriteName, int pet_rank = 1)
    {
        url = TrueUIControllerCenter.instance.filterHookUrl(url, spriteName);

        // The check compares the filtered url with the stored one, but compares the name as passed
        // in, before filterHookSpriteName changes it.
        if (m_prefabName.Equals(url) && m_spriteName.Equals(spriteName))
        {
            return;
        }

		spriteName = TrueUIControllerCenter.instance.filterHookSpriteName(url, spriteName, pet_rank);
		
        m_prefabName = url;
        m_spriteName = spriteName;

        m_loading = true;

        TrueUIControllerCenter.instance.loadAtlas(m_prefabName, onUpdateAtlas);
    }

    /// <summary>
    /// Resetting both stored names makes the next setHookData with the same values load again. The
    /// sprite is blanked.
    /// </summary>
    public void clearHookData(bool destroy = true)
    {
        m_prefabName = string.Empty;
        m_spriteName = string.Empty;

        if (m_sprite != null)
        {
            m_sprite.atlas = null;
            m_sprite.spriteName = string.Empty;
        }
    }

    public void destroy()
    {
        if (m_loading && !string.IsNullOrEmpty(m_prefabName))
        {
            TrueUIControllerCenter.instance.unloadAtlas(m_prefabName);
        }
    }

    public void update(Vector3 offset)
    {
        if (m_sprite != null)
        {
            m_sprite.transform.localPosition = offset;
        }
    }

    public UIAtlas atlas
    {
        get 
        {
            if (m_sprite != null)
            {
                return m_sprite.atlas;
            }
            return null;
        }
    }

    public UISpriteWrapper sprite
    {
        get
        {
            return m_sprite;
        }
    }

    public string spriteName
    {
        get
        {
            return m_spriteName;
        }
    }

    /// <summary>
    /// When the atlas lacks the sprite, the sprite is blanked. A null atlas is assigned and nothing
    /// else changes.
    /// </summary>
    protected void onUpdateAtlas(UIAtlas atlas)
    {
        m_loading = false;

        m_sprite.atlas = atlas;

        if (m_sprite.atlas != null)
        {
            if (m_sprite.atlas.GetSprite(m_spriteName) != null)
            {
                m_sprite.show();

                m_sprite.spriteName = m_spriteName;

                // Resizing to the sprite's own size happens only when auto-resize was requested at
                // construction.
                if (m_autoResize)
                {
                    m_sprite.snap();
                }

                m_sprite.pivot = m_hookWrapper.pivot;
                m_sprite.basicDepth = m_hookWrapper.globalDepth;
                m_sprite.x = m_hookWrapper.getHookOffset().x;
                m_sprite.y = m_hookWrapper.getHookOffset().y;
            }
            else
            {
                m_sprite.spriteName = string.Empty;
                m_sprite.atlas = null;
            }
        }
    }

    public void dispose(bool destroy)
    {
        if (m_loading && !string.IsNullOrEmpty(m_prefabName))
        {
            TrueUIControllerCenter.instance.unloadAtlas(m_prefabName);
        }

        m_sprite = null;
        m_hookWrapper = null;
        m_prefabName = string.Empty;
        m_spriteName = string.Empty;
    }
}
