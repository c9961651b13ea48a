/*
 * Describes one guide step: a check, notice or jump with its parameters and match keys, and a jump
 * target given by id and type or by scene and building. Each targeted constructor fills one target
 * group and leaves the other at -1. setKey and setData fill the step fields afterwards, and
 * stepNext and skipTo link steps into a chain.
 */
using UnityEngine;

namespace CyviDor
{
	public class PathStepParams
	{
		public string key = string.Empty;		// 当前引导步骤key
		public int type = -1;					// 类型:100-检测， 101-通知， 102-跳转
		public int paramA = -1;					// 检测:0-检测队伍size, 1-任务状态; 通知:检测类型
		public int paramB = -1;					// 检测:1-是否等于	2-小于	3-大于; 通知:检测id
		public int paramC = -1;					// 检测:检测值; 通知:检测列表
		public string matchOne = string.Empty;	// 匹配当前引导步骤的key
		public string matchType = string.Empty;	// 匹配的key约束
		public string notMatch = string.Empty;	// 不匹配当前引导步骤的key
		public string stepNextTo = string.Empty;	// 下一步引导通知
		public string nextStep = string.Empty;	// 下一步引导key, 值为结束-over

		// 下一步
		public PathStepParams stepNext = null;						// 后续引导
		public PathStepParams skipTo = null;						// 满足条件下一步
		// 跳转新地图
		public int targetId = -1;							// 路径终点:任务id， npc id
		public int targetType = -1;							// 路径终点，寻路类型
		public int targetParams = -1;						// 采集物Id
		// 跳转同地图
		public int targetSceneId = -1;						// 引导目标所在地图
		public int targetBuildingType = -1;					// 引导目标所在建筑
		/// <summary>
		/// Sets a target by id and path type; targetSceneId and targetBuildingType stay -1.
		/// </summary>
		public PathStepParams(int vType, int vTargetId, int vTargetType, int vTargetParams) {
			type = vType;
			targetId = vTargetId;
			targetType = vTargetType;
			targetParams = vTargetParams;
		}
		
		/// <summary>
		/// Sets a same-map target; targetId, targetType and targetParams stay -1.
		/// </summary>
		public PathStepParams(int vType, int vTargetSceneId, int vTargetBuildingType) {
			type = vType;
			targetSceneId = vTargetSceneId;
			targetBuildingType = vTargetBuildingType;
		}
		
		public PathStepParams() {
		}
		
		public void setKey(string vKey) {
			key = vKey;
		}
		
		/// <summary>
		/// This also replaces type, so calling it after a targeted constructor changes the step's
		/// type but keeps its target fields.
		/// </summary>
		public void setData(int vType, int vParamA, int vParamB, int vParamC, string vMatchOne, string vMatchType, string vNotMatch, string vStepNextTo) {
			type = vType;
			paramA = vParamA;
			paramB = vParamB;
			paramC = vParamC;
			matchOne = vMatchOne;
			matchType = vMatchType;
			notMatch = vNotMatch;
			stepNextTo = vStepNextTo;
		}
	}
}
