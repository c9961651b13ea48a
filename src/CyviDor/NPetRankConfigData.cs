/*
 * Turns one pet rank row of XML into typed fields and hands them out through plain getters.
 * initData does all the parsing. It reads the numeric attributes with int.Parse, builds the cs and
 * ao pairs, and then splits the ea list into one KeyValueVO per entry. The getters return the
 * stored objects themselves, so every caller shares one instance.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    //宠物幻化数据
    public class NPetRankConfigData : BaseXmlConfigData
    {
        private int m_templete;
        private int m_rank;  //幻化等级
        private int m_needpetLevel;  //需要的宠物等级
        private List<KeyValueVO> m_addAttrList;  //属性增加百分比
        private KeyValueVO m_consume;   //升级消耗
        private KeyValueVO m_addPercent;   //增加属性的百分比
        private int m_dropid;

        //================================================================
        public NPetRankConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        //读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            // int.Parse throws on a missing or non-numeric attribute, so every row must carry id,
            // t, r, bd and l; a row without one stops initData before any pair or list is built.
            m_templete = int.Parse(xmlObj.Attribute("t"));
            m_rank = int.Parse(xmlObj.Attribute("r"));
            m_dropid = int.Parse(xmlObj.Attribute("bd"));
            m_needpetLevel = int.Parse(xmlObj.Attribute("l"));
            // cs and ao are "key|value" pairs; both default to 0,0 before the text is applied.
            m_consume = new KeyValueVO(0, 0);
            m_consume.setKeyValue(xmlObj.Attribute("cs"), '|');
            m_addPercent = new KeyValueVO(0, 0);
            m_addPercent.setKeyValue(xmlObj.Attribute("ao"), '|');

            // Each entry of the ea list becomes one "key|value" pair in m_addAttrList, keeping
            // table order.
            m_addAttrList = new List<KeyValueVO>();
            String attri = "ea";

            List<string> attrPairs = new List<string>();
            // parseMultiValue fills attrPairs through the ref argument; each piece it yields is
            // still raw text that the loop below splits on '|'.
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute(attri), ref attrPairs);

            // This list is never filled or read.
            List<KeyValueVO> list1 = new List<KeyValueVO>();
            // An empty or absent ea value that gives no pieces leaves m_addAttrList as an empty
            // list rather than null, so callers can loop over it without a null check.
            foreach (String large in attrPairs)
            {
                KeyValueVO kvo = new KeyValueVO(0, 0);
                kvo.setKeyValue(large, '|');
                m_addAttrList.Add(kvo);
            }
        }

        public int getRank()
        {
            return m_rank;
        }

        public int getNeedPetLevel()
        {
            return m_needpetLevel;
        }

        public int getDropID()
        {
            return m_dropid;
        }

        public int getTemplete()
        {
            return m_templete;
        }

        public KeyValueVO getAddPercent()
        {
            return m_addPercent;
        }

        public KeyValueVO getConsume()
        {
            return m_consume;
        }

        /// <summary>
        /// The live list is returned, not a copy, so a caller that adds or removes entries changes
        /// this row's data for every other reader.
        /// </summary>
        public List<KeyValueVO> getAttriList()
        {
            return m_addAttrList;
        }
    }
}
