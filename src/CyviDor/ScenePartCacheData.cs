/*
 * Snapshots per-part scene state keyed by id and restores it later. SceneObjectCacheData copies a
 * SceneObject's transform, active flag and motion flags, and can write them back.
 * CopyPartCacheData keeps three id-keyed dictionaries: special triggers, scene trigger counts and
 * scene object snapshots. The cache methods add or overwrite entries from live lists, and the
 * apply methods later match live lists by id against those entries. clearCache empties all three
 * dictionaries, so apply only has an effect after a matching cache call.
 */
using System.Collections.Generic;
using CyviDor;
using PureMVC.Patterns;

namespace CyviDor
{
    public class ScenePartCacheData
    {
        public ScenePartCacheData()
        {

        }

        public virtual void clearCache()
        {

        }
    }

    /// <summary>
    /// Holds the state of one object. The constructor parses at once, so a null obj leaves every
    /// field at its default value.
    /// </summary>
    public class SceneObjectCacheData
    {
        public UnityEngine.Vector3 position;
        public UnityEngine.Vector3 rotation;
        public UnityEngine.Vector3 scale;
        public bool visible;
        public bool isPlaying;
        public bool isReverse;

        public SceneObjectCacheData(SceneObject obj)
        {
            parse(obj);
        }
        public void parse(SceneObject obj)
        {
            if (obj == null)
            {
                return;
            }
            // realTarget takes precedence, and the object's own GameObject is used only when it is
            // null. apply resolves the target the same way, so reading and writing act on the same
            // object.
            UnityEngine.GameObject realTarget = obj.realTarget;
            if (realTarget == null)
            {
                realTarget = obj.gameObject;
            }
            // Position and rotation are world-space while scale is local; apply writes them back
            // the same way.
            position = realTarget.transform.position;
            rotation = realTarget.transform.eulerAngles;
            scale = realTarget.transform.localScale;            
            visible = realTarget.activeSelf;
            isPlaying = obj.isPlaying;
            isReverse = obj.isReverse;
        }
        public void apply(SceneObject obj)
        {
            if (obj == null)
            {
                return;
            }
            UnityEngine.GameObject realTarget = obj.realTarget;
            if (realTarget == null)
            {
                realTarget = obj.gameObject;
            }
            realTarget.transform.position = position;
            realTarget.transform.eulerAngles = rotation;
            realTarget.transform.localScale = scale;
            realTarget.SetActive(visible);
            // Motion is only restarted, never stopped: a snapshot taken while idle leaves a
            // currently playing object running.
            if (isPlaying)
            {
                obj.startMotion(isReverse);
            }
        }
    }

	public class CopyPartCacheData : ScenePartCacheData
	{
		/// <summary>
		/// Only the key matters here: every cached special trigger stores false, and
		/// applySpecialTriggers checks only ContainsKey.
		/// </summary>
		private Dictionary<int,bool> m_specialTriggerCache = new Dictionary<int, bool>();
        private Dictionary<int,int> m_sceneTriggerCache = new Dictionary<int, int>();
        private Dictionary<int,SceneObjectCacheData> m_sceneObjectCache = new Dictionary<int, SceneObjectCacheData>();

		public CopyPartCacheData()
		{
			
		}

		public override void clearCache()
		{
			base.clearCache();

			m_specialTriggerCache.Clear();
            m_sceneTriggerCache.Clear();
            m_sceneObjectCache.Clear();
		}

		public void cacheSpecialTriggers(List<SceneTriggerBase> list)
		{
			// list must be non-null. An empty list returns without touching the cache, and a
			// repeated id overwrites its entry instead of throwing.
			if (list.Count <= 0)
			{
				return;
			}

			for (int i = 0, isize = list.Count; i < isize; i++)
			{
				if (!m_specialTriggerCache.ContainsKey(list[i].id))
				{
					m_specialTriggerCache.Add(list[i].id, false);	
				}
				else
				{
					m_specialTriggerCache[list[i].id] = false;
				}
				
			}
		}

		public void cacheSceneTriggers(List<SceneTriggerBase> list)
        {
			if (list.Count <= 0)
			{
				return;
			}
			
			for (int i = 0, isize = list.Count; i < isize; i++)
			{
                if(!m_sceneTriggerCache.ContainsKey(list[i].id))
                {
                    // Stores the trigger's count at cache time. For example, id 7 with count 3
                    // becomes 7→3, and a later applySceneTriggers sets count 3 on any trigger with
                    // id 7.
                    m_sceneTriggerCache.Add(list[i].id, list[i].getTriggerCount());
                }
                else
                {
                    m_sceneTriggerCache[list[i].id] = list[i].getTriggerCount();
                }
			}
        }

		public void cacheSceneObjects(List<SceneObject> list)
        {
            if (list.Count <= 0)
			{
				return;
			}
			
			for (int i = 0, isize = list.Count; i < isize; i++)
			{
                if(!m_sceneObjectCache.ContainsKey(list[i].id))
                {
                    m_sceneObjectCache.Add(list[i].id, new SceneObjectCacheData(list[i]));
                }
                else
                {
                    // An existing snapshot is refreshed in place through parse rather than
                    // replaced.
                    m_sceneObjectCache[list[i].id].parse(list[i]);
                }
			}
        }

		/// <summary>
		/// A trigger whose id was cached is appended to the caller-supplied cacheList, which must
		/// be non-null. A trigger that was never cached gets its count incremented instead.
		/// </summary>
		public void applySpecialTriggers(List<SceneTriggerBase> list, List<SceneTriggerBase> cacheList)
		{
			if (list.Count <= 0)
			{
				return;
			}
			for(int i =0,isize=list.Count;i<isize;i++)
			{
                if(m_specialTriggerCache.ContainsKey(list[i].id))
                {
                    cacheList.Add(list[i]);
                }
                else
                {
                    list[i].addTriggerCount();
                }
			}
		}
	
		public void applySceneTriggers(List<SceneTriggerBase> list)
		{
			if (list.Count <= 0)
			{
				return;
			}

			for (int i = 0, isize = list.Count; i < isize; i++)
			{
				// A trigger without a cached id keeps its current count.
				if (m_sceneTriggerCache.ContainsKey(list[i].id))
				{
					list[i].setTriggerCount(m_sceneTriggerCache[list[i].id]);
				}
			}

		}

        public void applySceneObjects(List<SceneObject> list)
        {
            if (list.Count <= 0)
            {
                return;
            }

			for (int i = 0, isize = list.Count; i < isize; i++)
            {
                if (m_sceneObjectCache.ContainsKey(list[i].id))
                {
                    m_sceneObjectCache[list[i].id].apply(list[i]);
                }
            }
        }

	}

}
