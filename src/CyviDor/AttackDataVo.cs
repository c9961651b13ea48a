/*
 * Plain holder for one attack's skill info, frame data, desters list, frame index, facing flag and
 * untyped param.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class AttackDataVo
	{
		public SkillInfoConfigData skillInfo;
		public AttackFrameData nFrameData;
		public List<GameObject>	desters;
		public int	frameIndex;
		public bool faceRight;
		public object param;
		public AttackDataVo() {
			nFrameData = null;
			skillInfo = null;
		}
	}
}
