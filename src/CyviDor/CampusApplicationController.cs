/*
 * Keeps the client's campus-mode session state: a map from grade id to that grade's entrance list,
 * filled from the campus info notification, plus get/set fields for the current game, entrance,
 * copy, counters, city and captain flag. `doInitialize` must run first, because it creates the
 * entrance map that `getEntranceList` and `setCampusBaseInfo` use. Level-up detection is a
 * two-call pattern. `resetMaxPlayerGradeId` records the grade derived from the player's campus
 * score, and a later `compareMaxPlayerGradeId` raises `m_isGradeLevelUp` if that derived grade has
 * grown. The grade-name helpers read names from config data, relative to the current grade.
 */
namespace CyviDor {
    using System.Collections.Generic;
    using com.bridano.v2.campus;
    using com.bridano.v2.character;
    using UnityEngine;

    public class CampusApplicationController : IApplicationController, ICampusApplicationController
    {
        /// <summary>
        /// Keys are grade ids and values are the entrance lists taken from campus notifications. It
        /// is created empty by `doInitialize`, so it is null until that runs.
        /// </summary>
        protected Dictionary<int, List<AttrKeyValue>> m_EntranceMap;
        protected MessageCampusInfoNoti m_CampusBaseInfo;
        protected MessageStartGameNoti m_StartGameInfo;
        protected int m_currenGradeId;
        protected bool m_isPlayedGameAndWin;
        protected int m_lastPlayedEntranceId;
        private int m_lifeCount;
        private int m_passCount;
        private int m_curPassCount;
        private int m_maxGradeid;
        /// <summary>
        /// This and the other int fields that start at -1 (game type, entrance, copy, activity)
        /// hold -1 until a setter assigns them.
        /// </summary>
        private int m_gameId = -1;
        private bool m_randGame;
        private bool m_isGradeLevelUp;
        private int m_gameType = -1;
        private int m_upOrDownCampus;
        private int m_curCityId;
        private bool m_isTeamCaptain;
        /// <summary>
        /// This one field backs both the `getEntranceId`/`setEntanceId` pair and the `entranceId`
        /// property, so a write through either is seen by both.
        /// </summary>
        private int m_entranceId = -1;
        private int m_curCopyId = -1;
        private int m_winCount;
        private int m_activityID = -1;

        public bool isRandomGame()
        {
            return this.m_randGame;
        }

        public void setRandomGame(bool isRand)
        {
            this.m_randGame = isRand;
        }

        public int getGameType()
        {
            return this.m_gameType;
        }

        public void setGameType(int gameType)
        {
            this.m_gameType = gameType;
        }

        public int getGameId()
        {
            return this.m_gameId;
        }

        public void setGameId(int gameid)
        {
            this.m_gameId = gameid;
        }

        public void setActivityID(int activityid)
        {
            this.m_activityID = activityid;
        }

        public int getActivityID()
        {
            return this.m_activityID;
        }

        public int getEntranceId()
        {
            return this.m_entranceId;
        }

        public void setEntanceId(int entranceid)
        {
            this.m_entranceId = entranceid;
        }

        public int getCurCopyId()
        {
            return this.m_curCopyId;
        }

        public void setCurCopyId(int copyId)
        {
            this.m_curCopyId = copyId;
        }

        public int getLifeCount()
        {
            return this.m_lifeCount;
        }

        public void setLifeCount(int lifecount)
        {
            this.m_lifeCount = lifecount;
        }

        public void setWinCount(int nCount)
        {
            this.m_winCount = nCount;
        }

        public int getWinCount()
        {
            return this.m_winCount;
        }

        public int getPassCount()
        {
            return this.m_passCount;
        }

        public void setPassCount(int passcount)
        {
            this.m_passCount = passcount;
        }

        public int getCurPassCount()
        {
            return this.m_curPassCount;
        }

        public void setCurPassCount(int curPassCount)
        {
            this.m_curPassCount = curPassCount;
        }

        public void setIsPlayGameAndWin(bool isPlay)
        {
            this.m_isPlayedGameAndWin = isPlay;
        }

        public bool getIsPlayGameAndWin()
        {
            return this.m_isPlayedGameAndWin;
        }

        public bool getIsGradeLevelUp()
        {
            return this.m_isGradeLevelUp;
        }

        public void setIsGradeLevelUp(bool islevelUp)
        {
            this.m_isGradeLevelUp = islevelUp;
        }

        /// <summary>
        /// Snapshots the grade currently derived from the campus score, as the baseline for a later
        /// `compareMaxPlayerGradeId`.
        /// </summary>
        public void resetMaxPlayerGradeId()
        {
            int maxPlayerGradeId = this.getMaxPlayerGradeId();
            this.m_maxGradeid = maxPlayerGradeId;
        }

        /// <summary>
        /// Only ever sets the flag to true; clearing it needs `setIsGradeLevelUp(false)`. For
        /// example, with a baseline of 3 and a score that now maps to 4, the flag becomes true; if
        /// it still maps to 3, the flag keeps its old value.
        /// </summary>
        public void compareMaxPlayerGradeId()
        {
            int maxPlayerGradeId = this.getMaxPlayerGradeId();
            if (maxPlayerGradeId > this.m_maxGradeid)
            {
                this.setIsGradeLevelUp(true);
            }
        }

        public void setLastPlayedEntranceId(int entranceId)
        {
            this.m_lastPlayedEntranceId = entranceId;
        }

        public int getLastPlayedEntanceId()
        {
            return this.m_lastPlayedEntranceId;
        }

