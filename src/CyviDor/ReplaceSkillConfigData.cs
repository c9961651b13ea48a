using System;
using UnityEngine;
using System.Security;

namespace CyviDor {
	/// <summary>
	/// A replacement-skill row: name, description, type, career, icon and how it opens.
	/// </summary>
	public class ReplaceSkillConfigData:BaseXmlConfigData {
		/// <summary>
		/// Values that can appear in open_condition to choose how the skill opens.
		/// </summary>
		public const int OPEN_TYPE_LEVEL = 1;
		public const int OPEN_TYPE_RANKUP = 2;
		
		private string m_name;
		private string m_desc;
		
		private int m_skilltype;
		private int m_career;
		private int m_icon;
		
		private KeyValueVO m_openCondition;

		public ReplaceSkillConfigData(SecurityElement xmlObj):base(xmlObj) {
			
		}
		
		public override void initData(SecurityElement xmlObj) {
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_skilltype = int.Parse(xmlObj.Attribute("type"));
			
			m_career = int.Parse(xmlObj.Attribute("role_id"));
			m_icon = int.Parse(xmlObj.Attribute("icon"));
			
			// name and desc are kept as raw attribute text, without int parsing, so they may be
			// empty or null.
			m_name = xmlObj.Attribute("name");
			m_desc = xmlObj.Attribute("desc");
			

			m_openCondition = new KeyValueVO(0, 0);
			// open_condition holds three parts split on '|' and is read with setThreeKeyValue,
			// unlike the two-part fields elsewhere.
			m_openCondition.setThreeKeyValue(xmlObj.Attribute("open_condition"), '|');

			
		}
		/// <summary>
		/// Gets the career.
		/// </summary>
		/// <returns>
		/// The career.
		/// </returns>
		public int getCareer() {
			return m_career;
		}
		/// <summary>
		/// Gets the icon identifier.
		/// </summary>
		/// <returns>
		/// The icon identifier.
		/// </returns>
		public int getIconID() {
			return m_icon;
		}
		/// <summary>
		/// Gets the type of the skill.
		/// </summary>
		/// <returns>
		/// The skill type.
		/// </returns>
		public int getSkillType() {
			return m_skilltype;
		}
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>
		/// The name.
		/// </returns>
		public string getName() {
			return m_name;
		}
		/// <summary>
		/// Gets the desc.
		/// </summary>
		/// <returns>
		/// The desc.
		/// </returns>
		public string getDesc() {
			return m_desc;
		}
		/// <summary>
		/// Gets the open condition.
		/// </summary>
		/// <returns>
		/// The open condition.
		/// </returns>
		public KeyValueVO getOpenCondition() {
			return m_openCondition;
		}
	}
}
