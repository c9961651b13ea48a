/*
 * Loads one Unity asset named by a URL. loadInner asks the updater singleton whether the asset is
 * an asset bundle, a local Resources asset or a pack to fetch over HTTP, then starts the matching
 * load; loadNowInner does the same synchronously for bundles and Resources. updateStateInner polls
 * the ResourceRequest, WWW or HTTP downloader in that order and sets CompleteWait when the active
 * one is done. Callers read the result through getAssetData, which turns the loaded object into
 * usable data with parseAssetData and may cache it, or through getPrefab, which returns the raw
 * object.
 */
using System;
using System.IO;
using UnityEngine;

namespace CyviDor
{
	public partial class LoadAssetItem : LoadAsset, ILoadAssetItem
	{
		
		private LoadApplicationController.LoadAssetType  m_type;

		private ResourceRequest m_request;

		private WWW m_www;

		public BaseHttpDownloader m_httpDown;


		//名称
		private string m_url = string.Empty;
		private string m_origin_url = string.Empty;
		protected string m_sFileName = string.Empty;
		//资源
		private UnityEngine.Object m_assetSrc;
		
		private AssetBundle m_bundleAsset;
		
		private System.Object m_data;

		private updater m_updater;
		
		private UnityEngine.Object m_ab;

		private GameObject m_go;

		private bool m_bZipData = false;
		private int nUnzipIndex;


		public LoadAssetItem(string name):base(name)
		{

		}

		/// <summary>
		/// m_sFileName, derived through PathUtils, is the entry name passed to AssetBundle.Load and
		/// the key for the bundle lookups in loadInner.
		/// </summary>
		public void setAsset(LoadApplicationController.LoadAssetType type, string url)
		{
			m_type = type;
			m_url = url;
			m_origin_url = PathUtils.getFile(url);
			m_sFileName = PathUtils.getFileName(m_origin_url);
		}

		/// <summary>
		/// 获取url
		/// </summary>
		public string url
		{
			get{return m_url;}
		}

		/// <summary>
		/// 获取资源类型
		/// </summary>
		public LoadApplicationController.LoadAssetType assetType
		{
			get{return m_type;}
		}
		/// <summary>
		/// 获得内类资源的类型
		/// </summary>
		public System.Type getAssetType()
		{
			if(m_type == LoadApplicationController.LoadAssetType.Font)
			{
				return typeof(Font);
			}

			if(m_type == LoadApplicationController.LoadAssetType.Audio)
			{
				return typeof (AudioClip);
			}

			if(m_type == LoadApplicationController.LoadAssetType.Animation)
			{
				return typeof (AnimationClip);
			}

			if(m_type == LoadApplicationController.LoadAssetType.Material)
			{
				return typeof (Material);
			}

			if(m_type == LoadApplicationController.LoadAssetType.Texture)
			{
				return typeof (Texture);
			}
			return typeof(GameObject);
		}
		/// <summary>
		/// 获取资源 数据
		/// </summary>
		/// <param name="clone">是否复制一份</param>
		public System.Object getAssetData(bool clone = false)
		{
			// Without clone, the result is parsed once from the first non-null source (bundle,
			// direct object, Resources request, m_ab) and cached in m_data. With clone, each call
			// parses again, except that with preCreate the cached object is handed out once and
			// the cache emptied. Because parseAssetData instantiates GameObjects, each clone call
			// on a prefab makes a new instance.
			if(!clone)
			{
				if(m_data == null)
				{
					if(m_bundleAsset != null)
					{
						if(m_bundleAsset is AssetBundle)
						{

							m_data = parseAssetData(m_bundleAsset.Load(m_sFileName, getAssetType()));
						}
						else
						{
							m_data = parseAssetData(m_bundleAsset);
						}

					}
					else if(m_assetSrc != null)
					{
						m_data = parseAssetData(m_assetSrc);
					}
					else if(m_request != null)
					{
						// While the request has no asset yet, m_data stays null and a later call
						// tries again.
						if(m_request.asset)
						{
							m_data = parseAssetData(m_request.asset);
						}
					}
					else if(m_ab != null)
					{
						m_data = parseAssetData(m_ab);
					}

					if(dontDestroyOnLoad)
					{
						UnityEngine.Object.DontDestroyOnLoad(m_data as UnityEngine.Object);
					}
					
				}
				
				return m_data;
			}
			else
			{
				if(preCreate)
				{
					if(m_data != null)
					{
						System.Object o = m_data;
						m_data = null;
						return o;
					}
				}

				if(m_bundleAsset != null)
				{
					if(m_bundleAsset is AssetBundle)
					{
					
						return  parseAssetData(m_bundleAsset.Load(m_sFileName, getAssetType()));
					}
					else
					{
						return  parseAssetData(m_bundleAsset);
					}
				}
				else if(m_assetSrc != null)
				{
					return parseAssetData(m_assetSrc);
				}
				else if(m_request != null)
				{
					if(m_request.asset)
					{
						return parseAssetData(m_request.asset);
					}
				}
				else if(m_ab != null)
				{
					return parseAssetData(m_ab);
				}
				return null;
			}
		
		}

