/*
 * Extends the copy part config with parkour settings: forward, sideways and rotation speeds, a
 * vehicle control flag, a slope limit, a sideways offset range, behavior, key and vehicle fall
 * speed. Every field is hidden from the inspector and only carries a default here.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 跑酷节点关卡配置档
	/// </summary>
	public class ParkourCopyPartConfigData : CopyPartConfigData 
	{
	    [HideInInspector]
        public float forwardSpeed = 0.0f;
        [HideInInspector]
        public float moveSpeed = 0.0f;
        [HideInInspector]
        public float rotateSpeed = 0.0f;
        [HideInInspector]
        public bool vehicleControl = false;
        [HideInInspector]
        public int maxSlope = 60;
        [HideInInspector]
        public Vector2 moveOffsetRange = Vector2.zero;
        [HideInInspector]
        public int behavior = 3;
        [HideInInspector]
        public int key = 1;
        [HideInInspector]
        public float vehicleFallSpeed = 0.5f;
	}
} 
