/*
 * Value struct that pairs a zone id and a string id with a list of character records; copying the
 * struct shares the same list object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 区服角色信息
	/// </summary>
	internal struct CharZoneInfo
	{
		public int zoneid;
		public string oid;
		public List<OneCharInfo> chars;
	}
}
