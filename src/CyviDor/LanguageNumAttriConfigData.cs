/*
 * Holds one numeric-attribute text entry from an XML element. It keeps value and description
 * strings, a list of integer path ids and a list of icon names, and each list is parsed from one
 * multi-value attribute.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguageNumAttriConfigData : BaseXmlConfigData
	{
		public LanguageNumAttriConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }

		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			this.m_value = ConfigDataUtility.getXmlAttribute(xmlObj, "value");
			this.m_desc = ConfigDataUtility.getXmlAttribute(xmlObj, "desc");
			// Fresh lists are created before parsing, so a repeated initData call does not keep
			// values from an earlier parse.
			this.m_paths = new List<int>();
			this.m_icons = new List<string>();
			ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "paths"), ref this.m_paths);
			ConfigDataUtility.parseMultiValue(ConfigDataUtility.getXmlAttribute(xmlObj, "icon_name"), ref this.m_icons);
		}

		public string getValue()
		{
			return this.m_value;
		}

		public string getDesc()
		{
			return this.m_desc;
		}

		public List<int> getPaths()
		{
			return this.m_paths;
		}

		/// <summary>
		/// Returns 0 instead of throwing for a negative index or one past the end, e.g. index 2 of
		/// a two-element list.
		/// </summary>
		public int getPathAt(int index)
		{
			if(index < 0 || index >= m_paths.Count)
			{
				return 0;
			}
			return this.m_paths[index];
		}

		public List<string> getIcons()
		{
			return this.m_icons;
		}

		private string m_value = string.Empty;
		private string m_desc = string.Empty;
		private List<int> m_paths = new List<int>();
		private List<string> m_icons = new List<string>();
	}
}
