/*
 * Per-asset callbacks for start, float progress, error and completion, each passing the asset.
 */
namespace CyviDor
{
    public interface ILoadAssetEventListener
    {
        void onLoadAssetStart(ILoadAsset asset);
        void onLoadAssetProgress(ILoadAsset asset, float progress);
        void onLoadAssetError(ILoadAsset asset);
        void onLoadAssetComplete(ILoadAsset asset);
    }
}
