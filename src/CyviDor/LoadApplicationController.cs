/*
 * Coordinates asset loading: each request becomes a load item cached by type and path, which is
 * then loaded at once, queued on one of four per-level loaders, or grouped into packages whose
 * progress is relayed to registered listeners. One global-timer subscription drives both the
 * loaders and a lazy download queue that handles one file at a time, and it is dropped once both
 * are idle. Full-screen loads use the fixed package 0, which must be set up with
 * activeFullScreenLoad, filled with addFullScreenLoadAsset or the append-resource helpers, then
 * started with startFullScreenLoad. Asset bundles registered by name are found through the
 * updater's file-to-bundle lookup. disposeAssets empties the queues, the items not marked
 * dontDestroyOnLoad and the package state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CyviDor
{
	public class LoadApplicationController : IApplicationController, ILoadApplicationController, ILoadAssetEventListener, IGlobalTimerLocalListener
	{
		/// <summary>
		/// The integer values matter. Append-resource strings pick a type by its integer (Image is
		/// 0, GameObject 4, Audio 5, Texture 12, Bank 14), and getPreloadPath puts the integer into
		/// cache keys, so reordering or inserting members changes both.
		/// </summary>
		public enum LoadAssetType
		{
			Image,
			Atlas,
			UIFont,
			Font,
			GameObject,
			Audio,
			Animation,
			Level,
			LevelPart,
			Timer,
			Material,
			Scene,//新场景资源加载类型
			Texture,
			Pack,//安卓.zip策划解析预先加载资源
			Bank,
		}
		/// <summary>
		/// Each level owns one LoadThread. loadInner and disposeAssets reach them by casting 0
		/// through 3, so the four members must stay contiguous from zero.
		/// </summary>
		public enum LoadLevel
		{
			Background,
			Normal,
			FullScreen,
			Level,
		}

		/// <summary>
		/// Optional leading marker on an append-resource entry; it is stripped before the type
		/// prefix is parsed.
		/// </summary>
		public const string PRE_CREATE_MARK = "@@";
		/// <summary>
		/// Separates a numeric LoadAssetType prefix from the path, both in append-resource entries
		/// and in the keys built by getPreloadPath.
		/// </summary>
		public const string CUSTOM_TYPE_MARK = "+";
		/// <summary>
		/// Reserved id for the full-screen package. activePackageLoad never hands it out because
		/// its counter is pre-incremented from 0.
		/// </summary>
		public const int FullScreenPackageId = 0;
		/// <summary>
		/// Maximum number of append resources grouped into one anonymous package; 14 entries become
		/// batches of 6, 6 and 2.
		/// </summary>
		public const int FullScreenPackageCount = 6;
		private int m_nFullScreenPackageIndex = -1;

		/// <summary>
		/// Seconds to wait between lazy downloads. It is copied into m_lazyLoadIntervalCount after
		/// each completion, so the default 0 lets the next download start on the following tick.
		/// </summary>
		public static float lazyLoadInterval = 0.0f;

		/// <summary>
		/// Cache of reusable load items keyed by getPreloadPath; Level, LevelPart and Timer items
		/// are never stored here.
		/// </summary>
		private Dictionary<string, ILoadAsset> m_loadAssetMap;
		/// <summary>
		/// Keys in insertion order so disposeAssets can walk them. destroyAsset removes a key only
		/// from the map, and disposeAssets later drops the stale entry.
		/// </summary>
		private List<string> m_loadAssetList;
		/// <summary>
		/// Numbered packages, including package 0. Recycled ids stay mapped, and their package
		/// object is reset and reused.
		/// </summary>
		private Dictionary<int, ILoadAssetPackage> m_loadPackageMap;
		private Dictionary<LoadLevel, LoadThread> m_loadThreadMap;

		/// <summary>
		/// Highest id handed out so far; it is static, so every controller instance shares it.
		/// </summary>
		private static int m_packageIdCount = 0;
		/// <summary>
		/// Recycled package ids, reused oldest first.
		/// </summary>
		private List<int> m_freeLoadPackageList;

		private bool m_loading;

		private List<ILoadApplicationControllerEventListener> m_listeners;
		//安卓.zip策划AssetBundle
		private AssetBundle m_AllUIAssetBundle;
		/// <summary>
		/// Registered bundles keyed by bundle name, as returned by the updater's file-to-bundle
		/// lookup.
		/// </summary>
		protected Dictionary<string, AssetBundle> m_dicAssetsBundles;
		/// <summary>
		/// Pool of packages with id int.MinValue; the controller callbacks ignore their events.
		/// </summary>
		private List<ILoadAssetPackage> m_anonymousPackagePool;

		private bool m_lazyLoading;
		/// <summary>
		/// The lazy download in flight; only one runs at a time.
		/// </summary>
		private LazyLoadVO m_currentLazyLoadAsset;
		private List<LazyLoadVO> m_lazyLoadAssets;
		private float m_lazyLoadIntervalCount;

		/// <summary>
		/// m_loading and m_lazyLoading each request the timer, while this flag tracks the actual
		/// subscription so listen and unlisten can be called repeatedly without effect.
		/// </summary>
		private bool m_listening;

		/// <summary>
		/// Must run before any other member, since every collection and the four loaders are
		/// created here.
		/// </summary>
		public bool doInitialize()
		{
			m_loadAssetMap = new Dictionary<string, ILoadAsset>();
			m_loadAssetList = new List<string>();
			m_loadPackageMap = new Dictionary<int, ILoadAssetPackage>();
			m_freeLoadPackageList = new List<int>();
			m_listeners = new List<ILoadApplicationControllerEventListener>();
			m_dicAssetsBundles = new Dictionary<string, AssetBundle>();
			m_anonymousPackagePool = new List<ILoadAssetPackage>();
			m_lazyLoadAssets = new List<LazyLoadVO>();
			initLoadThreads();
			return true;
		}

		public void doResetController()
		{
		}

		/// <summary>
		/// Background is built with argument 2 and the other three with 1. startBackgroundLoad
		/// queues on Background, startFullScreenLoad on FullScreen and startPackageLoad on Normal.
		/// </summary>
		private void initLoadThreads()
		{
			m_loadThreadMap = new Dictionary<LoadLevel, LoadThread>();
			LoadThread loadThread = null;
			loadThread = new LoadThread(2);
			m_loadThreadMap.Add(LoadLevel.Background, loadThread);
			loadThread = new LoadThread(1);
			m_loadThreadMap.Add(LoadLevel.FullScreen, loadThread);
			loadThread = new LoadThread(1);
			m_loadThreadMap.Add(LoadLevel.Normal, loadThread);
			loadThread = new LoadThread(1);
			m_loadThreadMap.Add(LoadLevel.Level, loadThread);
		}


		/// <summary>
		/// Registers a bundle for a name or overwrites the existing entry; the previously stored
		/// bundle is not unloaded here.
		/// </summary>
		public void addAssetBundle(string name, AssetBundle ab)
		{
			if (!m_dicAssetsBundles.ContainsKey(name))
			{
				m_dicAssetsBundles.Add(name, ab);
				return;
			}
			m_dicAssetsBundles[name] = ab;
		}
		/// <summary>
		/// Unload(false) frees the bundle's own data while objects already loaded from it stay
		/// alive. The entry is removed even when the stored bundle is null.
		/// </summary>
		public void removeAssetbundle(string name)
		{
			if (!m_dicAssetsBundles.ContainsKey(name))
			{
				return;
			}
			
			AssetBundle ab = m_dicAssetsBundles[name];
			if (null != ab)
			{
				ab.Unload(false);
			}
			m_dicAssetsBundles.Remove(name);
		}
		
		/// <summary>
		/// Holds the last object returned by GetAssetBundleObject; only that method writes and
		/// reads it.
		/// </summary>
		private UnityEngine.Object effectObj;
		/// <summary>
		/// Resolves the asset's bundle name through the updater, then loads the asset by its url
		/// from the registered bundle. Returns null when the bundle is not registered or lacks the
		/// url, and logs only when DebugInfo.DEBUG is set.
		/// </summary>
		public UnityEngine.Object GetAssetBundleObject(string url , Type assetType)
		{
			string pkgName = updater.GetInstance().getResourceAssetBundle(url);
			if (m_dicAssetsBundles.ContainsKey(pkgName))
			{
				if (m_dicAssetsBundles[pkgName].Contains(url))
				{
					effectObj = m_dicAssetsBundles[pkgName].Load(url, assetType);
					if (null == effectObj && DebugInfo.DEBUG)
					{
						UnityEngine.Debug.LogError(string.Format("加载特效出错『{0}』【{1}】：特效包", url, pkgName));
					}
					return effectObj;
				}
				else
				{
					if (DebugInfo.DEBUG)
					{
						UnityEngine.Debug.LogError(string.Format("特效打包错误:{0}", url));
					}
				}
			}
			else
			{
				if (!pkgName.EndsWith(string.Empty))
				{
					if (DebugInfo.DEBUG)
					{
						UnityEngine.Debug.LogError(string.Format("没有预加载特效打包:{0}", pkgName));
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A negative id is first made positive, and only then can a role-suit model map to the
		/// city variant. For example, -1203 asks for "1203_city" if 1203 is a suit model and "1203"
		/// otherwise; positive ids never use the city name.
		/// </summary>
		public UnityEngine.Object GetAssetBundleModelObject(int modelId) {
			if (modelId < 0)
			{
				modelId = -modelId;
				if (ConfigDataManagerCenter.isRoleSuitModel(modelId)) {
					return GetAssetBundleObject(string.Format("{0}_city", modelId), typeof(GameObject));
				}
			}
			return GetAssetBundleObject(modelId.ToString(), typeof(GameObject));
		}

		/// <summary>
		/// Returns the registered bundle that holds the url, or null if that bundle has not been
		/// registered; nothing is loaded here.
		/// </summary>
		public AssetBundle GetAssetBundle(string url) {
			string pkgName = updater.GetInstance().getResourceAssetBundle(url);
			if (m_dicAssetsBundles.ContainsKey(pkgName)) {
				return m_dicAssetsBundles[pkgName];
			}
			return null;
		}

		public string getAssetbundleName(string sFile)
		{
			return updater.GetInstance().getResourceAssetBundle(sFile);
		}
		
		/// <summary>
		/// Does nothing if the all-effect bundle is already registered. Otherwise it loads it as a
		/// GameObject asset through a standalone item that is kept out of m_loadAssetMap.
		/// </summary>
		public void loadEffectAssetBundle()
		{
			if (m_dicAssetsBundles.ContainsKey(GameCommonInfo.ALLEFFECT_ASSETBUNDLE_NAME))
			{
				return;
			}
			LoadAssetItem item = new LoadAssetItem(GameCommonInfo.ALLEFFECT_ASSETBUNDLE_NAME);
			item.setAsset(LoadAssetType.GameObject, GameCommonInfo.ALLEFFECT_ASSETBUNDLE_NAME);
			item.load();
		}
		/// <summary>
		/// 是否有指定的AssetBundle
		/// </summary>
		public bool HasAssetBundle(string name)
		{
			// Answers from the updater, not from the bundles registered in this controller.
			return updater.GetInstance().HasAssetBundle(name);
		}
		private Dictionary<string, List<string>> m_dicDependsAssetbundles;
		/// <summary>
		/// 获取依赖列表
		/// </summary>
		public List<string> getDependsAssetbundles(string name)
		{
			// The first call builds the name-to-dependencies map from config table 177 and keeps
			// it; when a name repeats, the first row wins.
			if (null == m_dicDependsAssetbundles)
			{
				m_dicDependsAssetbundles = new Dictionary<string, List<string>>();
				Dictionary<int, BaseConfigData> assetRelyDic = ConfigDataManagerCenter.getInstance().getDataArray(177);
				AssetbundleDependConfig config;
				foreach (BaseConfigData data in assetRelyDic.Values)
				{
					config = (AssetbundleDependConfig)data;
					if (!m_dicDependsAssetbundles.ContainsKey(config.sName))
					{
						m_dicDependsAssetbundles.Add(config.sName, config.m_lDepends);
					}
				}
			}
			
			// Returns the config's own list, or null for a name with no row.
			if (m_dicDependsAssetbundles.ContainsKey(name))
			{
				return m_dicDependsAssetbundles[name];
			}
			
			return null;
		}

		/// <summary>
		/// Level, LevelPart and Timer requests always build a fresh item that is not cached and
		/// gets no listener here. Their param must be a boxed int, an int[] and a float
		/// respectively, or the cast throws. Other types are looked up by key: only a newly created
		/// item gets the listener and is recorded, and in every case name and param are overwritten
		/// with this caller's values. isNew tells callers whether to enqueue the item.
		/// </summary>
		private ILoadAsset getAssetItem(LoadAssetType type, string url, string name, ILoadAssetEventListener listener, object param, out bool isNew)
		{
			isNew = false;
			ILoadAsset ret = null;
			if (type == LoadAssetType.Level)
			{
				isNew = true;
				LoadAssetLevelItem item = new LoadAssetLevelItem(name);
				ret = item;
				item.setAsset(url, (int)param);
				ret.name = name;
			}
			else if (type == LoadAssetType.LevelPart)
			{
				isNew = true;
				ret = new LoadAssetLevelItem(name);
				(ret as LoadAssetLevelItem).setAsset(url, (int[])param);
				ret.name = name;
			}
			else if (type == LoadAssetType.Timer)
			{
				isNew = true;
				ret = new LoadAssetTimer(name);
				(ret as LoadAssetTimer).setAsset((float)param);
				ret.name = name;
			}
			else
			{
				// Audio with "sfx/hit" gives key "5+sfx/hit", so the same path requested under
				// another type is a separate item.
				string key = getPreloadPath(type, url);
				if (m_loadAssetMap.ContainsKey(key))
				{
					ret = m_loadAssetMap[key];
				}
				else
				{
					isNew = true;
					if (type == LoadAssetType.Scene)
					{
						ret = new LoadAssetLevelItem(name);
						(ret as LoadAssetLevelItem).setAsset(url);
					}
					else if (type == LoadAssetType.Bank)
					{
						ret = new LoadAssetBankItem(name);
						(ret as LoadAssetBankItem).setAsset(url);
					}
					else
					{
						ret = new LoadAssetItem(name);
						(ret as LoadAssetItem).setAsset(type, url);
					}
					ret.addListener(listener);
					m_loadAssetMap.Add(key, ret);
					m_loadAssetList.Add(key);
				}
				ret.name = name;
				ret.setParam(param);
			}
			return ret;
		}

		/// <summary>
		/// Lookup only; it never creates an item, so it returns null for Level, LevelPart and Timer
		/// and for anything not yet requested.
		/// </summary>
		private ILoadAsset getExistAssetItem(LoadAssetType type, string url)
		{
			string key = getPreloadPath(type, url);
			if (m_loadAssetMap.ContainsKey(key))
			{
				return m_loadAssetMap[key];
			}
			return null;
		}

		/// <summary>
		/// Enqueuing also switches loading on, which subscribes to the global timer if it is not
		/// subscribed already.
		/// </summary>
		private void addAssetToThread(LoadLevel level, ILoadAsset asset)
		{
			LoadThread loadThread = m_loadThreadMap[level];
			loadThread.addAsset(asset);
			activeLoad();
		}

		private void removeAssetFromThread(LoadLevel level, ILoadAsset asset)
		{
			LoadThread loadThread = m_loadThreadMap[level];
			loadThread.removeAsset(asset);
		}

		/// <summary>
		/// Returns default(T) when nothing has been requested for this type and url; it never
		/// starts a load.
		/// </summary>
		public T getLoadResult<T>(LoadAssetType type, string url, bool clone = false, bool bPrefab = false)
		{
			ILoadAssetItem item = getExistAssetItem(type, url) as ILoadAssetItem;
			if (item != null)
			{
				if (!bPrefab)
				{
					return item.getAssetData<T>(clone);
				}
				else
				{
					return item.getPrefab<T>();
				}
			}
			return default(T);
		}

		/// <summary>
		/// Loads synchronously through the shared cache, reusing an existing item and forcing
		/// preCreate off. bPrefab chooses the prefab over the asset data, and clone is passed only
		/// on the data path.
		/// </summary>
		public T startLoadNow<T>(LoadAssetType type, string url, string name, bool clone = false, bool dontDestroyOnLoad = false, bool bPrefab = false)
		{
			bool isNew = false;
			ILoadAssetItem item = getAssetItem(type, url, name, null, null, out isNew) as ILoadAssetItem;
			item.dontDestroyOnLoad = dontDestroyOnLoad;
			item.preCreate = false;
			item.loadNow();
			if (!bPrefab)
			{
				return item.getAssetData<T>(clone);
			}
			else
			{
				return item.getPrefab<T>();
			}
		}
		/// <summary>
		/// Untyped twin of the generic overload, following the same steps.
		/// </summary>
		public object startLoadNow(LoadAssetType type, string url, string name, bool clone = false, bool dontDestroyOnLoad = false, bool bPrefab = false)
		{
			bool isNew = false;
			ILoadAssetItem item = getAssetItem(type, url, name, null, null, out isNew) as ILoadAssetItem;
			item.dontDestroyOnLoad = dontDestroyOnLoad;
			item.preCreate = false;
			item.loadNow();
			if (!bPrefab)
			{
				return item.getAssetData(clone);
			}
			else
			{
				return item.getPrefab();
			}
		}

		/// <summary>
		/// An empty bundle name means the scene is not bundled. In that case, or when its bundle is
		/// already registered, Unity loads the preload scene directly; otherwise the updater loads
		/// the bundle first.
		/// </summary>
		public void startPreloadLevel(int sceneId)
		{
			string path = ResourcePath.getScenePath(sceneId);
			string preloadPath = ResourcePath.getPreloadScenePath(sceneId);
            string strNP = updater.GetInstance().getResourceAssetBundle(path);
            if (strNP.Equals(string.Empty) || null!= ApplicationControllerCenter.getInstance().loadApplicationController().GetAssetBundle(path))
            {
                Application.LoadLevelAsync(preloadPath);
            }
            else
            {
				updater.GetInstance().AsyncLoadAssetbundlePreloadScene(Application.persistentDataPath, path, preloadPath, false);
            }
		}

		/// <summary>
		/// Package 0 becomes a Level package whose members load side by side. An additive load
		/// passes the scene id negated as the item parameter, so additive scene 7 gives -7. With
		/// append resources the helper adds the scene item; without them it is added here.
		/// </summary>
		public void startLevelLoad(int sceneId, List<string> appendRes, bool additive = false)
		{
			StringVO pathVO = ResourcePath.getScenePathVO(sceneId);
			activeFullScreenLoad(getLoadLabelByAsset(pathVO.str1), LoadAssetPackage.PackageType.Level, LoadAssetPackage.PackageLoadType.Abreast);
			if (!addAppendResToFullScreenPackageWithScene(sceneId, pathVO, appendRes, additive))
			{
				addFullScreenLoadAsset(LoadAssetType.Level, pathVO.str1, pathVO.str1, additive ? -sceneId : sceneId);
			}
			startFullScreenLoad(null);
		}

		/// <summary>
		/// Loads in Order mode with parameter -1, with no scene id and no extra resources.
		/// </summary>
		public void startLoadLevel(string levelName)
		{
			activeFullScreenLoad(getLoadLabelByAsset(levelName), LoadAssetPackage.PackageType.Level, LoadAssetPackage.PackageLoadType.Order);
			addFullScreenLoadAsset(LoadAssetType.Level, levelName, levelName, -1);
			startFullScreenLoad(null);
		}

		/// <summary>
		/// The scene item goes in first. The extra entries are then split into anonymous packages
		/// of at most six, all nested in one anonymous sub-package that is added to package 0.
		/// Returns false only for a null list; an empty list still adds an empty sub-package.
		/// </summary>
		public bool addAppendResToFullScreenPackageWithScene(int sceneId, StringVO pathVO, List<string> appendRes, bool additive)
		{
			if (appendRes == null || appendRes.Count < 0)
			{
				return false;
			}
			addFullScreenLoadAsset(LoadAssetType.Level, pathVO.str1, pathVO.str1, additive ? -sceneId : sceneId);
			ILoadAssetPackage subPkg = getAnonymousAssetPackage(pathVO.str2, LoadAssetPackage.PackageLoadType.Abreast);
			ILoadAssetPackage pkg = null;
			int count = 0;
			bool preCreate = false;
			LoadAssetType type = LoadAssetType.GameObject;
			int pos = 0;
			string typeStr = string.Empty;
			int typeInt = 0;
			string asset = string.Empty;
			for (int i = 0, len = appendRes.Count; i < len; i++)
			{
				if (string.IsNullOrEmpty(appendRes[i]))
				{
					continue;
				}
				// An entry may start with "@@", then an optional "<type>+", then the path. For
				// example, "@@5+sfx/hit" is stripped to "5+sfx/hit", 5 is parsed as Audio, and
				// "sfx/hit" is loaded. A non-numeric prefix is still removed, but the type stays
				// GameObject.
				preCreate = appendRes[i].IndexOf(PRE_CREATE_MARK) == 0;
				if (preCreate)
				{
					asset = appendRes[i].Substring(PRE_CREATE_MARK.Length);
				}
				else
				{
					asset = appendRes[i];
				}
				type = LoadAssetType.GameObject;
				pos = asset.IndexOf(CUSTOM_TYPE_MARK);
				if (pos != -1)
				{
					typeStr = asset.Substring(0, pos);
					asset = asset.Substring(pos + 1);
					if (int.TryParse(typeStr, out typeInt))
					{
						type = (LoadAssetType)typeInt;
					}
				}
				if (pkg == null)
				{
					pkg = getAnonymousAssetPackage(pathVO.str2, LoadAssetPackage.PackageLoadType.Abreast);
				}
				addAssetToPackage(pkg, type, asset, asset);
				count++;
				// After six entries the batch is sealed into the sub-package, and a fresh package
				// is taken on the next entry.
				if (count >= FullScreenPackageCount)
				{
					count = 0;
					addAssetToPackage(subPkg, pkg);
					pkg = null;
				}
			}
			// Seals the last partial batch; with 14 entries this is the third package, holding 2.
			if (pkg != null)
			{
				addAssetToPackage(subPkg, pkg);
				pkg = null;
			}
			addAssetToFullScreenPackage(subPkg);
			return true;
		}

		/// <summary>
		/// Same parsing and batching as the scene variant, but each batch goes straight into
		/// package 0, and nothing is added for a null or empty list.
		/// </summary>
		public void addAppendResToFullScreenPackage(string resPKG, List<string> appendRes)
		{
			if (appendRes != null && appendRes.Count > 0)
			{
				ILoadAssetPackage pkg = null;
				int count = 0;
				bool preCreate = false;
				LoadAssetType type = LoadAssetType.GameObject;
				int pos = 0;
				string typeStr = string.Empty;
				int typeInt = 0;
				string asset = string.Empty;
				for (int i = 0, len = appendRes.Count; i < len; i++)
				{
					if (string.IsNullOrEmpty(appendRes[i]))
					{
						continue;
					}
					preCreate = appendRes[i].IndexOf(PRE_CREATE_MARK) == 0;
					if (preCreate)
					{
						asset = appendRes[i].Substring(PRE_CREATE_MARK.Length);
					}
					else
					{
						asset = appendRes[i];
					}
					type = LoadAssetType.GameObject;
					pos = asset.IndexOf(CUSTOM_TYPE_MARK);
					if (pos != -1)
					{
						typeStr = asset.Substring(0, pos);
						asset = asset.Substring(pos + 1);
						if (int.TryParse(typeStr, out typeInt))
						{
							type = (LoadAssetType)typeInt;
						}
					}
					if (pkg == null)
					{
						pkg = getAnonymousAssetPackage(resPKG, LoadAssetPackage.PackageLoadType.Abreast);
					}
					addAssetToPackage(pkg, type, asset, asset);
					count++;
					if (count >= FullScreenPackageCount)
					{
						count = 0;
						addAssetToFullScreenPackage(pkg);
						pkg = null;
					}
				}
				if (pkg != null)
				{
					addAssetToFullScreenPackage(pkg);
					pkg = null;
				}
			}
		}

		/// <summary>
		/// The item parameter carries the scene, sub and part ids, and the LevelPart package type
		/// makes completion report onLevelLoadComplete(true).
		/// </summary>
		public void startLevelPartLoad(int sceneId, int subId, int partIndex)
		{
			string path = ResourcePath.getScenePartPath(sceneId, subId, partIndex);
			activeFullScreenLoad(getLoadLabelByAsset(path), LoadAssetPackage.PackageType.LevelPart, LoadAssetPackage.PackageLoadType.Order);
			addFullScreenLoadAsset(LoadAssetType.LevelPart, path, path, new int[] { sceneId, subId, partIndex });
			startFullScreenLoad(null);
		}

		/// <summary>
		/// Scene 12 with element 3 gives path "Scene12_e3", which is loaded in the background as a
		/// Scene item.
		/// </summary>
		public void startLevelElementLoad(int sceneId, int elementId, ILoadAssetEventListener listener = null, object param = null)
		{
			string path = string.Format("Scene{0}_e{1}", sceneId, elementId);
			startBackgroundLoad(LoadAssetType.Scene, path, path, listener, param);
		}

		/// <summary>
		/// A finished item calls the listener at once and nothing is queued. An unfinished item
		/// gets the listener attached, and only a newly created item is put on the Background
		/// loader.
		/// </summary>
		public void startBackgroundLoad(LoadAssetType type, string url, string name, ILoadAssetEventListener listener = null, object param = null, bool dontDestroyOnLoad = false)
		{
			bool isNew = false;
			ILoadAsset loadAssetItem = getAssetItem(type, url, name, listener, param, out isNew);
			loadAssetItem.dontDestroyOnLoad = dontDestroyOnLoad;
			loadAssetItem.preCreate = false;
			if (loadAssetItem.isComplete)
			{
				if (listener != null)
				{
					listener.onLoadAssetComplete(loadAssetItem);
				}
			}
			else
			{
				loadAssetItem.addListener(listener);
				if (isNew)
				{
					addAssetToThread(LoadLevel.Background, loadAssetItem);
				}
			}
		}

		/// <summary>
		/// Creates or resets package 0 and sets its label, type and load mode; showUI is always
		/// false for it.
		/// </summary>
		public void activeFullScreenLoad(string name, LoadAssetPackage.PackageType packType = 0, LoadAssetPackage.PackageLoadType packLoadType = 0)
		{
			activePackageLoadInner(FullScreenPackageId, name, false, packType, packLoadType);
		}

		public bool addFullScreenLoadAsset(LoadAssetType type, string url, string name, object param = null, bool dontDestroyOnLoad = false, bool preCreate = false)
		{
			return addPackageLoadAsset(FullScreenPackageId, type, url, name, param, dontDestroyOnLoad, preCreate);
		}

		/// <summary>
		/// Requires package 0 from activeFullScreenLoad and returns false otherwise. The controller
		/// also listens so it can relay progress, and the prepare notice is sent after the package
		/// is enqueued.
		/// </summary>
		public bool startFullScreenLoad(ILoadAssetEventListener listener)
		{
			bool ret = false;
			if (m_loadPackageMap.ContainsKey(LoadApplicationController.FullScreenPackageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[LoadApplicationController.FullScreenPackageId];
				pkg.addListener(listener);
				pkg.addListener(this);
				addAssetToThread(LoadLevel.FullScreen, pkg);
				notifyListenersOnFullScreenLoadPrepare(pkg.name);
				ret = true;
			}
			return ret;
		}


		/// <summary>
		/// Takes the oldest recycled id, or else increments the shared counter, so the first call
		/// on a fresh counter gets 1. Common packages load in Order mode.
		/// </summary>
		public int activePackageLoad(string name, bool showUI)
		{
			int packageId = 0;
			if (m_freeLoadPackageList.Count > 0)
			{
				packageId = m_freeLoadPackageList[0];
				m_freeLoadPackageList.RemoveAt(0);
			}
			else
			{
				packageId = ++m_packageIdCount;
			}
			activePackageLoadInner(packageId, name, showUI, LoadAssetPackage.PackageType.Common, LoadAssetPackage.PackageLoadType.Order);
			return packageId;
		}

		/// <summary>
		/// Stops an unfinished package but does not recycle its id.
		/// </summary>
		public void deactivePackageLoad(int packageId)
		{
			deactivePackageLoadInner(packageId);
		}

		/// <summary>
		/// Returns false if the id is not active. The item is the shared cached one, so its
		/// dontDestroyOnLoad and preCreate are overwritten for everyone who holds it.
		/// </summary>
		public bool addPackageLoadAsset(int packageId, LoadAssetType type, string url, string name, object param = null, bool dontDestroyOnLoad = false, bool preCreate = false)
		{
			if (m_loadPackageMap.ContainsKey(packageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[packageId];
				bool isNew = false;
				ILoadAsset item = getAssetItem(type, url, name, null, param, out isNew);
				item.dontDestroyOnLoad = dontDestroyOnLoad;
				item.preCreate = preCreate;
				pkg.addAsset(item);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same as addPackageLoadAsset but for a package object held by the caller, such as an
		/// anonymous one.
		/// </summary>
		protected void addAssetToPackage(ILoadAssetPackage assetPackage, LoadAssetType type, string url, string name, object param = null, bool dontDestroyOnLoad = false, bool preCreate = false)
		{
			bool isNew = false;
			ILoadAsset item = getAssetItem(type, url, name, null, param, out isNew);
			item.dontDestroyOnLoad = dontDestroyOnLoad;
			item.preCreate = preCreate;
			assetPackage.addAsset(item);
		}

		protected void addAssetToFullScreenPackage(ILoadAsset assetItem)
		{
			if (m_loadPackageMap.ContainsKey(FullScreenPackageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[FullScreenPackageId];
				pkg.addAsset(assetItem);
			}
		}

		protected void addAssetToPackage(int packageId, ILoadAsset assetItem)
		{
			if (m_loadPackageMap.ContainsKey(packageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[packageId];
				pkg.addAsset(assetItem);
			}
		}

		protected void addAssetToPackage(ILoadAssetPackage assetPackage, ILoadAsset assetItem)
		{
			assetPackage.addAsset(assetItem);
		}

		/// <summary>
		/// The caller's listener is stored as the package parameter rather than registered on the
		/// package, and the controller callbacks forward events to it. Packages go on the Normal
		/// loader.
		/// </summary>
		public bool startPackageLoad(int packageId, string name, ILoadAssetEventListener listener)
		{
			if (m_loadPackageMap.ContainsKey(packageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[packageId];
				pkg.name = name;
				pkg.addListener(this);
				pkg.setParam(listener);
				addAssetToThread(LoadLevel.Normal, pkg);
				return true;
			}
			return false;
		}
		
		public void PausePackageLoad(int packageId)
		{
			if (m_loadPackageMap.ContainsKey(packageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[packageId];
			}
		}
		
		public void ResumePackageLoad(int packageId)
		{
		}

		/// <summary>
		/// Takes the item off the Background loader and stops it, but leaves it cached in
		/// m_loadAssetMap.
		/// </summary>
		public void cancelBackgroundLoad(LoadAssetType type, string url)
		{
			ILoadAsset item = getExistAssetItem(type, url);
			if (item != null)
			{
				removeAssetFromThread(LoadLevel.Background, item);
				item.stopLoad();
			}
			else if ( DebugInfo.DEBUG)
			{
				DebugInfo.Log("cancelBackgroundLoad:Null");
			}
		}

		/// <summary>
		/// Removes the package from both the Background and Normal loaders, because
		/// startPackageLoad queues on Normal, then recycles its id.
		/// </summary>
		public void cancelBackgroundLoad(int packageId)
		{
			if (m_loadPackageMap.ContainsKey(packageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[packageId];
				removeAssetFromThread(LoadLevel.Background, pkg);
				removeAssetFromThread(LoadLevel.Normal, pkg);
				pkg.stopLoad();
				recycleAssetPackage(pkg);
			}
		}

		/// <summary>
		/// Reuses the oldest pooled package under the new name, or else creates one with id
		/// int.MinValue; the load mode is set in both cases.
		/// </summary>
		public ILoadAssetPackage getAnonymousAssetPackage(string name, LoadAssetPackage.PackageLoadType packLoadType = LoadAssetPackage.PackageLoadType.Abreast)
		{
			ILoadAssetPackage pkg = null;
			if (m_anonymousPackagePool.Count > 0)
			{
				pkg = m_anonymousPackagePool[0];
				m_anonymousPackagePool.RemoveAt(0);
				pkg.name = name;
			}
			else
			{
				pkg = new LoadAssetPackage(int.MinValue, name);
			}
			pkg.packageLoadType = packLoadType;
			return pkg;
		}

		/// <summary>
		/// Empties package 0 in place; it stays mapped and never goes on the free-id list.
		/// </summary>
		public void recycleFullScreenAssetPackage()
		{
			if (m_loadPackageMap.ContainsKey(FullScreenPackageId))
			{
				m_loadPackageMap[FullScreenPackageId].clearAssets();
				m_loadPackageMap[FullScreenPackageId].clearListeners();
				m_loadPackageMap[FullScreenPackageId].reset();
			}
		}

		/// <summary>
		/// The Contains checks stop a package from being pooled, or its id freed, twice, so only
		/// the first recycle resets it and clears its listeners.
		/// </summary>
		public void recycleAssetPackage(ILoadAssetPackage package)
		{
			if (package.id == int.MinValue)
			{
				if (!m_anonymousPackagePool.Contains(package))
				{
					m_anonymousPackagePool.Add(package);
					package.reset();
					package.clearListeners();
				}
			}
			else
			{
				if (!m_freeLoadPackageList.Contains(package.id))
				{
					m_freeLoadPackageList.Add(package.id);
					package.reset();
					package.clearListeners();
				}
			}
		}
		
		/// <summary>
		/// Removes and disposes the cached item; its key stays in m_loadAssetList until
		/// disposeAssets finds it missing from the map and drops it.
		/// </summary>
		public void destroyAsset(LoadAssetType type, string url)
		{
			string key = getPreloadPath(type, url);
			if (m_loadAssetMap.ContainsKey(key))
			{
				ILoadAsset item = m_loadAssetMap[key];
                m_loadAssetMap.Remove(key);
				item.dispose();
				item = null;
			}
		}
		/// <summary>
		/// Loading is switched off first, then the four loaders are emptied in enum order 0 to 3.
		/// </summary>
		public void disposeAssets()
		{
			deactiveLoad();

			int threadCount = 4;
			int i = 0;
			LoadThread loadThread = null;
			LoadLevel loadLevel = LoadLevel.Background;
			for (i = 0; i < threadCount; i++)
			{
				loadLevel = (LoadLevel)i;
				if (m_loadThreadMap.ContainsKey(loadLevel))
				{
					loadThread = m_loadThreadMap[loadLevel];
					loadThread.clear();
				}
			}

			if (m_loadAssetList.Count > 0)
			{
				string key = string.Empty;
				ILoadAsset item = null;
				// Walks backwards so RemoveAt(j) never shifts entries not yet visited. Items
				// marked dontDestroyOnLoad stay cached.
				for (int j = m_loadAssetList.Count - 1; j >= 0; j--)
				{
					key = m_loadAssetList[j];
					if (m_loadAssetMap.ContainsKey(key))
					{
						item = m_loadAssetMap[key];
						if (item == null)
						{
							m_loadAssetMap.Remove(key);
							m_loadAssetList.RemoveAt(j);
						}
						else
						{
							if (!item.dontDestroyOnLoad)
							{
								m_loadAssetMap.Remove(key);
								m_loadAssetList.RemoveAt(j);
								item.dispose();
								item = null;
							}
						}
					}
					else
					{
						m_loadAssetList.RemoveAt(j);
					}
				}
			}

			// Covers ids 0 up to the highest ever issued. Every mapped package is reset, and each
			// one except package 0 has its id made free.
			for (int k = 0; k <= m_packageIdCount; k++)
			{
				ILoadAssetPackage pkg = null;
				if (m_loadPackageMap.ContainsKey(k))
				{
					pkg = m_loadPackageMap[k];
					if (k != LoadApplicationController.FullScreenPackageId)
					{
						if (!m_freeLoadPackageList.Contains(k))
						{
							m_freeLoadPackageList.Add(k);
						}
					}
					pkg.reset();
					pkg.clearListeners();
				}
			}
			// The static key cache is emptied too; keys are rebuilt on demand with the same
			// values.
			m_preloadPathCache.Clear();
		}

		public void addListener(ILoadApplicationControllerEventListener listener)
		{
			if (!m_listeners.Contains(listener))
			{
				m_listeners.Add(listener);
			}
		}

		public void removeListener(ILoadApplicationControllerEventListener listener)
		{
			if (m_listeners.Contains(listener))
			{
				m_listeners.Remove(listener);
			}
		}

		/// <summary>
		/// An existing id reuses its package object after a reset, so a recycled id keeps the same
		/// instance.
		/// </summary>
		protected void activePackageLoadInner(int packageId, string name, bool showUI, LoadAssetPackage.PackageType packType = 0, LoadAssetPackage.PackageLoadType packLoadType = 0)
		{
			ILoadAssetPackage pkg = null;
			if (m_loadPackageMap.ContainsKey(packageId))
			{
				pkg = m_loadPackageMap[packageId];
				pkg.reset();
			}
			else
			{
				pkg = new LoadAssetPackage(packageId, name);
				m_loadPackageMap.Add(packageId, pkg);
			}
			pkg.name = name;
			pkg.packageType = packType;
			pkg.packageLoadType = packLoadType;
			pkg.showUI = showUI;
		}

		/// <summary>
		/// If the package is unfinished, loading stops, and a showUI package also reports
		/// completion with a total of 0.
		/// </summary>
		protected void deactivePackageLoadInner(int packageId)
		{
			if (m_loadPackageMap.ContainsKey(packageId))
			{
				ILoadAssetPackage pkg = m_loadPackageMap[packageId];
				if (!pkg.isComplete)
				{
					pkg.stopLoad();
					if (pkg.showUI)
					{
						notifyListenersOnPackageLoadComplete(pkg.name, 0);
					}
				}
			}
		}

		private void activeLoad()
		{
			if (!m_loading)
			{
				m_loading = true;
				listen();
			}
		}

		/// <summary>
		/// The timer subscription stays while either normal or lazy loading is active and is
		/// dropped only when neither is.
		/// </summary>
		private void deactiveLoad()
		{
			if (m_loading)
			{
				m_loading = false;
				if(!m_lazyLoading)
				{
					unlisten();
				}
			}
		}

		/// <summary>
		/// Skipped when the saved copy is already current or the same file and extension are
		/// already queued. For example, file "map", extension "dat", version 3 downloads
		/// "map_v3.dat" and saves it as "map.dat". This only queues the file; activeLazyLoad starts
		/// the downloads.
		/// </summary>
		public void addLazyLoad(string file, string extension, int version, int type)
		{
			if (compareLazyLoadVersion(file, extension, version))
			{
				return;
			}
			if (m_lazyLoadAssets.Count > 0)
			{
				for (int i = m_lazyLoadAssets.Count, j = 0; j < i; j++)
				{
					if (m_lazyLoadAssets[j].file.Equals(file) && m_lazyLoadAssets[j].extension.Equals(extension))
					{
						return;
					}
				}
			}
			LazyLoadVO vo = new LazyLoadVO();
			vo.file = file;
			vo.extension = extension;
			vo.version = version;
			vo.downloadFile = string.Format("{0}_v{1}.{2}", file, version, extension);
			vo.saveFile = string.Format("{0}.{1}", file, extension);
			m_lazyLoadAssets.Add(vo);
		}

		/// <summary>
		/// True only when persistentDataPath holds both file.extension and file.version, and the
		/// latter parses to an integer at least the requested version. A stored "2" against version
		/// 3 returns false, so the file is queued.
		/// </summary>
		protected bool compareLazyLoadVersion(string file, string extension, int version)
		{
			string newFile = PathUtils.combine(Application.persistentDataPath, StringUtils.combine(file, new object[]{".", extension}));
			if (!File.Exists(newFile))
			{
				return false;
			}
			string appFile = PathUtils.combine(Application.persistentDataPath, StringUtils.combine(file, new object[]{".version"}));
			if (!File.Exists(appFile))
			{
				return false;
			}
			string value = File.ReadAllText(appFile);
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			int appVersion = 0;
			if (!int.TryParse(value, out appVersion))
			{
				return false;
			}
			if (appVersion < version)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Starts only when the queue is not empty.
		/// </summary>
		public void activeLazyLoad()
		{
			if (!m_lazyLoading)
			{
				if (m_lazyLoadAssets.Count > 0)
				{
					m_lazyLoading = true;
					listen();
				}
			}
		}

		public void deactiveLazyLoad()
		{
			if (m_lazyLoading)
			{
				m_lazyLoading = false;
				if (!m_loading)
				{
					unlisten();
				}
			}
		}

		/// <summary>
		/// Runs every loader whose loadAvailable is true, in the order Background, Normal,
		/// FullScreen, Level; when none is available, loading is switched off.
		/// </summary>
		private void loadInner(float deltaTime)
		{
			if (!m_loading)
			{
				return;
			}
			bool hadLoading = false;
			int threadCount = 4;
			int i = 0;
			LoadThread loadThread = null;
			LoadLevel loadLevel = LoadLevel.Background;
			for (i = 0; i < threadCount; i++)
			{
				loadLevel = (LoadLevel)i;
				if (m_loadThreadMap.TryGetValue(loadLevel, out loadThread))
				{
					if (loadThread.loadAvailable)
					{
						hadLoading = true;
						loadThread.run(deltaTime);
					}
				}
			}
			if (!hadLoading)
			{
				deactiveLoad();
			}
		}

		/// <summary>
		/// Handles one download at a time. After each completion, the wait counts down by deltaTime
		/// before the next file is taken from the front. With nothing queued and nothing in flight,
		/// lazy loading switches off.
		/// </summary>
		protected void lazyLoadInner(float deltaTime)
		{
			if (!m_lazyLoading)
			{
				return;
			}
			if (m_currentLazyLoadAsset == null)
			{
				if (m_lazyLoadAssets.Count > 0)
				{
					if (m_lazyLoadIntervalCount > 0.0f)
					{
						m_lazyLoadIntervalCount -= deltaTime;
						return;
					}
					m_currentLazyLoadAsset = m_lazyLoadAssets[0];
					m_lazyLoadAssets.RemoveAt(0);
					updater.GetInstance().LazyLoadFile(m_currentLazyLoadAsset, onLazyLoadComplete);
				}
				else
				{
					deactiveLazyLoad();
				}
			}
		}

		/// <summary>
		/// Ignores callbacks for anything but the current download; clearing it lets the next tick
		/// start the wait.
		/// </summary>
		protected void onLazyLoadComplete(LazyLoadVO vo)
		{
			if (m_currentLazyLoadAsset == vo)
			{
				m_currentLazyLoadAsset = null;
				m_lazyLoadIntervalCount = lazyLoadInterval;
			}
		}

		private void notifyListenersOnFullScreenLoadPrepare(string name)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onFullScreenLoadPrepare(name);
				}
			}
		}

		private void notifyListenersOnFullScreenLoadStart(string name)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onFullScreenLoadStart(name);
				}
			}
		}

		private void notifyListenersOnFullScreenLoadProgress(string name, string assetName, float progress, float assetProgress, int loaded, int loadTotal)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onFullScrennLoadProgress(name, assetName, progress, assetProgress, loaded, loadTotal);
				}
			}
		}

		private void notifyListenersOnFullScreenLoadComplete(int loadTotal)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onFullScreenLoadComplete(loadTotal);
				}
			}
		}

		private void notifyListenersOnPackageLoadStart(string name)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onPackageLoadStart(name);
				}
			}
		}

		private void notifyListenersOnPackageLoadProgress(string name, float progress, int loaded, int loadTotal)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onPackageLoadProgress(name, progress, loaded, loadTotal);
				}
			}
		}

		private void notifyListenersOnPackageLoadComplete(string name, int loadTotal)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onPackageLoadComplete(name, loadTotal);
				}
			}
		}

		private void notifyListenersOnLevelLoadComplete(bool part)
		{
			if (m_listeners.Count > 0)
			{
				for (int i = 0; i < m_listeners.Count; i++)
				{
					m_listeners[i].onLevelLoadComplete(part);
				}
			}
		}

		/// <summary>
		/// Files whose name starts with "Scene" or "Part" get common string 473, and names whose
		/// first "PF" begins three characters from the end get 474. Anything else is labelled by
		/// PathUtils.getFile.
		/// </summary>
		public string getLoadLabelByAsset(string name)
		{
			string ret = PathUtils.getFileName(name);
			if (ret.IndexOf("Scene") == 0 || ret.IndexOf("Part") == 0)
			{
				return LanguageConfig.instance.getCommonString(473);
			}
			if (ret.IndexOf("PF") == (ret.Length-1-2))
			{
				return LanguageConfig.instance.getCommonString(474);
			}
			ret = PathUtils.getFile(name);
			return ret;
		}

		public string getLoadDetailsLabelByAsset(string name)
		{
			string ret = PathUtils.getFile(name);
			return ret;
		}

		/// <summary>
		/// Only package events matter here, and anonymous packages are ignored. Package 0 maps to
		/// full-screen notices; other packages notify listeners when showUI is set and are
		/// forwarded to the listener stored by startPackageLoad.
		/// </summary>
		public void onLoadAssetStart(ILoadAsset asset)
		{
			ILoadAssetPackage pkg = asset as ILoadAssetPackage;
			if (pkg != null)
			{
				if (pkg.id == int.MinValue)
				{
					return;
				}
				if (pkg.id == FullScreenPackageId)
				{
					notifyListenersOnFullScreenLoadStart(getLoadLabelByAsset(pkg.name));
				}
				else
				{
					if (pkg.showUI)
					{
						notifyListenersOnPackageLoadStart(getLoadLabelByAsset(pkg.name));
					}
					ILoadAssetEventListener pkgListener = pkg.getParam() as ILoadAssetEventListener;
					if (pkgListener != null)
					{
						pkgListener.onLoadAssetStart(asset);
					}
				}
			}
		}

		/// <summary>
		/// Full-screen progress also carries the current asset's label and progress, plus the
		/// loaded and total counts.
		/// </summary>
		public void onLoadAssetProgress(ILoadAsset asset, float progress)
		{
			ILoadAssetPackage pkg = asset as ILoadAssetPackage;
			if (pkg != null)
			{
				if (pkg.id == int.MinValue)
				{
					return;
				}
				if (pkg.id == FullScreenPackageId)
				{
					notifyListenersOnFullScreenLoadProgress(getLoadLabelByAsset(pkg.name), getLoadDetailsLabelByAsset(pkg.assetName), progress, pkg.assetProgress, pkg.assetLoaded, pkg.assetTotal);
				}
				else
				{
					if (pkg.showUI)
					{
						notifyListenersOnPackageLoadProgress(getLoadLabelByAsset(pkg.name), progress, pkg.assetLoaded, pkg.assetTotal);
					}
					ILoadAssetEventListener pkgListener = pkg.getParam() as ILoadAssetEventListener;
					if (pkgListener != null)
					{
						pkgListener.onLoadAssetProgress(asset, progress);
					}
				}
			}
		}

		public void onLoadAssetError(ILoadAsset asset)
		{
		}

		/// <summary>
		/// The controller unsubscribes first for every asset. Package 0 then reports its total,
		/// followed by a level or level-part completion according to its package type.
		/// </summary>
		public void onLoadAssetComplete(ILoadAsset asset)
		{
			asset.removeListener(this);
			ILoadAssetPackage pkg = asset as ILoadAssetPackage;
			if (pkg != null)
			{
				if (pkg.id == int.MinValue)
				{
					return;
				}
				if (pkg.id == FullScreenPackageId)
				{
					notifyListenersOnFullScreenLoadComplete(pkg.assetTotal);
					if (pkg.packageType == LoadAssetPackage.PackageType.Level)
					{
						notifyListenersOnLevelLoadComplete(false);
					}
					else if (pkg.packageType == LoadAssetPackage.PackageType.LevelPart)
					{
						notifyListenersOnLevelLoadComplete(true);
					}
				}
				else
				{
					if (pkg.showUI)
					{
						notifyListenersOnPackageLoadComplete(getLoadLabelByAsset(pkg.name), pkg.assetTotal);
					}
					ILoadAssetEventListener pkgListener = pkg.getParam() as ILoadAssetEventListener;
					if (pkgListener != null)
					{
						pkgListener.onLoadAssetComplete(asset);
					}
				}
			}
		}

		/// <summary>
		/// m_listening ensures the controller is added to the global timer at most once.
		/// </summary>
		protected void listen()
		{
			if (m_listening)
			{
				return;
			}
			m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}

		protected void unlisten()
		{
			if (!m_listening)
			{
				return;
			}
			m_listening = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		/// <summary>
		/// Each tick drives queued loading and then lazy downloads with the same deltaTime.
		/// </summary>
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			loadInner(param.deltaTime);
			lazyLoadInner(param.deltaTime);
			return false;
		}

		/// <summary>
		/// Static per-type map from path to key, shared by all instances and cleared by
		/// disposeAssets.
		/// </summary>
		private static Dictionary<LoadAssetType, Dictionary<string, string>> m_preloadPathCache = new Dictionary<LoadAssetType, Dictionary<string, string>>();
		/// <summary>
		/// Builds "&lt;type int&gt;+&lt;path&gt;" once per type and path, so Texture (12) with
		/// "ui/bg" gives "12+ui/bg"; later calls return the cached string.
		/// </summary>
		public static string getPreloadPath(LoadAssetType type, string path)
		{
			string ret = string.Empty;
			if (m_preloadPathCache.ContainsKey(type))
			{
				if(m_preloadPathCache[type].TryGetValue(path, out ret))
				{
					return ret;
				}
			}
			else
			{
				m_preloadPathCache.Add(type, new Dictionary<string, string>());
			}
			ret = string.Format("{0}{1}{2}", (int)type, CUSTOM_TYPE_MARK, path);
			m_preloadPathCache[type].Add(path, ret);
			return ret;
		}
	}
}
