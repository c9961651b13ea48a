/*
 * Declares tower state as an IApplicationController. It holds tower infos per copy id, the latest
 * MessageTowerInfoNoti, rank lists with per-character and own ranks, and a saved old score per
 * copy. Its compute methods turn level, time, vip and copy data into int scores.
 */
using System.Collections.Generic;
using com.bridano.v2.tower;

namespace CyviDor
{
    public interface ITowerApplicationController : IApplicationController
    {
        void addNewTowerList(List<ClientTowerInfo> infos);
        
        ClientTowerInfo getNewTowerInfoBy(int copyID);
        
        void addNewTowerInfo(MessageTowerInfoNoti info);
        
        MessageTowerInfoNoti getNewTowerInfo();
        
        bool canOneKeyClimb();
        
        bool canUseSeZi();
        
        int getCurFloorState(int copyID);
        
        int getWeekHistoryScore();

        void addNewTowerRankList(List<ClientTowerRankInfo> infos);
        
        List<ClientTowerRankInfo> getNewTowerRankList();
        
        ClientTowerRankInfo getCharRankBy(int charid);
        
        void addMyRank(ClientTowerRankInfo rank);

        ClientTowerRankInfo getMyRank();
        
        void setCopyOldScore(int copyid);
        
        int getCopyOldScore();

        int computeLevelScore(int level);

        /// <summary>
        /// Time score needs the copy id as well as the time used.
        /// </summary>
        int computeTimeScore(int usetime, int copyid);

        int computeVipScore(int vip);

        int computeBaseScore(int copyid);

        int computeAchieveTenScore(int copyid);

        int computeAchieveHitScore(int copyid);

        int computeAchieveBeHitScore(int copyid);
     }
}
