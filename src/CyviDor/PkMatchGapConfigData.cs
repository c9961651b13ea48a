/*
 * Reads one matchmaking-gap row from XML: upper and lower level gaps, a flag for fighting top
 * players, a rank range and an optional refresh-consume id. The numeric attributes other than
 * refresh_consume are required, because int.Parse throws on absent or non-numeric text.
 */
using System.Security;

namespace CyviDor
{
	public class PkMatchGapConfigData : BaseXmlConfigData
	{
		private int m_levelGapTop;
		private int m_levelGapBottom;
		private bool m_canFightTop3;
		private int m_consumeID;
		private KeyValueVO m_ExpRange;
			
		public PkMatchGapConfigData (SecurityElement xmlObj)
			: base (xmlObj)
		{

		}

		public override void initData (SecurityElement xmlObj)
		{
			string rangeStr;
			m_id = int.Parse (xmlObj.Attribute ("id"));
			m_levelGapTop = int.Parse (xmlObj.Attribute ("level_gap_top"));
			m_levelGapBottom = int.Parse (xmlObj.Attribute ("level_gap_bottom"));
			m_canFightTop3 = false;
			// Any positive can_fight_top_player value sets the flag; 0 or a negative value leaves
			// it false.
			if (int.Parse (xmlObj.Attribute ("can_fight_top_player")) > 0) {
				m_canFightTop3 = true;
			}

			rangeStr = xmlObj.Attribute ("rank_range");
			m_ExpRange=new KeyValueVO(0,0);
			// rank_range is parsed with '|' as the separator argument into the pair that
			// getRankRange returns.
			m_ExpRange.setKeyValue(rangeStr,'|');

			m_consumeID = 0;
			string consumeStr = xmlObj.Attribute ("refresh_consume");
			// An empty refresh_consume keeps the id at 0. The attribute itself must exist, because
			// Equals is called on it.
			if (!consumeStr.Equals (string.Empty)) {
				m_consumeID = int.Parse (consumeStr);
			}
		}

		public int getConsumeID ()
		{
			return m_consumeID;
		}

		public bool canFightTop3 ()
		{
			return m_canFightTop3;
		}

		public int getTopGap ()
		{
			return m_levelGapTop;
		}

		public int getBottomGap ()
		{
			return m_levelGapBottom;
		}

		public KeyValueVO getRankRange ()
		{
			return m_ExpRange;
		}
	}
}
