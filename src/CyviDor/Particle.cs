/*
 * Mutable state for one particle, read and written by emitters, updaters, cleaners and the
 * particle system. reset restores the lifecycle fields so an instance can be reused: age, alive
 * flag, skill IDs, completion flags, collision results and locks. It leaves positions, velocity,
 * rotations, direction and the other vectors as they were. Cleaners call applyCachedMissileSkill
 * to give an ending particle its cached missile skill.
 */
using UnityEngine;

namespace CyviDor
{
	public class Particle
	{
		/// <summary>
		/// The property and the public m_isAlive field hold the same value, so a write through
		/// either shows in both.
		/// </summary>
		public bool		isAlive														// 不能直接set, 由sys来set, 不过如果想重用particle的话, 可以直接set
		{
			get { return m_isAlive; }
			set { m_isAlive = value; }
		}
		
		public Vector3	forward							= Vector3.zero;		// 设置方向用的, 设置为Vector3.zero则无效
		public bool		holdXAccelerate;										// 是否把加速度拆到方向上
		public Vector3	velocity;												// 速度, 每帧移动根据速度来确定, 设置方向和速度都会影响该项
		public double	age;													// 粒子生命, 粒子发射器发射该粒子时age设置为0
		public double	maxAge;													// 粒子生命最大值, <= 0则无效
		public bool		m_isAlive;												// 是否存活
		public bool		faceRight;												// 面向右
		public double	rotateZ;												// z轴旋转度数
		public int		skillID;												// 技能ID
		public bool 	isMissileSkill;											// 是否是飞行道具技能(注意与parent技能的区别)	
		public int		cachedMissileSkillId;									// 缓存的飞行道具技能...
		public bool		behaviorCompleted;										// 该粒子的行为是否完成, 比如是攻击的话, 那么攻击动画可以使该项为true, 粒子发射器发射该粒子时behaviorCompleted设置为false			
		public bool		motionCompleted;										// 该粒子的运动是否完成, 一般由加速度、回弹等控制器控制, 比如加速度控制器可以在粒子速度到达目标速度时,将该项设置为true. 粒子发射器发射该粒子时motionCompleted设置为false
		
		public Vector3	originPosition = Vector3.zero;							// 起始位置, 该值与position不把height算在内, 粒子发射器发射该粒子时originPosition设置为粒子发射器所在的position
		public Vector3	position = Vector3.zero;								// 当前粒子的位置
		public Vector3	groundPosition = Vector3.zero;							// 该粒子的地面位置(位置不随粒子高度飘动)
		public Vector3	lastHitPosition = Vector3.zero;
		public Vector3	lastHitRolePosition = Vector3.zero;
		
		public bool		lockTurn;												// 锁住朝向
		public bool		updateRotation;
		public Vector3	rotation;												// 粒子自身的旋转, 带0.5height
		public bool		updateInnerRotation;
		public Vector3	innerRotation;											// 粒子内部的旋转, 不带0.5height
		public bool		innerRotationGlobal;									// 是否是世界坐标系下的相对旋转
		public bool		lookAt;													// 开启仰角, 粒子发射器发射该粒子时将该值与粒子发射器中的该值联动
		public float	angle;													// 仰角角度, 粒子发射器发射该粒子时将该值与粒子发射器中的该值联动
		
		public Vector3	lastPosition;											// 上一次位置, 必须bakLastPosition, bakLastPosition可以在updater中统一调用一次, 用来对比粒子运动情况
		public bool		isGound;												// 是否落地了(需要有地面相关控制器)
		public CollisionFlags	lastCollisionFlags;								// 最后一次碰撞类型
		public bool		lastHitRole;											// 最后一次碰撞是否撞到角色
		
		public Vector3	destination;											// queryPath使用
		public bool		attacked;												// 已攻击到物体
		
		public Vector3	direction;												// 设置方向用, 设置为Vector3.zero则无效
		public bool		track;													// 是否是追踪类型, 如果是的话, track控制器会将位置设为角色位置或者面向角色
		
		public bool		lockMove;												// 不允许移动
		public bool		lockMoveNext;											// 在新的一帧开始设置lockMove的值
		
		public Particle()
		{
			reset();
		}
		
		public void	reset()
		{
			age = 0;
			// -1 disables the per-particle age limit, since AgeLimitParticleCleaner only checks
			// maxAge when it is positive.
			maxAge = -1;
			
			isAlive = true;
			faceRight = true;
			rotateZ = 0;
			skillID = -1;
			behaviorCompleted = false;
			holdXAccelerate = false;
			
			isGound = false;		
			
			attacked = false;
			
			motionCompleted = false;
			
			lastCollisionFlags = CollisionFlags.None;
			lastHitRole = false;
			
			track = false;
			
			lockTurn = false;
			
			lockMove = false;
			lockMoveNext = false;
			
			isMissileSkill = false;
			// -1 means no cached skill, because applyCachedMissileSkill ignores any value at or
			// below 0.
			cachedMissileSkillId = -1;
		}
		
		public void bakLastPosition()
		{
			lastPosition = position;
		}
		
		public void	applyCachedMissileSkill()
		{
			// Only positive IDs apply; 0 or -1 leave skillID and isMissileSkill unchanged, so the
			// particle keeps its own skill.
			if (cachedMissileSkillId > 0)
			{
				skillID = cachedMissileSkillId;
				isMissileSkill = true;
			}
		}
	}
}
