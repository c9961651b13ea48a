/*
 * Applies a constant x acceleration toward the particle's facing side, changing both position and
 * velocity, and marks the particle as holding x acceleration.
 */
using UnityEngine;

namespace CyviDor
{
    public class XAccelerateParticleUpdater : IParticleUpdater
    {
        float m_xA;
        public XAccelerateParticleUpdater()
        {
            m_xA = 0.0f;
        }

        public void setXAccelerate(float a)
        {
            m_xA = a;
        }
        public virtual void updateParticle(float deltaTime, Particle particle)
        {
            // An acceleration of zero leaves the particle untouched, including holdXAccelerate.
            if (m_xA == 0.0f)
            {
                return;
            }

            particle.holdXAccelerate = true;
            // A particle facing right speeds up along +x, and one facing left along -x.
            if (particle.faceRight)
            {
                // Uses half of a times dt squared: with a 4 and dt 0.5 this adds 0.5 to x and 2 to
                // velocity.x.
                particle.position.x += 0.5f * m_xA * deltaTime * deltaTime;
                particle.velocity.x += m_xA * deltaTime;
            }
            else
            {
                particle.position.x -= 0.5f * m_xA * deltaTime * deltaTime;
                particle.velocity.x -= m_xA * deltaTime;
            }
        }
    }
}
