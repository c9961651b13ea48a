/*
 * Template for one game, read from thirteen integer attributes in initData. These cover life
 * count, pass condition, four drop values for success and failure with and without assist, copy
 * id, game type and id, a random minimum and maximum, the count_secs value and a game id
 * increment. The getters return them unchanged and read 0 until initData runs.
 */
using System;
using System.Security;

namespace CyviDor
{
    public class CampusGameTempleteConfigData : BaseXmlConfigData
    {
        public CampusGameTempleteConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }


        /// <summary>
        /// Fields without a modifier are private and are set only by initData.
        /// </summary>
        int lifeCount;
        int passCon;
        int successDrop;
        int failDrop;
        int assistSuccessDrop;
        int assistFailDrop;
        int copyId;
        int gameType;
        int gameId;
        int randomMin;
        int randomMax;
        int countSecs;
        int gameIdInc;

        public override void initData(SecurityElement xmlObj)
        {
            // Every attribute goes through int.Parse, so a missing or non-decimal one throws and
            // leaves the fields after it at 0.
            lifeCount = int.Parse(xmlObj.Attribute("life_count"));
            passCon = int.Parse(xmlObj.Attribute("pass_con"));
            successDrop = int.Parse(xmlObj.Attribute("success_drop"));
            failDrop = int.Parse(xmlObj.Attribute("fail_drop"));
            assistSuccessDrop = int.Parse(xmlObj.Attribute("assist_success_drop"));
            assistFailDrop = int.Parse(xmlObj.Attribute("assist_fail_drop"));
            copyId = int.Parse(xmlObj.Attribute("copyid"));
            gameType = int.Parse(xmlObj.Attribute("game_type"));
            gameId = int.Parse(xmlObj.Attribute("game_id"));
            randomMin = int.Parse(xmlObj.Attribute("random_min"));
            randomMax = int.Parse(xmlObj.Attribute("random_max"));
            countSecs = int.Parse(xmlObj.Attribute("count_secs"));
            gameIdInc = int.Parse(xmlObj.Attribute("game_id_inc"));
        }

        public int getGameType()
        {
            return gameType;
        }

        public int getGameId()
        {
            return gameId;
        }

        public int getGameIdInc()
        {
            return gameIdInc;
        }

        public int getRandomMin()
        {
            return randomMin;
        }

        public int getRandomMax()
        {
            return randomMax;
        }

        public int getLifeCount()
        {
            return lifeCount;
        }

        public int getPassCon()
        {
            return passCon;
        }

        public int getSuccessDrop()
        {
            return successDrop;
        }

        public int getFailDrop()
        {
            return failDrop;
        }

        public int getAssistSuccessDrop()
        {
            return assistSuccessDrop;
        }

        public int getAssistFailDrop()
        {
            return assistFailDrop;
        }

        public int getCopyId()
        {
            return copyId;
        }

        public int getCountSecs()
        {
            return countSecs;
        }
    }
}
