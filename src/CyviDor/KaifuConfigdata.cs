/*
 * Holds one row of the kaifu activity table plus named codes for its type values. initData parses
 * every scalar attribute with int.Parse, reads name and desc as text, and turns dropbag into a
 * list of drop ids. The getters return what was stored, and getFirstDrop gives 0 for an empty
 * list.
 */
using System.Security;
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class KaiFuConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// The ranking codes run from 1 to 8 and the statistic codes below run from 20 to 25, with
        /// no codes between 9 and 19.
        /// </summary>
        public static int LEVEL_RANK = 1;		//等级排行
        public static int POWER_RANK = 2;		//神力排行
        public static int MIJING_RANK = 3;		//秘境排行
        public static int PK_RANK = 4;			//PK排行
        public static int GANG_RANK = 5;		//帮派排行
        public static int PAY_RANK = 6;		    //充值排行
        public static int CAMPUS_RANK = 7;		//阵营排行
        public static int MOLI_RANK = 8;		//魔力排行

        public static int LEVEL_UP = 20;		//升阶统计
        public static int NPET_FOSTER = 21;	    //妖灵培养
        public static int NPET_RANK = 22;		//妖灵排行
        public static int NPET_STAR = 23;		//妖灵升星统计
        public static int WEAPON_FOSTER = 24;	//神兵培养
        public static int WEAPON_RANK = 25;	    //神兵排行屏蔽

        private string m_name;
        private string m_desc;
        private int m_funType;
        private int m_funValue;
        private int m_param1;   //功能参数1
        private int m_param2;   //功能参数2
        private List<int> m_dropList;
        private int m_startDay;
        private int m_endDay;
        private int m_mailType;
        private int m_rankType;

        public KaiFuConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            // The attribute names differ from the field names: type fills m_funType, value fills
            // m_funValue, and para1 and para2 fill the two params.
            m_funType = int.Parse(xmlObj.Attribute("type"));
            m_funValue = int.Parse(xmlObj.Attribute("value"));
            // rank_type is required like the rest; a missing attribute makes int.Parse throw
            // ArgumentNullException.
            m_rankType = int.Parse(xmlObj.Attribute("rank_type"));
            m_param1 = int.Parse(xmlObj.Attribute("para1"));
            m_param2 = int.Parse(xmlObj.Attribute("para2"));
            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            m_startDay = int.Parse(xmlObj.Attribute("startday"));
            m_endDay = int.Parse(xmlObj.Attribute("endday"));
            m_dropList = new List<int>();
            string drops = xmlObj.Attribute("dropbag");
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

        public int getRankType()
        {
            return m_rankType;
        }

        public int getParam1()
        {
            return m_param1;
        }

        public int getParam2()
        {
            return m_param2;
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

        /// <summary>
        /// Returns the first drop id in dropbag order, or 0 when the list is empty, so a row with
        /// no drops reads as drop 0 instead of throwing.
        /// </summary>
        public int getFirstDrop()
        {
            if (m_dropList.Count > 0)
            {
                return m_dropList[0];
            }

            return 0;
        }

        /// <summary>
        /// Returns the stored list itself; changes made by a caller stay in the row.
        /// </summary>
        public List<int> getDropList()
        {
            return m_dropList;
        }

    }
}
