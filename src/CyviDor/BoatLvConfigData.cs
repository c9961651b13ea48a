/*
 * Parses one XML row of a boat level table: upgrade gold, award model, icon number and name,
 * member and kick limits, an exp range pair, and a list of cabin job ids read from cabin_job by
 * parseMultiValueInt. getCabinJobBy looks up a job id by cabin index.
 */
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
	// 解读战船的等级经验表
	public class BoatLvConfigData : BaseXmlConfigData
	{
		//引用类成员
		private int m_upGold;

		private List<int> m_cabinList;

		private int m_awardModel;

		//数值类成员
		private int m_memberCount;
		private int m_icon;
		private int m_kickMemberCount;
		private KeyValueVO m_expRange;
		private string m_iconName;
		
		public BoatLvConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			// getNeedGold returns this gang_gold value.
			m_upGold = int.Parse(xmlObj.Attribute("gang_gold"));
			m_awardModel = int.Parse(xmlObj.Attribute("award_model"));
			m_icon = int.Parse(xmlObj.Attribute("icon"));
			m_iconName = xmlObj.Attribute("icon_name");
			
			m_cabinList = new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("cabin_job"),ref m_cabinList);

			m_memberCount = int.Parse(xmlObj.Attribute("max_member"));
			m_kickMemberCount = int.Parse(xmlObj.Attribute("kick_captain_member"));
			m_expRange = new KeyValueVO(0, 0);
			m_expRange.setKeyValue(xmlObj.Attribute("exp_range"),'|');
		}

		//------------------- 属性函数列表 -------------------
		public KeyValueVO getExpRange()
		{
			return m_expRange;
		}

		public string getIconName()
		{
			return m_iconName;
		}
		
		public int getKickMemberCount()
		{
			return m_kickMemberCount;
		}

		public int getMemberCount()
		{
			return m_memberCount;
		}

		public int getNeedGold()
		{
			return m_upGold;
		}

		public int getIcon()
		{
			return m_icon;
		}     

		public int getAwardModel()
		{
			return m_awardModel;
		}

		public List<int> getCanbinList()
		{
			return m_cabinList;
		}

		public int getCabinJobBy(int cabinIndex)
		{
			// Indexes at or past the list length return 0, so with three jobs, index 3 gives 0.
			// Negative indexes reach the List indexer, which throws ArgumentOutOfRangeException.
			if(cabinIndex>=m_cabinList.Count)
			{
				return 0;
			}

			return m_cabinList[cabinIndex];
		}
	}
}
