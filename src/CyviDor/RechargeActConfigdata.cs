/*
 * Holds one recharge-activity row along with codes that name each activity by id. initData parses
 * param, sys_id, sort and isopen as integers, turns isopen into a flag, and splits param_ids into
 * a list. For the month-card and exchange rows, isOpen first checks global hide switches in
 * GameCommonInfo before returning that flag.
 */
using System.Security;
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class ReChargeActConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Has no initializer, so RE_ONLINE is 0, which does not collide with NONE (-1) or the
        /// codes that start at 1.
        /// </summary>
        public static int RE_ONLINE;
        public static int NONE = -1;			//常驻活动
        public static int RE_FIRST = 1;		    //首充
        public static int RE_ROTATE = 2;        //幸运转盘
        public static int RE_VIPBUY = 3;		//VIP折扣
        public static int RE_LOGIN = 4;		    //登录大礼
        public static int RE_LEVELAWARD = 5;    //等级豪礼
        public static int RE_MONTHCARD = 6;		//月卡
        public static int RE_DAYPAY = 7;		//每日累积
        public static int RE_VIPLVAWARD = 8;    //vip等级礼包
        public static int RE_DAY_GIFT = 9;      //每日礼包（福利）
        public static int RE_TIME_TOTLE_PAY = 10; //累计消费
        public static int RE_EXHANCE = 11;		//兑换码
        public static int RE_AWARD_ENERGY = 12;	//获取体力
        public static int RE_7_PAY = 13;		//七日累充
        public static int RE_DAY_ANY_PAY = 14;  //每日随机返利
        public static int RE_LING_SHOU = 15;	//领兽之人
        public static int RE_KAI_FU = 16;		//开服排行
        public static int RE_PRAY = 17;		    //祈福
        public static int RE_SINGLE_PAY = 18;	//每日单笔充值
        public static int RE_LOOP = 19;		    //天天返利
        public static int RE_LIMITLESS = 20;	//无限充值

        private int m_param;
        private int m_sysID;
        private bool m_isOpen;
        private string m_name;
        private string m_desc;
        private int m_sort;
        private List<int> m_paramList;

        public ReChargeActConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_param = int.Parse(xmlObj.Attribute("param"));
            m_sysID = int.Parse(xmlObj.Attribute("sys_id"));
            m_sort = int.Parse(xmlObj.Attribute("sort"));
            // Any positive isopen value counts as open; 0 or a negative value leaves m_isOpen
            // false.
            int isopen = int.Parse(xmlObj.Attribute("isopen"));
            m_isOpen = false;
            if (isopen > 0)
            {
                m_isOpen = true;
            }
            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            m_paramList = new List<int>();
            string paramList = xmlObj.Attribute("param_ids");
            ConfigDataUtility.parseMultiValueInt(paramList, ref m_paramList);
        }

        /// <summary>
        /// Returns the first param_ids value, or 0 when the list is empty.
        /// </summary>
        public int getFirstParam()
        {
            if (m_paramList.Count > 0)
            {
                return m_paramList[0];
            }

            return 0;
        }

        public List<int> getParamList()
        {
            return m_paramList;
        }

        /// <summary>
        /// The hide switches are read on every call, so changing them takes effect without
        /// reloading the row. With id 6 (RE_MONTHCARD) and bHideMonthCard true, the result is false
        /// even if isopen was positive. Id 11 (RE_EXHANCE) likewise follows bHideGiftBox, and every
        /// other id returns m_isOpen.
        /// </summary>
        public bool isOpen()
        {
            if (getId() == RE_MONTHCARD)
            {
                if (GameCommonInfo.bHideMonthCard)
                {
                    return false;
                }
            }
            else if (getId() == RE_EXHANCE)
            {
                if (GameCommonInfo.bHideGiftBox) {
                    return false;
                }
            }
            return m_isOpen;
        }

        public string getDesc()
        {
            return m_desc;
        }

        public string getName()
        {
            return m_name;
        }

        public int getParam()
        {
            return m_param;
        }

        public int getSort()
        {
            return m_sort;
        }

        public int getSysID()
        {
            return m_sysID;
        }
    }
}
