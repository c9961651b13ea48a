/*
 * Holds one kaifu type row: whether it is open, its name, its desc and its sub_list ids. It also
 * carries type codes and a range test over them.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class KaiFuTypeConfigData : BaseXmlConfigData
	{
		/// <summary>
		/// Has no initializer, so NONE is 0, below every other code.
		/// </summary>
		public static int NONE;
		public static int K_RANK = 1;							//排行
		public static int K_ROTATE = 2;						//轮盘
		public static int K_LEVEL = 3;
		public static int K_NPET_FOSTER = 4;			//妖灵培养
		public static int K_NPET_RANK = 5;				//妖灵排行
		public static int K_NPET_STAR = 6;				//妖灵升星
		public static int K_WEAPON_FOSTER = 7;		//神兵培养
		public static int K_WEAPON_RANK = 8;			//神兵排行


		/// <summary>
		/// Returns true for the inclusive range K_LEVEL to K_WEAPON_RANK, which is 3 to 8. K_RANK
		/// (1), K_ROTATE (2), NONE (0) and anything above 8 give false.
		/// </summary>
		public static bool isPersonRange(int type)
		{
			if (type >= K_LEVEL && type <= K_WEAPON_RANK)
				return true;
			return  false;
		}

		private bool m_isOpen;
		private string m_name;
		private string m_desc;
		private List<int> m_paramList;
		public KaiFuTypeConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}

		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			// Any positive isopen value counts as open, so 1 and 2 both give true, while 0 and
			// negative values give false.
			int isopen = int.Parse(xmlObj.Attribute("isopen"));
			m_isOpen = false;
			if (isopen > 0)
			{
				m_isOpen = true;
			}
			m_name = xmlObj.Attribute("name");
			m_desc = xmlObj.Attribute("desc");
			m_paramList = new List<int>();
			string subList = xmlObj.Attribute("sub_list");
			ConfigDataUtility.parseMultiValueInt(subList, ref m_paramList);
		}

		/// <summary>
		/// Returns the first sub_list id, or 0 when sub_list yields no ids.
		/// </summary>
		public int getFirstParam()
		{
			if(m_paramList.Count > 0)
			{
				return m_paramList[0];
			}
			return 0;
		}

		public List<int> getParamList()
		{
			return m_paramList;
		}

		public bool isOpen()
		{
			return m_isOpen;
		}

		public string getDesc()
		{
			return m_desc;
		}

		public string getName()
		{
			return m_name;
		}
	}
}
