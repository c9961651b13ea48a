/*
 * Decides on each call whether a particle should die. A particle past its own maxAge or past the
 * cleaner's age limit dies. It can also die after hitting something, after hitting a role, or
 * after it has attacked. Hit endings take two calls: the first call that sees the collision only
 * sets a pending flag, and the next call applies the cached missile skill and kills the particle.
 * The pending flags belong to the cleaner, not to a particle, and reset clears them.
 */
using UnityEngine;

namespace CyviDor
{
	public class AgeLimitParticleCleaner : IParticleCleaner
	{
		private double m_ageLimit;
		private bool m_hitEnd;
		private bool m_hitNow;
		
		// 攻击到角色就结束
		private bool m_attackEnd;
		private bool m_hitRoleEnd;
		private bool m_hitRoleNow;
		
		public AgeLimitParticleCleaner()
		{
			// -1 disables the cleaner's own limit, because cleanParticle only checks it when it is
			// positive.
			m_ageLimit = -1;
		}
		
		public void reset()
		{
			m_hitNow = false;
			m_hitRoleNow = false;
		}
		
		public void setAgeLimit(double limit)
		{
			m_ageLimit = limit;
		}
		
		public void	setHitEnd(bool value)
		{
			m_hitEnd = value;
			m_hitNow = false;
		}
		
		public void	setAttackEnd(bool value)
		{
			m_attackEnd = value;
		}
		
		public void setHitRoleEnd(bool value)
		{
			m_hitRoleEnd = value;
			m_hitRoleNow = false;
		}
		
		public virtual bool cleanParticle(Particle particle)
		{		
			if (particle.maxAge > 0 && particle.age >= particle.maxAge)
			{
				particle.isAlive = false;
			}
			
			if (m_ageLimit > 0 && particle.age >= m_ageLimit)
			{  
				particle.isAlive = false;
			}
			
			if (particle.isAlive)
			{
				if (m_hitEnd)
				{
					// This is the call after a collision was seen: apply the cached missile skill,
					// if there is one, and end the particle.
					if (m_hitNow)
					{
						m_hitNow = false;
						particle.applyCachedMissileSkill();
						particle.isAlive = false;
					}
					else
					if (particle.lastCollisionFlags != CollisionFlags.None)
					{
						m_hitNow = true;
					}
				}
				
				if (m_hitRoleEnd)
				{
					if (m_hitRoleNow)
					{
						m_hitRoleNow = false;
						particle.applyCachedMissileSkill();
						particle.isAlive = false;
					}
					else
					if (particle.lastHitRole)
					{
						m_hitRoleNow = true;
					}
				}
				
				// The attack ending takes effect at once, unlike the two-call hit endings.
				if (m_attackEnd && particle.attacked)
				{
					particle.applyCachedMissileSkill();
					particle.isAlive = false;
				}
			}
			
			// True tells the particle system the particle is dead, so no later cleaner is offered
			// it this update.
			return !particle.isAlive;
		}
	}
}
