/*
 * Loads NPC prefabs one job at a time through the background loader and hands each new instance to
 * the caller's callback, together with its resource data. addData queues a job, and doProcess
 * locks the thread and starts the load with the job as its parameter. onLoadAssetComplete stores
 * the prefab and marks the job finished, and the next doLockProcess tick instantiates it and calls
 * back, then clears the current job so that the tick after unlocks the thread. A failed, stale or
 * callback-less load just clears the current job, which also unlocks the thread on the next tick.
 */
using UnityEngine;

namespace CyviDor
{
    public class DynamicNPCProcessThread : DynamicProcessThread<DynamicNPCProcessThread.NPCReslLoadVO>, ILoadAssetEventListener
    {
        public class NPCReslLoadVO : DynamicThreadData
        {
            public string url = string.Empty;
            public Object prefab;
            public NPCConfigData.NPCResData resData;
            public global::UIStatic.UIDelegate<GameObject, NPCConfigData.NPCResData> callback;

            public NPCReslLoadVO(int rId) : base(rId)
            {
            }
        }

        private NPCReslLoadVO m_currentData;

        public DynamicNPCProcessThread(float interval, int priority = 0, int abreastCount = 1) : base(interval, priority, abreastCount)
        {

        }

        public void addData(string url, NPCConfigData.NPCResData resData, global::UIStatic.UIDelegate<GameObject, NPCConfigData.NPCResData> callback)
        {
            // The job is stamped with the current runtime id, so a deactive before it runs makes
            // it stale.
            NPCReslLoadVO data = new NPCReslLoadVO(getRuntimeId());
            data.url = url;
            data.resData = resData;
            data.callback = callback;
            addData(data);
        }

        protected override void doProcess(NPCReslLoadVO data)
        {
            base.doProcess(data);

            if (!isRuntimeData(data))
            {
                return;
            }

            m_currentData = data;

            if (m_currentData != null)
            {
                // Locking stops further dequeues until doLockProcess sees m_currentData cleared.
                lockThread();

                // The job itself is the load parameter, and the error and completion handlers
                // recognise it through getParam.
                ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, m_currentData.url, m_currentData.url, this, m_currentData, false);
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
                    if (m_currentData.prefab != null)
                    {
                        if (m_currentData.callback != null)
                        {
                            GameObject go = Object.Instantiate(m_currentData.prefab) as GameObject;
                            if (go == null)
                            {
                                if (DebugInfo.DEBUG)
                                {
                                    Debug.LogError(string.Format("Dynamic Load NpcRes {0} is null", m_currentData.url));
                                }
                            }
                            else
                            {
                                m_currentData.callback(go, m_currentData.resData);
                            }
                        }
                    }
                }
                // Cleared whether or not a callback ran; the thread stays locked until the next
                // tick's null check unlocks it.
                m_currentData = null;
                return true;
            }
            return base.doLockProcess();
        }

        public override void clear()
        {
            if (m_currentData != null)
            {
                ApplicationControllerCenter.getInstance().loadApplicationController().cancelBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, m_currentData.url);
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
            // Only an error for the job now in flight clears it, and the thread then unlocks on
            // the next tick.
            if (m_currentData != null && object.ReferenceEquals(asset.getParam(), m_currentData))
            {
                m_currentData = null;
            }
        }

        public void onLoadAssetComplete(ILoadAsset asset)
        {
            if (m_currentData == null)
            {
                return;
            }

            NPCReslLoadVO loadParam = asset.getParam() as NPCReslLoadVO;
            if (loadParam != null)
            {
                Object prefab = (asset as LoadAssetItem).getPrefab() as Object;
                if (prefab == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogError(string.Format("Dynamic Load NPCRes's Prefab {0} is null", loadParam.url));
                    }
                    m_currentData = null;
                    return;
                }

                if (isRuntimeData(loadParam))
                {
                    if (loadParam.callback != null)
                    {
                        // The prefab is stored on m_currentData rather than loadParam, and the
                        // instance is made later in doLockProcess, on the thread's own tick.
                        m_currentData.prefab = prefab;
                        m_currentData.finish = true;
                    }
                    else
                    {
                        // There is no one to receive the instance, so the load is dropped without
                        // instantiating.
                        m_currentData = null;
                    }
                }
                else
                {
                    m_currentData = null;
                }
            }
        }

    }
}
