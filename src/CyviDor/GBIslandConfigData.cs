/*
 * Parses one XML row of an idle island table: level, a visibility flag, fly and tree extra values,
 * and a name and description.
 */
using System.Security;

namespace CyviDor
{
	// 解读荒岛生存数据 tab_guaji_island.xml
	public class GBIslandConfigData : BaseXmlConfigData
	{
		private int 	m_level;
		private bool 	m_isShow;
		private int 	m_flyExtra;
		private int 	m_treeExtraDrop;
		private string 	m_name;
		private string 	m_desc;

		public GBIslandConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			// int.Parse throws if any numeric attribute is missing or is not an integer.
			m_id 	 = int.Parse(xmlObj.Attribute("id"));
			m_level  = int.Parse(xmlObj.Attribute("level"));
			int is_show = int.Parse(xmlObj.Attribute("is_show"));
			// Any positive is_show means shown; 0 or a negative value hides, so 2 gives true and
			// -1 gives false.
			if(is_show > 0){
				m_isShow = true;
			}else{
				m_isShow = false;
			}
			m_flyExtra = int.Parse(xmlObj.Attribute("fly_extra"));
			// tree_extra_drop backs getTreeDrop, and fly_extra backs getFlyExtra.
			m_treeExtraDrop = int.Parse(xmlObj.Attribute("tree_extra_drop"));
			m_name   = xmlObj.Attribute("name");
			m_desc   = xmlObj.Attribute("desc");
		}

		public int getLevel(){
			return m_level;
		}
		public bool isShow()
		{
			return m_isShow;
		}
		public int getFlyExtra(){
			return m_flyExtra;
		}
		public int getTreeDrop(){
			return m_treeExtraDrop;
		}
		public string getName(){
			return m_name;
		}
		public string getDesc(){
			return m_desc;
		}
	}
}
