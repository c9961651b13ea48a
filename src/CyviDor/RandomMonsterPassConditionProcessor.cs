/*
 * Runs a kill-everything part whose monsters are drawn at random from the monster bags of one
 * randomly chosen sub-part, spawning them in waves and revealing bosses when the kill count
 * reaches a set value. initCopyPart picks the sub-part and, for copy types 26 and 28, gets level,
 * energy level, counts and lemmas from the XiuXing or pet mediator. It then applies the lemmas and
 * preloads hidden monsters, bosses and appearance effects. The first update after that spawns the
 * opening wave, and later updates build queued monsters one at a time. notifyRemoveFighter counts
 * kills, refills waves and reveals bosses. It ends the part with success when all counts are met,
 * or with failure when every tracked team member has died. releaseCopyPart destroys whatever
 * preload is left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CyviDor;
using com.bridano.v2.copy;

namespace CyviDor
{
public class RandomMonsterPassConditionProcessor : KillPassConditionProcessor
{
    /// <summary>
    /// While true, the next update spawns the opening wave instead of building a queued monster;
    /// initCopyPart sets it back to true.
    /// </summary>
    private bool m_initMonsterState = true;
    //怪物总数量
    private int m_monsterTotalCount;
    //怪物出场的boss数量
    private int m_bossShowCount;
    //怪物boss总数量
    private int m_bossCount;
    //怪物进度
    private int m_progress;
    //怪物boss进度
    private int m_bossProgress;
    //已生成怪物计数
    private int m_monsterGeneratedCount;
    //刷新再击杀怪物数量
    private int m_refreshKillMonsterCount;
    //当前随机分支数据
    private SubRandomPartCharacterData m_subPart;
    //关卡等級
    private int m_copyLevel;
    //副本体力消耗等级
    private int m_copyEnergyLevel;
    //随机怪物事件监听
    private IRandomMonsterPassConditionProcessorEventListener m_randomMonsterListener;

    //关卡BUFF
    private List<int> m_copyLemmas = new List<int>();
    //随机怪物数组
    private List<int> m_randomMonsters = new List<int>();
    //随机怪物boss数组
    private List<int> m_randomBoss = new List<int>();
    //缓存怪物列表
    private List<GenerateMonsterVO> m_cacheMonsters = new List<GenerateMonsterVO>();
    //缓存怪物登場特效列表
    private List<SceneEffectObject> m_monsterEffectCache = new List<SceneEffectObject>();
    //缓存BOSS登場特效列表
    private List<SceneEffectObject> m_bossEffectCache = new List<SceneEffectObject>();
    //预加载怪物
    private List<IPlayer> m_preloadMonsters = new List<IPlayer>();
    //预加载怪物boss
    private List<IPlayer> m_preloadBoss = new List<IPlayer>();
    //已缓存的怪物类型
    private List<int> m_cachedMonsterTypes = new List<int>();
    //维护队伍成员
    private List<int> m_myMembers = new List<int>();
    //维护teamDead成员
    private List<int> m_deadMembers = new List<int>();

    //最大怪物bag数量
    public const int MAX_MONSTER_TYPE = 6;
	
    public RandomMonsterPassConditionProcessor()
    {
        //增加可处理的副本类型(修行)
        addCanProcessCopyType(26);
        //增加可处理的副本类型(宠物)
        addCanProcessCopyType(28);
        //增加可处理的副本类型(多人pve)
        addCanProcessBattleCopyType(BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE, 26);

        //设置过关条件
        m_canProcessType = CopyPartConfigData.PassCondition.KILL;
    }

    public void setRandomMonsterPassConditionEventListener(IRandomMonsterPassConditionProcessorEventListener listener)
    {
        m_randomMonsterListener = listener;
    }

    /// <summary>
    /// In team single battles the local player's death does not end the part, and the team's
    /// charids are gathered without duplicates for the all-dead check. Other battles use
    /// setSelfDeadEnd(true) and leave the member list empty, so removeMyMember never matches.
    /// </summary>
    protected override void enterCopyInner(BaseCopyConfigData config)
    {
        base.enterCopyInner(config);

        m_myMembers.Clear();
        m_deadMembers.Clear();

        if ( ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() ==
            BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE )
        {
            setSelfDeadEnd(false);
            // 维护队伍成员列表
            List<TeamMemberInfo> teams = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
            
            for (int i = 0, size = teams.Count; i < size; ++i)
            {
                if ( m_myMembers.IndexOf(teams[i].charid) == -1 )
                {
                    m_myMembers.Add(teams[i].charid);
                }
            }
        }
        else
        {
            setSelfDeadEnd(true);
        }
    }

    /// <summary>
    /// With which = -1 a random index between 0 and Count-1 is drawn. An index outside the list, as
    /// with an empty randomPartData, leaves m_subPart as it was, which initCopyPart has just set to
    /// null.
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

            //执行触发器
            if (m_subPart.startTriggers.Count > 0)
            {
                // Each start trigger of the chosen sub-part is started in list order against the
                // local player's fighter.
                IPlayer my = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                for (int i = 0, numTriggers = m_subPart.startTriggers.Count; i < numTriggers; ++i)
                {
                    TriggerManager.instance.startTriggerWith(
                        9, m_subPart.startTriggers[i],
                        my.getFighter());
                }
            }
        }
    }

    protected override void initCopyPart(CopyPartConfigData part)
    {
        base.initCopyPart(part);
        m_randomMonsters.Clear();
        m_randomBoss.Clear();
        m_cacheMonsters.Clear();
        m_monsterEffectCache.Clear();
        m_bossEffectCache.Clear();
        m_preloadMonsters.Clear();
        m_preloadBoss.Clear();
        m_cachedMonsterTypes.Clear();

        // Clearing m_subPart first means a failed pick leaves it null, so doPreload,
        // generateMonster and generateBoss then do nothing and the refresh countdown starts at 0.
        m_subPart = null;
        initCopySubPart(part);

        //副本进度--初始值
        m_refreshKillMonsterCount = m_subPart != null ? m_subPart.refreshMonsterCount : 0;

        //副本多项设置
        m_copyLevel = 0;
        m_copyEnergyLevel = 0;
        m_monsterTotalCount = 0;
        m_bossShowCount = 0;
        m_bossCount = 0;
        m_copyLemmas.Clear();

        CopyConfigData copyData = m_currentCopyConfigData as CopyConfigData;
        if (copyData != null)
        {
            // Copy type 26 uses the XiuXing mediator and type 28 the pet mediator to fill level,
            // energy level, counts and lemmas. Any other copy type keeps the zeros above, so
            // generateMonster stops at once because 0 generated already meets a total of 0.
            if (copyData.getCopyType() == 26)
            {
                // A false return skips all that follows: no lemmas are added, m_progress,
                // m_bossProgress and m_monsterGeneratedCount keep earlier values,
                // m_initMonsterState is not reset and nothing is preloaded.
                if (!XiuXingMediator.getCurrentXiuXingCopyInfos(ref m_copyLevel, ref m_copyEnergyLevel,
                    ref m_monsterTotalCount, ref m_bossShowCount, ref m_bossCount, ref m_copyLemmas))
                {
                    return;
                }
            }
            else if (copyData.getCopyType() == 28)
            {
                if (!PetCopyMediator.getCurrentPetCopyInfos(ref m_copyLevel, ref m_copyEnergyLevel,
                    ref m_monsterTotalCount, ref m_bossShowCount, ref m_bossCount, ref m_copyLemmas))
                {
                    return;
                }
            }
        }

        //增加副本BUFF
        for (int i = 0, length = m_copyLemmas.Count; i < length; ++i)
        {
            // Lemmas go to the battle controller, where addMonster2Battle later looks them up to
            // scale each monster's HP.
            ApplicationControllerCenter.getInstance().battleApplicationController().addCopyLemma(m_copyLemmas[i]);
        }

        m_progress = 0;
        m_bossProgress = 0;
        m_monsterGeneratedCount = 0;
        m_initMonsterState = true;

        //开始预加载怪物
        doPreload();
    }

    //预加载怪物
    protected void doPreload()
    {
        if (m_subPart == null)
        {
            return;
        }
        doPreloadMonsters();
        // After preloading, m_bossCount holds the number of bosses actually preloaded, at most 3.
        // Configured 3 with randomBossBag1 null gives 1, and configured 5 with all three bags
        // present gives 3.
        if (m_bossCount > 0)
        {
            int configuredBossCount = m_bossCount;
            doPreloadBoss(m_subPart.randomBossBag);
            m_bossCount = 1;
            if (configuredBossCount > 1)
            {
                if (null != m_subPart.randomBossBag1)
                {
                    // The configured value is kept in configuredBossCount, so the checks below
                    // do not depend on the running count.
                    m_bossCount = 2;
                    doPreloadBoss(m_subPart.randomBossBag1);
                    if (configuredBossCount > 2)
                    {
                        if (null != m_subPart.randomBossBag2)
                        {
                            m_bossCount = 3;
                            doPreloadBoss(m_subPart.randomBossBag2);
                        }
                    }
                }
            }
        }
    }

    protected void doPreloadMonsters()
    {
        int numMonsterBag = m_subPart.randomMonsterBagList.Count;

        if (m_subPart.randomMonsterBagList.Count <= 0)
        {
            return;
        }

        // One hidden monster is preloaded per unit of m_monsterTotalCount, so all of the part's
        // monsters exist before the first wave; a total of 0 preloads none.
        int preloadTotalCount = m_monsterTotalCount;
        if (preloadTotalCount == 0)
        {
            return;
        }
        IPlayer monster = null;
        List<int> qType = new List<int>();
        // qType is a pool of bag indices drawn without replacement and refilled when empty, so
        // every bag is used once before any repeats. With 3 bags and 5 monsters, the first three
        // draws cover bags 0, 1 and 2 in random order, and the pool refills for the last two.
        int numIndex = m_subPart.randomMonsterBagList.Count;
        for (int j = 0; j < numIndex; ++j)
        {
            qType.Add(j);
        }
        int residueCount = m_monsterTotalCount;
        int monsterBagIndex = 0;
        int indexIndex = 0;
        int monsterType = 0;
        int monsterID = 0;
        int generalEffCount = 0;
        int generalI = 0;
        for (int i = 0; i < preloadTotalCount; ++i)
        {
            indexIndex = getRandomIn(0, qType.Count - 1);
            monsterBagIndex = qType[indexIndex];

            monsterType = getRandomMonsterIDByMonsterBagID(
                m_subPart.randomMonsterBagList[monsterBagIndex].getMonsterBagID());
            // At most MAX_MONSTER_TYPE distinct types are preloaded; once 6 are cached, a new type
            // is replaced by a random one already in m_cachedMonsterTypes.
            if (!m_cachedMonsterTypes.Contains(monsterType))
            {
                if (m_cachedMonsterTypes.Count < MAX_MONSTER_TYPE)
                {
                    m_cachedMonsterTypes.Add(monsterType);
                }
                else
                {
                    //缓存池已满，使用池子中的某一个格子类型(随机生成)
                    generalEffCount = getRandomIn(0, m_cachedMonsterTypes.Count - 1);
                    monsterType = m_cachedMonsterTypes[generalEffCount];
                }
            }

            Transform trans = m_subPart.randomMonsterBagList[monsterBagIndex].gameObject.transform;
            // The shared counter is read and then decremented, so each generated monster gets an
            // id one below the previous one.
            monsterID = GenerateAutoIDDefine.ms_autoRoleID--;
            monster = generateMonster2Battle(monsterID, monsterType, trans, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON);
            if (monster != null)
            {
                // Group 0 keeps hidden preloaded monsters out of group 2, which generateMonster
                // counts as monsters already present; addMonster2Battle moves them to group 2 when
                // revealed.
                monster.getRoleData().groupID = 0;
                // Registered at preload time so that removeRandomMonster counts the kill once the
                // monster is revealed and dies.
                addRandomMonster(monster.getFighter().getID());
                monster.hide();
                m_preloadMonsters.Add(monster);
            }

            //预登打场的个数
            if (i + 1 < preloadTotalCount)
            {
                qType.RemoveAt(indexIndex);
                if (qType.Count == 0)
                {
                    generalI = 0;
                    for (; generalI < numIndex; ++generalI)
                    {
                        qType.Add(generalI);
                    }
                }
            }
            // One appearance effect is cached per loop pass, since residueCount starts at the same
            // total the loop runs to.
            if (residueCount > 0)
            {
                residueCount--;

                //登場效果
                SceneEffectObject appearEffect = getMonsterAppearEffect();
                appearEffect.hide();
                m_monsterEffectCache.Add(appearEffect);
            }
        }
    }
    /// <summary>
    /// Preloads one boss of the bag's random monster type and loads its sound bank if the type is
    /// configured for that. A boss appearance effect is cached only when the boss was created.
    /// </summary>
    protected void doPreloadBoss(RandomBossBagData bossBag)
    {
        int monsterType = getRandomMonsterIDByMonsterBagID(bossBag.getMonsterBagID());
        Transform trans = bossBag.gameObject.transform;

        int monsterID = GenerateAutoIDDefine.ms_autoRoleID--;
        IPlayer monster = generateMonster2Battle(monsterID, monsterType, trans, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS);
        if (monster != null)
        {
            if (SoundBankConfigData.isMonsterPreloadBank(monsterType))
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().loadBank(monsterType);
            }
            monster.getRoleData().groupID = 0;
            addRandomBoss(monster.getFighter().getID());
            monster.hide();
            m_preloadBoss.Add(monster);

            //登場效果
            SceneEffectObject appearEffect = getBossAppearEffect();
            appearEffect.hide();
            m_bossEffectCache.Add(appearEffect);
        }
    }

    /// <summary>
    /// Hands out preloaded monsters in preload order. Once all are used it returns null, which
    /// sends generateMonster to its queued path.
    /// </summary>
    protected IPlayer getPreloadMonster()
    {
        if (m_preloadMonsters.Count > 0)
        {
            IPlayer monster = m_preloadMonsters[0];
            m_preloadMonsters.RemoveAt(0);

            return monster;
        }

        return null;
    }
    protected IPlayer getPreloadBoss()
    {
        if (m_preloadBoss.Count > 0)
        {
            IPlayer monster = m_preloadBoss[0];
            m_preloadBoss.RemoveAt(0);

            return monster;
        }

        return null;
    }

    /// <summary>
    /// Destroys AI and player for preloaded monsters and bosses never revealed; revealed ones were
    /// already taken off these lists by getPreloadMonster or getPreloadBoss.
    /// </summary>
    protected void doClearPreload()
    {
        if (m_preloadMonsters.Count > 0)
        {
            for (int i = 0, length = m_preloadMonsters.Count; i < length; ++i)
            {
                ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(m_preloadMonsters[i].getFighter());
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_preloadMonsters[i], false);
            }
            m_preloadMonsters.Clear();
        }

        if (m_preloadBoss.Count > 0)
        {
            for (int i = 0, length = m_preloadBoss.Count; i < length; ++i)
            {
                ApplicationControllerCenter.getInstance().aiApplicationController().destroyAI(m_preloadBoss[i].getFighter());
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_preloadBoss[i], false);
            }
            m_preloadBoss.Clear();
        }
    }

    /// <summary>
    /// Reuses a cached effect when one is free; otherwise it loads the effect prefab immediately
    /// and adds a SceneEffectObject if it has none. It returns null if loading fails. Played
    /// effects come back to the cache through onMonsterEffectComplete.
    /// </summary>
    protected SceneEffectObject getMonsterAppearEffect()
    {
        if (m_monsterEffectCache.Count > 0)
        {
            SceneEffectObject cachedEffect = m_monsterEffectCache[0];
            m_monsterEffectCache.RemoveAt(0);

            return cachedEffect;
        }
        else
        {
            string path = ResourcePath.getEffectPath("fx_xiaobcsong");
            GameObject eff = ApplicationControllerCenter.getInstance().loadApplicationController().
                startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject,
                path, path, true, false, false);
            if (eff != null)
            {
                SceneEffectObject effect = eff.GetComponent<SceneEffectObject>();
                if (effect == null)
                {
                    effect = eff.AddComponent<SceneEffectObject>();
                }

                return effect;
            }

            return null;
        }
    }

    /// <summary>
    /// Same reuse-then-load scheme as getMonsterAppearEffect, with the boss effect and cache;
    /// onBossEffectComplete returns played effects to the cache.
    /// </summary>
    protected SceneEffectObject getBossAppearEffect()
    {
        if (m_bossEffectCache.Count > 0)
        {
            SceneEffectObject cachedEffect = m_bossEffectCache[0];
            m_bossEffectCache.RemoveAt(0);

            return cachedEffect;
        }
        else
        {
            string path = ResourcePath.getEffectPath("fx_bosscsong");
            GameObject eff = ApplicationControllerCenter.getInstance().loadApplicationController().
                startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject,
                path, path, true, false, false);
            if (eff != null)
            {
                SceneEffectObject effect = eff.GetComponent<SceneEffectObject>();
                if (effect == null)
                {
                    effect = eff.AddComponent<SceneEffectObject>();
                }

                return effect;
            }

            return null;
        }
    }

    /// <summary>
    /// Creates the monster at loc's position and applies the common battle setup with the current
    /// copy level and energy level. Queued monsters pass addToBattle true from update, while
    /// preloaded ones pass false and are revealed later.
    /// </summary>
    protected IPlayer generateMonster2Battle(int uid, int monsterID, Transform loc, 
        CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, bool addToBattle = false)
    {
        IPlayer monster = ApplicationControllerCenter.getInstance().playerApplicationController().
            createMonster(uid, monsterID, 2, 1, subType, 0);

        monster.setInitPosition3(loc.position, true, false);
        
        STerrainItemProcessor.initMonsterBattleInfoCommmon(monster, null, m_currentCopyConfigData as CopyConfigData, m_copyLevel, m_copyEnergyLevel, null);

        if (addToBattle)
        {
            addMonster2Battle(monster);
        }
        return monster;
    }

    /// <summary>
    /// Reveals the monster, puts it in group 2, adds it to the battle and creates its AI, then
    /// plays an appearance effect at its position.
    /// </summary>
    protected void addMonster2Battle(IPlayer monster)
    {
        monster.show();
        monster.getRoleData().groupID = 2;
        monster.getFighter().doBehavior(1);

        //设置怪物初始血量--根据关卡BUFF
        if (ApplicationControllerCenter.getInstance().battleApplicationController().existCopyLemmaByType(1))
        {
            // HP is scaled by the HP lemma and truncated to int: an initial HP of 1000 with a
            // lemma value of 0.2 gives 1200, which also becomes current HP.
            float nhp = monster.getRoleData().getInitHP() * 
                (1f + ApplicationControllerCenter.getInstance().battleApplicationController().getCopyLemmaValueByType(CopyLemmaConfigData.TYPE_HP));
            monster.getRoleData().setHP((int)nhp);
            monster.getRoleData().setCurrentHP(monster.getRoleData().getHP());
            monster.getRoleData().saveLastHP();
        }

        ApplicationControllerCenter.getInstance().battleApplicationController().addPlayer(monster, false);
        ApplicationControllerCenter.getInstance().battleApplicationController().checkLemmaActiveStates();
        ApplicationControllerCenter.getInstance().aiApplicationController().createAI(monster.getFighter());

        // A boss gets PROTECT_TYPE_WUDI with a value of 4 and has its AI switched off while its
        // effect plays; the timed event at 4.0 seconds calls onBossEffectEventComplete to undo
        // both. Without an effect neither step happens.
        if (monster.getRoleData().getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
        {
            SceneEffectObject appearEffect = getBossAppearEffect();
            if (appearEffect != null)
            {
                appearEffect.setParam(monster);
                appearEffect.transform.position = monster.getPosition3();
                TimeEventData tData = appearEffect.GetComponent<TimeEventData>(); // 过场特效时间
                if (tData == null)
                {
                    tData = appearEffect.gameObject.AddComponent<TimeEventData>();
                }
                tData.addEvent(4.0f, onBossEffectEventComplete, monster);
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(monster.getFighter().getID(), false);
                monster.getFighter().setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_WUDI, 4);
                appearEffect.play(onBossEffectComplete);
            }
        }
        else
        {
            SceneEffectObject appearEffect = getMonsterAppearEffect();
            if (appearEffect != null)
            {
                appearEffect.transform.position = monster.getPosition3();
                appearEffect.play(onMonsterEffectComplete);
            }
        }
    }

    /// <summary>
    /// The Contains check keeps an effect from entering the cache twice.
    /// </summary>
    protected void onMonsterEffectComplete(SceneEffectObject obj)
    {
        if (!m_monsterEffectCache.Contains(obj))
        {
            m_monsterEffectCache.Add(obj);
        }
    }
    /// <summary>
    /// Lifts the protection and turns the boss's AI back on only if the boss is still alive when
    /// the 4-second event fires.
    /// </summary>
    protected void onBossEffectEventComplete(object param)
    {
        IPlayer monster = param as IPlayer;
        if (monster != null && monster.getFighter().isAlive())
        {
            monster.getFighter().setProtectedState(RoleConfigData.ProtecType.PROTECT_TYPE_NONE, 0);
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(monster.getFighter().getID(), true);
        }
    }
    protected void onBossEffectComplete(SceneEffectObject obj)
    {
        if (!m_bossEffectCache.Contains(obj))
        {
            m_bossEffectCache.Add(obj);
        }
    }

    /// <summary>
    /// Besides destroying unused preloads, this clears the listener and the team member lists. A
    /// new listener must then be set, and members refilled by enterCopyInner or checkTeamMembers,
    /// before they take effect again.
    /// </summary>
    protected override void releaseCopyPart(CopyPartConfigData part)
    {
        base.releaseCopyPart(part);

        doClearPreload();
        m_randomMonsters.Clear();
        m_randomBoss.Clear();
        m_cacheMonsters.Clear();
        m_monsterEffectCache.Clear();
        m_bossEffectCache.Clear();
        m_cachedMonsterTypes.Clear();

        m_refreshKillMonsterCount = 0;
        m_monsterGeneratedCount = 0;
        m_randomMonsterListener = null;
        m_myMembers.Clear();
        m_deadMembers.Clear();
    }

    protected int getRandomMonsterIDByMonsterBagID(int monsterBagID)
    {
        CopyMonsterBagConfigData config = ConfigDataManagerCenter.getInstance().getData(
            129,
            monsterBagID) as CopyMonsterBagConfigData;
        if (config != null)
        {
            //需要进行加密验证随机值的怪物种群
            if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
            {
                // In sync key mode the bag picks from a seed built from getRandom() scaled by 0.01
                // instead of its own random pick; a missing bag config returns -1.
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

    //产生怪物
    protected void generateMonster()
    {
        if (m_subPart == null)
        {
            return;
        }
        int numMonsterBag = m_subPart.randomMonsterBagList.Count;

        if (numMonsterBag <= 0)
        {
            return;
        }

        if (m_monsterGeneratedCount >= m_monsterTotalCount)
        {
            return;
        }

        // Wave size: a random count between minRandomCount and maxRandomCount is added to the
        // group 2 count. The total is capped at m_monsterTotalCount, raised to minMonsterCount,
        // then reduced by those already present. Example: 2 present and 4 drawn make 6, capped at
        // 5, above a minimum of 3, so 3 are added.
        int exist = ApplicationControllerCenter.getInstance().battleApplicationController().
            getPlayerCountByGroup(2);
        int need = getRandomIn(m_subPart.minRandomCount, m_subPart.maxRandomCount);
        int total = exist + need;
        total = total > m_monsterTotalCount ? m_monsterTotalCount : total;
        total = total < m_subPart.minMonsterCount ? m_subPart.minMonsterCount : total;
        need = total - exist;
        // Nothing is added when the group already holds the computed total.
        if (0 >= need)
        {
            return;
        }

        IPlayer monster = null;

        // A single monster takes the next preloaded one, or a random bag with repeats allowed; the
        // batch path below uses the no-repeat bag pool.
        if (need == 1)
        {
            m_monsterGeneratedCount++;
            //优先使用预加载的怪物
            monster = getPreloadMonster();
            if (monster != null)
            {
                addMonster2Battle(monster);
            }
            else
            {
                int monsterBagIndex = getRandomIn(0, numMonsterBag - 1);
                int monsterType = getRandomMonsterIDByMonsterBagID(
                    m_subPart.randomMonsterBagList[monsterBagIndex].getMonsterBagID());
                Transform trans = m_subPart.randomMonsterBagList[monsterBagIndex].gameObject.transform;

                int monsterID = GenerateAutoIDDefine.ms_autoRoleID--;
                // Queued rather than created: update builds one queued monster per call in queue
                // order, and the id is registered now so its kill is already tracked.
                m_cacheMonsters.Add(new GenerateMonsterVO(monsterID, monsterType, trans));

                addRandomMonster(monsterID);
            }
        }
        else
        {
            List<int> qType = new List<int>();
            int numIndex = m_subPart.randomMonsterBagList.Count;
            for (int j = 0; j < numIndex; ++j)
            {
                qType.Add(j);
            }

            for (int i = 0; i < need; ++i)
            {
                // Stops early once m_monsterTotalCount monsters have been handed out, even if
                // fewer than need were added.
                if (m_monsterGeneratedCount >= m_monsterTotalCount)
                {
                    break;
                }
                m_monsterGeneratedCount++;

                //优先使用预加载的怪物
                monster = getPreloadMonster();
                if (monster != null)
                {
                    addMonster2Battle(monster);
                }
                else
                {
                    int indexIndex = getRandomIn(0, qType.Count - 1);
                    int monsterBagIndex = qType[indexIndex];

                    int monsterType = getRandomMonsterIDByMonsterBagID(
                        m_subPart.randomMonsterBagList[monsterBagIndex].getMonsterBagID());
                    Transform trans = m_subPart.randomMonsterBagList[monsterBagIndex].gameObject.transform;

                    int monsterID = GenerateAutoIDDefine.ms_autoRoleID--;
                    m_cacheMonsters.Add(new GenerateMonsterVO(monsterID, monsterType, trans));

                    addRandomMonster(monsterID);

                    // Only queued monsters draw from the pool; preloaded ones leave it untouched.
                    if (i + 1 < need)
                    {
                        qType.RemoveAt(indexIndex);
                        if (qType.Count == 0)
                        {
                            for (int j = 0; j < numIndex; ++j)
                            {
                                qType.Add(j);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reveals up to m_bossCount preloaded bosses in preload order and tells the listener about
    /// each; a boss slot with no preload left is skipped.
    /// </summary>
    protected void generateBoss()
    {
        if (m_bossCount == 0)
        {
            //非BOSS模式
            return;
        }
        if (m_subPart == null)
        {
            return;
        }

        IPlayer monster = null;

        if (m_bossCount == 1)
        {
            //优先使用预加载的怪物
            monster = getPreloadBoss();
            if (monster != null)
            {
                addMonster2Battle(monster);

                if (m_randomMonsterListener != null)
                {
                    m_randomMonsterListener.onRandomMonsterCopyBossShow(monster);
                }
            }
        }
        else
        {
            List<int> qType = new List<int>();
            int numIndex = m_subPart.randomMonsterBagList.Count;
            for (int j = 0; j < numIndex; ++j)
            {
                qType.Add(j);
            }

            for (int i = 0; i < m_bossCount; ++i)
            {
                //优先使用预加载的怪物
                monster = getPreloadBoss();
                if (monster != null)
                {
                    addMonster2Battle(monster);

                    if (m_randomMonsterListener != null)
                    {
                        m_randomMonsterListener.onRandomMonsterCopyBossShow(monster);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Kills every tracked ordinary monster, but not the bosses, and reports success.
    /// </summary>
    public void endPart()
    {
        killAllMonsters();
        notiSuccess();
    }

    /// <summary>
    /// Rebuilds the member list from the current team while keeping the recorded deaths, so members
    /// who left stop counting. With A and B dead, C leaving makes it 2 dead of 2 and the part
    /// fails. An empty team also counts as all dead.
    /// </summary>
    public void checkTeamMembers()
    {
        // 刷新挑战队伍
        m_myMembers.Clear();
        List<TeamMemberInfo> teams = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
        for (int i = 0, size = teams.Count; i < size; ++i)
        {
            if ( m_myMembers.IndexOf(teams[i].charid) == -1 )
            {
                m_myMembers.Add(teams[i].charid);
            }
        }
        if ( isMyMemberAllDead() )
        {
            notiFailed();
        }
    }

    /// <summary>
    /// True only the first time a member's id is reported; unknown ids and repeats return false, so
    /// each death is counted once.
    /// </summary>
    protected bool removeMyMember(int id)
    {
        if ( m_myMembers.IndexOf(id) == -1 )
        {
            return false;
        }
        if ( m_deadMembers.IndexOf(id) == -1 )
        {
            m_deadMembers.Add(id);
            return true;
        }
        return false;
    }
    
    protected bool isMyMemberAllDead()
    {
        return m_deadMembers.Count >= m_myMembers.Count;
    }

    /// <summary>
    /// Checks run in order: self, then team member, then monster. Each earlier match returns before
    /// any kill is counted.
    /// </summary>
    public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
    {
        if (judgeMyState(id))
        {
            // 从我的队伍中移除
            if ( removeMyMember(id) && isMyMemberAllDead() )
            {
                notiFailed();
            }
            return;
        }
        else if ( removeMyMember(id) )
        {
            if ( isMyMemberAllDead() )
            {
                notiFailed();
            }
            return;
        }
        else if (type == RoleData.RoleType.TYPE_MONSTER)
        {
            int pro = m_progress;
            if (removeRandomMonster(id))
            {
                m_refreshKillMonsterCount--;
                m_progress++;

                // The kill that makes m_progress equal m_bossShowCount reveals the bosses instead
                // of refilling, even if the refresh countdown has run out; with m_bossShowCount 10
                // that is the 10th kill.
                bool showBoss = m_progress == m_bossShowCount;
                if (showBoss)
                {
                    //产生Boss
                    generateBoss();
                }
                else
                {
                    // With refreshMonsterCount 3, every third ordinary kill resets the countdown
                    // to 3 and asks for a new wave.
                    if (m_refreshKillMonsterCount <= 0)
                    {
                        m_refreshKillMonsterCount = m_subPart.refreshMonsterCount;
                        //每次击杀指定数量，补充一次怪物
                        generateMonster();
                    }
                }
            }
            else if (removeRandomBoss(id))
            {
                m_bossProgress++;
            }

            if (m_randomMonsterListener != null)
            {
                m_randomMonsterListener.onRandomMonsterDead();
            }

            // Success needs both counts met, for example 20 ordinary kills plus both bosses when
            // m_monsterTotalCount is 20 and m_bossCount is 2; killAllMonsters then removes any
            // ordinary monsters still tracked.
            if (m_progress >= m_monsterTotalCount && m_bossProgress >= m_bossCount)
            {
                //杀光了所有怪和BOSS
                killAllMonsters();
                notiSuccess();
            }
        }
    }

    /// <summary>
    /// Left empty so instant-death notices have no effect here.
    /// </summary>
    public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
    {
    }

    /// <summary>
    /// Kills each tracked ordinary monster id through the battle controller, hidden preloads
    /// included, then clears the list so that later removals of those ids are no longer counted as
    /// kills.
    /// </summary>
    protected void killAllMonsters()
    {
        if (m_randomMonsters.Count > 0)
        {
            for (int i = 0, size = m_randomMonsters.Count; i < size; ++i)
            {
                ApplicationControllerCenter.getInstance().battleApplicationController().
                    killPlayer(m_randomMonsters[i], false, false);
            }
            m_randomMonsters.Clear();
        }
    }
    protected void killAllBoss()
    {
        if (m_randomBoss.Count > 0)
        {
            for (int i = 0, size = m_randomBoss.Count; i < size; ++i)
            {
                ApplicationControllerCenter.getInstance().battleApplicationController().
                    killPlayer(m_randomBoss[i], false, false);
            }
            m_randomBoss.Clear();
        }
    }

    /// <summary>
    /// Duplicate ids are ignored, so each id is counted once.
    /// </summary>
    protected void addRandomMonster(int id)
    {
        if (!m_randomMonsters.Contains(id))
        {
            m_randomMonsters.Add(id);
        }
    }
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

    protected void addRandomBoss(int id)
    {
        if (!m_randomBoss.Contains(id))
        {
            m_randomBoss.Add(id);
        }
    }
    protected bool removeRandomBoss(int id)
    {
        int index = m_randomBoss.IndexOf(id);
        if (index != -1)
        {
            m_randomBoss.RemoveAt(index);
            return true;
        }

        return false;
    }

    /// <summary>
    /// The first call after initCopyPart spawns the opening wave; later calls build at most one
    /// queued monster each, spreading creation across frames.
    /// </summary>
    public override void update(float deltaTime)
    {
        if (m_initMonsterState)
        {
            m_initMonsterState = false;

            generateMonster();
        }
        else
        {
            if (m_cacheMonsters.Count > 0)
            {
                GenerateMonsterVO vo = m_cacheMonsters[0];
                m_cacheMonsters.RemoveAt(0);

                generateMonster2Battle(vo.uid, vo.configId, vo.loc,
                    CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, true);
            }
        }
    }
	/// <summary>
	/// Gets the need kill count.
	/// </summary>
	/// <returns>The need kill count.</returns>
	public int GetNeedKillCount()	
	{
		// m_bossCount here is the number of bosses actually preloaded, so 20 monsters and 2 bosses
		// give 22.
		return m_monsterTotalCount + m_bossCount;
	}
	
	/// <summary>
	/// Sum of counted ordinary and boss kills, comparable with GetNeedKillCount.
	/// </summary>
	public int GetKillCountProgress()	
	{
		return m_progress + m_bossProgress;
	}
}
}
