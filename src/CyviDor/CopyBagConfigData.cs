/*
 * Parses one copy bag row into fields: island and sea bag ids, elite spot, name, a list of copy
 * ids, an is_sub flag, the bag type, and open conditions from pre_id. Each pre_id entry is split
 * on '|' into a KeyValueVO. The open-condition getters scan that list for a key equal to a
 * CopyConfigData open type and return its value, or 0 when there is none. Attributes read with
 * int.Parse are required, so a missing one makes parsing throw.
 */
using System.Security;
using System.Collections.Generic;


namespace CyviDor
{
    public class CopyBagConfigData : BaseXmlConfigData
    {
        public static int XIN_SHOU_SHI_LIAN = 1000000;
        public const int BAG_TYPE_NORMAL = 1;   // 单人
        public const int BAG_TYPE_WANTED = 4;
        private int m_islandbag;
        private int m_seabag;
        private int m_sub;
        private string m_name;
        private List<int> m_copylist;
        private List<KeyValueVO> m_openConditionList;
        private int m_type;
        private int m_eilteSpot;
        public CopyBagConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
            m_copylist = new List<int>();

        }

        /// <summary>
        /// Does not call base.initData. m_id comes straight from the id attribute.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_islandbag = int.Parse(xmlObj.Attribute("islandbag"));
            m_seabag = int.Parse(xmlObj.Attribute("seabag"));
            m_eilteSpot = int.Parse(xmlObj.Attribute("elit_spot"));            
            m_name = xmlObj.Attribute("name");
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("list"), ref m_copylist);
            m_sub = int.Parse(xmlObj.Attribute("is_sub"));           
            m_openConditionList = new List<KeyValueVO>();
            List<string> strConditionList = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("pre_id"),ref strConditionList);
            foreach (string strCondition in strConditionList)
            {
                KeyValueVO kvo = new KeyValueVO(0,0);
                kvo.setKeyValue(strCondition, '|');
                m_openConditionList.Add(kvo);
            }           
            m_type = int.Parse(xmlObj.Attribute("copybag_type"));
        }

        public int getID()
        {
            return m_id;
        }

        public int getBagType()
        {
            return m_type;
        }

        public int getIsLandBag()
        {
            return m_islandbag;
        }

        public int getSeaBag()
        {
            return m_seabag;
        }

        public int getEliteSpot()
        {
            return m_eilteSpot;
        }

        /// <summary>
        /// Only is_sub equal to 1 counts; any other value, such as 2, gives false.
        /// </summary>
        public bool isSub()
        {
            if (m_sub == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first condition keyed OPEN_TYPE_PRE_COPY, or 0 when no such
        /// condition exists.
        /// </summary>
        public int getOpenPreCopyBagID()
        {
            foreach (KeyValueVO kvo in m_openConditionList)
            {
                if (kvo.m_key == CopyConfigData.OPEN_TYPE_PRE_COPY)
                {
                    return kvo.m_value;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same scan as getOpenPreCopyBagID, but for the OPEN_TYPE_TASK key.
        /// </summary>
        public int getOpenTaskID()
        {
            foreach (KeyValueVO kvo in m_openConditionList)
            {
                if (kvo.m_key == CopyConfigData.OPEN_TYPE_TASK)
                {
                    return kvo.m_value;
                }
            }
            return 0;
        }

        public List<KeyValueVO> getOpenCondition()
        {
            return m_openConditionList;
        }

        public string getName()
        {
            return m_name;
        }

        public List<int> getCopyList()
        {
            return m_copylist;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the list attribute produced no copy ids.
        /// </summary>
        public int getFirstCopyID()
        {
            return m_copylist[0];
        }
    }
}
