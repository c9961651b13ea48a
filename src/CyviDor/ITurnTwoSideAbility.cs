/*
 * Two-side turning ability: turnLeft and turnRight, with no parameters or results.
 */
using UnityEngine;

namespace CyviDor
{
	//接口 翻转两面的功能
	public interface ITurnTwoSideAbility
	{
		void turnLeft();
		
		void turnRight();
	}
}