		public T getAssetData<T>(bool clone = false)
		{
			System.Object o = getAssetData(clone);
			if(o != null)
			{
				return (T)o;
			}
			return default(T);
		}
		/// <summary>
		/// 获取预设,只是用了我们自己的工具打包时，才可用此属性
		/// </summary>
		public System.Object getPrefab()
		{
			// Unlike getAssetData, this returns the source object without parsing or instantiating
			// it; a bundle that has no mainAsset gives its named entry of the mapped type, and
			// otherwise gives the bundle itself.
			if(hasError)
			{
				return null;
			}

			if(m_bundleAsset != null)
			{
				if(null == m_bundleAsset.mainAsset){
					return m_bundleAsset.Load(m_sFileName, getAssetType());
				}else{
					return m_bundleAsset;
				}

			}
			else if(m_assetSrc != null)
			{
				return m_assetSrc;
			}
			else if(m_request != null)
			{
				if(m_request.asset)
				{
					return m_request.asset;
				}
			}
			else if(m_ab != null)
			{
				return m_ab;
			}
			return null;
		}

		/// <summary>
		/// 获取预设
		/// </summary>
		public T getPrefab<T>() 
		{

			if(hasError)
			{
				return default(T);
			}

			System.Object o = getPrefab();
			if(o !=  null)
			{
				// An explicit cast of an object to a mismatched T throws InvalidCastException,
				// which becomes default(T) here.
				try
				{
					return (T)o;
				}
				catch(InvalidCastException)
				{
					return default(T);
				}
			}
			return default(T);
		}

		public override void reset ()
		{
			// Also drops every loaded reference, so a later load starts with nothing held.
			base.reset ();
			disposeAsset();
		}

		/// <summary>
		/// Loads the named entry of the given bundle into m_ab. A null bundle or a missing entry
		/// sets the error flag, and the state becomes CompleteWait in every case.
		/// </summary>
		public void SetAssetBundle(AssetBundle ab)
		{
			if(null == ab){
				setError();
			}else{
				m_ab = ab.Load(m_sFileName, getAssetType());

				if(m_ab == null ){
					setError();
				}
			}
			setStateCompleteWait();
		}

		protected override void loadInner ()
		{
			base.loadInner ();

			if(null == m_updater){
				m_updater = updater.GetInstance();
			}

			// Without an updater the asset is treated as a local resource, the only branch here
			// that does not call m_updater.
			updater.ResourceType resType = updater.ResourceType.Resource_LocalResource;
			if(null != m_updater){
				resType = m_updater.isAssetbundle(m_sFileName, m_url);
			}

			switch(resType)
			{
				case updater.ResourceType.Resource_AssetBundle:
					//取包，如果没有，就下载，如果有，就取出来执行
					m_bundleAsset = ApplicationControllerCenter.getInstance().loadApplicationController().GetAssetBundle(m_sFileName);
					// A bundle already held by the load controller finishes without a download;
					// otherwise the updater is asked to load it for this item and the state stays
					// Loading.
					if(null != m_bundleAsset)
					{
						setStateCompleteWait();
						if(dontDestroyOnLoad)
						{
							UnityEngine.Object.DontDestroyOnLoad(m_bundleAsset);
						}
						if(preCreate)
						{
							preCreateData();
						}
					}else{
						setStateLoading();
						m_updater.LoadAssetBundle(m_sFileName, this);//下载，等下载完成，通知回来
					}
				break;
				case updater.ResourceType.Resource_LocalResource:
					// A request already in flight or a flagged error is not restarted.
					if (m_request == null && !hasError)
					{
						if (string.IsNullOrEmpty(m_url))
						{
							//资源错误
							setError();
						}
						else
						{
							setStateLoading();
							string databasePath = PathUtils.combine(Application.persistentDataPath, m_url);
							// Resources loads only what is built into the game, so with a copy under
							// persistentDataPath the asset is loaded by its resource path too.
							if (File.Exists(databasePath))
							{
								m_request = Resources.LoadAsync(m_url);
							}

							else
							{
								m_request = Resources.LoadAsync(m_url);
							}

						}
					}
				break;
				case updater.ResourceType.Resource_ResourcePack:
					//在下载
					m_updater.httpDownloadAsset(url,this);
					setStateLoading();
				break;
			}
			
		}

