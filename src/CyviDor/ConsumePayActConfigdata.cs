/*
 * Holds one row of a consume/pay activity table, plus named integer codes for its fun type and fun
 * value fields. initData parses the scalar attributes with int.Parse and splits param2 and
 * dropbagids into integer lists through ConfigDataUtility. It also converts the start and end time
 * strings to second counts with UtilityFunction. After that, the getters only hand back what
 * initData stored.
 */
using UnityEngine;
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// The codes below are public static int fields rather than const, so they cannot be used as
    /// switch case labels and stay assignable at run time. The FUN_VALUE_* codes reuse 1 to 3,
    /// which overlaps FUN_TIME_ONE and FUN_TIME_TOTLE, so a number only has meaning next to the
    /// field it is compared with.
    /// </summary>
    public class ConsumePayActConfigData : BaseXmlConfigData
    {
        //时间首次
        public static int FUN_TIME_ONE = 2;
        //时间累计
        public static int FUN_TIME_TOTLE = 3;
        //时间约定
        public static int FUN_TIME_PERCENT = 4;
        //区服首次
        public static int FUN_SERVER_ONE = 5;
        //区服累计
        public static int FUN_SERVER_TOTLE = 6;
        //区服约定
        public static int FUN_SERVER_PERCENT = 7;
        //创角首次
        public static int FUN_CREATE_ONE = 8;
        //创角累计
        public static int FUN_CREATE_TOTLE = 9;
        //创角约定
        public static int FUN_CREATE_PERCENT = 10;

        //区服全服日累计
        public static int FUN_SERVER_DAY_TOTLE = 11;
        //区服全服日持续
        public static int FUN_SERVER_DAY_CONTINUE = 12;
        //创角全服日累计
        public static int FUN_CREATE_DAY_TOTLE = 13;
        //创角全服日持续
        public static int FUN_CREATE_DAY_CONTINUE = 14;

        //时间消费金额
        public static int FUN_TIME_CONSUME = 21;
        //创角消费金额
        public static int FUN_CREATE_CONSUME = 22;
        //区服消费金额
        public static int FUN_SERVER_CONSUME = 23;
        //祈福消费金额
        public static int FUN_SERVER_PRAY = 24;

        /// <summary>
        /// A third range of fun-type codes starts at 100, kept apart from the 2 to 24 codes above.
        /// </summary>
        public static int FUN_SPE_TIME_ACT = 100;
        public static int FUN_SPE_CREATE_ACT = 101;
        public static int FUN_SPE_SERVER_ACT = 102;

        //直接显示Shop
        public static int FUN_VALUE_SHOP = 1;
        //直接领取
        public static int FUN_VALUE_VIPGIFT = 2;
        //领取
        public static int FUN_VALUE_DAYGIFT = 3;

        private string m_name;
        private string m_desc;
        private int m_funType;
        private int m_funValue;
        private int m_limit;   //限制领取
        private int m_param1;   //根据funtype不同有不同的意义
        /// <summary>
        /// Holds the integers parseMultiValueInt takes from the param2 attribute; getParam2List
        /// hands out this same list object.
        /// </summary>
        private List<int> m_param2List;
        /// <summary>
        /// Holds the drop bag ids from dropbagids in the order they were parsed; getDropBy indexes
        /// straight into this list.
        /// </summary>
        private List<int> m_dropList;
        private int m_startDay;
        private int m_endDay;

        /// <summary>
        /// Keeps the raw start_time and end_time text next to the second counts that initData
        /// derives from it, so both forms stay readable through the getters.
        /// </summary>
        private string m_StrstartTime;
        private string m_StrendTime;
        private int m_startTime;
        private int m_endTime;
        private int m_mailType;

        public ConsumePayActConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        /// <summary>
        /// Each attribute given to int.Parse must exist and hold a plain integer. Attribute returns
        /// null for a missing one, which makes int.Parse throw ArgumentNullException, and
        /// non-numeric text throws FormatException; either way the fields after the failing one
        /// stay unset.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_funType = int.Parse(xmlObj.Attribute("fun_type"));
            m_funValue = int.Parse(xmlObj.Attribute("fun_value"));
            m_limit = int.Parse(xmlObj.Attribute("limit"));
            m_param1 = int.Parse(xmlObj.Attribute("param1"));

            // The list is created here and passed by ref, so parseMultiValueInt writes into a
            // fresh list for each row.
            m_param2List = new List<int>();
            string param2 = xmlObj.Attribute("param2");
            ConfigDataUtility.parseMultiValueInt(param2, ref m_param2List);

            m_name = xmlObj.Attribute("title");
            m_desc = xmlObj.Attribute("desc");
            m_startDay = int.Parse(xmlObj.Attribute("startday"));
            m_endDay = int.Parse(xmlObj.Attribute("endday"));

            m_StrstartTime = xmlObj.Attribute("start_time");
            m_StrendTime = xmlObj.Attribute("end_time");

            // Both values are converted from the string fields just read, so the int and string
            // form of each time always come from the same attribute.
            m_startTime = UtilityFunction.getDateSecsBy(m_StrstartTime);
            m_endTime = UtilityFunction.getDateSecsBy(m_StrendTime);

            m_dropList = new List<int>();
            string drops = xmlObj.Attribute("dropbagids");
            ConfigDataUtility.parseMultiValueInt(drops, ref m_dropList);
            m_mailType = int.Parse(xmlObj.Attribute("mail_type"));
        }

        public int getFunType()
        {
            return m_funType;
        }

        public int getFunValue()
        {
            return m_funValue;
        }

        public int getLimit()
        {
            return m_limit;
        }

        public int getParam1()
        {
            return m_param1;
        }

        public List<int> getParam2List()
        {
            return m_param2List;
        }

        public int getMailType()
        {
            return m_mailType;
        }

        public int getStartDay()
        {
            return m_startDay;
        }

        public int getEndDay()
        {
            return m_endDay;
        }

        public string getName()
        {
            return m_name;
        }

        public string getDesc()
        {
            return m_desc;
        }

        public string getStrStartTime()
        {
            return m_StrstartTime;
        }

        public string getStrEndTime()
        {
            return m_StrendTime;
        }

        public int getStartTime()
        {
            return m_startTime;
        }

        public int getEndTime()
        {
            return m_endTime;
        }

        public List<int> getDropList()
        {
            return m_dropList;
        }

        /// <summary>
        /// There is no range check here. index must be from 0 to getDropList().Count - 1, or the
        /// List indexer throws ArgumentOutOfRangeException; with three drop ids, getDropBy(2) is
        /// the last valid call.
        /// </summary>
        public int getDropBy(int index)
        {
            return m_dropList[index];
        }

    }
}
