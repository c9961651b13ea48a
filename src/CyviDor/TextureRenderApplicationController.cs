/*
 * Keeps off-screen texture renderers that draw 3D role players or model GameObjects for UI hook
 * wrappers, and shares one renderer among every wrapper that asks for the same key. Requests come
 * in through the trySet methods. These build a key from a role ID, or from a render queue plus a
 * model URL, and pass it to trySetRenderInner, which drops the wrapper's old renderer and then
 * either binds an existing renderer or puts the wrapper in a wait list. A new role renderer is
 * then built at once. A model is taken from a small per-URL GameObject pool if one is there;
 * otherwise a background load starts, and its completion callback drains the wait list. Release
 * goes through tryReleaseRenderTextureByKey, which hands the renderer to its next user or recycles
 * it with its players and models. The collections created in doInitialize are shared by every
 * method, and releaseRender cancels pending loads and clears them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// The controller passes itself as the listener to background loads, so onLoadAssetComplete is
    /// where queued model and package requests get their renderer.
    /// </summary>
    public class TextureRenderApplicationController : IApplicationController, ILoadAssetEventListener, ITextureRenderApplicationController
    {
        /// <summary>
        /// 单个模型gameobject最大缓存数目
        /// </summary>
        public const int MAX_GO_CACHE_COUNT = 3;

        /// <summary>
        /// 单种模型gameobject种类
        /// </summary>
        public const int MAX_GO_TYPE_CACHE_COUNT = 10;
        
        /// <summary>
        /// 包装器与显示的key值映射
        /// </summary>
        private Dictionary<UIRenderHookWrapper, string> m_wrapperKeyMap;
        
        /// <summary>
        /// 显示与显示器映射
        /// </summary>
        private Dictionary<string, UITextureRenderer> m_rendererMap;
        
        /// <summary>
        /// 显示用的player列表
        /// </summary>
        private Dictionary<string, List<IPlayer>> m_renderPlayerMap;
        
        /// <summary>
        /// 显示等待的包装器列表
        /// </summary>
        private Dictionary<string, List<UIRenderHookWrapper>> m_renderWaitMap;
        
        /// <summary>
        /// 加载中的显示用的角色ID列表
        /// </summary>
        private List<int> m_loadingList;
        /// <summary>
        /// 加载中的显示用的模型ID列表
        /// </summary>
        private List<string> m_loadingUrlList;

        /// <summary>
        /// 显示列表
        /// </summary>
        private List<string> m_rendererList;

        /// <summary>
        /// 模型url与key的映射
        /// </summary>
        private Dictionary<string, List<string>> m_renderModelKeyMap;

        /// <summary>
        /// 已经加载的模型对象简单缓存池
        /// </summary>
        private Dictionary<string, List<GameObject>> m_renderGoCacheMap;


        /// <summary>
        /// URLs in pooling order for eviction. Index 0 is evicted first when the URL limit is
        /// reached, and a URL leaves this list once its pool is emptied by getModelGoFromCache.
        /// </summary>
        private List<string> m_renderGoCacheList;

        /// <summary>
        /// url与模型id之间的映射
        /// </summary>
        private Dictionary<string, int> m_dicUrl2RoleId;


        /// <summary>
        /// 新的显示初始化
        /// </summary>
        public bool doInitialize()
        {
            // Every collection is created here. The other methods use these fields without null
            // checks, so this has to run before any of them.
            m_wrapperKeyMap = new Dictionary<UIRenderHookWrapper, string>();
            m_rendererMap = new Dictionary<string, UITextureRenderer>();
            m_renderPlayerMap = new Dictionary<string, List<IPlayer>>();
            m_renderWaitMap = new Dictionary<string, List<UIRenderHookWrapper>>();
            m_loadingList = new List<int>();
            m_loadingUrlList = new List<string>();
            m_rendererList = new List<string>();
            m_renderModelKeyMap = new Dictionary<string, List<string>>();
            m_renderGoCacheMap = new Dictionary<string, List<GameObject>>();
            m_renderGoCacheList = new List<string>();
            m_dicUrl2RoleId = new Dictionary<string, int>();
            return true;
        }


        /// <summary>
        /// doResetController
        /// </summary>
        public void doResetController()
        {
            // 暂时不需要做
        }

        /// <summary>
        /// 获取渲染key值
        /// </summary>
        /// <param name="id">key值的标识值</param>
        /// <returns></returns>
        private string getRenderKey(int id)
        {
            // Role keys are the plain unique ID; for example, 1024 gives "1024".
            return id.ToString();
        }

        /// <summary>
        /// 获取渲染key值
        /// </summary>
        /// <param name="id">key值的标识值</param>
        /// <param name="subId">子标识值</param>
        /// <returns></returns>
        private string getRenderKey(int id, int subId)
        {
            // Joins the two values with one underscore; for example, id 7 and subId 2 give "7_2".
            return string.Format("{0}_{1}", id, subId);
        }

        /// <summary>
        /// 获取渲染key值
        /// </summary>
        /// <param name="url">资源路径</param>
        /// <param name="renderQueue">渲染层级</param>
        /// <returns></returns>
        private string getRenderKey(string url, int renderQueue)
        {
            // The render queue comes first, followed by a double underscore; for example, queue
            // 3000 and url "a/b" give "3000__a/b". The completion handlers recognise model
            // wrappers by the "__" in their hook param, and one URL shown at two queues gets two
            // separate renderers.
            return string.Format("{0}__{1}", renderQueue, url);
        }

        /// <summary>
        /// 添加模型和key值关系映射
        /// </summary>
        /// <param name="url">模型url</param>
        /// <param name="key">key值</param>
        private void addModelkey(string url, string key)
        {
            List<string> keyList = null;
            // The URL's key list is created on first use, and a key is not added twice, so one
            // completed load visits each waiting key only once.
            if (m_renderModelKeyMap.ContainsKey(url))
            {
                keyList = m_renderModelKeyMap[url];
            }
            else
            {
                keyList = new List<string>();
                m_renderModelKeyMap.Add(url, keyList);
            }
            if (!keyList.Contains(key))
            {
                keyList.Add(key);
            }
        }

        /// <summary>
        /// 尝试设置默认角色渲染（穿装备）
        /// </summary>
        /// <param name="wrapper">wrapper外壳</param>
        public void trySetMyRenderTexture(UIRenderHookWrapper wrapper, int defaultBehavior = 0, bool battleMode = false)
        {
            // Uses the local player's role data, so the key is that role's unique ID and the
            // request goes through the role path below.
            trySetRenderTextureByRoleData(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData(), wrapper, defaultBehavior);
        }        
        
        /// <summary>
        /// 尝试设置默认角色渲染（修改武器）
        /// </summary>
        public void tryChangeMyRenderTextureWeapon(int weaponId)
        {
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            string key = getRenderKey(player.getRoleData().uniqueID);
            // Looks up the renderer by the local player's role key. If no renderer exists for it,
            // or its first user is not a role wrapper, nothing changes.
            if (m_rendererMap.ContainsKey(key))
            {
                UITextureRenderer renderer = m_rendererMap[key];
                if (renderer != null)
                {
                    // The weapon change is applied only through the renderer's first user, even
                    // when several wrappers share this renderer.
                    UIRoleRenderHookWrapper roleWrapper = renderer.getFirstUser() as UIRoleRenderHookWrapper;
                    if(roleWrapper != null)
                        roleWrapper.changeRoleWeapon(weaponId);
                }
            }
        }
        
        /// <summary>
        /// 尝试释放默认角色渲染（穿装备）
        /// </summary>
        /// <param name="wrapper">wrapper外壳</param>
        /// <param name="recycle">是否进行回收创建显示的fbx</param>
        public void tryReleaseMyRenderTexture(UIRenderHookWrapper wrapper, bool recycle)
        {
            // Release counterpart of trySetMyRenderTexture. The key is derived from the same local
            // role data, so both calls hit the same renderer.
            tryReleaseRenderTextureByRoleData(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData(), wrapper, recycle);
        }

        /// <summary>
        /// 尝试设置模型渲染
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="wrapper">wrapper外壳</param>
        public void trySetRenderTextureByModelID(int modelID, UIRenderHookWrapper wrapper, int defaultBehavior = 0)
        {
            // The behaviour is stored as defaultBehavior + 1, and the readers subtract one; for
            // example, behaviour 0 is stored as 1 and read back as 0.
            wrapper.setHookParamEx(defaultBehavior + 1);
            wrapper.userIntData = modelID;
            string url = ResourcePath.getModelPath(modelID);
            trySetRenderTextureByModelURL(url, wrapper);
        }

        /// <summary>
        /// 尝试设置模型渲染
        /// </summary>
        /// <param name="modelUrl">模型资源路径</param>
        /// <param name="wrapper">wrapper外壳</param>
        public void trySetRenderTextureByModelURL(string modelUrl, UIRenderHookWrapper wrapper)
        {
            // A null or empty URL returns before any key is set, so the wrapper keeps its previous
            // render.
            if (string.IsNullOrEmpty(modelUrl))
            {
                return;
            }
            string key = getRenderKey(modelUrl, wrapper.renderQueue);
            // The hook param becomes the key string. When the load completes, this is how the
            // wrapper is treated as a model request rather than a role.
            wrapper.setHookParam(key);
            // False means the key already had a renderer and the wrapper has been bound to it, or
            // a load is already waiting and the wrapper has joined it. Only the first requester
            // goes on to fetch the model.
            if (!trySetRenderInner(key, wrapper, true))
            {
                return;
            }
            m_loadingUrlList.Add(modelUrl);

            // The key is registered before the fetch starts, so a completion can find it through
            // the URL.
            addModelkey(modelUrl, key);

            // A pooled instance is used synchronously and the loader is skipped.
            // processSingleGameObjectWithKey then drains the wait list that trySetRenderInner has
            // just created.
            GameObject go = getModelGoFromCache(modelUrl);
            if (go != null)
            {
                processSingleGameObjectWithKey(modelUrl, go, key);
            }
            else
            {
                // Background GameObject load, keyed by the render key, with this controller as the
                // listener that receives it in onLoadAssetComplete.
                ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, modelUrl, key, this, null, false);
            }
        }

        /// <summary>
        /// 尝试设置角色渲染
        /// </summary>
        /// <param name="roleData">角色数据</param>
        /// <param name="wrapper">wrapper外壳</param>
        /// <param name="defaultBehavior">默认行为ID</param>
        public void trySetRenderTextureByRoleData(RoleData roleData, UIRenderHookWrapper wrapper, int defaultBehavior = 0)
        {
            // Null role data, or role data without a config, returns before the wrapper is
            // touched.
            if (roleData == null)
            {
                return;
            }
            if (roleData.getRoleConfig() == null)
            {
                return;
            }
            string key = getRenderKey(roleData.uniqueID);
            // For roles, the hook param holds the RoleData object itself, and the completion
            // handlers branch on that type.
            wrapper.setHookParam(roleData);
            wrapper.setHookParamEx(defaultBehavior + 1);
            // needWait is false because role renderers are built at once. Here true only means
            // that no renderer exists yet for this role.
            if (!trySetRenderInner(key, wrapper, false, roleData))
            {
                return;
            }
            // Builds the renderer and the display player right away and binds this single wrapper.
            processRoleRendererDirectly(wrapper, roleData, key, defaultBehavior);
        }

        /// <summary>
        /// 设置空的显示
        /// </summary>
        /// <param name="key">显示key</param>
        /// <param name="wrapper">wrapper外壳</param>
        public void trySetEmptyRenderTexture(string key, UIRenderHookWrapper wrapper)
        {
            // An existing renderer only gains this wrapper as a user and is shown. Container,
            // cameras and ground are not bound on this branch.
            if (m_rendererMap.ContainsKey(key))
            {
                m_rendererMap[key].addUser(wrapper);
                m_rendererMap[key].showRender();
            }
            else
            {
                // Otherwise a new renderer is created for the key and set up without any model.
                processEmptyRenderByKey(key, wrapper);
            }
        }

        /// <summary>
        /// 尝试释放渲染
        /// </summary>
        /// <param name="roleData">角色数据</param>
        /// <param name="wrapper">外壳</param>
        /// <param name="recycle">是否对显示创建资源进行回收</param>
        public void tryReleaseRenderTextureByRoleData(RoleData roleData, UIRenderHookWrapper wrapper, bool recycle)
        {
            if (roleData == null)
            {
                return;
            }
            // Null role data releases nothing. Otherwise the key is built exactly as in
            // trySetRenderTextureByRoleData.
            tryReleaseRenderTextureByUID(roleData.uniqueID, wrapper, recycle);
        }

        /// <summary>
        /// 尝试释放渲染
        /// </summary>
        /// <param name="uid">角色ID</param>
        /// <param name="wrapper">外壳</param>
        /// <param name="recycle">是否对显示创建资源进行回收</param>
        public void tryReleaseRenderTextureByUID(int uid, UIRenderHookWrapper wrapper, bool recycle)
        {
            string key = getRenderKey(uid);
            tryReleaseRenderTextureByKey(key, wrapper, recycle);
        }

        /// <summary>
        /// 尝试释放渲染
        /// </summary>
        /// <param name="key">显示的key值</param>
        /// <param name="wrapper">包装器</param>
        /// <param name="recycle">是否进行回收创建显示的fbx</param>
        protected void tryReleaseRenderTextureByKey(string key, UIRenderHookWrapper wrapper, bool recycle)
        {
            bool releaseRenderer = false;
            if (m_rendererMap.ContainsKey(key))
            {
                // The departing wrapper is detached from the container and cameras and then reset,
                // so its next trySet starts with empty hook data.
                UITextureRenderer renderer = m_rendererMap[key];
                renderer.removeUser(wrapper);
                wrapper.setHookContainer(null);
                wrapper.setHookCamera(null, null, null);
                wrapper.clearCacheData();
                //清除本次调用参数，避免下次可能出现问题
                wrapper.reset();

                // Ground and stage are turned off using the departing wrapper's own settings,
                // before the next user's settings are turned on below.
                renderer.deactiveGround(wrapper.getGround(renderer.getContainer()));
                renderer.deactiveStage(wrapper.getStage(renderer.getContainer()));
                renderer.deactiveShadowRender();
                renderer.deactiveAdditiveRender();
                // The wrapper's key mapping is dropped, so a later trySet on it finds no old key
                // to release.
                if (m_wrapperKeyMap.ContainsKey(wrapper))
                {
                    m_wrapperKeyMap.Remove(wrapper);
                }
                // The renderer passes to its next remaining user, which gets its own additive,
                // shadow, camera, ground and stage settings applied again.
                wrapper = renderer.getFirstUser() as UIRenderHookWrapper;
                if (wrapper == null)
                {
                    releaseRenderer = true;
                }
                else
                {
                    int defaultBehavior = 0;
                    if (wrapper.getHookParamEx() != null)
                    {
                        defaultBehavior = (int)wrapper.getHookParamEx() - 1;
                    }
                    renderer.activeAdditiveRender(wrapper.useAdditiveRender);
                    renderer.activeShadowRender(wrapper.useShadowCamera, wrapper.shadowRenderSize);
                    wrapper.setHookContainer(renderer.getContainer());
                    wrapper.setHookCamera(renderer.getRenderCamera(), renderer.getAdditiveRenderCamera(), renderer.getShadowRenderCamera());
                    renderer.activeGround(wrapper.getGround(renderer.getContainer()));
                    renderer.activeStage(wrapper.getStage(renderer.getContainer()));
                    if (wrapper is UIModelRenderHookWrapper)
                    {
                        // Model users get the renderer's first model again and are rendered, but
                        // without replaying the behaviour script.
                        applyRenderResults(renderer, wrapper, renderer.getModelAt(0) as GameObject, false, false);
                    }
                    else
                    {
                        // Role users reuse the players kept for the key. withoutRender is true, so
                        // the textures are handed over without another render pass.
                        applyRenderResults(renderer, wrapper, m_renderPlayerMap.ContainsKey(key) ? m_renderPlayerMap[key] : null, true);
                    }
                }
                // With no users left, the renderer leaves the map, its players and models are
                // destroyed or pooled according to recycle, and it is returned to UIRootWrapper.
                if (releaseRenderer)
                {
                    m_rendererMap.Remove(key);
                    releasePlayers(key, recycle);
                    releaseModels(renderer, recycle);
                    UIRootWrapper.instance.recycleTextureRenderer(renderer, true);
                    renderer = null;
                }
            }
        }


        /// <summary>
        /// 尝试释放渲染
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="wrapper">wrapper外壳</param>
        /// <param name="recycle">是否进行回收创建显示的fbx</param>
        public void tryReleaseRenderTextureByModelID(int modelID, UIRenderHookWrapper wrapper, bool recycle)
        {
            // The model ID is turned into the same path that trySetRenderTextureByModelID used, so
            // the keys match.
            string url = ResourcePath.getModelPath(modelID);
            tryReleaseRenderTextureByModelURL(url, wrapper, recycle);
        }

        /// <summary>
        /// 尝试释放渲染
        /// </summary>
        /// <param name="modelUrl">模型资源url</param>
        /// <param name="wrapper">包装器</param>
        /// <param name="recycle">是否进行回收创建显示的fbx</param>
        public void tryReleaseRenderTextureByModelURL(string modelUrl, UIRenderHookWrapper wrapper, bool recycle)
        {
            // The key must use the render queue the wrapper had when it was set. If the queue has
            // changed, the key differs, no renderer matches, and nothing is released.
            string key = getRenderKey(modelUrl, wrapper.renderQueue);
            tryReleaseRenderTextureByKey(key, wrapper, recycle);
        }

        /// <summary>
        /// 尝试释放空的显示
        /// </summary>
        /// <param name="key">显示key</param>
        /// <param name="wrapper">wrapper外壳</param>
        /// <param name="recycle">是否进行回收创建显示的fbx</param>
        public void tryReleaseEmptyRenderTexture(string key, UIRenderHookWrapper wrapper, bool recycle)
        {
            // The key is used exactly as it was passed to trySetEmptyRenderTexture.
            tryReleaseRenderTextureByKey(key, wrapper, recycle);
        }

        /// <summary>
        /// 处理尝试的核心逻辑
        /// </summary>
        /// <param name="key">显示的关键值</param>
        /// <param name="wrapper">包装器</param>
        /// <param name="newRoleData">切换的角色数据</param>
        /// <returns>是否该key的显示是否已经在使用中</returns>
        protected bool trySetRenderInner(string key, UIRenderHookWrapper wrapper, bool needWait, RoleData newRoleData = null)
        {
            // A wrapper with no key yet gets an empty string, and the empty check below keeps that
            // from matching any renderer.
            string oldKey = m_wrapperKeyMap.ContainsKey(wrapper) ? m_wrapperKeyMap[wrapper] : string.Empty;
            //如果目前的wrapper使用的显示不同时需要释放当前显示
            if (!oldKey.Equals(key) && !string.IsNullOrEmpty(oldKey) && m_rendererMap.ContainsKey(oldKey))
            {
                UITextureRenderer oldRenderer = m_rendererMap[oldKey];
                if (oldRenderer != null)
                {
                    oldRenderer.removeUser(wrapper);
                    if (!oldRenderer.hasUser())
                    {
                        m_rendererMap.Remove(oldKey);
                        wrapper.reset();
                        releasePlayers(oldKey, true);
                        releaseModels(oldRenderer, true);
                        UIRootWrapper.instance.recycleTextureRenderer(oldRenderer, false);
                    }
                    oldRenderer = null;
                }
                else
                {
                    // A null renderer stored under the old key is simply dropped from the map.
                    m_rendererMap.Remove(oldKey);
                }
            }
            // The wrapper also leaves the old key's wait list, so a load that finishes later will
            // not bind it there. A list left empty is removed, and a later completion for that key
            // then returns early.
            if (!oldKey.Equals(key) && m_renderWaitMap.ContainsKey(oldKey))
            {
                m_renderWaitMap[oldKey].Remove(wrapper);
                if (m_renderWaitMap[oldKey].Count <= 0)
                {
                    m_renderWaitMap.Remove(oldKey);
                }
            }
            // The wrapper's key is recorded before binding or queueing, so a release or a later
            // switch sees the new key.
            if (!m_wrapperKeyMap.ContainsKey(wrapper))
            {
                m_wrapperKeyMap.Add(wrapper, key);
            }
            else
            {
                m_wrapperKeyMap[wrapper] = key;
            }
            // An existing renderer is bound and its current players or model applied immediately.
            // Returning false tells callers not to create or load anything.
            if (m_rendererMap.ContainsKey(key))
            {
                UITextureRenderer renderer = m_rendererMap[key];
                renderer.activeAdditiveRender(wrapper.useAdditiveRender);
                renderer.activeShadowRender(wrapper.useShadowCamera, wrapper.shadowRenderSize);
                wrapper.setHookContainer(renderer.getContainer());
                wrapper.setHookCamera(renderer.getRenderCamera(), renderer.getAdditiveRenderCamera(), renderer.getShadowRenderCamera());
                renderer.activeGround(wrapper.getGround(renderer.getContainer()));
                renderer.activeStage(wrapper.getStage(renderer.getContainer()));
                if (wrapper is UIModelRenderHookWrapper)
                {
                    // Model renderers expose their shared model at index 0.
                    applyRenderResults(renderer, wrapper, renderer.getModelAt(0) as GameObject);
                }
                else
                {
                    // newRoleData passes through to updateRoleData when the wrapper is a role
                    // wrapper.
                    applyRenderResults(renderer, wrapper, m_renderPlayerMap.ContainsKey(key) ? m_renderPlayerMap[key] : null, true, newRoleData);
                }
                return false;
            }
            if (needWait)
            {
                // A key already waiting just gains the wrapper (once) and returns false, so only
                // one fetch runs per key.
                if (m_renderWaitMap.ContainsKey(key))
                {
                    List<UIRenderHookWrapper> wrapperList = m_renderWaitMap[key];
                    if (!wrapperList.Contains(wrapper))
                    {
                        wrapperList.Add(wrapper);
                    }
                    return false;
                }
                else
                {
                    // The first waiting wrapper creates the list, and true tells the caller to
                    // start the fetch.
                    List<UIRenderHookWrapper> wrapList = new List<UIRenderHookWrapper>();
                    wrapList.Add(wrapper);
                    m_renderWaitMap.Add(key, wrapList);
                }
            }
            // Role requests with no renderer yet reach this point too, because needWait is false
            // for them.
            return true;
        }


        /// <summary>
        /// 应用显示结果
        /// </summary>
        /// <param name="renderer">显示器</param>
        /// <param name="wrapper">包装器</param>
        /// <param name="modelPlayers">模型player列表</param>
        protected void applyRenderResults(UITextureRenderer renderer, UIRenderHookWrapper wrapper, List<IPlayer> modelPlayers, bool withoutRender = false, RoleData newRoleData = null)
        {
            // The reset comes first, so with no players the wrapper is left cleared and is not
            // added as a user.
            wrapper.reset();

            if (modelPlayers == null || modelPlayers.Count <= 0)
            {
                return;
            }
            // The wrapper takes the container position as its base, then becomes a user of the
            // shown renderer.
            wrapper.setBasePosition(renderer.getContainerPosition());
            renderer.addUser(wrapper);
            renderer.showRender();
            // The stored behaviour minus one; it stays 0 when no behaviour was stored.
            int defaultBehavior = 0;
            if (wrapper.getHookParamEx() != null)
            {
                defaultBehavior = (int)wrapper.getHookParamEx() - 1;
            }
            // Wrapper types are tested in this order: pet, monster, role. Any other wrapper type
            // gets added as a user but receives neither players nor hook data.
            UIRolePetRenderHookWrapper petWrapper = wrapper as UIRolePetRenderHookWrapper;
            if (petWrapper != null)
            {
                // Players are registered with the timer controller. Index 0 is the role and index
                // 1, if present, the pet.
                ApplicationControllerCenter.getInstance().timerController.addPlayer(modelPlayers[0]);
                if (modelPlayers.Count > 1)
                    ApplicationControllerCenter.getInstance().timerController.addPlayer(modelPlayers[1]);
                petWrapper.setRolePlayer(modelPlayers.Count > 0 ? modelPlayers[0] : null);
                petWrapper.setPetPlayer(modelPlayers.Count > 1 ? modelPlayers[1] : null);
                // withoutRender skips only the render call; the current textures are still handed
                // over through setHookData.
                if (!withoutRender)
                {
                    renderer.render();
                }
                wrapper.setHookData(renderer.getRenderTexture(), renderer.getAdditiveRenderTexture(), renderer.getShadowRenderTexture());
            }
            else
            {
            UIRoleMonsterRenderHookWrapper montWrapper = wrapper as UIRoleMonsterRenderHookWrapper;
            if (montWrapper != null)
            {
                // Same pairing as the pet case: index 0 is the role and index 1, if present, the
                // monster.
                ApplicationControllerCenter.getInstance().timerController.addPlayer(modelPlayers[0]);
                if (modelPlayers.Count > 1)
                    ApplicationControllerCenter.getInstance().timerController.addPlayer(modelPlayers[1]);
                montWrapper.setRolePlayer(modelPlayers.Count > 0 ? modelPlayers[0] : null);
                montWrapper.setMonsterPlayer(modelPlayers.Count > 1 ? modelPlayers[1] : null);
                if (!withoutRender)
                {
                    renderer.render();
                }
                wrapper.setHookData(renderer.getRenderTexture(), renderer.getAdditiveRenderTexture(), renderer.getShadowRenderTexture());
            }
            else
            {
            UIRoleRenderHookWrapper roleWrapper = wrapper as UIRoleRenderHookWrapper;
            if (roleWrapper != null)
            {
                // Role wrappers use only the first player. With a package of several players, the
                // rest stay unused here.
                IPlayer player = modelPlayers[0];
                ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
                roleWrapper.setRolePlayer(player, defaultBehavior);
                // newRoleData is passed on whether or not it is null.
                roleWrapper.updateRoleData(newRoleData);
                if (!withoutRender)
                {
                    renderer.render();
                }
                wrapper.setHookData(renderer.getRenderTexture(), renderer.getAdditiveRenderTexture(), renderer.getShadowRenderTexture());
				
                RoleHeaderSprite header = renderer.getHeaderScript() as RoleHeaderSprite;
                // A header is taken from the pool the first time one is needed and stored on the
                // renderer, so later users of the same renderer share it and refresh it.
                if (roleWrapper.needHeader)
                {
                    if (header == null)
                    {
                        header = createHeader();
                        renderer.setHeaderScript(header);
                    }
                    //通过roleData获取角色名称信息
                    resetHeader(header, player.getRoleData(), player, renderer.getRenderCamera());
                    roleWrapper.setHeader(header);
                }
                else
                {
                    // When no header is wanted, a pooled header is returned and detached from both
                    // the renderer and the wrapper.
                    if (header != null)
                    {
                        PrefabPoolManager.instance.header.recycle(header);
                        header = null;
                    }
                    renderer.setHeaderScript(null);
                    roleWrapper.clearHeader();
                }
            }
			}
			}
        }

        /// <summary>
        /// 创建角色的名称区域
        /// </summary>
        /// <returns></returns>
        protected RoleHeaderSprite createHeader()
        {
            // Comes from the header pool and is placed at the origin at unit scale. Only the name
            // and title parts are turned on; HP, level, state, battle status and prompt are
            // hidden.
            RoleHeaderSprite header = PrefabPoolManager.instance.header.request() as RoleHeaderSprite;
            header.transform.position = Vector3.zero;
            header.transform.localScale = Vector3.one;
            header.nameLabel.setLabelTextureUpdateCallback(null);

            header.showRoleHp(false);
            header.showRoleLv(false);

            header.showRoleStateIcon(false);
            header.showBattleStatusIcon(false);
            header.showRolePrompt(false);

            header.showRoleName(true);
            header.showRoleTitle(true);

            return header;
        }

        /// <summary>
        /// 重新设置角色Header的信息
        /// </summary>
        /// <param name="header">角色显示的Header</param>
        /// <param name="roleData">角色数据</param>
        protected void resetHeader(RoleHeaderSprite header, RoleData roleData, IPlayer player, Camera hookCamera)
        {
            if (header == null)
            {
                return;
            }
            // The header is shown, then named after the role's unique ID combined with "Header",
            // and given the role name.
            header.show();
            header.name = StringUtils.combine(roleData.uniqueID, "Header");
            header.setRoleName(roleData.getName());
            header.nameLabel.updateTextureAtOnce();

            // Gang name, content order and position against the player are set before the title is
            // cleared.
            SPlayerHeaderInfo.updateGangName(true, roleData, header);
            SPlayerHeaderInfo.sortRenderHeaderContent(header, roleData);
            SPlayerHeaderInfo.refreshRenderHeaderPos(header, player);
            SPlayerHeaderInfo.clearHeaderTitle(header);
            //刷新名称区域的相机绑定
            SPlayerHeaderInfo.bindHeaderCamera(header, hookCamera);
        }

        /// <summary>
        /// 应用显示结果
        /// </summary>
        /// <param name="renderer">显示器</param>
        /// <param name="wrapper">包装器</param>
        /// <param name="modelGo">模型对象</param>
        protected void applyRenderResults(UITextureRenderer renderer, UIRenderHookWrapper wrapper, GameObject modelGo, bool withoutRender = false, bool replayBehaviorScript = true)
        {
            // As in the player overload, the reset comes first, and a null model leaves the
            // wrapper cleared and not added as a user.
            wrapper.reset();

            if (modelGo == null)
            {
                return;
            }
            wrapper.setBasePosition(renderer.getContainerPosition());
            renderer.addUser(wrapper);
            renderer.showRender();
            UIModelRenderHookWrapper modelWrapper = wrapper as UIModelRenderHookWrapper;
            if (modelWrapper != null)
            {
                // replayBehaviorScript is false when a renderer is handed to its next user during
                // release.
                modelWrapper.setModel(modelGo, replayBehaviorScript);
                if (!withoutRender)
                {
                    //首先播放行为动作
                    if (wrapper.getHookParamEx() != null)
                    {
                        // The action ID is the stored value minus one; for example, a stored 3
                        // plays action 2, whose name comes from PlayerBehaviorDefine.
                        int defaultBehavior = (int)wrapper.getHookParamEx() - 1;
                        string defaultBehaviorName = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(
                            defaultBehavior);
                        modelWrapper.playBehavior(defaultBehaviorName);
                    }
                    renderer.render();
                }
                wrapper.setHookData(renderer.getRenderTexture(), renderer.getAdditiveRenderTexture(), renderer.getShadowRenderTexture());
            }
        }

        /// <summary>
        /// 释放全部显示
        /// </summary>
        public void releaseRender()
        {
            // Pending loads are cancelled before the maps are cleared. A completion that still
            // arrives afterwards finds no key list or wait entry and returns early.
            if (m_loadingList.Count > 0)
            {
                int len = m_loadingList.Count;
                string loadingUrl = string.Empty;
                for (int i = 0; i < len; i++)
                {
                    // A negative entry is read as a negated model ID; for example, -1203 cancels
                    // the GameObject load at model 1203's path. Any other value is passed on as a
                    // load ID.
                    if (m_loadingList[i] < 0)
                    {
                        loadingUrl = ResourcePath.getModelPath(-m_loadingList[i]);
                        ApplicationControllerCenter.getInstance().loadApplicationController().cancelBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, loadingUrl);
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().loadApplicationController().cancelBackgroundLoad(m_loadingList[i]);
                    }
                }
                m_loadingList.Clear();
            }

            if (m_loadingUrlList.Count > 0)
            {
                int len = m_loadingUrlList.Count;
                for (int i = 0; i < len; i++)
                {
                    // Every URL still marked as loading is cancelled as a GameObject load.
                    ApplicationControllerCenter.getInstance().loadApplicationController().cancelBackgroundLoad(LoadApplicationController.LoadAssetType.GameObject, m_loadingUrlList[i]);
                }
                m_loadingUrlList.Clear();
            }

            if (m_rendererList.Count > 0)
            {
                UITextureRenderer renderer = null;
                RoleHeaderSprite header = null;
                int len = m_rendererList.Count;
                for (int i = 0; i < len; i++)
                {
                    // Keys whose renderer was already released are skipped.
                    if (!m_rendererMap.ContainsKey(m_rendererList[i]))
                    {
                        continue;
                    }
                    renderer = m_rendererMap[m_rendererList[i]];
                    // Players and models are released without pooling, and the pool maps are
                    // cleared below as well.
                    releasePlayers(m_rendererList[i], false);
                    releaseModels(renderer, false);
                    if (renderer == null)
                    {
                        continue;
                    }
                    // Users are cleared and any header is returned to its pool before the renderer
                    // goes back to UIRootWrapper.
                    renderer.clearUsers();
                    header = renderer.getHeaderScript() as RoleHeaderSprite;
                    if (header != null)
                    {
                        PrefabPoolManager.instance.header.recycle(header);
                        header = null;
                    }
                    renderer.setHeaderScript(null);
                    UIRootWrapper.instance.recycleTextureRenderer(renderer, true);
                }
                m_rendererList.Clear();
            }
            
            // All bookkeeping is reset. Wrappers still holding hook data from these renderers are
            // not reset here.
            m_renderWaitMap.Clear();
            m_rendererMap.Clear();
            m_wrapperKeyMap.Clear();
            m_renderPlayerMap.Clear();
            m_renderModelKeyMap.Clear();
            m_renderGoCacheMap.Clear();
            m_renderGoCacheList.Clear();

            UIRootWrapper.instance.clearTextureRenderers();
        }

        /// <summary>
        /// 释放显示对应的角色列表
        /// </summary>
        /// <param name="key">显示的key值</param>
        /// <param name="recycle">是否回收player对应的fbx资源</param>
        protected void releasePlayers(string key, bool recycle)
        {
            // A key with no players does nothing.
            if (!m_renderPlayerMap.ContainsKey(key))
            {
                return;
            }
            List<IPlayer> players = m_renderPlayerMap[key];
            int len = players.Count;
            for (int i = 0; i < len; i++)
            {
                // Each player is removed from the timer controller before it is destroyed, and
                // recycle is passed through to destroyPlayer.
                ApplicationControllerCenter.getInstance().timerController.removePlayer(players[i]);
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(players[i], recycle);
            }
            // The list is cleared as well as unmapped, so a wrapper still holding the same list
            // sees it empty.
            players.Clear();
            m_renderPlayerMap.Remove(key);
        }

        /// <summary>
        /// 释放显示器对应的模型列表
        /// </summary>
        /// <param name="renderer">显示器列表</param>
        /// <param name="recycle">是否回收player对应的fbx资源</param>
        protected void releaseModels(UITextureRenderer renderer, bool recycle)
        {
            // Iterates backwards so that RemoveAt keeps the remaining indices valid. Players are
            // skipped because releasePlayers handles them.
            List<object> modelList = renderer.getModels();
            if (modelList != null && modelList.Count > 0)
            {
                GameObject go = null;
                SceneObject sceneObj = null;
                ParameterData paramData = null;
                int len = modelList.Count;
                for (int j = len - 1; j >= 0; j--)
                {
                    if (modelList[j] is IPlayer)
                    {
                        continue;
                    }
                    go = (GameObject)modelList[j];
                    if (go == null && modelList[j] is Component)
                    {
                        go = (modelList[j] as Component).gameObject;
                    }
                    // Motion is stopped before the object is pooled or destroyed.
                    sceneObj = go.GetComponent<SceneObject>();
                    if (sceneObj != null)
                    {
                        sceneObj.stopMotion();
                    }
                    if (recycle)
                    {
                        // Only models tagged with their URL through ParameterData can be pooled. A
                        // true result means the pool took the object, either storing it or
                        // destroying it, so the entry is only unlisted.
                        paramData = go.GetComponent<ParameterData>();
                        if (paramData != null)
                        {
                            if (addModelGoToCache(paramData.getParamString(), go))
                            {
                                modelList.RemoveAt(j);
                                continue;
                            }
                        }

                    }
                    // The model was not pooled, so it is destroyed immediately and unlisted.
                    MonoBehaviour.DestroyImmediate(go);
                    modelList.RemoveAt(j);
                }
            }
        }

        /// <summary>
        /// 将模型对象加入模型缓存池
        /// </summary>
        /// <param name="url">模型地址</param>
        /// <returns>是否已由缓存池处理</returns>
        protected bool addModelGoToCache(string url, GameObject go)
        {
            // An untagged model returns false, and releaseModels then destroys it.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            int maxCacheTypeCount = MAX_GO_TYPE_CACHE_COUNT;
            // Memory level 1 or below allows 1 URL, levels 2 and 3 allow 5, and anything higher
            // allows 10. For example, at level 2 with five URLs pooled, a sixth URL evicts the URL
            // at index 0 and destroys all of its objects.
            if ((int)GameCommonInfo.nMemoryLevel <= 1)
            {
                maxCacheTypeCount = 1;
            }
            else if ((int)GameCommonInfo.nMemoryLevel <= 3)
            {
                maxCacheTypeCount = 5;
            }
            int index = m_renderGoCacheList.IndexOf(url);
            if (index == -1 && m_renderGoCacheList.Count >= maxCacheTypeCount)
            {
                string typeUrl = m_renderGoCacheList[0];
                m_renderGoCacheList.RemoveAt(0);
                removeModelGoFromCache(typeUrl);
            }
            // The object is deactivated, its rotation zeroed and its parent removed, so it no
            // longer sits in the renderer's container.
            go.SetActive(false);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.parent = null;
            if (!m_renderGoCacheMap.ContainsKey(url))
            {
                m_renderGoCacheMap.Add(url, new List<GameObject>());
            }
            // An object already in the list is not added twice but still counts as handled.
            index = m_renderGoCacheMap[url].IndexOf(go);
            if (index == -1)
            {
                // When this URL's pool is full, the object is destroyed here and true is still
                // returned, so the caller does not destroy it a second time.
                if (m_renderGoCacheMap[url].Count >= MAX_GO_CACHE_COUNT)
                {
                    MonoBehaviour.DestroyImmediate(go);
                    go = null;
                    return true;
                }
                m_renderGoCacheMap[url].Add(go);
                // The URL enters the eviction order only once, at the end, when its first object
                // is stored.
                index = m_renderGoCacheList.IndexOf(url);
                if (index == -1)
                {
                    m_renderGoCacheList.Add(url);
                }
            }
            return true;
        }

        /// <summary>
        /// 从模型对象缓存池中移除对应url的模型对象
        /// </summary>
        /// <param name="url">模型对象的url</param>
        protected void removeModelGoFromCache(string url)
        {
            // Empties the URL's pool from the end, destroying each object. The empty list stays in
            // the map.
            if (m_renderGoCacheMap.ContainsKey(url) && m_renderGoCacheMap[url].Count > 0)
            {
                GameObject go = null;
                while (m_renderGoCacheMap[url].Count > 0)
                {
                    go = m_renderGoCacheMap[url][m_renderGoCacheMap[url].Count - 1];
                    m_renderGoCacheMap[url].RemoveAt(m_renderGoCacheMap[url].Count - 1);
                    MonoBehaviour.DestroyImmediate(go);
                    go = null;
                }
            }
        }

        /// <summary>
        /// 从模型对象缓存池中获取模型对象
        /// </summary>
        /// <param name="url">模型对象的url</param>
        /// <returns>返回模型对象</returns>
        protected GameObject getModelGoFromCache(string url)
        {
            if (m_renderGoCacheMap.ContainsKey(url) && m_renderGoCacheMap[url].Count > 0)
            {
                // Takes the most recently pooled instance and reactivates it. The caller reparents
                // it.
                GameObject go = m_renderGoCacheMap[url][m_renderGoCacheMap[url].Count - 1];
                m_renderGoCacheMap[url].RemoveAt(m_renderGoCacheMap[url].Count - 1);
                go.SetActive(true);
                // Once the URL's pool is empty, the URL leaves the eviction order and no longer
                // counts toward the URL limit.
                if (m_renderGoCacheMap[url].Count <= 0)
                {
                    int index = m_renderGoCacheList.IndexOf(url);
                    if (index != -1)
                    {
                        m_renderGoCacheList.RemoveAt(index);
                    }
                }
                return go;
            }
            return null;
        }

        /// <summary>
        /// 直接处理角色显示的key值
        /// </summary>
        /// <param name="wrapper">包装器</param>
        /// <param name="roleData">角色数据</param>
        /// <param name="key">显示的key值</param>
        protected void processRoleRendererDirectly(UIRenderHookWrapper wrapper, RoleData roleData, string key, int defaultBehavior = 0)
        {
            // A null wrapper returns before a renderer is requested.
            if(wrapper == null)
            {
                return;
            }
            int width = 0;
            int height = 0;
            // The width comes from customRenderSize.x when custom sizing is on, and otherwise from
            // renderSize; Max with 0 keeps it from going negative.
            if (wrapper.enableCustomRenderSize)
            {
                width = Mathf.Max((int)wrapper.customRenderSize.x, width);
            }
            else
            {
                width = Mathf.Max(wrapper.renderSize, width);
            }

            if (wrapper.enableCustomRenderSize)
            {
                height = Mathf.Max((int)wrapper.customRenderSize.y, height);
            }
            else
            {
                height = Mathf.Max(wrapper.renderSize, width);
            }
            UITextureRenderer renderer = UIRootWrapper.instance.requestTextureRenderer(width, height);
            // The key goes into both the map and the list, so releaseRender can find this
            // renderer.
            m_rendererMap.Add(key, renderer);
            m_rendererList.Add(key);
            List<IPlayer> players = new List<IPlayer>();

            // Renderer features and the wrapper's container and cameras are bound before the
            // player exists, so the player can be parented under the container.
            renderer.activeAdditiveRender(wrapper.useAdditiveRender);
            renderer.activeShadowRender(wrapper.useShadowCamera, wrapper.shadowRenderSize);
            wrapper.setHookContainer(renderer.getContainer());
            wrapper.setHookCamera(renderer.getRenderCamera(), renderer.getAdditiveRenderCamera(), renderer.getShadowRenderCamera());
            renderer.activeGround(wrapper.getGround(renderer.getContainer()));
            renderer.activeStage(wrapper.getStage(renderer.getContainer()));

	    	// The display player is created synchronously from the role data. The player's visual
	    	// object, if it has one, is placed at the container origin.
	    	IPlayer player = ApplicationControllerCenter.getInstance().playerApplicationController().createDisplayPlayer(roleData, defaultBehavior);
            // If no player is created, the renderer stays registered with no players and no users,
            // and the wrapper gets no hook data.
            if (player != null)
            {
                players.Add(player);
                player.setIgnoreDistance(true);
                if (player.getVisualObject() != null)
                {
                    player.getVisualObject().transform.parent = renderer.getContainer();
                    player.getVisualObject().transform.localPosition = Vector3.zero;
                }
                renderer.addModel(player);
                // The player list is stored under the key, so later wrappers bound to this
                // renderer reuse it.
                m_renderPlayerMap.Add(key, players);
                applyRenderResults(renderer, wrapper, players);
            }
        }

        #region ILoadAssetEventListener接口
        /// <summary>
        /// 切换地图加载资产的事件回调
        /// </summary>
        /// <param name="asset">事件回调的资产</param>
        public void onLoadAssetStart(ILoadAsset asset)
        {
        }
    	/// <summary>
        /// 资源加载进度
        /// </summary>
        /// <param name="asset"></param>
        /// <param name="progress"></param>
        public void onLoadAssetProgress(ILoadAsset asset, float progress)
        {
        }

        /// <summary>
        /// 加载错误
        /// </summary>
        /// <param name="asset"></param>
        public void onLoadAssetError(ILoadAsset asset)
        {
        }

        /// <summary>
        /// 切换地图加载资产的事件回调
        /// </summary>
        /// <param name="asset">事件回调的资产</param>
        public void onLoadAssetComplete(ILoadAsset asset)
        {
            // A package carries several role models under one key, its name. Any other asset is
            // handled as a single item.
            if (asset is LoadAssetPackage)
            {
                processPackAsset(asset as LoadAssetPackage);
            }
            else
            {
                processSingleAsset(asset as LoadAssetItem);
            }
        }

        /// <summary>
        /// 处理单一模型资源
        /// </summary>
        /// <param name="asset">加载结束的资源</param>
        protected void processSingleAsset(LoadAssetItem asset)
        {
            // Every key registered for the URL is processed. For example, one model shown at
            // render queues 3000 and 3100 yields two renderers.
            List<string> keyList = m_renderModelKeyMap.ContainsKey(asset.url) ? m_renderModelKeyMap[asset.url] : null;
            if (keyList == null)
            {
                return;
            }
            int len = keyList.Count;
            for (int i = 0; i < len; i++)
            {
                processSingleAssetWithKey(asset, keyList[i]);
            }
            m_renderModelKeyMap.Remove(asset.name);
        }

        /// <summary>
        /// 通过key值处理
        /// </summary>
        /// <param name="asset">切换地图的资产</param>
        /// <param name="key">显示的关键值</param>
        protected void processSingleAssetWithKey(LoadAssetItem asset, string key)
        {
            // A key with no waiting wrappers is skipped; for example, when trySetRenderInner moved
            // its only wrapper elsewhere.
            if (!m_renderWaitMap.ContainsKey(key))
            {
                return;
            }

            int len = 0;
            int renderCountI = 0;
            int width = 0;
            int height = 0;
            List<UIRenderHookWrapper> wrapperList = m_renderWaitMap[key];
            // The renderer width is the largest requested by any waiting wrapper; for example,
            // waiting sizes 256 and 512 give a width of 512.
            if (wrapperList.Count > 0)
            {
                len = wrapperList.Count;
                renderCountI = 0;
                for (; renderCountI < len; renderCountI++)
                {
                    if (wrapperList[renderCountI].enableCustomRenderSize)
                    {
                        width = Mathf.Max((int)wrapperList[renderCountI].customRenderSize.x, width);
                    }
                    else
                    {
                        width = Mathf.Max(wrapperList[renderCountI].renderSize, width);
                    }
                    if (wrapperList[renderCountI].enableCustomRenderSize)
                    {
                        height = Mathf.Max((int)wrapperList[renderCountI].customRenderSize.y, height);
                    }
                    else
                    {
                        height = Mathf.Max(wrapperList[renderCountI].renderSize, width);
                    }
                }
            }
            UITextureRenderer renderer = UIRootWrapper.instance.requestTextureRenderer(width, height);
            // Registered before the wrappers are bound, so later requests for this key attach
            // directly.
            m_rendererMap.Add(key, renderer);
            m_rendererList.Add(key);
            len = wrapperList.Count;
            GameObject modelGo = null;
            GameObject sharedModelGo = null;
            RoleData roleData = null;
            IPlayer player = null;
            List<IPlayer> players = new List<IPlayer>();
            //clear时，会清除显示的Wrapper，则会导致hasUser结果不正确
            renderCountI = 0;
            for (; renderCountI < len; renderCountI++)
            {
                object param = wrapperList[renderCountI].getHookParam();
                // Renderer features are set once per wrapper in list order, so when several
                // wrappers share the renderer the last wrapper's settings stay active.
                renderer.activeAdditiveRender(wrapperList[renderCountI].useAdditiveRender);
                renderer.activeShadowRender(wrapperList[renderCountI].useShadowCamera, wrapperList[renderCountI].shadowRenderSize);
                wrapperList[renderCountI].setHookContainer(renderer.getContainer());
                wrapperList[renderCountI].setHookCamera(renderer.getRenderCamera(), renderer.getAdditiveRenderCamera(), renderer.getShadowRenderCamera());
                renderer.activeGround(wrapperList[renderCountI].getGround(renderer.getContainer()));
                renderer.activeStage(wrapperList[renderCountI].getStage(renderer.getContainer()));
                // For role wrappers, the first one builds the display player and renders. Later
                // ones share the same player list with withoutRender true.
                if (param is RoleData)
                {
                    if (modelGo == null)
                    {
                        // The URL's file name must parse as an integer. Its negation is the entry
                        // removed from m_loadingList, in the same form releaseRender cancels by
                        // model path.
                        m_loadingList.Remove(-int.Parse(PathUtils.getFileName(asset.url)));
                        modelGo = asset.getAssetData<GameObject>();
                        roleData = param as RoleData;
                        // If no player can be built, the raw model is added to the renderer
                        // instead and the list stays empty, so applyRenderResults only resets the
                        // wrapper.
                        player = ApplicationControllerCenter.getInstance().playerApplicationController().createDisplayPlayerWithGameObject(modelGo, roleData);
                        ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
                        if (player != null)
						{
							players.Add(player);
                            player.setIgnoreDistance(true);
							player.getVisualObject().transform.parent = renderer.getContainer();
							player.getVisualObject().transform.localPosition = Vector3.zero;
							renderer.addModel(player);
                        }
                        else
                        {
                            renderer.addModel(modelGo);
                        }                        
                        m_renderPlayerMap.Add(key, players);

                        applyRenderResults(renderer, wrapperList[renderCountI], players);
                    }
                    else
                    {
                        applyRenderResults(renderer, wrapperList[renderCountI], players, true);
                    }
                }
                else
                {
                    // Otherwise the hook param is the key string of a model request, and only a
                    // string containing "__" is handled.
                    string paramStr = (string)param;
                    if (!string.IsNullOrEmpty(paramStr))
                    {//param格式是renderQueue__url
                        int renderQueueSplitIndex = paramStr.IndexOf("__");
                        if (renderQueueSplitIndex != -1)
                        {
                            if (sharedModelGo == null)
                            {
                                // The first model wrapper takes the loaded object. If the load
                                // produced none, that wrapper is only reset.
                                m_loadingUrlList.Remove(asset.url);
                                sharedModelGo = asset.getAssetData<GameObject>();
                                if (sharedModelGo == null)
                                {
                                    applyRenderResults(renderer, wrapperList[renderCountI], sharedModelGo, true, true);
                                }
                                else
                                {
                                    // The model is parented at the container origin and rendered,
                                    // then tagged with its URL through ParameterData so
                                    // releaseModels can later return it to the pool under that
                                    // URL.
                                    sharedModelGo.transform.parent = renderer.getContainer();
                                    sharedModelGo.transform.localPosition = Vector3.zero;
                                    renderer.addModel(sharedModelGo);
                                    applyRenderResults(renderer, wrapperList[renderCountI], sharedModelGo, false, true);
                                    ParameterData paramData = sharedModelGo.GetComponent<ParameterData>();
                                    if (paramData == null)
                                    {
                                        paramData = sharedModelGo.AddComponent<ParameterData>();
                                    }
                                    paramData.setParam(asset.url);
                                }
                            }
                            else
                            {                            
                                // Further wrappers on the same key share the object without
                                // another render pass.
                                applyRenderResults(renderer, wrapperList[renderCountI], sharedModelGo, true, true);
                            }
                        }
                    }
                }
            }
            // The wait list is emptied and removed, so later requests for this key attach through
            // m_rendererMap.
            wrapperList.Clear();
            m_renderWaitMap.Remove(key);
        }

        /// <summary>
        /// 通过key值处理
        /// </summary>
        /// <param name="modelUrl">模型资源路径</param>
        /// <param name="go">模型对象</param>
        /// <param name="key">显示的关键值</param>
        protected void processSingleGameObjectWithKey(string modelUrl, GameObject go, string key)
        {
            // Same flow as processSingleAssetWithKey, but fed synchronously with a pooled
            // GameObject instead of a loaded asset.
            if (!m_renderWaitMap.ContainsKey(key))
            {
                return;
            }

            int len = 0;
            int renderCountI = 0;

            int width = 0;
            int height = 0;
            // Width is again the largest requested by any waiting wrapper.
            List<UIRenderHookWrapper> wrapperList = m_renderWaitMap[key];
            if (wrapperList.Count > 0)
            {
                len = wrapperList.Count;
                renderCountI = 0;
                for (; renderCountI < len; renderCountI++)
                {
                    if (wrapperList[renderCountI].enableCustomRenderSize)
                    {
                        width = Mathf.Max((int)wrapperList[renderCountI].customRenderSize.x, width);
                    }
                    else
                    {
                        width = Mathf.Max(wrapperList[renderCountI].renderSize, width);
                    }
                    if (wrapperList[renderCountI].enableCustomRenderSize)
                    {
                        height = Mathf.Max((int)wrapperList[renderCountI].customRenderSize.y, height);
                    }
                    else
                    {
                        height = Mathf.Max(wrapperList[renderCountI].renderSize, width);
                    }
                }
            }
            UITextureRenderer renderer = UIRootWrapper.instance.requestTextureRenderer(width, height);
            m_rendererMap.Add(key, renderer);
            m_rendererList.Add(key);
            len = wrapperList.Count;
            GameObject modelGo = null;
            GameObject sharedModelGo = null;
            RoleData roleData = null;
            IPlayer player = null;
            List<IPlayer> players = new List<IPlayer>();
            //clear时，会清除显示的Wrapper，则会导致hasUser结果不正确
            renderCountI = 0;
            for (; renderCountI < len; renderCountI++)
            {
                object param = wrapperList[renderCountI].getHookParam();
                renderer.activeAdditiveRender(wrapperList[renderCountI].useAdditiveRender);
                renderer.activeShadowRender(wrapperList[renderCountI].useShadowCamera, wrapperList[renderCountI].shadowRenderSize);
                wrapperList[renderCountI].setHookContainer(renderer.getContainer());
                wrapperList[renderCountI].setHookCamera(renderer.getRenderCamera(), renderer.getAdditiveRenderCamera(), renderer.getShadowRenderCamera());
                renderer.activeGround(wrapperList[renderCountI].getGround(renderer.getContainer()));
                renderer.activeStage(wrapperList[renderCountI].getStage(renderer.getContainer()));
                if (param is RoleData)
                {
                    if (modelGo == null)
                    {
						// The pooled URL's file name is parsed the same way, to remove the
						// matching negative model-ID entry.
						m_loadingList.Remove(-int.Parse(PathUtils.getFileName (modelUrl)));
                        modelGo = go;
                        roleData = param as RoleData;
                        player = ApplicationControllerCenter.getInstance().playerApplicationController().createDisplayPlayerWithGameObject(modelGo, roleData);
                        ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
                        if (player != null)
						{
							players.Add(player);
                            player.setIgnoreDistance(true);
                            player.getVisualObject().transform.parent = renderer.getContainer();
                            player.getVisualObject().transform.localPosition = Vector3.zero;
                            renderer.addModel(player);
                        }
                        else
                        {
                            renderer.addModel(modelGo);
                        }                        
                        m_renderPlayerMap.Add(key, players);
                        applyRenderResults(renderer, wrapperList[renderCountI], players);
                    }
                    else
                    {
                        applyRenderResults(renderer, wrapperList[renderCountI], players, true);
                    }
                }
                else
                {
                    string paramStr = (string)param;
                    if (!string.IsNullOrEmpty(paramStr))
                    {//param格式是renderQueue__url
                        int renderQueueSplitIndex = paramStr.IndexOf("__");
                        if (renderQueueSplitIndex != -1)
                        {
                            if (sharedModelGo == null)
                            {
								// The pooled object keeps the ParameterData tag from when it was
								// first loaded, so releasing this renderer can pool it again.
								m_loadingUrlList.Remove(modelUrl);
                                    sharedModelGo = go;
                                    sharedModelGo.transform.parent = renderer.getContainer();
                                    sharedModelGo.transform.localPosition = Vector3.zero;
                                    renderer.addModel(sharedModelGo);
                                    applyRenderResults(renderer, wrapperList[renderCountI], sharedModelGo, false, true);
                            }
                            else
                            {
                                // Later model wrappers share the object and skip the render call.
                                applyRenderResults(renderer, wrapperList[renderCountI], sharedModelGo, true, true);
                            }
                        }
                    }
                }
            }
            // The wait entry is cleared and removed, as in the loaded path.
            wrapperList.Clear();
            m_renderWaitMap.Remove(key);
        }

        /// <summary>
        /// 通过key值处理
        /// </summary>
        /// <param name="key">显示的关键值</param>
        /// <param name="wrapper">包装器</param>
        protected void processEmptyRenderByKey(string key, UIRenderHookWrapper wrapper)
        {
            // Builds a renderer with no model: the wrapper is bound, added as a user and shown.
            // Only a model wrapper also receives the render textures.
            int width = 0;
            int height = 0;
            if (wrapper.enableCustomRenderSize)
            {
                width = Mathf.Max((int)wrapper.customRenderSize.x, width);
            }
            else
            {
                width = Mathf.Max(wrapper.renderSize, width);
            }

            if (wrapper.enableCustomRenderSize)
            {
                height = Mathf.Max((int)wrapper.customRenderSize.y, height);
            }
            else
            {
                // The renderer size comes from this single wrapper, since there is no wait list
                // here.
                height = Mathf.Max(wrapper.renderSize, width);
            }
            UITextureRenderer renderer = UIRootWrapper.instance.requestTextureRenderer(width, height);
            // Registered like the other renderers, so tryReleaseEmptyRenderTexture and
            // releaseRender can find it by key.
            m_rendererMap.Add(key, renderer);
            m_rendererList.Add(key);

            renderer.activeAdditiveRender(wrapper.useAdditiveRender);
            renderer.activeShadowRender(wrapper.useShadowCamera, wrapper.shadowRenderSize);
            wrapper.setHookContainer(renderer.getContainer());
            wrapper.setHookCamera(renderer.getRenderCamera(), renderer.getAdditiveRenderCamera(), renderer.getShadowRenderCamera());
            renderer.activeGround(wrapper.getGround(renderer.getContainer()));
            renderer.activeStage(wrapper.getStage(renderer.getContainer()));

            // The wrapper is reset after the container and cameras are bound. Base position and
            // user registration follow, as in applyRenderResults.
            wrapper.reset();
            wrapper.setBasePosition(renderer.getContainerPosition());
            renderer.addUser(wrapper);
            renderer.showRender(); 

            UIModelRenderHookWrapper modelWrapper = wrapper as UIModelRenderHookWrapper;
            if (modelWrapper != null)
            {
                 wrapper.setHookData(renderer.getRenderTexture(), renderer.getAdditiveRenderTexture(), renderer.getShadowRenderTexture());
            }
        }

        /// <summary>
        /// 处理打包的资源
        /// </summary>
        /// <param name="asset">加载结束的资源</param>
        protected void processPackAsset(LoadAssetPackage asset)
        {
            // Package loads are keyed by the package name, which has to equal a waiting key.
            string key = asset.name;
            if (!m_renderWaitMap.ContainsKey(key))
            {
                return;
            }

            int len = 0;
            int renderCountI = 0;
            int renderCountJ = 0;
            int width = 0;
            int height = 0;
            // The width is taken from the waiting wrappers just as for single assets.
            List<UIRenderHookWrapper> wrapperList = m_renderWaitMap[key];
            if (wrapperList.Count > 0)
            {
                len = wrapperList.Count;
                renderCountI = 0;
                for (; renderCountI < len; renderCountI++)
                {
                    if (wrapperList[renderCountI].enableCustomRenderSize)
                    {
                        width = Mathf.Max((int)wrapperList[renderCountI].customRenderSize.x, width);
                    }
                    else
                    {
                        width = Mathf.Max(wrapperList[renderCountI].renderSize, width);
                    }
                    if (wrapperList[renderCountI].enableCustomRenderSize)
                    {
                        height = Mathf.Max((int)wrapperList[renderCountI].customRenderSize.y, height);
                    }
                    else
                    {
                        height = Mathf.Max(wrapperList[renderCountI].renderSize, width);
                    }
                }
            }
            UITextureRenderer renderer = UIRootWrapper.instance.requestTextureRenderer(width, height);
            m_rendererMap.Add(key, renderer);
            m_rendererList.Add(key);
            GameObject modelGo = null;
            RoleData roleData = null;
            IPlayer player = null;
            List<IPlayer> players = new List<IPlayer>();
            // The package's load ID leaves m_loadingList, matching the non-negative entries that
            // releaseRender cancels by ID.
            m_loadingList.Remove(asset.id);
            List<ILoadAsset> assetlist = asset.getAssetList();
            len = assetlist.Count;
            renderCountJ = 0;
            // One player is built per loaded item, from the item's GameObject and the RoleData in
            // its param. All of them sit at the container origin.
            for (; renderCountJ < len; renderCountJ++)
            {
                modelGo = (assetlist[renderCountJ] as LoadAssetItem).getAssetData<GameObject>();
                roleData = (RoleData)assetlist[renderCountJ].getParam();
                player = ApplicationControllerCenter.getInstance().playerApplicationController().createDisplayPlayerWithGameObject(modelGo, roleData);
                ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
                if (player != null)
                {
                    players.Add(player);
                    player.setIgnoreDistance(true);
                    player.getVisualObject().transform.parent = renderer.getContainer();
                    player.getVisualObject().transform.localPosition = Vector3.zero;
                    renderer.addModel(player);
                }
                else
                {
                    renderer.addModel(modelGo);
                }
            }
            // Wrappers are bound only if at least one player exists. Otherwise the wait list stays
            // and the renderer remains registered without players or users.
            if(players.Count > 0)
            {
                m_renderPlayerMap.Add(key, players);
                len = wrapperList.Count;
                renderCountI = 0;
                for (; renderCountI < len; renderCountI++)
                {
                    renderer.activeAdditiveRender(wrapperList[renderCountI].useAdditiveRender);
                    renderer.activeShadowRender(wrapperList[renderCountI].useShadowCamera, wrapperList[renderCountI].shadowRenderSize);
                    wrapperList[renderCountI].setHookContainer(renderer.getContainer());
                    wrapperList[renderCountI].setHookCamera(renderer.getRenderCamera(), renderer.getAdditiveRenderCamera(), renderer.getShadowRenderCamera());
                    renderer.activeGround(wrapperList[renderCountI].getGround(renderer.getContainer()));
                    renderer.activeStage(wrapperList[renderCountI].getStage(renderer.getContainer()));
                    // Every wrapper gets the full player list. Pet and monster wrappers use
                    // indices 0 and 1, and role wrappers use index 0 only.
                    applyRenderResults(renderer, wrapperList[renderCountI], players);
                }
                wrapperList.Clear();
                m_renderWaitMap.Remove(key);
            }
        }

        #endregion
    }
}
