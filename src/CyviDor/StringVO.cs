/*
 * Two loose string slots, both null until the caller sets them.
 */
using UnityEngine;

namespace CyviDor
{
	public class StringVO {
		public string str1 = null;
		public string str2 = null;
	}
}
