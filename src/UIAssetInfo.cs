/*
 * Gives one bound UI wrapper an atlas and/or a font, fetched from UIAssetsManager by atlasName and
 * fontName. initAssets tries the component against every supported wrapper type with an as cast.
 * Each init helper returns on a null cast, so only the matching types receive assets. hasAtlas and
 * hasFont control both the usage counting and the lookups; when a flag is false, matching wrappers
 * are given null.
 */
using UnityEngine;

/// <summary>
/// This script binds itself to the chosen component and sets each asset it requires,
/// for example, for a UIImageButtonWrapper, we should give the atlas name the button is using.
/// The assets are loaded through UIAssetsManager.instance; the script registers itself on Awake
/// and unregisters itself on destroy, so the usage of its assets is counted by the manager.
/// </summary>
public class UIAssetInfo : MonoBehaviour
{
    /// <summary>
    /// When this is null, initAssets returns at once, but Awake has already counted the asset
    /// names.
    /// </summary>
    public MonoBehaviour bindComponent = null;
    public bool hasAtlas = false;
    public bool hasFont = false;
    public string atlasPath = string.Empty;
    public string atlasName = string.Empty;
    public string fontPath = string.Empty;
    public string fontName = string.Empty;

	private void Awake()
	{
		// Counting happens before and regardless of whether bindComponent matches any supported
		// type.
		UIAssetsManager.instance.register(this);
		initAssets();
	}
	
	private void OnDestroy()
	{
		UIAssetsManager.instance.unregister(this);
	}
	
	protected void initAssets()
	{
		if(bindComponent == null)
		{
			return;
		}
		
		// A component whose type derives from more than one listed type is set by each matching
		// helper in this order.
		initMeshUIWrapper(bindComponent as MeshUIWrapper);
		initMeshUILabelWrapper(bindComponent as MeshUILabelWrapper);
		initMeshUIBatchWrapper(bindComponent as MeshUIBatchWrapper);
		initUIImageButtonWrapper(bindComponent as UIImageButtonWrapper);
		initUIToggleImageButtonWrapper(bindComponent as UIToggleImageButtonWrapper);
		initUIProgressBarWrapper(bindComponent as UIProgressBarWrapper);
		initUISliderWrapper(bindComponent as UISliderWrapper);
		initUICheckButtonWrapper(bindComponent as UICheckButtonWrapper);
		initUITextInputWrapper(bindComponent as UITextInputWrapper);
		initUIBackgroundLabelWrapper(bindComponent as UIBackgroundLabelWrapper);
		initUIMovieClipWrapper(bindComponent as UIMovieClipWrapper);
		initUISpriteWrapper(bindComponent as UISpriteWrapper);
		initUILabelWrapper(bindComponent as UILabelWrapper);
		initNumberWrapper(bindComponent as CyviDor.NumberWrapper);
	}
	
	protected void initMeshUIWrapper(MeshUIWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
	}
	
	protected void initMeshUILabelWrapper(MeshUILabelWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.font = getFont();
	}
	
	protected void initMeshUIBatchWrapper(MeshUIBatchWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
	}

	protected void initUIImageButtonWrapper(UIImageButtonWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
	}
	
	protected void initUIToggleImageButtonWrapper(UIToggleImageButtonWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
	}
	
	protected void initUIProgressBarWrapper(UIProgressBarWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
	}
	
	protected void initUISliderWrapper(UISliderWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
	}
	
	protected void initUICheckButtonWrapper(UICheckButtonWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
	}
	
	protected void initUITextInputWrapper(UITextInputWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
		wrapper.setFont(getFont());
	}
	
	/// <summary>
	/// Needs the wrapper's label to exist, since the font is set on it directly.
	/// </summary>
	protected void initUIBackgroundLabelWrapper(UIBackgroundLabelWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.atlas = getAtlas();
		wrapper.label.setFont(getFont());
	}
	
	protected void initUIMovieClipWrapper(UIMovieClipWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		((UISprite)wrapper).atlas = getAtlas();
	}

	protected void initUISpriteWrapper(UISpriteWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}

		((UISprite)wrapper).atlas = getAtlas();
	}
	
	protected void initUILabelWrapper(UILabelWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}

		wrapper.setFont(getFont());
	}
	
	/// <summary>
	/// The number wrapper gets its atlas through the m_numberAltas field instead of an atlas
	/// property.
	/// </summary>
	protected void initNumberWrapper(CyviDor.NumberWrapper wrapper)
	{
		if(wrapper == null)
		{
			return;
		}
		
		wrapper.m_numberAltas = getAtlas();
	}

	/// <summary>
	/// Loads the atlas through the manager on the first request. Returns null when hasAtlas is
	/// false or the load fails.
	/// </summary>
	public UIAtlas getAtlas()
	{
		if(hasAtlas)
		{
			return UIAssetsManager.instance.getAtlas(atlasName);
		}
		return null;
	}
	
	/// <summary>
	/// Uses the font name as the lookup key; returns null when hasFont is false or no font loads.
	/// </summary>
	public UIFont getFont()
	{
		if(hasFont)
		{
			return UIAssetsManager.instance.getFont(fontName);
		}
		return null;
	}
}
