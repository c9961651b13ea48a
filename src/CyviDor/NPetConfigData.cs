/*
 * Describes one pet or mount template loaded from an XML record. initData reads its
 * classification, equip slot, starting and current enhance, rank and star values, their caps, feed
 * limit and stone capacity, plus two integer lists. Afterwards the object is read through getters,
 * and the stone-type list backs both a membership test and a per-slot lookup. Each plain numeric
 * attribute is parsed with int.Parse and so must be present and numeric, while the lemma and
 * stone_type lists are read through ConfigDataUtility helpers.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    // 神兽表
    public class NPetConfigData : BaseXmlConfigData
    {
        public const int PET_STONE_MAX_SLOT = 3;
        public const int PET_MAX_SLOT = 6;  // 宠物最大装备槽数

        public const int NORMAL = 1;    // 神兽类型，普通
        public const int EXP = 2;       // 神兽类型，器灵
        private int type;      //1宠物 2坐骑
        private int sort;      //1神兽 2器灵 3悟石
        private int slot;      //所在宠物装备槽
        private int attrtype;  //器灵属性类型
        private int add_exp;   //升级赋予的器灵经验

        private int init_enhance;
        private int init_rank;
        private int init_star;
        private int enhance;
        private int rank;
        private int star;
        private int stone_count;    // 可镶嵌悟石个数

        private int max_enhance;
        private int max_rank;
        private int max_star;

        private int m_configID;
        private int m_limitFeed;

        /// <summary>
        /// Both lists are created in initData before parseMultiValueInt fills them from the lemma
        /// and stone_type attributes.
        /// </summary>
        private List<int> m_lemmas;
        private List<int> m_stoneTypeList;

        //================================================================
        public NPetConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

//读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            type = int.Parse(xmlObj.Attribute("type"));
            sort = int.Parse(xmlObj.Attribute("sort"));
            slot = int.Parse(xmlObj.Attribute("slot"));
            attrtype = int.Parse(xmlObj.Attribute("attrtype"));
            add_exp = int.Parse(xmlObj.Attribute("add_exp"));

            m_limitFeed = int.Parse(xmlObj.Attribute("limit_feed"));
            init_enhance = int.Parse(xmlObj.Attribute("init_enhance"));
            init_rank = int.Parse(xmlObj.Attribute("init_rank"));
            init_star = int.Parse(xmlObj.Attribute("init_star"));
            enhance = int.Parse(xmlObj.Attribute("enhance"));
            rank = int.Parse(xmlObj.Attribute("rank"));
            star = int.Parse(xmlObj.Attribute("star"));

            max_enhance = int.Parse(xmlObj.Attribute("max_enhance"));
            max_rank = int.Parse(xmlObj.Attribute("max_rank"));
            max_star = int.Parse(xmlObj.Attribute("max_star"));

            m_configID = int.Parse(xmlObj.Attribute("config_id"));

            stone_count = int.Parse(xmlObj.Attribute("stone_count"));

            // A new list is created for each record and passed by ref, so parseMultiValueInt can
            // fill it from the 'lemma' attribute text.
            m_lemmas = new List<int>();
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "lemma"), ref m_lemmas);

            m_stoneTypeList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "stone_type"), ref m_stoneTypeList);
        }

        public int getFeedLimit()
        {
            return m_limitFeed;
        }

        public List<int> getStoneTypeList()
        {
            // Returns the loaded list itself, so a change made by a caller affects later
            // isStoneType and getStoneType results.
            return m_stoneTypeList;
        }

        public bool isStoneType(int type)
        {
            // Membership is a linear Contains over the stone types. For example, with types [3, 5]
            // isStoneType(5) is true and isStoneType(4) is false.
            if (m_stoneTypeList.Contains(type))
            {
                return true;
            }
            return false;
        }

        public int getStoneType(int slot)
        {
            // slot is a zero-based index into the stone-type list, and anything outside it returns
            // 0. For example, with [3, 5] slot 1 gives 5, while slot 2 or -1 gives 0.
            if (slot >= 0 && slot < m_stoneTypeList.Count)
            {
                return m_stoneTypeList[slot];
            }
            return 0;
        }

        public int getStoneCount()
        {
            return stone_count;
        }

        public int getICoinID(int rank, ItemConfigData config)
        {
            // The icon comes straight from the item config passed in, and rank does not enter the
            // result.
            return config.getIconID();
        }

        public int getConfigID(int rank = 1)
        {
            return m_configID;
        }

        public int getMaxStar()
        {
            return max_star;
        }

        public int getMaxRank()
        {
            return max_rank;
        }

        public int getMaxEnhance()
        {
            return max_enhance;
        }

        public int getStarID()
        {
            return star;
        }

        public int getRankID()
        {
            return rank;
        }

        public int getEnhanceID()
        {
            return enhance;
        }

        public int getInitStar()
        {
            return init_star;
        }

        public int getInitRank()
        {
            return init_rank;
        }

        public int getInitEnhanceExp()
        {
            return init_enhance;
        }

        public int getAddExp()
        {
            return add_exp;
        }

        public int getAttrType()
        {
            return attrtype;
        }

        public int getSort()
        {
            return sort;
        }

        public int getEquipSlot()
        {
            return slot;
        }

        public int getPetType()
        {
            return type;
        }

        public List<int> getLemmas()
        {
            return m_lemmas;
        }
    }
}
