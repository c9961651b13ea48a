/*
 * Two-way translation between user key codes and system key codes, both plain ints.
 */
using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// Key映射
	/// </summary>
	public interface IActivityKeyMapper {
		int getSystemKeyCodeBy(int userKeyCode);
		int getUserKeyCodeBy(int systemKeyCode);
	}
}
