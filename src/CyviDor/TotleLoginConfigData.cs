/*
 * Cumulative login reward record whose id doubles as the day number. initData reads the drop bag,
 * the VIP level needed for the multiplied reward, and the multiplier itself. The class also
 * declares six state constants, NOT_OPEN through NEED_VIP_GAIN_ONE_MORE, valued 1 to 6.
 */
using System;
using System.Security;

namespace CyviDor
{
    public class TotleLoginConfigData : BaseXmlConfigData
    {

        public TotleLoginConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public const int NOT_OPEN = 1;
        public const int GAIN_YET = 2;
        public const int CAN_GAIN_DOUBLE = 3;
        public const int CAN_GAIN_SINGLE = 4;
        public const int CAN_GAIN_ONE_MORE = 5;
        public const int NEED_VIP_GAIN_ONE_MORE = 6;
        private int m_dropBag;
        private int m_mutiNeedVip;
        private int m_mutiPlus;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropBag = int.Parse(xmlObj.Attribute("drop_bag"));
            m_mutiNeedVip = int.Parse(xmlObj.Attribute("vip_level"));
            m_mutiPlus = int.Parse(xmlObj.Attribute("vip_multiple"));
        }

        /// <summary>
        /// Returns m_id, which the constructor and then initData both set from "id".
        /// </summary>
        public int getDay()
        {
            return m_id;
        }

        public int getDropBag()
        {
            return m_dropBag;
        }

        public int getNeedVip()
        {
            return m_mutiNeedVip;
        }

        public int getMutiPlus()
        {
            return m_mutiPlus;
        }
    }
}
