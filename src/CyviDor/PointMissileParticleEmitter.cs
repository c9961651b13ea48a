/*
 * Emits missile particles from a point, shifting each one by the next offset in a cycling list and
 * mirroring the x offset when facing left. With base type 2, the origin instead lies on the line
 * towards the target, at a distance taken from the first offset's x, and only the y offset is
 * added. Turning swaps between stored right and left velocities, so setParticleVelocity needs to
 * run before any turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class PointMissileParticleEmitter : PointParticleEmitter, ITurnTwoSideAbility
	{
		private Vector3 m_leftVelocity;

		private Vector3 m_rightVelocity;

		private List<Vector3> m_offsetPositionList;

		private bool m_isRight;

		/// <summary>
		/// -1 keeps the origin's z; any other value replaces it before the offset is added.
		/// </summary>
		private int m_z;

		private int m_index;

		public PointMissileParticleEmitter()
		{
			this.m_isRight = true;
			this.m_index = 0;
			this.m_z = -1;
		}

		/// <summary>
		/// Cycles through the list: with three offsets, successive calls return entries 0, 1, 2, 0.
		/// An empty list yields a zero vector. The list must be set first, since a null list fails
		/// on Count.
		/// </summary>
		public Vector3 getOffsetPositionByIndex()
		{
			Vector3 result = default(Vector3);
			int count = this.m_offsetPositionList.Count;
			if (this.m_index >= count)
			{
				this.m_index = 0;
			}
			if (this.m_index >= 0 && this.m_index < count)
			{
				result = this.m_offsetPositionList[this.m_index];
			}
			this.m_index++;
			return result;
		}

		/// <summary>
		/// Right keeps the velocity as given and left negates only x, so (3,1,0) gives a left
		/// velocity of (-3,1,0).
		/// </summary>
		public void setParticleVelocity(Vector3 velocity)
		{
			base.setParticleVelocity(velocity);
			this.m_rightVelocity = new Vector3(velocity.x, velocity.y, velocity.z);
			this.m_leftVelocity = new Vector3(-velocity.x, velocity.y, velocity.z);
		}

		public override Particle emitParticle()
		{
			// Without a generator, nothing is emitted and null is returned.
			if (this.m_generator == null)
			{
				return null;
			}
			Vector3 emitPosition = this.getOriginPosition();
			Vector3 offsetPositionByIndex = this.getOffsetPositionByIndex();
			if (this.getBasedOnType() != 2)
			{
				if (this.m_isRight)
				{
					emitPosition.x += offsetPositionByIndex.x;
				}
				else
				{
					emitPosition.x -= offsetPositionByIndex.x;
				}
				emitPosition.y += offsetPositionByIndex.y;
				if (this.m_z != -1)
				{
					emitPosition.z = (float)this.m_z;
					emitPosition.z += offsetPositionByIndex.z;
				}
				else
				{
					emitPosition.z += offsetPositionByIndex.z;
				}
			}
			else
			{
				emitPosition.y += offsetPositionByIndex.y;
			}
			Particle particle = this.m_generator.generateParticle();
			particle.originPosition = emitPosition;
			particle.position = emitPosition;
			particle.velocity = this.m_velocity;
			// Positive infinity in any look value marks orientation as unset, and the particle
			// then gets no look-at.
			if (this.m_lookForward.x != float.PositiveInfinity && this.m_lookForward.y != float.PositiveInfinity && this.m_lookForward.z != float.PositiveInfinity && this.m_lookAngle != float.PositiveInfinity)
			{
				particle.lookAt = true;
				particle.forward = this.m_lookForward;
				particle.angle = this.m_lookAngle;
			}
			return particle;
		}

		public void setEmitterOffsetList(List<Vector3> offset)
		{
			this.m_offsetPositionList = offset;
		}

		public void turnLeft()
		{
			base.setParticleVelocity(this.m_leftVelocity);
			this.m_isRight = false;
		}

		public void turnRight()
		{
			base.setParticleVelocity(this.m_rightVelocity);
			this.m_isRight = true;
		}

		public void setEmitterZ(int z)
		{
			this.m_z = z;
		}

		protected override Vector3 getOriginPosition()
		{
			if (this.m_basedOnType == 2 && this.m_offsetPositionList != null && this.m_offsetPositionList.Count > 0)
			{
				// Example: origin (0,0,0), target (10,0,0) and a first offset x of 3 give (3,0,0).
				// If origin and target coincide, Normalize yields a zero vector and the origin
				// itself is returned.
				Vector3 toTarget = this.m_originTargetPosition - this.m_originPosition;
				toTarget = Vector3.Normalize(toTarget);
				return this.m_originPosition + toTarget * this.m_offsetPositionList[0].x;
			}
			return base.getOriginPosition();
		}
	}
}
