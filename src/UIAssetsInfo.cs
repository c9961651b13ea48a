/*
 * Assigns assets to several UI components from four parallel lists. Index i pairs uis[i] with an
 * asset path assets[i], its file name assetNames[i] and a type code assetTypes[i]. On Awake it
 * registers the names with UIAssetsManager. Then, for each entry, the four init methods act only
 * when the type code matches: they fetch the atlas or font by file name and assign it to the first
 * wrapper type the component matches. addUIAsset appends to all four lists together, clearAll
 * empties them, and copyAssetsTo exports distinct paths.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A more adapt version of UIAssetInfo, we need to set all uis' assets types, it could be
/// ATLAS, FONT, NUMBER or PROMPT_ICON. The lists uis, assets, assetNames & assetTypes correspond to each other.
/// </summary>
public class UIAssetsInfo : MonoBehaviour
{
    /// <summary>
    /// Type codes stored in assetTypes; any other value is skipped by all four init methods.
    /// </summary>
    public const int ASSET_TYPE_ATLAS = 1;
    public const int ASSET_TYPE_FONT = 2;
    public const int ASSET_TYPE_NUMBER = 3;
    public const int ASSET_TYPE_PROMPT_ICON = 4;

    public List<MonoBehaviour> uis = new List<MonoBehaviour>();
    public List<string> assets = new List<string>();
    public List<string> assetNames = new List<string>();
    public List<int> assetTypes = new List<int>();

	/// <summary>
	/// Subscribe yourself
	/// </summary>
	private void Awake()
	{
		UIAssetsManager.instance.register(this);
		initAssets();
	}
	
	/// <summary>
	/// Unsubscribe when destroyed
	/// </summary>
	private void OnDestroy()
	{
		UIAssetsManager.instance.unregister(this);
	}

    protected void initAssets()
    {
        // The loop is bounded by uis.Count, so assetTypes and assetNames need at least as many
        // entries, or indexing throws.
        for (int i = 0, len = uis.Count; i < len; i++)
        {
            initAtlasAsset(assetTypes[i], assetNames[i], uis[i]);
            initFontAsset(assetTypes[i], assetNames[i], uis[i]);
            initNumberAsset(assetTypes[i], assetNames[i], uis[i]);
            initPromptIconAsset(assetTypes[i], assetNames[i], uis[i]);
        }
    }

    protected void initAtlasAsset(int assetType, string assetName, MonoBehaviour ui)
    {
        if (assetType != ASSET_TYPE_ATLAS)
        {
            return;
        }

        // Each test uses UnityEngine.Object's bool conversion, which is false for null and for
        // destroyed objects. The checks are ordered and only the first match is assigned, so a
        // type deriving from an earlier one takes that branch.
        if ((ui as UIImageButtonWrapper))
        {
            (ui as UIImageButtonWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
        else if ((ui as UIToggleImageButtonWrapper))
        {
            (ui as UIToggleImageButtonWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
        else if ((ui as UICheckButtonWrapper))
        {
            (ui as UICheckButtonWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
        else if ((ui as UISliderWrapper))
        {
            (ui as UISliderWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
        else if ((ui as UIProgressBarWrapper))
        {
            (ui as UIProgressBarWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
        else if ((ui as UITextInputWrapper))
        {
            (ui as UITextInputWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
        else if ((ui as UISpriteWrapper))
        {
            (ui as UISpriteWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
		else if ((ui as MeshUIWrapper))
        {
            (ui as MeshUIWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
		else if ((ui as MeshUIBatchWrapper))
        {
            (ui as MeshUIBatchWrapper).atlas = UIAssetsManager.instance.getAtlas(assetName);
        }
    }

    protected void initFontAsset(int assetType, string assetName, MonoBehaviour ui)
    {
        if (assetType != ASSET_TYPE_FONT)
        {
            return;
        }

        // UITextInputWrapper is tested before UILabelWrapper; its atlas comes only from an
        // atlas-type entry.
        if ((ui as UITextInputWrapper))
        {
            (ui as UITextInputWrapper).setFont(UIAssetsManager.instance.getFont(assetName));
        }
        else if ((ui as UILabelWrapper))
        {
            (ui as UILabelWrapper).setFont(UIAssetsManager.instance.getFont(assetName));
        }
		else if ((ui as MeshUILabelWrapper))
        {
            (ui as MeshUILabelWrapper).font = UIAssetsManager.instance.getFont(assetName);
        }
    }

    protected void initNumberAsset(int assetType, string assetName, MonoBehaviour ui)
    {
        if (assetType != ASSET_TYPE_NUMBER)
        {
            return;
        }

        if ((ui as CyviDor.NumberWrapper))
        {
            (ui as CyviDor.NumberWrapper).m_numberAltas = UIAssetsManager.instance.getAtlas(assetName);
        }
    }

    /// <summary>
    /// Sets only the decorator's default icon atlas; any other component type is ignored.
    /// </summary>
    protected void initPromptIconAsset(int assetType, string assetName, MonoBehaviour ui)
    {
        if (assetType != ASSET_TYPE_PROMPT_ICON)
        {
            return;
        }

        if ((ui as CyviDor.ConfirmPromptBoxDecorator))
        {
            (ui as CyviDor.ConfirmPromptBoxDecorator).m_defaultIconAtlas = UIAssetsManager.instance.getAtlas(assetName);
        }
    }

    /// <summary>
    /// Linear search using IndexOf on the list.
    /// </summary>
    public bool containsUI(MonoBehaviour ui)
    {    
        return uis.IndexOf(ui) != -1;
    }

    public void addUIAsset(int assetType, MonoBehaviour ui, string asset)
    {
        uis.Add(ui);
        assets.Add(asset);
        // The file name, not the full path, is the key used for the manager lookups and usage
        // counts; assets keeps the full path.
        assetNames.Add(PathUtils.getFileName(asset));
        assetTypes.Add(assetType);
    }

    /// <summary>
    /// OnDestroy subtracts whatever names the lists hold at that moment, so editing them after
    /// Awake changes what is subtracted.
    /// </summary>
    public void clearAll()
    {
        uis.Clear();
        assets.Clear();
        assetNames.Clear();
        assetTypes.Clear();
    }

    public void copyAssetsTo(List<string> list)
    {
        for (int i = 0, len = assets.Count; i < len; i++)
        {
            // This also drops repeats inside assets, because paths added earlier in the loop are
            // already in list.
            if (list.Contains(assets[i]))
            {
                continue;
            }

            list.Add(assets[i]);
        }
    }
}
