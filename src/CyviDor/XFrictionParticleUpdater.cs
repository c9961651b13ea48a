/*
 * Slows a particle's x motion by a friction magnitude. It pulls the position back toward
 * lastPosition and drives velocity.x toward zero without crossing it. This happens on the ground,
 * or anywhere when forced in the sky.
 */
using UnityEngine;

namespace CyviDor
{
    public class XFrictionParticleUpdater : IParticleUpdater
    {
        float m_xF;
        bool m_forceInSky;
        public XFrictionParticleUpdater()
        {
        }

        public void setXFriction(float f)
        {
            // Only the magnitude is kept; the facing direction decides which way friction pushes.
            m_xF = System.Math.Abs(f);
        }

        public void setForceInSky(bool force)
        {
            m_forceInSky = force;
        }

        public virtual void updateParticle(float deltaTime, Particle particle)
        {
            if (m_xF == 0.0f)
            {
                return;
            }

            float disToApplyFriction = 0.0f;
            float disFriction = 0.0f;

            // Friction acts only while the particle is grounded, unless setForceInSky(true) has
            // been called.
            if (particle.isGound || m_forceInSky)
            {
                if (particle.faceRight)
                {
                    disToApplyFriction = particle.position.x - particle.lastPosition.x;
                    disFriction = 0.5f * m_xF * deltaTime * deltaTime;
                    // The pullback is capped at the distance moved since lastPosition: friction 10
                    // and dt 0.1 give 0.05, but a move of 0.03 limits it to 0.03.
                    if (disFriction > disToApplyFriction)
                    {
                        disFriction = disToApplyFriction;
                    }
                    particle.position.x -= disFriction;

                    particle.velocity.x -= m_xF * deltaTime;
                    // Clamping at zero keeps friction from reversing a right-facing particle.
                    if (particle.velocity.x <= 0.0f)
                    {
                        particle.velocity.x = 0.0f;
                    }
                }
                else
                {
                    
                    disToApplyFriction = particle.lastPosition.x - particle.position.x;
                    disFriction = 0.5f * m_xF * deltaTime * deltaTime;
                    if (disFriction > disToApplyFriction)
                    {
                        disFriction = disToApplyFriction;
                    }
                    particle.position.x += disFriction;

                   
                    particle.velocity.x += m_xF * deltaTime;
                    if (particle.velocity.x >= 0.0f)
                    {
                        particle.velocity.x = 0.0f;
                    }
                }
            }
        }
    }
}
