/*
 * Reads a drop bag from XML. The short attributes t, v and n give the drop type, drop count and a
 * flag, and d holds a list of entries that are each parsed with '|' into a KeyValueVO. Callers
 * read the list whole or by index.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
public class DropBagConfigData : BaseXmlConfigData
{

		public const int TYPE_RANDOM=1;
		public const int TYPE_ALL=2;
		private int m_dropType;
		private int m_dropCount;
		private int m_dropnow;
		private List<KeyValueVO> m_dropKeyValueList;

		public DropBagConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}

		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			m_dropType=int.Parse(xmlObj.Attribute("t"));
			m_dropCount=int.Parse(xmlObj.Attribute("v"));
			m_dropnow=int.Parse(xmlObj.Attribute("n"));
			m_dropKeyValueList=new List<KeyValueVO>();
			List<string> dropList=new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("d"),ref dropList);
			for(int i=0,len=dropList.Count;i<len;i++)
			{
				KeyValueVO drop=new KeyValueVO(0,0);
				drop.setKeyValue(dropList[i],'|');

				m_dropKeyValueList.Add(drop);
			}
		}

		/// <summary>
		/// True only when the n attribute parsed above zero.
		/// </summary>
		public bool isCareerLevelDrop()
		{
			if(m_dropnow>0)
			{
				return true;
			}
			return false;
		}
		
		public int getDropType()
		{
			return m_dropType;
		}
		
		public int getDropCount()
		{
			return m_dropCount;
		}
		
		public List<KeyValueVO> getDropList()
		{
			return m_dropKeyValueList;
		}

		/// <summary>
		/// Indices at or past the list length return null; a negative index is not checked and
		/// throws from the List indexer.
		/// </summary>
		public KeyValueVO getDropKeyValueBy(int index)
		{
			if(index<m_dropKeyValueList.Count)
			{
				return m_dropKeyValueList[index];
			}
			return null;
		}


}
}
