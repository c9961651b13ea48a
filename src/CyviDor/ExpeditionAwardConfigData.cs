/*
 * Holds one expedition reward row: its stage, the drop id granted, a separate drop id used for
 * display, and a level range read as "min|max" into a KeyValueVO.
 */
using System.Security;

namespace CyviDor
{
    public class ExpeditionAwardConfigData : BaseXmlConfigData
    {
        private int m_spot;//关卡
        private int m_dropID;//奖励
		private int m_showdropID;//领取奖品，show
        private KeyValueVO m_range;//最低等级-最高等级
        public ExpeditionAwardConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        override public void initData(SecurityElement xmlObj)
        {
            // Each numeric attribute is read with int.Parse, so a missing or non-numeric id, spot,
            // drop or show_drop throws. level_range is split on '|' by KeyValueVO.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_spot = int.Parse(xmlObj.Attribute("spot"));
            m_dropID = int.Parse(xmlObj.Attribute("drop"));
            m_showdropID = int.Parse(xmlObj.Attribute("show_drop"));
            m_range = new KeyValueVO(0, 0);
            m_range.setKeyValue(xmlObj.Attribute("level_range"), ConfigDataUtility.MULTI_KEY_SPLIT);
        }

        public int getSpotID()
        {
            return m_spot;
        }
		public int getShowDrop()
		{
			return m_showdropID;
		}
        public int getDrop()
        {
            return m_dropID;
        }

        public KeyValueVO getLvRange()
        {
            return m_range;
        }
    }
}
