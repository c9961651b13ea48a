/*
 * Moves a player's visual each frame by a displacement built from the data mediator's velocity and
 * acceleration, using offset = v·t + a·t²/2. updateStateInner chooses an airborne path
 * (updateFly), with time scaled in hit-reaction and jump states, or a ground path (updateGround)
 * that adds facing-dependent friction. If the mediator reports that movement control ended during
 * the frame, the step is split at getLastMovementTime and integrated twice, with the old and then
 * the new velocity. Both paths may blend in a pending sync correction and clamp attack tracking on
 * z, then pass the offset to setPositionOffset.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 速度移动的状态控制器.<br/>
	/// </summary>
	public class VelocityMoveStateController: BaseActivityStateController
	{
		/// <summary>
		/// 最大判定距离.
		/// </summary>
		public const float MAX_JUDGE_DISTANCE = 2.5f;
		/// <summary>
		/// 最大判定高度.
		/// </summary>
		public const float MAX_JUDGE_HEIGHT = 0.5f;
		/// <summary>
		/// 最小可行距离.
		/// </summary>
		public const float MIN_AVAILABLE_DISTANCE = 0.1f;
		/// <summary>
		/// 最大可行距离.
		/// </summary>
		public const float MAX_AVAILABLE_DISTANCE = 0.4f;

		#region 临时成员.
		/// <summary>
		/// 速度.
		/// </summary>
		protected Vector3 m_velocity = Vector3.zero;
		/// <summary>
		/// 同步的差值.
		/// </summary>
		protected Vector3 m_vSyncOffset;
		/// <summary>
		/// 同步的速度.
		/// </summary>
		protected Vector3 m_vSyncSpeed;
		protected bool m_moveX = false;
		#endregion

		public VelocityMoveStateController():
			base(1U<<28)
		{ }

		protected PlayerDataMediator pM;

		protected override void updateStateInner(float deltaTime)
		{
			// The mediator is cast once and cached; if the base mediator is still null, pM stays
			// null and the update returns early.
			if(pM == null)
				pM = (PlayerDataMediator)m_activityDataMediator;
			if(pM == null || m_activityVisualController == null) return;

			m_velocity = pM.getVelocity();
			// Any vertical velocity or fly-up speed counts as airborne; only fully horizontal
			// motion takes the ground path.
			if(pM.existFlyUpSpeed() || m_velocity.y != 0)
			{
				if(pM.getState() == PlayerStateDefine.BE_ATTACK_BOUNCE
					|| pM.getState() == PlayerStateDefine.BE_ATTACK_FALL
					|| pM.getState() == PlayerStateDefine.BE_ATTACK_FLY
					|| pM.getState() == PlayerStateDefine.BE_ATTACK_INSKY
					|| pM.getState() == PlayerStateDefine.GRAVITY_DUMMY)
				{
					// Hit-reaction and gravity-dummy states integrate with a scaled time step, so
					// their arcs play at a different rate from normal frames.
					updateFly(deltaTime * PlayerDataMediator.ms_beattackFlyDelayTime);
				}
				else if(pM.getState() == PlayerStateDefine.JUMP)
				{
					updateFly(deltaTime * PlayerDataMediator.ms_jumpDelayTime);
				}
				else
				{
					updateFly(deltaTime);
				}
			}
			else
			{
				updateGround(deltaTime);
			}
		}

		/// <summary>
		/// Working vectors shared by both paths; updateGroundInner reads v and a as set by its
		/// caller rather than taking them as parameters.
		/// </summary>
		protected Vector3 v;
		protected Vector3 a;//加速度.
		protected Vector3 offset;
		protected Vector3 offsetSync;
		protected Vector3 slideSpeed;
		protected float dtime;
		protected float inertiaFriction;
		protected Vector2 inertiaSpeed;
		protected Vector2 inertiaSpeedDir;
		protected void updateFly(float deltaTime)
		{
			v = m_velocity;
			a = pM.getAccelerationSpeed();

			if(pM.existSlideSpeed())
			{
				slideSpeed = pM.getSlideSpeed(deltaTime, m_activityVisualController.getPosition());
				// Slide auto-stop applies only when the slide has a vertical part and the player
				// is not jumping or in an airborne hit state.
				bool autostop = slideSpeed.y != 0 &&
					(m_activityDataMediator.getState() != PlayerStateDefine.JUMP &&
					m_activityDataMediator.getState() != PlayerStateDefine.BE_ATTACK_BOUNCE &&
					m_activityDataMediator.getState() != PlayerStateDefine.BE_ATTACK_FALL &&
					m_activityDataMediator.getState() != PlayerStateDefine.BE_ATTACK_INSKY &&
					m_activityDataMediator.getState() != PlayerStateDefine.BE_ATTACK_FLY);
				pM.updatePlayerVelocity(deltaTime, 0, autostop);
			}
			else
				pM.updatePlayerVelocity(deltaTime, 0);

			// Example: deltaTime 0.02 with last movement time 0.005 integrates 0.005 with the old
			// v and a, then 0.015 with the new ones.
			if(pM.isMovementControlEnd())
			{
				//状态切换了,走切换过程.
				dtime = pM.getLastMovementTime();
				offset = dtime*v + dtime*dtime/2*a;
				v = pM.getVelocity();
				a = pM.getAccelerationSpeed();

				dtime = deltaTime - dtime;
				offset = offset + dtime * v + dtime * dtime / 2 * a;
			}
			else
			{
				dtime = deltaTime;
				offset = dtime*v + dtime*dtime/2*a;
			}

			if(pM.existSlideSpeed())
				offset += slideSpeed;
			
			if(pM.isAttackTrack())
			{
				// If the target z lies between the current position and the position after this
				// offset (signs differ or one is zero), tracking stops and z is snapped exactly
				// onto the target.
				Vector3 v = pM.getAttackTrackPosiont() - m_activityVisualController.getPosition();
				Vector3 v2 = pM.getAttackTrackPosiont() - offset - m_activityVisualController.getPosition();
				if((v.z*v2.z) <= 0)
				{
					pM.setAttackTrack(false);
					offset.z = v.z;
				}
			}

			updateOffsetIntParkourMode(pM, ref offset);

 			// Per axis, if adding speed·deltaTime reaches or crosses zero relative to the pending
 			// offset, that axis uses the pending offset and its speed is zeroed; e.g. pending x 1,
 			// speed −100, dt 0.02 gives −1, so x uses 1 and pending x becomes 0.
 			if(!UtilityFunction.isVector3Zero(m_vSyncSpeed))
			{
				offsetSync = m_vSyncOffset + m_vSyncSpeed*deltaTime;
				if((offsetSync.x*m_vSyncOffset.x) <= 0)
				{
					offsetSync.x = m_vSyncOffset.x;
					m_vSyncSpeed.x = 0;
				}
				if((offsetSync.y*m_vSyncOffset.y) <= 0)
				{
					offsetSync.y = m_vSyncOffset.y;
					m_vSyncSpeed.y = 0;
				}
				if((offsetSync.z*m_vSyncOffset.z) <= 0)
				{
					offsetSync.z = m_vSyncOffset.z;
					m_vSyncSpeed.z = 0;
				}
				m_vSyncOffset -= offsetSync;
				offset += offsetSync;
			}

			m_activityVisualController.setPositionOffset(offset);
		}

		protected void updateGround(float deltaTime)
		{
			v = pM.getVelocity();
			a = pM.getAccelerationSpeed();

			// Friction is negated when facing right and added to a.x, so the same signed value
			// shapes both the offset and the velocity update.
			float friction = pM.getFriction();
			if(m_activityVisualController.isFaceRight())
				friction = -friction;
			a.x += friction;

			pM.updatePlayerVelocity(deltaTime, friction);
			if(pM.isMovementControlEnd())
			{
				//状态切换了,走切换过程.
				updateGroundInner(pM.getLastMovementTime());

				v = pM.getVelocity();
				a = pM.getAccelerationSpeed();

				friction = pM.getFriction();
				if(m_activityVisualController.isFaceRight())
					friction = -friction;
				a.x += friction;

				updateGroundInner(deltaTime - pM.getLastMovementTime());
			}
			else
			{
				updateGroundInner(deltaTime);
			}
		}

		/// <summary>
		/// Callers must set v and a before calling; deltaTime may be a part of the frame when
		/// movement control ended mid-step.
		/// </summary>
		protected void updateGroundInner(float deltaTime)
		{
			if(UtilityFunction.isVector3Zero(v) && UtilityFunction.isVector3Zero(a))
			{
				offset.Set(0, 0, 0);
			}
			else
			{
				offset = deltaTime*v + deltaTime*deltaTime/2*a;
				if(!UtilityFunction.isVector3Zero(m_vSyncSpeed))
				{
					offsetSync = m_vSyncOffset + m_vSyncSpeed*deltaTime;
					if((offsetSync.x*m_vSyncOffset.x) <= 0)
					{
						offsetSync.x = m_vSyncOffset.x;
						m_vSyncSpeed.x = 0;
					}
					if((offsetSync.y*m_vSyncOffset.y) <= 0)
					{
						offsetSync.y = m_vSyncOffset.y;
						m_vSyncSpeed.y = 0;
					}
					if((offsetSync.z*m_vSyncOffset.z) <= 0)
					{
						offsetSync.z = m_vSyncOffset.z;
						m_vSyncSpeed.z = 0;
					}
					m_vSyncOffset -= offsetSync;
					offset += offsetSync;
				}
			}

			//速度和加速度如果为0,不做计算.
			if(offset.x == 0 && offset.z == 0)
			{
				offset = Vector3.zero;
				if(pM.existSlideSpeed())
				{
					// Slide contributes x and z always, but y only when it is upward.
					Vector3 slideSpeed = pM.getSlideSpeed(deltaTime, m_activityVisualController.getPosition());
					offset.x += slideSpeed.x;
					offset.z += slideSpeed.z;
					if(slideSpeed.y > 0)
						offset.y += slideSpeed.y;
				}
				else if(pM.existInertia())
				{
					inertiaFriction = pM.getInertiaFriction(deltaTime);
					inertiaSpeed = pM.getCachedInertiaSpeed();
					inertiaSpeedDir = pM.getCachedInertiaSpeedDir();
					// Cached inertia speeds decay by the friction amount and stop at 0; the stored
					// direction signs are applied, and inertia y is applied to world z.
					if(inertiaSpeed.x > 0)
						inertiaSpeed.x -= inertiaFriction;
					if(inertiaSpeed.x < 0)
						inertiaSpeed.x = 0;
					if(inertiaSpeed.y > 0)
						inertiaSpeed.y -= inertiaFriction;
					if(inertiaSpeed.y < 0)
						inertiaSpeed.y = 0;
					pM.setCachedInertiaSpeed(inertiaSpeed.x, inertiaSpeed.y);

					if(inertiaSpeedDir.x > 0)
						offset.x = inertiaSpeed.x;
					else if(inertiaSpeedDir.x < 0)
						offset.x = -inertiaSpeed.x;

					if(inertiaSpeedDir.y > 0)
						offset.z = inertiaSpeed.y;
					else if(inertiaSpeedDir.y < 0)
						offset.z = -inertiaSpeed.y;
				}
			}
			else
			{
				if(pM.existSlideSpeed())
				{
					Vector3 slideSpeed = pM.getSlideSpeed(deltaTime, m_activityVisualController.getPosition());
					offset.x += slideSpeed.x;
					offset.z += slideSpeed.z;
					if(slideSpeed.y > 0)
						offset.y += slideSpeed.y;
				}
				else if(pM.existChangeupSpeed())
				{
					float multiple = pM.getChangeupSpeed(deltaTime);
					// The change-up multiple scales horizontal motion by (1 + multiple); e.g.
					// offset.x 0.2 with multiple 0.5 becomes 0.3.
					offset.x += offset.x*multiple;
					offset.z += offset.z*multiple;
				}
				else if(pM.existInertia())
				{
					// While the player is moving, the inertia cache is reseeded from this step's
					// horizontal offset, so it can decay once motion stops.
					pM.resetCachedInertiaSpeed(offset.x, offset.z, deltaTime);
				}
			}

            if (pM.isAttackTrack())
            {
                Vector3 v = pM.getAttackTrackPosiont() - m_activityVisualController.getPosition();
                Vector3 v2 = pM.getAttackTrackPosiont() - offset - m_activityVisualController.getPosition();
                if ((v.z * v2.z) <= 0)
                {
                    pM.setAttackTrack(false);
                    offset.z = v.z;
                }
            }

			updateOffsetIntParkourMode(pM, ref offset);

			m_activityVisualController.setPositionOffset(offset);
		}

		/// <summary>
		/// The body is empty, so both paths leave the offset unchanged here.
		/// </summary>
		protected void updateOffsetIntParkourMode(PlayerDataMediator pM, ref Vector3 offset)
		{
		}
	}
}
