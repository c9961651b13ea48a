/*
 * Advances a particle by one explicit Euler step: it adds deltaTime to the particle's age, records
 * the pre-move position, then moves it by velocity times deltaTime.
 */
using UnityEngine;

namespace CyviDor
{
    public class BaseParticleUpdater : IParticleUpdater
    {
        public BaseParticleUpdater()
        {
        
        }

        public virtual void updateParticle(float deltaTime, Particle par)
        {
            par.age += deltaTime;

            par.bakLastPosition();
            par.position.x += par.velocity.x * deltaTime;
            par.position.y += par.velocity.y * deltaTime;
            par.position.z += par.velocity.z * deltaTime;
        }
    }
}
