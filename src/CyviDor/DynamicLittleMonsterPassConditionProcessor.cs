/*
 * Runs a timed, kill-based copy part for GANG_MULTI_FIGHT that keeps small random monsters
 * spawning at the spawn points of a randomly chosen sub-part. initCopyPart resets the shared
 * lists, picks the sub-part and works out the level values. update spawns a first batch, then
 * moves queued spawns from m_cacheMonsters into battle one per call, refills when no tracked
 * monster is left, and counts m_haveTime down to failure. notifyRemoveFighter counts tracked kills
 * and schedules a new batch when the counter runs out. Each monster's HP grows with the number
 * generated, and appear effects are pooled for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class DynamicLittleMonsterPassConditionProcessor : KillPassConditionProcessor
    {
        public const int MAX_MONSTER_TYPE = 6;

        /// <summary>
        /// Tracked kills left before the next batch. It is reset to m_subPart.refreshMonsterCount
        /// each time it reaches zero.
        /// </summary>
        int m_refreshKillMonsterCount = 0;
        /// <summary>
        /// Uids of scheduled monsters not yet removed. Its count is checked against
        /// maxMonsterCount, and an empty list makes update refill.
        /// </summary>
        List<int> m_randomMonsters = new List<int>();

        SubRandomPartCharacterData m_subPart;

        /// <summary>
        /// Pending spawns filled by generateMonster. update creates one per call, so a batch enters
        /// battle staggered.
        /// </summary>
        List<GenerateMonsterVO> m_cacheMonsters = new List<GenerateMonsterVO>();
        /// <summary>
        /// Pool of finished appear effects, fed by onMonsterEffectComplete and taken from the front
        /// by getMonsterAppearEffect.
        /// </summary>
        List<SceneEffectObject> m_monsterEffectCache = new List<SceneEffectObject>();
        /// <summary>
        /// Set by initCopyPart so the first update after it spawns the initial batch.
        /// </summary>
        bool m_initMonsterState = true;
        int m_copyLevel = 0;
        int m_copyEnergyLevel = 0;
        /// <summary>
        /// Counts monsters as they are scheduled, not as they are created. generateMonster2Battle
        /// uses it for HP scaling.
        /// </summary>
        int m_monsterGeneratedCount = 0;

        List<IPlayer> m_preloadMonsters = new List<IPlayer>();
        List<int> m_cachedMonsterTypes = new List<int>();

        public DynamicLittleMonsterPassConditionProcessor()
        {
            // 类型
            addCanProcessCopyType(COPY_TYPE.GANG_MULTI_FIGHT);

            // 结束方式
            m_canProcessType = CopyPartConfigData.PassCondition.KILL;
        }

        /// <summary>
        /// With which == -1 a random index from 0 to Count-1 is chosen. An empty list gives -1, and
        /// any out-of-range index leaves m_subPart unchanged. Start triggers fire with the local
        /// player's fighter.
        /// </summary>
        protected void initCopySubPart(CopyPartConfigData part, int which = -1)
        {
            if (which == -1)
            {
                which = getRandomIn(0, part.copyCharacterData.randomPartData.Count - 1);
            }
            if (which >= 0 && which < part.copyCharacterData.randomPartData.Count)
            {
                m_subPart = part.copyCharacterData.randomPartData[which];

                //触发器逻辑: 怪物随机组出现
                if (m_subPart.startTriggers.Count > 0)
                {
                    IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                    for (int j = 0, length = m_subPart.startTriggers.Count; j < length; ++j)
                    {
                        TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_SCENE_SCRIPT, m_subPart.startTriggers[j], myPlayer.getFighter());
                    }
                }
            }
        }

        /// <summary>
        /// The base part is set up first. The lists and m_subPart are cleared before a new sub-part
        /// is chosen, so nothing from a previous part leaks in.
        /// </summary>
        protected override void initCopyPart(CopyPartConfigData part)
        {
            base.initCopyPart(part);

            m_randomMonsters.Clear();
            m_cacheMonsters.Clear();
            m_monsterEffectCache.Clear();
            m_preloadMonsters.Clear();
            m_cachedMonsterTypes.Clear();

            // 随机小怪
            m_subPart = null;
            initCopySubPart(part);

            // Reads m_subPart right after initCopySubPart, which leaves it null when nothing is chosen.
            m_refreshKillMonsterCount = m_subPart != null ? m_subPart.refreshMonsterCount : 0;
            m_copyLevel = 0;
            m_copyEnergyLevel = 0;
            CopyConfigData cfg = m_currentCopyConfigData as CopyConfigData;
            if (cfg != null)
            {
                m_copyLevel = cfg.getCopyLevel();
                m_copyEnergyLevel = cfg.getEnergyLevel();
                if (cfg.getCopyType() == COPY_TYPE.GANG_MULTI_FIGHT)
                {
                    // For gang copies the energy level is multiplied by the boat level, for
                    // example 3 * 4 = 12. Without gang info it keeps the copy's value.
                    com.bridano.v2.gang.ClientGangDetailInfo gangInfo = ApplicationControllerCenter.getInstance().gangController.MyGangInfo();
                    if (gangInfo != null)
                    {
                        //副本的难度系数*舰船的等级系数
                        m_copyEnergyLevel = m_copyEnergyLevel * System.Convert.ToInt32(gangInfo.general_info.boat_level);
                    }
                }
            }
			
            // Restarts HP scaling from zero and makes the next update spawn a fresh initial batch.
            m_monsterGeneratedCount = 0;
            m_initMonsterState = true;
        }

        /// <summary>
        /// For each preloaded monster, its AI is destroyed before the player itself, then the list
        /// is emptied.
        /// </summary>
        protected void doClearPreload()
        {
            if (m_preloadMonsters.Count > 0)
            {
                for (int j = 0, length = m_preloadMonsters.Count; j < length; j++)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(m_preloadMonsters[j].getFighter());
                    ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_preloadMonsters[j], false);
                }
                m_preloadMonsters.Clear();
            }
        }

        /// <summary>
        /// Reuses the oldest pooled effect when there is one. Otherwise it loads the effect
        /// synchronously and makes sure it has a SceneEffectObject. Returns null if loading fails.
        /// New effects join the pool only when their playback completes.
        /// </summary>
        protected SceneEffectObject getMonsterAppearEffect()
        {
            if (m_monsterEffectCache.Count > 0)
            {
                SceneEffectObject so = m_monsterEffectCache[0];
                m_monsterEffectCache.RemoveAt(0);
                return so;
            }

            string effect1 = ResourcePath.getEffectPath("fx_xiaobcsong");
            GameObject effectObject = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow
				<GameObject>(LoadApplicationController.LoadAssetType.GameObject, effect1, effect1);
            if (effectObject != null)
            {
                SceneEffectObject so = effectObject.GetComponent<SceneEffectObject>();
                if (so == null)
                {
                    so = effectObject.AddComponent<SceneEffectObject>();
                }
                return so;
            }
            return null;
        }

        /// <summary>
        /// HP is multiplied by 1.2 for every full five generated monsters. For example, a count of
        /// 12 gives 12/5 = 2 and 1000 * 1.44 = 1440, truncated to int. The count already includes
        /// every monster scheduled so far, not only those created.
        /// </summary>
        protected IPlayer generateMonster2Battle(int uid, int monsterID, Transform loc, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, bool addToBattle = false)
        {
            IPlayer monster = ApplicationControllerCenter.getInstance().playerApplicationController().createMonster(uid, monsterID, PlayerGroupDefine.ENEMY, 1, subType);
            monster.setInitPosition3(loc.position);
            STerrainItemProcessor.initMonsterBattleInfoCommmon(monster, null, m_currentCopyConfigData as CopyConfigData, m_copyLevel, m_copyEnergyLevel);

            // 小怪HP暴涨
            int multipleCount = m_monsterGeneratedCount / 5;
            int oldHP = monster.getRoleData().getHP();
            float newHPF =  oldHP * Mathf.Pow(1.2f, multipleCount);
            int newHP = (int)newHPF;
            monster.getRoleData().setHP(newHP);
            monster.getRoleData().setCurrentHP(newHP);

            if (addToBattle)
            {
                addMonster2Battle(monster);
            }
            return monster;
        }

        /// <summary>
        /// If the copy has an HP lemma, HP is reset to the initial HP times (1 + value), for
        /// example 1000 * 1.5 = 1500, and saved as the last HP. The monster is then added to battle
        /// and given AI, and the appear effect plays at its position.
        /// </summary>
        protected void addMonster2Battle(IPlayer monster)
        {
            monster.show();
            monster.getRoleData().groupID = PlayerGroupDefine.ENEMY;
            monster.getFighter().doBehavior(PlayerBehaviorDefine.IDLE);

            if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(CopyLemmaConfigData.TYPE_HP))
            {
                float newHPf = monster.getRoleData().getInitHP() * (1 + ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(CopyLemmaConfigData.TYPE_HP));
                monster.getRoleData().setHP((int)newHPf);
                monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
                monster.getRoleData().saveLastHP();
            }

            ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(monster, false);
            ApplicationControllerCenter.getInstance().battleApplicationController().checkLemmaActiveStates();

            ApplicationControllerCenter.getInstance().aiApplicationController().createAI(monster.getFighter());

            SceneEffectObject so = getMonsterAppearEffect();
            if (so != null)
            {
                so.transform.position = monster.getPosition3();
                so.play(onMonsterEffectComplete, 0);
            }
        }

        /// <summary>
        /// The Contains check keeps an effect from entering the pool twice.
        /// </summary>
        protected void onMonsterEffectComplete(SceneEffectObject obj)
        {
            if (!m_monsterEffectCache.Contains(obj))
            {
                m_monsterEffectCache.Add(obj);
            }
        }

        /// <summary>
        /// Releases the base part first, then destroys preloaded monsters and clears the lists.
        /// m_initMonsterState is left as is, because initCopyPart sets it.
        /// </summary>
        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            base.releaseCopyPart(part);

            // 毁灭预加载的小怪
            doClearPreload();

            m_randomMonsters.Clear();
            m_cacheMonsters.Clear();
            m_monsterEffectCache.Clear();

            m_cachedMonsterTypes.Clear();

            m_refreshKillMonsterCount = 0;
            m_monsterGeneratedCount = 0;
        }

        /// <summary>
        /// Returns -1 when no bag config exists for the id. In sync-key mode the pick is derived
        /// from getRandom() scaled by 0.01 instead of the bag's own random pick.
        /// </summary>
        protected int getRandomMonsterIDByMonsterBagID(int monsterBagID)
        {
            CopyMonsterBagConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPYMONSTERBAG, monsterBagID) as CopyMonsterBagConfigData;
            if (config != null)
            {
                // 开启同步，取得通过seed获得的怪物ID
                if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                {
                    float seed = getRandom() * 0.01f;
                    return config.getRandomMonsterIDBySeed(seed);
                }
                else
                {
                    return config.getRandomMonsterID();
                }                
            }
            return -1;
        }

        /// <summary>
        /// Stops if there is no sub-part, no bag, or the tracked count already reaches
        /// maxMonsterCount. The target counts every enemy in battle, not only tracked ones. For
        /// example, 2 enemies plus a random 1 is 3, raised to a minimum of 5, so 3 are added. With
        /// 4 enemies, 0 random and a minimum of 3, nothing is added.
        /// </summary>
        protected void generateMonster()
        {
            if (m_subPart == null)
            {
                return;
            }
            int monsterBagCount = m_subPart.randomMonsterBagList.Count;
            if (monsterBagCount <= 0)
            {
                return;
            }

            if (getRandomMonsterCount() >= m_subPart.maxMonsterCount)
            {
                return;
            }

            // 敌方已有的怪物
            int myGroupCount = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerCountByGroup(PlayerGroupDefine.ENEMY);

            int addCount = getRandomIn(m_subPart.minRandomCount, m_subPart.maxRandomCount);

            int finalCount = myGroupCount + addCount;

            // 如果数量不足保底数，调整为保底数
            finalCount = finalCount < m_subPart.minMonsterCount ? m_subPart.minMonsterCount : finalCount;

            // 最终需要增加的小怪
            addCount = finalCount - myGroupCount;

            if (0 >= addCount)
            {
                // 已经足够怪物数量
                return;
            }
            // A single spawn may use any bag.
            if (addCount == 1)
            {
                // 部分中只需要刷一个小怪，直接随机一个小怪出来就好
                m_monsterGeneratedCount++;
                int monsterBagListIndex = getRandomIn(0, monsterBagCount - 1);
                int monsterID = getRandomMonsterIDByMonsterBagID(m_subPart.randomMonsterBagList[monsterBagListIndex].getMonsterBagID());
                Transform loc = m_subPart.randomMonsterBagList[monsterBagListIndex].gameObject.transform;
                // Uids come from a static counter that is decremented for each spawn.
                int uid = GenerateAutoIDDefine.ms_autoRoleID--;
                m_cacheMonsters.Add(new GenerateMonsterVO(uid, monsterID, loc));
                addRandomMonster(uid);
            }
            else
            {
                // 重复使用的出生点不进入下一个随机
                List<int> tempBagIndexs = new List<int>();
                // Each pick removes its bag index, so no spawn point repeats until all have been
                // used, and then the list is refilled. For example, 3 bags and 5 spawns give three
                // distinct points, then two more distinct ones.
                int localBagCount = m_subPart.randomMonsterBagList.Count;
                for (int j = 0; j < localBagCount; j++)
                {
                    tempBagIndexs.Add(j);
                }
                for (int k = 0; k < addCount; k++)
                {
                    m_monsterGeneratedCount++;
                    int monsterBagIndex = getRandomIn(0, tempBagIndexs.Count - 1);
                    int monsterBagListIndex = tempBagIndexs[monsterBagIndex];
                    int monsterID = getRandomMonsterIDByMonsterBagID(m_subPart.randomMonsterBagList[monsterBagListIndex].getMonsterBagID());
                    Transform loc = m_subPart.randomMonsterBagList[monsterBagListIndex].gameObject.transform;
                    int uid = GenerateAutoIDDefine.ms_autoRoleID--;
                    m_cacheMonsters.Add(new GenerateMonsterVO(uid, monsterID, loc));
                    addRandomMonster(uid);
                    // After the last pick the index list is discarded, so removing from it would
                    // serve no purpose.
                    if (k + 1 < addCount)
                    {
                        // 除了最后一个，否则要移除上一个产生的怪物位置
                        tempBagIndexs.RemoveAt(monsterBagIndex);
                        if (tempBagIndexs.Count == 0)
                        {
                            for (int k1 = 0; k1 < localBagCount; k1++)
                            {
                                tempBagIndexs.Add(k1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Kills the tracked monsters before reporting success.
        /// </summary>
        public void endPart()
        {
            killAllMonsters();
            notiSuccess();
        }

        /// <summary>
        /// Returns early when judgeMyState(id) holds. Only a removed monster that was tracked
        /// counts. With refreshMonsterCount 3, the third such removal resets the counter to 3 and
        /// schedules a batch.
        /// </summary>
        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            if (judgeMyState(id))
            {
                return;
            }

            if (type == RoleData.RoleType.TYPE_MONSTER && removeRandomMonster(id))
            {
                m_refreshKillMonsterCount--;
                if (m_refreshKillMonsterCount <= 0)
                {
                    m_refreshKillMonsterCount = m_subPart.refreshMonsterCount;
                    generateMonster();
                }
            }
        }

        /// <summary>
        /// Immediate-death notices are ignored; kill counting is done in notifyRemoveFighter.
        /// </summary>
        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
        }

        /// <summary>
        /// The list is cleared after the kills, so later removals of these ids no longer match
        /// removeRandomMonster and cannot trigger a refresh.
        /// </summary>
        protected void killAllMonsters()
        {
            if (m_randomMonsters.Count > 0)
            {
                for (int j = 0, length = m_randomMonsters.Count; j < length; ++j)
                {
                    ApplicationControllerCenter.getInstance().battleApplicationController().killPlayer(m_randomMonsters[j], false, false);
                }
                m_randomMonsters.Clear();	
            }
        }

        /// <summary>
        /// Ignores duplicates, so each uid is counted once.
        /// </summary>
        protected void addRandomMonster(int id)
        {
            if (!m_randomMonsters.Contains(id))
            {
                m_randomMonsters.Add(id);
            }
        }

        /// <summary>
        /// Returns true and drops the id only when it is tracked.
        /// </summary>
        protected bool removeRandomMonster(int id)
        {
            int index = m_randomMonsters.IndexOf(id);
            if (index != -1)
            {
                m_randomMonsters.RemoveAt(index);
                return true;
            }
            return false;
        }

        protected int getRandomMonsterCount()
        {
            return m_randomMonsters.Count;
        }

        /// <summary>
        /// Does nothing once time is up. Each call does one of three things: the initial batch, one
        /// queued spawn, or a refill. It then updates the UI with the time before and after the
        /// decrement and fails the part when time reaches zero.
        /// </summary>
        public override void update(float deltaTime)
        {
            if (m_haveTime <= 0)
            {
                return;
            }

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
            else
            {
                // Tracked uids are added when scheduled, so a refill happens only after every
                // scheduled monster has been removed, even if the kill counter has not run out.
                if (getRandomMonsterCount() <= 0)
                {
                    generateMonster();
                }
            }
            ApplicationControllerCenter.getInstance().uiController.judgeCopySecsWrong((int)m_haveTime);

            m_haveTime -= deltaTime;
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);

            notifyTimeLeft();

            if (m_haveTime <= 0)
            {
                notiFailed();
            }
        }
    }
}
