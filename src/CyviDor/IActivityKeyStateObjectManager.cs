/*
 * Exposes tracked key state objects by index and by key code, pressed and released queries with an
 * optional just-now flag, an int comparison of two keys, and a match test for a key combination.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor{
/// <summary>
/// 行为按键状态管理
/// </summary>
	public interface IActivityKeyStateObjectManager{
		int getActivityKeyStateObjectCount();
		ActivityKeyStateObject getActivityKeyStateObjectByIndex(int index);
        bool isKeyPressed(int keyCode, bool justRightNow = false);
		bool isKeyReleased(int keyCode,bool justRightNow = false);
		ActivityKeyStateObject getKeyStateObjectByCode(int keyCode);

		int compareTwoKeyStateObjectDeep(int keyCodeA,int keyCodeB);

        /// <summary>
        /// 检查传入的键组合是否匹配
        /// </summary>
		bool ifMatchKeys(List<ActivityKeyStateObject> keyStateObjects);
	}
}
