/*
 * Builds an achievement category from one XML element: its id, sort order, name, whether it shows
 * in awards, and the list of achievement ids it groups.
 */
using System;
using System.Security;
using CyviDor;
using System.Collections.Generic;

namespace CyviDor
{
    /*
     * <id id="1"
                    sort="1"
                    name="level"
                    show_in_award="1"
                    achieve_ids="1,2,3,4,5"/>
     */
    public class AchieveTypeConfigData:BaseXmlConfigData
    {
        public static int LEVEL = 1;
        private bool show;
        private int sort;
        private List<int> achieve_ids;
        private String name;

        public AchieveTypeConfigData(SecurityElement obj):base(obj){
        }

		public override void initData(SecurityElement xmlObj){
			m_id = Int32.Parse(xmlObj.Attribute("id"));
			sort = Int32.Parse(xmlObj.Attribute("sort"));
			achieve_ids = new List<int>();
			// The list is created fresh on each initData call and then filled from the achieve_ids
			// attribute, with ',' as the separator.
			ConfigDataUtility.splitIntLite(xmlObj.Attribute("achieve_ids"),',',ref achieve_ids);
			name = xmlObj.Attribute("name");
			show = false;
			int showInAward = Int32.Parse(xmlObj.Attribute("show_in_award"));
			// Any value above zero turns show on; 0 or a negative value leaves it false.
			if(showInAward > 0)
			{	
				show = true;
			}
		}

        public bool isShow()
        {
            return show;
        }

        public String getName()
        {
            return name;
        }

        public int getSort()
        {
            return sort;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that edits it edits this record.
        /// </summary>
        public List<int> getAchieveIDs()
        {
            return achieve_ids;
        }
    }
}
