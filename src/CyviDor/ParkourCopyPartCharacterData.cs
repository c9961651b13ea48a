using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 跑酷节点的角色数据
	/// </summary>
    public class ParkourCopyPartCharacterData : CopyPartCharacterData
    {
        //载具
        public SceneVehicleObject vehicleObject;
    }
} 
