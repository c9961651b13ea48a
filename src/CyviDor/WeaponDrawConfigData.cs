/*
 * Holds one draw wheel configuration: the free-draw cooldown and count, single and ten-draw costs,
 * the reward ids shown to the player, a guaranteed-item pair whose value sets the maximum luck,
 * and the reward pool. initData parses these from XML attributes. The getters return the stored
 * objects themselves, so the lists and pairs are shared with callers.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    // 命运之轮数据
    public class WeaponDrawConfigData : BaseXmlConfigData
    {
        public const int RAW_TYPE_STONE = 2;

        private int cd;
        public KeyValueVO consume;
        private KeyValueVO consume_ten;     // 10点奖励消耗
        private int m_freeCount;            // 可免费重抽次数
        private List<int> m_showDrop;       // 所有奖励ID
        /** 奖池LIST */
        private List<int> dropList;
        /** 奖池总数量 */
        private int totleDropCount;
        /** 命运之轮必出物品 */	
        public KeyValueVO luckVo;
        private int m_maxLuck;              // 最大幸运值
        //================================================================
        public WeaponDrawConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }


//读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            cd = int.Parse(xmlObj.Attribute("cd_free"));
            m_freeCount = int.Parse(xmlObj.Attribute("max_free"));
            String s = xmlObj.Attribute("consume");
            consume = new KeyValueVO(0, 0);
            consume.setKeyValue(s, '|');

            s = xmlObj.Attribute("consume_ten");
            consume_ten = new KeyValueVO(0, 0);
            consume_ten.setKeyValue(s, '|');
            m_showDrop = new List<int>();           // 显示奖励物品ID
            s = xmlObj.Attribute("show_drop");    // 解析显示奖励物品ID
            ConfigDataUtility.parseMultiValueInt(s, ref m_showDrop);

            m_maxLuck = 0;
            String tmpS = xmlObj.Attribute("special_loop");
            luckVo = new KeyValueVO(0, 0);
            // special_loop is optional. When it is missing or empty, luckVo stays (0, 0) and the
            // maximum luck is 0. Otherwise its value half becomes the maximum; for example, a pair
            // with value 100 gives getMaxLuck 100.
            if (!string.IsNullOrEmpty(tmpS))
            {
                luckVo.setKeyValue(tmpS, '|');
                m_maxLuck = luckVo.m_value;
            }

            // 解析状态1的奖池
            dropList = new List<int>();
            s = xmlObj.Attribute("drop_1");
            ConfigDataUtility.parseMultiValueInt(s, ref dropList);
            // The count is taken once at load time, so it no longer matches if a caller later
            // changes the list returned by getDropList.
            totleDropCount = dropList.Count;            // 总数
        }

        public int getMaxLuck()
        {
            return m_maxLuck;
        }

        public List<int> getDropList()
        {
            return dropList;
        }

        public KeyValueVO getTenConsume()
        {
            return consume_ten;
        }

        public KeyValueVO getOneConsume()
        {
            return consume;
        }

        public int getTotleDropCount()
        {
            return totleDropCount;
        }

        public List<int> getShowDrop()
        {
            return m_showDrop;
        }

        public int getFreeCount()
        {
            return m_freeCount;
        }

        public int getCD()
        {
            return cd;
        }
    }
}
