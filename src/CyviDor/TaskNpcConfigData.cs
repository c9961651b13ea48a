/*
 * Reads one task NPC row from XML: its NPC id and whether the row is handled on the client.
 */
using System.Security;
using CyviDor;

namespace CyviDor
{
	public class TaskNpcConfigData : BaseXmlConfigData
	{
		private int m_npcid;
		private bool m_client;

		public TaskNpcConfigData (SecurityElement xmlObj)
			: base (xmlObj)
		{

		}

		public override void initData (SecurityElement xmlObj)
		{
			m_id = int.Parse (xmlObj.Attribute ("id"));
			m_npcid = int.Parse (xmlObj.Attribute ("npcid"));
			// Rows default to client-side. Any positive is_server value marks them server-side,
			// and 0 or a negative value keeps the default.
			m_client = true;
			int val = int.Parse (xmlObj.Attribute ("is_server"));
			if (val > 0) {
				m_client = false;
			}
		}

		public bool isClient ()
		{
			return m_client;
		}

		public int getNpcID ()
		{
			return m_npcid;
		}
	}
}
