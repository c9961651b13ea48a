/*
 * Holds one shape color with its display name and code; getColorCode gathers the code of every
 * entry in the SHAPE_COLOR table into an array.
 */
using System;
using System.Security;
using CyviDor;

namespace CyviDor
{
public class GuessShapesColorConfigData : BaseXmlConfigData
	{
		
		private String m_shapeColor; 
		private String m_code ;

		public GuessShapesColorConfigData(SecurityElement xmlobj):base(xmlobj){
		}

		public override void initData(SecurityElement xmlObj){

		m_shapeColor = xmlObj.Attribute("name");
		m_code = xmlObj.Attribute("code");

		}

		public String getShapeColorName(){
			return m_shapeColor;	
		}	
		
		public String getShapeColorCode(){
			return m_code;
			}
		
		public static string[] getColorCode()
		{
			var colorDic = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.SHAPE_COLOR);
			
			string[] codes = new string[colorDic.Count];
			 
			// Each key is used directly as an array index, so the table's keys must run from 0 to
			// Count-1; three entries keyed 0, 1 and 2 fill codes[0] to codes[2].
			foreach(var item in colorDic)
			{
				int i = item.Key;
				GuessShapesColorConfigData ss = (GuessShapesColorConfigData)item.Value;
				codes[i] = ss.getShapeColorCode();
			}
			return codes;
		}
	}
}
