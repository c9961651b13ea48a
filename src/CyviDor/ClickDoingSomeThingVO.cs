/*
 * Holds a click event code plus value and parameter strings, which are empty by default.
 */
using UnityEngine;

namespace CyviDor {
	public class ClickDoingSomeThingVO {
		public int clickEvent = 0;
		public string clickValue = string.Empty;
		public string clickParam = string.Empty;
	}
}
