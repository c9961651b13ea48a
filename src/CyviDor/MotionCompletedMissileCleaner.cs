/*
 * Decides on each cleaning pass whether a missile particle dies. A positive age limit replaces
 * motion completion as the natural end. Surviving particles are then checked against the enabled
 * collision, role-hit and attack endings, which apply the cached missile skill. Collision and
 * role-hit endings arm a flag held by the cleaner on one pass and end a particle on the next.
 */
using UnityEngine;

namespace CyviDor
{
	public class MotionCompletedMissileCleaner : IParticleCleaner
	{
		private double m_ageLimit;

		private bool m_hitEnd;

		private bool m_hitNow;

		private bool m_attackEnd;

		private bool m_hitRoleEnd;

		private bool m_hitRoleNow;

		public void reset()
		{
			this.m_hitNow = false;
			this.m_hitRoleNow = false;
		}

		public void setAgeLimit(double limit)
		{
			this.m_ageLimit = limit;
		}

		public void setHitEnd(bool value)
		{
			this.m_hitEnd = value;
			this.m_hitNow = false;
		}

		public void setAttackEnd(bool value)
		{
			this.m_attackEnd = value;
		}

		public void setHitRoleEnd(bool value)
		{
			this.m_hitRoleEnd = value;
			this.m_hitRoleNow = false;
		}

		public bool cleanParticle(Particle particle)
		{
			// Example: a limit of 2.0 kills at age 2.0 even mid-flight, and with a limit set,
			// completed motion alone does not kill.
			if (this.m_ageLimit > 0.0)
			{
				if (particle.age >= this.m_ageLimit)
				{
					particle.isAlive = false;
				}
			}
			else if (particle.motionCompleted)
			{
				particle.isAlive = false;
			}
			// Particles already dead from age or motion skip the hit checks, so their cached skill
			// is not applied here.
			if (particle.isAlive)
			{
				if (this.m_hitEnd)
				{
					if (this.m_hitNow)
					{
						this.m_hitNow = false;
						particle.applyCachedMissileSkill();
						particle.isAlive = false;
					}
					else if (particle.lastCollisionFlags != CollisionFlags.None)
					{
						this.m_hitNow = true;
					}
				}
				if (this.m_hitRoleEnd)
				{
					if (this.m_hitRoleNow)
					{
						this.m_hitRoleNow = false;
						particle.applyCachedMissileSkill();
						particle.isAlive = false;
					}
					else if (particle.lastHitRole)
					{
						this.m_hitRoleNow = true;
					}
				}
				if (this.m_attackEnd && particle.attacked)
				{
					particle.applyCachedMissileSkill();
					particle.isAlive = false;
				}
			}
			return particle.isAlive;
		}
	}
}
