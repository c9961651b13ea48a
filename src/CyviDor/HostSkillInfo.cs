/*
 * Plain data holder: a list of skill ids plus a center and a size vector for a right and a left
 * attack area.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
	public class HostSkillInfo
	{
		public List<int>	skillIdList			=	new List<int>();
		
		public Vector3		rightAttackCenter	=	Vector3.zero;
		public Vector3		rightAttackSize		=	Vector3.zero;
		public Vector3		leftAttackCenter	=	Vector3.zero;
		public Vector3		leftAttackSize		=	Vector3.zero;
	}
}
