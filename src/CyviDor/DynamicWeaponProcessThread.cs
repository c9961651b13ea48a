/*
 * Builds weapon instances for a player sprite and hands them over in one setWeaponModels call.
 * addData reduces the requested weapons to one source entry per distinct source file. doProcess
 * fills each entry's prefab from the weapon cache or the loader's result and starts background
 * loads for the rest, and those load completions instantiate their objects directly. doLockProcess
 * then instantiates the remaining entries one per tick, waits on any still loading, and once all
 * are done wires each weapon to its file's instance; a job gone stale is torn down, destroying
 * what it created.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class DynamicWeaponProcessThread : DynamicProcessThread<DynamicWeaponProcessThread.WeaponLoadVO>, ILoadAssetEventListener
    {
        /// <summary>
        /// srcLoadFileList and srcLoadList are parallel lists: index i of each describes the same
        /// source file.
        /// </summary>
        public class WeaponLoadVO : DynamicThreadData
        {
            public IPlayerSprite playerSprite;
            public List<WeaponLoadAsyncVO> asyncVOs;
            
            public List<string> srcLoadFileList;
            public List<WeaponSrcLoadVO> srcLoadList;

            public WeaponLoadVO(int rId) : base(rId)
            {
            }

            public void clear()
            {
                playerSprite = null;
                asyncVOs = null;

                // The lists are cleared, not nulled, so this relies on addData having created
                // them.
                srcLoadFileList.Clear();
                srcLoadList.Clear();
            }
        }

        public class WeaponSrcLoadVO : DynamicThreadData
        {
            public string m_sScrFile = string.Empty;
            public Object prefab;
            public GameObject go;

            public WeaponSrcLoadVO(string file, int rId) : base(rId)
            {
                m_sScrFile = file;
            }
        }

        private WeaponLoadVO m_currentData;

        public DynamicWeaponProcessThread(float interval, int priority = 0, int abreastCount = 1) : base(interval, priority, abreastCount)
        {

        }

        /// <summary>
        /// asyncVOs must be non-null; an empty list yields a job with no sources, which finishes on
        /// its first locked tick with an empty hand-over.
        /// </summary>
        public void addData(List<WeaponLoadAsyncVO> asyncVOs, IPlayerSprite playerSprite)
        {
            WeaponLoadVO data = new WeaponLoadVO(getRuntimeId());
            data.asyncVOs = asyncVOs;
            data.playerSprite = playerSprite;

            data.srcLoadFileList = new List<string>();
            data.srcLoadList = new List<WeaponSrcLoadVO>();
            WeaponSrcLoadVO sd = null;
            // Example: files a, b, a give the file list [a, b] and two source entries, and both
            // weapons naming a later receive the same GameObject.
            for (int i = 0, imax = data.asyncVOs.Count; i < imax; i++)
            {
                if (data.srcLoadFileList.Contains(data.asyncVOs[i].m_sScrFile))
                {
                    continue;
                }

                data.srcLoadFileList.Add(data.asyncVOs[i].m_sScrFile);

                // Each source entry carries the runtime id too, so its own load completion can be
                // checked for staleness.
                sd = new WeaponSrcLoadVO(data.asyncVOs[i].m_sScrFile, getRuntimeId());
                data.srcLoadList.Add(sd);
            }

            addData(data);
        }

        protected override void doProcess(WeaponLoadVO data)
        {
            base.doProcess(data);

            if (!isRuntimeData(data))
            {
                return;
            }

            m_currentData = data;

            if (m_currentData != null)
            {
                lockThread();

                int len = m_currentData.srcLoadList.Count;
                for (int i = len - 1; i >= 0; i--)
                {
                    // A cache hit fills prefab through the ref argument; otherwise the loader's
                    // result is tried, and only when both miss is a background load started with
                    // the entry as its parameter.
                    if (!CacheManager.instance.getCache(CacheManager.CacheType.Weapon, m_currentData.srcLoadList[i].m_sScrFile, ref m_currentData.srcLoadList[i].prefab))
                    {
                        m_currentData.srcLoadList[i].prefab = ApplicationControllerCenter.getInstance().loadApplicationController().getLoadResult<Object>(LoadApplicationController.LoadAssetType.GameObject, 
                            ResourcePath.getWeaponPath(m_currentData.srcLoadList[i].m_sScrFile), false, true);
                        if (m_currentData.srcLoadList[i].prefab == null)
                        {
                            ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getWeaponPath(m_currentData.srcLoadList[i].m_sScrFile),
                                m_currentData.srcLoadList[i].m_sScrFile, this, m_currentData.srcLoadList[i], false);
                        }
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
            else if (isRuntimeData(m_currentData))
            {
                // finish is set optimistically and reset by the first unfinished entry, which also
                // ends the scan, so this method makes at most one instance per tick.
                m_currentData.finish = true;
                int len = m_currentData.srcLoadList.Count;
                for (int i = 0; i < len; i++)
                {
                    if (!m_currentData.srcLoadList[i].finish)
                    {
                        // A null prefab with finish unset means the load is still running, so the
                        // job keeps waiting.
                        if (m_currentData.srcLoadList[i].prefab != null)
                        {
                            m_currentData.srcLoadList[i].go = Object.Instantiate(m_currentData.srcLoadList[i].prefab) as GameObject;
                            if (m_currentData.srcLoadList[i].go != null)
                            {
                                m_currentData.srcLoadList[i].go.transform.position = GameCommonInfo.faraway;
                            }
                            m_currentData.srcLoadList[i].finish = true;
                        }
                        
                        m_currentData.finish = false;
                        break;
                    }
                }

                if (m_currentData.finish)
                {
                    int index = -1;
                    len = m_currentData.asyncVOs.Count;
                    for (int i = 0; i < len; i++)
                    {
                        // Each weapon finds its entry by file name through the parallel file list;
                        // an entry whose load failed gives a null avatar.
                        index = m_currentData.srcLoadFileList.IndexOf(m_currentData.asyncVOs[i].m_sScrFile);
                        if (index != -1)
                        {
                            m_currentData.asyncVOs[i].avatar = m_currentData.srcLoadList[index].go;
                        }
                    }

                    m_currentData.playerSprite.setWeaponModels(m_currentData.asyncVOs);

                    // After the hand-over, the job's lists and references are dropped, and the
                    // next tick unlocks the thread.
                    m_currentData.clear();
                    m_currentData = null;
                    return true;
                }
            }
            else
            {
                // Stale job: any instances it already made are destroyed, since nobody will
                // receive them.
                int len = m_currentData.srcLoadList.Count;
                for (int i = 0; i < len; i++)
                {
                    if (m_currentData.srcLoadList[i].go != null)
                    {
                        Object.Destroy(m_currentData.srcLoadList[i].go);
                        m_currentData.srcLoadList[i].go = null;
                    }
                }
                m_currentData.clear();
                m_currentData = null;
                return true;
            }
            return base.doLockProcess();
        }

        public override void clear()
        {
            if (m_currentData != null)
            {
                lockThread();
                int len = m_currentData.srcLoadList.Count;
                // Every entry's background load is cancelled by its weapon path, whether or not
                // one was started, and any instance already made is destroyed.
                for (int i = len - 1; i >= 0; i--)
                {
                    ApplicationControllerCenter.getInstance().loadApplicationController().cancelBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, 
                        ResourcePath.getWeaponPath(m_currentData.srcLoadList[i].m_sScrFile));
                    if (m_currentData.srcLoadList[i].go != null)
                    {
                        Object.Destroy(m_currentData.srcLoadList[i].go);
                        m_currentData.srcLoadList[i].go = null;
                    }
                }

                m_currentData.clear();
                m_currentData = null;
            }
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
            // Completions are matched by the source entry passed as the parameter, not by
            // m_currentData.
            WeaponSrcLoadVO loadParam = asset.getParam() as WeaponSrcLoadVO;
            if (loadParam != null)
            {
                Object prefab = (asset as LoadAssetItem).getPrefab() as Object;
                if (prefab == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogError(string.Format("Dynamic Load Weapon's Prefab {0} is null", loadParam.m_sScrFile));
                    }
                    // A failed load still marks the entry finished so the job does not wait on it
                    // forever; that weapon just gets no avatar.
                    loadParam.go = null;
                    loadParam.finish = true;
                    return;
                }

                if (isRuntimeData(loadParam))
                {
                    loadParam.go = Object.Instantiate(prefab) as GameObject;
                    if (loadParam.go != null)
                    {
                        loadParam.go.transform.position = GameCommonInfo.faraway;
                    }
                }
                else
                {
                    // Stale entry: nothing is instantiated, but finish is still set below.
                    loadParam.go = null;
                }
                loadParam.finish = true;
            }
        }
    }
}
