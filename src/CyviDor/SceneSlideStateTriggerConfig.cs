using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 滑动状态触发器
	/// </summary>
	public class SceneSlideStateTriggerConfig :
		SceneStateTriggerConfig
	{
		/// <summary>
		/// 吸附模式
		/// </summary>
		public bool absorbMode;

		/// <summary>
		/// 吸附中心
		/// </summary>
		public Transform absorbCenter;

		/// <summary>
		/// 吸附边界
		/// </summary>
		public Collider absorbCollider;

		/// <summary>
		/// 内圈速度
		/// </summary>
		public float speedInner;

		/// <summary>
		/// 外圈速度
		/// </summary>
		public float speedOuter;

		/// <summary>
		/// 滑动速度
		/// </summary>
		public float speed;

		/// <summary>
		/// 滑动时长
		/// </summary>
		public float time;

		/// <summary>
		/// 滑动间隔
		/// </summary>
		public float delta;

		/// <summary>
		/// 滑动延迟
		/// </summary>
		public float delay;

		/// <summary>
		/// 各方向滑动速度
		/// </summary>
		public Vector3 multiSpeed = Vector3.zero;

		/// <summary>
		/// 各方向滑动时长
		/// </summary>
		public Vector3 multiTime = Vector3.zero;

		/// <summary>
		/// 滑动方向间隔
		/// </summary>
		public Vector3 multiDelta = Vector3.zero;

		/// <summary>
		/// 滑动方向延迟
		/// </summary>
		public Vector3 multiDelay = Vector3.zero;

		/// <summary>
		/// 允许多方向滑动
		/// </summary>
		public bool multiDirections;

		/// <summary>
		/// 在跳跃状态可用
		/// </summary>
		public bool availableInJumpState;

		/// <summary>
		/// 使用毫秒单位
		/// </summary>
		public bool useMSUnit;

		/// <summary>
		/// 禁止的按键列表
		/// </summary>
		public List<int> forbiddenKeys = new List<int>();

		// inner var
		private float m_deltaCount;
		/// <summary>
		/// Remaining delay before pulses begin; clearDelta reloads it from delay.
		/// </summary>
		private float m_delayCount;
		private Vector3 m_multiDeltaCount = Vector3.zero;
		private Vector3 m_multiDelayCount = Vector3.zero;
		/// <summary>
		/// Reused between calls: for sphere and capsule colliders the function returns early, so
		/// only the box branch refreshes it.
		/// </summary>
		private Vector3 m_absorbSpeed = Vector3.zero;
		
		private void Awake()
		{
			// Awake fixes triggerType to Slide.
			triggerType = SceneConfigEnums.StateTriggerType.Slide;
		}

		/// <summary>
		/// Adds the forbidden key.
		/// </summary>
		/// <param name="keyCode">Key code.</param>
		public void addForbiddenKey(int keyCode)
		{
			// Duplicates are not added, so one removal clears a key.
			if(!this.forbiddenKeys.Contains(keyCode))
			{
				this.forbiddenKeys.Add(keyCode);
			}
		}

		/// <summary>
		/// Removes the forbidden key.
		/// </summary>
		/// <param name="keyCode">Key code.</param>
		public void removeForbiddenKey(int keyCode)
		{
			if(this.forbiddenKeys.Contains(keyCode))
			{
				this.forbiddenKeys.Remove(keyCode);
			}
		}

		/// <summary>
		/// Forbiddens all keys.
		/// </summary>
		public void forbiddenAllKeys()
		{
			// Adds the fixed key codes without checking for duplicates, so calling this twice
			// leaves repeated entries that removeForbiddenKey removes one at a time.
			this.forbiddenKeys.Add(32);
			this.forbiddenKeys.Add(1048576);
			this.forbiddenKeys.Add(2097152);
			this.forbiddenKeys.Add(4194304);
			this.forbiddenKeys.Add(8388608);
			this.forbiddenKeys.Add(268435456);
			this.forbiddenKeys.Add(65536);
			this.forbiddenKeys.Add(2);
			this.forbiddenKeys.Add(16);
			this.forbiddenKeys.Add(131072);
			this.forbiddenKeys.Add(262144);
			this.forbiddenKeys.Add(4);
			this.forbiddenKeys.Add(8);
			this.forbiddenKeys.Add(64);
			this.forbiddenKeys.Add(128);
			this.forbiddenKeys.Add(256);
			this.forbiddenKeys.Add(512);
			this.forbiddenKeys.Add(1024);
			this.forbiddenKeys.Add(2048);
			this.forbiddenKeys.Add(4096);
			this.forbiddenKeys.Add(8192);
			this.forbiddenKeys.Add(16777216);
			this.forbiddenKeys.Add(67108864);
			this.forbiddenKeys.Add(33554432);
			this.forbiddenKeys.Add(524288);
			this.forbiddenKeys.Add(1);
			this.forbiddenKeys.Add(536870912);
		}
		
		/// <summary>
		/// Clears the forbidden keys.
		/// </summary>
		public void clearForbiddenKeys()
		{
			this.forbiddenKeys.Clear();
		}
		
		/// <summary>
		/// Gets the speed.
		/// </summary>
		/// <returns>The speed.</returns>
		/// <param name="deltaTime">Delta time.</param>
		public float getSpeed(float deltaTime)
		{
			// Pulsing applies only when delta is positive; in the off part of a cycle the speed is
			// 0.
			if(delta > 0f &&
				!isTimeMatch(time, delta, delay, ref m_deltaCount, 
				             ref m_delayCount, deltaTime))
			{
				return 0f;
			}
			
			// With useMSUnit the speed is scaled by frame time, e.g. speed 5 and deltaTime 0.02
			// give 0.1; otherwise it is returned unscaled.
			if(useMSUnit)
			{
				return speed * deltaTime;
			}
			else
			{
				return speed;
			}
		}
		
		/// <summary>
		/// Gets the mutli speed x.
		/// </summary>
		/// <returns>The mutli speed x.</returns>
		/// <param name="deltaTime">Delta time.</param>
		public float getMutliSpeedX(float deltaTime)
		{
			// Each axis keeps its own pulse counters, so the X, Y and Z cycles run independently.
			if(multiDelta.x > 0f &&
				!isTimeMatch(multiTime.x, multiDelta.x, multiDelay.x, 
				             ref m_multiDeltaCount.x, ref m_multiDelayCount.x, 
				             deltaTime))
			{
				return 0f;
			}
			
			if(useMSUnit)
			{
				return multiSpeed.x * deltaTime;
			}
			else
			{
				return multiSpeed.x;
			}
		}
		
		/// <summary>
		/// Gets the mutli speed y.
		/// </summary>
		/// <returns>The mutli speed y.</returns>
		/// <param name="deltaTime">Delta time.</param>
		public float getMutliSpeedY(float deltaTime)
		{
			if(multiDelta.y > 0f &&
				!isTimeMatch(multiTime.y, multiDelta.y, multiDelay.y, 
				             ref m_multiDeltaCount.y, ref m_multiDelayCount.y, 
				             deltaTime))
			{
				return 0f;
			}
			
			if(useMSUnit)
			{
				return multiSpeed.y * deltaTime;
			}
			else
			{
				return multiSpeed.y;
			}
		}
		
		/// <summary>
		/// Gets the mutli speed z.
		/// </summary>
		/// <returns>The mutli speed z.</returns>
		/// <param name="deltaTime">Delta time.</param>
		public float getMutliSpeedZ(float deltaTime)
		{
			if(multiDelta.z > 0f &&
				!isTimeMatch(multiTime.z, multiDelta.z, multiDelay.z, 
				             ref m_multiDeltaCount.z, ref m_multiDelayCount.z, 
				             deltaTime))
			{
				return 0f;
			}
			
			if(useMSUnit)
			{
				return multiSpeed.z * deltaTime;
			}
			else
			{
				return multiSpeed.z;
			}
		}

		/// <summary>
		/// Gets the absorb speed.
		/// </summary>
		/// <returns>The absorb speed.</returns>
		/// <param name="deltaTime">Delta time.</param>
		/// <param name="pos">Position.</param>
		public Vector3 getAbsorbSpeed(float deltaTime, Vector3 pos)
		{
			// Unlike getSpeed this always consults the timer; with time or delta at 0 the timer
			// always matches.
			if(!isTimeMatch(time , delta , delay , 
							ref m_deltaCount , ref m_delayCount,
							deltaTime))
			{
				return Vector3.zero;
			}

			// Falls back to this transform and its collider, and caches them into the public
			// fields.
			if(absorbCenter == null)
			{
				absorbCenter = this.transform;
			}
			
			if(absorbCollider == null)
			{
				absorbCollider = absorbCenter.GetComponent<Collider>();
			}

			Vector3 center = absorbCenter.position;

			Vector3 offset = pos - absorbCenter.position;

			// Uses localScale only, so parent scaling does not enter the radius or size.
			Vector3 scale = absorbCenter.localScale;
			
			if(absorbCollider is SphereCollider)
			{
				float radius = (absorbCollider as SphereCollider).radius * scale.x;
				float length = Vector3.Distance(pos , center);

				// Speed blends from inner at the centre to outer at the edge, e.g. radius 2,
				// distance 1, inner 0, outer 4 gives 2; beyond the edge Lerp clamps to outer.
				float speed = Mathf.Lerp(speedInner, speedOuter, length / radius);

				// 计算吸附速度
				Vector3 temp = Vector3.MoveTowards(pos , center , speed * deltaTime);

				return temp - pos;
			}
			else if(absorbCollider is CapsuleCollider)
			{
				// Horizontal pull uses only x and z; height is handled separately against half the
				// capsule height.
				Vector2 vpos = new Vector2(pos.x , pos.z);
				Vector2 vcenter = new Vector2(center.x , center.z);


				float radius = (absorbCollider as CapsuleCollider).radius * scale.x;
				float length = Vector2.Distance(vpos , vcenter);


				float speed = Mathf.Lerp(speedInner, speedOuter, length / radius);

				Vector2 vbet2 = Vector2.MoveTowards(vpos , vcenter , speed * deltaTime);

				float yheight = (absorbCollider as CapsuleCollider).height * 0.5f * scale.y;

				float yspeed = Mathf.Lerp(speedInner, speedOuter, Mathf.Abs(offset.y) / yheight);

				// Vertical speed points back toward the centre height.
				if(offset.y > 0f)
				{
					yspeed = -yspeed;
				}

				yspeed *= deltaTime;

				Vector3 vbet3 = new Vector3(vbet2.x , pos.y + yspeed , vbet2.y);

				return vbet3 - pos;
			}
			else if(absorbCollider is BoxCollider)
			{

				Vector3 size = Vector3.zero;

				size = (absorbCollider as BoxCollider).size;

				size.x *= scale.x;
				size.y *= scale.y;
				size.z *= scale.z;

				// x axis
				m_absorbSpeed.x = Mathf.Lerp(speedInner , speedOuter , Mathf.Abs(offset.x) / size.x);

				// y axis
				m_absorbSpeed.y = Mathf.Lerp(speedInner , speedOuter , Mathf.Abs(offset.y) / size.y);

				// z axis
				m_absorbSpeed.z = Mathf.Lerp(speedInner , speedOuter , Mathf.Abs(offset.z) / size.z);
			}

			// 速度方向
			if(offset.x > 0f)
			{
				m_absorbSpeed.x = -m_absorbSpeed.x;
			}
			
			if(offset.y > 0f)
			{
				m_absorbSpeed.y = -m_absorbSpeed.y;
			}
			
			if(offset.z > 0f)
			{
				m_absorbSpeed.z = -m_absorbSpeed.z;
			}
			
			return m_absorbSpeed * deltaTime;
		}
		
		/// <summary>
		/// Clears the delta.
		/// </summary>
		public void clearDelta()
		{
			this.m_deltaCount = 0f;
			// Resets both counters so the next pulse cycle starts after the full delay.
			this.m_delayCount = this.delay;
			this.m_multiDeltaCount.Set(0f , 0f , 0f);
			this.m_multiDelayCount.Set(this.multiDelay.x , this.multiDelay.y , this.multiDelay.z);
		}
		
		/// <summary>
		/// 时间是否匹配
		/// 1、与时间间隔匹配
		/// </summary>
		/// <param name="time">Time.</param>
		/// <param name="delta">Delta.</param>
		/// <param name="delay">Delay.</param>
		/// <param name="deltaCount">Delta count.</param>
		/// <param name="delayCount">Delay count.</param>
		/// <param name="deltaTime">Delta time.</param>
		protected bool isTimeMatch(float time , float delta , float delay , 
									ref float deltaCount , ref float delayCount ,
									float deltaTime)
		{
			if(time > 0f &&
				delta > 0f)
			{
				// While delay remains, each call spends deltaTime of it and reports no match.
				if(delayCount > 0f)
				{
					delayCount -= deltaTime;
					return false;
				}

				deltaCount += deltaTime;

				// Active for the first time seconds of each cycle, idle until time plus delta,
				// then restarts; e.g. time 1, delta 2 gives 1s on, 2s off.
				if(deltaCount <= time)
				{
					return true;
				}
				else if(deltaCount >= time + delta)
				{
					deltaCount = 0f;
				}

				return false;
			}

			// Without both a positive time and delta there is no cycle and it always matches.
			return true;
		}
	}
}
