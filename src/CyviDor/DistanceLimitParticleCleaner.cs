/*
 * Kills particles that have gone too far from their origin along x, y or z, or that have hit
 * something or attacked. When a hit or attack rule ends a particle, its cached missile skill is
 * applied. cleanParticle runs once per particle and returns whether the particle survives. The
 * pending-hit flags belong to the cleaner, so a collision seen on one particle can end whichever
 * live particle is checked next.
 */
using UnityEngine;

namespace CyviDor
{
    public class DistanceLimitParticleCleaner : IParticleCleaner
    {
        private float m_xDistance;
        private float m_yDistance;
        private float m_zDistance;
        private bool m_hitEnd;
        private bool m_hitNow;
        private bool m_attackEnd;
        private bool m_hitRoleEnd;
        private bool m_hitRoleNow;
        public DistanceLimitParticleCleaner()
        {
            // A limit of 0.1 or less turns that axis off, so both this -1 and the 0 set by reset
            // disable all three distance checks.
            m_xDistance = -1;
            m_yDistance = -1;
            m_zDistance = -1;
        }

        public void reset()
        {
            m_hitNow = false;
            m_hitRoleNow = false;
            m_xDistance = 0;
            m_yDistance = 0;
            m_zDistance = 0;
        }

        public void setHitEnd(bool value)
        {
            m_hitEnd = value;
            m_hitNow = false;
        }

        public void setAttackEnd(bool value)
        {
            m_attackEnd = value;
        }

        public void setHitRoleEnd(bool value)
        {
            m_hitRoleEnd = value;
            m_hitRoleNow = false;
        }

        public void setDistance(float x, float y , float z)
        {
            m_xDistance = x;
            m_yDistance = y;
            m_zDistance = z;
        }
        public virtual bool cleanParticle(Particle particle)
        {
            // Only forward travel counts: with m_xDistance 5 and origin x 2, x 7.1 gives 5.1 and
            // kills the particle, while x -10 never does.
            if (m_xDistance > 0.1 &&
               particle.position.x - particle.originPosition.x >= m_xDistance)
            {
                particle.isAlive = false;
            }

            if (m_yDistance > 0.1 &&
              particle.position.y - particle.originPosition.y >= m_yDistance)
            {
                particle.isAlive = false;
            }

            if (m_zDistance > 0.1 &&
               particle.position.z - particle.originPosition.z >= m_zDistance)
            {
                particle.isAlive = false;
            }

            // A particle already killed by distance skips the hit and attack rules, so its cached
            // skill is not applied.
            if (particle.isAlive)
            {
                if (m_hitEnd)
                {
                    // Ending takes two calls: the call that sees collision flags only arms
                    // m_hitNow, and the next call on a live particle applies the skill and kills
                    // it.
                    if (m_hitNow)
                    {
                        m_hitNow = false;
                        particle.applyCachedMissileSkill();
                        particle.isAlive = false;
                    }
                    else if (particle.lastCollisionFlags != CollisionFlags.None)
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
                    else if (particle.lastHitRole)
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

            return particle.isAlive;
        }
    }
}
