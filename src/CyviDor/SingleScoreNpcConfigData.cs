/*
 * Reads one score-NPC row from XML: level, a win count taken from the rule attribute, a list of
 * NPC ids and an optional name.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
	public class SingleScoreNpcConfigData : BaseXmlConfigData
	{
		private string m_name = string.Empty;
		private int m_level;
		private int m_winCount;
		private List<int> m_npcList;

		public SingleScoreNpcConfigData (SecurityElement xmlObj)
			: base (xmlObj)
		{

		}

		public override void initData (SecurityElement xmlObj)
		{
			// id, level and rule must be present and numeric, because int.Parse throws otherwise.
			m_id = int.Parse (xmlObj.Attribute ("id"));
			
			m_level = int.Parse (xmlObj.Attribute ("level"));
			m_winCount = int.Parse (xmlObj.Attribute ("rule"));
			// Created before parsing, so getNpcList never returns null after initData has run.
			m_npcList = new List<int> ();
			ConfigDataUtility.parseMultiValueInt (xmlObj.Attribute ("npc_ids"), ref m_npcList);
			m_name = ConfigDataUtility.getXmlAttribute (xmlObj, "name");
		}

		public List<int> getNpcList ()
		{
			return m_npcList;
		}

		public int getWinCount ()
		{
			return m_winCount;
		}

		public int getLevel ()
		{
			return m_level;
		}

		public string getName ()
		{
			return m_name;
		}
	}
}
