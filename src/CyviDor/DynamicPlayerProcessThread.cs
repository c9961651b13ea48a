/*
 * Prepares a character model, and an optional carrier model, for asynchronous player creation,
 * then reports back through the job's load callback. addData builds the creation record and queues
 * a job, skipping one whose async key is already queued. doProcess picks a cache level, reuses
 * prefabs already held by the player controller's cache or returned by the loader, and starts a
 * background or package load only for what is missing. Load completions store prefabs and mark the
 * job finished, and doLockProcess then instantiates at most one model per tick, carrier first,
 * before invoking the callback with the creation record.
 */
using UnityEngine;

namespace CyviDor
{
    public class DynamicPlayerProcessThread : DynamicProcessThread<DynamicPlayerProcessThread.PlayerLoadVO>, ILoadAssetEventListener
    {
        public class PlayerLoadVO : DynamicThreadData
        {
            public CreatePlayerAsyncVO asyncVo;
            public string asyncKey = string.Empty;
            public string url = string.Empty;
            public string carrierUrl = string.Empty;
            public CacheManager.CacheLevel cacheLevel;
            public Object prefab;
            public Object carrierPrefab;
            public global::UIStatic.UIDelegate<CreatePlayerAsyncVO> loadCallback;
            public bool carrierModelInited = false;
            public bool modelInited = false;

            public PlayerLoadVO(int rId) : base(rId)
            {
            }
        }

        private PlayerLoadVO m_currentData;

        public DynamicPlayerProcessThread(float interval, int priority = 0, int abreastCount = 1) : base(interval, priority, abreastCount)
        {

        }

        public void addData(int modelId, int carrierModelId, RoleData roleData, int sceneType, int sceneMoveType, string asyncKey,
            int defaultBehavior, global::UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> createCallback, object createParam,
            global::UIStatic.UIDelegate<CreatePlayerAsyncVO> loadCallback)
        {
            // The duplicate check covers only queued jobs, not the one currently loading; a
            // repeated asyncKey returns without queuing or calling anything.
            if (m_dataQueue.Count > 0)
            {
                int c = m_dataQueue.Count;
                for (int i = c - 1; i >= 0; i--)
                {
                    if (m_dataQueue[i].asyncKey.Equals(asyncKey))
                    {
                        return;
                    }
                }
            }


            CreatePlayerAsyncVO asyncVo = new CreatePlayerAsyncVO();
            asyncVo.modelId = modelId;
            asyncVo.carrierModelId = carrierModelId;
            asyncVo.roleData = roleData;
            asyncVo.sceneType = sceneType;
            asyncVo.sceneMoveType = sceneMoveType;
            asyncVo.defaultBehavior = defaultBehavior;
            asyncVo.createCallback = createCallback;
            asyncVo.createParam = createParam;

            PlayerLoadVO data = new PlayerLoadVO(getRuntimeId());
            data.asyncKey = asyncKey;
            data.asyncVo = asyncVo;
            data.url = ResourcePath.getModelPath(modelId);
            // A carrierModelId of 0 or less means no carrier, and the resulting empty carrierUrl
            // is what doProcess tests for.
            data.carrierUrl = asyncVo.carrierModelId > 0 ? ResourcePath.getModelPath(carrierModelId) : string.Empty;
            data.loadCallback = loadCallback;
            addData(data);
        }

