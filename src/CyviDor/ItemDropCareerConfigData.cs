/*
 * Holds one row of an item drop table keyed by item and career. initData parses the id, item id,
 * career, drop bag and level range attributes from a SecurityElement, and the getters return them
 * unchanged. Every numeric attribute goes through int.Parse, so a missing or non-numeric one
 * throws while loading.
 */
using System;
using System.Security;
using UnityEngine;



//===========common data defined=====================


namespace CyviDor
{
    //掉落与职业物品数据
    public class ItemDropCareerConfigData : BaseXmlConfigData
    {
        public const int TYPE_RANDOM = 1;   // 掉落类型，随机
        public const int TYPE_ALL = 2;  // 掉落类型，全部获得
        private int itemid;
        private int career;  // -1代表所有职业
        private KeyValueVO lvRange;
        private int dropbag;

        //================================================================

        public ItemDropCareerConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }


        //读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            itemid = int.Parse(xmlObj.Attribute("i"));
            career = int.Parse(xmlObj.Attribute("c"));
            dropbag = int.Parse(xmlObj.Attribute("d"));
            string s = xmlObj.Attribute("l");
            // The level range starts as (0, 0) and is then filled by splitting the 'l' attribute
            // on '|'. getLvRange hands out this same instance, so a caller that modifies it
            // changes the loaded row.
            lvRange = new KeyValueVO(0, 0);
            lvRange.setKeyValue(s, '|');
        }

        public int getItemID()
        {
            return itemid;
        }

        public int getCareer()
        {
            return career;
        }

        public int getDrop()
        {
            return dropbag;
        }

        public KeyValueVO getLvRange()
        {
            return lvRange;
        }

    }
}
