/*
 * Holds one secret copy row and also keeps a static index from floor number to row. Each initData
 * call registers its row under its floor unless that floor already has one, so the first loaded
 * row per floor wins. getDataByFloor reads that index. clear() empties it, and it should run
 * before rows are loaded again so that new rows can take their floors.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class SecretCopyConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Shared by all instances. It is filled by initData and emptied only by clear().
        /// </summary>
        public static Dictionary<int, SecretCopyConfigData> dictFloor2ConfigData =
            new Dictionary<int, SecretCopyConfigData>();

        public static void clear()
        {
            dictFloor2ConfigData.Clear();
        }

        public SecretCopyConfigData(SecurityElement xmlObj) : base(xmlObj) { }

        int m_fullProgress;
        int m_floor;
        int m_needSecs;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_fullProgress = int.Parse(xmlObj.Attribute("full_progress"));
            m_floor = int.Parse(xmlObj.Attribute("floor"));
            m_needSecs = int.Parse(xmlObj.Attribute("need_secs"));
            // Rows for a floor that is already registered are still parsed, but they are not
            // indexed, so getDataByFloor never returns them.
            if (!dictFloor2ConfigData.ContainsKey(m_floor))
            {
                dictFloor2ConfigData.Add(m_floor, this);
            }
        }

        public int getID()
        {
            return m_id;
        }

        public int getFloor()
        {
            return m_floor;
        }

        public int getFullProgress()
        {
            return m_fullProgress;
        }

        public int getNeedSecs()
        {
            return m_needSecs;
        }

        /// <summary>
        /// Uses the indexer, so an unregistered floor throws KeyNotFoundException instead of
        /// returning null.
        /// </summary>
        public static SecretCopyConfigData getDataByFloor(int floor)
        {
            return dictFloor2ConfigData[floor];
        }
    }
}
