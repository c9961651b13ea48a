/*
 * Flies a missile particle in a straight line at m_speed until it collides or has covered
 * m_maxDistance. It then turns the ground skill into the particle's real skill and completes the
 * motion. The first update fixes the direction, towards the destination or from the given
 * direction, and may set a rotation; later updates only move. Travel and the started flag belong
 * to the updater, not the particle. setDestination and setDirection restart the direction choice,
 * and reset also clears travel.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	public class StraightMissileUpdater : IParticleUpdater
	{
		private float m_maxDistance;

		private float m_speed;

		private int m_groundSkillID;

		/// <summary>
		/// Positive infinity in any component means there is no destination, and m_direction is
		/// used instead.
		/// </summary>
		private Vector3 m_destination = Vector3.zero;

		private Vector3 m_direction = Vector3.zero;

		private bool m_started;

		private float m_maxDistanceCount;

		/// <summary>
		/// 0 sets no rotation, 1 rotates along the flight direction, and 2 uses the player
		/// rotation.
		/// </summary>
		private int m_rotateType;

		private Vector3 m_baseRotation = Vector3.zero;

		private Vector3 m_xAxis = Vector3.zero;

		private Vector3 m_yAxis = Vector3.zero;

		private Vector3 m_zAxis = Vector3.zero;

		private Vector3 m_playerRotation = Vector3.zero;

		private bool m_playerFaceRight = true;

		public void reset()
		{
			this.m_started = false;
			this.m_maxDistanceCount = 0f;
		}

		public void setGroundSkillID(int skillID)
		{
			this.m_groundSkillID = skillID;
		}

		public void setRotateType(int value)
		{
			this.m_rotateType = value;
		}

		public void setPlayerRotation(Vector3 value, bool faceRight)
		{
			this.m_playerRotation = value;
			this.m_playerFaceRight = faceRight;
		}

		public void setTrackBaseRotation(Vector3 value)
		{
			this.m_baseRotation = value;
		}

		public void setTrackXAxis(Vector3 value)
		{
			this.m_xAxis = value;
		}

		public void setTrackYAxis(Vector3 value)
		{
			this.m_yAxis = value;
		}

		public void setTrackZAxis(Vector3 value)
		{
			this.m_zAxis = value;
		}

		public void setMaxDistance(float value)
		{
			this.m_maxDistance = value;
			this.m_maxDistanceCount = 0f;
		}

		public void setDestination(Vector3 value)
		{
			this.m_destination = value;
			this.m_started = false;
		}

		/// <summary>
		/// Uses the player's position; -1 or an unknown player leaves the destination unchanged.
		/// </summary>
		public void setDestinationByTarget(int id)
		{
			if (id != -1)
			{
				IPlayer playerByID = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(id);
				if (playerByID != null)
				{
					this.setDestination(playerByID.getPosition3());
				}
			}
		}

		public void setDirection(Vector3 value)
		{
			this.m_direction = value;
			this.m_started = false;
		}

		public void setSpeed(float value)
		{
			this.m_speed = value;
		}

		public void updateParticle(float deltaTime, Particle particle)
		{
			// Completion takes two updates: first the particle is placed on its destination, then
			// movement is locked.
			if (particle.motionCompleted)
			{
				if (!particle.lockMoveNext)
				{
					particle.position = particle.destination;
					particle.lockMoveNext = true;
				}
				else
				{
					particle.lockMove = true;
				}
				return;
			}
			// A particle facing left is turned right once; a particle already facing right has
			// turning locked.
			if (!particle.faceRight)
			{
				particle.faceRight = true;
			}
			else
			{
				particle.lockTurn = true;
			}
			if (!this.m_started)
			{
				this.m_started = true;
				// With a destination, the direction is normalized from the particle's origin to
				// it. Without one, infinite components of the given direction are zeroed and it is
				// used without normalizing.
				if (this.m_destination.x != float.PositiveInfinity && this.m_destination.y != float.PositiveInfinity && this.m_destination.z != float.PositiveInfinity)
				{
					this.m_direction = this.m_destination - particle.originPosition;
					this.m_direction = Vector3.Normalize(this.m_direction);
				}
				else
				{
					if (this.m_direction.x == float.PositiveInfinity)
					{
						this.m_direction.x = 0f;
					}
					if (this.m_direction.y == float.PositiveInfinity)
					{
						this.m_direction.y = 0f;
					}
					if (this.m_direction.z == float.PositiveInfinity)
					{
						this.m_direction.z = 0f;
					}
				}
				// The step is clamped so total travel never exceeds m_maxDistance. Example: speed
				// 10, dt 0.1, max 5 and 4.5 already travelled give a step of 0.5.
				float step = this.m_speed * deltaTime;
				if (this.m_maxDistanceCount + step > this.m_maxDistance)
				{
					step = this.m_maxDistance - this.m_maxDistanceCount;
					if (step < 0f)
					{
						step = 0f;
					}
				}
				this.m_maxDistanceCount += step;
				particle.position += this.m_direction * step;
				particle.destination = particle.position;
				// The ground skill is cached only on this first update.
				particle.cachedMissileSkillId = this.m_groundSkillID;
				if (this.m_rotateType > 0)
				{
					particle.updateRotation = true;
					if (this.m_rotateType == 1)
					{
						particle.rotation = this.m_baseRotation + UtilityFunction.getRotateAngle(this.m_direction, this.m_xAxis, this.m_yAxis, this.m_zAxis);
					}
					else if (this.m_rotateType == 2)
					{
						if (this.m_playerFaceRight)
						{
							particle.rotation = this.m_playerRotation + this.m_baseRotation;
						}
						else
						{
							// Facing left mirrors the base yaw, so a base y of 30 becomes 150.
							particle.rotation = this.m_playerRotation + new Vector3(this.m_baseRotation.x, 180f - this.m_baseRotation.y, this.m_baseRotation.z);
						}
					}
				}
				return;
			}
			// The particle moves while no collision was recorded and distance remains; otherwise
			// execution falls through to completion.
			if (particle.lastCollisionFlags == CollisionFlags.None && this.m_maxDistanceCount < this.m_maxDistance)
			{
				particle.updateInnerRotation = false;
				float step = this.m_speed * deltaTime;
				if (this.m_maxDistanceCount + step > this.m_maxDistance)
				{
					step = this.m_maxDistance - this.m_maxDistanceCount;
					if (step < 0f)
					{
						step = 0f;
					}
				}
				this.m_maxDistanceCount += step;
				particle.position += this.m_direction * step;
				particle.destination = particle.position;
				return;
			}
			// Completion clears the cached skill and makes the ground skill real, or sets the
			// skill id to -1 when there is no ground skill.
			particle.cachedMissileSkillId = 0;
			particle.destination = particle.position;
			if (this.m_groundSkillID > 0)
			{
				particle.isMissileSkill = true;
				particle.skillID = this.m_groundSkillID;
			}
			else
			{
				particle.skillID = -1;
				particle.isMissileSkill = false;
			}
			particle.motionCompleted = true;
		}
	}
}
