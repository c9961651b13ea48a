/*
 * Reads one role rank row from an XML element and turns its packed attributes into lookups keyed
 * by career id. initData first parses the scalar attributes. It then splits the multi-value
 * attributes into '|' key/value pairs, comma-split notice strings and one list of extra attributes
 * per career in CareerDefine.careerIdList. The getters read these structures, and most lookups
 * fall back to 0 or an empty list when a career has no entry.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor {
	public class RoleRankConfigData : BaseXmlConfigData {

        private int m_rank;
        private int m_rankInnerLevel;
        private int m_maxInnerStar;
        private int m_iconScale;

        /// <summary>
        /// Maps the career id given to getItemIDBy to an item id.
        /// </summary>
        private Dictionary<int, int> m_sendAvatarItemDic;
        private string m_name;
        
        /// <summary>
        /// Kept as a list, so duplicate keys survive and getGrowIdBy returns the first match.
        /// </summary>
        private List<KeyValueVO> m_growList;
        /// <summary>
        /// After initData this holds an entry for every career in CareerDefine.careerIdList, even
        /// when that career's attribute yields no pairs.
        /// </summary>
        private Dictionary<int, List<KeyValueVO>> m_careerExtraAttriList;
        private KeyValueVO m_consume;
        private List<string> m_rankUpNoticeList;
        /// <summary>
        /// Holds one StringVO per string in m_rankUpNoticeList, in the same order.
        /// </summary>
        private List<StringVO> m_rankUpNoticeVOList;

        public RoleRankConfigData(SecurityElement xmlObj)
            : base(xmlObj) {

        }

        public override void initData(SecurityElement xmlObj) {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_name = xmlObj.Attribute("name");
            m_rank = int.Parse(xmlObj.Attribute("rank"));
            m_rankInnerLevel = int.Parse(xmlObj.Attribute("inner_level"));
            m_maxInnerStar = int.Parse(xmlObj.Attribute("max_inner_star"));
            m_iconScale = int.Parse(xmlObj.Attribute("icon_scale"));
            m_sendAvatarItemDic = new Dictionary<int, int>();
            List<string> itemPairs = new List<string>();
            // Each piece is passed to setKeyValue with '|' as separator. If two pieces share a
            // key, the later one overwrites the earlier.
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("item_id"), ref itemPairs);

            foreach (string s in itemPairs) {
                KeyValueVO tmp = new KeyValueVO();
                tmp.setKeyValue(s, '|');
                m_sendAvatarItemDic[tmp.m_key] = tmp.m_value;
            }

            m_rankUpNoticeList = new List<string>();
            ConfigDataUtility.parseMultiKey(xmlObj.Attribute("big_rank_notice"), ref m_rankUpNoticeList);
            
            m_rankUpNoticeVOList = new List<StringVO>();
            // Each notice must split on ',' into at least two parts; otherwise tempList[1] throws
            // ArgumentOutOfRangeException.
            foreach (string s in m_rankUpNoticeList) {
                List<string> tempList = new List<string>();
                ConfigDataUtility.splitLite(s, ',', ref tempList);

                StringVO vo = new StringVO();
                vo.str1 = tempList[0];//别人
                vo.str2 = tempList[1];//自己
                m_rankUpNoticeVOList.Add(vo);
            }




            m_growList = new List<KeyValueVO>();

            List<string> gList = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("grow_id"), ref gList);
            foreach (string s in gList) {
                KeyValueVO tmp = new KeyValueVO();
                tmp.setKeyValue(s, '|');
                m_growList.Add(tmp);
            }

            m_careerExtraAttriList = new Dictionary<int, List<KeyValueVO>>();
            // The attribute name is built per career from the "extra_attri_" prefix, so each
            // career reads its own attribute.
            for (int i=0, iMax= CareerDefine.careerIdList.Length; i < iMax; ++i)
            {
                int career = CareerDefine.careerIdList[i];
                List<string> cList = new List<string>();
                List<KeyValueVO> kList = new List<KeyValueVO>();
                string key = StringUtils.combine("extra_attri_", career);
                ConfigDataUtility.parseMultiValue(xmlObj.Attribute(key), ref cList);
                foreach (string s in cList)
                {
                    KeyValueVO kv = new KeyValueVO();
                    kv.setKeyValue(s, '|');
                    kList.Add(kv);
                }
                // Every career gets an entry here, possibly an empty list, so getExtraAddonListBy
                // finds every listed career.
                m_careerExtraAttriList[career] = kList;
            }
            
            m_consume = new KeyValueVO();
            // consume holds a single '|' pair, not a multi-value list.
            m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');

        }

        public List<String> getBigRankNoticeList()
        {
            return this.m_rankUpNoticeList;
        }

        public List<StringVO> getBigRankNoticeListVO() {
            return this.m_rankUpNoticeVOList;
        }

        /// <summary>
        /// The level is the row id.
        /// </summary>
        public int getLevel() {
            return m_id;
        }

        public int getRank() {
            return m_rank;
        }

		public int geticonScale(){
			return m_iconScale;
		}

        public int getInnerLevel() {
            return m_rankInnerLevel;
        }

        public int getMaxInnerStar() {
            return m_maxInnerStar;
        }

        public string getName() {
            return m_name;
        }

        /// <summary>
        /// Returns 0 when the career has no item entry.
        /// </summary>
        public int getItemIDBy(int career) {
            if (this.m_sendAvatarItemDic.ContainsKey(career)) {
                return this.m_sendAvatarItemDic[career];
            }
            return 0;
        }

        public KeyValueVO getConsmue()
        {
            return m_consume;
        }

        /// <summary>
        /// Scans in configuration order and returns the first match, or 0 if none.
        /// </summary>
        public int getGrowIdBy(int career) {
            foreach (KeyValueVO kv in m_growList) {
                if (kv.m_key == career) {
                    return kv.m_value;
                }
            }
            return 0;
        }

        /// <summary>
        /// For a listed career this returns the stored list itself, so callers that change it
        /// change this config. Unlisted careers get a new empty list each call.
        /// </summary>
        public List<KeyValueVO> getExtraAddonListBy(int career) {
            if (this.m_careerExtraAttriList.ContainsKey(career)) {
                return this.m_careerExtraAttriList[career];
            }
            return new List<KeyValueVO>();
        }
    }	// end of RoleRankConfigData
}
