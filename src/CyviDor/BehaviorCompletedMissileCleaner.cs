/*
 * Decides on each cleaning pass whether a missile particle dies. A completed behavior ends it at
 * once without its cached skill. The enabled hit, role-hit and attack endings also end it, and
 * they apply the cached missile skill. Collision and role-hit endings take two passes, because the
 * first pass only arms a flag held by the cleaner, not by the particle.
 */
using UnityEngine;

namespace CyviDor
{
	public class BehaviorCompletedMissileCleaner : IParticleCleaner
	{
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
			if (particle.behaviorCompleted)
			{
				particle.isAlive = false;
			}
			else
			{
				// Example: a collision seen on pass 1 sets m_hitNow, and pass 2 applies the skill
				// and kills whichever particle that call receives.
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