		/// <summary>
		/// On a hit it rewrites m_url to the bundle path and keeps the old value in m_origin_url;
		/// for example, "ui/main" becomes "Assets/ui/main.kassetbundle".
		/// </summary>
		private bool HaveAssetBundle(){
			string assetBundlePath = string.Format("Assets/{0}.kassetbundle",m_url);
			string databasePath = PathUtils.combine(Application.persistentDataPath, assetBundlePath);
			if (File.Exists(databasePath))
			{
				m_origin_url = m_url;
				m_url = assetBundlePath;
				return true;
			}
			return false;
		}

		private bool IsAssetbundle(){
			if(m_url.Contains(".kassetbundle")){
				return true;
			}
			return false;
		}

		private bool IsSceneAssetbundle(){
			if(m_url.Contains(".unity")){
				return true;
			}
			return false;
		}

		protected override void loadNowInner ()
		{
			base.loadNowInner ();

			if(null == m_updater){
				m_updater = updater.GetInstance();
			}

			if (string.IsNullOrEmpty(m_url))
			{
				setError();
				return;
			}
			updater.ResourceType resType = updater.ResourceType.Resource_LocalResource;
			if(null != m_updater){
				resType = m_updater.isAssetbundle(m_sFileName, m_url);
			}
			// A ResourcePack type has no case here, so loadNow marks the item Complete with no
			// data loaded.
			switch(resType)
			{
				case updater.ResourceType.Resource_AssetBundle:
					// Looks up the held bundle by m_origin_url and falls back to a synchronous
					// load through the updater. If both return null no error is flagged, loadNow
					// still marks the item Complete, and getAssetData then returns null.
					m_bundleAsset = ApplicationControllerCenter.getInstance().loadApplicationController().GetAssetBundle(m_origin_url);
					if(null == m_bundleAsset){
						m_bundleAsset = m_updater.SyncLoadAssetBundle(m_sFileName, this);
					}

					if(null != m_bundleAsset){
						setStateCompleteWait();
						if(dontDestroyOnLoad)
						{
							UnityEngine.Object.DontDestroyOnLoad(m_bundleAsset);
						}
						if(preCreate)
						{
							preCreateData();
						}
					}
				break;
				case updater.ResourceType.Resource_LocalResource:
					// As in loadInner: a copy under persistentDataPath is loaded by its resource path.
					string databasePath = PathUtils.combine(Application.persistentDataPath, m_url);
					if (File.Exists(databasePath))
					{
						m_assetSrc = Resources.Load(m_url);
					}
					else
 					{
						m_assetSrc = Resources.Load(m_url);
					}
					// A missing resource only logs a warning; the error flag is not set.
					if(m_assetSrc == null)
					{
						Debug.LogWarning(StringUtils.combine("res ", new object[]{m_url, " load failed"}));
					}
					if(dontDestroyOnLoad)
					{
						UnityEngine.Object.DontDestroyOnLoad(m_assetSrc);
					}
					if(preCreate)
					{
						preCreateData();
					}
				break;
				
			}
		}

