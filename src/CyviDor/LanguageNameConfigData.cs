/*
 * Holds per-career name texts and a list of symbol strings read from one XML element. initData
 * walks CareerDefine.careerIdList and fills two dictionaries keyed by career id, which
 * getSureByCareer and getNameByCareer then look up.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguageNameConfigData : BaseXmlConfigData
	{
		public LanguageNameConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }

		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);

			int nCareer = 0;
			for(int i = 0, iMax = CareerDefine.careerIdList.Length; i < iMax; ++i)
			{
				nCareer = CareerDefine.careerIdList[i];
				// Attribute names are built from a prefix and the career id with
				// StringUtils.combine. Dictionary.Add throws if careerIdList holds the same id
				// twice.
				this.m_sures.Add(nCareer, ConfigDataUtility.getXmlAttribute(xmlObj, StringUtils.combine("sure_", nCareer)));
				this.m_names.Add(nCareer, ConfigDataUtility.getXmlAttribute(xmlObj, StringUtils.combine("name_", nCareer)));
			}

			string fuhaoStr = ConfigDataUtility.getXmlAttribute(xmlObj, "fuhao");
			m_fuhaoList = new List<string>();
			ConfigDataUtility.parseMultiValue(fuhaoStr, ref this.m_fuhaoList);
		}

		public List<string> getFuhaoList()
		{
			return this.m_fuhaoList;
		}
		
		/// <summary>
		/// Returns an empty string for any career id that was not in careerIdList when initData
		/// ran.
		/// </summary>
		public string getSureByCareer(int career)
		{
			if(this.m_sures.ContainsKey(career))
			{
				return this.m_sures[career];
			}
			return string.Empty;
		}

		public string getNameByCareer(int career)
		{
			if(this.m_names.ContainsKey(career))
			{
				return this.m_names[career];
			}
			return string.Empty;
		}

		private List<string> m_fuhaoList;
		private Dictionary<int, string> m_sures = new Dictionary<int, string>();
		private Dictionary<int, string> m_names = new Dictionary<int, string>();
	}
}
