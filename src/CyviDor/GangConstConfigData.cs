/*
 * Holds one gang constant row: an id and a list of integers parsed from its "value" attribute. The
 * const fields name the row ids that callers look up. The getters read the list by position and
 * fall back to 0 or an empty string when the position is past the end.
 */
using System;
using System.Collections.Generic;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派常量配表格式解析类.
	/// </summary>
	public class GangConstConfigData : BaseXmlConfigData
	{
		public const int CREATE = 1;
		public const int VOTE = 2;
		public const int BUSINESS = 3;
		public const int MAX_APPLY = 4;
		public const int APPLY_LIST_COUNT= 5;
        /// <summary>
        /// Unlike the ids around it, this is a mutable static field rather than a const. Its value
        /// can change at run time and is shared by all code that reads it.
        /// </summary>
        public static int MAX_BAND_MEMBER_COUNT = 3; // 乘舟多人上线
		public const int CREATE_NEED_VIP = 10;
        public const int BAND_MAX_MEMBER = 11;
        public const int BAND_CREATE = 12;
        public const int FLY = 13;
		public const int BOSS_RESET = 14;
		public const int NORMAL_LIMIT = 15;
		
		
		
		private List<int> m_valueList;
		
		public GangConstConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			String valuestring = xmlObj.Attribute("value");
            // The list is created first and passed by ref, so the parser fills this instance.
            this.m_valueList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(valuestring,ref m_valueList);
		}

		/// <summary>
		/// Returns 0 when the attribute yielded no values, otherwise the first value.
		/// </summary>
		public int getFirstIntValue()
		{
			if(this.m_valueList.Count > 0)
			{
				return this.m_valueList[0];
			}
			return 0;
		}


        public String getFirstStringValue()
        {
            if (this.m_valueList.Count > 0)
            {
                return this.m_valueList[0].ToString();
            }
            return string.Empty;
        }
		
		/// <summary>
		/// Returns the stored list itself, so a caller's changes are seen by every later getter
		/// call.
		/// </summary>
		public List<int> getValueList()
		{
			return this.m_valueList;
		}
		
		
		/// <summary>
		/// Indices at or past Count give 0. For example, with values {5, 8}, index 1 gives 8 and
		/// index 2 gives 0.
		/// </summary>
		public int getValueBy(int index)
		{
			if(index < this.m_valueList.Count)
			{
				return this.m_valueList[index];
			}
			return 0;
		}

        /// <summary>
        /// Follows the same bounds rule as getValueBy, but a missing value yields an empty string
        /// and a found value is turned into text with ToString.
        /// </summary>
        public String getStringValueBy(int index)
        {
            if (index < this.m_valueList.Count)
            {
                return this.m_valueList[index].ToString();
            }
            return string.Empty;
        }
		
	}
}
