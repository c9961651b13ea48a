/*
 * Kills particles whose position leaves an axis-aligned box, then applies the same hit, hit-role
 * and attack endings as the age-limit cleaner. Each axis range is optional: a null Range2 leaves
 * that axis unbounded, and each setter creates its range on first use. Bounds are inclusive, so a
 * particle exactly on min or max stays alive. Hit endings take two calls: the first sets a pending
 * flag shared by the whole cleaner, and the next applies the cached missile skill and kills the
 * particle.
 */
using UnityEngine;

namespace CyviDor
{
	public class BoxLimitParticleCleaner : IParticleCleaner
	{
		/// <summary>
		/// Public and null until setXRange is called; null skips the x test.
		/// </summary>
		public Range2 m_xRange;
		public Range2 m_yRange;
		public Range2 m_zRange;
		private bool m_hitEnd;
		private bool m_hitNow;
		
		private bool m_attackEnd;
		private bool m_hitRoleEnd;
		private bool m_hitRoleNow;
		
		public BoxLimitParticleCleaner()
		{
		}
		
		public void reset()
		{
			m_hitNow = false;
			m_hitRoleNow = false;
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
		
		public void setXRange(double min, double max)
		{
			if (m_xRange == null)
			{
				m_xRange = new Range2();
			}
			
			m_xRange.min = min;
			m_xRange.max = max;
		}
		
		public void	setYRange(double min, double max)
		{
			if (m_yRange == null)
			{
				m_yRange = new Range2();
			}
			
			m_yRange.min = min;
			m_yRange.max = max;
		}
		
		public void	setZRange(double min, double max)
		{
			if (m_zRange == null)
			{
				m_zRange = new Range2();
			}
			
			m_zRange.min = min;
			m_zRange.max = max;
		}
		
		public virtual bool cleanParticle(Particle particle)
		{		
			if (m_xRange != null)
			{
				// Example: with an x range of 0 to 10, position.x 10.5 fails the max test and the
				// particle dies, while exactly 10 survives.
				if (particle.position.x < m_xRange.min || particle.position.x > m_xRange.max)
				{
					particle.isAlive = false;
				}
			}
			
			// Later axes are skipped once an earlier axis has already killed the particle.
			if (particle.isAlive && m_yRange != null)
			{
				if (particle.position.y < m_yRange.min || particle.position.y > m_yRange.max)
				{
					particle.isAlive = false;
				}
			}
			
			if (particle.isAlive && m_zRange != null)
			{
				if (particle.position.z < m_zRange.min || particle.position.z > m_zRange.max)
				{
					particle.isAlive = false;
				}
			}
			
			// Hit and attack endings only apply to particles that passed the box test.
			if (particle.isAlive)
			{
				if (m_hitEnd)
				{
					if (m_hitNow)
					{
						m_hitNow = false;
						particle.applyCachedMissileSkill();
						particle.isAlive = false;
					}
					else
					if (particle.lastCollisionFlags != CollisionFlags.None)
					{
						// The collision is only recorded here; the particle ends on the next call
						// to this cleaner.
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
				
				if (m_attackEnd && particle.attacked)
				{
					particle.applyCachedMissileSkill();
					particle.isAlive = false;
				}
			}
			
			// True makes the particle system stop offering this particle to later cleaners in the
			// same update.
			return !particle.isAlive;
		}
	}
}
