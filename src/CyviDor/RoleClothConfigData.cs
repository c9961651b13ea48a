/*
 * Holds one role-cloth config record read from an XML element: initData parses six required
 * integer attributes and splits stone_type and stone_open into two integer lists indexed by slot.
 * Callers then read the record through getters, and the two per-slot getters check the slot
 * against their own list and return 0 outside it.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    // 角色时装数据
    public class RoleClothConfigData : BaseXmlConfigData
    {
        // 时装类型 (type): 1 时装, 2 船, 3 车, 4 飞艇, 5/6 行为
        public const int AVATAR = 1;
        public const int TRION = 2;
        public const int CAR = 3;
        public const int FLY = 4;

        private int m_career;       // 时装职业
        private int m_type;         // 时装类型
        private int m_avatarID;     // 时装id,所属职业性别的时装avatar不同,部件相同
        private List<int> m_stoneTypeList;
        private List<int> m_stoneOpenList;
        private int m_lv_templete;
        private int m_maxLv;

        public RoleClothConfigData(SecurityElement xmlObj) 
            : base(xmlObj)
        {
        }

        //读取
        public override void initData(SecurityElement xmlObj)
        {
            // A missing or non-numeric attribute makes int.Parse throw, so id, career, type,
            // avatorID, lv_templete and max_lv must all be present.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_career = int.Parse(xmlObj.Attribute("career"));
            m_type = int.Parse(xmlObj.Attribute("type"));
            m_avatarID = int.Parse(xmlObj.Attribute("avatorID"));
            m_lv_templete = int.Parse(xmlObj.Attribute("lv_templete"));
            m_maxLv = int.Parse(xmlObj.Attribute("max_lv"));

            // A new list is built on each initData call, so values from an earlier call are not
            // kept.
            m_stoneTypeList = new List<int>();
            // stone_type and stone_open are parallel lists indexed by slot: stone_open[i] is the
            // open level of slot i.
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "stone_type"), ref m_stoneTypeList);

            m_stoneOpenList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "stone_open"), ref m_stoneOpenList);
        }

        public int getLvTemp()
        {
            return m_lv_templete;
        }

        public int getMaxLv()
        {
            return m_maxLv;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller that changes it changes this
        /// record.
        /// </summary>
        public List<int> getStoneTypeList()
        {
            return m_stoneTypeList;
        }

        /// <summary>
        /// Out-of-range slots return 0, the same value as a slot whose configured type is 0.
        /// </summary>
        public int getStoneType(int slot)
        {
            // With a type list of [3, 5], slot 1 gives 5, while slot 2 and slot -1 both give 0.
            if (slot >= 0 && slot < m_stoneTypeList.Count)
            {
                return m_stoneTypeList[slot];
            }
            return 0;
        }

        public bool isStoneType(int type)
        {
            // Linear scan over all slots; true if any slot has this type, so isStoneType(0) is
            // true when some slot is configured with 0.
            if (m_stoneTypeList.Contains(type))
            {
                return true;
            }
            return false;
        }

        public List<int> getStoneOpenList()
        {
            return m_stoneOpenList;
        }

        /// <summary>
        /// A slot beyond the stone_open list reads as open level 0.
        /// </summary>
        public int getStoneOpenLv(int slot)
        {
            // The two lists are bounded separately, so if stone_open is shorter than stone_type,
            // the extra type slots read open level 0.
            if (slot >= 0 && slot < m_stoneOpenList.Count)
            {
                return m_stoneOpenList[slot];
            }
            return 0;
        }

        public int getCareer()
        {
            return m_career;
        }

        public int getAvatarType()
        {
            return m_type;
        }

        public int getAvatarID()
        {
            return m_avatarID;
        }
    }
}
