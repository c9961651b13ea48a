/*
 * Contract for an emitter that takes an attached generator, a position, a target, a facing and a
 * type value, then returns particles from emitParticle.
 */
using UnityEngine;

namespace CyviDor
{
    public interface IParticleEmitter
    {
        void attachGenerator(IParticleGenerator generator);
        void setPosition(Vector3 position);
        void setTargetPosition(Vector3 position);
        void setLookAt(Vector3 forward, float angle);
        void setBasedOnType(int value);
        int getBasedOnType();
        Particle emitParticle();
    }
}