        protected override void doProcess(PlayerLoadVO data)
        {
            base.doProcess(data);

            if (!isRuntimeData(data))
            {
                return;
            }

            m_currentData = data;

            if (m_currentData != null)
            {
                // The thread is locked before any lookup, so further jobs wait even when both
                // prefabs are already cached.
                lockThread();

                bool modelCached = false;

                // Cache level: players use Player, a pet whose owner id is MY_UID uses HostPet,
                // and everything else keeps Monster; the same level is used for every lookup and
                // cache insert of this job.
                m_currentData.cacheLevel = CacheManager.CacheLevel.Monster;
                if (m_currentData.asyncVo.roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
                {
                    m_currentData.cacheLevel = CacheManager.CacheLevel.Player;
                }
                else if (m_currentData.asyncVo.roleData.getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET && m_currentData.asyncVo.roleData.getOwnerId() == GameCommonInfo.MY_UID)
                {
                    m_currentData.cacheLevel = CacheManager.CacheLevel.HostPet;
                }

                // First try the player controller's prefab cache, keyed by model id and role
                // config id; on a miss, ask the loader for a result and register it in that cache
                // so that later jobs hit.
                m_currentData.prefab = ApplicationControllerCenter.getInstance().playerApplicationController().getExistModelPrefab(m_currentData.asyncVo.modelId, m_currentData.asyncVo.roleData.getConfigID(), m_currentData.cacheLevel);
                if (m_currentData.prefab != null)
                {
                    modelCached = true;
                }
                else
                {
                    // If this also returns null, the prefab stays unset and a load is started
                    // further down.
                    m_currentData.prefab = ApplicationControllerCenter.getInstance().loadApplicationController().getLoadResult<Object>(LoadApplicationController.LoadAssetType.GameObject, m_currentData.url, false, true);
                    if (m_currentData.prefab != null)
                    {
                        ApplicationControllerCenter.getInstance().playerApplicationController().addModelPrefab(m_currentData.asyncVo.modelId, m_currentData.asyncVo.roleData.getConfigID(), m_currentData.prefab, m_currentData.cacheLevel);
                        modelCached = true;
                    }
                }

                if (string.IsNullOrEmpty(m_currentData.carrierUrl))
                {
                    // With no carrier to build, doLockProcess goes straight to the main model.
                    m_currentData.carrierModelInited = true;

                    if (modelCached)
                    {
                        // Everything is at hand, so the next doLockProcess tick starts
                        // instantiating without any load.
                        m_currentData.finish = true;
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, m_currentData.url, m_currentData.url, this, m_currentData, false);
                    }
                }
                else
                {
                    bool carrierModelCached = false;

                    m_currentData.carrierPrefab = ApplicationControllerCenter.getInstance().playerApplicationController().getExistModelPrefab(m_currentData.asyncVo.carrierModelId, m_currentData.asyncVo.roleData.getConfigID(), m_currentData.cacheLevel);
                    if (m_currentData.carrierPrefab != null)
                    {
                        carrierModelCached = true;
                    }
                    else
                    {
                        m_currentData.carrierPrefab = ApplicationControllerCenter.getInstance().loadApplicationController().getLoadResult<Object>(LoadApplicationController.LoadAssetType.GameObject, m_currentData.carrierUrl, false, true);
                        if (m_currentData.carrierPrefab != null)
                        {
                            ApplicationControllerCenter.getInstance().playerApplicationController().addModelPrefab(m_currentData.asyncVo.carrierModelId, m_currentData.asyncVo.roleData.getConfigID(), m_currentData.carrierPrefab, m_currentData.cacheLevel);
                            carrierModelCached = true;
                        }
                    }


                    // There are three cases: both cached finishes at once; one cached
                    // background-loads just the other; neither cached bundles both into one
                    // package keyed by asyncKey.
                    if (carrierModelCached && modelCached)
                    {
                        m_currentData.finish = true;
                    }
                    else if (carrierModelCached || modelCached)
                    {

                        if (carrierModelCached)
                        {
                            ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, m_currentData.url, m_currentData.url, this, m_currentData, false);
                        }
                        else
                        {
                            ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, m_currentData.carrierUrl, m_currentData.carrierUrl, this, m_currentData, false);
                        }


                    }
                    else
                    {
                        int package = ApplicationControllerCenter.getInstance().loadApplicationController().activePackageLoad(m_currentData.asyncKey, false);
                        ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(package, LoadApplicationController.LoadAssetType.GameObject,
                            m_currentData.url, m_currentData.url, m_currentData, false, false);
                        ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(package, LoadApplicationController.LoadAssetType.GameObject,
                            m_currentData.carrierUrl, m_currentData.carrierUrl, m_currentData, false, false);
                        ApplicationControllerCenter.getInstance().loadApplicationController().startPackageLoad(package, m_currentData.asyncKey, this);
                    }
                }
            }
        }

        protected override bool doLockProcess()
        {
            if (m_currentData == null)
            {
                unlockThread();
            }
            else if (m_currentData.finish)
            {
                if (isRuntimeData(m_currentData))
                {
                    // Both flags set means each instance was made or skipped for lack of a prefab,
                    // so the creation record can be handed back.
                    if (m_currentData.modelInited && m_currentData.carrierModelInited)
                    {
                        if (m_currentData.loadCallback != null)
                        {
                            m_currentData.loadCallback(m_currentData.asyncVo);
                        }
                    }
                    else
                    {
                        // One instantiation per tick. Trace with a carrier: tick one builds the
                        // carrier, tick two the model, tick three calls back and clears the job,
                        // and tick four unlocks; without a carrier, doProcess already set
                        // carrierModelInited, so it takes three ticks.
                        if (!m_currentData.carrierModelInited)
                        {
                            m_currentData.carrierModelInited = true;
                            if (m_currentData.carrierPrefab != null)
                            {
                                // The carrier instance is not kept on the job; it is handed to
                                // unuseModelObject under the carrier model id as a string key.
                                GameObject go = Object.Instantiate(m_currentData.carrierPrefab) as GameObject;
                                string key = m_currentData.asyncVo.carrierModelId.ToString();
                                ApplicationControllerCenter.getInstance().playerApplicationController().unuseModelObject(m_currentData.asyncVo.carrierModelId, key, go);
                                return true;
                            }
                            else
                            {
                                // A missing prefab still counts as handled, since the flag is
                                // already set, and the next tick moves on to the main model.
                                return false;
                            }
                        }
                        else if (!m_currentData.modelInited)
                        {
                            m_currentData.modelInited = true;
                            if (m_currentData.prefab != null)
                            {
                                // The main instance is stored on the creation record that the load
                                // callback receives.
                                m_currentData.asyncVo.go = Object.Instantiate(m_currentData.prefab) as GameObject;
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

                // Reached after the callback or when the job went stale; the next tick's null
                // check unlocks the thread.
                m_currentData = null;
                return true;
            }
            return base.doLockProcess();
        }

        public override void clear()
        {
            // Only the queue is cleared and m_currentData is kept; after a deactive, a completion
            // for it fails the runtime check and clears it.
            base.clear();
        }

        public void onLoadAssetStart(ILoadAsset asset)
        {
        }

        public void onLoadAssetProgress(ILoadAsset asset, float progress)
        {
        }

        public void onLoadAssetError(ILoadAsset asset)
        {
        }

        public void onLoadAssetComplete(ILoadAsset asset)
        {
            if (m_currentData == null)
            {
                return;
            }

            if (isRuntimeData(m_currentData))
            {
                // A LoadAssetItem comes from a single background load started by doProcess, and a
                // LoadAssetPackage from the combined load of model and carrier.
                if (asset is LoadAssetItem)
                {
                    if (doProcessOnLoadComplete(m_currentData, asset as LoadAssetItem))
                    {
                        m_currentData.finish = true;
                    }
                    else
                    {
                        // A null prefab drops the job, and the thread then unlocks on its next
                        // tick without any callback.
                        m_currentData = null;
                    }
                }
                else if (asset is LoadAssetPackage)
                {
                    int successLoadCount = 0;
                    System.Collections.Generic.List<ILoadAsset> packageList = (asset as LoadAssetPackage).getAssetList();
                    for (int i = 0, imax = packageList.Count; i < imax; i++)
                    {
                        if (doProcessOnLoadComplete(m_currentData, packageList[i] as LoadAssetItem))
                        {
                            successLoadCount++;
                        }
                    }

                    // One successful item is enough to finish; a part that failed keeps a null
                    // prefab, and doLockProcess then sets its flag without instantiating it.
                    if (successLoadCount > 0)
                    {
                        m_currentData.finish = true;
                    }
                    else
                    {
                        m_currentData = null;
                    }
                }
            }
            else
            {
                // A job gone stale after a deactive is dropped, so the thread unlocks on its next
                // tick.
                m_currentData = null;
            }
        }

        /// <summary>
        /// Stores the loaded prefab on the job and in the player controller's cache, choosing model
        /// or carrier by comparing the asset's url with each path; it returns false for null
        /// arguments or a null prefab, and true otherwise, even if neither url matches.
        /// </summary>
        protected bool doProcessOnLoadComplete(PlayerLoadVO currentData, LoadAssetItem asset)
        {
            if (currentData != null && asset != null)
            {
                Object prefab = asset.getPrefab() as Object;
                if (prefab == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogError(string.Format("Dynamic Load Create Player's Prefab {0} is null", currentData.url));
                    }
                    return false;
                }

                // If model and carrier share the same path, only the main prefab slot is filled
                // here.
                if (currentData.url.Equals(asset.url))
                {
                    currentData.prefab = prefab;
                    ApplicationControllerCenter.getInstance().playerApplicationController().addModelPrefab(currentData.asyncVo.modelId, currentData.asyncVo.roleData.getConfigID(), prefab, m_currentData.cacheLevel);
                }
                else if (currentData.carrierUrl.Equals(asset.url))
                {
                    currentData.carrierPrefab = prefab;
                    ApplicationControllerCenter.getInstance().playerApplicationController().addModelPrefab(currentData.asyncVo.carrierModelId, currentData.asyncVo.roleData.getConfigID(), prefab, m_currentData.cacheLevel);
                }

                return true;
            }
            return false;
        }
    }
}
