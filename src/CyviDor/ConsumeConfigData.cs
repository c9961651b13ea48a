/*
 * Reads one cost row from XML: a channel, a discount and two lists of key/value pairs taken from
 * the a and s attributes. getAssetListBy and geSubListBy multiply those lists by a count into
 * reused scratch lists, so each call overwrites the list that the previous call to the same method
 * returned.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Security;

    public class ConsumeConfigData : BaseXmlConfigData
    {
        private int m_channel;
        private int m_discount;
        private List<KeyValueVO> m_assetList;
        private List<KeyValueVO> m_subList;
        private List<KeyValueVO> m_subCountList;
        /// <summary>
        /// Scratch lists are created on first use and cleared on each later call; a caller must
        /// copy a result before calling the same method again.
        /// </summary>
        private List<KeyValueVO> m_subTempList;
        private List<KeyValueVO> m_tempList;

        public ConsumeConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // Attributes id, c and d are required; int.Parse throws if any of them is absent or
            // not numeric.
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            this.m_channel = int.Parse(xmlObj.Attribute("c"));
            this.m_discount = int.Parse(xmlObj.Attribute("d"));
            this.m_assetList = new List<KeyValueVO>();
            List<string> srcData = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("a"), ref srcData);
            int count = srcData.Count;
            for (int i = 0; i < count; i++)
            {
                KeyValueVO item = new KeyValueVO(0, 0);
                item.setKeyValue(srcData[i], '|');
                this.m_assetList.Add(item);
            }
            this.m_subCountList = new List<KeyValueVO>();
            this.m_subList = new List<KeyValueVO>();
            List<string> subData = new List<string>();
            // Each s entry is parsed twice into two separate KeyValueVO objects, so the two lists
            // share no items and changing one leaves the other intact.
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("s"), ref subData);
            count = subData.Count;
            for (int j = 0; j < count; j++)
            {
                KeyValueVO subVO = new KeyValueVO(0, 0);
                subVO.setKeyValue(subData[j], '|');
                this.m_subList.Add(subVO);
                KeyValueVO subCountVO = new KeyValueVO(0, 0);
                subCountVO.setKeyValue(subData[j], '|');
                this.m_subCountList.Add(subCountVO);
            }
        }

        /// <summary>
        /// Builds new pairs with the same keys and values multiplied by count: a stored value of 5
        /// with count 3 gives 15. The stored pairs stay unchanged, count 0 gives all-zero values,
        /// and a product beyond int range wraps in the default unchecked context.
        /// </summary>
        public List<KeyValueVO> geSubListBy(int count)
        {
            if (this.m_subTempList == null)
            {
                this.m_subTempList = new List<KeyValueVO>();
            }
            else
            {
                this.m_subTempList.Clear();
            }
            for (int i = 0; i < this.m_subList.Count; i++)
            {
                KeyValueVO vo = this.m_subList[i];
                KeyValueVO item = new KeyValueVO(0, 0);
                item.m_key = vo.m_key;
                item.m_value = vo.m_value * count;
                this.m_subTempList.Add(item);
            }
            return this.m_subTempList;
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by a caller alter this row.
        /// </summary>
        public List<KeyValueVO> getAssetList()
        {
            return this.m_assetList;
        }

        /// <summary>
        /// The same scaling as geSubListBy, applied to the pairs from the a attribute and written
        /// into m_tempList.
        /// </summary>
        public List<KeyValueVO> getAssetListBy(int count)
        {
            if (this.m_tempList == null)
            {
                this.m_tempList = new List<KeyValueVO>();
            }
            else
            {
                this.m_tempList.Clear();
            }
            for (int i = 0; i < this.m_assetList.Count; i++)
            {
                KeyValueVO vo = this.m_assetList[i];
                KeyValueVO item = new KeyValueVO(0, 0);
                item.m_key = vo.m_key;
                item.m_value = vo.m_value * count;
                this.m_tempList.Add(item);
            }
            return this.m_tempList;
        }

        public int getChannel()
        {
            return this.m_channel;
        }

        public int getDiscount()
        {
            return this.m_discount;
        }

        public List<KeyValueVO> getSubList()
        {
            return this.m_subList;
        }
    }
}
