/*
 * Holds one row of pet slot data: the player levels at which the slot and its stone, decorate,
 * ling shou skill set and ling shou stone features open, plus the costs to open a pet slot and a
 * weapon slot. initData reads the level fields through ConfigDataUtility.getIntXmlAttribute and
 * the costs as '|'-separated key/value pairs. Everything is then exposed through getters.
 */
using System;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    //宠物装备槽开格消耗数据
    public class NPetSlotConfigData : BaseXmlConfigData
    {
        private int m_openLv;
        //悟石开放等级
        private int m_stone_openLv;
        //饰品开放等级
        private int m_decorate_openLv;
        //灵兽技能开放等级
        private int m_shouskill_openLv;
        //灵兽符文开放等级
        private int m_shouStone_openLv;

        private bool m_slotNeedToOpen; //第二只宠物是否需要花点时间开启装备格
        private KeyValueVO m_slotNpetConsume;  //开启宠物装备格的消耗
        private KeyValueVO m_slotWeaponConsume;  //开启宠物武器装备格的消耗

        //================================================================
        public NPetSlotConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public static int MAX_SLOT = 6; //常规神兽槽个数
        public static int MAX_LINGSHOU_SLOT = 3;

        //读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = ConfigDataUtility.getIntXmlAttribute(xmlObj, "id");
            m_openLv = ConfigDataUtility.getIntXmlAttribute(xmlObj, "open_lv");
            //饰品开放等级
            m_decorate_openLv = ConfigDataUtility.getIntXmlAttribute(xmlObj, "decorate_open_lv");
            //灵兽技能开放等级	
            m_shouskill_openLv = ConfigDataUtility.getIntXmlAttribute(xmlObj, "ling_shou_skill_set");
            //神兽符文开放等级
            m_stone_openLv = ConfigDataUtility.getIntXmlAttribute(xmlObj, "stone_open_lv");
            //灵兽符文
            m_shouStone_openLv = ConfigDataUtility.getIntXmlAttribute(xmlObj, "lingshou_slot_open_level");

            // An empty pet_slot_open_need marks the slot as needing no cost to open, and any
            // non-empty text sets m_slotNeedToOpen. Attribute returns null for a missing
            // attribute, and calling Equals on null throws, so the attribute must exist even when
            // it is empty.
            if (xmlObj.Attribute("pet_slot_open_need").Equals(string.Empty))
            {
                m_slotNeedToOpen = false;
            }
            else
            {
                m_slotNeedToOpen = true;
            }
            m_slotNpetConsume = new KeyValueVO(0, 0);
            // The same attribute text is parsed as the cost even when it is empty, so the consume
            // pair is always allocated and starts from (0, 0).
            m_slotNpetConsume.setKeyValue(xmlObj.Attribute("pet_slot_open_need"), '|');

            m_slotWeaponConsume = new KeyValueVO(0, 0);
            m_slotWeaponConsume.setKeyValue(xmlObj.Attribute("weapon_slot_open_need"), '|');
        }

        public bool needNpetToOpen()
        {
            return m_slotNeedToOpen;
        }

        public KeyValueVO getNpetConsume()
        {
            return m_slotNpetConsume;
        }

        public KeyValueVO getWeaponConsume()
        {
            return m_slotWeaponConsume;
        }

        public int getShouSkillSetOpenLv()
        {
            return m_shouskill_openLv;
        }

        public int getShouSlotOpenLv()
        {
            return m_shouStone_openLv;
        }

        public int getDecorateOpenLv()
        {
            return m_decorate_openLv;
        }

        public int getOpenLv()
        {
            return m_openLv;
        }

        public int getStoneOpenLv()
        {
            return m_stone_openLv;
        }
    }
}
