/*
 * Contract for client-side stores of mail and of several server-pushed feature states: mailbox,
 * grow fund, loop pay, pray, activities, online and login awards, read activity mails, rotates,
 * month cards, pay limits, GM activities and rush name lists. Each group takes server message or
 * info objects through add methods. Getters are keyed by int ids or types, with remove or clear
 * calls in some groups.
 */
using System.Collections.Generic;
using com.bridano.v2.mail;
using com.bridano.v2.gmactivity;
using com.bridano.v2.enm;
using com.bridano.v2.activity;
using com.bridano.v2.def;
using com.bridano.v2.Operating;
using com.bridano.v2.pay;

namespace CyviDor
{
    public interface IMailApplicationController : IApplicationController
    {
        //==== 玩家邮箱相关=========
        void addMailList(List<ClientMailInfo> list);
        /// <summary>
        /// Mails are looked up and removed by int mailid; addMailList takes a whole list, and
        /// removeAllMail takes no arguments.
        /// </summary>
        ClientMailInfo getMail(int mailid);
        void removeMail(int mailid);
        void removeAllMail();
        List<ClientMailInfo> getMailBoxList();
        int getAllMailBoxListCount();
        List<ClientMailInfo> getMailListBy(int mailType);
        bool isMailBoxMail(int mailid);
        bool judgeMailExpire();
        void addGrowFund(MessageGrowFundNotify msgt);
        MessageGrowFundNotify getGrowFund();
        void addLoopPay(MessageDayPayLoopAwardNotify msgt);
        int getLoopPayTotleDay();

        //==== 开服祈愿相关=========
        void addPray(MessageKaifuPrayInfoNoti msgt);
        /// <summary>
        /// Pray data arrives as a MessageKaifuPrayInfoNoti through addPray and is read back as two
        /// ints.
        /// </summary>
        int getPrayState();
        int getPrayRechargeID();

        //==== 活动面板相关=========
        void addActivity(ClientActivityInfo list);
        /// <summary>
        /// Looks up one ClientActivityInfo by int; getActivityDic returns them all in an int-keyed
        /// dictionary.
        /// </summary>
        ClientActivityInfo getActivity(int mailid);
        Dictionary<int, ClientActivityInfo> getActivityDic();
        ClientActivityInfo getAliveActivity();
        /// <summary>
        /// getAliveActivity takes no filter, while this one takes a kActivityType.
        /// </summary>
        ClientActivityInfo getAliveActivityBy(kActivityType type);
        void clearActivity();

        //==== 分享相关=========

        void addOnlineAward(MessageCreateOnlineAwardNotify msg);
        MessageCreateOnlineAwardNotify getOnlineAward();

        void addLoginAward(MessageCreateLoginAwardNotify msg);
        MessageCreateLoginAwardNotify getLoginAward();
        /// <summary>
        /// Login award state is read as an int per day.
        /// </summary>
        int getLoginStaate(int day);

        void addActReadMailID(ProtoKeyValue kv);
        /// <summary>
        /// Activity mail reads are added as ProtoKeyValue pairs and checked by mail type and param.
        /// </summary>
        bool isActMailRead(int mailType, int param);
        ClientMailInfo getActMailBy(int mailType, int param);

        //==== 跑酷 相关=========
        void addRotate(RotateInfo rotate);
        /// <summary>
        /// Rotates are looked up by int rotate id, and clearAllRotate drops them all.
        /// </summary>
        RotateInfo getRotate(int rotateid);
        void clearAllRotate();


        //==== 月卡 相关=========
        void addMonthCard(ClientMonthCardInfo card);
        ClientMonthCardInfo getMonthCard(int card);
        /// <summary>
        /// Returns an int daily state for one card id.
        /// </summary>
        int getTodayState(int cardid);


        //==== 充值限购 相关=========
        void addPayLimit(ClientPayLimitInfo info);
        /// <summary>
        /// Pay limits are added as ClientPayLimitInfo and read back as an int per pay id.
        /// </summary>
        int getPayLimit(int payid);


        //========GM活动=================
        void removeGMActivity(int id);
        void removeAllGMActivity();
        void addGMActivity(ActivityInfo info);
        ActivityInfo getGMActivity(int payid);
        /// <summary>
        /// Returns the GM activities for one int function type.
        /// </summary>
        List<ActivityInfo> getGMActBy(int funcType);

        /// <summary>
        /// Rush award lists are stored per rush type; getRushNameBy picks one entry by rush type
        /// and rush id.
        /// </summary>
        void addRushNameList(int rushTYpe, List<RushAwardInfo> infos);
        List<RushAwardInfo> getRushNameList(int rushTYpe);
        RushAwardInfo getRushNameBy(int rushType, int rushid);
    }
}
