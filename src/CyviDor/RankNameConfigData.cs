/*
 * Names a band of ranks: each record holds a name and an inclusive range, and getConfig finds the
 * record whose range covers a given rank.
 */
using System;
using CyviDor;
using System.Security; 

namespace CyviDor
{
public class RankNameConfigData : BaseXmlConfigData
{
		private KeyValueVO  m_range;
		private String m_name;
		
		public RankNameConfigData(SecurityElement xmlObj):base(xmlObj){
		}
		
		public static int TYPE_1 = 1;
		
		/// <summary>
		/// Scans the RANK_NAME table and returns the first entry where m_key &lt;= rank &lt;=
		/// m_value, or null if none covers it; rank 5 matches a range with m_key 4 and m_value 10.
		/// </summary>
		public static RankNameConfigData getConfig(int rank)
		{
			var dic =  CDMC.instance.getDataArray((int)ConfigDataType.RANK_NAME);
			foreach( RankNameConfigData value in  dic.Values)
			{
				if(rank >= value.getRange().m_key && rank <= value.getRange().m_value)
					return value;
			}
			return null;
		}

		public override void initData(SecurityElement xmlObj){
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_name = xmlObj.Attribute("name");
			String rangeStr = xmlObj.Attribute("range");
			m_range = new KeyValueVO(0, 0);
			m_range.setKeyValue(rangeStr, '|');
		}

		public String getName()
		{
			return m_name;
		}

		public KeyValueVO getRange()
		{
			return m_range;
		}
}
}
