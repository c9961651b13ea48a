/*
 * Holds one battle award template row: its template id, the win and lose drop ids, and a score
 * range.
 */
using System.Security;

namespace CyviDor
{
    public class BattleAwardTempleteConfigData : BaseXmlConfigData
    {

        private int m_tmpid;
        private int m_windrop;
        private int m_losedrop;

        //积分范围以最小积分为key，最大积分为value
        private KeyValueVO m_range;

        private KeyValueVO m_consume;

        public BattleAwardTempleteConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        /// <summary>
        /// Reads id, templete_id, win_drop and lose_drop with int.Parse, so each of them is
        /// required. base.initData is not called.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_tmpid = int.Parse(xmlObj.Attribute("templete_id"));
            m_windrop = int.Parse(xmlObj.Attribute("win_drop"));
            m_losedrop = int.Parse(xmlObj.Attribute("lose_drop"));
            m_range = new KeyValueVO(0, 0);
            // range is a single '|'-separated pair. For example, "100|200" gives key 100 and value
            // 200.
            m_range.setKeyValue(xmlObj.Attribute("range"), '|');
        }

        public int getTemplete()
        {
            return m_tmpid;
        }

        public int getWinDrop()
        {
            return m_windrop;
        }

        public int getLoseDrop()
        {
            return m_losedrop;
        }

        public KeyValueVO getRange()
        {
            return m_range;
        }
    }

}
