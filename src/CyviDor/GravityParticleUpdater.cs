/*
 * Stores a gravity value through setGravity, but its own updateParticle leaves the particle
 * unchanged; subclasses can read the protected m_gravity.
 */
using UnityEngine;

namespace CyviDor
{
    public class GravityParticleUpdater : IParticleUpdater
    {
        protected float m_gravity;
        public GravityParticleUpdater()
        {

        }

        public void setGravity(float gravity)
        {
            m_gravity = gravity;
        }

        public virtual void updateParticle(float deltaTime , Particle particle)
        {

        }
    }
}
