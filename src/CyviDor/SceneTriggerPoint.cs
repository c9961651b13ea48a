/*
 * A scene trigger component that decides which roles may fire it, tracks who is inside it, and
 * keeps a list of follow-up triggers, some fixed and some picked at random. canTrigger and
 * canTriggerRole filter by role type, sub type and group. addUser and removeUser keep a set of
 * colliders for each GameObject, and addPlayer and removePlayer track players only when
 * executeOnAllLeave is set. The entries of nextTriggerList match three parallel lists by index,
 * and the get and set helpers pad those lists as needed. On each trigger-count increase, the
 * follow-up list is rebuilt from the fixed entries plus random entries chosen by seeds drawn from
 * the battle random source. getNextTriggerList returns that list, and the bounds helpers test
 * points against the collider.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class SceneTriggerPoint : SceneTriggerBase
    {
        /// <summary>
        /// One random follow-up entry: the point it adds, the inclusive int range of seeds that
        /// select it, and whether its whole seed range leaves the pool once it has been added.
        /// </summary>
        public class TriggerRandomData
        {
            public int min;
            public int max;
            public bool once;
            public SceneTriggerPoint point;

            public TriggerRandomData() { }

            /// <summary>
            /// Both ends are inclusive: with min 3 and max 5, the values 3, 4 and 5 return true and
            /// 6 returns false. If min is greater than max, no value matches.
            /// </summary>
            public bool contains(int rnd)
            {
                if (rnd >= min && rnd <= max) return true;
                return false;
            }
        }

        #region Inspector面板参数
        /// <summary>
        /// Role起效类型
        /// </summary>
        [HideInInspector]
        public RoleData.RoleType roleType = RoleData.RoleType.TYPE_MONSTER;
        /// <summary>
        /// Role组128
        /// </summary>
        [HideInInspector]
        public int roleGroup = -1;
        /// <summary>
        /// Role子组128
        /// </summary>
        [HideInInspector]
        public int roleSubGroup = -1;
        /// <summary>
        /// Each Vector2 holds a group in x and a sub group in y. isInMultiRoleGroup casts both to
        /// int, and setMultiGroupAt writes them.
        /// </summary>
        [HideInInspector]
        public List<Vector2> multiRoleGroups = new List<Vector2>();


        /// <summary>
        /// When dynamicGroupType is not None and this list is not empty, canTrigger also requires
        /// the role's sub group to appear here.
        /// </summary>
        [HideInInspector]
        public List<int> dynamicSubGroups = new List<int>();


        [HideInInspector]
        public SceneConfigEnums.CollisionType collisionEnterType;
        [HideInInspector]
        public SceneConfigEnums.CollisionType collisionLeaveType;
        [HideInInspector]
        public bool executeImmediately;
        [HideInInspector]
        public bool executeImmediatelyOnAutoFind;
        [HideInInspector]
        public bool executeOnAllEnter;
        [HideInInspector]
        public bool executeOnLeave;
        [HideInInspector]
        public bool executeOnAllLeave;
        [HideInInspector]
        public bool judgeRoleSelf;
        [HideInInspector]
        public bool judgeRoleType;
        [HideInInspector]
        public bool judgeRoleSubType;
        [HideInInspector]
        public CopyItemConfig.ItemSubType roleSubType;
        [HideInInspector]
        public bool useMultiRoleGroup;
        [HideInInspector]
        public SceneConfigEnums.DynamicGroupType dynamicGroupType;
        [HideInInspector]
        public bool reverse;

        [HideInInspector]
        public bool swapAction = true;



        /// <summary>
        /// Follow-up triggers. Index i here pairs with index i of nextTriggerRandomList,
        /// nextTriggerRandomRangeList and nextTriggerRandomOnceList.
        /// </summary>
        [HideInInspector]
        public List<SceneTriggerPoint> nextTriggerList = new List<SceneTriggerPoint>();
        /// <summary>
        /// x and y are passed to getBattleRandomIn on each trigger-count increase to choose how
        /// many seeds to draw.
        /// </summary>
        [HideInInspector]
        public Vector2 nextTriggerRandomCountRange = Vector2.zero;
        /// <summary>
        /// Every int from x to y inclusive becomes the seed pool. It is read only during the first
        /// call to initNextRandomTriggerList.
        /// </summary>
        [HideInInspector]
        public Vector2 nextTriggerRandomRange = Vector2.zero;
        /// <summary>
        /// Per-entry random flag. Entries flagged false are common and are always added to the
        /// rebuilt follow-up list.
        /// </summary>
        [HideInInspector]
        public List<bool> nextTriggerRandomList = new List<bool>();
        /// <summary>
        /// Per-entry seed range, with x as min and y as max, both truncated to int.
        /// </summary>
        [HideInInspector]
        public List<Vector2> nextTriggerRandomRangeList = new List<Vector2>();
        /// <summary>
        /// Per-entry once flag. When true, the entry's whole seed range is removed from the pool
        /// after the entry is first added.
        /// </summary>
        [HideInInspector]
        public List<bool> nextTriggerRandomOnceList = new List<bool>();
        [HideInInspector]
        public bool nextExecuteImmediately = true;
        [HideInInspector]
        public bool nextIgnoreJudgeRoles = true;

        [HideInInspector]
        public SceneTriggerPoint nextTrigger;

        [HideInInspector]
        public SoundTrack.PlayStyle startAudioPlayStyle;
        [HideInInspector]
        public float startAudioDelay;
        [HideInInspector]
        public bool startAudioLoop;
        [HideInInspector]
        public SceneConfigEnums.AudioCtrlType startAudioCtrlType;
        [HideInInspector]
        public SoundLocation.Type startAudioLocType;
        [HideInInspector]
        public string audioId_start = string.Empty;
        [HideInInspector]
        public string startAudioKey = string.Empty;
        [HideInInspector]
        public Transform startAudioBorn;
        [HideInInspector]
        public SoundTrack.PlayStyle endAudioPlayStyle;
        [HideInInspector]
        public float endAudioDelay;
        [HideInInspector]
        public bool endAudioLoop;
        [HideInInspector]
        public SceneConfigEnums.AudioCtrlType endAudioCtrlType;
        [HideInInspector]
        public SoundLocation.Type endAudioLocType;
        [HideInInspector]
        public string audioId_end = string.Empty;
        [HideInInspector]
        public string endAudioKey = string.Empty;
        [HideInInspector]
        public Transform endAudioBorn;
        [HideInInspector]
        public SceneConfigEnums.BgmCtrlType startBgmCtrlType;
        [HideInInspector]
        public AudioPlayer.StopMode startBgmStopMode;
        [HideInInspector]
        public AudioPlayer.StartMode startBgmStartMode = AudioPlayer.StartMode.FadeIn;
        [HideInInspector]
        public bool startBgmIsTrigger;
        [HideInInspector]
        public int audioId_startBGMScene;
        [HideInInspector]
        public int audioId_startBGMPart;
        [HideInInspector]
        public int audioId_startBGMBuilding;
        [HideInInspector]
        public int audioId_startBGMLanding;
        [HideInInspector]
        public SceneConfigEnums.BgmCtrlType endBgmCtrlType;
        [HideInInspector]
        public AudioPlayer.StopMode endBgmStopMode;
        [HideInInspector]
        public AudioPlayer.StartMode endBgmStartMode = AudioPlayer.StartMode.FadeIn;
        [HideInInspector]
        public bool endBgmIsTrigger;
        [HideInInspector]
        public int audioId_endBGMScene;
        [HideInInspector]
        public int audioId_endBGMPart;
        [HideInInspector]
        public int audioId_endBGMBuilding;
        [HideInInspector]
        public int audioId_endBGMLanding;

        public int endUITrigger = -1;
        public string endUITriggers = string.Empty;
        public string endNotification = string.Empty;
        #endregion

        /// <summary>
        /// Colliders inside this trigger, grouped by their GameObject. removeUser drops a key as
        /// soon as its list becomes empty.
        /// </summary>
        private Dictionary<GameObject, List<Collider>> m_users = new Dictionary<GameObject, List<Collider>>();
        /// <summary>
        /// Filled only while executeOnAllLeave is set. getPlayerAliveCount removes dead players
        /// from it.
        /// </summary>
        private List<IFightPlayer> m_players = new List<IFightPlayer>();
        /// <summary>
        /// Random follow-up entries. Staying null until initNextRandomTriggerList runs is what
        /// marks the split as not yet done.
        /// </summary>
        private List<TriggerRandomData> m_nextRandomTriggerList;
        /// <summary>
        /// Follow-up entries whose random flag is false.
        /// </summary>
        private List<SceneTriggerPoint> m_nextCommonTriggerList;
        /// <summary>
        /// All seeds still available. It shrinks permanently when a once entry is added.
        /// </summary>
        private List<int> m_nextRandomSeeds;
        /// <summary>
        /// Seeds queued during one draw and removed from the pool and cache after the entry scan
        /// finishes.
        /// </summary>
        private List<int> m_nextRemoveRandomSeeds;
        /// <summary>
        /// Seeds not yet drawn in the current cycle. It is refilled from the pool when empty, so a
        /// seed does not repeat until every remaining seed has been drawn.
        /// </summary>
        private List<int> m_nextRandomSeedsCache;
        /// <summary>
        /// The rebuilt follow-up list. It is created only when at least one random entry exists.
        /// </summary>
        private List<SceneTriggerPoint> m_realNextTriggerList;
        private int m_nextRandomCount = 0;

        public SceneTriggerPoint() { }

        /// <summary>
        /// For a Magic-based trigger with a magicAssist, hooks onMagicExecute as the assist's
        /// execute callback.
        /// </summary>
        protected override void awakeInner()
        {
            base.awakeInner();

            if (triggerBase == SceneConfigEnums.TriggerBase.Magic)
            {
                if (magicAssist != null)
                {
                    magicAssist.executeCallback = new global::EventDelegate.Callback(onMagicExecute);
                }
            }
        }

        /// <summary>
        /// Users are notified before clearUsers runs, because notiUsersOnDestroy reads m_users.
        /// </summary>
        protected override void onDestroyInner()
        {
            base.onDestroyInner();

            notiUsersOnDestroy();
            clearUsers();
            clearPlayers();
        }

        /// <summary>
        /// Starts this trigger through TriggerManager with TRIGGER_SRC_MAGIC, using the local
        /// player's fighter as the source.
        /// </summary>
        protected void onMagicExecute()
        {
            TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_MAGIC, this, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter(), null, null, false, true, true);
        }

        /// <summary>
        /// Returns false while disabled. The type and sub type checks run only when their judge
        /// flags are set, and roleGroup -1 accepts any group. A dynamic group type is checked
        /// against the local player's groups and returns from inside its branch, so the multi-group
        /// and sub-group rules further down do not apply to it.
        /// </summary>
        public bool canTrigger(RoleData.RoleType rType, CopyItemConfig.ItemSubType rSubType, int rGroup, int rSubGroup)
        {
            if (!m_enabled) return false;

            if (judgeRoleType)
            {
                if (roleType != rType) return false;
            }

            if (judgeRoleSubType)
            {
                if (roleSubType != rSubType) return false;
            }

            if (roleGroup != -1)
            {
                if (roleGroup != rGroup) return false;
            }

            if (dynamicGroupType != SceneConfigEnums.DynamicGroupType.None)
            {
                int userGroup = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().groupID;
                int userSubGroup = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().subGroupID;

                // With custom group connections, SelfFriend rejects a role that has an attack
                // connection to the local player, and every other dynamic type rejects a role that
                // has none.
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().useCustomGroupConnections())
                {
                    bool useSyncKeyMode = ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode();
                    if (dynamicGroupType == SceneConfigEnums.DynamicGroupType.SelfFriend)
                    {
                        if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupAttackConnection(rGroup, rSubGroup, userGroup, userSubGroup, useSyncKeyMode))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!ApplicationControllerCenter.getInstance().terrainApplicationController().getCustomGroupAttackConnection(rGroup, rSubGroup, userGroup, userSubGroup, useSyncKeyMode))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Without custom connections, SelfFriend requires the same group as a local
                    // player in group 1 or 2. Other user groups are not restricted by group here.
                    if (dynamicGroupType == SceneConfigEnums.DynamicGroupType.SelfFriend)
                    {
                        if (userGroup == 1 && rGroup != 1)
                        {
                            return false;
                        }
                        if (userGroup == 2 && rGroup != 2)
                        {
                            return false;
                        }

                        //不同队组网格需要单独拆分
                        if ((ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE) ||
                           (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE) ||
                            (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG))
                        {
                            // In the three team battle types, a role sub group of -1 skips the
                            // sub-group match.
                            if (rSubGroup != -1 && userSubGroup != rSubGroup)
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // For other dynamic types, a local player in group 1 accepts roles of
                        // group 2 or 3, and one in group 2 accepts group 1 or 3. For example, user
                        // group 1 rejects rGroup 1.
                        if (userGroup == 1 && (rGroup != 2 && rGroup != 3))
                        {
                            return false;
                        }
                        if (userGroup == 2 && (rGroup != 1 && rGroup != 3))
                        {
                            return false;
                        }
                    }
                }

                // The dynamicSubGroups filter applies after both the custom-connection and the
                // fixed-group branches.
                if (dynamicSubGroups.Count > 0)
                {
                    if (!dynamicSubGroups.Contains(rSubGroup)) return false;
                }

                return true;
            }

            // Fixed-group rules, reached only when dynamicGroupType is None.
            if (useMultiRoleGroup)
            {
                if (!isInMultiRoleGroup(rGroup, rSubGroup)) return false;
            }
            else
            {
                //不同队组网格需要单独拆分
                if ((ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE) ||
                   (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE) ||
                    (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG))
                {
                    // Group 1 must match roleSubGroup only in team battle types, while group 2
                    // must match it in any battle type. An rSubGroup of -1 skips either check.
                    if (roleGroup == 1 && rSubGroup != -1 && roleSubGroup != rSubGroup)
                    {
                        return false;
                    }
                }

                if (roleGroup == 2 && rSubGroup != -1 && roleSubGroup != rSubGroup)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Repeats the fixed-group checks of canTrigger but ignores m_enabled, the dynamic group
        /// type and the team-battle rule for group 1.
        /// </summary>
        public bool canTriggerRole(RoleData.RoleType rType, CopyItemConfig.ItemSubType rSubType, int rGroup, int rSubGroup)
        {
            if (judgeRoleType)
            {
                if (roleType != rType) return false;
            }

            if (judgeRoleSubType)
            {
                if (roleSubType != rSubType) return false;
            }

            if (roleGroup != -1)
            {
                if (roleGroup != rGroup) return false;
            }

            if (useMultiRoleGroup)
            {
                if (!isInMultiRoleGroup(rGroup, rSubGroup)) return false;
            }
            else
            {
                if (roleGroup == 2 && rSubGroup != -1 && roleSubGroup != rSubGroup)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when multi-group matching is off or the list is empty. A group 2 entry
        /// also needs the sub group to match, while any other group matches on the group alone.
        /// With entries (1,0) and (2,3), the pair (1,7) gives true, (2,3) gives true and (2,4)
        /// gives false.
        /// </summary>
        protected bool isInMultiRoleGroup(int group, int subGroup)
        {
            if (!useMultiRoleGroup) return false;
            if (multiRoleGroups.Count <= 0) return false;

            bool isInGroup = false;

            for (int i = 0, imax = multiRoleGroups.Count; i < imax; ++i)
            {
                if (group == (int)multiRoleGroups[i].x)
                {
                    if (group == 2)
                    {
                        if (subGroup == (int)multiRoleGroups[i].y)
                        {
                            isInGroup = true;
                            break;
                        }
                    }
                    else
                    {
                        isInGroup = true;
                        break;
                    }
                }
            }

            return isInGroup;
        }

        /// <summary>
        /// Creates the collider list for a GameObject on first use. Returns true only when the
        /// collider is newly added, and false for a duplicate.
        /// </summary>
        public bool addUser(GameObject trigger, Collider user)
        {
            if (!m_users.ContainsKey(trigger))
            {
                m_users.Add(trigger, new List<Collider>());
            }

            if (!m_users[trigger].Contains(user))
            {
                m_users[trigger].Add(user);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removing the last collider also removes the key, so hasUser then returns false and
        /// getUserCount returns 0.
        /// </summary>
        public bool removeUser(GameObject trigger, Collider user)
        {
            if (m_users.ContainsKey(trigger) && m_users[trigger].Contains(user))
            {
                m_users[trigger].Remove(user);

                if (m_users[trigger].Count <= 0)
                {
                    m_users.Remove(trigger);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Drops every collider recorded for the GameObject at once.
        /// </summary>
        public bool removeUser(GameObject trigger)
        {
            if (m_users.ContainsKey(trigger))
            {
                m_users.Remove(trigger);
                return true;
            }

            return false;
        }

        public int getUserCount(GameObject trigger)
        {
            if (m_users.ContainsKey(trigger))
            {
                return m_users[trigger].Count;
            }

            return 0;
        }

        public bool hasUser(GameObject trigger)
        {
            if (m_users.ContainsKey(trigger))
            {
                return m_users[trigger].Count > 0;
            }

            return false;
        }

        public void clearUsers()
        {
            m_users.Clear();
        }

        /// <summary>
        /// For each tracked GameObject that has a RoleSpriteConfig, calls onTriggerDestroy once per
        /// collider. Destroyed GameObjects compare equal to null in Unity and are skipped.
        /// </summary>
        public void notiUsersOnDestroy()
        {
            RoleSpriteConfig rsConfig = null;
            List<Collider> users = null;
            int usersMax = 0;

            foreach (var trigger in m_users.Keys)
            {
                if (trigger == null) continue;

                rsConfig = trigger.GetComponent<RoleSpriteConfig>();
                if (rsConfig != null)
                {
                    users = m_users[trigger];
                    if (users == null || users.Count <= 0) continue;
                    usersMax = users.Count;
                    for (int i = 0; i < usersMax; ++i)
                    {
                        rsConfig.onTriggerDestroy(users[i], this);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing and returns false unless executeOnAllLeave is set. A player already in the
        /// list is not added twice.
        /// </summary>
        public bool addPlayer(IFightPlayer player)
        {
            if (!executeOnAllLeave) return false;

            if (!m_players.Contains(player))
            {
                m_players.Add(player);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors addPlayer: nothing is removed unless executeOnAllLeave is set.
        /// </summary>
        public bool removePlayer(IFightPlayer player)
        {
            if (!executeOnAllLeave) return false;

            if (m_players.Contains(player))
            {
                m_players.Remove(player);
                return true;
            }

            return false;
        }

        public bool hasPlayer()
        {
            return m_players.Count > 0;
        }

        /// <summary>
        /// Counts the battle's players that are alive and pass canTrigger, then checks that at
        /// least that many tracked players are alive. For example, with 3 eligible players, 2
        /// tracked gives false and 3 gives true. With no eligible players it returns true.
        /// </summary>
        public bool hasEnoughPlayers()
        {
            int minPlayerCount = 0;

            var playerList = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
            int triggerablePlayerCount = 0;
            for (int i = 0, imax = playerList.Count; i < imax; ++i)
            {
                if (playerList[i].getFighter().isAlive() && canTrigger(playerList[i].getRoleData().getType(), playerList[i].getRoleData().getSubType(), playerList[i].getRoleData().groupID, playerList[i].getRoleData().subGroupID))
                {
                    ++triggerablePlayerCount;
                }
            }

            minPlayerCount = triggerablePlayerCount;
            return getPlayerAliveCount() >= minPlayerCount;
        }

        public int getPlayerCount()
        {
            return m_players.Count;
        }

        /// <summary>
        /// Walks backward so that RemoveAt does not skip the next element. As a side effect, dead
        /// players are removed from m_players.
        /// </summary>
        public int getPlayerAliveCount()
        {
            int aliveCount = 0;

            int playerCount = m_players.Count;
            for (int i = playerCount - 1; i >= 0; --i)
            {
                if (m_players[i].isAlive())
                {
                    ++aliveCount;
                    continue;
                }

                m_players.RemoveAt(i);
            }

            return aliveCount;
        }

        public void clearPlayers()
        {
            m_players.Clear();
        }

        /// <summary>
        /// An index outside nextTriggerList returns false without changes. Otherwise the flag list
        /// is padded with false up to the index. For example, with 3 follow-ups and 1 flag, index 2
        /// adds two false entries and returns false.
        /// </summary>
        public bool getNextTriggerRandomAt(int index)
        {
            if (index < 0 || index >= nextTriggerList.Count)
            {
                return false;
            }

            while (index >= nextTriggerRandomList.Count)
            {
                nextTriggerRandomList.Add(false);
            }

            return nextTriggerRandomList[index];
        }

        /// <summary>
        /// Same bounds rule as getNextTriggerRandomAt, padding with zero ranges. A zero range is
        /// read as min 0 and max 0.
        /// </summary>
        public Vector2 getNextTriggerRandomRangeAt(int index)
        {
            if (index < 0 || index >= nextTriggerList.Count)
            {
                return Vector2.zero;
            }

            while (index >= nextTriggerRandomRangeList.Count)
            {
                nextTriggerRandomRangeList.Add(Vector2.zero);
            }

            return nextTriggerRandomRangeList[index];
        }

        /// <summary>
        /// Same bounds and padding rule, applied to the once flags.
        /// </summary>
        public bool getNextTriggerRandomOnceAt(int index)
        {
            if (index < 0 || index >= nextTriggerList.Count)
            {
                return false;
            }

            while (index >= nextTriggerRandomOnceList.Count)
            {
                nextTriggerRandomOnceList.Add(false);
            }

            return nextTriggerRandomOnceList[index];
        }

        /// <summary>
        /// Writes are ignored for an index outside nextTriggerList, so the parallel lists never
        /// grow past it.
        /// </summary>
        public void setNextTriggerRandomAt(int index, bool value)
        {
            if (index < 0 || index >= nextTriggerList.Count)
            {
                return;
            }

            while (index >= nextTriggerRandomList.Count)
            {
                nextTriggerRandomList.Add(false);
            }

            nextTriggerRandomList[index] = value;
        }

        /// <summary>
        /// Pads with zero ranges before writing, so every earlier index gets a valid entry.
        /// </summary>
        public void setNextTriggerRandomRangeAt(int index, Vector2 value)
        {
            if (index < 0 || index >= nextTriggerList.Count)
            {
                return;
            }

            while (index >= nextTriggerRandomRangeList.Count)
            {
                nextTriggerRandomRangeList.Add(Vector2.zero);
            }

            nextTriggerRandomRangeList[index] = value;
        }

        /// <summary>
        /// Pads with false before writing the once flag.
        /// </summary>
        public void setNextTriggerRandomOnceAt(int index, bool value)
        {
            if (index < 0 || index >= nextTriggerList.Count)
            {
                return;
            }

            while (index >= nextTriggerRandomOnceList.Count)
            {
                nextTriggerRandomOnceList.Add(false);
            }

            nextTriggerRandomOnceList[index] = value;
        }

        /// <summary>
        /// Pads all three parallel lists up to the index without setting any value, keeping them as
        /// long as nextTriggerList needs.
        /// </summary>
        public void addNextTriggerRandomInfoAt(int index)
        {
            if (index < 0 || index >= nextTriggerList.Count)
            {
                return;
            }

            while (index >= nextTriggerRandomList.Count)
            {
                nextTriggerRandomList.Add(false);
            }

            while (index >= nextTriggerRandomRangeList.Count)
            {
                nextTriggerRandomRangeList.Add(Vector2.zero);
            }

            while (index >= nextTriggerRandomOnceList.Count)
            {
                nextTriggerRandomOnceList.Add(false);
            }
        }

        /// <summary>
        /// Removes the index from each parallel list that reaches it, keeping them aligned after a
        /// follow-up entry is removed. nextTriggerList itself is not changed here.
        /// </summary>
        public void removeNextTriggerRandomInfoAt(int index)
        {
            if (index >= 0 && index < nextTriggerRandomList.Count)
            {
                nextTriggerRandomList.RemoveAt(index);
            }

            if (index >= 0 && index < nextTriggerRandomRangeList.Count)
            {
                nextTriggerRandomRangeList.RemoveAt(index);
            }

            if (index >= 0 && index < nextTriggerRandomOnceList.Count)
            {
                nextTriggerRandomOnceList.RemoveAt(index);
            }
        }

        public void clearNextTriggerRandomInfos()
        {
            nextTriggerRandomList.Clear();
            nextTriggerRandomRangeList.Clear();
            nextTriggerRandomOnceList.Clear();
        }

        /// <summary>
        /// Splits the entries on first use. When random entries exist, returns the list built by
        /// the last trigger-count increase, which is empty before the first increase. Otherwise
        /// returns nextTriggerList itself.
        /// </summary>
        public List<SceneTriggerPoint> getNextTriggerList()
        {
            if (nextTriggerList.Count > 0)
            {
                if (m_nextRandomTriggerList == null)
                {
                    initNextRandomTriggerList();
                }

                if (m_nextRandomTriggerList.Count > 0)
                {
                    return m_realNextTriggerList;
                }
            }

            return nextTriggerList;
        }

        /// <summary>
        /// Rebuilds the follow-up list: common entries first, then the random entries selected by
        /// the drawn seeds.
        /// </summary>
        protected override void onTriggerCountIncreased()
        {
            base.onTriggerCountIncreased();

            if (nextTriggerList.Count > 0)
            {
                if (m_nextRandomTriggerList == null)
                {
                    initNextRandomTriggerList();
                }

                if (m_nextRandomTriggerList.Count > 0)
                {
                    m_realNextTriggerList.Clear();

                    if (m_nextCommonTriggerList.Count > 0)
                    {
                        m_realNextTriggerList.AddRange(m_nextCommonTriggerList);
                    }

                    // A count of zero or less leaves only the common entries. A draw that selects
                    // points already in the list adds nothing, so the list can hold fewer random
                    // points than the count.
                    m_nextRandomCount = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)nextTriggerRandomCountRange.x, (int)nextTriggerRandomCountRange.y);
                    if (m_nextRandomCount > 0)
                    {
                        // Clearing the cache starts a fresh cycle for each increase, so seeds do
                        // not repeat within one rebuild until the pool is used up.
                        if (m_nextRandomSeedsCache != null)
                        {
                            m_nextRandomSeedsCache.Clear();
                        }

                        for (int i = 0; i < m_nextRandomCount; ++i)
                        {
                            randomNextTriggers(m_realNextTriggerList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits nextTriggerList by its random flags. The rebuilt list and the seed pool are
        /// created only when at least one random entry exists, and otherwise getNextTriggerList
        /// falls back to nextTriggerList. Ranges are truncated to int.
        /// </summary>
        protected void initNextRandomTriggerList()
        {
            m_nextRandomTriggerList = new List<TriggerRandomData>();
            m_nextCommonTriggerList = new List<SceneTriggerPoint>();

            TriggerRandomData randomData = null;
            Vector2 randomRange = Vector2.zero;

            int listCount = nextTriggerList.Count;
            for (int i = 0; i < listCount; ++i)
            {
                if (getNextTriggerRandomAt(i))
                {
                    randomRange = getNextTriggerRandomRangeAt(i);

                    randomData = new TriggerRandomData();
                    randomData.point = nextTriggerList[i];
                    randomData.min = (int)randomRange.x;
                    randomData.max = (int)randomRange.y;
                    randomData.once = getNextTriggerRandomOnceAt(i);

                    m_nextRandomTriggerList.Add(randomData);
                }
                else
                {
                    m_nextCommonTriggerList.Add(nextTriggerList[i]);
                }
            }

            if (m_nextRandomTriggerList.Count > 0)
            {
                m_realNextTriggerList = new List<SceneTriggerPoint>();
                initNextRandomSeeds((int)nextTriggerRandomRange.x, (int)nextTriggerRandomRange.y);
            }
        }

        /// <summary>
        /// Fills the pool with every int from min to max inclusive, so x 1 and y 4 give 1, 2, 3 and
        /// 4. If min is greater than max, the pool stays empty. Both lists are cleared first.
        /// </summary>
        protected void initNextRandomSeeds(int min, int max)
        {
            if (m_nextRandomSeeds == null)
            {
                m_nextRandomSeeds = new List<int>();
            }
            else
            {
                m_nextRandomSeeds.Clear();
            }

            if (m_nextRandomSeedsCache == null)
            {
                m_nextRandomSeedsCache = new List<int>();
            }
            else
            {
                m_nextRandomSeedsCache.Clear();
            }

            for (int i = min; i <= max; ++i)
            {
                if (!m_nextRandomSeeds.Contains(i))
                {
                    m_nextRandomSeeds.Add(i);
                }
            }
        }

        /// <summary>
        /// Queues a seed range for removal. Ranges from several once entries added in the same draw
        /// accumulate here.
        /// </summary>
        protected void initNextRemoveRandomSeeds(int min, int max)
        {
            if (m_nextRemoveRandomSeeds == null)
            {
                m_nextRemoveRandomSeeds = new List<int>();
            }

            for (int i = min; i <= max; ++i)
            {
                if (!m_nextRemoveRandomSeeds.Contains(i))
                {
                    m_nextRemoveRandomSeeds.Add(i);
                }
            }
        }

        /// <summary>
        /// Removes each queued seed from both the pool and the current cache, then empties the
        /// queue. The pool is filled only at the first split, so the removed seeds never return.
        /// </summary>
        protected void clearRemoveRandomSeeds()
        {
            if (m_nextRemoveRandomSeeds == null) return;
            if (m_nextRemoveRandomSeeds.Count <= 0) return;

            int max = m_nextRemoveRandomSeeds.Count;
            int index = 0;

            for (int i = 0; i < max; ++i)
            {
                index = m_nextRandomSeeds.IndexOf(m_nextRemoveRandomSeeds[i]);
                if (index != -1)
                {
                    m_nextRandomSeeds.RemoveAt(index);
                }

                index = m_nextRandomSeedsCache.IndexOf(m_nextRemoveRandomSeeds[i]);
                if (index != -1)
                {
                    m_nextRandomSeedsCache.RemoveAt(index);
                }
            }

            m_nextRemoveRandomSeeds.Clear();
        }

        /// <summary>
        /// Draws one seed at a random index of the cache, removes it from the cache, and adds every
        /// random entry whose range holds that seed. If the pool is empty, the seed stays 0. For
        /// example, with pool 1..4, A once [1,2] and B [2,4], seed 2 adds A and B and then removes
        /// 1 and 2, so only B can be chosen afterward.
        /// </summary>
        protected void randomNextTriggers(List<SceneTriggerPoint> list)
        {
            int rnd = 0;

            if (m_nextRandomSeeds != null && m_nextRandomSeeds.Count > 0)
            {
                // An empty cache means the current cycle has used up every seed, so it restarts
                // with the whole remaining pool.
                if (m_nextRandomSeedsCache.Count <= 0)
                {
                    m_nextRandomSeedsCache.AddRange(m_nextRandomSeeds);
                }

                int rndIndex = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn(0, m_nextRandomSeedsCache.Count - 1);
                // Clamps the random result so the index stays within the cache.
                if (rndIndex < 0) rndIndex = 0;
                else if (rndIndex >= m_nextRandomSeedsCache.Count) rndIndex = m_nextRandomSeedsCache.Count - 1;

                rnd = m_nextRandomSeedsCache[rndIndex];

                m_nextRandomSeedsCache.RemoveAt(rndIndex);
            }

            int triggerMax = m_nextRandomTriggerList.Count;
            for (int i = 0; i < triggerMax; ++i)
            {
                if (m_nextRandomTriggerList[i].contains(rnd))
                {
                    // A point already in the list is skipped, and its once removal is queued only
                    // when the point is newly added.
                    if (!list.Contains(m_nextRandomTriggerList[i].point))
                    {
                        list.Add(m_nextRandomTriggerList[i].point);

                        if (m_nextRandomTriggerList[i].once)
                        {
                            initNextRemoveRandomSeeds(m_nextRandomTriggerList[i].min, m_nextRandomTriggerList[i].max);
                        }
                    }
                }
            }

            // Runs after the scan, so every entry is tested against the same seed before any seeds
            // are removed.
            clearRemoveRandomSeeds();
        }

        /// <summary>
        /// Ignored when dynamicGroupType is None. Otherwise pads the list with 0 up to the index
        /// before writing.
        /// </summary>
        public void setDynamicSubGroupAt(int index, int subGroup)
        {
            if (dynamicGroupType == SceneConfigEnums.DynamicGroupType.None)
            {
                return;
            }

            while (index >= dynamicSubGroups.Count)
            {
                dynamicSubGroups.Add(0);
            }

            dynamicSubGroups[index] = subGroup;
        }

        /// <summary>
        /// Ignored unless useMultiRoleGroup is set. The List indexer returns a copy of the Vector2
        /// struct, so the changed value has to be written back.
        /// </summary>
        public void setMultiGroupAt(int index, int group, int subGroup)
        {
            if (!useMultiRoleGroup)
            {
                return;
            }

            while (index >= multiRoleGroups.Count)
            {
                multiRoleGroups.Add(Vector2.zero);
            }

            Vector2 vec = multiRoleGroups[index];
            vec.x = group;
            vec.y = subGroup;
            multiRoleGroups[index] = vec;
        }

        /// <summary>
        /// Tests only the XZ position by moving the point to the bounds' center height, so the
        /// point's height never matters. Returns false with no collider.
        /// </summary>
        public bool containsPoint(float px, float pz)
        {
            if (collider != null)
            {
                var bounds = collider.bounds;
                return bounds.Contains(new Vector3(px, bounds.center.y, pz));
            }

            return false;
        }

        /// <summary>
        /// Full 3D test against the collider's world-space axis-aligned bounds.
        /// </summary>
        public bool containsPoint(Vector3 pos)
        {
            if (collider != null)
            {
                return collider.bounds.Contains(pos);
            }

            return false;
        }

        /// <summary>
        /// True when the vertical segment from pos.y to pos.y + height overlaps the bounds'
        /// vertical span and the XZ position is inside. For a box spanning y 0 to 2 and pos.y -1, a
        /// height of 0.5 ends at -0.5 and returns false, while a height of 1.5 overlaps.
        /// </summary>
        public bool containsYLine(Vector3 pos, float height)
        {
            if (collider != null)
            {
                var bounds = collider.bounds;

                if (bounds.center.y - bounds.extents.y > pos.y + height)
                    return false;
                if (bounds.center.y + bounds.extents.y < pos.y)
                    return false;

                return bounds.Contains(new Vector3(pos.x, bounds.center.y, pos.z));
            }

            return false;
        }
    }
}
