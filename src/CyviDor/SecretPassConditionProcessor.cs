/*
 * Runs the kill-count pass condition for secret copies, with a countdown inherited from the
 * time-based processor. When a part opens, initCopyPart resets all per-part state and picks a
 * random sub-difficulty. It reads the secret copy config for the floor, full progress and time
 * limit, then preloads hidden monsters, a hidden boss and their appear effects. On its first tick,
 * update spawns the opening wave, and afterwards it builds at most one queued monster per frame.
 * notifyRemoveFighter advances m_progress on each monster kill and refreshes a wave every
 * refreshMonsterCount kills; at full progress the boss appears, and killing it kills all tracked
 * monsters and reports success. Player death and timeout are handed to the listener, and
 * rescueLife and rescueTime resume play.
 */
using CyviDor;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 秘境副本通关条件处理
    /// </summary>
    public class SecretPassConditionProcessor : KillPassConditionProcessor
    {
        /// <summary>
        /// 秘境怪物类型最大数量
        /// </summary>
        public const int MAX_MONSTER_TYPE = 6;

        /// <summary>
        /// 每杀死几次怪物刷新一次
        /// </summary>
        int m_refreshKillMonsterCount;

        /// <summary>
        /// 子难度下怪物的一些数据
        /// </summary>
        SubRandomPartCharacterData m_subPart;

        /// <summary>
        /// boss UID
        /// </summary>
        int m_finalBossUID;

        /// <summary>
        /// 层数
        /// </summary>
        int m_whichFloor;

        /// <summary>
        /// 秘境数据
        /// </summary>
        SecretCopyConfigData m_secretCopyConfigData;

        /// <summary>
        /// 副本数据
        /// </summary>
        CopyConfigData m_copyConfigData;

        /// <summary>
        /// Count of common monsters killed in this part; reaching getFullProgress switches kill
        /// handling to the boss phase.
        /// </summary>
        int m_progress;
        /// <summary>
        /// Id of the current secret copy, used as the key for both the SECRETCOPY and COPY config
        /// lookups.
        /// </summary>
        int m_currentRealCopyID;
        /// <summary>
        /// When this is null, the boss spawns as soon as progress is full, and onTimeOut and
        /// onPlayerDead do nothing.
        /// </summary>
        ISecretPassConditionProcessorEventListener m_secretListner;
        /// <summary>
        /// 玩家复生时间
        /// </summary>
        float m_playerDeadCount;
        /// <summary>
        /// Guards prepareBoss against running twice; it is cleared when the boss dies and when the
        /// part is released.
        /// </summary>
        bool m_bossTime;

        /// <summary>
        /// Boss created and hidden during preload; generateBoss consumes it, and doClearPreload
        /// destroys it if it was never used.
        /// </summary>
        IPlayer m_preloadBoss;

        /// <summary>
        /// 是否是初始状态
        /// </summary>
        bool m_initMonsterState = true;

        /// <summary>
        /// 随机生成的怪物集合
        /// </summary>
        List<int> m_randomMonsters = new List<int>();
        /// <summary>
        /// 缓存怪物VO
        /// </summary>
        List<GenerateMonsterVO> m_cacheMonsters = new List<GenerateMonsterVO>();
        /// <summary>
        /// 怪物刷新时  缓存的特效数据
        /// </summary>
        List<SceneEffectObject> m_monsterEffectCache = new List<SceneEffectObject>();

        /// <summary>
        /// boss刷新时  缓存的特效数据
        /// </summary>
        List<SceneEffectObject> m_bossEffectCache = new List<SceneEffectObject>();

        /// <summary>
        /// 预创建 但未挂载到battle中的怪物
        /// </summary>
        List<IPlayer> m_preloadMonsters = new List<IPlayer>();

        /// <summary>
        /// 缓存的怪物类型
        /// </summary>
        List<int> m_cachedMonsterTypes = new List<int>();

        /// <summary>
        /// Registers the secret copy type and the kill condition, and passes false to
        /// setSelfDeadEnd, whereas TimePassConditionProcessor passes true; player death here goes
        /// through onPlayerDead and rescueLife.
        /// </summary>
        public SecretPassConditionProcessor()
            : base()
        {
            addCanProcessCopyType(CopyDefine.COPY_TYPE_SECRET);
            m_canProcessType = CopyPartConfigData.PassCondition.KILL;
            setSelfDeadEnd(false);
        }

        /// <summary>
        /// 设置黑匣子秘境监听
        /// </summary>
        /// <param name="listener"></param>
        public void setSecretPassConditionProcessorEventListener(ISecretPassConditionProcessorEventListener listener)
        {
            m_secretListner = listener;
        }

        /// <summary>
        /// 初始化副本具体难度
        /// </summary>
        /// <param name="part">难度配置</param>
        /// <param name="which">难度序列</param>
        protected void initCopySubPart(CopyPartConfigData part, int which = -1)
        {
            // The default of -1 means a random pick over all sub-difficulty entries.
            if (which == -1)
            {
                which = getRandomIn(0, part.copyCharacterData.randomPartData.Count - 1);
            }

            // An index outside the list leaves m_subPart as it was, and initCopyPart reads it
            // right after this call.
            if (which >= 0 && which < part.copyCharacterData.randomPartData.Count)
            {
                m_subPart = part.copyCharacterData.randomPartData[which];

                if (m_subPart.startTriggers.Count > 0)
                {
                    IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    // Each start trigger fires once, with the local player's fighter as the
                    // source.
                    for (int i = 0, max = m_subPart.startTriggers.Count; i < max; ++i)
                    {
                        TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_PART_OPENING, m_subPart.startTriggers[i], myPlayer.getFighter());
                    }
                }
            }
        }

        /// <summary>
        /// 副本开门时,初始化必要数据
        /// </summary>
        /// <param name="part"></param>
        protected override void initCopyPart(CopyPartConfigData part)
        {
            // Base setup runs first; after it, the secret-specific fields are reset.
            base.initCopyPart(part);

            // Drops the previous part's boss phase, tracked monster ids, queued spawns, cached
            // effects and type cache. The preloaded actors themselves were destroyed by
            // doClearPreload in releaseCopyPart, so only the references are cleared here.
            m_bossTime = false;
            m_randomMonsters.Clear();
            m_cacheMonsters.Clear();
            m_monsterEffectCache.Clear();
            m_bossEffectCache.Clear();
            m_preloadMonsters.Clear();
            m_preloadBoss = null;
            m_cachedMonsterTypes.Clear();

            // The part's own time applies only when it is positive. A positive getNeedSecs below
            // overrides it again, so part 60 with needSecs 90 gives 90, and part 60 with needSecs
            // 0 gives 60.
            if (part.partTotalTime > 0)
            {
                m_totalHaveTime = part.partTotalTime;
                m_haveTime = m_totalHaveTime;
            }

            // This must run before m_subPart is read on the next line.
            initCopySubPart(part);

            m_refreshKillMonsterCount = m_subPart.refreshMonsterCount;
            m_finalBossUID = 0;

            // The copy id comes from the copy controller's current secret copy info, not from the
            // part.
            m_currentRealCopyID = ApplicationControllerCenter.getInstance().copyApplicationController().getSecretCopyInfo().copyid;

            m_secretCopyConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SECRETCOPY, m_currentRealCopyID) as SecretCopyConfigData;
            m_whichFloor = m_secretCopyConfigData.getFloor();

            m_copyConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, m_currentRealCopyID) as CopyConfigData;

            if (m_secretCopyConfigData.getNeedSecs() > 0)
            {
                m_totalHaveTime = m_secretCopyConfigData.getNeedSecs();
                m_haveTime = m_secretCopyConfigData.getNeedSecs();
            }

            // Progress restarts at zero, and m_initMonsterState makes the next update spawn the
            // opening wave.
            m_progress = 0;
            m_initMonsterState = true;
            if (m_secretListner != null)
            {
                // Sends the same -1 that rescueLife sends when no revive countdown is running.
                m_secretListner.onSecretCopyPlayerDead(-1);
            }

            // Preload comes last because it needs m_subPart, m_secretCopyConfigData and
            // m_copyConfigData, which are all set above.
            doPreload();
        }

        /// <summary>
        /// 预加载处理
        /// </summary>
        protected void doPreload()
        {
            doPreloadMonsters();
            doPreloadBoss();
        }

        /// <summary>
        /// 预加载怪物
        /// </summary>
        protected void doPreloadMonsters()
        {
            int monsterBlockCount = m_subPart.randomMonsterBagList.Count;
            // Without spawn points there is nothing to preload, and no effects are cached.
            if (m_subPart.randomMonsterBagList.Count <= 0)
            {
                return;
            }

            //预加载怪物的数量 进度数 + 怪物数上限
            int preloadMonsterCount = m_secretCopyConfigData.getFullProgress() + m_subPart.maxMonsterCount;

            // A zero sum of full progress and monster cap leaves nothing to preload.
            if (preloadMonsterCount == 0)
            {
                return;
            }

            IPlayer monster = null;

            // Pool of spawn-point indices. Each draw removes one index, so points are used without
            // repeats until the pool empties, and then it is refilled. With 3 points and 5
            // monsters, the first 3 monsters take distinct points and the last 2 take two
            // different points from the refilled pool.
            List<int> waitingMonsters = new List<int>();
            int maxMonster = m_subPart.randomMonsterBagList.Count;

            for (int i = 0; i < maxMonster; ++i)
            {
                waitingMonsters.Add(i);
            }

            // Number of monster appear effects to pre-create: one per maxMonsterCount, and never
            // more than the number of loop iterations.
            int seed = m_subPart.maxMonsterCount;
            //需要随机数
            int randomIndex = 0;

            //带生成怪物集合下标
            int bagIndex = 0;

            //生成怪物ID
            int monsterId = 0;

            int randomMonsterID = 0;

            int cachedMonsterCount = 0;

            for (int i = 0; i < preloadMonsterCount; ++i)
            {
                randomIndex = getRandomIn(0, waitingMonsters.Count - 1);
                bagIndex = waitingMonsters[randomIndex];

                monsterId = getRandomMonsterIDByMonsterBagID(m_subPart.randomMonsterBagList[bagIndex].getMonsterBagID());

                // Keeps at most MAX_MONSTER_TYPE distinct monster ids among the preloaded
                // monsters. Once 6 distinct ids are cached, a newly drawn id is swapped for a
                // random cached one, while an id already in the cache is used as drawn.
                if (!m_cachedMonsterTypes.Contains(monsterId))
                {
                    if (m_cachedMonsterTypes.Count < SecretPassConditionProcessor.MAX_MONSTER_TYPE)
                    {
                        m_cachedMonsterTypes.Add(monsterId);
                    }
                    else
                    {
                        cachedMonsterCount = getRandomIn(0, m_cachedMonsterTypes.Count - 1);
                        monsterId = m_cachedMonsterTypes[cachedMonsterCount];
                    }
                }

                Transform transform = m_subPart.randomMonsterBagList[bagIndex].gameObject.transform;
                // Each generated monster takes a fresh UID by decrementing the shared
                // ms_autoRoleID counter.
                randomMonsterID = GenerateAutoIDDefine.ms_autoRoleID--;
                // Created without addToBattle, so it neither shows nor fights until
                // addMonster2Battle takes it from m_preloadMonsters.
                monster = generateMonster2Battle(randomMonsterID, monsterId, transform, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON);

                if (monster != null)
                {
                    monster.getRoleData().groupID = PlayerGroupDefine.ENEMY;

                    // Tracked in m_randomMonsters so that killAllMonsters can remove it after the
                    // boss dies.
                    addRandomMonster(monster.getFighter().getID());
                    monster.hide();
                    m_preloadMonsters.Add(monster);
                }

                // The pool is not touched after the last draw.
                if (i + 1 < preloadMonsterCount)
                {
                    waitingMonsters.RemoveAt(randomIndex);
                    if (waitingMonsters.Count == 0)
                    {
                        for (int j = 0; j < maxMonster; ++j)
                        {
                            waitingMonsters.Add(j);
                        }
                    }
                }

                if (seed > 0)
                {
                    --seed;
                    //生成怪物时隐藏状态
                    SceneEffectObject effectObject = getMonsterAppearEffect();
                    // The effect is hidden and cached. The cache was cleared in initCopyPart, so
                    // each call here loads a new effect.
                    effectObject.hide();
                    //提前生成缓存
                    m_monsterEffectCache.Add(effectObject);
                }
            }
        }

        /// <summary>
        /// 预加载boss
        /// </summary>
        protected void doPreloadBoss()
        {
            // The boss is drawn from the boss bag and placed at that bag's transform.
            int monsterId = getRandomMonsterIDByMonsterBagID(m_subPart.randomBossBag.getMonsterBagID());

            Transform transform = m_subPart.randomBossBag.gameObject.transform;
            int randomMonsterId = GenerateAutoIDDefine.ms_autoRoleID--;
            m_preloadBoss = generateMonster2Battle(randomMonsterId, monsterId, transform, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS);

            // Loads the sound bank for this monster id when SoundBankConfigData flags it for
            // preload.
            if (SoundBankConfigData.isMonsterPreloadBank(monsterId))
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().loadBank(monsterId);
            }

            // The boss appear effect is cached only when the boss was actually created.
            if (m_preloadBoss != null)
            {
                m_preloadBoss.hide();
                SceneEffectObject effectObject = getBossAppearEffect();
                effectObject.hide();
                //提前生成缓存
                m_bossEffectCache.Add(effectObject);
            }
        }

        /// <summary>
        /// 从预创建列表中获取怪物
        /// </summary>
        /// <returns></returns>
        protected IPlayer getPreloadMonster()
        {
            // Returns preloaded monsters in creation order and null once they run out; callers
            // then fall back to queued creation.
            if (m_preloadMonsters.Count > 0)
            {
                IPlayer monster = m_preloadMonsters[0];
                m_preloadMonsters.RemoveAt(0);
                return monster;
            }
            return null;
        }

        /// <summary>
        /// 清空预加载
        /// </summary>
        protected void doClearPreload()
        {
            // Destroys the AI and the player of every preloaded monster that never joined battle,
            // then does the same for an unused boss.
            if (m_preloadMonsters.Count > 0)
            {
                for (int i = 0, count = m_preloadMonsters.Count; i < count; ++i)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(m_preloadMonsters[i].getFighter());
                    ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_preloadMonsters[i], false);
                }

                m_preloadMonsters.Clear();
            }

            if (m_preloadBoss != null)
            {
                ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(m_preloadBoss.getFighter());
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_preloadBoss, false);
                m_preloadBoss = null;
            }
        }

        /// <summary>
        /// 获取怪物出场特效
        /// </summary>
        /// <returns>获取怪物出场特效</returns>
        protected SceneEffectObject getMonsterAppearEffect()
        {
            // Reuses an effect returned by onMonsterEffectComplete if one is cached; otherwise it
            // loads the prefab now, and returns null if loading fails.
            if (m_monsterEffectCache.Count > 0)
            {
                SceneEffectObject sceneEffect = m_monsterEffectCache[0];
                m_monsterEffectCache.RemoveAt(0);
                return sceneEffect;
            }
            else
            {
                string path = ResourcePath.getEffectPath("fx_xiaobcsong");
                GameObject effect = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, path, path, true, false, false);
                if (effect != null)
                {
                    SceneEffectObject sceneEffect = effect.GetComponent<SceneEffectObject>();
                    // The component is added when the loaded prefab lacks it.
                    if (sceneEffect == null)
                    {
                        sceneEffect = effect.AddComponent<SceneEffectObject>();
                    }
                    return sceneEffect;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取boss出场特效
        /// </summary>
        /// <returns></returns>
        protected SceneEffectObject getBossAppearEffect()
        {
            // Same reuse-or-load rule as getMonsterAppearEffect, using the boss cache and the boss
            // effect prefab.
            if (m_bossEffectCache.Count > 0)
            {
                SceneEffectObject sceneEffect = m_bossEffectCache[0];
                m_bossEffectCache.RemoveAt(0);
                return sceneEffect;
            }
            else
            {
                string path = ResourcePath.getEffectPath("fx_bosscsong");
                GameObject effect = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, path, path, true, false, false);
                if (effect != null)
                {
                    SceneEffectObject sceneEffect = effect.GetComponent<SceneEffectObject>();
                    if (sceneEffect == null)
                    {
                        sceneEffect = effect.AddComponent<SceneEffectObject>();
                    }
                    return sceneEffect;
                }
            }

            return null;
        }

        /// <summary>
        /// 生成怪物
        /// </summary>
        /// <param name="uid">怪物UID</param>
        /// <param name="monsterID">怪物ID</param>
        /// <param name="loc">怪物坐标</param>
        /// <param name="subType">怪物类型，默认普通怪</param>
        /// <param name="addToBattle">是否立即加入战斗，默认否</param>
        protected IPlayer generateMonster2Battle(int uid, int monsterID, Transform loc, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, bool addToBattle = false)
        {
            // Creates the monster in the enemy group, places it at loc.position and sets its
            // battle info from m_copyConfigData. Unless addToBattle is true, the caller must later
            // call addMonster2Battle to make it visible and active.
            IPlayer player = ApplicationControllerCenter.getInstance().playerApplicationController().createMonster(uid, monsterID, PlayerGroupDefine.ENEMY, (int)RoleData.RoleType.TYPE_MONSTER, subType);

            player.setInitPosition3(loc.position, true, false);

            STerrainItemProcessor.initMonsterBattleInfo(player, null, m_copyConfigData, 0, null);

            if (addToBattle)
            {
                addMonster2Battle(player);
            }

            return player;
        }

        /// <summary>
        /// 将怪物添加到战斗
        /// </summary>
        /// <param name="monster">怪物数据</param>
        protected void addMonster2Battle(IPlayer monster)
        {
            // show is needed because preloaded monsters were hidden.
            monster.show();
            monster.getRoleData().groupID = PlayerGroupDefine.ENEMY;
            //处理AI
            monster.getFighter().doBehavior(1);
            // With an HP lemma active, HP becomes initHP * (1 + lemma value), truncated, and
            // current HP is set to full. For example, an initHP of 1000 with a value of 0.2 gives
            // 1200.
            if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(CopyLemmaConfigData.TYPE_HP))
            {
                float monsterLifeValue = monster.getRoleData().getInitHP() * (1 + ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(CopyLemmaConfigData.TYPE_HP));
                monster.getRoleData().setHP((int)monsterLifeValue);
                monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
                monster.getRoleData().saveLastHP();
            }

            //将生成的怪物加入到战斗中去
            ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(monster, false);

            // Lemma states are rechecked after the player is added, then AI is created for it.
            ApplicationControllerCenter.getInstance().battleApplicationController().checkLemmaActiveStates();
            ApplicationControllerCenter.getInstance().aiApplicationController().createAI(monster.getFighter());


            // A boss gets its effect, plus a timed event 4 seconds later; until then its AI is off
            // and it is invincible for 4, and onBossEffectEventComplete restores both.
            if (monster.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
            {
                SceneEffectObject sceneEffect = getBossAppearEffect();
                if (sceneEffect != null)
                {
                    sceneEffect.setParam(monster);
                    sceneEffect.transform.position = monster.getPosition3();
                    TimeEventData timeEvent = sceneEffect.GetComponent<TimeEventData>();
                    if (timeEvent == null)
                    {
                        timeEvent = sceneEffect.gameObject.AddComponent<TimeEventData>();
                    }

                    timeEvent.addEvent(4f, onBossEffectEventComplete, monster);
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(monster.getFighter().getID(), false);
                    //boss在特效尚未结束前 不可操作
                    monster.getFighter().setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, 4);
                    // When playback finishes, onBossEffectComplete returns the effect to the boss
                    // cache.
                    sceneEffect.play(onBossEffectComplete);
                }
            }
            else
            {
                SceneEffectObject sceneEffect = getMonsterAppearEffect();
                if (sceneEffect != null)
                {
                    sceneEffect.transform.position = monster.getPosition3();
                    // When playback finishes, the effect returns to the cache, so freshly loaded
                    // effects also join the pool for reuse.
                    sceneEffect.play(onMonsterEffectComplete);
                }
            }
        }

        /// <summary>
        /// 特效播放完成后的回调
        /// </summary>
        /// <param name="obj">特效对象</param>
        protected void onMonsterEffectComplete(SceneEffectObject obj)
        {
            // The Contains check keeps an effect from being cached twice.
            if (!m_monsterEffectCache.Contains(obj))
            {
                m_monsterEffectCache.Add(obj);
            }
        }

        /// <summary>
        /// boss播放多少时间后激活
        /// </summary>
        /// <param name="param">回调参数</param>
        protected void onBossEffectEventComplete(System.Object param)
        {
            IPlayer monster = param as IPlayer;
            // If the boss died during the 4-second intro, nothing is restored.
            if (monster != null && monster.getFighter().isAlive())
            {
                monster.getFighter().setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_NONE, 0);
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(monster.getFighter().getID(), true);
            }
        }

        /// <summary>
        /// 特效播放完成后的回调
        /// </summary>
        /// <param name="obj">特效对象</param>
        protected void onBossEffectComplete(SceneEffectObject obj)
        {
            if (!m_bossEffectCache.Contains(obj))
            {
                m_bossEffectCache.Add(obj);
            }
        }

        /// <summary>
        /// 副本关闭时,处理必要数据
        /// </summary>
        /// <param name="part"></param>
        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            // After base release, doClearPreload destroys the unused actors. The listener is
            // dropped, so it must be set again for the next part; m_progress is reset in
            // initCopyPart, not here.
            base.releaseCopyPart(part);

            doClearPreload();

            m_bossTime = false;
            m_randomMonsters.Clear();
            m_cacheMonsters.Clear();
            m_monsterEffectCache.Clear();
            m_bossEffectCache.Clear();
            m_cachedMonsterTypes.Clear();
            m_refreshKillMonsterCount = 0;
            m_secretListner = null;
        }

        /// <summary>
        /// 通过怪物包ID获取随机怪物集合中的一个怪物
        /// </summary>
        /// <param name="monsterBagID">怪物包ID</param>
        /// <returns>怪物ID</returns>
        protected int getRandomMonsterIDByMonsterBagID(int monsterBagID)
        {
            // Returns -1 when no bag config exists for the id.
            CopyMonsterBagConfigData copyMonsterBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPYMONSTERBAG, monsterBagID) as CopyMonsterBagConfigData;
            if (copyMonsterBagConfig != null)
            {
                // In sync-key mode the pick uses a seed from getRandom() scaled by 0.01; for
                // example, 57 becomes 0.57. Otherwise the bag picks on its own.
                if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                {
                    float seed = getRandom() * 0.01f;
                    return copyMonsterBagConfig.getRandomMonsterIDBySeed(seed);
                }
                else
                {
                    return copyMonsterBagConfig.getRandomMonsterID();
                }
            }

            return -1;
        }

        /// <summary>
        /// 战斗中生成怪物
        /// </summary>
        protected void generateMonster()
        {
            int monsterBlockCount = m_subPart.randomMonsterBagList.Count;
            if (monsterBlockCount <= 0)
            {
                return;
            }

            // The wave size is random, but the total of living enemies is clamped into
            // [minMonsterCount, maxMonsterCount]. For example, with 2 alive, a roll of 3, a max of
            // 4 and a min of 1, the total is 4 and 2 are created. With 0 alive, a roll of 1 and a
            // min of 3, 3 are created.
            int curMonsterCount = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerCountByGroup(PlayerGroupDefine.ENEMY);
            int createMonsterCount = getRandomIn(m_subPart.minRandomCount, m_subPart.maxRandomCount);
            int finalMonsterCount = curMonsterCount + createMonsterCount;

            finalMonsterCount = finalMonsterCount > m_subPart.maxMonsterCount ? m_subPart.maxMonsterCount : finalMonsterCount;
            finalMonsterCount = finalMonsterCount < m_subPart.minMonsterCount ? m_subPart.minMonsterCount : finalMonsterCount;

            // If more enemies are alive than maxMonsterCount, this is negative and the loop below
            // runs zero times.
            createMonsterCount = finalMonsterCount - curMonsterCount;

            if (createMonsterCount == 0)
            {
                return;
            }

            IPlayer monster = null;
            if (createMonsterCount == 1)
            {
                // A preloaded monster is used first. Otherwise a GenerateMonsterVO is queued for
                // update to build; its UID is reserved and tracked now.
                monster = getPreloadMonster();
                if (monster != null)
                {
                    addMonster2Battle(monster);
                }
                else
                {
                    // A single spawn takes any spawn point at random.
                    int sp = getRandomIn(0, monsterBlockCount - 1);
                    int monsterId = getRandomMonsterIDByMonsterBagID(m_subPart.randomMonsterBagList[sp].getMonsterBagID());
                    Transform transform = m_subPart.randomMonsterBagList[sp].gameObject.transform;
                    int randomMonsterId = GenerateAutoIDDefine.ms_autoRoleID--;
                    m_cacheMonsters.Add(new GenerateMonsterVO(randomMonsterId, monsterId, transform));
                    addRandomMonster(randomMonsterId);
                }
            }
            else
            {
                // Several spawns use the same non-repeating spawn-point pool as doPreloadMonsters,
                // and only the fallback branch draws from it.
                List<int> waitingMonsters = new List<int>();
                int maxMonster = m_subPart.randomMonsterBagList.Count;

                for (int i = 0; i < maxMonster; ++i)
                {
                    waitingMonsters.Add(i);
                }

                //需要随机数
                int randomIndex = 0;

                //带生成怪物集合下标
                int bagIndex = 0;

                //生成怪物ID
                int monsterId = 0;

                for (int xyz = 0; xyz < createMonsterCount; ++xyz)
                {
                    monster = getPreloadMonster();
                    if (monster != null)
                    {
                        addMonster2Battle(monster);
                    }
                    else
                    {
                        randomIndex = getRandomIn(0, waitingMonsters.Count - 1);
                        bagIndex = waitingMonsters[randomIndex];

                        monsterId = getRandomMonsterIDByMonsterBagID(m_subPart.randomMonsterBagList[bagIndex].getMonsterBagID());
                        Transform transform = m_subPart.randomMonsterBagList[bagIndex].gameObject.transform;
                        int randomMonsterID = GenerateAutoIDDefine.ms_autoRoleID--;
                        m_cacheMonsters.Add(new GenerateMonsterVO(randomMonsterID, monsterId, transform));
                        addRandomMonster(randomMonsterID);

                        if (xyz + 1 < createMonsterCount)
                        {
                            waitingMonsters.RemoveAt(randomIndex);
                            if (waitingMonsters.Count == 0)
                            {
                                for (int j = 0; j < maxMonster; ++j)
                                {
                                    waitingMonsters.Add(j);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 显示等待波恶魔
        /// </summary>
        public void prepareBoss()
        {
            // Reentry guard, so the boss phase starts only once per boss.
            if (m_bossTime)
            {
                return;
            }

            m_bossTime = true;

            //由表现层调用
            if (m_secretListner != null)
            {
                // With a listener, the boss spawns only when showBoss is called; without one, it
                // spawns at once.
                m_secretListner.onSecretCopyBossCanShow();
            }
            else
            {
                generateBoss();
            }
        }

        /// <summary>
        /// 显示恶魔
        /// </summary>
        public void showBoss()
        {
            // Calls generateBoss directly, without checking m_bossTime.
            generateBoss();
        }

        /// <summary>
        /// 生成BOSS
        /// </summary>
        protected void generateBoss()
        {
            IPlayer monster = null;
            // The preloaded boss is used once and then cleared, so a later call builds a fresh
            // boss in battle.
            if (m_preloadBoss != null)
            {
                monster = m_preloadBoss;
                addMonster2Battle(monster);
                m_preloadBoss = null;
            }
            else
            {
                int monsterId = getRandomMonsterIDByMonsterBagID(m_subPart.randomBossBag.getMonsterBagID());
                Transform transform = m_subPart.randomBossBag.gameObject.transform;
                int randomMonsterId = GenerateAutoIDDefine.ms_autoRoleID--;
                monster = generateMonster2Battle(randomMonsterId, monsterId, transform, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS, true);
            }
            // The UID is recorded so notifyRemoveFighter and notifyFighterDeadImmediately can
            // recognize the boss death.
            m_finalBossUID = monster.getRoleData().getUID();

            if (m_secretListner != null)
            {
                m_secretListner.onSecretCopyBossShow(monster);
            }
        }

        /// <summary>
        /// 杀死怪物
        /// </summary>
        /// <param name="id">杀死怪物ID</param>
        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            //我方死亡 则执行我方死亡流程
            if (judgeMyState(id))
            {
                // Player death only reacts when the base flag m_imDeadRightNow is set.
                if (m_imDeadRightNow)
                {
                    onPlayerDead();
                }
            }
            else
            {
                // At full progress kills no longer count: the boss ends the part, and any other
                // fighter is just untracked.
                if (m_progress == m_secretCopyConfigData.getFullProgress())
                {
                    //恶魔死亡 则执行恶魔死亡流程
                    if (m_finalBossUID == id)
                    {
                        // Clears the boss phase, kills the remaining tracked monsters, then
                        // reports success.
                        m_bossTime = false;
                        killAllMonsters();
                        notiSuccess();
                    }
                    else
                    {
                        removeRandomMonster(id);
                    }
                }
                else
                {
                    //怪物死亡
                    if (type == RoleData.RoleType.TYPE_MONSTER)
                    {
                        // Only TYPE_MONSTER removals count. The listener gets the old and new
                        // progress; for example, with full progress 30, a kill at 29 reports 29,
                        // 30 and 30 and starts the boss phase.
                        int lastProgress = m_progress;

                        removeRandomMonster(id);

                        m_refreshKillMonsterCount--;
                        m_progress++;

                        bool isProgressFull = m_progress == m_secretCopyConfigData.getFullProgress();

                        if (m_secretListner != null)
                        {
                            //怪物死亡 可能需要服务端同步
                            m_secretListner.onSecretMonsterDead(pos, lastProgress, m_progress, m_secretCopyConfigData.getFullProgress());
                        }

                        //开打BOSS关
                        if (isProgressFull)
                        {
                            // With a listener, nothing is spawned here.
                            if (m_secretListner == null)//没有监听的情况则 直接刷BOSS
                            {
                                generateBoss();
                            }
                        }
                        else if (m_refreshKillMonsterCount <= 0)
                        {
                            //生成一波怪物
                            m_refreshKillMonsterCount = m_subPart.refreshMonsterCount;
                            generateMonster();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 瞬移消灭
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            // Only the boss's removal at full progress reacts; it hands the result wait to the
            // base with -1, and all other cases are ignored.
            if (m_progress == m_secretCopyConfigData.getFullProgress())
            {
                //恶魔死亡 则执行恶魔死亡流程
                if (m_finalBossUID == id)
                {
                    notifyListenerWaitResult(-1);
                    return;
                }
            }
        }

        /// <summary>
        /// 杀死所有怪物
        /// </summary>
        protected void killAllMonsters()
        {
            if (m_randomMonsters.Count > 0)
            {
                // Kills every tracked monster by UID, then empties the list.
                for (int xyz = m_randomMonsters.Count, i = 0; i < xyz; ++i)
                {
                    ApplicationControllerCenter.getInstance().battleApplicationController().killPlayer(m_randomMonsters[i]);
                }

                m_randomMonsters.Clear();
            }
        }

        /// <summary>
        /// 随机生成怪物的UID加入容器
        /// </summary>
        /// <param name="id">怪物UID</param>
        protected void addRandomMonster(int id)
        {
            // Duplicate ids are ignored.
            if (!m_randomMonsters.Contains(id))
            {
                m_randomMonsters.Add(id);
            }
        }

        /// <summary>
        /// 在怪物被杀死后将怪物UID从随机怪物集合中移除
        /// </summary>
        /// <param name="id">怪物UID</param>
        protected void removeRandomMonster(int id)
        {
            int index = m_randomMonsters.IndexOf(id);
            // Unknown ids are ignored.
            if (index != -1)
            {
                m_randomMonsters.RemoveAt(index);
            }
        }

        /// <summary>
        /// 获取秘境副本得分
        /// </summary>
        /// <returns>秘境副本得分</returns>
        public int getSecretCopyProgress()
        {
            return m_progress;
        }

        /// <summary>
        /// 秘境副本是否已经毁灭恶魔之力
        /// </summary>
        /// <returns>恶魔之力是否已经毁灭</returns>
        public bool isSecretCopyProgressFull()
        {
            // Uses the same equality test as notifyRemoveFighter, so a progress above full would
            // not count as full.
            return m_progress == m_secretCopyConfigData.getFullProgress();
        }

        /// <summary>
        /// 需要更新的内容,每帧被调用一次
        /// </summary>
        public override void update(float deltaTime)
        {
            // Once time reaches zero, both the countdown and spawning stop, until addTime raises
            // m_haveTime again.
            if (m_haveTime <= 0f)
            {
                return;
            }

            // The first tick spawns the opening wave. Later ticks build at most one queued monster
            // each, so the queue is not drained on the first tick.
            if (m_initMonsterState)
            {
                m_initMonsterState = false;
                generateMonster();
            }
            else if (m_cacheMonsters.Count > 0)
            {
                GenerateMonsterVO vo = m_cacheMonsters[0];
                m_cacheMonsters.RemoveAt(0);
                generateMonster2Battle(vo.uid, vo.configId, vo.loc, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, true);
            }

            // The UI gets the whole-second value before and after the decrement.
            ApplicationControllerCenter.getInstance().uiController.judgeCopySecsWrong((int)m_haveTime);
            m_haveTime -= deltaTime;
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);

            notifyTimeLeft();

            // Fires once on crossing zero; the early return above keeps it from firing again.
            if (m_haveTime <= 0f)
            {
                onTimeOut();
            }
        }

        /// <summary>
        /// 战斗暂停时更新
        /// </summary>
        public override void stillUpdate(float deltaTime)
        {
            // The revive countdown runs here, in the update used while battle is paused.
            base.stillUpdate(deltaTime);

            if (m_haveTime <= 0f)
            {
                return;
            }

            // The countdown runs only after onPlayerDead set it, which needs a listener. The
            // listener sees rounded-up seconds, so 4.2 shows as 5, and rescueLife runs once the
            // count reaches zero.
            if (m_imDead && m_playerDeadCount > 0f)
            {
                m_playerDeadCount -= deltaTime;

                if (m_secretListner != null)
                {
                    m_secretListner.onSecretCopyPlayerDead(Mathf.CeilToInt(m_playerDeadCount));
                }

                if (m_playerDeadCount <= 0f)
                {
                    rescueLife();
                }
            }
        }

        /// <summary>
        /// 副本倒计时结束 判定规则须有判断方法子类提供
        /// </summary>
        protected override void onTimeOut()
        {
            // Replaces the base notiFailed. With a listener, it pauses battle, AI and input and
            // lets the listener decide, and rescueTime undoes those three steps. Without a
            // listener, nothing happens.
            if (m_finished)
            {
                return;
            }

            if (m_secretListner != null)
            {
                ApplicationControllerCenter.getInstance().battleApplicationController().pauseBattle();
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                m_secretListner.onSecretCopyTimesOut();
            }
        }

        /// <summary>
        /// 玩家死亡
        /// </summary>
        protected void onPlayerDead()
        {
            if (m_finished)
            {
                return;
            }

            if (m_secretListner != null)
            {
                // Starts a 5-second revive countdown, with AI and input off; without a listener
                // nothing happens.
                m_playerDeadCount = 5f;
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                m_secretListner.onSecretCopyPlayerDead(Mathf.CeilToInt(m_playerDeadCount));
            }
        }

        /// <summary>
        /// 玩家原地复活
        /// </summary>
        public void rescueLife()
        {
            // Does nothing unless the player is dead. It resets the countdown, tells the listener
            // -1 and restores AI and input before reviving, then clears m_imDead.
            if (!m_imDead)
            {
                return;
            }

            m_playerDeadCount = 0;
            if (m_secretListner != null)
            {
                m_secretListner.onSecretCopyPlayerDead(-1);
            }

            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
            ApplicationControllerCenter.getInstance().battleApplicationController().revivePlayer(GameCommonInfo.MY_UID, RoleConfigData.ProtecType.PROTECT_TYPE_NONE, 0);

            m_imDead = false;
        }


        /// <summary>
        /// 增加时间
        /// </summary>
        /// <param name="reInForce">重新生成怪物</param>
        public void rescueTime(bool reInForce)
        {
            // Undoes the pause from onTimeOut, then adds the time from the
            // SECRET_COPY_ADD_TIME_CONSUME const config.
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
            ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();

            ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.SECRET_COPY_ADD_TIME_CONSUME);
            float time = constData.getValueBy(1);
            // Raising m_haveTime above zero lets update run again; for example, -0.01 plus 30
            // gives 29.99.
            addTime(time);
        }
    }
}
