/*
 * Recharge product record. The constructor takes the id, and initData re-reads it and fills price,
 * points, limit, sort order, VIP range, drop lists, display text and several
 * ConfigDataUtility-read fields from one XML element. There are two parallel sets of text and
 * drops, the regular ones and the "first_" ones; getFDesc, getFShort, getFSubName, getFIconRes and
 * getFirstDropList return the latter. Until initData runs, fields read as null or 0, except the
 * two strings preset to empty.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class ReChargeConfigData : BaseXmlConfigData
    {
        public ReChargeConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        /// <summary>
        /// Charge type constants 1 to 3; initData stores the "type" attribute, which getChargeType
        /// returns.
        /// </summary>
        public static int NORMAL = 1;
        public static int MONTH_CARD = 2;
        public static int VIP_LIMIT = 3;
        private int m_param;
        private List<int> m_dropids;
        private int m_chargeType;
        private int m_chargePoints;
        private int m_fakePoints;
        private int m_xianJia;
        private string m_chargeName;
        private string m_fateName;
        private string m_name;
        private string m_desc;
        private string m_short;
        private string m_subName;
        private string m_firstdesc;
        private string m_firstshort;
        private string m_firstsubName;
        private string m_firsticonRes;
        private List<int> m_firstdropids;
        private int m_limit;
        private int m_sort;
        private KeyValueVO m_vipRange;
        private string m_iconRes;
        /// <summary>
        /// Preset to empty, but initData overwrites it with whatever
        /// ConfigDataUtility.getXmlAttribute returns.
        /// </summary>
        private string m_googleplay = string.Empty;
        private int waresid;
        private int coolpadid;
        private string m_appstore = string.Empty;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_param = int.Parse(xmlObj.Attribute("param"));
            m_chargeType = int.Parse(xmlObj.Attribute("type"));
            m_limit = int.Parse(xmlObj.Attribute("limit"));
            m_sort = int.Parse(xmlObj.Attribute("sort"));
            string strXianJia = xmlObj.Attribute("xianjia");
            // An empty "xianjia" stores 0 instead of reaching int.Parse, which throws
            // FormatException on empty text.
            if (!strXianJia.Equals(string.Empty))
            {
                m_xianJia = int.Parse(xmlObj.Attribute("xianjia"));
            }
            else
            {
                m_xianJia = 0;
            }
            string strids = xmlObj.Attribute("dropids");
            m_dropids = new List<int>();
            // Both drop lists are created fresh and then filled by parseMultiValueInt through ref.
            ConfigDataUtility.parseMultiValueInt(strids, ref m_dropids);
            string firststrids = xmlObj.Attribute("first_dropids");
            m_firstdropids = new List<int>();
            ConfigDataUtility.parseMultiValueInt(firststrids, ref m_firstdropids);
            // recharge_points and fake_points are parsed separately and returned by
            // getChargePoints and getFakePoints.
            m_chargePoints = int.Parse(xmlObj.Attribute("recharge_points"));
            m_fakePoints = int.Parse(xmlObj.Attribute("fake_points"));
            m_name = xmlObj.Attribute("name");
            m_subName = xmlObj.Attribute("subname");
            m_desc = xmlObj.Attribute("desc");
            m_short = xmlObj.Attribute("small_word");
            m_firstsubName = xmlObj.Attribute("first_subname");
            m_firstdesc = xmlObj.Attribute("first_desc");
            m_firstshort = xmlObj.Attribute("first_small_word");
            m_firsticonRes = xmlObj.Attribute("first_icon");
            m_chargeName = xmlObj.Attribute("charge_name");
            // The "zhekou" attribute is kept in m_fateName and returned by getFakeName.
            m_fateName = xmlObj.Attribute("zhekou");
            m_vipRange = new KeyValueVO(0, 0);
            string vipRange = xmlObj.Attribute("vip_range");
            // vip_range is parsed with '|'; getMinVip returns the resulting key and getMaxVip the
            // value.
            m_vipRange.setKeyValue(vipRange, '|');

            // These go through ConfigDataUtility rather than Attribute, so a missing attribute is
            // handled however that helper handles it.
            m_googleplay = ConfigDataUtility.getXmlAttribute(xmlObj, "googleplay");
            waresid = ConfigDataUtility.getIntXmlAttribute(xmlObj, "lenovo");
            coolpadid = ConfigDataUtility.getIntXmlAttribute(xmlObj, "coolpad");
            // The attribute name is a fixed prefix plus the key GameUrlConfig.getConfigKey(false)
            // returns, so the column read depends on that key when initData runs.
            m_appstore = ConfigDataUtility.getXmlAttribute(xmlObj, string.Format("appstore{0}", GameUrlConfig.getConfigKey(false)));
            
            m_iconRes = xmlObj.Attribute("icon");
        }


        public string getIconRes()
        {
            return m_iconRes;
        }
        public int getXianJia()
        {
            return m_xianJia;
        }
        public int getMinVip()
        {
            return m_vipRange.m_key;
        }
        public int getMaxVip()
        {
            return m_vipRange.m_value;
        }
        public int getSort()
        {
            return m_sort;
        }
        public string getChargeName()
        {
            return m_chargeName;
        }
        public string getFakeName()
        {
            return m_fateName;
        }
        public int getChargePoints()
        {
            return m_chargePoints;
        }
        public int getFakePoints()
        {
            return m_fakePoints;
        }
        /// <summary>
        /// Returns the list itself, so changes made by a caller show up in this record.
        /// </summary>
        public List<int> getDropList()
        {
            return m_dropids;
        }
        public List<int> getFirstDropList()
        {
            return m_firstdropids;
        }
        public string getDesc()
        {
            return m_desc;
        }
        public string getShort()
        {
            return m_short;
        }
        public string getFSubName()
        {
            return m_firstsubName;
        }
        public string getFDesc()
        {
            return m_firstdesc;
        }
        public string getFShort()
        {
            return m_firstshort;
        }
        public string getFIconRes()
        {
            return m_firsticonRes;
        }
        public string getSubName()
        {
            return m_subName;
        }
        public string getName()
        {
            return m_name;
        }
        public int getLimit()
        {
            return m_limit;
        }

        public int getParam()
        {
            return m_param;
        }

        public int getChargeType()
        {
            return m_chargeType;
        }

        public string getGooglePlay()
        {
            return m_googleplay;
        }

        public int getWaresid()
        {
            return waresid;
        }

        public int getCoolpad()
        {
            return coolpadid;
        }

        public string getAppStroe()
        {
            return m_appstore;
        }
    }
}
