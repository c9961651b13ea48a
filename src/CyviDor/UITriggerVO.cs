/*
 * Generic payload of a key, four integers and two strings, which default to zero and empty.
 */
using UnityEngine;

namespace CyviDor {
	public class UITriggerVO {
		public int key = 0;
		public int intValue1 = 0;
		public int intValue2 = 0;
		public int intValue3 = 0;
		public int intValue4 = 0;
		public string stringValue1 = string.Empty;
		public string stringValue2 = string.Empty;
	}
}
