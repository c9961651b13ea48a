/*
 * Asset loading contract covering immediate loads, background loads, scene, part and element
 * loads, a full-screen load, numbered package loads, asset bundle bookkeeping and lazy loading.
 * Full-screen and package loads follow one order: activate, add assets, then start with a
 * listener. Package loads are addressed by the int id that activePackageLoad returns, while the
 * full-screen load takes no id. Overall progress and completion go to listeners added with
 * addListener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public interface ILoadApplicationController : IApplicationController
    {
        /// <summary>
        /// clone and bPrefab default to false; T is the type the result is returned as.
        /// </summary>
        T getLoadResult<T>(LoadApplicationController.LoadAssetType type, string url, bool clone = false, bool bPrefab = false);
        /// <summary>
        /// Loads immediately and returns the result typed as T; the non-generic overload below
        /// takes the same parameters and returns object.
        /// </summary>
        T startLoadNow<T>(LoadApplicationController.LoadAssetType type, string url, string name, bool clone = false, bool dontDestroyOnLoad = false, bool bPrefab = false);
        object startLoadNow(LoadApplicationController.LoadAssetType type, string url, string name, bool clone = false, bool dontDestroyOnLoad = false, bool bPrefab = false);

        void startPreloadLevel(int sceneId);
        /// <summary>
        /// additive defaults to false; appendRes lists extra resources that go with the scene.
        /// </summary>
        void startLevelLoad(int sceneId, List<string> appendRes, bool additive = false);
        void addAppendResToFullScreenPackage(string resKey, List<string> appendRes);
        void startLevelPartLoad(int sceneId, int subId, int partIndex);
        void startLevelElementLoad(int sceneId, int elementId, ILoadAssetEventListener listener = null, object param = null);
        void startBackgroundLoad(LoadApplicationController.LoadAssetType type, string url, string name, ILoadAssetEventListener listener = null, object param = null, bool dontDestroyOnLoad = false);

        /// <summary>
        /// Defaults to a Common package loaded in Order mode.
        /// </summary>
        void activeFullScreenLoad(string name,
            LoadAssetPackage.PackageType packType = LoadAssetPackage.PackageType.Common,
            LoadAssetPackage.PackageLoadType packLoadType = LoadAssetPackage.PackageLoadType.Order);
        /// <summary>
        /// Returns a bool outcome. param, dontDestroyOnLoad and preCreate are optional and match
        /// ILoadAsset members of the same names.
        /// </summary>
        bool addFullScreenLoadAsset(LoadApplicationController.LoadAssetType type, string url, string name,
            object param = null, bool dontDestroyOnLoad = false, bool preCreate = false);
        bool startFullScreenLoad(ILoadAssetEventListener listener);

        /// <summary>
        /// Returns the int package id taken by addPackageLoadAsset, startPackageLoad,
        /// PausePackageLoad, ResumePackageLoad, deactivePackageLoad and the id overload of
        /// cancelBackgroundLoad.
        /// </summary>
        int activePackageLoad(string name, bool showUI);
        void deactivePackageLoad(int packageId);
        bool addPackageLoadAsset(int packageId, LoadApplicationController.LoadAssetType type, string url, string name,
            object param = null, bool dontDestroyOnLoad = false, bool preCreate = false);
        bool startPackageLoad(int packageId, string name, ILoadAssetEventListener listener);

        void PausePackageLoad(int packageId);
        void ResumePackageLoad(int packageId);

        /// <summary>
        /// Two overloads: cancel one background load by type and url, or a whole package by id.
        /// </summary>
        void cancelBackgroundLoad(LoadApplicationController.LoadAssetType type, string url);
        void cancelBackgroundLoad(int packageId);

        void recycleFullScreenAssetPackage();
        void recycleAssetPackage(ILoadAssetPackage package);
        void destroyAsset(LoadApplicationController.LoadAssetType type, string url);
        void disposeAssets();

        void addListener(ILoadApplicationControllerEventListener listener);
        void removeListener(ILoadApplicationControllerEventListener listener);

        /// <summary>
        /// Bundles are registered by name; HasAssetBundle and removeAssetbundle take that name.
        /// </summary>
        void addAssetBundle(string name, AssetBundle ab);
        void removeAssetbundle(string name);

        void loadEffectAssetBundle();
        UnityEngine.Object GetAssetBundleObject(string url, System.Type assetType);
        UnityEngine.Object GetAssetBundleModelObject(int modelId);
        UnityEngine.AssetBundle GetAssetBundle(string url);
        bool HasAssetBundle(string name);
        string getAssetbundleName(string sFile);
        List<string> getDependsAssetbundles(string name);
        string getLoadLabelByAsset(string name);

        //==============================
        //可下载关卡数据
        void startLoadLevel(string levelName);

        //== 外部plist 处理
        void addLazyLoad(string file, string extension, int version, int type);
        /// <summary>
        /// Lazy loads are queued with addLazyLoad and switched on or off with this pair of calls.
        /// </summary>
        void activeLazyLoad();
        void deactiveLazyLoad();
    }
}
