/*
 * A single asset addressed by type and url. Its data and prefab can be read as object or typed as
 * T, and the data getters take a clone flag that defaults to false.
 */
using UnityEngine;

namespace CyviDor
{
    public interface ILoadAssetItem : ILoadAsset
    {
        string url { get; }
        LoadApplicationController.LoadAssetType assetType { get;}
        void setAsset(LoadApplicationController.LoadAssetType type, string url);

        object getAssetData(bool clone = false);
        T getAssetData<T>(bool clone = false);

        object getPrefab();
        T getPrefab<T>();
    }
}
