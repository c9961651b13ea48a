/*
 * Holds one shape for the guessing game, reading its name and adj attributes as strings; initData
 * does not set an id.
 */
using System;
using System.Security;
using CyviDor;

namespace CyviDor
{
public class GuessShapesConfigData : BaseXmlConfigData
	{
		
		private String m_shape; 
		private String m_adj;
		public GuessShapesConfigData(SecurityElement xmlobj):base(xmlobj){
		}

		public override void initData(SecurityElement xmlObj){

		m_shape = xmlObj.Attribute("name");
		m_adj = xmlObj.Attribute("adj");

		}

		public String getShapeName(){
			return m_shape;	
		}	
		
		public String getShapAdj(){
			return m_adj;
			}
	}
}
