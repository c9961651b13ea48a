/*
 * Reads one purchase row from XML into two KeyValueVO pairs, a consume pair and a count range,
 * without calling the base parsing.
 */
using System.Security;

namespace CyviDor
{
	public class PkMatchBuyConfigData : BaseXmlConfigData
	{
		private KeyValueVO m_consume;

		private KeyValueVO m_countVO;

		public PkMatchBuyConfigData (SecurityElement xmlObj)
			: base (xmlObj)
		{

		}

		public override void initData (SecurityElement xmlObj)
		{
			string consumeStr;
			string countStr;
			// int.Parse throws when id is missing or not numeric, so every row must carry one.
			m_id = int.Parse (xmlObj.Attribute ("id"));
			consumeStr = xmlObj.Attribute ("consume_id");

			m_consume=new KeyValueVO(0,0);
			// consume_id is parsed with '|' as the separator argument, while value further down
			// uses ','.
			m_consume.setKeyValue(consumeStr,'|');

			countStr = xmlObj.Attribute ("value");

			m_countVO=new KeyValueVO(0,0);
			m_countVO.setKeyValue(countStr,',');
		}

		public KeyValueVO getCountRange ()
		{
			return m_countVO;
		}

		public KeyValueVO getConsume ()
		{
			return m_consume;
		}
	}
}
