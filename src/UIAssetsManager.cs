/*
 * Lazily created singleton that caches atlases and fonts by name and counts how many registered
 * info components use each name. getAtlas and getFont return the cached asset, or load it
 * synchronously through the application's load controller, cache it and record it as loaded;
 * setAtlas and setFont only cache. register and unregister adjust the counts. clearAtlas then
 * drops every loaded atlas and font whose count is missing or not above zero, except the fixed
 * names, so the next request loads them again.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;

/// <summary>
/// Holds the UI atlases and fonts used in scene. They are loaded on demand,
/// their usage is counted through UIAssetsInfo and UIAssetInfo components,
/// and unused ones are released by clearAtlas.
/// </summary>
public class UIAssetsManager
{
    /// <summary>
    /// clearAtlas never evicts these names.
    /// </summary>
    public const string ATLAS_COMMON_0 = "common0";
    public const string ATLAS_BATTLE_0 = "battle0";
    public const string ATLAS_ROLE_HEAD = "rolehead";
    public const string FONT_MSYH = "msyhFont";

    private Dictionary<string, UIFont> m_fonts = new Dictionary<string, UIFont>();
    private Dictionary<string, UIAtlas> m_atlas = new Dictionary<string, UIAtlas>();
    /// <summary>
    /// Shared by atlases and fonts, so an atlas and a font with the same name share one count.
    /// </summary>
    private Dictionary<string, int> m_assetUseMap = new Dictionary<string, int>();
    /// <summary>
    /// Lists only names loaded by getAtlas; atlases added through setAtlas are not listed, so
    /// clearAtlas never evicts them.
    /// </summary>
    private List<string> m_loadedAtlas = new List<string>();
    private List<string> m_loadedFonts = new List<string>();

    private static UIAssetsManager m_instance = null;

    public static UIAssetsManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UIAssetsManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// This function is called from UIAssetsInfo(component object), we map the assets used
    /// in specific UI to assets' usage.
    /// </summary>
    /// <param name="info"></param>
    public void register(UIAssetsInfo info)
    {
        // Counts once per entry, so a name listed twice in one info adds 2 here and unregister
        // subtracts 2.
        for (int i = 0, len = info.assetNames.Count; i < len; i++)
        {
            increaseAssetUse(info.assetNames[i]);
        }
    }
	
	/// <summary>
	/// This function is called from UIAssetInfo component
	/// </summary>
	/// <param name="info">Info.</param>
	public void register(UIAssetInfo info)
	{
		if(info.hasAtlas == true)
		{
			increaseAssetUse(info.atlasName);
		}
		if(info.hasFont == true)
		{
			increaseAssetUse(info.fontName);
		}
	}

    /// <summary>
    /// It's called when destroy, the assets are removed from the assets' usage.
    /// </summary>
    /// <param name="info"></param>
    public void unregister(UIAssetsInfo info)
    {
        for (int i = 0, len = info.assetNames.Count; i < len; i++)
        {
            decreaseAssetUse(info.assetNames[i]);
        }
    }
	
	/// <summary>
	/// Called from UIAssetInfo component when destroy.
	/// </summary>
	/// <param name="info">Info.</param>
	public void unregister(UIAssetInfo info)
	{
		if(info.hasAtlas == true)
		{
			decreaseAssetUse(info.atlasName);
		}
		if(info.hasFont == true)
		{
			decreaseAssetUse(info.fontName);
		}
	}

    protected void increaseAssetUse(string assetName)
    {
        // A name's first use creates the entry at 0, and the next line raises it to 1.
        if (!m_assetUseMap.ContainsKey(assetName))
        {
            m_assetUseMap.Add(assetName, 0);
        }

        m_assetUseMap[assetName] = m_assetUseMap[assetName] + 1;
    }

    protected void decreaseAssetUse(string assetName)
    {
        // Unknown names are ignored. A count can fall below zero, and clearAtlas treats any value
        // of 0 or less as unused.
        if (m_assetUseMap.ContainsKey(assetName))
        {
            m_assetUseMap[assetName] = m_assetUseMap[assetName] - 1;
        }
    }

    public UIAtlas getAtlas(string name)
    {
        if (m_atlas.ContainsKey(name))
        {
            return m_atlas[name];
        }
		
		// The atlas path comes from ResourcePath, while fonts below are loaded with the name as
		// both path and name.
		string vtpath = ResourcePath.getUIAtlasPath(name);
		ILoadApplicationController loader = ApplicationControllerCenter.getInstance().loadApplicationController();
		UIAtlas vt = loader.startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, vtpath, name, false, false, false);
        
		// A failed load is not cached, so each later call tries to load again.
		if (vt != null)
        {
            m_atlas.Add(name, vt);
            m_loadedAtlas.Add(name);
            return vt;
        }

        return null;
    }

    /// <summary>
    /// Ignores null and never replaces an atlas already cached under the name.
    /// </summary>
    public void setAtlas(string name, UIAtlas atlas)
    {
        if (atlas == null)
        {
            return;
        }

        if (!m_atlas.ContainsKey(name))
        {
            m_atlas.Add(name, atlas);
        }
    }

    public UIFont getFont(string name)
    {
        if (m_fonts.ContainsKey(name))
        {
            return m_fonts[name];
        }

        ILoadApplicationController loader = ApplicationControllerCenter.getInstance().loadApplicationController();
		UIFont vt = loader.startLoadNow<UIFont>(LoadApplicationController.LoadAssetType.UIFont, name, name, false, false, false);
        
		if (vt != null)
        {
            m_fonts.Add(name, vt);
            m_loadedFonts.Add(name);
            return vt;
        }

        return null;
    }

    /// <summary>
    /// Has no null check, so a null cached here is returned by getFont without any load attempt.
    /// </summary>
    public void setFont(string name, UIFont font)
    {
        if (!m_fonts.ContainsKey(name))
        {
            m_fonts.Add(name, font);
        }
    }

    /// <summary>
    /// Eviction only removes this manager's entries and counts; it does not unload or destroy the
    /// asset objects.
    /// </summary>
    public void clearAtlas()
    {
        int len = m_loadedAtlas.Count;

        // Walks backwards so RemoveAt does not shift entries that are still unvisited.
        for (int i = len - 1; i >= 0; i--)
        {
            //ザз 字体初始化代码重写前请勿改变 ザз
            if (m_loadedAtlas[i].Equals(ATLAS_COMMON_0) ||
                m_loadedAtlas[i].Equals(ATLAS_BATTLE_0) ||
                m_loadedAtlas[i].Equals(ATLAS_ROLE_HEAD))
            {
                continue;
            }
            //ザз 字体初始化代码重写前请勿改变 ザз

            if (!m_assetUseMap.ContainsKey(m_loadedAtlas[i]) || m_assetUseMap[m_loadedAtlas[i]] <= 0)
            {
                if (m_assetUseMap.ContainsKey(m_loadedAtlas[i]))
                {
                    m_assetUseMap.Remove(m_loadedAtlas[i]);
                }

                if (m_atlas.ContainsKey(m_loadedAtlas[i]))
                {
                    m_atlas.Remove(m_loadedAtlas[i]);
                }

                m_loadedAtlas.RemoveAt(i);
            }
        }

        // Fonts follow the same rule as atlases, with one permanent name kept.
        len = m_loadedFonts.Count;

        for (int i = len - 1; i >= 0; i--)
        {
            //ザз 字体初始化代码重写前请勿改变 ザз
            if (m_loadedFonts[i].Equals(FONT_MSYH))
            {
                continue;
            }
            //ザз 字体初始化代码重写前请勿改变 ザз

            if (!m_assetUseMap.ContainsKey(m_loadedFonts[i]) || m_assetUseMap[m_loadedFonts[i]] <= 0)
            {
                if (m_assetUseMap.ContainsKey(m_loadedFonts[i]))
                {
                    m_assetUseMap.Remove(m_loadedFonts[i]);
                }

                if (m_fonts.ContainsKey(m_loadedFonts[i]))
                {
                    m_fonts.Remove(m_loadedFonts[i]);
                }

                m_loadedFonts.RemoveAt(i);
            }
        }
    }
}
