/*
 * Parses one ship row: id, quality, rob count, icon, base cooldown, required volume and speed, a
 * name, and a '|'-separated speed-up cost pair. getNameHtml colors the name at call time from the
 * quality, using QualityDefinePlugin.getQualityColorTap and ConfigDataUtility.getColorText. The
 * other getters return stored values.
 */
using System;
using System.Security;
namespace CyviDor
{
    /// <summary>
    /// 船配表格式解析类.
    /// </summary>
    public class ShipConfigData : BaseXmlConfigData
    {
        private int m_icon;
        private int m_quality;
        private int m_robcount;
        private int m_basecd;
        private int m_needShipVolume;
        private int m_needShipSpeed;
        private KeyValueVO m_speedupConsume;
        private String m_name;

        public ShipConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        { }

        public override void initData(SecurityElement xmlObj)
        {
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            this.m_quality = int.Parse(xmlObj.Attribute("quality"));
            this.m_robcount = int.Parse(xmlObj.Attribute("rob_count"));
            this.m_icon = int.Parse(xmlObj.Attribute("icon"));
            this.m_basecd = int.Parse(xmlObj.Attribute("cd"));
            this.m_needShipVolume = int.Parse(xmlObj.Attribute("need_ship_volume"));
            this.m_needShipSpeed = int.Parse(xmlObj.Attribute("need_ship_speed"));
            this.m_name = xmlObj.Attribute("name");
            String s = xmlObj.Attribute("speed_up_consume");
            m_speedupConsume = new KeyValueVO(0, 0);
            m_speedupConsume.setKeyValue(s, '|');
        }

        /// <summary>
        /// Returns the speed-up cost read from "speed_up_consume".
        /// </summary>
        public KeyValueVO getConsume()
        {
            return this.m_speedupConsume;
        }

        public String getName()
        {
            return this.m_name;
        }

        /// <summary>
        /// Built on each call rather than cached, unlike the donation name, which is built once in
        /// initData. Quality 3 picks the quality 3 tag, and a quality outside 1 to 7 falls back to
        /// the default tag.
        /// </summary>
        public String getNameHtml()
        {
            String color = QualityDefinePlugin.getQualityColorTap(this.m_quality);
            return ConfigDataUtility.getColorText(this.m_name, color);
        }

        public int getNeedShipVolume()
        {
            return this.m_needShipVolume;
        }

        public int getneedShipSpeed()
        {
            return this.m_needShipSpeed;
        }

        /// <summary>
        /// Returns the value of the "cd" attribute unchanged.
        /// </summary>
        public int getCD()
        {
            return this.m_basecd;
        }

        public int getIcon()
        {
            return this.m_icon;
        }

        public int getQuality()
        {
            return this.m_quality;
        }

        public int getRobCount()
        {
            return this.m_robcount;
        }
    }
}
