/*
 * Builds particles at a single point. An attached generator supplies each new Particle, and
 * emitParticle stamps it with the origin, the configured velocity and, if one was set, a look-at
 * direction and angle. The position, target, basis-type and look-at setters must run before
 * emitParticle for their values to apply.
 */
using UnityEngine;

namespace CyviDor
{
    public class PointParticleEmitter : IParticleEmitter
    {
        protected Vector3 m_originPosition;
        protected Vector3 m_originTargetPosition;
        protected Vector3 m_velocity;
        protected IParticleGenerator m_generator;
        protected int m_basedOnType;
        protected Vector3 m_lookForward;
        protected float m_lookAngle;
        protected bool m_originInnerRotationGlobal;
        public PointParticleEmitter()
        {
            // Positive infinity marks the look-at as unset; emitParticle applies it only after
            // setLookAt has replaced all four values with something else.
            m_lookForward = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            m_lookAngle = float.PositiveInfinity;
        }

        public void setParticleVelocity(Vector3 velocity)
        {
            m_velocity = velocity;
        }

        protected virtual Vector3 getOriginPosition()
        {
            // Basis type 1 emits from the target position; any other value, including the default
            // 0, emits from the emitter's own position.
            return m_basedOnType == 1 ? m_originTargetPosition : m_originPosition;
        }
        public virtual void attachGenerator(IParticleGenerator generator)
        {
            m_generator = generator;
        }

        public virtual void setPosition(Vector3 position)
        {
            m_originPosition = position;
        }

        public virtual void setTargetPosition(Vector3 position)
        {
            m_originTargetPosition = position;
        }
        public virtual void setLookAt(Vector3 forward,float angle)
        {
            m_lookForward = forward;
            m_lookAngle = angle;
        }
        public virtual void setBasedOnType(int value)
        {
            m_basedOnType = value;
        }
        public int getBasedOnType()
        {
            return m_basedOnType;
        }
        public virtual Particle emitParticle() 
        {
            // With no generator attached there is nothing to build, so callers get null and must
            // check for it.
            if (m_generator == null)
            {
                return null;
            }

            Particle particle = m_generator.generateParticle();
            particle.originPosition = getOriginPosition();
            particle.position = particle.originPosition;
            particle.velocity = m_velocity;

            if(m_lookForward.x != float.PositiveInfinity &&  
                    m_lookForward.y != float.PositiveInfinity &&  
                    m_lookForward.z != float.PositiveInfinity && 
                    m_lookAngle != float.PositiveInfinity)
            {
                particle.lookAt = true;
                particle.forward = m_lookForward;
                particle.angle  = m_lookAngle;
            }

            return particle;
        }
    }
}
