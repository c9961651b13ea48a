/*
 * Reads one equipment rank step from XML: type, quality, resource id, rank level, plus value and a
 * consume pair. initData also builds a display string colored by quality through
 * QualityDefinePlugin and ConfigDataUtility. The getters return these values unchanged.
 */
using System.Security;
namespace CyviDor 
{
	public class EquipRankConfigData : BaseXmlConfigData
	{
		private int m_equipType;
		private int m_rankLevel;
		private int m_plus;
		private int m_quailty;
		private int m_resid;
		private string m_htmName;
		private KeyValueVO m_consume;

		public EquipRankConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}
		
		override public void initData(SecurityElement xmlObj)
		{
			m_id=int.Parse(xmlObj.Attribute("id"));
			m_equipType=int.Parse(xmlObj.Attribute("equip_type"));
			m_quailty=int.Parse(xmlObj.Attribute("quality"));
			m_resid=int.Parse(xmlObj.Attribute("res_id"));
			m_rankLevel=int.Parse(xmlObj.Attribute("rank_level"));
			m_plus=int.Parse(xmlObj.Attribute("plus"));

			string color=QualityDefinePlugin.getQualityColorTap(m_quailty);
			// showName stays empty, so the display text is built only from "+" and m_plus when
			// plus is above zero, and only from empty strings otherwise. The quality color is the
			// only other part of the result.
			string showName="";
			if(m_plus>0)
			{
				m_htmName=ConfigDataUtility.getColorText(StringUtils.combine(showName,"+",m_plus),color);
			}
			else
			{
				m_htmName=ConfigDataUtility.getColorText(StringUtils.combine(showName,""),color);
			}

			m_consume=new KeyValueVO(0,0);
			m_consume.setKeyValue(xmlObj.Attribute("comsume"),'|');
		}

		public int getType()
		{
			return m_equipType;
		}

		public int getQuailty()
		{
			return m_quailty;
		}

		public int getRank()
		{
			return m_rankLevel;
		}

		public int getPlus()
		{
			return m_plus;
		}

		public int getResID()
		{
			return m_resid;
		}

		public string getHtmlName()
		{
			return m_htmName;
		}

		public KeyValueVO getConsmue()
		{
			return m_consume;
		}
		
}
}
