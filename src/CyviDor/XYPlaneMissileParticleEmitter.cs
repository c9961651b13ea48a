/*
 * Emits missile particles at the origin shifted by a fixed offset plus random amounts from the
 * battle controller within the x, y and z ranges, with the ranges truncated to integers. When
 * facing left, the x offset and x random amount are subtracted instead of added. Turning swaps
 * between the stored right and left velocities, so setParticleVelocity needs to run before any
 * turn.
 */
using UnityEngine;

namespace CyviDor
{
	public class XYPlaneMissileParticleEmitter : XYPlaneParticleEmitter, ITurnTwoSideAbility
	{
		private Vector3 m_leftVelocity;

		private Vector3 m_rightVelocity;

		private Vector3 m_offsetPosition;

		private bool m_isRight;

		private int m_z;

		public XYPlaneMissileParticleEmitter()
		{
			this.m_isRight = true;
			this.m_z = -1;
			this.m_leftVelocity = default(Vector3);
			this.m_rightVelocity = default(Vector3);
		}

		public virtual void setParticleVelocity(Vector3 velocity)
		{
			base.setParticleVelocity(velocity);
			this.m_rightVelocity = new Vector3(velocity.x, velocity.y, velocity.z);
			// Facing left flips only the x component of the velocity, as in the point emitter.
			this.m_leftVelocity = new Vector3(-velocity.x, velocity.y, velocity.z);
		}

		public override Particle emitParticle()
		{
			// Without a generator, no random values are drawn and null is returned.
			if (this.m_generator == null)
			{
				return null;
			}
			Vector3 vector = default(Vector3);
			vector = this.getOriginPosition();
			// Example: an x offset of 2 and a random amount of 3 put the particle 5 to the right
			// of the origin, or 5 to the left when facing left.
			if (this.m_isRight)
			{
				vector.x += this.m_offsetPosition.x;
				vector.x += (float)ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)this.m_xRange.min, (int)this.m_xRange.max);
			}
			else
			{
				vector.x -= this.m_offsetPosition.x;
				vector.x -= (float)ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)this.m_xRange.min, (int)this.m_xRange.max);
			}
			// The y random amount is added whatever the facing.
			vector.y += (float)ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)this.m_yRange.min, (int)this.m_yRange.max);
			// -1 keeps the origin's z; any other value replaces it, and then the offset and the z
			// random amount are added.
			if (this.m_z != -1)
			{
				vector.z = (float)this.m_z;
				vector.z += this.m_offsetPosition.z;
			}
			else
			{
				vector.z += this.m_offsetPosition.z;
			}
			vector.z += (float)ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)this.m_zRange.min, (int)this.m_zRange.max);
			Particle particle = this.m_generator.generateParticle();
			particle.originPosition = vector;
			particle.position = vector;
			particle.velocity = this.m_velocity;
			// Positive infinity in any look value leaves the particle without a look-at.
			if (this.m_lookForward.x != float.PositiveInfinity && this.m_lookForward.y != float.PositiveInfinity && this.m_lookForward.z != float.PositiveInfinity && this.m_lookAngle != float.PositiveInfinity)
			{
				particle.lookAt = true;
				particle.forward = this.m_lookForward;
				particle.angle = this.m_lookAngle;
			}
			return particle;
		}

		public void setEmitterOffset(Vector3 offset)
		{
			this.m_offsetPosition = offset;
		}

		public virtual void turnLeft()
		{
			base.setParticleVelocity(this.m_leftVelocity);
			this.m_isRight = false;
		}

		public virtual void turnRight()
		{
			base.setParticleVelocity(this.m_rightVelocity);
			this.m_isRight = true;
		}

		public void setEmitterZ(int z)
		{
			this.m_z = z;
		}
	}
}
