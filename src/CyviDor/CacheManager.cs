/*
 * Keeps loaded Unity objects and asset bundle names in two tiers so they can be reused and later
 * released. The global tier maps an int key, level × 100 + type, to a holder implementing
 * IPrefabCacheData and accepts only Host or HostPet models, weapons and animation clips; the
 * battle tier maps type, then key, straight to the object and accepts entries only while
 * isBattleState holds. addCache offers an object to the global tier first and falls back to the
 * battle tier only when the global tier refuses, and getCache and getCacheGO look up in the same
 * order. Bundle names go into a global wait list that flushGlobalAssetBundleCaches moves into the
 * global list, or straight into the battle list, and each removal passes the name to the load
 * controller's removeAssetbundle. Every availability switch reads the same memory level test, so
 * all tiers turn on or off together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    //缓存管理
    public class CacheManager
    {
        /// <summary>
        /// Levels run None = 0 through NPC = 7, then Max = 8; the value is multiplied by
        /// GLOBAL_ID_VAL in global keys, and getGlobalCache scans levels 0 to 7, so renumbering
        /// them changes every global key.
        /// </summary>
        public enum CacheLevel
        {
            None = 0,

            Host,
            HostMissile,
            HostPet,
            Player,
            Monster,
            Missile,
            NPC,
            Max
        }

        // 缓存类型  
        public enum CacheType
        {
            /// <summary>
            /// Types run from 0 to 6, staying below GLOBAL_ID_VAL, so a level and a type can share
            /// one int key without overlapping.
            /// </summary>
            HitEffect = 0,                  //受击特效
            AttackEffect,                   //打击特效
            DeadEffect,                     //死亡特效
            BodyEffect,                     //车身特效
            Model,                          //模型
            Weapon,                         //武器
            AnimationClip                   //动画
        };

        /// <summary>
        /// Packs a level and a type into one global map key, e.g. Host (1) with Weapon (5) gives
        /// 105 and HostPet (3) with AnimationClip (6) gives 306.
        /// </summary>
        public const int GLOBAL_ID_VAL = 100;
        /// <summary>
        /// Names queued for the global tier; they count as cached only after
        /// flushGlobalAssetBundleCaches moves them into m_globalAssetBundleList.
        /// </summary>
        List<string> m_globalAssetBundleWaitList;
        List<string> m_globalAssetBundleList;
        /// <summary>
        /// One holder per packed level-and-type key; the holder decides how many keys and objects
        /// it keeps.
        /// </summary>
        Dictionary<int, IPrefabCacheData> m_globalMap;

        List<string> m_battleAssetBundleList;
        /// <summary>
        /// Battle objects grouped by type, then by the caller's key, with no limit on entries per
        /// type.
        /// </summary>
        Dictionary<CacheType, Dictionary<object, Object>> m_battleMap;

        public CacheManager()
        {
            // The battle map is always created here, and the battle prefab methods check the
            // switch before using it.
            initGlobalCache();
            initBattleCache();
        }

        private static CacheManager m_instance = null;
        /// <summary>
        /// Created on first access; the constructor builds both tiers, so the collections are set
        /// before any method runs.
        /// </summary>
        public static CacheManager instance
        {
            get
            {
                if (null == m_instance)
                {
                    m_instance = new CacheManager();
                }
                return m_instance;
            }
        }

        public void removeAllCache()
        {
            removeAllGlobalCache();
            removeAllBattleCache();
        }

        public void printCache()
        {
            if (!DebugInfo.DEBUG)
            {
                return;
            }

            Debug.LogWarning("-------- print cacahe start --------");
            if (m_globalMap.Count > 0)
            {
                CacheLevel vlevel;
                CacheType vtype;

                foreach (int key in m_globalMap.Keys)
                {
                    // Decodes the packed key: 105 / 100 gives level 1 (Host), and 105 - 1 × 100
                    // gives type 5 (Weapon).
                    vlevel = (CacheLevel)(key / GLOBAL_ID_VAL);
                    vtype = (CacheType)(key - (int)vlevel * GLOBAL_ID_VAL);
                    Debug.LogWarning(string.Format("global cache [{0}]:[{1}]:[{2}]", vlevel, vtype, m_globalMap[key].print()));
                }
            }
            else
            {
                Debug.LogWarning("no global cache");
            }
            if (m_globalAssetBundleList.Count > 0)
            {
                for (int i = 0, count = m_globalAssetBundleList.Count; i < count; ++i)
                {
                    Debug.LogWarning(string.Format("global assetbundle [{0}]", m_globalAssetBundleList[i]));
                }
            }
            else
            {
                Debug.LogWarning("no global assetbundle");
            }

            if (m_battleMap.Count > 0)
            {
                foreach (CacheType typeKey in m_battleMap.Keys)
                {
                    foreach (object key in m_battleMap[typeKey].Keys)
                    {
                        Debug.LogWarning(string.Format("battle cache [{0}]:[{1}]", typeKey, key));
                    }
                }
            }
            else
            {
                Debug.LogWarning("no battle cache");
            }
            if (m_battleAssetBundleList.Count > 0)
            {
                for (int i = 0, count = m_battleAssetBundleList.Count; i < count; ++i)
                {
                    Debug.LogWarning(string.Format("battle assetbundle [{0}]", m_battleAssetBundleList[i]));
                }
            }
            else
            {
                Debug.LogWarning("no battle assetbundle");
            }
            Debug.LogWarning("-------- print cacahe end --------");
        }


        public bool isBattleState()
        {
            // Scene type 2 always counts as battle; types 6, 7 and 9 count only when the current
            // scene part's config is a CopyPartConfigData, and any other type returns false.
            int stype = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();

            if (2 == stype)  //战斗
            {
                return true;
            }
            else if (7 == stype || 6 == stype || 9 == stype)
            {
                return ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() is CopyPartConfigData;
            }
            
            return false;
        }

        /// <summary>
        /// All five switches below use this same test, e.g. memory level 0 or 1 turns caching on
        /// and 2 or more turns it off; the level is read on every access, so it can change between
        /// calls.
        /// </summary>
        public bool globalPrefabCacheAvailable
        {
            get { return (int)GameCommonInfo.nMemoryLevel <= 1; }
        }

        public bool globalAssetBundleCacheAvailable
        {
            get { return (int)GameCommonInfo.nMemoryLevel <= 1; }
        }

        public bool battleAssetBundleCacheAvailable
        {
            get { return (int)GameCommonInfo.nMemoryLevel <= 1; }
        }

        public bool battlePrefabCacheAvailable
        {
            get { return (int)GameCommonInfo.nMemoryLevel <= 1; }
        }

        public bool battleMonsterPrefabCacheAvailable
        {
            get { return (int)GameCommonInfo.nMemoryLevel <= 1; }
        }

        /// <summary>
        /// With changeKey null, a Host weapon reaches a WeaponMultiPrefabCacheData that stores
        /// nothing, and the battle tier refuses weapons, so weapons are cached only through the
        /// overload below.
        /// </summary>
        public void addCache(CacheType type, object key, Object prefab, CacheLevel level)
        {
            if (!addGlobalCache(type, key, null, prefab, level))
            {
                addBattleCache(type, key, prefab, level);
            }
        }

        /// <summary>
        /// changeKey matters only to the Host weapon holder, which needs a WeaponModelConfigdata to
        /// register that weapon's files; the battle fallback ignores it.
        /// </summary>
        public void addCache(CacheType type, object key, object changeKey, Object prefab, CacheLevel level)
        {
            if (!addGlobalCache(type, key, changeKey, prefab, level))
            {
                addBattleCache(type, key, prefab, level);
            }
        }

        /// <summary>
        /// Returns true only with a non-null object; each tier sets prefab to null first, so a miss
        /// leaves it null.
        /// </summary>
        public bool getCache(CacheType type, object key, ref Object prefab)
        {
            if (getGlobalCache(type, key, ref prefab))
            {
                return true;
            }
            if (getBattleCache(type, key, ref prefab))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same lookup order as getCache, returning GameObjects only.
        /// </summary>
        public bool getCacheGO(CacheType type, object key, ref GameObject go)
        {
            if (getGlobalCacheGO(type, key, ref go))
            {
                return true;
            }
            if( getBattleCacheGO(type, key, ref go) )
            {
                return true;
            }
            return false;
        }
        #region global cache
        protected void initGlobalCache()
        {
            m_globalAssetBundleWaitList = new List<string>();
            m_globalAssetBundleList = new List<string>();
            m_globalMap = new Dictionary<int, IPrefabCacheData>();
        }
        //取出正在等待加载的资源数据添加到资源库
        public void flushGlobalAssetBundleCaches()
        {
            if (m_globalAssetBundleWaitList.Count <= 0)
            {
                return;
            }
            string vName = string.Empty;
            while (m_globalAssetBundleWaitList.Count > 0)
            {
                // Takes names from the end of the wait list, so the list is empty afterwards, and
                // adds each to the global list unless it is already there.
                vName = m_globalAssetBundleWaitList[m_globalAssetBundleWaitList.Count - 1];
                m_globalAssetBundleWaitList.RemoveAt(m_globalAssetBundleWaitList.Count - 1);
                if (!m_globalAssetBundleList.Contains(vName))
                {
                    m_globalAssetBundleList.Add(vName);
                }
            }
        }
        //添加待加载数据到等待队列
        public void addGlobalAssetBundleCacheToWaitList(string name, CacheLevel cacheLevel)
        {
            // Only Host-level names are queued, and only while global bundle caching is on; a name
            // already queued or cached is skipped, so each name appears once across both lists.
            if (globalAssetBundleCacheAvailable && CacheLevel.Host == cacheLevel)
            {
                if (!m_globalAssetBundleList.Contains(name) && !m_globalAssetBundleWaitList.Contains(name))
                {
                    m_globalAssetBundleWaitList.Add(name);
                }
            }
        }

        public bool containsGlobalCache(CacheType type, CacheLevel level)
        {
            // Only Host-level holders are reported, so HostPet gives false even when its holder
            // exists; hasData can be true before any object is stored, as with a weapon holder
            // that has only file names.
            if (CacheLevel.Host != level)
            {
                return false;
            }
            int key = (int)level * GLOBAL_ID_VAL + (int)type;
            if (m_globalMap.ContainsKey(key))
            {
                return m_globalMap[key].hasData();
            }
            return false;
        }

        /// <summary>
        /// For a Model holder the key must be a boxed int and for a Weapon holder a string, since
        /// each holder casts it.
        /// </summary>
        public bool containsGlobalCache(CacheType type, CacheLevel level, object key)
        {
            if (CacheLevel.Host != level)
            {
                return false;
            }
            int mapKey = (int)level * GLOBAL_ID_VAL + (int)type;
            if (m_globalMap.ContainsKey(mapKey))
            {
                return m_globalMap[mapKey].containsData(key);
            }
            return false;
        }

        //根据缓存类型创建数据缓存对象
        protected IPrefabCacheData createGlobalCacheData(CacheType type, CacheLevel level)
        {
            if (CacheLevel.Host == level)
            {
                if (CacheType.Model == type)
                {
                    return new Model2PrefabCacheData();
                }
                else if (CacheType.Weapon == type)
                {
                    return new WeaponMultiPrefabCacheData();
                }
            }
            return new PrefabCacheData();
        }

        //添加数据
        protected bool addGlobalCache(CacheType type, object key, object changeKey, Object prefab, CacheLevel level)
        {
            if (!globalPrefabCacheAvailable)
            {
                return false;
            }

            // Only Host and HostPet levels and only Model, Weapon and AnimationClip types pass;
            // anything else returns false so addCache falls back to the battle tier.
            if (CacheLevel.Host != level && CacheLevel.HostPet != level)
            {
                return false;
            }
            if (CacheType.Weapon != type && CacheType.Model != type && CacheType.AnimationClip != type)
            {
                return false;
            }

            int heroID = 0;
            // Host model keys must be boxed ints, since the cast throws InvalidCastException
            // otherwise; the sign picks a slot in Model2PrefabCacheData and the absolute value is
            // checked, e.g. key -12 is checked as 12, and a model that isRoleSuitModel rejects is
            // refused.
            if (CacheType.Model == type && CacheLevel.Host == level)
            {
                heroID = (int)key;
                if (heroID < 0)
                {
                    heroID = -heroID;
                }
                if (!ConfigDataManagerCenter.isRoleSuitModel(heroID))
                {
                    return false;
                }
            }

            // An existing holder receives the new data and its own rules decide whether it
            // replaces, adds or ignores it; true is returned even when the holder stored nothing.
            int mKey = (int)level * GLOBAL_ID_VAL + (int)type;
            if (m_globalMap.ContainsKey(mKey))
            {
                m_globalMap[mKey].setData(key, changeKey, prefab);
            }
            else
            {
                IPrefabCacheData data = createGlobalCacheData(type, level);
                data.setData(key, changeKey, prefab);
                m_globalMap.Add(mKey, data);
            }
            return true;
        }

        protected bool getGlobalCache(CacheType type, object key, ref Object prefab)
        {
            prefab = null;
            int mKey = 0;
            // Scans levels 0 to 7 (None through NPC) for this type and stops at the first holder
            // that recognises key; if that holder's object is null the result is false and later
            // levels are not scanned.
            int count = 8;
            for (int i = 0; i < count; ++i)
            {
                mKey = i * GLOBAL_ID_VAL + (int)type;
                if (m_globalMap.ContainsKey(mKey))
                {
                    if (m_globalMap[mKey].getPrefab<Object>(key, ref prefab))
                    {
                        return (null != prefab);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Same scan as getGlobalCache, typed as GameObject, so a matched stored object must be a
        /// GameObject for the holder's cast.
        /// </summary>
        protected bool getGlobalCacheGO(CacheType type, object key, ref GameObject prefab)
        {
            prefab = null;
            int mKey = 0;
            int count = 8;
            for (int i = 0; i < count; ++i)
            {
                mKey = i * GLOBAL_ID_VAL + (int)type;
                if (m_globalMap.ContainsKey(mKey))
                {
                    if (m_globalMap[mKey].getPrefab<GameObject>(key, ref prefab))
                    {
                        return (null != prefab);
                    }
                }
            }
            return false;
        }

        public void removeAllGlobalCache()
        {
            // Bundle names are unloaded from last to first only while global bundle caching is on;
            // the wait list is left as it is, and the holder map is cleared either way.
            if (globalAssetBundleCacheAvailable)
            {
                if (m_globalAssetBundleList.Count > 0)
                {
                    string key = string.Empty;
                    while (m_globalAssetBundleList.Count > 0)
                    {
                        key = m_globalAssetBundleList[m_globalAssetBundleList.Count - 1];
                        m_globalAssetBundleList.RemoveAt(m_globalAssetBundleList.Count - 1);
                        ApplicationControllerCenter.getInstance().loadApplicationController().removeAssetbundle(key);
                    }
                }
            }
            m_globalMap.Clear();
        }
        #endregion
        #region battle cache
        protected void initBattleCache()
        {
            m_battleAssetBundleList = new List<string>();
            // m_battleMap is always created, since the switch may change later. The battle prefab
            // methods below check the switch before using it.
            m_battleMap = new Dictionary<CacheType, Dictionary<object, Object>>();
        }

        public bool containsBattleAssetBundleCache(string name)
        {
            return m_battleAssetBundleList.Contains(name);
        }

        /// <summary>
        /// Only records the name, loading nothing; duplicates are skipped.
        /// </summary>
        public void addBattleAssetBundleCache(string name)
        {
            if (!m_battleAssetBundleList.Contains(name))
            {
                m_battleAssetBundleList.Add(name);
            }
        }

        /// <summary>
        /// Mutates list: walks it backwards so list.RemoveAt(i) does not shift entries not yet
        /// visited, appends each name found in neither the global nor the battle list to the battle
        /// list, and with removeExist drops already cached names from list. Example: global [a],
        /// battle [b], list [a, b, c] and removeExist true give battle [b, c], list [c] and
        /// vRemoved [b, a].
        /// </summary>
        public void addBattleAssetBundleCaches(List<string> list, bool removeExist)
        {
            int vExistIndex = 0;
            List<string> vRemoved = new List<string>();

            int i = 0;
            int count = list.Count;
            for (i = count - 1; i >= 0; --i)
            {
                // A name in the global list is never added to the battle list, so its bundle stays
                // with the global tier.
                vExistIndex = m_globalAssetBundleList.IndexOf(list[i]);
                if (-1 == vExistIndex)
                {
                    vExistIndex = m_battleAssetBundleList.IndexOf(list[i]);
                    if (-1 == vExistIndex)
                    {
                        m_battleAssetBundleList.Add(list[i]);
                        continue;
                    }
                }
                if (removeExist)
                {
                    vRemoved.Add(list[i]);
                    list.RemoveAt(i);
                }
            }
            // When battle bundle caching is off, any battle bundle absent from list is unloaded,
            // so only the bundles this call needs remain. With removeExist set, names removed from
            // list above are still kept.
            if (!battleAssetBundleCacheAvailable)
            {
                count = m_battleAssetBundleList.Count;
                // Walks backwards because removeBattleAssetBundleCacheAt shrinks the list; in the
                // example above, b is kept because it is in vRemoved and c because it is still in
                // list.
                for (i = count - 1; i >= 0; --i)
                {
                    vExistIndex = list.IndexOf(m_battleAssetBundleList[i]);
                    if (-1 == vExistIndex && !vRemoved.Contains(m_battleAssetBundleList[i]))
                    {
                        removeBattleAssetBundleCacheAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Unknown names are ignored; only a listed name is removed and passed to
        /// removeAssetbundle.
        /// </summary>
        public void removeBattleAssetBundleCache(string name)
        {
            int index = m_battleAssetBundleList.IndexOf(name);
            if (-1 != index)
            {
                m_battleAssetBundleList.RemoveAt(index);
                ApplicationControllerCenter.getInstance().loadApplicationController().removeAssetbundle(name);
            }
        }
        /// <summary>
        /// Indexes outside the list are ignored.
        /// </summary>
        public void removeBattleAssetBundleCacheAt(int index)
        {
            if (index < 0 || index >= m_battleAssetBundleList.Count)
            {
                return;
            }
            string name = m_battleAssetBundleList[index];
            m_battleAssetBundleList.RemoveAt(index);
            ApplicationControllerCenter.getInstance().loadApplicationController().removeAssetbundle(name);
        }
        // type 上面的缓存表类型 key 缓存的id prefab obj level 代表种类
        protected bool addBattleCache(CacheType type, object key, Object prefab, CacheLevel level)
        {
            if (battlePrefabCacheAvailable)
            {
                if (!isBattleState())
                {
                    return false;
                }
                if (CacheType.Weapon == type)
                {
                    return false;
                }

                // Host and HostMissile are always cached, Monster and Missile only while the
                // monster switch is on, and HostPet, Player, NPC and None never.
                bool bCache = false;
                if (CacheLevel.Host == level || CacheLevel.HostMissile == level)
                {
                    bCache = true;
                }
                else if (CacheLevel.Monster == level || CacheLevel.Missile == level)
                {
                    if (battleMonsterPrefabCacheAvailable)
                    {
                        bCache = true;
                    }
                }

                if (bCache)
                {
                    if (!m_battleMap.ContainsKey(type))
                    {
                        m_battleMap.Add(type, new Dictionary<object, Object>());
                    }
                    // The first object stored for a key stays; a later add with the same key is
                    // ignored but still returns true. A null key makes the Dictionary throw
                    // ArgumentNullException.
                    if (!m_battleMap[type].ContainsKey(key))
                    {
                        m_battleMap[type].Add(key, prefab);
                    }
                }
                return bCache;
            }
            return false;
        }

        /// <summary>
        /// Returns null for a miss or while battle prefab caching is off, even if entries remain in
        /// m_battleMap.
        /// </summary>
        protected Object getBattleCache(CacheType type, object key)
        {
            if (battlePrefabCacheAvailable)
            {
                if (m_battleMap.ContainsKey(type))
                {
                    if (m_battleMap[type].ContainsKey(key))
                    {
                        return m_battleMap[type][key];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A key stored with a null object counts as a miss.
        /// </summary>
        protected bool getBattleCache(CacheType type, object key, ref Object prefab)
        {
            prefab = null;
            if (battlePrefabCacheAvailable)
            {
                if (m_battleMap.ContainsKey(type))
                {
                    if (m_battleMap[type].ContainsKey(key))
                    {
                        prefab = m_battleMap[type][key];
                        return (null != prefab);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Uses as GameObject, so a stored object of another type gives false rather than an
        /// exception.
        /// </summary>
        protected bool getBattleCacheGO(CacheType type, object key, ref GameObject prefab)
        {
            prefab = null;
            if (battlePrefabCacheAvailable)
            {
                if (m_battleMap.ContainsKey(type))
                {
                    if (m_battleMap[type].ContainsKey(key))
                    {
                        prefab = m_battleMap[type][key] as GameObject;
                        return (null != prefab);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lighter than removeAllBattleCache: releases effects, combined meshes and cached
        /// missiles, clears the battle map only while the switch is on, and unloads every battle
        /// bundle except effect_common, which stays listed.
        /// </summary>
        public void decreaseBattleCache()
        {
            BattleEffectManger.instance.Release();
            CombinSkinnedMesh.instance.Release();
            ApplicationControllerCenter.getInstance().battleApplicationController().destroyAllCachedMissiles();
            if (battlePrefabCacheAvailable)
            {
                m_battleMap.Clear();
            }

            if (m_battleAssetBundleList.Count > 0)
            {
                string name = string.Empty;
                int count = m_battleAssetBundleList.Count;
                // Walks backwards so RemoveAt(i) does not shift entries still to be checked.
                for (int i = count - 1; i >= 0; --i)
                {
                    name = m_battleAssetBundleList[i];
                    if (name.Equals("effect_common"))
                    {
                        continue;
                    }
                    m_battleAssetBundleList.RemoveAt(i);
                    ApplicationControllerCenter.getInstance().loadApplicationController().removeAssetbundle(name);
                }
            }
            GenerateAutoIDDefine.reset();
        }

        /// <summary>
        /// Besides what decreaseBattleCache does, also clears resource path caches, scene layouts,
        /// cached battle numbers and battle audio banks, and unloads every battle bundle,
        /// effect_common included.
        /// </summary>
        public void removeAllBattleCache()
        {
            ResourcePath.clearCacheOnBattleClear();
            BattleEffectManger.instance.Release();
            CombinSkinnedMesh.instance.Release();
            global::SceneConfigManager.instance.clearSceneLayouts();
            BattleNumber.clearCacheNumbers(true);
            ApplicationControllerCenter.getInstance().battleApplicationController().destroyAllCachedMissiles();
            ApplicationControllerCenter.getInstance().audioApplicationController().unloadBattleBanks();
            if (m_battleAssetBundleList.Count > 0)
            {
                string name = string.Empty;
                while (m_battleAssetBundleList.Count > 0)
                {
                    name = m_battleAssetBundleList[m_battleAssetBundleList.Count - 1];
                    m_battleAssetBundleList.RemoveAt(m_battleAssetBundleList.Count - 1);
                    ApplicationControllerCenter.getInstance().loadApplicationController().removeAssetbundle(name);
                }
            }
            // Entries left here while the switch is off are not returned, since the battle getters
            // check the same switch.
            if (battlePrefabCacheAvailable)
            {
                m_battleMap.Clear();
            }
            GenerateAutoIDDefine.reset();
        }
        #endregion

        //单个预设缓存数据类
        public class PrefabCacheData : IPrefabCacheData
        {
            //数据是否已缓存
            bool m_dataSet;
            //缓存标识
            object m_key;
            //缓存资源
            Object m_prefab;

            //应查检此方法调用后返回true之后m_prefab非空
            public bool hasData()
            {
                return m_dataSet;
            }

            public bool containsData(object vKey)
            {
                if (m_dataSet)
                {
                    return m_key.Equals(vKey);
                }
                return false;
            }

            /// <summary>
            /// Overwrites any previous entry and ignores vChangeKey, so this holder keeps only the
            /// latest key and object.
            /// </summary>
            public void setData(object vKey, object vChangeKey, Object vPrefab)
            {
                m_dataSet = true;
                m_key = vKey;
                m_prefab = vPrefab;
            }

            /// <summary>
            /// Returns true whenever the key matches, even with a null object, leaving the null
            /// check to the caller; the stored object must be a T for the cast.
            /// </summary>
            public bool getPrefab<T>(object vKey, ref T vPrefab) where T : Object
            {
                if (null != m_key && m_key.Equals(vKey))
                {
                    vPrefab = (T)m_prefab;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Shows the stored key, or undefined before any key is set.
            /// </summary>
            public string print()
            {
                if (null == m_key)
                {
                    return "undefined";
                }
                return m_key.ToString();
            }
        }

        //Model预设缓存数据类
        //支持保存一个城里数据和一个战斗数据
        public class Model2PrefabCacheData : IPrefabCacheData
        {
            //城里是否已缓存
            bool m_cityDataSet;
            //战斗是否已缓存
            bool m_copyDataSet;
            //城里资源缓存标识
            int m_cityKey;
            //战斗资源缓存标识
            int m_copyKey;
            //城里资源
            Object m_cityPrefab;
            //战斗资源
            Object m_copyPrefab;
            //应查检此方法调用后返回true之后m_cityPrefab或m_copyPrefab非空
            public bool hasData()
            {
                return m_cityDataSet || m_copyDataSet;
            }

            public bool containsData(object vKey)
            {
                return containsDataInner((int)vKey);
            }

            /// <summary>
            /// Positive keys live in the copy slot and negative keys in the city slot; zero is
            /// never stored or found. containsData needs vKey to be a boxed int for its cast.
            /// </summary>
            protected bool containsDataInner(int vKey)
            {
                if (vKey > 0)
                {
                    if (m_copyDataSet && m_copyKey.Equals(vKey))
                    {
                        return true;
                    }
                }
                else if (vKey < 0)
                {
                    if (m_cityDataSet && m_cityKey.Equals(vKey))
                    {
                        return true;
                    }
                }
                return false;
            }

            public void setData(object vKey, object vChangeKey, Object vPrefab)
            {
                setDataInner((int)vKey, vPrefab);
            }

            /// <summary>
            /// Each sign fills its own slot, so key 12 and key -12 can be cached together, while a
            /// new key of the same sign replaces the old one; key 0 is ignored.
            /// </summary>
            protected void setDataInner(int vKey, Object vPrefab)
            {
                if (vKey > 0)
                {
                    m_copyDataSet = true;
                    m_copyKey = vKey;
                    m_copyPrefab = vPrefab;
                }
                else if (vKey < 0)
                {
                    m_cityDataSet = true;
                    m_cityKey = vKey;
                    m_cityPrefab = vPrefab;
                }
            }

            /// <summary>
            /// int.Equals(object) matches only a boxed int of equal value, so a key of another
            /// numeric type misses; the city slot is checked first.
            /// </summary>
            public bool getPrefab<T>(object vKey, ref T vPrefab) where T : Object
            {
                if (m_cityDataSet && m_cityKey.Equals(vKey))
                {
                    vPrefab = (T)m_cityPrefab;
                    return true;
                }
                else if (m_copyDataSet && m_copyKey.Equals(vKey))
                {
                    vPrefab = (T)m_copyPrefab;
                    return true;
                }
                return false;
            }

            public string print()
            {
                if (!m_cityDataSet && !m_copyDataSet)
                {
                    return "undefined";
                }
                // With both slots set, shows +- and the copy key, e.g. +-12.
                if (m_cityDataSet && m_copyDataSet)
                {
                    return string.Format("+-{0}", m_copyKey);
                }
                else if (m_cityDataSet)
                {
                    return m_cityKey.ToString();
                }
                return m_copyKey.ToString();
            }
        }


        //武器预设缓存数据类
        //支持保存多个武器的预设缓存数据
        //由于复合武器的文件名动态生成，导致单一缓存数据的无法区分，所以对复合武器采用多缓存的方式
        public class WeaponMultiPrefabCacheData : IPrefabCacheData
        {
            /// <summary>
            /// Config whose avatar files are the current keys of m_prefabs; null until the first
            /// setData with a WeaponModelConfigdata.
            /// </summary>
            WeaponModelConfigdata m_changeKey;
            /// <summary>
            /// File name to cached object; a registered file holds null until setData stores its
            /// object.
            /// </summary>
            Dictionary<string, Object> m_prefabs = new Dictionary<string, Object>();
            //应查检此方法调用后返回true之后m_changeKey非空
            public bool hasData()
            {
                return null != m_changeKey;
            }

            public bool containsData(object vKey)
            {
                if (m_prefabs.ContainsKey((string)vKey))
                {
                    return m_prefabs[(string)vKey] != null;
                }
                return false;
            }

            /// <summary>
            /// vChangeKey must be a WeaponModelConfigdata; anything else, null included, stores
            /// nothing.
            /// </summary>
            public void setData(object vKey, object vChangeKey, Object vPrefab)
            {
                if (changeKey(vChangeKey as WeaponModelConfigdata))
                {
                    setDataInner((string)vKey, vPrefab);
                }
            }

            /// <summary>
            /// The first config registers all its files; a config with a different id swaps file
            /// sets through addFiles; one with the same id keeps the current config and its files.
            /// </summary>
            protected bool changeKey(WeaponModelConfigdata nextConfig)
            {
                if (null == nextConfig)
                {
                    return false;
                }
                if (null == m_changeKey)
                {
                    addFiles(null, nextConfig.getAllAvatarFiles());
                    m_changeKey = nextConfig;
                }
                else if (m_changeKey.getId() != nextConfig.getId())
                {
                    addFiles(m_changeKey.getAllAvatarFiles(), nextConfig.getAllAvatarFiles());
                    m_changeKey = nextConfig;
                }
                return true;
            }
            //比较oldFiles与newFiles，抛弃oldFiles多余的缓存数据，添加newFiles新缓存数据
            protected void addFiles(List<string> oldFiles, List<string> newFiles)
            {
                int j = 0;
                int vCount = 0;
                //删多余旧数据
                if (null != oldFiles && oldFiles.Count > 0)
                {
                    vCount = oldFiles.Count;

                    for (j = 0; j < vCount; j++)
                    {
                        if (newFiles.Contains(oldFiles[j]))
                        {
                            continue;
                        }
                        if (m_prefabs.ContainsKey(oldFiles[j]))
                        {
                            m_prefabs.Remove(oldFiles[j]);
                        }
                    }
                }
                // New files start with a null object, and files shared with the old config keep
                // their stored objects, e.g. old [a, b] and new [b, c] drop a, keep b and add c as
                // null.
                vCount = newFiles.Count;

                for (j = 0; j < vCount; ++j)
                {
                    if (!m_prefabs.ContainsKey(newFiles[j]))
                    {
                        m_prefabs.Add(newFiles[j], null);
                    }
                }
            }

            protected void setDataInner(string vKey, Object vPrefab)
            {
                if (string.IsNullOrEmpty(vKey))
                {
                    return;
                }

                // Only a file registered by the current config is stored; an unknown or empty name
                // is ignored.
                if (m_prefabs.ContainsKey(vKey))
                {
                    m_prefabs[vKey] = vPrefab;
                }
            }

            /// <summary>
            /// Any registered file name gives true, even while its object is still null, which
            /// getGlobalCache then reports as a miss; a non-string key becomes null and misses.
            /// </summary>
            public bool getPrefab<T>(object vKey, ref T vPrefab) where T : Object
            {
                return getPrefabInner<T>(m_changeKey, vKey as string, ref vPrefab);
            }

            protected bool getPrefabInner<T>(WeaponModelConfigdata vChangeKey, string vKey, ref T vPrefab) where T : Object
            {
                if (object.Equals(m_changeKey, vChangeKey) && null != vKey && m_prefabs.ContainsKey(vKey))
                {
                    vPrefab = (T)m_prefabs[vKey];
                    return true;
                }
                return false;
            }
            public string print()
            {
                if (null != m_changeKey)
                {
                    string out_str = string.Empty;
                    foreach (string vStr in m_prefabs.Keys)
                    {
                        // Lists each file with 1 when its object is stored and 0 when not, e.g.
                        // a(1) | b(0) | .
                        out_str = string.Format("{0}{1}({2}) | ", out_str, vStr, m_prefabs[vStr] != null ? 1 : 0);
                    }
                    return out_str;
                }
                return string.Empty;
            }

        }

        /// <summary>
        /// Contract shared by the three holders: setData may ignore data its holder cannot place,
        /// and getPrefab may return true with a null object.
        /// </summary>
        public interface IPrefabCacheData
        {
            bool hasData();
            bool containsData(object vKey);
            void setData(object vKey, object vChangeKey, Object vPrefab);
            bool getPrefab<T>(object vKey, ref T vPrefab) where T : Object;
            string print();
        }
    }

}
