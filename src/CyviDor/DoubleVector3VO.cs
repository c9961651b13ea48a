/*
 * Pairs a position Vector3 with a rotation Vector3, both set by the constructor.
 */
using UnityEngine;

namespace CyviDor {
	public class DoubleVector3VO {
		public Vector3 position = Vector3.zero;
		public Vector3 rotation = Vector3.zero;
		
		public DoubleVector3VO(Vector3 vPos, Vector3 vRotation) {
			position = vPos;
			rotation = vRotation;
		}
	}
}
