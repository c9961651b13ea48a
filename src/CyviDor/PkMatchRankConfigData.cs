/*
 * Reads one rank-tier row from XML: a name, hourly points, a daily drop, points added on a loss
 * and on a win, and a rank range. Every numeric attribute is required, because int.Parse throws on
 * absent or non-numeric text. A missing name only leaves m_name null.
 */
using System.Security;

namespace CyviDor
{
	public class PkMatchRankConfigData : BaseXmlConfigData
	{
		private string m_name;
		private int m_hourPoints;
		private int m_dayDrop;
		private int m_failAddPoints;
		private int m_winAddPoints;
		private KeyValueVO m_ExpRange;
			
		public PkMatchRankConfigData (SecurityElement xmlObj)
			: base (xmlObj)
		{

		}

		public override void initData (SecurityElement xmlObj)
		{
			m_id = int.Parse (xmlObj.Attribute ("id"));
			m_hourPoints = int.Parse (xmlObj.Attribute ("hour_points"));
			m_dayDrop = int.Parse (xmlObj.Attribute ("day_drop"));
			m_failAddPoints = int.Parse (xmlObj.Attribute ("fight_fail_add_points"));
			m_winAddPoints = int.Parse (xmlObj.Attribute ("fight_win_add_points"));
			m_name = xmlObj.Attribute ("name");

			string rangeStr=xmlObj.Attribute ("rank_range");
			m_ExpRange=new KeyValueVO(0,0);
			// rank_range is parsed with '|' as the separator argument into the pair that getRange
			// returns.
			m_ExpRange.setKeyValue(rangeStr,'|');
		}

		public string getName ()
		{
			return m_name;
		}

		public int getHourPoints ()
		{
			return m_hourPoints;
		}

		public int getDayDrop ()
		{
			return m_dayDrop;
		}

		public int getFailAdd ()
		{
			return m_failAddPoints;
		}

		public int getWinAdd ()
		{
			return m_winAddPoints;
		}

		public KeyValueVO getRange ()
		{
			return m_ExpRange;
		}
	}
}
