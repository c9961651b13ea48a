/*
 * Rotation record. initData reads the id, a time type (TY_CREATE, TY_OPEN_SERVER and
 * TY_TIME_PERIOD are declared as 1 to 3) and start and end days. It also reads start and end time
 * strings with their converted values, drop and consume id lists, and a reset consume id. The
 * index getters read straight from the lists, so the index must be in range.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class RotateConfigData : BaseXmlConfigData
    {
        public RotateConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public static int ID_1 = 1;
        public static int TY_CREATE = 1;
        public static int TY_OPEN_SERVER = 2;
        public static int TY_TIME_PERIOD = 3;
        private int m_timeType;
        private int m_startDay;
        private int m_endDay;
        private string m_StrstartTime;
        private string m_StrendTime;
        private int m_startTime;
        private int m_endTime;
        private List<int> m_dropList;
        private List<int> m_consumeList;
        private int m_resetConsumeID;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_timeType = int.Parse(xmlObj.Attribute("time_type"));
            m_startDay = int.Parse(xmlObj.Attribute("startday"));
            m_endDay = int.Parse(xmlObj.Attribute("endday"));
            m_StrstartTime = xmlObj.Attribute("start_time");
            m_StrendTime = xmlObj.Attribute("end_time");
            // Both the raw strings and the results of UtilityFunction.getDateSecsBy are kept, so
            // getStrStartTime and getStartTime give two forms of the same attribute.
            m_startTime = UtilityFunction.getDateSecsBy(m_StrstartTime);
            m_endTime = UtilityFunction.getDateSecsBy(m_StrendTime);
            m_dropList = new List<int>();
            string strIDs = xmlObj.Attribute("dropids");
            ConfigDataUtility.parseMultiValueInt(strIDs, ref m_dropList);
            m_consumeList = new List<int>();
            // The consume list comes from the "comsumes" attribute.
            string strIds = xmlObj.Attribute("comsumes");
            ConfigDataUtility.parseMultiValueInt(strIds, ref m_consumeList);
            m_resetConsumeID = int.Parse(xmlObj.Attribute("reset_consume"));
        }

        public int getTimeType()
        {
            return m_timeType;
        }

        public int getStartDay()
        {
            return m_startDay;
        }

        public int getENdDay()
        {
            return m_endDay;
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
        /// List indexing throws ArgumentOutOfRangeException for a negative index or one at or past
        /// the count; there is no default value.
        /// </summary>
        public int getDropBy(int index)
        {
            return m_dropList[index];
        }

        /// <summary>
        /// Same bounds rule as getDropBy, applied to the consume list.
        /// </summary>
        public int getConsumeIDBy(int index)
        {
            return m_consumeList[index];
        }

        public int getResetConsume()
        {
            return m_resetConsumeID;
        }
    }
}
