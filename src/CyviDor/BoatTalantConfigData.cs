/*
 * Parses one XML row of a boat talent table: type, level, the activity id it belongs to, and
 * description and intro text.
 */
using System.Security;

namespace CyviDor
{
	// 解读战船的天赋表
	public class BoatTalantConfigData : BaseXmlConfigData
	{
		/// <summary>
		/// Talent type numbers to compare with getType.
		/// </summary>
		public static int MONEY = 1; // 金币
		public static int RADAR = 2; // 范围
		public static int VOLUME = 3; // 声量
		
		// ============ private var =============
		private int type;
		private int level;
		private int active;		
		private string desc;
		private string intro;
		
		public BoatTalantConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			// All four numbers use int.Parse, so a missing or non-numeric attribute throws.
			m_id = int.Parse(xmlObj.Attribute("id"));
			type = int.Parse(xmlObj.Attribute("type"));
			level = int.Parse(xmlObj.Attribute("level"));
			// The active attribute is returned by getBoatActiveID.
			active = int.Parse(xmlObj.Attribute("active"));
			desc = xmlObj.Attribute("desc");
			intro = xmlObj.Attribute("intro");
		}
		
		//------------------- 属性函数列表 ------------------- 
		public string getIntro()
		{
			return intro;
		}
		
		public string getDesc()
		{
			return desc;
		}
		
		public int getType()
		{
			return type;
		}
		
		public int getLevel()
		{
			return level;
		}
		
		public int getBoatActiveID()
		{
			return active;
		}
	}
}
