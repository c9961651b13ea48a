/*
 * Parses one level row of a gang member skill: the skill id it belongs to, its level, the required
 * building level, and two '|'-separated pairs for the cost and the added attribute. initData
 * reuses one local string for both pair attributes. The getters return the stored pairs
 * themselves.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮内成员技能等级配表格式解析类.
	/// </summary>
	public class GangRoleSkillLvConfigData : BaseXmlConfigData
	{
		private int skill_id;
		
		private int level;
		private int house_lv_need;
		private KeyValueVO consume;
		private KeyValueVO add_attri;
		
		public GangRoleSkillLvConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.skill_id =  int.Parse(xmlObj.Attribute("skill_id"));
			this.level = int.Parse(xmlObj.Attribute("level"));
			// Read from the "open_need_house5_lv" attribute and returned by getHouseNeed.
			this.house_lv_need = int.Parse(xmlObj.Attribute("open_need_house5_lv"));
			string value = xmlObj.Attribute("consume");
			this.consume = new KeyValueVO(0,0);
			this.consume.setKeyValue(value,'|');
			
			value = xmlObj.Attribute("add_attri");
			this.add_attri = new KeyValueVO(0,0);
			this.add_attri.setKeyValue(value,'|');
		}
		
		public int getSkillID()
		{
			return this.skill_id;
		}
		
		
		public int getLevel()
		{
			return this.level;
		}
		
		public int getHouseNeed()
		{
			return this.house_lv_need;
		}
		
		public KeyValueVO getAddAttri()
		{
			return this.add_attri;
		}
		public KeyValueVO getConsume()
		{
			return this.consume;
		}
	}
}