        public int getUpOrDownCampus()
        {
            return this.m_upOrDownCampus;
        }

        public void setUpOrDownCampus(int upOrDown)
        {
            this.m_upOrDownCampus = upOrDown;
        }

        /// <summary>
        /// Property form of the same entrance id field used by `getEntranceId`/`setEntanceId`.
        /// </summary>
        public int entranceId
        {
            get
            {
                return this.m_entranceId;
            }
            set
            {
                this.m_entranceId = value;
            }
        }

        /// <summary>
        /// Replaces the map with a new empty one, dropping every stored grade. It returns true in
        /// all cases.
        /// </summary>
        public bool doInitialize()
        {
            this.m_EntranceMap = new Dictionary<int, List<AttrKeyValue>>();
            return true;
        }

        /// <summary>
        /// Resets only the entrance map; the game, count, city and other fields keep their values.
        /// </summary>
        public void doResetController()
        {
            this.doInitialize();
        }

        /// <summary>
        /// Returns null for a grade with no entry. It throws if called before `doInitialize`,
        /// because the map is still null.
        /// </summary>
        public List<AttrKeyValue> getEntranceList(int gradeId)
        {
            if (this.m_EntranceMap.ContainsKey(gradeId))
            {
                return this.m_EntranceMap[gradeId];
            }
            return null;
        }

        public void setCurGradeId(int gradeid)
        {
            this.m_currenGradeId = gradeid;
        }

        public int getCurGradeId()
        {
            return this.m_currenGradeId;
        }

        /// <summary>
        /// The current grade may have been set by `setCampusBaseInfo` from the notification's
        /// `lastgrade`.
        /// </summary>
        public List<AttrKeyValue> getCurEntranceList()
        {
            return this.getEntranceList(this.m_currenGradeId);
        }

        /// <summary>
        /// Merges rather than replaces. Grades in the notification overwrite their stored list,
        /// while grades missing from it keep their earlier lists. The stored value is the
        /// notification's own list object, not a copy.
        /// </summary>
        private void addEntranceMap()
        {
            if (this.m_CampusBaseInfo != null)
            {
                List<ClientGradeInfo> grades = this.m_CampusBaseInfo.grades;
                foreach (ClientGradeInfo info in grades)
                {
                    if (!this.m_EntranceMap.ContainsKey(info.grade))
                    {
                        this.m_EntranceMap.Add(info.grade, info.entrances);
                    }
                    else
                    {
                        this.m_EntranceMap[info.grade] = info.entrances;
                    }
                }
            }
        }

        /// <summary>
        /// A null notification is ignored entirely. The current grade is updated only when the
        /// optional `lastgrade` field is marked as specified. Otherwise the earlier current grade
        /// is kept.
        /// </summary>
        public void setCampusBaseInfo(MessageCampusInfoNoti notify)
        {
            if (notify != null)
            {
                this.m_CampusBaseInfo = notify;
                if (notify.lastgradeSpecified)
                {
                    this.m_currenGradeId = notify.lastgrade;
                }
                this.addEntranceMap();
            }
        }

        public MessageCampusInfoNoti getCampusBaseInfo()
        {
            return this.m_CampusBaseInfo;
        }

        /// <summary>
        /// The player's highest reachable grade comes from the campus score on the role data,
        /// mapped through the config grade table.
        /// </summary>
        public int getMaxPlayerGradeId()
        {
            int campusScore = AppCC.instance.myPlayerApplicationController().getRoleData().getCampusScore();
            return ConfigDataManagerCenter.getGradeId(campusScore);
        }

        public int getMaxConfigGradeId()
        {
            return ConfigDataManagerCenter.getMaxGradeId();
        }

        /// <summary>
        /// Looks up current grade + 1, but only up to the player's max grade. For example, with
        /// current 2 and max 2, the target is 3 &gt; 2, so the result is empty. It is also empty
        /// when no config entry exists for that grade.
        /// </summary>
        public string getNextGradeName()
        {
            int maxPlayerGradeId = this.getMaxPlayerGradeId();
            int gradeId = this.m_currenGradeId + 1;
            if (gradeId > maxPlayerGradeId)
            {
                return string.Empty;
            }
            CampusGradeConfigData data = (CampusGradeConfigData)ConfigDataManagerCenter.getInstance().getData(0x5d, gradeId);
            if (data == null)
            {
                return string.Empty;
            }
            return data.getName();
        }

        /// <summary>
        /// Looks up current grade - 1. Grades below 1 give an empty string, so from grade 1 the
        /// target is 0 and the result is empty. A missing config entry also gives an empty string.
        /// </summary>
        public string getLastGradeName()
        {
            int maxPlayerGradeId = this.getMaxPlayerGradeId();
            int gradeId = this.m_currenGradeId - 1;
            if (gradeId < 1)
            {
                return string.Empty;
            }
            CampusGradeConfigData data = (CampusGradeConfigData)ConfigDataManagerCenter.getInstance().getData(0x5d, gradeId);
            if (data == null)
            {
                return string.Empty;
            }
            return data.getName();
        }

        public int getCurCityId()
        {
            return this.m_curCityId;
        }

        public void setCurCityId(int cityId)
        {
            this.m_curCityId = cityId;
        }

        public bool isCaptain()
        {
            return this.m_isTeamCaptain;
        }

        public void setIsCaptain(bool isCaptain)
        {
            this.m_isTeamCaptain = isCaptain;
        }
    }
}
