/*
 * Builds particles at a randomly offset point around an origin. Each emitParticle adds a random
 * amount from the x, y and z ranges to the chosen origin. It then stamps a particle from the
 * attached generator with that position, the configured velocity and an optional look-at. Random
 * values come from the battle controller reached through ApplicationControllerCenter, so that
 * controller must exist when emitting.
 */
using UnityEngine;

namespace CyviDor
{
    public class XYPlaneParticleEmitter : IParticleEmitter
    {
        protected Vector3 m_originPosition;
        protected Vector3 m_originTargetPosition;

        protected Vector3 m_velocity;
        protected IParticleGenerator m_generator;
        protected int m_basedOnType;
        protected Range2 m_xRange = new Range2();
        protected Range2 m_yRange = new Range2();
        protected Range2 m_zRange = new Range2();
        protected Vector3 m_lookForward;
        protected float m_lookAngle;
        protected bool m_originInnerRotationGlobal;
        public XYPlaneParticleEmitter()
        {
            m_lookForward = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            m_lookAngle = float.PositiveInfinity;
        }

        public void setParticleVelocity(Vector3 velocity)
        {
            m_velocity = velocity;
        }

        /// <summary>
        /// Copies min and max into the emitter's own Range2 rather than keeping the caller's
        /// object.
        /// </summary>
        public void setXRange(Range2 range)
        {
            m_xRange.min = range.min;
            m_xRange.max = range.max;
        }

        public void setYRange(Range2 range)
        {
            m_yRange.min = range.min;
            m_yRange.max = range.max;
        }

        public void setZRange(Range2 range)
        {
            m_zRange.min = range.min;
            m_zRange.max = range.max;
        }

        protected Vector3 getOriginPosition()
        {
            // Basis type 1 offsets from the target position; any other value offsets from the
            // emitter's own position.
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
            if (m_generator == null)
            {
                return null;
            }

            Vector3 newPosition = new Vector3();
            newPosition = getOriginPosition();
            // Range bounds are cast to int, which truncates toward zero: a range of -1.5 to 2.7
            // asks for a value between -1 and 2, so offsets are whole units.
            newPosition.x += ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)m_xRange.min, (int)m_xRange.max);
            newPosition.y += ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)m_yRange.min, (int)m_yRange.max);
            newPosition.z += ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn((int)m_zRange.min, (int)m_zRange.max);

            Particle particle = m_generator.generateParticle();
            // Origin and current position start at the same randomized point, so distance-based
            // cleaners measure travel from where the particle actually appeared.
            particle.originPosition = newPosition;
            particle.position = newPosition;
            particle.velocity = m_velocity;

            // The look-at is applied only after setLookAt has replaced the positive-infinity
            // defaults in all four values.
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
