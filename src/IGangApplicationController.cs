/*
 * Stores client-side gang data in several parallel groups. These are a band list with the player's
 * own band and its members, a browsable gang list and an auto gang list, captain-side apply lists,
 * the player's own applications, kick records, the player's own gang detail, tech levels and
 * member avatars. The band and gang groups repeat the same add/get/update/detoryMy pattern. Both
 * update methods turn a MessageChangeInfoNoti into a KeyValueVO.
 */
using System.Collections.Generic;
using UnityEngine;

using UIStatic;
using com.bridano.v2.gang;
using com.bridano.v2.character;


public interface IGangApplicationController : IApplicationController
{
    #region 我的帮派数据
    void addBandList(List<ClientGangGeneralInfo> list);
    ClientGangGeneralInfo getBandInfo(int gangid);
    List<ClientGangGeneralInfo> getBandList();

    void addMyBandInfo(ClientGangDetailInfo myGangInfo);
    ClientGangDetailInfo getMyBandInfo();
    KeyValueVO updateMyBandInfo(MessageChangeInfoNoti msg);
    void detoryMyBand();

    void addBandMember(ClientGangMemberInfo member);
    ClientGangMemberInfo getBandMember(int charid);
    void removeBandMember(int charid);
    List<ClientGangMemberInfo> getBandMemeberList();

    /// <summary>
    /// This is separate from getCaptainID further down, which sits in the captain-side group.
    /// </summary>
    int getBandCaptainID();

    void addMyGBInfo(ClientGangMemberContestPKInfo member);
    ClientGangMemberContestPKInfo getMyGBInfo();
    #endregion

    #region 体验帮派
    void addGangList(List<ClientGangGeneralInfo> list);
    ClientGangGeneralInfo getGangInfo(int gangid);
    List<ClientGangGeneralInfo> getGangList();

    void addAutoGangList(List<ClientGangGeneralInfo> list);
    ClientGangGeneralInfo getAutoGangInfo(int gangid);
    List<ClientGangGeneralInfo> getAutoGangList();
    /// <summary>
    /// Only the auto gang list offers single removal by gang ID.
    /// </summary>
    void removeAutoGang(int gangid);
    #endregion

    #region 玩家编辑的帮派的数据

	/// <summary>
	/// This reads one gang setting as an int, looked up by its kGangSetting key.
	/// </summary>
	int getGangSetValue(kGangSetting key);


    #region 帮主的数据

    void addApplyMemberList(List<ClientApplyMemberInfo> list);
    void removeApplyMember(int charid);
    List<ClientApplyMemberInfo> getApplyMemberList();
    bool canBossReset();
    int getCaptainID();
    /// <summary>
    /// This returns an int cabin ID. The interface does not define a value for when no cabin is
    /// empty.
    /// </summary>
    int getEmptyCabinID();
    #endregion

    #region 玩家的数据
    void addMyApplyList(List<int> list);
    void addMyApply(int gangid);
    void removeMyApply(int gangid);
    /// <summary>
    /// The player's own applications are tracked by gang ID: bulk add, single add, remove and
    /// membership check.
    /// </summary>
    bool isGangApply(int gangid);

    int getHouseLv(int houseid);
    #endregion

    #region 公会的数据
    void addBeKickList(List<ClientBeKickedMemeberInfo> list);
    void addBeKick(int charid);
    void removeBeKick(int charid);
    /// <summary>
    /// Kick records are keyed by character ID. The gold total is returned as an int for each kicked
    /// member.
    /// </summary>
    int getBeKickTotleGold(int charid);
    bool isMeApplyKickYet(int charid);
    List<int> getCaptainTanHeMembers();
    #endregion
    #region 自己帮派
    void addMyGangInfo(ClientGangDetailInfo myGangInfo);
    ClientGangDetailInfo MyGangInfo();
    KeyValueVO updateMyGangInfo(MessageChangeInfoNoti msg);
    void detoryMyGang();
    #endregion

    #region 公会科技
    void addGangTech(AttrKeyValue kv);
    AttrKeyValue getGangTech(int techID);
    /// <summary>
    /// Tech entries are AttrKeyValue pairs looked up by tech ID. The level is also readable
    /// directly as an int.
    /// </summary>
    int getGangTechLv(int techid);
    #endregion

    #region 帮派成员

    void addGangMember(ClientGangMemberInfo member);
    ClientGangMemberInfo getGangMember(int charid);
    void removeGangMember(int charid);
    List<ClientGangMemberInfo> getMemeberList();

    int getTotleVoteGold();
    /// <summary>
    /// The per-member percent is offered both as a string and as an int, looked up by character ID.
    /// </summary>
    string getPercentBy(int charid);
    int getPercentIntBy(int charid);


    void addMemeberAvatarList(List<ClientGangMemberAvatarInfos> list);
    ClientGangMemberAvatarInfos getMemberAvatarListBy(int charid);
    /// <summary>
    /// Takes an avatarType and returns a list of KeyValueVO entries.
    /// </summary>
    List<KeyValueVO> getTopAvatarMember(int avatarType);
    #endregion
    #endregion
}
