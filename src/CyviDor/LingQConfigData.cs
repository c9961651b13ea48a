/*
 * Holds one configuration row read from an XML element. initData parses the id, name, head
 * resource and two multi-value lists, and the getters return them, with index lookups falling back
 * to an empty string or 0 when out of range.
 */
using System;
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 灵气配置的类 
	/// </summary>
    public class LingQConfigData : BaseXmlConfigData
    {
		public LingQConfigData(SecurityElement xmlObj ):base(xmlObj)
		{
		}
   		private string name;
        private Dictionary<int, int> m_atrDic;
        private List<string> m_midResList;
        private string m_headRes;
        private List<int> m_rankPosYList;

        public override void initData(SecurityElement xmlObj)
        {
            // int.Parse throws if the id attribute is missing or not numeric, so every row must
            // carry one.
            m_id = int.Parse(xmlObj.Attribute("id"));
            name = xmlObj.Attribute("name");
            m_headRes = xmlObj.Attribute("head_res_id");
            m_midResList = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("middle_res_id"), ref m_midResList);
            m_rankPosYList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("postion_y"), ref m_rankPosYList);
        }
        // 获取纵坐标
        public int getPotionY(int rank)
        {
            // rank is a zero-based index here, unlike the index taken by getMindStrBy.
            if (rank >= 0 && rank < m_rankPosYList.Count)
            {
                return m_rankPosYList[rank];
            }
            return 0;
        }
        public string getMindStrBy(int index)
        {
            // The index is 1-based: index 1 reads element 0, while index 0 or anything past the
            // list count returns String.Empty.
            int a = index-1;
            if (a < m_midResList.Count && a >= 0)
            {
                return m_midResList[a];
            }
            return String.Empty;
        }
        public string getHeadStr()
        {
            return m_headRes;
        }
        public string getName()
        {
            return name;
        }

	}
}
