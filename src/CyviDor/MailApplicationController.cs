/*
 * Holds the client-side state for mail, timed activities, GM activities, rush rankings, prayer,
 * online, login, loop-pay and grow-fund rewards, month cards, rotates and pay limits. Callers push
 * data in through add methods and read it back through get or state methods. doInitialize builds
 * every collection and two stopped timers, and must run before any other member, since those
 * fields start out null; doResetController just runs it again. m_timer drives onTimeCount over
 * m_actDic and m_actList, and m_actTimer drives onActivityTimeCount over m_activityDic.
 * judgeHasTimeItem and judegeActTimer start or stop those timers after each change. Incoming mail
 * is copied through formatMailInfo, which fills empty system-mail fields from config, and is then
 * stored by mail id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Lookups by id return null or 0 for a missing id instead of throwing, except getRushNameList,
    /// which indexes its dictionary directly.
    /// </summary>
    public class MailApplicationController : IApplicationController, IMailApplicationController
    {
        //心有信箱
        private Dictionary<int, com.bridano.v2.mail.ClientMailInfo> m_mailDic;

        //临时列表
        private List<com.bridano.v2.mail.ClientMailInfo> m_tempList;

        //活动信息
        Dictionary<int, com.bridano.v2.activity.ClientActivityInfo> m_actDic;

        /// <summary>
        /// Activity ids in insertion order; the timer walks this list rather than the dictionary,
        /// and ids no longer present in m_actDic are pruned from it lazily by onTimeCount and
        /// judgeHasTimeItem.
        /// </summary>
        List<int> m_actList;

        //活动定时器
        protected STTimer m_timer;

		//祈福消息
		private com.bridano.v2.mail.MessageKaifuPrayInfoNoti m_prayMsg;
		//在线奖励
		private com.bridano.v2.Operating.MessageCreateOnlineAwardNotify m_onlineMsg;
		//七日奖励
		private com.bridano.v2.Operating.MessageCreateLoginAwardNotify m_loginMsg;
		//连续充值
		private com.bridano.v2.Operating.MessageDayPayLoopAwardNotify m_loopMsg;
        //已经被奖励的mailid
        List<com.bridano.v2.def.ProtoKeyValue> m_readActList;

        //转盘信息
        Dictionary<int, com.bridano.v2.gmactivity.RotateInfo> m_rotateDic;

        //充值次数信息
        Dictionary<int, com.bridano.v2.gmactivity.ClientMonthCardInfo> m_cardDic;

        //支付限制信息
        Dictionary<int, com.bridano.v2.pay.ClientPayLimitInfo> m_payLimit;

        /// <summary>
        /// Created with a 1.0 interval and onActivityTimeCount as callback; judegeActTimer starts
        /// it only while some GM activity has lefttime above zero.
        /// </summary>
        protected STTimer m_actTimer;

        /// <summary>
        /// GM activities keyed by actid; entries are dropped by onActivityTimeCount once their
        /// lefttime reaches zero.
        /// </summary>
        Dictionary<int, com.bridano.v2.gmactivity.ActivityInfo> m_activityDic;

        /// <summary>
        /// One list per rank type from KaiFuConfigData.LEVEL_RANK to MOLI_RANK inclusive;
        /// addRushNameList ignores types outside that range.
        /// </summary>
        Dictionary<int, List<com.bridano.v2.gmactivity.RushAwardInfo>> m_rushDic;

        /// <summary>
        /// is_buy is overwritten by each notify while draw_level only grows, until the next
        /// doInitialize.
        /// </summary>
        com.bridano.v2.Operating.MessageGrowFundNotify m_fundMsg;

        /// <summary>
        /// Cycle length read from the loop-pay config on the first successful getLoopPayTotleDay
        /// call.
        /// </summary>
        private  int m_loopDay;

        /// <summary>
        /// Stays null until getLoopPayTotleDay finds the RE_LOOP recharge config; null is also the
        /// sign that the loop config still has to be loaded.
        /// </summary>
        ReChargeActConfigData m_conigAct;

        LoopPayConfigData m_loopConfig;

        /// <summary>
        /// Loaded by initPrayConfig together with m_conConfig; its first param is the id of the
        /// consume config.
        /// </summary>
        ReChargeActConfigData m_payConfig;

        /// <summary>
        /// initPrayConfig reloads both pray configs on every call while this is still null.
        /// </summary>
        ConsumePayActConfigData m_conConfig;

        /// <summary>
        /// Reused result list for getGMActBy, cleared at each call.
        /// </summary>
        List<com.bridano.v2.gmactivity.ActivityInfo> m_actFunList;

        /// <summary>
        /// Scratch list for ids expiring in one activity tick, created on first use.
        /// </summary>
        List<int> m_needRMList;
        /// <summary>
        /// Scratch list for expired mail ids in judgeMailExpire, created on first use.
        /// </summary>
        List<int> m_needDelList;

        /// <summary>
        /// Leaves every field null; the object cannot be used until doInitialize has run.
        /// </summary>
        public MailApplicationController()
        {

        }

        /// <summary>
        /// Always returns true; calling it again swaps each collection for a new empty one and
        /// builds new timers.
        /// </summary>
        public bool doInitialize()
        {
            m_rushDic = new Dictionary<int, List<com.bridano.v2.gmactivity.RushAwardInfo>>();
            // Assumes the rank type constants are consecutive integers, since a list is made for
            // each value in between.
            for (int i = KaiFuConfigData.LEVEL_RANK; i <= KaiFuConfigData.MOLI_RANK; i++)
            {
                List<com.bridano.v2.gmactivity.RushAwardInfo> rankList = new List<com.bridano.v2.gmactivity.RushAwardInfo>();
                m_rushDic[i] = rankList;
            }
            m_prayMsg = new com.bridano.v2.mail.MessageKaifuPrayInfoNoti();
			// With both indices at -1, getPrayState returns PRAY_HAS, because pray_index fails the
			// range check until addPray supplies real values.
			m_prayMsg.pay_index = -1;
			m_prayMsg.pray_index = -1;
			m_onlineMsg = new com.bridano.v2.Operating.MessageCreateOnlineAwardNotify();
			m_loginMsg = new com.bridano.v2.Operating.MessageCreateLoginAwardNotify();
            m_loopMsg = new com.bridano.v2.Operating.MessageDayPayLoopAwardNotify();
            m_loopMsg.totle_day = 0;
            m_fundMsg = new com.bridano.v2.Operating.MessageGrowFundNotify();
            m_fundMsg.is_buy = 0;
			m_tempList = new List<com.bridano.v2.mail.ClientMailInfo>();
            m_mailDic = new Dictionary<int, com.bridano.v2.mail.ClientMailInfo>();

            m_rotateDic = new Dictionary<int, com.bridano.v2.gmactivity.RotateInfo>();
            m_cardDic = new Dictionary<int, com.bridano.v2.gmactivity.ClientMonthCardInfo>();
            m_actDic = new Dictionary<int, com.bridano.v2.activity.ClientActivityInfo>();
            m_actList = new List<int>();
            m_activityDic = new Dictionary<int, com.bridano.v2.gmactivity.ActivityInfo>();
            // Stopped right after creation, so it only runs once judegeActTimer finds an activity
            // with time left.
            m_actTimer = new STTimer(1.0f,onActivityTimeCount);
            m_actTimer.Stop();
            m_payLimit = new Dictionary<int, com.bridano.v2.pay.ClientPayLimitInfo>();
			// Stopped at once as well; judgeHasTimeItem starts it when an activity has countdown
			// or remaintime above zero.
			m_timer = new STTimer(1.0f,onTimeCount);
			m_timer.Stop();
            m_readActList = new List<com.bridano.v2.def.ProtoKeyValue>();
			return true;
        }
        /// <summary>
        /// is_buy is replaced, but draw_level entries are appended without checking for repeats, so
        /// the same level sent twice appears twice.
        /// </summary>
        public void addGrowFund(com.bridano.v2.Operating.MessageGrowFundNotify msgt)
        {
            m_fundMsg.is_buy = msgt.is_buy;
            // An empty draw_level leaves the levels gathered so far untouched.
            if (msgt.draw_level.Count > 0)
            {
                m_fundMsg.draw_level.AddRange(msgt.draw_level);
            }
        }
        /// <summary>
        /// Returns the stored object itself, so callers see later addGrowFund changes.
        /// </summary>
        public com.bridano.v2.Operating.MessageGrowFundNotify getGrowFund()
        {
            return m_fundMsg;
        }
        /// <summary>
        /// Builds fresh collections and timers; lazily loaded caches such as m_conigAct, m_loopDay,
        /// m_payConfig and m_conConfig keep the values they already hold.
        /// </summary>
        public void doResetController()
        {
            doInitialize();
        }

        /// <summary>
        /// Stores the raw total; getLoopPayTotleDay folds it into the current cycle when it is
        /// read.
        /// </summary>
        public void addLoopPay(com.bridano.v2.Operating.MessageDayPayLoopAwardNotify msgt)
        {
            m_loopMsg.totle_day = msgt.totle_day;
        }

        /// <summary>
        /// Maps the total paid days into a cycle of m_loopDay days. With a loop of 7: 10 gives 3,
        /// 14 gives 7, and 5 or 7 come back unchanged. The folded value is written back into
        /// m_loopMsg, so the stored total is reduced after the first read.
        /// </summary>
        public int getLoopPayTotleDay()
        {
            if (m_conigAct == null)
            {
                // Loaded once; if the RE_LOOP recharge config is missing the method returns 0 and
                // tries again on the next call.
                m_conigAct = CDMC.instance.getData(ConfigDataType.RECHARGE_ACT, ReChargeActConfigData.RE_LOOP) as ReChargeActConfigData;
                if (m_conigAct == null)
                {
                    return 0;
                }
                // The first param of the recharge config is the id of the loop-pay config, and its
                // loop day sets the cycle length.
                m_loopConfig = CDMC.instance.getData(ConfigDataType.LOOP_PAY, m_conigAct.getFirstParam()) as LoopPayConfigData;
                m_loopDay = m_loopConfig.getLoopDay();
            }

            // Only totals above the cycle length are changed; a remainder of zero means the last
            // day of a full cycle, so it becomes m_loopDay instead of 0.
            if (m_loopMsg.totle_day > m_loopDay && m_loopMsg.totle_day % m_loopDay != 0)
            {
                m_loopMsg.totle_day = m_loopMsg.totle_day % m_loopDay;
            }
            else if (m_loopMsg.totle_day > m_loopDay && m_loopMsg.totle_day % m_loopDay == 0)
            {
                m_loopMsg.totle_day = m_loopDay;
            }
            return m_loopMsg.totle_day;
        }

        /// <summary>
        /// Copies only the two indices; the notify object itself is not kept.
        /// </summary>
        public void addPray(com.bridano.v2.mail.MessageKaifuPrayInfoNoti msg)
        {
            m_prayMsg.pray_index = msg.pray_index;
            m_prayMsg.pay_index = msg.pay_index;
        }

        /// <summary>
        /// Loads the RE_PRAY recharge config and the consume config named by its first param. The
        /// null test is on m_conConfig, so a found recharge config with a missing consume config is
        /// fetched again on each call.
        /// </summary>
        void initPrayConfig()
        {
            if (m_conConfig == null)
            {
                m_payConfig = CDMC.instance.getData(ConfigDataType.RECHARGE_ACT, ReChargeActConfigData.RE_PRAY) as ReChargeActConfigData;
                if (m_payConfig == null)
                {
                    return;
                }
                m_conConfig = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, m_payConfig.getFirstParam()) as ConsumePayActConfigData;
            }
        }

        /// <summary>
        /// Compares pay_index with pray_index. For example, with pray_index 2, a pay_index of 3
        /// gives PRAY_STATE_CAN_PRAY, a pay_index of 2 gives PRAY_STATE_CHARGE, and a pay_index of
        /// 1 gives PRAY_HAS. Missing config or an out-of-range pray_index also gives PRAY_HAS.
        /// </summary>
        public int getPrayState()
        {
            initPrayConfig();
            if (m_payConfig == null || m_conConfig == null)
            {
                return (int)com.bridano.v2.def.kTempConst.PRAY_HAS; ;
            }
            // The length of the consume config's param2 list bounds the valid pray indices.
            List<int> param2Array = m_conConfig.getParam2List();
            if (m_prayMsg.pray_index < 0 || m_prayMsg.pray_index >= param2Array.Count)
            {
                return (int)com.bridano.v2.def.kTempConst.PRAY_HAS; ;
            }
            if (m_prayMsg.pay_index > m_prayMsg.pray_index)
            {
                return (int)com.bridano.v2.def.kTempConst.PRAY_STATE_CAN_PRAY;
            }
            else if (m_prayMsg.pay_index == m_prayMsg.pray_index)
            {
                return (int)com.bridano.v2.def.kTempConst.PRAY_STATE_CHARGE;
            }
            return (int)com.bridano.v2.def.kTempConst.PRAY_HAS; ;
        }

        /// <summary>
        /// Picks the param2 entry at pay_index in the CHARGE state and at pray_index otherwise. For
        /// example, with param2 [101, 102, 103], pray_index 1 and pay_index 2, the state is
        /// CAN_PRAY and 102 is returned. Missing config or an index out of range gives 0.
        /// </summary>
        public int getPrayRechargeID()
        {
            initPrayConfig();
            if (m_payConfig == null || m_conConfig == null)
            {
                return 0;
            }
            int state = getPrayState();
            List<int> param2Array = m_conConfig.getParam2List();

            if (state == (int)com.bridano.v2.def.kTempConst.PRAY_STATE_CHARGE)
            {
                if (m_prayMsg.pay_index < 0 || m_prayMsg.pay_index >= param2Array.Count)
                {
                    return 0;
                }
                return param2Array[m_prayMsg.pay_index];
            }
            else
            {
                if (m_prayMsg.pray_index < 0 || m_prayMsg.pray_index >= param2Array.Count)
                {
                    return 0;
                }
                return param2Array[m_prayMsg.pray_index];
            }
        }

        /// <summary>
        /// Starts m_actTimer when any GM activity still has lefttime above zero and stops it when
        /// none does; it is a no-op when the timer already matches.
        /// </summary>
        void judegeActTimer()
        {
            bool hasTime = false;
            foreach (var tnode in m_activityDic.Values)
            {
                if (tnode.lefttime > 0)
                {
                    hasTime = true;
                    break;
                }
            }
            if (hasTime && !m_actTimer.isStart())
            {
                m_actTimer.Start();
            }
            else if (!hasTime && m_actTimer.isStart())
            {
                m_actTimer.Stop();
            }
        }

        /// <summary>
        /// Ids not present are ignored without touching the timer.
        /// </summary>
        public void removeGMActivity(int id)
        {
            if (m_activityDic.ContainsKey(id))
            {
                m_activityDic.Remove(id);
                judegeActTimer();
            }
        }

        /// <summary>
        /// Clears everything at once, so no timer check is needed; the timer is stopped directly.
        /// </summary>
        public void removeAllGMActivity()
        {
            m_activityDic.Clear();
            if (m_actTimer.isStart())
            {
                m_actTimer.Stop();
            }
        }

        /// <summary>
        /// 添加开服冲榜
        /// </summary>
        /// <param name="infos"></param>
        public void addRushNameList(int rushTYpe, List<com.bridano.v2.gmactivity.RushAwardInfo> infos)
        {
            // Rank types outside the range built in doInitialize are dropped.
            if (!m_rushDic.ContainsKey(rushTYpe))
            {
                return;
            }
            List<com.bridano.v2.gmactivity.RushAwardInfo> rankList = m_rushDic[rushTYpe];
            // Refills the existing list in place, so a list handed out earlier by getRushNameList
            // shows the new ranking.
            rankList.Clear();
            rankList.AddRange(infos);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a rank type outside the built range.
        /// </summary>
        public List<com.bridano.v2.gmactivity.RushAwardInfo> getRushNameList(int rushTYpe)
        {
            return m_rushDic[rushTYpe];
        }

        /// <summary>
        /// Linear scan returning the first entry with a matching rushid, or null.
        /// </summary>
        public com.bridano.v2.gmactivity.RushAwardInfo getRushNameBy(int rushType, int rushid)
        {
            List<com.bridano.v2.gmactivity.RushAwardInfo> rankList = getRushNameList(rushType);
            foreach (var tnode in rankList)
            {
                if (tnode.rushid == rushid)
                {
                    return tnode;
                }
            }
            return null;
        }

        /// <summary>
        /// A repeated actid replaces the stored entry, and the timer is re-evaluated because the
        /// new lefttime may differ.
        /// </summary>
        public void addGMActivity(com.bridano.v2.gmactivity.ActivityInfo info)
        {
            m_activityDic[info.actid] = info;
            judegeActTimer();
        }

        public com.bridano.v2.gmactivity.ActivityInfo getGMActivity(int payid)
        {
            if (m_activityDic.ContainsKey(payid))
            {
                return m_activityDic[payid];
            }
            return null;
        }

        /// <summary>
        /// Keeps GM activities whose CONSUME_ACT config, looked up by actid, has the given fun
        /// type; activities without such a config are skipped. The returned list is reused and
        /// refilled by the next call.
        /// </summary>
        public List<com.bridano.v2.gmactivity.ActivityInfo> getGMActBy(int funcType)
        {
            if (m_actFunList == null)
            {
                m_actFunList = new List<com.bridano.v2.gmactivity.ActivityInfo>();
            }
            m_actFunList.Clear();
            foreach (var tnode in m_activityDic.Values)
            {
                ConsumePayActConfigData payAct = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, tnode.actid) as ConsumePayActConfigData;
                if (payAct == null)
                {
                    continue;
                }
                if (payAct.getFunType() != funcType)
                {
                    continue;
                }
                m_actFunList.Add(tnode);
            }
            return m_actFunList;
        }

        /// <summary>
        /// Overwrites by pay_id, so the latest info for a pay id wins.
        /// </summary>
        public void addPayLimit(com.bridano.v2.pay.ClientPayLimitInfo info)
        {
            m_payLimit[info.pay_id] = info;
        }

        /// <summary>
        /// Returns the recorded buy count, or 0 when no limit info exists for the id.
        /// </summary>
        public int getPayLimit(int payid)
        {
            if (m_payLimit.ContainsKey(payid))
            {
                return m_payLimit[payid].buy_count;
            }
            return 0;
        }

        /// <summary>
        /// Overwrites by card_id.
        /// </summary>
        public void addMonthCard(com.bridano.v2.gmactivity.ClientMonthCardInfo card)
        {
            m_cardDic[card.card_id] = card;
        }

        public com.bridano.v2.gmactivity.ClientMonthCardInfo getMonthCard(int card)
        {
            if (m_cardDic.ContainsKey(card))
            {
                return m_cardDic[card];
            }
            return null;

        }

        /// <summary>
        /// A missing card gives NO_GET; today_accepted equal to MONTH_ACCEPTTED gives HAS_GET;
        /// MONTH_NOT_ACCEPTED with left_days above zero gives CAN_GET; anything else, such as a
        /// card with 0 days left, gives NO_GET.
        /// </summary>
        public int getTodayState(int cardid)
        {
            com.bridano.v2.gmactivity.ClientMonthCardInfo card = getMonthCard(cardid);
            if (card == null)
            {
                return (int)com.bridano.v2.def.kTempConst.MONTH_CARD_NO_GET;
            }
            if (card.today_accepted == (int)com.bridano.v2.def.kTempConst.MONTH_ACCEPTTED)
            {
                return (int)com.bridano.v2.def.kTempConst.MONTH_CARD_HAS_GET;
            }
            else if (card.today_accepted == (int)com.bridano.v2.def.kTempConst.MONTH_NOT_ACCEPTED && card.left_days > 0)
            {
                return (int)com.bridano.v2.def.kTempConst.MONTH_CARD_CAN_GET;
            }
            return (int)com.bridano.v2.def.kTempConst.MONTH_CARD_NO_GET;

        }

        /// <summary>
        /// Overwrites by rotate_id.
        /// </summary>
        public void addRotate(com.bridano.v2.gmactivity.RotateInfo rotate)
        {
            m_rotateDic[rotate.rotate_id] = rotate;
        }

        public com.bridano.v2.gmactivity.RotateInfo getRotate(int rotateid)
        {
            if (m_rotateDic.ContainsKey(rotateid))
            {
                return m_rotateDic[rotateid];
            }
            return null;
        }
        /// <summary>
        /// Clears only the rotates; other collections are untouched.
        /// </summary>
        public void clearAllRotate()
        {
            m_rotateDic.Clear();
        }

        /// <summary>
        /// Appended without checking for an equal pair already present.
        /// </summary>
        public void addActReadMailID(com.bridano.v2.def.ProtoKeyValue kv)
        {
            m_readActList.Add(kv);
        }

        /// <summary>
        /// Linear scan; a pair matches when key equals mailType and value equals param.
        /// </summary>
        public bool isActMailRead(int mailType, int param)
        {
            foreach (var tnode in m_readActList)
            {
                if (mailType == tnode.key && param == tnode.value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first stored mail whose mailtype and param1 both match, in dictionary
        /// enumeration order, or null.
        /// </summary>
        public com.bridano.v2.mail.ClientMailInfo getActMailBy(int mailType, int param)
        {
            foreach (var tnode in m_mailDic.Values)
            {
                if (tnode.mailtype == mailType && tnode.param1 == param)
                {
                    return tnode;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the three award fields and also mirrors draw_time into the player's
        /// CDID_ONLINEADD cooldown. A cooldown entry is created when none exists, and addCDInfo is
        /// called in both cases.
        /// </summary>
        public void addOnlineAward(com.bridano.v2.Operating.MessageCreateOnlineAwardNotify msg)
        {
            m_onlineMsg.current_day = msg.current_day;
            m_onlineMsg.draw_count = msg.draw_count;
            m_onlineMsg.draw_time = msg.draw_time;
            com.bridano.v2.character.ClientCDInfo node = AppCC.instance.myPlayerController.getCDInfo((int)com.bridano.v2.poloEnum.kCDTypeEnum.CDID_ONLINEADD);
            if (node == null)
            {
                node = new com.bridano.v2.character.ClientCDInfo();
                node.cdtype = (int)com.bridano.v2.poloEnum.kCDTypeEnum.CDID_ONLINEADD;
            }
            node.lefttime = msg.draw_time;
            AppCC.instance.myPlayerController.addCDInfo(node);
        }

        public com.bridano.v2.Operating.MessageCreateOnlineAwardNotify getOnlineAward()
        {
            return m_onlineMsg;
        }

        public void addLoginAward(com.bridano.v2.Operating.MessageCreateLoginAwardNotify msg)
        {
            m_loginMsg.current_day = msg.current_day;
            // Replaces the drawn-day list rather than appending to it.
            m_loginMsg.draw_cout.Clear();
            m_loginMsg.draw_cout.AddRange(msg.draw_cout);
        }

        /// <summary>
        ///  0 未达成
        ///  1未领取
        ///  2已领取
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public int getLoginStaate(int day)
        {
            // Example with current_day 3: day 2 not yet drawn gives UNAWARD, day 2 drawn gives
            // HAS, and day 5 gives NO. A day found in draw_cout gives HAS even when it lies beyond
            // current_day.
            int cday = m_loginMsg.current_day;
            if (cday >= day && !m_loginMsg.draw_cout.Contains(day))
            {
                return (int)com.bridano.v2.def.kTempConst.ON_LOGIN_STATE_UNAWARD;
            }
            if (m_loginMsg.draw_cout.Contains(day))
            {
                return (int)com.bridano.v2.def.kTempConst.ON_LOGIN_STATE_HAS;
            }
            return (int)com.bridano.v2.def.kTempConst.ON_LOGIN_STATE_NO;
        }

        public com.bridano.v2.Operating.MessageCreateLoginAwardNotify getLoginAward()
        {
            return m_loginMsg;
        }
        //活动信息start
        //----------------
        public void clearActivity()
        {
            // Emptying both collections makes judgeHasTimeItem find no time left, which stops
            // m_timer if it is running.
            m_actDic.Clear();
            m_actList.Clear();
            judgeHasTimeItem();
        }

        /// <summary>
        /// A new id is inserted. For an existing id the stored object is updated in place, so
        /// references to it held elsewhere stay valid. state is always copied, countdown and
        /// remaintime only when marked specified, and vawards only when the new list is non-empty.
        /// </summary>
        public void addActivity(com.bridano.v2.activity.ClientActivityInfo info)
        {
            com.bridano.v2.activity.ClientActivityInfo existInfo = getActivity(info.activityid);
            if (existInfo == null)
            {
                m_actDic[info.activityid] = info;
                if (!m_actList.Contains(info.activityid))
                {
                    m_actList.Add(info.activityid);
                }
            }
            else
            {
                //update
                existInfo.state = info.state;
                if (info.countdownSpecified)
                {
                    existInfo.countdown = info.countdown;
                }
                if (info.remaintimeSpecified)
                {
                    existInfo.remaintime = info.remaintime;
                }
                if (info.vawards.Count > 0)
                {
                    existInfo.vawards.Clear();
                    existInfo.vawards.AddRange(info.vawards);
                }
            }
            // Re-evaluated after both insert and update, since either can add or remove remaining
            // time.
            judgeHasTimeItem();
        }

        /// <summary>
        /// 活动的定时器
        /// </summary>
        protected void onActivityTimeCount()
        {
            // Each tick decrements every positive lefttime by one and raises ACT_COUNT_DOWN.
            // Activities that reach zero raise ACT_COUNT_END and are removed after the loop,
            // because removing from m_activityDic while enumerating its Values would throw. For
            // example, lefttime 1 becomes 0, raises both notifications, is removed, and ACT_NOTI
            // is sent.
            if (m_needRMList == null)
            {
                m_needRMList = new List<int>();
            }
            m_needRMList.Clear();
            bool hasTimeItem = false;
            foreach (var tnode in m_activityDic.Values)
			{
                if (tnode.lefttime > 0)
                {
                    hasTimeItem = true;
                    tnode.lefttime--;
                    ApplicationFacade.getInstance().SendNotification("ACT_COUNT_DOWN", tnode.actid);
                    if (tnode.lefttime <= 0)
                    {
                        m_needRMList.Add(tnode.actid);
                        ApplicationFacade.getInstance().SendNotification("ACT_COUNT_END", tnode.actid);
                    }
                }
            }

            // Each removal also runs judegeActTimer, which can stop the timer once no activity has
            // time left.
            foreach (var tnode in m_needRMList)
            {
                removeGMActivity(tnode);
            }

            if (m_needRMList.Count > 0)
            {
                ApplicationFacade.getInstance().SendNotification("ACT_NOTI");
            }
            m_needRMList.Clear();

            // hasTimeItem reflects time left at the start of this tick, so a tick in which the
            // last activity expires leaves stopping to the removals above.
            if (!hasTimeItem)
            {
                m_actTimer.Stop();
            }
        }

        /// <summary>
        /// 一秒的定时器
        /// </summary>
        protected void onTimeCount()
        {
            // Walks m_actList backwards, pruning ids missing from m_actDic. countdown is checked
            // before remaintime, so an activity with both above zero only has its countdown
            // decremented on a tick.
            bool hasTimeItem = false;
            var info = default(com.bridano.v2.activity.ClientActivityInfo);

            var activityId = default(int);

			int total = m_actList.Count;
			// Walking from the end keeps RemoveAt from shifting entries that have not been visited
			// yet.
			for (int i = total - 1;i >= 0; i--) 
			{
				if(!m_actDic.ContainsKey(m_actList[i]))
				{
					m_actList.RemoveAt(i);
					continue;
				}
                info = m_actDic[m_actList[i]];
                if (info.countdownSpecified && info.countdown > 0)
                {
                    hasTimeItem = true;
                    // For activities in state 4, the ready notice is looked up by the seconds left
                    // before decrementing; when the config is missing, that activity's countdown
                    // is not decremented on this tick.
                    if (info.state == 4)
                    {
                        ActivityConfigData activityData = CDMC.instance.getData(ConfigDataType.ACTIVITY, info.activityid) as ActivityConfigData;
                        if (activityData == null)
                        {
                            continue;
                        }
                        var readyNoticeNode = activityData.getReadyNoticeBySecs(info.countdown);
                        if (readyNoticeNode != null)
                        {
                            // The notice text from the config node is used both as the centre
                            // notice and as its chat line.
                            CenterNoticeVO vo = CenterNoticeVO.getVO(com.bridano.v2.chat.kClientMsgType.MSG_TYPE_SYSTEM, null);
                            vo.content = readyNoticeNode.m_param;
                            vo.contentChat = readyNoticeNode.m_param;
                            ApplicationFacade.instance.SendNotification("ADD_NOTICE_SHOW", vo);
                        }
                    }
                    // For example, countdown 1 becomes 0 here, raising ACTIVITY_PREPER_COUNT_DOWN
                    // and then ACTIVITY_PREPER_COUNT_DOWN_END.
                    info.countdown--;
                    activityId = info.activityid;
                    ApplicationFacade.getInstance().SendNotification("ACTIVITY_PREPER_COUNT_DOWN", activityId);
                    if (info.countdown <= 0)
                    {
                        ApplicationFacade.getInstance().SendNotification("ACTIVITY_PREPER_COUNT_DOWN_END", activityId);
                        continue;
                    }
                }
                else if (info.remaintimeSpecified && info.remaintime > 0)
                {
                    hasTimeItem = true;
                    // Same pattern as the countdown branch, for the running phase: remaintime 1
                    // becomes 0 and both RUN notifications are raised.
                    info.remaintime--;
                    activityId = info.activityid;
                    ApplicationFacade.getInstance().SendNotification("ACTIVITY_RUN_COUNT_DOWN", activityId);
                    if (info.remaintime <= 0)
                    {
                        ApplicationFacade.getInstance().SendNotification("ACTIVITY_RUN_COUNT_DOWN_END", activityId);
                        continue;
                    }
                }
            }
			// The timer stops only after a tick in which no activity had time at its start.
			if(!hasTimeItem)
			{
				m_timer.Stop();
			}
        }

        /// <summary>
        /// Stops at the first activity with countdown or remaintime above zero, so stale ids are
        /// pruned only among the entries visited before that point.
        /// </summary>
        void judgeHasTimeItem()
        {
            bool hasTimeItem = false;
            var info = default(com.bridano.v2.activity.ClientActivityInfo);
            int val = m_actList.Count;
            for (int i = val - 1; i >= 0; i--)
            {
                if (!m_actDic.ContainsKey(m_actList[i]))
                {
                    m_actList.RemoveAt(i);
                    continue;
                }
                var actid = m_actList[i];
                info = m_actDic[actid];
                if (info.countdownSpecified && info.countdown > 0)
                {
                    hasTimeItem = true;
                    break;
                }
                if (info.remaintimeSpecified && info.remaintime > 0)
                {
                    hasTimeItem = true;
                    break;
                }
            }
            if (hasTimeItem && !m_timer.isStart())
            {
                m_timer.Start();
            }
            else if (!hasTimeItem && m_timer.isStart())
            {
                m_timer.Stop();
            }
        }

        /// <summary>
        /// Returns the stored object, or null for an unknown id.
        /// </summary>
        public com.bridano.v2.activity.ClientActivityInfo getActivity(int activeid)
        {
            if (m_actDic.ContainsKey(activeid))
            {
                return m_actDic[activeid];
            }
            return null;
        }

        /// <summary>
        /// Returns the first activity in dictionary order whose state is 1 or 2 and whose ACTIVITY
        /// config type equals the requested type; activities without config are skipped.
        /// </summary>
        public com.bridano.v2.activity.ClientActivityInfo getAliveActivityBy(com.bridano.v2.activity.kActivityType type)
        {
            foreach(com.bridano.v2.activity.ClientActivityInfo info in m_actDic.Values)
            {
                if (info.state == 2
                    || info.state == 1)
                {
                    ActivityConfigData activityData = CDMC.instance.getData(ConfigDataType.ACTIVITY, info.activityid) as ActivityConfigData;
                    if (activityData == null)
                    {
                        continue;
                    }
                    if (activityData.getActType() == (int)type)
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same state test as getAliveActivityBy without the type filter, so with several matches
        /// the result depends on dictionary order.
        /// </summary>
        public com.bridano.v2.activity.ClientActivityInfo getAliveActivity()
        {
            foreach(com.bridano.v2.activity.ClientActivityInfo info in m_actDic.Values)
            {
                if (info.state == 2
                    || info.state == 1)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers affect the timer logic directly.
        /// </summary>
        public Dictionary<int, com.bridano.v2.activity.ClientActivityInfo> getActivityDic()
        {
            return m_actDic;
        }
        //end
        //-------------------
        public void addMailList(List<com.bridano.v2.mail.ClientMailInfo> list)
        {
            // A mail whose id already exists is replaced by the newly formatted copy.
            foreach (com.bridano.v2.mail.ClientMailInfo mail in list)
            {
                com.bridano.v2.mail.ClientMailInfo newMail = formatMailInfo(mail);
                m_mailDic[mail.mailid] = newMail;
            }
        }

        /// <summary>
        /// Builds a copy of the incoming mail. For system mail types, an empty sender, title or
        /// content is filled from config, using param1 or param2 as arguments depending on the mail
        /// type. Non-system mail, or a field that is already non-empty, is copied as is.
        /// </summary>
        private com.bridano.v2.mail.ClientMailInfo formatMailInfo(com.bridano.v2.mail.ClientMailInfo info)
        {
            com.bridano.v2.mail.ClientMailInfo newInfo = new com.bridano.v2.mail.ClientMailInfo();
            newInfo.mailid = info.mailid;
            newInfo.mailtype = info.mailtype;
            newInfo.channel = info.channel;
            if (info.senderidSpecified)
            {
                newInfo.senderid = info.senderid;
            }
            else
            {
                newInfo.senderid = 0;
            }

            //邮箱标题到时候需要从cfg拿
            bool isSys = ConfigDataManagerCenter.isSystemMail(info.mailtype);
            // The sender is resolved before the content because the bottle branch passes
            // newInfo.sendername into its text.
            if (isSys && info.sendername.Equals(string.Empty))
            {
                newInfo.sendername = ConfigDataManagerCenter.getMailSender(info.mailtype);
            }
            else
            {
                newInfo.sendername = info.sendername;
            }

            if (isSys && info.title.Equals(string.Empty))
            {
                // Only the poker-bottle type passes param1 to the title lookup; other system types
                // use the type alone.
                if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_PokerBottle)
                {
                    newInfo.title = ConfigDataManagerCenter.getMailTitle(info.mailtype, info.param1);
                }
                else
                {
                    newInfo.title = ConfigDataManagerCenter.getMailTitle(info.mailtype);
                }
            }
            else
            {
                newInfo.title = info.title;
            }
            if (isSys && info.content.Equals(string.Empty))
            {
                if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_PokerBottle)
                {
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, info.param1);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_Bottle)
                {
                    // Content combines the bottle name looked up by param1 with the already
                    // resolved sender name.
                    BottleConfigData nameConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.GROUP_CODE_BOTTLE, info.param1) as BottleConfigData;
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, nameConfig.getName(), newInfo.sendername);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_Rise)
                {
                    int count = info.param1;
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, count);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_GameExpLogout)
                {
                    // This type takes its number from param2, where the neighbouring branches use
                    // param1.
                    int lv = info.param2;
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, lv);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_SignAward)
                {
                    int lv = info.param1;
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, lv);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_TeamAward)
                {
                    int lv = info.param1;
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, lv);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_LvAward || info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_WingAward || info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_RankAward)
                {
                    // Three mail types share the rank-award config name; a missing config yields
                    // an empty name rather than skipping the content.
                    ActivityRankAwardConfigData awardConfig = CDMC.instance.getData(ConfigDataType.ACTIVITY_RANK_AWARD, info.param1) as ActivityRankAwardConfigData;
                    string name = string.Empty;
                    if (awardConfig != null)
                    {
                        name = awardConfig.getName();
                    }
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, name);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_GuildFightAward)
                {
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, info.param1);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_PKSingleScoreLevelAward)
                {
                    // The single-score level config is looked up by param2, while the PK score
                    // branch below uses param1.
                    SingleScoreLvConfigData configData = ConfigDataManagerCenter.getSingleScoreLvConfig(info.param2);
                    string name = string.Empty;
                    if (configData != null)
                    {
                        name = configData.getName();
                    }
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, name);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_ExchangeAward)
                {
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, info.param1);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_PKScoreLevelAward)
                {
                    PkScoreLvConfigData configData = ConfigDataManagerCenter.getPkScoreLvConfig(info.param1);
                    string name = string.Empty;
                    if (configData != null)
                    {
                        name = configData.getName();
                    }
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, name);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_WorldBossKillAward)
                {
                    // param2 selects the rank name; a value of 0 or below swaps in the quick-kill
                    // text instead. For example, idx 0 uses TYPE_RANK_BOSS_QUICKLY.
                    int idx = info.param2;
                    string idxName = LanguageConfig.instance.getCommonString(LanguageConfig.TYPE_RANK_NAME, idx);
                    if (idx <= 0)
                    {
                        idxName = LanguageConfig.instance.getCommonString(LanguageConfig.TYPE_RANK_BOSS_QUICKLY);
                    }
                    WorldBossRankAwardConfigData rankConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WORLD_BOSS_RANK_AWARD, info.param1) as WorldBossRankAwardConfigData;
                    string name = string.Empty;
                    if (rankConfig != null)
                    {
                        name = rankConfig.getName();
                    }
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, idxName, name);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_FBGift)
                {
                    // Content is the Facebook config name itself; when that config is missing,
                    // content stays unset and param1 is logged as an error.
                    FacebookConfigData fb = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.FACEBOOK, info.param1) as FacebookConfigData;
                    if (fb != null)
                    {
                        newInfo.content = fb.getName();
                    }
                    else
                    {
                        Debug.LogError("fb mail param1:" + info.param1);
                    }
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_GuildLvAward)
                {
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, info.param1);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_GuildJoinOutTimedAward)
                {
                    int count = info.param2;

                    RoleConfigData roleConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, info.param1) as RoleConfigData;
                    string name = string.Empty;
                    if (roleConfig != null)
                    {
                        name = roleConfig.getName();
                    }
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, name);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_CornucopiaBreakEggAward)
                {
                    // The name falls back to param2 as text, so param2 5 with no rank config gives
                    // "5"; param1 is passed as the first value.
                    int s_exp = info.param1;
                    PkMatchRankConfigData configData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.GROUP_CODE_PK_MATCH_RANK, info.param2) as PkMatchRankConfigData;
                    string name = info.param2.ToString();
                    if (configData != null)
                    {
                        name = configData.getName();
                    }
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, s_exp, name);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_LegionBattleKill)
                {
                    int s_exp = info.param1;
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype, s_exp);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_GotoZhaoHui
                    || info.mailtype == (int)com.bridano.v2.mail.kMailType.Mail_ChangJiangChang
                    || info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_Refund)
                {
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype);
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_KaifuActMailType)
                {
                    // This type also overwrites the title already set above with the config name.
                    KaiFuConfigData configData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.KAIFU_DROP_ACT, info.param1) as KaiFuConfigData;

                    newInfo.content = configData.getDesc();
                    newInfo.title = configData.getName();
                }
                else if (info.mailtype == (int)com.bridano.v2.mail.kMailType.enmGiftType_LoopPay)
                {
                    // The rank-award name is used for both content and title.
                    RankAwardConfigData loopRankData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.RANK_AWARD, info.param1) as RankAwardConfigData;

                    newInfo.content = loopRankData.getName();
                    newInfo.title = loopRankData.getName();
                }
                else
                {
                    // Any other system type takes its content from config by type alone.
                    newInfo.content = ConfigDataManagerCenter.getMailContent(info.mailtype);
                }

            }
            else
            {
                newInfo.content = info.content;
            }

            newInfo.sendtime = info.sendtime;
            newInfo.expiretime = info.expiretime;

            // Entries are added one by one into the copy's own lists; the elements themselves are
            // the same objects as in the source.
            foreach (com.bridano.v2.def.ProtoKeyValue node in info.vkv)
            {
                newInfo.vkv.Add(node);
            }
            foreach (com.bridano.v2.def.ProtoKeyValue node in info.vUnit)
            {
                newInfo.vUnit.Add(node);
            }
            // param1 and param2 are copied only when marked specified, although the content
            // lookups above read info.param1 and info.param2 regardless.
            if (info.param1Specified)
            {
                newInfo.param1 = info.param1;
            }
            if (info.param2Specified)
            {
                newInfo.param2 = info.param2;
            }
            return newInfo;
        }

        /// <summary>
        /// Returns the stored formatted copy, or null.
        /// </summary>
        public com.bridano.v2.mail.ClientMailInfo getMail(int mailid)
        {
            if (m_mailDic.ContainsKey(mailid))
            {
                return m_mailDic[mailid];
            }
            return null;
        }

        /// <summary>
        /// Unknown ids are ignored.
        /// </summary>
        public void removeMail(int mailid)
        {
            if (m_mailDic.ContainsKey(mailid))
            {
                m_mailDic.Remove(mailid);
            }
        }

        public void removeAllMail()
        {
            m_mailDic.Clear();
        }

        /// <summary>
        /// Mail with expiretime 0 or below never expires; the rest expire once expiretime is at or
        /// below the SERVER_TIME global state. For example, expiretime 1000 at server time 1000
        /// leaves 0 and is removed. Removal runs after the scan to avoid changing m_mailDic during
        /// enumeration, and true means at least one mail was removed.
        /// </summary>
        public bool judgeMailExpire()
        {
            if (m_needDelList == null)
            {
                m_needDelList = new List<int>();
            }
            m_needDelList.Clear();
            foreach (int tmpMailId in m_mailDic.Keys)
            {
                com.bridano.v2.mail.ClientMailInfo mail = this.m_mailDic[tmpMailId];
                if (mail.expiretime <= 0)
                {
                    continue;
                }
                // Server time is read again for each mail that has an expiry.
                int nowTime = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME);
                int leftTime = mail.expiretime - nowTime;
                if (leftTime > 0)
                {
                    continue;
                }
                m_needDelList.Add(mail.mailid);
            }
            foreach (int node in m_needDelList)
            {
                removeMail(node);
            }
            if (m_needDelList.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps only mails whose type has a language-mail config (see isMailBoxMail); the result
        /// is the shared m_tempList.
        /// </summary>
        public List<com.bridano.v2.mail.ClientMailInfo> getMailBoxList()
        {
            m_tempList.Clear();
            foreach (int tmpMailId in m_mailDic.Keys)
            {
                bool isBoxMail = isMailBoxMail(tmpMailId);
                if (!isBoxMail)
                {
                    continue;
                }
                com.bridano.v2.mail.ClientMailInfo mail = this.m_mailDic[tmpMailId];
                m_tempList.Add(mail);
            }
            return m_tempList;
        }

        /// <summary>
        /// Counts with the same filter as getMailBoxList without touching m_tempList.
        /// </summary>
        public int getAllMailBoxListCount()
        {
            int count = 0;
            foreach (int tmpMailId in m_mailDic.Keys)
            {
                bool isBoxMail = isMailBoxMail(tmpMailId);
                if (!isBoxMail)
                {
                    continue;
                }
                count++;
            }
            return count;
        }

        /// <summary>
        /// Exact match on mailtype; the result is the shared m_tempList, so it is overwritten by
        /// the next getMailBoxList or getMailListBy call.
        /// </summary>
        public List<com.bridano.v2.mail.ClientMailInfo> getMailListBy(int mailType)
        {
            m_tempList.Clear();
            foreach (int tmpMailId in m_mailDic.Keys)
            {
                com.bridano.v2.mail.ClientMailInfo mail = this.m_mailDic[tmpMailId];
                if (mail.mailtype == mailType)
                {
                    m_tempList.Add(mail);
                }
            }
            return m_tempList;
        }

        /// <summary>
        /// A mail belongs in the mailbox only when a language-mail config exists for its type;
        /// unknown ids give false.
        /// </summary>
        public bool isMailBoxMail(int mailid)
        {
            com.bridano.v2.mail.ClientMailInfo mail = this.getMail(mailid);
            if (mail == null)
            {
                return false;
            }

            LanguageMailConfigData mailData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.GROUP_CODE_LANG_MAIL, mail.mailtype) as LanguageMailConfigData;

            return mailData != null;

        }
    }
}
