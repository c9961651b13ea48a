/*
 * Keeps the game's local files in step with a remote version list, and loads asset bundles,
 * scenes, server lists and remote images for the rest of the game. The version flow runs
 * StartDownload, then downloadVersionMd5 and WaitForRequest, then handleVersionXmlDownload and
 * analysisLocalVersion. These build m_pNewVer (the server's file entries) and m_pOldVer (the files
 * on disk). checkUpdateGame and checkUpdateResources then choose between installing a new
 * application package and fetching changed files. Files are fetched one at a time, through one
 * shared HTTP downloader or through WWW coroutines; each success copies the server entry into
 * m_pOldVer and rewrites VersionMD5.xml under persistentDataPath/Assets. m_dicRes, built by
 * InitResourceDic from config tables, maps resource names to bundle names for the bundle and scene
 * loaders, and results go out as PureMVC notifications such as GAME_UPDATE_FINISH.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using System.IO;
using System;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Tar;
using System.Linq;

using System.Xml;

using System.Security;
using System.Xml.XPath;
using System.Text;
using PureMVC.Patterns;
using LitJson;


namespace CyviDor
{
    /// <summary>
    /// A MonoBehaviour used as a singleton. Awake stores the instance for GetInstance and keeps it
    /// alive across scene loads, and the class also listens to UI button wrappers for the update
    /// and mobile-download prompts.
    /// </summary>
    public class updater : MonoBehaviour, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Sets up the stored instance and every collection before any other member is used.
        /// GetInstance returns null until this has run, and a second instance would overwrite the
        /// stored one.
        /// </summary>
        void Awake()
        {
            m_updater = this;
            DontDestroyOnLoad(this);
            m_new_version_xml_data = null;
            m_async = new Dictionary<WWW, LoadAssetLevelItem>();

            m_bUpdateFinish = false;
            m_progress_pos = new Rect(10, 300, 500, 100);

            m_total_need_down = 0;
            m_totalDownSize = 0;
            m_total_success_down = 0;
            m_next_download_index = 0;
            // -1 means no unzip or check pass is running. The unzip coroutines count up from 0 and
            // put it back to -1 when they finish.
            m_nUnzipIndex = -1;
            
            m_index = null;
            m_need_download_url = new List<DownloadResourceInfo>();
            m_downloaded_url = new List<string>();

            m_lDownFilesInResourcePack = new List<VersionConfigData>();
            m_bResourcePackDownBefore = false;
            // None until UpdateResources or downloadResourcePack picks a batch kind;
            // startDownloadAssetbundlesByHttp resets it when the batch ends.
            m_nResourcePackDownloading = ResourcePack.ResourcePack_None;

            m_pLoadedAssetbundle = new Dictionary<string, string>();

            m_bAskUpdate = false;
            m_bForceUpdate = false;
            progress = string.Empty;
            m_download_over = false;

            m_labelStyle = new GUIStyle();
            m_labelStyle.fontSize = 24;
            m_labelStyle.normal.textColor = new Color(255f, 255f, 255f);
            m_labelStyle.alignment = TextAnchor.UpperCenter;

            m_networkStyle = new GUIStyle();
            m_networkStyle.fontSize = 40;
            m_networkStyle.normal.textColor = new Color(255f, 255f, 255f);
            m_networkStyle.alignment = TextAnchor.UpperCenter;

            m_hAssetInResourcePack = new HashSet<string>();

            // Creates persistentDataPath/Assets up front, because version saves, downloads and
            // unzips all write beneath it.
            string assetpath = PathUtils.combine(Application.persistentDataPath, "Assets");
            if (!Directory.Exists(assetpath))
            {
                Directory.CreateDirectory(assetpath);
            }
        }

        public void SetGameIndex(GameIndex id)
        {
            m_index = id;
        }

        /// <summary>
        /// True once no resource-pack files are waiting. checkUpdateResources fills the list and
        /// the end of a resource-pack batch clears it.
        /// </summary>
        public bool ResourcePackDownloaded
        {
            get
            {
                return m_lDownFilesInResourcePack.Count == 0;
            }
        }

        public List<VersionConfigData> ResourcePackNeedDownloaded
        {
            get
            {
                return m_lDownFilesInResourcePack;
            }
        }

        /// <summary>
        /// Category codes read from the type attribute of loc nodes in the image MD5 list. Each
        /// code sends the image path to a different mediator's list.
        /// </summary>
        public const int DYNAMIC_IMAGE_TYPE_LOADING = 1;
        public const int DYNAMIC_IMAGE_TYPE_POP = 2;
        public const int DYNAMIC_IMAGE_TYPE_UPDATE = 3;
        public GUISkin skin;
        Rect m_progress_pos;
        WWW m_www;
        /// <summary>
        /// Set in Awake and returned by GetInstance.
        /// </summary>
        static updater m_updater;

        public static updater GetInstance()
        {
            
            return m_updater;
        }


        /// <summary>
        /// WaitForRequest tells version responses apart by checking that the response URL contains
        /// this value, so the value must not change while a version request is in flight.
        /// </summary>
        private string m_version_url = "http://203.0.113.10//VersionMD5.xml";

        private string m_url_base = "http://203.0.113.10";
        private string m_imageMD5URL = "http://203.0.113.10//ImageMD5.xml";


        /// <summary>
        /// Prefix that getAssetBundlePath puts in front of local paths so WWW reads them from disk.
        /// </summary>
        public static readonly string m_platform_path_base =
    "file://";


        /// <summary>
        /// XmlConfigFile is matched with Contains against the destination path in
        /// WaitLoadAssetByHttp to raise XMLCONFIG_DOWNLOAD_END.
        /// </summary>
        public static string GamePackFile = "gamePack.kpz";
        public static string ResourcePackFile = "resourcePack.kpz";
        public static string XmlConfigFile = "xmlconfig.zip";

        string m_load_scene_name = "LoadScene";


        string progress;

        /// <summary>
        /// Path of the file being fetched, relative to persistentDataPath with a leading slash
        /// (from getFilePathFromUrl). Progress queries report it, and loadasset looks up version
        /// entries by it.
        /// </summary>
        private string m_filename;

        /// <summary>
        /// Count and byte total of files queued by checkUpdateResources and
        /// checkUpdateResourcesLocalNewStrategy; these add to the totals rather than reset them.
        /// </summary>
        private int m_total_need_down;
        private long m_totalDownSize;
        private int m_total_success_down;

        /// <summary>
        /// Position in m_need_download_url. The WWW chain holds the index one past the file it has
        /// started, while the HTTP chain holds the index of the file in progress.
        /// </summary>
        private int m_next_download_index;

        private int m_nUnzipIndex;

        /// <summary>
        /// Queue of url and md5 pairs for the current batch, filled by checkUpdateResources,
        /// downloadResourcePack or the new-game download.
        /// </summary>
        List<DownloadResourceInfo> m_need_download_url;

        /// <summary>
        /// URLs finished in the current batch. loadasset compares its count with the queue length
        /// to know the batch is complete.
        /// </summary>
        private List<string> m_downloaded_url;

        /// <summary>
        /// Server file entries keyed by relative path, parsed from the downloaded version XML.
        /// </summary>
        Dictionary<string, BaseConfigData> m_pNewVer;
        /// <summary>
        /// What is on disk, keyed like m_pNewVer. analysisLocalVersion builds it, each finished
        /// download updates it, and saveLocalVersion writes it out.
        /// </summary>
        Dictionary<string, BaseConfigData> m_pOldVer;
        /// <summary>
        /// Files whose library CheckDllDownload has already run, so a repeated download does not
        /// run it again.
        /// </summary>
        private Dictionary<string, string> m_pLoadedAssetbundle;

        /// <summary>
        /// Maps resource names, aliases and bundle names to bundle names, with every bundle also
        /// mapped to itself. Null until InitResourceDic.
        /// </summary>
        protected Dictionary<string, string> m_dicRes;
        /// <summary>
        /// Bundles whose resource row does not have nGamePack equal to 1, used by
        /// isInResourcePack(string).
        /// </summary>
        protected HashSet<string> m_hAssetInResourcePack;

        /// <summary>
        /// Every bundle name InitResourceDic found, used by HasAssetBundle, isAssetbundle and
        /// checkAssetbundles.
        /// </summary>
        HashSet<string> m_lAssetbundles;
        /// <summary>
        /// Set when nothing is left to fetch or a batch ends. Update turns the first true into
        /// GAME_UPDATE_FINISH.
        /// </summary>
        bool m_download_over;


        /// <summary>
        /// The raw server version XML; hasVersionMD5Data tests it for null.
        /// </summary>
        private string m_new_version_xml_data;

        /// <summary>
        /// Text of the saved VersionMD5.xml, or empty when no such file exists.
        /// </summary>
        private string m_persistentVersionXml;

        /// <summary>
        /// Text of the VersionMD5 config that ships inside the build's Resources.
        /// </summary>
        private string m_ownVersionXml;

        /// <summary>
        /// Set when the shipped version list replaced the saved one, which also clears the
        /// persistent assets and the image cache.
        /// </summary>
        private bool m_bNewInstalled;

        GameIndex m_index;
        /// <summary>
        /// Scene loads in progress, so Update can forward each WWW's progress to its
        /// LoadAssetLevelItem every frame.
        /// </summary>
        Dictionary<WWW, LoadAssetLevelItem> m_async;

        /// <summary>
        /// The running build's version, parsed from GameCommonInfo.GAME_VERSION and compared with
        /// the server's mainVersion values.
        /// </summary>
        float m_fLocalVersion;
        /// <summary>
        /// Package URL chosen by checkUpdateGame and used by every new-game download path.
        /// </summary>
        private string m_sUpdateGameUrl;

        private string m_sGameApk;

        /// <summary>
        /// Raised by checkUpdateGame; cleared by the update buttons or when the package is already
        /// on disk.
        /// </summary>
        private bool m_bAskUpdate;

        /// <summary>
        /// When set, cancelling the update prompt quits the application instead of going on to the
        /// resource check.
        /// </summary>
        private bool m_bForceUpdate;

        /// <summary>
        /// Cleared by both the downloadOk and downloadCancel buttons.
        /// </summary>
        private bool m_bAskMobileDownLoad = true;

        private GUIStyle m_labelStyle;
        private GUIStyle m_networkStyle;

        /// <summary>
        /// Update entries from the version XML, sorted with VersionInfoConfigComparer and scanned
        /// by checkUpdateGame.
        /// </summary>
        List<VersionInfoConfigdata> m_lGameUpdateCfgs;
        /// <summary>
        /// Root of the version section; null until a version XML has been parsed, which makes
        /// checkUpdateGame and checkUpdateResources treat the update as unavailable.
        /// </summary>
        private VersionInfoRootConfigdata m_newVersionCfg;

        private VersionResourceRootConfigdata m_newVersionResCfg;


        /// <summary>
        /// Set whenever the version list could not be fetched (no network, request error or empty
        /// body), so a caller can retry downloadVersionMd5; nVersionMD5DownloadCount counts the
        /// attempts and resets on success.
        /// </summary>
        public bool bWaitingNetworkForVersionXml;
        public int nVersionMD5DownloadCount;

        /// <summary>
        /// Created once by CreateHttpDownloader and shared by all HTTP downloads, so only one HTTP
        /// transfer is tracked at a time.
        /// </summary>
        BaseHttpDownloader m_httpDown;

        // save
        string persistentVersionPath = PathUtils.combine(Application.persistentDataPath, "Assets/VersionMD5.xml");

        /// <summary>
        /// Set by doCheckAssetbundles when a bundle missing from persistent storage had to be
        /// unpacked from StreamingAssets.
        /// </summary>
        private bool m_bSomeResourcesRemoved;

        /// <summary>
        /// When true, startGameIndex drops all config data and the resource maps before reloading
        /// them.
        /// </summary>
        private bool m_bConfigDataUpdated;

        private string m_sResourcePack;

        /// <summary>
        /// Server files that belong to the resource pack and were left out of the main update.
        /// downloadResourcePack fetches them later.
        /// </summary>
        private List<VersionConfigData> m_lDownFilesInResourcePack;


        /// <summary>
        /// Set by analysisLocalVersion when the saved list already has the resource pack entry; new
        /// resource-pack files are then queued with the main update.
        /// </summary>
        private bool m_bResourcePackDownBefore;

        /// <summary>
        /// Guards Update so GAME_UPDATE_FINISH is sent once.
        /// </summary>
        private bool m_bUpdateFinish;

        private bool m_dynamicMD5Loaded;
        /// <summary>
        /// Image path to load state. Created once by LoadDynamicTextureMD5File and filled from the
        /// image MD5 list and from texture requests.
        /// </summary>
        private Dictionary<string, TextureLoadInfo> m_dynamicTextureMap;

        /// <summary>
        /// Which batch startDownloadAssetbundlesByHttp is running; it decides what happens once the
        /// queue is done.
        /// </summary>
        public enum ResourcePack
        {
            ResourcePack_None,
            ResourcePack_GamePack,
            ResourcePack_ResourcePack,
        }
        ResourcePack m_nResourcePackDownloading;

    


        string cfgstr = "/Assets/xmlconfig.zip";
        string cfgxmlData;
        /// <summary>
        /// True when the packs shipped in StreamingAssets must be unpacked into
        /// persistentDataPath/Assets. saveLocalVersion stores it as zip="0" while it is true.
        /// </summary>
        bool bNeedUnzip;

        /// <summary>
        /// Parsed saved and shipped version lists. analysisLocalVersion clears and nulls them once
        /// it has merged them into m_pOldVer.
        /// </summary>
        Dictionary<string, BaseConfigData> dicPersistentConfig;
        Dictionary<string, BaseConfigData> dicOwnConfig;

        /// <summary>
        /// Scene and bundle requests held until a download batch ends. HandleDownloadResourceOver
        /// starts them and clears them.
        /// </summary>
        private string pendUrl;
        private LoadAssetItem pendLoader;
        private string pendBasedir;
        private string pendFileName;
        private LoadAssetLevelItem pendAss;
        private bool pendAdditvie;

        /// <summary>
        /// Latest parsed server list, plus the group-to-server-id table derived from it.
        /// </summary>
        ServerListData m_serverDataList;
        Dictionary<int, List<int>> m_serverTapDic;

        /// <summary>
        /// lUzipList holds the shipped pack names for the unzip pass, and lstrAssetbundles
        /// snapshots the bundle set for the check pass. Both are read through m_nUnzipIndex.
        /// </summary>
        List<string> lUzipList;
        string[] lstrAssetbundles;


        /// <summary>
        /// Bundle paths with a load in progress, so a second request for the same bundle waits for
        /// the first instead of loading it again.
        /// </summary>
        private List<string> loadingAbs = new List<string>();

        /// <summary>
        /// Loaders that asked for a bundle already in loadingAbs. Each one receives the same result
        /// when the first load finishes.
        /// </summary>
        private Dictionary<string, List<LoadAssetItem>> sameLoaditems = new Dictionary<string, List<LoadAssetItem>>();
        /// <summary>
        /// If the update package named by m_sUpdateGameUrl is already in persistent storage,
        /// installs it at once and clears both prompt flags; otherwise the flags are left for the
        /// UI.
        /// </summary>
        protected void showAskUpdateView()
        {
            if (m_bAskUpdate)
            {
                string sfile = getFilePathFromUrl(m_sUpdateGameUrl);
                string filepath = string.Format("{0}/{1}", UnityEngine.Application.persistentDataPath, sfile);
                if (File.Exists(filepath))
                {
                    m_bAskUpdate = false;
                    m_bForceUpdate = false;
                    InstallNewGame(filepath);
                }
            }

        }

        protected void showAskMobileDownloadView()
        {
            if (m_bAskMobileDownLoad)
            {
            }
        }

        /// <summary>
        /// Handles the prompt buttons by key. Accepting the update starts the HTTP package
        /// download; cancelling it quits if the update is forced, or else goes on to the resource
        /// check. Accepting mobile-data download starts the WWW file chain, and declining it quits.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("updateOk"))
            {
                m_bAskUpdate = false;
                UpdateGame();
            }
            else if (wrapper.buttonKey.Equals("updateCancel"))
            {
                if (m_bForceUpdate)
                {
                    Application.Quit();
                }
                else
                {
                    m_bAskUpdate = false;
                    doAfterCheckGame();
                }
            }
            else if (wrapper.buttonKey.Equals("downloadOk"))
            {
                m_bAskMobileDownLoad = false;
                // Records consent so other code can allow downloads over mobile data.
                GameCommonInfo.m_bMobileNetworkDownload = true;
                StartCoroutine(startDownloadAssetbundles());
            }
            else if (wrapper.buttonKey.Equals("downloadCancel"))
            {
                m_bAskMobileDownLoad = false;
                Application.Quit();
            }


        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        { 
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        { 
        
        }


        /// <summary>
        /// Runs every frame: forwards scene-load progress and sends GAME_UPDATE_FINISH the first
        /// time m_download_over is seen true.
        /// </summary>
        void Update()
        {
            if (m_async != null && m_async.Count > 0)
            {
                foreach (KeyValuePair<WWW, LoadAssetLevelItem> pair in m_async)
                {
                    m_async[pair.Key].UpdateAsyncProgress(pair.Key.progress, pair.Key.isDone);
                }
            }

            if (!m_bUpdateFinish && IsDownloadOver())
            {
                m_bUpdateFinish = true;
                ApplicationFacade.sendNotify("GAME_UPDATE_FINISH", null);
            }
        }

        /// <summary>
        /// Reports download progress for the UI. The HTTP downloader takes priority over a WWW
        /// request. The return value is the downloader's state; for WWW it is 0 on error and 1
        /// otherwise, and 1 when nothing is running. Index and total always come from the queue,
        /// and the zip counts are 0 unless the HTTP downloader is active.
        /// </summary>
        public int getDownloadGameinfo(out string sCurrentFile, out int nCurrentPrecent, out int nCurrentIndex, out int nTotalCount, out int nZipIndex, out int nZipCount)
        {
            int state = 0;
            nZipCount = 0;
            nZipIndex = 0;
            if (m_httpDown != null)
            {
                // Below 50 the percent is rounded up, at 50 and above it is cut down: 12.3 reports
                // 13 and 67.8 reports 67.
                nCurrentPrecent = m_httpDown.fPrecent < 50 ? (int)Mathf.Ceil(m_httpDown.fPrecent) : (int)m_httpDown.fPrecent;
                sCurrentFile = m_filename;
                state = m_httpDown.m_nDownloadState;
                nZipCount = m_httpDown.nZipCount;
                nZipIndex = m_httpDown.nZipIndex;
            }
            else if (m_www != null)
            {
                if (m_www.error != null)
                {
                    nCurrentPrecent = 0;
                    state = 0;
                }
                else
                {
                    nCurrentPrecent = (int)(m_www.progress * 100);
                    state = 1;
                }
                sCurrentFile = m_filename;
            }
            else
            {
                nCurrentPrecent = 0;
                sCurrentFile = string.Empty;
                state = 1;
            }
            // The new-game paths set the index to 1 with one queued entry, so the UI shows 1 of 1
            // while the package downloads.
            nCurrentIndex = m_next_download_index;
            nTotalCount = m_need_download_url.Count;

            return state;
        }
        

        /// <summary>
        /// True once a version XML has been received and handed to handleVersionXmlDownload.
        /// </summary>
        public bool hasVersionMD5Data()
        {
            return m_new_version_xml_data != null;
        }

        public bool IsDownloadOver()
        {
            return m_download_over;
        }

        /// <summary>
        /// The addresses of the gameurl row; they replace the built-in ones before any download, with the updater
        /// on or off.
        /// </summary>
        void loadUrlConfig()
        {
            // Reads row 228 of the config tables for the platform key, so the config tables must
            // be loaded before this runs.
            int pf_id = GameUrlConfig.getConfigKey(ResourcePath.SIMULATE_MOBILE);
            GameUrlConfig gurl = ConfigDataManagerCenter.getInstance().getData(228, pf_id) as GameUrlConfig;
            if (gurl != null)
            {
                // The normal run mode uses the release version URL; every other mode uses the test
                // URL.
                if (GameCommonInfo.GameRunMode == (int)DefineConst.GameRunMode.RunMode_Normal_Version)
                {
                    m_version_url = gurl.sVersionUrl;
                }
                else
                {
                    m_version_url = gurl.sVersionTestUrl;
                }
                m_url_base = gurl.sBaseUrl;
                m_imageMD5URL = gurl.sImageUrl;
                GameCommonInfo.PAY_URL = gurl.sPayUrl;
            }
        }

        /// <summary>
        /// Entry point of the update. It reloads the URLs, resets the counters and queue, and asks
        /// for the version list unless the device has no network, in which case it only raises
        /// bWaitingNetworkForVersionXml.
        /// </summary>
        public void StartDownload()
        {
            loadUrlConfig();

            m_download_over = false;
            m_total_need_down = 0; ;
            m_total_success_down = 0;
            m_need_download_url.Clear();



            if (DebugInfo.DEBUG)
            {
                DebugInfo.Log("start updater");
            }

            m_filename = string.Empty;

            string url = "http://192.168.10.10/" + m_filename;

            string filepath = Application.persistentDataPath;

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                bWaitingNetworkForVersionXml = true;
                Debug.LogWarning("Network error");
            }
            else
            {
                this.downloadVersionMd5();
            }
        }

        /// <summary>
        /// Starts one version-list request and counts the attempt. Without network it only raises
        /// the waiting flag, so callers can call it again later.
        /// </summary>
        public void downloadVersionMd5()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                bWaitingNetworkForVersionXml = true;
                Debug.LogWarning("Network error");
            }
            else
            {
                Debug.Log(string.Format("downloadVersionMD5: {0}", m_version_url));
                nVersionMD5DownloadCount++;
                StartCoroutine(WaitForRequest(m_version_url));
            }
        }

        /// <summary>
        /// Fetches the version list and hands a non-empty body to handleVersionXmlDownload. Any
        /// failure raises bWaitingNetworkForVersionXml instead of retrying here.
        /// </summary>
        public IEnumerator WaitForRequest(string url)
        {
            bWaitingNetworkForVersionXml = false;
            string sTime = DateTime.Now.ToString("yyMMddHHmmss");
            // Appends a query parameter with the current time to the second, so each attempt has a
            // different URL and a cached copy is not returned.
            url = string.Format("{0}?t={1}", url, sTime);

            m_www = new WWW(url);
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start updater 1 {0}", url));
            }
            // m_www is a shared field, so getDownloadGameinfo reports this request's progress
            // while it runs.
            yield return m_www;
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start updater 2 {0}", url));
            }

            if (m_www.isDone)
            {
                if (m_www.error != null)
                {
                
                    // Only responses for the version URL are handled; the check compares the
                    // response URL with m_version_url using Contains.
                    if (m_www.url.Contains(m_version_url))
                    {
                        bWaitingNetworkForVersionXml = true;
                        Debug.Log("dwon ver error");
                        Debug.Log(m_www.error.ToString());
                    }
                }
                else
                {
                    byte[] model = m_www.bytes;
                    int length = model.Length;

                    if (m_www.url.Contains(m_version_url))
                    {
                        // Decoded with the platform's default encoding, not UTF-8 as the server
                        // list and text loaders use.
                        string xmldata = System.Text.Encoding.Default.GetString(model);

                        if (string.IsNullOrEmpty(xmldata))
                        {
                            bWaitingNetworkForVersionXml = true;
                            Debug.Log("dwon ver null");
                        }
                        else
                        {
                            bWaitingNetworkForVersionXml = false;
                            handleVersionXmlDownload(xmldata);
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Returns the bundle mapped to a resource name, or an empty string when the name is
        /// unknown. InitResourceDic must have created m_dicRes first.
        /// </summary>
        public string getResourceAssetBundle(string name)
        {
            if (m_dicRes.ContainsKey(name))
            {
                return m_dicRes[name];
            }

            return string.Empty;
        }

        /// <summary>
        /// Same lookup, but also reports whether the name was found, so callers can tell an unknown
        /// name apart from an empty mapping.
        /// </summary>
        public bool getResourceAssetBundleSafely(string name, ref string assetbundle)
        {
            assetbundle = string.Empty;
            if (m_dicRes.ContainsKey(name))
            {
                assetbundle = m_dicRes[name];
                return true;
            }

            return false;
        }

        public string getFilePathFromUrl(string url)
        {
            int startIndex = 0;
            if (url.StartsWith(m_url_base))
            {
                url = url.Substring(m_url_base.Length); startIndex = 1;
            }
            else
            {
                startIndex = 3;
            }

            string[] sa = url.Split('/');
            string filepath = string.Empty;
            for (int idx = startIndex; idx < sa.Length; idx++)
            {
                filepath += "/" + sa[idx];
            }
            return filepath;
        }

        /// <summary>
        /// Creates each folder of a relative file path under persistentDataPath and leaves out the
        /// last segment as the file name. "/Assets/sub/a.kpz" skips the empty first part and
        /// creates Assets, then Assets/sub, returning persistentDataPath/Assets/sub. A folder path
        /// must end in "/", as in "Assets/", or its last folder is treated as a file.
        /// </summary>
        public static string checkCreateDir(string filepath)
        {
            string[] sa = filepath.Split('/');
            string checkpath = Application.persistentDataPath;
            for (int i = 0; i < sa.Length - 1; i++)
            {
                if (sa[i] == string.Empty)
                {
                    continue;
                }
                checkpath += "/" + sa[i];
                if (!Directory.Exists(checkpath))
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("create dir: s: {0}", checkpath));
                    }
                    Directory.CreateDirectory(checkpath);
                }
                if (!Directory.Exists(checkpath))
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("dir still not exist: {0}", checkpath));
                    }
                }
            }

            return checkpath;
        }

        /// <summary>
        /// Parses the version XML twice: the download nodes of table 104 become m_pNewVer and their
        /// root becomes m_newVersionResCfg, and the version nodes of table 169 become the sorted
        /// update list and m_newVersionCfg. It then compares them with local data in
        /// analysisLocalVersion.
        /// </summary>
        public void handleVersionXmlDownload(string xmldata)
        {
            nVersionMD5DownloadCount = 0;
        

            m_new_version_xml_data = xmldata;

            BaseConfigData parent = null;
            BaseConfigData dataTmp = null;
            // The root node comes back through the ref argument and stays null if the XML has no
            // such root, in which case m_newVersionResCfg keeps its earlier value.
            m_pNewVer = ConfigDataManagerCenter.getInstance().parseStrKeyConfid(104, xmldata, "download", ref parent);
            if (parent != null)
            {
                m_newVersionResCfg = (VersionResourceRootConfigdata)parent;
            }

            Dictionary<string, BaseConfigData> dicV = ConfigDataManagerCenter.getInstance().parseStrKeyConfid(169, xmldata, "version", ref dataTmp);
            m_lGameUpdateCfgs = new List<VersionInfoConfigdata>();
            foreach (VersionInfoConfigdata config in dicV.Values)
            {
                m_lGameUpdateCfgs.Add(config);

            }

            VersionInfoConfigComparer comparer = new VersionInfoConfigComparer();
            // checkUpdateGame scans this list in order and takes the first entry it matches, so
            // the comparer decides which update rule wins.
            m_lGameUpdateCfgs.Sort(comparer);

            m_newVersionCfg = (VersionInfoRootConfigdata)dataTmp;

            analysisLocalVersion();
        }

        /// <summary>
        /// Builds m_pOldVer, the record of what is on disk, and sets bNeedUnzip. It needs m_pNewVer
        /// from handleVersionXmlDownload, because entries missing from the server list have their
        /// files deleted.
        /// </summary>
        void analysisLocalVersion()
        {
            BaseConfigData oneP = null;

            VersionResourceRootConfigdata persistentVersionResCfg = null;
            dicPersistentConfig = null;


            // The saved list is parsed for both sections; the version-section result is not kept.
            if (File.Exists(persistentVersionPath))
            {
                m_persistentVersionXml = File.ReadAllText(persistentVersionPath);
             dicPersistentConfig = ConfigDataManagerCenter.getInstance().parseStrKeyConfid(104, m_persistentVersionXml, "download", ref oneP);
                persistentVersionResCfg = oneP as VersionResourceRootConfigdata;
                BaseConfigData tmpConfig = null;
             ConfigDataManagerCenter.getInstance().parseStrKeyConfid(169, m_persistentVersionXml, "version", ref tmpConfig);
            }
            else
            {
                // No saved list means a first run or wiped storage, so the Assets folder is
                // cleared and the shipped packs are unpacked again.
                Debug.Log("persistentVersionPath not exist");
                m_persistentVersionXml = string.Empty;
                clearPersistentAssets();
                bNeedUnzip = true;
            }


            m_fLocalVersion = UtilityFunction.ParseVersion(GameCommonInfo.GAME_VERSION);

            string path = ResourcePath.getConfigPath("VersionMD5");

            // The shipped list is loaded from Resources, so the build must include the VersionMD5
            // config or ToString throws on a null asset.
            m_ownVersionXml = Resources.Load(path).ToString();

            dicOwnConfig = ConfigDataManagerCenter.getInstance().parseStrKeyConfid(104, m_ownVersionXml, "download", ref oneP);
            VersionResourceRootConfigdata ownVersionResCfg = oneP as VersionResourceRootConfigdata;
            BaseConfigData tmpC = null;
            ConfigDataManagerCenter.getInstance().parseStrKeyConfid(169, m_ownVersionXml, "version", ref tmpC);

            m_pOldVer = new Dictionary<string, BaseConfigData>();

            // The shipped list wins when there is no saved list or its version number is higher,
            // as after installing a newer build over an old one. Its entries seed m_pOldVer, and
            // the old persistent files and cached images are cleared so stale data does not
            // outlive the new build.
            if (persistentVersionResCfg == null || ownVersionResCfg.fVersion > persistentVersionResCfg.fVersion)
            {
                if (persistentVersionResCfg == null)
                {
                    Debug.Log("persistentVersionResCfg not exist");
                }
                else
                {
                    Debug.Log(string.Format("own ver {0} , persit ver {1}", ownVersionResCfg.fVersion, persistentVersionResCfg.fVersion));    
                }
                foreach (KeyValuePair<string, BaseConfigData> pair in dicOwnConfig)
                {
                    m_pOldVer.Add(pair.Key, pair.Value);
                }


                // The shipped entries were copied into m_pOldVer before this flag is set, so the
                // merge below only raises an entry's version and never lowers it.
                m_bNewInstalled = true;

                bNeedUnzip = true;
                checkCreateDir("Assets/");
                // Clears the Assets folder that checkCreateDir has just made sure exists; the
                // saved version file inside it is deleted along with the rest.
                clearPersistentAssets();
              
                clearImageCache();
            }
            else if (persistentVersionResCfg.m_nZiped == 0)
            {
                // A saved list written while unpacking was still pending has zip 0, so the
                // unpacking is repeated.
                Debug.Log("just need unzip");
                bNeedUnzip = true;
            }


            // Merges the saved entries. A key already present keeps the higher of the two versions
            // (see isVersionLarger), and a key only in the saved list is added. When the shipped
            // list did not win, m_pOldVer starts empty and every saved entry is simply added.
            if (dicPersistentConfig != null)
            {
                VersionConfigData config, newConfig;
                foreach (KeyValuePair<string, BaseConfigData> pair in dicPersistentConfig)
                {
                    if (m_pOldVer.ContainsKey(pair.Key))
                    {
                        newConfig = pair.Value as VersionConfigData;
                        config = m_pOldVer[pair.Key] as VersionConfigData;
                        if (isVersionLarger(newConfig.m_version, config.m_version))
                        {
                            m_pOldVer[pair.Key] = newConfig;
                        }

                        // resourcePack
                        if (isResourcePack(pair.Key))
                        {
                            // Reached only for keys present in both lists, which happens only
                            // after the shipped list seeded m_pOldVer.
                            m_bResourcePackDownBefore = true;
                        }
                    }
                    else
                    {
                        m_pOldVer.Add(pair.Key, pair.Value);
                    }
                }
            }

            //删除游戏包中已经移除的文件
            VersionConfigData removeData;
            // Keys are collected first and removed after the loop, because removing from m_pOldVer
            // while it is being enumerated throws.
            List<string> lstrRemovekey = new List<string>();
            foreach (KeyValuePair<string, BaseConfigData> pair in m_pOldVer)
            {
                if (!m_pNewVer.ContainsKey(pair.Key))
                {
                    removeData = pair.Value as VersionConfigData;
                    // A .kpz entry also has its unpacked .kassetbundle deleted, since the pack is
                    // unpacked into a bundle of the same name.
                    DeleteFile(removeData.m_filepath);
                    if (removeData.m_filepath.Contains(".kpz"))
                    {
                        DeleteFile(removeData.m_filepath.Replace(".kpz", ".kassetbundle"));
                    }
               
                    lstrRemovekey.Add(pair.Key);
                }
            }
            int count1 = lstrRemovekey.Count;
            for (int idx1 = 0; idx1 < count1; idx1++)
            {
                m_pOldVer.Remove(lstrRemovekey[idx1]);
            }

            // The parsed lists are released here, so later calls such as removeOldConfig find
            // dicPersistentConfig and dicOwnConfig null.
            if (dicPersistentConfig != null)
            {
                dicPersistentConfig.Clear();
                dicPersistentConfig = null;
            }
            
            dicOwnConfig.Clear();
            dicOwnConfig = null;
        }

        /// <summary>
        /// Runs when the user declines an optional update; the resource check goes on as if no
        /// package update were offered.
        /// </summary>
        void doAfterCheckGame()
        {
            checkUpdateResources();
        }

    



        /// <summary>
        /// Matches resource-pack entry keys by the "resourcePack." substring.
        /// </summary>
        bool isResourcePack(string packName)
        {
            if (packName.Contains("resourcePack."))
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// An entry belongs to the resource pack when its path names the pack or its parent field
        /// mentions it.
        /// </summary>
        bool isInResourcePack(VersionConfigData cfg)
        {
            if (cfg.m_filepath.Contains("resourcePack.") || cfg.m_parent.Contains("resourcePack"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks a bundle name directly, then a resource name through m_dicRes. Both sets come
        /// from InitResourceDic.
        /// </summary>
        public bool isInResourcePack(string name)
        {
            if (m_hAssetInResourcePack.Contains(name))
            {
                return true;
            }
            else if (m_dicRes.ContainsKey(name))
            {
                return m_hAssetInResourcePack.Contains(m_dicRes[name]);
            }
    
            return false ;
        }

        /// <summary>
        /// Decides which server files must be fetched and returns their entries. It fills
        /// m_need_download_url for the download chains and m_lDownFilesInResourcePack for later,
        /// and marks the update over when nothing is needed or the updater cannot run.
        /// </summary>
        public List<VersionConfigData> checkUpdateResources()
        {
            List<VersionConfigData> downFiles = new List<VersionConfigData>();
            // With the updater off nothing is fetched and the update counts as finished at once.
            if (!GameCommonInfo.turn_on_updater)
            {
                m_download_over = true;
                return downFiles;
            }

            // No version section, or a build newer than the server's main version, skips the
            // check; a build at exactly that version still checks its files.
            if (m_newVersionCfg == null || m_fLocalVersion > m_newVersionCfg.mainVersion)
            {
                m_download_over = true;
                return downFiles;
            }

            // Clearing lstrAssetbundles makes isUnzipAssetbundlesOver depend on bNeedUnzip alone
            // from here on.
            lstrAssetbundles = null;
            m_need_download_url.Clear();
            m_lDownFilesInResourcePack.Clear();
            string url;
            bool isInNewPack ;

            foreach (KeyValuePair<string, BaseConfigData> pair in m_pNewVer)
            {
                VersionConfigData config = pair.Value as VersionConfigData;

                // Keeps the last resource-pack key seen, for getResourcePackUrl.
                if (isResourcePack(pair.Key))
                {
                    m_sResourcePack = pair.Key;
                }

                isInNewPack = false;
                // A file is fetched when the key is new or the server's version is higher. New
                // resource-pack files are deferred unless the pack was fetched before.
                if (!m_pOldVer.ContainsKey(pair.Key))
                {
                    isInNewPack = true;
                 
                    if (isInResourcePack(config) && !m_bResourcePackDownBefore)
                    {
                        m_lDownFilesInResourcePack.Add(config);
                        continue;
                    }
                }
                else
                {
                    // Files with the same or a lower version on the server are kept as they are.
                    VersionConfigData oldConfig = m_pOldVer[pair.Key.ToString()] as VersionConfigData;
                    if (isVersionLarger(config.m_version, oldConfig.m_version))
                    {
                        isInNewPack = true;
                    }
      
                }

                if (isInNewPack)
                {
                    // Keys start with "/", so m_url_base plus key gives the full URL, which
                    // getFilePathFromUrl later turns back into the key.
                    url = m_url_base + pair.Key;
                    
                    m_total_need_down++;
                    m_totalDownSize += config.m_size;

                    downFiles.Add(config);

                    DownloadResourceInfo info = new DownloadResourceInfo();
                    info.url = url;
                    info.md5 = config.m_md5sum;
                    m_need_download_url.Add(info);
                }
            }
            // Nothing to fetch: the update is over, and the merged list is saved so the cleanup
            // done by analysisLocalVersion is stored.
            if (m_need_download_url.Count == 0)
            {
                m_download_over = true;
                
                string path1 = UnityEngine.Application.persistentDataPath + "/Assets/VersionMD5.xml";
                string assetsPath = path1.Substring(0, path1.LastIndexOf("/"));
                if (!Directory.Exists(assetsPath))
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("create dir:{0}", assetsPath));
                    }
                    Directory.CreateDirectory(assetsPath);

                }
                saveServerVersionToLocal();
            }

            return downFiles;
        }

        /// <summary>
        /// Queues only config archives (keys containing "xmlconfig") that are missing locally, both
        /// for the current batch and in the resource-pack list; files with a newer version are left
        /// alone.
        /// </summary>
        protected void checkUpdateResourcesLocalNewStrategy(List<VersionConfigData> downFiles)
        {
            string url;


            foreach (KeyValuePair<string, BaseConfigData> pair in m_pNewVer)
            {
                if (!pair.Key.Contains("xmlconfig"))
                {
                    continue;
                }

                if (!m_pOldVer.ContainsKey(pair.Key))
                {
                    VersionConfigData config = pair.Value as VersionConfigData;
                    m_lDownFilesInResourcePack.Add(config);

                    url = m_url_base + pair.Key;

                    m_total_need_down++;
                    m_totalDownSize += config.m_size;

                    downFiles.Add(config);

                    DownloadResourceInfo info = new DownloadResourceInfo();
                    info.url = url;
                    info.md5 = config.m_md5sum;
                    m_need_download_url.Add(info);
                }
            }
        }
        /// <summary>
        /// Saves the merged list first so it is on disk before any download, then runs the queued
        /// files through the HTTP chain as the game-pack batch.
        /// </summary>
        public void UpdateResources()
        {
            saveLocalVersion();
            m_nResourcePackDownloading = ResourcePack.ResourcePack_GamePack;
            StartCoroutine(startDownloadAssetbundlesByHttp());
        }

        /// <summary>
        /// Replaces the queue with the deferred resource-pack files and runs them through the HTTP
        /// chain. With nothing deferred it does nothing and sends no notification.
        /// </summary>
        public void downloadResourcePack()
        {
            int count = m_lDownFilesInResourcePack.Count;
            if (count == 0)
            {
                return;
            }

            m_need_download_url.Clear();

            m_total_need_down = 0;
            string url;
            for (int idx = 0 ; idx < count ; idx++)
            {
                // Resource-pack entries store their key as m_filepath, so it is used here the way
                // keys are used in checkUpdateResources.
                url = m_url_base + m_lDownFilesInResourcePack[idx].m_filepath;

                m_total_need_down++;

                DownloadResourceInfo info = new DownloadResourceInfo();
                info.url = url;
                info.md5 = m_lDownFilesInResourcePack[idx].m_md5sum;
                m_need_download_url.Add(info);
            }
            m_downloaded_url.Clear();
            // Marks the batch so the chain clears the deferred list and sends
            // Resource_pack_downloadEnd when it ends.
            m_nResourcePackDownloading = ResourcePack.ResourcePack_ResourcePack;
            StartCoroutine(startDownloadAssetbundlesByHttp());
        }

        /// <summary>
        /// Stop, pause and resume act on the shared HTTP downloader and do nothing before one has
        /// been created.
        /// </summary>
        public void stopDownload()
        {
            if (m_httpDown != null)
            {
                m_httpDown.Stop();
            }
        }

        public void pauseDownload()
        {
            if (m_httpDown != null)
            {
                m_httpDown.Pause();
            }
        }

        public void resumeDownload()
        {
            if (m_httpDown != null)
            {
                m_httpDown.Resume();
            }
        }

        /// <summary>
        /// Returns true when the build is older than the server's main version and an update must
        /// be offered. The first list entry whose mainVersion the build has reached sets the URL;
        /// if that entry has updateType 1 the prompt is optional. Otherwise the newest URL is used
        /// and the update is forced, so cancelling quits.
        /// </summary>
        public bool checkUpdateGame()
        {
            if (m_newVersionCfg == null)
            {
                return false;
            }

            // Here a build at exactly the server's version needs no package; checkUpdateResources
            // goes on fetching files in that case.
            if (m_fLocalVersion >= m_newVersionCfg.mainVersion)
            {
                return false;
            }

            // 强制或提示更新的版本
            m_bForceUpdate = false;
            m_bAskUpdate = false;
            for (int idx = 0, icount = m_lGameUpdateCfgs.Count; idx < icount; idx++)
            {
                if (m_fLocalVersion >= m_lGameUpdateCfgs[idx].mainVersion)
                {
                    m_sUpdateGameUrl = m_lGameUpdateCfgs[idx].url;

                    // An entry with another updateType leaves its URL in place and the scan goes
                    // on, but the forced branch below overwrites the URL.
                    if (m_lGameUpdateCfgs[idx].updateType == 1)
                    {
                        m_bAskUpdate = true;
                        showAskUpdateView();
                        return true;
                    }
                }
            }

            // Reached when no entry allowed an optional update, so the server's newest package is
            // required.
            m_sUpdateGameUrl = m_newVersionCfg.url;
            m_bAskUpdate = true;
            showAskUpdateView();

            m_bForceUpdate = true;
            return true;
        }

        public void UpdateGame()
        {
            downloadNewGameByHttp();
        }


        /// <summary>
        /// WWW version of the package download. The whole package is held in memory, written under
        /// persistentDataPath and installed. Each failure starts a new attempt with no limit.
        /// </summary>
        IEnumerator downloadNewGame()
        {
            m_need_download_url.Clear();
            DownloadResourceInfo info = new DownloadResourceInfo();
            info.url = m_sUpdateGameUrl;
            info.md5 = string.Empty;
            m_need_download_url.Add(info);
            // One queued entry with the index at 1 makes progress read as 1 of 1.
            m_next_download_index = 1;

            if (m_index)
	        {
		         m_index.InitLoad();
	        }
            string filepath = getFilePathFromUrl(m_sUpdateGameUrl);
            m_filename = filepath;


            m_www = new WWW(m_sUpdateGameUrl);
            yield return m_www;
            if (m_www.isDone)
            {

                if (m_www.error != null)
                {
                    Debug.LogWarning(string.Format("download  apk failed: {0} {1}", m_sUpdateGameUrl, m_www.error));
                    // The retry starts a fresh coroutine, and this one ends.
                    StartCoroutine(downloadNewGame());
                }
                else
                {
                    byte[] model = m_www.bytes;
                    int length = model.Length;

                    checkCreateDir(filepath);
                    CreateModelFile(UnityEngine.Application.persistentDataPath, filepath, model, length);

                    string sPath = string.Format("{0}/{1}", UnityEngine.Application.persistentDataPath, filepath);
                    Debug.Log(sPath);
                    InstallNewGame(sPath);
                }
            }
        }


        /// <summary>
        /// Installation is handed to the Android activity, so this only works on Android.
        /// </summary>
        private void InstallNewGame(string path)
        {
            InstallAndroidGame(path);
        }

        /// <summary>
        /// HTTP version used by UpdateGame. The package is saved as persistentDataPath plus its URL
        /// path, then waiteDownloadGame installs it once the downloader reports completion.
        /// </summary>
        void downloadNewGameByHttp()
        {
            m_need_download_url.Clear();


            m_need_download_url.Clear();
            DownloadResourceInfo info = new DownloadResourceInfo();
            info.url = m_sUpdateGameUrl;
            info.md5 = string.Empty;
            m_need_download_url.Add(info);
            m_next_download_index = 1;

            if (m_index)
            {
                m_index.InitLoad();
            }
            string filepath = getFilePathFromUrl(m_sUpdateGameUrl);
            m_filename = filepath;

            m_sGameApk = m_filename;
            // filepath starts with "/", so it is joined with no separator.
            string destPath = string.Format("{0}{1}", UnityEngine.Application.persistentDataPath, filepath);

            CreateHttpDownloader();
            m_httpDown.download(m_sUpdateGameUrl, destPath, string.Empty, filepath, string.Empty);
        
            // An empty md5 is passed, so the package is not checked against a checksum here.
            StartCoroutine(waiteDownloadGame());
        }

        /// <summary>
        /// Polls each frame until the shared downloader reports state 1, then records the file and
        /// installs it. Any other state keeps it polling.
        /// </summary>
        IEnumerator waiteDownloadGame()
        {
            while (true)
            {
                if (m_httpDown.m_nDownloadState == 1)
                {
                    saveFile2LocalVersion(m_httpDown.m_sKeyName);
                    InstallAndroidGame(m_httpDown.m_destPath);
                    break;
                }
                yield return null;
            }
        }


        /// <summary>
        /// Calls installAPK on the current Unity activity through JNI with the package path. The
        /// Java side must define that method.
        /// </summary>
        void InstallAndroidGame(string sPath)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("installAPK", sPath);
        }


        /// <summary>
        /// Writes VersionMD5.xml under persistentDataPath/Assets from m_pOldVer, the build version
        /// and the unzip flag, replacing the whole file. analysisLocalVersion reads it on the next
        /// start. It does nothing when the updater is off.
        /// </summary>
        void saveLocalVersion()
        {
            if (!GameCommonInfo.turn_on_updater)
            {
                return;
            }

 
            Eltania.XmlDocument xmlDoc0 = new Eltania.XmlDocument();
            //创建根节点
            Eltania.XmlElement root0 = xmlDoc0.CreateElement("config");
            xmlDoc0.AppendChild(root0);

            Eltania.XmlElement dataRoot = xmlDoc0.CreateElement("versions");
            dataRoot.SetAttribute("mainVersion", m_fLocalVersion);
            root0.AppendChild(dataRoot);

            Eltania.XmlElement infoRoot = xmlDoc0.CreateElement("downloads");
            infoRoot.SetAttribute("version", GameCommonInfo.GAME_VERSION);
            // "0" while bNeedUnzip is true, so a start that stops before unpacking finishes
            // unpacks again next time; "1" once unpacking has been done or was not needed.
            infoRoot.SetAttribute("zip", bNeedUnzip ?  "0" : "1");
            root0.AppendChild(infoRoot);


            VersionConfigData oldC;
            // One download element per entry in m_pOldVer; entries removed earlier are not
            // written, so their files count as absent next time.
            foreach (KeyValuePair<string, BaseConfigData> pair in m_pOldVer)
            {
                oldC = pair.Value as VersionConfigData;

                Eltania.XmlElement root = xmlDoc0.CreateElement("download");
                infoRoot.AppendChild(root);
                root.SetAttribute("filepath", oldC .m_filepath);
                root.SetAttribute("md5sum", oldC .m_md5sum);
                root.SetAttribute("force_down", oldC .m_force_download );
                root.SetAttribute("version", oldC.m_version);
            }
            
            // 保存到本地
            xmlDoc0.Save(PathUtils.combine(Application.persistentDataPath, "Assets/VersionMD5.xml"));
            xmlDoc0 = null;
        }

        /// <summary>
        /// Compares dotted version strings part by part as integers, so "1.10" beats "1.9" (10 &gt;
        /// 9). When every shared part is equal, the longer string is larger: "2.0.1" beats "2.0",
        /// while "2.0" against "2.0.1" or against "2.0" is false. A part that is not a number makes
        /// int.Parse throw.
        /// </summary>
        public bool isVersionLarger(string newVersion, string oldVersion)
        {
            string[] newStr = newVersion.Split('.');
            string[] oldStr = oldVersion.Split('.');
            int i = 0;

            for (i = 0; i < newStr.Length && i < oldStr.Length; i++)
            {
                int n1 = int.Parse(newStr[i]);
                int n2 = int.Parse(oldStr[i]);
                if (n1 > n2)
                {
                    return true;
                }
                else if (n2 > n1)
                {
                    return false;
                }
            }
            if (i == newStr.Length)
            {
                return false;
            }
            else if (i == oldStr.Length)
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Starts a WWW download of a bundle. StartCoroutine runs loadasset up to its first yield,
        /// which assigns m_www, so the loader gets this request's WWW object.
        /// </summary>
        public void downloadAssetbundle(string fname, LoadAssetItem loader)
        {
            string url = string.Format("{0}/Assets/{1}.kassetbundle", m_url_base, fname);

            StartCoroutine(loadasset(url, false));
            if (loader != null)
            {
                loader.www = m_www;
            }
        }

        /// <summary>
        /// Same as downloadAssetbundle, but the name is a key starting with "/" and is appended to
        /// m_url_base unchanged.
        /// </summary>
        public void downloadAsset(string fname, LoadAssetItem loader)
        {
            string url = m_url_base + fname;
            StartCoroutine(loadasset(url, false));
            if (loader != null)
            {
                loader.www = m_www;
            }
        }

        /// <summary>
        /// Fetches one file with WWW, saves it under persistentDataPath, unpacks .zip and .kpz
        /// archives into Assets and records the version. With bGameStarting it also starts the next
        /// queued file, and after the last one it saves the list and ends the batch. A failed file
        /// is retried with no limit in that mode; outside it the download just counts as over.
        /// </summary>
        IEnumerator loadasset(string url, bool bGameStarting)
        {
            string filepath = getFilePathFromUrl(url);
            m_filename = filepath;
            // Cleared here and set again on completion or on a failure outside the game-start
            // chain, so Update can report the end once more for single downloads.
            m_download_over = false;

            m_www = new WWW(url);
            yield return m_www;
            if (m_www.isDone)
            {
                if (m_www.error != null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("download  failed: {0} {1}", url, m_www.error));
                    }
                    if (!bGameStarting)
                    {
                        m_download_over = true;
                    }
                    else
                    {
                        StartCoroutine(loadasset(url, bGameStarting));
                    }
                }
                else
                {
                    checkCreateDir(filepath);

                    m_total_success_down++;
                    Debug.Log("download 2:" + url);
                    CreateModelFile(UnityEngine.Application.persistentDataPath, filepath, m_www.bytes, m_www.bytes.Length);

                    // Runs the library check while m_www still holds this file's bundle.
                    CheckDllDownload(m_filename, m_www);
                    m_downloaded_url.Add(url);
                    // An archive whose name contains ".zip" is unpacked by name from
                    // persistentDataPath/Assets, so these archives must live directly in that
                    // folder.
                    if (m_filename.Contains(".zip"))
                    {
                        string filename = m_filename.Substring(m_filename.LastIndexOf("/") + 1);
                        UnzipXmlConfig(filename);
                    }
                    // A pack is unpacked into Assets and then deleted; analysisLocalVersion
                    // deletes the matching .kassetbundle when the pack later leaves the server
                    // list.
                    if (m_filename.Contains(".kpz"))
                    {
                        string sZip = string.Format("{0}/{1}", Application.persistentDataPath, filepath);
                        string sUnzip = string.Format("{0}/{1}", Application.persistentDataPath, "Assets");
                        ZipHelper.UnZip(sZip, sUnzip, string.Empty, true);
                        File.Delete(sZip);
                    } 
                    // The server entry replaces the local one, and the list is saved after every
                    // file, so an interrupted batch resumes without fetching finished files again.
                    if (m_pOldVer != null && m_pNewVer != null && m_pNewVer.ContainsKey(m_filename))
                    {
                        if (m_pOldVer.ContainsKey(m_filename))
                        {
                            m_pOldVer[m_filename] = m_pNewVer[m_filename];
                        }
                        else
                        {
                            m_pOldVer.Add(m_filename, m_pNewVer[m_filename]);
                        }
                        saveLocalVersion();
                    }

                    if (bGameStarting)
                    {
                        // Three queued files run like this: the index starts at 1 with file 0;
                        // file 0 done starts file 1 and sets 2; file 1 done starts file 2 and sets
                        // 3; file 2 done finds 3 not above 3, and with three URLs recorded the
                        // batch ends.
                        if (m_need_download_url.Count > m_next_download_index)
                        {
                            StartCoroutine(loadasset(m_need_download_url[m_next_download_index].url, bGameStarting));
            
                            m_next_download_index++;
                        }
                        // 加载完后将部分容器清空，将Ref清掉，防止造成内存泄漏
                        else if (m_downloaded_url.Count == m_need_download_url.Count)
                        {
                            // The queue and index are reset before HandleDownloadResourceOver, so
                            // pending loads start with the batch state already cleared.
                            m_next_download_index = 0;
                            m_need_download_url.Clear();
                            saveServerVersionToLocal();
                            m_download_over = true;

                            HandleDownloadResourceOver();
                        }
                    }
                    else
                    {
                        m_download_over = true;
                    }
                }
            }
        }


        /// <summary>
        /// Fetches the queue in order through the shared HTTP downloader, waiting for each file
        /// before starting the next. After the last file it saves the list, resets the batch state
        /// and reacts by batch kind.
        /// </summary>
        IEnumerator startDownloadAssetbundlesByHttp()
        {
            m_next_download_index = 0;
            while (m_need_download_url.Count > 0 && m_need_download_url.Count > m_next_download_index)
            {
                loadassetByHttp(m_need_download_url[m_next_download_index].url,
                            m_need_download_url[m_next_download_index].md5);
                // Waits until the downloader reports state 1; a file that never gets there holds
                // up the rest of the queue.
                yield return StartCoroutine(WaitLoadAssetByHttp());

                m_downloaded_url.Add(m_need_download_url[m_next_download_index].url);

                m_next_download_index++;

                // Reached on the last file. The loop breaks out afterwards, so the cleared queue
                // is not read again.
                if (m_next_download_index == m_need_download_url.Count)
                {
       
                    saveServerVersionToLocal();
                    m_next_download_index = 0;
                    m_need_download_url.Clear();
                    m_downloaded_url.Clear();
                    
                    m_download_over = true;

                    // The game-pack batch releases pending loads; the resource-pack batch clears
                    // the deferred list and sends the key of the last file fetched.
                    if (m_nResourcePackDownloading == ResourcePack.ResourcePack_GamePack)
                    {
                        HandleDownloadResourceOver();
                    }
                    else if (m_nResourcePackDownloading == ResourcePack.ResourcePack_ResourcePack)
                    {
                        m_lDownFilesInResourcePack.Clear();
                        ApplicationFacade.sendNotify("Resource_pack_downloadEnd", m_httpDown.m_sKeyName);
                    }

                    m_nResourcePackDownloading = ResourcePack.ResourcePack_None;
                    break;
                }
                
            }
		}

        /// <summary>
        /// Starts one HTTP transfer into persistentDataPath plus the URL's relative path, checked
        /// against md5. It returns at once, and WaitLoadAssetByHttp tracks the result.
        /// </summary>
        void loadassetByHttp(string url, string md5)
        {
            CreateHttpDownloader();
            string filepath = getFilePathFromUrl(url);
            m_filename = filepath;
            m_download_over = false;
            string destPath = string.Format("{0}{1}", UnityEngine.Application.persistentDataPath, filepath);
            m_httpDown.download(url, destPath, string.Empty, filepath, md5);
        }


        /// <summary>
        /// Polls the shared downloader each frame until state 1, then records the file in the local
        /// list. Finishing the config archive also sends XMLCONFIG_DOWNLOAD_END.
        /// </summary>
        IEnumerator WaitLoadAssetByHttp()
        {
            while (true)
            {
                if (m_httpDown.m_nDownloadState == 1)
                {
                    saveFile2LocalVersion(m_httpDown.m_sKeyName);

                    if (m_httpDown.m_destPath.Contains(updater.XmlConfigFile))
                    {
                        ApplicationFacade.sendNotify("XMLCONFIG_DOWNLOAD_END", null);
                    }
                    break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Copies the server entry for a finished file into m_pOldVer and saves the list. A file
        /// missing from the server list changes nothing.
        /// </summary>
        void saveFile2LocalVersion(string sFile)
        {
            if (m_pOldVer != null && m_pNewVer != null && m_pNewVer.ContainsKey(sFile))
            {
                if (m_pOldVer.ContainsKey(sFile))
                {
                    m_pOldVer[sFile] = m_pNewVer[sFile];
                }
                else
                {
                    m_pOldVer.Add(sFile, m_pNewVer[sFile]);
                }
                saveLocalVersion();
            }

        }

        /// <summary>
        /// Downloads a file by its key straight into persistentDataPath/Assets under its bare file
        /// name, handing the server's version to the downloader when the key is listed. The loader
        /// gets the shared downloader so it can follow progress.
        /// </summary>
        public void httpDownloadAsset(string fname, LoadAssetItem loader)
        {
            CreateHttpDownloader();
            string url = m_url_base + fname;

            // Only the file name is kept, so keys in subfolders land flat in Assets.
            string localName = Path.GetFileName(fname);
            string destPath = string.Format("{0}/Assets/{1}", Application.persistentDataPath, localName);

            if (m_pNewVer.ContainsKey(fname))
            {
                VersionConfigData config = m_pNewVer[fname] as VersionConfigData;
                m_httpDown.download(url, destPath, config.m_version, fname, string.Empty);
            }
            else
            {
                m_httpDown.download(url, destPath, string.Empty, fname, string.Empty);
            }
            
            if (loader != null)
            {
                loader.m_httpDown = m_httpDown;
            }

            StartCoroutine(WaitLoadAssetByHttp());
        }

        void saveServerVersionToLocal()
        {
            saveLocalVersion();
        }

        /// <summary>
        /// Called when a batch ends; starts the scene load and the bundle load held in the pend
        /// fields, if any, and clears them so each runs once.
        /// </summary>
        public void HandleDownloadResourceOver()
        {
            if (DebugInfo.DEBUG)
            {
                Debug.Log("download new resouce over!");
            }

            if (pendAss != null)
            {
                StartCoroutine(AsyncLoadAssetbundScene(pendBasedir, pendFileName, pendAss, pendAdditvie));
                pendAss = null;
            }
            if (pendLoader != null)
            {
                LoadAssetBundle(pendUrl, pendLoader);
                pendLoader = null;
            }
        }


        /// <summary>
        /// Switches the game version to the server's when the version XML had a root with a
        /// positive version, then reloads the game index.
        /// </summary>
        void startGameIndex()
        {
            if (m_newVersionResCfg != null && m_newVersionResCfg.fVersion >0)
            {
                GameCommonInfo.GAME_VERSION = m_newVersionResCfg.sVersion;
            }

            if (m_index)
            {

                //清除config数据

                if (m_bConfigDataUpdated)
                {
                    // The maps are set to null rather than emptied, so the next InitResourceDic
                    // builds them again from the reloaded config tables.
                    ConfigDataManagerCenter.getInstance().clear();
                    GameFunction.clear();
                    m_dicRes.Clear();
                    m_dicRes = null;
                    m_lAssetbundles.Clear();
                    m_lAssetbundles = null;
                }

                m_index.InitLoad();
            
            }
        }



        /// <summary>
        /// Unzips a downloaded config archive into the local assets folder.
        /// </summary>
        public void UnzipXmlConfig(string p)
        {
            string sUnzip = Application.persistentDataPath + "/Assets/" + p;
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("unzip file: {0}", sUnzip));
            }
            if (!File.Exists(sUnzip))
            {
                return;
            }

            // Unpacks into the same Assets folder and then deletes the archive, so calling it
            // again finds no file and does nothing.
            ZipHelper.UnZip(sUnzip, Application.persistentDataPath + "/Assets/", string.Empty, true);
            File.Delete(sUnzip);
        }

        /// <summary>
        /// After a download, loads a .NET library carried in one specific bundle and calls a method
        /// on it, once per session. It works from the m_filename and m_www fields that loadasset
        /// set for the file just saved.
        /// </summary>
        public void CheckDllDownload(string filename, WWW www)
        {
            //.dll

            if (m_filename == "/Assets/ClassLibrary1.kassetbundle")
            {
                // Already run once in this session, so nothing happens.
                if (m_pLoadedAssetbundle.ContainsKey(m_filename))
                {
                }
                else
                {
                    // The library runs only when the file matches the md5sum the version file lists for it.
                    VersionConfigData config = m_pNewVer != null && m_pNewVer.ContainsKey(m_filename) ? m_pNewVer[m_filename] as VersionConfigData : null;
                    if (config == null || !MD5Util.GetFileMd5(Application.persistentDataPath + m_filename).Equals(config.m_md5sum))
                    {
                        return;
                    }
                    // The library bytes are stored as a TextAsset named ClassLibrary1 inside the
                    // downloaded bundle.
                    AssetBundle assetbundle1 = m_www.assetBundle;
                    TextAsset t0 = assetbundle1.Load("ClassLibrary1", typeof(TextAsset)) as TextAsset;

                    // Loads the assembly from memory, creates ClassLibrary1.Class1 and calls its
                    // parameterless method M; an error in the library throws out of this call.
                    var assembly = System.Reflection.Assembly.Load(t0.bytes);

                    // 获取类的类型
                    var type = assembly.GetType("ClassLibrary1.Class1");

                    // 创建该类对象
                    var inst = assembly.CreateInstance("ClassLibrary1.Class1");
                    // 调用方法
                    string s0 = (string)type.GetMethod("M").Invoke(inst, null);
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("call dll's func: {0}", s0));
                    }
                    // Recorded only after the call returns, so a call that throws is tried again
                    // on the next download of the file.
                    m_pLoadedAssetbundle.Add(m_filename, m_filename);
                }

            }
        }

        /// <summary>
        /// Writes the first length bytes to path plus name, adding a "/" only when name does not
        /// start with one. Any existing file is deleted first, so the new file never holds leftover
        /// bytes.
        /// </summary>
        void CreateModelFile(string path, string name, byte[] info, int length)	//Use for downloads
        {
            Stream sw;	//Declare
            string destPath = path;
            if (name[0] == '/')
            {
                destPath = destPath + name;
            }
            else
            {
                destPath = destPath + "/" + name;
            }
            FileInfo file = new FileInfo(destPath);
            if (file.Exists)
            {
                file.Delete();	//Delete
            }
            sw = file.Create();	//Create new
            sw.Write(info, 0, length);
            sw.Close();	//Close
            sw.Dispose();	//Destroy Instance
        }

        /// <summary>
        /// Writes one line of text. An existing file is appended to and a missing one is created,
        /// so repeated calls add lines.
        /// </summary>
        public static void CreateFile(string path, string name, string info)	//Use for creating files (string data)
        {
            StreamWriter sw;	//Declare
            string destPath = path;
            if (path[path.Length - 1] == '/')
            {
                destPath += name;
            }
            else
            {
                destPath = destPath + "/" + name;
            }
            FileInfo file = new FileInfo(destPath);

            if (!file.Exists)
            {
                sw = file.CreateText();	//Create file
            }
            else
            {
                sw = file.AppendText();	//Open file
            }
            sw.WriteLine(info);	//Write string
            sw.Close();	//Close
            sw.Dispose();	//Destroy Instance
        }

        /// <summary>
        /// Reads a text file into a list of lines. Returns null when the file cannot be opened, and
        /// an empty list for an empty file.
        /// </summary>
        ArrayList LoadFile(string path, string name)	//Use for loading from files
        {
            StreamReader sr = null;	//Declare
            try
            {
                string destPath = path;
                if (path[path.Length - 1] == '/')
                {
                    destPath += name;	//File directory
                }
                else
                {
                    destPath = destPath + "/" + name;
                }
                sr = File.OpenText(destPath);	//Open file
            }
            catch (Exception)
            {
                return null;	//Return null (no data)
            }
            string line;
            ArrayList arrlist = new ArrayList();	//Declare
            while ((line = sr.ReadLine()) != null)	//Read line by line
            {
                arrlist.Add(line);	//Add from file
            }
            sr.Close();	//Close  file
            sr.Dispose();	//Destroy instance
            return arrlist;	//Return data
        }

        /// <summary>
        /// Loads a bundle from a local file URL and instantiates its main asset.
        /// </summary>
        IEnumerator LoadModelFromLocal(string path, string name)
        {
            print("file:///" + path + "/" + name);
            WWW w = new WWW("file:///" + path + "/" + name);
            yield return w;
            if (w.isDone)
            {
                Instantiate(w.assetBundle.mainAsset);
            }
        }

        /// <summary>
        /// Deletes a file given relative to persistentDataPath after PathUtils.ConvertFilePath
        /// adjusts the path. A missing file is ignored.
        /// </summary>
        public void DeleteFile(string name)
        {
            string full = UnityEngine.Application.persistentDataPath + "/" + name;

            full = PathUtils.ConvertFilePath(full);


            if (File.Exists(full))
            {
                File.Delete(full);
            }
        }

        /// <summary>
        /// Fetches one file from the server into persistent storage and sends
        /// DOWNLOAD_ASSET_SUCCESS with its relative path. Failures send nothing.
        /// </summary>
        public void StartDownLoadTask(string filepath)
        {		

            string url = m_url_base + "/" + filepath;

            StartCoroutine(LoadAssetByTask(url));
		}


		IEnumerator LoadAssetByTask(string url)
        {
			string filepath = getFilePathFromUrl(url);
			m_filename = filepath;
		
			m_www = new WWW(url);
			yield return m_www;
			if(m_www.isDone && m_www.error == null)
			{
				byte[] model = m_www.bytes;
				int length = model.Length;
				
				checkCreateDir(filepath);
				CreateModelFile(Application.persistentDataPath, filepath, model, length);
			
                ApplicationFacade.getInstance().SendNotification("DOWNLOAD_ASSET_SUCCESS", m_filename);
			}
		}



        /// <summary>
        /// Loads a bundle from persistent storage for a loader. A resource name is first mapped to
        /// its bundle, and a request for a bundle already loading joins the loaders waiting on it.
        /// </summary>
        public void LoadAssetBundle(string url, LoadAssetItem loader)
        {
            // Names not in m_dicRes are used as bundle names as they are; m_dicRes must exist.
            string realUrl = m_dicRes.ContainsKey(url) ? m_dicRes[url] : url;

            if (loadingAbs.Contains(realUrl))
            {
                if (!sameLoaditems.ContainsKey(realUrl))
                {
                    sameLoaditems.Add(realUrl, new List<LoadAssetItem>());
                }

                List<LoadAssetItem> items = sameLoaditems[realUrl];
                items.Add(loader);

                return;
            }

            StartCoroutine(AsyncLoadAssetBundle(realUrl, loader));
        }

        /// <summary>
        /// Registers the bundle as loading, reads it from persistentDataPath/Assets with WWW, and
        /// hands the result to the loader and to every waiting loader. On error each of them gets
        /// null.
        /// </summary>
        private IEnumerator AsyncLoadAssetBundle(string url, LoadAssetItem loader)
        {
            loadingAbs.Add(url);
            string fullpath = getAssetBundlePath(Application.persistentDataPath, url);

            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start load 1: {0}", fullpath));
            }
            WWW www = new WWW(fullpath);
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start load 1.1: {0}", fullpath));
            }
            yield return www;
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start load 1.2: {0}", fullpath));
            }
            if (www.isDone)
            {
                // Removed before the callbacks, so a callback that asks for the same bundle starts
                // a new load instead of queuing behind this finished one.
                loadingAbs.Remove(url);
                if (www.error != null)
                {
                    Debug.LogWarning(string.Format("load over 1 failed: {0} {1}", fullpath, www.error));
                    loader.SetAssetBundle(null);

                    if (sameLoaditems.ContainsKey(url))
                    {
                        List<LoadAssetItem> items = sameLoaditems[url];
                        foreach (var item in items)
                        {
                            item.SetAssetBundle(null);
                        }
                    }
                    
                }
                else
                {
                    // A loaded bundle is also registered with the load application controller
                    // under its bundle name.
                    ApplicationControllerCenter.getInstance().loadApplicationController().addAssetBundle(url, www.assetBundle);
                    loader.SetAssetBundle(www.assetBundle);

                    if (sameLoaditems.ContainsKey(url))
                    {
                        List<LoadAssetItem> items = sameLoaditems[url];
                        foreach (var item in items)
                        {
                            item.SetAssetBundle(www.assetBundle);
                        }
                    }

                }

                // The waiting list is dropped after delivery, so later requests start their own
                // load.
                if (sameLoaditems.ContainsKey(url))
                {
                    sameLoaditems.Remove(url);
                }
            }
        }

        /// <summary>
        /// Same queuing as LoadAssetBundle, but the bundle is read from StreamingAssets.
        /// </summary>
        public void LoadLocalAssetBundle(string url, LoadAssetItem loader)
        {
            string realUrl = m_dicRes.ContainsKey(url) ? m_dicRes[url] : url;

            if (loadingAbs.Contains(realUrl))
            {
                if (!sameLoaditems.ContainsKey(realUrl))
                {
                    sameLoaditems.Add(realUrl, new List<LoadAssetItem>());
                }

                List<LoadAssetItem> items = sameLoaditems[realUrl];
                items.Add(loader);

                return;
            }

            StartCoroutine(AsyncLoadLocalAssetBundle(realUrl, loader));
        }

        /// <summary>
        /// Loads a bundle synchronously from a path under Application.dataPath with a "!assets/"
        /// segment, and registers it on success.
        /// </summary>
        public AssetBundle SyncLoadLocalAssetBundle(string url, LoadAssetItem loader)
        {
            string realUrl = m_dicRes.ContainsKey(url) ? m_dicRes[url] : url;

            string fullpath = string.Format("{0}!assets/{1}.kassetbundle", Application.dataPath, realUrl);

            return syncLoadAssetbundleInner(realUrl, fullpath, loader);
        }

        /// <summary>
        /// Loads a bundle synchronously from persistentDataPath/Assets. This path does not use
        /// loadingAbs, so it does not take part in the queuing of the async loaders.
        /// </summary>
        public AssetBundle SyncLoadAssetBundle(string url, LoadAssetItem loader)
        {
            string realUrl = m_dicRes.ContainsKey(url) ? m_dicRes[url] : url;
            string fullpath = string.Format("{0}/Assets/{1}.kassetbundle", Application.persistentDataPath, realUrl);

            return syncLoadAssetbundleInner(realUrl, fullpath, loader);
        }

        /// <summary>
        /// On a null bundle neither the controller nor the loader is told; the caller sees only the
        /// null return.
        /// </summary>
        AssetBundle syncLoadAssetbundleInner(string url, string fullpath, LoadAssetItem loader)
        {
            AssetBundle ab = AssetBundle.CreateFromFile(fullpath);
            if (null != ab)
            {
                ApplicationControllerCenter.getInstance().loadApplicationController().addAssetBundle(url, ab);
                loader.SetAssetBundle(ab);
            }
            return ab;
        }

        /// <summary>
        /// Same as AsyncLoadAssetBundle, but the path comes from getLocalAssetBundlePath in
        /// StreamingAssets.
        /// </summary>
        private IEnumerator AsyncLoadLocalAssetBundle(string url, LoadAssetItem loader)
        {

            loadingAbs.Add(url);
            string fullpath = getLocalAssetBundlePath(url);

            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start load 1: {0}", fullpath));
            }
            WWW www = new WWW(fullpath);
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start load 1.1: {0}", fullpath));
            }
            yield return www;
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("start load 1.2: {0}", fullpath));
            }
            if (www.isDone)
            {
                loadingAbs.Remove(url);
                if (www.error != null)
                {
                    Debug.LogWarning(string.Format("load over 1 failed: {0} {1}", fullpath, www.error));
                    loader.SetAssetBundle(null);

                    if (sameLoaditems.ContainsKey(url))
                    {
                        List<LoadAssetItem> items = sameLoaditems[url];
                        foreach (var item in items)
                        {
                            item.SetAssetBundle(null);
                        }
                    }

                }
                else
                {
                    ApplicationControllerCenter.getInstance().loadApplicationController().addAssetBundle(url, www.assetBundle);
                    loader.SetAssetBundle(www.assetBundle);

                    if (sameLoaditems.ContainsKey(url))
                    {
                        List<LoadAssetItem> items = sameLoaditems[url];
                        foreach (var item in items)
                        {
                            item.SetAssetBundle(www.assetBundle);
                        }
                    }

                }

                if (sameLoaditems.ContainsKey(url))
                {
                    sameLoaditems.Remove(url);
                }
            }
        }

        /// <summary>
        /// Starts a scene load from its bundle right away and drops any pending scene request, so
        /// HandleDownloadResourceOver will not load an older one.
        /// </summary>
        public void AsyncLoadAssetbundleScene(string basedir, string filename, LoadAssetLevelItem ass, bool additive)
        {
            pendAss = null;
            StartCoroutine(AsyncLoadAssetbundScene(basedir, filename, ass, additive));
        }

        /// <summary>
        /// 设置于游戏预加载关卡场景lv001_something
        /// </summary>
        /// <param name="basedir"></param>
        /// <param name="baseFileName"></param>
        /// <param name="filename"></param>
        /// <param name="additive"></param>
        public void AsyncLoadAssetbundlePreloadScene(string basedir, string baseFileName, string filename, bool additive)
        {
            // Drops any pending scene request, as AsyncLoadAssetbundleScene does.
            pendAss = null;
            StartCoroutine(AsyncLoadAssetbundPreloadScene(basedir, baseFileName, filename, additive));
        }

        protected string getAssetBundlePath(string basedir, string filename)
        {
            string fullpath = m_platform_path_base + basedir + "/Assets/" + filename + ".kassetbundle";
            return fullpath;
        }

        /// <summary>
        /// The streaming-assets path is joined with the file name directly, so it must end with a
        /// separator.
        /// </summary>
        protected string getLocalAssetBundlePath(string filename)
        {
            string fullpath = string.Format("{0}{1}.kassetbundle", ResourcePath.getStreamingAssetsPath(), filename);
            return fullpath;
        }

        /// <summary>
        /// Loads the bundle that holds a scene, then loads the scene by name, additively or not.
        /// Progress goes to the level item every frame through m_async and ends at 1. A failed
        /// bundle load still loads the scene, so the caller is not left waiting.
        /// </summary>
        private IEnumerator AsyncLoadAssetbundScene(string basedir, string filename, LoadAssetLevelItem ass, bool additive)
        {
            // An unmapped scene name gives an empty bundle name, so the load fails and the scene
            // is loaded without a bundle.
            string sAssetBundle = getResourceAssetBundle(filename);

            string fullpath = getAssetBundlePath(basedir, sAssetBundle);
     
            
            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("async load scene {0}", fullpath));
            }


            string destPath = basedir + "/Assets/" + sAssetBundle + ".kassetbundle";

            // Only logs whether the bundle exists on disk; the load is tried either way.
            if (File.Exists(destPath))
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.Log(string.Format("1 file exist :{0}", destPath));
                }
            }
            else
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.Log(string.Format("1 file not exist :{0}", destPath));
                }
            }
            WWW www = new WWW(fullpath);
            // Adding the same WWW twice cannot happen, because each call creates a new one.
            m_async.Add(www, ass);

            yield return www;

            if (www.isDone)
            {
                if (www.error != null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("www download scene error:{0}", www.error));
                    }
                    // 资源未加载 直接加载scene 防止程序卡死
                    if (additive)
                    {
                        Application.LoadLevelAdditive(filename);
                    }
                    else
                    {
                        Application.LoadLevel(filename);
                    }
                    // Progress is set to done on the failure path too, so waiting UI moves on.
                    ass.UpdateAsyncProgress(1, true);
                }
                else
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("async load scene ok {0}", filename));
                    }
                    ApplicationControllerCenter.getInstance().loadApplicationController().addAssetBundle(sAssetBundle, www.assetBundle);

                    AssetBundle ab = www.assetBundle;
                    if (additive)
                    {
                        Application.LoadLevelAdditive(filename);
                    }
                    else
                    {
                        Application.LoadLevel(filename);
                    }
                    ass.UpdateAsyncProgress(1, true);
                }
                // Removed after loading so Update stops polling this request.
                m_async.Remove(www);
            }
        }

        /// <summary>
        /// Loads the bundle mapped to baseFileName, then loads filename as a scene. If the load
        /// fails while a mapping exists, it starts itself again with no limit; with no mapping it
        /// loads the scene without a bundle. No progress item is reported.
        /// </summary>
        private IEnumerator AsyncLoadAssetbundPreloadScene(string basedir, string baseFileName, string filename, bool additive)
        {
            string sAssetBundle = string.Empty;
            bool hasAssetbundle = getResourceAssetBundleSafely(baseFileName, ref sAssetBundle);
            string fullpath = getAssetBundlePath(basedir, sAssetBundle);

            if (DebugInfo.DEBUG)
            {
                Debug.Log(string.Format("async load scene {0}", fullpath));
            }


            string destPath = basedir + "/Assets/" + sAssetBundle + ".kassetbundle";

            if (File.Exists(destPath))
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.Log(string.Format("1 file exist :{0}", destPath));
                }
            }
            else
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.Log(string.Format("1 file not exist :{0}", destPath));
                }
            }
            WWW www = new WWW(fullpath);

            yield return www;

            if (www.isDone)
            {
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogWarning(string.Format("www download scene error:{0}", www.error));
                    // 资源未加载 直接加载scene 防止程序卡死

                    if (hasAssetbundle)
                    {
                        StartCoroutine(AsyncLoadAssetbundPreloadScene(basedir, baseFileName, filename, additive));
                    }
                    else
                    {
                        if (additive)
                        {
                            Application.LoadLevelAdditive(filename);
                        }
                        else
                        {
                            Application.LoadLevel(filename);
                        }
                    }

                    yield break;
                }
                if (DebugInfo.DEBUG)
                {
                    Debug.Log(string.Format("async load scene ok {0}", filename));
                }

                ApplicationControllerCenter.getInstance().loadApplicationController().addAssetBundle(sAssetBundle, www.assetBundle);

                AssetBundle ab = www.assetBundle;
                if (additive)
                {
                    Application.LoadLevelAdditive(filename);
                }
                else
                {
                    Application.LoadLevel(filename);
                }
            }
        }

        public ServerListData getServerListObject()
        {
            return m_serverDataList;
        }

        /// <summary>
        /// Both list getters assume a server list has been parsed, since m_serverDataList stays
        /// null until then.
        /// </summary>
        public List<ServerItemData> getServerList()
        {
            return m_serverDataList.servers;
        }

        public List<string> getWhiteList()
        {
            return m_serverDataList.whiteList;
        }

        /// <summary>
        /// Builds the group table on first use from the current server list; a new server list
        /// clears it so it is built again.
        /// </summary>
        public Dictionary<int, List<int>> getServerTap()
        {
            if (m_serverTapDic == null)
            {
                FetchServerZoneInfo(getServerList(), GameCommonInfo.ACCOUNT_ID);
            }
            return m_serverTapDic;
        }

        /// <summary>
        /// Finds a server by IP and by port compared as a string; returns null when none matches.
        /// </summary>
        public ServerItemData getServerDateBy(string serverIp, int serverPort)
        {
            List<ServerItemData> tmpServers = getServerList();
            int countC = tmpServers.Count;
            for (int idx = 0; idx < countC; idx++)
            {
                if (tmpServers[idx].serverip.Equals(serverIp) && tmpServers[idx].serverport.Equals(serverPort.ToString()))
                {
                    return tmpServers[idx];
                }
            }

            return null;
        }

        /// <summary>
        /// A server-list URL ending in .php is first resolved through a request carrying the build
        /// version, account and platform fields. The JSON reply gives the real list URL and a ts
        /// flag, where 1 hides the month card and the gift box. The list is then fetched from the
        /// result.
        /// </summary>
        public void TryLoadServerListXml()
        {
            if (GameCommonInfo.SERVERLIST_URL.EndsWith(".php"))
            {
                string url = GameCommonInfo.SERVERLIST_URL;
                PathUtils.randomURL(ref url);

                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("v", m_fLocalVersion.ToString());
                dic.Add("account", GameCommonInfo.ACCOUNT_ID);
                dic.Add("pfid", GameCommonInfo.PF_ID.ToString());
                dic.Add("pfsub", GameCommonInfo.PF_SUB);

                string pf = "mghy";

                pf = "norvefen";

                dic.Add("pf", pf);
                // The request returns its reply directly, so this call waits for the answer; a
                // reply without a url key makes the indexer fail.
                string strResult = HttpThread.instance.sendDataImmediatelyWithResult(dic, url);

                JsonData jsonStr = JsonMapper.ToObject(strResult);
                url = jsonStr["url"].ToString();

                string ts = jsonStr["ts"].ToString();
                if (!String.IsNullOrEmpty(ts))
                {
                    int n_ts = 0;
                    int.TryParse(ts, out n_ts);
                    GameCommonInfo.bHideMonthCard = n_ts == 1;
                    GameCommonInfo.bHideGiftBox = n_ts == 1;
                }

                // The resolved URL replaces the .php one, so later calls skip the lookup.
                GameCommonInfo.SERVERLIST_URL = url;
            }


            LoadServerListXml(GameCommonInfo.SERVERLIST_URL, GameCommonInfo.ACCOUNT_ID);
        }

        /// <summary>
        /// PathUtils.randomURL changes the URL before each fetch.
        /// </summary>
        public void LoadServerListXml(string url, string oid)
        {
            PathUtils.randomURL(ref url);
            StartCoroutine(AsyncLoadServerList(url, oid));
        }

        private IEnumerator AsyncLoadServerList(string url, string oid)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.isDone)
            {
                handleServerListDownload(string.IsNullOrEmpty(www.error), www.bytes);
            }
        }

        /// <summary>
        /// Parses the server list and publishes it. On failure only FETCH_SERVER_ZONEINFO_FAILED is
        /// sent and the previous list stays. On success servers, whitelist, notices and global
        /// settings are read, closed servers are hidden from accounts outside the whitelist, and
        /// FETCH_SERVER_ZONEINFO_SUCCESS is sent.
        /// </summary>
        protected void handleServerListDownload(bool success, byte[] bytes)
        {
            if (!success)
            {
                ApplicationFacade.getInstance().SendNotification("FETCH_SERVER_ZONEINFO_FAILED", string.Empty);
            }
            else
            {
                byte[] uncBytes = bytes;
                string res = System.Text.Encoding.UTF8.GetString(uncBytes);
                ServerListData serverData = new ServerListData();

                // The notice list is reset before parsing and then replaced with the notices just
                // read.
                XMLNoticeVO.noticeList = new List<XMLNoticeVO>();
                Eltania.XmlReader.ReadXmlNodes(res, OnParseServerListXML, serverData);
                XMLNoticeVO.noticeList = serverData.vos;
                // Servers get a back reference to their list, which the whitelist and other
                // list-wide fields need.
                foreach (ServerItemData server in serverData.servers)
                {
                    server.parent = serverData;
                }

                // Servers with state 0 are removed unless the account is on the whitelist.
                bool bWhiteList = serverData.isInWhilteList();
                if (!bWhiteList)
                {
                    List<ServerItemData> rmServers = new List<ServerItemData>();
                    foreach (ServerItemData server in serverData.servers)
                    {
                        if (server.state == 0)
                        {
                            rmServers.Add(server);
                        }    
                    }

                    // 关闭的服务器
                    foreach (ServerItemData server in rmServers)
                    {
                        serverData.servers.Remove(server);
                    }
                }

                // Drops the old group table so getServerTap rebuilds it from the new list.
                if (m_serverTapDic != null)
                {
                    m_serverTapDic.Clear();
                    m_serverTapDic = null;
                }
                m_serverDataList = serverData;

                ApplicationFacade.getInstance().SendNotification("FETCH_SERVER_ZONEINFO_SUCCESS");
            }

        }

        /// <summary>
        /// Groups server ids by groupsort, then fills each server's role level and role count from
        /// the account's character data. For servers 101 and 102 in group 1 and server 201 in group
        /// 2, the table is {1: [101, 102], 2: [201]}.
        /// </summary>
        public void FetchServerZoneInfo(List<ServerItemData> servers, string oid)
        {
            Dictionary<int, List<int>> serverTapDic = new Dictionary<int, List<int>>();


            if (servers.Count > 0)
            {
                int count = servers.Count;
                for (int idx = 0; idx < count; idx++)
                {
                    if (serverTapDic.ContainsKey(servers[idx].groupsort))
                    {
                        serverTapDic[servers[idx].groupsort].Add(servers[idx].serverid);
                    }
                    else
                    {
                        List<int> list = new List<int>();
                        list.Add(servers[idx].serverid);
                        serverTapDic[servers[idx].groupsort] = list;
                    }
                }
            }

            // Null when the character request fails; the table is still stored, without role data.
            List<CharZoneInfo> characters = PHPRequestCharZoneInfo(oid);
            if (characters != null)
            {
                int lastZone = 0, lastlogouttime = 0;
                foreach (CharZoneInfo charinfo in characters)
                {
                    // The highest level among the enabled characters of a zone becomes the
                    // server's roleLevel, and their count becomes roleCount.
                    int maxLv = 0;
                    foreach (OneCharInfo oneinfo in charinfo.chars)
                    {
                        if (oneinfo.level > maxLv)
                            maxLv = oneinfo.level;
                        // Tracks the zone with the latest logout time across all characters.
                        if (lastlogouttime < oneinfo.lastlogouttime)
                        {
                            lastZone = charinfo.zoneid;
                            lastlogouttime = oneinfo.lastlogouttime;
                        }
                    }
                    foreach (ServerItemData server in servers)
                    {
                        if (server.serverid == charinfo.zoneid)
                        {
                            server.roleLevel = maxLv;
                            server.roleCount = charinfo.chars.Count;
                            break;
                        }
                    }
                }
                foreach (ServerItemData server in servers)
                {
                    if (server.serverid == lastZone)
                    {
                        break;
                    }
                }
                if (DebugInfo.DEBUG)
                {
                    Debug.Log("noti zone info to egg");
                }
            }

            m_serverTapDic = serverTapDic;
        }

        /// <summary>
        /// Handles one node of the server-list XML and fills the ServerListData passed as param.
        /// Server, role, notice and root nodes fill the list; login_notice, sync and log nodes set
        /// static fields elsewhere.
        /// </summary>
        protected void OnParseServerListXML(string nodeName, SecurityElement xmlElement, object param = null)
        {
            ServerListData serverListData = param as ServerListData;

            if (nodeName.Equals("server"))
            {
                ServerItemData server = new ServerItemData();
                server.serverid = ConfigDataUtility.getIntXmlAttribute(xmlElement, "uniqueid");
                server.showServerid = ConfigDataUtility.getIntXmlAttribute(xmlElement, "zoneid");
                server.serverName = ConfigDataUtility.getXmlAttribute(xmlElement, "zonename");
                server.roleLevel = 0;
                server.serverip = ConfigDataUtility.getXmlAttribute(xmlElement, "ip");
                server.serverport = ConfigDataUtility.getXmlAttribute(xmlElement, "port");
                // Marks the server last logged into on this device, from locally stored data.
                server.lastlogin = ApplicationControllerCenter.getInstance().localinfoController.getLocalLastLogin() == server.serverid ? 1 : 0;

                server.recommand = ConfigDataUtility.getIntXmlAttribute(xmlElement, "isrecommand");
                server.serverTap = ConfigDataUtility.getIntXmlAttribute(xmlElement, "tap");
                server.group = ConfigDataUtility.getXmlAttribute(xmlElement, "group");
                server.groupsort= ConfigDataUtility.getIntXmlAttribute(xmlElement, "groupsort");
                server.serversort = ConfigDataUtility.getIntXmlAttribute(xmlElement, "serversort");

                server.state = ConfigDataUtility.getIntXmlAttribute(xmlElement, "state");

                server.forbitRecharge = ConfigDataUtility.getIntXmlAttribute(xmlElement, "recharge");
                serverListData.servers.Add(server);
            }
            else if (nodeName.Equals("role"))
            {
                // Each role node adds one account to the whitelist checked by isInWhilteList.
                serverListData.whiteList.Add(ConfigDataUtility.getXmlAttribute(xmlElement, "account"));
            }
            else if (nodeName.Equals("serverlists"))
            {
                serverListData.maintainMsg = ConfigDataUtility.getXmlAttribute(xmlElement, "maintain_msg");
                serverListData.showGongGao = ConfigDataUtility.getIntXmlAttribute(xmlElement, "show_gg") == 1 ? true : false;
                serverListData.showGuangGao = ConfigDataUtility.getIntXmlAttribute(xmlElement, "show_ad") == 1 ? true : false;
                serverListData.checkWaiGua = ConfigDataUtility.getIntXmlAttribute(xmlElement, "check_wg") == 1? true : false;
                serverListData.gm_info = ConfigDataUtility.getXmlAttribute(xmlElement, "gm_info");

                // The anti-addiction pay types are read only when the feature is on, as
                // comma-separated integers.
                GameCommonInfo.AntiAddictionIsOpen = ConfigDataUtility.getIntXmlAttribute(xmlElement, "anti") == 1 ? true : false;
                if (GameCommonInfo.AntiAddictionIsOpen)
                {
                    string sAntiPay = ConfigDataUtility.getXmlAttribute(xmlElement, "anti_pay");
                    GameCommonInfo.AntiAddictionPayTypes = new List<int>();
                    ConfigDataUtility.splitInt(sAntiPay, ',', ref GameCommonInfo.AntiAddictionPayTypes);
                }
            }
            else if (nodeName.Equals("notice"))
            {
                XMLNoticeVO xmlNoticeVO = new XMLNoticeVO();
                xmlNoticeVO.id = ConfigDataUtility.getIntXmlAttribute(xmlElement, "id");
                xmlNoticeVO.noticeName = ConfigDataUtility.getXmlAttribute(xmlElement, "name");
                xmlNoticeVO.noticeDesc = ConfigDataUtility.getXmlAttribute(xmlElement, "desc");
                xmlNoticeVO.timeDesc = ConfigDataUtility.getXmlAttribute(xmlElement, "time_desc");
                serverListData.vos.Add(xmlNoticeVO);
            }
            else if (nodeName.Equals("login_notice"))
            {
                // The notice body is the element's text, not an attribute.
                LoginNoticeMediator.needNotice = ConfigDataUtility.getIntXmlAttribute(xmlElement, "show") == 1;
                LoginNoticeMediator.noticeTitle = ConfigDataUtility.getXmlAttribute(xmlElement, "title");
                LoginNoticeMediator.noticeContent = xmlElement.Text;
            }
            else if (nodeName.Equals("sync"))
            {
                // 延迟调整值
                GlobalTimer.PingDelta = ConfigDataUtility.getIntXmlAttribute(xmlElement, "ping_delta");
                // 是否同步系统时间
                GlobalTimer.LockSyncTime = ConfigDataUtility.getIntXmlAttribute(xmlElement, "lock_time") == 1;
                // 是否在游戏启动时同步服务端时间
                GlobalTimer.LockSyncTimeOnStart = ConfigDataUtility.getIntXmlAttribute(xmlElement, "lock_time_start") == 1;
                // 日志记录级别 0:仅显示严重错误 1:显示超时及以上 2:显示系统崩溃及以上 3:显示自动重连 4:显示测试日志
                GlobalTimer.LogLevel = ConfigDataUtility.getIntXmlAttribute(xmlElement, "log_level");
                // 服务器时间校验时间间隔
                GlobalTimer.SyncConnectCD = ConfigDataUtility.getIntXmlAttribute(xmlElement, "conn_cd");
                // 服务器时间校验机制基础重试次数(系统崩溃)
                GlobalTimer.SyncConnectBaseRetry = ConfigDataUtility.getIntXmlAttribute(xmlElement, "conn_base_retry");
                // 服务器时间校验机制App重试次数
                GlobalTimer.SyncConnectAppRetry = ConfigDataUtility.getIntXmlAttribute(xmlElement, "conn_app_retry");
            }
            else if (nodeName.Equals("log"))
            {
                // Log upload settings for LogRegister.
                LogRegister.url = ConfigDataUtility.getXmlAttribute(xmlElement, "url");
                LogRegister.writeDelta = ConfigDataUtility.getIntXmlAttribute(xmlElement, "write_delta");
            }
        }

        /// <summary>
        /// download every char zone info
        /// </summary>
        private List<CharZoneInfo> PHPRequestCharZoneInfo(string oid)
        {
            // Queries the character zone service for an account. Returns null when the request
            // fails, and otherwise the zones parsed before any error, with disabled characters
            // (disable 1) left out.
            HttpWebResponseUtility util = new HttpWebResponseUtility();
            string sPost = string.Format("{0}?action=query&oid={1}", GameCommonInfo.CHAR_ZONEINFO_URL, oid);
            string szt = string.Empty;
            // The 5 is passed through to TryGetPHPRequestResponse.
            if (!util.TryGetPHPRequestResponse(sPost, ref szt, 5))
            {
                return null;
            }

            List<CharZoneInfo> charZoneInfo = new List<CharZoneInfo>();

            try
            {
                JsonData jsonResults = JsonMapper.ToObject(szt);

                if (jsonResults.IsArray)
                {
                    for (int i = 0; i < jsonResults.Count; i++)
                    {
                        JsonData jsonItem = jsonResults[i];
                        CharZoneInfo cInfo = new CharZoneInfo();
                        cInfo.zoneid = int.Parse(jsonItem["zoneid"].ToString());
                        cInfo.oid = jsonItem["oid"].ToString();

                        JsonData charsJsons = jsonItem["chars"];
                        cInfo.chars = new List<OneCharInfo>();
                        for (int j = 0; j < charsJsons.Count; j++)
                        {
                            JsonData oneCharJson = charsJsons[j];
                            OneCharInfo oneinfo = new OneCharInfo();
                            oneinfo.charid = int.Parse(oneCharJson["charid"].ToString());
                            oneinfo.level = int.Parse(oneCharJson["level"].ToString());
                            oneinfo.race = int.Parse(oneCharJson["race"].ToString());
                            oneinfo.disable = int.Parse(oneCharJson["disable"].ToString());
                            oneinfo.rolename = oneCharJson["rolename"].ToString();
                            oneinfo.lastlogouttime = int.Parse(oneCharJson["lastlogouttime"].ToString());
                            // Only characters with disable other than 1 are kept; they still count
                            // toward lastlogouttime parsing, since it is read above.
                            if (oneinfo.disable != 1)
                            {
                                cInfo.chars.Add(oneinfo);
                            }
                        }

                        charZoneInfo.Add(cInfo);
                    }
                }
            }
            catch (System.Exception)
            {
                // A missing or malformed field stops parsing, and the zones already added are
                // returned.
                if (DebugInfo.DEBUG)
                {
                    Debug.LogWarning(string.Format("char:{0}, opt:no zone info", oid));
                }
            }

            return charZoneInfo;
        }

        /// <summary>
        /// Builds m_dicRes and m_lAssetbundles once. An already filled map returns at once. While
        /// the game is playing and the config has not been updated, only the two default bundle
        /// names are set and m_dicRes stays empty, so a later call tries again.
        /// </summary>
        public void InitResourceDic()
        {
            if (m_dicRes != null && m_dicRes.Count > 0)
            {
                return;
            }

            // Created only when null; startGameIndex nulls them to force a rebuild.
            if(m_dicRes == null)
		    {
                m_dicRes = new Dictionary<string, string>();
                m_lAssetbundles = new HashSet<string>();

                m_lAssetbundles.Add("assetbundle_CommonRes");
                m_lAssetbundles.Add("effect_CommonRes");
            }

            if (UnityEngine.Application.isPlaying && !GameCommonInfo.bGameUpdated)
            {
                return;
            }

		    // Tables 176, 189 and 126 hold resource rows, and table 188 holds scene packs, whose
		    // names are handled by InitScenePack.
		    Dictionary<int, BaseConfigData> dicResources = ConfigDataManagerCenter.getInstance().getDataArray(176);
		    InitResourcesDicInner(dicResources);

		    dicResources = ConfigDataManagerCenter.getInstance().getDataArray(189);
		    InitResourcesDicInner(dicResources);
		
		    dicResources = ConfigDataManagerCenter.getInstance().getDataArray(126);
		    InitResourcesDicInner(dicResources);

            dicResources = ConfigDataManagerCenter.getInstance().getDataArray(188);
            InitScenePack(dicResources);
        }

        /// <summary>
        /// Adds each resource row to the maps. Names are cut to the bare file name, type 2 rows get
        /// a "_city" alias, and type 3 rows with a numeric name use the role's model id. Every
        /// bundle maps to itself, and rows outside the game pack are noted as resource-pack
        /// bundles.
        /// </summary>
        void InitResourcesDicInner(Dictionary<int, BaseConfigData> dics)
        {
            RoleConfigData conf = null;
            int x = 0;
            string path;
            int startIndex;
            int endIndex;
            foreach (ResourceConfigData reconf in dics.Values)
            {
                path = reconf.sName;
                // The alias uses the full name before it is cut: "town/map.prefab" gives
                // "town/map.prefab_city".
                if (reconf.nType == 2)
                {
                    string s = string.Format("{0}_city", path);

					if (!m_dicRes.ContainsKey(s))
					{
					    m_dicRes.Add(s, reconf.sAssetbundle);
					}
                }
                else if (reconf.nType == 3 && int.TryParse(path, out x))
                {
                    // A numeric name is a role id in table 2, replaced by that role's model id. An
                    // unknown role keeps the number.
                    conf = ConfigDataManagerCenter.getInstance().getData(2, x) as RoleConfigData;
                    if (null != conf)
                    {
                        path = conf.getModelID().ToString();
                    }
                }
                // The name is cut to the part between the last "/" and the last ".", so
                // "model/role/1001.prefab" becomes "1001". A name with no "/" or no "." is left
                // whole.
                startIndex = path.LastIndexOf("/");
                endIndex = path.LastIndexOf(".");
				if (startIndex != -1 && endIndex != -1)
				{
					startIndex = startIndex + 1;
					path = path.Substring(startIndex, endIndex - startIndex);
				}

				// The first row for a name wins; later rows with the same name are ignored.
				if ( !m_dicRes.ContainsKey(path))
              {
                  m_dicRes.Add(path, reconf.sAssetbundle);
                  // Effect bundles also map "name_Left", so "fx/hit.prefab" in "effect_skill"
                  // gives both "hit" and "hit_Left".
                  if (reconf.sAssetbundle.IndexOf("effect_") == 0)
                  {
                      string sLefthand = String.Format("{0}_Left", path);
                      m_dicRes.Add(sLefthand, reconf.sAssetbundle);
                  }
              }
            if (!m_dicRes.ContainsKey(reconf.sAssetbundle))
            {
                m_dicRes.Add(reconf.sAssetbundle, reconf.sAssetbundle);
            }

            m_lAssetbundles.Add(reconf.sAssetbundle);

            // Bundles whose rows are not marked as game pack (nGamePack 1) are counted as
            // resource-pack content for isInResourcePack.
            if (reconf.nGamePack != 1 && !m_hAssetInResourcePack.Contains(reconf.sAssetbundle))
            {
                m_hAssetInResourcePack.Add(reconf.sAssetbundle);
            }
            }
        }

        /// <summary>
        /// Maps scene-pack names to their bundles the same way, with "levels/lv001.unity" giving
        /// "lv001". A name with no "/" starts from its first character.
        /// </summary>
        void InitScenePack(Dictionary<int, BaseConfigData> dics)
        {
            string path;
            int startIndex;
            int endIndex;
            foreach (ResourceConfigData reconf in dics.Values)
            {
                path = reconf.sName;
                startIndex = path.LastIndexOf("/");
                startIndex = startIndex + 1;
                endIndex = path.LastIndexOf(".");
                path = path.Substring(startIndex, endIndex - startIndex);

                if (!m_dicRes.ContainsKey(path))
                {
                    m_dicRes.Add(path, reconf.sAssetbundle);
                }

                if (!m_dicRes.ContainsKey(reconf.sAssetbundle))
                {
                    m_dicRes.Add(reconf.sAssetbundle, reconf.sAssetbundle);
                }

                m_lAssetbundles.Add(reconf.sAssetbundle);
            }
        }

		/// <summary>
		/// Maps avatar rows to bundles. Type 1 maps the avatar id and "&lt;id&gt;_city" to the
		/// career bundle. Types 2 to 4 map the vehicle model id to "boat", "car" or "airship".
		/// Other types are skipped.
		/// </summary>
		void InitAvatarResourcesDicInner(Dictionary<int, BaseConfigData> dics)
		{
			string config_id = String.Empty;
			string sAssetbundle = String.Empty;
			string city_alias = String.Empty;
			
			BoatModelConfigData shipConfig = null;
			
			foreach (RoleClothConfigData avatar in  dics.Values)
			{
				city_alias = String.Empty;
				
				if (avatar.getAvatarType() == 1)
				{
					config_id = avatar.getAvatarID().ToString();
					sAssetbundle = avatar.getCareer().ToString();
					city_alias = StringUtils.combine(avatar.getAvatarID(), "_city");
					
				}
				else if (avatar.getAvatarType() == 2 || avatar.getAvatarType() == 3 || avatar.getAvatarType() == 4)
				{
					// The model id comes from table 133 for the avatar's id.
					shipConfig = ConfigDataManagerCenter.getInstance().getData(133, avatar.getAvatarID()) as BoatModelConfigData;
					if (null != shipConfig)
						config_id = shipConfig.getModel().ToString();
					
					if (avatar.getAvatarType() == 2)
					{
						sAssetbundle = "boat";
					}
					else if (avatar.getAvatarType() == 3)
					{
						sAssetbundle = "car";
					}
					else if (avatar.getAvatarType() == 4)
					{
						sAssetbundle = "airship";
					}
					
					
				}
				else
				{
					continue;
				}
				
				if (!m_dicRes.ContainsKey(config_id))
					m_dicRes.Add(config_id, sAssetbundle);
				
				if (!string.IsNullOrEmpty(city_alias))
				{
					if (!m_dicRes.ContainsKey(city_alias))
						m_dicRes.Add(city_alias, sAssetbundle);
				}
				
				if (!m_dicRes.ContainsKey(sAssetbundle))
				{
					m_dicRes.Add(sAssetbundle, sAssetbundle);
				}
				
				m_lAssetbundles.Add(sAssetbundle);
			}
		}
		
		/// <summary>
		/// Maps id 20 plus each career id to that career's bundle, so career 3 gives "23" mapped to
		/// "3".
		/// </summary>
		void InitCampusRoleResourcesDicInner()
		{
			string config_id = String.Empty;
			string sAssetbundle = String.Empty;
			
			for (int i = 0, count = CareerDefine.careerIdList.Length; i < count; ++i)
			{
				config_id = (20 + CareerDefine.careerIdList[i]).ToString();
				sAssetbundle = CareerDefine.careerIdList[i].ToString();
				
				if (!m_dicRes.ContainsKey(config_id))
					m_dicRes.Add(config_id, sAssetbundle);
			}
		}
		
		/// <summary>
		/// Maps the model id of each type 1 boat to the shared "boat" bundle.
		/// </summary>
		void InitStoryBoatResourcesDicInner(Dictionary<int, BaseConfigData> dics)
		{
			string config00_id = string.Empty;
			string sAssetbundle00 = "boat";
			foreach (BoatModelConfigData avatar in dics.Values)
			{
				if (avatar.getType() == 1)
				{
					config00_id = avatar.getModel().ToString();
					if (!m_dicRes.ContainsKey(config00_id))
					{
						m_dicRes.Add(config00_id, sAssetbundle00);
					}
					
					if (!m_dicRes.ContainsKey(sAssetbundle00))
					{
						m_dicRes.Add(sAssetbundle00, sAssetbundle00);
					}
					m_lAssetbundles.Add(sAssetbundle00);
				}
			}
		}
		
		/// <summary>
		/// Maps each pet's model id to the shared "pets" bundle, through the role in table 2 named
		/// by the pet's first config id; pets with no such role are skipped.
		/// </summary>
		void InitNPetResourcesDicInner(Dictionary<int, BaseConfigData> dics)
		{
			string sAssetbundle00 = "pets";
			string config00_id = string.Empty;
			
			RoleConfigData conf_npc = null;
			foreach (NPetConfigData petConfig in dics.Values)
			{
				conf_npc = ConfigDataManagerCenter.getInstance().getData(2, petConfig.getConfigID(1)) as RoleConfigData;
				
				if (null == conf_npc)
					continue;
				
				config00_id = conf_npc.getModelID().ToString();
				if (!m_dicRes.ContainsKey(config00_id))
				{
					m_dicRes.Add(config00_id, sAssetbundle00);
					
				}
				
				if (!m_dicRes.ContainsKey(sAssetbundle00))
				{
					m_dicRes.Add(sAssetbundle00, sAssetbundle00);
				}
				
				m_lAssetbundles.Add(sAssetbundle00);
			}
		}

        /// <summary>
        /// Where a resource is loaded from, as decided by isAssetbundle.
        /// </summary>
        public enum ResourceType
        {
            Resource_LocalResource,
            Resource_AssetBundle,
            Resource_ResourcePack,          
        }

        /// <summary>
        /// Decides how a resource is loaded, and builds the resource maps first if needed. With the
        /// updater off, known names and effect URLs load as bundles and everything else from the
        /// build's resources. With it on, effect and assetbundle markers in the URL mean a bundle,
        /// a .kpz URL means a resource pack, and otherwise a name found as key or value in m_dicRes
        /// means a bundle.
        /// </summary>
        public ResourceType isAssetbundle(string filename, string url)
        {

            InitResourceDic();

            if (!GameCommonInfo.turn_on_updater)
            {
                if (m_dicRes.ContainsKey(filename) || m_lAssetbundles.Contains(filename) || url.Contains("effect/"))
                {
                    return ResourceType.Resource_AssetBundle;
                }
                else
                {
                    return ResourceType.Resource_LocalResource;
                }
            }
            if (url.Contains("effect_") || url.Contains("effect/") || url.Contains("assetbundle_"))
            {
                return ResourceType.Resource_AssetBundle;
            }
            if (url.EndsWith(".kpz"))
            {
                return ResourceType.Resource_ResourcePack;
            }
            else
            {
                int nRet;
                // ContainsValue scans the whole map, so this lookup grows with the number of
                // mapped names.
                if (m_dicRes.ContainsKey(filename) || m_dicRes.ContainsValue(filename))
                {
                    nRet = (int)ResourceType.Resource_AssetBundle;
                }
                else
                {
                    nRet = (int)ResourceType.Resource_LocalResource;
                }
                return (ResourceType)nRet;
            }
        }

        /// <summary>
        /// Starts the WWW chain with the first queued file and the index at 1, so loadasset goes on
        /// from the second. With an empty queue nothing happens and the update is not marked over
        /// here.
        /// </summary>
        public IEnumerator startDownloadAssetbundles()
        {
            if (m_need_download_url.Count > 0)
            {
                m_next_download_index = 1;
                yield return StartCoroutine(loadasset(m_need_download_url[0].url, true));
            }

			yield return true;
		}

        /// <summary>
        /// Deletes everything under persistentDataPath, including the saved version list, so the
        /// next start behaves like a fresh install.
        /// </summary>
        public static void clearLocalData()
        {
            string localPath = UnityEngine.Application.persistentDataPath;
            DeleteFolder(localPath);
        }

        /// <summary>
        /// Empties a folder recursively, clearing read-only files so File.Delete does not throw,
        /// and deleting each emptied subfolder. The folder itself is kept.
        /// </summary>
        public static void DeleteFolder(string dir)
        {
            foreach (string d in Directory.GetFileSystemEntries(dir))
            {
                if (File.Exists(d))
                {  //Checks file  
                    FileInfo fi = new FileInfo(d);
                    if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        fi.Attributes = FileAttributes.Normal;
                    }                                                        //Defines the file as Normal (else will return exception)  
                    File.Delete(d);                                                //Deletes the file  
                }
                else
                {
                    DirectoryInfo d1 = new DirectoryInfo(d);                   //Creates an instance of DirectoryInfo class  
                    if (d1.GetFileSystemInfos().Length != 0)                  //Checks if the subdirectories have any entries  
                    {
                        DeleteFolder(d1.FullName);                            //If condition is true recursively calls the Function  
                    }
                    Directory.Delete(d);                                    //Deletes the empty folders.  
                }
            }
        }

        /// <summary>
        /// Leaves an existing folder empty, or creates a missing one.
        /// </summary>
        public static void CheckClearFolder(string dir)
        {
            if (Directory.Exists(dir))
            {
                DeleteFolder(dir);
            }
            else
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// When the shipped config pack name equals the server's and differs from the saved one,
        /// deletes from persistentDataPath/Assets every file name found in the build's Config
        /// folder, skipping .meta files, so the shipped config takes effect. In every other case
        /// nothing is deleted.
        /// </summary>
        private void removeOldConfig()
        {
            string sOldConfigName = getConfigPackName(m_pNewVer);
            string sOwnConfigName = getConfigPackName(dicOwnConfig);

            string sPeristentConfigName = string.Empty;
            if (dicPersistentConfig != null)
            {
                sPeristentConfigName = getConfigPackName(dicPersistentConfig);
            }

            // It uses dicOwnConfig and dicPersistentConfig, which analysisLocalVersion sets to
            // null when it finishes.
            if (!sOwnConfigName.Equals(sOldConfigName) || sOldConfigName.Equals(sPeristentConfigName))
            {
                return;    
            }

            ApplicationFacade.getInstance().SendNotification("GAME_UNZIP_LOCALDATA_START");
            string localPath = UnityEngine.Application.persistentDataPath;
            checkCreateDir("Assets/");

            string sDataPath = string.Format("{0}/{1}", Application.dataPath, "Config");
            if (!Directory.Exists(sDataPath))
            {
                return;
            }

            string[] filesInConfig = Directory.GetFileSystemEntries(sDataPath);
			foreach (string file in filesInConfig)
			{
				if (File.Exists(file))
				{
					// The file name is cut after the last backslash, which matches Windows-style
					// paths.
					string fileName = file.Substring(file.LastIndexOf("\\") + 1);

					if (fileName.Contains(".meta"))
					{
						continue;
					}
                    
                    string checkFile = string.Format("{0}/Assets/{1}", localPath, fileName);

                    if (File.Exists(checkFile))
                    {
                        File.Delete(checkFile);
                    }
				}
			}
        }



        bool isConfigPack(string name)
        {
            return name.Contains("xmlconfig");
        }

        /// <summary>
        /// Returns the first key containing "xmlconfig", or an empty string when there is none or
        /// the map is null.
        /// </summary>
        string getConfigPackName(Dictionary<string, BaseConfigData> dicConfig)
        {
            
            if(dicConfig != null)
            {
                foreach (KeyValuePair<string, BaseConfigData> pair in dicConfig)
                {
                    if (isConfigPack(pair.Key))
                    {
                        return pair.Key;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Size from the server entry for a key, or 0 when the key is not listed.
        /// </summary>
        public long getConfigPackSizeByName(string packName)
        {
            if (m_pNewVer != null && m_pNewVer.ContainsKey(packName))
            {
                VersionConfigData config = m_pNewVer[packName] as VersionConfigData;
                if (config != null)
                {
                    return config.m_size;
                }
            }

            return 0;
        }

        /// <summary>
        /// Empties persistentDataPath/Assets, including the saved version list.
        /// </summary>
        protected void clearPersistentAssets()
        {
            string sDataPath = string.Format("{0}/{1}", Application.persistentDataPath, "Assets");
            if (Directory.Exists(sDataPath))
            {
                DeleteFolder(sDataPath);
            }
        }

        /// <summary>
        /// Wipes persistent data but keeps top-level files whose path contains ".xml"; subfolders
        /// are emptied.
        /// </summary>
        public void clearPersistentData()
        {
            clearPersistentAssets();

            string sDataPath = Application.persistentDataPath;

            string[] filesInConfig = Directory.GetFileSystemEntries(sDataPath);

            foreach (string file in filesInConfig)
            {
                if (File.Exists(file))
                {
                    // playerprefs.xml will lost data
                    if (file.IndexOf(".xml") == -1)
                    {
                        File.Delete(file);//直接删除其中的所有文件
                    }
                }
                else
                {

                    DeleteFolder(file);//递归删除子文件夹
                }
            }
        }

        /// <summary>
        /// Empties the cached dynamic images, so every image counts as changed on the next MD5
        /// list.
        /// </summary>
        protected void clearImageCache()
        {
            string sDataPath = string.Format("{0}/{1}", Application.persistentDataPath, "Images");
            if (Directory.Exists(sDataPath))
            {
                DeleteFolder(sDataPath);
            }
        }
	
        /// <summary>
        /// Unpacks the packs listed in config table 230 from StreamingAssets when needed,
        /// announcing start and end through notifications. An empty list ends at once.
        /// </summary>
        public void startUnzipAssetbundles()
        {
            m_nUnzipIndex = 0;
            // With the updater off no version file is compared (analysisLocalVersion runs on the downloaded one), so the
            // packs shipped in StreamingAssets are unpacked at each start, as on a new install.
            if (bNeedUnzip || !GameCommonInfo.turn_on_updater)
            {
                lUzipList = new List<string>();
                // Rows that are not StreamingResConfig are skipped.
                Dictionary<int, BaseConfigData> config = ConfigDataManagerCenter.getInstance().getDataArray(230);
                if (config != null)
                {
                    Debug.Log(string.Format("zip count {0}", config.Count));
                    StreamingResConfig res;
                    foreach (KeyValuePair<int, BaseConfigData> pair in config)
                    {
                        res = pair.Value as StreamingResConfig;
                        if (res != null)
                        {
                            lUzipList.Add(res.sPackName);
                        }
                    }
                }

                if (lUzipList.Count > 0)
                {
                    ApplicationFacade.sendNotify("GAME_UNZIP_LOCALDATA_START", null);
                    StartCoroutine(doUnzipAssetbundle());
                }
                else
                {
                    bNeedUnzip = false;
                    ApplicationFacade.sendNotify("GAME_UNZIP_LOCALDATA_END", null);
                }
            }
            else
            {
                bNeedUnzip = false;
                ApplicationFacade.sendNotify("GAME_UNZIP_LOCALDATA_END", null);
            }
            // Runs before the unzip coroutine has done any work, so while bNeedUnzip is still true
            // the saved flag stays "0"; doUnzipAssetbundle saves again at the end.
            saveLocalVersion();
        }



        /// <summary>
        /// True when no unpacking is needed. Otherwise it depends on the check pass: true once its
        /// index has passed the end or reset to -1, and false while lstrAssetbundles is null or
        /// empty.
        /// </summary>
        public bool isUnzipAssetbundlesOver()
        {
            if (!bNeedUnzip)
	        {
		         return true;
	        }

            if (lstrAssetbundles != null && lstrAssetbundles.Length > 0 )
            {
                if (m_nUnzipIndex >= lstrAssetbundles.Length)
                {
                    return true;
                }
                else if (m_nUnzipIndex == -1)
                {
                    return true;
                }
            }
            return false;
        }

        public int getCurrentUnZipIndex()
        {
            return m_nUnzipIndex;
        }

        public int getTotalUnZipCount()
        {
            if (lstrAssetbundles != null)
            {
                return lstrAssetbundles.Length;
            }
            return 0;
        }

        /// <summary>
        /// Starts the check pass over every known bundle, unpacking from StreamingAssets any bundle
        /// missing from persistent storage.
        /// </summary>
        void checkAssetbundles()
        {
            InitResourceDic();
            m_nUnzipIndex = 0;
            // Snapshots the set so the coroutine can go by index.
            lstrAssetbundles = m_lAssetbundles.ToArray();

            StartCoroutine(doCheckAssetbundles());
        }

        /// <summary>
        /// Handles one bundle per coroutine and starts a new coroutine for the next. At the end it
        /// resets the index to -1 and runs the resource check when the updater is on.
        /// </summary>
        private IEnumerator doCheckAssetbundles()
        {
            if (m_nUnzipIndex < m_lAssetbundles.Count)
            {
                string locpath = string.Format("{0}/{1}.kpz", Application.streamingAssetsPath, lstrAssetbundles[m_nUnzipIndex]);

                string destAb = string.Format("{0}/Assets/{1}.kassetbundle", Application.persistentDataPath, lstrAssetbundles[m_nUnzipIndex]);
                // Skipped when the bundle is already unpacked or no shipped pack exists for it.
                if (File.Exists(destAb) || !File.Exists(locpath))
                {
                    m_nUnzipIndex += 1;

                    StartCoroutine(doCheckAssetbundles());
                }
                else
                {
                    m_bSomeResourcesRemoved = true;
                    WWW www = new WWW(locpath);
                    yield return www;
                    if (www.isDone)
                    {
                        if (www.error == null)
                        {

                            string destPath = string.Format("{0}/Assets/{1}.kpz", Application.persistentDataPath, lstrAssetbundles[m_nUnzipIndex]);
                            FileInfo file = new FileInfo(destPath);
                            if (file.Exists)
                            {
                                file.Delete();	//Delete
                            }
                            Stream sw = file.Create();	//Create new
                            sw.Write(www.bytes, 0, www.bytes.Length);
                            sw.Close();	//Close
                            sw.Dispose();	//Destroy Instance
                            // The pack is written to Assets, unpacked there and then deleted,
                            // leaving only the bundle.
                            ZipHelper.UnZip(destPath, string.Format("{0}/Assets", Application.persistentDataPath), string.Empty, true);

                            File.Delete(destPath);
                        }
                        else
                        {
                            if (DebugInfo.DEBUG)
                            {
                                Debug.Log("load error");
                            }
                        }
                        m_nUnzipIndex += 1;
                        StartCoroutine(doCheckAssetbundles());
                    }
                }
            }
            else
            {
                // -1 makes isUnzipAssetbundlesOver true.
                m_nUnzipIndex = -1;       
                if (GameCommonInfo.turn_on_updater)
                    checkUpdateResources();
            }
        }
        int nabzip;

        /// <summary>
        /// Percent of shipped packs unpacked: 3 of 8 gives 100 * 3 / 8 = 37, with integer division.
        /// With no list it reports 100.
        /// </summary>
        public int getUnzipProgress()
        {
            if (lUzipList != null && lUzipList.Count > 0)
            {
                return 100 * m_nUnzipIndex / lUzipList.Count;
            }

            return 100;
        }

        /// <summary>
        /// Unpacks one shipped pack per coroutine, by copying it with WWW into Assets, extracting
        /// it there and deleting the copy, then starts the next one. An unpack error is logged and
        /// the pass goes on. At the end it clears bNeedUnzip, saves zip "1" and sends
        /// GAME_UNZIP_LOCALDATA_END.
        /// </summary>
        private IEnumerator doUnzipAssetbundle()
        {
            if (m_nUnzipIndex < lUzipList.Count)
            {
                // WWW is used because StreamingAssets may not be a plain folder on every platform.
                string locpath = string.Format("{0}/{1}", Application.streamingAssetsPath, lUzipList[m_nUnzipIndex]);
                Debug.Log(string.Format("unzip {0}", locpath));
                WWW www = new WWW(locpath);
                yield return www;
                if (www.isDone)
                {
                    if (www.error == null)
                    {
                        string destPath = string.Format("{0}/Assets/{1}", Application.persistentDataPath, lUzipList[m_nUnzipIndex]);
                        Debug.Log(string.Format("unzip {0}", destPath));
                        FileInfo file = new FileInfo(destPath);
                        if (file.Exists)
                        {
                            file.Delete();	//Delete
                        }
                        Stream sw = file.Create();	//Create new
                        sw.Write(www.bytes, 0, www.bytes.Length);
                        sw.Close();	//Close
                        sw.Dispose();	//Destroy Instance

                        string sunzip = Path.GetDirectoryName(destPath);
                        try
                        {
                            ZipHelper.UnZip(destPath, string.Format("{0}/Assets", Application.persistentDataPath), string.Empty, true);
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e.Message);
                        }

                        File.Delete(destPath);
                       
                    }
                    else
                    {
                        Debug.Log(string.Format("load error {0}", locpath));
                    }
                    // The index also moves past a pack that failed to load, so one bad pack does
                    // not stop the pass.
                    m_nUnzipIndex++;
                    
                    StartCoroutine(doUnzipAssetbundle());
                }
            }
            else
            {
                m_nUnzipIndex = -1;
                bNeedUnzip = false;
                saveLocalVersion();
                ApplicationFacade.sendNotify("GAME_UNZIP_LOCALDATA_END", null);
            }
        }

        /// <summary>
        /// Needs m_lAssetbundles, so InitResourceDic must have run.
        /// </summary>
        public bool HasAssetBundle(string name)
        {
            return m_lAssetbundles.Contains(name);
        }

        /// <summary>
        /// copy resource in unity into local
        /// </summary>
        public void copyResourceAssetbundleInUnity()
        {
            // Copies the bundles from two project folders straight into persistent storage and
            // marks no unpack pass as running.
            m_nUnzipIndex = -1;
            // Relative paths are resolved against the process working directory; when a folder is
            // missing it is skipped.
            string sDirectory = "Assets/AssetBundle/Android/Resource";
            copyResourceAssetbundleInUnityDir(sDirectory);
            sDirectory = "Assets/AssetBundle/Android/GameResource";
            copyResourceAssetbundleInUnityDir(sDirectory);
        }

        private void copyResourceAssetbundleInUnityDir(string sDirectory)
        {
            if (!Directory.Exists(sDirectory))
            {
                return ;
            }
            string[] files = Directory.GetFiles(sDirectory);

            string name;
            string destPath;
            int cnt = files.Length;
            string tmpf;
            for (int idx = 0; idx < cnt; idx++)
            {
                tmpf = files[idx];
                if (tmpf.EndsWith(".kassetbundle") && File.Exists(tmpf))
                {
                    name = Path.GetFileName(tmpf);
                    destPath = string.Format("{0}/Assets/{1}", Application.persistentDataPath, name);
                    if (File.Exists(destPath))
                    {
                        File.Delete(destPath);
                    }
                    File.Copy(tmpf, destPath);
                }
            }
        }

        public string getResourcePackUrl()
        {
            return m_sResourcePack;
        }

        /// <summary>
        /// Fetches a URL with a changed query and passes the UTF-8 text to cb. On error cb is not
        /// called.
        /// </summary>
        private IEnumerator LoadTextFile(string url, System.Action<string> cb)
        {
            PathUtils.randomURL(ref url);
            var www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                byte[] uncBytes = www.bytes;
                string res = System.Text.Encoding.UTF8.GetString(uncBytes);
                cb(res);
                www.Dispose();
            }
        }

        /// <summary>
        /// Like LoadTextFile, but cb always runs, with false and an empty string on error.
        /// </summary>
        private IEnumerator LoadTextFileWithError(string url, System.Action<bool, string> cb)
        {
            PathUtils.randomURL(ref url);
            var www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                byte[] uncBytes = www.bytes;
                string res = System.Text.Encoding.UTF8.GetString(uncBytes);
                cb(true, res);
                www.Dispose();
            }
            else
            {
                cb(false, string.Empty);
                www.Dispose();
            }
        }

        /// <summary>
        /// Asks the notice service for the current server's maintenance notice and waits for the
        /// reply. Returns whether the request succeeded; the text goes into result.
        /// </summary>
        public bool RequestMaintenanceNotice(ref string result)
        {
            HttpWebResponseUtility util = new HttpWebResponseUtility();
            string sPost = string.Format("{0}?action=get&server_id={1}", GameCommonInfo.MAIN_NOTICE_URL,
                GameCommonInfo.SERVER_ID);
            bool success = util.TryGetPHPRequestResponse(sPost, ref result, 5);
            return success;
        }

        /// <summary>
        /// Starts loading the image MD5 list once per session; the map created here also stops
        /// later calls. URLs are reloaded first so the image URL is current.
        /// </summary>
        public void LoadDynamicTextureMD5File()
        {
            if (m_dynamicTextureMap != null)
            {
                return;
            }
            m_dynamicTextureMap = new Dictionary<string, TextureLoadInfo>();
            loadUrlConfig();

            this.LoadDynamicTextureMD5FileInner(1);
        }

        /// <summary>
        /// Fetches the image MD5 list, retrying retry more times on failure. On success it parses
        /// every node, starts the images whose requests came in early, and turns on lazy loading.
        /// </summary>
        protected void LoadDynamicTextureMD5FileInner(int retry = 1)
        {
            string url = m_imageMD5URL;

            StartCoroutine(this.LoadTextFileWithError(url, (bool success, string txt) =>
            {
                if (!success)
                {
                    // When the retries run out nothing more happens, and waiting requests stay
                    // queued.
                    if (retry > 0)
                    {
                        this.LoadDynamicTextureMD5FileInner(retry - 1);
                    }
                    return;
                }
                Eltania.XmlReader.ReadXmlNodes(txt, OnReadDynamicTextreMD5, null);

                m_dynamicMD5Loaded = true;
                foreach (TextureLoadInfo info in m_dynamicTextureMap.Values)
                {
                    if (info.waiting)
                    {
                        info.waiting = false;
                        this.LoadDynamicTextureInner(info);
                    }
                }

                ApplicationControllerCenter.getInstance().loadApplicationController().activeLazyLoad();
            }));
        }

        /// <summary>
        /// Same parsing as the success path in LoadDynamicTextureMD5FileInner, without turning on
        /// lazy loading.
        /// </summary>
        protected void handleImageMD5Download(string txt)
        {
            Eltania.XmlReader.ReadXmlNodes(txt, this.OnReadDynamicTextreMD5, null);

            m_dynamicMD5Loaded = true;
            foreach (TextureLoadInfo info in m_dynamicTextureMap.Values)
            {
                if (info.waiting)
                {
                    info.waiting = false;
                    this.LoadDynamicTextureInner(info);
                }
            }
        }

        /// <summary>
        /// Handles one node of the image MD5 list. image nodes record the checksum and whether the
        /// local copy is stale; loc nodes file the path into a mediator list by category; locs sets
        /// intervals; download nodes become lazy-load entries unless pf is 2.
        /// </summary>
        protected void OnReadDynamicTextreMD5(string nodeName, SecurityElement xmlElement, object param = null)
        {
            if (nodeName.Equals("image"))
            {
                string filePath = ConfigDataUtility.getXmlAttribute(xmlElement, "path");
                string type = ConfigDataUtility.getXmlAttribute(xmlElement, "type");
                string md5 = ConfigDataUtility.getXmlAttribute(xmlElement, "md5sum");

                TextureLoadInfo info = null;
                if (m_dynamicTextureMap.ContainsKey(filePath))
                {
                    info = m_dynamicTextureMap[filePath];
                }
                else
                {
                    info = new TextureLoadInfo();
                    m_dynamicTextureMap.Add(filePath, info);
                }
                info.filePath = filePath;
                info.fileLocalPath = PathUtils.getFile(filePath);
                info.type = 0;
                info.md5 = md5;
                // An image with queued callbacks is marked waiting so the list handler loads it
                // after parsing.
                info.waiting = info.hasCallbak();
               
                // A missing folder or file means the image must be downloaded.
                string sPath = string.Format("{0}/Images/", Application.persistentDataPath);
                if (!Directory.Exists(sPath))
                {
                    info.update = true;
                }
                else
                {
                    string f = string.Format("{0}{1}", sPath, info.fileLocalPath);
                    if (!File.Exists(f))
                    {
                        info.update = true;
                    }
                    else
                    {
                        // The stored checksum sits next to the image, at the image path with its
                        // extension cut off; the image is stale when the text differs from the
                        // listed md5.
                        string destPath = f;
                        int index = destPath.LastIndexOf(".");
                        if (index != -1)
                        {
                            destPath = destPath.Substring(0, index);
                        }

                        string txt = File.ReadAllText(destPath);
                        info.update = !txt.Equals(md5);
                    }
                }
            }
            else if (nodeName.Equals("loc"))
            {
                string filePath = ConfigDataUtility.getXmlAttribute(xmlElement, "path");
                string type = ConfigDataUtility.getXmlAttribute(xmlElement, "type");

                TextureLoadInfo info = null;
                if (m_dynamicTextureMap.ContainsKey(filePath))
                {
                    info = m_dynamicTextureMap[filePath];
                }
                else
                {
                    info = new TextureLoadInfo();
                    m_dynamicTextureMap.Add(filePath, info);
                }

                // A type that is not a number leaves info.type at 0, which matches no category.
                int.TryParse(type, out info.type);

                if (info.type == DYNAMIC_IMAGE_TYPE_LOADING)
                {
                    if (!LoadMediator.loadingBgs.Contains(filePath))
                    {
                        LoadMediator.loadingBgs.Add(filePath);
                    }
                }
                else if (info.type == DYNAMIC_IMAGE_TYPE_POP)
                {
                    if (!CommonWindowMediator.m_popImages.Contains(filePath))
                    {
                        CommonWindowMediator.m_popImages.Add(filePath);
                    }
                }
                else if (info.type == DYNAMIC_IMAGE_TYPE_UPDATE)
                {
                    if (!UpdateMediator.updateBgs.Contains(filePath))
                    {
                        UpdateMediator.updateBgs.Add(filePath);
                    }
                }
            }
            else if (nodeName.Equals("locs"))
            {
                UpdateMediator.updateBgChangeInterval = ConfigDataUtility.getFloatXmlAttribute(xmlElement, "interval");
                LoadApplicationController.lazyLoadInterval = ConfigDataUtility.getFloatXmlAttribute(xmlElement, "lazy_load");
            }
            else if (nodeName.Equals("download"))
            {
                int pf = ConfigDataUtility.getIntXmlAttribute(xmlElement, "pf");

                // Entries with pf 2 are skipped here.
                if (pf == 2)
                {
                    return;
                }
                string path = ConfigDataUtility.getXmlAttribute(xmlElement, "path");
                string ext = ConfigDataUtility.getXmlAttribute(xmlElement, "ext");
                int version = ConfigDataUtility.getIntXmlAttribute(xmlElement, "version");
                int type = ConfigDataUtility.getIntXmlAttribute(xmlElement, "type");

                ApplicationControllerCenter.getInstance().loadApplicationController().addLazyLoad(path, ext, version, type);
            }
        }

        /// <summary>
        /// Fetches a URL with a changed query and passes the WWW to cb, or null on error. The WWW
        /// is disposed right after cb returns, so cb must take what it needs during the call.
        /// </summary>
        private IEnumerator LoadTexture(string url, global::UIStatic.UIDelegate<WWW> cb)
        {
            PathUtils.randomURL(ref url);
            var www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                cb(www);
            }
            else
            {
                Debug.LogError(StringUtils.combine("load texture failed: ", url, " with error: ", www.error));
                cb(null);
            }
            www.Dispose();
            www = null;
        }

        /// <summary>
        /// Gives callback the texture for an image path. Before the MD5 list is in, the request is
        /// queued and the list is loaded. After that, an unlisted path is ignored, a cached texture
        /// is returned at once, and otherwise the callback joins the load, which starts unless
        /// already running.
        /// </summary>
        public void LoadDynamicTexture(string filePath, global::UIStatic.UIDelegate<Texture> callback)
        {
            // Early requests are kept with waiting set, and the list handler starts them.
            if (!m_dynamicMD5Loaded)
            {
                TextureLoadInfo newInfo;
                if (!m_dynamicTextureMap.ContainsKey(filePath))
                {
                    newInfo = new TextureLoadInfo();
                    newInfo.filePath = filePath;
                    newInfo.waiting = true;
                    m_dynamicTextureMap.Add(filePath, newInfo);
                }
                else 
                {
                    newInfo = m_dynamicTextureMap[filePath];
                }

                
                newInfo.addCallback(callback);
                this.LoadDynamicTextureMD5File();
                return;
            }

            // The callback is never called for a path missing from the MD5 list.
            if (!m_dynamicTextureMap.ContainsKey(filePath))
            {
                return;
            }

            TextureLoadInfo info = m_dynamicTextureMap[filePath];
            if (info.texture != null)
            {
                if (callback != null)
                {
                    callback(info.texture);
                }
                return;
            }

            info.addCallback(callback);
            // A second request during a load only adds its callback; callAll serves both.
            if (info.loading)
            {
                return;
            }

            this.LoadDynamicTextureInner(info);
        }

        /// <summary>
        /// A stale image is fetched from the server and any other from its local copy, with one
        /// retry.
        /// </summary>
        protected void LoadDynamicTextureInner(TextureLoadInfo info)
        {
            string path = string.Empty;
            if (info.update)
            {
                path = PathUtils.combine(m_url_base, info.filePath);
            }
            else
            {
               path = GetDynamicTextureLocalPath(info.fileLocalPath, true);
            }

            info.loading = true;
            this.OnLoadTextureInner(info.filePath, path, 1);
        }

        /// <summary>
        /// Loads a texture, retrying retry more times on failure. On success it stores the texture,
        /// saves a new local copy if it was stale, and calls every callback. After the last retry
        /// fails the callbacks are never called.
        /// </summary>
        protected void OnLoadTextureInner(string filePath, string path, int retry)
        {
            StartCoroutine(this.LoadTexture(path, (WWW www) =>
            {
                if (www == null)
                {
                    if (retry > 0)
                    {
                        if (DebugInfo.DEBUG)
                        {
                            Debug.LogWarning(StringUtils.combine("load texture failed:", filePath, " and retry left:", retry));
                        }
                        
                        --retry;
                        this.OnLoadTextureInner(filePath, path, retry);
                    }
                }
                else if (m_dynamicTextureMap.ContainsKey(filePath))
                {
                    TextureLoadInfo info = m_dynamicTextureMap[filePath];
                    info.texture = www.texture;

                    // The texture is named after its file.
                    info.texture.name = PathUtils.getFileName(info.filePath);

                    // update is cleared once the copy is saved, so the next load reads the local
                    // file.
                    if (info.update)
                    {
                        info.update = false;
                        this.SaveDynamicTextureLocal(info, www);
                    }
                    info.loading = false;
                    info.callAll();

                    // 低端手机提前释放内存
                    if ((int)GameCommonInfo.nMemoryLevel <= (int)DefineConst.MemoryLevel.Level_LowEnd)
                    {
                        // On low-end devices the reference is dropped after the callbacks, so the
                        // next request loads the image again from the local copy.
                        info.texture = null;
                    }
                    
                    www = null;
                }
            }));
        }

        /// <summary>
        /// Saves the downloaded image bytes under persistentDataPath/Images and writes the md5
        /// beside it. OnReadDynamicTextreMD5 compares that file on the next list to skip unchanged
        /// images.
        /// </summary>
        protected void SaveDynamicTextureLocal(TextureLoadInfo info, WWW www)
        {
            checkCreateDir("Images/");

            string destPath = GetDynamicTextureLocalPath(info.fileLocalPath, false);
            FileInfo file = new FileInfo(destPath);
            if (file.Exists)
            {
                file.Delete();	//Delete
            }
            Stream sw = null;
            try
            {
                sw = file.Create();	//Create new
                sw.Write(www.bytes, 0, www.bytes.Length);
            }
            catch (Exception e)
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.LogError(StringUtils.combine("write image failed:", e.Message));
                }
            }
            if (sw != null)
            {
                sw.Close();	//Close
                sw.Dispose();	//Destroy Instance
            }

            // The checksum file path comes from PathUtils.getFileName of the image path; it must
            // match the extension-less path read in OnReadDynamicTextreMD5.
            destPath = GetDynamicTextureLocalPath(PathUtils.getFileName(info.filePath), false);
            File.WriteAllText(destPath, info.md5);
            www = null;
        }

        protected string GetDynamicTextureLocalPath(string fileLocalPath, bool withFile)
        {
            if (withFile)
            {
                return string.Format("file:///{0}/Images/{1}", Application.persistentDataPath, fileLocalPath);
            }
            else
            {
                return string.Format("{0}/Images/{1}", Application.persistentDataPath, fileLocalPath);
            }
            
        }
        /// <summary>
        /// Drops cached textures of one category, so later requests load them again.
        /// </summary>
        public void DisposeDynamicTextureByType(int type)
        {
            foreach (TextureLoadInfo info in m_dynamicTextureMap.Values)
            {
                if (info.type == type && info.texture != null)
                {
                    info.texture = null;
                }
            }
        }

        /// <summary>
        /// Downloads a lazy-load file with no retry, since retry is passed as 0.
        /// </summary>
        public void LazyLoadFile(LazyLoadVO vo, global::UIStatic.UIDelegate<LazyLoadVO> callback)
        {
            string url = PathUtils.combine(m_url_base, vo.downloadFile);
            this.OnLazyLoadFileInner(url, vo, callback, 0);
        }

        /// <summary>
        /// On success saves the file and calls callback; after the last failure the callback is not
        /// called.
        /// </summary>
        protected void OnLazyLoadFileInner(string downloadPath, LazyLoadVO vo, global::UIStatic.UIDelegate<LazyLoadVO> callback, int retry = 1)
        {
            StartCoroutine(this.LoadTexture(downloadPath, (WWW www) =>
            {
                if (www == null)
                {
                    if (retry > 0)
                    {
                        if (DebugInfo.DEBUG)
                        {
                            Debug.LogWarning(StringUtils.combine("lazy load file failed:", vo.downloadFile, " and retry left:", retry));
                        }
                       
                        --retry;
                        this.OnLazyLoadFileInner(downloadPath, vo, callback, retry);
                    }
                }
                else
                {
                    this.SaveLazyLoadFileLocal(vo, www);
                    www = null;
                    if (callback != null)
                    {
                        callback(vo);
                    }
                }
            }));
        }

        /// <summary>
        /// Writes the file under persistentDataPath at vo.saveFile, creating its folders, then
        /// writes the version to vo.file plus ".version". An empty saveFile writes nothing, not
        /// even the version.
        /// </summary>
        protected void SaveLazyLoadFileLocal(LazyLoadVO vo, WWW www)
        {
            if (string.IsNullOrEmpty(vo.saveFile))
            {
                return;
            }
            string sPath = PathUtils.getFilePath(vo.saveFile);
            if (!string.IsNullOrEmpty(sPath))
            {
                checkCreateDir(sPath);
            }
            string destPath = PathUtils.combine(Application.persistentDataPath, vo.saveFile);
            FileInfo file = new FileInfo(destPath);
            if (file.Exists)
            {
                file.Delete();	//Delete
            }
            Stream sw = null;
            try
            {
                sw = file.Create();	//Create new
                sw.Write(www.bytes, 0, www.bytes.Length);
            }
            catch (Exception e)
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.LogError(StringUtils.combine("write lazy load file failed:", e.Message));
                }
            }
            if (sw != null)
            {
                sw.Close();	//Close
                sw.Dispose();	//Destroy Instance
            }

            destPath = PathUtils.combine(Application.persistentDataPath, StringUtils.combine(vo.file, ".version"));
            File.WriteAllText(destPath, vo.version.ToString());
            www = null;
        }

        /// <summary>
        /// Creates the shared downloader once; every later call reuses it.
        /// </summary>
        void CreateHttpDownloader()
        {
            if (null == m_httpDown)
            {
                m_httpDown = new HttpDownloader();
            }
        }

        /// <summary>
        /// One queued download: the URL and the checksum the HTTP downloader checks, empty for the
        /// application package.
        /// </summary>
        class DownloadResourceInfo
        {
            public string url;
            public string md5;
        }
    }

}
