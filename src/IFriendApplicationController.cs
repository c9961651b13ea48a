/*
 * Stores client-side social data. This includes friends and their online status, recent talks and
 * chat messages, new private-message markers, send and be-send records, flower rank, titles,
 * bottle and cargo data with logs, friend and invite logs, sign-in data and HongBao entries. Most
 * sections follow an add/get/remove pattern keyed by an int character ID. Cargo, invite and
 * HongBao entries are instead keyed by cargo ID, invite ID and bonus_id. A few add methods also
 * return data: addCargoLog returns a list of logs and addRobCargoLog returns one log.
 */
using System.Collections.Generic;
using UnityEngine;

using UIStatic;

using com.bridano.v2.social;
using com.bridano.v2.character;
using com.bridano.v2.daily;
using com.bridano.v2.chat;

public interface IFriendApplicationController : IApplicationController
{
    #region 好友
    /// <summary>
    /// 添加好友数据
    /// </summary>
    /// <param name="friendInfo">好友信息</param>
    void addFriend(ClientFriendInfo friendInfo);
    /// <summary>
    /// 根据角色id得到好友数据
    /// </summary>
    /// <param name="charid"></param>
    /// <returns></returns>
    ClientFriendInfo getFriend(int charid);
    /// <summary>
    /// 删除好友
    /// </summary>
    /// <param name="charID"></param>
    void removeFriend(int charID);

    /// <summary>
    /// 给好友赞
    /// </summary>
    /// <param name="charid"></param>
    void addZan(int charid, int type);

    /// <summary>
    /// Zan state is read per character and per type. removeAllZan clears one type, while clearZan
    /// below takes no type.
    /// </summary>
    bool getIsZan(int charid, int type);

    /// <summary>
    /// type赞 除0为点赞的重载 0为普通
    /// </summary>
    /// <param name="type"></param>
    void removeAllZan(int type);

    /// <summary>
    /// 逻辑下线
    /// </summary>
    void clearZan();
    /// <summary>
    /// 根据状态得到对应好友列表
    /// </summary>
    /// <param name="status"></param>
    /// <returns></returns>
    List<ClientFriendInfo> getFriendListBy(kTargetStatusType status);

    /// <summary>
    /// The friend count is an int, separate from the status-filtered list above.
    /// </summary>
    int getFriendCount();

    /// <summary>
    /// 添加在线状态
    /// </summary>
    /// <param name="onlineList"></param>
    void addOnlineList(List<int> onlineList);
    /// <summary>
    /// 此玩吼法在线
    /// </summary>
    /// <param name="charid"></param>
    /// <returns></returns>
    bool isCharOnLine(int charid);

    /// <summary>
    /// Recent talks are added one at a time, read as a list, or looked up by character ID through
    /// getTalkInfo.
    /// </summary>
    void addRecent(ClientRecentTalkInfo talkInfo);

    List<ClientRecentTalkInfo> getRecentTalkInfo();

    ClientRecentTalkInfo getTalkInfo(int charid);

    /// <summary>
    /// Per-character data comes back as a KeyValueVO.
    /// </summary>
    KeyValueVO getPersonData(int charid);

    /// <summary>
    /// Chat messages are added one by one and read back as a list for each character ID.
    /// </summary>
    void addChatMsg(MessageChat msg);

    List<MessageChat> getChatMsg(int charid);

    #endregion
    #region 私聊数据
    //添加最新信息标记
    void addNoticeOneNewPrivateChatMsg(int charid);

    //从最新信息里删除此人
    void clearNoticeOneNewPrivateChatMsg(int charid);

    //查询此玩家是否是最新的
    bool charHasNewPrivateChatMsg(int charid);

    //查询是否有新的消息
    bool hasNewMsg();

    #endregion
    #region 表白记录
    /// <summary>
    /// The send list holds character IDs, which isCharBeSend checks. The record lists hold
    /// ClientBeDedicatedInfo entries. Each comes in a bulk add and a single add.
    /// </summary>
    void addMySendList(List<int> charlist);
    void addOneSendList(int charid);
    bool isCharBeSend(int charid);
    void addMySendRecordList(List<ClientBeDedicatedInfo> list);
    List<ClientBeDedicatedInfo> getMySendRecordList();
    void addMyBeSendList(List<ClientBeDedicatedInfo> beSendList);
    void addOneBeSend(ClientBeDedicatedInfo beSendInfo);
    List<ClientBeDedicatedInfo> getBeSendList();
    #endregion

    #region 花榜
    /// <summary>
    /// 添加本服排行
    /// </summary>
    /// <param name="rankList"></param>
    void addFlowerRankList(List<ClientFlowerRank> rankList,int myRank);
    /// <summary>
    /// 获得本服排行
    /// </summary>
    /// <returns></returns>
    List<ClientFlowerRank> getFlowerRankList();
    /// <summary>
    /// 根据ID获得用户信息
    /// </summary>
    /// <param name="charid"></param>
    /// <returns></returns>
    ClientFlowerRank getFlowerRankData(int charid);
    /// <summary>
    /// 获得我的排名
    /// </summary>
    /// <returns></returns>
    int getMyRank();
    #endregion

