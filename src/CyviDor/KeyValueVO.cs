/*
 * Holds up to three integers parsed from a delimited string, plus a flag and two text params.
 * setKeyValue reads key, value and rate, while setThreeKeyValue reads key, value and value2. A
 * part that fails to parse becomes 0, and a part that is absent keeps its previous value.
 */
using UnityEngine;
using System.Security;

namespace CyviDor
{
	public class KeyValueVO {
		public int m_key = 0;
		public int m_value = 0;
		public int m_value2 = 0;
		public bool m_bool = false;
		public int m_rate = -1;
		public string m_param = string.Empty;
		public string m_param2 = string.Empty;
		public KeyValueVO(int key = 0,int value = 0) {
			m_key = key;
			m_value = value;
		}

		/// <summary>
		/// The string needs at least one separator; with none, or with null or empty input, nothing
		/// changes. Example: "5,7,9" with ',' gives key 5, value 7 and value2 9, while "5,x" gives
		/// key 5 and value 0. Text after a third separator is ignored.
		/// </summary>
		public void setThreeKeyValue(string keyvalueStr,char splitstr) {
			if (string.IsNullOrEmpty(keyvalueStr)) {
				return;
			}
			int pos = keyvalueStr.IndexOf(splitstr);
			if (pos < 0) {
				return;
			}
			int start = 0;
			// With start at 0, Substring(start, pos) takes exactly the characters before the first
			// separator.
			if (!int.TryParse(keyvalueStr.Substring(start,pos),out m_key)) {
				m_key = 0;
			}
			start = pos + 1;
			pos = keyvalueStr.IndexOf(splitstr,start);
			if (pos < 0) {
				if (!int.TryParse(keyvalueStr.Substring(start),out m_value)) {
					m_value = 0;
				}
				return;
			} else {
				if (!int.TryParse(keyvalueStr.Substring(start,pos - start),out m_value)) {
					m_value = 0;
				}
			}
			start = pos + 1;
			pos = keyvalueStr.IndexOf(splitstr,start);
			if (pos < 0) {
				if (!int.TryParse(keyvalueStr.Substring(start),out m_value2)) {
					m_value2 = 0;
				}
				return;
			} else {
				if (!int.TryParse(keyvalueStr.Substring(start,pos - start),out m_value2)) {
					m_value2 = 0;
				}
			}
		}

		/// <summary>
		/// Same walk as setThreeKeyValue, but the third part goes to m_rate. A two-part string like
		/// "3|4" leaves m_rate at its prior value (-1 on a new instance), while an unparsable third
		/// part sets it to 0.
		/// </summary>
		public void setKeyValue(string keyvalueStr,char splitstr) {
			if (string.IsNullOrEmpty(keyvalueStr)) {
				return;
			}
			int pos = keyvalueStr.IndexOf(splitstr);
			if (pos < 0) {
				return;
			}
			int start = 0;
			if (!int.TryParse(keyvalueStr.Substring(start,pos),out m_key)) {
				m_key = 0;
			}
			start = pos + 1;
			pos = keyvalueStr.IndexOf(splitstr,start);
			if (pos < 0) {
				if (!int.TryParse(keyvalueStr.Substring(start),out m_value)) {
					m_value = 0;
				}
				return;
			} else {
				if (!int.TryParse(keyvalueStr.Substring(start,pos - start),out m_value)) {
					m_value = 0;
				}
			}
			start = pos + 1;
			pos = keyvalueStr.IndexOf(splitstr,start);
			if (pos < 0) {
				if (!int.TryParse(keyvalueStr.Substring(start),out m_rate)) {
					m_rate = 0;
				}
				return;
			} else {
				if (!int.TryParse(keyvalueStr.Substring(start,pos - start),out m_rate)) {
					m_rate = 0;
				}
			}
		}

		public void setKeyValue(int key, int value) {
			m_key = key;
			m_value = value;
		}
	}
}
