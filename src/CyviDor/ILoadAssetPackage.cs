/*
 * A load asset that groups other ILoadAsset instances, so packages can hold packages. It reports
 * per-asset progress and counts, lists failed assets, pauses and resumes, and clears its assets
 * with or without disposing them.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public interface ILoadAssetPackage : ILoadAsset
    {
        LoadAssetPackage.PackageType packageType { get;set; }
        LoadAssetPackage.PackageLoadType packageLoadType { get;set; }

        int id { get; }
        string assetName { get; }
        bool showUI { get; set; }

        float assetProgress { get; }
        int assetLoaded { get; }
        int assetTotal { get; }

        void addAsset(ILoadAsset asset);
        List<ILoadAsset> getErrorList();
        List<ILoadAsset> getAssetList();

        void clearAssets();
        void clearAndDisposeAssets();

        void Pause();
        void Resume();
    }
}
