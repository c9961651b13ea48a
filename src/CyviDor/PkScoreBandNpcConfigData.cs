/*
 * Reads one score-band row from XML: a level, a win count, a list of NPC ids and a display name.
 * Each of these is exposed by a plain getter.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class PkScoreBandNpcConfigData : BaseXmlConfigData
    {
        private string m_name = string.Empty;
        private int m_level;
        private int m_winCount;
        private List<int> m_npcList;

        public PkScoreBandNpcConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));

            m_level = int.Parse(xmlObj.Attribute("level"));
            // The win count comes from the rule attribute. id, level and rule are parsed with
            // int.Parse, so each must be present and numeric.
            m_winCount = int.Parse(xmlObj.Attribute("rule"));
            // The list is created before parsing, so getNpcList returns a list rather than null
            // once initData has run.
            m_npcList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("npc_ids"), ref m_npcList);
            m_name = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
        }

        public List<int> getNpcList()
        {
            return m_npcList;
        }

        public int getWinCount()
        {
            return m_winCount;
        }

        public int getLevel()
        {
            return m_level;
        }

        public string getName()
        {
            return m_name;
        }
    }
}
