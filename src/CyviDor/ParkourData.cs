using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 跑酷节点的数据
	/// </summary>
    public class ParkourData
    {
        //移动速度
        public float forwardSpeed;
        //左右速度
        public float moveSpeed;
        //旋转速度
        public float rotateSpeed;
        //转弯范围
        public Vector2 moveRange = Vector2.zero;
        //载具
        public SceneVehicleObject vehicle;        
        //行为
        public int behavior = 3;
        //Key
        public int key = 1;
    }
} 