		/// <summary>
		/// 更新下载状态
		/// </summary>
		protected override void updateStateInner (float deltaTime)
		{
			base.updateStateInner (deltaTime);

			if(m_request != null)
			{
				updateProgress(m_request.progress);
				if(m_request.isDone)
				{
					if(m_request.asset == null)
					{
						Debug.LogWarning(StringUtils.combine("res ", new object[]{m_url, " load failed"}));
					}
					if(dontDestroyOnLoad)
					{
						UnityEngine.Object.DontDestroyOnLoad(m_request.asset);
					}
					if(preCreate)
					{
						preCreateData();
					}
					setStateCompleteWait();
				}
			}
			else if(m_www != null)
			{
				updateProgress(m_www.progress * 100);
				// WWW completion is decided by the updater's IsDownloadOver, not by this WWW
				// object's own state.
				if( updater.GetInstance().IsDownloadOver() )
				{
					setStateCompleteWait();
				}

			}
			else if(m_httpDown != null)
			{
				// fPrecent is a percentage, so 50 becomes a progress of 0.5.
				updateProgress(m_httpDown.fPrecent * 0.01f);
				//解压
				if (m_httpDown.fPrecent == 100)
				{
					if (!m_bZipData)
					{
						m_bZipData = true;
						nUnzipIndex = 0;
					}
					// Once the download reaches 100, nUnzipIndex steps 1, 2, ... 79, 0 and
					// repeats, one step per update.
					nUnzipIndex = ((nUnzipIndex + 1) % 80);
				}
				// Any positive download state counts as finished, whether the download succeeded
				// or not.
				if (m_httpDown.m_nDownloadState > 0)
				{
					
					setStateCompleteWait();
				}
			}


			if(m_ab != null)
			{
				if(dontDestroyOnLoad)
				{
					UnityEngine.Object.DontDestroyOnLoad(m_ab);
				}
				if(preCreate)
				{
					preCreateData();
				}
				setStateCompleteWait();
			}

		}

		/// <summary>
		/// Fills the m_data cache ahead of time; with preCreate the first getAssetData(true) then
		/// hands this object out instead of parsing again.
		/// </summary>
		protected void preCreateData()
		{
			m_data = getAssetData(false);
		}
		
		protected override void stopLoadInner ()
		{
			base.stopLoadInner ();
		}

		/// <summary>
		/// Only releases references; nothing is unloaded or destroyed here.
		/// </summary>
		protected void disposeAsset()
		{
			if(m_request != null)
			{
				m_request = null;
			}
			
			if(m_assetSrc != null)
			{
				m_assetSrc = null;
			}
			
			if(m_bundleAsset != null)
			{
				m_bundleAsset = null;
			}

			m_www = null;

			m_data = null;

			m_httpDown = null;
			m_bZipData = false;

			m_ab = null;
		}

		protected override void onDispose ()
		{
			base.onDispose ();

			disposeAsset();
		}

		/// <summary>
		/// Write-only; once set, updateStateInner polls it when no Resources request is active.
		/// </summary>
		public WWW www{
			set{
				m_www = value;
			}
		}

		public void Pause(){
			if(m_httpDown != null)
				m_httpDown.Pause();
		}

		public void Resume(){
			if(m_httpDown != null)
				m_httpDown.Resume();
		}

		/// <summary>
		/// Turns a loaded asset into the data callers get: an atlas or font type gives the UIAtlas/UIFont
		/// on the loaded object, a GameObject type gives a new instance of the prefab, every other type
		/// the asset itself.
		/// </summary>
		protected System.Object parseAssetData(UnityEngine.Object asset)
		{
			if(asset == null)
			{
				return null;
			}
			GameObject go = asset as GameObject;
			if(m_type == LoadApplicationController.LoadAssetType.Atlas)
			{
				// For Atlas and UIFont a GameObject yields its component (null if missing), and
				// any other object is cast directly (null if it is another type).
				return go != null ? go.GetComponent<UIAtlas>() : asset as UIAtlas;
			}
			if(m_type == LoadApplicationController.LoadAssetType.UIFont)
			{
				return go != null ? go.GetComponent<UIFont>() : asset as UIFont;
			}
			if(go != null)
			{
				// Each call makes a new scene object, so every uncached or cloning read of a
				// prefab adds one.
				return UnityEngine.Object.Instantiate(go);
			}
			return asset;
		}
		
		
	}
}
