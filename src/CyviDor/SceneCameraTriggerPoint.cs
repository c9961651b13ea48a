/*
 * Configures a scene camera trigger point, extending SceneTriggerPoint with lock, UI, follow and
 * timing options. It holds two sets of parallel keyframe lists: timeList/valueList pairs and
 * blurDelayList/blurTimeList/blurValueList triples. Each helper edits every list of a set at the
 * same index so entries stay aligned. Inserting needs an index that already exists, setting grows
 * the lists with zeros, and removing skips any list that is too short.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

namespace CyviDor
{
	public class SceneCameraTriggerPoint : SceneTriggerPoint
	{
		public SceneConfigEnums.CameraLockType cameraEndLock;		// 镜头结束时镜头的锁定状态
		public bool lockPlayerControl = true;						// 镜头移动时是否移动主角
		public SceneConfigEnums.CameraTriggerState endCameraState = SceneConfigEnums.CameraTriggerState.Reset;
		public SceneConfigEnums.CameraTriggerCondition cameraTriggerType;	//镜头触发方式。 0为主角靠近，1为任务触发
		public bool endLockPlayerControl;							// 镜头结束时，是否锁定主角控制
		public bool smoothly = true;								// 是否与当前镜头线性插值过渡到该镜头点
		
		public bool endIgnoreRegionCheck;							// 仅触发条件为"角色进入离开区域"或"镜头进入离开区域"的规范触发时镜头点可用
																	// 为true则任务完成时触发镜头，为false则当该任务不再满足镜头点设定的条件时才触发镜头。
		public int startUITrigger = -1;								// 推镜头时启用的UI
		public string startUITriggers = string.Empty;				// 推镜头时启用的UI(多个)
		public bool ignoreRoleDistance;								// 角色距离镜头点一定范围内就触发
		public bool ignoreCameraLimitRegion;						// 忽律镜头限制区域

		public float time;											// 镜头动作执行总时间
		public SceneConfigEnums.CameraActionType actionTypes = SceneConfigEnums.CameraActionType.Move;
		/// <summary>
		/// Entry i of timeList and entry i of valueList form one pair.
		/// </summary>
		public List<float> timeList = new List<float>();
		public List<int> valueList = new List<int>();
		public List<float> blurDelayList = new List<float>();		// CameraActionType.Blur时 延迟时间
		public List<float> blurTimeList = new List<float>();		// CameraActionType.Blur时 变换时间
		public List<int> blurValueList = new List<int>();			// CameraActionType.Blur时 透明度 0-100

		public SceneCameraTriggerPath path;
		public bool followPlayer;									// 随主角移动
		public bool audioFollowPlayer;								// 声音随主角
		
		public float endPause;										// 镜头结束时，镜头Fov拉漂移后的停留时间
		public int movePriority;									// 移动模式优先级
		
		public SceneCameraTriggerPoint()
		{
		}

		public void addTimeValuePair(float time, int value)
		{
			timeList.Add(time);
			valueList.Add(value);
		}
		
		public void addTimeValuePairAt(int index, float time, int value)
		{
			// Inserts only at an index that already exists in both lists. With 2 pairs, index 2 is
			// rejected, and appending goes through addTimeValuePair instead.
			if(index < 0)
				return;
			if(index >= timeList.Count)
				return;
			if(index >= valueList.Count)
				return;

			timeList.Insert(index, time);
			valueList.Insert(index, value);
		}

		public void setTimeValueAt(int index, float time, int value)
		{
			// Pads both lists with zeros up to index. Setting index 3 on empty lists gives [0, 0,
			// 0, time].
			while(index >= timeList.Count)
				timeList.Add(0);
			while(index >= valueList.Count)
				valueList.Add(0);

			timeList[index] = time;
			valueList[index] = value;
		}

		public void removeTimeValuePairAt(int index)
		{
			// Each list is checked on its own, so lists of unequal length lose only the entries
			// they have.
			if(index < timeList.Count)
				timeList.RemoveAt(index);
				
			if(index < valueList.Count)
				valueList.RemoveAt(index);
		}

		public void addBlurValuePair(float delay, float time, int value)
		{
			blurDelayList.Add(delay);
			blurTimeList.Add(time);
			blurValueList.Add(value);
		}
		
		public void addBlurValuePairAt(int index, float delay, float time, int value)
		{
			// As with the pair insert, all three blur lists must already contain index.
			if(index < 0)
				return;
			if(index >= blurDelayList.Count)
				return;
			if(index >= blurTimeList.Count)
				return;
			if(index >= blurValueList.Count)
				return;

			blurDelayList.Insert(index, delay);
			blurTimeList.Insert(index, time);
			blurValueList.Insert(index, value);
		}

		public void setBlurValueAt(int index, float delay, float time, int value)
		{
			// Zero padding, as in setTimeValueAt, keeps the three blur lists the same length after
			// the write.
			while(index >= blurDelayList.Count)
				blurDelayList.Add(0);
			while(index >= blurTimeList.Count)
				blurTimeList.Add(0);
			while(index >= blurValueList.Count)
				blurValueList.Add(0);

			blurDelayList[index] = delay;
			blurTimeList[index] = time;
			blurValueList[index] = value;
		}

		public void removeBlurValuePairAt(int index)
		{
			// Removes from each blur list only if that list reaches index.
			if(index < blurDelayList.Count)
				blurDelayList.RemoveAt(index);
			if(index < blurTimeList.Count)
				blurTimeList.RemoveAt(index);
			if(index < blurValueList.Count)
				blurValueList.RemoveAt(index);
		}
    }
}
