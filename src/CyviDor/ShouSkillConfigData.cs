using System;
using UnityEngine;
using System.Security;

namespace CyviDor
{
	/// <summary>
	/// A row for a Shou skill, holding only its id, icon, name and description. icon must be
	/// numeric or initData throws, while name and desc are stored unchecked.
	/// </summary>
	public class ShouSkillConfigData : BaseXmlConfigData
	{
		private string m_name;
		private string m_desc;
		private int m_icon;
		
		public ShouSkillConfigData(SecurityElement xmlObj) : base(xmlObj)
		{			
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			
			m_icon = int.Parse(xmlObj.Attribute("icon"));
			
			m_name = xmlObj.Attribute("name");
			m_desc = xmlObj.Attribute("desc");
		}
		
		/// <summary>
		/// Gets the icon identifier.
		/// </summary>
		/// <returns>
		/// The icon identifier.
		/// </returns>
		public int getIconID()
		{
			return m_icon;
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>
		/// The name.
		/// </returns>
		public string getName()
		{
			return m_name;
		}
		
		
		/// <summary>
		/// Gets the desc.
		/// </summary>
		/// <returns>
		/// The desc.
		/// </returns>
		public string getDesc()
		{
			return m_desc;
		}
	}
}
