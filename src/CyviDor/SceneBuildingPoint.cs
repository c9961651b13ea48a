/*
 * Marks a building spot in the scene and records which building type belongs there.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 建筑物位置 - 策划要求，跟创建的建筑物置于一个层级之下
	/// </summary>
	public class SceneBuildingPoint : MonoBehaviour 
	{
	    public SceneBuildingConfig.BuildingType type = SceneBuildingConfig.BuildingType.Unknown;
	}
}
