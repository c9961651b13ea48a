/*
 * Pools and plays battle visual effects in Unity: hit, attack, death, attack-hint, body, buff and
 * other effects each get a prefab cache keyed by an integer id and a pool of instances. Prefabs
 * come from the loader taken when the singleton is first created, looked up in an asset bundle
 * first and then loaded synchronously, and new instances are marked DontDestroyOnLoad so they
 * outlive scene changes. The show and get methods reuse an idle pooled instance before
 * instantiating a new one, and the hide and recycle methods return instances to their pools.
 * Scratch fields such as sName, attackCfg, bAttackMirror, nRealEffect and curTime are shared
 * between methods, so a callee relies on values its caller has just set. releaseCopyData only
 * stops what is playing, while Release destroys every pooled instance and empties the prefab
 * caches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor {
    /// <summary>
    /// Reached only through the static instance property. The protected constructor just builds
    /// empty dictionaries, so m_loader is assigned by the getter and not by construction.
    /// </summary>
    public class BattleEffectManger {
        #region Singleton
        /// <summary>
        /// Created on first access to instance and kept for the rest of the run; no shown code
        /// resets it.
        /// </summary>
        protected static BattleEffectManger m_instance;

        /// <summary>
        /// Hit effects: prefabs and instances are keyed by the config id passed to showHitEffect.
        /// gcEffect trims this pool and Release empties both dictionaries.
        /// </summary>
        protected Dictionary<int, Object> m_dicPrefabs;
        protected Dictionary<int, List<ParticleEffect>> m_dicEffectPool;
        /// <summary>
        /// Attack effects are keyed by the signed id that showAttackEffect computes: the config id
        /// for the normal prefab and its negative for the "_Left" prefab. preloadAttackEffects
        /// fills the prefab side with the same signs.
        /// </summary>
        protected Dictionary<int, Object> m_dicAttackPrefabs;
        protected Dictionary<int, List<ParticleEffect>> m_dicAttackPool;
        /// <summary>
        /// Death effects are keyed by the id used in showDeadEffect, where 0 has already been
        /// turned into 1.
        /// </summary>
        protected Dictionary<int, Object> m_dicDeadPrefabs;
        protected Dictionary<int, List<ParticleEffect>> m_dicDeadPool;
        /// <summary>
        /// Hint prefabs and idle hint instances are keyed by the effect id. Live instances sit in
        /// m_dicAttackHintPool under the string "effect_uid", so each effect/uid pair has at most
        /// one live instance.
        /// </summary>
        protected Dictionary<int, Object> m_dicAttackHintPrefabs;
        protected Dictionary<int, List<ParticleHintEffect>> m_dicAttackHintObjPool;
        protected Dictionary<string, ParticleHintEffect> m_dicAttackHintPool;
        protected Dictionary<GameObject, float> m_dicEffectActiveTime;
        /// <summary>
        /// Body effects are keyed by the signed id from getBodyEffectObject. The pool holds plain
        /// GameObjects handed back through recircleBodyEffect.
        /// </summary>
        protected Dictionary<int, Object> m_dicBodyEffectsPrefab;
        protected Dictionary<int, List<GameObject>> m_dicBodyEffectsPool;
        /// <summary>
        /// Buff effects are keyed by getBuffEffectId(buffId, index). The pool only holds instances
        /// handed back through recycleBuffEffect.
        /// </summary>
        protected Dictionary<int, Object> m_dicBuffEffPrefabs;
        protected Dictionary<int, List<SceneEffectObject>> m_dicBuffEffPool;
        /// <summary>
        /// Other effects are stored as MonoBehaviour, which is the component of whatever type
        /// getOtherEffect&lt;T&gt; found or added.
        /// </summary>
        protected Dictionary<int, Object> m_dicOtherEffectPrefabs;
        protected Dictionary<int, List<MonoBehaviour>> m_dicOtherEffectPool;
        /// <summary>
        /// Set by the instance getter. Every prefab load in this class goes through it.
        /// </summary>
        protected ILoadApplicationController m_loader;

        /// <summary>
        /// gcEffect takes a time stamp here and gcEffectList compares against it, so gcEffectList
        /// is only meaningful when called through gcEffect.
        /// </summary>
        float curTime;
        /// <summary>
        /// Counter used only inside isMoreEffectsThanMax, which resets it on each check.
        /// </summary>
        int nHitEffectCount;
        bool bReplacePerfab;
        /// <summary>
        /// Scratch values shared across methods. For example, getBodyEffectPrefab overwrites sName
        /// and showAttackEffect overwrites attackCfg, so neither field can be trusted after another
        /// call.
        /// </summary>
        string sName;
        AttackEffectConfig attackCfg;
        /// <summary>
        /// Set by showAttackEffect and read by setEffectPos. setEffectPos therefore takes the
        /// mirror choice of the most recent showAttackEffect call.
        /// </summary>
        bool bAttackMirror;
        /// <summary>
        /// Signed pool key. showAttackEffect sets it, and getBodyEffectObject sets it before
        /// getBodyEffectPrefab reads it.
        /// </summary>
        int nRealEffect;
        /// <summary>
        /// Unit scale given to non-mirrored attack effects instead of the player's scale.
        /// </summary>
        Vector3 effectScale = new Vector3(1f, 1f, 1f);
        Quaternion defaultRotation = Quaternion.Euler(0f, 0f, 0f);
        /// <summary>
        /// Caches the formatted death-effect prefab names so each id is formatted once.
        /// </summary>
        Dictionary<int, string> dicDeadName = new Dictionary<int, string>();

        protected BattleEffectManger() {
            m_dicPrefabs = new Dictionary<int, Object>();
            m_dicEffectPool = new Dictionary<int, List<ParticleEffect>>();

            m_dicAttackPrefabs = new Dictionary<int, Object>();
            m_dicAttackPool = new Dictionary<int, List<ParticleEffect>>();

            m_dicDeadPrefabs = new Dictionary<int, Object>();
            m_dicDeadPool = new Dictionary<int, List<ParticleEffect>>();

            m_dicAttackHintPrefabs = new Dictionary<int, Object>();
            m_dicAttackHintObjPool = new Dictionary<int, List<ParticleHintEffect>>();
            m_dicAttackHintPool = new Dictionary<string, ParticleHintEffect>();

            m_dicEffectActiveTime = new Dictionary<GameObject, float>();

            m_dicBodyEffectsPrefab = new Dictionary<int, Object>();
            m_dicBodyEffectsPool = new Dictionary<int, List<GameObject>>();

            m_dicBuffEffPrefabs = new Dictionary<int, Object>();
            m_dicBuffEffPool = new Dictionary<int, List<SceneEffectObject>>();

            m_dicOtherEffectPrefabs = new Dictionary<int, Object>();
            m_dicOtherEffectPool = new Dictionary<int, List<MonoBehaviour> >();            
        }

        /// <summary>
        /// Cap on how many active instances one pool may hold before isMoreEffectsThanMax reports
        /// it full. With -1 the cap is off.
        /// </summary>
        public static int nMaxHitCount = 5;

        /// <summary>
        /// Lazily creates the singleton and fetches the loader from ApplicationControllerCenter
        /// only on that first access.
        /// </summary>
        public static BattleEffectManger instance {
            get {
                if (m_instance == null) {
                    m_instance = new BattleEffectManger();
                    m_instance.m_loader = ApplicationControllerCenter.getInstance().loadApplicationController();
                }
                return m_instance;
            }
        }
        #endregion

        // 剔除Map 公用对象
        public void releaseCopyData() {
            // hide all hint effect
            hideAllAttackHintEffects();

            // Ends the play of active hit, attack and death effects and recycles all live hint
            // effects. Instances and prefab caches are kept, so later show calls can reuse them
            // without loading.
            hideEffects(m_dicEffectPool);
            hideEffects(m_dicAttackPool);
            hideEffects(m_dicDeadPool);
        }

        /// <summary>
        /// Calls EndPlay only on entries that are non-null and active. Inactive and null entries
        /// are left in the list.
        /// </summary>
        void hideEffects(Dictionary<int, List<ParticleEffect>> dicEffectPool)
        {
            foreach (List<ParticleEffect> pool in dicEffectPool.Values)
            {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    if (null != pool[i] && pool[i].gameObject.activeSelf)
                    {
						pool[i].EndPlay();
                    }
                }
            }
        }

        /// <summary>
        /// Plain GameObjects have no EndPlay, so this overload deactivates them directly.
        /// </summary>
        void hideEffects(Dictionary<int, List<GameObject>> dicEffectPool)
        {
            foreach (List<GameObject> pool in dicEffectPool.Values)
            {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    if (null != pool[i] && pool[i].activeSelf)
                    {
                        pool[i].SetActive(false);
                    }
                }
            }
        }

        // 退出地图
        public void Release() {
            // Each pool is destroyed before its prefab cache is cleared. After this, every show or
            // get call reloads its prefab through m_loader.
            releasePools(m_dicEffectPool);
            releasePrefabes(m_dicPrefabs);
            releasePools(m_dicAttackPool);
            releasePrefabes(m_dicAttackPrefabs);
            releasePools(m_dicDeadPool);
            releasePrefabes(m_dicDeadPrefabs);
            releasePools(m_dicBodyEffectsPool);
            releasePrefabes(m_dicBodyEffectsPrefab);

            releasePools(m_dicAttackHintObjPool);
            releasePools(m_dicAttackHintPool);
            releasePrefabes(m_dicAttackHintPrefabs);

            releasePools(m_dicBuffEffPool);
            releasePrefabes(m_dicBuffEffPrefabs);
            releasePools(m_dicOtherEffectPool);
            releasePrefabes(m_dicOtherEffectPrefabs);
        }

        /// <summary>
        /// Only drops the references held in the dictionary; no shown code unloads the assets
        /// themselves.
        /// </summary>
        void releasePrefabes(Dictionary<int, Object> dicPrefabs) {
            dicPrefabs.Clear();
        }

        void releasePrefabes(Dictionary<string, Object> dicPrefabs) {
            dicPrefabs.Clear();
        }

        /// <summary>
        /// Destroys the GameObject of each non-null entry, then clears each list and the
        /// dictionary. Later show calls therefore create fresh pools.
        /// </summary>
        void releasePools(Dictionary<int, List<ParticleEffect>> dicEffectPool) {
            foreach (List<ParticleEffect> pool in dicEffectPool.Values) {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i) {
                    if (null != pool[i]) {
                        GameObject.Destroy(pool[i].gameObject);
                    }
                }
                pool.Clear();
            }
            dicEffectPool.Clear();
        }

        void releasePools(Dictionary<string, List<ParticleEffect>> dicEffectPool) {
            foreach (List<ParticleEffect> pool in dicEffectPool.Values) {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i) {
                    if (null != pool[i]) {
                        GameObject.Destroy(pool[i].gameObject);
                    }
                }
                pool.Clear();
            }
            dicEffectPool.Clear();
        }

        void releasePools(Dictionary<int, List<ParticleHintEffect>> dicEffectPool) {
            foreach (List<ParticleHintEffect> pool in dicEffectPool.Values) {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i) {
                    if (null != pool[i]) {
                        GameObject.Destroy(pool[i].gameObject);
                    }
                }
                pool.Clear();
            }
            dicEffectPool.Clear();
        }

        /// <summary>
        /// The hint map holds one instance per key rather than a list, so each value is destroyed
        /// directly.
        /// </summary>
        void releasePools(Dictionary<string, ParticleHintEffect> dicEffectPool) {
            foreach (ParticleHintEffect hintEffect in dicEffectPool.Values) {
                if (null != hintEffect) {
                    GameObject.Destroy(hintEffect.gameObject);
                }
            }
            dicEffectPool.Clear();
        }

        void releasePools(Dictionary<int, List<SceneEffectObject>> dicEffectPool) {
            foreach (List<SceneEffectObject> pool in dicEffectPool.Values) {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i) {
                    if (null != pool[i]) {
                        GameObject.Destroy(pool[i].gameObject);
                    }
                }
                pool.Clear();
            }
            dicEffectPool.Clear();
        }

        void releasePools(Dictionary<int, List<MonoBehaviour>> dicEffectPool) {
            foreach (List<MonoBehaviour> pool in dicEffectPool.Values) {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i) {
                    if (null != pool[i]) {
                        GameObject.Destroy(pool[i].gameObject);
                    }
                }
                pool.Clear();
            }
            dicEffectPool.Clear();
        }

        /// <summary>
        /// Entries here are GameObjects themselves, so the entry is passed to Destroy and not its
        /// .gameObject.
        /// </summary>
        void releasePools(Dictionary<int, List<GameObject>> dicEffectPool) {
            foreach (List<GameObject> pool in dicEffectPool.Values) {
                int nCount = pool.Count;
                for (int i = 0; i < nCount; ++i) {
                    if (null != pool[i]) {
                        GameObject.Destroy(pool[i]);
                    }
                }
                pool.Clear();
            }
            dicEffectPool.Clear();
        }

        /// <summary>
        /// Destroys through UIWrapperHelper instead of GameObject.Destroy, passing true for both of
        /// its flags.
        /// </summary>
        void releasePools(Dictionary<string, GameObject> dicEffectPool) {
            foreach (GameObject effectObject in dicEffectPool.Values) {
                UIWrapperHelper.instance.destroy(effectObject, true, true);
            }
            dicEffectPool.Clear();
        }

        /// <summary>
        /// Destroys each non-null entry through UIWrapperHelper. The list is not cleared here, so
        /// the caller still holds the destroyed references.
        /// </summary>
        protected void ReleaseList(List<ParticleEffect> list) {
            if (list.Count > 0) {
                for(int i = 0,max = list.Count; i < max; ++i) {
                    if(list[i] == null) { continue; }
                    UIWrapperHelper.instance.destroy(list[i], true, true);                    
                }
            }
        }

        /// <summary>
        /// Time.time is stored first because gcEffectList reads curTime. Hit and attack pools keep
        /// their first entry, and the dead pool keeps its first two.
        /// </summary>
        public void gcEffect() {
            curTime = Time.time;
            gcEffectDic(m_dicEffectPool);
            gcEffectDic(m_dicAttackPool);
            gcEffectDic(m_dicDeadPool, 2);
        }

        void gcEffectDic(Dictionary<string, List<ParticleEffect>> dic, int nMin = 1) {
            foreach (List<ParticleEffect> pool in dic.Values) {
                gcEffectList(pool, nMin);
            }
        }

        void gcEffectDic(Dictionary<int, List<ParticleEffect>> dic, int nMin = 1) {
            foreach (List<ParticleEffect> pool in dic.Values) {
                gcEffectList(pool, nMin);
            }
        }

        /// <summary>
        /// Entries at index nMin and above are checked, and the first nMin entries are always kept.
        /// Example with nMin 2, curTime 100 and five entries where only index 3 has fLastEndTime
        /// 80: 100 - 80 = 20 &gt; 15, so index 3 is removed and destroyed and the list drops to
        /// four.
        /// </summary>
        void gcEffectList(List<ParticleEffect> list, int nMin) {
            ParticleEffect effect = null;
            for (int i = list.Count, j = nMin; j < i; j++) {
                effect = list[j];
                if (null != effect && curTime - effect.fLastEndTime > 15) {
                    // After RemoveAt the next entry shifts into index j. The j-- and i-- re-check
                    // that index and shrink the loop bound.
                    list.RemoveAt(j);
                    j--;
                    i--;
                    GameObject.Destroy(effect.gameObject);
                }
            }
        }

        /// <summary>
        /// Returns true when nEffectCount instances were shown or pre-created at pos, and false for
        /// id 0, a full pool, a missing config or a missing prefab. The order is: reuse the oldest
        /// entry when full, then reuse inactive entries, then instantiate the rest.
        /// </summary>
        public bool showHitEffect(int effect, Vector3 pos, bool preCreate = false, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None, int nEffectCount = 1, bool ignoreMax = false) {
            // 0 is Invaldid
            if (0 == effect) {
                return false;
            }

            ParticleEffect particleEffect = null;

            // HIT_EFFECT
            List<ParticleEffect> pool = null;
            // Creates the pool on first use, so an empty list exists for the id even if loading
            // later fails.
            if (m_dicEffectPool.ContainsKey(effect)) {
                pool = m_dicEffectPool[effect];
            } else {
                pool = new List<ParticleEffect>();
                m_dicEffectPool.Add(effect, pool);
            }
            int poolCount = pool.Count;

            // Pre-creation is satisfied once the pool already holds at least nEffectCount entries.
            // For example, 3 requested with 3 pooled returns true and creates nothing.
            if(preCreate && poolCount >= nEffectCount) {
                return true;
            }

            // ignoreMax skips the cap. Otherwise, when the pool is full, only the oldest entry is
            // recycled and nothing new is instantiated.
            if(!ignoreMax && isMoreEffectsThanMax(pool)) {
                if (!preCreate && pool.Count > 0) {
                    // pool[0] is the entry recycled longest ago, because a reused entry is moved
                    // to the end of the list. A null head is not removed and leads to a false
                    // result.
                    particleEffect = pool[0];
                    if(particleEffect != null) {
                        pool.RemoveAt(0);
                        if (particleEffect.isEffectActive) {
                            particleEffect.EndPlay();
                            particleEffect.gameObject.SetActive(false);
                        }
                        particleEffect.gameObject.SetActive(true);
                        particleEffect.transform.position = pos;
                        pool.Add(particleEffect);
                        nEffectCount--;
                        // Only one instance is recycled here. With nEffectCount 1 the count
                        // reaches 0 and the call returns true; with 3 it leaves 2 unshown and
                        // returns false.
                        if(nEffectCount <= 0) { return true; }
                    }
                }
                return false;
            }

            poolCount = pool.Count;

            // Reuses idle instances before any new ones. Each inactive entry is activated at pos
            // until the requested count is met.
            for (int i = 0; i < poolCount; ++i) {
                particleEffect = pool[i];
                if(nEffectCount > 0 && !particleEffect.isEffectActive) {
                    particleEffect.gameObject.SetActive(true);
                    particleEffect.transform.position = pos;
                    nEffectCount--;
                    if(nEffectCount <= 0) { return true; }
                }
            }

            Object prefab = null;
            // The prefab is cached under the effect id, so the config lookup and load happen once
            // per id until Release.
            if (m_dicPrefabs.ContainsKey(effect)) {
                prefab = m_dicPrefabs[effect];
            } else {
                attackCfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(101, effect);
                if(attackCfg == null) { return false; }
                sName = attackCfg.getFile();
                prefab = getMobileEffectPrefab(attackCfg.getFile());
                if (prefab == null) { return false; }
                m_dicPrefabs.Add(effect, prefab);
            }
                
            // Creates only the count still missing after reuse. For example, asking for 3 with 1
            // idle instance creates 2.
            while (nEffectCount > 0) {
                nEffectCount--;
                GameObject effectObject = Object.Instantiate(prefab) as GameObject;
                // 场景切换时候不销毁部分特效
                Object.DontDestroyOnLoad(effectObject);

                particleEffect = UtilityFunction.AddComponent<ParticleEffect>(effectObject);
                effectObject.transform.position = pos;
                pool.Add(particleEffect);

                // Pre-created instances stop playing, are parked at GameCommonInfo.faraway and are
                // deactivated, so they wait in the pool unseen.
                if (preCreate) {
                    particleEffect.EndPlay();
                    effectObject.transform.position = GameCommonInfo.faraway;
                    effectObject.SetActive(false);
                }
            }

            return true;
        }

        /// <summary>
        /// Picks the mirrored or "_Left" prefab for the player's facing, then reuses an idle pooled
        /// instance or instantiates one and places it with setEffectPos. effectPos receives the
        /// final position. The method returns true only when an effect is actually shown.
        /// </summary>
        public bool showAttackEffect(int effect, bool bAttach, string sBody, GameObject player, ref Vector3 effectPos, bool preCreate = false, bool right = true, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None) {
            // 0 is Invaldid
            if (0 == effect) {
                return false;
            }

            ParticleEffect particleEffect = null;

            // bAttackMirror stays true when the player's x scale is positive, or when pre-creating
            // for the right side, or when the config allows mirroring. It becomes false only when
            // none of these holds.
            bAttackMirror = true;
            attackCfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(101, effect);
            if (attackCfg == null) { return false; }

            if (null != player && player.transform.localScale.x > 0) {
            } else if (preCreate && right) {
            } else if (!attackCfg.isMirror()) {
                bAttackMirror = false;
            } else {
            }

            // The sign picks the prefab variant: effect 205 with bAttackMirror false is pooled
            // under -205 and uses the "_Left" file.
            nRealEffect = bAttackMirror ? effect : -effect;

            List<ParticleEffect> pool = null;
            if (m_dicAttackPool.ContainsKey(nRealEffect)) {
                pool = m_dicAttackPool[nRealEffect];
            } else {
                pool = new List<ParticleEffect>();
                m_dicAttackPool.Add(nRealEffect, pool);
            }
            int poolCount = pool.Count;
            // Pre-creation only builds the first instance. Once the pool holds any entry, it
            // returns false without doing anything.
            if(preCreate && poolCount > 0) {
                return false;
            }

            if(isMoreEffectsThanMax(pool)) {
                return false;
            }

            poolCount = pool.Count;
            // Null entries are removed in place, and i and poolCount are stepped back so no entry
            // is skipped. The first inactive entry is placed, activated and replayed.
            for (int i = 0; i < poolCount; ++i) {
                particleEffect = pool[i];
                if (null == particleEffect) {
                    pool.RemoveAt(i);
                    i--;
                    poolCount--;
                    continue;
                }
                if (particleEffect.isEffectActive) { continue; }

                setEffectPos(particleEffect.gameObject, bAttach, sBody, player);

                particleEffect.gameObject.SetActive(true);
                particleEffect.Replay();
                effectPos = particleEffect.transform.position;
                return true;
            }

            Object prefab = null;
            if (m_dicAttackPrefabs.ContainsKey(nRealEffect)) {
                prefab = m_dicAttackPrefabs[nRealEffect];
            } else {
                sName = bAttackMirror ? attackCfg.getFile() : string.Format("{0}_Left", attackCfg.getFile());

                prefab = getMobileEffectPrefab(sName);
                if (null == prefab) {
                    if (DebugInfo.DEBUG) { UnityEngine.Debug.LogWarning(string.Format("找不到特效『{0}』", sName)); }
                    return false;
                }

                m_dicAttackPrefabs.Add(nRealEffect, prefab);
            }

            GameObject effectObject = Object.Instantiate(prefab) as GameObject;
			// 场景切换时候不销毁部分特效
			Object.DontDestroyOnLoad(effectObject);
            // The shader hook runs only for pre-created instances.
            if(preCreate) { initShader(effectObject); }

            particleEffect = UtilityFunction.AddComponent<ParticleEffect>(effectObject);
            // A pre-created instance is parked far away and inactive, and effectPos is left
            // unchanged. Otherwise the instance is placed on the player and its position is
            // reported.
            if (preCreate) {
                particleEffect.EndPlay();
                effectObject.transform.position = GameCommonInfo.faraway;
                effectObject.SetActive(false);
            } else {
                setEffectPos(effectObject, bAttach, sBody, player);
                effectPos = effectObject.transform.position;
            }

            pool.Add(particleEffect);

            // A pre-created instance is pooled but reported as false, because nothing was shown.
            return !preCreate;
        }

        public static void initShader(GameObject obj) {
        }

        /// <summary>
        /// Tries the asset bundle first and then a synchronous load by the same name. It can still
        /// return null, which every caller checks or caches.
        /// </summary>
        Object getMobileEffectPrefab(string sEffect) {
            Object pre = m_loader.GetAssetBundleObject(sEffect, typeof(GameObject));

            if (null == pre) {
                pre = (m_loader.startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, sEffect, sEffect));
            }

            return pre;
        }

        /// <summary>
        /// player must be non-null because it is dereferenced at once. Mirror mode copies the
        /// player's scale so the effect flips with the player; otherwise effectScale keeps it
        /// unflipped.
        /// </summary>
        void setEffectPos(GameObject obj, bool bAttach, string sBody, GameObject player) {
            obj.transform.position = player.transform.position;
            if (bAttackMirror) {
                obj.transform.localScale = player.transform.localScale;
            } else {
                obj.transform.localScale = effectScale;
            }

            // Assigning transform.parent keeps the world position, so the position set above
            // survives parenting. Detaching with null also keeps it.
            if (bAttach) {
                obj.transform.parent = player.transform;
            } else {
                obj.transform.parent = null;
            }

            // When sBody names a child found under the player, the effect moves to that child. An
            // attached effect also gets the child as followTarget. If no child is found, the
            // player position is kept.
            if (! string.IsNullOrEmpty(sBody)) {
                Transform body = UtilityFunction.FindChild(player, sBody);
                if (null != body) {
                    obj.transform.position = body.position;
                    if (bAttach) {
                        var part = obj.GetComponent<ParticleEffect>();
                        if (null != part) {
                            part.followTarget = body;
                        }
                    }
                }
            }

            // Local rotation is reset last, so a reused instance does not keep the rotation from
            // its previous use.
            obj.transform.localRotation = defaultRotation;
        }

        /// <summary>
        /// Shows a death effect at the player's position, reusing an idle pooled instance when it
        /// can. Without a player it only pre-creates nEffectCount stopped instances.
        /// </summary>
        public void showDeadEffect(int effect, GameObject player, SoundLocation soundLoc, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None, int nEffectCount = 1) {
            // Id 0 means the default effect 1. The shared monster-death sound plays only in this
            // case and only when a player and GameCommonRes exist.
            if(effect == 0) { 
                effect = 1;
                if (null != GameCommonRes.instance && null != player) {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playEffectSound(
                        GameCommonRes.instance.audioId_effMonsterDie,
                        string.Empty, SoundLocation.Type.Location, soundLoc);
                }
            }

            List<ParticleEffect> pool = null;
            if (m_dicDeadPool.ContainsKey(effect)) {
                pool = m_dicDeadPool[effect];
            } else {
                pool = new List<ParticleEffect>();
                m_dicDeadPool.Add(effect, pool);
            }

            ParticleEffect particleEffect = null;

            // pool
            int poolCount = pool.Count;
            // A full pool drops the request entirely. Nothing is reused or created.
            if (isMoreEffectsThanMax(pool)) {
                return;
            }
            poolCount = pool.Count;
            for (int i = 0; i < poolCount; ++i) {
                particleEffect = pool[i];
                if (null == particleEffect) {
                    pool.RemoveAt(i);
                    i--;
                    poolCount--;
                    continue;
                }
                // Without a player, the method returns at the first non-null entry, so reuse needs
                // a player. An empty pool still falls through to creation.
                if (null == player) { return; }
                if (!particleEffect.isEffectActive) {
                    particleEffect.gameObject.SetActive(true);
                    particleEffect.transform.position = player.transform.position;
                    particleEffect.transform.localRotation = defaultRotation;
                    return;
                }
            }

            // 尝试创建新特效
            if (dicDeadName.ContainsKey(effect)) {
                // Ids are zero-padded to two digits: 1 gives "deadeffect01", 12 gives
                // "deadeffect12" and 123 gives "deadeffect123".
                sName = dicDeadName[effect];
            } else {
                sName = string.Format("deadeffect{0:D2}", effect);
                dicDeadName.Add(effect, sName);
            }

            Object prefab = null;
            if (m_dicDeadPrefabs.ContainsKey(effect)) {
                prefab = m_dicDeadPrefabs[effect];
            } else {
                // The loaded prefab is cached even when it is null. Later calls with the same id
                // then find null and create nothing until Release clears the cache.
                prefab = prefab = getMobileEffectPrefab(sName);
                m_dicDeadPrefabs.Add(effect, prefab);
            }

            if (null != prefab) {
                for (int i = 0; i < nEffectCount; ++i) {
                    GameObject effectObject = Object.Instantiate(prefab) as GameObject;
					// 场景切换时候不销毁部分特效
					Object.DontDestroyOnLoad(effectObject);
                    particleEffect = UtilityFunction.AddComponent<ParticleEffect>(effectObject);
                    // With a player the new effect appears at its position. Without one it is
                    // stopped at once and only stored for later reuse.
                    if (null != player) {
                        effectObject.transform.position = player.transform.position;
                    } else {
                        particleEffect.EndPlay();
                    }
                    pool.Add(particleEffect);
                }
            }
        }

        /// <summary>
        /// Returns true only when the pool holds more than nMaxHitCount entries and at least
        /// nMaxHitCount of them are active. With the limit 5, six entries with five active gives
        /// true, and five entries all active gives false. Null entries met before the limit is
        /// reached are removed from the pool.
        /// </summary>
        bool isMoreEffectsThanMax(List<ParticleEffect> pool) {
            int nTotal = pool.Count;
            if(nMaxHitCount > -1 && nTotal > nMaxHitCount) {
                ParticleEffect effect = null;
                nHitEffectCount = 0;
                for(int i = 0; i < nTotal; ++i) {
                    effect = pool[i];
                    if(null != effect) {
                        if (effect.isEffectActive) {
                            nHitEffectCount++;
                            if(nHitEffectCount >= nMaxHitCount) {
                                return true;
                            }
                        }
                    } else {
                        pool.RemoveAt(i);
                        nTotal--;
                        i--;
                    }
                }
            }
            return false;
        }

        // 普攻提示特效计算类
        public ParticleHintEffect showAttackHintEffect(int effect, int uid, float leftTime, System.Object user, Vector3 scale) {
            // A non-positive duration shows nothing and returns null.
            if(leftTime <= 0f) { return null; }

            // The key joins effect id and uid, so effect 7 for uid 42 gives "7_42". It is stored
            // on the instance for hideAttackHintEffect(string).
            string key = string.Format("{0}_{1}", effect, uid);
            string sResPath = ResourcePath.getAttackHintEffect(effect);

            ParticleHintEffect particleHintEffect = null;
            // A live instance for the same key is refreshed: the time is reset, the user added,
            // the scale applied and the effect shown again. No second instance is made.
            if (m_dicAttackHintPool.ContainsKey(key)) {
                particleHintEffect = m_dicAttackHintPool[key];
                if (particleHintEffect != null) {
                    particleHintEffect.time = leftTime;
                    particleHintEffect.addUser(user);
                    particleHintEffect.setScale(scale);

                    particleHintEffect.show();

                    return particleHintEffect;
                }
            }

            // Otherwise the first idle instance of this effect id is taken from the idle pool and
            // registered under the key.
            if (m_dicAttackHintObjPool.ContainsKey(effect)) {
                List<ParticleHintEffect> pool = m_dicAttackHintObjPool[effect];
                if (pool.Count > 0) {
                    particleHintEffect = pool[0];
                    pool.RemoveAt(0);

                    m_dicAttackHintPool[key] = particleHintEffect;

                    if (null != particleHintEffect) {
                        particleHintEffect.time = leftTime;
                        particleHintEffect.key = key;
                        particleHintEffect.addUser(user);
                        particleHintEffect.setScale(scale);

                        particleHintEffect.show();

                        return particleHintEffect;
                    }
                }
            }

            // A cached null prefab is loaded again here, and the cache entry is overwritten by
            // index instead of Add.
            Object prefab = null;
            if (m_dicAttackHintPrefabs.ContainsKey(effect)) {
                prefab = m_dicAttackHintPrefabs[effect];
            }
            if(prefab == null) {
                prefab = getMobileEffectPrefab(sResPath);
                if (null == prefab) {
                    return null;
                }
                m_dicAttackHintPrefabs[effect] = prefab;
            }            

            GameObject effectObject = (GameObject)Object.Instantiate(prefab);
            // 场景切换时候不销毁部分特效
            Object.DontDestroyOnLoad(effectObject);
            // Uses a ParticleHintEffect already on the prefab, and adds one only when the prefab
            // has none.
            particleHintEffect = effectObject.GetComponent<ParticleHintEffect>();
            if (particleHintEffect == null) {
                particleHintEffect = effectObject.AddComponent<ParticleHintEffect>();                
            }

            particleHintEffect.effectId = effect;
            particleHintEffect.key = key;
            m_dicAttackHintPool[key] = particleHintEffect;

            particleHintEffect.time = leftTime;
            particleHintEffect.addUser(user);
            particleHintEffect.setScale(scale);

            particleHintEffect.show();

            return particleHintEffect;
        }

        /// <summary>
        /// Removes one user. The instance leaves the live map and returns to the idle pool only
        /// when no users remain, so several users can share one hint.
        /// </summary>
        public void hideAttackHintEffect(int effect, int uid, System.Object user) {
            string key = string.Format("{0}_{1}", effect, uid);
            if (m_dicAttackHintPool.ContainsKey(key)) {
                ParticleHintEffect particleEffect = m_dicAttackHintPool[key];
                particleEffect.removeUser(user);

                if (!particleEffect.hasUser()) {
                    m_dicAttackHintPool.Remove(key);
                    recycleHintEffect(effect, particleEffect);
                }
            }
        }

        /// <summary>
        /// Recycles regardless of remaining users, because recycleHintEffect clears them.
        /// </summary>
        public void hideAttackHintEffect(string key) {
            if (m_dicAttackHintPool.ContainsKey(key)) {
                ParticleHintEffect particleEffect = m_dicAttackHintPool[key];
                m_dicAttackHintPool.Remove(key);
                recycleHintEffect(particleEffect.effectId, particleEffect);
            }
        }

        public void hideAllAttackHintEffects() {
            if (m_dicAttackHintPool.Count <= 0) { return; }

            // recycleHintEffect changes only the idle pool, not the live map being enumerated, so
            // the foreach stays valid. The map is cleared after the loop.
            foreach (string key in m_dicAttackHintPool.Keys) {
                if (m_dicAttackHintPool[key] == null) continue;
                recycleHintEffect(m_dicAttackHintPool[key].effectId, m_dicAttackHintPool[key]);
            }

            m_dicAttackHintPool.Clear();
        }

        protected void recycleHintEffect(int effect, ParticleHintEffect hintEffect) {

            // Hides the instance and resets its users and key before pooling, so the next show
            // starts clean.
            hintEffect.hide();
            hintEffect.clearUsers();
            hintEffect.key = string.Empty;

            List<ParticleHintEffect> pool = new List<ParticleHintEffect>();
            // Contains keeps an instance from being pooled twice when it is recycled more than
            // once.
            if (m_dicAttackHintObjPool.ContainsKey(effect)) {
                pool = m_dicAttackHintObjPool[effect];
                if (!pool.Contains(hintEffect)) {
                    pool.Add(hintEffect);
                }                
            }else{
                pool = new List<ParticleHintEffect>();
                m_dicAttackHintObjPool.Add(effect, pool);
                pool.Add(hintEffect);
            }
        }

        public void preloadAttackEffects( List<int> list) {
            // Fills the attack prefab cache with the same signed keys that showAttackEffect uses.
            preloadEffectsInner(list, m_dicAttackPrefabs);
        }

        public void preloadHitEffects( List<int> list) {
            // Fills the hit prefab cache so showHitEffect can skip its config lookup for these
            // ids.
            preloadEffectsInner(list, m_dicPrefabs);
        }

        /// <summary>
        /// 根据特效ID加载对应的音效
        /// </summary>
        /// <param name="id"></param>
        public void preloadAudioByEffectID(int id) {
            // The sound bank is loaded only when the id has an entry in the first config table.
            // The bank id is then read from the second table under that same id.
            var effectConfig = ConfigDataManagerCenter.getInstance().getData(174, id) as SoundEffectToIDConfigData;
            if (effectConfig != null) {
                var soundCfg = (SoundConfigData)ConfigDataManagerCenter.getInstance().getData(24, id);
                if (soundCfg != null) {
                    ApplicationControllerCenter.getInstance().audioApplicationController().loadBank(soundCfg.getBankId());
                }
            }
        }

        /// <summary>
        /// For each id, loads the config's file under the positive id. A missing config ends the
        /// whole loop, so ids after it are not preloaded.
        /// </summary>
        void preloadEffectsInner(List<int> list, Dictionary<int, Object> idc) {
            for (int i = 0, max = list.Count; i < max; ++i) {
                attackCfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(101, list[i]);
                if (attackCfg == null) { return; }

                sName = attackCfg.getFile();
                preloadEffect(sName, list[i], idc);

                // 攻击类
                if (list[i] > 100 && !attackCfg.isMirror()) {
                    // Ids above 100 whose config does not allow mirroring also get their "_Left"
                    // file under the negative id, which matches the key showAttackEffect uses.
                    sName = string.Format("{0}_Left", attackCfg.getFile());
                    preloadEffect(sName, -list[i], idc);
                }
            }
        }

        void preloadEffect(string sName, int nEffect, Dictionary<int, Object> idc) {
            // Ids already cached are skipped. A failed load stores nothing, so a later preload or
            // show call tries again.
            if (! idc.ContainsKey(nEffect)) {
                GameObject prefab = m_loader.startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, 
                    ResourcePath.getEffectPath(sName), sName);
                if(null == prefab) { return; }
                idc[nEffect] = prefab;
            }
        }

        public GameObject getBodyEffectObject(int nREffect, AttackEffectConfig effectCfg, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None) {
            // getBodyEffectPrefab reads the nRealEffect field, not its own argument, so the field
            // must be set before that call.
            nRealEffect = nREffect;

            GameObject effect = null;

            // 1. From Pool
            List<GameObject> pool = null;
            // Takes the oldest pooled body effect first and removes it from the pool.
            if (m_dicBodyEffectsPool.ContainsKey(nRealEffect)) {
                pool = m_dicBodyEffectsPool[nRealEffect];
                if (pool.Count > 0) {
                    effect = pool[0];
                    pool.RemoveAt(0);
                }
            }

            // 2. From Prefab
            if (null == effect) {
                Object prefab = getBodyEffectPrefab(nRealEffect, effectCfg, cacheLevel);
                if (prefab == null) { if (DebugInfo.DEBUG) { UnityEngine.Debug.LogWarning(string.Format("特效 {0} 找不到", nRealEffect)); } return null; }

                effect = Object.Instantiate(prefab) as GameObject;
				// 场景切换时候不销毁部分特效
				Object.DontDestroyOnLoad(effect);
                // A new instance loses any ParticleEffect component from the prefab.
                // Object.Destroy removes it at the end of the frame, not at once.
                var part = effect.GetComponent<ParticleEffect>();
                if (null != part) {
                    Object.Destroy(part);
                }
            }

            return effect;
        }

        public Object getBodyEffectPrefab(int nREffect, AttackEffectConfig effectCfg, CacheManager.CacheLevel cacheLevel) {
            Object prefab = null;

            // 1. From Dictionary
            if (m_dicBodyEffectsPrefab.ContainsKey(nRealEffect)) {
                prefab = m_dicBodyEffectsPrefab[nRealEffect];
            } else {
                // 2. From Bundle
                if (nRealEffect > 0) {
                    sName = effectCfg.getFile();
                } else {
                    sName = string.Format("{0}_Left", effectCfg.getFile());
                }

                // In simulated-mobile bundle mode the prefab comes from the asset bundle path.
                // Otherwise it is loaded through the effect resource path.
                if (ResourcePath.SIMULATE_MOBILE && ResourcePath.SIMULATE_MOBILE_ASSETBUNDLE) {
                    prefab = getMobileEffectPrefab(sName);
                } else {
                    prefab = m_loader.startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getEffectPath(sName), sName);
                }
                m_dicBodyEffectsPrefab.Add(nRealEffect, prefab);
            }

            return prefab;
        }

        public void recircleBodyEffect(int nEffect, GameObject effect) {
            // The effect is deactivated and added to the end of the list. It is not checked for
            // duplicates, so recycling it twice pools it twice.
            effect.SetActive(false);
            List<GameObject> pool = null;
            if (m_dicBodyEffectsPool.ContainsKey(nEffect)) {
                pool = m_dicBodyEffectsPool[nEffect];
            } else {
                pool = new List<GameObject>();
                m_dicBodyEffectsPool.Add(nEffect, pool);
            }
            pool.Add(effect);
        }

        public SceneEffectObject getBuffEffect(int buffId, int index,WeaponBuffConfigData buffConfig, bool preCreate = false) {
            
            // When no config is passed in, it is fetched by buffId. Without a config, or without
            // an effect at index, nothing is returned.
            if (buffConfig == null) {
                buffConfig = ConfigDataManagerCenter.getInstance().getData(49, buffId) as WeaponBuffConfigData;
            }
            if (buffConfig == null) {
                return null;
            }
            if(!buffConfig.hasEffectAt(index)) { return null; }

            int effectId = getBuffEffectId(buffId, index);
            if (m_dicBuffEffPool.ContainsKey(effectId)) {
                List<SceneEffectObject> pool = m_dicBuffEffPool[effectId];
                if(pool.Count > 0) {
                    // Pooled buff effects are taken from the end of the list, so the last one
                    // recycled is reused first. Each is reset and enabled before it is returned.
                    SceneEffectObject ret = pool[pool.Count - 1];
                    pool.RemoveAt(pool.Count - 1);
                    ret.reset();
                    ret.enabled = true;
                    return ret;
                }
            }else {
                // The empty list is created here so recycleBuffEffect can append to it later. New
                // instances are not pooled until they are recycled.
                m_dicBuffEffPool.Add(effectId, new List<SceneEffectObject>());
            }

            string prefabName = buffConfig.getEffectNameAt(index);
            if(string.IsNullOrEmpty(prefabName)) { return null; }

            Object prefab = null;
            if (m_dicBuffEffPrefabs.ContainsKey(effectId)) {
                prefab = m_dicBuffEffPrefabs[effectId];
            } else {
                prefab = getMobileEffectPrefab(prefabName);
                if (null == prefab) {
                    if (DebugInfo.DEBUG) { Debug.LogWarning(string.Format("找不到Buff特效『{0}』", prefabName)); }
                    return null;
                }
                m_dicBuffEffPrefabs.Add(effectId, prefab);
            }

            GameObject effectObject = Object.Instantiate(prefab) as GameObject;
            if (effectObject == null) {
                if (DebugInfo.DEBUG) { Debug.LogWarning(string.Format("Buff特效『{0}』实例化出错", prefabName)); }
                return null;
            }

            Object.DontDestroyOnLoad(effectObject);

            SceneEffectObject result = effectObject.GetComponent<SceneEffectObject>();
            if (result == null) {
                if (DebugInfo.DEBUG) { Debug.LogWarning(string.Format("特效『{0}』未绑定SceneEffectObject脚本，将新建SceneEffectObject进行绑定", prefabName)); }
                result = effectObject.AddComponent<SceneEffectObject>();
            }

            // Pre-created buff effects are parked far away and inactive. Otherwise the new
            // instance is active at once.
            if (preCreate) {
                effectObject.transform.position = GameCommonInfo.faraway;
                effectObject.SetActive(false);
            } else {
                effectObject.SetActive(true);
            }

            return result;
        }

        public void recycleBuffEffect(int buffId, int index, SceneEffectObject effect) {
            recycleBuffEffect(getBuffEffectId(buffId, index), effect);
        }

        public void recycleBuffEffect(int effectId, SceneEffectObject effect) {
            // Resets and hides the effect before pooling. Contains keeps the same instance from
            // being added twice.
            effect.reset();
            effect.hide();
            if(!m_dicBuffEffPool.ContainsKey(effectId)) {
                m_dicBuffEffPool.Add(effectId, new List<SceneEffectObject>());
            }
            if(!m_dicBuffEffPool[effectId].Contains(effect)) {
                m_dicBuffEffPool[effectId].Add(effect);
            }
        }

        public static int getBuffEffectId(int buffId, int index) {
            // Packs two values into one key. Keys stay distinct only while index is between 0 and
            // 999: buff 12 with index 3 gives 12003.
            return buffId * 1000 + index;
        }

        #region OtherEffect
        /// <summary>
        /// A pooled instance is returned as it was recycled, that is inactive and far away, so the
        /// caller must place and activate it. Only new instances get preCreate handling.
        /// </summary>
        public MonoBehaviour getOtherEffect<T>(int effectId, bool preCreate = false) where T : MonoBehaviour {
            if (m_dicOtherEffectPool.ContainsKey(effectId)) {
                List<MonoBehaviour> pool = m_dicOtherEffectPool[effectId];
                if (pool.Count > 0) {
                    MonoBehaviour cached = pool[pool.Count - 1];
                    pool.RemoveAt(pool.Count - 1);
                    return cached;
                }
            } else {
                m_dicOtherEffectPool.Add(effectId, new List<MonoBehaviour>());
            }
           
            AttackEffectConfig configData = ConfigDataManagerCenter.getInstance().getData(101,effectId) as AttackEffectConfig;
            if(configData == null) {
                Debug.LogError(string.Format("缺少特效配置『{0}』",effectId));
                return null;
            }
            sName = configData.getFile();
            if(string.IsNullOrEmpty(sName)) {
                Debug.LogError(string.Format("无效的特效资源名『{0}』", sName));
                return null;
            }

            Object prefab = null;
            if (m_dicOtherEffectPrefabs.ContainsKey(effectId)) {
                prefab = m_dicOtherEffectPrefabs[effectId];
            } else {
                prefab = getMobileEffectPrefab(sName);
                if (null == prefab) {
                    if (DebugInfo.DEBUG) { Debug.LogWarning(string.Format("找不到特效『{0}』", sName)); }
                    return null;
                }
                m_dicOtherEffectPrefabs[effectId] = prefab;
            }

            GameObject effectObject = Object.Instantiate(prefab) as GameObject;
            if (effectObject == null) {
                if (DebugInfo.DEBUG) { Debug.LogWarning(string.Format("特效『{0}』实例化出错", sName)); }
                return null;
            }
            
            Object.DontDestroyOnLoad(effectObject);
            // Uses a component of type T already on the prefab, and adds one only when the prefab
            // has none.
            var result = effectObject.GetComponent<T>();
            if (result == null) {
                result = effectObject.AddComponent<T>();
            }

            if (preCreate) {
                effectObject.transform.position = GameCommonInfo.faraway;
                effectObject.SetActive(false);
            } else {
                effectObject.SetActive(true);
            }

            return result;
        }

        public void recycleOtherEffect(int effectId, MonoBehaviour effect) {
            // Parks and deactivates the effect before pooling. Contains keeps one instance from
            // being pooled twice under this id.
            effect.transform.position = GameCommonInfo.faraway;
            effect.gameObject.SetActive(false);
            if (!m_dicOtherEffectPool.ContainsKey(effectId)) {
                m_dicOtherEffectPool.Add(effectId, new List<MonoBehaviour>());
            }
            if (!m_dicOtherEffectPool[effectId].Contains(effect)) {
                m_dicOtherEffectPool[effectId].Add(effect);
            }
        }
        #endregion
    }
}
