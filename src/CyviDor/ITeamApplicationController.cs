/*
 * Declares team state as an IApplicationController. It covers a list of TeamSimpleInfo keyed by
 * team id, and the player's own team built from a MessageMyTeamInfoChangeNoti, with members keyed
 * by char id and a captain. It also holds battle fight info with fighter and kill lists, and team
 * secret battle ids.
 */
using System.Collections.Generic;
using com.bridano.v2.copy;

namespace CyviDor
{
    public interface ITeamApplicationController : IApplicationController
    {
        void addTeamList(List<TeamSimpleInfo> list);
        
        TeamSimpleInfo getTeamSimpleInfo(int teamid);
        
        List<TeamSimpleInfo> getTeamList();
        
        void removeTeam(int teamid);
        
        void removeAllTeam();
        
        int createMyTeam(MessageMyTeamInfoChangeNoti msg);

        void destoryMyTeam();

        MessageMyTeamInfoChangeNoti getMyTeam();

        int getMyTeamID();

        int getMyTeamMemberCount();
        
        List<TeamMemberInfo> getMyTeamMemberList();
        
        TeamMemberInfo getMyTeamMember(int charid);
        
        void removeTeamMember(int charid);
        
        void changeTeamCaptain(int captianCharID);
        
        int getTeamCaptain();
        
        bool isMeCaptain();

        bool isMyTeamMember(int charId);
        
        void addMyBattleFightInfo(MessageMyBattleFightInfoNoti msg);
        
        MessageBattleFightInfoNoti getBattleFightInfo();
        
        void addBattleFightInfo(MessageBattleFightInfoNoti msg);
        
        List<ClientBattleFightPlayerInfo> getBattleFighterList();

        List<ClientBattleFightPlayerInfo> getBattleKillFighterList();
        
        ClientBattleFightPlayerInfo getFighterInfo(int charid);

        void clearBattleFightInfo();
        
        /// <summary>
        /// Group id, subgroup id and facing come back through ref parameters rather than a return
        /// value, so callers must pass variables that are already assigned.
        /// </summary>
        void getMyTeamMemberGroups(int charId, ref int charGroupID, ref int charSubGroupID, ref bool charFaceRight);
        
        void addTeamSecret(MessageSecretTeamNoti msg);

        int getCurTeamSecretBattleID();

        int getHistoryTeamSecretBattleID();
    }
}
