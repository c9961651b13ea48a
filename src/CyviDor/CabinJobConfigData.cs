/*
 * Parses one XML row of a cabin job table: name, description, member limit, cooldown, experience
 * gained and cabin type, each returned by a getter.
 */
using System.Security;

namespace CyviDor
{
	public class CabinJobConfigData : BaseXmlConfigData
	{
		public const int CABIN_START	= 0;
		public const int CABIN_END 		= 9;

		// ============ private var =============
		private string m_Name;
		private string m_Desc;
		private int m_limitCount;
		private int m_cd;
		private int m_addExp;
		private int m_cabinType;
		
		public CabinJobConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			// Every numeric field uses int.Parse, so each of these attributes must be present and
			// an integer.
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_Name = xmlObj.Attribute("name");
			m_Desc = xmlObj.Attribute("desc");
			m_limitCount = int.Parse(xmlObj.Attribute("limit_count"));
			m_cd = int.Parse(xmlObj.Attribute("cd"));
			// The job_exp attribute feeds getAddExp, and type feeds getCabinType.
			m_addExp = int.Parse(xmlObj.Attribute("job_exp"));
			m_cabinType = int.Parse(xmlObj.Attribute("type"));
		}

		//获取船舱类型
		public int getCabinType()
		{
			return m_cabinType;
		}

		//船舱人员上限
		public int getLimitCount()
		{
			return m_limitCount;
		}

		//cd
		public int getCD()
		{
			return m_cd;
		}

		//处理增加经验值
		public int getAddExp()
		{
			return m_addExp;
		}

		public string getName()
		{
			return m_Name;
		}

		public string getDesc()
		{
			return m_Desc;
		}
	}
}
