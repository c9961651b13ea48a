/*
 * Builds one rank award entry from an XML element: numeric id, type and drop bag, a name, and a
 * range held in a KeyValueVO, each exposed through a getter.
 */
using System;
using CyviDor;
using System.Security; 

namespace CyviDor
{
public class RankAwardConfigData : BaseXmlConfigData
{
		private KeyValueVO  m_range;
		private String m_name;
		private int m_type;
		private int m_dropBag;

		public RankAwardConfigData(SecurityElement xmlObj):base(xmlObj){
		}
 
		public override void initData(SecurityElement xmlObj){
			// A missing or non-numeric id, type or dropbag makes int.Parse throw.
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_type = int.Parse(xmlObj.Attribute("type"));
			m_dropBag = int.Parse(xmlObj.Attribute("dropbag"));
			m_name = xmlObj.Attribute("name");
			// param1 is a "low|high" pair read into m_range as key and value.
			String rangeText = xmlObj.Attribute("param1");
			m_range  = new KeyValueVO(0, 0);
			m_range.setKeyValue(rangeText, '|');
		}
	
		public int getType()
		{
			return m_type;	
		}	

		public int getDrop()
		{
			return m_dropBag;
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