    #region 称号
    /// <summary>
    /// 称号列表
    /// </summary>
    /// <param name="beSendLis"></param>
    void addTitleList(List<int> beSendLis);
    /// <summary>
    /// addOneTitle adds to the list set by addTitleList. getNewstGetTitle returns one int apart
    /// from the full list.
    /// </summary>
    void addOneTitle(int title);
    List<int> getTitleList();
    int getNewstGetTitle();
    bool hasTitle(int titleID);

    #endregion
    #region 瓶子数据
    //添加调唯一的瓶子数据
    void addBottleInfo(MessageBottleInfoNoti info);
    //获得瓶子数据
    MessageBottleInfoNoti getBottleInfo();
    //添加瓶子打开结果
    void addBottleAwardInfo(MessageOpenBottleNoti info);
    //获得瓶子数据
    MessageOpenBottleNoti getBottleAwardInfo();
    #endregion
    #region 漂流瓶数据
    /// <summary>
    /// Cargo can be looked up by character ID or by cargo ID. getCargoList below returns a
    /// dictionary keyed by int.
    /// </summary>
    void addCargoInfo(ClientCargoInfo cargo);
    void removeCargoInfo(ClientCargoInfo cargo);
    void removeAllCargo();
    ClientCargoInfo getCargoInfo(int charid);
    ClientCargoInfo getCargoInfoByCargo(int cargoid);
    /// <summary>
    /// 漂流瓶列表
    /// </summary>
    /// <returns></returns>
    Dictionary<int, ClientCargoInfo> getCargoList();

    //圆梦logLIst是实时的。返回最新的logs;
    List<CarlogInfo> addCargoLog(ClientCargoLog myCargoInfoLog);
    //劫持时添加新的log并返回新的log
    CarlogInfo addRobCargoLog(ClientRobLog myRobCargoInfoLog);
    /// <summary>
    /// The cargo log is cleared as a whole and read back as a sorted list.
    /// </summary>
    void clearAllCargoLog();
    List<CarlogInfo> getCargoLogListSorted();

    /// <summary>
    /// Ship types are stored as AttrKeyValue pairs, and getShipTypeValue reads one int by its key.
    /// </summary>
    void addShipTypeList(List<AttrKeyValue> typeList);
    List<AttrKeyValue> getShipTypeList();
    int getShipTypeValue(int key);


    #region 漂流瓶申请数据
    /// <summary>
    /// Apply info is added one at a time, looked up by character ID, and removed only as a whole.
    /// </summary>
    void addCargoApplyInfo(ClientCargoApplyInfo cargo);
    void removeAllCargoApply();
    ClientCargoApplyInfo getCargoApplyInfo(int charid);
    List<ClientCargoApplyInfo> getCargoApplyList();
    #endregion
    #endregion
    #region 友申请相关
    /// <summary>
    /// A separate bool from addNewFriendLog is what hasNewFriendLog reads. sortfriLog takes no
    /// argument, so the ordering rule belongs to the implementation.
    /// </summary>
    void addFriendLog(ClientSocialLog cargo);
    void removeFriendLogAll();
    List<ClientSocialLog> getFriendLogList();
    void addNewFriendLog(bool isNew);
    bool hasNewFriendLog();
    void sortfriLog();

    /// <summary>
    /// Invite logs are keyed by invite ID for lookup and single removal. getNewInviteLogCount
    /// returns an int count.
    /// </summary>
    void addInivteLog(ClientInviteLog cargo);
    ClientInviteLog getInviteLog(int inviteid);
    void removeInviteLogAll();
    List<ClientInviteLog> getInviteLogList();
    void removeInviteLog(int inviteid);
    int getNewInviteLogCount();
    void sortInviteLog();

    #endregion 

    #region  签到
    /// <summary>
    /// Sign-in data is stored as one notification message. The day queries below return ints or a
    /// bool for each day.
    /// </summary>
    void addSignInfo(MessageSignInDataNoti msg);

    MessageSignInDataNoti getSignInfo();
    //是否签到当前天数
    bool isDaySign(int day);

    int getCurDay();

    int getResignDay();
    #endregion

    #region 自己和好友分类的红包
    /// <summary>
    /// HongBao entries are keyed by bonus_id for removal and lookup, or cleared all at once.
    /// </summary>
    void addHongBao(MessageVIPBonusInfoNoti msg);
    void removeHongBao(int bonus_id);
    void removeAllHongBao();
    List<MessageVIPBonusInfoNoti> getHongBaoList();
    MessageVIPBonusInfoNoti getHongBaoBy(int bonus_id);
    #endregion
}
