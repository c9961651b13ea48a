/*
 * Kills particles that leave a 2D rectangle in x and y, or that hit something or attacked. When a
 * hit or attack rule ends a particle, its cached missile skill is applied. cleanParticle runs per
 * particle and returns whether the particle is still alive. The pending-hit flags belong to the
 * cleaner and are shared by every particle it checks.
 */
using UnityEngine;

namespace CyviDor
{
    public class RectangleLimitParticleCleaner : IParticleCleaner
    {
        private Rectangle2 m_rectangle;
        private bool m_hitEnd;
        private bool m_hitNow;
        private bool m_attackEnd;
        private bool m_hitRoleEnd;
        private bool m_hitRoleNow;
        public RectangleLimitParticleCleaner()
        {

        }
        public void reset()
        {
            m_hitNow = false;
            m_hitRoleNow = false;
        }
        public void setRectangle(Rectangle2 rect)
        {
            // The rectangle is created on first use and then overwritten in place with assign, so
            // the cleaner does not hold the caller's instance.
            if (m_rectangle == null)
            {
                m_rectangle = new Rectangle2(0,0,0,0);
            }
            m_rectangle.assign(rect);
        }

        public void setHitEnd(bool value)
        {
            m_hitEnd = value;
            m_hitNow = false;
        }

        public void setHitRoleEnd(bool value)
        {
            m_hitRoleEnd = value;
            m_hitRoleNow = false;
        }

        public void setAttackEnd(bool value)
        {
            m_attackEnd = value;
        }
        public virtual bool cleanParticle(Particle particle)
        {
            // Until setRectangle runs, the result is false while the particle's isAlive is left
            // untouched.
            if (m_rectangle == null)
            {
                return false;
            }

            // Edges are inclusive and top is the smaller y: with left 0, right 10, top 0 and
            // bottom 5, the point (10, 5) survives and (11, 3) dies.
            if ( particle.position.x < m_rectangle.getLeft()  ||
                 particle.position.x > m_rectangle.getRight() ||
                 particle.position.y < m_rectangle.getTop()   ||
                 particle.position.y > m_rectangle.getBottom() )
            {
                particle.isAlive = false;
            }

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

                if(m_attackEnd && particle.attacked) 
                {
                    particle.applyCachedMissileSkill();
                    particle.isAlive = false;
                }
            }

            return particle.isAlive;
        }
    }
}
